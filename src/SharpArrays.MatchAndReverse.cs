/*
 * Provides equality predicates and order-changing copies for scalars, vectors and 2D arrays of
 * int, double, char, string and bool. The Match and NotMatch overloads cover pairs of ranks.
 * Same-rank pairs compare sizes first and then each element through the scalar overloads, which
 * hand numbers and character codes to EQ. Mixed-rank pairs return a fixed answer without reading
 * their arguments. The array overloads of Reverse, ReverseFirst, Rotate and RotateFirst build a
 * new array of the input's shape and fill it by reading the input at a mirrored or shifted index,
 * so the caller's array is left as it was. Two-dimensional sizes come from GetMatBounds, whose two
 * results the loops use as first and second dimension lengths, and rotation start points come from
 * Remainder.
 */
namespace Garvirel
{
	using System;
	using System.Windows.Forms;


	internal sealed partial class SharpArrays
	{
		/// <summary>
		/// Predicate for 2D - 2D of same size
		/// </summary>
		public static bool NotMatch( int [,] a, int [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			// Any difference in either bound counts as a mismatch before an element is read. When
			// GetMatBounds reports 2 and 3 for one array and 3 and 2 for the other, the arrays
			// never match.
			if ( mna != mnb || mxa != mxb )
				return true;
			// The outer loop walks the first dimension (mna) and the inner loop the second (mxa).
			// After the bound check, the same limits also fit b.
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					// Each element pair goes through the scalar Match overload for the element
					// types, and the scan stops at the first difference. Two arrays with the same
					// zero bound skip the loops and count as equal.
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return true;
				}
			return false;
		}

		//Match/NotMatch (int,double) family
		public static bool Match( int a, double b )
		{
			// EQ decides equality between an int and a double. NotMatch just below returns its
			// exact negation.
			return EQ( a, b );
		}
		public static bool NotMatch( int a, double b )
		{
			return !EQ( a, b );
		}
		public static bool Match( int [] a, double b )
		{
			// A vector never matches a scalar. The result is fixed and neither argument is read,
			// so a null array is not dereferenced here.
			return false;
		}
		public static bool NotMatch( int [] a, double b )
		{
			return true;
		}
		public static bool Match( int a, double [] b )
		{
			return false;
		}
		public static bool NotMatch( int a, double [] b )
		{
			return true;
		}
		public static bool Match( int a, double [,] b )
		{
			return false;
		}
		public static bool NotMatch( int a, double [,] b )
		{
			return true;
		}
		public static bool Match( int [] a, double [] b )
		{
			// Vectors of different length never match. For equal lengths each index is compared in
			// order, and the first unequal pair ends the scan. Two empty arrays match, and a null
			// argument throws at the Length read.
			if ( a.Length != b.Length )
				return false;
			for ( int i = 0; i < a.Length; i++ )
			{
				if ( !Match( a[ i ], b[ i ] ) )
					return false;
			}
			return true;
		}
		public static bool NotMatch( int [] a, double [] b )
		{
			// Mirrors Match exactly: a length difference or any unequal pair gives true, so for
			// non-null vectors NotMatch(a, b) equals !Match(a, b).
			if ( a.Length != b.Length )
				return true;
			for ( int i = 0; i < a.Length; i++ )
			{
				if ( !Match( a[ i ], b[ i ] ) )
					return true;
			}
			return false;
		}
		public static bool Match( int [] a, double [,] b )
		{
			// A vector against a 2D array is a rank difference, which always gives false here and
			// true in the paired NotMatch.
			return false;
		}
		public static bool NotMatch( int [] a, double [,] b )
		{
			return true;
		}
		public static bool Match( int [,] a, double b )
		{
			return false;
		}
		public static bool NotMatch( int [,] a, double b )
		{
			return true;
		}
		public static bool Match( int [,] a, double [] b )
		{
			return false;
		}
		public static bool NotMatch( int [,] a, double [] b )
		{
			return true;
		}
		public static bool Match( int [,] a, double [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			// Uses the same shape test as the int-int predicate: both bounds must agree or the
			// answer is false.
			if ( mna != mnb || mxa != mxb )
				return false;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					// Each int and double pair is decided by Match(int, double), that is, by EQ.
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return false;
				}
			return true;
		}
		public static bool NotMatch( int [,] a, double [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return true;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return true;
				}
			return false;
		}

