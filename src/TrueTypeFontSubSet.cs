using System;
using System.Collections;

namespace Garvirel
{
    /// <summary>
    /// Writes a TrueType font file that holds only the glyphs used.
    /// </summary>
    internal class TrueTypeFontSubSet
    {
        public TrueTypeFontSubSet(string fileName, Hashtable glyphsUsed, int directoryOffset, bool includeCmap) { throw new NotImplementedException("issue 13"); }
        public byte[] Process() { throw new NotImplementedException("issue 13"); }
    }
}
