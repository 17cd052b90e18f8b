using System;

using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
namespace Garvirel
{
public partial class SharpPlot {
// SECTION Draw Tower Chart
  public void DrawTowerChart(double[] zData) {
    double[][] zd = new double[1][];
    zd[0] = zData;
    DrawTowerChart(zd);
  }

  public void DrawTowerChart(int[] zData) {
    double[][] zd = new double[1][];
    zd[0] = SharpArrays.Promote(zData);
    DrawTowerChart(zd);
  }

  public void DrawTowerChart(double[][] zData) {
    if (!CH_CHK(zData)) {
      return;
    }
    bool flatText, showAxes, walls, gridLines, plain;
    int frameType, rowCount, colCount;
    double[,] data = CH_FIX(0, zData, false, has(ch_towerstyle, 8), false, true, false);
    if (!CH_LIM(ch_towerlimit, zData)) {
      return;
    }
    data = SharpArrays.Transpose(data);
    rowCount = SharpArrays.Rows(data);
    colCount = SharpArrays.Cols(data);
    // State 3.0 means a 3D frame is already set up, so axes and labels are not rebuilt when towers
    // are overlaid.
    if (3.0 != ch_State) {
      CH_BORDER();
      CH_NAME();
      ch_xtick = SharpArrays.Ravel(1.0);
      CH_AUTO(1, SharpArrays.Join(0, SharpArrays.Range(1 + colCount)));
      ch_ytick = SharpArrays.Ravel(1.0);
      CH_AUTO(2, SharpArrays.Join(0, SharpArrays.Range(1 + rowCount)));
      // ForceZero puts 0 on the z axis, so the towers rise from zero.
      CH_AUTO(3, has(ch_towerstyle, 4) ? SharpArrays.Join(0, SharpArrays.Ravel(data)) : SharpArrays.Ravel(data));
      // Uses a different side setting when there is only one row of data.
      frameType = 1 + SharpArrays.Promote(1 == rowCount);
      // Dummy axis labels ("group of sets")
      string[][] dummylab = new string[][] {new string[] {""}};
      // Pads the labels with a blank entry at each end to match the axis range of 0 to count plus
      // 1.
      if (0 < ch_xlabels.Length) {
        ch_xlabels = SharpArrays.Join(dummylab, SharpArrays.Join(ch_xlabels, dummylab));
      }
      if (0 < ch_ylabels.Length) {
        ch_ylabels = SharpArrays.Join(dummylab, SharpArrays.Join(ch_ylabels, dummylab));
      }
      CH_HEAD();
      showAxes = !has(ch_towerstyle, (int)TowerChartStyles.NoAxes);
      walls = has(ch_towerstyle, (int)TowerChartStyles.WallShading);
      gridLines = has(ch_towerstyle, (int)TowerChartStyles.GridLines);
      plain = has(ch_towerstyle, (int)TowerChartStyles.Plain);
      CH_GRID3D(frameType, showAxes, walls, gridLines, plain);
      flatText = has(ch_towerstyle, (int)TowerChartStyles.FlatText);
      if (showAxes & ! plain) {
        CH_LAB3D(flatText, frameType);
      }
    } else {
      // Towers overlaid on a 3D frame already drawn take its scale and offset again, since
      // the grestore below undoes this gsave.
      PSB.note("Re-apply 3D transform");
      PSB.gsave();
      PSB.scale(ch_3D[0], ch_3D[0]);
      PSB.translate(ch_3D[1], ch_3D[2]);
    }
    ch_State = 3.0;
    CH_TOWER(data);
    PSB.note("Back out 3D settings (tower)");
    // Restores the graphics state saved while the 3D grid was set up. This has to come after the
    // towers are drawn.
    PSB.grestore();
    SignalRedraw();
  } // DrawTowerChart
// ENDSECTION
// SECTION DrawTraceChart
  public void DrawTraceChart(double[][] data, int[] xValues) {
    DrawTraceChart(data, SharpArrays.Promote(xValues));
  }

  public void DrawTraceChart(double[][] data) {
    DrawTraceChart(data, new double[]{});
  }

  public void DrawTraceChart(int[][] data, double[] xValues) {
    DrawTraceChart(SharpArrays.Promote(data), xValues);
  }

  public void DrawTraceChart(int[][] data, int[] xValues) {
    DrawTraceChart(SharpArrays.Promote(data), SharpArrays.Promote(xValues));
  }

  public void DrawTraceChart(int[][] data) {
    DrawTraceChart(SharpArrays.Promote(data), new double[]{});
  }

  public void DrawTraceChart(double[][] data, double[] xValues) {
    bool framed, exploded, gridLines, noAxes;
    bool xyPlot = has(ch_tracestyle, (int)TraceChartStyles.XYPlot);
    int seriesCount = SharpArrays.Minus(data.Length, xyPlot);
    int isi;
    double[, ] xyzs;
    psb axes = new psb();
    if (SharpArrays.IsEmpty(xValues)) {
      // Without x values, the first series serves as x only when style bit 8 (XYPlot) is set.
      isi = SharpArrays.Minus(1, xyPlot);
    } else {
      isi = 0;
      // Explicit x values are put in front of the series so that CH_FIX reads them as column 0.
      data = SharpArrays.Join(new double[][]{xValues}, data);
    }
    if (!CH_CHK(data)) {
      return;
    }
    CH_SPLITBYSET(-1, seriesCount);
    xyzs = CH_FIX(isi, data, false, false, false, false, false);
    framed = has(ch_tracestyle, (int)TraceChartStyles.FrameAxes);
    exploded = has(ch_tracestyle, (int)TraceChartStyles.ExplodeAxes);
    gridLines = has(ch_tracestyle, (int)TraceChartStyles.GridLines);
    noAxes = has(ch_tracestyle, (int)TraceChartStyles.NoAxes);
    if (2.0 != ch_State) {
      CH_BORDER();
      ch_ytick = SharpArrays.Ravel(1.0);
      CH_AUTO(1, SharpArrays.Index(xyzs, null, 1));
      CH_AUTO(2, SharpArrays.Join(0, seriesCount));
      CH_AUTO(4, SharpArrays.Ravel(SharpArrays.Drop(1, xyzs, 2)));
      // Shifts every y tick except the first back by half a unit, so ticks fall between trace
      // rows.
      ch_ytickcalc = SharpArrays.Join(ch_ytickcalc[0], SharpArrays.Plus(-0.5, SharpArrays.Drop(1, ch_ytickcalc)));
      CH_REGION(framed);
      ch_State = 2.0;
      CH_HEAD();
      axes = CH_AXES(framed, exploded, noAxes, false);
      CH_XLAB(1, exploded);
      CH_XCAP(exploded);
      PSB.Chain(CH_XTIC(framed, exploded, gridLines));
      PSB.Chain(CH_YTIC(framed, exploded, gridLines));
      if (SharpArrays.IsEmpty(ch_ylabels)) {
        if (! SharpArrays.AndReduce(SharpArrays.MemberOf(ch_ylabelformat, "Xx;"))) {
          ch_ylabels = _numtovsv(ch_ylabelformat, SharpArrays.Range(seriesCount));
        } else {
          ch_ylabels = _numtovsv("", SharpArrays.Range(seriesCount));
        }
      }
      // Dummy axis labels ("group of sets")
      if (SharpArrays.OrNE(' ', SharpArrays.Enlist(SharpArrays.First(ch_ylabels)))) {
        this.ch_ylabels = SharpArrays.Join(SharpArrays.Reshape(1, new string[][] {SharpArrays.Reshape(0, new string[] {""})}), SharpArrays.Join(this.ch_ylabels, SharpArrays.Reshape(1, new string[][] {SharpArrays.Reshape(0, new string[] {""})})));
      }
      CH_YLAB(exploded);
      CH_YCAP(exploded);
    }
    CH_TRACE(xyzs, ch_splitby, exploded);
    PSB.Chain(axes);
    // The split is cleared only after CH_TRACE has used it.
    ClearUsed();
    SignalRedraw();
  } // DrawTraceChart
// ENDSECTION
// SECTION DrawTriangle
  public void DrawTriangle(int[][] data) {
    DrawTriangle(SharpArrays.Promote(data));
  }

  public void DrawTriangle(double[, ] data) {
    DrawTriangle(SharpArrays.MatrixToRagged(SharpArrays.Transpose(data)));
  }

  public void DrawTriangle(int[, ] data) {
    DrawTriangle(SharpArrays.MatrixToRagged(SharpArrays.Transpose(SharpArrays.Promote(data))));
  }

  public void DrawTriangle(double[] s1, double[] s2, double[] s3) {
    DrawTriangle(new double[][]{s1, s2, s3});
  }

  public void DrawTriangle(int[] s1, int[] s2, int[] s3) {
    DrawTriangle(new double[][]{SharpArrays.Promote(s1), SharpArrays.Promote(s2), SharpArrays.Promote(s3)});
  }


  public void DrawTriangle(double[][] data) {
    if (!CH_CHK(data)) {
      return;
    }
    double scs;
    double[, ] mat = CH_FIX(0, data, false, false, false, false, false);
    // Row totals are taken as 1 when style bit 1024 is clear and as 100 when it is set, so rows
    // can be given as fractions or as percentages.
    scs = SharpArrays.Power(100, has(ch_trianglestyle, 1024));
    // Zero out cells equal to the missing-value marker so they add nothing to the row sums below.
    mat = SharpArrays.Times(mat, SharpArrays.NE(mat, ch_missingvalue));
    // Only two or three columns can be placed on a triangle; any other count aborts the chart.
    switch (SharpArrays.Shape(mat)[1]) {
    case 2:
    case 3:
      if (2 == SharpArrays.Shape(mat)[1]) {
        // With only two sets, the third column is derived as the remainder of each row's total;
        // e.g. with scs 100 and a row of 30 and 50, the third value is 20.
        mat = SharpArrays.Join(mat, SharpArrays.Minus(scs, SharpArrays.PlusReduce(mat)));
      }
      if (ch_State < 2.0) {
        CH_BORDER();
        CH_NAME();
        //  Skip CH_AUTO as it would rescale to fill the box
        CH_HEAD();
      }
      CH_TRIPLOT(scs, mat);
      ClearUsed();
      SignalRedraw();
      break;
    default:
      CH_ABORT("*** TRIANGLE PLOT REQUIRES 2 OR 3 SETS OF SAMPLES ***");
      break;
    }
  } // DrawTriangle
// ENDSECTION
// SECTION DrawVectors
  public void DrawVectors(int[, ] data) {
    DrawVectors(SharpArrays.Promote(data));
  }

