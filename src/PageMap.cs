using System;

namespace Garvirel
{
    /// <summary>
    /// The hotspots of a rendered page, for finding what lies under a point.
    /// </summary>
    public class PageMap
    {
        public double Width { get { throw new NotImplementedException("issue 14"); } }
        public double Height { get { throw new NotImplementedException("issue 14"); } }
        public int FindHotspot(double x, double y) { throw new NotImplementedException("issue 14"); }
        public string FindHint(int hotspotId) { throw new NotImplementedException("issue 14"); }
        public string FindTip(int hotspotId) { throw new NotImplementedException("issue 14"); }
        public string GetTracker(double x, double y) { throw new NotImplementedException("issue 14"); }
    }
}
