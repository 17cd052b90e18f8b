/*
 * Checks the charts that SharpPlot draws by rendering each one to its text chart log and parsing
 * that log with regular expressions. The helpers at the top pull out label texts, box rows, wedge
 * parameters and the axis origin and scale. Each test builds a fresh chart, sets styles, draws,
 * renders and checks what the helpers return against the data. The helpers rely on the log's
 * layout: comment headings start with "//", records such as ptxt, pB, pL and wedge start with one
 * space, and texts are double-quoted. The first group of tests checks what gets drawn, and the
 * second traces the geometry from the data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Garvirel;
using Xunit;

public class BarTests
{
    /// <summary>The texts of the first ptxt after the first comment line holding note.</summary>
    static string[] TextsAfter(string log, string note)
    {
        // Splitting on '\n' leaves any '\r' at the line ends, and the matching below copes with
        // that.
        string[] lines = log.Split('\n');
        // Only the first heading holding the note counts, and Contains is a substring test, so a
        // short note also matches a longer heading that contains it.
        int at = Array.FindIndex(lines, line => line.StartsWith("//") && line.Contains(note));
        // Failing here gives a readable message instead of an index of -1 flowing into Skip.
        Assert.True(at >= 0, "no \"" + note + "\" in the chart log");
        // Skip starts just past the heading, but the search runs to the end of the log, so a ptxt
        // from a later section is taken when this section has none. First throws when no ptxt
        // follows at all.
        string ptxt = lines.Skip(at + 1).First(line => line.StartsWith(" ptxt"));
        // The 7 is the length of "text = ", which leaves the run of quoted texts, for example ""
        // "Jan" "Feb" yielding three texts, the first one empty.
        string texts = ptxt.Substring(ptxt.IndexOf("text = ") + 7);
        // A text cannot hold a double quote, because each match ends at the next one.
        return Regex.Matches(texts, "\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
    }

    /// <summary>The texts of every ptxt after the first comment line holding note, up to the next comment.</summary>
    static string[] AllTextsAfter(string log, string note)
    {
        var texts = new List<string>();
        // inside is re-set at every heading, so texts are gathered from each section whose heading
        // holds the note, in log order, and the result is empty rather than failing when no
        // heading holds it.
        bool inside = false;
        foreach (string line in log.Split('\n'))
        {
            if (line.StartsWith("//"))
                inside = line.Contains(note);
            else if (inside && line.StartsWith(" ptxt"))
                texts.AddRange(Regex.Matches(line.Substring(line.IndexOf("text = ") + 7), "\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
        }
        return texts.ToArray();
    }

    static double[] Numbers(string text)
    {
        // Splitting also on '\r' drops the carriage return left by a CRLF log. The invariant
        // culture keeps '.' as the decimal point under any locale, and a token that is not a
        // number throws.
        return text.Split(new[] { ' ', '\r' }, StringSplitOptions.RemoveEmptyEntries).Select(t => double.Parse(t, CultureInfo.InvariantCulture)).ToArray();
    }

    /// <summary>The rows {x1, y1, x2, y2} of every pB in the log after the paper, one array for each pB.</summary>
    static double[][][] Boxes(string log)
    {
        // Skip(1) drops the first pB, the paper. Each remaining match's values are cut into rows
        // of four: for example "0 0 10 20 12 0 22 30" gives {0,0,10,20} and {12,0,22,30}. The
        // integer division drops any partial row.
        return Regex.Matches(log, "^ pB +Shape = (\\d+) 4  Value = ([-0-9. ]+)", RegexOptions.Multiline).Cast<Match>().Skip(1)
            .Select(m => Numbers(m.Groups[2].Value))
            .Select(v => Enumerable.Range(0, v.Length / 4).Select(r => v.Skip(4 * r).Take(4).ToArray()).ToArray()).ToArray();
    }

    /// <summary>{x, y, r, from, to} of every wedge in the log.</summary>
    static double[][] Wedges(string log)
    {
        // The number group allows E, so exponent forms parse. The True or False edge flag is
        // matched but left out of the result.
        return Regex.Matches(log, "^ wedge +\\(x y r from to edgeflag\\) = ([-0-9.E ]+) (True|False)", RegexOptions.Multiline).Cast<Match>()
            .Select(m => Numbers(m.Groups[1].Value)).ToArray();
    }

    /// <summary>The origin and scale of the axes, {x0, y0, x scale, y scale}, from the OriginScale hotspot.</summary>
    static double[] OriginScale(string log)
    {
        // Only the first OriginScale hotspot is read, so in a chart with several cells this gives
        // the first cell's axes.
        Match m = Regex.Match(log, "OriginScale\"  objtype = 101  bbox = ([-0-9. ]+)");
        Assert.True(m.Success, "no OriginScale in the chart log");
        return Numbers(m.Groups[1].Value);
    }

    /// <summary>
    /// The text is escaped so it matches literally, and matches do not overlap.
    /// </summary>
    static int Count(string log, string text) => Regex.Matches(log, Regex.Escape(text)).Count;

    static readonly string[] Months = { "Jan", "Feb", "Mar", "Apr" };
    /// <summary>
    /// Summed per category, the two series give 7, 6, 8 and 11, which the stacked value tag test
    /// expects.
    /// </summary>
    static readonly double[][] TwoSeries = { new double[] { 3, 5, 2, 8 }, new double[] { 4, 1, 6, 3 } };

    // ---------------------------------------------------------------- the jobs

    [Fact]
    public void BarChartStandsTheSeriesSideBySideInEachCategory()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetXLabels(Months);
        chart.DrawBarChart(TwoSeries);
        string log = chart.RenderChartLog(false);
        // The origin of the category axis has a blank label.
        Assert.Equal(new[] { "", "Jan", "Feb", "Mar", "Apr" }, TextsAfter(log, "X-axis labels"));
        double[][][] bars = Boxes(log);
        // There is one pB per series, with one row per category. In the loop, index 0 is a box's
        // left edge x1 and index 2 its right edge x2, so the second bar must start past the end of
        // the first.
        Assert.Equal(2, bars.Length);
        Assert.All(bars, series => Assert.Equal(4, series.Length));
        // The second series stands right of the first in every category.
        for (int k = 0; k < 4; k++)
            Assert.True(bars[1][k][0] > bars[0][k][2]);
        Assert.Equal(2, Count(log, " endseries"));
    }

    [Fact]
    public void HorizontalBarChartLabelsTheCategoriesUpTheYAxis()
    {
        SharpPlot chart = new SharpPlot();
        chart.BarChartStyle = BarChartStyles.Horizontal;
        chart.SetYLabels(Months);
        chart.DrawBarChart(TwoSeries);
        string log = chart.RenderChartLog(false);
        // The categories go up the y axis in the given order, while the values take the x axis.
        Assert.Equal(Months, TextsAfter(log, "Y-axis labels"));
        // The value labels step by 2 up to the largest value, 8.
        Assert.Equal(new[] { "0", "2", "4", "6", "8" }, TextsAfter(log, "X-axis labels"));
        // The bars grow along x from the value axis origin: 8 is four times 2.
        double[][] first = Boxes(log)[0];
        Assert.All(first, bar => Assert.Equal(0, bar[0], 1));
        // first[3] is the bar for 8 and first[2] the bar for 2. Because every x1 is 0, x2 is each
        // bar's length.
        Assert.Equal(4, first[3][2] / first[2][2], 1);
    }

    [Fact]
    public void StackedBarChartTagsEachStackWithItsTotal()
    {
        SharpPlot chart = new SharpPlot();
        chart.BarChartStyle = BarChartStyles.StackedBars | BarChartStyles.ValueTags;
        chart.DrawBarChart(TwoSeries);
        string log = chart.RenderChartLog(false);
        // Each tag is a stack total of TwoSeries, 3+4=7, 5+1=6, 2+6=8 and 8+3=11, so there is one
        // tag per stack and not one per segment.
        Assert.Equal(new[] { "7", "6", "8", "11" }, AllTextsAfter(log, "Data value labels"));
    }

    [Fact]
    public void BarChartValueTagsShowTheValuesAndSkipMissingOnes()
    {
        SharpPlot chart = new SharpPlot();
        chart.BarChartStyle = BarChartStyles.ValueTags;
        chart.DrawBarChart(new[] { 3, 5, 2, 8 });
        // Whole values are tagged without decimals.
        Assert.Equal(new[] { "3", "5", "2", "8" }, AllTextsAfter(chart.RenderChartLog(false), "Data value labels"));
        chart = new SharpPlot();
        chart.BarChartStyle = BarChartStyles.ValueTags;
        chart.DrawBarChart(new[] { 3, double.NaN, 2, 8 });
        // The NaN item gets no tag, and the others keep their order.
        Assert.Equal(new[] { "3", "2", "8" }, AllTextsAfter(chart.RenderChartLog(false), "Data value labels"));
        // Past a missing value, tags inside the bars still fit their own bars: the short 0.5 bar's
        // tag alone hops out, so it is drawn apart from the two inside theirs.
        chart = new SharpPlot();
        chart.BarChartStyle = BarChartStyles.ValueTags;
        chart.ValueTagStyle = ValueTagStyles.Inside;
        chart.DrawBarChart(new[] { 8, double.NaN, -3, 0.5 });
        // TextsAfter reads only the first ptxt after the heading, so the 0.5 tag, written in a
        // later ptxt, is absent here, while the NaN gives no tag anywhere.
        Assert.Equal(new[] { "8", "-3" }, TextsAfter(chart.RenderChartLog(false), "Data value labels"));
    }

    [Fact]
    public void HistogramDrawsTheCountsAsRisersAndTheNormalCurveOverThem()
    {
        SharpPlot chart = new SharpPlot();
        chart.HistogramStyle = HistogramStyles.Risers | HistogramStyles.SurfaceShading | HistogramStyles.NormalCurve;
        // The axis runs from 1 to 5 and there are four risers, so the seven values fall into four
        // classes one unit wide: 1.5; 2.5 and 2.7; 3.1, 3.3 and 3.9; 4.2.
        chart.DrawHistogram(new[] { 1.5, 2.5, 2.7, 3.1, 3.3, 3.9, 4.2 });
        string log = chart.RenderChartLog(false);
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, TextsAfter(log, "X-axis labels"));
        Assert.Equal(4, Boxes(log).Single().Length);
        Assert.Contains("//======== Normal curve", log);
        // The curve is a pL whose shape is 101 rows of two coordinates.
        Assert.Matches("(?m)^ pL +Shape = 101 2", log);
    }

    [Fact]
    public void HistogramWithoutStylesDrawsTheOutlineAndNoCurve()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawHistogram(new[] { 1.5, 2.5, 2.7, 3.1, 3.3, 3.9, 4.2 });
        string log = chart.RenderChartLog(false);
        Assert.DoesNotContain("Normal curve", log);
        // The outline steps across the four classes and drops to the axis after the last.
        Assert.Matches("(?m)^ pL +Shape = 9 2", log);
    }

    [Fact]
    public void PieChartExplodesASliceAndTagsTheValues()
    {
        SharpPlot chart = new SharpPlot();
        chart.PieChartStyle = PieChartStyles.ValueTags;
        chart.SetXLabels(new[] { "North", "South", "East", "West" });
        // The offset list is shorter than the data, so the fourth slice stays in place like the
        // first two. The 20 pulls the third slice out by 0.2 of the radius, as checked below.
        chart.DrawPieChart(new[] { 40, 30, 20, 10 }, new[] { 0, 0, 20 });
        string log = chart.RenderChartLog(false);
        double[][] wedges = Wedges(log);
        Assert.Equal(4, wedges.Length);
        Assert.Equal(new[] { "40", "30", "20", "10" }, TextsAfter(log, "Value tags"));
        // The labels are written in groups of the same alignment.
        Assert.Equal(new[] { "East", "North", "South", "West" }, AllTextsAfter(log, "X-labels").OrderBy(t => t));
        // Only the third slice is pulled out, by a fifth of the radius along its middle.
        for (int i = 0; i < 4; i++)
            if (i != 2)
                Assert.Equal(new[] { wedges[0][0], wedges[0][1] }, new[] { wedges[i][0], wedges[i][1] });
        // Indexes 3 and 4 are the from and to angles in degrees. Their mean, converted to radians,
        // is the direction of the slice's middle.
        double mid = (wedges[2][3] + wedges[2][4]) / 2 * Math.PI / 180;
        // The third centre must sit 0.2·r away from the centre shared by the other slices along
        // that direction, to three decimals.
        Assert.Equal(0.2 * wedges[2][2] * Math.Cos(mid), wedges[2][0] - wedges[0][0], 3);
        Assert.Equal(0.2 * wedges[2][2] * Math.Sin(mid), wedges[2][1] - wedges[0][1], 3);
        // The slices are the four items of one hotspot series of wedges.
        Assert.Matches("(?m)^ setseries +\\(key type shape lines markers\\) = chart1~series1 3 4 0 1\r?$", log);
    }

    [Fact]
    public void TwoCircleVennDiagramTagsTheRegions()
    {
        SharpPlot chart = new SharpPlot();
        chart.VennDiagramStyle = VennDiagramStyles.ValueTags | VennDiagramStyles.Filled;
        chart.SetXLabels(new[] { "A only", "B only", "A and B" });
        chart.DrawVennDiagram(new[] { 30, 20, 10 });
        string log = chart.RenderChartLog(false);
        // Each circle is logged as a wedge, so the three region counts give two wedges.
        Assert.Equal(2, Wedges(log).Length);
        Assert.Equal(new[] { "30", "20", "10" }, TextsAfter(log, "Value tags"));
        Assert.Equal(new[] { "A only", "B only", "A and B" }, TextsAfter(log, "X-labels"));
    }

    [Fact]
    public void ThreeCircleVennDiagramLabelsTheCircles()
    {
        SharpPlot chart = new SharpPlot();
        chart.VennDiagramStyle = VennDiagramStyles.ValueTags | VennDiagramStyles.Filled;
        chart.SetXLabels(new[] { "A", "B", "C" });
        chart.DrawVennDiagram(new[] { 10, 11, 12, 4, 5, 6, 2 });
        string log = chart.RenderChartLog(false);
        // The seven counts fill three circles, and the tags come out in the order the counts were
        // given.
        Assert.Equal(3, Wedges(log).Length);
        Assert.Equal(new[] { "10", "11", "12", "4", "5", "6", "2" }, TextsAfter(log, "Value tags"));
        // AllTextsAfter accepts circle labels spread over more than one ptxt.
        Assert.Equal(new[] { "A", "B", "C" }, AllTextsAfter(log, "X-labels"));
    }

    [Fact]
    public void VennValueTagFormatXLPutsTheLabelsInTheTags()
    {
        SharpPlot chart = new SharpPlot();
        chart.VennDiagramStyle = VennDiagramStyles.ValueTags;
        chart.ValueTagFormat = "XL: 0";
        chart.SetXLabels(new[] { "A", "B", "Both" });
        chart.DrawVennDiagram(new[] { 30, 20, 10 });
        string log = chart.RenderChartLog(false);
        // The XL prefix is replaced by the category label and the rest of the format takes the
        // value, so "A" and 30 give "A: 30".
        Assert.Equal(new[] { "A: 30", "B: 20", "Both: 10" }, TextsAfter(log, "Value tags"));
        // With the labels inside the tags, no separate label section is written.
        Assert.DoesNotContain("X-labels", log);
    }

    [Fact]
    public void DrawMultipleDrawsEachDataSetInItsOwnCell()
    {
        // The three data sets have 4, 5 and 3 values, one set for each cell.
        double[][] data = { new double[] { 3, 5, 2, 8 }, new double[] { 4, 1, 6, 3, 2 }, new double[] { 7, 2, 5 } };
        SharpPlot chart = new SharpPlot();
        chart.DrawMultiple(ChartType.BarChart, data);
        // There is one pB per cell, holding one bar per value.
        Assert.Equal(new[] { 4, 5, 3 }, Boxes(chart.RenderChartLog(false)).Select(b => b.Length).ToArray());
        chart = new SharpPlot();
        chart.DrawMultiple(ChartType.PieChart, data);
        // The pie slices of all cells add up to 4 + 5 + 3 = 12 wedges.
        Assert.Equal(12, Wedges(chart.RenderChartLog(false)).Length);
        chart = new SharpPlot();
        chart.DrawMultiple(ChartType.LineGraph, data);
        // Each line is a pL with one row per value. Distinct folds repeated counts while keeping
        // first appearances, leaving 4, 5 and 3 in cell order.
        Assert.Equal(new[] { 4, 5, 3 }, Regex.Matches(chart.RenderChartLog(false), "(?m)^ pL +Shape = (\\d+) 2").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).Distinct().ToArray());
        chart = new SharpPlot();
        chart.HistogramStyle = HistogramStyles.Risers;
        chart.DrawMultiple(ChartType.Histogram, data);
        // With risers, each cell's histogram adds one pB.
        Assert.Equal(3, Boxes(chart.RenderChartLog(false)).Length);
    }

    [Fact]
    public void TrellisCellsTakeABarChartAPieALineAndAHistogram()
    {
        SharpPlot chart = new SharpPlot(600, 450);
        // The 2 by 2 trellis has four cells, and each NewCell moves drawing into the next cell
        // before that cell's chart.
        chart.SetTrellis(2, 2);
        chart.NewCell();
        chart.DrawBarChart(new double[] { 3, 5, 2, 8 });
        chart.NewCell();
        chart.DrawPieChart(new double[] { 3, 5, 2 });
        chart.NewCell();
        chart.DrawLineGraph(new double[] { 3, 5, 2, 8 });
        chart.NewCell();
        chart.HistogramStyle = HistogramStyles.Risers;
        chart.DrawHistogram(new double[] { 1.5, 2.5, 2.7, 3.1, 3.3, 3.9, 4.2 });
        string log = chart.RenderChartLog(false);
        // The bar chart's four bars and the histogram's four risers are the only boxes after the
        // paper.
        Assert.Equal(new[] { 4, 4 }, Boxes(log).Select(b => b.Length).ToArray());
        Assert.Equal(3, Wedges(log).Length);
        Assert.Matches("(?m)^ pL +Shape = 4 2", log);
        // The three charts with axes each have their own origin and scale.
        Assert.Equal(3, Count(log, "OriginScale"));
    }

    // ---------------------------------------------------------------- the rules

    [Fact]
    public void StackedBarsReachTheTotalOfTheirRow()
    {
        SharpPlot chart = new SharpPlot();
        chart.BarChartStyle = BarChartStyles.StackedBars;
        // The stack totals are 3+4+1=8, 5+1+1=7, 2+6+1=9 and 8+3+1=12, matching totals below.
        chart.DrawBarChart(new double[][] { new double[] { 3, 5, 2, 8 }, new double[] { 4, 1, 6, 3 }, new double[] { 1, 1, 1, 1 } });
        string log = chart.RenderChartLog(false);
        // y0 is the value at the axis origin.
        double y0 = OriginScale(log)[1];
        double[][][] bars = Boxes(log);
        double[] totals = { 8, 7, 9, 12 };
        for (int k = 0; k < 4; k++)
        {
            // Each segment starts where the one below ends, and the top ones stand as high as the
            // totals above the origin of the axis.
            Assert.Equal(bars[0][k][3], bars[1][k][1], 1);
            Assert.Equal(bars[1][k][3], bars[2][k][1], 1);
            // Dividing by the tallest stack (k = 3, total 12) cancels the scale. With y0 = 0, for
            // example, the first stack's top must reach 8/12 ≈ 0.67 of the last one's.
            Assert.Equal((totals[k] - y0) / (totals[3] - y0), bars[2][k][3] / bars[2][3][3], 2);
        }
    }

    /// <summary>
    /// from and to pick the box edges along the value axis: y1 and y2 (1, 3) for upright bars, and
    /// x1 and x2 (0, 2) for horizontal ones.
    /// </summary>
    [Theory]
    [InlineData(BarChartStyles.StackedBars, 1, 3)]
    [InlineData(BarChartStyles.StackedBars | BarChartStyles.Horizontal, 0, 2)]
    public void AMissingValueAddsNothingToItsStack(BarChartStyles style, int from, int to)
    {
        SharpPlot chart = new SharpPlot();
        chart.BarChartStyle = style;
        // The axis starts at 4, above 0, so the missing value must not take the axis origin.
        chart.DrawBarChart(new double[][] { new double[] { 5, 6, 7 }, new double[] { 1, double.NaN, 2 } });
        double[][][] bars = Boxes(chart.RenderChartLog(false));
        // In category 1 the second series is NaN, so its segment must start and end at the top of
        // the 6 below it, giving a zero-length box.
        Assert.Equal(bars[0][1][to], bars[1][1][from], 1);
        Assert.Equal(bars[0][1][to], bars[1][1][to], 1);
    }

    [Fact]
    public void HistogramCountsTheValuesOfEachClass()
    {
        SharpPlot chart = new SharpPlot();
        chart.HistogramStyle = HistogramStyles.Risers | HistogramStyles.ValueTags;
        // Each class is half a unit wide.
        chart.ClassInterval = 0.5;
        // Classes from 1 to 1.5, 1.5 to 2, ...: a value on an edge falls in the class above it.
        chart.DrawHistogram(new[] { 1.2, 1.4, 1.5, 2.9, 2.6, 2.75, 1.1, double.NaN });
        string log = chart.RenderChartLog(false);
        // The counts are 1.2, 1.4 and 1.1 in the first class; 1.5 alone in the second; none in the
        // third; and 2.9, 2.6 and 2.75 in the fourth. The NaN is not counted.
        Assert.Equal(new[] { "3", "1", "0", "3" }, AllTextsAfter(log, "Data value labels"));
        double[] scale = OriginScale(log);
        double[][] bars = Boxes(log).Single();
        // A box's x in points is turned back into data units as the origin plus x over the
        // points-per-unit scale, which gives the class edges.
        Assert.Equal(new[] { 1.0, 1.5, 2, 2.5 }, bars.Select(b => Math.Round(scale[0] + b[0] / scale[2], 2)).ToArray());
        Assert.Equal(new[] { 1.5, 2, 2.5, 3 }, bars.Select(b => Math.Round(scale[0] + b[2] / scale[2], 2)).ToArray());
        // The same conversion on y2 turns each riser's height back into its count.
        Assert.Equal(new[] { 3.0, 1, 0, 3 }, bars.Select(b => Math.Round(scale[1] + b[3] / scale[3], 1)).ToArray());
    }

    [Fact]
    public void NormalCurveHasTheAreaOfTheBars()
    {
        double[] data = new double[400];
        // The fixed seed keeps the sample the same on every run. The Box–Muller step gives normal
        // values with mean 20 and deviation 4, and because 1 − NextDouble lies in (0, 1], the
        // logarithm never sees zero.
        Random random = new Random(7);
        for (int i = 0; i < data.Length; i++)
            data[i] = 20 + 4 * Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
        SharpPlot chart = new SharpPlot();
        chart.HistogramStyle = HistogramStyles.Risers | HistogramStyles.NormalCurve;
        chart.ClassInterval = 2;
        chart.DrawHistogram(data);
        string log = chart.RenderChartLog(false);
        // Both areas in square points, the bars' from their boxes, the curve's by trapezoids.
        double bars = Boxes(log).Single().Sum(b => (b[2] - b[0]) * (b[3] - b[1]));
        // The curve's values alternate x and y.
        double[] points = Numbers(Regex.Match(log, "(?m)^ pL +Shape = 101 2  Value = ([-0-9. ]+)").Groups[1].Value);
        double curve = 0;
        // Each step adds the trapezoid between two consecutive points, width times mean height,
        // with heights counted from y = 0.
        for (int i = 2; i < points.Length; i += 2)
            curve += (points[i] - points[i - 2]) * (points[i + 1] + points[i - 1]) / 2;
        // The curve's area must match the bars' area to within one percent.
        Assert.InRange(curve / bars, 0.99, 1.01);
    }

    [Fact]
    public void PieSliceAnglesAreInProportionToTheValues()
    {
        SharpPlot chart = new SharpPlot();
        chart.PieStartAngle = 30;
        chart.DrawPieChart(new[] { 10.0, 5, double.NaN, 25 });
        double[][] wedges = Wedges(chart.RenderChartLog(false));
        // Clockwise from 30 degrees past 12 o'clock; the missing value gives an empty slice.
        Assert.Equal(new[] { 60.0, -30, -75, -75 }, wedges.Select(w => Math.Round(w[4], 6)).ToArray());
        // The total of 40 gives 9 degrees per unit, so the spans are 90, 45, 0 and 225. Index 4 is
        // each slice's to angle, counted anticlockwise from 3 o'clock, so 30 degrees past 12
        // o'clock is 60. The first slice runs down to −30, the second to −75, the empty NaN slice
        // sits at −75, and the last reaches −300.
        Assert.Equal(new[] { 90.0, 45, 0, 225 }, wedges.Select(w => Math.Round(w[4] - w[3], 6)).ToArray());
    }

    [Fact]
    public void RoseDiagramSlicesShareTheAngleAndTheirAreasFollowTheValues()
    {
        SharpPlot chart = new SharpPlot();
        chart.PieChartStyle = PieChartStyles.RoseDiagram;
        chart.DrawPieChart(new[] { 4, 1, 9 });
        double[][] wedges = Wedges(chart.RenderChartLog(false));
        // Three slices share the circle at 120 degrees each.
        Assert.All(wedges, w => Assert.Equal(120, w[4] - w[3], 6));
        // The radii go as square roots, √4:√1:√9 = 2:1:3, or 2/3, 1/3 and 1 of the largest. Each
        // area, proportional to r² at an equal angle, therefore follows the value.
        Assert.Equal(new[] { 2.0 / 3, 1.0 / 3, 1 }.Select(r => Math.Round(r, 6)), wedges.Select(w => Math.Round(w[2] / wedges[2][2], 6)));
    }

    [Fact]
    public void FarthestFirstLaysTheSlicesOutFromTheLargest()
    {
        SharpPlot chart = new SharpPlot();
        chart.PieChartStyle = PieChartStyles.FarthestFirst;
        chart.DrawPieChart(new[] { 10, 30, 20, 40 });
        // The total of 100 gives 3.6 degrees per unit. The 40 slice runs from 90 down to −54, the
        // 30 slice follows to −162, the 20 slice to −234, and the 10 slice ends at −270, so the
        // slices go clockwise in falling size.
        double[][] wedges = Wedges(chart.RenderChartLog(false));
        // The slices are drawn in the order given, and the largest starts at 12 o'clock.
        Assert.Equal(new[] { -234.0, -54, -162, 90 }, wedges.Select(w => Math.Round(w[4], 6)));
    }

    [Fact]
    public void TwoCircleVennAreasFollowTheRegions()
    {
        SharpPlot chart = new SharpPlot();
        chart.VennDiagramStyle = VennDiagramStyles.Filled;
        chart.DrawVennDiagram(new[] { 30, 10, 10 });
        // Index 2 of each wedge is the circle's radius.
        double[][] circles = Wedges(chart.RenderChartLog(false));
        // The circles hold 30+10 and 10+10, so their radii are as the square roots of 40 and 20.
        Assert.Equal(Math.Sqrt(2), circles[0][2] / circles[1][2], 6);
    }
}
