/*
 * Elementwise not-equal tests over bool, int and double operands in scalar, vector and matrix
 * shapes, each result a newly allocated bool array. Bool operands are passed through ToAplBool
 * before comparing, which is what lets a bool be compared with an int or a double, and bool pairs
 * are compared in that converted form too. Array overloads loop and call the matching scalar NE;
 * vector-vector and matrix-matrix forms broadcast a length-1 or 1x1 operand as a scalar, and
 * vector-matrix forms take an axis of 1 (rows) or 2 (columns) and dispatch to the FirstAxis or
 * SecondAxis helpers. Sizes that cannot be broadcast throw.
 */
using System;

namespace Garvirel
{
	// At each function, don't test nElements
	
	
	partial class SharpArrays
	{
		/////////////////////////////////////NE
		
		public static bool NE(bool a, bool b)
		{
			// Both sides are converted with ToAplBool, so the result depends on the converted
			// values; this is the per-element step for all bool-bool overloads below.
			return ToAplBool(a) != ToAplBool(b);
		}
		
		public static bool[] NE(bool a, bool[] b)
		{
			// Result length follows b, so an empty b returns an empty array without any
			// comparison.
			bool[] result = new bool[b.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a, b[i]);
			}
			return result;
		}
		
		public static bool[] NE(bool[] a, bool b)
		{
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a[i], b);
			}
			return result;
		}
		
		public static bool[] NE(bool[] a, bool[] b)
		{
			// Unequal lengths are accepted only when one side has a single element, which is
			// compared against each element of the other; a = {true} with b of length 4 becomes
			// NE(a[0], b), while lengths 2 and 3 throw.
			if(a.Length != b.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a[i], b[i]);
			}
			return result;
		}
		
		/// <summary>
		/// axis 1 pairs b[i] with row i of a, axis 2 pairs b[j] with column j; other axis values
		/// throw whatever the shapes.
		/// </summary>
		public static bool[,] NE(bool[,] a, bool[] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return NEFirstAxis(a, b);
				case 2:
					return NESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		
		private static bool[,] NEFirstAxis(bool[,] a, bool[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			// b must hold one value per row; a length-1 b is compared against all cells instead of
			// throwing.
			if(r != b.Length)
			{
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					// Every cell in row i is tested against the same b[i].
					result[i, j] = NE(a[i, j], b[i]);
				}
			}
			return result;
		}
		
		private static bool[,] NESecondAxis(bool[,] a, bool[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			if(c != b.Length)
			{
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					// The column index picks the vector entry, so b behaves as a row copied down
					// all r rows.
					result[i, j] = NE(a[i, j], b[j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] NE(bool[] a, bool[,] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return NEFirstAxis(a, b);
				case 2:
					return NESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		public static bool[,] NEFirstAxis(bool[] a, bool[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			// With the vector on the left, a[i] is tested against each cell of row i of b; a
			// single-element a is broadcast to the whole matrix.
			if(r != a.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i], b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] NESecondAxis(bool[] a, bool[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			if(c != a.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					// a[j] pairs with column j of each row.
					result[i, j] = NE(a[j], b[i, j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] NE(bool a, bool[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			// The result takes b's shape; a zero-sized b gives a zero-sized result.
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a, b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] NE(bool[,] a, bool b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b);
				}
			}
			return result;
		}
		
		public static bool[,] NE(bool[,] a, bool[,] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			int br, bc;
			GetMatBounds(b, out br, out bc);
			// Mismatched shapes reduce to a scalar form when one operand is 1x1, with a checked
			// before b; a 1x1 a against a 2x2 b produces a 2x2 result. Any other mismatch, such as
			// 2x3 against 3x2, throws.
			if(r != br || c != bc)
			{
				if(r == 1 && c == 1)
					return NE(a[0, 0], b);
				if(br == 1 && bc == 1)
					return NE(a, b[0, 0]);
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b[i, j]);
				}
			}
			return result;
		}
		
		
		
		//Int
		//Bool
		public static bool NE(int a, bool b)
		{
			// Only b is converted; the result is false only when a equals the value ToAplBool
			// yields for b.
			return a != ToAplBool(b);
		}
		
		public static bool[] NE(int a, bool[] b)
		{
			bool[] result = new bool[b.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a, b[i]);
			}
			return result;
		}
		
		public static bool[] NE(int[] a, bool b)
		{
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a[i], b);
			}
			return result;
		}
		
		public static bool[] NE(int[] a, bool[] b)
		{
			// Same length rules as the bool-bool vector form, with the int vector on the left.
			if(a.Length != b.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a[i], b[i]);
			}
			return result;
		}
		
		public static bool[,] NE(int[,] a, bool[] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return NEFirstAxis(a, b);
				case 2:
					return NESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		
		private static bool[,] NEFirstAxis(int[,] a, bool[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			// a length-1 b falls back to the matrix-and-scalar form rather than requiring one
			// entry per row.
			if(r != b.Length)
			{
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b[i]);
				}
			}
			return result;
		}
		
		private static bool[,] NESecondAxis(int[,] a, bool[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			// b.Length must equal a's column count, or else be 1 so that b[0] is applied
			// everywhere.
			if(c != b.Length)
			{
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b[j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] NE(int[] a, bool[,] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return NEFirstAxis(a, b);
				case 2:
					return NESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		public static bool[,] NEFirstAxis(int[] a, bool[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			// a supplies one int per row of b, each compared with every bool in that row.
			if(r != a.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i], b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] NESecondAxis(int[] a, bool[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			// a must match the column count of b; a length-1 a is broadcast instead.
			if(c != a.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[j], b[i, j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] NE(int a, bool[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a, b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] NE(int[,] a, bool b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b);
				}
			}
			return result;
		}
		
		public static bool[,] NE(int[,] a, bool[,] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			int br, bc;
			GetMatBounds(b, out br, out bc);
			// A 1x1 int matrix or 1x1 bool matrix is unwrapped to its element before the shape
			// error would be raised.
			if(r != br || c != bc)
			{
				if(r == 1 && c == 1)
					return NE(a[0, 0], b);
				if(br == 1 && bc == 1)
					return NE(a, b[0, 0]);
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b[i, j]);
				}
			}
			return result;
		}
		
		//Bool
		//Int
		public static bool NE(bool a, int b)
		{
			// Mirror of NE(int, bool): the bool on the left is converted and compared with the
			// int.
			return ToAplBool(a) != b;
		}
		
		public static bool[] NE(bool a, int[] b)
		{
			bool[] result = new bool[b.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a, b[i]);
			}
			return result;
		}
		
		public static bool[] NE(bool[] a, int b)
		{
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a[i], b);
			}
			return result;
		}
		
		public static bool[] NE(bool[] a, int[] b)
		{
			// Broadcasts a length-1 side as the other vector forms do; the a-side check runs
			// first, so a = {true} with an empty b returns an empty array.
			if(a.Length != b.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a[i], b[i]);
			}
			return result;
		}
		
		public static bool[,] NE(bool[,] a, int[] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return NEFirstAxis(a, b);
				case 2:
					return NESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		
		private static bool[,] NEFirstAxis(bool[,] a, int[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			// The bool matrix's row count must equal b.Length unless b has one element.
			if(r != b.Length)
			{
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b[i]);
				}
			}
			return result;
		}
		
		private static bool[,] NESecondAxis(bool[,] a, int[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			if(c != b.Length)
			{
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b[j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] NE(bool[] a, int[,] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return NEFirstAxis(a, b);
				case 2:
					return NESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		public static bool[,] NEFirstAxis(bool[] a, int[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			// Each a[i] is tested against every int in row i of b.
			if(r != a.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i], b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] NESecondAxis(bool[] a, int[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			// Column mode: a.Length must equal b's column count.
			if(c != a.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[j], b[i, j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] NE(bool a, int[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a, b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] NE(bool[,] a, int b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b);
				}
			}
			return result;
		}
		
		public static bool[,] NE(bool[,] a, int[,] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			int br, bc;
			GetMatBounds(b, out br, out bc);
			// Equal shapes are compared cell by cell, a 1x1 side becomes a scalar, anything else
			// throws.
			if(r != br || c != bc)
			{
				if(r == 1 && c == 1)
					return NE(a[0, 0], b);
				if(br == 1 && bc == 1)
					return NE(a, b[0, 0]);
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b[i, j]);
				}
			}
			return result;
		}
		
		//Double
		//Bool
		public static bool NE(double a, bool b)
		{
			// The double is compared with the converted bool; NaN is unequal to every value, so a
			// NaN a returns true.
			return a != ToAplBool(b);
		}
		
		public static bool[] NE(double a, bool[] b)
		{
			bool[] result = new bool[b.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a, b[i]);
			}
			return result;
		}
		
		public static bool[] NE(double[] a, bool b)
		{
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a[i], b);
			}
			return result;
		}
		
		public static bool[] NE(double[] a, bool[] b)
		{
			// Length-1 broadcasting as elsewhere; a = {0.5, 1.0} with b = {true} compares both
			// doubles against b[0].
			if(a.Length != b.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("a.length != b.Length");
			}
			bool[] result = new bool[a.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a[i], b[i]);
			}
			return result;
		}
		
		public static bool[,] NE(double[,] a, bool[] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return NEFirstAxis(a, b);
				case 2:
					return NESecondAxis(a, b);
				default:
					throw new Exception("axis must be 1 or 2");
			}
		}
		
		
		private static bool[,] NEFirstAxis(double[,] a, bool[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			// Needs one bool per row of the double matrix, else a single bool is applied to every
			// cell.
			if(r != b.Length)
			{
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("b.Length does not equal the number of rows in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b[i]);
				}
			}
			return result;
		}
		
		private static bool[,] NESecondAxis(double[,] a, bool[] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			// Each column j is compared with b[j].
			if(c != b.Length)
			{
				if(b.Length == 1)
					return NE(a, b[0]);
				throw new Exception("b.Length does not match the number of columns in a.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b[j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] NE(double[] a, bool[,] b, int axis)
		{
			switch(axis)
			{
				case 1:
					return NEFirstAxis(a, b);
				case 2:
					return NESecondAxis(a, b);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}
		public static bool[,] NEFirstAxis(double[] a, bool[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			// a[i] is tested against each bool in row i; a single-element a covers the whole
			// matrix.
			if(r != a.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				throw new Exception("a.Length does not match the number of rows in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i], b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] NESecondAxis(double[] a, bool[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			// a.Length must equal b's column count unless a has one element.
			if(c != a.Length)
			{
				if(a.Length == 1)
					return NE(a[0], b);
				throw new Exception("a.Length does not match the number of columns in b.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[j], b[i, j]);
				}
			}
			return result;
		}
		
		
		
		public static bool[,] NE(double a, bool[,] b)
		{
			int r, c;
			GetMatBounds(b, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a, b[i, j]);
				}
			}
			return result;
		}
		
		public static bool[,] NE(double[,] a, bool b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b);
				}
			}
			return result;
		}
		
		public static bool[,] NE(double[,] a, bool[,] b)
		{
			int r, c;
			GetMatBounds(a, out r, out c);
			int br, bc;
			GetMatBounds(b, out br, out bc);
			// A 1x1 double matrix or 1x1 bool matrix is reduced to its element; a 1x1 a against a
			// 2x3 b yields a 2x3 result.
			if(r != br || c != bc)
			{
				if(r == 1 && c == 1)
					return NE(a[0, 0], b);
				if(br == 1 && bc == 1)
					return NE(a, b[0, 0]);
				throw new Exception("a and b are not the same shape.");
			}
			bool[,] result = new bool[r, c];
			for(int i = 0; i < r; i++)
			{
				for(int j = 0; j < c; j++)
				{
					result[i, j] = NE(a[i, j], b[i, j]);
				}
			}
			return result;
		}
		
		//Bool
		//Double
		public static bool NE(bool a, double b)
		{
			// Converted bool on the left against a double; a NaN b makes the result true.
			return ToAplBool(a) != b;
		}
		
		public static bool[] NE(bool a, double[] b)
		{
			// Output length follows b, each element going through the scalar form above.
			bool[] result = new bool[b.Length];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = NE(a, b[i]);
			}
			return result;
		}
	}
}
