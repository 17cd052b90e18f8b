/*
 * Computes an element-wise base-a logarithm and an element-wise less-than over scalars, vectors
 * (one-dimensional arrays) and matrices (two-dimensional arrays), with one overload for each
 * pairing of int, double and bool operands. The array overloads loop down to a scalar overload:
 * Logarithm(x, y) is Math.Log(y)/Math.Log(x), so the first operand is the base, and LT compares
 * the ToAplBool forms of bool operands. Two vectors or two matrices must match in length or shape
 * unless one side holds a single element, which is then spread over the other side; any other
 * mismatch throws a plain Exception. A vector paired with a matrix is matched along a numbered
 * axis (1 for rows, 2 for columns) through a dispatcher that calls a FirstAxis or SecondAxis
 * helper, and each call writes its values into a newly allocated result array.
 */
using System;

namespace Garvirel
{
	internal sealed partial class SharpArrays
	{
		#region Novel
		/// <summary>
		/// Uses a[i] as the first operand for every cell of row i of b, so a needs one entry per
		/// row of b. Each cell goes through the scalar Logarithm(double, bool) overload.
		/// </summary>
		public static double[,] LogarithmFirstAxis( double[] a, bool[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( rows != a.Length ) {
				// A one-element a only gets here when b does not have exactly one row; it is then
				// applied to every cell. With one row the lengths already match and the loop below
				// gives the same result.
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of rows in b." );
				}
			}
			// The result always takes b's shape, so an empty b with an empty a yields an empty
			// matrix rather than an error.
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Column-wise form of the method above: a[j] is paired with every cell of column j, so a
		/// needs one entry per column of b. For a 2×3 b and a of length 3, ret[1, 2] comes from
		/// a[2] and b[1, 2].
		/// </summary>
		public static double[,] LogarithmSecondAxis( double[] a, bool[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( cols != a.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of columns in b." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Spreads one first operand over every cell of b with no shape check; a 0×n or n×0 b gives
		/// a result of the same empty shape.
		/// </summary>
		public static double[,] Logarithm( double a, bool[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a, b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Mirror of the overload above, with the matrix on the left and one bool second operand
		/// shared by every cell.
		/// </summary>
		public static double[,] Logarithm( double[,] a, bool b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b );
				}
			}
			return ret;
		}
		/// <summary>
		/// Cells are paired position by position when both shapes agree. When they differ, a 1×1
		/// operand is spread over the other matrix, and a is tested first, so a 1×1 a against a 2×2
		/// b gives a 2×2 result. A 1×3 and a 3×1 matrix throw, because only full 1×1 operands are
		/// stretched, not single rows or columns.
		/// </summary>
		public static double[,] Logarithm( double[,] a, bool[,] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			int brows, bcols; GetMatBounds( b, out brows, out bcols );
			if( rows != brows || cols != bcols ) {
				// If both operands are 1×1 the shapes agree, so this branch is skipped and the
				// loop handles the one cell.
				if( rows == 1 && cols == 1 ) {
					return Logarithm( a[0, 0], b );
				}
				if( brows == 1 && bcols == 1 ) {
					return Logarithm( a, b[0, 0] );
				}
				throw new Exception( "a and b are not the same shape." );
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Change-of-base formula with natural logarithms: a is the base and b the value, so a = 2,
		/// b = 8 gives ln 8 / ln 2, which is 3 up to floating-point rounding. Both ints are widened
		/// to double, so the division never throws. a = 1 makes the divisor 0 and yields an
		/// infinity, or NaN when b is also 1. b = 0 gives negative infinity over ln a, and a
		/// negative operand gives NaN.
		/// </summary>
		public static double Logarithm( int a, int b )
		{
			return Math.Log( b )/Math.Log( a );
		}
		/// <summary>
		/// One base applied to every value of b; the result has b's length, and an empty b gives an
		/// empty array.
		/// </summary>
		public static double[] Logarithm( int a, int[] b )
		{
			double[] ret = new double[b.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = Logarithm( a, b[i] );
			}
			return ret;
		}
		/// <summary>
		/// Every entry of a is a base and b is the shared value, so a = [2, 10] with b = 100 gives
		/// roughly [6.64, 2].
		/// </summary>
		public static double[] Logarithm( int[] a, int b )
		{
			double[] ret = new double[a.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = Logarithm( a[i], b );
			}
			return ret;
		}
		/// <summary>
		/// Equal lengths pair index by index. Otherwise a one-element side is spread over the
		/// other, checking a first: a = [2] with b = [4, 8] gives [2, 3]. Lengths 2 and 3 throw. An
		/// empty a against a one-element b takes the second branch and returns an empty array.
		/// </summary>
		public static double[] Logarithm( int[] a, int[] b )
		{
			if( a.Length != b.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					if( b.Length == 1 ) {
						return Logarithm( a, b[0] );
					} else {
						throw new Exception( "a.length != b.Length" );
					}
				}
			} else {
				double[] ret = new double[a.Length];
				for( int i = 0; i < ret.Length; ++i ) {
					ret[i] = Logarithm( a[i], b[i] );
				}
				return ret;
			}
		}
		/// <summary>
		/// Chooses how the vector b lines up with the matrix a. Axis 1 gives row i the value b[i],
		/// axis 2 gives column j the value b[j], and any other number, including 0, throws.
		/// </summary>
		public static double[,] Logarithm( int[,] a, int[] b, int axis )
		{
			switch( axis ) {
				case 1: return LogarithmFirstAxis( a, b );
				case 2: return LogarithmSecondAxis( a, b );
				default: throw new Exception( "axis must be 1 or 2" );
			}
		}
		/// <summary>
		/// The matrix entries are the bases and b[i] is the value for all of row i. With a = [[2,
		/// 4], [10, 100]] and b = [16, 1000], row 0 gives [4, 2] and row 1 gives [3, 1.5].
		/// </summary>
		private static double[,] LogarithmFirstAxis( int[,] a, int[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			// A one-element b is used as a single value for the whole matrix whenever a does not
			// have exactly one row.
			if( rows != b.Length ) {
				if( b.Length == 1 ) {
					return Logarithm( a, b[0] );
				} else {
					throw new Exception( "b.Length does not equal the number of rows in a." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[i] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Same as the row form, except b[j] is the value for every cell of column j, so b must
		/// have one entry per column of a unless it has exactly one.
		/// </summary>
		private static double[,] LogarithmSecondAxis( int[,] a, int[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			if( cols != b.Length ) {
				if( b.Length == 1 ) {
					return Logarithm( a, b[0] );
				} else {
					throw new Exception( "b.Length does not match the number of columns in a." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Dispatcher for a vector of bases against a matrix of values, using the same axis
		/// numbering as the matrix-first dispatcher above.
		/// </summary>
		public static double[,] Logarithm( int[] a, int[,] b, int axis )
		{
			switch( axis ) {
				case 1: return LogarithmFirstAxis( a, b );
				case 2: return LogarithmSecondAxis( a, b );
				default: throw new Exception( "axis is not 1 or 2" );
			}
		}
		/// <summary>
		/// a[i] is the base for every value in row i of b. With a = [2, 10] and b = [[8, 4], [100,
		/// 1]], the result is [[3, 2], [2, 0]].
		/// </summary>
		public static double[,] LogarithmFirstAxis( int[] a, int[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( rows != a.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of rows in b." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// a[j] is the base for every value in column j of b, so a needs one entry per column; a
		/// one-element a is spread over all of b.
		/// </summary>
		public static double[,] LogarithmSecondAxis( int[] a, int[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( cols != a.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of columns in b." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// One int base against every value of b, keeping b's shape.
		/// </summary>
		public static double[,] Logarithm( int a, int[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a, b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Every cell of a is a base for the shared value b; a cell equal to 1 gives an infinite or
		/// NaN entry through the scalar formula.
		/// </summary>
		public static double[,] Logarithm( int[,] a, int b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b );
				}
			}
			return ret;
		}
		/// <summary>
		/// Same shape rule as the double/bool matrix pairing: shapes must match, or one side must
		/// be exactly 1×1, checked in the order a and then b.
		/// </summary>
		public static double[,] Logarithm( int[,] a, int[,] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			int brows, bcols; GetMatBounds( b, out brows, out bcols );
			if( rows != brows || cols != bcols ) {
				if( rows == 1 && cols == 1 ) {
					return Logarithm( a[0, 0], b );
				}
				if( brows == 1 && bcols == 1 ) {
					return Logarithm( a, b[0, 0] );
				}
				throw new Exception( "a and b are not the same shape." );
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Same change-of-base quotient with a fractional value allowed: a = 10, b = 0.1 gives
		/// about -1. b = 0 gives negative infinity for a base above 1.
		/// </summary>
		public static double Logarithm( int a, double b )
		{
			return Math.Log( b )/Math.Log( a );
		}
		/// <summary>
		/// Maps one int base over the double values in order; the result has b's length.
		/// </summary>
		public static double[] Logarithm( int a, double[] b )
		{
			double[] ret = new double[b.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = Logarithm( a, b[i] );
			}
			return ret;
		}
		/// <summary>
		/// Each int base in a takes the shared double value, one result per base.
		/// </summary>
		public static double[] Logarithm( int[] a, double b )
		{
			double[] ret = new double[a.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = Logarithm( a[i], b );
			}
			return ret;
		}
		/// <summary>
		/// Length rule as in the int/int vector overload: equal lengths pair by index, and
		/// otherwise a one-element a, then a one-element b, is spread over the other side.
		/// </summary>
		public static double[] Logarithm( int[] a, double[] b )
		{
			if( a.Length != b.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					if( b.Length == 1 ) {
						return Logarithm( a, b[0] );
					} else {
						throw new Exception( "a.length != b.Length" );
					}
				}
			} else {
				double[] ret = new double[a.Length];
				for( int i = 0; i < ret.Length; ++i ) {
					ret[i] = Logarithm( a[i], b[i] );
				}
				return ret;
			}
		}
		/// <summary>
		/// Axis 1 pairs b[i] with row i of a and axis 2 pairs b[j] with column j. Any other value
		/// throws before either helper runs.
		/// </summary>
		public static double[,] Logarithm( int[,] a, double[] b, int axis )
		{
			switch( axis ) {
				case 1: return LogarithmFirstAxis( a, b );
				case 2: return LogarithmSecondAxis( a, b );
				default: throw new Exception( "axis must be 1 or 2" );
			}
		}
		/// <summary>
		/// Row i of integer bases all take the double value b[i]; b must have one entry per row
		/// unless it has exactly one.
		/// </summary>
		private static double[,] LogarithmFirstAxis( int[,] a, double[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			if( rows != b.Length ) {
				if( b.Length == 1 ) {
					return Logarithm( a, b[0] );
				} else {
					throw new Exception( "b.Length does not equal the number of rows in a." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[i] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Column j of integer bases all take the double value b[j]; with a 2×3 a, b needs 3
		/// entries.
		/// </summary>
		private static double[,] LogarithmSecondAxis( int[,] a, double[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			if( cols != b.Length ) {
				if( b.Length == 1 ) {
					return Logarithm( a, b[0] );
				} else {
					throw new Exception( "b.Length does not match the number of columns in a." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Dispatcher for int bases in a vector against a matrix of double values.
		/// </summary>
		public static double[,] Logarithm( int[] a, double[,] b, int axis )
		{
			switch( axis ) {
				case 1: return LogarithmFirstAxis( a, b );
				case 2: return LogarithmSecondAxis( a, b );
				default: throw new Exception( "axis is not 1 or 2" );
			}
		}
		/// <summary>
		/// a[i] is the base for row i of b; a mismatch other than a one-element a throws.
		/// </summary>
		public static double[,] LogarithmFirstAxis( int[] a, double[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( rows != a.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of rows in b." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// a[j] is the base for column j of b; with b of 4 columns, a must have 4 entries or
		/// exactly 1.
		/// </summary>
		public static double[,] LogarithmSecondAxis( int[] a, double[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( cols != a.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of columns in b." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// A single int base is spread over the whole double matrix.
		/// </summary>
		public static double[,] Logarithm( int a, double[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a, b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Every integer base cell takes the same double value.
		/// </summary>
		public static double[,] Logarithm( int[,] a, double b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b );
				}
			}
			return ret;
		}
		/// <summary>
		/// Shapes must match unless one side is 1×1; a 1×1 a is spread first, then a 1×1 b.
		/// </summary>
		public static double[,] Logarithm( int[,] a, double[,] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			int brows, bcols; GetMatBounds( b, out brows, out bcols );
			if( rows != brows || cols != bcols ) {
				if( rows == 1 && cols == 1 ) {
					return Logarithm( a[0, 0], b );
				}
				if( brows == 1 && bcols == 1 ) {
					return Logarithm( a, b[0, 0] );
				}
				throw new Exception( "a and b are not the same shape." );
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Fractional bases are allowed here: a = 0.5, b = 8 gives ln 8 / ln 0.5, about -3, since
		/// any base between 0 and 1 has a negative logarithm.
		/// </summary>
		public static double Logarithm( double a, int b )
		{
			return Math.Log( b )/Math.Log( a );
		}
		/// <summary>
		/// Maps one double base over the integer values; the result has b's length.
		/// </summary>
		public static double[] Logarithm( double a, int[] b )
		{
			double[] ret = new double[b.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = Logarithm( a, b[i] );
			}
			return ret;
		}
		/// <summary>
		/// Each double base in a takes the shared integer value.
		/// </summary>
		public static double[] Logarithm( double[] a, int b )
		{
			double[] ret = new double[a.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = Logarithm( a[i], b );
			}
			return ret;
		}
		/// <summary>
		/// Equal lengths pair by index; a = [0.5, 4] with b = [1, 2] gives about [0, 0.5]. A
		/// one-element side is spread instead, and any other mismatch throws.
		/// </summary>
		public static double[] Logarithm( double[] a, int[] b )
		{
			if( a.Length != b.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					if( b.Length == 1 ) {
						return Logarithm( a, b[0] );
					} else {
						throw new Exception( "a.length != b.Length" );
					}
				}
			} else {
				double[] ret = new double[a.Length];
				for( int i = 0; i < ret.Length; ++i ) {
					ret[i] = Logarithm( a[i], b[i] );
				}
				return ret;
			}
		}
		/// <summary>
		/// Routes to the row-wise helper on axis 1 and the column-wise helper on axis 2; other axis
		/// values throw.
		/// </summary>
		public static double[,] Logarithm( double[,] a, int[] b, int axis )
		{
			switch( axis ) {
				case 1: return LogarithmFirstAxis( a, b );
				case 2: return LogarithmSecondAxis( a, b );
				default: throw new Exception( "axis must be 1 or 2" );
			}
		}
		/// <summary>
		/// Row i of double bases all take the integer value b[i].
		/// </summary>
		private static double[,] LogarithmFirstAxis( double[,] a, int[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			if( rows != b.Length ) {
				if( b.Length == 1 ) {
					return Logarithm( a, b[0] );
				} else {
					throw new Exception( "b.Length does not equal the number of rows in a." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[i] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Column j of double bases all take the integer value b[j].
		/// </summary>
		private static double[,] LogarithmSecondAxis( double[,] a, int[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			if( cols != b.Length ) {
				if( b.Length == 1 ) {
					return Logarithm( a, b[0] );
				} else {
					throw new Exception( "b.Length does not match the number of columns in a." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Dispatcher for double bases in a vector against an integer matrix.
		/// </summary>
		public static double[,] Logarithm( double[] a, int[,] b, int axis )
		{
			switch( axis ) {
				case 1: return LogarithmFirstAxis( a, b );
				case 2: return LogarithmSecondAxis( a, b );
				default: throw new Exception( "axis is not 1 or 2" );
			}
		}
		/// <summary>
		/// a[i] is the base for each value of row i of b; rows of b and entries of a must agree
		/// unless a has one entry.
		/// </summary>
		public static double[,] LogarithmFirstAxis( double[] a, int[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( rows != a.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of rows in b." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// a[j] is the base for each value of column j of b.
		/// </summary>
		public static double[,] LogarithmSecondAxis( double[] a, int[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( cols != a.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of columns in b." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// A single double base over every integer value, keeping b's shape.
		/// </summary>
		public static double[,] Logarithm( double a, int[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a, b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Every double base cell takes the same integer value.
		/// </summary>
		public static double[,] Logarithm( double[,] a, int b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b );
				}
			}
			return ret;
		}
		/// <summary>
		/// Shape rule as in the other matrix-pair overloads; a 3×3 against a 1×1 integer matrix
		/// spreads that one value over all nine bases.
		/// </summary>
		public static double[,] Logarithm( double[,] a, int[,] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			int brows, bcols; GetMatBounds( b, out brows, out bcols );
			if( rows != brows || cols != bcols ) {
				if( rows == 1 && cols == 1 ) {
					return Logarithm( a[0, 0], b );
				}
				if( brows == 1 && bcols == 1 ) {
					return Logarithm( a, b[0, 0] );
				}
				throw new Exception( "a and b are not the same shape." );
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// The all-double form of the quotient. The other scalar overloads in this file compute the
		/// same expression after widening their int operands.
		/// </summary>
		public static double Logarithm( double a, double b )
		{
			return Math.Log( b )/Math.Log( a );
		}
		/// <summary>
		/// Maps one base over every value; an empty b yields an empty result.
		/// </summary>
		public static double[] Logarithm( double a, double[] b )
		{
			double[] ret = new double[b.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = Logarithm( a, b[i] );
			}
			return ret;
		}
		/// <summary>
		/// Each base in a takes the shared value b.
		/// </summary>
		public static double[] Logarithm( double[] a, double b )
		{
			double[] ret = new double[a.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = Logarithm( a[i], b );
			}
			return ret;
		}
		/// <summary>
		/// Vector pairing: equal lengths go element by element. A one-element side is otherwise
		/// spread, with a checked before b, and other mismatches throw.
		/// </summary>
		public static double[] Logarithm( double[] a, double[] b )
		{
			if( a.Length != b.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					if( b.Length == 1 ) {
						return Logarithm( a, b[0] );
					} else {
						throw new Exception( "a.length != b.Length" );
					}
				}
			} else {
				double[] ret = new double[a.Length];
				for( int i = 0; i < ret.Length; ++i ) {
					ret[i] = Logarithm( a[i], b[i] );
				}
				return ret;
			}
		}
		/// <summary>
		/// Axis 1 lines b up with the rows of a, axis 2 with its columns; anything else throws.
		/// </summary>
		public static double[,] Logarithm( double[,] a, double[] b, int axis )
		{
			switch( axis ) {
				case 1: return LogarithmFirstAxis( a, b );
				case 2: return LogarithmSecondAxis( a, b );
				default: throw new Exception( "axis must be 1 or 2" );
			}
		}
		/// <summary>
		/// Row i of bases all take the value b[i]; with a 3×2 a, b needs 3 entries or exactly 1.
		/// </summary>
		private static double[,] LogarithmFirstAxis( double[,] a, double[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			if( rows != b.Length ) {
				if( b.Length == 1 ) {
					return Logarithm( a, b[0] );
				} else {
					throw new Exception( "b.Length does not equal the number of rows in a." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[i] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Column j of bases all take the value b[j]; with a 3×2 a, b needs 2 entries or exactly 1.
		/// </summary>
		private static double[,] LogarithmSecondAxis( double[,] a, double[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			if( cols != b.Length ) {
				if( b.Length == 1 ) {
					return Logarithm( a, b[0] );
				} else {
					throw new Exception( "b.Length does not match the number of columns in a." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Dispatcher for a base vector against a value matrix, axis 1 for rows and 2 for columns.
		/// </summary>
		public static double[,] Logarithm( double[] a, double[,] b, int axis )
		{
			switch( axis ) {
				case 1: return LogarithmFirstAxis( a, b );
				case 2: return LogarithmSecondAxis( a, b );
				default: throw new Exception( "axis is not 1 or 2" );
			}
		}
		/// <summary>
		/// a[i] is the base for row i of b, for example a = [2, 3] with b = [[4], [27]] gives [[2],
		/// [3]].
		/// </summary>
		public static double[,] LogarithmFirstAxis( double[] a, double[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( rows != a.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of rows in b." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// a[j] is the base for column j of b, so each column shares one base.
		/// </summary>
		public static double[,] LogarithmSecondAxis( double[] a, double[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( cols != a.Length ) {
				if( a.Length == 1 ) {
					return Logarithm( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of columns in b." );
				}
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// One base spread over the whole matrix of values.
		/// </summary>
		public static double[,] Logarithm( double a, double[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a, b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Every base cell takes the same value b.
		/// </summary>
		public static double[,] Logarithm( double[,] a, double b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b );
				}
			}
			return ret;
		}
		/// <summary>
		/// Cells pair by position when shapes match. A 1×1 a or, failing that, a 1×1 b is spread
		/// over the other, and any other shape difference throws.
		/// </summary>
		public static double[,] Logarithm(double[,] a, double[,] b)
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			int brows, bcols; GetMatBounds( b, out brows, out bcols );
			if( rows != brows || cols != bcols ) {
				if( rows == 1 && cols == 1 ) {
					return Logarithm( a[0, 0], b );
				}
				if( brows == 1 && bcols == 1 ) {
					return Logarithm( a, b[0, 0] );
				}
				throw new Exception( "a and b are not the same shape." );
			}
			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = Logarithm( a[i, j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Compares the ToAplBool forms of the two bools with &lt;, so the result is true only when
		/// a's form is strictly less than b's; equal inputs always give false.
		/// </summary>
		public static bool LT( bool a, bool b )
		{
			return ToAplBool( a )<ToAplBool( b );
		}
		/// <summary>
		/// Compares one left operand with every element of b, in order.
		/// </summary>
		public static bool[] LT( bool a, bool[] b )
		{
			bool[] ret = new bool[b.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = LT( a, b[i] );
			}
			return ret;
		}
		/// <summary>
		/// Compares every element of a with the shared right operand b.
		/// </summary>
		public static bool[] LT( bool[] a, bool b )
		{
			bool[] ret = new bool[a.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = LT( a[i], b );
			}
			return ret;
		}
		/// <summary>
		/// Same length rule as the Logarithm vector overloads: equal lengths pair by index, a
		/// one-element a and then a one-element b are spread, and other mismatches throw.
		/// </summary>
		public static bool[] LT( bool[] a, bool[] b )
		{
			if( a.Length != b.Length ) {
				if( a.Length == 1 ) {
					return LT( a[0], b );
				} else {
					if( b.Length == 1 ) {
						return LT( a, b[0] );
					} else {
						throw new Exception( "a.length != b.Length" );
					}
				}
			} else {
				bool[] ret = new bool[a.Length];
				for( int i = 0; i < ret.Length; ++i ) {
					ret[i] = LT( a[i], b[i] );
				}
				return ret;
			}
		}
		/// <summary>
		/// Axis 1 compares row i of a with b[i], axis 2 compares column j with b[j]; other axis
		/// values throw.
		/// </summary>
		public static bool[,] LT( bool[,] a, bool[] b, int axis )
		{
			switch( axis ) {
				case 1: return LTFirstAxis( a, b );
				case 2: return LTSecondAxis( a, b );
				default: throw new Exception( "axis must be 1 or 2" );
			}
		}
		/// <summary>
		/// Every cell in row i of a is compared with b[i]; a one-element b goes to the
		/// matrix-scalar overload when the row count differs.
		/// </summary>
		private static bool[,] LTFirstAxis( bool[,] a, bool[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			if( rows != b.Length ) {
				if( b.Length == 1 ) {
					return LT( a, b[0] );
				} else {
					throw new Exception( "b.Length does not equal the number of rows in a." );
				}
			}
			bool[,] ret = new bool[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = LT( a[i, j], b[i] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Every cell in column j of a is compared with b[j].
		/// </summary>
		private static bool[,] LTSecondAxis( bool[,] a, bool[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			if( cols != b.Length ) {
				if( b.Length == 1 ) {
					return LT( a, b[0] );
				} else {
					throw new Exception( "b.Length does not match the number of columns in a." );
				}
			}
			bool[,] ret = new bool[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = LT( a[i, j], b[j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Dispatcher with the vector on the left, so a[i] or a[j] is the left operand of each
		/// comparison.
		/// </summary>
		public static bool[,] LT( bool[] a, bool[,] b, int axis )
		{
			switch( axis ) {
				case 1: return LTFirstAxis( a, b );
				case 2: return LTSecondAxis( a, b );
				default: throw new Exception( "axis is not 1 or 2" );
			}
		}
		/// <summary>
		/// a[i] is compared with each cell of row i of b, giving a result with b's shape.
		/// </summary>
		public static bool[,] LTFirstAxis( bool[] a, bool[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( rows != a.Length ) {
				if( a.Length == 1 ) {
					return LT( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of rows in b." );
				}
			}
			bool[,] ret = new bool[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = LT( a[i], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// a[j] is compared with each cell of column j of b.
		/// </summary>
		public static bool[,] LTSecondAxis( bool[] a, bool[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( cols != a.Length ) {
				if( a.Length == 1 ) {
					return LT( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of columns in b." );
				}
			}
			bool[,] ret = new bool[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = LT( a[j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// One left operand compared with every cell of b; an empty b gives an empty result.
		/// </summary>
		public static bool[,] LT( bool a, bool[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			bool[,] ret = new bool[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = LT( a, b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Every cell of a compared with the shared right operand.
		/// </summary>
		public static bool[,] LT( bool[,] a, bool b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			bool[,] ret = new bool[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = LT( a[i, j], b );
				}
			}
			return ret;
		}
		/// <summary>
		/// Shapes must match, or one side must be exactly 1×1, checked for a first; for example, a
		/// 2×2 against a 1×2 throws.
		/// </summary>
		public static bool[,] LT( bool[,] a, bool[,] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			int brows, bcols; GetMatBounds( b, out brows, out bcols );
			if( rows != brows || cols != bcols ) {
				if( rows == 1 && cols == 1 ) {
					return LT( a[0, 0], b );
				}
				if( brows == 1 && bcols == 1 ) {
					return LT( a, b[0, 0] );
				}
				throw new Exception( "a and b are not the same shape." );
			}
			bool[,] ret = new bool[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = LT( a[i, j], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Mixed comparison: the int is compared directly with the ToAplBool form of b, so the int
		/// is not converted.
		/// </summary>
		public static bool LT( int a, bool b )
		{
			return a<ToAplBool(b);
		}
		/// <summary>
		/// Compares one int with every bool in b, one result per element of b.
		/// </summary>
		public static bool[] LT( int a, bool[] b )
		{
			bool[] ret = new bool[b.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = LT( a, b[i] );
			}
			return ret;
		}
		/// <summary>
		/// Compares every int in a with the same bool.
		/// </summary>
		public static bool[] LT( int[] a, bool b )
		{
			bool[] ret = new bool[a.Length];
			for( int i = 0; i < ret.Length; ++i ) {
				ret[i] = LT( a[i], b );
			}
			return ret;
		}
		/// <summary>
		/// Equal lengths compare index by index. A one-element int or bool side is otherwise spread
		/// over the other, and any other mismatch throws.
		/// </summary>
		public static bool[] LT( int[] a, bool[] b )
		{
			if( a.Length != b.Length ) {
				if( a.Length == 1 ) {
					return LT( a[0], b );
				} else {
					if( b.Length == 1 ) {
						return LT( a, b[0] );
					} else {
						throw new Exception( "a.length != b.Length" );
					}
				}
			} else {
				bool[] ret = new bool[a.Length];
				for( int i = 0; i < ret.Length; ++i ) {
					ret[i] = LT( a[i], b[i] );
				}
				return ret;
			}
		}
		/// <summary>
		/// Axis 1 pairs b[i] with row i of the int matrix and axis 2 pairs b[j] with column j;
		/// other numbers throw.
		/// </summary>
		public static bool[,] LT( int[,] a, bool[] b, int axis )
		{
			switch( axis ) {
				case 1: return LTFirstAxis( a, b );
				case 2: return LTSecondAxis( a, b );
				default: throw new Exception( "axis must be 1 or 2" );
			}
		}
		/// <summary>
		/// Each int in row i is compared with b[i]; a one-element b is spread over the whole matrix
		/// when the row count differs.
		/// </summary>
		private static bool[,] LTFirstAxis( int[,] a, bool[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			if( rows != b.Length ) {
				if( b.Length == 1 ) {
					return LT( a, b[0] );
				} else {
					throw new Exception( "b.Length does not equal the number of rows in a." );
				}
			}
			bool[,] ret = new bool[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = LT( a[i, j], b[i] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Each int in column j is compared with b[j]; b needs one entry per column unless it has
		/// exactly one.
		/// </summary>
		private static bool[,] LTSecondAxis( int[,] a, bool[] b )
		{
			int rows, cols;	GetMatBounds( a, out rows, out cols );
			if( cols != b.Length ) {
				if( b.Length == 1 ) {
					return LT( a, b[0] );
				} else {
					throw new Exception( "b.Length does not match the number of columns in a." );
				}
			}
			bool[,] ret = new bool[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = LT( a[i, j], b[j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// Dispatcher with the int vector on the left of each comparison.
		/// </summary>
		public static bool[,] LT( int[] a, bool[,] b, int axis )
		{
			switch( axis ) {
				case 1: return LTFirstAxis( a, b );
				case 2: return LTSecondAxis( a, b );
				default: throw new Exception( "axis is not 1 or 2" );
			}
		}
		/// <summary>
		/// a[i] is compared with every bool in row i of b; a needs one entry per row unless it has
		/// exactly one.
		/// </summary>
		public static bool[,] LTFirstAxis( int[] a, bool[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( rows != a.Length ) {
				if( a.Length == 1 ) {
					return LT( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of rows in b." );
				}
			}
			bool[,] ret = new bool[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = LT( a[i], b[i, j] );
				}
			}
			return ret;
		}
		/// <summary>
		/// a[j] is compared with every bool in column j of b; for a 2×3 b, a must have 3 entries or
		/// 1.
		/// </summary>
		public static bool[,] LTSecondAxis( int[] a, bool[,] b )
		{
			int rows, cols;	GetMatBounds( b, out rows, out cols );
			if( cols != a.Length ) {
				if( a.Length == 1 ) {
					return LT( a[0], b );
				} else {
					throw new Exception( "a.Length does not match the number of columns in b." );
				}
			}
			bool[,] ret = new bool[rows, cols];
			for( int i = 0; i < rows; ++i ) {
				for( int j = 0; j < cols; ++j ) {
					ret[i, j] = LT( a[j], b[i, j] );
				}
			}
			return ret;
		}
		#endregion
	}
}
