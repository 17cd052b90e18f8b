using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Garvirel
{
    /// <summary>
    /// The hotspots of the first page of a chart, for finding what lies under a point: each bar,
    /// marker, wedge and line of a series, and each object (heading, labels, key ...), that has a
    /// hint, tip, link or script attached. Coordinates are map units (points when made at 72 dpi,
    /// pixels at other resolutions) from the bottom left corner of the page, y up. The map is made
    /// by walking the page's instructions with the current transform, as the back ends draw them:
    /// setseries gives the item numbers of the shapes that follow (as the SVG back end numbers
    /// them), understone and multibox of type 2 the boxes of objects, and the header tables the
    /// texts by key "chart~series" and item (0 = the whole series or object).
    /// </summary>
    public class PageMap
    {
        /// <summary>Slots in front of the instruction stream: page count, page ends and 42 header tables.</summary>
        const int HeaderLength = 44;
        /// <summary>How far, in points, a point may be from a line and still be on it.</summary>
        const double LineReach = 3;
        /// <summary>Radius in points of a marker at scale 1 (built-in markers reach about this far) and the least radius that is hit.</summary>
        const double MarkerRadius = 3.6, LeastRadius = 3;

        /// <summary>A hotspot: what it belongs to, its outline in map units and what it carries.</summary>
        class Spot
        {
            internal HotspotInfo Info;
            /// <summary>'r' box x1,y1,x2,y2; 'c' circle x,y,r; 'p' polygon x,y,...; 'l' polyline x,y,... hit within Reach.</summary>
            internal char Shape;
            internal double[] At;
            internal double Reach;
            internal string Hint = "", Tip = "", Href = "", Target = "", Script = "";
        }

        /// <summary>The plot region of a chart (a polygon in map units) and what turns a point in it into data values.</summary>
        class Tracker
        {
            internal double[] Region;
            internal double[] Ctm = { 1, 0, 0, 1, 0, 0 };
            internal double[] OriginScale = { 0, 0, 1, 1 };
            internal string XFormat = "", YFormat = "";
        }

        readonly List<Spot> spots = new List<Spot>();
        readonly List<string> charts = new List<string>();
        readonly Dictionary<string, Tracker> trackers = new Dictionary<string, Tracker>();
        readonly double width, height, unit;
        string name = "";

        string[] hintkey, hrefkey, tipkey, jskey;
        int[][] hintrc, hrefrc, tiprc, jsrc;
        string[][] hint, href, tip, jsprp, jsval;

        // Walking state: transform {a,b,c,d,e,f} from drawing units to map units, saved transforms,
        // the path (lists of x,y in map units), the current point in drawing units, the series and
        // its item numbers still to be taken, and what the pen and marker are.
        double[] ctm;
        readonly Stack<double[]> saved = new Stack<double[]>();
        List<List<double>> path = new List<List<double>>();
        double[] cpt = new double[2];
        string series = "";
        int seriesType;
        bool recording;
        List<int> items = new List<int>();
        int marker = 1, lineStyle = 1;
        double lineWidth = 1.2;
        readonly Dictionary<string, int> uses = new Dictionary<string, int>();

        /// <summary>The map of the first page of page (the layout psb.View gives) at dpi dots per inch.</summary>
        internal PageMap(int dpi, ArrayList page)
        {
            unit = (dpi > 0 ? dpi : 72) / 72.0;
            double[] bbx = (double[])page[2];
            hintkey = (string[])page[26]; hintrc = (int[][])page[27]; hint = (string[][])page[28];
            hrefkey = (string[])page[29]; hrefrc = (int[][])page[30]; href = (string[][])page[31];
            tipkey = (string[])page[32]; tiprc = (int[][])page[33]; tip = (string[][])page[34];
            jskey = (string[])page[35]; jsrc = (int[][])page[36]; jsprp = (string[][])page[37]; jsval = (string[][])page[38];
            int[] ptr = (int[])page[1];
            int stop = (int)page[0] > 0 ? ptr[1] : HeaderLength;
            for (int b = ptr[0]; b < stop; b += (int)page[b + 1])
            {
                string op = (string)page[b];
                if (op == "showpage") { break; }
                object r = page[b + 1] is int n && n > 2 ? page[b + 2] : null;
                if (ctm == null && op != "setbbx" && op != "%%")
                {
                    // As in the raster back end, a setbbx in front of the page's first drawing sizes the page.
                    ctm = new double[] { unit, 0, 0, unit, -unit * bbx[0], -unit * bbx[1] };
                }
                switch (op)
                {
                    case "setbbx": if (ctm == null) { bbx = (double[])r; } break;
                    case "gsave": saved.Push((double[])ctm.Clone()); break;
                    case "grestore": if (saved.Count > 0) { ctm = saved.Pop(); } break;
                    case "translate": Translate(((double[])r)[0], ((double[])r)[1]); break;
                    case "scale": Scale(((double[])r)[0], ((double[])r)[1]); break;
                    case "rotate": Rotate((double)r); break;
                    case "setlinewidth": lineWidth = (double)r; break;
                    case "setlinestyle": lineStyle = (int)r; break;
                    case "setmarker": marker = (int)r; break;
                    case "newpath": path = new List<List<double>>(); break;
                    case "M": case "moveto": MoveTo((double[])r); break;
                    case "rM": case "rmoveto": MoveTo(new[] { cpt[0] + ((double[])r)[0], cpt[1] + ((double[])r)[1] }); break;
                    case "L": case "lineto": LineTo((double[])r); break;
                    case "rL": case "rlineto": LineTo(new[] { cpt[0] + ((double[])r)[0], cpt[1] + ((double[])r)[1] }); break;
                    case "curveto": double[] c = (double[])r; for (int i = 0; i + 1 < c.Length; i += 2) { LineTo(new[] { c[i], c[i + 1] }); } break;
                    case "closepath": if (path.Count > 0 && path[path.Count - 1].Count > 2) { path[path.Count - 1].AddRange(path[path.Count - 1].GetRange(0, 2)); } break;
                    case "pL": double[,] pl = (double[,])r; for (int i = 0; i < pl.GetLength(0); i++) { if (i == 0) { MoveTo(new[] { pl[0, 0], pl[0, 1] }); } else { LineTo(new[] { pl[i, 0], pl[i, 1] }); } } break;
                    case "stroke": Stroke(); break;
                    case "pB": Boxes((double[,])r); break;
                    case "pM": Markers((double[,])r); break;
                    case "wedge": Wedge((double)r, (double)page[b + 3], (double)page[b + 4], (double)page[b + 5], (double)page[b + 6]); break;
                    case "setseries": SetSeries((string)r, (int)page[b + 3], (int)page[b + 4], (int)page[b + 5], (int)page[b + 6]); break;
                    case "endseries": recording = false; series = ""; items = new List<int>(); break;
                    case "understone": Understone((string)r, (int)page[b + 3], (double[])page[b + 4]); break;
                    case "multibox": Multibox((string)r, (int)page[b + 3], (double[,])page[b + 4]); break;
                }
            }
            width = unit * (bbx[2] - bbx[0]);
            height = unit * (bbx[3] - bbx[1]);
            if (name.Length == 0) { name = charts.Count > 0 ? charts[0] : "chart"; }
        }

        /// <summary>Width of the page in map units.</summary>
        public double Width { get { return width; } }

        /// <summary>Height of the page in map units.</summary>
        public double Height { get { return height; } }

        /// <summary>
        /// The id (from 1) of the hotspot under the point x,y (map units from the bottom left corner,
        /// y up), or 0 if there is none. Where hotspots overlap, the one drawn last (on top) is found.
        /// </summary>
        public int FindHotspot(double x, double y)
        {
            for (int i = spots.Count - 1; i >= 0; i--)
            {
                if (Holds(spots[i], x, y)) { return i + 1; }
            }
            return 0;
        }

        /// <summary>The hint of the hotspot, or "" if there is no such hotspot or it has no hint.</summary>
        public string FindHint(int hotspotId)
        {
            return hotspotId > 0 && hotspotId <= spots.Count ? spots[hotspotId - 1].Hint : "";
        }

        /// <summary>The tip of the hotspot, or "" if there is no such hotspot or it has no tip.</summary>
        public string FindTip(int hotspotId)
        {
            return hotspotId > 0 && hotspotId <= spots.Count ? spots[hotspotId - 1].Tip : "";
        }

        /// <summary>
        /// The data values under the point x,y when it lies in the plot region of a chart that has
        /// XTrackFormat or YTrackFormat set: each value in its format, x then y, joined by ", ".
        /// "" when the point is in no such region. The values come from the chart's origin and
        /// scale (the first tick of each axis and the points per unit), so axes are taken as linear.
        /// </summary>
        public string GetTracker(double x, double y)
        {
            for (int i = charts.Count - 1; i >= 0; i--)
            {
                Tracker t;
                if (!trackers.TryGetValue(charts[i], out t) || t.Region == null || t.XFormat.Length + t.YFormat.Length == 0 || !InPolygon(t.Region, x, y))
                {
                    continue;
                }
                double[] m = t.Ctm, os = t.OriginScale;
                double det = m[0] * m[3] - m[1] * m[2];
                if (det == 0) { continue; }
                // The point in the chart's drawing units, then in data units from the first ticks.
                double lx = (m[3] * (x - m[4]) - m[2] * (y - m[5])) / det;
                double ly = (-m[1] * (x - m[4]) + m[0] * (y - m[5])) / det;
                List<string> parts = new List<string>();
                if (t.XFormat.Length > 0 && os[2] != 0) { parts.Add(SharpArrays.Format(os[0] + lx / os[2], t.XFormat)); }
                if (t.YFormat.Length > 0 && os[3] != 0) { parts.Add(SharpArrays.Format(os[1] + ly / os[3], t.YFormat)); }
                return string.Join(", ", parts.ToArray());
            }
            return "";
        }

        /// <summary>
        /// The hotspots as an HTML client-side image map named after the first chart: one area per
        /// hotspot (one per segment for lines), coordinates in pixels from the top left corner,
        /// topmost first since a browser takes the first area that holds the pointer.
        /// </summary>
        internal string ImageMap()
        {
            StringBuilder s = new StringBuilder();
            s.Append("<map name=\"").Append(Esc(name)).Append("\">\n");
            for (int i = spots.Count - 1; i >= 0; i--)
            {
                Spot p = spots[i];
                string title = p.Hint.Length > 0 && p.Tip.Length > 0 ? p.Hint + "\n" + p.Tip : p.Hint + p.Tip;
                string attrs = (p.Href.Length > 0 ? " href=\"" + Esc(p.Href) + "\"" : "") + (p.Target.Length > 0 ? " target=\"" + Esc(p.Target) + "\"" : "")
                    + (title.Length > 0 ? " title=\"" + Esc(title) + "\"" : "") + " alt=\"" + Esc(title) + "\"" + p.Script;
                foreach (string area in Areas(p)) { s.Append("<area ").Append(area).Append(attrs).Append(" />\n"); }
            }
            return s.Append("</map>\n").ToString();
        }

        /// <summary>The shape and coords attributes of the areas of a hotspot, y turned down from the top of the page.</summary>
        IEnumerable<string> Areas(Spot p)
        {
            double[] a = p.At;
            switch (p.Shape)
            {
                case 'r':
                    yield return Area("rect", a[0], height - a[3], a[2], height - a[1]);
                    break;
                case 'c':
                    yield return Area("circle", a[0], height - a[1], a[2]);
                    break;
                case 'p':
                    double[] q = (double[])a.Clone();
                    for (int i = 1; i < q.Length; i += 2) { q[i] = height - q[i]; }
                    yield return Area("poly", q);
                    break;
                default:
                    // A line is a band Reach wide either side of each segment.
                    for (int i = 0; i + 3 < a.Length; i += 2)
                    {
                        double dx = a[i + 2] - a[i], dy = a[i + 3] - a[i + 1], len = Math.Sqrt(dx * dx + dy * dy);
                        if (len == 0) { continue; }
                        double nx = -dy / len * p.Reach, ny = dx / len * p.Reach;
                        yield return Area("poly", a[i] + nx, height - a[i + 1] - ny, a[i + 2] + nx, height - a[i + 3] - ny,
                            a[i + 2] - nx, height - a[i + 3] + ny, a[i] - nx, height - a[i + 1] + ny);
                    }
                    break;
            }
        }

        static string Area(string shape, params double[] coords)
        {
            return "shape=\"" + shape + "\" coords=\"" + string.Join(",", Array.ConvertAll(coords, v => ((int)Math.Round(v)).ToString(CultureInfo.InvariantCulture))) + "\"";
        }

        static string Esc(string s)
        {
            return s.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\n", "&#10;");
        }

        // ------------------------------------------------------------------ transform and path

        void Translate(double x, double y)
        {
            ctm[4] += ctm[0] * x + ctm[2] * y;
            ctm[5] += ctm[1] * x + ctm[3] * y;
        }

        void Scale(double x, double y)
        {
            ctm[0] *= x; ctm[1] *= x; ctm[2] *= y; ctm[3] *= y;
        }

        /// <summary>Turns the drawing units counter-clockwise by degrees.</summary>
        void Rotate(double degrees)
        {
            double cos = Math.Cos(degrees * Math.PI / 180), sin = Math.Sin(degrees * Math.PI / 180);
            double[] m = ctm;
            ctm = new double[] { m[0] * cos + m[2] * sin, m[1] * cos + m[3] * sin, m[2] * cos - m[0] * sin, m[3] * cos - m[1] * sin, m[4], m[5] };
        }

        /// <summary>A point in drawing units, in map units.</summary>
        double[] Map(double x, double y)
        {
            return new double[] { ctm[0] * x + ctm[2] * y + ctm[4], ctm[1] * x + ctm[3] * y + ctm[5] };
        }

        /// <summary>How many map units one drawing unit is, on average over the two directions.</summary>
        double Size()
        {
            return Math.Sqrt(Math.Abs(ctm[0] * ctm[3] - ctm[1] * ctm[2]));
        }

        void MoveTo(double[] p)
        {
            cpt = new[] { p[0], p[1] };
            path.Add(new List<double>(Map(p[0], p[1])));
        }

        void LineTo(double[] p)
        {
            if (path.Count == 0)
            {
                MoveTo(p);
                return;
            }
            cpt = new[] { p[0], p[1] };
            path[path.Count - 1].AddRange(Map(p[0], p[1]));
        }

        // ------------------------------------------------------------------ series and objects

        /// <summary>
        /// Starts a series: lines take lineflag zeros (the whole series) before the items 1..shape of
        /// the markers, bars or wedges, as the SVG back end numbers them.
        /// </summary>
        void SetSeries(string key, int type, int shape, int lineflag, int markerflag)
        {
            recording = true;
            series = key;
            seriesType = type;
            items = new List<int>();
            switch (2 * Math.Sign(lineflag) + Math.Sign(markerflag))
            {
                case 1: case 2: for (int i = 1; i <= shape; i++) { items.Add(i); } break;
                case 3: for (int i = 0; i < lineflag; i++) { items.Add(0); } goto case 1;
                default: items.Add(0); break;
            }
            Chart(key);
        }

        /// <summary>The item number of the next shape of the series (0, the whole series, once they run out).</summary>
        int NextItem()
        {
            if (items.Count == 0) { return 0; }
            int item = items[0];
            items.RemoveAt(0);
            return item;
        }

        /// <summary>Notes the chart of a key "chart~name", in the order charts first appear.</summary>
        string Chart(string key)
        {
            int cut = key.IndexOf('~');
            string chart = cut < 0 ? key : key.Substring(0, cut);
            if (!charts.Contains(chart)) { charts.Add(chart); }
            return chart;
        }

        /// <summary>Adds item of the current series as a hotspot when any table has something for it.</summary>
        void AddItem(int item, char shape, double[] at, double reach)
        {
            Spot s = new Spot { Shape = shape, At = at, Reach = reach };
            s.Hint = Text(hintkey, hintrc, hint, series, item);
            s.Tip = Text(tipkey, tiprc, tip, series, item);
            SetHref(s, Text(hrefkey, hrefrc, href, series, item));
            int k = Array.IndexOf(jskey, series);
            for (int j = 0; k >= 0 && k < jsrc.Length && j < jsrc[k].Length && j < jsprp[k].Length && j < jsval[k].Length; j++)
            {
                if (jsrc[k][j] == 0 || jsrc[k][j] == item) { s.Script += Handler(jsprp[k][j], jsval[k][j]); }
            }
            Add(s, series, item, (HotspotType)seriesType);
        }

        void Add(Spot s, string key, int item, HotspotType type)
        {
            if (s.Hint.Length + s.Tip.Length + s.Href.Length + s.Script.Length == 0) { return; }
            s.Info = new HotspotInfo(key, item, type, s.At);
            spots.Add(s);
        }

        /// <summary>
        /// The texts of the rows of the key's entry that name item, one per line; failing that, the
        /// first row for item 0, the whole series.
        /// </summary>
        static string Text(string[] keys, int[][] rcs, string[][] texts, string key, int item)
        {
            int k = Array.IndexOf(keys, key);
            if (k < 0 || k >= rcs.Length || k >= texts.Length) { return ""; }
            string found = null, whole = null;
            for (int j = 0; j < rcs[k].Length && j < texts[k].Length; j++)
            {
                if (item != 0 && rcs[k][j] == item) { found = found == null ? texts[k][j] : found + "\n" + texts[k][j]; }
                else if (rcs[k][j] == 0 && whole == null) { whole = texts[k][j]; }
            }
            return found ?? whole ?? "";
        }

        /// <summary>Entry i (cyclically) of the key's texts, for objects, whose rows all stand for the whole object.</summary>
        static string ObjectText(string[] keys, string[][] texts, string key, int i)
        {
            int k = Array.IndexOf(keys, key);
            return k >= 0 && k < texts.Length && texts[k].Length > 0 ? texts[k][i % texts[k].Length] ?? "" : "";
        }

        /// <summary>A link: "url;frame" opens in that frame; blank links are ignored.</summary>
        static void SetHref(Spot s, string link)
        {
            if (link.Trim().Length == 0) { return; }
            int semi = link.IndexOf(';');
            s.Href = semi < 0 ? link : link.Substring(0, semi);
            s.Target = semi < 0 ? "" : link.Substring(semi + 1);
        }

        /// <summary>A script handler event="action"; with no event name the action is written out as attributes.</summary>
        static string Handler(string prop, string val)
        {
            return (prop ?? "").Length == 0 ? " " + (val ?? "").Trim() : " " + prop + "=\"" + Esc(val ?? "") + "\"";
        }

        /// <summary>
        /// Object hotspots (type 2, a box for the next text; each use of a key takes its next
        /// entry), plot regions (100), origin and scale (101) and track formats (106, 107).
        /// </summary>
        void Understone(string key, int objtype, double[] box)
        {
            string chart = Chart(key), tag = key.Substring(Math.Min(key.Length, chart.Length + 1));
            if (objtype == 2)
            {
                int n;
                uses.TryGetValue(key, out n);
                uses[key] = n + 1;
                ObjectSpot(key, n, 0, box[0], box[1], box[2], box[3]);
                return;
            }
            Tracker t;
            if (!trackers.TryGetValue(chart, out t)) { trackers[chart] = t = new Tracker(); }
            switch (objtype)
            {
                case 100: t.Region = Polygon(box[0], box[1], box[2], box[3]); break;
                case 101: t.OriginScale = (double[])box.Clone(); t.Ctm = (double[])ctm.Clone(); break;
                case 106: t.XFormat = tag.StartsWith("XTrack:") ? tag.Substring(7) : ""; break;
                case 107: t.YFormat = tag.StartsWith("YTrack:") ? tag.Substring(7) : ""; break;
            }
        }

        /// <summary>One object hotspot per row of boxes, row i taking entry i of the key's texts.</summary>
        void Multibox(string key, int objtype, double[,] boxes)
        {
            Chart(key);
            for (int i = 0; objtype == 2 && i < boxes.GetLength(0); i++)
            {
                ObjectSpot(key, i, i + 1, boxes[i, 0], boxes[i, 1], boxes[i, 2], boxes[i, 3]);
            }
        }

        void ObjectSpot(string key, int entry, int item, double x1, double y1, double x2, double y2)
        {
            double[] at = Outline(x1, y1, x2, y2, out char shape);
            Spot s = new Spot { Shape = shape, At = at };
            s.Hint = ObjectText(hintkey, hint, key, entry);
            s.Tip = ObjectText(tipkey, tip, key, entry);
            SetHref(s, ObjectText(hrefkey, href, key, entry));
            int k = Array.IndexOf(jskey, key);
            for (int j = 0; k >= 0 && k < jsprp.Length && j < jsprp[k].Length && j < jsval[k].Length; j++)
            {
                s.Script += Handler(jsprp[k][j], jsval[k][j]);
            }
            Add(s, key, item, HotspotType.ScriptTarget);
        }

        // ------------------------------------------------------------------ shapes

        /// <summary>A box in drawing units as a box in map units, or as a polygon when the drawing units are turned.</summary>
        double[] Outline(double x1, double y1, double x2, double y2, out char shape)
        {
            double[] p = Polygon(x1, y1, x2, y2);
            shape = ctm[1] == 0 && ctm[2] == 0 ? 'r' : 'p';
            return shape == 'p' ? p : new[] { Math.Min(p[0], p[4]), Math.Min(p[1], p[5]), Math.Max(p[0], p[4]), Math.Max(p[1], p[5]) };
        }

        /// <summary>The corners of a box in drawing units, in map units.</summary>
        double[] Polygon(double x1, double y1, double x2, double y2)
        {
            List<double> p = new List<double>();
            p.AddRange(Map(x1, y1)); p.AddRange(Map(x2, y1)); p.AddRange(Map(x2, y2)); p.AddRange(Map(x1, y2));
            return p.ToArray();
        }

        /// <summary>Bars: each row {x1,y1,x2,y2} takes the next item; boxes of no size are skipped.</summary>
        void Boxes(double[,] xyxy)
        {
            for (int i = 0; i < xyxy.GetLength(0); i++)
            {
                int item = NextItem();
                if (recording && xyxy[i, 0] != xyxy[i, 2] && xyxy[i, 1] != xyxy[i, 3])
                {
                    double[] at = Outline(xyxy[i, 0], xyxy[i, 1], xyxy[i, 2], xyxy[i, 3], out char shape);
                    AddItem(item, shape, at, 0);
                }
            }
        }

        /// <summary>Markers: each row {scale,x,y} takes the next item, a circle as large as the marker; a scale of 0 or less hides it.</summary>
        void Markers(double[,] sxy)
        {
            if (marker == 0) { return; }
            for (int i = 0; i < sxy.GetLength(0); i++)
            {
                int item = NextItem();
                if (recording && sxy[i, 0] > 0)
                {
                    double[] c = Map(sxy[i, 1], sxy[i, 2]);
                    AddItem(item, 'c', new[] { c[0], c[1], unit * Math.Max(LeastRadius, MarkerRadius * sxy[i, 0] * Size() / unit) }, 0);
                }
            }
        }

        /// <summary>A pie slice from..to degrees counter-clockwise from 3 o'clock, as a polygon through the centre.</summary>
        void Wedge(double x, double y, double r, double from, double to)
        {
            int item = NextItem();
            if (!recording || r <= 0) { return; }
            bool full = Math.Abs(to - from) >= 360;
            int steps = Math.Max(2, (int)Math.Ceiling(Math.Abs(to - from) / 5));
            List<double> p = new List<double>();
            if (!full) { p.AddRange(Map(x, y)); }
            for (int i = 0; i <= steps; i++)
            {
                double a = (from + (to - from) * i / steps) * Math.PI / 180;
                p.AddRange(Map(x + r * Math.Cos(a), y + r * Math.Sin(a)));
            }
            AddItem(item, 'p', p.ToArray(), 0);
        }

        /// <summary>A stroke takes the next item: each part of the path is a line, hit within a few points of it.</summary>
        void Stroke()
        {
            int item = NextItem();
            List<List<double>> parts = path;
            path = new List<List<double>>();
            if (!recording || lineStyle == 0 || lineStyle == 6) { return; }
            double reach = unit * LineReach + lineWidth * Size() / 2;
            List<string> seen = new List<string>();
            foreach (List<double> part in parts)
            {
                // A part drawn twice over the same points is one line.
                string id = string.Join(",", part);
                if (part.Count >= 4 && !seen.Contains(id))
                {
                    seen.Add(id);
                    AddItem(item, 'l', part.ToArray(), reach);
                }
            }
        }

        // ------------------------------------------------------------------ hit tests

        static bool Holds(Spot s, double x, double y)
        {
            double[] a = s.At;
            switch (s.Shape)
            {
                case 'r': return a[0] <= x && x <= a[2] && a[1] <= y && y <= a[3];
                case 'c': return (x - a[0]) * (x - a[0]) + (y - a[1]) * (y - a[1]) <= a[2] * a[2];
                case 'p': return InPolygon(a, x, y);
            }
            for (int i = 0; i + 3 < a.Length; i += 2)
            {
                if (Distance(x, y, a[i], a[i + 1], a[i + 2], a[i + 3]) <= s.Reach) { return true; }
            }
            return false;
        }

        /// <summary>Whether x,y lies inside the polygon of x,y pairs (even-odd rule).</summary>
        static bool InPolygon(double[] p, double x, double y)
        {
            bool inside = false;
            for (int i = 0, j = p.Length - 2; i + 1 < p.Length; j = i, i += 2)
            {
                if ((p[i + 1] > y) != (p[j + 1] > y) && x < p[i] + (y - p[i + 1]) * (p[j] - p[i]) / (p[j + 1] - p[i + 1]))
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>The distance from x,y to the segment x1,y1 - x2,y2.</summary>
        static double Distance(double x, double y, double x1, double y1, double x2, double y2)
        {
            double dx = x2 - x1, dy = y2 - y1, len = dx * dx + dy * dy;
            double t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - x1) * dx + (y - y1) * dy) / len));
            double px = x1 + t * dx - x, py = y1 + t * dy - y;
            return Math.Sqrt(px * px + py * py);
        }
    }
}
