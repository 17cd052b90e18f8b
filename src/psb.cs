using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace Garvirel
{
    /// <summary>
    /// The drawing buffer: records drawing instructions, and View() hands them to the back ends as a page.
    /// Each instruction is stored as the opcode string, its slot count n (opcode and count included) and
    /// its arguments, boxed with exactly the types the back ends cast to. A buffer made with an area is a
    /// document (pages, header tables, hotspot tables); one made without is a fragment that is later
    /// chained into a document.
    /// </summary>
    internal class psb
    {
        /// <summary>Slots in front of the instruction stream: page count, page ends and 42 header tables.</summary>
        const int HeaderLength = 44;

        ArrayList buf = new ArrayList();        // the instructions
        List<int> ends = new List<int>();       // buf index just past the showpage of each closed page
        int pageStart = -1;                     // buf index of the open page's initpage, -1 when no page is open
        int depth;                              // gsave count not yet restored
        string series = "";                     // key of the current hotspot series
        List<KeyValuePair<string, int[]>> retains = new List<KeyValuePair<string, int[]>>();
        double[] bbx = { 0, 0, 432, 324 };
        string title = "(untitled)";
        string include = "";
        string backend = "";
        HotTable hintTable = new HotTable(), hrefTable = new HotTable(), tipTable = new HotTable(), jsTable = new HotTable();
        Stack<psb> marks = new Stack<psb>();

        /// <summary>A fragment: instructions only, to be chained into a document buffer.</summary>
        public psb() { }

        /// <summary>A document buffer for a page of the given area {0,0,width,height}; no page is open yet.</summary>
        public psb(double[] area)
        {
            bbx = (double[])area.Clone();
        }

        // ------------------------------------------------------------------ instruction recording

        /// <summary>Appends one instruction: the opcode, its slot count, then the boxed arguments.</summary>
        void Emit(string op, params object[] args)
        {
            buf.Add(op);
            buf.Add(args.Length + 2);
            buf.AddRange(args);
        }

        static double[] Copy(double[] a) { return a == null ? new double[0] : (double[])a.Clone(); }
        static double[,] Copy(double[,] a) { return a == null ? new double[0, 0] : (double[,])a.Clone(); }
        static int[] Copy(int[] a) { return a == null ? new int[0] : (int[])a.Clone(); }
        static string[] Copy(string[] a) { return a == null ? new string[0] : (string[])a.Clone(); }

        /// <summary>The hotspot type the back ends act on for a text target (they tag the next text for type 2).</summary>
        static int ObjectType(int objtype) { return objtype == (int)HotspotType.ScriptTarget ? 2 : objtype; }

        /// <summary>Adds a comment.</summary>
        public void note(string comment) { Emit("%%", comment ?? ""); }
        /// <summary>Saves the graphics state.</summary>
        public void gsave() { Emit("gsave"); depth++; }
        /// <summary>Restores the graphics state saved by the matching gsave.</summary>
        public void grestore() { Emit("grestore"); depth--; }
        /// <summary>Starts a new path.</summary>
        public void newpath() { Emit("newpath"); }
        /// <summary>Closes the current path.</summary>
        public void closepath() { Emit("closepath"); }
        /// <summary>Strokes the current path with the pen colour, width and style.</summary>
        public void stroke() { Emit("stroke"); }
        /// <summary>Fills the current path with the fill colour and pattern.</summary>
        public void shade() { Emit("shade"); }
        /// <summary>Moves the current point to {x,y}.</summary>
        public void M(double[] xy) { Emit("M", Copy(xy)); }
        /// <summary>Adds a line to {x,y} to the current path.</summary>
        public void L(double[] xy) { Emit("L", Copy(xy)); }
        /// <summary>Moves the current point by {dx,dy}.</summary>
        public void rM(double[] xy) { Emit("rM", Copy(xy)); }
        /// <summary>Adds a line by {dx,dy} to the current path.</summary>
        public void rL(double[] xy) { Emit("rL", Copy(xy)); }
        /// <summary>Adds Bezier curves given as x,y pairs to the current path; the last pair is the new current point.</summary>
        public void curveto(double[] xys) { Emit("curveto", Copy(xys)); }
        /// <summary>Scales the coordinate system.</summary>
        public void scale(double sx, double sy) { Emit("scale", new double[] { sx, sy }); }
        /// <summary>Moves the origin by dx,dy.</summary>
        public void translate(double dx, double dy) { Emit("translate", new double[] { dx, dy }); }
        /// <summary>Moves the origin by {dx,dy}.</summary>
        public void translate(double[] xy) { Emit("translate", new double[] { xy[0], xy[1] }); }
        /// <summary>Rotates the coordinate system by the given degrees.</summary>
        public void rotate(double degrees) { Emit("rotate", degrees); }
        /// <summary>Clips later drawing to the rectangle {x1,y1,x2,y2}.</summary>
        public void cliprect(double[] xyxy) { Emit("setcliprect", Copy(xyxy)); }
        /// <summary>Ends the clipping set by cliprect.</summary>
        public void clipoff() { Emit("setclipoff"); }
        /// <summary>Sets the fill and text colour; its alpha is the opacity.</summary>
        public void setcolour(Color colour) { Emit("setcolour", colour); }
        /// <summary>Sets the pen (stroke) colour.</summary>
        public void setpencolour(Color colour) { Emit("setpencolour", colour); }
        /// <summary>Sets the background colour and pattern.</summary>
        public void setbackground(int pat, Color clr) { Emit("setbackground", pat, clr); }
        /// <summary>Sets the fill pattern (0 none, 15 solid, custom ids from DefineTile).</summary>
        public void setpattern(int patn) { Emit("setpattern", patn); }
        /// <summary>Sets the line style (0 none, 1 solid ... 6 invisible, custom ids from DefineDash).</summary>
        public void setlinestyle(int style) { Emit("setlinestyle", style); }
        /// <summary>Sets the line width in points.</summary>
        public void setlinewidth(double width) { Emit("setlinewidth", width); }
        /// <summary>Turns antialiasing off (true) or on.</summary>
        public void setcrisp(bool iscrisp) { Emit("setcrisp", iscrisp); }
        /// <summary>Square (true) or round line caps and joins.</summary>
        public void setsquare(bool issquare) { Emit("setsquare", issquare); }
        /// <summary>Sets the effects (ids from DefineEffect) for the following shapes.</summary>
        public void seteffect(int[] ids) { Emit("seteffect", Copy(ids)); }
        /// <summary>Sets the marker used by pM; halo draws a background ring.</summary>
        public void setmarker(int marker, bool halo) { Emit("setmarker", marker, halo); }
        /// <summary>Sets the drop-shadow offset; a negative opacity keeps the current one.</summary>
        public void setshadow(double x, double y, double opaq) { Emit("setshadow", x, y, opaq); }
        /// <summary>Sets the text colour, size and font.</summary>
        public void settext(Color clr, double fsz, int fid) { Emit("settext", clr, fsz, fid); }
        /// <summary>Turns parsing of HTML-style text markup on or off.</summary>
        public void sethtmparser(bool parse) { Emit("sethtmparser", parse); }
        /// <summary>Turns hotspot recording on or off in the back ends that support it.</summary>
        public void logseries(bool flag) { Emit("logseries", flag); }
        /// <summary>Text at the current point.</summary>
        public void show(string txt) { Emit("show", txt ?? ""); }
        /// <summary>Text centred on the current point.</summary>
        public void cshow(string txt) { Emit("cshow", txt ?? ""); }
        /// <summary>Text ending at the current point.</summary>
        public void rshow(string txt) { Emit("rshow", txt ?? ""); }
        /// <summary>Paragraph text at the current point; align 0 left, 0.5 centre, 1 right; flags 1 box, 4 underline, 8 strike.</summary>
        public void pshow(string txt, double align, int blk, double fs) { Emit("pshow", txt ?? "", align, blk, fs); }
        /// <summary>Vertical text at the current point.</summary>
        public void vshow(string txt, double align, int blk, double fs) { Emit("vshow", txt ?? "", align, blk, fs); }
        /// <summary>Text rotated by rtn radians at the current point.</summary>
        public void show3D(string txt, int va, double ha, double rtn, double fs) { Emit("show3D", txt ?? "", va, ha, rtn, fs); }
        /// <summary>One text at each x,y row of xym.</summary>
        public void ptxt(string[] txt, double[,] xym, double align, int flags, double fs) { Emit("ptxt", Copy(txt), Copy(xym), align, flags, fs); }
        /// <summary>Quadrilaterals (rows of 4 x,y pairs) filled with the current colour and pattern.</summary>
        public void pTile(double[,] mat) { Emit("pTile", Copy(mat)); }
        /// <summary>An image placed in the box {x1,y1,x2,y2}; uri is used by the web back ends, photo asks for JPEG.</summary>
        public void bitmap(Bitmap image, string file, string uri, double[] xyxy, bool photo) { Emit("bitmap", image, file ?? "", uri ?? "", Copy(xyxy), photo); }
        /// <summary>Script lines for the back ends that write a page with scripts.</summary>
        public void javaprologue(string[] lines) { Emit("javaprologue", (object)Copy(lines)); }
        /// <summary>Starts measuring HTML text.</summary>
        public void HTMClear() { Emit("HTMClear"); }
        /// <summary>Adds the width of the text to the measure.</summary>
        public void HTMWidth(string txt) { Emit("HTMWidth", txt ?? ""); }
        /// <summary>Moves left by align times the measured width.</summary>
        public void HTMAlign(double align) { Emit("HTMAlign", align); }

        /// <summary>A hotspot or anchor of the given HotspotType over bbox, keyed chartName~key.</summary>
        public void understone(string chartName, string key, int objtype, double[] bbox)
        {
            Emit("understone", chartName + "~" + key, ObjectType(objtype), Copy(bbox));
        }

        /// <summary>One hotspot per row {x1,y1,x2,y2} of bbox for the following texts, keyed chartName~key.</summary>
        public void multibox(string chartName, string key, int objtype, double[,] bbox)
        {
            Emit("multibox", chartName + "~" + key, ObjectType(objtype), Copy(bbox));
        }

        /// <summary>
        /// Starts a hotspot series: the next shapes are its items 1..shape (type 1 marker/line, 2 bar, 3 wedge).
        /// </summary>
        public void setseries(string key, int type, int shape, int lineflag, int markerflag)
        {
            series = key ?? "";
            Emit("setseries", series, type, shape, lineflag, markerflag);
        }

        /// <summary>Ends the current hotspot series.</summary>
        public void endseries()
        {
            series = "";
            Emit("endseries");
        }

        // ------------------------------------------------------------------ composite emitters

        /// <summary>Pen colour, width and style for the stroke instructions that follow.</summary>
        void PenStyle(Color colour, int lineStyle, double nib)
        {
            // The width goes first: some back ends scale the built-in dashes by the current width.
            setpencolour(colour);
            setlinewidth(nib);
            setlinestyle(lineStyle);
        }

        /// <summary>Independent line segments, one per row {x1,y1,x2,y2}, stroked at once.</summary>
        public void pT(double[,] xyxy, Color colour, int lineStyle, double nib, bool crisp)
        {
            PenStyle(colour, lineStyle, nib);
            setcrisp(crisp);
            Emit("pT", Copy(xyxy));
        }

        /// <summary>A polyline added to the current path; the caller strokes or shades it.</summary>
        public void pL(double[,] xym, Color colour, int lineStyle, double nib, int[] effects, bool crisp)
        {
            PenStyle(colour, lineStyle, nib);
            setcrisp(crisp);
            seteffect(effects);
            Emit("pL", Copy(xym));
        }

        /// <summary>
        /// Boxes, one per row {x1,y1,x2,y2}, filled with the colour and pattern and edged with the current pen
        /// at edgeNib (0 = no edge). Always recorded, as invisible boxes still carry hotspots.
        /// </summary>
        public void pB(double[,] xyxy, Color fill, int pattern, double edgeNib, int[] effects)
        {
            setcolour(fill);
            setpattern(pattern);
            setlinewidth(edgeNib);
            seteffect(effects);
            Emit("pB", Copy(xyxy));
        }

        /// <summary>Markers, one per row {scale,x,y}, outlined with solid lines of width size.</summary>
        public void pM(double[,] sxy, Color colour, int markerId, bool halo, double size, int[] effects, bool crisp)
        {
            setcolour(colour);
            setpencolour(colour);
            setmarker(markerId, halo);
            setlinewidth(size);
            setlinestyle(1);
            seteffect(effects);
            setcrisp(crisp);
            Emit("pM", Copy(sxy));
        }

        /// <summary>A stroked circle.</summary>
        public void circle(double x, double y, double r, Color colour, int lineStyle, double nib)
        {
            PenStyle(colour, lineStyle, nib);
            Emit("circle", x, y, r);
        }

        /// <summary>A pie slice from..to degrees, filled, and edged with edgeColour when edgeflag is set.</summary>
        public void wedge(double x, double y, double r, double from, double to, Color fill, int pattern, double edgeNib, bool edgeflag, Color edgeColour)
        {
            setcolour(fill);
            setpattern(pattern);
            setpencolour(edgeColour);
            setlinewidth(edgeNib);
            Emit("wedge", x, y, r, from, to, edgeflag);
        }

        /// <summary>A filled box with rounded corners of the given radius, optionally with the current shadow.</summary>
        public void Flowbox(double[] xyxy, Color edgeColour, int edgeLine, double edgeNib, double radius, Color fill, int pattern, bool shadowed)
        {
            PenStyle(edgeColour, edgeLine, edgeNib);
            setcolour(fill);
            setpattern(pattern);
            Emit("Flowbox", Copy(xyxy), radius, shadowed);
        }

        /// <summary>A stroked rectangle {x1,y1,x2,y2}.</summary>
        public void Box(double[] xyxy, Color colour, int lineStyle, double nib)
        {
            PenStyle(colour, lineStyle, nib);
            Emit("Box", Copy(xyxy));
        }

        /// <summary>Horizontal lines from x1 to x2 at each y of grid.</summary>
        public void hGrid(double[] grid, double x1, double x2, Color colour, int lineStyle, double nib)
        {
            PenStyle(colour, lineStyle, nib);
            Emit("hGrid", Copy(grid), x1, x2);
        }

        /// <summary>Vertical lines from y1 to y2 at each x of grid.</summary>
        public void vGrid(double[] grid, double y1, double y2, Color colour, int lineStyle, double nib)
        {
            PenStyle(colour, lineStyle, nib);
            Emit("vGrid", Copy(grid), y1, y2);
        }

        // ------------------------------------------------------------------ pages and buffer state

        /// <summary>
        /// Starts a page. A page that has nothing but comments since its initpage is kept as it is; otherwise
        /// the open page is closed (open gsaves restored, then showpage) and a new page begins.
        /// </summary>
        public void initpage(int type)
        {
            if (pageStart >= 0)
            {
                if (IsEmpty())
                {
                    return;
                }
                EndPage(buf, depth);
                ends.Add(buf.Count);
            }
            pageStart = buf.Count;
            Emit("initpage", type, "");
            depth = 0;
        }

        /// <summary>Restores the open gsaves and ends the page.</summary>
        static void EndPage(ArrayList list, int open)
        {
            for (int i = 0; i < open; i++)
            {
                list.Add("grestore");
                list.Add(2);
            }
            list.Add("showpage");
            list.Add(2);
        }

        /// <summary>True when an instruction other than a comment lies at or after the given index.</summary>
        bool HasInstructions(int from)
        {
            for (int i = from; i < buf.Count; i += (int)buf[i + 1])
            {
                if ((string)buf[i] != "%%")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>True if nothing but comments has been recorded since the open page's initpage.</summary>
        public bool IsEmpty()
        {
            return !HasInstructions(pageStart >= 0 ? pageStart + 4 : 0);
        }

        /// <summary>True if the buffer holds any instruction other than a comment.</summary>
        public bool HasContent()
        {
            return HasInstructions(0);
        }

        /// <summary>The number of instructions recorded.</summary>
        public int Count()
        {
            int n = 0;
            for (int i = 0; i < buf.Count; i += (int)buf[i + 1])
            {
                n++;
            }
            return n;
        }

        /// <summary>The number of gsaves not yet restored (chained fragments add their own balance).</summary>
        public int GetStackDepth()
        {
            return depth;
        }

        /// <summary>Appends a copy of another buffer's instructions, with its gsave balance, handler trims and hotspot tables.</summary>
        public void Chain(psb other)
        {
            if (other == null)
            {
                return;
            }
            buf.AddRange(other.buf.ToArray());
            depth += other.depth;
            if (other != this)
            {
                foreach (KeyValuePair<string, int[]> r in other.retains)
                {
                    Retain(r.Key, r.Value);
                }
                hintTable.Merge(other.hintTable);
                hrefTable.Merge(other.hrefTable);
                tipTable.Merge(other.tipTable);
                jsTable.Merge(other.jsTable);
            }
        }

        /// <summary>Remembers the whole buffer state, so that TrimToMarker can undo what is recorded after it.</summary>
        public void SetMarker()
        {
            psb s = (psb)MemberwiseClone();
            s.buf = (ArrayList)buf.Clone();
            s.ends = new List<int>(ends);
            s.retains = new List<KeyValuePair<string, int[]>>(retains);
            s.hintTable = hintTable.Copy();
            s.hrefTable = hrefTable.Copy();
            s.tipTable = tipTable.Copy();
            s.jsTable = jsTable.Copy();
            marks.Push(s);
        }

        /// <summary>Returns the buffer to the state of the latest SetMarker.</summary>
        public void TrimToMarker()
        {
            if (marks.Count == 0)
            {
                return;
            }
            psb s = marks.Pop();
            buf = s.buf;
            ends = s.ends;
            pageStart = s.pageStart;
            depth = s.depth;
            series = s.series;
            retains = s.retains;
            bbx = s.bbx;
            title = s.title;
            include = s.include;
            backend = s.backend;
            hintTable = s.hintTable;
            hrefTable = s.hrefTable;
            tipTable = s.tipTable;
            jsTable = s.jsTable;
        }

        /// <summary>Sets the document title.</summary>
        public void SetTitle(string title) { this.title = title ?? ""; }
        /// <summary>Adds text to the prologue that the back ends write before the drawing.</summary>
        public void Include(string text) { include += text; }
        /// <summary>Adds text to the trailer that the back ends write after the drawing.</summary>
        public void Backend(string text) { backend += text; }

        /// <summary>
        /// Sets the box {x1,y1,x2,y2} of the open page. Back ends size a page when it starts, so the instruction
        /// goes in front of the page's initpage; on the first page the document box changes too.
        /// </summary>
        public void setbbx(double[] bbox)
        {
            double[] box = Copy(bbox);
            if (pageStart >= 0)
            {
                buf.InsertRange(pageStart, new object[] { "setbbx", 3, box });
                pageStart += 3;
            }
            else
            {
                Emit("setbbx", box);
            }
            if (ends.Count == 0)
            {
                bbx = (double[])box.Clone();
            }
        }

        /// <summary>Copies instructions into the page; arrays are copied so the back ends cannot change the buffer.</summary>
        static void CopyInto(ArrayList page, ArrayList from, int start, int stop)
        {
            for (int i = start; i < stop; i++)
            {
                object o = from[i];
                page.Add(o is Array a ? a.Clone() : o);
            }
        }

        /// <summary>
        /// The page list the back ends read: page count, page end indexes (one more than the page count), 42
        /// header tables, then the instructions of all pages. The open page is closed in the copy only.
        /// </summary>
        public ArrayList View()
        {
            ArrayList page = new ArrayList(HeaderLength + buf.Count + 16);
            page.Add(0);
            page.Add(null);
            for (int i = 2; i < HeaderLength; i++)
            {
                page.Add(null);
            }
            List<int> pageEnds = new List<int> { HeaderLength };
            if (pageStart < 0)
            {
                // Nothing started a page: the whole buffer becomes one page.
                page.Add("initpage");
                page.Add(4);
                page.Add(0);
                page.Add("");
            }
            int from = 0;
            foreach (int e in ends)
            {
                CopyInto(page, buf, from, e);
                pageEnds.Add(page.Count);
                from = e;
            }
            CopyInto(page, buf, from, buf.Count);
            EndPage(page, Math.Max(0, depth));
            pageEnds.Add(page.Count);
            page[0] = pageEnds.Count - 1;
            page[1] = pageEnds.ToArray();
            Header(page);
            return page;
        }

        /// <summary>Fills the header slots 2..43 from the document state, the registries and the fonts used on the page.</summary>
        void Header(ArrayList page)
        {
            // Fonts: every font set by settext, plus the ones the back ends start with; the characters
            // drawn in each font are collected for embedding.
            SortedDictionary<int, SortedSet<char>> used = new SortedDictionary<int, SortedSet<char>>();
            foreach (int f in new[] { 1, 5, 13 })
            {
                used[f] = new SortedSet<char>();
            }
            int font = 1;
            for (int i = HeaderLength; i < page.Count; i += (int)page[i + 1])
            {
                string op = (string)page[i];
                if (op == "settext")
                {
                    font = (int)page[i + 4];
                    if (!used.ContainsKey(font))
                    {
                        used[font] = new SortedSet<char>();
                    }
                }
                else if (op == "ptxt")
                {
                    foreach (string s in (string[])page[i + 2])
                    {
                        used[font].UnionWith(s ?? "");
                    }
                }
                else if (op == "pshow" || op == "vshow" || op == "show3D" || op == "show" || op == "cshow" || op == "rshow" || op == "HTMWidth")
                {
                    used[font].UnionWith((string)page[i + 2]);
                }
            }
            int nf = used.Count;
            int[] fid = new int[nf], fminx = new int[nf], fstyle = new int[nf];
            string[] fname = new string[nf], fps = new string[nf], subset = new string[nf];
            int k = 0;
            foreach (KeyValuePair<int, SortedSet<char>> u in used)
            {
                fid[k] = u.Key;
                fminx[k] = PSB.MetricSet(u.Key);
                fname[k] = PSB.FontNameFromId(u.Key);
                fstyle[k] = (int)PSB.FontStyleFromId(u.Key);
                fps[k] = PSB.PostScriptName(u.Key);
                subset[k] = new string(new List<char>(u.Value).ToArray());
                k++;
            }

            // Hotspot tables, with the item numbers of trimmed series renumbered.
            HotTable[] hot = { hintTable.Copy(), hrefTable.Copy(), tipTable.Copy(), jsTable.Copy() };
            foreach (KeyValuePair<string, int[]> r in retains)
            {
                foreach (HotTable t in hot)
                {
                    t.Retain(r.Key, r.Value);
                }
            }

            object[] dash = Dashes.Table(), mark = Markers.Table(), nib = Effects.Table(), tile = Tiles.Table();
            object[] head =
            {
                Copy(bbx), title,
                fid, fminx, fname, fstyle, new int[nf], fps,
                dash[0], Array.ConvertAll((object[])dash[1], d => Copy((double[])d)), Array.ConvertAll((object[])dash[2], p => (Pen)p),
                mark[0], Array.ConvertAll((object[])mark[1], d => (string)d), Array.ConvertAll((object[])mark[2], p => (Image)p),
                nib[0], Array.ConvertAll((object[])nib[1], d => (string)d),
                tile[0], Array.ConvertAll((object[])tile[1], d => (string)d), Array.ConvertAll((object[])tile[2], p => (Brush)p),
                new string[0], new int[0], new bool[0], new int[0], new string[0],
                hot[0].KeyArray(), hot[0].ItemArray(), hot[0].TextArray(),
                hot[1].KeyArray(), hot[1].ItemArray(), hot[1].TextArray(),
                hot[2].KeyArray(), hot[2].ItemArray(), hot[2].TextArray(),
                hot[3].KeyArray(), hot[3].ItemArray(), hot[3].TextArray(), hot[3].ValueArray(),
                include, backend,
                new int[0], new int[0][], subset
            };
            for (int i = 0; i < head.Length; i++)
            {
                page[2 + i] = head[i];
            }
        }

        // ------------------------------------------------------------------ hotspot tables

        /// <summary>Texts shown when the pointer is over items of a series (item 0 = the whole series or object).</summary>
        public void hints(string chartName, string series, int[] items, string[] hints) { hintTable.Add(chartName + "~" + series, items, hints, hints); }
        /// <summary>Links attached to items of a series.</summary>
        public void href(string chartName, string series, int[] items, string[] hrefs) { hrefTable.Add(chartName + "~" + series, items, hrefs, hrefs); }
        /// <summary>Tooltips attached to items of a series.</summary>
        public void tips(string chartName, string series, int[] items, string[] tips) { tipTable.Add(chartName + "~" + series, items, tips, tips); }
        /// <summary>Script handlers (event name, action) attached to items of a series.</summary>
        public void javascript(string chartName, string series, int[] items, string[] eventNames, string[] actions) { jsTable.Add(chartName + "~" + series, items, eventNames, actions); }

        /// <summary>
        /// Says that the items of the current series are the original rows listed in indices (1-based), so the
        /// handlers given for those rows are renumbered and the others dropped when the page is viewed.
        /// </summary>
        public void RetainHandlers(int[] indices)
        {
            if (series.Length > 0)
            {
                Retain(series, Copy(indices));
            }
        }

        /// <summary>Records the kept rows of a series; a later list for the same series replaces the earlier one.</summary>
        void Retain(string key, int[] kept)
        {
            retains.RemoveAll(r => r.Key == key);
            retains.Add(new KeyValuePair<string, int[]>(key, kept));
        }

        /// <summary>Keyed lists of item numbers with one text (and one value, for scripts) per item.</summary>
        sealed class HotTable
        {
            List<string> keys = new List<string>();
            List<int[]> items = new List<int[]>();
            List<string[]> texts = new List<string[]>();
            List<string[]> values = new List<string[]>();

            static T[] Cycle<T>(T[] a, int n)
            {
                T[] r = new T[n];
                for (int i = 0; i < n; i++)
                {
                    r[i] = a[i % a.Length];
                }
                return r;
            }

            static T[] Concat<T>(T[] a, T[] b)
            {
                T[] r = new T[a.Length + b.Length];
                a.CopyTo(r, 0);
                b.CopyTo(r, a.Length);
                return r;
            }

            /// <summary>Adds entries; items, texts and values are repeated to the longest, and a known key is extended.</summary>
            internal void Add(string key, int[] its, string[] txt, string[] val)
            {
                if (its == null || txt == null || val == null || its.Length == 0 || txt.Length == 0 || val.Length == 0)
                {
                    return;
                }
                int n = Math.Max(its.Length, Math.Max(txt.Length, val.Length));
                its = Cycle(its, n);
                txt = Cycle(txt, n);
                val = Cycle(val, n);
                int k = keys.IndexOf(key);
                if (k < 0)
                {
                    keys.Add(key);
                    items.Add(its);
                    texts.Add(txt);
                    values.Add(val);
                }
                else
                {
                    items[k] = Concat(items[k], its);
                    texts[k] = Concat(texts[k], txt);
                    values[k] = Concat(values[k], val);
                }
            }

            internal void Merge(HotTable other)
            {
                for (int i = 0; i < other.keys.Count; i++)
                {
                    Add(other.keys[i], other.items[i], other.texts[i], other.values[i]);
                }
            }

            /// <summary>Renumbers the items of a key: row r becomes its position in kept, rows not kept are dropped, 0 stays.</summary>
            internal void Retain(string key, int[] kept)
            {
                int k = keys.IndexOf(key);
                if (k < 0)
                {
                    return;
                }
                List<int> its = new List<int>();
                List<string> txt = new List<string>(), val = new List<string>();
                for (int i = 0; i < items[k].Length; i++)
                {
                    int r = items[k][i];
                    int p = r == 0 ? 0 : Array.IndexOf(kept, r) + 1;
                    if (r == 0 || p > 0)
                    {
                        its.Add(p);
                        txt.Add(texts[k][i]);
                        val.Add(values[k][i]);
                    }
                }
                items[k] = its.ToArray();
                texts[k] = txt.ToArray();
                values[k] = val.ToArray();
            }

            internal HotTable Copy()
            {
                HotTable c = new HotTable();
                c.keys.AddRange(keys);
                c.items.AddRange(items);
                c.texts.AddRange(texts);
                c.values.AddRange(values);
                return c;
            }

            internal string[] KeyArray() { return keys.ToArray(); }
            internal int[][] ItemArray() { return items.ConvertAll(a => (int[])a.Clone()).ToArray(); }
            internal string[][] TextArray() { return texts.ConvertAll(a => (string[])a.Clone()).ToArray(); }
            internal string[][] ValueArray() { return values.ConvertAll(a => (string[])a.Clone()).ToArray(); }
        }

        // ------------------------------------------------------------------ definitions of dashes, markers, tiles and effects

        /// <summary>Numbered definitions shared by all buffers; the page lists them all.</summary>
        internal sealed class Registry
        {
            readonly int first;
            readonly List<int> ids = new List<int>();
            readonly List<object> defs = new List<object>();
            readonly List<object> objects = new List<object>();

            internal Registry(int first) { this.first = first; }

            static bool Same(object a, object b)
            {
                if (a is double[] x && b is double[] y)
                {
                    return ((IStructuralEquatable)x).Equals(y, StructuralComparisons.StructuralEqualityComparer);
                }
                return Equals(a, b);
            }

            /// <summary>Id 0 takes a new id (or that of an identical definition); another id is defined or redefined.</summary>
            internal int Define(int id, object obj, object def)
            {
                lock (ids)
                {
                    if (id == 0)
                    {
                        for (int i = 0; i < ids.Count; i++)
                        {
                            if (Same(defs[i], def) && ReferenceEquals(objects[i], obj))
                            {
                                return ids[i];
                            }
                        }
                        id = first;
                        foreach (int used in ids)
                        {
                            id = Math.Max(id, used + 1);
                        }
                    }
                    int at = ids.IndexOf(id);
                    if (at < 0)
                    {
                        ids.Add(id);
                        defs.Add(def);
                        objects.Add(obj);
                    }
                    else
                    {
                        defs[at] = def;
                        objects[at] = obj;
                    }
                    return id;
                }
            }

            internal object Def(int id) { lock (ids) { int at = ids.IndexOf(id); return at < 0 ? null : defs[at]; } }
            internal object Obj(int id) { lock (ids) { int at = ids.IndexOf(id); return at < 0 ? null : objects[at]; } }

            /// <summary>{int[] ids, object[] definitions, object[] objects}.</summary>
            internal object[] Table() { lock (ids) { return new object[] { ids.ToArray(), defs.ToArray(), objects.ToArray() }; } }
        }

        // Custom ids start above the built-in line styles, markers and fills (and above the custom flag 64).
        static readonly Registry Dashes = new Registry(65);
        static readonly Registry Markers = new Registry(65);
        static readonly Registry Tiles = new Registry(65);
        internal static readonly Registry Effects = new Registry(1);

        /// <summary>Registers a line style drawn with the pen and on/off pattern; returns its id (id 0 allocates one).</summary>
        public int DefineDash(int id, Pen pen, double[] pattern) { return Dashes.Define(id, pen, Copy(pattern)); }
        /// <summary>Registers a fill; definition such as "10+#FF8000" or an image url; returns its id (id 0 allocates one).</summary>
        public int DefineTile(int id, Brush texture, string definition) { return Tiles.Define(id, texture, definition ?? ""); }
        /// <summary>Registers a marker: "{path}", "font,size,glyph" or "url[=w h]"; returns its id (id 0 allocates one).</summary>
        public int DefineMarker(int id, Image image, string definition) { return Markers.Define(id, image, definition ?? ""); }

        /// <summary>The on/off pattern of a custom line style, empty for others.</summary>
        public double[] GetDashRepeat(int lineStyleId)
        {
            return Copy(Dashes.Def(lineStyleId) as double[]);
        }

        static double Number(string text, double otherwise)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : otherwise;
        }

        /// <summary>
        /// The outline of a built-in marker (1-7, 16-21) in marker units, as the pairs the pdf and VML
        /// back ends list them; filled is true for the solid shapes 4-7. Circles (9-15), the
        /// invisible marker (8) and any other id have no outline: null.
        /// </summary>
        internal static double[] MarkerOutline(int type, out bool filled)
        {
            string kind = "Draw";
            double[] shape = null;
            switch (type)
            {
                case 1: shape = SharpArrays.Times(0.8, new double[] { -1, 1, 1, -1, 0, 0, -1, -1, 1, 1, 0, 0, -1, 1 }); break;
                case 2: shape = new double[] { -1, 0, 1, 0, 0, 0, 0, 1, 0, -1, 0, 0, -1, 0 }; break;
                case 3: shape = SharpArrays.Times(0.8, new double[] { 0, 1, 1, 0, 0, -1, -1, 0, 0, 1 }); break;
                case 4: shape = SharpArrays.Times(0.75, new double[] { 1.5, 0, -0.5, 1.25, -0.5, -1.25, 1.5, 0 }); kind = "Fill"; break;
                case 5: shape = SharpArrays.Times(0.75, new double[] { -1.5, 0, 0.5, 1.25, 0.5, -1.25, -1.5, 0 }); kind = "Fill"; break;
                case 6: shape = new double[] { 0, 1, 1, 0, 0, -1, -1, 0, 0, 1 }; kind = "Fill"; break;
                case 7: shape = new double[] { -1, -1, 1, -1, 1, 1, -1, 1, -1, -1 }; kind = "Fill"; break;
                case 16: shape = new double[] { 0, -1.5, 0, 0 }; break;
                case 17: shape = new double[] { 0, 1.5, 0, 0 }; break;
                case 18: shape = new double[] { 1.5, 0, 0, 0 }; break;
                case 19: shape = new double[] { -1.5, 0, 0, 0 }; break;
                case 20: shape = new double[] { 0, -1, 0, 1 }; break;
                case 21: shape = new double[] { -1, 0, 1, 0 }; break;
            }
            filled = kind == "Fill";
            return shape;
        }

        /// <summary>{width, height} of a marker in points at scale 1.</summary>
        public double[] GetMarkerSize(int markerId)
        {
            if (markerId < 22)
            {
                // Built-in outlines span a quarter of their unit shape either side of the point.
                return markerId > 0 ? new double[] { 0.5, 0.5 } : new double[] { 0, 0 };
            }
            string def = (Markers.Def(markerId) as string ?? "").Trim();
            Image image = Markers.Obj(markerId) as Image;
            if (def.Length == 0 && image == null)
            {
                return new double[] { 0, 0 };
            }
            if (def.StartsWith("{"))
            {
                // A path: the extent of its x,y pairs.
                List<double> v = new List<double>();
                foreach (string s in def.Split(new[] { ' ', '{', '}', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                    {
                        v.Add(d);
                    }
                }
                double[] lo = { double.MaxValue, double.MaxValue }, hi = { double.MinValue, double.MinValue };
                for (int i = 0; i + 1 < v.Count; i += 2)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        lo[j] = Math.Min(lo[j], v[i + j]);
                        hi[j] = Math.Max(hi[j], v[i + j]);
                    }
                }
                return v.Count < 2 ? new double[] { 0, 0 } : new double[] { hi[0] - lo[0], hi[1] - lo[1] };
            }
            string[] parts = def.Split(',');
            if (parts.Length > 1 && def.IndexOf('=') < 0)
            {
                // A glyph: "font,size,glyph" (size 12 when not given).
                double size = parts.Length > 2 ? Number(parts[parts.Length - 2], 12) : 12;
                return new double[] { size, size };
            }
            // An icon: pixels (from "=w h", the image, or 16 by 16) at 72/96 points each.
            double[] px = { 16, 16 };
            int eq = def.IndexOf('=');
            string[] wh = eq < 0 ? new string[0] : def.Substring(eq + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (wh.Length > 0)
            {
                px[0] = Number(wh[0], 16);
                px[1] = wh.Length > 1 ? Number(wh[1], px[0]) : px[0];
            }
            else if (image != null)
            {
                px = new double[] { image.Width, image.Height };
            }
            return SharpArrays.Times(px, 0.75);
        }

        // ------------------------------------------------------------------ fonts and text measures

        /// <summary>The id of a font by name and style 0..3 (see PSB.ResolveFont).</summary>
        public int ResolveFont(string fontName, int styleId) { return PSB.ResolveFont(fontName, styleId); }
        /// <summary>The family name of a font id.</summary>
        public string FontNameFromId(int fontId) { return PSB.FontNameFromId(fontId); }
        /// <summary>The style (regular, bold, italic, bold italic) of a font id.</summary>
        public FontStyle FontStyleFromId(int fontId) { return PSB.FontStyleFromId(fontId); }

        /// <summary>The 224 characters of Windows codes 32..255, in code order.</summary>
        static readonly string Charset = MakeCharset();

        static string MakeCharset()
        {
            const string c1 = "\u20AC\u0081\u201A\u0192\u201E\u2026\u2020\u2021\u02C6\u2030\u0160\u2039\u0152\u008D\u017D\u008F"
                            + "\u0090\u2018\u2019\u201C\u201D\u2022\u2013\u2014\u02DC\u2122\u0161\u203A\u0153\u009D\u017E\u0178";
            StringBuilder s = new StringBuilder(224);
            for (int code = 32; code < 256; code++)
            {
                s.Append(code >= 128 && code < 160 ? c1[code - 128] : (char)code);
            }
            return s.ToString();
        }

        /// <summary>The 224 characters that the width tables cover: Unicode of Windows codes 32..255.</summary>
        public static string GetCharset() { return Charset; }

        /// <summary>The Windows code of each character of GetCharset().</summary>
        public static int[] GetWinpos()
        {
            return SharpArrays.Plus(31, SharpArrays.Range(224));
        }

        /// <summary>
        /// Widths in 1/1000 em of the 224 characters of GetCharset() for a built-in metric set (the standard font
        /// ids 1..14), followed by the width used for any other character.
        /// </summary>
        public static int[] GetMetrics(int fontId)
        {
            int[] w;
            int other = 1000;
            switch (fontId < 1 || fontId > 14 ? 5 : fontId)
            {
                case 1: w = WTimes; break;
                case 2: w = WTimesBold; break;
                case 3: w = WTimesItalic; break;
                case 4: w = WTimesBoldItalic; break;
                case 5: w = WArial; break;
                case 6: w = WArialBold; break;
                case 7: w = WArialItalic; break;
                case 8: w = WArialBoldItalic; break;
                case 13:
                case 14: w = WSymbol; break;
                default: w = SharpArrays.Reshape(224, 600); other = 600; break;
            }
            return SharpArrays.Join(w, other);
        }

        /// <summary>The width in points of a text in a font at a size.</summary>
        public double Measure(string text, int fontId, double fontSize)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            int[] w = GetMetrics(PSB.MetricSet(fontId));
            double sum = 0;
            foreach (char c in text)
            {
                int p = Charset.IndexOf(c);
                sum += w[p < 0 ? 224 : p];
            }
            return fontSize * sum / 1000;
        }

        /// <summary>
        /// Breaks lines (and the line feeds in them) at blanks and soft hyphens so that each fits the width where
        /// possible. Soft hyphens are removed, and a line broken at one ends in "-". A word that cannot be broken
        /// is left on its own line.
        /// </summary>
        public string[] Rewrap(string[] lines, double width, int fontId, char softHyphen, double fontSize)
        {
            List<string> result = new List<string>();
            foreach (string line in lines ?? new string[0])
            {
                foreach (string text in (line ?? "").Replace("\r\n", "\n").Split('\n'))
                {
                    string current = null;
                    foreach (string word in text.Split(' '))
                    {
                        string[] syl = word.Split(softHyphen);
                        int s = 0;
                        while (s < syl.Length)
                        {
                            string lead = current == null ? "" : current + " ";
                            string rest = string.Join("", syl, s, syl.Length - s);
                            if (Measure(lead + rest, fontId, fontSize) <= width)
                            {
                                current = lead + rest;
                                break;
                            }
                            // The most syllables that fit, with a hyphen.
                            int t = syl.Length - 1;
                            while (t > s && Measure(lead + string.Join("", syl, s, t - s) + "-", fontId, fontSize) > width)
                            {
                                t--;
                            }
                            if (t > s)
                            {
                                result.Add(lead + string.Join("", syl, s, t - s) + "-");
                                current = null;
                                s = t;
                            }
                            else if (current != null)
                            {
                                result.Add(current);
                                current = null;
                            }
                            else if (s + 1 < syl.Length)
                            {
                                result.Add(syl[s] + "-");
                                s++;
                            }
                            else
                            {
                                current = syl[s];
                                s++;
                            }
                        }
                    }
                    result.Add(current ?? "");
                }
            }
            return result.ToArray();
        }

        // Advance widths in 1/1000 em of the characters of GetCharset(), read from the hmtx tables of the
        // Liberation Serif and Sans fonts (metric-compatible with Times and Arial); the Symbol and ZapfDingbats
        // set comes from DejaVu Sans. Characters without a glyph take the width of the font's missing glyph.
        // Courier is 600 throughout.
        static readonly int[] WTimes = {
            250,333,408,500,500,833,778,180,333,333,500,564,250,333,250,278,500,500,500,500,500,500,500,500,500,500,278,278,
            564,564,564,444,921,722,667,667,722,611,556,722,722,333,389,722,611,889,722,722,556,722,667,556,611,722,722,944,
            722,722,611,333,278,333,469,500,333,444,500,444,500,444,333,500,500,278,278,500,278,778,500,500,500,500,333,389,
            278,500,500,722,500,500,444,480,200,480,541,365,500,365,333,500,444,1000,500,500,333,1000,556,333,889,365,611,365,
            365,333,333,444,444,350,500,1000,333,980,389,333,722,365,444,722,250,333,500,500,500,500,200,500,333,760,276,500,
            564,333,760,500,400,549,300,300,333,576,453,250,333,300,310,500,750,750,750,444,722,722,722,722,722,722,889,667,
            611,611,611,611,333,333,333,333,722,722,722,722,722,722,722,564,722,722,722,722,722,722,556,500,444,444,444,444,
            444,444,667,444,444,444,444,444,278,278,278,278,500,500,500,500,500,500,500,549,500,500,500,500,500,500,500,500 };
        static readonly int[] WTimesBold = {
            250,333,555,500,500,1000,833,278,333,333,500,570,250,333,250,278,500,500,500,500,500,500,500,500,500,500,333,333,
            570,570,570,500,930,722,667,722,722,667,611,778,778,389,500,778,667,944,722,778,611,778,722,556,667,722,722,1000,
            722,722,667,333,278,333,581,500,333,500,556,444,556,444,333,500,556,278,333,556,278,833,556,500,556,556,444,389,
            333,556,500,722,500,500,444,394,220,394,520,365,500,365,333,500,500,1000,500,500,333,1000,556,333,1000,365,667,365,
            365,333,333,500,500,350,500,1000,333,1000,389,333,722,365,444,722,250,333,500,500,500,500,220,500,333,747,300,500,
            570,333,747,500,400,549,300,300,333,576,540,250,333,300,330,500,750,750,750,500,722,722,722,722,722,722,1000,722,
            667,667,667,667,389,389,389,389,722,722,778,778,778,778,778,570,778,722,722,722,722,722,611,556,500,500,500,500,
            500,500,722,444,444,444,444,444,278,278,278,278,500,556,500,500,500,500,500,549,500,556,556,556,556,500,556,500 };
        static readonly int[] WTimesItalic = {
            250,333,420,500,500,833,778,214,333,333,500,675,250,333,250,278,500,500,500,500,500,500,500,500,500,500,333,333,
            675,675,675,500,920,611,611,667,722,611,611,722,722,333,444,667,556,833,667,722,611,722,611,500,556,722,611,833,
            611,556,556,389,278,389,422,500,333,500,500,444,500,444,278,500,500,278,278,444,278,722,500,500,500,500,389,389,
            278,500,444,667,444,444,389,400,275,400,541,365,500,365,333,500,556,889,500,500,333,1000,500,333,944,365,556,365,
            365,333,333,556,556,350,500,889,333,980,389,333,667,365,389,556,250,389,500,500,500,500,275,500,333,760,276,500,
            675,333,760,500,400,549,300,300,333,576,523,250,333,300,310,500,750,750,750,500,611,611,611,611,611,611,889,667,
            611,611,611,611,333,333,333,333,722,667,722,722,722,722,722,675,722,722,722,722,722,556,611,500,500,500,500,500,
            500,500,667,444,444,444,444,444,278,278,278,278,500,500,500,500,500,500,500,549,500,500,500,500,500,444,500,444 };
        static readonly int[] WTimesBoldItalic = {
            250,389,555,500,500,833,778,278,333,333,500,570,250,333,250,278,500,500,500,500,500,500,500,500,500,500,333,333,
            570,570,570,500,832,667,667,667,722,667,667,722,778,389,500,667,611,889,722,722,611,722,667,556,611,722,667,889,
            667,611,611,333,278,333,570,500,333,500,500,444,500,444,333,500,556,278,278,500,278,778,556,500,500,500,389,389,
            278,556,444,667,500,444,389,348,220,348,570,365,500,365,333,500,500,1000,500,500,333,1000,556,333,944,365,611,365,
            365,333,333,500,500,350,500,1000,333,1000,389,333,722,365,389,611,250,389,500,500,500,500,220,500,333,747,266,500,
            606,333,747,500,400,549,300,300,333,576,500,250,333,300,300,500,750,750,750,500,667,667,667,667,667,667,944,667,
            667,667,667,667,389,389,389,389,722,722,722,722,722,722,722,570,722,722,722,722,722,611,611,500,500,500,500,500,
            500,500,722,444,444,444,444,444,278,278,278,278,500,556,500,500,500,500,500,549,500,556,556,556,556,444,500,444 };
        static readonly int[] WArial = {
            278,278,355,556,556,889,667,191,333,333,389,584,278,333,278,278,556,556,556,556,556,556,556,556,556,556,278,278,
            584,584,584,556,1015,667,667,722,722,667,611,778,722,278,500,667,556,833,722,778,667,778,722,667,611,722,667,944,
            667,667,611,278,278,278,469,556,333,556,556,500,556,556,278,556,556,222,222,500,222,833,556,556,556,556,333,500,
            278,556,500,722,500,500,500,334,260,334,584,365,556,365,222,556,333,1000,556,556,333,1000,667,333,1000,365,611,365,
            365,222,222,333,333,350,556,1000,333,1000,500,333,944,365,500,667,278,333,556,556,556,556,260,556,333,737,370,556,
            584,333,737,552,400,549,333,333,333,576,537,278,333,333,365,556,834,834,834,611,667,667,667,667,667,667,1000,722,
            667,667,667,667,278,278,278,278,722,722,778,778,778,778,778,584,778,722,722,722,722,667,667,611,556,556,556,556,
            556,556,889,500,556,556,556,556,278,278,278,278,556,556,556,556,556,556,556,549,611,556,556,556,556,500,556,500 };
        static readonly int[] WArialBold = {
            278,333,474,556,556,889,722,238,333,333,389,584,278,333,278,278,556,556,556,556,556,556,556,556,556,556,333,333,
            584,584,584,611,975,722,722,722,722,667,611,778,722,278,556,722,611,833,722,778,667,778,722,667,611,722,667,944,
            667,667,611,333,278,333,584,556,333,556,611,556,611,556,333,611,611,278,278,556,278,889,611,611,611,611,389,556,
            333,611,556,778,556,556,500,389,280,389,584,365,556,365,278,556,500,1000,556,556,333,1000,667,333,1000,365,611,365,
            365,278,278,500,500,350,556,1000,333,1000,556,333,944,365,500,667,278,333,556,556,556,556,280,556,333,737,370,556,
            584,333,737,552,400,549,333,333,333,576,556,278,333,333,365,556,834,834,834,611,722,722,722,722,722,722,1000,722,
            667,667,667,667,278,278,278,278,722,722,778,778,778,778,778,584,778,722,722,722,722,667,667,611,556,556,556,556,
            556,556,889,556,556,556,556,556,278,278,278,278,611,611,611,611,611,611,611,549,611,611,611,611,611,556,611,556 };
        static readonly int[] WArialItalic = {
            278,278,355,556,556,889,667,191,333,333,389,584,278,333,278,278,556,556,556,556,556,556,556,556,556,556,278,278,
            584,584,584,556,1015,667,667,722,722,667,611,778,722,278,500,667,556,833,722,778,667,778,722,667,611,722,667,944,
            667,667,611,278,278,278,469,556,333,556,556,500,556,556,278,556,556,222,222,500,222,833,556,556,556,556,333,500,
            278,556,500,722,500,500,500,334,260,334,584,365,556,365,222,556,333,1000,556,556,333,1000,667,333,1000,365,611,365,
            365,222,222,333,333,350,556,1000,333,1000,500,333,944,365,500,667,278,333,556,556,556,556,260,556,333,737,370,556,
            584,333,737,552,400,549,333,333,333,576,537,278,333,333,365,556,834,834,834,611,667,667,667,667,667,667,1000,722,
            667,667,667,667,278,278,278,278,722,722,778,778,778,778,778,584,778,722,722,722,722,667,667,611,556,556,556,556,
            556,556,889,500,556,556,556,556,278,278,278,278,556,556,556,556,556,556,556,549,611,556,556,556,556,500,556,500 };
        static readonly int[] WArialBoldItalic = {
            278,333,474,556,556,889,722,238,333,333,389,584,278,333,278,278,556,556,556,556,556,556,556,556,556,556,333,333,
            584,584,584,611,975,722,722,722,722,667,611,778,722,278,556,722,611,833,722,778,667,778,722,667,611,722,667,944,
            667,667,611,333,278,333,584,556,333,556,611,556,611,556,333,611,611,278,278,556,278,889,611,611,611,611,389,556,
            333,611,556,778,556,556,500,389,280,389,584,365,556,365,278,556,500,1000,556,556,333,1000,667,333,1000,365,611,365,
            365,278,278,500,500,350,556,1000,333,1000,556,333,944,365,500,667,278,333,556,556,556,556,280,556,333,737,370,556,
            584,333,737,552,400,549,333,333,333,576,556,278,333,333,365,556,834,834,834,611,722,722,722,722,722,722,1000,722,
            667,667,667,667,278,278,278,278,722,722,778,778,778,778,778,584,778,722,722,722,722,667,667,611,556,556,556,556,
            556,556,889,556,556,556,556,556,278,278,278,278,611,611,611,611,611,611,611,549,611,611,611,611,611,556,611,556 };
        static readonly int[] WSymbol = {
            318,401,460,838,636,950,780,275,390,390,500,838,318,361,318,337,636,636,636,636,636,636,636,636,636,636,337,337,
            838,838,838,531,1000,684,686,698,770,632,575,775,752,295,295,656,557,863,748,787,603,787,695,635,611,732,684,989,
            685,611,685,390,337,390,838,500,500,613,635,550,635,615,352,635,634,278,278,579,278,974,634,612,635,635,411,521,
            392,634,592,818,592,592,525,636,337,636,838,600,636,600,318,352,518,1000,500,500,500,1342,635,400,1070,600,685,600,
            600,318,318,518,518,590,500,1000,500,1000,521,400,1023,600,525,611,318,401,636,636,636,636,337,500,500,1000,471,612,
            838,361,1000,500,500,838,401,401,500,636,636,318,500,401,471,612,969,969,969,531,684,684,684,684,684,684,974,698,
            632,632,632,632,295,295,295,295,775,748,787,787,787,787,787,838,787,732,732,732,732,611,605,630,613,613,613,613,
            613,613,982,550,615,615,615,615,278,278,278,278,612,634,612,612,612,612,612,838,612,634,634,634,634,592,635,592 };
    }

    /// <summary>
    /// The font registry and the effect definitions, shared by all buffers. Font ids 1-4 are Times, 5-8 Arial
    /// (Helvetica), 9-12 Courier (regular, bold, italic, bold italic), 13 Symbol and 14 ZapfDingbats; other
    /// typefaces get ids from 15 up, one per name and style.
    /// </summary>
    internal static class PSB
    {
        static readonly string[] Families = { "Times New Roman", "Arial", "Courier New", "Symbol", "ZapfDingbats" };
        static readonly string[] PostScriptNames =
        {
            "Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic",
            "Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique",
            "Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique",
            "Symbol", "ZapfDingbats"
        };
        static readonly List<string> names = new List<string>();
        static readonly List<int> styles = new List<int>();

        /// <summary>Lower case without blanks and hyphens, for comparing font names.</summary>
        static string Squeeze(string name)
        {
            return (name ?? "").ToLowerInvariant().Replace(" ", "").Replace("-", "");
        }

        /// <summary>The first id of a standard family (1 Times, 5 Arial, 9 Courier, 13 Symbol, 14 ZapfDingbats), else 0.</summary>
        static int Family(string squeezed)
        {
            switch (squeezed)
            {
                case "times": case "timesroman": case "timesnewroman": case "serif": return 1;
                case "arial": case "helvetica": case "sansserif": return 5;
                case "courier": case "couriernew": case "monospace": return 9;
                case "symbol": return 13;
                case "zapfdingbats": case "dingbats": return 14;
            }
            return 0;
        }

        /// <summary>
        /// The id of a font by name and style (0 regular, 1 bold, 2 italic, 3 bold italic). "" gives the
        /// fixed-width font; standard family and PostScript names give ids 1-14; other names are registered.
        /// </summary>
        public static int ResolveFont(string fontName, int styleId)
        {
            int style = styleId & 3;
            string key = Squeeze(fontName);
            if (key.Length == 0)
            {
                return 9 + style;
            }
            int ps = Array.FindIndex(PostScriptNames, n => Squeeze(n) == key);
            if (ps >= 0)
            {
                return ps + 1;
            }
            int family = Family(key);
            if (family > 0)
            {
                return family < 13 ? family + style : family;
            }
            string name = fontName.Trim();
            lock (names)
            {
                for (int i = 0; i < names.Count; i++)
                {
                    if (styles[i] == style && string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
                    {
                        return 15 + i;
                    }
                }
                names.Add(name);
                styles.Add(style);
                return 14 + names.Count;
            }
        }

        /// <summary>The family name of a font id (Arial for an unknown id).</summary>
        public static string FontNameFromId(int fontId)
        {
            if (fontId >= 1 && fontId <= 14)
            {
                return Families[fontId <= 12 ? (fontId - 1) / 4 : fontId - 10];
            }
            lock (names)
            {
                return fontId >= 15 && fontId - 15 < names.Count ? names[fontId - 15] : Families[1];
            }
        }

        /// <summary>The style of a font id.</summary>
        public static FontStyle FontStyleFromId(int fontId)
        {
            if (fontId >= 1 && fontId <= 12)
            {
                return (FontStyle)((fontId - 1) % 4);
            }
            lock (names)
            {
                return fontId >= 15 && fontId - 15 < names.Count ? (FontStyle)styles[fontId - 15] : FontStyle.Regular;
            }
        }

        /// <summary>
        /// The built-in width table (psb.GetMetrics) for a font id: its own for ids 1-14, otherwise Courier for
        /// fixed-width names, Times for serif names and Arial for the rest, in the font's style.
        /// </summary>
        internal static int MetricSet(int fontId)
        {
            if (fontId >= 1 && fontId <= 14)
            {
                return fontId;
            }
            string key = Squeeze(FontNameFromId(fontId));
            int family = key.Contains("mono") || key.Contains("courier") ? 9
                       : key.Contains("times") || (key.Contains("serif") && !key.Contains("sans")) ? 1 : 5;
            return family + (int)FontStyleFromId(fontId);
        }

        /// <summary>The PostScript name of a font id (for other typefaces, the name without blanks and its style).</summary>
        internal static string PostScriptName(int fontId)
        {
            if (fontId >= 1 && fontId <= 14)
            {
                return PostScriptNames[fontId - 1];
            }
            string[] suffix = { "", ",Bold", ",Italic", ",BoldItalic" };
            return FontNameFromId(fontId).Replace(" ", "") + suffix[(int)FontStyleFromId(fontId) & 3];
        }

        /// <summary>Registers an effect definition (an attribute "name=value" or an element "&lt;...&gt;"); returns its id (id 0 allocates one).</summary>
        public static int DefineEffect(int id, string effect)
        {
            return psb.Effects.Define(id, null, effect ?? "");
        }
    }
}
