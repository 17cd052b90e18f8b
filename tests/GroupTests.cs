using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Garvirel;
using Xunit;

public class GroupTests
{
    // Six values in three regions: N holds 1, 6 and 32, S holds 2 and 16, E holds 8.
    static readonly string[] Region = { "N", "S", "N", "E", "S", "N" };
    static readonly double[] Values = { 1, 2, 6, 8, 16, 32 };

    /// <summary>Every quoted text of the ptxt instructions in a chart log, in order.</summary>
    static string[] Texts(string log)
    {
        var texts = new List<string>();
        foreach (string line in log.Split('\n'))
            if (line.TrimStart().StartsWith("ptxt ") && line.Contains("text = "))
                foreach (Match m in Regex.Matches(line.Substring(line.IndexOf("text = ")), "\"([^\"]*)\""))
                    texts.Add(m.Groups[1].Value);
        return texts.ToArray();
    }

    /// <summary>
    /// The value tags in a chart log: the texts written after a "Data value labels" note, up to
    /// the next note.
    /// </summary>
    static string[] ValueTags(string log)
    {
        var tags = new List<string>();
        bool inTags = false;
        foreach (string line in log.Split('\n'))
        {
            if (line.StartsWith("//"))
                inTags = line.Contains("Data value labels");
            else if (inTags)
                tags.AddRange(Texts(line));
        }
        return tags.ToArray();
    }

    /// <summary>The number of instructions named op in a chart log.</summary>
    static int Count(string log, string op)
    {
        return log.Split('\n').Count(line => line.TrimStart().StartsWith(op + " ") || line.Trim() == op);
    }

    [Theory]
    [InlineData(GroupByFunction.Sum, new[] { "39", "18", "8" })]
    [InlineData(GroupByFunction.Count, new[] { "3", "2", "1" })]
    [InlineData(GroupByFunction.Average, new[] { "13", "9", "8" })]
    [InlineData(GroupByFunction.Minimum, new[] { "1", "2", "8" })]
    [InlineData(GroupByFunction.Maximum, new[] { "32", "16", "8" })]
    public void GroupByAggregatesTheSteps(GroupByFunction function, string[] expected)
    {
        SharpPlot chart = new SharpPlot();
        chart.StepChartStyle = StepChartStyles.ValueTags;
        chart.GroupBy(Region, function);
        // One start value more than there are groups, so the last group gets a step too.
        chart.DrawStepChart(Values, new double[] { 1, 2, 3, 4 });
        string log = chart.RenderChartLog(false);
        Assert.Equal(expected, ValueTags(log));
        // The groups, in order of first appearance, label the steps.
        string[] texts = Texts(log);
        foreach (string region in new[] { "N", "S", "E" })
            Assert.Contains(region, texts);
    }

    [Fact]
    public void GroupByThenBarChartDrawsOneBarPerGroup()
    {
        SharpPlot chart = new SharpPlot();
        chart.BarChartStyle = BarChartStyles.ValueTags;
        chart.GroupBy(Region);
        chart.DrawBarChart(Values);
        string log = chart.RenderChartLog(false);
        Assert.Equal(new[] { "39", "18", "8" }, ValueTags(log));
        foreach (string region in new[] { "N", "S", "E" })
            Assert.Contains(region, Texts(log));
    }

    [Fact]
    public void GroupByIntegerCodesNamesTheGroups()
    {
        SharpPlot chart = new SharpPlot();
        chart.BarChartStyle = BarChartStyles.ValueTags;
        // Codes count from the index origin, 1 by default: 1 is Jan, 3 is Mar, and 4 names
        // nothing, so its value is left out.
        chart.GroupBy(new[] { 1, 3, 1, 2, 4 }, new[] { "Jan", "Feb", "Mar" }, GroupByFunction.Maximum);
        chart.DrawBarChart(new double[] { 5, 7, 9, 4, 100 });
        string log = chart.RenderChartLog(false);
        Assert.Equal(new[] { "9", "4", "7" }, ValueTags(log));
        foreach (string month in new[] { "Jan", "Feb", "Mar" })
            Assert.Contains(month, Texts(log));
    }

    [Fact]
    public void GroupByThenLineGraphDrawsTheGroupValues()
    {
        SharpPlot chart = new SharpPlot();
        chart.LineGraphStyle = LineGraphStyles.ValueTags;
        chart.GroupBy(Region, GroupByFunction.Average);
        chart.DrawLineGraph(Values);
        string log = chart.RenderChartLog(false);
        Assert.Equal(1, Count(log, "setseries"));
        Assert.Equal(new[] { "13", "9", "8" }, ValueTags(log));
        // The grouping is used up by the chart, so the next one draws the values as given.
        chart.NewFrame();
        chart.LineGraphStyle = LineGraphStyles.ValueTags;
        chart.DrawLineGraph(Values);
        Assert.Equal(new[] { "13", "9", "8", "1", "2", "6" }, ValueTags(chart.RenderChartLog(false)).Take(6));
    }

    [Fact]
    public void SplitByThenLineGraphDrawsOneSeriesPerCategory()
    {
        SharpPlot chart = new SharpPlot();
        chart.LineGraphStyle = LineGraphStyles.ValueTags;
        chart.SplitBy(Region);
        chart.DrawLineGraph(Values);
        chart.DrawKey();
        string log = chart.RenderChartLog(false);
        Assert.Equal(3, Count(log, "setseries"));
        // Series N, S and E, each with its own values.
        Assert.Equal(new[] { "1", "6", "32", "2", "16", "8" }, ValueTags(log));
        string[] texts = Texts(log);
        foreach (string region in new[] { "N", "S", "E" })
            Assert.Contains(region, texts);
    }

    [Fact]
    public void TraceChartDrawsOneSeriesPerTrace()
    {
        double[][] traces = {
            new double[] { 1, 3, 2, 5, 4 },
            new double[] { 2, 2, 4, 1, 3 },
            new double[] { 5, 4, 3, 2, 1 },
        };
        SharpPlot chart = new SharpPlot();
        chart.DrawTraceChart(traces);
        string log = chart.RenderChartLog(false);
        Assert.Equal(3, Count(log, "setseries"));
        Assert.Contains("Trace chart follows", log);

        // Split into two series: traces 1 and 3 share one, with one key entry each.
        SharpPlot split = new SharpPlot();
        split.TraceChartStyle = TraceChartStyles.KiteDiagram;
        split.SplitBy(new[] { "odd", "even", "odd" });
        split.DrawTraceChart(traces);
        split.DrawKey();
        log = split.RenderChartLog(false);
        Assert.Equal(2, Count(log, "setseries"));
        Assert.Equal(3, Count(log, "shade") - Count(chart.RenderChartLog(false), "shade"));
        string[] texts = Texts(log);
        Assert.Contains("odd", texts);
        Assert.Contains("even", texts);
    }

    [Fact]
    public void SplitByThenVectorsGivesOneKeyEntryPerCategory()
    {
        SharpPlot chart = new SharpPlot();
        chart.SplitBy(new[] { "up", "down", "up" });
        chart.DrawVectors(new double[,] { { 0, 0, 1, 2 }, { 1, 2, 2, 0 }, { 2, 0, 3, 2 } });
        chart.DrawKey();
        string[] texts = Texts(chart.RenderChartLog(false));
        Assert.Contains("up", texts);
        Assert.Contains("down", texts);
    }
}
