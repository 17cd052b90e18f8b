/*
 * Implements an element-wise greater-than (GT) and, at the end, greater-or-equal (GE) comparison
 * over every pairing of bool, int and double operands as scalars, vectors or matrices, always
 * producing bool results shaped like the larger operand. Each higher-rank overload loops over the
 * cells and calls the scalar overload for the matching types, so the scalar overloads alone decide
 * the comparison rule. Boolean operands go through ToAplBool before comparing. When two operands
 * of equal rank differ in size, one holding a single element is extended as a scalar and any other
 * mismatch throws. A vector paired with a matrix is matched to rows or columns by an axis
 * argument.
 */
using System;

namespace Garvirel
{
	internal sealed partial class SharpArrays
	{
		/// <summary>
		/// Cell-by-cell comparison of a boolean matrix against an integer matrix; GetMatBounds
		/// supplies the row and column counts of each operand, and the two shapes must match unless
		/// one side is 1x1.
		/// </summary>
		public static bool[,] GT(bool[,] a, int[,] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			int otherRows, otherCols;
			GetMatBounds(b, out otherRows, out otherCols);
			// A 1x1 operand is treated as a scalar and the result takes the other operand's shape:
			// a 1x1 and b 2x3 gives GT(a[0,0], b), a 2x3 result. Both cannot be 1x1 here, because
			// equal shapes never enter this branch. A 2x3 against a 3x2 matches neither case and
			// throws.
			if (rows != otherRows || cols != otherCols)
			{
				if (rows == 1 && cols == 1)
				{
					return GT(a[0, 0], b);
				}
				if (otherRows == 1 && otherCols == 1)
				{
					return GT(a, b[0, 0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			// The result has the operands' common shape; with zero rows or zero columns the loops
			// do nothing and an empty matrix is returned.
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Only the boolean side is converted, so the comparison is double against whatever
		/// ToAplBool yields; a NaN in a makes the result false.
		/// </summary>
		public static bool GT(double a, bool b)
		{
			return a > ToAplBool(b);
		}

		/// <summary>
		/// Extends the scalar over the vector; an empty b yields an empty result without any
		/// comparison.
		/// </summary>
		public static bool[] GT(double a, bool[] b)
		{
			bool[] result = new bool[b.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a, b[i]);
			}
			return result;
		}

		public static bool[] GT(double[] a, bool b)
		{
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b);
			}
			return result;
		}

		/// <summary>
		/// Length rules, traced: lengths 3 and 1 compare each a[i] with b[0]; lengths 1 and 3
		/// compare a[0] with each b[i]. Lengths 0 and 1 reach the b.Length == 1 branch and return
		/// an empty array, while lengths 2 and 3 throw.
		/// </summary>
		public static bool[] GT(double[] a, bool[] b)
		{
			// Equal lengths, including both zero, skip this block and compare position by
			// position.
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b[i]);
			}
			return result;
		}

		/// <summary>
		/// Axis 1 pairs b[i] with every cell of row i of a, and axis 2 pairs b[j] with every cell
		/// of column j. Any other axis value throws before the bounds of a are read.
		/// </summary>
		public static bool[,] GT(double[,] a, bool[] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}

		private static bool[,] GTFirstAxis(double[,] a, bool[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// The vector must have one entry per row. A length-1 vector is instead compared with
			// every cell as a scalar; when a has exactly one row this check passes anyway and the
			// loop gives the same result.
			if (rows != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					// Example: a is 2x3 and b = {x, y}; row 0 is compared with x and row 1 with y,
					// so result[1,2] = GT(a[1,2], y).
					result[i, j] = GT(a[i, j], b[i]);
				}
			}
			return result;
		}

		private static bool[,] GTSecondAxis(double[,] a, bool[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// The vector must have one entry per column here; with a 2x3 and b of length 3,
			// result[1,2] = GT(a[1,2], b[2]).
			if (cols != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[j]);
				}
			}
			return result;
		}

