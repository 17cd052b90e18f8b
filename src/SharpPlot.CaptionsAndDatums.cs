/*
 * Holds SharpPlot's drawing state and the private service routines that turn it into axis
 * captions, datum lines, bar series, walks of chained segments and row windows. The routines read
 * the ch_ fields for styles, scales and fonts, and they either write to the shared PSB output or
 * return psb objects of their own. Some calls change shared state: CH_XBAR rotates the colour,
 * pattern and effect cycles and appends key definitions to ch_Kdef, and the datum routines advance
 * ch_DOffset. Positions are computed in plot units by subtracting the first calculated tick of an
 * axis and multiplying by that axis's scale. SharpArrays helpers take 1-based rows, columns and
 * positions, as the -1 adjustments throughout show.
 */
using System;
using System.Linq;
using System.Drawing;
using Garvirel;
using System.Data;
using System.Collections;

namespace Garvirel
{
    public partial class SharpPlot
    {
        #region private fields
        /// <summary>
        /// Axis line width. CH_XCAP and CH_YCAP add eight times it for clearance when style bit 8
        /// is set, and CH_XCAP passes it to CH_ASD for the exploded-axis stand-off.
        /// </summary>
        double ch_axesnib;
        /// <summary>
        /// Only the first element is read. It is the bar baseline in CH_XBAR and overrides the
        /// intercept for axes 12 and 22 in CH_AXISINT; when empty, the first calculated y tick or
        /// the intercept is used instead.
        /// </summary>
        double[] ch_baseline;
        double ch_baredgenib;
        /// <summary>
        /// When every element is 0, CH_XBAR makes each bar twice the value font size wide.
        /// Otherwise the values are multiplied by ch_Xscl and recycled over the data rows.
        /// </summary>
        double[] ch_barwidth;
        double ch_captionlinespacing;
        int ch_xcaptionfontdecor;
        Color ch_xcaptionfontcolour;
        double ch_xcaptionfontsize;
        int ch_xcaptionfontid;
        string ch_xcaptionformat;
        Color ch_datumcolour;
        int ch_datumline;
        double ch_datumnib;
        Color ch_datumfontcolour;
        double ch_datumfontsize;
        int ch_datumfontid;
        /// <summary>
        /// One string array per datum, cycled over the datums by Reshape, with each element one
        /// line of that datum's tag; empty means no tags are drawn.
        /// </summary>
        string[][] ch_datumtags;
        bool ch_serieskey;
        double ch_marginleft;
        /// <summary>
        /// Value that CH_WINDOW writes into the data cells of rows lying outside the window.
        /// </summary>
        double ch_missingvalue;
        int ch_xbarstyle;
        double ch_valuefontsize;
        int ch_valuestyle;
        /// <summary>
        /// Row window read by CH_WINDOW. The last two entries are the first and last rows kept
        /// (each raised to at least 1), a last entry of 0 means up to the final row, and entries
        /// all at or below 0 turn windowing off.
        /// </summary>
        int[] ch_window;
        string ch_xcaption;
        double[] ch_xdatum;
        double[] ch_xintercept;
        /// <summary>
        /// X style bits, tested with has(); CH_XCAP, CH_XDTM and CH_YCAP each read different bits
        /// of it.
        /// </summary>
        int ch_xstyle;
        /// <summary>
        /// Tick lengths, cycled over ch_xtickcalc and compared with the x datum threshold to decide
        /// which ticks also get datum lines.
        /// </summary>
        double[] ch_xticklen;
        /// <summary>
        /// Calculated x tick values. The first is the x origin that is subtracted from data before
        /// scaling by ch_Xscl.
        /// </summary>
        double[] ch_xtickcalc;
        /// <summary>
        /// Depth reserved for x labels. CH_XCAP moves captions past it, and CH_YCAP lifts its
        /// caption by it when x labels sit at the top.
        /// </summary>
        double ch_xlabeldepth;
        /// <summary>
        /// Calculated y tick values. The first is the y origin and the fallback bar baseline.
        /// </summary>
        double[] ch_ytickcalc;
        /// <summary>
        /// When not empty, CH_XCAP registers it with PSB.understone under the text XTrack: followed
        /// by this format.
        /// </summary>
        string ch_xtrackformat;

