using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
namespace Garvirel
{
	// ========================
	//  SHARPLOT CHARTING CLASS
	// ========================
	
	public partial class SharpPlot
	{
		// -----------
		// PLOT METHOD
		// -----------
		
		private psb[] CH_PLOT(double[,] DATA, double[,] VAL, string ptype, int iLine, int iMarker, bool isCropped)
		{
			// Line graph parameters
			
			bool fill,line,cross,error,stack;
			bool isCL,fit,flexfit,krigfit,fit3d,arrowheadlast,crisp,flatfit,curved;
			bool[] stacked;
			int styleindex = 0;
			
			if(ptype=="linegraph")
			{
				fill = has(ch_plotstyle,1048576);
				line = !has(ch_plotstyle,4096);
				cross = has(ch_plotstyle,16384);
				stacked = new bool[]{has(ch_plotstyle, 65536), has(ch_plotstyle, 131072)};
				// Stacking applies only when style bit 262144 is set and every stacked flag equals
				// zero, so it never combines with the area-fill modes set by 65536 and 131072.
				stack = (has(ch_plotstyle, 262144) ? (SharpArrays.AndEQ(stacked, 0)) : (false));
				
				isCL = has(ch_plotstyle, 67108864);
				fit = has(ch_plotstyle, 128);
				flexfit = has(ch_plotstyle, 256);
				krigfit = has(ch_plotstyle, 512);
				fit3d = has(ch_plotstyle, 1024);
				error = has(ch_plotstyle, 32768);
				arrowheadlast = has(ch_plotstyle, 134217728);
				crisp = has(ch_plotstyle, 2097152);
				flatfit = false;
				curved = has(ch_plotstyle, 8192);
			}
				
			// Scatter graph parameters
			
			else if(ptype=="scatter")
			{
				fill = has(ch_scatterstyle, 131072);
				line = has(ch_scatterstyle, 2048);
				cross = !has(ch_scatterstyle, 1024);
				stacked = new bool[]{false, false};
				stack = false;
				isCL = has(ch_scatterstyle, 4194304);
				fit = has(ch_scatterstyle, 32);
				flexfit = has(ch_scatterstyle, 64);
				krigfit = has(ch_scatterstyle, 128);
				fit3d = has(ch_scatterstyle, 256);
				error = has(ch_scatterstyle, 4096);
				arrowheadlast = has(ch_scatterstyle, 8192);
				flatfit = has(ch_scatterstyle, 16384);
				curved = has(ch_scatterstyle, 32768);
				crisp = false;
			}
				
			// Contour parameters
				
			else if(ptype=="contour")
			{
				fill = has(ch_contourstyle, 64);
				line = has(ch_contourstyle, 256);
				cross = has(ch_contourstyle, 32);
				stacked = new bool[]{false, false};
				stack = false;
				
				isCL = has(ch_contourstyle, 128);
				fit = false;
				flexfit = false;
				krigfit = false;
				fit3d = false;
				error = false;
				arrowheadlast = false;
				flatfit = true;
				curved = has(ch_contourstyle, 512);
				crisp = false;
			}
				
			// Bubble graph parameters
				
			else if(ptype=="bubble")
			{
				fill = has(ch_bubblestyle, 32);
				line = has(ch_bubblestyle, 1024);
				cross = true;
				stacked = new bool[]{false, false};
				stack = false;
				
				isCL = has(ch_bubblestyle, 64);
				fit = false;
				flexfit = has(ch_bubblestyle, 4096);
				krigfit = false;
				fit3d = has(ch_bubblestyle, 8192);
				error = false;
				arrowheadlast = false;
				flatfit = false;
				curved = has(ch_bubblestyle, 2048);
				crisp = false;
			}
				
			// Other charts...
			
			else
			{
				fill = false;
				line = true;
				cross = false;
				stacked = new bool[]{false, false};
				stack = false;
				isCL = false;
				fit = false;
				flexfit = false;
				krigfit = false;
				fit3d = false;
				error = false;
				arrowheadlast = false;
				flatfit = false;
				curved = false;
				crisp = false;
			}
			
			// Check for no data
			
			if(SharpArrays.IsEmpty(DATA) || SharpArrays.AndReduce(SharpArrays.MemberOf(SharpArrays.Ravel(SharpArrays.Drop(1, DATA, 2)), ch_missingvalue)))
			{
				// Even with nothing to draw, each series still consumes one line, colour, nib,
				// marker, effect and, when stacked, a pattern, and still adds its legend entries.
				// This keeps the styles and the legend in step with the series that follow.
				styleindex = 0;
				for(int i=1; i<=(SharpArrays.Cols(DATA)-1); i++)
				{
					int thisline = ch_Lines[0];
					Color thiscol = ch_Colours[0];
					double thisnib = ch_Nibs[0];
					int thismarker = ch_Markers[0];
					int[] s_hatch = (SharpArrays.IsEmpty(ch_Effects) ? (new int[]{}) : (SharpArrays.Take(1, ch_Effects)));
					// Shift and rotate parameters ready for next line or marker ...
					ch_Lines = SharpArrays.Rotate(1, ch_Lines);
					ch_Effects = SharpArrays.Rotate(1, ch_Effects);
					ch_Nibs = SharpArrays.Rotate(1, ch_Nibs);
					ch_Colours = (Color[])SharpArrays.Rotate(1, (Array)ch_Colours);
					ch_Markers = SharpArrays.Rotate(1, ch_Markers);
					KeyDefinition i_k2 = CH_TRENDKEY(fit);
					KeyDefinition i_k3 = CH_MODELKEY(flexfit || krigfit);
					
					KeyDefinition tempKey;
					if(SharpArrays.OrReduce(stacked))
					{
						styleindex = ch_Patterns[0];
						tempKey = new KeyDefinition(2, thiscol, styleindex);
						ch_Patterns = SharpArrays.Rotate(1, ch_Patterns);
					}
					else if(cross)
					{
						tempKey = new KeyDefinition(1, thiscol, 0, thisline, thisnib, thismarker, fill, s_hatch);
					}
					else if(line)
					{
						tempKey = new KeyDefinition(1, thiscol, 0, thisline, thisnib, 0, false, s_hatch);
					}
					else
					{
						tempKey = new KeyDefinition(0, thiscol, 0, 0, 0d, 0, false, new int[]{});
					}
					ch_Kdef = inlineJoin(ch_Kdef, tempKey);
					// Trend and curve fit legend definitions...
					if(0 < i_k2.Type)
					{
						ch_Kdef = inlineJoin(ch_Kdef, i_k2);
					}
					if(0 < i_k3.Type)
					{
						ch_Kdef = inlineJoin(ch_Kdef, i_k3);
					}
				}
				
				psb s_nullpsb1 = new psb();
				psb s_nullpsb2 = new psb();
				s_nullpsb1.note("======= No Line Chart Drawn =========");
				psb[] s_nulloutput = new psb[]{s_nullpsb1, s_nullpsb2};
				return s_nulloutput;
			}

			// Start of line chart ...
			
			psb pl_background = new psb();
			psb pl_fit = new psb();
			pl_background.note("========== Start of Line Chart ===========");
			
			// Convert data to face coordinates
			// Setup ...

			double i_fity = 0;
			
			int i_nrlines = DATA.GetLength(1) - 1;
			double[,] i_tmp2 = new double[0,2];
			
			int[] i_hatch = new int[0];
			
			double[] i_plotmargins;
			
			Color[] i_acceptmissing;
			
			bool xisdate, yisdate;
			xisdate = has(ch_xstyle,16);
			yisdate = has(ch_ystyle,16);
			
			// Tick (gridline) positions

			double[] i_tx = SharpArrays.Index(ch_xtickcalc, SharpArrays.Join(1, ch_xtickcalc.Length));
			double[] i_ty = SharpArrays.Index(ch_ytickcalc, SharpArrays.Join(1, ch_ytickcalc.Length));
			
			// Span (range, parameter) of plotting area (ie. definition and magnitude of axis ...)
			
			double xrange = ch_xtickcalc[ch_xtickcalc.Length - 1] - ch_xtickcalc[0];
			double yrange = ch_ytickcalc[ch_ytickcalc.Length - 1] - ch_ytickcalc[0];
			
			// Baseline for fills and fitted value drops ...

			if(has(ch_xstyle, 262144))
			{
				i_fity = SharpArrays.Magnitude(ch_Yscl * yrange);
			}
			else if(CH_AXISINT(22, true))
			{
				i_fity = CH_INTOFS(22, true, 0d);
			}

			// Plot positions of markers:
			
			double[] i_mpos;			
			i_mpos = SharpArrays.Reshape(SharpArrays.Rows(DATA),ch_markerscales);
						
			// Fill colours, starting with black for the x column

			i_acceptmissing = new Color[]{};
			i_acceptmissing = inlineJoin(i_acceptmissing, Color.Black);
			
			// Filling lines...
			
			if(SharpArrays.OrReduce(stacked))
			{
				double[,] sdata_store = DATA;
				// When stacked, the x column stays first and the series columns are reversed, so
				// the topmost area is drawn first and the lower ones paint over it. VAL is
				// reversed too so value labels follow the same order.
				DATA = SharpArrays.Join(SharpArrays.Index(sdata_store, (int[])null, new int[]{1}), SharpArrays.Reverse(SharpArrays.Drop(1, DATA, 2)));
				VAL = SharpArrays.Reverse(VAL);
				// The colour indices cycle over the series count and are then reversed to match
				// the column order. For example, 5 series and 3 colours give 1 2 3 1 2, reversed
				// to 2 1 3 2 1. Black already sits at position 0 for the x column, so series
				// column i_li reads entry i_li-1.
				int[] i_fillorder = SharpArrays.Reverse(SharpArrays.Reshape(i_nrlines, SharpArrays.Range(SharpArrays.Min(i_nrlines, ch_Colours.Length))));
				foreach(int i_fo in i_fillorder)
				{
					i_acceptmissing = inlineJoin(i_acceptmissing, ch_Colours[i_fo - 1]);
				}

				// Pattern fill...
				
				i_fillorder = SharpArrays.Reverse(SharpArrays.Reshape(i_nrlines, SharpArrays.Range(SharpArrays.Min(i_nrlines, ch_Patterns.Length))));
				// A leading 0 is added so that i_hatch[i_li-1] lines up with series column i_li,
				// the same way Black pads i_acceptmissing.
				i_hatch = SharpArrays.Join(0, SharpArrays.Index(ch_Patterns, i_fillorder));
			}

			// Shotgun (Not all charts have dithering)
			
			double[] randomDither = SharpArrays.Times(ch_tease, SharpArrays.Range(i_nrlines));
			randomDither = SharpArrays.Minus(randomDither, SharpArrays.Divide(SharpArrays.PlusReduce(randomDither), randomDither.Length));
			
			// Cropped chart...
			
			if(isCropped)
			{
				// Every margin has magnitude 10000, so the frame test below is skipped and all
				// points are accepted.
				i_plotmargins = new double[]{-10000,-10000,10000,10000};
			}
				
			// Normal rendering...
				
			else
			{
				i_plotmargins = getAvailableFrame();

				if(has(ch_plotstyle,16) || ( (xisdate) && (yisdate) ))
				{
					// For style 16 or for two date axes, the frame runs from the origin to the
					// scaled axis spans.
					i_plotmargins = SharpArrays.Join(new int[2], SharpArrays.Join(ch_Xscl * xrange, ch_Yscl * yrange));
				}
				else if(yisdate)
				{
					VectorAmend(i_plotmargins, new int[]{2,4}, SharpArrays.Join(0, ch_Yscl * yrange));
				}
				else if(xisdate)
				{
					VectorAmend(i_plotmargins, new int[]{1,3}, SharpArrays.Join(0, ch_Xscl * xrange));
				}

				double i_didomain = i_plotmargins[1];
				// The bottom margin is lowered to the axis intercept offset when that lies below
				// the frame.
				i_plotmargins[1] = SharpArrays.Min(i_plotmargins[1], CH_INTOFS(2, has(ch_plotstyle,8388608), i_didomain));

			}	// if(isCropped)
			
			// Below loop is performed for each series...
			
			foreach(int i_li in SharpArrays.Drop(1, SharpArrays.Range(i_nrlines+1)))
			{	
				// Rows present in both the x column and this series ...

				bool[] a_acceptdata = SharpArrays.Not(SharpArrays.Or(isMissing(SharpArrays.Index(DATA, (int[])null, 1)), isMissing(SharpArrays.Index(DATA, (int[])null, i_li))));
				double[,] a_tempdata = SharpArrays.CompressFirst(a_acceptdata, SharpArrays.Index(DATA, (int[])null, SharpArrays.Join(1, i_li)));
				double[] jitterloop = SharpArrays.Compress(a_acceptdata, i_mpos);
				SharpArrays.Where(a_acceptdata, a_acceptdata.Length);

				int a_dsize = SharpArrays.Rows(a_tempdata);
				if(0 < a_dsize)
				{			
					// Shift origin to (x,0) and apply factor ...
					a_tempdata = SharpArrays.Minus(a_tempdata, SharpArrays.Join(ch_xtickcalc[0], ch_ytickcalc[0]), 2);
					a_tempdata = SharpArrays.Times(a_tempdata, SharpArrays.Join(ch_Xscl, ch_Yscl), 2);
					// Series columns start at 2, so this series' dither offset is at i_li-2.
					MatrixAmendDown(a_tempdata, (int[])null, 1, SharpArrays.Plus(SharpArrays.Index(a_tempdata, (int[])null, 1), randomDither[i_li - 2]));
				}
				
				bool[] jitteraccept;
				double[] jitterplot;
				
				// Points inside the plotting frame ...
				
				if(SharpArrays.OrNE(10000, SharpArrays.Magnitude(i_plotmargins)))
				{
					jitteraccept = SharpArrays.And(SharpArrays.GE(SharpArrays.Index(a_tempdata, (int[])null, 1), i_plotmargins[0]),
						SharpArrays.And(SharpArrays.LE(SharpArrays.Index(a_tempdata, (int[])null, 1), i_plotmargins[2]),
						SharpArrays.And(SharpArrays.GE(SharpArrays.Index(a_tempdata, (int[])null, 2), i_plotmargins[1]),
						SharpArrays.LE(SharpArrays.Index(a_tempdata, (int[])null, 2), i_plotmargins[3]))));
					// Do not cut off the pips ...
					if(has(ch_ystyle, 32))
					{
						// This moves the bottom up and the top down by half the widest nib plus
						// the axis nib. For example, nib 2 and axis nib 1 move each edge by 2.
						double[] tempor = SharpArrays.Plus(i_plotmargins, SharpArrays.Times(new int[]{0, 1, 0, -1}, 0.5 * SharpArrays.MaxReduce(ch_Nibs) + ch_axesnib));
						jitterplot = tempor;
					}
					else
					{
						jitterplot = (double[])i_plotmargins.Clone();
					}
				}
				else
				{
					jitteraccept = SharpArrays.Reshape(a_dsize, true);
					jitterplot = (double[])i_plotmargins.Clone();
				}

				pl_background.newpath();
				pl_background.note("Points follow ...");
				
				// Series definition
											
				if(2 > SharpArrays.Rows(a_tempdata)) CH_SERIES(pl_background, 1, 0, iMarker, a_acceptdata.Length);
				else CH_SERIES(pl_background, 1, iLine, iMarker, a_acceptdata.Length);
				
				// Unbundle series...
				
				int thisline = ch_Lines[0];
				Color thiscol = ch_Colours[0];
				double thisnib = ch_Nibs[0];
				int thismarker = ch_Markers[0];
				double thisbaredge = ch_baredgenib;
				int[] s_hatch = (SharpArrays.IsEmpty(ch_Effects) ? (new int[]{}) : (SharpArrays.Take(1, ch_Effects)));
				
				// Shift and rotate parameters ready for next line or marker ...
				
				ch_Effects = SharpArrays.Rotate(1, ch_Effects);
				ch_Nibs = SharpArrays.Rotate(1, ch_Nibs);
				ch_Colours = (Color[])SharpArrays.Rotate(1, (Array)ch_Colours);
				// Line styles rotate only when lines are drawn and markers only when markers are
				// drawn. Colours, nibs and effects always rotate.
				if(line) ch_Lines = SharpArrays.Rotate(1, ch_Lines);
				if(cross) ch_Markers = SharpArrays.Rotate(1, ch_Markers);
				
				psb pl_lines = new psb();
				psb pl_barframe = new psb();
				psb pl_vals = new psb();
				psb pl_markers = new psb();
				psb pl_trnd = new psb();
				psb pl_ftdcurve = new psb();
				psb pl_mdl;
				
				KeyDefinition tempKey = new KeyDefinition(0, thiscol, 0, 0, 0d, 0, false, new int[]{});
				
				// Marker scale for the key: used only when all markers share one scale ...
				
				double[] mi_mp = SharpArrays.Nub(ch_markerscales);
				double mi_cim;
				if(1 == mi_mp.Length)
				{
					mi_cim = SharpArrays.First(mi_mp);
				}
				else
				{
					mi_cim = 1;
				}
								
				// Local partial regression trends ...
				
				if (fit)
				{
					pl_trnd = CH_TREND(jitterplot, a_tempdata);
				}
				
				KeyDefinition i_k3 = CH_TRENDKEY(fit);
				
				// Function fit		
				
				double[,] a_rawdata = SharpArrays.CompressFirst(a_acceptdata, SharpArrays.Index(DATA, (int[])null, SharpArrays.Join(1, i_li)));
				pl_mdl = CH_MODEL(a_rawdata, i_tx, i_ty, a_acceptdata, flexfit, krigfit, fit3d);

				KeyDefinition i_k4 = CH_MODELKEY(flexfit || krigfit);
				
				// Flat function fit		
								
				if(flatfit)
				{
					pl_ftdcurve = CH_FLATCON(a_rawdata);
				}
					
				// Retain face coords for value labels ...
				
				double[,] i_tposxy = (double[,])a_tempdata.Clone();
				
				// If least squares or tensor fit is included, get fitted values
				
				double[] i_le;
				if(0 < pl_mdl.Count())
				{
					i_le = SharpArrays.Compress(a_acceptdata, ch_fittedvalues);
					// Fitted values are offset and scaled like the data, and anything below the
					// first y tick is held at 0.
					i_le = SharpArrays.Times(ch_Yscl, SharpArrays.Max(0, SharpArrays.Minus(i_le, ch_ytickcalc[0])));
				}
				else
				{
					// With no model, error bars drop to the fill baseline.
					i_le = SharpArrays.Reshape(a_dsize, i_fity);
				}
				
				// Line segments ...
				
				if(line || SharpArrays.OrReduce(stacked))
				{
					if(1 < a_dsize)
					{
						// Draw line chart...
						
						if(curved)
						{
							CH_CURVES(pl_lines, ch_flex(), SharpArrays.ReverseFirst(a_tempdata), false);

							if(SharpArrays.OrReduce(stacked))
							{
								pl_barframe.Chain(pl_lines);
							}
							else
							{
								pl_lines.setpencolour(thiscol);
								pl_lines.setlinestyle(thisline);
								pl_lines.setcrisp(crisp);
								pl_lines.setlinewidth(thisnib);
								pl_lines.setsquare(false);
								pl_lines.stroke();
							}
						}
						
						// Single colour, missing data line segments independent, unstacked...
						
						else if(stack && (SharpArrays.AndReduce(a_acceptdata) == false) && SharpArrays.AndReduce(SharpArrays.Not(stacked)))
						{
							// This splits the accepted rows into runs of consecutive present
							// values. A row ends a run when it is accepted and the next is not,
							// with a false appended so the last row can close a run. The running
							// count at each run end gives the cumulative size, and the pairwise
							// differences give each run's length. For example, accept T T F T T T
							// F gives run ends at counts 2 and 5, so 0 2 5 becomes lengths 2 3.
							int[] ls_lengths = MinusPaired(-2, SharpArrays.Join(0, SharpArrays.Compress(SharpArrays.And(a_acceptdata, SharpArrays.Not(SharpArrays.Drop(1, SharpArrays.Join(a_acceptdata, false)))), SharpArrays.SumScan(a_acceptdata))));
							// Start offsets of each run within a_tempdata, for example 0 2 5. Only
							// the first two are used as offsets.
							int[] ls_cumsum = SharpArrays.SumScan(SharpArrays.Join(0, ls_lengths));
							
							for(int i=1; i<=ls_lengths.Length; i++)
							{
								double[,] ls_tempdata = SharpArrays.Index(a_tempdata, SharpArrays.Plus(ls_cumsum[i-1], SharpArrays.Range(ls_lengths[i-1])), (int[])null); 
								if(1 < SharpArrays.Rows(ls_tempdata))
								{ 
									if(SharpArrays.AndReduce(jitteraccept)==false)
									{ 
										// A run with any point outside the frame is clipped before
										// drawing. Otherwise the run is drawn as it is.
										i_tmp2 = CH_CLIP(jitterplot,ls_tempdata,SharpArrays.First(stacked));
										CH_SEGS(i_tmp2, jitterplot, pl_lines, stacked, thiscol, thisline, thisnib, s_hatch, crisp);
									}
									else
									{
										pl_lines.pL(SharpArrays.ReverseFirst(ls_tempdata), thiscol, thisline, thisnib, s_hatch, crisp);
									}
								}
							}
							
							pl_lines.note("line segments");
							pl_lines.setsquare(false);
							pl_lines.stroke();
						}

						// Graduated line colours, coincidence of missing data, no stacking ...
						
						else
						{
							if(SharpArrays.AndReduce(jitteraccept)==false)
							{
								i_tmp2 = CH_CLIP(jitterplot,a_tempdata,SharpArrays.First(stacked));
								CH_SEGS(i_tmp2, jitterplot, pl_lines, stacked, thiscol, thisline, thisnib, s_hatch, crisp);
								if(SharpArrays.OrReduce(stacked))
								{
									pl_barframe.pL(SharpArrays.ReverseFirst(i_tmp2), thiscol, thisline, 0d, s_hatch, crisp);
								}
								else
								{
									pl_lines.stroke();
								}
							}
							else
							{
								pl_lines.pL(SharpArrays.ReverseFirst(a_tempdata), thiscol, thisline, thisnib, s_hatch, crisp);
								pl_barframe.Chain(pl_lines);
							}
							if(SharpArrays.OrReduce(stacked)==false)
							{
								pl_lines.note("All line segments");
								pl_lines.setsquare(false);
								pl_lines.stroke();
							}
						}
					}
					
					// Definition of a generic line/marker...
					
					tempKey = new KeyDefinition(1, thiscol, 0, thisline, thisnib, 0, false, s_hatch);
				}

				// Error bar marks...
			
				if(error)
				{
					bool[] i_xin = SharpArrays.And(SharpArrays.GE(SharpArrays.Index(a_tempdata, (int[])null, 1), i_plotmargins[0]), SharpArrays.LE(SharpArrays.Index(a_tempdata, (int[])null, 1), i_plotmargins[2]));
					double[,] i_td = SharpArrays.CompressFirst(i_xin, a_tempdata);
					MatrixAmendDown(i_td, (int[])null, 2, SharpArrays.Min(SharpArrays.Index(i_td, (int[])null, 2), i_plotmargins[3]));
					// Each row becomes x, y, x and the fitted value, which gives one error bar
					// from the point to the fit.
					i_td = SharpArrays.Join(i_td, SharpArrays.Join(SharpArrays.Index(i_td, (int[])null, new int[]{1}), SharpArrays.Compress(i_xin, i_le))); 
					pl_vals.pT(i_td, thiscol, 1, thisnib, true);
					
					// Arrows added to error bars...
					
					if(arrowheadlast)
					{
						// Zero-length bars get no arrowhead.
						bool[] i_in = SharpArrays.NE(SharpArrays.Index(i_td, (int[])null, 2), SharpArrays.Index(i_td, (int[])null, 4));
						i_td = SharpArrays.CompressFirst(i_in, i_td);
						i_td = Arrowhead(true, false, ch_arrowsize, ch_arrowangle, i_td);
						pl_vals.setpattern(ch_arrowpattern);
						pl_vals.setcolour(thiscol);
						pl_vals.setlinestyle(0);
						pl_vals.pTile(i_td);
					}
				}
					
				// Markers added to line chart ...
				
				if(cross)
				{
					double[,] mi_data = SharpArrays.ExpandFirst(a_acceptdata, SharpArrays.Join(jitterloop, a_tempdata));
					// Points rejected by the frame test have their first column multiplied by
					// zero.
					MatrixAmendDown(mi_data, (int[])null, 1, SharpArrays.Times(SharpArrays.Index(mi_data, (int[])null, 1), SharpArrays.Expand(a_acceptdata, jitteraccept)));
					
					// Complex markers varied in colour...
					if(SharpArrays.IsEmpty(ch_mkrclr)==false)
					{
						// Marker colours are recycled to one per data row.
						Color[] mi_v = (Color[])SharpArrays.Reshape(a_acceptdata.Length, (Array)ch_mkrclr);
						int mi_3;
						double[,] mi_slot;
						
						for(mi_3=1; mi_3<=mi_v.Length; mi_3++)
						{
							mi_slot = SharpArrays.Index(mi_data, SharpArrays.Ravel(mi_3), (int[])null);
							pl_markers.pM(mi_slot, mi_v[mi_3-1], thismarker, fill, thisnib, s_hatch, crisp);
						}
					}
					
					// Single marker type at uniform scale ...
					else
					{
						pl_markers.pM(mi_data, thiscol, thismarker, fill, thisnib, s_hatch, crisp);
					}
					
					// Legend for marker with or without line...
					
					if(line)
					{
						tempKey = new KeyDefinition(1, thiscol, 0, thisline, thisnib, thismarker, fill, s_hatch, mi_cim);
					}
					else
					{
						tempKey = new KeyDefinition(1, thiscol, 0, 0, thisnib, thismarker, fill, s_hatch, mi_cim);
					}						
				}

				// Filling ...
						
				if(SharpArrays.OrReduce(stacked))
				{
					double[] mz_f;
					Color mz_g;
					int mz_h;
						
					pl_barframe.note("Complete area then fill it ...");
					
					// Reverse to baseline...
					
					if(stacked[0])
					{
						double[,] tempp2;
						
						if(SharpArrays.AndReduce(jitteraccept)==false)
						{
							// The first and last rows of the clipped path, or of the data when
							// nothing was clipped, give the x ends of the closing drop to the
							// baseline.
							tempp2 = SharpArrays.Index(i_tmp2, SharpArrays.Join(1, SharpArrays.Rows(i_tmp2)), (int[])null);
						}
						else
						{
							tempp2 = SharpArrays.Index(a_tempdata, SharpArrays.Join(1, a_dsize), (int[])null);
						}

						pl_barframe.note("Draw down to baseline");
						
						// Start from current line end...
							
						mz_f = SharpArrays.Join(tempp2[0,0], i_fity);
						pl_barframe.L(mz_f);
						mz_f = SharpArrays.Join(tempp2[1,0], i_fity);
						pl_barframe.L(mz_f);
					}
					
					// Close the polygon...
					
					pl_barframe.closepath();
					
					// Fill bar ...
					
					mz_g = i_acceptmissing[i_li - 1];
					// The colour and pattern come from the stacked fill order, not from the
					// rotated series colour.
					mz_h = i_hatch[i_li - 1];
					CH_gradient(pl_barframe);
					pl_barframe.setcolour(mz_g);
					
					pl_barframe.setpencolour(mz_g);
					pl_barframe.setlinestyle(0);
					pl_barframe.setcrisp(false);
					pl_barframe.setlinewidth(thisbaredge);
	
					pl_barframe.setpattern(mz_h);
					pl_barframe.shade();
					
					// The series line is stroked in the fill colour only when it has a width.
					if(thisnib>0)
					{
						pl_lines.setpencolour(mz_g);
						pl_lines.setlinestyle(thisline);
						pl_lines.setlinewidth(thisnib);
						pl_lines.stroke();
					}
					
					// Redefines single series key explicitly to override any line and marker definition ...
					
					styleindex = ch_Patterns[0];
					// An area key replaces any line or marker key for this series.
					tempKey = new KeyDefinition(2, thiscol, styleindex);
					ch_Patterns = SharpArrays.Rotate(1, ch_Patterns);
				}
						
				// Trailing arrowhead

				if(arrowheadlast)
				{	
					if(line && (error==false))
					{
						// The last two points form one 1x4 row, and the arrowhead is placed on
						// that final segment.
						double[,] arrowheads = SharpArrays.Reshape(new int[]{1,4}, SharpArrays.Take(-2, a_tempdata, 1));
						arrowheads = Arrowhead(false, true, ch_arrowsize, ch_arrowangle, arrowheads);
						pl_lines.setpattern(ch_arrowpattern);
						pl_lines.setcolour(thiscol);
						pl_lines.setlinestyle(0);
						pl_lines.pTile(arrowheads);
					}
				}
				
				// Record ch_keystyle for this series ...
				
				if(0 < tempKey.Type && ch_serieskey)
				{					
					// Key style 4096 puts the key at the last plotted point, which is the clipped
					// end when clipping happened. This needs at least one point inside the frame.
					if(has(ch_keystyle, 4096) && (SharpArrays.IsEmpty(a_tempdata)==false) && SharpArrays.OrReduce(jitteraccept))
					{
						// Copy in the last plotted coordinates, clipped if cropped ...

						double[] k_maxima;
						
						if(SharpArrays.AndReduce(jitteraccept)==false)
						{
							double[,] k_path = ((line || SharpArrays.OrReduce(stacked)) && !curved) ? i_tmp2 : CH_CLIP(jitterplot, a_tempdata, SharpArrays.First(stacked));
							k_maxima = SharpArrays.Index(k_path, SharpArrays.Rows(k_path), (int[])null);
						}
						else
						{
							k_maxima = SharpArrays.Index(a_tempdata, a_dsize, (int[])null);
						}
						
						double k_x = k_maxima[0];
						double k_y = k_maxima[1];
						
						tempKey = new KeyDefinition(9, Color.Black, 0, 0, 0d, 0, false, new int[]{}, mi_cim, k_x, k_y);
					}
					ch_Kdef = inlineJoin(ch_Kdef, tempKey);
				}

				// Series drawn on top of, or beneath, the fitted curves
				
				if(has(ch_plotstyle,2048))
				{
					pl_background.Chain(pl_barframe);
					pl_background.Chain(pl_lines);
					pl_background.Chain(pl_vals);
					pl_background.Chain(pl_markers);
					pl_background.Chain(pl_ftdcurve);
					pl_background.Chain(pl_trnd);
					pl_background.Chain(pl_mdl);
				}
				else
				{
					pl_background.Chain(pl_ftdcurve);
					pl_background.Chain(pl_trnd);
					pl_background.Chain(pl_mdl);
					pl_background.Chain(pl_barframe);
					pl_background.Chain(pl_lines);
					pl_background.Chain(pl_vals);
					pl_background.Chain(pl_markers);
				}
				
				// Regression curve legend definitions...
					
				if(0 < i_k3.Type)
				{
					ch_Kdef = inlineJoin(ch_Kdef, i_k3);
				}

				// Function fit legend definitions...
					
				if(0 < i_k4.Type)
				{
					ch_Kdef = inlineJoin(ch_Kdef, i_k4);
				}

				// CH_VTPOS rewrites a_tempdata in place, so the face coordinates saved before any
				// changes are restored first.
				a_tempdata = (double[,])i_tposxy.Clone();
				
				double mz_q = 0;
				double mz_r = 0;
					
				double[] mz_s = SharpArrays.Reshape(SharpArrays.Rows(a_tempdata),0d);
					
				// Value label positions ...
					
				CH_VTPOS(ref a_tempdata, ref mz_q, ref mz_r, thismarker, jitterloop, mz_s);
					
				// Expand coordinate list to include any missing data ...
				a_tempdata = SharpArrays.ExpandFirst(a_acceptdata, SharpArrays.Times(a_tempdata, jitteraccept, 1));
				// Labels are kept only for rows that are both present and inside the frame.
				a_acceptdata = SharpArrays.And(a_acceptdata, SharpArrays.Expand(a_acceptdata, jitteraccept));

				double[] a_tagvalues;
				if(ptype=="contour")
				{
					// Contour labels show z values rather than the series column.
					a_tagvalues = (double[])(ch_zvalues.Clone());
					
				}
				else
				{
					a_tagvalues = SharpArrays.Index(DATA, (int[])null, i_li);
				}
								
				// Define labelling parameters ...

				string[][] s_eti = new string[0][];
				double[] mz_v = SharpArrays.Reshape(a_tagvalues.Length, 0d);
				pl_fit.Chain(CH_VALUES(a_tagvalues, s_eti, a_tempdata, mz_q, a_acceptdata, mz_v, mz_r, mz_v, false, thiscol, isCL));
				CH_NEXTSERIES(pl_background);
			}
				
			psb[] outpsb = new psb[]{pl_background, pl_fit};
			return outpsb;
		}
		
