/*
 * Lays out and draws a text table chart with its heading and footnote, and attaches hover tips to
 * chart series and named targets. CH_TABLE measures every cell, builds the column edges (hdrbase)
 * and a baseline (lmt) that moves down the page row by row, and writes text, cell shading, grid
 * lines and frame into separate segments. It then chains those segments back to front into the
 * chart segment and hands the final bounding box to ImposeTable. CH_THEAD widens that box for
 * heading, subheading and footnote. Boxes are left, bottom, right, top, and the amend helpers and
 * SharpArrays.Index calls here take 1-based positions.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Garvirel;

using ScriptTarget=Garvirel.ScriptTarget;
namespace Garvirel {
  public partial class SharpPlot {

#region "tabular rendering methods"

    /// <summary>
    /// table is a flat, row-major list of nRows*nCols cells, each an array of text lines, so cell
    /// (r, c) is table[nCols*(r-1) + c-1].
    /// </summary>
    private void CH_TABLE(string[][] table, int nRows, int nCols) {
      bool below, dropshadow, shadebox;
      // When true, CH_THEAD later adds heading, subheading and footnote and grows the box for
      // them.
      bool force_header_box = (ch_State == 1) || has(ch_tablestyle, 32);
      bool[] gridding, idxneedlabel, spanned, toplevel;
      bool[,] needlabel;
      int deltavert, fli, k, iy, pat, selpat;
      int[] cellDepth, chainSpans, counts, dh, inx, nLeaf, spanShadow;
      int[,] lineCounts;
      double availWidth, availHeight, vtkscl, fn, fm, widestValue, captionSpacing, leafn, lf, lmt, ls, lv, lw;
      double mu, nib, ns, nv, pt, scalefactor, shifter, shrink;
      double[] bbx, box, column, columnx, hdrbase, mtm, offsets, pos, rowTops, rowy, vlvs;
      double[,] column_c;
      string[] axlLabel, headcaption_r_1, row, row_c;
      string[][] spanLabels, columnHeads, rowStubs;
      Color cellcol, fillcol;
      // psg is the segment handed to ImposeTable; body, layer1, layer2 and b2 are built separately
      // and chained into it at the end.
      psb psg = new psb ();
      bbx = new double[4];
      
      psg.note("======== Table chart =========");
      // An empty table still calls ImposeTable, with an all-zero box.
      if (SharpArrays.IsEmpty(table)) {
        psg.note(" Empty table ");
        ImposeTable(bbx, psg);
        return;
      }
      psb body = new psb ();
      body.note(" == Table body segment == ");
//
      vlvs = getAvailableArea();
      availWidth = vlvs[0];
      availHeight = vlvs[1];
      // gridding[0] turns on vertical rules (x style) and gridding[1] horizontal rules (y style);
      // table style 16 turns on both.
      gridding = SharpArrays.Join( has(ch_xstyle, 2), has(ch_ystyle, 2));
      gridding = SharpArrays.Or(gridding, has(ch_tablestyle, 16));
      dropshadow = has(ch_tablestyle, 256);
      shadebox = has(ch_tablestyle, 8);
      below = false;
      idxneedlabel = SharpArrays.Reshape(nCols, true);
//
      scalefactor = Math.Max(0.5, SharpArrays.Promote(SharpArrays.OrReduce(gridding)));
      vlvs = SharpArrays.Times (scalefactor,
             SharpArrays.Times(new double[]{ 0.4, 0.4},
             Math.Max(ch_xlabelfontsize, ch_ycaptionfontsize)));
      fm = vlvs[0];
      fn = vlvs[1];
      // vlvs holds the frame pen width, the header-separator pen width and the grid pen width; an
      // edge nib other than 0.4 resets the first two to nib and nib/2, so nib 1 gives 1.0 and 0.5.
      vlvs = SharpArrays.Join( new double[]{0.9, 0.6}, ch_gridnib );
      if (0.4 != ch_edgenib) {
        VectorAmend(vlvs, new int[]{1,2}, 
                    SharpArrays.Times(ch_edgenib, new double[]{ 1.0, 0.5 }));
      }
//
      counts = new int[0];
      widestValue = 0.0;
      // widestValue ends up as the widest value text in any cell, so every data column is at least that
      // wide.
      for (int a = 1; a <= table.Length; a++) {
        row = table[a-1];
        widestValue = Math.Max(widestValue, 
                    this.CH_METRIC(row, ch_valuefontsize, ch_valuefontid, 
                                        1.1 * ch_valuefontsize, PSB)[0]);
        // counts holds each cell's line count in row-major order, ready to be reshaped to nRows by
        // nCols.
        counts = SharpArrays.Join(counts, row.Length);
      }
      // lineCounts counts lines of text per cell. Row 0 and column 0 are added for the column headings
      // and the row stub, which is why every later index is off by one against the table.
      lineCounts = SharpArrays.Join(0, SharpArrays.JoinFirst(0, SharpArrays.Reshape(
                                 SharpArrays.Join(nRows, nCols), counts)));
      // needlabel has the same shape as lineCounts and marks which header cells contain non-blank text.
      needlabel = SharpArrays.Join(false, 
                    SharpArrays.JoinFirst(false, SharpArrays.Reshape(
                        SharpArrays.Join(nRows, nCols), true)));
//
      headcaption_r_1 = SharpArrays.Ravel(xfmtsplit(ch_ycaptionformat, ch_ycaption, 
                            ch_ycaptionfontid, ch_ycaptionfontsize, 0.0));
      if (!(SharpArrays.IsEmpty(ch_ylabels))) {
        rowStubs = xfmtvsv(ch_ylabelformat, ch_ylabels, 
                   ch_ylabelfontid, ch_ylabelfontsize, 0.0);
      } else {
        rowStubs = new string[][] { new string[] { ""}};
      }
      // Style 2 treats a stub's first line as a group prefix and shows it only when it changes:
      // stubs (A,x), (A,y), (B,z) become "A – x", "y", "B – z".
      if (has(ch_tablestyle, 2)) {
        // b holds the previous prefix; its starting value is one that a real prefix will hardly
        // match, so the first stub shows its prefix.
        string b = "@@@@";
        string[][] rowStubs_r_c = (string[][])rowStubs.Clone();
        iy = rowStubs_r_c.Length;
        rowStubs = SharpArrays.Reshape(iy, new string[][] { 
                     new string[]{""}});
        for (k = 1; k <= iy; k++) {
          string[] rowStubs_k = rowStubs_r_c[k-1];
          string rnpfx = rowStubs_k[0];
          rowStubs_k = SharpArrays.Drop(1, rowStubs_k);
          if (!(SharpArrays.Match(rnpfx, b))) {
            rowStubs[k-1] = SharpArrays.Ravel(this.JoinEach(
                       new string[]{rnpfx + " – "}, rowStubs_k));
            b = rnpfx;
          } else {
          rowStubs[k-1] = rowStubs_k;
          }
        }
      }
      // The y caption is placed in front as the corner cell, so rowStubs has nRows+1 entries and
      // its index lines up with lineCounts rows.
      rowStubs = SharpArrays.Join(new string[][] { headcaption_r_1 },
                         SharpArrays.Reshape(nRows, rowStubs));
//
      if (!(SharpArrays.IsEmpty(ch_xlabels))) {
        columnHeads = xfmtvsv(ch_xlabelformat, ch_xlabels, ch_xlabelfontid, 
                                   ch_xlabelfontsize, 0.0);
      } else {
        columnHeads = new string[][] { new string[] { ""}};
      }
      // The same caption also heads columnHeads, giving nCols+1 entries that line up with
      // lineCounts columns.
      columnHeads = SharpArrays.Join(new string[][] { headcaption_r_1 }, 
                                     SharpArrays.Reshape(nCols, columnHeads));
      chainSpans = new int[0];
      if (!(SharpArrays.IsEmpty(SharpArrays.Enlist(rowStubs)))) {
        mtm = new double[0];
        for (int a = 1; a <= nRows+1; a++) {
          row = rowStubs[a-1];
          // Fills column 0 of lineCounts and needlabel for the caption and each stub while
          // collecting stub widths in mtm.
          lineCounts[a-1,0] = row.Length;
          needlabel[a-1,0] = SharpArrays.OrNE(' ', SharpArrays.Enlist(row));
          mtm = SharpArrays.Join(mtm, CH_METRIC(row, ch_ylabelfontsize, ch_ylabelfontid, 0.0, PSB));
        }
        // The stub column is the widest stub plus fm padding on each side; mtm then becomes the
        // list of column widths, stub first.
        mtm = SharpArrays.Ravel(SharpArrays.MaxReduce(mtm) + 2 * fm);
      } else {
        mtm = SharpArrays.Ravel(0.0);
      }
      if (!(SharpArrays.IsEmpty(SharpArrays.Enlist(columnHeads)))) {
        columnx = new double[0];
        for (int a = 1; a <= nCols+1; a++) {
          row = columnHeads[a-1];
          lineCounts[0,a-1] = row.Length;
          needlabel[0,a-1] = SharpArrays.OrNE(' ', SharpArrays.Enlist(row));
          columnx = SharpArrays.Join(columnx, CH_METRIC(row, ch_xlabelfontsize, ch_xlabelfontid, 0.0, PSB)[0]);
        }
        // By default chainSpans is one zero per data-column heading line, so heading lines get no
        // span shift.
        chainSpans = SharpArrays.Reshape(SharpArrays.PlusReduce(SharpArrays.Drop(1, 
                         SharpArrays.Index(lineCounts, 1, (int[])null))),0);
        // Style 1 groups column headings into spanning levels. Spanned columns get zero width
        // before each remaining width is divided across 1+span columns.
        if (has(ch_tablestyle, 1)) {
          object [] r4_1 = CH_SPANLEVEL(SharpArrays.Drop(1, 
                           columnHeads));
          spanLabels    = (string[][])r4_1[0];
          chainSpans    = (int   [])r4_1[1];
          dh            = (int   [])r4_1[2];
          spanShadow    = (int   [])r4_1[3];
//
          VectorAmend(columnHeads, 
                      SharpArrays.Drop(1, SharpArrays.Range(nCols+1)),
                      (string[][])spanLabels.Clone());
//
          toplevel = SharpArrays.EQ(dh, 1);
          // spanned picks the top-level heading columns covered by another column's span; their
          // header widths are zeroed so they do not widen the table.
          spanned = SharpArrays.Compress(toplevel, SharpArrays.NE(0, spanShadow));
          inx = SharpArrays.Plus(1, SharpArrays.Where(spanned, spanned.Length));
          VectorAmend(columnx, inx, 0);
          // idxneedlabel later decides which interior vertical rules are drawn, so a rule is kept
          // only where no top-level span covers the column.
          idxneedlabel = SharpArrays.EQ(0, SharpArrays.Compress(toplevel, spanShadow));
          inx = SharpArrays.Drop(1, SharpArrays.Range(columnx.Length));
          VectorAmend(columnx, inx, 
              SharpArrays.Divide(SharpArrays.Index(columnx, inx), 
                            SharpArrays.Plus( 1, SharpArrays.Compress(toplevel, 
                                                     chainSpans))));
        }
      } else {
        columnx = SharpArrays.Reshape(nCols+1, 0.0);
      }
      // All data columns share one width: widest value 30, widest heading 40 and fm 4 give 48 for
      // each.
      mtm = SharpArrays.Join(mtm, 
                SharpArrays.Reshape(nCols, fm*2 + 
                                 Math.Max(widestValue, 
                                          SharpArrays.MaxReduce(
                                          SharpArrays.Drop(1, columnx)))));
      // Zeros for the caption lines go in front, so chainSpans has one entry per header line,
      // caption first, matching the coordinate list built later.
      chainSpans = SharpArrays.Join(SharpArrays.Reshape(lineCounts[0,0],0), chainSpans);
//
      if (SharpArrays.IsEmpty(ch_tableposition)
           || SharpArrays.AndEQ(0, ch_tableposition)) {
        // With no explicit position, style 2048 centres the table in the free width, 4096 pushes
        // it right, and otherwise it sits at the left.
        if (has(ch_tablestyle, 2048)) {
          vtkscl = 0.5;
        } else if (has(ch_tablestyle, 4096)) {
          vtkscl = 1.0;
        } else {
          vtkscl = 0.0;
        }
        // hdrbase holds the nCols+2 column edges: width 300, widths 50, 48, 48, centred, gives
        // slack 154, half is 77, so edges 77, 127, 175, 223.
        hdrbase = SharpArrays.Plus(SharpArrays.SumScan(SharpArrays.Join(0, mtm)),
                               vtkscl * Math.Max(0, availWidth - SharpArrays.PlusReduce(mtm)));
        // The gutter pushes a left-aligned table right and a right-aligned one left, and leaves a
        // centred table unmoved.
        hdrbase = SharpArrays.Plus(hdrbase,
                               ch_gutter * SharpArrays.First(SharpArrays.Compress(
                                 SharpArrays.EQ(vtkscl, new double[]{0, 0.5, 1.0}),
                                 new int[]{1, 0, -1})));
        lmt = availHeight - ch_gutter;
        leafn = availWidth - 2 * ch_gutter;
      } else {
        // An explicit position gives x, y of the top-left corner and an optional width, with
        // missing entries taken as 0.
        pos = SharpArrays.Take(3, SharpArrays.Join(ch_tableposition, new int[3]));
        ns = pos[0];
        nv = pos[1];
        leafn = pos[2];
        // Only a positive width here makes the table shrink to fit later; in the other branch
        // below stays false.
        below = 0 < leafn;
        // Without style 512 the position is in data units: the axis origin is taken away and the
        // axis scales applied, width included.
        if (!(has(ch_tablestyle, 512))) {
          ns = ns - SharpArrays.First(ch_xtickcalc);
          nv = nv - SharpArrays.First(ch_ytickcalc);
          ns = ns * ch_Xscl;
          nv = nv * ch_Yscl;
          leafn = leafn * ch_Xscl;
        }
        hdrbase = SharpArrays.Plus(SharpArrays.SumScan(SharpArrays.Join(0, mtm)), ns);
        lmt = nv;
      }
      lf = CH_LINESPACING(ch_labellinespacing, ch_xlabelfontsize);
      lv = CH_LINESPACING(ch_valuelinespacing, ch_valuefontsize);
//
      if (needlabel[0,0]) {
        captionSpacing = CH_LINESPACING(ch_captionlinespacing, ch_ycaptionfontsize);
      } else{
        captionSpacing = 0;
      }
//
      bbx = SharpArrays.Join(hdrbase[0], 
             SharpArrays.Join(0, 
              SharpArrays.Join(hdrbase[hdrbase.Length - 1], lmt)));
//
      if (SharpArrays.OrReduce(SharpArrays.Index(needlabel, 1, (int[])null))) {
        nLeaf = SharpArrays.Index(lineCounts, 1, (int[])null);
        lw = Math.Max(captionSpacing, lf);
        // ls is the header band height: fn padding plus the taller of the caption block and the
        // deepest heading.
        ls = fn + Math.Max(lw + captionSpacing * (nLeaf[0]-1), 
                           lw +   lf * (SharpArrays.MaxReduce(SharpArrays.Drop(1, nLeaf)) - 1));
        // Headings are centred on the column midpoints when there are vertical rules or centred
        // values or style 4 labels, else right-aligned fm inside the right edge; scalefactor is
        // reused as the text alignment.
        if ( gridding[0] || 
             has(ch_labelstyle, 4) || 
             has(ch_valuestyle, 16)) {
          // Compress repeats each column x once per line in that column, so x and y lists pair up
          // line by line.
          column = SharpArrays.Compress(nLeaf, SharpArrays.Times(0.5, 
                         PlusPairwise(2, hdrbase)));
          scalefactor = 0.5;
        } else {
          column = SharpArrays.Compress(nLeaf, SharpArrays.Minus(
                         SharpArrays.Drop(1, hdrbase), fm));
          scalefactor = 1.0;
        }
        // Each line moves right by half its span count times the last data column width, centring
        // a spanning label over the columns it covers.
        column = SharpArrays.Plus(column, 
                   SharpArrays.Times(0.5, 
                     SharpArrays.Times(chainSpans, 
                                  SharpArrays.First(
                                    SharpArrays.Reverse(
                                      mtm)))));
        // Line offsets down from the top: the first line of each cell drops lw, later lines drop
        // the caption or label spacing.
        offsets = new double[0];
        if (0 < nLeaf[0]) {
          offsets = SharpArrays.Join(
                 offsets, SharpArrays.SumScan(SharpArrays.Join(
                                      lw, 
                                      SharpArrays.Reshape(
                                        nLeaf[0]-1, captionSpacing))));
        }
        foreach(int a in SharpArrays.Drop(1, SharpArrays.Range(nCols+1))) {
          offsets = SharpArrays.Join(
                 offsets, SharpArrays.SumScan(SharpArrays.Join(
                                      lw,
                                      SharpArrays.Reshape(
                                        Math.Max(0, nLeaf[a-1]-1),
                                        lf))));
        }
        rowy = SharpArrays.Minus(lmt, offsets);
        // Shorter headings drop by half the missing lines, centring them vertically in the band:
        // with 3 lines at most, a one-line heading moves down one lf.
        rowy = SharpArrays.Plus(
                rowy, 
                SharpArrays.Compress(nLeaf, 
                  SharpArrays.Times(lf,
                    SharpArrays.Times(
                      0.5, 
                      SharpArrays.Minus(nLeaf, SharpArrays.MaxReduce(nLeaf))))));
        if (needlabel[0,0]) {
          axlLabel = rowStubs[0];
          // The first nLeaf[0] coordinate pairs belong to the caption; the rest go to the column
          // titles.
          column_c = SharpArrays.Take(nLeaf[0], 
                        SharpArrays.Laminate(1.5, column, rowy), 1);
          body.note("Y Caption");
          body.settext(ch_ycaptionfontcolour, ch_ycaptionfontsize, ch_ycaptionfontid);
          CH_EFFECTS(body, "YCaption");
          body.ptxt(
            axlLabel, 
            column_c, 
            scalefactor, 
            0, 
            0.0);
        }
        axlLabel = LinkStrings(SharpArrays.Drop(1, columnHeads));
        column_c = SharpArrays.Drop(
            nLeaf[0], 
            SharpArrays.Laminate(1.5, column, rowy), 
            1);
        body.note("Column titles");
        body.settext(ch_xlabelfontcolour, ch_xlabelfontsize, ch_xlabelfontid);
        CH_EFFECTS(body, "XLabels");
        body.ptxt(
          axlLabel, 
          column_c, 
          scalefactor, 
          0, 
          0.0);
        // The body starts below the header band.
        lmt = lmt - ls;
      }
      // Stub line spacing counts only if some stub has text, so blank stubs add no height.
      if (SharpArrays.OrReduce(SharpArrays.Index(needlabel, (int[])null, 1))) {
        lf = CH_LINESPACING(ch_labellinespacing, ch_ylabelfontsize);
      } else {
        lf = 0.0;
      }
      // The header row and caption are removed, so lineCounts and rowStubs index body rows from now on.
      lineCounts = SharpArrays.Drop(1, lineCounts, 1);
      rowStubs = SharpArrays.Drop(1,rowStubs);
      // lw is the drop to a row's first baseline, large enough for either a stub or a value line.
      lw = Math.Max(lf, lv);
      rowTops = new double[0];
      // mtm now holds the nCols interior column edges, the places where vertical rules can go.
      mtm = SharpArrays.Drop(1,SharpArrays.Drop(-1, hdrbase));
      // fn becomes the padding under each row and fm the side padding for values, both halved
      // without gridding.
      fn = Math.Max(0.5, SharpArrays.Promote(SharpArrays.OrReduce(gridding))) * (0.4 * lw);
      fm = Math.Max(0.5, SharpArrays.Promote(SharpArrays.OrReduce(gridding))) * (0.4 * ch_valuefontsize);
//
      psb layer2 = new psb ();
      layer2.note(" == Table layer 2 segment == ");
      for (int a = 1; a <= nRows; a++) {
        row = rowStubs[a-1];
        // b is the deepest cell in the row, stub included, and ls is the row height: fn plus lw
        // for each of b lines.
        int b = SharpArrays.MaxReduce(SharpArrays.Index(lineCounts, a, (int[])null));
        ls = fn + lw * b;
        if (SharpArrays.OrNE(' ', SharpArrays.Enlist(row))) {
          int c = lineCounts[a-1,0];
          rowy = SharpArrays.Minus(lmt, SharpArrays.Times(lf,
                       SharpArrays.Range(c)));
          // With y style 262144 the stub is pushed down by half the row's extra depth, centring it
          // against deeper cells.
          if (has(ch_ystyle, 262144)) {
            rowy = SharpArrays.Minus(rowy, 
                  lf * (0.5*(b - c)));
          }
          // Stubs are right-aligned fm inside the stub column's right edge.
          column_c = SharpArrays.Laminate(1.5, hdrbase[1] - fm, 
                        SharpArrays.Ravel(rowy));
          body.note("Stub and one row of table");
          body.settext(ch_ylabelfontcolour, ch_ylabelfontsize, ch_ylabelfontid);
          CH_EFFECTS(body, "YLabels");
          body.ptxt(
            row, 
            column_c, 
            1.0, 
            0, 
            0.0);
        }
        cellDepth = SharpArrays.Drop(1, SharpArrays.Index(lineCounts, a, (int[])null));
        row_c = SharpArrays.Reshape(0, new string[]{""});
        // fli is the flat index of the row's first cell; row_c joins the lines of its nCols cells
        // in column order.
        fli = nCols * (a-1);
        for (int c = 1; c <= nCols; c++) {
          row_c = SharpArrays.Join(row_c, SharpArrays.Drop(fli, table)[c-1]);
        }
        // Value alignment: style 16 centres on column midpoints, style 8 left-aligns fm inside the
        // left edge, otherwise right-aligns fm inside the right edge.
        if (has(ch_valuestyle, 16)) {
          column = SharpArrays.Times(0.5, 
                       PlusPairwise(2, SharpArrays.Drop(1, hdrbase)));
          shifter = 0.5;
        } else if (has(ch_valuestyle, 8)) {
          column = SharpArrays.Plus(fm, 
                       SharpArrays.Drop(1, SharpArrays.Drop(-1, hdrbase)));
          shifter = 0.0;
        } else {
          column = SharpArrays.Minus(SharpArrays.Drop(2, hdrbase), fm);
          shifter = 1.0;
        }
        offsets = new double[0];
        for (int c = 1; c <= nCols; c++) {
          offsets = SharpArrays.Join(offsets, 
                        SharpArrays.SumScan(SharpArrays.Join(
                          lw, 
                          SharpArrays.Reshape(Math.Max(0, cellDepth[c-1]-1), lv)))); 
        }
//
        rowy = SharpArrays.Minus(lmt, offsets);
        // Value style 2 centres shallower cells vertically within the row, as the header band
        // does.
        if (has(ch_valuestyle, 2)) {
          rowy = SharpArrays.Plus(rowy, 
                SharpArrays.Compress(cellDepth, 
                  SharpArrays.Times(lv,
                    SharpArrays.Times(0.5,
                      SharpArrays.Minus(cellDepth, b)))));
        }
//
        if (SharpArrays.MemberOf(a, SharpArrays.Index(ch_cellrc, (int[])null, 1))) {
          for (int c = 1; c <= nCols ; c++) {
            // d is the first ch_cellrc row matching (a, c); a result past the last row means that
            // cell has no shading.
            int d = SharpArrays.IndexOf(SharpArrays.AndEQ(ch_cellrc, 
                      SharpArrays.Join(a, c)), 1);
            if ( d <= SharpArrays.Rows(ch_cellrc)) {
              // Builds a left, bottom, right, top box from the data column's two edges and the
              // row's top and bottom, filled with the d-th colour and pattern.
              column_c = SharpArrays.Reshape(new int[]{1,4}, SharpArrays.Laminate(
                              1.5,
                              SharpArrays.Index( hdrbase,
                                            SharpArrays.Plus(c, 
                                                        new int[]{ 1 , 2}) ),
                              SharpArrays.Minus( lmt, 
                                            SharpArrays.Join(ls, 0))));
              cellcol = ch_cellcolours[d-1];
              selpat = ch_cellpatterns[d-1];
              layer2.note("Shaded cell " + SharpArrays.Format(SharpArrays.Join(a, c)));
              layer2.pB(column_c, cellcol, selpat, 0.0, new int[0]);
            }
          }
        }
//
        column_c = SharpArrays.Laminate(1.5, SharpArrays.Compress(cellDepth, column), rowy);
        body.settext(ch_valuefontcolour, ch_valuefontsize, ch_valuefontid);
        CH_EFFECTS(body, "Values");
        body.ptxt(
          row_c, 
          column_c, 
          shifter, 
          0, 
          0.0);
        rowTops = SharpArrays.Join(rowTops, lmt);
        // After the last row lmt is the body bottom; bbx[1] then adds another fn of padding only
        // when no grid is drawn.
        lmt = lmt - ls;
      }
//
      bbx[1] = lmt - fn * SharpArrays.Promote(!SharpArrays.OrReduce(gridding));
//
      psb layer1 = new psb ();
      layer1.note(" == Table layer 1 segment == ");
      // b2 holds the table edges, drawn above the grid and below the text.
      psb b2 = new psb ();
      b2.note(" == Table layer 3 segment == ");
      // Interior vertical rule positions covered by a spanning heading are dropped here.
      mtm = SharpArrays.Compress(idxneedlabel, mtm);
      if (has(ch_tablestyle, 128)) {
        // Style 128 sets deltavert, passed to both Flowbox calls, to 4% of the smaller of width
        // and height, floored and at least 6: 300 by 200 gives 8.
        deltavert  = SharpArrays.Max(6, SharpArrays.Floor(0.04 * 
              SharpArrays.MinReduce(SharpArrays.Negate(SharpArrays.MinusReduceFirst(
                                  SharpArrays.Reshape(new int[]{2,2}, bbx))))));
      } else {
        deltavert = 0;
      }
      if (ch_plotbkgdpattern > 0 || dropshadow || shadebox) {
        fillcol = ch_plotbkgdcolour;
        pat = ch_plotbkgdpattern;
        // A drop shadow or shade box with no background pattern still gets a white fill using
        // pattern 15.
        if (dropshadow || shadebox) {
          if (ch_plotbkgdpattern == 0) {
            fillcol = System.Drawing.Color.White;
            pat = 15;
          }
        }
        if (dropshadow) {
          layer1.setshadow(3, -2.5, 0.5);
        }
        // The box is widened half a unit to the left and downward before the background is drawn.
        box = SharpArrays.Plus(bbx, SharpArrays.Times(0.5, new int[]{ -1, -1, 0, 0}));
        layer1.understone(ch_Name, "Gradient", 103, box);
        layer1.Flowbox(box, Color.Black, 0, 0.0, deltavert,
                        fillcol, pat, dropshadow);
      }
      if (gridding[1]) {
        // When a header band exists the table top lies above the first row top, and that row top
        // gets an edge-coloured separator in b2; the other row tops get ordinary grid lines.
        if (bbx[3] > SharpArrays.First(rowTops)) {
          box = SharpArrays.Take(1, rowTops);
          mu = bbx[0];
          pt = bbx[2];
          nib = vlvs[1];
          b2.hGrid(box, mu, pt, ch_edgecolour, 1, nib);
        }
        box = SharpArrays.Drop(1, rowTops);
        mu = bbx[0];
        pt = bbx[2];
        nib = vlvs[2];
        layer2.hGrid(box, mu, pt, ch_gridcolour, ch_gridline, nib);
      }
      if (gridding[0]) {
        // The first kept interior edge gets an edge-coloured rule when the stub column has width;
        // the rest are ordinary grid lines.
        if (bbx[0] < SharpArrays.First(mtm)) {
          box = SharpArrays.Take(1, mtm);
          mu = bbx[1];
          pt = bbx[3];
          nib = vlvs[1];
          b2.vGrid(box, mu, pt, ch_edgecolour, 1, nib);
        }
        box = SharpArrays.Drop(1, mtm);
        mu = bbx[1];
        pt = bbx[3];
        nib = vlvs[2];
        layer2.vGrid(box, mu, pt, ch_gridcolour, ch_gridline, nib);
      }
//
      if (SharpArrays.OrReduce(gridding) ||
          has(ch_tablestyle, 64)) {
        // The frame is drawn when there is any gridding or style 64 is set.
        box = SharpArrays.Plus(bbx, SharpArrays.Times(0.5, new int[]{ -1, -1, 0, 0}));
        nib = vlvs[0];
        b2.Flowbox(box, ch_edgecolour, ch_edgeline, 
                         nib, deltavert,
                         Color.Black, 0, false);
      }
      // Chaining order is drawing order: background, then shading and grid, then edges, then text
      // on top.
      layer1.Chain(layer2);  // the shaded cells and the grid
      layer1.Chain(b2);   // the table edges
      layer1.Chain(body);  // the text
      // shrink is the requested width over the table width, to three significant figures: 250 over
      // 300 gives 0.833.
      shrink = SharpArrays.First(_sigfig(3, SharpArrays.Divide(leafn, 
                 SharpArrays.MinusReduce(SharpArrays.Index(bbx, new int[]{3,1})))));
      // box keeps the body box before CH_THEAD, which grows bbx in place.
      box = (double[])bbx.Clone();
      if (force_header_box) {
        bbx = CH_THEAD(psg, bbx);
      }
      if (has(ch_tablestyle, 4) || (below && 0 < shrink)) {
        // Translating by corner*(1-shrink) before scaling pins the top-left corner: with corner x
        // 100 and shrink 0.8, x 100 maps to 20 + 80 = 100.
        rowy = SharpArrays.Index(box, 
                  new int[]{1,4});
        column = SharpArrays.Times(rowy, 
                   1.0 - shrink);
        psg.gsave();
        psg.translate(column);
        psg.scale(shrink, shrink);
        psg.Chain(layer1);
        psg.grestore();
      } else {
        psg.Chain(layer1);
      }
//
      ImposeTable(bbx, psg);
      return;
    }

    /// <summary>
    /// Writes data[a] into target at 1-based position inx[a] and returns data, not target.
    /// </summary>
    private static string[][] VectorAmend(string[][] target, int[] inx, string[][] data) {
      for (int a = 0; a < inx.Length; a++) {
        target[inx[a]-1] = data[a];
      }
      return data;
    }
    /// <summary>
    /// Sets the listed 1-based columns of one 1-based row to the same value.
    /// </summary>
    private static bool MatrixAmend(bool[,] target, int row, int[] colvec, bool data) {
      for (int a = 0; a < colvec.Length; a++) {
        target[row-1, colvec[a]-1] = data;
      }
      return data;
    }
    /// <summary>
    /// Writes one value into every listed 1-based position of target.
    /// </summary>
    private static int VectorAmend(double[] target, int[] inx, int data) {
      for (int a = 0; a < inx.Length; a++) {
        target[inx[a]-1] = data;
      }
      return data;
    }
    /// <summary>
    /// Stacks the subheading, then the heading, above the box and the footnote below it, wrapping
    /// text to the box width and growing bbx (the caller's array) in place, which it returns. The
    /// subheading must go first so the heading lands above it: top 200 with a one-line size-10
    /// subheading gives baseline 208 and top 216, then a one-line size-14 heading gives baseline
    /// 221.6 and top 235.6.
    /// </summary>
    private double[] CH_THEAD(psb tpg, double[] bbx) {
      double[] ba = bbx;
      int a;
      double b;
      double c;
      double e;
      double m;
      double n;
      double r;
      double[] s;
      double[,] v;
      string[] x;
      // b is the box width, used as the wrap width for every text block.
      b = SharpArrays.MinusReduce(SharpArrays.Index(ba, new int[]{3,1}));
      if (!(SharpArrays.IsEmpty(ch_subhead))) {
        x = xfmtsplit("", ch_subhead, ch_subheadfontid, ch_subheadfontsize, b);
        r = ch_subheadfontsize;
        c = CH_LINESPACING(ch_headinglinespacing, ch_subheadfontsize);
        // Heading style 2 right-aligns at the right edge, style 1 left-aligns at the left edge,
        // otherwise text is centred on the box midpoint.
        if (has(ch_headingstyle, 2)) {
          e = 1.0;
          m = bbx[2];
        } else if (has(ch_headingstyle, 1)) {
          e = 0.0;
          m = bbx[0];
        } else {
          e = 0.5;
          m = SharpArrays.SumTimes(0.5, SharpArrays.Index(bbx, new int[]{1,3}));
        }
        a = SharpArrays.Promote(has(ch_headingstyle, 8));
        // n is the first line's baseline, high enough that the remaining lines, one spacing c
        // apart, end 0.8 font sizes above the old top.
        n = bbx[3] + c*(-1 + x.Length) + 0.8 * r;
        bbx[3] = n + r * 0.8;
        v = SharpArrays.Laminate(1.5, m, 
                       SharpArrays.Minus(n, 
                         SharpArrays.Times(c, 
                           SharpArrays.Join(0, 
                             SharpArrays.Range(-1 + x.Length)))));
        tpg.settext(ch_subheadfontcolour, ch_subheadfontsize, ch_subheadfontid);
        tpg.ptxt( x, v, e, a, r );
      }
      if (!(SharpArrays.IsEmpty(ch_heading))) {
        x = xfmtsplit("", ch_heading, ch_headingfontid, ch_headingfontsize, b);
        r = ch_headingfontsize;
        c = CH_LINESPACING(ch_headinglinespacing, ch_headingfontsize);
        if (has(ch_headingstyle, 2)) {
          e = 1.0;
          m = bbx[2];
        } else if (has(ch_headingstyle, 1)) {
          e = 0.0;
          m = bbx[0];
        } else {
          e = 0.5;
          m = SharpArrays.SumTimes(0.5, SharpArrays.Index(bbx, new int[]{1,3}));
        }
        a = SharpArrays.Promote(has(ch_headingstyle, 8));
        n = bbx[3] + c*(-1 + x.Length) + 0.4 * r;
        bbx[3] = n + r;
        v = SharpArrays.Laminate(1.5, m, 
                       SharpArrays.Minus(n, 
                         SharpArrays.Times(c, 
                           SharpArrays.Join(0, 
                             SharpArrays.Range(-1 + x.Length)))));
        tpg.settext(ch_headingfontcolour, ch_headingfontsize, ch_headingfontid);
        tpg.ptxt( x, v, e, a, r);
      }
      if (!(SharpArrays.IsEmpty(ch_footnote))) {
        x = xfmtsplit("", ch_footnote, ch_footnotefontid, ch_footnotefontsize, b);
        r = ch_footnotefontsize;
        c = CH_LINESPACING(ch_footnotelinespacing, ch_footnotefontsize);
        // Footnotes default to left alignment, unlike headings; style 1 centres them and style 2
        // right-aligns them.
        if (has(ch_footnotestyle, 2)) {
          e = 1.0;
          m = bbx[2];
        } else if (has(ch_footnotestyle, 1)) {
          e = 0.5;
          m = SharpArrays.SumTimes(0.5, SharpArrays.Index(bbx, new int[]{1,3}));
        } else {
          e = 0.0;
          m = bbx[0];
        }
        a = 0;
        n = bbx[1]  - c;
        s = SharpArrays.Minus(n, SharpArrays.Times(c, 
                  SharpArrays.Join(0, 
                    SharpArrays.Range(-1 + x.Length))));
        // With a drop shadow (table style 256) the footnote sits 4 units lower.
        s = SharpArrays.Minus(s, SharpArrays.Times(4, has(ch_tablestyle, 256)));
        // The box bottom moves to 0.4 font sizes under the lowest footnote line.
        bbx[1] = SharpArrays.MinReduce(s) - 0.4 * r;
        v = SharpArrays.Laminate(1.5, m, s);
        tpg.settext(ch_footnotefontcolour, ch_footnotefontsize, ch_footnotefontid);
        tpg.ptxt( x, v, e, a, r);
      }
      return bbx;
    }

        /// <summary>
        /// Attaches one tip to each item, in order, of every series of the chart being drawn.
        /// </summary>
        public void AddTips(string[] tips)
        {
            CH_TIPDATA(3, new string[][] { tips }, 0, "");
        }

        /// <summary>
        /// Attaches one tip to each item, in order, of the named series.
        /// </summary>
        public void AddTips(string[] tips, string seriesName)
        {
            CH_TIPDATA(4, new string[][] { tips }, 0, seriesName);
        }

    /// <summary>
    /// Routes tip text to PSB.tips by callType: 1 sends the first tip list with item array {0} to
    /// each named series or the default name; 2 sends it for itemNumber to seriesName, else to each
    /// series, else the default; 3 numbers the tips 1..n for each series; 4 numbers them for
    /// seriesName only; 5 pairs each tip list with its own name. Other call types do nothing.
    /// </summary>
    private void CH_TIPDATA(int callType,
                            string[][] tipText, int itemNumber,
                            string seriesName) {
      int a;
      int b;
      int[] c;
      string e;
      string[] m;
      string[] n;
      string[] r;
      int s;
      int v;
      int x;
      int y;
      m = tipText[0];
      a = m.Length;
      // An empty first tip list stops every call type, case 5 included.
      if (a == 0) {
        return;
      }
      b = ch_Series.Length;
      // r holds default names "series" plus ch_SID, ch_SID+1 and so on, one per tip list; when
      // series are named their names come first and the list is cut to the number of tip lists.
      r = this.JoinEach(new string[]{"series"}, 
                 this.FormatEach(SharpArrays.Plus(ch_SID, 
                   SharpArrays.Plus(-1, SharpArrays.Range(tipText.Length)))));
      if (b > 0) {
        r = SharpArrays.Reshape(tipText.Length, 
                           SharpArrays.Join(ch_Series , r ))
        ;
      }
      switch (callType) {
        case 1:
          if (b > 0) {
            for (s = 1; s <= b; s++) {
              e = ch_Series[s-1];
              c = new int[1];
              PSB.tips(ch_Name, e, c, m);
            }
            return;
          }
          e = SharpArrays.First(r);
          c = new int[1];
          PSB.tips(ch_Name, e, c, m);
          return;
        case 2:
          c = SharpArrays.Ravel(itemNumber);
          if (!(SharpArrays.IsEmpty(seriesName))) {
            PSB.tips(ch_Name, seriesName, c, m);
            return;
          }
          if (0 < b) {
            for (v = 1; v <= b; v++) {
              e = ch_Series[v-1];
              PSB.tips(ch_Name, e, c, m);
            }
            return;
          }
          e = SharpArrays.First(r);
          PSB.tips(ch_Name, e, c, m);
          return;
        case 3:
          c = SharpArrays.Range(a);
          if (0 < b) {
            for (x = 1; x <= b; x++) {
              e = ch_Series[x-1];
              PSB.tips(ch_Name, e, c, m);
            }
            return;
          }
          e = SharpArrays.First(r);
          PSB.tips(ch_Name, e, c, m);
          return;
        case 4:
          c = SharpArrays.Range(a);
          PSB.tips(ch_Name, seriesName, c, m);
          return;
        case 5:
          // The y-th tip list goes to the y-th name in r, with items numbered from 1 within that
          // list.
          for (y = 1; y <= tipText.Length; y++) {
            n = tipText[y-1];
            c = SharpArrays.Range(n.Length);
            e = r[y-1];
            PSB.tips(ch_Name, e, c, n);
          }
          return;
        default:
          return;
      }/*ends switch*/
    }

    /// <summary>
    /// Sends tips to the target named in _targets, a 1-based list; target 0 and an empty tip list
    /// both do nothing, and every tip goes with item number 0.
    /// </summary>
    private void CH_TIPOBJ(ScriptTarget targetId, string[] tipText) {
      int a;
      switch ((int) targetId) {
        case 0:
          return;
      }
      int[] b;
      string c = _targets[(int) targetId - 1];
      a = tipText.Length;
      if (a == 0) {
        return;
      }
      b = SharpArrays.Reshape(a, 0);
      PSB.tips(ch_Name, c, b, tipText);
      return;
    }

    /// <summary>
    /// Uses the set tick width when it is zero or more, otherwise 0.6 of the axis pen width: nib
    /// 0.5 gives 0.3.
    /// </summary>
    private double CH_TK(double axisnib) {
      double a;
      if (ch_tickwidth >= 0) {
        a = ch_tickwidth;
      } else {
        a = axisnib * 0.6;
      }
      return a;
    }

#endregion
  }
}
