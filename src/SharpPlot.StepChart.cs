/*
 * Renders one data series as a step chart and provides helpers for stepped contour colours,
 * line-width scaling and pattern substitution in string tables. CH_STEP trims the series, converts
 * it to plot coordinates and builds bar rectangles for each step. It then draws bars, a shaded
 * area or a stepped line into one drawing object, and places the step values in a second. It
 * appends a key entry and rotates the shared colour, pattern, line, nib and effect lists, so each
 * call uses the next rendition. That rotation makes the order of calls set each series' style.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Garvirel
{
    public partial class SharpPlot
    {
        #region Methods

        //! Step chart.
        private psb[] CH_STEP(double[,] DATA, bool[] NZ, bool bShaded, bool bRiser, bool bSeg, bool bValues, bool bFlyback)
        {
            //Find all-zero blocks, and compress them out of the data:
            bool[] nanflag = SharpArrays.Not(SharpArrays.Or(SharpArrays.AndScan(SharpArrays.Not(NZ)), SharpArrays.Reverse(SharpArrays.AndScan(SharpArrays.Reverse(SharpArrays.Not(NZ))))));
            // Only the leading and trailing runs of rows flagged false in NZ are dropped; false
            // rows inside the data stay and are handled as gaps below.
            DATA = SharpArrays.CompressFirst(nanflag, DATA);
            NZ = SharpArrays.Compress(nanflag, NZ);

            //Original values for the step labels, with their flags:
            double[] vals = SharpArrays.Drop(-1, SharpArrays.Index(DATA, null, 2));
            bool[] nzz = SharpArrays.Take(vals.Length, NZ);

            //Transform data to plot coordinates:
            DATA = SharpArrays.Minus(DATA, SharpArrays.Reshape(SharpArrays.Shape(DATA), SharpArrays.Join(ch_xtickcalc[0], ch_ytickcalc[0])));
            DATA = SharpArrays.Times(DATA, SharpArrays.Reshape(SharpArrays.Shape(DATA), SharpArrays.Join(ch_Xscl, ch_Yscl)));
            //Baseline:
            double bl = CH_INTOFS(22, true, 0);
            // Gap rows have their y set to the baseline, so bars and areas drop to it there.
            MatrixAmend(DATA, SharpArrays.Where(SharpArrays.Not(NZ), NZ.Length), 2, bl);
            double[] tf = SharpArrays.Reshape(1, 0d); //tiled fill
            bool sens = false; //size changes sensitivity off
            double[] valueoffs;
            double[,] valueposn;

            //Set default series parameters:
            Color sc = Color.Black;
            int sn = 0; string[][] svl = SharpArrays.Reshape(sn, new string[][] { SharpArrays.Reshape(sn, new string[] { "" }) });

            //Load first line of step data:
            int m = -1 + SharpArrays.Rows(DATA);
            // One zero is appended to yr so that taking every y but the last still yields one
            // value per step when yr is used below.
            double[] xr = SharpArrays.Index(DATA, null, 1), yr = SharpArrays.Join(SharpArrays.Index(DATA, null, 2), 0);
            Color col = ch_Colours[0];
            int pat = ch_Patterns[0], ln = ch_Lines[0];
            double nib = ch_Nibs[0];
            bool antialias = true;
            double baredgenib = ch_baredgenib;
            int[] efs = new int[0];
            if (!SharpArrays.IsEmpty(ch_Effects))
            {
                efs = SharpArrays.Take(1, ch_Effects);
            }

            //Risers:
            double[,] cvt = SharpArrays.Drop(-1, SharpArrays.RotateFirst(new int[] { 0, 0, 1, 0 }, SharpArrays.Index(DATA, null, new int[] { 1, 2, 1, 2 })), 1);
            MatrixAmendDown(cvt, null, 2, bl);
            int[] belowBaseline = SharpArrays.Where(SharpArrays.GT(SharpArrays.Index(cvt, null, 2), SharpArrays.Index(cvt, null, 4)), SharpArrays.Rows(cvt));
            // Where the baseline lies above the value, the two y columns are swapped, so column 2
            // is always the lower edge: with baseline 10 and value 4 the row becomes (x, 4, x',
            // 10).
            MatrixAmend(cvt, belowBaseline, new int[] { 2, 4 }, SharpArrays.Index(cvt, belowBaseline, new int[] { 4, 2 }));

            //Values:
            double[] xp = SharpArrays.Times(0.5, SharpArrays.PlusReduce(SharpArrays.Index(cvt, null, new int[] { 1, 3 })));
            double[] yp = SharpArrays.Index(cvt, null, 4);

            psb dr = new psb(), vl = new psb();
            CH_SERIES(dr, 2, 0, 1, SharpArrays.Rows(DATA));
            KeyDefinition kd2;

            if (bRiser) //also bars
            {
                kd2 = new KeyDefinition(2, col, pat);
                // Effects are cleared for bars, so ch_Effects only reaches the line paths.
                efs = new int[0];
                if (bShaded)
                {
                    CH_gradient(dr);
                    dr.pB(cvt, col, pat, baredgenib, efs);
                }
                else
                {
                    dr.pB(cvt, col, 0, baredgenib, efs);
                }
            }
            else if (bShaded) //also area charts
            {
                kd2 = new KeyDefinition(2, col, pat);
                CH_gradient(dr);
                dr.newpath();
                // The outline starts and ends on the baseline; for x = 0,1,2 and y = 5,7 it runs
                // (0,bl) (0,5) (1,5) (1,7) (2,7) (2,bl), so the last row's y is never used.
                dr.M(SharpArrays.Join(xr[0], bl));
                for (int j = 1; j <= m; j++)
                {
                    dr.L(SharpArrays.Join(xr[j - 1], yr[j - 1]));
                    dr.L(SharpArrays.Join(xr[j], yr[j - 1]));
                }
                dr.L(SharpArrays.Join(xr[m], bl));
                dr.closepath();

                dr.note("Kill anti-aliased lines");
                dr.setcrisp(antialias);
                dr.setcolour(col);
                dr.setpencolour(col);
                dr.setpattern(pat);
                dr.setlinewidth(baredgenib);
                dr.shade();
                // The step line is drawn over the fill only when its nib is wider than the fill's
                // edge, which would otherwise hide it.
                if (nib > baredgenib)
                {
                    // Doubling each x and y and trimming the ends pairs them into step corners:
                    // for x = x0,x1,x2 this gives (x0,y0) (x1,y0) (x1,y1) (x2,y1).
                    double[,] cvu = SharpArrays.Laminate(1.5, SharpArrays.Drop(-1, SharpArrays.Drop(1, SharpArrays.Compress(2, xr))), SharpArrays.Drop(-2, SharpArrays.Compress(2, SharpArrays.Drop(-1, yr))));
                    dr.pL(cvu, col, ln, nib, efs, antialias);
                    dr.setsquare(true);
                    dr.stroke();
                }

                dr.note("For drill-down only!");
                dr.pB(cvt, col, 0, 0, new int[] { });
            }
            else
            {
                if (SharpArrays.MemberOf(false, NZ))
                {
                    if (bSeg)
                    {
                        // For segmented lines each flag is followed by a true one, with the final
                        // one dropped, so n flags become 2n-1: 1 0 1 becomes 1 1 0 1 1, one per
                        // corner point.
                        NZ = SharpArrays.Drop(-1, SharpArrays.Ravel(SharpArrays.Laminate(1.5, NZ, true)));
                    }
                    else
                    {
                        // Without segmenting, gap rows are removed outright, so the line runs
                        // straight across them, and a single true flag marks that no gaps remain.
                        xr = SharpArrays.Compress(NZ, xr);
                        yr = SharpArrays.Compress(SharpArrays.Join(NZ, true), yr);
                        vals = SharpArrays.Compress(nzz, vals);
                        NZ = nzz = SharpArrays.Ravel(true);
                    }
                }

                xp = SharpArrays.Times(0.5, PlusPairwise(2, xr));
                // Line labels sit at each step's midpoint, half a nib above the line; dropping two
                // values from yr leaves one y per midpoint.
                yp = SharpArrays.Plus(0.5 * nib, SharpArrays.Drop(-2, yr));
                double[,] cvu;
                if (!bFlyback)
                {
                    cvu = SharpArrays.Laminate(1.5, SharpArrays.Drop(-1, SharpArrays.Drop(1, SharpArrays.Compress(2, xr))), SharpArrays.Drop(-2, SharpArrays.Compress(2, SharpArrays.Drop(-1, yr))));
                }
                else
                {
                    //Avoids flyback lines through the chart:
                    cvu = SharpArrays.Laminate(1.5, SharpArrays.Drop(1, SharpArrays.Compress(2, xr)), SharpArrays.Drop(-1, SharpArrays.Compress(2, SharpArrays.Drop(-1, yr))));
                }
                kd2 = new KeyDefinition(3, col, 0, ln, nib, 0, false, efs);
                if (SharpArrays.MemberOf(false, NZ))
                {
                    dr.note("Segmented stepchart ...");
                    // The -1 and length-plus-one entries bracket the gap positions, so every run
                    // between two gaps, including the first and last, becomes one pair.
                    int[] nzx = SharpArrays.Join(-1, SharpArrays.Join(SharpArrays.Where(SharpArrays.Not(NZ), NZ.Length), 1 + NZ.Length));
                    for (int j = 1; j <= -1 + nzx.Length; j++)
                    {
                        // The rows strictly between two neighbouring gap positions are taken;
                        // adjacent gaps give an empty run, which the next line skips.
                        int[] k = SharpArrays.Plus(1 + nzx[j - 1], SharpArrays.Range(-2 + SharpArrays.MinusReduce(SharpArrays.Index(nzx, SharpArrays.Join(j + 1, j)))));
                        if (!SharpArrays.IsEmpty(k)) { dr.pL(SharpArrays.Index(cvu, k, null), col, ln, nib, efs, antialias); }
                    }
                }
                else
                {
                    dr.pL(cvu, col, ln, nib, efs, antialias);
                }
                dr.setsquare(true); dr.stroke();
            }

            //Values:
            valueoffs = SharpArrays.Reshape(xp.Length, 0d); //tiled offsets
            double sa = 0;
            // Style bit 16384 shifts labels right by 0.82 and up by 0.25 of the value font size;
            // otherwise bit 2 puts them 0.75 font sizes below the point and its absence 0.1 above,
            // with sa set to 0.5 instead of 0.
            if (has(ch_valuestyle, 16384))//horizontal
            {
                xp = SharpArrays.Plus(xp, ch_valuefontsize * 0.82);
                sa = 0;
                valueposn = SharpArrays.Laminate(1.5, xp, SharpArrays.Plus(yp, 0.25 * ch_valuefontsize));
                vl = CH_VALUES(vals, svl, valueposn, sa, nzz, valueoffs, 0, tf, sens, sc, bValues);
            }
            else
            {
                if (has(ch_valuestyle, 2))//local
                {
                    yp = SharpArrays.Minus(yp, 0.75 * ch_valuefontsize);
                }
                else
                {
                    yp = SharpArrays.Plus(yp, 0.1 * ch_valuefontsize);
                }
                sa = 0.5;
                valueposn = SharpArrays.Laminate(1.5, xp, yp);
                vl = CH_VALUES(vals, svl, valueposn, sa, nzz, valueoffs, 0, tf, sens, sc, bValues);
            }

            ch_Kdef = inlineJoin(ch_Kdef, kd2);

            //Move on to the next series rendition ready for the next line of the data:
            ch_Colours = (Color[])SharpArrays.Rotate(1, ch_Colours);
            ch_Patterns = SharpArrays.Rotate(1, ch_Patterns);
            ch_Lines = SharpArrays.Rotate(1, ch_Lines);
            ch_Nibs = SharpArrays.Rotate(1, ch_Nibs);
            ch_Effects = SharpArrays.Rotate(1, ch_Effects);
            CH_NEXTSERIES(dr);
            return new psb[] { dr, vl };
        }

        //! Contour gradient even through step transitions
        private Color[] CH_STEPCLRS(Color[] bc)
        {
            int N;
            Color[] ac;
            // A single colour is graded toward white in 81 steps.
            if (2 > SharpArrays.Shape(SharpArrays.Ravel(bc)))
            {
                N = 81; ac = grade2whiteEach(bc[0], SharpArrays.Range(N));
            }
            else
            {
                // With several colours, each adjacent pair gets N shades, at least 21: four
                // colours give ceiling(81/2) = 41 per pair. Contour style bit 2048 then halves N
                // (to 20 here), which can drop it below 21.
                N = SharpArrays.Max(21, SharpArrays.Ceiling(SharpArrays.Divide(81, SharpArrays.Power(bc.Length, .5))));
                if (has(ch_contourstyle, 2048))
                {
                    N = SharpArrays.Floor(SharpArrays.Divide(N, 2));
                }
                ac = new Color[0];
                for (int j = 1; j <= bc.Length - 1; j++)
                {
                    ac = inlineJoin(ac, gradient(N, bc[j - 1], bc[j]));
                }
            }
            return ac;
        }

        //! Contoured step plot line width scaling function
        private double CH_STIC(double lw)
        {
            // Widths are floored at 0.25 and then square-rooted: 0.1 gives 0.5 and 4 gives 2, so
            // thick lines grow less than their width.
            return SharpArrays.Power(SharpArrays.Max(.25, lw), .5);
        }

        //! Returns <c>target</c> with the first occurrence of <c>patn</c> in each element replaced by the matching element of <c>insert</c>.
        private string[][] CH_SUBST(string patn, string[][] insert, string[][] target)
        {
            // seek turns the first match position into the prefix length and the start of the
            // suffix: pattern "%d" at position 2 of "a%db" gives take 1 = "a" and drop 3 = "b", so
            // the result is "a" plus the insert plus "b".
            int[] seek = SharpArrays.Join(-1, -1 + patn.Length);
            int R = target.Length;
            for (int j = 1; j <= R; j++)
            {
                string[] ss = target[j - 1];
                int C = ss.Length;
                for (int jj = 1; jj <= C; jj++)
                {
                    string s = ss[jj - 1];
                    // insert is indexed with the same row and column as target, so it must be at
                    // least as large in both directions.
                    string subst = insert[j - 1][jj - 1];
                    int[] ss4 = SharpArrays.Plus(seek, SharpArrays.IndexOf(SharpArrays.Find(patn, s), 1));
                    string front = SharpArrays.Take(ss4[0], s);
                    string back = SharpArrays.Drop(ss4[1], s);
                    ss[jj - 1] = (front + (subst + back));
                }
                // Each row of target is rewritten in place, and Clone on a jagged array copies
                // only the outer array, so the returned rows are the caller's arrays.
                target[j - 1] = ss;
            }
            //Create a new object for output from the passed object, which is changed:
            return (string[][])target.Clone();
        }
        #endregion
    }
}