  public void DrawVectors(double[] x1, double[] y1, double[] x2, double[] y2) {
    DrawVectors(SharpArrays.Join(x1, SharpArrays.Join(y1, SharpArrays.Laminate(1.5, x2, y2))));
  }

  public void DrawVectors(int[] x1, int[] y1, int[] x2, int[] y2) {
    DrawVectors(SharpArrays.Promote(SharpArrays.Join(x1, SharpArrays.Join(y1, SharpArrays.Laminate(1.5, x2, y2)))));
  }

  public void DrawVectors(double[][] data) {
    DrawVectors(SharpArrays.Transpose(SharpArrays.RaggedToMatrix(data)));
  }

  public void DrawVectors(int[][] data) {
    DrawVectors(SharpArrays.Promote(SharpArrays.Transpose(SharpArrays.RaggedToMatrix(data))));
  }

  public void DrawVectors(double[, ] data) {
    if (!CH_CHK(SharpArrays.Ravel(data))) {
      return;
    }
    // Data style bit 2 means the data is given one vector per column, so it is transposed to rows
    // of x1, y1, x2, y2.
    if (has(ch_datastyle, 2)) {
      data = SharpArrays.Transpose(data);
    }
    bool exploded;
    bool framed = has(ch_vectorstyle, (int)VectorStyles.FrameAxes);
    bool gridLines, noAxes, overlayGrid;
    bool cropped = has(ch_vectorstyle, (int)VectorStyles.CroppedAxes);
    CH_SPLITBYSET(-1, SharpArrays.Rows(data));
    psb axes = new psb();
    psb xTicks = new psb();
    psb yTicks = new psb();
    if (ch_State < 2.0) {
      CH_BORDER();
      // Columns 1 and 3 are the x ends and 2 and 4 the y ends, so each axis is scaled to cover
      // both ends of every vector.
      CH_AUTO(1, SharpArrays.Ravel(SharpArrays.Index(data, null, new int[]{1, 3})));
      // Autoscale
      CH_AUTO(2, SharpArrays.Ravel(SharpArrays.Index(data, null, new int[]{2, 4})));
      gridLines = has(ch_vectorstyle, (int)VectorStyles.GridLines);
      noAxes = has(ch_vectorstyle, (int)VectorStyles.NoAxes);
      exploded = has(ch_vectorstyle, (int)VectorStyles.ExplodeAxes);
      CH_REGION(framed);
      CH_HEAD();
      ch_State = 2.0;
      if (! noAxes) {
        xTicks = CH_XTIC(framed, exploded, gridLines);
        CH_XCAP(exploded);
        CH_XLAB(1, exploded);
        yTicks = CH_YTIC(framed, exploded, gridLines);
        CH_YCAP(exploded);
        CH_YLAB(exploded);
        axes = CH_AXES(framed, exploded, noAxes, false);
      }
    }
    psb[] elements = CH_VVEC(data);
    overlayGrid = has(ch_vectorstyle, (int)VectorStyles.OverlayGrid);
    RunElements(elements, axes, xTicks, yTicks, overlayGrid, framed, cropped, true);
    // The split is cleared only after RunElements has drawn the vectors.
    ClearUsed();
  } // DrawVectors
// ENDSECTION
// Note that the algorithm for Three and Two Circle Venns differs in design slightly as they do not have hardcoded regions.
// SECTION DrawVennDiagram
  public void DrawVennDiagram(int[] regionValues) {
    if (!CH_CHK(regionValues)) {
      return;
    }
    bool filled, redrawOutline, valueTags, jss, hasLabels, hangingLabels, ucs, vss, wcs;
    int vcs, wys, regionCount, aus, ims, rus;
    double availWidth, availHeight, xys, yts, asa, vys, scale, eas, gts, radius, lineSpacing, cws, dws, ews, ftt, cms, csa, dwa;
    double[] regions = SharpArrays.Promote(regionValues);
    double[] ccs, fts, atsRadii;
    double[,] gms, hms;
    string[] dxa;
    string[][] zws, ats;
    psb fms;
    System.Drawing.Color colour;
    System.Drawing.Color[] colours;
    string[] vts = SharpArrays.Reshape(0, new string[]{""});
    double[,] wts = SharpArrays.Reshape(new int[]{0, 2}, 0.0);
    string[] aex = SharpArrays.Reshape(0, new string[]{""});
    double[,] afx = SharpArrays.Reshape(new int[]{0, 2}, 0.0);
    // The border, name and heading are drawn only on the first chart of a page. State 1.1 marks
    // that they have been drawn.
    if (1.0 == ch_State) {
      CH_BORDER();
      CH_NAME();
      CH_HEAD();
      ch_State = 1.1;
    }
    filled = has(ch_vennstyle, (int)VennDiagramStyles.Filled);
    redrawOutline = has(ch_vennstyle, (int)VennDiagramStyles.RedrawOutline);
    valueTags = has(ch_vennstyle, (int)VennDiagramStyles.ValueTags);
    jss = (! has(ch_xstyle, 2097152)) && ((! has(ch_xstyle, 33554432)) && ! has(ch_xstyle, 67108864));
    hasLabels = ! SharpArrays.IsEmpty(ch_xlabels);
    // Hang labels from top of region ("hanging")
    hangingLabels = has(ch_xstyle, (int)XAxisStyles.TopAxis);
    double[] available;
    available = getAvailableArea();
    availWidth = available[0];
    availHeight = available[1];
    regionCount = regions.Length;
    // Three values give a two-circle diagram (two single parts and their overlap). Four to seven
    // values give a three-circle diagram. Fewer than three, or more than seven, abort.
    switch (regionCount) {
    case 0:
    case 1:
    case 2:
      CH_ABORT("*** NOT ENOUGH DATA FOR VENN ***");
      break;
    case 3:
      // The three values are regions, as in the three-circle diagram: the left circle alone, the
      // right circle alone and the overlap. The layout takes the areas of the two circles, each
      // region alone with the overlap, and then the overlap.
      ccs = CH_VENN3(new double[] {regions[0] + regions[2], regions[1] + regions[2], regions[2]});
      // An all-zero result from the layout means the three region values cannot be drawn as two
      // circles, so the chart is abandoned.
      if (SharpArrays.AndEQ(0, ccs)) {
        CH_ABORT("*** IMPOSSIBLE VENN DIAGRAM ***");
        return;
      }
      vcs = 20;
      wys = ch_valuefontdecor;
      cms = 0.5;
      xys = ccs[0];
      yts = ccs[1];
      asa = ccs[2];
      vys = SharpArrays.PlusReduce(ccs);
      // The scale is the smaller of two fits: total span to available width, and the larger
      // diameter to available height. This keeps both circles inside the area.
      scale = SharpArrays.Min(SharpArrays.Divide(availWidth, vys), SharpArrays.Divide(availHeight, 2.0 * SharpArrays.Max(xys, yts)));
      eas = 0.5 * availHeight;
      // Circle centres are running sums of the scaled first and third extents, shifted so the
      // whole group is centred horizontally. E.g. with width 100, extents 2, 1, 3 and scale 10,
      // the centres are 40 and 50 before the shift of 0.5*(100-60)=20, which puts them at 60 and
      // 70.
      fts = SharpArrays.Plus(SharpArrays.SumScan(SharpArrays.Times(scale, new double[] {xys, asa})), 0.5 * (availWidth - scale * vys));
      csa = scale * xys;
      dwa = scale * yts;

      colours = (System.Drawing.Color[]) SharpArrays.Reshape(2, ch_Colours);
      PSB.note("Start of Two Circle Venn diagram");
      CH_SERIES(PSB, 3, 0, 0, regionCount);
      if (filled) {
        PSB.note("Edge colour ");
        PSB.setcolour(ch_edgecolour);
        foreach (int i in new int[] {1, 2}) {
          gts = fts[i-1];
          colour = colours[i-1];
          radius = (new double[]{csa, dwa})[i-1];
          PSB.wedge(gts, eas, radius, 0.0, 360.0, colour, vcs, ch_edgenib, false, ch_edgecolour);
          ch_Kdef = inlineJoin(ch_Kdef, new KeyDefinition(2, colour, vcs));
        }
        if (redrawOutline) {
          gts = fts[0];
          PSB.circle(gts, eas, csa, ch_edgecolour, ch_edgeline, ch_edgenib);
          gts = fts[1];
          PSB.circle(gts, eas, dwa, ch_edgecolour, ch_edgeline, ch_edgenib);
        } // boundaries
      } else {
        foreach (int i in new int[] {1, 2}) {
          gts = fts[i-1];
          colour = colours[i-1];
          radius = (new double[]{csa, dwa})[i-1];
          PSB.circle(gts, eas, radius, colour, ch_edgeline, ch_edgenib);
          ch_Kdef = inlineJoin(ch_Kdef, new KeyDefinition(1, colour, 0, ch_edgeline, ch_edgenib, 0, false, new int[]{}));
        }
      } // noedge

      // Turns the two circle centres into three tag positions by pairing the edges (left edge of
      // circle 1 with left edge of circle 2, right edge with right edge, then right edge of circle
      // 1 with left edge of circle 2) and averaging each pair. This gives the left-only part, the
      // right-only part and the overlap, in that order, to match the three region values.
      fts = SharpArrays.PlusReduce(SharpArrays.Reshape(new int[]{3, 2}, SharpArrays.Times(0.5, SharpArrays.Plus(SharpArrays.Reshape(6, fts), SharpArrays.Times(new int[]{-1, -1, 1, 1, 1, -1}, SharpArrays.Reshape(6, SharpArrays.Join(csa, dwa)))))));
      ucs = true;
      vss = false;
      wcs = false;
      if (valueTags) {
        // Text values
        if (!SharpArrays.IsEmpty(ch_valuetags)) {
          zws = xfmtvsv(ch_valuetagformat, ch_valuetags, ch_valuefontid, ch_valuefontsize, 0.0);
        } else {
          zws = _numtovsv(ch_valuetagformat, regions);
        }
        zws = SharpArrays.Reshape(regionCount, zws);
        wcs = SharpArrays.OrReduce(SharpArrays.Find("XL", ch_valuetagformat));
        vss = ucs & (wcs | ! jss);
      } else {
        zws = SharpArrays.Reshape(regionCount, new string[][]{SharpArrays.Reshape(0, new string[]{""})});
      }
      ats = CH_PIETAGS(regionCount, zws, vss, wcs);
      // When value tags already carry the labels, the combined text is moved into the value tags
      // and the separate label pass is turned off, so nothing is drawn twice.
      if (vss) {
        if (hasLabels) {
          zws = (string[][])ats.Clone();
          ats = SharpArrays.Reshape(0, new string[][]{SharpArrays.Reshape(0, new string[]{""})});
          hasLabels = false;
        }
      }
      if (valueTags) {
        lineSpacing = CH_LINESPACING(ch_valuelinespacing, ch_valuefontsize);
        eas = 0.5 * availHeight - (0.25 * ch_valuefontsize);
        foreach (int i in new int[]{1,2,3}) {
          dxa = zws[i - 1];
          aus = -1 + dxa.Length;
          vts = SharpArrays.Join(vts, dxa);
          // Stacks a multi-line tag about its anchor. Lines are spaced lineSpacing apart and offset by
          // half the total height, so the block is centred vertically.
          wts = SharpArrays.JoinFirst(wts, SharpArrays.Laminate(1.5, fts[i - 1], SharpArrays.Minus(eas, SharpArrays.Times(lineSpacing, SharpArrays.Minus(SharpArrays.Join(0, SharpArrays.Range(aus)), 0.5 * aus)))));
        } // rows
      } // text tags
      if (hasLabels) {
        ftt = CH_LINESPACING(ch_labellinespacing, ch_xlabelfontsize);
        foreach (int i in new int[]{1, 2, 3}) {
          dxa = ats[i - 1];
          aus = -1 + dxa.Length;
          aex = SharpArrays.Join(aex, dxa);
          if (hangingLabels) {
            // Hanging labels start just above the top of the area and stack downwards. Otherwise
            // they are placed below the bottom edge.
            afx = SharpArrays.JoinFirst(afx, SharpArrays.Laminate(1.5, fts[i - 1], SharpArrays.Plus(availHeight + 0.4 * ch_xlabelfontsize, SharpArrays.Reverse(SharpArrays.Times(ftt, SharpArrays.Join(0, SharpArrays.Range(aus)))))));
          } else {
            afx = SharpArrays.JoinFirst(afx, SharpArrays.Laminate(1.5, fts[i - 1], SharpArrays.Minus(-1.4 * ch_xlabelfontsize, SharpArrays.Times(ftt, SharpArrays.Join(0, SharpArrays.Range(aus))))));
          }
        } // xlabels
      } // hasLabels
      if (0 < vts.Length) {
        PSB.note("Value tags");
        PSB.settext(ch_valuefontcolour, ch_valuefontsize, ch_valuefontid);
        PSB.ptxt(vts, wts, cms, wys, ch_valuefontsize);
      }
      if (0 < aex.Length) {
        PSB.note("X-labels");
        PSB.settext(ch_xlabelfontcolour, ch_xlabelfontsize, ch_xlabelfontid);
        PSB.ptxt(aex, afx, cms, wys, ch_xlabelfontsize);
      }
      break;
    case 4:
    case 5:
    case 6:
    case 7:
      regionCount = 7;
      // Pads or truncates to exactly seven region values so every region of the three-circle
      // layout gets a tag.
      regions = SharpArrays.Take(regionCount, SharpArrays.Ravel(regions));
      scale = SharpArrays.Divide(SharpArrays.Min(availWidth, availHeight), 3.2);
      cws = SharpArrays.Divide(SharpArrays.PITimes(1), 180);
      dws = 0.5 * availWidth;
      ews = 0.6 * availHeight;
      vcs = 20;
      wys = ch_valuefontdecor;
      // 3 circle
      colours = (System.Drawing.Color[]) SharpArrays.Reshape(3, ch_Colours);
      fms = new psb();
      PSB.note("Start of Three Circle Venn diagram");
      CH_SERIES(PSB, 3, 0, 0, regionCount);
      // Unit directions at -90 degrees plus multiples of 120. Entries 1-3 place the circle
      // centres, 4-6 the pairwise overlaps, 7 the centre, and 8-10 the outer label spots.
      gms = SharpArrays.Transpose(SharpArrays.CosSin(SharpArrays.Times(cws, SharpArrays.Plus(-90, SharpArrays.Times(120, new double[]{0.0, 1.0, 2.0, 0.5, 1.5, 2.5, 0.0, 0.0, 1.0, 2.0})))));
      hms = SharpArrays.Plus(SharpArrays.Join(dws, ews), SharpArrays.Times(0.6 * scale, SharpArrays.Index(gms, new int[]{1, 2, 3}, null)), 2);
      for (ims = 1; ims <= SharpArrays.Rows(hms); ims++) {
        colour = colours[ims - 1];
        gts = hms[ims - 1, 0];
        eas = hms[ims - 1, 1];
        if (filled) {
          PSB.note("edge colour");
          PSB.setcolour(ch_edgecolour);
          PSB.wedge(gts, eas, scale, 0.0, 360.0, colour, vcs, ch_edgenib, false, ch_edgecolour);
          ch_Kdef = inlineJoin(ch_Kdef, new KeyDefinition(2, colour, vcs));
          if (redrawOutline) {
            fms.circle(gts, eas, scale, ch_edgecolour, ch_edgeline, ch_edgenib);
          }
        } else {
          PSB.circle(gts, eas, scale, colour, ch_edgeline, ch_edgenib);
          ch_Kdef = inlineJoin(ch_Kdef, new KeyDefinition(1, colour, 0, ch_edgeline, ch_edgenib, 0, false, new int[]{}));
        } // noedge
      }
      PSB.Chain(fms);

      vss = false;
      wcs = false;
      if (valueTags) {
        if (!SharpArrays.IsEmpty(ch_valuetags)) {
          zws = xfmtvsv(ch_valuetagformat, ch_valuetags, ch_valuefontid, ch_valuefontsize, 0.0);
        } else {
          zws = _numtovsv(ch_valuetagformat, regions);
        }
        zws = SharpArrays.Reshape(regionCount, zws);
      } else {
        zws = SharpArrays.Reshape(regionCount, new string[][] {SharpArrays.Reshape(0, new string[] {""})});
      }
      ats = CH_PIETAGS(3, zws, vss, wcs);
      // Radius multipliers for each of the ten directions above. The zero entry keeps the
      // all-three region tag at the diagram centre.
      atsRadii = SharpArrays.Times(scale, new double[]{1.2, 1.0, 1.0, 0.7, 0.7, 0.7, 0.0, 1.8, 1.8, 1.8});
      hms = SharpArrays.Plus(SharpArrays.Join(dws, ews), SharpArrays.Times(atsRadii, gms, 1), 2);
      // Lowers each tag by a quarter of the value font size so the text sits vertically centred on
      // its point.
      MatrixAmendDown(hms, null, 2, SharpArrays.Minus(SharpArrays.Index(hms, null, 2), 0.25 * ch_valuefontsize));
      if (valueTags) {
        lineSpacing = CH_LINESPACING(ch_valuelinespacing, ch_valuefontsize);
        cms = 0.5;
        rus = 1;
        while (rus <= regionCount) {
          dxa = zws[rus - 1];
          aus = -1 + dxa.Length;
          vts = SharpArrays.Join(vts, dxa);
          wts = SharpArrays.JoinFirst(wts, SharpArrays.Laminate(1.5, hms[rus - 1, 0], SharpArrays.Minus(hms[rus - 1, 1], SharpArrays.Times(lineSpacing, SharpArrays.Minus(SharpArrays.Join(0, SharpArrays.Range(aus)), 0.5 * aus)))));
          rus += 1;
        } // row
        PSB.note("Value tags");
        PSB.settext(ch_valuefontcolour, ch_valuefontsize, ch_valuefontid);
        PSB.ptxt(vts, wts, cms, wys, ch_valuefontsize);
      } // text
      if (hasLabels) {
        lineSpacing = CH_LINESPACING(ch_labellinespacing, ch_xlabelfontsize);
        PSB.note("X-labels");
        PSB.settext(ch_xlabelfontcolour, ch_xlabelfontsize, ch_xlabelfontid);
        foreach (int i in new int[]{1,2,3}) {
          dxa = ats[i - 1];
          aus = -1 + dxa.Length;
          // Labels are centred, left-aligned and right-aligned for the top, second and third
          // circle respectively.
          cms = (new double[] {0.5, 0.0, 1.0})[i - 1];
          // Rows 8 to 10 of hms are the outer label positions, one for each circle.
          afx = SharpArrays.Laminate(1.5, hms[i + 7 - 1, 0], SharpArrays.Minus(hms[i + 7 - 1, 1], SharpArrays.Times(lineSpacing, SharpArrays.Minus(SharpArrays.Join(0, SharpArrays.Range(aus)), 0.5 * aus))));
          PSB.ptxt(dxa, afx, cms, wys, ch_xlabelfontsize);
        } // each par
      } // xlabels
      break;
    default:
      CH_ABORT("*** TOO MANY VALUES FOR VENN (MAX 3 CIRCLES) ***");
      break;
    }
    CH_NEXTSERIES(PSB);
    SignalRedraw();
  } // DrawVennDiagram
// ENDSECTION
// SECTION DrawXBarChart
  public void DrawXBarChart(double[][] yValues, int[] xValues) {
    DrawXBarChart(yValues, SharpArrays.Promote(xValues));
  }

