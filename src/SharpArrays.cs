namespace Garvirel
{
	using System;
	using System.Globalization;
	using System.Text;

	internal sealed partial class SharpArrays
	{
		/// <summary>
		/// Index origin. Every index that this class returns or accepts is 1-based through this
		/// constant, and true converts to it.
		/// </summary>
		private const int IO = 1;

		private SharpArrays()
		{
		}

		/// <summary>
		/// Converts each element with the scalar overload; true becomes IO and false becomes 0.
		/// </summary>
		private static int[] ToAplBool(bool[] data)
		{
			int[] result = new int[data.Length];

			for (int i = 0; i < data.Length; i++)
			{
				result[i] = ToAplBool(data[i]);
			}

			return result;
		}

		private static int ToAplBool(bool data)
		{
			if (data)
			{
				return IO;
			}

			return 0;
		}

		#region Utilities

		#region GetMatBounds

		/// <summary>
		/// The counts are upper bound + 1, which equals the length for zero-based arrays.
		/// </summary>
		private static void GetMatBounds(Array mat, out int rows, out int cols)
		{
			rows = mat.GetUpperBound(0) + 1;
			cols = mat.GetUpperBound(1) + 1;
		}

		#endregion

		#region GetMatRows

		private static int GetMatRows(Array mat)
		{
			return mat.GetUpperBound(0) + 1;
		}

		#endregion

		#region GetMatCols

		private static int GetMatCols(Array mat)
		{
			return mat.GetUpperBound(1) + 1;
		}

		#endregion

		#region Rows

		/// <summary>
		/// Returns the number of rows in a vector or matrix.
		///	APL2 primitive function "≢".
		/// </summary>
		/// <param name="data">A vector or matrix.</param>
		/// <returns>The number of rows in a vector or matrix.</returns>
		public static int Rows(Array data)
		{
			// Vectors report their length and matrices report their first dimension. Any other
			// rank throws.
			int rank = data.Rank;

			if (rank == 2)
			{
				return GetMatRows(data);
			}
			else
			{
				if (rank == 1)
				{
					return data.Length;
				}
				else
				{
					throw new ArgumentException("data must me either a vector or a matrix");
				}
			}
		}

		#endregion

		#region Cols

		/// <summary>
		/// Returns the number of columns in a matrix.
		///	APL2 primitive function "≢".
		/// </summary>
		/// <param name="data">A matrix.</param>
		/// <returns>The number of columns in a matrix.</returns>
		public static int Cols(Array data)
		{
			if (data.Rank != 2)
			{
				throw new ArgumentException("data must me a matrix");
			}
			return GetMatCols(data);
		}

		#endregion

		#region Rows

		/// <summary>
		/// Returns the number of rows in a string.
		///	APL2 primitive function "≢".
		/// </summary>
		/// <param name="data">A string.</param>
		/// <returns>The number of rows in a string.</returns>
		public static int Rows(string data)
		{
			return data.Length;
		}

		/// <summary>
		/// Returns the number of columns in a string.
		///	APL2 primitive function "≢".
		/// </summary>
		/// <param name="data">A string.</param>
		/// <returns>The number of columns in a string.</returns>
		public static int Cols(string data)
		{
			return data.Length;
		}

		#endregion

		/// <summary>
		/// Generate indexes of the true values
		/// from a boolean mask.
		/// </summary>
		/// <param name="mask">
		/// An array of boolean values.
		/// </param>
		/// <param name="maskLength">
		/// The declared length of the boolean mask.
		///	Must be equal to Length.MaskLength().
		/// </param>
		/// <returns>
		/// An array of integer values that specify the
		///	indexes of the true values from the boolean mask.
		/// </returns>
		private static int[] GenerateIndexesFromMask(bool[] mask, int maskLength)
		{
			// The declared length must equal the actual length, or an exception is thrown before
			// any counting.
			if (maskLength != mask.Length)
			{
				throw new Exception("invalid mask.Length");
			}

			// First pass counts the trues to size the result. The second pass fills it with
			// 1-based positions. Example: mask 0 1 1 0 gives {2, 3}.
			int indexes = 0;

			for (int i = 0; i < mask.Length; i++)
			{
				if (mask[i] == true)
				{
					indexes++;
				}
			}

			int[] result = new int[indexes];
			int resultIndex = 0;

			for (int i = 0; i < mask.Length; i++)
			{
				if (mask[i] == true)
				{
					result[resultIndex] = i + IO;
					resultIndex++;
				}
			}

			return result;
		}

		#region GammaFunction

		/// <summary>
		/// Integer overload; the double result is truncated toward zero by the cast.
		/// </summary>
		private static int GammaFunction(int x)
		{
			return (int)GammaFunction((double)x);
		}

		#endregion

		#endregion

		/// <summary>
		/// An empty vector.
		/// </summary>
		/// <returns>An empty vector.</returns>
		public static int[] EmptyVector()
		{
			return new int[] { };
		}

		#region Number conversions

		private static int ToNum(bool data)
		{
			if (data)
			{
				return IO;
			}

			return 0;
		}

		/// <summary>
		/// data itself.
		/// </summary>
		/// <param name="data">A value.</param>
		/// <returns>data itself.</returns>
		private static int ToNum(int data)
		{
			return data;
		}

		/// <summary>
		/// data itself.
		/// </summary>
		/// <param name="data">A value.</param>
		/// <returns>data itself.</returns>
		private static double ToNum(double data)
		{
			return data;
		}

		#endregion

		#region GammaFunction

		/// <summary>
		/// Computes the gamma function. Whole positive arguments use a factorial loop. Other
		/// arguments use a 25-term power series in the fractional part, which yields 1/Γ. Arguments
		/// above 171 are rejected before any work is done.
		/// </summary>
		private static double GammaFunction(double x)
		{
			int i, m;
			double r;
			double g, n = 1d;
			double [] P = { 1, 0.5772156649015329, -0.6558780715202538,
							-0.0420026350340952, 0.1665386113822915, -0.0421977345555443,
							-0.009621971527877, 0.007218943246663, -0.0011651675918591,
							-0.0002152416741149, 0.0001280502823882, -2.01348547807e-05,
							-1.2504934821e-06, 1.133027232e-06, -2.056338417e-07,
							6.116095e-09, 5.0020075e-09, -1.1812746e-09, 1.043427e-10,
							7.7823e-12, -3.6968e-12, 5.1e-13, -2.06e-14, -5.4e-15, 1.4e-15 };


			if (x > 171.0)
			{
				throw new Exception("x > 171");
			}
			if (x == (int)x)
			{
				if (x > 0.0)
				{
					g = 1;
					// The loop runs from IO + 1 up to x - 1, so g ends as (x - 1)!, which is Γ(x).
					// Example: x = 5 multiplies 2·3·4, giving 24. For x = 1 or 2 the loop body
					// never runs and g stays 1.
					for (i = IO + 1; i < x; i++)
					{
						g *= i;
					}
				}
				else
				{
					// Zero and negative whole numbers are rejected here rather than returning a
					// value.
					throw new Exception("X <= 0");
				}
			}
			else
			{
				// For |x| above 1 the argument is reduced to its fractional part r. The factors (r
				// - 1)(r - 2)…(r - m) are collected in n so the series can then be evaluated near
				// zero. Example: x = 3.5 gives m = 3, r = 0.5 and n = 2.5·1.5·0.5.
				if (Math.Abs(x) > 1.0)
				{
					r = Math.Abs(x);
					m = (int)(r);
					n = 1.0;
					for (i = 1; i <= m; i++)
					{
						n *= (r - i);
					}
					r -= m;
				}
				else
				{
					r = x;
				}
				// Horner evaluation from the highest coefficient down to P[0].
				g = P[24];
				for (i = 23; i >= 0; i--)
				{
					g = g * r + P[i];
				}
				// The series times r is 1/Γ(r), so the reciprocal gives Γ(r).
				g = 1.0 / (g * r);
				// n rebuilds Γ(|x|) from Γ(r). For negative x, the reflection Γ(x)Γ(-x) = -π /
				// (x·sin(πx)) converts that into Γ(x).
				if (Math.Abs(x) > 1.0)
				{
					g *= n;
					if (x < 0.0)
					{
						g = -Math.PI / (x * g * Math.Sin(Math.PI * x));
					}
				}
			}

			return g;
		}

		#endregion

		#region Range

		/// <summary>
		/// An array of integers starting from IO to length.
		/// </summary>
		/// <param name="length">Length of the numeric series.</param>
		/// <returns>An array of integers starting from IO to length.</returns>
		/// <remarks>
		/// Y ≤ sequence starting from IO to length of Y. Y must be of type number,
		/// and is converted to the nearest integer.
		/// https://aplwiki.com/NaturalRange
		/// </remarks>
		public static int[] Range(int length)
		{
			// A negative length is rejected, and zero gives an empty vector. Example: 4 gives {1,
			// 2, 3, 4}.
			if (length < 0)
			{
				throw new Exception("length < 0");
			}

			int[] result = new int[length];

			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (i + IO);
			}

			return result;
		}

		/// <summary>
		/// If length is true, 1.
		/// Otherwise an empty integer array.
		/// </summary>
		/// <param name="length">The length of the vector.</param>
		/// <returns>If length is true, 1. Otherwise an empty integer array.</returns>
		public static int[] Range(bool length)
		{
			// true acts as a length of one and false as a length of zero.
			if (length)
			{
				int[] result = new int[] { IO };

				return result;
			}

			return new int[] { };
		}

		/// <summary>
		/// The first element of length.
		/// </summary>
		/// <param name="length">Length array.</param>
		/// <returns>The first element of length.</returns>
		public static int[] Range(int[] length)
		{
			// Only a one-element vector is accepted as a length.
			if (length.Length != 1)
			{
				throw new Exception("length.Length != 1");
			}

			return Range(length[0]);
		}

		/// <summary>
		/// If length[0] is true, 1.
		/// Otherwise an empty integer array.
		/// </summary>
		/// <param name="length">
		/// A boolean array, but only the first element gets
		///	evaluated. 
		///	</param>
		/// <returns>
		/// If length[0] is true, 1.
		/// Otherwise an empty integer array.
		/// </returns>
		public static int[] Range(bool[] length)
		{
			if (length.Length != 1)
			{
				throw new Exception("length.Length != 1");
			}

			if (length[0])
			{
				int[] result = new int[] { IO };

				return result;
			}

			return new int[] { };
		}

		#endregion

		#region GetTimeStamp

		/// <summary>
		/// A time stamp composed of heterogenous numbers.
		/// </summary>
		/// <returns>A time stamp consisting of an integer vector.</returns>
		public static int[] GetTimeStamp()
		{
			// The order is year, month, day, hour, minute, second, millisecond, taken from local
			// time.
			int[] result = new int[7];

			DateTime now = DateTime.Now;

			result[0] = now.Year;
			result[1] = now.Month;
			result[2] = now.Day;
			result[3] = now.Hour;
			result[4] = now.Minute;
			result[5] = now.Second;
			result[6] = now.Millisecond;

			return result;
		}

		#endregion

		#region Join

		/// <summary>
		/// Concatenates two strings.
		/// </summary>
		/// <param name="a">First string.</param>
		/// <param name="b">Second string.</param>
		/// <returns>The result of concatenation.</returns>
		public static string Join(string a, char[] b)
		{
			return a + (new string(b));
		}

		/// <summary>
		/// Concatenate a string and a single character.
		/// </summary>
		/// <param name="a">First string.</param>
		/// <param name="b">The character.</param>
		/// <returns>The result of concatenation.</returns>
		public static string Join(string a, char b)
		{
			string result = a + b;

			return result;
		}

		/// <summary>
		/// Concatenate two characters.
		/// </summary>
		/// <param name="a">First character.</param>
		/// <param name="b">Second character.</param>
		/// <returns>The result of concatenation.</returns>
		public static string Join(char a, char b)
		{
			string result = a + (new string(new char[] { b }));

			return result;
		}

		/// <summary>
		/// Concatenates two strings.
		/// </summary>
		/// <param name="a">First string.</param>
		/// <param name="b">Second string.</param>
		/// <returns>The result of concatenation.</returns>
		public static string Join(char [] a, string b)
		{
			return (new string(a)) + b;
		}

		/// <summary>
		/// Concatenate two strings.
		/// </summary>
		/// <param name="a">The character.</param>
		/// <param name="b">Second string.</param>
		/// <returns>The result of concatenation.</returns>
		public static string Join(char a, string b)
		{
			return a + b;
		}

		/// <summary>
		/// Concatenates two strings.
		/// </summary>
		/// <param name="a">First string.</param>
		/// <param name="b">Second string.</param>
		/// <returns>The result of concatenation.</returns>
		public static string Join(string a, string b)
		{
			return a + b;
		}

		#endregion

		#region Plus Reduction

		#region PlusReduce

		/// <summary>
		/// General form of Σ.
		/// </summary>
		/// <param name="data">A boolean value.</param>
		/// <returns>The count of true elements.</returns>
		public static int PlusReduce(bool data)
		{
			// The count of a single boolean: IO for true, 0 for false.
			if (data)
			{
				return ToAplBool(data);
			}

			return 0;
		}

		/// <summary>
		/// General form of Σ.
		/// </summary>
		/// <param name="data">A vector of boolean values.</param>
		/// <returns>The count of true elements.</returns>
		public static int PlusReduce(bool[] data)
		{
			int result = 0;

			for (int i = 0; i < data.Length; i++)
			{
				if (data[i])
				{
					result++;
				}
			}

			return result;
		}

		/// <summary>
		/// General form of Σ.
		/// </summary>
		/// <param name="data">A vector of boolean values.</param>
		/// <returns>The count of true elements.</returns>
		public static int PlusReduce(bool [] data, int axis)
		{
			// A vector has only the one axis, IO; any other axis throws.
			if (axis != IO)
			{
				throw new Exception("axis is not " + IO.ToString(CultureInfo.CurrentCulture));
			}

			return PlusReduce(data);
		}

		/// <summary>
		/// Σ[2]
		/// </summary>
		/// <param name="data">A matrix of boolean values.</param>
		/// <returns>Returns the count of true elements of each row.</returns>
		public static int[] PlusReduce(bool[,] data)
		{
			// Counts the trues in each row, giving one entry per row.
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			int[] result = new int[rows];

			for (int i = 0; i < result.Length; i++)
			{
				result[i] = 0;

				for (int j = 0; j < cols; j++)
				{
					if (data[i, j])
					{
						result[i]++;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Σ with axis.
		/// </summary>
		/// <param name="data">A boolean matrix.</param>
		/// <returns>Returns the count of true elements of either each row or column.</returns>
		public static int[] PlusReduce(bool[,] data, int axis)
		{
			// Axis IO reduces down the columns and axis IO + 1 reduces along the rows.
			switch (axis)
			{
				case IO:
					return PlusReduceFirst(data);
				case IO + 1:
					return PlusReduce(data);
				default:
					throw new Exception("axis is not 1 or 2");
			}
		}

		#endregion

		#region PlusReduceFirst

		/// <summary>
		/// ⌿Σ
		/// </summary>
		/// <param name="data">A boolean value.</param>
		/// <returns>The count of true elements.</returns>
		public static int PlusReduceFirst(bool data)
		{
			return PlusReduce(data);
		}

		/// <summary>
		/// ⌿Σ
		/// </summary>
		/// <param name="data">A vector of boolean values.</param>
		/// <returns>The count of true elements.</returns>
		public static int PlusReduceFirst(bool[] data)
		{
			return PlusReduce(data);
		}

		/// <summary>
		/// ⌿Σ
		/// </summary>
		/// <param name="data">A matrix of boolean values.</param>
		/// <returns>Returns the count of true elements of each column.</returns>
		public static int[] PlusReduceFirst(bool[,] data)
		{
			// Counts the trues in each column, giving one entry per column.
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			int[] result = new int[cols];

			for (int i = 0; i < result.Length; i++)
			{
				result[i] = 0;

				for (int j = 0; j < rows; j++)
				{
					if (data[j, i])
					{
						result[i]++;
					}
				}
			}

			return result;
		}

		#endregion

		#endregion

		/// <summary>
		/// Format for display purposes.
		///</summary>
		///<param name="data">
		/// Data to be formatted.
		/// Must eventually be of type bool, int, double,
		/// char or string.
		/// Type array of:
		///		Base types can be 
		///			bool, int, double, char or string.
		///		Valid ranks are 1 and 2.
		///	</param>
		///<returns>The display format.</returns>
		///<remarks>
		/// https://aplwiki.com/DisplayForm
		/// </remarks>
		private static string Format(object data)
		{
			// Dispatches on the runtime type to a typed overload for ranks 1 and 2. Any other rank
			// or element type falls back to ToString.
			if (data == null)
			{
				return "null";
			}

			Type type = data.GetType();

			if (type.IsArray)
			{
				Array array = (Array)data;

				type = type.GetElementType();

				if (array.Rank == 1)
				{
					if (type == typeof(int))
					{
						return Format((int[])data);
					}
					else if (type == typeof(double))
					{
						return Format((double[])data);
					}
					else if (type == typeof(bool))
					{
						return Format((bool[])data);
					}
					else if (type == typeof(char))
					{
						return Format((char[])data);
					}
					else if (type == typeof(string))
					{
						return Format((string[])data);
					}
				}

				if (array.Rank == 2)
				{
					if (type == typeof(int))
					{
						return Format((int[,])data);
					}
					else if (type == typeof(double))
					{
						return Format((double[,])data);
					}
					else if (type == typeof(bool))
					{
						return Format((bool[,])data);
					}
					else if (type == typeof(char))
					{
						return Format((char[,])data);
					}
					else if (type == typeof(string))
					{
						return Format((string[,])data);
					}
				}
			}
			else
			{
				if (type == typeof(int))
				{
					return Format((int)data);
				}
				else if (type == typeof(double))
				{
					return Format((double)data);
				}
				else if (type == typeof(bool))
				{
					return Format((bool)data);
				}
				else if (type == typeof(char))
				{
					return Format((char)data);
				}
				else if (type == typeof(string))
				{
					return Format((string)data);
				}
			}

			return data.ToString();
		}

		/// <summary>
		///	Displays the data variable followed by a newline character.
		///	The display format of the variable depends on its
		///	underlying type.
		///</summary>
		///<param name="data">
		/// The data to be displayed.
		/// Must eventually be of type bool, int, double,
		/// char or string.
		/// Type array of:
		///		Base types can be 
		///			bool, int, double, char or string.
		///		Valid ranks are 1 and 2.
		///	</param>
		///<remarks>
		/// ⎕ ← X
		///	⍞ ← X
		///	</remarks>
		public static void Display(params object[] data)
		{
			// The arguments are formatted together and separated by single spaces.
			Console.WriteLine(Format(data));
		}

		/// <summary>
		///	Formats the data variables and joins them into one string.
		///	The display format of the variables depends on their
		///	underlying type(s).
		///</summary>
		///<param name="data">
		/// The data to be formatted.
		/// Must eventually be of type bool, int, double,
		/// char or string.
		/// Type array of:
		///		Base types can be 
		///			bool, int, double, char or string.
		///		Valid ranks are 1 and 2.
		///	</param>
		///<remarks>
		/// ⎕ ← X
		///	⍞ ← X
		///	</remarks>
		public static string Format(params object[] data)
		{
			StringBuilder builder = new StringBuilder();

			// A space follows every item except the last, so the string has no trailing separator.
			int last = data.Length - 1;

			for (int i = 0; i < data.Length; i++)
			{
				if (i != last)
				{
					builder.Append(Format(data[i]) + " ");
				}
				else
				{
					builder.Append(Format(data[i]));
				}
			}

			return builder.ToString();
		}

		#region Find Functions

		#region Find

		/// <summary>
		/// The presence of any element of a in b as a sub-array.
		/// </summary>
		/// <param name="a">An array of any rank to search.</param>
		/// <param name="b">A vector to search for.</param>
		/// <returns>A boolean mask. If the rank of a is n,
		/// the rank of the result is max(n-1, 0).</returns>
		public static bool[] Find(string a, char[] b)
		{
			return Find(a.ToCharArray(), b);
		}

		/// <summary>
		/// The presence of any element of a in b as a sub-array.
		/// </summary>
		/// <param name="a">An array of any rank to search.</param>
		/// <param name="b">A vector to search for.</param>
		/// <returns>A boolean mask. If the rank of a is n,
		/// the rank of the result is max(n-1, 0).</returns>
		public static bool[] Find(char[] a, string b)
		{
			return Find(a, b.ToCharArray());
		}

		/// <summary>
		/// The presence of any element of a in b as a sub-array.
		/// </summary>
		/// <param name="a">An array of any rank to search.</param>
		/// <param name="b">A vector to search for.</param>
		/// <returns>A boolean mask. If the rank of a is n,
		/// the rank of the result is max(n-1, 0).</returns>
		public static bool[] Find(string a, string b)
		{
			return Find(a.ToCharArray(), b.ToCharArray());
		}

		#endregion

		#region Where

		/// <summary>
		/// Generates a vector containing the indexes of the non-negative
		///	integers in the vector. https://aplwiki.com/HDR/Where.
		/// </summary>
		/// <param name="data">A boolean vector.</param>
		/// <returns>
		/// A vector containing the indexes of the non-negative
		///	integers in the vector.
		///	</returns>
		public static int[] Where(bool[] data)
		{
			// Returns the 1-based positions of the true elements. Example: {false, true, true}
			// gives {2, 3}.
			int indexes = 0;

			for (int i = 0; i < data.Length; i++)
			{
				if (data[i])
				{
					indexes++;
				}
			}

			int[] result = new int[indexes];
			int resultIndex = 0;

			for (int i = 0; i < data.Length; i++)
			{
				if (data[i])
				{
					result[resultIndex] = i + IO;
					resultIndex++;
				}
			}

			return result;
		}

		/// <summary>
		/// Generates a vector containing the indexes of the non-negative
		///	integers in the vector. https://aplwiki.com/HDR/Where.
		/// </summary>
		/// <param name="data">A boolean vector.</param>
		/// <param name="size">
		///	The size of the vector.
		///	If it isnt equal to the length of data, an exception is thrown.
		///	</param>
		/// <returns>
		/// A vector containing the indexes of the non-negative
		///	integers in the vector.
		///	</returns>
		public static int[] Where(bool[] data, int size)
		{
			if (size != data.Length)
			{
				throw new Exception("Size must equal the length of data.");
			}

			return Where(data);
		}

		/// <summary>
		/// Generates a vector containing the indexes of the non-negative
		///	integers in the vector. https://aplwiki.com/HDR/Where.
		/// </summary>
		/// <param name="data">A boolean vector.</param>
		/// <param name="size">
		///	The size of the vector.
		///	If it isnt equal to the length of data, an exception is thrown.
		///	</param>
		/// <returns>
		/// A vector containing the indexes of the non-negative
		///	integers in the vector.
		///	</returns>
		public static int[] Where(bool[] data, int[] size)
		{
			// size must be one element that equals data's length.
			if (size.Length != 1 || size[0] != data.Length)
			{
				throw new Exception("Size must be a one element vector with a value equal to the length of data.");
			}

			return Where(data);
		}

		/// <summary>
		/// Generates a vector containing the indexes of the non-negative
		///	integers in the vector.
		/// </summary>
		/// <param name="data">A boolean value.</param>
		/// <param name="size">The size of the vector.</param>
		/// <returns>
		/// A vector containing the indexes of the non-negative
		///	integers in the vector.
		///	</returns>
		public static int[] Where(bool data, int size)
		{
			// The scalar is first spread into a vector of size copies. A true value therefore
			// yields every index from 1 to size, and false yields an empty vector.
			return Where(Garvirel.SharpArrays.Reshape(size, data));
		}

		/// <summary>
		/// Generates a vector containing the indexes of the non-negative
		///	integers in the vector.
		/// </summary>
		/// <param name="data">A boolean value.</param>
		/// <param name="size">The size of the vector.</param>
		/// <returns>
		/// A vector containing the indexes of the non-negative
		///	integers in the vector.
		///	</returns>
		public static int[] Where(bool data, int[] size)
		{
			if (size.Length != 1)
			{
				throw new Exception("Size must be a one element vector.");
			}

			return Where(Garvirel.SharpArrays.Reshape(size[0], data));
		}

		/// <summary>
		/// Generates a vector containing the indexes of the non-negative
		///	integers in the vector.
		/// </summary>
		/// <param name="data">An integer vector.</param>
		/// <returns>
		/// A vector containing the indexes of the non-negative
		///	integers in the vector.
		///	</returns>
		public static int[] Where(int[] data)
		{
			// Each position is repeated as many times as its value. Example: {2, 0, 1} gives {1,
			// 1, 3}. Negatives are rejected in this first pass, before the result is allocated.
			int indexes = 0;

			for (int i = 0; i < data.Length; i++)
			{
				if (data[i] < 0)
				{
					throw new Exception("Data can only contain positive integers.");
				}

				indexes += data[i];
			}

			int[] result = new int[indexes];
			int resultIndex = 0;

			for (int i = 0; i < data.Length; i++)
			{
				int c = data[i];

				for (int j = 0; j < c; j++)
				{
					result[resultIndex] = i + IO;
					resultIndex++;
				}
			}

			return result;
		}

		/// <summary>
		/// Generates a vector containing the indexes of the non-negative
		///	integers in the vector.
		/// </summary>
		/// <param name="data">An integer vector.</param>
		/// <param name="size">
		///	The size of the vector.
		///	If it isnt equal to the length of data, an exception is thrown.
		///	</param>
		/// <returns>
		/// A vector containing the indexes of the non-negative
		///	integers in the vector.
		///	</returns>
		public static int[] Where(int[] data, int size)
		{
			if (size != data.Length)
			{
				throw new Exception("Size must equal the length of data.");
			}

			return Where(data);
		}

		/// <summary>
		/// Generates a vector containing the indexes of the non-negative
		///	integers in the vector.
		/// </summary>
		/// <param name="data">An integer vector.</param>
		/// <param name="size">
		///	The size of the vector.
		///	If it isnt equal to the length of data, an exception is thrown.
		///	</param>
		/// <returns>
		/// A vector containing the indexes of the non-negative
		///	integers in the vector.
		///	</returns>
		public static int[] Where(int[] data, int[] size)
		{
			if (size.Length != 1 || size[0] != data.Length)
			{
				throw new Exception("Size must be a one element vector with a value equal to the length of data.");
			}

			return Where(data);
		}

		/// <summary>
		/// Generates a vector containing the indexes of a positive
		///	integer value.
		/// </summary>
		/// <param name="data">An integer value.</param>
		/// <param name="size">The size of the vector.</param>
		/// <returns>
		/// A vector containing a positive integer times index.
		///	</returns>
		public static int[] Where(int data, int size)
		{
			// Every position from 1 to size is repeated data times. Example: data 2 with size 2
			// gives {1, 1, 2, 2}.
			return Where(Garvirel.SharpArrays.Reshape(size, data));
		}

		/// <summary>
		/// Generates a vector containing the indexes of a positive
		///	integer value.
		/// </summary>
		/// <param name="data">An integer value.</param>
		/// <param name="size">The size of the vector.</param>
		/// <returns>
		/// A vector containing a positive integer times index.
		///	</returns>
		public static int[] Where(int data, int[] size)
		{
			if (size.Length != 1)
			{
				throw new Exception("Size must be a one element vector.");
			}

			return Where(Garvirel.SharpArrays.Reshape(size[0], data));
		}

		#endregion

		#endregion

		#region Encode / Decode

		#region Encode

		/// <summary>
		/// Represent numbers in a mixed radix representation.
		/// </summary>
		/// <param name="representation">Mixed radix representation.</param>
		/// <param name="data">Data to be converted to mixed radix numbers.</param>
		/// <returns>Mixed radix numbers.</returns>
		public static int[] Encode(int[] representation, int data)
		{
			// Mixed-radix encode that works from the last radix to the first. Example:
			// representation {24, 60, 60} with data 3661 gives {1, 1, 1}.
			int temp = data;

			int[] result = new int[representation.Length];

			for (int i = result.Length - 1; i >= 0; i--)
			{
				int radix = representation[i];

				// A zero radix stores the whole remaining quotient in that slot and stops. Any
				// slots to its left stay 0.
				if (radix == 0)
				{
					result[i] = temp;
					break;
				}

				result[i] = temp % radix;
				temp = temp / radix;
			}

			return result;
		}

		/// <summary>
		/// Represent numbers in a mixed radix representation.
		/// </summary>
		/// <param name="representation">Mixed radix representation.</param>
		/// <param name="data">Data to be converted to mixed radix numbers.</param>
		/// <returns>Mixed radix numbers.</returns>
		public static int[,] Encode(int[] representation, int[] data)
		{
			// Each data value becomes one column of the result. Each row holds one radix position.
			int[,] result = new int[representation.Length, data.Length];

			for (int j = 0; j < data.Length; j++)
			{
				int temp = data[j];

				for (int i = result.GetLength(0) - 1; i >= 0; i--)
				{
					int radix = representation[i];

					if (radix == 0)
					{
						result[i, j] = temp;
						break;
					}

					result[i, j] = temp % radix;
					temp = temp / radix;
				}
			}

			return result;
		}

		#endregion

		#region Decode

		/// <summary>
		/// Convert mixed radix numbers into numbers.
		/// </summary>
		/// <param name="representation">Mixed radix representation.</param>
		/// <param name="data">Mixed radix numbers.</param>
		/// <returns>Data converted from mixed radix numbers.</returns>
		public static int Decode(int representation, int[] data)
		{
			// Single-base decode: each digit is weighted by successive powers of representation,
			// starting from the right. Example: base 10 with {1, 2, 3} gives 123.
			int factor = 1;

			int result = 0;

			for (int i = data.Length - 1; i >= 0; i--)
			{
				result += factor * data[i];
				factor *= representation;
			}

			return result;
		}

		/// <summary>
		/// Convert mixed radix numbers into numbers.
		/// </summary>
		/// <param name="representation">Mixed radix representation.</param>
		/// <param name="data">Mixed radix numbers.</param>
		/// <returns>Data converted from mixed radix numbers.</returns>
		public static int Decode(int[] representation, int[] data)
		{
			if (representation.Length != data.Length)
			{
				throw new Exception("The length of representation and data must be the same.");
			}

			// Mixed-radix decode. The weight of a digit is the product of all radixes to its
			// right, so the first radix is multiplied into factor but never used on a digit.
			// Example: {24, 60, 60} with {1, 1, 1} gives 3661.
			int factor = 1;

			int result = 0;

			for (int i = data.Length - 1; i >= 0; i--)
			{
				result += factor * data[i];
				factor *= representation[i];
			}

			return result;
		}

		/// <summary>
		/// Convert mixed radix numbers into numbers.
		/// </summary>
		/// <param name="representation">Mixed radix representation.</param>
		/// <param name="data">Mixed radix numbers.</param>
		/// <returns>Data converted from mixed radix numbers.</returns>
		public static int[] Decode(int[] representation, int[,] data)
		{
			// Each column of data is one mixed-radix number, and its rows are read bottom to top.
			// The number of rows must equal the number of radixes.
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			if (representation.Length != rows)
			{
				throw new Exception("The length of representation and data rows must be the same.");
			}

			int[] result = new int[cols];

			for (int j = 0; j < result.Length; j++)
			{
				int factor = 1;

				result[j] = 0;

				for (int i = representation.Length - 1; i >= 0; i--)
				{
					result[j] += factor * data[i, j];
					factor *= representation[i];
				}
			}

			return result;
		}

		/// <summary>
		/// Convert mixed radix numbers into numbers.
		/// </summary>
		/// <param name="representation">Mixed radix representation.</param>
		/// <param name="data">Mixed radix numbers.</param>
		/// <returns>Data converted from mixed radix numbers.</returns>
		public static int[] Decode(int representation, int[,] data)
		{
			// Same as the mixed-radix matrix form, but one base is used for every row. Any number
			// of rows is accepted.
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			int[] result = new int[cols];

			for (int j = 0; j < result.Length; j++)
			{
				int factor = 1;

				result[j] = 0;

				for (int i = rows - 1; i >= 0; i--)
				{
					result[j] += factor * data[i, j];
					factor *= representation;
				}
			}

			return result;
		}

		/// <summary>
		/// Convert mixed radix numbers into numbers.
		/// </summary>
		/// <param name="representation">Mixed radix representation.</param>
		/// <param name="data">Mixed radix numbers.</param>
		/// <returns>Data converted from mixed radix numbers.</returns>
		public static int Decode(int[] representation, int data)
		{
			// The single value data is used as every digit. Example: {10, 10} with 3 gives 3 +
			// 3·10 = 33.
			int factor = 1;

			int result = 0;

			for (int i = representation.Length - 1; i >= 0; i--)
			{
				result += factor * data;
				factor *= representation[i];
			}

			return result;
		}

		#endregion

		#endregion

		#region Enclose

		#region General

		/// <summary>
		/// {⊂} The argument as a single item.
		/// For vectors, the rank operator specifying cell {⍤} 1
		/// is used to apply the primitive to each vector.
		/// </summary>
		/// <param name="data">The operand data.</param>
		/// <returns>{⊂} The argument as a single item.</returns>
		public static Array Enclose(object data)
		{
			// Wraps data in a one-element array whose element type is data's runtime type.
			Array result = Array.CreateInstance(
				data.GetType(), 1);

			result.SetValue(data, 0);

			return result;
		}

		/// <summary>
		/// {⊂} The argument as a single item.
		/// For vectors, the rank operator specifying cell {⍤} 1
		/// is used to apply the primitive to each vector.
		/// </summary>
		/// <param name="data">
		/// The operand data as a vector.
		/// </param>
		/// <returns>{⊂} The argument as a single item.</returns>
		public static string[] Enclose(string data)
		{
			string[] result = new string [1];

			result[0] = data;

			return result;
		}

		/// <summary>
		/// {⊂} The argument as a single item.
		/// For vectors, the rank operator specifying cell {⍤} 1
		/// is used to apply the primitive to each vector.
		/// </summary>
		/// <param name="data">
		/// The operand data as a vector of vectors.
		/// </param>
		/// <returns>{⊂} The argument as a single item.</returns>
		public static string[][] Enclose(string[] data)
		{
			string[][] result = new string[1][];

			result[0] = data;

			return result;
		}

		/// <summary>
		/// {⊂} The argument as a single item.
		/// For vectors, the rank operator specifying cell {⍤} 1
		/// is used to apply the primitive to each vector.
		/// </summary>
		/// <param name="data">
		/// The operand data as a vector of matrices.
		/// </param>
		/// <returns>{⊂} The argument as a single item.</returns>
		public static string[][,] Enclose(string[,] data)
		{
			string[][,] result = new string[1][,];

			result[0] = data;

			return result;
		}

		#endregion

		#region Arrays

		/// <summary>
		/// {⊂} The argument as a single item.
		/// For vectors, the rank operator specifying cell {⍤} 1
		/// is used to apply the primitive to each vector.
		/// </summary>
		/// <param name="data">The operand data.</param>
		/// <returns>{⊂} The argument as a single item.</returns>
		public static string[] Enclose(char[] data)
		{
			string[] result = new string[1];

			result[0] = new string(data);

			return result;
		}

		#endregion

		#region Scalars

		/// <summary>
		/// {⊂} The argument as a single item.
		/// </summary>
		/// <param name="data">The operand data.</param>
		/// <returns>{⊂} The argument as a single item.</returns>
		public static int Enclose(int data)
		{
			// Scalars are returned unchanged.
			return data;
		}

		/// <summary>
		/// {⊂} The argument as a single item.
		/// </summary>
		/// <param name="data">The operand data.</param>
		/// <returns>{⊂} The argument as a single item.</returns>
		public static double Enclose(double data)
		{
			return data;
		}

		#endregion

		#region Vectors

		/// <summary>
		/// {⊂} The argument as a single item.
		/// For vectors, the rank operator specifying cell {⍤} 1
		/// is used to apply the primitive to each vector.
		/// </summary>
		/// <param name="data">
		/// The operand data as a vector.
		/// </param>
		/// <returns>{⊂} The argument as a single item.</returns>
		public static int[][] Enclose(int[] data)
		{
			int[][] result = new int[1][];

			result[0] = data;

			return result;
		}

		/// <summary>
		/// {⊂} The argument as a single item.
		/// For vectors, the rank operator specifying cell {⍤} 1
		/// is used to apply the primitive to each vector.
		/// </summary>
		/// <param name="data">
		/// The operand data as a vector of matrices.
		/// </param>
		/// <returns>{⊂} The argument as a single item.</returns>
		public static int[][,] Enclose(int[,] data)
		{
			int[][,] result = new int[1][,];

			result[0] = data;

			return result;
		}

		/// <summary>
		/// {⊂} The argument as a single item.
		/// For vectors, the rank operator specifying cell {⍤} 1
		/// is used to apply the primitive to each vector.
		/// </summary>
		/// <param name="data">
		/// The operand data as a vector.
		/// </param>
		/// <returns>{⊂} The argument as a single item.</returns>
		public static double[][] Enclose(double[] data)
		{
			double[][] result = new double[1][];

			result[0] = data;

			return result;
		}

		/// <summary>
		/// {⊂} The argument as a single item.
		/// For vectors, the rank operator specifying cell {⍤} 1
		/// is used to apply the primitive to each vector.
		/// </summary>
		/// <param name="data">
		/// The operand data as a vector of matrices.
		/// </param>
		/// <returns>{⊂} The argument as a single item.</returns>
		public static double[][,] Enclose(double[,] data)
		{
			double[][,] result = new double[1][,];

			result[0] = data;

			return result;
		}
		#endregion

		#endregion

		#region Ravel

		/// <summary>
		/// {,} Lists all items of the array.
		/// </summary>
		/// <param name="data">The operand data.</param>
		/// <returns>Returns all items of the data.</returns>
		public static char[] Ravel(string data)
		{
			return data.ToCharArray();
		}

		#endregion

		#region Enlist

		#region Strings

		/// <summary>
		/// {∊} Enter.
		/// </summary>
		/// <param name="data">A string.</param>
		/// <returns>Returns all items of the data.</returns>
		public static string Enlist(string data)
		{
			return data;
		}

		/// <summary>
		/// {∊} Enter.
		///	Strings.
		/// </summary>
		/// <param name="data">A vector of strings.</param>
		/// <returns>All elements of the object.</returns>
		public static string Enlist(string[] data)
		{
			StringBuilder builder = new StringBuilder();

			for (int i = 0; i < data.Length; i++)
			{
				builder.Append(data[i]);
			}

			return builder.ToString();
		}

		/// <summary>
		/// {∊} Enter.
		///	Strings.
		/// </summary>
		/// <param name="data">A vector of vector of strings.</param>
		/// <returns>All elements of the object.</returns>
		public static string Enlist(string[][] data)
		{
			StringBuilder builder = new StringBuilder();

			for (int i = 0; i < data.Length; i++)
			{
				string[] array = data[i];

				for (int j = 0; j < array.Length; j++)
				{
					builder.Append(array[j]);
				}
			}

			return builder.ToString();
		}

		#endregion

		#endregion

		#region FixInput

		/// <summary>
		/// {⍎∊} Raw input: read from the user a character array that
		///	is then converted into a numbers array.
		/// </summary>
		/// <param name="data">
		///	A character array.
		///	</param>
		/// <returns>
		///	A number array.
		///	</returns>
		public static double[] FixInput(char[] data)
		{
			return FixInput(new string(data));
		}

		/// <summary>
		/// {⍎∊} Raw input: read from the user a string that
		///	is then converted into a numbers array.
		/// </summary>
		/// <param name="data">
		///	A string.
		///	</param>
		/// <returns>
		///	A number array.
		///	</returns>
		public static double[] FixInput(string data)
		{
			// Spaces and commas both separate numbers. Repeated separators produce empty tokens,
			// which are skipped, so "1,,2" gives two values.
			string[] items = data.Split(
				new char[] { ' ', ',' });

			// This count must use the same emptiness test as the fill loop below, or index would
			// run past the result.
			int count = 0;
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i].Length > 0)
				{
					count++;
				}
			}

			double[] result = new double[count];
			int index = 0;

			for (int i = 0; i < items.Length; i++)
			{
				if (items[i].Length != 0)
				{
					try
					{
						// Parsing uses the invariant culture, so '.' is the decimal separator
						// whatever the user's locale is.
						result[index] = double.Parse(items[i], CultureInfo.InvariantCulture);
					}
					catch (FormatException)
					{
						// An unparseable token becomes 0 instead of being dropped, so each
						// position still matches its token.
						result[index] = 0;
					}

					index++;
				}
			}

			return result;
		}

		#endregion

		#region VerifyInput

		/// <summary>
		/// {⍎∊} Raw input: read from the user a character array and
		///	verifies that it is of number type.
		/// </summary>
		/// <param name="data">
		///	A character array.
		///	</param>
		/// <returns>
		///	A boolean mask.
		///	</returns>
		public static bool[] VerifyInput(char[] data)
		{
			return VerifyInput(new string(data));
		}

		/// <summary>
		/// {⍎∊} Raw input: read from the user a string and
		///	verifies that it is of number type.
		/// </summary>
		/// <param name="data">
		///	A string.
		///	</param>
		/// <returns>
		///	A boolean mask.
		///	</returns>
		public static bool[] VerifyInput(string data)
		{
			// Only spaces separate tokens here, unlike FixInput, which also splits on commas. For
			// example "1,2" is a single token.
			string[] items = data.Split(
				new char[] { ' '});

			int count = 0;
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i].Length > 0)
				{
					count++;
				}
			}

			// Sized by the same non-empty test that the fill loop uses.
			bool[] result = new bool[count];
			int index = 0;

			for (int i = 0; i < items.Length; i++)
			{
				if (items[i].Length != 0)
				{
					try
					{
						// Only a FormatException marks a token as false. The parsed value is
						// discarded.
						double.Parse(items[i], CultureInfo.InvariantCulture);
						result[index] = true;
					}
					catch (FormatException)
					{
						result[index] = false;
					}

					index++;
				}
			}

			return result;
		}

		#endregion

		#region PartitionedEnclose

		/// <summary>
		/// {⊆} Partitions a string into a vector of strings based
		/// on a partition mask.
		/// </summary>
		/// <param name="mask">
		/// Boolean mask.
		/// If a value is true, it starts a new partition.
		/// </param>
		/// <param name="data">
		/// Data to be partitioned.
		/// </param>
		/// <returns>
		/// A vector of strings.
		/// </returns>
		public static string[] PartitionedEnclose(bool[] mask, string data)
		{
			if (mask.Length != data.Length)
			{
				throw new Exception("mask.Length != data.Length");
			}

			// The number of partitions equals the number of trues, which sizes the result exactly.
			int partitions = 0;

			for (int i = 0; i < mask.Length; i++)
			{
				if (mask[i])
				{
					partitions++;
				}
			}

			string[] result = new string[partitions];

			int resultIndex = 0;

			// Each true in mask starts a partition, and the marker character itself is left out of
			// it. Characters before the first true belong to no partition. Example: mask 1 0 0 1 0
			// over ",ab,c" gives "ab" and "c".
			for (int i = 0; i < data.Length; i++)
			{
				if (mask[i])
				{
					int j = i + 1;

					while (j < data.Length && !mask[j])
					{
						j++;
					}

					// j is the next marker or the end of data. Setting i to j - 1 lets the loop's
					// i++ land exactly on that next marker.
					result[resultIndex] = data.Substring(i + 1, j - i - 1);
					resultIndex++;
					i = j - 1;
				}
			}

			return result;
		}

		/// <summary>
		/// {⊆} Partitions a string into a vector of strings based
		/// on a partition mask.
		/// </summary>
		/// <param name="mask">
		/// Boolean mask.
		/// If a value is true, it starts a new partition.
		/// </param>
		/// <param name="data">
		/// Data to be partitioned.
		/// </param>
		/// <returns>
		/// A vector of strings.
		/// </returns>
		public static string[] PartitionedEnclose(bool[] mask, char[] data)
		{
			return PartitionedEnclose(mask, new string(data));
		}

		#endregion

		#region Index

		#region IndexedString

		/// <summary>
		/// Returns the char at the index position.
		/// </summary>
		/// <param name="data">A string.</param>
		/// <param name="position">The index position.</param>
		/// <returns>Returns the char at the index position.</returns>
		public static char Index(string data, int position)
		{
			// position is 1-based.
			return data[position - IO];
		}

		/// <summary>
		/// Generalized version of the index operator. It returns a string.
		/// </summary>
		/// <param name="data">The operand data.</param>
		/// <param name="position">A position or a vector of positions.</param>
		/// <returns>The return value.</returns>
		public static string Index(string data, int[] position)
		{
			// A null position selects every character in order, which returns a copy of data.
			if (position == null)
			{
				position = Garvirel.SharpArrays.Range(data.Length);
			}

			char[] result = new char[position.Length];
			for (int i = 0; i < position.Length; i++)
			{
				// Each position is shifted by IO to a zero-based index. Repeats and any order are
				// allowed.
				result[i] = data[position[i] - IO];
			}

			return new string(result);
		}

		#endregion

		#endregion

		#region Rotate

		/// <summary>
		/// {⌽} Rotates/shifts elements of an array along the last axis.
		/// If the right operand is a scalar or single-element vector, 
		/// then the whole array is rotated along the last axis. If it 
		/// is a vector of equal length to the last axis of the array, 
		/// the elements of the second argument are itemwise offset as 
		/// the rotation progresses along the last axis. The rotation 
		/// arg is transfixed operator, since with multiple axes the 
		/// rotation arg describes a n-1 hypercylinder that is to be 
		/// rotated along the last axis.
		/// </summary>
		/// <param name="count">
		/// Specifies the number of steps to shift.
		/// Positive values shift to the left while 
		/// negative values shift to the right. Any 
		/// real number value is accepted in the right 
		/// argument, and is truncated towards - infinity 
		/// to an integer.
		/// </param>
		/// <param name="data">The rotated array.</param>
		/// <returns>The rotated array.</returns>
		public static Array Rotate(int count, Array data)
		{
			if (data.Rank != 1)
			{
				throw new Exception("data.Rank != 1");
			}

			int dataLength = data.Length;
			Array result = Array.CreateInstance(data.GetType().GetElementType(), dataLength);

			int index = (data.Length > 0) ? Remainder(data.Length, count) : 0;
			for (int i = 0; i < result.Length; i++)
			{
				if (index >= dataLength)
				{
					index -= dataLength;
				}
				else if (index < 0)
				{
					index += dataLength;
				}

				result.SetValue(data.GetValue(index), i);
				index++;
			}

			return result;
		}

		#endregion

		#region Reverse

		/// <summary>
		/// {⌽} Reverses the order in which elements appear along 
		/// the last dimension (the “last axis”) of array.
		/// </summary>
		/// <param name="data">The array to be reversed in order.</param>
		/// <returns>The reversed array.</returns>
		public static Array Reverse(Array data)
		{
			if (data.Rank != 1)
			{
				throw new Exception("data.Rank != 1");
			}

			int dataLength = data.Length;
			Array result = Array.CreateInstance(data.GetType().GetElementType(), dataLength);

			// Element i of the result takes element length - 1 - i of data.
			for (int i = 0; i < result.Length; i++)
			{
				result.SetValue(data.GetValue(dataLength - 1 - i), i);
			}

			return result;
		}

		#endregion

		#region Pick

		/// <summary>
		/// Selection of an item from an array. S[I].
		/// </summary>
		/// <param name="index">Which element to pick.</param>
		/// <param name="data">The operand data.</param>
		/// <returns>The selected item.</returns>
		public static object Pick(int index, Array data)
		{
			if (data.Rank != 1)
			{
				throw new Exception("data.Rank != 1");
			}

			// index is 1-based and must lie between IO and the length; otherwise
			// IndexOutOfRangeException is thrown.
			if (index < IO || index - IO >= data.Length)
			{
				throw new IndexOutOfRangeException();
			}

			return data.GetValue(index - IO);
		}
		#endregion

		#region Shape

		/// <summary>
		/// Shape of a vector.
		/// </summary>
		/// <param name="data">A array from which the shape is determined.</param>
		/// <returns>The shape of the array.</returns>
		public static int Shape(Array data)
		{
			if (data.Rank != 1)
			{
				throw new Exception("data.Rank != 1");
			}

			return data.Length;
		}
		#endregion

		#region Reshape

		#region Vector Conformity

		#region General

		/// <summary>
		/// Reshapes an array according to a new shape or length.
		/// </summary>
		/// <param name="length">The new length of data.</param>
		/// <param name="data">The operand data to be reshaped.</param>
		/// <returns>The reshaped data.</returns>
		public static Array Reshape(int length, object data)
		{
			// The scalar data is copied into every slot. The element type is the runtime type of
			// data.
			Array result = Array.CreateInstance(
				data.GetType(), length);

			for (int i = 0; i < result.Length; i++)
			{
				result.SetValue(data, i);
			}

			return result;
		}

		/// <summary>
		/// Reshapes an array according to a new shape or length.
		/// </summary>
		/// <param name="length">The new length of data.</param>
		/// <param name="data">The operand data to be reshaped.</param>
		/// <returns>The reshaped data.</returns>
		public static Array Reshape(int[] length, object data)
		{
			if (length.Length != 2)
			{
				throw new Exception("length.Length != 2");
			}

			int rows = length[0];
			int cols = length[1];

			// Requires a two-element length of rows and columns. The scalar fills every cell.
			Array result = Array.CreateInstance(
				data.GetType(), rows, cols);

			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result.SetValue(data, i, j);
				}
			}

			return result;
		}

		#endregion

		#region Replication

		/// <summary>
		/// Reshapes an array according to a new shape or length.
		/// </summary>
		/// <param name="length">The new length of data.</param>
		/// <param name="data">The operand data to be reshaped.</param>
		/// <returns>The reshaped data.</returns>
		public static Array Reshape(int length, Array data)
		{
			// Fills length slots by cycling through data. Example: length 5 with {1, 2} gives {1,
			// 2, 1, 2, 1}. An empty data has nothing to cycle, so it is rejected.
			if (data.Rank != 1)
			{
				throw new Exception("data.Rank != 1");
			}

			int dataLength = data.Length;

			if (dataLength == 0)
			{
				throw new Exception("data.Length == 0");
			}

			int dataIndex = 0;

			Array result = Array.CreateInstance(
				data.GetType().GetElementType(), length);

			for (int i = 0; i < result.Length; i++)
			{
				result.SetValue(data.GetValue(dataIndex), i);
				dataIndex++;

				if (dataIndex == dataLength)
				{
					// replicate the data to form the rest of the
					//	return value
					dataIndex = 0;
				}
			}

			return result;
		}

		/// <summary>
		/// Reshapes an array according to a new shape or length.
		/// </summary>
		/// <param name="length">The new length of data.</param>
		/// <param name="data">The operand data to be reshaped.</param>
		/// <returns>The reshaped data.</returns>
		public static Array Reshape(int[] length, Array data)
		{
			if (length.Length != 2)
			{
				throw new Exception("length.Length != 2");
			}

			if (data.Rank != 1)
			{
				throw new Exception("data.Rank != 1");
			}

			int rows = length[0];
			int cols = length[1];

			// The matrix is filled row by row from the cycled data. Example: {2, 3} with {1, 2}
			// gives rows 1 2 1 and 2 1 2.
			int dataLength = data.Length;

			if (dataLength == 0)
			{
				throw new Exception("data.Length == 0");
			}

			int dataIndex = 0;

			Array result = Array.CreateInstance(
				data.GetType().GetElementType(), rows, cols);

			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result.SetValue(data.GetValue(dataIndex), i, j);
					dataIndex++;

					if (dataIndex == dataLength)
					{
						// replicate the data to form the rest of the
						//	return value
						dataIndex = 0;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Reshapes an array according to a new shape or length.
		/// </summary>
		/// <param name="length">The new length of data.</param>
		/// <param name="data">The operand data to be reshaped.</param>
		/// <returns>The reshaped data.</returns>
		public static string Reshape(int length, string data)
		{
			// Goes through the character-array overload, so the characters cycle as in the vector
			// case.
			return new string(
				Reshape(length, data.ToCharArray()));
		}


		#endregion

		#endregion

		#endregion

		#region Join

		#region General Vectors Conformity



		#region Joining two vectors

		/// <summary>
		/// Catenates two vectors.
		/// </summary>
		/// <param name="a">A vector.</param>
		/// <param name="b">A vector.</param>
		/// <returns>The result of catenation.</returns>
		public static Array Join(Array a, Array b)
		{
			if (a.Rank != 1)
			{
				throw new Exception("a is not a vector.");
			}

			if (b.Rank != 1)
			{
				throw new Exception("b is not a vector");
			}

			// The element types must match exactly; for example an int[] cannot be joined to a
			// double[].
			if (a.GetType().GetElementType() !=
				b.GetType().GetElementType())
			{
				throw new Exception("a and b are of different types.");
			}

			Array result = Array.CreateInstance(
				a.GetType().GetElementType(), a.Length + b.Length);

			// a's elements come first, followed by b's.
			Array.Copy(a, 0, result, 0, a.Length);
			Array.Copy(b, 0, result, a.Length, b.Length);

			return result;
		}

		#endregion

		#region Joining with an array on the left

		/// <summary>
		/// Concatenates two arrays.
		/// </summary>
		/// <param name="a">An array.</param>
		/// <param name="b">The element to join.</param>
		/// <returns>The result of the concatenation.</returns>
		public static Array Join(Array a, object b)
		{
			// The item's runtime type must equal a's element type exactly. For a vector the item
			// is appended, and for a matrix it becomes a new last column.
			if (a.GetType().GetElementType() != b.GetType())
			{
				throw new Exception("a and b are different types.");
			}

			switch (a.Rank)
			{
				case 1:
					return JoinArray(a, b);
				case 2:
					return JoinMat(a, b);
				default:
					throw new ArgumentException("a.Rank should be 1 or 2");
			}
		}

		/// <summary>
		/// Joins with a first axis.
		/// </summary>
		/// <param name="a">A array.</param>
		/// <param name="b">An item.</param>
		/// <returns>The result is this catenation.</returns>
		/// <remarks>
		/// http://en.wikipedia.org/wiki/Catenation
		/// </remarks>
		public static Array JoinFirst(Array a, object b)
		{
			// Along the first axis, the item is appended to a vector or added as a new bottom row
			// of a matrix.
			if (a.GetType().GetElementType() != b.GetType())
			{
				throw new Exception("a and b are different types.");
			}

			switch (a.Rank)
			{
				case 1:
					return JoinArray(a, b);
				case 2:
					return JoinMatFirst(a, b);
				default:
					throw new ArgumentException("a.Rank should be 1 or 2");
			}
		}

		/// <summary>
		/// Joins an item and an array.
		/// </summary>
		/// <param name="a">The item.</param>
		/// <param name="b">The array.</param>
		/// <returns>The result of the joining.</returns>
		private static Array JoinArray(Array a, object b)
		{
			Array result = Array.CreateInstance(
				a.GetType().GetElementType(),
				a.Length + 1);

			Array.Copy(a, 0, result, 0, a.Length);

			// The appended item goes in the last slot.
			result.SetValue(b, result.Length - 1);

			return result;
		}

		/// <summary>
		/// Catenates two matrices.
		/// </summary>
		/// <param name="a">A matrix.</param>
		/// <param name="b">One element.</param>
		/// <returns>The result of the joining.</returns>
		private static Array JoinMat(Array a, object b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);

			Array result = Array.CreateInstance(a.GetType().GetElementType(),
				rows, cols + 1);

			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					result.SetValue(a.GetValue(i, j), i, j);
				}
				// The same item fills the new last column of every row.
				result.SetValue(b, i, cols);
			}

			return result;
		}

		/// <summary>
		/// Catenates two matrices.
		/// </summary>
		/// <param name="a">A matrix.</param>
		/// <param name="b">One element.</param>
		/// <returns>The result of the joining.</returns>
		private static Array JoinMatFirst(Array a, object b)
		{
			int rows, cols;
			GetMatBounds(a, out rows, out cols);

			Array result = Array.CreateInstance(a.GetType().GetElementType(),
				rows + 1, cols);

			for (int i = 0; i < cols; i++)
			{
				for (int j = 0; j < rows; j++)
				{
					result.SetValue(a.GetValue(j, i), j, i);
				}
				// The same item fills every cell of the new bottom row.
				result.SetValue(b, rows, i);
			}

			return result;
		}

		#endregion

		#region Joining with an item on the left

		/// <summary>
		/// Concatenates two arrays.
		/// </summary>
		/// <param name="a">An item.</param>
		/// <param name="b">An array.</param>
		/// <returns>The result of the concatenation.</returns>
		public static Array Join(object a, Array b)
		{
			// The item is prepended: it goes before a vector, or becomes a new first column of a
			// matrix.
			if (a.GetType() != b.GetType().GetElementType())
			{
				throw new Exception("a and b are different types.");
			}

			switch (b.Rank)
			{
				case 1:
					return JoinArray(a, b);
				case 2:
					return JoinMat(a, b);
				default:
					throw new ArgumentException("b.Rank should be 1 or 2");
			}
		}

		/// <summary>
		/// Joins with a first axis.
		/// </summary>
		/// <param name="a">An item.</param>
		/// <param name="b">A array.</param>
		/// <returns>The result is this catenation.</returns>
		/// <remarks>
		/// http://en.wikipedia.org/wiki/Catenation
		/// </remarks>
		public static Array JoinFirst(object a, Array b)
		{
			if (a.GetType() != b.GetType().GetElementType())
			{
				throw new Exception("a and b are different types.");
			}

			switch (b.Rank)
			{
				case 1:
					return JoinArray(a, b);
				case 2:
					return JoinMatFirst(a, b);
				default:
					throw new ArgumentException("b.Rank should be 1 or 2");
			}
		}

		/// <summary>
		/// Joins an item and an array.
		/// </summary>
		/// <param name="a">The item.</param>
		/// <param name="b">The array.</param>
		/// <returns>The result of the joining.</returns>
		private static Array JoinArray(object a, Array b)
		{
			Array result = Array.CreateInstance(
				a.GetType(),
				b.Length + 1);

			// The item goes in slot 0 and b is shifted one place right.
			result.SetValue(a, 0);

			Array.Copy(b, 0, result, 1, b.Length);

			return result;
		}

		/// <summary>
		/// Catenates two matrices.
		/// </summary>
		/// <param name="a">One element.</param>
		/// <param name="b">A matrix.</param>
		/// <returns>The result of the joining.</returns>
		private static Array JoinMat(object a, Array b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);

			Array result = Array.CreateInstance(b.GetType().GetElementType(),
				rows, cols + 1);

			for (int i = 0; i < rows; i++)
			{
				// Column 0 holds the item, and b's columns move one place right.
				result.SetValue(a, i, 0);
				for (int j = 1; j <= cols; j++)
				{
					result.SetValue(b.GetValue(i, j - 1), i, j);
				}
			}

			return result;
		}

		/// <summary>
		/// Catenates two matrices.
		/// </summary>
		/// <param name="a">One element.</param>
		/// <param name="b">A matrix.</param>
		/// <returns>The result of the joining.</returns>
		private static Array JoinMatFirst(object a, Array b)
		{
			int rows, cols;
			GetMatBounds(b, out rows, out cols);

			Array result = Array.CreateInstance(b.GetType().GetElementType(),
				rows + 1, cols);

			for (int i = 0; i < cols; i++)
			{
				// Row 0 holds the item, and b's rows move down one place.
				result.SetValue(a, 0, i);
				for (int j = 0; j < rows; j++)
				{
					result.SetValue(b.GetValue(j, i), j + 1, i);
				}
			}

			return result;
		}

		#endregion

		#endregion

		#endregion

		#region Accumulation without a seed

		#region +\

		#region scalars

		/// <summary>
		/// Sum accumulation.
		/// </summary>
		/// <param name="data">A scalar boolean value.</param>
		/// <returns>The result of the sum accumulations.</returns>
		public static int SumScan(bool data)
		{
			// The boolean is converted to IO or 0 before the scan.
			return SumScan(ToAplBool(data));
		}

		#endregion

		#region vectors

		/// <summary>
		/// Sum accumulation.
		/// </summary>
		/// <param name="data">An one dimensional boolean array.</param>
		/// <returns>The result of the sum accumulations.</returns>
		public static int[] SumScan(bool[] data)
		{
			return SumScan(ToAplBool(data));
		}

		#endregion

		#endregion

		#endregion

		#region StringVectors

		#region Reverse

		/// <summary>
		/// {⌽} Reverses the order of the array, in this instance, 
		///	an array of strings.
		/// </summary>
		/// <param name="data">The array to be reversed.</param>
		/// <returns>The result of the reverse operation.</returns>
		public static string[][] Reverse(string[][] data)
		{
			string[][] result = new string[data.Length][];

			for (int i = 0; i < data.Length; i++)
			{
				// Only the outer order is reversed; the inner arrays are shared, not copied.
				result[result.Length - i - 1] = data[i];
			}

			return result;
		}

		#endregion

		#endregion

		#region Empty Functions

		/// <summary>
		/// {≡} Depth.
		/// </summary>
		/// <param name="data">The object to see if it is an empty array.</param>
		/// <returns>True or false.</returns>
		public static bool IsEmpty(Array data)
		{
			return data.Length == 0;
		}

		/// <summary>
		/// {≡} Depth.
		/// </summary>
		/// <param name="data">The object to see if it is an empty array.</param>
		/// <returns>True or false.</returns>
		public static bool IsEmpty(string data)
		{
			return data.Length == 0;
		}

		#endregion

		#region MemberOf

		/// <summary>
		/// {∊}
		/// Elements of one
		/// Returns true for each non-nested array on the right that 
		/// appears inside some subarray of the array on the left, 
		/// and returns false for each non-nested array on the right 
		/// that does not appear inside any subarray of the left argument.
		/// </summary>
		/// <param name="a">An array.</param>
		/// <param name="b">An tolerance array.</param>
		/// <returns>
		/// For each element of a returns a truth value based on 
		/// whether or not it appears in b. 
		/// </returns>
		/// <remarks>
		/// http://aplwiki.com/MemberOf
		/// </remarks>
		public static bool[] MemberOf(string a, char[] b)
		{
			bool[] result = new bool[a.Length];

			for (int i = 0; i < result.Length; i++)
			{
				// Each character of a is tested against the set b.
				result[i] = MemberOf(a[i], b);
			}

			return result;
		}

		/// <summary>
		/// {∊}
		/// Returns true for each non-nested array on the right that 
		/// appears inside some subarray of the array on the left, 
		/// and returns false for each non-nested array on the right 
		/// that does not appear inside any subarray of the left argument.
		/// </summary>
		/// <param name="a">An array.</param>
		/// <param name="b">An tolerance array.</param>
		/// <returns>
		/// For each element of a returns a truth value based on 
		/// whether or not it appears in b. 
		/// </returns>
		/// <remarks>
		/// http://aplwiki.com/MemberOf
		/// </remarks>
		public static bool[] MemberOf(string a, char b)
		{
			bool[] result = new bool[a.Length];

			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (a[i] == b);
			}

			return result;
		}

		/// <summary>
		/// {∊}
		/// Returns true for each non-nested array on the right that 
		/// appears inside some subarray of the array on the left, 
		/// and returns false for each non-nested array on the right 
		/// that does not appear inside any subarray of the left argument.
		/// </summary>
		/// <param name="a">An array.</param>
		/// <param name="b">An tolerance array.</param>
		/// <returns>
		/// For each element of a returns a truth value based on 
		/// whether or not it appears in b. 
		/// </returns>
		/// <remarks>
		/// http://aplwiki.com/MemberOf
		/// </remarks>
		public static bool MemberOf(char a, string b)
		{
			// A linear scan that stops at the first match. An empty b gives false.
			foreach (char c in b)
			{
				if (c == a)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// {∊}
		/// Returns true for each non-nested array on the right that 
		/// appears inside some subarray of the array on the left, 
		/// and returns false for each non-nested array on the right 
		/// that does not appear inside any subarray of the left argument.
		/// </summary>
		/// <param name="a">An array.</param>
		/// <param name="b">An tolerance array.</param>
		/// <returns>
		/// For each element of a returns a truth value based on 
		/// whether or not it appears in b. 
		/// </returns>
		/// <remarks>
		/// http://aplwiki.com/MemberOf
		/// </remarks>
		public static bool[] MemberOf(string a, string b)
		{
			return MemberOf(a.ToCharArray(), b.ToCharArray());
		}

		#endregion

		#region First

		/// <summary>
		/// {↑} Picks the first element in each subarray.
		/// </summary>
		/// <param name="data">The operand data.</param>
		/// <returns>The return value.</returns>
		public static object First(object data)
		{
			return data;
		}

		/// <summary>
		/// {↑} Picks the first element in each subarray.
		/// </summary>
		/// <param name="data">The operand data.</param>
		/// <returns>The return value.</returns>
		public static object First(Array data)
		{
			if (data.Rank > 2)
			{
				throw new ArgumentException("First does not support arrays of rank > 2");
			}

			if (data.Rank == 2)
			{
				return FirstMat(data);
			}

			// An empty vector gives null rather than throwing.
			if (data.Length == 0)
			{
				return null;
			}

			return data.GetValue(0);
		}

		/// <summary>
		/// {↑} Picks the first element in each subarray.
		/// </summary>
		/// <param name="data">The operand data.</param>
		/// <returns>The return value.</returns>
		private static object FirstMat(Array data)
		{
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			// A matrix with no rows or no columns gives null.
			if (rows == 0 || cols == 0)
			{
				return null;
			}

			return data.GetValue(0, 0);
		}
		#endregion

		#region Take

		/// <summary>
		/// {↑} Picks the first element in each subarray.
		/// </summary>
		/// <param name="count">
		/// The number of elements to pick. Negative values 
		/// pick from the right to the left.
		/// </param>
		/// <param name="data">The operand data.</param>
		/// <returns>The return value.</returns>
		public static Array Take(int count, object data)
		{
			// The result always has |count| slots, and data fills only the first slot or the last
			// slot. The other slots stay at their default value.
			Array result = Array.CreateInstance(data.GetType(), Math.Abs(count));

			if (count == 0)
			{
				return result;
			}

			if (count > 0)
			{
				// the first index
				result.SetValue(data, 0);
			}
			else
			{
				// the last index
				result.SetValue(data, result.Length - 1);
			}

			return result;
		}

		/// <summary>
		/// {↑} Picks the first element in each subarray.
		/// </summary>
		/// <param name="count">
		/// The number of elements to pick. Negative values 
		/// pick from the right to the left.
		/// </param>
		/// <param name="data">The operand data.</param>
		/// <returns>The return value.</returns>
		public static Array Take(int count, Array data)
		{
			// Takes count elements from the front, or for a negative count from the back. Slots
			// beyond data's length keep their default value. Example: Take(5, {1, 2, 3}) gives {1,
			// 2, 3, 0, 0} and Take(-5, {1, 2, 3}) gives {0, 0, 1, 2, 3}.
			int dataLength = data.Length;
			Array result;

			if (count >= 0)
			{
				// take from the left

				result = Array.CreateInstance(
					data.GetType().GetElementType(), count);

				for (int i = 0; i < count; i++)
				{
					if (i >= dataLength)
					{
						break;
					}

					result.SetValue(data.GetValue(i), i);
				}
			}
			else
			{
				count *= -1;

				result = Array.CreateInstance(
					data.GetType().GetElementType(), count);

				int resultLength = result.Length;
				for (int i = 0; i < count; i++)
				{
					// j walks data from its end while the result is filled from its own end. The
					// loop stops when data runs out, which leaves the leading slots at their
					// default.
					int j = dataLength - i - 1;

					if (j < 0)
					{
						break;
					}

					result.SetValue(data.GetValue(j),
						resultLength - i - 1);
				}
			}

			return result;
		}

		/// <summary>
		/// {↑} Picks the first element in each subarray.
		/// </summary>
		/// <param name="count">
		/// The number of elements to pick. Negative values 
		/// pick from the right to the left.
		/// </param>
		/// <param name="data">The operand data.</param>
		/// <param name="axis">The axis to take.</param>
		/// <returns>The return value.</returns>
		public static Array Take(int count, Array data, int axis)
		{
			// Axis IO selects rows and IO + 1 selects columns. TakeCols is called for the column
			// case.
			if (data.Rank != 2)
			{
				throw new ArgumentException("data must be a matrix.");
			}

			switch (axis)
			{
				case IO:
					return TakeRows(count, data);
				case IO + 1:
					return TakeCols(count, data);
				default:
					throw new Exception("Axis must be " + IO.ToString(CultureInfo.CurrentCulture) + " or " + (IO + 1).ToString(CultureInfo.CurrentCulture) + ".");
			}
		}

		/// <summary>
		/// Selects one or more rows from the matrix.
		/// </summary>
		/// <param name="count">The index.</param>
		/// <param name="data">The matrix.</param>
		/// <returns>The resulting matrix.</returns>
		private static Array TakeRows(int count, Array data)
		{
			int rows, cols;
			GetMatBounds(data, out rows, out cols);

			Array result;
			if (count >= 0)
			{
				// take from the left

				result = Array.CreateInstance(data.GetType().GetElementType(),
					count, cols);

				// Rows beyond the matrix's height stay at their default value.
				int Rmax = Math.Min(count, rows);
				for (int i = 0; i < Rmax; i++)
				{
					for (int j = 0; j < cols; j++)
					{
						result.SetValue(data.GetValue(i, j), i, j);
					}
				}
			}
			else
			{
				count *= -1;

				result = Array.CreateInstance(data.GetType().GetElementType(),
					count, cols);

				// Rows are copied bottom-up so the last rows of data end at the bottom of the
				// result. Any rows above them stay at their default.
				int datai = rows - 1;
				for (int i = count - 1; i >= 0; i--)
				{
					for (int j = 0; j < cols; j++)
					{
						result.SetValue(data.GetValue(datai, j), i, j);
					}

					datai--;
					if (datai < 0)
					{
						break;
					}
				}
			}

			return result;
		}

		#endregion
	}
}
