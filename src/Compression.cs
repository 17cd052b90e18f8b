/*
 * Compresses bytes with SharpZipLib's deflater into memory and inflates them back. Strings go
 * through Windows-1252 first. Images are drawn onto a 24-bit bitmap over a background colour and
 * reduced to raw top-to-bottom RGB bytes before deflating. Thin wrappers also produce JPEG bytes
 * at a chosen quality and Ascii85 text.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;

using System.Drawing.Imaging;
using System.Text;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;


namespace Garvirel
{
	/// <summary>
	/// Provides a methods for compressing / deflating byte data and image data.
	/// </summary>
	internal class Compression
	{
		/// <summary>
		/// The constructor is private because every member is static.
		/// </summary>
		private Compression()
		{
		}

		public static byte[] Deflate(byte[] data)
		{
			MemoryStream ostream = new MemoryStream();
			DeflaterOutputStream ds = new DeflaterOutputStream(ostream);
			ds.Write(data, 0, data.Length);
			// Finish flushes the deflater's buffered output and the stream end; without it ToArray
			// would miss the trailing compressed bytes.
			ds.Finish();
			byte[] result = ostream.ToArray();
			return result;
		}

		public static byte[] Deflate(string data)
		{
			// Encoded as code page 1252, so each character that page maps becomes one byte.
			return Deflate(GetWinAnsiiBytes(data));
		}

		public static byte[] Inflate(byte[] data)
		{
			MemoryStream istream = new MemoryStream(data);
			InflaterInputStream iis = new InflaterInputStream(istream);
			ArrayList ops = new ArrayList();
			while (true) {
				// Each read gets a fresh 5120-byte buffer, and a short read is trimmed to its
				// length, so every stored part holds only real output.
				byte[] output = new byte[5120];
				int len = iis.Read(output, 0, output.Length);
				// A zero-length read marks the end of the inflated stream.
				if (len == 0) {
					break;
				} else if (len < output.Length) {
					byte[] newOutput = new byte[len];
					Array.Copy(output, newOutput, len);
					output = newOutput;
				}
				ops.Add(output);
			}

			// Assemble the individual parts into the full output
			int totalLen = 0;
			foreach (object o in ops) {
				totalLen += ((byte[])o).Length;
			}
			byte[] full = new byte[totalLen];
			int i = 0;
			foreach (object o in ops) {
				byte[] image = (byte[])o;
				Array.Copy(image, 0, full, i, image.Length);
				i += image.Length;
			}
			return full;
		}

		public static string InflateString(byte[] data)
		{
			// Uses the same code page as GetWinAnsiiBytes, so InflateString(Deflate(s)) gives back
			// any text that page can represent.
			return Encoding.GetEncoding(1252).GetString(Inflate(data));
		}

		public static byte[] GetWinAnsiiBytes(string data)
		{
			// Apply a conversion for high word ascii chars to to 1 word winAnsii
			// encoding.
			return Encoding.GetEncoding(1252).GetBytes(data);
		}

		public static byte[] Deflate(Image data, Color background)
		{
			int height = data.Height;
			int width = data.Width;

			Bitmap newBmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(newBmp)) {
				// Clearing first means transparent parts of the source come out as the background
				// colour, since the 24bpp target has no alpha.
				g.Clear(background);
				g.DrawImage(data, 0, 0, data.Width, data.Height);
			}
			// Rotate180FlipX is a vertical flip. BMP stores rows bottom-up, so after this flip the
			// saved pixel data runs from the top row down.
			newBmp.RotateFlip(RotateFlipType.Rotate180FlipX);

			// Convert the bmp image to raw bytes
			byte[] raw;
			using (MemoryStream s = new MemoryStream()) {
				newBmp.Save(s, ImageFormat.Bmp);
				s.Close();
				raw = s.ToArray();
			}

			// Locate starting point of the data
			int start = raw[10] + 256 * raw[11] + 256 * 256 * raw[12] + 256 * 256 * 256 * raw[13];

			// 24bpp output buffer without the line padding
			byte[] trimmed = new byte[width * height * 3];
			// BMP rows are padded to a multiple of 4 bytes. For example, width 5 gives 15 bytes,
			// 15 % 4 = 3, so fill = 1; width 4 gives 12 bytes and no fill.
			int endline = (width * 3) % 4;
			int fill;
			if (endline == 0) {
				fill = 0;
			} else {
				fill = 4 - endline;
			}

			// Copy from source to output buffer
			int sourceIndex = start;
			int destIndex = 0;
			for (int j = 0; j < height; j++) {
				for (int i = 0; i < width; i++) {
					trimmed[destIndex] = raw[sourceIndex];
					sourceIndex += 1;
					destIndex += 1;
					trimmed[destIndex] = raw[sourceIndex];
					sourceIndex += 1;
					destIndex += 1;
					trimmed[destIndex] = raw[sourceIndex];
					sourceIndex += 1;
					destIndex += 1;
				}
				// Skips the row padding so the next row starts on the right byte.
				sourceIndex += fill;
			}

			// Change colour from BGR to RGB
			for (int i = 0; i < trimmed.Length - 2; i += 3) {
				//Swap bytes
				byte tmp = trimmed[i];
				// BMP pixels are stored blue, green, red, so the first and third byte of each
				// triple are swapped.
				trimmed[i] = trimmed[i + 2];
				trimmed[i + 2] = tmp;
			}

			return Deflate(trimmed);
		}

		public static byte[] GetJpegBytes(Image data)
		{
			return GetJpegBytes(data, 90);
		}

		public static byte[] GetJpegBytes(Image image, long quality)
		{
			if (quality < 0 || quality > 100) {
				// Both 0 and 100 are allowed.
				throw new ArgumentOutOfRangeException("quality must be between 0 and 100");
			}

			// Encoder parameter for image quality 
			EncoderParameters ep = new EncoderParameters(1);
			ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
			// JPEG image codec 
			ImageCodecInfo jpegCodec = Compression.GetEncoderInfo("image/jpeg");
			using (MemoryStream s = new MemoryStream()) {
				image.Save(s, jpegCodec, ep);
				s.Close();
				return s.ToArray();
			}
		}

		/// <summary>
		/// returns the image codec with the given mime type
		/// </summary>
		private static ImageCodecInfo GetEncoderInfo(String mimeType)
		{
			int j;
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for (j = 0; j < encoders.Length; ++j) {
				if (encoders[j].MimeType == mimeType)
					return encoders[j];
			}
			// Returns null when no installed encoder has the MIME type.
			return null;
		}

		public static string GetAscii85Encoding(byte[] data)
		{
			// 4000 becomes the encoder's LineLength.
			return GetAscii85Encoding(data, 4000);
		}

		public static string GetAscii85Encoding(byte[] data, int maxline)
		{
			Ascii85 i = new Ascii85();
			i.EnforceMarks = false;
			i.LineLength = maxline;
			return i.Encode(data);
		}

		public static byte[] GetAscii85UnEncoding(string data)
		{
			Ascii85 i = new Ascii85();
			i.EnforceMarks = false;
			return i.Decode(data);
		}
	}
}
