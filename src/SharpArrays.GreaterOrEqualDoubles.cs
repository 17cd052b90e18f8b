/*
 * Elementwise greater-or-equal tests between int and double operands shaped as scalars, vectors
 * and matrices, each returning a newly allocated bool array of the result's shape. Every array
 * overload loops over elements and hands each pair to a scalar GE, so the scalar overloads decide
 * each cell. Operands of unequal size are reconciled by broadcasting: a length-1 vector or 1x1
 * matrix is treated as a scalar, and a vector paired with a matrix is spread along rows (axis 1)
 * or columns (axis 2) through the axis-dispatching overloads. Any other size mismatch throws a
 * plain Exception.
 */
using System;

namespace Garvirel
{
	// At each function, don't test nElements
	
	
	partial class SharpArrays
	{
		/////////////////////////////////////GE
		
		//Int
		//Double
		public static bool[,] GESecondAxis(int[] a, double[,] b)
		{
			// GetMatBounds fills r and c, which serve as the row and column loop bounds; a has to
			// supply one value per column of b.
			int r, c;
			GetMatBounds(b, out r, out c);
			if(c != a.Length)
			{
				// A single-element a is applied to every cell of b instead of throwing; e.g. a =
				// {3} with a 2x4 b compares 3 against all eight cells.
				if(a.Length == 1)
					return GE(a[0], b);
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					// Column j of every row uses a[j], so a acts as one row repeated down b.
					result[i, j] = GE(a[j], b[i, j]);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Compares the scalar against every cell of b; a b with zero rows or zero columns yields
		/// an empty result without any comparison.
		/// </summary>
		public static bool[,] GE(int a, double[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a, b[i, j]);
				}
			}
			return result;
		}

