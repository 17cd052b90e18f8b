using System;

namespace Garvirel
{
    /// <summary>
    /// Style flags affecting chart zoning, and infobox visibility on mouseover
    /// </summary>
    [FlagsAttribute()]
    public enum ZoneStyles
    {
        /// <summary>
        /// No zone style set
        /// </summary>
        None = 0,
        /// <summary>
        /// Span the chart zone to the axes, and not to the chart frame
        /// </summary>
        SpanAxes = 0x01,
        /// <summary>
        /// Span the zone to contact the chart frame (this is the default behaviour)
        /// </summary>
        SpanFrame = 0x02,
        /// <summary>
        /// Span the zone to contact the edges of the page; not currently enabled
        /// </summary>
        SpanPaper = 0x04,
        /// <summary>
        /// Allow infoboxes to appear for this zone even if other zones are stacked in this area
        /// </summary>
        Intersect = 0x08
    }
}
