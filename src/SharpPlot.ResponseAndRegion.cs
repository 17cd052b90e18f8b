/*
 * Turns chart data into drawing calls: it projects 3-D points onto the page, paints axis zones
 * behind the plot, draws response surfaces, rescales fonts and line widths when the chart area
 * changes, and resets groups of style settings. CH_RESP builds a surface in a fresh psb, sending
 * every corner, riser and mesh point through CH_PSP. CH_PSP uses CH_R0 for each plane rotation.
 * CH_REGION gets each zone's extent from CH_ZLIMITS and paints it through PSB. Style arrays such
 * as ch_Colours, ch_Nibs, ch_Patterns and ch_Markers act as cycles: a series uses element 0, then
 * rotates the array so the next series gets the next style.
 */
namespace Garvirel {
    using System;
    
    
    public partial class SharpPlot {
        
        /// <summary>
        /// Projects an n×3 array of points to n×2 page coordinates. It adds ch_OFS, rotates pairs
        /// of columns by the ch_viewpoint angles, then keeps columns 2 and 3. Column 1 is dropped;
        /// in the perspective case it sets each point's magnification.
        /// </summary>
        private double[,] CH_PSP(double[,] XYZ) {
            double angle;
            double[] wgt;
            double[,] iso, r0s;
            
            // The offset is added along axis 2, so each column gets its own shift before any
            // rotation.
            double[,] units = SharpArrays.Plus(this.ch_OFS, XYZ, 2);
            
            if (this.isIsometric()) {
                // A copy is needed because MatrixAmendDown writes in place, while the rotations
                // below still read from units.
                iso = ((double[,])(units.Clone()));
                angle = this.ch_viewpoint[0];
                int[] tempArray = new int[2];
                tempArray[0] = 2;
                tempArray[1] = 3;
                r0s = SharpArrays.Index(units, ((int[])(null)), tempArray);
                int[] tempArray0 = new int[2];
                tempArray0[0] = 2;
                tempArray0[1] = 3;
                MatrixAmendDown(iso, ((int[])(null)), tempArray0, this.CH_R0(angle, r0s));
                angle = this.ch_viewpoint[2];
                int[] tempArray1 = new int[2];
                tempArray1[0] = 1;
                tempArray1[1] = 2;
                // This takes columns 1 and 2 from units, not from iso. So the rotation by
                // ch_viewpoint[2] starts from the offset values and does not see the result of the
                // first rotation.
                r0s = SharpArrays.Index(units, ((int[])(null)), tempArray1);
                int[] tempArray2 = new int[2];
                tempArray2[0] = 1;
                tempArray2[1] = 2;
                MatrixAmendDown(iso, ((int[])(null)), tempArray2, this.CH_R0(angle, r0s));
                int[] tempArray3 = new int[2];
                tempArray3[0] = 2;
                tempArray3[1] = 3;
                units = SharpArrays.Index(iso, ((int[])(null)), tempArray3);
                return units;
            }
            // These three rotations amend units in place, so each reads the previous one's output:
            // columns 2–3 by viewpoint[0], then 1–3 by the negated viewpoint[1], then 1–2 by
            // viewpoint[2]. Plane rotations do not commute, so changing this order changes the
            // view.
            angle = this.ch_viewpoint[0];
            int[] tempArray4 = new int[2];
            tempArray4[0] = 2;
            tempArray4[1] = 3;
            r0s = SharpArrays.Index(units, ((int[])(null)), tempArray4);
            int[] tempArray5 = new int[2];
            tempArray5[0] = 2;
            tempArray5[1] = 3;
            MatrixAmendDown(units, ((int[])(null)), tempArray5, this.CH_R0(angle, r0s));
            angle = SharpArrays.Negate(this.ch_viewpoint[1]);
            int[] tempArray6 = new int[2];
            tempArray6[0] = 1;
            tempArray6[1] = 3;
            r0s = SharpArrays.Index(units, ((int[])(null)), tempArray6);
            int[] tempArray7 = new int[2];
            tempArray7[0] = 1;
            tempArray7[1] = 3;
            MatrixAmendDown(units, ((int[])(null)), tempArray7, this.CH_R0(angle, r0s));
            angle = this.ch_viewpoint[2];
            int[] tempArray8 = new int[2];
            tempArray8[0] = 1;
            tempArray8[1] = 2;
            r0s = SharpArrays.Index(units, ((int[])(null)), tempArray8);
            int[] tempArray9 = new int[2];
            tempArray9[0] = 1;
            tempArray9[1] = 2;
            MatrixAmendDown(units, ((int[])(null)), tempArray9, this.CH_R0(angle, r0s));
            // Each point's columns 2 and 3 are scaled by p/(p − d/100), where d is its column 1.
            // Example: p = 2 and d = 100 give 2/(2 − 1) = 2, so the point doubles in size; d = 0
            // gives 1, so it is unchanged. A ch_perspective of 0 or less means a flat,
            // orthographic projection.
            if ((0d < this.ch_perspective)) {
                wgt = SharpArrays.Divide(this.ch_perspective, SharpArrays.Minus(this.ch_perspective, SharpArrays.Divide(SharpArrays.Index(units, ((int[])(null)), 1), 100)));
                int[] tempArray10 = new int[2];
                tempArray10[0] = 2;
                tempArray10[1] = 3;
                units = SharpArrays.Times(wgt, SharpArrays.Index(units, ((int[])(null)), tempArray10), 1);
            }
            else {
                int[] tempArray11 = new int[2];
                tempArray11[0] = 2;
                tempArray11[1] = 3;
                units = SharpArrays.Index(units, ((int[])(null)), tempArray11);
            }
            return units;
        }
        
        /// <summary>
        /// Draws the rows of mat with PSB.pT. A two-column point list is regrouped first, so that
        /// each row holds two consecutive points as x1 y1 x2 y2.
        /// </summary>
        private void CH_PT(double[,] mat, System.Drawing.Color colour, int style, double weight) {
            int half;
            if ((2 == SharpArrays.Cols(((System.Array)(mat))))) {
                // Example: 6 points give half = 3 rows of 4 values. With 5 points, half is still
                // 2, so the reshape uses the first 8 values and the fifth point is not drawn.
                half = SharpArrays.Floor((0.5 * SharpArrays.Rows(((System.Array)(mat)))));
                mat = SharpArrays.Reshape(SharpArrays.Join(half, 4), mat);
            }
            this.PSB.pT(mat, colour, style, weight, ((bool)(false)));
        }
        
