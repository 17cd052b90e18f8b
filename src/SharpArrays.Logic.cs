/*
 * Provides element-wise not-equal (NE) and logical-and (And) over scalars, one-dimensional arrays
 * and rectangular two-dimensional arrays. Each call returns a new bool array shaped like the
 * larger operand and leaves its inputs untouched. NE pairs int, double and char values, mixes int
 * with double, and compares bool against double; And works on bool. Same-shaped operands are
 * compared position by position, and a length-one vector or 1x1 matrix is broadcast as a scalar by
 * re-dispatching to the scalar overload. A vector paired with a matrix is applied along a 1-based
 * axis, where axis 1 matches the vector to rows and axis 2 to columns; every array overload
 * reduces to a scalar overload per element, and shapes that cannot be broadcast raise a plain
 * Exception.
 */
using System;

namespace Garvirel {
    internal sealed partial class SharpArrays {
        #region NE

        /// <summary>
        /// Broadcasts the double over every element of a. The result has a.Length entries, so an
        /// empty a gives an empty result, and each pair is decided by the bool/double scalar
        /// overload.
        /// </summary>
        public static bool[] NE(bool[] a, double b) {
            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b);
            }
            return vals;
        }

        /// <summary>
        /// Pairs elements by index when the lengths agree; otherwise a length-one side is treated
        /// as a scalar. Lengths 1 and 4 route to the scalar-bool overload and give four results,
        /// while lengths 2 and 3 throw. Because the lengths differ at this point, both sides cannot
        /// be length one, so checking a first does not change the outcome.
        /// </summary>
        public static bool[] NE(bool[] a, double[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("a.length != b.Length");
            }

            // Reached only when the lengths match, including both zero, which yields an empty
            // array.
            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b[i]);
            }
            return vals;
        }

        /// <summary>
        /// Dispatches on a 1-based axis, where 1 lays b along the rows of a and 2 along its
        /// columns. Any other value, 0 included, throws before any shape is checked. With a 2x3 a
        /// and a b of length 2, axis 1 compares a[r,c] with b[r]; with a b of length 3, axis 2
        /// compares a[r,c] with b[c].
        /// </summary>
        public static bool[,] NE(bool[,] a, double[] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");

            }
        }

        private static bool[,] NEFirstAxis(bool[,] a, double[] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsA, colsA;
            // GetMatBounds fills the row and column counts through out parameters; they serve both
            // the shape check and the size of the result.
            GetMatBounds(a, out rowsA, out colsA);

            if (rowsA != b.Length) {
                // A single-element b is broadcast to every cell whatever the row count, so a 2x3 a
                // with b of length 1 gives a 2x3 result compared against b[0].
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    // Every column in row ri is compared against the same b[ri].
                    vals[ri, ci] = NE(a[ri, ci], b[ri]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-keyed mirror of the row-wise helper. A 1x1 a is not broadcast here, so a 1x1 a
        /// with a b of length 3 throws, because only b's length is tested for one.
        /// </summary>
        private static bool[,] NESecondAxis(bool[,] a, double[] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            if (colsA != b.Length) {
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not match the number of columns in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    // Column ci selects b[ci], so each row is compared against the whole vector.
                    vals[ri, ci] = NE(a[ri, ci], b[ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Vector-on-the-left counterpart, where the matrix b fixes the result shape and the vector
        /// a is laid along its rows (axis 1) or its columns (axis 2).
        /// </summary>
        public static bool[,] NE(bool[] a, double[,] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Public, so callers can reach it directly without going through the axis check. When a
        /// has one element, that element is broadcast over all of b through the scalar-matrix
        /// overload, even if b has several rows.
        /// </summary>
        public static bool[,] NEFirstAxis(bool[] a, double[,] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (rowsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of rows in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    // Operand order is kept with a first, so the scalar overload receives the
                    // arguments in the same order the caller gave them.
                    vals[ri, ci] = NE(a[ri], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-wise vector-matrix comparison: for a 2x3 b and a length-3 a, cell [r,c] is a[c]
        /// != b[r,c]. A length-one a is broadcast, and any other length mismatch throws.
        /// </summary>
        public static bool[,] NESecondAxis(bool[] a, double[,] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (colsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of columns in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a[ci], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// The scalar sits on the left and the matrix on the right, so the result takes b's bounds.
        /// A b with zero rows or zero columns gives an empty matrix of the same bounds, and a is
        /// never read.
        /// </summary>
        public static bool[,] NE(bool a, double[,] b) {
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a, b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Applies one double to every cell of a. Every broadcast ends here when the right operand
        /// reduces to a single value.
        /// </summary>
        public static bool[,] NE(bool[,] a, double b) {
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b);
                }
            }
            return vals;
        }

        /// <summary>
        /// Requires identical bounds unless one side is 1x1, in which case its single cell is
        /// broadcast. Row or column vectors stored as matrices are not stretched, so a 1x3 against
        /// a 2x3 throws. When both are 1x1 the shapes match and the ordinary loop runs.
        /// </summary>
        public static bool[,] NE(bool[,] a, double[,] b) {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            if ((rowsA != rowsB) || (colsA != colsB)) {
                // Because the shapes differ here, both sides cannot be 1x1, so testing the left
                // side first does not change which branch wins.
                if ((rowsA == 1) && (colsA == 1)) { return NE(a[0, 0], b); }
                if ((rowsB == 1) && (colsB == 1)) { return NE(a, b[0, 0]); }
                throw new Exception("a and b are not the same shape.");
            }

            // Rows and columns of a are used for the result, which equal b's bounds once the check
            // above has passed.
            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ri, ci]);
                }
            }
            return vals;
        }


        /// <summary>
        /// Base comparison for int pairs; every int-only array overload below calls it once per
        /// element.
        /// </summary>
        public static bool NE(int a, int b) {
            return a != b;
        }

        /// <summary>
        /// The result length follows b, so an empty b yields an empty array.
        /// </summary>
        public static bool[] NE(int a, int[] b) {
            bool[] vals = new bool[b.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a, b[i]);
            }
            return vals;
        }

        /// <summary>
        /// Broadcasts the int b across a and yields one flag per element of a.
        /// </summary>
        public static bool[] NE(int[] a, int b) {
            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b);
            }
            return vals;
        }

        /// <summary>
        /// Equal lengths compare index by index, a single-element side acts as a scalar, and
        /// anything else throws. For [1,2,3] against [1] the result is [false,true,true].
        /// </summary>
        public static bool[] NE(int[] a, int[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("a.length != b.Length");
            }

            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b[i]);
            }
            return vals;
        }

        /// <summary>
        /// Axis dispatcher for an int matrix and an int vector. Both helpers it calls are private,
        /// so callers outside the class reach them only through this method.
        /// </summary>
        public static bool[,] NE(int[,] a, int[] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");

            }
        }

        private static bool[,] NEFirstAxis(int[,] a, int[] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            // The check is on the row count alone. A b whose length equals the column count but
            // not the row count throws here, even though axis 2 would accept it.
            if (rowsA != b.Length) {
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    // Each row ri compares its cells with b[ri].
                    vals[ri, ci] = NE(a[ri, ci], b[ri]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-wise int helper: for a 3x2 a and b = [5,7], column 0 is compared with 5 and
        /// column 1 with 7 in every row.
        /// </summary>
        private static bool[,] NESecondAxis(int[,] a, int[] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            if (colsA != b.Length) {
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not match the number of columns in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    // Column index picks the vector entry, so all rows see the same b.
                    vals[ri, ci] = NE(a[ri, ci], b[ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Int vector on the left and int matrix on the right, where the matrix sets the result
        /// shape and axis 1 or 2 chooses rows or columns.
        /// </summary>
        public static bool[,] NE(int[] a, int[,] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Row-wise: a[r] is compared with every cell of row r. A single-element a becomes a scalar
        /// through the int-scalar/matrix overload.
        /// </summary>
        public static bool[,] NEFirstAxis(int[] a, int[,] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (rowsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of rows in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a[ri], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-wise: a[c] is compared with every cell of column c. A length mismatch other than
        /// a length-one a throws.
        /// </summary>
        public static bool[,] NESecondAxis(int[] a, int[,] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (colsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of columns in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a[ci], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Scalar-left matrix broadcast, used when a vector or 1x1 matrix on the left reduces to
        /// one int.
        /// </summary>
        public static bool[,] NE(int a, int[,] b) {
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a, b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Scalar-right matrix broadcast, used when the right operand reduces to one int.
        /// </summary>
        public static bool[,] NE(int[,] a, int b) {
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b);
                }
            }
            return vals;
        }

        /// <summary>
        /// Whole-matrix int comparison. A 1x1 on either side broadcasts; other shape differences
        /// throw.
        /// </summary>
        public static bool[,] NE(int[,] a, int[,] b) {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            if ((rowsA != rowsB) || (colsA != colsB)) {
                if ((rowsA == 1) && (colsA == 1)) { return NE(a[0, 0], b); }
                if ((rowsB == 1) && (colsB == 1)) { return NE(a, b[0, 0]); }
                throw new Exception("a and b are not the same shape.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ri, ci]);
                }
            }
            return vals;
        }


        /// <summary>
        /// Mixed comparison: a is implicitly widened to double, which is exact for every int. Thus
        /// 3 against 3.0 gives false and 3 against 3.5 gives true, and a NaN b always gives true.
        /// </summary>
        public static bool NE(int a, double b) {
            return (a != b);
        }

        /// <summary>
        /// The widening happens inside the scalar overload, once per element, and the result length
        /// follows b.
        /// </summary>
        public static bool[] NE(int a, double[] b) {
            bool[] vals = new bool[b.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a, b[i]);
            }
            return vals;
        }

        /// <summary>
        /// One double is compared with every widened int in a.
        /// </summary>
        public static bool[] NE(int[] a, double b) {
            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b);
            }
            return vals;
        }

        /// <summary>
        /// An int vector and a double vector follow the same index-pairing and length-one broadcast
        /// rules as the other vector pairs. For [1,2] against [1.0,2.5] the result is [false,true].
        /// </summary>
        public static bool[] NE(int[] a, double[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("a.length != b.Length");
            }

            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b[i]);
            }
            return vals;
        }

        /// <summary>
        /// Int matrix with a double vector; only axes 1 and 2 are accepted.
        /// </summary>
        public static bool[,] NE(int[,] a, double[] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");

            }
        }

        /// <summary>
        /// Row-wise helper: each int cell is compared with the double at its row index. A
        /// single-element b falls back to the matrix-scalar overload.
        /// </summary>
        private static bool[,] NEFirstAxis(int[,] a, double[] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            if (rowsA != b.Length) {
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ri]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-wise helper: each int cell is compared with the double at its column index.
        /// </summary>
        private static bool[,] NESecondAxis(int[,] a, double[] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            if (colsA != b.Length) {
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not match the number of columns in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Int vector against a double matrix, where the result takes the matrix bounds.
        /// </summary>
        public static bool[,] NE(int[] a, double[,] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Row-wise: a[r] is widened and compared with every double in row r.
        /// </summary>
        public static bool[,] NEFirstAxis(int[] a, double[,] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (rowsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of rows in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a[ri], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-wise: a[c] is widened and compared with every double in column c.
        /// </summary>
        public static bool[,] NESecondAxis(int[] a, double[,] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (colsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of columns in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a[ci], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Broadcasts one int over a double matrix.
        /// </summary>
        public static bool[,] NE(int a, double[,] b) {
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a, b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Broadcasts one double over an int matrix.
        /// </summary>
        public static bool[,] NE(int[,] a, double b) {
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b);
                }
            }
            return vals;
        }

        /// <summary>
        /// Whole-matrix int/double comparison with 1x1 broadcasting on either side.
        /// </summary>
        public static bool[,] NE(int[,] a, double[,] b) {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            if ((rowsA != rowsB) || (colsA != colsB)) {
                if ((rowsA == 1) && (colsA == 1)) { return NE(a[0, 0], b); }
                if ((rowsB == 1) && (colsB == 1)) { return NE(a, b[0, 0]); }
                throw new Exception("a and b are not the same shape.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ri, ci]);
                }
            }
            return vals;
        }


        /// <summary>
        /// Same widening as the int/double overload with the operands swapped, so NE(2.0, 2) is
        /// false.
        /// </summary>
        public static bool NE(double a, int b) {
            return (a != b);
        }

        /// <summary>
        /// One double is compared against every int in b.
        /// </summary>
        public static bool[] NE(double a, int[] b) {
            bool[] vals = new bool[b.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a, b[i]);
            }
            return vals;
        }

        /// <summary>
        /// Each double in a is compared against the single int b.
        /// </summary>
        public static bool[] NE(double[] a, int b) {
            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b);
            }
            return vals;
        }

        /// <summary>
        /// Pairs a double vector with an int vector under the same length rules. For [0.5] against
        /// [0,1] the single double is broadcast, giving [true,true].
        /// </summary>
        public static bool[] NE(double[] a, int[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("a.length != b.Length");
            }

            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b[i]);
            }
            return vals;
        }

        /// <summary>
        /// Double matrix with an int vector, dispatched on axis 1 (rows) or 2 (columns).
        /// </summary>
        public static bool[,] NE(double[,] a, int[] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");

            }
        }

        /// <summary>
        /// Row-wise: b[r] is widened and compared with each double in row r.
        /// </summary>
        private static bool[,] NEFirstAxis(double[,] a, int[] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            if (rowsA != b.Length) {
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ri]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-wise: b[c] is widened and compared with each double in column c.
        /// </summary>
        private static bool[,] NESecondAxis(double[,] a, int[] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            if (colsA != b.Length) {
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not match the number of columns in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Double vector against an int matrix, where the int matrix sets the result shape.
        /// </summary>
        public static bool[,] NE(double[] a, int[,] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Row-wise: a[r] is compared with each int in row r of b.
        /// </summary>
        public static bool[,] NEFirstAxis(double[] a, int[,] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (rowsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of rows in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a[ri], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-wise: a[c] is compared with each int in column c of b.
        /// </summary>
        public static bool[,] NESecondAxis(double[] a, int[,] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (colsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of columns in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a[ci], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// One double is spread across an int matrix.
        /// </summary>
        public static bool[,] NE(double a, int[,] b) {
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a, b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// One int is spread across a double matrix.
        /// </summary>
        public static bool[,] NE(double[,] a, int b) {
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b);
                }
            }
            return vals;
        }

        /// <summary>
        /// Whole-matrix double/int comparison with 1x1 broadcasting on either side.
        /// </summary>
        public static bool[,] NE(double[,] a, int[,] b) {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            if ((rowsA != rowsB) || (colsA != colsB)) {
                if ((rowsA == 1) && (colsA == 1)) { return NE(a[0, 0], b); }
                if ((rowsB == 1) && (colsB == 1)) { return NE(a, b[0, 0]); }
                throw new Exception("a and b are not the same shape.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ri, ci]);
                }
            }
            return vals;
        }


        /// <summary>
        /// Plain IEEE comparison: NaN is unequal to everything including itself, so NE(NaN, NaN) is
        /// true, while 0.0 and -0.0 compare equal and give false. No tolerance is applied, so 0.1 +
        /// 0.2 against 0.3 reports true.
        /// </summary>
        public static bool NE(double a, double b) {
            return (a != b);
        }

        /// <summary>
        /// One double is spread across b, and the result length follows b.
        /// </summary>
        public static bool[] NE(double a, double[] b) {
            bool[] vals = new bool[b.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a, b[i]);
            }
            return vals;
        }

        /// <summary>
        /// The single double b is compared with each element of a.
        /// </summary>
        public static bool[] NE(double[] a, double b) {
            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b);
            }
            return vals;
        }

        /// <summary>
        /// Double vectors pair by index, or broadcast a length-one side. [NaN] against [NaN, 1.0]
        /// gives [true,true].
        /// </summary>
        public static bool[] NE(double[] a, double[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("a.length != b.Length");
            }

            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b[i]);
            }
            return vals;
        }

        /// <summary>
        /// Double matrix and double vector dispatcher; any axis other than 1 or 2 throws.
        /// </summary>
        public static bool[,] NE(double[,] a, double[] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        /// <summary>
        /// Row-wise: b[r] applies to every cell in row r. A single-element b becomes a scalar over
        /// the whole matrix.
        /// </summary>
        private static bool[,] NEFirstAxis(double[,] a, double[] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            if (rowsA != b.Length) {
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ri]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-wise: b[c] applies to every cell in column c.
        /// </summary>
        private static bool[,] NESecondAxis(double[,] a, double[] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            if (colsA != b.Length) {
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not match the number of columns in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Double vector against a double matrix, with the matrix setting the bounds.
        /// </summary>
        public static bool[,] NE(double[] a, double[,] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Row-wise: a[r] is compared with every cell of row r. A length-one a is broadcast through
        /// the scalar-matrix overload.
        /// </summary>
        public static bool[,] NEFirstAxis(double[] a, double[,] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (rowsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of rows in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a[ri], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-wise: a[c] is compared with every cell of column c.
        /// </summary>
        public static bool[,] NESecondAxis(double[] a, double[,] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (colsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of columns in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a[ci], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Spreads one double over a double matrix.
        /// </summary>
        public static bool[,] NE(double a, double[,] b) {
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a, b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Spreads one double over a double matrix, with the matrix on the left.
        /// </summary>
        public static bool[,] NE(double[,] a, double b) {
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b);
                }
            }
            return vals;
        }

        /// <summary>
        /// Whole-matrix double comparison with the same 1x1 broadcast and exact-shape rule as the
        /// other matrix pairs.
        /// </summary>
        public static bool[,] NE(double[,] a, double[,] b) {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            if ((rowsA != rowsB) || (colsA != colsB)) {
                if ((rowsA == 1) && (colsA == 1)) { return NE(a[0, 0], b); }
                if ((rowsB == 1) && (colsB == 1)) { return NE(a, b[0, 0]); }
                throw new Exception("a and b are not the same shape.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ri, ci]);
                }
            }
            return vals;
        }


        /// <summary>
        /// Chars compare by UTF-16 code unit, so 'a' and 'A' differ and no culture or case folding
        /// applies.
        /// </summary>
        public static bool NE(char a, char b) {
            return (a != b);
        }

        /// <summary>
        /// One char is compared with every char in b.
        /// </summary>
        public static bool[] NE(char a, char[] b) {
            bool[] vals = new bool[b.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a, b[i]);
            }
            return vals;
        }

        /// <summary>
        /// Every char in a is compared with the single char b.
        /// </summary>
        public static bool[] NE(char[] a, char b) {
            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b);
            }
            return vals;
        }

        /// <summary>
        /// Char vectors pair by index, or broadcast a length-one side; the string overloads below
        /// rely on these rules.
        /// </summary>
        public static bool[] NE(char[] a, char[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("a.length != b.Length");
            }

            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = NE(a[i], b[i]);
            }
            return vals;
        }

        /// <summary>
        /// Char matrix with a char vector, dispatched on axis 1 (rows) or 2 (columns).
        /// </summary>
        public static bool[,] NE(char[,] a, char[] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");

            }
        }

        /// <summary>
        /// Row-wise: each cell of row r is compared with b[r].
        /// </summary>
        private static bool[,] NEFirstAxis(char[,] a, char[] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            if (rowsA != b.Length) {
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ri]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-wise: each cell of column c is compared with b[c].
        /// </summary>
        private static bool[,] NESecondAxis(char[,] a, char[] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            if (colsA != b.Length) {
                if (b.Length == 1) { return NE(a, b[0]); }
                throw new Exception("b.Length does not match the number of columns in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Char vector against a char matrix, with the matrix setting the result shape.
        /// </summary>
        public static bool[,] NE(char[] a, char[,] b, int axis) {
            switch (axis) {
                case 1:
                    return NEFirstAxis(a, b);
                case 2:
                    return NESecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }

        /// <summary>
        /// Row-wise: a[r] is compared with every char in row r of b.
        /// </summary>
        public static bool[,] NEFirstAxis(char[] a, char[,] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (rowsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of rows in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a[ri], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Column-wise: a[c] is compared with every char in column c of b.
        /// </summary>
        public static bool[,] NESecondAxis(char[] a, char[,] b) {
            // if a is being operated down the rows, a must have the same number of columns as b
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            if (colsB != a.Length) {
                if (a.Length == 1) { return NE(a[0], b); }
                throw new Exception("a.Length does not match the number of columns in b.");
            }

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a[ci], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Spreads one char over a char matrix.
        /// </summary>
        public static bool[,] NE(char a, char[,] b) {
            int rowsB, colsB;
            GetMatBounds(b, out rowsB, out colsB);

            bool[,] vals = new bool[rowsB, colsB];
            for (int ri = 0; ri < rowsB; ri++) {
                for (int ci = 0; ci < colsB; ci++) {
                    vals[ri, ci] = NE(a, b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Spreads one char over a char matrix, with the matrix on the left.
        /// </summary>
        public static bool[,] NE(char[,] a, char b) {
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b);
                }
            }
            return vals;
        }

        /// <summary>
        /// Whole-matrix char comparison with 1x1 broadcasting on either side.
        /// </summary>
        public static bool[,] NE(char[,] a, char[,] b) {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            if ((rowsA != rowsB) || (colsA != colsB)) {
                if ((rowsA == 1) && (colsA == 1)) { return NE(a[0, 0], b); }
                if ((rowsB == 1) && (colsB == 1)) { return NE(a, b[0, 0]); }
                throw new Exception("a and b are not the same shape.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    vals[ri, ci] = NE(a[ri, ci], b[ri, ci]);
                }
            }
            return vals;
        }

        /// <summary>
        /// Copies both strings to char arrays and compares them character by character, so a null
        /// argument fails at ToCharArray. "abc" against "abd" gives [false,false,true], "x" against
        /// "xyz" broadcasts to [false,true,true], and lengths 2 and 3 throw.
        /// </summary>
        public static bool[] NE(string a, string b) {
            return SharpArrays.NE(a.ToCharArray(), b.ToCharArray());
        }

        /// <summary>
        /// Turns the string into chars and reuses the char-vector comparison with its length rules.
        /// </summary>
        public static bool[] NE(string a, char[] b) {
            return NE(a.ToCharArray(), b);
        }

        /// <summary>
        /// Compares every character of the string with one char; an empty string gives an empty
        /// result.
        /// </summary>
        public static bool[] NE(string a, char b) {
            return NE(a.ToCharArray(), b);
        }

        /// <summary>
        /// Mirror of the string/char-array overload with the string on the right.
        /// </summary>
        public static bool[] NE(char[] a, string b) {
            return NE(a, b.ToCharArray());
        }

        /// <summary>
        /// Compares one char with every character of the string.
        /// </summary>
        public static bool[] NE(char a, string b) {
            return NE(a, b.ToCharArray());
        }
        #endregion

        #region And

        /// <summary>
        /// Logical AND written as a branch: a false a returns false without looking at b, and a
        /// true a returns b. Both arguments are already evaluated by the caller, so the result
        /// equals a &amp;&amp; b on the two values.
        /// </summary>
        public static bool And(bool a, bool b) {
            if (a) {
                return b;
            } else {
                return false;
            }
        }

        /// <summary>
        /// One bool is ANDed with each element of b; a false a yields all false of b's length.
        /// </summary>
        public static bool[] And(bool a, bool[] b) {
            bool[] vals = new bool[b.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = And(a, b[i]);
            }
            return vals;
        }

        /// <summary>
        /// Each element of a is ANDed with the single bool b.
        /// </summary>
        public static bool[] And(bool[] a, bool b) {
            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = And(a[i], b);
            }
            return vals;
        }

        /// <summary>
        /// Bool vectors follow the same length rules as NE. [true,false] with [true] gives
        /// [true,false], and lengths 2 and 3 throw.
        /// </summary>
        public static bool[] And(bool[] a, bool[] b) {
            if (a.Length != b.Length) {
                if (a.Length == 1) { return And(a[0], b); }
                if (b.Length == 1) { return And(a, b[0]); }
                throw new Exception("a.length != b.Length");
            }

            bool[] vals = new bool[a.Length];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = And(a[i], b[i]);
            }
            return vals;
        }

        /// <summary>
        /// Axis dispatcher for AND between a bool matrix and a bool vector; any axis other than 1
        /// or 2 throws.
        /// </summary>
        public static bool[,] And(bool[,] a, bool[] b, int axis) {
            switch (axis) {
                case 1:
                    return AndFirstAxis(a, b);
                case 2:
                    return AndSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");

            }
        }

        /// <summary>
        /// Row-wise AND: for a 2x2 of all true and b = [true,false], row 0 stays true and row 1
        /// becomes false.
        /// </summary>
        private static bool[,] AndFirstAxis(bool[,] a, bool[] b) {
            // if a is being operated down the columns, a must have the same number of rows as b
            int rowsA, colsA;
            GetMatBounds(a, out rowsA, out colsA);

            if (rowsA != b.Length) {
                // A single-element b is ANDed with every cell through the matrix-scalar And
                // overload.
                if (b.Length == 1) { return And(a, b[0]); }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            bool[,] vals = new bool[rowsA, colsA];
            for (int ri = 0; ri < rowsA; ri++) {
                for (int ci = 0; ci < colsA; ci++) {
                    // Each row r is masked by b[r], so a false entry clears the whole row.
                    vals[ri, ci] = And(a[ri, ci], b[ri]);
                }
            }
            return vals;
        }
        #endregion
    }
}
