using System;

namespace Garvirel
{
    /// <summary>
    /// Additional flags needed to define the properties of axis tick marks
    /// </summary>
    [Flags]
    public enum ZTickStyles
    {
        /// <summary>
        /// Don't draw tick marks along the axis
        /// </summary>
        NoTicks = 0x01,
    }
}
