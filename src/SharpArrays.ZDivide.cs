/*
 * Element-wise division over scalars, vectors and matrices of bool, int and double; every overload
 * returns double values and builds a new result array rather than changing its inputs. Array
 * overloads first check shapes, expand a one-element operand across the other, then loop and hand
 * each pair of elements to a scalar overload, so only the scalar overloads do the arithmetic.
 * Divide uses plain floating-point division, so a zero divisor gives infinity or NaN, while
 * ZDivide returns 0 when the divisor tests as zero. Vector-with-matrix overloads take an axis of 1
 * or 2 that decides whether the vector runs down the rows or across the columns.
 */
using System;

namespace Garvirel{
	internal  sealed partial class SharpArrays	{
		#region Divide
/// <summary>
/// Divides a double matrix by an int matrix of the same shape. When the shapes differ but one side
/// is 1x1, that single element is used against every element of the other side. Example: a is 1x1
/// holding 12 and b is 2x2 holding 1, 2, 3, 4, giving 12, 6, 4, 3. Any other mismatch, such as 2x3
/// against 3x2, throws before anything is allocated. Two 1x1 operands have equal shapes and go
/// through the ordinary loop.
/// </summary>
public static double[,] Divide( double[,] a, int[,] b ){
	int aRows, aCols; GetMatBounds( a, out aRows, out aCols );
	int bRows, bCols; GetMatBounds( b, out bRows, out bCols );
	if( aRows != bRows || aCols != bCols ){
		if( aRows == 1 && aCols == 1 ){		// scalar expansion: a is scalar
			return Divide( a[ 0, 0 ], b );
		}
		if( bRows == 1 && bCols == 1 ){		// scalar expansion: b is scalar
			return Divide( a, b[ 0, 0 ] );
		}
		throw new Exception( "a and b are not the same shape." );
	}

	// The shapes are equal at this point, so a's bounds size the result and every index is valid
	// for both a and b.
	double[,] result = new double[ aRows, aCols ];
	for( int iRow = 0; iRow < aRows; iRow++ ){
		for( int iCol = 0; iCol < aCols; iCol++ ){
			result[ iRow, iCol ] = Divide( a[ iRow, iCol ], b[ iRow, iCol ] );
		}
	}
	return result;
}
/// <summary>
/// Both operands are already double, so the casts change nothing. IEEE rules apply and no exception
/// is raised: 1/0 gives positive infinity, -1/0 gives negative infinity and 0/0 gives NaN. The
/// ZDivide overloads return 0 for a zero divisor instead.
/// </summary>
public static double Divide( double a, double b ){ return ( double ) a / ( double ) b; }
/// <summary>
/// The result length follows b, and an empty b gives an empty array. Example: a = 6 and b = [2, 3]
/// give [3, 2].
/// </summary>
public static double[] Divide( double a, double[] b ){
	double[] ar = new double[ b.Length ];
	for( int i = 0; i < ar.Length; i++ ){
		ar[ i ] = Divide( a, b[ i ] );
	}
	return ar;
}
/// <summary>
/// Mirror of the previous overload with a fixed divisor: a = [6, 9] and b = 3 give [2, 3].
/// </summary>
public static double[] Divide( double[] a, double b ){
	double[] ar = new double[ a.Length ];
	for( int i = 0; i < ar.Length; i++ ){
		ar[ i ] = Divide( a[ i ], b );
	}
	return ar;
}
/// <summary>
/// Lengths must match unless one side has length 1, and that side is then expanded: a = [12] and b
/// = [3, 4] give [4, 3]. A length-1 side against an empty side takes the expansion branch and
/// returns an empty array. Any other mismatch throws.
/// </summary>
public static double[] Divide( double[] a, double[] b ){
	if( a.Length != b.Length ){
		if( a.Length == 1 ){ return Divide( a[ 0 ], b ); }
		if( b.Length == 1 ){ return Divide( a, b[ 0 ] ); }
		throw new Exception( "a.length != b.Length" );
	}
	double[] ar = new double[ a.Length ];
	for( int i = 0; i < ar.Length; i++ ){
		ar[ i ] = Divide( a[ i ], b[ i ] );
	}
	return ar;
}
/// <summary>
/// With axis 1, b[i] divides every element in row i of a. With axis 2, b[j] divides every element
/// in column j. Any other axis value throws before the shapes are read.
/// </summary>
public static double[,] Divide( double[,] a, double[] b, int axis ){
	switch( axis ){
		case 1: return DivideFirstAxis( a, b );
		case 2: return DivideSecondAxis( a, b );
		default: throw new Exception( "axis must be 1 or 2" );
	}
}
/// <summary>
/// b must have one entry per row of a, or a single entry that is treated as a scalar. Example: a =
/// [[2, 4], [9, 3]] and b = [2, 3] give [[1, 2], [3, 1]]. If a has one row and b has one entry, the
/// lengths match and the loop runs instead of the scalar branch, with the same values.
/// </summary>
static double[,] DivideFirstAxis( double[,] a, double[] b ){ 
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if (rows != b.Length){
		// A one-element b falls back to scalar division of the whole matrix, whatever the row
		// count.
		if (b.Length == 1){ return Divide(a, b[0]); }
		throw new Exception("b.Length does not equal the number of rows in a.");
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = Divide(a[iRow, iCol], b[ iRow]);
		}
	}
	return result;
}
/// <summary>
/// Column counterpart of the row version: b[iCol] divides every element of column iCol. Example: a
/// = [[2, 9], [4, 3]] and b = [2, 3] give [[1, 3], [2, 1]].
/// </summary>
static double[,] DivideSecondAxis( double[,] a, double[] b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if( cols != b.Length ){
		if( b.Length == 1 ){ return Divide( a, b[ 0 ] ); }
		throw new Exception( "b.Length does not match the number of columns in a." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = Divide(a[iRow, iCol], b[iCol]);
		}
	}
	return result;}
/// <summary>
/// Here the vector is the dividend. Axis 1 runs a down the rows of b and axis 2 runs it across the
/// columns. Any other value throws.
/// </summary>
public static double[,] Divide( double[] a, double[,] b, int axis ){
	switch( axis ){
		case 1: return DivideFirstAxis( a, b );
		case 2: return DivideSecondAxis( a, b );
		default: throw new Exception( "axis is not 1 or 2" );
	}
}
/// <summary>
/// a[iRow] is divided by each element of row iRow of b, so a is the numerator. Example: a = [6, 12]
/// and b = [[2, 3], [4, 6]] give [[3, 2], [3, 2]]. Unlike the matrix-first helpers, this one is
/// public and can be called without the axis switch.
/// </summary>
public static double[,] DivideFirstAxis( double[] a, double[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if( rows != ( int ) a.Length ){
		if( a.Length == 1 ){ return Divide( a[ 0 ], b ); }
		throw new Exception( "a.Length does not match the number of rows in b." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = Divide(a[iRow], b[iRow, iCol]);
		}
	}
	return result;
}
/// <summary>
/// a[iCol] is divided by every cell of column iCol. Example: a = [6, 12] and b = [[2, 3], [6, 4]]
/// give [[3, 4], [1, 3]].
/// </summary>
public static double[,] DivideSecondAxis(double[] a, double[,] b){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if (cols != a.Length){
		if (a.Length == 1){ return Divide(a[0], b); }
		throw new Exception("a.Length does not match the number of columns in b.");
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = Divide(a[iCol], b[iRow, iCol]);
		}
	}
	return result;
}
/// <summary>
/// No shape check is needed. The result takes the bounds GetMatBounds reports for b, and the same a
/// is the numerator for every cell.
/// </summary>
public static double[,] Divide( double a, double[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = Divide(a, b[iRow, iCol]);
		}
	}
	return result;
}
/// <summary>
/// Every cell of a is divided by the one b. A zero b fills the result with infinities or NaN,
/// according to the sign of each cell.
/// </summary>
public static double[,] Divide( double[,] a, double b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = Divide(a[iRow, iCol], b);
		}
	}
	return result;
}
/// <summary>
/// Follows the same rules as the double-by-int matrix overload. Example: a = [[4, 9], [6, 8]] and a
/// 1x1 b holding 2 give [[2, 4.5], [3, 4]].
/// </summary>
public static double[,] Divide( double[,] a, double[,] b ){
	int aRows, aCols; GetMatBounds(a, out aRows, out aCols);
	int bRows, bCols; GetMatBounds(b, out bRows, out bCols);
	if( aRows != bRows || aCols != bCols ){
		if( aRows == 1 && aCols == 1 ){		// scalar expansion: a is scalar
			return Divide( a[ 0, 0 ], b );
		}
		if( bRows == 1 && bCols == 1 ){		// scalar expansion: b is scalar
			return Divide( a, b[ 0, 0 ] );
		}
		throw new Exception( "a and b are not the same shape." );
	}

	double[,] result = new double[ aRows, aCols ];
	for( int iRow = 0; iRow < aRows; iRow++ ){
		for( int iCol = 0; iCol < aCols; iCol++ ){
			result[ iRow, iCol ] = Divide( a[ iRow, iCol ], b[ iRow, iCol ] );
		}
	}
	return result;
}
/// <summary>
/// Zero-safe division of two bools. A false divisor returns 0 without calling ToAplBool. A true
/// divisor divides ToAplBool(a) by ToAplBool(b) as doubles. The test reads b itself, whereas the
/// int and double dividend overloads with a bool divisor further down compare ToAplBool(b) with 0.
/// </summary>
public static double ZDivide(bool a, bool b){ return (b) ? (double)ToAplBool(a) / (double)ToAplBool(b) : 0; }
/// <summary>
/// Each element of b is paired with the one a, and a false element of b gives 0 at that position.
/// </summary>
public static double[] ZDivide(bool a, bool[] b){
	var c = new double[b.Length];
	for (int i = 0; i < c.Length; i++){ c[i] = ZDivide(a, b[i]); }
	return c; }
