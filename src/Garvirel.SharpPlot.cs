/*
 * Computes data bounds and 3D layout scale for the chart, and exposes its stored settings through
 * getters. The FindExtremes overloads convert integer input to double and pass it to one worker,
 * which returns [min X, min Y, max X, max Y]. Missing values are filtered out first. When style
 * bit 8192 is set, Bezier control points from CH_BEZ can widen the bounds. Most getters read a ch_
 * field directly. The grouped ones build object arrays: colour, style and nib for line and fill
 * settings, or name, size, style and colour for a font, with the font name and style both derived
 * from one font id through PSB.
 */
namespace Garvirel
{
  using System;
  using System.Drawing;
  using System.Security;
  using System.Drawing.Drawing2D;
  using System.Drawing.Imaging;
  using System.Windows.Forms;
  using System.Security.Cryptography;
  
  public partial class SharpPlot
  {
    /// <summary>
    /// Every overload below converts int arrays with SharpArrays.Promote and wraps a single series
    /// in a one-row jagged array. Where no x values are passed, an empty array goes on, which the
    /// worker treats as "no x supplied". The empty array only takes effect when bit 1 of
    /// ch_plotstyle is set.
    /// </summary>
    public double[] FindExtremes(double[] data, int[] xValues) => FindExtremes(new double[][]{data}, SharpArrays.Promote(xValues));
    
    public double[] FindExtremes(double[] data) => FindExtremes(new double[][]{data}, new double[]{});
    
    public double[] FindExtremes(int[][] data, double[] xValues) => FindExtremes(SharpArrays.Promote(data), xValues);
    
    public double[] FindExtremes(int[][] data, int[] xValues) => FindExtremes(SharpArrays.Promote(data), SharpArrays.Promote(xValues));
    
    public double[] FindExtremes(int[][] data) => FindExtremes(SharpArrays.Promote(data), new double[]{});
    
    public double[] FindExtremes(int[] data, double[] xValues) => FindExtremes(new double[][]{SharpArrays.Promote(data)}, xValues);
    
    public double[] FindExtremes(int[] data, int[] xValues) => FindExtremes(new double[][]{SharpArrays.Promote(data)}, SharpArrays.Promote(xValues));
    
    public double[] FindExtremes(int[] data) => FindExtremes(new double[][]{SharpArrays.Promote(data)}, new double[]{});
    
