using System;
using System.Collections;
using System.Drawing;

namespace Garvirel
{
    /// <summary>
    /// The drawing buffer: records drawing instructions, and View() hands them to the back ends as a page.
    /// </summary>
    internal class psb
    {
        public psb() { }
        public psb(double[] area) { }
        public void note(string comment) { throw new NotImplementedException("issue 3"); }
        public FontStyle FontStyleFromId(int fontId) { throw new NotImplementedException("issue 3"); }
        public void Chain(psb other) { throw new NotImplementedException("issue 3"); }
        public string FontNameFromId(int fontId) { throw new NotImplementedException("issue 3"); }
        public void settext(Color clr, double fsz, int fid) { throw new NotImplementedException("issue 3"); }
        public void pT(double[,] xyxy, Color colour, int lineStyle, double nib, bool crisp) { throw new NotImplementedException("issue 3"); }
        public void ptxt(string[] txt, double[,] xym, double align, int flags, double fs) { throw new NotImplementedException("issue 3"); }
        public void pL(double[,] xym, Color colour, int lineStyle, double nib, int[] effects, bool crisp) { throw new NotImplementedException("issue 3"); }
        public void stroke() { throw new NotImplementedException("issue 3"); }
        public void M(double[] xy) { throw new NotImplementedException("issue 3"); }
        public void pB(double[,] xyxy, Color fill, int pattern, double edgeNib, int[] effects) { throw new NotImplementedException("issue 3"); }
        public void setcolour(Color colour) { throw new NotImplementedException("issue 3"); }
        public void SetMarker() { throw new NotImplementedException("issue 3"); }
        public void TrimToMarker() { throw new NotImplementedException("issue 3"); }
        public void understone(string chartName, string key, int objtype, double[] bbox) { throw new NotImplementedException("issue 3"); }
        public void setpattern(int patn) { throw new NotImplementedException("issue 3"); }
        public void setsquare(bool issquare) { throw new NotImplementedException("issue 3"); }
        public void setlinestyle(int style) { throw new NotImplementedException("issue 3"); }
        public void pM(double[,] sxy, Color colour, int markerId, bool halo, double size, int[] effects, bool crisp) { throw new NotImplementedException("issue 3"); }
        public void setlinewidth(double width) { throw new NotImplementedException("issue 3"); }
        public int ResolveFont(string fontName, int styleId) { throw new NotImplementedException("issue 3"); }
        public void shade() { throw new NotImplementedException("issue 3"); }
        public void show3D(string txt, int va, double ha, double rtn, double fs) { throw new NotImplementedException("issue 3"); }
        public void newpath() { throw new NotImplementedException("issue 3"); }
        public void closepath() { throw new NotImplementedException("issue 3"); }
        public void setpencolour(Color colour) { throw new NotImplementedException("issue 3"); }
        public void tips(string chartName, string series, int[] items, string[] tips) { throw new NotImplementedException("issue 3"); }
        public void hints(string chartName, string series, int[] items, string[] hints) { throw new NotImplementedException("issue 3"); }
        public void href(string chartName, string series, int[] items, string[] hrefs) { throw new NotImplementedException("issue 3"); }
        public void javascript(string chartName, string series, int[] items, string[] eventNames, string[] actions) { throw new NotImplementedException("issue 3"); }
        public void setcrisp(bool iscrisp) { throw new NotImplementedException("issue 3"); }
        public void circle(double x, double y, double r, Color colour, int lineStyle, double nib) { throw new NotImplementedException("issue 3"); }
        public void L(double[] xy) { throw new NotImplementedException("issue 3"); }
        public void grestore() { throw new NotImplementedException("issue 3"); }
        public void pTile(double[,] mat) { throw new NotImplementedException("issue 3"); }
        public void setbackground(int pat, Color clr) { throw new NotImplementedException("issue 3"); }
        public void Flowbox(double[] xyxy, Color edgeColour, int edgeLine, double edgeNib, double radius, Color fill, int pattern, bool shadowed) { throw new NotImplementedException("issue 3"); }
        public void gsave() { throw new NotImplementedException("issue 3"); }
        public void cliprect(double[] xyxy) { throw new NotImplementedException("issue 3"); }
        public void clipoff() { throw new NotImplementedException("issue 3"); }
        public void pshow(string txt, double align, int blk, double fs) { throw new NotImplementedException("issue 3"); }
        public double[] GetMarkerSize(int markerId) { throw new NotImplementedException("issue 3"); }
        public void vshow(string txt, double align, int blk, double fs) { throw new NotImplementedException("issue 3"); }
        public void wedge(double x, double y, double r, double from, double to, Color fill, int pattern, double edgeNib, bool edgeflag, Color edgeColour) { throw new NotImplementedException("issue 3"); }
        public void setshadow(double x, double y, double opaq) { throw new NotImplementedException("issue 3"); }
        public void initpage(int type) { throw new NotImplementedException("issue 3"); }
        public static string GetCharset() { throw new NotImplementedException("issue 3"); }
        public static int[] GetMetrics(int fontId) { throw new NotImplementedException("issue 3"); }
        public void hGrid(double[] grid, double x1, double x2, Color colour, int lineStyle, double nib) { throw new NotImplementedException("issue 3"); }
        public void vGrid(double[] grid, double y1, double y2, Color colour, int lineStyle, double nib) { throw new NotImplementedException("issue 3"); }
        public void translate(double dx, double dy) { throw new NotImplementedException("issue 3"); }
        public void scale(double sx, double sy) { throw new NotImplementedException("issue 3"); }
        public void SetTitle(string title) { throw new NotImplementedException("issue 3"); }
        public int GetStackDepth() { throw new NotImplementedException("issue 3"); }
        public void seteffect(int[] ids) { throw new NotImplementedException("issue 3"); }
        public void translate(double[] xy) { throw new NotImplementedException("issue 3"); }
        public double Measure(string text, int fontId, double fontSize) { throw new NotImplementedException("issue 3"); }
        public string[] Rewrap(string[] lines, double width, int fontId, char softHyphen, double fontSize) { throw new NotImplementedException("issue 3"); }
        public double[] GetDashRepeat(int lineStyleId) { throw new NotImplementedException("issue 3"); }
        public static int[] GetWinpos() { throw new NotImplementedException("issue 3"); }
        public int DefineTile(int id, Brush texture, string definition) { throw new NotImplementedException("issue 3"); }
        public void multibox(string chartName, string key, int objtype, double[,] bbox) { throw new NotImplementedException("issue 3"); }
        public void endseries() { throw new NotImplementedException("issue 3"); }
        public void setbbx(double[] bbox) { throw new NotImplementedException("issue 3"); }
        public void Backend(string text) { throw new NotImplementedException("issue 3"); }
        public void Include(string text) { throw new NotImplementedException("issue 3"); }
        public void Box(double[] xyxy, Color colour, int lineStyle, double nib) { throw new NotImplementedException("issue 3"); }
        public bool IsEmpty() { throw new NotImplementedException("issue 3"); }
        public void RetainHandlers(int[] indices) { throw new NotImplementedException("issue 3"); }
        public bool HasContent() { throw new NotImplementedException("issue 3"); }
        public int DefineDash(int id, Pen pen, double[] pattern) { throw new NotImplementedException("issue 3"); }
        public int DefineMarker(int id, Image image, string definition) { throw new NotImplementedException("issue 3"); }
        public ArrayList View() { throw new NotImplementedException("issue 3"); }
        public int Count() { throw new NotImplementedException("issue 3"); }
        public void setseries(string key, int type, int shape, int lineflag, int markerflag) { throw new NotImplementedException("issue 3"); }
    }

    /// <summary>
    /// The font and effect look-ups that the Set* files call unqualified.
    /// </summary>
    internal static class PSB
    {
        public static string FontNameFromId(int fontId) { throw new NotImplementedException("issue 3"); }
        public static FontStyle FontStyleFromId(int fontId) { throw new NotImplementedException("issue 3"); }
        public static int ResolveFont(string fontName, int styleId) { throw new NotImplementedException("issue 3"); }
        public static int DefineEffect(int id, string effect) { throw new NotImplementedException("issue 3"); }
    }
}
