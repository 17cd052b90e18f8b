using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Garvirel
{
    /// <summary>
    /// Page to SVG generator. It reads the same page list as the VML back end (page count, page ends, the
    /// header tables in slots 2..43, then the instructions) and writes one SVG document. The page's y axis
    /// points up from the bottom-left corner; every point is taken through the current transform and then
    /// flipped, so the document is in points with y pointing down. Several pages are stacked top to bottom.
    /// </summary>
    internal class svg
    {
        char lf = '\n';

        /// <summary>Per-shape hotspot attributes: id, link, tooltip and script handlers.</summary>
        class Hot
        {
            public string Id = "", Href = "", Target = "", Title = "", Attrs = "";
            public bool IsEmpty { get { return Id == "" && Href == "" && Title == "" && Attrs == ""; } }
        }

        public svg() { InitGlobals(); }

        // ------------------------------------------------------------------ entry point and document

        /// <summary>
        /// Returns the SVG text of the page list. FixedSize gives width and height in points; Shadowed gives the
        /// same size plus a margin, with each page drawn as paper casting a soft shadow and shadowed boxes using
        /// a blurred shadow filter; FixedAspect fills its container at the page's aspect ratio (viewBox with
        /// preserveAspectRatio meet); Stretchable fills its container in both directions (preserveAspectRatio
        /// none). headerText that starts with "&lt;?" or "&lt;!" goes before the root element, other markup goes
        /// first inside it, and plain text becomes a comment at the top.
        /// </summary>
        public string PS(ArrayList PAGE, SvgMode mode, string headerText)
        {
            // The state is reset before and after, so one instance can render several times.
            InitGlobals();
            _mode = mode;
            _margin = mode == SvgMode.Shadowed ? 10 : 0;
            ExecutePS(PAGE);
            string doc = Document(headerText ?? "");
            InitGlobals();
            return doc;
        }

        /// <summary>Wraps the drawn pages in the XML declaration, the root element, the title and the defs.</summary>
        string Document(string head)
        {
            double w = pagesizes.Count > 0 ? 0 : bbx[2] - bbx[0], h = pagesizes.Count > 0 ? 0 : bbx[3] - bbx[1];
            foreach (double[] s in pagesizes)
            {
                w = Math.Max(w, s[0] + _margin);
                h += s[1] + _margin;
            }
            head = head.Trim();
            bool prolog = head.StartsWith("<?") || head.StartsWith("<!"), inside = head.StartsWith("<") && !prolog;
            string view = "viewBox=\"0 0 " + F(w) + ' ' + F(h) + '"';
            string size = _mode == SvgMode.FixedAspect || _mode == SvgMode.Stretchable
                ? "width=\"100%\" height=\"100%\" " + view + " preserveAspectRatio=\"" + (_mode == SvgMode.Stretchable ? "none" : "xMidYMid meet") + '"'
                : "width=\"" + F(w) + "pt\" height=\"" + F(h) + "pt\" " + view;
            StringBuilder doc = new StringBuilder("<?xml version=\"1.0\" encoding=\"us-ascii\" standalone=\"no\"?>" + lf);
            doc.Append(prolog ? head + lf : inside || head.Length == 0 ? "" : Comment(head) + lf);
            doc.Append("<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" version=\"1.1\" " + size + '>' + lf);
            if (title.Length > 0 && title != "(untitled)")
                doc.Append("<title>" + Esc(title) + "</title>" + lf);
            doc.Append((inside ? head + lf : "") + Block(_include));
            if (DEFS.Length > 0)
                doc.Append("<defs>" + lf + DEFS.ToString() + "</defs>" + lf);
            return doc.Append(SVG.ToString() + Block(_backend) + "</svg>" + lf).ToString();
        }

        /// <summary>Text for the document as it is when it is markup, otherwise as a description that ReadComment finds.</summary>
        string Block(string text)
        {
            text = (text ?? "").Trim();
            return text.Length == 0 ? "" : (text.StartsWith("<") ? text : "<desc>" + Esc(text) + "</desc>") + lf;
        }

        /// <summary>Resets the drawing state and the output; the header tables are replaced by CreateGlobals.</summary>
        void InitGlobals()
        {
            CTM = Identity();
            CPT = new double[2];
            PATH = "";
            CFCOL = CSCOL = Color.Black;
            CBCOL = Color.White;
            CSTYLE = CMARK = 1;
            CFILL = 15;
            CWIDTH = 1.2;
            CEFFECT = new int[] { };
            CCRISP = false;
            CROUND = true;
            GSTATE = new Stack();
            SHADOW = new double[] { 6, -6, 0.5 };
            currsize = 8;
            currfid = 5;
            currfont = " font-family=\"Arial, Helvetica, sans-serif\"";
            currmarker = new object[] { "Invisible", 8, false };
            bbx = new double[] { 0, 0, 432, 324 };
            pg = (double[])bbx.Clone();
            _parseHTML = true;
            _htmwidth = yoff = 0;
            clips = 0;
            loc_record = false;
            loc_key = "";
            loc_inx = new int[] { };
            loc_pending = new Hot[] { };
            SVG = new StringBuilder();
            DEFS = new StringBuilder();
            defids = new Dictionary<string, string>();
            usedids = new HashSet<string>();
            pagesizes = new List<double[]>();
        }

        void CreateGlobals(ArrayList PAGE)
        {
            bbx = (double[])((double[])PAGE[2]).Clone();
            title = (string)PAGE[3];
            _fid = (int[])PAGE[4];
            _fminx = (int[])PAGE[5];
            _fontname = (string[])PAGE[6];
            _fontstyle = (int[])PAGE[7];
            _dashid = (int[])PAGE[10];
            _dashdef = (double[][])PAGE[11];
            _markid = (int[])PAGE[13];
            _markdef = (string[])PAGE[14];
            _markimage = (Image[])PAGE[15];
            _nibid = (int[])PAGE[16];
            _nibdef = (string[])PAGE[17];
            _tileid = (int[])PAGE[18];
            _tileurl = (string[])PAGE[19];
            _tilebrush = (Brush[])PAGE[20];
            _bkmk = (string[])PAGE[21];
            _bkmkpg = (int[])PAGE[24];
            _hintkey = (string[])PAGE[26];
            _hintrc = (int[][])PAGE[27];
            // The text tables are cloned because object hotspots rotate their rows as they are used.
            _hint = (string[][])((string[][])PAGE[28]).Clone();
            _hrefkey = (string[])PAGE[29];
            _hrefrc = (int[][])PAGE[30];
            _href = (string[][])((string[][])PAGE[31]).Clone();
            _tipkey = (string[])PAGE[32];
            _tiprc = (int[][])PAGE[33];
            _tip = (string[][])((string[][])PAGE[34]).Clone();
            _jskey = (string[])PAGE[35];
            _jsrc = (int[][])PAGE[36];
            _jsprp = (string[][])((string[][])PAGE[37]).Clone();
            _jsval = (string[][])((string[][])PAGE[38]).Clone();
            _include = (string)PAGE[39];
            _backend = (string)PAGE[40];
            _mfids = (int[])PAGE[41];
            _metrics = (int[][])PAGE[42];
        }

        void ExecutePS(ArrayList PAGE)
        {
            int np = (int)PAGE[0];
            int[] ends = (int[])PAGE[1];
            int n;
            CreateGlobals(PAGE);
            // Page p runs from 1-based position ends[p-1]+1 up to, but not including, ends[p]. Each
            // instruction is its name, its slot count n and n-2 arguments, so pos moves on by n.
            for (int p = 1; p <= np; p++)
            {
                for (int pos = 1 + ends[p - 1]; pos < ends[p]; pos += n)
                {
                    string str = (string)PAGE[pos - 1];
                    n = (int)PAGE[pos];
                    int n1 = pos + 1, n2 = pos + 2, n3 = pos + 3, n4 = pos + 4, n5 = pos + 5, n6 = pos + 6;
                    switch (str)
                    {
                        case "%%": cat(Comment((string)PAGE[n1])); break;
                        case "setbbx": setmediabox((double[])PAGE[n1]); break;
                        case "sethtmparser": _parseHTML = (bool)PAGE[n1]; break;
                        case "bitmap": bitmap((Bitmap)PAGE[n1], (string)PAGE[n2], (string)PAGE[n3], (double[])PAGE[n4], (bool)PAGE[n5]); break;
                        case "circle": circle((double)PAGE[n1], (double)PAGE[n2], (double)PAGE[n3]); break;
                        case "closepath": PATH += " Z"; break;
                        case "cshow": cshow((string)PAGE[n1]); break;
                        case "curveto": curveto((double[])PAGE[n1]); break;
                        case "endseries": endseries(); break;
                        case "grestore": grestore(); break;
                        case "gsave": gsave(); break;
                        case "hGrid": Grid((double[])PAGE[n1], (double)PAGE[n2], (double)PAGE[n3], true); break;
                        case "initpage": initpage(p); break;
                        case "javaprologue": javaprologue(PAGE.GetRange(n1, n - 2).ToArray()); break;
                        case "L": case "lineto": L((double[])PAGE[n1]); break;
                        case "logseries": loc_record = (bool)PAGE[n1]; break;
                        case "multibox": multibox((string)PAGE[n1], (int)PAGE[n2], (double[,])PAGE[n3]); break;
                        case "newpath": PATH = ""; break;
                        case "pshow": pshow((string)PAGE[n1], (double)PAGE[n2], (int)PAGE[n3], (double)PAGE[n4]); break;
                        case "ptxt": ptxt((string[])PAGE[n1], (double[,])PAGE[n2], (double)PAGE[n3], (int)PAGE[n4], (double)PAGE[n5]); break;
                        case "pB": pB((double[,])PAGE[n1]); break;
                        case "pL": pL((double[,])PAGE[n1]); break;
                        case "pM": pM((double[,])PAGE[n1]); break;
                        case "pT": pT((double[,])PAGE[n1]); break;
                        case "pTile": pTile((double[,])PAGE[n1]); break;
                        case "rotate": rotate((double)PAGE[n1]); break;
                        case "rL": case "rlineto": rL((double[])PAGE[n1]); break;
                        case "rshow": rshow((string)PAGE[n1]); break;
                        case "rM": case "rmoveto": rM((double[])PAGE[n1]); break;
                        case "scale": scale((double[])PAGE[n1]); break;
                        case "setbackground": setbackground((int)PAGE[n1], (Color)PAGE[n2]); break;
                        case "setcliprect": setcliprect((double[])PAGE[n1]); break;
                        case "setclipoff": setclipoff(); break;
                        case "setcolour": CFCOL = (Color)PAGE[n1]; break;
                        case "setcrisp": CCRISP = (bool)PAGE[n1]; break;
                        case "setsquare": CROUND = !(bool)PAGE[n1]; break;
                        case "seteffect": CEFFECT = (int[])((int[])PAGE[n1]).Clone(); break;
                        case "setlinestyle": CSTYLE = (int)PAGE[n1]; break;
                        case "setlinewidth": CWIDTH = (double)PAGE[n1] * Scl(); break;
                        case "setmarker": setmarker((int)PAGE[n1], (bool)PAGE[n2]); break;
                        case "setpattern": CFILL = Math.Max(0, (int)PAGE[n1]); break;
                        case "setseries": setseries((string)PAGE[n1], (int)PAGE[n2], (int)PAGE[n3], (int)PAGE[n4], (int)PAGE[n5]); break;
                        case "setpencolour": CSCOL = (Color)PAGE[n1]; break;
                        case "setshadow": setshadow((double)PAGE[n1], (double)PAGE[n2], (double)PAGE[n3]); break;
                        case "settext": settext((Color)PAGE[n1], (double)PAGE[n2], (int)PAGE[n3]); break;
                        case "shade": shade(); break;
                        case "show": show((string)PAGE[n1]); break;
                        case "showpage": showpage(); break;
                        case "show3D": show3D((string)PAGE[n1], (int)PAGE[n2], (double)PAGE[n3], (double)PAGE[n4], (double)PAGE[n5]); break;
                        case "stroke": stroke(); break;
                        case "translate": translate((double[])PAGE[n1]); break;
                        case "understone": understone((string)PAGE[n1], (int)PAGE[n2], (double[])PAGE[n3]); break;
                        case "vshow": vshow((string)PAGE[n1], (double)PAGE[n2], (int)PAGE[n3], (double)PAGE[n4]); break;
                        case "vGrid": Grid((double[])PAGE[n1], (double)PAGE[n2], (double)PAGE[n3], false); break;
                        case "wedge": wedge((double)PAGE[n1], (double)PAGE[n2], (double)PAGE[n3], (double)PAGE[n4], (double)PAGE[n5], (bool)PAGE[n6]); break;
                        case "Box": Box((double[])PAGE[n1]); break;
                        case "Flowbox": Flowbox((double[])PAGE[n1], (double)PAGE[n2], (bool)PAGE[n3]); break;
                        case "M": case "moveto": M((double[])PAGE[n1]); break;
                        case "HTMClear": _htmwidth = 0; break;
                        case "HTMWidth": _htmwidth += measure((string)PAGE[n1]); break;
                        case "HTMAlign": CPT = new double[] { CPT[0] - (double)PAGE[n1] * _htmwidth, CPT[1] }; break;
                        default:
                            // Unknown instructions are noted and skipped; n keeps the rest aligned.
                            cat(Comment("unknown instruction " + str));
                            break;
                    }
                }
            }
        }

        // ------------------------------------------------------------------ output helpers

        void cat(string tv) { SVG.Append(tv + lf); }

        /// <summary>Numbers as short invariant text: at most two decimals, no exponent, no "-0".</summary>
        static string F(double num)
        {
            if (double.IsNaN(num) || double.IsInfinity(num))
                return "0";
            num = Math.Round(Math.Max(-1e7, Math.Min(1e7, num)), 2);
            return num == 0 ? "0" : num.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Escapes text for element content and attribute values. Characters outside ASCII become character
        /// references, so the document survives being written in any encoding.
        /// </summary>
        static string Esc(string txt)
        {
            txt = txt ?? "";
            StringBuilder s = new StringBuilder(txt.Length + 8);
            for (int i = 0; i < txt.Length; i++)
            {
                char c = txt[i];
                int k = "&<>\"'".IndexOf(c);
                if (k >= 0)
                    s.Append((new[] { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" })[k]);
                // A surrogate pair is one character; a lone surrogate cannot be written and becomes '?'.
                else if (char.IsSurrogatePair(txt, i))
                    s.Append("&#x" + char.ConvertToUtf32(txt, i++).ToString("x") + ';');
                else if (char.IsSurrogate(c) || c > 0xFFFD)
                    s.Append('?');
                else if (c > 126)
                    s.Append("&#x" + ((int)c).ToString("x4") + ';');
                // Control characters are not allowed in XML 1.0, so they become blanks.
                else
                    s.Append(c < 32 && c != '\n' && c != '\t' ? ' ' : c);
            }
            return s.ToString();
        }

        /// <summary>A comment; "--" is not allowed inside one, so dashes are spaced out.</summary>
        static string Comment(string txt)
        {
            txt = Esc(txt).Replace("--", "- -").Replace("--", "- -");
            return "<!-- " + txt + (txt.EndsWith("-") ? " " : "") + " -->";
        }

        /// <summary>"#rrggbb"; alpha is written separately as an opacity.</summary>
        static string Hex(Color colour) { return '#' + (colour.ToArgb() & 0xFFFFFF).ToString("x6"); }

        /// <summary>A fill or stroke attribute for a colour, with its opacity when alpha is below 255.</summary>
        static string Paint(string what, Color colour)
        {
            return ' ' + what + "=\"" + Hex(colour) + '"' + (colour.A < 255 ? ' ' + what + "-opacity=\"" + F(colour.A / 255.0) + '"' : "");
        }

        /// <summary>
        /// Writes one element with its hotspot: an id, script attributes, a title child for the tooltip, and an
        /// enclosing link when there is one. content is the escaped element content ("" for an empty element).
        /// </summary>
        void Put(string tag, string attrs, string content, Hot h)
        {
            string id = "";
            if (h != null && h.Id.Length > 0 && usedids.Add(h.Id))
                id = " id=\"" + h.Id + '"';
            string s = '<' + tag + id + attrs + (h == null ? "" : h.Attrs);
            if (h != null && h.Title.Length > 0)
                content = "<title>" + Esc(h.Title) + "</title>" + content;
            s += content.Length > 0 ? '>' + content + "</" + tag + '>' : "/>";
            if (h != null && h.Href.Length > 0)
                s = "<a xlink:href=\"" + Esc(h.Href) + '"' + (h.Target.Length > 0 ? " target=\"" + Esc(h.Target) + '"' : "") + '>' + s + "</a>";
            cat(' ' + s);
        }

        /// <summary>Registers a definition once and returns its id; body is written with {0} standing for the id.</summary>
        string Def(string key, string body)
        {
            string id;
            if (defids.TryGetValue(key, out id))
                return id;
            id = "d" + (defids.Count + 1);
            defids[key] = id;
            DEFS.Append(body.Replace("{0}", id) + lf);
            return id;
        }

        /// <summary>An XML name made from a key: unsupported characters become '_'.</summary>
        static string IdName(string txt)
        {
            string s = Regex.Replace(txt ?? "", "[^A-Za-z0-9_.-]", "_");
            return s.Length == 0 || !char.IsLetter(s[0]) && s[0] != '_' ? '_' + s : s;
        }

        /// <summary>Attributes written as name="value" in a free text (effects, script handlers), re-escaped.</summary>
        static string Attributes(string raw)
        {
            string s = "";
            foreach (Match m in Regex.Matches(raw ?? "", "([A-Za-z_][A-Za-z0-9_:.-]*)\\s*=\\s*(\"([^\"]*)\"|'([^']*)')"))
                s += ' ' + m.Groups[1].Value + "=\"" + Esc(m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value) + '"';
            return s;
        }

        /// <summary>Attributes of the current effects: definitions holding name="value" pairs apply, others are ignored.</summary>
        string Effects()
        {
            string s = "";
            foreach (int id in CEFFECT)
            {
                int k = Array.IndexOf(_nibid, id);
                if (k >= 0 && (_nibdef[k] ?? "<").IndexOf('<') < 0)
                    s += Attributes(_nibdef[k]);
            }
            return s;
        }

        // ------------------------------------------------------------------ transform and geometry

        static double[,] Identity() { return new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } }; }

        /// <summary>A point in user space taken through CTM and flipped into document coordinates.</summary>
        double[] Pt(double x, double y)
        {
            double px = x * CTM[0, 0] + y * CTM[1, 0] + CTM[2, 0];
            double py = x * CTM[0, 1] + y * CTM[1, 1] + CTM[2, 1];
            return new double[] { px - pg[0], pg[3] - py };
        }

        string P(double x, double y)
        {
            double[] d = Pt(x, y);
            return F(d[0]) + ',' + F(d[1]);
        }

        /// <summary>The length scale of CTM (square root of its determinant), for widths, radii and sizes.</summary>
        double Scl() { return Math.Sqrt(Math.Abs(CTM[0, 0] * CTM[1, 1] - CTM[0, 1] * CTM[1, 0])); }

        /// <summary>The rotation of CTM in degrees, counter-clockwise on the page.</summary>
        double Angle() { return Math.Atan2(CTM[0, 1], CTM[0, 0]) * 180 / Math.PI; }

        bool Upright() { return CTM[0, 1] == 0 && CTM[1, 0] == 0; }

        /// <summary>
        /// The element and attributes of the box x1,y1,x2,y2: a rect (with corner radius r) while CTM has no
        /// rotation, otherwise a closed path through the four corners.
        /// </summary>
        string[] BoxShape(double x1, double y1, double x2, double y2, double r)
        {
            if (Upright())
            {
                double[] a = Pt(x1, y1), b = Pt(x2, y2);
                string s = " x=\"" + F(Math.Min(a[0], b[0])) + "\" y=\"" + F(Math.Min(a[1], b[1])) + "\" width=\"" + F(Math.Abs(b[0] - a[0])) + "\" height=\"" + F(Math.Abs(b[1] - a[1])) + '"';
                if (r > 0)
                    s += " rx=\"" + F(r * Scl()) + '"';
                return new string[] { "rect", s };
            }
            return new string[] { "path", " d=\"M" + P(x1, y1) + " L" + P(x2, y1) + ' ' + P(x2, y2) + ' ' + P(x1, y2) + "Z\"" };
        }

        /// <summary>Moves to (M) or draws a line to (L) a point, which becomes the current point.</summary>
        void M(double[] xy) { CPT = new double[] { xy[0], xy[1] }; PATH += " M" + P(xy[0], xy[1]); }

        void L(double[] xy) { CPT = new double[] { xy[0], xy[1] }; PATH += " L" + P(xy[0], xy[1]); }

        void rM(double[] xy) { M(new double[] { CPT[0] + xy[0], CPT[1] + xy[1] }); }

        void rL(double[] xy) { L(new double[] { CPT[0] + xy[0], CPT[1] + xy[1] }); }

        /// <summary>Control points in pairs; the last pair becomes the current point (three pairs make a cubic).</summary>
        void curveto(double[] bez)
        {
            int pairs = bez.Length / 2;
            if (pairs == 0)
                return;
            string cmd = pairs % 3 == 0 ? " C" : pairs == 2 ? " Q" : " L";
            PATH += cmd;
            for (int i = 0; i < pairs; i++)
                PATH += (i > 0 ? " " : "") + P(bez[2 * i], bez[2 * i + 1]);
            CPT = new double[] { bez[2 * pairs - 2], bez[2 * pairs - 1] };
        }

        /// <summary>Prefixes a transform: the new one applies to points before the current CTM.</summary>
        void Concat(double[,] m) { CTM = SharpArrays.SumTimes(m, CTM); }

        void translate(double[] xy) { Concat(new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { xy[0], xy[1], 1 } }); }

        void scale(double[] xy) { Concat(new double[,] { { xy[0], 0, 0 }, { 0, xy[1], 0 }, { 0, 0, 1 } }); }

        void rotate(double degrees)
        {
            double[] cs = SharpArrays.CosSin(degrees * Math.PI / 180);
            Concat(new double[,] { { cs[0], cs[1], 0 }, { -cs[1], cs[0], 0 }, { 0, 0, 1 } });
        }

        void gsave()
        {
            GSTATE.Push(new object[] { CTM, PATH, CFCOL, CSCOL, CBCOL, CSTYLE, CWIDTH, CFILL, CMARK, currmarker, CEFFECT, CCRISP, CROUND, currsize, currfid, currfont });
        }

        void grestore()
        {
            if (GSTATE.Count == 0)
                return;
            object[] s = (object[])GSTATE.Pop();
            CTM = (double[,])s[0]; PATH = (string)s[1]; CFCOL = (Color)s[2]; CSCOL = (Color)s[3]; CBCOL = (Color)s[4];
            CSTYLE = (int)s[5]; CWIDTH = (double)s[6]; CFILL = (int)s[7]; CMARK = (int)s[8]; currmarker = (object[])s[9];
            CEFFECT = (int[])s[10]; CCRISP = (bool)s[11]; CROUND = (bool)s[12];
            currsize = (double)s[13]; currfid = (int)s[14]; currfont = (string)s[15];
        }

        // ------------------------------------------------------------------ pages and clipping

        /// <summary>The page box for the pages that start after it.</summary>
        void setmediabox(double[] box) { bbx = (double[])box.Clone(); }

        /// <summary>Opens a page group placed below the pages before it; in Shadowed mode the paper casts a shadow.</summary>
        void initpage(int pgno)
        {
            pg = (double[])bbx.Clone();
            double w = pg[2] - pg[0], h = pg[3] - pg[1];
            string at = _margin > 0 || yoff > 0 ? " transform=\"translate(" + F(_margin / 2) + ' ' + F(yoff + _margin / 2) + ")\"" : "";
            int b = Array.IndexOf(_bkmkpg, pgno);
            // A page with a bookmark is named after it.
            string id = b >= 0 && b < _bkmk.Length && usedids.Add(IdName(_bkmk[b])) ? IdName(_bkmk[b]) : "page" + pgno;
            usedids.Add(id);
            cat("<g id=\"" + id + '"' + at + '>');
            if (_mode == SvgMode.Shadowed)
            {
                string f = ShadowFilter(4, 3, 0.5);
                cat(" <rect width=\"" + F(w) + "\" height=\"" + F(h) + "\" fill=\"#ffffff\" filter=\"url(#" + f + ")\"/>");
            }
        }

        void showpage()
        {
            while (clips > 0)
                setclipoff();
            cat("</g>");
            pagesizes.Add(new double[] { pg[2] - pg[0], pg[3] - pg[1] });
            yoff += pg[3] - pg[1] + _margin;
            GSTATE.Clear();
            CTM = Identity();
        }

        /// <summary>Clips what follows to the box until setclipoff (or the end of the page).</summary>
        void setcliprect(double[] xyxy)
        {
            string[] box = BoxShape(xyxy[0], xyxy[1], xyxy[2], xyxy[3], 0);
            string id = Def("clip" + box[1], "<clipPath id=\"{0}\"><" + box[0] + box[1] + "/></clipPath>");
            cat("<g clip-path=\"url(#" + id + ")\">");
            clips++;
        }

        void setclipoff()
        {
            if (clips > 0)
                cat("</g>");
            clips = Math.Max(0, clips - 1);
        }

        /// <summary>A drop shadow filter offset by dx,dy in document units, with the given opacity.</summary>
        string ShadowFilter(double dx, double dy, double opacity)
        {
            string key = "shadow " + F(dx) + ' ' + F(dy) + ' ' + F(opacity);
            return Def(key, "<filter id=\"{0}\" x=\"-50%\" y=\"-50%\" width=\"200%\" height=\"200%\">"
                + "<feGaussianBlur in=\"SourceAlpha\" stdDeviation=\"2\"/><feOffset dx=\"" + F(dx) + "\" dy=\"" + F(dy) + "\" result=\"b\"/>"
                + "<feFlood flood-color=\"#666666\" flood-opacity=\"" + F(opacity) + "\"/><feComposite in2=\"b\" operator=\"in\"/>"
                + "<feMerge><feMergeNode/><feMergeNode in=\"SourceGraphic\"/></feMerge></filter>");
        }

        void setshadow(double x, double y, double opaq)
        {
            SHADOW[0] = x;
            SHADOW[1] = y;
            // A negative opacity keeps the current one.
            if (opaq >= 0)
                SHADOW[2] = opaq;
        }

        void setbackground(int pat, Color clr)
        {
            // Patterns 1 to 7 are tints of the colour; any other pattern uses it as it is.
            CBCOL = pat >= 1 && pat <= 7 ? Mix(clr, pat) : clr;
        }

        // ------------------------------------------------------------------ colours, fills and pens

        /// <summary>Blends a colour toward white: pattern 1 (weight 18) is nearly white, 7 (weight 0.2) nearly the colour.</summary>
        static Color Mix(Color clr, int pattern)
        {
            double wt = (new double[] { 18, 6, 3, 2, 1.2, 0.5, 0.2 })[Math.Max(1, Math.Min(7, pattern)) - 1];
            int[] rgb = SharpArrays.Encode(new int[] { 256, 256, 256 }, clr.ToArgb() & 0xFFFFFF);
            rgb = SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Divide(SharpArrays.Plus(rgb, wt * 255), wt + 1)));
            return Color.FromArgb(rgb[0], rgb[1], rgb[2]);
        }

        /// <summary>Raises each channel to the power 0.96, which darkens bright channels most.</summary>
        static Color Darken(Color clr)
        {
            int[] rgb = SharpArrays.Floor(SharpArrays.Power(SharpArrays.Encode(new int[] { 256, 256, 256 }, clr.ToArgb() & 0xFFFFFF), 0.96));
            return Color.FromArgb(rgb[0], rgb[1], rgb[2]);
        }

        /// <summary>Hatch tiles 9..14 (8 by 8 points): backward and forward diagonal, cross, shingle, brick, weave.</summary>
        static readonly string[] Hatches =
        {
            "M0,0 L8,8 M-2,6 L2,10 M6,-2 L10,2",
            "M0,8 L8,0 M-2,2 L2,-2 M6,10 L10,6",
            "M0,0 L8,8 M-2,6 L2,10 M6,-2 L10,2 M0,8 L8,0 M-2,2 L2,-2 M6,10 L10,6",
            "M0,8 Q4,3 8,8 M-4,4 Q0,-1 4,4 M4,4 Q8,-1 12,4",
            "M0,0.5 H8 M0,4.5 H8 M0.5,0.5 V4.5 M4.5,4.5 V8.5",
            "M0,0 L4,4 M4,4 L8,0 M2,6 L4,8 M4,8 L6,6 M0,4 L2,6 M8,4 L6,6"
        };

        /// <summary>
        /// The fill attributes for a pattern in a colour: 0 none, 1-7 tints, 8 background, 9-14 hatches on the
        /// background colour, 15 solid, 16-23 opacities 6% to 90%, 24-31 linear gradients, 32-33 pipe and drum,
        /// 34-39 radial spots. Custom tiles either map onto one of these ("n+colour" or "n+tone") or use their
        /// brush or image.
        /// </summary>
        string Fill(int pat, Color clr)
        {
            Color c0 = Color.Empty;
            int tone = 3;
            int k = Array.IndexOf(_tileid, pat);
            if (k >= 0)
            {
                string url = _tileurl[k] ?? "";
                Brush brush = k < _tilebrush.Length ? _tilebrush[k] : null;
                int plus = url.IndexOf('+');
                string num = plus > 0 ? url.Substring(0, plus).Replace("=", "").Trim() : "";
                if (num.Length > 0 && Regex.IsMatch(num, "^[0-9]+$"))
                {
                    pat = int.Parse(num, CultureInfo.InvariantCulture);
                    string rest = url.Substring(plus + 1).Replace("\"", "").Trim();
                    if (Regex.IsMatch(rest, "^[0-9]+$"))
                        tone = int.Parse(rest, CultureInfo.InvariantCulture);
                    else
                        c0 = HtmlColour(rest);
                }
                else if (brush is SolidBrush)
                    return Paint("fill", ((SolidBrush)brush).Color);
                else if (brush is TextureBrush)
                    return ImagePattern(((TextureBrush)brush).Image, "");
                else if (url.Length > 0 && url.IndexOf('=') < 0)
                    return ImagePattern(null, url + (Path.HasExtension(url) ? "" : ".gif"));
                else
                    return Paint("fill", clr);
            }
            if (c0.IsEmpty)
                c0 = pat >= 9 && pat <= 14 ? CBCOL : Mix(clr, tone);
            string light = Hex(c0), dark = Hex(clr), id;
            switch (pat)
            {
                case 0:
                    return " fill=\"none\"";
                case 1: case 2: case 3: case 4: case 5: case 6: case 7:
                    return Paint("fill", Mix(clr, pat));
                case 8:
                    return Paint("fill", CBCOL);
                case 9: case 10: case 11: case 12: case 13: case 14:
                    id = Def("hatch" + pat + dark + light, "<pattern id=\"{0}\" patternUnits=\"userSpaceOnUse\" width=\"8\" height=\"8\">"
                        + "<rect width=\"8\" height=\"8\" fill=\"" + light + "\"/><path d=\"" + Hatches[pat - 9] + "\" fill=\"none\" stroke=\"" + dark + "\" stroke-width=\"0.8\"/></pattern>");
                    return " fill=\"url(#" + id + ")\"";
                case 15:
                    return Paint("fill", clr);
                case 16: case 17: case 18: case 19: case 20: case 21: case 22: case 23:
                    return " fill=\"" + dark + "\" fill-opacity=\"" + F(0.12 * (pat - 15.5) * clr.A / 255.0) + '"';
                case 24: case 25: case 26: case 27: case 28: case 29: case 30: case 31:
                    // The axis runs across the box from the light colour to the full one (y measured down).
                    double[] ax = Axial[pat - 24];
                    id = Def("lin" + pat + light + dark, "<linearGradient id=\"{0}\" x1=\"" + F(ax[0]) + "\" y1=\"" + F(1 - ax[1]) + "\" x2=\"" + F(ax[2]) + "\" y2=\"" + F(1 - ax[3])
                        + "\"><stop offset=\"0\" stop-color=\"" + light + "\"/><stop offset=\"1\" stop-color=\"" + dark + "\"/></linearGradient>");
                    return " fill=\"url(#" + id + ")\"";
                case 32: case 33:
                    // Pipe (horizontal bands) and drum (vertical bands): light in the middle, full at the edges.
                    id = Def("pipe" + pat + light + dark, "<linearGradient id=\"{0}\" x1=\"0\" y1=\"0\" x2=\"" + (pat - 32) + "\" y2=\"" + (33 - pat)
                        + "\"><stop offset=\"0\" stop-color=\"" + dark + "\"/><stop offset=\"0.5\" stop-color=\"" + light + "\"/><stop offset=\"1\" stop-color=\"" + dark + "\"/></linearGradient>");
                    return " fill=\"url(#" + id + ")\"";
                case 34: case 35: case 36: case 37: case 38: case 39:
                    double[] c = Spots[pat - 34];
                    id = Def("spot" + pat + light + dark, "<radialGradient id=\"{0}\" cx=\"0.5\" cy=\"0.5\" r=\"0.5\" fx=\"" + F(c[0]) + "\" fy=\"" + F(1 - c[1])
                        + "\"><stop offset=\"0\" stop-color=\"" + light + "\"/><stop offset=\"1\" stop-color=\"" + dark + "\"/></radialGradient>");
                    return " fill=\"url(#" + id + ")\"";
                default:
                    // Unknown tiles fall back to a medium tint of the colour.
                    return Paint("fill", Mix(clr, 4));
            }
        }

        /// <summary>Gradient axes for tiles 24-31 as x0 y0 x1 y1 fractions of the box (y up).</summary>
        static readonly double[][] Axial =
        {
            new double[] { 0.1, 0.9, 0.9, 0.1 }, new double[] { 0.1, 0.5, 0.9, 0.5 }, new double[] { 0.1, 0.1, 0.9, 0.9 }, new double[] { 0.5, 0.1, 0.5, 0.9 },
            new double[] { 0.9, 0.1, 0.1, 0.9 }, new double[] { 0.9, 0.5, 0.1, 0.5 }, new double[] { 0.9, 0.9, 0.1, 0.1 }, new double[] { 0.5, 0.9, 0.5, 0.1 }
        };

        /// <summary>Highlight centres for tiles 34-39 as fractions of the box (y up).</summary>
        static readonly double[][] Spots =
        {
            new double[] { 0.5, 0.5 }, new double[] { 0.5, 0.2 }, new double[] { 0.2, 0.8 },
            new double[] { 0.2, 0.2 }, new double[] { 0.8, 0.2 }, new double[] { 0.8, 0.8 }
        };

        static Color HtmlColour(string txt)
        {
            try { return ColorTranslator.FromHtml(txt); }
            catch (Exception) { return Color.Empty; }
        }

        /// <summary>An image as a data URI (PNG, or JPEG for photos), empty when it cannot be encoded.</summary>
        static string DataUri(Image img, bool photo)
        {
            if (img == null)
                return "";
            try
            {
                MemoryStream ms = new MemoryStream();
                img.Save(ms, photo ? ImageFormat.Jpeg : ImageFormat.Png);
                return (photo ? "data:image/jpeg;base64," : "data:image/png;base64,") + Convert.ToBase64String(ms.ToArray());
            }
            catch (Exception) { return ""; }
        }

        /// <summary>A fill tiled with an image (embedded, or linked by url) at 72/96 points per pixel.</summary>
        string ImagePattern(Image img, string url)
        {
            double w = img == null ? 12 : img.Width * 0.75, h = img == null ? 12 : img.Height * 0.75;
            string src = img == null ? url : DataUri(img, false);
            string id = Def("img" + src, "<pattern id=\"{0}\" patternUnits=\"userSpaceOnUse\" width=\"" + F(w) + "\" height=\"" + F(h) + "\"><image width=\"" + F(w) + "\" height=\"" + F(h)
                + "\" preserveAspectRatio=\"none\" image-rendering=\"pixelated\" xlink:href=\"" + Esc(src) + "\"/></pattern>");
            return " fill=\"url(#" + id + ")\"";
        }

        /// <summary>Built-in dashes for line styles 2-5, in multiples of 1.5 times the line width.</summary>
        static readonly double[][] Dashes =
        {
            new double[] { 4, 3 }, new double[] { 0.01, 2 }, new double[] { 4, 1.5, 0.1, 1.5 }, new double[] { 4, 1.5, 0.1, 1.5, 0.1, 1.5 }
        };

        /// <summary>
        /// Stroke attributes of a pen: colour, width, dashes (built-in styles 2-5 with round ends, custom
        /// styles as defined with flat ends), caps and joins. Styles 0 and 6 and width 0 draw no line.
        /// </summary>
        string Pen(Color clr, double width, int style)
        {
            if (width <= 0 || style == 0 || style == 6)
                return " stroke=\"none\"";
            string s = Paint("stroke", clr) + " stroke-width=\"" + F(width) + '"';
            int k = Array.IndexOf(_dashid, style);
            if (k >= 0 && k < _dashdef.Length && _dashdef[k] != null && SharpArrays.OrReduce(SharpArrays.GT(_dashdef[k], 0)))
                s += " stroke-dasharray=\"" + string.Join(" ", Array.ConvertAll(_dashdef[k], F)) + "\" stroke-linejoin=\"round\"";
            else if (style >= 2 && style <= 5)
            {
                double unit = Math.Max(1, width * 1.5);
                s += " stroke-dasharray=\"" + string.Join(" ", Array.ConvertAll(Dashes[style - 2], d => F(Math.Max(0.01, d * unit)))) + "\" stroke-linecap=\"round\" stroke-linejoin=\"round\"";
            }
            else if (CROUND)
                s += " stroke-linecap=\"round\" stroke-linejoin=\"round\"";
            else
                s += " stroke-linejoin=\"miter\"";
            return s + (CCRISP ? " shape-rendering=\"crispEdges\"" : "");
        }

        // ------------------------------------------------------------------ hotspots

        void setseries(string key, int type, int shape, int lineflag, int markerflag)
        {
            loc_record = true;
            loc_key = key;
            // Lines take lineflag zeros (the whole series) before the items 1..shape of the markers, bars or wedges.
            switch (2 * Math.Sign(lineflag) + Math.Sign(markerflag))
            {
                case 2: loc_inx = lineflag > 0 ? SharpArrays.Range(shape) : new int[] { }; break;
                case 1: loc_inx = SharpArrays.Range(shape); break;
                case 3: loc_inx = SharpArrays.Join(new int[lineflag], SharpArrays.Range(shape)); break;
                default: loc_inx = new int[] { 0 }; break;
            }
        }

        void endseries() { loc_record = false; loc_key = ""; loc_inx = new int[] { }; }

        /// <summary>
        /// Hotspots for the next pts shapes of the current series: their item numbers are taken from the series
        /// list, and the hint, link, tip and script tables are searched by the series key. Item 0 in a table
        /// stands for the whole series. Pending object hotspots (understone, multibox) apply first.
        /// </summary>
        Hot[] FindMap(int pts)
        {
            Hot[] h = new Hot[pts];
            for (int i = 0; i < pts; i++)
                h[i] = loc_pending.Length > 0 ? Copy(loc_pending[i % loc_pending.Length]) : new Hot();
            loc_pending = new Hot[] { };
            if (!loc_record || pts == 0)
                return h;
            int[] atlist = new int[pts];
            Array.Copy(loc_inx, atlist, Math.Min(pts, loc_inx.Length));
            loc_inx = SharpArrays.Drop(Math.Min(pts, loc_inx.Length), loc_inx);
            int cut = loc_key.IndexOf('~');
            string chart = cut < 0 ? "" : loc_key.Substring(0, cut), series = loc_key.Substring(cut + 1);
            // Named series give their shapes ids: the series name for the first chart, chart_series otherwise.
            if (!series.StartsWith("series"))
            {
                string stem = IdName(chart.StartsWith("chart") ? series : chart + '_' + series);
                for (int i = 0; i < pts; i++)
                    h[i].Id = stem + '_' + (atlist[i] == 0 ? "Line" : atlist[i].ToString());
            }
            Lookup(_hrefkey, _hrefrc, _href, null, atlist, h, (x, t, v) => { SetHref(x, t); });
            Lookup(_hintkey, _hintrc, _hint, null, atlist, h, (x, t, v) => { x.Title = x.Title.Length > 0 ? x.Title + lf + t : t; });
            Lookup(_tipkey, _tiprc, _tip, null, atlist, h, (x, t, v) => { x.Title = x.Title.Length > 0 ? x.Title + lf + t : t; });
            Lookup(_jskey, _jsrc, _jsprp, _jsval, atlist, h, (x, t, v) => { x.Attrs += Handler(t, v); });
            return h;
        }

        /// <summary>
        /// Applies the rows of one table entry to the shapes whose item numbers they name; when none match, a
        /// leading item 0 applies its text to every shape. Script tables apply each item-0 row to every shape.
        /// </summary>
        void Lookup(string[] keys, int[][] rcs, string[][] texts, string[][] values, int[] atlist, Hot[] h, Action<Hot, string, string> apply)
        {
            int k = Array.IndexOf(keys, loc_key);
            if (k < 0 || k >= rcs.Length)
                return;
            int[] rc = rcs[k];
            string[] txt = texts[k];
            bool hit = false;
            for (int j = 0; j < rc.Length && j < txt.Length; j++)
            {
                int at = Array.IndexOf(atlist, rc[j]);
                if (values != null && rc[j] == 0)
                {
                    foreach (Hot x in h)
                        apply(x, txt[j], values[k][j]);
                }
                else if (at >= 0)
                {
                    apply(h[at], txt[j], values == null ? "" : values[k][j]);
                    hit = true;
                }
            }
            if (!hit && values == null && rc.Length > 0 && rc[0] == 0 && txt.Length > 0)
                foreach (Hot x in h)
                    apply(x, txt[0], "");
        }

        static Hot Copy(Hot h) { return new Hot { Id = h.Id, Href = h.Href, Target = h.Target, Title = h.Title, Attrs = h.Attrs }; }

        /// <summary>A link: "url;frame" opens in that frame; blank links are ignored.</summary>
        static void SetHref(Hot h, string href)
        {
            if ((href ?? "").Trim().Length == 0)
                return;
            int semi = href.IndexOf(';');
            h.Href = semi < 0 ? href : href.Substring(0, semi);
            h.Target = semi < 0 ? "" : href.Substring(semi + 1);
        }

        /// <summary>A script handler: event="action", or, with no event name, attributes written out in the action.</summary>
        static string Handler(string prop, string val)
        {
            if ((prop ?? "").Length == 0)
                return Attributes(val);
            return ' ' + IdName(prop) + "=\"" + Esc(val) + '"';
        }

        /// <summary>
        /// Hotspot objects: 100 names an anchor (for keys outside the chart), 2 attaches the tip, hint, link and
        /// script of the key to the next text; the texts of the key are rotated so that each use takes the next.
        /// </summary>
        void understone(string key, int objtype, double[] bbox)
        {
            int cut = key.IndexOf('~');
            string chart = cut < 0 ? "" : key.Substring(0, cut), ky = key.Substring(cut + 1);
            if (objtype == 100 && !chart.StartsWith("chart") && usedids.Add(IdName(chart)))
                cat(" <g id=\"" + IdName(chart) + "\"/>");
            if (objtype != 2)
                return;
            Hot h = ObjectHot(key, 0, true);
            h.Id = IdName(chart.StartsWith("chart") ? ky : chart + '_' + ky);
            loc_pending = new Hot[] { h };
        }

        /// <summary>Like understone type 2, but the n-th text that follows takes the n-th entry of the key.</summary>
        void multibox(string key, int objtype, double[,] boxes)
        {
            if (objtype != 2)
                return;
            int n = Math.Max(1, SharpArrays.Rows(boxes));
            loc_pending = new Hot[n];
            for (int i = 0; i < n; i++)
                loc_pending[i] = ObjectHot(key, i, false);
        }

        /// <summary>The hotspot of entry i of a key in every table; rotate moves the tables on by one entry.</summary>
        Hot ObjectHot(string key, int i, bool rotate)
        {
            Hot h = new Hot();
            int k = Array.IndexOf(_hrefkey, key);
            if (k >= 0 && _href[k].Length > 0)
                SetHref(h, _href[k][i % _href[k].Length]);
            foreach (string[][] table in new[] { _hint, _tip })
            {
                k = Array.IndexOf(table == _hint ? _hintkey : _tipkey, key);
                if (k >= 0 && table[k].Length > 0)
                {
                    string t = table[k][i % table[k].Length];
                    h.Title = h.Title.Length > 0 ? h.Title + lf + t : t;
                    if (rotate)
                        table[k] = SharpArrays.Rotate(1, table[k]);
                }
            }
            k = Array.IndexOf(_jskey, key);
            if (k >= 0)
                for (int j = 0; j < _jsprp[k].Length && j < _jsval[k].Length; j++)
                    h.Attrs += Handler(_jsprp[k][j], _jsval[k][j]);
            return h;
        }

        /// <summary>The hotspot for the next text, if one is pending.</summary>
        Hot TextHot(int i) { return loc_pending.Length == 0 ? null : loc_pending[i % loc_pending.Length]; }

        // ------------------------------------------------------------------ shapes

        /// <summary>
        /// Boxes filled with the current colour and pattern and edged in black at the current width (0 = no
        /// edge). Boxes of no size are skipped; invisible boxes are kept only when they carry a hotspot.
        /// </summary>
        void pB(double[,] xyxy)
        {
            int np = SharpArrays.Rows(xyxy);
            if (np == 0)
                return;
            Hot[] h = FindMap(np);
            string fill = Fill(CFILL, CFCOL), pen = Pen(Color.Black, CWIDTH, 1), eff = Effects();
            bool blank = fill == " fill=\"none\"" && pen == " stroke=\"none\"";
            if (blank)
                fill = " fill=\"#000000\" fill-opacity=\"0\"";
            for (int p = 0; p < np; p++)
            {
                if (!(xyxy[p, 2] > xyxy[p, 0] && xyxy[p, 3] > xyxy[p, 1]) || blank && h[p].IsEmpty)
                    continue;
                string[] box = BoxShape(xyxy[p, 0], xyxy[p, 1], xyxy[p, 2], xyxy[p, 3], 0);
                Put(box[0], box[1] + fill + (CWIDTH > 0 ? pen : "") + eff, "", h[p]);
            }
        }

        /// <summary>A stroked rectangle.</summary>
        void Box(double[] xyxy)
        {
            string[] box = BoxShape(xyxy[0], xyxy[1], xyxy[2], xyxy[3], 0);
            Put(box[0], box[1] + " fill=\"none\"" + Pen(CSCOL, CWIDTH, CSTYLE), "", null);
        }

        /// <summary>
        /// A filled box with rounded corners of the given radius, edged with the pen. Its shadow is offset by
        /// the setshadow values: a blurred filter in Shadowed mode, otherwise a flat copy behind the box.
        /// </summary>
        void Flowbox(double[] xyxy, double radius, bool shadowed)
        {
            double x1 = Math.Min(xyxy[0], xyxy[2]), y1 = Math.Min(xyxy[1], xyxy[3]), x2 = Math.Max(xyxy[0], xyxy[2]), y2 = Math.Max(xyxy[1], xyxy[3]);
            string[] box = BoxShape(x1, y1, x2, y2, radius);
            string extra = "";
            if (shadowed && _mode == SvgMode.Shadowed)
                extra = " filter=\"url(#" + ShadowFilter(SHADOW[0] * Scl(), -SHADOW[1] * Scl(), SHADOW[2]) + ")\"";
            else if (shadowed)
            {
                string[] back = BoxShape(x1 + SHADOW[0], y1 + SHADOW[1], x2 + SHADOW[0], y2 + SHADOW[1], radius);
                int[] rgb = SharpArrays.Encode(new int[] { 256, 256, 256 }, CBCOL.ToArgb() & 0xFFFFFF);
                rgb = SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(1 - SHADOW[2], rgb)));
                Put(back[0], back[1] + Paint("fill", Color.FromArgb(rgb[0], rgb[1], rgb[2])), "", null);
            }
            Put(box[0], box[1] + Fill(CFILL, CFCOL) + Pen(CSCOL, CWIDTH, CSTYLE) + extra, "", null);
        }

        /// <summary>Quadrilaterals, one per row of four corner points, filled with the pattern and edged with the pen.</summary>
        void pTile(double[,] mat)
        {
            string paint = Fill(CFILL, CFCOL) + Pen(CSCOL, CWIDTH, 1);
            for (int i = 0; i < SharpArrays.Rows(mat); i++)
                Put("path", " d=\"M" + P(mat[i, 0], mat[i, 1]) + " L" + P(mat[i, 2], mat[i, 3]) + ' ' + P(mat[i, 4], mat[i, 5]) + ' ' + P(mat[i, 6], mat[i, 7]) + "Z\"" + paint, "", null);
        }

        /// <summary>A polyline added to the current path.</summary>
        void pL(double[,] xy)
        {
            int n = SharpArrays.Rows(xy);
            if (n < 2)
                return;
            StringBuilder s = new StringBuilder(" M" + P(xy[0, 0], xy[0, 1]) + " L");
            for (int i = 1; i < n; i++)
                s.Append((i > 1 ? " " : "") + P(xy[i, 0], xy[i, 1]));
            PATH += s.ToString();
            CPT = new double[] { xy[n - 1, 0], xy[n - 1, 1] };
        }

        /// <summary>Independent segments, one per row x1,y1,x2,y2, stroked at once with the pen.</summary>
        void pT(double[,] xyxy)
        {
            int n = SharpArrays.Rows(xyxy);
            if (n == 0 || CSTYLE == 0 || CSTYLE == 6)
                return;
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < n; i++)
                s.Append(" M" + P(xyxy[i, 0], xyxy[i, 1]) + " L" + P(xyxy[i, 2], xyxy[i, 3]));
            Put("path", " d=\"" + s.ToString().Trim() + "\" fill=\"none\"" + Pen(CSCOL, CWIDTH, CSTYLE), "", null);
        }

        /// <summary>Horizontal lines (hGrid) from a to b at each y of grid, or vertical ones (vGrid) at each x.</summary>
        void Grid(double[] grid, double a, double b, bool across)
        {
            double[,] seg = new double[grid.Length, 4];
            for (int i = 0; i < grid.Length; i++)
                for (int j = 0; j < 4; j++)
                    seg[i, j] = (j % 2 == 0) == across ? (j < 2 ? a : b) : grid[i];
            pT(seg);
        }

        /// <summary>Strokes the current path with the pen (not for styles 0 and 6) and clears it.</summary>
        void stroke()
        {
            Hot[] h = FindMap(1);
            if (PATH.Trim().Length > 0 && CSTYLE != 0 && CSTYLE != 6)
            {
                Put("path", " d=\"" + PATH.Trim() + "\" fill=\"none\"" + Pen(CSCOL, CWIDTH, CSTYLE) + Effects(), "", h[0]);
            }
            PATH = "";
        }

        /// <summary>Fills the current path with the pattern; the edge is solid, darker for patterns from 15 up.</summary>
        void shade()
        {
            if (PATH.Trim().Length > 0)
                Put("path", " d=\"" + PATH.Trim() + '"' + Fill(CFILL, CFCOL) + Pen(CFILL >= 15 ? Darken(CSCOL) : CSCOL, CWIDTH, 1) + Effects(), "", null);
            PATH = "";
        }

        /// <summary>The circumference of a circle in the pen.</summary>
        void circle(double x, double y, double r)
        {
            double[] c = Pt(x, y);
            Put("circle", " cx=\"" + F(c[0]) + "\" cy=\"" + F(c[1]) + "\" r=\"" + F(r * Scl()) + "\" fill=\"none\"" + Pen(CSCOL, CWIDTH, CSTYLE), "", null);
        }

        /// <summary>
        /// A pie slice from..to degrees (counter-clockwise from 3 o'clock). A filled or edged slice is closed
        /// through the centre unless it is a full circle; otherwise only the arc is drawn. The edge is drawn in
        /// the pen colour whenever the width is above 0.
        /// </summary>
        void wedge(double x, double y, double r, double from, double to, bool edgeflag)
        {
            Hot[] h = FindMap(1);
            double[] c = Pt(x, y);
            double rad = r * Scl(), sweep = to - from;
            bool full = Math.Abs(sweep) >= 360, frame = (edgeflag || CFILL > 0) && !full;
            string paint = (frame || full ? Fill(CFILL, CFCOL) : " fill=\"none\"") + (CWIDTH > 0 ? Pen(CSCOL, CWIDTH, 1) : " stroke=\"none\"") + Effects();
            if (full)
            {
                Put("circle", " cx=\"" + F(c[0]) + "\" cy=\"" + F(c[1]) + "\" r=\"" + F(rad) + '"' + paint, "", h[0]);
                return;
            }
            // Angles are measured on the page, so the document's downward y turns counter-clockwise into sweep 0.
            double a0 = (from + Angle()) * Math.PI / 180, a1 = (to + Angle()) * Math.PI / 180;
            string p0 = F(c[0] + rad * Math.Cos(a0)) + ',' + F(c[1] - rad * Math.Sin(a0));
            string p1 = F(c[0] + rad * Math.Cos(a1)) + ',' + F(c[1] - rad * Math.Sin(a1));
            string arc = "A" + F(rad) + ',' + F(rad) + " 0 " + (Math.Abs(sweep) > 180 ? 1 : 0) + ' ' + (sweep > 0 ? 0 : 1) + ' ' + p1;
            string d = frame ? "M" + F(c[0]) + ',' + F(c[1]) + " L" + p0 + ' ' + arc + 'Z' : "M" + p0 + ' ' + arc;
            Put("path", " d=\"" + d + '"' + paint, "", h[0]);
        }

        /// <summary>An image over the box: linked by uri when there is one, otherwise embedded.</summary>
        void bitmap(Bitmap bmp, string file, string uri, double[] xyxy, bool photo)
        {
            string src = (uri ?? "").Length > 0 ? uri : DataUri(bmp, photo);
            if (src.Length == 0)
                return;
            string[] box = BoxShape(xyxy[0], xyxy[1], xyxy[2], xyxy[3], 0);
            // Drawings are shown with their pixels kept sharp, photographs smoothed.
            if (box[0] == "rect")
                Put("image", box[1] + " preserveAspectRatio=\"none\"" + (photo ? "" : " image-rendering=\"pixelated\"") + " xlink:href=\"" + Esc(src) + '"', "", null);
        }

        /// <summary>Script lines: several lines, or one with ';', are inline code; a single plain line is a script url.</summary>
        void javaprologue(object[] args)
        {
            // The lines come as one string array, or (from a buffer that spread the array) as separate strings.
            string[] script = args.Length == 1 && args[0] is string[] ? (string[])args[0] : Array.ConvertAll(args, o => o as string ?? "");
            string code = string.Join("\n", script);
            if (script.Length > 1 || code.IndexOf(';') >= 0)
                cat("<script type=\"text/ecmascript\"><![CDATA[\n" + code.Replace("]]>", "]]]]><![CDATA[>") + "\n]]></script>");
            else
                cat("<script type=\"text/ecmascript\" xlink:href=\"" + Esc(code.Trim()) + "\"/>");
        }

        // ------------------------------------------------------------------ markers

        /// <summary>
        /// The marker for pM: built-in types 1-7 and 16-21 are outlines ("Fill" for the solid ones),
        /// 8 is invisible, 9-15 are circles; higher ids are looked up in the marker table as a vector path
        /// "{...}", a glyph "font,size,text" or an icon "url[=w h]".
        /// </summary>
        void setmarker(int type, bool halo)
        {
            CMARK = type;
            if (type < 22)
            {
                bool filled;
                double[] mark = psb.MarkerOutline(type, out filled);
                if (mark == null)
                {
                    currmarker = new object[] { type >= 9 && type <= 15 ? "Circle" : "Invisible", type, halo };
                    return;
                }
                string kind = filled ? "Fill" : "Draw";
                // The outlines list y,x pairs, in units of 2.4 points at marker scale 1.
                mark = SharpArrays.Ravel(SharpArrays.Reverse(SharpArrays.Reshape(new int[] { mark.Length / 2, 2 }, SharpArrays.Times(2.4, mark))));
                currmarker = new object[] { kind, mark, halo };
                return;
            }
            int k = Array.IndexOf(_markid, type);
            if (k < 0)
            {
                currmarker = new object[] { "Invisible", 0, false };
                return;
            }
            string r = _markdef[k] ?? "";
            Image img = k < _markimage.Length ? _markimage[k] : null;
            if (r.StartsWith("{"))
                currmarker = new object[] { "Vector", r, halo };
            else if (r.IndexOf(',') >= 0 && r.IndexOf('=') < 0)
            {
                // The glyph follows the last comma, the size (12 when missing) the one before it; the rest is the font.
                string[] f = r.Split(',');
                string glyph = f[f.Length - 1], font = string.Join(",", f, 0, Math.Max(1, f.Length - 2)).Trim();
                double size = 12;
                if (f.Length > 2)
                    double.TryParse(f[f.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out size);
                // "#xhhhh" or "#nnn" stands for a character code.
                Match m = Regex.Match(glyph.Trim(), "^#(x[0-9a-fA-F]+|[0-9]+)$");
                if (m.Success)
                    glyph = ((char)(m.Groups[1].Value[0] == 'x' ? Convert.ToInt32(m.Groups[1].Value.Substring(1), 16) : int.Parse(m.Groups[1].Value))).ToString();
                currmarker = new object[] { "Text", glyph, font.Length > 0 ? font : "Arial", size <= 0 ? 12 : size };
            }
            else
            {
                int eq = r.IndexOf('=');
                double[] px = { 16, 16 };
                if (eq >= 0)
                {
                    double[] wh = SharpArrays.FixInput(r.Substring(eq + 1));
                    if (wh.Length > 0)
                        px = new double[] { wh[0], wh.Length > 1 ? wh[1] : wh[0] };
                }
                else if (img != null)
                    px = new double[] { img.Width, img.Height };
                string src = img != null ? DataUri(img, false) : (eq >= 0 ? r.Substring(0, eq) : r).Trim();
                currmarker = new object[] { "Icon", src, SharpArrays.Times(px, 0.75) };
            }
        }

        /// <summary>Markers at the points of rows {scale,x,y}; a scale of 0 or less hides that point.</summary>
        void pM(double[,] sxy)
        {
            int n = SharpArrays.Rows(sxy);
            if (CMARK == 0 || n == 0)
                return;
            Hot[] h = FindMap(n);
            string kind = (string)currmarker[0], eff = Effects();
            double pw = CWIDTH > 0 ? CWIDTH : 1;
            for (int i = 0; i < n; i++)
            {
                double sc = sxy[i, 0] * Scl();
                if (!(sc > 0))
                    continue;
                double[] c = Pt(sxy[i, 1], sxy[i, 2]);
                string at = F(c[0]) + ',' + F(c[1]);
                switch (kind)
                {
                    case "Draw":
                    case "Fill":
                        double[] mark = (double[])currmarker[1];
                        string d = "M";
                        for (int j = 0; j + 1 < mark.Length; j += 2)
                            d += (j > 0 ? " " : "") + F(c[0] + sc * mark[j]) + ',' + F(c[1] - sc * mark[j + 1]);
                        // Outlines that end where they start are closed, so the corner there is joined.
                        if (mark.Length > 4 && mark[0] == mark[mark.Length - 2] && mark[1] == mark[mark.Length - 1])
                            d += "Z";
                        string paint = (kind == "Fill" ? Paint("fill", CFCOL) : " fill=\"none\"") + Paint("stroke", CSCOL) + " stroke-width=\"" + F(pw) + "\" stroke-linejoin=\"round\"";
                        if ((bool)currmarker[2])
                            Put("path", " d=\"" + d + '"' + " fill=\"none\"" + Paint("stroke", CBCOL) + " stroke-width=\"" + F(2.5 * pw) + "\" stroke-linejoin=\"round\"", "", null);
                        Put("path", " d=\"" + d + '"' + paint + eff, "", h[i]);
                        break;
                    case "Circle":
                        CircleMarker((int)currmarker[1], (bool)currmarker[2], c, sc, eff, h[i]);
                        break;
                    case "Vector":
                        VectorMarker((string)currmarker[1], at, sc, pw, eff, h[i]);
                        break;
                    case "Text":
                        double size = (double)currmarker[3] * sc;
                        Put("text", " x=\"" + F(c[0]) + "\" y=\"" + F(c[1] + 0.35 * size) + "\" text-anchor=\"middle\" font-family=\"" + Esc((string)currmarker[2]) + "\" font-size=\"" + F(size) + '"' + Paint("fill", CFCOL) + eff,
                            Esc((string)currmarker[1]), h[i]);
                        break;
                    case "Icon":
                        double[] wh = SharpArrays.Times(sc, (double[])currmarker[2]);
                        Put("image", " x=\"" + F(c[0] - wh[0] / 2) + "\" y=\"" + F(c[1] - wh[1] / 2) + "\" width=\"" + F(wh[0]) + "\" height=\"" + F(wh[1]) + "\" xlink:href=\"" + Esc((string)currmarker[1]) + '"', "", h[i]);
                        break;
                    default:
                        // Invisible markers are kept only as hotspots.
                        if (!h[i].IsEmpty)
                            Put("circle", " cx=\"" + F(c[0]) + "\" cy=\"" + F(c[1]) + "\" r=\"" + F(3 * sc) + "\" fill=\"#000000\" fill-opacity=\"0\"", "", h[i]);
                        break;
                }
            }
        }

        /// <summary>
        /// Circle markers 9-15: dots of growing size, 12 and 13 rings, 14 and 15 balls shaded from a white
        /// highlight. A halo is a ring in the background colour around the dot.
        /// </summary>
        void CircleMarker(int type, bool halo, double[] c, double sc, string eff, Hot h)
        {
            double r = sc * 1.2 * (new double[] { 0.5, 1, 1.5, 2, 2.5, 2, 3.5 })[type - 9];
            string at = " cx=\"" + F(c[0]) + "\" cy=\"" + F(c[1]) + '"';
            if (halo)
                Put("circle", at + " r=\"" + F(r * 1.15) + '"' + Paint("fill", CBCOL), "", null);
            string paint;
            if (type == 12 || type == 13)
                paint = " fill=\"none\"" + Paint("stroke", CFCOL) + " stroke-width=\"" + F((type == 12 ? 0.2 : 0.33) * r) + '"';
            else if (type >= 14)
            {
                string id = Def("ball" + Hex(CFCOL), "<radialGradient id=\"{0}\" cx=\"0.5\" cy=\"0.5\" r=\"0.6\" fx=\"0.25\" fy=\"0.25\"><stop offset=\"0\" stop-color=\"#ffffff\"/><stop offset=\"1\" stop-color=\"" + Hex(CFCOL) + "\"/></radialGradient>");
                paint = " fill=\"url(#" + id + ")\"";
            }
            else
                paint = Paint("fill", CFCOL);
            Put("circle", at + " r=\"" + F(r) + '"' + paint + eff, "", h);
        }

        /// <summary>
        /// A vector marker "{...}": relative moves m, lines l (pairs repeat), h and v (one pair), curves c
        /// (groups of six) and z, scaled by the marker size; S strokes, F fills, B fills with a tint and strokes.
        /// </summary>
        void VectorMarker(string def, string at, double sc, double pw, string eff, Hot h)
        {
            string d = "M" + at;
            foreach (Match m in Regex.Matches(def.Replace("{", " ").Replace("}", " "), "([A-Za-z]+)([^A-Za-z]*)"))
            {
                double[] v = SharpArrays.Times(sc, SharpArrays.FixInput(m.Groups[2].Value.Replace(',', ' ')));
                for (int j = 1; j < v.Length; j += 2)
                    v[j] = -v[j];
                switch (m.Groups[1].Value)
                {
                    case "m": case "rM": d += " m" + string.Join(" ", Array.ConvertAll(SharpArrays.Take(2, v), F)); break;
                    case "l": case "rL": d += " l" + string.Join(" ", Array.ConvertAll(SharpArrays.Take(2 * (v.Length / 2), v), F)); break;
                    case "h": d += " l" + string.Join(" ", Array.ConvertAll(SharpArrays.Take(2, v), F)); break;
                    case "v": d += " l" + string.Join(" ", Array.ConvertAll(SharpArrays.Take(-2, v), F)); break;
                    case "c": d += " c" + string.Join(" ", Array.ConvertAll(SharpArrays.Take(6 * (v.Length / 6), v), F)); break;
                    case "z": case "Z": case "closepath": d += " z"; break;
                }
            }
            string paint = def.IndexOf('B') >= 0 ? Paint("fill", Mix(CFCOL, 6)) + Paint("stroke", CSCOL)
                : def.IndexOf('F') >= 0 ? Paint("fill", CFCOL) + " stroke=\"none\"" : " fill=\"none\"" + Paint("stroke", CSCOL);
            Put("path", " d=\"" + d + '"' + paint + " stroke-width=\"" + F(pw) + '"' + eff, "", h);
        }

        // ------------------------------------------------------------------ text

        /// <summary>Sets the font (family, weight, style, size) and the text colour; effects are cleared.</summary>
        void settext(Color clr, double fsz, int fid)
        {
            CFCOL = clr;
            CEFFECT = new int[] { };
            currsize = fsz;
            currfid = fid;
            int k = Array.IndexOf(_fid, fid);
            string name = k >= 0 ? _fontname[k] ?? "" : "Arial";
            int style = k >= 0 ? _fontstyle[k] : 0;
            // Text after ';' in a font name is extra CSS for the text.
            int semi = name.IndexOf(';');
            string css = semi < 0 ? "" : name.Substring(semi + 1).Trim();
            name = semi < 0 ? name : name.Substring(0, semi);
            // A generic family follows the name, so a viewer without the font picks a similar one.
            string generic = fid >= 1 && fid <= 4 ? ", serif" : fid >= 5 && fid <= 8 ? ", Helvetica, sans-serif" : fid >= 9 && fid <= 12 ? ", monospace" : "";
            if (name.IndexOf(' ') >= 0)
                name = "'" + name.Replace("'", "") + "'";
            currfont = " font-family=\"" + Esc(name + generic) + '"';
            if (style == 1 || style == 3)
                currfont += " font-weight=\"bold\"";
            if (style >= 2)
                currfont += " font-style=\"italic\"";
            if (css.Length > 0)
                currfont += " style=\"" + Esc(css) + '"';
        }

        /// <summary>The width of a text in the current font and size, in user units, from the font's width table.</summary>
        double measure(string txt)
        {
            int k = Array.IndexOf(_fid, currfid);
            int[] widths;
            int m = k >= 0 && k < _fminx.Length ? _fminx[k] : 5;
            if (m > 0 || Array.IndexOf(_mfids, currfid) < 0)
                widths = psb.GetMetrics(m > 0 ? m : 5);
            else
                widths = SharpArrays.Join(_metrics[Array.IndexOf(_mfids, currfid)], 1000);
            string charset = psb.GetCharset();
            double sum = 0;
            foreach (char c in Clean(txt))
            {
                int p = charset.IndexOf(c);
                sum += widths[p < 0 ? widths.Length - 1 : p];
            }
            return currsize * sum / 1000;
        }

        /// <summary>
        /// Text as it is shown: with markup parsing on, numeric character references (&amp;#945;) become
        /// characters; runs between the maths markers become Greek letters of the symbol font.
        /// </summary>
        string Clean(string txt)
        {
            txt = txt ?? "";
            if (_parseHTML && txt.IndexOf("&#") >= 0)
                txt = Regex.Replace(txt, "&#(x[0-9a-fA-F]{1,5}|[0-9]{2,6});", m =>
                {
                    string v = m.Groups[1].Value;
                    int code = v[0] == 'x' ? Convert.ToInt32(v.Substring(1), 16) : int.Parse(v);
                    return code > 0 && code < 0xFFFF ? ((char)code).ToString() : "?";
                });
            if (txt.IndexOf('\u237A') >= 0)
                txt = Regex.Replace(txt, "\u237A([^\u2375]*)\u2375?", m => new string(Array.ConvertAll(m.Groups[1].Value.ToCharArray(),
                    c => SymbolLatin.IndexOf(c) < 0 ? c : SymbolGreek[SymbolLatin.IndexOf(c)])));
            return txt;
        }

        const string SymbolLatin = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        const string SymbolGreek = "ΑΒΧΔΕΦΓΗΙϑΚΛΜΝΟΠΘΡΣΤΥςΩΞΨΖαβχδεφγηιϕκλμνοπθρστυϖωξψζ";

        /// <summary>
        /// Writes a text at the user-space point xy: align 0, 0.5 and 1 anchor its start, middle and end (other
        /// values shift it by that part of its width), angle turns it counter-clockwise in degrees, flags draw
        /// a background box (1), underline (4) and strike-through (8).
        /// </summary>
        void Text(string txt, double[] xy, double align, double angle, int flags, double fs, Hot h)
        {
            txt = Clean(txt);
            if (txt.Trim().Length == 0 && (flags & 1) == 0)
                return;
            double width = measure(txt), rad = angle * Math.PI / 180;
            double[] dir = { Math.Cos(rad), Math.Sin(rad) };
            string anchor = "";
            double[] at = xy;
            if (align == 0.5)
                anchor = " text-anchor=\"middle\"";
            else if (align == 1)
                anchor = " text-anchor=\"end\"";
            else if (align != 0)
                at = new double[] { xy[0] - align * width * dir[0], xy[1] - align * width * dir[1] };
            if ((flags & 1) != 0)
            {
                // The box runs 0.2 of the size beyond the text on each side and below the baseline.
                double b = fs > 0 ? fs : currsize;
                double[] o = { xy[0] - align * width * dir[0], xy[1] - align * width * dir[1] };
                double[][] q = new double[][] { new[] { -0.2 * b, -0.2 * b }, new[] { width + 0.2 * b, -0.2 * b }, new[] { width + 0.2 * b, 0.9 * b }, new[] { -0.2 * b, 0.9 * b } };
                string d = "M";
                foreach (double[] u in q)
                    d += (d.Length > 1 ? " " : "") + P(o[0] + u[0] * dir[0] - u[1] * dir[1], o[1] + u[0] * dir[1] + u[1] * dir[0]);
                Put("path", " d=\"" + d + "Z\"" + Paint("fill", CBCOL), "", null);
            }
            double[] p = Pt(at[0], at[1]);
            string a = " x=\"" + F(p[0]) + "\" y=\"" + F(p[1]) + '"' + anchor + currfont + " font-size=\"" + F(currsize * Scl()) + '"' + Paint("fill", CFCOL);
            if ((flags & 4) != 0 || (flags & 8) != 0)
                a += " text-decoration=\"" + ((flags & 4) != 0 ? "underline" : "") + ((flags & 12) == 12 ? " " : "") + ((flags & 8) != 0 ? "line-through" : "") + '"';
            double turn = angle + Angle();
            if (Math.Abs(turn) > 0.001)
                a += " transform=\"rotate(" + F(-turn) + ' ' + F(p[0]) + ' ' + F(p[1]) + ")\"";
            if (txt.StartsWith(" ") || txt.EndsWith(" ") || txt.Contains("  "))
                a += " xml:space=\"preserve\"";
            Put("text", a + Effects(), Esc(txt), h);
        }

        /// <summary>Texts at their points with one alignment; a pending multibox gives each text its own hotspot.</summary>
        void ptxt(string[] txt, double[,] xym, double align, int flags, double fs)
        {
            for (int i = 0; i < txt.Length && i < SharpArrays.Rows(xym); i++)
                Text(txt[i], new double[] { xym[i, 0], xym[i, 1] }, align, 0, flags, fs, TextHot(i));
            loc_pending = new Hot[] { };
        }

        /// <summary>A text at the current point, which then moves on past the part of the text after the anchor.</summary>
        void pshow(string txt, double align, int flags, double fs)
        {
            Text(txt, CPT, align, 0, flags, fs, TextHot(0));
            loc_pending = new Hot[] { };
            CPT = new double[] { CPT[0] + measure(txt) * (1 - align), CPT[1] };
        }

        /// <summary>A text reading upwards from the current point.</summary>
        void vshow(string txt, double align, int flags, double fs)
        {
            Text(txt, CPT, align, 90, flags, fs, TextHot(0));
            loc_pending = new Hot[] { };
        }

        /// <summary>
        /// A text turned by rtn radians about the current point, aligned by ha along it; va moves the baseline
        /// down across it so that the point is at the middle (1), cap height (2), bottom (3) or top (4).
        /// </summary>
        void show3D(string txt, int va, double ha, double rtn, double fs)
        {
            double drop = (new double[] { 0, 0.33, 0.7, -0.2, 1 })[va >= 0 && va <= 4 ? va : 0] * currsize;
            double[] at = { CPT[0] + drop * Math.Sin(rtn), CPT[1] - drop * Math.Cos(rtn) };
            Text(txt, at, ha, rtn * 180 / Math.PI, 0, fs, TextHot(0));
            loc_pending = new Hot[] { };
        }

        void show(string txt) { pshow(txt, 0, 0, currsize); }

        /// <summary>Plain text centred on (cshow) or ending at (rshow) the current point.</summary>
        void cshow(string txt) { pshow(txt, 0.5, 0, currsize); }

        void rshow(string txt) { pshow(txt, 1, 0, currsize); }

        // ------------------------------------------------------------------ state

        SvgMode _mode;
        double _margin, yoff, currsize, _htmwidth, CWIDTH;
        int clips, currfid, CFILL, CMARK, CSTYLE;
        bool _parseHTML, loc_record, CCRISP, CROUND;
        StringBuilder SVG, DEFS;
        Dictionary<string, string> defids;
        HashSet<string> usedids;
        List<double[]> pagesizes;
        Stack GSTATE;
        double[,] CTM;
        double[] CPT, SHADOW, bbx, pg;
        string PATH, currfont, title, _include, _backend, loc_key;
        Color CFCOL, CBCOL, CSCOL;
        int[] CEFFECT, loc_inx;
        object[] currmarker;
        Hot[] loc_pending;
        int[] _fid, _fminx, _fontstyle, _mfids, _dashid, _markid, _nibid, _tileid, _bkmkpg;
        int[][] _metrics, _hintrc, _hrefrc, _tiprc, _jsrc;
        string[] _fontname, _markdef, _nibdef, _tileurl, _bkmk, _hintkey, _hrefkey, _tipkey, _jskey;
        string[][] _hint, _href, _tip, _jsprp, _jsval;
        double[][] _dashdef;
        Image[] _markimage;
        Brush[] _tilebrush;
    }
}
