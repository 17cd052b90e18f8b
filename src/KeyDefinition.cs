/*
 * Holds the settings for one legend key sample: a type code, colour, fill pattern, dash code, nib,
 * marker, effect codes, halo, edge flag, scale and position. The public constructors take
 * LineStyle, FillStyle or Marker values and keep only their integer codes. Every constructor
 * chains to the eleven-argument one, which copies the effect array and turns Edged on. IdealWidth
 * uses these fields and the font size to size the key sample, and ToString prints the fields that
 * matter for each type.
 */
namespace Garvirel
{
	using System;
	using System.Drawing;
	
	public struct KeyDefinition
	{
		/// <summary>
		/// Picks the branch in IdealWidth: 1 and 3 share the line and marker rule, 2 gets a fixed
		/// width, 9 gets zero, and any other value makes IdealWidth throw.
		/// </summary>
		internal int Type;
		internal Color Color;
		internal int Line;
		internal double Nib;
		internal int Marker;
		/// <summary>
		/// Always a copy made by the full constructor, so a caller may reuse the array it passed
		/// in.
		/// </summary>
		internal int[] Effect;
		
		internal int Pattern;
		internal bool Halo;
		internal double Xpos,
		Ypos;
		internal double ScaledBy;
		internal bool Edged; // draw an outline on filled charts?
		internal double IdealWidth(psb mypsb, double fsize)
		{
			double width;
			switch (this.Type)
			{
				case 1:
				case 3:
					if (this.Line > 0)
					{
						width = 1.7 * fsize;
						width += SharpArrays.Times(ScaledBy > 1, ScaledBy);
						if (this.Line > 1 && this.Nib > 1)
						{
							if (this.Line > 6)
							{
								// Dash codes above 6 take their repeat from mypsb, and the sample
								// must then be at least Nib times that repeat with its last
								// element dropped.
								double[] Rep = mypsb.GetDashRepeat(this.Line);
								width = SharpArrays.Max(width, this.Nib * SharpArrays.PlusReduce(SharpArrays.Drop(-1, Rep)));
							}
							else
							{
								// The value inside Signum is never below 0.4, so thick predefined
								// dashes make the sample one unit wider.
								width += SharpArrays.Signum(SharpArrays.Max(.4D, SharpArrays.Power(this.Nib, .75D)));
							}
						}
						// Only markers numbered above 21 can widen a line sample.
						if (this.Marker > 0 && this.Marker > 21)
						{
							// don't overlap markers with descenders on the line below
							width = SharpArrays.Max(width, fsize + SharpArrays.First(mypsb.GetMarkerSize(this.Marker)));
						}
					}
					else if (this.Marker > 21)
					{
						// no lines; just markers that don't overlap horribly
						width = fsize + SharpArrays.First(mypsb.GetMarkerSize(this.Marker));
					}
					else
					{
						// No line and a small marker; for example ScaledBy 1 and fsize 10 give 4.8
						// + 2 = 6.8.
						width = 4.8D * SharpArrays.Max(1, this.ScaledBy) + fsize * .2D;
					}
					break;
				case 2:
					width = 1.7 * fsize;
					break;
				case 9:
					width = 0;
					break;
				default:
					throw new ArgumentException("Invalid key type " + this.Type);
			}
			return width;
		}
		/// <summary>
		/// Defaults are pattern 15, a solid dash, nib 1, no marker and scale 1.
		/// </summary>
		public KeyDefinition(int type, Color color)
		: this(type, color, 15, LineStyle.Solid.dashtype, 1d, 0, false, new int[] { }, 1, 0d, 0)
		{
			// all done up there
		}
		public KeyDefinition(int type, Color color, FillStyle pattern)
		: this(type, color, pattern.filltype, 0, 0, 0, false, new int[] { }, 1, 0, 0)
		{
			// all done up there
		}
		public KeyDefinition(int type, Color color, LineStyle line, double nib)
		: this(type, color, 0, line.dashtype, nib, 0, false, new int[] { }, 1, 0, 0)
		{
			// all done up there
		}
		public KeyDefinition(int type, Color color, LineStyle line, double nib, Marker marker)
		: this(type, color, 0, line.dashtype, nib, marker.markertype, false, new int[] { }, 1, 0, 0)
		{
			// all done up there
		}
		internal KeyDefinition(int type, Color color, int pattern)
		: this(type, color, pattern, 0, 0d, 0, false, new int[] { }, 1, 0d, 0d)
		{
			// all done up there
		}
		internal KeyDefinition(int type, Color color, int pattern, int line, double nib, int marker, bool halo, int[] effect)
		: this(type, color, pattern, line, nib, marker, halo, effect, 1, 0d, 0d)
		{
			// all done up there
		}
		internal KeyDefinition(int type, Color color, int pattern, int line, double nib,
			int marker, bool halo, int[] effect, double scale)
		: this(type, color, pattern, line, nib, marker, halo, effect, scale, 0d, 0d)
		{
			// all done up there
		}
		/// <summary>
		/// All other constructors end here, so Edged always starts out true.
		/// </summary>
		internal KeyDefinition(int type, Color color, int pattern, int line, double nib,
			int marker, bool halo, int[] effect, double scale, double xpos, double ypos)
		{
			this.Type = type;
			this.Color = color;
			this.Pattern = pattern;
			this.Line = line;
			this.Nib = nib;
			this.Marker = marker;
			this.Halo = halo;
			this.Edged = true;
			this.Effect = (int[])effect.Clone();
			this.ScaledBy = scale;
			this.Xpos = xpos;
			this.Ypos = ypos;
		}
		/// <summary>
		/// An empty Effect prints as [none].
		/// </summary>
		public override String ToString()
		{
			String effectText;
			if (this.Effect.Length == 0)
				effectText = "[none]";
			else
				effectText = SharpArrays.Format(this.Effect);
			String haloText;
			if (this.Halo) haloText = "true"; else haloText = "false";
			String edgedText;
			if (this.Edged) edgedText = "true"; else edgedText = "false";
			String text;
			switch (this.Type)
			{
				case 1: // Line
					text = "Type=" + this.Type + " Colour=" + SharpArrays.Format(this.Color)
						+ " Line=" + this.Line + " Nib=" + this.Nib
						+ " Marker=" + this.Marker + " Scale=" + this.ScaledBy
						+ " Halo=" + haloText + " Effect=" + effectText;
					break;
				case 2: // Fill
					text = "Type=" + this.Type + " Colour=" + SharpArrays.Format(this.Color)
						+ " Pattern=" + this.Pattern
						+ " Edged=" + edgedText;
					break;
				case 3: // Nib
					text = "Type=" + this.Type + " Colour=" + SharpArrays.Format(this.Color)
						+ " Line=" + this.Line + " Nib=" + this.Nib;
					break;
				case 9: // Label
					text = "Type=" + this.Type + " Colour=" + SharpArrays.Format(this.Color)
						+ " Xpos=" + this.Xpos + " Ypos=" + this.Ypos;
					break;
				default:
					text = "Type=" + this.Type + " Colour=" + SharpArrays.Format(this.Color)
						+ " Pattern=" + this.Pattern + " Line=" + this.Line + " Nib=" + this.Nib
						+ " Marker=" + this.Marker
						+ " Halo=" + haloText + " Effect=" + effectText;
					break;
			}
			return text;
		}
	}
}
