/*
 * Builds horizontal bar series for a chart and passes script attributes on to the page output.
 * CH_HXBAR turns each data column after the first into bar rectangles in plot units, draws them
 * into one psb and their value labels into a second. After each series it rotates the shared
 * colour, pattern and effect lists. CH_INTOFS gives the scaled distance of an intercept or
 * baseline from the first tick. CH_JAVASETDATA and CH_JAVASETOBJ send attribute names and values
 * to PSB.javascript for series, items or numbered targets.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Garvirel
{
	using static SharpArrays;

	public partial class SharpPlot
	{
		//=== Methods ====
		psb[] CH_HXBAR(double[,] DATA)
		{
			bool ISLAST, ISLD, ISLV, ISSHAD;
			bool[] ISVALUE;
			int N, NROW;
			int[] XI, effects;
			int[] ALLROWS = null;
			double TICK;
			// Bars start at the baseline when one is set, otherwise at the first x tick.
			if (IsEmpty(ch_baseline))
			{
				TICK = ch_xtickcalc[0];
			}
			else
			{
				TICK = ch_baseline[0];
			}
			double VSHIFT, VSNIB;
			double[] YBAR2, xbw2;
			// When ch_barwidth is zero, the bar thickness falls back to 1.4 times the value font
			// size; otherwise the widths are scaled by the y scale.
			if (AndEQ(0, ch_barwidth))
			{
				xbw2 = Ravel(1.4 * ch_valuefontsize);
			}
			else
			{
				xbw2 = Times(ch_Yscl, ch_barwidth);
			}
			double[,] DATA2, DATA3, NPARAM;
			string[][] VTEXT;
			psb PN = new psb(), PNV = new psb();
			PN.note("XBars (horizontal) ... ");
			if (Not(has(ch_xbarstyle, 16)))
			{
				DATA = Join(Index(DATA, ALLROWS, 1), Join(TICK, Drop(1, DATA, 2)));
			}
			DATA2 = Drop(1, DATA, 2);
			NROW = Rows(DATA);
			N = First(Drop(1, Shape(DATA)));
			xbw2 = Reshape(NROW, xbw2);
			ISLV = (has(ch_valuestyle, 1));
			ISSHAD = (has(ch_valuestyle, 2));
			ISLAST = has(ch_xbarstyle, 4096);
			string[][] VTEMPLATE = new string[1][];
			VTEMPLATE[0] = Reshape(0, new string[]{""});
			VTEXT = Reshape(0, VTEMPLATE);
			{
				Color C;
				int S;
				KeyDefinition kd;
				double[] VALS;
				double[,] VPARAM2;
				foreach (int I in Drop(1, Range(N - 1)))
				{
					NPARAM = Index(DATA, ALLROWS, new int[]{1, I, 1, 1 + I});
					VALS = Index(DATA2, ALLROWS, I);
					// Columns are y, x, y, x. Removing the tick origins and applying the scales,
					// then adding -0.5w and +0.5w to the y columns, gives the bar edges; for
					// example y=3, tick 0, scale 10 and w=14 give 23 to 37.
					NPARAM = Minus(NPARAM, Reshape(4, Join(ch_ytickcalc[0], ch_xtickcalc[0])), 2);
					NPARAM = Times(NPARAM, Reshape(4, Join(ch_Yscl, ch_Xscl)), 2);
					NPARAM = Plus(NPARAM, OuterTimes(xbw2, new double[]{-0.5, 0, 0.5, 0}));
					// Rows whose width is zero or less are dropped before drawing.
					NPARAM = CompressFirst(LT(0, xbw2), NPARAM);
					// Where a bar ends left of its start, the two x columns are swapped so column
					// 2 is always the left edge.
					XI = Where(GT(Index(NPARAM, ALLROWS, 2), Index(NPARAM, ALLROWS, 4)), NROW);
					MatrixAmend(NPARAM, XI, new int[]{2, 4},
						Index(NPARAM, XI, new int[]{4, 2}));
					C = ch_Colours[0];
					S = ch_Patterns[0];
					if (IsEmpty(ch_Effects))
					{
						effects = new int[0];
					}
					else
					{
						effects = Take(1, ch_Effects);
					}
					CH_SERIES(PN, 2, 0, 1, Rows(NPARAM));
					// Reordered to x1, y1, x2, y2 for pB.
					DATA3 = Index(NPARAM, ALLROWS, new int[] {2, 1, 4, 3});
					PN.pB(DATA3, C, S, ch_baredgenib, effects);
					if (ISLAST)
					{
						// After the swap, the length is never negative, so only bars of zero
						// length get no label.
						ISVALUE = LT(0, MinusReduce(Index(NPARAM, ALLROWS, new int[] {4, 2})));
						YBAR2 = Index(NPARAM, ALLROWS, 1);
						ISLD = I == N - 1;
						// A shaded label is centred across the bar. With style bit 1 it is lowered
						// by 0.72 font size; without it, it sits on the upper edge.
						if (ISSHAD)
						{
							if (ISLV)
							{
								VPARAM2 = Laminate(1.5, Times(0.5, PlusReduce(Index(NPARAM, ALLROWS, new int[] {2, 4}))), Minus(Times(0.5, PlusReduce(Index(NPARAM, ALLROWS, new int[] {1, 3}))), 0.72 * ch_valuefontsize));
							}
							else
							{
								VPARAM2 = Laminate(1.5, Times(0.5, PlusReduce(Index(NPARAM, ALLROWS, new int[] {2, 4}))), Index(NPARAM, ALLROWS, 3));
							}
							PNV.Chain(CH_VALUES(VALS, VTEXT, VPARAM2, 0.5, ISVALUE, Reshape(VALS.Length, 0d), 0d, YBAR2, ISLD, C, true));
						}
						else
						{
							// Without shading, labels go on every series only when style bit 1 is
							// set, and otherwise on the last series only. They sit 0.6 font size
							// inside the bar end, or 0.2 font size beyond it.
							if (ISLV || I == -1 + N)
							{
								if (ISLV)
								{
									VSHIFT = -(0.6 * ch_valuefontsize);
									VSNIB = 1.0;
								}
								else
								{
									VSHIFT = 0.2 * ch_valuefontsize;
									VSNIB = 0.0;
								}
								VPARAM2 = Laminate(1.5, Plus(Index(NPARAM, ALLROWS, 4), VSHIFT), Minus(Times(0.5, PlusReduce(Index(NPARAM, ALLROWS, new int[] {1, 3}))), 0.3 * ch_valuefontsize));
								PNV.Chain(CH_VALUES(VALS, VTEXT, VPARAM2, VSNIB, ISVALUE, Reshape(VALS.Length, 0d), 0d, YBAR2, ISLD, C, true));
							}
						}
					}
					if (ch_serieskey)
					{
						kd = new KeyDefinition(2, C, S);
						ch_Kdef = inlineJoin(ch_Kdef, kd);
					}
					//.. Rotate Pattern & Colour.
					ch_Colours = (Color[])Rotate(1, ch_Colours);
					ch_Patterns = Rotate(1, ch_Patterns);
					ch_Effects = Rotate(1, ch_Effects);
					CH_NEXTSERIES(PN);
				}
			}
			return new psb[] {PN, PNV};
		}

		/// <summary>
		/// Returns dflt unless test is true. Axes 1 to 4 use their own intercept. Cases 12 and 22
		/// prefer the baseline, then the intercept. A missing value keeps dflt, and an unknown axis
		/// gives 0. For example, intercept 5, tick 0 and scale 2 give 10.
		/// </summary>
		double CH_INTOFS(int axis, bool test, double dflt)
		{
			double value = 0;
			value = dflt;
			if (test)
			{
				switch (axis)
				{
					case 1:
						if (IsEmpty(ch_xintercept))
						{
							break;
						}
						value = ch_Xscl * (ch_xintercept[0] - ch_xtickcalc[0]);
						break;
					case 2:
						if (IsEmpty(ch_yintercept))
						{
							break;
						}
						value = ch_Yscl * (ch_yintercept[0] - ch_ytickcalc[0]);
						break;
					case 3:
						if (IsEmpty(ch_zintercept))
						{
							break;
						}
						value = ch_Zscl * (ch_zintercept[0] - ch_ztickcalc[0]);
						break;
					case 4:
						if (IsEmpty(ch_iintercept))
						{
							break;
						}
						value = ch_Iscl * (ch_iintercept[0] - ch_itickcalc[0]);
						break;
					case 12:
						if (IsEmpty(ch_baseline) == false)
						{
							value = ch_Xscl * (ch_baseline[0] - ch_xtickcalc[0]);
						}
						else if (IsEmpty(ch_xintercept) == false)
						{
							value = ch_Xscl * (ch_xintercept[0] - ch_xtickcalc[0]);
						}
						break;
					case 22:
						if (IsEmpty(ch_baseline) == false)
						{
							value = ch_Yscl * (ch_baseline[0] - ch_ytickcalc[0]);
						}
						else if (IsEmpty(ch_yintercept) == false)
						{
							value = ch_Yscl * (ch_yintercept[0] - ch_ytickcalc[0]);
						}
						break;
					default:
						value = 0;
						break;
				}
			}
			return value;
		}

		void CH_JAVASETDATA(int type, string attrName, string[][] text, int itemNumber, string seriesName)
		{
			// Set data attribute for each item in provided series.
			// Type & attrName identify the data attribute being set.
			// text provides the data value of each attribute for each item being set, and the number of items.
			// The other arguments identify what will be set, depending on the 'type'.
			//   3: Set attrName for each node of each series.
			//   4: Set attrName for each node of indicated series.
			//   5: Each text item is a set of text labels for one series and data attribute.
			int COUNT, JN, NS;
			int[] JJ;
			string JT;
			string[] NDD, STRS, STT;
			// The first text row sets the item count, and an empty row sets nothing.
			COUNT = text[0].Length;
			if (COUNT == 0)
			{
				return;
			}
			NS = ch_Series.Length;
			STT = Reshape(COUNT, new string[]{attrName});
			// Default names are "series" followed by numbers from ch_SID onward. For example,
			// ch_SID 1 and COUNT 3 give series1 to series3.
			STRS = JoinEach(new string[]{"series"}, FormatEach(Plus(ch_SID, Plus(-1, Range(Math.Max(COUNT, text.Length))))));
			if (NS > 0)
			{
				// Named series come first, and the list is reshaped to one name per text row.
				STRS = Reshape(text.Length, Join(ch_Series, STRS));
			}
			switch (type)
			{
				// Type 1 sets item index 0 of each series; type 2 sets itemNumber, on seriesName
				// if one is given.
				case 1:
					if (0 < NS)
					{
						for (JN = 1; JN <= NS; JN++)
						{
							JT = ch_Series[JN - 1];
							JJ = new int[1];
							PSB.javascript(ch_Name, JT, JJ, STT, text[0]);
						}
					}
					else
					{
						JT = First(STRS);
						JJ = new int[1];
						PSB.javascript(ch_Name, JT, JJ, STT, text[0]);
					}
					break;
				case 2:
					JJ = Ravel(itemNumber);
					if (IsEmpty(seriesName) == false)
					{
						PSB.javascript(ch_Name, seriesName, JJ, STT, text[0]);
					}
					else if (0 < NS)
					{
						for (JN = 1; JN <= NS; JN++)
						{
							JT = ch_Series[JN - 1];
							PSB.javascript(ch_Name, JT, JJ, STT, text[0]);
						}
					}
					else
					{
						JT = First(STRS);
						PSB.javascript(ch_Name, JT, JJ, STT, text[0]);
					}
					break;
				case 3:
					JJ = Range(COUNT);
					if (0 < NS)
					{
						for (JN = 1; JN <= NS; JN++)
						{
							JT = ch_Series[JN - 1];
							PSB.javascript(ch_Name, JT, JJ, STT, text[0]);
						}
					}
					else
					{
						JT = First(STRS);
						PSB.javascript(ch_Name, JT, JJ, STT, text[0]);
					}
					break;
				case 4:
					JJ = Range(COUNT);
					PSB.javascript(ch_Name, seriesName, JJ, STT, text[0]);
					break;
				case 5:
					for (JN = 1; JN <= text.Length; JN++)
					{
						NDD = text[JN - 1];
						JJ = Range(NDD.Length);
						JT = STRS[JN - 1];
						PSB.javascript(ch_Name, JT, JJ, STT, NDD);
					}
					break;
				default:
					break;
			}
		}

		void CH_JAVASETOBJ(ScriptTarget target, string eventHandler, string[] actionText)
		{
			int COUNT;
			int[] JJ;
			// Target 0 means no target; other values index _targets from 1.
			if ((int)target == 0)
			{
				return;
			}
			string JT = _targets[(int)target - 1];
			COUNT = actionText.Length;
			if (COUNT == 0)
			{
				return;
			}
			// Set eventHandler action for indicated target.
			string[] eventHandlers = Reshape(COUNT, new string[]{eventHandler});
			// Every action is attached at item index 0 of the target.
			JJ = Reshape(COUNT, 0);
			PSB.javascript(ch_Name, JT, JJ, eventHandlers, actionText);
		}
	}
}