/// <summary>
/// If b is false, every position becomes 0. The result length follows a.
/// </summary>
public static double[] ZDivide(bool[] a, bool b){
	var c = new double[a.Length];
	for (int i = 0; i < c.Length; i++){ c[i] = ZDivide(a[i], b); }
	return c;}
/// <summary>
/// Uses the same length rules as the double vectors: equal lengths are paired by index, a length-1
/// side is expanded, and any other mismatch throws.
/// </summary>
public static double[] ZDivide(bool[] a, bool[] b){
	if( a.Length != b.Length ){
		if( a.Length == 1 ){ return ZDivide( a[ 0 ], b ); }
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "a.length != b.Length" );
	}
	var c = new double[a.Length];
	for (int i = 0; i < c.Length; i++){ c[i] = ZDivide(a[i], b[i]); }
	return c;
}
/// <summary>
/// Uses the same axis rule as the double overloads: 1 pairs b with the rows of a and 2 pairs it
/// with the columns. Any other axis throws.
/// </summary>
public static double[,] ZDivide(bool[,] a, bool[] b, int axis){
	switch( axis ){
		case 1: return ZDivideFirstAxis( a, b );
		case 2: return ZDivideSecondAxis( a, b );
		default: throw new Exception( "axis must be 1 or 2" );
	}
}
/// <summary>
/// A row whose b entry is false comes out as all zeros. A row with a true entry holds each
/// ToAplBool value of a divided by ToAplBool(true).
/// </summary>
static double[,] ZDivideFirstAxis(bool[,] a, bool[] b){ 
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if (rows != b.Length){
		if (b.Length == 1){ return ZDivide(a, b[0]); }
		throw new Exception("b.Length does not equal the number of rows in a.");
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b[ iRow]);
		}
	}
	return result;
}
/// <summary>
/// Column version: a false b[iCol] turns the whole of column iCol into zeros.
/// </summary>
static double[,] ZDivideSecondAxis( bool[,] a, bool[] b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if( cols != b.Length ){
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "b.Length does not match the number of columns in a." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b[iCol]);
		}
	}
	return result;}
