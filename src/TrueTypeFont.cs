using System;
using System.Collections;

namespace Garvirel
{
    /// <summary>
    /// Reads a TrueType font file and maps characters to its glyphs.
    /// </summary>
    internal class TrueTypeFont
    {
        public TrueTypeFont(string ttFile, string enc, bool emb, byte[] ttfAfm) { throw new NotImplementedException("issue 13"); }
        public Hashtable GetGlyphs(char[] chars, out int[] characterCodes) { throw new NotImplementedException("issue 13"); }
    }
}
