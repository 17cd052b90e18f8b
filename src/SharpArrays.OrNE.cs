using System;

namespace Garvirel
{
    /// <summary>
    /// Array operations over scalars, vectors (one-dimensional arrays) and
    /// matrices (two-dimensional arrays, called 'mat').
    /// </summary>
    internal sealed partial class SharpArrays
    {
        /// <summary>
        /// True for each column of b in which any element differs from a.
        /// </summary>
        public static bool[] OrNE(double a, int[,] b)
        {
            int iLast;
            int mLast;
            // Rows come from dimension 0 and columns from dimension 1, so iLast is the row count
            // and mLast the column count, not the last indexes.
            GetMatBounds(b, out iLast, out mLast);
            // A matrix with no columns gives an empty result, and the loop never runs.
            bool[] answer = new bool[mLast];
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                // The fold starts at the last row and works up to row 0. With zero rows b[iLast -
                // 1,m] is out of range, but that is only reached when there is at least one
                // column.
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from b.
        /// </summary>
        public static bool[] OrNE(double[,] a, int b)
        {
            int iLast;
            int mLast;
            // Here iLast counts rows and mLast counts columns, and the result has one entry per
            // row of a.
            GetMatBounds(a, out iLast, out mLast);
            bool[] answer = new bool[iLast];
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                // The fold starts at the last column and works back to column 0. A row with no
                // columns would read column -1; that read happens only when there is at least one
                // row.
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,mLast - 1],b));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,m],b));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each column of b in which any element differs from the matching element of a.
        /// </summary>
        public static bool[] OrNE(double[] a, int[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            // The vector is matched against the rows of b, so its length must equal the row count.
            if ((a.Length != iLast))
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] answer = new bool[mLast];
            // With no rows there is nothing to compare, so every column reports false. This also
            // guards the read of a[iLast - 1], which would be out of range.
            if ((a.Length == 0))
            {
                // A new bool array already holds false, so this loop restates that result rather
                // than changing it.
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                // The matching pair in the last row seeds the fold, and the loop then adds rows
                // iLast-2 down to 0. For 3 rows the order is 2, 1, 0.
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[iLast - 1],b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i],b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from the matching element of b.
        /// </summary>
        public static bool[] OrNE(double[,] a, int[] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            // The vector is matched against the columns of a, so its length must equal the column
            // count.
            if ((mLast != b.Length))
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] answer = new bool[iLast];
            // With no columns every row reports false, which keeps a[i,mLast - 1] and b[mLast - 1]
            // from being read at index -1.
            if ((b.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                // The last column seeds the fold, and the loop covers the columns before it in
                // descending order.
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast - 1],b[mLast - 1]));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,m],b[m]));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// Inner product of a and b, with NE as the product and Or as the sum.
        /// </summary>
        public static bool[,] OrNE(double[,] a, int[,] b)
        {
            int iLast1;
            int mLast1;
            GetMatBounds(a, out iLast1, out mLast1);
            int iLast2;
            int mLast2;
            GetMatBounds(b, out iLast2, out mLast2);
            // This is the usual inner-product shape rule. For a 2x3 and a 3x4 the result is 2x4,
            // and each cell folds 3 pairs.
            if ((mLast1 != iLast2))
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int iLast = iLast1;
            int mLast = mLast2;
            bool[,] answer = new bool[iLast, mLast];
            // When the shared dimension is zero, each cell is an empty Or-fold, which is false.
            // Returning early avoids reading index -1 in the seed step.
            if ((mLast1 == 0))
            {
                for (int i=0; i < iLast; i++)
                {
                    for (int m=0; m < mLast; m++)
                    {
                        answer[i,m] = false;
                    }
                }
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                for (int m=0; m < mLast; m++)
                {
                    bool anyDiffers = false;
                    // Cell (i,m) pairs row i of a with column m of b. Index j = mLast1 - 1 seeds
                    // the fold, and the loop runs j from mLast1 - 2 down to 0.
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast1 - 1],b[mLast1 - 1,m]));
                    for (int j=mLast1-2; j >= 0; j--)
                    {
                        anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,j],b[j,m]));
                    }
                    answer[i,m] = anyDiffers;
                }
            }
            return answer;
        }

        /// <summary>
        /// True if any element of b differs from a.
        /// </summary>
        public static bool OrNE(double a, double[] b)
        {
            // An empty vector has no element that can differ, so the result is false, the identity
            // of Or.
            if ((b.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            // The last element seeds the fold, and the loop walks the rest from back to front. Or
            // gives the same value in any order.
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[b.Length - 1]));
            for (int m = b.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from b.
        /// </summary>
        public static bool OrNE(double[] a, double b)
        {
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1],b));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from the matching element of b.
        /// </summary>
        public static bool OrNE(double[] a, double[] b)
        {
            // Elements are compared by position, so the lengths must be equal. A mismatch throws
            // before any empty check.
            if ((a.Length != b.Length))
            {
                throw new Exception("The length of a and b must match.");
            }
            // Two empty vectors of equal length compare as not differing.
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            // Both arrays have the same length at this point, so b.Length - 1 names the same index
            // as a.Length - 1.
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1], b[b.Length - 1]));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True for each column of b in which any element differs from a.
        /// </summary>
        public static bool[] OrNE(double a, double[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            bool[] answer = new bool[mLast];
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                // The same row-first fold as the int matrix form. A matrix with columns but no
                // rows would read row -1 here.
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from b.
        /// </summary>
        public static bool[] OrNE(double[,] a, double b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            bool[] answer = new bool[iLast];
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                // A matrix with rows but no columns would read column -1 here. Only a shape with
                // neither enters no loop.
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,mLast - 1],b));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,m],b));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each column of b in which any element differs from the matching element of a.
        /// </summary>
        public static bool[] OrNE(double[] a, double[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            // The length of a sets how many rows b must have. A mismatch throws, even when both
            // are empty in some other way.
            if ((a.Length != iLast))
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] answer = new bool[mLast];
            // When a is empty, b has zero rows, and each of its columns reports false.
            if ((a.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[iLast - 1],b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i],b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from the matching element of b.
        /// </summary>
        public static bool[] OrNE(double[,] a, double[] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            // The column count of a must equal the length of b. A mismatch throws here.
            if ((mLast != b.Length))
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] answer = new bool[iLast];
            // When b is empty, a has zero columns, and each of its rows reports false.
            if ((b.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast - 1],b[mLast - 1]));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,m],b[m]));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// Inner product of a and b, with NE as the product and Or as the sum.
        /// </summary>
        public static bool[,] OrNE(double[,] a, double[,] b)
        {
            int iLast1;
            int mLast1;
            GetMatBounds(a, out iLast1, out mLast1);
            int iLast2;
            int mLast2;
            GetMatBounds(b, out iLast2, out mLast2);
            // The columns of a pair with the rows of b. Any other shape throws here, before the
            // result is allocated.
            if ((mLast1 != iLast2))
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int iLast = iLast1;
            int mLast = mLast2;
            bool[,] answer = new bool[iLast, mLast];
            // When the inner length is zero, the result keeps the outer shape iLast by mLast and
            // holds only false.
            if ((mLast1 == 0))
            {
                for (int i=0; i < iLast; i++)
                {
                    for (int m=0; m < mLast; m++)
                    {
                        answer[i,m] = false;
                    }
                }
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                for (int m=0; m < mLast; m++)
                {
                    bool anyDiffers = false;
                    // The seed uses the last inner index, and the fold continues toward index 0.
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast1 - 1],b[mLast1 - 1,m]));
                    for (int j=mLast1-2; j >= 0; j--)
                    {
                        anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,j],b[j,m]));
                    }
                    answer[i,m] = anyDiffers;
                }
            }
            return answer;
        }

        /// <summary>
        /// True if any element of b differs from a.
        /// </summary>
        public static bool OrNE(bool a, double[] b)
        {
            // Here a bool is compared with doubles. The meaning of a mixed-type comparison is up
            // to the NE overload being called.
            if ((b.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            // The last element seeds the fold.
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[b.Length - 1]));
            for (int m = b.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from b.
        /// </summary>
        public static bool OrNE(bool[] a, double b)
        {
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1],b));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from the matching element of b.
        /// </summary>
        public static bool OrNE(bool[] a, double[] b)
        {
            // A bool vector and a double vector must have the same length. A mismatch throws.
            if ((a.Length != b.Length))
            {
                throw new Exception("The length of a and b must match.");
            }
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1], b[b.Length - 1]));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True for each column of b in which any element differs from a.
        /// </summary>
        public static bool[] OrNE(bool a, double[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            bool[] answer = new bool[mLast];
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                // A bool scalar is tested against each column of a double matrix. The empty-row
                // edge case is the same as in the other scalar-with-matrix forms.
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from b.
        /// </summary>
        public static bool[] OrNE(bool[,] a, double b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            bool[] answer = new bool[iLast];
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                // Each row of a bool matrix is tested against a double scalar.
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,mLast - 1],b));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,m],b));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each column of b in which any element differs from the matching element of a.
        /// </summary>
        public static bool[] OrNE(bool[] a, double[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            // The number of rows in b must equal the length of a.
            if ((a.Length != iLast))
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] answer = new bool[mLast];
            // Zero rows give false for every column.
            if ((a.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[iLast - 1],b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i],b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from the matching element of b.
        /// </summary>
        public static bool[] OrNE(bool[,] a, double[] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            // The number of columns in a must equal the length of b.
            if ((mLast != b.Length))
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] answer = new bool[iLast];
            // Zero columns give false for every row.
            if ((b.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast - 1],b[mLast - 1]));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,m],b[m]));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// Inner product of a and b, with NE as the product and Or as the sum.
        /// </summary>
        public static bool[,] OrNE(bool[,] a, double[,] b)
        {
            int iLast1;
            int mLast1;
            GetMatBounds(a, out iLast1, out mLast1);
            int iLast2;
            int mLast2;
            GetMatBounds(b, out iLast2, out mLast2);
            // The inner dimensions must agree. The result takes its rows from a and its columns
            // from b.
            if ((mLast1 != iLast2))
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int iLast = iLast1;
            int mLast = mLast2;
            bool[,] answer = new bool[iLast, mLast];
            // With an empty inner dimension the answer is all false.
            if ((mLast1 == 0))
            {
                for (int i=0; i < iLast; i++)
                {
                    for (int m=0; m < mLast; m++)
                    {
                        answer[i,m] = false;
                    }
                }
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                for (int m=0; m < mLast; m++)
                {
                    bool anyDiffers = false;
                    // The fold over the inner index j runs from mLast1 - 1 down to 0.
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast1 - 1],b[mLast1 - 1,m]));
                    for (int j=mLast1-2; j >= 0; j--)
                    {
                        anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,j],b[j,m]));
                    }
                    answer[i,m] = anyDiffers;
                }
            }
            return answer;
        }

        /// <summary>
        /// True if any element of b differs from a.
        /// </summary>
        public static bool OrNE(double a, bool[] b)
        {
            // An empty vector returns false.
            if ((b.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[b.Length - 1]));
            for (int m = b.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from b.
        /// </summary>
        public static bool OrNE(double[] a, bool b)
        {
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1],b));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from the matching element of b.
        /// </summary>
        public static bool OrNE(double[] a, bool[] b)
        {
            // A length mismatch throws before any comparison is made.
            if ((a.Length != b.Length))
            {
                throw new Exception("The length of a and b must match.");
            }
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1], b[b.Length - 1]));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True for each column of b in which any element differs from a.
        /// </summary>
        public static bool[] OrNE(double a, bool[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            bool[] answer = new bool[mLast];
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                // The same edge case as the other scalar-with-matrix forms: columns present but no
                // rows reads row -1.
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from b.
        /// </summary>
        public static bool[] OrNE(double[,] a, bool b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            bool[] answer = new bool[iLast];
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                // The fold runs from the last column to the first.
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,mLast - 1],b));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,m],b));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each column of b in which any element differs from the matching element of a.
        /// </summary>
        public static bool[] OrNE(double[] a, bool[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            // The number of rows in b must equal the length of a.
            if ((a.Length != iLast))
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] answer = new bool[mLast];
            // An empty vector gives false for every column.
            if ((a.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[iLast - 1],b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i],b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from the matching element of b.
        /// </summary>
        public static bool[] OrNE(double[,] a, bool[] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            // The number of columns in a must equal the length of b.
            if ((mLast != b.Length))
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] answer = new bool[iLast];
            // An empty vector gives false for every row.
            if ((b.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast - 1],b[mLast - 1]));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,m],b[m]));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// Inner product of a and b, with NE as the product and Or as the sum.
        /// </summary>
        public static bool[,] OrNE(double[,] a, bool[,] b)
        {
            int iLast1;
            int mLast1;
            GetMatBounds(a, out iLast1, out mLast1);
            int iLast2;
            int mLast2;
            GetMatBounds(b, out iLast2, out mLast2);
            // Shape rule: the columns of a must equal the rows of b.
            if ((mLast1 != iLast2))
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int iLast = iLast1;
            int mLast = mLast2;
            bool[,] answer = new bool[iLast, mLast];
            // An empty inner dimension gives an all-false result.
            if ((mLast1 == 0))
            {
                for (int i=0; i < iLast; i++)
                {
                    for (int m=0; m < mLast; m++)
                    {
                        answer[i,m] = false;
                    }
                }
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                for (int m=0; m < mLast; m++)
                {
                    bool anyDiffers = false;
                    // Seed and fold follow the same pattern as the other matrix-with-matrix forms.
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast1 - 1],b[mLast1 - 1,m]));
                    for (int j=mLast1-2; j >= 0; j--)
                    {
                        anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,j],b[j,m]));
                    }
                    answer[i,m] = anyDiffers;
                }
            }
            return answer;
        }

        /// <summary>
        /// True if any element of b differs from a.
        /// </summary>
        public static bool OrNE(int a, bool[] b)
        {
            // An empty vector returns false.
            if ((b.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[b.Length - 1]));
            for (int m = b.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from b.
        /// </summary>
        public static bool OrNE(int[] a, bool b)
        {
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1],b));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from the matching element of b.
        /// </summary>
        public static bool OrNE(int[] a, bool[] b)
        {
            // Vectors of different lengths throw.
            if ((a.Length != b.Length))
            {
                throw new Exception("The length of a and b must match.");
            }
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1], b[b.Length - 1]));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True for each column of b in which any element differs from a.
        /// </summary>
        public static bool[] OrNE(int a, bool[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            bool[] answer = new bool[mLast];
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                // The same edge case as the other scalar-with-matrix forms applies.
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from b.
        /// </summary>
        public static bool[] OrNE(int[,] a, bool b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            bool[] answer = new bool[iLast];
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,mLast - 1],b));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,m],b));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each column of b in which any element differs from the matching element of a.
        /// </summary>
        public static bool[] OrNE(int[] a, bool[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            // The number of rows in b must equal the length of a.
            if ((a.Length != iLast))
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] answer = new bool[mLast];
            if ((a.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[iLast - 1],b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i],b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from the matching element of b.
        /// </summary>
        public static bool[] OrNE(int[,] a, bool[] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            // The number of columns in a must equal the length of b.
            if ((mLast != b.Length))
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] answer = new bool[iLast];
            if ((b.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast - 1],b[mLast - 1]));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,m],b[m]));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// Inner product of a and b, with NE as the product and Or as the sum.
        /// </summary>
        public static bool[,] OrNE(int[,] a, bool[,] b)
        {
            int iLast1;
            int mLast1;
            GetMatBounds(a, out iLast1, out mLast1);
            int iLast2;
            int mLast2;
            GetMatBounds(b, out iLast2, out mLast2);
            // The inner dimensions must agree.
            if ((mLast1 != iLast2))
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int iLast = iLast1;
            int mLast = mLast2;
            bool[,] answer = new bool[iLast, mLast];
            // An empty inner dimension gives an all-false result.
            if ((mLast1 == 0))
            {
                for (int i=0; i < iLast; i++)
                {
                    for (int m=0; m < mLast; m++)
                    {
                        answer[i,m] = false;
                    }
                }
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                for (int m=0; m < mLast; m++)
                {
                    bool anyDiffers = false;
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast1 - 1],b[mLast1 - 1,m]));
                    for (int j=mLast1-2; j >= 0; j--)
                    {
                        anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,j],b[j,m]));
                    }
                    answer[i,m] = anyDiffers;
                }
            }
            return answer;
        }

        /// <summary>
        /// True if any element of b differs from a.
        /// </summary>
        public static bool OrNE(bool a, int[] b)
        {
            // An empty vector returns false.
            if ((b.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[b.Length - 1]));
            for (int m = b.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from b.
        /// </summary>
        public static bool OrNE(bool[] a, int b)
        {
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1],b));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from the matching element of b.
        /// </summary>
        public static bool OrNE(bool[] a, int[] b)
        {
            // Vectors of different lengths throw.
            if ((a.Length != b.Length))
            {
                throw new Exception("The length of a and b must match.");
            }
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1], b[b.Length - 1]));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True for each column of b in which any element differs from a.
        /// </summary>
        public static bool[] OrNE(bool a, int[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            bool[] answer = new bool[mLast];
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from b.
        /// </summary>
        public static bool[] OrNE(bool[,] a, int b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            bool[] answer = new bool[iLast];
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,mLast - 1],b));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,m],b));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each column of b in which any element differs from the matching element of a.
        /// </summary>
        public static bool[] OrNE(bool[] a, int[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            // The number of rows in b must equal the length of a.
            if ((a.Length != iLast))
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] answer = new bool[mLast];
            if ((a.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[iLast - 1],b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i],b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from the matching element of b.
        /// </summary>
        public static bool[] OrNE(bool[,] a, int[] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            // The number of columns in a must equal the length of b.
            if ((mLast != b.Length))
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] answer = new bool[iLast];
            if ((b.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast - 1],b[mLast - 1]));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,m],b[m]));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// Inner product of a and b, with NE as the product and Or as the sum.
        /// </summary>
        public static bool[,] OrNE(bool[,] a, int[,] b)
        {
            int iLast1;
            int mLast1;
            GetMatBounds(a, out iLast1, out mLast1);
            int iLast2;
            int mLast2;
            GetMatBounds(b, out iLast2, out mLast2);
            // The inner dimensions must agree.
            if ((mLast1 != iLast2))
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int iLast = iLast1;
            int mLast = mLast2;
            bool[,] answer = new bool[iLast, mLast];
            if ((mLast1 == 0))
            {
                for (int i=0; i < iLast; i++)
                {
                    for (int m=0; m < mLast; m++)
                    {
                        answer[i,m] = false;
                    }
                }
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                for (int m=0; m < mLast; m++)
                {
                    bool anyDiffers = false;
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast1 - 1],b[mLast1 - 1,m]));
                    for (int j=mLast1-2; j >= 0; j--)
                    {
                        anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,j],b[j,m]));
                    }
                    answer[i,m] = anyDiffers;
                }
            }
            return answer;
        }

        /// <summary>
        /// True if any element of b differs from a.
        /// </summary>
        public static bool OrNE(char a, char[] b)
        {
            // An empty char array returns false.
            if ((b.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[b.Length - 1]));
            for (int m = b.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a,b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from b.
        /// </summary>
        public static bool OrNE(char[] a, char b)
        {
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1],b));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True if any element of a differs from the matching element of b.
        /// </summary>
        public static bool OrNE(char[] a, char[] b)
        {
            // The arrays are compared by position, so their lengths must match. Strings of
            // different lengths reach this check through the string overloads.
            if ((a.Length != b.Length))
            {
                throw new Exception("The length of a and b must match.");
            }
            if ((a.Length == 0))
            {
                return false;
            }
            bool anyDiffers = false;
            anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[a.Length - 1], b[b.Length - 1]));
            for (int m = a.Length - 2; m >= 0; m--)
            {
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[m],b[m]));
            }
            return anyDiffers;
        }

        /// <summary>
        /// True for each column of b in which any element differs from a.
        /// </summary>
        public static bool[] OrNE(char a, char[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            bool[] answer = new bool[mLast];
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                // Each column of b is tested against the char scalar.
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a,b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from b.
        /// </summary>
        public static bool[] OrNE(char[,] a, char b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            bool[] answer = new bool[iLast];
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,mLast - 1],b));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers,SharpArrays.NE(a[i,m],b));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each column of b in which any element differs from the matching element of a.
        /// </summary>
        public static bool[] OrNE(char[] a, char[,] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(b, out iLast, out mLast);
            // The number of rows in b must equal the length of a.
            if ((a.Length != iLast))
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] answer = new bool[mLast];
            if ((a.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int m=0; m < mLast; m++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[iLast - 1],b[iLast - 1,m]));
                for (int i=iLast-2; i >= 0; i--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i],b[i,m]));
                }
                answer[m] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// True for each row of a in which any element differs from the matching element of b.
        /// </summary>
        public static bool[] OrNE(char[,] a, char[] b)
        {
            int iLast;
            int mLast;
            GetMatBounds(a, out iLast, out mLast);
            // The number of columns in a must equal the length of b.
            if ((mLast != b.Length))
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] answer = new bool[iLast];
            if ((b.Length == 0))
            {
                for (int r=0; r < answer.Length; r++) answer[r] = false;
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                bool anyDiffers = false;
                anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast - 1],b[mLast - 1]));
                for (int m=mLast-2; m >= 0; m--)
                {
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,m],b[m]));
                }
                answer[i] = anyDiffers;
            }
            return answer;
        }

        /// <summary>
        /// Inner product of a and b, with NE as the product and Or as the sum.
        /// </summary>
        public static bool[,] OrNE(char[,] a, char[,] b)
        {
            int iLast1;
            int mLast1;
            GetMatBounds(a, out iLast1, out mLast1);
            int iLast2;
            int mLast2;
            GetMatBounds(b, out iLast2, out mLast2);
            // The inner dimensions must agree.
            if ((mLast1 != iLast2))
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int iLast = iLast1;
            int mLast = mLast2;
            bool[,] answer = new bool[iLast, mLast];
            if ((mLast1 == 0))
            {
                for (int i=0; i < iLast; i++)
                {
                    for (int m=0; m < mLast; m++)
                    {
                        answer[i,m] = false;
                    }
                }
                return answer;
            }
            for (int i=0; i < iLast; i++)
            {
                for (int m=0; m < mLast; m++)
                {
                    bool anyDiffers = false;
                    anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,mLast1 - 1],b[mLast1 - 1,m]));
                    for (int j=mLast1-2; j >= 0; j--)
                    {
                        anyDiffers = SharpArrays.Or(anyDiffers, SharpArrays.NE(a[i,j],b[j,m]));
                    }
                    answer[i,m] = anyDiffers;
                }
            }
            return answer;
        }

        // The following overloads convert strings to char arrays and then
        // call the 'char' based overloads.

        public static bool OrNE(char a, string b)
        {
            // An empty string becomes an empty array and so returns false. A null string throws on
            // ToCharArray.
            return SharpArrays.OrNE(a,b.ToCharArray());
        }

        public static bool OrNE(string a, char b)
        {
            return SharpArrays.OrNE(a.ToCharArray(), b);
        }

        /// <summary>
        /// Strings of unequal length throw in the char[] overload, not here. Two empty strings give
        /// false.
        /// </summary>
        public static bool OrNE(string a, string b)
        {
            return SharpArrays.OrNE(a.ToCharArray(), b.ToCharArray());
        }

        public static bool OrNE(string a, char[] b)
        {
            return SharpArrays.OrNE(a.ToCharArray(), b);
        }

        public static bool OrNE(char[] a, string b)
        {
            return SharpArrays.OrNE(a, b.ToCharArray());
        }


        /// <summary>
        /// Compute the cumulative sum of the data.
        /// </summary>
        /// <param name="data">Data is scalar, so returns data.</param>
        /// <returns>The scan of the data, which is data.</returns>
        public static int SumScan(int data)
        {
            // A single value is its own running sum.
            return data;
        }

        /// <summary>
        /// Compute the cumulative sum of the data.
        /// Step 0. If the number of items in data is 0, then answer is vector(0).
        /// Step 1. If the number of items in data is 1, the first item in answer is
        /// the sum of the first item in data and zero. End.
        /// Step 2. Allocate the first item in answer as the first item in data.
        /// Step 3. For each of the remaining items in data,
        /// 3.1 accumulate into the running sum,
        /// 3.2 allocate the items in the answer.
        /// </summary>
        /// <param name="data">The data to scan.</param>
        /// <returns>The cumulative sums.</returns>
        public static int[] SumScan(int[] data)
        {
            if (data.Length==0)
            {
                return new int[0];
            }
            else if (data.Length==1)
            {
                int[] answer = new int[1];
                // Adding zero routes the single element through Plus, just as longer inputs do, so
                // any behaviour of Plus applies here too.
                answer[0] = SharpArrays.Plus(0, data[0]);
                return answer;
            }
            else
            {
                int[] answer = new int[data.Length];
                // The first element seeds the sum as it is, without going through Plus. Only the
                // later elements are added with Plus.
                int sum = data[0];
                answer[0] = sum;
                for (int i = 1; i < data.Length; i++)
                {
                    // Example: 3, 1, 4 gives 3, 4, 8. Any overflow follows whatever Plus does with
                    // int.
                    sum = SharpArrays.Plus(sum,data[i]);
                    answer[i] = sum;
                }
                return answer;
            }
        }

        /// <summary>
        /// compute the prefix sums along the rows of the given array
        /// Step 0. if the dimensions of data are zero, then make the answer
        /// the same size and return.
        /// Step 1. If there is one column, return the Plus of each row of
        /// data with zero.
        /// Step 2. Otherwise: reserve the answer.
        /// Step 3. For each row in data,
        /// prefix with the value in the first column;
        /// for each following column in data,
        /// sum the current with the previous,
        /// allocate it to the answer.
        /// </summary>
        /// <param name="data">The data to scan.</param>
        /// <returns>The cumulative sums.</returns>
        public static int[,] SumScan(int[,] data)
        {
            int iLast;
            int mLast;
            GetMatBounds(data, out iLast, out mLast);
            // Either dimension being zero returns an empty matrix of the same shape, so callers
            // always get back the shape they passed in.
            if (((mLast == 0) || (iLast == 0)))
            {
                return new int[iLast,mLast];
            }
            int[,] answer = new int[iLast,mLast];
            // A single column holds only its own value, so each row is just passed through Plus
            // with zero.
            if ((mLast == 1))
            {
                for (int i=0; i < iLast; i++)
                {
                    answer[i,0] = SharpArrays.Plus(0,data[i,0]);
                }
            }
            else
            {
                for (int i=0; i < iLast; i++)
                {
                    // Each row starts its sum fresh, so totals never carry from one row into the
                    // next.
                    int sum = data[i,0];
                    answer[i,0] = sum;
                    for (int m=1; m < mLast; m++)
                    {
                        // Example: the row 1, 2, 3 becomes 1, 3, 6.
                        sum = SharpArrays.Plus(sum,data[i,m]);
                        answer[i,m] = sum;
                    }
                }
            }
            return answer;
        }

        /// <summary>
        /// compute the prefix sums along the columns of the given array
        /// Step 0. if the dimensions of data are zero, then make the answer
        /// the same size and return.
        /// Step 1. If there is one row, return the Plus of each column of
        /// data with zero.
        /// Step 2. Otherwise: reserve the answer.
        /// Step 3. For each column in data,
        /// prefix with the value in the first row of the column;
        /// for each following row in data,
        /// sum the current with the previous,
        /// allocate it to the answer.
        /// </summary>
        /// <param name="data">The data to scan.</param>
        /// <returns>The cumulative sums.</returns>
        public static int[,] SumScanFirst(int[,] data)
        {
            int iLast;
            int mLast;
            GetMatBounds(data, out iLast, out mLast);
            // An empty dimension returns an empty matrix of the same shape.
            if ((mLast == 0) || (iLast == 0))
            {
                return new int[iLast,mLast];
            }
            int[,] answer = new int[iLast,mLast];
            // With a single row, each column is just passed through Plus with zero.
            if ((iLast == 1))
            {
                for (int m=0; m < mLast; m++)
                {
                    answer[0,m] = SharpArrays.Plus(0,data[0,m]);
                }
            }
            else
            {
                for (int m=0; m < mLast; m++)
                {
                    // This version scans down columns, not along rows, so each column starts its
                    // own sum.
                    int sum = data[0,m];
                    answer[0,m] = sum;
                    for (int i=1; i < iLast; i++)
                    {
                        // Example: the column 2, 5, 1 becomes 2, 7, 8.
                        sum = SharpArrays.Plus(sum, data[i,m]);
                        answer[i,m] = sum;
                    }
                }
            }
            return answer;
        }

        /// <summary>
        /// Computes the cumulative sum of the input, where the input is double.
        ///
        /// Because the input is scalar, it is returned as it is.
        /// </summary>
        /// <param name="data">Data is scalar, so returns data.</param>
        /// <returns>The scan of the data, which is data.</returns>
        public static double SumScan(double data)
        {
            return data;
        }

        /// <summary>
        /// Computes the cumulative sum of the input, where the input and output
        /// are vectors of double.
        /// Step 0. If the number of items in data is 0, then answer is vector(0).
        /// Step 1. If the number of items in data is 1, the first item in answer is
        /// the sum of the first item in data and zero. End.
        /// Step 2. Allocate the first item in answer as the first item in data.
        /// Step 3. For each of the remaining items in data,
        /// 3.1 accumulate into the running sum,
        /// 3.2 allocate the items in the answer.
        /// </summary>
        /// <param name="data">The data to scan.</param>
        /// <returns>The cumulative sums.</returns>
        public static double[] SumScan(double[] data)
        {
            if (data.Length==0)
            {
                return new double[0];
            }
            else if (data.Length==1)
            {
                double[] answer = new double[1];
                // The single double is passed through Plus with zero, so its result is whatever
                // Plus gives for 0 + x.
                answer[0] = SharpArrays.Plus(0, data[0]);
                return answer;
            }
            else
            {
                double[] answer = new double[data.Length];
                // The first element is taken as the seed as it is.
                double sum = data[0];
                answer[0] = sum;
                for (int i = 1; i < data.Length; i++)
                {
                    // Sums build up in order from left to right. With doubles, rounding depends on
                    // that order.
                    sum = SharpArrays.Plus(sum,data[i]);
                    answer[i] = sum;
                }
                return answer;
            }
        }

        /// <summary>
        /// compute the prefix sums along the rows of the given array
        /// Step 0. if the dimensions of data are zero, then make the answer
        /// the same size and return.
        /// Step 1. If there is one column, return the Plus of each row of
        /// data with zero.
        /// Step 2. Otherwise: reserve the answer.
        /// Step 3. For each row in data,
        /// prefix with the value in the first column;
        /// for each following column in data,
        /// sum the current with the previous,
        /// allocate it to the answer.
        /// </summary>
        /// <param name="data">The data to scan.</param>
        /// <returns>The cumulative sums.</returns>
        public static double[,] SumScan(double[,] data)
        {
            int iLast;
            int mLast;
            GetMatBounds(data, out iLast, out mLast);
            // A zero-sized dimension returns an empty matrix with the same shape.
            if (((mLast == 0) || (iLast == 0)))
            {
                return new double[iLast,mLast];
            }
            double[,] answer = new double[iLast,mLast];
            // A single column is passed through Plus with zero, row by row.
            if ((mLast == 1))
            {
                for (int i=0; i < iLast; i++)
                {
                    answer[i,0] = SharpArrays.Plus(0,data[i,0]);
                }
            }
            else
            {
                for (int i=0; i < iLast; i++)
                {
                    // Each row's running sum starts at its first column, and the sums run along
                    // the row.
                    double sum = data[i,0];
                    answer[i,0] = sum;
                    for (int m=1; m < mLast; m++)
                    {
                        sum = SharpArrays.Plus(sum,data[i,m]);
                        answer[i,m] = sum;
                    }
                }
            }
            return answer;
        }
    }
}