/// <summary>
/// The bool vector is the dividend here, and axis chooses whether it runs down the rows or across
/// the columns of b.
/// </summary>
public static double[,] ZDivide( bool[] a, bool[,] b, int axis ){
	switch( axis ){
		case 1: return ZDivideFirstAxis( a, b );
		case 2: return ZDivideSecondAxis( a, b );
		default: throw new Exception( "axis is not 1 or 2" );
	}
}
/// <summary>
/// a[iRow] is the numerator for every cell in row iRow of b. The zero test applies to each b cell
/// separately, so only the false cells become 0.
/// </summary>
public static double[,] ZDivideFirstAxis( bool[] a, bool[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if( rows != ( int ) a.Length ){
		if( a.Length == 1 ){ return ZDivide( a[ 0 ], b ); }
		throw new Exception( "a.Length does not match the number of rows in b." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow], b[iRow, iCol]);
		}
	}
	return result;
}
/// <summary>
/// a[iCol] is divided by each cell of column iCol. A one-element a is expanded over the whole
/// matrix.
/// </summary>
public static double[,] ZDivideSecondAxis(bool[] a, bool[,] b){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if (cols != a.Length){
		if (a.Length == 1){ return ZDivide(a[0], b); }
		throw new Exception("a.Length does not match the number of columns in b.");
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iCol], b[iRow, iCol]);
		}
	}
	return result;
}
/// <summary>
/// No shape check is made, and each false cell of b gives 0 at its position.
/// </summary>
public static double[,] ZDivide( bool a, bool[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a, b[iRow, iCol]);
		}
	}
	return result;
}
/// <summary>
/// A false b makes the whole result zeros, in a's shape.
/// </summary>
public static double[,] ZDivide( bool[,] a, bool b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b);
		}
	}
	return result;
}
/// <summary>
/// Shapes must match, or one side must be 1x1 and is expanded. Otherwise it throws before
/// allocating the result.
/// </summary>
public static double[,] ZDivide(bool[,] a, bool[,] b){
	int aRows, aCols; GetMatBounds(a, out aRows, out aCols);
	int bRows, bCols; GetMatBounds(b, out bRows, out bCols);
	if( aRows != bRows || aCols != bCols ){
		if( aRows == 1 && aCols == 1 ){		// scalar expansion: a is scalar
			return ZDivide( a[ 0, 0 ], b );
		}
		if( bRows == 1 && bCols == 1 ){		// scalar expansion: b is scalar
			return ZDivide( a, b[ 0, 0 ] );
		}
		throw new Exception( "a and b are not the same shape." );
	}
	double[,] result = new double[ aRows, aCols ];
	for( int iRow = 0; iRow < aRows; iRow++ ){
		for( int iCol = 0; iCol < aCols; iCol++ ){
			result[ iRow, iCol ] = ZDivide( a[ iRow, iCol ], b[ iRow, iCol ] );
		}
	}
	return result;
}
/// <summary>
/// A zero b returns 0. Otherwise both sides are cast to double before dividing, so an int divisor
/// never triggers integer division and the quotient keeps its fractional part.
/// </summary>
public static double ZDivide( bool a, int b ){ return ( b != 0 ) ? ( double ) ToAplBool(a) / ( double ) b : 0; }
public static double[] ZDivide( bool a, int[] b ){
	var c = new double[ b.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a, b[ i ] ); }
	return c;
}
public static double[] ZDivide( bool[] a, int b ){
	var c = new double[ a.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a[ i ], b ); }
	return c;
}
/// <summary>
/// Uses the same length rules as the other vector pairs. A zero int anywhere in b makes only that
/// position 0.
/// </summary>
public static double[] ZDivide( bool[] a, int[] b ){
	if( a.Length != b.Length ){
		if( a.Length == 1 ){ return ZDivide( a[ 0 ], b ); }
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "a.length != b.Length" );
	}
	var c = new double[ a.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a[ i ], b[ i ] ); }
	return c;
}
/// <summary>
/// Dispatches on axis for a bool matrix over an int vector. An invalid axis throws before any
/// bounds are read.
/// </summary>
public static double[,] ZDivide( bool[,] a, int[] b, int axis ){
	switch( axis ){
		case 1: return ZDivideFirstAxis( a, b );
		case 2: return ZDivideSecondAxis( a, b );
		default: throw new Exception( "axis must be 1 or 2" );
	}
}
/// <summary>
/// Example with two rows and b = [0, 5]: row 0 is all zeros, and row 1 holds each ToAplBool value
/// of a divided by 5.
/// </summary>
static double[,] ZDivideFirstAxis( bool[,] a, int[] b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if( rows != b.Length ){
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "b.Length does not equal the number of rows in a." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b[ iRow]);
		}
	}
	return result;
}
/// <summary>
/// Column counterpart: b = [0, 5] turns column 0 into zeros and divides column 1 by 5.
/// </summary>
static double[,] ZDivideSecondAxis( bool[,] a, int[] b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if( cols != b.Length ){
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "b.Length does not match the number of columns in a." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b[iCol]);
		}
	}
	return result;}
