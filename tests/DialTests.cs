/*
 * Tests the dial chart by drawing dials and then reading back the chart log that
 * RenderChartLog(false) produces. The helpers parse that log: Numbers pulls the numbers from one
 * line, Lines, Needles, ILabels and Wedges pick out the lines after marker comments or series
 * boundaries, and Angle and AssertAngle turn a needle's end points into a direction in degrees.
 * The first group of tests covers whole jobs such as several needles, zones, arrowheads and
 * multiples. The second pins down the geometry, in which the default scale spans 288 degrees
 * clockwise from 234 to -54, plus clamping, labels, tick placement and interaction with other
 * charts.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Garvirel;
using Xunit;

public class DialTests
{
    /// <summary>The numbers after the first '=' of a chart log line: for pL, pT and pTile the shape and then the values.</summary>
    static double[] Numbers(string line)
    {
        // Everything after the first '=' is kept; the words are split on spaces and carriage
        // returns, and only words made purely of digits, dots and an optional leading minus
        // survive. For " pT Shape = 9 4 ..." the result starts 9, 4 and then the coordinates,
        // which is why callers skip two.
        string values = line.Substring(line.IndexOf('=') + 1);
        return values.Split(new[] { ' ', '\r' }, StringSplitOptions.RemoveEmptyEntries)
            .Where(word => Regex.IsMatch(word, "^-?[0-9.]+$"))
            .Select(word => double.Parse(word, CultureInfo.InvariantCulture)).ToArray();
    }

    /// <summary>The lines of the log that start with op, such as " pL" or "//".</summary>
    static string[] Lines(string log, string op) => log.Split('\n').Where(line => line.StartsWith(op)).ToArray();

    static int Count(string log, string text) => Regex.Matches(log, Regex.Escape(text)).Count;

    /// <summary>
    /// The needle of each series, in series order: its pL {x1,y1,x2,y2} from the centre to the
    /// tip, or null for a series that drew none.
    /// </summary>
    static double[][] Needles(string log)
    {
        string[] lines = log.Split('\n');
        // One entry per " setseries" line in log order. The search for a " pL" runs from the
        // setseries line up to the next " endseries", so a needle from a later series is never
        // taken, and a series without one gives null rather than being dropped.
        return Enumerable.Range(0, lines.Length).Where(i => lines[i].StartsWith(" setseries")).Select(i =>
        {
            string pL = lines.Skip(i).TakeWhile(line => !line.StartsWith(" endseries")).FirstOrDefault(line => line.StartsWith(" pL"));
            return pL == null ? null : Numbers(pL).Skip(2).ToArray();
        }).ToArray();
    }

    /// <summary>The direction of a needle in degrees anticlockwise from three o'clock, from -180 to 180.</summary>
    static double Angle(double[] needle) => Math.Atan2(needle[3] - needle[1], needle[2] - needle[0]) * 180 / Math.PI;

    /// <summary>That a needle points in the direction degrees (anticlockwise from three o'clock), to a fifth of a degree.</summary>
    static void AssertAngle(double degrees, double[] needle)
    {
        // C# % keeps the sign of the dividend, so 540 is added before the second % to wrap the
        // difference into -180 to 180. For example, an expected 234 against an Angle of -126 gives
        // -360, then 0, then 540, then 180, and finally an offset of 0.
        double off = ((Angle(needle) - degrees) % 360 + 540) % 360 - 180;
        Assert.True(Math.Abs(off) < 0.2, "the needle points at " + Angle(needle) + " degrees, not " + degrees);
    }

    /// <summary>The texts of the I-axis labels, one ptxt each, in tick order.</summary>
    static string[] ILabels(string log)
    {
        string[] lines = log.Split('\n');
        // Only the first block of I-axis labels is read; with several dials, the tests count the
        // marker comments instead.
        int at = Array.FindIndex(lines, line => line.StartsWith("//") && line.Contains("for I-axis labels"));
        Assert.True(at >= 0, "no I-axis labels in the chart log");
        // Any settext lines after the marker are skipped and the consecutive ptxt lines are taken.
        // Each label is all the quoted strings after "text = ", joined with newlines, so a label
        // on several lines stays one entry.
        return lines.Skip(at + 1).SkipWhile(line => line.StartsWith(" settext")).TakeWhile(line => line.StartsWith(" ptxt"))
            .Select(line => string.Join("\n", Regex.Matches(line.Substring(line.IndexOf("text = ")), "\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value))).ToArray();
    }

    /// <summary>The wedges that follow each comment line holding note: {x, y, r, from, to}.</summary>
    static double[][] Wedges(string log, string note)
    {
        string[] lines = log.Split('\n');
        // For each matching comment, First takes the next wedge line after it and fails the test
        // if there is none; Numbers then gives centre x, centre y, radius, start angle and end
        // angle.
        return Enumerable.Range(0, lines.Length).Where(i => lines[i].StartsWith("//") && lines[i].Contains(note))
            .Select(i => lines.Skip(i + 1).First(line => line.StartsWith(" wedge"))).Select(Numbers).ToArray();
    }

    // ---------------------------------------------------------------- the jobs

    [Fact]
    public void DialOfOneValueDrawsOneNeedleOnTheAutoscaledScale()
    {
        SharpPlot chart = new SharpPlot();
        chart.DrawDialChart(new double[] { 37 });
        string log = chart.RenderChartLog(false);
        // 37 autoscales to a 0 to 40 range marked every 5, giving nine labels.
        Assert.Equal(new[] { "0", "5", "10", "15", "20", "25", "30", "35", "40" }, ILabels(log));
        Assert.Single(Needles(log));
        // The scale is an arc from 0 at the lower left round the top to 40 at the lower right,
        // with a tick at each label.
        double[] arc = Wedges(log, "I axis").Single();
        // The arc runs from -54 to 234 degrees, a span of 288, and the pT shape of 9 by 4 is nine
        // ticks of four coordinates each.
        Assert.Equal(new[] { -54.0, 234.0 }, arc.Skip(3).Take(2));
        Assert.Contains("pT            Shape = 9 4", log);
        Assert.Equal(1, Count(log, "Dial hub"));
    }

    [Fact]
    public void DialOfSeveralValuesDrawsANeedleEachInTheNextStyleWithAKeyEntry()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetKeyText(new[] { "Front", "Back", "Spare" });
        chart.DrawDialChart(new int[] { 37, 72, 91 });
        chart.DrawKey();
        string log = chart.RenderChartLog(false);
        Assert.Equal(3, Needles(log).Count(needle => needle != null));
        Assert.Equal(3, Count(log, " endseries"));
        // Each needle has a pen of its own colour, in the order of the colour cycle.
        string[] series = log.Split(new[] { " setseries" }, StringSplitOptions.None).Skip(1).ToArray();
        Assert.Contains("Color = Navy", series[0]);
        Assert.Contains("Color = Maroon", series[1]);
        Assert.Contains("Color = Teal", series[2]);
        Assert.Equal(3, Count(log, "Key - Line"));
        Assert.Contains("text = \"Front\",\"Back\",\"Spare\"", log);
    }

    [Fact]
    public void ZonesAreBandsAlongTheScaleCutToIt()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetIRange(0, 100);
        // The first zone is partly below the range and the third partly above it, so both are cut
        // to 0 and 100; the blue zone lies wholly outside 0 to 100.
        chart.SetIZones(new[] { new Zone(-10, 60, Color.LightGreen), new Zone(60, 85, Color.Gold), new Zone(85, 120, Color.Red), new Zone(150, 200, Color.Blue) });
        chart.DrawDialChart(new double[] { 50 });
        string log = chart.RenderChartLog(false);
        // The zone off the scale draws nothing; the others are filled polygons.
        Assert.Equal(3, Count(log, "I zone"));
        Assert.Equal(3, Count(log, " shade"));
        Assert.DoesNotContain("Color = Blue", log);
        // The first band starts at 0, the start of the scale, at the lower left: its first point
        // lies on the arc at 234 degrees.
        double[] arc = Wedges(log, "I axis").Single();
        string[] lines = log.Split('\n');
        int zone = Array.FindIndex(lines, line => line.Contains("I zone"));
        // The first pL after the first I-zone marker is that band's outline, after dropping the
        // two shape numbers.
        double[] band = Numbers(lines.Skip(zone).First(line => line.StartsWith(" pL"))).Skip(2).ToArray();
        // Atan2 of the first point about the arc centre gives -126, and adding 360 makes it 234;
        // its distance from the centre must equal the arc radius. A precision of 0 compares the
        // values rounded to whole numbers.
        Assert.Equal(234, Math.Atan2(band[1] - arc[1], band[0] - arc[0]) * 180 / Math.PI + 360, 0);
        Assert.Equal(arc[2], Math.Sqrt(Math.Pow(band[0] - arc[0], 2) + Math.Pow(band[1] - arc[1], 2)), 0);
    }

    [Fact]
    public void WedgeZonesAreSlicesFromTheCentre()
    {
        SharpPlot chart = new SharpPlot();
        chart.DialChartStyle = DialChartStyles.WedgeZones;
        chart.SetIRange(0, 100);
        chart.SetIZones(new Zone(20, 40, Color.Pink));
        chart.DrawDialChart(new double[] { 50 });
        string log = chart.RenderChartLog(false);
        // 20 and 40 stand 30 and 10 units before the middle, at 2.88 degrees a unit.
        double[] wedge = Wedges(log, "I zone").Single();
        Assert.Equal(118.8, wedge[3], 6);
        Assert.Equal(176.4, wedge[4], 6);
        Assert.Equal(Wedges(log, "I axis").Single()[2], wedge[2]);
    }

    [Fact]
    public void AnticlockwiseDialRunsFromTheLowerRight()
    {
        SharpPlot chart = new SharpPlot();
        chart.DialChartStyle = DialChartStyles.Anticlockwise;
        chart.SetIRange(0, 100);
        chart.DrawDialChart(new double[] { 0, 25, 100 });
        double[][] needles = Needles(chart.RenderChartLog(false));
        // Anticlockwise, 0 sits at -54, 25 at -54 + 2.88 × 25 = 18, and 100 at 234, which Atan2
        // reports as -126.
        AssertAngle(-54, needles[0]);
        AssertAngle(18, needles[1]);
        AssertAngle(-126, needles[2]);
    }

    [Fact]
    public void ArrowLinesPutAHeadOnTheTipOfEachNeedle()
    {
        SharpPlot chart = new SharpPlot();
        chart.DialChartStyle = DialChartStyles.ArrowLines;
        chart.DrawDialChart(new double[] { 30, 70 });
        string log = chart.RenderChartLog(false);
        double[][] needles = Needles(log);
        // Each pTile line, less its two shape numbers, starts with the point where a head sits;
        // the loop below matches those to each needle's tip, x2 and y2.
        double[][] heads = Lines(log, " pTile").Select(Numbers).Select(values => values.Skip(2).ToArray()).ToArray();
        Assert.Equal(2, heads.Length);
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(needles[i][2], heads[i][0]);
            Assert.Equal(needles[i][3], heads[i][1]);
        }
        SharpPlot plain = new SharpPlot();
        plain.DrawDialChart(new double[] { 30, 70 });
        // Without the ArrowLines style the same data draws no heads at all.
        Assert.Equal(0, Count(plain.RenderChartLog(false), " pTile"));
    }

    [Fact]
    public void DrawMultipleDrawsADialForEachValue()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetIRange(0, 100);
        chart.DrawMultiple(ChartType.DialChart, new double[] { 30, 70, 90 });
        string log = chart.RenderChartLog(false);
        // Each value gets a dial of its own, each with its own axis arc and label block; Needles
        // then finds one series per dial.
        Assert.Equal(3, Count(log, "I axis"));
        Assert.Equal(3, Count(log, "for I-axis labels"));
        double[][] needles = Needles(log);
        Assert.Equal(3, needles.Length);
        // A value v points at 90 - 2.88 × (v - 50), so 30, 70 and 90 give 147.6, 32.4 and -25.2
        // degrees.
        AssertAngle(90 - 2.88 * (30 - 50), needles[0]);
        AssertAngle(90 - 2.88 * (70 - 50), needles[1]);
        AssertAngle(90 - 2.88 * (90 - 50), needles[2]);
    }

    [Fact]
    public void DrawMultipleOnPagesPutsADialOnEachPage()
    {
        SharpPlot chart = new SharpPlot();
        chart.TrellisStyle = TrellisStyles.PagedMultiples;
        chart.DrawMultiple(ChartType.DialChart, new int[] { 30, 70 });
        string log = chart.RenderChartLog(false);
        // PagedMultiples puts each dial on a page of its own, so the log ends two pages.
        Assert.Equal(2, Count(log, " showpage"));
        Assert.Equal(2, Needles(log).Length);
    }

    // ---------------------------------------------------------------- the rules the jobs rest on

    [Fact]
    public void NeedlesPointToTheEndsAndTheMiddleOfTheScale()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetIRange(0, 100);
        chart.DrawDialChart(new double[] { 0, 50, 100, 25 });
        double[][] needles = Needles(chart.RenderChartLog(false));
        // The default scale takes 0.8 of a turn, 288 degrees, clockwise with its gap at the
        // bottom: 0 at 234 degrees (the lower left), 50 straight up, 100 at -54.
        AssertAngle(234, needles[0]);
        AssertAngle(90, needles[1]);
        AssertAngle(-54, needles[2]);
        // 25 is 25 units before the middle, so it points at 90 + 2.88 × 25 = 162 degrees.
        AssertAngle(162, needles[3]);
    }

    [Fact]
    public void ValuesOffTheScaleStopAtItsEnds()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetIRange(0, 100);
        chart.DrawDialChart(new double[] { -20, 150 });
        string log = chart.RenderChartLog(false);
        double[][] needles = Needles(log);
        // -20 and 150 lie outside 0 to 100; their needles stop at the ends of the scale, and the
        // last label stays at 100 because the range is not widened to fit them.
        AssertAngle(234, needles[0]);
        AssertAngle(-54, needles[1]);
        Assert.Equal("100", ILabels(log).Last());
    }

    [Fact]
    public void ASetIRangeWinsOverTheData()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetIRange(0, 200);
        chart.DrawDialChart(new double[] { 37 });
        string log = chart.RenderChartLog(false);
        string[] labels = ILabels(log);
        Assert.Equal("0", labels.First());
        Assert.Equal("200", labels.Last());
        // 37 stands 63 units before the middle (100), at 1.44 degrees a unit.
        AssertAngle(90 + 1.44 * 63, Needles(log).Single());
    }

    [Fact]
    public void AFullTurnWithTheInterceptAtTheTopIsAClockFace()
    {
        SharpPlot chart = new SharpPlot();
        chart.IAllowance = 1;
        chart.IIntercept = 0;
        chart.SetIRange(0, 12);
        chart.SetITickMarks(1);
        // With the full turn at 30 degrees a unit, 3 points at 90 - 30 × 3 = 0 degrees, three
        // o'clock, and 6 at -90, six o'clock.
        chart.DrawDialChart(new double[] { 3, 6 });
        string log = chart.RenderChartLog(false);
        // 12 would stand on 0, so it has no label and no tick of its own.
        Assert.Equal(Enumerable.Range(0, 12).Select(i => i.ToString()), ILabels(log));
        Assert.Contains("pT            Shape = 12 4", log);
        double[][] needles = Needles(log);
        AssertAngle(0, needles[0]);
        AssertAngle(-90, needles[1]);
    }

    [Fact]
    public void AMissingValueDrawsNoNeedleButKeepsItsSeries()
    {
        SharpPlot chart = new SharpPlot();
        // MissingValue stands in the data like any value, but its series draws no pL, so Needles
        // holds null in the middle slot.
        chart.DrawDialChart(new double[] { 20, chart.MissingValue, 60 });
        double[][] needles = Needles(chart.RenderChartLog(false));
        Assert.Equal(3, needles.Length);
        Assert.NotNull(needles[0]);
        Assert.Null(needles[1]);
        Assert.NotNull(needles[2]);
    }

    [Fact]
    public void LabelsComeFromSetILabelsOrTheFormattedTicks()
    {
        SharpPlot chart = new SharpPlot();
        chart.SetIRange(0, 2);
        // Three labels for a 0 to 2 range are matched to the ticks at 0, 1 and 2; the font size of
        // 9 appears in the log as fs = 9.
        chart.SetILabels(new[] { "Low", "Mid", "High" });
        chart.SetILabelFont(9);
        chart.DrawDialChart(new double[] { 1.5 });
        string log = chart.RenderChartLog(false);
        Assert.Equal(new[] { "Low", "Mid", "High" }, ILabels(log));
        Assert.Contains("fs = 9", log);

        SharpPlot formatted = new SharpPlot();
        formatted.SetIRange(0, 1);
        formatted.ILabelFormat = "0.0";
        formatted.DrawDialChart(new double[] { 0.42 });
        string[] labels = ILabels(formatted.RenderChartLog(false));
        Assert.Equal("0.0", labels.First());
        // The middle index is taken with integer division, so for an odd count of labels it lands
        // on the central tick, which is 0.5 on this range.
        Assert.Equal("0.5", labels[labels.Length / 2]);
        Assert.Equal("1.0", labels.Last());
    }

    [Fact]
    public void AxisAndTickStylesLeaveOutTicksAndLabels()
    {
        SharpPlot plain = new SharpPlot();
        plain.IAxisStyle = IAxisStyles.PlainAxis;
        plain.DrawDialChart(new double[] { 37 });
        string log = plain.RenderChartLog(false);
        // These counts also match the "for I-axis labels" comment, so zero means that the label
        // block is gone entirely.
        Assert.Equal(0, Count(log, "I ticks"));
        Assert.Equal(0, Count(log, "I-axis labels"));
        Assert.Equal(1, Count(log, "I axis"));

        SharpPlot noLabels = new SharpPlot();
        // NoLabels with GridLines and NoTicks keeps only the arc and a grid; the tick style
        // governs ticks separately from the axis style.
        noLabels.IAxisStyle = IAxisStyles.NoLabels | IAxisStyles.GridLines;
        noLabels.ITickStyle = ITickStyles.NoTicks;
        noLabels.DrawDialChart(new double[] { 37 });
        log = noLabels.RenderChartLog(false);
        Assert.Equal(0, Count(log, "I ticks"));
        Assert.Equal(0, Count(log, "I-axis labels"));
        Assert.Equal(1, Count(log, "I grid"));
    }

    [Fact]
    public void TicksStandOutsideInsideOrAcrossTheArc()
    {
        // Returns how far the two ends of the top tick stand from the arc, with positive values
        // outside it. With the gap at the bottom of the scale, the only tick whose x lies within
        // 0.1 of the centre is the one straight up at 50.
        double[] Tick(ITickStyles style)
        {
            SharpPlot chart = new SharpPlot();
            chart.ITickStyle = style;
            chart.SetIRange(0, 100);
            chart.DrawDialChart(new double[] { 50 });
            string[] lines = chart.RenderChartLog(false).Split('\n');
            int at = Array.FindIndex(lines, line => line.Contains("I ticks"));
            double[] arc = Wedges(string.Join("\n", lines), "I axis").Single();
            // The tick at the middle of the scale stands straight up: its ends measured from the arc.
            double[] ticks = Numbers(lines.Skip(at).First(line => line.StartsWith(" pT"))).Skip(2).ToArray();
            int middle = Enumerable.Range(0, ticks.Length / 4).First(i => Math.Abs(ticks[4 * i] - arc[0]) < 0.1);
            // Subtracting the centre y and the radius from each end's y turns them into heights
            // above the arc.
            return new[] { ticks[4 * middle + 1] - arc[1] - arc[2], ticks[4 * middle + 3] - arc[1] - arc[2] };
        }
        // Default ticks run from 0 to 4.8 outside the arc, InsideTicks from -4.8 to 0, and
        // CrossingTicks from -4.8 to 4.8.
        Assert.Equal(new[] { 0, 4.8 }, Tick(0).Select(d => Math.Round(d, 1)));
        Assert.Equal(new[] { -4.8, 0 }, Tick(ITickStyles.InsideTicks).Select(d => Math.Round(d, 1)));
        Assert.Equal(new[] { -4.8, 4.8 }, Tick(ITickStyles.CrossingTicks).Select(d => Math.Round(d, 1)));
    }

    [Fact]
    public void ADialOverAnotherChartInTheFrameScalesTheIAxis()
    {
        SharpPlot chart = new SharpPlot();
        // A line graph drawn first sets up its own axes in the frame, yet the dial still
        // autoscales its own data to end at 40 and leaves no NaN in the log.
        chart.DrawLineGraph(new double[] { 5, 9, 7 });
        chart.DrawDialChart(new double[] { 37 });
        string log = chart.RenderChartLog(false);
        Assert.Equal("40", ILabels(log).Last());
        Assert.DoesNotContain("NaN", log);
    }

    [Fact]
    public void LogScalesOnTheOtherAxesLeaveTheValuesAlone()
    {
        SharpPlot chart = new SharpPlot();
        // Log styles on the X and Y axes do not reach the dial's values, so 37 still scales to a
        // last label of 40.
        chart.XAxisStyle = XAxisStyles.LogScale;
        chart.YAxisStyle = YAxisStyles.LogScale;
        chart.DrawDialChart(new double[] { 37 });
        Assert.Equal("40", ILabels(chart.RenderChartLog(false)).Last());
    }
}
