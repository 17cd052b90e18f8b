/*
 * Selects elements from vectors and matrices by 1-based positions (the Index overloads) and
 * resizes vectors, jagged arrays and matrices to a requested length (the Take overloads), with a
 * First family that returns the leading element. Index subtracts 1 from every position before
 * reading, and most matrix overloads check positions against the bounds from GetMatBounds,
 * throwing a plain Exception when one falls outside. Take keeps the first count elements when
 * count is positive and the last |count| when it is negative. It pads missing places with 0, a
 * space, an empty string or an empty array, depending on the element type. Bool counts act as 1 or
 * 0, one-element count arrays are unwrapped, and matrix Take splits on the signs of its two counts
 * into four private helpers. The axis overloads build that two-element count from one count and
 * the data's other dimension.
 */
using System;
using System.Globalization;

namespace Garvirel
{
	internal sealed partial class SharpArrays
	{
		#region Index -- Bool

		/// <summary>
		/// Reads the listed 1-based columns of one 1-based row, in the order given. Example: for a
		/// 2x3 matrix, row 2 and cols [3, 1] give [data[1,2], data[1,0]]. Duplicate columns are
		/// copied again.
		/// </summary>
		public static bool[] Index(bool[,] data, int row, int[] cols)
		{
			GetMatBounds(data, out int rows, out int mcols);

			// A null cols is replaced by Range(mcols), built from the column count GetMatBounds
			// reports.
			if (cols == null)
				cols = Range(mcols);

			// The valid rows run from 1 up to the row count inclusive, so row 0 or any row past
			// the last one throws before any element is read.
			if (row < 1 || row > rows - 1 + 1)
				throw new Exception("row is outside the bounds of data");

			bool[] positions = new bool[cols.Length];
			for (int i = 0; i < cols.Length; i++)
			{
				int col = cols[i];

				// Each column is checked just before it is read, so a bad column partway through
				// the list throws after earlier elements were copied into a result that is then
				// dropped.
				if (col < 1 || col > mcols - 1 + 1)
					throw new Exception("An element of cols is outside the bounds of data");

				// Subtracting 1 turns the caller's 1-based row and column into the 0-based index
				// that .NET arrays use.
				positions[i] = data[row - 1, col - 1];
			}

			return positions;
		}

		/// <summary>
		/// Builds a rows.Length by cols.Length matrix holding every pairing of a listed row with a
		/// listed column. Example: rows [2, 2] and cols [1] give a 2x1 matrix with data[1,0] in
		/// both cells. A null list stands for Range over that dimension's size.
		/// </summary>
		public static bool[,] Index(bool[,] data, int[] rows, int[] cols)
		{
			GetMatBounds(data, out int mrows, out int mcols);

			if (rows == null)
				rows = Range(mrows);

			if (cols == null)
				cols = Range(mcols);

			bool[,] values = new bool[rows.Length, cols.Length];

			// All row indexes, then all column indexes, are checked before the copy loop starts,
			// so a bad index throws before any element is read.
			for (int i = 0; i < rows.Length; i++)
			{
				if (rows[i] < 1 || rows[i] > mrows - 1 + 1)
					throw new Exception("An element of rows is outside the bounds of data");
			}

			for (int j = 0; j < cols.Length; j++)
			{
				if (cols[j] < 1 || cols[j] > mcols - 1 + 1)
					throw new Exception("An element of cols is outside the bounds of data");
			}

			// Result cell [i, j] comes from data row rows[i] and data column cols[j], each shifted
			// down by 1.
			for (int i = 0; i < rows.Length; i++)
			{
				for (int j = 0; j < cols.Length; j++)
				{
					values[i, j] = data[rows[i] - 1, cols[j] - 1];
				}
			}

			return values;
		}
		#endregion

		#region Index -- Char

		/// <summary>
		/// Treats a single char as a one-element vector, so position 1 is the only accepted
		/// position.
		/// </summary>
		public static char Index(char data, int position)
		{
			// The message text formats the 1 with the current culture.
			if (position != 1)
				throw new Exception("Position must equal " + (1).ToString(CultureInfo.CurrentCulture));

			return data;
		}

		/// <summary>
		/// There is no explicit check here. Position 0 or a position past the end makes the array
		/// access throw IndexOutOfRangeException instead of the custom message the matrix overloads
		/// use.
		/// </summary>
		public static char Index(char[] data, int position)
		{
			return data[position - 1];
		}

		/// <summary>
		/// Gathers data[position[i] - 1] for each i, so the result length equals position.Length
		/// and repeated positions repeat characters. A null position is replaced by
		/// Range(data.Length).
		/// </summary>
		public static char[] Index(char[] data, int[] position)
		{
			if (position == null)
				position = Range(data.Length);

			char[] result = new char[position.Length];
			for (int i = 0; i < position.Length; i++)
			{
				result[i] = data[position[i] - 1];
			}
			return result;
		}

