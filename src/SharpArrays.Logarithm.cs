/*
 * Computes element-wise remainders and logarithms for scalars, vectors and matrices with mixed
 * bool, int and double operands, and every overload returns a double, double[] or double[,].
 * Overloads over arrays build a new result of the output shape, usually by looping and calling the
 * matching scalar overload, so those scalars define all the arithmetic. A length-1 vector or 1×1
 * matrix whose size differs from the other side is unwrapped and broadcast as a scalar.
 * Vector-with-matrix pairs take an axis of 1 or 2 that routes to a FirstAxis or SecondAxis helper.
 * Sizes come from GetMatBounds, and mismatches throw a plain Exception.
 */
using System;
namespace Garvirel{
	internal sealed partial class SharpArrays{
		/// <summary>
		/// Pairs column col of matrix a with b[col], and each cell computes b[col] % a[row, col]
		/// through the scalar overload, so the cells of a act as divisors. Example: a of 2×3 with b
		/// = {4, 5, 6} gives result[1, 2] = 6 % a[1, 2].
		/// </summary>
		private static double[,] RemainderSecondAxis(double[,] a, int[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length){
				// A length mismatch is tolerated only for a one-element b, which goes through the
				// matrix-by-int overload, so the result keeps a's shape whatever the column count.
				if(b.Length == 1){
					return (Remainder(a, b[0]));
				}
				else{
					// The type thrown is System.Exception itself, so a caller that wants to
					// recover from a bad shape has to catch that base type.
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a[row, col], b[col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// The axis is 1-based. Axis 1 pairs a[row] with every cell of that row of b, and axis 2
		/// pairs a[col] with every cell of that column. Any other value, including 0, throws.
		/// </summary>
		public static double[,] Remainder(double[] a, int[,] b, int axis){
			switch(axis){
				case 1:
					return(RemainderFirstAxis(a, b));
				case 2:
					return(RemainderSecondAxis(a, b));
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// Row-wise pairing: a needs one entry per row of b, and a[row] is the divisor for each
		/// cell in that row. A one-element a is used as a scalar divisor over the whole matrix
		/// instead.
		/// </summary>
		public static double[,] RemainderFirstAxis(double[] a, int[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length){
				if(a.Length == 1){
					// The result takes b's full shape. For example, a = {3} against a 4×2 b yields
					// a 4×2 result of b[r, c] % 3.
					return (Remainder(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a[row], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Column-wise pairing: a[col] divides every cell of column col. With b of 3×2 and a = {2,
		/// 5}, result[2, 1] is b[2, 1] % 5, and an a of length 3 would throw because only the
		/// column count or a single element is accepted.
		/// </summary>
		public static double[,] RemainderSecondAxis(double[] a, int[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length){
				if(a.Length == 1){
					return (Remainder(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a[col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Applies the single divisor a to every cell of b, so no shape check is needed. A b with
		/// zero rows gives an empty result with the same bounds.
		/// </summary>
		public static double[,] Remainder(double a, int[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a, b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Each cell of a becomes the divisor for the one int dividend b, and the result keeps a's
		/// shape.
		/// </summary>
		public static double[,] Remainder(double[,] a, int b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a[row, col], b);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Shapes are compared as whole bounds, so a 1×3 and a 3×1 count as a mismatch. Equal
		/// shapes go cell by cell. When both are 1×1 they match, so the broadcast branches run only
		/// when exactly the mismatched side is 1×1.
		/// </summary>
		public static double[,] Remainder(double[,] a, int[,] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			int rows2;
			int cols2;
			GetMatBounds(b, out rows2, out cols2);
			if((rows != rows2)||(cols != cols2)){
				// a is tested first: a 1×1 a is unwrapped and the result takes b's shape, for
				// example a 1×1 a with a 4×2 b gives a 4×2 result.
				if((rows == 1)&&(cols == 1)){
					return (Remainder(a[0, 0], b));
				}
				else{
					// Only now is b checked for 1×1, where it becomes the scalar dividend for
					// every cell of a.
					if((rows2 == 1)&&(cols2 == 1)){
						return (Remainder(a, b[0, 0]));
					}
					else{
						throw new Exception("a and b are not the same shape.");
					}
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a[row, col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// The operands are reversed relative to their names: b is the dividend and a the divisor,
		/// so Remainder(3, 10) is 10 % 3 = 1. C# takes the sign of a floating remainder from the
		/// dividend, so Remainder(3, -10) is -1, and Remainder(2.5, 7) is 2. A divisor of 0 yields
		/// NaN rather than an exception.
		/// </summary>
		public static double Remainder(double a, double b){
			return (b%a);
		}
		/// <summary>
		/// Uses the fixed divisor a for each element of b. An empty b gives an empty result.
		/// </summary>
		public static double[] Remainder(double a, double[] b){
			double[] result = new double[b.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Remainder(a, b[counter]);
			}
			return (result);
		}
		/// <summary>
		/// Each element of a divides the single dividend b: a = {2, 3} with b = 7 gives {1, 1}.
		/// </summary>
		public static double[] Remainder(double[] a, double b){
			double[] result = new double[a.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Remainder(a[counter], b);
			}
			return (result);
		}
		/// <summary>
		/// Equal lengths pair elements by index. Otherwise one side must have a single element,
		/// which is broadcast, with a checked first. Example: a = {4}, b = {9, 10, 11} gives {1, 2,
		/// 3}.
		/// </summary>
		public static double[] Remainder(double[] a, double[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return (Remainder(a[0], b));
				}
				else{
					// This branch is reached only when lengths differ and a is not a single
					// element, so a zero-length a with a one-element b returns an empty array
					// instead of throwing.
					if(b.Length == 1){
						return (Remainder(a, b[0]));
					}
					else{
						throw new Exception("a.length != b.Length");
					}
				}
			}
			else{
				double[] result = new double[a.Length];
				for(int counter = 0; counter<result.Length; counter++){
					result[counter] = Remainder(a[counter], b[counter]);
				}
				return (result);
			}
		}
		/// <summary>
		/// Dispatches matrix a against vector b by axis: 1 lines b up with rows and 2 with columns.
		/// Any other value throws, and the error message differs slightly from the other
		/// dispatchers.
		/// </summary>
		public static double[,] Remainder(double[,] a, double[] b, int axis){
			switch(axis){
				case 1:
					return(RemainderFirstAxis(a, b));
				case 2:
					return(RemainderSecondAxis(a, b));
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// b[row] is the dividend for every cell in its row, and a's cells are the divisors. For
		/// example, a = {{2, 3}, {4, 5}} with b = {7, 9} gives {{1, 1}, {1, 4}}.
		/// </summary>
		private static double[,] RemainderFirstAxis(double[,] a, double[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(rows != b.Length){
				// A one-element b is handed to the matrix-by-double overload, so a 3-row a with b
				// = {7} still works.
				if(b.Length == 1){
					return (Remainder(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a[row, col], b[row]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Column form of the above: result[row, col] = b[col] % a[row, col]. b must have one entry
		/// per column or exactly one entry.
		/// </summary>
		private static double[,] RemainderSecondAxis(double[,] a, double[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length){
				if(b.Length == 1){
					return (Remainder(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a[row, col], b[col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Dispatcher for vector a against matrix b with double elements, with the same 1-based
		/// axis meaning as the other dispatchers.
		/// </summary>
		public static double[,] Remainder(double[] a, double[,] b, int axis){
			switch(axis){
				case 1:
					return(RemainderFirstAxis(a, b));
				case 2:
					return(RemainderSecondAxis(a, b));
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[row] divides every cell of row row in b. A 3-row b needs an a of length 3 or 1, and a
		/// length of 2 throws.
		/// </summary>
		public static double[,] RemainderFirstAxis(double[] a, double[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length){
				if(a.Length == 1){
					return (Remainder(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a[row], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// a[col] divides each cell of column col. A single-element a skips the loop and uses the
		/// scalar-by-matrix overload.
		/// </summary>
		public static double[,] RemainderSecondAxis(double[] a, double[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length){
				if(a.Length == 1){
					return (Remainder(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a[col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Applies the scalar divisor a over every cell of b, and the bounds come from b via
		/// GetMatBounds.
		/// </summary>
		public static double[,] Remainder(double a, double[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a, b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Each cell of a is the divisor for the single dividend b, so a zero cell produces NaN in
		/// that position only while the rest are computed normally.
		/// </summary>
		public static double[,] Remainder(double[,] a, double b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a[row, col], b);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Uses the same broadcasting rule as the int-matrix form. Equal shapes go cell by cell, a
		/// 1×1 on either side is unwrapped (a first), and anything else throws.
		/// </summary>
		public static double[,] Remainder(double[,] a, double[,] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			int rows2;
			int cols2;
			GetMatBounds(b, out rows2, out cols2);
			if((rows != rows2)||(cols != cols2)){
				if((rows == 1)&&(cols == 1)){
					return (Remainder(a[0, 0], b));
				}
				else{
					if((rows2 == 1)&&(cols2 == 1)){
						return (Remainder(a, b[0, 0]));
					}
					else{
						throw new Exception("a and b are not the same shape.");
					}
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Remainder(a[row, col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Computes log base a of b as a ratio of natural logs after both bools pass through
		/// ToAplBool. The value depends entirely on what ToAplBool returns. A zero denominator
		/// gives an infinity or NaN rather than an exception.
		/// </summary>
		public static double Logarithm(bool a, bool b){
			return (Math.Log(ToAplBool(b))/Math.Log(ToAplBool(a)));
		}
		/// <summary>
		/// Uses a fixed base a for each element of b. An empty b yields an empty result.
		/// </summary>
		public static double[] Logarithm(bool a, bool[] b){
			double[] result = new double[b.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Logarithm(a, b[counter]);
			}
			return (result);
		}
		/// <summary>
		/// Uses each element of a as a base for the same argument b.
		/// </summary>
		public static double[] Logarithm(bool[] a, bool b){
			double[] result = new double[a.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Logarithm(a[counter], b);
			}
			return (result);
		}
		/// <summary>
		/// Elements pair by index when lengths agree. Otherwise a single-element side is broadcast,
		/// a checked before b, and any other mismatch throws.
		/// </summary>
		public static double[] Logarithm(bool[] a, bool[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					if(b.Length == 1){
						return (Logarithm(a, b[0]));
					}
					else{
						throw new Exception("a.length != b.Length");
					}
				}
			}
			else{
				double[] result = new double[a.Length];
				for(int counter = 0; counter<result.Length; counter++){
					result[counter] = Logarithm(a[counter], b[counter]);
				}
				return (result);
			}
		}
		/// <summary>
		/// Axis 1 lines vector b up with the rows of bases in a, and axis 2 with its columns. Other
		/// values throw.
		/// </summary>
		public static double[,] Logarithm(bool[,] a, bool[] b, int axis){
			switch(axis){
				case 1:
					return(LogarithmFirstAxis(a, b));
				case 2:
					return(LogarithmSecondAxis(a, b));
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// result[row, col] takes a[row, col] as base and b[row] as argument. b needs one entry per
		/// row, or exactly one entry, which goes to the matrix-by-bool overload.
		/// </summary>
		private static double[,] LogarithmFirstAxis(bool[,] a, bool[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(rows != b.Length){
				if(b.Length == 1){
					return (Logarithm(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[row]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Column form: b[col] is the argument for every base in column col, so b must have one
		/// entry per column or a single entry.
		/// </summary>
		private static double[,] LogarithmSecondAxis(bool[,] a, bool[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length){
				if(b.Length == 1){
					return (Logarithm(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Here vector a holds the bases and matrix b the arguments. The axis selects whether a
		/// runs down rows (1) or across columns (2).
		/// </summary>
		public static double[,] Logarithm(bool[] a, bool[,] b, int axis){
			switch(axis){
				case 1:
					return(LogarithmFirstAxis(a, b));
				case 2:
					return(LogarithmSecondAxis(a, b));
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[row] is the base for the whole row of b. With a 3-row b, an a of length 3 or 1 is
		/// accepted and length 2 throws.
		/// </summary>
		public static double[,] LogarithmFirstAxis(bool[] a, bool[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// a[col] is the base for column col of b. A single-element a bypasses the loop and uses
		/// the bool-by-matrix overload.
		/// </summary>
		public static double[,] LogarithmSecondAxis(bool[] a, bool[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Applies the single base a to every cell of b, with the result shaped like b.
		/// </summary>
		public static double[,] Logarithm(bool a, bool[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a, b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Every cell of a is a base for the one argument b, and the result has a's shape.
		/// </summary>
		public static double[,] Logarithm(bool[,] a, bool b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Works cell by cell when shapes agree. A 1×1 a, then a 1×1 b, is broadcast, and otherwise
		/// it throws.
		/// </summary>
		public static double[,] Logarithm(bool[,] a, bool[,] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			int rows2;
			int cols2;
			GetMatBounds(b, out rows2, out cols2);
			if((rows != rows2)||(cols != cols2)){
				if((rows == 1)&&(cols == 1)){
					return (Logarithm(a[0, 0], b));
				}
				else{
					if((rows2 == 1)&&(cols2 == 1)){
						return (Logarithm(a, b[0, 0]));
					}
					else{
						throw new Exception("a and b are not the same shape.");
					}
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// The numeric argument b goes straight to Math.Log and only the base is converted by
		/// ToAplBool. A negative b gives NaN and a b of 0 gives a negative infinity in the
		/// numerator, so such inputs become special values instead of throwing.
		/// </summary>
		public static double Logarithm(bool a, int b){
			return (Math.Log(b)/Math.Log(ToAplBool(a)));
		}
		/// <summary>
		/// Uses one bool base a across each int argument in b.
		/// </summary>
		public static double[] Logarithm(bool a, int[] b){
			double[] result = new double[b.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Logarithm(a, b[counter]);
			}
			return (result);
		}
		/// <summary>
		/// Uses each bool base in a against the single int argument b.
		/// </summary>
		public static double[] Logarithm(bool[] a, int b){
			double[] result = new double[a.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Logarithm(a[counter], b);
			}
			return (result);
		}
		/// <summary>
		/// Pairs by index for equal lengths. A one-element a or b is broadcast, and other
		/// mismatches throw.
		/// </summary>
		public static double[] Logarithm(bool[] a, int[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					if(b.Length == 1){
						return (Logarithm(a, b[0]));
					}
					else{
						throw new Exception("a.length != b.Length");
					}
				}
			}
			else{
				double[] result = new double[a.Length];
				for(int counter = 0; counter<result.Length; counter++){
					result[counter] = Logarithm(a[counter], b[counter]);
				}
				return (result);
			}
		}
		/// <summary>
		/// Matrix of bool bases against an int vector of arguments, where axis 1 matches rows and
		/// axis 2 matches columns.
		/// </summary>
		public static double[,] Logarithm(bool[,] a, int[] b, int axis){
			switch(axis){
				case 1:
					return(LogarithmFirstAxis(a, b));
				case 2:
					return(LogarithmSecondAxis(a, b));
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// b[row] is the argument for every base in that row of a. A one-element b is routed to the
		/// matrix-by-int overload.
		/// </summary>
		private static double[,] LogarithmFirstAxis(bool[,] a, int[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(rows != b.Length){
				if(b.Length == 1){
					return (Logarithm(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[row]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// b[col] is the argument for every base in that column. A b sized neither to the column
		/// count nor to one element throws.
		/// </summary>
		private static double[,] LogarithmSecondAxis(bool[,] a, int[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length){
				if(b.Length == 1){
					return (Logarithm(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Bool bases in vector a against an int matrix of arguments, with a 1-based axis.
		/// </summary>
		public static double[,] Logarithm(bool[] a, int[,] b, int axis){
			switch(axis){
				case 1:
					return(LogarithmFirstAxis(a, b));
				case 2:
					return(LogarithmSecondAxis(a, b));
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[row] is the base used for every argument in row row of b.
		/// </summary>
		public static double[,] LogarithmFirstAxis(bool[] a, int[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// a[col] is the base for each argument in column col of b. A one-element a is broadcast
		/// across all of b.
		/// </summary>
		public static double[,] LogarithmSecondAxis(bool[] a, int[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Applies the single bool base a to each int cell of b.
		/// </summary>
		public static double[,] Logarithm(bool a, int[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a, b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Uses each bool cell of a as a base for the one int argument b.
		/// </summary>
		public static double[,] Logarithm(bool[,] a, int b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Equal shapes go cell by cell. A 1×1 operand on either side is broadcast, and other shape
		/// pairs throw.
		/// </summary>
		public static double[,] Logarithm(bool[,] a, int[,] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			int rows2;
			int cols2;
			GetMatBounds(b, out rows2, out cols2);
			if((rows != rows2)||(cols != cols2)){
				if((rows == 1)&&(cols == 1)){
					return (Logarithm(a[0, 0], b));
				}
				else{
					if((rows2 == 1)&&(cols2 == 1)){
						return (Logarithm(a, b[0, 0]));
					}
					else{
						throw new Exception("a and b are not the same shape.");
					}
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Same formula with a double argument. For example, b = 0.5 gives Math.Log(b) &lt; 0, so
		/// the sign of the result follows the sign of the converted base's log.
		/// </summary>
		public static double Logarithm(bool a, double b){
			return (Math.Log(b)/Math.Log(ToAplBool(a)));
		}
		/// <summary>
		/// Applies the fixed bool base to each double argument.
		/// </summary>
		public static double[] Logarithm(bool a, double[] b){
			double[] result = new double[b.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Logarithm(a, b[counter]);
			}
			return (result);
		}
		/// <summary>
		/// Uses each bool base against the one double argument.
		/// </summary>
		public static double[] Logarithm(bool[] a, double b){
			double[] result = new double[a.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Logarithm(a[counter], b);
			}
			return (result);
		}
		/// <summary>
		/// Equal lengths pair by index. Otherwise a single-element side, a first, is broadcast.
		/// </summary>
		public static double[] Logarithm(bool[] a, double[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					if(b.Length == 1){
						return (Logarithm(a, b[0]));
					}
					else{
						throw new Exception("a.length != b.Length");
					}
				}
			}
			else{
				double[] result = new double[a.Length];
				for(int counter = 0; counter<result.Length; counter++){
					result[counter] = Logarithm(a[counter], b[counter]);
				}
				return (result);
			}
		}
		/// <summary>
		/// Dispatches a bool matrix of bases against a double vector of arguments, with axis 1 for
		/// rows and 2 for columns.
		/// </summary>
		public static double[,] Logarithm(bool[,] a, double[] b, int axis){
			switch(axis){
				case 1:
					return(LogarithmFirstAxis(a, b));
				case 2:
					return(LogarithmSecondAxis(a, b));
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// b[row] is the argument shared by the whole row of bases in a.
		/// </summary>
		private static double[,] LogarithmFirstAxis(bool[,] a, double[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(rows != b.Length){
				if(b.Length == 1){
					return (Logarithm(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[row]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// b[col] is the argument shared by each base in column col.
		/// </summary>
		private static double[,] LogarithmSecondAxis(bool[,] a, double[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length){
				if(b.Length == 1){
					return (Logarithm(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Dispatches bool vector bases against a double matrix of arguments by axis.
		/// </summary>
		public static double[,] Logarithm(bool[] a, double[,] b, int axis){
			switch(axis){
				case 1:
					return(LogarithmFirstAxis(a, b));
				case 2:
					return(LogarithmSecondAxis(a, b));
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[row] is the base for each argument in row row. a's length must equal the row count or
		/// be 1.
		/// </summary>
		public static double[,] LogarithmFirstAxis(bool[] a, double[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// a[col] is the base for each argument in column col. a's length must equal the column
		/// count or be 1.
		/// </summary>
		public static double[,] LogarithmSecondAxis(bool[] a, double[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Applies one bool base to every double cell of b.
		/// </summary>
		public static double[,] Logarithm(bool a, double[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a, b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Uses every bool cell of a as a base for the single double argument b.
		/// </summary>
		public static double[,] Logarithm(bool[,] a, double b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Follows the same shape rule: matching shapes go element-wise, a 1×1 side is broadcast (a
		/// checked first), and anything else throws.
		/// </summary>
		public static double[,] Logarithm(bool[,] a, double[,] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			int rows2;
			int cols2;
			GetMatBounds(b, out rows2, out cols2);
			if((rows != rows2)||(cols != cols2)){
				if((rows == 1)&&(cols == 1)){
					return (Logarithm(a[0, 0], b));
				}
				else{
					if((rows2 == 1)&&(cols2 == 1)){
						return (Logarithm(a, b[0, 0]));
					}
					else{
						throw new Exception("a and b are not the same shape.");
					}
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Takes an integer base a and a bool argument converted by ToAplBool. An a of 1 makes
		/// Math.Log(a) zero, so the result is an infinity or NaN, and a negative a gives NaN
		/// because Math.Log of a negative number is NaN.
		/// </summary>
		public static double Logarithm(int a, bool b){
			return (Math.Log(ToAplBool(b))/Math.Log(a));
		}
		/// <summary>
		/// Uses the fixed int base a for each bool argument in b.
		/// </summary>
		public static double[] Logarithm(int a, bool[] b){
			double[] result = new double[b.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Logarithm(a, b[counter]);
			}
			return (result);
		}
		/// <summary>
		/// Uses each int base in a against the single bool argument.
		/// </summary>
		public static double[] Logarithm(int[] a, bool b){
			double[] result = new double[a.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Logarithm(a[counter], b);
			}
			return (result);
		}
		/// <summary>
		/// Pairs by index when lengths agree. A one-element a or b is broadcast, and any other
		/// mismatch throws.
		/// </summary>
		public static double[] Logarithm(int[] a, bool[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					if(b.Length == 1){
						return (Logarithm(a, b[0]));
					}
					else{
						throw new Exception("a.length != b.Length");
					}
				}
			}
			else{
				double[] result = new double[a.Length];
				for(int counter = 0; counter<result.Length; counter++){
					result[counter] = Logarithm(a[counter], b[counter]);
				}
				return (result);
			}
		}
		/// <summary>
		/// Dispatches int bases in matrix a against bool arguments in vector b, with axis 1 for
		/// rows and 2 for columns.
		/// </summary>
		public static double[,] Logarithm(int[,] a, bool[] b, int axis){
			switch(axis){
				case 1:
					return(LogarithmFirstAxis(a, b));
				case 2:
					return(LogarithmSecondAxis(a, b));
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// b[row] is the argument for every int base in that row. A one-element b uses the
		/// matrix-by-bool overload.
		/// </summary>
		private static double[,] LogarithmFirstAxis(int[,] a, bool[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(rows != b.Length){
				if(b.Length == 1){
					return (Logarithm(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[row]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// b[col] is the argument for every int base in column col.
		/// </summary>
		private static double[,] LogarithmSecondAxis(int[,] a, bool[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length){
				if(b.Length == 1){
					return (Logarithm(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Dispatches int vector bases against a bool matrix of arguments by the 1-based axis.
		/// </summary>
		public static double[,] Logarithm(int[] a, bool[,] b, int axis){
			switch(axis){
				case 1:
					return(LogarithmFirstAxis(a, b));
				case 2:
					return(LogarithmSecondAxis(a, b));
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		/// <summary>
		/// a[row] is the base for each argument in the matching row of b.
		/// </summary>
		public static double[,] LogarithmFirstAxis(int[] a, bool[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(rows != a.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of rows in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// a[col] is the base for each argument in the matching column of b.
		/// </summary>
		public static double[,] LogarithmSecondAxis(int[] a, bool[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			if(cols != a.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					throw new Exception("a.Length does not match the number of columns in b.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Applies the single int base to each bool cell of b.
		/// </summary>
		public static double[,] Logarithm(int a, bool[,] b){
			int rows;
			int cols;
			GetMatBounds(b, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a, b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Uses each int cell of a as a base for the one bool argument. A cell of 1 gives an
		/// infinity or NaN only at that position.
		/// </summary>
		public static double[,] Logarithm(int[,] a, bool b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Equal shapes go cell by cell. A 1×1 operand is broadcast, a before b, and other
		/// mismatches throw.
		/// </summary>
		public static double[,] Logarithm(int[,] a, bool[,] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			int rows2;
			int cols2;
			GetMatBounds(b, out rows2, out cols2);
			if((rows != rows2)||(cols != cols2)){
				if((rows == 1)&&(cols == 1)){
					return (Logarithm(a[0, 0], b));
				}
				else{
					if((rows2 == 1)&&(cols2 == 1)){
						return (Logarithm(a, b[0, 0]));
					}
					else{
						throw new Exception("a and b are not the same shape.");
					}
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[row, col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Takes a double base and a bool argument converted by ToAplBool. A base between 0 and 1,
		/// such as 0.5, has a negative natural log, which flips the sign of the quotient.
		/// </summary>
		public static double Logarithm(double a, bool b){
			return (Math.Log(ToAplBool(b))/Math.Log(a));
		}
		/// <summary>
		/// Applies the fixed double base to each bool argument.
		/// </summary>
		public static double[] Logarithm(double a, bool[] b){
			double[] result = new double[b.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Logarithm(a, b[counter]);
			}
			return (result);
		}
		/// <summary>
		/// Uses each double base against the single bool argument.
		/// </summary>
		public static double[] Logarithm(double[] a, bool b){
			double[] result = new double[a.Length];
			for(int counter = 0; counter<result.Length; counter++){
				result[counter] = Logarithm(a[counter], b);
			}
			return (result);
		}
		/// <summary>
		/// Equal lengths pair by index. A single-element a, then b, is broadcast, and other
		/// mismatches throw.
		/// </summary>
		public static double[] Logarithm(double[] a, bool[] b){
			if(a.Length != b.Length){
				if(a.Length == 1){
					return (Logarithm(a[0], b));
				}
				else{
					if(b.Length == 1){
						return (Logarithm(a, b[0]));
					}
					else{
						throw new Exception("a.length != b.Length");
					}
				}
			}
			else{
				double[] result = new double[a.Length];
				for(int counter = 0; counter<result.Length; counter++){
					result[counter] = Logarithm(a[counter], b[counter]);
				}
				return (result);
			}
		}
		/// <summary>
		/// Dispatches double bases in matrix a against bool arguments in vector b, with axis 1 for
		/// rows and 2 for columns.
		/// </summary>
		public static double[,] Logarithm(double[,] a, bool[] b, int axis){
			switch(axis){
				case 1:
					return(LogarithmFirstAxis(a, b));
				case 2:
					return(LogarithmSecondAxis(a, b));
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		/// <summary>
		/// b[row] is the argument for every double base in row row. b needs one entry per row or a
		/// single entry.
		/// </summary>
		private static double[,] LogarithmFirstAxis(double[,] a, bool[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(rows != b.Length){
				if(b.Length == 1){
					return (Logarithm(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not equal the number of rows in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[row]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// b[col] is the argument for every double base in column col. b needs one entry per column
		/// or a single entry.
		/// </summary>
		private static double[,] LogarithmSecondAxis(double[,] a, bool[] b){
			int rows;
			int cols;
			GetMatBounds(a, out rows, out cols);
			if(cols != b.Length){
				if(b.Length == 1){
					return (Logarithm(a, b[0]));
				}
				else{
					throw new Exception("b.Length does not match the number of columns in a.");
				}
			}
			else{
				double[,] result = new double[rows, cols];
				for(int row = 0;row<rows;row++){
					for(int col = 0; col<cols; col++){
						result[row, col] = Logarithm(a[row, col], b[col]);
					}
				}
				return (result);
			}
		}
		/// <summary>
		/// Dispatches double vector bases against a bool matrix of arguments, sending axis 1 and 2
		/// to the row and column helpers. Other values throw.
		/// </summary>
		public static double[,] Logarithm(double[] a, bool[,] b, int axis){
			switch(axis){
				case 1:
					return(LogarithmFirstAxis(a, b));
				case 2:
					return(LogarithmSecondAxis(a, b));
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
	}
}
