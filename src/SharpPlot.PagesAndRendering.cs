using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using Garvirel;

namespace Garvirel
{
	public partial class SharpPlot
	{
		public void GroupBy(string[] values, GroupByFunction groupingFunction)
		{
			CH_GROUPBYSTR(values, new string[0], groupingFunction);
		}

		public void GroupBy(string[] values)
		{
			CH_GROUPBYSTR(values, new string[0], GroupByFunction.Sum);
		}

		public void GroupBy(int[] values, int[] categories, GroupByFunction groupingFunction)
		{
			CH_GROUPBYINT(values, categories, groupingFunction);
		}

		public void GroupBy(int[] values, string[] categories, GroupByFunction groupingFunction)
		{
			CH_GROUPBYINTSTR(values, categories, groupingFunction);
		}

		public void GroupBy(int[] values, int[] categories)
		{
			CH_GROUPBYINT(values, categories, GroupByFunction.Sum);
		}

		public void GroupBy(int[] values, string[] categories)
		{
			CH_GROUPBYINTSTR(values, categories, GroupByFunction.Sum);
		}

		public void GroupBy(int[] values, GroupByFunction groupingFunction)
		{
			CH_GROUPBYINT(values, new int[0], groupingFunction);
		}

		public void GroupBy(int[] values)
		{
			CH_GROUPBYINT(values, new int[0], GroupByFunction.Sum);
		}

		/// <summary>
		/// Places a prebuilt table on the page. In state 1 it is wrapped in gsave/grestore and
		/// positioned; in any other state it is simply chained after naming the chart.
		/// </summary>
		private void ImposeTable(double[] boundingBox, psb table)
		{
			double scale;
			double[] offset;

			if (1 == ch_State)
			{
				PSB.note("Save state before we place the table");
				PSB.gsave();

				if (ch_trellispointer > 0)
				{
					double gutter = ch_gutter;
					double[] bbx = (double[])boundingBox.Clone();
					// Usable cell size is the cell width and height less a gutter on each side.
					// For example, a cell 200 by 100 with gutter 5 gives 190 by 90.
					double[] pspoint = SharpArrays.Minus(SharpArrays.Join(SharpArrays.MinusReduce(SharpArrays.Index(ch_Area, new int[]{3, 1}))
						, SharpArrays.MinusReduce(SharpArrays.Index(ch_Area, new int[]{4, 2}))), 2 * gutter);
					scale = 1; //squeeze the BBX and rescale as required
					// Shrink only when the table is wider or taller than the cell. A table that
					// already fits keeps scale 1 and is never enlarged.
					if (OrDotGT(SharpArrays.Negate(SharpArrays.MinusReduceFirst(SharpArrays.Reshape(new int[]{2, 2}, bbx))), pspoint))
					{
						// The smaller of the two ratios is used so that both dimensions fit. For
						// example, a cell of 190 by 90 and a table of 380 by 60 give min(0.5, 1.5)
						// = 0.5.
						scale = SharpArrays.MinReduce(SharpArrays.Divide(pspoint, SharpArrays.Negate(SharpArrays.MinusReduceFirst(SharpArrays.Reshape(new int[]{2, 2}, bbx))))); //squeeze
						bbx = SharpArrays.Times(bbx, scale);
					}
					// Centres the table in the cell: half the spare room, minus the table's own
					// lower-left corner.
					offset = SharpArrays.Minus(SharpArrays.Times(0.5
													, SharpArrays.Plus(pspoint, SharpArrays.MinusReduceFirst(SharpArrays.Reshape(new int[]{2, 2}, bbx))))
													, SharpArrays.Index(bbx, new int[]{1, 2}));
					offset = SharpArrays.Plus(offset, SharpArrays.Plus(gutter, SharpArrays.Index(ch_Area, new int[]{1, 2}))); // move it by 1 gut from the origin of ch_Area

					if (scale < 1)
					{
						PSB.scale(scale, scale);
						// The translate below is issued after the scale, so it is in scaled units.
						// Dividing the offset by the scale keeps the page position the same.
						offset = SharpArrays.Divide(offset, scale); // correct the reposition
					}
				}
				else
				{
					CH_NAME();
					// The bounding box is grown by one gutter on every side before its origin is
					// moved to zero.
					boundingBox = SharpArrays.Plus(boundingBox, SharpArrays.Times(ch_gutter, new int[]{-1, -1, 1, 1})); // offset by a gut
					offset = SharpArrays.Negate(SharpArrays.Take(2, boundingBox));
					// Shifts the box so that its lower-left corner sits at the origin. The paper
					// size is then the upper-right corner.
					boundingBox = SharpArrays.Plus(boundingBox, SharpArrays.Reshape(4, offset));
					ch_papersize = SharpArrays.Drop(2, boundingBox);
					PSB.setbbx(boundingBox);
					ch_Area = (double[])boundingBox.Clone(); // redefine the extent
					DrawPaper();
				}
				PSB.translate(offset);

				// run the table
				PSB.Chain(table);
				// Must pair with the gsave above, or later drawing would inherit the table's scale
				// and translation.
				PSB.grestore(); // balance the table gsave
				PSB.note("End table");

				// State 1.1 marks that a table has been placed. MapCoords and NextNote then skip
				// their origin shift.
				ch_State = 1.1;
			}
			else
			{
				CH_NAME();
				PSB.Chain(table);
			}
		}

		public void IncludeSource(string textItems)
		{
			IncludeSource(textItems, false);
		}

		public void IncludeSource(string[] textItems)
		{
			IncludeSource(sv2string(textItems), false);
		}

		/// <summary>
		/// Empty text writes nothing. Otherwise a newline is appended so that the next output
		/// starts on its own line.
		/// </summary>
		public void IncludeSource(string arbitraryText, bool atend)
		{
			char LF = '\n';
			if (!SharpArrays.IsEmpty(arbitraryText))
			{
				if (atend)
				{
					PSB.Backend(String.Concat(arbitraryText, LF));
				}
				else
				{
					PSB.Include(String.Concat(arbitraryText, LF));
				}
			}
		}

