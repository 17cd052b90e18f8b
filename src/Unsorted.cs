/*
 * Declares two callback signatures, one taking a SharpPlot and one taking a SharpPlotImage with a
 * hint string, and an internal interface that converts between strings and bytes under a named
 * encoding.
 */
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

using PlatformFile = System.IO.File;
using PlatformPath = System.IO.Path;

#pragma warning disable 1591

namespace Garvirel
{
	public delegate void ChartChangedDelegate(SharpPlot sharpPlot);
	public delegate void NewHintDelegate(SharpPlotImage sharpPlotImage, string hint);

	internal interface IExtraEncoding
	{
		byte[] CharToByte(string text, string encoding);
		string ByteToChar(byte[] b, string encoding);
	}
}

#pragma warning restore 1591
