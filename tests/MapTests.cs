using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Garvirel;
using Xunit;

// libgdiplus draws text through fontconfig and pango, which now and then crash the test host when
// several threads draw at once (seen in full runs with and without these tests). The map and viewer
// tests run after the others, alone, so at least they add nothing to that.
[CollectionDefinition("Alone", DisableParallelization = true)]
public class AloneCollection { }

[Collection("Alone")]
public class MapTests
{
    internal static SharpPlot HintedBars(string trackFormat = "")
    {
        SharpPlot chart = new SharpPlot();
        chart.Heading = "Sales";
        chart.XTrackFormat = trackFormat;
        chart.AddHints(new[] { "North", "South & East", "West" });
        chart.AddTips(new[] { "tip N", "tip S", "tip W" });
        chart.DrawBarChart(new double[] { 3, 1, 4 });
        return chart;
    }

    /// <summary>The areas of an image map: shape, coordinates and title.</summary>
    internal static List<Tuple<string, int[], string>> Areas(string map)
    {
        return Regex.Matches(map, "<area shape=\"(\\w+)\" coords=\"([-0-9,]+)\"(?: title=\"([^\"]*)\")?")
            .Cast<Match>()
            .Select(m => Tuple.Create(m.Groups[1].Value, m.Groups[2].Value.Split(',').Select(int.Parse).ToArray(), m.Groups[3].Value))
            .ToList();
    }

    /// <summary>The middle of a rect area, in the pixels of its map.</summary>
    internal static PointF Middle(int[] rect)
    {
        return new PointF((rect[0] + rect[2]) / 2f, (rect[1] + rect[3]) / 2f);
    }

    [Fact]
    public void ImageMapHasAnAreaForEachHintedBar()
    {
        SharpPlot chart = HintedBars();
        string map = chart.RenderImageMap();
        Assert.StartsWith("<map name=\"chart1\">", map);
        Assert.EndsWith("</map>\n", map);
        var bars = Areas(map).Where(a => a.Item1 == "rect").ToList();
        // Topmost first; the bars are drawn left to right. Hint and tip make the title.
        Assert.Equal(new[] { "West&#10;tip W", "South &amp; East&#10;tip S", "North&#10;tip N" }, bars.Select(a => a.Item3));
        // At 96 dpi each area lies where the bitmap shows its bar, and the left bar is left of the others.
        using (Bitmap bitmap = chart.RenderBitmap())
        {
            foreach (var bar in bars)
            {
                PointF m = Middle(bar.Item2);
                Assert.Equal(Color.Navy.ToArgb(), bitmap.GetPixel((int)m.X, (int)m.Y).ToArgb());
            }
        }
        Assert.True(bars[2].Item2[2] < bars[1].Item2[0] && bars[1].Item2[2] < bars[0].Item2[0]);
        // At 192 dpi the coordinates double.
        var large = Areas(chart.RenderImageMap(192)).Where(a => a.Item1 == "rect").ToList();
        for (int i = 0; i < bars.Count; i++)
            for (int j = 0; j < 4; j++)
                Assert.InRange(large[i].Item2[j], 2 * bars[i].Item2[j] - 2, 2 * bars[i].Item2[j] + 2);
        // Without hints there is nothing to click.
        SharpPlot plain = new SharpPlot();
        plain.DrawBarChart(new double[] { 3, 1, 4 });
        Assert.Empty(Areas(plain.RenderImageMap()));
        // Rendering leaves the chart as it was.
        Assert.Equal(map, chart.RenderImageMap());
    }

    [Fact]
    public void ImageMapGivesWedgesAndObjectsTheirAreas()
    {
        SharpPlot pie = new SharpPlot();
        pie.Heading = "Shares";
        pie.AddHints(new[] { "one", "two", "three" });
        pie.AddHints(new[] { "The heading" }, "Heading");
        pie.DrawPieChart(new double[] { 3, 1, 4 });
        var areas = Areas(pie.RenderImageMap());
        Assert.Equal(new[] { "three", "two", "one" }, areas.Where(a => a.Item1 == "poly").Select(a => a.Item3));
        var heading = Assert.Single(areas, a => a.Item1 == "rect");
        Assert.Equal("The heading", heading.Item3);
        // The heading is at the top of the page, y running down in the map.
        Assert.True(heading.Item2[3] < 100);
    }

