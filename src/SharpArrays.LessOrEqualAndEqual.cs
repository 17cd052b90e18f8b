/*
 * Element-wise less-or-equal (LE) and equality (EQ) tests on scalars, one-dimensional arrays and
 * two-dimensional arrays of int, double and bool, in matching or mixed combinations. Each array
 * result is a newly allocated bool array. Every array overload walks the result and calls or
 * repeats the scalar comparison for each element pair, so the scalar forms hold the actual rule.
 * Operands of unequal size are reconciled by broadcasting: a length-1 vector or 1x1 matrix is
 * unwrapped to its single element and passed to the scalar-versus-array overload, and any other
 * mismatch throws System.Exception. Vector-with-matrix calls take an axis of 1 or 2, which
 * dispatches to a FirstAxis or SecondAxis helper that checks the length and then walks the matrix.
 */
using System;

namespace Garvirel
{
	internal sealed partial class SharpArrays
	{
		/// <summary>
		/// Compares a[j] with every cell in column j of b, so a needs one entry per column. For a
		/// 2x3 b and a = [1, 5, 9], result[i,0] is 1 &lt;= b[i,0], result[i,1] is 5 &lt;= b[i,1]
		/// and result[i,2] is 9 &lt;= b[i,2], for each row i.
		/// </summary>
		public static bool[,] LESecondAxis(int[] a, int[,] b)
		{
			int bRows, bCols;
			// The loops use bRows as the bound of the first index and bCols as the bound of the
			// second, and the result is allocated with the same bounds, so it always has b's
			// shape.
			GetMatBounds(b, out bRows, out bCols);
			if (bCols != a.Length) {
				// A single-entry a is treated as a scalar and compared with every cell of b, even
				// though its length differs from the column count. Any other length cannot be
				// lined up and reaches the throw.
				if (a.Length==1) {
					return LE(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					// The vector index follows the column j, not the row i; that is the only
					// difference from the first-axis form.
					returnVar[i, j] = LE(a[j], b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Scalar-left matrix form reached by the broadcast fallbacks that unwrap a single int. A
		/// matrix with zero rows or zero columns yields an empty result without any comparison.
		/// </summary>
		public static bool[,] LE(int a, int[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = LE(a, b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Mirror of the previous method with the scalar on the right; each cell becomes a[i,j]
		/// &lt;= b.
		/// </summary>
		public static bool[,] LE(int[,] a, int b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Matrices of the same shape are compared cell by cell. When the shapes differ, the call
		/// only succeeds if one side is 1x1, and that lone cell is then broadcast over the other
		/// matrix.
		/// </summary>
		public static bool[,] LE(int[,] a, int[,] b)
		{
			int aRows, aCols, bRows, bCols;
			GetMatBounds(a, out aRows, out aCols);
			GetMatBounds(b, out bRows, out bCols);
			if (aRows != bRows || aCols != bCols) {
				// a is tested before b. Both branches cannot apply at once, because two 1x1
				// matrices have equal shapes and never enter this block.
				if (aRows==1 && aCols==1) {
					return LE(a[0, 0], b);
				} else if (bRows==1 && bCols==1) {
					return LE(a, b[0, 0]);
				} else {
					// Both bounds are checked, so a 2x3 against a 3x2 operand is rejected here
					// rather than being compared as a transpose.
					throw new Exception("a and b are not the same shape.");
				}
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// The int is widened to double before &lt;=. Every Int32 is exact in a double, so widening
		/// never changes the answer. If b is NaN the result is false, as every ordered comparison
		/// with NaN is false in C#.
		/// </summary>
		public static bool LE(Int32 a, double b)
		{
			return (a <= b);
		}

		/// <summary>
		/// The result length follows b, so an empty b gives an empty array.
		/// </summary>
		public static bool[] LE(Int32 a, double[] b)
		{
			bool[] returnVar = new bool[b.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = LE(a, b[i]);
			}
			return returnVar;
		}

		public static bool[] LE(Int32[] a, double b)
		{
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = LE(a[i], b);
			}
			return returnVar;
		}

		/// <summary>
		/// Equal lengths are compared position by position; with unequal lengths, a length-1 side
		/// is unwrapped into a scalar. For example, a = [3] and b = [1.5, 3.0, 4.2] have lengths 1
		/// and 3, so LE(3, b) runs and returns [false, true, true].
		/// </summary>
		public static bool[] LE(Int32[] a, double[] b)
		{
			// Edge case: with a of length 0 and b of length 1, the lengths differ, a is not length
			// 1 but b is, so the result is LE(a, b[0]), an empty array rather than an exception.
			if (a.Length!=b.Length) {
				if (a.Length==1) {
					return LE(a[0], b);
				} else if (b.Length==1) {
					return LE(a, b[0]);
				} else {
					throw new Exception("a.length != b.Length");
				}
			}
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = LE(a[i], b[i]);
			}
			return returnVar;
		}

		/// <summary>
		/// Axis 1 pairs b[i] with row i of a, and axis 2 pairs b[j] with column j. For a 2x3 a,
		/// axis 1 needs b of length 2 and axis 2 needs length 3. Any other axis value throws before
		/// either shape is examined.
		/// </summary>
		public static bool[,] LE(Int32[,] a, double[] b, int axis)
		{
			switch (axis) {
				case 1:
					return LEFirstAxis(a, b);
				case 2:
					return LESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// Needs one b entry per row of a; every cell a[i,j] in row i is tested against b[i].
		/// </summary>
		private static bool[,] LEFirstAxis(Int32[,] a, double[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aRows != b.Length) {
				// A length-1 b is applied to every cell whatever the row count, so b = [2.5] with
				// axis 1 on a 4x4 matrix behaves exactly like LE(a, 2.5).
				if (b.Length==1) {
					return LE(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b[i]);
				}
			}
			return returnVar;
		}
		/// <summary>
		/// Column-wise counterpart: b must have as many entries as a has columns, and cell a[i,j]
		/// is tested against b[j].
		/// </summary>
		private static bool[,] LESecondAxis(Int32[,] a, double[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aCols != b.Length) {
				if (b.Length==1) {
					return LE(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b[j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Vector-first axis dispatch. a supplies one value per row of b for axis 1 or one per
		/// column for axis 2, and the result takes b's shape.
		/// </summary>
		public static bool[,] LE(Int32[] a, double[,] b, int axis)
		{
			switch (axis) {
				case 1:
					return LEFirstAxis(a, b);
				case 2:
					return LESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] is the left operand for every cell in row i of b, so a 3x2 b needs an a of length
		/// 3.
		/// </summary>
		public static bool[,] LEFirstAxis(Int32[] a, double[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bRows != a.Length) {
				if (a.Length==1) {
					return LE(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = LE(a[i], b[i, j]);
				}
			}
			return returnVar;
		}
		/// <summary>
		/// a[j] is compared with each cell in column j of b, so a's length must equal the column
		/// count unless it is 1.
		/// </summary>
		public static bool[,] LESecondAxis(Int32[] a, double[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bCols != a.Length) {
				if (a.Length==1) {
					return LE(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = LE(a[j], b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// This is the overload reached when a length-1 int vector or a 1x1 int matrix is unwrapped
		/// against a double matrix.
		/// </summary>
		public static bool[,] LE(Int32 a, double[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = LE(a, b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Each int cell is widened and tested against the single double; the result keeps a's
		/// bounds.
		/// </summary>
		public static bool[,] LE(Int32[,] a, double b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Same shape rules as the int-only matrix form: an exact match, or one side 1x1, or an
		/// exception.
		/// </summary>
		public static bool[,] LE(Int32[,] a, double[,] b)
		{
			int aRows, aCols, bRows, bCols;
			GetMatBounds(a, out aRows, out aCols);
			GetMatBounds(b, out bRows, out bCols);
			if (aRows != bRows || aCols != bCols) {
				if (aRows==1 && aCols==1) {
					return LE(a[0, 0], b);
				} else if (bRows==1 && bCols==1) {
					return LE(a, b[0, 0]);
				} else {
					throw new Exception("a and b are not the same shape.");
				}
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Double on the left: a NaN in a also gives false, and the int on the right is widened
		/// exactly before the comparison.
		/// </summary>
		public static bool LE(double a, Int32 b)
		{
			return (a <= b);
		}

		/// <summary>
		/// Result length follows b; each entry is a &lt;= b[i].
		/// </summary>
		public static bool[] LE(double a, Int32[] b)
		{
			bool[] returnVar = new bool[b.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = LE(a, b[i]);
			}
			return returnVar;
		}

		/// <summary>
		/// Result length follows a; each entry is a[i] &lt;= b.
		/// </summary>
		public static bool[] LE(double[] a, Int32 b)
		{
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = LE(a[i], b);
			}
			return returnVar;
		}

		/// <summary>
		/// Broadcasting order matches the other vector pairs: a length-1 a is tried first, then a
		/// length-1 b, and otherwise lengths must be equal.
		/// </summary>
		public static bool[] LE(double[] a, Int32[] b)
		{
			if (a.Length != b.Length) {
				if (a.Length==1) {
					return LE(a[0], b);
				} else if (b.Length==1) {
					return LE(a, b[0]);
				} else {
					throw new Exception("a.length != b.Length");
				}
			}
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = LE(a[i], b[i]);
			}
			return returnVar;
		}

		/// <summary>
		/// Double matrix with int vector: axis has the same meaning as in the other matrix-first
		/// dispatchers, and the matrix fixes the shape of the result.
		/// </summary>
		public static bool[,] LE(double[,] a, Int32[] b, int axis)
		{
			switch (axis) {
				case 1:
					return LEFirstAxis(a, b);
				case 2:
					return LESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// Row i of a is tested against b[i], which is widened to double for each comparison.
		/// </summary>
		private static bool[,] LEFirstAxis(double[,] a, Int32[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aRows != b.Length) {
				if (b.Length==1) {
					return LE(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b[i]);
				}
			}
			return returnVar;
		}
		/// <summary>
		/// b[j] is applied down column j, so b's length must equal a's column count unless it is 1.
		/// </summary>
		private static bool[,] LESecondAxis(double[,] a, Int32[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aCols != b.Length) {
				if (b.Length==1) {
					return LE(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b[j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Vector-first dispatch for a double vector against an int matrix; the result has b's
		/// shape.
		/// </summary>
		public static bool[,] LE(double[] a, Int32[,] b, int axis)
		{
			switch (axis) {
				case 1:
					return LEFirstAxis(a, b);
				case 2:
					return LESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] is compared with every cell in row i of b; the row count must equal a's length
		/// unless a has one entry.
		/// </summary>
		public static bool[,] LEFirstAxis(double[] a, Int32[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bRows != a.Length) {
				if (a.Length==1) {
					return LE(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = LE(a[i], b[i, j]);
				}
			}
			return returnVar;
		}
		/// <summary>
		/// a[j] is compared down column j of b; the column count must equal a's length unless a has
		/// one entry.
		/// </summary>
		public static bool[,] LESecondAxis(double[] a, Int32[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bCols != a.Length) {
				if (a.Length==1) {
					return LE(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = LE(a[j], b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Target of the unwrap in the double-vector-versus-int-matrix paths when a has a single
		/// entry.
		/// </summary>
		public static bool[,] LE(double a, Int32[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = LE(a, b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Each double cell is compared with the single int, which is widened for the comparison.
		/// </summary>
		public static bool[,] LE(double[,] a, Int32 b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Only an exact shape match or a 1x1 operand on either side is accepted.
		/// </summary>
		public static bool[,] LE(double[,] a, Int32[,] b)
		{
			int aRows, aCols, bRows, bCols;
			GetMatBounds(a, out aRows, out aCols);
			GetMatBounds(b, out bRows, out bCols);
			if (aRows != bRows || aCols != bCols) {
				if (aRows==1 && aCols==1) {
					return LE(a[0, 0], b);
				} else if (bRows==1 && bCols==1) {
					return LE(a, b[0, 0]);
				} else {
					throw new Exception("a and b are not the same shape.");
				}
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Both sides are double. A NaN on either side makes the result false, so LE(x, NaN) and
		/// LE(NaN, x) are both false, and LE is not the negation of a greater-than test when NaN
		/// appears.
		/// </summary>
		public static bool LE(double a, double b)
		{
			return (a <= b);
		}

		/// <summary>
		/// One result entry per element of b; an empty b gives an empty result.
		/// </summary>
		public static bool[] LE(double a, double[] b)
		{
			bool[] returnVar = new bool[b.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = LE(a, b[i]);
			}
			return returnVar;
		}

		/// <summary>
		/// One result entry per element of a; an empty a gives an empty result.
		/// </summary>
		public static bool[] LE(double[] a, double b)
		{
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = LE(a[i], b);
			}
			return returnVar;
		}

		/// <summary>
		/// Same-length path example: a = [1.0, 2.0] and b = [2.0, 1.0] give [true, false].
		/// </summary>
		public static bool[] LE(double[] a, double[] b)
		{
			if (a.Length!=b.Length) {
				if (a.Length==1) {
					return LE(a[0], b);
				} else if (b.Length==1) {
					return LE(a, b[0]);
				} else {
					throw new Exception("a.length != b.Length");
				}
			}
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = LE(a[i], b[i]);
			}
			return returnVar;
		}

		/// <summary>
		/// Double matrix with double vector; axis 1 takes one b value per row of a, and axis 2
		/// takes one per column.
		/// </summary>
		public static bool[,] LE(double[,] a, double[] b, int axis)
		{
			switch (axis) {
				case 1:
					return LEFirstAxis(a, b);
				case 2:
					return LESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// Each cell a[i,j] is tested against b[i]; a single-entry b is broadcast to the whole
		/// matrix instead.
		/// </summary>
		private static bool[,] LEFirstAxis(double[,] a, double[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aRows != b.Length) {
				if (b.Length==1) {
					return LE(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b[i]);
				}
			}
			return returnVar;
		}
		/// <summary>
		/// Each cell a[i,j] is tested against b[j]; b's length must equal the column count unless
		/// it is 1.
		/// </summary>
		private static bool[,] LESecondAxis(double[,] a, double[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aCols != b.Length) {
				if (b.Length==1) {
					return LE(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b[j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Vector-first dispatch for double data; the result takes b's shape whichever axis is
		/// chosen.
		/// </summary>
		public static bool[,] LE(double[] a, double[,] b, int axis)
		{
			switch (axis) {
				case 1:
					return LEFirstAxis(a, b);
				case 2:
					return LESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// For a 2x4 b, a must have length 2, and a[0] is compared with the four cells of row 0.
		/// </summary>
		public static bool[,] LEFirstAxis(double[] a, double[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bRows != a.Length) {
				if (a.Length==1) {
					return LE(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = LE(a[i], b[i, j]);
				}
			}
			return returnVar;
		}
		/// <summary>
		/// For a 2x4 b, a must have length 4, and a[j] is compared with both cells of column j.
		/// </summary>
		public static bool[,] LESecondAxis(double[] a, double[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bCols != a.Length) {
				if (a.Length==1) {
					return LE(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = LE(a[j], b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Used whenever a single double is broadcast over a double matrix.
		/// </summary>
		public static bool[,] LE(double a, double[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = LE(a, b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Each cell is compared with the single double on the right.
		/// </summary>
		public static bool[,] LE(double[,] a, double b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Either an exact shape match, or a 1x1 side that is unwrapped and broadcast; every other
		/// pair of shapes throws.
		/// </summary>
		public static bool[,] LE(double[,] a, double[,] b)
		{
			int aRows, aCols, bRows, bCols;
			GetMatBounds(a, out aRows, out aCols);
			GetMatBounds(b, out bRows, out bCols);
			if (aRows != bRows || aCols != bCols) {
				if (aRows==1 && aCols==1) {
					return LE(a[0, 0], b);
				} else if (bRows==1 && bCols==1) {
					return LE(a, b[0, 0]);
				} else {
					throw new Exception("a and b are not the same shape.");
				}
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = LE(a[i, j], b[i, j]);
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Bool equality applies ToNum to both sides and compares the two results with ==, so the
		/// outcome depends on what ToNum returns. The array forms below repeat this comparison
		/// inline rather than calling this method.
		/// </summary>
		public static bool EQ(bool a, bool b)
		{
			return (ToNum(a) == ToNum(b));
		}

		/// <summary>
		/// Result length follows b; each entry compares ToNum(a) with ToNum(b[i]).
		/// </summary>
		public static bool[] EQ(bool a, bool[] b)
		{
			bool[] returnVar = new bool[b.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = (ToNum(a) == ToNum(b[i]));
			}
			return returnVar;
		}

		/// <summary>
		/// Result length follows a; each entry compares ToNum(a[i]) with ToNum(b).
		/// </summary>
		public static bool[] EQ(bool[] a, bool b)
		{
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = (ToNum(a[i]) == ToNum(b));
			}
			return returnVar;
		}

		/// <summary>
		/// Broadcasting matches the LE vector forms: equal lengths pair elements, a length-1 side
		/// becomes a scalar, and anything else throws.
		/// </summary>
		public static bool[] EQ(bool[] a, bool[] b)
		{
			if (a.Length != b.Length) {
				if (a.Length==1) {
					return EQ(a[0], b);
				} else if (b.Length==1) {
					return EQ(a, b[0]);
				} else {
					throw new Exception("a.length != b.Length");
				}
			}
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = (ToNum(a[i]) == ToNum(b[i]));
			}
			return returnVar;
		}

		/// <summary>
		/// Axis 1 matches b[i] against every cell in row i, and axis 2 matches b[j] against column
		/// j. Any other axis value throws.
		/// </summary>
		public static bool[,] EQ(bool[,] a, bool[] b, int axis)
		{
			switch (axis) {
				case 1:
					return EQFirstAxis(a, b);
				case 2:
					return EQSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// Requires one b entry per row of a, unless b has a single entry, which is then broadcast.
		/// </summary>
		private static bool[,] EQFirstAxis(bool[,] a, bool[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aRows != b.Length) {
				if (b.Length==1) {
					return EQ(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b[i]));
				}
			}
			return returnVar;
		}
		/// <summary>
		/// Requires one b entry per column of a, unless b has a single entry, which is then
		/// broadcast.
		/// </summary>
		private static bool[,] EQSecondAxis(bool[,] a, bool[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aCols != b.Length) {
				if (b.Length==1) {
					return EQ(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b[j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Vector-first dispatch for bool data; the result takes b's shape.
		/// </summary>
		public static bool[,] EQ(bool[] a, bool[,] b, int axis)
		{
			switch (axis) {
				case 1:
					return EQFirstAxis(a, b);
				case 2:
					return EQSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] is compared with each cell in row i of b.
		/// </summary>
		public static bool[,] EQFirstAxis(bool[] a, bool[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bRows != a.Length) {
				if (a.Length==1) {
					return EQ(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = (ToNum(a[i]) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}
		/// <summary>
		/// a[j] is compared with each cell in column j of b.
		/// </summary>
		public static bool[,] EQSecondAxis(bool[] a, bool[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bCols != a.Length) {
				if (a.Length==1) {
					return EQ(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = (ToNum(a[j]) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Target of the unwrap when a single-entry bool vector or a 1x1 bool matrix meets a larger
		/// bool matrix.
		/// </summary>
		public static bool[,] EQ(bool a, bool[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = (ToNum(a) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Each cell of a is compared with the single value b.
		/// </summary>
		public static bool[,] EQ(bool[,] a, bool b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Shape rules are the same as the LE matrix forms: an exact match or a 1x1 side, or else
		/// an exception.
		/// </summary>
		public static bool[,] EQ(bool[,] a, bool[,] b)
		{
			int aRows, aCols, bRows, bCols;
			GetMatBounds(a, out aRows, out aCols);
			GetMatBounds(b, out bRows, out bCols);
			if (aRows != bRows || aCols != bCols) {
				if (aRows==1 && aCols==1) {
					return EQ(a[0, 0], b);
				} else if (bRows==1 && bCols==1) {
					return EQ(a, b[0, 0]);
				} else {
					throw new Exception("a and b are not the same shape.");
				}
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Mixed int and bool equality: both values go through ToNum and the results are compared
		/// with ==, so whether an int counts as equal to a bool is decided by those ToNum results.
		/// </summary>
		public static bool EQ(int a, bool b)
		{
			return (ToNum(a) == ToNum(b));
		}

		/// <summary>
		/// One result per element of b, each compared through ToNum against the single int.
		/// </summary>
		public static bool[] EQ(int a, bool[] b)
		{
			bool[] returnVar = new bool[b.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = (ToNum(a) == ToNum(b[i]));
			}
			return returnVar;
		}

		/// <summary>
		/// One result per element of a, each compared through ToNum against the single bool.
		/// </summary>
		public static bool[] EQ(int[] a, bool b)
		{
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = (ToNum(a[i]) == ToNum(b));
			}
			return returnVar;
		}

		/// <summary>
		/// As in the other vector pairs, a length-1 a is unwrapped first, then a length-1 b; two
		/// unequal lengths that are both above 1 throw.
		/// </summary>
		public static bool[] EQ(int[] a, bool[] b)
		{
			if (a.Length != b.Length) {
				if (a.Length==1) {
					return EQ(a[0], b);
				} else if (b.Length==1) {
					return EQ(a, b[0]);
				} else {
					throw new Exception("a.length != b.Length");
				}
			}
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = (ToNum(a[i]) == ToNum(b[i]));
			}
			return returnVar;
		}

		/// <summary>
		/// Int matrix with bool vector; axis selects whether b runs along the rows (1) or the
		/// columns (2).
		/// </summary>
		public static bool[,] EQ(int[,] a, bool[] b, int axis)
		{
			switch (axis) {
				case 1:
					return EQFirstAxis(a, b);
				case 2:
					return EQSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// Cell a[i,j] is compared with b[i]; b's length must equal the row count unless it is 1.
		/// </summary>
		private static bool[,] EQFirstAxis(int[,] a, bool[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aRows != b.Length) {
				if (b.Length==1) {
					return EQ(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b[i]));
				}
			}
			return returnVar;
		}
		/// <summary>
		/// Cell a[i,j] is compared with b[j]; b's length must equal the column count unless it is
		/// 1.
		/// </summary>
		private static bool[,] EQSecondAxis(int[,] a, bool[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aCols != b.Length) {
				if (b.Length==1) {
					return EQ(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b[j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Vector-first dispatch for an int vector against a bool matrix; the result has b's shape.
		/// </summary>
		public static bool[,] EQ(int[] a, bool[,] b, int axis)
		{
			switch (axis) {
				case 1:
					return EQFirstAxis(a, b);
				case 2:
					return EQSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] is applied across row i of b; a must have one entry per row or exactly one entry.
		/// </summary>
		public static bool[,] EQFirstAxis(int[] a, bool[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bRows != a.Length) {
				if (a.Length==1) {
					return EQ(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = (ToNum(a[i]) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}
		/// <summary>
		/// a[j] is applied down column j of b; a must have one entry per column or exactly one
		/// entry.
		/// </summary>
		public static bool[,] EQSecondAxis(int[] a, bool[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bCols != a.Length) {
				if (a.Length==1) {
					return EQ(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = (ToNum(a[j]) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Reached when a lone int is broadcast over a bool matrix.
		/// </summary>
		public static bool[,] EQ(int a, bool[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = (ToNum(a) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Each int cell is compared with the single bool through ToNum.
		/// </summary>
		public static bool[,] EQ(int[,] a, bool b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Accepts an exact shape match or a 1x1 operand on either side; the 1x1 side is checked on
		/// a first.
		/// </summary>
		public static bool[,] EQ(int[,] a, bool[,] b)
		{
			int aRows, aCols, bRows, bCols;
			GetMatBounds(a, out aRows, out aCols);
			GetMatBounds(b, out bRows, out bCols);
			if (aRows != bRows || aCols != bCols) {
				if (aRows==1 && aCols==1) {
					return EQ(a[0, 0], b);
				} else if (bRows==1 && bCols==1) {
					return EQ(a, b[0, 0]);
				} else {
					throw new Exception("a and b are not the same shape.");
				}
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Bool-on-the-left counterpart of the int-versus-bool test, built the same way through
		/// ToNum.
		/// </summary>
		public static bool EQ(bool a, int b)
		{
			return (ToNum(a) == ToNum(b));
		}

		/// <summary>
		/// Result length follows b; each entry compares ToNum(a) with ToNum(b[i]).
		/// </summary>
		public static bool[] EQ(bool a, int[] b)
		{
			bool[] returnVar = new bool[b.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = (ToNum(a) == ToNum(b[i]));
			}
			return returnVar;
		}

		/// <summary>
		/// Result length follows a; each entry compares ToNum(a[i]) with ToNum(b).
		/// </summary>
		public static bool[] EQ(bool[] a, int b)
		{
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = (ToNum(a[i]) == ToNum(b));
			}
			return returnVar;
		}

		/// <summary>
		/// Example: with a = [true] and b = [0, 1, 2], the lengths 1 and 3 differ and a has a
		/// single entry, so EQ(a[0], b) produces the three results.
		/// </summary>
		public static bool[] EQ(bool[] a, int[] b)
		{
			if (a.Length != b.Length) {
				if (a.Length==1) {
					return EQ(a[0], b);
				} else if (b.Length==1) {
					return EQ(a, b[0]);
				} else {
					throw new Exception("a.length != b.Length");
				}
			}
			bool[] returnVar = new bool[a.Length];
			for (int i = 0; i < returnVar.Length; ++i) {
				returnVar[i] = (ToNum(a[i]) == ToNum(b[i]));
			}
			return returnVar;
		}

		/// <summary>
		/// Bool matrix with int vector; axis 1 uses one b value per row of a, and axis 2 uses one
		/// per column.
		/// </summary>
		public static bool[,] EQ(bool[,] a, int[] b, int axis)
		{
			switch (axis) {
				case 1:
					return EQFirstAxis(a, b);
				case 2:
					return EQSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// Row i of a is compared with b[i]; a single-entry b is broadcast instead.
		/// </summary>
		private static bool[,] EQFirstAxis(bool[,] a, int[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aRows != b.Length) {
				if (b.Length==1) {
					return EQ(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b[i]));
				}
			}
			return returnVar;
		}
		/// <summary>
		/// Column j of a is compared with b[j]; a single-entry b is broadcast instead.
		/// </summary>
		private static bool[,] EQSecondAxis(bool[,] a, int[] b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			if (aCols != b.Length) {
				if (b.Length==1) {
					return EQ(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b[j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Vector-first dispatch for a bool vector against an int matrix; the result has b's shape.
		/// </summary>
		public static bool[,] EQ(bool[] a, int[,] b, int axis)
		{
			switch (axis) {
				case 1:
					return EQFirstAxis(a, b);
				case 2:
					return EQSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] is compared with each cell in row i of b; the row count must match a's length
		/// unless a has one entry.
		/// </summary>
		public static bool[,] EQFirstAxis(bool[] a, int[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bRows != a.Length) {
				if (a.Length==1) {
					return EQ(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = (ToNum(a[i]) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}
		/// <summary>
		/// a[j] is compared with each cell in column j of b; the column count must match a's length
		/// unless a has one entry.
		/// </summary>
		public static bool[,] EQSecondAxis(bool[] a, int[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			if (bCols != a.Length) {
				if (a.Length==1) {
					return EQ(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = (ToNum(a[j]) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Reached when a single bool is unwrapped against an int matrix.
		/// </summary>
		public static bool[,] EQ(bool a, int[,] b)
		{
			int bRows, bCols;
			GetMatBounds(b, out bRows, out bCols);
			bool[,] returnVar = new bool[bRows, bCols];
			for (int i = 0; i < bRows; ++i) {
				for (int j = 0; j < bCols; ++j) {
					returnVar[i, j] = (ToNum(a) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Each bool cell is compared through ToNum with the single int.
		/// </summary>
		public static bool[,] EQ(bool[,] a, int b)
		{
			int aRows, aCols;
			GetMatBounds(a, out aRows, out aCols);
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Exact shape match, or a 1x1 side broadcast over the other, or an exception, as for every
		/// matrix pair here.
		/// </summary>
		public static bool[,] EQ(bool[,] a, int[,] b)
		{
			int aRows, aCols, bRows, bCols;
			GetMatBounds(a, out aRows, out aCols);
			GetMatBounds(b, out bRows, out bCols);
			if (aRows != bRows || aCols != bCols) {
				if (aRows==1 && aCols==1) {
					return EQ(a[0, 0], b);
				} else if (bRows==1 && bCols==1) {
					return EQ(a, b[0, 0]);
				} else {
					throw new Exception("a and b are not the same shape.");
				}
			}
			bool[,] returnVar = new bool[aRows, aCols];
			for (int i = 0; i < aRows; ++i) {
				for (int j = 0; j < aCols; ++j) {
					returnVar[i, j] = (ToNum(a[i, j]) == ToNum(b[i, j]));
				}
			}
			return returnVar;
		}

		/// <summary>
		/// Double against bool: ToNum of each side compared with ==, as in the other mixed-type EQ
		/// forms.
		/// </summary>
		public static bool EQ(double a, bool b)
		{
			return (ToNum(a) == ToNum(b));
		}
	}
}
