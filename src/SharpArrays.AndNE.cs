/*
 * Reduces scalars, arrays, matrices and strings to bool results by passing element pairs to EQ (in
 * the AndEQ overloads) or NE (in the AndNE overloads) and folding the answers through And, seeded
 * with true. Scalar-with-vector and vector-with-vector forms return one bool. Forms with one
 * matrix return one bool per row or per column. Matrix-with-matrix forms pair row k of a with
 * column m of b, as in a matrix product, giving a grid of rows-of-a by columns-of-b. Every fold
 * walks from the last index down to 0. Matrix dimensions come from GetMatBounds, and the methods
 * read and write no fields.
 */
namespace Garvirel
{
    using System;

    internal sealed partial class SharpArrays
    {
        /// <summary>
        /// Reduces each row of a against b: result[i] folds EQ(a[i, j], b[j]) over every column j.
        /// Example: a of 2×3 with b of length 3 gives a length-2 result, and each entry folds three
        /// pairs.
        /// </summary>
        public static bool[] AndEQ(int[,] a, bool[] b)
        {
            int row;
            int col;
            // GetMatBounds fills row and col, and the rest of the method uses them as the row
            // count and column count of a.
            GetMatBounds(a, out row, out col);
            // The length check runs before the empty case, so a 3×2 matrix with an empty b throws
            // instead of returning trues.
            if (col != b.Length)
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] result = new bool[row];
            // With zero columns there are no pairs to fold, so every row gets true. A 4×0 matrix
            // with an empty b yields four trues. Returning here also keeps col - 1, which would be
            // -1, from being used as an index.
            if (b.Length == 0)
            {
                for (int counter = 0; counter < result.Length; counter++)
                {
                    result[counter] = true;
                }
                return result;
            }
            for (int i = 0; i < row; i++)
            {
                // The fold is seeded by passing true and the last column's EQ result to And, so
                // the loop below starts at col - 2. For col = 1 the loop body never runs and this
                // single pair decides the row.
                bool flag = And(true, EQ(a[i, col - 1], b[col - 1]));
                // Columns are walked from right to left. Both arguments of And are evaluated
                // before the call, so EQ runs for every column whatever the earlier results were.
                for (int j = col - 2; j >= 0; j--)
                {
                    flag = And(flag, EQ(a[i, j], b[j]));
                }
                result[i] = flag;
            }
            return result;
        }

        /// <summary>
        /// Pairs row k of a with column m of b in the shape of a matrix product, but each cell
        /// folds EQ results through And. Example: a of 2×3 and b of 3×4 give a 2×4 result, and cell
        /// [1, 2] folds a[1, n] with b[n, 2] for n = 2, 1, 0.
        /// </summary>
        public static bool[,] AndEQ(int[,] a, bool[,] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            int num3;
            int num4;
            // The bounds of b are read separately. num3 must equal num2, the column count of a,
            // and num4 becomes the result width.
            GetMatBounds(b, out num3, out num4);
            if (num2 != num3)
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int length = num;
            int num6 = num4;
            bool[,] flagArray = new bool[length, num6];
            // A shared dimension of zero leaves every cell with nothing to fold, so the whole
            // length×num6 grid is filled with true. A 5×0 by 0×3 call returns a 5×3 all-true
            // matrix. The result is allocated before this branch, so both paths return the same
            // shape.
            if (num2 == 0)
            {
                for (int i = 0; i < length; i++)
                {
                    for (int j = 0; j < num6; j++)
                    {
                        flagArray[i, j] = true;
                    }
                }
                return flagArray;
            }
            for (int k = 0; k < length; k++)
            {
                for (int m = 0; m < num6; m++)
                {
                    // Each cell is seeded from the last shared index num2 - 1, and the inner loop
                    // continues down to 0.
                    bool flag = And(true, EQ(a[k, num2 - 1], b[num2 - 1, m]));
                    for (int n = num2 - 2; n >= 0; n--)
                    {
                        flag = And(flag, EQ(a[k, n], b[n, m]));
                    }
                    flagArray[k, m] = flag;
                }
            }
            return flagArray;
        }