		//Match/NotMatch (int,char) family
		public static bool Match( int a, char b )
		{
			// The char is compared by its UTF-16 code value, so 65 matches 'A' and 97 matches 'a';
			// there is no case folding.
			return EQ( a, (int)b );
		}
		public static bool NotMatch( int a, char b )
		{
			return !EQ( a, (int)b );
		}
		public static bool Match( int [] a, char b )
		{
			return false;
		}
		public static bool NotMatch( int [] a, char b )
		{
			return true;
		}
		public static bool Match( int a, char [] b )
		{
			return false;
		}
		public static bool NotMatch( int a, char [] b )
		{
			return true;
		}
		public static bool Match( int a, char [,] b )
		{
			return false;
		}
		public static bool NotMatch( int a, char [,] b )
		{
			return true;
		}
		public static bool Match( int [] a, char [] b )
		{
			if ( a.Length != b.Length )
				return false;
			for ( int i = 0; i < a.Length; i++ )
			{
				// Each pair is an int against a char code, through Match(int, char).
				if ( !Match( a[ i ], b[ i ] ) )
					return false;
			}
			return true;
		}
		public static bool NotMatch( int [] a, char [] b )
		{
			if ( a.Length != b.Length )
				return true;
			for ( int i = 0; i < a.Length; i++ )
			{
				if ( !Match( a[ i ], b[ i ] ) )
					return true;
			}
			return false;
		}
		public static bool Match( int [] a, char [,] b )
		{
			return false;
		}
		public static bool NotMatch( int [] a, char [,] b )
		{
			return true;
		}
		public static bool Match( int [,] a, char b )
		{
			return false;
		}
		public static bool NotMatch( int [,] a, char b )
		{
			return true;
		}
		public static bool Match( int [,] a, char [] b )
		{
			return false;
		}
		public static bool NotMatch( int [,] a, char [] b )
		{
			return true;
		}
		public static bool Match( int [,] a, char [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return false;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					// Element pairs go through Match(int, char), so a 2D int array matches a 2D
					// char array holding the same codes at the same positions.
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return false;
				}
			return true;
		}
		public static bool NotMatch( int [,] a, char [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return true;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return true;
				}
			return false;
		}

		//Match/NotMatch (double,int) family
		public static bool Match( double a, int b )
		{
			// Performs the same test with the operands in double, int order; EQ receives them in
			// that order.
			return EQ( a, b );
		}
		public static bool NotMatch( double a, int b )
		{
			return !EQ( a, b );
		}
		public static bool Match( double [] a, int b )
		{
			return false;
		}
		public static bool NotMatch( double [] a, int b )
		{
			return true;
		}
		public static bool Match( double a, int [] b )
		{
			return false;
		}
		public static bool NotMatch( double a, int [] b )
		{
			return true;
		}
		public static bool Match( double a, int [,] b )
		{
			return false;
		}
		public static bool NotMatch( double a, int [,] b )
		{
			return true;
		}
		public static bool Match( double [] a, int [] b )
		{
			if ( a.Length != b.Length )
				return false;
			for ( int i = 0; i < a.Length; i++ )
			{
				// Each index compares a double with an int through Match(double, int).
				if ( !Match( a[ i ], b[ i ] ) )
					return false;
			}
			return true;
		}
		public static bool NotMatch( double [] a, int [] b )
		{
			if ( a.Length != b.Length )
				return true;
			for ( int i = 0; i < a.Length; i++ )
			{
				if ( !Match( a[ i ], b[ i ] ) )
					return true;
			}
			return false;
		}
		public static bool Match( double [] a, int [,] b )
		{
			return false;
		}
		public static bool NotMatch( double [] a, int [,] b )
		{
			return true;
		}
		public static bool Match( double [,] a, int b )
		{
			return false;
		}
		public static bool NotMatch( double [,] a, int b )
		{
			return true;
		}
		public static bool Match( double [,] a, int [] b )
		{
			return false;
		}
		public static bool NotMatch( double [,] a, int [] b )
		{
			return true;
		}
		public static bool Match( double [,] a, int [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return false;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					// Element pairs go through Match(double, int), after the bound check has
					// passed.
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return false;
				}
			return true;
		}
		public static bool NotMatch( double [,] a, int [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return true;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return true;
				}
			return false;
		}


		//Match/NotMatch (double,double) family
		public static bool Match( double a, double b )
		{
			// This double-double scalar test is what the double array overloads below reach for
			// each element pair.
			return EQ( a, b );
		}
		public static bool NotMatch( double a, double b )
		{
			return !EQ( a, b );
		}
		public static bool Match( double [] a, double b )
		{
			return false;
		}
		public static bool NotMatch( double [] a, double b )
		{
			return true;
		}
		public static bool Match( double a, double [] b )
		{
			return false;
		}
		public static bool NotMatch( double a, double [] b )
		{
			return true;
		}
		public static bool Match( double a, double [,] b )
		{
			return false;
		}
		public static bool NotMatch( double a, double [,] b )
		{
			return true;
		}
		public static bool Match( double [] a, double [] b )
		{
			if ( a.Length != b.Length )
				return false;
			for ( int i = 0; i < a.Length; i++ )
			{
				// Two empty double vectors match, since the loop never runs.
				if ( !Match( a[ i ], b[ i ] ) )
					return false;
			}
			return true;
		}
		public static bool NotMatch( double [] a, double [] b )
		{
			if ( a.Length != b.Length )
				return true;
			for ( int i = 0; i < a.Length; i++ )
			{
				if ( !Match( a[ i ], b[ i ] ) )
					return true;
			}
			return false;
		}
		public static bool Match( double [] a, double [,] b )
		{
			return false;
		}
		public static bool NotMatch( double [] a, double [,] b )
		{
			return true;
		}
		public static bool Match( double [,] a, double b )
		{
			return false;
		}
		public static bool NotMatch( double [,] a, double b )
		{
			return true;
		}
		public static bool Match( double [,] a, double [] b )
		{
			return false;
		}
		public static bool NotMatch( double [,] a, double [] b )
		{
			return true;
		}
		public static bool Match( double [,] a, double [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return false;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					// Each cell pair is compared through Match(double, double), stopping at the
					// first difference.
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return false;
				}
			return true;
		}
		public static bool NotMatch( double [,] a, double [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return true;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return true;
				}
			return false;
		}

