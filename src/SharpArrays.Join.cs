/*
 * Builds new arrays by concatenating scalars, one-dimensional arrays, jagged arrays and
 * rectangular matrices of int, double, char and string. Join places the second operand after the
 * first: for matrices that means extra columns on the right, so row counts must agree. JoinFirst
 * stacks along the first dimension, adding rows below, so column counts must agree. A scalar
 * paired with a matrix is repeated down a whole column or across a whole row, and a vector must
 * match the dimension it fills, or a System.Exception is thrown before any output is allocated.
 * The mixed int and double overloads widen every int into a double result, and the matrix
 * overloads treat the two values from GetMatBounds as row and column counts.
 */
using System;

namespace Garvirel
{
	sealed internal partial class SharpArrays
	{
	/// <summary>
	/// Prepends a as a new first column of every row. Example: b is 2x3, so b1 becomes 4 and the
	/// output is 2x4; output[j,0] is a in both rows and b[1,2] moves to output[1,3]. If b has zero
	/// rows the output has zero rows, so a is stored nowhere.
	/// </summary>
	public static int[,] Join (int a, int[,] b)
	{
		int b0, b1;
		GetMatBounds (b, out b0, out b1);

		// From here b1 is the output width, not b's. The copy loop below therefore starts k at 1
		// and reads b[j, k-1], which keeps reads inside b's original columns.
		++b1;
		int[,] output = new int[b0, b1];

		for (int j=0; j<b0; ++j)
			output [j, 0] = a;

		for (int j=0; j<b0; ++j)
			for (int k=1; k<b1; ++k)
				output [j, k] = b[j, k-1];

		return output;
	}

	/// <summary>
	/// Prepends the vector a as a new first column: a[j] becomes the leftmost value of row j, and
	/// b's columns shift right by one.
	/// </summary>
	public static int[,] Join (int[] a, int[,] b)
	{
		int b0, b1;
		GetMatBounds (b, out b0, out b1);

		// The check runs before allocation. If a were shorter than the row count, the fill loop
		// would hit an index error partway through. If it were longer, its extra values would be
		// dropped without notice.
		if (a.Length != b0)
			throw new System.Exception("The length of a must match the number of rows in b.");

		++b1;
		int[,] output = new int[b0, b1];

		for (int j=0; j<b0; ++j)
			output [j, 0] = a[j];

		for (int j=0; j<b0; ++j)
			for (int k=1; k<b1; ++k)
				output [j, k] = b[j, k-1];

		return output;
	}

	/// <summary>
	/// Appends b as a new last column. Example: a is 3x2, so the output is 3x3 and column index a1
	/// = 2 holds b in every row.
	/// </summary>
	public static int[,] Join (int[,] a, int b)
	{
		int a0, a1;
		GetMatBounds (a, out a0, out a1);

		// Index a1 is one past a's last column, so the second loop writes exactly the added column
		// and never overwrites copied data.
		int[,] output = new int[a0, a1 + 1];

		for (int j=0; j<a0; ++j)
			for (int k=0; k<a1; ++k)
				output [j, k] = a[j, k];

		for (int j=0; j<a0; ++j)
			output [j, a1] = b;

		return output;
	}

	/// <summary>
	/// Appends the vector b as a new last column, one element per row: b[j] ends row j. The length
	/// must equal a's row count.
	/// </summary>
	public static int[,] Join (int[,] a, int[] b)
	{
		int a0, a1;
		GetMatBounds (a, out a0, out a1);

		if (b.Length != a0)
			throw new System.Exception("The length of b must match the number of rows in a.");

		int[,] output = new int[a0, a1 + 1];

		for (int j=0; j<a0; ++j)
			for (int k=0; k<a1; ++k)
				output [j, k] = a[j, k];

		for (int j=0; j<a0; ++j)
			output [j, a1] = b[j];

		return output;
	}

	/// <summary>
	/// Concatenates two vectors end to end. Example: a = {1,2} and b = {3}, so l is 2 and b[0]
	/// lands at output[2], giving {1,2,3}. Either input may be empty. A null input throws as soon
	/// as its Length is read.
	/// </summary>
	public static int[] Join (int[] a, int[] b)
	{
		int[] output = new int[a.Length + b.Length];

		int j;
		for (j=0; j<a.Length; ++j)
			output[j] = a[j];

		// l is the offset where b starts in the output. Without it, b would overwrite a's values
		// from index 0.
		int l = a.Length;
		for (int k=0; k<b.Length; ++k)
			output[k + l] = b[k];

		return output;
	}

	/// <summary>
	/// Concatenates the outer arrays only. Each output slot holds the same inner array reference as
	/// the input, so the rows are shared, not copied. A later change to an element of a row is seen
	/// through both the input and the output. Null rows pass through as null.
	/// </summary>
	public static int[][] Join (int[][] a, int[][] b)
	{
		int[][] output = new int[a.Length + b.Length][];

		int j;
		for (j=0; j<a.Length; ++j)
			output[j] = a[j];

		int l = a.Length;
		for (int k=0; k<b.Length; ++k)
			output[k + l] = b[k];

		return output;
	}

