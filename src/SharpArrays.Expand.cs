using System;
using System.Globalization;

namespace Garvirel
{
    internal sealed partial class SharpArrays
    {
        /// <summary>
        /// Merges the sorted runs keys[nLower..nMiddle-1] and keys[nMiddle..nUpper] into keysBuffer
        /// starting at index 0, then copies them back over the same range. nUpper is inclusive, so
        /// keysBuffer must hold at least nUpper - nLower + 1 elements. For example, nLower 4,
        /// nMiddle 6 and nUpper 8 need 5 slots.
        /// </summary>
        private static void MergeDownSortMerge(bool[] keys, bool[] keysBuffer, int nLower, int nMiddle, int nUpper)
        {
            {
                // i is used only by the copy-back loop, which reads keysBuffer from index 0.
                int i = 0;
                int j = 0;
                // k walks the left run and stops before nMiddle. l walks the right run and stops
                // after nUpper.
                int k = nLower;
                int l = nMiddle;
                while (k < nMiddle)
                {
                    // The right run is used up, so the rest of the left run is copied by the loop
                    // below.
                    if (l > nUpper)
                    {
                        break;
                    }
                    // When GE holds for the pair, the left element is taken first, so on ties
                    // left-run elements keep their place ahead of right-run ones.
                    if (GE(keys[k], keys[l]))
                    {
                        keysBuffer[j] = keys[k];
                        k++;
                    }
                    else
                    {
                        keysBuffer[j] = keys[l];
                        l++;
                    }
                    j++;
                }
                // Only one of these two tail loops can have anything left to copy.
                while (k < nMiddle)
                {
                    keysBuffer[j] = keys[k];
                    k++;
                    j++;
                }
                while (l <= nUpper)
                {
                    keysBuffer[j] = keys[l];
                    l++;
                    j++;
                }
                // Copy back from the start of keysBuffer, because the merge wrote its output
                // beginning at index 0 and not at nLower.
                k = nLower;
                i = 0;
                while (k <= nUpper)
                {
                    keys[k] = keysBuffer[i];
                    k++;
                    i++;
                }
            }
        }
        /*
        ******************** MERGE SORT END **************************
        */

    	#region Find
		public static bool[] Find(char[] a, char[] b)
		{
			// r[i] is true when a occurs in b starting at index i, so the result always has b's
			// length. For example, a {1,2} and b {1,2,1,2,3} give {T,F,T,F,F}. Overlapping matches
			// are all reported.
			bool[] r = new bool[b.Length];

			// A pattern longer than b cannot occur anywhere, so every entry stays false.
			if(a.Length > b.Length) return r;



			// An empty pattern counts as matching at every position of b.
			if(a.Length == 0)
			{

				for(int i = 0; i < r.Length; i++) r[i] = true;

				return r;

			}

			// The last possible start is b.Length - a.Length. Entries after it stay false because
			// a match there would run past the end of b.
			for(int i = 0; i < r.Length - a.Length + 1; i++)
			{

				bool match = true;

				// The loop stops at the first mismatching element.
				for(int j = 0; match && j < a.Length; j++) match = match && a[j] == b[i + j];

				r[i] = match;
			}

			return r;

		}




		/// <summary>
		/// Same as Find(char[], char[]), using exact int equality.
		/// </summary>
		public static bool[] Find(int[] a, int[] b)
		{
			bool[] r = new bool[b.Length];

			if(a.Length > b.Length) return r;

			if(a.Length == 0)
			{

				for(int i = 0; i < r.Length; i++) r[i] = true;

				return r;

			}

			for(int i = 0; i < r.Length - a.Length + 1; i++)
			{

				bool match = true;

				for(int j = 0; match && j < a.Length; j++) match = match && a[j] == b[i + j];

				r[i] = match;
			}

			return r;
		}




		/// <summary>
		/// Each int in a is widened to double before the comparison, so 2 matches 2.0 but not
		/// 2.0000001.
		/// </summary>
		public static bool[] Find(int[] a, double[] b)
		{
			bool[] r = new bool[b.Length];

			if(a.Length > b.Length) return r;

			if(a.Length == 0)
			{
				for(int i = 0; i < r.Length; i++) r[i] = true;

				return r;
			}

			for(int i = 0; i < r.Length - a.Length + 1; i++)
			{
				bool match = true;

				// A NaN in b never equals anything, so no window that covers it can match.
				for(int j = 0; match && j < a.Length; j++) match = match && a[j] == b[i + j];

				r[i] = match;
			}

			return r;
		}




