/*
 * Tests SharpPlot's fitted models and the charts built on them. Each test draws a chart and then
 * reads it back in one of two ways: through the fit results (GetCoefficients, GetFittedValues,
 * GetResiduals, Equation), or by parsing the text log from RenderChartLog(false) with the helpers
 * below. The helpers depend on the log's layout. A section starts with a comment line beginning
 * "//" that names it, and each instruction follows on a line indented by one space, carrying
 * "Shape = rows cols" and "Values = ...". The "jobs" tests draw whole charts, while the "rules"
 * tests check the numbers behind fitting and clipping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Garvirel;
using Xunit;

public class ModelTests
{
    /// <summary>The texts of the first ptxt after the first comment line holding note.</summary>
    static string[] TextsAfter(string log, string note)
    {
        // Only the first comment line holding note counts, and the first " ptxt" after it is read
        // even if another section comes in between; if no ptxt follows, First throws rather than
        // failing an assertion.
        string[] lines = log.Split('\n');
        int at = Array.FindIndex(lines, line => line.StartsWith("//") && line.Contains(note));
        Assert.True(at >= 0, "no \"" + note + "\" in the chart log");
        string ptxt = lines.Skip(at + 1).First(line => line.StartsWith(" ptxt"));
        // Adding 7 skips "text = " itself; every double-quoted string after it is returned, so an
        // empty label comes back as "" and keeps its place, as the X-axis labels check below
        // relies on.
        string texts = ptxt.Substring(ptxt.IndexOf("text = ") + 7);
        return Regex.Matches(texts, "\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
    }

    /// <summary>The texts of every heading in the log, in order.</summary>
    static string[] Headings(string log)
    {
        string[] lines = log.Split('\n');
        List<string> found = new List<string>();
        for (int i = 0; i < lines.Length; i++)
            if (lines[i].StartsWith("//") && lines[i].Contains(" Heading"))
            {
                // The heading's ptxt is taken to be the very next line after its comment.
                string ptxt = lines[i + 1];
                found.AddRange(Regex.Matches(ptxt.Substring(ptxt.IndexOf("text = ") + 7), "\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
            }
        return found.ToArray();
    }

    /// <summary>The rows of each instruction op in the log after the first comment holding note, as numbers, cols a row.</summary>
    static List<double[,]> Ops(string log, string op, int cols, string note = "")
    {
        // This is a plain search anywhere in the log, not only in comment lines; with the default
        // empty note IndexOf gives 0, so the whole log is searched.
        int from = log.IndexOf(note);
        Assert.True(from >= 0, "no \"" + note + "\" in the chart log");
        List<double[,]> found = new List<double[,]>();
        // Multiline lets ^ match at each line start, so only instructions indented by exactly one
        // space count; the column count must appear literally after the row count, and "Values?"
        // accepts both "Value" and "Values".
        foreach (Match m in Regex.Matches(log.Substring(from), "^ " + op + " +Shape = (\\d+) " + cols + " +Values? = ([^\\r\\n]*)", RegexOptions.Multiline))
        {
            double[] v = m.Groups[2].Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            // Values fill the array row by row: with cols 3, value 4 goes to row 4/3 = 1, column
            // 4%3 = 1.
            double[,] rows = new double[int.Parse(m.Groups[1].Value), cols];
            for (int i = 0; i < v.Length; i++)
                rows[i / cols, i % cols] = v[i];
            found.Add(rows);
        }
        return found;
    }

    /// <summary>The pen colour and points of each pL in the log after the first comment holding note.</summary>
    static List<KeyValuePair<string, double[,]>> Lines(string log, string note)
    {
        // Each pL takes the colour of the latest setpencolour above it within the searched part,
        // and "" if none came yet.
        string colour = "";
        List<KeyValuePair<string, double[,]>> found = new List<KeyValuePair<string, double[,]>>();
        foreach (string line in log.Substring(log.IndexOf(note)).Split('\n'))
        {
            Match pen = Regex.Match(line, "^ setpencolour +Color = (\\w+)");
            if (pen.Success)
                colour = pen.Groups[1].Value;
            if (line.StartsWith(" pL "))
                found.Add(new KeyValuePair<string, double[,]>(colour, Ops(line, "pL", 2).Single()));
        }
        return found;
    }

    /// <summary>
    /// The tolerance is absolute, so it is chosen per test to suit the scale of the values
    /// compared.
    /// </summary>
    static void Near(double expected, double actual, double tolerance) =>
        Assert.True(Math.Abs(expected - actual) <= tolerance, "expected " + expected + " but found " + actual);

    // ---------------------------------------------------------------- the jobs

    [Fact]
    public void ScatterPlotWithAModelReadsBackTheLineItsFitsAndResidualsAndShowsTheEquation()
    {
        // Points off the line y = 1 + 2x by +0.5, -0.5, -0.5, +0.5, which a straight line cannot take up.
        SharpPlot chart = new SharpPlot();
        // Argument order throughout is y values first, then x values.
        chart.ScatterPlotStyle = ScatterPlotStyles.ModelFit | ScatterPlotStyles.AnnotateModel;
        chart.EquationFormat = "y = {0:0} + {1:0}x";
        chart.DrawScatterPlot(new double[] { 3.5, 4.5, 6.5, 9.5 }, new double[] { 1, 2, 3, 4 });
        // Least squares on x 1..4 with mean 2.5 and y mean 6: slope = (3.75 + 0.75 + 0.25 + 5.25)
        // / 5 = 2, intercept = 6 - 2 * 2.5 = 1.
        double[] c = chart.GetCoefficients();
        Near(1, c[0], 1e-9);
        Near(2, c[1], 1e-9);
        double[] fitted = chart.GetFittedValues(), residuals = chart.GetResiduals();
        double[] line = { 3, 5, 7, 9 }, off = { 0.5, -0.5, -0.5, 0.5 };
        for (int i = 0; i < 4; i++)
        {
            Near(line[i], fitted[i], 1e-9);
            Near(off[i], residuals[i], 1e-9);
        }
        // "{0:0}" and "{1:0}" place the intercept and slope, rounded to whole numbers.
        Assert.Equal("y = 1 + 2x", chart.Equation);
        string log = chart.RenderChartLog(false);
        Assert.Equal(new[] { "y = 1 + 2x" }, TextsAfter(log, "Trendline"));
        Assert.Contains("y = 1 + 2x", chart.RenderSvg());
    }

    [Fact]
    public void LineGraphWithATrendLineClippedToTheAxes()
    {
        SharpPlot chart = new SharpPlot();
        chart.LineGraphStyle = LineGraphStyles.TrendLine | LineGraphStyles.Clipped;
        chart.SetYRange(0, 10);
        chart.DrawLineGraph(new double[] { 3, 5, 4, 8, 12, 15, 9, 7, 11, 6 });
        // Lines pairs each pL under the chart with its pen colour, in drawing order.
        List<KeyValuePair<string, double[,]>> lines = Lines(chart.RenderChartLog(false), "Start of Line Chart");
        // The series (in the first colour) leaves the axes twice, so it is drawn in three runs;
        // the trend comes before it, in the next colour.
        Assert.Equal(3, lines.Count(line => line.Key == "Navy"));
        Assert.Equal("Maroon", lines.First().Key);
        // With clipping, the highest y any Navy run reaches is the top of the axis at 10; every
        // line, trend included, must keep below it, allowing 0.05 for rounding.
        double top = lines.Where(line => line.Key == "Navy").Max(line => Enumerable.Range(0, line.Value.GetLength(0)).Max(i => line.Value[i, 1]));
        Assert.All(lines, line => Assert.All(Enumerable.Range(0, line.Value.GetLength(0)), i => Assert.True(line.Value[i, 1] <= top + 0.05)));
        Assert.Contains("<path", chart.RenderSvg());
    }

    [Fact]
    public void TrellisOfScatterPlotsGivesEachCategoryACell()
    {
        SharpPlot chart = new SharpPlot();
        chart.Heading = "All";
        // A 2 by 2 trellis with a heading; the split gives categories A, B and C four points each.
        chart.SetTrellis(2, 2);
        chart.SplitBy(new[] { "A", "B", "C", "A", "B", "C", "A", "B", "C", "A", "B", "C" });
        chart.ScatterPlotStyle = ScatterPlotStyles.CellsCreated;
        chart.DrawScatterPlot(new double[] { 2, 4, 3, 6, 5, 8, 7, 9, 12, 10, 11, 14 }, new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 });
        string log = chart.RenderChartLog(false);
        Assert.Equal(new[] { "All", "A", "B", "C" }, Headings(log));
        // Three series together in the first cell, then each on its own. Each series marks every
        // row, the rows of the other categories at scale 0.
        List<double[,]> markers = Ops(log, "pM", 3);
        // Six pM come out, three in the combined first cell and one in each category's cell;
        // column 0 is the marker scale, which is above 0 for exactly four of the twelve rows each
        // time.
        Assert.Equal(new[] { 4, 4, 4, 4, 4, 4 }, markers.Select(m => Enumerable.Range(0, m.GetLength(0)).Count(i => m[i, 0] > 0)).ToArray());
        // The cells share the scales: series A stands in the same place in its cell as with the others.
        for (int i = 0; i < 12; i++)
        {
            // markers[0] is series A in the shared cell and markers[3] is A in its own cell;
            // columns 1 and 2 are its positions.
            Near(markers[0][i, 1], markers[3][i, 1], 0.05);
            Near(markers[0][i, 2], markers[3][i, 2], 0.05);
        }
    }

    [Fact]
    public void BubbleChartSizesTheBubblesByArea()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawBubbleChart(new double[] { 3, 7, 5, 9, 2 }, new double[] { 1, 2, 3, 4, 5 }, new double[] { 10, 40, 90, 160, 0 });
        double[,] bubbles = Ops(chart.RenderChartLog(false), "pM", 3).Single();
        // Scales are taken relative to the largest bubble (size 160). Area in proportion to size
        // gives radius ratios of sqrt(10/160) = 0.25, sqrt(40/160) = 0.5, 0.75, 1, and 0 for size
        // 0.
        double[] scales = Enumerable.Range(0, 5).Select(i => bubbles[i, 0] / bubbles[3, 0]).ToArray();
        double[] expected = { 0.25, 0.5, 0.75, 1, 0 };
        for (int i = 0; i < 5; i++)
            Near(expected[i], scales[i], 0.02);
        Assert.Contains("<circle", chart.RenderSvg());
    }

    [Fact]
    public void BoxPlotBoxesTheQuartilesAndMarksTheMedian()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetXLabels(new[] { "One", "Two" });
        chart.DrawBoxPlot(new double[][] { new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, new double[] { 2, 4, 6, 8 } });
        string log = chart.RenderChartLog(false);
        // The x labels start with an empty text before "One" and "Two".
        Assert.Equal(new[] { "", "One", "Two" }, TextsAfter(log, "X-axis labels"));
        Assert.Equal("0", TextsAfter(log, "Y-axis labels").First());
        // From a y axis at 0: quartiles 3.5 and 8.5, median 6 for the first box; 3.5, 6.5 and 5 for the second.
        double[,] boxes = Ops(log, "pB", 4).Last();
        // With the axis from 0, the first box's lower edge at quartile 3.5 fixes the units per
        // value; the other edges are checked against that one scale.
        double scale = boxes[0, 1] / 3.5;
        Near(8.5 * scale, boxes[0, 3], 0.2);
        Near(3.5 * scale, boxes[1, 1], 0.2);
        Near(6.5 * scale, boxes[1, 3], 0.2);
        // The medians are in the first pT after the last pB, one row per box, with the y position
        // in column 1.
        double[,] afterBoxes = Ops(log.Substring(log.LastIndexOf(" pB ")), "pT", 4).First();
        Near(6 * scale, afterBoxes[0, 1], 0.2);
        Near(5 * scale, afterBoxes[1, 1], 0.2);
    }

    [Fact]
    public void GanttChartDrawsABarFromStartToEndInEachTasksRow()
    {
        SharpPlot chart = new SharpPlot();
        chart.SplitBy(new[] { "design", "build", "build" });
        chart.DrawGanttChart(new double[] { 0, 2, 4 }, new double[] { 4, 6, 10 }, new[] { "Plan", "Frame", "Walls" });
        string log = chart.RenderChartLog(false);
        Assert.Equal(new[] { "Plan", "Frame", "Walls" }, TextsAfter(log, "Y-axis labels"));
        List<double[,]> series = Ops(log, "pB", 4, "Gantt bars");
        // The split groups the tasks into series design (one bar) and build (two bars), in order
        // of first appearance.
        Assert.Equal(new[] { 1, 2 }, series.Select(m => m.GetLength(0)).ToArray());
        // x runs from 0, so the bar ends are in proportion to the values.
        double scale = series[0][0, 2] / 4;
        Near(0, series[0][0, 0], 0.1);
        Near(2 * scale, series[1][0, 0], 0.2);
        Near(10 * scale, series[1][1, 2], 0.2);
        // Rows one unit apart: Frame between Plan and Walls.
        Near(series[0][0, 1] + series[1][1, 1], 2 * series[1][0, 1], 0.2);
    }

    // ---------------------------------------------------------------- the rules

    [Fact]
    public void QuadraticFitOfExactQuadraticDataRecoversItsCoefficients()
    {
        SharpPlot chart = new SharpPlot();
        chart.ScatterPlotStyle = ScatterPlotStyles.ModelFit;
        chart.SetOrderOfFit(2);
        double[] x = { 1, 2, 3, 4, 5, 6 };
        // Data lie exactly on y = 1 - 2x + 0.5x², so a fit of order 2 returns three coefficients
        // with zero residuals.
        chart.DrawScatterPlot(x.Select(v => 1 - 2 * v + 0.5 * v * v).ToArray(), x);
        double[] c = chart.GetCoefficients();
        Assert.Equal(3, c.Length);
        Near(1, c[0], 1e-9);
        Near(-2, c[1], 1e-9);
        Near(0.5, c[2], 1e-9);
        Assert.All(chart.GetResiduals(), r => Near(0, r, 1e-9));
    }

    [Fact]
    public void WeightsCountAsRepeatedPoints()
    {
        double[] x = { 1, 2, 3, 4, 5, 6 }, y = { 2, 4, 5, 4, 5, 7 };
        SharpPlot weighted = new SharpPlot();
        weighted.ScatterPlotStyle = ScatterPlotStyles.ModelFit;
        // A weight of 3 on (6, 7) should fit the same as that point taken three times; the
        // repeated chart adds two extra copies of it.
        weighted.SetWeightings(new double[] { 1, 1, 1, 1, 1, 3 });
        weighted.DrawScatterPlot(y, x);
        SharpPlot repeated = new SharpPlot();
        repeated.ScatterPlotStyle = ScatterPlotStyles.ModelFit;
        repeated.DrawScatterPlot(y.Concat(new double[] { 7, 7 }).ToArray(), x.Concat(new double[] { 6, 6 }).ToArray());
        SharpPlot plain = new SharpPlot();
        plain.ScatterPlotStyle = ScatterPlotStyles.ModelFit;
        plain.DrawScatterPlot(y, x);
        Near(repeated.GetCoefficients()[0], weighted.GetCoefficients()[0], 1e-9);
        Near(repeated.GetCoefficients()[1], weighted.GetCoefficients()[1], 1e-9);
        // Extra weight on the high last point pulls the slope up by more than 0.05 over the
        // unweighted fit.
        Assert.True(weighted.GetCoefficients()[1] > plain.GetCoefficients()[1] + 0.05);
    }

    [Fact]
    public void ModelSpanFitsOnlyThePointsWithinIt()
    {
        SharpPlot chart = new SharpPlot();
        chart.ScatterPlotStyle = ScatterPlotStyles.ModelFit;
        chart.SetModelSpan(1, 3);
        chart.DrawScatterPlot(new double[] { 2, 4, 5, 4, 5, 7 }, new double[] { 1, 2, 3, 4, 5, 6 });
        // Only x 1, 2, 3 with y 2, 4, 5 are used: mean x 2, mean y 11/3, slope = (5/3 + 4/3) / 2 =
        // 1.5, intercept = 11/3 - 3 = 2/3.
        Near(2 / 3.0, chart.GetCoefficients()[0], 1e-9);
        Near(1.5, chart.GetCoefficients()[1], 1e-9);
    }

    [Fact]
    public void GrowthCurveOfExponentialDataFindsItsGrowth()
    {
        SharpPlot chart = new SharpPlot();
        chart.ScatterPlotStyle = ScatterPlotStyles.GrowthCurve;
        double[] x = { 1, 2, 3, 4, 5, 6 };
        // y = 2 * 1.5^x grows by a factor of 1.5 per step, which the equation reports.
        chart.DrawScatterPlot(x.Select(v => 2 * Math.Pow(1.5, v)).ToArray(), x);
        Assert.Equal("Growth=1.5", chart.Equation);
        Assert.All(chart.GetResiduals(), r => Near(0, r, 1e-9));
    }

    [Fact]
    public void RSquaredInTheEquationIsThatOfTheLine()
    {
        SharpPlot chart = new SharpPlot();
        chart.ScatterPlotStyle = ScatterPlotStyles.ModelFit;
        chart.EquationFormat = "R2";
        // x and y of these points have a correlation of -0.8.
        chart.DrawScatterPlot(new double[] { 4, 2, 3, 1, 0 }, new double[] { 1, 2, 3, 4, 5 });
        // Traced: means 3 and 2, Sxy = -9, Sxx = Syy = 10, so r = -0.9 and r² = 0.81, written in
        // invariant culture.
        Assert.Equal((0.81).ToString(CultureInfo.InvariantCulture), chart.Equation);
    }

    [Fact]
    public void ClippedSegmentsEndOnTheRegionEdge()
    {
        // 5, 15, 5 against an axis to 10: the line leaves the region half way to the peak and
        // comes back half way down.
        SharpPlot chart = new SharpPlot();
        chart.LineGraphStyle = LineGraphStyles.Clipped;
        chart.SetYRange(0, 10);
        chart.DrawLineGraph(new double[] { 5, 15, 5 }, new double[] { 1, 2, 3 });
        // Clipping splits the line into two runs, each of two points: a data point and the point
        // where the line meets the top edge.
        List<double[,]> runs = Ops(chart.RenderChartLog(false), "pL", 2, "Start of Line Chart");
        Assert.Equal(2, runs.Count);
        Assert.All(runs, run => Assert.Equal(2, run.GetLength(0)));
        double top = Math.Max(runs[0][0, 1], runs[0][1, 1]);
        double[] ends = runs.SelectMany(run => new[] { run[0, 1], run[1, 1] }).OrderBy(v => v).ToArray();
        // The axis starts at 0 and the data points sit at 5, half of the edge value 10, so they
        // plot at half the edge's height.
        Near(top / 2, ends[0], 0.1);
        Near(top / 2, ends[1], 0.1);
        Near(top, ends[2], 0.1);
        Near(top, ends[3], 0.1);
        // Each run reaches the edge half a step along its segment, so the two edge points are a step apart.
        double half = Math.Abs(runs[0][0, 0] - runs[0][1, 0]);
        Near(half, Math.Abs(runs[1][0, 0] - runs[1][1, 0]), 0.1);
        // The edge end of each run is its higher point; the crossings at x 1.5 and 2.5 lie one
        // step apart, twice the half step measured within a run.
        double[] edgeX = runs.Select(run => run[0, 1] > run[1, 1] ? run[0, 0] : run[1, 0]).OrderBy(v => v).ToArray();
        Near(2 * half, edgeX[1] - edgeX[0], 0.1);
    }

    [Fact]
    public void TrendLineThroughPointsOnALineIsThatLine()
    {
        SharpPlot chart = new SharpPlot();
        chart.ScatterPlotStyle = ScatterPlotStyles.TrendLine;
        chart.DrawScatterPlot(new double[] { 3, 5, 7, 9, 11 }, new double[] { 1, 2, 3, 4, 5 });
        string log = chart.RenderChartLog(false);
        // Points on y = 1 + 2x give a five-point trend matching the markers' positions.
        double[,] trend = Ops(log, "pL", 2, "Trend line").First();
        double[,] points = Ops(log, "pM", 3).Single();
        Assert.Equal(5, trend.GetLength(0));
        // The trend is listed from its far end back.
        for (int i = 0; i < 5; i++)
        {
            Near(points[i, 1], trend[4 - i, 0], 0.1);
            Near(points[i, 2], trend[4 - i, 1], 0.1);
        }
    }
}
