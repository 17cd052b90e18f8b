using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Garvirel;
using Xunit;

public class ChartTests
{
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
    public void ChartLogListsTheDrawing()
    {
        string log = NotedChart().RenderChartLog(false);
        Assert.Contains("Boundingbox = 0 0 600 400", log);
        Assert.Contains("text = \"Quarterly sales\"", log);
        Assert.Contains("text = \"Peak in March\"", log);
        Assert.Contains(" showpage", log);
        string file = Path.Combine(Path.GetTempPath(), "garvirel-test.log");
        new SharpPlot().SaveChartLog(file);
        Assert.Contains("Boundingbox = 0 0 432 324", File.ReadAllText(file));
    }

    [Fact]
    public void ResetDropsTheDrawingAndResetPropertiesTheSettings()
    {
        SharpPlot chart = NotedChart();
        chart.ResetProperties();
        Assert.Equal("", chart.Heading);
        Assert.Contains("Peak in March", chart.RenderChartLog(false));
        chart.Reset();
        Assert.DoesNotContain("Peak in March", chart.RenderChartLog(false));
        Assert.Contains("Boundingbox = 0 0 600 400", chart.RenderChartLog(false));
    }

    [Fact]
    public void ScannedOutputsDrawTheFrameAndKeepTextSevenBit()
    {
        SharpPlot chart = new SharpPlot(400, 300);
        chart.Heading = "Café";
        chart.SetBackground(Color.AliceBlue, FillStyle.Solid);
        chart.FrameStyle = FrameStyles.Boxed | FrameStyles.Filled;
        chart.SetFrameBackground(Color.LightYellow, FillStyle.Solid);
        chart.DrawFrame();
        string file = Path.Combine(Path.GetTempPath(), "garvirel-test.png");
        chart.SaveImage(file, ImageFormat.Png);
        using (Bitmap png = new Bitmap(file))
        {
            // 400 by 300 points at 96 dpi; the middle is inside the frame, the corner is paper.
            Assert.Equal(new Size(533, 400), png.Size);
            Assert.Equal(Color.LightYellow.ToArgb(), png.GetPixel(266, 250).ToArgb());
            Assert.Equal(Color.AliceBlue.ToArgb(), png.GetPixel(1, 1).ToArgb());
        }
        Assert.Contains("text = \"Caf&#233;\"", chart.RenderChartLog(true));
        Assert.StartsWith("%PDF", chart.RenderPdf());
    }
}