    /// <summary>
    /// Returns four numbers in the order min X, min Y, max X, max Y. Any row holding
    /// ch_missingvalue is ignored when taking the starting bounds. Each series is then filtered
    /// separately, so a row dropped for one series can still count for another. Example with x
    /// {0,5}, series A {1,2} and B {3,MV}: the row (5,2,MV) is dropped, giving a start of
    /// [0,1,0,3]. Series A's pairs (0,1),(5,2) then raise max X to 5. Series B's single good pair
    /// (0,3) changes nothing, so the result is [0,1,5,3].
    /// </summary>
    public double[] FindExtremes(double[][] data, double[] xValues)
    {
      double MVarg, FLEX;
      double[] EXTREMES;
      double[,] PCA, CX, CY, XYARR;
      double[][] rDATA;
      // With plot style bit 1 set and no x values given, the first row of data serves as the x
      // values and only the remaining rows are series. Otherwise all rows are series.
      if ((has(ch_plotstyle, 1)) && SharpArrays.IsEmpty(xValues)) {
        xValues = SharpArrays.First(data);
        rDATA = SharpArrays.Drop(1, data);
      }
      else 
      {
        // Array.Clone is shallow: the outer array is copied, but each series row is still the
        // caller's array.
        rDATA = (double[][]) data.Clone();
      }
      MVarg = ch_missingvalue;
      // The flexibility is read once, before the loop, and reused for every series passed to
      // CH_BEZ.
      FLEX = ch_flex();
      // Builds one matrix with the x values beside the transposed series data, so each row holds
      // an x and all series values at that point.
      XYARR = SharpArrays.Join(xValues, SharpArrays.Transpose(SharpArrays.RaggedToMatrix(rDATA)));
      // Keeps only the rows in which no cell equals the missing value, so one missing reading
      // removes that x from the starting bounds.
      XYARR = SharpArrays.CompressFirst(SharpArrays.Not(SharpArrays.OrReduce(SharpArrays.MemberOf(XYARR, MVarg))), XYARR);
      // The x extremes come from the first column alone; the y extremes in the following joins
      // come from all the other columns together.
      double minX = SharpArrays.MinReduce(SharpArrays.Index(XYARR, null, 1));
      int i;
      // Starts the result as min X followed by min Y. The next join adds max X and max Y.
      EXTREMES = SharpArrays.Join(minX, SharpArrays.MinReduce(SharpArrays.Ravel(SharpArrays.Drop(new int[]{0, 1}, XYARR))));
      double maxX = SharpArrays.MaxReduce(SharpArrays.Index(XYARR, null, 1));
      EXTREMES = SharpArrays.Join(EXTREMES, SharpArrays.Join(maxX, SharpArrays.MaxReduce(SharpArrays.Ravel(SharpArrays.Drop(new int[]{0, 1}, XYARR)))));
      // Now the Y data
      for(i = 1; (i <= SharpArrays.Rows(rDATA)); i++) {
        // Pairs each x with this series' y, one row per point, so column-wise reductions give an x
        // extreme and a y extreme together.
        PCA = SharpArrays.Laminate(1.5, xValues, rDATA[i - 1]);
        // Filters missing values again, now per series, so this series keeps points that another
        // series lacks.
        PCA = SharpArrays.CompressFirst(SharpArrays.Not(SharpArrays.OrReduce(SharpArrays.MemberOf(PCA, MVarg))), PCA);
// Standard algorithm (simple but no nice for log scales)
        VectorAmend(EXTREMES, new int[]{1, 2}, SharpArrays.Min(SharpArrays.Index(EXTREMES, new int[]{1, 2}), SharpArrays.MinReduceFirst(PCA)));
        VectorAmend(EXTREMES, new int[]{3, 4}, SharpArrays.Max(SharpArrays.Index(EXTREMES, new int[]{3, 4}), SharpArrays.MaxReduceFirst(PCA)));
// Now to do the more complex BEZIER - if necessary
        if (has(ch_plotstyle, 8192)) {
          // C# requires ref arguments to be definitely assigned, so these 1x1 placeholders exist
          // only to be replaced by CH_BEZ.
          CX = new double[1, 1];
          CY = new double[1, 1];
          // PCA is passed by ref as well, so CH_BEZ may replace this series' point matrix before
          // the next steps read CX and CY.
          CH_BEZ(FLEX, ref CX, ref PCA, ref CY);
          // Only used when CX has more than two rows. With two or fewer there is nothing left once
          // both ends are trimmed.
          if (SharpArrays.First(SharpArrays.LT(2, SharpArrays.Take(1, SharpArrays.Shape(CX))))) {
            // Drops one row from the end and one from the start of each control-point matrix
            // before they are used.
            CX = SharpArrays.Drop(new int[]{1, 0}, SharpArrays.Drop(new int[]{ -1, 0}, CX));
            CY = SharpArrays.Drop(new int[]{1, 0}, SharpArrays.Drop(new int[]{ -1, 0}, CY));
// The beziers always go beyond the limits if there are good data points
            VectorAmend(EXTREMES, new int[]{1, 2}, SharpArrays.Min(SharpArrays.Index(EXTREMES, new int[]{1, 2}), SharpArrays.MinReduceFirst(SharpArrays.JoinFirst(CX, CY))));
            VectorAmend(EXTREMES, new int[]{3, 4}, SharpArrays.Max(SharpArrays.Index(EXTREMES, new int[]{3, 4}), SharpArrays.MaxReduceFirst(SharpArrays.JoinFirst(CX, CY))));
          }
        }      
      }
      // With neither style bit set, the result depends only on the filtered data; Bezier control
      // points are never included.
      return EXTREMES;
    }
    
    
    /// <summary>
    /// Returns a scale followed by two offsets for laying out a 3D box of size XL by YL by ZL.
    /// </summary>
    private double[] FindGood3DScale(double XL, double YL, double ZL)
    {
      double SC;
      double[] SIZE;
      double[,] SMALL;
// Five corners of the box
      SMALL = CH_PSP(SharpArrays.Reshape(new int[]{5, 3}, SharpArrays.Join(SharpArrays.Join(0, SharpArrays.Join(0, ZL)), SharpArrays.Join(SharpArrays.Join(0, SharpArrays.Join(YL, ZL)), SharpArrays.Join(SharpArrays.Join(XL, SharpArrays.Join(YL, ZL)), SharpArrays.Join(SharpArrays.Join(XL, SharpArrays.Join(YL, 0)), SharpArrays.Join(XL, SharpArrays.Join(0, 0))))))));
      // SIZE is the projected extent of the five corners in each column: the column maximum minus
      // the column minimum.
      SIZE = SharpArrays.Minus(SharpArrays.MaxReduceFirst(SMALL), SharpArrays.MinReduceFirst(SMALL));
// Horizontal & vertical scales
      SC = SharpArrays.MinReduce(SharpArrays.Divide(SharpArrays.Join(XL, ZL), SIZE));
      // The offsets start from the first two values of ch_marginleft. Any negative column minimum
      // of the projected corners is added back as a positive amount. For example, a minimum of -3
      // adds 3, while a minimum of 2 adds nothing because Min(0, 2) is 0.
      return SharpArrays.Join(SC, SharpArrays.Plus(SharpArrays.Take(2, ch_marginleft), SharpArrays.Negate(SharpArrays.Min(0, SharpArrays.MinReduceFirst(SMALL)))));
    }
    
    
    /// <summary>
    /// The table has 17 entries after the leading 1 is joined on, and "1 + x - 1" is just x, so the
    /// index is Min(16, mkr). For example, mkr 6 gives 1.4 and mkr 8 gives 0.1. Any mkr of 16 or
    /// more gives the last entry, 1.
    /// </summary>
    private double FindMSize(int mkr)
// This is the value to plot where no data is given for one of the series - to have a size 1-ish
    => SharpArrays.Join(1, new double[]{1, 1, 1, 1, 1, 1.4, 1.4, 0.1, 0.5, 1, 1.3, 1.8, 2.2, 1.9, 3.2, 1})[1 + SharpArrays.Min(16, mkr) - 1];
    
