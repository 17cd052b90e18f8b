namespace Garvirel
{
	//--------------------------------------------------------------------------------
	// SharpArrays: A library of array handling functions
	//--------------------------------------------------------------------------------
	internal sealed partial class SharpArrays
	{
		// Vec to ColMat of doubles
		public static double[,] VecVecToColMat(double[] data, double padding)
		{
			double[,] outMat = new double[data.Length, 1];
			for (int loop = 0; loop < data.Length; loop++)
			{
				outMat[loop, 0] = data[loop];
			}
			//
			return outMat;
		}

		// Vec to Matrix of doubles
		public static double[,] VecVecToColMat(double[][] data, double padding)
		{
			// Size the output to the longest vector
			int rows = data.Length;
			int cols = 0;
			for (int loop = 0; loop < data.Length; loop++)
			{
				cols = System.Math.Max(data[loop].Length, cols);
			}
			//
			double[,] outMat = new double[cols, rows];
			//
			for (int holdloop = 0; holdloop < data.Length; holdloop++)
			{
				double[] holdArr = data[holdloop];
				for (int loop = 0; loop < cols; loop++)
				{
					if (loop < holdArr.Length)
					{
						outMat[loop, holdloop] = holdArr[loop];
					}
					else
					{
						outMat[loop, holdloop] = padding;
					}
				}
			}
			return outMat;
		}

		// Double vector
		public static double[] Enlist(double[] data)
		{
			return (double[])data.Clone();
		}

		// Double rag
		public static double[] Enlist(double[][] data)
		{
			// Count the length
			int size = 0;
			for (int loop = 0; loop < data.Length; loop++)
			{
				size += data[loop].Length;
			}
			// Size a new rag
			double[] outArr = new double[size];
			int startLoop = 0;
			// For each holder
			for (int loop = 0; loop < data.Length; loop++)
			{
				System.Array.Copy(data[loop], 0, outArr, startLoop, data[loop].Length);
				startLoop += data[loop].Length;
			}
			//
			return outArr;
		}

		// Int vector
		public static int[] Enlist(int[] data)
		{
			return (int[])data.Clone();
		}

		// Int rag
		public static int[] Enlist(int[][] data)
		{
			// Count the length
			int size = 0;
			for (int loop = 0; loop < data.Length; loop++)
			{
				size += data[loop].Length;
			}
			// Size a new rag
			int[] outArr = new int[size];
			int startLoop = 0;
			// For each holder
			for (int loop = 0; loop < data.Length; loop++)
			{
				System.Array.Copy(data[loop], 0, outArr, startLoop, data[loop].Length);
				startLoop += data[loop].Length;
			}
			//
			return outArr;
		}

		// Bool vector
		public static bool[] Enlist(bool[] data)
		{
			return (bool[])data.Clone();
		}

		// Bool rag
		public static bool[] Enlist(bool[][] data)
		{
			// Count the length
			int size = 0;
			for (int loop = 0; loop < data.Length; loop++)
			{
				size += data[loop].Length;
			}
			// Size a new rag
			bool[] outArr = new bool[size];
			int startLoop = 0;
			// For each holder
			for (int loop = 0; loop < data.Length; loop++)
			{
				System.Array.Copy(data[loop], 0, outArr, startLoop, data[loop].Length);
				startLoop += data[loop].Length;
			}
			//
			return outArr;
		}

		// Char vector
		public static char[] Enlist(char[] data)
		{
			return (char[])data.Clone();
		}

		// Char rag
		public static char[] Enlist(char[][] data)
		{
			// Count the length
			int size = 0;
			for (int loop = 0; loop < data.Length; loop++)
			{
				size += data[loop].Length;
			}
			// Size a new rag
			char[] outArr = new char[size];
			int startLoop = 0;
			// For each holder
			for (int loop = 0; loop < data.Length; loop++)
			{
				System.Array.Copy(data[loop], 0, outArr, startLoop, data[loop].Length);
				startLoop += data[loop].Length;
			}
			//
			return outArr;
		}


		/// <summary>
		/// <para>Returns the primary diagonal set of squares from a matrix</para>
		/// </summary>
		/// <param name='data'>
		/// <para>	data	(int[,])	The matrix</para>
		/// </param>
		public static int[] MajorDiagonal(int[,] data)
		{
			// Find the bounds
			int rows;
			int cols;
			GetMatBounds(data, out rows, out cols);
			// Set a new holder to the aspect of the diagonal length
			int length = System.Math.Min(rows, cols);
			int[] outArr = new int[length];
			// Pick from the matrix
			for (int loop = 0; loop < outArr.Length; loop++)
			{
				outArr[loop] = data[loop, loop];
			}
			// Output
			return outArr;
		}

		// Double version
		public static double[] MajorDiagonal(double[,] data)
		{
			// Find the bounds
			int rows;
			int cols;
			GetMatBounds(data, out rows, out cols);
			// Set a new holder to the aspect of the diagonal length
			int length = System.Math.Min(rows, cols);
			double[] outArr = new double[length];
			// Pick from the matrix
			for (int loop = 0; loop < outArr.Length; loop++)
			{
				outArr[loop] = data[loop, loop];
			}
			// Output
			return outArr;
		}

		// Bool version
		public static bool[] MajorDiagonal(bool[,] data)
		{
			// Find the bounds
			int rows;
			int cols;
			GetMatBounds(data, out rows, out cols);
			// Set a new holder to the aspect of the diagonal length
			int length = System.Math.Min(rows, cols);
			bool[] outArr = new bool[length];
			// Pick from the matrix
			for (int loop = 0; loop < outArr.Length; loop++)
			{
				outArr[loop] = data[loop, loop];
			}
			// Output
			return outArr;
		}

		/// <summary>
		/// <para>Rectangularizes a ragged array</para>
		/// </summary>
		/// <param name='data'>
		/// <para>	data	(Int32[][])	The ragged array</para>
		/// </param>
		public static int[,] RaggedToMatrix(int[][] data)
		{
			// Determine the width
			int maxDim = 0;
			for (int loop = 0; loop < data.Length; loop++)
			{
				if (maxDim < data[loop].Length)
				{
					maxDim = data[loop].Length;
				}
			}

			// Make a rectangle and fill it
			int[,] outMat = new int[data.Length, maxDim];
			for (int outloop = 0; outloop < data.Length; outloop++)
			{
				for (int inloop = 0; inloop < data[outloop].Length; inloop++)
				{
					outMat[outloop, inloop] = data[outloop][inloop];
				}
				for (int inloop = data[outloop].Length; inloop < maxDim; inloop++)
				{
					outMat[outloop, inloop] = 0;
				}
			}
			return outMat;
		}

		// double version
		public static double[,] RaggedToMatrix(double[][] data)
		{
			// Determine the width
			int maxDim = 0;
			for (int loop = 0; loop < data.Length; loop++)
			{
				if (maxDim < data[loop].Length)
				{
					maxDim = data[loop].Length;
				}
			}

			// Make a rectangle and fill it
			double[,] outMat = new double[data.Length, maxDim];
			for (int outloop = 0; outloop < data.Length; outloop++)
			{
				for (int inloop = 0; inloop < data[outloop].Length; inloop++)
				{
					outMat[outloop, inloop] = data[outloop][inloop];
				}
				for (int inloop = data[outloop].Length; inloop < maxDim; inloop++)
				{
					outMat[outloop, inloop] = 0;
				}
			}
			return outMat;
		}

		// bool version
		public static bool[,] RaggedToMatrix(bool[][] data)
		{
			// Determine the width
			int maxDim = 0;
			for (int loop = 0; loop < data.Length; loop++)
			{
				if (maxDim < data[loop].Length)
				{
					maxDim = data[loop].Length;
				}
			}

			// Make a rectangle and fill it
			bool[,] outMat = new bool[data.Length, maxDim];
			for (int outloop = 0; outloop < data.Length; outloop++)
			{
				for (int inloop = 0; inloop < data[outloop].Length; inloop++)
				{
					outMat[outloop, inloop] = data[outloop][inloop];
				}
				for (int inloop = data[outloop].Length; inloop < maxDim; inloop++)
				{
					outMat[outloop, inloop] = false;
				}
			}
			return outMat;
		}

		// char version
		public static char[,] RaggedToMatrix(char[][] data)
		{
			// Determine the width
			int maxDim = 0;
			for (int loop = 0; loop < data.Length; loop++)
			{
				if (maxDim < data[loop].Length)
				{
					maxDim = data[loop].Length;
				}
			}

			// Make a rectangle and fill it
			char[,] outMat = new char[data.Length, maxDim];
			for (int outloop = 0; outloop < data.Length; outloop++)
			{
				for (int inloop = 0; inloop < data[outloop].Length; inloop++)
				{
					outMat[outloop, inloop] = data[outloop][inloop];
				}
				for (int inloop = data[outloop].Length; inloop < maxDim; inloop++)
				{
					outMat[outloop, inloop] = ' ';
				}
			}
			return outMat;
		}

		// string version
		public static string[,] RaggedToMatrix(string[][] data)
		{
			// Determine the width
			int maxDim = 0;
			for (int loop = 0; loop < data.Length; loop++)
			{
				if (maxDim < data[loop].Length)
				{
					maxDim = data[loop].Length;
				}
			}

			// Make a rectangle and fill it
			string[,] outMat = new string[data.Length, maxDim];
			for (int outloop = 0; outloop < data.Length; outloop++)
			{
				for (int inloop = 0; inloop < data[outloop].Length; inloop++)
				{
					outMat[outloop, inloop] = data[outloop][inloop];
				}
				for (int inloop = data[outloop].Length; inloop < maxDim; inloop++)
				{
					outMat[outloop, inloop] = "";
				}
			}
			return outMat;
		}

		/// <summary>
		/// <para>Changes a matrix into a ragged array</para>
		/// </summary>
		/// <param name='data'>
		/// <para>	data	(Int32[,])	The matrix</para>
		/// </param>
		public static int[][] MatrixToRagged(int[,] data)
		{
			// Read the bounds and hold the information
			int rows;
			int cols;
			GetMatBounds(data, out rows, out cols);
			int[][] outArr = new int[rows][];
			// For each row
			for (int rowloop = 0; rowloop < outArr.Length; rowloop++)
			{
				// Make a new holder the width of the matrix and fill it
				outArr[rowloop] = new int[cols];
				for (int colloop = 0; colloop < outArr[rowloop].Length; colloop++)
				{
					outArr[rowloop][colloop] = data[rowloop, colloop];
				}
			}
			return outArr;
		}

		// Double version
		public static double[][] MatrixToRagged(double[,] data)
		{
			// Read the bounds and hold the information
			int rows;
			int cols;
			GetMatBounds(data, out rows, out cols);
			double[][] outArr = new double[rows][];
			// For each row
			for (int rowloop = 0; rowloop < outArr.Length; rowloop++)
			{
				// Make a new holder the width of the matrix and fill it
				outArr[rowloop] = new double[cols];
				for (int colloop = 0; colloop < outArr[rowloop].Length; colloop++)
				{
					outArr[rowloop][colloop] = data[rowloop, colloop];
				}
			}
			return outArr;
		}

		// Bool version
		public static bool[][] MatrixToRagged(bool[,] data)
		{
			// Read the bounds and hold the information
			int rows;
			int cols;
			GetMatBounds(data, out rows, out cols);
			bool[][] outArr = new bool[rows][];
			// For each row
			for (int rowloop = 0; rowloop < outArr.Length; rowloop++)
			{
				// Make a new holder the width of the matrix and fill it
				outArr[rowloop] = new bool[cols];
				for (int colloop = 0; colloop < outArr[rowloop].Length; colloop++)
				{
					outArr[rowloop][colloop] = data[rowloop, colloop];
				}
			}
			return outArr;
		}

		// Char version
		public static char[][] MatrixToRagged(char[,] data)
		{
			// Read the bounds and hold the information
			int rows;
			int cols;
			GetMatBounds(data, out rows, out cols);
			char[][] outArr = new char[rows][];
			// For each row
			for (int rowloop = 0; rowloop < outArr.Length; rowloop++)
			{
				// Make a new holder the width of the matrix and fill it
				outArr[rowloop] = new char[cols];
				for (int colloop = 0; colloop < outArr[rowloop].Length; colloop++)
				{
					outArr[rowloop][colloop] = data[rowloop, colloop];
				}
			}
			return outArr;
		}

		// String version
		public static string[][] MatrixToRagged(string[,] data)
		{
			// Read the bounds and hold the information
			int rows;
			int cols;
			GetMatBounds(data, out rows, out cols);
			string[][] outArr = new string[rows][];
			// For each row
			for (int rowloop = 0; rowloop < outArr.Length; rowloop++)
			{
				// Make a new holder the width of the matrix and fill it
				outArr[rowloop] = new string[cols];
				for (int colloop = 0; colloop < outArr[rowloop].Length; colloop++)
				{
					outArr[rowloop][colloop] = data[rowloop, colloop];
				}
			}
			return outArr;
		}
	}

}
