using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Garvirel;
using Xunit;

public class SurfaceTests
{
    /// <summary>The lines of the log from the first comment line holding note on.</summary>
    static string[] After(string log, string note)
    {
        string[] lines = log.Split('\n');
        int at = Array.FindIndex(lines, line => line.StartsWith("//") && line.Contains(note));
        Assert.True(at >= 0, "no \"" + note + "\" in the chart log");
        return lines.Skip(at + 1).ToArray();
    }

    /// <summary>The lines of the log from the first comment holding note up to the next comment.</summary>
    static string[] Section(string log, string note) => After(log, note).TakeWhile(line => !line.StartsWith("//")).ToArray();

    /// <summary>The values of each instruction op among the lines, one array per instruction.</summary>
    static double[][] Values(string[] lines, string op)
    {
        return lines.Where(line => Regex.IsMatch(line, "^ " + op + " +Shape"))
            .Select(line => line.Substring(line.IndexOf('=', line.IndexOf("Value")) + 1).Trim().Split(' ')
                .Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray())
            .ToArray();
    }

    /// <summary>The number of rows of each instruction op in the log, for example the markers of each pM.</summary>
    static int[] Rows(string log, string op)
    {
        return Regex.Matches(log, "^ " + op + " +Shape = (\\d+)", RegexOptions.Multiline).Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
    }