public static double[,] ZDivide( bool[] a, int[,] b, int axis ){
	switch( axis ){
		case 1: return ZDivideFirstAxis( a, b );
		case 2: return ZDivideSecondAxis( a, b );
		default: throw new Exception( "axis is not 1 or 2" );
	}
}
/// <summary>
/// With an int matrix divisor, the zero test is per cell: a 0 in b[iRow, iCol] gives 0 there
/// whatever a[iRow] is.
/// </summary>
public static double[,] ZDivideFirstAxis( bool[] a, int[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if( rows != ( int ) a.Length ){
		if( a.Length == 1 ){ return ZDivide( a[ 0 ], b ); }
		throw new Exception( "a.Length does not match the number of rows in b." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow], b[iRow, iCol]);
		}
	}
	return result;
}
/// <summary>
/// A column-count mismatch throws unless a has a single element, which is then used against every
/// cell of b.
/// </summary>
public static double[,] ZDivideSecondAxis(bool[] a, int[,] b){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if (cols != a.Length){
		if (a.Length == 1){ return ZDivide(a[0], b); }
		throw new Exception("a.Length does not match the number of columns in b.");
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iCol], b[iRow, iCol]);
		}
	}
	return result;
}
/// <summary>
/// Each int cell of b is checked for zero on its own.
/// </summary>
public static double[,] ZDivide( bool a, int[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a, b[iRow, iCol]);
		}
	}
	return result;
}
/// <summary>
/// A zero b makes every result cell 0.
/// </summary>
public static double[,] ZDivide( bool[,] a, int b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b);
		}
	}
	return result;
}
/// <summary>
/// Uses the matrix rules found throughout: equal shapes, or one 1x1 side expanded across the other.
/// </summary>
public static double[,] ZDivide(bool[,] a, int[,] b){
	int aRows, aCols; GetMatBounds(a, out aRows, out aCols);
	int bRows, bCols; GetMatBounds(b, out bRows, out bCols);
	if( aRows != bRows || aCols != bCols ){
		if( aRows == 1 && aCols == 1 ){		// scalar expansion: a is scalar
			return ZDivide( a[ 0, 0 ], b );
		}
		if( bRows == 1 && bCols == 1 ){		// scalar expansion: b is scalar
			return ZDivide( a, b[ 0, 0 ] );
		}
		throw new Exception( "a and b are not the same shape." );
	}
	double[,] result = new double[ aRows, aCols ];
	for( int iRow = 0; iRow < aRows; iRow++ ){
		for( int iCol = 0; iCol < aCols; iCol++ ){
			result[ iRow, iCol ] = ZDivide( a[ iRow, iCol ], b[ iRow, iCol ] );
		}
	}
	return result;
}
/// <summary>
/// A divisor of 0.0 or -0.0 compares equal to 0 and returns 0. A NaN divisor is not equal to 0, so
/// it is divided through and the result is NaN.
/// </summary>
public static double ZDivide( bool a, double b ){ return ( b != 0 ) ? ToAplBool(a) / ( double ) b : 0; }
public static double[] ZDivide( bool a, double[] b ){
	var c = new double[ b.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a, b[ i ] ); }
	return c;
}
public static double[] ZDivide( bool[] a, double b ){
	var c = new double[ a.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a[ i ], b ); }
	return c;
}
/// <summary>
/// Mixed bool and double vectors follow the same length-1 expansion. Each zero in b, positive or
/// negative, gives 0 at its position.
/// </summary>
public static double[] ZDivide( bool[] a, double[] b ){
	if( a.Length != b.Length ){
		if( a.Length == 1 ){ return ZDivide( a[ 0 ], b ); }
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "a.length != b.Length" );
	}
	var c = new double[ a.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a[ i ], b[ i ] ); }
	return c;
}
public static double[,] ZDivide( bool[,] a, double[] b, int axis ){
	switch( axis ){
		case 1: return ZDivideFirstAxis( a, b );
		case 2: return ZDivideSecondAxis( a, b );
		default: throw new Exception( "axis must be 1 or 2" );
	}
}
/// <summary>
/// A zero entry of b turns its row into zeros, while a NaN entry makes that row NaN.
/// </summary>
static double[,] ZDivideFirstAxis( bool[,] a, double[] b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if( rows != b.Length ){
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "b.Length does not equal the number of rows in a." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b[ iRow]);
		}
	}
	return result;
}
/// <summary>
/// Per-column version, with the same zero and NaN handling as the row version.
/// </summary>
static double[,] ZDivideSecondAxis( bool[,] a, double[] b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if( cols != b.Length ){
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "b.Length does not match the number of columns in a." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b[iCol]);
		}
	}
	return result;}