  public void DrawXBarChart(int[][] yValues, double[] xValues) {
    DrawXBarChart(SharpArrays.Promote(yValues), xValues);
  }

  public void DrawXBarChart(int[][] yValues, int[] xValues) {
    DrawXBarChart(SharpArrays.Promote(yValues), SharpArrays.Promote(xValues));
  }

  public void DrawXBarChart(double[] yValues, double[] xValues) {
    double[][] xa = new double[1][];
    xa[0] = yValues;
    DrawXBarChart(xa, xValues);
  }

  public void DrawXBarChart(double[] yValues, int[] xValues) {
    double[][] xa = new double[1][];
    xa[0] = yValues;
    DrawXBarChart(xa, SharpArrays.Promote(xValues));
  }

  public void DrawXBarChart(int[] yValues, double[] xValues) {
    double[][] xa = new double[1][];
    xa[0] = SharpArrays.Promote(yValues);
    DrawXBarChart(xa, xValues);
  }

  public void DrawXBarChart(int[] yValues, int[] xValues) {
    double[][] xa = new double[1][];
    xa[0] = SharpArrays.Promote(yValues);
    DrawXBarChart(xa, SharpArrays.Promote(xValues));
  }


  public void DrawXBarChart(double[][] yValues, double[] xValues) {
    if (!CH_CHK(yValues)) {
      return;
    }
    bool exploded;
    bool horizontal = has(ch_xbarstyle, (int)XBarChartStyles.Horizontal);
    bool framed, cropped;
    bool gridLines;
    bool noAxes, overlayGrid;
    int cls;
    double[] gps, hrs, hps;
    double[, ] table = CH_FIX(0, yValues, true, has(ch_xbarstyle, 2), horizontal, false, false);
    cls = SharpArrays.Rows(table);
    if (SharpArrays.IsEmpty(xValues)) {
      // Default x-values given by index origin
      xValues = SharpArrays.Plus(SharpArrays.Range(cls), ch_indexorigin - 1.0);
    } else {
      // Pads short x values with the missing-value marker and cuts long ones, so there is exactly
      // one x for each bar row.
      xValues = SharpArrays.Take(cls, SharpArrays.Join(xValues, SharpArrays.Reshape(cls, ch_missingvalue)));
    }
    // Missing values become zero before accumulation, so they add nothing to the running totals.
    table = SharpArrays.Times(table, SharpArrays.Not(SharpArrays.MemberOf(table, ch_missingvalue)));
    if (has(ch_datastyle, 1) || has(ch_xbarstyle, 8)) {
      // Accumulate
      table = SharpArrays.SumScan(table);
    }
    framed = has(ch_xbarstyle, (int)XBarChartStyles.FrameAxes);
    cropped = has(ch_xbarstyle, (int)XBarChartStyles.CroppedAxes);
    exploded = has(ch_xbarstyle, (int)XBarChartStyles.ExplodeAxes);
    gridLines = has(ch_xbarstyle, (int)XBarChartStyles.GridLines);
    noAxes = has(ch_xbarstyle, (int)XBarChartStyles.NoAxes);
    psb axes = new psb();
    psb xTicks = new psb();
    psb yTicks = new psb();
    // For horizontal bars the roles of axes 1 and 2 are swapped.
    if (2 != ch_State) {
      CH_BORDER();
      if (horizontal) {
        if (SharpArrays.OrReduce(SharpArrays.GT(ch_barwidth, 0)) && (0 < cls)) {
          // Variable bar widths
          hrs = SharpArrays.Reshape(cls, ch_barwidth);
          // With set bar widths, the axis range covers the outer edges of the bars, each x plus or
          // minus half its width.
          gps = SharpArrays.Join(SharpArrays.MinReduce(SharpArrays.Minus(xValues, SharpArrays.Times(0.5, hrs))), SharpArrays.MaxReduce(SharpArrays.Plus(xValues, SharpArrays.Times(0.5, hrs))));
          // Set new or larger x extremes
          CH_AUTO(2, gps);
        } else {
          // Autoscale at indexOrigin
          CH_AUTO(2, addHighPoint(addLowPoint(exploded, xValues)));
        }
        CH_AUTO(1, addLowPoint(false, SharpArrays.Ravel(table)));
      } else {
        if (SharpArrays.OrReduce(SharpArrays.GT(ch_barwidth, 0)) && (0 < cls)) {
          // Variable bar widths
          hrs = SharpArrays.Reshape(cls, ch_barwidth);
          hps = SharpArrays.Join(SharpArrays.MinReduce(SharpArrays.Minus(xValues, SharpArrays.Times(0.5, hrs))), SharpArrays.MaxReduce(SharpArrays.Plus(xValues, SharpArrays.Times(0.5, hrs))));
          // Set new or larger x extremes
          CH_AUTO(1, hps);
        } else {
          // Autoscale at indexOrigin
          CH_AUTO(1, addHighPoint(addLowPoint(exploded, xValues)));
        }
        CH_AUTO(2, addLowPoint(false, SharpArrays.Ravel(table)));
      }
      CH_HEAD();
      CH_REGION(framed);
      CH_XLAB(1, exploded);
      CH_XCAP(exploded);
      xTicks = CH_XTIC(framed, exploded, gridLines);
      CH_YLAB(exploded);
      CH_YCAP(exploded);
      yTicks = CH_YTIC(framed, exploded, gridLines);
      axes = CH_AXES(framed, exploded, noAxes, false);
      ch_State = 2.0;
    }
    psb[] elements;
    if (horizontal) {
      elements = CH_HXBAR(SharpArrays.Join(xValues, table));
    } else {
      elements = CH_XBAR(SharpArrays.Join(xValues, table));
    }
    overlayGrid = has(ch_xbarstyle, (int)XBarChartStyles.OverlayGrid);
    RunElements(elements, axes, xTicks, yTicks, overlayGrid, framed, cropped, true);
    ClearUsed();
  } // DrawXBarChart
// ENDSECTION
// SECTION DrawBoxPlot
  public void DrawBoxPlot(double[] data) {
    double[][] xa = new double[1][];
    xa[0] = data;
    DrawBoxPlot(xa);
  }

