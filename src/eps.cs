using System;
using System.Collections;

namespace Garvirel
{
    /// <summary>
    /// Encapsulated PostScript back end.
    /// </summary>
    internal class eps
    {
        public void SetCreator(string creator) { throw new NotImplementedException("issue 12"); }
        public string PS(ArrayList page, bool colour, bool mediaBox, string prologue) { throw new NotImplementedException("issue 12"); }
    }
}
