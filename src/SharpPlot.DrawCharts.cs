using System;

namespace Garvirel
{
  /// <summary>
  /// Provide <c>SharpPlot</c> graph-drawing methods.
  /// </summary>
  public partial class SharpPlot
  {
    /// <summary>
    /// The value -32768 marks a position as absent. The four-argument overload strips it out, so
    /// passing it for both coordinates leaves the key placement to CH_KEY.
    /// </summary>
    public void DrawKey (KeyDefinition keydef)
	{
            double absent = -32768;
	    DrawKey (absent, absent, keydef);
        }
    public void DrawKey (double keyPositionX, double keyPositionY, KeyDefinition keydef)
	{
            DrawKey (keyPositionX, keyPositionY, new KeyDefinition [] {keydef});
        }

    public void DrawKey (double keyPositionX, double keyPositionY)
	{
	    DrawKey (keyPositionX, keyPositionY, ch_Kdef);
	    }

    /// <summary>
    /// Draws the key of the series collected so far, placed by the key style.
    /// </summary>
    public void DrawKey ()
	{
            double absent = -32768;
	    DrawKey (absent, absent);
	}

    /// <summary>
    /// Marks the key as not drawn; with all, also forgets the series entries that the charts have
    /// collected, so the next chart starts a new key.
    /// </summary>
    private void ClearKey (bool all)
	{
	    ch_keydone = false;
	    if (all)
		ch_Kdef = new KeyDefinition[0];
	}


    /// <summary>
    /// Draws the legend for the current chart. Keys are drawn only after a chart has started
    /// (ch_State not zero); before that the call does nothing.
    /// </summary>
    public void DrawKey (double keyPositionX, double keyPositionY, KeyDefinition[] keyDefinition)
            {
            if (0 == ch_State)
                        return;

            // The array is cloned so that later changes to the caller's array do not alter the
            // stored key definitions.
            ch_Kdef = (KeyDefinition[])keyDefinition.Clone ();
            // Any coordinate equal to -32768 is removed, so xypos holds 0, 1 or 2 values, and it
            // is empty when neither position was given.
            double[] xypos = SharpArrays.Without (SharpArrays.Join (keyPositionX, keyPositionY), -32768);
                                // empty if unused

            if (SharpArrays.IsEmpty (ch_keys))
		ch_keys
		    = RavelEach (EncloseEach (JoinEach (new string [] {"Series-"},
								FormatEach
								(SharpArrays.Range (SharpArrays.Take (1, ch_Kdef.Length))))));

            CH_KEY (xypos);
            // If CH_KEY selected no series, the key state is cleared. Otherwise the key is marked
            // as drawn.
            if (SharpArrays.IsEmpty (ch_keyindices))
                        ClearKey (false);
            else
                ch_keydone = true;
    	    SignalRedraw ();
            }

    /// <summary>
    /// Applies SharpArrays.Ravel to each element, keeping the outer length.
    /// </summary>
    private string[][] RavelEach (string[][] myrarg)
	{
	    string[][] result = new string[myrarg.Length][];
	    for (int index = 0; index < myrarg.Length; index++) {
		result[index] = SharpArrays.Ravel (myrarg[index]);
	    }
	    return result;
	}
    public void DrawLineGraph (double[][] data, int[] xValues)
	{
	    DrawLineGraph (data, SharpArrays.Promote (xValues));
	}

    public void DrawLineGraph (double[][] data)
	{
	    DrawLineGraph (data, new double [0]);
	}

    public void DrawLineGraph (double[] data, double[] xValues)
	{
	    double[][] omega = new double[1][];
	    omega[0] = data;
	    DrawLineGraph (omega, xValues);
	}

    public void DrawLineGraph (double[] data, int[] xValues)
	{
	    double[][] omega = new double[1][];
	    omega[0] = data;
	    DrawLineGraph (omega, SharpArrays.Promote (xValues));
	}

    public void DrawLineGraph (double[] data)
	{
	    double[][] omega = new double[1][];
	    omega[0] = data;
	    DrawLineGraph (omega, new double [0]);
	}

    public void DrawLineGraph (int[][] data, double[] xValues)
	{
	    DrawLineGraph (SharpArrays.Promote (data), xValues);
	}

    public void DrawLineGraph (int[][] data, int[] xValues)
	{
	    DrawLineGraph (SharpArrays.Promote (data), SharpArrays.Promote (xValues));
	}

    public void DrawLineGraph (int[][] data)
	{
	    DrawLineGraph (SharpArrays.Promote (data), new double [0]);
	}

    public void DrawLineGraph (int[] data, double[] xValues)
	{
	    double[][] omega = new double[1][];
	    omega[0] = SharpArrays.Promote (data);
	    DrawLineGraph (omega, xValues);
	}

    public void DrawLineGraph (int[] data, int[] xValues)
	{
	    double[][] omega = new double[1][];
	    omega[0] = SharpArrays.Promote (data);
	    DrawLineGraph (omega, SharpArrays.Promote (xValues));
	}

    public void DrawLineGraph (int[] data)
	{
	    double[][] omega = new double[1][];
	    omega[0] = SharpArrays.Promote (data);
	    DrawLineGraph (omega, new double [0]);
	}

/**
   <summary>Draw a line graph.</summary>
   <param name='data'>One or more datasets, each containing an identical number of values.</param>
   <param name='xValues'>A shared set of values for the horizontal dimension. If empty and the plot
     style asks for independent x-values, the first dataset supplies them.</param>
   <family>drawing</family>

   <remarks>
   The method draws a line for each dataset. The first value in each dataset
   is associated with the first x-value, etc.
   </remarks>
 */
    public void DrawLineGraph (double[][] data, double[] xValues)
	{
	    // When plot style bit 1 is set and no x-values are passed, the first dataset is used as
	    // the x-values and is not drawn as a line. For example, three datasets give two lines
	    // plotted against the first.
	    double[][] omega;
	    if (has(ch_plotstyle, 1) && SharpArrays.IsEmpty (xValues)) {
		xValues = SharpArrays.First (data);
		omega = SharpArrays.Drop (1, data);
	    } else {
		// The outer array is cloned so that Plot never works on the caller's array of datasets.
		omega = (double [][])data.Clone ();
	    }
	    Plot (omega, xValues, "linegraph");
	}

/**
   <summary>
   Draw a minmax chart.
   </summary>
   <family>drawing</family>
   <param name='maxValues'>A vector of maximum values for each horizontal position.</param>
   <param name='minValues'>A vector of minimum values for each horizontal position.</param>
   <param name='axisValues'>The horizontal position associated with each set of
   maximum and minimum values.</param>
   <description><para>
   The method draws a minimum-maximum chart, plotting minimum and maximum
   values of some variable against a horizontal scale. If only maximum values are
   supplied, the minimum values are taken as zero.
   </para>
   <para>
   The vectors must have the same length; otherwise an <c>ArgumentException</c> is thrown.</para>
   </description>
  */

    public void DrawMinMaxChart (double[] maxValues, double[] minValues, int[] axisValues)
	{
	    DrawMinMaxChart (maxValues, minValues, SharpArrays.Promote(axisValues));
	}
    public void DrawMinMaxChart (double[] maxValues, double[] minValues)
	{
	    DrawMinMaxChart (maxValues, minValues, new double [0]);
	}

    public void DrawMinMaxChart (double[] maxValues)
	{
	    DrawMinMaxChart (maxValues, new double [0], new double [0]);
	}

    public void DrawMinMaxChart (int[] maxValues, int[] minValues, int[] axisValues)
	{
	    DrawMinMaxChart (SharpArrays.Promote (maxValues), SharpArrays.Promote (minValues),
			     SharpArrays.Promote (axisValues));
	}

    public void DrawMinMaxChart (int[] maxValues, int[] minValues)
	{
	    DrawMinMaxChart (SharpArrays.Promote (maxValues), SharpArrays.Promote (minValues),
			     new double [0]);
	}

    public void DrawMinMaxChart (int[] maxValues)
	{
	    DrawMinMaxChart (SharpArrays.Promote (maxValues), new double [0],
			     new double [0]);
	}

