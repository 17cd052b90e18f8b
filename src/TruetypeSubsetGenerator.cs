using System;
using System.IO;
using System.Diagnostics;
using System.Collections;

namespace Garvirel
{
	/// <summary>
	/// Summary description for TruetypeSubsetGenerator.
	/// </summary>
	internal class TruetypeSubsetGenerator
	{
		/// <summary>
		/// Only static methods are offered, so the private constructor blocks instances.
		/// </summary>
		private TruetypeSubsetGenerator()
		{}

		/// <summary>
		/// Reads a truetype font files and returns a subset of it as a byte stream; optimized for use with postscript.
		/// </summary>
		/// <param name="fontFilename">Path and name of the file to read.</param>
		/// <param name="characters">Array of characters to embed in the file.</param>
		/// <returns>A TrueType file</returns>
		public static byte[] GetTruetypeSubset(string fontFilename, char[] characters)
		{
			// Callers of this overload do not need the PostScript codes, so they are dropped.
			int[] characterCodes;
			return GetTruetypeSubset(fontFilename, characters, out characterCodes);
		}

		/// <summary>
		/// Reads a truetype font files and returns a subset of it as a byte stream; optimized for use with postscript.
		/// </summary>
		/// <param name="fontFilename">Path and name of the file to read.</param>
		/// <param name="characters">Array of characters to embed in the file.</param>
		/// <param name="characterCodes">Array of integer character codes as accessed from Postscript.</param>
		/// <returns>A TrueType file</returns>
		public static byte[] GetTruetypeSubset(string fontFilename, char[] characters, out int[] characterCodes)
		{
			TrueTypeFont font = new TrueTypeFont(fontFilename, "", false, null);
			// Collects the glyphs for the given characters and the codes PostScript uses to reach
			// them.
			Hashtable unicodeArray = font.GetGlyphs(characters, out characterCodes);
			// The subset reads the file again by name and keeps only the collected glyphs.
			TrueTypeFontSubSet fontSubSet = new TrueTypeFontSubSet(fontFilename, unicodeArray, 0, true);
			return fontSubSet.Process();
		}
	
	}
}