	/// <summary>
	/// Concatenates matrices side by side. Example: a is 2x3 and b is 2x1, so the output is 2x4 and
	/// b's single column lands at index a1 = 3.
	/// </summary>
	public static int[,] Join (int[,] a, int[,] b)
	{
		int a0, a1;
		GetMatBounds (a, out a0, out a1);

		int b0, b1;
		GetMatBounds (b, out b0, out b1);

		if (a0 != b0)
			throw new System.Exception("The number of rows in a and b must match.");

		int [,] output = new int[a0, a1 + b1];

		for (int j=0; j<a0; ++j)
			for (int k=0; k<a1; ++k)
				output [j, k] = a[j, k];

		// The loop bound b0 is safe for output rows only because the check above guarantees it
		// equals a0.
		for (int j=0; j<b0; ++j)
			for (int k=0; k<b1; ++k)
				output [j, a1+k] = b[j, k];

		return output;

	}

	/// <summary>
	/// For scalar and vector operands there is no row axis to distinguish, so the result is the
	/// same sequence either way. The call forwards to Join with the arguments in the same order.
	/// </summary>
	public static int[] JoinFirst (int a, int b)
	{
		return Join(a, b);
	}

	public static int[] JoinFirst (int a, int[] b)
	{
		return Join(a, b);
	}

	/// <summary>
	/// Prepends a as a new first row filled across every column. Example: b is 2x3, so the output
	/// is 3x3; row 0 is all a and b[1,2] moves to output[2,2].
	/// </summary>
	public static int[,] JoinFirst (int a, int[,] b)
	{
		int b0, b1;
		GetMatBounds (b, out b0, out b1);

		// b0 now counts output rows. The copy loop starts j at 1 and reads b[j-1, k] so that row 0
		// stays reserved for a.
		++b0;
		int[,] output = new int[b0, b1];

		for (int j=0; j<b1; ++j)
			output [0, j] = a;

		for (int j=1; j<b0; ++j)
			for (int k=0; k<b1; ++k)
				output [j, k] = b[j - 1, k];

		return output;
	}

	public static int[] JoinFirst (int[] a, int b)
	{
		return Join(a, b);
	}

	public static int[] JoinFirst (int[] a, int[] b)
	{
		return Join(a, b);
	}

	/// <summary>
	/// Prepends the vector a as row 0, so a must have one element per column of b. The check
	/// precedes allocation, and a mismatch throws without producing output.
	/// </summary>
	public static int[,] JoinFirst (int[] a, int[,] b)
	{
		int b0, b1;
		GetMatBounds (b, out b0, out b1);

		if (a.Length != b1)
			throw new System.Exception("The length of a must match the number of columns in b.");

		++b0;
		int[,] output = new int[b0, b1];

		for (int j=0; j<b1; ++j)
			output [0, j] = a[j];

		for (int j=1; j<b0; ++j)
			for (int k=0; k<b1; ++k)
				output [j, k] = b[j - 1, k];

		return output;
	}

	/// <summary>
	/// Appends b as a new last row. Row index a0 is one past a's final row, and every column of it
	/// receives b.
	/// </summary>
	public static int[,] JoinFirst (int[,] a, int b)
	{
		int a0, a1;
		GetMatBounds (a, out a0, out a1);

		int[,] output = new int[a0 + 1, a1];

		for (int j=0; j<a0; ++j)
			for (int k=0; k<a1; ++k)
				output [j, k] = a[j, k];

		for (int k=0; k<a1; ++k)
			output [a0, k] = b;

		return output;
	}

	/// <summary>
	/// Appends the vector b as a new bottom row: b[k] goes to output[a0, k]. Its length must equal
	/// a's column count.
	/// </summary>
	public static int[,] JoinFirst (int[,] a, int[] b)
	{
		int a0, a1;
		GetMatBounds (a, out a0, out a1);

		if (b.Length != a1)
			throw new System.Exception("The length of b must match the number of columns in a.");

		int[,] output = new int[a0 + 1, a1];

		for (int j=0; j<a0; ++j)
			for (int k=0; k<a1; ++k)
				output [j, k] = a[j, k];

		for (int k=0; k<a1; ++k)
			output [a0, k] = b[k];

		return output;
	}

	/// <summary>
	/// Stacks b below a. Example: a is 2x3 and b is 1x3, so the output is 3x3 and b's row lands at
	/// index a0 = 2. Column counts must match, but the row counts may differ.
	/// </summary>
	public static int[,] JoinFirst (int[,] a, int[,] b)
	{
		int a0, a1;
		GetMatBounds (a, out a0, out a1);

		int b0, b1;
		GetMatBounds (b, out b0, out b1);

		if (a1 != b1)
			throw new System.Exception("The number of columns in a and b must match.");

		int [,] output = new int[a0 + b0, a1];

		for (int j=0; j<a0; ++j)
			for (int k=0; k<a1; ++k)
				output [j, k] = a[j, k];

		// Each row of b is offset by a0, so a's rows stay at the top untouched.
		for (int j=0; j<b0; ++j)
			for (int k=0; k<b1; ++k)
				output [a0 + j, k] = b[j, k];

		return output;
	}