 /// <summary>
 /// Accepts four argument shapes: max only (min taken as 0), max with min, or max with min and
 /// axis, all of equal length, or all three empty. Any other combination throws ArgumentException.
 /// </summary>
 public void DrawMinMaxChart(double[] maxValues,double[] minValues,double[] axisValues)
        {
        int maxcount = maxValues.Length;
        int mincount = minValues.Length;
        int axiscount = axisValues.Length;
        double[][] arrays;
        int fix;

        if (! (maxcount == 0 && mincount == 0 && axiscount == 0)) {
            if (maxcount > 0 && mincount == 0 && axiscount == 0) {
                // Only maxima were given, so a zero-filled minimum row of the same length is
                // added.
                arrays = SharpArrays.Join(new double[][] {maxValues}, new double[][] {SharpArrays.Reshape(maxcount,0.0)});
                // fix=1 appears in the two cases that have no axis row, and fix=0 in the two cases
                // where the axis values lead the arrays.
                fix = 1;
            } else {
                if (axiscount == 0 && (maxcount > 0 && mincount > 0)) {
                        if (maxcount == mincount) {
                            arrays = SharpArrays.Join(new double[][] {maxValues}, new double[][] {minValues});
                            fix = 1;
                        } else
                           throw new ArgumentException("Different numbers of maximum (" + maxcount + ") and minimum (" + mincount + ") values found.");
                } else {
                    if (maxcount > 0 && mincount > 0 && axiscount > 0) {
                        if (maxcount == mincount && maxcount == axiscount) {
                            arrays = SharpArrays.Join(new double[][] {axisValues}, new double[][] {maxValues, minValues});
                            fix = 0;
                        } else
                           throw new ArgumentException("Different numbers of X/Y-axis (" + axiscount + "), maximum (" +
                               maxcount + ") and minimum (" + mincount + ") values found.");
                    } else {
                        // Reached when, for example, maxima and axis values are given without
                        // minima, or minima are given without maxima.
                        throw new ArgumentException("Indeterminate argument list to MinMax; array lengths: " +
                           SharpArrays.Format(SharpArrays.Join(maxcount, SharpArrays.Join(mincount,axiscount))));
                    }
                }
            }
        } else {
            // With all three arrays empty, they are passed on unchanged, and CH_CHK decides
            // whether anything is drawn.
            arrays = new double[][] {axisValues, maxValues, minValues};
            fix = 0;
        }
        if (! CH_CHK(arrays)) return;

        // Bit 131072 of the minmax style is passed to CH_FIX and also swaps the roles of the axes
        // below.
        double[,] Table = CH_FIX(fix, arrays, false, has(ch_minmaxstyle, 2), has(ch_minmaxstyle, 131072), false, false);
        bool cropped   = has(ch_minmaxstyle, (int)MinMaxChartStyles.CroppedAxes);
        bool framed    = has(ch_minmaxstyle, (int)MinMaxChartStyles.FrameAxes);
        bool exploded  = has(ch_minmaxstyle, (int)MinMaxChartStyles.ExplodeAxes);
        bool gridLines = has(ch_minmaxstyle, (int)MinMaxChartStyles.GridLines);
        bool noAxes    = has(ch_minmaxstyle, (int)MinMaxChartStyles.NoAxes);

        psb axes = new psb(), xTicks = new psb(), yTicks = new psb();
        // Borders, scaling, labels and axes are set up only on the first chart of a frame
        // (ch_State becomes 2). Later overlays reuse the existing scales, and axes, xTicks and
        // yTicks stay empty.
        if (ch_State != 2.0)
        {
	    bool doRev = has(ch_minmaxstyle, 131072);

            CH_BORDER ();

            // Column 1 of Table holds the positions and the remaining columns hold the max and min
            // values. With the reversed style the positions scale axis 2 and the values scale axis
            // 1.
            if (doRev) {
              CH_AUTO(2, SharpArrays.Index(Table, null, 1));
              CH_AUTO(1, addLowPoint(exploded, SharpArrays.Ravel(SharpArrays.Drop(1, Table, 2)))); }
            else {
              CH_AUTO(1, SharpArrays.Index(Table, null, 1));
              CH_AUTO(2, addLowPoint(exploded, SharpArrays.Ravel(SharpArrays.Drop(1, Table, 2)))); }

            CH_REGION(framed);
            ch_State = 2.0;
    
            CH_XLAB(1, exploded);
            CH_XCAP(exploded);
            xTicks = CH_XTIC(framed, exploded, gridLines);
            CH_YLAB(exploded);
            CH_YCAP(exploded);
            yTicks = CH_YTIC(framed, exploded, gridLines);
            axes = CH_AXES(framed, exploded, noAxes, false);
            CH_HEAD();
        }

        CH_XDTM(framed);
        CH_YDTM(framed);
        psb[] result = CH_MINMAX(Table);
        bool overlayGrid = has(ch_minmaxstyle, (int)MinMaxChartStyles.OverlayGrid);
        RunElements(result, axes, xTicks, yTicks, overlayGrid,framed,cropped,true);
        // Per-chart settings are cleared only after RunElements has used them.
        ClearUsed();
        }

    public void DrawGanttChart (double[] startValues, double[] endValues, int[] rowValues)
	{
	    DrawGanttChart (startValues, endValues, SharpArrays.Promote (rowValues));
	}

    /// <summary>
    /// Draws a Gantt chart with each bar in a row of its own, the first in row 1.
    /// </summary>
    public void DrawGanttChart (double[] startValues, double[] endValues)
	{
	    DrawGanttChart (startValues, endValues, new double [0]);
	}

    /// <summary>
    /// Draws a Gantt chart with a row for each task named, in the order they first appear,
    /// labelled by the names; bars with the same name share a row.
    /// </summary>
    public void DrawGanttChart (double[] startValues, double[] endValues, string[] tasks)
	{
	    DrawGanttChart (startValues, endValues, SharpArrays.Promote (ch_cat2value (2, tasks)));
	}

    public void DrawGanttChart (int[] startValues, int[] endValues, int[] rowValues)
	{
	    DrawGanttChart (SharpArrays.Promote (startValues), SharpArrays.Promote (endValues),
			    SharpArrays.Promote (rowValues));
	}

    public void DrawGanttChart (int[] startValues, int[] endValues)
	{
	    DrawGanttChart (SharpArrays.Promote (startValues), SharpArrays.Promote (endValues), new double [0]);
	}

    public void DrawGanttChart (int[] startValues, int[] endValues, string[] tasks)
	{
	    DrawGanttChart (SharpArrays.Promote (startValues), SharpArrays.Promote (endValues),
			    SharpArrays.Promote (ch_cat2value (2, tasks)));
	}

    /// <summary>
    /// Draws a Gantt chart: a horizontal bar for each task, from its start value to its end value
    /// along the x axis (numbers, or dates and times with the date styles of the x axis), in the
    /// row rowValues gives it up the y axis (1 for the first row; with no rows, bar 1 is in row
    /// 1, bar 2 in row 2, and so on). Rows are one unit apart, each labelled by the y labels set
    /// (the first for row 1) or else by its number, and the axis reaches half a row beyond the
    /// first and last, unless a y range is set. Bars are as thick as the bar widths set (in rows)
    /// or else one and a half value font sizes. A bar whose end is missing or equals its start
    /// is not drawn. A SplitBy of the bars draws each category in the next colour and pattern,
    /// with a key entry named by the category; otherwise all bars are one series. The style
    /// ValueTags writes the value tags set, or the row, on the bars. The vectors must have the
    /// same length; otherwise an ArgumentException is thrown.
    /// </summary>
    public void DrawGanttChart (double[] startValues, double[] endValues, double[] rowValues)
	{
	int bars = startValues.Length;
	if (0 == rowValues.Length)
	    rowValues = SharpArrays.Promote (SharpArrays.Range (bars));
	if (endValues.Length != bars || rowValues.Length != bars)
	    throw new ArgumentException ("Different numbers of start (" + bars + "), end (" + endValues.Length
					 + ") and row (" + rowValues.Length + ") values found.");
	double[][] arrays = new double[][] {rowValues, startValues, endValues};
	if (! CH_CHK (arrays)) return;
	double[,] Table = SharpArrays.Transpose (SharpArrays.Reshape (new int[] {3, bars}, SharpArrays.Enlist (arrays)));
	CH_SPLITBYSET (-1, bars);
	bool grid    = has(ch_ganttstyle, 1);
	bool overlay = has(ch_ganttstyle, 2);
	bool noaxes  = has(ch_ganttstyle, 8);
	bool explode = has(ch_ganttstyle, 16);
	bool frame   = has(ch_ganttstyle, 32);
	bool crop    = has(ch_ganttstyle, 64);

	psb axes = new psb(), xtics = new psb(), ytics = new psb();
	// The frame, scales and axes are set up only by the first chart of a frame; a Gantt chart
	// drawn over another keeps its scales.
	if (ch_State != 2.0)
	    {
	    double[] times = SharpArrays.Without (SharpArrays.Join (startValues, endValues), ch_missingvalue);
	    double[] rows = SharpArrays.Without (rowValues, ch_missingvalue);
	    int first = (int)Math.Min (1, Math.Floor (SharpArrays.MinReduce (SharpArrays.Join (1.0, rows))));
	    int last = (int)Math.Ceiling (SharpArrays.MaxReduce (SharpArrays.Join (1.0, rows)));
	    double[] yrange = ch_yrange, ytick = ch_ytick;
	    bool ypreset = ch_ytickpreset;
	    string[][] ylabels = ch_ylabels;
	    bool rowaxis = 0 == ch_yrange.Length;
	    if (rowaxis)
		{
		// A tick at each row, the ends half a row beyond the first and last, and the labels
		// set, or the row numbers, at the rows, none at the ends.
		ch_yrange = new double[] {first - 0.5, last + 0.5};
		ch_ytick = new double[] {1};
		ch_ytickpreset = false;
		string[][] shown = new string[][] {new string[] {""}};
		for (int row = first; row <= last; row++)
		    {
		    string[] label;
		    if (0 == ylabels.Length)
			label = new string[] {row.ToString ()};
		    else if (1 <= row && row <= ylabels.Length)
			label = ylabels[row - 1];
		    else
			label = new string[] {""};
		    shown = SharpArrays.Join (shown, new string[][] {label});
		    }
		ch_ylabels = SharpArrays.Join (shown, new string[][] {new string[] {""}});
		}
	    CH_BORDER ();
	    CH_AUTO (1, times);
	    CH_AUTO (2, rows);
	    CH_REGION (frame);
	    ch_State = 2.0;
	    CH_XLAB (1, explode);
	    CH_XCAP (explode);
	    xtics = CH_XTIC (frame, explode, grid);
	    CH_YLAB (explode);
	    CH_YCAP (explode);
	    ytics = CH_YTIC (frame, explode, grid);
	    axes = CH_AXES (frame, explode, noaxes, false);
	    CH_HEAD ();
	    if (rowaxis)
		{
		ch_yrange = yrange;
		ch_ytick = ytick;
		ch_ytickpreset = ypreset;
		ch_ylabels = ylabels;
		}
	    }
	psb[] result = CH_GANTT (ch_splitby, Table);
	RunElements (result, axes, xtics, ytics, overlay, frame, crop, true);
	ClearUsed ();
	}

