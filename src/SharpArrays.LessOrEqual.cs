/*
 * Elementwise APL-style less-than and less-or-equal comparisons that return Boolean arrays, over
 * scalars, vectors and matrices of Bool, Int32 and Double. Each array overload either loops and
 * calls the matching scalar overload for every element pair, or re-dispatches to another overload.
 * Each produces a newly allocated result with the shape of its array operand, or of the larger
 * one. Shapes must match, except that a one-item vector or a 1x1 matrix is unwrapped and spread
 * over the other operand. Vector-with-matrix overloads take a 1-based axis: 1 pairs vector item y
 * with row y, 2 pairs vector item x with column x. The #undef removes the TRACE symbol in this
 * file, so calls here to methods marked Conditional("TRACE") are not compiled.
 */
#undef TRACE
using System;
using Bool = System.Boolean;
using Float = System.Double;

namespace Garvirel {
	/// <summary>
	/// Provides the APL array operations 
	/// </summary>
	internal sealed partial class SharpArrays {
		#region public methods
		#region LT
		/// <summary>
		/// Matrix-against-vector dispatcher. The axis is 1-based, so 0 is rejected just like 3 or
		/// any other value.
		/// </summary>
		public static Bool[,] LT(Float[,] a, Float[] b, int axis) {
			switch (axis) {
				case 1:
					return LTFirstAxis(a, b);
				case 2:
					return LTSecondAxis(a, b);
				default:
					// A plain System.Exception is thrown, so callers can only catch the general
					// type to tell a bad axis apart.
					throw new Exception("axis must be 1 or 2");
			}
		}