        /// <summary>
        /// Rotates each (a, b) row of coordinatePairs by an angle in degrees. It takes the matrix
        /// product with a 2×2 built from the cos and sin of θ and θ+90°. Because cos(θ+90°) = −sin
        /// θ and sin(θ+90°) = cos θ, that matrix is a plane rotation.
        /// </summary>
        private double[,] CH_R0(double angle, double[,] coordinatePairs) {
            // Converts degrees to radians: 180 → π, 90 → π/2.
            double radians = SharpArrays.PITimes(SharpArrays.Divide(angle, 180));
            return SharpArrays.SumTimes(coordinatePairs, SharpArrays.Transpose(SharpArrays.CosSin(SharpArrays.Plus(radians, SharpArrays.PITimes(new double[] { 0, 0.5 })))));
        }
        
        /// <summary>
        /// Paints the plot background, then the x and y zones as filled rectangles. Each zone
        /// rectangle gets a hotspot and the effects found for its name. If a zone has RegionStyle
        /// 8, and both zone lists are non-empty, x and y zones are paired and only their
        /// intersections are drawn.
        /// </summary>
        private void CH_REGION(bool bFramed) {
            double[] frame = ((double[])(this.ch_Area.Clone()));
            bool intersectMode, forX, forY;
            int pairCount, zoneCount, zStyle;
            int[] clipToPlot;
            double xfram, yface, yfram, bEdge, lower, upper;
            double[] limits, availFrame, zoneRect;
            double[,] locs;
            Zone aZone;
            System.Drawing.Color fill;
            Zone[] dotRegionStyle, xDotRegionStyle, yDotRegionStyle;
            int xZoneIndex, yZoneIndex, tileId;
            int[] tempArray;
            
            double[] plotRegion = this.getPlotRegion();
            int[] tempArray0 = new int[2];
            tempArray0[0] = 1;
            tempArray0[1] = 4;
            // locs keeps the unpadded region as a 1×4 rectangle for the background. The padded
            // plotRegion below is only recorded with understone.
            locs = SharpArrays.Reshape(tempArray0, plotRegion);
            int[] tempArray1 = new int[4];
            tempArray1[2] = 6;
            tempArray1[3] = 6;
            // The 4-element addend is zero except for its last two slots. So 6 is added only to
            // the third and fourth values of the region.
            plotRegion = SharpArrays.Plus(plotRegion, tempArray1);
            double[] available = this.getAvailableArea();
            yfram = available[1];
            xfram = available[0];
            yface = plotRegion[1];
            this.PSB.understone(this.ch_Name, "PlotRegion", 100, plotRegion);
            // Recorded as: x origin tick, y origin tick, then the absolute values of the x and y
            // scales.
            double[] tickscaling = SharpArrays.Join(this.ch_xtickcalc[0], SharpArrays.Join(this.ch_ytickcalc[0], SharpArrays.Magnitude(SharpArrays.Join(this.ch_Xscl, this.ch_Yscl))));
            this.PSB.understone(this.ch_Name, "OriginScale", 101, tickscaling);
            // The bottom edge of the background is moved to the offset face that CH_INTOFS returns
            // for the framed or unframed case.
            yface = this.CH_INTOFS(2, bFramed, yface);
            locs[0, 1] = yface;
            // The background is painted only for a positive pattern. That pattern is also handed
            // to setbackground.
            if ((0 < this.ch_plotbkgdpattern)) {
                this.PSB.note("Background");
                clipToPlot = this.CH_FindEffects("PlotRegion");
                this.PSB.pB(locs, this.ch_plotbkgdcolour, this.ch_plotbkgdpattern, this.ch_plotbkgdnib, clipToPlot);
                this.PSB.setbackground(this.ch_plotbkgdpattern, this.ch_plotbkgdcolour);
            }
            // These defaults are overwritten by every zone drawn below. Zone edges are always
            // drawn with weight 0.
            bEdge = 0d;
            fill = System.Drawing.Color.Silver;
            tileId = 15;
            int[] tempArray3 = new int[2];
            tempArray3[1] = 4;
            locs = SharpArrays.Promote(SharpArrays.Reshape(tempArray3, 0));
            zStyle = 8;
            // Both lists are joined only to test their styles together. A RegionStyle of exactly 8
            // in either list turns on intersection mode; this is a value match, not a flag test.
            dotRegionStyle = inlineJoin(this.ch_xzones, this.ch_yzones);
            if (!(SharpArrays.IsEmpty(((System.Array)(dotRegionStyle))))) {
                intersectMode = SharpArrays.MemberOf(zStyle, this.ZoneDotRegionStyle(dotRegionStyle));
            }
            else {
                intersectMode = false;
            }
            // These flags are passed to CH_ZLIMITS as bLog, so zone values on a flagged axis are
            // taken as data values and converted to log10.
            forX = has(this.ch_xstyle, 32);
            forY = has(this.ch_ystyle, 64);
            // If intersection mode is on but one list is empty, this block is skipped and the
            // zones are drawn one by one below.
            if ((intersectMode
                        && (!(SharpArrays.IsEmpty(((System.Array)(this.ch_xzones))))
                        && !(SharpArrays.IsEmpty(((System.Array)(this.ch_yzones))))))) {
                // The shorter list is cycled up to the longer one's length. Example: 3 x zones and
                // 1 y zone give 3 pairs, each x zone crossed with the same y zone.
                pairCount = SharpArrays.Max(this.ch_xzones.Length, this.ch_yzones.Length);
                xDotRegionStyle = ((Zone[])(SharpArrays.Reshape(pairCount, ((System.Array)(this.ch_xzones)))));
                yDotRegionStyle = ((Zone[])(SharpArrays.Reshape(pairCount, ((System.Array)(this.ch_yzones)))));
                for (int tempArray4 = 1; (tempArray4 <= pairCount); tempArray4++) {
                    int i = tempArray4;
                    aZone = xDotRegionStyle[(i - 1)];
                    limits = this.CH_ZLIMITS(this.ch_xtickcalc, this.ch_Xscl, aZone, forX);
                    lower = limits[0];
                    upper = limits[1];
                    // Fill colour and pattern come from the x zone only; the y zone of the pair
                    // supplies just its limits.
                    fill = aZone.RegionColor;
                    tileId = this.DefineTile(aZone.RegionPattern);
                    aZone = yDotRegionStyle[(i - 1)];
                    limits = this.CH_ZLIMITS(this.ch_ytickcalc, this.ch_Yscl, aZone, forY);
                    // The rectangle is ordered x-low, y-low, x-high, y-high, the same layout used
                    // for the separate zones below.
                    zoneRect = SharpArrays.Join(lower, SharpArrays.Join(limits[0], SharpArrays.Join(upper, limits[1])));
                    int[] tempArray5 = new int[2];
                    tempArray5[0] = 1;
                    tempArray5[1] = 4;
                    locs = SharpArrays.Reshape(tempArray5, zoneRect);
                    this.PSB.note("XY intersection zone follows");
                    this.CH_HOTSPOT(this.PSB, zoneRect, "XYZones");
                    clipToPlot = this.CH_FindEffects("XYZones");
                    this.PSB.pB(locs, fill, tileId, bEdge, clipToPlot);
                }
                // Returning here means the separate x and y zones are not drawn in intersection
                // mode.
                return;
            }
            if (!(SharpArrays.IsEmpty(((System.Array)(this.ch_xzones))))) {
                zoneCount = this.ch_xzones.Length;
                for (int tempArray6 = 1; (tempArray6 <= zoneCount); tempArray6++) {
                    xZoneIndex = tempArray6;
                    aZone = this.ch_xzones[(xZoneIndex - 1)];
                    limits = this.CH_ZLIMITS(this.ch_xtickcalc, this.ch_Xscl, aZone, forX);
                    fill = aZone.RegionColor;
                    tileId = this.DefineTile(aZone.RegionPattern);
                    zStyle = aZone.RegionStyle;
                    // With flag 2, an x zone spans the second and fourth values of the available
                    // frame vertically. Otherwise it runs from the offset face yface up to the
                    // available area's second value.
                    if (has(zStyle, 2)) {
                        availFrame = this.getAvailableFrame();
                        int[] tempArray7 = new int[2];
                        tempArray7[0] = 2;
                        tempArray7[1] = 4;
                        zoneRect = SharpArrays.Index(availFrame, tempArray7);
                    }
                    else {
                        zoneRect = SharpArrays.Join(yface, yfram);
                    }
                    int[] tempArray8 = new int[2];
                    tempArray8[0] = 1;
                    tempArray8[1] = 4;
                    // The zone's x limits go in slots 1 and 3, and the vertical extent chosen
                    // above goes in slots 2 and 4.
                    zoneRect = SharpArrays.Join(limits[0], SharpArrays.Join(zoneRect[0], SharpArrays.Join(limits[1], zoneRect[1])));
                    locs = SharpArrays.Reshape(tempArray8, zoneRect);
                    this.PSB.note("X zone follows");
                    this.CH_HOTSPOT(this.PSB, zoneRect, "XZones");
                    clipToPlot = this.CH_FindEffects("XZones");
                    this.PSB.pB(locs, fill, tileId, bEdge, clipToPlot);
                }
            }
            if (!(SharpArrays.IsEmpty(((System.Array)(this.ch_yzones))))) {
                zoneCount = this.ch_yzones.Length;
                for (int tempArray9 = 1; (tempArray9 <= zoneCount); tempArray9++) {
                    yZoneIndex = tempArray9;
                    aZone = this.ch_yzones[(yZoneIndex - 1)];
                    limits = this.CH_ZLIMITS(this.ch_ytickcalc, this.ch_Yscl, aZone, forY);
                    fill = aZone.RegionColor;
                    tileId = this.DefineTile(aZone.RegionPattern);
                    zStyle = aZone.RegionStyle;
                    // With flag 2, a y zone spans the frame's first and third values horizontally.
                    // Otherwise it runs from 0 to the available area's first value.
                    if (has(zStyle, 2)) {
                        availFrame = this.getAvailableFrame();
                        tempArray = new int[2];
                        tempArray[0] = 1;
                        tempArray[1] = 3;
                        zoneRect = SharpArrays.Index(availFrame, tempArray);
                    }
                    else {
                        zoneRect = SharpArrays.Join(0, xfram);
                    }
                    int[] tempArray10 = new int[2];
                    tempArray10[0] = 1;
                    tempArray10[1] = 4;
                    // Mirrors the x-zone layout: the horizontal extent goes in slots 1 and 3, and
                    // the zone's y limits in slots 2 and 4.
                    zoneRect = SharpArrays.Join(zoneRect[0], SharpArrays.Join(limits[0], SharpArrays.Join(zoneRect[1], limits[1])));
                    locs = SharpArrays.Reshape(tempArray10, zoneRect);
                    this.PSB.note("Y zone follows");
                    this.CH_HOTSPOT(this.PSB, zoneRect, "YZones");
                    clipToPlot = this.CH_FindEffects("YZones");
                    this.PSB.pB(locs, fill, tileId, bEdge, clipToPlot);
                }
            }
        }
        
