using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Garvirel
{
    /// <summary>
    /// PostScript back end. PS turns a page list (the layout psb.View makes) into an Encapsulated PostScript
    /// file when it holds one page and no page size is asked for, and otherwise into a DSC-conforming
    /// PostScript document with one page per initpage ... showpage. The drawing follows the pdf back end: the
    /// path is collected here and written when it is stroked or shaded, fills use the same patterns, tints and
    /// gradients, and text is set in the standard PostScript fonts, re-encoded to the Windows character set
    /// that the width tables describe.
    /// </summary>
    internal class eps
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>PostScript names of the standard font ids 1-14.</summary>
        static readonly string[] StandardFonts =
        {
            "Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic",
            "Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique",
            "Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique",
            "Symbol", "ZapfDingbats"
        };

        /// <summary>
        /// Procedures every page uses, kept in a dictionary of their own. The font encoding starts from
        /// ISOLatin1Encoding and takes the Windows names for the straight quote, hyphen, grave and codes 128-159.
        /// </summary>
        const string Prolog =
            "/GvDict 64 dict def GvDict begin\n" +
            "/m/moveto load def/l/lineto load def/c/curveto load def/h/closepath load def/n/newpath load def\n" +
            "/S/stroke load def/f/fill load def/q/gsave load def/Q/grestore load def/K/setrgbcolor load def\n" +
            "/G/setgray load def/w/setlinewidth load def/d/setdash load def/J/setlinecap load def\n" +
            "/j/setlinejoin load def/sf/selectfont load def\n" +
            "% x y w h re: rectangle path\n" +
            "/re{4 2 roll m 1 index 0 rlineto 0 exch rlineto neg 0 rlineto h}bind def\n" +
            "% x y w h r rr: rectangle path with rounded corners\n" +
            "/rr{5 dict begin/r exch def/ht exch def/wd exch def/y exch def/x exch def x r add y m\n" +
            " x wd add y x wd add y ht add r arct x wd add y ht add x y ht add r arct\n" +
            " x y ht add x y r arct x y x wd add y r arct h end}bind def\n" +
            "% shading Sh: paints the path with a smooth shading, or fills it flat where there is no shfill\n" +
            "/Sh{/shfill where{pop clip shfill}{pop f}ifelse}bind def\n" +
            "% proc HP: uncoloured 8 by 8 point tiling pattern drawn by proc\n" +
            "/HP{<</PatternType 1/PaintType 2/TilingType 1/BBox[0 0 8 8]/XStep 8/YStep 8>>dup 3 -1 roll\n" +
            " /PaintProc exch put matrix makepattern}bind def\n" +
            "% newname basename reencode RE: copy of a font, with the Windows encoding when reencode is true\n" +
            "/RE{exch findfont dup length dict begin{1 index/FID ne{def}{pop pop}ifelse}forall\n" +
            " {/Encoding WinAnsi def}if currentdict end definefont pop}bind def\n" +
            "/WinAnsi ISOLatin1Encoding 256 array copy def\n" +
            "WinAnsi 39/quotesingle put WinAnsi 45/hyphen put WinAnsi 96/grave put\n" +
            "128[/Euro/.notdef/quotesinglbase/florin/quotedblbase/ellipsis/dagger/daggerdbl/circumflex\n" +
            " /perthousand/Scaron/guilsinglleft/OE/.notdef/Zcaron/.notdef/.notdef/quoteleft/quoteright\n" +
            " /quotedblleft/quotedblright/bullet/endash/emdash/tilde/trademark/scaron/guilsinglright/oe\n" +
            " /.notdef/zcaron/Ydieresis]{1 index exch WinAnsi 3 1 roll put 1 add}forall pop\n" +
            "end\n";

        /// <summary>
        /// Hatch patterns 9-14 (backward diagonal, forward diagonal, diagonal cross, shingle, horizontal
        /// brick, weave) as 8 by 8 point cells, made in the setup.
        /// </summary>
        static readonly string[] Hatches =
        {
            "0 8 m 8 0 l -4 4 m 4 -4 l 4 12 m 12 4 l",
            "0 0 m 8 8 l -4 4 m 4 12 l 4 -4 m 12 4 l",
            "0 8 m 8 0 l -4 4 m 4 -4 l 4 12 m 12 4 l 0 0 m 8 8 l -4 4 m 4 12 l 4 -4 m 12 4 l",
            "0 4 m 8 4 l 4 4 m 2 0 l 8 8 m 6 4 l",
            "0 .3 m 8 .3 l 0 4.3 m 8 4.3 l .3 .3 m .3 4.3 l 4.3 4.3 m 4.3 8 l",
            "1 1 m 3 3 l 5 5 m 7 7 l 5 3 m 7 1 l 1 7 m 3 5 l"
        };

        /// <summary>Built-in dashes of line styles 1-7, scaled by the line width as in the pdf back end.</summary>
        static readonly double[][] Dashes =
        {
            new double[0], new double[] { 4, 3 }, new double[] { 0.01, 2 }, new double[] { 4, 1.5, 0.1, 1.5 },
            new double[] { 4, 1.5, 0.1, 1.5, 0.1, 1.5 }, new double[0], new double[0]
        };

        /// <summary>Gradient axes of tiles 24-31, as fractions x0 y0 x1 y1 of the box.</summary>
        static readonly double[][] Axial =
        {
            new[] { 0.1, 0.9, 0.9, 0.1 }, new[] { 0.1, 0.5, 0.9, 0.5 }, new[] { 0.1, 0.1, 0.9, 0.9 }, new[] { 0.5, 0.1, 0.5, 0.9 },
            new[] { 0.9, 0.1, 0.1, 0.9 }, new[] { 0.9, 0.5, 0.1, 0.5 }, new[] { 0.9, 0.9, 0.1, 0.1 }, new[] { 0.5, 0.9, 0.5, 0.1 }
        };

        /// <summary>Highlight centres of the radial tiles 34-39, as fractions of the box.</summary>
        static readonly double[][] Spots =
        {
            new[] { 0.5, 0.5 }, new[] { 0.5, 0.2 }, new[] { 0.2, 0.8 }, new[] { 0.2, 0.2 }, new[] { 0.8, 0.2 }, new[] { 0.8, 0.8 }
        };

        /// <summary>Characters set in the Symbol font, and their codes there (octal digits, as in the pdf back end).</summary>
        static readonly int[] MathChars =
        {
            913,914,915,916,917,918,919,920,921,922,923,924,925,926,927,928,929,931,932,933,934,935,936,937,
            945,946,947,948,949,950,951,952,953,954,955,956,957,958,959,960,961,962,963,964,965,966,967,968,969,977,978,
            8242,8243,8254,8260,8472,8465,8476,8501,8592,8593,8594,8595,8596,8656,8657,8658,8659,8660,8704,8706,8707,8709,
            8711,8712,8713,8715,8719,8721,8722,8727,8730,8733,8734,8736,8743,8744,8745,8746,8747,8756,8764,8773,8776,8800,
            8801,8804,8805,8834,8835,8836,8838,8839,8853,8855,8869,8901,9001,9674,9824,9827,9829,9830
        };
        static readonly int[] MathOctal =
        {
            101,102,107,104,105,132,110,121,111,113,114,115,116,130,117,120,122,123,124,125,106,103,131,127,
            141,142,147,144,145,172,150,161,151,153,154,155,156,170,157,160,162,126,163,164,165,146,143,171,167,112,241,
            242,262,140,244,303,301,302,300,254,255,256,257,253,334,335,336,337,333,42,266,44,306,
            321,316,317,47,325,345,55,52,326,265,245,320,331,332,307,310,362,134,176,100,273,271,272,243,
            263,314,311,313,315,312,305,304,136,327,341,340,252,247,251,250
        };

        string _creator = "Garvirel Graphical Systems Ltd";
        bool _colour;                // false writes every colour as the grey of the same luminance
        bool _mediaBox;              // asks the device for the size of each page
        StringBuilder OUT;           // the pages; PS writes the header and setup around them at the end

        // Drawing state, as in the pdf back end
        double[] CPT;
        string PATH;
        double[] PBOX;               // x0 y0 x1 y1 of the points in PATH
        Color CFCOL, CSCOL, CBCOL;
        int CSTYLE, CFILL;
        double CWIDTH;
        bool CROUND;
        double[] SHADOW;
        double[] currfd;             // {size, font id} from settext
        double[] gradientbox;        // x y w h from understone 103, for the next shade only
        bool _parseHTML;
        double _htmwidth;
        Stack GSTATE;
        int openClips;               // setcliprect not yet undone by setclipoff

        // Current marker: kind ("Invisible", "Draw", "Fill", "Circle", "Vector", "Text", "Icon") and its data
        string markKind;
        double[] markShape;
        bool markHalo;
        int markType, markFont;
        string markText;
        double markSize;
        Image markImage;
        double[] markPixels;

        // What the PostScript graphics state holds, so unchanged settings are not written again
        string setColour, setPen, setFont;

        // Pages
        int pageNo;
        bool inPage;
        string early;                // comments met before the first page, written at its start
        double[] bbx, pagebbx, docbox, lastMedia;
        SortedSet<int> fontsUsed;

        // Header tables
        string title, _include, _backend;
        int[] _fid, _fminx, _fontstyle, _mfids, _dashid, _markid, _tileid;
        string[] _fontps, _markdef, _tileurl;
        int[][] _metrics;
        double[][] _dashdef;
        Image[] _markimage;

        /// <summary>The name written as the document's creator.</summary>
        public void SetCreator(string creator) { _creator = creator ?? ""; }

        /// <summary>
        /// The PostScript for a page list. colour false maps colours to greys; mediaBox asks the device for each
        /// page's size (which makes the output a document rather than EPS); prologue is added to the prolog.
        /// </summary>
        public string PS(ArrayList page, bool colour, bool mediaBox, string prologue)
        {
            _colour = colour;
            _mediaBox = mediaBox;
            InitGlobals();
            ExecutePS(page);
            return Document((int)page[0], prologue ?? "");
        }

        void InitGlobals()
        {
            OUT = new StringBuilder();
            CPT = new double[2];
            PATH = "";
            PBOX = new double[0];
            CFCOL = Color.Black;
            CBCOL = Color.White;
            CSCOL = Color.Black;
            CSTYLE = 1;
            CFILL = 15;
            CWIDTH = 1.2;
            CROUND = true;
            SHADOW = new double[] { 6, -6, 0.5 };
            currfd = new double[] { 8, 1 };
            gradientbox = new double[0];
            _parseHTML = true;
            _htmwidth = 0;
            GSTATE = new Stack();
            setmarker(8, false);
            Invalidate();
            openClips = 0;
            pageNo = 0;
            inPage = false;
            early = "";
            lastMedia = new double[0];
            fontsUsed = new SortedSet<int>();
        }

        /// <summary>Forgets what the graphics state holds, after a grestore put older settings back.</summary>
        void Invalidate() { setColour = setPen = setFont = ""; }

        /// <summary>Copies the document tables out of PAGE slots 2-43 (see psb.md).</summary>
        void CreateGlobals(ArrayList PAGE)
        {
            bbx = (double[])PAGE[2];
            title = (string)PAGE[3];
            _fid = (int[])PAGE[4];
            _fminx = (int[])PAGE[5];
            _fontstyle = (int[])PAGE[7];
            _fontps = (string[])PAGE[9];
            _dashid = (int[])PAGE[10];
            _dashdef = (double[][])PAGE[11];
            _markid = (int[])PAGE[13];
            _markdef = (string[])PAGE[14];
            _markimage = (Image[])PAGE[15];
            _tileid = (int[])PAGE[18];
            _tileurl = (string[])PAGE[19];
            _include = (string)PAGE[39];
            _backend = (string)PAGE[40];
            _mfids = (int[])PAGE[41];
            _metrics = (int[][])PAGE[42];
            pagebbx = (double[])bbx.Clone();
            docbox = new double[0];
        }

        /// <summary>Runs the instructions page by page; each is [opcode, n, arguments], n counting the opcode and itself.</summary>
        void ExecutePS(ArrayList PAGE)
        {
            int np = (int)PAGE[0];
            int[] vp = (int[])PAGE[1];
            CreateGlobals(PAGE);
            for (int pn = 1; pn <= np; pn++)
            {
                int n = 2;
                for (int q = vp[pn - 1]; q < vp[pn]; q += n)
                {
                    string s = (string)PAGE[q];
                    n = (int)PAGE[q + 1];
                    int r = q + 2, t = q + 3, k = q + 4, z = q + 5, u = q + 6, j = q + 7;
                    switch (s)
                    {
                        case "%%": comment((string)PAGE[r]); break;
                        case "setbbx": pagebbx = (double[])((double[])PAGE[r]).Clone(); break;
                        case "sethtmparser": _parseHTML = (bool)PAGE[r]; break;
                        case "bitmap": DrawImage((Image)PAGE[r], (double[])PAGE[z]); break;
                        case "circle": Stroke(F((double)PAGE[r], (double)PAGE[t], (double)PAGE[k]) + " 0 360 arc h"); break;
                        case "closepath": PATH += " h"; break;
                        case "cshow": pshow((string)PAGE[r], 0.5, 0, currfd[0]); break;
                        case "curveto": curveto((double[])PAGE[r]); break;
                        case "grestore": grestore(); break;
                        case "gsave": gsave(); break;
                        case "hGrid": grid((double[])PAGE[r], (double)PAGE[t], (double)PAGE[k], false); break;
                        case "initpage": initpage(); break;
                        case "L": case "lineto": L((double[])PAGE[r]); break;
                        case "newpath": newpath(); break;
                        case "pshow": pshow((string)PAGE[r], (double)PAGE[t], (int)PAGE[k], (double)PAGE[z]); break;
                        case "ptxt": ptxt((string[])PAGE[r], (double[,])PAGE[t], (double)PAGE[k], (int)PAGE[z], (double)PAGE[u]); break;
                        case "pB": pB((double[,])PAGE[r]); break;
                        case "pL": pL((double[,])PAGE[r]); break;
                        case "pM": pM((double[,])PAGE[r]); break;
                        case "pT": pT((double[,])PAGE[r]); break;
                        case "pTile": pTile((double[,])PAGE[r]); break;
                        case "rotate": rotate((double)PAGE[r]); break;
                        case "rL": case "rlineto": L(Plus(CPT, (double[])PAGE[r])); break;
                        case "rshow": pshow((string)PAGE[r], 1, 0, currfd[0]); break;
                        case "rM": case "rmoveto": M(Plus(CPT, (double[])PAGE[r])); break;
                        case "scale": Out(F((double[])PAGE[r]) + " scale"); break;
                        case "setbackground": CBCOL = (int)PAGE[r] >= 1 && (int)PAGE[r] <= 7 ? Mix((Color)PAGE[t], (int)PAGE[r]) : (Color)PAGE[t]; break;
                        case "setcliprect": Out("q " + F(Box((double[])PAGE[r])) + " rectclip"); openClips++; break;
                        case "setclipoff": if (openClips > 0) { Out("Q"); Invalidate(); openClips--; } break;
                        case "setcolour": CFCOL = (Color)PAGE[r]; break;
                        case "setsquare": CROUND = !(bool)PAGE[r]; break;
                        case "setlinestyle": CSTYLE = (int)PAGE[r]; CROUND = true; break;
                        case "setlinewidth": CWIDTH = (double)PAGE[r]; break;
                        case "setmarker": setmarker((int)PAGE[r], (bool)PAGE[t]); break;
                        case "setpattern": CFILL = Math.Max(0, (int)PAGE[r]); break;
                        case "setpencolour": CSCOL = (Color)PAGE[r]; break;
                        case "setshadow": SHADOW[0] = (double)PAGE[r]; SHADOW[1] = (double)PAGE[t]; if ((double)PAGE[k] >= 0) SHADOW[2] = (double)PAGE[k]; break;
                        case "settext": CFCOL = (Color)PAGE[r]; currfd = new double[] { (double)PAGE[t], (int)PAGE[k] }; break;
                        case "shade": shade(); break;
                        case "show": pshow((string)PAGE[r], 0, 0, currfd[0]); break;
                        case "showpage": showpage(); break;
                        case "show3D": show3D((string)PAGE[r], (int)PAGE[t], (double)PAGE[k], (double)PAGE[z]); break;
                        case "stroke": stroke(); break;
                        case "translate": Out(F((double[])PAGE[r]) + " translate"); break;
                        // Of the hotspot marks only the gradient box (103) for the next shade matters on paper.
                        case "understone": if ((int)PAGE[t] == 103) gradientbox = Box((double[])PAGE[k]); break;
                        case "vshow": Text((string)PAGE[r], (double)PAGE[t], (int)PAGE[k], (double)PAGE[z], 90, 0); break;
                        case "vGrid": grid((double[])PAGE[r], (double)PAGE[t], (double)PAGE[k], true); break;
                        case "wedge": wedge((double)PAGE[r], (double)PAGE[t], (double)PAGE[k], (double)PAGE[z], (double)PAGE[u], (bool)PAGE[j]); break;
                        case "Box": Stroke(F(Box((double[])PAGE[r])) + " re"); break;
                        case "Flowbox": Flowbox((double[])PAGE[r], (double)PAGE[t], (bool)PAGE[k]); break;
                        case "M": case "moveto": M((double[])PAGE[r]); break;
                        case "HTMClear": _htmwidth = 0; break;
                        case "HTMWidth": Runs((string)PAGE[r], (int)currfd[1], currfd[0], out double hw); _htmwidth += hw; break;
                        case "HTMAlign": CPT = Plus(CPT, new[] { -(double)PAGE[r] * _htmwidth, 0 }); break;
                        // Hotspots, scripts, effects and crisp drawing have no meaning on paper.
                        case "endseries": case "javaprologue": case "logseries": case "multibox":
                        case "setcrisp": case "seteffect": case "setseries":
                            break;
                        default:
                            // An unknown instruction is noted and skipped; its n keeps the rest of the page aligned.
                            comment("unknown instruction " + s);
                            break;
                    }
                }
            }
        }

        // ------------------------------------------------------------------ document and pages

        /// <summary>The header, prolog and setup in front of the pages, and the trailer after them.</summary>
        string Document(int np, string prologue)
        {
            bool encapsulated = np == 1 && !_mediaBox;
            if (docbox.Length == 0)
            {
                docbox = (double[])bbx.Clone();
            }
            StringBuilder h = new StringBuilder();
            h.Append(encapsulated ? "%!PS-Adobe-3.0 EPSF-3.0\n" : "%!PS-Adobe-3.0\n");
            h.Append("%%Creator: " + OneLine(_creator) + "\n");
            h.Append("%%Title: " + OneLine(title) + "\n");
            h.Append("%%CreationDate: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", Inv) + "\n");
            h.Append("%%BoundingBox: " + IntBox(docbox) + "\n");
            h.Append("%%HiResBoundingBox: " + F(docbox) + "\n");
            h.Append("%%LanguageLevel: 2\n%%DocumentData: Clean7Bit\n");
            SortedSet<string> names = new SortedSet<string>();
            foreach (int fid in fontsUsed)
            {
                names.Add(BaseFont(fid));
            }
            string need = "%%DocumentNeededResources:";
            foreach (string name in names)
            {
                h.Append(need + " font " + name + "\n");
                need = "%%+";
            }
            h.Append("%%Pages: " + np + "\n");
            if (!encapsulated)
            {
                h.Append("%%PageOrder: Ascend\n");
            }
            h.Append("%%EndComments\n%%BeginProlog\n" + Prolog + Line(_include) + Line(prologue) + "%%EndProlog\n");
            h.Append("%%BeginSetup\n");
            foreach (string name in names)
            {
                h.Append("%%IncludeResource: font " + name + "\n");
            }
            h.Append("GvDict begin\n");
            foreach (int fid in fontsUsed)
            {
                h.Append("/GvF" + fid + " /" + BaseFont(fid) + (fid == 13 || fid == 14 ? " false" : " true") + " RE\n");
            }
            for (int i = 0; i < Hatches.Length; i++)
            {
                h.Append("/P" + (9 + i) + "{pop .6 w 0 J " + Hatches[i] + " S}bind HP def\n");
            }
            h.Append("end\n%%EndSetup\n");
            return h.ToString() + OUT.ToString() + "%%Trailer\n" + Line(_backend) + "%%EOF\n";
        }

        /// <summary>Starts a page at the box set by the last setbbx, with page-level save and the procedures.</summary>
        void initpage()
        {
            pageNo++;
            double[] box = pagebbx;
            docbox = docbox.Length == 0 ? (double[])box.Clone()
                : new[] { Math.Min(docbox[0], box[0]), Math.Min(docbox[1], box[1]), Math.Max(docbox[2], box[2]), Math.Max(docbox[3], box[3]) };
            Out("%%Page: " + pageNo + " " + pageNo);
            Out("%%PageBoundingBox: " + IntBox(box));
            Out("%%BeginPageSetup");
            double[] size = { box[2] - box[0], box[3] - box[1] };
            if (_mediaBox && (lastMedia.Length == 0 || lastMedia[0] != size[0] || lastMedia[1] != size[1]))
            {
                Out("/setpagedevice where{pop<</PageSize[" + F(size) + "]>>setpagedevice}if");
                lastMedia = size;
            }
            Out("/GvPage save def GvDict begin");
            if (_mediaBox && (box[0] != 0 || box[1] != 0))
            {
                Out(F(-box[0], -box[1]) + " translate");
            }
            Out("%%EndPageSetup");
            OUT.Append(early);
            early = "";
            inPage = true;
            Invalidate();
        }

        void showpage()
        {
            Out("end GvPage restore showpage");
            Out("%%PageTrailer");
            inPage = false;
            GSTATE.Clear();
            PATH = "";
            PBOX = new double[0];
        }

        /// <summary>A note as a "% " line (where ReadComment finds it); notes outside a page wait for the next page.</summary>
        void comment(string txt)
        {
            if (inPage)
            {
                Out("% " + OneLine(txt));
            }
            else
            {
                early += "% " + OneLine(txt) + "\n";
            }
        }

        // ------------------------------------------------------------------ graphics state

        void gsave()
        {
            GSTATE.Push(new object[] { PATH, PBOX, CFCOL, CSCOL, CBCOL, CSTYLE, CWIDTH, CFILL, CROUND });
            Out("q");
        }

        void grestore()
        {
            if (GSTATE.Count == 0)
            {
                return;
            }
            object[] gs = (object[])GSTATE.Pop();
            PATH = (string)gs[0];
            PBOX = (double[])gs[1];
            CFCOL = (Color)gs[2];
            CSCOL = (Color)gs[3];
            CBCOL = (Color)gs[4];
            CSTYLE = (int)gs[5];
            CWIDTH = (double)gs[6];
            CFILL = (int)gs[7];
            CROUND = (bool)gs[8];
            Out("Q");
            Invalidate();
        }

        /// <summary>Moves the origin to the current point and rotates about it, as the pdf back end does.</summary>
        void rotate(double degrees)
        {
            Out(F(CPT) + " translate " + F(degrees) + " rotate");
            CPT = new double[2];
        }

        /// <summary>Writes the colour unless the graphics state already has it.</summary>
        void SetColour(Color c)
        {
            string s = SetCol(c);
            if (s != setColour)
            {
                Out(s);
                setColour = s;
            }
        }

        /// <summary>
        /// Writes the line width, dash and caps for a stroke. Built-in dashes scale with the width; custom dashes
        /// (DefineDash) keep their lengths and have butt caps. solid forces a solid line; round gives round caps
        /// and joins (otherwise butt caps and mitred joins).
        /// </summary>
        void SetPen(bool solid, bool round)
        {
            double[] dash = new double[0];
            int cap = round ? 1 : 0;
            int at = Array.IndexOf(_dashid, CSTYLE);
            if (!solid && at >= 0)
            {
                dash = _dashdef[at];
                cap = 0;
            }
            else if (!solid && CSTYLE >= 1 && CSTYLE <= Dashes.Length)
            {
                dash = SharpArrays.Times(Dashes[CSTYLE - 1], Math.Max(1, CWIDTH * 1.5));
            }
            string s = F(CWIDTH) + " w [" + F(dash) + "] 0 d " + cap + " J " + (round ? 1 : 0) + " j";
            if (s != setPen)
            {
                Out(s);
                setPen = s;
            }
        }

        /// <summary>Line styles 0 (none) and 6 (invisible) draw nothing.</summary>
        bool Visible() { return CSTYLE != 0 && CSTYLE != 6; }

        // ------------------------------------------------------------------ paths

        void M(double[] xy) { PathAdd(" m", xy); CPT = new[] { xy[0], xy[1] }; }

        void L(double[] xy) { PathAdd(" l", xy); CPT = new[] { xy[0], xy[1] }; }

        /// <summary>Appends points and an operator to the path (begun at the current point if need be), and widens the path's box.</summary>
        void PathAdd(string op, double[] xys)
        {
            if (PATH.Length == 0 && op != " m")
            {
                PathAdd(" m", CPT);
            }
            for (int i = 0; i + 1 < xys.Length; i += 2)
            {
                PBOX = PBOX.Length == 0 ? new[] { xys[i], xys[i + 1], xys[i], xys[i + 1] }
                    : new[] { Math.Min(PBOX[0], xys[i]), Math.Min(PBOX[1], xys[i + 1]), Math.Max(PBOX[2], xys[i]), Math.Max(PBOX[3], xys[i + 1]) };
            }
            PATH += " " + F(xys) + op;
        }

        void newpath() { PATH = ""; PBOX = new double[0]; }

        /// <summary>Bezier segments from a list of x y pairs, three pairs per segment; the last pair is the new current point.</summary>
        void curveto(double[] bez)
        {
            int pairs = bez.Length / 2;
            for (int i = 0; i + 3 <= pairs; i += 3)
            {
                PathAdd(" c", SharpArrays.Take(6, SharpArrays.Drop(2 * i, bez)));
            }
            for (int i = pairs - pairs % 3; i < pairs; i++)
            {
                PathAdd(" l", new[] { bez[2 * i], bez[2 * i + 1] });
            }
            if (pairs > 0)
            {
                CPT = new[] { bez[2 * pairs - 2], bez[2 * pairs - 1] };
            }
        }

        /// <summary>A polyline added to the current path (coordinates clamped as in the pdf back end).</summary>
        void pL(double[,] xym)
        {
            xym = Limit(xym);
            int n = SharpArrays.Rows(xym);
            for (int i = 0; i < n && n > 1; i++)
            {
                PathAdd(i == 0 ? " m" : " l", new[] { xym[i, 0], xym[i, 1] });
            }
        }

        void stroke()
        {
            if (PATH.Length > 0 && Visible() && CSCOL.A > 0)
            {
                SetColour(CSCOL);
                SetPen(false, CROUND);
                Out(PATH.Trim() + " S");
            }
            newpath();
        }

        /// <summary>Fills the path; heavy patterns (15 and up) get a darker edge than the pen colour, as in the pdf back end.</summary>
        void shade()
        {
            if (PATH.Length > 0)
            {
                double[] box = gradientbox.Length == 4 ? gradientbox
                    : PBOX.Length == 4 ? new[] { PBOX[0], PBOX[1], PBOX[2] - PBOX[0], PBOX[3] - PBOX[1] } : new double[] { 0, 0, 0, 0 };
                Paint(PATH.Trim(), box, CWIDTH > 0, CFILL >= 15 ? Darken(CSCOL) : CSCOL, true);
            }
            gradientbox = new double[0];
            newpath();
        }

        /// <summary>
        /// Writes a closed path, fills it with the current colour and pattern, then strokes it in edgeColour when
        /// edge is set. box (x y w h) places gradients.
        /// </summary>
        void Paint(string path, double[] box, bool edge, Color edgeColour, bool solidEdge)
        {
            Out(path);
            string fill = FillOps(box, CFCOL, CFILL);
            if (fill.Length > 0)
            {
                Out(fill);
            }
            if (edge && edgeColour.A > 0)
            {
                SetColour(edgeColour);
                SetPen(solidEdge, CROUND);
                Out("S");
            }
            else
            {
                Out("n");
            }
        }

        /// <summary>
        /// The operators that fill the current path without using it up, for a colour and pattern: 1-7 tints,
        /// 8 the background, 9-14 hatches, 15 solid, 16-23 tints for the opacities, 24-39 gradients; custom
        /// tiles "n+colour" or "n+tone" pick tile n with a start colour or tint.
        /// </summary>
        string FillOps(double[] box, Color clr, int tile)
        {
            Color c0 = Mix(clr, 3);
            int at = Array.IndexOf(_tileid, tile);
            if (at >= 0 && _tileurl[at].IndexOf('+') > 0)
            {
                string url = _tileurl[at];
                string num = url.Substring(0, url.IndexOf('+')).Replace("=", "").Trim();
                string rest = url.Substring(url.IndexOf('+') + 1).Replace("\"", "").Trim();
                if (int.TryParse(num, NumberStyles.Integer, Inv, out int id))
                {
                    tile = id;
                    if (int.TryParse(rest, NumberStyles.Integer, Inv, out int tone))
                    {
                        c0 = Mix(clr, Math.Max(1, Math.Min(7, tone)));
                    }
                    else
                    {
                        try { c0 = ColorTranslator.FromHtml(rest); } catch (Exception) { }
                    }
                }
            }
            double x = box[0], y = box[1], wd = box[2], ht = box[3];
            if (tile >= 24 && tile <= 39 && (wd <= 0 || ht <= 0))
            {
                tile = 15;
            }
            string space = _colour ? "/DeviceRGB" : "/DeviceGray";
            Color flat;
            if (tile <= 0 || clr.A == 0) return "";
            else if (tile >= 9 && tile <= 14) return "q[/Pattern " + space + "]setcolorspace " + Col(clr) + " P" + tile + " setcolor f Q";
            else if (tile <= 7) flat = Mix(clr, tile);
            else if (tile == 8) flat = CBCOL;
            else if (tile == 15) flat = clr;
            else if (tile <= 23) flat = Tint(clr, 0.12 * (tile - 15.5));
            else if (tile > 39) flat = Mix(clr, 4);
            else
            {
                string fn = "/FunctionType 2/Domain[0 1]/C0[" + Col(c0) + "]/C1[" + Col(clr) + "]";
                string shading;
                if (tile <= 31)
                {
                    double[] a = Axial[tile - 24];
                    shading = "/ShadingType 2/Coords[" + F(x + a[0] * wd, y + a[1] * ht, x + a[2] * wd, y + a[3] * ht) + "]/Extend[true true]/Function<<" + fn + "/N 1>>";
                }
                else if (tile <= 33)
                {
                    // Pipe and drum: the tint in the middle, the colour at both edges, across the box.
                    double[] axis = tile == 32 ? new[] { x, y, x, y + ht } : new[] { x, y, x + wd, y };
                    shading = "/ShadingType 2/Coords[" + F(axis) + "]/Function<</FunctionType 3/Domain[0 1]/Bounds[.5]/Encode[1 0 0 1]/Functions[<<"
                        + fn + "/N 2>>dup]>>";
                }
                else
                {
                    double[] sp = Spots[tile - 34];
                    shading = "/ShadingType 3/Coords[" + F(x + sp[0] * wd, y + sp[1] * ht, 0.04 * Math.Min(wd, ht), x + 0.5 * wd, y + 0.5 * ht, 0.5 * Math.Max(wd, ht))
                        + "]/Extend[true true]/Function<<" + fn + "/N " + (tile == 34 ? 2 : 1) + ">>";
                }
                // Where there is no shfill (before LanguageLevel 3) Sh fills with the end colour set here.
                return "q " + SetCol(clr) + " <<" + shading + "/ColorSpace " + space + ">> Sh Q";
            }
            return "q " + SetCol(flat) + " f Q";
        }

        // ------------------------------------------------------------------ shapes

        /// <summary>Boxes x1 y1 x2 y2, filled with the current colour and pattern and edged in black when there is a width.</summary>
        void pB(double[,] xyxy)
        {
            for (int i = 0; i < SharpArrays.Rows(xyxy); i++)
            {
                double[] box = { xyxy[i, 0], xyxy[i, 1], xyxy[i, 2] - xyxy[i, 0], xyxy[i, 3] - xyxy[i, 1] };
                // Boxes with no width or height are skipped.
                if (box[2] > 0 && box[3] > 0)
                {
                    Paint(F(box) + " re", box, CWIDTH > 0, Color.Black, false);
                }
            }
        }

        /// <summary>Independent segments x1 y1 x2 y2, stroked with the pen.</summary>
        void pT(double[,] xyxy)
        {
            xyxy = Limit(xyxy);
            if (SharpArrays.Rows(xyxy) == 0 || !Visible() || CSCOL.A == 0)
            {
                return;
            }
            StringBuilder p = new StringBuilder();
            for (int i = 0; i < SharpArrays.Rows(xyxy); i++)
            {
                p.Append(F(xyxy[i, 0], xyxy[i, 1]) + " m " + F(xyxy[i, 2], xyxy[i, 3]) + " l\n");
            }
            SetColour(CSCOL);
            SetPen(false, CROUND);
            Out(p + "S");
        }

        /// <summary>Horizontal lines at each y from x1 to x2 (vertical: at each x from y1 to y2).</summary>
        void grid(double[] at, double from, double to, bool vertical)
        {
            double[,] seg = new double[at.Length, 4];
            for (int i = 0; i < at.Length; i++)
            {
                double[] row = vertical ? new[] { at[i], from, at[i], to } : new[] { from, at[i], to, at[i] };
                for (int k = 0; k < 4; k++)
                {
                    seg[i, k] = row[k];
                }
            }
            pT(seg);
        }

        /// <summary>Quadrilaterals x1 y1 .. x4 y4, filled with the current colour and pattern, edged with the pen when there is a width.</summary>
        void pTile(double[,] mat)
        {
            for (int i = 0; i < SharpArrays.Rows(mat); i++)
            {
                double[] v = SharpArrays.Index(mat, i + 1, null);
                double[] box = { Math.Min(Math.Min(v[0], v[2]), Math.Min(v[4], v[6])), Math.Min(Math.Min(v[1], v[3]), Math.Min(v[5], v[7])), 0, 0 };
                box[2] = Math.Max(Math.Max(v[0], v[2]), Math.Max(v[4], v[6])) - box[0];
                box[3] = Math.Max(Math.Max(v[1], v[3]), Math.Max(v[5], v[7])) - box[1];
                Paint(F(v[0], v[1]) + " m " + F(v[2], v[3]) + " l " + F(v[4], v[5]) + " l " + F(v[6], v[7]) + " l h", box, CWIDTH > 0 && Visible(), CSCOL, false);
            }
        }

        /// <summary>Strokes a path (a rectangle or circle) with the pen.</summary>
        void Stroke(string path)
        {
            if (Visible() && CSCOL.A > 0)
            {
                SetColour(CSCOL);
                SetPen(false, CROUND);
                Out(path + " S");
            }
        }

        /// <summary>
        /// A filled box with rounded corners of the given radius, edged with the pen when there is a width. With
        /// shadow, the box's shadow (offset and opacity from setshadow) is drawn first, darkening the background.
        /// </summary>
        void Flowbox(double[] xyxy, double radius, bool shadow)
        {
            double[] box = { xyxy[0], xyxy[1], xyxy[2] - xyxy[0], xyxy[3] - xyxy[1] };
            string rr = radius > 0 ? " " + F(radius) + " rr" : " re";
            if (shadow)
            {
                SetColour(Mix(CBCOL, Color.Black, SHADOW[2]));
                Out(F(box[0] + SHADOW[0], box[1] + SHADOW[1], box[2], box[3]) + rr + " f");
            }
            Paint(F(box) + rr, box, CWIDTH > 0, CSCOL, false);
        }

        /// <summary>
        /// A pie slice from..to degrees, filled with the current colour and pattern and edged with the pen when
        /// there is a width. A filled or edged slice is closed through the centre unless it is a full circle.
        /// </summary>
        void wedge(double x, double y, double r, double from, double to, bool edgeflag)
        {
            bool closed = edgeflag || CFILL > 0;
            string p = F(x, y, r) + " " + F(from, to) + (to < from ? " arcn" : " arc");
            if (closed && Math.Abs(to - from) < 360)
            {
                p = F(x, y) + " m " + p;
            }
            Paint(p + (closed ? " h" : ""), new[] { x - r, y - r, 2 * r, 2 * r }, CWIDTH > 0, CSCOL, false);
        }

        /// <summary>
        /// An image stretched over the box x1 y1 x2 y2, written as hexadecimal pixels laid over the background
        /// colour where they are transparent (RGB, or grey in monochrome).
        /// </summary>
        void DrawImage(Image image, double[] xyxy)
        {
            if (image == null)
            {
                return;
            }
            Bitmap bmp = image as Bitmap ?? new Bitmap(image);
            int W = bmp.Width, H = bmp.Height;
            Out("q " + F(xyxy[0], xyxy[1]) + " translate " + F(xyxy[2] - xyxy[0], xyxy[3] - xyxy[1]) + " scale");
            Out(W + " " + H + " 8[" + W + " 0 0 -" + H + " 0 " + H + "]currentfile/ASCIIHexDecode filter"
                + (_colour ? " false 3 colorimage" : " image"));
            StringBuilder hex = new StringBuilder();
            for (int row = 0; row < H; row++)
            {
                for (int col = 0; col < W; col++)
                {
                    Color p = bmp.GetPixel(col, row);
                    double a = p.A / 255.0;
                    Color c = Color.FromArgb((int)(p.R * a + CBCOL.R * (1 - a) + 0.5), (int)(p.G * a + CBCOL.G * (1 - a) + 0.5), (int)(p.B * a + CBCOL.B * (1 - a) + 0.5));
                    hex.Append(_colour ? c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2") : ((int)(Grey(c) * 255 + 0.5)).ToString("X2"));
                    if (hex.Length >= 72)
                    {
                        OUT.Append(hex).Append('\n');
                        hex.Clear();
                    }
                }
            }
            Out(hex + ">");
            Out("Q");
        }

        // ------------------------------------------------------------------ markers

        /// <summary>
        /// Chooses the marker for pM: 1-7 and 16-21 outlines (4-7 filled), 8 invisible, 9-15 circles; higher ids
        /// from DefineMarker: "{path}", "font,size,glyph", or an icon drawn from its image.
        /// </summary>
        void setmarker(int type, bool halo)
        {
            markType = type;
            markHalo = halo;
            bool filled;
            double[] shape = psb.MarkerOutline(type, out filled);
            markKind = shape == null ? (type >= 9 && type <= 15 ? "Circle" : "Invisible") : filled ? "Fill" : "Draw";
            shape = shape ?? new double[0];
            // The tables hold y x pairs (the pdf and VML back ends reverse each pair), drawn 2.4 times their unit
            // size per unit of marker scale as in the pdf back end.
            markShape = SharpArrays.Ravel(SharpArrays.Reverse(SharpArrays.Reshape(new[] { shape.Length / 2, 2 }, SharpArrays.Times(2.4, shape))));
            int at = type > 21 ? Array.IndexOf(_markid ?? new int[0], type) : -1;
            if (at < 0)
            {
                return;
            }
            string def = _markdef[at].Trim();
            markImage = _markimage != null && at < _markimage.Length ? _markimage[at] : null;
            string[] parts = def.Split(',');
            if (def.StartsWith("{"))
            {
                markKind = "Vector";
                markText = def;
            }
            else if (parts.Length > 1 && def.IndexOf('=') < 0)
            {
                // A glyph "font,size,glyph"; the font is named by its first two letters, "#nnn" is a character code.
                markKind = "Text";
                markText = parts[parts.Length - 1];
                markSize = parts.Length > 2 && double.TryParse(parts[parts.Length - 2], NumberStyles.Float, Inv, out double sz) ? sz : 12;
                string key = parts.Length > 2 ? parts[0].Trim().ToLowerInvariant() : "";
                markFont = key.StartsWith("ti") ? 1 : key.StartsWith("co") ? 9 : key.StartsWith("sy") ? 13 : key.StartsWith("za") ? 14 : 5;
                if (markText.StartsWith("#") && int.TryParse(markText.Substring(1).Trim(), NumberStyles.Integer, Inv, out int code))
                {
                    markText = ((char)code).ToString();
                }
            }
            else
            {
                // An icon "url[=w h]" in pixels (16 by 16 by default), drawn from its image when there is one.
                markKind = markImage == null ? "Invisible" : "Icon";
                double[] wh = def.IndexOf('=') < 0 ? new double[0] : SharpArrays.FixInput(def.Substring(def.IndexOf('=') + 1));
                markPixels = wh.Length >= 2 ? wh : wh.Length == 1 ? new[] { wh[0], wh[0] } : markImage != null ? new double[] { markImage.Width, markImage.Height } : new double[] { 16, 16 };
            }
        }

        /// <summary>Markers at rows {scale, x, y}; a scale of 0 skips the point.</summary>
        void pM(double[,] sxy)
        {
            for (int i = 0; i < SharpArrays.Rows(sxy); i++)
            {
                double sc = sxy[i, 0];
                double x = Math.Max(-10000, Math.Min(11000, sxy[i, 1])), y = Math.Max(-10000, Math.Min(11000, sxy[i, 2]));
                if (sc > 0 && CFCOL.A > 0)
                {
                    Mark(sc, x, y);
                }
            }
        }

        void Mark(double sc, double x, double y)
        {
            string xy = F(x, y) + " translate";
            switch (markKind)
            {
                case "Draw":
                case "Fill":
                    StringBuilder p = new StringBuilder();
                    for (int k = 0; k + 1 < markShape.Length; k += 2)
                    {
                        p.Append(F(sc * markShape[k], sc * markShape[k + 1]) + (k == 0 ? " m " : " l "));
                    }
                    string fill = markKind == "Fill" ? "q " + SetCol(CFCOL) + " f Q " : "";
                    string halo = markHalo ? "q " + SetCol(CBCOL) + " " + F(2.5 * CWIDTH) + " w S Q " : "";
                    SetColour(CFCOL);
                    SetPen(true, true);
                    Out("q " + xy + " " + p + halo + fill + "S Q");
                    break;
                case "Circle":
                    // Discs (9-11), rings (12-13) and shaded balls (14-15), of the sizes the pdf back end draws.
                    double r = sc * 0.9 * new[] { 0.5, 1, 1.5, 2, 2.5, 2, 3.5 }[markType - 9] * (markType < 14 ? 1.35 : 1);
                    string disc = F(x, y, r) + " 0 360 arc h";
                    if (markHalo)
                    {
                        Out("q " + SetCol(CBCOL) + " " + F(0.4 * r) + " w " + disc + " S Q");
                    }
                    if (markType == 12 || markType == 13)
                    {
                        Out("q " + SetCol(CFCOL) + " " + F(0.2 * r) + " w " + disc + " S Q");
                    }
                    else
                    {
                        double d = 2 * r;
                        Out(disc + " " + (markType < 14 ? "q " + SetCol(CFCOL) + " f Q"
                            : "q " + SetCol(CFCOL) + " <</ShadingType 3/ColorSpace " + (_colour ? "/DeviceRGB" : "/DeviceGray")
                              + "/Coords[" + F(x - r + 0.25 * d, y - r + 0.75 * d, 0.01 * d, x, y, 0.6 * d) + "]/Extend[true true]/Function<</FunctionType 2/Domain[0 1]/C0["
                              + Col(Color.White) + "]/C1[" + Col(CFCOL) + "]/N 1>>>> Sh Q") + " n");
                    }
                    break;
                case "Vector":
                    SetColour(CFCOL);
                    SetPen(true, true);
                    Out("q " + xy + " " + MiniPath(sc, markText) + " Q");
                    break;
                case "Text":
                    fontsUsed.Add(markFont);
                    double size = markSize * sc;
                    string run = Runs(markText, markFont, size, out double wd);
                    Out("q " + SetCol(CFCOL) + " " + "/GvF" + markFont + " " + F(size) + " sf "
                        + F(x - 0.5 * wd, y - 0.35 * size) + " m " + run + " Q");
                    break;
                case "Icon":
                    double[] wh = SharpArrays.Times(markPixels, 0.75 * sc);
                    DrawImage(markImage, new[] { x - 0.5 * wh[0], y - 0.5 * wh[1], x + 0.5 * wh[0], y + 0.5 * wh[1] });
                    break;
            }
        }

        /// <summary>
        /// PostScript for a vector marker "{...}": letters are operators with numbers after them, scaled by
        /// scale and relative to the point: m move, l line (pairs), h and v a line from the first or last pair,
        /// c curves (sixes), z close, S stroke, F fill, B fill with a tint and stroke. Unpainted paths are stroked.
        /// </summary>
        string MiniPath(double scale, string def)
        {
            StringBuilder p = new StringBuilder("0 0 m");
            bool painted = false;
            string op = "";
            List<double> e = new List<double>();
            string[] tokens = (def.Replace("{", " ").Replace("}", " ") + " ;").Split(new[] { ' ', '\t', '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string tok in tokens)
            {
                int lead = 0;
                while (lead < tok.Length && char.IsLetter(tok[lead]))
                {
                    lead++;
                }
                if (lead == 0 && tok != ";")
                {
                    e.AddRange(SharpArrays.Times(scale, SharpArrays.FixInput(tok)));
                    continue;
                }
                // A new operator: the previous one takes the numbers gathered since it.
                double[] a = e.ToArray();
                switch (op)
                {
                    case "m": case "rM": if (a.Length >= 2) p.Append(" " + F(a[0], a[1]) + " rmoveto"); break;
                    case "l": case "rL": for (int i = 0; i + 1 < a.Length; i += 2) p.Append(" " + F(a[i], a[i + 1]) + " rlineto"); break;
                    case "h": if (a.Length >= 2) p.Append(" " + F(a[0], a[1]) + " rlineto"); break;
                    case "v": if (a.Length >= 2) p.Append(" " + F(a[a.Length - 2], a[a.Length - 1]) + " rlineto"); break;
                    case "c": for (int i = 0; i + 5 < a.Length; i += 6) p.Append(" " + F(SharpArrays.Take(6, SharpArrays.Drop(i, a))) + " rcurveto"); break;
                    case "z": case "Z": case "closepath": p.Append(" h"); break;
                    case "S": case "stroke": p.Append(" S 0 0 m"); painted = true; break;
                    case "F": case "fill": p.Append(" f 0 0 m"); painted = true; break;
                    case "B": case "shade":
                        p.Append(" q " + SetCol(Mix(CFCOL, 6)) + " f Q S 0 0 m");
                        painted = true;
                        break;
                }
                op = tok.Substring(0, lead);
                e.Clear();
                if (lead < tok.Length)
                {
                    e.AddRange(SharpArrays.Times(scale, SharpArrays.FixInput(tok.Substring(lead))));
                }
            }
            return p + (painted ? " n" : " S");
        }

        // ------------------------------------------------------------------ text

        /// <summary>n texts at n points.</summary>
        void ptxt(string[] texts, double[,] xym, double align, int flags, double fs)
        {
            for (int i = 0; i < texts.Length && i < SharpArrays.Rows(xym); i++)
            {
                CPT = new[] { xym[i, 0], xym[i, 1] };
                pshow(texts[i], align, flags, fs);
            }
        }

        /// <summary>Text at the current point, aligned by align (0 left, 0.5 centre, 1 right); the point moves past the text.</summary>
        void pshow(string txt, double align, int flags, double fs)
        {
            double wd = Text(txt, align, flags, fs, 0, 0);
            CPT = new[] { CPT[0] + (1 - align) * wd, CPT[1] };
        }

        /// <summary>Text turned by rtn radians about the current point; va 4 drops it by the font size, va 1 by a third.</summary>
        void show3D(string txt, int va, double ha, double rtn)
        {
            if (txt.Trim().Length > 0)
            {
                Text(txt, ha, 0, currfd[0], rtn * 180 / Math.PI, va == 4 ? -currfd[0] : va == 1 ? -0.33 * currfd[0] : 0);
            }
        }

        /// <summary>
        /// Draws text at the current point, turned by angle degrees and moved back by align times its width and
        /// by dy across. flags: 1 background box in the background colour, 4 underline, 8 strike-through (both
        /// of size fs, thicker for bold fonts). Returns the width.
        /// </summary>
        double Text(string txt, double align, int flags, double fs, double angle, double dy)
        {
            int fid = (int)currfd[1];
            double size = currfd[0];
            string run = Runs(txt, fid, size, out double wd);
            if (CFCOL.A == 0 || txt.Length == 0)
            {
                return wd;
            }
            fontsUsed.Add(fid);
            string font = "/GvF" + fid + " " + F(size) + " sf";
            if (font != setFont)
            {
                Out(font);
                setFont = font;
            }
            double x = -align * wd;
            string col = SetCol(CFCOL);
            StringBuilder s = new StringBuilder("q " + F(CPT) + " translate" + (angle != 0 ? " " + F(angle) + " rotate" : ""));
            if ((flags & 1) != 0)
            {
                s.Append(" " + SetCol(CBCOL) + " " + F(x - 0.2 * fs, dy - 0.2 * fs, wd + 0.4 * fs, 1.1 * fs) + " re f");
            }
            s.Append(" " + col + " " + F(x, dy) + " m " + run);
            int at = Array.IndexOf(_fid, fid);
            double dfs = at >= 0 && (_fontstyle[at] & 1) == 1 ? fs * 1.3 : fs;
            if ((flags & 4) != 0)
            {
                s.Append(" " + F(Math.Max(0.1, dfs / 12)) + " w 0 J [] 0 d " + F(x, dy - Math.Ceiling(dfs / 7)) + " m " + F(wd) + " 0 rlineto S");
            }
            if ((flags & 8) != 0)
            {
                s.Append(" " + F(Math.Max(0.1, dfs / 18)) + " w 0 J [] 0 d " + F(x, dy + Math.Ceiling(dfs / 4)) + " m " + F(wd) + " 0 rlineto S");
            }
            Out(s + " Q");
            return wd;
        }

        /// <summary>
        /// PostScript that shows a text in font fid (selected at size beforehand) and its width. Character
        /// references "&amp;#nnn;" are decoded when the HTML parser is on; characters of the Windows set use
        /// their codes; mathematical symbols are set in the Symbol font; anything else shows as "?".
        /// </summary>
        string Runs(string txt, int fid, double size, out double width)
        {
            txt = Decode(txt ?? "");
            string charset = psb.GetCharset();
            int[] widths = Widths(fid), symbol = psb.GetMetrics(13);
            StringBuilder ps = new StringBuilder();
            bool inSymbol = false;
            double sum = 0;
            foreach (char ch in txt.Replace('\t', ' '))
            {
                int code = fid == 13 || fid == 14 ? ch : charset.IndexOf(ch) + 32;
                int math = Array.IndexOf(MathChars, (int)ch);
                bool sym = fid != 13 && fid != 14 && code < 32 && math >= 0;
                if (sym)
                {
                    // The table holds octal digits: 141 is code 97.
                    code = MathOctal[math] / 100 * 64 + MathOctal[math] / 10 % 10 * 8 + MathOctal[math] % 10;
                }
                else if (code < 32 || code > 255)
                {
                    code = '?';
                }
                if (sym != inSymbol)
                {
                    ps.Append(") show /GvF" + (sym ? 13 : fid) + " " + F(size) + " sf (");
                    inSymbol = sym;
                    if (sym) fontsUsed.Add(13);
                }
                sum += sym ? symbol[code - 32] : widths[code - 32 < widths.Length ? code - 32 : widths.Length - 1];
                ps.Append(code == '(' || code == ')' || code == '\\' ? "\\" + (char)code
                    : code >= 127 ? "\\" + Convert.ToString(code, 8) : ((char)code).ToString());
            }
            width = sum * size / 1000;
            return ("(" + ps + ") show" + (inSymbol ? " /GvF" + fid + " " + F(size) + " sf" : "")).Replace("() show ", "");
        }

        /// <summary>Decodes character references "&amp;#nnn;" and "&amp;#xhh;" when the HTML parser is on.</summary>
        string Decode(string txt)
        {
            if (!_parseHTML || txt.IndexOf("&#") < 0)
            {
                return txt;
            }
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < txt.Length; i++)
            {
                int end = txt[i] == '&' ? txt.IndexOf(';', i) : -1;
                if (end > i + 2 && end < i + 10 && txt[i + 1] == '#')
                {
                    string num = txt.Substring(i + 2, end - i - 2);
                    bool hex = num.StartsWith("x") || num.StartsWith("X");
                    if (int.TryParse(hex ? num.Substring(1) : num, hex ? NumberStyles.HexNumber : NumberStyles.None, Inv, out int code) && code < 65536)
                    {
                        s.Append((char)code);
                        i = end;
                        continue;
                    }
                }
                s.Append(txt[i]);
            }
            return s.ToString();
        }

        /// <summary>The widths (1/1000 em) of a font's characters: the built-in set, or the page's own metrics; the last is for any other character.</summary>
        int[] Widths(int fid)
        {
            int at = Array.IndexOf(_fid, fid);
            if (at >= 0 && _fminx[at] <= 0 && Array.IndexOf(_mfids, fid) >= 0)
            {
                return SharpArrays.Join(_metrics[Array.IndexOf(_mfids, fid)], 1000);
            }
            return psb.GetMetrics(at >= 0 && _fminx[at] > 0 ? _fminx[at] : fid >= 1 && fid <= 14 ? fid : 5);
        }

        /// <summary>
        /// The standard font a font id is set in: its own for ids 1-14, otherwise the one whose widths it is
        /// measured with, so the layout holds on any PostScript device.
        /// </summary>
        string BaseFont(int fid)
        {
            int at = Array.IndexOf(_fid, fid);
            if (fid >= 1 && fid <= 14)
            {
                return at >= 0 && !string.IsNullOrEmpty(_fontps[at]) ? _fontps[at] : StandardFonts[fid - 1];
            }
            int k = at >= 0 && _fminx[at] > 0 && _fminx[at] <= 14 ? _fminx[at] : 5 + (at >= 0 ? _fontstyle[at] & 3 : 0);
            return StandardFonts[k - 1];
        }

        // ------------------------------------------------------------------ colours and numbers

        /// <summary>Colour components "r g b", or the grey "v" of the same luminance in monochrome.</summary>
        string Col(Color c) { return _colour ? F3(c.R / 255.0) + " " + F3(c.G / 255.0) + " " + F3(c.B / 255.0) : F3(Grey(c)); }

        /// <summary>The operators that set a colour (for use inside q ... Q, where the cache does not follow).</summary>
        string SetCol(Color c) { return Col(c) + (_colour ? " K" : " G"); }

        static double Grey(Color c) { return (0.299 * c.R + 0.587 * c.G + 0.114 * c.B) / 255; }

        /// <summary>Lightens a colour by mixing in white for patterns 1-7, from 18 parts white to 0.2.</summary>
        static Color Mix(Color clr, int pattern)
        {
            double prop = new[] { 18, 6, 3, 2, 1.2, 0.5, 0.2 }[pattern - 1];
            return Tint(clr, 1 / (prop + 1));
        }

        /// <summary>The colour at strength a (0..1) over white.</summary>
        static Color Tint(Color clr, double a) { return Mix(clr, Color.White, 1 - a); }

        /// <summary>clr mixed with other, taking the given share of other.</summary>
        static Color Mix(Color clr, Color other, double share)
        {
            return Color.FromArgb((int)(clr.R * (1 - share) + other.R * share + 0.5), (int)(clr.G * (1 - share) + other.G * share + 0.5), (int)(clr.B * (1 - share) + other.B * share + 0.5));
        }

        /// <summary>Darkens bright channels most (each channel to the power 0.96), for the edges of heavy fills.</summary>
        static Color Darken(Color clr)
        {
            return Color.FromArgb((int)Math.Pow(clr.R, 0.96), (int)Math.Pow(clr.G, 0.96), (int)Math.Pow(clr.B, 0.96));
        }

        static double[,] Limit(double[,] xym) { return SharpArrays.Max(-10000, SharpArrays.Min(11000, xym)); }

        static double[] Plus(double[] a, double[] b) { return new[] { a[0] + b[0], a[1] + b[1] }; }

        /// <summary>x y w h of a box x1 y1 x2 y2.</summary>
        static double[] Box(double[] b) { return new[] { b[0], b[1], b[2] - b[0], b[3] - b[1] }; }

        /// <summary>Numbers to two decimals, with a point whatever the culture.</summary>
        static string F(params double[] v)
        {
            string[] s = new string[v.Length];
            for (int i = 0; i < v.Length; i++)
            {
                double r = Math.Round(v[i], 2);
                s[i] = (r == 0 ? 0 : r).ToString("0.##", Inv);
            }
            return string.Join(" ", s);
        }

        static string F3(double v) { return Math.Round(v, 3).ToString("0.###", Inv); }

        /// <summary>A box x1 y1 x2 y2 widened to whole points.</summary>
        static string IntBox(double[] b)
        {
            return F(Math.Floor(b[0]), Math.Floor(b[1]), Math.Ceiling(b[2]), Math.Ceiling(b[3]));
        }

        static string OneLine(string s) { return (s ?? "").Replace("\r", " ").Replace("\n", " "); }

        /// <summary>Text as whole lines (a line feed added when missing).</summary>
        static string Line(string s) { return string.IsNullOrEmpty(s) ? "" : s.EndsWith("\n") ? s : s + "\n"; }

        void Out(string s) { OUT.Append(s).Append('\n'); }
    }
}