		/// <summary>
		/// Flags each item that matches the one before it. The first flag is always false, and an
		/// empty input gives an empty result.
		/// </summary>
		private bool[] LikePred(string[] vtv)
		{
			bool[] LikePred = SharpArrays.Reshape(vtv.Length, false);
			int[] iv = SharpArrays.Drop(1, SharpArrays.Range(vtv.Length));
			foreach (int i_loopVariable in iv)
			{
				int i = i_loopVariable;
				LikePred[i - 1] = SharpArrays.Match(vtv[i - 2], vtv[i - 1]);
			}
			return LikePred;
		}

		private string[] LinkStrings(string[][] vtv)
		{
			string[] LinkStrings = new string[0];
			for (int i = 1; i <= vtv.Length; i++)
			{
				LinkStrings = SharpArrays.Join(LinkStrings, vtv[i - 1]);
			}
			return LinkStrings;
		}

		/// <summary>
		/// Builds a text table from the data. Missing values show the "not applicable" text, and
		/// other values are formatted with the value-tag format.
		/// </summary>
		private void MakeTable(double[][] data)
		{
			bool readcolumnized = true;
			int rows, cols;
			double[,] fix2d = CH_FIX(-1, data, false, false, false, false, readcolumnized);
			if (has(ch_datastyle, 1))
			{
				// Missing values are zeroed before the running sum so they do not add to it. Their
				// cells are still found as missing by the mask below, as long as the running sum
				// does not itself equal the missing value.
				fix2d = SharpArrays.SumScan(SharpArrays.Times(fix2d, SharpArrays.Not(SharpArrays.MemberOf(fix2d, ch_missingvalue)))); // remove the missing values and accumulate
			}
			rows = SharpArrays.Rows(fix2d);
			cols = SharpArrays.Cols(fix2d);
			double[] vec = SharpArrays.Ravel(fix2d);
			string[][] structure = new string[1][];
			structure[0] = split(ch_notapplicable);
			string[][] cdv = SharpArrays.Reshape(vec.Length, structure);
			bool[] mask = SharpArrays.NE(ch_missingvalue, vec); // Determine which positions are not missing in the input data
			VectorMask(cdv, mask, _numtovsv(ch_valuetagformat, SharpArrays.Compress(mask, vec)));
			CH_TABLE(cdv, rows, cols);
		}

		/// <summary>
		/// Fills target in place: the k-th true position of mask takes the k-th item of data. Data
		/// must hold at least as many items as mask has true entries.
		/// </summary>
		private static string[][] VectorMask(string[][] target, bool[] mask, string[][] data)
		{
			int counter = 0;
			for (int i = 0; i < mask.Length; i++)
			{
				if (mask[i])
				{
					target[i] = data[counter++];
				}
			}
			return data;
		}

		/**
			Calculate the mapping of points onto the most recently plotted charts, given an x and y value.
			@param xval is an array of x values
			@param yval is an array of y values
			@returns the [x,y] coordinate pairs equivalent to the input vectors
			A single x or y value is extended to the length of the other vector.
		*/
		public double[][] MapCoords(double xval, double[] yv)
		{
			return MapCoords(new double[]{xval}, yv); // relax the input requirments to a scalar here
		}

		public double[][] MapCoords(double[] xv, double yval)
		{
			return MapCoords(xv, new double[]{yval}); // relax the input requirments to a scalar here
		}

		public double[][] MapCoords(double xval, double yval)
		{
			return MapCoords(new double[]{xval}, new double[]{yval}); // relax the input requirments to a scalar here
		}

		/// <summary>
		/// When one vector has a single row it is repeated to the length of the other. For example,
		/// x = {3} with y = {1,2,4} gives the pairs (3,1), (3,2), (3,4).
		/// </summary>
		public double[][] MapCoords(double[] xv, double[] yv)
		{
			double[] xt;
			double[] yt;
			if (1 == SharpArrays.Rows(xv))
			{
				//stretch
				xv = SharpArrays.Reshape(SharpArrays.Rows(yv), xv);
			}
			else if (1 == SharpArrays.Rows(yv))
			{
				yv = SharpArrays.Reshape(SharpArrays.Rows(xv), yv);
			}
			double[,] xy = SharpArrays.Laminate(1.5, xv, yv);
			xt = (double[])ch_xtickcalc.Clone();
			yt = (double[])ch_ytickcalc.Clone();
			// After a chart is plotted (state 2), values are converted to page units: subtract the
			// first tick of each axis, then multiply by the axis scale. For example, x = 15 with
			// first tick 10 and scale 2 gives 10.
			if (2 == ch_State)
			{
			// convert into user space and transform by the current scaling
				xy = SharpArrays.Minus(xy, SharpArrays.Join(SharpArrays.Take(1, xt), SharpArrays.Take(1, yt)), 2);
				xy = SharpArrays.Times(xy, SharpArrays.Join(ch_Xscl, ch_Yscl), 2);
			}
			else if (1.1 != ch_State)
			{
				// Before any plot, and outside a placed table, values are taken as offsets from
				// the lower-left corner of the current area.
				xy = SharpArrays.Plus(xy, SharpArrays.Index(ch_Area, new int[]{1, 2}), 2);
			} // set the origin as the bbx

			return SharpArrays.MatrixToRagged(SharpArrays.Transpose(xy));
		}