  public void DrawBoxPlot(int[] data) {
    double[][] xa = new double[1][];
    xa[0] = SharpArrays.Promote(data);
    DrawBoxPlot(xa);
  }

  public void DrawBoxPlot(int[][] data) {
    DrawBoxPlot(SharpArrays.Promote(data));
  }

  /// <summary>
  /// Draws a box plot: a box for each data set, standing at 1, 2, ... along the x axis (up the y
  /// axis with the style Horizontal), over the values on the other axis. The box spans the
  /// lower to the upper quartile and is crossed at the median; whiskers reach out to the least
  /// and greatest values, or, with the style DecileWhiskers, solid to the lower and upper
  /// deciles and dotted on to the extremes, and the style ErrorBars caps them. Quantiles are
  /// interpolated between the sorted values. Missing values take no part. A SplitBy of the rows
  /// (the data sets padded to the longest with missing values) gives a box for each category
  /// side by side within each data set, in the colours of the series and each with a key
  /// entry. With the style TabularData each data set already holds the figures of its box:
  /// least, lower quartile, median, upper quartile and greatest value, or least, lower decile,
  /// lower quartile, median, upper quartile, upper decile and greatest value. The axis styles
  /// (ForceZero, NoAxes, ExplodeAxes, FrameAxes, CroppedAxes, GridLines, OverlayGrid) are those
  /// of the other charts; a box plot drawn over another chart keeps its value scale.
  /// </summary>
  public void DrawBoxPlot(double[][] data) {
    if (!CH_CHK(data)) {
      return;
    }
    bool horizontal = has(ch_boxplotstyle, (int)BoxPlotStyles.Horizontal);
    bool exploded = has(ch_boxplotstyle, (int)BoxPlotStyles.ExplodeAxes);
    bool noAxes = has(ch_boxplotstyle, (int)BoxPlotStyles.NoAxes);
    bool framed = has(ch_boxplotstyle, (int)BoxPlotStyles.FrameAxes);
    bool cropped = has(ch_boxplotstyle, (int)BoxPlotStyles.CroppedAxes);
    bool gridLines = has(ch_boxplotstyle, (int)BoxPlotStyles.GridLines);
    bool overlayGrid = has(ch_boxplotstyle, (int)BoxPlotStyles.OverlayGrid);
    int sets = data.Length;
    int rows = 0;
    foreach (double[] set in data) {
      rows = Math.Max(rows, set.Length);
    }
    // One row of figures for each box: least, lower decile, lower quartile, median, upper
    // quartile, upper decile and greatest value.
    double[,] stats = new double[0, 7];
    int[] cat1 = new int[0], cat2 = new int[0];
    if (has(ch_boxplotstyle, 64)) {
      for (int c = 1; c <= sets; c++) {
        double[] figures = SharpArrays.Without(data[c - 1], ch_missingvalue);
        if (5 == figures.Length) {
          figures = SharpArrays.Index(figures, new int[] {1, 1, 2, 3, 4, 5, 5});
        }
        if (7 != figures.Length) {
          throw new ArgumentException("A box plot of tabular data needs 5 or 7 figures for each box; found " + figures.Length.ToString() + ".");
        }
        stats = SharpArrays.JoinFirst(stats, SharpArrays.Reshape(new int[] {1, 7}, figures));
        cat1 = SharpArrays.Join(cat1, c);
        cat2 = SharpArrays.Join(cat2, 1);
      }
    } else {
      CH_SPLITBYSET(-1, rows);
      int parts = Math.Max(1, ch_splitinto.Length);
      for (int c = 1; c <= sets; c++) {
        double[] set = SharpArrays.Take(rows, SharpArrays.Join(data[c - 1], SharpArrays.Reshape(rows, ch_missingvalue)));
        for (int part = 1; part <= parts; part++) {
          bool[] mine = SharpArrays.Not(isMissing(set));
          if (0 < ch_splitby.Length) {
            mine = SharpArrays.And(mine, SharpArrays.EQ(part, ch_splitby));
          }
          double[] values = SharpArrays.Compress(mine, set);
          if (0 == values.Length) {
            continue;
          }
          values = SharpArrays.Index(values, SharpArrays.GradeUp(values));
          double[] figures = new double[7];
          double[] fractions = {0, 0.1, 0.25, 0.5, 0.75, 0.9, 1};
          for (int k = 0; k < 7; k++) {
            double h = fractions[k] * (values.Length - 1);
            int lo = (int)Math.Floor(h);
            int hi = Math.Min(lo + 1, values.Length - 1);
            figures[k] = values[lo] + (h - lo) * (values[hi] - values[lo]);
          }
          stats = SharpArrays.JoinFirst(stats, SharpArrays.Reshape(new int[] {1, 7}, figures));
          cat1 = SharpArrays.Join(cat1, c);
          cat2 = SharpArrays.Join(cat2, part);
        }
      }
      if (0 < ch_splitinto.Length && SharpArrays.IsEmpty(ch_keys)) {
        ch_keys = (string[][])ch_splitinto.Clone();
      }
    }
    if (0 == SharpArrays.Rows(stats)) {
      ClearUsed();
      return;
    }
    ch_forcexy(has(ch_boxplotstyle, 1));
    psb axes = new psb();
    psb xTicks = new psb();
    psb yTicks = new psb();
    bool first = 2 != ch_State;
    // For horizontal boxes the roles of axes 1 and 2 are swapped.
    if (first) {
      CH_BORDER();
      CH_AUTO(horizontal ? 1 : 2, addLowPoint(exploded, SharpArrays.Ravel(stats)));
      CH_AUTO(horizontal ? 2 : 1, new double[] {0.5, sets + 0.5});
      CH_HEAD();
      CH_REGION(framed);
    }
    // CH_BOX lays the categories along their axis and sets its scale and ticks.
    psb boxes = CH_BOX(stats, cat1, cat2);
    if (first) {
      // The categories are labelled at their boxes, by the labels set for the axis (the first
      // for the first data set, and so on) or else by their numbers. The origin of the axis,
      // half a category before the first box, has no label.
      int[] present = SharpArrays.Nub(cat1);
      string[][] labels = horizontal ? ch_ylabels : ch_xlabels;
      string[][] shown = new string[][] {new string[] {""}};
      foreach (int c in present) {
        shown = SharpArrays.Join(shown, new string[][] {0 == labels.Length ? new string[] {c.ToString()} : labels[(c - 1) % labels.Length]});
      }
      if (horizontal) {
        ch_ylabels = shown;
      } else {
        ch_xlabels = shown;
      }
      CH_XLAB(1, exploded);
      CH_XCAP(exploded);
      xTicks = CH_XTIC(framed, exploded, gridLines);
      CH_YLAB(exploded);
      CH_YCAP(exploded);
      yTicks = CH_YTIC(framed, exploded, gridLines);
      axes = CH_AXES(framed, exploded, noAxes, false);
      if (horizontal) {
        ch_ylabels = labels;
      } else {
        ch_xlabels = labels;
      }
      ch_State = 2.0;
    }
    RunElements(new psb[] {boxes, new psb()}, axes, xTicks, yTicks, overlayGrid, framed, cropped, true);
    ClearUsed();
  } // DrawBoxPlot
// ENDSECTION
  private void EmfToStream(System.IO.Stream stream, System.Drawing.Imaging.EmfType emftype) {
    // Everything appended while rendering the page is trimmed back to this marker afterwards, so
    // exporting leaves the drawing stream unchanged.
    PSB.SetMarker();
    PG = View();
    vscan scanner = new vscan();
    System.IO.MemoryStream ms = new MetafileViewer(System.Drawing.Text.TextRenderingHint.AntiAlias, emftype).PSMetafile(scanner.PS(PG));
    ms.WriteTo(stream);
    ms.Close();
    PSB.TrimToMarker();
  }
  private double[] FindCrop(bool bFram) {
    double[] cax = getAvailableArea();
    double[] nibMargin;
    double[] crop = getAvailableFrame();
    // Half the axis line width, inward on the low edges and outward on the high ones, so the crop
    // includes the full width of the axis lines.
    nibMargin = SharpArrays.Times(new int[]{1, 1, -1, -1}, 0.5 * ch_axesnib);
    if (bFram) {
      crop = SharpArrays.Plus(SharpArrays.Join(new int[]{0, 0}, cax), nibMargin);
    } else {
      // Style bit 16 on an axis replaces that axis's frame edges with the available area plus the
      // nib margin.
      if (has(ch_xstyle, 16)) {
        VectorAmend(crop, new int[]{1,3}, SharpArrays.Plus(SharpArrays.Join(0, SharpArrays.First(cax)), SharpArrays.Index(nibMargin, new int[]{1,3})));
      }
      if (has(ch_ystyle, 16)) {
        VectorAmend(crop, new int[]{2,4}, SharpArrays.Plus(SharpArrays.Join(0, SharpArrays.First(SharpArrays.Reverse(cax))), SharpArrays.Index(nibMargin, new int[]{2,4})));
      }
    }
    return crop;
  } // FindCrop
  public double[] FindExtremes(double[][] data, int[] xValues) {
    return FindExtremes(data, SharpArrays.Promote(xValues));
  }
  public double[] FindExtremes(double[][] data) {
    return FindExtremes(data, new double[]{});
  }
  public double[] FindExtremes(double[] data, double[] xValues) {
    double[][] xa = new double[1][];
    xa[0] = data;
    return FindExtremes(xa, xValues);
  }
// SECTION DrawBarChart
  public void DrawBarChart(double[] data) {
    double[][] xa = new double[1][];
    xa[0] = data;
    DrawBarChart(xa);
  }

