/*
 * Checks SharpPlot's PDF output. Saved files are read back as text for PDF keywords, page streams
 * are read with ReadPdfStream, embedded source with ReadComment, and rendered PDF strings are
 * searched for content operators such as Tj, re, RG and rg. The font test registers a font file in
 * the registry before drawing and deletes that entry in a finally block, which runs even when an
 * assertion fails.
 */
using System;
using System.Drawing;
using System.IO;
using Garvirel;
using Microsoft.Win32;
using Xunit;

public class PdfTests
{
    /// <summary>
    /// Files go into the system temp folder under fixed names, so each run overwrites the last.
    /// </summary>
    static string Temp(string name) { return Path.Combine(Path.GetTempPath(), name); }

    [Fact]
    public void PdfOfABarChartHasItsPagesAndDeflatedStreams()
    {
        SharpPlot chart = new SharpPlot();
        chart.Heading = "Sales";
        chart.DrawBarChart(new double[] { 3, 5, 2 });
        chart.NewPage();
        chart.DrawFrame();
        string file = Temp("garvirel-bars.pdf");
        chart.SavePdf(file, true);
        // Reading the binary file as text is enough here, because the keywords checked are plain
        // ASCII.
        string pdf = File.ReadAllText(file);
        Assert.StartsWith("%PDF-", pdf);
        // /Count in the page tree is the number of pages: the bar chart page and the framed page
        // added by NewPage.
        Assert.Contains("/Count 2", pdf);
        Assert.Contains("/FlateDecode", pdf);
        // The first page's stream, inflated, fills three bars and writes the heading.
        string page = SharpPlot.ReadPdfStream(file, 1, true);
        Assert.Contains("(Sales) Tj", page);
        // Splitting on " re" yields one more piece than there are rectangle operators, so at least
        // three rectangles are required, one for each bar.
        Assert.True(3 <= page.Split(new[] { " re" }, StringSplitOptions.None).Length - 1);
        // Saved without deflation, the stream keyword follows its length closely.
        chart.SavePdf(file, false);
        Assert.Contains("(Sales) Tj", SharpPlot.ReadPdfStream(file, 1));
    }

    [Fact]
    public void IncludedSourceIsReadBack()
    {
        SharpPlot chart = new SharpPlot();
        // Each source is a name, "::" and its content, and ReadComment looks it up by that name.
        chart.IncludeSource("Data::1,2,3");
        chart.IncludeSource("Packed::" + pdf.SafeDeflate("3 1 4 1 5"), true);
        chart.DrawFrame();
        string file = Temp("garvirel-source.pdf");
        chart.SavePdf(file);
        Assert.Equal("1,2,3", SharpPlot.ReadComment(file, "Data"));
        // With the flag set, the deflated content must come back as the original text.
        Assert.Equal("3 1 4 1 5", SharpPlot.ReadComment(file, "Packed", true));
        Assert.Throws<ArgumentException>(() => SharpPlot.ReadComment(file, "Absent"));
    }

    [Fact]
    public void RegisteredTrueTypeFontIsEmbeddedAsASubset()
    {
        const string key = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts";
        const string name = "DejaVu Sans (TrueType)";
        string font = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
        Assert.True(File.Exists(font), "fonts-dejavu-core is installed");
        // CreateSubKey opens the key or creates it, and the value maps the font's registered name
        // to the file path.
        using (RegistryKey fonts = Registry.LocalMachine.CreateSubKey(key))
            fonts.SetValue(name, font);
        try
        {
            SharpPlot chart = new SharpPlot();
            chart.SetHeadingFont("DejaVu Sans", 20, FontStyle.Regular, Color.Black);
            chart.Heading = "Embedded";
            chart.DrawFrame();
            string pdf = chart.RenderPdf(false);
            // /FontFile2 is the PDF key for an embedded TrueType font program.
            Assert.Contains("/BaseFont /DejaVuSans", pdf);
            Assert.Contains("/FontFile2", pdf);
            Assert.Contains("Embedded font subset with {", pdf);
        }
        finally
        {
            // With false, DeleteValue does not throw when the value is already gone.
            using (RegistryKey fonts = Registry.LocalMachine.OpenSubKey(key, true))
                fonts.DeleteValue(name, false);
        }
    }

    [Fact]
    public void DashDotDotAxesAreStrokedAndInvisibleOnesAreNot()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetAxisStyle(Color.Red, LineStyle.DashDotDot, 1);
        chart.DrawBarChart(new double[] { 3, 5, 2 });
        // RG sets the PDF stroke colour, so finding this red shows the dash-dot-dot axis is
        // stroked.
        Assert.Contains("0.996 0 0 RG", chart.RenderPdf(false));
        chart = new SharpPlot();
        chart.SetAxisStyle(Color.Red, LineStyle.Invisible, 1);
        chart.DrawBarChart(new double[] { 3, 5, 2 });
        // An invisible axis sets no red stroke colour at all.
        Assert.DoesNotContain("0.996 0 0 RG", chart.RenderPdf(false));
    }

    [Fact]
    public void ShadowedKeyBoxKeepsItsFillPattern()
    {
        SharpPlot chart = new SharpPlot();
        chart.KeyStyle = KeyStyles.Boxed | KeyStyles.Shadowed;
        chart.SetKeyBackground(Color.Red, FillStyle.Halftone);
        chart.SetKeyText(new[] { "North", "South" });
        chart.DrawBarChart(new double[][] { new double[] { 3, 5, 2 }, new double[] { 1, 2, 3 } });
        chart.DrawKey();
        string pdf = chart.RenderPdf(false);
        // Halftone red is a tint, not solid red.
        Assert.Contains("0.996 0.664 0.664 rg", pdf);
        // Lower-case rg sets the fill colour, and no solid red fill may appear, so the shadowed
        // key box keeps its halftone fill.
        Assert.DoesNotContain("0.996 0 0 rg", pdf);
    }
}
