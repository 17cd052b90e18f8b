using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Garvirel;

// Draws the numbers given on the command line and saves the chart in the format that the output
// file's extension names, or, with --view (or -) for the output, shows it in a window.
//   mono example.exe OUTPUT.ext NUMBER...
//   mono example.exe --view NUMBER...
static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: example OUTPUT.(htm|svg|pdf|eps|ps|xaml|png|bmp|jpg|gif|tif|emf|log)|--view NUMBER...");
            return 2;
        }
        string output = args[0];
        double[] data = args.Skip(1).Select(a => double.Parse(a, CultureInfo.InvariantCulture)).ToArray();

        SharpPlot chart = new SharpPlot();
        chart.Heading = "Example";
        chart.Subheading = data.Length + " values";
        chart.Footnote = "Garvirel example";
        chart.BarChartStyle = BarChartStyles.ValueTags;
        // A hint on each bar: the viewer shows it under the pointer, SVG as a title, an image map on its area.
        chart.AddHints(args.Skip(1).Select((a, i) => "Bar " + (i + 1) + ": " + a).ToArray());
        chart.DrawBarChart(data);

        if (output == "--view" || output == "-")
        {
            Application.Run(new SharpPlotViewer { SharpPlot = chart });
            return 0;
        }

        switch (Path.GetExtension(output).ToLowerInvariant())
        {
            case ".htm":
            case ".html":
                chart.SaveVml(output);
                break;
            case ".svg":
                chart.SaveSvg(output);
                break;
            case ".pdf":
                chart.SavePdf(output);
                break;
            case ".eps":
                chart.SaveEps(output);
                break;
            case ".ps":
                chart.SavePS(output);
                break;
            case ".xaml":
                chart.SaveXaml(output);
                break;
            case ".png":
                chart.SaveImage(output, ImageFormat.Png);
                break;
            case ".bmp":
                chart.SaveImage(output, ImageFormat.Bmp);
                break;
            case ".jpg":
                chart.SaveImage(output, ImageFormat.Jpeg);
                break;
            case ".gif":
                chart.SaveImage(output, ImageFormat.Gif);
                break;
            case ".tif":
                chart.SaveImage(output, ImageFormat.Tiff);
                break;
            case ".emf":
                chart.SaveImage(output, ImageFormat.Emf);
                break;
            case ".log":
            case ".txt":
                chart.SaveChartLog(output);
                break;
            default:
                Console.Error.WriteLine("unknown output format: " + output);
                return 2;
        }
        return 0;
    }
}