		/// <summary>
		/// The vector is the left operand here, so each vector entry is tested for being greater
		/// than the matrix cells; swapping the arguments of GT flips the question rather than
		/// repeating it.
		/// </summary>
		public static bool[,] GT(double[] a, bool[,] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}

		/// <summary>
		/// Declared public, so it can be called directly without going through the axis dispatch;
		/// the same row-length rule applies either way.
		/// </summary>
		public static bool[,] GTFirstAxis(double[] a, bool[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			if (rows != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					// Row i of b is compared against the single value a[i].
					result[i, j] = GT(a[i], b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GTSecondAxis(double[] a, bool[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			// Requires a.Length to equal the column count of b, or a single-element a, which is
			// then used as a scalar over the whole matrix.
			if (cols != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					// Column j uses a[j] as the left value in every row.
					result[i, j] = GT(a[j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// A scalar against a matrix needs no shape check; every cell is compared with the same a.
		/// </summary>
		public static bool[,] GT(double a, bool[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a, b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// The matrix is on the left, so each cell is asked whether it exceeds the single boolean
		/// b.
		/// </summary>
		public static bool[,] GT(double[,] a, bool b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Same shape rule as the other matrix pairs: equal shapes compare cell by cell, a 1x1 side
		/// becomes a scalar, and any other mismatch throws.
		/// </summary>
		public static bool[,] GT(double[,] a, bool[,] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			int otherRows, otherCols;
			GetMatBounds(b, out otherRows, out otherCols);
			if (rows != otherRows || cols != otherCols)
			{
				if (rows == 1 && cols == 1)
				{
					return GT(a[0, 0], b);
				}
				if (otherRows == 1 && otherCols == 1)
				{
					return GT(a, b[0, 0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Mirror of the double-bool scalar overload: the boolean converted by ToAplBool is the
		/// left side, so a NaN b gives false.
		/// </summary>
		public static bool GT(bool a, double b)
		{
			return ToAplBool(a) > b;
		}

		public static bool[] GT(bool a, double[] b)
		{
			// The output length follows b, so an empty b gives an empty array.
			bool[] result = new bool[b.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a, b[i]);
			}
			return result;
		}

		public static bool[] GT(bool[] a, double b)
		{
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b);
			}
			return result;
		}

		/// <summary>
		/// Same length rules as the other vector pairs. For example, a of length 1 and b of length
		/// 4 compare the single boolean a[0] against all four doubles.
		/// </summary>
		public static bool[] GT(bool[] a, double[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b[i]);
			}
			return result;
		}

		/// <summary>
		/// Dispatches on axis exactly as the other matrix-vector overloads do, with the boolean
		/// matrix on the left.
		/// </summary>
		public static bool[,] GT(bool[,] a, double[] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}

		private static bool[,] GTFirstAxis(bool[,] a, double[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// A row-count mismatch is allowed only when the double vector has one element, which
			// then acts as a scalar.
			if (rows != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i]);
				}
			}
			return result;
		}

		private static bool[,] GTSecondAxis(bool[,] a, double[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// The column count of a must equal b.Length; for a 3x2 matrix, b needs two entries,
			// one per column.
			if (cols != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[j]);
				}
			}
			return result;
		}

		/// <summary>
		/// The boolean vector is the left operand; axis 1 matches it to the rows of b and axis 2 to
		/// its columns.
		/// </summary>
		public static bool[,] GT(bool[] a, double[,] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}

		public static bool[,] GTFirstAxis(bool[] a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			// A one-element boolean vector against a matrix with several rows falls back to the
			// scalar-matrix overload.
			if (rows != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i], b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GTSecondAxis(bool[] a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			// For a 2x4 b the vector needs four entries, and a[j] is used down column j.
			if (cols != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Scalar boolean against each double cell, converted once per comparison by the scalar
		/// overload.
		/// </summary>
		public static bool[,] GT(bool a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a, b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GT(bool[,] a, double b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b);
				}
			}
			return result;
		}

		/// <summary>
		/// A 1x1 boolean matrix against a larger double matrix is compared as its single value; a
		/// 1x1 double b against a larger a is extended the same way.
		/// </summary>
		public static bool[,] GT(bool[,] a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			int otherRows, otherCols;
			GetMatBounds(b, out otherRows, out otherCols);
			if (rows != otherRows || cols != otherCols)
			{
				if (rows == 1 && cols == 1)
				{
					return GT(a[0, 0], b);
				}
				if (otherRows == 1 && otherCols == 1)
				{
					return GT(a, b[0, 0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Plain integer comparison; this overload is the base case for all int-only shapes that
		/// follow.
		/// </summary>
		public static bool GT(int a, int b)
		{
			return a > b;
		}

		/// <summary>
		/// Each b[i] is compared with the same a, so the result has b's length.
		/// </summary>
		public static bool[] GT(int a, int[] b)
		{
			bool[] result = new bool[b.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a, b[i]);
			}
			return result;
		}

		public static bool[] GT(int[] a, int b)
		{
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b);
			}
			return result;
		}

		/// <summary>
		/// Example: {5, 1, 3} against {2} gives {true, false, true} through the b.Length == 1
		/// branch; {5, 1} against {1, 2, 3} throws.
		/// </summary>
		public static bool[] GT(int[] a, int[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b[i]);
			}
			return result;
		}

		/// <summary>
		/// Integer matrix with integer vector; the axis picks rows (1) or columns (2), and any
		/// other value throws.
		/// </summary>
		public static bool[,] GT(int[,] a, int[] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}

		private static bool[,] GTFirstAxis(int[,] a, int[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// A 3x2 a needs a three-element b for row matching, such as {0, 10, 20}; row 1 is then
			// tested against 10.
			if (rows != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i]);
				}
			}
			return result;
		}

		private static bool[,] GTSecondAxis(int[,] a, int[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// Column matching: a 3x2 a with b = {4, 7} compares column 0 with 4 and column 1 with
			// 7.
			if (cols != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Vector-left version of the integer axis dispatch.
		/// </summary>
		public static bool[,] GT(int[] a, int[,] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}

		public static bool[,] GTFirstAxis(int[] a, int[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			// a supplies one left value per row of b, or a single value for the whole matrix.
			if (rows != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i], b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GTSecondAxis(int[] a, int[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			// a supplies one left value per column of b, or a single value used everywhere.
			if (cols != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// An int scalar against each cell of an int matrix, with no shape check needed.
		/// </summary>
		public static bool[,] GT(int a, int[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a, b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GT(int[,] a, int b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Example: a = {{1, 2}} (1x2) and b = {{0, 5}} compare to {{true, false}}; a 1x1 a = {{3}}
		/// against that same b gives {{true, false}}.
		/// </summary>
		public static bool[,] GT(int[,] a, int[,] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			int otherRows, otherCols;
			GetMatBounds(b, out otherRows, out otherCols);
			if (rows != otherRows || cols != otherCols)
			{
				if (rows == 1 && cols == 1)
				{
					return GT(a[0, 0], b);
				}
				if (otherRows == 1 && otherCols == 1)
				{
					return GT(a, b[0, 0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// The int is converted to double before comparing, which is exact for every int value, so
		/// 3 &gt; 2.5 is true; a NaN b gives false.
		/// </summary>
		public static bool GT(int a, double b)
		{
			return a > b;
		}

		/// <summary>
		/// Extends the integer scalar across the double vector.
		/// </summary>
		public static bool[] GT(int a, double[] b)
		{
			bool[] result = new bool[b.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a, b[i]);
			}
			return result;
		}

		public static bool[] GT(int[] a, double b)
		{
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b);
			}
			return result;
		}

		/// <summary>
		/// Mixed int and double vectors follow the same length rules; a length-1 double b is
		/// compared with every integer in a.
		/// </summary>
		public static bool[] GT(int[] a, double[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b[i]);
			}
			return result;
		}

		/// <summary>
		/// Axis dispatch for an integer matrix against a double vector.
		/// </summary>
		public static bool[,] GT(int[,] a, double[] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}

		private static bool[,] GTFirstAxis(int[,] a, double[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// The double vector must cover every row of a, or hold one element that acts as a
			// scalar.
			if (rows != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i]);
				}
			}
			return result;
		}

		private static bool[,] GTSecondAxis(int[,] a, double[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// The double vector must cover every column of a, or hold one element that acts as a
			// scalar.
			if (cols != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Axis dispatch with the integer vector on the left and the double matrix on the right.
		/// </summary>
		public static bool[,] GT(int[] a, double[,] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}

		public static bool[,] GTFirstAxis(int[] a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			// Rows of b are matched to a[i]; a one-element a is compared with every cell.
			if (rows != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i], b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GTSecondAxis(int[] a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			// Columns of b are matched to a[j]; a one-element a is compared with every cell.
			if (cols != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Integer scalar against a double matrix, cell by cell.
		/// </summary>
		public static bool[,] GT(int a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a, b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GT(int[,] a, double b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Shape rules as above; each cell pair uses the int-double scalar overload.
		/// </summary>
		public static bool[,] GT(int[,] a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			int otherRows, otherCols;
			GetMatBounds(b, out otherRows, out otherCols);
			if (rows != otherRows || cols != otherCols)
			{
				if (rows == 1 && cols == 1)
				{
					return GT(a[0, 0], b);
				}
				if (otherRows == 1 && otherCols == 1)
				{
					return GT(a, b[0, 0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// The int side is converted to double, so 2.0 &gt; 2 is false and 2.5 &gt; 2 is true; a
		/// NaN a gives false.
		/// </summary>
		public static bool GT(double a, int b)
		{
			return a > b;
		}

		public static bool[] GT(double a, int[] b)
		{
			bool[] result = new bool[b.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a, b[i]);
			}
			return result;
		}

		public static bool[] GT(double[] a, int b)
		{
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b);
			}
			return result;
		}

		/// <summary>
		/// Double vector against integer vector; mismatched lengths work only when one side has
		/// exactly one element.
		/// </summary>
		public static bool[] GT(double[] a, int[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b[i]);
			}
			return result;
		}

		/// <summary>
		/// Axis dispatch for a double matrix against an integer vector.
		/// </summary>
		public static bool[,] GT(double[,] a, int[] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}

		private static bool[,] GTFirstAxis(double[,] a, int[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// Row matching: each b[i] is the right-hand value for row i.
			if (rows != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i]);
				}
			}
			return result;
		}

		private static bool[,] GTSecondAxis(double[,] a, int[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// Column matching: each b[j] is the right-hand value for column j.
			if (cols != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Axis dispatch with the double vector on the left and the integer matrix on the right.
		/// </summary>
		public static bool[,] GT(double[] a, int[,] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}

		public static bool[,] GTFirstAxis(double[] a, int[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			// A one-element a is extended over b instead of requiring one entry per row.
			if (rows != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i], b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GTSecondAxis(double[] a, int[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			// A one-element a is extended over b instead of requiring one entry per column.
			if (cols != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Double scalar against each integer cell.
		/// </summary>
		public static bool[,] GT(double a, int[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a, b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GT(double[,] a, int b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Same-shape or 1x1 scalar extension for a double matrix against an integer matrix.
		/// </summary>
		public static bool[,] GT(double[,] a, int[,] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			int otherRows, otherCols;
			GetMatBounds(b, out otherRows, out otherCols);
			if (rows != otherRows || cols != otherCols)
			{
				if (rows == 1 && cols == 1)
				{
					return GT(a[0, 0], b);
				}
				if (otherRows == 1 && otherCols == 1)
				{
					return GT(a, b[0, 0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// IEEE comparison: any NaN operand gives false, and 0.0 &gt; -0.0 is false because the two
		/// zeros compare equal.
		/// </summary>
		public static bool GT(double a, double b)
		{
			return a > b;
		}

		public static bool[] GT(double a, double[] b)
		{
			bool[] result = new bool[b.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a, b[i]);
			}
			return result;
		}

		public static bool[] GT(double[] a, double b)
		{
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b);
			}
			return result;
		}

		/// <summary>
		/// Example: {1.5, 2.5} against {2.0} gives {false, true}; lengths 2 and 3 throw.
		/// </summary>
		public static bool[] GT(double[] a, double[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GT(a[i], b[i]);
			}
			return result;
		}

		/// <summary>
		/// Axis dispatch for two double operands, with the matrix on the left.
		/// </summary>
		public static bool[,] GT(double[,] a, double[] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}

		private static bool[,] GTFirstAxis(double[,] a, double[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// For a 2x2 a, b of length 2 gives per-row thresholds, and b of length 1 gives a
			// single threshold for all cells.
			if (rows != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i]);
				}
			}
			return result;
		}

		private static bool[,] GTSecondAxis(double[,] a, double[] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			// For a 2x3 a, b must have three per-column thresholds unless it holds one value.
			if (cols != b.Length)
			{
				if (b.Length == 1)
				{
					return GT(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Axis dispatch for two double operands, with the vector on the left.
		/// </summary>
		public static bool[,] GT(double[] a, double[,] b, int axis)
		{
			switch (axis)
			{
				case 1: return GTFirstAxis(a, b);
				case 2: return GTSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}

		public static bool[,] GTFirstAxis(double[] a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			// a[i] is the left value for every cell in row i of b.
			if (rows != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i], b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GTSecondAxis(double[] a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			// a[j] is the left value for every cell in column j of b.
			if (cols != a.Length)
			{
				if (a.Length == 1)
				{
					return GT(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Double scalar against each cell of a double matrix.
		/// </summary>
		public static bool[,] GT(double a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a, b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GT(double[,] a, double b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b);
				}
			}
			return result;
		}

		/// <summary>
		/// Element-wise double matrices: for a 2x2 pair, result[i,j] is a[i,j] &gt; b[i,j], with a
		/// 1x1 side extended as a scalar.
		/// </summary>
		public static bool[,] GT(double[,] a, double[,] b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);
			int otherRows, otherCols;
			GetMatBounds(b, out otherRows, out otherCols);
			if (rows != otherRows || cols != otherCols)
			{
				if (rows == 1 && cols == 1)
				{
					return GT(a[0, 0], b);
				}
				if (otherRows == 1 && otherCols == 1)
				{
					return GT(a, b[0, 0]);
				}
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[rows, cols];
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result[i, j] = GT(a[i, j], b[i, j]);
				}
			}
			return result;
		}

		/// <summary>
		/// Greater-or-equal on two booleans; both sides go through ToAplBool, so the ordering is
		/// whatever that conversion gives.
		/// </summary>
		public static bool GE(bool a, bool b)
		{
			return ToAplBool(a) >= ToAplBool(b);
		}

		/// <summary>
		/// Extends the scalar boolean over b; an empty b gives an empty result.
		/// </summary>
		public static bool[] GE(bool a, bool[] b)
		{
			bool[] result = new bool[b.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GE(a, b[i]);
			}
			return result;
		}

		public static bool[] GE(bool[] a, bool b)
		{
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GE(a[i], b);
			}
			return result;
		}

		/// <summary>
		/// Same length rules as the GT vector pairs, with GE as the per-element test.
		/// </summary>
		public static bool[] GE(bool[] a, bool[] b)
		{
			if (a.Length != b.Length)
			{
				if (a.Length == 1)
				{
					return GE(a[0], b);
				}
				if (b.Length == 1)
				{
					return GE(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = GE(a[i], b[i]);
			}
			return result;
		}

		/// <summary>
		/// Axis 1 matches b to the rows of a and axis 2 to its columns; any other value throws
		/// before either helper runs.
		/// </summary>
		public static bool[,] GE(bool[,] a, bool[] b, int axis)
		{
			switch (axis)
			{
				case 1: return GEFirstAxis(a, b);
				case 2: return GESecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}
	}
}