		/// <summary>
		/// Each int in b is widened to double to compare against a. A NaN in a makes every window
		/// fail.
		/// </summary>
		public static bool[] Find(double[] a, int[] b)
		{
			bool[] r = new bool[b.Length];

			if(a.Length > b.Length) return r;

			if(a.Length == 0)
			{
				for(int i = 0; i < r.Length; i++) r[i] = true;
				return r;
			}

			for(int i = 0; i < r.Length - a.Length + 1; i++)
			{

				bool match = true;

				for(int j = 0; match && j < a.Length; j++) match = match && a[j] == b[i + j];

				r[i] = match;
			}
			return r;

		}




		/// <summary>
		/// Equality is exact. A value that differs only by rounding will not match, and NaN matches
		/// nothing.
		/// </summary>
		public static bool[] Find(double[] a, double[] b)
		{
			bool[] r = new bool[b.Length];

			if(a.Length > b.Length) return r;

			if(a.Length == 0)
			{
				for(int i = 0; i < r.Length; i++) r[i] = true;
				return r;
			}

			for(int i = 0; i < r.Length - a.Length + 1; i++)
			{
				bool match = true;

				for(int j = 0; match && j < a.Length; j++)
				match = match && a[j] == b[i + j];

				r[i] = match;
			}

			return r;
		}




