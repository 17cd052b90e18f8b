using System;
using System.Drawing;

namespace Garvirel
{
    public partial class SharpPlot
    {
        public string RenderPdf(PdfMode mode, string noembed, bool deflate)
        {
            // Save the state of the PostScript output buffer and reset it
            PSB.SetMarker();
            string final;
            System.Collections.ArrayList plot = this.View();
            // Instantiate local copies of the required classes
            pdf pdf_ = new pdf();
            vscan vscan_ = new vscan();
            // Force conversion to 7-bit encoding
            vscan_.Force7Bit(true);
            pdf_.SetProducer("SharpPlot " + ch_version);
            pdf_.ParseHTML(true);
            pdf_.SetNoEmbed(noembed);
            pdf_.SetDeflation(deflate);
            // The plot passes through vscan before the PDF writer. The order matters because the
            // 7-bit setting applies during that scan.
            final = pdf_.PS(vscan_.PS(plot), mode);
            // Restore the state of the PostScript output buffer
            PSB.TrimToMarker();
            return final;
        }

        public string RenderSvg()
        {
            // The default is fixed-size SVG with no extra header text.
            return RenderSvg(SvgMode.FixedSize, "");
        }

        public string RenderSvg(SvgMode mode)
        {
            return RenderSvg(mode, "");
        }

        public string RenderSvg(SvgMode mode, string headerText)
        {
            // Save the state of the PostScript output buffer and reset it
            PSB.SetMarker();
            System.Collections.ArrayList plot = this.View();
            svg stream = new svg();
            // SVG is written straight from the view without a vscan pass, unlike the PDF, EPS and
            // XAML paths.
            string final = stream.PS(plot, mode, headerText);
            // Restore the state of the PostScript output buffer
            PSB.TrimToMarker();
            return final;
        }

        public string RenderVml()
        {
            // Passing 0 dpi here differs from SaveVml, whose shorter overloads pass 96.
            return RenderVml(false, 0);
        }

        public string RenderVml(bool showpaper)
        {
            return RenderVml(showpaper, 0);
        }

        public string RenderVml(bool showPaper, double dpi)
        {
            // Save the state of the PostScript output buffer and reset it
            PSB.SetMarker();
            string final;
            System.Collections.ArrayList plot = this.View();
            // Instantiate local copies of the required classes
            vml vml_ = new vml();
            final = vml_.PS(plot, showPaper, dpi);
            // Restore the state of the PostScript output buffer
            PSB.TrimToMarker();
            return final;
        }

        public string RenderXaml()
        {
            // The default scale of 4/3 maps points (72 per inch) to 96-per-inch units.
            return RenderXaml(4.0 / 3, "");
        }

        public string RenderXaml(double scale)
        {
            return RenderXaml(scale, "");
        }

        public string RenderXaml(double scale, string headerText)
        {
            // Save the state of the PostScript output buffer and reset it
            PSB.SetMarker();
            string final;
            System.Collections.ArrayList plot = this.View();
            // Instantiate local copies of the required classes
            vscan vscan_ = new vscan();
            xaml xaml_ = new xaml();
            // XAML is built from the scanned plot, but without forcing 7-bit text.
            final = xaml_.PS(vscan_.PS(plot), scale, headerText);
            // Restore the state of the PostScript output buffer
            PSB.TrimToMarker();
            return final;
        }

        public void Reset()
        {
            // Reuses the current paper size, so a parameterless reset keeps the page dimensions.
            Reset(this.ch_papersize[0], this.ch_papersize[1]);
        }

        public void Reset(double width, double height)
        {
            // initDefault runs first so that the paper, scaling and buffer set below are not
            // overwritten by defaults.
            this.initDefault();
            this.ch_paintedpaper = false;
            // The new size is stored so a later parameterless Reset reuses it.
            this.ch_papersize = SharpArrays.Join(width, height);
            // One unit of ch_Xscl and ch_Yscl is one percent of the paper. A 400 by 300 page gives
            // 4 and 3.
            this.ch_Xscl = 0.01 * width;
            this.ch_Yscl = 0.01 * height;
            this.PG = new System.Collections.ArrayList();
            // A four-element area is derived from width and height. It seeds both the output
            // buffer page and ch_Area.
            double[] ps = SharpArrays.Take(-4, SharpArrays.Join(width, height));
            // A fresh buffer is created, so anything drawn before the reset is discarded.
            this.PSB = new psb(ps);
            this.PSB.initpage(0);
            this.ch_Area = SharpArrays.Promote(ps);
            this.ClearKey(true);
            this.ch_splitby = new int[0];
            // The split and group settings are reset to empty arrays of the right shape rather
            // than null, so later code can test their length.
            this.ch_splitinto = SharpArrays.Reshape(0, new string[][] { SharpArrays.Reshape(0, new string[] { "" }) });
            this.ch_groupby = SharpArrays.Reshape(0, 2);
            this.ch_groupfnlist = new int[0];
            this.ch_groupindex = SharpArrays.Reshape(0, new int[][] { new int[0] });
            this.ch_grouplabels = SharpArrays.Reshape(0, new string[][] { SharpArrays.Reshape(0, new string[] { "" }) });
            // The next-chart step and the redraw signal run last, after all state is consistent.
            this.nextChart();
            this.SignalRedraw();
        }

        public void ResetKey()
        {
            this.ClearKey(true);
        }

