/*
 * Does elementwise multiplication and division for every pairing of scalars, one-dimensional
 * arrays and two-dimensional arrays of bool, int and double, and each overload returns a new
 * result array. Every array overload comes down to the scalar overload for the same element types,
 * which it calls once per element in nested loops over the first and then the second index. Shapes
 * are matched by one rule: equal shapes pair element by element, a length-one vector or a 1x1
 * matrix is unwrapped and treated as a scalar, and any other mismatch throws System.Exception. A
 * vector combined with a matrix needs an axis, where 1 pairs vector element i with every cell in
 * row i (first index) and 2 pairs vector element j with every cell in column j (second index).
 * Matrix extents come from GetMatBounds, whose width bounds the first index and whose height
 * bounds the second.
 */
using System;

namespace Garvirel {
	/// <summary>
	/// Contains functions for Times and Divide.
	/// </summary>
	internal sealed partial class SharpArrays {
		#region Times
		// double x bool
		public static double[] Times(double[] a, bool[] b) {
			// Lengths are compared first, and only a mismatch leads to scalar extension, so two
			// length-one arrays still go through the loop. For a = [2.5] and b = [true, false,
			// true], the first branch returns Times(2.5, b). For a = [1, 2] and the same b, the
			// method throws. An empty a against a length-one b takes the second branch and gives
			// an empty array.
			if(a.Length != b.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("a.length != b.Length");
			}
			// The result takes a's length, which equals b's on this path, so the loop can index
			// both inputs with the same i.
			var results = new double[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a[i], b[i]);
			return results;
		}
		/// <summary>
		/// Axis 1 sends b along the first index of a and axis 2 along the second. Any other value,
		/// including 0, throws before any bounds are read.
		/// </summary>
		public static double[,] Times(double[,] a, bool[] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.TimesFirstAxis(a, b);
				case 2: return SharpArrays.TimesSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// Suppose a is 2x3 (width 2, height 3) and b = [true, false]. Then result[i, j] =
		/// Times(a[i, j], b[i]), so every cell of row 0 is combined with true and every cell of row
		/// 1 with false. A b of length 3 throws here even though it matches the height, because
		/// that shape belongs to axis 2.
		/// </summary>
		static double[,] TimesFirstAxis(double[,] a, bool[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_width != b.Length) {
				// A length-one b is spread over the whole matrix through the matrix-by-scalar
				// overload. If a also has width 1, the lengths match, the check passes, and the
				// loop gives the same values.
				if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("b.Length does not equal the number of rows in a.");
			}
			var results = new double[a_width, a_height];
			// The result is allocated with the same extents the loops run over, so every cell is
			// written and none keeps its default zero.
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[i]);
			return results;
		}
		/// <summary>
		/// Works like TimesFirstAxis, except that b must match the height and b[j] is applied to
		/// column j in every row. With a 2x3 and b = [true, false, true], result[1, 2] = Times(a[1,
		/// 2], b[2]).
		/// </summary>
		static double[,] TimesSecondAxis(double[,] a, bool[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_height != b.Length) {
				if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("b.Length does not match the number of columns in a.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[j]);
			return results;
		}
		/// <summary>
		/// This is the vector-first form, where the matrix is b, so the result takes b's shape and
		/// axis picks which extent of b the vector a must match.
		/// </summary>
		public static double[,] Times(double[] a, bool[,] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.TimesFirstAxis(a, b);
				case 2: return SharpArrays.TimesSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// This method and TimesSecondAxis below are public, so callers can call them directly
		/// instead of going through the axis dispatcher. Here a.Length must equal b's width, and
		/// a[i] scales every cell of row i.
		/// </summary>
		public static double[,] TimesFirstAxis(double[] a, bool[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_width != a.Length) {
				// A length-one a is unwrapped and goes to the scalar-by-matrix overload, whatever
				// b's width is.
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else throw new Exception("a.Length does not match the number of rows in b.");
			}
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a[i], b[i, j]);
			return results;
		}
		/// <summary>
		/// a.Length must equal b's height, and a[j] is paired with every cell of column j.
		/// </summary>
		public static double[,] TimesSecondAxis(double[] a, bool[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_height != a.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else throw new Exception("a.Length does not match the number of columns in b.");
			}
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a[j], b[i, j]);
			return results;
		}
		/// <summary>
		/// Scalar by matrix makes no shape check; the loops just follow b's extents, so an empty
		/// matrix gives an empty result.
		/// </summary>
		public static double[,] Times(double a, bool[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a, b[i, j]);
			return results;
		}
		/// <summary>
		/// The axis helpers in this group fall back to this overload when their vector has length
		/// one.
		/// </summary>
		public static double[,] Times(double[,] a, bool b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b);
			return results;
		}
		/// <summary>
		/// Matrix by matrix needs equal width and equal height. A 1x1 operand on either side is
		/// unwrapped to a scalar, but a 1x3 matrix against a 2x3 one is not stretched along the row
		/// and throws.
		/// </summary>
		public static double[,] Times(double[,] a, bool[,] b) {
			int a_width, a_height, b_width, b_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(a_width != b_width || a_height != b_height) {
				// This branch runs only when shapes differ, and a is tested before b. If both are
				// 1x1, the shapes already match and the loop runs once.
				if(a_width == 1 && a_height == 1) return SharpArrays.Times(a[0, 0], b);
				else if(b_width == 1 && b_height == 1) return SharpArrays.Times(a, b[0, 0]);
				else throw new Exception("a and b are not the same shape.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[i, j]);
			return results;
		}

		// int x int
		public static int Times(int a, int b) { return a * b; }
		/// <summary>
		/// Every int-by-int overload ends in the scalar a * b above, so results stay int. A product
		/// outside the int range wraps around in the default unchecked context rather than widening
		/// to a larger type.
		/// </summary>
		public static int[] Times(int a, int[] b) {
			var results = new int[b.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a, b[i]);
			return results;
		}
		public static int[] Times(int[] a, int b) {
			var results = new int[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a[i], b);
			return results;
		}
		/// <summary>
		/// The broadcast rule is the same as for doubles: [2, 3, 4] times [5] takes the second
		/// branch and gives [10, 15, 20], while [2, 3] times [4, 5, 6] throws.
		/// </summary>
		public static int[] Times(int[] a, int[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("a.length != b.Length");
			}
			var results = new int[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a[i], b[i]);
			return results;
		}
		/// <summary>
		/// The message wording differs between the matrix-first dispatcher ("must be") and the
		/// vector-first one ("is not"), but both throw System.Exception for any axis other than 1
		/// or 2.
		/// </summary>
		public static int[,] Times(int[,] a, int[] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.TimesFirstAxis(a, b);
				case 2: return SharpArrays.TimesSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// With a = {{1, 2}, {3, 4}} and b = [10, 100], row 0 is multiplied by 10 and row 1 by 100,
		/// giving {{10, 20}, {300, 400}}.
		/// </summary>
		static int[,] TimesFirstAxis(int[,] a, int[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_width != b.Length) {
				if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("b.Length does not equal the number of rows in a.");
			}
			var results = new int[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[i]);
			return results;
		}
		/// <summary>
		/// With the same a and b, column 0 is multiplied by 10 and column 1 by 100, giving {{10,
		/// 200}, {30, 400}}.
		/// </summary>
		static int[,] TimesSecondAxis(int[,] a, int[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_height != b.Length) {
				if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("b.Length does not match the number of columns in a.");
			}
			var results = new int[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[j]);
			return results;
		}
		public static int[,] Times(int[] a, int[,] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.TimesFirstAxis(a, b);
				case 2: return SharpArrays.TimesSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] multiplies row i of b. For a = [2, 3] and b = {{1, 1}, {1, 1}}, the result is {{2,
		/// 2}, {3, 3}}.
		/// </summary>
		public static int[,] TimesFirstAxis(int[] a, int[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_width != a.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else throw new Exception("a.Length does not match the number of rows in b.");
			}
			var results = new int[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a[i], b[i, j]);
			return results;
		}
		/// <summary>
		/// a[j] multiplies column j of b. For a = [2, 3] and the all-ones b above, the result is
		/// {{2, 3}, {2, 3}}.
		/// </summary>
		public static int[,] TimesSecondAxis(int[] a, int[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_height != a.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else throw new Exception("a.Length does not match the number of columns in b.");
			}
			var results = new int[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a[j], b[i, j]);
			return results;
		}
		public static int[,] Times(int a, int[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			var results = new int[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a, b[i, j]);
			return results;
		}
		public static int[,] Times(int[,] a, int b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			var results = new int[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b);
			return results;
		}
		/// <summary>
		/// Each cell is a separate int product, so an overflow in one cell affects only that cell.
		/// </summary>
		public static int[,] Times(int[,] a, int[,] b) {
			int a_width, a_height, b_width, b_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(a_width != b_width || a_height != b_height) {
				if(a_width == 1 && a_height == 1) return SharpArrays.Times(a[0, 0], b);
				else if(b_width == 1 && b_height == 1) return SharpArrays.Times(a, b[0, 0]);
				else throw new Exception("a and b are not the same shape.");
			}
			var results = new int[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[i, j]);
			return results;
		}

		// int x double
		public static double Times(int a, double b) { return a * b; }
		/// <summary>
		/// In the scalar Times(int, double) above, a * b promotes the int operand to double before
		/// multiplying. Every result in this group is therefore double, and 3 times 0.5 gives 1.5
		/// with no truncation.
		/// </summary>
		public static double[] Times(int a, double[] b) {
			var results = new double[b.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a, b[i]);
			return results;
		}
		public static double[] Times(int[] a, double b) {
			var results = new double[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a[i], b);
			return results;
		}
		/// <summary>
		/// Mixed-type arrays broadcast the same way: [4] times [0.5, 0.25] takes the first branch
		/// and gives [2.0, 1.0].
		/// </summary>
		public static double[] Times(int[] a, double[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("a.length != b.Length");
			}
			var results = new double[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a[i], b[i]);
			return results;
		}
		/// <summary>
		/// The int matrix and double vector are combined cell by cell through the promoting scalar
		/// overload, so the result is a double matrix with a's shape.
		/// </summary>
		public static double[,] Times(int[,] a, double[] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.TimesFirstAxis(a, b);
				case 2: return SharpArrays.TimesSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// Row i of the int matrix is multiplied by b[i]; for example, row {1, 2} with b[i] = 1.5
		/// becomes {1.5, 3.0}.
		/// </summary>
		static double[,] TimesFirstAxis(int[,] a, double[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_width != b.Length) {
				if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("b.Length does not equal the number of rows in a.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[i]);
			return results;
		}
		/// <summary>
		/// Column j of the int matrix is multiplied by b[j], and b must have as many elements as a
		/// has columns.
		/// </summary>
		static double[,] TimesSecondAxis(int[,] a, double[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_height != b.Length) {
				if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("b.Length does not match the number of columns in a.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[j]);
			return results;
		}
		/// <summary>
		/// This is the vector-first form, so the result has the double matrix b's shape even though
		/// a holds ints.
		/// </summary>
		public static double[,] Times(int[] a, double[,] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.TimesFirstAxis(a, b);
				case 2: return SharpArrays.TimesSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] is promoted and scales every cell in row i of b; a length-one a drops to the scalar
		/// overload.
		/// </summary>
		public static double[,] TimesFirstAxis(int[] a, double[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_width != a.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else throw new Exception("a.Length does not match the number of rows in b.");
			}
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a[i], b[i, j]);
			return results;
		}
		/// <summary>
		/// a[j] is promoted and scales column j of b; a mismatch with b's height throws unless a
		/// has length one.
		/// </summary>
		public static double[,] TimesSecondAxis(int[] a, double[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_height != a.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else throw new Exception("a.Length does not match the number of columns in b.");
			}
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a[j], b[i, j]);
			return results;
		}
		/// <summary>
		/// Each cell of the double matrix is multiplied by the int scalar, promoted to double in
		/// the scalar overload.
		/// </summary>
		public static double[,] Times(int a, double[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a, b[i, j]);
			return results;
		}
		public static double[,] Times(int[,] a, double b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b);
			return results;
		}
		/// <summary>
		/// The shapes must match exactly, or one side must be 1x1. A 1x1 int matrix against a 2x2
		/// double matrix becomes Times(a[0, 0], b).
		/// </summary>
		public static double[,] Times(int[,] a, double[,] b) {
			int a_width, a_height, b_width, b_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(a_width != b_width || a_height != b_height) {
				if(a_width == 1 && a_height == 1) return SharpArrays.Times(a[0, 0], b);
				else if(b_width == 1 && b_height == 1) return SharpArrays.Times(a, b[0, 0]);
				else throw new Exception("a and b are not the same shape.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[i, j]);
			return results;
		}

		// double x int
		public static double Times(double a, int b) { return a * b; }
		/// <summary>
		/// This group mirrors the int x double group with the operand order swapped. The scalar a *
		/// b promotes the int operand, so every result is a double array.
		/// </summary>
		public static double[] Times(double a, int[] b) {
			var results = new double[b.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a, b[i]);
			return results;
		}
		public static double[] Times(double[] a, int b) {
			var results = new double[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a[i], b);
			return results;
		}
		/// <summary>
		/// For a = [1.5, 2.5] and b = [2], the second branch gives [3.0, 5.0].
		/// </summary>
		public static double[] Times(double[] a, int[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("a.length != b.Length");
			}
			var results = new double[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a[i], b[i]);
			return results;
		}
		/// <summary>
		/// The double matrix is paired with an int vector. Axis 1 needs b to match the width and
		/// axis 2 needs it to match the height.
		/// </summary>
		public static double[,] Times(double[,] a, int[] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.TimesFirstAxis(a, b);
				case 2: return SharpArrays.TimesSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// b[i] scales row i; for a 3x2 matrix, b must have length 3 or length 1.
		/// </summary>
		static double[,] TimesFirstAxis(double[,] a, int[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_width != b.Length) {
				if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("b.Length does not equal the number of rows in a.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[i]);
			return results;
		}
		/// <summary>
		/// b[j] scales column j; for a 3x2 matrix, b must have length 2 or length 1.
		/// </summary>
		static double[,] TimesSecondAxis(double[,] a, int[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_height != b.Length) {
				if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("b.Length does not match the number of columns in a.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[j]);
			return results;
		}
		/// <summary>
		/// This is the vector-first form; the result takes the int matrix b's extents but holds
		/// doubles.
		/// </summary>
		public static double[,] Times(double[] a, int[,] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.TimesFirstAxis(a, b);
				case 2: return SharpArrays.TimesSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] scales row i of b, and b's width must equal a.Length.
		/// </summary>
		public static double[,] TimesFirstAxis(double[] a, int[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_width != a.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else throw new Exception("a.Length does not match the number of rows in b.");
			}
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a[i], b[i, j]);
			return results;
		}
		/// <summary>
		/// a[j] scales column j of b, and b's height must equal a.Length.
		/// </summary>
		public static double[,] TimesSecondAxis(double[] a, int[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_height != a.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else throw new Exception("a.Length does not match the number of columns in b.");
			}
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a[j], b[i, j]);
			return results;
		}
		/// <summary>
		/// The result is a new double matrix with b's extents, and every int cell is multiplied by
		/// a.
		/// </summary>
		public static double[,] Times(double a, int[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a, b[i, j]);
			return results;
		}
		public static double[,] Times(double[,] a, int b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b);
			return results;
		}
		/// <summary>
		/// The shapes must match. If they differ and neither side is 1x1, the method throws before
		/// any result is allocated.
		/// </summary>
		public static double[,] Times(double[,] a, int[,] b) {
			int a_width, a_height, b_width, b_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(a_width != b_width || a_height != b_height) {
				if(a_width == 1 && a_height == 1) return SharpArrays.Times(a[0, 0], b);
				else if(b_width == 1 && b_height == 1) return SharpArrays.Times(a, b[0, 0]);
				else throw new Exception("a and b are not the same shape.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[i, j]);
			return results;
		}

		// double x double
		public static double Times(double a, double b) { return a * b; }
		/// <summary>
		/// These are plain IEEE double products: NaN and infinity pass through, and a product too
		/// large for double becomes infinity without an exception.
		/// </summary>
		public static double[] Times(double a, double[] b) {
			var results = new double[b.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a, b[i]);
			return results;
		}
		public static double[] Times(double[] a, double b) {
			var results = new double[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a[i], b);
			return results;
		}
		/// <summary>
		/// For a = [2.0] and b = [0.5, 1.5, 3.0], the first branch gives [1.0, 3.0, 6.0].
		/// </summary>
		public static double[] Times(double[] a, double[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("a.length != b.Length");
			}
			var results = new double[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Times(a[i], b[i]);
			return results;
		}
		/// <summary>
		/// This dispatches to the private helpers below; axis must be 1 (rows) or 2 (columns).
		/// </summary>
		public static double[,] Times(double[,] a, double[] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.TimesFirstAxis(a, b);
				case 2: return SharpArrays.TimesSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// For a = {{1, 2}, {3, 4}} and b = [0.5, 2], the rows are scaled by 0.5 and 2, giving
		/// {{0.5, 1}, {6, 8}}.
		/// </summary>
		static double[,] TimesFirstAxis(double[,] a, double[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_width != b.Length) {
				if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("b.Length does not equal the number of rows in a.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[i]);
			return results;
		}
		/// <summary>
		/// For the same a and b, the columns are scaled by 0.5 and 2, giving {{0.5, 4}, {1.5, 8}}.
		/// </summary>
		static double[,] TimesSecondAxis(double[,] a, double[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_height != b.Length) {
				if(b.Length == 1) return SharpArrays.Times(a, b[0]);
				else throw new Exception("b.Length does not match the number of columns in a.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[j]);
			return results;
		}
		/// <summary>
		/// This is the vector-first form with double operands on both sides; the result takes b's
		/// shape.
		/// </summary>
		public static double[,] Times(double[] a, double[,] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.TimesFirstAxis(a, b);
				case 2: return SharpArrays.TimesSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] scales row i of b; the check compares a.Length with b's width.
		/// </summary>
		public static double[,] TimesFirstAxis(double[] a, double[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_width != a.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else throw new Exception("a.Length does not match the number of rows in b.");
			}
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a[i], b[i, j]);
			return results;
		}
		/// <summary>
		/// a[j] scales column j of b; the check compares a.Length with b's height.
		/// </summary>
		public static double[,] TimesSecondAxis(double[] a, double[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_height != a.Length) {
				if(a.Length == 1) return SharpArrays.Times(a[0], b);
				else throw new Exception("a.Length does not match the number of columns in b.");
			}
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a[j], b[i, j]);
			return results;
		}
		/// <summary>
		/// Scalar by matrix: every cell of the new matrix is a times the matching cell of b.
		/// </summary>
		public static double[,] Times(double a, double[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Times(a, b[i, j]);
			return results;
		}
		/// <summary>
		/// Matrix by scalar: the new matrix has a's extents.
		/// </summary>
		public static double[,] Times(double[,] a, double b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b);
			return results;
		}
		/// <summary>
		/// A 1x1 operand becomes a scalar. For a 1x1 matrix holding 2 against a 2x2 b, every cell
		/// of b is doubled.
		/// </summary>
		public static double[,] Times(double[,] a, double[,] b) {
			int a_width, a_height, b_width, b_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(a_width != b_width || a_height != b_height) {
				if(a_width == 1 && a_height == 1) return SharpArrays.Times(a[0, 0], b);
				else if(b_width == 1 && b_height == 1) return SharpArrays.Times(a, b[0, 0]);
				else throw new Exception("a and b are not the same shape.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Times(a[i, j], b[i, j]);
			return results;
		}
		#endregion

		#region Divide
		// bool x bool
		public static double Divide(bool a, bool b) { return (SharpArrays.ToAplBool(a) / (double)SharpArrays.ToAplBool(b)); }
		/// <summary>
		/// Divide(bool, bool) above converts both operands with ToAplBool and casts the divisor to
		/// double, so the division is in floating point. A divisor that converts to zero gives
		/// infinity or NaN instead of throwing DivideByZeroException, and every Divide result is
		/// double even for bool inputs.
		/// </summary>
		public static double[] Divide(bool a, bool[] b) {
			var results = new double[b.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Divide(a, b[i]);
			return results;
		}
		public static double[] Divide(bool[] a, bool b) {
			var results = new double[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Divide(a[i], b);
			return results;
		}
		/// <summary>
		/// Quotients use the same shape rule as Times: equal lengths pair up, a length-one side is
		/// unwrapped to a scalar, and anything else throws.
		/// </summary>
		public static double[] Divide(bool[] a, bool[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1) return SharpArrays.Divide(a[0], b);
				else if(b.Length == 1) return SharpArrays.Divide(a, b[0]);
				else throw new Exception("a.length != b.Length");
			}
			var results = new double[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Divide(a[i], b[i]);
			return results;
		}
		/// <summary>
		/// Axis 1 pairs b[i] with row i of a, axis 2 pairs b[j] with column j; the vector is always
		/// the divisor here.
		/// </summary>
		public static double[,] Divide(bool[,] a, bool[] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.DivideFirstAxis(a, b);
				case 2: return SharpArrays.DivideSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// Each cell is a[i, j] divided by b[i], with both bools converted by the scalar Divide
		/// overload.
		/// </summary>
		static double[,] DivideFirstAxis(bool[,] a, bool[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_width != b.Length) {
				if(b.Length == 1) return SharpArrays.Divide(a, b[0]);
				else throw new Exception("b.Length does not equal the number of rows in a.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Divide(a[i, j], b[i]);
			return results;
		}
		/// <summary>
		/// Each cell is a[i, j] divided by b[j]; b's length must equal a's height unless it is one.
		/// </summary>
		static double[,] DivideSecondAxis(bool[,] a, bool[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_height != b.Length) {
				if(b.Length == 1) return SharpArrays.Divide(a, b[0]);
				else throw new Exception("b.Length does not match the number of columns in a.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Divide(a[i, j], b[j]);
			return results;
		}
		/// <summary>
		/// In the vector-first form the vector is the dividend, so the operand order differs from
		/// the matrix-first dispatcher above.
		/// </summary>
		public static double[,] Divide(bool[] a, bool[,] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.DivideFirstAxis(a, b);
				case 2: return SharpArrays.DivideSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] is divided by every cell in row i of b; a.Length must match b's width.
		/// </summary>
		public static double[,] DivideFirstAxis(bool[] a, bool[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_width != a.Length) {
				if(a.Length == 1) return SharpArrays.Divide(a[0], b);
				else throw new Exception("a.Length does not match the number of rows in b.");
			}
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Divide(a[i], b[i, j]);
			return results;
		}
		/// <summary>
		/// a[j] is divided by every cell in column j of b; a.Length must match b's height.
		/// </summary>
		public static double[,] DivideSecondAxis(bool[] a, bool[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(b_height != a.Length) {
				if(a.Length == 1) return SharpArrays.Divide(a[0], b);
				else throw new Exception("a.Length does not match the number of columns in b.");
			}
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Divide(a[j], b[i, j]);
			return results;
		}
		/// <summary>
		/// a is divided by every cell of b, so a matrix full of divisors that convert to zero gives
		/// a matrix of non-finite doubles without any exception.
		/// </summary>
		public static double[,] Divide(bool a, bool[,] b) {
			int b_width, b_height;
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			var results = new double[b_width, b_height];
			for(int i = 0; i < b_width; ++i) for(int j = 0; j < b_height; ++j) results[i, j] = SharpArrays.Divide(a, b[i, j]);
			return results;
		}
		/// <summary>
		/// Every cell of a is divided by the single divisor b.
		/// </summary>
		public static double[,] Divide(bool[,] a, bool b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Divide(a[i, j], b);
			return results;
		}
		/// <summary>
		/// Division pairs a[i, j] with b[i, j], and a 1x1 operand on either side is treated as a
		/// scalar dividend or divisor.
		/// </summary>
		public static double[,] Divide(bool[,] a, bool[,] b) {
			int a_width, a_height, b_width, b_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			SharpArrays.GetMatBounds(b, out b_width, out b_height);
			if(a_width != b_width || a_height != b_height) {
				if(a_width == 1 && a_height == 1) return SharpArrays.Divide(a[0, 0], b);
				else if(b_width == 1 && b_height == 1) return SharpArrays.Divide(a, b[0, 0]);
				else throw new Exception("a and b are not the same shape.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Divide(a[i, j], b[i, j]);
			return results;
		}

		// bool x int
		public static double Divide(bool a, int b) { return (SharpArrays.ToAplBool(a) / (double)b); }
		/// <summary>
		/// Divide(bool, int) above casts the int divisor to double, so the quotient is not
		/// truncated to an integer and a zero divisor gives infinity or NaN. For example, dividing
		/// by 4 yields a quarter of whatever ToAplBool returns.
		/// </summary>
		public static double[] Divide(bool a, int[] b) {
			var results = new double[b.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Divide(a, b[i]);
			return results;
		}
		public static double[] Divide(bool[] a, int b) {
			var results = new double[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Divide(a[i], b);
			return results;
		}
		/// <summary>
		/// For a of length 1 and b = [1, 2, 4], the first branch divides the single bool by each
		/// int; other length mismatches throw.
		/// </summary>
		public static double[] Divide(bool[] a, int[] b) {
			if(a.Length != b.Length) {
				if(a.Length == 1) return SharpArrays.Divide(a[0], b);
				else if(b.Length == 1) return SharpArrays.Divide(a, b[0]);
				else throw new Exception("a.length != b.Length");
			}
			var results = new double[a.Length];
			for(int i = 0; i < results.Length; ++i) results[i] = SharpArrays.Divide(a[i], b[i]);
			return results;
		}
		/// <summary>
		/// A bool matrix divided by an int vector: axis 1 needs b to match the width, and axis 2
		/// needs it to match the height.
		/// </summary>
		public static double[,] Divide(bool[,] a, int[] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.DivideFirstAxis(a, b);
				case 2: return SharpArrays.DivideSecondAxis(a, b);
				default: throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// Each row i of a is divided by b[i], and a length-one b is spread over the whole matrix.
		/// </summary>
		static double[,] DivideFirstAxis(bool[,] a, int[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_width != b.Length) {
				if(b.Length == 1) return SharpArrays.Divide(a, b[0]);
				else throw new Exception("b.Length does not equal the number of rows in a.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Divide(a[i, j], b[i]);
			return results;
		}
		/// <summary>
		/// Each column j of a is divided by b[j], and a length-one b is spread over the whole
		/// matrix.
		/// </summary>
		static double[,] DivideSecondAxis(bool[,] a, int[] b) {
			int a_width, a_height;
			SharpArrays.GetMatBounds(a, out a_width, out a_height);
			if(a_height != b.Length) {
				if(b.Length == 1) return SharpArrays.Divide(a, b[0]);
				else throw new Exception("b.Length does not match the number of columns in a.");
			}
			var results = new double[a_width, a_height];
			for(int i = 0; i < a_width; ++i) for(int j = 0; j < a_height; ++j) results[i, j] = SharpArrays.Divide(a[i, j], b[j]);
			return results;
		}
		/// <summary>
		/// This vector-first dispatcher sends a bool vector as the dividend and an int matrix as
		/// the divisor, and throws for any axis other than 1 or 2.
		/// </summary>
		public static double[,] Divide(bool[] a, int[,] b, int axis) {
			switch(axis) {
				case 1: return SharpArrays.DivideFirstAxis(a, b);
				case 2: return SharpArrays.DivideSecondAxis(a, b);
				default: throw new Exception("axis is not 1 or 2");
			}
		}
		#endregion
	}
}