		/// <summary>
		/// Same as the other Find overloads, for bools.
		/// </summary>
		public static bool[] Find(bool[] a, bool[] b)
		{
			bool[] result = new bool[b.Length];

			if(a.Length > b.Length)
			{
				return result;
			}

			if(a.Length == 0)
			{
				for(int i = 0; i < result.Length; i++)
                {
                    result[i] = true;
                }
				return result;
			}

			for(int i = 0; i < result.Length - a.Length + 1; i++)
			{
				bool match = true;

				for(int j = 0; match && j < a.Length; j++)
				{
					match = match && a[j] == b[i + j];
				}

				result[i] = match;
			}

			return result;
		}
        #endregion
        #region ExpandXX
        #region int
        #region int
        /// <summary>
        /// Equivalent to Expand(mask, data), however throws an exception if any element of mask is not 0 or 1.
        /// Intended to be used to make code in which expand is called multiple times more readable.
        /// </summary>
        public static int[] ExpandFirst(int[] mask, int data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// Returns an array as long as mask, holding data where mask is 1 and 0 where mask is 0.
        /// For example, mask {1,0,1} and data 7 give {7,0,7}.
        /// </summary>
        public static int[] Expand(int[] mask, int data)
        {
            // The whole mask is checked before anything is allocated, so a bad mask throws without
            // producing a partial result.
            for (int i = 0; i < mask.Length; i++)
                if (mask[i] != 0 && mask[i] != 1)
                {
                    throw new System.Exception("All elements of mask should be 0 or 1.");
                }

            int[] result = new int[mask.Length];

            for (int i = 0; i < result.Length; i++)
            {
                if (1 == mask[i])
                {
                    result[i] = data;
                }
                else
                {
                    result[i] = 0;
                }
            }

            return result;
        }
        /// <summary>
        /// Equivalent to Expand(mask, data), except that an exception is thrown if mask contains anything other than 0 and 1.
        /// </summary>
        public static int[] ExpandFirst(int[] mask, int[] data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// Places the elements of data, in order, at the positions where mask is 1. For example,
        /// mask {1,0,1} and data {7,9} give {7,0,9}.
        /// </summary>
        public static int[] Expand(int[] mask, int[] data)
        {
            // Counting the ones first lets the length check run before any copy. data.Length must
            // equal this count, otherwise data[di] would run short or leave values unused.
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    // Any mask value other than 0 or 1 throws, and the message names its index.
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            if (data.Length != num1)
            {
                throw new System.Exception("The length of data must be the same as the number of 1's in mask.");
            }

            int[] result = new int[mask.Length];

            // di advances only on 1 entries, so it indexes data in step with the ones of mask.
            int di = 0;
            for (int i = 0; i < result.Length; i++)
            {
                if (1 == mask[i])
                {
                    result[i] = data[di];
                    di++;
                }
                else
                {
                    result[i] = 0;
                }
            }
            return result;
        }
        /// <summary>
        /// Expands the rows of data to match mask, filling the rows where mask is 0 with zeros.
        /// Throws an exception if mask contains anything other than 0's and 1's.
        /// Throws an exception if the number of rows in data is not equal to the number of 1's in mask.
        /// </summary>
        public static int[,] ExpandFirst(int[] mask, int[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            int t2;
            int t1;
            // t2 is used here as the row count of data and t1 as its column count.
            GetMatBounds(data, out t2, out t1);
            // The rows of data, not the columns, must match the number of ones in mask.
            if (t2 != num1)
            {
                throw new System.Exception("The number of rows in data must be the same as the number of 1's in mask.");
            }
            int[,] result = new int[mask.Length, t1];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (1 == mask[i])
                {
                    // A whole row of data is copied before di moves to the next row.
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = data[di, col];
                    }
                    di++;
                }
                else
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = 0;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Expands a row matrix to be the same width as the corresponding pattern, with the 0's and 1's matching
        /// those of the pattern, and the remaining entries filled with the corresponding element of data.
        /// Throws an exception if mask contains anything other than 0's and 1's.
        /// Throws an exception if the number of columns in data is not equal to the number of 1's in mask.
        /// </summary>
        public static int[,] Expand(int[] mask, int[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            // Here the columns of data must match the number of ones in mask.
            if (t1 != num1)
            {
                throw new System.Exception("The number of columns in data must be the same as the number of 1's in mask.");
            }
            int[,] result = new int[t2, mask.Length];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (1 == mask[i])
                {
                    // A whole column is copied before di advances.
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = data[row, di];
                    }
                    di++;
                }
                else
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = 0;
                    }
                }
            }

            return result;
        }
        #endregion
        #region bool
        /// <summary>
        /// Equivalent to Expand(mask, data). Provided to make code in which Expand gets called frequently more readable.
        /// </summary>
        public static int[] ExpandFirst(bool[] mask, int data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// Bool-mask version. It needs no validation, because every element is either true or
        /// false.
        /// </summary>
        public static int[] Expand(bool[] mask, int data)
        {
            int[] result = new int[mask.Length];

            for (int i = 0; i < result.Length; i++)
            {
                if (mask[i])
                {
                    result[i] = data;
                }
                else
                {
                    result[i] = 0;
                }
            }

            return result;
        }
        /// <summary>
        /// Equivalent to Expand(mask, data). Provided to make code in which Expand gets called frequently more readable.
        /// </summary>
        public static int[] ExpandFirst(bool[] mask, int[] data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// true plays the role of 1. For example, mask {T,F,T} and data {7,9} give {7,0,9}.
        /// </summary>
        public static int[] Expand(bool[] mask, int[] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            // The length check happens before allocation, so a mismatch throws without producing a
            // partial result.
            if (data.Length != num1)
            {
                throw new System.Exception("The length of data must be the same as the number of 1's in mask.");
            }

            int[] result = new int[mask.Length];

            int di = 0;
            for (int i = 0; i < result.Length; i++)
            {
                if (mask[i])
                {
                    result[i] = data[di];
                    di++;
                }
                else
                {
                    result[i] = 0;
                }
            }
            return result;
        }
        /// <summary>
        /// Expands the rows of data to match mask, filling the rows where mask is false with zeros.
        /// Throws an exception if the number of rows in data is not equal to the number of true elements in mask.
        /// </summary>
        public static int[,] ExpandFirst(bool[] mask, int[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t2 != num1)
            {
                throw new System.Exception("The number of rows in data must be the same as the number of 1's in mask.");
            }
            int[,] result = new int[mask.Length, t1];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = data[di, col];
                    }
                    di++;
                }
                else
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = 0;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Column-wise expansion with a bool mask. The result has data's row count and mask.Length
        /// columns.
        /// </summary>
        public static int[,] Expand(bool[] mask, int[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            // Here the columns of data must match the number of true entries in mask.
            if (t1 != num1)
            {
                throw new System.Exception("The number of columns in data must be the same as the number of 1's in mask.");
            }
            int[,] result = new int[t2, mask.Length];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = data[row, di];
                    }
                    di++;
                }
                else
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = 0;
                    }
                }
            }

            return result;
        }
        #endregion
        #endregion
        #region double
        #region int
        /// <summary>
        /// Equivalent to Expand(mask, data), however throws an exception if any element of mask is not 0 or 1.
        /// Intended to be used to make code in which expand is called multiple times more readable.
        /// </summary>
        public static double[] ExpandFirst(int[] mask, double data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// Same as Expand(int[], int) for doubles. Positions masked out get 0.0.
        /// </summary>
        public static double[] Expand(int[] mask, double data)
        {
            for (int i = 0; i < mask.Length; i++)
                if (mask[i] != 0 && mask[i] != 1)
                {
                    throw new System.Exception("All elements of mask should be 0 or 1.");
                }

            double[] result = new double[mask.Length];

            for (int i = 0; i < result.Length; i++)
            {
                if (1 == mask[i])
                {
                    result[i] = data;
                }
                else
                {
                    result[i] = 0;
                }
            }

            return result;
        }
        /// <summary>
        /// Equivalent to Expand(mask, data), except that an exception is thrown if mask contains anything other than 0 and 1.
        /// </summary>
        public static double[] ExpandFirst(int[] mask, double[] data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// Same as Expand(int[], int[]) for doubles. For example, mask {0,1,1} and data {1.5,2.5}
        /// give {0,1.5,2.5}.
        /// </summary>
        public static double[] Expand(int[] mask, double[] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            if (data.Length != num1)
            {
                throw new System.Exception("The length of data must be the same as the number of 1's in mask.");
            }

            double[] result = new double[mask.Length];

            int di = 0;
            for (int i = 0; i < result.Length; i++)
            {
                if (1 == mask[i])
                {
                    result[i] = data[di];
                    di++;
                }
                else
                {
                    result[i] = 0;
                }
            }
            return result;
        }
        /// <summary>
        /// Expands the rows of data to match mask, filling the rows where mask is 0 with zeros.
        /// Throws an exception if mask contains anything other than 0's and 1's.
        /// Throws an exception if the number of rows in data is not equal to the number of 1's in mask.
        /// </summary>
        public static double[,] ExpandFirst(int[] mask, double[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t2 != num1)
            {
                throw new System.Exception("The number of rows in data must be the same as the number of 1's in mask.");
            }
            double[,] result = new double[mask.Length, t1];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (1 == mask[i])
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = data[di, col];
                    }
                    di++;
                }
                else
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = 0;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Expands a row matrix to be the same width as the corresponding pattern, with the 0's and 1's matching
        /// those of the pattern, and the remaining entries filled with the corresponding element of data.
        /// Throws an exception if mask contains anything other than 0's and 1's.
        /// Throws an exception if the number of columns in data is not equal to the number of 1's in mask.
        /// </summary>
        public static double[,] Expand(int[] mask, double[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t1 != num1)
            {
                throw new System.Exception("The number of columns in data must be the same as the number of 1's in mask.");
            }
            double[,] result = new double[t2, mask.Length];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (1 == mask[i])
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = data[row, di];
                    }
                    di++;
                }
                else
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = 0;
                    }
                }
            }

            return result;
        }
        #endregion
        #region bool
        /// <summary>
        /// Equivalent to Expand(mask, data). Provided to make code in which Expand gets called frequently more readable.
        /// </summary>
        public static double[] ExpandFirst(bool[] mask, double data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// The bool-mask double fill. No validation is needed.
        /// </summary>
        public static double[] Expand(bool[] mask, double data)
        {
            double[] result = new double[mask.Length];

            for (int i = 0; i < result.Length; i++)
            {
                if (mask[i])
                {
                    result[i] = data;
                }
                else
                {
                    result[i] = 0;
                }
            }

            return result;
        }
        /// <summary>
        /// Equivalent to Expand(mask, data). Provided to make code in which Expand gets called frequently more readable.
        /// </summary>
        public static double[] ExpandFirst(bool[] mask, double[] data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// The bool-mask double spread. data must hold exactly one value per true entry.
        /// </summary>
        public static double[] Expand(bool[] mask, double[] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            if (data.Length != num1)
            {
                throw new System.Exception("The length of data must be the same as the number of 1's in mask.");
            }

            double[] result = new double[mask.Length];

            int di = 0;
            for (int i = 0; i < result.Length; i++)
            {
                if (mask[i])
                {
                    result[i] = data[di];
                    di++;
                }
                else
                {
                    result[i] = 0;
                }
            }
            return result;
        }
        /// <summary>
        /// Expands the rows of data to match mask, filling the rows where mask is false with zeros.
        /// Throws an exception if the number of rows in data is not equal to the number of true elements in mask.
        /// </summary>
        public static double[,] ExpandFirst(bool[] mask, double[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t2 != num1)
            {
                throw new System.Exception("The number of rows in data must be the same as the number of 1's in mask.");
            }
            double[,] result = new double[mask.Length, t1];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = data[di, col];
                    }
                    di++;
                }
                else
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = 0;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The column-wise double version with a bool mask.
        /// </summary>
        public static double[,] Expand(bool[] mask, double[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t1 != num1)
            {
                throw new System.Exception("The number of columns in data must be the same as the number of 1's in mask.");
            }
            double[,] result = new double[t2, mask.Length];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = data[row, di];
                    }
                    di++;
                }
                else
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = 0;
                    }
                }
            }

            return result;
        }
        #endregion
        #endregion
        #region bool
        #region int
        /// <summary>
        /// Equivalent to Expand(mask, data), however throws an exception if any element of mask is not 0 or 1.
        /// Intended to be used to make code in which expand is called multiple times more readable.
        /// </summary>
        public static bool[] ExpandFirst(int[] mask, bool data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// For bool data, positions masked out become false. So a data value of false gives an
        /// all-false result whatever the mask.
        /// </summary>
        public static bool[] Expand(int[] mask, bool data)
        {
            for (int i = 0; i < mask.Length; i++)
                if (mask[i] != 0 && mask[i] != 1)
                {
                    throw new System.Exception("All elements of mask should be 0 or 1.");
                }

            bool[] result = new bool[mask.Length];

            for (int i = 0; i < result.Length; i++)
            {
                if (1 == mask[i])
                {
                    result[i] = data;
                }
                else
                {
                    result[i] = false;
                }
            }

            return result;
        }
        /// <summary>
        /// Equivalent to Expand(mask, data), except that an exception is thrown if mask contains anything other than 0 and 1.
        /// </summary>
        public static bool[] ExpandFirst(int[] mask, bool[] data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// For bool data, positions masked out become false. A false in data is therefore
        /// indistinguishable from a masked-out position in the result.
        /// </summary>
        public static bool[] Expand(int[] mask, bool[] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            if (data.Length != num1)
            {
                throw new System.Exception("The length of data must be the same as the number of 1's in mask.");
            }

            bool[] result = new bool[mask.Length];

            int di = 0;
            for (int i = 0; i < result.Length; i++)
            {
                if (1 == mask[i])
                {
                    result[i] = data[di];
                    di++;
                }
                else
                {
                    result[i] = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Expands the rows of data to match mask, filling the rows where mask is 0 with false.
        /// Throws an exception if mask contains anything other than 0's and 1's.
        /// Throws an exception if the number of rows in data is not equal to the number of 1's in mask.
        /// </summary>
        public static bool[,] ExpandFirst(int[] mask, bool[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t2 != num1)
            {
                throw new System.Exception("The number of rows in data must be the same as the number of 1's in mask.");
            }
            bool[,] result = new bool[mask.Length, t1];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (1 == mask[i])
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = data[di, col];
                    }
                    di++;
                }
                else
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Expands a row matrix to be the same width as the corresponding pattern, with the 0's and 1's matching
        /// those of the pattern, and the remaining entries filled with the corresponding element of data.
        /// Throws an exception if mask contains anything other than 0's and 1's.
        /// Throws an exception if the number of columns in data is not equal to the number of 1's in mask.
        /// </summary>
        public static bool[,] Expand(int[] mask, bool[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t1 != num1)
            {
                throw new System.Exception("The number of columns in data must be the same as the number of 1's in mask.");
            }
            bool[,] result = new bool[t2, mask.Length];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (1 == mask[i])
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = data[row, di];
                    }
                    di++;
                }
                else
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = false;
                    }
                }
            }

            return result;
        }
        #endregion
        #region bool
        /// <summary>
        /// Equivalent to Expand(mask, data). Provided to make code in which Expand gets called frequently more readable.
        /// </summary>
        public static bool[] ExpandFirst(bool[] mask, bool data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// Because positions masked out are false, the result equals mask when data is true and is
        /// all false when data is false.
        /// </summary>
        public static bool[] Expand(bool[] mask, bool data)
        {
            bool[] result = new bool[mask.Length];

            for (int i = 0; i < result.Length; i++)
            {
                if (mask[i])
                {
                    result[i] = data;
                }
                else
                {
                    result[i] = false;
                }
            }

            return result;
        }
        /// <summary>
        /// Equivalent to Expand(mask, data). Provided to make code in which Expand gets called frequently more readable.
        /// </summary>
        public static bool[] ExpandFirst(bool[] mask, bool[] data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// The bool-mask bool spread. data must hold exactly one value per true entry.
        /// </summary>
        public static bool[] Expand(bool[] mask, bool[] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            if (data.Length != num1)
            {
                throw new System.Exception("The length of data must be the same as the number of 1's in mask.");
            }

            bool[] result = new bool[mask.Length];

            int di = 0;
            for (int i = 0; i < result.Length; i++)
            {
                if (mask[i])
                {
                    result[i] = data[di];
                    di++;
                }
                else
                {
                    result[i] = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Expands the rows of data to match mask, filling the rows where mask is false with false.
        /// Throws an exception if the number of rows in data is not equal to the number of true elements in mask.
        /// </summary>
        public static bool[,] ExpandFirst(bool[] mask, bool[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t2 != num1)
            {
                throw new System.Exception("The number of rows in data must be the same as the number of 1's in mask.");
            }
            bool[,] result = new bool[mask.Length, t1];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = data[di, col];
                    }
                    di++;
                }
                else
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = false;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Column-wise expansion of a bool matrix with a bool mask.
        /// </summary>
        public static bool[,] Expand(bool[] mask, bool[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t1 != num1)
            {
                throw new System.Exception("The number of columns in data must be the same as the number of 1's in mask.");
            }
            bool[,] result = new bool[t2, mask.Length];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = data[row, di];
                    }
                    di++;
                }
                else
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = false;
                    }
                }
            }

            return result;
        }
        #endregion
        #endregion
        #region char
        #region int
        /// <summary>
        /// Equivalent to Expand(mask, data), however throws an exception if any element of mask is not 0 or 1.
        /// Intended to be used to make code in which expand is called multiple times more readable.
        /// </summary>
        public static char[] ExpandFirst(int[] mask, char data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// For chars, positions masked out get a space, not the default '\0'. Callers that test for
        /// '\0' will not find gaps.
        /// </summary>
        public static char[] Expand(int[] mask, char data)
        {
            for (int i = 0; i < mask.Length; i++)
                if (mask[i] != 0 && mask[i] != 1)
                {
                    throw new System.Exception("All elements of mask should be 0 or 1.");
                }

            char[] result = new char[mask.Length];

            for (int i = 0; i < result.Length; i++)
            {
                if (1 == mask[i])
                {
                    result[i] = data;
                }
                else
                {
                    // The filler is an explicit space, so this assignment is required. Dropping it
                    // would leave '\0'.
                    result[i] = ' ';
                }
            }

            return result;
        }
        /// <summary>
        /// Equivalent to Expand(mask, data), except that an exception is thrown if mask contains anything other than 0 and 1.
        /// </summary>
        public static char[] ExpandFirst(int[] mask, char[] data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// Positions masked out become spaces. For example, mask {1,0,1} and data {'a','b'} give
        /// {'a',' ','b'}.
        /// </summary>
        public static char[] Expand(int[] mask, char[] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            if (data.Length != num1)
            {
                throw new System.Exception("The length of data must be the same as the number of 1's in mask.");
            }

            char[] result = new char[mask.Length];

            int di = 0;
            for (int i = 0; i < result.Length; i++)
            {
                if (1 == mask[i])
                {
                    result[i] = data[di];
                    di++;
                }
                else
                {
                    result[i] = ' ';
                }
            }
            return result;
        }
        /// <summary>
        /// Expands the rows of data to match mask, filling the rows where mask is 0 with spaces.
        /// Throws an exception if mask contains anything other than 0's and 1's.
        /// Throws an exception if the number of rows in data is not equal to the number of 1's in mask.
        /// </summary>
        public static char[,] ExpandFirst(int[] mask, char[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t2 != num1)
            {
                throw new System.Exception("The number of rows in data must be the same as the number of 1's in mask.");
            }
            char[,] result = new char[mask.Length, t1];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (1 == mask[i])
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = data[di, col];
                    }
                    di++;
                }
                else
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = ' ';
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Expands a row matrix to be the same width as the corresponding pattern, with the 0's and 1's matching
        /// those of the pattern, and the remaining entries filled with the corresponding element of data.
        /// Throws an exception if mask contains anything other than 0's and 1's.
        /// Throws an exception if the number of columns in data is not equal to the number of 1's in mask.
        /// </summary>
        public static char[,] Expand(int[] mask, char[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                switch (mask[i])
                {
                    case 0: break;
                    case 1: num1++; break;
                    default: throw new System.Exception("mask[" + i.ToString(CultureInfo.CurrentCulture) + "] is not 0 or 1");
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t1 != num1)
            {
                throw new System.Exception("The number of columns in data must be the same as the number of 1's in mask.");
            }
            char[,] result = new char[t2, mask.Length];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (1 == mask[i])
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = data[row, di];
                    }
                    di++;
                }
                else
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = ' ';
                    }
                }
            }

            return result;
        }
        #endregion
        #region bool
        /// <summary>
        /// Equivalent to Expand(mask, data). Provided to make code in which Expand gets called frequently more readable.
        /// </summary>
        public static char[] ExpandFirst(bool[] mask, char data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// The bool-mask char fill. Positions masked out get a space.
        /// </summary>
        public static char[] Expand(bool[] mask, char data)
        {
            char[] result = new char[mask.Length];

            for (int i = 0; i < result.Length; i++)
            {
                if (mask[i])
                {
                    result[i] = data;
                }
                else
                {
                    result[i] = ' ';
                }
            }

            return result;
        }
        /// <summary>
        /// Equivalent to Expand(mask, data). Provided to make code in which Expand gets called frequently more readable.
        /// </summary>
        public static char[] ExpandFirst(bool[] mask, char[] data)
        {
            return Expand(mask, data);
        }
        /// <summary>
        /// The bool-mask char spread. Positions masked out get a space, and data must hold one char
        /// per true entry.
        /// </summary>
        public static char[] Expand(bool[] mask, char[] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            if (data.Length != num1)
            {
                throw new System.Exception("The length of data must be the same as the number of 1's in mask.");
            }

            char[] result = new char[mask.Length];

            int di = 0;
            for (int i = 0; i < result.Length; i++)
            {
                if (mask[i])
                {
                    result[i] = data[di];
                    di++;
                }
                else
                {
                    result[i] = ' ';
                }
            }
            return result;
        }
        /// <summary>
        /// Expands the rows of data to match mask, filling the rows where mask is false with spaces.
        /// Throws an exception if the number of rows in data is not equal to the number of true elements in mask.
        /// </summary>
        public static char[,] ExpandFirst(bool[] mask, char[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t2 != num1)
            {
                throw new System.Exception("The number of rows in data must be the same as the number of 1's in mask.");
            }
            char[,] result = new char[mask.Length, t1];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = data[di, col];
                    }
                    di++;
                }
                else
                {
                    for (int col = 0; col < t1; col++)
                    {
                        result[i, col] = ' ';
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Column-wise char expansion with a bool mask. Columns that are false are filled with
        /// spaces.
        /// </summary>
        public static char[,] Expand(bool[] mask, char[,] data)
        {
            int num1 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num1++;
                }
            }
            int t2;
            int t1;
            GetMatBounds(data, out t2, out t1);
            if (t1 != num1)
            {
                throw new System.Exception("The number of columns in data must be the same as the number of 1's in mask.");
            }
            char[,] result = new char[t2, mask.Length];

            int di = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = data[row, di];
                    }
                    di++;
                }
                else
                {
                    for (int row = 0; row < t2; row++)
                    {
                        result[row, i] = ' ';
                    }
                }
            }

            return result;
        }
        #endregion
        #endregion
        #endregion
        #region IndexOf
        #region [int][int]
        /// <summary>
        /// Returns the one-based position of the first element of a equal to b. When b is absent it
        /// returns a.Length + 1, never 0 or -1. For example, a {5,7} gives 2 for 7 and 3 for 4.
        /// </summary>
        public static int IndexOf(int[] a, int b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] == b) return i + 1;
            }
            return a.Length + 1;
        }
        /// <summary>
        /// Looks up each element of b in a, giving one-based positions, or a.Length + 1 where
        /// absent.
        /// </summary>
        public static int[] IndexOf(int[] a, int[] b)
        {
            int[] r = new int[b.Length];
            for (int i = 0; i < b.Length; i++)
            {
                // This is the zero-based index of the first occurrence of b[i] in b itself. It is
                // at most i, because b[i] is in b.
                int test = IndexOf(b, b[i]) - 1;
                // A value seen earlier in b reuses the earlier result instead of searching a
                // again. For example, b {4,9,4} searches a only for 4 and 9.
                if (test < i)
                {
                    r[i] = r[test];
                }
                else
                {
                    r[i] = IndexOf(a, b[i]);
                }
            }
            return r;
        }
        /// <summary>
        /// Applies the scalar lookup to each cell of b. The result has b's bounds, as reported by
        /// GetMatBounds.
        /// </summary>
        public static int[,] IndexOf(int[] a, int[,] b)
        {
            int rows;
            int cols;
            GetMatBounds(b, out rows, out cols);
            int[,] r = new int[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    r[i, j] = IndexOf(a, b[i, j]);
                }
            }
            return r;
        }
        #endregion
        #region [double][int]
        /// <summary>
        /// The int is widened to double for the comparison, so only an exact equal matches. A NaN
        /// in a never matches.
        /// </summary>
        public static int IndexOf(double[] a, int b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] == b)
                    return i + 1;
            }
            return a.Length + 1;
        }
        /// <summary>
        /// The duplicate check looks b up in itself through the int overload, so it uses exact int
        /// equality.
        /// </summary>
        public static int[] IndexOf(double[] a, int[] b)
        {
            int[] r = new int[b.Length];
            for (int i = 0; i < b.Length; i++)
            {
                int test = IndexOf(b, b[i]) - 1;
                if (test < i)
                {
                    r[i] = r[test];
                }
                else
                {
                    r[i] = IndexOf(a, b[i]);
                }
            }
            return r;
        }
        public static int[,] IndexOf(double[] a, int[,] b)
        {
            int rows;
            int cols;
            GetMatBounds(b, out rows, out cols);
            int[,] r = new int[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    r[i, j] = IndexOf(a, b[i, j]);
                }
            }
            return r;
        }
        #endregion
        #region [int][double]
        /// <summary>
        /// Each int in a is widened to compare with b. A fractional or NaN b is never found and
        /// yields a.Length + 1.
        /// </summary>
        public static int IndexOf(int[] a, double b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] == b)
                    return i + 1;
            }
            return a.Length + 1;
        }
        public static int[] IndexOf(int[] a, double[] b)
        {
            int[] r = new int[b.Length];
            for (int i = 0; i < b.Length; i++)
            {
                // For a NaN b[i], the self-lookup fails and gives b.Length. Because that is not
                // less than i, the code does a fresh search, which also returns a.Length + 1.
                int test = IndexOf(b, b[i]) - 1;
                if (test < i)
                {
                    r[i] = r[test];
                }
                else
                {
                    r[i] = IndexOf(a, b[i]);
                }
            }
            return r;
        }
        public static int[,] IndexOf(int[] a, double[,] b)
        {
            int rows;
            int cols;
            GetMatBounds(b, out rows, out cols);
            int[,] r = new int[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    r[i, j] = IndexOf(a, b[i, j]);
                }
            }
            return r;
        }
        #endregion
        #region [double][double]
        /// <summary>
        /// The comparison is exact double equality, so NaN is never found and gives a.Length + 1.
        /// </summary>
        public static int IndexOf(double[] a, double b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] == b)
                    return i + 1;
            }
            return a.Length + 1;
        }
        public static int[] IndexOf(double[] a, double[] b)
        {
            int[] r = new int[b.Length];
            for (int i = 0; i < b.Length; i++)
            {
                // NaN entries in b never equal themselves, so they skip the reuse branch. Every
                // other repeated value reuses the first result.
                int test = IndexOf(b, b[i]) - 1;
                if (test < i)
                {
                    r[i] = r[test];
                }
                else
                {
                    r[i] = IndexOf(a, b[i]);
                }
            }
            return r;
        }
        #endregion
        #endregion
	}
}