    public void DrawMultiple (ChartType chartType, double[][] data)
	{
	    DrawMultiple (chartType, data, new double [0]);
	}

    public void DrawMultiple (ChartType chartType, int[][] data, int[] xValues)
	{
	    DrawMultiple (chartType, SharpArrays.Promote (data), SharpArrays.Promote (xValues));
	}

    public void DrawMultiple (ChartType chartType, int[][] data, double[] xValues)
	{
	    DrawMultiple (chartType, SharpArrays.Promote (data), xValues);
	}

    public void DrawMultiple (ChartType chartType, int[][] data)
	{
	    DrawMultiple (chartType, SharpArrays.Promote (data), new double [0]);
	}

    public void DrawMultiple (ChartType chartType, double[] data)
	{
	    // A single vector is first split into several datasets by outerSplit according to the
	    // chart type.
	    DrawMultiple (chartType, outerSplit (chartType, data), new double [0]);
	}

    public void DrawMultiple (ChartType chartType, int[] data)
	{
	    DrawMultiple (chartType, outerSplit (chartType, SharpArrays.Promote (data)), new double [0]);
	}

/**
   <summary>Draw one chart of the given type for each dataset, each in its own trellis cell or page.</summary>
   <param name='chartType'>One of <c>BarChart</c>, <c>DialChart</c>, <c>Histogram</c>, <c>LineGraph</c>, <c>PieChart</c>,
   <c>PolarChart</c>, <c>ScatterPlot</c>, <c>VennDiagram</c> or <c>XBarChart</c>; any other type draws an empty frame.</param>
   <param name='data'>An array of datasets; each dataset is drawn as a separate chart.</param>
   <param name='xValues'>Values for the horizontal axis, shared by every chart.</param>
   <family>drawing</family>
 */
    public void DrawMultiple (ChartType chartType, double[][] data, double[] xValues)
        {
        // Trellis style bit 8 puts each dataset on its own page; otherwise each dataset goes into
        // the next trellis cell. SetTrellis is sized to the number of datasets.
        bool trellisPages = has(ch_trellisstyle, 8);
        int pages = SharpArrays.Rows(data);
        SetTrellis(pages);

        string[] pagelabels;
        if (! SharpArrays.IsEmpty(ch_pagelabels))
                    pagelabels = SharpArrays.Reshape(pages, ch_pagelabels);
            else
                    pagelabels = SharpArrays.Reshape(pages, new string[] {""});

        // The split indices and split labels are copied before the loop so that each page can be
        // given its own slice and a fresh copy. This matters because the draw calls below may
        // change the fields.
        int[][] splitter = (int[][])ch_splitindex.Clone();
        string[][] splitterlabels = (string[][])ch_splitlabels.Clone();
  
        for (int index = 1; index <= pages; ++index)
        {
        // Each chart sees only the label for its own page.
        ch_pagelabels = new string[] {pagelabels[index - 1]};
        if (trellisPages)
            NewPage(has(ch_trellisstyle, 4));
        else
            NewCell();

        double[] series = data[index - 1];
        if (! SharpArrays.IsEmpty(splitter))
                ch_splitindex = new int[][] {splitter[index - 1]};
        ch_splitlabels = (string[][])splitterlabels.Clone();

	switch (chartType) {
		case ChartType.BarChart: {
			DrawBarChart (series);
			break;
			}
		case ChartType.DialChart: {
			DrawDialChart (series);
			break;
			}
                case ChartType.Histogram: {
                        DrawHistogram (series);
                        break;
			}
                case ChartType.LineGraph: {
                        DrawLineGraph (series, xValues);
                        break;
			}
                case ChartType.PieChart: {
                        DrawPieChart (series);
                        break;
                        }
		case ChartType.PolarChart: {
			DrawPolarChart (series, xValues);
			break;
			}
		case ChartType.ScatterPlot: {
			DrawScatterPlot (series, xValues);
			break;
			}

                case ChartType.VennDiagram: {
                        // Venn diagrams take the values rounded down.
                        DrawVennDiagram (SharpArrays.Floor(series));
                        break;
			}
                case ChartType.XBarChart: {
                        DrawXBarChart (series, xValues);
                        break;
			}
                default:
                        DrawFrame();
                        break;
        }
        // A key is redrawn for every page or cell when key texts exist.
        if (! SharpArrays.IsEmpty(ch_keys))
                DrawKey ();

	}
        }


/**
   <summary>Draw a note over the data frame of a chart.</summary>
   <param name='content'>The content of the note.</param>
   <param name='xPosition'>horizontal placement</param>
   <param name='yPosition'>vertical placement</param>
   <param name='angleFromHorizontal'>rotation</param>
   <param name='width'>The wrapping width.</param>
   <family>drawing</family>
  */
    public void DrawNote (string content, double xPosition, double yPosition, double angleFromHorizontal)
	{
	    DrawNote (content, xPosition, yPosition, angleFromHorizontal, 0);
	}

    public void DrawNote (string content, double xPosition, double yPosition)
	{
	    DrawNote (content, xPosition, yPosition, 0, 0);

	}
    /// <summary>
    /// The note is clipped to the crop area from FindCrop, and clipping is switched off again
    /// afterwards so that later drawing is not cut.
    /// </summary>
    public void DrawNote(string content,double xPosition,double yPosition, double angleFromHorizontal,double width)
    {
      PSB.cliprect (FindCrop(false));
      CH_NOTE(content,xPosition,yPosition, angleFromHorizontal,width);
      PSB.clipoff ();
      SignalRedraw();
    }

    /// <summary>
    /// Paints the paper background at most once. Once ch_paintedpaper is set, later calls do
    /// nothing, and this flag is also set when the pattern is 0 and nothing was painted.
    /// </summary>
    private void DrawPaper ()
    {
    int patsel = ch_paperpattern;
    double nib = ch_papernib;
    if (!ch_paintedpaper)
    {
        if (patsel > 0)
        {
        PSB.note("Paint the paper");
            PSB.setbackground (patsel, ch_papercolour);
            // This builds a 1x4 rectangle, 0 0 width height, covering the whole paper.
            double[,] Table = SharpArrays.Reshape(new int[] {1,4}, SharpArrays.Join(new int [] {0,0}, SharpArrays.Promote(ch_papersize)));
            PSB.pB(Table,ch_papercolour,patsel,nib, new int[0]);
        }
	ch_paintedpaper = true;
    }
  }

    public void DrawPieChart (double[] data)
    {
        DrawPieChart (data, new int [0]);
    }

    public void DrawPieChart (int[] data, int[] explode)
    {
        DrawPieChart (SharpArrays.Promote (data), explode);
    }

    public void DrawPieChart (int[] data)
    {
        DrawPieChart (SharpArrays.Promote (data), new int [0]);
    }