		/**
			As a trellis style chart elements are built within a bounding box thay are prevented from exceeding the limits of the bounding box and therefore will not overlap when several are assembled into a trellis.
			The principal operation of a trellis grid is to step from one grid cell to the next.
		*/
		public void NewCell()
		{
			int oldstyle;
			// Captured before the increment, so the frame reset and trellis grid run only when
			// moving into the first cell.
			bool reset = 0 == ch_trellispointer;
			ch_trellispointer++;
			// Keeps the whole frame area. It is used below to draw the trellis grid and outline
			// once ch_Area has been narrowed to a cell.
			double[] pspoint = (double[])ch_Area.Clone();
			ch_Area = SharpArrays.Index(ch_trellisbbx, ch_trellispointer, (int[])null); // Switch to next available trellis cell
			ch_State = 1;
			// The scales are 1% of the cell size, so 0 to 100 spans the cell before any data is
			// plotted.
			ch_Xscl = 0.01 * (ch_Area[2] - ch_Area[0]);
			ch_Yscl = 0.01 * (ch_Area[3] - ch_Area[1]);
			if (0 < PSB.GetStackDepth())
			{
				PSB.note("Reset from previous cell");
				// Undoes the save left open by the previous cell, so cells do not compound their
				// transforms.
				PSB.grestore(); // Balance with internal chain save
			}
			nextChart();
			if (reset)
			{
				double storebasescl = CH_RESETFRAME();
				int[] storebase = SharpArrays.Join(1, SharpArrays.Compress(ch_gutter == ch_gutterdflt, 2));
				CH_RESETPROPS(storebasescl, storebase);
				if (has(ch_trellisstyle, 1))
				{
					// Grid lines are inset by a third of the axis line width at each end.
					double[] gap = SharpArrays.Times((new double[]{.33, -.33}), ch_axesnib);
					// The cells' distinct left edges count the columns, their distinct bottom edges the rows.
					int[] trellisdims = SharpArrays.Join(SharpArrays.Nub(SharpArrays.Index(ch_trellisbbx, (int[])null, 1)).Length, SharpArrays.Nub(SharpArrays.Index(ch_trellisbbx, (int[])null, 2)).Length);
					// The step between cells is taken from the size of the first cell, so all
					// cells are assumed to be that size.
					double[] offset = SharpArrays.Negate(SharpArrays.MinusReduceFirst(SharpArrays.Reshape(new int[]{2, 2}, SharpArrays.Index(ch_trellisbbx, 1, (int[])null))));

					double[] grid = SharpArrays.Plus(pspoint[0], SharpArrays.Times(offset[0], SharpArrays.Range(trellisdims[0] - 1)));
					PSB.vGrid(grid, gap[0] + pspoint[1], gap[1] + pspoint[3], ch_gridcolour, ch_gridline, ch_gridnib);
					grid = SharpArrays.Plus(pspoint[1], SharpArrays.Times(offset[1], SharpArrays.Range(trellisdims[1] - 1)));
					PSB.hGrid(grid, gap[0] + pspoint[0], gap[1] + pspoint[2], ch_gridcolour, ch_gridline, ch_gridnib);

					PSB.Box(pspoint, ch_axescolour, ch_axesline, ch_axesnib);

				}
			}
			double repaint = 1;
			int[] storebb = new int[]{3, 4};
			CH_RESETPROPS(repaint, storebb);
			if (has(ch_trellisstyle, 4))
			{
				// ResetProperties would overwrite the trellis style as well, so it is saved and
				// put back.
				oldstyle = ch_trellisstyle;
				ResetProperties();
				ch_trellisstyle = oldstyle;
			}
		}

		public void NewFrame(double width, double height)
		{
			NewFrame(0, height, width, height);
		}

		public void NewFrame()
		{
			NewFrame(0, 0, 0, 0);
		}

		public void NewFrame(double left, double top, double width, double height)
		{
			int[] storebase;
			double repaint;
			double[] framebox;
			// A top of zero means the frame starts at its own height, which puts its bottom edge
			// at zero.
			if (top == 0)
			{
				top = height;
			} // position default
			// If either width or height is zero or less, the current area is kept as the frame.
			if (height > 0 && width > 0)
			{
				framebox = SharpArrays.Join(left, SharpArrays.Join(top - height, SharpArrays.Join(left + width, top))); // and area
			}
			else
			{
				framebox = (double[])ch_Area.Clone();
			}
			// initDefault resets every setting, so the title bar text is held and restored around
			// it.
			string txtstor = ch_titlebar;
			initDefault(); // Initialise all system variables
			ch_titlebar = txtstor;
			ch_Area = (double[])framebox.Clone(); // Reset frame position
			nextChart();

			// An empty 0-by-4 cell table with pointer 0 means that the next NewCell resets the
			// frame.
			ch_trellisbbx = SharpArrays.Reshape(new int[]{0, 4}, 0d);
			ch_trellispointer = 0;
			ch_Fscl = 1;
			ch_Nscl = 1;
			repaint = CH_RESETFRAME();
			storebase = SharpArrays.Join(new int[]{3, 4}, SharpArrays.Compress(!(repaint == 1), new int[]{1}));
			CH_RESETPROPS(repaint, storebase);
		}

		public void NewPage()
		{
			NewPage(true);
		}

		/// <summary>
		/// Restores the graphics states still saved on the page, so that it ends as it began.
		/// </summary>
		private void ClosePage()
		{
			while (0 < PSB.GetStackDepth())
			{
				PSB.grestore();
			}
		}

		public void NewPage(bool reset)
		{
			int oldstyle;
			// If nothing has been drawn yet, the page is only initialised. Closing the page and
			// clearing the key are skipped.
			if (PSB.IsEmpty())
			{
				PSB.initpage(0);
				return;
			}
			ClosePage();
			ClearKey(true); // reset the series key table

			PSB.initpage(0);

			ch_paintedpaper = false;

			if (reset)
			{
				oldstyle = ch_trellisstyle;
				ResetProperties();
				ch_trellisstyle = oldstyle;
			}

			ch_State = 1;
			ch_Xscl = 0.01 * (ch_Area[2] - ch_Area[0]);
			ch_Yscl = 0.01 * (ch_Area[3] - ch_Area[1]);

			double storebasescl = 1;
			int[] storebase = new int[]{3, 5};
			CH_RESETPROPS(storebasescl, storebase);
			nextChart();
		}

		public void NewYAxis()
		{
			// State 1.5 makes the next Plot draw only a second y axis against the existing x
			// scale.
			ch_State = 1.5;
			nextChart();

			ch_xstyle = 2097152;
			ch_ystyle = 8192;
			ch_ytick = new double[0];
			ch_yintercept = new double[0];
			ch_yrange = new double[0];
			ch_ycaption = "";

			ch_xintercept = new double[0];
			ch_baseline = new double[0];
			ch_ytickstyle = 0;
			ch_xzones = new Zone[0];
			ch_yzones = new Zone[0];
		}

		/**
			NextNote is useful for laying out text following a graph and keeping the text at a fixed distance from the previous note.
			@param vspace is a distance to the previous note (text).
			@return the suggested {y} position of the next note (text).
		*/
		public double NextNote(double vspace)
		{
			// With note style 4096 the value stays in page units. Otherwise it is converted in the
			// same way as MapCoords, in reverse.
			double vlev = ch_notebaseline - vspace; // Determine vertical position of current note
			if (!has(ch_notestyle, 4096))
			{
				if (2 == ch_State)
				{
					vlev = SharpArrays.Divide(vlev, ch_Yscl);
					vlev = vlev + SharpArrays.First(ch_ytickcalc);
				}
				else if (1.1 != ch_State)
				{
					vlev = vlev - ch_Area[1];
				}
			}
			return vlev;
		}

