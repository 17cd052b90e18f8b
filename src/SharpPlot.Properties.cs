/*
 * Supplies SharpPlot's public chart settings and a set of private helpers that turn numbers and
 * dates into label text. Every public property forwards to a Get or Set method and keeps no state
 * of its own. The label helpers work on arrays through SharpArrays. _int2labs picks a date path or
 * a numeric path from the axis and style bits. The _numto helpers first rewrite the format string
 * ('%' scaling, a leading '(' rebuilt into two sections, '~' marking characters to drop) and then
 * format each value. The xfmt wrappers split strings before passing them to xfmt, _sigfig rounds
 * to significant digits, and _transposeRows swaps the rows and columns of a rectangular string
 * table.
 */
namespace Garvirel {
    using System;

    public partial class SharpPlot {
        
        /// <summary>
        /// Writes data[a] into target at the one-based position inx[a], changing target in place.
        /// inx must not be longer than data, and each index must lie in 1..target.Length, or an
        /// IndexOutOfRangeException is thrown. For target "abc", inx {3,1} and data {'x','y'},
        /// target becomes "ybx". The value returned is the data array, so a caller that needs the
        /// amended array keeps its own target reference.
        /// </summary>
        private static char[] VectorAmend(char[] target, int[] inx, char[] data) {
            for (int a = 0; (a < inx.Length); a = (a + 1)) {
                // The minus one turns the one-based index into a zero-based one; an index of 0
                // would land on -1 and throw.
                target[(inx[a] - 1)] = data[a];
            }
            return data;
        }
        
        /// <summary>
        /// Wraps a single string in a one-element array and goes through the array overload, so a
        /// lone string is split and formatted exactly like a vector of strings.
        /// </summary>
        private string[] xfmtsplit(string fmtstr, string svec, int fontid, double fontsize, double defwid) {
            string c = fmtstr;
            string[] a = new string[] {
                    svec};
            return this.xfmtsplit(c, a, fontid, fontsize, defwid);
        }
        
        private string[] xfmtsplit(string fmtstr, string[] svec, int fontid, double fontsize, double defwid) {
            // Splitting comes before formatting, so xfmt sees the pieces splitsv yields rather
            // than the caller's strings. Reassigning the parameter does not change the caller's
            // own variable.
            svec = this.splitsv(svec);
            return this.xfmt(fmtstr, svec, fontid, fontsize, defwid);
        }
        
        /// <summary>
        /// Formats a vector of string vectors row by row. Each inner array goes through xfmt with
        /// the same format, font and width settings, and the results are joined in input order, so
        /// the output has one entry per input row.
        /// </summary>
        private string[][] xfmtvsv(string fmtstr, string[][] vsvec, int fontid, double fontsize, double defwid) {
            string[][] a;
            // An empty input returns a clone of itself rather than the same instance, and skips
            // the accumulator setup below.
            if ((vsvec.Length == 0)) {
                a = ((string[][])(vsvec.Clone()));
                return a;
            }
            int s = 0;
            string[][] c = new string[1][];
            string[][] v = c;
            int x = 0;
            int y = 0;
            string[] e = new string[1];
            e[0] = "";
            // Both the seed row and the outer array are reshaped to length zero, giving an empty
            // string[][] that the loop grows by one row per input element.
            v[x] = SharpArrays.Reshape(y, e);
            a = SharpArrays.Reshape(s, c);
            foreach (string[] b in vsvec) {
                string[][] ac = a;
                string[][] r = new string[1][];
                // Each formatted row is wrapped in a one-element string[][] so Join appends it as
                // a single row instead of merging its strings into the outer array.
                r[0] = this.xfmt(fmtstr, b, fontid, fontsize, defwid);
                a = SharpArrays.Join(ac, r);
            }
            return a;
        }
        
        /// <summary>
        /// Chooses between date labels and numeric labels for integer tick values. For axis 1, any
        /// of three style bits selects dates; for axis 2, a single bit does. Any other axis number
        /// always gets numeric labels from _numtovsv with fmtstr, and datefmt is used only on the
        /// date path.
        /// </summary>
        private string[][] _int2labs(string fmtstr, int axis, int style, string datefmt, int[] values) {
            bool a;


            switch (axis) {
                case 1:
                    a = ((has(style, 65536) || has(style, 8192)) || has(style, 16384));
                    break;
                case 2:
                    a = has(style, 256);
                    break;
                default:
                    a = false;
                    break;
            }
            string[][] c;
            if (a) {
                // On the date path the integers are promoted to doubles and passed through sdate
                // with ch_missingvalue. The results are floored back to integers, rendered by
                // cal_disp with datefmt, then split each into its own row, so both paths return
                // the same string[][] type.
                double[] n = SharpArrays.Promote(values);
                int[] b = SharpArrays.Floor(this.sdate(this.ch_missingvalue, n));
                string[] e = cal_disp(datefmt, b);
                c = this.splitEach(e);
            }
            else {
                c = this._numtovsv(fmtstr, values);
            }
            return c;
        }
        
