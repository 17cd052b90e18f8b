using System;

namespace Garvirel
{
	/// <summary>
	/// This class provides boolean, integer and floating point maths operations for a broad range of
	/// array types. There are overloads for scalar, 1D array and 2D array operands, including 
	/// overloads where the operands do not have the same rank.
	/// </summary>
	internal sealed partial class SharpArrays 
	{
		//--------------------
		// Boolean operations
		//--------------------

#region "And" for mixed array ranks


//------
// bool
//------


		/// <summary>
		/// Internal use. Overload of And.
		/// </summary>
		private static bool [,] AndSecondAxis(bool [,] a, bool [] b)
		{
			// First, bounds checking
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);
			if (colsA != b.Length)
			{
				if (b.Length == 1)
				{
					// A one-element b is broadcast as a scalar over the whole matrix, so a
					// length-1 vector never throws here even when a has more than one column.
					return SharpArrays.And(a, b[0]);
				} // if

				throw new System.Exception("b.Length does not match the number of columns in a.");
			} // if

			// Do the operation
			bool [,] results = new bool [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					// b is indexed by column, so every row of a is combined with the same vector;
					// results[i, j] = a[i, j] AND b[j].
					results[i, j] = And(a[i, j], b[j]);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Overload of And which handles the application of a 1D array with a 2D array. Axis should
		/// be 1 if the columns are affected, else 2 if the rows are affected, such that the 1D array
		/// has the dimension of either axis.
		/// </summary>
		public static bool [,] And(bool [] a, bool [,] b, int axis)
		{
			// Axis 1 pairs the vector with the rows of b (one element per row), axis 2 with the
			// columns (one element per column).
			switch (axis)
			{
				case 1:
					return AndFirstAxis(a, b);

				case 2:
					return AndSecondAxis(a, b);
			} // switch

			// Error handling
			throw new System.Exception("axis is not 1 or 2");
		}


		///<remarks>Internal use. Overload of And which handles the situation for And[bool[],bool[,]]
		/// with axis 1.</remarks>
		public static bool [,] AndFirstAxis(bool [] a, bool [,] b)
		{
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (rowsB != a.Length)
			{
				if (a.Length == 1)
				{
					// Broadcast fallback: a single-element a acts as a scalar for every cell,
					// whatever the row count of b.
					return SharpArrays.And(a[0], b);
				} // if

				throw new System.Exception("a.Length does not match the number of rows in b.");
			} // if

			bool [,] results = new bool [rowsB, colsB];

			// Do the arithmetic
			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					// a is indexed by row, so a[i] is applied across the whole of row i; for a =
					// {true, false} and a 2x3 b, row 1 of the result is all false.
					results[i, j] = And(a[i], b[i, j]);
				} // for
			} // for

			return results;
		}