		/**
			Identifies the chart type, prepares an appropriate frame and axes, and plots the data.
		*/
		private void Plot(double[][] yValues, double[] xValues, string ptype)
		{
			bool filled, framed, exploded, gridLines, noAxes, forcingx, trellised, overlayGrid, cropped, equalaxes, fixstyle, usediffs, cleanstyle;
			bool[,] absent;
			int lineMode, markerMode;
			double[] originScale;
			double[,] flat, values;
			double[][] yvall;
			psb axes, xTicks, yTicks;
			psb[] elements;

			// An explicit x vector becomes the first column. Otherwise CH_FIX is asked to supply x
			// itself, since forcingx is false.
			if (!SharpArrays.IsEmpty(xValues))
			{
				double[][] t0 = {xValues};
				yvall = SharpArrays.Join(t0, yValues);
				forcingx = true;
			}
			else
			{
				yvall = (double[][])yValues.Clone();
				forcingx = false;
			}
			// Invalid data ends the call without drawing and without changing the state.
			if (!CH_CHK(yvall))
			{
				return;
			}
			switch(ptype) {
			case "linegraph":
			framed = has(ch_plotstyle, (int)LineGraphStyles.FrameAxes);
			cropped = has(ch_plotstyle, (int)LineGraphStyles.CroppedAxes);
			exploded = has(ch_plotstyle, (int)LineGraphStyles.ExplodeAxes);
			gridLines = has(ch_plotstyle, (int)LineGraphStyles.GridLines);
			overlayGrid = has(ch_plotstyle, (int)LineGraphStyles.OverlayGrid);
			noAxes = has(ch_plotstyle, (int)LineGraphStyles.NoAxes);
			filled = has(ch_plotstyle, 65536);
			trellised = has(ch_plotstyle, 524288);
			markerMode = SharpArrays.Promote(has(ch_plotstyle, 16384));
			lineMode = SharpArrays.Promote(!has(ch_plotstyle, 4096));
			if (!has(ch_plotstyle, 2048))
			{
				// Both 256 and 512 together still add only 1.
				lineMode = SharpArrays.Plus(lineMode, has(ch_plotstyle, 256) || has(ch_plotstyle, 512));
				lineMode = SharpArrays.Plus(lineMode, has(ch_plotstyle, 128));
			}
			ch_clipxy(has(ch_plotstyle, 16));
			equalaxes = false;
			fixstyle = has(ch_plotstyle, 2);
			usediffs = has(ch_plotstyle, 32);
			cleanstyle = has(ch_plotstyle, 64);
			break;

			case "contour":
			framed = has(ch_contourstyle, (int)ContourPlotStyles.FrameAxes);
			cropped = has(ch_contourstyle, (int)ContourPlotStyles.CroppedAxes);
			exploded = has(ch_contourstyle, (int)ContourPlotStyles.ExplodeAxes);
			gridLines = has(ch_contourstyle, (int)ContourPlotStyles.GridLines);
			overlayGrid = has(ch_contourstyle, (int)ContourPlotStyles.OverlayGrid);
			noAxes = has(ch_contourstyle, (int)ContourPlotStyles.NoAxes);
			filled = has(ch_contourstyle, 1024);
			markerMode = 1;
			lineMode = 0;
			trellised = false;
			ch_forcexy(has(ch_contourstyle, 1));
			ch_clipxy(has(ch_contourstyle, 8));
			equalaxes = false;
			fixstyle = false;
			usediffs = false;
			cleanstyle = false;
			break;

			case "bubble":
			framed = has(ch_bubblestyle, (int)BubbleChartStyles.FrameAxes);
			cropped = has(ch_bubblestyle, (int)BubbleChartStyles.CroppedAxes);
			exploded = has(ch_bubblestyle, (int)BubbleChartStyles.ExplodeAxes);
			gridLines = has(ch_bubblestyle, (int)BubbleChartStyles.GridLines);
			overlayGrid = has(ch_bubblestyle, (int)BubbleChartStyles.OverlayGrid);
			noAxes = has(ch_bubblestyle, (int)BubbleChartStyles.NoAxes);
			filled = false;
			markerMode = 1;
			trellised = false;
			lineMode = SharpArrays.Promote(has(ch_bubblestyle, 4096));
			ch_forcexy(has(ch_bubblestyle, 1));
			ch_clipxy(has(ch_bubblestyle, 8));
			equalaxes = false;
			fixstyle = false;
			usediffs = false;
			cleanstyle = false;
			break;

			case "scatter":
			framed = has(ch_scatterstyle, (int)ScatterPlotStyles.FrameAxes);
			cropped = has(ch_scatterstyle, (int)ScatterPlotStyles.CroppedAxes);
			exploded = has(ch_scatterstyle, (int)ScatterPlotStyles.ExplodeAxes);
			gridLines = has(ch_scatterstyle, (int)ScatterPlotStyles.GridLines);
			overlayGrid = has(ch_scatterstyle, (int)ScatterPlotStyles.OverlayGrid);
			noAxes = has(ch_scatterstyle, (int)ScatterPlotStyles.NoAxes);
			filled = false;
			trellised = has(ch_scatterstyle, 65536);
			markerMode = SharpArrays.Promote(!has(ch_scatterstyle, 1024));
			lineMode = SharpArrays.Promote(has(ch_scatterstyle, 2048));
			lineMode = SharpArrays.Plus(lineMode, has(ch_scatterstyle, 64) || has(ch_scatterstyle, 128));
			lineMode += SharpArrays.Promote(has(ch_scatterstyle, 32));
			ch_forcexy(has(ch_scatterstyle, 1));
			ch_clipxy(has(ch_scatterstyle, 16));
			ch_logxy(has(ch_scatterstyle, 2));
			equalaxes = has(ch_scatterstyle, 512);
			fixstyle = false;
			usediffs = false;
			cleanstyle = false;
			break;

			default:
			throw new System.ArgumentException("Unknown chart type - " + ptype);
			}

			// A trellised chart set up outside the trellis goes into its first cell, keeping its
			// settings; CH_TRELLIS then gives the cells after it a series each.
			if (trellised && 0 == ch_trellispointer && 0 < SharpArrays.Rows(ch_trellisbbx))
			{
				int trellisstyle = ch_trellisstyle;
				ch_trellisstyle = trellisstyle & ~4;
				NewCell();
				ch_trellisstyle = trellisstyle;
			}

			// A grouping registered for this chart gives one point per group, the groups standing at
			// 1, 2, ... on the category axis; otherwise a registered split gives one series per
			// category of the rows.
			int rows = 0;
			foreach (double[] series in yValues)
				rows = Math.Max(rows, series.Length);
			double[,] table = SharpArrays.Reshape(SharpArrays.Join(rows, yValues.Length), ch_missingvalue);
			for (int c = 0; c < yValues.Length; c++)
				for (int r = 0; r < yValues[c].Length; r++)
					table[r, c] = yValues[c][r];
			if (CH_GROUPBYSET(-1, rows))
			{
				table = CH_AGGR(table, cropped);
				yvall = new double[SharpArrays.Cols(table)][];
				for (int c = 0; c < yvall.Length; c++)
					yvall[c] = SharpArrays.Index(table, null, c + 1);
				forcingx = false;
			}
			else
			{
				CH_SPLITBYSET(-1, rows);
				if (0 < ch_splitby.Length)
				{
					int parts = ch_splitinto.Length;
					double[][] split = new double[yValues.Length * parts][];
					for (int c = 0; c < yValues.Length; c++)
						for (int part = 1; part <= parts; part++)
						{
							double[] column = SharpArrays.Reshape(rows, ch_missingvalue);
							for (int r = 0; r < rows; r++)
								if (part == ch_splitby[r])
									column[r] = table[r, c];
							split[c * parts + part - 1] = column;
						}
					yvall = forcingx ? SharpArrays.Join(new double[][] { xValues }, split) : split;
					if (SharpArrays.IsEmpty(ch_keys))
						ch_keys = (string[][])ch_splitinto.Clone();
				}
			}
			CH_CLEARGROUPS();
			flat = CH_FIX(1, yvall, forcingx, fixstyle, false, false, false);
			flat = CH_CLEAN(1, flat, usediffs, cleanstyle);
			values = SharpArrays.Drop(1, flat, 2);
			absent = SharpArrays.MemberOf(values, ch_missingvalue);
			// Missing entries become zero so that sums and plotting are not thrown off by the
			// missing value. The absent mask keeps track of where they were.
			values = SharpArrays.Times(values, SharpArrays.Not(absent));
			if (has(ch_datastyle, 1))
			{
				// The cumulative values put the missing marker back where it was. With value style
				// 512 the labels keep the raw values.
				flat = SharpArrays.Join(SharpArrays.Index(flat, (int[])null, new int[]{1}), SharpArrays.Plus(SharpArrays.SumScan(values), SharpArrays.Times(absent, ch_missingvalue)));
				if (!has(ch_valuestyle, 512))
				{
					values = SharpArrays.SumScan(values);
				}
			}
			if (has(ch_ystyle, 4096))
			{
				// Flips the y direction by negating the data, the datum and the range. The range
				// is reversed so that its low end stays first.
				// Missing values keep the missing-value marker, so they stay missing.
				double[,] series = SharpArrays.Drop(1, flat, 2);
				bool[,] gone = SharpArrays.MemberOf(series, ch_missingvalue);
				series = SharpArrays.Plus(SharpArrays.Times(SharpArrays.Negate(series), SharpArrays.Not(gone)), SharpArrays.Times(gone, ch_missingvalue));
				flat = SharpArrays.Join(SharpArrays.Index(flat, (int[])null, new int[]{1}), series);
				ch_ydatum = SharpArrays.Negate(ch_ydatum);
				if (!SharpArrays.IsEmpty(ch_yrange))
				{
					// Reverse before negating so the pair stays in ascending order, for example
					// {0,10} becomes {-10,0}.
					ch_yrange = SharpArrays.Negate(SharpArrays.Take(2, SharpArrays.Reverse(ch_yrange)));
				}
			}

			axes = new psb();
			xTicks = new psb();
			yTicks = new psb();

			if (ch_State != 2)
			{
				if (ch_State == 1.5)
				{
					// For a second y axis only y is autoscaled. The x scale comes from the first
					// chart.
					CH_AUTO(2, SharpArrays.Ravel(SharpArrays.Drop(1, flat, 2)));
					// Records the plot region and origin/scale as embedded notes so they can be
					// read back later.
					PSB.understone(ch_Name, "PlotRegion", 100, SharpArrays.Plus(getPlotRegion(), new int[]{0, 0, 6, 6}));
					originScale = SharpArrays.Join(SharpArrays.First(ch_xtickcalc), SharpArrays.Join(SharpArrays.First(ch_ytickcalc), SharpArrays.Magnitude(SharpArrays.Join(ch_Xscl, ch_Yscl))));
					PSB.understone(ch_Name, "OriginScale", 101, originScale);
					PSB.Chain(CH_YTIC(framed, exploded, gridLines));
					if (!noAxes)
					{
						axes = CH_AXES(framed, exploded, noAxes, equalaxes);
						// For filled charts the axes are handed to RunElements instead, so they
						// can be drawn after the fill.
						if (!filled)
						{
							PSB.Chain(axes);
						}
						CH_YLAB(exploded);
						CH_YCAP(exploded);
					}
				}
				else
				{
					CH_BORDER();
					if (equalaxes)
					{
						CH_AUTO(1, SharpArrays.Ravel(flat));
						// Equal axes: x and y share one range and tick, taken from all of the data
						// together.
						ch_yrange = (double[])ch_xrange.Clone();
						ch_ytick = (double[])ch_xtick.Clone();
						CH_AUTO(2, SharpArrays.Ravel(flat));
					}
					else
					{
						CH_AUTO(1, SharpArrays.Index(flat, (int[])null, 1));
						// The baseline is included so that the y range always covers it.
						CH_AUTO(2, SharpArrays.Join(ch_baseline, SharpArrays.Ravel(SharpArrays.Drop(1, flat, 2))));
					}
					CH_REGION(framed);
					if (!noAxes)
					{
						xTicks = CH_XTIC(framed, exploded, gridLines);
						yTicks = CH_YTIC(framed, exploded, gridLines);
						axes = CH_AXES(framed, exploded, noAxes, equalaxes);
						if (!filled)
						{
							PSB.Chain(xTicks);
							PSB.Chain(yTicks);
							PSB.Chain(axes);
						}
						CH_YLAB(exploded);
						CH_XLAB(1, exploded);
						CH_YCAP(exploded);
						CH_XCAP(exploded);
					}
					CH_HEAD();
				}
			}

			// The adjustment only applies when flat has more than one row.
			lineMode = SharpArrays.Times(lineMode, 1 < SharpArrays.Rows(flat)); // Zero if there are no data in the plot

			flat = CH_WINDOW(1, flat);
			// Re-masks the values after windowing, since clipping may mark more points as missing.
			values = SharpArrays.Times(values, SharpArrays.Not(SharpArrays.MemberOf(SharpArrays.Drop(1, flat, 2), ch_missingvalue)));

			elements = CH_PLOT(flat, values, ptype, lineMode, markerMode, framed || cropped);

			RunElements(elements, axes, xTicks, yTicks, overlayGrid, framed, cropped, filled);
			ClearUsed();
			// From now on MapCoords and NextNote use the data scales of this chart.
			ch_State = 2;

			if (trellised)
			{
				CH_TRELLIS(flat);
			}
		}