        /// <summary>
        /// Concatenates two zone arrays, left then right; an empty side adds nothing.
        /// </summary>
        private static Zone[] inlineJoin(Zone[] mylarg, Zone[] myrarg) {
            int lhsLen = mylarg.Length;
            int rhsLen = myrarg.Length;
            Zone[] result = new Zone[(lhsLen + rhsLen)];
            for (int loopCounter = 0; loopCounter < lhsLen; loopCounter++) {
                result[loopCounter] = mylarg[loopCounter];
            }
            for (int loopCounter = 0; loopCounter < rhsLen; loopCounter++) {
                result[(loopCounter + lhsLen)] = myrarg[loopCounter];
            }
            return result;
        }
        
        /// <summary>
        /// Returns each zone's RegionStyle in the same order, so MemberOf can test for a given
        /// style.
        /// </summary>
        private int[] ZoneDotRegionStyle(Zone[] sv) {
            int[] result = new int[sv.Length];
            for (int loopCounter = 0; loopCounter < sv.Length; loopCounter++) {
                result[loopCounter] = sv[loopCounter].RegionStyle;
            }
            return result;
        }
        
        /// <summary>
        /// Recomputes the per-percent scales from ch_Area and resizes fonts and line widths in
        /// proportion to the area's size against _defarea. It returns the line-width factor, which
        /// is 1 when no widths changed.
        /// </summary>
        private double CH_RESETFRAME() {
            double zScaleFactor;
            double delta;
            double height;
            double[] docScalingFactors;
            
            this.ch_State = 1d;
            // ch_Area is held as x0, y0, x1, y1, so one percent of the width becomes ch_Xscl and
            // one percent of the height becomes ch_Yscl.
            delta = (this.ch_Area[2] - this.ch_Area[0]);
            this.ch_Xscl = (0.01 * delta);
            height = (this.ch_Area[3] - this.ch_Area[1]);
            this.ch_Yscl = (0.01 * height);
            docScalingFactors = SharpArrays.Join(SharpArrays.Divide(delta, this._defarea[2]), SharpArrays.Divide(height, this._defarea[3]));
            // The font factor is the mean of the width and height ratios, divided by the stored
            // ch_Fscl. Example: a 600×400 area against a 400×400 default with ch_Fscl = 1 gives
            // ratios 1.5 and 1, so the factor is 1.25. A heading size of 12 then becomes ceil(12 ×
            // 1.25^0.8) = ceil(14.35) = 15. Smaller exponents make label text grow more slowly
            // than headings.
            zScaleFactor = SharpArrays.PlusReduce(SharpArrays.Times(0.5, SharpArrays.Divide(docScalingFactors, this.ch_Fscl)));
            if ((zScaleFactor != 1d)) {
                this.ch_headingfontsize = SharpArrays.Ceiling((this.ch_headingfontsize * SharpArrays.Power(zScaleFactor, 0.8)));
                this.ch_captionfontsize = SharpArrays.Ceiling((this.ch_captionfontsize * SharpArrays.Power(zScaleFactor, 0.75)));
                this.ch_xcaptionfontsize = SharpArrays.Ceiling((this.ch_xcaptionfontsize * SharpArrays.Power(zScaleFactor, 0.75)));
                this.ch_ycaptionfontsize = SharpArrays.Ceiling((this.ch_ycaptionfontsize * SharpArrays.Power(zScaleFactor, 0.75)));
                this.ch_zcaptionfontsize = SharpArrays.Ceiling((this.ch_zcaptionfontsize * SharpArrays.Power(zScaleFactor, 0.75)));
                this.ch_keyfontsize = SharpArrays.Ceiling((this.ch_keyfontsize * SharpArrays.Power(zScaleFactor, 0.6)));
                this.ch_labelfontsize = SharpArrays.Ceiling((this.ch_labelfontsize * SharpArrays.Power(zScaleFactor, 0.5)));
                this.ch_xlabelfontsize = SharpArrays.Ceiling((this.ch_xlabelfontsize * SharpArrays.Power(zScaleFactor, 0.5)));
                this.ch_ylabelfontsize = SharpArrays.Ceiling((this.ch_ylabelfontsize * SharpArrays.Power(zScaleFactor, 0.5)));
                this.ch_zlabelfontsize = SharpArrays.Ceiling((this.ch_zlabelfontsize * SharpArrays.Power(zScaleFactor, 0.5)));
                this.ch_notefontsize = SharpArrays.Ceiling((this.ch_notefontsize * SharpArrays.Power(zScaleFactor, 0.5)));
                this.ch_valuefontsize = SharpArrays.Ceiling((this.ch_valuefontsize * SharpArrays.Power(zScaleFactor, 0.5)));
                this.ch_valuefontsize = SharpArrays.Ceiling((this.ch_valuefontsize * SharpArrays.Power(zScaleFactor, 0.5)));
                this.ch_datumfontsize = SharpArrays.Ceiling((this.ch_datumfontsize * SharpArrays.Power(zScaleFactor, 0.8)));
                this.ch_footnotefontsize = SharpArrays.Ceiling((this.ch_footnotefontsize * SharpArrays.Power(zScaleFactor, 0.8)));
                // Perspective is scaled linearly, unlike the fonts. The factor is stored in
                // ch_Fscl, so a repeat call with the same area and default gives 1 and changes
                // nothing.
                this.ch_perspective = (this.ch_perspective * zScaleFactor);
                this.ch_Fscl = zScaleFactor;
            }
            // Line widths use the larger of the two ratios over ch_Nscl, not the mean. In the
            // 600×400 example with ch_Nscl = 1 this is 1.5, so the axis nib grows by 1.5^0.6 ≈
            // 1.28.
            zScaleFactor = SharpArrays.MaxReduce(SharpArrays.Divide(docScalingFactors, this.ch_Nscl));
            if ((zScaleFactor != 1d)) {
                this.ch_axesnib = (this.ch_axesnib * SharpArrays.Power(zScaleFactor, 0.6));
                this.ch_blnib = (this.ch_blnib * SharpArrays.Power(zScaleFactor, 0.6));
                this.ch_framenib = (this.ch_framenib * SharpArrays.Power(zScaleFactor, 0.7));
                this.ch_datumnib = (this.ch_datumnib * SharpArrays.Power(zScaleFactor, 0.5));
                this.ch_gridnib = (this.ch_gridnib * SharpArrays.Power(zScaleFactor, 0.5));
                this.ch_keynib = (this.ch_keynib * SharpArrays.Power(zScaleFactor, 0.7));
                this.ch_Nibs = SharpArrays.Times(this.ch_Nibs, SharpArrays.Power(zScaleFactor, 0.4));
                this.ch_Nscl = zScaleFactor;
            }
            // Pops a saved graphics state only when one exists, returning drawing to the original
            // origin.
            if ((0 < this.PSB.GetStackDepth())) {
                this.PSB.note("Reset to original origin");
                this.PSB.grestore();
            }
            return zScaleFactor;
        }
        