    public void DrawPieChart (double[] data, int[] explode)
    {
    if (! CH_CHK(data))
        return;

    double[,] Table;
    double[][] arrays = new double[1][];
    arrays[0] = data;
    Table = CH_FIX(0, arrays, false, false, false, false, false);

    // The border, name and heading are drawn only for the first chart in the frame.
    if (ch_State != 2.0)
    {
    CH_BORDER();
    CH_NAME();
    CH_HEAD();
    ch_State = 2.0;
    }

    CH_PIE(explode, SharpArrays.Ravel(Table));
    SignalRedraw();
    }

    /// <summary>
    /// Draws the frame, the headings and the plot region alone, as each chart begins; a frame that
    /// already holds a chart is left as it is.
    /// </summary>
    public void DrawFrame ()
    {
    if (ch_State != 2.0)
    {
    CH_BORDER();
    CH_NAME();
    CH_HEAD();
    CH_REGION(false);
    ch_State = 2.0;
    }
    SignalRedraw();
    }

    public void DrawPolarChart (double[][] data, int[] xValues)
	{
	    DrawPolarChart (data, SharpArrays.Promote (xValues));
	}

    public void DrawPolarChart (double[][] data)
	{
	    DrawPolarChart (data, new double [0]);
	}

    public void DrawPolarChart (double[] data, double[] xValues)
	{
	    double[][] omega = new double[1][];
	    omega[0] = data;
	    DrawPolarChart (omega, xValues);
	}

    public void DrawPolarChart (double[] data, int[] xValues)
	{
	    double[][] omega = new double[1][];
	    omega[0] = data;
	    DrawPolarChart (omega, SharpArrays.Promote (xValues));
	}

    public void DrawPolarChart (double[] data)
	{
	    double[][] omega = new double[1][];
	    omega[0] = data;
	    DrawPolarChart (omega, new double [0]);
	}

    public void DrawPolarChart (int[][] data, double[] xValues)
	{
	    DrawPolarChart (SharpArrays.Promote (data), xValues);
	}

    public void DrawPolarChart (int[][] data, int[] xValues)
	{
	    DrawPolarChart (SharpArrays.Promote (data), SharpArrays.Promote (xValues));
	}

    public void DrawPolarChart (int[][] data)
	{
	    DrawPolarChart (SharpArrays.Promote (data), new double [0]);
	}

    public void DrawPolarChart (int[] data, double[] xValues)
	{
	    double[][] omega = new double[1][];
	    omega[0] = SharpArrays.Promote (data);
	    DrawPolarChart (omega, xValues);
	}

    public void DrawPolarChart (int[] data, int[] xValues)
	{
	    double[][] omega = new double[1][];
	    omega[0] = SharpArrays.Promote (data);
	    DrawPolarChart (omega, SharpArrays.Promote (xValues));
	}

    public void DrawPolarChart (int[] data)
	{
	    double[][] omega = new double[1][];
	    omega[0] = SharpArrays.Promote (data);
	    DrawPolarChart (omega, new double [0]);
	}

    public void DrawPolarChart (double[][] data, double[] xValues)
      {
      if (! CH_CHK(data))
            return;

      bool useXasY;
      // Polar style bit 1 takes the angles from the first dataset, which is not drawn itself.
      if (has(ch_polarstyle, 1)) {
          xValues = SharpArrays.First(data);
          data = SharpArrays.Drop(1, data);
          useXasY = true;
      } else if (SharpArrays.IsEmpty (xValues)) {
          int n = data[0].Length;
          useXasY = false;
          // Without given angles, style 4 repeats 1..24 and style 8 repeats 1..360 up to n points.
          // Otherwise the angles are spread evenly, each point (i-1)*360/n. For example, n=4 gives
          // 0, 90, 180 and 270.
          if (has(ch_polarstyle, 4))
                  xValues = SharpArrays.Promote(SharpArrays.Reshape(n, SharpArrays.Range(24)));
          else if (has(ch_polarstyle, 8))
                xValues = SharpArrays.Promote(SharpArrays.Reshape(n, SharpArrays.Range(360)));
          else
             xValues = SharpArrays.Times(SharpArrays.Join(0,SharpArrays.Range(n-1)), SharpArrays.Divide(360,n));
      } else {
          // Given angles scale axis 1 only if the scales have not yet been set.
          if (ch_State < 1.5)
            CH_AUTO(1, xValues);
          useXasY = true;
      }

      // The angles become the first row, so in Table column 1 is the angle and the other columns
      // are the radii.
      data = SharpArrays.Join(new double[][] {xValues}, data);
      double[,] Table = CH_FIX(0, data, false, has(ch_polarstyle, 2), false, false, false);
      Table = CH_CLEAN(1, Table,  has(ch_polarstyle, 16),
		       has(ch_polarstyle, 32));

      // Data style bit 1 keeps the angle column and replaces the radii by running sums across the
      // series, so each series is drawn on top of the ones before it.
      if (has(ch_datastyle, 1)) {
          double[,] first = Table;
          Table = SharpArrays.Join(SharpArrays.Index (first, null, new int[] {1}), SharpArrays.SumScan(SharpArrays.Drop(1, Table, 2)));
      }

      if (ch_State < 1.5) {
        CH_BORDER();
        CH_NAME();
        CH_HEAD();
        // The top margin is raised by half the available height only while the radial scale is
        // computed, and then restored. This keeps the final margin as the caller set it.
        double trueMT = ch_margintop;
        double y = getAvailableArea()[1];
        ch_margintop += 0.5 * y;
        CH_AUTO(2, SharpArrays.Ravel(SharpArrays.Drop (1, Table, 2)));
        ch_margintop = trueMT;
        ch_State = 2.0;
      } else if (ch_State < 2.0) {
        double trueMT = ch_margintop;
        double y = getAvailableArea()[1];
        ch_margintop += 0.5 * y;
        CH_AUTO(2, SharpArrays.Ravel(SharpArrays.Drop(1, Table, 2)));
        ch_margintop = trueMT;
        ch_State = 2.0;
      }

      CH_POLAR(useXasY, Table);
      ClearUsed();
      SignalRedraw();
      }

/**
   <summary>Draw a 3D, contour, heat or response diagram.</summary>
   <param name='zValues'>The z-values of data field.</param>
   <param name='yValues'>Optional values for the rows of data; if empty, the row positions are used.</param>
   <param name='xValues'>Optional values for the columns of data; if empty, the column positions are used.</param>
   <family>drawing</family>
   <description><para>The method draws a response plot using the data in
   the argument, depicting elevation across two-dimensional space in 3-D.
   </para>
   </description>
 */
    public void DrawResponsePlot (int[][] zValues, int[] xValues, int[] yValues)
	{
	    DrawResponsePlot (SharpArrays.Promote (zValues), SharpArrays.Promote (xValues), SharpArrays.Promote (yValues));
	}

    public void  DrawResponsePlot (double[][] zValues, double[] xValues)
	{
	    DrawResponsePlot (zValues, xValues, new double [0]);
	}

    public void DrawResponsePlot (double[][] zValues)
	{
	    DrawResponsePlot (zValues, new double [0], new double [0]);
	}

    public void  DrawResponsePlot (int[][] zValues)
	{
	    DrawResponsePlot (SharpArrays.Promote (zValues),new double [0], new double [0]);
	}