		/**
			Reads a note written under a key from a rendered chart.
			@param filename to read (if longer than 256 characters or starting with a known header it is taken as the data itself)
			@param key is the prefix of the note to extract
		*/
		public static string ReadComment(string filename, string key)
		{
			return ReadComment(filename, key, false);
		}

		public static string ReadComment(string filename, string key, bool decode)
		{
			bool xmltrim;
			int fixupnoteloc, extraspace;
			string bookmark, note, skip, ext;

			// The first four characters decide whether the argument is the chart text itself. If
			// it is not, a string longer than 256 characters is also taken as text, and anything
			// else is read as a file path.
			string ChkFile = SharpArrays.Take(4, filename);
			string strippedFile;
			switch(ChkFile) {
			case "%!PS":
			strippedFile = filename;
			ext = "pdf";
			break;

			case "<svg":
			strippedFile = filename;
			ext = "svg";
			break;

			case "%PDF":
			strippedFile = filename;
			ext = "pdf";
			break;

			case "<!--":
			strippedFile = filename;
			ext = "htm";
			break;

			default:
			if (256 < filename.Length)
			{
				strippedFile = filename;
				ext = "???";
				break;
			}
			else
			{
				StreamReader FILE = new StreamReader(filename);
				strippedFile = FILE.ReadToEnd();
				FILE.Close();
				// The extension is the text after the last '.', lower-cased.
				ext = SharpArrays.Take(1 - SharpArrays.IndexOf(SharpArrays.Reverse(filename), '.'), filename);
				ext = ext.ToLower();
				break;
			}

			}
			xmltrim = false;
			fixupnoteloc = 0;
			switch(ext) {
			case "ps":
			case "eps":
			case "pdf":
			bookmark = "% " + key + "::";
			// The note ends at the first of these characters after the key.
			skip = "\n\r\t";
			break;

			case "log":
			bookmark = "== " + key + "::";
			skip = "\r\n";
			break;

			case "svg":
			bookmark = "<desc>" + key + "::";
			skip = "<";
			xmltrim = true;
			break;

			case "htm":
			case "html":
			case "xaml":
			bookmark = "<!-- " + key + "::";
			skip = ">";
			// Cuts off the three characters before the closing '>', which is the "-->" that ends
			// an HTML comment.
			fixupnoteloc = -3;
			xmltrim = true;
			break;

			default:
			bookmark = key + "::";
			skip = "\n\r\t";
			break;

			}
			extraspace = SharpArrays.IndexOf(SharpArrays.Find(bookmark,strippedFile),1);
			// A search that fails returns a position past the end, which is reported as a missing
			// note.
			if (extraspace > strippedFile.Length)
			{
				throw new System.ArgumentException("Note not found for key - " + key);
			}
			strippedFile = SharpArrays.Drop(-1 + (extraspace + bookmark.Length), strippedFile);

			extraspace = SharpArrays.IndexOf(SharpArrays.MemberOf(strippedFile,skip),1);
			note = SharpArrays.Drop(fixupnoteloc, SharpArrays.Take(extraspace - 1, strippedFile));
			if (xmltrim)
			{
					// "&amp;" is replaced first, so that the other entities are each decoded once,
					// for example "&amp;lt;" gives "&lt;".
					note = note.Replace("&amp;", "&");
					note = note.Replace("&lt;", "<");
					note = note.Replace("&gt;", ">");
					note = note.Replace("&quot;", "\"");
			}
			if (decode)
			{
				note = pdf.SafeInflate(note);
			}
			// Hex unpicking runs after inflating, so decoded data still goes through it.
			note = UnpickHex(note);

			return note;
		}