		/// <summary>
		/// Mixed int and double overloads begin here. The int operand is widened to double, and
		/// every int value converts exactly. Here the result is the two-element array {a, b}.
		/// </summary>
		public static double[] Join(int a, double b)
		{
			return new double[] {a,b};
		}

		/// <summary>
		/// Copies every int of a, widened, and then writes b into the final slot, index a.Length.
		/// If a is empty the result is just {b}.
		/// </summary>
		public static double[] Join(int[] a, double b)
		{
			double[] output = new double[a.Length + 1];
			for (int i = 0; i < a.Length; ++i)
				output[i] = a[i];
			output[output.Length - 1] = b;
			return output;
		}

		/// <summary>
		/// Index 0 is reserved for a, so b's elements are shifted up by one.
		/// </summary>
		public static double[] Join(int a, double[] b)
		{
			double[] output = new double[b.Length + 1];
			output[0] = a;
			for (int i = 0; i < b.Length; ++i)
				output[i + 1] = b[i];
			return output;
		}

		/// <summary>
		/// Same column-prepend layout as the int version, with a widened into each row's column 0
		/// of a double matrix.
		/// </summary>
		public static double[,] Join(int a, double[,] b)
		{
			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			++b1;
			double[,] output = new double[b0, b1];

			for (int j = 0; j < b0; ++j)
				output[j, 0] = a;

			for (int j = 0; j < b0; ++j)
				for (int k = 1; k < b1; ++k)
					output[j, k] = b[j, k - 1];

			return output;
		}

		/// <summary>
		/// a supplies column 0 of the result, one value per row, and must therefore have exactly as
		/// many elements as b has rows.
		/// </summary>
		public static double[,] Join(int[] a, double[,] b)
		{

			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			if (a.Length != b0)
				throw new System.Exception("The length of a must match the number of rows in b.");

			++b1;
			double[,] output = new double[b0, b1];

			for (int j = 0; j < b0; ++j)
				output[j, 0] = a[j];

			for (int j = 0; j < b0; ++j)
				for (int k = 1; k < b1; ++k)
					output[j, k] = b[j, k - 1];

			return output;
		}

		/// <summary>
		/// Widens every element of a into the double output, then fills the extra last column,
		/// index a1, with b.
		/// </summary>
		public static double[,] Join(int[,] a, double b)
		{
			{
				int a0, a1;
				GetMatBounds(a, out a0, out a1);

				double[,] output = new double[a0, a1 + 1];

				for (int j = 0; j < a0; ++j)
					for (int k = 0; k < a1; ++k)
						output[j, k] = a[j, k];

				for (int j = 0; j < a0; ++j)
					output[j, a1] = b;

				return output;
			}
		}

		/// <summary>
		/// The vector b becomes the last column. Its length must equal a's row count, checked
		/// before anything is allocated.
		/// </summary>
		public static double[,] Join(int[,] a, double[] b)
		{
			{
				int a0, a1;
				GetMatBounds(a, out a0, out a1);

				if (b.Length != a0)
					throw new System.Exception("The length of b must match the number of rows in a.");

				double[,] output = new double[a0, a1 + 1];

				for (int j = 0; j < a0; ++j)
					for (int k = 0; k < a1; ++k)
						output[j, k] = a[j, k];

				for (int j = 0; j < a0; ++j)
					output[j, a1] = b[j];

				return output;
			}
		}

		/// <summary>
		/// The int values occupy indices 0 to a.Length-1 as doubles, and b follows starting at
		/// index a.Length.
		/// </summary>
		public static double[] Join(int[] a, double[] b)
		{
			double[] output = new double[a.Length + b.Length];

			int j;
			for (j = 0; j < a.Length; ++j)
				output[j] = a[j];

			int l = a.Length;
			for (int k = 0; k < b.Length; ++k)
				output[k + l] = b[k];

			return output;
		}

		/// <summary>
		/// Side-by-side join producing doubles. a's ints are widened into columns 0 to a1-1, and
		/// b's values fill columns a1 onward.
		/// </summary>
		public static double[,] Join(int[,] a, double[,] b)
		{
			{
				int a0, a1;
				GetMatBounds(a, out a0, out a1);

				int b0, b1;
				GetMatBounds(b, out b0, out b1);

				if (a0 != b0)
					throw new System.Exception("The number of rows in a and b must match.");

				double[,] output = new double[a0, a1 + b1];

				for (int j = 0; j < a0; ++j)
					for (int k = 0; k < a1; ++k)
						output[j, k] = a[j, k];

				for (int j = 0; j < b0; ++j)
					for (int k = 0; k < b1; ++k)
						output[j, a1 + k] = b[j, k];

				return output;
			}
		}

		/// <summary>
		/// Forwards to Join, since a two-element vector has no separate row dimension.
		/// </summary>
		public static double[] JoinFirst(int a, double b)
		{
			return Join(a, b);
		}

		public static double[] JoinFirst(int a, double[] b)
		{
			return Join(a, b);
		}

		/// <summary>
		/// a fills all of row 0 of a double matrix, and b's rows shift down by one. A b with zero
		/// columns yields a matrix with one empty row.
		/// </summary>
		public static double[,] JoinFirst(int a, double[,] b)
		{
			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			++b0;
			double[,] output = new double[b0, b1];

			for (int j = 0; j < b1; ++j)
				output[0, j] = a;

			for (int j = 1; j < b0; ++j)
				for (int k = 0; k < b1; ++k)
					output[j, k] = b[j - 1, k];

			return output;
		}

