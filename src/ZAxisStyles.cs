using System;

namespace Garvirel
{
    /// <summary>
    /// Stores information about axis styles
    /// </summary>
    [Flags]
    public enum ZAxisStyles
    {
        /// <summary>
        /// Labels are not allowed to be negative
        /// </summary>
        ForceZero = 0x01,
        /// <summary>
        /// Draw grid lines spanning the chart
        /// </summary>
        GridLines = 0x02,
        /// <summary>
        /// Stretch the axis exactly to the dataset; no margins on the edges
        /// </summary>
        ExactFit = 0x04,
        /// <summary>
        /// Draw a plain axis, with no lines or markings        
        /// </summary>
        PlainAxis = 0x08,
        /// <summary>
        /// Don't label the axis numerically
        /// </summary>
        NoLabels = 0x10,
        /// <summary>
        /// Use no angled labels
        /// </summary>
        FlatText = 0x20,
        /// <summary>
        /// Draw the caption at the end of the axis, not in the middle
        /// </summary>
        AtEndCaption = 0x40,
    }
}