    /// <summary>The texts of the ptxt instructions among the lines.</summary>
    static string[] Texts(string[] lines)
    {
        return lines.Where(line => line.StartsWith(" ptxt"))
            .SelectMany(line => Regex.Matches(line.Substring(line.IndexOf("text = ") + 7), "\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value))
            .ToArray();
    }

    static int Count(string log, string text) => Regex.Matches(log, Regex.Escape(text)).Count;

    // ---------------------------------------------------------------- the jobs

    [Fact]
    public void TowerChartDrawsATowerForEachValueInsideA3DFrame()
    {
        SharpPlot chart = new SharpPlot();
        chart.TowerChartStyle = TowerChartStyles.WallShading | TowerChartStyles.GridLines;
        chart.DrawTowerChart(new double[][] { new double[] { 3, 5, 4 }, new double[] { 2, 6, 1 } });
        string log = chart.RenderChartLog(false);
        // The roof of each tower is its only four-point outline.
        Assert.Equal(6, Rows(log, "pL").Count(rows => 4 == rows));
        Assert.Equal(3, Section(log, "Walls").Count(line => line.StartsWith(" pTile")));
        Assert.True(Count(log, "Set up 3D frame") == 1 && Count(log, "Back out 3D settings") == 1);
    }

    [Fact]
    public void ResponsePlotShadesTheSurfaceInAltitudeColoursBesideItsContourBar()
    {
        SharpPlot chart = new SharpPlot();
        chart.ResponsePlotStyle = ResponsePlotStyles.AltitudeShading | ResponsePlotStyles.ScaleBar;
        chart.SetAltitudeColors(new[] { Color.Blue, Color.Red });
        // Four x positions by three y positions give three by two tiles.
        chart.DrawResponsePlot(new double[][] { new double[] { 0, 2, 4, 6 }, new double[] { 1, 3, 5, 7 }, new double[] { 2, 4, 6, 8 } });
        string log = chart.RenderChartLog(false);
        Assert.Equal(6, Rows(log, "pTile").Sum());
        string[] bar = After(log, "Contour bar");
        string[] colours = bar.Where(line => line.StartsWith(" setcolour")).Select(line => line.Split(' ').First(w => w.StartsWith("#"))).ToArray();
        // From the first altitude colour at the bottom to (within rounding) the last at the top.
        Assert.Equal("#0000FF", colours.First());
        Color top = ColorTranslator.FromHtml(colours.Last());
        Assert.True(Math.Abs(top.R - 255) + top.G + top.B <= 2, colours.Last());
        Assert.Equal(new[] { "0", "2", "4", "6", "8" }, Texts(bar));
    }

    [Fact]
    public void CloudChartMarksEachPointAndStandsItOnARiser()
    {
        SharpPlot chart = new SharpPlot();
        chart.CloudChartStyle = CloudChartStyles.Risers | CloudChartStyles.WallShading;
        chart.DrawCloudChart(new double[] { 3, 7, 5, 9, 4 }, new double[] { 1, 2, 3, 4, 5 }, new double[] { 5, 3, 4, 1, 2 });
        string log = chart.RenderChartLog(false);
        Assert.Equal(new[] { 5 }, Rows(log, "pM"));
        Assert.Contains(5, Rows(log, "pT"));
        Assert.Equal(1, Count(log, " endseries"));
    }

    [Fact]
    public void ContourPlotOfAPlaneZEqualsXHasItsLinesAtConstantX()
    {
        SharpPlot chart = new SharpPlot();
        var points = from x in Enumerable.Range(0, 11) from y in Enumerable.Range(0, 9) select new { x, y };
        chart.DrawContourPlot(points.Select(p => (double)p.x).ToArray(), points.Select(p => (double)p.x).ToArray(), points.Select(p => (double)p.y).ToArray());
        string log = chart.RenderChartLog(false);
        string[] contours = After(log, "Contour plot");
        double[][] lines = Values(contours, "pL");
        // One line at each inner z tick (2, 4, 6 and 8), each straight up the plot at its level.
        Assert.Equal(4, lines.Length);
        double[] at = lines.Select(line => line.Where((v, i) => 0 == i % 2).Distinct().Single()).ToArray();
        double step = at[1] - at[0];
        Assert.All(at.Zip(at.Skip(1), (a, b) => b - a), gap => Assert.Equal(step, gap, 1));
        Assert.Equal(step, at[0], 1);
        Assert.Equal(new[] { "2", "4", "6", "8" }, Texts(After(log, "Contour tags")).OrderBy(t => t).ToArray());
        // The points are marked only for the Markers style.
        Assert.Empty(Rows(log, "pM"));
    }

    // ---------------------------------------------------------------- the rules

    [Fact]
    public void TowerHeightsScaleWithTheValues()
    {
        SharpPlot chart = new SharpPlot();
        chart.TowerChartStyle = TowerChartStyles.ForceZero;
        chart.Perspective = 0;
        chart.DrawTowerChart(new double[] { 1, 2, 3, 4 });
        string log = chart.RenderChartLog(false);
        // The front face of a tower is the first of its five-point outlines: corner 1 is at the
        // foot and corner 4 above it, so their distance is the height as drawn.
        double[] heights = Values(After(log, "Towers"), "pL").Where(face => 10 == face.Length).Where((face, i) => 0 == i % 2)
            .Select(face => Math.Sqrt(Math.Pow(face[6] - face[0], 2) + Math.Pow(face[7] - face[1], 2))).ToArray();
        Assert.Equal(4, heights.Length);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(i + 1, heights[i] / heights[0], 1);
        }
    }

    [Fact]
    public void ResponsePlotContoursFollowTheSurface()
    {
        SharpPlot chart = new SharpPlot();
        chart.ResponsePlotStyle = ResponsePlotStyles.Contours | ResponsePlotStyles.NoLines;
        chart.SetViewpoint(0, 0, 90);
        chart.Perspective = 0;
        // Seen from straight ahead, with x across the page, a contour of z = 10 y is a level
        // line at its height.
        chart.DrawResponsePlot(new double[][] { new double[] { 0, 0, 0 }, new double[] { 10, 10, 10 } });
        string log = chart.RenderChartLog(false);
        double[][] lines = Values(After(log, "Contours"), "pL");
        Assert.NotEmpty(lines);
        Assert.All(lines, line => Assert.Single(line.Where((v, i) => 1 == i % 2).Select(v => Math.Round(v, 1)).Distinct()));
    }

    [Fact]
    public void MeshDensityRefinesTheFittedSurfaceOfACloud()
    {
        int[] MeshLines(double density)
        {
            SharpPlot chart = new SharpPlot();
            chart.CloudChartStyle = CloudChartStyles.ModelFit;
            chart.MeshDensity = density;
            chart.DrawCloudChart(new double[] { 1, 3, 2, 5, 4, 6 }, new double[] { 0, 4, 2, 8, 6, 10 }, new double[] { 0, 2, 10, 4, 8, 6 });
            return Rows(chart.RenderChartLog(false), "pL");
        }
        // The mesh runs along the x ticks 0, 2 ... 10 and the y ticks, refined by the density.
        Assert.Equal(12, MeshLines(1).Count(rows => 6 == rows));
        Assert.Equal(22, MeshLines(2).Count(rows => 11 == rows));
    }

    [Fact]
    public void TowersOverlaidOnAFrameTakeItsTransformAgain()
    {
        int Open(int charts)
        {
            SharpPlot chart = new SharpPlot();
            for (int n = 0; n < charts; n++)
            {
                chart.DrawTowerChart(new double[] { 1, 2, 3 });
            }
            string log = chart.RenderChartLog(false);
            Assert.Equal(charts - 1, Count(log, "Re-apply 3D transform"));
            return Count(log, " gsave") - Count(log, " grestore");
        }
        // Each chart restores what it saved, so the second leaves as much open as the first.
        Assert.Equal(Open(1), Open(2));
    }

    [Fact]
    public void UnfilledWallsAreWellFormedVml()
    {
        SharpPlot chart = new SharpPlot();
        chart.TowerChartStyle = TowerChartStyles.WallShading;
        chart.SetWallFillStyles(FillStyle.FromName("unfilled"));
        chart.DrawTowerChart(new double[][] { new double[] { 3, 5, 4 }, new double[] { 2, 6, 1 } });
        string vml = chart.RenderVml(true);
        // Each <v:fill> child follows a start tag closed with '>'.
        Assert.Contains("<v:fill on=\"false\" />", vml);
        Assert.DoesNotMatch("\"\\s*<v:fill", vml);
        Assert.DoesNotContain("pxposition", vml);
    }

    [Fact]
    public void FineAltitudeResponsePlotTilesTheInterpolatedGrid()
    {
        SharpPlot chart = new SharpPlot();
        chart.ResponsePlotStyle = ResponsePlotStyles.AltitudeShading | ResponsePlotStyles.Fine;
        chart.DrawResponsePlot(new double[][] { new double[] { 0, 2, 4, 6 }, new double[] { 1, 3, 5, 7 }, new double[] { 2, 4, 6, 8 } });
        // Fine puts a point between each pair, so four by three points become seven by five: six by four tiles.
        Assert.Equal(24, Rows(chart.RenderChartLog(false), "pTile").Sum());
    }

    [Fact]
    public void CloudChartAxisLabelsAreDividedByTheFactorOnce()
    {
        SharpPlot chart = new SharpPlot();
        chart.XFactor = 1000;
        chart.DrawCloudChart(new double[] { 3, 7, 5, 9 }, new double[] { 1000, 2000, 3000, 4000 }, new double[] { 5, 3, 4, 1 });
        string[] labels = Regex.Matches(string.Join("\n", Section(chart.RenderChartLog(false), "3D axes")), "show3D +txt = \"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(new[] { "1", "1.5", "2", "2.5", "3", "3.5", "4" }, labels.Take(7));
    }
}
