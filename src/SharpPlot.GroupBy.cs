using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garvirel
{
    public partial class SharpPlot
    {
        /// <summary>
        /// Builds ch_groupby, ch_groupinto and ch_groupfunction from the registered GroupBy criteria
        /// for a chart of nrows data rows, with every row taking part. This is the three-argument
        /// form with an all-true mask: it returns true when grouping applies, false when no criteria
        /// are registered or ncrit or nrows is 0, and throws ArgumentException when a criterion's
        /// length is not nrows.
        /// </summary>
        private bool CH_GROUPBYSET(int ncrit, int nrows)
        {
            return CH_GROUPBYSET(ncrit, nrows, SharpArrays.Reshape(1, true));
        }
        private bool CH_GROUPBYSET(int ncrit, int nrows, bool[] bMask)
        {
            bool result = false;
            // With no criteria or no rows, any earlier grouping is cleared and false is returned.
            if ((ncrit == 0) || (nrows == 0))
            {
                ch_groupby = new int[0];
                ch_groupinto = SharpArrays.Reshape(0, new string[][] {SharpArrays.Reshape(0, new string[] {""})});
                ch_groupfunction = GroupByFunction.Sum;
                return result;
            }
            // No criteria have been registered, so the current grouping state is left untouched.
            if (ch_groupindex.Length == 0)
            {
                return result;
            }
            // A negative count means "use every registered criterion". A larger count is cut down
            // to the number registered.
            if (0 > ncrit)
            {
                ncrit = ch_groupindex.Length;
            }
            else
            {
                ncrit = SharpArrays.Min(ncrit, ch_groupindex.Length);
            }
            int[] groupbyflat = SharpArrays.Enlist(SharpArrays.Reshape(ncrit, ch_groupindex));
            // every criterion must have one entry per row
            if (1 == ncrit)
            {
                // groupbyflat has only the first criterion here, so its length is the row count of
                // that criterion.
                if (nrows != groupbyflat.Length)
                {
                    string gMsg = "ERROR. Expecting GroupBy criterion to be length " + nrows.ToString();
                    gMsg = gMsg + ". Found length of: " + ch_groupindex[0].Length.ToString();
                    throw new System.ArgumentException(gMsg);
                }
            }
            else
            {
                int[] glsizes = new int[0];
                for (int x = 1; x <= ncrit; x++)
                {
                    glsizes = SharpArrays.Join(glsizes, ch_groupindex[x - 1].Length);
                }
                if (SharpArrays.OrNE(nrows, glsizes))
                {
                    string gMsg = "ERROR. Expecting " + ncrit.ToString();
                    gMsg = gMsg + " GroupBy criteria to be length " + nrows.ToString();
                    gMsg = gMsg + ". Found lengths of: " + SharpArrays.Format(glsizes);
                    throw new System.ArgumentException(gMsg);
                }
            }
            // If no row passes the mask, nothing can be grouped, so the state is reset as for
            // empty input.
            if (false == SharpArrays.OrReduce(bMask))
            {
                result = false;
                ch_groupby = new int[0];
                ch_groupinto = SharpArrays.Reshape(0, new string[][] { SharpArrays.Reshape(0, new string[] { "" }) });
                ch_groupfunction = GroupByFunction.Sum;
                return result;
            }
            else if (1 == ncrit)
            {
                // populate unique labels from first set of labels
                ch_groupby = (int[])groupbyflat.Clone();
                ch_groupinto = SharpArrays.Reshape(0, new string[][] { SharpArrays.Reshape(0, new string[] { "" }) });
                string[] ugroups = ch_grouplabels[0];
                ch_groupinto = SharpArrays.Join(ch_groupinto, EncloseEach(ugroups));
                ch_groupfunction = (GroupByFunction)(ch_groupfnlist[0]);
            }
            else
            {
                // this builds ch_groupby by converting several group specifiers
                // into one cross-product lookup of the combinations that occur
                int nTest = 1 + SharpArrays.MaxReduce(groupbyflat);
                // This lays the group indices out as one row per criterion and one column per data
                // row. An index of 0 means the row's value matched no label for that criterion.
                int[,] groupbytake = SharpArrays.Reshape(SharpArrays.Join(ncrit, nrows), groupbyflat);
                int[] todo = SharpArrays.Promote(SharpArrays.AndReduceFirst(SharpArrays.GT(groupbytake, 0)));
                // Decode turns each row's indices into one number in base nTest. For example, with
                // nTest 4 and indices 2 and 3, the code is 2×4+3=11. nTest is one more than the
                // largest index, so different combinations can never give the same code.
                int[] groupbycolumns = SharpArrays.Times(todo, SharpArrays.Decode(nTest, groupbytake));
                // Zero codes come from unmatched rows. They are removed so they never become a
                // group.
                int[] groupbyunique = SharpArrays.Nub(SharpArrays.Without(groupbycolumns, 0));
                // Sorting the codes orders the groups by the first criterion, then the second, and
                // so on, rather than by where they first appear.
                groupbyunique = SharpArrays.Index(groupbyunique, SharpArrays.GradeUp(groupbyunique));
                ch_groupby = SharpArrays.Times(todo, SharpArrays.IndexOf(groupbyunique, groupbycolumns));
                ch_groupinto = SharpArrays.Reshape(0, new string[][] { SharpArrays.Reshape(0, new string[] { "" }) });
                // For each combination, the first row that produces it is found. That row's
                // per-criterion indices give the combined label.
                foreach (int i in SharpArrays.IndexOf(groupbycolumns, groupbyunique))
                {
                    string[] gs = SharpArrays.Reshape(0, new string[] { "" });
                    for (int j = 1; j <= ncrit; j++)
                    {
                        int gIndex = ch_groupindex[j - 1][i - 1];
                        string gLabel = ch_grouplabels[j - 1][gIndex - 1];
                        gs = SharpArrays.Join(gs, new string[] { gLabel });
                    }
                    ch_groupinto = SharpArrays.Join(ch_groupinto, new string[][] { SharpArrays.Ravel(gs) });
                }
                // When there are several criteria, the grouping function is taken from the last
                // one used.
                ch_groupfunction = (GroupByFunction)(ch_groupfnlist[ncrit - 1]);
            }
            // An all-true mask skips the compression. A shorter mask is recycled to nrows by
            // Reshape.
            if (false == SharpArrays.AndReduce(bMask))
            {
                // if only some true in mask, delete rows accordingly
                bMask = SharpArrays.Reshape(nrows, bMask);
                ch_groupby = SharpArrays.Compress(bMask, ch_groupby);
                int[] ugs = SharpArrays.Range(ch_groupinto.Length);
                bool[] bUsed;
                bUsed = SharpArrays.MemberOf(ugs, ch_groupby);
                if (false == SharpArrays.AndReduce(bUsed))
                {
                    // Labels for groups that no remaining row uses are dropped. The group numbers
                    // below are then shifted down so they stay aligned with the labels.
                    ch_groupinto = SharpArrays.Compress(bUsed, ch_groupinto);
                    // locate next highest value down into any missing value, eg  1 3 5 => 1 2 3
                    int[] abUnused = SharpArrays.Compress(SharpArrays.Not(bUsed), ugs);
                    Array.Reverse(abUnused);
                    foreach (int u in abUnused)
                    {
                        ch_groupby = SharpArrays.Minus(ch_groupby, SharpArrays.Promote(SharpArrays.GT(ch_groupby, u)));
                    }
                }
            }
            result = true;
            return result;
        }

        private string[][] EncloseEach(string[] myrarg)
        {
            string[][] result = new string[myrarg.Length][];
            for (int i = 0; i < myrarg.Length; i++)
            {
                result[i] = new string[] { myrarg[i] };
            }
            return result;
        }

        private void CH_GROUPBYSTR(string[] category, string[] unique, GroupByFunction grpfn)
        {
            int gResult = category.Length;
            // If the check fails, no criterion is added and the existing criteria stay as they
            // were.
            if (!CH_GROUPBYCHK(gResult, grpfn))
            {
                return;
            }
            if (SharpArrays.IsEmpty(unique))
            {
                // With no unique list given, the labels are the distinct categories in order of
                // first appearance.
                unique = SharpArrays.Nub(category);
            }
            // Each category gets its 1-based position in unique. Categories not in unique get 0,
            // which the grouping later treats as unmatched.
            int[] gIndex = SharpArrays.Times(SharpArrays.IndexOf(unique, category), SharpArrays.Promote(SharpArrays.MemberOf(category, unique)));
            string[] gLabels = (string[])unique.Clone();
            ch_groupindex = SharpArrays.Join(ch_groupindex, new int[][] { gIndex });
            ch_grouplabels = SharpArrays.Join(ch_grouplabels, new string[][] { gLabels });
        }

        private psb[] CH_HBAR(double[,] DATA, bool[,] NZ)
        {
            bool bDelta;
            bool bAnyLabel = has(ch_valuestyle, 2048) || has(ch_valuestyle, 8192) || has(ch_valuestyle, 1);
            bool bBelowLabel = has(ch_valuestyle, 2);
            bool bGroupTotalLabel;
            double bBaseLabel;
            bool bAllowZeroByWidth = has(ch_barstyle, 16);
            // The baseline is the point bars grow from. A given baseline or intercept is raised to
            // at least the first x tick. Otherwise zero is used, held within the tick range.
            if (!SharpArrays.IsEmpty(ch_baseline))
            {
                bBaseLabel = SharpArrays.Max(SharpArrays.First(ch_baseline), SharpArrays.First(ch_xtickcalc));
            }
            else if (!SharpArrays.IsEmpty(ch_xintercept))
            {
                bBaseLabel = SharpArrays.Max(SharpArrays.First(ch_xintercept), SharpArrays.First(ch_xtickcalc));
            }
            else if (has(ch_ystyle, 8192))
            {
                bBaseLabel = SharpArrays.First(SharpArrays.Reverse(ch_xtickcalc));
            }
            else
            {
                bBaseLabel = SharpArrays.Min(SharpArrays.First(SharpArrays.Reverse(ch_xtickcalc)), SharpArrays.Max(0, ch_xtickcalc[0]));
            }
            // Missing values are replaced by the baseline, so they draw as zero-length bars.
            bool[,] bMask = SharpArrays.MemberOf(DATA, ch_missingvalue);
            DATA = SharpArrays.Plus(SharpArrays.Times(DATA, SharpArrays.Not(bMask)), SharpArrays.Times(bMask, bBaseLabel));
            bDelta = has(ch_barstyle, 8) || bAllowZeroByWidth;
            bool bRawValues = has(ch_valuestyle, 512);
            double[,] gSetAcc = (double[,])DATA.Clone();
            if (bDelta)
            {
                // In delta mode, only the first column is measured from the baseline. Later
                // columns stay as increments stacked on the running total, so a missing cell
                // there adds nothing, rather than the baseline.
                for (int c = 2; c <= SharpArrays.Cols(DATA); c++)
                {
                    bool[] kept = SharpArrays.Not(SharpArrays.Index(bMask, null, c));
                    MatrixAmendDown(DATA, null, c, SharpArrays.Times(SharpArrays.Index(DATA, null, c), kept));
                    MatrixAmendDown(gSetAcc, null, c, SharpArrays.Times(SharpArrays.Index(gSetAcc, null, c), kept));
                }
                MatrixAmendDown(DATA, null, 1, SharpArrays.Minus(SharpArrays.Index(DATA, null, 1), bBaseLabel));
                if (false == bRawValues)
                {
                    // Labels show running totals unless raw values were requested.
                    gSetAcc = SharpArrays.SumScan(gSetAcc);
                }
            }
            else
            {
                DATA = SharpArrays.Minus(DATA, bBaseLabel);
            }
            // turn data into set of coordinates before setting plot accessors
            ch_Yscl = 1;
            double HasArea = getAvailableArea()[1];
            double dCustomGroupGapAmt;
            double dPerGroupGapAmt;
            int[] gShape = SharpArrays.Shape(DATA);
            var numcats = gShape[0];
            var nummems = gShape[1];
            // Width between a gap is taken as a ratio of box width
            if (1 == numcats)
            {
                // A single category whose member count equals the y label count gets a tick per
                // bar instead of a tick per group.
                bGroupTotalLabel = nummems == ch_ylabels.Length;
            }
            else
            {
                bGroupTotalLabel = false;
            }
            if (bDelta)
            {
                dCustomGroupGapAmt = -1;
                dPerGroupGapAmt = ch_gap;
            }
            else if (nummems > 1 && numcats == 1)
            {
                dCustomGroupGapAmt = SharpArrays.Max(0, ch_gap);
                dPerGroupGapAmt = SharpArrays.Max(0.5, dCustomGroupGapAmt);
            }
            else if (nummems > 1)
            {
                dCustomGroupGapAmt = ch_gap;
                dPerGroupGapAmt = ch_groupgap;
            }
            else
            {
                dCustomGroupGapAmt = ch_gap;
                dPerGroupGapAmt = ch_gap;
            }
            // Each group takes the group gap, plus nummems bars, plus nummems−1 inner gaps, all in
            // box widths. For example, with an area of 300, 2 categories, 3 members, a gap of 0.5
            // and a group gap of 1, each group is 1+3+1 = 5 boxes. That gives 10 boxes in total,
            // so each box is 30 wide.
            double dBoxWid = SharpArrays.Divide(HasArea, numcats * (dPerGroupGapAmt + (nummems + dCustomGroupGapAmt * (nummems - 1))));
            // Half the group gap comes before the first group. The other half follows the last
            // group.
            double dStart = 0.5 * (dPerGroupGapAmt * dBoxWid);
            double dChainStart = dBoxWid * (dPerGroupGapAmt + (nummems + dCustomGroupGapAmt * (nummems - 1)));
            double[] tickPositions;
            double firstTick;
            double dFinalBoxSize;
            if (bGroupTotalLabel && nummems > 1 && numcats == 1 && false == bDelta)
            {
                dFinalBoxSize = dBoxWid * (1 + dCustomGroupGapAmt);
                tickPositions = SharpArrays.Join(0, SharpArrays.Plus(dStart, SharpArrays.Times(dFinalBoxSize, SharpArrays.Join(0, SharpArrays.Range(nummems - 1)))));
                firstTick = 1 - SharpArrays.Divide(dStart + SharpArrays.Divide(dBoxWid, 2), dFinalBoxSize);
            }
            else
            {
                tickPositions = SharpArrays.Join(0, SharpArrays.Plus(dStart + 0.5 * (dBoxWid * (nummems + dCustomGroupGapAmt * (nummems - 1))), SharpArrays.Times(dChainStart, SharpArrays.Join(0, SharpArrays.Range(numcats - 1)))));
                firstTick = SharpArrays.Divide(tickPositions[1], dChainStart);
                dFinalBoxSize = dChainStart;
            }
            // calculate each positioning
            string[][] sTextValue;
            psb oBarSeries = new psb();
            psb oLabelSeries = new psb();
            bool[] bVTrue = SharpArrays.Reshape(1, true);
            double dBarAngle = 1;
            Color oBarColour = Color.Black;
            Color oValueColour = Color.Black;
            sTextValue = SharpArrays.Reshape(0, new string[][] { SharpArrays.Reshape(0, new string[] { "" }) });
            bool bValueTags = has(ch_barstyle, (int)BarChartStyles.ValueTags);
            // Row 1 accumulates the negative extent of each category and row 2 the positive
            // extent. Both start at the baseline.
            double[,] dStackEnds = SharpArrays.Reshape(SharpArrays.Join(2, numcats), bBaseLabel);
            for (int b = 1; b <= nummems; b++)
            {
                double[] dValuesBAR = SharpArrays.Index(DATA, null, b);
                // A non-negative bar starts at the positive accumulator and a negative bar at the
                // negative one. Outside delta mode, both stay at the baseline.
                double[] shifts = SharpArrays.Index(SharpArrays.RotateFirst(SharpArrays.Promote(SharpArrays.GE(dValuesBAR, 0)), dStackEnds), 1, null);
                double[,] dCoordsV = SharpArrays.Laminate(1.5, shifts, SharpArrays.Plus(dStart, SharpArrays.Times(dChainStart, SharpArrays.Join(0, SharpArrays.Range(numcats - 1)))));
                // masks of negative and non-negative values
                bool[] bNegative = SharpArrays.LT(dValuesBAR, 0);
                bool[] bNonNegative = SharpArrays.GE(dValuesBAR, 0);
                if (true == bRawValues)
                {
                    // With raw values, labels are also limited to cells flagged in NZ.
                    bNegative = SharpArrays.And(bNegative, SharpArrays.Index(NZ, null, b));
                    bNonNegative = SharpArrays.And(bNonNegative, SharpArrays.Index(NZ, null, b));
                }
                // The columns become x0, y0, x1, y1. x1 is then moved by the value, and y1 by the
                // box width.
                dCoordsV = SharpArrays.Index(dCoordsV, null, new int[] { 1, 2, 1, 2 });
                MatrixAmendDown(dCoordsV, null, 3, SharpArrays.Plus(SharpArrays.Index(dCoordsV, null, 3), dValuesBAR));
                MatrixAmendDown(dCoordsV, null, 4, SharpArrays.Plus(SharpArrays.Index(dCoordsV, null, 4), dBoxWid));
                if (bDelta)
                {
                    MatrixAmendAcross(dStackEnds, 1, null, SharpArrays.Plus(SharpArrays.Index(dStackEnds, 1, null), SharpArrays.Min(0, dValuesBAR)));
                    MatrixAmendAcross(dStackEnds, 2, null, SharpArrays.Plus(SharpArrays.Index(dStackEnds, 2, null), SharpArrays.Max(0, dValuesBAR)));
                }
                // With style 16, the first member only sets the base for the deltas and is not
                // drawn. It also takes no colour and no gap.
                if (!bAllowZeroByWidth || b != 1)
                {
                    // Values are converted to plot units measured from the first x tick.
                    MatrixAmendDown(dCoordsV, null, new int[]{1, 3}, SharpArrays.Times(ch_Xscl, SharpArrays.Minus(SharpArrays.Index(dCoordsV, null, new int[]{1, 3}), ch_xtickcalc[0])));
                    int[] flippedIndices = SharpArrays.Where(SharpArrays.GT(SharpArrays.Index(dCoordsV, null, 1), SharpArrays.Index(dCoordsV, null, 3)), numcats);
                    // Rectangles are swapped so that x0 ≤ x1 for negative bars.
                    MatrixAmend(dCoordsV, flippedIndices, new int[] { 1, 3 }, SharpArrays.Index(dCoordsV, flippedIndices, new int[] { 3, 1 }));
                    oBarColour = ch_Colours[0];
                    int bPatternID = ch_Patterns[0];
                    int[] effectid;
                    if (SharpArrays.IsEmpty(ch_Effects))
                    {
                        effectid = new int[0];
                    }
                    else
                    {
                        effectid = SharpArrays.Take(1, ch_Effects);
                    }
                    CH_SERIES(oBarSeries, 2, 0, 1, SharpArrays.Rows( dCoordsV));
                    oBarSeries.pB(dCoordsV, oBarColour, bPatternID, ch_baredgenib, effectid);
                    // bar value labels
                    if (!(false == bAnyLabel && false == bBelowLabel && bDelta && b != nummems))
                    {
                        int manualOffset = 0;
                        double manualFraction = 0.5;
                        double[,] ManualPos = dCoordsV;
                        int line = 1;
                        double gZeroPos;
                        double[,] ofsB;
                        double[] dLabelAt;
                        double[] dLabelFlags;
                        gZeroPos = SharpArrays.Max(manualOffset, manualFraction * SharpArrays.MinusReduce(SharpArrays.Index(ManualPos, line, new int[]{4, 2})) - 0.4 * ch_valuefontsize);
                        // Labels are marked as the last one only for the final member of a delta
                        // chain. Otherwise every bar counts as last.
                        bool bBoolLast = b == nummems || false == bDelta;
                        double[] dAccumulatedAll = SharpArrays.Index(gSetAcc, null, b);
                        if (true == bBelowLabel)
                        {
                            gZeroPos = gZeroPos - 0.4 * ch_valuefontsize;
                            // label on bar midline
                            double[] dMidline = SharpArrays.SumTimes(SharpArrays.Index(dCoordsV, null, new int[]{3, 1}), 0.5);
                            ofsB = SharpArrays.Join(dMidline, SharpArrays.Plus(gZeroPos, SharpArrays.Index(dCoordsV, null, new int[]{2})));
                            dLabelAt = SharpArrays.Index(dCoordsV, null, 1);
                            dLabelFlags = SharpArrays.Reshape(dLabelAt.Length, 1.0);
                            oLabelSeries.Chain(CH_VALUES(dAccumulatedAll, sTextValue, ofsB, 0.5, bVTrue, dLabelFlags, dBarAngle, dLabelAt, false, oValueColour, bValueTags));
                        }
                        else if (true == bAnyLabel)
                        {
                            // label at 1-range above
                            ofsB = SharpArrays.Join(SharpArrays.Plus(4, SharpArrays.Index(dCoordsV, null, new int[]{1})), SharpArrays.Plus(gZeroPos, SharpArrays.Index(dCoordsV, null, new int[]{2})));
                            dLabelAt = SharpArrays.Index(dCoordsV, null, 3);
                            dLabelFlags = SharpArrays.Reshape(dLabelAt.Length, 1.0);
                            oLabelSeries.Chain(CH_VALUES(dAccumulatedAll, sTextValue, ofsB, 0, bNegative, dLabelFlags, dBarAngle, dLabelAt, bBoolLast, oBarColour, bValueTags));
                            // label at 0-point below 1-range
                            ofsB = SharpArrays.Join(SharpArrays.Plus(-4, SharpArrays.Index(dCoordsV, null, new int[]{3})), SharpArrays.Plus(gZeroPos, SharpArrays.Index(dCoordsV, null, new int[]{2})));
                            dLabelAt = SharpArrays.Index(dCoordsV, null, 1);
                            oLabelSeries.Chain(CH_VALUES(dAccumulatedAll, sTextValue, ofsB, 1, bNonNegative, dLabelFlags, dBarAngle, dLabelAt, bBoolLast, oBarColour, bValueTags));
                        }
                        else
                        {
                            // label at 1-range below
                            ofsB = SharpArrays.Join(SharpArrays.Plus(-3, SharpArrays.Index(dCoordsV, null, new int[]{1})), SharpArrays.Plus(gZeroPos, SharpArrays.Index(dCoordsV, null, new int[]{2})));
                            dLabelAt = SharpArrays.Index(dCoordsV, null, 3);
                            dLabelFlags = SharpArrays.Reshape(dLabelAt.Length, 0.0);
                            oLabelSeries.Chain(CH_VALUES(dAccumulatedAll, sTextValue, ofsB, 1, bNegative, dLabelFlags, dBarAngle, dLabelAt, bBoolLast, oBarColour, bValueTags));
                            // label at 0-point above 1-range
                            ofsB = SharpArrays.Join(SharpArrays.Plus(3, SharpArrays.Index(dCoordsV, null, new int[]{3})), SharpArrays.Plus(gZeroPos, SharpArrays.Index(dCoordsV, null, new int[]{2})));
                            dLabelAt = SharpArrays.Index(dCoordsV, null, 1);
                            oLabelSeries.Chain(CH_VALUES(dAccumulatedAll, sTextValue, ofsB, 0, bNonNegative, dLabelFlags, dBarAngle, dLabelAt, bBoolLast, oBarColour, bValueTags));
                        }
                    }
                    // The next member starts one box plus one inner gap further along.
                    dStart = dStart + (dBoxWid * (1 + dCustomGroupGapAmt));
                    if (ch_serieskey)
                    {
                        KeyDefinition kBarEntry = new KeyDefinition(2, oBarColour, bPatternID);
                        ch_Kdef = inlineJoin(ch_Kdef, kBarEntry);
                    }
                    // rotate colours, patterns and effects for the next bar
                    ch_Colours = (Color[])SharpArrays.Rotate(1, ch_Colours);
                    ch_Patterns = SharpArrays.Rotate(1, ch_Patterns);
                    ch_Effects = SharpArrays.Rotate(1, ch_Effects);
                    CH_NEXTSERIES(oBarSeries);
                }
            }
            // axis scaling for the bar positions
            ch_Yscl = dFinalBoxSize;
            ch_ytickcalc = SharpArrays.Join(firstTick, SharpArrays.Ceiling(SharpArrays.Drop(1, SharpArrays.Divide(tickPositions, ch_Yscl))));
            return new psb[] { oBarSeries, oLabelSeries };
        }

        /// <summary>
        /// Registers a GroupBy criterion of integer categories, one per data row: a row falls in the
        /// group whose entry in unique equals its category. With unique empty, the groups are the
        /// distinct categories in ascending order. A row whose category is not in unique belongs to no
        /// group. The group labels are the integers written out.
        /// </summary>
        private void CH_GROUPBYINT(int[] category, int[] unique, GroupByFunction grpfn)
        {
            // If the check fails, no criterion is added and the existing criteria stay as they
            // were.
            if (!CH_GROUPBYCHK(category.Length, grpfn))
            {
                return;
            }
            if (SharpArrays.IsEmpty(unique))
            {
                unique = CH_SORTEDNUB(category);
            }
            int[] gIndex = CH_MATCHINDEX(unique, category);
            ch_groupindex = SharpArrays.Join(ch_groupindex, new int[][] { gIndex });
            ch_grouplabels = SharpArrays.Join(ch_grouplabels, new string[][] { FormatEach(unique) });
        }

        /// <summary>
        /// Registers a GroupBy criterion of integer codes that number the names, one code per data
        /// row. Codes count from the index origin (IndexOrigin, 1 by default), so with origin 1 code 1
        /// is the first name. A code that numbers no name puts its row in no group. With names empty,
        /// this is the same as CH_GROUPBYINT with no unique list.
        /// </summary>
        private void CH_GROUPBYINTSTR(int[] category, string[] names, GroupByFunction grpfn)
        {
            if (!CH_GROUPBYCHK(category.Length, grpfn))
            {
                return;
            }
            int[] gIndex;
            string[] gLabels;
            if (SharpArrays.IsEmpty(names))
            {
                int[] unique = CH_SORTEDNUB(category);
                gIndex = CH_MATCHINDEX(unique, category);
                gLabels = FormatEach(unique);
            }
            else
            {
                gIndex = CH_CODEINDEX(category, names.Length);
                gLabels = (string[])names.Clone();
            }
            ch_groupindex = SharpArrays.Join(ch_groupindex, new int[][] { gIndex });
            ch_grouplabels = SharpArrays.Join(ch_grouplabels, new string[][] { gLabels });
        }

        /// <summary>
        /// Checks a GroupBy criterion of count values before it is registered, and on success
        /// records its grouping function in ch_groupfnlist, so the list keeps one function per
        /// criterion. An empty criterion is ignored (false). An undefined function throws
        /// ArgumentException. Lengths are checked against the data when the chart is drawn
        /// (CH_GROUPBYSET).
        /// </summary>
        private bool CH_GROUPBYCHK(int count, GroupByFunction grpfn)
        {
            if (0 == count)
            {
                return false;
            }
            if (!Enum.IsDefined(typeof(GroupByFunction), grpfn))
            {
                throw new System.ArgumentException("ERROR. Unknown GroupBy function: " + ((int)grpfn).ToString());
            }
            ch_groupfnlist = SharpArrays.Join(ch_groupfnlist, (int)grpfn);
            return true;
        }

        /// <summary>
        /// Registers a SplitBy criterion of integer categories, one per data row: each category
        /// becomes a series. With unique empty, the categories are the distinct values in ascending
        /// order; otherwise unique lists them, and a row whose category is not in unique is in no
        /// series. The series labels are the integers written out.
        /// </summary>
        private void CH_SPLITBYINT(int[] category, int[] unique)
        {
            if (0 == category.Length)
            {
                return;
            }
            if (SharpArrays.IsEmpty(unique))
            {
                unique = CH_SORTEDNUB(category);
            }
            CH_SPLITBYADD(CH_MATCHINDEX(unique, category), FormatEach(unique));
        }

        /// <summary>
        /// Registers a SplitBy criterion of integer codes that number the names, one code per data
        /// row, counted from the index origin as in CH_GROUPBYINTSTR. A code that numbers no name
        /// puts its row in no series. With names empty, this is CH_SPLITBYINT with no unique list.
        /// </summary>
        private void CH_SPLITBYINTSTR(int[] category, string[] names)
        {
            if (0 == category.Length)
            {
                return;
            }
            if (SharpArrays.IsEmpty(names))
            {
                CH_SPLITBYINT(category, new int[0]);
                return;
            }
            CH_SPLITBYADD(CH_CODEINDEX(category, names.Length), (string[])names.Clone());
        }

        /// <summary>
        /// Registers a SplitBy criterion of text categories, one per data row. With unique empty,
        /// the categories are the distinct values in order of first appearance; otherwise unique
        /// lists them, and a row whose category is not in unique is in no series.
        /// </summary>
        private void CH_SPLITBYSTR(string[] category, string[] unique)
        {
            if (0 == category.Length)
            {
                return;
            }
            if (SharpArrays.IsEmpty(unique))
            {
                unique = SharpArrays.Nub(category);
            }
            // 1-based position in unique, or 0 for a category not in unique, as in CH_GROUPBYSTR.
            int[] sIndex = SharpArrays.Times(SharpArrays.IndexOf(unique, category), SharpArrays.Promote(SharpArrays.MemberOf(category, unique)));
            CH_SPLITBYADD(sIndex, (string[])unique.Clone());
        }

        /// <summary>
        /// Registers a SplitBy criterion of true/false values, one per data row. With unique empty,
        /// the categories are the values that occur, False before True; otherwise unique lists
        /// them in series order. The labels are "False" and "True".
        /// </summary>
        private void CH_SPLITBYBOOL(bool[] category, bool[] unique)
        {
            if (0 == category.Length)
            {
                return;
            }
            // false and true are matched as the codes 0 and 1
            int[] codes = SharpArrays.Promote(category);
            int[] uniqueCodes;
            if (SharpArrays.IsEmpty(unique))
            {
                uniqueCodes = CH_SORTEDNUB(codes);
            }
            else
            {
                uniqueCodes = SharpArrays.Promote(unique);
            }
            string[] sLabels = new string[uniqueCodes.Length];
            for (int i = 0; i < uniqueCodes.Length; i++)
            {
                sLabels[i] = SharpArrays.Format(1 == uniqueCodes[i]);
            }
            CH_SPLITBYADD(CH_MATCHINDEX(uniqueCodes, codes), sLabels);
        }

        /// <summary>
        /// Registers a SplitBy criterion of true/false values named by names: false is code 0 and
        /// names the first name, true is code 1 and names the second (the index origin does not
        /// apply). A value with no name is in no series. With names empty, this is CH_SPLITBYBOOL
        /// with no unique list.
        /// </summary>
        private void CH_SPLITBYBOOLSTR(bool[] category, string[] names)
        {
            if (0 == category.Length)
            {
                return;
            }
            if (SharpArrays.IsEmpty(names))
            {
                CH_SPLITBYBOOL(category, new bool[0]);
                return;
            }
            int[] codes = SharpArrays.Promote(category);
            // Code c names names[c], so its 1-based label is c+1 when c is below the name count.
            int[] sIndex = SharpArrays.Times(SharpArrays.Plus(1, codes), SharpArrays.Promote(SharpArrays.LT(codes, names.Length)));
            CH_SPLITBYADD(sIndex, (string[])names.Clone());
        }

        /// <summary>
        /// Turns the registered SplitBy criteria into the split of the chart being drawn, whose data
        /// has nrows rows (or series, for a trace chart). ch_splitby gets the series number of each
        /// row, counting from 1, or 0 for a row in no series; ch_splitinto gets one label per series,
        /// with one line per criterion. A negative ncrit uses every criterion, and a larger one is
        /// cut to the number registered. With several criteria, each combination that occurs is a
        /// series. Only categories that some row falls in become series, ordered as their labels
        /// (by the first criterion, then the second, and so on). The criteria used are removed, so
        /// they do not carry over to the next chart. With no criteria, or ncrit or nrows 0, there
        /// is no split. A criterion whose length is not nrows throws ArgumentException.
        /// </summary>
        private void CH_SPLITBYSET(int ncrit, int nrows)
        {
            ch_splitby = new int[0];
            ch_splitinto = SharpArrays.Reshape(0, new string[][] { SharpArrays.Reshape(0, new string[] { "" }) });
            if ((0 == ch_splitindex.Length) || (0 == ncrit) || (0 == nrows))
            {
                return;
            }
            if (0 > ncrit)
            {
                ncrit = ch_splitindex.Length;
            }
            else
            {
                ncrit = SharpArrays.Min(ncrit, ch_splitindex.Length);
            }
            int[][] sIndex = SharpArrays.Reshape(ncrit, ch_splitindex);
            string[][] sLabels = SharpArrays.Reshape(ncrit, ch_splitlabels);
            // The criteria are used up before the check below, so a criterion of the wrong length
            // fails this chart only and does not stay behind for the next one.
            ch_splitindex = SharpArrays.Drop(ncrit, ch_splitindex);
            ch_splitlabels = SharpArrays.Drop(ncrit, ch_splitlabels);
            if (0 == ch_splitindex.Length)
            {
                // Labels left over without an index (a trellis page splits only the next level)
                // would pair with the wrong criterion of a later SplitBy, so they go too.
                ch_splitlabels = SharpArrays.Reshape(0, new string[][] { SharpArrays.Reshape(0, new string[] { "" }) });
            }
            int[] sizes = new int[0];
            foreach (int[] criterion in sIndex)
            {
                sizes = SharpArrays.Join(sizes, criterion.Length);
            }
            if (SharpArrays.OrNE(nrows, sizes))
            {
                string sMsg = "ERROR. Expecting " + ncrit.ToString();
                sMsg = sMsg + " SplitBy criteria to be length " + nrows.ToString();
                sMsg = sMsg + ". Found lengths of: " + SharpArrays.Format(sizes);
                throw new System.ArgumentException(sMsg);
            }
            // As in CH_GROUPBYSET: one row per criterion and one column per data row, with 0 where
            // the row matched no label of that criterion.
            int[] sFlat = SharpArrays.Enlist(sIndex);
            int nTest = 1 + SharpArrays.MaxReduce(sFlat);
            int[,] sTake = SharpArrays.Reshape(SharpArrays.Join(ncrit, nrows), sFlat);
            int[] todo = SharpArrays.Promote(SharpArrays.AndReduceFirst(SharpArrays.GT(sTake, 0)));
            // Each row's label numbers become one number in base nTest, so each combination has
            // its own code. Rows unmatched by any criterion get code 0 and join no series.
            int[] sCodes = SharpArrays.Times(todo, SharpArrays.Decode(nTest, sTake));
            int[] sUnique = SharpArrays.Nub(SharpArrays.Without(sCodes, 0));
            // Sorting the codes orders the series by the labels of the first criterion, then the
            // second, and so on. Unused labels have no code, so they make no series.
            sUnique = SharpArrays.Index(sUnique, SharpArrays.GradeUp(sUnique));
            ch_splitby = SharpArrays.Times(todo, SharpArrays.IndexOf(sUnique, sCodes));
            // The first row with each code gives the series label, one line per criterion.
            foreach (int i in SharpArrays.IndexOf(sCodes, sUnique))
            {
                string[] label = SharpArrays.Reshape(0, new string[] { "" });
                for (int j = 1; j <= ncrit; j++)
                {
                    label = SharpArrays.Join(label, new string[] { sLabels[j - 1][sIndex[j - 1][i - 1] - 1] });
                }
                ch_splitinto = SharpArrays.Join(ch_splitinto, new string[][] { label });
            }
        }

        /// <summary>
        /// Aggregates the rows of data by the grouping that CH_GROUPBYSET has set. Row g of the
        /// result holds, column by column, ch_groupfunction over the rows whose ch_groupby entry is
        /// g; there is one row per group, in ch_groupinto order, and rows in no group (0) are
        /// dropped. Missing values take no part: Count counts the values present, and a group with
        /// no values gets 0 for Sum and Count and the missing value for Average, Minimum and
        /// Maximum. The group labels become the category axis labels (ch_ylabels when yAxis, for
        /// charts whose categories run up the y axis, else ch_xlabels) unless labels were set.
        /// data must have one row per ch_groupby entry, or ArgumentException is thrown.
        /// </summary>
        private double[,] CH_AGGR(double[,] data, bool yAxis)
        {
            int groups = ch_groupinto.Length;
            int cols = SharpArrays.Cols(data);
            if (SharpArrays.Rows(data) != ch_groupby.Length)
            {
                string aMsg = "ERROR. Expecting " + ch_groupby.Length.ToString() + " rows of data to group";
                aMsg = aMsg + ". Found " + SharpArrays.Rows(data).ToString() + " rows.";
                throw new System.ArgumentException(aMsg);
            }
            double[,] result = SharpArrays.Reshape(SharpArrays.Join(groups, cols), 0.0);
            for (int g = 1; g <= groups; g++)
            {
                double[,] block = SharpArrays.CompressFirst(SharpArrays.EQ(g, ch_groupby), data);
                for (int c = 1; c <= cols; c++)
                {
                    double[] values = SharpArrays.Without(SharpArrays.Index(block, null, c), ch_missingvalue);
                    result[g - 1, c - 1] = CH_AGGR_d1(values);
                }
            }
            if (yAxis)
            {
                if (SharpArrays.IsEmpty(ch_ylabels))
                {
                    ch_ylabels = (string[][])ch_groupinto.Clone();
                }
            }
            else if (SharpArrays.IsEmpty(ch_xlabels))
            {
                ch_xlabels = (string[][])ch_groupinto.Clone();
            }
            return result;
        }

        /// <summary>
        /// ch_groupfunction applied to the values of one group and column, which hold no missing
        /// values. See CH_AGGR for the empty case.
        /// </summary>
        private double CH_AGGR_d1(double[] values)
        {
            switch (ch_groupfunction)
            {
                case GroupByFunction.Count:
                    return values.Length;
                case GroupByFunction.Average:
                    if (0 == values.Length)
                    {
                        return ch_missingvalue;
                    }
                    return SharpArrays.PlusReduce(values) / values.Length;
                case GroupByFunction.Minimum:
                    if (0 == values.Length)
                    {
                        return ch_missingvalue;
                    }
                    return SharpArrays.MinReduce(values);
                case GroupByFunction.Maximum:
                    if (0 == values.Length)
                    {
                        return ch_missingvalue;
                    }
                    return SharpArrays.MaxReduce(values);
                default:
                    // Sum, with 0 for no values.
                    return SharpArrays.PlusReduce(values);
            }
        }

        /// <summary>
        /// Appends one SplitBy criterion: sIndex holds the 1-based label of each row (0 for none)
        /// and sLabels the labels.
        /// </summary>
        private void CH_SPLITBYADD(int[] sIndex, string[] sLabels)
        {
            ch_splitindex = SharpArrays.Join(ch_splitindex, new int[][] { sIndex });
            ch_splitlabels = SharpArrays.Join(ch_splitlabels, new string[][] { sLabels });
        }

        /// <summary>
        /// The distinct values of category in ascending order.
        /// </summary>
        private int[] CH_SORTEDNUB(int[] category)
        {
            int[] unique = SharpArrays.Nub(category);
            return SharpArrays.Index(unique, SharpArrays.GradeUp(unique));
        }

        /// <summary>
        /// The 1-based position in unique of each category, or 0 for a category not in unique.
        /// </summary>
        private int[] CH_MATCHINDEX(int[] unique, int[] category)
        {
            return SharpArrays.Times(SharpArrays.IndexOf(unique, category), SharpArrays.Promote(SharpArrays.MemberOf(category, unique)));
        }

        /// <summary>
        /// The 1-based label of each code when count labels are numbered from the index origin
        /// (ch_indexorigin), or 0 for a code that numbers no label. With origin 1 and 3 labels,
        /// codes 1 2 3 4 give 1 2 3 0; with origin 0, codes 0 1 2 give 1 2 3.
        /// </summary>
        private int[] CH_CODEINDEX(int[] codes, int count)
        {
            double[] numbers = SharpArrays.Plus(SharpArrays.Range(count), ch_indexorigin - 1.0);
            double[] values = SharpArrays.Promote(codes);
            return SharpArrays.Times(SharpArrays.IndexOf(numbers, values), SharpArrays.Promote(SharpArrays.MemberOf(values, numbers)));
        }
    }

}