		public static double[] JoinFirst(int[] a, double b)
		{
			return Join(a, b);
		}

		public static double[] JoinFirst(int[] a, double[] b)
		{
			return Join(a, b);
		}

		/// <summary>
		/// The length of a must equal b's column count because a becomes the complete first row.
		/// </summary>
		public static double[,] JoinFirst(int[] a, double[,] b)
		{
			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			if (a.Length != b1)
				throw new System.Exception("The length of a must match the number of columns in b.");

			++b0;
			double[,] output = new double[b0, b1];

			for (int j = 0; j < b1; ++j)
				output[0, j] = a[j];

			for (int j = 1; j < b0; ++j)
				for (int k = 0; k < b1; ++k)
					output[j, k] = b[j - 1, k];

			return output;
		}

		/// <summary>
		/// Copies a, widened, into the top a0 rows, then sets every column of the new bottom row to
		/// b.
		/// </summary>
		public static double[,] JoinFirst(int[,] a, double b)
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			double[,] output = new double[a0 + 1, a1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int k = 0; k < a1; ++k)
				output[a0, k] = b;

			return output;
		}

		/// <summary>
		/// The vector b forms the new bottom row, so its length must match a's column count.
		/// </summary>
		public static double[,] JoinFirst(int[,] a, double[] b)
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			if (b.Length != a1)
				throw new System.Exception("The length of b must match the number of columns in a.");

			double[,] output = new double[a0 + 1, a1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int k = 0; k < a1; ++k)
				output[a0, k] = b[k];

