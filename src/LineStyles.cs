using System;

namespace Garvirel
{
    /// <summary>
    /// The numbered dash types of a LineStyle; Custom is a flag for a style that carries its own pen or dash repeat
    /// </summary>
    internal enum LineStyles
    {
        Solid = 1,
        Dash = 2,
        Dot = 3,
        DashDot = 4,
        DashDotDot = 5,
        Invisible = 6,
        Custom = 64
    }
}