		/**
			Reads the content stream of a page from a PDF file.
			Only a small amount of decompression support is available at present.
		*/
		public static string ReadPdfStream(string filename, int pageno)
		{
			return ReadPdfStream(filename, pageno, false);
		}

		public static string ReadPdfStream(string filename, int pageno, bool decode)
		{
			int extraspace, textspace;
			String FILE;

			StreamReader pFILE = new StreamReader(filename);
			FILE = pFILE.ReadToEnd();
			pFILE.Close();
			// Finds the page by its marker comment. Then it reads /Length and returns that many
			// characters that follow the "stream" keyword.
			String selector = " % Page " + pageno.ToString();

			extraspace = SharpArrays.IndexOf(SharpArrays.Find(selector,FILE),1);
			if (extraspace > FILE.Length)
			{
				throw new System.ArgumentException("Stream not found for page - " + pageno.ToString());
			}

			FILE = SharpArrays.Drop(-1 + (extraspace + selector.Length), FILE);
			selector = "/Length ";
			extraspace = SharpArrays.IndexOf(SharpArrays.Find(selector,FILE),1);
			FILE = SharpArrays.Drop(-1 + (extraspace + selector.Length), FILE);

			extraspace = SharpArrays.IndexOf(FILE,' ');
			textspace = SharpArrays.Floor(SharpArrays.First(SharpArrays.FixInput(SharpArrays.Take(extraspace - 1, FILE))));

			FILE = SharpArrays.Drop(extraspace, FILE);
			selector = "stream";
			extraspace = SharpArrays.IndexOf(SharpArrays.Find(selector,FILE),1);
			FILE = SharpArrays.Take(textspace, SharpArrays.Drop(extraspace + selector.Length, FILE));
			if (decode)
			{
				FILE = pdf.SafeInflate(FILE);
			}

			return FILE;
		}