    [Fact]
    public void PageMapFindsTheBarUnderAPoint()
    {
        SharpPlot chart = HintedBars("0.0");
        PageMap page = chart.RenderPageMap();
        Assert.Equal(432, page.Width);
        Assert.Equal(324, page.Height);
        // The map at 72 dpi is in points with y down; the page map has y up.
        var bars = Areas(chart.RenderImageMap(72)).Where(a => a.Item1 == "rect").Reverse().ToList();
        string[] hints = { "North", "South & East", "West" }, tips = { "tip N", "tip S", "tip W" };
        var ids = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            PointF m = Middle(bars[i].Item2);
            int id = page.FindHotspot(m.X, page.Height - m.Y);
            Assert.True(id > 0);
            Assert.Equal(hints[i], page.FindHint(id));
            Assert.Equal(tips[i], page.FindTip(id));
            ids.Add(id);
            // The tracker gives the x value under the point: the bars stand at 1, 2 and 3.
            Assert.Equal((i + 1).ToString("0.0"), page.GetTracker(m.X, page.Height - m.Y));
        }
        Assert.Equal(3, ids.Distinct().Count());
        // Between the first two bars, above the bars and off the plot there is no hotspot.
        float between = (bars[0].Item2[2] + bars[1].Item2[0]) / 2f;
        foreach (PointF off in new[] { new PointF(between, 100), new PointF(Middle(bars[1].Item2).X, 250), new PointF(5, 5) })
        {
            Assert.Equal(0, page.FindHotspot(off.X, off.Y));
        }
        Assert.Equal("", page.FindHint(0));
        Assert.Equal("", page.FindTip(0));
        Assert.Equal("", page.GetTracker(5, 5));
        // A chart without a track format tracks nothing.
        Assert.Equal("", HintedBars().RenderPageMap().GetTracker(Middle(bars[0].Item2).X, 100));
    }

    [Fact]
    public void PageMapFindsMarkersLinesAndWedges()
    {
        SharpPlot line = new SharpPlot();
        line.LineGraphStyle = LineGraphStyles.Markers;
        line.SetMarkers(Marker.Bullet);
        line.AddHints(new[] { "first", "second", "third" });
        line.DrawLineGraph(new double[] { 3, 1, 4 });
        PageMap page = line.RenderPageMap();
        var markers = Areas(line.RenderImageMap(72)).Where(a => a.Item1 == "circle").Reverse().ToList();
        Assert.Equal(3, markers.Count);
        Assert.Equal("second", page.FindHint(page.FindHotspot(markers[1].Item2[0] + 1, page.Height - markers[1].Item2[1] - 1)));
        // Markers alone draw no line: halfway between two of them there is nothing.
        double x = (markers[0].Item2[0] + markers[1].Item2[0]) / 2f, y = page.Height - (markers[0].Item2[1] + markers[1].Item2[1]) / 2f;
        Assert.Equal(0, page.FindHotspot(x, y));

        SharpPlot pie = new SharpPlot();
        pie.AddHints(new[] { "one", "two", "three" });
        pie.DrawPieChart(new double[] { 1, 1, 2 });
        page = pie.RenderPageMap();
        var wedges = Areas(pie.RenderImageMap(72)).Where(a => a.Item1 == "poly").Reverse().ToList();
        // The first wedge's centre is its first point; a little way along the middle of its arc lies inside.
        for (int i = 0; i < 3; i++)
        {
            int[] p = wedges[i].Item2;
            int mid = 2 * ((p.Length / 2) / 2);
            double px = p[0] + 0.5f * (p[mid] - p[0]), py = page.Height - (p[1] + 0.5f * (p[mid + 1] - p[1]));
            Assert.Equal(new[] { "one", "two", "three" }[i], page.FindHint(page.FindHotspot(px, py)));
        }
        Assert.Equal(0, page.FindHotspot(2, 2));
    }

    [Fact]
    public void PageMapFindsALineOfALineGraph()
    {
        SharpPlot chart = new SharpPlot();
        chart.AddHints(new[] { "the line" });
        chart.DrawLineGraph(new double[] { 1, 3 });
        PageMap page = chart.RenderPageMap();
        var band = Assert.Single(Areas(chart.RenderImageMap(72)), a => a.Item1 == "poly");
        Assert.Equal("the line", band.Item3);
        // The middle of the band is on the line; well away from it there is nothing.
        int[] p = band.Item2;
        double x = (p[0] + p[2] + p[4] + p[6]) / 4f, y = page.Height - (p[1] + p[3] + p[5] + p[7]) / 4f;
        Assert.Equal("the line", page.FindHint(page.FindHotspot(x, y)));
        Assert.Equal(0, page.FindHotspot(x, y + 20));
    }
}