        /// <summary>
        /// Formats each double into one string with fmtstr, after three rewrites of the format:
        /// scaling for '%', a two-part rebuild for a leading '(', and masking of '~' characters.
        /// The result holds one string per value, in order, and is empty when values is empty.
        /// </summary>
        private string[] _numtosv(string fmtstr, double[] values) {
            bool[] a;
            string g;
            string[] b;
            double h;
            object[] e;
            // A '%' anywhere in a non-empty format multiplies every value by 0.01 first, so 25
            // reaches Format as 0.25.
            if ((!SharpArrays.IsEmpty(fmtstr) 
                        && SharpArrays.MemberOf('%', fmtstr))) {
                values = SharpArrays.Times(0.01, values);
            }
            // A leading '(' rebuilds the format as Drop(1, fmtstr), then ';', then the whole
            // original, then ')'. If Drop yields the remaining text, "(0.00" becomes
            // "0.00;(0.00)". Because the '%' test runs first, it sees the unrewritten string,
            // while the '~' mask below is built on the rewritten one.
            if ((!SharpArrays.IsEmpty(fmtstr) 
                        && ('(' == SharpArrays.First(fmtstr)))) {
                e = new object[4];
                e[0] = SharpArrays.Drop(1, fmtstr);
                e[1] = ';';
                e[2] = fmtstr;
                e[3] = ')';
                fmtstr = string.Concat(e);
            }
            // The mask marks each '~' in the format. Those places are replaced by '0' before
            // formatting, and the mask is then inverted so it marks the characters to keep.
            a = SharpArrays.EQ('~', fmtstr);
            if (SharpArrays.OrReduce(a)) {
                char[] d = SharpArrays.Ravel(fmtstr);
                VectorMask(d, a, '0');
                fmtstr = SharpArrays.Format(d);
            }
            a = SharpArrays.Not(a);
            int ac = 0;
            string[] r = new string[1];
            r[0] = "";
            b = SharpArrays.Reshape(ac, r);
            // With no values the loop is skipped and the zero-length seed array is returned.
            if (!SharpArrays.IsEmpty((System.Array)values)) {
                foreach (double at in values) {
                    h = ((double)(at));
                    g = SharpArrays.Format(h, fmtstr);
                    // The keep-mask is aligned with the right end of the formatted text. Take with
                    // a negative count keeps the last g.Length mask entries, and Compress drops
                    // the characters that fall under a '~'. With format "0~00" and formatted text
                    // "1234", the mask is {1,0,1,1} and the label is "134". Text longer than the
                    // format skips this step and is kept whole.
                    if ((g.Length <= a.Length)) {
                        g = SharpArrays.Compress(SharpArrays.Take(-g.Length, a), g);
                    }
                    string[] ax = b;
                    string[] s = new string[1];
                    s[0] = g;
                    b = SharpArrays.Join(ax, s);
                }
            }
            return b;
        }
        
        /// <summary>
        /// Overwrites target in place with data wherever mask is true and leaves the other
        /// characters alone; mask must be no longer than target. Here it turns each '~' of a format
        /// into '0'. The value returned is data, not the changed array.
        /// </summary>
        private static char VectorMask(char[] target, bool[] mask, char data) {
            for (int a = 0; (a < mask.Length); a = (a + 1)) {
                if (mask[a]) {
                    target[a] = data;
                }
            }
            return data;
        }
        
        /// <summary>
        /// Integer values are promoted to doubles and then take the same path as doubles.
        /// </summary>
        private string[][] _numtovsv(string fmtstr, int[] values) {
            return this._numtovsv(fmtstr, SharpArrays.Promote(values));
        }
        
