/*
 * Implements elementwise greater-than-or-equal for bool, int and double operands in scalar, vector
 * and matrix form. Each array overload builds a new bool array shaped like its array operand (the
 * matrix, when a vector meets a matrix) and fills it by calling a scalar GE overload cell by cell.
 * Bools are turned into numbers through ToAplBool before they are compared with ints or doubles.
 * Vector-vector and matrix-matrix pairs need equal shapes, except that a one-element vector or a
 * 1x1 matrix is handed on as a scalar. A matrix-vector pair goes through a dispatcher whose axis 1
 * gives one vector entry per row and axis 2 one per column, and shape or axis errors throw a plain
 * System.Exception.
 */
using System;

namespace Garvirel {
	
	internal sealed partial class SharpArrays {
		
		// ------------
		// Greater def
		// ------------
		
		// bool matrix is greater than or equal to:
		
		private static bool[,] GEFirstAxis(bool[,] a, bool[] b) {
			// Compares each cell of the matrix against the vector entry for its row, so b supplies
			// one value per row. Example: a is 2x3 and b has two entries; row 0 of the result
			// compares a[0,0..2] against b[0], and row 1 compares a[1,0..2] against b[1].
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			// The only mismatch accepted is a one-element b, which is treated as a scalar and
			// passed to the matrix-scalar overload. When a has exactly one row and b one entry,
			// the lengths already match and the loop below runs instead, with the same result.
			if (aRows != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			
			// The result always has a's shape; when a has zero rows or columns an empty matrix
			// comes back without any comparison being made.
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r]);
			}
			return ret;
		}
		/// <summary>
		/// Works like the first-axis version, but b supplies one value per column: every row of a
		/// is compared cell by cell against the whole of b, so a 3x4 a needs a four-entry or
		/// one-entry b.
		/// </summary>
		private static bool[,] GESecondAxis(bool[,] a, bool[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aCols != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[c]);
			}
			return ret;
		}
		/// <summary>
		/// Dispatches on axis: 1 pairs a[r] with row r of b, and 2 pairs a[c] with column c. Any
		/// other value, including 0, throws a plain Exception, so callers have to catch Exception
		/// rather than a specific argument exception type.
		/// </summary>
		public static bool[,] GE(bool[] a, bool[,] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		/// <summary>
		/// Counterpart of the first-axis comparison with the vector on the left: a[r] is tested
		/// against each cell of row r of b, so the result is a &gt;= b and not b &gt;= a. A
		/// one-element a is treated as a scalar and passed to GE(bool, bool[,]).
		/// </summary>
		public static bool[,] GEFirstAxis(bool[] a, bool[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bRows != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[r], b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// Pairs a[c] with column c of b for every row. a must have as many entries as b has
		/// columns, unless it has exactly one entry, in which case it acts as a scalar.
		/// </summary>
		public static bool[,] GESecondAxis(bool[] a, bool[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bCols != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[c], b[r,c]);
			}
			return ret;
		}
		
		/// <summary>
		/// With the scalar on the left, the result has b's shape and each cell holds a compared
		/// with the matching cell of b. The bool-vector and bool-matrix overloads above fall back
		/// to this one when their left operand has a single element.
		/// </summary>
		public static bool[,] GE(bool a, bool[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a, b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// Mirror of the scalar-left version: a keeps its shape and every cell is compared against
		/// the single right operand b. The bool overloads above use it when the right side has one
		/// element.
		/// </summary>
		public static bool[,] GE(bool[,] a, bool b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b);
			}
			return ret;
		}
		/// <summary>
		/// Elementwise comparison of two bool matrices. The shapes must be equal, except that
		/// either side may be 1x1 and then acts as a scalar. Example: a 1x1 a against a 2x2 b
		/// returns GE(a[0,0], b), a 2x2 matrix.
		/// </summary>
		public static bool[,] GE(bool[,] a, bool[,] b) {
			// Read out the dimensions.
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			// a is tested for 1x1 before b. If both are 1x1 the shapes already agree and this
			// block is skipped. A 2x3 against a 3x2 has neither side 1x1, so it throws.
			if (aRows != bRows || aCols != bCols) {
				if (aRows == 1 && aCols == 1)
					return SharpArrays.GE(a[0,0], b);
				if (bRows == 1 && bCols == 1)
					return SharpArrays.GE(a, b[0,0]);
				// else:
				throw new Exception("a and b are not the same shape.");
			}
			
			// The return value will be the same shape as both a and b.
			bool[,] ret = new bool[aRows, aCols];
			
			// Calculate the greater or each part of the arrays.
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r,c]);
			}
			
			return ret;
		}
		
		// int is greater than or equal to bool:
		
		public static bool GE(int a, bool b) {
			// The bool is mapped through ToAplBool and cast to int before the comparison, so the
			// test is a plain integer >= and the two values are never compared as bools.
			return a >= (int) SharpArrays.ToAplBool(b); // (Convert it to 1 or 0.)
		}
		/// <summary>
		/// Applies the scalar a to every element of b. The result has b's length, and an empty b
		/// gives an empty result without any comparison.
		/// </summary>
		public static bool[] GE(int a, bool[] b) {
			bool[] ret = new bool[b.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a, b[i]);
			return ret;
		}
		/// <summary>
		/// Applies the scalar b to every element of a; the result length follows a.
		/// </summary>
		public static bool[] GE(int[] a, bool b) {
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b);
			return ret;
		}
		/// <summary>
		/// The vectors must have equal length; otherwise a one-element side is treated as a scalar.
		/// Example: a = {3} with a b of length 4 returns GE(3, b), a four-element result. Because a
		/// is checked first, a one-element a against an empty b returns an empty array.
		/// </summary>
		public static bool[] GE(int[] a, bool[] b) {
			if (a.Length != b.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// Neither side has one element and the lengths differ, for example 2 and 3, so the
				// elements cannot be paired.
				throw new Exception("a.length != b.Length");
			}
			
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b[i]);
			return ret;
		}
		
		/// <summary>
		/// Axis 1 lets b supply one value per row of a, and axis 2 one value per column. The two
		/// helpers it dispatches to are private, so code outside the class reaches them through
		/// this overload.
		/// </summary>
		public static bool[,] GE(int[,] a, bool[] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		/// <summary>
		/// Compares by row: cell [r,c] compares a[r,c] against b[r]. Example: a is 2x3; a b of
		/// length 2 gives a 2x3 result, and a b of length 1 goes through GE(a, b[0]). A b of length
		/// 3 throws even though it matches the column count, because axis 1 checks only rows.
		/// </summary>
		private static bool[,] GEFirstAxis(int[,] a, bool[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aRows != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r]);
			}
			return ret;
		}
		/// <summary>
		/// Compares by column: cell [r,c] compares a[r,c] against b[c], so b's length must equal
		/// a's column count or be one.
		/// </summary>
		private static bool[,] GESecondAxis(int[,] a, bool[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aCols != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[c]);
			}
			return ret;
		}
		/// <summary>
		/// Uses the same axis numbering as the other dispatchers, with the int vector as the left
		/// operand. An axis outside 1 and 2 throws before either array is read.
		/// </summary>
		public static bool[,] GE(int[] a, bool[,] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		/// <summary>
		/// a[r] is compared with every cell of row r of b. A one-element a is passed to GE(int,
		/// bool[,]) as a scalar, whatever b's row count is.
		/// </summary>
		public static bool[,] GEFirstAxis(int[] a, bool[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bRows != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[r], b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// a[c] is compared with every cell of column c of b, so a must match b's column count or
		/// have one entry.
		/// </summary>
		public static bool[,] GESecondAxis(int[] a, bool[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bCols != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[c], b[r,c]);
			}
			return ret;
		}
		
		/// <summary>
		/// The result has b's shape. Each cell compares a with the number that ToAplBool gives for
		/// b[r,c], through GE(int, bool).
		/// </summary>
		public static bool[,] GE(int a, bool[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a, b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// Each int cell of a is compared with the converted b, and the shape of a is kept.
		/// </summary>
		public static bool[,] GE(int[,] a, bool b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b);
			}
			return ret;
		}
		/// <summary>
		/// Uses the same shape rules as the bool matrix pair: equal shapes are paired cell by cell,
		/// a 1x1 side acts as a scalar, and anything else throws. Example: a 1x1 a holding 2
		/// against a 2x2 bool b returns GE(2, b), a 2x2 result.
		/// </summary>
		public static bool[,] GE(int[,] a, bool[,] b) {
			// Read out the dimensions.
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (aRows != bRows || aCols != bCols) {
				if (aRows == 1 && aCols == 1)
					return SharpArrays.GE(a[0,0], b);
				if (bRows == 1 && bCols == 1)
					return SharpArrays.GE(a, b[0,0]);
				// else:
				throw new Exception("a and b are not the same shape.");
			}
			
			// The return value will be the same shape as both a and b.
			bool[,] ret = new bool[aRows, aCols];
			
			// Calculate the greater or each part of the arrays.
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r,c]);
			}
			
			return ret;
		}
		
		// bool is greater than or equal to int:
		
		public static bool GE(bool a, int b) {
			// Reverse of GE(int, bool): the bool a is converted through ToAplBool and cast to int,
			// then compared with b as integers. When the two values are equal, both this and GE(b,
			// a) return true, so one is not the negation of the other.
			return (int) SharpArrays.ToAplBool(a) >= b; // (Convert it to 1 or 0.)
		}
		/// <summary>
		/// Result has b's length, one comparison per element of b.
		/// </summary>
		public static bool[] GE(bool a, int[] b) {
			bool[] ret = new bool[b.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a, b[i]);
			return ret;
		}
		/// <summary>
		/// Result has a's length, each bool of a compared with the same int b.
		/// </summary>
		public static bool[] GE(bool[] a, int b) {
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b);
			return ret;
		}
		/// <summary>
		/// The length rules match GE(int[], bool[]): a one-element side acts as a scalar, a is
		/// checked before b, and any other mismatch throws.
		/// </summary>
		public static bool[] GE(bool[] a, int[] b) {
			if (a.Length != b.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				throw new Exception("a.length != b.Length");
			}
			
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b[i]);
			return ret;
		}
		
		/// <summary>
		/// Dispatcher for a bool matrix with an int vector on the right; the two helpers it calls
		/// are private.
		/// </summary>
		public static bool[,] GE(bool[,] a, int[] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		/// <summary>
		/// Compares bool cells with the int b[r] for their row, so a 3-row a needs a b of length 3
		/// or 1.
		/// </summary>
		private static bool[,] GEFirstAxis(bool[,] a, int[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aRows != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r]);
			}
			return ret;
		}
		/// <summary>
		/// Compares by column: b[c] applies down the whole of column c, so b's length follows a's
		/// column count.
		/// </summary>
		private static bool[,] GESecondAxis(bool[,] a, int[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aCols != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[c]);
			}
			return ret;
		}
		/// <summary>
		/// Dispatcher for a bool vector on the left of an int matrix; axis 1 matches rows and axis
		/// 2 matches columns.
		/// </summary>
		public static bool[,] GE(bool[] a, int[,] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		/// <summary>
		/// a[r] is converted and compared against each int in row r of b; a one-element a goes
		/// through GE(bool, int[,]).
		/// </summary>
		public static bool[,] GEFirstAxis(bool[] a, int[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bRows != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[r], b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// a[c] is compared with each int in column c of b, for every row.
		/// </summary>
		public static bool[,] GESecondAxis(bool[] a, int[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bCols != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[c], b[r,c]);
			}
			return ret;
		}
		
		/// <summary>
		/// Result has b's shape, with each int cell compared against the converted a.
		/// </summary>
		public static bool[,] GE(bool a, int[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a, b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// Result has a's shape, with each converted bool cell compared against the int b.
		/// </summary>
		public static bool[,] GE(bool[,] a, int b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b);
			}
			return ret;
		}
		/// <summary>
		/// The shape checks follow the other matrix pairs. Example: a 2x2 bool a against a 1x1 int
		/// b returns GE(a, b[0,0]), while a 2x2 against a 2x3 throws.
		/// </summary>
		public static bool[,] GE(bool[,] a, int[,] b) {
			// Read out the dimensions.
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (aRows != bRows || aCols != bCols) {
				if (aRows == 1 && aCols == 1)
					return SharpArrays.GE(a[0,0], b);
				if (bRows == 1 && bCols == 1)
					return SharpArrays.GE(a, b[0,0]);
				// else:
				throw new Exception("a and b are not the same shape.");
			}
			
			// The return value will be the same shape as both a and b.
			bool[,] ret = new bool[aRows, aCols];
			
			// Calculate the greater or each part of the arrays.
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r,c]);
			}
			
			return ret;
		}
		
		// double is greater than or equal to bool:
		
		public static bool GE(double a, bool b) {
			// The bool is turned into a double through ToAplBool before the comparison. If a is
			// NaN the result is false for either bool, because every ordered comparison involving
			// NaN is false in C#.
			return a >= (double) SharpArrays.ToAplBool(b); // (Convert it to 1 or 0.)
		}
		/// <summary>
		/// Result has b's length, one comparison per bool element.
		/// </summary>
		public static bool[] GE(double a, bool[] b) {
			bool[] ret = new bool[b.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a, b[i]);
			return ret;
		}
		/// <summary>
		/// Result has a's length; any NaN element of a yields false.
		/// </summary>
		public static bool[] GE(double[] a, bool b) {
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b);
			return ret;
		}
		/// <summary>
		/// Equal lengths are paired element by element, and a length-1 side acts as a scalar.
		/// Example: a of length 2 against b of length 5 throws.
		/// </summary>
		public static bool[] GE(double[] a, bool[] b) {
			if (a.Length != b.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				throw new Exception("a.length != b.Length");
			}
			
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b[i]);
			return ret;
		}
		
		/// <summary>
		/// Dispatcher for a double matrix with a bool vector on the right; it calls private
		/// helpers.
		/// </summary>
		public static bool[,] GE(double[,] a, bool[] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		/// <summary>
		/// Compares by row, so b[r] is compared with every double in row r of a. A one-entry b acts
		/// as a scalar whatever a's row count is.
		/// </summary>
		private static bool[,] GEFirstAxis(double[,] a, bool[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aRows != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r]);
			}
			return ret;
		}
		/// <summary>
		/// Compares by column, so b[c] is compared with every double in column c of a.
		/// </summary>
		private static bool[,] GESecondAxis(double[,] a, bool[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aCols != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[c]);
			}
			return ret;
		}
		/// <summary>
		/// Dispatcher with the double vector on the left; axis 1 pairs entries with rows of b and
		/// axis 2 with columns.
		/// </summary>
		public static bool[,] GE(double[] a, bool[,] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		/// <summary>
		/// a[r] is compared with every cell of row r of b; a one-element a goes through GE(double,
		/// bool[,]).
		/// </summary>
		public static bool[,] GEFirstAxis(double[] a, bool[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bRows != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[r], b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// a[c] is compared with every cell of column c of b, for every row.
		/// </summary>
		public static bool[,] GESecondAxis(double[] a, bool[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bCols != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[c], b[r,c]);
			}
			return ret;
		}
		
		/// <summary>
		/// The result has b's shape, and a NaN a makes every cell false.
		/// </summary>
		public static bool[,] GE(double a, bool[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a, b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// The result has a's shape; each NaN cell of a gives false.
		/// </summary>
		public static bool[,] GE(double[,] a, bool b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b);
			}
			return ret;
		}
		/// <summary>
		/// The shape rules are the same as for the other matrix pairs: equal shapes, or one side
		/// 1x1 acting as a scalar, or a thrown Exception.
		/// </summary>
		public static bool[,] GE(double[,] a, bool[,] b) {
			// Read out the dimensions.
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (aRows != bRows || aCols != bCols) {
				if (aRows == 1 && aCols == 1)
					return SharpArrays.GE(a[0,0], b);
				if (bRows == 1 && bCols == 1)
					return SharpArrays.GE(a, b[0,0]);
				// else:
				throw new Exception("a and b are not the same shape.");
			}
			
			// The return value will be the same shape as both a and b.
			bool[,] ret = new bool[aRows, aCols];
			
			// Calculate the greater or each part of the arrays.
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r,c]);
			}
			
			return ret;
		}
		
		// bool is greater than or equal to double:
		
		public static bool GE(bool a, double b) {
			// The bool a is converted to a double through ToAplBool first. A NaN b makes this
			// false for both values of a.
			return (double) SharpArrays.ToAplBool(a) >= b; // (Convert it to 1 or 0.)
		}
		/// <summary>
		/// Result has b's length; NaN elements of b give false.
		/// </summary>
		public static bool[] GE(bool a, double[] b) {
			bool[] ret = new bool[b.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a, b[i]);
			return ret;
		}
		/// <summary>
		/// Result has a's length, each bool compared against the same double b.
		/// </summary>
		public static bool[] GE(bool[] a, double b) {
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b);
			return ret;
		}
		/// <summary>
		/// Follows the same length rules as the other vector pairs; with lengths 1 and 1 the loop
		/// runs once and the scalar branches are not used.
		/// </summary>
		public static bool[] GE(bool[] a, double[] b) {
			if (a.Length != b.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				throw new Exception("a.length != b.Length");
			}
			
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b[i]);
			return ret;
		}
		
		/// <summary>
		/// Dispatcher for a bool matrix with a double vector on the right; it calls private
		/// helpers.
		/// </summary>
		public static bool[,] GE(bool[,] a, double[] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		/// <summary>
		/// Compares by row: b[r] is the right operand for every cell in row r of a.
		/// </summary>
		private static bool[,] GEFirstAxis(bool[,] a, double[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aRows != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r]);
			}
			return ret;
		}
		/// <summary>
		/// Compares by column: b[c] is the right operand for every cell in column c of a.
		/// </summary>
		private static bool[,] GESecondAxis(bool[,] a, double[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aCols != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[c]);
			}
			return ret;
		}
		/// <summary>
		/// Dispatcher with a bool vector on the left of a double matrix.
		/// </summary>
		public static bool[,] GE(bool[] a, double[,] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		/// <summary>
		/// a[r] is compared against each double in row r of b; a one-element a acts as a scalar.
		/// </summary>
		public static bool[,] GEFirstAxis(bool[] a, double[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bRows != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[r], b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// a[c] is compared against each double in column c of b.
		/// </summary>
		public static bool[,] GESecondAxis(bool[] a, double[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bCols != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[c], b[r,c]);
			}
			return ret;
		}
		
		/// <summary>
		/// Result has b's shape, with the converted a compared against each double cell.
		/// </summary>
		public static bool[,] GE(bool a, double[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a, b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// Result has a's shape, with each converted bool cell compared against b.
		/// </summary>
		public static bool[,] GE(bool[,] a, double b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b);
			}
			return ret;
		}
		/// <summary>
		/// Example: a 3x1 bool a against a 1x3 double b has neither side 1x1 and throws; there is
		/// no row-against-column expansion.
		/// </summary>
		public static bool[,] GE(bool[,] a, double[,] b) {
			// Read out the dimensions.
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (aRows != bRows || aCols != bCols) {
				if (aRows == 1 && aCols == 1)
					return SharpArrays.GE(a[0,0], b);
				if (bRows == 1 && bCols == 1)
					return SharpArrays.GE(a, b[0,0]);
				// else:
				throw new Exception("a and b are not the same shape.");
			}
			
			// The return value will be the same shape as both a and b.
			bool[,] ret = new bool[aRows, aCols];
			
			// Calculate the greater or each part of the arrays.
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r,c]);
			}
			
			return ret;
		}
		
		// int is greater than or equal to int:
		
		public static bool GE(int a, int b) {
			// Plain integer comparison; the int-int array overloads below reduce to it cell by
			// cell.
			return a >= b;
		}
		/// <summary>
		/// Result has b's length. Example: a = 3, b = {1, 3, 5} gives {true, true, false}.
		/// </summary>
		public static bool[] GE(int a, int[] b) {
			bool[] ret = new bool[b.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a, b[i]);
			return ret;
		}
		/// <summary>
		/// Result has a's length. Example: a = {1, 3, 5}, b = 3 gives {false, true, true}.
		/// </summary>
		public static bool[] GE(int[] a, int b) {
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b);
			return ret;
		}
		/// <summary>
		/// Example: a = {3} against b = {1, 3, 5} goes through GE(3, b) and gives {true, true,
		/// false}; lengths 2 and 3 throw.
		/// </summary>
		public static bool[] GE(int[] a, int[] b) {
			if (a.Length != b.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				throw new Exception("a.length != b.Length");
			}
			
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b[i]);
			return ret;
		}
		
		/// <summary>
		/// Dispatcher for an int matrix with an int vector on the right; axis 1 pairs entries with
		/// rows and axis 2 with columns.
		/// </summary>
		public static bool[,] GE(int[,] a, int[] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		/// <summary>
		/// Example: a = {{1,2,3},{4,5,6}} and b = {2,5} give {{false,true,true},{false,true,true}},
		/// since row 0 is tested against 2 and row 1 against 5.
		/// </summary>
		private static bool[,] GEFirstAxis(int[,] a, int[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aRows != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r]);
			}
			return ret;
		}
		/// <summary>
		/// With a = {{1,2,3},{4,5,6}} and b = {2,2,6}, column c is tested against b[c], giving
		/// {{false,true,false},{true,true,true}}.
		/// </summary>
		private static bool[,] GESecondAxis(int[,] a, int[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aCols != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[c]);
			}
			return ret;
		}
		/// <summary>
		/// Dispatcher with the int vector on the left; an axis outside 1 and 2 throws.
		/// </summary>
		public static bool[,] GE(int[] a, int[,] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		/// <summary>
		/// a[r] is the left operand for every cell of row r of b; a one-element a goes through
		/// GE(int, int[,]).
		/// </summary>
		public static bool[,] GEFirstAxis(int[] a, int[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bRows != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[r], b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// a[c] is the left operand for every cell of column c of b.
		/// </summary>
		public static bool[,] GESecondAxis(int[] a, int[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bCols != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[c], b[r,c]);
			}
			return ret;
		}
		
		/// <summary>
		/// Result has b's shape; each cell is a &gt;= b[r,c].
		/// </summary>
		public static bool[,] GE(int a, int[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a, b[r,c]);
			}
			return ret;
		}
		/// <summary>
		/// Result has a's shape; each cell is a[r,c] &gt;= b.
		/// </summary>
		public static bool[,] GE(int[,] a, int b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b);
			}
			return ret;
		}
		/// <summary>
		/// Example: two 2x2 matrices are compared cell by cell, while a 2x2 against a 1x1 holding 4
		/// goes through GE(a, 4).
		/// </summary>
		public static bool[,] GE(int[,] a, int[,] b) {
			// Read out the dimensions.
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (aRows != bRows || aCols != bCols) {
				if (aRows == 1 && aCols == 1)
					return SharpArrays.GE(a[0,0], b);
				if (bRows == 1 && bCols == 1)
					return SharpArrays.GE(a, b[0,0]);
				// else:
				throw new Exception("a and b are not the same shape.");
			}
			
			// The return value will be the same shape as both a and b.
			bool[,] ret = new bool[aRows, aCols];
			
			// Calculate the greater or each part of the arrays.
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r,c]);
			}
			
			return ret;
		}
		
		// int is greater than or equal to double:
		
		public static bool GE(int a, double b) {
			// a is widened to double before the comparison. Every int value fits exactly in a
			// double, so no precision is lost, and a NaN b gives false.
			return a >= b;
		}
		/// <summary>
		/// Result has b's length; each NaN element of b gives false.
		/// </summary>
		public static bool[] GE(int a, double[] b) {
			bool[] ret = new bool[b.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a, b[i]);
			return ret;
		}
		/// <summary>
		/// Result has a's length, each int compared against the same double b.
		/// </summary>
		public static bool[] GE(int[] a, double b) {
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b);
			return ret;
		}
		/// <summary>
		/// The usual vector length rules apply: equal lengths are paired, a length-1 side acts as a
		/// scalar, and other mismatches throw.
		/// </summary>
		public static bool[] GE(int[] a, double[] b) {
			if (a.Length != b.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				throw new Exception("a.length != b.Length");
			}
			
			bool[] ret = new bool[a.Length];
			for (int i = 0; i < ret.Length; ++i)
				ret[i] = SharpArrays.GE(a[i], b[i]);
			return ret;
		}
		
		/// <summary>
		/// Dispatcher for an int matrix with a double vector on the right; it calls private
		/// helpers.
		/// </summary>
		public static bool[,] GE(int[,] a, double[] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		/// <summary>
		/// Compares by row: every int in row r of a is tested against b[r]; a one-entry b acts as a
		/// scalar.
		/// </summary>
		private static bool[,] GEFirstAxis(int[,] a, double[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aRows != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[r]);
			}
			return ret;
		}
		/// <summary>
		/// Compares by column: every int in column c of a is tested against b[c].
		/// </summary>
		private static bool[,] GESecondAxis(int[,] a, double[] b) {
			int aRows, aCols;
			SharpArrays.GetMatBounds(a, out aRows, out aCols);
			
			if (aCols != b.Length) {
				if (b.Length == 1)
					return SharpArrays.GE(a, b[0]);
				// else:
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			
			bool[,] ret = new bool[aRows, aCols];
			for (int r = 0; r < aRows; r++) {
				for (int c = 0; c < aCols; c++)
					ret[r,c] = SharpArrays.GE(a[r,c], b[c]);
			}
			return ret;
		}
		/// <summary>
		/// Dispatcher with the int vector on the left of a double matrix; axis 1 pairs entries with
		/// rows and axis 2 with columns.
		/// </summary>
		public static bool[,] GE(int[] a, double[,] b, int axis) {
			switch (axis) {
				case 1:
					return SharpArrays.GEFirstAxis(a, b);
				case 2:
					return SharpArrays.GESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		/// <summary>
		/// a[r] is compared against each double in row r of b; a one-element a goes through GE(int,
		/// double[,]).
		/// </summary>
		public static bool[,] GEFirstAxis(int[] a, double[,] b) {
			int bRows, bCols;
			SharpArrays.GetMatBounds(b, out bRows, out bCols);
			
			if (bRows != a.Length) {
				if (a.Length == 1)
					return SharpArrays.GE(a[0], b);
				// else:
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			
			bool[,] ret = new bool[bRows, bCols];
			for (int r = 0; r < bRows; r++) {
				for (int c = 0; c < bCols; c++)
					ret[r,c] = SharpArrays.GE(a[r], b[r,c]);
			}
			return ret;
		}
	}
}
