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
    bool ysl, xsl, ail, lsl, rll;
    int sxs, rws, cls;
    double[,] data = CH_FIX(0, zData, false, has(ch_towerstyle, 8), false, true, false);
    if (!CH_LIM(ch_towerlimit, zData)) {
      return;
    }
    data = SharpArrays.Transpose(data);
    rws = SharpArrays.Rows(data);
    cls = SharpArrays.Cols(data);
    // State 3.0 means a 3D frame is already set up, so axes and labels are not rebuilt when towers
    // are overlaid.
    if (3.0 != ch_State) {
      CH_BORDER();
      CH_NAME();
      ch_xtick = SharpArrays.Ravel(1.0);
      CH_AUTO(1, SharpArrays.Join(0, SharpArrays.Range(1 + cls)));
      ch_ytick = SharpArrays.Ravel(1.0);
      CH_AUTO(2, SharpArrays.Join(0, SharpArrays.Range(1 + rws)));
      // ForceZero puts 0 on the z axis, so the towers rise from zero.
      CH_AUTO(3, has(ch_towerstyle, 4) ? SharpArrays.Join(0, SharpArrays.Ravel(data)) : SharpArrays.Ravel(data));
      // Uses a different side setting when there is only one row of data.
      sxs = 1 + SharpArrays.Promote(1 == rws);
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
      xsl = !has(ch_towerstyle, 16);
      ail = has(ch_towerstyle, 1);
      lsl = has(ch_towerstyle, 2);
      rll = has(ch_towerstyle, 64);
      CH_GRID3D(sxs, xsl, ail, lsl, rll);
      ysl = has(ch_towerstyle, 32);
      if (xsl & ! rll) {
        CH_LAB3D(ysl, sxs);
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
    bool fls, fas, her, fos;
    bool lox = has(ch_tracestyle, 8);
    int cls = SharpArrays.Minus(data.Length, lox);
    int isi;
    double[, ] xyzs;
    psb szz = new psb();
    if (SharpArrays.IsEmpty(xValues)) {
      // Without x values, the first series serves as x only when style bit 8 is clear.
      isi = SharpArrays.Minus(1, lox);
    } else {
      isi = 0;
      // Explicit x values are put in front of the series so that CH_FIX reads them as column 0.
      data = SharpArrays.Join(new double[][]{xValues}, data);
    }
    if (!CH_CHK(data)) {
      return;
    }
    CH_SPLITBYSET(-1, cls);
    xyzs = CH_FIX(isi, data, false, false, false, false, false);
    fls = has(ch_tracestyle, 64);
    fas = has(ch_tracestyle, 32);
    her = has(ch_tracestyle, 256);
    fos = has(ch_tracestyle, 16);
    if (2.0 != ch_State) {
      CH_BORDER();
      ch_ytick = SharpArrays.Ravel(1.0);
      CH_AUTO(1, SharpArrays.Index(xyzs, null, 1));
      CH_AUTO(2, SharpArrays.Join(0, cls));
      CH_AUTO(4, SharpArrays.Ravel(SharpArrays.Drop(1, xyzs, 2)));
      // Shifts every y tick except the first back by half a unit, so ticks fall between trace
      // rows.
      ch_ytickcalc = SharpArrays.Join(ch_ytickcalc[0], SharpArrays.Plus(-0.5, SharpArrays.Drop(1, ch_ytickcalc)));
      CH_REGION(fls);
      ch_State = 2.0;
      CH_HEAD();
      szz = CH_AXES(fls, fas, fos, false);
      CH_XLAB(1, fas);
      CH_XCAP(fas);
      PSB.Chain(CH_XTIC(fls, fas, her));
      PSB.Chain(CH_YTIC(fls, fas, her));
      if (SharpArrays.IsEmpty(ch_ylabels)) {
        if (! SharpArrays.AndReduce(SharpArrays.MemberOf(ch_ylabelformat, "Xx;"))) {
          ch_ylabels = _numtovsv(ch_ylabelformat, SharpArrays.Range(cls));
        } else {
          ch_ylabels = _numtovsv("", SharpArrays.Range(cls));
        }
      }
      // Dummy axis labels ("group of sets")
      if (SharpArrays.OrNE(' ', SharpArrays.Enlist(SharpArrays.First(ch_ylabels)))) {
        this.ch_ylabels = SharpArrays.Join(SharpArrays.Reshape(1, new string[][] {SharpArrays.Reshape(0, new string[] {""})}), SharpArrays.Join(this.ch_ylabels, SharpArrays.Reshape(1, new string[][] {SharpArrays.Reshape(0, new string[] {""})})));
      }
      CH_YLAB(fas);
      CH_YCAP(fas);
    }
    CH_TRACE(xyzs, ch_splitby, fas);
    PSB.Chain(szz);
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
    bool fas;
    bool fgt = has(ch_vectorstyle, 8);
    bool her, jes, fms;
    bool kos = has(ch_vectorstyle, 16);
    CH_SPLITBYSET(-1, SharpArrays.Rows(data));
    psb fdx = new psb();
    psb fex = new psb();
    psb fmx = new psb();
    if (ch_State < 2.0) {
      CH_BORDER();
      // Columns 1 and 3 are the x ends and 2 and 4 the y ends, so each axis is scaled to cover
      // both ends of every vector.
      CH_AUTO(1, SharpArrays.Ravel(SharpArrays.Index(data, null, new int[]{1, 3})));
      // Autoscale
      CH_AUTO(2, SharpArrays.Ravel(SharpArrays.Index(data, null, new int[]{2, 4})));
      her = has(ch_vectorstyle, 2);
      jes = has(ch_vectorstyle, 8192);
      fas = has(ch_vectorstyle, 32);
      CH_REGION(fgt);
      CH_HEAD();
      ch_State = 2.0;
      if (! jes) {
        fex = CH_XTIC(fgt, fas, her);
        CH_XCAP(fas);
        CH_XLAB(1, fas);
        fmx = CH_YTIC(fgt, fas, her);
        CH_YCAP(fas);
        CH_YLAB(fas);
        fdx = CH_AXES(fgt, fas, jes, false);
      }
    }
    psb[] gux = CH_VVEC(data);
    fms = has(ch_vectorstyle, 4);
    RunElements(gux, fdx, fex, fmx, fms, fgt, kos, true);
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
    bool her, gqt, jte, jss, cls, able, ucs, vss, wcs;
    int vcs, wys, xns, aus, ims, rus;
    double tys, yys, xys, yts, asa, vys, ws, eas, gts, its, abs, cws, dws, ews, ftt, cms, csa, dwa;
    double[] vrs = SharpArrays.Promote(regionValues);
    double[] ccs, fts, atsRadii;
    double[,] gms, hms;
    string[] dxa;
    string[][] zws, ats;
    psb fms;
    System.Drawing.Color hys;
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
    her = has(ch_vennstyle, 2);
    gqt = has(ch_vennstyle, 4);
    jte = has(ch_vennstyle, 1);
    jss = (! has(ch_xstyle, 2097152)) && ((! has(ch_xstyle, 33554432)) && ! has(ch_xstyle, 67108864));
    cls = ! SharpArrays.IsEmpty(ch_xlabels);
    // Hang labels from top of region ("hanging")
    able = has(ch_xstyle, 262144);
    double[] ekv;
    ekv = getAvailableArea();
    tys = ekv[0];
    yys = ekv[1];
    xns = vrs.Length;
    // Three values give a two-circle diagram (two single parts and their overlap). Four to seven
    // values give a three-circle diagram. Fewer than three, or more than seven, abort.
    switch (xns) {
    case 0:
    case 1:
    case 2:
      CH_ABORT("*** NOT ENOUGH DATA FOR VENN ***");
      break;
    case 3:
      ccs = CH_VENN3(vrs);
      // An all-zero result from the layout means the three region values cannot be drawn as two
      // circles, so the chart is abandoned.
      if (SharpArrays.AndEQ(0, ccs)) {
        CH_ABORT("*** IMPOSSIBLE VENN DIAGRAM ***");
        return;
      }
      vcs = 20;
      wys = ch_valuefontdecor;
      cms = 0.5;
      xys = (double)ccs[0];
      yts = (double)ccs[1];
      asa = (double)ccs[2];
      vys = SharpArrays.PlusReduce(ccs);
      // The scale is the smaller of two fits: total span to available width, and the larger
      // diameter to available height. This keeps both circles inside the area.
      ws = SharpArrays.Min(SharpArrays.Divide(tys, vys), SharpArrays.Divide(yys, 2.0 * SharpArrays.Max(xys, yts)));
      eas = 0.5 * yys;
      // Circle centres are running sums of the scaled first and third extents, shifted so the
      // whole group is centred horizontally. E.g. with width 100, extents 2, 1, 3 and scale 10,
      // the centres are 40 and 50 before the shift of 0.5*(100-60)=20, which puts them at 60 and
      // 70.
      fts = SharpArrays.Plus(SharpArrays.SumScan(SharpArrays.Times(ws, new double[] {xys, asa})), 0.5 * (tys - ws * vys));
      csa = ws * xys;
      dwa = ws * yts;

      colours = (System.Drawing.Color[]) SharpArrays.Reshape(2, ch_Colours);
      PSB.note("Start of Two Circle Venn diagram");
      CH_SERIES(PSB, 3, 0, 0, xns);
      if (her) {
        PSB.note("Edge colour ");
        PSB.setcolour(ch_edgecolour);
        foreach (int i in new int[] {1, 2}) {
          gts = fts[i-1];
          hys = colours[i-1];
          its = (new double[]{csa, dwa})[i-1];
          PSB.wedge(gts, eas, its, 0.0, 360.0, hys, vcs, ch_edgenib, false, ch_edgecolour);
          ch_Kdef = inlineJoin(ch_Kdef, new KeyDefinition(2, hys, vcs));
        }
        if (gqt) {
          gts = fts[0];
          PSB.circle(gts, eas, csa, ch_edgecolour, ch_edgeline, ch_edgenib);
          gts = fts[1];
          PSB.circle(gts, eas, dwa, ch_edgecolour, ch_edgeline, ch_edgenib);
        } // boundaries
      } else {
        foreach (int i in new int[] {1, 2}) {
          gts = fts[i-1];
          hys = colours[i-1];
          its = (new double[]{csa, dwa})[i-1];
          PSB.circle(gts, eas, its, hys, ch_edgeline, ch_edgenib);
          ch_Kdef = inlineJoin(ch_Kdef, new KeyDefinition(1, hys, 0, ch_edgeline, ch_edgenib, 0, false, new int[]{}));
        }
      } // noedge

      // Turns the two circle centres into three tag positions by pairing the edges (left edge of
      // circle 1 with left edge of circle 2, and so on) and averaging each pair. This gives the
      // left-only part, the overlap, and the right-only part, in that order, to match the three
      // region values.
      fts = SharpArrays.PlusReduce(SharpArrays.Reshape(new int[]{3, 2}, SharpArrays.Times(0.5, SharpArrays.Plus(SharpArrays.Reshape(6, fts), SharpArrays.Times(new int[]{-1, -1, 1, 1, 1, -1}, SharpArrays.Reshape(6, SharpArrays.Join(csa, dwa)))))));
      ucs = true;
      vss = false;
      wcs = false;
      if (jte) {
        // Text values
        if (!SharpArrays.IsEmpty(ch_valuetags)) {
          zws = xfmtvsv(ch_valuetagformat, ch_valuetags, ch_valuefontid, ch_valuefontsize, 0.0);
        } else {
          zws = _numtovsv(ch_valuetagformat, vrs);
        }
        zws = SharpArrays.Reshape(xns, zws);
        wcs = SharpArrays.OrReduce(SharpArrays.Find("XL", ch_valuetagformat));
        vss = ucs & (wcs | ! jss);
      } else {
        zws = SharpArrays.Reshape(xns, new string[][]{SharpArrays.Reshape(0, new string[]{""})});
      }
      ats = CH_PIETAGS(xns, zws, vss, wcs);
      // When value tags already carry the labels, the combined text is moved into the value tags
      // and the separate label pass is turned off, so nothing is drawn twice.
      if (vss) {
        if (cls) {
          zws = (string[][])ats.Clone();
          ats = SharpArrays.Reshape(0, new string[][]{SharpArrays.Reshape(0, new string[]{""})});
          cls = false;
        }
      }
      if (jte) {
        abs = CH_LINESPACING(ch_valuelinespacing, ch_valuefontsize);
        eas = 0.5 * yys - (0.25 * ch_valuefontsize);
        foreach (int i in new int[]{1,2,3}) {
          dxa = zws[i - 1];
          aus = -1 + dxa.Length;
          vts = SharpArrays.Join(vts, dxa);
          // Stacks a multi-line tag about its anchor. Lines are spaced abs apart and offset by
          // half the total height, so the block is centred vertically.
          wts = SharpArrays.JoinFirst(wts, SharpArrays.Laminate(1.5, fts[i - 1], SharpArrays.Minus(eas, SharpArrays.Times(abs, SharpArrays.Minus(SharpArrays.Join(0, SharpArrays.Range(aus)), 0.5 * aus)))));
        } // rows
      } // text tags
      if (cls) {
        ftt = CH_LINESPACING(ch_labellinespacing, ch_xlabelfontsize);
        foreach (int i in new int[]{1, 2, 3}) {
          dxa = ats[i - 1];
          aus = -1 + dxa.Length;
          aex = SharpArrays.Join(aex, dxa);
          if (able) {
            // Hanging labels start just above the top of the area and stack downwards. Otherwise
            // they are placed below the bottom edge.
            afx = SharpArrays.JoinFirst(afx, SharpArrays.Laminate(1.5, fts[i - 1], SharpArrays.Plus(yys + 0.4 * ch_xlabelfontsize, SharpArrays.Reverse(SharpArrays.Times(ftt, SharpArrays.Join(0, SharpArrays.Range(aus)))))));
          } else {
            afx = SharpArrays.JoinFirst(afx, SharpArrays.Laminate(1.5, fts[i - 1], SharpArrays.Minus(-1.4 * ch_xlabelfontsize, SharpArrays.Times(ftt, SharpArrays.Join(0, SharpArrays.Range(aus))))));
          }
        } // xlabels
      } // cls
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
      xns = 7;
      // Pads or truncates to exactly seven region values so every region of the three-circle
      // layout gets a tag.
      vrs = SharpArrays.Take(xns, SharpArrays.Ravel(vrs));
      ws = SharpArrays.Divide(SharpArrays.Min(tys, yys), 3.2);
      cws = SharpArrays.Divide(SharpArrays.PITimes(1), 180);
      dws = 0.5 * tys;
      ews = 0.6 * yys;
      vcs = 20;
      wys = ch_valuefontdecor;
      // 3 circle
      colours = (System.Drawing.Color[]) SharpArrays.Reshape(3, ch_Colours);
      fms = new psb();
      PSB.note("Start of Three Circle Venn diagram");
      CH_SERIES(PSB, 3, 0, 0, xns);
      // Unit directions at -90 degrees plus multiples of 120. Entries 1-3 place the circle
      // centres, 4-6 the pairwise overlaps, 7 the centre, and 8-10 the outer label spots.
      gms = SharpArrays.Transpose(SharpArrays.CosSin(SharpArrays.Times(cws, SharpArrays.Plus(-90, SharpArrays.Times(120, new double[]{0.0, 1.0, 2.0, 0.5, 1.5, 2.5, 0.0, 0.0, 1.0, 2.0})))));
      hms = SharpArrays.Plus(SharpArrays.Join(dws, ews), SharpArrays.Times(0.6 * ws, SharpArrays.Index(gms, new int[]{1, 2, 3}, null)), 2);
      for (ims = 1; ims <= SharpArrays.Rows(hms); ims++) {
        hys = colours[ims - 1];
        gts = hms[ims - 1, 0];
        eas = hms[ims - 1, 1];
        if (her) {
          PSB.note("edge colour");
          PSB.setcolour(ch_edgecolour);
          PSB.wedge(gts, eas, ws, 0.0, 360.0, hys, vcs, ch_edgenib, false, ch_edgecolour);
          ch_Kdef = inlineJoin(ch_Kdef, new KeyDefinition(2, hys, vcs));
          if (gqt) {
            fms.circle(gts, eas, ws, ch_edgecolour, ch_edgeline, ch_edgenib);
          }
        } else {
          PSB.circle(gts, eas, ws, hys, ch_edgeline, ch_edgenib);
          ch_Kdef = inlineJoin(ch_Kdef, new KeyDefinition(1, hys, 0, ch_edgeline, ch_edgenib, 0, false, new int[]{}));
        } // noedge
      }
      PSB.Chain(fms);

      vss = false;
      wcs = false;
      if (jte) {
        if (!SharpArrays.IsEmpty(ch_valuetags)) {
          zws = xfmtvsv(ch_valuetagformat, ch_valuetags, ch_valuefontid, ch_valuefontsize, 0.0);
        } else {
          zws = _numtovsv(ch_valuetagformat, vrs);
        }
        zws = SharpArrays.Reshape(xns, zws);
      } else {
        zws = SharpArrays.Reshape(xns, new string[][] {SharpArrays.Reshape(0, new string[] {""})});
      }
      ats = CH_PIETAGS(3, zws, vss, wcs);
      // Radius multipliers for each of the ten directions above. The zero entry keeps the
      // all-three region tag at the diagram centre.
      atsRadii = SharpArrays.Times(ws, new double[]{1.2, 1.0, 1.0, 0.7, 0.7, 0.7, 0.0, 1.8, 1.8, 1.8});
      hms = SharpArrays.Plus(SharpArrays.Join(dws, ews), SharpArrays.Times(atsRadii, gms, 1), 2);
      // Lowers each tag by a quarter of the value font size so the text sits vertically centred on
      // its point.
      MatrixAmendDown(hms, null, 2, SharpArrays.Minus(SharpArrays.Index(hms, null, 2), 0.25 * ch_valuefontsize));
      if (jte) {
        abs = CH_LINESPACING(ch_valuelinespacing, ch_valuefontsize);
        cms = 0.5;
        rus = 1;
        while (rus <= xns) {
          dxa = zws[rus - 1];
          aus = -1 + dxa.Length;
          vts = SharpArrays.Join(vts, dxa);
          wts = SharpArrays.JoinFirst(wts, SharpArrays.Laminate(1.5, hms[rus - 1, 0], SharpArrays.Minus(hms[rus - 1, 1], SharpArrays.Times(abs, SharpArrays.Minus(SharpArrays.Join(0, SharpArrays.Range(aus)), 0.5 * aus)))));
          rus += 1;
        } // row
        PSB.note("Value tags");
        PSB.settext(ch_valuefontcolour, ch_valuefontsize, ch_valuefontid);
        PSB.ptxt(vts, wts, cms, wys, ch_valuefontsize);
      } // text
      if (cls) {
        abs = CH_LINESPACING(ch_labellinespacing, ch_xlabelfontsize);
        PSB.note("X-labels");
        PSB.settext(ch_xlabelfontcolour, ch_xlabelfontsize, ch_xlabelfontid);
        foreach (int i in new int[]{1,2,3}) {
          dxa = ats[i - 1];
          aus = -1 + dxa.Length;
          // Labels are centred, left-aligned and right-aligned for the top, second and third
          // circle respectively.
          cms = (new double[] {0.5, 0.0, 1.0})[i - 1];
          // Rows 8 to 10 of hms are the outer label positions, one for each circle.
          afx = SharpArrays.Laminate(1.5, hms[i + 7 - 1, 0], SharpArrays.Minus(hms[i + 7 - 1, 1], SharpArrays.Times(abs, SharpArrays.Minus(SharpArrays.Join(0, SharpArrays.Range(aus)), 0.5 * aus))));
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
    bool fls;
    bool fks = has(ch_xbarstyle, 4);
    bool her, mws;
    bool oxs;
    bool fgt, fas;
    int cls;
    double[] gps, hrs, hps;
    double[, ] lds = CH_FIX(0, yValues, true, has(ch_xbarstyle, 2), fks, false, false);
    cls = SharpArrays.Rows(lds);
    if (SharpArrays.IsEmpty(xValues)) {
      // Default x-values given by index origin
      xValues = SharpArrays.Plus(SharpArrays.Range(cls), ch_indexorigin - 1.0);
    } else {
      // Pads short x values with the missing-value marker and cuts long ones, so there is exactly
      // one x for each bar row.
      xValues = SharpArrays.Take(cls, SharpArrays.Join(xValues, SharpArrays.Reshape(cls, ch_missingvalue)));
    }
    // Missing values become zero before accumulation, so they add nothing to the running totals.
    lds = SharpArrays.Times(lds, SharpArrays.Not(SharpArrays.MemberOf(lds, ch_missingvalue)));
    if (has(ch_datastyle, 1) || has(ch_xbarstyle, 8)) {
      // Accumulate
      lds = SharpArrays.SumScan(lds);
    }
    her = has(ch_xbarstyle, 128);
    mws = has(ch_xbarstyle, 256);
    fls = has(ch_xbarstyle, 64);
    oxs = has(ch_xbarstyle, 1024);
    fgt = has(ch_xbarstyle, 32);
    psb fdx = new psb();
    psb fex = new psb();
    psb fmx = new psb();
    // For horizontal bars (fks) the roles of axes 1 and 2 are swapped.
    if (2 != ch_State) {
      CH_BORDER();
      if (fks) {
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
          CH_AUTO(2, addHighPoint(addLowPoint(fls, xValues)));
        }
        CH_AUTO(1, addLowPoint(false, SharpArrays.Ravel(lds)));
      } else {
        if (SharpArrays.OrReduce(SharpArrays.GT(ch_barwidth, 0)) && (0 < cls)) {
          // Variable bar widths
          hrs = SharpArrays.Reshape(cls, ch_barwidth);
          hps = SharpArrays.Join(SharpArrays.MinReduce(SharpArrays.Minus(xValues, SharpArrays.Times(0.5, hrs))), SharpArrays.MaxReduce(SharpArrays.Plus(xValues, SharpArrays.Times(0.5, hrs))));
          // Set new or larger x extremes
          CH_AUTO(1, hps);
        } else {
          // Autoscale at indexOrigin
          CH_AUTO(1, addHighPoint(addLowPoint(fls, xValues)));
        }
        CH_AUTO(2, addLowPoint(false, SharpArrays.Ravel(lds)));
      }
      CH_HEAD();
      CH_REGION(her);
      CH_XLAB(1, fls);
      CH_XCAP(fls);
      fex = CH_XTIC(her, fls, oxs);
      CH_YLAB(fls);
      CH_YCAP(fls);
      fmx = CH_YTIC(her, fls, oxs);
      fdx = CH_AXES(her, fls, fgt, false);
      ch_State = 2.0;
    }
    psb[] dhy;
    if (fks) {
      dhy = CH_HXBAR(SharpArrays.Join(xValues, lds));
    } else {
      dhy = CH_XBAR(SharpArrays.Join(xValues, lds));
    }
    fas = has(ch_xbarstyle, 2048);
    RunElements(dhy, fdx, fex, fmx, fas, her, mws, true);
    ClearUsed();
  } // DrawXBarChart
// ENDSECTION
  private void EmfToStream(System.IO.Stream stream, System.Drawing.Imaging.EmfType emftype) {
    // Everything appended while rendering the page is trimmed back to this marker afterwards, so
    // exporting leaves the drawing stream unchanged.
    PSB.SetMarker();
    PG = View();
    vscan pscs = new vscan();
    System.IO.MemoryStream ms = new MetafileViewer(System.Drawing.Text.TextRenderingHint.AntiAlias, emftype).PSMetafile(pscs.PS(PG));
    ms.WriteTo(stream);
    ms.Close();
    PSB.TrimToMarker();
  }
  private double[] FindCrop(bool bFram) {
    double[] cax = getAvailableArea();
    double[] dhys;
    double[] acxa = getAvailableFrame();
    // Half the axis line width, inward on the low edges and outward on the high ones, so the crop
    // includes the full width of the axis lines.
    dhys = SharpArrays.Times(new int[]{1, 1, -1, -1}, 0.5 * ch_axesnib);
    if (bFram) {
      acxa = SharpArrays.Plus(SharpArrays.Join(new int[]{0, 0}, cax), dhys);
    } else {
      // Style bit 16 on an axis replaces that axis's frame edges with the available area plus the
      // nib margin.
      if (has(ch_xstyle, 16)) {
        VectorAmend(acxa, new int[]{1,3}, SharpArrays.Plus(SharpArrays.Join(0, SharpArrays.First(cax)), SharpArrays.Index(dhys, new int[]{1,3})));
      }
      if (has(ch_ystyle, 16)) {
        VectorAmend(acxa, new int[]{2,4}, SharpArrays.Plus(SharpArrays.Join(0, SharpArrays.First(SharpArrays.Reverse(cax))), SharpArrays.Index(dhys, new int[]{2,4})));
      }
    }
    return acxa;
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
        public void DrawBarChart(double[] data)
        {
            throw new NotImplementedException("issue 7");
        }
        public void DrawHistogram(double[] data)
        {
            throw new NotImplementedException("issue 7");
        }
        private void CH_PIE(int[] explode, double[] data)
        {
            throw new NotImplementedException("issue 7");
        }
        private string[][] CH_PIETAGS(int count, string[][] tags, bool values, bool wedges)
        {
            throw new NotImplementedException("issue 7");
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