		public static bool[,] GE(int[,] a, double b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a[i, j], b);
				}
			}
			return result;
		}
		
		public static bool[,] GE(int[,] a, double[,] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			int br, bc;
			GetMatBounds(b, out br, out bc);
			// Both dimensions must agree; on mismatch a 1x1 a is checked first, so a 1x1 a against
			// a 2x3 b becomes GE(a[0, 0], b). Two 1x1 matrices never reach this branch because
			// their shapes match.
			if(r != br || c != bc)
			{
				if(r == 1 && c == 1)
					return GE(a[0, 0], b);
				if(br == 1 && bc == 1)
					return GE(a, b[0, 0]);
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a[i, j], b[i, j]);
				}
			}
			return result;
		}
		
		//////////Double
		public static bool GE(double a, int b)
		{
			// The int is converted to double before comparing, which is exact for every int value;
			// a NaN a gives false.
			return a >= b;
		}
		
		public static bool[] GE(double a, int[] b)
		{
			bool[] result = new bool[b.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = GE(a, b[i]);
			}
			return result;
		}
		
		public static bool[] GE(double[] a, int b)
		{
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = GE(a[i], b);
			}
			return result;
		}
		
		public static bool[] GE(double[] a, int[] b)
		{
			// Equal lengths, including both zero, go straight to the loop. Otherwise a length-1
			// side is broadcast: a = {2.5} and b = {1, 3, 2} give {true, false, true}. Because a
			// is tested first, a length-1 a with an empty b returns an empty array.
			if(a.Length != b.Length)
			{
				if(a.Length == 1)
					return GE(a[0], b);
				if(b.Length == 1)
					return GE(a, b[0]);
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = GE(a[i], b[i]);
			}
			return result;
		}
		
		public static bool[,] GE(double[,] a, int[] b, int axis)
		{
			// axis selects how b lines up with a: 1 matches b's entries to a's rows, 2 to its
			// columns; any other value throws before any shape is checked.
			switch(axis)
			{
				case 1:
					return GEFirstAxis(a, b);
				case 2:
					return GESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		
		private static bool[,] GEFirstAxis(double[,] a, int[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			// Needs one b entry per row of a; a length-1 b falls back to comparing every cell
			// against b[0].
			if(r != b.Length)
			{
				if(b.Length == 1)
					return GE(a, b[0]);
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					// Row i of a is compared entirely against b[i]: for a 2x3 a and b = {1, 5},
					// row 0 is tested against 1 and row 1 against 5.
					result[i, j] = GE(a[i, j], b[i]);
				}
			}
			return result;
		}
		
		private static bool[,] GESecondAxis(double[,] a, int[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			if(c != b.Length)
			{
				if(b.Length == 1)
					return GE(a, b[0]);
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					// Each column j shares the threshold b[j] across all rows.
					result[i, j] = GE(a[i, j], b[j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] GE(double[] a, int[,] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return GEFirstAxis(a, b);
				case 2:
					return GESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		public static bool[,] GEFirstAxis(double[] a, int[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			// Here the vector is the left operand, so a[i] is tested as greater or equal to every
			// cell in row i of b.
			if(r != a.Length)
			{
				if(a.Length == 1)
					return GE(a[0], b);
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a[i], b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] GESecondAxis(double[] a, int[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			if(c != a.Length)
			{
				if(a.Length == 1)
					return GE(a[0], b);
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					// a[j] is compared with column j in each row of b.
					result[i, j] = GE(a[j], b[i, j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] GE(double a, int[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a, b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] GE(double[,] a, int b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a[i, j], b);
				}
			}
			return result;
		}
		
		public static bool[,] GE(double[,] a, int[,] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			int br, bc;
			GetMatBounds(b, out br, out bc);
			if(r != br || c != bc)
			{
				if(r == 1 && c == 1)
					return GE(a[0, 0], b);
				if(br == 1 && bc == 1)
					return GE(a, b[0, 0]);
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a[i, j], b[i, j]);
				}
			}
			return result;
		}
		
		////////////////////Double
		public static bool GE(double a, double b)
		{
			// Direct double comparison; any comparison involving NaN is false, so NaN cells come
			// out false in every array overload built on this one.
			return a >= b;
		}
		
		public static bool[] GE(double a, double[] b)
		{
			bool[] result = new bool[b.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = GE(a, b[i]);
			}
			return result;
		}
		
		public static bool[] GE(double[] a, double b)
		{
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = GE(a[i], b);
			}
			return result;
		}
		
		public static bool[] GE(double[] a, double[] b)
		{
			// Same broadcast rule as the int-vector form: a length-1 operand is expanded, and
			// unequal lengths both above one throw.
			if(a.Length != b.Length)
			{
				if(a.Length == 1)
					return GE(a[0], b);
				if(b.Length == 1)
					return GE(a, b[0]);
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = GE(a[i], b[i]);
			}
			return result;
		}
		
		public static bool[,] GE(double[,] a, double[] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return GEFirstAxis(a, b);
				case 2:
					return GESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		
		private static bool[,] GEFirstAxis(double[,] a, double[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			if(r != b.Length)
			{
				if(b.Length == 1)
					return GE(a, b[0]);
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a[i, j], b[i]);
				}
			}
			return result;
		}
		
		private static bool[,] GESecondAxis(double[,] a, double[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			if(c != b.Length)
			{
				if(b.Length == 1)
					return GE(a, b[0]);
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a[i, j], b[j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] GE(double[] a, double[,] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return GEFirstAxis(a, b);
				case 2:
					return GESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		public static bool[,] GEFirstAxis(double[] a, double[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			// a.Length must equal the row count; a single a value is instead applied to the whole
			// matrix.
			if(r != a.Length)
			{
				if(a.Length == 1)
					return GE(a[0], b);
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a[i], b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] GESecondAxis(double[] a, double[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			if(c != a.Length)
			{
				if(a.Length == 1)
					return GE(a[0], b);
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a[j], b[i, j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] GE(double a, double[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a, b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] GE(double[,] a, double b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a[i, j], b);
				}
			}
			return result;
		}
		
		public static bool[,] GE(double[,] a, double[,] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			int br, bc;
			GetMatBounds(b, out br, out bc);
			// A 1x1 matrix on either side is unwrapped to its single element, so a 1x1 {{0.5}}
			// against a 3x3 b yields a 3x3 result.
			if(r != br || c != bc)
			{
				if(r == 1 && c == 1)
					return GE(a[0, 0], b);
				if(br == 1 && bc == 1)
					return GE(a, b[0, 0]);
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = GE(a[i, j], b[i, j]);
				}
			}
			return result;
		}
	}
}
