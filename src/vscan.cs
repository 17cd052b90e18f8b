using System;
using System.Collections;

namespace Garvirel
{
    /// <summary>
    /// Prepares a page for the back ends that take it scanned.
    /// </summary>
    internal class vscan
    {
        public ArrayList PS(ArrayList page) { throw new NotImplementedException("issue 5"); }
        public void Force7Bit(bool on) { throw new NotImplementedException("issue 5"); }
        public string GetMap(int dpi, ArrayList page) { throw new NotImplementedException("issue 14"); }
        public PageMap GetPageMap(int dpi, ArrayList page) { throw new NotImplementedException("issue 14"); }
    }
}
