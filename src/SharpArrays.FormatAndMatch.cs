/*
 * Pads, trims, picks, prints and compares the library's scalar, vector, jagged and matrix values.
 * Take cuts a value to a requested length from the front when the count is non-negative, or from
 * the back when it is negative, and fills places the source lacks with false, an empty string or
 * an empty row. The bool matrix Take sends each sign pair of its two counts to one of four
 * helpers. First returns the leading element, or an empty default for empty input. Format turns
 * values into text, with matrices shown as braced rows, and Display prints that text as one
 * console line. Match and NotMatch compare rank, lengths and elements in turn, and answer at once
 * when the ranks differ.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Garvirel
{
	internal sealed partial class SharpArrays
	{
		#region Support for Take

		/// <summary>
		/// Keeps the last |rows| rows and the first cols columns of data in a new rows-by-cols
		/// matrix, for a negative row count with a non-negative column count. Source row t and
		/// result row j both count up from the bottom, so rows keep their order. Rows beyond the
		/// source are padded with empty strings at the top, and columns beyond its width are padded
		/// on the right. Example: 3 source rows with rows -2 copy source rows 1 and 2 into result
		/// rows 0 and 1.
		/// </summary>
		private static string[,] TakeMatNegativePositive(int rows, int cols, string[,] data)
		{
			// The sign has done its job of picking this helper; from here the magnitude sizes the
			// result.
			rows = Math.Abs(rows);

			int arows, acols;
			GetMatBounds(data, out arows, out acols);

			string[,] result = new string[rows, cols];
			for (int i = 0; i < rows; ++i)
			{
				// t walks source rows backward from the last one and turns negative once |rows|
				// exceeds the source height, which marks a padding row. Example: arows 3 and rows
				// -5 give t -1 and -2 for i 3 and 4, so result rows 1 and 0 are padding.
				int t = arows - i - 1;
				int j = rows - i - 1;
				for (int k = 0; k < cols; ++k)
				{
					// Since i starts at 0, t never reaches arows; the tests that decide padding
					// are t >= 0 for rows above the source and k < acols for columns past its
					// right edge.
					if (t < arows && t >= 0 && k < acols)
						result[j, k] = data[t, k];
					else
						result[j, k] = "";
				}
			}

			return result;
		}

		/// <summary>
		/// With both counts negative, keeps the last |rows| rows and the last |cols| columns
		/// aligned to the bottom-right corner, with empty strings in the top rows and left columns
		/// the source cannot fill. Example: a 2x2 source with counts -3 and -3 gives a 3x3 result
		/// whose bottom-right 2x2 block is the source and whose top row and left column are empty
		/// strings.
		/// </summary>
		private static string[,] TakeMatNegativeNegative(int rows, int cols, string[,] data)
		{
			cols = Math.Abs(cols);
			rows = Math.Abs(rows);

			int arows, acols;
			GetMatBounds(data, out arows, out acols);

			string[,] result = new string[rows, cols];
			for (int i = 0; i < rows; ++i)
			{
				int t = arows - i - 1;
				int j = rows - i - 1;
				for (int k = 0; k < cols; ++k)
				{
					// u walks source columns from the right edge while result column cols-k-1
					// walks from its own right edge, which keeps the two right edges aligned.
					int u = acols - k - 1;
					if (t < arows && t >= 0 && u >= 0 && u < acols)
						result[j, cols - k - 1] = data[t, u];
					else
						result[j, cols - k - 1] = "";
				}
			}

			return result;
		}

		/// <summary>
		/// Applies count along one axis and keeps the whole extent of the other, then hands the
		/// pair to the two-count matrix Take. Axis 1 trims or pads rows and axis 2 trims or pads
		/// columns. Example: a 4x3 matrix with count -2 on axis 1 becomes the pair {-2, 3}, which
		/// is the last two rows with all three columns.
		/// </summary>
		public static string[,] Take(int count, string[,] data, int axis)
		{
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			switch (axis)
			{
				case 1:	return Take(new int[] {count, cols}, data);
				case 2:	return Take(new int[] {rows, count}, data);
			}
			// Any axis other than 1 or 2 falls through the switch to this exception.
			throw new Exception("axis must be 1 or 2.");
		}

		/// <summary>
		/// true counts as 1 and false as 0, so true keeps one row or column and false leaves that
		/// axis empty.
		/// </summary>
		public static string[,] Take(bool count, string[,] data, int axis)
		{
			if (count)
				return Take(1, data, axis);
			return Take(0, data, axis);
		}

		/// <summary>
		/// An empty vector gives an empty string instead of an index error.
		/// </summary>
		public static string First(string[] data)
		{
			if (data.Length == 0)
				return "";
			return data[0];
		}

		/// <summary>
		/// data.Length counts all cells, so a matrix with zero rows or zero columns gives an empty
		/// string; otherwise the result is the top-left cell.
		/// </summary>
		public static string First(string[,] data)
		{
			if (data.Length == 0)
				return "";
			return data[0, 0];
		}

		/// <summary>
		/// Returns the first row array itself, so later writes to the result also change data; an
		/// empty outer array gives a new empty row.
		/// </summary>
		public static string[] First(string[][] data)
		{
			if (data.Length == 0)
				return new string[0];
			return data[0];
		}

		/// <summary>
		/// Builds |count| falses with data at one end: index 0 for a positive count and the last
		/// index for a negative one. A zero count gives an empty array. Example: count -3 with data
		/// true gives [false, false, true].
		/// </summary>
		public static bool[] Take(int count, bool data)
		{
			int abs = Math.Abs(count);
			bool[] result = new bool[abs];

			if (count > 0)
			{
				result[0] = data;
				for (int i = 1; i < count; ++i)
					result[i] = default(bool);
			}
			else if (count < 0)
			{
				for (int i = 0; i < abs-1; ++i)
					result[i] = default(bool);
				result[abs-1] = data;
			}

			return result;
		}

		public static bool[] Take(bool count, bool data)
		{
			if (count)
				return Take(1, data);
			return Take(0, data);
		}

		/// <summary>
		/// A positive count keeps the first count elements and pads with false at the end. A
		/// negative count keeps the last |count| elements and pads with false at the front.
		/// Example: data [a, b] with count -3 copies b to slot 2 and a to slot 1, then finds k -1
		/// and writes false to slot 0, giving [false, a, b].
		/// </summary>
		public static bool[] Take(int count, bool[] data)
		{
			int rows = data.Length;

			bool[] result;
			if (count >= 0)
			{
				result = new bool[count];
				for (int i = 0; i < count; ++i)
				{
					if (i < rows)
						result[i] = data[i];
					else
						result[i] = default(bool);
				}
			}
			else
			{
				// From here the negative branch works with the magnitude and fills result from its
				// last slot toward its first.
				count *= -1;
				result = new bool[count];

				int j = result.Length;
				for (int i = 0; i < count; ++i)
				{
					int k = rows - i - 1;
					if (k >= 0)
						result[j-i-1] = data[k];
					else
						result[j-i-1] = default(bool);
				}
			}

			return result;
		}

		public static bool[] Take(bool count, bool[] data)
		{
			if (count)
				return Take(1, data);
			return Take(0, data);
		}

		/// <summary>
		/// The count vector must hold exactly one entry, the length along the single axis; any
		/// other length throws.
		/// </summary>
		public static bool[] Take(int[] count, bool[] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");
			return Take(count[0], data);
		}

		/// <summary>
		/// The single bool entry becomes a count of 1 or 0 through the bool overload.
		/// </summary>
		public static bool[] Take(bool[] count, bool[] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");
			return Take(count[0], data);
		}

		/// <summary>
		/// Applies the same front or back rule as the flat bool Take, but to rows. Kept rows are
		/// the same row arrays as in data, and padding rows are new empty arrays. Example: two rows
		/// with count 3 give both rows followed by one empty row.
		/// </summary>
		public static bool[][] Take(int count, bool[][] data)
		{
			int rows = data.Length;

			bool[][] result;
			if (count >= 0)
			{
				result = new bool[count][];
				for (int i = 0; i < count; ++i)
				{
					if (i < rows)
						result[i] = data[i];
					else
						result[i] = new bool[0];
				}
			}
			else
			{
				count *= -1;
				result = new bool[count][];

				int j = result.Length;
				for (int i = 0; i < count; ++i)
				{
					int k = rows - i - 1;
					if (k >= 0)
						result[j-i-1] = data[k];
					else
						result[j-i-1] = new bool[0];
				}
			}

			return result;
		}

		public static bool[][] Take(bool count, bool[][] data)
		{
			if (count)
				return Take(1, data);
			return Take(0, data);
		}

		public static bool[][] Take(int[] count, bool[][] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");
			return Take(count[0], data);
		}

		/// <summary>
		/// The pair is (rows, cols), and exactly two entries are required. A non-negative entry is
		/// measured from the top or left and a negative one from the bottom or right, and each of
		/// the four sign combinations has its own helper.
		/// </summary>
		public static bool[,] Take(int[] count, bool[,] data)
		{
			if (count.Length != 2)
				throw new Exception("count.Length must be 2");

			int rows = count[0];
			int cols = count[1];

			if (rows >= 0)
			{
				if (cols >= 0)
					return TakeMatPositivePositive(rows, cols, data);
				else
					return TakeMatPositiveNegative(rows, cols, data);
			}
			else
			{
				if (cols >= 0)
					return TakeMatNegativePositive(rows, cols, data);
				else
					return TakeMatNegativeNegative(rows, cols, data);
			}
		}

		/// <summary>
		/// Keeps the first rows rows and the first cols columns, padding with false below and to
		/// the right.
		/// </summary>
		private static bool[,] TakeMatPositivePositive(int rows, int cols, bool[,] data)
		{
			int arows, acols;
			// The first bound is written to acols and the second to arows. The test below compares
			// row index i with acols and column index j with arows, so each index is checked
			// against the bound from its own position.
			GetMatBounds(data, out acols, out arows);

			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; ++i)
			{
				for (int j = 0; j < cols; ++j)
				{
					if (i < acols && j < arows)
						result[i, j] = data[i, j];
					else
						result[i, j] = default(bool);
				}
			}

			return result;
		}

		/// <summary>
		/// Keeps the first rows rows and the last |cols| columns aligned right, padding with false
		/// on the left when |cols| exceeds the source width and below when rows exceeds the source
		/// height.
		/// </summary>
		private static bool[,] TakeMatPositiveNegative(int rows, int cols, bool[,] data)
		{
			int acols = GetMatCols(data);
			int arows = data.GetLength(0);

			cols = Math.Abs(cols);

			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; ++i)
			{
				for (int j = 0; j < cols; ++j)
				{
					// t is the source column counted from the right. Example: with source width 2
					// and cols -3, j 0 and 1 copy columns 1 and 0 into result columns 2 and 1,
					// then j 2 gives t -1 and result column 0 is false.
					int t = acols - j - 1;
					if (i < arows && t >= 0 && t < acols)
						result[i, cols - j - 1] = data[i, t];
					else
						result[i, cols - j - 1] = default(bool);
				}
			}

			return result;
		}

		/// <summary>
		/// Takes the last |rows| rows aligned to the bottom and the first cols columns. Missing
		/// rows become false at the top and missing columns become false on the right.
		/// </summary>
		private static bool[,] TakeMatNegativePositive(int rows, int cols, bool[,] data)
		{
			rows = Math.Abs(rows);

			int arows, acols;
			GetMatBounds(data, out arows, out acols);

			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; ++i)
			{
				int t = arows - i - 1;
				int j = rows - i - 1;
				for (int k = 0; k < cols; ++k)
				{
					if (t < arows && t >= 0 && k < acols)
						result[j, k] = data[t, k];
					else
						result[j, k] = default(bool);
				}
			}

			return result;
		}

		/// <summary>
		/// Takes the last |rows| rows and the last |cols| columns aligned to the bottom-right, with
		/// false on top and on the left. Example: a 1x1 source holding true with counts -2 and -2
		/// gives [[false, false], [false, true]].
		/// </summary>
		private static bool[,] TakeMatNegativeNegative(int rows, int cols, bool[,] data)
		{
			cols = Math.Abs(cols);
			rows = Math.Abs(rows);

			int arows, acols;
			GetMatBounds(data, out arows, out acols);

			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; ++i)
			{
				int t = arows - i - 1;
				int j = rows - i - 1;
				for (int k = 0; k < cols; ++k)
				{
					int u = acols - k - 1;
					if (t < arows && t >= 0 && u >= 0 && u < acols)
						result[j, cols - k - 1] = data[t, u];
					else
						result[j, cols - k - 1] = default(bool);
				}
			}

			return result;
		}

		/// <summary>
		/// Example: a 2x5 matrix with count 3 on axis 2 becomes the pair {2, 3}, the first three
		/// columns of both rows.
		/// </summary>
		public static bool[,] Take(int count, bool[,] data, int axis)
		{
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			switch (axis)
			{
				case 1:	return Take(new int[] {count, cols}, data);
				case 2:	return Take(new int[] {rows, count}, data);
			}
			throw new Exception("axis must be 1 or 2.");
		}

		public static bool[,] Take(bool count, bool[,] data, int axis)
		{
			if (count)
				return Take(1, data, axis);
			return Take(0, data, axis);
		}

		#endregion

		#region Support for First

		/// <summary>
		/// A scalar is its own first element.
		/// </summary>
		public static bool First(bool data)
		{
			return data;
		}

		/// <summary>
		/// An empty vector gives false.
		/// </summary>
		public static bool First(bool[] data)
		{
			if (data.Length == 0)
				return default(bool);
			return data[0];
		}

		/// <summary>
		/// Zero rows or zero columns both make Length zero and give false.
		/// </summary>
		public static bool First(bool[,] data)
		{
			if (data.Length == 0)
				return default(bool);
			return data[0, 0];
		}

		/// <summary>
		/// Returns the first row array itself; an empty outer array gives a new empty row.
		/// </summary>
		public static bool[] First(bool[][] data)
		{
			if (data.Length == 0)
				return new bool[0];
			return data[0];
		}

		#endregion

		#region Support for Format/Display

		/// <summary>
		/// Each Display overload writes the Format text for its argument, followed by a newline, to
		/// the console.
		/// </summary>
		public static void Display(int data)
		{
			Console.WriteLine(Format(data));
		}

		public static void Display(int[] data)
		{
			Console.WriteLine(Format(data));
		}

		public static void Display(int[,] data)
		{
			Console.WriteLine(Format(data));
		}

		/// <summary>
		/// Uses the current culture, which sets the negative sign.
		/// </summary>
		public static string Format(int data)
		{
			return data.ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Joins elements with single spaces and adds no brackets, so [1, -2, 3] gives "1 -2 3" and
		/// an empty array gives an empty string.
		/// </summary>
		public static string Format(int[] data)
		{
			StringBuilder result = new StringBuilder();

			for (int i = 0; i < data.Length; ++i)
			{
				result.Append(Format(data[i]));
				if (i < data.Length - 1)
					result.Append(' ');
			}

			return result.ToString();
		}

		/// <summary>
		/// Joins rows with a bar inside one pair of braces, and each row is space-joined. Example:
		/// [[1, 2], [3]] gives "{1 2|3}", and an empty outer array gives "{}".
		/// </summary>
		public static string Format(int[][] data)
		{
			StringBuilder result = new StringBuilder();

			result.Append('{');

			for (int i = 0; i < data.Length; ++i)
			{
				result.Append(Format(data[i]));
				if (i < data.Length - 1)
					result.Append("|");
			}

			result.Append('}');

			return result.ToString();
		}

		/// <summary>
		/// Braces each row and writes rows back to back with no separator, inside outer braces.
		/// Example: [[1, 2], [3, 4]] gives "{{1 2}{3 4}}", and a 2x0 matrix gives "{{}{}}".
		/// </summary>
		public static string Format(int[,] data)
		{
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			StringBuilder result = new StringBuilder();
			result.Append('{');

			for (int i = 0; i < rows; ++i)
			{
				result.Append('{');
				for (int j = 0; j < cols; ++j)
				{
					result.Append(Format(data[i, j]));
					if (j < cols - 1)
						result.Append(' ');
				}
				result.Append('}');
			}

			result.Append('}');
			return result.ToString();
		}

		/// <summary>
		/// dataFormat is a .NET numeric format string applied with the current culture; "D3", for
		/// example, turns 7 into "007".
		/// </summary>
		public static string Format(int data, string dataFormat)
		{
			return data.ToString(dataFormat, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns one string per element in the input's shape instead of one joined line.
		/// </summary>
		public static string[] Format(int[] data, string dataFormat)
		{
			string[] result = new string[data.Length];

			for (int i = 0; i < data.Length; ++i)
				result[i] = Format(data[i], dataFormat);

			return result;
		}

		/// <summary>
		/// Each output row has the length of its input row.
		/// </summary>
		public static string[][] Format(int[][] data, string dataFormat)
		{
			string[][] result = new string[data.Length][];

			for (int i = 0; i < data.Length; ++i)
				result[i] = Format(data[i], dataFormat);

			return result;
		}

		/// <summary>
		/// result has the same bounds as data, with each cell formatted alone.
		/// </summary>
		public static string[,] Format(int[,] data, string dataFormat)
		{
			int rows, cols;
			GetMatBounds(data, out rows, out cols);
			string[,] result = new string[rows, cols];

			for (int i = 0; i < rows; ++i)
			{
				for (int j = 0; j < cols; ++j)
					result[i, j] = Format(data[i, j], dataFormat);
			}

			return result;
		}

		public static void Display(double data)
		{
			Console.WriteLine(Format(data));
		}

		public static void Display(double[] data)
		{
			Console.WriteLine(Format(data));
		}

		public static void Display(double[,] data)
		{
			Console.WriteLine(Format(data));
		}

		/// <summary>
		/// Rounds to 8 decimal places before converting, so 0.123456789 prints as 0.12345679 and
		/// 0.1 + 0.2 prints as 0.3. The decimal separator comes from the current culture.
		/// </summary>
		public static string Format(double data)
		{
			return Math.Round(data, 8).ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Joins with spaces like the int form, and each value goes through the 8-place rounding.
		/// </summary>
		public static string Format(double[] data)
		{
			StringBuilder result = new StringBuilder();

			for (int i = 0; i < data.Length; ++i)
			{
				result.Append(Format(data[i]));
				if (i < data.Length - 1)
					result.Append(' ');
			}

			return result.ToString();
		}

		public static string Format(double[][] data)
		{
			StringBuilder result = new StringBuilder();

			result.Append('{');

			for (int i = 0; i < data.Length; ++i)
			{
				result.Append(Format(data[i]));
				if (i < data.Length - 1)
					result.Append("|");
			}

			result.Append('}');

			return result.ToString();
		}

		public static string Format(double[,] data)
		{
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			StringBuilder result = new StringBuilder();
			result.Append('{');

			for (int i = 0; i < rows; ++i)
			{
				result.Append('{');
				for (int j = 0; j < cols; ++j)
				{
					result.Append(Format(data[i, j]));
					if (j < cols - 1)
						result.Append(' ');
				}
				result.Append('}');
			}

			result.Append('}');
			return result.ToString();
		}

		/// <summary>
		/// No rounding happens here; the format string alone sets the digits. "F2" turns 1.5 into
		/// 1.50, with the culture's decimal separator.
		/// </summary>
		public static string Format(double data, string dataFormat)
		{
			return data.ToString(dataFormat, CultureInfo.CurrentCulture);
		}

		public static string[] Format(double[] data, string dataFormat)
		{
			string[] result = new string[data.Length];

			for (int i = 0; i < data.Length; ++i)
				result[i] = Format(data[i], dataFormat);

			return result;
		}

		public static string[][] Format(double[][] data, string dataFormat)
		{
			string[][] result = new string[data.Length][];

			for (int i = 0; i < data.Length; ++i)
				result[i] = Format(data[i], dataFormat);

			return result;
		}

		public static string[,] Format(double[,] data, string dataFormat)
		{
			int rows, cols;
			GetMatBounds(data, out rows, out cols);
			string[,] result = new string[rows, cols];

			for (int i = 0; i < rows; ++i)
			{
				for (int j = 0; j < cols; ++j)
					result[i, j] = Format(data[i, j], dataFormat);
			}

			return result;
		}

		public static void Display(char data)
		{
			Console.WriteLine(Format(data));
		}

		public static void Display(char[] data)
		{
			Console.WriteLine(Format(data));
		}

		public static void Display(char[,] data)
		{
			Console.WriteLine(Format(data));
		}

		/// <summary>
		/// The result is the one character; the culture argument does not change it.
		/// </summary>
		public static string Format(char data)
		{
			return data.ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Characters are joined with no separator, unlike the other vector forms, so ['a', 'b']
		/// gives "ab".
		/// </summary>
		public static string Format(char[] data)
		{
			StringBuilder result = new StringBuilder();

			for (int i = 0; i < data.Length; ++i)
			{
				result.Append(Format(data[i]));
			}

			return result.ToString();
		}

		/// <summary>
		/// Example: [['a', 'b'], ['c']] gives "{ab|c}".
		/// </summary>
		public static string Format(char[][] data)
		{
			StringBuilder result = new StringBuilder();

			result.Append('{');

			for (int i = 0; i < data.Length; ++i)
			{
				result.Append(Format(data[i]));
				if (i < data.Length - 1)
					result.Append("|");
			}

			result.Append('}');

			return result.ToString();
		}

		/// <summary>
		/// Rows are braced with no spaces inside, so a 2x2 matrix of a, b, c, d gives "{{ab}{cd}}".
		/// </summary>
		public static string Format(char[,] data)
		{
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			StringBuilder result = new StringBuilder();
			result.Append('{');

			for (int i = 0; i < rows; ++i)
			{
				result.Append('{');
				for (int j = 0; j < cols; ++j)
				{
					result.Append(Format(data[i, j]));
				}
				result.Append('}');
			}

			result.Append('}');
			return result.ToString();
		}

		public static void Display(string data)
		{
			Console.WriteLine(Format(data));
		}

		public static void Display(string[] data)
		{
			Console.WriteLine(Format(data));
		}

		public static void Display(string[,] data)
		{
			Console.WriteLine(Format(data));
		}

		/// <summary>
		/// Strings pass through unchanged.
		/// </summary>
		public static string Format(string data)
		{
			return data;
		}

		/// <summary>
		/// Elements are neither quoted nor escaped, so ["a b", "c"] and ["a", "b", "c"] both print
		/// as "a b c".
		/// </summary>
		public static string Format(string[] data)
		{
			StringBuilder result = new StringBuilder();

			for (int i = 0; i < data.Length; ++i)
			{
				result.Append(Format(data[i]));
				if (i < data.Length - 1)
					result.Append(' ');
			}

			return result.ToString();
		}

		public static string Format(string[][] data)
		{
			StringBuilder result = new StringBuilder();

			result.Append('{');

			for (int i = 0; i < data.Length; ++i)
			{
				result.Append(Format(data[i]));
				if (i < data.Length - 1)
					result.Append("|");
			}

			result.Append('}');

			return result.ToString();
		}

		/// <summary>
		/// Same braced layout as the numeric matrices, with cells written as they are.
		/// </summary>
		public static string Format(string[,] data)
		{
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			StringBuilder result = new StringBuilder();
			result.Append('{');

			for (int i = 0; i < rows; ++i)
			{
				result.Append('{');
				for (int j = 0; j < cols; ++j)
				{
					result.Append(Format(data[i, j]));
					if (j < cols - 1)
						result.Append(' ');
				}
				result.Append('}');
			}

			result.Append('}');
			return result.ToString();
		}

		public static void Display(bool data)
		{
			Console.WriteLine(Format(data));
		}

		public static void Display(bool[] data)
		{
			Console.WriteLine(Format(data));
		}

		public static void Display(bool[,] data)
		{
			Console.WriteLine(Format(data));
		}

		/// <summary>
		/// Gives "True" or "False"; the culture argument does not change these words.
		/// </summary>
		public static string Format(bool data)
		{
			return data.ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Example: [true, false] gives "True False".
		/// </summary>
		public static string Format(bool[] data)
		{
			StringBuilder result = new StringBuilder();

			for (int i = 0; i < data.Length; ++i)
			{
				result.Append(Format(data[i]));
				if (i < data.Length - 1)
					result.Append(' ');
			}

			return result.ToString();
		}

		public static string Format(bool[][] data)
		{
			StringBuilder result = new StringBuilder();

			result.Append('{');

			for (int i = 0; i < data.Length; ++i)
			{
				result.Append(Format(data[i]));
				if (i < data.Length - 1)
					result.Append("|");
			}

			result.Append('}');

			return result.ToString();
		}

		public static string Format(bool[,] data)
		{
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			StringBuilder result = new StringBuilder();
			result.Append('{');

			for (int i = 0; i < rows; ++i)
			{
				result.Append('{');
				for (int j = 0; j < cols; ++j)
				{
					result.Append(Format(data[i, j]));
					if (j < cols - 1)
						result.Append(' ');
				}
				result.Append('}');
			}

			result.Append('}');
			return result.ToString();
		}

		#endregion

		#region Support for match

		/// <summary>
		/// Scalar equality comes from EQ for the pair of types, and NotMatch returns its negation.
		/// </summary>
		public static bool Match(bool a, bool b)
		{
			return EQ(a, b);
		}

		public static bool NotMatch(bool a, bool b)
		{
			return !EQ(a, b);
		}

		/// <summary>
		/// Values of different rank never match, whatever they hold. A one-element array against an
		/// equal scalar still gives false here, and the matching NotMatch gives true.
		/// </summary>
		public static bool Match(bool[] a, bool b)
		{
			return false;
		}

		public static bool NotMatch(bool[] a, bool b)
		{
			return true;
		}

		public static bool Match(bool a, bool[] b)
		{
			return false;
		}

		public static bool NotMatch(bool a, bool[] b)
		{
			return true;
		}

		public static bool Match(bool a, bool[,] b)
		{
			return false;
		}

		public static bool NotMatch(bool a, bool[,] b)
		{
			return true;
		}

		/// <summary>
		/// Requires equal lengths, then compares pairs in order with the scalar Match and stops at
		/// the first unequal pair. Two empty arrays match.
		/// </summary>
		public static bool Match(bool[] a, bool[] b)
		{
			if (a.Length != b.Length)
				return false;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Gives the opposite of Match for every input: true on a length difference or at the first
		/// unequal pair, and false when all pairs agree.
		/// </summary>
		public static bool NotMatch(bool[] a, bool[] b)
		{
			if (a.Length != b.Length)
				return true;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return true;
			}

			return false;
		}

		public static bool Match(bool[] a, bool[,] b)
		{
			return false;
		}

		public static bool NotMatch(bool[] a, bool[,] b)
		{
			return true;
		}

		public static bool Match(bool[,] a, bool b)
		{
			return false;
		}

		public static bool NotMatch(bool[,] a, bool b)
		{
			return true;
		}

		public static bool Match(bool[,] a, bool[] b)
		{
			return false;
		}

		public static bool NotMatch(bool[,] a, bool[] b)
		{
			return true;
		}

		/// <summary>
		/// Both bounds must agree before any cell is read, so a 0x3 matrix and a 0x5 matrix do not
		/// match although both are empty. Cells are then compared row by row.
		/// </summary>
		public static bool Match(bool[,] a, bool[,] b)
		{
			int arows, acols;
			GetMatBounds(a, out arows, out acols);

			int brows, bcols;
			GetMatBounds(b, out brows, out bcols);

			if (arows != brows || acols != bcols)
				return false;

			for (int i = 0; i < arows; ++i)
			{
				for (int j = 0; j < acols; ++j)
				{
					if (!Match(a[i,j], b[i,j]))
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Negation of the matrix Match: true on a shape difference or at the first unequal cell.
		/// </summary>
		public static bool NotMatch(bool[,] a, bool[,] b)
		{
			int arows, acols;
			GetMatBounds(a, out arows, out acols);

			int brows, bcols;
			GetMatBounds(b, out brows, out bcols);

			if (arows != brows || acols != bcols)
				return true;

			for (int i = 0; i < arows; ++i)
			{
				for (int j = 0; j < acols; ++j)
				{
					if (!Match(a[i,j], b[i,j]))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Whether a bool equals an int is decided entirely by the EQ overload for that pair.
		/// </summary>
		public static bool Match(bool a, int b)
		{
			return EQ(a, b);
		}

		public static bool NotMatch(bool a, int b)
		{
			return !EQ(a, b);
		}

		public static bool Match(bool[] a, int b)
		{
			return false;
		}

		public static bool NotMatch(bool[] a, int b)
		{
			return true;
		}

		public static bool Match(bool a, int[] b)
		{
			return false;
		}

		public static bool NotMatch(bool a, int[] b)
		{
			return true;
		}

		public static bool Match(bool a, int[,] b)
		{
			return false;
		}

		public static bool NotMatch(bool a, int[,] b)
		{
			return true;
		}

		/// <summary>
		/// Each pair goes to the bool-int scalar Match, so the element rule is whatever EQ decides
		/// for those types.
		/// </summary>
		public static bool Match(bool[] a, int[] b)
		{
			if (a.Length != b.Length)
				return false;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return false;
			}

			return true;
		}

		public static bool NotMatch(bool[] a, int[] b)
		{
			if (a.Length != b.Length)
				return true;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return true;
			}

			return false;
		}

		public static bool Match(bool[] a, int[,] b)
		{
			return false;
		}

		public static bool NotMatch(bool[] a, int[,] b)
		{
			return true;
		}

		public static bool Match(bool[,] a, int b)
		{
			return false;
		}

		public static bool NotMatch(bool[,] a, int b)
		{
			return true;
		}

		public static bool Match(bool[,] a, int[] b)
		{
			return false;
		}

		public static bool NotMatch(bool[,] a, int[] b)
		{
			return true;
		}

		/// <summary>
		/// Checks shape first, then cells through the bool-int scalar Match.
		/// </summary>
		public static bool Match(bool[,] a, int[,] b)
		{
			int arows, acols;
			GetMatBounds(a, out arows, out acols);

			int brows, bcols;
			GetMatBounds(b, out brows, out bcols);

			if (arows != brows || acols != bcols)
				return false;

			for (int i = 0; i < arows; ++i)
			{
				for (int j = 0; j < acols; ++j)
				{
					if (!Match(a[i,j], b[i,j]))
					return false;
				}
			}

			return true;
		}

		public static bool NotMatch(bool[,] a, int[,] b)
		{
			int arows, acols;
			GetMatBounds(a, out arows, out acols);

			int brows, bcols;
			GetMatBounds(b, out brows, out bcols);

			if (arows != brows || acols != bcols)
				return true;

			for (int i = 0; i < arows; ++i)
			{
				for (int j = 0; j < acols; ++j)
				{
					if (!Match(a[i,j], b[i,j]))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Argument order is int then bool; this relies on the EQ overload with that order.
		/// </summary>
		public static bool Match(int a, bool b)
		{
			return EQ(a, b);
		}

		public static bool NotMatch(int a, bool b)
		{
			return !EQ(a, b);
		}

		public static bool Match(int[] a, bool b)
		{
			return false;
		}

		public static bool NotMatch(int[] a, bool b)
		{
			return true;
		}

		public static bool Match(int a, bool[] b)
		{
			return false;
		}

		public static bool NotMatch(int a, bool[] b)
		{
			return true;
		}

		public static bool Match(int a, bool[,] b)
		{
			return false;
		}

		public static bool NotMatch(int a, bool[,] b)
		{
			return true;
		}

		/// <summary>
		/// Example: arrays of lengths 2 and 3 fail on the length check before any element is read.
		/// </summary>
		public static bool Match(int[] a, bool[] b)
		{
			if (a.Length != b.Length)
				return false;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return false;
			}

			return true;
		}

		public static bool NotMatch(int[] a, bool[] b)
		{
			if (a.Length != b.Length)
				return true;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return true;
			}

			return false;
		}

		public static bool Match(int[] a, bool[,] b)
		{
			return false;
		}

		public static bool NotMatch(int[] a, bool[,] b)
		{
			return true;
		}

		public static bool Match(int[,] a, bool b)
		{
			return false;
		}

		public static bool NotMatch(int[,] a, bool b)
		{
			return true;
		}

		public static bool Match(int[,] a, bool[] b)
		{
			return false;
		}

		public static bool NotMatch(int[,] a, bool[] b)
		{
			return true;
		}

		/// <summary>
		/// Shape check and cell loop as in the other matrix comparisons, here with int cells
		/// against bool cells.
		/// </summary>
		public static bool Match(int[,] a, bool[,] b)
		{
			int arows, acols;
			GetMatBounds(a, out arows, out acols);

			int brows, bcols;
			GetMatBounds(b, out brows, out bcols);

			if (arows != brows || acols != bcols)
				return false;

			for (int i = 0; i < arows; ++i)
			{
				for (int j = 0; j < acols; ++j)
				{
					if (!Match(a[i,j], b[i,j]))
					return false;
				}
			}

			return true;
		}

		public static bool NotMatch(int[,] a, bool[,] b)
		{
			int arows, acols;
			GetMatBounds(a, out arows, out acols);

			int brows, bcols;
			GetMatBounds(b, out brows, out bcols);

			if (arows != brows || acols != bcols)
				return true;

			for (int i = 0; i < arows; ++i)
			{
				for (int j = 0; j < acols; ++j)
				{
					if (!Match(a[i,j], b[i,j]))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// A double against a bool is left to EQ for that pair.
		/// </summary>
		public static bool Match(double a, bool b)
		{
			return EQ(a, b);
		}

		public static bool NotMatch(double a, bool b)
		{
			return !EQ(a, b);
		}

		public static bool Match(double[] a, bool b)
		{
			return false;
		}

		public static bool NotMatch(double[] a, bool b)
		{
			return true;
		}

		public static bool Match(double a, bool[] b)
		{
			return false;
		}

		public static bool NotMatch(double a, bool[] b)
		{
			return true;
		}

		public static bool Match(double a, bool[,] b)
		{
			return false;
		}

		public static bool NotMatch(double a, bool[,] b)
		{
			return true;
		}

		/// <summary>
		/// Each element pair uses the double-bool scalar Match.
		/// </summary>
		public static bool Match(double[] a, bool[] b)
		{
			if (a.Length != b.Length)
				return false;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return false;
			}

			return true;
		}

		public static bool NotMatch(double[] a, bool[] b)
		{
			if (a.Length != b.Length)
				return true;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return true;
			}

			return false;
		}

		public static bool Match(double[] a, bool[,] b)
		{
			return false;
		}

		public static bool NotMatch(double[] a, bool[,] b)
		{
			return true;
		}

		public static bool Match(double[,] a, bool b)
		{
			return false;
		}

		public static bool NotMatch(double[,] a, bool b)
		{
			return true;
		}

		public static bool Match(double[,] a, bool[] b)
		{
			return false;
		}

		public static bool NotMatch(double[,] a, bool[] b)
		{
			return true;
		}

		/// <summary>
		/// The cell loop runs only after both row and column counts agree.
		/// </summary>
		public static bool Match(double[,] a, bool[,] b)
		{
			int arows, acols;
			GetMatBounds(a, out arows, out acols);

			int brows, bcols;
			GetMatBounds(b, out brows, out bcols);

			if (arows != brows || acols != bcols)
				return false;

			for (int i = 0; i < arows; ++i)
			{
				for (int j = 0; j < acols; ++j)
				{
					if (!Match(a[i,j], b[i,j]))
					return false;
				}
			}

			return true;
		}

		public static bool NotMatch(double[,] a, bool[,] b)
		{
			int arows, acols;
			GetMatBounds(a, out arows, out acols);

			int brows, bcols;
			GetMatBounds(b, out brows, out bcols);

			if (arows != brows || acols != bcols)
				return true;

			for (int i = 0; i < arows; ++i)
			{
				for (int j = 0; j < acols; ++j)
				{
					if (!Match(a[i,j], b[i,j]))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The bool-double order calls its own EQ overload.
		/// </summary>
		public static bool Match(bool a, double b)
		{
			return EQ(a, b);
		}

		public static bool NotMatch(bool a, double b)
		{
			return !EQ(a, b);
		}

		public static bool Match(bool[] a, double b)
		{
			return false;
		}

		public static bool NotMatch(bool[] a, double b)
		{
			return true;
		}

		public static bool Match(bool a, double[] b)
		{
			return false;
		}

		public static bool NotMatch(bool a, double[] b)
		{
			return true;
		}

		public static bool Match(bool a, double[,] b)
		{
			return false;
		}

		public static bool NotMatch(bool a, double[,] b)
		{
			return true;
		}

		/// <summary>
		/// Stops at the first pair that EQ reports unequal.
		/// </summary>
		public static bool Match(bool[] a, double[] b)
		{
			if (a.Length != b.Length)
				return false;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return false;
			}

			return true;
		}

		public static bool NotMatch(bool[] a, double[] b)
		{
			if (a.Length != b.Length)
				return true;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return true;
			}

			return false;
		}

		public static bool Match(bool[] a, double[,] b)
		{
			return false;
		}

		public static bool NotMatch(bool[] a, double[,] b)
		{
			return true;
		}

		public static bool Match(bool[,] a, double b)
		{
			return false;
		}

		public static bool NotMatch(bool[,] a, double b)
		{
			return true;
		}

		public static bool Match(bool[,] a, double[] b)
		{
			return false;
		}

		public static bool NotMatch(bool[,] a, double[] b)
		{
			return true;
		}

		/// <summary>
		/// A shape difference returns false without comparing any cell.
		/// </summary>
		public static bool Match(bool[,] a, double[,] b)
		{
			int arows, acols;
			GetMatBounds(a, out arows, out acols);

			int brows, bcols;
			GetMatBounds(b, out brows, out bcols);

			if (arows != brows || acols != bcols)
				return false;

			for (int i = 0; i < arows; ++i)
			{
				for (int j = 0; j < acols; ++j)
				{
					if (!Match(a[i,j], b[i,j]))
					return false;
				}
			}

			return true;
		}

		public static bool NotMatch(bool[,] a, double[,] b)
		{
			int arows, acols;
			GetMatBounds(a, out arows, out acols);

			int brows, bcols;
			GetMatBounds(b, out brows, out bcols);

			if (arows != brows || acols != bcols)
				return true;

			for (int i = 0; i < arows; ++i)
			{
				for (int j = 0; j < acols; ++j)
				{
					if (!Match(a[i,j], b[i,j]))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Integer equality is delegated to EQ like every other scalar pair.
		/// </summary>
		public static bool Match(int a, int b)
		{
			return EQ(a, b);
		}

		public static bool NotMatch(int a, int b)
		{
			return !EQ(a, b);
		}

		public static bool Match(int[] a, int b)
		{
			return false;
		}

		public static bool NotMatch(int[] a, int b)
		{
			return true;
		}

		public static bool Match(int a, int[] b)
		{
			return false;
		}

		public static bool NotMatch(int a, int[] b)
		{
			return true;
		}

		public static bool Match(int a, int[,] b)
		{
			return false;
		}

		public static bool NotMatch(int a, int[,] b)
		{
			return true;
		}

		/// <summary>
		/// Example: [1, 2] against [1, 3] fails at index 1, and [1, 2] against [1, 2, 3] fails on
		/// length.
		/// </summary>
		public static bool Match(int[] a, int[] b)
		{
			if (a.Length != b.Length)
				return false;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return false;
			}

			return true;
		}

		public static bool NotMatch(int[] a, int[] b)
		{
			if (a.Length != b.Length)
				return true;

			for (int i = 0; i < a.Length; ++i)
			{
				if (!Match(a[i], b[i]))
					return true;
			}

			return false;
		}

		public static bool Match(int[] a, int[,] b)
		{
			return false;
		}

		public static bool NotMatch(int[] a, int[,] b)
		{
			return true;
		}

		public static bool Match(int[,] a, int b)
		{
			return false;
		}

		public static bool NotMatch(int[,] a, int b)
		{
			return true;
		}

		public static bool Match(int[,] a, int[] b)
		{
			return false;
		}

		public static bool NotMatch(int[,] a, int[] b)
		{
			return true;
		}

		/// <summary>
		/// Example: two 2x2 matrices that differ only in cell [1,1] compare three cells equal and
		/// return false at the fourth.
		/// </summary>
		public static bool Match(int[,] a, int[,] b)
		{
			int arows, acols;
			GetMatBounds(a, out arows, out acols);

			int brows, bcols;
			GetMatBounds(b, out brows, out bcols);

			if (arows != brows || acols != bcols)
				return false;

			for (int i = 0; i < arows; ++i)
			{
				for (int j = 0; j < acols; ++j)
				{
					if (!Match(a[i,j], b[i,j]))
					return false;
				}
			}

			return true;
		}

		#endregion
	}
}