    /// <summary>
    /// Returns a copy of the array, so callers can change it without altering the stored colours.
    /// Color is a struct, so each element is copied too.
    /// </summary>
    public Color[] GetAltitudeColors() => (Color[]) ch_altitude.Clone();
    
    /// <summary>
    /// The array order is size, angle, fill style, unlike the colour-first order of the other style
    /// getters.
    /// </summary>
    public object[] GetArrowStyle()
    {
      double NIB;
      FillStyle FSTY;
      NIB = ch_arrowsize;
      double an = ch_arrowangle;
      FSTY = FillStyle.FromId(ch_arrowpattern);
      return new object[] {NIB, an, FSTY};
    }
    
    /// <summary>
    /// Line-style getters all return colour, LineStyle and nib in this order: axis, baseline,
    /// contour, datum, edge, grid and both parity lines.
    /// </summary>
    public object[] GetAxisStyle()
    {
      double NIB;
      Color CLR;
      LineStyle LSTY;
      CLR = ch_axescolour;
      LSTY = LineStyle.FromId(ch_axesline);
      NIB = ch_axesnib;
      return new object[] {CLR, LSTY, NIB};
    }
    
    /// <summary>
    /// Fill getters return colour, FillStyle and nib in this order, the same shape as the chart,
    /// frame, key, note and parity zone versions.
    /// </summary>
    public object[] GetBackground()
    // Get current fill setting for plot background
    {
      double NIB;
      Color CLR;
      FillStyle FSTY;
      CLR = ch_papercolour;
      FSTY = FillStyle.FromId(ch_paperpattern);
      NIB = ch_papernib;
      return new object[] {CLR, FSTY, NIB};
    }
    
    BarChartStyles GetBarChartStyle() => (BarChartStyles) ch_barstyle;
    
    double GetBarEdgeNib() => ch_baredgenib;
    
    int GetBarLimit() => ch_barlimit;
    
    /// <summary>
    /// The baseline is stored as an array but only its first element is returned. The intercept
    /// getters do the same.
    /// </summary>
    double GetBaseline() => SharpArrays.First(ch_baseline);
    