[Collection("Alone")]
public class ViewerTests
{
    /// <summary>Runs the action on a thread of its own, as WinForms wants one thread for a window and its messages.</summary>
    static void OnWindowThread(Action action)
    {
        Exception failure = null;
        Thread thread = new Thread(() =>
        {
            try { action(); }
            catch (Exception e) { failure = e; }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        if (failure != null)
            throw new Exception("on the window thread: " + failure.Message, failure);
    }

    /// <summary>A picture of what the control shows.</summary>
    static Bitmap Snapshot(Control control)
    {
        Bitmap picture = new Bitmap(control.Width, control.Height);
        control.DrawToBitmap(picture, new Rectangle(0, 0, control.Width, control.Height));
        return picture;
    }

    static bool Same(Bitmap a, Bitmap b)
    {
        for (int y = 0; y < a.Height; y += 3)
            for (int x = 0; x < a.Width; x += 3)
                if (a.GetPixel(x, y) != b.GetPixel(x, y))
                    return false;
        return true;
    }

    [Fact]
    public void ViewerZoomsAndShowsTheHintUnderThePointer()
    {
        OnWindowThread(() =>
        {
            using (SharpPlotViewer viewer = new SharpPlotViewer())
            {
                viewer.Size = new Size(700, 560);
                viewer.SharpPlot = MapTests.HintedBars();
                viewer.Show();
                Application.DoEvents();
                SharpPlotImage image = viewer.Controls.OfType<SharpPlotImage>().Single();
                ZoomPicBox picture = image.Controls.OfType<ZoomPicBox>().Single();
                // Under Mono the metafile is empty, so the control shows the 96 dpi bitmap.
                Assert.NotNull(image.Image);
                Assert.Equal(new Size(576, 432), image.Image.Size);
                Assert.True(image.FitToPage);
                MenuItem zoom = viewer.Menu.MenuItems[1];
                Func<string, MenuItem> item = text => zoom.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
                Assert.False(item("Zoom &in").Enabled);

                float fitted = image.Zoom;
                Bitmap fit = Snapshot(picture);
                // Fitted, the page fills the width or the height of the control.
                Assert.True(Math.Abs(fitted * 577 - picture.Width) < 2 || Math.Abs(fitted * 433 - picture.Height) < 2);

                item("Fit to &page").PerformClick();
                Assert.False(image.FitToPage);
                Assert.True(item("Zoom &in").Enabled);
                item("Zoom &in").PerformClick();
                Application.DoEvents();
                float zoomedIn = image.Zoom;
                Assert.True(zoomedIn > fitted);
                Bitmap larger = Snapshot(picture);
                Assert.False(Same(fit, larger));

                item("Zoom &out").PerformClick();
                item("Zoom &out").PerformClick();
                Application.DoEvents();
                Assert.True(image.Zoom < zoomedIn);

                item("Zoom to &100%").PerformClick();
                Application.DoEvents();
                Assert.Equal(1f, image.Zoom);
                Bitmap actual = Snapshot(picture);
                Assert.False(Same(larger, actual));

                item("Fit to &page").PerformClick();
                Application.DoEvents();
                Assert.True(image.FitToPage);
                Assert.Equal(fitted, image.Zoom);
                Assert.True(Same(fit, Snapshot(picture)));

                // Over the middle bar the hint of that bar is raised, off it an empty one.
                var hints = new List<string>();
                image.NewHint += (sender, hint) => hints.Add(hint);
                MethodInfo move = typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance);
                var bars = MapTests.Areas(viewer.SharpPlot.RenderImageMap(96)).Where(a => a.Item1 == "rect").ToList();
                PointF middle = MapTests.Middle(bars[1].Item2);
                move.Invoke(picture, new object[] { new MouseEventArgs(MouseButtons.None, 0, (int)(middle.X * fitted), (int)(middle.Y * fitted), 0) });
                move.Invoke(picture, new object[] { new MouseEventArgs(MouseButtons.None, 0, 3, 3, 0) });
                Assert.Equal(new[] { "South & East\n", "\n" }, hints);
                Assert.Equal("\n", image.Hint);
                viewer.Close();
            }
        });
    }
}