        /// <summary>
        /// Repeats the format preparation of _numtosv step for step, but passes each formatted
        /// string through split so that every value yields its own string row. A change to the '%',
        /// '(' or '~' handling in one of the two methods should be mirrored in the other.
        /// </summary>
        private string[][] _numtovsv(string fmtstr, double[] values) {
            bool[] a;
            string e;
            string[][] b;
            double g;
            object[] f;
            if ((!SharpArrays.IsEmpty(fmtstr) 
                        && SharpArrays.MemberOf('%', fmtstr))) {
                values = SharpArrays.Times(0.01, values);
            }
            if ((!SharpArrays.IsEmpty(fmtstr) 
                        && ('(' == SharpArrays.First(fmtstr)))) {
                f = new object[4];
                f[0] = SharpArrays.Drop(1, fmtstr);
                f[1] = ';';
                f[2] = fmtstr;
                f[3] = ')';
                fmtstr = string.Concat(f);
            }
            a = SharpArrays.EQ('~', fmtstr);
            if (SharpArrays.OrReduce(a)) {
                char[] af = SharpArrays.Ravel(fmtstr);
                VectorMask(af, a, '0');
                fmtstr = SharpArrays.Format(af);
            }
            a = SharpArrays.Not(a);
            // Seeds an empty string[][] (a zero-length row inside a zero-length outer array) for
            // the loop to extend.
            int ai = 0;
            string[][] ac = new string[1][];
            string[][] x = ac;
            int au = 0;
            int aw = 0;
            string[] s = new string[1];
            s[0] = "";
            x[au] = SharpArrays.Reshape(aw, s);
            b = SharpArrays.Reshape(ai, ac);
            if (!SharpArrays.IsEmpty((System.Array)values)) {
                foreach (double ad in values) {
                    g = ((double)(ad));
                    e = SharpArrays.Format(g, fmtstr);
                    // The same right-aligned '~' removal as in _numtosv, applied before the text
                    // is split.
                    if ((e.Length <= a.Length)) {
                        e = SharpArrays.Compress(SharpArrays.Take(-e.Length, a), e);
                    }
                    string[][] bd = b;
                    string[][] y = new string[1][];
                    y[0] = this.split(e);
                    b = SharpArrays.Join(bd, y);
                }
            }
            return b;
        }
        
        /// <summary>
        /// Wraps a single value in a one-element array for the vector overload, so the result is
        /// still an array of length one.
        /// </summary>
        private double[] _sigfig(int ndigits, double value) {
            int c = ndigits;
            double[] a = new double[1];
            a[0] = value;
            return this._sigfig(c, a);
        }
        