        string ch_Name;
        double[] ch_Area;
        /// <summary>
        /// Below 2, the datum routines add long ticks to the set datums; at 2 or above, only the
        /// set datums are drawn.
        /// </summary>
        double ch_State;
        /// <summary>
        /// Multiplier from x data differences to plot units; it also scales set bar widths.
        /// </summary>
        double ch_Xscl;
        double ch_Yscl;
        /// <summary>
        /// Running count of datums, advanced by CH_XDTM and CH_YDTM whenever they draw tags.
        /// </summary>
        int ch_DOffset;
        /// <summary>
        /// Key definitions in series order; CH_XBAR appends one per series when ch_serieskey is
        /// set.
        /// </summary>
        KeyDefinition[] ch_Kdef;
        /// <summary>
        /// Colour cycle. CH_XBAR uses the first entry and rotates the cycle by one per series, and
        /// the rotation stays in this field after the call.
        /// </summary>
        Color[] ch_Colours;
        /// <summary>
        /// Rotated in step with ch_Colours after each bar series; when empty, bars get no effect.
        /// </summary>
        int[] ch_Effects;
        /// <summary>
        /// Pattern cycle, headed and rotated like ch_Colours.
        /// </summary>
        int[] ch_Patterns;
        /// <summary>
        /// Shared output written by the caption and datum routines.
        /// </summary>
        psb PSB;
        double[] ch_3D;
        Color[] ch_altitude;
        Color[] ch_altitudecalc;
        double ch_arrowangle;
        int ch_arrowpattern;
        double ch_arrowsize;
        Color ch_axescolour;
        int ch_axesline;
        int ch_barlimit;
        int ch_barstyle;
        Color ch_blcolour;
        int ch_blline;
        double ch_blnib;
        int ch_boxplotstyle;
        int ch_bubblestyle;
        Color ch_captionfontcolour;
        int ch_captionfontdecor;
        int ch_captionfontid;
        double ch_captionfontsize;
        int ch_captionstyle;
        ChartChangedDelegate ch_ccd;
        Color[] ch_cellcolours;
        int[] ch_cellpatterns;
        int[,] ch_cellrc;
        double[] ch_cellsize;
        double ch_classinterval;
        int ch_cloudstyle;
        double[] ch_coefficients;
        Color[] ch_colourcycle;
        Color ch_contourcolour;
        Color ch_contourfontcolour;
        int ch_contourfontdecor;
        int ch_contourfontid;
        double ch_contourfontsize;
        int ch_contourline;
        double ch_contournib;
        int ch_contourstyle;
        int ch_datastyle;
        int ch_datumfontdecor;
        string ch_datumtagformat;
        string ch_demo;
        int ch_dialstyle;
        Color ch_edgecolour;
        int ch_edgeline;
        double ch_edgenib;
        int[] ch_effectcycle;
        int[] ch_effectids;
        string[] ch_effectqueue;
        string ch_equation;
        string ch_equationformat;
        int ch_equationindex;
        int ch_equationstyle;
        string ch_expired;
        int ch_feet;
        double[] ch_fittedvalues;
        double ch_flexibility;
        string ch_footnote;
        Color ch_footnotefontcolour;
        int ch_footnotefontdecor;
        int ch_footnotefontid;
        double ch_footnotefontsize;
        double ch_footnotelinespacing;
        int ch_footnotestyle;
        Color ch_framecolour;
        double ch_framenib;
        int ch_framepattern;
        int ch_framestyle;
        double ch_Fscl;
        int ch_ganttstyle;
        double ch_gap;
        Color ch_gridcolour;
        int ch_gridline;
        double ch_gridnib;
        int[] ch_groupby;
        int[] ch_groupfnlist;
        GroupByFunction ch_groupfunction;
        double ch_groupgap;
        int[][] ch_groupindex;
        string[][] ch_groupinto;
        string[][] ch_grouplabels;
        double ch_gutter;
        int ch_gutterdflt;
        string ch_heading;
        Color ch_headingfontcolour;
        int ch_headingfontdecor;
        int ch_headingfontid;
        double ch_headingfontsize;
        double ch_headinglinespacing;
        double[] ch_headingnudge;
        int ch_headingstyle;
        double ch_HFS;
        int ch_histogramstyle;
        double ch_iallowance;
        int ch_ID;
        double[] ch_idatarange;
        string ch_iformat;
        double[] ch_iintercept;
        Color ch_ilabelfontcolour;
        int ch_ilabelfontdecor;
        int ch_ilabelfontid;
        double ch_ilabelfontsize;
        string[] ch_ilabels;
        int ch_inches;
        double ch_indexorigin;
        double[] ch_irange;
        double ch_Iscl;
        int ch_istyle;
        double[] ch_itick;
        double[] ch_itickcalc;
        int ch_itickstyle;
        Zone[] ch_izones;
        Color ch_keycolour;
        bool ch_keydone;
        Color ch_keyfontcolour;
        int ch_keyfontdecor;
        int ch_keyfontid;
        double ch_keyfontsize;
        string ch_keyformat;
        double[] ch_keyframe;
        double ch_keygap;
        int[] ch_keyindices;
        int ch_keylimit;
        double ch_keylinespacing;
        double ch_keynib;
        double[] ch_keynudge;
        int ch_keypattern;
        string[][] ch_keys;
        int ch_keystyle;
        Color ch_labelfontcolour;
        int ch_labelfontdecor;
        int ch_labelfontid;
        double ch_labelfontsize;
        double ch_labellinespacing;
        bool[] ch_labelmask;
        int ch_labelstyle;
        int[] ch_linecycle;
        int[] ch_Lines;
        double ch_marginbottom;
        double ch_marginright;
        double ch_margintop;
        int[] ch_markercycle;
        int[] ch_Markers;
        double[] ch_markerscales;
        double ch_meshdensity;
        int ch_minmaxstyle;
        Color[] ch_mkrclr;
        bool ch_modelfitkey;
        double[] ch_modelspan;
        double[] ch_nibcycle;
        double[] ch_Nibs;
        string ch_notapplicable;
        double ch_notebaseline;
        Color ch_notebkgdcolour;
        double ch_notebkgdnib;
        int ch_notebkgdpattern;
        Color ch_notefontcolour;
        int ch_notefontdecor;
        int ch_notefontid;
        double ch_notefontsize;
        double ch_notelinespacing;
        double[] ch_notenudge;
        int ch_notestyle;
        double ch_Nscl;
        double[] ch_OFS;
        int[] ch_orderoffit;
        string[] ch_pagelabels;
        bool ch_paintedpaper;
        Color ch_papercolour;
        double ch_papernib;
        int ch_paperpattern;
        double[] ch_papersize;
        Color ch_paritycolour;
        double ch_paritylimit;
        Color ch_paritylimitcolour;
        int ch_paritylimitline;
        double ch_paritylimitnib;
        int ch_parityline;
        double ch_paritynib;
        int ch_paritystyle;
        Color ch_parityzonecolour;
        double ch_parityzonenib;
        int ch_parityzonepattern;
        int[] ch_patterncycle;
        double ch_perspective;
        double[] ch_piecentre;
        int ch_pieradius;
        double ch_piestartangle;
        int ch_piestyle;
        Color ch_plotbkgdcolour;
        double ch_plotbkgdnib;
        int ch_plotbkgdpattern;
        int ch_plotstyle;
        int ch_polarstyle;
        int ch_resetoptions;
        double[] ch_residuals;
        int ch_responsestyle;
        int ch_save3Dinfo;
        int ch_scatterstyle;
        string[] ch_Series;
        int ch_SID;
        char ch_softhyphen;
        int[] ch_splitby;
        int[][] ch_splitindex;
        string[][] ch_splitinto;
        string[][] ch_splitlabels;
        int ch_stepstyle;
        string ch_subhead;
        Color ch_subheadfontcolour;
        int ch_subheadfontdecor;
        int ch_subheadfontid;
        double ch_subheadfontsize;
        double[] ch_tableposition;
        int ch_tablestyle;
        double ch_tease;
        double ch_tickwidth;
        string ch_titlebar;
        double ch_toweraspect;
        int ch_towerlimit;
        int[] ch_towerpatterns;
        int ch_towerstyle;
        int ch_tracestyle;
        double[,] ch_trellisbbx;
        int ch_trellispointer;
        int ch_trellisstyle;
        bool ch_trendlinekey;
        int ch_trianglestyle;
        double ch_valueangle;
        Color ch_valuefontcolour;
        int ch_valuefontdecor;
        int ch_valuefontid;
        double ch_valuelinespacing;
        double[] ch_valuenudge;
        string ch_valuetagformat;
        string[][] ch_valuetags;
        int ch_vectorstyle;
        int ch_vennstyle;
        string ch_version;
        double[] ch_viewpoint;
        int[] ch_wallpatterns;
        double[] ch_weights;
        bool[] ch_where;
        double ch_xangle;
        double[] ch_xdatarange;
        string ch_xdateformat;
        string ch_xdateformatdflt;
        /// <summary>
        /// X datum threshold for tick lengths. A negative value means no tick becomes a datum (see
        /// CreateDatumThreshold).
        /// </summary>
        double ch_xdatumthreshold;
        double ch_xfactor;
        double[] ch_xgrid;
        double ch_xgridthreshold;
        Color ch_xlabelfontcolour;
        int ch_xlabelfontdecor;
        int ch_xlabelfontid;
        double ch_xlabelfontsize;
        string ch_xlabelformat;
        double[] ch_xlabelnudge;
        string[][] ch_xlabels;
        int ch_xminorticks;
        double[] ch_xrange;
        double[] ch_xtick;
        bool ch_xtickpreset;
        int ch_xtickstyle;
        string ch_xtimeformat;
        Zone[] ch_xzones;
        int ch_yards;
        string ch_ycaption;
        Color ch_ycaptionfontcolour;
        int ch_ycaptionfontdecor;
        int ch_ycaptionfontid;
        double ch_ycaptionfontsize;
        string ch_ycaptionformat;
        double[] ch_ydatarange;
        string ch_ydateformat;
        double[] ch_ydatum;
        double ch_ydatumthreshold;
        double ch_yfactor;
        double[] ch_ygrid;
        double ch_ygridthreshold;
        double[] ch_yintercept;
        Color ch_ylabelfontcolour;
        int ch_ylabelfontdecor;
        int ch_ylabelfontid;
        double ch_ylabelfontsize;
        string ch_ylabelformat;
        double[] ch_ylabelnudge;
        string[][] ch_ylabels;
        /// <summary>
        /// X position from which CH_YCAP places a left caption, bounded by the left margin.
        /// </summary>
        double ch_ylabelwidthleft;
        double ch_ylabelwidthright;
        int ch_yminorticks;
        double[] ch_yrange;
        /// <summary>
        /// Y style bits; CH_YCAP and CH_YDTM read bits 8, 16, 0x2000, 0x4000, 0x20000 and 0x40000
        /// of it.
        /// </summary>
        int ch_ystyle;
        double[] ch_ytick;
        double[] ch_yticklen;
        bool ch_ytickpreset;
        int ch_ytickstyle;
        string ch_ytimeformat;
        string ch_ytrackformat;
        Zone[] ch_yzones;
        string ch_zcaption;
        Color ch_zcaptionfontcolour;
        int ch_zcaptionfontdecor;
        int ch_zcaptionfontid;
        double ch_zcaptionfontsize;
        string ch_zcaptionformat;
        double[] ch_zdatarange;
        double[] ch_zdatum;
        double ch_zfactor;
        string ch_zformat;
        double[] ch_zintercept;
        Color ch_zlabelfontcolour;
        int ch_zlabelfontdecor;
        int ch_zlabelfontid;
        double ch_zlabelfontsize;
        string[] ch_zlabels;
        double[] ch_zrange;
        double ch_Zscl;
        int ch_zstyle;
        double[] ch_ztick;
        double[] ch_ztickcalc;
        bool ch_ztickpreset;
        int ch_ztickstyle;
        double[] ch_zvalues;
        Zone[] ch_zzones;
        ArrayList PG;
        #endregion