    public void  DrawResponsePlot (double[][] zValues, double[] xValues, double[] yValues)
    {
    if (! CH_CHK(zValues))
        return;

    bool showAxes;
    double[,] zArray = CH_FIX (0, zValues, false, false, false, false, false);

    // Dim holds the reversed shape of zArray. Dim[1] counts the x positions and Dim[0] the y
    // positions, and empty x or y values default to those positions.
    int[] Dim = SharpArrays.Reverse (SharpArrays.Shape (zArray));
    if (SharpArrays.IsEmpty(xValues))
        xValues = SharpArrays.Promote(SharpArrays.Range(Dim[1]));
    if (SharpArrays.IsEmpty(yValues))
        yValues = SharpArrays.Promote(SharpArrays.Range(Dim[0]));

    // ch_State 3 means a 3-D frame is already drawn, so only the stored scale and offset in ch_3D
    // are applied again. The grestore further down undoes this gsave.
    if (ch_State != 3.0)
    {
        CH_BORDER();
        CH_NAME();
        CH_AUTO(1, xValues);
        CH_AUTO(2, yValues);
        // ForceZero puts 0 on the z axis.
        CH_AUTO(3, has(ch_responsestyle, 4) ? SharpArrays.Join(0, SharpArrays.Ravel(zArray)) : SharpArrays.Ravel(zArray));
        CH_HEAD();
        // Response style bit 4096 turns off the axes and their 3-D labels.
        showAxes = !has(ch_responsestyle, (int)ResponsePlotStyles.NoAxes);
        bool flatText = has(ch_responsestyle, (int)ResponsePlotStyles.FlatText);

	bool walls     = has(ch_responsestyle, (int)ResponsePlotStyles.WallShading);
        bool gridLines = has(ch_responsestyle, (int)ResponsePlotStyles.GridLines);
        // The scale bar stands in a strip at the right of the available area, so the 3-D frame
        // is fitted to the area without it.
        double strip = has(ch_responsestyle, 2048) ? ContourbarWidth() : 0;
        ch_marginright += strip;
        CH_GRID3D (1,showAxes,  walls, gridLines, false);
        if (showAxes)
            CH_LAB3D (flatText, 1);
        ch_marginright -= strip;
    }
    else
    {
    PSB.note ("Re-apply 3D transform");
    PSB.gsave ();
    PSB.scale (ch_3D[0], ch_3D[0]);
    PSB.translate (ch_3D[1], ch_3D[2]);
    }
    ch_State = 3.0;

    bool tiles    = has(ch_responsestyle, (int)ResponsePlotStyles.TiledSurface);
    bool altitude = has(ch_responsestyle, (int)ResponsePlotStyles.AltitudeShading);
    int  density  = 1;
    bool curves   = has(ch_responsestyle, (int)ResponsePlotStyles.Curves);
    bool contours = has(ch_responsestyle, (int)ResponsePlotStyles.Contours);
            PSB.Chain(CH_RESP(xValues, yValues, zArray, tiles, altitude, contours,
    		   curves, density, has(ch_responsestyle, 1024)));
    PSB.note ("Back out 3D shift (resp)");
    PSB.grestore ();
    // The contour bar is added after grestore, so it is drawn outside the 3-D transform.
    if (has(ch_responsestyle, 2048))
        AddContourbar(PSB, ch_altitudecalc);

    SignalRedraw();

    }

    /// <summary>
    /// Draws a bubble chart of one series: a bubble at each x,y whose size shows the matching
    /// value of sizes. See the main overload.
    /// </summary>
    public void DrawBubbleChart (double[] yValues, double[] xValues, double[] sizes)
    {
        DrawBubbleChart (new double[][] {yValues}, xValues, sizes);
    }

    public void DrawBubbleChart (double[] yValues, int[] xValues, double[] sizes)
    {
        DrawBubbleChart (new double[][] {yValues}, SharpArrays.Promote (xValues), sizes);
    }

    public void DrawBubbleChart (double[] yValues, string[] xCategories, double[] sizes)
    {
        DrawBubbleChart (new double[][] {yValues}, ch_cat2value (1, xCategories), sizes);
    }

    /// <summary>
    /// Draws a bubble chart of one series against the positions 1, 2, ... (from the index
    /// origin) along x.
    /// </summary>
    public void DrawBubbleChart (double[] yValues, double[] sizes)
    {
        DrawBubbleChart (new double[][] {yValues}, new double [0], sizes);
    }

    public void DrawBubbleChart (int[] yValues, int[] xValues, int[] sizes)
    {
        DrawBubbleChart (new double[][] {SharpArrays.Promote (yValues)}, SharpArrays.Promote (xValues), SharpArrays.Promote (sizes));
    }

    public void DrawBubbleChart (int[] yValues, string[] xCategories, int[] sizes)
    {
        DrawBubbleChart (new double[][] {SharpArrays.Promote (yValues)}, ch_cat2value (1, xCategories), SharpArrays.Promote (sizes));
    }

    public void DrawBubbleChart (int[] yValues, int[] sizes)
    {
        DrawBubbleChart (new double[][] {SharpArrays.Promote (yValues)}, new double [0], SharpArrays.Promote (sizes));
    }

    public void DrawBubbleChart (double[][] yValues, int[] xValues, double[] sizes)
    {
        DrawBubbleChart (yValues, SharpArrays.Promote (xValues), sizes);
    }

    /// <summary>
    /// Draws a bubble chart: a scatter plot of each series of yValues against xValues (or
    /// against 1, 2, ... when there are none) whose points are bubbles sized by sizes, one size
    /// for each row, shared by the series. The area of a bubble is in proportion to the
    /// magnitude of its size, or, with the style RadialScaling, its radius. The largest bubble
    /// has a marker scale of a thirty-sixth of the shorter side of the plot area (times the
    /// first marker scale set), which makes it about a tenth of that side across. A size of 0
    /// or a missing size gives no bubble; with no sizes at all every point has the marker scale
    /// set. The bubbles are filled circles, or with the style Markers the markers of the
    /// series. The other styles are those of a scatter plot: halos, lines or curves through the
    /// points, value tags, a fitted model and its equation, and the axes. The marker scales set
    /// for other charts are kept.
    /// </summary>
    public void DrawBubbleChart (double[][] yValues, double[] xValues, double[] sizes)
    {
        double[] scales = SharpArrays.Magnitude (sizes);
        scales = SharpArrays.Times (scales, SharpArrays.Not (SharpArrays.Or (isMissing (sizes), SharpArrays.Not (Finite (scales)))));
        if (0 == scales.Length)
            scales = ch_markerscales;
        else if (0 < SharpArrays.MaxReduce (scales))
        {
            scales = SharpArrays.Divide (scales, SharpArrays.MaxReduce (scales));
            if (!has (ch_bubblestyle, 256))
                scales = SharpArrays.Power (scales, 0.5);
            double biggest = SharpArrays.MinReduce (getAvailableArea ()) / 36;
            if (0 < ch_markerscales.Length)
                biggest = biggest * ch_markerscales[0];
            scales = SharpArrays.Times (biggest, scales);
        }
        double[] markerscales = ch_markerscales;
        int[] markers = ch_Markers;
        ch_markerscales = scales;
        if (!has (ch_bubblestyle, 16))
            ch_Markers = new int[] {11};
        try
        {
            Plot (yValues, xValues, "bubble");
        }
        finally
        {
            ch_markerscales = markerscales;
            if (!has (ch_bubblestyle, 16))
                ch_Markers = markers;
        }
    }

/**
   <summary>Draw a cloud chart.</summary>
   <param name='zValues'>The height of each point.</param>
   <param name='xValues'>The x position of each point.</param>
   <param name='yValues'>The y position of each point.</param>
   <family>drawing</family>
   <description><para>The method draws a cloud of points in 3-D, as markers, optionally
   joined by lines and standing on risers, with a surface fitted through them (TrendSurface:
   weighted by distance; ModelFit: a polynomial in x and y of the orders SetOrderOfFit sets)
   drawn as a mesh whose spacing MeshDensity sets.</para>
   </description>
 */
    public void DrawCloudChart (int[] zValues, int[] xValues, int[] yValues)
    {
        DrawCloudChart (SharpArrays.Promote (zValues), SharpArrays.Promote (xValues), SharpArrays.Promote (yValues));
    }

    public void DrawCloudChart (double[] zValues, int[] xValues, int[] yValues)
    {
        DrawCloudChart (zValues, SharpArrays.Promote (xValues), SharpArrays.Promote (yValues));
    }

    public void DrawCloudChart (int[] zValues, double[] xValues, double[] yValues)
    {
        DrawCloudChart (SharpArrays.Promote (zValues), xValues, yValues);
    }