		/// <summary>
		/// Overload of And.
		/// </summary>
		public static bool [,] AndSecondAxis(bool [] a, bool [,] b)
		{

			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (colsB != a.Length)
			{
				if (a.Length == 1)
				{
					// A single-element a is treated as a scalar, so a length-1 vector is accepted
					// for any column count.
					return SharpArrays.And(a[0], b);
				} // if

				throw new System.Exception("a.Length does not match the number of columns in b.");
			} // if

			bool [,] results = new bool [rowsB, colsB];

			// Do the arithmetic
			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					// a is indexed by column here, so a[j] is applied down the whole of column j.
					results[i, j] = And(a[j], b[i, j]);
				} // for
			} // for

			return results;
		}


		/// <remarks>Internal use. Overload of And which handles the situation for And[bool,bool[,]] -
		/// that is, scalar op matrix.</remarks>
		public static bool [,] And(bool a, bool [,] b)
		{
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			bool [,] results = new bool [rowsB, colsB];

			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					results[i, j] = And(a, b[i, j]);
				} // for j
			} // for i

			return results;
		}


		/// <remarks>Internal use. Overload of And which handles the situation for And[bool[,],bool]
		/// - that is, matrix op scalar.</remarks>
		public static bool [,] And(bool [,] a, bool b)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			bool [,] results = new bool [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = And(a[i, j], b);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Overload of And where a and b are both 2D arrays.
		/// </summary>
		public static bool [,] And(bool [,] a, bool [,] b)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (rowsA != rowsB || colsA != colsB)
			{
				// When the shapes differ, a 1x1 operand on either side is broadcast as a scalar; a
				// is checked first, so if both are 1x1 the shapes match and neither fallback is
				// reached.
				if (rowsA == 1 && colsA == 1)
				{
					return SharpArrays.And(a[0, 0], b);
				} // if

				if (rowsB == 1 && colsB == 1)
				{
					return SharpArrays.And(a, b[0, 0]);
				} // if

				// Only equal shapes or a 1x1 operand are accepted; a 2x3 with a 3x2 throws even
				// though both hold six elements.
				throw new System.Exception("a and b are not the same shape.");
			} // if

			// Intialise result array
			bool [,] results = new bool [rowsA, colsA];

			// And the two arrays together
			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = And(a[i, j], b[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region "Or" for mixed array ranks


//------
// bool
//------


		/// <summary>
		/// Overload of boolean Or for element wise operations on like-ordered elements in 1D arrays.
		/// </summary>
		public static bool Or(bool a, bool b)
		{
			return a || b;
		}


		/// <summary>
		/// Overload of boolean Or which performs element wise operation between scalar [0] and 1D
		/// array.
		/// </summary>
		public static bool[] Or(bool a, bool [] b)
		{
			// Initialise result
			bool [] results = new bool[b.Length];

			// Or them
			for (int i = 0; i < results.Length; ++ i)
			{
				results[i] = Or(a, b[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of boolean Or which performs element wise operation between 1D array and scalar
		/// [0].
		/// </summary>
		public static bool [] Or(bool [] a, bool b)
		{
			// Initialise result
			bool [] results = new bool[a.Length];

			// Or
			for (int i = 0; i < results.Length; ++ i)
			{
				results[i] = Or(a[i], b);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of boolean Or which performs element wise operation between two 1D arrays.
		/// </summary>
		/// <remarks>
		/// The array order should match the intended result, or a should (in special cases) have one
		/// element.
		/// </remarks>
		public static bool [] Or(bool [] a, bool [] b)
		{
			// First, bounds check
			if (a.Length != b.Length)
			{
				// Broadcast: a one-element array on either side stands for a scalar; a is tested
				// first, so a length-1 a with a longer b yields b.Length results.
				if (a.Length == 1)
				{
					return Or(a[0], b);
				} // if

				if (b.Length == 1)
				{
					return Or(a, b[0]);
				} // if

				// Any other length mismatch throws rather than truncating to the shorter array.
				throw new System.Exception("a.length != b.Length");
			} // if

			// Initialise result
			bool [] results = new bool[a.Length];

			// Or them
			for (int i = 0; i < results.Length; ++ i)
			{
				results[i] = Or(a[i], b[i]);
			} // for

			return results;
		}


		/// <remarks>Overload of Or which handles the application of a 1D array with a 2D array.
		/// Axis should be 1 if the columns are affected, else 2 if the rows are affected, such that
		/// the 1D array has the dimension of either axis.</remarks>
		public static bool [,] Or(bool [,] a, bool [] b, int axis)
		{
			// Axis 1 matches b against the rows of a, axis 2 against its columns; any other value
			// throws.
			switch (axis)
			{
				case 1:
					return OrFirstAxis(a, b);

				case 2:
					return OrSecondAxis(a, b);
			} // switch

			// Error handling
			throw new System.Exception("axis must be 1 or 2");
		}


		/// <summary>
		/// Internal use. Overload of Or which applies an array of boolean pairs, horizontally aligned
		/// [r,c] = [r,c] or [r] over a 2D array.
		/// </summary>
		private static bool [,] OrFirstAxis(bool [,] a, bool [] b)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			// Verify the appropriate dimensions of a and b
			if (rowsA != b.Length)
			{
				// A one-element b is broadcast over every cell instead of being required to match
				// the row count.
				if (b.Length == 1)
				{
					return SharpArrays.Or(a, b[0]);
				} // if

				throw new System.Exception("b.Length does not equal the number of rows in a.");
			} // if

			// Initialise the result
			bool [,] results = new bool [rowsA, colsA];

			// Or the arrays of booleans
			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					// b is indexed by row: results[i, j] = a[i, j] OR b[i], so b must hold one
					// element per row of a.
					results[i, j] = Or(a[i, j], b[i]);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Internal use. Overload of Or which applies an array of boolean pairs, vertically aligned
		/// [r,c] = [r,c] or [c] over a 2D array.
		/// </summary>
		private static bool [,] OrSecondAxis(bool [,] a, bool [] b)
		{
			// First, bounds checking
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);
			if (colsA != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Or(a, b[0]);
				} // if

				throw new System.Exception("b.Length does not match the number of columns in a.");
			} // if

			// Do the operation
			bool [,] results = new bool [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					// b is indexed by column: results[i, j] = a[i, j] OR b[j], so b must hold one
					// element per column of a.
					results[i, j] = Or(a[i, j], b[j]);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Overload of Or which handles the application of a 1D array with a 2D array. Axis should
		/// be 1 if the columns are affected, else 2 if the rows are affected, such that the 1D array
		/// has the dimension of either axis.
		/// </summary>
		public static bool [,] Or(bool [] a, bool [,] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return OrFirstAxis(a, b);

				case 2:
					return OrSecondAxis(a, b);
			} // switch

			// Error handling
			throw new System.Exception("axis is not 1 or 2");
		}


		/// <summary>
		/// Internal method used for application of a vector using the outermost axis[0].
		/// </summary>
		public static bool [,] OrFirstAxis(bool [] a, bool [,] b)
		{
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (rowsB != a.Length)
			{
				// A single-element a is broadcast as a scalar regardless of the row count of b.
				if (a.Length == 1)
				{
					return SharpArrays.Or(a[0], b);
				} // if

				throw new System.Exception("a.Length does not match the number of rows in b.");
			} // if

			bool [,] results = new bool [rowsB, colsB];

			// Do the arithmetic
			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					results[i, j] = Or(a[i], b[i, j]);
				} // for
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Or using the innermost array dimension.
		/// </summary>
		public static bool [,] OrSecondAxis(bool [] a, bool [,] b)
		{

			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (colsB != a.Length)
			{
				// A single-element a is broadcast as a scalar regardless of the column count of b.
				if (a.Length == 1)
				{
					return SharpArrays.Or(a[0], b);
				} // if

				throw new System.Exception("a.Length does not match the number of columns in b.");
			} // if

			bool [,] results = new bool [rowsB, colsB];

			// Do the arithmetic
			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					results[i, j] = Or(a[j], b[i, j]);
				} // for
			} // for

			return results;
		}


		/// <summary>
		/// Internal use. Overload of Or which handles the situation for Or[bool,bool[,]] - that is,
		/// scalar op matrix.
		/// </summary>
		public static bool [,] Or(bool a, bool [,] b)
		{
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			bool [,] results = new bool [rowsB, colsB];

			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					results[i, j] = Or(a, b[i, j]);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Internal use. Overload of Or which handles the situation for Or[bool[,],bool] - that is,
		/// matrix op scalar.
		/// </summary>
		public static bool [,] Or(bool [,] a, bool b)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			bool [,] results = new bool [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Or(a[i, j], b);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Overload of Or where a and b are both 2D arrays.
		/// </summary>
		public static bool [,] Or(bool [,] a, bool [,] b)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (rowsA != rowsB || colsA != colsB)
			{
				// Mismatched shapes are accepted only when one side is 1x1, which is then
				// broadcast over the other.
				if (rowsA == 1 && colsA == 1)
				{
					return SharpArrays.Or(a[0, 0], b);
				} // if

				if (rowsB == 1 && colsB == 1)
				{
					return SharpArrays.Or(a, b[0, 0]);
				} // if

				throw new System.Exception("a and b are not the same shape.");
			} // if

			// Intialise result array
			bool [,] results = new bool [rowsA, colsA];

			// Or the two arrays together
			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Or(a[i, j], b[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region "Nand" for mixed array ranks


//------
// bool
//------


		/// <summary>
		/// Overload of Nand
		/// </summary>
		public static bool Nand(bool a, bool b)
		{
			// Nand is true unless both inputs are true; Nand(false, false) and Nand(true, false)
			// are both true.
			return ! (a && b);
		}


		/// <summary>
		/// Overload of Nand for corresponding scalar and vector arguments
		/// </summary>
		public static bool [] Nand(bool a, bool [] b)
		{
			bool [] results = new bool [b.Length];

			for (int i = 0; i < results.Length; ++ i)
			{
				results[i] = Nand(a, b[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Nand for corresponding scalar and vector arguments
		/// </summary>
		public static bool [] Nand(bool [] a, bool b)
		{
			bool [] results = new bool [a.Length];

			for (int i = 0; i < results.Length; ++ i)
			{
				results[i] = Nand(a[i], b);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Nand for corresponding elements of a and b.
		/// </summary>
		public static bool [] Nand(bool [] a, bool [] b)
		{
			// First, bounds checking
			if (a.Length != b.Length)
			{
				// A one-element array on either side is broadcast as a scalar before the length
				// check fails.
				if (a.Length == 1)
				{
					return Nand(a[0], b);
				} // if

				if (b.Length == 1)
				{
					return Nand(a, b[0]);
				} // if

				throw new System.Exception("a.length != b.Length");
			} // if

			// Initialisation
			bool [] results = new bool [a.Length];

			// Nand them together
			for (int i = 0; i < results.Length; ++ i)
			{
				results[i] = Nand(a[i], b[i]);
			} // for

			return results;
		}


		/// <remarks>Overload of Nand which handles the application of a 1D array with a 2D array.
		/// Axis should be 1 if the columns are affected, else 2 if the rows are affected, such that
		/// the 1D array has the dimension of either axis.</remarks>
		public static bool [,] Nand(bool [,] a, bool [] b, int axis)
		{
			// Axis 1 matches b to the rows of a, axis 2 to the columns; any other value throws.
			switch (axis)
			{
				case 1:
					return NandFirstAxis(a, b);

				case 2:
					return NandSecondAxis(a, b);
			} // switch

			// Error handling
			throw new System.Exception("axis must be 1 or 2");
		}


		/// <summary>
		/// Internal use. Overload of Nand.
		/// </summary>
		private static bool [,] NandFirstAxis(bool [,] a, bool [] b)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			// Verify the appropriate dimensions of a and b
			if (rowsA != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Nand(a, b[0]);
				} // if

				throw new System.Exception("b.Length does not equal the number of rows in a.");
			} // if

			// Initialise the result
			bool [,] results = new bool [rowsA, colsA];

			// Nand the arrays of booleans
			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					// b[i] is shared by every cell of row i, so b.Length must equal the row count.
					results[i, j] = Nand(a[i, j], b[i]);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Internal use. Overload of Nand.
		/// </summary>
		private static bool [,] NandSecondAxis(bool [,] a, bool [] b)
		{
			// First, bounds checking
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);
			if (colsA != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Nand(a, b[0]);
				} // if

				throw new System.Exception("b.Length does not match the number of columns in a.");
			} // if

			// Do the operation
			bool [,] results = new bool [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					// b[j] is shared by every cell of column j, so b.Length must equal the column
					// count.
					results[i, j] = Nand(a[i, j], b[j]);
				} // for j
			} // for i

			return results;

		}


		/// <summary>
		/// Overload of Nand which handles the application of a 1D array with a 2D array. Axis should
		/// be 1 if the columns are affected, else 2 if the rows are affected, such that the 1D array
		/// has the dimension of either axis.
		/// </summary>
		public static bool [,] Nand(bool [] a, bool [,] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return NandFirstAxis(a, b);

				case 2:
					return NandSecondAxis(a, b);
			} // switch

			// Error handling
			throw new System.Exception("axis is not 1 or 2");
		}


		/// <summary>
		/// Internal method used for application of a vector using the outermost axis[0].
		/// </summary>
		public static bool [,] NandFirstAxis(bool [] a, bool [,] b)
		{
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (rowsB != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Nand(a[0], b);
				} // if

				throw new System.Exception("a.Length does not match the number of rows in b.");
			} // if

			bool [,] results = new bool [rowsB, colsB];

			// Do the arithmetic
			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					results[i, j] = Nand(a[i], b[i, j]);
				} // for
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Nand using the innermost array dimension.
		/// </summary>
		public static bool [,] NandSecondAxis(bool [] a, bool [,] b)
		{

			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (colsB != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Nand(a[0], b);
				} // if

				throw new System.Exception("a.Length does not match the number of columns in b.");
			} // if

			bool [,] results = new bool [rowsB, colsB];

			// Do the arithmetic
			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					results[i, j] = Nand(a[j], b[i, j]);
				} // for
			} // for

			return results;
		}


		/// <summary>
		/// Internal use. Overload of Nand which handles the situation for Nand[bool,bool[,]] - that is,
		/// scalar op matrix.
		/// </summary>
		public static bool [,] Nand(bool a, bool [,] b)
		{
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			bool [,] results = new bool [rowsB, colsB];

			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					results[i, j] = Nand(a, b[i, j]);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Internal use. Overload of Nand which handles the situation for Nand[bool[,],bool] - that is,
		/// matrix op scalar.
		/// </summary>
		public static bool [,] Nand(bool [,] a, bool b)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			bool [,] results = new bool [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Nand(a[i, j], b);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Overload of Nand where a and b are both 2D arrays.
		/// </summary>
		public static bool [,] Nand(bool [,] a, bool [,] b)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (rowsA != rowsB || colsA != colsB)
			{
				// A 1x1 operand on either side is broadcast; otherwise the shapes must be
				// identical.
				if (rowsA == 1 && colsA == 1)
				{
					return SharpArrays.Nand(a[0, 0], b);
				} // if

				if (rowsB == 1 && colsB == 1)
				{
					return SharpArrays.Nand(a, b[0, 0]);
				} // if

				throw new System.Exception("a and b are not the same shape.");
			} // if

			// Intialise result array
			bool [,] results = new bool [rowsA, colsA];

			// NAnd the two arrays together
			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Nand(a[i, j], b[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region "Nor" for mixed array ranks


//------
// bool
//------


		/// <summary>
		/// Overload of Nor
		/// </summary>
		public static bool Nor(bool a, bool b)
		{
			// Nor is true only when both inputs are false, so Nor(a, b) equals Not(Or(a, b)).
			return (! a && ! b);
		}


		/// <summary>
		/// Overload of scalar and vector Nor
		/// </summary>
		public static bool [] Nor(bool a, bool [] b)
		{
			bool [] results = new bool [b.Length];

			for (int i = 0; i < results.Length; ++ i)
			{
				results[i] = Nor(a, b[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of scalar and vector Nor
		/// </summary>
		public static bool [] Nor(bool [] a, bool b)
		{
			bool [] results = new bool [a.Length];

			for (int i = 0; i < results.Length; ++ i)
			{
				results[i] = Nor(a[i], b);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Nor for corresponding elements of a and b.
		/// </summary>
		public static bool [] Nor(bool [] a, bool [] b)
		{
			// First, bounds checking
			if (a.Length != b.Length)
			{
				// A one-element array on either side is broadcast as a scalar; other mismatches
				// throw.
				if (a.Length == 1)
				{
					return Nor(a[0], b);
				} // if

				if (b.Length == 1)
				{
					return Nor(a, b[0]);
				} // if

				throw new System.Exception("a.length != b.Length");
			} // if

			// Initialisation
			bool [] results = new bool [a.Length];

			// Nor them together
			for (int i = 0; i < results.Length; ++ i)
			{
				results[i] = Nor(a[i], b[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Nor which handles the application of a 1D array with a 2D array. Axis should
		/// be 1 if the rows are affected, else 2 if the columns are affected, such that the 1D array
		/// has the dimension of either axis.
		/// </summary>
		public static bool [,] Nor(bool [,] a, bool [] b, int axis)
		{
			// Axis 1 applies b one element per row of a, axis 2 one element per column.
			switch (axis)
			{
				case 1:
					return NorFirstAxis(a, b);

				case 2:
					return NorSecondAxis(a, b);
			} // switch

			// Error handling
			throw new System.Exception("axis must be 1 or 2");
		}


		/// <summary>
		/// Internal use. Overload of Nor.
		/// </summary>
		private static bool [,] NorFirstAxis(bool [,] a, bool [] b)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			// Verify the appropriate dimensions of a and b
			if (rowsA != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Nor(a, b[0]);
				} // if

				throw new System.Exception("b.Length does not equal the number of rows in a.");
			} // if

			// Initialise the result
			bool [,] results = new bool [rowsA, colsA];

			// Nor the arrays of booleans
			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					// b is indexed by row here, so b.Length must equal the number of rows in a.
					results[i, j] = Nor(a[i, j], b[i]);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Internal use. Overload of Nor.
		/// </summary>
		private static bool [,] NorSecondAxis(bool [,] a, bool [] b)
		{
			// First, bounds checking
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);
			if (colsA != b.Length)
			{
				if (b.Length == 1)
				{
					return SharpArrays.Nor(a, b[0]);
				} // if

				throw new System.Exception("b.Length does not match the number of columns in a.");
			} // if

			// Do the operation
			bool [,] results = new bool [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					// b is indexed by column here, so b.Length must equal the number of columns in
					// a.
					results[i, j] = Nor(a[i, j], b[j]);
				} // for j
			} // for i

			return results;

		}


		/// <summary>
		/// Overload of Nor which handles the application of a 1D array with a 2D array. Axis should
		/// be 1 if the columns are affected, else 2 if the rows are affected, such that the 1D array
		/// has the dimension of either axis.
		/// </summary>
		public static bool [,] Nor(bool [] a, bool [,] b, int axis)
		{
			switch (axis)
			{
				case 1:
					return NorFirstAxis(a, b);

				case 2:
					return NorSecondAxis(a, b);
			} // switch

			// Error handling
			throw new System.Exception("axis is not 1 or 2");
		}


		/// <summary>
		/// Internal method used for application of a vector using the outermost axis[0].
		/// </summary>
		public static bool [,] NorFirstAxis(bool [] a, bool [,] b)
		{
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (rowsB != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Nor(a[0], b);
				} // if

				throw new System.Exception("a.Length does not match the number of rows in b.");
			} // if

			bool [,] results = new bool [rowsB, colsB];

			// Do the arithmetic
			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					results[i, j] = Nor(a[i], b[i, j]);
				} // for
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Nor using the innermost array dimension.
		/// </summary>
		public static bool [,] NorSecondAxis(bool [] a, bool [,] b)
		{

			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (colsB != a.Length)
			{
				if (a.Length == 1)
				{
					return SharpArrays.Nor(a[0], b);
				} // if

				throw new System.Exception("a.Length does not match the number of columns in b.");
			} // if

			bool [,] results = new bool [rowsB, colsB];

			// Do the arithmetic
			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					results[i, j] = Nor(a[j], b[i, j]);
				} // for
			} // for

			return results;
		}


		/// <summary>
		/// Internal use. Overload of Nor which handles the situation for Nor[bool,bool[,]] - that is,
		/// scalar op matrix.
		/// </summary>
		public static bool [,] Nor(bool a, bool [,] b)
		{
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			bool [,] results = new bool [rowsB, colsB];

			for (int i = 0; i < rowsB; ++ i)
			{
				for (int j = 0; j < colsB; ++ j)
				{
					results[i, j] = Nor(a, b[i, j]);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Internal use. Overload of Nor which handles the situation for Nor[bool[,],bool] - that is,
		/// matrix op scalar.
		/// </summary>
		public static bool [,] Nor(bool [,] a, bool b)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			bool [,] results = new bool [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Nor(a[i, j], b);
				} // for j
			} // for i

			return results;
		}


		/// <summary>
		/// Overload of Nor where a and b are both 2D arrays.
		/// </summary>
		public static bool [,] Nor(bool [,] a, bool [,] b)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);
			int rowsB;
			int colsB;
			GetMatBounds(b, out rowsB, out colsB);

			// Verify the appropriate dimensions of a and b
			if (rowsA != rowsB || colsA != colsB)
			{
				// A 1x1 operand on either side is broadcast as a scalar when the shapes differ.
				if (rowsA == 1 && colsA == 1)
				{
					return SharpArrays.Nor(a[0, 0], b);
				} // if

				if (rowsB == 1 && colsB == 1)
				{
					return SharpArrays.Nor(a, b[0, 0]);
				} // if

				throw new System.Exception("a and b are not the same shape.");
			} // if

			// Intialise result array
			bool [,] results = new bool [rowsA, colsA];

			// Nor the two arrays together
			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Nor(a[i, j], b[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region "Not" for mixed array ranks


//------
// bool
//------


		/// <summary>
		/// Overload of Not
		/// </summary>
		public static bool Not(bool a)
		{
			return ! a;
		}
	

		/// <summary>
		/// Overload of Not
		/// </summary>
		public static bool [] Not(bool [] a)
		{
			bool [] results = new bool [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Not(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Not
		/// </summary>
		public static bool [,] Not(bool [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			bool [,] results = new bool [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Not(a[i,j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region Promote


//------
// bool
//------


		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static int Promote(bool a)
		{
			// Maps true to 1 and false to 0, so summing the promoted array counts the true
			// elements.
			if (a)
			{
				return 1;
			}
			else
			{
				return 0;
			} // if
		}
	

		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static int [] Promote(bool [] a)
		{
			int [] results = new int [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Promote(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static int [,] Promote(bool [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			int [,] results = new int [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Promote(a[i,j]);
				} // for j
			} // for i

			return results;
		}


//-----
// int
//-----


		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static double Promote(int a)
		{
			// Every int is exactly representable as a double, so this widening loses no precision.
			return a;
		}
	

		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static double [] Promote(int [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Promote(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static double [,] Promote(int [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Promote(a[i,j]);
				} // for j
			} // for i

			return results;
		}


//--------
// double
//--------


		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static double Promote(double a)
		{
			return a;
		}
	

		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static double [] Promote(double [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Promote(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static double [,] Promote(double [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Promote(a[i,j]);
				} // for j
			} // for i

			return results;
		}


//-------
// float
//-------


		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static double Promote(float a)
		{
			// float to double widening is exact; the result keeps the float's rounding, so 0.1f
			// becomes 0.100000001490116..., not 0.1.
			return a;
		}
	

		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static double [] Promote(float [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Promote(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Promote
		/// </summary>
		public static double [,] Promote(float [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Promote(a[i,j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region Negate


//-----
// int
//-----


		/// <summary>
		/// Overload of Negate
		/// </summary>
		public static int Negate(int a)
		{
			// int.MinValue has no positive counterpart; negating it in unchecked arithmetic gives
			// int.MinValue back.
			return - a;
		}


		/// <summary>
		/// Overload of Negate
		/// </summary>
		public static int [] Negate(int [] a)
		{
			int [] results = new int [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Negate(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Negate
		/// </summary>
		public static int [,] Negate(int [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			int [,] results = new int [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Negate(a[i, j]);
				} // for j
			} // for i

			return results;
		}


//--------
// double
//--------


		/// <summary>
		/// Overload of Negate
		/// </summary>
		public static double Negate(double a)
		{
			// Subtracting from zero yields +0.0 for an input of +0.0, where unary minus would give
			// -0.0.
			return 0 - a;
		}


		/// <summary>
		/// Overload of Negate
		/// </summary>
		public static double [] Negate(double [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Negate(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Negate
		/// </summary>
		public static double [,] Negate(double [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Negate(a[i, j]);
				} // for j
			} // for i

			return results;
		}


//------
// bool
//------


		/// <summary>
		/// Overload of Negate
		/// </summary>
		public static int Negate(bool a)
		{
			// Maps true to -1 and false to 0, the negation of the values Promote gives.
			if (a)
			{
				return -1;
			}
			else
			{
				return 0;
			} // if
		}


		/// <summary>
		/// Overload of Negate
		/// </summary>
		public static int [] Negate(bool [] a)
		{
			int [] results = new int [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Negate(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Negate
		/// </summary>
		public static int [,] Negate(bool [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			int [,] results = new int [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Negate(a[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region Signum


//-----
// int
//-----


		/// <summary>
		/// Overload of Signum
		/// </summary>
		public static int Signum(int a)
		{

			// -1 if a is negative, else 0 if zero, else 1
			if (a == 0)
			{
				// Zero is tested first so that both +0.0 and -0.0 give 0.
				return 0;
			} 
			else if (a < 0)
			{
				return -1;
			}
			else
			{
				return 1;
			} // if
		}


		/// <summary>
		/// Overload of Signum
		/// </summary>
		public static int [] Signum(int [] a)
		{
			int [] results = new int [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Signum(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Signum
		/// </summary>
		public static int [,] Signum(int [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			int [,] results = new int [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Signum(a[i, j]);
				} // for j
			} // for i

			return results;
		}


//--------
// double
//--------


		/// <summary>
		/// Overload of Signum
		/// </summary>
		public static int Signum(double a)
		{
			// -1 if a is negative, else 0 if zero, else 1
			if (a == 0)
			{
				// A NaN input fails both the == 0 and < 0 tests and so reports 1.
				return 0;
			} 
			else if (a < 0)
			{
				return -1;
			}
			else
			{
				return 1;
			} // if
		}


		/// <summary>
		/// Overload of Signum
		/// </summary>
		public static int [] Signum(double [] a)
		{
			int [] results = new int [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Signum(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Signum
		/// </summary>
		public static int [,] Signum(double [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			int [,] results = new int [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Signum(a[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region Reciprocal


//-----
// int
//-----


		/// <summary>
		/// Overload of Reciprocal
		/// </summary>
		public static double Reciprocal(int a)
		{
			// The int operand goes through Divide, so the result is a double; Reciprocal(4) gives
			// 0.25 rather than the integer 0.
			return Divide(1,a);
		}


		/// <summary>
		/// Overload of Reciprocal
		/// </summary>
		public static double [] Reciprocal(int [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Reciprocal(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Reciprocal
		/// </summary>
		public static double [,] Reciprocal(int [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Reciprocal(a[i, j]);
				} // for j
			} // for i

			return results;
		}


//--------
// double
//--------


		/// <summary>
		/// Overload of Reciprocal
		/// </summary>
		public static double Reciprocal(double a)
		{
			return Divide(1,a);
		}


		/// <summary>
		/// Overload of Reciprocal
		/// </summary>
		public static double [] Reciprocal(double [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Reciprocal(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Reciprocal
		/// </summary>
		public static double [,] Reciprocal(double [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Reciprocal(a[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region Exponential


//-----
// int
//-----


		/// <summary>
		/// Overload of Exponential
		/// </summary>
		public static double Exponential(int a)
		{
			// Math.Exp grows fast: any argument above about 709 overflows to positive infinity,
			// and very negative arguments underflow to 0.
			return System.Math.Exp(a);
		}


		/// <summary>
		/// Overload of Exponential
		/// </summary>
		public static double [] Exponential(int [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Exponential(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Exponential
		/// </summary>
		public static double [,] Exponential(int [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Exponential(a[i, j]);
				} // for j
			} // for i

			return results;
		}


//--------
// double
//--------


		/// <summary>
		/// Overload of Exponential
		/// </summary>
		public static double Exponential(double a)
		{
			return System.Math.Exp(a);
		}


		/// <summary>
		/// Overload of Exponential
		/// </summary>
		public static double [] Exponential(double [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Exponential(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Exponential
		/// </summary>
		public static double [,] Exponential(double [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Exponential(a[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region Ceiling


//--------
// double
//--------


		/// <summary>
		/// Overload of Ceiling
		/// </summary>
		public static int Ceiling(double a)
		{
			// The cast to int is unchecked; a ceiling beyond the int range, infinity or NaN does
			// not throw but gives an unspecified int.
			return (int)System.Math.Ceiling(a);
		}


		/// <summary>
		/// Overload of Ceiling
		/// </summary>
		public static int [] Ceiling(double [] a)
		{
			int [] results = new int [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Ceiling(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Ceiling
		/// </summary>
		public static int [,] Ceiling(double [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			int [,] results = new int [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Ceiling(a[i, j]);
				} // for j
			} // for i

			return results;
		}


//------
// int
//------


		/// <summary>
		/// Overload of Ceiling
		/// </summary>
		public static int Ceiling(int a)
		{
			// An int is already whole, so its ceiling is itself; this overload keeps int and
			// double inputs interchangeable.
			return a;
		}


		/// <summary>
		/// Overload of Ceiling
		/// </summary>
		public static int [] Ceiling(int [] a)
		{
			int [] results = new int [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Ceiling(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Ceiling
		/// </summary>
		public static int [,] Ceiling(int [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			int [,] results = new int [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Ceiling(a[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region Floor


//--------
// double
//--------


		/// <summary>
		/// Overload of Floor
		/// </summary>
		public static int Floor(double a)
		{
			// Floor rounds toward negative infinity: Floor(-1.5) is -2, not -1 as a plain cast
			// would give. Out-of-range values cast without a check.
			return (int)System.Math.Floor(a);
		}


		/// <summary>
		/// Overload of Floor
		/// </summary>
		public static int [] Floor(double [] a)
		{
			int [] results = new int [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Floor(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Floor
		/// </summary>
		public static int [,] Floor(double [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			int [,] results = new int [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Floor(a[i, j]);
				} // for j
			} // for i

			return results;
		}


//------
// int
//------


		/// <summary>
		/// Overload of Floor
		/// </summary>
		public static int Floor(int a)
		{
			// An int is already whole, so its floor is itself.
			return a;
		}


		/// <summary>
		/// Overload of Floor
		/// </summary>
		public static int [] Floor(int [] a)
		{
			int [] results = new int [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Floor(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Floor
		/// </summary>
		public static int [,] Floor(int [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			int [,] results = new int [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Floor(a[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region Magnitude


//-----
// int
//-----


		/// <summary>
		/// Overload of Magnitude
		/// </summary>
		public static int Magnitude(int a)
		{
			// Math.Abs(int) throws OverflowException for int.MinValue, because its magnitude does
			// not fit in an int.
			return System.Math.Abs(a);
		}


		/// <summary>
		/// Overload of Magnitude
		/// </summary>
		public static int [] Magnitude(int [] a)
		{
			int [] results = new int [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Magnitude(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Magnitude
		/// </summary>
		public static int [,] Magnitude(int [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			int [,] results = new int [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Magnitude(a[i, j]);
				} // for j
			} // for i

			return results;
		}


//--------
// double
//--------


		/// <summary>
		/// Overload of Magnitude
		/// </summary>
		public static double Magnitude(double a)
		{
			// The double overload never throws; Abs(-0.0) is 0.0 and NaN stays NaN.
			return System.Math.Abs(a);
		}


		/// <summary>
		/// Overload of Magnitude
		/// </summary>
		public static double [] Magnitude(double [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = Magnitude(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of Magnitude
		/// </summary>
		public static double [,] Magnitude(double [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = Magnitude(a[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region PITimes


//-----
// int
//-----


		/// <summary>
		/// Overload of PITimes
		/// </summary>
		public static double PITimes(int a)
		{
			// PI times the value; PITimes(2) is about 6.283185, one full turn in radians.
			return SharpArrays.Times(System.Math.PI, a);
		}


		/// <summary>
		/// Overload of PITimes
		/// </summary>
		public static double [] PITimes(int [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = PITimes(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of PITimes
		/// </summary>
		public static double [,] PITimes(int [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = PITimes(a[i, j]);
				} // for j
			} // for i

			return results;
		}


//--------
// double
//--------


		/// <summary>
		/// Overload of PITimes
		/// </summary>
		public static double PITimes(double a)
		{
			return SharpArrays.Times(System.Math.PI, a);
		}


		/// <summary>
		/// Overload of PITimes
		/// </summary>
		public static double [] PITimes(double [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = PITimes(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of PITimes
		/// </summary>
		public static double [,] PITimes(double [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = PITimes(a[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion


#region NaturalLog


//-----
// int
//-----


		/// <summary>
		/// Overload of NaturalLog
		/// </summary>
		public static double NaturalLog(int a)
		{
			// Math.Log of 0 gives negative infinity and of a negative int gives NaN; neither
			// throws.
			return System.Math.Log(a);
		}


		/// <summary>
		/// Overload of NaturalLog
		/// </summary>
		public static double [] NaturalLog(int [] a)
		{
			double [] results = new double [a.Length];

			for (int i = 0; i < a.Length; ++ i)
			{
				results[i] = NaturalLog(a[i]);
			} // for

			return results;
		}


		/// <summary>
		/// Overload of NaturalLog
		/// </summary>
		public static double [,] NaturalLog(int [,] a)
		{
			int rowsA;
			int colsA;
			GetMatBounds(a, out rowsA, out colsA);

			double [,] results = new double [rowsA, colsA];

			for (int i = 0; i < rowsA; ++ i)
			{
				for (int j = 0; j < colsA; ++ j)
				{
					results[i, j] = NaturalLog(a[i, j]);
				} // for j
			} // for i

			return results;
		}

#endregion
	}
}