        public void ResetProperties()
        {
            // Save state that must be preserved
            double[,] saveTricks = (double[,])(this.ch_trellisbbx.Clone());
            int savePointer = this.ch_trellispointer;
            int saveReset = this.ch_resetoptions;
            // A clone is taken because initDefault may reassign or alter the live array.
            double[] oldArea = (double[])(this.ch_Area.Clone());
            string saveTitlebar = this.ch_titlebar;
            // Reset everything
            this.initDefault();
            // Restore key properties
            this.ch_titlebar = saveTitlebar;
            // The copies are cloned again so the restored fields share no storage with the local
            // saves.
            this.ch_trellisbbx = (double[,])(saveTricks.Clone());
            this.ch_trellispointer = savePointer;
            this.ch_resetoptions = saveReset;
            this.ch_Area = (double[])(oldArea.Clone());
            // The frame value is read only after the area and trellis state are restored, so it
            // reflects the kept layout.
            double frame = this.CH_RESETFRAME();

            // Handle key styling
            if (!has(this.ch_resetoptions, 2))
            {
                this.ch_Kdef = new KeyDefinition[0];
            }

            // Call update functions
            bool[] flags = SharpArrays.Join(SharpArrays.NE(frame, new int[] { 1, 1 }), !has(this.ch_resetoptions, 4));
            int[] indices = SharpArrays.Compress(flags, new int[] { 1, 2, 3 });
            this.CH_RESETPROPS(frame, indices);
        }

        public void SaveChartLog(string filename)
        {
            SaveChartLog(filename, false);
        }

        public void SaveChartLog(string filename, bool prescan)
        {
            // The log text is produced in full before the file is written, so a rendering failure
            // leaves any existing file untouched.
            string result = RenderChartLog(prescan);
            WriteTextfile(filename, result);
        }

        public void SaveEps(string filename)
        {
            SaveEps(filename, false, "");
        }

        public void SaveEps(string filename, bool forceMonochrome)
        {
            SaveEps(filename, forceMonochrome, "");
        }

        public void SaveEps(string filename, bool forceMonochrome, string prefix)
        {
            // Save the state of the PostScript output buffer and reset it
            PSB.SetMarker();
            string final;
            System.Collections.ArrayList plot = this.View();
            // Instantiate local copies of the required classes
            vscan vscan_ = new vscan();
            // Force conversion to 7-bit encoding
            vscan_.Force7Bit(true);
            eps eps_fmt = new eps();
            eps_fmt.SetCreator("SharpPlot version " + ch_version);
            // Colour is the inverse of forceMonochrome. EPS always passes false for the media box,
            // and the prefix goes where SavePS passes its prologue.
            final = eps_fmt.PS(vscan_.PS(plot), !forceMonochrome, false, prefix);
            // Restore the state of the PostScript output buffer
            PSB.TrimToMarker();
            // Save to a file
            WriteTextfile(filename, final);
        }

        public void SaveImage(string filename, System.Drawing.Imaging.ImageFormat format, int dpi, System.Drawing.Text.TextRenderingHint textmode)
        {
            SaveImage(filename, format, dpi, System.Drawing.Imaging.EmfType.EmfPlusDual, textmode);
        }

        public void SaveImage(string filename, System.Drawing.Imaging.ImageFormat format, System.Drawing.Imaging.EmfType emftype, System.Drawing.Text.TextRenderingHint textmode)
        {
            SaveImage(filename, format, 96, emftype, textmode);
        }

        public void SaveImage(string filename, System.Drawing.Imaging.ImageFormat format, System.Drawing.Text.TextRenderingHint textmode)
        {
            SaveImage(filename, format, 96, System.Drawing.Imaging.EmfType.EmfPlusDual, textmode);
        }

        public void SaveImage(string filename, System.Drawing.Imaging.ImageFormat format, int dpi)
        {
            SaveImage(filename, format, dpi, System.Drawing.Imaging.EmfType.EmfPlusDual, System.Drawing.Text.TextRenderingHint.AntiAlias);
        }

        public void SaveImage(string filename, System.Drawing.Imaging.ImageFormat format, System.Drawing.Imaging.EmfType emftype)
        {
            SaveImage(filename, format, 96, emftype, System.Drawing.Text.TextRenderingHint.AntiAlias);
        }

        public void SaveImage(string filename, System.Drawing.Imaging.ImageFormat format)
        {
            SaveImage(filename, format, 96, System.Drawing.Imaging.EmfType.EmfPlusDual, System.Drawing.Text.TextRenderingHint.AntiAlias);
        }

        public void SaveImage(string filename)
        {
            SaveImage(filename, System.Drawing.Imaging.ImageFormat.Bmp, 96, System.Drawing.Imaging.EmfType.EmfPlusDual, System.Drawing.Text.TextRenderingHint.AntiAlias);
        }

        private void SaveImage(string filename, System.Drawing.Imaging.ImageFormat format, int dpi, System.Drawing.Imaging.EmfType emftype, System.Drawing.Text.TextRenderingHint textmode)
        {
            // Save the state of the PostScript output buffer and reset it
            PSB.SetMarker();
            System.Drawing.Bitmap bm;
            System.Collections.ArrayList plot = this.View();
            vscan vscan_ = new vscan();
            // ImageFormat is compared by reference. Only the shared ImageFormat.Emf instance takes
            // the metafile path; any other instance, even one with the same format id, is drawn as
            // a raster.
            if ((object)format == (object)System.Drawing.Imaging.ImageFormat.Emf)
            {
                // A metafile is built in memory and then copied to the file. FileMode.Create
                // overwrites an existing file.
                System.IO.MemoryStream mf = new MetafileViewer(textmode, emftype).PSMetafile(vscan_.PS(plot));
                System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                mf.WriteTo(fs);
                fs.Close();
                mf.Close();
            }
            else
            {
                // Raster formats are rendered at the given dpi, with 96 as the default in the
                // overloads, and saved in the requested encoding.
                bm = (System.Drawing.Bitmap)(object)(new RasterViewer(dpi, textmode).PS(vscan_.PS(plot)));
                bm.Save(filename, format);
            }
            // Restore the state of the PostScript output buffer
            PSB.TrimToMarker();
        }