		/// <summary>
		/// The result takes the shape of the position matrix, and each entry is a 1-based index
		/// into data. Example: data "abc" with position [[1, 3], [2, 2]] gives [['a', 'c'], ['b',
		/// 'b']].
		/// </summary>
		public static char[,] Index(char[] data, int[,] position)
		{
			GetMatBounds(position, out int rows, out int cols);

			char[,] result = new char[rows, cols];
			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					result[r, c] = data[position[r, c] - 1];
				}
			}
			return result;
		}

		/// <summary>
		/// Returns one element after checking both coordinates against the matrix size. Either
		/// value falling outside 1 to its dimension throws the same combined message.
		/// </summary>
		public static char Index(char[,] data, int row, int col)
		{
			GetMatBounds(data, out int rows, out int cols);

			if (row < 1 || row > rows - 1 + 1 || col < 1 || col > cols - 1 + 1)
				throw new Exception("Either row or col is outside the bounds of data");

			return data[row - 1, col - 1];
		}

		/// <summary>
		/// Reads the listed 1-based rows down one 1-based column. A null rows is replaced by Range
		/// over the row count.
		/// </summary>
		public static char[] Index(char[,] data, int[] rows, int col)
		{
			GetMatBounds(data, out int mrows, out int cols);

			if (rows == null)
				rows = Range(mrows);

			// The single column is checked once before the loop, while each row is checked as it
			// is reached.
			if (col < 1 || col > cols - 1 + 1)
				throw new Exception("col is outside the bounds of data");

			char[] result = new char[rows.Length];

			for (int i = 0; i < rows.Length; i++)
			{
				int row = rows[i];

				if (row < 1 || row > mrows - 1 + 1)
					throw new Exception("An element of rows is outside the bounds of data");

				result[i] = data[row - 1, col - 1];
			}
			return result;
		}

		/// <summary>
		/// Each inner array is a [row, col] pair of 1-based coordinates, and the result holds one
		/// char per pair. Example: [[2, 1], [1, 3]] gives data[1,0] then data[0,2]. A null list
		/// returns an empty array.
		/// </summary>
		public static char[] Index(char[,] data, int[][] indexes)
		{
			if (indexes == null)
				return new char[0];

			char[] values = new char[indexes.Length];

			for (int i = 0; i < indexes.Length; i++)
			{
				int[] indexV = indexes[i];

				// A pair of any other length throws, and a null pair fails on reading its Length.
				// Out-of-range coordinates are not checked here and surface as the runtime's
				// IndexOutOfRangeException.
				if (indexV.Length != 2)
					throw new Exception("All indexes must be 2 element vectors.");

				values[i] = data[indexV[0] - 1, indexV[1] - 1];
			}

			return values;
		}

		/// <summary>
		/// Follows the same steps as the bool row overload: a null cols is replaced by the full
		/// Range, the row is checked once, and each column is checked as it is read.
		/// </summary>
		public static char[] Index(char[,] data, int row, int[] cols)
		{
			GetMatBounds(data, out int rows, out int mcols);

			if (cols == null)
				cols = Range(mcols);

			if (row < 1 || row > rows - 1 + 1)
				throw new Exception("row is outside the bounds of data");

			char[] positions = new char[cols.Length];
			for (int i = 0; i < cols.Length; i++)
			{
				int col = cols[i];

				if (col < 1 || col > mcols - 1 + 1)
					throw new Exception("An element of cols is outside the bounds of data");

				positions[i] = data[row - 1, col - 1];
			}

			return positions;
		}

		/// <summary>
		/// Follows the same steps as the bool rows-and-cols overload: both lists are fully
		/// validated before any cell is copied, and the result shape is rows.Length by cols.Length.
		/// </summary>
		public static char[,] Index(char[,] data, int[] rows, int[] cols)
		{
			GetMatBounds(data, out int mrows, out int mcols);

			if (rows == null)
				rows = Range(mrows);

			if (cols == null)
				cols = Range(mcols);

			char[,] values = new char[rows.Length, cols.Length];

			for (int i = 0; i < rows.Length; i++)
			{
				if (rows[i] < 1 || rows[i] > mrows - 1 + 1)
					throw new Exception("An element of rows is outside the bounds of data");
			}

			for (int j = 0; j < cols.Length; j++)
			{
				if (cols[j] < 1 || cols[j] > mcols - 1 + 1)
					throw new Exception("An element of cols is outside the bounds of data");
			}

			for (int i = 0; i < rows.Length; i++)
			{
				for (int j = 0; j < cols.Length; j++)
				{
					values[i, j] = data[rows[i] - 1, cols[j] - 1];
				}
			}

			return values;
		}
		#endregion

		#region Index -- Object

		/// <summary>
		/// Treats any single object, including null, as a one-element vector whose only valid
		/// position is 1. The object itself is returned unchanged.
		/// </summary>
		public static object Index(object data, int position)
		{
			if (position != 1)
				throw new Exception("Position must equal " + (1).ToString(CultureInfo.CurrentCulture));

			return data;
		}

		/// <summary>
		/// Returns the element reference at the 1-based position. Without a bounds check, a bad
		/// position throws IndexOutOfRangeException.
		/// </summary>
		public static object Index(object[] data, int position)
		{
			return data[position - 1];
		}

		/// <summary>
		/// Each result slot receives the same object reference as the chosen data slot, so changing
		/// a mutable element through the result also changes it in data.
		/// </summary>
		public static object[] Index(object[] data, int[] position)
		{
			if (position == null)
				position = Range(data.Length);

			object[] result = new object[position.Length];
			for (int i = 0; i < position.Length; i++)
			{
				result[i] = data[position[i] - 1];
			}
			return result;
		}

		/// <summary>
		/// The result takes the shape of the position matrix, and each entry is a 1-based index
		/// into data. Repeated indexes place the same reference in several cells.
		/// </summary>
		public static object[,] Index(object[] data, int[,] position)
		{
			GetMatBounds(position, out int rows, out int cols);

			object[,] result = new object[rows, cols];
			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					result[r, c] = data[position[r, c] - 1];
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the referenced element after checking both 1-based coordinates against the
		/// matrix size.
		/// </summary>
		public static object Index(object[,] data, int row, int col)
		{
			GetMatBounds(data, out int rows, out int cols);

			if (row < 1 || row > rows - 1 + 1 || col < 1 || col > cols - 1 + 1)
				throw new Exception("Either row or col is outside the bounds of data");

			return data[row - 1, col - 1];
		}

		/// <summary>
		/// Reads the listed rows down one column. The column is checked once up front, and each row
		/// is checked as it is reached.
		/// </summary>
		public static object[] Index(object[,] data, int[] rows, int col)
		{
			GetMatBounds(data, out int mrows, out int mcols);

			if (rows == null)
				rows = Range(mrows);

			if (col < 1 || col > mcols - 1 + 1)
				throw new Exception("col is outside the bounds of data");

			object[] result = new object[rows.Length];

			for (int i = 0; i < rows.Length; i++)
			{
				int row = rows[i];

				if (row < 1 || row > mrows - 1 + 1)
					throw new Exception("An element of rows is outside the bounds of data");

				result[i] = data[row - 1, col - 1];
			}
			return result;
		}

		/// <summary>
		/// Each inner array must be a [row, col] pair with 1-based coordinates. A null list gives
		/// an empty result, and coordinates outside the matrix throw from the array access itself.
		/// </summary>
		public static object[] Index(object[,] data, int[][] indexes)
		{
			if (indexes == null)
				return new object[0];

			object[] values = new object[indexes.Length];

			for (int i = 0; i < indexes.Length; i++)
			{
				int[] indexV = indexes[i];

				if (indexV.Length != 2)
					throw new Exception("All indexes must be 2 element vectors.");

				values[i] = data[indexV[0] - 1, indexV[1] - 1];
			}

			return values;
		}

		/// <summary>
		/// Reads the listed columns of one row. A null cols is replaced by Range over the column
		/// count.
		/// </summary>
		public static object[] Index(object[,] data, int row, int[] cols)
		{
			GetMatBounds(data, out int rows, out int mcols);

			if (cols == null)
				cols = Range(mcols);

			if (row < 1 || row > rows - 1 + 1)
				throw new Exception("row is outside the bounds of data");

			object[] positions = new object[cols.Length];
			for (int i = 0; i < cols.Length; i++)
			{
				int col = cols[i];

				if (col < 1 || col > mcols - 1 + 1)
					throw new Exception("An element of cols is outside the bounds of data");

				positions[i] = data[row - 1, col - 1];
			}

			return positions;
		}

		/// <summary>
		/// Validates every listed row and column before copying, then fills a rows.Length by
		/// cols.Length matrix with references to the selected cells.
		/// </summary>
		public static object[,] Index(object[,] data, int[] rows, int[] cols)
		{
			GetMatBounds(data, out int mrows, out int mcols);

			if (rows == null)
				rows = Range(mrows);

			if (cols == null)
				cols = Range(mcols);

			object[,] values = new object[rows.Length, cols.Length];

			for (int i = 0; i < rows.Length; i++)
			{
				if (rows[i] < 1 || rows[i] > mrows - 1 + 1)
					throw new Exception("An element of rows is outside the bounds of data");
			}

			for (int j = 0; j < cols.Length; j++)
			{
				if (cols[j] < 1 || cols[j] > mcols - 1 + 1)
					throw new Exception("An element of cols is outside the bounds of data");
			}

			for (int i = 0; i < rows.Length; i++)
			{
				for (int j = 0; j < cols.Length; j++)
				{
					values[i, j] = data[rows[i] - 1, cols[j] - 1];
				}
			}

			return values;
		}
		#endregion

		#region Take -- int

		/// <summary>
		/// Turns a scalar into a vector of length |count| with the scalar at the front for a
		/// positive count or at the back for a negative count. A count of 0 returns an empty array.
		/// </summary>
		public static int[] Take(int count, int data)
		{
			// Math.Abs throws OverflowException for int.MinValue, so that count never reaches the
			// allocation.
			int count2 = Math.Abs(count);

			int[] results = new int[count2];

			// Creates something like [data 0 0 0]
			if (count > 0)
			{
				// Example: count 3 and data 7 give [7, 0, 0].
				results[0] = data;

				for (int i = 1; i < count; i++)
				{
					results[i] = 0;
				}

				return results;
			}
			else if (count < 0)
			{

				// Creates something like [0 0 0 data]
				for (int i = 0; i < count2 - 1; i++)
				{
					results[i] = 0;
				}
				// Example: count -3 and data 7 give [0, 0, 7], since index count2 - 1 is the last
				// slot.
				results[count2 - 1] = data;
			}

			// A count of 0 skips both branches and reaches this line with the empty array.
			return results;
		}

		/// <summary>
		/// Returns either an empty vector or a vector with 
		/// data as its single element
		/// </summary>
		public static int[] Take(bool count, int data)
		{
			if (count)
				return Take(1, data);

			return Take(0, data);
		}

		/// <summary>
		/// Keeps the first count elements, or the last |count| when count is negative, padding with
		/// 0 when data is shorter than the count. Example: count 5 on [1, 2, 3] gives [1, 2, 3, 0,
		/// 0], and count -5 gives [0, 0, 1, 2, 3].
		/// </summary>
		public static int[] Take(int count, int[] data)
		{
			int dataL = data.Length;
			int[] results;

			// A count of 0 goes through this branch and allocates an empty result.
			if (count >= 0)
			{
				results = new int[count];

				for (int i = 0; i < count; i++)
				{
					if (i < dataL)
					{
						results[i] = data[i];
					}
					else
					{
						results[i] = 0;
					}
				}
			}
			else
			{
				// After the sign flip, count is the result length, and the loop below fills the
				// result from its last slot backwards.
				count *= -1;

				results = new int[count];
				int resultsL = results.Length;

				for (int i = 0; i < count; i++)
				{
					// The data and result positions both walk back from their own ends. Example:
					// count -2 on [1, 2, 3] gives dataLoc 2 into slot 1 and then dataLoc 1 into
					// slot 0, so the result is [2, 3].
					int dataLoc = dataL - i - 1;
					if (dataLoc >= 0)
					{
						results[resultsL - i - 1] = data[dataLoc];
					}
					else
					{
						// Once dataLoc goes below 0 the data is used up, and the remaining front
						// slots are padded.
						results[resultsL - i - 1] = 0;
					}
				}
			}

			return results;

		}

		/// <summary>
		/// true takes one element from the front and false returns an empty array, through the int
		/// overload.
		/// </summary>
		public static int[] Take(bool count, int[] data)
		{
			if (count)
				return Take(1, data);

			return Take(0, data);

		}

		/// <summary>
		/// Accepts a count wrapped in a one-element array and forwards the element. Any other
		/// length throws.
		/// </summary>
		public static int[] Take(int[] count, int[] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		/// <summary>
		/// count[0] is a bool, so the forward reaches the bool overload and takes one element or
		/// none.
		/// </summary>
		public static int[] Take(bool[] count, int[] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		/// <summary>
		/// Works like the vector overload, but the kept rows are the same inner array references as
		/// in data, not copies.
		/// </summary>
		public static int[][] Take(int count, int[][] data)
		{
			int dataL = data.Length;
			int[][] results;

			if (count >= 0)
			{
				results = new int[count][];

				for (int i = 0; i < count; i++)
				{
					if (i < dataL)
					{
						results[i] = data[i];
					}
					else
					{
						// Padding rows are new empty arrays rather than null, so each row of the
						// result has a usable Length.
						results[i] = new int[0];
					}
				}
			}
			else
			{
				count *= -1;

				results = new int[count][];
				int resultsL = results.Length;

				for (int i = 0; i < count; i++)
				{
					int dataLoc = dataL - i - 1;
					if (dataLoc >= 0)
					{
						// Negative counts keep the last rows in their original order, aligned to
						// the end of the result.
						results[resultsL - i - 1] = data[dataLoc];
					}
					else
					{
						results[resultsL - i - 1] = new int[0];
					}
				}
			}

			return results;

		}

		/// <summary>
		/// true keeps the first row and false returns an array with no rows.
		/// </summary>
		public static int[][] Take(bool count, int[][] data)
		{
			if (count)
				return Take(1, data);

			return Take(0, data);

		}

		/// <summary>
		/// Unwraps a one-element count array, and any other length throws.
		/// </summary>
		public static int[][] Take(int[] count, int[][] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		/// <summary>
		/// count holds a row count and a column count. A count of 0 is treated as positive, and
		/// each sign picks whether that dimension is taken from the top or left (positive) or from
		/// the bottom or right (negative). The four helpers cover the four sign pairs.
		/// </summary>
		public static int[,] Take(int[] count, int[,] data)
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
		/// Copies the top-left rows by cols block and pads with 0 where the block reaches past
		/// data.
		/// </summary>
		private static int[,] TakeMatPositivePositive(int rows, int cols, int[,] data)
		{
			int drows;
			int dcols;
			// The first bound GetMatBounds reports is held in dcols and limits r, and the second,
			// held in drows, limits c. Each limit therefore applies to the matching result
			// dimension. Example: count [3, 1] on a 2x2 matrix gives [data[0,0]; data[1,0]; 0].
			GetMatBounds(data, out dcols, out drows);

			int[,] results = new int[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					if (r < dcols && c < drows)
						results[r, c] = data[r, c];
					else
						results[r, c] = 0;
				}
			}

			return results;
		}

		/// <summary>
		/// Keeps the first rows and the last |cols| columns, right-aligned. Rows past the data and
		/// columns before its start are padded with 0.
		/// </summary>
		private static int[,] TakeMatPositiveNegative(int rows, int cols, int[,] data)
		{
			GetMatBounds(data, out int drows, out int dcols);
			cols = Math.Abs(cols);
			int[,] results = new int[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					// The result column cols - c - 1 and the data column dcols - c - 1 both count
					// back from the right edge. Example: 3 data columns with cols -2 map data
					// column 2 to result column 1 and data column 1 to result column 0. With cols
					// -4, c = 3 gives dcol -1, which pads result column 0.
					int dcol = dcols - c - 1;
					if (r < drows && dcol >= 0 && dcol < dcols)
						results[r, cols - c - 1] = data[r, dcol];
					else
						results[r, cols - c - 1] = 0;
				}
			}

			return results;
		}

		/// <summary>
		/// Keeps the last |rows| rows, bottom-aligned, and the first cols columns.
		/// </summary>
		private static int[,] TakeMatNegativePositive(int rows, int cols, int[,] data)
		{
			rows = Math.Abs(rows);

			int drows;
			int dcols;
			GetMatBounds(data, out drows, out dcols);

			int[,] results = new int[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				// drow and row both count back from the bottom edge. Example: 3 data rows with
				// rows -2 give r = 0 copying data row 2 into result row 1, then r = 1 copying data
				// row 1 into result row 0. With rows -4, drow reaches -1 and the top row is
				// padded.
				int drow = drows - r - 1;
				int row = rows - r - 1;
				for (int c = 0; c < cols; c++)
				{
					if (drow < drows && drow >= 0 && c < dcols)
						results[row, c] = data[drow, c];
					else
						results[row, c] = 0;
				}
			}

			return results;
		}

		/// <summary>
		/// Combines both backward walks, keeping the bottom-right |rows| by |cols| block and
		/// padding at the top and left when data is smaller.
		/// </summary>
		private static int[,] TakeMatNegativeNegative(int rows, int cols, int[,] data)
		{
			cols = Math.Abs(cols);
			rows = Math.Abs(rows);

			int drows;
			int dcols;
			GetMatBounds(data, out drows, out dcols);

			int[,] results = new int[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				int drow = drows - r - 1;
				int row = rows - r - 1;
				for (int c = 0; c < cols; c++)
				{
					int dcol = dcols - c - 1;
					// drow and dcol must each lie inside data, so a cell is padded when either
					// walk has run past the data's start.
					if (drow < drows && drow >= 0 && dcol >= 0 && dcol < dcols)
						results[row, cols - c - 1] = data[drow, dcol];
					else
						results[row, cols - c - 1] = 0;
				}
			}

			return results;
		}
		/// <summary>
		/// Turns one count into a two-element count that keeps the other dimension at full size.
		/// Example: on a 3x4 matrix, count -2 with axis 1 becomes [-2, 4] and keeps the last two
		/// rows.
		/// </summary>
		public static int[,] Take(int count, int[,] data, int axis)
		{
			GetMatBounds(data, out int rows, out int cols);

			switch (axis)
			{
				case 1:
					return Take(new int[] { count, cols }, data);
				case 2:
					return Take(new int[] { rows, count }, data);
				default:
					// Only axis 1 (rows) and axis 2 (columns) are handled.
					throw new Exception("axis must be 1 or 2.");
			}
		}

		/// <summary>
		/// Takes either none or one row or column
		/// of data along the given axis
		/// </summary>
		public static int[,] Take(bool count, int[,] data, int axis)
		{
			// With false the result has zero rows for axis 1 or zero columns for axis 2, while the
			// other dimension keeps the data's size.
			if (count)
				return Take(1, data, axis);

			return Take(0, data, axis);
		}

		public static int First(int data)
		{
			return data;
		}

		/// <summary>
		/// An empty vector yields 0, the same value Take pads with.
		/// </summary>
		public static int First(int[] data)
		{
			if (data.Length == 0)
				return 0;
			else
				return data[0];
		}

		public static int First(int[,] data)
		{
			// data.Length counts every cell, so a matrix with zero rows or zero columns returns 0.
			if (data.Length == 0)
				return 0;
			else
				return data[0, 0];
		}

		/// <summary>
		/// Returns the first row reference itself, or a new empty array when there are no rows.
		/// </summary>
		public static int[] First(int[][] data)
		{
			if (data.Length == 0)
				return new int[0];
			else
				return data[0];
		}
		#endregion

		#region Take -- double

		/// <summary>
		/// Works like the int scalar overload: |count| slots with data first for a positive count
		/// and last for a negative one, padded with 0.0.
		/// </summary>
		public static double[] Take(int count, double data)
		{
			int count2 = Math.Abs(count);

			double[] results = new double[count2];

			// Creates something like [data 0 0 0]
			if (count > 0)
			{
				results[0] = data;

				for (int i = 1; i < count; i++)
				{
					results[i] = 0;
				}

				return results;
			}
			else if (count < 0)
			{

				// Creates something like [0 0 0 data]
				for (int i = 0; i < count2 - 1; i++)
				{
					results[i] = 0;
				}
				results[count2 - 1] = data;
			}

			return results;
		}

		/// <summary>
		/// Returns either an empty vector or a vector with 
		/// data as its single element
		/// </summary>
		public static double[] Take(bool count, double data)
		{
			if (count)
				return Take(1, data);

			return Take(0, data);
		}

		/// <summary>
		/// Keeps the first count elements or the last |count|, padding with 0.0. Example: count -4
		/// on [1.5, 2.5] gives [0, 0, 1.5, 2.5].
		/// </summary>
		public static double[] Take(int count, double[] data)
		{
			int dataL = data.Length;
			double[] results;

			if (count >= 0)
			{
				results = new double[count];

				for (int i = 0; i < count; i++)
				{
					if (i < dataL)
					{
						results[i] = data[i];
					}
					else
					{
						results[i] = 0;
					}
				}
			}
			else
			{
				count *= -1;

				results = new double[count];
				int resultsL = results.Length;

				for (int i = 0; i < count; i++)
				{
					// Walks data and the result back from their ends together, padding once
					// dataLoc drops below 0.
					int dataLoc = dataL - i - 1;
					if (dataLoc >= 0)
					{
						results[resultsL - i - 1] = data[dataLoc];
					}
					else
					{
						results[resultsL - i - 1] = 0;
					}
				}
			}

			return results;

		}

		public static double[] Take(bool count, double[] data)
		{
			if (count)
				return Take(1, data);

			return Take(0, data);

		}

		public static double[] Take(int[] count, double[] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		/// <summary>
		/// The bool element forwards to the bool overload, which takes one element or none.
		/// </summary>
		public static double[] Take(bool[] count, double[] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		/// <summary>
		/// Kept rows are shared references into data, and padding rows are new empty arrays.
		/// </summary>
		public static double[][] Take(int count, double[][] data)
		{
			int dataL = data.Length;
			double[][] results;

			if (count >= 0)
			{
				results = new double[count][];

				for (int i = 0; i < count; i++)
				{
					if (i < dataL)
					{
						results[i] = data[i];
					}
					else
					{
						results[i] = new double[0];
					}
				}
			}
			else
			{
				count *= -1;

				results = new double[count][];
				int resultsL = results.Length;

				for (int i = 0; i < count; i++)
				{
					int dataLoc = dataL - i - 1;
					if (dataLoc >= 0)
					{
						results[resultsL - i - 1] = data[dataLoc];
					}
					else
					{
						results[resultsL - i - 1] = new double[0];
					}
				}
			}

			return results;

		}

		public static double[][] Take(bool count, double[][] data)
		{
			if (count)
				return Take(1, data);

			return Take(0, data);

		}

		public static double[][] Take(int[] count, double[][] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		/// <summary>
		/// Dispatches on the signs of the row and column counts, as the int matrix overload does,
		/// with 0 counted as positive.
		/// </summary>
		public static double[,] Take(int[] count, double[,] data)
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

		private static double[,] TakeMatPositivePositive(int rows, int cols, double[,] data)
		{
			int drows;
			int dcols;
			// The first reported bound, stored in dcols, limits r, and the second, stored in
			// drows, limits c.
			GetMatBounds(data, out dcols, out drows);

			double[,] results = new double[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					if (r < dcols && c < drows)
						results[r, c] = data[r, c];
					else
						results[r, c] = 0;
				}
			}

			return results;
		}

		/// <summary>
		/// Keeps the first rows and the last |cols| columns, right-aligned, and pads with 0.0.
		/// </summary>
		private static double[,] TakeMatPositiveNegative(int rows, int cols, double[,] data)
		{
			GetMatBounds(data, out int drows, out int dcols);
			cols = Math.Abs(cols);
			double[,] results = new double[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					int dcol = dcols - c - 1;
					if (r < drows && dcol >= 0 && dcol < dcols)
						results[r, cols - c - 1] = data[r, dcol];
					else
						results[r, cols - c - 1] = 0;
				}
			}

			return results;
		}

		/// <summary>
		/// Keeps the last |rows| rows, bottom-aligned, and the first cols columns.
		/// </summary>
		private static double[,] TakeMatNegativePositive(int rows, int cols, double[,] data)
		{
			rows = Math.Abs(rows);

			int drows;
			int dcols;
			GetMatBounds(data, out drows, out dcols);

			double[,] results = new double[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				int drow = drows - r - 1;
				int row = rows - r - 1;
				for (int c = 0; c < cols; c++)
				{
					if (drow < drows && drow >= 0 && c < dcols)
						results[row, c] = data[drow, c];
					else
						results[row, c] = 0;
				}
			}

			return results;
		}

		/// <summary>
		/// Keeps the bottom-right block and pads with 0.0 at the top and left when data is smaller
		/// than the request.
		/// </summary>
		private static double[,] TakeMatNegativeNegative(int rows, int cols, double[,] data)
		{
			cols = Math.Abs(cols);
			rows = Math.Abs(rows);

			int drows;
			int dcols;
			GetMatBounds(data, out drows, out dcols);

			double[,] results = new double[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				int drow = drows - r - 1;
				int row = rows - r - 1;
				for (int c = 0; c < cols; c++)
				{
					int dcol = dcols - c - 1;
					if (drow < drows && drow >= 0 && dcol >= 0 && dcol < dcols)
						results[row, cols - c - 1] = data[drow, dcol];
					else
						results[row, cols - c - 1] = 0;
				}
			}

			return results;
		}
		/// <summary>
		/// Keeps the other dimension at full size and passes the signed count for the chosen axis.
		/// Any axis other than 1 or 2 throws.
		/// </summary>
		public static double[,] Take(int count, double[,] data, int axis)
		{
			GetMatBounds(data, out int rows, out int cols);

			switch (axis)
			{
				case 1:
					return Take(new int[] { count, cols }, data);
				case 2:
					return Take(new int[] { rows, count }, data);
				default:
					throw new Exception("axis must be 1 or 2.");
			}
		}

		/// <summary>
		/// Takes either none or one row or column
		/// of data along the given axis
		/// </summary>
		public static double[,] Take(bool count, double[,] data, int axis)
		{
			if (count)
				return Take(1, data, axis);

			return Take(0, data, axis);
		}

		public static double First(double data)
		{
			return data;
		}

		public static double First(double[] data)
		{
			if (data.Length == 0)
				return 0;
			else
				return data[0];
		}

		public static double First(double[,] data)
		{
			// data.Length is the total cell count, so either dimension being 0 returns 0.
			if (data.Length == 0)
				return 0;
			else
				return data[0, 0];
		}

		public static double[] First(double[][] data)
		{
			if (data.Length == 0)
				return new double[0];
			else
				return data[0];
		}
		#endregion

		#region Take -- char

		/// <summary>
		/// Builds a char vector of length |count| around data. The pad is a space, which is why the
		/// loop writes it: a new char array otherwise holds '\0'.
		/// </summary>
		public static char[] Take(int count, char data)
		{
			int count2 = Math.Abs(count);

			char[] results = new char[count2];

			// Creates something like [data 0 0 0]
			if (count > 0)
			{
				// Example: count 3 and data 'x' give ['x', ' ', ' '].
				results[0] = data;

				for (int i = 1; i < count; i++)
				{
					results[i] = ' ';
				}

				return results;
			}
			else if (count < 0)
			{

				// Creates something like [0 0 0 data]
				for (int i = 0; i < count2 - 1; i++)
				{
					results[i] = ' ';
				}
				// Example: count -3 and data 'x' give [' ', ' ', 'x'].
				results[count2 - 1] = data;
			}

			return results;
		}

		/// <summary>
		/// Returns either an empty vector or a vector with 
		/// data as its single element
		/// </summary>
		public static char[] Take(bool count, char data)
		{
			if (count)
				return Take(1, data);

			return Take(0, data);
		}

		/// <summary>
		/// Keeps the first count characters or the last |count|, padding with spaces. Example:
		/// count 5 on "abc" gives "abc  ", and count -5 gives "  abc".
		/// </summary>
		public static char[] Take(int count, char[] data)
		{
			int dataL = data.Length;
			char[] results;

			if (count >= 0)
			{
				results = new char[count];

				for (int i = 0; i < count; i++)
				{
					if (i < dataL)
					{
						results[i] = data[i];
					}
					else
					{
						// The explicit space replaces the '\0' a new char array holds.
						results[i] = ' ';
					}
				}
			}
			else
			{
				count *= -1;

				results = new char[count];
				int resultsL = results.Length;

				for (int i = 0; i < count; i++)
				{
					// The negative branch walks data backwards into the end of the result.
					// Example: count -2 on "abc" gives "bc".
					int dataLoc = dataL - i - 1;
					if (dataLoc >= 0)
					{
						results[resultsL - i - 1] = data[dataLoc];
					}
					else
					{
						results[resultsL - i - 1] = ' ';
					}
				}
			}

			return results;

		}

		public static char[] Take(bool count, char[] data)
		{
			if (count)
				return Take(1, data);

			return Take(0, data);

		}

		public static char[] Take(int[] count, char[] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		public static char[] Take(bool[] count, char[] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		/// <summary>
		/// Kept rows are the same char arrays as in data, and padding rows are new empty arrays,
		/// not space-filled ones.
		/// </summary>
		public static char[][] Take(int count, char[][] data)
		{
			int dataL = data.Length;
			char[][] results;

			if (count >= 0)
			{
				results = new char[count][];

				for (int i = 0; i < count; i++)
				{
					if (i < dataL)
					{
						results[i] = data[i];
					}
					else
					{
						results[i] = new char[0];
					}
				}
			}
			else
			{
				count *= -1;

				results = new char[count][];
				int resultsL = results.Length;

				for (int i = 0; i < count; i++)
				{
					int dataLoc = dataL - i - 1;
					if (dataLoc >= 0)
					{
						results[resultsL - i - 1] = data[dataLoc];
					}
					else
					{
						results[resultsL - i - 1] = new char[0];
					}
				}
			}

			return results;

		}

		public static char[][] Take(bool count, char[][] data)
		{
			if (count)
				return Take(1, data);

			return Take(0, data);

		}

		public static char[][] Take(int[] count, char[][] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		/// <summary>
		/// Dispatches on the signs of the two counts to the char helpers, which pad with spaces.
		/// </summary>
		public static char[,] Take(int[] count, char[,] data)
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

		private static char[,] TakeMatPositivePositive(int rows, int cols, char[,] data)
		{
			int drows;
			int dcols;
			// The first reported bound is stored in dcols and limits r, and the second is stored
			// in drows and limits c.
			GetMatBounds(data, out dcols, out drows);

			char[,] results = new char[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					// Cells outside data are set to a space, since a new char matrix holds '\0'.
					if (r < dcols && c < drows)
						results[r, c] = data[r, c];
					else
						results[r, c] = ' ';
				}
			}

			return results;
		}

		/// <summary>
		/// Keeps the first rows and the last |cols| columns, right-aligned, with spaces at the left
		/// when data is narrower.
		/// </summary>
		private static char[,] TakeMatPositiveNegative(int rows, int cols, char[,] data)
		{
			GetMatBounds(data, out int drows, out int dcols);
			cols = Math.Abs(cols);
			char[,] results = new char[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					int dcol = dcols - c - 1;
					if (r < drows && dcol >= 0 && dcol < dcols)
						results[r, cols - c - 1] = data[r, dcol];
					else
						results[r, cols - c - 1] = ' ';
				}
			}

			return results;
		}

		/// <summary>
		/// Keeps the last |rows| rows, bottom-aligned, with blank rows of spaces at the top when
		/// data is shorter.
		/// </summary>
		private static char[,] TakeMatNegativePositive(int rows, int cols, char[,] data)
		{
			rows = Math.Abs(rows);

			int drows;
			int dcols;
			GetMatBounds(data, out drows, out dcols);

			char[,] results = new char[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				int drow = drows - r - 1;
				int row = rows - r - 1;
				for (int c = 0; c < cols; c++)
				{
					if (drow < drows && drow >= 0 && c < dcols)
						results[row, c] = data[drow, c];
					else
						results[row, c] = ' ';
				}
			}

			return results;
		}

		/// <summary>
		/// Keeps the bottom-right block, padding with spaces wherever either backward walk runs
		/// past the data's start.
		/// </summary>
		private static char[,] TakeMatNegativeNegative(int rows, int cols, char[,] data)
		{
			cols = Math.Abs(cols);
			rows = Math.Abs(rows);

			int drows;
			int dcols;
			GetMatBounds(data, out drows, out dcols);

			char[,] results = new char[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				int drow = drows - r - 1;
				int row = rows - r - 1;
				for (int c = 0; c < cols; c++)
				{
					int dcol = dcols - c - 1;
					if (drow < drows && drow >= 0 && dcol >= 0 && dcol < dcols)
						results[row, cols - c - 1] = data[drow, dcol];
					else
						results[row, cols - c - 1] = ' ';
				}
			}

			return results;
		}
		/// <summary>
		/// The axis selects which dimension gets count, while the other keeps its full size.
		/// Example: on a 2x5 char matrix, count 3 with axis 2 becomes [2, 3].
		/// </summary>
		public static char[,] Take(int count, char[,] data, int axis)
		{
			GetMatBounds(data, out int rows, out int cols);

			switch (axis)
			{
				case 1:
					return Take(new int[] { count, cols }, data);
				case 2:
					return Take(new int[] { rows, count }, data);
				default:
					throw new Exception("axis must be 1 or 2.");
			}
		}

		/// <summary>
		/// Takes either none or one row or column
		/// of data along the given axis
		/// </summary>
		public static char[,] Take(bool count, char[,] data, int axis)
		{
			if (count)
				return Take(1, data, axis);

			return Take(0, data, axis);
		}

		public static char First(char data)
		{
			return data;
		}

		public static char First(char[] data)
		{
			// An empty vector returns a space, the same value Take pads with.
			if (data.Length == 0)
				return ' ';
			else
				return data[0];
		}

		public static char First(char[,] data)
		{
			// Any matrix with no cells returns a space.
			if (data.Length == 0)
				return ' ';
			else
				return data[0, 0];
		}

		public static char[] First(char[][] data)
		{
			if (data.Length == 0)
				return new char[0];
			else
				return data[0];
		}
		#endregion

		#region Take -- string

		/// <summary>
		/// Keeps the first count strings or the last |count|, padding with "" so the result holds
		/// no nulls that the padding introduced. Strings copied from data keep whatever value they
		/// had, including null.
		/// </summary>
		public static string[] Take(int count, string[] data)
		{
			int dataL = data.Length;
			string[] results;

			if (count >= 0)
			{
				results = new string[count];

				for (int i = 0; i < count; i++)
				{
					if (i < dataL)
					{
						results[i] = data[i];
					}
					else
					{
						// A new string array holds null, so padding is written explicitly as "".
						results[i] = "";
					}
				}
			}
			else
			{
				count *= -1;

				results = new string[count];
				int resultsL = results.Length;

				for (int i = 0; i < count; i++)
				{
					// Example: count -3 on ["a", "b"] gives dataLoc 1 into slot 2, then dataLoc 0
					// into slot 1, then padding into slot 0, which yields ["", "a", "b"].
					int dataLoc = dataL - i - 1;
					if (dataLoc >= 0)
					{
						results[resultsL - i - 1] = data[dataLoc];
					}
					else
					{
						results[resultsL - i - 1] = "";
					}
				}
			}

			return results;

		}

		public static string[] Take(bool count, string[] data)
		{
			if (count)
				return Take(1, data);

			return Take(0, data);

		}

		public static string[] Take(int[] count, string[] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		/// <summary>
		/// A bool element forwards to the bool overload, which keeps one string or none.
		/// </summary>
		public static string[] Take(bool[] count, string[] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		/// <summary>
		/// Kept rows are the same string arrays as in data, and padding rows are new empty string
		/// arrays.
		/// </summary>
		public static string[][] Take(int count, string[][] data)
		{
			int dataL = data.Length;
			string[][] results;

			if (count >= 0)
			{
				results = new string[count][];

				for (int i = 0; i < count; i++)
				{
					if (i < dataL)
					{
						results[i] = data[i];
					}
					else
					{
						results[i] = new string[0];
					}
				}
			}
			else
			{
				count *= -1;

				results = new string[count][];
				int resultsL = results.Length;

				for (int i = 0; i < count; i++)
				{
					int dataLoc = dataL - i - 1;
					if (dataLoc >= 0)
					{
						results[resultsL - i - 1] = data[dataLoc];
					}
					else
					{
						results[resultsL - i - 1] = new string[0];
					}
				}
			}

			return results;

		}

		public static string[][] Take(bool count, string[][] data)
		{
			if (count)
				return Take(1, data);

			return Take(0, data);

		}

		public static string[][] Take(int[] count, string[][] data)
		{
			if (count.Length != 1)
				throw new Exception("count.Length must be 1.");

			return Take(count[0], data);

		}

		/// <summary>
		/// Dispatches on the signs of the two counts, with 0 counted as positive, to the string
		/// matrix helpers.
		/// </summary>
		public static string[,] Take(int[] count, string[,] data)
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

		private static string[,] TakeMatPositivePositive(int rows, int cols, string[,] data)
		{
			// Here the bounds are read in the same order as the other overloads in this file, with
			// drows limiting r and dcols limiting c.
			GetMatBounds(data, out int drows, out int dcols);

			string[,] results = new string[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					// Cells past the data's rows or columns get "" instead of the null a new
					// string matrix would hold.
					if (r < drows && c < dcols)
						results[r, c] = data[r, c];
					else
						results[r, c] = "";
				}
			}

			return results;
		}

		/// <summary>
		/// Keeps the first rows and the last |cols| columns, right-aligned, padding with "" where
		/// data runs out.
		/// </summary>
		private static string[,] TakeMatPositiveNegative(int rows, int cols, string[,] data)
		{
			GetMatBounds(data, out int drows, out int dcols);
			cols = Math.Abs(cols);
			string[,] results = new string[rows, cols];

			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					// dcol counts back from the data's right edge while cols - c - 1 counts back
					// from the result's. Example: 2 data columns with cols -3 fill result columns
					// 2 and 1 from data columns 1 and 0, then pad result column 0.
					int dcol = dcols - c - 1;
					if (r < drows && dcol >= 0 && dcol < dcols)
						results[r, cols - c - 1] = data[r, dcol];
					else
						results[r, cols - c - 1] = "";
				}
			}

			return results;
		}
		#endregion
	}
}