    public object[] GetBaselineStyle()
    {
      double NIB;
      Color CLR;
      LineStyle LSTY;
      CLR = ch_blcolour;
      LSTY = LineStyle.FromId(ch_blline);
      NIB = ch_blnib;
      return new object[] {CLR, LSTY, NIB};
    }
    
    BoxPlotStyles GetBoxPlotStyle() => (BoxPlotStyles) ch_boxplotstyle;
    
    BubbleChartStyles GetBubbleChartStyle() => (BubbleChartStyles) ch_bubblestyle;
    
    double GetCaptionLineSpacing() => ch_captionlinespacing;
    
    CaptionStyles GetCaptionStyle()
    => (CaptionStyles) ch_captionstyle;
    
    public object[] GetChartBackground()
    // Get background colour & style for the chart area
    {
      double NIB;
      Color CLR;
      FillStyle FSTY;
      CLR = ch_plotbkgdcolour;
      FSTY = FillStyle.FromId(ch_plotbkgdpattern);
      NIB = ch_plotbkgdnib;
      return new object[] {CLR, FSTY, NIB};
    }
    
    ChartChangedDelegate GetChartChanged() => ch_ccd;
    
    double GetClassInterval() => ch_classinterval;
    
    CloudChartStyles GetCloudChartStyle() => (CloudChartStyles) ch_cloudstyle;
    
    /// <summary>
    /// The coefficients, fitted values and residuals getters each return a clone, so the stored
    /// results stay unchanged by callers.
    /// </summary>
    public double[] GetCoefficients() => (double[]) ch_coefficients.Clone();
    
    public Color[] GetColors() => (Color[]) ch_colourcycle.Clone();

    ContourPlotStyles GetContourPlotStyle()
// Get current contour style - returns style
    => (ContourPlotStyles) ch_contourstyle;
    
    public object[] GetContourStyle()
    {
      double NIB;
      Color CLR;
      LineStyle LSTY;
      CLR = ch_contourcolour;
      LSTY = LineStyle.FromId(ch_contourline);
      NIB = ch_contournib;
      return new object[] {CLR, LSTY, NIB};
    }
    
    /// <summary>
    /// Font getters return name, size, FontStyle and colour. Name and style both come from the same
    /// font id, so they always describe one stored font.
    /// </summary>
    public object[] GetContourTagFont()
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_contourfontid);
      SIZE = ch_contourfontsize;
      STYLE = PSB.FontStyleFromId(ch_contourfontid);
      CLR = ch_contourfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    DataStyles GetDataStyle() => (DataStyles) ch_datastyle;
    
    public object[] GetDatumLineStyle()
    {
      double NIB;
      Color CLR;
      LineStyle LSTY;
      CLR = ch_datumcolour;
      LSTY = LineStyle.FromId(ch_datumline);
      NIB = ch_datumnib;
      return new object[] {CLR, LSTY, NIB};
    }
    