        public void SavePS(string filename)
        {
            SavePS(filename, false, false, "");
        }

        public void SavePS(string filename, bool forceMonochrome)
        {
            SavePS(filename, forceMonochrome, false, "");
        }

        public void SavePS(string filename, bool forceMonochrome, bool mediaBox)
        {
            SavePS(filename, forceMonochrome, mediaBox, "");
        }

        public void SavePS(string filename, bool forceMonochrome, bool mediaBox, string prologue)
        {
            // Save the state of the PostScript output buffer and reset it
            PSB.SetMarker();
            string final;
            System.Collections.ArrayList plot = this.View();
            // Instantiate local copies of the required classes
            vscan vscan_ = new vscan();
            // Force conversion to 7-bit encoding
            vscan_.Force7Bit(true);
            eps eps_fmt = new eps();
            // This produces the same output as SaveEps, except that the media box is the caller's
            // choice and no creator is set.
            final = eps_fmt.PS(vscan_.PS(plot), !forceMonochrome, mediaBox, prologue);
            // Restore the state of the PostScript output buffer
            PSB.TrimToMarker();
            // Save to a file
            WriteTextfile(filename, final);
        }

        public void SavePdf(string filename, PdfMode mode)
        {
            SavePdf(filename, mode, "", true);
        }

        public void SavePdf(string filename)
        {
            SavePdf(filename, PdfMode.UserDefault, "", true);
        }

        public void SavePdf(string filename, bool deflate)
        {
            SavePdf(filename, PdfMode.UserDefault, "", deflate);
        }

        public void SavePdf(string filename, PdfMode mode, bool deflate)
        {
            SavePdf(filename, mode, "", deflate);
        }

        public void SavePdf(string filename, PdfMode mode, string noembed, bool deflate)
        {
            // Save the state of the PostScript output buffer and reset it
            PSB.SetMarker();
            string final;
            System.Collections.ArrayList plot = this.View();
            // Instantiate local copies of the required classes
            vscan vscan_ = new vscan();
            // Force conversion to 7-bit encoding
            vscan_.Force7Bit(true);
            pdf pdf_ = new pdf();
            pdf_.SetProducer("SharpPlot " + ch_version);
            pdf_.ParseHTML(true);
            pdf_.SetNoEmbed(noembed);
            pdf_.SetDeflation(deflate);
            // The scan must run before pdf_.PS, since the PDF writer takes the scanned list.
            plot = vscan_.PS(plot);
            final = pdf_.PS(plot, mode);
            // Restore the state of the PostScript output buffer
            PSB.TrimToMarker();
            // Save to a file
            WriteTextfile(filename, final);
        }

        public void SaveSvg(string filename)
        {
            SaveSvg(filename, SvgMode.FixedSize, "");
        }

        public void SaveSvg(string filename, SvgMode mode)
        {
            SaveSvg(filename, mode, "");
        }

        public void SaveSvg(string filename, SvgMode mode, string headerText)
        {
            // Save the state of the PostScript output buffer and reset it
            PSB.SetMarker();
            System.Collections.ArrayList plot = this.View();
            svg stream = new svg();
            string final = stream.PS(plot, mode, headerText);
            // Restore the state of the PostScript output buffer
            PSB.TrimToMarker();
            // Save to a file
            WriteTextfile(filename, final);
        }

        public void SaveVml(string filename)
        {
            SaveVml(filename, false, 96);
        }

        public void SaveVml(string filename, bool showpaper)
        {
            SaveVml(filename, showpaper, 96);
        }

        public void SaveVml(string filename, bool showPaper, double dpi)
        {
            // Save the state of the PostScript output buffer and reset it
            PSB.SetMarker();
            char sep;
            string final, stream;
            System.Collections.ArrayList plot = this.View();
            // Instantiate local copies of the required classes
            vml vml_ = new vml();
            stream = vml_.PS(plot, showPaper, dpi);
            // Restore the state of the PostScript output buffer
            PSB.TrimToMarker();
            // Finish the file
            sep = '\n';
            // The VML stream is wrapped in a minimal HTML page. The header from vml.GenerateHeader
            // must come before the body that uses it.
            final = "<html>" + sep + "<head><title>SharpPlot graphic</title></head>" + sep;
            final = final + vml.GenerateHeader();
            final = final + "<body>" + sep;
            final = final + stream;
            final = final + "</body></html>";
            // Save to a file
            WriteTextfile(filename, final);
        }

        public void SaveXaml(string filename)
        {
            SaveXaml(filename, 4.0 / 3, "");
        }

        public void SaveXaml(string filename, double scale)
        {
            SaveXaml(filename, scale, "");
        }