        #region ch_xcaption
        #endregion

        #region private methods
        /// <summary>
        /// Service function that chains the segments of each series into continuous walks.
        /// </summary>
        /// <param name="zxyxy">Segment rows: series in column 1, start x and y in columns 2 and 3, end x and y
        /// in columns 4 and 5</param>
        /// <param name="cv">Series to analyse</param>
        /// <param name="xy">Preferred start x and y values</param>
        /// <returns>One row per point: walk number, plot x, plot y and series.</returns>
        double[,] CH_WALK(double[,] zxyxy, double[] cv, int[] xy)
        {
            bool merged;
            bool[] startMatches, joinMatches, tailMatches;
            int row, walkNo, pos;
            int[] seriesRows, allRows, walkRows;
            double walkId;
            double[] tail;
            double[,] work, chain, walks;
            double series;
            // The result starts with no rows and four columns. Each walk appends its points as
            // rows of walk number, x, y and series.
            walks = SharpArrays.Reshape(new int[] { 0, 4 }, 0d);
            // make a modifiable copy
            work = (double[,])zxyxy.Clone();
            // Keeps only the requested series that have at least one segment row, in the order
            // they are given in cv.
            cv = SharpArrays.Compress(SharpArrays.MemberOf(cv, SharpArrays.Index(work, null, 1)), cv);
            // Row numbers run from 1 to the row count, matching the 1-based positions SharpArrays
            // takes.
            allRows = SharpArrays.Range(SharpArrays.Rows(work));
            walkNo = 1;
            foreach (double id in cv)
            {
                series = id;
                // Each pass builds one walk for the current series. The do-while repeats until no
                // segment of that series is left in work.
                do
                {
                    // get head of a new walk
                    seriesRows = SharpArrays.Compress(SharpArrays.EQ(series, SharpArrays.Index(work, null, (1))), allRows);
                    // Prefers as head a segment whose start matches the preferred start given by
                    // xy. IndexOf returns a 1-based position into seriesRows, hence the -1.
                    if (SharpArrays.OrReduce(startMatches = SharpArrays.Or(SharpArrays.MemberOf(SharpArrays.Index(work, seriesRows, 2), SharpArrays.Join(1, xy[0])), SharpArrays.OrReduce(SharpArrays.MemberOf(SharpArrays.Index(work, seriesRows, 3), SharpArrays.Join(1, xy[1]))))))
                    {
                        row = seriesRows[SharpArrays.IndexOf(startMatches, true) - 1];
                        // The chain starts with the head's start point stored as x, y, series;
                        // tail holds the head's end point, where the chain must continue.
                        chain = SharpArrays.Reshape(new int[] { 1, 3 }, SharpArrays.Index(work, row, new int[] { 2, 3, 1 }));
                        tail = SharpArrays.Index(work, row, new int[] { 4, 5 });
                    }
                    else
                    {
                        // With no preferred start, the first row of the series still left is the
                        // head.
                        row = SharpArrays.First(seriesRows);
                        chain = SharpArrays.Reshape(new int[] { 1, 3 }, SharpArrays.Index(work, row, new int[] { 2, 3, 1 }));
                        tail = SharpArrays.Index(work, row, new int[] { 4, 5 });
                    }
                    // Overwrites the whole row with -32768 so the segment cannot be matched again
                    // and no longer counts for its series in the do-while test.
                    MatrixAmendAcross(work, row, null, -32768);
                    // Extends the chain one segment per pass: first it looks for a segment
                    // starting at the tail, then for one ending there, and it stops when neither
                    // exists.
                    while (true)
                    {
                        // Forward match needs both start x and start y to equal the tail. That
                        // segment's start point is appended and its end becomes the new tail.
                        if (SharpArrays.OrReduce(joinMatches = SharpArrays.AndEQ(SharpArrays.Index(work, seriesRows, new int[] { 2, 3 }), tail)))
                        {
                            row = seriesRows[SharpArrays.IndexOf(joinMatches, true) - 1];
                            chain = SharpArrays.JoinFirst(chain, SharpArrays.Index(work, row, new int[] { 2, 3, 1 }));
                            tail = SharpArrays.Index(work, row, new int[] { 4, 5 });
                            MatrixAmendAcross(work, row, null, -32768);
                        }
                        else
                        {
                            // Backward match on end x and y; when there is none, the chain is
                            // complete.
                            if (!SharpArrays.OrReduce(joinMatches = SharpArrays.AndEQ(SharpArrays.Index(work, seriesRows, new int[] { 4, 5 }), tail)))
                            {
                                break;
                            }
                            row = seriesRows[SharpArrays.IndexOf(joinMatches, true) - 1];
                            // matched by its end: join it reversed
                            chain = SharpArrays.JoinFirst(chain, SharpArrays.Index(work, row, new int[] { 4, 5, 1 }));
                            tail = SharpArrays.Index(work, row, new int[] { 2, 3 });
                            MatrixAmendAcross(work, row, null, -32768);
                        }
                    }
                    // Adds the final tail, so a chain of n segments holds n+1 points. For example,
                    // segments (0,0)-(1,0) and (1,0)-(1,1) of series 7 give points (0,0,7),
                    // (1,0,7) and (1,1,7).
                    chain = SharpArrays.JoinFirst(chain, SharpArrays.Join(tail, series));
                    merged = false;
                    // A new chain may join an existing walk at that walk's first point instead of
                    // starting a walk of its own.
                    if (!SharpArrays.IsEmpty(walks))
                    {
                        // Finds the first row of each walk numbered 1 to walkNo-1, which is the
                        // first point of every walk so far.
                        walkRows = SharpArrays.IndexOf(SharpArrays.Index(walks, null, 1), SharpArrays.Range(walkNo - 1));
                        // Compares each walk's first point, as x, y and series, with the chain's
                        // last point.
                        tailMatches = SharpArrays.AndEQ(SharpArrays.Index(walks, walkRows, new int[] { 2, 3, 4 }), SharpArrays.Ravel(SharpArrays.Take(-1, chain, 1)));
                        if (SharpArrays.OrReduce(tailMatches))
                        {
                            // pos is the 0-based row of the first matching walk head, so Take(pos)
                            // keeps exactly the rows before it.
                            pos = -1 + SharpArrays.First(SharpArrays.Compress(tailMatches, walkRows));
                            walkId = walks[pos + 1 - 1, 0];
                            // Inserts the chain, without its last point, just before that walk's
                            // head and under that walk's number. The chain then leads into the
                            // walk and the shared point appears only once.
                            walks = SharpArrays.JoinFirst(SharpArrays.Take(pos, walks, 1), SharpArrays.JoinFirst(SharpArrays.Join(walkId, SharpArrays.Drop(-1, chain, 1)), SharpArrays.Drop(pos, walks, 1)));
                            merged = true;
                        }
                        else
                        {
                            // Failing that, the chain's first point is compared with each walk's
                            // first point.
                            tailMatches = SharpArrays.AndEQ(SharpArrays.Index(walks, walkRows, new int[] { 2, 3, 4 }), SharpArrays.Ravel(SharpArrays.Take(1, chain, 1)));
                            if (SharpArrays.OrReduce(tailMatches))
                            {
                                pos = -1 + SharpArrays.First(SharpArrays.Compress(tailMatches, walkRows));
                                walkId = walks[pos + 1 - 1, 0];
                                // Here the chain is reversed first, so its shared first point
                                // comes last and is dropped; the remaining points then run into
                                // the walk's head.
                                walks = SharpArrays.JoinFirst(SharpArrays.Take(pos, walks, 1), SharpArrays.JoinFirst(SharpArrays.Join(walkId, SharpArrays.Drop(-1, SharpArrays.ReverseFirst(chain), 1)), SharpArrays.Drop(pos, walks, 1)));
                                merged = true;
                            }
                        }
                        // No join was found, so the chain becomes a new walk under the next
                        // number.
                        if (!merged)
                        {
                            walks = SharpArrays.JoinFirst(walks, SharpArrays.Join(walkNo, chain));
                            walkNo = walkNo + 1;
                        }
                    }
                    else
                    {
                        // The first chain of the whole call starts walk 1.
                        walks = SharpArrays.JoinFirst(walks, SharpArrays.Join(walkNo, chain));
                        walkNo = walkNo + 1;
                    }
                }
                while (SharpArrays.MemberOf(series, SharpArrays.Index(work, null, 1)));
            }
            // Walks are numbered from 1 in order of creation. A chain that joins a walk lies
            // directly before that walk's former head.
            return walks;
        }
        /// <summary>
        /// Writes one value into every column of the 1-based row rows and returns that value.
        /// CH_WALK uses it to mark a segment row as consumed.
        /// </summary>
        static int MatrixAmendAcross(double[,] target, int rows, int[] elided, int data)
        {
            for (int x = 0; x < SharpArrays.Cols(target); x++)
            {
                target[rows - 1, x] = data;
            }
            return data;
        }
        /// <summary>
        /// Writes data[x] into each column x of the 1-based row rows of target.
        /// </summary>
        static double[] MatrixAmendAcross(double[,] target, int rows, int[] elided, double[] data)
        {
            for (int x = 0; x < SharpArrays.Cols(target); x++)
            {
                // data must hold at least as many values as target has columns, or the index goes
                // out of range.
                target[rows - 1, x] = data[x];
            }
            return data;
        }
        /// <summary>
        /// Service function that sets the data rows outside the window to the missing value.
        /// </summary>
        /// <param name="flg">number of leading columns left untouched</param>
        /// <param name="data">data to process</param>
        /// <returns>double[,]</returns>
        double[,] CH_WINDOW(int flg, int[,] data)
        {
            // Integer data is promoted to double and handled by the double overload.
            return CH_WINDOW(flg, SharpArrays.Promote(data));
        }
        /// <summary>
        /// Service function that sets the data rows outside the window to the missing value.
        /// </summary>
        /// <param name="flg">number of leading columns left untouched</param>
        /// <param name="data">data to process</param>
        /// <returns>double[,]</returns>
        double[,] CH_WINDOW(int flg, double[,] data)
        {
            // When every ch_window entry is at or below 0, there is no window and data comes back
            // untouched.
            if (SharpArrays.AndReduce(SharpArrays.GE(0, ch_window)))
            {
                return data;
            }
            int[] bounds;
            int[] shape = SharpArrays.Shape(data);
            int[] rows, cols;
            // The bounds are the last two window entries, each raised to at least 1, taken as the
            // first and last kept rows.
            bounds = SharpArrays.Max(new int[] { 1 }, SharpArrays.Take(-2, ch_window));
            // A last entry of 0 keeps everything from the first bound to the final row; for
            // example, ch_window [4,0] on 10 rows keeps rows 4 to 10.
            if (ch_window[ch_window.Length - 1] == 0)
            {
                bounds[1] = shape[0];
            }
            // The first bound is compared with the row count; when it
            // exceeds it, when the bounds are reversed, or when no columns lie beyond flg, data is
            // returned as given.
            if (bounds[0] > shape[0] || bounds[0] > bounds[1] || flg >= shape[1])
            {
                return data;
            }
            rows = SharpArrays.Range(shape[0]);
            // Removes the kept rows from the full list. Reverse then minus-reduce gives
            // bounds[1]-bounds[0], so bounds 3 and 5 give 2 + (1,2,3) = 3,4,5, leaving rows 1, 2
            // and 6 to 10 on a 10-row matrix.
            rows = SharpArrays.Without(rows, SharpArrays.Plus(bounds[0] - 1, SharpArrays.Range(1 + SharpArrays.MinusReduce(SharpArrays.Reverse(bounds)))));
            // Only columns after the first flg are blanked; with flg 1, the x column survives in
            // every row.
            cols = SharpArrays.Drop(flg, SharpArrays.Range(shape[1]));
            // Amends data in place and returns the same array, so the caller's matrix changes as
            // well.
            MatrixAmend(data, rows, cols, ch_missingvalue);
            return data;
        }
        /// <summary>
        /// Writes data into every cell at the listed 1-based rows and columns; an empty row or
        /// column list changes nothing.
        /// </summary>
        static double MatrixAmend(double[,] target, int[] rowvec, int[] colvec, double data)
        {
            for (int i = 0; i < rowvec.Length; i++)
            {
                for (int j = 0; j < colvec.Length; j++)
                {
                    target[rowvec[i] - 1, colvec[j] - 1] = data;
                }
            }
            return data;
        }
        /// <summary>
        /// Service function that keeps the rows whose columns 3 and 2 differ, restricted to the given columns.
        /// </summary>
        /// <param name="cols">columns to return</param>
        /// <param name="xyy">graph data</param>
        /// <returns>double[,]</returns>
        double[,] CH_WSK(int[] cols, double[,] xyy)
        {
            // A row is kept only when its column 3 differs from column 2. For example, (1,4,4) is
            // dropped and (1,4,6) is kept, and the selected columns of the kept rows are returned.
            bool[] keep = SharpArrays.NE(SharpArrays.Index(xyy, null, 3), SharpArrays.Index(xyy, null, 2));
            return SharpArrays.CompressFirst(keep, SharpArrays.Index(xyy, null, cols));
        }
        /// <summary>
        /// Service function that draws the bars of each series and their value labels.
        /// </summary>
        /// <param name="DATA">x values in column 1 followed by one column per series</param>
        /// <returns>the bar output and the value label output</returns>
        psb[] CH_XBAR(double[,] DATA)
        {
            bool lastSeries, showValues;
            bool[] fits;
            int cols, rows, pattern;
            int[] effects, flipped;
            double baseline;
            // Without a set baseline, bars start at the first calculated y tick, which is the y
            // origin.
            if (SharpArrays.IsEmpty(ch_baseline))
            {
                baseline = ch_ytickcalc[0];
            }
            else
            {
                baseline = ch_baseline[0];
            }
            double valueOffset;
            double[] values, widths;
            // All-zero widths mean every bar is twice the value font size wide, for example 14 for
            // a font size of 7. Otherwise each width is scaled to plot units.
            if (SharpArrays.AndEQ(0, ch_barwidth))
            {
                widths = SharpArrays.Ravel(2 * ch_valuefontsize);
            }
            else
            {
                widths = SharpArrays.Times(ch_Xscl, ch_barwidth);
            }
            double[] bases;
            double[,] bars, yData, anchors;
            string[][] tags;
            psb barOut = new psb();
            psb valueOut = new psb();
            barOut.note("XBars ... ");
            // Without bar style bit 16, a baseline column is inserted after the x column so the
            // first series bar rises from the baseline. With the bit set, DATA's second column
            // already gives the first bar's bottom.
            if (SharpArrays.Not(has(ch_xbarstyle, 16)))
            {
                DATA = SharpArrays.Join(SharpArrays.Index(DATA, null, 1), SharpArrays.Join(baseline, SharpArrays.Drop(1, DATA, 2)));
            }
            // yData drops the x column, so yData column col is DATA column col+1, the top of the
            // bar drawn for col.
            yData = SharpArrays.Drop(1, DATA, 2);
            rows = SharpArrays.Rows(DATA);
            // Column count of DATA after any baseline insertion.
            cols = SharpArrays.First(SharpArrays.Drop(1, SharpArrays.Shape(DATA)));
            // Widths are recycled to one per row.
            widths = SharpArrays.Reshape(rows, widths);
            showValues = has(ch_valuestyle, 1);
            int tagCount = new int();
            System.Drawing.Color colour;
            KeyDefinition key;
            string[][] blankTags;
            blankTags = new string[][] { new string[] { "" } };
            tags = SharpArrays.Reshape(tagCount, blankTags);
            // col runs from 2 to cols-1. Each bar spans DATA column col to column col+1, so
            // consecutive columns serve as bottom and top.
            foreach (int _col in SharpArrays.Drop(1, SharpArrays.Range(cols - 1)))
            {
                int col = _col;
                // Each row becomes x, bottom, x, top before scaling.
                bars = SharpArrays.Index(DATA, null, SharpArrays.Join(1, SharpArrays.Join(col, SharpArrays.Join(1, 1 + col))));
                values = SharpArrays.Index(yData, null, col);
                // Subtracting the first x and y ticks and multiplying by the scales turns data
                // into plot units.
                bars = SharpArrays.Minus(bars, SharpArrays.Reshape(4, SharpArrays.Join(ch_xtickcalc[0], ch_ytickcalc[0])), 2);
                bars = SharpArrays.Times(bars, SharpArrays.Reshape(4, SharpArrays.Join(ch_Xscl, ch_Yscl)), 2);
                // Adds -w/2 and +w/2 to the two x values; for example, centre 100 and width 20
                // give a bar from 90 to 110.
                bars = SharpArrays.Plus(bars, OuterTimes(widths, new double[] { -0.5, 0, 0.5, 0 }));
                // bars drawn downwards have their ends swapped
                flipped = SharpArrays.Where(SharpArrays.GT(SharpArrays.Index(bars, null, 2), SharpArrays.Index(bars, null, 4)), rows);
                MatrixAmend(bars, flipped, new int[] { 2, 4 }, SharpArrays.Index(bars, flipped, new int[] { 4, 2 }));
                // Each series takes the head of the colour, pattern and effect cycles, which are
                // rotated at the end of the pass.
                colour = ch_Colours[0];
                pattern = ch_Patterns[0];
                if (SharpArrays.IsEmpty(ch_Effects))
                {
                    effects = new int[] { };
                }
                else
                {
                    effects = SharpArrays.Take(1, ch_Effects);
                }
                CH_SERIES(barOut, 2, 0, 1, SharpArrays.Rows(bars));
                barOut.pB(bars, colour, pattern, ch_baredgenib, effects);
                // Value labels are drawn for every series when value style bit 1 is set, and
                // otherwise only on the pass for the last column.
                if (showValues || col == -1 + cols)
                {
                    if (showValues)
                    {
                        // Shown values are anchored 1.6 value font sizes below the bar top;
                        // without them the offset is 0. In both cases, a bar fits only where its
                        // top lies above its bottom.
                        valueOffset = 1.6 * ch_valuefontsize;
                        fits = SharpArrays.LT(0 * (1.4 * ch_valuefontsize), SharpArrays.MinusReduce(SharpArrays.Index(bars, null, new int[] { 4, 2 })));
                    }
                    else
                    {
                        valueOffset = 0;
                        fits = SharpArrays.LT(0, SharpArrays.MinusReduce(SharpArrays.Index(bars, null, new int[] { 4, 2 })));
                    }
                    // The anchor x is the middle of the bar and the anchor y is the top less the
                    // offset. The bar bottoms go along as bases.
                    anchors = SharpArrays.Join(SharpArrays.Times(0.5, SharpArrays.PlusReduce(SharpArrays.Index(bars, null, new int[] { 1, 3 }))), SharpArrays.Minus(SharpArrays.Index(bars, null, new int[] { 4 }), valueOffset));
                    bases = SharpArrays.Index(bars, null, 2);
                    lastSeries = col == cols - 1;
                    // Each series' label output is chained onto valueOut, and bit 4096 of the bar
                    // style is passed on to CH_VALUES.
                    valueOut.Chain(CH_VALUES(values, tags, anchors, 0.5, fits, SharpArrays.Reshape(values.Length, SharpArrays.Promote(valueOffset)), 0, bases, lastSeries, colour, has(ch_xbarstyle, 4096)));
                }
                // With a series key, each series adds a bar key entry in its colour and pattern,
                // edged when the bar edge nib is positive.
                if (ch_serieskey)
                {
                    key = new KeyDefinition(2, colour, pattern);
                    key.Edged = ch_baredgenib > 0;
                    ch_Kdef = inlineJoin(ch_Kdef, key);
                }
                // Rotating by one makes the next series use the next colour, pattern and effect;
                // the rotated arrays stay in the fields after the call.
                ch_Colours = (System.Drawing.Color[])SharpArrays.Rotate(1, ch_Colours);
                ch_Patterns = SharpArrays.Rotate(1, ch_Patterns);
                ch_Effects = SharpArrays.Rotate(1, ch_Effects);
                CH_NEXTSERIES(barOut);
            }
            // Element 0 holds the bars and element 1 holds the value labels of all series.
            return new psb[] { barOut, valueOut };
        }
        /// <summary>
        /// Writes the x-axis caption below and/or above the plot, or beside the right end of the
        /// axis, after registering any x track format. The caption is wrapped to the room
        /// available, and each drawn copy gets a hotspot named XCaption.
        /// </summary>
        void CH_XCAP(bool bDissected)
        {
            bool sideCaption, atTop;
            bool[] sides;
            int decor, lineCount;
            double xPos, lineSpacing, width, height, align, fontSize, yOrigin, standOff, wrapWidth;
            double[] lineYs, extent, dims, hotspot;
            double[,] positions;
            string[] lines;
            // The track format is registered even when no caption is set.
            if (!SharpArrays.IsEmpty(ch_xtrackformat))
            {
                PSB.understone(ch_Name, "XTrack:" + ch_xtrackformat, 106, new double[4]);
            }
            if (SharpArrays.IsEmpty(ch_xcaption))
            {
                return;
            }
            PSB.note("X-Caption: text and effects");
            PSB.settext(ch_xcaptionfontcolour, ch_xcaptionfontsize, ch_xcaptionfontid);
            CH_EFFECTS(PSB, "XCaption");
            dims = getAvailableArea();
            width = dims[0];
            height = dims[1];
            lineSpacing = CH_LINESPACING(ch_captionlinespacing, ch_xcaptionfontsize);
            // Bit 4096 puts the caption beside the axis end, bit 262144 moves it to the top, and
            // bit 524288 draws it on both sides.
            sideCaption = has(ch_xstyle, 4096);
            atTop = has(ch_xstyle, 262144);
            sides = SharpArrays.Or(has(ch_xstyle, 524288), SharpArrays.Join(!atTop, atTop));
            yOrigin = 0;
            standOff = 0;
            // When the x axis crosses inside the plot at a y intercept, the caption follows it.
            // Otherwise, unless bit 1048576 is set, it keeps the exploded-axis stand-off.
            if (CH_AXISINT(2, !has(ch_xstyle, 16777216)))
            {
                yOrigin = CH_INTOFS(2, true, 0);
            }
            else
            {
                if (!has(ch_xstyle, 1048576))
                {
                    standOff = CH_ASD(ch_axesnib, bDissected);
                }
            }
            decor = ch_xcaptionfontdecor;
            fontSize = ch_xcaptionfontsize;
            if (sideCaption)
            {
                align = 0;
                // A side caption starts 0.8 font sizes past the right end of the plot,
                // left-aligned. It wraps to ch_Area[2] minus ch_Area[0], the left margin and xPos
                // plus half a font size, never below 0; for example, 600, 0, 50, 408 and font 10
                // leave 137.
                xPos = 0.8 * ch_xcaptionfontsize + width;
                if (has(ch_xstyle, 8))
                {
                    xPos += ch_axesnib * 8;
                }
                wrapWidth = ch_Area[2] - (ch_Area[0] + ch_marginleft);
                wrapWidth = SharpArrays.Max(0, wrapWidth - (xPos + ch_xcaptionfontsize * 0.5));
            }
            else
            {
                // Otherwise bit 2048 centres the caption on the axis and the default right-aligns
                // it at the axis end; for example, width 400 gives x 200 or 400.
                if (has(ch_xstyle, 2048))
                {
                    align = 0.5;
                }
                else
                {
                    align = 1;
                }
                xPos = align * width;
                wrapWidth = width;
            }
            // xfmtsplit applies the caption format and wraps to wrapWidth, giving one string per
            // line.
            lines = SharpArrays.Ravel(xfmtsplit(ch_xcaptionformat, ch_xcaption, ch_xcaptionfontid, ch_xcaptionfontsize, wrapWidth));
            lineCount = lines.Length;
            dims = CH_METRIC(lines, ch_xcaptionfontsize, ch_xcaptionfontid, lineSpacing, PSB);
            // The extent is 0, 0, the first CH_METRIC value and 0.8 times the second; the hotspots
            // use it.
            extent = SharpArrays.Join(new int[] { 0, 0 }, SharpArrays.Times(dims, new double[] { 1, 0.8 }));
            if (sides[0])
            {
                // Bottom lines descend from yOrigin by one lineSpacing each; with 2 lines and
                // spacing 12, the offsets are 0 and -12.
                lineYs = SharpArrays.Minus(yOrigin, SharpArrays.Join(0, SharpArrays.Times(lineSpacing, SharpArrays.Range(lineCount - 1))));
                if (sideCaption)
                {
                    // A side caption is centred on the axis line by raising the block by half its
                    // height less a quarter font size.
                    lineYs = SharpArrays.Plus(lineYs, 0.5 * (lineSpacing * (lineCount - 1)) - 0.25 * ch_xcaptionfontsize);
                }
                else
                {
                    lineYs = SharpArrays.Minus(lineYs, 1.4 * ch_xcaptionfontsize + SharpArrays.Max(ch_xlabeldepth, tallestTick()));
                }
                // The stand-off moves the bottom caption further down, away from an exploded axis.
                positions = SharpArrays.Laminate(1.5, xPos, SharpArrays.Minus(lineYs, standOff));
                // The hotspot spans the text width around the aligned x, from the last line up by
                // the extent height.
                hotspot = SharpArrays.Join(xPos - align * extent[2], SharpArrays.Join(SharpArrays.Take(-1, lineYs), SharpArrays.Join(xPos + (extent[2] - align * extent[2]), SharpArrays.Plus(SharpArrays.Take(-1, lineYs), extent[3]))));
                CH_HOTSPOT(PSB, hotspot, "XCaption");
                PSB.ptxt(lines, positions, align, decor, fontSize);
            }
            if (sides[1])
            {
                // The top copy measures from the plot's top edge.
                yOrigin = height;
                lineYs = SharpArrays.Minus(yOrigin, SharpArrays.Join(0, SharpArrays.Times(lineSpacing, SharpArrays.Range(lineCount - 1))));
                if (sideCaption)
                {
                    lineYs = SharpArrays.Plus(lineYs, 0.5 * (lineSpacing * (lineCount - 1)) - 0.25 * ch_xcaptionfontsize);
                }
                else
                {
                    // Above the axis, the block is lifted past the x labels and by 1.1 font sizes
                    // per extra line, so the last line sits lowest, just above the labels.
                    lineYs = SharpArrays.Plus(lineYs, 0.6 * ch_xcaptionfontsize + ch_xlabeldepth);
                    lineYs = SharpArrays.Plus(lineYs, 1.1 * (ch_xcaptionfontsize * (lineCount - 1)));
                }
                positions = SharpArrays.Laminate(1.5, xPos, SharpArrays.Plus(lineYs, standOff));
                // This hotspot runs back from xPos by the text width and starts 0.2 font sizes
                // below the last line.
                hotspot = SharpArrays.Plus(extent, SharpArrays.Reshape(4, SharpArrays.Join(xPos - dims[0], SharpArrays.Minus(SharpArrays.Take(-1, lineYs), 0.2 * ch_xcaptionfontsize))));
                CH_HOTSPOT(PSB, hotspot, "XCaption");
                PSB.ptxt(lines, positions, align, decor, fontSize);
            }
        }
        /// <summary>
        /// Service function draws any X datum line(s) and their tags. The datums are the set ones plus, unless
        /// in advanced mode, the long ticks.
        /// </summary>
        /// <param name="bFramed">whether the chart is framed</param>
        void CH_XDTM(bool bFramed)
        {
            bool lineFlag;
            bool[] visible, longTicks;
            double width, height, yStart, threshold, fontSize, tagOffset, shift, pitch;
            double[] xPos, area;
            // Works on a copy so that adding tick datums leaves ch_xdatum unchanged.
            double[] datums = (double[])ch_xdatum.Clone();
            threshold = CreateDatumThreshold(1);
            if (ch_State < 2)
            {
                // Tick lengths are recycled over the ticks. For example, lengths [2,1] on 5 ticks
                // give 2,1,2,1,2, so with threshold 2, ticks 1, 3 and 5 qualify before the
                // exclusion below.
                longTicks = SharpArrays.GE(SharpArrays.Reshape(ch_xtickcalc.Length, ch_xticklen), threshold);
                if (SharpArrays.OrReduce(longTicks))
                {
                    double[] tickDatums = SharpArrays.Compress(longTicks, ch_xtickcalc);
                    // A tick at the x intercept, or at the first tick when no intercept is set, is
                    // dropped so no datum is drawn over the axis there.
                    if (!SharpArrays.IsEmpty(ch_xintercept))
                    {
                        tickDatums = SharpArrays.Without(tickDatums, ch_xintercept);
                    }
                    else
                    {
                        tickDatums = SharpArrays.Without(tickDatums, SharpArrays.First(ch_xtickcalc));
                    }
                    datums = SharpArrays.Join(datums, tickDatums);
                }
            }
            if (!SharpArrays.IsEmpty(datums))
            {
                area = getAvailableArea();
                width = area[0];
                height = area[1];
                // Datum values become plot x positions; for example, datum 30, first tick 10 and
                // scale 5 give 100.
                xPos = SharpArrays.Times(ch_Xscl, SharpArrays.Minus(datums, ch_xtickcalc[0]));
                lineFlag = true;
                // With x style bit 16, datums outside 0 to width are dropped. visible keeps the
                // mask so tags stay paired with their own datums.
                if (has(ch_xstyle, 16))
                {
                    visible = SharpArrays.And(SharpArrays.GE(xPos, 0), SharpArrays.LE(xPos, width));
                    xPos = SharpArrays.Compress(visible, xPos);
                }
                else
                {
                    visible = SharpArrays.Reshape(xPos.Length, true);
                }
                if (!SharpArrays.IsEmpty(xPos))
                {
                    // Lines start at the offset CH_INTOFS gives for axis 2 and run to the top of
                    // the plot.
                    yStart = CH_INTOFS(2, bFramed, 0);
                    // Each row holds x, start y, x and height.
                    double[,] lines = SharpArrays.Join(xPos, SharpArrays.Join(yStart, SharpArrays.Laminate(1.5, xPos, height)));
                    // start end
                    PSB.note("X Datum line(s) ....");
                    // Effects are cleared so the datum lines are drawn without any effect set by
                    // earlier output.
                    PSB.seteffect(new int[] { });
                    PSB.pT(lines, ch_datumcolour, ch_datumline, ch_datumnib, lineFlag);
                    PSB.stroke();
                    if (!SharpArrays.IsEmpty(ch_datumtags))
                    {
                        PSB.note("X Datum tag(s) ....");
                        PSB.settext(ch_datumfontcolour, ch_datumfontsize, ch_datumfontid);
                        string[] tagLines;
                        // Tags are cycled to one per datum and then filtered by visible, so a
                        // datum keeps its own tag even when others before it are hidden.
                        string[][] tags = SharpArrays.Compress(visible, SharpArrays.Reshape(visible.Length, ch_datumtags));
                        // Counts every datum, hidden ones included.
                        ch_DOffset += SharpArrays.Rows(visible);
                        fontSize = ch_datumfontsize;
                        // Tags stand 0.2 font sizes in from the edge, or 0.5 when framed or with x
                        // style bit 524288; for example, font 10 gives 2 or 5.
                        tagOffset = fontSize * (0.2 + SharpArrays.Times(0.3, bFramed || has(ch_xstyle, 524288)));
                        // Successive lines of a tag step right by 1.3 font sizes, starting 0.3
                        // font sizes left of the datum line.
                        pitch = 1.3 * fontSize;
                        // tag line pitch
                        if (has(ch_xstyle, 262144))
                        {
                            // With bit 262144, tags are written up from just above the bottom with
                            // alignment 0; otherwise they end just below the top with alignment 1.
                            for (int i = 1; i <= xPos.Length; i++)
                            {
                                tagLines = tags[i - 1];
                                shift = 0;
                                for (int j = 1; j <= tagLines.Length; j++)
                                {
                                    PSB.M(SharpArrays.Join(shift + (xPos[i - 1] - 0.3 * fontSize), tagOffset));
                                    PSB.vshow(tagLines[j - 1], 0, 0, fontSize);
                                    shift += pitch;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 1; i <= xPos.Length; i++)
                            {
                                tagLines = tags[i - 1];
                                shift = 0;
                                for (int j = 1; j <= tagLines.Length; j++)
                                {
                                    PSB.M(SharpArrays.Join(shift + (xPos[i - 1] - 0.3 * fontSize), height - tagOffset));
                                    PSB.vshow(tagLines[j - 1], 1, 0, fontSize);
                                    shift += pitch;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion




        /// <summary>
        /// Service function that writes the Y-axis caption, the Y twin of CH_XCAP. A Y track
        /// format is registered first. By default the caption stands level above the top of the
        /// y axis, from the left edge of the y labels (from their right edge, right-aligned, for
        /// a right axis), clear of x labels at the top. CenteredCaption and AtEndCaption stand it
        /// upright beside the y labels, centred on the axis or ending at its top. DuplicateAxes
        /// writes it on both sides.
        /// </summary>
        /// <param name="bDissected">whether the axes are exploded</param>
        private void CH_YCAP(bool bDissected)
        {
            bool upright, centred, rightAxis;
            bool[] sides;
            int decor, lineCount;
            double width, height, lineSpacing, fontSize, align, xPos, yPos, lift, wrapWidth;
            double[] dims, hotspot, lineYs;
            double[,] positions;
            string[] lines;
            // Registered even when no caption follows.
            if (!SharpArrays.IsEmpty(ch_ytrackformat))
            {
                PSB.understone(ch_Name, "YTrack:" + ch_ytrackformat, 107, new double[4]);
            }
            if (SharpArrays.IsEmpty(ch_ycaption))
            {
                return;
            }
            PSB.note("Y-Caption: text and effects");
            PSB.settext(ch_ycaptionfontcolour, ch_ycaptionfontsize, ch_ycaptionfontid);
            CH_EFFECTS(PSB, "YCaption");
            dims = getAvailableArea();
            width = dims[0];
            height = dims[1];
            fontSize = ch_ycaptionfontsize;
            decor = ch_ycaptionfontdecor;
            lineSpacing = CH_LINESPACING(ch_captionlinespacing, fontSize);
            rightAxis = has(ch_ystyle, 0x02000);
            centred = has(ch_ystyle, 0x040000);
            upright = centred || has(ch_ystyle, 0x020000);
            // The caption goes on the left or the right per RightAxis; DuplicateAxes draws it on
            // both.
            sides = SharpArrays.Or(has(ch_ystyle, 0x04000), SharpArrays.Join(!rightAxis, rightAxis));
            // Upright text wraps to the plot height; level text wraps to the width plus the left
            // margin.
            if (upright)
            {
                wrapWidth = height;
            }
            else
            {
                wrapWidth = width + ch_marginleft;
            }
            lines = SharpArrays.Ravel(xfmtsplit(ch_ycaptionformat, ch_ycaption, ch_ycaptionfontid, fontSize, wrapWidth));
            lineCount = lines.Length;
            dims = CH_METRIC(lines, fontSize, ch_ycaptionfontid, lineSpacing, PSB);
            for (int n = 0; n < 2; n++)
            {
                if (!sides[n])
                {
                    continue;
                }
                if (upright)
                {
                    // Upright text reads upwards with its letters to the left of each start
                    // point; the lines stack outwards from the labels, the first the farthest out.
                    align = centred ? 0.5 : 1.0;
                    yPos = centred ? 0.5 * height : height;
                    if (0 == n)
                    {
                        // On the left, xPos is the line nearest the labels, bounded so the
                        // farthest line keeps one font size from the outer edge. For example,
                        // label x -30, font 10, spacing 12, margin 40 and two lines give
                        // max(-34,-18) = -18, with lines at -30 and -18.
                        xPos = SharpArrays.Max(ch_ylabelwidthleft - 0.4 * fontSize, fontSize - ch_marginleft + lineSpacing * (lineCount - 1));
                    }
                    else
                    {
                        // On the right, the farthest line, lineSpacing*(lineCount-1) beyond xPos,
                        // is kept 0.2 font sizes inside the right margin.
                        xPos = SharpArrays.Min(ch_ylabelwidthright + 1.2 * fontSize, width + ch_marginright - 0.2 * fontSize - lineSpacing * (lineCount - 1));
                    }
                    for (int k = 1; k <= lineCount; k++)
                    {
                        // Left lines step left from xPos with the first farthest out; right lines
                        // step right from xPos with the first nearest.
                        double lineX = 0 == n ? xPos - lineSpacing * (lineCount - k) : xPos + lineSpacing * (k - 1);
                        PSB.M(SharpArrays.Join(lineX, yPos));
                        PSB.vshow(lines[k - 1], align, decor, fontSize);
                    }
                    // The hotspot covers every line across and the text length along the axis,
                    // shifted by the alignment.
                    hotspot = new double[] { xPos - fontSize - (0 == n ? lineSpacing * (lineCount - 1) : 0), yPos - align * dims[0], xPos + (0 == n ? 0 : lineSpacing * (lineCount - 1)), yPos + (1 - align) * dims[0] };
                    CH_HOTSPOT(PSB, hotspot, "YCaption");
                }
                else
                {
                    // Level text above the axis, clear of arrowheads and of x labels at the top;
                    // further lines stack upwards.
                    lift = fontSize;
                    // The lift starts at one font size. Eight axis nibs are added for y style bit
                    // 8, and the x label depth when x style bit 0x40000 or 0x80000 is set.
                    if (has(ch_ystyle, 8))
                    {
                        lift += ch_axesnib * 8;
                    }
                    if (has(ch_xstyle, 0x040000) || has(ch_xstyle, 0x080000))
                    {
                        lift += ch_xlabeldepth;
                    }
                    // The first line is highest; with two lines, height 300, lift 10 and spacing
                    // 12, lines sit at 322 and 310.
                    lineYs = SharpArrays.Plus(height + lift, SharpArrays.Times(lineSpacing, SharpArrays.Reverse(SharpArrays.Join(0, SharpArrays.Range(lineCount - 1)))));
                    if (0 == n)
                    {
                        align = 0;
                        // A left caption is left-aligned from the label x but starts no further
                        // left than the left margin.
                        xPos = SharpArrays.Max(ch_ylabelwidthleft, -ch_marginleft);
                    }
                    else
                    {
                        align = 1;
                        // A right caption is right-aligned and ends no further right than the
                        // right margin.
                        xPos = SharpArrays.Min(ch_ylabelwidthright, width + ch_marginright);
                    }
                    positions = SharpArrays.Laminate(1.5, xPos, lineYs);
                    hotspot = new double[] { xPos - align * dims[0], lineYs[lineCount - 1] - 0.2 * fontSize, xPos + (1 - align) * dims[0], lineYs[0] + 0.8 * fontSize };
                    CH_HOTSPOT(PSB, hotspot, "YCaption");
                    PSB.ptxt(lines, positions, align, decor, fontSize);
                }
            }
        }
        /// <summary>
        /// Service function draws any Y datum line(s) and their tags, the Y twin of CH_XDTM. The
        /// datums are the set ones plus, unless in advanced mode, the ticks at least as long as
        /// the datum threshold. The tags stand level above their lines at the right end, or at
        /// the left end for a right axis.
        /// </summary>
        /// <param name="bFramed">whether the chart is framed</param>
        void CH_YDTM(bool bFramed)
        {
            bool lineFlag;
            bool[] visible, longTicks;
            double width, height, xStart, threshold, fontSize, tagOffset, shift, pitch, align, xTag;
            double[] yPos, area;
            double[] datums = (double[])ch_ydatum.Clone();
            threshold = CreateDatumThreshold(2);
            // Tick datums need tick lengths; with ch_yticklen empty, only the set datums are
            // drawn.
            if (ch_State < 2 && !SharpArrays.IsEmpty(ch_yticklen))
            {
                // Lengths recycle over the ticks, as for the x axis.
                longTicks = SharpArrays.GE(SharpArrays.Reshape(ch_ytickcalc.Length, ch_yticklen), threshold);
                if (SharpArrays.OrReduce(longTicks))
                {
                    double[] tickDatums = SharpArrays.Compress(longTicks, ch_ytickcalc);
                    // A tick where the x axis lies is skipped since the axis already draws there.
                    if (!SharpArrays.IsEmpty(ch_yintercept))
                    {
                        tickDatums = SharpArrays.Without(tickDatums, ch_yintercept);
                    }
                    else
                    {
                        tickDatums = SharpArrays.Without(tickDatums, SharpArrays.First(ch_ytickcalc));
                    }
                    datums = SharpArrays.Join(datums, tickDatums);
                }
            }
            if (!SharpArrays.IsEmpty(datums))
            {
                area = getAvailableArea();
                width = area[0];
                height = area[1];
                // For example, datum 50, first tick 0 and scale 2 give y 100.
                yPos = SharpArrays.Times(ch_Yscl, SharpArrays.Minus(datums, ch_ytickcalc[0]));
                lineFlag = true;
                // With style bit 16 only datums inside the plot height are drawn; visible records
                // which ones so tags can be matched.
                if (has(ch_ystyle, 16))
                {
                    visible = SharpArrays.And(SharpArrays.GE(yPos, 0), SharpArrays.LE(yPos, height));
                    yPos = SharpArrays.Compress(visible, yPos);
                }
                else
                {
                    visible = SharpArrays.Reshape(yPos.Length, true);
                }
                if (!SharpArrays.IsEmpty(yPos))
                {
                    // Lines start at the offset CH_INTOFS gives for axis 1.
                    xStart = CH_INTOFS(1, bFramed, 0);
                    // Each line row is start x, y, right end, y, running the full width.
                    double[,] lines = SharpArrays.Join(xStart, SharpArrays.Join(yPos, SharpArrays.Laminate(1.5, width, yPos)));
                    PSB.note("Y Datum line(s) ....");
                    PSB.seteffect(new int[] { });
                    PSB.pT(lines, ch_datumcolour, ch_datumline, ch_datumnib, lineFlag);
                    PSB.stroke();
                    if (!SharpArrays.IsEmpty(ch_datumtags))
                    {
                        PSB.note("Y Datum tag(s) ....");
                        PSB.settext(ch_datumfontcolour, ch_datumfontsize, ch_datumfontid);
                        string[] tagLines;
                        string[][] tags = SharpArrays.Compress(visible, SharpArrays.Reshape(visible.Length, ch_datumtags));
                        ch_DOffset += SharpArrays.Rows(visible);
                        fontSize = ch_datumfontsize;
                        // Uses the same inset of 0.2 or 0.5 font sizes as the x tags, the wider
                        // one when framed or with y style bit 0x4000.
                        tagOffset = fontSize * (0.2 + SharpArrays.Times(0.3, bFramed || has(ch_ystyle, 0x04000)));
                        pitch = 1.3 * fontSize;
                        // For a right axis, tags sit at the left end, left-aligned; otherwise they
                        // sit at the right end, right-aligned.
                        if (has(ch_ystyle, 0x02000))
                        {
                            align = 0;
                            xTag = xStart + tagOffset;
                        }
                        else
                        {
                            align = 1;
                            xTag = width - tagOffset;
                        }
                        for (int i = 1; i <= yPos.Length; i++)
                        {
                            tagLines = tags[i - 1];
                            // Tag lines stack upward by 1.3 font sizes from 0.3 above the line.
                            // With font 10, a two-line tag has its second line at y+3 and its
                            // first at y+16.
                            shift = 0.3 * fontSize;
                            // Lines of a tag stack upwards from just above the line, the last
                            // nearest it.
                            for (int j = tagLines.Length; j >= 1; j--)
                            {
                                PSB.M(SharpArrays.Join(xTag, yPos[i - 1] + shift));
                                PSB.pshow(tagLines[j - 1], align, 0, fontSize);
                                shift += pitch;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Service function that returns the stand-off of exploded axes, the gap between each
        /// axis line and the plot region, which the labels and captions keep too: five times
        /// the square root of the axis nib (CH_STIC), or 0 unless bDissected.
        /// </summary>
        private double CH_ASD(double nib, bool bDissected)
        {
            if (!bDissected)
            {
                return 0;
            }
            // Only an exploded axis gets a stand-off, and it grows with the nib through CH_STIC.
            return 5 * CH_STIC(nib);
        }
        /// <summary>
        /// Service function that says whether an axis crosses the plot region at an intercept:
        /// axis 2 asks whether the x axis lies at a y intercept (SetYIntercept), axis 1 whether
        /// the y axis lies at an x intercept; 3 and 4 ask about the z and i intercepts, and 22
        /// and 12 take the baseline when one is set, else the y or x intercept. True when
        /// bCheck and the value lies above the first tick of its axis and not beyond the last;
        /// an intercept at the first tick, or none, leaves the axis on the edge.
        /// </summary>
        private bool CH_AXISINT(int axis, bool bCheck)
        {
            double[] intercept, ticks;
            if (!bCheck)
            {
                return false;
            }
            switch (axis)
            {
                case 1:
                    intercept = ch_xintercept;
                    ticks = ch_xtickcalc;
                    break;
                case 2:
                    intercept = ch_yintercept;
                    ticks = ch_ytickcalc;
                    break;
                case 3:
                    intercept = ch_zintercept;
                    ticks = ch_ztickcalc;
                    break;
                case 4:
                    intercept = ch_iintercept;
                    ticks = ch_itickcalc;
                    break;
                case 12:
                    intercept = SharpArrays.IsEmpty(ch_baseline) ? ch_xintercept : ch_baseline;
                    ticks = ch_xtickcalc;
                    break;
                case 22:
                    intercept = SharpArrays.IsEmpty(ch_baseline) ? ch_yintercept : ch_baseline;
                    ticks = ch_ytickcalc;
                    break;
                default:
                    return false;
            }
            if (SharpArrays.IsEmpty(intercept) || SharpArrays.IsEmpty(ticks))
            {
                return false;
            }
            // Only the first intercept counts. For example, with ticks 0 to 50, intercept 0 gives
            // false, 20 and 50 give true, and 60 gives false.
            return intercept[0] > ticks[0] && intercept[0] <= ticks[ticks.Length - 1];
        }
        /// <summary>
        /// The datum threshold of the x (1) or y (2) axis: ticks at least this long (in the units
        /// of SetXTickLengths) are drawn as datum lines too. Unset (below 0), no tick is.
        /// </summary>
        private double CreateDatumThreshold(int axis)
        {
            double threshold = 1 == axis ? ch_xdatumthreshold : ch_ydatumthreshold;
            if (threshold < 0)
            {
                // Infinity makes every finite tick length fall short, so no tick becomes a datum;
                // a threshold of 0 makes every tick with a non-negative length one.
                return double.PositiveInfinity;
            }
            return threshold;
        }
}
    
    
}