		public void RedrawAxes(bool isFramed)
		{
			RedrawAxes(isFramed, false);
		}

		public void RedrawAxes()
		{
			RedrawAxes(false, false);
		}

		public void RedrawAxes(bool isFramed, bool isExploded)
		{
			bool boxTicks = false;
			// Once a chart is plotted, only the axes are redrawn. The existing scales and labels
			// are kept.
			if (ch_State == 2)
			{
				PSB.Chain(CH_AXES(isFramed, false, false, false));
				return;
			}
			CH_BORDER();
			// Autoscaling with no data uses the ranges already set.
			CH_AUTO(1, new int[0]);
			CH_AUTO(2, new int[0]);
			CH_REGION(isFramed);
			PSB.Chain(CH_XTIC(isFramed, isExploded, boxTicks));
			PSB.Chain(CH_YTIC(isFramed, isExploded, boxTicks));
			PSB.Chain(CH_AXES(isFramed, isExploded, false, false));
			CH_YLAB(isExploded);
			CH_XLAB(1, isExploded);
			CH_YCAP(isExploded);
			CH_XCAP(isExploded);
			CH_HEAD();
			CH_YDTM(isFramed); // y datum line
			CH_XDTM(isFramed); // x datum line
		}

		/**
			Renders the chart as a bitmap.
			@param the required dots-per-inch.
			Will normally correspond to the screen resolution, unless you are exporting for high-dpi print.
		*/
		public Bitmap RenderBitmap(int dpi)
		{
			return RenderBitmap(dpi, TextRenderingHint.AntiAlias);
		}

		/**
			Renders the chart as a bitmap at the screen resolution.
		*/
		public Bitmap RenderBitmap()
		{
			return RenderBitmap(96, TextRenderingHint.AntiAlias); // Defaults to 96 dpi
		}

		public Bitmap RenderBitmap(int dpi, TextRenderingHint textmode)
		{
			Bitmap bval;
			// Rendering adds temporary content to the page. TrimToMarker removes it, so the chart
			// can be rendered again or drawn on further.
			PSB.SetMarker();

			ArrayList table = View();
			vscan ev = new vscan();

			// A dpi of zero or less uses the viewer's default resolution.
			if (dpi > 0)
			{
				bval = (Bitmap)new RasterViewer(dpi).PS(ev.PS(table));
			}
			else
			{
				bval = (Bitmap)new RasterViewer().PS(ev.PS(table));
			}
			PSB.TrimToMarker();
			return bval;
		}

		public string RenderChartLog(bool prescan)
		{
			PSB.SetMarker();
			string bval;

			ArrayList table;
			vstub vz;
			vscan ev;

			table = View();
			vz = new vstub();
			if (prescan)
			{
				ev = new vscan();
				// Seven-bit output keeps the log text plain ASCII.
				ev.Force7Bit(true);
				bval = vz.PS(ev.PS(table));
			}
			else
			{
				bval = vz.PS(table);
			}
			PSB.TrimToMarker();

			return bval;
		}

		/**
			Produces an eps (encapsulated postscript) from the current state of the chart.
		*/
		public string RenderEps()
		{
			return RenderEps(false, "");
		}

		public string RenderEps(bool forceMonochrome)
		{
			return RenderEps(forceMonochrome, "");
		}

		public string RenderEps(bool forceMonochrome, String prefix)
		{
			PSB.SetMarker();
			string bval;
			eps ev;
			vscan vv;

			ArrayList table = View();
			vv = new vscan();
			vv.Force7Bit(true);
			ev = new eps();
			ev.SetCreator("SharpPlot version " + ch_version);
			bval = ev.PS(vv.PS(table), !forceMonochrome, false, prefix);
			PSB.TrimToMarker();

			return bval;
		}

		/**
			Gets the client-side image map for an html IMG tag.
			@returns the current chart in an html image map format.
		*/
		public string RenderImageMap()
		{
			return RenderImageMap(96);
		}

		public string RenderImageMap(int dpi)
		{
			PSB.SetMarker();
			string bval;
			vscan vv;

			ArrayList table = View();
			vv = new vscan();
			bval = vv.GetMap(dpi, table);
			PSB.TrimToMarker();

			return bval;
		}

		public Metafile RenderMetafile()
		{
			return RenderMetafile(EmfType.EmfPlusDual);
		}

		public void RenderMetafile(System.IO.Stream stream, EmfType emftype)
		{
			EmfToStream(stream, emftype);
		}

		public void RenderMetafile(System.IO.Stream stream)
		{
			EmfToStream(stream, EmfType.EmfPlusDual);
		}

		public Metafile RenderMetafile(EmfType emftype)
		{
			PSB.SetMarker();
			Metafile bval;
			ArrayList table;
			vscan ev = new vscan();

			table = View();
			bval = (Metafile)new MetafileViewer(TextRenderingHint.AntiAlias, emftype).PS(ev.PS(table));
			PSB.TrimToMarker();

			return bval;
		}

		/**
			Produces a postscript file from the current state of the chart.
		*/
		public string RenderPS()
		{
			return RenderPS(false, false, "");
		}

		public string RenderPS(bool forceMonochrome)
		{
			return RenderPS(forceMonochrome, false, "");
		}

		public string RenderPS(bool forceMonochrome, bool mediaBox)
		{
			return RenderPS(forceMonochrome, mediaBox, "");
		}

		public string RenderPS(bool forceMonochrome, bool mediaBox, string prologue)
		{
			PSB.SetMarker();
			string bval;
			eps ev;
			vscan vv;

			ArrayList table = View();
			vv = new vscan();
			ev = new eps();
			bval = ev.PS(vv.PS(table), !forceMonochrome, mediaBox, prologue);
			PSB.TrimToMarker();

			return bval;
		}