			return output;
		}

		/// <summary>
		/// Vertical stack into doubles: a's ints fill rows 0 to a0-1 and b's rows follow from a0.
		/// </summary>
		public static double[,] JoinFirst(int[,] a, double[,] b)
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			if (a1 != b1)
				throw new System.Exception("The number of columns in a and b must match.");

			double[,] output = new double[a0 + b0, a1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int j = 0; j < b0; ++j)
				for (int k = 0; k < b1; ++k)
					output[a0 + j, k] = b[j, k];

			return output;
		}


	//
	// Overloads for double/int combo
	//

	public static double[] Join(double a, int b)
		{
			// The double and int combination mirrors the previous section with the types of the
			// operands swapped. The int is widened, so this returns {a, b} as doubles.
			return new double[] { a, b };
		}

		public static double[] Join(double[] a, int b)
		{
			double[] output = new double[a.Length + 1];
			for (int i = 0; i < a.Length; ++i)
				output[i] = a[i];
			output[output.Length - 1] = b;
			return output;
		}

		/// <summary>
		/// Index 0 holds the double a, and each int of b is widened into positions 1 to b.Length.
		/// </summary>
		public static double[] Join(double a, int[] b)
		{
			double[] output = new double[b.Length + 1];
			output[0] = a;
			for (int i = 0; i < b.Length; ++i)
				output[i + 1] = b[i];
			return output;
		}

		/// <summary>
		/// Prepends the double a as column 0, while the int entries of b are widened into columns 1
		/// onward.
		/// </summary>
		public static double[,] Join(double a, int[,] b)
		{
			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			++b1;
			double[,] output = new double[b0, b1];

			for (int j = 0; j < b0; ++j)
				output[j, 0] = a;

			for (int j = 0; j < b0; ++j)
				for (int k = 1; k < b1; ++k)
					output[j, k] = b[j, k - 1];

			return output;
		}

		/// <summary>
		/// Each a[j] starts row j. The length check guarantees one value per row of b.
		/// </summary>
		public static double[,] Join(double[] a, int[,] b)
		{

			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			if (a.Length != b0)
				throw new System.Exception("The length of a must match the number of rows in b.");

			++b1;
			double[,] output = new double[b0, b1];

			for (int j = 0; j < b0; ++j)
				output[j, 0] = a[j];

			for (int j = 0; j < b0; ++j)
				for (int k = 1; k < b1; ++k)
					output[j, k] = b[j, k - 1];

			return output;
		}

		/// <summary>
		/// Copies the double matrix unchanged and appends the int b, widened, as the last column.
		/// </summary>
		public static double[,] Join(double[,] a, int b)
		{
			{
				int a0, a1;
				GetMatBounds(a, out a0, out a1);

				double[,] output = new double[a0, a1 + 1];

				for (int j = 0; j < a0; ++j)
					for (int k = 0; k < a1; ++k)
						output[j, k] = a[j, k];

				for (int j = 0; j < a0; ++j)
					output[j, a1] = b;

				return output;
			}
		}

		/// <summary>
		/// The int vector fills the new last column, one element per row, after the length check
		/// against a0.
		/// </summary>
		public static double[,] Join(double[,] a, int[] b)
		{
			{
				int a0, a1;
				GetMatBounds(a, out a0, out a1);

				if (b.Length != a0)
					throw new System.Exception("The length of b must match the number of rows in a.");

				double[,] output = new double[a0, a1 + 1];

				for (int j = 0; j < a0; ++j)
					for (int k = 0; k < a1; ++k)
						output[j, k] = a[j, k];

				for (int j = 0; j < a0; ++j)
					output[j, a1] = b[j];

				return output;
			}
		}

		/// <summary>
		/// Concatenates a double vector and an int vector. The ints are widened and placed starting
		/// at offset a.Length.
		/// </summary>
		public static double[] Join(double[] a, int[] b)
		{
			double[] output = new double[a.Length + b.Length];

			int j;
			for (j = 0; j < a.Length; ++j)
				output[j] = a[j];

			int l = a.Length;
			for (int k = 0; k < b.Length; ++k)
				output[k + l] = b[k];

			return output;
		}

		/// <summary>
		/// Requires equal row counts. The result has a1 + b1 columns, with b's widened ints on the
		/// right.
		/// </summary>
		public static double[,] Join(double[,] a, int[,] b)
		{
			{
				int a0, a1;
				GetMatBounds(a, out a0, out a1);

				int b0, b1;
				GetMatBounds(b, out b0, out b1);

				if (a0 != b0)
					throw new System.Exception("The number of rows in a and b must match.");

				double[,] output = new double[a0, a1 + b1];

				for (int j = 0; j < a0; ++j)
					for (int k = 0; k < a1; ++k)
						output[j, k] = a[j, k];

				for (int j = 0; j < b0; ++j)
					for (int k = 0; k < b1; ++k)
						output[j, a1 + k] = b[j, k];

				return output;
			}
		}

		public static double[] JoinFirst(double a, int b)
		{
			return Join(a, b);
		}

		public static double[] JoinFirst(double a, int[] b)
		{
			return Join(a, b);
		}

		/// <summary>
		/// Row 0 is filled with a, and b's int rows are widened into rows 1 through b0.
		/// </summary>
		public static double[,] JoinFirst(double a, int[,] b)
		{
			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			++b0;
			double[,] output = new double[b0, b1];

			for (int j = 0; j < b1; ++j)
				output[0, j] = a;

			for (int j = 1; j < b0; ++j)
				for (int k = 0; k < b1; ++k)
					output[j, k] = b[j - 1, k];

			return output;
		}

		public static double[] JoinFirst(double[] a, int b)
		{
			return Join(a, b);
		}

		public static double[] JoinFirst(double[] a, int[] b)
		{
			return Join(a, b);
		}

		/// <summary>
		/// a becomes the whole first row, so its length must equal b's column count.
		/// </summary>
		public static double[,] JoinFirst(double[] a, int[,] b)
		{
			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			if (a.Length != b1)
				throw new System.Exception("The length of a must match the number of columns in b.");

			++b0;
			double[,] output = new double[b0, b1];

			for (int j = 0; j < b1; ++j)
				output[0, j] = a[j];

			for (int j = 1; j < b0; ++j)
				for (int k = 0; k < b1; ++k)
					output[j, k] = b[j - 1, k];

			return output;
		}

		/// <summary>
		/// Adds one bottom row at index a0, with every entry set to the widened b.
		/// </summary>
		public static double[,] JoinFirst(double[,] a, int b)
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			double[,] output = new double[a0 + 1, a1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int k = 0; k < a1; ++k)
				output[a0, k] = b;

			return output;
		}

		/// <summary>
		/// Appends the int vector as the bottom row after checking it spans exactly a1 columns.
		/// </summary>
		public static double[,] JoinFirst(double[,] a, int[] b)
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			if (b.Length != a1)
				throw new System.Exception("The length of b must match the number of columns in a.");

			double[,] output = new double[a0 + 1, a1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int k = 0; k < a1; ++k)
				output[a0, k] = b[k];

			return output;
		}

		/// <summary>
		/// Stacks the widened int matrix b under a. Column counts must agree, while row counts may
		/// differ.
		/// </summary>
		public static double[,] JoinFirst(double[,] a, int[,] b)
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			if (a1 != b1)
				throw new System.Exception("The number of columns in a and b must match.");

			double[,] output = new double[a0 + b0, a1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int j = 0; j < b0; ++j)
				for (int k = 0; k < b1; ++k)
					output[a0 + j, k] = b[j, k];

			return output;
		}

	//
	// Overloads for double/double combo
	//


	public static double[] Join(double a, double b)
		{
			// The double and double overloads follow the same layouts as above, with no conversion
			// involved.
			return new double[] { a, b };
		}

		public static double[] Join(double[] a, double b)
		{
			// The new last slot, index a.Length, is filled with b after a is copied.
			double[] output = new double[a.Length + 1];
			for (int i = 0; i < a.Length; ++i)
				output[i] = a[i];
			output[output.Length - 1] = b;
			return output;
		}

		public static double[] Join(double a, double[] b)
		{
			double[] output = new double[b.Length + 1];
			output[0] = a;
			for (int i = 0; i < b.Length; ++i)
				output[i + 1] = b[i];
			return output;
		}

		/// <summary>
		/// The double a is placed in column 0 of each row. If b has no rows, the output has none
		/// either and a disappears.
		/// </summary>
		public static double[,] Join(double a, double[,] b)
		{
			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			++b1;
			double[,] output = new double[b0, b1];

			for (int j = 0; j < b0; ++j)
				output[j, 0] = a;

			for (int j = 0; j < b0; ++j)
				for (int k = 1; k < b1; ++k)
					output[j, k] = b[j, k - 1];

			return output;
		}

		/// <summary>
		/// Row j receives a[j] as its first value, followed by b's row j.
		/// </summary>
		public static double[,] Join(double[] a, double[,] b)
		{

			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			if (a.Length != b0)
				throw new System.Exception("The length of a must match the number of rows in b.");

			++b1;
			double[,] output = new double[b0, b1];

			for (int j = 0; j < b0; ++j)
				output[j, 0] = a[j];

			for (int j = 0; j < b0; ++j)
				for (int k = 1; k < b1; ++k)
					output[j, k] = b[j, k - 1];

			return output;
		}

		/// <summary>
		/// The output is one column wider than a, and that column, index a1, holds b in every row.
		/// </summary>
		public static double[,] Join(double[,] a, double b)
		{
			{
				int a0, a1;
				GetMatBounds(a, out a0, out a1);

				double[,] output = new double[a0, a1 + 1];

				for (int j = 0; j < a0; ++j)
					for (int k = 0; k < a1; ++k)
						output[j, k] = a[j, k];

				for (int j = 0; j < a0; ++j)
					output[j, a1] = b;

				return output;
			}
		}

		/// <summary>
		/// b supplies the new last column, so it needs one element per row of a.
		/// </summary>
		public static double[,] Join(double[,] a, double[] b)
		{
			{
				int a0, a1;
				GetMatBounds(a, out a0, out a1);

				if (b.Length != a0)
					throw new System.Exception("The length of b must match the number of rows in a.");

				double[,] output = new double[a0, a1 + 1];

				for (int j = 0; j < a0; ++j)
					for (int k = 0; k < a1; ++k)
						output[j, k] = a[j, k];

				for (int j = 0; j < a0; ++j)
					output[j, a1] = b[j];

				return output;
			}
		}

		/// <summary>
		/// Plain end-to-end concatenation: the result length is a.Length + b.Length, with b
		/// starting where a ends.
		/// </summary>
		public static double[] Join(double[] a, double[] b)
		{
			double[] output = new double[a.Length + b.Length];

			int j;
			for (j = 0; j < a.Length; ++j)
				output[j] = a[j];

			int l = a.Length;
			for (int k = 0; k < b.Length; ++k)
				output[k + l] = b[k];

			return output;
		}

		/// <summary>
		/// Joins outer arrays by reference only. Each inner double array is shared between the
		/// inputs and the output.
		/// </summary>
		public static double[][] Join(double[][] a, double[][] b)
		{
			double[][] output = new double[a.Length + b.Length][];

			int j;
			for (j=0; j<a.Length; ++j)
				output[j] = a[j];

			int l = a.Length;
			for (int k=0; k<b.Length; ++k)
				output[k + l] = b[k];

			return output;
		}

		/// <summary>
		/// Horizontal concatenation of double matrices. The shared row count is checked first, and
		/// b's columns start at index a1.
		/// </summary>
		public static double[,] Join(double[,] a, double[,] b)
		{
			{
				int a0, a1;
				GetMatBounds(a, out a0, out a1);

				int b0, b1;
				GetMatBounds(b, out b0, out b1);

				if (a0 != b0)
					throw new System.Exception("The number of rows in a and b must match.");

				double[,] output = new double[a0, a1 + b1];

				for (int j = 0; j < a0; ++j)
					for (int k = 0; k < a1; ++k)
						output[j, k] = a[j, k];

				for (int j = 0; j < b0; ++j)
					for (int k = 0; k < b1; ++k)
						output[j, a1 + k] = b[j, k];

				return output;
			}
		}

		public static double[] JoinFirst(double a, double b)
		{
			return Join(a, b);
		}

		public static double[] JoinFirst(double a, double[] b)
		{
			return Join(a, b);
		}

		/// <summary>
		/// The new first row is filled with a across all b1 columns, followed by b's rows moved
		/// down by one.
		/// </summary>
		public static double[,] JoinFirst(double a, double[,] b)
		{
			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			++b0;
			double[,] output = new double[b0, b1];
	
			for (int j=0; j<b1; ++j)
				output [0, j] = a;

			for (int j = 1; j < b0; ++j)
				for (int k = 0; k < b1; ++k)
					output[j, k] = b[j - 1, k];

			return output;
		}

		public static double[] JoinFirst(double[] a, double b)
		{
			return Join(a, b);
		}

		public static double[] JoinFirst(double[] a, double[] b)
		{
			return Join(a, b);
		}

		/// <summary>
		/// a must span exactly b's columns because it becomes row 0 in full.
		/// </summary>
		public static double[,] JoinFirst(double[] a, double[,] b)
		{
			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			if (a.Length != b1)
				throw new System.Exception("The length of a must match the number of columns in b.");

			++b0;
			double[,] output = new double[b0, b1];

			for (int j = 0; j < b1; ++j)
				output[0, j] = a[j];

			for (int j = 1; j < b0; ++j)
				for (int k = 0; k < b1; ++k)
					output[j, k] = b[j - 1, k];

			return output;
		}

		/// <summary>
		/// Appends b as a full bottom row at index a0.
		/// </summary>
		public static double[,] JoinFirst(double[,] a, double b)
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			double[,] output = new double[a0 + 1, a1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int k = 0; k < a1; ++k)
				output[a0, k] = b;

			return output;
		}

		/// <summary>
		/// The vector b becomes the bottom row, and its length is checked against a1 before the
		/// output is allocated.
		/// </summary>
		public static double[,] JoinFirst(double[,] a, double[] b)
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			if (b.Length != a1)
				throw new System.Exception("The length of b must match the number of columns in a.");

			double[,] output = new double[a0 + 1, a1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int k = 0; k < a1; ++k)
				output[a0, k] = b[k];

			return output;
		}

		/// <summary>
		/// Vertical stack of double matrices: a occupies rows 0 to a0-1 and b starts at row a0.
		/// </summary>
		public static double[,] JoinFirst(double[,] a, double[,] b)
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			if (a1 != b1)
				throw new System.Exception("The number of columns in a and b must match.");

			double[,] output = new double[a0 + b0, a1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int j = 0; j < b0; ++j)
				for (int k = 0; k < b1; ++k)
					output[a0 + j, k] = b[j, k];

			return output;
		}

	//
	// Overloads for char array
	//

	public static char[] Join(char[] a, char b)
	{
		// The char overloads repeat the same layouts. This one appends b after a's characters, so
		// an empty a gives a one-element array.
		char[] output = new char[a.Length + 1];
		for (int i = 0; i < a.Length; ++i)
			output[i] = a[i];
		output[output.Length - 1] = b;
		return output;
	}

	public static char[] Join(char a, char[] b)
	{
		// The result is one longer than b, with a at index 0 ahead of every character of b.
		char[] output = new char[b.Length + 1];
		output[0] = a;
		for (int i = 0; i < b.Length; ++i)
			output[i + 1] = b[i];
		return output;
	}

	/// <summary>
	/// Puts a at the start of every row, shifting b's columns right by one.
	/// </summary>
	public static char[,] Join(char a, char[,] b)
	{
		int b0, b1;
		GetMatBounds(b, out b0, out b1);

		++b1;
		char[,] output = new char[b0, b1];

		for (int j = 0; j < b0; ++j)
			output[j, 0] = a;

		for (int j = 0; j < b0; ++j)
			for (int k = 1; k < b1; ++k)
				output[j, k] = b[j, k - 1];

		return output;
	}

	/// <summary>
	/// a[j] becomes the first character of row j, so a needs exactly one element per row.
	/// </summary>
	public static char[,] Join(char[] a, char[,] b)
	{

		int b0, b1;
		GetMatBounds(b, out b0, out b1);

		if (a.Length != b0)
			throw new System.Exception("The length of a must match the number of rows in b.");

		++b1;
		char[,] output = new char[b0, b1];

		for (int j = 0; j < b0; ++j)
			output[j, 0] = a[j];

		for (int j = 0; j < b0; ++j)
			for (int k = 1; k < b1; ++k)
				output[j, k] = b[j, k - 1];

		return output;
	}

	/// <summary>
	/// Adds b as the last character of every row, at column index a1.
	/// </summary>
	public static char[,] Join(char[,] a, char b)
	{
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			char[,] output = new char[a0, a1 + 1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int j = 0; j < a0; ++j)
				output[j, a1] = b;

			return output;
		}
	}

	/// <summary>
	/// b supplies the last column, one character per row of a, with its length checked first.
	/// </summary>
	public static char[,] Join(char[,] a, char[] b)
	{
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			if (b.Length != a0)
				throw new System.Exception("The length of b must match the number of rows in a.");

			char[,] output = new char[a0, a1 + 1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int j = 0; j < a0; ++j)
				output[j, a1] = b[j];

			return output;
		}
	}

	/// <summary>
	/// Concatenates two char arrays, with b's characters beginning at offset a.Length.
	/// </summary>
	public static char[] Join(char[] a, char[] b)
	{
		char[] output = new char[a.Length + b.Length];

		int j;
		for (j = 0; j < a.Length; ++j)
			output[j] = a[j];

		int l = a.Length;
		for (int k = 0; k < b.Length; ++k)
			output[k + l] = b[k];

		return output;
	}

	/// <summary>
	/// Only the outer arrays are merged. Every inner char array is shared by reference with the
	/// input it came from.
	/// </summary>
	public static char[][] Join(char[][] a, char[][] b)
	{
		char[][] output = new char[a.Length + b.Length][];

		int j;
		for (j = 0; j < a.Length; ++j)
			output[j] = a[j];

		int l = a.Length;
		for (int k = 0; k < b.Length; ++k)
			output[k + l] = b[k];

		return output;
	}

	/// <summary>
	/// Side-by-side join of char matrices with equal row counts. b's columns begin at a1.
	/// </summary>
	public static char[,] Join(char[,] a, char[,] b)
	{
		{
			int a0, a1;
			GetMatBounds(a, out a0, out a1);

			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			if (a0 != b0)
				throw new System.Exception("The number of rows in a and b must match.");

			char[,] output = new char[a0, a1 + b1];

			for (int j = 0; j < a0; ++j)
				for (int k = 0; k < a1; ++k)
					output[j, k] = a[j, k];

			for (int j = 0; j < b0; ++j)
				for (int k = 0; k < b1; ++k)
					output[j, a1 + k] = b[j, k];

			return output;
		}
	}

	public static char[] JoinFirst(char a, char[] b)
	{
		// For a scalar and a vector, stacking first and joining give the same sequence, so this
		// returns Join(a, b) with a at index 0.
		return SharpArrays.Join(a, b);
	}

	/// <summary>
	/// Row 0 is filled with a, and b's rows move down by one. Example: b is 2x4, so the output is
	/// 3x4.
	/// </summary>
	public static char[,] JoinFirst(char a, char[,] b)
	{
		int b0, b1;
		GetMatBounds(b, out b0, out b1);

		++b0;
		char[,] output = new char[b0, b1];

		for (int j = 0; j < b1; ++j)
			output[0, j] = a;

		for (int j = 1; j < b0; ++j)
			for (int k = 0; k < b1; ++k)
				output[j, k] = b[j - 1, k];

		return output;
	}

	public static char[] JoinFirst(char[] a, char b)
	{
		return SharpArrays.Join(a, b);
	}

	public static char[] JoinFirst(char[] a, char[] b)
	{
		return SharpArrays.Join(a, b);
	}

	/// <summary>
	/// a becomes the first row and therefore must have one character per column of b.
	/// </summary>
	public static char[,] JoinFirst(char[] a, char[,] b)
	{
		int b0, b1;
		GetMatBounds(b, out b0, out b1);

		if (a.Length != b1)
			throw new System.Exception("The length of a must match the number of columns in b.");

		++b0;
		char[,] output = new char[b0, b1];

		for (int j = 0; j < b1; ++j)
			output[0, j] = a[j];

		for (int j = 1; j < b0; ++j)
			for (int k = 0; k < b1; ++k)
				output[j, k] = b[j - 1, k];

		return output;
	}

	/// <summary>
	/// Adds a bottom row, index a0, with every column set to b.
	/// </summary>
	public static char[,] JoinFirst(char[,] a, char b)
	{
		int a0, a1;
		GetMatBounds(a, out a0, out a1);

		char[,] output = new char[a0 + 1, a1];

		for (int j = 0; j < a0; ++j)
			for (int k = 0; k < a1; ++k)
				output[j, k] = a[j, k];

		for (int k = 0; k < a1; ++k)
			output[a0, k] = b;

		return output;
	}

	/// <summary>
	/// The vector b becomes the bottom row. Its length must equal a's column count.
	/// </summary>
	public static char[,] JoinFirst(char[,] a, char[] b)
	{
		int a0, a1;
		GetMatBounds(a, out a0, out a1);

		if (b.Length != a1)
			throw new System.Exception("The length of b must match the number of columns in a.");

		char[,] output = new char[a0 + 1, a1];

		for (int j = 0; j < a0; ++j)
			for (int k = 0; k < a1; ++k)
				output[j, k] = a[j, k];

		for (int k = 0; k < a1; ++k)
			output[a0, k] = b[k];

		return output;
	}

	/// <summary>
	/// Stacks char matrix b below a. Equal column counts are required, and the output has a0 + b0
	/// rows.
	/// </summary>
	public static char[,] JoinFirst(char[,] a, char[,] b)
	{
		int a0, a1;
		GetMatBounds(a, out a0, out a1);

		int b0, b1;
		GetMatBounds(b, out b0, out b1);

		if (a1 != b1)
			throw new System.Exception("The number of columns in a and b must match.");

		char[,] output = new char[a0 + b0, a1];

		for (int j = 0; j < a0; ++j)
			for (int k = 0; k < a1; ++k)
				output[j, k] = a[j, k];

		for (int j = 0; j < b0; ++j)
			for (int k = 0; k < b1; ++k)
				output[a0 + j, k] = b[j, k];

		return output;
	}




	//
	// Overloads for string array
	//

	public static string[] Join(string[] a, string b)
		{
			// The string overloads copy references, not characters. A null b is stored as a null
			// last element.
			string[] output = new string[a.Length + 1];
			for (int i = 0; i < a.Length; ++i)
				output[i] = a[i];
			output[output.Length - 1] = b;
			return output;
		}

		public static string[] Join(string a, string[] b)
		{
			// Index 0 receives a, which may be null, and b's strings follow at indices 1 to
			// b.Length.
			string[] output = new string[b.Length + 1];
			output[0] = a;
			for (int i = 0; i < b.Length; ++i)
				output[i + 1] = b[i];
			return output;
		}

		/// <summary>
		/// The same string reference a is placed in column 0 of every row, and b's entries shift
		/// right by one column.
		/// </summary>
		public static string[,] Join(string a, string[,] b)
		{
			int b0, b1;
			GetMatBounds(b, out b0, out b1);

			++b1;
			string[,] output = new string[b0, b1];

			for (int j = 0; j < b0; ++j)
				output[j, 0] = a;

			for (int j = 0; j < b0; ++j)
				for (int k = 1; k < b1; ++k)
					output[j, k] = b[j, k - 1];

			return output;
		}


	}
}
