/*
 * Computes elementwise char equality and the binomial function for bool, int and double operands,
 * each given as a scalar, a vector or a two-dimensional array. Every array overload checks the
 * operand shapes, then walks the elements in nested row and column loops. It hands each pair to
 * the matching scalar overload, and the scalar Binomial overloads pass bools through ToAplBool
 * before calling InternalBinomial. A vector paired with a matrix is lined up with the rows (axis
 * 1) or the columns (axis 2), as chosen by the axis dispatchers. When shapes differ, a length-1
 * vector or a 1x1 matrix stands in for a scalar, and any other mismatch throws a plain Exception.
 */
using System;
namespace Garvirel{
	internal sealed partial class SharpArrays{
		/// <summary>
		/// Pairs each element of a with the b entry for its row, so b[i] applies to all of row i.
		/// For a 3x2 a, b needs 3 entries and res[2,1] = EQ(a[2,1], b[2]). Only b's length is
		/// checked; the column count comes from a alone.
		/// </summary>
		private static bool[,] EQFirstAxis(char[,] a, char[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (nrows != b.Length){
				// A one-element b acts as a scalar and is compared with every cell. For example, a
				// 4x2 a with b = {'x'} tests all eight chars against 'x'. If a has exactly one
				// row, the lengths already match, so the loop below is used instead.
				if (b.Length == 1){
					return EQ(a, b[0]);
				}
				// Any other length fails, including an empty b against a non-empty a. An empty b
				// with a zero-row a passes the check and gives an empty result.
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			// The result always has a's shape, and a's element stays the left operand of each
			// comparison.
			bool[,] res = new bool[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = EQ(a[i, j], b[i]);
				}
			}

			return res;
		}
		/// <summary>
		/// Column-matched counterpart: b[j] is compared with every element of column j. For a 2x3
		/// a, b needs 3 entries and res[1,0] = EQ(a[1,0], b[0]).
		/// </summary>
		private static bool[,] EQSecondAxis(char[,] a, char[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (ncols != b.Length){
				// A one-element b is spread over the whole matrix, as in the row case; a
				// single-column a already matches and skips this.
				if (b.Length == 1){
					return EQ(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] res = new bool[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = EQ(a[i, j], b[j]);
				}
			}

			return res;
		}
		/// <summary>
		/// Public entry for a char vector against a char matrix. Axis 1 matches a to b's rows and
		/// axis 2 to its columns. Any other value, including 0, throws before either shape is read.
		/// </summary>
		public static bool[,] EQ(char[] a, char[,] b, int axis){
			switch (axis){
				case 1:
					return EQFirstAxis(a, b);
				case 2:
					return EQSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] is compared with every element of row i of b, with a's element on the left. The
		/// result takes b's shape, e.g. a of length 2 against a 2x5 b yields 2x5.
		/// </summary>
		public static bool[,] EQFirstAxis(char[] a, char[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (nrows != a.Length){
				// A one-element a is compared with every cell of b through the scalar-on-the-left
				// overload.
				if (a.Length == 1){
					return EQ(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] res = new bool[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = EQ(a[i], b[i, j]);
				}
			}

			return res;
		}
		/// <summary>
		/// a[j] is compared with every element of column j of b, so a's length must equal b's
		/// column count.
		/// </summary>
		public static bool[,] EQSecondAxis(char[] a, char[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (ncols != a.Length){
				if (a.Length == 1){
					return EQ(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] res = new bool[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = EQ(a[j], b[i, j]);
				}
			}

			return res;
		}
		/// <summary>
		/// Scalar-against-matrix comparison, also reached by the one-element shortcuts above. A
		/// matrix with zero rows or columns gives an empty result without any comparison.
		/// </summary>
		public static bool[,] EQ(char a, char[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			bool[,] res = new bool[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = EQ(a, b[i, j]);
				}
			}

			return res;
		}
		/// <summary>
		/// Mirror of the previous overload with the scalar as the right operand; it is the target
		/// of the shortcuts where the vector is the right-hand argument.
		/// </summary>
		public static bool[,] EQ(char[,] a, char b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			bool[,] res = new bool[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = EQ(a[i, j], b);
				}
			}

			return res;
		}
		/// <summary>
		/// Shapes must match exactly unless one side is 1x1. A 1x1 a against a 2x3 b gives a 2x3
		/// result comparing a[0,0] with each cell. Two 1x1 operands match and use the normal loop.
		/// </summary>
		public static bool[,] EQ(char[,] a, char[,] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			int nrows2;
			int ncols2;
			GetMatBounds(b, out nrows2, out ncols2);
			if (nrows != nrows2 || ncols != ncols2){
				// a's 1x1 case is tested before b's. A 1x3 against a 3x1 passes neither test and
				// throws, because only an exact single element counts as a scalar.
				if (nrows == 1 && ncols == 1){
					return EQ(a[0, 0], b);
				} else if (nrows2 == 1 && ncols2 == 1){
					return EQ(a, b[0, 0]);
				} else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			bool[,] res = new bool[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					// Indices match one to one here because the check above guarantees both
					// operands have nrows by ncols elements.
					res[i, j] = EQ(a[i, j], b[i, j]);
				}
			}

			return res;
		}
		/// <summary>
		/// Both bools are turned into their numeric form by ToAplBool before InternalBinomial runs,
		/// so the bool-only overloads produce ints.
		/// </summary>
		public static int Binomial(bool a, bool b){
			return InternalBinomial(ToAplBool(a), ToAplBool(b));
		}
		/// <summary>
		/// The scalar a is paired with each element of b in turn; an empty b returns an empty
		/// array.
		/// </summary>
		public static int[] Binomial(bool a, bool[] b){
			int[] res = new int[b.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a, b[i]);
			}
			return res;
		}
		public static int[] Binomial(bool[] a, bool b){
			int[] res = new int[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b);
			}
			return res;
		}
		/// <summary>
		/// Equal lengths pair the elements by index. Otherwise a one-element side is spread across
		/// the other: a = {true} with a length-4 b gives four results, each using a[0]. Two
		/// one-element arrays have equal lengths and take the indexed path.
		/// </summary>
		public static int[] Binomial(bool[] a, bool[] b){
			if (a.Length != b.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				// An empty a against a one-element b reaches this branch and returns an empty
				// array, not an error.
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				// Reached when the lengths differ and neither is 1, e.g. lengths 2 and 3, or 0 and
				// 2.
				throw new Exception("a.length != b.Length");
			}

			int[] res = new int[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b[i]);
			}
			return res;
		}
		/// <summary>
		/// Dispatches a bool matrix with a bool vector. Axis 1 pairs b[i] with row i, axis 2 pairs
		/// b[j] with column j, and the matrix stays the left operand either way.
		/// </summary>
		public static int[,] Binomial(bool[,] a, bool[] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// For a 2x3 a and b = {p, q}, row 0 uses p and row 1 uses q, so res[1,2] =
		/// Binomial(a[1,2], q).
		/// </summary>
		private static int[,] BinomialFirstAxis(bool[,] a, bool[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (nrows != b.Length){
				if (b.Length == 1){
					// A single-entry b applies to the whole matrix through the matrix-with-scalar
					// overload.
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[i]);
				}
			}
			return res;
		}
		/// <summary>
		/// b's length must equal a's column count. For a 2x3 a, res[1,2] = Binomial(a[1,2], b[2]).
		/// </summary>
		private static int[,] BinomialSecondAxis(bool[,] a, bool[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (ncols != b.Length){
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[j]);
				}
			}
			return res;
		}
		/// <summary>
		/// Vector-on-the-left dispatcher for bools. Here each entry of a is the left argument of
		/// Binomial, so the order of the arguments differs from the matrix-first dispatcher.
		/// </summary>
		public static int[,] Binomial(bool[] a, bool[,] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] is the left operand for every element of row i of b, and the result has b's shape.
		/// </summary>
		public static int[,] BinomialFirstAxis(bool[] a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (nrows != a.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i], b[i, j]);
				}
			}
			return res;
		}
		/// <summary>
		/// a[j] is the left operand for every element of column j of b; a's length must equal b's
		/// column count.
		/// </summary>
		public static int[,] BinomialSecondAxis(bool[] a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (ncols != a.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[j], b[i, j]);
				}
			}
			return res;
		}
		/// <summary>
		/// A single left operand is applied to every cell. This is the target of the one-element
		/// shortcuts where the vector is on the left.
		/// </summary>
		public static int[,] Binomial(bool a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a, b[i, j]);
				}
			}
			return res;
		}
		public static int[,] Binomial(bool[,] a, bool b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b);
				}
			}
			return res;
		}
		/// <summary>
		/// The shape rule matches the char version: exact match, or a 1x1 side that is used as a
		/// scalar, with a checked first.
		/// </summary>
		public static int[,] Binomial(bool[,] a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			int nrows2;
			int ncols2;
			GetMatBounds(b, out nrows2, out ncols2);
			if (nrows != nrows2 || ncols != ncols2){
				if (nrows == 1 && ncols == 1){
					return Binomial(a[0, 0], b);
				} else if (nrows2 == 1 && ncols2 == 1){
					return Binomial(a, b[0, 0]);
				} else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[i, j]);
				}
			}
			return res;
		}
		/// <summary>
		/// Mixed bool and int: only the bool goes through ToAplBool, the int is passed as is, and
		/// the result is an int.
		/// </summary>
		public static int Binomial(bool a, int b){
			return InternalBinomial(ToAplBool(a), b);
		}
		public static int[] Binomial(bool a, int[] b){
			int[] res = new int[b.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a, b[i]);
			}
			return res;
		}
		public static int[] Binomial(bool[] a, int b){
			int[] res = new int[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b);
			}
			return res;
		}
		/// <summary>
		/// Same length rules as the other vector pairs: equal lengths are paired by index and a
		/// length-1 side is broadcast, otherwise the call throws.
		/// </summary>
		public static int[] Binomial(bool[] a, int[] b){
			if (a.Length != b.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}

			int[] res = new int[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b[i]);
			}
			return res;
		}
		/// <summary>
		/// Axis 1 pairs int b[i] with row i of the bool matrix, and axis 2 pairs b[j] with column
		/// j.
		/// </summary>
		public static int[,] Binomial(bool[,] a, int[] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// For a 3x2 a and b = {4, 5, 6}, every element of row 2 is combined with 6.
		/// </summary>
		private static int[,] BinomialFirstAxis(bool[,] a, int[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (nrows != b.Length){
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[i]);
				}
			}
			return res;
		}
		/// <summary>
		/// For a 2x3 a and b = {4, 5, 6}, column 0 uses 4 throughout, so res[1,0] =
		/// Binomial(a[1,0], 4).
		/// </summary>
		private static int[,] BinomialSecondAxis(bool[,] a, int[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (ncols != b.Length){
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[j]);
				}
			}
			return res;
		}
		/// <summary>
		/// Dispatcher for a bool vector on the left with an int matrix. The bool entries are always
		/// the left argument.
		/// </summary>
		public static int[,] Binomial(bool[] a, int[,] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// Row i of b takes a[i] as its left operand; a one-element a is applied to every cell.
		/// </summary>
		public static int[,] BinomialFirstAxis(bool[] a, int[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (nrows != a.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i], b[i, j]);
				}
			}
			return res;
		}
		/// <summary>
		/// Column j of b takes a[j] as its left operand.
		/// </summary>
		public static int[,] BinomialSecondAxis(bool[] a, int[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (ncols != a.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[j], b[i, j]);
				}
			}
			return res;
		}
		public static int[,] Binomial(bool a, int[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a, b[i, j]);
				}
			}
			return res;
		}
		public static int[,] Binomial(bool[,] a, int b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b);
				}
			}
			return res;
		}
		/// <summary>
		/// Bool matrix against int matrix, with equal shapes or a 1x1 side. The result is an int
		/// matrix with the shape of the larger operand.
		/// </summary>
		public static int[,] Binomial(bool[,] a, int[,] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			int nrows2;
			int ncols2;
			GetMatBounds(b, out nrows2, out ncols2);
			if (nrows != nrows2 || ncols != ncols2){
				if (nrows == 1 && ncols == 1){
					return Binomial(a[0, 0], b);
				} else if (nrows2 == 1 && ncols2 == 1){
					return Binomial(a, b[0, 0]);
				} else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[i, j]);
				}
			}
			return res;
		}
		/// <summary>
		/// The converted bool is cast to double, so both arguments reach InternalBinomial as
		/// doubles. Every bool-with-double overload below therefore returns double values.
		/// </summary>
		public static double Binomial(bool a, double b){
			return InternalBinomial((double)ToAplBool(a), b);
		}
		public static double[] Binomial(bool a, double[] b){
			double[] res = new double[b.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a, b[i]);
			}
			return res;
		}
		public static double[] Binomial(bool[] a, double b){
			double[] res = new double[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b);
			}
			return res;
		}
		/// <summary>
		/// Double-valued counterpart of the vector rules: indexed pairing for equal lengths,
		/// broadcast for a length-1 side, an exception otherwise.
		/// </summary>
		public static double[] Binomial(bool[] a, double[] b){
			if (a.Length != b.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}

			double[] res = new double[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b[i]);
			}
			return res;
		}
		/// <summary>
		/// Axis 1 pairs b[i] with row i of the bool matrix, and axis 2 pairs b[j] with column j.
		/// The result is a double matrix shaped like a.
		/// </summary>
		public static double[,] Binomial(bool[,] a, double[] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// For a 2x2 a and b = {0.5, 2.0}, row 0 uses 0.5 and row 1 uses 2.0.
		/// </summary>
		private static double[,] BinomialFirstAxis(bool[,] a, double[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (nrows != b.Length){
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[i]);
				}
			}
			return res;
		}
		/// <summary>
		/// b[j] serves all of column j; a one-element b is used for every cell instead.
		/// </summary>
		private static double[,] BinomialSecondAxis(bool[,] a, double[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (ncols != b.Length){
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[j]);
				}
			}
			return res;
		}
		public static double[,] Binomial(bool[] a, double[,] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] (a bool) is the left operand for row i of the double matrix b.
		/// </summary>
		public static double[,] BinomialFirstAxis(bool[] a, double[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (nrows != a.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i], b[i, j]);
				}
			}
			return res;
		}
		/// <summary>
		/// a[j] is the left operand for column j of b; the lengths must agree unless a has one
		/// element.
		/// </summary>
		public static double[,] BinomialSecondAxis(bool[] a, double[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (ncols != a.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[j], b[i, j]);
				}
			}
			return res;
		}
		public static double[,] Binomial(bool a, double[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a, b[i, j]);
				}
			}
			return res;
		}
		public static double[,] Binomial(bool[,] a, double b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b);
				}
			}
			return res;
		}
		/// <summary>
		/// A 1x1 a is expanded first; otherwise a 1x1 b is used as a scalar; any other shape
		/// mismatch throws.
		/// </summary>
		public static double[,] Binomial(bool[,] a, double[,] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			int nrows2;
			int ncols2;
			GetMatBounds(b, out nrows2, out ncols2);
			if (nrows != nrows2 || ncols != ncols2){
				if (nrows == 1 && ncols == 1){
					return Binomial(a[0, 0], b);
				} else if (nrows2 == 1 && ncols2 == 1){
					return Binomial(a, b[0, 0]);
				} else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[i, j]);
				}
			}
			return res;
		}
		/// <summary>
		/// Here the int is the left argument and the converted bool the right, the reverse of
		/// Binomial(bool, int). Swapping the operands can change the result.
		/// </summary>
		public static int Binomial(int a, bool b){
			return InternalBinomial(a, ToAplBool(b));
		}
		public static int[] Binomial(int a, bool[] b){
			int[] res = new int[b.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a, b[i]);
			}
			return res;
		}
		public static int[] Binomial(int[] a, bool b){
			int[] res = new int[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b);
			}
			return res;
		}
		/// <summary>
		/// The int entries stay on the left in every pairing, including the broadcast paths.
		/// </summary>
		public static int[] Binomial(int[] a, bool[] b){
			if (a.Length != b.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}

			int[] res = new int[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b[i]);
			}
			return res;
		}
		/// <summary>
		/// Axis 1 matches the bool vector to the rows of the int matrix, and axis 2 to its columns.
		/// </summary>
		public static int[,] Binomial(int[,] a, bool[] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// For a 2x3 a and b = {true, false}, row 0 uses true and row 1 uses false.
		/// </summary>
		private static int[,] BinomialFirstAxis(int[,] a, bool[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (nrows != b.Length){
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[i]);
				}
			}
			return res;
		}
		/// <summary>
		/// b[j] applies to column j, so a 2x3 a needs a three-element b unless b has one element.
		/// </summary>
		private static int[,] BinomialSecondAxis(int[,] a, bool[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (ncols != b.Length){
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[j]);
				}
			}
			return res;
		}
		/// <summary>
		/// Int vector on the left, bool matrix on the right. Axis values other than 1 or 2 throw.
		/// </summary>
		public static int[,] Binomial(int[] a, bool[,] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] is the left operand for every element of row i of b.
		/// </summary>
		public static int[,] BinomialFirstAxis(int[] a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (nrows != a.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i], b[i, j]);
				}
			}
			return res;
		}
		/// <summary>
		/// a[j] is the left operand for every element of column j of b.
		/// </summary>
		public static int[,] BinomialSecondAxis(int[] a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (ncols != a.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[j], b[i, j]);
				}
			}
			return res;
		}
		public static int[,] Binomial(int a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a, b[i, j]);
				}
			}
			return res;
		}
		public static int[,] Binomial(int[,] a, bool b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b);
				}
			}
			return res;
		}
		/// <summary>
		/// The exact-shape-or-1x1 rule applies, with int elements on the left and bools on the
		/// right.
		/// </summary>
		public static int[,] Binomial(int[,] a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			int nrows2;
			int ncols2;
			GetMatBounds(b, out nrows2, out ncols2);
			if (nrows != nrows2 || ncols != ncols2){
				if (nrows == 1 && ncols == 1){
					return Binomial(a[0, 0], b);
				} else if (nrows2 == 1 && ncols2 == 1){
					return Binomial(a, b[0, 0]);
				} else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[i, j]);
				}
			}
			return res;
		}
		/// <summary>
		/// The bool on the right is converted and cast to double, so the call returns a double.
		/// </summary>
		public static double Binomial(double a, bool b){
			return InternalBinomial(a, (double)ToAplBool(b));
		}
		public static double[] Binomial(double a, bool[] b){
			double[] res = new double[b.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a, b[i]);
			}
			return res;
		}
		public static double[] Binomial(double[] a, bool b){
			double[] res = new double[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b);
			}
			return res;
		}
		/// <summary>
		/// Vector rules as before; the double entries stay on the left.
		/// </summary>
		public static double[] Binomial(double[] a, bool[] b){
			if (a.Length != b.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}

			double[] res = new double[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b[i]);
			}
			return res;
		}
		/// <summary>
		/// Double matrix with a bool vector. Axis 1 uses b[i] per row, axis 2 uses b[j] per column.
		/// </summary>
		public static double[,] Binomial(double[,] a, bool[] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// Every element of row i is combined with b[i]; the result is shaped like a.
		/// </summary>
		private static double[,] BinomialFirstAxis(double[,] a, bool[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (nrows != b.Length){
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[i]);
				}
			}
			return res;
		}
		/// <summary>
		/// Every element of column j is combined with b[j].
		/// </summary>
		private static double[,] BinomialSecondAxis(double[,] a, bool[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (ncols != b.Length){
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[j]);
				}
			}
			return res;
		}
		/// <summary>
		/// Double vector on the left with a bool matrix. The axis is checked before any shape.
		/// </summary>
		public static double[,] Binomial(double[] a, bool[,] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[i] feeds row i of b. A one-element a is broadcast, and any other mismatch throws.
		/// </summary>
		public static double[,] BinomialFirstAxis(double[] a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (nrows != a.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i], b[i, j]);
				}
			}
			return res;
		}
		/// <summary>
		/// a[j] feeds column j of b.
		/// </summary>
		public static double[,] BinomialSecondAxis(double[] a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			if (ncols != a.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[j], b[i, j]);
				}
			}
			return res;
		}
		public static double[,] Binomial(double a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(b, out nrows, out ncols);
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a, b[i, j]);
				}
			}
			return res;
		}
		public static double[,] Binomial(double[,] a, bool b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b);
				}
			}
			return res;
		}
		/// <summary>
		/// Equal shapes are combined cell by cell, and a 1x1 operand on either side becomes a
		/// scalar.
		/// </summary>
		public static double[,] Binomial(double[,] a, bool[,] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			int nrows2;
			int ncols2;
			GetMatBounds(b, out nrows2, out ncols2);
			if (nrows != nrows2 || ncols != ncols2){
				if (nrows == 1 && ncols == 1){
					return Binomial(a[0, 0], b);
				} else if (nrows2 == 1 && ncols2 == 1){
					return Binomial(a, b[0, 0]);
				} else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			double[,] res = new double[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[i, j]);
				}
			}
			return res;
		}
		/// <summary>
		/// Plain int pair passed straight to InternalBinomial; the int-only array overloads below
		/// reduce to this call.
		/// </summary>
		public static int Binomial(int a, int b){
			return InternalBinomial(a, b);
		}
		public static int[] Binomial(int a, int[] b){
			int[] res = new int[b.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a, b[i]);
			}
			return res;
		}
		public static int[] Binomial(int[] a, int b){
			int[] res = new int[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b);
			}
			return res;
		}
		/// <summary>
		/// Example: a = {5} with b = {0, 1, 2} broadcasts 5 as the left operand of all three
		/// results, and lengths 2 and 3 throw.
		/// </summary>
		public static int[] Binomial(int[] a, int[] b){
			if (a.Length != b.Length){
				if (a.Length == 1){
					return Binomial(a[0], b);
				}
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("a.length != b.Length");
			}

			int[] res = new int[a.Length];
			for (int i = 0; i < res.Length; i++){
				res[i] = Binomial(a[i], b[i]);
			}
			return res;
		}
		/// <summary>
		/// Int matrix with an int vector. Axis 1 pairs b[i] with row i, and axis 2 pairs b[j] with
		/// column j.
		/// </summary>
		public static int[,] Binomial(int[,] a, int[] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// For a 3x2 a, b must have 3 entries, and res[2,0] = Binomial(a[2,0], b[2]).
		/// </summary>
		private static int[,] BinomialFirstAxis(int[,] a, int[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (nrows != b.Length){
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[i]);
				}
			}
			return res;
		}
		/// <summary>
		/// For a 3x2 a, b must have 2 entries, and res[2,0] = Binomial(a[2,0], b[0]).
		/// </summary>
		private static int[,] BinomialSecondAxis(int[,] a, int[] b){
			int nrows;
			int ncols;
			GetMatBounds(a, out nrows, out ncols);
			if (ncols != b.Length){
				if (b.Length == 1){
					return Binomial(a, b[0]);
				}
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			int[,] res = new int[nrows, ncols];
			for (int i = 0; i < nrows; i++){
				for (int j = 0; j < ncols; j++){
					res[i, j] = Binomial(a[i, j], b[j]);
				}
			}
			return res;
		}
		/// <summary>
		/// Int vector on the left with an int matrix. As with every dispatcher here, the axis is
		/// validated before any bounds are read.
		/// </summary>
		public static int[,] Binomial(int[] a, int[,] b, int axis){
			switch (axis){
				case 1:
					return BinomialFirstAxis(a, b);
				case 2:
					return BinomialSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
	}
}
