/*
 * Computes APL-style elementwise addition, and subtraction for bool operands, over bool, int and
 * double scalars, vectors and two-dimensional arrays, with one overload for each pairing of
 * element type and rank. Every array overload builds a new result array and fills it by calling
 * the scalar overload for the matching element types, so the arithmetic itself happens only in the
 * scalar methods, and bool operands become numbers there through ToAplBool. Operands of the same
 * rank must have the same shape, except that a side with exactly one element is extended as a
 * scalar. The axis overloads choose whether a vector runs down the rows or across the columns of a
 * matrix. Shape and axis errors are thrown as plain System.Exception, and no input array is ever
 * written to.
 */
using System;

namespace Garvirel
{
	/// <summary>
	/// A class to help with operations that are intuitive in APL, but not in C#.
	/// </summary>
	/// <remarks>
	/// So really, this is just a bunch of overloaded methods.
	/// </remarks>
	internal sealed partial class SharpArrays
	{
		/// <summary>
		/// Passes both operands through ToAplBool and subtracts the results, so the difference of
		/// two bools comes back as an int rather than a bool.
		/// </summary>
		public static int Minus(bool a, bool b)
		{
			return ToAplBool(a) - ToAplBool(b);
		}
		/// <summary>
		/// Extends the scalar a across every element of b. An empty b gives an empty result, and a
		/// null b throws when its Length is read.
		/// </summary>
		public static int[] Minus(bool a, bool[] b)
		{
			int[] ret = new int[b.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Minus(a, b[i]);
			}
			return ret;
		}
		/// <summary>
		/// Mirror of the overload above with the scalar on the right, so a's elements stay the
		/// minuends.
		/// </summary>
		public static int[] Minus(bool[] a, bool b)
		{
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Minus(a[i], b);
			}
			return ret;
		}
		/// <summary>
		/// Elementwise subtraction of two vectors. Their lengths must match unless one of them has
		/// exactly one element, which is then treated as a scalar.
		/// </summary>
		public static int[] Minus(bool[] a, bool[] b)
		{
			if(a.Length != b.Length)
			{
				// a is tested first. Lengths 1 and 0 therefore give an empty result, and lengths 0
				// and 1 also give an empty result through the next branch.
				if(a.Length == 1)
				{
					return Minus(a[0], b);
				}
				else if(b.Length == 1)
				{
					return Minus(a, b[0]);
				}
				else
				{
					// Any other mismatch, such as lengths 2 and 3, throws a plain Exception rather
					// than an ArgumentException, so a caller catching only a narrower type will
					// not see it.
					throw new Exception("a.length != b.Length");
				}
			}
			// The lengths are equal at this point, so one index i serves both arrays. Two
			// one-element arrays also take this path.
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Minus(a[i], b[i]);
			}
			return ret;
		}
		#region bool
		/// <summary>
		/// Adds the bool a to every cell of b through the per-element bool-and-double overload and
		/// returns a new double matrix with b's shape.
		/// </summary>
		public static double[,] Plus(bool a, double[,] b)
		{
			int rows;
			int cols;
			// GetMatBounds returns the row and column counts through out parameters. They size the
			// result and bound both loops, so a matrix with zero rows or zero columns gives an
			// empty result.
			GetMatBounds(b, out rows, out cols);
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a, b[r, c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Matrix-on-the-left counterpart: each bool cell of a is added to the same double b.
		/// </summary>
		public static double[,] Plus(bool[,] a, double b)
        {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] ret = new double[rows, cols];
            for(int r = 0; r < rows; r++)
            {
                for(int c = 0; c < cols; c++)
                    ret[r, c] = Plus(a[r, c], b);
            }
            return ret;
        }

        /// <summary>
        /// Elementwise sum of two matrices of equal shape, where a 1-by-1 matrix on either side is
        /// extended as a scalar.
        /// </summary>
        public static double[,] Plus(bool[,] a, double[,] b)
        {
            int arows, acols, brows, bcols;
            GetMatBounds(a, out arows, out acols);
            GetMatBounds(b, out brows, out bcols);
            // Shapes are compared one dimension at a time. A 1-by-3 and a 3-by-1 matrix do not
            // match, and since neither is 1-by-1 the call throws, so a row or column matrix is
            // never stretched along one dimension.
            if(arows != brows || acols != bcols)
            {
                // The 1-by-1 test on a runs first. A 1-by-1 a with a 0-by-0 b returns a 0-by-0
                // result, and a 0-by-0 a with a 1-by-1 b falls to the next branch and also returns
                // 0-by-0.
                if(arows == 1 && acols == 1)
                {
                    return Plus(a[0,0], b);
                }
                else if(brows == 1 && bcols == 1)
                {
                    return Plus(a, b[0, 0]);
                }
                else
				{
					throw new Exception("a and b are not the same shape.");
				}
            }
            // The shapes are equal from here on, so a's bounds serve for both operands.
            double[,] ret = new double[arows, acols];
			for(int r = 0; r < arows; r++)
			{
				for(int c = 0; c < acols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[r, c]);
				}
			}
            return ret;
        }

		/// <summary>
		/// Adds the number ToAplBool gives for b to a. Under C#'s default unchecked context, an int
		/// sum that overflows wraps instead of throwing.
		/// </summary>
		public static int Plus(int a, bool b)
		{
			return a + ToAplBool(b);
		}

		/// <summary>
		/// Extends the int a over a bool vector, doing one ToAplBool addition per element. The
		/// result has b's length.
		/// </summary>
		public static int[] Plus(int a, bool[] b)
		{
			int[] ret = new int[b.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Plus(a, b[i]);
			}
			return ret;
		}

		/// <summary>
		/// Adds one bool to each int of a, giving a new array of a's length.
		/// </summary>
		public static int[] Plus(int[] a, bool b)
		{
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Plus(a[i], b);
			}
			return ret;
		}

		/// <summary>
		/// Follows the same length rule as the vector Minus above: the lengths must be equal unless
		/// one side has exactly one element.
		/// </summary>
		public static int[] Plus(int[] a, bool[] b)
		{
			if(a.Length != b.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("a.length != b.Length");
				}
			}
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Plus(a[i], b[i]);
			}
			return ret;
		}
		/// <summary>
		/// Adds a bool vector to an int matrix along the chosen axis. Axis 1 pairs b[r] with every
		/// cell of row r, and axis 2 pairs b[c] with every cell of column c. Any other value,
		/// including 0, throws.
		/// </summary>
		public static int[,] Plus(int[,] a, bool[] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// For a 2-by-3 a and b = {x, y}, x is added to each of the three cells in row 0 and y to
		/// each cell in row 1. b therefore needs one entry per row.
		/// </summary>
		private static int[,] PlusFirstAxis(int[,] a, bool[] b)
		{
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);

			if(rows != b.Length)
			{
				// A one-element b acts as a scalar and goes to the int-matrix-plus-bool overload,
				// whatever the row count.
				if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[r]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Column-wise version. For a 2-by-3 a, b needs three entries, and ret[r, c] = a[r, c] +
		/// b[c] in both rows.
		/// </summary>
		private static int[,] PlusSecondAxis(int[,] a, bool[] b)
		{
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			// When cols is 1, a one-element b matches directly and takes the normal loop, which
			// gives the same result as the scalar branch.
			if(cols != b.Length)
			{
				if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Vector on the left and bool matrix on the right. The axis says whether a runs down the
		/// rows (1) or across the columns (2) of b.
		/// </summary>
		public static int[,] Plus(int[] a, bool[,] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// This helper is public, unlike the matrix-first ones, so it can be called directly
		/// without the axis switch. a must have one entry per row of b, and a one-element a is
		/// treated as a scalar.
		/// </summary>
		public static int[,] PlusFirstAxis(int[] a, bool[,] b)
		{
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r], b[r, c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// a[c] is added to every cell of column c, so a needs one entry per column of b. For a
		/// 3-by-2 b and a = {p, q}, every row gets p in column 0 and q in column 1.
		/// </summary>
		public static int[,] PlusSecondAxis(int[] a, bool[,] b)
		{
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[c], b[r, c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Base case for the int-and-bool-matrix broadcasts: the one-element branches of the
		/// vector-first helpers and the 1-by-1 branch of the matrix pair end here.
		/// </summary>
		public static int[,] Plus(int a, bool[,] b)
		{
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a, b[r, c]);
				}
			}
			return ret;
		}
		/// <summary>
		/// Mirror with the bool scalar on the right. This is the target of the one-element branches
		/// in the matrix-first axis helpers.
		/// </summary>
		public static int[,] Plus(int[,] a, bool b)
		{
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b);
				}
			}
			return ret;
		}
		/// <summary>
		/// Int matrix plus bool matrix, using the same shape and 1-by-1 rules as the
		/// bool-and-double matrix overload.
		/// </summary>
		public static int[,] Plus(int[,] a, bool[,] b)
		{
			int arows, acols, brows, bcols;
			GetMatBounds(a, out arows, out acols);
			GetMatBounds(b, out brows, out bcols);
			// A 1-by-1 a with a 2-by-2 b is sent to the int-scalar-plus-bool-matrix overload,
			// which returns a 2-by-2 int result.
			if(arows != brows || acols != bcols)
			{
				if(arows == 1 && acols == 1)
				{
					return Plus(a[0,0], b);
				}
				else if(brows == 1 && bcols == 1)
				{
					return Plus(a, b[0, 0]);
				}
				else
				{
					throw new Exception("a and b are not the same shape.");
				}
			}
			int[,] ret = new int[arows, acols];
			for(int r = 0; r < arows; r++)
			{
				for(int c = 0; c < acols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[r, c]);
				}
			}
			return ret;
		}


		/// <summary>
		/// The bool becomes a number through ToAplBool before the addition, and the double result
		/// keeps any fractional part of a.
		/// </summary>
		public static double Plus(double a, bool b)
        {
            return a + ToAplBool(b);
        }

        /// <summary>
        /// Extends the double a over each bool of b, giving a double array of b's length.
        /// </summary>
        public static double[] Plus(double a, bool[] b)
        {
            double[] ret = new double[b.Length];
            for(int i = 0; i < ret.Length; i++)
            {
                ret[i] = Plus(a, b[i]);
            }
            return ret;
        }

        public static double[] Plus(double[] a, bool b)
        {
            double[] ret = new double[a.Length];
            for(int i = 0; i < ret.Length; i++)
            {
                ret[i] = Plus(a[i], b);
            }
            return ret;
        }

        /// <summary>
        /// Double vector plus bool vector, with the same one-element scalar extension as the int
        /// version. Mixed lengths such as 2 and 3 throw.
        /// </summary>
        public static double[] Plus(double[] a, bool[] b)
        {
            if(a.Length != b.Length)
            {
                if(a.Length == 1)
                {
                    return Plus(a[0], b);
                }
                else if(b.Length == 1)
                {
                    return Plus(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }
            double[] ret = new double[a.Length];
            for(int i = 0; i < ret.Length; i++)
            {
                ret[i] = Plus(a[i], b[i]);
            }
            return ret;
        }

		/// <summary>
		/// Double-matrix form of the axis addition. The result has a's shape and is a newly
		/// allocated array.
		/// </summary>
		public static double[,] Plus(double[,] a, bool[] b, int axis)
        {
            switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
        }
        /// <summary>
        /// Row-wise: each b[r] is added to every cell of row r, so b.Length must equal the row
        /// count unless it is 1.
        /// </summary>
        private static double[,] PlusFirstAxis(double[,] a, bool[] b)
        {
            int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);

            if(rows != b.Length)
            {
                if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
            }
            double[,] ret = new double[rows, cols];
            for(int r = 0; r < rows; r++)
            {
                for(int c = 0; c < cols; c++)
                {
					ret[r, c] = Plus(a[r, c], b[r]);
				}
            }
            return ret;
        }

        /// <summary>
        /// Column-wise: each b[c] is added down column c, so b.Length must equal the column count
        /// unless it is 1.
        /// </summary>
        private static double[,] PlusSecondAxis(double[,] a, bool[] b)
        {
            int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length)
            {
                if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
            }
            double[,] ret = new double[rows, cols];
            for(int r = 0; r < rows; r++)
            {
                for(int c = 0; c < cols; c++)
                {
					ret[r, c] = Plus(a[r, c], b[c]);
				}
            }
            return ret;
        }

		/// <summary>
		/// Selects the row-wise or column-wise helper for a double vector laid against a bool
		/// matrix. Any other axis throws.
		/// </summary>
		public static double[,] Plus(double[] a, bool[,] b, int axis)
        {
            switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
        }
        /// <summary>
        /// Public like its int counterpart. A one-element a is passed to the
        /// double-scalar-plus-bool-matrix overload.
        /// </summary>
        public static double[,] PlusFirstAxis(double[] a, bool[,] b)
        {
            int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r], b[r, c]);
				}
			}
			return ret;
        }

        /// <summary>
        /// a[c] goes into every cell of column c, so a.Length must equal b's column count unless it
        /// is 1.
        /// </summary>
        public static double[,] PlusSecondAxis(double[] a, bool[,] b)
        {
            int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[c], b[r, c]);
				}
			}
			return ret;
        }

        /// <summary>
        /// Base case for the double-scalar-and-bool-matrix broadcasts used by the 1-by-1 branch and
        /// the one-element axis branches.
        /// </summary>
        public static double[,] Plus(double a, bool[,] b)
        {
            int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a, b[r, c]);
				}
			}
			return ret;
        }
		public static double[,] Plus(double[,] a, bool b)
        {
            int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b);
				}
			}
			return ret;
        }
        /// <summary>
        /// Uses the same shape rule as the other matrix pairs: a 1-by-1 operand on either side is
        /// treated as a scalar, and any other mismatch throws.
        /// </summary>
        public static double[,] Plus(double[,] a, bool[,] b)
        {
            int arows, acols, brows, bcols;
			GetMatBounds(a, out arows, out acols);
			GetMatBounds(b, out brows, out bcols);
			if(arows != brows || acols != bcols)
			{
                if(arows == 1 && acols == 1)
				{
					return Plus(a[0,0], b);
				}
				else if(brows == 1 && bcols == 1)
				{
					return Plus(a, b[0, 0]);
				}
				else
				{
					throw new Exception("a and b are not the same shape.");
				}
			}
			double[,] ret = new double[arows, acols];
			for(int r = 0; r < arows; r++)
			{
				for(int c = 0; c < acols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[r, c]);
				}
			}
			return ret;
        }
        #endregion
		#region int
		/// <summary>
		/// Every int-with-int array overload gets its arithmetic through this method, so its
		/// overflow behaviour applies to all of them; under the default unchecked context that
		/// means wrapping.
		/// </summary>
		public static int Plus(int a, int b)
		{
			return a + b;
		}
		
		/// <summary>
		/// Extends the int a across b. An empty b returns an empty array.
		/// </summary>
		public static int[] Plus(int a, int[] b)
		{
			int[] ret = new int[b.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Plus(a, b[i]);
			}
			return ret;
		}

		/// <summary>
		/// Adds the scalar b to each element of a, leaving a unchanged.
		/// </summary>
		public static int[] Plus(int[] a, int b)
		{
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Plus(a[i], b);
			}
			return ret;
		}

		/// <summary>
		/// Example: {1, 2, 3} plus {10} takes the b.Length == 1 branch and gives {11, 12, 13},
		/// while {1, 2} plus {1, 2, 3} throws.
		/// </summary>
		public static int[] Plus(int[] a, int[] b)
		{
			if(a.Length != b.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("a.length != b.Length");
				}
			}
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Plus(a[i], b[i]);
			}
			return ret;
		}
		/// <summary>
		/// Example: a = {{1, 2}, {3, 4}} and b = {10, 20} give {{11, 12}, {23, 24}} with axis 1,
		/// and {{11, 22}, {13, 24}} with axis 2.
		/// </summary>
		public static int[,] Plus(int[,] a, int[] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// Row-wise int helper: b[r] is added across row r. A one-element b goes to the
		/// int-matrix-plus-int overload.
		/// </summary>
		private static int[,] PlusFirstAxis(int[,] a, int[] b)
		{
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);

			if(rows != b.Length)
			{
				if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[r]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Column-wise int helper: b[c] is added down column c. A length equal to neither the
		/// column count nor 1 throws.
		/// </summary>
		private static int[,] PlusSecondAxis(int[,] a, int[] b)
		{
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length)
			{
				if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Dispatches a vector laid against an int matrix. It mirrors the matrix-first switch, with
		/// different exception text.
		/// </summary>
		public static int[,] Plus(int[] a, int[,] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// Example: a = {1, 2} against a 2-by-3 matrix of zeros gives a first row of 1s and a
		/// second row of 2s.
		/// </summary>
		public static int[,] PlusFirstAxis(int[] a, int[,] b)
		{
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r], b[r, c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Example: a = {1, 2} against a 3-by-2 matrix of zeros gives three rows of {1, 2}.
		/// </summary>
		public static int[,] PlusSecondAxis(int[] a, int[,] b)
		{
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[c], b[r, c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Base case for the int scalar extended over an int matrix, and the target of the 1-by-1
		/// branch in the matrix pair below.
		/// </summary>
		public static int[,] Plus(int a, int[,] b)
		{
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a, b[r, c]);
				}
			}
			return ret;
		}
		/// <summary>
		/// Mirror with the int scalar on the right.
		/// </summary>
		public static int[,] Plus(int[,] a, int b)
		{
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			int[,] ret = new int[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b);
				}
			}
			return ret;
		}
		/// <summary>
		/// Example: {{1, 2}, {3, 4}} plus the 1-by-1 {{5}} takes the brows-and-bcols branch and
		/// gives {{6, 7}, {8, 9}}.
		/// </summary>
		public static int[,] Plus(int[,] a, int[,] b)
		{
			int arows, acols, brows, bcols;
			GetMatBounds(a, out arows, out acols);
			GetMatBounds(b, out brows, out bcols);
			if(arows != brows || acols != bcols)
			{
				if(arows == 1 && acols == 1)
				{
					return Plus(a[0,0], b);
				}
				else if(brows == 1 && bcols == 1)
				{
					return Plus(a, b[0, 0]);
				}
				else
				{
					throw new Exception("a and b are not the same shape.");
				}
			}
			int[,] ret = new int[arows, acols];
			for(int r = 0; r < arows; r++)
			{
				for(int c = 0; c < acols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[r, c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Mixed int and double: the int is converted to double before the addition, exactly for
		/// every int value, so the result type is double.
		/// </summary>
		public static double Plus(int a, double b)
        {
            return a + b;
        }

        /// <summary>
        /// Extends the int a over the doubles of b, giving a new double array.
        /// </summary>
        public static double[] Plus(int a, double[] b)
        {
            double[] ret = new double[b.Length];
            for(int i = 0; i < ret.Length; i++)
            {
                ret[i] = Plus(a, b[i]);
            }
            return ret;
        }

        /// <summary>
        /// Each int of a is widened to double and b is added to it, so the result is a double
        /// array.
        /// </summary>
        public static double[] Plus(int[] a, double b)
        {
            double[] ret = new double[a.Length];
            for(int i = 0; i < ret.Length; i++)
            {
                ret[i] = Plus(a[i], b);
            }
            return ret;
        }

        /// <summary>
        /// Lengths follow the shared rule. The result is always a double array, whichever side is
        /// the one-element scalar.
        /// </summary>
        public static double[] Plus(int[] a, double[] b)
        {
            if(a.Length != b.Length)
            {
                if(a.Length == 1)
                {
                    return Plus(a[0], b);
                }
                else if(b.Length == 1)
                {
                    return Plus(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }
            double[] ret = new double[a.Length];
            for(int i = 0; i < ret.Length; i++)
            {
                ret[i] = Plus(a[i], b[i]);
            }
            return ret;
        }

		/// <summary>
		/// Adds a double vector to an int matrix along an axis. The result is a double matrix, so
		/// the int cells are widened as they are added.
		/// </summary>
		public static double[,] Plus(int[,] a, double[] b, int axis)
        {
            switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
        }
        /// <summary>
        /// b[r] is added across row r. A one-element b goes to the int-matrix-plus-double overload.
        /// </summary>
        private static double[,] PlusFirstAxis(int[,] a, double[] b)
        {
            int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);

            if(rows != b.Length)
            {
                if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
            }
            double[,] ret = new double[rows, cols];
            for(int r = 0; r < rows; r++)
            {
                for(int c = 0; c < cols; c++)
                {
					ret[r, c] = Plus(a[r, c], b[r]);
				}
            }
            return ret;
        }

        /// <summary>
        /// b[c] is added down column c, and b.Length must equal the column count or be 1.
        /// </summary>
        private static double[,] PlusSecondAxis(int[,] a, double[] b)
        {
            int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length)
            {
                if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
            }
            double[,] ret = new double[rows, cols];
            for(int r = 0; r < rows; r++)
            {
                for(int c = 0; c < cols; c++)
                {
					ret[r, c] = Plus(a[r, c], b[c]);
				}
            }
            return ret;
        }

		/// <summary>
		/// Selects the row-wise or column-wise helper for an int vector against a double matrix.
		/// </summary>
		public static double[,] Plus(int[] a, double[,] b, int axis)
        {
            switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
        }
        /// <summary>
        /// a must have one entry per row of b. For a 2-by-2 b, a = {1, 2} adds 1 across row 0 and 2
        /// across row 1.
        /// </summary>
        public static double[,] PlusFirstAxis(int[] a, double[,] b)
        {
            int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r], b[r, c]);
				}
			}
			return ret;
        }

        /// <summary>
        /// a must have one entry per column of b, and each a[c] is widened to double and added down
        /// column c.
        /// </summary>
        public static double[,] PlusSecondAxis(int[] a, double[,] b)
        {
            int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[c], b[r, c]);
				}
			}
			return ret;
        }

        /// <summary>
        /// Base case for the int scalar over a double matrix, reached from the 1-by-1 and
        /// one-element branches.
        /// </summary>
        public static double[,] Plus(int a, double[,] b)
        {
            int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a, b[r, c]);
				}
			}
			return ret;
        }
		/// <summary>
		/// Mirror with the double scalar on the right.
		/// </summary>
		public static double[,] Plus(int[,] a, double b)
        {
            int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b);
				}
			}
			return ret;
        }
        /// <summary>
        /// Int matrix plus double matrix with the usual shape rule. The result is double whichever
        /// side is extended.
        /// </summary>
        public static double[,] Plus(int[,] a, double[,] b)
        {
            int arows, acols, brows, bcols;
			GetMatBounds(a, out arows, out acols);
			GetMatBounds(b, out brows, out bcols);
			if(arows != brows || acols != bcols)
			{
                if(arows == 1 && acols == 1)
				{
					return Plus(a[0,0], b);
				}
				else if(brows == 1 && bcols == 1)
				{
					return Plus(a, b[0, 0]);
				}
				else
				{
					throw new Exception("a and b are not the same shape.");
				}
			}
			double[,] ret = new double[arows, acols];
			for(int r = 0; r < arows; r++)
			{
				for(int c = 0; c < acols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[r, c]);
				}
			}
			return ret;
        }
		#endregion
		#region double
		/// <summary>
		/// Double plus int with the argument order reversed from the int region. The int is widened
		/// to double.
		/// </summary>
		public static double Plus(double a, int b)
		{
			return a + b;
		}

		/// <summary>
		/// Extends the double a over each int of b.
		/// </summary>
		public static double[] Plus(double a, int[] b)
		{
			double[] ret = new double[b.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Plus(a, b[i]);
			}
			return ret;
		}

		/// <summary>
		/// Adds the int b to every double in a.
		/// </summary>
		public static double[] Plus(double[] a, int b)
		{
			double[] ret = new double[a.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Plus(a[i], b);
			}
			return ret;
		}

		/// <summary>
		/// Uses the shared length rule: a one-element side is extended, and any other mismatch
		/// throws.
		/// </summary>
		public static double[] Plus(double[] a, int[] b)
		{
			if(a.Length != b.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("a.length != b.Length");
				}
			}
			double[] ret = new double[a.Length];
			for(int i = 0; i < ret.Length; i++)
			{
				ret[i] = Plus(a[i], b[i]);
			}
			return ret;
		}

		/// <summary>
		/// Adds an int vector to a double matrix along axis 1 (per row) or axis 2 (per column).
		/// </summary>
		public static double[,] Plus(double[,] a, int[] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// Each b[r] is added to the whole of row r, so b needs one entry per row unless it has
		/// exactly one.
		/// </summary>
		private static double[,] PlusFirstAxis(double[,] a, int[] b)
		{
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);

			if(rows != b.Length)
			{
				if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[r]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Each b[c] is added to the whole of column c, so b needs one entry per column unless it
		/// has exactly one.
		/// </summary>
		private static double[,] PlusSecondAxis(double[,] a, int[] b)
		{
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length)
			{
				if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Dispatches a double vector laid against an int matrix.
		/// </summary>
		public static double[,] Plus(double[] a, int[,] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[r] is added to each cell of row r of b. A one-element a becomes a scalar.
		/// </summary>
		public static double[,] PlusFirstAxis(double[] a, int[,] b)
		{
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r], b[r, c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// a[c] is added to each cell of column c of b. A one-element a becomes a scalar.
		/// </summary>
		public static double[,] PlusSecondAxis(double[] a, int[,] b)
		{
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[c], b[r, c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Base case for a double scalar extended over an int matrix.
		/// </summary>
		public static double[,] Plus(double a, int[,] b)
		{
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a, b[r, c]);
				}
			}
			return ret;
		}
		/// <summary>
		/// Mirror with the int scalar on the right.
		/// </summary>
		public static double[,] Plus(double[,] a, int b)
		{
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b);
				}
			}
			return ret;
		}
		/// <summary>
		/// Double matrix plus int matrix, where a 1-by-1 side is extended and all other shape
		/// mismatches throw.
		/// </summary>
		public static double[,] Plus(double[,] a, int[,] b)
		{
			int arows, acols, brows, bcols;
			GetMatBounds(a, out arows, out acols);
			GetMatBounds(b, out brows, out bcols);
			if(arows != brows || acols != bcols)
			{
				if(arows == 1 && acols == 1)
				{
					return Plus(a[0,0], b);
				}
				else if(brows == 1 && bcols == 1)
				{
					return Plus(a, b[0, 0]);
				}
				else
				{
					throw new Exception("a and b are not the same shape.");
				}
			}
			double[,] ret = new double[arows, acols];
			for(int r = 0; r < arows; r++)
			{
				for(int c = 0; c < acols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[r, c]);
				}
			}
			return ret;
		}

		/// <summary>
		/// Base case for every all-double overload. Under IEEE arithmetic, a NaN or infinity in any
		/// element carries through into the matching result cell.
		/// </summary>
		public static double Plus(double a, double b)
        {
            return a + b;
        }

        /// <summary>
        /// Extends the double a across b.
        /// </summary>
        public static double[] Plus(double a, double[] b)
        {
            double[] ret = new double[b.Length];
            for(int i = 0; i < ret.Length; i++)
            {
                ret[i] = Plus(a, b[i]);
            }
            return ret;
        }

        /// <summary>
        /// Adds the double b to each element of a.
        /// </summary>
        public static double[] Plus(double[] a, double b)
        {
            double[] ret = new double[a.Length];
            for(int i = 0; i < ret.Length; i++)
            {
                ret[i] = Plus(a[i], b);
            }
            return ret;
        }

        /// <summary>
        /// Example: {0.5} plus {1.0, 2.0} takes the a.Length == 1 branch and gives {1.5, 2.5}.
        /// </summary>
        public static double[] Plus(double[] a, double[] b)
        {
            if(a.Length != b.Length)
            {
                if(a.Length == 1)
                {
                    return Plus(a[0], b);
                }
                else if(b.Length == 1)
                {
                    return Plus(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }
            double[] ret = new double[a.Length];
            for(int i = 0; i < ret.Length; i++)
            {
                ret[i] = Plus(a[i], b[i]);
            }
            return ret;
        }

		/// <summary>
		/// All-double axis addition. Axis 1 pairs b with rows and axis 2 pairs b with columns, and
		/// any other value throws.
		/// </summary>
		public static double[,] Plus(double[,] a, double[] b, int axis)
        {
            switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
        }
        /// <summary>
        /// Example: a = {{1, 2}, {3, 4}} with b = {0.5, 1.5} gives {{1.5, 2.5}, {4.5, 5.5}}.
        /// </summary>
        private static double[,] PlusFirstAxis(double[,] a, double[] b)
        {
            int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);

            if(rows != b.Length)
            {
                if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
            }
            double[,] ret = new double[rows, cols];
            for(int r = 0; r < rows; r++)
            {
                for(int c = 0; c < cols; c++)
                {
					ret[r, c] = Plus(a[r, c], b[r]);
				}
            }
            return ret;
        }

        /// <summary>
        /// The same inputs used column-wise give {{1.5, 3.5}, {3.5, 5.5}}, because b[0] goes down
        /// column 0 and b[1] down column 1.
        /// </summary>
        private static double[,] PlusSecondAxis(double[,] a, double[] b)
        {
            int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length)
            {
                if(b.Length == 1)
				{
					return Plus(a, b[0]);
				}
				else
				{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
            }
            double[,] ret = new double[rows, cols];
            for(int r = 0; r < rows; r++)
            {
                for(int c = 0; c < cols; c++)
                {
					ret[r, c] = Plus(a[r, c], b[c]);
				}
            }
            return ret;
        }

		/// <summary>
		/// Dispatches a double vector laid against a double matrix.
		/// </summary>
		public static double[,] Plus(double[] a, double[,] b, int axis)
        {
            switch(axis)
			{
				case 1:
					return PlusFirstAxis(a, b);
				case 2:
					return PlusSecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
        }
        /// <summary>
        /// a needs one entry per row of b, or exactly one entry, which is then treated as a scalar.
        /// </summary>
        public static double[,] PlusFirstAxis(double[] a, double[,] b)
        {
            int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r], b[r, c]);
				}
			}
			return ret;
        }

        /// <summary>
        /// a needs one entry per column of b, or exactly one entry, which is then treated as a
        /// scalar.
        /// </summary>
        public static double[,] PlusSecondAxis(double[] a, double[,] b)
        {
            int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length)
			{
				if(a.Length == 1)
				{
					return Plus(a[0], b);
				}
				else
				{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[c], b[r, c]);
				}
			}
			return ret;
        }

        /// <summary>
        /// Base case for a double scalar over a double matrix. A 0-by-0 b gives a 0-by-0 result.
        /// </summary>
        public static double[,] Plus(double a, double[,] b)
        {
            int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a, b[r, c]);
				}
			}
			return ret;
        }
		/// <summary>
		/// Mirror with the double scalar on the right.
		/// </summary>
		public static double[,] Plus(double[,] a, double b)
        {
            int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			double[,] ret = new double[rows, cols];
			for(int r = 0; r < rows; r++)
			{
				for(int c = 0; c < cols; c++)
				{
					ret[r, c] = Plus(a[r, c], b);
				}
			}
			return ret;
        }
        /// <summary>
        /// All-double matrix sum with the same 1-by-1 extension and shape check as every other
        /// matrix pair in this class.
        /// </summary>
        public static double[,] Plus(double[,] a, double[,] b)
        {
            int arows, acols, brows, bcols;
			GetMatBounds(a, out arows, out acols);
			GetMatBounds(b, out brows, out bcols);
			if(arows != brows || acols != bcols)
			{
                if(arows == 1 && acols == 1)
				{
					return Plus(a[0,0], b);
				}
				else if(brows == 1 && bcols == 1)
				{
					return Plus(a, b[0, 0]);
				}
				else
				{
					throw new Exception("a and b are not the same shape.");
				}
			}
			double[,] ret = new double[arows, acols];
			for(int r = 0; r < arows; r++)
			{
				for(int c = 0; c < acols; c++)
				{
					ret[r, c] = Plus(a[r, c], b[r, c]);
				}
			}
			return ret;
        }
		#endregion
	}
}