    public void DrawCloudChart (double[] zValues, double[] xValues, double[] yValues)
    {
        double[][] columns = new double[][] { xValues, yValues, zValues };
        if (! CH_CHK (columns))
            return;
        if (zValues.Length != xValues.Length || zValues.Length != yValues.Length)
        {
            throw new ArgumentException ("Cloud chart data have different lengths: " + zValues.Length + " heights, " +
                xValues.Length + " x values and " + yValues.Length + " y values.");
        }
        // One row {x, y, z} per point; Indexed puts the points at x = 1, 2, ... A point missing
        // any value is left out.
        double[,] points = CH_FIX (0, columns, false, has (ch_cloudstyle, 2), false, false, false);
        points = SharpArrays.CompressFirst (SharpArrays.Not (SharpArrays.OrReduce (SharpArrays.MemberOf (points, ch_missingvalue))), points);
        double[] x = SharpArrays.Index (points, null, 1);
        double[] y = SharpArrays.Index (points, null, 2);
        double[] z = SharpArrays.Index (points, null, 3);
        bool surface = has (ch_cloudstyle, 1024) || has (ch_cloudstyle, 2048);
        bool scalebar = has (ch_cloudstyle, 131072);
        double[][] mesh = new double[0][];
        double[,] heights = new double[0, 0];

        // ch_State 3 means a 3-D frame is already drawn; its scale and offset are applied again.
        if (ch_State != 3.0)
        {
            CH_BORDER ();
            CH_NAME ();
            CH_AUTO (1, x);
            CH_AUTO (2, y);
            // The fitted surface takes part in the z scale, so that it stays inside the frame.
            if (surface && 0 < z.Length)
            {
                mesh = CH_MESHDENSITY (ch_xtickcalc, ch_ytickcalc, ch_meshdensity);
                heights = CH_CLOUDFIT (x, y, z, mesh[0], mesh[1]);
                CH_AUTO (3, SharpArrays.Join (z, SharpArrays.Ravel (heights)));
            }
            else
                CH_AUTO (3, z);
            CH_HEAD ();
            bool axes = ! has (ch_cloudstyle, 262144);
            double strip = scalebar ? ContourbarWidth () : 0;
            ch_marginright += strip;
            CH_GRID3D (1, axes, has (ch_cloudstyle, 4), has (ch_cloudstyle, 8), false);
            if (axes)
                CH_LAB3D (has (ch_cloudstyle, 524288), 1);
            ch_marginright -= strip;
        }
        else
        {
            PSB.note ("Re-apply 3D transform");
            PSB.gsave ();
            PSB.scale (ch_3D[0], ch_3D[0]);
            PSB.translate (ch_3D[1], ch_3D[2]);
        }
        ch_State = 3.0;

        // The points take the next style of each cycle; a fitted surface the one after.
        System.Drawing.Color colour = ch_Colours[0];
        int line = ch_Lines[0];
        int marker = ch_Markers[0];
        double nib = ch_Nibs[0];
        int[] effects = SharpArrays.IsEmpty (ch_Effects) ? new int[0] : SharpArrays.Take (1, ch_Effects);
        bool lines = has (ch_cloudstyle, 128);
        bool markers = ! has (ch_cloudstyle, 32);
        ch_Colours = (System.Drawing.Color[]) SharpArrays.Rotate (1, (Array) ch_Colours);
        ch_Effects = SharpArrays.Rotate (1, ch_Effects);
        ch_Nibs = SharpArrays.Rotate (1, ch_Nibs);
        if (lines)
            ch_Lines = SharpArrays.Rotate (1, ch_Lines);
        if (markers)
            ch_Markers = SharpArrays.Rotate (1, ch_Markers);

        if (surface && 0 < z.Length)
        {
            if (0 == mesh.Length)
            {
                mesh = CH_MESHDENSITY (ch_xtickcalc, ch_ytickcalc, ch_meshdensity);
                heights = CH_CLOUDFIT (x, y, z, mesh[0], mesh[1]);
            }
            // ProjectContours draws the contours of the surface on the floor, beneath it.
            if (has (ch_cloudstyle, 8192))
                PSB.Chain (CH_CONTOUR (mesh[0], mesh[1], ch_ztickcalc, heights, has (ch_cloudstyle, 16), true));
            PSB.note ("Fitted surface");
            PSB.Chain (CH_MESH (mesh[0], mesh[1], ch_ztickcalc, heights, ch_meshdensity));
        }

        // The points in 3-D units, from the first tick of each axis.
        double[,] xyz = SharpArrays.Join (SharpArrays.Times (ch_Xscl, SharpArrays.Minus (x, ch_xtickcalc[0])),
            SharpArrays.Laminate (1.5, SharpArrays.Times (ch_Yscl, SharpArrays.Minus (y, ch_ytickcalc[0])),
                SharpArrays.Times (ch_Zscl, SharpArrays.Minus (z, ch_ztickcalc[0]))));
        int count = SharpArrays.Rows (xyz);
        PSB.note ("Cloud of points");
        if (0 < count && has (ch_cloudstyle, 256))
        {
            // Each riser drops from its point to the floor.
            double[,] risers = SharpArrays.Join (xyz, SharpArrays.Join (SharpArrays.Index (xyz, null, new int[] { 1, 2 }), SharpArrays.Reshape (count, 0d)));
            PSB.pT (CH_SEGS3D (risers), colour, 1, nib, false);
        }
        CH_SERIES (PSB, 1, lines ? 1 : 0, markers ? 1 : 0, count);
        if (1 < count && lines)
        {
            PSB.newpath ();
            if (has (ch_cloudstyle, 16))
            {
                PSB.setpencolour (colour);
                PSB.setlinestyle (line);
                PSB.setcrisp (false);
                PSB.setlinewidth (nib);
                CH_CURVES (PSB, ch_flex (), CH_PSP (xyz), false);
            }
            else
                PSB.pL (CH_PSP (xyz), colour, line, nib, effects, false);
            PSB.setsquare (false);
            PSB.stroke ();
        }
        if (0 < count && markers)
        {
            // Markers grow and shrink with the perspective at their point, and like the labels
            // of the frame they shrink only by the square root of its scale.
            double[] scales = SharpArrays.Times (SharpArrays.Reshape (count, ch_markerscales), SharpArrays.Divide (CH_PSCL (xyz), SharpArrays.Power (ch_3D[0], 0.5)));
            PSB.pM (SharpArrays.Join (scales, CH_PSP (xyz)), colour, marker, has (ch_cloudstyle, 64), nib, effects, false);
        }
        CH_NEXTSERIES (PSB);
        PSB.note ("Back out 3D shift (cloud)");
        PSB.grestore ();
        // The scale bar is added after grestore, so it is drawn outside the 3-D transform.
        if (scalebar)
            AddContourbar (PSB, ch_altitudecalc);
        SignalRedraw ();
    }

    /// <summary>
    /// The surface fitted through the points {x, y, z} of a cloud chart, at each x of xMesh by
    /// each y of yMesh (one row per x): for ModelFit the least-squares polynomial with a term
    /// x^i y^j for every i and j up to the orders SetOrderOfFit sets, otherwise (TrendSurface)
    /// the mean of the heights weighted by distance (CH_GRIDDATA). Too few points for the
    /// polynomial give the weighted mean too.
    /// </summary>
    private double[,] CH_CLOUDFIT (double[] x, double[] y, double[] z, double[] xMesh, double[] yMesh)
    {
        int[] order = SharpArrays.Reshape (2, ch_orderoffit);
        int terms = (1 + order[0]) * (1 + order[1]);
        if (! has (ch_cloudstyle, 2048) || z.Length < terms)
            return CH_GRIDDATA (x, y, z, xMesh, yMesh);
        // x and y are taken about their middles and over their half ranges, so the powers stay
        // of a size.
        double[] xm = new double[] { 0.5 * (SharpArrays.MinReduce (x) + SharpArrays.MaxReduce (x)), SharpArrays.Max (1e-9, 0.5 * (SharpArrays.MaxReduce (x) - SharpArrays.MinReduce (x))) };
        double[] ym = new double[] { 0.5 * (SharpArrays.MinReduce (y) + SharpArrays.MaxReduce (y)), SharpArrays.Max (1e-9, 0.5 * (SharpArrays.MaxReduce (y) - SharpArrays.MinReduce (y))) };
        double[,] design = new double[z.Length, terms];
        for (int k = 0; k < z.Length; k++)
        {
            for (int i = 0; i <= order[0]; i++)
                for (int j = 0; j <= order[1]; j++)
                    design[k, i * (1 + order[1]) + j] = Math.Pow ((x[k] - xm[0]) / xm[1], i) * Math.Pow ((y[k] - ym[0]) / ym[1], j);
        }
        double[] coefficients = SharpArrays.MatrixDivide (z, design);
        double[,] heights = new double[xMesh.Length, yMesh.Length];
        for (int a = 0; a < xMesh.Length; a++)
        {
            for (int b = 0; b < yMesh.Length; b++)
            {
                double sum = 0;
                for (int i = 0; i <= order[0]; i++)
                    for (int j = 0; j <= order[1]; j++)
                        sum += coefficients[i * (1 + order[1]) + j] * Math.Pow ((xMesh[a] - xm[0]) / xm[1], i) * Math.Pow ((yMesh[b] - ym[0]) / ym[1], j);
                heights[a, b] = sum;
            }
        }
        return heights;
    }

    public void DrawScatterPlot (double[][] yValues, int[] xValues)
    {
        DrawScatterPlot (yValues, SharpArrays.Promote(xValues));
    }

    public void DrawScatterPlot (int[][] yValues, double[] xValues)
    {
        DrawScatterPlot (SharpArrays.Promote(yValues), xValues);
    }

    public void DrawScatterPlot (int[][] yValues, int[] xValues)
    {
        DrawScatterPlot (SharpArrays.Promote(yValues), SharpArrays.Promote (xValues));
    }

    public void DrawScatterPlot (double[] yValues, double[] xValues)
    {
        double[][] omega = new double[1][];
        omega[0] = yValues;
        DrawScatterPlot (omega, xValues);
    }