public static double[,] ZDivide( bool[] a, double[,] b, int axis ){
	switch( axis ){
		case 1: return ZDivideFirstAxis( a, b );
		case 2: return ZDivideSecondAxis( a, b );
		default: throw new Exception( "axis is not 1 or 2" );
	}
}
/// <summary>
/// a[iRow] is divided by each cell of row iRow in a double matrix, and zero cells give 0.
/// </summary>
public static double[,] ZDivideFirstAxis( bool[] a, double[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if( rows != ( int ) a.Length ){
		if( a.Length == 1 ){ return ZDivide( a[ 0 ], b ); }
		throw new Exception( "a.Length does not match the number of rows in b." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow], b[iRow, iCol]);
		}
	}
	return result;
}
public static double[,] ZDivideSecondAxis(bool[] a, double[,] b){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if (cols != a.Length){
		if (a.Length == 1){ return ZDivide(a[0], b); }
		throw new Exception("a.Length does not match the number of columns in b.");
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iCol], b[iRow, iCol]);
		}
	}
	return result;
}
public static double[,] ZDivide( bool a, double[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a, b[iRow, iCol]);
		}
	}
	return result;
}
/// <summary>
/// A single zero divisor b turns the whole result into zeros, in a's shape.
/// </summary>
public static double[,] ZDivide( bool[,] a, double b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b);
		}
	}
	return result;
}
public static double[,] ZDivide(bool[,] a, double[,] b){
	int aRows, aCols; GetMatBounds(a, out aRows, out aCols);
	int bRows, bCols; GetMatBounds(b, out bRows, out bCols);
	if( aRows != bRows || aCols != bCols ){
		if( aRows == 1 && aCols == 1 ){		// scalar expansion: a is scalar
			return ZDivide( a[ 0, 0 ], b );
		}
		if( bRows == 1 && bCols == 1 ){		// scalar expansion: b is scalar
			return ZDivide( a, b[ 0, 0 ] );
		}
		throw new Exception( "a and b are not the same shape." );
	}
	double[,] result = new double[ aRows, aCols ];
	for( int iRow = 0; iRow < aRows; iRow++ ){
		for( int iCol = 0; iCol < aCols; iCol++ ){
			result[ iRow, iCol ] = ZDivide( a[ iRow, iCol ], b[ iRow, iCol ] );
		}
	}
	return result;
}
/// <summary>
/// The test calls ToAplBool(b) and compares its result with 0, so whether a given bool counts as a
/// zero divisor depends on what ToAplBool returns. When it is nonzero, a and that value are both
/// cast to double before dividing.
/// </summary>
public static double ZDivide( int a, bool b ){ return ( ToAplBool(b) != 0 ) ? ( double ) a / ( double ) ToAplBool(b) : 0; }
public static double[] ZDivide( int a, bool[] b ){
	var c = new double[ b.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a, b[ i ] ); }
	return c;
}
public static double[] ZDivide( int[] a, bool b ){
	var c = new double[ a.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a[ i ], b ); }
	return c;
}
/// <summary>
/// Equal-length int and bool vectors are paired by index. Positions where ToAplBool gives 0 for b
/// become 0.
/// </summary>
public static double[] ZDivide( int[] a, bool[] b ){
	if( a.Length != b.Length ){
		if( a.Length == 1 ){ return ZDivide( a[ 0 ], b ); }
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "a.length != b.Length" );
	}
	var c = new double[ a.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a[ i ], b[ i ] ); }
	return c;
}
public static double[,] ZDivide( int[,] a, bool[] b, int axis ){
	switch( axis ){
		case 1: return ZDivideFirstAxis( a, b );
		case 2: return ZDivideSecondAxis( a, b );
		default: throw new Exception( "axis must be 1 or 2" );
	}
}
/// <summary>
/// Each row of int values in a is divided by the ToAplBool value of b[iRow], or set to 0 when that
/// value is 0.
/// </summary>
static double[,] ZDivideFirstAxis( int[,] a, bool[] b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if( rows != b.Length ){
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "b.Length does not equal the number of rows in a." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b[ iRow]);
		}
	}
	return result;
}
static double[,] ZDivideSecondAxis( int[,] a, bool[] b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if( cols != b.Length ){
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "b.Length does not match the number of columns in a." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b[iCol]);
		}
	}
	return result;}