		//Match / NotMatch (double, char) family
		public static bool Match( double a, char b )
		{
			// The char becomes its code before EQ, so 65.0 and 'A' reach EQ as 65.0 and 65.
			return EQ( a, (int)b );
		}
		public static bool NotMatch( double a, char b )
		{
			return !EQ( a, (int)b );
		}
		public static bool Match( double [] a, char b )
		{
			return false;
		}
		public static bool NotMatch( double [] a, char b )
		{
			return true;
		}
		public static bool Match( double a, char [] b )
		{
			return false;
		}
		public static bool NotMatch( double a, char [] b )
		{
			return true;
		}
		public static bool Match( double a, char [,] b )
		{
			return false;
		}
		public static bool NotMatch( double a, char [,] b )
		{
			return true;
		}
		public static bool Match( double [] a, char [] b )
		{
			if ( a.Length != b.Length )
				return false;
			for ( int i = 0; i < a.Length; i++ )
			{
				// Each double is checked against the code of the char at the same index.
				if ( !Match( a[ i ], b[ i ] ) )
					return false;
			}
			return true;
		}
		public static bool NotMatch( double [] a, char [] b )
		{
			if ( a.Length != b.Length )
				return true;
			for ( int i = 0; i < a.Length; i++ )
			{
				if ( !Match( a[ i ], b[ i ] ) )
					return true;
			}
			return false;
		}
		public static bool Match( double [] a, char [,] b )
		{
			return false;
		}
		public static bool NotMatch( double [] a, char [,] b )
		{
			return true;
		}
		public static bool Match( double [,] a, char b )
		{
			return false;
		}
		public static bool NotMatch( double [,] a, char b )
		{
			return true;
		}
		public static bool Match( double [,] a, char [] b )
		{
			return false;
		}
		public static bool NotMatch( double [,] a, char [] b )
		{
			return true;
		}
		public static bool Match( double [,] a, char [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return false;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return false;
				}
			return true;
		}
		public static bool NotMatch( double [,] a, char [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return true;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return true;
				}
			return false;
		}


		//Match / NotMatch (char, int) family
		public static bool Match( char a, int b )
		{
			// The char side is converted to its code first, so 'A' and 65 match in either argument
			// order.
			return EQ( (int)a, b );
		}
		public static bool NotMatch( char a, int b )
		{
			return !EQ( (int)a, b );
		}
		public static bool Match( char [] a, int b )
		{
			return false;
		}
		public static bool NotMatch( char [] a, int b )
		{
			return true;
		}
		public static bool Match( char a, int [] b )
		{
			return false;
		}		
		public static bool NotMatch( char a, int [] b )
		{
			return true;
		}
		public static bool Match( char a, int [,] b )
		{
			return false;
		}
		public static bool NotMatch( char a, int [,] b )
		{
			return true;
		}
		public static bool Match( char [] a, int [] b )
		{
			if ( a.Length != b.Length )
				return false;
			for ( int i = 0; i < a.Length; i++ )
			{
				// Each char code is compared with the int at the same index through Match(char,
				// int).
				if ( !Match( a[ i ], b[ i ] ) )
					return false;
			}
			return true;
		}
		public static bool NotMatch( char [] a, int [] b )
		{
			if ( a.Length != b.Length )
				return true;
			for ( int i = 0; i < a.Length; i++ )
			{
				if ( !Match( a[ i ], b[ i ] ) )
					return true;
			}
			return false;
		}
		public static bool Match( char [] a, int [,] b )
		{
			return false;
		}
		public static bool NotMatch( char [] a, int [,] b )
		{
			return true;
		}
		public static bool Match( char [,] a, int b )
		{
			return false;
		}
		public static bool NotMatch( char [,] a, int b )
		{
			return true;
		}
		public static bool Match( char [,] a, int [] b )
		{
			return false;
		}
		public static bool NotMatch( char [,] a, int [] b )
		{
			return true;
		}
		public static bool Match( char [,] a, int [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return false;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					// Cell pairs go through Match(char, int), so 'A' matches 65 in the same cell.
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return false;
				}
			return true;
		}
		public static bool NotMatch( char [,] a, int [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return true;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return true;
				}
			return false;
		}


