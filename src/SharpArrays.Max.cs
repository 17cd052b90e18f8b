namespace Garvirel
{
	using System;
	using System.Linq;

    internal sealed partial class SharpArrays
    {
		/// <summary>
		/// Raises the single base a to every exponent in b, one cell at a time, into a new matrix
		/// with b's shape. b is only read, never written. A 0-row or 0-column b gives an empty
		/// result without calling the scalar Power.
		/// </summary>
		public static double[,] Power(double a, double[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			double[,] res = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					res[row,column] = Power(a, b[row,column]);
				}
			}
			return res;
		}
		
		/// <summary>
		/// Mirror of the overload above: every cell of a is raised to the one exponent b. The
		/// result keeps a's shape, and a is left unchanged.
		/// </summary>
		public static double[,] Power(double[,] a, double b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			double[,] res = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					res[row,column] = Power(a[row,column], b);
				}
			}
			return res;
		}

		/// <summary>
		/// Element-wise power of two matrices. Equal shapes pair cell [r,c] of a with cell [r,c] of
		/// b. A 1x1 operand is treated as a scalar and stretched over the other. Any other mismatch
		/// throws, including a 1xN against an Nx1.
		/// </summary>
		public static double[,] Power(double[,] a, double[,] b){
			int aRows, aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			int bRows, bColumns;
			GetMatBounds(b, out bRows, out bColumns);
			
			//If a and b are not the same shape, and one or both are scalars, pass to the correct
			//method that handles vector and scalar combinations.
			if(aRows != bRows || aColumns != bColumns){
				// a is checked before b. If a is 1x1 and b is 0x0, the shapes differ, so the call
				// goes to the scalar path and returns an empty 0x0 result instead of throwing.
				if(aRows == 1 && aColumns == 1){
					return Power(a[0,0], b);
				}
				else if(bRows == 1 && bColumns == 1){
					return Power(a, b[0,0]);
				}
				else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			
			double[,] res = new double[aRows, aColumns];
			for(int row = 0; row < aRows; row++){
				for(int column = 0; column < aColumns; column++){
					// Operand order matters here, unlike in Max: a supplies the base and b the
					// exponent. For example, a = 2 and b = 3 gives Power(2, 3), not Power(3, 2).
					res[row,column] = Power(a[row,column],b[row,column]);
				}
			}
			return res;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int Max(bool a, bool b){
			return Math.Max(ToAplBool(a), ToAplBool(b));
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(bool a, bool[] b){
			int[] ret = new int[b.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a, b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(bool[] a, bool b){
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(bool[] a, bool[] b){
			// Two vectors of different lengths are reconciled only when one has exactly one
			// element. That element is stretched across the other vector: [true] against [false,
			// true, false] compares true with each of the three. Lengths such as 2 and 3 throw.
			if(a.Length != b.Length){
				// A length-1 a is tested before a length-1 b. If a has length 1 and b has length
				// 0, the result is an empty array rather than an exception.
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("a.length != b.Length");
				}
			}
			
			// This point is reached only when the lengths are equal, so b[i] is always in range.
			// Two empty vectors yield an empty array.
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static int[,] Max(bool[,] a, bool[] b, int axis){
			switch(axis){
				case 1 : //vertical
					// Axis 1 pairs b[row] with every cell of that row. For a 2x3 a and b = [x, y],
					// row 0 is compared with x three times, and row 1 with y.
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					// Axis 2 pairs b[column] with every cell of that column. For a 2x3 a, b must
					// have 3 elements, and column 2 of both rows uses b[2].
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		/// <summary>
		/// Axis-1 worker. b's length must equal a's row count.
		/// </summary>
		private static int[,] MaxFirstAxis(bool[,] a, bool[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(rows != b.Length){
				// A length-1 b is stretched as a scalar over the whole of a, whatever the axis.
				// This check runs only after the lengths differ. When a has exactly one row, a
				// length-1 b matches normally and takes the loop.
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(var column = 0; column < columns; column++){
					// The row index selects the vector element, so each element of b is reused
					// once per column.
					ret[row,column] = Max(a[row,column], b[row]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Axis-2 worker. b's length must equal a's column count. A length-1 b falls back to the
		/// scalar overload, as in the axis-1 worker.
		/// </summary>
		private static int[,] MaxSecondAxis(bool[,] a, bool[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(columns != b.Length){
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					// The column index selects the vector element, so each element of b is reused
					// once per row.
					ret[row,column] = Max(a[row,column], b[column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static int[,] Max(bool[] a, bool[,] b, int axis){
			switch(axis){
				case 1 : //vertical
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		/// <summary>
		/// Public axis-1 worker, also callable directly without an axis argument. a's length must
		/// equal b's row count, unless a has length 1, in which case it is stretched over b.
		/// </summary>
		public static int[,] MaxFirstAxis(bool[] a, bool[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(rows != a.Length){
				if(a.Length == 1){
					// a[0] is stretched over every cell of b. An empty b therefore returns an
					// empty matrix.
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Public axis-2 worker. a's length must equal b's column count, unless a has length 1.
		/// </summary>
		public static int[,] MaxSecondAxis(bool[] a, bool[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(columns != a.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[column], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(bool a, bool[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a, b[row,column]);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(bool[,] a, bool b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column],b);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(bool[,] a, bool[,] b){
			int aRows, aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			int bRows, bColumns;
			GetMatBounds(b, out bRows, out bColumns);
			
			//If a and b are not the same shape, and one or both are scalars, pass to the correct
			//method that handles vector and scalar combinations.
			if(aRows != bRows || aColumns != bColumns){
				// The 1x1 test on a comes first. When both are 1x1, the shapes are equal and this
				// branch is never reached.
				if(aRows == 1 && aColumns == 1){
					return Max(a[0,0], b);
				}
				else if(bRows == 1 && bColumns == 1){
					return Max(a, b[0,0]);
				}
				else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			
			int[,] ret = new int[aRows, aColumns];
			for(int row = 0; row < aRows; row++){
				for(int column = 0; column < aColumns; column++){
					ret[row,column] = Max(a[row,column], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int Max(bool a, int b){
			return Math.Max(ToAplBool(a), b);
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(bool a, int[] b){
			int[] ret = new int[b.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a, b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(bool[] a, int b){
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(bool[] a, int[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("a.length != b.Length");
				}
			}
			
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static int[,] Max(bool[,] a, int[] b, int axis){
			switch(axis){
				case 1 : //vertical
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		/// <summary>
		/// b's length must match a's rows. A single-element b is applied to every cell.
		/// </summary>
		private static int[,] MaxFirstAxis(bool[,] a, int[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(rows != b.Length){
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(var column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column], b[row]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// b's length must match a's columns. A single-element b is applied to every cell.
		/// </summary>
		private static int[,] MaxSecondAxis(bool[,] a, int[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(columns != b.Length){
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column], b[column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static int[,] Max(bool[] a, int[,] b, int axis){
			switch(axis){
				case 1 : //vertical
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		/// <summary>
		/// Public. a's length must equal b's row count, unless a has length 1.
		/// </summary>
		public static int[,] MaxFirstAxis(bool[] a, int[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(rows != a.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Public. a's length must equal b's column count, unless a has length 1.
		/// </summary>
		public static int[,] MaxSecondAxis(bool[] a, int[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(columns != a.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[column], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(bool a, int[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a, b[row,column]);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(bool[,] a, int b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column],b);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(bool[,] a, int[,] b){
			int aRows, aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			int bRows, bColumns;
			GetMatBounds(b, out bRows, out bColumns);
			
			//If a and b are not the same shape, and one or both are scalars, pass to the correct
			//method that handles vector and scalar combinations.
			if(aRows != bRows || aColumns != bColumns){
				if(aRows == 1 && aColumns == 1){
					return Max(a[0,0], b);
				}
				else if(bRows == 1 && bColumns == 1){
					return Max(a, b[0,0]);
				}
				else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			
			int[,] ret = new int[aRows, aColumns];
			for(int row = 0; row < aRows; row++){
				for(int column = 0; column < aColumns; column++){
					ret[row,column] = Max(a[row,column], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double Max(bool a, double b){
			return Math.Max(ToAplBool(a), b);
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[] Max(bool a, double[] b){
			double[] ret = new double[b.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a, b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[] Max(bool[] a, double b){
			double[] ret = new double[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[] Max(bool[] a, double[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("a.length != b.Length");
				}
			}
			
			double[] ret = new double[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static double[,] Max(bool[,] a, double[] b, int axis){
			switch(axis){
				case 1 : //vertical
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		/// <summary>
		/// b's length must match a's rows. A single-element b is applied to every cell.
		/// </summary>
		private static double[,] MaxFirstAxis(bool[,] a, double[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(rows != b.Length){
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(var column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column], b[row]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// b's length must match a's columns. A single-element b is applied to every cell.
		/// </summary>
		private static double[,] MaxSecondAxis(bool[,] a, double[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(columns != b.Length){
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column], b[column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static double[,] Max(bool[] a, double[,] b, int axis){
			switch(axis){
				case 1 : //vertical
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		/// <summary>
		/// Public. a's length must equal b's row count, unless a has length 1.
		/// </summary>
		public static double[,] MaxFirstAxis(bool[] a, double[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(rows != a.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Public. a's length must equal b's column count, unless a has length 1.
		/// </summary>
		public static double[,] MaxSecondAxis(bool[] a, double[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(columns != a.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[column], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[,] Max(bool a, double[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a, b[row,column]);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[,] Max(bool[,] a, double b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column],b);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[,] Max(bool[,] a, double[,] b){
			int aRows, aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			int bRows, bColumns;
			GetMatBounds(b, out bRows, out bColumns);
			
			//If a and b are not the same shape, and one or both are scalars, pass to the correct
			//method that handles vector and scalar combinations.
			if(aRows != bRows || aColumns != bColumns){
				if(aRows == 1 && aColumns == 1){
					return Max(a[0,0], b);
				}
				else if(bRows == 1 && bColumns == 1){
					return Max(a, b[0,0]);
				}
				else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			
			double[,] ret = new double[aRows, aColumns];
			for(int row = 0; row < aRows; row++){
				for(int column = 0; column < aColumns; column++){
					ret[row,column] = Max(a[row,column], b[row,column]);
				}
			}
			return ret;
		}
		
			/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int Max(int a, bool b){
			return Math.Max(a, ToAplBool(b));
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(int a, bool[] b){
			int[] ret = new int[b.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a, b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(int[] a, bool b){
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(int[] a, bool[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("a.length != b.Length");
				}
			}
			
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static int[,] Max(int[,] a, bool[] b, int axis){
			switch(axis){
				case 1 : //vertical
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		private static int[,] MaxFirstAxis(int[,] a, bool[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(rows != b.Length){
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(var column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column], b[row]);
				}
			}
			return ret;
		}
		
		private static int[,] MaxSecondAxis(int[,] a, bool[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(columns != b.Length){
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column], b[column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static int[,] Max(int[] a, bool[,] b, int axis){
			switch(axis){
				case 1 : //vertical
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		public static int[,] MaxFirstAxis(int[] a, bool[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(rows != a.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row], b[row,column]);
				}
			}
			return ret;
		}
		
		public static int[,] MaxSecondAxis(int[] a, bool[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(columns != a.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[column], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(int a, bool[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a, b[row,column]);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(int[,] a, bool b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column],b);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(int[,] a, bool[,] b){
			int aRows, aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			int bRows, bColumns;
			GetMatBounds(b, out bRows, out bColumns);
			
			//If a and b are not the same shape, and one or both are scalars, pass to the correct
			//method that handles vector and scalar combinations.
			if(aRows != bRows || aColumns != bColumns){
				if(aRows == 1 && aColumns == 1){
					return Max(a[0,0], b);
				}
				else if(bRows == 1 && bColumns == 1){
					return Max(a, b[0,0]);
				}
				else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			
			int[,] ret = new int[aRows, aColumns];
			for(int row = 0; row < aRows; row++){
				for(int column = 0; column < aColumns; column++){
					ret[row,column] = Max(a[row,column], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double Max(double a, bool b){
			return Math.Max(a, ToAplBool(b));
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[] Max(double a, bool[] b){
			double[] ret = new double[b.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a, b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[] Max(double[] a, bool b){
			double[] ret = new double[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[] Max(double[] a, bool[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("a.length != b.Length");
				}
			}
			
			double[] ret = new double[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static double[,] Max(double[,] a, bool[] b, int axis){
			switch(axis){
				case 1 : //vertical
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		private static double[,] MaxFirstAxis(double[,] a, bool[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(rows != b.Length){
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(var column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column], b[row]);
				}
			}
			return ret;
		}
		
		private static double[,] MaxSecondAxis(double[,] a, bool[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(columns != b.Length){
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column], b[column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static double[,] Max(double[] a, bool[,] b, int axis){
			switch(axis){
				case 1 : //vertical
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		public static double[,] MaxFirstAxis(double[] a, bool[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(rows != a.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row], b[row,column]);
				}
			}
			return ret;
		}
		
		public static double[,] MaxSecondAxis(double[] a, bool[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(columns != a.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[column], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[,] Max(double a, bool[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a, b[row,column]);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[,] Max(double[,] a, bool b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			double[,] ret = new double[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column],b);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[,] Max(double[,] a, bool[,] b){
			int aRows, aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			int bRows, bColumns;
			GetMatBounds(b, out bRows, out bColumns);
			
			//If a and b are not the same shape, and one or both are scalars, pass to the correct
			//method that handles vector and scalar combinations.
			if(aRows != bRows || aColumns != bColumns){
				if(aRows == 1 && aColumns == 1){
					return Max(a[0,0], b);
				}
				else if(bRows == 1 && bColumns == 1){
					return Max(a, b[0,0]);
				}
				else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			
			double[,] ret = new double[aRows, aColumns];
			for(int row = 0; row < aRows; row++){
				for(int column = 0; column < aColumns; column++){
					ret[row,column] = Max(a[row,column], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int Max(int a, int b){
			return Math.Max(a, b);
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(int a, int[] b){
			int[] ret = new int[b.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a, b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(int[] a, int b){
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[] Max(int[] a, int[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("a.length != b.Length");
				}
			}
			
			int[] ret = new int[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static int[,] Max(int[,] a, int[] b, int axis){
			switch(axis){
				case 1 : //vertical
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		private static int[,] MaxFirstAxis(int[,] a, int[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(rows != b.Length){
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(var column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column], b[row]);
				}
			}
			return ret;
		}
		
		private static int[,] MaxSecondAxis(int[,] a, int[] b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			
			if(columns != b.Length){
				if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column], b[column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b along the given axis.
		/// Axis can be 1 (vertical) or 2 (horizontal).
		/// Dimensions of b must then match the corresponding dimension of a.
		/// </summary>
		public static int[,] Max(int[] a, int[,] b, int axis){
			switch(axis){
				case 1 : //vertical
					return MaxFirstAxis(a, b);
				case 2 : //horizontal
					return MaxSecondAxis(a, b);
				default : //Should never get here
					throw new Exception("axis is not 1 or 2");
			}
		}
		
		public static int[,] MaxFirstAxis(int[] a, int[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(rows != a.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row], b[row,column]);
				}
			}
			return ret;
		}
		
		public static int[,] MaxSecondAxis(int[] a, int[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			if(columns != a.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[column], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(int a, int[,] b){
			int rows, columns;
			GetMatBounds(b, out rows, out columns);
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a, b[row,column]);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(int[,] a, int b){
			int rows, columns;
			GetMatBounds(a, out rows, out columns);
			int[,] ret = new int[rows, columns];
			for(int row = 0; row < rows; row++){
				for(int column = 0; column < columns; column++){
					ret[row,column] = Max(a[row,column],b);
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static int[,] Max(int[,] a, int[,] b){
			int aRows, aColumns;
			GetMatBounds(a, out aRows, out aColumns);
			int bRows, bColumns;
			GetMatBounds(b, out bRows, out bColumns);
			
			//If a and b are not the same shape, and one or both are scalars, pass to the correct
			//method that handles vector and scalar combinations.
			if(aRows != bRows || aColumns != bColumns){
				if(aRows == 1 && aColumns == 1){
					return Max(a[0,0], b);
				}
				else if(bRows == 1 && bColumns == 1){
					return Max(a, b[0,0]);
				}
				else{
					throw new Exception("a and b are not the same shape.");
				}
			}
			
			int[,] ret = new int[aRows, aColumns];
			for(int row = 0; row < aRows; row++){
				for(int column = 0; column < aColumns; column++){
					ret[row,column] = Max(a[row,column], b[row,column]);
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double Max(int a, double b){
			return Math.Max(a, b);
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[] Max(int a, double[] b){
			double[] ret = new double[b.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a, b[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[] Max(int[] a, double b){
			double[] ret = new double[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b);
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the maximum value between a and b.
		/// </summary>
		public static double[] Max(int[] a, double[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return Max(a[0], b);
				}
				else if(b.Length == 1){
					return Max(a, b[0]);
				}
				else{
					throw new Exception("a.length != b.Length");
				}
			}
			
			double[] ret = new double[a.Length];
			for(int i = 0; i < ret.Length; i++){
				ret[i] = Max(a[i], b[i]);
			}
			return ret;
		}
    }
}
