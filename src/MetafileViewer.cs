/*
 * Records a page's drawing into an in-memory metafile instead of a bitmap, reusing the base
 * viewer's drawing pipeline. CreateGraphic builds the metafile on a temporary 1x1 bitmap's device
 * context and points graphic at it. PSMetafile then runs the page through ExecutePS, disposes
 * graphic to finish recording, and rewinds the stream it returns.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Garvirel
{
	/// <summary>
	/// Summary description for MetafileViewer.
	/// </summary>
	internal class MetafileViewer : RasterViewer
	{
		Metafile metafile;
		MemoryStream stream;
		protected EmfType EmfType = EmfType.EmfPlusDual;

		public MetafileViewer()
			: base()
		{	
		}

		public MetafileViewer(TextRenderingHint hint)
		{
			TextHint = hint;
		}

		public MetafileViewer(TextRenderingHint hint, EmfType emfType)
		{
			TextHint = hint;
			EmfType = emfType;
		}

		protected override void CreateGraphic(RectangleF bbx)
		{
			using(Bitmap bitmap = new Bitmap(1, 1, PixelFormat.Format32bppArgb))
			{
				bitmap.SetResolution((float)resolution, (float)resolution);
				using(Graphics graphics = Graphics.FromImage(bitmap))
				{
					// Convert our inches into display units.
					float dpix = graphics.DpiX;
					float dpiy = graphics.DpiY;

					// Get device contexts
					IntPtr hdc = graphics.GetHdc();

					try
					{
						// This throwaway 10x10 metafile exists only so its header gives the
						// metafile's own DPI for the scale factors below.
						using(Metafile empty = new Metafile(hdc, new RectangleF(0, 0, 10, 10), MetafileFrameUnit.Pixel, EmfType))
						{
							MetafileHeader header = empty.GetMetafileHeader();
							// The bounding box is scaled by display DPI over metafile DPI; equal
							// values give a factor of one.
							float scaleFactor_x = dpix / header.DpiX;
							float scaleFactor_y = dpiy / header.DpiY;
							stream = new MemoryStream();
							metafile = new Metafile(stream, hdc, new RectangleF(0,0, bbx.Width * scaleFactor_x, bbx.Height * scaleFactor_y), MetafileFrameUnit.Point, EmfType);
						}
					}
					finally
					{
						// Cleanup
						graphics.ReleaseHdc(hdc);
					}
				}
			}
				graphic = Graphics.FromImage(metafile);
		}
		
		protected override Image GetImage()
		{
			return (Image)metafile.Clone();
		}

		// ********************************************************************************

		/// <summary>
		/// Returns the plot as a metafile held in a memory stream.
		/// </summary>
		public virtual MemoryStream PSMetafile(ArrayList PAGE)
		{
			InitGlobals();  //restore default values
			ExecutePS(PAGE);

			// Disposing graphic ends recording, so the data is in stream before it is rewound.
			graphic.Dispose();

			// Rewinding lets callers read the metafile from its first byte.
			stream.Position = 0;
			return stream;
		}
		
		// ********************************************************************************
	}
}
