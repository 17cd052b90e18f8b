/*
 * Describes a shaded band on an axis from StartValue to StopValue, with a colour, a fill pattern
 * and a ZoneStyles value kept as an int. The shorter constructors default to FillStyle.Solid and
 * ZoneStyles.None and chain to the full one. ToString prints the fields for debugging.
 */
using System;
using System.Drawing;

namespace Garvirel
{
	public struct Zone
	{
		internal double StartValue;
		internal double StopValue;
		internal Color RegionColor;
		internal FillStyle RegionPattern;
		internal int RegionStyle;
		public override String ToString()
		{
			String text = "StartValue=" + StartValue + " StopValue=" + StopValue + " RegionColour=" + SharpArrays.Format(RegionColor);
			text += " RegionPattern=" + SharpArrays.Format(RegionPattern);
			// A style of zero, the stored form of ZoneStyles.None in the constructors, is left out
			// of the text.
			if (RegionStyle > 0)
			{
				ZoneStyles style = (ZoneStyles)RegionStyle;
				text += " RegionStyle=" + SharpArrays.Format(style);
			}
			return text;
		}
		
		public Zone(double startValue, double stopValue, Color regionColor, FillStyle regionPattern)
		: this(startValue, stopValue, regionColor, regionPattern, ZoneStyles.None)
		{
			// all done up there
		}
		public Zone(double startValue, double stopValue, Color regionColor)
		: this(startValue, stopValue, regionColor, FillStyle.Solid, ZoneStyles.None)
		{
			// all done up there
		}
		public Zone(double startValue, double stopValue, Color regionColor, FillStyle regionPattern, ZoneStyles regionStyle)
		{
			StartValue = startValue;
			StopValue = stopValue;
			RegionColor = regionColor;
			RegionPattern = regionPattern;
			RegionStyle = (int)regionStyle;
		}
	}
}
