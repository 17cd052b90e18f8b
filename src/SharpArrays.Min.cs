/*
 * Computes element-wise minimum and remainder between scalars, vectors and matrices of bool, int
 * and double, and lets a one-element operand stand in for a scalar. Scalar-against-array overloads
 * loop over every element and call the scalar overload for each pair. Array-against-array
 * overloads first compare shapes, send a one-element side back to a scalar-against-array overload,
 * and throw a plain Exception on any other mismatch. Axis overloads pair a vector with a matrix by
 * matching the vector's length against either the row count (axis 1) or the column count (axis 2),
 * then repeat each vector element along that row or column. Every call allocates and returns a new
 * result array, and a stays the first operand all the way down to the scalar call.
 */
using System;

namespace Garvirel
{
	internal sealed partial class SharpArrays
	{
		/// <summary>
		/// Pairs vector a with the columns of b, so a needs one element per column of b. Each a[c]
		/// meets every b[r, c] in column c. For example, a {4, 0} with a 3x2 b gives a 3x2 result:
		/// column 0 uses 4 and column 1 uses 0.
		/// </summary>
		public static int[,] MinSecondAxis(int[] a, bool[,] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			// a.Length is checked against the column count from GetMatBounds. The row count only
			// sizes the result and bounds the outer loop.
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (columnCount != a.Length)
			{
				// A one-element a is extended like a scalar, so a {5} against a 3x4 b is accepted
				// even though 1 differs from 4. Any other mismatch throws. If b has zero columns,
				// a {5} also takes this path and yields a result with no columns.
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			// The result takes b's shape, and the loop below reads a by column index c and never
			// by row.
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Applies the scalar int/bool Min to every cell of b, so the result has b's shape and an
		/// empty b gives an empty result. No shape check is needed because a scalar fits any shape.
		/// </summary>
		public static int[,] Min(int a, bool[,] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a, b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Mirror of the previous overload with the matrix on the left. Each cell of a stays the
		/// first operand of the scalar call.
		/// </summary>
		public static int[,] Min(int[,] a, bool b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Same-shape matrices combine cell by cell. A 1x1 matrix on either side acts as a scalar,
		/// so a 1x1 a against a 3x2 b yields a 3x2 result. A 1x3 against a 3x1 is not extended and
		/// throws.
		/// </summary>
		public static int[,] Min(int[,] a, bool[,] b)
		{
			int rowCountA;
			int columnCountA;
			int rowCountB;
			int columnCountB;
			int[,] result;
			SharpArrays.GetMatBounds(a, out rowCountA, out columnCountA);
			SharpArrays.GetMatBounds(b, out rowCountB, out columnCountB);
			// Both dimensions must agree; a mismatch is allowed only when one side holds exactly
			// one cell.
			if (rowCountA != rowCountB || columnCountA != columnCountB)
			{
				// The 1x1 test on a runs first. If both sides were 1x1 their shapes would already
				// match, so this branch would not be reached.
				if (rowCountA == 1 && columnCountA == 1)
				{
					return SharpArrays.Min(a[0,0], b);
				}
				if (rowCountB == 1 && columnCountB == 1)
				{
					return SharpArrays.Min(a, b[0,0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			result = new int[rowCountA, columnCountA];
			for (int r = 0; r < rowCountA; r++)
			{
				for (int c = 0; c < columnCountA; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// b passes through ToAplBool before Math.Min, so the bool enters the comparison as a
		/// number. Because the comparison is a double Math.Min, a NaN a gives NaN.
		/// </summary>
		public static double Min(double a, bool b)
		{
			return Math.Min(a, SharpArrays.ToAplBool(b));
		}

		/// <summary>
		/// Extends scalar a over every element of b. The result length equals b.Length, and an
		/// empty b gives an empty array.
		/// </summary>
		public static double[] Min(double a, bool[] b)
		{
			double[] result = new double[b.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a, b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Extends scalar b over every element of a, keeping each a element as the first operand.
		/// </summary>
		public static double[] Min(double[] a, bool b)
		{
			double[] result = new double[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a[resultIndex], b);
			}
			return result;
		}

		/// <summary>
		/// Equal lengths combine element by element. A length-1 side acts as a scalar: a {2.5}
		/// against a four-element b returns four values. A length-0 array against a length-1 array
		/// also takes a scalar path and returns an empty array instead of throwing.
		/// </summary>
		public static double[] Min(double[] a, bool[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				// This is reached when the lengths differ and neither is one, for example 2
				// against 3.
				throw new Exception("a.length != b.Length");
			}
			double[] result = new double[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a[resultIndex], b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Picks the pairing from axis: 1 matches b against the rows of a and 2 against its
		/// columns. Any other value, including 0, throws before a or b is read.
		/// </summary>
		public static double[,] Min(double[,] a, bool[] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.MinFirstAxis(a, b);
				case 2:
					return SharpArrays.MinSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// Row-wise pairing: b[r] is combined with every cell of row r of a, so b needs one entry
		/// per row.
		/// </summary>
		private static double[,] MinFirstAxis(double[,] a, bool[] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			// The row count must equal b.Length. A one-element b acts as a scalar and is applied
			// to the whole matrix.
			if (rowCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[r]);
				}
			}
			return result;
		}

		/// <summary>
		/// Column-wise pairing: b[c] is combined with every cell of column c, so b needs one entry
		/// per column of a.
		/// </summary>
		private static double[,] MinSecondAxis(double[,] a, bool[] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			// Only b's length is compared, against the column count. A one-element b is spread
			// over the whole matrix instead.
			if (columnCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Dispatcher with the vector on the left. The chosen helper keeps a as the first operand
		/// of each scalar Min, and an axis other than 1 or 2 throws.
		/// </summary>
		public static double[,] Min(double[] a, bool[,] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.MinFirstAxis(a, b);
				case 2:
					return SharpArrays.MinSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}

		/// <summary>
		/// a[r] is spread across row r of b, so a.Length must equal b's row count.
		/// </summary>
		public static double[,] MinFirstAxis(double[] a, bool[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			// A one-element a becomes a scalar over all of b; any other row-count mismatch throws.
			if (rowCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// a[c] is spread down column c of b. a's length must equal b's column count unless it is
		/// one.
		/// </summary>
		public static double[,] MinSecondAxis(double[] a, bool[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (columnCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Scalar a against every cell of b; the result has b's shape and each cell goes through
		/// the double/bool overload above.
		/// </summary>
		public static double[,] Min(double a, bool[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a, b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Every cell of a against the single bool b; a zero-row or zero-column a gives an equally
		/// empty result.
		/// </summary>
		public static double[,] Min(double[,] a, bool b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Double/bool matrix pair under the same rule as the int version: same shape, or one side
		/// 1x1.
		/// </summary>
		public static double[,] Min(double[,] a, bool[,] b)
		{
			int rowCountA;
			int columnCountA;
			int rowCountB;
			int columnCountB;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCountA, out columnCountA);
			SharpArrays.GetMatBounds(b, out rowCountB, out columnCountB);
			// The shape test compares rows and columns separately, so 2x3 against 3x2 fails even
			// though both hold six cells.
			if (rowCountA != rowCountB || columnCountA != columnCountB)
			{
				if (rowCountA == 1 && columnCountA == 1)
				{
					return SharpArrays.Min(a[0,0], b);
				}
				if (rowCountB == 1 && columnCountB == 1)
				{
					return SharpArrays.Min(a, b[0,0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			result = new double[rowCountA, columnCountA];
			for (int r = 0; r < rowCountA; r++)
			{
				for (int c = 0; c < columnCountA; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Min of two ints through Math.Min. The result is one of the inputs, so no overflow is
		/// possible. The int array and matrix overloads below all reduce to this call.
		/// </summary>
		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}

		/// <summary>
		/// The result length follows b, and each element is the smaller of a and b[i]. For example,
		/// a 3 with b {5, -1, 3} gives {3, -1, 3}.
		/// </summary>
		public static int[] Min(int a, int[] b)
		{
			int[] result = new int[b.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a, b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Scalar b caps every element of a, so a {7, 2} with b 4 gives {4, 2}.
		/// </summary>
		public static int[] Min(int[] a, int b)
		{
			int[] result = new int[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a[resultIndex], b);
			}
			return result;
		}

		/// <summary>
		/// Int vector pairing: equal lengths go element by element, so {1, 8} with {5, 2} gives {1,
		/// 2}. A length-1 side acts as a scalar; otherwise this throws.
		/// </summary>
		public static int[] Min(int[] a, int[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			int[] result = new int[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a[resultIndex], b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Axis 1 pairs b with the rows of a and axis 2 with its columns; other values throw.
		/// </summary>
		public static int[,] Min(int[,] a, int[] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.MinFirstAxis(a, b);
				case 2:
					return SharpArrays.MinSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// b[r] caps row r of a. For example, a {{2, 9}, {7, 4}} with b {5, 1} gives {{2, 5}, {1,
		/// 1}}.
		/// </summary>
		private static int[,] MinFirstAxis(int[,] a, int[] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			if (rowCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[r]);
				}
			}
			return result;
		}

		/// <summary>
		/// b[c] caps column c of a. The same a {{2, 9}, {7, 4}} with b {5, 1} gives {{2, 1}, {5,
		/// 1}}, which differs from the axis-1 result.
		/// </summary>
		private static int[,] MinSecondAxis(int[,] a, int[] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			if (columnCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Vector-left dispatcher for ints; it differs from the matrix-left one only in which
		/// operand is the vector.
		/// </summary>
		public static int[,] Min(int[] a, int[,] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.MinFirstAxis(a, b);
				case 2:
					return SharpArrays.MinSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}

		/// <summary>
		/// a[r] is spread across row r of b. A one-element a acts as a scalar; any other mismatch
		/// with the row count throws.
		/// </summary>
		public static int[,] MinFirstAxis(int[] a, int[,] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (rowCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// a[c] is spread down column c of b. a must have one entry per column unless it has
		/// exactly one.
		/// </summary>
		public static int[,] MinSecondAxis(int[] a, int[,] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (columnCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Scalar a against each cell of b, giving a new matrix of b's shape.
		/// </summary>
		public static int[,] Min(int a, int[,] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a, b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Each cell of a against scalar b. For example, {{1, 6}} with 4 gives {{1, 4}}.
		/// </summary>
		public static int[,] Min(int[,] a, int b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Int matrix pair. For example, {{3}} with a 2x2 b {{1, 4}, {6, 2}} extends the 1x1 side
		/// and gives {{1, 3}, {3, 2}}.
		/// </summary>
		public static int[,] Min(int[,] a, int[,] b)
		{
			int rowCountA;
			int columnCountA;
			int rowCountB;
			int columnCountB;
			int[,] result;
			SharpArrays.GetMatBounds(a, out rowCountA, out columnCountA);
			SharpArrays.GetMatBounds(b, out rowCountB, out columnCountB);
			if (rowCountA != rowCountB || columnCountA != columnCountB)
			{
				if (rowCountA == 1 && columnCountA == 1)
				{
					return SharpArrays.Min(a[0,0], b);
				}
				if (rowCountB == 1 && columnCountB == 1)
				{
					return SharpArrays.Min(a, b[0,0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			result = new int[rowCountA, columnCountA];
			for (int r = 0; r < rowCountA; r++)
			{
				for (int c = 0; c < columnCountA; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// a is widened to double for Math.Min. Every int is exactly representable as a double, so
		/// no rounding occurs, and a NaN b yields NaN.
		/// </summary>
		public static double Min(int a, double b)
		{
			return Math.Min(a, b);
		}

		/// <summary>
		/// Results are doubles even where the int wins. For example, 2 with {2.5, -1} gives {2.0,
		/// -1.0}.
		/// </summary>
		public static double[] Min(int a, double[] b)
		{
			double[] result = new double[b.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a, b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Scalar double b against each int of a; the result is a double array of a's length.
		/// </summary>
		public static double[] Min(int[] a, double b)
		{
			double[] result = new double[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a[resultIndex], b);
			}
			return result;
		}

		/// <summary>
		/// Mixed int/double vector pairing under the same length rules: equal lengths, or one side
		/// of length one.
		/// </summary>
		public static double[] Min(int[] a, double[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			double[] result = new double[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a[resultIndex], b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Axis 1 matches b against the rows of the int matrix a and axis 2 against its columns.
		/// </summary>
		public static double[,] Min(int[,] a, double[] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.MinFirstAxis(a, b);
				case 2:
					return SharpArrays.MinSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// b[r] is compared with every int in row r of a, and each result cell is a double.
		/// </summary>
		private static double[,] MinFirstAxis(int[,] a, double[] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			if (rowCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[r]);
				}
			}
			return result;
		}

		/// <summary>
		/// b[c] is compared with every int in column c of a; a one-element b covers the whole
		/// matrix.
		/// </summary>
		private static double[,] MinSecondAxis(int[,] a, double[] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			if (columnCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Vector-left dispatcher for an int vector and a double matrix.
		/// </summary>
		public static double[,] Min(int[] a, double[,] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.MinFirstAxis(a, b);
				case 2:
					return SharpArrays.MinSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}

		/// <summary>
		/// a[r] is spread across row r of b; a must have one entry per row unless it has exactly
		/// one.
		/// </summary>
		public static double[,] MinFirstAxis(int[] a, double[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (rowCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// a[c] is spread down column c of b; a must have one entry per column unless it has
		/// exactly one.
		/// </summary>
		public static double[,] MinSecondAxis(int[] a, double[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (columnCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// The int scalar is compared with every double cell of b.
		/// </summary>
		public static double[,] Min(int a, double[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a, b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Every int cell of a is compared with the double b, producing a double matrix.
		/// </summary>
		public static double[,] Min(int[,] a, double b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Int/double matrix pair: same shape, or one side 1x1 treated as a scalar.
		/// </summary>
		public static double[,] Min(int[,] a, double[,] b)
		{
			int rowCountA;
			int columnCountA;
			int rowCountB;
			int columnCountB;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCountA, out columnCountA);
			SharpArrays.GetMatBounds(b, out rowCountB, out columnCountB);
			if (rowCountA != rowCountB || columnCountA != columnCountB)
			{
				if (rowCountA == 1 && columnCountA == 1)
				{
					return SharpArrays.Min(a[0,0], b);
				}
				if (rowCountB == 1 && columnCountB == 1)
				{
					return SharpArrays.Min(a, b[0,0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			result = new double[rowCountA, columnCountA];
			for (int r = 0; r < rowCountA; r++)
			{
				for (int c = 0; c < columnCountA; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// b is widened to double for Math.Min, with no rounding for any int. A NaN a yields NaN.
		/// </summary>
		public static double Min(double a, int b)
		{
			return Math.Min(a, b);
		}

		/// <summary>
		/// Scalar double a against each int in b; an empty b gives an empty result.
		/// </summary>
		public static double[] Min(double a, int[] b)
		{
			double[] result = new double[b.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a, b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Each double in a against the int b. For example, {0.5, 9.0} with 3 gives {0.5, 3.0}.
		/// </summary>
		public static double[] Min(double[] a, int b)
		{
			double[] result = new double[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a[resultIndex], b);
			}
			return result;
		}

		/// <summary>
		/// Double/int vector pairing: equal lengths, or a length-1 side acting as a scalar.
		/// </summary>
		public static double[] Min(double[] a, int[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			double[] result = new double[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a[resultIndex], b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Axis 1 matches b against the rows of the double matrix a and axis 2 against its columns.
		/// </summary>
		public static double[,] Min(double[,] a, int[] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.MinFirstAxis(a, b);
				case 2:
					return SharpArrays.MinSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// b[r] is combined with each cell of row r; the row count must equal b.Length.
		/// </summary>
		private static double[,] MinFirstAxis(double[,] a, int[] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			if (rowCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[r]);
				}
			}
			return result;
		}

		/// <summary>
		/// b[c] is combined with each cell of column c; the column count must equal b.Length.
		/// </summary>
		private static double[,] MinSecondAxis(double[,] a, int[] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			if (columnCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Vector-left dispatcher for a double vector and an int matrix.
		/// </summary>
		public static double[,] Min(double[] a, int[,] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.MinFirstAxis(a, b);
				case 2:
					return SharpArrays.MinSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}

		/// <summary>
		/// a[r] is spread across row r of b, with a length-1 a acting as a scalar.
		/// </summary>
		public static double[,] MinFirstAxis(double[] a, int[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (rowCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// a[c] is spread down column c of b, with a length-1 a acting as a scalar.
		/// </summary>
		public static double[,] MinSecondAxis(double[] a, int[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (columnCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// The double scalar is compared with every int cell of b.
		/// </summary>
		public static double[,] Min(double a, int[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a, b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Every double cell of a is compared with the int b.
		/// </summary>
		public static double[,] Min(double[,] a, int b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Double/int matrix pair: same shape, or one side 1x1.
		/// </summary>
		public static double[,] Min(double[,] a, int[,] b)
		{
			int rowCountA;
			int columnCountA;
			int rowCountB;
			int columnCountB;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCountA, out columnCountA);
			SharpArrays.GetMatBounds(b, out rowCountB, out columnCountB);
			if (rowCountA != rowCountB || columnCountA != columnCountB)
			{
				if (rowCountA == 1 && columnCountA == 1)
				{
					return SharpArrays.Min(a[0,0], b);
				}
				if (rowCountB == 1 && columnCountB == 1)
				{
					return SharpArrays.Min(a, b[0,0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			result = new double[rowCountA, columnCountA];
			for (int r = 0; r < rowCountA; r++)
			{
				for (int c = 0; c < columnCountA; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Math.Min for two doubles. If either input is NaN the result is NaN, and that NaN spreads
		/// through every array overload that reaches here.
		/// </summary>
		public static double Min(double a, double b)
		{
			return Math.Min(a, b);
		}

		/// <summary>
		/// Scalar a against each element of b. For example, 1.0 with {3.0, -2.0} gives {1.0, -2.0}.
		/// </summary>
		public static double[] Min(double a, double[] b)
		{
			double[] result = new double[b.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a, b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Scalar b caps each element of a, and the result length equals a.Length.
		/// </summary>
		public static double[] Min(double[] a, double b)
		{
			double[] result = new double[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a[resultIndex], b);
			}
			return result;
		}

		/// <summary>
		/// Double vector pairing: equal lengths go element by element, a length-1 side acts as a
		/// scalar, and any other mismatch throws.
		/// </summary>
		public static double[] Min(double[] a, double[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			double[] result = new double[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Min(a[resultIndex], b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Axis 1 pairs b with rows and axis 2 with columns; any other value throws.
		/// </summary>
		public static double[,] Min(double[,] a, double[] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.MinFirstAxis(a, b);
				case 2:
					return SharpArrays.MinSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// b[r] caps row r. For example, a {{2, 1, 3}, {5, 6, 0}} with b {1.5, 4} gives {{1.5, 1,
		/// 1.5}, {4, 4, 0}}.
		/// </summary>
		private static double[,] MinFirstAxis(double[,] a, double[] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			if (rowCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[r]);
				}
			}
			return result;
		}

		/// <summary>
		/// b[c] caps column c. For example, a {{2, 1, 3}, {5, 6, 0}} with b {1, 5, 2} gives {{1, 1,
		/// 2}, {1, 5, 0}}.
		/// </summary>
		private static double[,] MinSecondAxis(double[,] a, double[] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			if (columnCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Min(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Vector-left dispatcher for two double operands.
		/// </summary>
		public static double[,] Min(double[] a, double[,] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.MinFirstAxis(a, b);
				case 2:
					return SharpArrays.MinSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}

		/// <summary>
		/// a[r] is spread across row r of b, and the result has b's shape.
		/// </summary>
		public static double[,] MinFirstAxis(double[] a, double[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (rowCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// a[c] is spread down column c of b, and the result has b's shape.
		/// </summary>
		public static double[,] MinSecondAxis(double[] a, double[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (columnCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Min(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Scalar a is compared with every cell of b.
		/// </summary>
		public static double[,] Min(double a, double[,] b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a, b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Every cell of a is compared with scalar b.
		/// </summary>
		public static double[,] Min(double[,] a, double b)
		{
			int rowCount;
			int columnCount;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			result = new double[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Double matrix pair: same shape, or a 1x1 side treated as a scalar, checked on a before
		/// b.
		/// </summary>
		public static double[,] Min(double[,] a, double[,] b)
		{
			int rowCountA;
			int columnCountA;
			int rowCountB;
			int columnCountB;
			double[,] result;
			SharpArrays.GetMatBounds(a, out rowCountA, out columnCountA);
			SharpArrays.GetMatBounds(b, out rowCountB, out columnCountB);
			if (rowCountA != rowCountB || columnCountA != columnCountB)
			{
				if (rowCountA == 1 && columnCountA == 1)
				{
					return SharpArrays.Min(a[0,0], b);
				}
				if (rowCountB == 1 && columnCountB == 1)
				{
					return SharpArrays.Min(a, b[0,0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			result = new double[rowCountA, columnCountA];
			for (int r = 0; r < rowCountA; r++)
			{
				for (int c = 0; c < columnCountA; c++)
				{
					result[r, c] = SharpArrays.Min(a[r, c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// a is the divisor and b the dividend, both converted by ToAplBool. The % runs only when a
		/// is true. When a is false, b's converted value is returned unchanged and no division
		/// takes place.
		/// </summary>
		public static int Remainder(bool a, bool b)
		{
			return a ? SharpArrays.ToAplBool(b) % SharpArrays.ToAplBool(a) : SharpArrays.ToAplBool(b);
		}

		/// <summary>
		/// Bool scalar divisor a applied to each bool in b, giving an int array of b's length.
		/// </summary>
		public static int[] Remainder(bool a, bool[] b)
		{
			int[] result = new int[b.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Remainder(a, b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Each bool in a acts as the divisor for the single bool b.
		/// </summary>
		public static int[] Remainder(bool[] a, bool b)
		{
			int[] result = new int[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Remainder(a[resultIndex], b);
			}
			return result;
		}

		/// <summary>
		/// Bool vector pairing for Remainder, with the same length rules as Min: equal lengths, or
		/// a length-1 side acting as a scalar.
		/// </summary>
		public static int[] Remainder(bool[] a, bool[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Remainder(a[0], b);
				}
				if (b.Length == 1)
				{
					return SharpArrays.Remainder(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			int[] result = new int[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Remainder(a[resultIndex], b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Axis 1 matches b against the rows of a and axis 2 against its columns; other values
		/// throw.
		/// </summary>
		public static int[,] Remainder(bool[,] a, bool[] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.RemainderFirstAxis(a, b);
				case 2:
					return SharpArrays.RemainderSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// b[r] is the dividend for every divisor in row r of a.
		/// </summary>
		private static int[,] RemainderFirstAxis(bool[,] a, bool[] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			if (rowCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Remainder(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Remainder(a[r, c], b[r]);
				}
			}
			return result;
		}

		/// <summary>
		/// b[c] is the dividend for every divisor in column c of a.
		/// </summary>
		private static int[,] RemainderSecondAxis(bool[,] a, bool[] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			if (columnCount != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Remainder(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Remainder(a[r, c], b[c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Vector-left dispatcher for Remainder; the vector a supplies the divisors.
		/// </summary>
		public static int[,] Remainder(bool[] a, bool[,] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return SharpArrays.RemainderFirstAxis(a, b);
				case 2:
					return SharpArrays.RemainderSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}

		/// <summary>
		/// a[r] is the divisor for every cell of row r of b. A one-element a acts as a scalar.
		/// </summary>
		public static int[,] RemainderFirstAxis(bool[] a, bool[,] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (rowCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Remainder(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Remainder(a[r], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// a[c] is the divisor for every cell of column c of b. A one-element a acts as a scalar.
		/// </summary>
		public static int[,] RemainderSecondAxis(bool[] a, bool[,] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			if (columnCount != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Remainder(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Remainder(a[c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Scalar divisor a applied to every bool cell of b.
		/// </summary>
		public static int[,] Remainder(bool a, bool[,] b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(b, out rowCount, out columnCount);
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Remainder(a, b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// Each bool cell of a divides the single bool b.
		/// </summary>
		public static int[,] Remainder(bool[,] a, bool b)
		{
			int rowCount;
			int columnCount;
			int[,] result;
			SharpArrays.GetMatBounds(a, out rowCount, out columnCount);
			result = new int[rowCount, columnCount];
			for (int r = 0; r < rowCount; r++)
			{
				for (int c = 0; c < columnCount; c++)
				{
					result[r, c] = SharpArrays.Remainder(a[r, c], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Bool matrix pair for Remainder: same shape, or one side 1x1 treated as a scalar.
		/// </summary>
		public static int[,] Remainder(bool[,] a, bool[,] b)
		{
			int rowCountA;
			int columnCountA;
			int rowCountB;
			int columnCountB;
			int[,] result;
			SharpArrays.GetMatBounds(a, out rowCountA, out columnCountA);
			SharpArrays.GetMatBounds(b, out rowCountB, out columnCountB);
			if (rowCountA != rowCountB || columnCountA != columnCountB)
			{
				if (rowCountA == 1 && columnCountA == 1)
				{
					return SharpArrays.Remainder(a[0,0], b);
				}
				if (rowCountB == 1 && columnCountB == 1)
				{
					return SharpArrays.Remainder(a, b[0,0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			result = new int[rowCountA, columnCountA];
			for (int r = 0; r < rowCountA; r++)
			{
				for (int c = 0; c < columnCountA; c++)
				{
					result[r, c] = SharpArrays.Remainder(a[r, c], b[r, c]);
				}
			}
			return result;
		}

		/// <summary>
		/// When a is false, b is returned as is, so false with 7 gives 7. When a is true, b is
		/// taken modulo the converted a. C#'s % keeps the sign of the dividend, so a negative b
		/// gives a result that is zero or negative.
		/// </summary>
		public static int Remainder(bool a, int b)
		{
			return a ? b % SharpArrays.ToAplBool(a) : b;
		}

		/// <summary>
		/// Bool divisor a applied to each int in b; an empty b gives an empty array.
		/// </summary>
		public static int[] Remainder(bool a, int[] b)
		{
			int[] result = new int[b.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Remainder(a, b[resultIndex]);
			}
			return result;
		}

		/// <summary>
		/// Each bool in a is a divisor for the same int b, so a false entry copies b into that
		/// slot.
		/// </summary>
		public static int[] Remainder(bool[] a, int b)
		{
			int[] result = new int[a.Length];
			for (int resultIndex = 0; resultIndex < result.Length; resultIndex++)
			{
				result[resultIndex] = SharpArrays.Remainder(a[resultIndex], b);
			}
			return result;
		}
	}
}