    public object[] GetDatumTagFont()
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_datumfontid);
      SIZE = ch_datumfontsize;
      STYLE = PSB.FontStyleFromId(ch_datumfontid);
      CLR = ch_datumfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    string GetDatumTagFormat() => ch_datumtagformat;
    
    DialChartStyles GetDialChartStyle() => (DialChartStyles) ch_dialstyle;
    
    public object[] GetEdgeStyle()
    {
      double NIB;
      Color CLR;
      LineStyle LSTY;
      CLR = ch_edgecolour;
      LSTY = LineStyle.FromId(ch_edgeline);
      NIB = ch_edgenib;
      return new object[] {CLR, LSTY, NIB};
    }
    
    string GetEquation() => ch_equation;
    
    string GetEquationFormat() => ch_equationformat;
    
    int GetEquationPosition() => ch_equationindex;
    
    EquationStyles GetEquationStyle() => (EquationStyles) ch_equationstyle;
    
    /// <summary>
    /// The id cycle is copied first, and each id is then mapped to a FillStyle in the same
    /// position. An empty cycle gives an empty result.
    /// </summary>
    public FillStyle[] GetFillStyles()
    {
      int[] rarg = (int[]) ch_patterncycle.Clone();
      return FillStyle_FromIdEach(rarg);
    }
    
    /// <summary>
    /// Builds a result array of the same length as the input, mapping each id at the same index.
    /// Lines and markers use the same helpers.
    /// </summary>
    FillStyle[] FillStyle_FromIdEach(int[] myrarg) {
      FillStyle[] a = new FillStyle[myrarg.Length];
      
      for (int i = 0; i < myrarg.Length; i++) {  
        a[i] = FillStyle.FromId(myrarg[i]);
      }
      
      return a;
    }
    
    public double[] GetFittedValues() => (double[]) ch_fittedvalues.Clone();
    
    double GetFlexibility() => ch_flexibility;
    
    string GetFootnote() => ch_footnote;
    
    public object[] GetFootnoteFont()
    // Get Font attributes for a footnote
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_footnotefontid);
      SIZE = ch_footnotefontsize;
      STYLE = PSB.FontStyleFromId(ch_footnotefontid);
      CLR = ch_footnotefontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    double GetFootnoteLineSpacing() => ch_footnotelinespacing;
    
    FootnoteStyles GetFootnoteStyle() => (FootnoteStyles) ch_footnotestyle;

    public object[] GetFrameBackground()
    // Get frame fill & attributes
    {
      double NIB;
      Color CLR;
      FillStyle FSTY;
      CLR = ch_framecolour;
      FSTY = FillStyle.FromId(ch_framepattern);
      NIB = ch_framenib;
      return new object[] {CLR, FSTY, NIB};
    }
    
    FrameStyles GetFrameStyle() => (FrameStyles) ch_framestyle;
    
    GanttChartStyles GetGanttChartStyle() => (GanttChartStyles) ch_ganttstyle;
    
    double GetGap() => ch_gap;
    
    public object[] GetGridLineStyle()
    {
      double NIB;
      Color CLR;
      LineStyle LSTY;
      CLR = ch_gridcolour;
      LSTY = LineStyle.FromId(ch_gridline);
      NIB = ch_gridnib;
      return new object[] {CLR, LSTY, NIB};
    }
    
    double GetGroupGap() => ch_groupgap;
    
    double GetGutter() => ch_gutter;
    
    string GetHeading() => ch_heading;
    
    public object[] GetHeadingFont()
    // Get Font attributes for the heading
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_headingfontid);
      SIZE = ch_headingfontsize;
      STYLE = PSB.FontStyleFromId(ch_headingfontid);
      CLR = ch_headingfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    double GetHeadingLineSpacing() => ch_headinglinespacing;

    HeadingStyles GetHeadingStyle()
