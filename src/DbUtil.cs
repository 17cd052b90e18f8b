namespace Garvirel
{
	using System;
	using System.Data;
	
	/// <summary>
	/// <p>When integrating SharpPlot with a Database, this type might be very helpful.
	/// Many tables are best plotted as variables against dates (or times, or dates and times).
	/// These methods will assist you in obtaining consistently-sized series for analysis
	/// and for use in the RealVariable constructors.</p>
	/// </summary>
	public sealed class DbUtil {
		/// <summary>
		/// Only static methods; no instances.
		/// </summary>
		private DbUtil() { }
		/// <summary>
		/// 
		/// Same as getIntegers(sel, 0, cols)
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="cols">Columns to move across</param>
		/// <returns>An array with one column per column name.</returns>
		public static int[][] GetIntegers(DataRow[] sel, params String[] cols)
		{
			return GetIntegers(sel, 0, cols);
		}
		/// <summary>
		/// 
		/// Coerce a result set into an array of integer arrays where each subsequent element corresponds to a
		/// range of columns.
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="nullFiller">The default value to apply to DBNull cells</param>
		/// <param name="cols">Columns to move across</param>
		/// <returns>An array with one column per column name.</returns>
		public static int[][] GetIntegers(DataRow[] sel, int nullFiller, params String[] cols)
		{
			int[][] res = new int[cols.Length][];
			for (int i = 0; i < res.Length; i++)
			{
				res[i] = GetIntegers(sel, nullFiller, cols[i]);
			}
			return res;
		}
		/// <summary>
		/// 
		/// Coerce two columns of a resultset into an array of integer arrays where each subsequent
		/// element corresponds to a column.
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="filler">The default value to apply to DBNull cells</param>
		/// <param name="col1">The x axis - usually the independent variable</param>
		/// <param name="col2">The y axis - often the responder or dependent variable</param>
		/// <returns>An array with one column per column name.</returns>
		public static int[][] GetIntegers(DataRow[] sel, int filler, String col1, String col2)
		{
			int[][] res = new int[2][];
			res[0] = GetIntegers(sel, filler, col1);
			res[1] = GetIntegers(sel, filler, col2);
			return res;
		}
		/// <summary>
		/// 
		/// Same as getIntegers(sel, 0, col)
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="col">Column to move across</param>
		/// <returns>The values of the column.</returns>
		public static int[] GetIntegers(DataRow[] sel, String col)
		{
			return GetIntegers(sel, 0, col);
		}
		/// <summary>
		/// 
		/// Coerce one column of a result set into an array of integer.
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="nullFiller">The default value to apply to DBNull cells</param>
		/// <param name="col">Column to move across</param>
		/// <returns>The values of the column.</returns>
		public static int[] GetIntegers(DataRow[] sel, int nullFiller, String col)
		{
			// No rows gives an empty array without looking at the column, so a wrong column name
			// goes unnoticed when the input is empty.
			int[] data = new int[sel.Length];
			if (data.Length == 0)
				return data;
			Type columnType;
			try
			{
				// The column type is read once from the first row's table, and every row is
				// converted as that type. Rows from another table with a different type could fail
				// in the casts below.
				columnType = sel[0].Table.Columns[col].DataType;
			}
			catch (Exception)
			{
				throw new ArgumentException("Column name \"" + col + "\" not matched in selection");
			}
			object cell;
			for (int i = 0; i < data.Length; i++)
			{
				cell = sel[i][col];
				// Null cells take the filler and skip the conversion entirely.
				if (DBNull.Value == cell)
				{
					data[i] = nullFiller;
					continue;
				}
				if ((typeof(Double) == columnType) || (typeof(Single) == columnType))
				{
					// Adding 0.5 and truncating rounds positive values half up. Negative values
					// move toward zero, for example -1.7 becomes -1. Values beyond the int range
					// give an unspecified result.
					data[i] = (int)(Convert.ToDouble(cell) + .5);
				}
				else if (typeof(DateTime) == columnType)
				{
					// Keeps the whole-day part of the OLE Automation date, so the time of day is
					// lost; dates before the OLE epoch move toward zero.
					data[i] = (int)((DateTime)cell).ToOADate();
				}
				else if (typeof(TimeSpan) == columnType)
				{
					// Whole seconds, with the fraction truncated.
					data[i] = (int)((TimeSpan)cell).TotalSeconds;
				}
				else
				{
					try
					{
						// For other types the conversion may fail; any failure is reported as an
						// ArgumentException naming the column.
						data[i] = Convert.ToInt32(cell);
					}
					catch (Exception)
					{
						throw new ArgumentException("Column \"" + col + "\" cannot be coerced to integer");
					}
				}
			}
			return data;
		}
		/// <summary>
		/// 
		/// Coerce two columns of a resultset into an array of double arrays where each subsequent
		/// element corresponds to a column.
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="filler">The default value to apply to DBNull cells</param>
		/// <param name="col1">The x axis - usually the independent variable</param>
		/// <param name="col2">The y axis - often the responder or dependent variable</param>
		/// <returns>An array with one column per column name.</returns>
		public static double[][] GetDoubles(DataRow[] sel, double filler, String col1, String col2)
		{
			double[][] res = new double[2][];
			res[0] = GetDoubles(sel, filler, col1);
			res[1] = GetDoubles(sel, filler, col2);
			return res;
		}
		/// <summary>
		/// 
		/// Same as getDoubles(sel, 0, cols)
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="cols">Columns to move across</param>
		/// <returns>An array with one column per column name.</returns>
		public static double[][] GetDoubles(DataRow[] sel, params String[] cols)
		{
			return GetDoubles(sel, 0, cols);
		}
		/// <summary>
		/// 
		/// Coerce a result set into an array of double arrays where each subsequent element corresponds to a
		/// range of columns.
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="nullFiller">The default value to apply to DBNull cells</param>
		/// <param name="cols">Columns to move across</param>
		/// <returns>An array with one column per column name.</returns>
		public static double[][] GetDoubles(DataRow[] sel, double nullFiller, params String[] cols)
		{
			double[][] res = new double[cols.Length][];
			for (int i = 0; i < res.Length; i++)
			{
				res[i] = GetDoubles(sel, nullFiller, cols[i]);
			}
			return res;
		}
		/// <summary>
		/// 
		/// Same as getDoubles(sel, 0, col)
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="col">Column to move across</param>
		/// <returns>The values of the column.</returns>
		public static double[] GetDoubles(DataRow[] sel, String col)
		{
			return GetDoubles(sel, 0, col);
		}
		/// <summary>
		/// 
		/// Coerce one column of a result set into an array of double.
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="nullFiller">The default value to apply to DBNull cells</param>
		/// <param name="col">Column to move across</param>
		/// <returns>The values of the column.</returns>
		public static double[] GetDoubles(DataRow[] sel, double nullFiller, String col)
		{
			double[] data = new double[sel.Length];
			if (data.Length == 0)
				return data;
			Type columnType;
			try
			{
				columnType = sel[0].Table.Columns[col].DataType;
			}
			catch (Exception)
			{
				throw new ArgumentException("Column name \"" + col + "\" not matched in selection");
			}
			object cell;
			for (int i = 0; i < data.Length; i++)
			{
				cell = sel[i][col];
				if (DBNull.Value == cell)
				{
					data[i] = nullFiller;
					continue;
				}
				else if (typeof(DateTime) == columnType)
				{
					// Unlike the integer version, the time of day is kept as the fractional part
					// of the day count.
					data[i] = ((DateTime)cell).ToOADate();
				}
				else if (typeof(TimeSpan) == columnType)
				{
					data[i] = ((TimeSpan)cell).TotalSeconds;
				}
				else
				{
					try
					{
						data[i] = Convert.ToDouble(cell);
					}
					catch (Exception)
					{
						throw new ArgumentException("Column \"" + col + "\" cannot be coerced to double");
					}
				}
			}
			return data;
		}
		/// <summary>
		/// 
		/// Coerce two columns of a result set into an array of string arrays where each subsequent
		/// element corresponds to a column.
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="filler">The default value to apply to DBNull cells</param>
		/// <param name="col1">First column to move across</param>
		/// <param name="col2">Second column to move across</param>
		/// <returns>An array with one column per column name.</returns>
		public static String[][] GetStrings(DataRow[] sel, String filler, String col1, String col2)
		{
			String[][] res = new String[2][];
			res[0] = GetStrings(sel, filler, col1);
			res[1] = GetStrings(sel, filler, col2);
			return res;
		}
		/// <summary>
		/// 
		/// Same as getStrings(sel, "", cols)
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="cols">Columns to move across</param>
		/// <returns>An array with one column per column name.</returns>
		public static String[][] GetStrings(DataRow[] sel, params String[] cols)
		{
			return GetStrings(sel, "", cols);
		}
		/// <summary>
		/// 
		/// Coerce a result set into an array of string arrays where each subsequent element corresponds to a
		/// range of columns.
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="nullFiller">The default value to apply to DBNull cells</param>
		/// <param name="cols">Columns to move across</param>
		/// <returns>An array with one column per column name.</returns>
		public static String[][] GetStrings(DataRow[] sel, String nullFiller, params String[] cols)
		{
			String[][] res = new String[cols.Length][];
			for (int i = 0; i < res.Length; i++)
			{
				res[i] = GetStrings(sel, nullFiller, cols[i]);
			}
			return res;
		}
		/// <summary>
		/// 
		/// Same as getStrings(sel, "", col)
		/// 
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="col">Column to move across</param>
		/// <returns>The values of the column.</returns>
		public static String[] GetStrings(DataRow[] sel, String col)
		{
			return GetStrings(sel, "", col);
		}
		/// <summary>
		/// Coerce one column of a result set into an array of string.
		/// </summary>
		/// <param name="sel">Array to take data from</param>
		/// <param name="nullFiller">The default value to apply to DBNull cells</param>
		/// <param name="col">Column to move across</param>
		/// <returns>The values of the column.</returns>
		public static String[] GetStrings(DataRow[] sel, String nullFiller, String col)
		{
			String[] data = new String[sel.Length];
			if (data.Length == 0)
				return data;
			try
			{
				// Only checks that the column exists; any non-null cell can then be turned into
				// text.
				Type forget = sel[0].Table.Columns[col].DataType;
			}
			catch (Exception)
			{
				throw new ArgumentException("Column name \"" + col + "\" not matched in selection");
			}
			object cell;
			for (int i = 0; i < data.Length; i++)
			{
				cell = sel[i][col];
				if (DBNull.Value == cell)
				{
					data[i] = nullFiller;
					continue;
				}
				else
				{
					// Uses the value's own ToString, so numbers and dates follow the current
					// culture's format.
					data[i] = cell.ToString();
				}
			}
			return data;
		}
	}
}