  public void DrawBarChart(int[] data) {
    double[][] xa = new double[1][];
    xa[0] = SharpArrays.Promote(data);
    DrawBarChart(xa);
  }

  public void DrawBarChart(int[][] data) {
    DrawBarChart(SharpArrays.Promote(data));
  }

  /// <summary>
  /// Draws a bar chart. Each array of data is a series, and row k of every series belongs to
  /// category k: the series stand side by side in each category, one on top of another for
  /// StackedBars, or on top of the first series, which is not drawn, for FloatingBars. The
  /// categories run along the x axis, or up the y axis for Horizontal bars, labelled by the x (y)
  /// labels, or else numbered from the index origin. A registered GroupBy makes one category of
  /// each group, with the group names as labels unless labels are set; more bars than BarLimit
  /// abandon the chart. The value axis is scaled to the ends of the bars (of the stacks), and
  /// takes in 0 for ForceZero; GridLines cross the bars from it. The layout (CH_BAR, CH_HBAR) sets
  /// the scale of the category axis itself, one unit a category, so the labels and ticks of that
  /// axis are drawn after it; TicksBetween puts its ticks between the categories.
  /// </summary>
  public void DrawBarChart(double[][] data) {
    if (!CH_CHK(data)) {
      return;
    }
    bool horizontal = has(ch_barstyle, (int)BarChartStyles.Horizontal);
    bool ons = has(ch_barstyle, 8) || has(ch_barstyle, 16);
    bool noAxes = has(ch_barstyle, (int)BarChartStyles.NoAxes);
    bool exploded = has(ch_barstyle, (int)BarChartStyles.ExplodeAxes);
    bool framed = has(ch_barstyle, (int)BarChartStyles.FrameAxes);
    bool cropped = has(ch_barstyle, (int)BarChartStyles.CroppedAxes);
    bool gridLines = has(ch_barstyle, (int)BarChartStyles.GridLines);
    bool overlayGrid = has(ch_barstyle, (int)BarChartStyles.OverlayGrid);
    int rws, cls;
    double ups, dns;
    double[] ends, mid;
    double[][] columns;
    double[,] table;
    bool[,] nzs;
    string[][] kept;
    psb axes = new psb();
    psb xTicks = new psb();
    psb yTicks = new psb();
    psb[] elements;
    // The grouping aggregates the values as given, so the table is fixed without logs first and
    // the logs of a log axis are taken from the aggregates.
    table = CH_FIX(-1, data, false, false, false, false, false);
    if (CH_GROUPBYSET(-1, SharpArrays.Rows(table))) {
      table = CH_AGGR(table, horizontal);
    }
    CH_CLEARGROUPS();
    rws = SharpArrays.Rows(table);
    cls = SharpArrays.Cols(table);
    // With no bars there is nothing to scale the axes to, so only the frame is drawn.
    if (0 == rws * cls) {
      DrawFrame();
      ClearUsed();
      return;
    }
    columns = new double[cls][];
    for (int i = 1; i <= cls; i++) {
      columns[i - 1] = SharpArrays.Index(table, null, i);
    }
    // BarLimit caps the number of bars, counted after the grouping.
    if (!CH_LIM(ch_barlimit, columns)) {
      ClearUsed();
      return;
    }
    table = CH_FIX(0, columns, true, false, horizontal, false, false);
    // The cells that hold a value; only these are tagged.
    nzs = SharpArrays.Not(SharpArrays.MemberOf(table, ch_missingvalue));
    if (ons) {
      // Stacked segments end at the running sums of the positive values of their row, or hang
      // to those of the negative values. For example, a row of 3, -1, 2 ends at 3, -1 and 5.
      ends = new double[0];
      for (int r = 0; r < rws; r++) {
        ups = 0;
        dns = 0;
        for (int c = 0; c < cls; c++) {
          if (nzs[r, c]) {
            if (0 <= table[r, c]) {
              ups += table[r, c];
              ends = SharpArrays.Join(ends, ups);
            } else {
              dns += table[r, c];
              ends = SharpArrays.Join(ends, dns);
            }
          }
        }
      }
    } else {
      ends = SharpArrays.Without(SharpArrays.Ravel(table), ch_missingvalue);
    }
    // For horizontal bars the value axis is axis 1 and the categories run up axis 2.
    if (2 != ch_State) {
      CH_BORDER();
      ends = addLowPoint(false, ends);
      if (has(ch_barstyle, 1)) {
        ends = SharpArrays.Join(ends, 0);
      }
      if (horizontal) {
        CH_AUTO(1, ends);
        autoMTick(2, 0);
      } else {
        CH_AUTO(2, ends);
        autoMTick(1, 0);
      }
    }
    if (horizontal) {
      elements = CH_HBAR(table, nzs);
    } else {
      elements = CH_BAR(table, nzs);
    }
    if (2 != ch_State) {
      CH_HEAD();
      CH_REGION(framed);
      // The first tick of the category axis is its origin, so the category labels are put after
      // a blank one while the axes are drawn.
      if (horizontal) {
        kept = ch_ylabels;
        ch_ylabels = CategoryLabels(ch_ylabels, ch_ytickcalc.Length - 1);
      } else {
        kept = ch_xlabels;
        ch_xlabels = CategoryLabels(ch_xlabels, ch_xtickcalc.Length - 1);
      }
      mid = horizontal ? (double[])ch_ytickcalc.Clone() : (double[])ch_xtickcalc.Clone();
      CH_XLAB(1, exploded);
      CH_XCAP(exploded);
      CH_YLAB(exploded);
      CH_YCAP(exploded);
      // TicksBetween moves the ticks of the category axis from the categories, where the labels
      // stay, to the edges between them, half a unit either side.
      if (has(ch_barstyle, 512)) {
        mid = SharpArrays.Join(mid[0], SharpArrays.Join(mid[1] - 0.5, SharpArrays.Plus(0.5, SharpArrays.Drop(1, mid))));
        if (horizontal) {
          ch_ytickcalc = mid;
        } else {
          ch_xtickcalc = mid;
        }
      }
      // Grid lines run across the bars from the value axis only.
      xTicks = CH_XTIC(framed, exploded, gridLines && horizontal);
      yTicks = CH_YTIC(framed, exploded, gridLines && !horizontal);
      axes = CH_AXES(framed, exploded, noAxes, false);
      if (horizontal) {
        ch_ylabels = kept;
      } else {
        ch_xlabels = kept;
      }
      ch_State = 2.0;
    }
    RunElements(elements, axes, xTicks, yTicks, overlayGrid, framed, cropped, true);
    ClearUsed();
  } // DrawBarChart

