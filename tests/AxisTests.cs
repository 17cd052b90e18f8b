/*
 * These tests check SharpPlot axes, labels and drawing against the text log from
 * RenderChartLog(false), not against an image. TextsAfter finds a comment line that names a part
 * of the chart and returns the quoted strings of the next ptxt row. Rows reads the first Shape
 * number of every row of one instruction, and Count counts plain occurrences of a string. The
 * first group draws whole charts. The second group tests the rules under them: autoscaling, set
 * ranges, missing values, log and date axes, intercepts, tables and keys.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Garvirel;
using Xunit;

public class AxisTests
{
    /// <summary>The texts of the first ptxt after the first comment line holding note.</summary>
    static string[] TextsAfter(string log, string note)
    {
        string[] lines = log.Split('\n');
        // Only comment lines count, so a data text that holds the note cannot match.
        int at = Array.FindIndex(lines, line => line.StartsWith("//") && line.Contains(note));
        Assert.True(at >= 0, "no \"" + note + "\" in the chart log");
        // First throws if no ptxt row follows the comment.
        string ptxt = lines.Skip(at + 1).First(line => line.StartsWith(" ptxt"));
        // The 7 skips the characters of "text = ".
        string texts = ptxt.Substring(ptxt.IndexOf("text = ") + 7);
        // Each quoted string becomes one entry, so "1","4" gives 1 and 4.
        return Regex.Matches(texts, "\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
    }

    static string[] YLabels(string log) => TextsAfter(log, "for Y-axis labels");

    static string[] XLabels(string log) => TextsAfter(log, "for X-axis labels");

    /// <summary>The number of rows of each instruction op in the log, for example the markers of each pM.</summary>
    static int[] Rows(string log, string op)
    {
        // Multiline mode anchors each match at a line start, with the op after a single space.
        // Only the first number after Shape is taken, so " pM  Shape = 3 3" gives 3.
        return Regex.Matches(log, "^ " + op + " +Shape = (\\d+)", RegexOptions.Multiline).Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
    }

    static int Count(string log, string text) => Regex.Matches(log, Regex.Escape(text)).Count;

    // ---------------------------------------------------------------- the jobs

    [Fact]
    public void LineGraphOfZeroToHundredLabelsBothEndsAndTheCaption()
    {
        SharpPlot chart = new SharpPlot();
        chart.YCaption = "Sales";
        chart.DrawLineGraph(new double[] { 0, 20, 50, 100 });
        string log = chart.RenderChartLog(false);
        string[] y = YLabels(log);
        // The data runs from 0 to 100, so the Y labels start at 0 and end at 100.
        Assert.Equal("0", y.First());
        Assert.Equal("100", y.Last());
        // With no X values given, the four points sit at positions 1 to 4.
        Assert.Equal(new[] { "1", "2", "3", "4" }, XLabels(log));
        Assert.Equal(new[] { "Sales" }, TextsAfter(log, "Y-Caption"));
        // One polyline row holds all four points.
        Assert.Contains(4, Rows(log, "pL"));
    }

    [Fact]
    public void LineGraphOfTwoSeriesAgainstXValuesScalesXToThem()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawLineGraph(new double[][] { new double[] { 3, 7, 2, 9, 4 }, new double[] { 1, 2, 6, 3, 8 } }, new double[] { 10, 20, 30, 40, 50 });
        string log = chart.RenderChartLog(false);
        // The shared X values become the X labels.
        Assert.Equal(new[] { "10", "20", "30", "40", "50" }, XLabels(log));
        // The data spans 1 to 9, which rounds out to 0 to 10 in steps of 2.
        Assert.Equal(new[] { "0", "2", "4", "6", "8", "10" }, YLabels(log));
        // One endseries per series.
        Assert.Equal(2, Count(log, " endseries"));
    }

    [Fact]
    public void ScatterPlotOfCategoriesLabelsEachCategoryAtItsPoint()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawScatterPlot(new double[] { 5, 12, 7, 3 }, new[] { "Apples", "Pears", "Plums", "Figs" });
        string log = chart.RenderChartLog(false);
        // The category names become the X labels, in their given order.
        Assert.Equal(new[] { "Apples", "Pears", "Plums", "Figs" }, XLabels(log));
        // A single marker row holds all four points.
        Assert.Equal(new[] { 4 }, Rows(log, "pM"));
    }

    [Fact]
    public void ScatterPlotOnLogAxesTicksAtPowersOfTen()
    {
        SharpPlot chart = new SharpPlot();
        chart.ScatterPlotStyle = ScatterPlotStyles.LogAxes;
        chart.DrawScatterPlot(new double[] { 3, 40, 700, 9000 }, new double[] { 1, 5, 20, 300 });
        string log = chart.RenderChartLog(false);
        // The first array is the Y data, from 3 to 9000, so the ticks reach 10000. The X data,
        // from 1 to 300, gets ticks up to 1000.
        Assert.Equal(new[] { "1", "10", "100", "1000", "10000" }, YLabels(log));
        Assert.Equal(new[] { "1", "10", "100", "1000" }, XLabels(log));
    }

    [Fact]
    public void MinMaxChartDrawsAStickAtEachPosition()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawMinMaxChart(new double[] { 10, 14, 12, 18 }, new double[] { 4, 6, 3, 9 });
        string log = chart.RenderChartLog(false);
        Assert.Equal(new[] { "1", "2", "3", "4" }, XLabels(log));
        // The data spans 3 to 18, which gives 0 to 20 in steps of 5.
        Assert.Equal(new[] { "0", "5", "10", "15", "20" }, YLabels(log));
        // One pT row holds one stick for each of the four positions.
        Assert.Contains(4, Rows(log, "pT"));
    }

    [Fact]
    public void XBarChartDrawsABarAtEachXValue()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawXBarChart(new double[] { 3, 5, 2, 8 }, new double[] { 1, 2, 4, 7 });
        string log = chart.RenderChartLog(false);
        // Past the first pB row, exactly one pB row remains, and it holds the four bars.
        Assert.Equal(new[] { 4 }, Rows(log, "pB").Skip(1).ToArray());
        // The bars are a width wide, so the axis reaches a step beyond the outer ones.
        Assert.Equal("0", XLabels(log).First());
        Assert.Equal("8", XLabels(log).Last());
    }

    [Fact]
    public void StepChartStepsAlongTheStartValues()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawStepChart(new double[] { 3, 5, 2 }, new double[] { 0, 10, 25, 40 });
        string log = chart.RenderChartLog(false);
        // The four X values are the edges of the three steps, and 0 to 40 is labelled every 10.
        Assert.Equal(new[] { "0", "10", "20", "30", "40" }, XLabels(log));
        // Three steps of two points each.
        Assert.Contains(6, Rows(log, "pL"));
    }

    [Fact]
    public void PolarChartLabelsTheRadius()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawPolarChart(new double[] { 3, 5, 2, 8, 6, 4 });
        string log = chart.RenderChartLog(false);
        // The radius labels, for values from 2 to 8, appear without a 0.
        Assert.Equal(new[] { "2", "4", "6", "8" }, TextsAfter(log, "Y-axis labels"));
    }

    [Fact]
    public void TriangleMarksEachSample()
    {
        SharpPlot chart = new SharpPlot();
        chart.TriangleStyle = TriangleStyles.Markers;
        // Each sample's three parts add up to 1, for example 0.2 + 0.5 + 0.3. Each sample gives
        // one of the three markers.
        chart.DrawTriangle(new double[] { 0.2, 0.3, 0.5 }, new double[] { 0.5, 0.3, 0.1 }, new double[] { 0.3, 0.4, 0.4 });
        Assert.Equal(new[] { 3 }, Rows(chart.RenderChartLog(false), "pM"));
    }

    [Fact]
    public void NumericTableHasAColumnPerArrayAndMarksMissingValues()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawTable(new double[][] { new double[] { 1, 2, 3 }, new double[] { 4, 5 } });
        string log = chart.RenderChartLog(false);
        string[] rows = Regex.Matches(log, "^ ptxt .*text = (.*)$", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value.Trim()).ToArray();
        // Each ptxt row is one table row across both columns. The second column is one value
        // short, so its last cell shows ---.
        Assert.Equal(new[] { "\"1\",\"4\"", "\"2\",\"5\"", "\"3\",\"---\"" }, rows);
    }

    [Fact]
    public void StringTableHasAColumnPerArray()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawTable(new string[][] { new[] { "a", "b" }, new[] { "c", "d" } });
        string log = chart.RenderChartLog(false);
        Assert.Contains("text = \"a\",\"c\"", log);
        Assert.Contains("text = \"b\",\"d\"", log);
    }

    [Fact]
    public void KeyShowsTheKeyTextForEachSeries()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetKeyText(new[] { "North", "South" });
        chart.DrawMinMaxChart(new double[] { 10, 14 }, new double[] { 4, 6 });
        chart.DrawMinMaxChart(new double[] { 8, 9 }, new double[] { 2, 3 });
        chart.DrawKey();
        // The two key texts appear together in one ptxt row, one for each of the two charts.
        Assert.Contains("text = \"North\",\"South\"", chart.RenderChartLog(false));
    }

    [Fact]
    public void ValueTagsAreWrittenAtThePoints()
    {
        SharpPlot chart = new SharpPlot();
        chart.LineGraphStyle = LineGraphStyles.ValueTags;
        chart.SetValueTags(new[] { "one", "two", "three" });
        chart.DrawLineGraph(new double[] { 5, 9, 7 });
        // The three tags are written in one row, in point order.
        Assert.Contains("text = \"one\",\"two\",\"three\"", chart.RenderChartLog(false));
    }

    [Fact]
    public void RangesTickMarksAndLabelsSetByTheCallerAppearOnTheAxes()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetXRange(0, 12);
        chart.SetXTickMarks(3);
        chart.SetXLabels(new[] { "Q0", "Q1", "Q2", "Q3", "Q4" });
        chart.SetYRange(-50, 150);
        chart.SetYTickMarks(50);
        // The third array places the sticks at x = 2, 6 and 10.
        chart.DrawMinMaxChart(new double[] { 10, 90, 40 }, new double[] { -20, 30, 0 }, new double[] { 2, 6, 10 });
        string log = chart.RenderChartLog(false);
        // The range 0 to 12 with ticks every 3 gives five ticks, 0, 3, 6, 9 and 12, which take the
        // five given labels.
        Assert.Equal(new[] { "Q0", "Q1", "Q2", "Q3", "Q4" }, XLabels(log));
        // The range -50 to 150 with ticks every 50 also gives five labels.
        Assert.Equal(new[] { "-50", "0", "50", "100", "150" }, YLabels(log));
    }

    [Fact]
    public void NewFrameStartsAChartWithItsOwnAxes()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawMinMaxChart(new double[] { 10, 14 }, new double[] { 4, 6 });
        chart.NewFrame();
        chart.SetYRange(0, 1000);
        chart.DrawMinMaxChart(new double[] { 800, 900 }, new double[] { 200, 300 });
        string log = chart.RenderChartLog(false);
        // Each frame writes its own Y labels.
        Assert.Equal(2, Count(log, "for Y-axis labels"));
        // The second frame uses its own range of 0 to 1000 in steps of 200, not the first frame's
        // scale.
        Assert.Contains("text = \"0\",\"200\",\"400\",\"600\",\"800\",\"1000\"", log);
    }

    [Fact]
    public void NewPageDrawsTheNextChartOnAPageOfItsOwn()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawMinMaxChart(new double[] { 10, 14 }, new double[] { 4, 6 });
        chart.NewPage();
        chart.DrawMinMaxChart(new double[] { 10, 14 }, new double[] { 4, 6 });
        string log = chart.RenderChartLog(false);
        // Each page ends with its own showpage.
        Assert.Equal(2, Count(log, " showpage"));
        Assert.Equal(2, Count(log, "for X-axis labels"));
    }

    [Fact]
    public void NewYAxisScalesTheSecondChartOnARightAxis()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawLineGraph(new double[] { 5, 9, 7, 3 });
        chart.NewYAxis();
        chart.YCaption = "Right";
        chart.DrawLineGraph(new double[] { 500, 900, 1700, 300 });
        string log = chart.RenderChartLog(false);
        string[] lines = log.Split('\n');
        // The last Y label block belongs to the axis made by NewYAxis.
        int second = Array.FindLastIndex(lines, line => line.Contains("for Y-axis labels"));
        string ptxt = lines.Skip(second).First(line => line.StartsWith(" ptxt"));
        // Left-aligned labels from 200 to 1800 stand to the right of the second axis.
        Assert.Contains("align = 0 ", ptxt);
        // The second series spans 300 to 1700, so its axis runs from 200 to 1800.
        Assert.Contains("\"200\"", ptxt);
        Assert.Contains("\"1800\"", ptxt);
        Assert.Contains("text = \"Right\"", log);
    }

    [Fact]
    public void RedrawAxesDrawsTheSetRangesWithoutData()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetXRange(0, 10);
        chart.SetYRange(0, 50);
        chart.XCaption = "Across";
        chart.RedrawAxes();
        string log = chart.RenderChartLog(false);
        // With no data, the axes come only from the set ranges: 0 to 10 in steps of 2 and 0 to 50
        // in steps of 10.
        Assert.Equal(new[] { "0", "2", "4", "6", "8", "10" }, XLabels(log));
        Assert.Equal(new[] { "0", "10", "20", "30", "40", "50" }, YLabels(log));
        Assert.Contains("text = \"Across\"", log);
        // Two axis lines, along the bottom and up the left of the plot region.
        Assert.Contains(2, Rows(log, "pT"));
    }

    // ---------------------------------------------------------------- the rules the jobs rest on

    [Fact]
    public void AutoscalingEndsAtTheRoundValuesEnclosingTheData()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawMinMaxChart(new double[] { 23, 67 }, new double[] { 13, 41 });
        string[] y = YLabels(chart.RenderChartLog(false));
        // The lowest value, 13, is rounded down to 10 and the highest, 67, is rounded up to 70.
        Assert.Equal("10", y.First());
        Assert.Equal("70", y.Last());
        // Steps of 1, 2 or 5 times a power of ten, here 10.
        Assert.Equal(new[] { "10", "20", "30", "40", "50", "60", "70" }, y);
    }

    [Fact]
    public void ForceZeroAndExactFitChangeTheEnds()
    {
        SharpPlot forced = new SharpPlot();
        forced.YAxisStyle = YAxisStyles.ForceZero;
        forced.DrawMinMaxChart(new double[] { 60, 67 }, new double[] { 51, 55 });
        // The lowest value is 51, yet the forced axis starts at 0.
        Assert.Equal("0", YLabels(forced.RenderChartLog(false)).First());
        SharpPlot exact = new SharpPlot();
        exact.XAxisStyle = XAxisStyles.ExactFit;
        exact.DrawMinMaxChart(new double[] { 60, 67 }, new double[] { 51, 55 }, new double[] { 1.5, 9.5 });
        string[] x = XLabels(exact.RenderChartLog(false));
        // ExactFit keeps the ends at the data, 1.5 and 9.5, without rounding them.
        Assert.Equal("1.5", x.First());
        Assert.Equal("9.5", x.Last());
    }

    [Fact]
    public void ASetRangeWinsOverTheData()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetYRange(0, 50);
        chart.DrawMinMaxChart(new double[] { 80, 30 }, new double[] { 10, 20 });
        // The data reaches 80, but the labels stop at the set 50.
        Assert.Equal(new[] { "0", "10", "20", "30", "40", "50" }, YLabels(chart.RenderChartLog(false)));
    }

    [Fact]
    public void ClockFaceMiddleLabelsRunRoundTheDialInOrder()
    {
        SharpPlot chart = new SharpPlot();
        chart.PolarChartStyle = PolarChartStyles.ClockFace;
        chart.XAxisStyle = XAxisStyles.MiddleLabels;
        chart.DrawPolarChart(new double[] { 3, 5, 2, 8, 6, 4 }, new double[] { 0, 4, 8, 12, 16, 20 });
        string log = chart.RenderChartLog(false);
        // 01:00 to 11:00 sit on the right half of the dial (text starts at its spot), 12:00 to 23:00 on the left.
        string[] align = Regex.Matches(log, "^ ptxt .*align = (\\S+) .*text = \"\\d\\d:00\"", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(Enumerable.Repeat("0", 11).Concat(Enumerable.Repeat("1", 12)), align);
    }

    [Fact]
    public void InvertedPolarChartPutsTheTopTickAtTheCentreAndSkipsMissingValues()
    {
        SharpPlot chart = new SharpPlot();
        chart.PolarChartStyle = PolarChartStyles.Markers;
        chart.YAxisStyle = YAxisStyles.InvertAxis;
        chart.SetYRange(10, 50);
        chart.DrawPolarChart(new double[] { 50, 10, 50, chart.MissingValue });
        // Three markers, and both values of 50 at the same spot, the centre.
        Assert.Matches("(?m)^ pM +Shape = 3 3  Values = 1 (\\S+ \\S+) 1 \\S+ \\S+ 1 \\1\\s*$", chart.RenderChartLog(false));
    }

    [Fact]
    public void PointsBeyondASetXRangeGetNoRisersAndTheInlineKeyStillFindsItsSeries()
    {
        SharpPlot chart = new SharpPlot();
        chart.ScatterPlotStyle = ScatterPlotStyles.Risers;
        chart.SetXRange(0, 5);
        // The second array is X. The points at x = 6 and 8 lie past the range end of 5, so only
        // four risers are drawn.
        chart.DrawScatterPlot(new double[] { 1, 3, 2, 5, 4, 6 }, new double[] { 1, 2, 3, 4, 6, 8 });
        Assert.Contains(4, Rows(chart.RenderChartLog(false), "pT"));

        chart = new SharpPlot();
        chart.KeyStyle = KeyStyles.InlineWithData;
        chart.SetKeyText(new[] { "North" });
        chart.ScatterPlotStyle = ScatterPlotStyles.Clipped;
        chart.SetXRange(0, 5);
        chart.DrawScatterPlot(new double[] { 2, 1, 3, 2, 4, 2 }, new double[] { 1, 2, 3, 4, 6, 8 });
        chart.DrawKey();
        // Some points lie outside the range and are clipped, yet the inline key still writes its
        // text.
        Assert.Contains("text = \"North\"", chart.RenderChartLog(false));
    }

    [Fact]
    public void ARangeOfOneValueRunsFromZeroToIt()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetYRange(40, 40);
        chart.RedrawAxes();
        string[] y = YLabels(chart.RenderChartLog(false));
        // A range from 40 to 40 is widened down to 0.
        Assert.Equal("0", y.First());
        Assert.Equal("40", y.Last());
    }

    [Fact]
    public void LogAxisTicksArePowersOfTen()
    {
        SharpPlot chart = new SharpPlot();
        chart.YAxisStyle = YAxisStyles.LogScale;
        chart.SetYRange(1, 100000);
        chart.SetXRange(0, 5);
        chart.RedrawAxes();
        // The range 1 to 100000 gives the six powers of ten between them.
        Assert.Equal(new[] { "1", "10", "100", "1000", "10000", "100000" }, YLabels(chart.RenderChartLog(false)));
    }

    [Fact]
    public void MissingValuesAreNotPlottedNorScaled()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawMinMaxChart(new double[] { 10, double.NaN, 12, 32768 }, new double[] { 4, 6, 3, 9 });
        string log = chart.RenderChartLog(false);
        // Only the two whole rows are drawn, and the axis reaches to their 12, not to 32768.
        Assert.Equal("12", YLabels(log).Last());
        Assert.Contains(2, Rows(log, "pT"));
    }

    [Fact]
    public void MissingValuesStayMissingOnAnInvertedAxis()
    {
        SharpPlot chart = new SharpPlot();
        chart.YAxisStyle = YAxisStyles.InvertAxis;
        chart.DrawLineGraph(new double[] { 1, 5, double.NaN, 9 });
        string log = chart.RenderChartLog(false);
        // The axis runs down from 0 to 10, and the line joins the three values there are.
        Assert.Equal(new[] { "10", "8", "6", "4", "2", "0" }, YLabels(log));
        // The polyline skips the NaN and joins the other three values.
        Assert.Contains(3, Rows(log, "pL"));
    }

    [Fact]
    public void AnEmptyChartKeepsItsAxes()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawMinMaxChart(new double[0]);
        string log = chart.RenderChartLog(false);
        // With no data, both axes fall back to a range that ends at 100.
        Assert.Equal("100", YLabels(log).Last());
        Assert.Equal("100", XLabels(log).Last());
    }

    [Fact]
    public void AxesCrossAtTheInterceptsAndTheLabelThereIsLeftOut()
    {
        SharpPlot chart = new SharpPlot();
        chart.XIntercept = 0;
        chart.YIntercept = 0;
        chart.SetXRange(-4, 6);
        chart.SetYRange(-6, 8);
        chart.RedrawAxes();
        string log = chart.RenderChartLog(false);
        // The label at each crossing point, 0, is left out.
        Assert.DoesNotContain("0", XLabels(log));
        Assert.DoesNotContain("0", YLabels(log));
        // The x axis runs along y = 0, which is 6/14 of the way up the plot region.
        Assert.Matches("pT +Shape = 2 4  Values = 0 96.9 370 96.9 148 0 148 226", log);
    }

    [Fact]
    public void GridLinesDatumLinesAndZonesFollowTheScale()
    {
        SharpPlot chart = new SharpPlot();
        chart.YAxisStyle = YAxisStyles.GridLines;
        chart.SetXRange(0, 10);
        chart.SetYRange(0, 100);
        chart.SetYDatumLines(new double[] { 50 });
        chart.SetXZones(new Zone(2, 4, Color.Yellow));
        chart.RedrawAxes();
        string log = chart.RenderChartLog(false);
        // The hGrid row comes from the GridLines style.
        Assert.Contains("hGrid ", log);
        // 50 on a 0 to 100 axis is half of the 226-unit height, so the datum line is at 113.
        Assert.Matches("Y Datum line[\\s\\S]*pT +Shape = 1 4  Values = 0 113 370 113", log);
        // The zone 2 to 4 on a 0 to 10 axis runs from 0.2·370 = 74 to 0.4·370 = 148, over the full
        // height.
        Assert.Matches("X zone follows[\\s\\S]*pB +Shape = 1 4  Value = 74 0 148 226", log);
    }

    [Fact]
    public void SpannedLabelsWriteARepeatedLineOnce()
    {
        SharpPlot chart = new SharpPlot();
        chart.XAxisStyle = XAxisStyles.SpannedLabels;
        chart.SetXRange(1, 5);
        chart.SetXTickMarks(1);
        chart.SetXLabels(new string[][] { new[] { "Q1", "Q2", "Q3", "Q1", "Q2" }, new[] { "2023", "2023", "2023", "2024", "2024" } });
        chart.RedrawAxes();
        string[] x = XLabels(chart.RenderChartLog(false));
        // The repeated year in the second label line is written once for its whole run, while each
        // quarter is written once.
        Assert.Equal(1, x.Count(text => text == "2023"));
        Assert.Equal(1, x.Count(text => text == "2024"));
        Assert.Equal(5, x.Count(text => text.StartsWith("Q")));
    }

    [Fact]
    public void DateAxesTickOnTheFirstOfTheMonthOrYear()
    {
        SharpPlot chart = new SharpPlot();
        chart.XAxisStyle = XAxisStyles.Date | XAxisStyles.AnnualTicks;
        chart.XDateFormat = "yyyy-MM-dd";
        // ToOADate turns the dates into the day numbers the range takes.
        chart.SetXRange(new DateTime(2019, 3, 1).ToOADate(), new DateTime(2022, 1, 1).ToOADate());
        chart.RedrawAxes();
        // The first label is the range start. After it, the annual ticks fall on each first of
        // January up to the range end.
        Assert.Equal(new[] { "2019-03-01", "2020-01-01", "2021-01-01", "2022-01-01" }, XLabels(chart.RenderChartLog(false)));
    }

    [Fact]
    public void SpannedTableKeepsItsCaptionAndColumnTitles()
    {
        SharpPlot chart = new SharpPlot();
        chart.YCaption = "Region";
        chart.TableStyle = TableStyles.Spanned;
        chart.SetXLabels(new[] { "Alpha", "Beta" });
        chart.DrawTable(new double[][] { new double[] { 1, 2 }, new double[] { 3, 4 } });
        string log = chart.RenderChartLog(false);
        // The Spanned style keeps the Y caption.
        Assert.Equal(new[] { "Region" }, TextsAfter(log, "Y Caption"));
        chart = new SharpPlot();
        chart.TableStyle = TableStyles.Spanned;
        chart.SetXLabels(new[] { "Alpha", "Beta" });
        chart.DrawTable(new double[][] { new double[] { 1, 2 }, new double[] { 3, 4 } });
        // A second chart without a caption checks the column titles on their own.
        Assert.Equal(new[] { "Alpha", "Beta" }, TextsAfter(chart.RenderChartLog(false), "Column titles"));
    }

    [Fact]
    public void SpanningTableHeadingSharesItsWidthAcrossItsColumns()
    {
        SharpPlot spanned = new SharpPlot();
        spanned.TableStyle = TableStyles.Spanned;
        spanned.SetXLabels(new[] { "A long group heading\nQ1", "A long group heading\nQ2" });
        spanned.DrawTable(new double[][] { new double[] { 1, 2 }, new double[] { 3, 4 } });
        SharpPlot plain = new SharpPlot();
        plain.SetXLabels(new[] { "A long group heading\nQ1", "A long group heading\nQ2" });
        plain.DrawTable(new double[][] { new double[] { 1, 2 }, new double[] { 3, 4 } });
        // The page width is read from the new papersize in the setbbx row.
        double Width(SharpPlot chart) => double.Parse(Regex.Match(chart.RenderChartLog(false), "setbbx +new papersize = (\\S+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
        // The two labels share their first line. Spanned writes that line once across both
        // columns, so the table needs more than 50 units less width.
        Assert.True(Width(spanned) < Width(plain) - 50);
    }

    [Fact]
    public void TableShrunkToItsWidthKeepsItsTopUnderTheHeading()
    {
        SharpPlot chart = new SharpPlot();
        chart.Heading = "Heading";
        chart.SetTablePosition(20, 300, 100);
        chart.TableStyle = TableStyles.Absolute;
        chart.SetXLabels(new[] { "Alpha", "Beta", "Gamma" });
        chart.SetYLabels(new[] { "North", "South" });
        chart.DrawTable(new double[][] { new double[] { 1, 2 }, new double[] { 3, 4 }, new double[] { 5, 6 } });
        string log = chart.RenderChartLog(false);
        double scale = double.Parse(Regex.Match(log, "scale +\\(x,y\\) = (\\S+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
        // The last translate row in the log is the one that places the table.
        double y = double.Parse(Regex.Matches(log, "translate +\\(x,y\\) = \\S+ (\\S+)").Cast<Match>().Last().Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
        Assert.True(scale < 1);
        // A point at height 300 keeps its height: 300·scale + (1 − scale)·300 = 300. For example,
        // a scale of 0.8 needs a translate of 60.
        Assert.Equal((1 - scale) * 300, y, 1);
    }

    [Fact]
    public void DataWindowBlanksTheRowsOutsideIt()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetDataWindow(new[] { 3, 6 });
        chart.DrawLineGraph(new double[] { 1, 3, 2, 5, 4, 6, 5, 7, 6, 8 });
        // The window 3 to 6 keeps four of the ten points.
        Assert.Contains(4, Rows(chart.RenderChartLog(false), "pL"));
        chart = new SharpPlot();
        chart.SetDataWindow(new[] { 3, 0 });
        chart.DrawLineGraph(new double[] { 1, 3, 2, 5, 4, 6, 5, 7, 6, 8 });
        // As the count shows, 3 with 0 keeps eight of the ten points, rows 3 to 10.
        Assert.Contains(8, Rows(chart.RenderChartLog(false), "pL"));
    }

    [Fact]
    public void LabelsAboveTheAxisReadDownInTheirOwnOrder()
    {
        SharpPlot chart = new SharpPlot();
        chart.XAxisStyle = XAxisStyles.DuplicateAxes;
        chart.SetXLabels(new[] { "Jan\n2020", "Feb\n2020", "Mar\n2021", "Apr\n2021" });
        chart.DrawBarChart(new double[] { 3, 5, 2, 6 });
        string[] x = XLabels(chart.RenderChartLog(false));
        // Of the last ten texts, the first five hold each label's second line and the last five
        // its first line. Each group is led by an empty text.
        Assert.Equal(new[] { "", "2020", "2020", "2021", "2021", "", "Jan", "Feb", "Mar", "Apr" }, x.Skip(x.Length - 10));
    }

    [Fact]
    public void ShrunkKeyWrapsAtTheFrameWidth()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetKeyText(new[] { "North region sales figures", "South region sales figures", "East region sales figures", "West region sales figures" });
        chart.KeyStyle = KeyStyles.Vertical | KeyStyles.AutofitText;
        chart.SetKeyFrame(300, 300, 120, 60);
        chart.DrawLineGraph(new double[][] { new double[] { 1, 3, 2 }, new double[] { 2, 4, 3 }, new double[] { 3, 1, 4 }, new double[] { 4, 2, 1 } });
        chart.DrawKey();
        // AutofitText writes the key text at font size 8.5 so that it fits the 120-wide frame.
        Assert.Contains("fs = 8.5  text = \"North region sales figures\"", chart.RenderChartLog(false));
    }
}