		//Match / NotMatch (char, double) family
		public static bool Match( char a, double b )
		{
			// Casts the char to its code, then lets EQ compare it with the double.
			return EQ( (int)a, b );
		}
		public static bool NotMatch( char a, double b )
		{
			return !EQ( (int)a, b );
		}
		public static bool Match( char [] a, double b )
		{
			return false;
		}
		public static bool NotMatch( char [] a, double b )
		{
			return true;
		}
		public static bool Match( char a, double [] b )
		{
			return false;
		}
		public static bool NotMatch( char a, double [] b )
		{
			return true;
		}
		public static bool Match( char a, double [,] b )
		{
			return false;
		}
		public static bool NotMatch( char a, double [,] b )
		{
			return true;
		}
		public static bool Match( char [] a, double [] b )
		{
			if ( a.Length != b.Length )
				return false;
			for ( int i = 0; i < a.Length; i++ )
			{
				// Each element pair goes through Match(char, double).
				if ( !Match( a[ i ], b[ i ] ) )
					return false;
			}
			return true;
		}
		public static bool NotMatch( char [] a, double [] b )
		{
			if ( a.Length != b.Length )
				return true;
			for ( int i = 0; i < a.Length; i++ )
			{
				if ( !Match( a[ i ], b[ i ] ) )
					return true;
			}
			return false;
		}
		public static bool Match( char [] a, double [,] b )
		{
			return false;
		}
		public static bool NotMatch( char [] a, double [,] b )
		{
			return true;
		}
		public static bool Match( char [,] a, double b )
		{
			return false;
		}
		public static bool NotMatch( char [,] a, double b )
		{
			return true;
		}
		public static bool Match( char [,] a, double [] b )
		{
			return false;
		}
		public static bool NotMatch( char [,] a, double [] b )
		{
			return true;
		}
		public static bool Match( char [,] a, double [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return false;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					// Cell pairs use Match(char, double) once both bounds agree.
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return false;
				}
			return true;
		}
		public static bool NotMatch( char [,] a, double [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return true;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return true;
				}
			return false;
		}


		//Match / NotMatch (char, char) family
		public static bool Match( char a, char b )
		{
			// Two chars go to EQ without a cast. The EQ overload used is therefore the one the
			// compiler picks for char arguments.
			return EQ( a, b );
		}
		public static bool NotMatch( char a, char b )
		{
			return !EQ( a, b );
		}
		public static bool Match( char [] a, char b )
		{
			return false;
		}
		public static bool NotMatch( char [] a, char b )
		{
			return true;
		}
		public static bool Match( char a, char [] b )
		{
			return false;
		}
		public static bool NotMatch( char a, char [] b )
		{
			return true;
		}
		public static bool Match( char a, char [,] b )
		{
			return false;
		}
		public static bool NotMatch( char a, char [,] b )
		{
			return true;
		}
		public static bool Match( char [] a, char [] b )
		{
			if ( a.Length != b.Length )
				return false;
			for ( int i = 0; i < a.Length; i++ )
			{
				// Two char arrays match only when they have the same length and the same character
				// at every index; 'a' and 'A' differ.
				if ( !Match( a[ i ], b[ i ] ) )
					return false;
			}
			return true;
		}
		public static bool NotMatch( char [] a, char [] b )
		{
			if ( a.Length != b.Length )
				return true;
			for ( int i = 0; i < a.Length; i++ )
			{
				if ( !Match( a[ i ], b[ i ] ) )
					return true;
			}
			return false;
		}
		public static bool Match( char [] a, char [,] b )
		{
			return false;
		}
		public static bool NotMatch( char [] a, char [,] b )
		{
			return true;
		}
		public static bool Match( char [,] a, char b )
		{
			return false;
		}
		public static bool NotMatch( char [,] a, char b )
		{
			return true;
		}
		public static bool Match( char [,] a, char [] b )
		{
			return false;
		}
		public static bool NotMatch( char [,] a, char [] b )
		{
			return true;
		}
		public static bool Match( char [,] a, char [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return false;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					// Each char cell is compared through Match(char, char).
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return false;
				}
			return true;
		}
		public static bool NotMatch( char [,] a, char [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return true;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return true;
				}
			return false;
		}


