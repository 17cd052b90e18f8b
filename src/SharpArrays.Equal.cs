/*
 * Performs element-wise equality on scalars, vectors (one-dimensional arrays) and matrices
 * (two-dimensional arrays) of bool, int, double and char, and returns a bool array of the same
 * shape as the larger operand. Vector and matrix overloads end up calling a scalar overload for
 * each pair of elements, so the per-element rule lives in the scalar EQ methods; the numeric ones
 * pass both sides through ToNum before ==. Operands of different size are reconciled only when one
 * side holds a single element (length 1, or a 1x1 matrix); that element is then compared with
 * every element of the other side, and any other mismatch throws System.Exception.
 * Vector-against-matrix overloads take an axis: 1 pairs the vector's entries with rows, and 2
 * pairs them with columns. Strings are split into char arrays and follow the same length rules.
 */
using Garvirel;
using System;

namespace Garvirel {
    internal sealed partial class SharpArrays {

        #region EQUALS

        #region bool

        /// <summary>
        /// Compares the scalar a with each element of b. The result has b's length and entry i
        /// holds the scalar comparison of a with b[i]. An empty b gives an empty result rather than
        /// an error.
        /// </summary>
        public static bool[] EQ(double a, bool[] b) {
            bool[] retVal = new bool[b.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a, b[i]);
            }
            return retVal;
        }
        /// <summary>
        /// Mirror of the overload above with the scalar on the right. The result length follows a,
        /// and each a[i] is tested against the same b.
        /// </summary>
        public static bool[] EQ(double[] a, bool b) {
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b);
            }
            return retVal;
        }
        /// <summary>
        /// Pairwise comparison with single-element broadcasting. For example, a = [1, 0, 1] and b =
        /// [true] goes to EQ(a, true) and returns three entries. Lengths 2 and 3 throw. An empty a
        /// with b of length 1 returns an empty array.
        /// </summary>
        public static bool[] EQ(double[] a, bool[] b) {
            // Unequal lengths are accepted only when one side has exactly one element. Equal
            // lengths, including both being 1, skip this block and use the pairwise loop below.
            if (a.Length != b.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    // The base Exception type is thrown here, so a caller that wants to handle a
                    // shape error has to catch Exception itself.
                    throw new Exception("a.length != b.Length");
                }
            }
            // At this point the lengths are known to match, so index i is valid in both arrays.
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b[i]);
            }
            return retVal;
        }

        /// <summary>
        /// Compares a matrix with a vector along a chosen axis. With axis 1, b[r] is compared with
        /// every element of row r. With axis 2, b[c] is compared with every element of column c.
        /// Any other axis value throws before any bounds are read.
        /// </summary>
        public static bool[,] EQ(double[,] a, bool[] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);
                case 2:
                    return EQSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        /// <summary>
        /// For a 2x3 matrix a and b = [true, false], row 0 is compared with true and row 1 with
        /// false, giving a 2x3 result. b must supply one value per row.
        /// </summary>
        private static bool[,] EQFirstAxis(double[,] a, bool[] b) {
            int m, n;
            // m and n are used as the row and column counts for the result size and both loops.
            GetMatBounds(a, out m, out n);

            // A length mismatch is tolerated only when b has one element, which is then compared
            // with the whole matrix through the scalar-matrix overload. When m is 1 and b.Length
            // is 1 the lengths already match and the loop below runs instead, with the same
            // outcome.
            if (m != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        // The column index is ignored for b, so every cell in a row shares
                        // b[iRow].
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Column-wise counterpart of the helper above. For a 2x3 matrix, b must have three
        /// entries, and entry c is compared with both cells of column c.
        /// </summary>
        private static bool[,] EQSecondAxis(double[,] a, bool[] b) {
            int m, n;
            GetMatBounds(a, out m, out n);

            // Here b is checked against the column count n rather than the row count. A length-1 b
            // broadcasts over the whole matrix instead.
            if (n != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Same axis rule as the matrix-first dispatcher, but with the vector on the left. The axis
        /// still refers to the matrix b: 1 means one vector entry per row, 2 means one per column.
        /// </summary>
        public static bool[,] EQ(double[] a, bool[,] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);
                case 2:
                    return EQSecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Unlike the matrix-first helpers, which are private, this vector-first helper is public,
        /// so it can be called directly without going through the axis switch.
        /// </summary>
        public static bool[,] EQFirstAxis(double[] a, bool[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            // a must have one entry per row of b. A single-entry a is compared with every cell of
            // b instead. Other lengths throw.
            if (m != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        // a[iRow] is reused across the whole row, so the result keeps b's m x n
                        // shape.
                        retVal[iRow, iCol] = EQ(a[iRow], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Column-wise, vector-first variant. a[iCol] is compared with each cell in column iCol, so
        /// a needs exactly n entries unless it has one.
        /// </summary>
        public static bool[,] EQSecondAxis(double[] a, bool[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        // Indexing a by iCol is what makes this the column axis. The loop order
                        // itself does not affect the result.
                        retVal[iRow, iCol] = EQ(a[iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Compares one scalar with every cell of b. The result has b's shape, so a matrix with
        /// zero rows or columns gives an empty result.
        /// </summary>
        public static bool[,] EQ(double a, bool[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a, b[iRow, iCol]);
                }
            }
            return retVal;
        }

        /// <summary>
        /// The scalar b is compared with every cell of a. This is also the target that the axis
        /// helpers and the matrix-matrix overload fall back to when a single value has to be
        /// broadcast.
        /// </summary>
        public static bool[,] EQ(double[,] a, bool b) {
            int m, n;
            GetMatBounds(a, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a[iRow, iCol], b);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Matrix shapes must match exactly, with one exception: either side being 1x1 is treated
        /// as a scalar. There is no partial broadcasting, so a 1x3 matrix against a 2x3 matrix
        /// throws.
        /// </summary>
        public static bool[,] EQ(double[,] a, bool[,] b) {
            int m1, n1;
            GetMatBounds(a, out m1, out n1);

            int m2, n2;
            GetMatBounds(b, out m2, out n2);

            if ((m1 != m2) || (n1 != n2)) {
                // a is tested first, so a 1x1 a against a 2x2 b is compared as the scalar a[0,0].
                // When both are 1x1, the shapes match and this branch is never reached.
                if ((m1 == 1) && (n1 == 1)) {
                    return EQ(a[0, 0], b);
                } else if ((m2 == 1) && (n2 == 1)) {
                    return EQ(a, b[0, 0]);
                } else {
                    throw new Exception("a and b are not the same shape.");
                }
            } else {
                // The shapes are identical here, so m1 and n1 bound both a and b.
                bool[,] retVal = new bool[m1, n1];
                for (int iRow = 0; iRow < m1; iRow++) {
                    for (int iCol = 0; iCol < n1; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Both sides are passed through ToNum and the two results are compared with ==. Every
        /// bool-double vector and matrix overload below reduces to this call for each element.
        /// </summary>
        public static bool EQ(bool a, double b) {
            return ToNum(a) == ToNum(b);
        }

        /// <summary>
        /// The result length follows b. Each double b[i] is paired with the same bool a through the
        /// scalar overload above.
        /// </summary>
        public static bool[] EQ(bool a, double[] b) {
            bool[] retVal = new bool[b.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a, b[i]);
            }
            return retVal;
        }
        /// <summary>
        /// The result length follows a. Each bool a[i] is tested against the single double b.
        /// </summary>
        public static bool[] EQ(bool[] a, double b) {
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b);
            }
            return retVal;
        }
        /// <summary>
        /// The length rules match the double-bool vector overload. For example, a = [true] and b =
        /// [1, 2] goes to EQ(true, b), while lengths 3 and 2 throw.
        /// </summary>
        public static bool[] EQ(bool[] a, double[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    // This is reached only when the lengths differ and neither side has exactly
                    // one element.
                    throw new Exception("a.length != b.Length");
                }
            }
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b[i]);
            }
            return retVal;
        }

        /// <summary>
        /// Bool matrix against a double vector. Axis 1 pairs b[r] with row r, axis 2 pairs b[c]
        /// with column c, and any other value throws.
        /// </summary>
        public static bool[,] EQ(bool[,] a, double[] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);
                case 2:
                    return EQSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        /// <summary>
        /// b.Length must equal the row count of a. A single b value is compared with the whole
        /// matrix, and any other length throws.
        /// </summary>
        private static bool[,] EQFirstAxis(bool[,] a, double[] b) {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (m != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        // Each cell of row iRow is compared with the same b[iRow].
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// For a 3x2 bool matrix, b must have two entries, one per column, unless it has a single
        /// entry to broadcast.
        /// </summary>
        private static bool[,] EQSecondAxis(bool[,] a, double[] b) {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (n != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        // b is indexed by column here, so b[iCol] is reused down each column.
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Vector-first form for a bool vector and a double matrix. The axis names the dimension of
        /// b that a runs along.
        /// </summary>
        public static bool[,] EQ(bool[] a, double[,] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);
                case 2:
                    return EQSecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Public helper with no axis switch. a needs one entry per row of b, or a single entry
        /// that is compared with every cell.
        /// </summary>
        public static bool[,] EQFirstAxis(bool[] a, double[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        // a[iRow] is paired with every column of row iRow.
                        retVal[iRow, iCol] = EQ(a[iRow], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// a must match the column count of b. For a 2x4 matrix b, a needs four entries or one.
        /// </summary>
        public static bool[,] EQSecondAxis(bool[] a, double[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        // Indexing a by iCol pairs each column with its own bool.
                        retVal[iRow, iCol] = EQ(a[iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Compares the bool scalar with each double cell. The result dimensions follow b.
        /// </summary>
        public static bool[,] EQ(bool a, double[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a, b[iRow, iCol]);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Each bool cell of a is compared with the single double b. This is the broadcast target
        /// used by the bool-matrix helpers above.
        /// </summary>
        public static bool[,] EQ(bool[,] a, double b) {
            int m, n;
            GetMatBounds(a, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a[iRow, iCol], b);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Only identical shapes or a 1x1 operand are accepted. For example, a 1x1 [[true]] against
        /// a 2x2 double b compares true with all four cells.
        /// </summary>
        public static bool[,] EQ(bool[,] a, double[,] b) {
            int m1, n1;
            GetMatBounds(a, out m1, out n1);

            int m2, n2;
            GetMatBounds(b, out m2, out n2);

            // A shape mismatch with neither operand being 1x1, such as 2x3 against 3x2, ends in
            // the exception below.
            if ((m1 != m2) || (n1 != n2)) {
                if ((m1 == 1) && (n1 == 1)) {
                    return EQ(a[0, 0], b);
                } else if ((m2 == 1) && (n2 == 1)) {
                    return EQ(a, b[0, 0]);
                } else {
                    throw new Exception("a and b are not the same shape.");
                }
            } else {
                bool[,] retVal = new bool[m1, n1];
                for (int iRow = 0; iRow < m1; iRow++) {
                    for (int iCol = 0; iCol < n1; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        #endregion

        #region int

        /// <summary>
        /// Two ints are still passed through ToNum before ==, so int-int comparisons follow the
        /// same path as the mixed-type ones.
        /// </summary>
        public static bool EQ(int a, int b) {
            return ToNum(a) == ToNum(b);
        }

        /// <summary>
        /// The result length follows b. Each element is compared with a through the int-int scalar
        /// overload.
        /// </summary>
        public static bool[] EQ(int a, int[] b) {
            bool[] retVal = new bool[b.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a, b[i]);
            }
            return retVal;
        }
        /// <summary>
        /// Entry i is true when a[i] equals b under the scalar rule. An empty a gives an empty
        /// result.
        /// </summary>
        public static bool[] EQ(int[] a, int b) {
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b);
            }
            return retVal;
        }
        /// <summary>
        /// Same broadcasting as the other vector pairs. For example, a = [5, 6, 5] and b = [5]
        /// gives [true, false, true], while a = [1, 2] and b = [1, 2, 3] throws.
        /// </summary>
        public static bool[] EQ(int[] a, int[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("a.length != b.Length");
                }
            }
            // This pairwise path also covers the case where both lengths are 1.
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b[i]);
            }
            return retVal;
        }

        /// <summary>
        /// Int matrix against an int vector. For a 2x3 matrix, axis 1 needs two vector entries and
        /// axis 2 needs three.
        /// </summary>
        public static bool[,] EQ(int[,] a, int[] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);
                case 2:
                    return EQSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        /// <summary>
        /// Example: a = [[1, 2], [3, 3]] and b = [1, 3] gives [[true, false], [true, true]]. Each
        /// row is compared with its own b value.
        /// </summary>
        private static bool[,] EQFirstAxis(int[,] a, int[] b) {
            int m, n;
            GetMatBounds(a, out m, out n);

            // When b has a single entry and the row count is not 1, that entry is compared with
            // every cell of a.
            if (m != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Example: a = [[1, 2], [1, 5]] and b = [1, 2] gives [[true, true], [true, false]]. Each
        /// column is compared with its own b value.
        /// </summary>
        private static bool[,] EQSecondAxis(int[,] a, int[] b) {
            int m, n;
            GetMatBounds(a, out m, out n);

            // b must have one entry per column, unless it has a single entry to broadcast.
            if (n != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iCol]);
                    }
                }
                return retVal;
            }
        }
        /// <summary>
        /// Vector-first dispatcher for an int vector and an int matrix. As with the other
        /// dispatchers, any axis other than 1 or 2 throws before any array is read.
        /// </summary>
        public static bool[,] EQ(int[] a, int[,] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);

                case 2:
                    return EQSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Public row-wise helper. a's length must equal b's row count, or be 1.
        /// </summary>
        public static bool[,] EQFirstAxis(int[] a, int[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        // a[iRow] is reused for every column of that row.
                        retVal[iRow, iCol] = EQ(a[iRow], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Public column-wise helper. a's length must equal b's column count, or be 1.
        /// </summary>
        public static bool[,] EQSecondAxis(int[] a, int[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        // Each column iCol is compared with a[iCol], whatever the row.
                        retVal[iRow, iCol] = EQ(a[iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Broadcasts the int scalar over an int matrix. The result has b's row and column counts.
        /// </summary>
        public static bool[,] EQ(int a, int[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a, b[iRow, iCol]);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Compares each int cell of a with the scalar b. The int-matrix axis helpers fall back to
        /// this when given a single-entry vector.
        /// </summary>
        public static bool[,] EQ(int[,] a, int b) {
            int m, n;
            GetMatBounds(a, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a[iRow, iCol], b);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Exact shape match, or a 1x1 operand on either side. For example, a 2x2 against a 1x1
        /// [[4]] tests every cell of a against 4.
        /// </summary>
        public static bool[,] EQ(int[,] a, int[,] b) {
            int m1, n1;
            GetMatBounds(a, out m1, out n1);

            int m2, n2;
            GetMatBounds(b, out m2, out n2);

            // The two 1x1 checks run only on a mismatch, so a pair of equal-shaped 1x1 matrices
            // takes the ordinary loop.
            if ((m1 != m2) || (n1 != n2)) {
                if ((m1 == 1) && (n1 == 1)) {
                    return EQ(a[0, 0], b);
                } else if ((m2 == 1) && (n2 == 1)) {
                    return EQ(a, b[0, 0]);
                } else {
                    throw new Exception("a and b are not the same shape.");
                }
            } else {
                bool[,] retVal = new bool[m1, n1];
                for (int iRow = 0; iRow < m1; iRow++) {
                    for (int iCol = 0; iCol < n1; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Mixed int-double comparison. Both values go through ToNum and the results are compared
        /// with ==.
        /// </summary>
        public static bool EQ(int a, double b) {
            return ToNum(a) == ToNum(b);
        }

        /// <summary>
        /// The result length follows b, with each double compared with the int a.
        /// </summary>
        public static bool[] EQ(int a, double[] b) {
            bool[] retVal = new bool[b.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a, b[i]);
            }
            return retVal;
        }
        /// <summary>
        /// Each int a[i] is compared with the double b.
        /// </summary>
        public static bool[] EQ(int[] a, double b) {
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b);
            }
            return retVal;
        }
        /// <summary>
        /// Int vector against a double vector, with single-element broadcasting on either side and
        /// an exception for other mismatched lengths.
        /// </summary>
        public static bool[] EQ(int[] a, double[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("a.length != b.Length");
                }
            }
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b[i]);
            }
            return retVal;
        }

        /// <summary>
        /// Axis-based comparison of an int matrix with a double vector, following the same row and
        /// column pairing as the int-int version.
        /// </summary>
        public static bool[,] EQ(int[,] a, double[] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);
                case 2:
                    return EQSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        /// <summary>
        /// b[iRow] is compared across row iRow. b must have one entry per row, or exactly one
        /// entry.
        /// </summary>
        private static bool[,] EQFirstAxis(int[,] a, double[] b) {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (m != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// b[iCol] is compared down column iCol. b must have one entry per column, or exactly one
        /// entry.
        /// </summary>
        private static bool[,] EQSecondAxis(int[,] a, double[] b) {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (n != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iCol]);
                    }
                }
                return retVal;
            }
        }
        /// <summary>
        /// Vector-first dispatcher for an int vector against a double matrix.
        /// </summary>
        public static bool[,] EQ(int[] a, double[,] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);

                case 2:
                    return EQSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Public helper that pairs a[r] with every cell in row r of the double matrix b.
        /// </summary>
        public static bool[,] EQFirstAxis(int[] a, double[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Public helper that pairs a[c] with every cell in column c of the double matrix b.
        /// </summary>
        public static bool[,] EQSecondAxis(int[] a, double[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// The int scalar a is tested against each double cell, and the result takes b's shape.
        /// </summary>
        public static bool[,] EQ(int a, double[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a, b[iRow, iCol]);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Each int cell of a is tested against the double scalar b.
        /// </summary>
        public static bool[,] EQ(int[,] a, double b) {
            int m, n;
            GetMatBounds(a, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a[iRow, iCol], b);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Int matrix against a double matrix, with the same shape rule: identical dimensions, or a
        /// 1x1 operand that is treated as a scalar.
        /// </summary>
        public static bool[,] EQ(int[,] a, double[,] b) {
            int m1, n1;
            GetMatBounds(a, out m1, out n1);

            int m2, n2;
            GetMatBounds(b, out m2, out n2);

            if ((m1 != m2) || (n1 != n2)) {
                if ((m1 == 1) && (n1 == 1)) {
                    return EQ(a[0, 0], b);
                } else if ((m2 == 1) && (n2 == 1)) {
                    return EQ(a, b[0, 0]);
                } else {
                    throw new Exception("a and b are not the same shape.");
                }
            } else {
                bool[,] retVal = new bool[m1, n1];
                for (int iRow = 0; iRow < m1; iRow++) {
                    for (int iCol = 0; iCol < n1; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        #endregion

        #region double

        /// <summary>
        /// Double-int scalar comparison through ToNum on both sides. It is the per-element step for
        /// all of the double-int overloads that follow.
        /// </summary>
        public static bool EQ(double a, int b) {
            return ToNum(a) == ToNum(b);
        }

        /// <summary>
        /// The result length follows b. Each int b[i] is compared with the double a.
        /// </summary>
        public static bool[] EQ(double a, int[] b) {
            bool[] retVal = new bool[b.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a, b[i]);
            }
            return retVal;
        }
        /// <summary>
        /// Each double a[i] is compared with the single int b.
        /// </summary>
        public static bool[] EQ(double[] a, int b) {
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b);
            }
            return retVal;
        }
        /// <summary>
        /// Example: a = [2.0, 3.0] and b = [2] gives [true, false], while a = [1.0, 2.0] and b =
        /// [1, 2, 3] throws because neither length is 1.
        /// </summary>
        public static bool[] EQ(double[] a, int[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("a.length != b.Length");
                }
            }
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b[i]);
            }
            return retVal;
        }

        /// <summary>
        /// Double matrix against an int vector. Axis 1 pairs the vector with rows and axis 2 pairs
        /// it with columns.
        /// </summary>
        public static bool[,] EQ(double[,] a, int[] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);
                case 2:
                    return EQSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        /// <summary>
        /// Row-wise pairing. The vector length must equal the number of rows, or be 1.
        /// </summary>
        private static bool[,] EQFirstAxis(double[,] a, int[] b) {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (m != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Column-wise pairing. The vector length must equal the number of columns, or be 1.
        /// </summary>
        private static bool[,] EQSecondAxis(double[,] a, int[] b) {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (n != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iCol]);
                    }
                }
                return retVal;
            }
        }
        /// <summary>
        /// Vector-first dispatcher for a double vector and an int matrix.
        /// </summary>
        public static bool[,] EQ(double[] a, int[,] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);

                case 2:
                    return EQSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Public helper: a[r] is compared with each cell of row r, and a needs one entry per row
        /// of b.
        /// </summary>
        public static bool[,] EQFirstAxis(double[] a, int[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Public helper: a[c] is compared with each cell of column c, and a needs one entry per
        /// column of b.
        /// </summary>
        public static bool[,] EQSecondAxis(double[] a, int[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Broadcasts the double a over every cell of the int matrix b.
        /// </summary>
        public static bool[,] EQ(double a, int[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a, b[iRow, iCol]);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Broadcasts the int b over every cell of the double matrix a.
        /// </summary>
        public static bool[,] EQ(double[,] a, int b) {
            int m, n;
            GetMatBounds(a, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a[iRow, iCol], b);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Shapes must match unless one matrix is 1x1. Mismatched shapes such as 3x1 against 1x3
        /// throw.
        /// </summary>
        public static bool[,] EQ(double[,] a, int[,] b) {
            int m1, n1;
            GetMatBounds(a, out m1, out n1);

            int m2, n2;
            GetMatBounds(b, out m2, out n2);

            if ((m1 != m2) || (n1 != n2)) {
                if ((m1 == 1) && (n1 == 1)) {
                    return EQ(a[0, 0], b);
                } else if ((m2 == 1) && (n2 == 1)) {
                    return EQ(a, b[0, 0]);
                } else {
                    throw new Exception("a and b are not the same shape.");
                }
            } else {
                bool[,] retVal = new bool[m1, n1];
                for (int iRow = 0; iRow < m1; iRow++) {
                    for (int iCol = 0; iCol < n1; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// The double-double case also passes both operands through ToNum, and the result is
        /// exactly the == comparison of what ToNum returns.
        /// </summary>
        public static bool EQ(double a, double b) {
            return ToNum(a) == ToNum(b);
        }

        /// <summary>
        /// The result length follows b, and every b[i] is compared with the same a.
        /// </summary>
        public static bool[] EQ(double a, double[] b) {
            bool[] retVal = new bool[b.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a, b[i]);
            }
            return retVal;
        }
        /// <summary>
        /// The result length follows a, and every a[i] is compared with the same b.
        /// </summary>
        public static bool[] EQ(double[] a, double b) {
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b);
            }
            return retVal;
        }
        /// <summary>
        /// Example: a = [1.5] and b = [1.5, 2.5, 1.5] gives [true, false, true] through the
        /// single-element branch, while equal lengths are compared index by index.
        /// </summary>
        public static bool[] EQ(double[] a, double[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("a.length != b.Length");
                }
            }
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b[i]);
            }
            return retVal;
        }

        /// <summary>
        /// Double matrix against a double vector along axis 1 (rows) or axis 2 (columns). Other
        /// axis values throw.
        /// </summary>
        public static bool[,] EQ(double[,] a, double[] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);
                case 2:
                    return EQSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        /// <summary>
        /// Example: a = [[1, 1], [2, 0]] and b = [1, 2] gives [[true, true], [true, false]].
        /// </summary>
        private static bool[,] EQFirstAxis(double[,] a, double[] b) {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (m != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Example: a = [[1, 2], [3, 2]] and b = [1, 2] gives [[true, true], [false, true]].
        /// </summary>
        private static bool[,] EQSecondAxis(double[,] a, double[] b) {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (n != b.Length) {
                if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Vector-first dispatcher for two double operands. The axis refers to the matrix b.
        /// </summary>
        public static bool[,] EQ(double[] a, double[,] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);

                case 2:
                    return EQSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Public row-wise helper. A length-1 a is compared with all of b instead of being matched
        /// against the row count.
        /// </summary>
        public static bool[,] EQFirstAxis(double[] a, double[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Public column-wise helper. A length-1 a is compared with all of b instead of being
        /// matched against the column count.
        /// </summary>
        public static bool[,] EQSecondAxis(double[] a, double[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            } else {
                bool[,] retVal = new bool[m, n];
                for (int iRow = 0; iRow < m; iRow++) {
                    for (int iCol = 0; iCol < n; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Scalar-matrix broadcast for doubles. This is also the target of the 1x1-a branch in the
        /// matrix-matrix overload.
        /// </summary>
        public static bool[,] EQ(double a, double[,] b) {
            int m, n;
            GetMatBounds(b, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a, b[iRow, iCol]);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Matrix-scalar broadcast for doubles. This is where the single-entry and 1x1-b fallbacks
        /// end up.
        /// </summary>
        public static bool[,] EQ(double[,] a, double b) {
            int m, n;
            GetMatBounds(a, out m, out n);
            bool[,] retVal = new bool[m, n];
            for (int iRow = 0; iRow < m; iRow++) {
                for (int iCol = 0; iCol < n; iCol++) {
                    retVal[iRow, iCol] = EQ(a[iRow, iCol], b);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Element-by-element comparison of two double matrices of equal shape, or a 1x1 operand
        /// treated as a scalar.
        /// </summary>
        public static bool[,] EQ(double[,] a, double[,] b) {
            int m1, n1;
            GetMatBounds(a, out m1, out n1);

            int m2, n2;
            GetMatBounds(b, out m2, out n2);

            if ((m1 != m2) || (n1 != n2)) {
                if ((m1 == 1) && (n1 == 1)) {
                    return EQ(a[0, 0], b);
                } else if ((m2 == 1) && (n2 == 1)) {
                    return EQ(a, b[0, 0]);
                } else {
                    throw new Exception("a and b are not the same shape.");
                }
            } else {
                bool[,] retVal = new bool[m1, n1];
                for (int iRow = 0; iRow < m1; iRow++) {
                    for (int iCol = 0; iCol < n1; iCol++) {
                        retVal[iRow, iCol] = EQ(a[iRow, iCol], b[iRow, iCol]);
                    }
                }
                return retVal;
            }
        }

        #endregion

        #region string

        /// <summary>
        /// Each string is turned into a char array and compared character by character, so the
        /// result has one bool per position. For example, EQ("abc", "abd") gives [true, true,
        /// false], EQ("a", "banana") gives [false, true, false, true, false, true], and "abc"
        /// against "ab" throws.
        /// </summary>
        public static bool[] EQ(string a, string b) {
            return EQ(a.ToCharArray(), b.ToCharArray());
        }

        /// <summary>
        /// Only the string side is converted, and the char-array overload applies the usual length
        /// rules.
        /// </summary>
        public static bool[] EQ(string a, char[] b) {
            return EQ(a.ToCharArray(), b);
        }

        /// <summary>
        /// Marks every position in a that holds the character b.
        /// </summary>
        public static bool[] EQ(string a, char b) {
            return EQ(a.ToCharArray(), b);
        }

        /// <summary>
        /// Mirror of the string-chararray overload, with the string on the right.
        /// </summary>
        public static bool[] EQ(char[] a, string b) {
            return EQ(a, b.ToCharArray());
        }

        /// <summary>
        /// Marks every position in b that holds the character a. An empty string gives an empty
        /// result.
        /// </summary>
        public static bool[] EQ(char a, string b) {
            return EQ(a, b.ToCharArray());
        }

        /// <summary>
        /// Chars are compared directly with == rather than through ToNum, so this is an exact
        /// UTF-16 code-unit match and is case-sensitive: 'a' against 'A' is false.
        /// </summary>
        public static bool EQ(char a, char b) {
            return a == b;
        }

        /// <summary>
        /// The result length follows b, with entry i true where b[i] equals a.
        /// </summary>
        public static bool[] EQ(char a, char[] b) {
            bool[] retVal = new bool[b.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a, b[i]);
            }
            return retVal;
        }
        /// <summary>
        /// The result length follows a, with entry i true where a[i] equals b.
        /// </summary>
        public static bool[] EQ(char[] a, char b) {
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b);
            }
            return retVal;
        }
        /// <summary>
        /// Same single-element broadcasting as the numeric vectors. This is where both the string
        /// overloads and the char-array overloads converge.
        /// </summary>
        public static bool[] EQ(char[] a, char[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) {
                    return EQ(a[0], b);
                } else if (b.Length == 1) {
                    return EQ(a, b[0]);
                } else {
                    throw new Exception("a.length != b.Length");
                }
            }
            bool[] retVal = new bool[a.Length];
            for (int i = 0; i < retVal.Length; i++) {
                retVal[i] = EQ(a[i], b[i]);
            }
            return retVal;
        }

        /// <summary>
        /// Char matrix against a char vector, using the same axis convention: 1 pairs the vector
        /// with rows, 2 pairs it with columns, and any other value throws.
        /// </summary>
        public static bool[,] EQ(char[,] a, char[] b, int axis) {
            switch (axis) {
                case 1:
                    return EQFirstAxis(a, b);
                case 2:
                    return EQSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        #endregion
        #endregion
    }
}