        public void SaveXaml(string filename, double scale, string headerText)
        {
            // Save the state of the PostScript output buffer and reset it
            PSB.SetMarker();
            double[] size;
            int[] sizeI;
            char sep;
            string final, stream, siteTitle;
            System.Collections.ArrayList plot = this.View();
            // Instantiate local copies of the required classes
            xaml xaml_ = new xaml();
            vscan vscan_ = new vscan();
            stream = xaml_.PS(vscan_.PS(plot), scale, headerText);
            // Restore the state of the PostScript output buffer
            PSB.TrimToMarker();
            final = stream;
            // Produce web output for Windows/IIS hosting
            if (SharpArrays.OrReduce(SharpArrays.Find(".htm", lc(filename))))
            {
                // Only this branch reads plot[2] and plot[3]. It relies on the view holding the
                // page size and the chart title in those slots.
                size = (double[])(plot[2]);
                siteTitle = (string)(plot[3]);
                // Scale up the output
                sizeI = SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(scale, SharpArrays.Index(size, new int[] { 3, 4 }))));
                // An empty title or the placeholder "(untitled)" gets a generic page title
                // instead.
                if (SharpArrays.IsEmpty(siteTitle) || SharpArrays.Match("(untitled)", siteTitle))
                {
                    siteTitle = "SharpPlot graphic";
                }

                sep = '\n';
                final = "<html>" + sep + "<head>" + sep;
                final = final + " <title>" + siteTitle + "</title>" + sep;
                final = final + "  <script type=\"text/javascript\" src=\"Silverlight.js\"></script>" + sep;
                final = final + "  <script type=\"text/javascript\" src=\"Silverplot.js\"></script>" + sep;
                final = final + "</head>" + sep;
                final = final + "<body>" + sep;
                final = final + "<div id=\"SLH1\"></div>" + sep;
                // The XAML is inlined in a script block. Its id XM1 and the div SLH1 must match
                // the names passed to createObject below.
                final = final + "<script type=\"text/xaml\" id=\"XM1\"><?xml version=\"1.0\"?>" + sep;
                final = final + stream;
                final = final + "</script>" + sep;
                final = final + "<script type=\"text/javascript\">" + sep;
                // Width and height come from the rounded sizes, so the host area matches the
                // scaled drawing.
                final = final + " Silverlight.createObject(\"#XM1\",document.getElementById(\"SLH1\"),\"SL1\",{width:'" + sizeI[0] + "',height:'" + sizeI[1] + "',version:'1.0'},{},null);" + sep;
                final = final + "</script>" + sep;
                final = final + "</body></html>";
            }