		/// <summary>
		/// A string array against a single string never matches, and no element is inspected.
		/// </summary>
		public static bool Match( string [] a, string b )
		{
			return false;
		}
		public static bool NotMatch( string [] a, string b )
		{
			return true;
		}
		public static bool Match( string a, string [] b )
		{
			return false;
		}
		public static bool NotMatch( string a, string [] b )
		{
			return true;
		}
		public static bool Match( string a, string [,] b )
		{
			return false;
		}
		public static bool NotMatch( string a, string [,] b )
		{
			return true;
		}
		public static bool Match( string [] a, string [] b )
		{
			if ( a.Length != b.Length )
				return false;
			for ( int i = 0; i < a.Length; i++ )
			{
				// Elements are compared with the scalar string Match, but only after the lengths
				// agree; a null array throws on its Length.
				if ( !Match( a[ i ], b[ i ] ) )
					return false;
			}
			return true;
		}
		public static bool NotMatch( string [] a, string [] b )
		{
			if ( a.Length != b.Length )
				return true;
			for ( int i = 0; i < a.Length; i++ )
			{
				if ( !Match( a[ i ], b[ i ] ) )
					return true;
			}
			return false;
		}
		public static bool Match( string [] a, string [,] b )
		{
			return false;
		}
		public static bool NotMatch( string [] a, string [,] b )
		{
			return true;
		}
		public static bool Match( string [,] a, string b )
		{
			return false;
		}
		public static bool NotMatch( string [,] a, string b )
		{
			return true;
		}
		public static bool Match( string [,] a, string [] b )
		{
			return false;
		}
		public static bool NotMatch( string [,] a, string [] b )
		{
			return true;
		}
		public static bool Match( string [,] a, string [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return false;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					// Each string cell is compared through the scalar string Match once both
					// bounds agree.
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return false;
				}
			return true;
		}
		public static bool NotMatch( string [,] a, string [,] b )
		{
			int mna, mxa;
			GetMatBounds( a, out mna, out mxa );
			int mnb, mxb;
			GetMatBounds( b, out mnb, out mxb );
			if ( mna != mnb || mxa != mxb )
				return true;
			for ( int xx = 0; xx < mna; xx++ )
				for ( int yy = 0; yy < mxa; yy++ )
				{
					if ( !Match( a[ xx, yy ], b[ xx, yy ] ) )
						return true;
				}
			return false;
		}


		#region Reverse

		/// <summary>
		/// 
		/// Reverses the elements in an array.
		/// 
		/// </summary>
		/// <param name="data">The data to reverse.</param>
		/// <returns>The reversed data.</returns>
		public static int Reverse( int data )
		{
			// A scalar has no order to reverse, so it is returned unchanged.
			return data;
		}
		public static int [] Reverse( int [] data )
		{
			int length = data.Length;
			int [] res = new int [ length ];

			// Reads the input from its far end into a new array, so {1, 2, 3} becomes {3, 2, 1}.
			// The input is not changed, and an empty input gives an empty result.
			for ( int i = 0; i < res.Length; i++ )
				res[ i ] = data[ length - 1 - i ];

			return res;
		}
		public static int [,] Reverse( int [,] data )
		{
			int rank, count;
			// rank and count are used as the first and second dimension lengths of both the input
			// and the result.
			GetMatBounds( data, out rank, out count );
			int [,] res = new int[ rank, count ];

			for ( int x = 0; x < rank; x++ )
				for ( int y = 0; y < count; y++ )
				{
					// Only the second index is mirrored, so each row is reversed within itself:
					// {{1,2,3},{4,5,6}} becomes {{3,2,1},{6,5,4}}.
					res[ x, y ] = data[ x, count - 1 - y ];
				}

			return res;
		}
		public static int ReverseFirst( int data )
		{
			return data;
		}
		public static int [] ReverseFirst( int [] data )
		{
			// A vector has a single dimension, so reversing its first dimension is the same as
			// Reverse.
			return Reverse( data );
		}
		public static int [,] ReverseFirst( int [,] data )
		{
			int rank, count;
			GetMatBounds( data, out rank, out count );
			int [,] res = new int[ rank, count ];

			for ( int x = 0; x < rank; x++ )
				for ( int y = 0; y < count; y++ )
				{
					// The first index is mirrored, so whole rows swap order while each row keeps
					// its element order: {{1,2,3},{4,5,6}} becomes {{4,5,6},{1,2,3}}.
					res[ x, y ] = data[ rank - 1 - x, y ];
				}

			return res;
		}
		public static double Reverse( double data )
		{
			return data;
		}
		public static double [] Reverse( double [] data )
		{
			int length = data.Length;
			double [] res = new double [ length ];

			// Performs the same mirrored copy as the int version: {1.5, 2.5} becomes {2.5, 1.5}.
			for ( int i = 0; i < res.Length; i++ )
				res[ i ] = data[ length - 1 - i ];

			return res;
		}
		public static double [,] Reverse( double [,] data )
		{
			int rank, count;
			GetMatBounds( data, out rank, out count );
			double [,] res = new double[ rank, count ];

			for ( int x = 0; x < rank; x++ )
				for ( int y = 0; y < count; y++ )
				{
					// Mirrors the second index only, reversing each row of doubles.
					res[ x, y ] = data[ x, count - 1 - y ];
				}

			return res;
		}
		public static double ReverseFirst( double data )
		{
			return data;
		}
		public static double [] ReverseFirst( double [] data )
		{
			return Reverse( data );
		}
		public static double [,] ReverseFirst( double [,] data )
		{
			int rank, count;
			GetMatBounds( data, out rank, out count );
			double [,] res = new double[ rank, count ];

			for ( int x = 0; x < rank; x++ )
				for ( int y = 0; y < count; y++ )
				{
					// Mirrors the first index only, reversing the order of the rows.
					res[ x, y ] = data[ rank - 1 - x, y ];
				}

			return res;
		}
		public static char Reverse( char data )
		{
			return data;
		}
		public static char [] Reverse( char [] data )
		{
			int length = data.Length;
			char [] res = new char [ length ];

			// A char array comes back with its characters in backward order, so 'a','b','c'
			// becomes 'c','b','a'.
			for ( int i = 0; i < res.Length; i++ )
				res[ i ] = data[ length - 1 - i ];

			return res;
		}
		public static char [,] Reverse( char [,] data )
		{
			int rank, count;
			GetMatBounds( data, out rank, out count );
			char [,] res = new char[ rank, count ];

			for ( int x = 0; x < rank; x++ )
				for ( int y = 0; y < count; y++ )
				{
					// Each row of characters is reversed; rows keep their positions.
					res[ x, y ] = data[ x, count - 1 - y ];
				}

			return res;
		}
		public static char ReverseFirst( char data )
		{
			return data;
		}
		public static char [] ReverseFirst( char [] data )
		{
			return Reverse( data );
		}
		public static char [,] ReverseFirst( char [,] data )
		{
			int rank, count;
			GetMatBounds( data, out rank, out count );
			char [,] res = new char[ rank, count ];

			for ( int x = 0; x < rank; x++ )
				for ( int y = 0; y < count; y++ )
				{
					// Row order is reversed; characters within a row stay in order.
					res[ x, y ] = data[ rank - 1 - x, y ];
				}

			return res;
		}

