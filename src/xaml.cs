using System;
using System.Collections;

namespace Garvirel
{
    /// <summary>
    /// XAML back end.
    /// </summary>
    internal class xaml
    {
        public string PS(ArrayList page, double scale, string headerText) { throw new NotImplementedException("issue 12"); }
    }
}