        /// <summary>
        /// Rounds every value to ndigits significant digits. Zeros are compressed out before the
        /// logarithm, because log10 of 0 is undefined. Expand with the same mask then puts the
        /// rounded values back in their original places, and the reshape gives the result
        /// nvec.Length entries.
        /// </summary>
        private double[] _sigfig(int ndigits, double[] nvec) {
            bool[] a;
            double[] c;
            double[] b = ((double[])(nvec.Clone()));
            // An empty vector is returned as a clone, skipping the logarithm altogether.
            if (SharpArrays.IsEmpty((System.Array)nvec)) {
                return b;
            }
            a = SharpArrays.NE(0, nvec);
            b = SharpArrays.Compress(a, SharpArrays.Ravel(nvec));
            // c is the rounding step: 10 to the power of floor(1 + log10|x|) minus ndigits. For
            // 1234 with ndigits 2, log10 is about 3.09, floor(4.09) is 4, and c is 10^2 = 100. For
            // 0.04567, the exponent is floor(-0.34) - 2 = -3, so c is 0.001.
            c = SharpArrays.Power(10, SharpArrays.Minus(SharpArrays.Floor(SharpArrays.Plus(1, SharpArrays.Logarithm(10, SharpArrays.Magnitude(b)))), ndigits));
            // Each value is divided by its step, rounded by adding 0.5 and flooring, then
            // multiplied back. 1234/100 = 12.34 rounds to 12, giving 1200; 0.04567 is 45.67 steps,
            // rounds to 46, giving 0.046. Flooring after adding 0.5 rounds halves upward, so -12.5
            // steps become -12 rather than -13.
            b = SharpArrays.Reshape(nvec.Length, SharpArrays.Expand(a, SharpArrays.Times(c, SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Divide(b, c))))));
            return b;
        }
        
        /// <summary>
        /// Swaps the rows and columns of a rectangular table of strings. The result has one row per
        /// input column, and entry [d][f] comes from input row f, column d. For
        /// {{"a","b","c"},{"d","e","f"}} it returns {{"a","d"},{"b","e"},{"c","f"}}.
        /// </summary>
        private string[][] _transposeRows(string[][] vvtv) {
            int a = vvtv.Length;
            // The column count comes from the first row. The conditional only avoids indexing an
            // empty outer array before the check below throws for it.
            int b = ((a == 0) ? 0 : vvtv[0].Length);
            if ((a == 0)) {
                throw new System.ArgumentException("Data must not be empty.");
            }
            // Every later row must match the first row's length, or an ArgumentException is thrown
            // before any output is built. Input whose rows are all empty passes the check and
            // gives a zero-length result.
            for (int e = 1; (e < vvtv.Length); e = (e + 1)) {
                if ((vvtv[e].Length != b)) {
                    throw new System.ArgumentException("Data must be a rectangular array of arrays.");
                }
            }
            string[][] c = new string[b][];
            for (int d = 0; (d < b); d = (d + 1)) {
                c[d] = new string[a];
                for (int f = 0; (f < a); f = (f + 1)) {
                    c[d][f] = vvtv[f][d];
                }
            }
            return c;
        }

        /// <summary>
        /// Every public property from here on forwards straight to a Get or Set method with the
        /// same stem and keeps no field of its own. Any checks on values, and any side effects of a
        /// change, live in those methods.
        /// </summary>
        public BarChartStyles BarChartStyle {
            get {
                return this.GetBarChartStyle();
            }
            set {
                this.SetBarChartStyle(value);
            }
        }
        
        public double BarEdgeNib {
            get {
                return this.GetBarEdgeNib();
            }
            set {
                this.SetBarEdgeNib(value);
            }
        }
        
        /// <summary>
        /// An int, like KeyLimit and TowerLimit further down, while most other numeric settings
        /// here are doubles.
        /// </summary>
        public int BarLimit {
            get {
                return this.GetBarLimit();
            }
            set {
                this.SetBarLimit(value);
            }
        }
        
        public double Baseline {
            get {
                return this.GetBaseline();
            }
            set {
                this.SetBaseline(value);
            }
        }
        
        public BoxPlotStyles BoxPlotStyle {
            get {
                return this.GetBoxPlotStyle();
            }
            set {
                this.SetBoxPlotStyle(value);
            }
        }
        
        public BubbleChartStyles BubbleChartStyle {
            get {
                return this.GetBubbleChartStyle();
            }
            set {
                this.SetBubbleChartStyle(value);
            }
        }
        
        public double CaptionLineSpacing {
            get {
                return this.GetCaptionLineSpacing();
            }
            set {
                this.SetCaptionLineSpacing(value);
            }
        }
        
        public CaptionStyles CaptionStyle {
            get {
                return this.GetCaptionStyle();
            }
            set {
                this.SetCaptionStyle(value);
            }
        }
        
        /// <summary>
        /// Typed as the delegate itself rather than declared as an event, so it is read and written
        /// through GetChartChanged and SetChartChanged like any other setting.
        /// </summary>
        public ChartChangedDelegate ChartChanged {
            get {
                return this.GetChartChanged();
            }
            set {
                this.SetChartChanged(value);
            }
        }
        
        public double ClassInterval {
            get {
                return this.GetClassInterval();
            }
            set {
                this.SetClassInterval(value);
            }
        }
        
        public CloudChartStyles CloudChartStyle {
            get {
                return this.GetCloudChartStyle();
            }
            set {
                this.SetCloudChartStyle(value);
            }
        }
        
        public ContourPlotStyles ContourPlotStyle {
            get {
                return this.GetContourPlotStyle();
            }
            set {
                this.SetContourPlotStyle(value);
            }
        }
        
        public DataStyles DataStyle {
            get {
                return this.GetDataStyle();
            }
            set {
                this.SetDataStyle(value);
            }
        }
        
        public string DatumTagFormat {
            get {
                return this.GetDatumTagFormat();
            }
            set {
                this.SetDatumTagFormat(value);
            }
        }
        
        public DialChartStyles DialChartStyle {
            get {
                return this.GetDialChartStyle();
            }
            set {
                this.SetDialChartStyle(value);
            }
        }
        
        /// <summary>
        /// Read-only: only a getter is defined, unlike EquationFormat, EquationPosition and
        /// EquationStyle that follow, which all have setters.
        /// </summary>
        public string Equation {
            get {
                return this.GetEquation();
            }
        }
        
        public string EquationFormat {
            get {
                return this.GetEquationFormat();
            }
            set {
                this.SetEquationFormat(value);
            }
        }
        
        public int EquationPosition {
            get {
                return this.GetEquationPosition();
            }
            set {
                this.SetEquationPosition(value);
            }
        }
        
        public EquationStyles EquationStyle {
            get {
                return this.GetEquationStyle();
            }
            set {
                this.SetEquationStyle(value);
            }
        }
        
        public double Flexibility {
            get {
                return this.GetFlexibility();
            }
            set {
                this.SetFlexibility(value);
            }
        }
        
        public string Footnote {
            get {
                return this.GetFootnote();
            }
            set {
                this.SetFootnote(value);
            }
        }
        
        public double FootnoteLineSpacing {
            get {
                return this.GetFootnoteLineSpacing();
            }
            set {
                this.SetFootnoteLineSpacing(value);
            }
        }
        
        public FootnoteStyles FootnoteStyle {
            get {
                return this.GetFootnoteStyle();
            }
            set {
                this.SetFootnoteStyle(value);
            }
        }
        
        public FrameStyles FrameStyle {
            get {
                return this.GetFrameStyle();
            }
            set {
                this.SetFrameStyle(value);
            }
        }
        
        public GanttChartStyles GanttChartStyle {
            get {
                return this.GetGanttChartStyle();
            }
            set {
                this.SetGanttChartStyle(value);
            }
        }
        
        public double Gap {
            get {
                return this.GetGap();
            }
            set {
                this.SetGap(value);
            }
        }
        
        public double GroupGap {
            get {
                return this.GetGroupGap();
            }
            set {
                this.SetGroupGap(value);
            }
        }
        
        public double Gutter {
            get {
                return this.GetGutter();
            }
            set {
                this.SetGutter(value);
            }
        }
        
        public string Heading {
            get {
                return this.GetHeading();
            }
            set {
                this.SetHeading(value);
            }
        }
        
        public double HeadingLineSpacing {
            get {
                return this.GetHeadingLineSpacing();
            }
            set {
                this.SetHeadingLineSpacing(value);
            }
        }
        
        public HeadingStyles HeadingStyle {
            get {
                return this.GetHeadingStyle();
            }
            set {
                this.SetHeadingStyle(value);
            }
        }
        
        public HistogramStyles HistogramStyle {
            get {
                return this.GetHistogramStyle();
            }
            set {
                this.SetHistogramStyle(value);
            }
        }
        
        public double IAllowance {
            get {
                return this.GetIAllowance();
            }
            set {
                this.SetIAllowance(value);
            }
        }
        
        /// <summary>
        /// The I-prefixed properties use their own enum types, IAxisStyles and ITickStyles,
        /// separate from the X, Y and Z groups.
        /// </summary>
        public IAxisStyles IAxisStyle {
            get {
                return this.GetIAxisStyle();
            }
            set {
                this.SetIAxisStyle(value);
            }
        }
        
        public double IIntercept {
            get {
                return this.GetIIntercept();
            }
            set {
                this.SetIIntercept(value);
            }
        }
        
        public string ILabelFormat {
            get {
                return this.GetILabelFormat();
            }
            set {
                this.SetILabelFormat(value);
            }
        }
        
        public ITickStyles ITickStyle {
            get {
                return this.GetITickStyle();
            }
            set {
                this.SetITickStyle(value);
            }
        }
        
        public double IndexOrigin {
            get {
                return this.GetIndexOrigin();
            }
            set {
                this.SetIndexOrigin(value);
            }
        }
        
        /// <summary>
        /// Read-only, while Gap, GroupGap and KeyGap all have setters.
        /// </summary>
        public double InnerGap {
            get {
                return this.GetInnerGap();
            }
        }
        
        public string KeyFormat {
            get {
                return this.GetKeyFormat();
            }
            set {
                this.SetKeyFormat(value);
            }
        }

        public double KeyGap {
            get {
                return this.GetKeyGap();
            }
            set {
                this.SetKeyGap(value);
            }
        }
        
        public int KeyLimit {
            get {
                return this.GetKeyLimit();
            }
            set {
                this.SetKeyLimit(value);
            }
        }
        
        public double KeyLineSpacing {
            get {
                return this.GetKeyLineSpacing();
            }
            set {
                this.SetKeyLineSpacing(value);
            }
        }
        
        public KeyStyles KeyStyle {
            get {
                return this.GetKeyStyle();
            }
            set {
                this.SetKeyStyle(value);
            }
        }
        
        public double LabelLineSpacing {
            get {
                return this.GetLabelLineSpacing();
            }
            set {
                this.SetLabelLineSpacing(value);
            }
        }
        
        public LabelStyles LabelStyle {
            get {
                return this.GetLabelStyle();
            }
            set {
                this.SetLabelStyle(value);
            }
        }
        
        public LineGraphStyles LineGraphStyle {
            get {
                return this.GetLineGraphStyle();
            }
            set {
                this.SetLineGraphStyle(value);
            }
        }
        
        public double MarginBottom {
            get {
                return this.GetMarginBottom();
            }
            set {
                this.SetMarginBottom(value);
            }
        }
        
        public double MarginLeft {
            get {
                return this.GetMarginLeft();
            }
            set {
                this.SetMarginLeft(value);
            }
        }
        
        public double MarginRight {
            get {
                return this.GetMarginRight();
            }
            set {
                this.SetMarginRight(value);
            }
        }
        
        public double MarginTop {
            get {
                return this.GetMarginTop();
            }
            set {
                this.SetMarginTop(value);
            }
        }

        public double MeshDensity {
            get {
                return this.GetMeshDensity();
            }
            set {
                this.SetMeshDensity(value);
            }
        }
        
        public MinMaxChartStyles MinMaxChartStyle {
            get {
                return this.GetMinMaxChartStyle();
            }
            set {
                this.SetMinMaxChartStyle(value);
            }
        }
        
        public double MissingValue {
            get {
                return this.GetMissingValue();
            }
            set {
                this.SetMissingValue(value);
            }
        }
        
        public bool ModelFitKey {
            get {
                return this.GetModelFitKey();
            }
            set {
                this.SetModelFitKey(value);
            }
        }
        
        public string NotApplicableText {
            get {
                return this.GetNotApplicableText();
            }
            set {
                this.SetNotApplicableText(value);
            }
        }
        
        public double NoteLineSpacing {
            get {
                return this.GetNoteLineSpacing();
            }
            set {
                this.SetNoteLineSpacing(value);
            }
        }
        
        public NoteStyles NoteStyle {
            get {
                return this.GetNoteStyle();
            }
            set {
                this.SetNoteStyle(value);
            }
        }
        
        public ParityStyles ParityStyle {
            get {
                return this.GetParityStyle();
            }
            set {
                this.SetParityStyle(value);
            }
        }
        
        public double ParityTolerance {
            get {
                return this.GetParityTolerance();
            }
            set {
                this.SetParityTolerance(value);
            }
        }
        
        public double Perspective {
            get {
                return this.GetPerspective();
            }
            set {
                this.SetPerspective(value);
            }
        }
        
        public PieChartStyles PieChartStyle {
            get {
                return this.GetPieChartStyle();
            }
            set {
                this.SetPieChartStyle(value);
            }
        }
        
        /// <summary>
        /// An int, while PieStartAngle beside it is a double.
        /// </summary>
        public int PieRadius {
            get {
                return this.GetPieRadius();
            }
            set {
                this.SetPieRadius(value);
            }
        }
        
        public double PieStartAngle {
            get {
                return this.GetPieStartAngle();
            }
            set {
                this.SetPieStartAngle(value);
            }
        }
        
        public PolarChartStyles PolarChartStyle {
            get {
                return this.GetPolarChartStyle();
            }
            set {
                this.SetPolarChartStyle(value);
            }
        }
        
        public ResetOptions ResetOption {
            get {
                return this.GetResetOption();
            }
            set {
                this.SetResetOption(value);
            }
        }
        
        public ResponsePlotStyles ResponsePlotStyle {
            get {
                return this.GetResponsePlotStyle();
            }
            set {
                this.SetResponsePlotStyle(value);
            }
        }
        
        public ScatterPlotStyles ScatterPlotStyle {
            get {
                return this.GetScatterPlotStyle();
            }
            set {
                this.SetScatterPlotStyle(value);
            }
        }
        
        public bool SeriesKey {
            get {
                return this.GetSeriesKey();
            }
            set {
                this.SetSeriesKey(value);
            }
        }
        
        /// <summary>
        /// Typed as a single char, so only one character can be set.
        /// </summary>
        public char SoftHyphen {
            get {
                return this.GetSoftHyphen();
            }
            set {
                this.SetSoftHyphen(value);
            }
        }
        
        public StepChartStyles StepChartStyle {
            get {
                return this.GetStepChartStyle();
            }
            set {
                this.SetStepChartStyle(value);
            }
        }
        
        public string Subheading {
            get {
                return this.GetSubheading();
            }
            set {
                this.SetSubheading(value);
            }
        }
        
        public TableStyles TableStyle {
            get {
                return this.GetTableStyle();
            }
            set {
                this.SetTableStyle(value);
            }
        }
        
        public double Tease {
            get {
                return this.GetTease();
            }
            set {
                this.SetTease(value);
            }
        }
        
        public double TickMarkWidth {
            get {
                return this.GetTickMarkWidth();
            }
            set {
                this.SetTickMarkWidth(value);
            }
        }
        
        public string TitleBar {
            get {
                return this.GetTitleBar();
            }
            set {
                this.SetTitleBar(value);
            }
        }
        
        public double TowerAspect {
            get {
                return this.GetTowerAspect();
            }
            set {
                this.SetTowerAspect(value);
            }
        }
        
        public TowerChartStyles TowerChartStyle {
            get {
                return this.GetTowerChartStyle();
            }
            set {
                this.SetTowerChartStyle(value);
            }
        }
        
        public int TowerLimit {
            get {
                return this.GetTowerLimit();
            }
            set {
                this.SetTowerLimit(value);
            }
        }
        
        public TraceChartStyles TraceChartStyle {
            get {
                return this.GetTraceChartStyle();
            }
            set {
                this.SetTraceChartStyle(value);
            }
        }
        
        public TrellisStyles TrellisStyle {
            get {
                return this.GetTrellisStyle();
            }
            set {
                this.SetTrellisStyle(value);
            }
        }
        
        public bool TrendLineKey {
            get {
                return this.GetTrendLineKey();
            }
            set {
                this.SetTrendLineKey(value);
            }
        }
        
        public TriangleStyles TriangleStyle {
            get {
                return this.GetTriangleStyle();
            }
            set {
                this.SetTriangleStyle(value);
            }
        }
        
        public double ValueLineSpacing {
            get {
                return this.GetValueLineSpacing();
            }
            set {
                this.SetValueLineSpacing(value);
            }
        }
        
        public double ValueTagAngle {
            get {
                return this.GetValueTagAngle();
            }
            set {
                this.SetValueTagAngle(value);
            }
        }
        
        public string ValueTagFormat {
            get {
                return this.GetValueTagFormat();
            }
            set {
                this.SetValueTagFormat(value);
            }
        }
        
        public ValueTagStyles ValueTagStyle {
            get {
                return this.GetValueTagStyle();
            }
            set {
                this.SetValueTagStyle(value);
            }
        }
        
        public VectorStyles VectorStyle {
            get {
                return this.GetVectorStyle();
            }
            set {
                this.SetVectorStyle(value);
            }
        }
        
        public VennDiagramStyles VennDiagramStyle {
            get {
                return this.GetVennDiagramStyle();
            }
            set {
                this.SetVennDiagramStyle(value);
            }
        }
        
        /// <summary>
        /// Read-only, like VmlHeader below; neither has a setter.
        /// </summary>
        public string Version {
            get {
                return this.GetVersion();
            }
        }
        
        public string VmlHeader {
            get {
                return this.GetVmlHeader();
            }
        }
        
        /// <summary>
        /// Read-only, as is YAxisLength; no Z counterpart is exposed among these properties.
        /// </summary>
        public double XAxisLength {
            get {
                return this.GetXAxisLength();
            }
        }
        
        public XAxisStyles XAxisStyle {
            get {
                return this.GetXAxisStyle();
            }
            set {
                this.SetXAxisStyle(value);
            }
        }
        
        public XBarChartStyles XBarChartStyle {
            get {
                return this.GetXBarChartStyle();
            }
            set {
                this.SetXBarChartStyle(value);
            }
        }
        
        public string XCaption {
            get {
                return this.GetXCaption();
            }
            set {
                this.SetXCaption(value);
            }
        }
        
        public string XCaptionFormat {
            get {
                return this.GetXCaptionFormat();
            }
            set {
                this.SetXCaptionFormat(value);
            }
        }

        public string XDateFormat {
            get {
                return this.GetXDateFormat();
            }
            set {
                this.SetXDateFormat(value);
            }
        }
        
        public double XDatumThreshold {
            get {
                return this.GetXDatumThreshold();
            }
            set {
                this.SetXDatumThreshold(value);
            }
        }
        
        /// <summary>
        /// XFactor, YFactor and ZFactor are parallel double settings, each forwarding to its own
        /// Get and Set pair.
        /// </summary>
        public double XFactor {
            get {
                return this.GetXFactor();
            }
            set {
                this.SetXFactor(value);
            }
        }
        
        public double XGridThreshold {
            get {
                return this.GetXGridThreshold();
            }
            set {
                this.SetXGridThreshold(value);
            }
        }
        
        public double XIntercept {
            get {
                return this.GetXIntercept();
            }
            set {
                this.SetXIntercept(value);
            }
        }
        
        public double XLabelAngle {
            get {
                return this.GetXLabelAngle();
            }
            set {
                this.SetXLabelAngle(value);
            }
        }
        
        public string XLabelFormat {
            get {
                return this.GetXLabelFormat();
            }
            set {
                this.SetXLabelFormat(value);
            }
        }
        
        public XTickStyles XTickStyle {
            get {
                return this.GetXTickStyle();
            }
            set {
                this.SetXTickStyle(value);
            }
        }
        
        public string XTimeFormat {
            get {
                return this.GetXTimeFormat();
            }
            set {
                this.SetXTimeFormat(value);
            }
        }
        
        public string XTrackFormat {
            get {
                return this.GetXTrackFormat();
            }
            set {
                this.SetXTrackFormat(value);
            }
        }
        
        public double YAxisLength {
            get {
                return this.GetYAxisLength();
            }
        }
        
        /// <summary>
        /// The Y group mirrors the X group except for XBarChartStyle and XLabelAngle, which have no
        /// Y counterpart here.
        /// </summary>
        public YAxisStyles YAxisStyle {
            get {
                return this.GetYAxisStyle();
            }
            set {
                this.SetYAxisStyle(value);
            }
        }
        
        public string YCaption {
            get {
                return this.GetYCaption();
            }
            set {
                this.SetYCaption(value);
            }
        }
        
        public string YCaptionFormat {
            get {
                return this.GetYCaptionFormat();
            }
            set {
                this.SetYCaptionFormat(value);
            }
        }

        public string YDateFormat {
            get {
                return this.GetYDateFormat();
            }
            set {
                this.SetYDateFormat(value);
            }
        }
        
        public double YDatumThreshold {
            get {
                return this.GetYDatumThreshold();
            }
            set {
                this.SetYDatumThreshold(value);
            }
        }
        
        public double YFactor {
            get {
                return this.GetYFactor();
            }
            set {
                this.SetYFactor(value);
            }
        }
        
        public double YGridThreshold {
            get {
                return this.GetYGridThreshold();
            }
            set {
                this.SetYGridThreshold(value);
            }
        }
        
        public double YIntercept {
            get {
                return this.GetYIntercept();
            }
            set {
                this.SetYIntercept(value);
            }
        }
        
        public string YLabelFormat {
            get {
                return this.GetYLabelFormat();
            }
            set {
                this.SetYLabelFormat(value);
            }
        }
        
        public YTickStyles YTickStyle {
            get {
                return this.GetYTickStyle();
            }
            set {
                this.SetYTickStyle(value);
            }
        }
        
        public string YTimeFormat {
            get {
                return this.GetYTimeFormat();
            }
            set {
                this.SetYTimeFormat(value);
            }
        }
        
        public string YTrackFormat {
            get {
                return this.GetYTrackFormat();
            }
            set {
                this.SetYTrackFormat(value);
            }
        }
        
        /// <summary>
        /// The Z group is smaller. It has no intercept, date, time, track, threshold or length
        /// property, only style, caption, caption format, factor, label format and tick style.
        /// </summary>
        public ZAxisStyles ZAxisStyle {
            get {
                return this.GetZAxisStyle();
            }
            set {
                this.SetZAxisStyle(value);
            }
        }
        
        public string ZCaption {
            get {
                return this.GetZCaption();
            }
            set {
                this.SetZCaption(value);
            }
        }
        
        public string ZCaptionFormat {
            get {
                return this.GetZCaptionFormat();
            }
            set {
                this.SetZCaptionFormat(value);
            }
        }

        public double ZFactor {
            get {
                return this.GetZFactor();
            }
            set {
                this.SetZFactor(value);
            }
        }
        
        public string ZLabelFormat {
            get {
                return this.GetZLabelFormat();
            }
            set {
                this.SetZLabelFormat(value);
            }
        }
        
        /// <summary>
        /// The last of the forwarding properties. As with the rest, reading it right after setting
        /// it returns whatever GetZTickStyle reports, which need not be the value that was passed.
        /// </summary>
        public ZTickStyles ZTickStyle {
            get {
                return this.GetZTickStyle();
            }
            set {
                this.SetZTickStyle(value);
            }
        }
    }
}