        /// <summary>
        /// Folds EQ(a, b[i]) over every element of b into one bool, last element first. An empty b
        /// returns true without calling EQ or And.
        /// </summary>
        public static bool AndEQ(bool a, int[] b)
        {
            if (b.Length == 0)
            {
                return true;
            }
            // Seeding with the last element means a one-element b produces And(true, EQ(a, b[0]))
            // and the loop is skipped.
            bool flag = And(true, EQ(a, b[b.Length - 1]));
            for (int i = b.Length - 2; i >= 0; i--)
            {
                flag = And(flag, EQ(a, b[i]));
            }
            return flag;
        }

        /// <summary>
        /// Counterpart of the scalar-first form with the array on the left. Each a[i] is passed to
        /// EQ ahead of b, so EQ receives its arguments in the order the caller gave them.
        /// </summary>
        public static bool AndEQ(bool[] a, int b)
        {
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, EQ(a[a.Length - 1], b));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, EQ(a[i], b));
            }
            return flag;
        }

        /// <summary>
        /// Pairs a[i] with b[i] position by position and folds all the results into one bool.
        /// </summary>
        public static bool AndEQ(bool[] a, int[] b)
        {
            // Lengths are compared before the empty test, so {} against {3} throws, while two
            // empty arrays return true.
            if (a.Length != b.Length)
            {
                throw new Exception("The length of a and b must match.");
            }
            if (a.Length == 0)
            {
                return true;
            }
            // a.Length and b.Length are equal at this point, so both indices address the same last
            // position.
            bool flag = And(true, EQ(a[a.Length - 1], b[b.Length - 1]));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, EQ(a[i], b[i]));
            }
            return flag;
        }

        /// <summary>
        /// Produces one bool per column of b by folding EQ(a, b[j, i]) up that column, from the
        /// bottom row to row 0. A 3×4 b gives a length-4 result.
        /// </summary>
        public static bool[] AndEQ(bool a, int[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            // The result is sized by the column count, so a b with zero columns returns an empty
            // array without reading any element.
            bool[] flagArray = new bool[num2];
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, EQ(a, b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, EQ(a, b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Produces one bool per row of a by folding EQ(a[i, j], b) across that row, from the last
        /// column to column 0. A 2×5 a gives a length-2 result.
        /// </summary>
        public static bool[] AndEQ(bool[,] a, int b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            bool[] flagArray = new bool[num];
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, EQ(a[i, num2 - 1], b));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, EQ(a[i, j], b));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Treats a as a column: result[i] folds EQ(a[j], b[j, i]) over the rows j of column i of
        /// b, so the result has one entry per column of b.
        /// </summary>
        public static bool[] AndEQ(bool[] a, int[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            // a must supply one value per row of b. For b of 3×2, a needs length 3 and the result
            // has length 2.
            if (a.Length != num)
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] flagArray = new bool[num2];
            // With no rows there is nothing to fold, so every column reports true. An empty a with
            // a 0×4 b returns four trues.
            if (a.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num2; i++)
            {
                // Seeded from the bottom row num - 1. The inner loop then climbs to row 0.
                bool flag = And(true, EQ(a[num - 1], b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, EQ(a[j], b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Row-wise reduction like the int-matrix and bool-vector form, with the element types
        /// swapped: a[i, j] is paired with b[j], and each row folds to one bool.
        /// </summary>
        public static bool[] AndEQ(bool[,] a, int[] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            if (num2 != b.Length)
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] flagArray = new bool[num];
            // Zero columns fill the length-num result with true, and the method returns before
            // num2 - 1 is used as an index.
            if (b.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, EQ(a[i, num2 - 1], b[num2 - 1]));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, EQ(a[i, j], b[j]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Matrix-with-matrix form for bool[,] and int[,]. Cell [k, m] folds EQ(a[k, n], b[n, m])
        /// over the shared index n, giving a num×num4 result.
        /// </summary>
        public static bool[,] AndEQ(bool[,] a, int[,] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            int num3;
            int num4;
            GetMatBounds(b, out num3, out num4);
            if (num2 != num3)
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int length = num;
            int num6 = num4;
            bool[,] flagArray = new bool[length, num6];
            // An empty shared dimension makes every cell true while keeping the row count of a and
            // the column count of b.
            if (num2 == 0)
            {
                for (int i = 0; i < length; i++)
                {
                    for (int j = 0; j < num6; j++)
                    {
                        flagArray[i, j] = true;
                    }
                }
                return flagArray;
            }
            for (int k = 0; k < length; k++)
            {
                for (int m = 0; m < num6; m++)
                {
                    bool flag = And(true, EQ(a[k, num2 - 1], b[num2 - 1, m]));
                    for (int n = num2 - 2; n >= 0; n--)
                    {
                        flag = And(flag, EQ(a[k, n], b[n, m]));
                    }
                    flagArray[k, m] = flag;
                }
            }
            return flagArray;
        }

        /// <summary>
        /// Folds EQ(a, b[i]) over the characters of b into one bool. AndEQ(char, string) routes
        /// here after converting its string.
        /// </summary>
        public static bool AndEQ(char a, char[] b)
        {
            if (b.Length == 0)
            {
                return true;
            }
            bool flag = And(true, EQ(a, b[b.Length - 1]));
            for (int i = b.Length - 2; i >= 0; i--)
            {
                flag = And(flag, EQ(a, b[i]));
            }
            return flag;
        }

        /// <summary>
        /// Character-array-first counterpart, reached from AndEQ(string, char) once the string is
        /// an array. An empty array returns true.
        /// </summary>
        public static bool AndEQ(char[] a, char b)
        {
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, EQ(a[a.Length - 1], b));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, EQ(a[i], b));
            }
            return flag;
        }

        /// <summary>
        /// Position-wise fold over two char arrays. The string-string, string-char[] and
        /// char[]-string overloads all end here, so their length check and exception come from this
        /// method. Example: "ab" against "abc" throws, and "" against "" returns true.
        /// </summary>
        public static bool AndEQ(char[] a, char[] b)
        {
            if (a.Length != b.Length)
            {
                throw new Exception("The length of a and b must match.");
            }
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, EQ(a[a.Length - 1], b[b.Length - 1]));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, EQ(a[i], b[i]));
            }
            return flag;
        }

        /// <summary>
        /// Returns one bool per column of the char matrix b, each the fold of EQ(a, b[j, i]) over
        /// rows j from the bottom up.
        /// </summary>
        public static bool[] AndEQ(char a, char[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            bool[] flagArray = new bool[num2];
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, EQ(a, b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, EQ(a, b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Returns one bool per row of the char matrix a, folding EQ(a[i, j], b) across the columns
        /// from right to left.
        /// </summary>
        public static bool[] AndEQ(char[,] a, char b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            bool[] flagArray = new bool[num];
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, EQ(a[i, num2 - 1], b));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, EQ(a[i, j], b));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Column-wise fold: result[i] combines EQ(a[j], b[j, i]) over all rows j, after checking
        /// that a has one char per row of b.
        /// </summary>
        public static bool[] AndEQ(char[] a, char[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            if (a.Length != num)
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] flagArray = new bool[num2];
            if (a.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, EQ(a[num - 1], b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, EQ(a[j], b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Row-wise fold of a char matrix against a char vector whose length equals the column
        /// count. Zero columns yield one true per row.
        /// </summary>
        public static bool[] AndEQ(char[,] a, char[] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            if (num2 != b.Length)
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] flagArray = new bool[num];
            if (b.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, EQ(a[i, num2 - 1], b[num2 - 1]));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, EQ(a[i, j], b[j]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Product-shaped fold over two char matrices: result[k, m] reflects row k of a against
        /// column m of b.
        /// </summary>
        public static bool[,] AndEQ(char[,] a, char[,] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            int num3;
            int num4;
            GetMatBounds(b, out num3, out num4);
            if (num2 != num3)
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int length = num;
            int num6 = num4;
            bool[,] flagArray = new bool[length, num6];
            // With num2 == 0 the nested loops set every cell to true, and the method returns
            // without calling EQ.
            if (num2 == 0)
            {
                for (int i = 0; i < length; i++)
                {
                    for (int j = 0; j < num6; j++)
                    {
                        flagArray[i, j] = true;
                    }
                }
                return flagArray;
            }
            for (int k = 0; k < length; k++)
            {
                for (int m = 0; m < num6; m++)
                {
                    bool flag = And(true, EQ(a[k, num2 - 1], b[num2 - 1, m]));
                    for (int n = num2 - 2; n >= 0; n--)
                    {
                        flag = And(flag, EQ(a[k, n], b[n, m]));
                    }
                    flagArray[k, m] = flag;
                }
            }
            return flagArray;
        }

        /// <summary>
        /// Converts b to a new char array and delegates to AndEQ(char, char[]), so an empty string
        /// gives true. Calling ToCharArray on a null b throws NullReferenceException before the
        /// delegate runs.
        /// </summary>
        public static bool AndEQ(char a, string b)
        {
            return AndEQ(a, b.ToCharArray());
        }

        /// <summary>
        /// Converts a to a char array and reuses the array-first overload. "aaa" with 'a' folds
        /// three EQ results.
        /// </summary>
        public static bool AndEQ(string a, char b)
        {
            return AndEQ(a.ToCharArray(), b);
        }

        /// <summary>
        /// Both strings become char arrays, and the position-wise overload does the work, including
        /// the length check that throws on unequal lengths.
        /// </summary>
        public static bool AndEQ(string a, string b)
        {
            return AndEQ(a.ToCharArray(), b.ToCharArray());
        }

        /// <summary>
        /// Only a is converted, and b is passed through as given.
        /// </summary>
        public static bool AndEQ(string a, char[] b)
        {
            return AndEQ(a.ToCharArray(), b);
        }

        /// <summary>
        /// b is converted. The lengths must still match, or the char[] overload throws.
        /// </summary>
        public static bool AndEQ(char[] a, string b)
        {
            return AndEQ(a, b.ToCharArray());
        }

        /// <summary>
        /// Same shape of reduction as the scalar-vector AndEQ forms, but each element goes through
        /// NE: NE(a, b[i]) for every i, folded through And from the last index to 0. An empty b
        /// returns true.
        /// </summary>
        public static bool AndNE(int a, int[] b)
        {
            if (b.Length == 0)
            {
                return true;
            }
            // For b = {x0, x1, x2} the calls run NE(a, x2), then NE(a, x1), then NE(a, x0), and
            // each result is passed into And with the running flag.
            bool flag = And(true, NE(a, b[b.Length - 1]));
            for (int i = b.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a, b[i]));
            }
            return flag;
        }

        /// <summary>
        /// Array-left counterpart: NE receives each a[i] as its first argument and b as its second.
        /// </summary>
        public static bool AndNE(int[] a, int b)
        {
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a[a.Length - 1], b));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b));
            }
            return flag;
        }

        /// <summary>
        /// Position-wise NE fold over two int arrays of equal length. {} with {} gives true, and
        /// {1} with {} throws.
        /// </summary>
        public static bool AndNE(int[] a, int[] b)
        {
            if (a.Length != b.Length)
            {
                throw new Exception("The length of a and b must match.");
            }
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a[a.Length - 1], b[b.Length - 1]));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b[i]));
            }
            return flag;
        }

        /// <summary>
        /// Column-wise reduction with a scalar: column i of b yields the fold of NE(a, b[j, i])
        /// over rows j = num - 1 down to 0.
        /// </summary>
        public static bool[] AndNE(int a, int[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            // The result length equals the column count from GetMatBounds, so each entry stands
            // for one column.
            bool[] flagArray = new bool[num2];
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, NE(a, b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a, b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Row-wise reduction with a scalar. A 3×2 a gives three flags, and each folds NE(a[i, 1],
        /// b) and then NE(a[i, 0], b).
        /// </summary>
        public static bool[] AndNE(int[,] a, int b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            bool[] flagArray = new bool[num];
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, NE(a[i, num2 - 1], b));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[i, j], b));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// a lines up with the rows of b, and each column of b is reduced against the whole of a. a
        /// of length 2 with b of 2×3 gives three flags.
        /// </summary>
        public static bool[] AndNE(int[] a, int[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            if (a.Length != num)
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] flagArray = new bool[num2];
            // An empty a, and so zero rows in b, leaves each column with no pairs, so all num2
            // entries are set to true.
            if (a.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, NE(a[num - 1], b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[j], b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Row i of a is matched element by element against b and folded into result[i].
        /// </summary>
        public static bool[] AndNE(int[,] a, int[] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            if (num2 != b.Length)
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] flagArray = new bool[num];
            if (b.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, NE(a[i, num2 - 1], b[num2 - 1]));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[i, j], b[j]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Product-shaped NE fold over two int matrices. The column count of a must equal the row
        /// count of b, and the result is rows-of-a by columns-of-b.
        /// </summary>
        public static bool[,] AndNE(int[,] a, int[,] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            int num3;
            int num4;
            GetMatBounds(b, out num3, out num4);
            if (num2 != num3)
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int length = num;
            int num6 = num4;
            bool[,] flagArray = new bool[length, num6];
            // A shared length of zero returns an all-true grid. With one shared column, each cell
            // is And(true, NE(a[k, 0], b[0, m])) and the inner loop never runs.
            if (num2 == 0)
            {
                for (int i = 0; i < length; i++)
                {
                    for (int j = 0; j < num6; j++)
                    {
                        flagArray[i, j] = true;
                    }
                }
                return flagArray;
            }
            for (int k = 0; k < length; k++)
            {
                for (int m = 0; m < num6; m++)
                {
                    bool flag = And(true, NE(a[k, num2 - 1], b[num2 - 1, m]));
                    for (int n = num2 - 2; n >= 0; n--)
                    {
                        flag = And(flag, NE(a[k, n], b[n, m]));
                    }
                    flagArray[k, m] = flag;
                }
            }
            return flagArray;
        }

        /// <summary>
        /// An int scalar against double elements. This method passes both values to NE as they are,
        /// without converting them.
        /// </summary>
        public static bool AndNE(int a, double[] b)
        {
            if (b.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a, b[b.Length - 1]));
            for (int i = b.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a, b[i]));
            }
            return flag;
        }

        /// <summary>
        /// An int array against one double. An empty a gives true.
        /// </summary>
        public static bool AndNE(int[] a, double b)
        {
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a[a.Length - 1], b));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b));
            }
            return flag;
        }

        /// <summary>
        /// Equal-length int and double arrays paired by index. The length check comes before the
        /// empty check.
        /// </summary>
        public static bool AndNE(int[] a, double[] b)
        {
            if (a.Length != b.Length)
            {
                throw new Exception("The length of a and b must match.");
            }
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a[a.Length - 1], b[b.Length - 1]));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b[i]));
            }
            return flag;
        }

        /// <summary>
        /// Per-column fold of an int scalar against a double matrix. The result has one entry per
        /// column of b.
        /// </summary>
        public static bool[] AndNE(int a, double[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            bool[] flagArray = new bool[num2];
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, NE(a, b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a, b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Per-row fold of an int matrix against one double. A matrix with zero rows returns an
        /// empty array.
        /// </summary>
        public static bool[] AndNE(int[,] a, double b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            bool[] flagArray = new bool[num];
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, NE(a[i, num2 - 1], b));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[i, j], b));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// An int vector run down the rows of a double matrix, giving one flag per column. a must
        /// have as many entries as b has rows.
        /// </summary>
        public static bool[] AndNE(int[] a, double[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            if (a.Length != num)
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] flagArray = new bool[num2];
            if (a.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, NE(a[num - 1], b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[j], b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Rows of an int matrix against a double vector. The length of b must equal the column
        /// count of a, and an empty b yields all-true rows.
        /// </summary>
        public static bool[] AndNE(int[,] a, double[] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            if (num2 != b.Length)
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] flagArray = new bool[num];
            if (b.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, NE(a[i, num2 - 1], b[num2 - 1]));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[i, j], b[j]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Form for an int matrix with a double matrix. The shared dimension, the columns of a and
        /// the rows of b, is checked before the result is allocated.
        /// </summary>
        public static bool[,] AndNE(int[,] a, double[,] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            int num3;
            int num4;
            GetMatBounds(b, out num3, out num4);
            if (num2 != num3)
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int length = num;
            int num6 = num4;
            bool[,] flagArray = new bool[length, num6];
            if (num2 == 0)
            {
                for (int i = 0; i < length; i++)
                {
                    for (int j = 0; j < num6; j++)
                    {
                        flagArray[i, j] = true;
                    }
                }
                return flagArray;
            }
            for (int k = 0; k < length; k++)
            {
                for (int m = 0; m < num6; m++)
                {
                    bool flag = And(true, NE(a[k, num2 - 1], b[num2 - 1, m]));
                    for (int n = num2 - 2; n >= 0; n--)
                    {
                        flag = And(flag, NE(a[k, n], b[n, m]));
                    }
                    flagArray[k, m] = flag;
                }
            }
            return flagArray;
        }

        /// <summary>
        /// A double scalar with int elements. The scalar is always the first argument to NE.
        /// </summary>
        public static bool AndNE(double a, int[] b)
        {
            if (b.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a, b[b.Length - 1]));
            for (int i = b.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a, b[i]));
            }
            return flag;
        }

        /// <summary>
        /// A double array with an int scalar. A one-element array skips the loop, because the seed
        /// already covers index 0.
        /// </summary>
        public static bool AndNE(double[] a, int b)
        {
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a[a.Length - 1], b));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b));
            }
            return flag;
        }

        /// <summary>
        /// Index-wise double and int fold. Unequal lengths throw System.Exception with the same
        /// message as the other vector pairs.
        /// </summary>
        public static bool AndNE(double[] a, int[] b)
        {
            if (a.Length != b.Length)
            {
                throw new Exception("The length of a and b must match.");
            }
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a[a.Length - 1], b[b.Length - 1]));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b[i]));
            }
            return flag;
        }

        /// <summary>
        /// Column-wise fold with a double scalar. A b with zero columns returns an empty array.
        /// </summary>
        public static bool[] AndNE(double a, int[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            bool[] flagArray = new bool[num2];
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, NE(a, b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a, b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Row-wise fold of a double matrix against an int, with one flag per row.
        /// </summary>
        public static bool[] AndNE(double[,] a, int b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            bool[] flagArray = new bool[num];
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, NE(a[i, num2 - 1], b));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[i, j], b));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// A double vector aligned with the rows of an int matrix. Each output entry covers one
        /// column.
        /// </summary>
        public static bool[] AndNE(double[] a, int[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            if (a.Length != num)
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] flagArray = new bool[num2];
            if (a.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, NE(a[num - 1], b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[j], b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Rows of a double matrix against an int vector of matching length.
        /// </summary>
        public static bool[] AndNE(double[,] a, int[] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            if (num2 != b.Length)
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] flagArray = new bool[num];
            if (b.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, NE(a[i, num2 - 1], b[num2 - 1]));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[i, j], b[j]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Form for a double matrix with an int matrix, producing a rows-of-a by columns-of-b grid.
        /// </summary>
        public static bool[,] AndNE(double[,] a, int[,] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            int num3;
            int num4;
            GetMatBounds(b, out num3, out num4);
            if (num2 != num3)
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int length = num;
            int num6 = num4;
            bool[,] flagArray = new bool[length, num6];
            // With no shared index every cell is true, so a 2×0 a with a 0×3 b gives a 2×3
            // all-true matrix.
            if (num2 == 0)
            {
                for (int i = 0; i < length; i++)
                {
                    for (int j = 0; j < num6; j++)
                    {
                        flagArray[i, j] = true;
                    }
                }
                return flagArray;
            }
            for (int k = 0; k < length; k++)
            {
                for (int m = 0; m < num6; m++)
                {
                    bool flag = And(true, NE(a[k, num2 - 1], b[num2 - 1, m]));
                    for (int n = num2 - 2; n >= 0; n--)
                    {
                        flag = And(flag, NE(a[k, n], b[n, m]));
                    }
                    flagArray[k, m] = flag;
                }
            }
            return flagArray;
        }

        /// <summary>
        /// Folds NE over a double scalar and each element of b. An empty b returns true before any
        /// NE call.
        /// </summary>
        public static bool AndNE(double a, double[] b)
        {
            if (b.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a, b[b.Length - 1]));
            for (int i = b.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a, b[i]));
            }
            return flag;
        }

        /// <summary>
        /// A double array against one double. Elements are visited from the end toward index 0.
        /// </summary>
        public static bool AndNE(double[] a, double b)
        {
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a[a.Length - 1], b));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b));
            }
            return flag;
        }

        /// <summary>
        /// Index-wise NE fold over two double arrays. {1.0, 2.0} with {1.0} throws before NE is
        /// reached.
        /// </summary>
        public static bool AndNE(double[] a, double[] b)
        {
            if (a.Length != b.Length)
            {
                throw new Exception("The length of a and b must match.");
            }
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a[a.Length - 1], b[b.Length - 1]));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b[i]));
            }
            return flag;
        }

        /// <summary>
        /// One flag per column of b, each folding the scalar against that column from the bottom
        /// row up.
        /// </summary>
        public static bool[] AndNE(double a, double[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            bool[] flagArray = new bool[num2];
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, NE(a, b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a, b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// One flag per row of a, each folding that row against b from the last column leftward.
        /// </summary>
        public static bool[] AndNE(double[,] a, double b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            bool[] flagArray = new bool[num];
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, NE(a[i, num2 - 1], b));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[i, j], b));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// a must match the row count of b. The result length is the column count of b, and an
        /// empty a gives all trues.
        /// </summary>
        public static bool[] AndNE(double[] a, double[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            if (a.Length != num)
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] flagArray = new bool[num2];
            if (a.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, NE(a[num - 1], b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[j], b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Row i of a paired with b by column index. Zero columns make every row true.
        /// </summary>
        public static bool[] AndNE(double[,] a, double[] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            if (num2 != b.Length)
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] flagArray = new bool[num];
            if (b.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, NE(a[i, num2 - 1], b[num2 - 1]));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[i, j], b[j]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Product-shaped fold over two double matrices. a of 3×2 and b of 2×2 give a 3×2 result,
        /// and each cell folds two NE results.
        /// </summary>
        public static bool[,] AndNE(double[,] a, double[,] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            int num3;
            int num4;
            GetMatBounds(b, out num3, out num4);
            if (num2 != num3)
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int length = num;
            int num6 = num4;
            bool[,] flagArray = new bool[length, num6];
            if (num2 == 0)
            {
                for (int i = 0; i < length; i++)
                {
                    for (int j = 0; j < num6; j++)
                    {
                        flagArray[i, j] = true;
                    }
                }
                return flagArray;
            }
            for (int k = 0; k < length; k++)
            {
                for (int m = 0; m < num6; m++)
                {
                    // Seeds the cell from shared index num2 - 1. The loop below covers the
                    // remaining indices down to 0.
                    bool flag = And(true, NE(a[k, num2 - 1], b[num2 - 1, m]));
                    for (int n = num2 - 2; n >= 0; n--)
                    {
                        flag = And(flag, NE(a[k, n], b[n, m]));
                    }
                    flagArray[k, m] = flag;
                }
            }
            return flagArray;
        }

        /// <summary>
        /// A bool scalar against double elements, folded into one bool. An empty b returns true.
        /// </summary>
        public static bool AndNE(bool a, double[] b)
        {
            if (b.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a, b[b.Length - 1]));
            for (int i = b.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a, b[i]));
            }
            return flag;
        }

        /// <summary>
        /// A bool array against one double. Each a[i] is NE's first argument.
        /// </summary>
        public static bool AndNE(bool[] a, double b)
        {
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a[a.Length - 1], b));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b));
            }
            return flag;
        }

        /// <summary>
        /// Equal-length bool and double arrays paired by index. The length check runs first.
        /// </summary>
        public static bool AndNE(bool[] a, double[] b)
        {
            if (a.Length != b.Length)
            {
                throw new Exception("The length of a and b must match.");
            }
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a[a.Length - 1], b[b.Length - 1]));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b[i]));
            }
            return flag;
        }

        /// <summary>
        /// Per-column fold of a bool scalar against a double matrix.
        /// </summary>
        public static bool[] AndNE(bool a, double[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            bool[] flagArray = new bool[num2];
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, NE(a, b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a, b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Per-row fold of a bool matrix against one double. The result length is the row count of
        /// a.
        /// </summary>
        public static bool[] AndNE(bool[,] a, double b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            bool[] flagArray = new bool[num];
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, NE(a[i, num2 - 1], b));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[i, j], b));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// A bool vector aligned with the rows of a double matrix, giving one flag per column of b.
        /// </summary>
        public static bool[] AndNE(bool[] a, double[,] b)
        {
            int num;
            int num2;
            GetMatBounds(b, out num, out num2);
            if (a.Length != num)
            {
                throw new Exception("The length of a must match the number of rows in b.");
            }
            bool[] flagArray = new bool[num2];
            if (a.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num2; i++)
            {
                bool flag = And(true, NE(a[num - 1], b[num - 1, i]));
                for (int j = num - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[j], b[j, i]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Rows of a bool matrix against a double vector of matching length. An empty b gives one
        /// true per row.
        /// </summary>
        public static bool[] AndNE(bool[,] a, double[] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            if (num2 != b.Length)
            {
                throw new Exception("The number of columns in a must match the length of b.");
            }
            bool[] flagArray = new bool[num];
            if (b.Length == 0)
            {
                for (int counter = 0; counter < flagArray.Length; counter++)
                {
                    flagArray[counter] = true;
                }
                return flagArray;
            }
            for (int i = 0; i < num; i++)
            {
                bool flag = And(true, NE(a[i, num2 - 1], b[num2 - 1]));
                for (int j = num2 - 2; j >= 0; j--)
                {
                    flag = And(flag, NE(a[i, j], b[j]));
                }
                flagArray[i] = flag;
            }
            return flagArray;
        }

        /// <summary>
        /// Form for a bool matrix with a double matrix. The result is rows-of-a by columns-of-b,
        /// and it is all true when the shared dimension is zero.
        /// </summary>
        public static bool[,] AndNE(bool[,] a, double[,] b)
        {
            int num;
            int num2;
            GetMatBounds(a, out num, out num2);
            int num3;
            int num4;
            GetMatBounds(b, out num3, out num4);
            if (num2 != num3)
            {
                throw new Exception("The number of columns in a must match the number of rows in b.");
            }
            int length = num;
            int num6 = num4;
            bool[,] flagArray = new bool[length, num6];
            if (num2 == 0)
            {
                for (int i = 0; i < length; i++)
                {
                    for (int j = 0; j < num6; j++)
                    {
                        flagArray[i, j] = true;
                    }
                }
                return flagArray;
            }
            for (int k = 0; k < length; k++)
            {
                for (int m = 0; m < num6; m++)
                {
                    bool flag = And(true, NE(a[k, num2 - 1], b[num2 - 1, m]));
                    for (int n = num2 - 2; n >= 0; n--)
                    {
                        flag = And(flag, NE(a[k, n], b[n, m]));
                    }
                    flagArray[k, m] = flag;
                }
            }
            return flagArray;
        }

        /// <summary>
        /// A double scalar against bool elements. Operand order to NE is the reverse of the
        /// bool-scalar-with-double-array form.
        /// </summary>
        public static bool AndNE(double a, bool[] b)
        {
            if (b.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a, b[b.Length - 1]));
            for (int i = b.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a, b[i]));
            }
            return flag;
        }

        /// <summary>
        /// A double array against one bool. An empty a returns true without calling NE.
        /// </summary>
        public static bool AndNE(double[] a, bool b)
        {
            if (a.Length == 0)
            {
                return true;
            }
            bool flag = And(true, NE(a[a.Length - 1], b));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b));
            }
            return flag;
        }

        /// <summary>
        /// Index-wise fold of double and bool arrays. Unequal lengths throw, and two empty arrays
        /// return true.
        /// </summary>
        public static bool AndNE(double[] a, bool[] b)
        {
            if (a.Length != b.Length)
            {
                throw new Exception("The length of a and b must match.");
            }
            if (a.Length == 0)
            {
                return true;
            }
            // Both arrays have the same length here, so the seed pairs their final elements before
            // the loop walks back to index 0.
            bool flag = And(true, NE(a[a.Length - 1], b[b.Length - 1]));
            for (int i = a.Length - 2; i >= 0; i--)
            {
                flag = And(flag, NE(a[i], b[i]));
            }
            return flag;
        }
    }
}
