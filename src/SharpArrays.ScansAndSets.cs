/*
 * Computes running scans, removes duplicates, forms unions and intersections, and reads or writes
 * elements by 1-based position. It works on vectors, matrices and jagged arrays of int, double,
 * bool, char and string. Each matrix scan reads its extents through GetMatBounds, walks one axis
 * and carries a running value that restarts at the start of each row or column. Nub hands a value
 * copy and a position array to MergeSort and Compress, then reads the original values back through
 * the surviving positions. Union is built from Join and Without, and every Intersection overload
 * is a plain nested comparison loop. The methods share no state, but the IndexAssign overloads
 * write into the caller's array, while the scans, Nub and Intersection only read their input and
 * build new arrays.
 */
using System;
namespace Garvirel {
    /// <summary>
    /// Provides useful methods for arrays and matrices, including some of the array
    /// concepts from APL2 and MATLAB.
    /// </summary>
    /// <remarks>
    /// Since a 1-dimensional C# array uses the same syntax as a single-column or
    /// single-row C# 2-dimensional array, many of the methods in
    /// the class provide the ability to treat 1-dimension arrays as vectors, and in many
    /// cases, 2-dimensional array to allow for concise notation.
    /// </remarks>
    internal sealed partial class SharpArrays {
        
        /// <summary>
        /// Vector operation (*plus-scan on a vector for each column in a matrix
        /// independently).
        /// </summary>
        public static double[,] SumScanFirst(double[,] data)
        {
            // Accumulates down each column, so ret[x, i] is Plus applied cumulatively over data[0,
            // i] through data[x, i]. Nothing is written back to data. For a column {1, 2, 3}, the
            // results are 1, then Plus(1, 2), then Plus(Plus(1, 2), 3).
            int rows;
            int cols;
            // GetMatBounds fills rows and cols from data, and every loop bound below comes from
            // these two values.
            GetMatBounds(data, out rows, out cols);
            // A matrix with either extent zero gets a new array of the same shape, so a 0-by-4
            // input returns a 0-by-4 result instead of reaching data[0, i].
            if (cols == 0 || rows == 0)
            {
                return new double[rows, cols];
            }
            double[,] ret = new double[rows, cols];
            // A single row has nothing to accumulate, so each entry is passed through Plus once
            // with 0 as the left operand. The result still has one row and cols columns.
            if (rows == 1)
            {
                for (int i = 0; i < cols; i++)
                {
                    ret[0, i] = Plus(0, data[0, i]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < cols; i++)
                {
                    // The running value restarts from the top entry of each column, so columns
                    // never affect each other. Row 0 of the result is a copy of row 0 of data.
                    double val = data[0, i];
                    ret[0, i] = val;
                    for (int x = 1; x < rows; x++)
                    {
                        // The previous running value is always the left operand and the new entry
                        // the right, so the order of operands is fixed from top to bottom.
                        val = Plus(val, data[x, i]);
                        ret[x, i] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// Vector operation (Max-scan on a single number, which is simply the number).
        /// </summary>
        public static int MaxScan(int data)
        {
            // A scalar is its own scan, so it comes back unchanged without any call to Max.
            return data;
        }
		
        /// <summary>
        /// Vector operation (Max-scan on a vector).
        /// </summary>
        public static int[] MaxScan(int[] data)
        {
			// Branches on length: empty input gives a new empty array, one element is combined
			// once with a fixed left operand, and longer input runs the cumulative loop.
			switch(data.Length) {
				case 0: {
					return new int[0];
				}
				case 1: {
					int[] ret = new int[1];
					// The single element is paired with int.MinValue, the lowest int, as the left
					// operand of Max.
					ret[0] = Max(int.MinValue, data[0]);
					return ret;
				}
				default: {
					int[] ret = new int[data.Length];
					// The first result is data[0] itself, and each later ret[i] is Max of the
					// running value and data[i]. For {3, 1, 4, 2}, the four results are 3, Max(3,
					// 1), Max of that and 4, then Max of that and 2.
					int val = data[0];
					ret[0] = val;
					for (int i = 1; i < data.Length; i++) {
						val = Max(val, data[i]);
						ret[i] = val;
					}
					return ret;
				}
			}
        }
		
        /// <summary>
        /// Max-scan on an entire matrix or Max-scan on each row in a matrix.
        /// </summary>
        /// <remarks>
        /// Matrix operation (Max-scan on each row in a matrix).
        /// </remarks>
        public static int[,] MaxScan(int[,] data)
        {
            // Scans along each row from left to right, independently of the other rows.
            // MaxScanFirst below follows the same steps with the roles of rows and columns
            // swapped.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            // Either extent zero returns a new array with the same rows-by-cols shape, which keeps
            // data[i, 0] from being read on an empty matrix.
            if (cols == 0 || rows == 0)
            {
                return new int[rows, cols];
            }
            int[,] ret = new int[rows, cols];
            // With one column, each row holds a single value, which is paired once with
            // int.MinValue. Rows stay separate.
            if (cols == 1)
            {
                for (int i = 0; i < rows; i++)
                {
                    ret[i, 0] = Max(int.MinValue, data[i, 0]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < rows; i++)
                {
                    // val restarts at the first entry of each row, so row i of the result depends
                    // only on row i of data.
                    int val = data[i, 0];
                    ret[i, 0] = val;
                    for (int x = 1; x < cols; x++)
                    {
                        // Cells are read in column order within the row, so ret[i, x] covers
                        // data[i, 0] through data[i, x]. For the row {5, 2, 8}, the results are 5,
                        // Max(5, 2), then Max of that and 8.
                        val = Max(val, data[i, x]);
                        ret[i, x] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// Matrix operation (Max-scan on each column in a matrix).
        /// </summary>
        public static int[,] MaxScanFirst(int[,] data)
        {
            // Walks down each column from row 0, carrying the running Max. The result has the same
            // shape as data. For a column {2, 5, 1}, the entries are 2, Max(2, 5), then Max of
            // that and 1.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (cols == 0 || rows == 0)
            {
                return new int[rows, cols];
            }
            int[,] ret = new int[rows, cols];
            // A single row means each column holds one value, so each value is paired once with
            // int.MinValue instead of going through the running loop.
            if (rows == 1)
            {
                for (int i = 0; i < cols; i++)
                {
                    ret[0, i] = Max(int.MinValue, data[0, i]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < cols; i++)
                {
                    int val = data[0, i];
                    ret[0, i] = val;
                    for (int x = 1; x < rows; x++)
                    {
                        val = Max(val, data[x, i]);
                        ret[x, i] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// Vector operation (Max-scan on a single number, which is simply the number).
        /// </summary>
        public static double MaxScan(double data)
        {
            // The double scalar overload likewise returns its argument without calling Max.
            return data;
        }
		
        /// <summary>
        /// Vector operation (Max-scan on a vector).
        /// </summary>
        public static double[] MaxScan(double[] data)
        {
			// Has the same three-way split as the int vector version: empty, one element, and the
			// cumulative loop.
			switch(data.Length) {
				case 0: {
					return new double[0];
				}
				case 1: {
					double[] ret = new double[1];
					// The one-element case uses double.MinValue, the most negative finite double,
					// as the left operand. The longer path uses no seed and starts from data[0].
					ret[0] = Max(double.MinValue, data[0]);
					return ret;
				}
				default: {
					double[] ret = new double[data.Length];
					// Each ret[i] is Max of the running value and data[i]. Whatever Max returns
					// for a NaN is carried forward into every later entry of the result.
					double val = data[0];
					ret[0] = val;
					for (int i = 1; i < data.Length; i++) {
						val = Max(val, data[i]);
						ret[i] = val;
					}
					return ret;
				}
			}
        }
		
        /// <summary>
        /// Max-scan on an entire matrix or Max-scan on each row in a matrix.
        /// </summary>
        /// <remarks>
        /// Matrix operation (Max-scan on each row in a matrix).
        /// </remarks>
        public static double[,] MaxScan(double[,] data)
        {
            // Row-wise Max scan for doubles. It matches the int row scan step for step, with
            // double.MinValue in the single-column branch.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (cols == 0 || rows == 0)
            {
                return new double[rows, cols];
            }
            double[,] ret = new double[rows, cols];
            // A single-column matrix pairs each row's one value with double.MinValue.
            if (cols == 1)
            {
                for (int i = 0; i < rows; i++)
                {
                    ret[i, 0] = Max(double.MinValue, data[i, 0]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < rows; i++)
                {
                    // The running value is reseeded from column 0 of each row.
                    double val = data[i, 0];
                    ret[i, 0] = val;
                    for (int x = 1; x < cols; x++)
                    {
                        val = Max(val, data[i, x]);
                        ret[i, x] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// Matrix operation (Max-scan on each column in a matrix).
        /// </summary>
        public static double[,] MaxScanFirst(double[,] data)
        {
            // Column-wise Max scan for doubles. Each column is walked from row 0 downward with its
            // own running value.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (cols == 0 || rows == 0)
            {
                return new double[rows, cols];
            }
            double[,] ret = new double[rows, cols];
            // A single-row matrix pairs each entry with double.MinValue, and columns stay
            // independent.
            if (rows == 1)
            {
                for (int i = 0; i < cols; i++)
                {
                    ret[0, i] = Max(double.MinValue, data[0, i]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < cols; i++)
                {
                    // The top entry of the column is copied as is, and the rows below each take
                    // Max of the running value and their own entry.
                    double val = data[0, i];
                    ret[0, i] = val;
                    for (int x = 1; x < rows; x++)
                    {
                        val = Max(val, data[x, i]);
                        ret[x, i] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// Vector operation (Min-scan on a single number, which is simply the number).
        /// </summary>
        public static int MinScan(int data)
        {
            // A scalar Min scan returns the value untouched.
            return data;
        }
		
        /// <summary>
        /// Vector operation (Min-scan on a vector).
        /// </summary>
        public static int[] MinScan(int[] data)
        {
			// Has the same split as the Max vector scan, with Min as the combining call.
			switch(data.Length) {
				case 0: {
					return new int[0];
				}
				case 1: {
					int[] ret = new int[1];
					// The single element is paired with int.MaxValue, the largest int, as the left
					// operand of Min.
					ret[0] = Min(int.MaxValue, data[0]);
					return ret;
				}
				default: {
					int[] ret = new int[data.Length];
					// The first result is data[0], and each later entry is Min of the running
					// value and data[i]. For {4, 6, 1, 3}, the results are 4, Min(4, 6), Min of
					// that and 1, then Min of that and 3.
					int val = data[0];
					ret[0] = val;
					for (int i = 1; i < data.Length; i++) {
						val = Min(val, data[i]);
						ret[i] = val;
					}
					return ret;
				}
			}
        }
		
        /// <summary>
        /// Min-scan on an entire matrix or Min-scan on each row in a matrix.
        /// </summary>
        /// <remarks>
        /// Matrix operation (Min-scan on each row in a matrix).
        /// </remarks>
        public static int[,] MinScan(int[,] data)
        {
            // Row-wise Min scan. Each row is scanned left to right, and the result keeps the
            // rows-by-cols shape of data.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (cols == 0 || rows == 0)
            {
                return new int[rows, cols];
            }
            int[,] ret = new int[rows, cols];
            // A single column means one value per row, each paired with int.MaxValue.
            if (cols == 1)
            {
                for (int i = 0; i < rows; i++)
                {
                    ret[i, 0] = Min(int.MaxValue, data[i, 0]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < rows; i++)
                {
                    // val restarts from column 0 of each row, so no value crosses between rows.
                    int val = data[i, 0];
                    ret[i, 0] = val;
                    for (int x = 1; x < cols; x++)
                    {
                        val = Min(val, data[i, x]);
                        ret[i, x] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// Matrix operation (Min-scan on each column in a matrix).
        /// </summary>
        public static int[,] MinScanFirst(int[,] data)
        {
            // Column-wise Min scan. Each column runs from row 0 down with its own running value.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (cols == 0 || rows == 0)
            {
                return new int[rows, cols];
            }
            int[,] ret = new int[rows, cols];
            // A single row makes every column one value long, so each value is paired once with
            // int.MaxValue.
            if (rows == 1)
            {
                for (int i = 0; i < cols; i++)
                {
                    ret[0, i] = Min(int.MaxValue, data[0, i]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < cols; i++)
                {
                    // The top entry is copied, and each row below takes Min of the running value
                    // and its own entry in that column.
                    int val = data[0, i];
                    ret[0, i] = val;
                    for (int x = 1; x < rows; x++)
                    {
                        val = Min(val, data[x, i]);
                        ret[x, i] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// Vector operation (Min-scan on a single number, which is simply the number).
        /// </summary>
        public static double MinScan(double data)
        {
            // A double scalar Min scan returns its argument.
            return data;
        }
		
        /// <summary>
        /// Vector operation (Min-scan on a vector).
        /// </summary>
        public static double[] MinScan(double[] data)
        {
			// Has the same three-way split as the other vector scans.
			switch(data.Length) {
				case 0: {
					return new double[0];
				}
				case 1: {
					double[] ret = new double[1];
					// The seed for the one-element case here is double.PositiveInfinity, the left
					// operand of Min.
					ret[0] = Min(double.PositiveInfinity, data[0]);
					return ret;
				}
				default: {
					double[] ret = new double[data.Length];
					// The running value starts at data[0], so the longer path never uses a seed
					// value.
					double val = data[0];
					ret[0] = val;
					for (int i = 1; i < data.Length; i++) {
						val = Min(val, data[i]);
						ret[i] = val;
					}
					return ret;
				}
			}
        }
		
        /// <summary>
        /// Min-scan on an entire matrix or Min-scan on each row in a matrix.
        /// </summary>
        /// <remarks>
        /// Matrix operation (Min-scan on each row in a matrix).
        /// </remarks>
        public static double[,] MinScan(double[,] data)
        {
            // Row-wise Min scan for doubles, with double.PositiveInfinity as the seed in the
            // single-column branch.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (cols == 0 || rows == 0)
            {
                return new double[rows, cols];
            }
            double[,] ret = new double[rows, cols];
            if (cols == 1)
            {
                for (int i = 0; i < rows; i++)
                {
                    // Each row's single value is paired with double.PositiveInfinity.
                    ret[i, 0] = Min(double.PositiveInfinity, data[i, 0]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < rows; i++)
                {
                    // The running value restarts at the first column of every row.
                    double val = data[i, 0];
                    ret[i, 0] = val;
                    for (int x = 1; x < cols; x++)
                    {
                        val = Min(val, data[i, x]);
                        ret[i, x] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// Matrix operation (Min-scan on each column in a matrix).
        /// </summary>
        public static double[,] MinScanFirst(double[,] data)
        {
            // Column-wise Min scan for doubles. Rows are walked downward inside each column.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (cols == 0 || rows == 0)
            {
                return new double[rows, cols];
            }
            double[,] ret = new double[rows, cols];
            if (rows == 1)
            {
                for (int i = 0; i < cols; i++)
                {
                    // A single row pairs each entry once with double.PositiveInfinity.
                    ret[0, i] = Min(double.PositiveInfinity, data[0, i]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < cols; i++)
                {
                    // val takes the top entry of the column and is updated with Min for each row
                    // below.
                    double val = data[0, i];
                    ret[0, i] = val;
                    for (int x = 1; x < rows; x++)
                    {
                        val = Min(val, data[x, i]);
                        ret[x, i] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// Vector operation (AndScan on a single number, which is simply the number).
        /// </summary>
        public static bool AndScan(bool data)
        {
            // A single bool is returned as is, which is what the And scan of one value gives.
            return data;
        }
		
        /// <summary>
        /// And-scan on vector.
        /// </summary>
        public static bool[] AndScan(bool[] data)
        {
			// Same length split as the numeric vector scans, with And as the combining call.
			switch(data.Length) {
				case 0: {
					return new bool[0];
				}
				case 1: {
					bool[] ret = new bool[1];
					// true is the left operand here, so the single result is And(true, data[0]).
					ret[0] = And(true, data[0]);
					return ret;
				}
				default: {
					bool[] ret = new bool[data.Length];
					// Starting from data[0], each later entry is And of the running value and
					// data[i]. For {true, true, false, true}, the trace is true, And(true, true),
					// And of that and false, then And of that and true.
					bool val = data[0];
					ret[0] = val;
					for (int i = 1; i < data.Length; i++) {
						val = And(val, data[i]);
						ret[i] = val;
					}
					return ret;
				}
			}
        }
		
        /// <summary>
        /// And-scan each row in matrix.
        /// </summary>
        public static bool[,] AndScan(bool[,] data)
        {
            // Row-wise And scan. Each row is combined left to right with its own running value,
            // and an empty matrix comes back as a new empty array of the same shape.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (cols == 0 || rows == 0)
            {
                return new bool[rows, cols];
            }
            bool[,] ret = new bool[rows, cols];
            // One column means each row has one value, which is paired with true.
            if (cols == 1)
            {
                for (int i = 0; i < rows; i++)
                {
                    ret[i, 0] = And(true, data[i, 0]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < rows; i++)
                {
                    // Column 0 of each row seeds val, so rows never share a running value.
                    bool val = data[i, 0];
                    ret[i, 0] = val;
                    for (int x = 1; x < cols; x++)
                    {
                        val = And(val, data[i, x]);
                        ret[i, x] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// And-scan each column in matrix.
        /// </summary>
        public static bool[,] AndScanFirst(bool[,] data)
        {
            // Column-wise And scan. Each column is walked from the top row down.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (cols == 0 || rows == 0)
            {
                return new bool[rows, cols];
            }
            bool[,] ret = new bool[rows, cols];
            if (rows == 1)
            {
                for (int i = 0; i < cols; i++)
                {
                    // A single row pairs each entry once with true.
                    ret[0, i] = And(true, data[0, i]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < cols; i++)
                {
                    // The running value is reseeded at the top of every column.
                    bool val = data[0, i];
                    ret[0, i] = val;
                    for (int x = 1; x < rows; x++)
                    {
                        val = And(val, data[x, i]);
                        ret[x, i] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// Vector operation (OrScan on a single number, which is simply the number).
        /// </summary>
        public static bool OrScan(bool data)
        {
            // A single bool is returned unchanged, which is its own Or scan.
            return data;
        }
		
        /// <summary>
        /// Or-scan on vector.
        /// </summary>
        public static bool[] OrScan(bool[] data)
        {
			// Same length split, with Or as the combining call.
			switch(data.Length) {
				case 0: {
					return new bool[0];
				}
				case 1: {
					bool[] ret = new bool[1];
					// false is the left operand in the one-element case, so the result is
					// Or(false, data[0]).
					ret[0] = Or(false, data[0]);
					return ret;
				}
				default: {
					bool[] ret = new bool[data.Length];
					// Starting from data[0], each entry is Or of the running value and data[i].
					// For {false, false, true, false}, the trace is false, Or(false, false), Or of
					// that and true, then Or of that and false.
					bool val = data[0];
					ret[0] = val;
					for (int i = 1; i < data.Length; i++) {
						val = Or(val, data[i]);
						ret[i] = val;
					}
					return ret;
				}
			}
        }
		
        /// <summary>
        /// Or-scan each row in matrix.
        /// </summary>
        public static bool[,] OrScan(bool[,] data)
        {
            // Row-wise Or scan. Each row keeps its own running value, and the shape of data is
            // preserved.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (cols == 0 || rows == 0)
            {
                return new bool[rows, cols];
            }
            bool[,] ret = new bool[rows, cols];
            if (cols == 1)
            {
                for (int i = 0; i < rows; i++)
                {
                    // Each row's single value is paired with false.
                    ret[i, 0] = Or(false, data[i, 0]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < rows; i++)
                {
                    // val restarts from the first column of every row.
                    bool val = data[i, 0];
                    ret[i, 0] = val;
                    for (int x = 1; x < cols; x++)
                    {
                        val = Or(val, data[i, x]);
                        ret[i, x] = val;
                    }
                }
                return ret;
            }
        }
		
        /// <summary>
        /// Or-scan each column in matrix.
        /// </summary>
        public static bool[,] OrScanFirst(bool[,] data)
        {
            // Column-wise Or scan. Rows are visited top to bottom within each column.
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (cols == 0 || rows == 0)
            {
                return new bool[rows, cols];
            }
            bool[,] ret = new bool[rows, cols];
            if (rows == 1)
            {
                for (int i = 0; i < cols; i++)
                {
                    // A single row pairs each entry once with false.
                    ret[0, i] = Or(false, data[0, i]);
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < cols; i++)
                {
                    // The top entry seeds the running value for its column only.
                    bool val = data[0, i];
                    ret[0, i] = val;
                    for (int x = 1; x < rows; x++)
                    {
                        val = Or(val, data[x, i]);
                        ret[x, i] = val;
                    }
                }
                return ret;
            }
        }
		
		#region Nub
        /// <summary>
        /// APL2's Nub operation.  Removes duplicate elements from a vector.
        /// </summary>
        public static int[] Nub(int[] data)
        {
            // Empty input gives a new empty array. Even a single element is copied into a fresh
            // array, so the input array itself is never returned.
            if (data.Length == 0)
            {
                return new int[0];
            }
            if (data.Length == 1)
            {
				int[] ret = new int[1];
				ret[0]=data[0];
                return ret;
            }
            // copy holds the values and index holds each value's original position, 0 through n-1.
            // Both go to MergeSort together, and index is later read as positions into data, so
            // the two arrays must stay aligned entry for entry.
            int[] copy = new int[data.Length];
            int[] index = new int[data.Length];
            for (int x = 0; x < copy.Length; x++)
            {
                copy[x] = data[x];
                index[x] = x;
            }
	
            MergeSort(copy, index);
            // isLess marks the first entry of each run of equal neighbours in copy: entry 0
            // always, then any entry that differs from the one before it. For copy {1, 3, 3, 7},
            // the marks are true, true, false, true. Only adjacent equal values are caught, so the
            // marks depend on how MergeSort leaves copy.
            bool[] isLess = new bool[data.Length];
            isLess[0] = true;
            for (int x = 1; x < copy.Length; x++)
            {
                if (copy[x] != copy[x - 1])
                {
                    isLess[x] = true;
                }
            }
            // Compress takes the marks and index, and its result replaces index. MergeSort then
            // runs on that one array, and each remaining entry is read below as a 0-based position
            // into data.
            index = Compress(isLess, index);
            MergeSort(index);
	
            // The output has one slot per remaining position and takes its values from data, not
            // from copy, so each value is the caller's original element at that position.
            int[] newData = new int[index.Length];
            for (int x=0; x < newData.Length; x++)
            {
                newData[x] = data[index[x]];
            }
            return newData;
        }

        /// <summary>
        /// APL2's Nub (Remove duplicates from vector)
        /// </summary>
        public static double[] Nub(double[] data)
        {
            // The double version repeats the int steps. The empty and single-element cases return
            // new arrays.
            if (data.Length == 0)
            {
                return new double[0];
            }
            if (data.Length == 1)
            {
				double[] ret = new double[1];
				ret[0]=data[0];
                return ret;
            }
            double[] copy = new double[data.Length];
            int[] index = new int[data.Length];
            for (int x = 0; x < copy.Length; x++)
            {
                copy[x] = data[x];
                index[x] = x;
            }
	
            // Values and positions are sorted as a pair, as in the int version, so that index can
            // later pick elements out of data.
            MergeSort(copy, index);
            bool[] isLess = new bool[data.Length];
            isLess[0] = true;
            for (int x = 1; x < copy.Length; x++)
            {
                // NaN is never equal to anything, so != is true for every NaN in copy. Each NaN is
                // marked and none is dropped as a duplicate.
                if (copy[x] != copy[x - 1])
                {
                    isLess[x] = true;
                }
            }
            // The marked positions are compressed and then sorted before data is read through
            // them.
            index = Compress(isLess,index);
            MergeSort(index);
	
            double[] newData = new double[index.Length];
            for (int x=0; x < newData.Length; x++)
            {
                newData[x] = data[index[x]];
            }
            return newData;
        }

        /// <summary>
        /// APL2's Nub (Remove duplicates from vector)
        /// </summary>
        public static char[] Nub(char[] data)
        {
            // The char version follows the same path. Each char is compared by its UTF-16 code
            // unit.
            if (data.Length == 0)
            {
                return new char[0];
            }
            if (data.Length == 1)
            {
				char[] ret = new char[1];
				ret[0]=data[0];
                return ret;
            }
            char[] copy = new char[data.Length];
            int[] index = new int[data.Length];
            for (int x = 0; x < copy.Length; x++)
            {
                copy[x] = data[x];
                index[x] = x;
            }
	
            // copy and index are sorted as a pair.
            MergeSort(copy, index);
            bool[] isLess = new bool[data.Length];
            isLess[0] = true;
            for (int x = 1; x < copy.Length; x++)
            {
                // A mark is set wherever a char differs from its left neighbour in copy.
                if (copy[x] != copy[x - 1])
                {
                    isLess[x] = true;
                }
            }
            index = Compress(isLess,index);
            MergeSort(index);
	
            // Output values are read from data through the surviving positions.
            char[] newData = new char[index.Length];
            for (int x=0; x < newData.Length; x++)
            {
                newData[x] = data[index[x]];
            }
            return newData;
        }

        /// <summary>
        /// APL2's Nub (Remove duplicates from vector)
        /// </summary>
        public static bool[] Nub(bool[] data)
        {
            // The bool version follows the same path as the other Nub overloads.
            if (data.Length == 0)
            {
                return new bool[0];
            }
            if (data.Length == 1)
            {
				bool[] ret = new bool[1];
				ret[0]=data[0];
                return ret;
            }
            bool[] copy = new bool[data.Length];
            int[] index = new int[data.Length];
            for (int x = 0; x < copy.Length; x++)
            {
                copy[x] = data[x];
                index[x] = x;
            }
	
            // copy and index go to MergeSort together.
            MergeSort(copy, index);
            bool[] isLess = new bool[data.Length];
            isLess[0] = true;
            for (int x = 1; x < copy.Length; x++)
            {
                // A mark appears wherever the value flips between neighbours in copy.
                if (copy[x] != copy[x - 1])
                {
                    isLess[x] = true;
                }
            }
            index = Compress(isLess,index);
            MergeSort(index);
	
            // Output values come from data at the kept positions.
            bool[] newData = new bool[index.Length];
            for (int x=0; x < newData.Length; x++)
            {
                newData[x] = data[index[x]];
            }
            return newData;
        }
		#endregion Nub
		#region Union
		/// <summary>
		/// The result is Join of a with Without(b, a), with a passed first and the filtered b
		/// second.
		/// </summary>
		public static int[] Union(int[] a, int[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// A scalar a goes first into Join, with Without(b, a) second.
		/// </summary>
		public static int[] Union(int a, int[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// Without is given the scalar b and the vector a, and its result is joined after a.
		/// </summary>
		public static int[] Union(int[] a, int b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// Two scalars are handled here without Join. Equal values give a one-element array, and
		/// different values give {a, b} in argument order. For 4 and 4 the result is {4}; for 4 and
		/// 9 it is {4, 9}.
		/// </summary>
		public static int[] Union(int a, int b)
		{
			if(a==b){
				int[] ret = new int[1];
				ret[0]=a;
				return ret;
			}
			int[] pair = new int[2];
			pair[0]=a;
			pair[1]=b;
			return pair;
		}
		/// <summary>
		/// Mixed types return double[], with the int values of b combined with a through Without
		/// and Join.
		/// </summary>
		public static double[] Union(double[] a, int[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// A double scalar a and an int vector b give a double[] from Join.
		/// </summary>
		public static double[] Union(double a, int[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// A double vector a and an int scalar b also give a double[].
		/// </summary>
		public static double[] Union(double[] a, int b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// b is converted to double for the == test and when stored, so 2.0 and 2 give the
		/// one-element array {2.0}.
		/// </summary>
		public static double[] Union(double a, int b)
		{
			if(a==b){
				double[] ret = new double[1];
				ret[0]=a;
				return ret;
			}
			double[] pair = new double[2];
			pair[0]=a;
			pair[1]=b;
			return pair;
		}
		/// <summary>
		/// An int vector a with a double vector b yields a double[].
		/// </summary>
		public static double[] Union(int[] a, double[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// An int scalar a with a double vector b goes through Without and Join.
		/// </summary>
		public static double[] Union(int a, double[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// An int vector a with a double scalar b goes through Without and Join.
		/// </summary>
		public static double[] Union(int[] a, double b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// a is converted to double for both the comparison and the stored value. For 3 and 3.5 the
		/// result is {3.0, 3.5}.
		/// </summary>
		public static double[] Union(int a, double b)
		{
			if(a==b){
				double[] ret = new double[1];
				ret[0]=a;
				return ret;
			}
			double[] pair = new double[2];
			pair[0]=a;
			pair[1]=b;
			return pair;
		}
		/// <summary>
		/// Both arguments are double vectors; b is filtered by Without against a and placed after
		/// a.
		/// </summary>
		public static double[] Union(double[] a, double[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// A double scalar a comes first, followed by Without(b, a).
		/// </summary>
		public static double[] Union(double a, double[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// A double vector a comes first, followed by Without of the scalar b against a.
		/// </summary>
		public static double[] Union(double[] a, double b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// NaN never equals itself, so Union(double.NaN, double.NaN) returns two NaN entries, not
		/// one.
		/// </summary>
		public static double[] Union(double a, double b)
		{
			if(a==b){
				double[] ret = new double[1];
				ret[0]=a;
				return ret;
			}
			double[] pair = new double[2];
			pair[0]=a;
			pair[1]=b;
			return pair;
		}
		/// <summary>
		/// The char overloads follow the same Join and Without pattern.
		/// </summary>
		public static char[] Union(char[] a, char[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// A single char a is placed first.
		/// </summary>
		public static char[] Union(char a, char[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// A single char b is filtered against a before joining.
		/// </summary>
		public static char[] Union(char[] a, char b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// Two chars are compared by code unit, giving a one- or two-element array in argument
		/// order.
		/// </summary>
		public static char[] Union(char a, char b)
		{
			if(a==b){
				char[] ret = new char[1];
				ret[0]=a;
				return ret;
			}
			char[] pair = new char[2];
			pair[0]=a;
			pair[1]=b;
			return pair;
		}
		/// <summary>
		/// The string overloads use the same Join and Without pattern.
		/// </summary>
		public static string[] Union(string[] a, string[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// A single string a is placed first, followed by Without(b, a).
		/// </summary>
		public static string[] Union(string a, string[] b)
		{
			return Join(a,Without(b,a));
		}
		/// <summary>
		/// A single string b is filtered against a before joining.
		/// </summary>
		public static string[] Union(string[] a, string b)
		{
			return Join(a,Without(b,a));
		}
        #endregion Union
        #region Intersection
        /// <summary>
        /// APL2's Intersection (Similar values in 2 vectors)
        /// </summary>
        public static int[] Intersection(int[] a, int[] b)
        {
            // isIn flags each element of a that equals at least one element of b. The inner break
            // means count grows once per matched element of a, not once per matching pair. The
            // result keeps a's order and duplicates: a {1, 2, 2, 5} with b {2, 5, 7} gives {2, 2,
            // 5}.
            bool[] isIn = new bool[a.Length];
            int count = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                int test = a[x];
                isIn[x] = false;
                // Each a[x] scans b from the start, so the worst case is a.Length times b.Length
                // comparisons. An empty b leaves every flag false and gives an empty result.
                for (int y = 0; y < b.Length; y++)
                {
                    if (test == b[y])
                    {
                        isIn[x] = true;
                        count++;
                        break;
                    }
                }
            }
            // count equals the number of flagged elements, so the second pass fills newData
            // exactly, with newIndex ending at count.
            int[] newData = new int[count];
            int newIndex = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                if (isIn[x])
                {
                    newData[newIndex] = a[x];
                    newIndex++;
                }
            }
            return newData;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in vector and scalar)
        /// </summary>
        public static int[] Intersection(int[] a, int b)
        {
            // Returns one entry for every element of a that equals b. An empty a returns early,
            // because val is seeded from a[0] on the next line.
            if (a.Length == 0)
            {
                return new int[0];
            }
            // val starts as a[0] only as a seed. When nothing matches, count stays zero, the fill
            // loop never runs and the seed never reaches the output.
            int val = a[0];
            int count = 0;
            for (int x=0; x < a.Length; x++)
            {
                if (a[x]==b)
                {
                    count++;
                    // val ends as the last matching a[x], and every output slot gets that value.
                    // For a {7, 3, 7} and b = 7, the result is {7, 7}.
                    val=a[x];
                }
            }
            int[] ret = new int[count];
            for (int x=0; x < ret.Length; x++)
            {
                ret[x]=val;
            }
            return ret;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in scalar and vector)
        /// </summary>
        public static int[] Intersection(int a, int[] b)
        {
			// Stops at the first match and returns a one-element array holding a, so repeats of a
			// in b do not repeat in the result. No match gives a new empty array, as does an empty
			// b.
			for (int x=0; x < b.Length; x++)
            {
                if (a==b[x])
				{
					int[] ret = new int[1];
					ret[0]=a;
					return ret;
				}
            }
			return new int[0];
        }

        /// <summary>
        /// APL2's Intersection (Similar values in 2 vectors)
        /// </summary>
        public static double[] Intersection(double[] a, int[] b)
        {
            // Each int b[y] is converted to double before it is compared with a[x], so 2.0 in a
            // matches 2 in b, while a NaN in a matches nothing.
            bool[] isIn = new bool[a.Length];
            int count = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                double test = a[x];
                isIn[x] = false;
                for (int y = 0; y < b.Length; y++)
                {
                    if (test == b[y])
                    {
                        isIn[x] = true;
                        count++;
                        break;
                    }
                }
            }
            double[] newData = new double[count];
            int newIndex = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                if (isIn[x])
                {
                    // Kept values are the double elements of a, not the int elements of b they
                    // matched.
                    newData[newIndex] = a[x];
                    newIndex++;
                }
            }
            return newData;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in vector and scalar)
        /// </summary>
        public static double[] Intersection(double[] a, int b)
        {
            if (a.Length == 0)
            {
                return new double[0];
            }
            // The comparison is a[x] == b with b converted to double, and the value stored is the
            // matching a[x].
            double val = a[0];
            int count = 0;
            for (int x=0; x < a.Length; x++)
            {
                if (a[x]==b)
                {
                    count++;
                    val=a[x];
                }
            }
            double[] ret = new double[count];
            for (int x=0; x < ret.Length; x++)
            {
                ret[x]=val;
            }
            return ret;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in scalar and vector)
        /// </summary>
        public static double[] Intersection(double a, int[] b)
        {
			// The double a is compared with each int b[x] after conversion, and a single copy of a
			// is returned on the first match.
			for (int x=0; x < b.Length; x++)
            {
                if (a==b[x])
				{
					double[] ret = new double[1];
					ret[0]=a;
					return ret;
				}
            }
			return new double[0];
        }

        /// <summary>
        /// APL2's Intersection (Similar values in 2 vectors)
        /// </summary>
        public static int[] Intersection(int[] a, double[] b)
        {
            // a[x] is converted to double for the comparison, so an int in a matches only a b
            // entry with no fractional part: 3 matches 3.0 but not 3.5.
            bool[] isIn = new bool[a.Length];
            int count = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                int test = a[x];
                isIn[x] = false;
                for (int y = 0; y < b.Length; y++)
                {
                    if (test == b[y])
                    {
                        isIn[x] = true;
                        count++;
                        break;
                    }
                }
            }
            int[] newData = new int[count];
            int newIndex = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                if (isIn[x])
                {
                    newData[newIndex] = a[x];
                    newIndex++;
                }
            }
            return newData;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in vector and scalar)
        /// </summary>
        public static int[] Intersection(int[] a, double b)
        {
            if (a.Length == 0)
            {
                return new int[0];
            }
            // The seed a[0] is reached only through an empty loop when nothing matches, so it
            // never appears in the output.
            int val = a[0];
            int count = 0;
            for (int x=0; x < a.Length; x++)
            {
                // a[x] is converted to double to compare with b, so a b of 4.2 matches no int and
                // the result is empty.
                if (a[x]==b)
                {
                    count++;
                    val=a[x];
                }
            }
            int[] ret = new int[count];
            for (int x=0; x < ret.Length; x++)
            {
                ret[x]=val;
            }
            return ret;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in scalar and vector)
        /// </summary>
        public static int[] Intersection(int a, double[] b)
        {
			// The int a is converted to double for each comparison with b[x].
			for (int x=0; x < b.Length; x++)
            {
                if (a==b[x])
				{
					int[] ret = new int[1];
					ret[0]=a;
					return ret;
				}
            }
			return new int[0];
        }

        /// <summary>
        /// APL2's Intersection (Similar values in 2 vectors)
        /// </summary>
        public static double[] Intersection(double[] a, double[] b)
        {
            // Exact == on doubles means values that differ only by rounding do not match, and a
            // NaN in a never matches, even a NaN in b.
            bool[] isIn = new bool[a.Length];
            int count = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                double test = a[x];
                isIn[x] = false;
                for (int y = 0; y < b.Length; y++)
                {
                    if (test == b[y])
                    {
                        isIn[x] = true;
                        count++;
                        break;
                    }
                }
            }
            double[] newData = new double[count];
            int newIndex = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                if (isIn[x])
                {
                    newData[newIndex] = a[x];
                    newIndex++;
                }
            }
            return newData;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in vector and scalar)
        /// </summary>
        public static double[] Intersection(double[] a, double b)
        {
            if (a.Length == 0)
            {
                return new double[0];
            }
            // When count is positive, every slot holds the last a[x] that compared equal to b.
            double val = a[0];
            int count = 0;
            for (int x=0; x < a.Length; x++)
            {
                if (a[x]==b)
                {
                    count++;
                    val=a[x];
                }
            }
            double[] ret = new double[count];
            for (int x=0; x < ret.Length; x++)
            {
                ret[x]=val;
            }
            return ret;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in scalar and vector)
        /// </summary>
        public static double[] Intersection(double a, double[] b)
        {
			// Returns {a} on the first exact match. A NaN a never matches, so it gives an empty
			// array.
			for (int x=0; x < b.Length; x++)
            {
                if (a==b[x])
				{
					double[] ret = new double[1];
					ret[0]=a;
					return ret;
				}
            }
			return new double[0];
        }

        /// <summary>
        /// APL2's Intersection (Similar values in 2 vectors)
        /// </summary>
        public static char[] Intersection(char[] a, char[] b)
        {
            // The char vectors are compared by code unit, keeping a's order and repeats.
            bool[] isIn = new bool[a.Length];
            int count = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                char test = a[x];
                isIn[x] = false;
                for (int y = 0; y < b.Length; y++)
                {
                    if (test == b[y])
                    {
                        isIn[x] = true;
                        count++;
                        break;
                    }
                }
            }
            char[] newData = new char[count];
            int newIndex = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                if (isIn[x])
                {
                    newData[newIndex] = a[x];
                    newIndex++;
                }
            }
            return newData;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in vector and scalar)
        /// </summary>
        public static char[] Intersection(char[] a, char b)
        {
            if (a.Length == 0)
            {
                return new char[0];
            }
            // The seed is unused when nothing matches, because the fill loop runs zero times.
            char val = a[0];
            int count = 0;
            for (int x=0; x < a.Length; x++)
            {
                if (a[x]==b)
                {
                    count++;
                    val=a[x];
                }
            }
            char[] ret = new char[count];
            for (int x=0; x < ret.Length; x++)
            {
                ret[x]=val;
            }
            return ret;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in scalar and vector)
        /// </summary>
        public static char[] Intersection(char a, char[] b)
        {
			// A single char a is returned once if it occurs anywhere in b.
			for (int x=0; x < b.Length; x++)
            {
                if (a==b[x])
				{
					char[] ret = new char[1];
					ret[0]=a;
					return ret;
				}
            }
			return new char[0];
        }

        /// <summary>
        /// APL2's Intersection (Similar values in 2 vectors)
        /// </summary>
        public static string[] Intersection(string[] a, string[] b)
        {
            // == on strings compares contents, not references, and two nulls compare equal, so a
            // null in a is kept when b also holds a null.
            bool[] isIn = new bool[a.Length];
            int count = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                string test = a[x];
                isIn[x] = false;
                for (int y = 0; y < b.Length; y++)
                {
                    if (test == b[y])
                    {
                        isIn[x] = true;
                        count++;
                        break;
                    }
                }
            }
            string[] newData = new string[count];
            int newIndex = 0;
            for (int x = 0; x < isIn.Length; x++)
            {
                if (isIn[x])
                {
                    newData[newIndex] = a[x];
                    newIndex++;
                }
            }
            return newData;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in vector and scalar)
        /// </summary>
        public static string[] Intersection(string[] a, string b)
        {
            if (a.Length == 0)
            {
                return new string[0];
            }
            // When any element matches, val ends as a string equal to b, and that same reference
            // fills every slot.
            string val = a[0];
            int count = 0;
            for (int x=0; x < a.Length; x++)
            {
                if (a[x]==b)
                {
                    count++;
                    val=a[x];
                }
            }
            string[] ret = new string[count];
            for (int x=0; x < ret.Length; x++)
            {
                ret[x]=val;
            }
            return ret;
        }

        /// <summary>
        /// APL2's Intersection (Similar values in scalar and vector)
        /// </summary>
        public static string[] Intersection(string a, string[] b)
        {
			// A string a is returned once, as the same reference, if any element of b has equal
			// contents.
			for (int x=0; x < b.Length; x++)
            {
                if (a==b[x])
				{
					string[] ret = new string[1];
					ret[0]=a;
					return ret;
				}
            }
			return new string[0];
        }
        #endregion Intersection

        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static int Pick(int index, int[] data)
        {
            // index is 1-based: 1 reads data[0] and data.Length reads the last element. Zero,
            // negatives and anything past data.Length throw IndexOutOfRangeException before any
            // access. For data of length 3, index 3 returns data[2] and index 4 throws.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static int[] Pick(int index, int[][] data)
        {
            // The returned inner array is the same object held in data, so writes through it also
            // change that element of data.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static int[,] Pick(int index, int[][,] data)
        {
            // The returned matrix is the object stored in data, not a copy.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static double Pick(int index, double[] data)
        {
            // The double overload uses the same 1-based bounds test.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static double[] Pick(int index, double[][] data)
        {
            // Returns the inner array held at the position, shared with data.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static double[,] Pick(int index, double[][,] data)
        {
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static bool Pick(int index, bool[] data)
        {
            // The bool overload is bounds-checked the same way, with 0 and Length + 1 both
            // rejected.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static bool[] Pick(int index, bool[][] data)
        {
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static bool[,] Pick(int index, bool[][,] data)
        {
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static char Pick(int index, char[] data)
        {
            // The char overload reads position index - 1 after the same range test.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static char[] Pick(int index, char[][] data)
        {
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static char[,] Pick(int index, char[][,] data)
        {
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static string Pick(int index, string[] data)
        {
            // The string overload returns the stored reference, which may be null if data holds a
            // null.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static string[] Pick(int index, string[][] data)
        {
            // Returns the inner string array at the 1-based position, shared with data.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }
		
        /// <summary>
        /// Get an element from an array (1-based index).
        /// </summary>
        public static string[,] Pick(int index, string[][,] data)
        {
            // Returns the stored string matrix at the 1-based position, shared with data.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            return data[index - 1];
        }

		#region IndexAssign
        /// <summary>
        /// Index assign (1-based index).
        /// </summary>
        public static int IndexAssign(int[] data, int index, int newData) {
            // Writes newData into the caller's array at the 1-based position, then returns newData
            // rather than the array. The bounds test runs first, so a bad index leaves data
            // untouched.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            data[index - 1] = newData;
			return newData;
        }
		
        /// <summary>
        /// Index assign (1-based index).
        /// </summary>
        public static int[] IndexAssign(int[][] data, int index, int[] newData) {
            // data[index - 1] is set to the newData reference itself, so later changes to newData
            // show up in data.
            if (index < 1 || index - 1 >= data.Length)
            {
                throw new IndexOutOfRangeException();
            }
            data[index - 1] = newData;
			return newData;
        }

        /// <summary>
        /// Index assign (1-based indexes).  Null indexes assigns whole array.
        /// </summary>
        public static int IndexAssign(int[] data, int[] index, int newData)
        {
            // A null index stands for every position. It is replaced by 1 through data.Length, so
            // every element receives newData; for data of length 3, the generated indexes are 1, 2
            // and 3.
            if (index == null)
            {
                index = new int[data.Length];
                for (int i = 0; i < index.Length; i++)
                {
                    index[i] = i + 1;
                }
            }
            // Indexes are checked one at a time inside the write loop, so when a later index is
            // out of range, the writes for earlier indexes stay in data. A repeated index writes
            // the same value again.
            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                {
                    throw new IndexOutOfRangeException();
                }
                data[index[i] - 1] = newData;
            }
			return newData;
        }
		
        /// <summary>
        /// Index assign (1-based indexes).  Null indexes assigns whole array.
        /// </summary>
        public static int[] IndexAssign(int[][] data, int[] index, int[] newData)
        {
            // With a null index, every slot of data ends up holding the same newData array object,
            // so a change through one slot shows in all of them.
            if (index == null)
            {
                index = new int[data.Length];
                for (int i = 0; i < index.Length; i++)
                {
                    index[i] = i + 1;
                }
            }
            // Each index is tested before its own write. A failure partway leaves the slots before
            // it already set.
            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                {
                    throw new IndexOutOfRangeException();
                }
                data[index[i] - 1] = newData;
            }
			return newData;
        }

        /// <summary>
        /// Index assign (1-based indexes).
        /// </summary>
        public static int[] IndexAssign(int[] data, int[] index, int[] newData)
        {
            // index and newData pair up position by position, so their lengths are checked before
            // any write. A mismatch throws a plain Exception and nothing is written.
            if (index.Length != newData.Length)
            {
                throw new System.Exception("The length of index and newData should be the same.");
            }
            // Writes happen in index order, so a repeated index keeps the value paired with its
            // last occurrence: index {2, 2} with newData {5, 9} leaves data[1] as 9.
            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                {
                    throw new IndexOutOfRangeException();
                }
                data[index[i] - 1] = newData[i];
            }
			return newData;
        }
		
        /// <summary>
        /// Index assign (1-based indexes).
        /// </summary>
        public static int[][] IndexAssign(int[][] data, int[] index, int[][] newData)
        {
            // The jagged form stores newData[i] by reference at each listed position, after the
            // same length check.
            if (index.Length != newData.Length)
            {
                throw new System.Exception("The length of index and newData should be the same.");
            }
            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                {
                    throw new IndexOutOfRangeException();
                }
                // Repeated indexes again let the later inner array replace the earlier one.
                data[index[i] - 1] = newData[i];
            }
			return newData;
        }

        /// <summary>
        /// Index assign (1-based index in single dimension).  Exactly one of the indexes must be null.
        /// </summary>
        public static int[] IndexAssign(int[,] data, int[] rowIndex, int[] colIndex, int[] newData)
        {
            // Exactly one of rowIndex and colIndex must be null. A null rowIndex writes whole
            // columns, and a null colIndex writes whole rows; both set or both null throw before
            // any write.
            if (rowIndex != null && colIndex != null)
            {
                throw new System.Exception("Either rowIndex or colIndex must be null.");
            }
            if (rowIndex == null && colIndex == null)
            {
                throw new System.Exception("Indexing with a null row and null column index is not supported.");
            }
            // The two checks are separate ifs, but the guards above ensure that only one of them
            // can be true.
            if (rowIndex == null)
            {
                IndexAssignCols(data, colIndex, newData);
            }
            if (colIndex == null)
            {
                IndexAssignRows(data, rowIndex, newData);
            }
			return newData;
        }
		
        /// <summary>
        /// Copies newData across each listed row, so newData.Length must equal the column count.
        /// Row numbers are 1-based and are not tested here, so a row of 0 or past the last row
        /// fails at the array access with IndexOutOfRangeException after earlier rows are written.
        /// </summary>
        private static void IndexAssignRows(int[,] data, int[] indexes, int[] newData)
        {
            // GetMatCols supplies the column count, which the length of newData must match.
            int cols = GetMatCols(data);
            if (cols != newData.Length)
            {
                throw new System.Exception("newData should be the same length as the number of cols in data.");
            }
            for (int x = 0; x < indexes.Length; x++)
            {
                for (int y = 0; y < newData.Length; y++)
                {
                    // For rows {1, 3} and newData {4, 5}, rows 0 and 2 of data both become 4, 5.
                    data[indexes[x] - 1, y] = newData[y];
                }
            }
        }

        /// <summary>
        /// Copies newData down each listed column, so newData.Length must equal the row count.
        /// Column numbers are 1-based and are checked only by the array access itself.
        /// </summary>
        private static void IndexAssignCols(int[,] data, int[] indexes, int[] newData)
        {
            // GetMatRows supplies the row count, which the length of newData must match.
            int rows = GetMatRows(data);
            if (rows != newData.Length)
            {
                throw new System.Exception("newData should be the same length as the number of rows in data.");
            }
            for (int x = 0; x < indexes.Length; x++)
            {
                for (int y = 0; y < newData.Length; y++)
                {
                    // For columns {2} and newData {7, 8, 9} on a 3-row matrix, data[0, 1], data[1,
                    // 1] and data[2, 1] become 7, 8 and 9.
                    data[y, indexes[x] - 1] = newData[y];
                }
            }
        }
		#endregion IndexAssign
    }
}