            // Save to a file
            WriteTextfile(filename, final);
        }

        private void RunChart(psb myChart, double[] cliprect, bool crop)
        {
            // Display the chart, with clipping if needed
            if (crop)
            {
                this.PSB.cliprect(cliprect);
                this.PSB.Chain(myChart);
                this.PSB.clipoff();
                return;
            }

            this.PSB.Chain(myChart);
            return;
        }

        private void RunElements(psb[] ChtVal, psb myAxes, psb myXtic, psb myYtic, bool bOver, bool bFram, bool bCrop, bool bTodo)
        {
            bool xa, ya;
            psb myChart, myMargin;
            double[] crop;
            myChart = ChtVal[0];
            myMargin = ChtVal[1];
            // Style bit 4 on each axis decides whether that axis's ticks and datum lines are drawn
            // before or after the chart body.
            xa = has(this.ch_xstyle, 4);
            ya = has(this.ch_ystyle, 4);
            crop = this.FindCrop(bFram);

            // Add contents below axes
            if (bOver || xa && ya)
            {
                this.RunChart(myChart, crop, bCrop);
                this.PSB.Chain(myXtic);
                this.PSB.Chain(myYtic);
                this.CH_YDTM(bFram);
                this.CH_XDTM(bFram);
            }
            else if (ya)
            {
                this.CH_XDTM(bFram);
                this.PSB.Chain(myXtic);
                this.RunChart(myChart, crop, bCrop);
                this.CH_YDTM(bFram);
                this.PSB.Chain(myYtic);
            }
            else if (xa)
            {
                this.CH_YDTM(bFram);
                this.PSB.Chain(myYtic);
                this.RunChart(myChart, crop, bCrop);
                this.CH_XDTM(bFram);
                this.PSB.Chain(myXtic);
            }
            else
            {
                // Add contents above axes
                if (bTodo)
                {
                    this.PSB.Chain(myXtic);
                    this.PSB.Chain(myYtic);
                }

                this.CH_XDTM(bFram);
                this.CH_YDTM(bFram);
                this.RunChart(myChart, crop, bCrop || bFram);
            }

            // The axes are chained after the chart contents in every branch, so they are drawn
            // last, before the margin.
            if (bTodo)
            {
                this.PSB.Chain(myAxes);
            }

            // Display the margin if required
            if (myMargin.HasContent())
            {
                if (bCrop || bFram)
                {
                    this.PSB.cliprect(crop);
                    this.PSB.Chain(myMargin);
                    this.PSB.clipoff();
                }
                else
                {
                    this.PSB.Chain(myMargin);
                }
            }

            this.SignalRedraw();
        }

        public void SetAltitudeColors(Color value)
        {
            SetAltitudeColors(new Color[] { value });
        }

        public void SetAltitudeColors(Color[] colors)
        {
            // The array is cloned, so later changes to the caller's array do not alter the chart.
            this.ch_altitude = (Color[])(colors.Clone());
        }

        public void SetArrowStyle(double arrowSize, double arrowAngle)
        {
            SetArrowStyle(arrowSize, arrowAngle, new FillStyle(this.ch_arrowpattern));
        }

        public void SetArrowStyle(double arrowSize)
        {
            SetArrowStyle(arrowSize, this.ch_arrowangle, new FillStyle(this.ch_arrowpattern));
        }

        public void SetArrowStyle(double arrowSize, double arrowAngle, FillStyle fillStyle)
        {
            // Only the fill type of the style is kept. Other FillStyle settings are dropped.
            int pat = fillStyle.filltype;
            // Save values for later
            this.ch_arrowsize = arrowSize;
            this.ch_arrowangle = arrowAngle;
            this.ch_arrowpattern = pat;
        }

        public void SetAxisStyle(Color lineColor, LineStyle lineStyle)
        {
            SetAxisStyle(lineColor, lineStyle, this.ch_axesnib);
        }

        public void SetAxisStyle(Color lineColor)
        {
            SetAxisStyle(lineColor, new LineStyle(this.ch_axesline), this.ch_axesnib);
        }

        public void SetAxisStyle(LineStyle lineStyle)
        {
            SetAxisStyle(this.ch_axescolour, lineStyle, this.ch_axesnib);
        }

        public void SetAxisStyle(double lineWidth)
        {
            SetAxisStyle(this.ch_axescolour, new LineStyle(this.ch_axesline), lineWidth);
        }

        public void SetAxisStyle(Color lineColor, LineStyle lineStyle, double lineWidth)
        {
            // The line style is stored as a dash code, so the shorter overloads rebuild a
            // LineStyle from that code.
            int dashCode = DefineDash(lineStyle);
            this.ch_axescolour = lineColor;
            this.ch_axesline = dashCode;
            this.ch_axesnib = lineWidth;
        }

        public void SetBackground(Color fillColor, FillStyle fillStyle)
        {
            SetBackground(fillColor, fillStyle, this.ch_papernib);
        }

        public void SetBackground(Color fillColor)
        {
            SetBackground(fillColor, new FillStyle(this.ch_paperpattern), this.ch_papernib);
        }

        public void SetBackground(FillStyle fillStyle)
        {
            SetBackground(this.ch_papercolour, fillStyle, this.ch_papernib);
        }

        public void SetBackground(double edgeWidth)
        {
            SetBackground(this.ch_papercolour, new FillStyle(this.ch_paperpattern), edgeWidth);
        }

        public void SetBackground(Color fillColor, FillStyle fillStyle, double edgeWidth)
        {
            // The fill is kept as a tile code, and the overloads rebuild a FillStyle from it.
            int pat = DefineTile(fillStyle);
            // Save values for later
            this.ch_papercolour = fillColor;
            this.ch_paperpattern = pat;
            this.ch_papernib = edgeWidth;
        }

        // Sets the style of a bar chart using flags from within this class.
        // Called by: SetStyle().
        // Parameter:
        //   flags Combination of manifest constants starting with BARCHART
        // Result: None.  The flags are stored in a global.
        private void SetBarChartStyle(BarChartStyles flags)
        {
            ch_barstyle = (int)flags;
        }

        // Sets the edge nib for bars, a non-negative number.
        // Called by: SetProperties().
        // Parameter:
        //   value Edge nib for bars.
        // Result: None.  The value is stored in a global.
        private void SetBarEdgeNib(double value)
        {
            // A missing-value marker or NaN restores the default edge width of 0.4 rather than
            // storing the marker.
            if ((value == ch_missingvalue) || (Double.IsNaN(value)))
            {
                ch_baredgenib = 0.4;
                return;
            }
            ch_baredgenib = value;
        }

        // Sets a bar chart limit to horizontal or vertical bars, whichever is larger, or one or the other.
        // Called by: SetProperties().
        // Parameter:
        //   value Bar limit for outcomes.
        // Result: None.  The value is stored in a global.
        private void SetBarLimit(int value)
        {
            ch_barlimit = value;
        }

        //   Sets a single bar width.
        //   Called by: SetProperties().
        //   Parameter:
        //     value Bar width as a fraction of the available width.
        //   Result: None.  The value is stored in a global.
        public void SetBarWidths(double value)
        {
            SetBarWidths(new double[] { value });
        }

        //   Sets a vector of bar widths.
        //   Called by: SetProperties().
        //   Parameter:
        //     value Bar widths as fractions of the available width.
        //   Result: None.  The value is stored in a global.
        public void SetBarWidths(int[] value)
        {
            // Integer widths are promoted to doubles and then stored through the double overload,
            // which clones them.
            SetBarWidths((double[])(SharpArrays.Promote(value)));
        }

        //   Resets bar widths to 'undefined'.
        public void SetBarWidths()
        {
            // An empty array marks the widths as unset. No array is kept.
            ch_barwidth = new double[0];
        }

        //   Sets a vector of bar widths.
        //   Called by: SetProperties().
        //   Parameter:
        //     value Bar widths as fractions of the available width.
        //   Result: None.  The value is stored in a global.
        public void SetBarWidths(double[] value)
        {
            ch_barwidth = (double[])(value.Clone());
        }

        // Sets a baseline position, for bar-charts etc.
        // Called by: SetProperties().
        // Parameter:
        //   position Axis value where baseline is to be placed.
        // Result: None.  The value is stored in a global.
        private void SetBaseline(double position)
        {
            // A missing or NaN position clears the baseline to an empty array. Any other value
            // becomes a one-element array.
            if ((position == ch_missingvalue) || (Double.IsNaN(position)))
            {
                ch_baseline = new double[0];
                return;
            }
            ch_baseline = SharpArrays.Ravel(position);
        }

        public void SetBaselineStyle(Color lineColor, LineStyle lineStyle)
        {
            SetBaselineStyle(lineColor, lineStyle, this.ch_blnib);
        }

        public void SetBaselineStyle(Color lineColor)
        {
            SetBaselineStyle(lineColor, new LineStyle(this.ch_blline), this.ch_blnib);
        }

        public void SetBaselineStyle(LineStyle lineStyle)
        {
            SetBaselineStyle(this.ch_blcolour, lineStyle, this.ch_blnib);
        }

        public void SetBaselineStyle(double lineWidth)
        {
            SetBaselineStyle(this.ch_blcolour, new LineStyle(this.ch_blline), lineWidth);
        }

        public void SetBaselineStyle(Color lineColor, LineStyle lineStyle, double lineWidth)
        {
            int dashCode = DefineDash(lineStyle);
            this.ch_blcolour = lineColor;
            this.ch_blline = dashCode;
            this.ch_blnib = lineWidth;
        }

        // Sets the style of a box-plot using flags from within this class.
        // Called by: SetStyle().
        // Parameter:
        //   flags Combination of manifest constants starting with BOXPLOT.
        // Result: None.  The flags are stored in a global.
        private void SetBoxPlotStyle(BoxPlotStyles flags)
        {
            ch_boxplotstyle = (int)flags;
        }

        // Sets the style of a bubble chart using flags from within this class.
        // Called by: SetStyle().
        // Parameter:
        //   flags Combination of BubbleChartStyles flags.
        // Result: None.  The flags are stored in a global.
        private void SetBubbleChartStyle(BubbleChartStyles flags)
        {
            ch_bubblestyle = (int)flags;
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(string fontName)
        {
            SetCaptionFont(fontName, this.ch_captionfontsize, this.PSB.FontStyleFromId(this.ch_captionfontid), this.ch_captionfontcolour);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(double fontSize)
        {
            SetCaptionFont(this.PSB.FontNameFromId(this.ch_captionfontid), fontSize, this.PSB.FontStyleFromId(this.ch_captionfontid), this.ch_captionfontcolour);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(Color fontColor)
        {
            SetCaptionFont(this.PSB.FontNameFromId(this.ch_captionfontid), this.ch_captionfontsize, this.PSB.FontStyleFromId(this.ch_captionfontid), fontColor);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(System.Drawing.FontStyle fontStyle)
        {
            SetCaptionFont(this.PSB.FontNameFromId(this.ch_captionfontid), this.ch_captionfontsize, fontStyle, this.ch_captionfontcolour);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(string fontName, double fontSize)
        {
            SetCaptionFont(fontName, fontSize, this.PSB.FontStyleFromId(this.ch_captionfontid), this.ch_captionfontcolour);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(string fontName, System.Drawing.FontStyle fontStyle)
        {
            SetCaptionFont(fontName, this.ch_captionfontsize, fontStyle, this.ch_captionfontcolour);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(string fontName, Color fontColor)
        {
            SetCaptionFont(fontName, this.ch_captionfontsize, this.PSB.FontStyleFromId(this.ch_captionfontid), fontColor);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(System.Drawing.FontStyle fontStyle, Color fontColor)
        {
            SetCaptionFont(this.PSB.FontNameFromId(this.ch_captionfontid), this.ch_captionfontsize, fontStyle, fontColor);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(double fontSize, Color fontColor)
        {
            SetCaptionFont(this.PSB.FontNameFromId(this.ch_captionfontid), fontSize, this.PSB.FontStyleFromId(this.ch_captionfontid), fontColor);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(string fontName, double fontSize, Color fontColor)
        {
            SetCaptionFont(fontName, fontSize, this.PSB.FontStyleFromId(this.ch_captionfontid), fontColor);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(string fontName, System.Drawing.FontStyle fontStyle, Color fontColor)
        {
            SetCaptionFont(fontName, this.ch_captionfontsize, fontStyle, fontColor);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(string fontName, double fontSize, System.Drawing.FontStyle fontStyle)
        {
            SetCaptionFont(fontName, fontSize, fontStyle, this.ch_captionfontcolour);
        }

        //   Sets the various attributes of the caption fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetCaptionFont(string fontName, double fontSize, System.Drawing.FontStyle fontStyle, Color fontColor)
        {
            int styleId = (int)fontStyle;
            // FontStyle packs bold (1) and italic (2) into the low two bits, and underline (4) and
            // strikeout (8) above them. Bold|Underline = 5 splits into decoration 4 and style 1.
            // Only the low part goes to ResolveFont; the decoration is kept separately.
            int styleDecoration = 4 * SharpArrays.Floor(SharpArrays.Divide(styleId, 4));
            // After this, styleId is always 0 to 3 (regular, bold, italic, bold-italic) for
            // non-negative style values.
            styleId = styleId % 4;
            this.ch_captionfontid = this.PSB.ResolveFont(fontName, styleId);
            this.ch_captionfontsize = fontSize;
            this.ch_captionfontdecor = styleDecoration;
            this.ch_captionfontcolour = fontColor;
            // Apply the same font to all axes
            this.SetXCaptionFont(fontName, fontSize, fontStyle, fontColor);
            this.SetYCaptionFont(fontName, fontSize, fontStyle, fontColor);
            this.SetZCaptionFont(fontName, fontSize, fontStyle, fontColor);
        }

        // Sets the caption line-spacing to the specified value.
        // Called by: SetProperties().
        // Parameter:
        //   value Line-spacing as a multiple of the font height.
        // Result: none, but the value is stored in a global.
        private void SetCaptionLineSpacing(double value)
        {
            // Missing or NaN restores the default spacing of 1.1 times the font height.
            if ((value == ch_missingvalue) || (Double.IsNaN(value)))
            {
                ch_captionlinespacing = 1.1;
                return;
            }
            ch_captionlinespacing = value;
        }

        // Sets the style of captions using flags from within this class.
        // Called by: SetStyle().
        // Parameter:
        //   flags Combination of CaptionStyles flags.
        // Result: None.  The flags are stored in a global.
        private void SetCaptionStyle(CaptionStyles flags)
        {
            ch_captionstyle = (int)flags;
        }

        //   Sets both cell dimensions to a specified value.
        //   Called by: SetProperties().
        //   Parameter:
        //     value The cellsize.
        //   Result: None, but the value is stored in a global.
        public void SetCellSize(double value)
        {
            SetCellSize(value, value);
        }

        //   Sets the height and width of a micro-grid cell to specified values.
        //   Called by: SetProperties().
        //   Parameters:
        //    width Width of the cell in plot units.
        //    height Height  of the cell in plot units.
        //   Result: None, but the values are stored in a global.
        public void SetCellSize(double width, double height)
        {
            // The width and height are stored as a two-element array in that order.
            ch_cellsize = SharpArrays.Join(width, height);
        }

        public void SetChartBackground(Color fillColor, FillStyle fillStyle)
        {
            SetChartBackground(fillColor, fillStyle, this.ch_plotbkgdnib);
        }

        public void SetChartBackground(Color fillColor)
        {
            SetChartBackground(fillColor, new FillStyle(this.ch_plotbkgdpattern), this.ch_plotbkgdnib);
        }

        public void SetChartBackground(FillStyle fillStyle)
        {
            SetChartBackground(this.ch_plotbkgdcolour, fillStyle, this.ch_plotbkgdnib);
        }

        public void SetChartBackground(double edgeWidth)
        {
            SetChartBackground(this.ch_plotbkgdcolour, new FillStyle(this.ch_plotbkgdpattern), edgeWidth);
        }

        public void SetChartBackground(Color fillColor, FillStyle fillStyle, double edgeWidth)
        {
            int pat = DefineTile(fillStyle);
            // Save values for later
            this.ch_plotbkgdcolour = fillColor;
            this.ch_plotbkgdpattern = pat;
            this.ch_plotbkgdnib = edgeWidth;
        }

        // Sets the delegate to be called when the plot changes.
        // Called by: SetProperties().
        // Parameter:
        //   value The delegate to call.
        // Result: None.  The value is stored in a global.
        private void SetChartChanged(ChartChangedDelegate value)
        {
            ch_ccd = value;
        }

        // Sets a new chart name, replacing the default name of 'chart'.
        // Parameter:
        //   newName The new name to use.
        public void SetChartName(string newName)
        {
            // An empty name falls back to "chart", so the name is never left empty.
            if (SharpArrays.IsEmpty(newName))
            {
                this.ch_Name = "chart";
                return;
            }
            this.ch_Name = newName;
        }

        // Sets a histogram class interval to a non-negative number.
        // Called by: SetProperties().
        // Parameter:
        //   value Class interval for histogram categories.
        // Result: None.  The value is stored in a global.
        private void SetClassInterval(double value)
        {
            // Missing or NaN restores the default interval of 1.
            if ((value == ch_missingvalue) || (Double.IsNaN(value)))
            {
                ch_classinterval = 1;
                return;
            }
            ch_classinterval = value;
        }

        // Sets the style of a cloud chart using flags from within this class.
        // Called by: SetStyle().
        // Parameter:
        //   flags Combination of CloudChartStyles flags.
        // Result: None.  The flags are stored in a global.
        private void SetCloudChartStyle(CloudChartStyles flags)
        {
            ch_cloudstyle = (int)flags;
        }

        //   Sets the colour cycle to a single colour.
        //   Parameter:
        //    value The new colour.
        //   Result: None, but the value is stored in a global.
        public void SetColors(Color value)
        {
            SetColors(new Color[] { value });
        }

        //   Sets the colour cycle to the specified colours.
        //   Parameter:
        //    colors The new colours.
        //   Result: None, but the values are stored in globals.
        public void SetColors(Color[] colors)
        {
            // The cycle and the working colour list both get independent copies, so using up
            // colours from one does not change the other.
            this.ch_colourcycle = (Color[])(colors.Clone());
            this.ch_Colours = (Color[])(this.ch_colourcycle.Clone());
        }

        // Sets the style of a XY-contour plot using flags from within this class.
        // Called by: SetStyle().
        // Parameter:
        //   flags Combination of manifest constants starting with CONTOURPLOT.
        // Result: None.  The flags are stored in a global.
        private void SetContourPlotStyle(ContourPlotStyles flags)
        {
            ch_contourstyle = (int)flags;
        }

        public void SetContourStyle(Color lineColor, LineStyle lineStyle)
        {
            SetContourStyle(lineColor, lineStyle, this.ch_contournib);
        }

        public void SetContourStyle(Color lineColor)
        {
            SetContourStyle(lineColor, new LineStyle(this.ch_contourline), this.ch_contournib);
        }

        public void SetContourStyle(LineStyle lineStyle)
        {
            SetContourStyle(this.ch_contourcolour, lineStyle, this.ch_contournib);
        }

        public void SetContourStyle(double lineWidth)
        {
            SetContourStyle(this.ch_contourcolour, new LineStyle(this.ch_contourline), lineWidth);
        }

        public void SetContourStyle(Color lineColor, LineStyle lineStyle, double lineWidth)
        {
            int dashCode = DefineDash(lineStyle);
            this.ch_contourcolour = lineColor;
            this.ch_contourline = dashCode;
            this.ch_contournib = lineWidth;
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(string fontName)
        {
            SetContourTagFont(fontName, this.ch_contourfontsize, this.PSB.FontStyleFromId(this.ch_contourfontid), this.ch_contourfontcolour);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(double fontSize)
        {
            SetContourTagFont(this.PSB.FontNameFromId(this.ch_contourfontid), fontSize, this.PSB.FontStyleFromId(this.ch_contourfontid), this.ch_contourfontcolour);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(Color fontColor)
        {
            SetContourTagFont(this.PSB.FontNameFromId(this.ch_contourfontid), this.ch_contourfontsize, this.PSB.FontStyleFromId(this.ch_contourfontid), fontColor);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(System.Drawing.FontStyle fontStyle)
        {
            SetContourTagFont(this.PSB.FontNameFromId(this.ch_contourfontid), this.ch_contourfontsize, fontStyle, this.ch_contourfontcolour);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(string fontName, double fontSize)
        {
            SetContourTagFont(fontName, fontSize, this.PSB.FontStyleFromId(this.ch_contourfontid), this.ch_contourfontcolour);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(string fontName, System.Drawing.FontStyle fontStyle)
        {
            SetContourTagFont(fontName, this.ch_contourfontsize, fontStyle, this.ch_contourfontcolour);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(string fontName, Color fontColor)
        {
            SetContourTagFont(fontName, this.ch_contourfontsize, this.PSB.FontStyleFromId(this.ch_contourfontid), fontColor);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(System.Drawing.FontStyle fontStyle, Color fontColor)
        {
            SetContourTagFont(this.PSB.FontNameFromId(this.ch_contourfontid), this.ch_contourfontsize, fontStyle, fontColor);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(double fontSize, Color fontColor)
        {
            SetContourTagFont(this.PSB.FontNameFromId(this.ch_contourfontid), fontSize, this.PSB.FontStyleFromId(this.ch_contourfontid), fontColor);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(string fontName, double fontSize, Color fontColor)
        {
            SetContourTagFont(fontName, fontSize, this.PSB.FontStyleFromId(this.ch_contourfontid), fontColor);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(string fontName, System.Drawing.FontStyle fontStyle, Color fontColor)
        {
            SetContourTagFont(fontName, this.ch_contourfontsize, fontStyle, fontColor);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(string fontName, double fontSize, System.Drawing.FontStyle fontStyle)
        {
            SetContourTagFont(fontName, fontSize, fontStyle, this.ch_contourfontcolour);
        }

        //   Sets the various attributes of the contour tag fonts.
        //   Parameters: (all optional)
        //     fontName Name of font to use.
        //     fontStyle Combination of bold/italic/underline etc. required.
        //     fontSize Size of font to use, in points.
        //     fontColor Colour of font to use.
        //   Result: None, but the values are stored in globals.
        public void SetContourTagFont(string fontName, double fontSize, System.Drawing.FontStyle fontStyle, Color fontColor)
        {
            int styleId = (int)fontStyle;
            // This is the same split as the caption font. Bits 4 and up become the decoration, and
            // the low two bits select the font face. Italic|Strikeout = 10 gives decoration 8 and
            // style 2.
            int styleDecoration = 4 * SharpArrays.Floor(SharpArrays.Divide(styleId, 4));
            // Only 0 to 3 reaches ResolveFont, so underline and strikeout never change which font
            // id is chosen.
            styleId = styleId % 4;
            this.ch_contourfontid = this.PSB.ResolveFont(fontName, styleId);
            this.ch_contourfontsize = fontSize;
            this.ch_contourfontdecor = styleDecoration;
            this.ch_contourfontcolour = fontColor;
        }

        // Sets the style of data using flags from within this class.
        // Called by: SetStyle().
        // Parameter:
        //   flags Combination of manifest constants starting with DATA.
        // Result: None.  The flags are stored in a global.
        private void SetDataStyle(DataStyles flags)
        {
            ch_datastyle = (int)flags;
        }

        // Sets a window of missing data around a null or undefined data item.
        // Called by: SetProperties().
        // Parameters:
        //   value  Window size.
        // Result: None.  The value is stored in a global.
        public void SetDataWindow(int value)
        {
            SetDataWindow(new int[] { value });
        }

        public void SetDataWindow()
        {
            // An empty array marks the window as unset.
            ch_window = new int[0];
        }

        // Sets a window of missing data around a null or undefined data item.
        // Called by: SetProperties().
        // Parameters:
        //   value  Window size.
        // Result: None.  The value is stored in a global.
        public void SetDataWindow(int[] value)
        {
            // The array is cloned, so the caller can reuse its array without changing the chart.
            ch_window = (int[])(value.Clone());
        }

        public void SetDatumLineStyle(Color lineColor, LineStyle lineStyle)
        {
            SetDatumLineStyle(lineColor, lineStyle, this.ch_datumnib);
        }

        public void SetDatumLineStyle(Color lineColor)
        {
            SetDatumLineStyle(lineColor, new LineStyle(this.ch_datumline), this.ch_datumnib);
        }

        public void SetDatumLineStyle(LineStyle lineStyle)
        {
            SetDatumLineStyle(this.ch_datumcolour, lineStyle, this.ch_datumnib);
        }

        public void SetDatumLineStyle(double lineWidth)
        {
            SetDatumLineStyle(this.ch_datumcolour, new LineStyle(this.ch_datumline), lineWidth);
        }
    }
}