// Get optioins for the heading - returns style
    => (HeadingStyles) ch_headingstyle;
    
    HistogramStyles GetHistogramStyle() => (HistogramStyles) ch_histogramstyle;
    
    double GetIAllowance() => ch_iallowance;
    
    IAxisStyles GetIAxisStyle() => (IAxisStyles) ch_istyle;
    
    double GetIIntercept() => SharpArrays.First(ch_iintercept);
    
    public object[] GetILabelFont()
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_ilabelfontid);
      SIZE = ch_ilabelfontsize;
      STYLE = PSB.FontStyleFromId(ch_ilabelfontid);
      CLR = ch_ilabelfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    string GetILabelFormat() => ch_iformat;
    
    public double[] GetITickPositions()
    // Get array of I values for gridlines
    => (double[]) ch_itickcalc.Clone();
    
    ITickStyles GetITickStyle() => (ITickStyles) ch_itickstyle;
    
    double GetIndexOrigin() => ch_indexorigin;
    
    double GetInnerGap() => ch_HFS;
    
    public object[] GetKeyBackground()
    // Get background colour & style for the key area
    {
      double NIB;
      Color CLR;
      FillStyle FSTY;
      CLR = ch_keycolour;
      FSTY = FillStyle.FromId(ch_keypattern);
      NIB = ch_keynib;
      return new object[] {CLR, FSTY, NIB};
    }
    
    public object[] GetKeyFont()
    // Get current key font
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_keyfontid);
      SIZE = ch_keyfontsize;
      STYLE = PSB.FontStyleFromId(ch_keyfontid);
      CLR = ch_keyfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    string GetKeyFormat() => ch_keyformat;
    
    double GetKeyGap() => ch_keygap;
    
    public int[] GetKeyIndices() => (int[]) ch_keyindices.Clone();
    
    int GetKeyLimit() => ch_keylimit;
    
    double GetKeyLineSpacing() => ch_keylinespacing;
    
    KeyStyles GetKeyStyle() => (KeyStyles) ch_keystyle;

    double GetLabelLineSpacing() => ch_labellinespacing;
    
    public bool[] GetLabelMask() => (bool[]) ch_labelmask.Clone();
    
    LabelStyles GetLabelStyle() => (LabelStyles) ch_labelstyle;
    
    /// <summary>
    /// Casts ch_plotstyle, the same field whose bits 1 and 8192 FindExtremes tests for the x-row
    /// and Bezier behaviour.
    /// </summary>
    LineGraphStyles GetLineGraphStyle() => (LineGraphStyles) ch_plotstyle;
    
    /// <summary>
    /// Copies the line id cycle before mapping, so the stored cycle is never passed out.
    /// </summary>
    public LineStyle[] GetLineStyles()
    {
      int[] rarg = (int[]) ch_linecycle.Clone();
      return LineStyle_FromIdEach(rarg);
    }
    
    LineStyle[] LineStyle_FromIdEach(int[] myrarg) {
      LineStyle[] a = new LineStyle[myrarg.Length];
      
      for (int i = 0; i < myrarg.Length; i++) {  
        a[i] = LineStyle.FromId(myrarg[i]);
      }
      
      return a;
    }

    double GetMarginBottom() => ch_marginbottom;
     
    double GetMarginLeft() => ch_marginleft;
     
    double GetMarginRight() => ch_marginright;
     
    double GetMarginTop() => ch_margintop;
    
    public Color[] GetMarkerColors() => (Color[]) ch_altitude.Clone();
    
    /// <summary>
    /// Converts each marker id in a copy of the marker cycle with Marker.FromId, keeping the cycle
    /// order.
    /// </summary>
    public Marker[] GetMarkers()
    {
      int[] rarg = (int[]) ch_markercycle.Clone();
      return Marker_FromIdEach(rarg);
    }
    
    Marker[] Marker_FromIdEach(int[] myrarg) {
      Marker[] a = new Marker[myrarg.Length];
      
      for (int i = 0; i < myrarg.Length; i++) {  
        a[i] = Marker.FromId(myrarg[i]);
      }
      
      return a;
    }

    double GetMeshDensity() => ch_meshdensity;
    
    MinMaxChartStyles GetMinMaxChartStyle() => (MinMaxChartStyles) ch_minmaxstyle;
    
    double GetMissingValue() => ch_missingvalue;
    
    bool GetModelFitKey() => ch_modelfitkey;
    
    string GetNotApplicableText() => ch_notapplicable;
    
    public object[] GetNoteBackground()
    // Get background colour & style for the note area
    {
      double NIB;
      Color CLR;
      FillStyle FSTY;
      CLR = ch_notebkgdcolour;
      FSTY = FillStyle.FromId(ch_notebkgdpattern);
      NIB = ch_notebkgdnib;
      return new object[] {CLR, FSTY, NIB};
    }
    
    public object[] GetNoteFont()
    // Get Font attributes for a note
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_notefontid);
      SIZE = ch_notefontsize;
      STYLE = PSB.FontStyleFromId(ch_notefontid);
      CLR = ch_notefontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    double GetNoteLineSpacing() => ch_notelinespacing;
    
    NoteStyles GetNoteStyle() => (NoteStyles) ch_notestyle;
    
    public object[] GetParityLimitStyle()
    {
      double NIB;
      Color CLR;
      LineStyle LSTY;
      CLR = ch_paritylimitcolour;
      LSTY = LineStyle.FromId(ch_paritylimitline);
      NIB = ch_paritylimitnib;
      return new object[] {CLR, LSTY, NIB};
    }

    public object[] GetParityLineStyle()
    {
      double NIB;
      Color CLR;
      LineStyle LSTY;
      CLR = ch_paritycolour;
      LSTY = LineStyle.FromId(ch_parityline);
      NIB = ch_paritynib;
      return new object[] {CLR, LSTY, NIB};
    }

    ParityStyles GetParityStyle() => (ParityStyles) ch_paritystyle;
    
    double GetParityTolerance() => ch_paritylimit;
    
    public object[] GetParityZoneStyle()
    {
      double NIB;
      Color CLR;
      FillStyle FSTY;
      CLR = ch_parityzonecolour;
      FSTY = FillStyle.FromId(ch_parityzonepattern);
      NIB = ch_parityzonenib;
      return new object[] {CLR, FSTY, NIB};
    }
    
    double GetPerspective() => ch_perspective;
    
    PieChartStyles GetPieChartStyle() => (PieChartStyles) ch_piestyle;
    
    int GetPieRadius() => ch_pieradius;
    
    double GetPieStartAngle() => ch_piestartangle;
    
    PolarChartStyles GetPolarChartStyle() => (PolarChartStyles) ch_polarstyle;

    ResetOptions GetResetOption()
    => (ResetOptions) ch_resetoptions;
    
    public double[] GetResiduals() => (double[]) ch_residuals.Clone();
    
    ResponsePlotStyles GetResponsePlotStyle() => (ResponsePlotStyles) ch_responsestyle;
    
    ScatterPlotStyles GetScatterPlotStyle() => (ScatterPlotStyles) ch_scatterstyle;

    bool GetSeriesKey() => ch_serieskey;
    
    char GetSoftHyphen() => ch_softhyphen;
    
    StepChartStyles GetStepChartStyle() => (StepChartStyles) ch_stepstyle;

    string GetSubheading() => ch_subhead;
    
    public object[] GetSubheadingFont()
    // Get Font attributes for the subheading
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_subheadfontid);
      SIZE = ch_subheadfontsize;
      STYLE = PSB.FontStyleFromId(ch_subheadfontid);
      CLR = ch_subheadfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    TableStyles GetTableStyle() => (TableStyles) ch_tablestyle;
    
    double GetTease() => ch_tease;
    
    double GetTickMarkWidth() => ch_tickwidth;
 
    string GetTitleBar() => ch_titlebar;
    
    double GetTowerAspect() 
    => ch_toweraspect;
    
    TowerChartStyles GetTowerChartStyle() => (TowerChartStyles) ch_towerstyle;
    
    int GetTowerLimit() => ch_towerlimit;
    
    TraceChartStyles GetTraceChartStyle() => (TraceChartStyles) ch_tracestyle;
    
    TrellisStyles GetTrellisStyle() => (TrellisStyles) ch_trellisstyle;
    
    bool GetTrendLineKey() => ch_trendlinekey;
    
    TriangleStyles GetTriangleStyle() => (TriangleStyles) ch_trianglestyle;
    
    public object[] GetValueFont()
    // Get current value font
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_valuefontid);
      SIZE = ch_valuefontsize;
      STYLE = PSB.FontStyleFromId(ch_valuefontid);
      CLR = ch_valuefontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    double GetValueLineSpacing() => ch_valuelinespacing;
    
    double GetValueTagAngle() => ch_valueangle;
    
    string GetValueTagFormat() => ch_valuetagformat;
    
    ValueTagStyles GetValueTagStyle() => (ValueTagStyles) ch_valuestyle;
    
    VectorStyles GetVectorStyle() => (VectorStyles) ch_vectorstyle;
    
    VennDiagramStyles GetVennDiagramStyle() => (VennDiagramStyles) ch_vennstyle;
