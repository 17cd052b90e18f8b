/*
 * Draws two round chart types into PSB from settings held in the ch_ fields. CH_POLAR plots a
 * table whose first column gives angles and whose other columns give radii, one series per column.
 * CH_DIAL plots one needle per value on a curved scale. Both centre the chart on half of the
 * available area and draw the background, zones, grid, axis, ticks and labels before the data.
 * Each series then passes through CH_SERIES, the rotating style cycles (ch_Lines, ch_Colours,
 * ch_Nibs and the rest), the key list ch_Kdef and CH_NEXTSERIES, and the rotations are left in the
 * fields afterwards. DialAngles maps dial values to directions, DialPoints turns directions into
 * points, and CH_PSCL measures how long a unit step looks after CH_PSP at each row of a matrix,
 * using PlusDotPower for the lengths.
 */
using System.Drawing;
using static Garvirel.SharpArrays;

namespace Garvirel
{
    public partial class SharpPlot
    {
        //  ====================
        //  C H _ P O L A R
        //  ====================
        void CH_POLAR(bool xGiven, double[,] DATA)
        {
            // An empty table returns at once and draws nothing, not even the axes.
            if (IsEmpty(DATA)) { return; }

            //Declarations
            bool markerOption, showMarkers, centrePoint, curved, isTime, isDegrees, reverseY, showValues;
            bool[] valid, axesOn, annotateOn, gridOn, spokes, areaOrLine, axisLineOn, labelsOn, ticksOn;
            int xMinor, angleScale, decor, pattern, lineStyle, marker, rowCount, seriesCount, zonePattern, lastLine, fm, fn, dropCount;
            int[] effects, lineCounts, labelIdx;
            double radius, spacing, tickLen, align, angle, offset, cx, cy, tickNib, nib, zoneStop, zoneStart;
            double toRadians, step, xScale, gap, firstStep, valueShift, valueGap;
            double[] centre, xTicks, tickAngles, minorAngles, angles, markerScales, yTickPos;
            // The centre is half of each entry of the available area, and every circle, spoke and
            // label below is placed about cx and cy.
            double[] area = getAvailableArea();
            centre = Times(0.5, area);
            cx = centre[0];
            cy = centre[1];
            //Process model
            xMinor = 0;
            // The tick and label settings are cloned because the code below rescales and replaces
            // them, and the ch_ fields must stay as they were set.
            xTicks = (double[])ch_xtick.Clone();
            double[] box, tickRadii, vals, values, scales, zeros;
            double[,] pts, path, txt, textPos, oneMark, marks;
            string[] lines, formatted, labelLines, caption;
            string[][] xLabels = (string[][])ch_xlabels.Clone();
            // yLabels starts as a copy of the X labels but is assigned again before it is read.
            string[][] yLabels = (string[][])xLabels.Clone();
            // The outer radius spans the Y scale from its first tick to its last: MinusReduce of
            // {last, first} is last minus first, times ch_Yscl. With ticks 0 to 50 and ch_Yscl 3,
            // the radius is 150.
            radius = ch_Yscl * MinusReduce(Index(ch_ytickcalc, Join(ch_ytickcalc.Length, 1)));
            tickNib = CH_TK(ch_axesnib);
            // These are radii just past the circle, in axis nibs: major tick ends at 4, minor tick
            // ends at 3 and X label anchors at 6.
            tickRadii = Plus(radius, Times(new[] { 4, 3, 6, 4 }, ch_axesnib));
            isTime = has(ch_polarstyle, 4) || has(ch_xstyle, 131072);
            isDegrees = has(ch_polarstyle, 8);
            showValues = has(ch_polarstyle, 32768);
            reverseY = has(ch_ystyle, 4096);
            // toRadians is π/180.
            toRadians = Divide(PITimes(1), 180);
            string[][] noLabels;
            Color colour, zoneColour;
            Color[] markerColours;
            KeyDefinition key;
            // Degree mode with no ticks defaults to a step of 45 degrees and 3 minor ticks. Time
            // mode multiplies x by 15 so that 24 hours make one turn, and defaults to a tick every
            // hour.
            if (isDegrees) { angleScale = 1; xScale = 1.0d; if (IsEmpty(xTicks)) { xTicks = new[] { 45.0d, 3.0d }; } }
            else if (isTime) { angleScale = 15; xScale = 1.0d; if (IsEmpty(xTicks)) { xTicks = new[] { 1.0d }; } }
            else if (xGiven)
            {
                xTicks = (double[])ch_xtickcalc.Clone();
                angleScale = 1;
                // With real x values, the X tick range is stretched to one full turn, and the x
                // column is rewritten in place as degrees from the first tick. Ticks from 0 to 12
                // give xScale 30, so x = 3 becomes 90 degrees.
                xScale = Divide(360, xTicks[xTicks.Length - 1] - xTicks[0]);
                MatrixAmendDown(DATA, null, 1, Times(Minus(Index(DATA, null, 1), xTicks[0]), xScale));
                // The last numeric label is blanked because the last tick lands at 360 degrees, on
                // top of the first.
                if (IsEmpty(xLabels)) { xLabels = CH_LABNUM(1, xTicks, 0.0d); xLabels[xLabels.Length - 1] = new string[] { "" }; }
                xTicks = Times(Minus(xTicks, xTicks[0]), xScale);
                xMinor = ch_xminorticks;
            }
            else { angleScale = 1; xScale = 1.0d; }
            // x is measured clockwise from twelve o'clock; 90 − x turns it into an angle
            // anticlockwise from three o'clock, then into radians. x = 0 gives π/2 (straight up)
            // and x = 90 gives 0 (three o'clock).
            angles = Times(Minus(90, Times(Index(DATA, null, 1), angleScale)), toRadians);
            // The angle column is dropped, leaving one column per series.
            DATA = Drop(1, DATA, 2);
            // Each value is made relative to the first Y tick so that it works as a radius.
            // Multiplying the shift by the not-missing mask leaves missing values unchanged, so
            // they still match ch_missingvalue later.
            DATA = Minus(DATA, Times(ch_ytickcalc[0], Not(MemberOf(DATA, ch_missingvalue))));
            rowCount = Rows(DATA);
            seriesCount = First(Drop(1, Shape(DATA)));
            // Marker scales are cycled or cut to one per row.
            markerScales = Reshape(rowCount, ch_markerscales);
            // These flag pairs hold [X, Y]. Index 0 is the angular axis (the circle) and index 1
            // the radial axis (the line straight up from the centre). Polar style 2048 turns both
            // axes off at once.
            axesOn = Not(Or(has(ch_polarstyle, 2048), Join(has(ch_xstyle, 2097152), has(ch_ystyle, 65536))));
            axisLineOn = Not(Join(has(ch_xstyle, 1048576), has(ch_ystyle, 32768)));
            labelsOn = Not(Join(has(ch_xstyle, 67108864), has(ch_ystyle, 8388608)));
            ticksOn = Not(Join(has(ch_xtickstyle, 8), has(ch_ytickstyle, 8)));
            annotateOn = Not(Join(has(ch_xstyle, 33554432), has(ch_ystyle, 4194304)));
            gridOn = Join(has(ch_xstyle, 2), has(ch_ystyle, 2));
            // Polar style 4096 turns on both grids.
            gridOn = Or(gridOn, has(ch_polarstyle, 4096));
            // spokes[0] draws spokes with arrowheads and spokes[1] plain spokes; either one joins
            // the centre to each data point.
            spokes = Join(has(ch_polarstyle, 131072), has(ch_polarstyle, 512));
            // areaOrLine[0] fills each series as an area. areaOrLine[1] draws it as a line and is
            // on unless polar style 64 is set.
            areaOrLine = Join(has(ch_polarstyle, 1024), (!has(ch_polarstyle, 64)));
            curved = has(ch_polarstyle, 128);
            //Plot Plotting area of plot
            if (0 < ch_plotbkgdpattern)
            {
                colour = ch_plotbkgdcolour;
                pattern = ch_plotbkgdpattern;
                PSB.note("Background circle");
                // The background disc is a full 0 to 360 degree wedge, filled and edged in the
                // same colour.
                PSB.wedge(cx, cy, radius, 0.0d, 360.0d, colour, pattern, ch_plotbkgdnib, false, colour);
                PSB.setbackground(pattern, colour);
            }
            //Plot X-ticks
            if (!IsEmpty(xTicks))
            {
                // More than two X tick entries are taken as tick positions; one or two are taken
                // as a step and a minor tick count.
                if (2 < xTicks.Length)
                {
                    xTicks = Times(angleScale, xTicks);
                    tickAngles = Times(Minus(90, xTicks), toRadians);
                }
                else
                {
                    step = angleScale * First(xTicks);
                    xMinor = Floor(First(Drop(1, xTicks)));
                    // The step form puts ticks at step, 2 × step and so on, up to the last
                    // multiple within 360. A step of 45 gives 8 ticks, from 45 to 360, and the
                    // last one lies at twelve o'clock.
                    xTicks = Times(step, Range(Floor(Divide(360, step))));
                    tickAngles = Times(Minus(90, xTicks), toRadians);
                }
            }
            else { xTicks = tickAngles = (double[])angles.Clone(); xMinor = 0; }
            // Time labels come from cal_time, which is given each tick as a fraction of a turn
            // (tick / 360).
            if (isTime && IsEmpty(xLabels)) { xLabels = EncloseEach(cal_time(ch_xtimeformat, Divide(xTicks, 360))); }
            if (isDegrees && IsEmpty(xLabels)) { xLabels = CH_LABNUM(1, xTicks, 0.0d); }
            //Plot Special zones
            if (!IsEmpty(ch_xzones))
            {
                foreach (Zone zone in ch_xzones)
                {
                    // Zone ends go through the same mapping as x values, but stay in degrees for
                    // wedge. The wedge runs from the stop angle to the start angle because larger
                    // values lie further clockwise, at smaller angles.
                    zoneStart = 90.0d - (angleScale * (xScale * zone.StartValue));
                    zoneStop = 90.0d - (angleScale * (xScale * zone.StopValue));
                    zoneColour = zone.RegionColor;
                    nib = 0.0d;
                    zonePattern = DefineTile(zone.RegionPattern);
                    PSB.note("X Zone(s)");
                    PSB.wedge(cx, cy, radius, zoneStop, zoneStart, zoneColour, zonePattern, nib, false, zoneColour);
                }
            }
            if (gridOn[0])
            {
                // Each row of pts is one segment {x1, y1, x2, y2}: the outer end on the circle at
                // a tick angle, joined to an inner end.
                pts = Plus(centre, Times(radius, Transpose(CosSin(tickAngles))), 2);
                // With polar style 8192 the spokes start at the first Y ring, one Y tick step from
                // the centre, so the middle stays clear of grid lines.
                if (has(ch_polarstyle, 8192) && 1 < ch_ytickcalc.Length)
                {
                    firstStep = ch_ytickcalc[1] - ch_ytickcalc[0];
                    pts = Join(pts, Plus(centre, Times(firstStep, Times(ch_Yscl, Transpose(CosSin(tickAngles)))), 2));
                }
                else
                {
                    pts = Join(pts, Reshape(Shape(pts), centre));
                }
                PSB.note("radial X-grid");
                PSB.pT(pts, ch_gridcolour, ch_gridline, ch_gridnib, false);
            }
            if (gridOn[1])
            {
                // There is a ring at each Y tick radius except the first, whose radius is zero.
                vals = Times(ch_Yscl, Drop(1, Minus(ch_ytickcalc, ch_ytickcalc[0])));
                // The last ring is left out when the X axis is drawn with its line, because the
                // axis circle lies at the same radius.
                if (!has(ch_xstyle, 2097152) && !has(ch_xstyle, 1048576)) { vals = Drop(-1, vals); }
                PSB.note("annular Y-grid");
                foreach (double ring in vals)
                {
                    PSB.circle(cx, cy, ring, ch_gridcolour, ch_gridline, ch_gridnib);
                }
            }
            if (axesOn[0])
            {
                // Ticks need the axis line, annotation and ticks all to be on.
                if (axisLineOn[0] && annotateOn[0] && ticksOn[0])
                {
                    pts = Plus(centre, Times(radius, Transpose(CosSin(tickAngles))), 2);
                    pts = Join(pts, Plus(centre, Times(tickRadii[0], Transpose(CosSin(tickAngles))), 2));
                    PSB.note("Major ticks (X-axis)");
                    PSB.pT(pts, ch_axescolour, ch_axesline, tickNib, false);
                    // Minor ticks come from CH_MTIC between the major tick angles and reach 3 nibs
                    // past the circle.
                    if (0 < xMinor)
                    {
                        minorAngles = CH_MTIC(xMinor, tickAngles);
                        pts = Plus(centre, Times(radius, Transpose(CosSin(minorAngles))), 2);
                        pts = Join(pts, Plus(centre, Times(tickRadii[1], Transpose(CosSin(minorAngles))), 2));
                        PSB.note("Minor X-ticks");
                        PSB.pT(pts, ch_axescolour, ch_axesline, tickNib, false);
                    }
                }
                //Polar X-labels
                if (annotateOn[0] && labelsOn[0] && !IsEmpty(xLabels))
                {
                    PSB.note("for X-labels");
                    PSB.settext(ch_xlabelfontcolour, ch_xlabelfontsize, ch_xlabelfontid);
                    CH_EFFECTS(PSB, "XLabels");
                    if (has(ch_xstyle, 4194304))
                    {
                        // With X style 4194304 the labels move to the midpoints between
                        // neighbouring ticks, which leaves one fewer label position.
                        xTicks = Plus(Drop(-1, xTicks), Times(0.5, MinusPaired(-2, xTicks)));
                        tickAngles = Times(Minus(90, xTicks), Divide(PITimes(1), 180));
                    }
                    pts = Plus(centre, Times(tickRadii[2], Transpose(CosSin(tickAngles))), 2);
                    // Labels are cycled or cut to one per position.
                    xLabels = Reshape(Rows(pts), xLabels);
                    spacing = CH_LINESPACING(ch_labellinespacing, ch_xlabelfontsize);
                    decor = ch_xlabelfontdecor;
                    // labelIdx holds the 1-based positions picked by ch_labelmask (cycled to the
                    // label count), or every position when there is no mask.
                    if (!IsEmpty(ch_labelmask)) { labelIdx = Where(Reshape(xLabels.Length, ch_labelmask), xLabels.Length); }
                    else { labelIdx = Range(xLabels.Length); }
                    foreach (int i in labelIdx)
                    {
                        lines = xfmt(ch_xlabelformat, xLabels[i - 1], ch_xlabelfontid, ch_xlabelfontsize, 0.0d);
                        lastLine = -1 + lines.Length;
                        // A label that formats to no lines is skipped.
                        if (0 <= lastLine)
                        {
                            // angle is now measured clockwise from twelve o'clock, in radians, and
                            // it picks the alignment. Top labels are centred, right-hand labels
                            // start at their point and left-hand ones end there. Lower labels are
                            // dropped further below the point: 0.25, 0.7 or 0.8 font sizes.
                            angle = PITimes(0.5) - tickAngles[i - 1];
                            // Exact equality with 0 or 2π only catches a label that lies precisely
                            // at twelve o'clock.
                            if (MemberOf(angle, PITimes(new[] { 0, 2 })))
                            {
                                align = 0.5;
                                offset = 0.0d;
                            }
                            else if (angle <= PITimes(0.5))
                            {
                                align = 0.0d;
                                offset = -(0.25 * ch_xlabelfontsize);
                            }
                            else if (angle < PITimes(1))
                            {
                                align = 0.0d;
                                offset = -(0.7 * ch_xlabelfontsize);
                            }
                            else if (angle == PITimes(1))
                            {
                                align = 0.5;
                                offset = -(0.8 * ch_xlabelfontsize);
                            }
                            else if (angle < PITimes(1.5))
                            {
                                align = 1.0d;
                                offset = -(0.7 * ch_xlabelfontsize);
                            }
                            else
                            {
                                align = 1.0d;
                                offset = -(0.25 * ch_xlabelfontsize);
                            }
                            // Multi-line labels are lifted by part of their height: 0.5 × spacing
                            // × lastLine × (1 + cos angle). That is the whole block at the top,
                            // half at the sides and none at the bottom, so the block grows away
                            // from the circle. A three-line label at the top is lifted by 2 ×
                            // spacing.
                            vals = Plus(Index(pts, i, null), Join(0, offset + (0.5 * (spacing * (lastLine * (1.0d + Cos(angle)))))));
                            // The lines then run downward from that top line, one spacing apart;
                            // Laminate builds the {x, y} rows.
                            txt = Laminate(1.5, vals[0], Minus(vals[1], Times(spacing, Join(0, Range(lastLine)))));
                            PSB.ptxt(lines, txt, align, decor, ch_xlabelfontsize);
                        }
                    }
                }
                //Polar X-axis
                if (axisLineOn[0])
                {
                    PSB.note("X-axis");
                    // The X axis is the full circle at the outer radius.
                    PSB.circle(cx, cy, radius, ch_axescolour, ch_axesline, ch_axesnib);
                }
            }
            //Plot X-datum lines
            if (!IsEmpty(ch_xdatum))
            {
                // Datum x values become angles the same way the data do, and each one is drawn as
                // a segment from the circle to the centre.
                vals = Times(Minus(90, Times(angleScale, ch_xdatum)), toRadians);
                pts = Plus(centre, Times(radius, Transpose(CosSin(vals))), 2);
                pts = Join(Index(pts, null, new[] { 1, 2 }), Reshape(Shape(Index(pts, null, new[] { 1, 2 })), centre));
                if (axesOn[1])
                {
                    // When the Y axis is on, a datum at twelve o'clock (π/2, or −3π/2 a turn
                    // later) is dropped, because it would lie along the Y axis line.
                    pts = CompressFirst(Not(MemberOf(vals, PITimes(new[] { 0.5, -1.5 }))), pts);
                }
                PSB.note("X-datum lines");
                PSB.pT(pts, ch_datumcolour, ch_datumline, ch_datumnib, false);
            }
            //Plot Y-datum lines
            if (!IsEmpty(ch_ydatum))
            {
                // Y datum rings use the same radius mapping as the Y ticks.
                vals = Times(ch_Yscl, Minus(ch_ydatum, ch_ytickcalc[0]));
                foreach (double ring in vals)
                {
                    PSB.note("Y-datum lines");
                    PSB.circle(cx, cy, ring, ch_datumcolour, ch_datumline, ch_datumnib);
                }
            }
            //Plot Y-ticks
            tickLen = ch_axesnib * (1.8 + Promote(0 < ch_yminorticks));
            yTickPos = Plus(cy, Times(ch_Yscl, Minus(ch_ytickcalc, ch_ytickcalc[0])));
            // Each row is built as {0, y, 0, y} and becomes {cx − tickLen, y, cx + tickLen, y}: a
            // short horizontal tick across the vertical Y axis at each tick radius above the
            // centre.
            pts = Join(0, Join(yTickPos, Laminate(1.5, 0.0d, yTickPos)));
            MatrixAmendDown(pts, null, 1, -tickLen);
            MatrixAmendDown(pts, null, 3, tickLen);
            MatrixAmendDown(pts, null, new[] { 1, 3 }, Plus(Index(pts, null, new[] { 1, 3 }), cx));
            dropCount = -1;
            // Reversed Y turns the rows round so that the first tick value sits at the outer edge,
            // matching the reversed data below.
            if (reverseY) { pts = ReverseFirst(pts); dropCount = 1; }
            // With X labels present, the outermost tick (the one on the axis circle) is dropped.
            // Drop(-1) takes the last row, or the first row after a reversal. dropCount is reused
            // so the Y labels lose the matching entry; without X labels nothing is dropped.
            if (!IsEmpty(xLabels)) { pts = Drop(dropCount, pts, 1); }
            else { dropCount = 0; }
            //Polar Y-axis
            if (axesOn[1])
            {
                //Plot Y-caption
                if (!IsEmpty(ch_ycaption))
                {
                    caption = Ravel(xfmtsplit(ch_ycaptionformat, ch_ycaption, ch_ycaptionfontid, ch_ycaptionfontsize, 0.0d));
                    // The caption sits 8 tick nibs plus 0.3 caption font sizes above the circle.
                    // It moves up a further 1.5 X label sizes to clear the X labels, unless they
                    // sit between ticks.
                    gap = 8.0d * tickNib + (0.3 * ch_ycaptionfontsize);
                    if (!has(ch_xstyle, 4194304) && 0 < xLabels.Length)
                    {
                        gap += ch_xlabelfontsize * 1.5;
                    }
                    PSB.note("Y-caption above chart");
                    PSB.settext(ch_ycaptionfontcolour, ch_ycaptionfontsize, ch_ycaptionfontid);
                    CH_EFFECTS(PSB, "YCaption");
                    spacing = CH_LINESPACING(ch_captionlinespacing, ch_ycaptionfontsize);
                    // Caption lines stack upward, offset by n−1 down to 0 spacings, so the first
                    // line is the highest.
                    textPos = Plus(centre, Laminate(1.5, 0.0d, Plus(radius + gap, Times(spacing, Reverse(Join(0, Range(-1 + caption.Length)))))), 2);
                    decor = ch_ycaptionfontdecor;
                    PSB.ptxt(caption, textPos, 0.5, decor, ch_ycaptionfontsize);
                }
                PSB.note("Y-axis labels");
                PSB.settext(ch_ylabelfontcolour, ch_ylabelfontsize, ch_ylabelfontid);
                CH_EFFECTS(PSB, "YLabels");
                if (axisLineOn[1] && annotateOn[1] && ticksOn[1])
                {
                    PSB.pT(pts, ch_axescolour, ch_axesline, tickNib, true);
                    if (0 < ch_yminorticks)
                    {
                        // Minor Y ticks use CH_MTIC over the Y ticks and the same radius mapping,
                        // and reach 0.6 × tickLen each side.
                        vals = Plus(cy, Times(ch_Yscl, Minus(CH_MTIC(ch_yminorticks, ch_ytickcalc), ch_ytickcalc[0])));
                        txt = Join(cx - (0.6 * tickLen), Join(vals, Laminate(1.5, cx + (0.6 * tickLen), vals)));
                        PSB.note("Minor ticks (Y-axis)");
                        PSB.pT(txt, ch_axescolour, ch_axesline, tickNib, true);
                    }
                }
                if (annotateOn[1] && labelsOn[1])
                {
                    //Y-tick values
                    if (IsEmpty(ch_ylabels))
                    {
                        // The default Y labels are the tick values times ch_yfactor.
                        yLabels = _numtovsv("", Times(ch_yfactor, ch_ytickcalc));
                    }
                    else
                    {
                        yLabels = (string[][])ch_ylabels.Clone();
                    }
                    // The labels lose the same end as the ticks and are then cycled or cut to the
                    // tick count.
                    yLabels = Reshape(Rows(pts), Drop(dropCount, yLabels));
                    lineCounts = Reshape(0, 2);
                    labelLines = Reshape(0, new[] { "" });
                    // Every label is formatted into lines. lineCounts keeps how many lines each
                    // label produced, so each tick position can be repeated once per line.
                    for (int j = 1; j <= yLabels.Length; j++)
                    {
                        formatted = xfmt(ch_ylabelformat, yLabels[j - 1], ch_ylabelfontid, ch_ylabelfontsize, 0.0d);
                        lineCounts = Join(lineCounts, formatted.Length);
                        labelLines = Join(labelLines, formatted);
                    }
                    spacing = CH_LINESPACING(ch_labellinespacing, ch_ylabelfontsize);
                    // Labels are centred on the axis when there is no axis line. Otherwise they
                    // sit left of the ticks, or right of them with Y style 8192. Each is lowered
                    // from its tick by a quarter of the font size, rounded up.
                    if (Not(axisLineOn[1]))
                    {
                        textPos = Laminate(1.5, cx, Plus(-Ceiling(ch_ylabelfontsize * 0.25), Index(pts, null, 2)));
                        align = 0.5;
                    }
                    else if (has(ch_ystyle, 8192))
                    {
                        textPos = Laminate(1.5, cx + (tickLen + (ch_ylabelfontsize * 0.2)), Plus(-Ceiling(ch_ylabelfontsize * 0.25), Index(pts, null, 2)));
                        align = 0.0d;
                    }
                    else
                    {
                        textPos = Laminate(1.5, cx - (tickLen + (ch_ylabelfontsize * 0.2)), Plus(-Ceiling(ch_ylabelfontsize * 0.25), Index(pts, null, 2)));
                        align = 1.0d;
                    }
                    vals = Reshape(0, 0.5);
                    foreach (int count in lineCounts)
                    {
                        // For each label, the line offsets centre the block on its tick: −spacing
                        // × (k − 0.5 − count/2) for k = 1 to count. One line gives 0; two lines
                        // give +0.5 and −0.5 spacing.
                        vals = Join(vals, Times(-spacing, Plus(-0.5, Minus(Range(count), 0.5 * count))));
                    }
                    // Each tick position is repeated once per line of its label, so the positions
                    // and labelLines line up row for row.
                    textPos = CompressFirst(lineCounts, textPos);
                    MatrixAmendDown(textPos, null, 2, Plus(Index(textPos, null, 2), vals));
                    // Label style 2 adds 1 to the font decoration.
                    decor = Promote(has(ch_labelstyle, 2)) + ch_ylabelfontdecor;
                    PSB.ptxt(labelLines, textPos, align, decor, ch_ylabelfontsize);
                }
                if (axisLineOn[1])
                {
                    // The Y axis line runs from the centre straight up to the circle.
                    pts = Reshape(new[] { 1, 4 }, Join(centre, Plus(centre, Join(0, radius))));
                    PSB.pT(pts, ch_axescolour, ch_axesline, ch_axesnib, true);
                }
            }
            //Plot polar data
            //Plot polar data series
            markerOption = has(ch_polarstyle, 65536);
            centrePoint = has(ch_polarstyle, 262144);
            showMarkers = has(ch_polarstyle, 256);
            if (reverseY)
            {
                // With reversed Y, each non-missing value becomes (last tick − first tick) −
                // value. The first tick then lies on the circle and the last at the centre, and
                // missing values still match ch_missingvalue.
                double topValue = First(Reverse(ch_ytickcalc)) - ch_ytickcalc[0];
                bool[,] missing = MemberOf(DATA, ch_missingvalue);
                for (int r = 0; r < DATA.GetLength(0); r++)
                {
                    for (int c = 0; c < DATA.GetLength(1); c++)
                    {
                        if (!missing[r, c]) { DATA[r, c] = topValue - DATA[r, c]; }
                    }
                }
            }
            // Each column is one series. Its styles are taken from the front of each cycle, and
            // the cycles are rotated at the end of the pass.
            for (int series = 1; series <= seriesCount; series++)
            {
                lineStyle = ch_Lines[0];
                colour = ch_Colours[0];
                nib = ch_Nibs[0];
                marker = ch_Markers[0];
                pattern = ch_Patterns[0];
                // This is the default key; whichever drawing below runs last replaces it.
                key = new KeyDefinition(0, colour, 0);
                // fm is 1 for a line series without area fill, and fn is 1 when markers are shown;
                // both are passed to CH_SERIES.
                fm = Promote(!has(ch_polarstyle, 64) && Not(has(ch_polarstyle, 1024)));
                fn = Promote(has(ch_polarstyle, 256));
                CH_SERIES(PSB, 1, fm, fn, Rows(DATA));
                if (IsEmpty(ch_Effects)) { effects = new int[] { }; }
                else { effects = Take(1, ch_Effects); }
                valid = Not(MemberOf(Index(DATA, null, series), ch_missingvalue));
                // Only rows with a value in this series are plotted. Each value is multiplied by
                // {cos, sin} of its row's angle, then scaled by ch_Yscl and moved to the centre.
                pts = CompressFirst(valid, Times(Index(DATA, null, series), Transpose(CosSin(angles)), 1));
                pts = Plus(centre, Times(pts, ch_Yscl), 2);
                // Marker scales are filtered with the same mask, so each kept point keeps its own
                // size.
                scales = Compress(valid, markerScales);
                //Draw as line
                if (areaOrLine[0] || areaOrLine[1])
                {
                    //Plot in reverse direction if going for gradient effect
                    if (!xGiven)
                    {
                        // Without x values, the path goes back to its first point to close the
                        // loop; with x values it stays open.
                        path = ReverseFirst(JoinFirst(pts, Index(pts, 1, null)));
                    }
                    else
                    {
                        path = ReverseFirst(pts);
                    }
                    PSB.newpath();
                    if (curved)
                    {
                        PSB.setpencolour(colour);
                        PSB.setlinestyle(lineStyle);
                        PSB.setcrisp(false);
                        PSB.setlinewidth(nib);
                        CH_CURVES(PSB, ch_flex(), path, false);
                    }
                    else
                    {
                        PSB.pL(path, colour, lineStyle, nib, effects, false);
                    }
                    if (areaOrLine[0])
                    {
                        // The gradient box is the circle's bounding square, {cx − r, cy − r, cx +
                        // r, cy + r}.
                        box = Join(Minus(centre, radius), Plus(centre, radius));
                        PSB.understone(ch_Name, "Gradient", 103, box);
                        PSB.setpattern(pattern);
                        PSB.setcolour(colour);
                        PSB.setlinestyle(0);
                        PSB.setcrisp(false);
                        PSB.closepath();
                        PSB.setsquare(false);
                        PSB.shade();
                        key = new KeyDefinition(2, colour, pattern);
                    }
                    else
                    {
                        PSB.setsquare(false);
                        PSB.stroke();
                        key = new KeyDefinition(1, colour, 0, lineStyle, nib, 0, false, effects);
                    }
                }
                //Draw line segments
                if (spokes[0] || spokes[1])
                {
                    // Each spoke is a segment row from the centre to one point.
                    path = Join(Reshape(Shape(pts), centre), pts);
                    PSB.pT(path, colour, lineStyle, nib, false);
                    if (spokes[0])
                    {
                        // With spokes[0], Arrowhead builds a head for each spoke, and pTile fills
                        // them with the arrow pattern in the series colour.
                        path = Arrowhead(false, true, ch_arrowsize, ch_arrowangle, path);
                        PSB.setpattern(ch_arrowpattern);
                        PSB.setcolour(colour);
                        PSB.setlinestyle(0);
                        PSB.pTile(path);
                    }
                    key = new KeyDefinition(1, colour, 0, lineStyle, nib, 0, false, new int[] { });
                }
                //Markers as POINTS
                if (showMarkers)
                {
                    // Marker rows are {scale, x, y}.
                    marks = Join(scales, pts);
                    if (!IsEmpty(ch_mkrclr))
                    {
                        // Marker colours are cycled over the points, and each marker is drawn on
                        // its own in its colour.
                        markerColours = (Color[])Reshape(Rows(marks), (System.Array)ch_mkrclr);
                        for (int k = 1; k <= markerColours.Length; k++)
                        {
                            oneMark = Index(marks, Ravel(k), null);
                            PSB.pM(oneMark, markerColours[k - 1], marker, markerOption, nib, effects, false);
                        }
                    }
                    else
                    {
                        PSB.pM(marks, colour, marker, markerOption, nib, effects, false);
                    }
                    // A series shown only as markers is keyed with line style 0.
                    if (Not(areaOrLine[1] || (spokes[0] || spokes[1])))
                    {
                        lineStyle = 0;
                    }
                    key = new KeyDefinition(1, colour, 0, lineStyle, nib, marker, markerOption, effects);
                }
                values = Index(DATA, null, series);
                valueShift = 0.0d;
                valueGap = 0.0d;
                // CH_VTPOS can move pts and sets the shift and gap used to place the value labels;
                // no text labels and zero offsets are passed alongside them.
                CH_VTPOS(ref pts, ref valueShift, ref valueGap, marker, scales, angles);
                noLabels = Reshape(0, new string[][] { Reshape(0, new[] { "" }) });
                zeros = Reshape(values.Length, 0.0d);
                PSB.Chain(CH_VALUES(values, noLabels, pts, valueShift, valid, zeros, valueGap, zeros, false, colour, showValues));
                // Rotating the cycles gives the next series the next line, effect, nib, colour,
                // marker and pattern.
                ch_Lines = Rotate(1, ch_Lines);
                ch_Effects = Rotate(1, ch_Effects);
                ch_Nibs = Rotate(1, ch_Nibs);
                ch_Colours = (Color[])Rotate(1, (System.Array)ch_Colours);
                ch_Markers = Rotate(1, ch_Markers);
                ch_Patterns = Rotate(1, ch_Patterns);
                if (ch_serieskey)
                {
                    // The key entry is only collected when ch_serieskey is set.
                    ch_Kdef = inlineJoin(ch_Kdef, key);
                }
                CH_NEXTSERIES(PSB);
            }
            //Plot a centre point
            if (centrePoint)
            {
                PSB.note("Centre point");
                // The centre point is marker 9 at scale 3, in the axis colour; its row is {scale,
                // x, y}.
                pts = Reshape(new[] { 1, 3 }, Join(3, centre));
                PSB.pM(pts, ch_axescolour, 9, false, 1.5, new int[] { }, false);
            }
        }
        //  ====================
        //  C H _ D I A L
        //  ====================
        /// <summary>
        /// Draws a dial chart into PSB: the I axis as an arc of a circle in the middle of the
        /// available area, with its zones, grid lines, ticks and labels, and a needle from the
        /// centre for each of values (DialAngles gives the directions). The scale is the one
        /// CH_AUTO(4) set in ch_itickcalc. Zones are bands along the inside of the arc, or
        /// wedges from the centre with the WedgeZones dial style. ArrowLines puts an arrowhead
        /// on each needle. Each needle is a series of its own, with the next colour, line style
        /// and nib of the cycles, a hotspot and a key entry; a missing value draws no needle but
        /// keeps its series. The IAxisStyle GridLines draws a spoke to each tick, PlainAxis leaves
        /// out the ticks and labels, NoLabels the labels; the ITickStyle NoTicks leaves out the
        /// ticks, InsideTicks turns them inward and CrossingTicks draws them across the arc.
        /// Empty values draw nothing.
        /// </summary>
        void CH_DIAL(double[] values)
        {
            if (IsEmpty(values)) { return; }
            //Declarations
            bool wedgeZones, arrows, gridOn, ticksOn, labelsOn;
            int lastLine, zonePattern, lineStyle, count;
            int[] effects;
            double radius, tickLen, tickIn, tickOut, gap, spacing, labelRoom, band, needleLen, lo, hi, cx, cy, align, angle, nib;
            double[] area, centre, ticks, tickAngles, ends, degs, vals;
            double[,] pts, path, txt, needle;
            string pre, post;
            string[][] labels;
            bool[] valid;
            Color colour;
            KeyDefinition key;
            area = getAvailableArea();
            centre = Times(0.5, area);
            cx = centre[0];
            cy = centre[1];
            // Dial style 1 draws zones as wedges and style 4 puts arrowheads on the needles; style
            // 2 is read inside DialAngles.
            wedgeZones = has(ch_dialstyle, 1);
            arrows = has(ch_dialstyle, 4);
            gridOn = has(ch_istyle, 2);
            ticksOn = !has(ch_istyle, 8) && !has(ch_itickstyle, 4);
            labelsOn = !has(ch_istyle, 8) && !has(ch_istyle, 16);
            ticks = (double[])ch_itickcalc.Clone();
            // lo and hi are the first and last ticks, the same ends that DialAngles uses.
            lo = First(ticks);
            hi = First(Reverse(ticks));
            tickAngles = DialAngles(ticks);
            // A scale round the whole circle ends where it starts, so its last tick would stand on
            // its first.
            if (1 < ticks.Length && 359.999 < Magnitude(First(tickAngles) - First(Reverse(tickAngles))))
            {
                ticks = Drop(-1, ticks);
                tickAngles = Drop(-1, tickAngles);
            }
            // Ticks are 4 axis nibs long and stand outside the arc, inside it or across it.
            tickLen = 4 * ch_axesnib;
            tickOut = ticksOn && !has(ch_itickstyle, 2) ? tickLen : 0.0d;
            // Tick style 2 makes tickOut 0 and tickIn tickLen. Style 1 keeps the outer part and
            // adds an inner one. With an axis nib of 1, a crossing tick runs from radius − 4 to
            // radius + 4.
            tickIn = ticksOn && (has(ch_itickstyle, 1) || has(ch_itickstyle, 2)) ? tickLen : 0.0d;
            //Labels: those set by SetILabels in tick order, else the tick values. A label format
            //made of X, x and ';' lays the text out (xfmt); any other is a number format.
            if (AndReduce(MemberOf(ch_iformat, "Xx;"))) { pre = ""; post = ch_iformat; }
            else { pre = ch_iformat; post = ""; }
            if (!labelsOn) { labels = new string[0][]; }
            else if (IsEmpty(ch_ilabels)) { labels = _numtovsv(pre, ticks); }
            else { labels = EncloseEach(Reshape(ticks.Length, ch_ilabels)); }
            for (int i = 1; i <= labels.Length; i++)
            {
                // Each label is split into lines with the layout format post, which is empty for a
                // number format.
                labels[i - 1] = xfmtsplit(post, labels[i - 1], ch_ilabelfontid, ch_ilabelfontsize, 0.0d);
            }
            // The labels stand outside the ticks; the dial leaves room round itself for the widest
            // or deepest label.
            spacing = CH_LINESPACING(ch_labellinespacing, ch_ilabelfontsize);
            gap = 0.4 * ch_ilabelfontsize;
            labelRoom = 0.0d;
            foreach (string[] label in labels)
            {
                // labelRoom is the larger of the tallest label block (lines × spacing) and the
                // widest line as PSB.Measure reports it.
                labelRoom = Max(labelRoom, spacing * label.Length);
                foreach (string line in label)
                {
                    labelRoom = Max(labelRoom, PSB.Measure(line, ch_ilabelfontid, ch_ilabelfontsize));
                }
            }
            // The gap is only added when some label takes room.
            if (0 < labelRoom) { labelRoom += gap; }
            // The radius keeps the nib, the outer tick part and the label room inside half the
            // shorter side, but never goes below a tenth of it. With sides 400 by 300, nib 1,
            // tickOut 4 and labelRoom 30, the radius is 150 − 35 = 115. A labelRoom of 140 would
            // give the floor of 30.
            radius = Max(0.1 * MinReduce(area), 0.5 * MinReduce(area) - (ch_axesnib + tickOut + labelRoom));
            //Plot the dial face
            if (0 < ch_plotbkgdpattern)
            {
                PSB.note("Dial face");
                PSB.wedge(cx, cy, radius, 0.0d, 360.0d, ch_plotbkgdcolour, ch_plotbkgdpattern, ch_plotbkgdnib, false, ch_plotbkgdcolour);
                PSB.setbackground(ch_plotbkgdpattern, ch_plotbkgdcolour);
            }
            //Plot I zones
            band = 0.1 * radius;
            foreach (Zone zone in ch_izones)
            {
                // A zone is cut to the scale; one that lies off the scale draws nothing.
                ends = Join(Max(lo, Min(zone.StartValue, zone.StopValue)), Min(hi, Max(zone.StartValue, zone.StopValue)));
                // The ends are sorted before clipping, so the order of start and stop does not
                // matter; a zone of zero width on the scale is skipped as well.
                if (ends[1] <= ends[0]) { continue; }
                ends = DialAngles(ends);
                zonePattern = DefineTile(zone.RegionPattern);
                PSB.note("I zone");
                if (wedgeZones)
                {
                    // MinReduce and MaxReduce order the angles, whichever way the scale runs.
                    PSB.wedge(cx, cy, radius, MinReduce(ends), MaxReduce(ends), zone.RegionColor, zonePattern, 0.0d, false, zone.RegionColor);
                }
                else
                {
                    // The band is a polygon: along the arc one way and back along the inner edge,
                    // with a point every 2 degrees or less.
                    count = 1 + Ceiling(0.5 * Magnitude(ends[1] - ends[0]));
                    // A 90-degree zone gives count 46: 47 points along each edge, about 1.96
                    // degrees apart.
                    degs = Plus(ends[0], Times((ends[1] - ends[0]) / count, Join(0, Range(count))));
                    path = JoinFirst(DialPoints(centre, radius, degs), ReverseFirst(DialPoints(centre, radius - band, degs)));
                    PSB.newpath();
                    // pL lays the outline with line style 0 and nib 0, and shade fills it with the
                    // zone's tile and colour.
                    PSB.pL(path, zone.RegionColor, 0, 0.0d, new int[] { }, false);
                    PSB.setpattern(zonePattern);
                    PSB.setcolour(zone.RegionColor);
                    PSB.closepath();
                    PSB.shade();
                }
            }
            //Plot I grid
            if (gridOn)
            {
                pts = DialPoints(centre, radius, tickAngles);
                // Each grid spoke runs from the centre to the arc at a tick.
                pts = Join(Reshape(Shape(pts), centre), pts);
                PSB.note("I grid");
                PSB.pT(pts, ch_gridcolour, ch_gridline, ch_gridnib, false);
            }
            //Plot I axis
            ends = DialAngles(Join(lo, hi));
            PSB.note("I axis");
            // The axis is an unfilled wedge (pattern 0) between the scale's end angles, outlined
            // with the axis nib.
            PSB.wedge(cx, cy, radius, MinReduce(ends), MaxReduce(ends), ch_axescolour, 0, ch_axesnib, false, ch_axescolour);
            if (ticksOn)
            {
                // Each tick row joins the inner end (radius − tickIn) to the outer end (radius +
                // tickOut).
                pts = Join(DialPoints(centre, radius - tickIn, tickAngles), DialPoints(centre, radius + tickOut, tickAngles));
                PSB.note("I ticks");
                PSB.pT(pts, ch_axescolour, ch_axesline, CH_TK(ch_axesnib), false);
            }
            if (0 < labels.Length)
            {
                PSB.note("for I-axis labels");
                PSB.settext(ch_ilabelfontcolour, ch_ilabelfontsize, ch_ilabelfontid);
                // Label anchors sit one gap beyond the outer end of the ticks.
                pts = DialPoints(centre, radius + tickOut + gap, tickAngles);
                for (int i = 1; i <= labels.Length; i++)
                {
                    lastLine = -1 + labels[i - 1].Length;
                    // A label with no lines is skipped.
                    if (lastLine < 0) { continue; }
                    angle = Times(tickAngles[i - 1], Divide(PITimes(1), 180));
                    // Labels on the right start at their point and those on the left end there;
                    // those at the top and bottom are centred on it. A label stands above its
                    // point at the top, below it at the bottom and level with it at the sides.
                    align = 0.5 * (1 - Cos(angle));
                    // A three-line label at the top (sin = 1) is lifted by 2 × spacing, so its
                    // last line sits on the point. At the bottom (sin = −1) the label drops 0.7
                    // font sizes and hangs below. At the sides, a one-line label drops 0.35 font
                    // sizes.
                    vals = Plus(Index(pts, i, null), Join(0, (0.35 * ch_ilabelfontsize * (Sin(angle) - 1)) + (0.5 * (spacing * (lastLine * (1 + Sin(angle)))))));
                    txt = Laminate(1.5, vals[0], Minus(vals[1], Times(spacing, Join(0, Range(lastLine)))));
                    PSB.ptxt(labels[i - 1], txt, align, ch_ilabelfontdecor, ch_ilabelfontsize);
                }
            }
            //Plot the needles
            needleLen = radius - tickLen;
            valid = Not(MemberOf(values, ch_missingvalue));
            for (int series = 1; series <= values.Length; series++)
            {
                lineStyle = ch_Lines[0];
                colour = ch_Colours[0];
                nib = ch_Nibs[0];
                if (IsEmpty(ch_Effects)) { effects = new int[] { }; }
                else { effects = Take(1, ch_Effects); }
                // CH_SERIES runs for every value, even a missing one, so series numbering stays in
                // step with values.
                CH_SERIES(PSB, 1, 1, 0, 1);
                if (valid[series - 1])
                {
                    // needle is one row {cx, cy, x, y} from the centre towards the value's
                    // direction. pL gets it reshaped to two points, and Arrowhead gets the segment
                    // row.
                    needle = Join(Reshape(new[] { 1, 2 }, centre), DialPoints(centre, needleLen, DialAngles(Ravel(values[series - 1]))));
                    PSB.newpath();
                    PSB.pL(Reshape(new[] { 2, 2 }, Ravel(needle)), colour, lineStyle, nib, effects, false);
                    PSB.setsquare(false);
                    PSB.stroke();
                    if (arrows)
                    {
                        PSB.setpattern(ch_arrowpattern);
                        PSB.setcolour(colour);
                        PSB.setlinestyle(0);
                        PSB.pTile(Arrowhead(false, true, ch_arrowsize, ch_arrowangle, needle));
                    }
                }
                // Every value gets a key entry, whether or not a needle was drawn.
                key = new KeyDefinition(1, colour, 0, lineStyle, nib, 0, false, effects);
                // Rotates the per-series styles so the next needle takes the next colour, line and
                // nib, as the other charts do.
                ch_Lines = Rotate(1, ch_Lines);
                ch_Effects = Rotate(1, ch_Effects);
                ch_Nibs = Rotate(1, ch_Nibs);
                ch_Colours = (Color[])Rotate(1, (System.Array)ch_Colours);
                ch_Markers = Rotate(1, ch_Markers);
                ch_Patterns = Rotate(1, ch_Patterns);
                if (ch_serieskey)
                {
                    ch_Kdef = inlineJoin(ch_Kdef, key);
                }
                CH_NEXTSERIES(PSB);
            }
            //Plot the hub
            PSB.note("Dial hub");
            // The hub is marker 9 at scale 3 in the axis colour, in the {scale, x, y} row form.
            PSB.pM(Reshape(new[] { 1, 3 }, Join(3, centre)), ch_axescolour, 9, false, 1.5, new int[] { }, false);
        }
        /// <summary>
        /// The direction of each value on the dial, in degrees anticlockwise from three o'clock
        /// as wedge takes them. The scale runs from the first I tick to the last over IAllowance
        /// of a turn (at most one), clockwise, or anticlockwise with the Anticlockwise dial style.
        /// The I intercept stands at twelve o'clock when it lies on the scale, otherwise the
        /// middle of the scale does, so that the gap is at the bottom. Values off the scale stop
        /// at its ends. With the default allowance of 0.8 and a scale of 0 to 100, 0 points at
        /// 234 degrees, 50 straight up (90) and 100 at -54.
        /// </summary>
        double[] DialAngles(double[] values)
        {
            double lo, hi, top, turn;
            lo = First(ch_itickcalc);
            hi = First(Reverse(ch_itickcalc));
            // The allowance is clamped to between 0 and 1 turn.
            turn = 360 * Max(0.0d, Min(1.0d, ch_iallowance));
            top = 0.5 * (lo + hi);
            // The intercept is only used when it lies within the scale; otherwise top stays at the
            // middle of the scale.
            if (!IsEmpty(ch_iintercept) && lo <= ch_iintercept[0] && ch_iintercept[0] <= hi)
            {
                top = ch_iintercept[0];
            }
            // The Anticlockwise style flips the sign, so larger values go anticlockwise.
            if (has(ch_dialstyle, 2)) { turn = -turn; }
            // Values are clamped to the scale, measured from top, scaled to degrees and subtracted
            // from 90. With the intercept at 0 on a 0 to 100 scale and an allowance of 0.8, 0
            // points straight up and 100 points at 90 − 288 = −198 degrees.
            return Minus(90, Times(turn / (hi - lo), Minus(Max(lo, Min(hi, values)), top)));
        }
        /// <summary>
        /// The points at radius r from centre in the directions degrees (anticlockwise from three
        /// o'clock), one row {x,y} each.
        /// </summary>
        double[,] DialPoints(double[] centre, double r, double[] degrees)
        {
            // Degrees become radians, then each direction's {cos, sin} is scaled by r and added to
            // the centre. An angle of 90 gives {cx, cy + r}.
            return Plus(centre, Times(r, Transpose(CosSin(Times(degrees, Divide(PITimes(1), 180))))), 2);
        }
        //  ====================
        //  C H _ P S C L
        //  ====================
        double[] CH_PSCL(double[,] mat)
        {
            //Declarations
            int far;
            int[] shape = Shape(mat);
            int[] rowIdx;
            double[] dist;
            double[,] axes; double[,] proj; double[,] shift; double[,] seg;
            // axes holds the origin and the three unit vectors, one row each.
            axes = Reshape(new[] { 4, 3 }, Promote(Join(new[] { 0, 0, 0 }, Join(new[] { 1, 0, 0 }, Join(new[] { 0, 1, 0 }, new[] { 0, 0, 1 })))));
            proj = CH_PSP(axes);
            // dist is the squared distance, after CH_PSP, of each row from the projected origin in
            // row 1; far is the unit axis that is drawn longest.
            dist = PlusReduce(Power(Minus(proj, Index(proj, 1, null), 2), 2));
            far = IndexOf(dist, MaxReduce(dist));
            // shift alternates a zero row with that unit axis over 2n rows. With each row of mat
            // doubled, the consecutive pairs become a point and the point one unit along that
            // axis.
            shift = Reshape(Times(new[] { 2, 1 }, shape), Laminate(0.5, 0.0d, Index(axes, far, null)));
            mat = Plus(shift, CompressFirst(2, mat));
            proj = CH_PSP(mat);
            seg = Reshape(new[] { 0, 2 }, 0.0d);
            // The rows are 2, 4, up to 2n, and each pair {row − 1, row} gives the projected
            // difference between a point and its shifted copy. With 3 points, the pairs are rows
            // 1–2, 3–4 and 5–6.
            rowIdx = Times(2, Range(shape[0]));
            foreach (int row in rowIdx)
            {
                seg = JoinFirst(seg, MinusReduceFirst(Index(proj, Minus(row, new[] { 1, 0 }), null)));
            }
            // Each difference's length is the square root of its row's sum of squares, giving one
            // value per row of mat.
            return Power(PlusDotPower(seg, 2), 0.5);
        }
        //  ====================
        //  P l u s D o t P o w e r
        //  ====================
        double[] PlusDotPower(double[,] larg, int rarg)
        {
            // Each row's elements are raised to rarg and summed; {3, 4} with rarg 2 gives 25.
            return PlusReduce(Power(larg, rarg));
        }
    }
}