        /// <summary>
        /// Single-property form: wraps which in a one-element array and calls the array overload.
        /// </summary>
        private void CH_RESETPROPS(double SCL, int which) {
            double tempArray = SCL;
            int[] tempArray0 = new int[1];
            tempArray0[0] = which;
            this.CH_RESETPROPS(tempArray, tempArray0);
        }
        
        /// <summary>
        /// Applies each code in which in turn. Code 1 scales the margins by SCL, 2 scales the
        /// gutter, 3 restores the style cycles, and 4 and 5 clear the series names. Unknown codes
        /// are ignored, and an empty list does nothing.
        /// </summary>
        private void CH_RESETPROPS(double SCL, int[] which) {
            if (SharpArrays.IsEmpty(((System.Array)(which)))) {
                return;
            }
            Array tempArray2 = ((Array)(which));
            int loopForUpperBound0 = tempArray2.Length;
            for (int i = 0; i < loopForUpperBound0; i++) {
                int aProperty = ((int)(tempArray2.GetValue(i)));
                switch (aProperty) {
                    case 1:
                        // Top and bottom margins use exponent 0.75 and the side margins 0.6, each
                        // rounded up. Example: SCL = 2 takes a bottom margin of 10 to ceil(10 ×
                        // 1.68) = 17.
                        this.ch_marginbottom = SharpArrays.Ceiling((this.ch_marginbottom * SharpArrays.Power(SCL, 0.75)));
                        this.ch_margintop = SharpArrays.Ceiling((this.ch_margintop * SharpArrays.Power(SCL, 0.75)));
                        this.ch_marginleft = SharpArrays.Ceiling((this.ch_marginleft * SharpArrays.Power(SCL, 0.6)));
                        this.ch_marginright = SharpArrays.Ceiling((this.ch_marginright * SharpArrays.Power(SCL, 0.6)));
                        break;
                    case 2:
                        this.ch_gutter = SharpArrays.Ceiling((this.ch_gutter * SharpArrays.Power(SCL, 0.8)));
                        break;
                    case 3:
                        // Clones are taken because the working cycles are rotated in place as
                        // series are drawn; sharing the arrays would alter the stored cycles.
                        this.ch_Markers = ((int[])(this.ch_markercycle.Clone()));
                        this.ch_Nibs = ((double[])(this.ch_nibcycle.Clone()));
                        this.ch_Lines = ((int[])(this.ch_linecycle.Clone()));
                        this.ch_Patterns = ((int[])(this.ch_patterncycle.Clone()));
                        this.ch_Colours = ((System.Drawing.Color[])(this.ch_colourcycle.Clone()));
                        break;
                    case 4:
                        this.ch_Series = SharpArrays.Reshape(0, new string[] {
                                    ""});
                        // Only names that start with "chart" are renumbered. Example: ch_ID 3 and
                        // name "chart3" become 4 and "chart4", while a name set by the caller is
                        // kept.
                        if (SharpArrays.Match("chart", SharpArrays.Take(5, this.ch_Name))) {
                            this.ch_ID = (this.ch_ID + 1);
                            this.ch_Name = ("chart" + this.ch_ID.ToString());
                        }
                        break;
                    case 5:
                        this.ch_Series = SharpArrays.Reshape(0, new string[] {
                                    ""});
                        // Unlike code 4, this renumbers whatever the current name is.
                        this.ch_ID = (this.ch_ID + 1);
                        this.ch_Name = ("chart" + this.ch_ID.ToString());
                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// Builds a response surface over an x by y grid of z values and returns it in a new psb.
        /// It can draw coloured tiles (one flat colour, or graded by altitude), then contours,
        /// risers, a line mesh and markers, depending on the arguments and the ch_responsestyle
        /// flags. At the end the colour, effect and nib cycles advance by one.
        /// </summary>
        private psb CH_RESP(double[] xValuesRaw, double[] yValuesRaw, double[,] zValuesRaw, bool doTiles, bool doAltitude, bool hasContours, bool hasCurves, double density, bool isFine) {
            double[] f, e, xlocations, ylocations, markerScales;
            double[,] comp;
            psb b = new psb();
            b.note("Response surface in progress ...");
            // Each axis is measured from its origin tick and scaled to page units, matching what
            // CH_PSP expects.
            double[,] z = SharpArrays.Times(this.ch_Zscl, SharpArrays.Minus(zValuesRaw, this.ch_ztickcalc[0]));
            double[] x = SharpArrays.Times(this.ch_Xscl, SharpArrays.Minus(xValuesRaw, this.ch_xtickcalc[0]));
            double[] y = SharpArrays.Times(this.ch_Yscl, SharpArrays.Minus(yValuesRaw, this.ch_ytickcalc[0]));
            // Altitude colouring always implies tiles.
            doTiles = (doTiles ? true : doAltitude);
            bool monochrome = !(has(this.ch_responsestyle, 8));
            // Tile edges are stroked in one pen colour only when flag 8 is absent and the first
            // nib is positive. Otherwise each tile's edge takes its own fill colour.
            monochrome = (monochrome && (0d < this.ch_Nibs[0]));
            bool isRiser = has(this.ch_responsestyle, 64);
            bool isHidden = has(this.ch_responsestyle, 32);
            if (doTiles) {
                int rows, cols, max;
                // A grid of z points has one fewer tile than points along each axis. Example: 5×4
                // points give 4×3 = 12 tiles.
                int[] llvi = SharpArrays.Plus(-1, SharpArrays.Shape(zValuesRaw));
                rows = llvi[0];
                cols = llvi[1];
                max = (rows * cols);
                System.Drawing.Color[] hues;
                int mark;
                int bits;
                int[] order;
                if (doAltitude) {
                    // With a single altitude colour, 81 shades are graded from that colour toward
                    // white.
                    if ((2 > this.ch_altitude.Length)) {
                        mark = 81;
                        hues = this.grade2whiteEach(this.ch_altitude[0], SharpArrays.Range(mark));
                    }
                    else {
                        // With several colours, each adjacent pair gets a gradient of at least 13
                        // steps, and fewer steps as colours are added. Example: 4 colours give
                        // ceil(81/2) = 41 steps for each of the 3 gradients. Afterwards mark
                        // becomes the total number of hues.
                        mark = SharpArrays.Max(13, SharpArrays.Ceiling(SharpArrays.Divide(81, SharpArrays.Power(this.ch_altitude.Length, 0.5))));
                        hues = new System.Drawing.Color[0];
                        for (int tempArray = 1; (tempArray <= (this.ch_altitude.Length - 1)); tempArray++) {
                            int loopCounter0 = tempArray;
                            hues = inlineJoin(hues, this.gradient(mark, this.ch_altitude[(loopCounter0 - 1)], this.ch_altitude[loopCounter0]));
                        }
                        mark = hues.Length;
                    }
                    this.ch_altitudecalc = ((System.Drawing.Color[])(hues.Clone()));
                    // Altitude tiles use a pattern of at least 15.
                    if ((15 > this.ch_Patterns[0])) {
                        bits = 15;
                    }
                    else {
                        bits = this.ch_Patterns[0];
                    }
                    double span = (SharpArrays.First(SharpArrays.Reverse(this.ch_ztickcalc)) - SharpArrays.First(this.ch_ztickcalc));
                    // e holds mark equal steps from the first tick up to the last. Tiles are
                    // coloured by how many of these steps their mean height exceeds.
                    e = SharpArrays.Plus(this.ch_ztickcalc[0], SharpArrays.Times(span, SharpArrays.Divide(SharpArrays.Range(mark), mark)));
                    // f is each tile's mean height: the average of its four corners, from pairwise
                    // sums along both axes. It is transposed before ravel so the tiles are listed
                    // with the row index varying fastest, as in tiles below.
                    f = SharpArrays.Ravel(SharpArrays.Transpose(SharpArrays.Times(0.25, this.PlusPairwise(2, this.PlusPairwiseFirst(2, zValuesRaw)))));
                    // Example: ticks from 0 to 100 with mark = 81. A tile mean of 50 exceeds the
                    // steps where 100k/81 < 50, that is k ≤ 40, so it takes hue 40. The clamp
                    // keeps every index within 1 to mark.
                    order = SharpArrays.Max(1, SharpArrays.Min(mark, SharpArrays.PlusReduce(this.OuterGT(f, e))));
                    if ((density < 5d)) {
                        // For coarse grids, the heights, x and y are interpolated onto a finer
                        // grid, and f, order and z are recomputed from it so all of them stay the
                        // same size.
                        if (isFine) {
                            comp = this.ch_Intermat(zValuesRaw);
                            x = this.ch_Intervec(x);
                            y = this.ch_Intervec(y);
                            f = SharpArrays.Ravel(SharpArrays.Transpose(SharpArrays.Times(0.25, this.PlusPairwise(2, this.PlusPairwiseFirst(2, comp)))));
                            order = SharpArrays.Max(1, SharpArrays.Min(mark, SharpArrays.PlusReduce(this.OuterGT(f, e))));
                            z = SharpArrays.Times(this.ch_Zscl, SharpArrays.Minus(comp, this.ch_ztickcalc[0]));
                            // rows and cols are taken from the interpolated grid, so the tile
                            // count follows the finer grid.
                            int[] fineTileCounts = SharpArrays.Plus(-1, SharpArrays.Shape(comp));
                            rows = fineTileCounts[0];
                            cols = fineTileCounts[1];
                            max = (rows * cols);
                        }
                    }
                }
                else {
                    // Without altitude, every tile takes the first colour and pattern, and the
                    // pattern cycle advances.
                    hues = ((System.Drawing.Color[])(SharpArrays.Ravel(this.ch_Colours[0])));
                    bits = this.ch_Patterns[0];
                    this.ch_Patterns = SharpArrays.Rotate(1, this.ch_Patterns);
                    order = SharpArrays.Reshape(max, 1);
                }
                // Each row of tiles is a 1-based (row, column) tile index, with rows varying
                // fastest, to line up with order.
                int[,] tiles = SharpArrays.Laminate(1.5, SharpArrays.Reshape(max, SharpArrays.Range(rows)), SharpArrays.Where(rows, cols));
                // Tiles are sorted by row minus column, and order is permuted the same way. Tiles
                // drawn later cover earlier ones where they overlap in the projection.
                int[] loserToWinner = SharpArrays.GradeUp(SharpArrays.Minus(SharpArrays.Index(tiles, ((int[])(null)), 1), SharpArrays.Index(tiles, ((int[])(null)), 2)));
                tiles = ((int[,])(SharpArrays.Index(tiles, loserToWinner, ((int[])(null)))));
                order = ((int[])(SharpArrays.Index(order, loserToWinner)));
                b.setlinestyle(1);
                b.setpattern(bits);
                if (monochrome) {
                    b.note("Line weight for the edges");
                    b.setlinewidth(this.ch_Nibs[0]);
                    b.setpencolour(this.ch_Colours[0]);
                }
                else {
                    b.note("Line weight for self-coloured tiles");
                    b.setlinewidth(0.1);
                }
                while (!(SharpArrays.IsEmpty(((System.Array)(order))))) {
                    System.Drawing.Color runColour;
                    int[,] run;
                    int[,] corners;
                    double[] heights;
                    // bits is reused here as the length of the leading run of equal hue indices.
                    // Example: order 3 3 5 3 gives 2. Each run is drawn with a single colour
                    // setting.
                    bits = SharpArrays.PlusReduce(SharpArrays.AndScan(SharpArrays.EQ(order, order[0])));
                    runColour = hues[(order[0] - 1)];
                    run = SharpArrays.Take(bits, tiles, 1);
                    // The four corners of each tile, in the order (r,c), (r+1,c), (r+1,c+1),
                    // (r,c+1). The reshape that follows gives one corner per row, then the
                    // transpose turns them into columns.
                    corners = SharpArrays.Join(run, SharpArrays.Join(SharpArrays.Plus(run, new int[] {
                                        1,
                                        0}, 2), SharpArrays.Join(SharpArrays.Plus(run, new int[] {
                                        1,
                                        1}, 2), SharpArrays.Plus(run, new int[] {
                                        0,
                                        1}, 2))));
                    corners = SharpArrays.Transpose(SharpArrays.Reshape(SharpArrays.Floor(SharpArrays.Times(new double[] {
                                        4d,
                                        0.25}, SharpArrays.Shape(corners))), corners));
                    // Each corner becomes a 1-based index into the ravelled z, which has cols+1
                    // columns. Example: cols = 3 and corner (2,3) give 1×4 + 2 + 1 = 7, which is
                    // z[2,3].
                    heights = SharpArrays.Index(SharpArrays.Ravel(z), SharpArrays.Plus(1, SharpArrays.Decode(cols + 1, SharpArrays.Minus(corners, 1))));
                    // x is indexed by the row index and y by the column index. Their 0 1 1 0 and 0
                    // 0 1 1 offsets follow the corner order used for heights.
                    xlocations = SharpArrays.Index(x, SharpArrays.Ravel(this.OuterPlus(SharpArrays.Index(run, ((int[])(null)), 1), new int[] {
                                        0,
                                        1,
                                        1,
                                        0})));
                    ylocations = SharpArrays.Index(y, SharpArrays.Ravel(this.OuterPlus(SharpArrays.Index(run, ((int[])(null)), 2), new int[] {
                                        0,
                                        0,
                                        1,
                                        1})));
                    comp = SharpArrays.Join(xlocations, SharpArrays.Laminate(1.5, ylocations, heights));
                    comp = this.CH_PSP(comp);
                    // The 4·bits projected points are regrouped into one row per tile, each
                    // holding its four corners as eight numbers.
                    comp = SharpArrays.Reshape(SharpArrays.Floor(SharpArrays.Times(new double[] {
                                        0.25,
                                        4d}, SharpArrays.Shape(comp))), comp);
                    b.setcolour(runColour);
                    if (!(monochrome)) {
                        b.setpencolour(runColour);
                    }
                    b.pTile(comp);
                    // The drawn run is removed from both order and tiles, so the loop ends once
                    // every tile has been painted.
                    order = ((int[])(SharpArrays.Drop(bits, order)));
                    tiles = ((int[,])(SharpArrays.Drop(bits, tiles, 1)));
                }
            }
            if (hasContours) {
                b.Chain(this.CH_CONTOUR(xValuesRaw, yValuesRaw, this.ch_ztickcalc, zValuesRaw, hasCurves));
            }
            // z may be the interpolated grid at this point, so the counts below follow whichever
            // grid the tiles used.
            int[] tempArray4 = SharpArrays.Shape(z);
            int N;
            int[] shape;
            shape = tempArray4;
            N = SharpArrays.TimesReduce(shape);
            int xCount = shape[0];
            int yCount = shape[1];
            // For each x position, the surface line along y is projected, then the same line at
            // height 0. Both are joined so one pT call draws that slice's risers.
            if (isRiser) {
                System.Drawing.Color c = this.ch_Colours[0];
                int s = 1;
                double weight = this.ch_Nibs[0];
                bool stat = false;
                int loopForUpperBound2 = x.GetLength(0);
                for (int loopCounter1 = 0; loopCounter1 < loopForUpperBound2; loopCounter1++) {
                    comp = this.CH_PSP(SharpArrays.Join(x[(loopCounter1 + 1) - 1], SharpArrays.Laminate(1.5, y, SharpArrays.Index(z, loopCounter1 + 1, ((int[])(null))))));
                    comp = SharpArrays.Join(comp, this.CH_PSP(SharpArrays.Join(x[(loopCounter1 + 1) - 1], SharpArrays.Laminate(1.5, y, 0d))));
                    b.note("Risers");
                    b.pT(comp, c, s, weight, stat);
                }
            }
            // The mesh is drawn only without tiles and in monochrome mode. A tile-less,
            // multi-coloured surface therefore gets no mesh.
            if (!(doTiles)) {
                if (monochrome) {
                    if (hasContours) {
                        b.Chain(this.CH_CONTOUR(xValuesRaw, yValuesRaw, this.ch_ztickcalc, zValuesRaw, hasCurves));
                    }
                    int[] noEffects = new int[0];
                    System.Drawing.Color c = this.ch_Colours[0];
                    int s = this.ch_Lines[0];
                    double weight = this.ch_Nibs[0];
                    bool stat = false;
                    if (hasCurves) {
                        b.setpencolour(c);
                        b.setlinestyle(s);
                        b.setcrisp(stat);
                        b.seteffect(noEffects);
                        b.setlinewidth(weight);
                    }
                    int[] effects;
                    if (SharpArrays.IsEmpty(((System.Array)(this.ch_Effects)))) {
                        effects = noEffects;
                    }
                    else {
                        effects = SharpArrays.Take(1, this.ch_Effects);
                    }
                    // One line along y for each x position, then one along x for each y position.
                    // Each is smoothed by CH_CURVES when curves are on, or drawn as a polyline,
                    // and stroked.
                    int loopForUpperBound3 = xCount;
                    for (int loopCounter2 = 0; loopCounter2 < loopForUpperBound3; loopCounter2++) {
                        comp = this.CH_PSP(SharpArrays.Join(x[(loopCounter2 + 1) - 1], SharpArrays.Laminate(1.5, y, SharpArrays.Index(z, loopCounter2 + 1, ((int[])(null))))));
                        if (hasCurves) {
                            this.CH_CURVES(b, 0.3, comp, false);
                        }
                        else {
                            b.pL(comp, c, s, weight, effects, stat);
                        }
                        b.stroke();
                    }
                    int loopForUpperBound4 = yCount;
                    for (int loopCounter3 = 0; loopCounter3 < loopForUpperBound4; loopCounter3++) {
                        comp = this.CH_PSP(SharpArrays.Join(x, SharpArrays.Laminate(1.5, y[(loopCounter3 + 1) - 1], SharpArrays.Index(z, ((int[])(null)), loopCounter3 + 1))));
                        if (hasCurves) {
                            this.CH_CURVES(b, 0.4, comp, false);
                        }
                        else {
                            b.pL(comp, c, s, weight, effects, stat);
                        }
                        b.stroke();
                    }
                    this.ch_Lines = SharpArrays.Rotate(1, this.ch_Lines);
                }
            }
            // Places a marker at every grid point. Each x is repeated yCount times, and y is
            // cycled to N, so the points follow the ravel order of z.
            if (isHidden) {
                markerScales = SharpArrays.Reshape(N, this.ch_markerscales);
                comp = SharpArrays.Join(SharpArrays.Compress(yCount, x), SharpArrays.Laminate(1.5, SharpArrays.Reshape(N, y), SharpArrays.Ravel(z)));
                // Marker sizes are scaled by CH_PSCL of the unprojected points, before comp is
                // replaced by its projection.
                markerScales = SharpArrays.Times(markerScales, this.CH_PSCL(comp));
                comp = this.CH_PSP(comp);
                // The scale goes in the first column, ahead of the projected x and y given to pM.
                double[,] scaledPoints = SharpArrays.Join(markerScales, comp);
                System.Drawing.Color c = this.ch_Colours[0];
                int s = this.ch_Markers[0];
                bool s1 = has(this.ch_responsestyle, 16384);
                double weight = this.ch_Nibs[0];
                bool stat = false;
                int[] effects;
                if (SharpArrays.IsEmpty(((System.Array)(this.ch_Effects)))) {
                    effects = new int[0];
                }
                else {
                    effects = SharpArrays.Take(1, this.ch_Effects);
                }
                b.pM(scaledPoints, c, s, s1, weight, effects, stat);
                this.ch_Markers = SharpArrays.Rotate(1, this.ch_Markers);
            }
            // Advancing these cycles makes the next series drawn pick up the next colour, effect
            // and nib.
            this.ch_Colours = ((System.Drawing.Color[])(SharpArrays.Rotate(1, ((System.Array)(this.ch_Colours)))));
            this.ch_Effects = SharpArrays.Rotate(1, this.ch_Effects);
            this.ch_Nibs = SharpArrays.Rotate(1, this.ch_Nibs);
            return b;
        }
        
        /// <summary>
        /// Applies grade2white to the one colour once for each value in myrarg, keeping their
        /// order.
        /// </summary>
        private System.Drawing.Color[] grade2whiteEach(System.Drawing.Color mylarg, int[] myrarg) {
            System.Drawing.Color[] result = new System.Drawing.Color[myrarg.Length];
            for (int loopCounter = 0; loopCounter < myrarg.Length; loopCounter++) {
                result[loopCounter] = this.grade2white(mylarg, myrarg[loopCounter]);
            }
            return result;
        }
        
        /// <summary>
        /// Concatenates two colour arrays, left then right.
        /// </summary>
        private static System.Drawing.Color[] inlineJoin(System.Drawing.Color[] mylarg, System.Drawing.Color[] myrarg) {
            int lhsLen = mylarg.Length;
            int rhsLen = myrarg.Length;
            System.Drawing.Color[] result = new System.Drawing.Color[(lhsLen + rhsLen)];
            for (int loopCounter = 0; loopCounter < lhsLen; loopCounter++) {
                result[loopCounter] = mylarg[loopCounter];
            }
            for (int loopCounter = 0; loopCounter < rhsLen; loopCounter++) {
                result[(loopCounter + lhsLen)] = myrarg[loopCounter];
            }
            return result;
        }

        /// <summary>
        /// Appends a single colour by wrapping it in a one-element array.
        /// </summary>
        private static System.Drawing.Color[] inlineJoin(System.Drawing.Color[] mylarg, System.Drawing.Color myrarg) {
            return inlineJoin(mylarg, new System.Drawing.Color[] { myrarg });
        }
        
        /// <summary>
        /// Formats a colour's red, green and blue as fractions of 255, rounded to two decimals, and
        /// ignores alpha.
        /// </summary>
        private string CH_RGB(System.Drawing.Color clr) {
            int rgb;
            int[] channels;
            
            // The mask keeps the low 24 bits, dropping the alpha byte. The base-256 encode then
            // splits red, green and blue.
            rgb = clr.ToArgb() & 16777215;
            channels = SharpArrays.Encode(new int[] { 256, 256, 256 }, rgb);
            // Example: a channel of 128 gives 128/255 = 0.50196. Then floor(0.5 + 50.196) = 50,
            // and 50 × 0.01 = 0.5.
            return SharpArrays.Format(SharpArrays.Times(0.01, SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(100, SharpArrays.Min(1, SharpArrays.Divide(channels, 255)))))));
        }
        
        /// <summary>
        /// Returns the angle, in radians, of a span given as (x, y).
        /// </summary>
        private double CH_SAFET(double[] xyspan) {
            double result;
            // A zero x span would divide by zero in the ratio, so it returns π/2, a vertical
            // direction.
            if ((0d == xyspan[0])) {
                result = SharpArrays.PITimes(0.5);
            }
            else {
                // The reverse turns (x, y) into (y, x) so that the divide reduce gives y/x.
                // Example: (4, 4) gives atan 1 = π/4.
                result = SharpArrays.Atan(SharpArrays.DivideReduce(SharpArrays.Reverse(xyspan)));
            }
            return result;
        }
        
        /// <summary>
        /// These overloads convert integer arguments to double and call the all-double form.
        /// </summary>
        private double[,] CH_SEGMENT(double[] cliprect, int[,] clipped) {
            return this.CH_SEGMENT(cliprect, SharpArrays.Promote(clipped));
        }
        
        private double[,] CH_SEGMENT(int[] cliprect, double[,] clipped) {
            return this.CH_SEGMENT(SharpArrays.Promote(cliprect), clipped);
        }
        
        private double[,] CH_SEGMENT(int[] cliprect, int[,] clipped) {
            return this.CH_SEGMENT(SharpArrays.Promote(cliprect), SharpArrays.Promote(clipped));
        }
        
        /// <summary>
        /// Splits a clipped point list into numbered pieces, breaking wherever two consecutive
        /// points lie on the same edge of cliprect. It returns the points with a piece id plus 0.5
        /// as a new first column, and drops pieces of a single point. An empty list is returned as
        /// a copy.
        /// </summary>
        private double[,] CH_SEGMENT(double[] cliprect, double[,] clipped) {
            bool[] affected;
            bool[] proc_reshape0;
            int[] firstClips;
            int[] lastClips;
            int[] oneLine;
            double[,] clippedAdjusted;
            if (!(SharpArrays.IsEmpty(((System.Array)(clipped))))) {
                proc_reshape0 = SharpArrays.Reshape(2, true);
                // Find with the pattern (true, true) marks each point that, together with the next
                // one, lies on the same edge: the left or right x, or the bottom or top y. Those
                // segments run along the clip boundary.
                affected = SharpArrays.Or(SharpArrays.Find(proc_reshape0, SharpArrays.MemberOf(SharpArrays.Index(clipped, ((int[])(null)), 1), cliprect[0])), SharpArrays.Or(SharpArrays.Find(proc_reshape0, SharpArrays.MemberOf(SharpArrays.Index(clipped, ((int[])(null)), 1), cliprect[2])), SharpArrays.Or(SharpArrays.Find(proc_reshape0, SharpArrays.MemberOf(SharpArrays.Index(clipped, ((int[])(null)), 2), cliprect[1])), SharpArrays.Find(proc_reshape0, SharpArrays.MemberOf(SharpArrays.Index(clipped, ((int[])(null)), 2), cliprect[3])))));
                if (!(SharpArrays.OrReduce(affected))) {
                    // With no such segment, every point is in one piece, id 1.5.
                    clippedAdjusted = SharpArrays.Join(1.5, clipped);
                }
                else {
                    // The marks are shifted one place, with true in front, so each marks the first
                    // point of a new piece.
                    affected = SharpArrays.Join(true, SharpArrays.Drop(-1, affected));
                    // Example: five points where points 2–3 lie on the left edge give marks 1 0 1
                    // 0 0 and piece ids 1 1 2 2 2. Neither piece is a single point, so both are
                    // kept. The edge segment is dropped because its ends are in different pieces.
                    firstClips = SharpArrays.SumScan(affected);
                    lastClips = SharpArrays.Range(SharpArrays.PlusReduce(affected));
                    oneLine = SharpArrays.PlusReduce(this.OuterEQ(lastClips, firstClips));
                    // oneLine counts points per piece; only points in pieces with more than one
                    // point are kept.
                    affected = SharpArrays.MemberOf(firstClips, SharpArrays.Compress(SharpArrays.LT(1, oneLine), lastClips));
                    clippedAdjusted = SharpArrays.Join(SharpArrays.Plus(0.5, SharpArrays.Compress(affected, firstClips)), SharpArrays.CompressFirst(affected, clipped));
                }
            }
            else {
                clippedAdjusted = ((double[,])(clipped.Clone()));
            }
            return clippedAdjusted;
        }
        
        /// <summary>
        /// Builds a table comparing each left value with each right value. Summing its rows gives
        /// how many times each left value occurs on the right.
        /// </summary>
        private bool[,] OuterEQ(int[] larg, int[] rarg) {
            bool[,] result = new bool[larg.Length, rarg.Length];
            for (int loopCounter = 0; loopCounter < larg.Length; loopCounter++) {
                for (int loopCounterInner = 0; loopCounterInner < rarg.Length; loopCounterInner++) {
                    result[loopCounter, loopCounterInner] = (larg[loopCounter] == rarg[loopCounterInner]);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the lower and upper limits of a zone along an axis, in page units from the
        /// axis origin: tickcalc holds the axis ticks (the origin first, the far end last) and
        /// scale its points per unit. On a log axis (bLog) the zone's values are data values and
        /// are turned to log10 first, 0 or below reaching the origin. A zone running past either
        /// end of the axis stops there.
        /// </summary>
        private double[] CH_ZLIMITS(double[] tickcalc, double scale, Zone zone, bool bLog) {
            double[] limits = new double[] { zone.StartValue, zone.StopValue };
            if (bLog) {
                // Example: a zone from 10 to 1000 on a log axis becomes 1 to 3. A start of 0 is
                // set to the origin tick, which later maps to 0.
                for (int i = 0; i < 2; i++) {
                    limits[i] = (0 < limits[i]) ? Math.Log10(limits[i]) : tickcalc[0];
                }
            }
            limits = SharpArrays.Times(scale, SharpArrays.Minus(limits, tickcalc[0]));
            // end is the far end of the axis in page units. Example: ticks from 0 to 100 at scale
            // 2 give 200.
            double end = scale * (SharpArrays.First(SharpArrays.Reverse(tickcalc)) - tickcalc[0]);
            // The limits are put in order and held within the axis, from 0 to its far end.
            limits = SharpArrays.Max(SharpArrays.Min(0, end), SharpArrays.Min(SharpArrays.Max(0, end), limits));
            // Example: with end 200, a zone from 120 down to −10 scales to 240 and −20, is held to
            // 200 and 0, and returns [0, 200].
            return new double[] { SharpArrays.MinReduce(limits), SharpArrays.MaxReduce(limits) };
        }
    }
}