		private int[] MinusPaired(int window, int[] data)
		{
			// The window argument is only checked here and does not affect the result.
			if(window > data.Length+1) {
				throw new Exception("Window is wider than data array!");
			}
			
			// The result has one fewer element than the input, so the input needs at least one
			// element. Callers prepend 0 to guarantee this.
			int[] result = new int[data.Length-1];
			for(int i = 0; i<result.Length; i++)
			{
				result[i] = data[i+1] - data[i];
			}
			return result;
		}
        /// <summary>
        /// The trend line of a series: a local regression through the rows {x,y} of data (face
        /// coordinates). At each x of the data a straight line is fitted to the nearest two thirds
        /// of the points (at least three), each weighted by (1-(d/h)^3)^3 for its distance d in x
        /// from that x, h being the distance to the farthest of them, and the trend passes
        /// through that line's value there. So the trend follows the drift of the points without
        /// taking a shape set in advance; points on a straight line give that line. It is drawn in
        /// the next line style of the cycle, as a fitted model is, and clipped to the region
        /// jitter {x1,y1,x2,y2}. A series of fewer than two points, or of a single x, has none.
        /// </summary>
        private psb CH_TREND(double[] jitter, double[,] data)
        {
            psb trend = new psb();
            int n = SharpArrays.Rows(data);
            if (n < 2)
            {
                return trend;
            }
            int[] order = SharpArrays.GradeUp(SharpArrays.Index(data, (int[])null, 1));
            double[] x = SharpArrays.Index(SharpArrays.Index(data, (int[])null, 1), order);
            double[] y = SharpArrays.Index(SharpArrays.Index(data, (int[])null, 2), order);
            if (x[0] == x[n - 1])
            {
                return trend;
            }
            int near = SharpArrays.Min(n, SharpArrays.Max(3, (int)Math.Ceiling(2.0 * n / 3)));
            // One point of the trend for each distinct x, in ascending order.
            double[] xs = SharpArrays.Nub(x);
            double[,] line = new double[xs.Length, 2];
            for (int i = 0; i < xs.Length; i++)
            {
                double[] d = SharpArrays.Magnitude(SharpArrays.Minus(x, xs[i]));
                double h = SharpArrays.Index(d, SharpArrays.GradeUp(d))[near - 1];
                // Points at the edge of the neighbourhood would get no weight at all; h is widened
                // a little so that each of them still counts.
                h = 0 < h ? 1.0001 * h : 1;
                double sw = 0, swx = 0, swy = 0, swxx = 0, swxy = 0;
                for (int j = 0; j < n; j++)
                {
                    double u = d[j] / h;
                    if (u >= 1)
                    {
                        continue;
                    }
                    double w = Math.Pow(1 - u * u * u, 3);
                    double dx = x[j] - xs[i];
                    sw += w;
                    swx += w * dx;
                    swy += w * y[j];
                    swxx += w * dx * dx;
                    swxy += w * dx * y[j];
                }
                // The line is taken about xs[i], so its value there is its intercept.
                double det = sw * swxx - swx * swx;
                line[i, 0] = xs[i];
                line[i, 1] = Math.Abs(det) > 1e-12 * sw * swxx ? (swxx * swy - swx * swxy) / det : swy / sw;
            }
            Color colour = ch_Colours[0];
            int style = ch_Lines[0];
            double nib = ch_Nibs[0];
            int[] effect = SharpArrays.IsEmpty(ch_Effects) ? new int[0] : SharpArrays.Take(1, ch_Effects);
            trend.note("Trend line");
            CH_SEGS(CH_CLIP(jitter, line, false), jitter, trend, new bool[] { false, false }, colour, style, nib, effect, false);
            trend.setsquare(false);
            trend.stroke();
            return trend;
        }
        /// <summary>
        /// The key of a trend line: built from the next line style, as CH_MODELKEY builds a model's,
        /// when a trend is drawn and trend-line keys are on; otherwise an empty type-0 key.
        /// </summary>
        private KeyDefinition CH_TRENDKEY(bool fit)
        {
            bool modelfitkey = ch_modelfitkey;
            ch_modelfitkey = ch_trendlinekey;
            KeyDefinition key = CH_MODELKEY(fit);
            ch_modelfitkey = modelfitkey;
            return key;
        }
        /// <summary>
        /// The line through the rows {x,y} of data, ready to be cut to the region jitter
        /// {x1,y1,x2,y2}: wherever a segment crosses an edge of the region, the point where it
        /// crosses is put into the line. So every segment of the result lies wholly inside the
        /// region or wholly outside it, and CH_SEGS draws the inside ones, each run ending on the
        /// edge. For the outline of a filled area (stacked), the points outside are then moved
        /// onto the nearest edge, so that the area stays closed and is cut off flat along the
        /// edge.
        /// </summary>
        private double[,] CH_CLIP(double[] jitter, double[,] data, bool stacked)
        {
            int n = SharpArrays.Rows(data);
            double x1 = SharpArrays.Min(jitter[0], jitter[2]), x2 = SharpArrays.Max(jitter[0], jitter[2]);
            double y1 = SharpArrays.Min(jitter[1], jitter[3]), y2 = SharpArrays.Max(jitter[1], jitter[3]);
            double tolerance = 1e-9 * SharpArrays.Max(1, SharpArrays.Max(x2 - x1, y2 - y1));
            System.Collections.Generic.List<double[]> path = new System.Collections.Generic.List<double[]>();
            for (int i = 0; i < n; i++)
            {
                if (0 < i)
                {
                    double ax = data[i - 1, 0], ay = data[i - 1, 1];
                    double dx = data[i, 0] - ax, dy = data[i, 1] - ay;
                    // The fractions of the way along the segment at which it meets each edge line,
                    // kept where the meeting point is on the edge of the region itself.
                    System.Collections.Generic.List<double> cuts = new System.Collections.Generic.List<double>();
                    foreach (double edge in new double[] { x1, x2 })
                    {
                        if (0 != dx)
                        {
                            double t = (edge - ax) / dx;
                            double yt = ay + t * dy;
                            if (0 < t && t < 1 && y1 - tolerance <= yt && yt <= y2 + tolerance)
                            {
                                cuts.Add(t);
                            }
                        }
                    }
                    foreach (double edge in new double[] { y1, y2 })
                    {
                        if (0 != dy)
                        {
                            double t = (edge - ay) / dy;
                            double xt = ax + t * dx;
                            if (0 < t && t < 1 && x1 - tolerance <= xt && xt <= x2 + tolerance)
                            {
                                cuts.Add(t);
                            }
                        }
                    }
                    cuts.Sort();
                    foreach (double t in cuts)
                    {
                        double[] point = { ax + t * dx, ay + t * dy };
                        double[] last = path[path.Count - 1];
                        // A segment through a corner meets two edges at one point.
                        if (Math.Abs(point[0] - last[0]) > tolerance || Math.Abs(point[1] - last[1]) > tolerance)
                        {
                            path.Add(point);
                        }
                    }
                }
                path.Add(new double[] { data[i, 0], data[i, 1] });
            }
            double[,] result = new double[path.Count, 2];
            for (int i = 0; i < path.Count; i++)
            {
                result[i, 0] = stacked ? SharpArrays.Max(x1, SharpArrays.Min(x2, path[i][0])) : path[i][0];
                result[i, 1] = stacked ? SharpArrays.Max(y1, SharpArrays.Min(y2, path[i][1])) : path[i][1];
            }
            return result;
        }
        /// <summary>
        /// Adds to target's path, as polylines in the colour, line style, nib, effects and
        /// crispness given, the parts of the line data (as CH_CLIP leaves it) that lie inside the
        /// region jitter {x1,y1,x2,y2}: each run of segments inside becomes one polyline, and a
        /// segment outside breaks the line. For a filled area (any of stacked), whose outline
        /// CH_CLIP has laid along the edge where it leaves the region, the segments along an edge
        /// are left out too, so only the line itself is drawn, not the cut. The caller strokes.
        /// </summary>
        private void CH_SEGS(double[,] data, double[] jitter, psb target, bool[] stacked, Color colour, int line, double nib, int[] hatch, bool crisp)
        {
            int n = SharpArrays.Rows(data);
            double x1 = SharpArrays.Min(jitter[0], jitter[2]), x2 = SharpArrays.Max(jitter[0], jitter[2]);
            double y1 = SharpArrays.Min(jitter[1], jitter[3]), y2 = SharpArrays.Max(jitter[1], jitter[3]);
            double tolerance = 1e-6 * SharpArrays.Max(1, SharpArrays.Max(x2 - x1, y2 - y1));
            bool filled = SharpArrays.OrReduce(stacked);
            int start = 0;
            for (int i = 0; i < n; i++)
            {
                bool shown = false;
                if (i < n - 1)
                {
                    double mx = 0.5 * (data[i, 0] + data[i + 1, 0]), my = 0.5 * (data[i, 1] + data[i + 1, 1]);
                    shown = x1 - tolerance <= mx && mx <= x2 + tolerance && y1 - tolerance <= my && my <= y2 + tolerance;
                    if (shown && filled)
                    {
                        foreach (double edge in new double[] { x1, x2 })
                        {
                            shown = shown && !(Math.Abs(data[i, 0] - edge) <= tolerance && Math.Abs(data[i + 1, 0] - edge) <= tolerance);
                        }
                        foreach (double edge in new double[] { y1, y2 })
                        {
                            shown = shown && !(Math.Abs(data[i, 1] - edge) <= tolerance && Math.Abs(data[i + 1, 1] - edge) <= tolerance);
                        }
                    }
                }
                if (!shown)
                {
                    // Segments start to i make up one run, points start to i.
                    if (start < i)
                    {
                        double[,] run = SharpArrays.Index(data, SharpArrays.Plus(start, SharpArrays.Range(1 + i - start)), (int[])null);
                        target.pL(SharpArrays.ReverseFirst(run), colour, line, nib, hatch, crisp);
                    }
                    start = i + 1;
                }
            }
        }
	}
}