  /// <summary>
  /// The labels of a category axis whose ticks are its origin and then count categories: a blank
  /// label for the origin, then labels, one a category, those past the last blank; or, with no
  /// labels, the category numbers counted from the index origin.
  /// </summary>
  private string[][] CategoryLabels(string[][] labels, int count) {
    string[][] result = new string[1 + count][];
    string[][] numbers = _numtovsv("", SharpArrays.Plus(ch_indexorigin - 1, SharpArrays.Promote(SharpArrays.Range(count))));
    result[0] = new string[0];
    for (int i = 1; i <= count; i++) {
      if (0 == labels.Length) {
        result[i] = numbers[i - 1];
      } else if (i <= labels.Length) {
        result[i] = labels[i - 1];
      } else {
        result[i] = new string[0];
      }
    }
    return result;
  }
// ENDSECTION
// SECTION DrawHistogram
  public void DrawHistogram(int[] data) {
    DrawHistogram(SharpArrays.Promote(data));
  }

  /// <summary>
  /// Draws a histogram of data. The values are counted in classes ClassInterval wide (CH_BIN):
  /// class k holds the values from k-1 up to k intervals, and the classes run from the lowest
  /// value to the highest, widened to the x range when one is set. The counts are drawn by the
  /// step chart layout (CH_STEP) over the class edges: as bars for Risers, filled for
  /// SurfaceShading, as a shaded area for SurfaceShading alone, and otherwise as their outline;
  /// ValueTags writes each count. NormalCurve lays over them the normal curve of the values'
  /// mean and standard deviation across the x axis, with the area of the bars (CH_BELL), in the
  /// next colour, line style and pen width. Missing values are left out.
  /// </summary>
  public void DrawHistogram(double[] data) {
    if (!CH_CHK(data)) {
      return;
    }
    bool exploded = has(ch_histogramstyle, (int)HistogramStyles.ExplodeAxes);
    bool framed = has(ch_histogramstyle, (int)HistogramStyles.FrameAxes);
    bool cropped = has(ch_histogramstyle, (int)HistogramStyles.CroppedAxes);
    bool gridLines = has(ch_histogramstyle, (int)HistogramStyles.GridLines);
    bool overlayGrid = has(ch_histogramstyle, (int)HistogramStyles.OverlayGrid);
    bool bell;
    int cnt;
    double mean, sd;
    double[] vals, edges, tops;
    int[] counts;
    double[,] table, curve;
    int[] effects;
    psb axes = new psb();
    psb xTicks = new psb();
    psb yTicks = new psb();
    psb[] elements;
    vals = SharpArrays.Without(SharpArrays.Ravel(CH_FIX(-1, new double[][] {data}, false, false, false, false, false)), ch_missingvalue);
    cnt = vals.Length;
    edges = new double[0];
    counts = new int[0];
    if (0 < cnt) {
      CH_BIN(vals, ch_classinterval, ch_xrange, ch_missingvalue, ref edges, ref counts);
    }
    // Row k is the lower edge of class k and its count; the last row holds the upper edge of the
    // last class, with a count of 0, to close the last step.
    table = SharpArrays.Laminate(1.5, edges, SharpArrays.Promote(counts));
    mean = 0 < cnt ? SharpArrays.PlusReduce(vals) / cnt : 0;
    sd = 1 < cnt ? Math.Sqrt(SharpArrays.PlusReduce(SharpArrays.Power(SharpArrays.Minus(vals, mean), 2)) / (cnt - 1)) : 0;
    bell = has(ch_histogramstyle, 32) && 0 < sd;
    curve = SharpArrays.Reshape(new int[] {0, 2}, 0.0);
    if (2 != ch_State) {
      CH_BORDER();
      CH_AUTO(1, edges);
    }
    if (bell) {
      // The curve spans the x axis in 100 steps, and its area there is that of the bars, the
      // count times the class interval.
      curve = CH_BELL(SharpArrays.Join(SharpArrays.First(ch_xtickcalc), SharpArrays.Join(SharpArrays.First(SharpArrays.Reverse(ch_xtickcalc)), 100)), mean, sd, cnt * ch_classinterval);
    }
    if (2 != ch_State) {
      tops = SharpArrays.Join(0, SharpArrays.Join(SharpArrays.Promote(counts), SharpArrays.Index(curve, null, 2)));
      CH_AUTO(2, tops);
      CH_HEAD();
      CH_REGION(framed);
      CH_XLAB(1, exploded);
      CH_XCAP(exploded);
      xTicks = CH_XTIC(framed, exploded, gridLines);
      CH_YLAB(exploded);
      CH_YCAP(exploded);
      yTicks = CH_YTIC(framed, exploded, gridLines);
      axes = CH_AXES(framed, exploded, false, false);
      ch_State = 2.0;
    }
    if (1 < SharpArrays.Rows(table)) {
      elements = CH_STEP(table, SharpArrays.Reshape(SharpArrays.Rows(table), true), has(ch_histogramstyle, 4), has(ch_histogramstyle, 8), false, has(ch_histogramstyle, 16), true);
    } else {
      elements = new psb[] {new psb(), new psb()};
    }
    if (bell) {
      // The curve is scaled to the plot like the steps: from the first ticks, in points.
      curve = SharpArrays.Minus(curve, SharpArrays.Reshape(SharpArrays.Shape(curve), SharpArrays.Join(ch_xtickcalc[0], ch_ytickcalc[0])));
      curve = SharpArrays.Times(curve, SharpArrays.Reshape(SharpArrays.Shape(curve), SharpArrays.Join(ch_Xscl, ch_Yscl)));
      effects = SharpArrays.IsEmpty(ch_Effects) ? new int[0] : SharpArrays.Take(1, ch_Effects);
      elements[0].note("Normal curve");
      elements[0].newpath();
      elements[0].pL(curve, ch_Colours[0], ch_Lines[0], ch_Nibs[0], effects, false);
      elements[0].stroke();
      ch_Kdef = inlineJoin(ch_Kdef, new KeyDefinition(1, ch_Colours[0], 0, ch_Lines[0], ch_Nibs[0], 0, false, effects));
      ch_Colours = (Color[])SharpArrays.Rotate(1, ch_Colours);
      ch_Patterns = SharpArrays.Rotate(1, ch_Patterns);
      ch_Lines = SharpArrays.Rotate(1, ch_Lines);
      ch_Nibs = SharpArrays.Rotate(1, ch_Nibs);
      ch_Effects = SharpArrays.Rotate(1, ch_Effects);
    }
    RunElements(elements, axes, xTicks, yTicks, overlayGrid, framed, cropped, true);
    ClearUsed();
  } // DrawHistogram
// ENDSECTION
        /// <summary>
        /// Lays out the pie of DrawPieChart in PSB: one wedge a value, in the order given, running
        /// clockwise from 12 o'clock turned clockwise by PieStartAngle degrees. A wedge's angle is
        /// its share of the total of the values; missing values, and those not above 0, give empty
        /// wedges. The pie stands at the middle of the plot area, or where SetPieCenter puts it (in
        /// percent of the area's width and height from its bottom left corner), and its radius is
        /// PieRadius percent of the largest that keeps the exploded wedges and the labels inside the
        /// area. explode pulls the wedges out along their middles, each by its entry in percent of
        /// the radius (wedges past its end stay in). The styles: RoseDiagram gives every wedge the
        /// same angle and a radius in proportion to the square root of its value, so that its area
        /// follows the value; FarthestFirst lays the wedges out from the largest value down; Plain
        /// draws them without edges; ValueTags writes each value (or the text of SetValueTags)
        /// inside its wedge. The x labels (SetXLabels) stand outside the wedges, unless they join
        /// the value tags (CH_PIETAGS): when the value tag format holds XL, or the x axis style hides
        /// the labels. Each wedge is an item of one hotspot series, and has a key entry in the
        /// colour and fill that it takes from the colour and fill cycles.
        /// </summary>
        private void CH_PIE(int[] explode, double[] data)
        {
            bool tags, plain, farthest, rose, jss, marked, merged, cls;
            int n, decor;
            int[] order, patterns;
            double total, at, room, reach, radius, fs, ls, c, s, x, y, y0, align;
            double[] sizes, sweeps, lows, highs, mids, outs, radii, area, centre, extent, aligns;
            double[,] xys, wts;
            string[] vts;
            string[][] zws, ats;
            Color[] colours;
            n = data.Length;
            if (0 == n)
            {
                return;
            }
            sizes = new double[n];
            for (int i = 0; i < n; i++)
            {
                sizes[i] = (data[i] != ch_missingvalue && 0 < data[i]) ? data[i] : 0;
            }
            total = SharpArrays.PlusReduce(sizes);
            if (0 >= total)
            {
                CH_ABORT("*** NO DATA FOR PIE ***");
                return;
            }
            tags = has(ch_piestyle, 1);
            plain = has(ch_piestyle, 2);
            farthest = has(ch_piestyle, 4);
            rose = has(ch_piestyle, 8);
            // Angles are counted anticlockwise from 3 o'clock, as psb.wedge takes them, so the
            // wedges run clockwise by each starting where the one before ends.
            if (rose)
            {
                sweeps = SharpArrays.Reshape(n, 360.0 / n);
            }
            else
            {
                sweeps = SharpArrays.Times(360.0 / total, sizes);
            }
            if (farthest)
            {
                order = SharpArrays.GradeDown(sizes);
            }
            else
            {
                order = SharpArrays.Range(n);
            }
            lows = new double[n];
            highs = new double[n];
            at = 90 - ch_piestartangle;
            foreach (int i in order)
            {
                highs[i - 1] = at;
                at = at - sweeps[i - 1];
                lows[i - 1] = at;
            }
            mids = SharpArrays.Times(SharpArrays.Times(0.5, SharpArrays.Plus(lows, highs)), SharpArrays.Divide(SharpArrays.PITimes(1), 180));
            outs = SharpArrays.Times(0.01, SharpArrays.Take(n, SharpArrays.Promote(explode)));
            outs = SharpArrays.Times(outs, SharpArrays.And(SharpArrays.GT(outs, 0), SharpArrays.GT(sizes, 0)));
            // Value tags, one a wedge; empty wedges have none.
            jss = (!has(ch_xstyle, 2097152)) && ((!has(ch_xstyle, 33554432)) && !has(ch_xstyle, 67108864));
            zws = SharpArrays.Reshape(n, new string[][] {new string[0]});
            marked = false;
            if (tags)
            {
                if (!SharpArrays.IsEmpty(ch_valuetags))
                {
                    zws = SharpArrays.Reshape(n, xfmtvsv(ch_valuetagformat, ch_valuetags, ch_valuefontid, ch_valuefontsize, 0.0));
                }
                else
                {
                    zws = _numtovsv(ch_valuetagformat, data);
                }
                for (int i = 0; i < n; i++)
                {
                    if (0 == sizes[i])
                    {
                        zws[i] = new string[0];
                    }
                }
                marked = SharpArrays.OrReduce(SharpArrays.Find("XL", ch_valuetagformat));
            }
            merged = tags && (marked || !jss);
            if (merged)
            {
                zws = CH_PIETAGS(n, zws, true, marked);
                ats = SharpArrays.Reshape(n, new string[][] {new string[0]});
            }
            else if (jss)
            {
                ats = CH_PIETAGS(n, zws, false, false);
            }
            else
            {
                ats = SharpArrays.Reshape(n, new string[][] {new string[0]});
            }
            cls = false;
            for (int i = 0; i < n; i++)
            {
                if (0 == sizes[i])
                {
                    ats[i] = new string[0];
                }
                cls = cls || 0 < ats[i].Length;
            }
            // The room is the distance from the centre to the nearest edge of the area, less the
            // widest and the deepest label and a gap, which the exploded wedges then share.
            area = getAvailableArea();
            if (SharpArrays.IsEmpty(ch_piecentre))
            {
                centre = SharpArrays.Times(0.5, area);
            }
            else
            {
                centre = SharpArrays.Times(0.01, SharpArrays.Times(area, SharpArrays.Take(2, ch_piecentre)));
            }
            reach = SharpArrays.Min(SharpArrays.Min(centre[0], area[0] - centre[0]), SharpArrays.Min(centre[1], area[1] - centre[1]));
            room = reach;
            fs = ch_xlabelfontsize;
            ls = CH_LINESPACING(ch_labellinespacing, fs);
            if (cls)
            {
                extent = new double[] {0, 0};
                foreach (string[] label in ats)
                {
                    extent = SharpArrays.Max(extent, CH_METRIC(label, fs, ch_xlabelfontid, ls, PSB));
                }
                room = SharpArrays.Min(SharpArrays.Min(centre[0], area[0] - centre[0]) - extent[0], SharpArrays.Min(centre[1], area[1] - centre[1]) - extent[1]) - 0.5 * fs;
                // Labels far too big for the area may stand over its edges rather than leave no
                // pie.
                room = SharpArrays.Max(room, 0.5 * reach);
            }
            radius = ch_pieradius * 0.01 * room / (1 + SharpArrays.MaxReduce(SharpArrays.Join(0, outs)));
            if (rose)
            {
                radii = SharpArrays.Times(radius, SharpArrays.Power(SharpArrays.Divide(sizes, SharpArrays.MaxReduce(sizes)), 0.5));
            }
            else
            {
                radii = SharpArrays.Reshape(n, radius);
            }
            // Row i is the point of wedge i, moved out along its middle when it is exploded.
            xys = SharpArrays.Plus(centre, SharpArrays.Times(SharpArrays.Times(radius, outs), SharpArrays.Transpose(SharpArrays.CosSin(mids)), 1), 2);
            colours = (Color[])SharpArrays.Reshape(n, ch_Colours);
            patterns = SharpArrays.Reshape(n, ch_Patterns);
            // An empty wedge is drawn without an edge, so that it shows nothing but keeps its item
            // in the hotspot series.
            PSB.note("Start of pie chart");
            CH_SERIES(PSB, 3, 0, 1, n);
            for (int i = 1; i <= n; i++)
            {
                PSB.wedge(xys[i - 1, 0], xys[i - 1, 1], radii[i - 1], lows[i - 1], highs[i - 1], colours[i - 1], patterns[i - 1], (plain || 0 == sizes[i - 1]) ? 0 : ch_edgenib, !plain, ch_edgecolour);
                ch_Kdef = inlineJoin(ch_Kdef, new KeyDefinition(2, colours[i - 1], patterns[i - 1]));
            }
            CH_NEXTSERIES(PSB);
            // The lines of a tag are centred on the point 0.6 of the way out along the middle of
            // its wedge, lowered a quarter of the font size to centre the text on it.
            if (tags)
            {
                ls = CH_LINESPACING(ch_valuelinespacing, ch_valuefontsize);
                vts = new string[0];
                wts = SharpArrays.Reshape(new int[] {0, 2}, 0.0);
                for (int i = 1; i <= n; i++)
                {
                    int aus = -1 + zws[i - 1].Length;
                    if (0 > aus)
                    {
                        continue;
                    }
                    x = xys[i - 1, 0] + 0.6 * radii[i - 1] * Math.Cos(mids[i - 1]);
                    y = xys[i - 1, 1] + 0.6 * radii[i - 1] * Math.Sin(mids[i - 1]) - 0.25 * ch_valuefontsize;
                    vts = SharpArrays.Join(vts, zws[i - 1]);
                    wts = SharpArrays.JoinFirst(wts, SharpArrays.Laminate(1.5, x, SharpArrays.Minus(y, SharpArrays.Times(ls, SharpArrays.Minus(SharpArrays.Join(0, SharpArrays.Range(aus)), 0.5 * aus)))));
                }
                if (0 < vts.Length)
                {
                    PSB.note("Value tags");
                    PSB.settext(ch_valuefontcolour, ch_valuefontsize, ch_valuefontid);
                    PSB.ptxt(vts, wts, 0.5, ch_valuefontdecor, ch_valuefontsize);
                }
            }
            // A label stands half a font size beyond the rim, on the middle of its wedge: from
            // there it reads away from the pie, left aligned on the right, right aligned on the
            // left, and centred at the top and bottom, where it stands above or hangs below.
            if (cls)
            {
                ls = CH_LINESPACING(ch_labellinespacing, fs);
                decor = SharpArrays.Plus(has(ch_labelstyle, 2), ch_xlabelfontdecor);
                vts = new string[0];
                wts = SharpArrays.Reshape(new int[] {0, 2}, 0.0);
                aligns = new double[0];
                for (int i = 1; i <= n; i++)
                {
                    int aus = -1 + ats[i - 1].Length;
                    if (0 > aus)
                    {
                        continue;
                    }
                    c = Math.Cos(mids[i - 1]);
                    s = Math.Sin(mids[i - 1]);
                    x = xys[i - 1, 0] + (radius + 0.5 * fs) * c;
                    y = xys[i - 1, 1] + (radius + 0.5 * fs) * s;
                    align = c > 0.1 ? 0.0 : (c < -0.1 ? 1.0 : 0.5);
                    y0 = y - 0.35 * fs * (1 - s) + aus * ls * 0.5 * (1 + s);
                    vts = SharpArrays.Join(vts, ats[i - 1]);
                    wts = SharpArrays.JoinFirst(wts, SharpArrays.Laminate(1.5, x, SharpArrays.Minus(y0, SharpArrays.Times(ls, SharpArrays.Join(0, SharpArrays.Range(aus))))));
                    aligns = SharpArrays.Join(aligns, SharpArrays.Reshape(1 + aus, align));
                }
                PSB.note("X-labels");
                PSB.settext(ch_xlabelfontcolour, fs, ch_xlabelfontid);
                foreach (double a in new double[] {0.0, 0.5, 1.0})
                {
                    bool[] these = SharpArrays.EQ(a, aligns);
                    if (SharpArrays.OrReduce(these))
                    {
                        PSB.ptxt(SharpArrays.Compress(these, vts), SharpArrays.CompressFirst(these, wts), a, decor, fs);
                    }
                }
            }
        }

