namespace Garvirel
{
	using System;
	using System.Data;
	using System.Drawing;
	public partial class SharpPlot
	{
		/// <summary>
		/// Always returns two buffers, the range drawing first and the horizontal upper value
		/// labels second. Empty data gives two empty buffers and consumes no styles.
		/// </summary>
		psb[] CH_MINMAX(double[,] DATA)
		{
			bool ARROWS = false, FINALIST = false, FOUND = false, HORIZONTAL = false, INORDER = false, PROTOTYPE = false, SOLID = false;
			int J = 0, LW = 0, XM = 0;
			bool[] ISLEG = {}, ISVAL = {};
			int[] INX = {}, ORDER = {};
			double BASE = 0;
			double[] R = {}, TICK0 = {}, VALS = {}, VDX = {};
			double[,] DSEG, KXY, SEGY;
			string[][] LABELS;
			System.Drawing.Color KCOL;
			psb MMPSB = new psb();
			psb VALPSB = new psb();
			KeyDefinition KEY;
			if (SharpArrays.IsEmpty((DATA)))
			{
				return new psb[] { MMPSB, VALPSB };
			}
			// PROTOTYPE is on unless bit 64 is set. When it is on, the lower end also gets markers
			// and sticks.
			HORIZONTAL = has(ch_minmaxstyle, 0x20000);
			PROTOTYPE = !has(ch_minmaxstyle, 64);
			ARROWS = has(ch_minmaxstyle, 0x400);
			// keep only the rows with a real, non-missing range
			ISVAL = SharpArrays.NE(SharpArrays.Index(DATA, (int[]) null, 2), SharpArrays.Index(DATA, (int[]) null, 3));
			ISVAL = SharpArrays.And(ISVAL, SharpArrays.Not(isMissing(SharpArrays.Index(DATA, (int[]) null, 2))));
			ISVAL = SharpArrays.And(ISVAL, SharpArrays.Not(isMissing(SharpArrays.Index(DATA, (int[]) null, 3))));
			// Each row becomes two points (x,low),(x,high). For horizontal charts the columns are
			// swapped to (low,x),(high,x).
			if (HORIZONTAL)
			{
				ORDER = new int[]{2, 1, 3, 1};
			}
			else
			{
				ORDER = new int[]{1, 2, 1, 3};
			}
			DATA = SharpArrays.CompressFirst(ISVAL, SharpArrays.Index(DATA, (int[]) null, ORDER));
			// KXY keeps the data values for labels. DATA is shifted by the first axis tick and
			// then scaled to page units.
			KXY = (double[,])DATA.Clone();
			DATA = SharpArrays.Minus(DATA, SharpArrays.Reshape(4, SharpArrays.Join(ch_xtickcalc[0], ch_ytickcalc[0])), 2);
			DATA = SharpArrays.Times(DATA, SharpArrays.Reshape(4, SharpArrays.Join(ch_Xscl, ch_Yscl)), 2);
			KCOL = ch_Colours[0];
			BASE = ch_Nibs[0];
			XM = ch_Patterns[0];
			SOLID = true;
			LW = 1;
			MMPSB.note("% MinMax arrays .... ");
			// Bit 8 draws a filled envelope. The outline runs along the low points, then back
			// along the high points in reverse, so the path closes.
			if (has(ch_minmaxstyle, 8))
			{
				// area range chart
				MMPSB.newpath();
				MMPSB.note("Envelope");
				CH_gradient(MMPSB);
				// Bit 16 smooths both edges with curves of tension 0.4. The second curve is
				// reversed so it joins the end of the first.
				if (has(ch_minmaxstyle, 16))
				{
					// sample HighLow by MinMax pairs
					CH_CURVES(MMPSB, 0.4, SharpArrays.Index(DATA, (int[]) null, new int[] {1, 2}), false);
					CH_CURVES(MMPSB, 0.4, SharpArrays.ReverseFirst(SharpArrays.Index(DATA, (int[]) null, new int[] {3, 4})), true);
					MMPSB.setlinewidth(0);
					MMPSB.setcrisp(false);
				}
				else
				{
					SEGY = SharpArrays.JoinFirst(SharpArrays.Index(DATA, (int[]) null, new int[] {1, 2}), SharpArrays.ReverseFirst(SharpArrays.Index(DATA, (int[]) null, new int[] {3, 4})));
					MMPSB.pL(SEGY, KCOL, 6, 0, new int[] {}, false);
				}
				MMPSB.setpattern(XM);
				MMPSB.setcolour(KCOL);
				MMPSB.closepath();
				MMPSB.setsquare(false);
				MMPSB.shade();
				// and now the dots
				if (!has(ch_minmaxstyle, 4))
				{
					MMPSB.pT(DATA, KCOL, LW, BASE, SOLID);
				}
				KEY = new KeyDefinition(2, KCOL, XM);
			}
			else
			{
				// simple markers
				MMPSB.setsquare(true);
				MMPSB.pT(DATA, KCOL, LW, BASE, SOLID);
				KEY = new KeyDefinition(1, KCOL, 0, 1, BASE, 0, false, new int[]{});
			}
			// A legend entry is added only when series keys are on. The entry type (2 = area, 1 =
			// line) follows the style chosen above.
			if (ch_serieskey)
			{
				ch_Kdef = inlineJoin(ch_Kdef, KEY);
			}
			// FOUND reports whether any upper end lies off the axis origin (column 3 when
			// horizontal, 4 when vertical). It is passed on to Arrowhead.
			if (ARROWS)
			{
				// arrowheads
				if (HORIZONTAL)
				{
					FOUND = SharpArrays.OrReduce(SharpArrays.NE(0, SharpArrays.Index(DATA, (int[]) null, 3)));
				}
				else
				{
					FOUND = SharpArrays.OrReduce(SharpArrays.NE(0, SharpArrays.Index(DATA, (int[]) null, 4)));
				}
				SEGY = Arrowhead(PROTOTYPE, FOUND, ch_arrowsize, ch_arrowangle, DATA);
				if (!SharpArrays.IsEmpty((SEGY)))
				{
					MMPSB.setpattern(ch_arrowpattern);
					MMPSB.setcolour(KCOL);
					MMPSB.setlinestyle(0);
					MMPSB.pTile(SEGY);
				}
			}
			// combination marker, text and range
			if (has(ch_minmaxstyle, 0x100))
			{
				FOUND = false;
				J = ch_Markers[0];
				SOLID = false;
				INX = new int[]{};
				DSEG = SharpArrays.Join(1, SharpArrays.JoinFirst(SharpArrays.CompressFirst(PROTOTYPE, SharpArrays.Index(DATA, (int[]) null, new int[] {1, 2})), SharpArrays.Index(DATA, (int[]) null, new int[] {3, 4})));
				MMPSB.pM(DSEG, KCOL, J, FOUND, BASE, INX, SOLID);
				SOLID = true;
				ch_Markers = SharpArrays.Rotate(1, ch_Markers);
			}
			// HighLow range stick
			if (has(ch_minmaxstyle, 0x200))
			{
				if (HORIZONTAL)
				{
					R = SharpArrays.Times(new int[]{0, 1, 0, -1}, (double)SharpArrays.Ceiling(3 * BASE));
				}
				else
				{
					R = SharpArrays.Times(new int[]{-1, 0, 1, 0}, (double)SharpArrays.Ceiling(3 * BASE));
				}
				if (PROTOTYPE)
				{
					SEGY = SharpArrays.Plus(SharpArrays.Index(DATA, (int[]) null, new int[] {1, 2, 1, 2}), R, 2);
					MMPSB.pT(SEGY, KCOL, LW, BASE, SOLID);
				}
				SEGY = SharpArrays.Plus(SharpArrays.Index(DATA, (int[]) null, new int[] {3, 4, 3, 4}), R, 2);
				MMPSB.pT(SEGY, KCOL, LW, BASE, SOLID);
			}
			// the value labels are a bit more complicated
			LABELS = SharpArrays.Reshape(0, new string[][] { SharpArrays.Reshape(0, new string[] { "" }) });
			ISLEG = SharpArrays.Ravel(true);
			TICK0 = SharpArrays.Ravel(0.0);
			INORDER = false;
			FINALIST = has(ch_minmaxstyle, 32);
			VDX = SharpArrays.Reshape(SharpArrays.Rows((KXY)), 0.0);
			if (HORIZONTAL)
			{
				// Each row is rotated by 0 or 2 according to the comparison of its two ends. This
				// puts the ends in a fixed order before the first-end and second-end labels are
				// placed.
				INX = SharpArrays.Times(2, SharpArrays.LE(SharpArrays.Index(KXY, (int[]) null, 1), SharpArrays.Index(KXY, (int[]) null, 3)));
				DATA = SharpArrays.Rotate(INX, DATA);
				KXY = SharpArrays.Rotate(INX, KXY);
				VALS = SharpArrays.Index(KXY, (int[]) null, 1);
				// Horizontal labels are nudged by fractions of the value font size, +0.2 and -0.33
				// at the first end, so the text clears the bar.
				DSEG = SharpArrays.Plus(SharpArrays.Index(DATA, (int[]) null, new int[] {1, 2}), SharpArrays.Times(new double[]{0.2, -0.33}, ch_valuefontsize), 2);
				MMPSB.Chain(CH_VALUES(VALS, LABELS, DSEG, 0.0, ISLEG, VDX, 1.0, TICK0, INORDER, KCOL, FINALIST));
				// Labels for the second end are drawn only if some value in that column is
				// non-zero. In the horizontal case they go to the second returned buffer rather
				// than being chained.
				if (SharpArrays.OrNE(0, SharpArrays.Index(KXY, (int[]) null, 3)))
				{
					VALS = SharpArrays.Index(KXY, (int[]) null, 3);
					DSEG = SharpArrays.Minus(SharpArrays.Index(DATA, (int[]) null, new int[] {3, 4}), SharpArrays.Times(new double[]{0.2, 0.33}, ch_valuefontsize), 2);
					VALPSB = CH_VALUES(VALS, LABELS, DSEG, 1.0, ISLEG, VDX, 1.0, TICK0, INORDER, KCOL, FINALIST);
				}
			}
			else
			{
				INX = SharpArrays.Times(2, SharpArrays.LE(SharpArrays.Index(KXY, (int[]) null, 2), SharpArrays.Index(KXY, (int[]) null, 4)));
				DATA = SharpArrays.Rotate(INX, DATA);
				KXY = SharpArrays.Rotate(INX, KXY);
				VALS = SharpArrays.Index(KXY, (int[]) null, 2);
				DSEG = SharpArrays.Index(DATA, (int[]) null, new int[] {1, 2});
				MMPSB.Chain(CH_VALUES(VALS, LABELS, DSEG, 0.5, ISLEG, VDX, 0.0, TICK0, INORDER, KCOL, FINALIST));
				if (SharpArrays.OrNE(0, SharpArrays.Index(KXY, (int[]) null, 4)))
				{
					VALS = SharpArrays.Index(KXY, (int[]) null, 4);
					// Vertical second-end labels sit 1.6 font heights below the point.
					DSEG = SharpArrays.Minus(SharpArrays.Index(DATA, (int[]) null, new int[] {3, 4}), SharpArrays.Join(0, 1.6 * ch_valuefontsize), 2);
					MMPSB.Chain(CH_VALUES(VALS, LABELS, DSEG, 0.5, ISLEG, VDX, 2.0, TICK0, INORDER, KCOL, FINALIST));
				}
			}
			// clean up
			ch_Patterns = SharpArrays.Rotate(1, ch_Patterns);
			ch_Effects = SharpArrays.Rotate(1, ch_Effects);
			ch_Nibs = SharpArrays.Rotate(1, ch_Nibs);
			ch_Colours = (System.Drawing.Color[]) SharpArrays.Rotate(1, ch_Colours);
			// Return result
			psb[] RESULT = new psb[2];
			RESULT[0] = MMPSB;
			RESULT[1] = VALPSB;
			return RESULT;
		} // CH_MINMAX
		/// <summary>
		/// Fits a polynomial, of order 1 to 4, or a log-linear growth model to MAT (x in column 1,
		/// y in column 2). It stores the fitted values, residuals, coefficients and equation, and
		/// returns the trendline drawing. NZ marks which original rows are present in MAT.
		/// </summary>
		psb CH_MODEL(double[,] MAT, double[] XTMM, double[] YTMM, bool[] NZ, bool bModel, bool bLogfit, bool bAnnot)
		{
			System.Drawing.Color LCOL;
			bool MKEY = false, PECOMMA = false;
			int I = 0, LINE = 0, PX = 0, TAIL = 0, WX = 0;
			int[] EFFECT = {}, IDEG = {}, KEEP = {};
			double ALIGN = 0, COEFF = 0, MISSING = 0, NIB = 0, SPACING = 0;
			double[] BASE = {}, FITTED = {}, LOGY = {}, ORIGIN = {}, POS = {}, PSPAN = {}, RC = {}, RESID = {}, SPAN = {}, WTS = {}, XS = {};
			double[,] MATOUT, SEGY, TNM;
			string EQUATION = "", LABEL = "";
			string[] KEYTEXT = {};
			psb TREND = new psb();
			if (has(ch_equationstyle, 0x4))
			{
				PECOMMA = true;
			}
			WTS = (double[])ch_weights.Clone();
			if (!SharpArrays.IsEmpty((ch_modelspan)))
			{
				// The model span keeps the last two values, padded with a leading 1 when only one
				// is given. Points outside [lo,hi] get weight 0.
				PSPAN = SharpArrays.Take(-2, SharpArrays.Join(1, ch_modelspan));
				if (SharpArrays.IsEmpty((WTS)))
				{
					WTS = SharpArrays.Reshape(SharpArrays.Rows((MAT)), 1.0);
				}
				WTS = SharpArrays.Times(WTS, SharpArrays.And(SharpArrays.GE(SharpArrays.Index(MAT, (int[]) null, 1), PSPAN[0]), SharpArrays.LE(SharpArrays.Index(MAT, (int[]) null, 1), PSPAN[1])));
			}
			if (bModel || bLogfit)
			{
				// Fit a regression
				I = SharpArrays.Max(1, SharpArrays.Min(4, SharpArrays.First(ch_orderoffit)));
				if (SharpArrays.Rows((MAT)) >= 1 + I)
				{
					MKEY = has(ch_equationstyle, 0x40);
					// Bit 0x40 drops the power-0 column, which forces the line through the origin.
					if (MKEY)
					{
						IDEG = new int[]{};
					}
					else
					{
						IDEG = new int[]{0};
					}
					RC = SharpArrays.Index(MAT, (int[]) null, 1);
					// SPAN holds the minimum x, the maximum x and the last x.
					SPAN = SharpArrays.Join(SharpArrays.MinReduce(SharpArrays.Index(MAT, (int[]) null, 1)), SharpArrays.Join(SharpArrays.MaxReduce(SharpArrays.Index(MAT, (int[]) null, 1)), MAT[SharpArrays.Rows((MAT)) - 1, 0]));
					if (bLogfit)
					{
						LOGY = SharpArrays.Power(SharpArrays.Index(MAT, (int[]) null, 2), 4);
						LOGY = SharpArrays.Divide(LOGY, SharpArrays.MinReduce(SharpArrays.Without(LOGY, 0)));
						KEEP = SharpArrays.Plus(1, SharpArrays.Ceiling(SharpArrays.Ravel(slog(0.0, SharpArrays.Laminate(0.5, LOGY)))));
						// The log fit regresses the logged y values on [1,x], using only the rows
						// kept by KEEP. Curve points are 10^(a+bx).
						BASE = SharpArrays.MatrixDivide(SharpArrays.CompressFirst(KEEP, SharpArrays.Ravel(slog(0.0, SharpArrays.Index(MAT, (int[]) null, new int[] {2})))), SharpArrays.CompressFirst(KEEP, OuterPower(SharpArrays.Index(MAT, (int[]) null, 1), new int[] {0, 1})));
						XS = CH_SPAN(XTMM, SPAN, PSPAN);
						MATOUT = SharpArrays.Laminate(1.5, XS, SharpArrays.Power(10, SharpArrays.SumTimes(SharpArrays.Laminate(1.5, 1.0, XS), BASE)));
						// Curve points outside the y-axis range are discarded before drawing.
						MATOUT = SharpArrays.CompressFirst(SharpArrays.And(SharpArrays.GE(SharpArrays.Index(MATOUT, (int[]) null, 2), YTMM[0]), SharpArrays.LE(SharpArrays.Index(MATOUT, (int[]) null, 2), YTMM[1])), MATOUT);
						RC = SharpArrays.Power(10, SharpArrays.SumTimes(SharpArrays.Laminate(1.5, 1.0, SharpArrays.Index(MAT, (int[]) null, 1)), BASE));
					}
					else
					{
						if (OrDotGT(WTS, 0))
						{
							// The square roots of the weights scale both sides of the
							// least-squares system. This is the usual weighted least squares.
							WTS = SharpArrays.Reshape(SharpArrays.Rows((MAT)), SharpArrays.Power(WTS, 0.5));
							BASE = SharpArrays.MatrixDivide(SharpArrays.Times(WTS, SharpArrays.Index(MAT, (int[]) null, 2)), SharpArrays.Times(WTS, OuterPower(SharpArrays.Index(MAT, (int[]) null, 1), SharpArrays.Join(IDEG, SharpArrays.Range(I))), 1));
						}
						else
						{
							BASE = SharpArrays.MatrixDivide(SharpArrays.Index(MAT, (int[]) null, 2), OuterPower(SharpArrays.Index(MAT, (int[]) null, 1), SharpArrays.Join(IDEG, SharpArrays.Range(I))));
						}
						// and plot it
						XS = CH_SPAN(XTMM, SPAN, PSPAN);
						MATOUT = SharpArrays.Laminate(1.5, XS, SharpArrays.SumTimes(OuterPower(XS, SharpArrays.Join(IDEG, SharpArrays.Range(I))), BASE));
						MATOUT = SharpArrays.CompressFirst((SharpArrays.And((SharpArrays.GE((SharpArrays.Index(MATOUT, (int[]) null, 2)), SharpArrays.MinReduce(YTMM))), (SharpArrays.LE((SharpArrays.Index(MATOUT, (int[]) null, 2)), SharpArrays.MaxReduce(YTMM))))), MATOUT);
						RC = SharpArrays.SumTimes(OuterPower(SharpArrays.Index(MAT, (int[]) null, 1), SharpArrays.Join(IDEG, SharpArrays.Range(I))), BASE);
					}
					// compute MODEL and RESIDUALS
					MISSING = ch_missingvalue;
					// Fitted values and residuals are expanded back to the full row set, and rows
					// absent from MAT get the missing value. VectorAmend uses 1-based indices.
					FITTED = SharpArrays.Expand(NZ, RC);
					VectorAmend(FITTED, SharpArrays.Where(SharpArrays.EQ(NZ, 0), NZ.Length), MISSING);
					ch_fittedvalues = (double[])FITTED.Clone();
					RESID = SharpArrays.Expand(NZ, SharpArrays.Minus(SharpArrays.Index(MAT, (int[]) null, 2), RC));
					VectorAmend(RESID, SharpArrays.Where(SharpArrays.EQ(NZ, 0), NZ.Length), MISSING);
					ch_residuals = (double[])RESID.Clone();
					ch_coefficients = (double[])BASE.Clone();
					// plot the model as a Trendline (even polyfit)
					ORIGIN = SharpArrays.Join(XTMM[0], YTMM[0]);
					SEGY = SharpArrays.Minus(MATOUT, ORIGIN, 2);
					SEGY = SharpArrays.Times(SEGY, SharpArrays.Join(ch_Xscl, ch_Yscl), 2);
					// A straight-line fit only needs the first and last curve points.
					if (I == 1 && !bLogfit)
					{
						SEGY = SharpArrays.Index(SEGY, SharpArrays.Join(1, SharpArrays.Rows((SEGY))), (int[]) null);
					}
					LCOL = ch_Colours[0];
					LINE = ch_Lines[0];
					NIB = ch_Nibs[0];
					if (SharpArrays.IsEmpty((ch_Effects)))
					{
						EFFECT = new int[]{};
					}
					else
					{
						EFFECT = SharpArrays.Take(1, ch_Effects);
					}
					TREND.note("Trendline");
					TREND.pL(SEGY, LCOL, LINE, NIB, EFFECT, false);
					TREND.setsquare(false);
					TREND.stroke();
					// and annotate it
					EQUATION = "";
					if (!SharpArrays.IsEmpty(ch_equationformat))
					{
						if (bLogfit)
						{
							EQUATION = CH_FC(ch_equationformat, SharpArrays.Power(10, BASE));
						}
						else
						{
							EQUATION = CH_FC(ch_equationformat, SharpArrays.Join(SharpArrays.Compress(MKEY, 0), BASE));
						}
						// An "R2" placeholder in the format is replaced by the correlation to 3
						// significant figures. Take and Drop cut out exactly the two placeholder
						// characters. The high minus (0xAF) is turned into '-'.
						if (SharpArrays.OrReduce(SharpArrays.Find("R2", EQUATION)))
						{
							LABEL = SharpArrays.Format(_sigfig(3, CH_CORR(SharpArrays.Index(MAT, (int[]) null, 1), SharpArrays.Index(MAT, (int[]) null, 2))));
							StringMask(ref LABEL, SharpArrays.EQ(LABEL, (char)0xAF), '-');
							LINE = SharpArrays.IndexOf(SharpArrays.Find("R2", EQUATION), 1);
							EQUATION = SharpArrays.Take(LINE - 1, EQUATION) + LABEL + SharpArrays.Drop(LINE + 1, EQUATION);
						}
					}
					else if (bLogfit)
					{
						EQUATION = "Growth=" + SharpArrays.Format(_sigfig(3, SharpArrays.Power(10, BASE[1])));
					}
					else if (I == 1)
					{
						if (MKEY)
						{
							EQUATION = "Slope=" + SharpArrays.Format(_sigfig(3, BASE[0]));
						}
						else
						{
							// X-style bit 0x10000 omits the intercept line. Otherwise "Int=" goes
							// on its own line and the label is treated as multi-line (PECOMMA).
							if (!has(ch_xstyle, 0x10000))
							{
								EQUATION = "Int=" + SharpArrays.Format(_sigfig(3, BASE[0]));
								EQUATION = EQUATION + "\n";
								PECOMMA = true;
							}
							EQUATION = EQUATION + "Slope=" + SharpArrays.Format(_sigfig(3, BASE[1]));
						}
					}
					else
					{
						EQUATION = "Coeff = ";
						foreach (double VALUE in BASE)
						{
							COEFF = VALUE;
							EQUATION = EQUATION + SharpArrays.Format(_sigfig(3, COEFF)) + "  ";
						}
						// Removes the two trailing spaces left after the last coefficient.
						EQUATION = SharpArrays.Format(SharpArrays.Drop(-2, SharpArrays.Ravel(EQUATION)));
					}
					WX = -1 + SharpArrays.Rows((MATOUT));
					// Annotation needs at least five curve points, because the placement reads the
					// point before PX.
					if (bAnnot && 4 < 1 + WX)
					{
						// where to locate it?
						if (0 < ch_equationstyle)
						{
							// By default the label is anchored near curve point 99, or at the last
							// point if the curve is shorter.
							PX = SharpArrays.Min(99, WX);
							POS = SharpArrays.Index(MATOUT, PX, (int[]) null);
							if (0 < ch_equationindex)
							{
								PX = SharpArrays.Min(WX, SharpArrays.Max(1, ch_equationindex));
								POS = SharpArrays.Index(MATOUT, PX, (int[]) null);
							}
							else if (has(ch_equationstyle, 0x2))
							{
								PX = 2;
								POS = SharpArrays.Index(MATOUT, PX, (int[]) null);
							}
							else if (has(ch_equationstyle, 0x1))
							{
								PX = SharpArrays.Min(50, WX);
								POS = SharpArrays.Index(MATOUT, PX, (int[]) null);
							}
							else if (PECOMMA)
							{
								POS = SharpArrays.Plus(SharpArrays.Index(MATOUT, 1 + WX, (int[]) null), SharpArrays.Divide(new int[] { 3, 0 }, ch_Xscl));
							}
							else
							{
								PX = SharpArrays.Min(99, WX);
								POS = SharpArrays.Index(MATOUT, PX, (int[]) null);
							}
							POS = SharpArrays.Minus(POS, ORIGIN);
							POS = SharpArrays.Times(POS, SharpArrays.Join(ch_Xscl, ch_Yscl));
							if (has(ch_equationstyle, 0x8))
							{
								// ALIGN is 0 or 1 depending on whether the curve rises or falls at
								// PX, so the text leans away from the line.
								ALIGN = 0.5 * (1 + SharpArrays.Signum(MATOUT[PX - 1, 1] - MATOUT[PX, 1]));
								// above right
								POS[1] = POS[1] - (1.3 * ch_notefontsize);
							}
							else if (has(ch_equationstyle, 0x10))
							{
								// above middle
								ALIGN = 0.5;
							}
							else if (PECOMMA)
							{
								// Int above left
								ALIGN = 0;
							}
							else
							{
								ALIGN = 0.5 * (1 + SharpArrays.Signum(MATOUT[PX, 1] - MATOUT[PX - 1, 1]));
								// above left
								POS[1] = POS[1] + (0.3 * ch_notefontsize);
							}
						}
						else if (bLogfit || I == 1)
						{
							// at the top right
							POS = SharpArrays.Plus(SharpArrays.Index(MATOUT, 1 + WX, (int[]) null), SharpArrays.Divide(new int[] { 3, 0 }, SharpArrays.Join(ch_Xscl, ch_Yscl)));
							ALIGN = 0;
							POS = SharpArrays.Minus(POS, ORIGIN);
							POS = SharpArrays.Times(POS, SharpArrays.Join(ch_Xscl, ch_Yscl));
						}
						else
						{
							// beneath the plot
							PX = SharpArrays.Min(WX, 99);
							POS = SharpArrays.Index(MATOUT, PX, (int[]) null);
							POS = SharpArrays.Minus(POS, ORIGIN);
							POS = SharpArrays.Times(POS, SharpArrays.Join(ch_Xscl, ch_Yscl));
							ALIGN = 0.5 * (1 + SharpArrays.Signum(MATOUT[PX, 1] - MATOUT[PX - 1, 1]));
							// above left
							POS[1] = POS[1] + (0.3 * ch_notefontsize);
						}
						// render
						EQUATION = dehb(EQUATION);
						KEYTEXT = split(EQUATION);
						TREND.settext(ch_notefontcolour, ch_notefontsize, ch_notefontid);
						SPACING = CH_LINESPACING(ch_notelinespacing, ch_notefontsize);
						// Each text line is stepped down by SPACING and floored to 0.1. For
						// example, three lines at spacing 12 are offset by 0, -12 and -24.
						TNM = SharpArrays.Times(0.1, SharpArrays.Floor(SharpArrays.Times(10, SharpArrays.Laminate(1.5, POS[0], SharpArrays.Minus(POS[1], SharpArrays.SumScan(SharpArrays.Join(0, SharpArrays.Reshape(-1 + KEYTEXT.Length, SPACING))))))));
						TAIL = SharpArrays.Promote(has(ch_equationstyle, 0x20));
						TREND.ptxt(KEYTEXT, TNM, ALIGN, TAIL, ch_notefontsize);
					}
					// Save the computed equation
					ch_equation = EQUATION;
				}
			}
			return TREND;
		} // CH_MODEL
		/// <summary>
		/// True when any element is greater than rarg.
		/// </summary>
		bool OrDotGT(double[] larg, int rarg)
		{
			return SharpArrays.OrReduce(SharpArrays.GT(larg, rarg));
		} // OrDotGT
		/// <summary>
		/// inx holds 1-based positions.
		/// </summary>
		static double VectorAmend(double[] target, int[] inx, double data)
		{
			for (int ix = 0; ix < inx.Length; ix++)
			{
				target[inx[ix]-1] = data;
			}
			return data;
		} // VectorAmend
		/// <summary>
		/// Replaces the characters where the mask is true. The mask must not be longer than the
		/// string.
		/// </summary>
		static char StringMask(ref string target, bool[] mask, char data)
		{
			char[] a = target.ToCharArray();
			for (int i = 0; i < mask.Length; i++)
			{
				if (mask[i])
				{
					a[i] = data;
				}
			}
			target = new string(a);
			return data;
		} // StringMask
		/// <summary>
		/// Builds a line key from the current styles and consumes them, but only when a key is
		/// requested and model-fit keys are on. Otherwise it returns an empty type-0 key and
		/// nothing is rotated.
		/// </summary>
		KeyDefinition CH_MODELKEY(bool mK)
		{
			int LINE;
			int[] EFF;
			double NIB;
			System.Drawing.Color LCOL;
			KeyDefinition MODELKEY;
			// Sometimes we need a key for a Model, of which we may only have one
			if (mK && ch_modelfitkey)
			{
				LCOL = ch_Colours[0];
				LINE = ch_Lines[0];
				NIB = ch_Nibs[0];
				if (SharpArrays.IsEmpty((ch_Effects)))
				{
					EFF = new int[]{};
				}
				else
				{
					EFF = SharpArrays.Take(1, ch_Effects);
				}
				MODELKEY = new KeyDefinition(1, LCOL, 0, LINE, NIB, 0, false, EFF);
				// and rotate the style elements we have consumed
				ch_Lines = SharpArrays.Rotate(1, ch_Lines);
				ch_Nibs = SharpArrays.Rotate(1, ch_Nibs);
				ch_Effects = SharpArrays.Rotate(1, ch_Effects);
				ch_Colours = (System.Drawing.Color[]) SharpArrays.Rotate(1, ch_Colours);
			}
			else
			{
				LCOL = System.Drawing.Color.Black;
				MODELKEY = new KeyDefinition(0, LCOL, 0, 0, 0.0, 0, false, new int[]{});
			}
			return MODELKEY;
		} // CH_MODELKEY
		/// <summary>
		/// The step is the gap between the first two major ticks divided by XM+1. For example, XI =
		/// 0,10,20 with XM = 4 gives a step of 2 and minors at 2,4,6,8 after each major, including
		/// past the last one.
		/// </summary>
		double[] CH_MTIC(int XM, double[] XI)
		{
			// From xtics, we need to calculate the minor tick positions between major tick positions
			double[] XT;
			double TINC;
			// work out the distance from the first major tick to the second
			XT = SharpArrays.Magnitude(SharpArrays.Minus(XI, SharpArrays.First(XI)));
			TINC = SharpArrays.First(SharpArrays.Drop(1, XT)) / (1 + XM);
			XT = SharpArrays.Ravel(OuterPlus(XI, SharpArrays.Times(SharpArrays.Range(XM), TINC)));
			return XT;
		} // CH_MTIC
		double[,] OuterPlus(double[] larg, double[] rarg)
		{
			double[,] result = new double[larg.Length, rarg.Length];
			for (int lx = 0; lx < larg.Length; lx++)
			{
				for (int rx = 0; rx < rarg.Length; rx++)
				{
					result[lx, rx] = larg[lx] + rarg[rx];
				}
			}
			return result;
		} // OuterPlus
		int[,] OuterPlus(int[] larg, int[] rarg)
		{
			int[,] result = new int[larg.Length, rarg.Length];
			for (int lx = 0; lx < larg.Length; lx++)
			{
				for (int rx = 0; rx < rarg.Length; rx++)
				{
					result[lx, rx] = larg[lx] + rarg[rx];
				}
			}
			return result;
		} // OuterPlus
		void CH_MULTISPOT(psb psbptr, double[,] BBX, string tag)
		{
			// Empty boxes create no hotspot.
			if (!SharpArrays.IsEmpty((BBX)))
			{
				psbptr.multibox(ch_Name, tag, 10, BBX);
			}
		} // CH_MULTISPOT
		void CH_NAME()
		{
			double[] RECT;
			string TYPENAME;
			// Store the name of this chart
			if (!SharpArrays.Match(SharpArrays.Ravel("chart"), SharpArrays.Take(5, SharpArrays.Ravel(ch_Name))))
			{
				if (SharpArrays.IsEmpty((ch_Series)))
				{
					TYPENAME = "series" + (ch_SID.ToString());
				}
				else
				{
					TYPENAME = SharpArrays.First(ch_Series);
				}
				// anchor the name to the data region - even empty message plots
				RECT = SharpArrays.Reshape(4, 0.0);
				PSB.note("Anchor");
				PSB.understone(ch_Name, TYPENAME, 100, RECT);
			}
		} // CH_NAME
		void CH_NEXTSERIES(psb mypsb)
		{
			// Without series names, the numeric series id advances. With names, the list is
			// rotated so the next name comes first.
			if (SharpArrays.IsEmpty((SharpArrays.Ravel(ch_Series))))
			{
				ch_SID++;
			}
			else
			{
				ch_Series = SharpArrays.Rotate(1, ch_Series);
			}
			mypsb.endseries();
		} // CH_NEXTSERIES
        /// <summary>
        /// True when every value equals the first, so a range or span given as {5,5} can be kept
        /// as the single value 5. Fewer than two values count as equal; NaN equals nothing.
        /// </summary>
        private bool EQReduce(double[] values)
        {
            for (int i = 1; i < values.Length; i++)
            {
                if (!(values[i] == values[0]))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The table of powers: row i holds values[i] raised to each of powers in turn, so that
        /// with powers 0 1 2 a row is 1, x, x squared, the terms of a quadratic in x. Any value
        /// to the power 0 is 1.
        /// </summary>
        private double[,] OuterPower(double[] values, int[] powers)
        {
            double[,] result = new double[values.Length, powers.Length];
            for (int i = 0; i < values.Length; i++)
            {
                for (int j = 0; j < powers.Length; j++)
                {
                    result[i, j] = 0 == powers[j] ? 1.0 : Math.Pow(values[i], powers[j]);
                }
            }
            return result;
        }
        /// <summary>
        /// Table of left[i] &gt; right[j], one row per element of left. Summing a row counts the
        /// elements of right that left[i] exceeds: {1,5} against {0,2,4} gives rows 1 0 0 and
        /// 1 1 1.
        /// </summary>
        private bool[,] OuterGT(double[] left, double[] right)
        {
            bool[,] result = new bool[left.Length, right.Length];
            for (int lx = 0; lx < left.Length; lx++)
            {
                for (int rx = 0; rx < right.Length; rx++)
                {
                    result[lx, rx] = left[lx] > right[rx];
                }
            }
            return result;
        }
        /// <summary>
        /// Sums neighbouring rows, giving one row fewer than the input: rows {1,2},{3,4},{5,6}
        /// give {4,6},{8,10}. Apart from the guard, the window argument is not used, as in
        /// PlusPairwise.
        /// </summary>
        private double[,] PlusPairwiseFirst(int window, double[,] data)
        {
            int rows = SharpArrays.Rows(data);
            int cols = SharpArrays.Cols(data);
            if (window > rows + 1)
            {
                throw new Exception("Window is wider than data array!");
            }
            double[,] answer = new double[SharpArrays.Max(0, rows - 1), cols];
            for (int i = 0; i < rows - 1; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    answer[i, j] = data[i, j] + data[i + 1, j];
                }
            }
            return answer;
        }
        /// <summary>
        /// Sets the effects queued for the named chart element on what follows in target; with none
        /// queued, target is left as it is.
        /// </summary>
        private void CH_EFFECTS(psb target, string element)
        {
            int[] effects = CH_FindEffects(element);
            if (0 < effects.Length)
                target.seteffect(effects);
        }
        /// <summary>
        /// The effect ids queued for the named chart element, in queue order.
        /// </summary>
        private int[] CH_FindEffects(string element)
        {
            bool[] mine = new bool[ch_effectqueue.Length];
            for (int i = 0; i < mine.Length; i++)
                mine[i] = element == ch_effectqueue[i];
            return SharpArrays.Compress(mine, ch_effectids);
        }
        /// <summary>
        /// Starts a hotspot series in target: the shapes that follow, up to CH_NEXTSERIES, are
        /// the items of the current series, keyed chart name~series name as the hint, link, tip
        /// and script tables key it (the first of ch_Series, or "series" and ch_SID when the
        /// series have no names). type is the HotspotType of the items (1 markers and lines, 2
        /// bars, 3 wedges). lineflag is 1 when the series draws a line and markerflag 1 when it
        /// draws markers or bars; with both, the line comes first as item 0, the whole series.
        /// shape is the number of items.
        /// </summary>
        private void CH_SERIES(psb target, int type, int lineflag, int markerflag, int shape)
        {
            string name;
            if (SharpArrays.IsEmpty((ch_Series)))
            {
                name = "series" + (ch_SID.ToString());
            }
            else
            {
                name = SharpArrays.First(ch_Series);
            }
            target.setseries(ch_Name + "~" + name, type, shape, lineflag, markerflag);
        }
        /// <summary>
        /// Gives the next shade in target the plot region as its gradient box, so that a gradient
        /// fill runs across the whole region and every filled area of the chart shares it, rather
        /// than each area spanning its own extent. Back ends that draw gradients use the box for
        /// the next shade only; other fills ignore it. The region is in the chart's drawing
        /// units, with its origin at the bottom left corner of the plot region.
        /// </summary>
        private void CH_gradient(psb target)
        {
            target.understone(ch_Name, "Gradient", (int)HotspotType.Gradient, getPlotRegion());
        }
        /// <summary>
        /// Adds a smooth curve through the rows {x,y} of points to target's path, one Bezier
        /// segment (a curveto) from each point to the next. The two handles of a segment lie
        /// along the tangents at its ends, each tension times the segment's length long, so
        /// tension 0 gives straight lines. The tangent at a point bisects the directions of its
        /// two segments; at an open end it follows the end segment. A curve whose last point
        /// repeats its first closes smoothly. With join the curve continues target's current
        /// path with a line to its first point, otherwise it starts a new subpath there. The
        /// caller sets the pen and strokes, shades or closes the path.
        /// </summary>
        private void CH_CURVES(psb target, double tension, double[,] points, bool join)
        {
            int n = 0;
            double[] x = new double[SharpArrays.Rows(points)];
            double[] y = new double[x.Length];
            // A point equal to the one before adds no segment and has no direction, so it is
            // dropped.
            for (int i = 0; i < x.Length; i++)
            {
                if (n == 0 || points[i, 0] != x[n - 1] || points[i, 1] != y[n - 1])
                {
                    x[n] = points[i, 0];
                    y[n] = points[i, 1];
                    n++;
                }
            }
            if (n == 0)
            {
                return;
            }
            if (join)
            {
                target.L(SharpArrays.Join(x[0], y[0]));
            }
            else
            {
                target.M(SharpArrays.Join(x[0], y[0]));
            }
            // Segment i runs from point i to point i+1: its length and unit direction.
            double[] len = new double[n - 1];
            double[] ux = new double[n - 1];
            double[] uy = new double[n - 1];
            for (int i = 0; i < n - 1; i++)
            {
                len[i] = Math.Sqrt(Math.Pow(x[i + 1] - x[i], 2) + Math.Pow(y[i + 1] - y[i], 2));
                ux[i] = (x[i + 1] - x[i]) / len[i];
                uy[i] = (y[i + 1] - y[i]) / len[i];
            }
            // The unit tangent at each point. Where the curve doubles back on itself the two
            // directions cancel, the tangent is 0 and the curve turns in a point.
            bool loop = 2 < n && x[0] == x[n - 1] && y[0] == y[n - 1];
            double[] tx = new double[n];
            double[] ty = new double[n];
            for (int i = 0; i < n; i++)
            {
                int before = i - 1, after = i;
                if (i == 0)
                {
                    before = loop ? n - 2 : 0;
                }
                if (i == n - 1)
                {
                    after = loop ? 0 : n - 2;
                }
                tx[i] = ux[before] + ux[after];
                ty[i] = uy[before] + uy[after];
                double size = Math.Sqrt(tx[i] * tx[i] + ty[i] * ty[i]);
                if (0 < size)
                {
                    tx[i] /= size;
                    ty[i] /= size;
                }
            }
            for (int i = 0; i < n - 1; i++)
            {
                double reach = tension * len[i];
                target.curveto(new double[] {
                    x[i] + reach * tx[i], y[i] + reach * ty[i],
                    x[i + 1] - reach * tx[i + 1], y[i + 1] - reach * ty[i + 1],
                    x[i + 1], y[i + 1] });
            }
        }
        /// <summary>
        /// Arrowheads for the line segments in the rows {x1,y1,x2,y2} of data, one row {tip,
        /// barb, base centre, barb} (x y pairs) each, for pTile to fill. With found each segment
        /// gets a head at its end (x2,y2) pointing along it; with prototype also one at its start
        /// (x1,y1) pointing back, so the segment has a head at both ends. A head's sides are
        /// size long and make angle degrees with the segment. Segments of zero length get none.
        /// The start heads come first.
        /// </summary>
        private double[,] Arrowhead(bool prototype, bool found, double size, double angle, double[,] data)
        {
            double along = size * Math.Cos(angle * Math.PI / 180);
            double across = size * Math.Sin(angle * Math.PI / 180);
            int n = SharpArrays.Rows(data);
            double[,] heads = new double[2 * n, 8];
            int count = 0;
            for (int end = 0; end < 2; end++)
            {
                if (end == 0 ? !prototype : !found)
                {
                    continue;
                }
                for (int i = 0; i < n; i++)
                {
                    // The tip and the unit direction the head points in: away from the other end.
                    double tipx = data[i, 2 * end], tipy = data[i, 2 * end + 1];
                    double dx = tipx - data[i, 2 - 2 * end], dy = tipy - data[i, 3 - 2 * end];
                    double length = Math.Sqrt(dx * dx + dy * dy);
                    if (length == 0 || double.IsNaN(length))
                    {
                        continue;
                    }
                    dx /= length;
                    dy /= length;
                    double basex = tipx - along * dx, basey = tipy - along * dy;
                    double[] head = {
                        tipx, tipy,
                        basex - across * dy, basey + across * dx,
                        basex, basey,
                        basex + across * dy, basey - across * dx };
                    for (int k = 0; k < 8; k++)
                    {
                        heads[count, k] = head[k];
                    }
                    count++;
                }
            }
            return SharpArrays.Take(new int[] { count, 8 }, heads);
        }
        /// <summary>
        /// The equation text of a fitted model: format is a composite format string whose items
        /// {k} or {k:numeric format} stand for coefficient k of values. values[0] is the constant
        /// term, values[1] the coefficient of x (of the second variable's powers after the
        /// first's, for a surface), and so on; for a growth model they are the start value and
        /// the growth factor. An item beyond the coefficients given reads 0, a term the model
        /// does not have. Numbers follow the current culture, as the other chart formats do.
        /// Other text, such as the "R2" that CH_MODEL replaces, is kept. A format that is not a
        /// valid composite format is returned as it stands.
        /// </summary>
        private string CH_FC(string format, double[] values)
        {
            // The highest item number: a '{' followed by digits starts an item, and "{{" is a
            // literal brace.
            int count = values.Length;
            for (int i = 0; i < format.Length; i++)
            {
                if (format[i] != '{')
                {
                    continue;
                }
                if (i + 1 < format.Length && format[i + 1] == '{')
                {
                    i++;
                    continue;
                }
                int item = 0, j = i + 1;
                while (j < format.Length && j < i + 4 && '0' <= format[j] && format[j] <= '9')
                {
                    item = 10 * item + (format[j++] - '0');
                }
                if (i + 1 < j)
                {
                    count = Math.Max(count, item + 1);
                }
            }
            object[] items = new object[count];
            for (int i = 0; i < count; i++)
            {
                items[i] = i < values.Length ? values[i] : 0.0;
            }
            try
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, format, items);
            }
            catch (FormatException)
            {
                return format;
            }
        }
        /// <summary>
        /// The x values at which a fitted model is drawn: 100 evenly spaced from one end of its
        /// span to the other. The span is the x axis (xtmm holds its first and last tick), or,
        /// with the equation style SpanData, the data (span holds the least and greatest x and
        /// the last x). A model span pspan (lo,hi), when set, narrows it to the part within
        /// lo..hi, where the model was fitted. A span that is a single point gives that point.
        /// </summary>
        private double[] CH_SPAN(double[] xtmm, double[] span, double[] pspan)
        {
            double lo, hi;
            if (has(ch_equationstyle, 0x80))
            {
                lo = span[0];
                hi = span[1];
            }
            else
            {
                lo = SharpArrays.MinReduce(xtmm);
                hi = SharpArrays.MaxReduce(xtmm);
            }
            if (2 == pspan.Length)
            {
                lo = SharpArrays.Max(lo, SharpArrays.MinReduce(pspan));
                hi = SharpArrays.Min(hi, SharpArrays.MaxReduce(pspan));
            }
            if (!(lo < hi))
            {
                return new double[] { lo };
            }
            return SharpArrays.Plus(lo, SharpArrays.Times((hi - lo) / 99, SharpArrays.Promote(SharpArrays.Plus(-1, SharpArrays.Range(100)))));
        }
        /// <summary>
        /// The square of the correlation of x and y (Pearson's r squared), the share of the
        /// variance of y that a straight line in x accounts for: 1 for points on a line, 0 when
        /// x tells nothing of y. It is 0 when x or y does not vary, or there are fewer than two
        /// points.
        /// </summary>
        private double CH_CORR(double[] x, double[] y)
        {
            int n = SharpArrays.Min(x.Length, y.Length);
            if (n < 2)
            {
                return 0;
            }
            x = SharpArrays.Take(n, x);
            y = SharpArrays.Take(n, y);
            double[] dx = SharpArrays.Minus(x, SharpArrays.PlusReduce(x) / n);
            double[] dy = SharpArrays.Minus(y, SharpArrays.PlusReduce(y) / n);
            double sxx = SharpArrays.PlusReduce(SharpArrays.Times(dx, dx));
            double syy = SharpArrays.PlusReduce(SharpArrays.Times(dy, dy));
            if (0 == sxx || 0 == syy)
            {
                return 0;
            }
            double sxy = SharpArrays.PlusReduce(SharpArrays.Times(dx, dy));
            return sxy * sxy / (sxx * syy);
        }
	} // SharpPlot
}