		/// <summary>
		/// Row-wise comparison: vector item y is tested against every element of row y of a. For a
		/// 2x3 a and b = {5, 7}, row 0 is compared with 5 and row 1 with 7, giving a 2x3 result.
		/// </summary>
		private static Bool[,] LTFirstAxis(Float[,] a, Float[] b) {
			int height, width;
			// GetMatBounds fills the two extents used below: height bounds the first index and
			// width the second, and together they size the result.
			GetMatBounds(a, out height, out width);
			if(height != b.Length) {
				// A one-item vector is treated as a scalar and handed to the matrix-with-scalar
				// overload, so b = {5} compares all of a with 5 whatever a's height. When a has
				// exactly one row, lengths already match and the main loop gives the same answer.
				if(b.Length == 1)
					return LT(a, b[0]);
				else
					throw new Exception("b.Length does not equal the number of rows in a.");
			}
			// The result has exactly a's shape. With zero rows or columns the loops do not run and
			// an empty matrix is returned.
			Bool[,] cs = new Bool[height, width];
			// Each pair is passed to the scalar LT overload with the matrix element on the left,
			// so the result reads a[y, x] < b[y].
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LT(a[y, x], b[y]);
			return cs;
		}
		/// <summary>
		/// Column-wise counterpart: vector item x is tested against every element of column x, so b
		/// needs one item per column. For a 2x3 a, b must hold three items, and cs[1, 2] comes from
		/// a[1, 2] against b[2].
		/// </summary>
		private static Bool[,] LTSecondAxis(Float[,] a, Float[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			// Only the column count is checked here; a may have any number of rows, each compared
			// with the whole of b.
			if(width != b.Length) {
				if(b.Length == 1)
					return LT(a, b[0]);
				else
					throw new Exception("b.Length does not match the number of columns in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LT(a[y, x], b[x]);
			return cs;
		}
		/// <summary>
		/// Vector-first dispatcher. The vector stays the left operand in every element comparison,
		/// so the result means a &lt; b, not b &lt; a.
		/// </summary>
		public static Bool[,] LT(Float[] a, Float[,] b, int axis) {
			switch (axis) {
				case 1:
					return LTFirstAxis(a, b);
				case 2:
					return LTSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}

		/// <summary>
		/// Pairs a[y] with each element of row y of b. The matrix b fixes the result's shape, and
		/// a's length must equal b's row count.
		/// </summary>
		public static Bool[,] LTFirstAxis(Float[] a, Float[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			if(height != a.Length) {
				// A single-item a is unwrapped and spread over all of b through the
				// scalar-with-matrix overload.
				if(a.Length == 1)
					return LT(a[0], b);
				else
					throw new Exception("a.Length does not match the number of rows in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LT(a[y], b[y, x]);
			return cs;
		}
		/// <summary>
		/// Pairs a[x] with each element of column x of b. For a 3x2 b, a needs two items, and cs[2,
		/// 1] is a[1] &lt; b[2, 1].
		/// </summary>
		public static Bool[,] LTSecondAxis(Float[] a, Float[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			if(width != a.Length) {
				if(a.Length == 1)
					return LT(a[0], b);
				else
					throw new Exception("a.Length does not match the number of columns in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LT(a[x], b[y, x]);
			return cs;
		}
		/// <summary>
		/// Scalar-on-the-left case. It needs no shape check and is the target that the one-item
		/// fallbacks above re-dispatch to.
		/// </summary>
		public static Bool[,] LT(Float a, Float[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LT(a, b[y, x]);
			return cs;
		}
		/// <summary>
		/// Scalar-on-the-right case, used when a one-item vector or 1x1 matrix appears as the right
		/// operand.
		/// </summary>
		public static Bool[,] LT(Float[,] a, Float b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LT(a[y, x], b);
			return cs;
		}
		/// <summary>
		/// Elementwise comparison of two matrices of the same shape. For a 1x1 a and a 2x2 b, a[0,
		/// 0] is compared with all four elements of b. A 2x3 against a 3x2 throws.
		/// </summary>
		public static Bool[,] LT(Float[,] a, Float[,] b) {
			int heightA, widthA;
			GetMatBounds(a, out heightA, out widthA);
			int heightB, widthB;
			GetMatBounds(b, out heightB, out widthB);
			// Height and width are compared separately. Matrices with equal element counts but
			// different shapes, such as 2x3 and 3x2, are still a mismatch.
			if(heightA != heightB || widthA != widthB) {
				// a is checked for 1x1 before b. This order only matters for which branch runs,
				// because two 1x1 matrices never reach this block.
				if(heightA == 1 && widthA == 1)
					return LT(a[0, 0], b);
				else if(heightB == 1 && widthB == 1)
					return LT(a, b[0, 0]);
				else
					throw new Exception("a and b are not the same shape.");
			}
			Bool[,] cs = new Bool[heightA, widthA];
			for(int y = 0; y < heightA; y++)
				for(int x = 0; x < widthA; x++)
					cs[y, x] = LT(a[y, x], b[y, x]);
			return cs;
		}
		#endregion LT

		#region LE
		#region Bool
		#region single value
		/// <summary>
		/// C# defines no ordering operators on bool, so both sides pass through ToAplBool before
		/// &lt;= is applied. The Bool-with-Bool array overloads below end up here once per element.
		/// </summary>
		public static Bool LE(Bool a, Bool b) {
			return ToAplBool(a) <= ToAplBool(b);
		}
		#endregion
		#region one is a single value
		/// <summary>
		/// Scalar against vector: the result has b's length and item xx is LE(a, b[xx]). An empty b
		/// gives an empty result.
		/// </summary>
		public static Bool[] LE(Bool a, Bool[] b) {
			Bool[] cs = new Bool[b.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a, b[xx]);
			return cs;
		}

		/// <summary>
		/// Vector against scalar. It mirrors the overload above with the scalar on the right, and
		/// is the fallback when b is a one-item vector.
		/// </summary>
		public static Bool[] LE(Bool[] a, Bool b) {
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b);
			return cs;
		}
		#endregion
		#region both are 1d arrays
		/// <summary>
		/// Vectors must be the same length unless one holds exactly one item, which is then spread
		/// as a scalar. For a = {true} and a four-item b, four results come back; lengths 2 and 3
		/// throw.
		/// </summary>
		public static Bool[] LE(Bool[] a, Bool[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1)
					return SharpArrays.LE(a[0], b);
				// This is reached only when lengths differ and a is not the single item. A plain
				// if works here because the branch above returns.
				if(b.Length == 1)
					return SharpArrays.LE(a, b[0]);
				else
					throw new Exception("a.length != b.Length");
			}
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b[xx]);
			return cs;
		}
		#endregion
		#region a is 2d, b is 1d
		/// <exception cref="System.Exception">
		/// axis is not 1 or 2.
		/// </exception>
		public static Bool[,] LE(Bool[,] a, Bool[] b, int axis) {
			// 1 selects the row-matching helper and 2 the column-matching helper. Any other value
			// throws before either operand is examined.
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
		/// Row y of a is compared against b[y]. Both elements are Bool, so the Bool-with-Bool
		/// scalar overload runs for each pair.
		/// </summary>
		private static Bool[,] LEFirstAxis(Bool[,] a, Bool[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(height != b.Length) {
				// A single item is re-dispatched to LE(Bool[,], Bool), which makes the result
				// independent of a's height.
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not equal the number of rows in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[y]);
			return cs;
		}
		/// <summary>
		/// Column x of a is compared against b[x]. b's length must equal a's column count unless b
		/// has exactly one item.
		/// </summary>
		private static Bool[,] LESecondAxis(Bool[,] a, Bool[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(width != b.Length) {
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not match the number of columns in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[x]);
			return cs;
		}
		#endregion
		#region a is 1d, b is 2d
		/// <summary>
		/// Vector-first Bool dispatcher. It keeps a on the left of each element comparison, so the
		/// result means a &lt;= b.
		/// </summary>
		public static Bool[,] LE(Bool[] a, Bool[,] b, int axis) {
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
		/// Pairs a[y] with row y of b. The overload is told apart from the private matrix-first
		/// helper by parameter order alone.
		/// </summary>
		public static Bool[,] LEFirstAxis(Bool[] a, Bool[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			if(height != a.Length) {
				if(a.Length == 1)
					return LE(a[0], b);
				else
					throw new Exception("a.Length does not match the number of rows in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y], b[y, x]);
			return cs;
		}

		// All must have the same number of items.
		public static Bool[,] LESecondAxis(Bool[] a, Bool[,] b) {
			// Only a's length is checked against b's column count; b may have any number of rows,
			// each compared item by item with a.
			int height, width;
			GetMatBounds(b, out height, out width);
			if(width != a.Length) {
				if(a.Length == 1)
					return LE(a[0], b);
				else
					throw new Exception("a.Length does not match the number of columns in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[x], b[y, x]);
			return cs;
		}
		#endregion
		#region One is a single value, the other 2d
		/// <summary>
		/// Spreads a scalar Bool over every element of b, with no shape checks. The vector and 1x1
		/// fallbacks in this region land here.
		/// </summary>
		public static Bool[,] LE(Bool a, Bool[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a, b[y, x]);
			return cs;
		}

		/// <summary>
		/// Matrix-with-scalar case, the target for a one-item vector or 1x1 matrix on the right.
		/// </summary>
		public static Bool[,] LE(Bool[,] a, Bool b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b);
			return cs;
		}
		#endregion
		#region Both 2d
		/// <exception cref="System.Exception">
		/// The shape of a is not equal to the shape of b.
		/// </exception>
		/// <param name="a">
		/// The a array to find LE of.
		/// </param>
		/// <param name="b">
		/// The b array ti find LE of.
		/// </param>
		public static Bool[,] LE(Bool[,] a, Bool[,] b) {
			int heightA, widthA;
			GetMatBounds(a, out heightA, out widthA);
			int heightB, widthB;
			GetMatBounds(b, out heightB, out widthB);
			// When shapes differ, a 1x1 operand on either side is unwrapped and spread; any other
			// mismatch throws. Matching shapes skip this block and are compared position by
			// position.
			if(heightA != heightB || widthA != widthB) {
				if(heightA == 1 && widthA == 1)
					return LE(a[0, 0], b);
				else if(heightB == 1 && widthB == 1)
					return LE(a, b[0, 0]);
				else
					throw new Exception("a and b are not the same shape.");
			}
			Bool[,] cs = new Bool[heightA, widthA];
			for(int y = 0; y < heightA; y++)
				for(int x = 0; x < widthA; x++)
					cs[y, x] = LE(a[y, x], b[y, x]);
			return cs;
		}
		#endregion Both 2d
		#endregion
		#region integer
		#region single value
		/// <summary>
		/// Only the Bool side is converted. a keeps its full integer value, so any Int32, not just
		/// 0 or 1, is compared against whatever ToAplBool gives for b.
		/// </summary>
		public static Bool LE(Int32 a, Bool b) {
			return a <= SharpArrays.ToAplBool(b);
		}
		#endregion
		#region One is a single value
		/// <summary>
		/// Integer scalar against Bool vector. Item xx of the result is LE(a, b[xx]), and the
		/// result has b's length.
		/// </summary>
		public static Bool[] LE(Int32 a, Bool[] b) {
			Bool[] cs = new Bool[b.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a, b[xx]);
			return cs;
		}

		/// <summary>
		/// Integer vector against a Bool scalar. It is the fallback for a one-item Bool vector on
		/// the right.
		/// </summary>
		public static Bool[] LE(Int32[] a, Bool b) {
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b);
			return cs;
		}
		#endregion
		#region both are 1d arrays
		/// <summary>
		/// Same length rule as the other vector pairs. For a = {3} and b of length 5, the single
		/// integer is compared with each of the five Bool items.
		/// </summary>
		public static Bool[] LE(Int32[] a, Bool[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1)
					return SharpArrays.LE(a[0], b);
				if(b.Length == 1)
					return SharpArrays.LE(a, b[0]);
				else
					throw new Exception("a.length != b.Length");
			}
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b[xx]);
			return cs;
		}
		#endregion
		#region a is 2d, b is 1d
		/// <exception cref="System.Exception">
		/// axis is not 1 or 2.
		/// </exception>
		public static Bool[,] LE(Int32[,] a, Bool[] b, int axis) {
			// Dispatches an Int32 matrix against a Bool vector. Bad axis values throw without
			// reading a or b.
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
		/// Row y of the integer matrix is compared with b[y]. A one-item b re-dispatches to
		/// LE(Int32[,], Bool).
		/// </summary>
		private static Bool[,] LEFirstAxis(Int32[,] a, Bool[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(height != b.Length) {
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not equal the number of rows in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[y]);
			return cs;
		}
		/// <summary>
		/// Column x of the integer matrix is compared with b[x], so b needs one item per column.
		/// </summary>
		private static Bool[,] LESecondAxis(Int32[,] a, Bool[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(width != b.Length) {
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not match the number of columns in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[x]);
			return cs;
		}
		#endregion
		#region a is 1d, b is 2d
		/// <summary>
		/// Integer vector on the left against a Bool matrix. Axis 1 matches rows and axis 2 matches
		/// columns.
		/// </summary>
		public static Bool[,] LE(Int32[] a, Bool[,] b, int axis) {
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
		/// For a = {1, 2} and a 2x4 b, every element of row 0 is compared as 1 &lt;= that element,
		/// and row 1 uses 2.
		/// </summary>
		public static Bool[,] LEFirstAxis(Int32[] a, Bool[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			if(height != a.Length) {
				if(a.Length == 1)
					return LE(a[0], b);
				else
					throw new Exception("a.Length does not match the number of rows in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y], b[y, x]);
			return cs;
		}

		// All must have the same number of items.
		public static Bool[,] LESecondAxis(Int32[] a, Bool[,] b) {
			// a's length is checked against b's column count only. A one-item a is spread by
			// LE(Int32, Bool[,]).
			int height, width;
			GetMatBounds(b, out height, out width);
			if(width != a.Length) {
				if(a.Length == 1)
					return LE(a[0], b);
				else
					throw new Exception("a.Length does not match the number of columns in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[x], b[y, x]);
			return cs;
		}
		#endregion
		#region One is a single value, the other 2d
		/// <summary>
		/// Spreads one integer over every element of the Bool matrix; the result has b's shape.
		/// </summary>
		public static Bool[,] LE(Int32 a, Bool[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a, b[y, x]);
			return cs;
		}

		/// <summary>
		/// Integer matrix with a Bool scalar, reached from the one-item fallbacks whose Bool
		/// operand is on the right.
		/// </summary>
		public static Bool[,] LE(Int32[,] a, Bool b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b);
			return cs;
		}
		#endregion
		#region Both 2d
		/// <exception cref="System.Exception">
		/// The shape of a is not equal to the shape of b.
		/// </exception>
		/// <param name="a">
		/// The a array to find LE of.
		/// </param>
		/// <param name="b">
		/// The b array ti find LE of.
		/// </param>
		public static Bool[,] LE(Int32[,] a, Bool[,] b) {
			int heightA, widthA;
			GetMatBounds(a, out heightA, out widthA);
			int heightB, widthB;
			GetMatBounds(b, out heightB, out widthB);
			// Shapes must match exactly unless one side is 1x1; a 1x3 against a 3x1 throws even
			// though neither is a single element.
			if(heightA != heightB || widthA != widthB) {
				if(heightA == 1 && widthA == 1)
					return LE(a[0, 0], b);
				else if(heightB == 1 && widthB == 1)
					return LE(a, b[0, 0]);
				else
					throw new Exception("a and b are not the same shape.");
			}
			Bool[,] cs = new Bool[heightA, widthA];
			for(int y = 0; y < heightA; y++)
				for(int x = 0; x < widthA; x++)
					cs[y, x] = LE(a[y, x], b[y, x]);
			return cs;
		}
		#endregion Both 2d
		#endregion
		#region integer and Boolean
		#region single value
		/// <summary>
		/// Mirror of the integer-with-Bool case: only a passes through ToAplBool, and b is compared
		/// at full integer value.
		/// </summary>
		public static Bool LE(Bool a, Int32 b) {
			return SharpArrays.ToAplBool(a) <= b;
		}

		/// <summary>
		/// Bool scalar against integer vector. It is also the fallback when a Bool vector of one
		/// item meets a longer integer vector.
		/// </summary>
		public static Bool[] LE(Bool a, Int32[] b) {
			Bool[] cs = new Bool[b.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a, b[xx]);
			return cs;
		}
		#endregion
		#region One is a single value
		/// <summary>
		/// Bool vector against an integer scalar; each item is converted separately by the scalar
		/// overload.
		/// </summary>
		public static Bool[] LE(Bool[] a, Int32 b) {
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b);
			return cs;
		}
		#endregion
		#region both are 1d arrays
		/// <summary>
		/// Vectors of equal length are compared position by position. If lengths differ and neither
		/// is one item long, the method throws.
		/// </summary>
		public static Bool[] LE(Bool[] a, Int32[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1)
					return SharpArrays.LE(a[0], b);
				if(b.Length == 1)
					return SharpArrays.LE(a, b[0]);
				else
					throw new Exception("a.length != b.Length");
			}
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b[xx]);
			return cs;
		}
		#endregion
		#region a is 2d, b is 1d
		/// <exception cref="System.Exception">
		/// axis is not 1 or 2.
		/// </exception>
		public static Bool[,] LE(Bool[,] a, Int32[] b, int axis) {
			// Dispatches a Bool matrix against an integer vector by the 1-based axis.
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
		/// Row y of the Bool matrix is tested against integer b[y]; a one-item b is spread by
		/// LE(Bool[,], Int32).
		/// </summary>
		private static Bool[,] LEFirstAxis(Bool[,] a, Int32[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(height != b.Length) {
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not equal the number of rows in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[y]);
			return cs;
		}
		/// <summary>
		/// Column x of the Bool matrix is tested against integer b[x]. For a 3x2 a, b must have two
		/// items.
		/// </summary>
		private static Bool[,] LESecondAxis(Bool[,] a, Int32[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(width != b.Length) {
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not match the number of columns in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[x]);
			return cs;
		}
		#endregion
		#region a is 1d, b is 2d
		/// <summary>
		/// Bool vector on the left of an integer matrix. a keeps the left position in every element
		/// comparison.
		/// </summary>
		public static Bool[,] LE(Bool[] a, Int32[,] b, int axis) {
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
		/// a's length must equal b's row count; each a[y] is compared with all of row y.
		/// </summary>
		public static Bool[,] LEFirstAxis(Bool[] a, Int32[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			if(height != a.Length) {
				if(a.Length == 1)
					return LE(a[0], b);
				else
					throw new Exception("a.Length does not match the number of rows in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y], b[y, x]);
			return cs;
		}

		// All must have the same number of items.
		public static Bool[,] LESecondAxis(Bool[] a, Int32[,] b) {
			// Each a[x] is compared with every element of column x; a one-item a is unwrapped and
			// spread over all of b.
			int height, width;
			GetMatBounds(b, out height, out width);
			if(width != a.Length) {
				if(a.Length == 1)
					return LE(a[0], b);
				else
					throw new Exception("a.Length does not match the number of columns in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[x], b[y, x]);
			return cs;
		}
		#endregion
		#region One is a single value, the other 2d
		/// <summary>
		/// A Bool scalar compared with each integer of b; the result takes b's shape.
		/// </summary>
		public static Bool[,] LE(Bool a, Int32[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a, b[y, x]);
			return cs;
		}

		/// <summary>
		/// A Bool matrix compared with one integer; each element is converted separately by the
		/// scalar overload.
		/// </summary>
		public static Bool[,] LE(Bool[,] a, Int32 b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b);
			return cs;
		}
		#endregion
		#region Both 2d
		/// <exception cref="System.Exception">
		/// The shape of a is not equal to the shape of b.
		/// </exception>
		/// <param name="a">
		/// The a array to find LE of.
		/// </param>
		/// <param name="b">
		/// The b array ti find LE of.
		/// </param>
		public static Bool[,] LE(Bool[,] a, Int32[,] b) {
			int heightA, widthA;
			GetMatBounds(a, out heightA, out widthA);
			int heightB, widthB;
			GetMatBounds(b, out heightB, out widthB);
			// A 1x1 a is tried before a 1x1 b. Otherwise both matrices must agree in height and
			// width.
			if(heightA != heightB || widthA != widthB) {
				if(heightA == 1 && widthA == 1)
					return LE(a[0, 0], b);
				else if(heightB == 1 && widthB == 1)
					return LE(a, b[0, 0]);
				else
					throw new Exception("a and b are not the same shape.");
			}
			Bool[,] cs = new Bool[heightA, widthA];
			for(int y = 0; y < heightA; y++)
				for(int x = 0; x < widthA; x++)
					cs[y, x] = LE(a[y, x], b[y, x]);
			return cs;
		}
		#endregion Both 2d
		#endregion
		#region Single type
		#region Bool
		#region single value
		/// <summary>
		/// The double on the left is not converted; only the Bool operand passes through ToAplBool
		/// before the &lt;= comparison.
		/// </summary>
		public static Bool LE(Float a, Bool b) {
			return a <= SharpArrays.ToAplBool(b);
		}

		/// <summary>
		/// Double scalar against Bool vector; the result has b's length.
		/// </summary>
		public static Bool[] LE(Float a, Bool[] b) {
			Bool[] cs = new Bool[b.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a, b[xx]);
			return cs;
		}
		#endregion
		#region One is a single value
		/// <summary>
		/// Double vector against Bool scalar, the fallback for a one-item Bool vector on the right.
		/// </summary>
		public static Bool[] LE(Float[] a, Bool b) {
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b);
			return cs;
		}
		#endregion
		#region both are 1d arrays
		/// <summary>
		/// For a = {0.5, 2.0} and b = {true, false}, item 0 is LE(0.5, true) and item 1 is LE(2.0,
		/// false).
		/// </summary>
		public static Bool[] LE(Float[] a, Bool[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1)
					return SharpArrays.LE(a[0], b);
				if(b.Length == 1)
					return SharpArrays.LE(a, b[0]);
				else
					throw new Exception("a.length != b.Length");
			}
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b[xx]);
			return cs;
		}
		#endregion
		#region a is 2d, b is 1d
		/// <exception cref="System.Exception">
		/// axis is not 1 or 2.
		/// </exception>
		public static Bool[,] LE(Float[,] a, Bool[] b, int axis) {
			// Dispatches a double matrix against a Bool vector; 1 matches rows and 2 matches
			// columns.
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
		/// Row y of the double matrix is compared with b[y]; b's length must equal the row count or
		/// be 1.
		/// </summary>
		private static Bool[,] LEFirstAxis(Float[,] a, Bool[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(height != b.Length) {
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not equal the number of rows in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[y]);
			return cs;
		}
		/// <summary>
		/// Column x of the double matrix is compared with b[x]; b's length must equal the column
		/// count or be 1.
		/// </summary>
		private static Bool[,] LESecondAxis(Float[,] a, Bool[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(width != b.Length) {
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not match the number of columns in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[x]);
			return cs;
		}
		#endregion
		#region a is 1d, b is 2d
		/// <summary>
		/// Double vector on the left of a Bool matrix, dispatched by axis.
		/// </summary>
		public static Bool[,] LE(Float[] a, Bool[,] b, int axis) {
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
		/// Each a[y] is compared with all of row y of b; a one-item a goes to LE(Float, Bool[,]).
		/// </summary>
		public static Bool[,] LEFirstAxis(Float[] a, Bool[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			if(height != a.Length) {
				if(a.Length == 1)
					return LE(a[0], b);
				else
					throw new Exception("a.Length does not match the number of rows in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y], b[y, x]);
			return cs;
		}

		// All must have the same number of items.
		public static Bool[,] LESecondAxis(Float[] a, Bool[,] b) {
			// Only the column count of b is checked against a's length; the row count may be
			// anything.
			int height, width;
			GetMatBounds(b, out height, out width);
			if(width != a.Length) {
				if(a.Length == 1)
					return LE(a[0], b);
				else
					throw new Exception("a.Length does not match the number of columns in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[x], b[y, x]);
			return cs;
		}
		#endregion
		#region One is a single value, the other 2d
		/// <summary>
		/// A double scalar is spread over the Bool matrix with no shape checks.
		/// </summary>
		public static Bool[,] LE(Float a, Bool[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a, b[y, x]);
			return cs;
		}

		/// <summary>
		/// A double matrix is compared with one Bool, reached from the one-item fallbacks above.
		/// </summary>
		public static Bool[,] LE(Float[,] a, Bool b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b);
			return cs;
		}
		#endregion
		#region Both 2d
		/// <exception cref="System.Exception">
		/// The shape of a is not equal to the shape of b.
		/// </exception>
		/// <param name="a">
		/// The a array to find LE of.
		/// </param>
		/// <param name="b">
		/// The b array ti find LE of.
		/// </param>
		public static Bool[,] LE(Float[,] a, Bool[,] b) {
			int heightA, widthA;
			GetMatBounds(a, out heightA, out widthA);
			int heightB, widthB;
			GetMatBounds(b, out heightB, out widthB);
			// Mismatched shapes are accepted only when one side is 1x1. For a 1x1 a holding 0.5
			// and a 2x2 b, all four results are LE(0.5, b[y, x]).
			if(heightA != heightB || widthA != widthB) {
				if(heightA == 1 && widthA == 1)
					return LE(a[0, 0], b);
				else if(heightB == 1 && widthB == 1)
					return LE(a, b[0, 0]);
				else
					throw new Exception("a and b are not the same shape.");
			}
			Bool[,] cs = new Bool[heightA, widthA];
			for(int y = 0; y < heightA; y++)
				for(int x = 0; x < widthA; x++)
					cs[y, x] = LE(a[y, x], b[y, x]);
			return cs;
		}
		#endregion Both 2d
		#endregion
		#region Boolean and float
		#region single value
		/// <summary>
		/// Only a is converted through ToAplBool; b keeps its double value.
		/// </summary>
		public static Bool LE(Bool a, Float b) {
			return SharpArrays.ToAplBool(a) <= b;
		}

		/// <summary>
		/// Bool scalar against double vector; item xx is LE(a, b[xx]).
		/// </summary>
		public static Bool[] LE(Bool a, Float[] b) {
			Bool[] cs = new Bool[b.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a, b[xx]);
			return cs;
		}
		#endregion
		#region One is a single value
		/// <summary>
		/// Bool vector against a double scalar. An empty a yields an empty result.
		/// </summary>
		public static Bool[] LE(Bool[] a, Float b) {
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b);
			return cs;
		}
		#endregion
		#region both are 1d arrays
		/// <summary>
		/// A one-item side is spread over the other; equal lengths are compared position by
		/// position; anything else throws.
		/// </summary>
		public static Bool[] LE(Bool[] a, Float[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1)
					return SharpArrays.LE(a[0], b);
				if(b.Length == 1)
					return SharpArrays.LE(a, b[0]);
				else
					throw new Exception("a.length != b.Length");
			}
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b[xx]);
			return cs;
		}
		#endregion
		#region a is 2d, b is 1d
		/// <exception cref="System.Exception">
		/// axis is not 1 or 2.
		/// </exception>
		public static Bool[,] LE(Bool[,] a, Float[] b, int axis) {
			// Dispatches a Bool matrix against a double vector by the 1-based axis.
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
		/// Row y of the Bool matrix is compared with b[y]. For a 3x1 a, b needs three items or
		/// exactly one.
		/// </summary>
		private static Bool[,] LEFirstAxis(Bool[,] a, Float[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(height != b.Length) {
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not equal the number of rows in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[y]);
			return cs;
		}
		/// <summary>
		/// Column x of the Bool matrix is compared with b[x]; the row count is not constrained.
		/// </summary>
		private static Bool[,] LESecondAxis(Bool[,] a, Float[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(width != b.Length) {
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not match the number of columns in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[x]);
			return cs;
		}
		#endregion
		#region a is 1d, b is 2d
		/// <summary>
		/// Bool vector on the left of a double matrix. The vector stays the left operand
		/// throughout.
		/// </summary>
		public static Bool[,] LE(Bool[] a, Float[,] b, int axis) {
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
		/// Pairs a[y] with row y of b; a's length must equal b's row count unless it is 1.
		/// </summary>
		public static Bool[,] LEFirstAxis(Bool[] a, Float[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			if(height != a.Length) {
				if(a.Length == 1)
					return LE(a[0], b);
				else
					throw new Exception("a.Length does not match the number of rows in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y], b[y, x]);
			return cs;
		}

		// All must have the same number of items.
		public static Bool[,] LESecondAxis(Bool[] a, Float[,] b) {
			// Pairs a[x] with column x of b; a one-item a re-dispatches to LE(Bool, Float[,]).
			int height, width;
			GetMatBounds(b, out height, out width);
			if(width != a.Length) {
				if(a.Length == 1)
					return LE(a[0], b);
				else
					throw new Exception("a.Length does not match the number of columns in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[x], b[y, x]);
			return cs;
		}
		#endregion
		#region One is a single value, the other 2d
		/// <summary>
		/// One Bool is compared with each double of b; the result takes b's shape.
		/// </summary>
		public static Bool[,] LE(Bool a, Float[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a, b[y, x]);
			return cs;
		}

		/// <summary>
		/// Each element of the Bool matrix is compared with the one double b.
		/// </summary>
		public static Bool[,] LE(Bool[,] a, Float b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b);
			return cs;
		}
		#endregion
		#region Both 2d
		/// <exception cref="System.Exception">
		/// The shape of a is not equal to the shape of b.
		/// </exception>
		/// <param name="a">
		/// The a array to find LE of.
		/// </param>
		/// <param name="b">
		/// The b array to find LE of.
		/// </param>
		public static Bool[,] LE(Bool[,] a, Float[,] b) {
			int heightA, widthA;
			GetMatBounds(a, out heightA, out widthA);
			int heightB, widthB;
			GetMatBounds(b, out heightB, out widthB);
			// Two matrices must share height and width, or one must be 1x1 and is then unwrapped
			// as a scalar.
			if(heightA != heightB || widthA != widthB) {
				if(heightA == 1 && widthA == 1)
					return LE(a[0, 0], b);
				else if(heightB == 1 && widthB == 1)
					return LE(a, b[0, 0]);
				else
					throw new Exception("a and b are not the same shape.");
			}
			Bool[,] cs = new Bool[heightA, widthA];
			for(int y = 0; y < heightA; y++)
				for(int x = 0; x < widthA; x++)
					cs[y, x] = LE(a[y, x], b[y, x]);
			return cs;
		}
		#endregion Both 2d
		#endregion
		#region integer
		#region single value
		/// <summary>
		/// Plain integer comparison with no conversion. Nothing is computed, so no value range
		/// causes overflow.
		/// </summary>
		public static Bool LE(Int32 a, Int32 b) {
			return (a <= b);
		}

		/// <summary>
		/// Integer scalar against integer vector; for a = 2 and b = {1, 2, 3} the result is {false,
		/// true, true}.
		/// </summary>
		public static Bool[] LE(Int32 a, Int32[] b) {
			Bool[] cs = new Bool[b.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a, b[xx]);
			return cs;
		}
		#endregion
		#region One is a single value
		/// <summary>
		/// Integer vector against an integer scalar, the fallback for a one-item vector on the
		/// right.
		/// </summary>
		public static Bool[] LE(Int32[] a, Int32 b) {
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b);
			return cs;
		}
		#endregion
		#region both are 1d arrays
		/// <summary>
		/// For a = {1, 5} and b = {4}, lengths differ and b has one item, so the result is {true,
		/// false}.
		/// </summary>
		public static Bool[] LE(Int32[] a, Int32[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1)
					return SharpArrays.LE(a[0], b);
				if(b.Length == 1)
					return SharpArrays.LE(a, b[0]);
				else
					throw new Exception("a.length != b.Length");
			}
			Bool[] cs = new Bool[a.Length];
			for(int xx = 0; xx < cs.Length; xx++)
				cs[xx] = SharpArrays.LE(a[xx], b[xx]);
			return cs;
		}
		#endregion
		#region a is 2d, b is 1d
		/// <exception cref="System.Exception">
		/// axis is not 1 or 2.
		/// </exception>
		public static Bool[,] LE(Int32[,] a, Int32[] b, int axis) {
			// Dispatches an integer matrix against an integer vector; any axis other than 1 or 2
			// throws.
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
		/// Row y of a is compared with b[y]. For a 2x2 a = {{1, 9}, {3, 4}} and b = {5, 3}, the
		/// result is {{true, false}, {true, false}}.
		/// </summary>
		private static Bool[,] LEFirstAxis(Int32[,] a, Int32[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(height != b.Length) {
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not equal the number of rows in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[y]);
			return cs;
		}

		/// <summary>
		/// Column x of a is compared with b[x]; b's length must equal a's column count unless it is
		/// 1.
		/// </summary>
		private static Bool[,] LESecondAxis(Int32[,] a, Int32[] b) {
			int height, width;
			GetMatBounds(a, out height, out width);
			if(width != b.Length) {
				if(b.Length == 1)
					return LE(a, b[0]);
				else
					throw new Exception("b.Length does not match the number of columns in a.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y, x], b[x]);
			return cs;
		}
		#endregion
		#region a is 1d, b is 2d
		/// <summary>
		/// Integer vector on the left of an integer matrix; axis 1 pairs items with rows and axis 2
		/// with columns.
		/// </summary>
		public static Bool[,] LE(Int32[] a, Int32[,] b, int axis) {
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
		/// Pairs a[y] with every element of row y of b; a one-item a is spread by LE(Int32,
		/// Int32[,]).
		/// </summary>
		public static Bool[,] LEFirstAxis(Int32[] a, Int32[,] b) {
			int height, width;
			GetMatBounds(b, out height, out width);
			if(height != a.Length) {
				if(a.Length == 1)
					return LE(a[0], b);
				else
					throw new Exception("a.Length does not match the number of rows in b.");
			}
			Bool[,] cs = new Bool[height, width];
			for(int y = 0; y < height; y++)
				for(int x = 0; x < width; x++)
					cs[y, x] = LE(a[y], b[y, x]);
			return cs;
		}
		#endregion
		#endregion
		#endregion
		#endregion LE
		#endregion
	}
}