		public static bool Reverse( bool data )
		{
			// A single bool has no order, so it is returned as is.
			return data;
		}
		public static bool [] Reverse( bool [] data )
		{
			int length = data.Length;
			bool [] res = new bool [ length ];

			// Copies the flags in backward order into a new array.
			for ( int i = 0; i < res.Length; i++ )
				res[ i ] = data[ length - 1 - i ];

			return res;
		}
		public static bool [,] Reverse( bool [,] data )
		{
			int rank, count;
			GetMatBounds( data, out rank, out count );
			bool [,] res = new bool[ rank, count ];

			for ( int x = 0; x < rank; x++ )
				for ( int y = 0; y < count; y++ )
				{
					// Mirrors the second index: each row of flags is reversed.
					res[ x, y ] = data[ x, count - 1 - y ];
				}

			return res;
		}
		public static bool ReverseFirst( bool data )
		{
			return data;
		}
		public static bool [] ReverseFirst( bool [] data )
		{
			return Reverse( data );
		}
		public static bool [,] ReverseFirst( bool [,] data )
		{
			int rank, count;
			GetMatBounds( data, out rank, out count );
			bool [,] res = new bool[ rank, count ];

			for ( int x = 0; x < rank; x++ )
				for ( int y = 0; y < count; y++ )
				{
					// Mirrors the first index: the rows of flags swap order.
					res[ x, y ] = data[ rank - 1 - x, y ];
				}

			return res;
		}

		public static string [] Reverse( string [] data )
		{
			int length = data.Length;
			string [] res = new string [ length ];

			// Only references are copied into the new array, so both arrays share the same string
			// objects, and a null entry stays null at its mirrored index.
			for ( int i = 0; i < res.Length; i++ )
				res[ i ] = data[ length - 1 - i ];

			return res;
		}
		public static string [,] Reverse( string [,] data )
		{
			int rank, count;
			GetMatBounds( data, out rank, out count );
			string [,] res = new string[ rank, count ];

			for ( int x = 0; x < rank; x++ )
				for ( int y = 0; y < count; y++ )
				{
					// Reverses each row of strings, leaving the row order alone.
					res[ x, y ] = data[ x, count - 1 - y ];
				}

			return res;
		}
		public static string ReverseFirst( string data )
		{
			// A single string is returned unchanged; its characters are not reversed.
			return data;
		}
		public static string [] ReverseFirst( string [] data )
		{
			return Reverse( data );
		}
		public static string [,] ReverseFirst( string [,] data )
		{
			int rank, count;
			GetMatBounds( data, out rank, out count );
			string [,] res = new string[ rank, count ];

			for ( int x = 0; x < rank; x++ )
				for ( int y = 0; y < count; y++ )
				{
					// Reverses the order of the string rows, keeping each row's contents in place.
					res[ x, y ] = data[ rank - 1 - x, y ];
				}

			return res;
		}
		#endregion
		
