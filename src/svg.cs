using System;
using System.Collections;

namespace Garvirel
{
    /// <summary>
    /// SVG back end.
    /// </summary>
    internal class svg
    {
        public string PS(ArrayList page, SvgMode mode, string headerText) { throw new NotImplementedException("issue 4"); }
    }
}