    public void DrawScatterPlot (double[] yValues, int[] xValues)
    {
        double[][] omega = new double[1][];
        omega[0] = yValues;
        DrawScatterPlot (omega, SharpArrays.Promote (xValues));
    }
    public void DrawScatterPlot (double[] yValues, string[] xCategories)
    {
        double [][] omega = new double [1][];
	omega[0] = yValues;
	DrawScatterPlot (omega, ch_cat2value (1, xCategories));
    }

    public void DrawScatterPlot (double[] yValues)
    {
        double[][] omega = new double[1][];
        omega[0] = yValues;
        DrawScatterPlot (omega, new double [0]);
    }

    public void DrawScatterPlot (int[] yValues, double[] xValues)
    {
        double[][] omega = new double[1][];
        omega[0] = SharpArrays.Promote (yValues);
        DrawScatterPlot (omega, xValues);
    }

    public void DrawScatterPlot (int[] yValues, int[] xValues)
    {
        double[][] omega = new double[1][];
        omega[0] = SharpArrays.Promote (yValues);
        DrawScatterPlot (omega, SharpArrays.Promote (xValues));
    }
    public void DrawScatterPlot (int[] yValues, string[] xCategories)
    {
        double [][] omega = new double [1][];
	omega[0] = SharpArrays.Promote (yValues);
	DrawScatterPlot (omega, ch_cat2value (1, xCategories));
    }

    public void DrawScatterPlot (int[] yValues)
    {
        double[][] omega = new double[1][];
        omega[0] = SharpArrays.Promote (yValues);
        DrawScatterPlot (omega, new double [0]);
    }

    public void DrawScatterPlot (double[][] yValues, double[] xValues)
    {
        Plot(yValues, xValues, "scatter");
    }

/**
   <summary>Draw a contour plot.</summary>
   <param name='zValues'>The height at each point.</param>
   <param name='xValues'>The x position of each point.</param>
   <param name='yValues'>The y position of each point.</param>
   <family>drawing</family>
   <description><para>The method draws the heights of a set of points on x and y axes as
   contour lines, one at each tick of the z axis (SetZRange, SetZTickMarks), optionally with
   the points marked, their heights as value tags, the areas between the lines shaded in the
   altitude colours and a scale bar of those colours. The points may fill a grid or lie
   anywhere.</para>
   </description>
 */
    public void DrawContourPlot (int[] zValues, int[] xValues, int[] yValues)
    {
        DrawContourPlot (SharpArrays.Promote (zValues), SharpArrays.Promote (xValues), SharpArrays.Promote (yValues));
    }

    public void DrawContourPlot (double[] zValues, int[] xValues, int[] yValues)
    {
        DrawContourPlot (zValues, SharpArrays.Promote (xValues), SharpArrays.Promote (yValues));
    }

    public void DrawContourPlot (int[] zValues, double[] xValues, double[] yValues)
    {
        DrawContourPlot (SharpArrays.Promote (zValues), xValues, yValues);
    }

    public void DrawContourPlot (double[] zValues, double[] xValues, double[] yValues)
    {
        if (zValues.Length != xValues.Length || zValues.Length != yValues.Length)
        {
            throw new ArgumentException ("Contour plot data have different lengths: " + zValues.Length + " heights, " +
                xValues.Length + " x values and " + yValues.Length + " y values.");
        }
        // A point missing any of its three values is left out, so that the heights stay paired
        // with the points that CH_PLOT keeps.
        bool[] ok = SharpArrays.Not (SharpArrays.Or (isMissing (xValues), SharpArrays.Or (isMissing (yValues), isMissing (zValues))));
        ch_zvalues = SharpArrays.Compress (ok, zValues);
        // The z ticks are the contour levels.
        CH_AUTO (3, ch_zvalues);
        bool scalebar = has (ch_contourstyle, 8192);
        // The scale bar stands in a strip at the right of the available area, which the axes of
        // a new frame leave clear.
        double strip = scalebar && ch_State < 2 ? ContourbarWidth () : 0;
        ch_marginright += strip;
        try
        {
            Plot (new double[][] { SharpArrays.Compress (ok, yValues) }, SharpArrays.Compress (ok, xValues), "contour");
        }
        finally
        {
            ch_marginright -= strip;
        }
        if (scalebar && has (ch_contourstyle, 1024))
        {
            AddContourbar (PSB, ch_altitudecalc);
        }
        SignalRedraw ();
    }

/**
   <summary>Draw a step chart.</summary>
   <param name='data'>The source of the step chart.</param>
   <param name='stepStartValues'>The horizontal start values of each step in the step chart.</param>
   <family>drawing</family>
 */
    public void DrawStepChart (double[] data, int[] stepStartValues)
	{
	    DrawStepChart (data, SharpArrays.Promote(stepStartValues));
	}

    public void DrawStepChart (double[] data)
	{
	    DrawStepChart (data, new double [0]);
	}
    public void DrawStepChart (int[] data, double[] stepStartValues)
	{
	    DrawStepChart (SharpArrays.Promote (data), stepStartValues);
	}

    public void DrawStepChart (int[] data, int[] stepStartValues)
	{
	    DrawStepChart (SharpArrays.Promote (data), SharpArrays.Promote (stepStartValues));
	}

    public void DrawStepChart (int[] data)
	{
	    DrawStepChart (SharpArrays.Promote (data), new double [0]);
	}

    public void DrawStepChart (double[] data, double[] stepStartValues)
    {
        if (! CH_CHK(data))
                return;

        int dataActualSize = data.Length;
        int dataStretchSize = dataActualSize;
        // When grouping applies, the data are first aggregated, so the length checks below use the
        // aggregated count.
        bool grouped = CH_GROUPBYSET(-1,dataStretchSize);
        if(grouped) {
            double[,] DataSet = SharpArrays.Laminate(1.5,data);
            // The groups are the step positions, so their labels go on the position axis: y for
            // horizontal steps (style bit 1), x otherwise.
            data = SharpArrays.Ravel(CH_AGGR(DataSet, has(ch_stepstyle, 1)));
            dataActualSize = data.Length;
            }
        CH_CLEARGROUPS();
        // Value tags must be absent or have exactly one tag per data value.
        dataStretchSize = ch_valuetags.Length;
	if (! SharpArrays.MemberOf (dataStretchSize, SharpArrays.Join(0, dataActualSize))) {
	    throw new ArgumentException("Step data and associated value tags have different lengths: " +
		      dataActualSize + " and " + dataStretchSize + ".");
	}
	int dataxActualSize = stepStartValues.Length;

	// The start values may be absent, one per value, or one more than the values. For example, 3
	// values allow 0, 3 or 4 start values.
	if (! SharpArrays.MemberOf (dataxActualSize, SharpArrays.Join (0, SharpArrays.Plus (dataActualSize, new int [] {0, 1})))) {
	    throw new ArgumentException("Step data and associated X-value vector have incompatible lengths: " +
		      dataActualSize + " and " + dataxActualSize + ".");
	}
        bool toApply = true;
        double[][] AAA;
	if (0 < dataxActualSize) {
	    // With one extra start value, the last data value is repeated so that the final step runs
	    // to the extra x, giving 3 values and 4 x-values -> 4 pairs. toApply then tells the step
	    // builders that the data were padded.
	    if (dataActualSize < dataxActualSize) {
                data = SharpArrays.Join(data, SharpArrays.First(SharpArrays.Reverse(data)));
                toApply = false;
            }
            stepStartValues = SharpArrays.Take(SharpArrays.Max(dataxActualSize, dataActualSize), stepStartValues);
            AAA = SharpArrays.Join(new double[][] {stepStartValues}, new double[][] {data});
        } else {
            // Without start values, the steps sit at positions 1..n.
            stepStartValues = SharpArrays.Promote(SharpArrays.Range(dataActualSize));
            AAA = SharpArrays.Join(new double[][] {stepStartValues}, new double[][] {data});
        }
        double[,] Table = CH_FIX(0, AAA, false, has(ch_stepstyle, 2), false, false, false);
        // OK flags the positions whose column holds no missing value. These are passed to the step
        // builders.
        bool[] OK = SharpArrays.AndReduce(SharpArrays.Not(SharpArrays.MemberOf(Table, ch_missingvalue)));
        bool cropped   = has(ch_stepstyle, (int)StepChartStyles.CroppedAxes);
        bool gridLines = has(ch_stepstyle, (int)StepChartStyles.GridLines);
        bool framed    = has(ch_stepstyle, (int)StepChartStyles.FrameAxes);
        bool exploded  = has(ch_stepstyle, (int)StepChartStyles.ExplodeAxes);
        bool noAxes    = has(ch_stepstyle, (int)StepChartStyles.NoAxes);
        psb axes = new psb(), xTicks = new psb(), yTicks = new psb();
        // Unlike DrawMinMaxChart, the axes are set up while the state is below 2, so a partly
        // scaled frame is also completed here.
        if (ch_State < 2.0)
        {
        CH_BORDER();
        // Step style bit 1 draws horizontal steps, with positions on axis 2 and values on axis 1.
        if (has(ch_stepstyle, 1))
        {
            CH_AUTO(2, SharpArrays.Index (Table, null, 1));
            CH_AUTO(1, SharpArrays.Ravel(SharpArrays.Drop(1, Table, 2)));
        }
        else
        {
            CH_AUTO(1, SharpArrays.Index (Table, null, 1));
            CH_AUTO(2, SharpArrays.Ravel(SharpArrays.Drop(1, Table, 2)));
        }

        CH_REGION(framed);
        ch_State = 2.0;
        CH_HEAD();
        axes = CH_AXES(framed, exploded, noAxes, false);
        CH_XLAB(1, exploded);
        CH_XCAP(exploded);
        xTicks = CH_XTIC(framed, exploded,gridLines);
        CH_YLAB(exploded);
        CH_YCAP(exploded);
        yTicks = CH_YTIC(framed,exploded, gridLines);
    	}

        bool shaded = has(ch_stepstyle, (int)StepChartStyles.SurfaceShading);
        bool risers = has(ch_stepstyle, (int)StepChartStyles.Risers);
        bool segmentLines = has(ch_stepstyle, (int)StepChartStyles.SegmentLines);
        bool valueTags = has(ch_stepstyle, (int)StepChartStyles.ValueTags);
        psb[] result;

        if (has(ch_stepstyle, 1))
        {
           result = CH_HSTEP(Table, OK, shaded, risers, segmentLines,
                   valueTags, toApply);
        }
         else
         {
            result = CH_STEP(Table, OK, shaded, risers, segmentLines,
                   valueTags, toApply);
         }

         bool overlayGrid = has(ch_stepstyle, (int)StepChartStyles.OverlayGrid);
         RunElements(result, axes, xTicks, yTicks, overlayGrid, framed, cropped,
            true);
         ClearUsed();
    }

/**
   <summary>Construct a table.</summary>
   <param name='data'>The table to draw.</param>
   <family>drawing</family>
   <description><para>
   The method renders a data table as a two-dimensional display of values
   organised into rows and columns, with optional column headings and optional
   row labels.
   </para>
   </description>
 */

