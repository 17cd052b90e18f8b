using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Garvirel
{
    /// <summary>
    /// XAML back end. PS turns a page list (the layout psb.View makes) into a Canvas of Path, Rectangle,
    /// Image and TextBlock elements of the basic XAML vocabulary (no text alignment, hatch brushes or effects, so
    /// the small XAML readers of web pages can show it too). As in the VML back end
    /// the transformation is kept here, so every element has final coordinates: points are mapped through the
    /// current matrix, y is turned to run down from the top of the page, and all is multiplied by the scale
    /// (4/3 gives 96 units per inch). Pages are stacked top to bottom, each in a Canvas clipped to its box.
    /// Fills follow the pdf back end (tints, opacities and gradients; hatches become the mid tint).
    /// </summary>
    internal class xaml
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Built-in dashes of line styles 1-7 in points, scaled by the line width as in the pdf back end.</summary>
        static readonly double[][] Dashes =
        {
            new double[0], new double[] { 4, 3 }, new double[] { 0.01, 2 }, new double[] { 4, 1.5, 0.1, 1.5 },
            new double[] { 4, 1.5, 0.1, 1.5, 0.1, 1.5 }, new double[0], new double[0]
        };

        /// <summary>Gradient axes of tiles 24-31, as fractions x0 y0 x1 y1 of the box measured up from its bottom left.</summary>
        static readonly double[][] Axial =
        {
            new[] { 0.1, 0.9, 0.9, 0.1 }, new[] { 0.1, 0.5, 0.9, 0.5 }, new[] { 0.1, 0.1, 0.9, 0.9 }, new[] { 0.5, 0.1, 0.5, 0.9 },
            new[] { 0.9, 0.1, 0.1, 0.9 }, new[] { 0.9, 0.5, 0.1, 0.5 }, new[] { 0.9, 0.9, 0.1, 0.1 }, new[] { 0.5, 0.9, 0.5, 0.1 }
        };

        /// <summary>Highlight centres of the radial tiles 34-39, as fractions of the box measured up from its bottom left.</summary>
        static readonly double[][] Spots =
        {
            new[] { 0.5, 0.5 }, new[] { 0.5, 0.2 }, new[] { 0.2, 0.8 }, new[] { 0.2, 0.2 }, new[] { 0.8, 0.2 }, new[] { 0.8, 0.8 }
        };

        StringBuilder XAML;          // the pages; PS writes the root Canvas around them at the end
        double _scale;

        // Drawing state, as in the VML back end: the matrix maps rows [x y 1] to page points
        double[,] CTM;
        double[] CPT;
        string PATH;                 // path data in final coordinates
        Color CFCOL, CSCOL, CBCOL;
        int CSTYLE, CFILL;
        double CWIDTH;
        bool CROUND;
        double[] SHADOW;
        double[] currfd;             // {size, font id} from settext
        bool _parseHTML;
        double _htmwidth;
        Stack GSTATE;
        int openClips;               // clipping Canvases open on the page
        int depth;                   // Canvases open, for indenting

        // Current marker: kind ("Invisible", "Draw", "Fill", "Circle", "Vector", "Text", "Icon") and its data
        string markKind, markText, markFamily;
        double[] markShape, markPixels;
        bool markHalo;
        int markType;
        double markSize;

        // Pages: the box of the page being drawn, where it starts down the document, and the document size
        double[] bbx, pagebbx, box;
        double pageTop, docWidth;

        // Header tables
        string title, _include, _backend;
        int[] _fid, _fminx, _fontstyle, _mfids, _markid, _tileid, _dashid;
        string[] _fontname, _markdef, _tileurl;
        int[][] _metrics;
        double[][] _dashdef;

        /// <summary>
        /// The XAML for a page list at scale units per point. headerText goes into the root Canvas: text
        /// starting with "&lt;" as its first content, other text as attributes of its start tag.
        /// </summary>
        public string PS(ArrayList page, double scale, string headerText)
        {
            _scale = scale > 0 ? scale : 4.0 / 3;
            InitGlobals();
            ExecutePS(page);
            headerText = headerText ?? "";
            bool content = headerText.TrimStart().StartsWith("<");
            StringBuilder x = new StringBuilder();
            x.Append("<!-- " + Comment(title) + " -->\n");
            x.Append("<Canvas xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"");
            x.Append(" Width=\"" + F(docWidth) + "\" Height=\"" + F(pageTop) + "\"" + (content || headerText.Trim().Length == 0 ? "" : " " + headerText.Trim()) + ">\n");
            x.Append(Line(content ? headerText : "") + Line(_include) + XAML + Line(_backend) + "</Canvas>\n");
            return x.ToString();
        }

        void InitGlobals()
        {
            XAML = new StringBuilder();
            CTM = new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
            CPT = new double[2];
            PATH = "";
            CFCOL = Color.Black;
            CBCOL = Color.White;
            CSCOL = Color.Black;
            CSTYLE = 1;
            CFILL = 15;
            CWIDTH = 1.2;
            CROUND = true;
            SHADOW = new double[] { 6, -6, 0.5 };
            currfd = new double[] { 8, 5 };
            _parseHTML = true;
            _htmwidth = 0;
            GSTATE = new Stack();
            openClips = 0;
            depth = 1;
            pageTop = 0;
            docWidth = 0;
            markKind = "Invisible";
        }

        /// <summary>Copies the document tables out of PAGE slots 2-43 (see psb.md).</summary>
        void CreateGlobals(ArrayList PAGE)
        {
            bbx = (double[])PAGE[2];
            title = (string)PAGE[3];
            _fid = (int[])PAGE[4];
            _fminx = (int[])PAGE[5];
            _fontname = (string[])PAGE[6];
            _fontstyle = (int[])PAGE[7];
            _dashid = (int[])PAGE[10];
            _dashdef = (double[][])PAGE[11];
            _markid = (int[])PAGE[13];
            _markdef = (string[])PAGE[14];
            _tileid = (int[])PAGE[18];
            _tileurl = (string[])PAGE[19];
            _include = (string)PAGE[39];
            _backend = (string)PAGE[40];
            _mfids = (int[])PAGE[41];
            _metrics = (int[][])PAGE[42];
            pagebbx = (double[])bbx.Clone();
            box = (double[])bbx.Clone();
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
                        case "%%": Out("<!-- " + Comment((string)PAGE[r]) + " -->"); break;
                        case "setbbx": pagebbx = (double[])((double[])PAGE[r]).Clone(); break;
                        case "sethtmparser": _parseHTML = (bool)PAGE[r]; break;
                        case "bitmap": bitmap((string)PAGE[t], (string)PAGE[k], (double[])PAGE[z]); break;
                        case "circle": Outline(new[] { "Path", "Data=\"" + Circle(P((double)PAGE[r], (double)PAGE[t]), (double)PAGE[k] * K()) + "\"" }); break;
                        case "closepath": if (PATH.Length > 0) PATH += " Z"; break;
                        case "cshow": pshow((string)PAGE[r], 0.5, 0, currfd[0]); break;
                        case "curveto": curveto((double[])PAGE[r]); break;
                        case "grestore": grestore(); break;
                        case "gsave": gsave(); break;
                        case "hGrid": grid((double[])PAGE[r], (double)PAGE[t], (double)PAGE[k], false); break;
                        case "initpage": initpage(); break;
                        case "L": case "lineto": L((double[])PAGE[r]); break;
                        case "newpath": PATH = ""; break;
                        case "pshow": pshow((string)PAGE[r], (double)PAGE[t], (int)PAGE[k], (double)PAGE[z]); break;
                        case "ptxt": ptxt((string[])PAGE[r], (double[,])PAGE[t], (double)PAGE[k], (int)PAGE[z], (double)PAGE[u]); break;
                        case "pB": pB((double[,])PAGE[r]); break;
                        case "pL": pL((double[,])PAGE[r]); break;
                        case "pM": pM((double[,])PAGE[r]); break;
                        case "pT": pT((double[,])PAGE[r]); break;
                        case "pTile": pTile((double[,])PAGE[r]); break;
                        case "rotate": rotate((double)PAGE[r]); break;
                        case "rL": case "rlineto": L(new[] { CPT[0] + ((double[])PAGE[r])[0], CPT[1] + ((double[])PAGE[r])[1] }); break;
                        case "rshow": pshow((string)PAGE[r], 1, 0, currfd[0]); break;
                        case "rM": case "rmoveto": M(new[] { CPT[0] + ((double[])PAGE[r])[0], CPT[1] + ((double[])PAGE[r])[1] }); break;
                        case "scale": Transform(new double[,] { { ((double[])PAGE[r])[0], 0, 0 }, { 0, ((double[])PAGE[r])[1], 0 }, { 0, 0, 1 } }); break;
                        case "setbackground": CBCOL = (int)PAGE[r] >= 1 && (int)PAGE[r] <= 7 ? Mix((Color)PAGE[t], (int)PAGE[r]) : (Color)PAGE[t]; break;
                        case "setcliprect": setcliprect((double[])PAGE[r]); break;
                        case "setclipoff": if (openClips > 0) { openClips--; depth--; Out("</Canvas>"); } break;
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
                        case "translate": Transform(new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { ((double[])PAGE[r])[0], ((double[])PAGE[r])[1], 1 } }); break;
                        case "vshow": Text((string)PAGE[r], (double)PAGE[t], (int)PAGE[k], (double)PAGE[z], 90, 0); break;
                        case "vGrid": grid((double[])PAGE[r], (double)PAGE[t], (double)PAGE[k], true); break;
                        case "wedge": wedge((double)PAGE[r], (double)PAGE[t], (double)PAGE[k], (double)PAGE[z], (double)PAGE[u], (bool)PAGE[j]); break;
                        case "Box": Outline(Rect((double[])PAGE[r])); break;
                        case "Flowbox": Flowbox((double[])PAGE[r], (double)PAGE[t], (bool)PAGE[k]); break;
                        case "M": case "moveto": M((double[])PAGE[r]); break;
                        case "HTMClear": _htmwidth = 0; break;
                        case "HTMWidth": _htmwidth += Width(Decode((string)PAGE[r]), (int)currfd[1]) * currfd[0]; break;
                        case "HTMAlign": CPT = new[] { CPT[0] - (double)PAGE[r] * _htmwidth, CPT[1] }; break;
                        // Hotspots, scripts, effects, gradient boxes and crisp drawing are not carried into the XAML.
                        case "endseries": case "javaprologue": case "logseries": case "multibox": case "understone":
                        case "setcrisp": case "seteffect": case "setseries":
                            break;
                        default:
                            // An unknown instruction is noted and skipped; its n keeps the rest of the page aligned.
                            Out("<!-- unknown instruction " + Comment(s) + " -->");
                            break;
                    }
                }
            }
        }

        // ------------------------------------------------------------------ pages and state

        /// <summary>Starts a page: a Canvas below the previous pages, the size of the box set by the last setbbx and clipped to it.</summary>
        void initpage()
        {
            box = (double[])pagebbx.Clone();
            double wd = (box[2] - box[0]) * _scale, ht = (box[3] - box[1]) * _scale;
            Out("<Canvas Canvas.Top=\"" + F(pageTop) + "\" Width=\"" + F(wd) + "\" Height=\"" + F(ht) + "\">");
            depth++;
            Out("<Canvas.Clip><RectangleGeometry Rect=\"0,0," + F(wd) + "," + F(ht) + "\"/></Canvas.Clip>");
            pageTop += ht;
            docWidth = Math.Max(docWidth, wd);
            CTM = new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
        }

        void showpage()
        {
            for (; openClips > 0; openClips--)
            {
                depth--;
                Out("</Canvas>");
            }
            depth--;
            Out("</Canvas>");
            GSTATE.Clear();
            PATH = "";
        }

        void gsave()
        {
            GSTATE.Push(new object[] { CTM.Clone(), PATH, CFCOL, CSCOL, CBCOL, CSTYLE, CWIDTH, CFILL, CROUND });
        }

        void grestore()
        {
            if (GSTATE.Count == 0)
            {
                return;
            }
            object[] gs = (object[])GSTATE.Pop();
            CTM = (double[,])gs[0];
            PATH = (string)gs[1];
            CFCOL = (Color)gs[2];
            CSCOL = (Color)gs[3];
            CBCOL = (Color)gs[4];
            CSTYLE = (int)gs[5];
            CWIDTH = (double)gs[6];
            CFILL = (int)gs[7];
            CROUND = (bool)gs[8];
        }

        /// <summary>Applies a matrix before the current one (rows [x y 1]).</summary>
        void Transform(double[,] m) { CTM = SharpArrays.SumTimes(m, CTM); }

        /// <summary>Moves the origin to the current point and rotates about it, as the pdf back end does.</summary>
        void rotate(double degrees)
        {
            double a = degrees * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            Transform(new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { CPT[0], CPT[1], 1 } });
            Transform(new double[,] { { c, s, 0 }, { -s, c, 0 }, { 0, 0, 1 } });
            CPT = new double[2];
        }

        /// <summary>Clips what follows, up to setclipoff, to a rectangle (its bounding box if the matrix turns it).</summary>
        void setcliprect(double[] xyxy)
        {
            double[] b = Bounds(new[] { xyxy[0], xyxy[1], xyxy[2], xyxy[1], xyxy[2], xyxy[3], xyxy[0], xyxy[3] });
            Out("<Canvas><Canvas.Clip><RectangleGeometry Rect=\"" + F(b[0]) + "," + F(b[1]) + "," + F(b[2] - b[0]) + "," + F(b[3] - b[1]) + "\"/></Canvas.Clip>");
            openClips++;
            depth++;
        }

        /// <summary>A page point in final coordinates: through the matrix, y down from the top of the page box, scaled.</summary>
        double[] P(double x, double y)
        {
            double u = x * CTM[0, 0] + y * CTM[1, 0] + CTM[2, 0], v = x * CTM[0, 1] + y * CTM[1, 1] + CTM[2, 1];
            return new[] { (u - box[0]) * _scale, (box[3] - v) * _scale };
        }

        /// <summary>Final units per user unit: the scale times the size change of the matrix.</summary>
        double K() { return _scale * Math.Sqrt(Math.Abs(CTM[0, 0] * CTM[1, 1] - CTM[0, 1] * CTM[1, 0])); }

        /// <summary>The turn of the matrix in degrees, counterclockwise.</summary>
        double Turn() { return Math.Atan2(CTM[0, 1], CTM[0, 0]) * 180 / Math.PI; }

        /// <summary>x0 y0 x1 y1 in final coordinates of points given as x y pairs.</summary>
        double[] Bounds(double[] xys)
        {
            double[] b = { double.MaxValue, double.MaxValue, double.MinValue, double.MinValue };
            for (int i = 0; i + 1 < xys.Length; i += 2)
            {
                double[] p = P(xys[i], xys[i + 1]);
                b = new[] { Math.Min(b[0], p[0]), Math.Min(b[1], p[1]), Math.Max(b[2], p[0]), Math.Max(b[3], p[1]) };
            }
            return b;
        }

        // ------------------------------------------------------------------ paths

        void M(double[] xy) { CPT = new[] { xy[0], xy[1] }; PATH += " M " + Pt(xy[0], xy[1]); }

        void L(double[] xy) { Begin(); CPT = new[] { xy[0], xy[1] }; PATH += " L " + Pt(xy[0], xy[1]); }

        /// <summary>Starts the path at the current point when a line or curve comes first.</summary>
        void Begin()
        {
            if (PATH.Length == 0)
            {
                PATH = "M " + Pt(CPT[0], CPT[1]);
            }
        }

        /// <summary>Bezier segments from a list of x y pairs, three pairs per segment; the last pair is the new current point.</summary>
        void curveto(double[] bez)
        {
            int pairs = bez.Length / 2;
            Begin();
            for (int i = 0; i < pairs; i++)
            {
                PATH += (i < pairs - pairs % 3 ? (i % 3 == 0 ? " C " : " ") : " L ") + Pt(bez[2 * i], bez[2 * i + 1]);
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
                PATH += (i == 0 ? " M " : " L ") + Pt(xym[i, 0], xym[i, 1]);
            }
        }

        void stroke()
        {
            if (PATH.Length > 0 && Visible() && CSCOL.A > 0)
            {
                Out("<Path Data=\"" + PATH.Trim() + "\"" + Stroke(CSCOL, false) + "/>");
            }
            PATH = "";
        }

        /// <summary>Fills the path; heavy patterns (15 and up) get a darker edge than the pen colour, as in the pdf back end.</summary>
        void shade()
        {
            if (PATH.Length > 0)
            {
                Shape("Path", "Data=\"" + PATH.Trim() + "\"", CFCOL, CFILL, CWIDTH > 0 ? Stroke(CFILL >= 15 ? Darken(CSCOL) : CSCOL, true) : "");
            }
            PATH = "";
        }

        /// <summary>Line styles 0 (none) and 6 (invisible) draw nothing.</summary>
        bool Visible() { return CSTYLE != 0 && CSTYLE != 6; }

        /// <summary>
        /// Stroke attributes for the pen: colour, thickness, and the dash as multiples of the thickness (built-in
        /// dashes scale with the width; custom ones keep their lengths and have flat ends). solid drops the dash.
        /// </summary>
        string Stroke(Color c, bool solid)
        {
            if (c.A == 0)
            {
                return "";
            }
            double k = K(), thick = CWIDTH > 0 ? CWIDTH * k : 1;
            double[] dash = new double[0];
            bool round = CROUND;
            int at = Array.IndexOf(_dashid, CSTYLE);
            if (!solid && at >= 0)
            {
                dash = _dashdef[at];
                round = false;
            }
            else if (!solid && CSTYLE >= 1 && CSTYLE <= Dashes.Length)
            {
                dash = SharpArrays.Times(Dashes[CSTYLE - 1], Math.Max(1, CWIDTH * 1.5));
            }
            string cap = round ? "Round" : "Flat";
            string s = " Stroke=\"" + Hex(c) + "\" StrokeThickness=\"" + F(thick) + "\" StrokeStartLineCap=\"" + cap + "\" StrokeEndLineCap=\"" + cap
                + "\" StrokeLineJoin=\"" + (CROUND ? "Round" : "Miter") + "\"";
            if (dash.Length > 0)
            {
                s += " StrokeDashCap=\"" + cap + "\" StrokeDashArray=\"" + string.Join(",", Array.ConvertAll(dash, d => F(d * k / thick))) + "\"";
            }
            return s;
        }

        /// <summary>
        /// Writes a shape element with its geometry attributes, filled with a colour and pattern, and the stroke
        /// attributes given (empty for none).
        /// </summary>
        void Shape(string tag, string geometry, Color clr, int tile, string stroke)
        {
            string[] fill = Fill(clr, tile);
            if (fill[1].Length == 0)
            {
                Out("<" + tag + " " + geometry + fill[0] + stroke + "/>");
            }
            else
            {
                Out("<" + tag + " " + geometry + stroke + "><" + tag + ".Fill>" + fill[1] + "</" + tag + ".Fill></" + tag + ">");
            }
        }

        /// <summary>
        /// The fill of a colour and pattern: {attribute, brush element}. 1-7 tints, 8 the background, 9-14 the
        /// middle tint (hatches have no brush here), 15 solid, 16-23 the opacities, 24-31 linear gradients, 32-33
        /// pipe and drum, 34-39 radial gradients; custom tiles "n+colour" or "n+tone" pick tile n with a start
        /// colour or tint.
        /// </summary>
        string[] Fill(Color clr, int tile)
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
            Color flat;
            if (tile <= 0 || clr.A == 0) return new[] { "", "" };
            else if (tile <= 7) flat = Mix(clr, tile);
            else if (tile == 8) flat = CBCOL;
            else if (tile == 15) flat = clr;
            else if (tile >= 16 && tile <= 23) flat = Color.FromArgb((int)(clr.A * 0.12 * (tile - 15.5) + 0.5), clr);
            else if (tile < 24 || tile > 39) flat = Mix(clr, 4);
            else
            {
                string stops = "<GradientStop Color=\"" + Hex(c0) + "\" Offset=\"0\"/><GradientStop Color=\"" + Hex(clr) + "\" Offset=\"1\"/>";
                if (tile <= 31)
                {
                    double[] a = Axial[tile - 24];
                    return new[] { "", "<LinearGradientBrush StartPoint=\"" + F(a[0]) + "," + F(1 - a[1]) + "\" EndPoint=\"" + F(a[2]) + "," + F(1 - a[3]) + "\">" + stops + "</LinearGradientBrush>" };
                }
                if (tile <= 33)
                {
                    // Pipe and drum: the tint in the middle, the colour at both edges.
                    return new[] { "", "<LinearGradientBrush StartPoint=\"0,0\" EndPoint=\"" + (tile == 32 ? "0,1" : "1,0") + "\"><GradientStop Color=\"" + Hex(clr)
                        + "\" Offset=\"0\"/><GradientStop Color=\"" + Hex(c0) + "\" Offset=\"0.5\"/><GradientStop Color=\"" + Hex(clr) + "\" Offset=\"1\"/></LinearGradientBrush>" };
                }
                double[] s = Spots[tile - 34];
                return new[] { "", "<RadialGradientBrush GradientOrigin=\"" + F(s[0]) + "," + F(1 - s[1]) + "\">" + stops + "</RadialGradientBrush>" };
            }
            return new[] { " Fill=\"" + Hex(flat) + "\"", "" };
        }

        // ------------------------------------------------------------------ shapes

        /// <summary>Boxes x1 y1 x2 y2, filled with the current colour and pattern and edged in black when there is a width.</summary>
        void pB(double[,] xyxy)
        {
            for (int i = 0; i < SharpArrays.Rows(xyxy); i++)
            {
                if (xyxy[i, 2] > xyxy[i, 0] && xyxy[i, 3] > xyxy[i, 1])
                {
                    string[] rect = Rect(SharpArrays.Index(xyxy, i + 1, null));
                    Shape(rect[0], rect[1], CFCOL, CFILL, CWIDTH > 0 ? Stroke(Color.Black, false) : "");
                }
            }
        }

        /// <summary>
        /// A box x1 y1 x2 y2 as {element, geometry attributes}: a Rectangle, or a Path through its corners when the
        /// matrix turns or slants it.
        /// </summary>
        string[] Rect(double[] xyxy)
        {
            double x1 = xyxy[0], y1 = xyxy[1], x2 = xyxy[2], y2 = xyxy[3];
            if (Math.Abs(CTM[0, 1]) > 1e-9 || Math.Abs(CTM[1, 0]) > 1e-9)
            {
                return new[] { "Path", "Data=\"M " + Pt(x1, y1) + " L " + Pt(x2, y1) + " " + Pt(x2, y2) + " " + Pt(x1, y2) + " Z\"" };
            }
            return new[] { "Rectangle", Place(Bounds(new[] { x1, y1, x2, y2 })) };
        }

        /// <summary>Position and size attributes of a box x0 y0 x1 y1 in final coordinates.</summary>
        static string Place(double[] b)
        {
            return "Canvas.Left=\"" + F(b[0]) + "\" Canvas.Top=\"" + F(b[1]) + "\" Width=\"" + F(b[2] - b[0]) + "\" Height=\"" + F(b[3] - b[1]) + "\"";
        }

        /// <summary>Independent segments x1 y1 x2 y2, stroked with the pen.</summary>
        void pT(double[,] xyxy)
        {
            xyxy = Limit(xyxy);
            if (SharpArrays.Rows(xyxy) == 0 || !Visible() || CSCOL.A == 0)
            {
                return;
            }
            StringBuilder d = new StringBuilder();
            for (int i = 0; i < SharpArrays.Rows(xyxy); i++)
            {
                d.Append((i > 0 ? " " : "") + "M " + Pt(xyxy[i, 0], xyxy[i, 1]) + " L " + Pt(xyxy[i, 2], xyxy[i, 3]));
            }
            Out("<Path Data=\"" + d + "\"" + Stroke(CSCOL, false) + "/>");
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
                string d = "M " + Pt(mat[i, 0], mat[i, 1]) + " L " + Pt(mat[i, 2], mat[i, 3]) + " " + Pt(mat[i, 4], mat[i, 5]) + " " + Pt(mat[i, 6], mat[i, 7]) + " Z";
                Shape("Path", "Data=\"" + d + "\"", CFCOL, CFILL, CWIDTH > 0 && Visible() ? Stroke(CSCOL, false) : "");
            }
        }

        /// <summary>Writes an element {tag, geometry attributes} (a rectangle or circle) stroked with the pen.</summary>
        void Outline(string[] element)
        {
            if (Visible() && CSCOL.A > 0)
            {
                Out("<" + element[0] + " " + element[1] + Stroke(CSCOL, false) + "/>");
            }
        }

        /// <summary>Path data of a circle of radius r (in final units) about a point in final coordinates.</summary>
        static string Circle(double[] c, double r)
        {
            return "M " + F(c[0] - r) + "," + F(c[1]) + " A " + F(r) + "," + F(r) + " 0 1 0 " + F(c[0] + r) + "," + F(c[1])
                + " A " + F(r) + "," + F(r) + " 0 1 0 " + F(c[0] - r) + "," + F(c[1]) + " Z";
        }

        /// <summary>
        /// A filled box with rounded corners of the given radius, edged with the pen when there is a width. With
        /// shadow, the shadow (offset and opacity from setshadow) is drawn first in translucent black.
        /// </summary>
        void Flowbox(double[] xyxy, double radius, bool shadow)
        {
            string[] rect = Rect(xyxy);
            string corners = radius > 0 && rect[0] == "Rectangle" ? " RadiusX=\"" + F(radius * K()) + "\" RadiusY=\"" + F(radius * K()) + "\"" : "";
            if (shadow)
            {
                // The shadow is the box moved by the offset, which setshadow gives in page units.
                double[] d = { SHADOW[0] * K(), -SHADOW[1] * K() };
                Out("<" + rect[0] + " " + rect[1] + corners + " Fill=\"" + Hex(Color.FromArgb((int)(255 * Math.Min(1, SHADOW[2]) + 0.5), Color.Black)) + "\">"
                    + "<" + rect[0] + ".RenderTransform><TranslateTransform X=\"" + F(d[0]) + "\" Y=\"" + F(d[1]) + "\"/></" + rect[0] + ".RenderTransform></" + rect[0] + ">");
            }
            Shape(rect[0], rect[1] + corners, CFCOL, CFILL, CWIDTH > 0 ? Stroke(CSCOL, false) : "");
        }

        /// <summary>
        /// A pie slice from..to degrees, filled with the current colour and pattern and edged with the pen when
        /// there is a width. A filled or edged slice is closed through the centre unless it is a full circle.
        /// </summary>
        void wedge(double x, double y, double r, double from, double to, bool edgeflag)
        {
            bool closed = edgeflag || CFILL > 0;
            double rk = r * K(), turn = Turn();
            double[] c = P(x, y);
            string d;
            if (Math.Abs(to - from) >= 360)
            {
                d = Circle(c, rk);
            }
            else
            {
                // Counterclockwise on the page is counterclockwise on the screen too, which is sweep 0.
                double a0 = (from + turn) * Math.PI / 180, a1 = (to + turn) * Math.PI / 180;
                string arc = "A " + F(rk) + "," + F(rk) + " 0 " + (Math.Abs(to - from) > 180 ? 1 : 0) + " " + (to > from ? 0 : 1) + " "
                    + F(c[0] + rk * Math.Cos(a1)) + "," + F(c[1] - rk * Math.Sin(a1));
                string start = F(c[0] + rk * Math.Cos(a0)) + "," + F(c[1] - rk * Math.Sin(a0));
                d = closed ? "M " + F(c[0]) + "," + F(c[1]) + " L " + start + " " + arc + " Z" : "M " + start + " " + arc;
            }
            Shape("Path", "Data=\"" + d + "\"", CFCOL, CFILL, CWIDTH > 0 ? Stroke(CSCOL, false) : "");
        }

        /// <summary>An image (by its uri, or file name when there is no uri) stretched over the box x1 y1 x2 y2.</summary>
        void bitmap(string file, string uri, double[] xyxy)
        {
            string source = string.IsNullOrEmpty(uri) ? file : uri;
            if (!string.IsNullOrEmpty(source))
            {
                Out("<Image Source=\"" + Escape(source) + "\" Stretch=\"Fill\" " + Place(Bounds(new[] { xyxy[0], xyxy[1], xyxy[2], xyxy[3] })) + "/>");
            }
        }

        // ------------------------------------------------------------------ markers

        /// <summary>
        /// Chooses the marker for pM: 1-7 and 16-21 outlines (4-7 filled), 8 invisible, 9-15 circles; higher ids
        /// from DefineMarker: "{path}", "font,size,glyph", or "url[=w h]" shown as an image.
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
                markFamily = key.StartsWith("ti") ? "Times New Roman" : key.StartsWith("co") ? "Courier New" : key.StartsWith("sy") ? "Symbol" : key.StartsWith("za") ? "ZapfDingbats" : "Arial";
                if (markText.StartsWith("#") && int.TryParse(markText.Substring(1).Trim(), NumberStyles.Integer, Inv, out int code))
                {
                    markText = ((char)code).ToString();
                }
            }
            else
            {
                // An image "url[=w h]" in pixels, 16 by 16 by default.
                markKind = "Icon";
                markText = def.IndexOf('=') < 0 ? def : def.Substring(0, def.IndexOf('='));
                double[] wh = def.IndexOf('=') < 0 ? new double[0] : SharpArrays.FixInput(def.Substring(def.IndexOf('=') + 1));
                markPixels = wh.Length >= 2 ? wh : wh.Length == 1 ? new[] { wh[0], wh[0] } : new double[] { 16, 16 };
            }
        }

        /// <summary>Markers at rows {scale, x, y}; a scale of 0 skips the point.</summary>
        void pM(double[,] sxy)
        {
            for (int i = 0; i < SharpArrays.Rows(sxy); i++)
            {
                double sc = sxy[i, 0] * K();
                double[] c = P(Math.Max(-10000, Math.Min(11000, sxy[i, 1])), Math.Max(-10000, Math.Min(11000, sxy[i, 2])));
                if (sc > 0 && CFCOL.A > 0)
                {
                    Mark(sc, c);
                }
            }
        }

        /// <summary>One marker at a point in final coordinates, sc final units per unit of marker size.</summary>
        void Mark(double sc, double[] c)
        {
            string width = " StrokeThickness=\"" + F(CWIDTH > 0 ? CWIDTH * K() : 1) + "\"";
            switch (markKind)
            {
                case "Draw":
                case "Fill":
                    StringBuilder d = new StringBuilder();
                    for (int k = 0; k + 1 < markShape.Length; k += 2)
                    {
                        d.Append((k == 0 ? "M " : " L ") + F(c[0] + sc * markShape[k]) + "," + F(c[1] - sc * markShape[k + 1]));
                    }
                    if (markHalo)
                    {
                        Out("<Path Data=\"" + d + "\" Stroke=\"" + Hex(CBCOL) + "\" StrokeThickness=\"" + F(2.5 * (CWIDTH > 0 ? CWIDTH * K() : 1))
                            + "\" StrokeLineJoin=\"Round\" StrokeStartLineCap=\"Round\" StrokeEndLineCap=\"Round\"/>");
                    }
                    Out("<Path Data=\"" + d + "\"" + (markKind == "Fill" ? " Fill=\"" + Hex(CFCOL) + "\"" : "") + " Stroke=\"" + Hex(CFCOL) + "\"" + width
                        + " StrokeLineJoin=\"Round\" StrokeStartLineCap=\"Round\" StrokeEndLineCap=\"Round\"/>");
                    break;
                case "Circle":
                    // Discs (9-11), rings (12-13) and shaded balls (14-15), of the sizes the pdf back end draws.
                    double r = sc * 0.9 * new[] { 0.5, 1, 1.5, 2, 2.5, 2, 3.5 }[markType - 9] * (markType < 14 ? 1.35 : 1);
                    if (markHalo)
                    {
                        Out("<Path Data=\"" + Circle(c, r) + "\" Stroke=\"" + Hex(CBCOL) + "\" StrokeThickness=\"" + F(0.4 * r) + "\"/>");
                    }
                    if (markType == 12 || markType == 13)
                    {
                        Out("<Path Data=\"" + Circle(c, r) + "\" Stroke=\"" + Hex(CFCOL) + "\" StrokeThickness=\"" + F(0.2 * r) + "\"/>");
                    }
                    else if (markType < 14)
                    {
                        Out("<Path Data=\"" + Circle(c, r) + "\" Fill=\"" + Hex(CFCOL) + "\"/>");
                    }
                    else
                    {
                        Out("<Path Data=\"" + Circle(c, r) + "\"><Path.Fill><RadialGradientBrush GradientOrigin=\"0.25,0.25\" RadiusX=\"0.6\" RadiusY=\"0.6\">"
                            + "<GradientStop Color=\"#FFFFFF\" Offset=\"0\"/><GradientStop Color=\"" + Hex(CFCOL) + "\" Offset=\"1\"/></RadialGradientBrush></Path.Fill></Path>");
                    }
                    break;
                case "Vector":
                    MiniPath(sc, c, markText, width);
                    break;
                case "Text":
                    double size = markSize * sc, wd = 0;
                    foreach (char ch in markText)
                    {
                        int p = psb.GetCharset().IndexOf(ch);
                        wd += psb.GetMetrics(markFamily == "Times New Roman" ? 1 : markFamily == "Courier New" ? 9 : markFamily == "Arial" ? 5 : 13)[p < 0 ? 224 : p];
                    }
                    wd *= size / 1000;
                    Out("<TextBlock Canvas.Left=\"" + F(c[0] - 0.5 * wd) + "\" Canvas.Top=\"" + F(c[1] + 0.35 * size - 0.9 * size) + "\" FontFamily=\"" + markFamily
                        + "\" FontSize=\"" + F(size) + "\" Foreground=\"" + Hex(CFCOL) + "\" Text=\"" + Escape(markText) + "\"/>");
                    break;
                case "Icon":
                    double[] wh = SharpArrays.Times(markPixels, 0.75 * sc);
                    Out("<Image Source=\"" + Escape(markText) + "\" Stretch=\"Fill\" Canvas.Left=\"" + F(c[0] - 0.5 * wh[0]) + "\" Canvas.Top=\"" + F(c[1] - 0.5 * wh[1])
                        + "\" Width=\"" + F(wh[0]) + "\" Height=\"" + F(wh[1]) + "\"/>");
                    break;
            }
        }

        /// <summary>
        /// Paths for a vector marker "{...}" at a point: letters are operators with numbers after them, scaled
        /// by sc and relative to the point: m move, l line (pairs), h and v a line from the first or last pair, c
        /// curves (sixes), z close, S stroke, F fill, B fill with a tint and stroke. An unpainted path is stroked.
        /// </summary>
        void MiniPath(double sc, double[] c, string def, string width)
        {
            string start = "M " + F(c[0]) + "," + F(c[1]);
            StringBuilder d = new StringBuilder(start);
            string op = "";
            bool painted = false;
            List<double> e = new List<double>();
            string stroke = " Stroke=\"" + Hex(CFCOL) + "\"" + width + " StrokeLineJoin=\"Round\" StrokeStartLineCap=\"Round\" StrokeEndLineCap=\"Round\"";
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
                    e.AddRange(SharpArrays.Times(sc, SharpArrays.FixInput(tok)));
                    continue;
                }
                // A new operator: the previous one takes the numbers gathered since it (y is turned to run down).
                double[] a = e.ToArray();
                string paint = null;
                switch (op)
                {
                    case "m": case "rM": if (a.Length >= 2) d.Append(" m " + F(a[0]) + "," + F(-a[1])); break;
                    case "l": case "rL": for (int i = 0; i + 1 < a.Length; i += 2) d.Append(" l " + F(a[i]) + "," + F(-a[i + 1])); break;
                    case "h": if (a.Length >= 2) d.Append(" l " + F(a[0]) + "," + F(-a[1])); break;
                    case "v": if (a.Length >= 2) d.Append(" l " + F(a[a.Length - 2]) + "," + F(-a[a.Length - 1])); break;
                    case "c":
                        for (int i = 0; i + 5 < a.Length; i += 6)
                        {
                            d.Append(" c " + F(a[i]) + "," + F(-a[i + 1]) + " " + F(a[i + 2]) + "," + F(-a[i + 3]) + " " + F(a[i + 4]) + "," + F(-a[i + 5]));
                        }
                        break;
                    case "z": case "Z": case "closepath": d.Append(" z"); break;
                    case "S": case "stroke": paint = stroke; break;
                    case "F": case "fill": paint = " Fill=\"" + Hex(CFCOL) + "\""; break;
                    case "B": case "shade": paint = " Fill=\"" + Hex(Mix(CFCOL, 6)) + "\"" + stroke; break;
                }
                if (paint != null)
                {
                    Out("<Path Data=\"" + d + "\"" + paint + "/>");
                    d = new StringBuilder(start);
                    painted = true;
                }
                op = tok.Substring(0, lead);
                e.Clear();
                if (lead < tok.Length)
                {
                    e.AddRange(SharpArrays.Times(sc, SharpArrays.FixInput(tok.Substring(lead))));
                }
            }
            if (!painted)
            {
                Out("<Path Data=\"" + d + "\"" + stroke + "/>");
            }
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
        /// by dy across, as a TextBlock placed by its top left (the baseline is taken to lie at the font's
        /// ascent below it). flags: 1 background box in the background colour, 4 underline, 8 strike-through,
        /// both of size fs and drawn as lines. Returns the width in points.
        /// </summary>
        double Text(string txt, double align, int flags, double fs, double angle, double dy)
        {
            txt = Decode(txt ?? "");
            int fid = (int)currfd[1];
            double width = Width(txt, fid) * currfd[0];
            if (CFCOL.A == 0 || txt.Length == 0)
            {
                return width;
            }
            double k = K(), size = currfd[0] * k, wd = width * k, aw = align * wd, f = fs * k;
            double a = (angle + Turn()) * Math.PI / 180, cs = Math.Cos(a), sn = Math.Sin(a);
            double[] o = P(CPT[0], CPT[1]);
            // A point of the text's own frame (x along the text, y up from the baseline) in final coordinates.
            Func<double, double, string> at = (tx, ty) => F(o[0] + tx * cs - ty * sn) + "," + F(o[1] - tx * sn - ty * cs);
            dy *= k;
            if ((flags & 1) != 0)
            {
                double x0 = -aw - 0.2 * f, x1 = -aw + wd + 0.2 * f, y0 = dy - 0.2 * f, y1 = dy + 0.9 * f;
                Out("<Path Data=\"M " + at(x0, y0) + " L " + at(x1, y0) + " " + at(x1, y1) + " " + at(x0, y1) + " Z\" Fill=\"" + Hex(CBCOL) + "\"/>");
            }
            int p = Array.IndexOf(_fid, fid);
            int style = p >= 0 ? _fontstyle[p] : 0;
            string family = p >= 0 ? _fontname[p].Split(';')[0] : "Arial";
            double top = dy + Ascent(fid) * size;
            string font = " FontFamily=\"" + Escape(family) + "\" FontSize=\"" + F(size) + "\"" + ((style & 1) != 0 ? " FontWeight=\"Bold\"" : "")
                + ((style & 2) != 0 ? " FontStyle=\"Italic\"" : "") + " Foreground=\"" + Hex(CFCOL) + "\" Text=\"" + Escape(txt) + "\"";
            if (Math.Abs(sn) < 1e-9 && cs > 0)
            {
                Out("<TextBlock Canvas.Left=\"" + F(o[0] - aw) + "\" Canvas.Top=\"" + F(o[1] - top) + "\"" + font + "/>");
            }
            else
            {
                // The block's top left goes to (-aw, top) of the text frame; the matrix turns it about there.
                Out("<TextBlock" + font + "><TextBlock.RenderTransform><MatrixTransform Matrix=\"" + F(cs) + "," + F(-sn) + "," + F(sn) + "," + F(cs) + ","
                    + F(o[0] - aw * cs - top * sn) + "," + F(o[1] + aw * sn - top * cs) + "\"/></TextBlock.RenderTransform></TextBlock>");
            }
            double dfs = (style & 1) == 1 ? f * 1.3 : f;
            if ((flags & 4) != 0)
            {
                double y = dy - Math.Ceiling(dfs / 7);
                Out("<Path Data=\"M " + at(-aw, y) + " L " + at(-aw + wd, y) + "\" Stroke=\"" + Hex(CFCOL) + "\" StrokeThickness=\"" + F(Math.Max(0.1, dfs / 12)) + "\"/>");
            }
            if ((flags & 8) != 0)
            {
                double y = dy + Math.Ceiling(dfs / 4);
                Out("<Path Data=\"M " + at(-aw, y) + " L " + at(-aw + wd, y) + "\" Stroke=\"" + Hex(CFCOL) + "\" StrokeThickness=\"" + F(Math.Max(0.1, dfs / 18)) + "\"/>");
            }
            return width;
        }

        /// <summary>The baseline's depth below the top of a line of text, per unit of font size, by family.</summary>
        double Ascent(int fid)
        {
            int p = Array.IndexOf(_fid, fid);
            int set = p >= 0 && _fminx[p] > 0 ? _fminx[p] : fid;
            return set >= 1 && set <= 4 ? 0.891 : set >= 9 && set <= 12 ? 0.833 : 0.905;
        }

        /// <summary>The width of a text in em (1/1000 units of the width tables) for a font id.</summary>
        double Width(string txt, int fid)
        {
            int at = Array.IndexOf(_fid, fid);
            int[] w = at >= 0 && _fminx[at] <= 0 && Array.IndexOf(_mfids, fid) >= 0
                ? SharpArrays.Join(_metrics[Array.IndexOf(_mfids, fid)], 1000)
                : psb.GetMetrics(at >= 0 && _fminx[at] > 0 ? _fminx[at] : fid >= 1 && fid <= 14 ? fid : 5);
            string charset = psb.GetCharset();
            double sum = 0;
            foreach (char ch in txt)
            {
                int p = charset.IndexOf(ch);
                sum += w[p < 0 ? w.Length - 1 : p];
            }
            return sum / 1000;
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

        // ------------------------------------------------------------------ colours, numbers and text

        /// <summary>"#RRGGBB", or "#AARRGGBB" for a colour that is not opaque.</summary>
        static string Hex(Color c) { return "#" + (c.A < 255 ? c.A.ToString("X2") : "") + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2"); }

        /// <summary>Lightens a colour by mixing in white for patterns 1-7, from 18 parts white to 0.2 (opacity kept).</summary>
        static Color Mix(Color clr, int pattern)
        {
            double prop = new[] { 18, 6, 3, 2, 1.2, 0.5, 0.2 }[pattern - 1];
            Func<int, int> mix = v => (int)((v + prop * 255) / (prop + 1) + 0.5);
            return Color.FromArgb(clr.A, mix(clr.R), mix(clr.G), mix(clr.B));
        }

        /// <summary>Darkens bright channels most (each channel to the power 0.96), for the edges of heavy fills.</summary>
        static Color Darken(Color clr) { return Color.FromArgb(clr.A, (int)Math.Pow(clr.R, 0.96), (int)Math.Pow(clr.G, 0.96), (int)Math.Pow(clr.B, 0.96)); }

        static double[,] Limit(double[,] xym) { return SharpArrays.Max(-10000, SharpArrays.Min(11000, xym)); }

        /// <summary>A page point as "x,y" in final coordinates.</summary>
        string Pt(double x, double y) { double[] p = P(x, y); return F(p[0]) + "," + F(p[1]); }

        /// <summary>A number to two decimals, with a point whatever the culture.</summary>
        static string F(double v)
        {
            double r = Math.Round(v, 2);
            return (r == 0 ? 0 : r).ToString("0.##", Inv);
        }

        /// <summary>Text for an attribute value: markup characters as entities, other than plain ASCII as character references.</summary>
        static string Escape(string s)
        {
            StringBuilder e = new StringBuilder();
            foreach (char ch in s ?? "")
            {
                if (ch == '&') e.Append("&amp;");
                else if (ch == '<') e.Append("&lt;");
                else if (ch == '>') e.Append("&gt;");
                else if (ch == '"') e.Append("&quot;");
                else if (ch > 126) e.Append("&#" + (int)ch + ";");
                else if (ch >= 32) e.Append(ch);
                else if (ch == '\t' || ch == '\n' || ch == '\r') e.Append(' ');
            }
            return e.ToString();
        }

        /// <summary>Text for a comment: escaped as an attribute (so ReadComment reads it back), with no "--".</summary>
        static string Comment(string s)
        {
            string c = Escape(s);
            while (c.Contains("--"))
            {
                c = c.Replace("--", "- -");
            }
            return c.EndsWith("-") ? c + " " : c;
        }

        /// <summary>Text as whole lines (a line feed added when missing).</summary>
        static string Line(string s) { return string.IsNullOrEmpty(s) ? "" : s.EndsWith("\n") ? s : s + "\n"; }

        void Out(string s) { XAML.Append(' ', depth).Append(s).Append('\n'); }
    }
}