		#region Rotate

		//Rotate is similar to reverse, but it is a circular motion

		/*
Examples for vectors
1 Rotate a
----------
2
3
1
=========

1 RotateFirst a
---------------
2
3
1
		*/
		/// <summary>
		/// 
		/// Rotates an array (or atom).
		/// 
		/// </summary>
		/// <param name="count">The amount to rotate by.</param>
		/// <param name="data">The data to rotate.</param>
		/// <returns>The rotated data.</returns>
		public static int Rotate( int count, int data )
		{
			// Rotating a scalar by any count leaves it unchanged.
			return data;
		}
		public static int [] Rotate( int count, int [] data )
		{
			int length = data.Length;
			int [] res = new int [ length ];
			
			// The start index comes from Remainder of the length and count. For an empty array,
			// Remainder is skipped and the loop never runs, giving an empty result.
			int index = (length > 0) ? Remainder( data.Length, count ) : 0;//Half-open range shift

			for ( int i = 0; i < res.Length; i++ )
			{
				// The index moves by one each step and is wrapped by adding or subtracting length
				// once. The start index must therefore lie within one length of 0..length-1 for
				// every read to stay in range.
				if ( index >= length )
					index -= length;
				else if ( index < 0 )
					index += length;
				// res[i] takes the element at the shifted index. With a start index of 1, {1, 2,
				// 3} gives {2, 3, 1}.
				res[ i ] = data[ index ];
				index ++;
			}

			return res;
		}
		public static int [,] Rotate( int count, int [,] data )
		{
			int rank, ncols;
			GetMatBounds( data, out rank, out ncols );
			int [,] res = new int[ rank, ncols ];

			// One start column serves all rows, so the rotation moves whole columns along the
			// second dimension.
			int index = (ncols > 0) ? Remainder( ncols, count ) : 0;//Half-open range shift

			for ( int j = 0; j < ncols; j++ )
			{
				if ( index >= ncols )
					index -= ncols;
				else if ( index < 0 )
					index += ncols;

				// Every row copies the same source column into column j, so the rows stay aligned
				// with each other.
				for ( int i = 0; i < rank; i++ )
				{
					res[ i, j ] = data[ i, index ];
				}

				index ++;
			}

			return res;
		}

		/*
Examples for Rotate: {1 2 -1}
  Rotate {0.9 1.8, 3.1 4.3, 5.2 6.1}
1.8 0.9
3.1 4.3
6.1 5.2
		*/
		public static int [,] Rotate( int [] count, int [,] data )
		{
			int rank, ncols;
			GetMatBounds( data, out rank, out ncols );
			// One shift per row is required. A count array of any other length throws
			// System.Exception before the result is allocated.
			if ( ( count.Length != rank ) )
				throw new System.Exception( "count.Length must be the same as the number of rows in data." );

			int [,] res = new int[ rank, ncols ];

			//Must take into account possible subtle differences per row.
			for ( int i = 0; i < rank; i++ )
			{
				// Each row gets its own start index from its own count entry, so rows can rotate
				// by different amounts, as in the example above with shifts 1, 2 and -1.
				int index = (ncols > 0) ? Remainder( ncols, count[ i ] ) : 0;//Half-open range shift

				for ( int j = 0; j < ncols; j++ )
				{
					if ( index >= ncols )
						index -= ncols;
					else if ( index < 0 )
						index += ncols;
					// The wrap is checked before each read, so a row whose start index is past the
					// end begins again at column 0.
					res[ i, j ] = data[ i, index ];
					index ++;
				}
			}

			return res;
		}