public static double[,] ZDivide( int[] a, bool[,] b, int axis ){
	switch( axis ){
		case 1: return ZDivideFirstAxis( a, b );
		case 2: return ZDivideSecondAxis( a, b );
		default: throw new Exception( "axis is not 1 or 2" );
	}
}
/// <summary>
/// a[iRow] is the int numerator for each bool cell in row iRow of b, and each cell is tested on its
/// own.
/// </summary>
public static double[,] ZDivideFirstAxis( int[] a, bool[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if( rows != ( int ) a.Length ){
		if( a.Length == 1 ){ return ZDivide( a[ 0 ], b ); }
		throw new Exception( "a.Length does not match the number of rows in b." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow], b[iRow, iCol]);
		}
	}
	return result;
}
public static double[,] ZDivideSecondAxis(int[] a, bool[,] b){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if (cols != a.Length){
		if (a.Length == 1){ return ZDivide(a[0], b); }
		throw new Exception("a.Length does not match the number of columns in b.");
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iCol], b[iRow, iCol]);
		}
	}
	return result;
}
public static double[,] ZDivide( int a, bool[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a, b[iRow, iCol]);
		}
	}
	return result;
}
public static double[,] ZDivide( int[,] a, bool b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b);
		}
	}
	return result;
}
/// <summary>
/// Shapes must match, or one side must be 1x1 and is expanded. Any other pair throws.
/// </summary>
public static double[,] ZDivide(int[,] a, bool[,] b){
	int aRows, aCols; GetMatBounds(a, out aRows, out aCols);
	int bRows, bCols; GetMatBounds(b, out bRows, out bCols);
	if( aRows != bRows || aCols != bCols ){
		if( aRows == 1 && aCols == 1 ){		// scalar expansion: a is scalar
			return ZDivide( a[ 0, 0 ], b );
		}
		if( bRows == 1 && bCols == 1 ){		// scalar expansion: b is scalar
			return ZDivide( a, b[ 0, 0 ] );
		}
		throw new Exception( "a and b are not the same shape." );
	}
	double[,] result = new double[ aRows, aCols ];
	for( int iRow = 0; iRow < aRows; iRow++ ){
		for( int iCol = 0; iCol < aCols; iCol++ ){
			result[ iRow, iCol ] = ZDivide( a[ iRow, iCol ], b[ iRow, iCol ] );
		}
	}
	return result;
}
/// <summary>
/// As with the int dividend, ToAplBool(b) is compared with 0. A double a passes NaN or infinity
/// straight into the quotient when the divisor is nonzero.
/// </summary>
public static double ZDivide( double a, bool b ){ return ( ToAplBool(b) != 0 ) ? a / ToAplBool(b) : 0; }
public static double[] ZDivide( double a, bool[] b ){
	var c = new double[ b.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a, b[ i ] ); }
	return c;
}
public static double[] ZDivide( double[] a, bool b )	{
	var c = new double[ a.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a[ i ], b ); }
	return c;
}
/// <summary>
/// The length rules match the other vector overloads, and each position takes its own zero test on
/// b.
/// </summary>
public static double[] ZDivide( double[] a, bool[] b )	{
	if( a.Length != b.Length ){
		if( a.Length == 1 ){ return ZDivide( a[ 0 ], b ); }
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "a.length != b.Length" );
	}
	var c = new double[ a.Length ];
	for( int i = 0; i < c.Length; i++ ){ c[ i ] = ZDivide( a[ i ], b[ i ] ); }
	return c;
}
public static double[,] ZDivide( double[,] a, bool[] b, int axis ){
	switch( axis ){
		case 1: return ZDivideFirstAxis( a, b );
		case 2: return ZDivideSecondAxis( a, b );
		default: throw new Exception( "axis must be 1 or 2" );
	}
}
/// <summary>
/// Rows whose b entry has a ToAplBool value of 0 become zeros, and the other rows are divided by
/// that value.
/// </summary>
static double[,] ZDivideFirstAxis( double[,] a, bool[] b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if( rows != b.Length ){
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "b.Length does not equal the number of rows in a." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b[ iRow]);
		}
	}
	return result;
}
static double[,] ZDivideSecondAxis( double[,] a, bool[] b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	if( cols != b.Length ){
		if( b.Length == 1 ){ return ZDivide( a, b[ 0 ] ); }
		throw new Exception( "b.Length does not match the number of columns in a." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b[iCol]);
		}
	}
	return result;}
