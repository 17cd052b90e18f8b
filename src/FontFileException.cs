using System;

namespace Garvirel
{
	/// <summary>
	/// Summary description for FontFileException.
	/// </summary>
	internal class FontFileException : Exception
	{
		/// <summary>
		/// Raised for font files the reader cannot accept.
		/// </summary>
		public FontFileException()
			: base()
		{}

		public FontFileException(string message)
			: base(message)
		{}
	}
}
