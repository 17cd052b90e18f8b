using System;
using System.Drawing;

namespace Garvirel
{
	/// <summary>
	/// A dash style: a predefined numbered type, or Custom with an optional pen and a dash repeat.
	/// </summary>
	public struct LineStyle
	{
		internal int dashtype;
		internal String name;
		internal double[] definition;
		internal Pen pen;
		/// <summary>
		/// Unknown ids become Custom with the Solid bit combined in, not an error; FromName throws
		/// instead.
		/// </summary>
		internal static LineStyle FromId(int id)
		{
			LineStyle style;
			switch (id)
			{
				case (int) LineStyles.Solid:
					style = new LineStyle((int) LineStyles.Solid, "Solid");
					break;
				case (int) LineStyles.Dash:
					style = new LineStyle((int) LineStyles.Dash, "Dash");
					break;
				case (int) LineStyles.Dot:
					style = new LineStyle((int) LineStyles.Dot, "Dot");
					break;
				case (int) LineStyles.DashDot:
					style = new LineStyle((int) LineStyles.DashDot, "DashDot");
					break;
				case (int) LineStyles.DashDotDot:
					style = new LineStyle((int) LineStyles.DashDotDot, "DashDotDot");
					break;
				case (int) LineStyles.Invisible:
					style = new LineStyle((int) LineStyles.Invisible, "Invisible");
					break;
				default:
					style = new LineStyle((int) LineStyles.Custom | (int) LineStyles.Solid, "Custom");
					break;
			}
			return style;
		}
		/// <summary>
		/// Looks up a predefined style by name or number; spaces and hyphens are ignored and
		/// case does not matter.
		/// </summary>
		public static LineStyle FromName(String name)
		{
			LineStyle style;
			// Example: "Dash-Dot" becomes "dashdot". A null name fails here.
			switch (lc(SharpArrays.Without(name, " -")))
			{
				case "solid":
				case "1":
					style = new LineStyle((int) LineStyles.Solid, "Solid");
					break;
				case "dash":
				case "dashed":
				case "2":
					style = new LineStyle((int) LineStyles.Dash, "Dash");
					break;
				case "dot":
				case "dotted":
				case "3":
					style = new LineStyle((int) LineStyles.Dot, "Dot");
					break;
				case "dashdot":
				case "dotdash":
				case "4":
					style = new LineStyle((int) LineStyles.DashDot, "DashDot");
					break;
				case "dashdashdot":
				case "dashdotdot":
				case "5":
					style = new LineStyle((int) LineStyles.DashDotDot, "DashDotDot");
					break;
				case "invisible":
				case "6":
					style = new LineStyle((int) LineStyles.Invisible, "Invisible");
					break;
				default:
					throw new ArgumentException(name + " is not a valid LineStyle");
			}
			return style;
		}
		private LineStyle(int dtype, String dname)
		{
			dashtype = dtype;
			name = dname;
			definition = new double[0];
			pen = null;
		}
		internal LineStyle(int newtype)
		{
			name = "Any";
			dashtype = newtype;
			definition = new double[0];
			pen = null;
		}
		/// <summary>
		/// Creates a new style that will delegate to a custom pen.
		/// </summary>
		public LineStyle(Pen lstyle)
		{
			name = "Custom";
			dashtype = (int) LineStyles.Custom;
			definition = new double[0];
			pen = lstyle;
		}
		/// <summary>
		/// Creates a new style that will delegate to a custom pen, supplying dash data that SharpPlot
		/// will be able to use in various places, or understand.
		/// </summary>
		public LineStyle(Pen lstyle, int[] dashRepeat)
		{
			name = "Custom";
			dashtype = (int) LineStyles.Custom;
			definition = SharpArrays.Promote(dashRepeat);
			pen = lstyle;
		}
		/// <summary>
		/// Creates a new style by integer repeat; dash repeat information allows us to calculate the
		/// intended dash behaviours later, when legends and the like will be necessary.
		/// </summary>
		public LineStyle(int[] dashRepeat)
		{
			name = "Custom";
			dashtype = (int) LineStyles.Custom;
			definition = SharpArrays.Promote(dashRepeat);
			pen = null;
		}
		/// <summary>
		/// Creates a new style that will delegate to a custom pen, supplying dash data that SharpPlot
		/// will be able to use in various places, or understand.
		/// </summary>
		public LineStyle(Pen lstyle, double[] dashRepeat)
		{
			name = "Custom";
			dashtype = (int) LineStyles.Custom;
			definition = dashRepeat;
			pen = lstyle;
		}
		/// <summary>
		/// Creates a new style by ratio; dash repeat information allows us to calculate the
		/// intended dash behaviours later, when legends and the like will be necessary.
		/// </summary>
		public LineStyle(double[] dashRepeat)
		{
			// The dash sum limit is checked before reshaping; a total above 1000 throws.
			name = "Custom";
			dashtype = (int) LineStyles.Custom;
			definition = (double[]) dashRepeat.Clone();
			pen = null;
			if (1000d < SharpArrays.PlusReduce(definition))
			{
				throw new ArgumentException("Dash repeat too long to draw - " + SharpArrays.Format(definition));
			}
			// Splits the repeat into pairs and reverses their order, then flattens it again. With
			// an odd count the reshape drops the unpaired last entry, assuming Reshape takes
			// elements in order.
			definition = SharpArrays.Ravel(SharpArrays.ReverseFirst(this.LineStyle_d1(definition)));
		}
		private double[,] LineStyle_d1(double[] omega)
		{
			// Shape is floor(n/2) rows by 2 columns. Example: 5 values give 2 rows.
			return SharpArrays.Reshape(SharpArrays.Join(SharpArrays.Floor(.5D * omega.Length), 2), omega);
		}
		public override string ToString()
		{
			String text = "LineStyle [" + this.dashtype + ',' + this.name;
			if (!SharpArrays.IsEmpty(definition))
			{
				text += ",(" + SharpArrays.Format(definition) + ')';
			}
			text += ']';
			return text;
		}
		private static LineStyle getDash()
		{
			return new LineStyle((int) LineStyles.Dash, "Dash");
		}
		private static LineStyle getDashDot()
		{
			return new LineStyle((int) LineStyles.DashDot, "DashDot");
		}
		private static LineStyle getDashDotDot()
		{
			return new LineStyle((int) LineStyles.DashDotDot, "DashDotDot");
		}
		private static LineStyle getDot()
		{
			return new LineStyle((int) LineStyles.Dot, "Dot");
		}
		private static LineStyle getInvisible()
		{
			return new LineStyle((int) LineStyles.Invisible, "Invisible");
		}
		/// <summary>
		/// Each property builds a new value, so callers never share one instance.
		/// </summary>
		private static LineStyle getSolid()
		{
			return new LineStyle((int) LineStyles.Solid, "Solid");
		}
		private static String lc(String v)
		{
			return v.ToLower();
		}
		#region Static fields...
		public static LineStyle Dash
		{
			get
			{
				return getDash();
			}
		}
		public static LineStyle DashDot
		{
			get
			{
				return getDashDot();
			}
		}
		public static LineStyle DashDotDot
		{
			get
			{
				return getDashDotDot();
			}
		}
		public static LineStyle Dot
		{
			get
			{
				return getDot();
			}
		}
		public static LineStyle Invisible
		{
			get
			{
				return getInvisible();
			}
		}
		public static LineStyle Solid
		{
			get
			{
				return getSolid();
			}
		}
		#endregion
	}
}