public static double[,] ZDivide( double[] a, bool[,] b, int axis ){
	switch( axis ){
		case 1: return ZDivideFirstAxis( a, b );
		case 2: return ZDivideSecondAxis( a, b );
		default: throw new Exception( "axis is not 1 or 2" );
	}
}
/// <summary>
/// a[iRow] is divided by each bool cell in row iRow of b, and one-element vectors are expanded over
/// the whole matrix.
/// </summary>
public static double[,] ZDivideFirstAxis( double[] a, bool[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if( rows != ( int ) a.Length ){
		if( a.Length == 1 ){ return ZDivide( a[ 0 ], b ); }
		throw new Exception( "a.Length does not match the number of rows in b." );
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow], b[iRow, iCol]);
		}
	}
	return result;
}
public static double[,] ZDivideSecondAxis(double[] a, bool[,] b){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	if (cols != a.Length){
		if (a.Length == 1){ return ZDivide(a[0], b); }
		throw new Exception("a.Length does not match the number of columns in b.");
	}
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iCol], b[iRow, iCol]);
		}
	}
	return result;
}
public static double[,] ZDivide( double a, bool[,] b ){
	int rows, cols; GetMatBounds(b, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a, b[iRow, iCol]);
		}
	}
	return result;
}
public static double[,] ZDivide( double[,] a, bool b ){
	int rows, cols; GetMatBounds(a, out rows, out cols);
	double[,] result = new double[rows, cols];
	for (int iRow = 0; iRow < rows; iRow++){
		for (int iCol = 0; iCol < cols; iCol++){
			result[iRow, iCol] = ZDivide(a[iRow, iCol], b);
		}
	}
	return result;
}
/// <summary>
/// Uses the same shape rules as the other matrix pairs, with elements passed to the double-by-bool
/// scalar overload.
/// </summary>
public static double[,] ZDivide(double[,] a, bool[,] b){
	int aRows, aCols; GetMatBounds(a, out aRows, out aCols);
	int bRows, bCols; GetMatBounds(b, out bRows, out bCols);
	if( aRows != bRows || aCols != bCols ){
		if( aRows == 1 && aCols == 1 ){		// scalar expansion: a is scalar
			return ZDivide( a[ 0, 0 ], b );
		}
		if( bRows == 1 && bCols == 1 ){		// scalar expansion: b is scalar
			return ZDivide( a, b[ 0, 0 ] );
		}
		throw new Exception( "a and b are not the same shape." );
	}
	double[,] result = new double[ aRows, aCols ];
	for( int iRow = 0; iRow < aRows; iRow++ ){
		for( int iCol = 0; iCol < aCols; iCol++ ){
			result[ iRow, iCol ] = ZDivide( a[ iRow, iCol ], b[ iRow, iCol ] );
		}
	}
	return result;
}
/// <summary>
/// Example: 7 and 2 give 3.5, because both operands are cast to double first. 7 and 0 give 0
/// instead of the DivideByZeroException that int division would raise. int.MinValue over -1 also
/// gives 2147483648 here, since the division is done in double rather than int.
/// </summary>
public static double ZDivide( int a, int b ){ return ( b != 0 ) ? ( double ) a / ( double ) b : 0; }
#endregion
	}
}
