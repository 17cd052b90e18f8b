/*
 * Builds Gantt chart geometry and fits polynomial surfaces for SharpPlot. CH_GANTT keeps the rows
 * whose start and end differ and turns each into a bar rectangle in scaled plot units. It then
 * splits the rows into groups and, for each group, draws bars and value labels while cycling
 * colours, patterns and effects. It returns the bar and text element sets. CH_GLIM least-squares
 * fits z against powers of x and y, evaluates the fit on an xg-by-yg grid, and stores
 * coefficients, fitted values, residuals and an equation in shared chart fields.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Garvirel
{
	public partial class SharpPlot
	{
		// Gantt is based on bars
		private psb[] CH_GANTT(int[] splitby, double[,] DATA)
		{
			// Keeps only rows whose column 2 differs from column 3 and whose column 3 is not the
			// missing-value marker, so zero-length and open-ended bars are dropped.
			bool[] selector = SharpArrays.And(SharpArrays.NE(SharpArrays.Index(DATA, (int[])null, 2), SharpArrays.Index(DATA, (int[])null, 3)), SharpArrays.Not(SharpArrays.MemberOf(SharpArrays.Index(DATA, (int[])null, 3), this.ch_missingvalue)));
			DATA = SharpArrays.CompressFirst(selector, SharpArrays.Index(DATA, (int[])null, SharpArrays.Ravel(SharpArrays.Rotate(1, SharpArrays.Reshape(new int[] { 2, 2 }, new int[] { 1, 2, 1, 3 })))));
			string[][] array;
			double[] array2;
			if (!SharpArrays.IsEmpty((Array)ch_valuetags))
			{
				// Tags are cycled or cut to one per original row and then filtered, so they stay
				// aligned with the kept rows.
				string[][] array3 = SharpArrays.Compress(selector, SharpArrays.Reshape(selector.Length, ch_valuetags));
				// Value tags are used once here, then cleared so later charts do not reuse them.
				this.ch_valuetags = SharpArrays.Reshape(0, new string[1][]
				{
					SharpArrays.Reshape(0, new string[1] { "" })
				}); // Blank this set
				array = array3;
				array2 = new double[0];
			}
			else
			{
				// Numeric labels come from column 4 as it is before the shift and scale below, so
				// they show data values rather than plot units.
				array2 = SharpArrays.Index(DATA, (int[])null, 4);
				array = SharpArrays.Reshape(0, new string[1][]
				{
					SharpArrays.Reshape(0, new string[1] { "" })
				});
			}
            // The x and y origins are repeated across each row as x,y,x,y, which moves both
            // corners into axis-relative units.
            DATA = SharpArrays.Minus(DATA, SharpArrays.Reshape(SharpArrays.Shape(DATA), SharpArrays.Join(ch_xtickcalc[0], ch_ytickcalc[0])));
            DATA = SharpArrays.Times(DATA, SharpArrays.Reshape(SharpArrays.Shape(DATA), SharpArrays.Join(ch_Xscl, ch_Yscl)));
            int[] value;
            double[] array8;
			// With no bar width set, bar height follows the value font. For font size 10, the
			// offsets are 0,-7.5,0,7.5, so bars are 15 units tall around their y.
			if (SharpArrays.AndEQ(0, this.ch_barwidth))
			{
				double[] array4 = SharpArrays.Times(this.ch_valuefontsize, new double[] { 0.0, -0.75, 0.0, 0.75 });
				value = SharpArrays.Join(selector.Length, 4);
				array8 = array4;
			}
			else
			{
				// Each bar width is scaled by the y scale and split half below and half above. For
				// width 2 and scale 10, the offsets are 0,-10,0,10.
				double[] larg = SharpArrays.Times(ch_Yscl, this.ch_barwidth);
				double[] rarg = new double[4] { 0.0, -0.5, 0.0, 0.5 };
				value = SharpArrays.Join(selector.Length, 4);
                array8 = SharpArrays.Ravel(OuterTimes(larg, rarg));
            }
			// The offsets are cycled over every original row before filtering, so several bar
			// widths repeat row by row.
			DATA = SharpArrays.Plus(DATA, SharpArrays.CompressFirst(selector, SharpArrays.Reshape(value, array8)));
			int[] value2;
			int[] obj;
			if (!SharpArrays.IsEmpty((Array)splitby))
			{
				// Each kept row gets its group code. The loop below treats codes as 1 up to the
				// number of distinct values.
				obj = SharpArrays.Compress(selector, SharpArrays.Reshape(selector.Length, splitby));
				value2 = SharpArrays.Nub(splitby);
				// When every key is blank, the split names become the keys so the legend has
				// entries.
				if (SharpArrays.AndEQ(' ', SharpArrays.Ravel(SharpArrays.Enlist(ch_keys))))
				{
					// temporary keys 
					ch_keys = (string[][])ch_splitinto.Clone();
				}
			}
			else
			{
				value2 = new int[1] { 1 };
				// Without a split, every kept row gets code 1 and forms one group.
				obj = SharpArrays.Reshape(SharpArrays.PlusReduce(selector), 1);
			}
			Color text = Color.Black;
			double xx = 0.0;
			bool bStackValuesCentredYNotX = false;
			double[] leftjustify = SharpArrays.Ravel(0.0);
			bool tightupagainstaxisYnotX = has(ch_ganttstyle, 4);
			psb ganttBars = new psb();
			psb textelements = new psb();
			ganttBars.note("Gantt bars follow ...");
			int num = value2.Length;
			for (int num2 = 1; num2 <= num; num2++)
			{
				// Each group takes the head of the colour, pattern and effect lists; these are
				// rotated at the end of the loop.
				Color colour = ch_Colours[0];
                int pattern = ch_Patterns[0];
                int[] array11;
				if (SharpArrays.IsEmpty((Array)ch_Effects))
				{
					array11 = new int[0];
				}
				else
				{
					array11 = SharpArrays.Take(1, ch_Effects);
				}
				bool[] array12 = SharpArrays.EQ(num2, obj);
				double[,] DATA2 = SharpArrays.CompressFirst(array12, DATA);
				double[] array13;
				string[][] array14;
				// Only one label source is non-empty: tags when value tags were given, otherwise
				// numbers. The other stays empty.
				if (SharpArrays.IsEmpty((Array)array2))
				{
					array14 = SharpArrays.Compress(array12, array);
					array13 = (array2.Clone() as double[]);
				}
				else
				{
					array13 = SharpArrays.Compress(array12, array2);
					array14 = (array.Clone() as string[][]);
				}
				CH_SERIES(ganttBars, 2, 1, 0, SharpArrays.Rows(DATA2));
				// When rows were dropped or the group is a subset, handlers are limited to this
				// group's kept rows, given by their original positions.
				if (!SharpArrays.AndReduce(selector) || !SharpArrays.AndReduce(array12))
				{
					ganttBars.RetainHandlers(SharpArrays.Compress(array12, SharpArrays.Where(selector, selector.Length)));
				}
                ganttBars.pB(DATA2, colour, pattern, ch_baredgenib, array11);
				double yy;
				double[,] array15;
				// Value style 1 puts labels inside the bar: x is half a font size past the left
				// end, and y is the bar's vertical midpoint lowered by 0.3 font size.
				if (has(ch_valuestyle, 1))
				{
					yy = 1.0;
					double value3 = 1.5;
					double[,] DATA3 = DATA2;
					int[] edge = new int[2]
					{
						1,
						3
					};
					double value4 = 0.5 * ch_valuefontsize;
					double[,] DATA4 = DATA2;
					int[] edge2 = new int[2]
					{
						2,
						4
					};
					double value5 = ch_valuefontsize * -0.3;
					array15 = SharpArrays.Laminate(value3, SharpArrays.Plus(value4, SharpArrays.MinReduce(SharpArrays.Index(DATA3, (int[])null, edge))), SharpArrays.Plus(value5, SharpArrays.SumTimes(SharpArrays.Index(DATA4, (int[])null, edge2), 0.5)));
				}
				else
				{
					double value6;
					// Otherwise labels sit above the top edge (column 4), raised 0.4 font size
					// with value style 4 or 0.2 without it.
					if (has(ch_valuestyle, 4))
					{
						value6 = ch_valuefontsize * 0.4;
					}
					else
					{
						value6 = ch_valuefontsize * 0.2;
					}
					yy = 0.0;
					double value7 = 0.3 * ch_valuefontsize;
					double[,] DATA5 = DATA2;
					int[] edge3 = new int[2]
					{
						1,
						3
					};
					double value8 = value6;
					double[,] DATA6 = DATA2;
					int[] edge4 = new int[1]
					{
						4
					};
					array15 = SharpArrays.Join(SharpArrays.Plus(value7, SharpArrays.MinReduce(SharpArrays.Index(DATA5, (int[])null, edge3))), SharpArrays.Plus(value8, SharpArrays.Index(DATA6, (int[])null, edge4)));
				}
				double[] rest = SharpArrays.Reshape(SharpArrays.Rows(DATA2), 0.0);
				textelements.Chain(CH_VALUES(array13, array14, array15, xx, SharpArrays.Reshape(1, true), rest, yy, leftjustify, bStackValuesCentredYNotX, text, tightupagainstaxisYnotX));
				KeyDefinition keyDefinition = new KeyDefinition(2, colour, pattern);
				// Adds one legend entry per group, matching the colour and pattern used for that
				// group's bars.
				this.ch_Kdef = inlineJoin(this.ch_Kdef, keyDefinition);
				this.ch_Colours = (Color[])(Array)SharpArrays.Rotate(1, (Array)this.ch_Colours);
				this.ch_Patterns = SharpArrays.Rotate(1, this.ch_Patterns);
				this.ch_Effects = SharpArrays.Rotate(1, this.ch_Effects);
				CH_NEXTSERIES(ganttBars);
			}
			return new psb[2]
			{
				ganttBars,
				textelements
			};
		}
		/// <summary>
		/// Multiplies every larg value by every rarg value. For larg {2,3} and rarg {1,-1}, the
		/// rows are {2,-2} and {3,-3}.
		/// </summary>
		private double[,] OuterTimes(double[] larg, double[] rarg)
		{
			double[,] result = new double[larg.Length, rarg.Length];
			for (int i = 0, loopTo = larg.Length - 1; i <= loopTo; i++)
			{
				for (int j = 0, loopTo1 = rarg.Length - 1; j <= loopTo1; j++)
					result[i, j] = larg[i] * rarg[j];
			}
			return result;
		}

		private double[,] CH_GLIM(double[,] xyz, double[] xg, double[] yg, double[] zg, bool bFit)
		{
			double[] fitted = SharpArrays.Index(xyz, (int[])null, 3);
			double[,] array = SharpArrays.Reshape(new int[2] { 0, 2 }, 0.0);
			// Takes two fit orders (x, then y), cycling a single value, and clamps each to the
			// range 0-4.
			int[] fitOrders = SharpArrays.Max(0, SharpArrays.Min(4, SharpArrays.Reshape(2, ch_orderoffit)));
			bool flag2 = has(ch_equationstyle, 64);
			int[] array2;
			// Equation style 64 leaves out the zero power, so the fit has no constant term.
			if (flag2)
			{
				array2 = new int[0];
			}
			else
			{
				array2 = new int[1];
			}
			// The fit needs at least as many points as terms; otherwise an empty 0×2 array is
			// returned and the stored fit fields stay unchanged.
			if (SharpArrays.Rows((Array)xyz) >= 1 + SharpArrays.PlusReduce(fitOrders))
			{
				// Solves z against a design of powers of x followed by powers of y in the
				// least-squares sense, giving one coefficient per column.
				double[] array3 = SharpArrays.MatrixDivide(SharpArrays.Index(xyz, (int[])null, 3), SharpArrays.Join(OuterPower(SharpArrays.Index(xyz, (int[])null, 1), SharpArrays.Join(array2, SharpArrays.Range(fitOrders[0]))), OuterPower(SharpArrays.Index(xyz, (int[])null, 2), SharpArrays.Range(fitOrders[1]))));
				double[] array4;
				// A zero constant is prepended so the coefficients line up with the grid design
				// below, which always includes the zero power.
				if (flag2)
				{
					array4 = SharpArrays.Join(0, array3);
				}
				else
				{
					array4 = (double[])array3.Clone();
				}
				int length = xg.Length;
				int length2 = yg.Length;
				// Builds a row of ones, x and y for each grid point. Each xg value is repeated
				// once per yg value and yg is cycled, so xg {a,b} and yg {p,q} give
				// (a,p),(a,q),(b,p),(b,q).
				array = SharpArrays.Join(1, SharpArrays.Laminate(1.5, SharpArrays.Compress(length2, xg), SharpArrays.Reshape(length * length2, yg)));
				// When both orders are 1, the ones, x and y columns already form the design;
				// otherwise power columns are rebuilt.
				if (SharpArrays.OrNE(fitOrders, 1))
				{
					array = SharpArrays.Join(OuterPower(SharpArrays.Index(array, (int[])null, 2), SharpArrays.Join(0, SharpArrays.Range(fitOrders[0]))), OuterPower(SharpArrays.Index(array, (int[])null, 3), SharpArrays.Range(fitOrders[1])));
				}
				// The fitted surface is returned with one row per xg value and one column per yg
				// value.
				array = SharpArrays.Reshape(SharpArrays.Join(length, length2), SharpArrays.SumTimes(array, array4));
				// Without bFit, the fitted values stay the raw z column, so the stored residuals
				// are all zero.
				if (bFit)
				{
					double[,] argument = SharpArrays.Join(OuterPower(SharpArrays.Index(xyz, (int[])null, 1), SharpArrays.Join(array2, SharpArrays.Range(fitOrders[0]))), OuterPower(SharpArrays.Index(xyz, (int[])null, 2), SharpArrays.Range(fitOrders[1])));
					fitted = SharpArrays.SumTimes(argument, array3);
				}
				ch_coefficients = (double[])array3.Clone();
				ch_fittedvalues = (double[])fitted.Clone();
				ch_residuals = SharpArrays.Minus(SharpArrays.Index(xyz, (int[])null, 3), fitted);
				// The equation text uses the zero-padded coefficients, so a constant term always
				// appears.
				array3 = (double[])array4.Clone();
				// A custom equation format takes precedence; otherwise coefficients are shown to
				// three significant figures.
				if (!SharpArrays.IsEmpty(ch_equationformat))
				{
					ch_equation = CH_FC(ch_equationformat, array3);
					return array;
				}
				ch_equation = SharpArrays.Format(_sigfig(3, array3));
			}
			return array;
		}
	}
}
