/*
 * Elementwise division over scalars, vectors and matrices that mix bool, int and double operands,
 * always giving double results in newly allocated arrays while only reading the inputs. Every
 * array overload loops over its output and makes one scalar Divide call per element; the scalar
 * overloads shown divide in double arithmetic, so a zero divisor gives an infinity or NaN rather
 * than an exception. Operands of equal shape pair by position, and a one-element vector or 1x1
 * matrix is broadcast by handing off to the matching scalar-with-array overload. The axis
 * overloads pair each vector entry with a matrix row (axis 1) or column (axis 2), and a shape
 * mismatch that cannot be broadcast throws Exception.
 */
using System;

namespace Garvirel {
	internal sealed partial class SharpArrays {

	/// <summary>
	/// a[r] is the dividend for every entry in row r of b, so a needs one entry per row; for a =
	/// {true, false} and a 2x3 b, c[1, 2] = Divide(false, b[1, 2]).
	/// </summary>
	public static double[,] DivideFirstAxis(bool[] a, int[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bR != a.Length) {
			// Only a one-element a is broadcast, whatever b's row count; a longer a against a
			// one-row b, or an empty a against a b with rows, throws.
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of rows in b.");
		}
		// The result takes b's shape; when b has zero rows and a is empty the loops never run and
		// an empty 0-by-bC matrix is returned.
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Column form of the method above: a[c] is the dividend for all of column c, so with a of
	/// length 3 and a 2x3 b, c[1, 2] = Divide(a[2], b[1, 2]).
	/// </summary>
	public static double[,] DivideSecondAxis(bool[] a, int[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bC != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of columns in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Scalar bool over an int matrix; the one-element fallbacks in the two methods above and the
	/// 1x1 fallback for a in the matrix-by-matrix overload below all land here.
	/// </summary>
	public static double[,] Divide(bool a, int[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a, b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Matrix dividend with a single int divisor; reached from the matrix-by-matrix overload below
	/// when b is 1x1.
	/// </summary>
	public static double[,] Divide(bool[,] a, int b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b);
			}
		}
		return c;
	}

	/// <summary>
	/// Divides two matrices entry by entry when their shapes agree.
	/// </summary>
	public static double[,] Divide(bool[,] a, int[,] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		int bR, bC; GetMatBounds(b, out bR, out bC);
		// On a mismatch, a 1x1 side is treated as a scalar, with a tested first; for a 1x1 a and a
		// 2x3 b the result is 2x3 with each entry Divide(a[0,0], b[r, c]). A 2x3 a with a 3x2 b
		// throws even though the entry counts match.
		if (aR != bR || aC != bC) {
			if (aR == 1 && aC == 1) {
				return Divide(a[0,0], b);
			}
			if (bR == 1 && bC == 1) {
				return Divide(a, b[0,0]);
			}
			throw new Exception("a and b are not the same shape.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// The bool goes through ToAplBool and is divided by the double b.
	/// </summary>
	public static double Divide(bool a, double b) {
		return ToAplBool(a) / b;
	}

	/// <summary>
	/// Scalar dividend spread over each divisor; an empty b gives an empty result. Used as the
	/// broadcast target when the bool vector below has one entry.
	/// </summary>
	public static double[] Divide(bool a, double[] b) {
		double[] c = new double[b.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a, b[i]);
		}
		return c;
	}

	public static double[] Divide(bool[] a, double b) {
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b);
		}
		return c;
	}

	/// <summary>
	/// Equal lengths pair elements by index. With a = {true} and b of length 3 the first fallback
	/// gives a length-3 result; a one-element a against an empty b returns an empty array instead
	/// of throwing, and any other mismatch throws.
	/// </summary>
	public static double[] Divide(bool[] a, double[] b) {
		if (a.Length != b.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("a.length != b.Length");
		}
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b[i]);
		}
		return c;
	}

	/// <summary>
	/// axis 1 pairs b with the rows of a and axis 2 with its columns; any other value falls out of
	/// the switch and throws.
	/// </summary>
	public static double[,] Divide(bool[,] a, double[] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis must be 1 or 2");
	}

