/*
 * Builds one annotated chart and renders it to each output format the chart offers: VML, SVG in
 * every mode, chart log, EPS, multi-page PostScript, XAML, bitmaps and PDF. Each test checks that
 * format's structure, its page size and the texts it carries. Most tests call NotedChart afresh,
 * so each starts from the same drawing. The save tests write to the temp folder and read the file
 * back, and some compare that file with the matching render string.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using Garvirel;
using Xunit;

public class ChartTests
{
    /// <summary>
    /// Sets up a 600 by 400 point page with a heading, subheading, footnote, frame and a note at
    /// 10, 50. The four strings are the ones the tests then look for in each output.
    /// </summary>
    static SharpPlot NotedChart()
    {
        SharpPlot chart = new SharpPlot(600, 400);
        chart.Heading = "Quarterly sales";
        chart.Subheading = "by region";
        chart.Footnote = "Source: ledger";
        chart.DrawFrame();
        chart.DrawNote("Peak in March", 10, 50);
        return chart;
    }

    [Fact]
    public void VmlHoldsHeadingsAndNote()
    {
        SharpPlot chart = NotedChart();
        string vml = chart.RenderVml();
        Assert.Contains("<v:group", vml);
        // Each text must appear as a string attribute of a VML element, not merely somewhere in
        // the markup.
        foreach (string text in new[] { "Quarterly sales", "by region", "Source: ledger", "Peak in March" })
            Assert.Contains("string=\"" + text + "\"", vml);
        // Rendering leaves the drawing as it was, so a second render is the same.
        Assert.Equal(vml, chart.RenderVml());
        // Saved at 96 dpi, the text becomes HTML paragraphs on the page.
        string file = Path.Combine(Path.GetTempPath(), "garvirel-test.htm");
        chart.SaveVml(file);
        Assert.Contains(">Peak in March</p>", File.ReadAllText(file));
    }

    [Fact]
    public void SvgIsWellFormedInEveryMode()
    {
        SharpPlot chart = NotedChart();
        chart.SetKeyText(new[] { "North", "South" });
        // Adds two key entries, a solid red fill and a dashed blue line with a bullet marker,
        // named by the texts set on the line above; the loop then expects North and South in every
        // SVG mode.
        chart.DrawKey(-32768, -32768, new[] { new KeyDefinition(2, Color.Red, FillStyle.Solid), new KeyDefinition(1, Color.Blue, LineStyle.Dash, 1.5, Marker.Bullet) });
        // Enum.GetValues walks every SvgMode, so a mode added to the enum is covered without
        // changing the test.
        foreach (SvgMode mode in Enum.GetValues(typeof(SvgMode)))
        {
            string file = Path.Combine(Path.GetTempPath(), "garvirel-test-" + mode + ".svg");
            // The text holds a double hyphen, which XML forbids inside comments; loading the file
            // below checks that it is still written in a form the parser accepts.
            chart.SaveSvg(file, mode, "made -- by the test");
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal("svg", doc.DocumentElement.LocalName);
            foreach (string text in new[] { "Quarterly sales", "by region", "Source: ledger", "Peak in March", "North", "South" })
                Assert.Contains(text, doc.DocumentElement.InnerText);
            // Fixed sizes are in points; the scalable modes fill their container.
            Assert.Equal(mode == SvgMode.FixedSize ? "600pt" : mode == SvgMode.Shadowed ? "610pt" : "100%", doc.DocumentElement.GetAttribute("width"));
            // The saved file must match RenderSvg character for character, so saving and rendering
            // give the same SVG.
            Assert.Equal(File.ReadAllText(file), chart.RenderSvg(mode, "made -- by the test"));
        }
    }

    [Fact]
    public void ChartLogListsTheDrawing()
    {
        string log = NotedChart().RenderChartLog(false);
        Assert.Contains("Boundingbox = 0 0 600 400", log);
        Assert.Contains("text = \"Quarterly sales\"", log);
        Assert.Contains("text = \"Peak in March\"", log);
        Assert.Contains(" showpage", log);
        string file = Path.Combine(Path.GetTempPath(), "garvirel-test.log");
        // A chart built with no size gets 432 by 324 points, six by four and a half inches at 72
        // points an inch.
        new SharpPlot().SaveChartLog(file);
        Assert.Contains("Boundingbox = 0 0 432 324", File.ReadAllText(file));
    }

    [Fact]
    public void ResetDropsTheDrawingAndResetPropertiesTheSettings()
    {
        SharpPlot chart = NotedChart();
        // ResetProperties clears settings such as the heading to an empty string but keeps the
        // drawn note; Reset then drops the drawing while the 600 by 400 page size survives.
        chart.ResetProperties();
        Assert.Equal("", chart.Heading);
        Assert.Contains("Peak in March", chart.RenderChartLog(false));
        chart.Reset();
        Assert.DoesNotContain("Peak in March", chart.RenderChartLog(false));
        Assert.Contains("Boundingbox = 0 0 600 400", chart.RenderChartLog(false));
    }

    [Fact]
    public void EpsHoldsOnePageWithItsBoundingBox()
    {
        string eps = NotedChart().RenderEps();
        // The EPS header, bounding box, single page count, shown strings and the closing %%EOF
        // line are checked in turn.
        Assert.StartsWith("%!PS-Adobe-3.0 EPSF-3.0", eps);
        Assert.Contains("%%BoundingBox: 0 0 600 400", eps);
        Assert.Contains("%%Pages: 1", eps);
        Assert.Contains("(Quarterly sales) show", eps);
        Assert.Contains("(Peak in March) show", eps);
        Assert.EndsWith("%%EOF\n", eps);
        // Monochrome output sets greys, never RGB colours.
        Assert.DoesNotContain(" K\n", NotedChart().RenderEps(true));
        string file = Path.Combine(Path.GetTempPath(), "garvirel-test.eps");
        NotedChart().SaveEps(file);
        Assert.Contains("%%Creator: SharpPlot version", File.ReadAllText(file));
    }

    [Fact]
    public void PostScriptHasAPagePerNewPage()
    {
        SharpPlot chart = NotedChart();
        // Text set after NewPage belongs to the second page, so in the output the first heading
        // must come before the second.
        chart.NewPage();
        chart.Heading = "Second page";
        chart.DrawFrame();
        string ps = chart.RenderPS();
        Assert.StartsWith("%!PS-Adobe-3.0\n", ps);
        Assert.Contains("%%Pages: 2", ps);
        Assert.Contains("%%Page: 2 2", ps);
        Assert.True(ps.IndexOf("(Quarterly sales) show") < ps.IndexOf("(Second page) show"));
        // Asking for the media box sets each page's size.
        Assert.Contains("<</PageSize[600 400]>>setpagedevice", chart.RenderPS(false, true));
    }

    [Fact]
    public void XamlIsACanvasHoldingTheText()
    {
        string xaml = NotedChart().RenderXaml();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xaml);
        // The root element must be a Canvas, and the text elements carry each string in a Text
        // attribute.
        Assert.Equal("Canvas", doc.DocumentElement.Name);
        // The default scale of 4/3 turns the 600 by 400 point page into 800 by 533.33 units.
        Assert.Equal("800", doc.DocumentElement.GetAttribute("Width"));
        foreach (string text in new[] { "Quarterly sales", "by region", "Source: ledger", "Peak in March" })
            Assert.Contains("Text=\"" + text + "\"", xaml);
        string file = Path.Combine(Path.GetTempPath(), "garvirel-test-xaml.htm");
        NotedChart().SaveXaml(file);
        // The saved page wraps the XAML in an HTML script block with the id XM1.
        Assert.Contains("<script type=\"text/xaml\" id=\"XM1\">", File.ReadAllText(file));
    }

    [Fact]
    public void ScannedOutputsDrawTheFrameAndKeepTextSevenBit()
    {
        SharpPlot chart = new SharpPlot(400, 300);
        chart.Heading = "Café";
        chart.SetBackground(Color.AliceBlue, FillStyle.Solid);
        // A boxed, filled frame with its own light yellow background lets an empty bar slot show a
        // colour distinct from the AliceBlue paper.
        chart.FrameStyle = FrameStyles.Boxed | FrameStyles.Filled;
        chart.SetFrameBackground(Color.LightYellow, FillStyle.Solid);
        chart.SetColors(Color.Red);
        // Two bars; the second is zero tall, so its slot keeps the frame colour.
        chart.DrawBarChart(new double[] { 10, 0 });
        string file = Path.Combine(Path.GetTempPath(), "garvirel-test.png");
        chart.SaveImage(file, ImageFormat.Png);
        using (Bitmap png = new Bitmap(file))
        {
            // 400 by 300 points at 96 dpi: the first bar fills the left half of the plot up to
            // its top, the empty second slot shows the frame, the corner is paper.
            Assert.Equal(new Size(533, 400), png.Size);
            Assert.Equal(Color.Red.ToArgb(), png.GetPixel(160, 250).ToArgb());
            Assert.Equal(Color.LightYellow.ToArgb(), png.GetPixel(400, 250).ToArgb());
            Assert.Equal(Color.AliceBlue.ToArgb(), png.GetPixel(1, 1).ToArgb());
        }
        // Each bitmap format is saved over the same file, and the format GUID read back from the
        // image must match the requested one.
        foreach (ImageFormat format in new[] { ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Tiff })
        {
            chart.SaveImage(file, format);
            using (Image image = Image.FromFile(file))
                Assert.Equal(format.Guid, image.RawFormat.Guid);
        }
        // With true, the chart log writes the é of the heading as the numeric reference &#233;,
        // its Unicode code point, keeping the log to seven-bit text.
        Assert.Contains("text = \"Caf&#233;\"", chart.RenderChartLog(true));
        Assert.StartsWith("%PDF", chart.RenderPdf());
    }
}