// Easiest place for version in case it's a sticking point later
    string GetVersion() => ch_version;
    
    /// <summary>
    /// Calls vml.GenerateHeader on every call; nothing is cached here.
    /// </summary>
    string GetVmlHeader() => vml.GenerateHeader();
    
    /// <summary>
    /// Returns element 0 of getAvailableArea, so it is worked out on each call rather than stored.
    /// The Y length uses element 1.
    /// </summary>
    double GetXAxisLength()
    // Get X axis length - read only
    => getAvailableArea()[0];
    
    XAxisStyles GetXAxisStyle() => (XAxisStyles) ch_xstyle;
    
    XBarChartStyles GetXBarChartStyle() => (XBarChartStyles) ch_xbarstyle;
    
    string GetXCaption() => ch_xcaption;
    
    public object[] GetXCaptionFont()
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_xcaptionfontid);
      SIZE = ch_xcaptionfontsize;
      STYLE = PSB.FontStyleFromId(ch_xcaptionfontid);
      CLR = ch_xcaptionfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    string GetXCaptionFormat() => ch_xcaptionformat;
    
    string GetXDateFormat() => ch_xdateformat;
    
    double GetXDatumThreshold() => ch_xdatumthreshold;
    
    double GetXFactor() => ch_xfactor;
    
    double GetXGridThreshold() => ch_xgridthreshold;
    
    double GetXIntercept() => SharpArrays.First(ch_xintercept);
    
    double GetXLabelAngle() => ch_xangle;
    
    public object[] GetXLabelFont()
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_xlabelfontid);
      SIZE = ch_xlabelfontsize;
      STYLE = PSB.FontStyleFromId(ch_xlabelfontid);
      CLR = ch_xlabelfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    string GetXLabelFormat() => ch_xlabelformat;
    
    public double[] GetXTickPositions()
    // Get array of X values for gridlines
    => (double[]) ch_xtickcalc.Clone();
    
    XTickStyles GetXTickStyle() => (XTickStyles) ch_xtickstyle;
    
    string GetXTimeFormat() => ch_xtimeformat;
    
    string GetXTrackFormat() => ch_xtrackformat;
    
    double GetYAxisLength()
    // Get Y axis length - read only
    => getAvailableArea()[1];
    
    YAxisStyles GetYAxisStyle() => (YAxisStyles) ch_ystyle;
    
    string GetYCaption() => ch_ycaption;
    
    public object[] GetYCaptionFont()
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_ycaptionfontid);
      SIZE = ch_ycaptionfontsize;
      STYLE = PSB.FontStyleFromId(ch_ycaptionfontid);
      CLR = ch_ycaptionfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    string GetYCaptionFormat() => ch_ycaptionformat;
    
    string GetYDateFormat() => ch_ydateformat;
    
    double GetYDatumThreshold() => ch_ydatumthreshold;
    
    double GetYFactor() => ch_yfactor;
    
    double GetYGridThreshold() => ch_ygridthreshold;
    
    double GetYIntercept() => SharpArrays.First(ch_yintercept);
    
    public object[] GetYLabelFont()
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_ylabelfontid);
      SIZE = ch_ylabelfontsize;
      STYLE = PSB.FontStyleFromId(ch_ylabelfontid);
      CLR = ch_ylabelfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    string GetYLabelFormat() => ch_ylabelformat;
    
    public double[] GetYTickPositions()
    // Get array of Y values for gridlines
    => (double[]) ch_ytickcalc.Clone();
    
    YTickStyles GetYTickStyle() => (YTickStyles) ch_ytickstyle;
    
    string GetYTimeFormat() => ch_ytimeformat;
    
    string GetYTrackFormat() => ch_ytrackformat;

    ZAxisStyles GetZAxisStyle() => (ZAxisStyles) ch_zstyle;
    
    string GetZCaption() => ch_zcaption;
    
    public object[] GetZCaptionFont()
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_zcaptionfontid);
      SIZE = ch_zcaptionfontsize;
      STYLE = PSB.FontStyleFromId(ch_zcaptionfontid);
      CLR = ch_zcaptionfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }

    string GetZCaptionFormat() => ch_zcaptionformat;
    
    double GetZFactor() => ch_zfactor;
    
    public object[] GetZLabelFont()
    {
      double SIZE;
      string NAME;
      Color CLR;
      FontStyle STYLE;
      NAME = PSB.FontNameFromId(ch_zlabelfontid);
      SIZE = ch_zlabelfontsize;
      STYLE = PSB.FontStyleFromId(ch_zlabelfontid);
      CLR = ch_zlabelfontcolour;
      return new object[] {NAME, SIZE, STYLE, CLR};
    }
    
    string GetZLabelFormat() => ch_zformat;
    
    ZTickStyles GetZTickStyle() => (ZTickStyles) ch_ztickstyle;
    
    /// <summary>
    /// Forwards the string values, categories and grouping function to CH_GROUPBYSTR unchanged.
    /// </summary>
    public void GroupBy(string[] values, string[] categories, GroupByFunction groupingFunction)
    => CH_GROUPBYSTR(   values,
                        categories,
                        groupingFunction);
                 
    /// <summary>
    /// With no grouping function given, values are grouped with GroupByFunction.Sum.
    /// </summary>
    public void GroupBy(string[] values, string[] categories)
    => CH_GROUPBYSTR(   values,
                        categories,
                        GroupByFunction.Sum);
  }
}