    public void DrawTable (string[] data)
	{
	    string[][] omega = new string[1][];
	    omega[0] = data;
	    DrawTable (omega);
	}

    /**
   <summary>Construct a table.</summary>
   <param name='data'>The table to draw.</param>
   <family>drawing</family>
   <description><para>
   The method renders a data table as a two-dimensional display of values
   organised into rows and columns, with optional column headings and optional
   row labels.
   </para>
   </description>
 */
    public void DrawTable (double[][] data)
    {
    MakeTable(data);
    }

    /**
   <summary>Construct a table.</summary>
   <param name='data'>The table to draw.</param>
   <family>drawing</family>
   <description><para>
   The method renders a data table as a two-dimensional display of values
   organised into rows and columns, with optional column headings and optional
   row labels.
   </para>
   </description>
 */
    public void DrawTable (double[] data)
	{
	    double[][] omega = new double[1][];
	    omega[0] = data;
	    MakeTable (omega);
	}

    /**
   <summary>Construct a table.</summary>
   <param name='data'>The table to draw.</param>
   <family>drawing</family>
   <description><para>
   The method renders a data table as a two-dimensional display of values
   organised into rows and columns, with optional column headings and optional
   row labels.
   </para>
   </description>
 */
    public void DrawTable (int[][] data)
	{
	    MakeTable (SharpArrays.Promote (data));
	}

    /**
   <summary>Construct a table.</summary>
   <param name='data'>The table to draw.</param>
   <family>drawing</family>
   <description><para>
   The method renders a data table as a two-dimensional display of values
   organised into rows and columns, with optional column headings and optional
   row labels.
   </para>
   </description>
 */
    public void DrawTable (int[] data)
    {
        double[][] temp = new double [1][];
        temp[0] = SharpArrays.Promote (data);
        MakeTable (temp);
    }

/**
   <summary>Construct a table.</summary>
   <param name='tabledata'>The table to draw.</param>
   <family>drawing</family>
   <description><para>
   The method renders a data table as a two-dimensional display of values
   organised into rows and columns, with optional column headings and optional
   row labels.
   </para>
   </description>
 */
    public void DrawTable (string[][] tabledata)
    {

    int columns, rows;
    string[,] newarr;
    string[] filler = new string[] {ch_notapplicable};
    // Data style bit 2 treats each inner array as a column; otherwise each is a row. The lists may
    // be of different lengths, and the gaps are filled with ch_notapplicable.
    if (has(ch_datastyle, 2))
    {
    /* Columns */
                columns = SharpArrays.Rows(tabledata);
                rows = SharpArrays.MaxReduce(DrawTable_d1Each(tabledata));
                newarr = SharpArrays.Reshape(new int[] {columns,rows}, filler);

        for (int i = 1; i <= columns; ++i) {
                    string[] thisrow = tabledata[i - 1];
            MatrixAmend(newarr, i, SharpArrays.Range(thisrow.Length), (string[])thisrow.Clone());
        }
    }
    else
    {
    /* Rows */

                rows = SharpArrays.Rows(tabledata);
                columns = SharpArrays.MaxReduce(DrawTable_d4Each(tabledata));
                newarr = SharpArrays.Reshape(new int[] {columns,rows}, filler);

        for (int i = 1; i <= rows; ++i)
	    {
                    string[] thiscolumn = tabledata[i - 1];
	    MatrixAmend (newarr, SharpArrays.Range(thiscolumn.Length), i,(string[])thiscolumn.Clone());
	    }
            }
    tabledata = splitEach(SharpArrays.Ravel(newarr));
    CH_TABLE (tabledata, columns, rows);
    SignalRedraw();
    }


    private int DrawTable_d1 (string[] omega)
    {
        return SharpArrays.Rows(omega);
    }
    private int[] DrawTable_d1Each (string[][] myrarg)
    {
        int[] myra = new int[myrarg.Length];
        for (int i = 0; i < myrarg.Length; ++i) {
            myra[i] = DrawTable_d1(myrarg[i]);
        }
        return myra;
    }
    /// <summary>
    /// row and the entries of colvec are 1-based, so each is lowered by one before indexing. data
    /// must be at least as long as colvec.
    /// </summary>
    private static string[] MatrixAmend (string[,] target, int row, int[] colvec, string[] data)
    {
        for (int i = 0; i < colvec.Length; ++i)
	    target[row - 1, colvec[i] - 1] = data[i];

	return data;
    }
    private int DrawTable_d4 (string[] omega)
    {
        return SharpArrays.Rows(omega);
    }
    private int[] DrawTable_d4Each (string[][] myrarg)
    {
        int[] myra = new int[myrarg.Length];
        for (int i = 0; i < myrarg.Length; ++i) {
            myra[i] = DrawTable_d4(myrarg[i]);
        }
        return myra;
    }
    /// <summary>
    /// Same as the overload above, but it fills one column at the given 1-based rows.
    /// </summary>
    private static string[] MatrixAmend (string[,] target, int[] rowvec, int col, string[] data)
    {
        for (int i = 0; i < rowvec.Length; ++i)
		target[rowvec[i] - 1, col - 1] = data[i];
	return data;
    }

/**
   <summary>Draw a tower chart.</summary>
   <param name='zData'>The data to draw.</param>
   <family>drawing</family>
 */
    public void DrawTowerChart (int[][] zData)
	{
	    DrawTowerChart (SharpArrays.Promote (zData));
	}
/**
   <summary>Draw a dial chart: each value is a needle on the circular I axis.</summary>
   <param name='data'>The values, one needle each.</param>
   <family>drawing</family>
 */
    public void DrawDialChart (int[] data)
    {
        DrawDialChart (SharpArrays.Promote (data));
    }

    public void DrawDialChart (double[] data)
    {
    if (! CH_CHK(data))
        return;

    double[][] arrays = new double[1][];
    arrays[0] = data;
    // The values stand on the I axis, which has no log scale, so CH_FIX takes them as a table of
    // values.
    double[,] Table = CH_FIX(-1, arrays, false, false, false, false, false);
    double[] values = SharpArrays.Ravel(Table);

    // The border, name, heading and the scale of the I axis are set up only for the first chart in
    // the frame; a later dial in the frame keeps its scale, unless no chart has set one.
    if (ch_State != 2.0)
    {
    CH_BORDER();
    CH_NAME();
    CH_HEAD();
    CH_AUTO(4, values);
    ch_State = 2.0;
    }
    else if (ch_itickcalc.Length < 2)
    {
    CH_AUTO(4, values);
    }

    CH_DIAL(values);
    ClearUsed();
    SignalRedraw();
    }
    }
}