	/// <summary>
	/// b[r] divides every entry of row r of a, so b needs one entry per row; a one-element b
	/// becomes a single divisor for the whole matrix.
	/// </summary>
	private static double[,] DivideFirstAxis(bool[,] a, double[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aR != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not equal the number of rows in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// b[c] divides every entry of column c, so for a 2x3 a, b must have three entries or exactly
	/// one.
	/// </summary>
	private static double[,] DivideSecondAxis(bool[,] a, double[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aC != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not match the number of columns in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Here the vector is the dividend; axis chooses whether a is matched to the rows or the
	/// columns of b.
	/// </summary>
	public static double[,] Divide(bool[] a, double[,] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis is not 1 or 2");
	}

	/// <summary>
	/// Only a one-element a is broadcast; a one-row b paired with a longer a has mismatched lengths
	/// and throws.
	/// </summary>
	public static double[,] DivideFirstAxis(bool[] a, double[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bR != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of rows in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// a[c] is the dividend for column c, so a.Length has to equal b's column count unless it is
	/// one.
	/// </summary>
	public static double[,] DivideSecondAxis(bool[] a, double[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bC != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of columns in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Broadcast target for the one-element fallbacks in the two methods above and for a 1x1 a in
	/// the matrix-by-matrix overload below.
	/// </summary>
	public static double[,] Divide(bool a, double[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a, b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Reached when b has one entry in either bool-matrix axis helper, and when b is 1x1 in the
	/// matrix-by-matrix overload below.
	/// </summary>
	public static double[,] Divide(bool[,] a, double b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b);
			}
		}
		return c;
	}

	/// <summary>
	/// Uses the same shape rule as the bool-by-int matrix overload; two 1x1 matrices have equal
	/// shapes and go through the normal loop.
	/// </summary>
	public static double[,] Divide(bool[,] a, double[,] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (aR != bR || aC != bC) {
			if (aR == 1 && aC == 1) {
				return Divide(a[0,0], b);
			}
			if (bR == 1 && bC == 1) {
				return Divide(a, b[0,0]);
			}
			throw new Exception("a and b are not the same shape.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// a is cast to double first, so the division is never integer division.
	/// </summary>
	public static double Divide(int a, bool b) {
		return (double)a / ToAplBool(b);
	}

	/// <summary>
	/// Scalar int over each bool; reached from the vector overload below when a has one entry.
	/// </summary>
	public static double[] Divide(int a, bool[] b) {
		double[] c = new double[b.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a, b[i]);
		}
		return c;
	}

	public static double[] Divide(int[] a, bool b) {
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b);
		}
		return c;
	}

	/// <summary>
	/// Same length rules as the bool-by-double vectors: equal lengths pair by index, a one-element
	/// side is broadcast, any other mismatch throws.
	/// </summary>
	public static double[] Divide(int[] a, bool[] b) {
		if (a.Length != b.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("a.length != b.Length");
		}
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b[i]);
		}
		return c;
	}

	/// <summary>
	/// axis 1 matches b against the rows of a, axis 2 against its columns; other values throw.
	/// </summary>
	public static double[,] Divide(int[,] a, bool[] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis must be 1 or 2");
	}

	/// <summary>
	/// Each entry of row r is divided by b[r]; for a 3x2 a, b must have three entries unless it has
	/// exactly one.
	/// </summary>
	private static double[,] DivideFirstAxis(int[,] a, bool[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aR != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not equal the number of rows in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// b[c] is the divisor for all of column c, so b.Length is checked against a's column count.
	/// </summary>
	private static double[,] DivideSecondAxis(int[,] a, bool[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aC != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not match the number of columns in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Vector-dividend dispatcher; same axis numbering as the one above.
	/// </summary>
	public static double[,] Divide(int[] a, bool[,] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis is not 1 or 2");
	}

	/// <summary>
	/// a[r] is the dividend for row r of b; a length that is neither one nor the row count throws
	/// before any output is allocated.
	/// </summary>
	public static double[,] DivideFirstAxis(int[] a, bool[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bR != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of rows in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// a[c] is the dividend for column c; for a 2x2 b and a = {6, 9}, c[0, 1] = Divide(9, b[0, 1]).
	/// </summary>
	public static double[,] DivideSecondAxis(int[] a, bool[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bC != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of columns in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Scalar int over a bool matrix; target of the one-element fallbacks from the two methods
	/// above and of the 1x1 fallback for a below.
	/// </summary>
	public static double[,] Divide(int a, bool[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a, b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Int matrix over one bool; reached from both axis helpers when b has one entry and from the
	/// 1x1 fallback for b below.
	/// </summary>
	public static double[,] Divide(int[,] a, bool b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b);
			}
		}
		return c;
	}

	/// <summary>
	/// For a 2x3 a and a 1x1 b, the second fallback gives c[r, c] = Divide(a[r, c], b[0,0]); a 2x3
	/// a with a 3x2 b throws.
	/// </summary>
	public static double[,] Divide(int[,] a, bool[,] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (aR != bR || aC != bC) {
			if (aR == 1 && aC == 1) {
				return Divide(a[0,0], b);
			}
			if (bR == 1 && bC == 1) {
				return Divide(a, b[0,0]);
			}
			throw new Exception("a and b are not the same shape.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// The double dividend is divided by the result of ToAplBool on the bool divisor.
	/// </summary>
	public static double Divide(double a, bool b) {
		return a / ToAplBool(b);
	}

	public static double[] Divide(double a, bool[] b) {
		double[] c = new double[b.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a, b[i]);
		}
		return c;
	}

	public static double[] Divide(double[] a, bool b) {
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b);
		}
		return c;
	}

	/// <summary>
	/// For a = {1.5, 3} and a one-element b, the second fallback divides each entry of a by b[0];
	/// lengths 2 and 3 throw.
	/// </summary>
	public static double[] Divide(double[] a, bool[] b) {
		if (a.Length != b.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("a.length != b.Length");
		}
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b[i]);
		}
		return c;
	}

	/// <summary>
	/// Dispatcher for a double matrix over a bool vector; axis 1 is rows, axis 2 is columns.
	/// </summary>
	public static double[,] Divide(double[,] a, bool[] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis must be 1 or 2");
	}

	/// <summary>
	/// b's length is checked against a's row count, not its column count, since b[r] is the divisor
	/// for row r.
	/// </summary>
	private static double[,] DivideFirstAxis(double[,] a, bool[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aR != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not equal the number of rows in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// For a 2x3 a, b must have three entries or exactly one; b[c] then divides all of column c.
	/// </summary>
	private static double[,] DivideSecondAxis(double[,] a, bool[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aC != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not match the number of columns in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Vector-dividend dispatcher; the axis value is only checked after the switch, so an invalid
	/// one reaches the throw.
	/// </summary>
	public static double[,] Divide(double[] a, bool[,] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis is not 1 or 2");
	}

	/// <summary>
	/// a[r] is the dividend for each entry in row r of b; a single-entry a is broadcast over all of
	/// b.
	/// </summary>
	public static double[,] DivideFirstAxis(double[] a, bool[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bR != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of rows in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// a[c] is the dividend for each entry in column c of b.
	/// </summary>
	public static double[,] DivideSecondAxis(double[] a, bool[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bC != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of columns in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Scalar double over a bool matrix; reached from the two methods above and from the 1x1
	/// fallback for a below.
	/// </summary>
	public static double[,] Divide(double a, bool[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a, b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Double matrix over one bool; target of the one-element fallbacks in both axis helpers and of
	/// the 1x1 fallback for b below.
	/// </summary>
	public static double[,] Divide(double[,] a, bool b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b);
			}
		}
		return c;
	}

	/// <summary>
	/// Equal shapes pair by position, a 1x1 side becomes a scalar with a tested first, and anything
	/// else throws.
	/// </summary>
	public static double[,] Divide(double[,] a, bool[,] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (aR != bR || aC != bC) {
			if (aR == 1 && aC == 1) {
				return Divide(a[0,0], b);
			}
			if (bR == 1 && bC == 1) {
				return Divide(a, b[0,0]);
			}
			throw new Exception("a and b are not the same shape.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// a is cast to double before dividing, so 7 / 2 gives 3.5 rather than 3, 7 / 0 gives positive
	/// infinity and 0 / 0 gives NaN, with no DivideByZeroException.
	/// </summary>
	public static double Divide(int a, int b) {
		return (double)a / b;
	}

	public static double[] Divide(int a, int[] b) {
		double[] c = new double[b.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a, b[i]);
		}
		return c;
	}

	public static double[] Divide(int[] a, int b) {
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b);
		}
		return c;
	}

	/// <summary>
	/// {6, 9} divided by {4, 3} gives {1.5, 3}; {6} with {4, 3} takes the first fallback and gives
	/// {1.5, 2}.
	/// </summary>
	public static double[] Divide(int[] a, int[] b) {
		if (a.Length != b.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("a.length != b.Length");
		}
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b[i]);
		}
		return c;
	}

	/// <summary>
	/// axis 1 divides row r by b[r], axis 2 divides column c by b[c]; other values throw.
	/// </summary>
	public static double[,] Divide(int[,] a, int[] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis must be 1 or 2");
	}

	/// <summary>
	/// For a = {{1, 2}, {3, 4}} and b = {2, 4}, row r is divided by b[r], giving c = {{0.5, 1},
	/// {0.75, 1}}.
	/// </summary>
	private static double[,] DivideFirstAxis(int[,] a, int[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aR != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not equal the number of rows in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// With the same a and b = {2, 4}, column c is divided by b[c], giving c = {{0.5, 0.5}, {1.5,
	/// 1}}.
	/// </summary>
	private static double[,] DivideSecondAxis(int[,] a, int[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aC != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not match the number of columns in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Vector-dividend form of the int dispatcher; a supplies the numerators.
	/// </summary>
	public static double[,] Divide(int[] a, int[,] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis is not 1 or 2");
	}

	/// <summary>
	/// a[r] over row r of b: a = {12, 6} with b = {{3, 4}, {2, 6}} gives {{4, 3}, {3, 1}}.
	/// </summary>
	public static double[,] DivideFirstAxis(int[] a, int[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bR != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of rows in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// a[c] over column c of b; a one-element a is broadcast over the whole matrix, and other
	/// mismatches throw.
	/// </summary>
	public static double[,] DivideSecondAxis(int[] a, int[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bC != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of columns in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Scalar int over an int matrix; reached from the one-element fallbacks of the two methods
	/// above and from the 1x1 fallback for a below.
	/// </summary>
	public static double[,] Divide(int a, int[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a, b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Int matrix over one int; target of the one-element fallbacks in both int axis helpers and of
	/// the 1x1 fallback for b below.
	/// </summary>
	public static double[,] Divide(int[,] a, int b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b);
			}
		}
		return c;
	}

	/// <summary>
	/// Every quotient is computed in double, so {{1, 3}} divided by {{2, 2}} gives {{0.5, 1.5}}.
	/// </summary>
	public static double[,] Divide(int[,] a, int[,] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (aR != bR || aC != bC) {
			if (aR == 1 && aC == 1) {
				return Divide(a[0,0], b);
			}
			if (bR == 1 && bC == 1) {
				return Divide(a, b[0,0]);
			}
			throw new Exception("a and b are not the same shape.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// a is widened to double, so 1 / 4.0 gives 0.25 and a zero b gives an infinity or NaN.
	/// </summary>
	public static double Divide(int a, double b) {
		return a / (double)b;
	}

	public static double[] Divide(int a, double[] b) {
		double[] c = new double[b.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a, b[i]);
		}
		return c;
	}

	public static double[] Divide(int[] a, double b) {
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b);
		}
		return c;
	}

	/// <summary>
	/// A one-element int a broadcasts over every double in b, a one-element b divides every entry
	/// of a, and any other mismatch throws.
	/// </summary>
	public static double[] Divide(int[] a, double[] b) {
		if (a.Length != b.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("a.length != b.Length");
		}
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b[i]);
		}
		return c;
	}

	/// <summary>
	/// axis 1 pairs b with rows of a, axis 2 with columns.
	/// </summary>
	public static double[,] Divide(int[,] a, double[] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis must be 1 or 2");
	}

	/// <summary>
	/// For a 2x3 int a and b = {2, 0.5}, row 0 is halved and row 1 is doubled, so c[1, 2] = a[1, 2]
	/// / 0.5.
	/// </summary>
	private static double[,] DivideFirstAxis(int[,] a, double[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aR != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not equal the number of rows in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// b[c] divides column c; b must have as many entries as a has columns, or exactly one.
	/// </summary>
	private static double[,] DivideSecondAxis(int[,] a, double[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aC != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not match the number of columns in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Here the int vector is the dividend and the double matrix the divisor.
	/// </summary>
	public static double[,] Divide(int[] a, double[,] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis is not 1 or 2");
	}

	/// <summary>
	/// a[r] is the dividend for row r of b, so a.Length must equal b's row count unless it is one.
	/// </summary>
	public static double[,] DivideFirstAxis(int[] a, double[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bR != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of rows in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// a[c] is the dividend for column c; a = {1, 2} with a 3x2 b gives c[2, 1] = 2 / b[2, 1].
	/// </summary>
	public static double[,] DivideSecondAxis(int[] a, double[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bC != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of columns in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Target of the one-element fallbacks in the two methods above and of the 1x1 fallback for a
	/// below.
	/// </summary>
	public static double[,] Divide(int a, double[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a, b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Reached from both int-matrix-by-double-vector axis helpers when b has one entry, and from
	/// the 1x1 fallback for b below.
	/// </summary>
	public static double[,] Divide(int[,] a, double b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b);
			}
		}
		return c;
	}

	/// <summary>
	/// Shapes must match unless one side is 1x1; a 1x1 a gives b's shape and a 1x1 b gives a's
	/// shape.
	/// </summary>
	public static double[,] Divide(int[,] a, double[,] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (aR != bR || aC != bC) {
			if (aR == 1 && aC == 1) {
				return Divide(a[0,0], b);
			}
			if (bR == 1 && bC == 1) {
				return Divide(a, b[0,0]);
			}
			throw new Exception("a and b are not the same shape.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// b is converted to double for the division, so 1.0 / 0 gives positive infinity rather than
	/// throwing.
	/// </summary>
	public static double Divide(double a, int b) {
		return (double)a / b;
	}

	public static double[] Divide(double a, int[] b) {
		double[] c = new double[b.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a, b[i]);
		}
		return c;
	}

	public static double[] Divide(double[] a, int b) {
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b);
		}
		return c;
	}

	/// <summary>
	/// A one-element a broadcasts over b, a one-element b over a, and any other length mismatch
	/// throws.
	/// </summary>
	public static double[] Divide(double[] a, int[] b) {
		if (a.Length != b.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("a.length != b.Length");
		}
		double[] c = new double[a.Length];
		for (int i = 0; i < c.Length; i++) {
			c[i] = Divide(a[i], b[i]);
		}
		return c;
	}

	/// <summary>
	/// Dispatcher for a double matrix over an int vector; axis 1 is rows, axis 2 is columns.
	/// </summary>
	public static double[,] Divide(double[,] a, int[] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis must be 1 or 2");
	}

	/// <summary>
	/// b[r] divides row r of a; for a 2x2 a = {{3, 6}, {4, 8}} and b = {3, 4}, c = {{1, 2}, {1,
	/// 2}}.
	/// </summary>
	private static double[,] DivideFirstAxis(double[,] a, int[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aR != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not equal the number of rows in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[rIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// b[c] divides column c of a, so b.Length is checked against a's column count.
	/// </summary>
	private static double[,] DivideSecondAxis(double[,] a, int[] b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		if (aC != b.Length) {
			if (b.Length == 1) {
				return Divide(a, b[0]);
			}
			throw new Exception("b.Length does not match the number of columns in a.");
		}
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b[cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Vector-dividend dispatcher for a double vector over an int matrix.
	/// </summary>
	public static double[,] Divide(double[] a, int[,] b, int axis) {
		switch (axis) {
		case 1: return DivideFirstAxis(a, b);
		case 2: return DivideSecondAxis(a, b);
		}
		throw new Exception("axis is not 1 or 2");
	}

	/// <summary>
	/// a[r] is the dividend for every entry in row r of b; a one-element a is broadcast to the
	/// whole matrix.
	/// </summary>
	public static double[,] DivideFirstAxis(double[] a, int[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bR != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of rows in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// a[c] is the dividend for every entry in column c of b; any length other than one or the
	/// column count throws.
	/// </summary>
	public static double[,] DivideSecondAxis(double[] a, int[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		if (bC != a.Length) {
			if (a.Length == 1) {
				return Divide(a[0], b);
			}
			throw new Exception("a.Length does not match the number of columns in b.");
		}
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[cIdx], b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Scalar double over an int matrix; target of the one-element fallbacks in the two methods
	/// above.
	/// </summary>
	public static double[,] Divide(double a, int[,] b) {
		int bR, bC; GetMatBounds(b, out bR, out bC);
		double[,] c = new double[bR, bC];
		for (int rIdx = 0; rIdx < bR; rIdx++) {
			for (int cIdx = 0; cIdx < bC; cIdx++) {
				c[rIdx, cIdx] = Divide(a, b[rIdx, cIdx]);
			}
		}
		return c;
	}

	/// <summary>
	/// Double matrix over one int; target of the one-element fallback in both
	/// double-matrix-by-int-vector axis helpers.
	/// </summary>
	public static double[,] Divide(double[,] a, int b) {
		int aR, aC; GetMatBounds(a, out aR, out aC);
		double[,] c = new double[aR, aC];
		for (int rIdx = 0; rIdx < aR; rIdx++) {
			for (int cIdx = 0; cIdx < aC; cIdx++) {
				c[rIdx, cIdx] = Divide(a[rIdx, cIdx], b);
			}
		}
		return c;
	}
}}