        /// <summary>
        /// The labels of count wedges of a pie, or regions of a Venn diagram: the x labels
        /// (SetXLabels) in the x label format, one a wedge, those past the last empty. With values
        /// the value tags carry the labels, and the result is the tag of each wedge (tags, one a
        /// wedge) with its label in it: in place of XL in each line when wedges says that the value
        /// tag format holds XL, else as lines before the lines of the tag.
        /// </summary>
        private string[][] CH_PIETAGS(int count, string[][] tags, bool values, bool wedges)
        {
            string[] tag;
            string[][] result;
            string[][] labels = SharpArrays.Take(count, xfmtvsv(ch_xlabelformat, ch_xlabels, ch_xlabelfontid, ch_xlabelfontsize, 0.0));
            if (!values)
            {
                return labels;
            }
            result = new string[count][];
            for (int i = 0; i < count; i++)
            {
                tag = i < tags.Length ? tags[i] : new string[0];
                if (wedges)
                {
                    result[i] = new string[0];
                    foreach (string line in tag)
                    {
                        result[i] = SharpArrays.Join(result[i], split(line.Replace("XL", string.Join("\n", labels[i]))));
                    }
                }
                else
                {
                    result[i] = SharpArrays.Join(labels[i], tag);
                }
            }
            return result;
        }
        /// <summary>
        /// Draws the trace chart into PSB. xyzs is the table from CH_FIX: x in column 1 and one
        /// trace per further column. Trace k (counting from 1) runs in the band from k-1 to k of the
        /// y axis, so trace 1 is at the bottom and the y ticks that DrawTraceChart puts at k-0.5 fall
        /// on the band centres. All traces share one value scale, the value axis that CH_AUTO(4)
        /// sets in ch_itickcalc, whose range fills one band; when that axis spans nothing the range
        /// of the data, taken to include 0, is used. Each trace has a baseline at the value 0, held
        /// inside that range.
        /// splitby (ch_splitby from CH_SPLITBYSET) has one entry per trace and gives its series:
        /// traces with the same entry share a colour, pattern, line style, pen width and key entry,
        /// and the key texts come from ch_splitinto unless keys were set. A trace whose entry is 0 is
        /// in no series and is not drawn. With splitby empty, every trace is a series of its own.
        /// The trace chart style picks what is drawn. SurfaceShading (2) fills between each trace and
        /// its baseline. KiteDiagram (4) draws each trace as a filled kite, mirrored about the band
        /// centre, with the distance from the baseline value as its half-width. Lines (1) strokes the
        /// trace, or a kite's outline; it is taken as set when neither fill is. CroppedAxes (128)
        /// clips the traces to the frame and CrispEdges (512) draws them without anti-aliasing.
        /// With exploded axes (ExplodeAxes, 32), no axis line runs along the data, so each trace
        /// also gets a rule along its baseline in the baseline style (SetBaselineStyle).
        /// A missing value, or a missing x, breaks a trace into separate runs.
        /// </summary>
        private void CH_TRACE(double[,] xyzs, int[] splitby, bool exploded)
        {
            int rows = SharpArrays.Rows(xyzs);
            int traces = SharpArrays.Cols(xyzs) - 1;
            if ((0 == rows) || (1 > traces))
            {
                return;
            }
            bool shaded = has(ch_tracestyle, 2);
            bool kite = has(ch_tracestyle, 4);
            bool lines = has(ch_tracestyle, 1) || !(shaded || kite);
            bool cropped = has(ch_tracestyle, 128);
            bool crisp = has(ch_tracestyle, 512);
            double[] x = SharpArrays.Index(xyzs, null, 1);
            bool[] xOK = SharpArrays.Not(SharpArrays.MemberOf(x, ch_missingvalue));
            // x in plot units, measured from the first x tick
            double[] xp = SharpArrays.Times(ch_Xscl, SharpArrays.Minus(x, ch_xtickcalc[0]));
            // The value range: the value axis when it spans something, else the data with 0.
            double vLow = SharpArrays.MinReduce(ch_itickcalc);
            double vHigh = SharpArrays.MaxReduce(ch_itickcalc);
            if (!(vLow < vHigh))
            {
                double[] present = SharpArrays.Without(SharpArrays.Ravel(SharpArrays.Drop(1, xyzs, 2)), ch_missingvalue);
                vLow = SharpArrays.Min(0, SharpArrays.MinReduce(SharpArrays.Join(0.0, present)));
                vHigh = SharpArrays.Max(0, SharpArrays.MaxReduce(SharpArrays.Join(0.0, present)));
                if (!(vLow < vHigh))
                {
                    vHigh = vLow + 1;
                }
            }
            double vSpan = vHigh - vLow;
            double vBase = SharpArrays.Max(vLow, SharpArrays.Min(vHigh, 0.0));
            // A kite is widest where the value is furthest from the baseline: half a band.
            double kSpan = SharpArrays.Max(vHigh - vBase, vBase - vLow);
            // The x extent of the baseline rules
            double[] xKept = SharpArrays.Compress(xOK, xp);
            double[] xEnds = new double[] { 0, 0 };
            if (0 < xKept.Length)
            {
                xEnds = SharpArrays.Join(SharpArrays.MinReduce(xKept), SharpArrays.MaxReduce(xKept));
            }
            // Series of each trace
            int[] series;
            if (SharpArrays.IsEmpty(splitby))
            {
                series = SharpArrays.Range(traces);
            }
            else
            {
                series = SharpArrays.Reshape(traces, splitby);
                if (SharpArrays.IsEmpty(ch_keys))
                {
                    // temporary keys from the split labels
                    ch_keys = (string[][])ch_splitinto.Clone();
                }
            }
            int[] ids = SharpArrays.Nub(SharpArrays.Without(series, 0));
            ids = SharpArrays.Index(ids, SharpArrays.GradeUp(ids));
            PSB.note("Trace chart follows ...");
            if (cropped)
            {
                PSB.cliprect(FindCrop(has(ch_tracestyle, 64)));
            }
            foreach (int id in ids)
            {
                // Each series takes the head of the colour, pattern, line, nib and effect lists;
                // they are rotated for the next series at the end of the pass.
                Color colour = ch_Colours[0];
                int pattern = ch_Patterns[0];
                int line = ch_Lines[0];
                double nib = ch_Nibs[0];
                int[] effects;
                if (SharpArrays.IsEmpty(ch_Effects))
                {
                    effects = new int[0];
                }
                else
                {
                    effects = SharpArrays.Take(1, ch_Effects);
                }
                int[] members = SharpArrays.Where(SharpArrays.EQ(id, series));
                CH_SERIES(PSB, 1, SharpArrays.Promote(lines), 0, members.Length);
                foreach (int k in members)
                {
                    double[] v = SharpArrays.Index(xyzs, null, 1 + k);
                    bool[] ok = SharpArrays.And(xOK, SharpArrays.Not(SharpArrays.MemberOf(v, ch_missingvalue)));
                    // Upper and lower edges of the trace, in bands: trace k fills k-1 to k.
                    double[] upper, lower;
                    double basePos;
                    if (kite)
                    {
                        basePos = k - 0.5;
                        double[] half = SharpArrays.Times(0.5 / kSpan, SharpArrays.Magnitude(SharpArrays.Minus(v, vBase)));
                        upper = SharpArrays.Plus(basePos, half);
                        lower = SharpArrays.Minus(basePos, half);
                    }
                    else
                    {
                        basePos = (k - 1) + ((vBase - vLow) / vSpan);
                        upper = SharpArrays.Plus(k - 1, SharpArrays.Divide(SharpArrays.Minus(v, vLow), vSpan));
                        lower = SharpArrays.Reshape(rows, basePos);
                    }
                    // y in plot units, measured from the first y tick
                    upper = SharpArrays.Times(ch_Yscl, SharpArrays.Minus(upper, ch_ytickcalc[0]));
                    lower = SharpArrays.Times(ch_Yscl, SharpArrays.Minus(lower, ch_ytickcalc[0]));
                    if (exploded && (0 < xKept.Length))
                    {
                        double yBase = ch_Yscl * (basePos - ch_ytickcalc[0]);
                        PSB.pT(SharpArrays.Reshape(new int[] { 1, 4 }, new double[] { xEnds[0], yBase, xEnds[1], yBase }), ch_blcolour, ch_blline, ch_blnib, crisp);
                    }
                    // Runs of consecutive present rows, as first and last row numbers. For
                    // example, ok 1 1 0 1 1 1 gives the runs 1-2 and 4-6.
                    int[] starts = SharpArrays.Where(SharpArrays.And(ok, SharpArrays.Not(SharpArrays.Join(false, SharpArrays.Drop(-1, ok)))));
                    int[] ends = SharpArrays.Where(SharpArrays.And(ok, SharpArrays.Not(SharpArrays.Join(SharpArrays.Drop(1, ok), false))));
                    if (shaded || kite)
                    {
                        for (int r = 0; r < starts.Length; r++)
                        {
                            if (ends[r] > starts[r])
                            {
                                int[] run = SharpArrays.Plus(starts[r] - 1, SharpArrays.Range(1 + ends[r] - starts[r]));
                                int[] back = SharpArrays.Reverse(run);
                                // Along the upper edge, then back along the lower edge. The
                                // edge is solid, at the bar edge width, as for shaded steps.
                                double[,] outline = SharpArrays.Laminate(1.5, SharpArrays.Join(SharpArrays.Index(xp, run), SharpArrays.Index(xp, back)), SharpArrays.Join(SharpArrays.Index(upper, run), SharpArrays.Index(lower, back)));
                                PSB.newpath();
                                PSB.pL(outline, colour, 1, ch_baredgenib, effects, crisp);
                                PSB.closepath();
                                PSB.setcolour(colour);
                                PSB.setpattern(pattern);
                                PSB.shade();
                            }
                        }
                    }
                    if (lines)
                    {
                        PSB.newpath();
                        for (int r = 0; r < starts.Length; r++)
                        {
                            if (ends[r] > starts[r])
                            {
                                int[] run = SharpArrays.Plus(starts[r] - 1, SharpArrays.Range(1 + ends[r] - starts[r]));
                                PSB.pL(SharpArrays.Laminate(1.5, SharpArrays.Index(xp, run), SharpArrays.Index(upper, run)), colour, line, nib, effects, crisp);
                                if (kite)
                                {
                                    PSB.pL(SharpArrays.Laminate(1.5, SharpArrays.Index(xp, run), SharpArrays.Index(lower, run)), colour, line, nib, effects, crisp);
                                }
                            }
                        }
                        PSB.setsquare(false);
                        PSB.stroke();
                    }
                }
                if (ch_serieskey)
                {
                    KeyDefinition key;
                    if (shaded || kite)
                    {
                        key = new KeyDefinition(2, colour, pattern);
                    }
                    else
                    {
                        key = new KeyDefinition(1, colour, 0, line, nib, 0, false, effects);
                    }
                    ch_Kdef = inlineJoin(ch_Kdef, key);
                }
                ch_Colours = (Color[])SharpArrays.Rotate(1, ch_Colours);
                ch_Patterns = SharpArrays.Rotate(1, ch_Patterns);
                ch_Lines = SharpArrays.Rotate(1, ch_Lines);
                ch_Nibs = SharpArrays.Rotate(1, ch_Nibs);
                ch_Effects = SharpArrays.Rotate(1, ch_Effects);
                CH_NEXTSERIES(PSB);
            }
            if (cropped)
            {
                PSB.clipoff();
            }
        }
} // class SharpPlot
} // namespace Garvirel