		public static int RotateFirst( int count, int data )
		{
			// A scalar has nothing to rotate, so RotateFirst returns it just as Rotate does.
			return Rotate( count, data );
		}
		public static int [] RotateFirst( int count, int [] data )
		{
			// A vector's first dimension is its only one, so RotateFirst equals Rotate.
			return Rotate( count, data );
		}
		public static int [,] RotateFirst( int count, int [,] data )
		{
			int rank, ncols;
			GetMatBounds( data, out rank, out ncols );
			int [,] res = new int[ rank, ncols ];

			// The start index is computed against the row count, so whole rows move along the
			// first dimension while each row's content is kept.
			int index = (rank > 0) ? Remainder( rank, count ) : 0;//Half-open range shift

			for ( int i = 0; i < rank; i++ )
			{
				if ( index >= rank )
					index -= rank;
				else if ( index < 0 )
					index += rank;

				for ( int j = 0; j < ncols; j++ )
				{
					// Output row i is a copy of source row index. With three rows and start index
					// 1, the source rows come out in the order 1, 2, 0.
					res[ i, j ] = data[ index, j ];
				}

				index ++;
			}

			return res;
		}
		public static int [,] RotateFirst( int [] count, int [,] data )
		{
			int rank, ncols;
			GetMatBounds( data, out rank, out ncols );
			// Needs one shift per column, since each column is rotated on its own along the first
			// dimension. A count of any other length throws System.Exception.
			if ( ( count.Length != ncols ) )
				throw new System.Exception( "count.Length must be the same as the number of rows in data." );

			int [,] res = new int[ rank, ncols ];

			//Must take into account possible subtle differences per column.
			for ( int i = 0; i < ncols; i++ )
			{
				// Here i walks columns and j walks rows, the reverse of the names used in Rotate.
				// That is why the result is filled as res[j, i].
				int index = (rank > 0) ? Remainder( rank, count[ i ] ) : 0;//Half-open range shift

				for ( int j = 0; j < rank; j++ )
				{
					if ( index >= rank )
						index -= rank;
					else if ( index < 0 )
						index += rank;
					// Within column i, the rows are read from the shifted index, so other columns
					// are unaffected by this column's count.
					res[ j, i ] = data[ index, i ];
					index ++;
				}
			}

			return res;
		}

		public static double Rotate( int count, double data )
		{
			return data;
		}
		public static double [] Rotate( int count, double [] data )
		{
			int length = data.Length;
			double [] res = new double [ length ];
			
			// The start index for the double vector comes from Remainder, and an empty vector
			// bypasses the call.
			int index = (length > 0) ? Remainder( data.Length, count ) : 0;//Half-open range shift

			for ( int i = 0; i < res.Length; i++ )
			{
				if ( index >= length )
					index -= length;
				else if ( index < 0 )
					index += length;
				// Reads the shifted element; the wrap above keeps index inside 0..length-1 as long
				// as the start index is within one length of that range.
				res[ i ] = data[ index ];
				index ++;
			}

			return res;
		}
		public static double [,] Rotate( int count, double [,] data )
		{
			int rank, ncols;
			GetMatBounds( data, out rank, out ncols );
			double [,] res = new double[ rank, ncols ];

			// All rows share one column start index, so columns of doubles move as whole columns.
			int index = (ncols > 0) ? Remainder( ncols, count ) : 0;//Half-open range shift

			for ( int j = 0; j < ncols; j++ )
			{
				if ( index >= ncols )
					index -= ncols;
				else if ( index < 0 )
					index += ncols;

				for ( int i = 0; i < rank; i++ )
				{
					res[ i, j ] = data[ i, index ];
				}

				index ++;
			}

			return res;
		}

		/*
Examples for Rotate: {1 2 -1}
  Rotate {0.9 1.8, 3.1 4.3, 5.2 6.1}
1.8 0.9
3.1 4.3
6.1 5.2
		*/
		public static double [,] Rotate( int [] count, double [,] data )
		{
			int rank, ncols;
			GetMatBounds( data, out rank, out ncols );
			// The shift count must equal the row count, or System.Exception is thrown.
			if ( ( count.Length != rank ) )
				throw new System.Exception( "count.Length must be the same as the number of rows in data." );

			double [,] res = new double[ rank, ncols ];

			//Must take into account possible subtle differences per row.
			for ( int i = 0; i < rank; i++ )
			{
				// Each row's own shift sets its start column. In the example above, a shift of 1
				// turns 0.9 1.8 into 1.8 0.9.
				int index = (ncols > 0) ? Remainder( ncols, count[ i ] ) : 0;//Half-open range shift

				for ( int j = 0; j < ncols; j++ )
				{
					if ( index >= ncols )
						index -= ncols;
					else if ( index < 0 )
						index += ncols;
					res[ i, j ] = data[ i, index ];
					index ++;
				}
			}

			return res;
		}

		public static double RotateFirst( int count, double data )
		{
			// Delegates to the scalar Rotate, which returns the value unchanged.
			return Rotate( count, data );
		}
		public static double [] RotateFirst( int count, double [] data )
		{
			return Rotate( count, data );
		}
		public static double [,] RotateFirst( int count, double [,] data )
		{
			int rank, ncols;
			GetMatBounds( data, out rank, out ncols );
			double [,] res = new double[ rank, ncols ];

			// The start row comes from Remainder of the row count, so RotateFirst moves whole rows
			// of doubles.
			int index = (rank > 0) ? Remainder( rank, count ) : 0;//Half-open range shift

			for ( int i = 0; i < rank; i++ )
			{
				if ( index >= rank )
					index -= rank;
				else if ( index < 0 )
					index += rank;

				for ( int j = 0; j < ncols; j++ )
				{
					// Copies the entire source row into output row i, so the values within each
					// row keep their order.
					res[ i, j ] = data[ index, j ];
				}

				index ++;
			}

			return res;
		}
		#endregion
	}
}