		public PageMap RenderPageMap()
		{
			PSB.SetMarker();
			vscan vv;
			PageMap bval;

			ArrayList table = View();
			vv = new vscan();
			// Page maps are always made at 72 dpi, which is one pixel per point.
			bval = vv.GetPageMap(72, table);
			PSB.TrimToMarker();

			return bval;
		}

		public string RenderPdf()
		{
			return RenderPdf(PdfMode.UserDefault, "", true); // Defaults to compress true
		}

		public string RenderPdf(PdfMode mode)
		{
			return RenderPdf(mode, "", true);
		}

		public string RenderPdf(bool deflate)
		{
			return RenderPdf(PdfMode.UserDefault, "", deflate);
		}
        /// <summary>
        /// Lays out a trellis: after a trellised scatter plot or line graph (the style
        /// CellsCreated) has drawn all its series together in a cell of the trellis set by
        /// SetTrellis, each series of data (the chart's table: x, then one column for each
        /// series, as Plot leaves it, so a SplitBy gives a series for each category) is drawn
        /// again on its own in the next cell, and so on until the series or the cells run out.
        /// Each cell has its own axes, scaled to all the series, so the cells can be compared,
        /// the series' own colour, marker and line, as in the first cell, and the series' name
        /// (the key text, as the split sets it) as its heading. The cells keep the chart's
        /// settings, even with the trellis style ResetAtEachCell, and add nothing to the key.
        /// The cells are scatter plots when the scatter plot style asks for cells, otherwise
        /// line graphs.
        /// </summary>
        private void CH_TRELLIS(double[,] data)
        {
            bool scatter = has(ch_scatterstyle, 65536);
            string ptype = scatter ? "scatter" : "linegraph";
            int style = scatter ? ch_scatterstyle : ch_plotstyle;
            bool framed = has(style, scatter ? 1048576 : 8388608);
            bool cropped = has(style, scatter ? 2097152 : 16777216);
            bool exploded = has(style, scatter ? 524288 : 33554432);
            bool noaxes = has(style, scatter ? 262144 : 4194304);
            bool filled = !scatter && has(style, 65536);
            bool line = scatter ? has(style, 2048) : !has(style, 4096);
            bool cross = scatter ? !has(style, 1024) : has(style, 16384);
            int lineflag, markerflag = SharpArrays.Promote(cross);
            lineflag = SharpArrays.Promote(line);
            if (scatter || !has(style, 2048))
            {
                lineflag = lineflag + SharpArrays.Promote(has(style, scatter ? 64 : 256) || has(style, scatter ? 128 : 512));
                lineflag = lineflag + SharpArrays.Promote(has(style, scatter ? 32 : 128));
            }
            lineflag = lineflag * SharpArrays.Promote(1 < SharpArrays.Rows(data));
            int keyed = SharpArrays.Promote(has(style, scatter ? 32 : 128) && ch_trendlinekey);
            keyed = keyed + SharpArrays.Promote((has(style, scatter ? 64 : 256) || has(style, scatter ? 128 : 512)) && ch_modelfitkey);
            int series = SharpArrays.Cols(data) - 1;
            string[][] names = (string[][])ch_keys.Clone();
            string heading = ch_heading, subhead = ch_subhead, footnote = ch_footnote;
            KeyDefinition[] key = ch_Kdef;
            for (int i = 1; i <= series && ch_trellispointer < SharpArrays.Rows(ch_trellisbbx); i++)
            {
                int trellisstyle = ch_trellisstyle;
                ch_trellisstyle = trellisstyle & ~4;
                NewCell();
                ch_trellisstyle = trellisstyle;
                // The series takes the styles it took among all the series: each series before
                // it used a colour, nib and effect, a line style when lines are drawn and a
                // marker when markers are, and its trend line and model, when keyed, the next
                // line style, colour, nib and effect each.
                ch_Colours = (Color[])SharpArrays.Rotate((i - 1) * (1 + keyed), (Array)ch_Colours);
                ch_Nibs = SharpArrays.Rotate((i - 1) * (1 + keyed), ch_Nibs);
                ch_Effects = SharpArrays.Rotate((i - 1) * (1 + keyed), ch_Effects);
                ch_Markers = SharpArrays.Rotate((i - 1) * SharpArrays.Promote(cross), ch_Markers);
                ch_Lines = SharpArrays.Rotate((i - 1) * (SharpArrays.Promote(line) + keyed), ch_Lines);
                ch_heading = i <= names.Length ? string.Join("\n", names[i - 1]) : "";
                ch_subhead = "";
                ch_footnote = "";
                double[,] cell = SharpArrays.Index(data, (int[])null, new int[] { 1, 1 + i });
                double[,] values = SharpArrays.Drop(1, cell, 2);
                values = SharpArrays.Times(values, SharpArrays.Not(SharpArrays.MemberOf(values, ch_missingvalue)));
                psb axes = new psb(), xTicks = new psb(), yTicks = new psb();
                CH_BORDER();
                CH_AUTO(1, SharpArrays.Index(data, (int[])null, 1));
                CH_AUTO(2, SharpArrays.Join(ch_baseline, SharpArrays.Ravel(SharpArrays.Drop(1, data, 2))));
                CH_REGION(framed);
                if (!noaxes)
                {
                    xTicks = CH_XTIC(framed, exploded, has(style, 4));
                    yTicks = CH_YTIC(framed, exploded, has(style, 4));
                    axes = CH_AXES(framed, exploded, noaxes, false);
                    if (!filled)
                    {
                        PSB.Chain(xTicks);
                        PSB.Chain(yTicks);
                        PSB.Chain(axes);
                    }
                    CH_YLAB(exploded);
                    CH_XLAB(1, exploded);
                    CH_YCAP(exploded);
                    CH_XCAP(exploded);
                }
                CH_HEAD();
                psb[] elements = CH_PLOT(cell, values, ptype, lineflag, markerflag, framed || cropped);
                RunElements(elements, axes, xTicks, yTicks, has(style, 8), framed, cropped, filled);
                ch_State = 2;
            }
            ch_heading = heading;
            ch_subhead = subhead;
            ch_footnote = footnote;
            ch_Kdef = key;
        }
	}
}
