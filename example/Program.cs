using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Garvirel;

// Draws the numbers given on the command line and saves the chart in the format that the output
// file's extension names.
//   mono example.exe OUTPUT.ext NUMBER...
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: example OUTPUT.(htm|svg|log) NUMBER...");
            return 2;
        }
        string output = args[0];
        double[] data = args.Skip(1).Select(a => double.Parse(a, CultureInfo.InvariantCulture)).ToArray();

        SharpPlot chart = new SharpPlot();
        chart.Heading = "Example";
        chart.Subheading = data.Length + " values";
        chart.Footnote = "Garvirel example";
        chart.DrawFrame();
        chart.DrawNote(string.Join(", ", args.Skip(1)), 10, 50);

        switch (Path.GetExtension(output).ToLowerInvariant())
        {
            case ".htm":
            case ".html":
                chart.SaveVml(output);
                break;
            case ".svg":
                chart.SaveSvg(output);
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
