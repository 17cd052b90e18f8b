/*
 * Computes element-wise subtraction and multiplication over scalars, one-dimensional arrays and
 * two-dimensional arrays of int, double and bool. Each array overload returns a newly allocated
 * array and never writes to its inputs. Each one loops over the elements and passes every pair to
 * the scalar overload of the same name, so the scalar Minus and Times methods do all the
 * arithmetic. When shapes differ, a side with one element (length 1 or 1×1) is used as a scalar
 * through the scalar-with-array overload; any other mismatch throws System.Exception.
 * Vector-with-matrix pairs take an axis of 1 or 2 and dispatch to a FirstAxis or SecondAxis
 * helper.
 */
using System;

namespace Garvirel
{
    /// <summary>
    /// Provides overloads for array based calculations.
    /// </summary>
    internal sealed partial class SharpArrays
    {
        /// <summary>
        /// Subtracts each row of matrix b from the int vector a, pairing a[c] with column c, so a
        /// needs one entry per column of b. Example: a = [1, 2] and b = [[5, 7], [9, 11]] give
        /// [[-4, -5], [-8, -9]], because each cell is a[c] - b[r, c].
        /// </summary>
        public static double[,] MinusSecondAxis(int[] a, double[,] b)
        {
            int rows, cols;
            // The row and column counts reported for b size the result and bound both loops, so
            // each cell of b is read exactly once.
            GetMatBounds(b, out rows, out cols);
            // A length that differs from the column count is allowed only for a one-element a,
            // which is then applied to every cell. An empty a against a b that has columns
            // therefore throws. A one-element a against a one-column b takes the loop below and
            // gives the same values.
            if (cols != a.Length)
            {
                if (a.Length == 1)
                    return Minus(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of columns in b.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Subtracts every cell of b from the int a. This is the target of the one-element a
        /// branches in the int-vector and int-matrix overloads above.
        /// </summary>
        public static double[,] Minus(int a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a, b[r, c]);
            return result;
        }        
        /// <summary>
        /// Subtracts the double b from every cell of the int matrix a. The int cells widen to
        /// double, so the result is double[,] even though a holds ints.
        /// </summary>
        public static double[,] Minus(int[,] a, double b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r, c], b);
            return result;
        }        
        /// <summary>
        /// Cell-by-cell a - b for matrices of the same shape, where a 1×1 matrix on either side
        /// acts as a scalar.
        /// </summary>
        public static double[,] Minus(int[,] a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            int brows, bcols;
            GetMatBounds(b, out brows, out bcols);
            // A 1×3 matrix against a 3×1 matrix is neither the same shape nor 1×1 on either side,
            // so it throws; no single row or column is stretched. Two 1×1 inputs match in shape
            // and go straight to the loop.
            if (rows != brows || cols != bcols)
            {
                // a is tested first, so a 1×1 a against a 2×2 b gives a[0, 0] minus each cell of
                // b, keeping the subtraction order.
                if (rows == 1 && cols == 1)
                    return Minus(a[0, 0], b);
                else if (brows == 1 && bcols == 1)
                    return Minus(a, b[0, 0]);
                else
                    throw new Exception("a and b are not the same shape.");
            }
            // rows and cols come from a; once the check above has passed, they equal b's bounds.
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r, c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Scalar subtraction used by every overload whose right operand is an int element. The int
        /// converts exactly to double, and NaN or infinity in a passes through as IEEE double
        /// arithmetic defines.
        /// </summary>
        public static double Minus(double a, int b)
        {
            return a - b;
        }        
        /// <summary>
        /// Computes the scalar minus each element: a = 5 and b = [1, 2] give [4, 3]. An empty b
        /// gives an empty array.
        /// </summary>
        public static double[] Minus(double a, int[] b)
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Minus(a, b[i]);
            return result;
        }        
        /// <summary>
        /// Computes each element minus the int: a = [1.5, 2] and b = 1 give [0.5, 1].
        /// </summary>
        public static double[] Minus(double[] a, int b)
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Minus(a[i], b);
            return result;
        }        
        public static double[] Minus(double[] a, int[] b)
        {
            // Different lengths are allowed only when one side has a single element. For example,
            // a = [10] and b = [1, 2, 3] give [9, 8, 7]. An empty a against a one-element b takes
            // the b branch and returns an empty array. A one-element a against an empty b also
            // returns an empty array, from the a branch.
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                    return Minus(a[0], b);
                else if (b.Length == 1)
                    return Minus(a, b[0]);
                // Reached only when neither length is 1, since both branches above return.
                throw new Exception("a.length != b.Length");
            }
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Minus(a[i], b[i]);
            return result;
        }        
        /// <summary>
        /// Axis 1 matches b to the rows of a and axis 2 matches it to the columns; any other value
        /// throws. For a square a both axes accept the same b but give different results: a = [[5,
        /// 5], [5, 5]] with b = [1, 2] gives [[4, 4], [3, 3]] on axis 1 and [[4, 3], [4, 3]] on
        /// axis 2.
        /// </summary>
        public static double[,] Minus(double[,] a, int[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinusFirstAxis(a, b);

                case 2:
                    return MinusSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Computes result[r, c] = a[r, c] - b[r], so every cell of row r loses the same entry of
        /// b. With a = [[5, 6], [7, 8]] and b = [1, 2] the result is [[4, 5], [5, 6]].
        /// </summary>
        private static double[,] MinusFirstAxis(double[,] a, int[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            // A one-element b is applied to every cell whatever the row count; any other mismatch
            // with the row count throws.
            if (rows != b.Length)
            {
                if (b.Length == 1)
                    return Minus(a, b[0]);
                else
                    throw new Exception("b.Length does not equal the number of rows in a.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r, c], b[r]);
            return result;
        }
        /// <summary>
        /// Computes result[r, c] = a[r, c] - b[c], so b is subtracted from every row. With a = [[5,
        /// 6], [7, 8]] and b = [1, 2] the result is [[4, 4], [6, 6]].
        /// </summary>
        private static double[,] MinusSecondAxis(double[,] a, int[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            // Only the column count is checked against b; the row count can be anything, including
            // one.
            if (cols != b.Length)
            {
                if (b.Length == 1)
                    return Minus(a, b[0]);
                else
                    throw new Exception("b.Length does not match the number of columns in a.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r, c], b[c]);
            return result;
        }
        /// <summary>
        /// Counterpart of the axis switch above with the vector on the left, so each result cell is
        /// an entry of a minus a cell of b.
        /// </summary>
        public static double[,] Minus(double[] a, int[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinusFirstAxis(a, b);

                case 2:
                    return MinusSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// Computes a[r] minus every cell of row r in b: a = [10, 20] and b = [[1, 2], [3, 4]] give
        /// [[9, 8], [17, 16]]. The method is public, so callers can reach it without the axis
        /// switch.
        /// </summary>
        public static double[,] MinusFirstAxis(double[] a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            // a must have one entry per row of b unless it has a single element, which is then
            // subtracted from as a scalar.
            if (rows != a.Length)
            {
                if (a.Length == 1)
                    return Minus(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of rows in b.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r], b[r, c]);
            return result;
        }
        /// <summary>
        /// Computes a[c] minus every cell in column c: a = [10, 20] and b = [[1, 2], [3, 4]] give
        /// [[9, 18], [7, 16]].
        /// </summary>
        public static double[,] MinusSecondAxis(double[] a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            if (cols != a.Length)
            {
                if (a.Length == 1)
                    return Minus(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of columns in b.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Computes the double a minus each int cell; every call goes through Minus(double, int),
        /// which widens the cell.
        /// </summary>
        public static double[,] Minus(double a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a, b[r, c]);
            return result;
        }        
        /// <summary>
        /// Computes each double cell minus the int b, converting b to double in the scalar
        /// Minus(double, int).
        /// </summary>
        public static double[,] Minus(double[,] a, int b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r, c], b);
            return result;
        }        
        /// <summary>
        /// Follows the same shape rules as the int[,] minus double[,] form, with the element types
        /// swapped. A 1×1 a goes to Minus(double, int[,]) and a 1×1 b goes to Minus(double[,],
        /// int).
        /// </summary>
        public static double[,] Minus(double[,] a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            int brows, bcols;
            GetMatBounds(b, out brows, out bcols);
            // A 2×3 a against a 1×1 b takes the b branch and subtracts b[0, 0] from all six cells
            // of a.
            if (rows != brows || cols != bcols)
            {
                if (rows == 1 && cols == 1)
                    return Minus(a[0, 0], b);
                else if (brows == 1 && bcols == 1)
                    return Minus(a, b[0, 0]);
                else
                    throw new Exception("a and b are not the same shape.");
            }
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r, c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Scalar subtraction for two doubles. It is also what every int-and-double pair resolves
        /// to when the int is on the left, because int widens to double implicitly.
        /// </summary>
        public static double Minus(double a, double b)
        {
            return a - b;
        }        
        /// <summary>
        /// Computes the scalar minus each element. An empty b returns an empty array without
        /// touching a.
        /// </summary>
        public static double[] Minus(double a, double[] b)
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Minus(a, b[i]);
            return result;
        }        
        /// <summary>
        /// Computes each element minus the scalar; a = [2, 4] and b = 0.5 give [1.5, 3.5].
        /// </summary>
        public static double[] Minus(double[] a, double b)
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Minus(a[i], b);
            return result;
        }        
        /// <summary>
        /// Element-wise a - b for double vectors, with the same length and one-element rules as the
        /// int-vector version above.
        /// </summary>
        public static double[] Minus(double[] a, double[] b)
        {
            // For example, a = [1.5, 2.5] against b = [0.5] takes the b branch and gives [1, 2].
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                    return Minus(a[0], b);
                else if (b.Length == 1)
                    return Minus(a, b[0]);
                throw new Exception("a.length != b.Length");
            }
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Minus(a[i], b[i]);
            return result;
        }        
        /// <summary>
        /// Same axis switch as the int-vector overload, with double entries in the vector.
        /// </summary>
        public static double[,] Minus(double[,] a, double[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinusFirstAxis(a, b);

                case 2:
                    return MinusSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Works row by row, so b has one entry per row. a = [[1, 2, 3], [4, 5, 6]] with b = [0.5,
        /// 1] gives [[0.5, 1.5, 2.5], [3, 4, 5]].
        /// </summary>
        private static double[,] MinusFirstAxis(double[,] a, double[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            if (rows != b.Length)
            {
                if (b.Length == 1)
                    return Minus(a, b[0]);
                else
                    throw new Exception("b.Length does not equal the number of rows in a.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r, c], b[r]);
            return result;
        }
        /// <summary>
        /// Works column by column, so b has one entry per column. a = [[1, 2, 3], [4, 5, 6]] with b
        /// = [1, 2, 3] gives [[0, 0, 0], [3, 3, 3]].
        /// </summary>
        private static double[,] MinusSecondAxis(double[,] a, double[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            if (cols != b.Length)
            {
                if (b.Length == 1)
                    return Minus(a, b[0]);
                else
                    throw new Exception("b.Length does not match the number of columns in a.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r, c], b[c]);
            return result;
        }
        /// <summary>
        /// Axis switch for a double vector on the left; the vector entries are the minuends in both
        /// helpers.
        /// </summary>
        public static double[,] Minus(double[] a, double[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinusFirstAxis(a, b);

                case 2:
                    return MinusSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// Runs the vector a down the rows of b. A 2×3 b needs a.Length of 2 here but 3 on the
        /// second axis, so the same vector rarely fits both.
        /// </summary>
        public static double[,] MinusFirstAxis(double[] a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            // A one-element a is subtracted from as a scalar over every cell; any other length
            // that differs from the row count throws.
            if (rows != a.Length)
            {
                if (a.Length == 1)
                    return Minus(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of rows in b.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r], b[r, c]);
            return result;
        }
        /// <summary>
        /// Pairs a[c] with column c, so a.Length must equal the column count of b unless a has one
        /// element.
        /// </summary>
        public static double[,] MinusSecondAxis(double[] a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            if (cols != a.Length)
            {
                if (a.Length == 1)
                    return Minus(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of columns in b.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Computes the double a minus every cell of b; this is the one-element target for the
        /// double-vector and double-matrix overloads.
        /// </summary>
        public static double[,] Minus(double a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a, b[r, c]);
            return result;
        }        
        /// <summary>
        /// Computes each cell minus b; the double-matrix overloads call it when b is 1×1 or has one
        /// element.
        /// </summary>
        public static double[,] Minus(double[,] a, double b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r, c], b);
            return result;
        }        
        /// <summary>
        /// Cell-by-cell a - b for two double matrices. Two 1×1 inputs match in shape and take the
        /// loop, giving a 1×1 result rather than a scalar.
        /// </summary>
        public static double[,] Minus(double[,] a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            int brows, bcols;
            GetMatBounds(b, out brows, out bcols);
            if (rows != brows || cols != bcols)
            {
                // Only a side that is exactly 1×1 acts as a scalar; a 1×4 against a 2×4 throws
                // rather than repeating the row.
                if (rows == 1 && cols == 1)
                    return Minus(a[0, 0], b);
                else if (brows == 1 && bcols == 1)
                    return Minus(a, b[0, 0]);
                else
                    throw new Exception("a and b are not the same shape.");
            }
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Minus(a[r, c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Multiplies two flags after both pass through ToAplBool and returns the product as an
        /// int, so two bool inputs give a number, not a bool.
        /// </summary>
        public static int Times(bool a, bool b)
        {
            return ToAplBool(a) * ToAplBool(b);
        }        
        /// <summary>
        /// Multiplies the one flag a with each flag in b; the result has b's length.
        /// </summary>
        public static int[] Times(bool a, bool[] b)
        {
            int[] result = new int[b.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a, b[i]);
            return result;
        }        
        /// <summary>
        /// Multiplies each flag in a with the single flag b, giving an int array of a's length.
        /// </summary>
        public static int[] Times(bool[] a, bool b)
        {
            int[] result = new int[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a[i], b);
            return result;
        }        
        /// <summary>
        /// Element-wise product of two bool arrays as ints, where a one-element side is spread over
        /// the other side.
        /// </summary>
        public static int[] Times(bool[] a, bool[] b)
        {
            // Example: a = [true] against a three-element b takes the a branch and returns three
            // products. A two-element a against a three-element b throws.
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else if (b.Length == 1)
                    return Times(a, b[0]);
                throw new Exception("a.length != b.Length");
            }
            int[] result = new int[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a[i], b[i]);
            return result;
        }        
        /// <summary>
        /// Axis 1 pairs b[r] with every cell in row r, and axis 2 pairs b[c] with every cell in
        /// column c; any other value throws.
        /// </summary>
        public static int[,] Times(bool[,] a, bool[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return TimesFirstAxis(a, b);

                case 2:
                    return TimesSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Every cell in row r is multiplied by b[r], so b must have one flag per row of a unless
        /// it has only one.
        /// </summary>
        private static int[,] TimesFirstAxis(bool[,] a, bool[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            if (rows != b.Length)
            {
                if (b.Length == 1)
                    return Times(a, b[0]);
                else
                    throw new Exception("b.Length does not equal the number of rows in a.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[r]);
            return result;
        }
        /// <summary>
        /// Every cell in column c is multiplied by b[c]; a one-element b applies to the whole
        /// matrix.
        /// </summary>
        private static int[,] TimesSecondAxis(bool[,] a, bool[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            if (cols != b.Length)
            {
                if (b.Length == 1)
                    return Times(a, b[0]);
                else
                    throw new Exception("b.Length does not match the number of columns in a.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[c]);
            return result;
        }
        /// <summary>
        /// Axis switch for a bool vector on the left of a bool matrix; multiplication does not
        /// depend on order, so only the row or column pairing differs from the overload above.
        /// </summary>
        public static int[,] Times(bool[] a, bool[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return TimesFirstAxis(a, b);

                case 2:
                    return TimesSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// Multiplies a[r] into every cell of row r in b; a needs one flag per row unless it has a
        /// single flag.
        /// </summary>
        public static int[,] TimesFirstAxis(bool[] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            if (rows != a.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of rows in b.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r], b[r, c]);
            return result;
        }
        /// <summary>
        /// Multiplies a[c] into every cell of column c in b; a needs one flag per column unless it
        /// has a single flag.
        /// </summary>
        public static int[,] TimesSecondAxis(bool[] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            if (cols != a.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of columns in b.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Multiplies the single flag with each cell of b, producing an int matrix with b's bounds.
        /// </summary>
        public static int[,] Times(bool a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a, b[r, c]);
            return result;
        }        
        /// <summary>
        /// Multiplies each cell of a with the single flag b.
        /// </summary>
        public static int[,] Times(bool[,] a, bool b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b);
            return result;
        }        
        /// <summary>
        /// Cell-by-cell product of two bool matrices as ints; a 1×1 side is spread over the other,
        /// and any other shape mismatch throws.
        /// </summary>
        public static int[,] Times(bool[,] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            int brows, bcols;
            GetMatBounds(b, out brows, out bcols);
            // A 1×1 a is tested before a 1×1 b, though for a product both orders give the same
            // values.
            if (rows != brows || cols != bcols)
            {
                if (rows == 1 && cols == 1)
                    return Times(a[0, 0], b);
                else if (brows == 1 && bcols == 1)
                    return Times(a, b[0, 0]);
                else
                    throw new Exception("a and b are not the same shape.");
            }
            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Multiplies the converted flag by b in int arithmetic, so the result is b itself or a
        /// multiple of it, depending on what ToAplBool returns.
        /// </summary>
        public static int Times(bool a, int b)
        {
            return ToAplBool(a) * b;
        }        
        /// <summary>
        /// Multiplies the flag a with each int in b, giving an int array with b's length.
        /// </summary>
        public static int[] Times(bool a, int[] b)
        {
            int[] result = new int[b.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a, b[i]);
            return result;
        }        
        /// <summary>
        /// Multiplies each flag in a with the int b.
        /// </summary>
        public static int[] Times(bool[] a, int b)
        {
            int[] result = new int[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a[i], b);
            return result;
        }        
        /// <summary>
        /// Element-wise flag-times-int product, using the same length rules as the other vector
        /// pairs.
        /// </summary>
        public static int[] Times(bool[] a, int[] b)
        {
            // A one-element a against b = [3, 4] goes through Times(bool, int[]) and returns two
            // values; lengths 2 and 3 throw.
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else if (b.Length == 1)
                    return Times(a, b[0]);
                throw new Exception("a.length != b.Length");
            }
            int[] result = new int[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a[i], b[i]);
            return result;
        }        
        /// <summary>
        /// Axis switch for a bool matrix and an int vector; axis 1 pairs b with rows and axis 2
        /// pairs it with columns.
        /// </summary>
        public static int[,] Times(bool[,] a, int[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return TimesFirstAxis(a, b);

                case 2:
                    return TimesSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Multiplies each cell in row r by the int b[r]; a one-element b scales every cell.
        /// </summary>
        private static int[,] TimesFirstAxis(bool[,] a, int[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            if (rows != b.Length)
            {
                if (b.Length == 1)
                    return Times(a, b[0]);
                else
                    throw new Exception("b.Length does not equal the number of rows in a.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[r]);
            return result;
        }
        /// <summary>
        /// Multiplies each cell in column c by the int b[c]; only the column count is checked
        /// against b.
        /// </summary>
        private static int[,] TimesSecondAxis(bool[,] a, int[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            if (cols != b.Length)
            {
                if (b.Length == 1)
                    return Times(a, b[0]);
                else
                    throw new Exception("b.Length does not match the number of columns in a.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[c]);
            return result;
        }
        /// <summary>
        /// Axis switch for a bool vector on the left of an int matrix.
        /// </summary>
        public static int[,] Times(bool[] a, int[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return TimesFirstAxis(a, b);

                case 2:
                    return TimesSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// Multiplies the flag a[r] into every int cell of row r in b.
        /// </summary>
        public static int[,] TimesFirstAxis(bool[] a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            if (rows != a.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of rows in b.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r], b[r, c]);
            return result;
        }
        /// <summary>
        /// Multiplies the flag a[c] into every int cell of column c in b.
        /// </summary>
        public static int[,] TimesSecondAxis(bool[] a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            if (cols != a.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of columns in b.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Multiplies the single flag with every int cell of b.
        /// </summary>
        public static int[,] Times(bool a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a, b[r, c]);
            return result;
        }        
        /// <summary>
        /// Multiplies every flag in a by the int b.
        /// </summary>
        public static int[,] Times(bool[,] a, int b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b);
            return result;
        }        
        /// <summary>
        /// Cell-by-cell product of a bool matrix and an int matrix with the 1×1 scalar rule. A 3×3
        /// against a 1×1 b multiplies all nine flags by b[0, 0].
        /// </summary>
        public static int[,] Times(bool[,] a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            int brows, bcols;
            GetMatBounds(b, out brows, out bcols);
            if (rows != brows || cols != bcols)
            {
                if (rows == 1 && cols == 1)
                    return Times(a[0, 0], b);
                else if (brows == 1 && bcols == 1)
                    return Times(a, b[0, 0]);
                else
                    throw new Exception("a and b are not the same shape.");
            }
            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Multiplies a flag by a double; the value from ToAplBool is promoted to double, so the
        /// result type is double.
        /// </summary>
        public static double Times(bool a, double b)
        {
            return ToAplBool(a) * b;
        }        
        /// <summary>
        /// Multiplies the flag a with each double in b; an empty b gives an empty array.
        /// </summary>
        public static double[] Times(bool a, double[] b)
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a, b[i]);
            return result;
        }        
        /// <summary>
        /// Multiplies each flag in a with the double b, giving a double array of a's length.
        /// </summary>
        public static double[] Times(bool[] a, double b)
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a[i], b);
            return result;
        }        
        /// <summary>
        /// Element-wise product of flags and doubles, with the one-element rule on either side and
        /// a throw for any other length mismatch.
        /// </summary>
        public static double[] Times(bool[] a, double[] b)
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else if (b.Length == 1)
                    return Times(a, b[0]);
                throw new Exception("a.length != b.Length");
            }
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a[i], b[i]);
            return result;
        }        
        /// <summary>
        /// Axis switch for a bool matrix and a double vector.
        /// </summary>
        public static double[,] Times(bool[,] a, double[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return TimesFirstAxis(a, b);

                case 2:
                    return TimesSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Multiplies every cell in row r by b[r], producing doubles.
        /// </summary>
        private static double[,] TimesFirstAxis(bool[,] a, double[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            if (rows != b.Length)
            {
                if (b.Length == 1)
                    return Times(a, b[0]);
                else
                    throw new Exception("b.Length does not equal the number of rows in a.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[r]);
            return result;
        }
        /// <summary>
        /// Multiplies every cell in column c by b[c], producing doubles.
        /// </summary>
        private static double[,] TimesSecondAxis(bool[,] a, double[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            if (cols != b.Length)
            {
                if (b.Length == 1)
                    return Times(a, b[0]);
                else
                    throw new Exception("b.Length does not match the number of columns in a.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[c]);
            return result;
        }
        /// <summary>
        /// Axis switch for a bool vector on the left of a double matrix.
        /// </summary>
        public static double[,] Times(bool[] a, double[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return TimesFirstAxis(a, b);

                case 2:
                    return TimesSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// Multiplies the flag a[r] into each double in row r of b.
        /// </summary>
        public static double[,] TimesFirstAxis(bool[] a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            if (rows != a.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of rows in b.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r], b[r, c]);
            return result;
        }
        /// <summary>
        /// Multiplies the flag a[c] into each double in column c of b.
        /// </summary>
        public static double[,] TimesSecondAxis(bool[] a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            if (cols != a.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of columns in b.");
            }

            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Multiplies the single flag with every double cell of b.
        /// </summary>
        public static double[,] Times(bool a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a, b[r, c]);
            return result;
        }        
        /// <summary>
        /// Multiplies every flag in a by the double b.
        /// </summary>
        public static double[,] Times(bool[,] a, double b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b);
            return result;
        }        
        /// <summary>
        /// Cell-by-cell product of a bool matrix and a double matrix; a 1×1 side acts as a scalar.
        /// </summary>
        public static double[,] Times(bool[,] a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            int brows, bcols;
            GetMatBounds(b, out brows, out bcols);
            if (rows != brows || cols != bcols)
            {
                if (rows == 1 && cols == 1)
                    return Times(a[0, 0], b);
                else if (brows == 1 && bcols == 1)
                    return Times(a, b[0, 0]);
                else
                    throw new Exception("a and b are not the same shape.");
            }
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Mirror of Times(bool, int) with the int on the left; it gives the same int product with
        /// the operands swapped.
        /// </summary>
        public static int Times(int a, bool b)
        {
            return a * ToAplBool(b);
        }        
        /// <summary>
        /// Multiplies the int a with each flag in b.
        /// </summary>
        public static int[] Times(int a, bool[] b)
        {
            int[] result = new int[b.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a, b[i]);
            return result;
        }        
        /// <summary>
        /// Multiplies each int in a with the single flag b.
        /// </summary>
        public static int[] Times(int[] a, bool b)
        {
            int[] result = new int[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a[i], b);
            return result;
        }        
        /// <summary>
        /// Element-wise int-times-flag product; a one-element side is spread over the other, and
        /// any other mismatch throws.
        /// </summary>
        public static int[] Times(int[] a, bool[] b)
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else if (b.Length == 1)
                    return Times(a, b[0]);
                throw new Exception("a.length != b.Length");
            }
            int[] result = new int[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a[i], b[i]);
            return result;
        }        
        /// <summary>
        /// Axis switch for an int matrix and a bool vector; axis 1 pairs b with rows and axis 2
        /// pairs it with columns.
        /// </summary>
        public static int[,] Times(int[,] a, bool[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return TimesFirstAxis(a, b);

                case 2:
                    return TimesSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Multiplies each int in row r of a by the flag b[r].
        /// </summary>
        private static int[,] TimesFirstAxis(int[,] a, bool[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            if (rows != b.Length)
            {
                if (b.Length == 1)
                    return Times(a, b[0]);
                else
                    throw new Exception("b.Length does not equal the number of rows in a.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[r]);
            return result;
        }
        /// <summary>
        /// Multiplies each int in column c of a by the flag b[c].
        /// </summary>
        private static int[,] TimesSecondAxis(int[,] a, bool[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            if (cols != b.Length)
            {
                if (b.Length == 1)
                    return Times(a, b[0]);
                else
                    throw new Exception("b.Length does not match the number of columns in a.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[c]);
            return result;
        }
        /// <summary>
        /// Axis switch for an int vector on the left of a bool matrix.
        /// </summary>
        public static int[,] Times(int[] a, bool[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return TimesFirstAxis(a, b);

                case 2:
                    return TimesSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// Multiplies a[r] into each flag of row r in b; a needs one entry per row of b unless it
        /// has one entry.
        /// </summary>
        public static int[,] TimesFirstAxis(int[] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            if (rows != a.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of rows in b.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r], b[r, c]);
            return result;
        }
        /// <summary>
        /// Multiplies a[c] into each flag of column c in b; a needs one entry per column of b
        /// unless it has one entry.
        /// </summary>
        public static int[,] TimesSecondAxis(int[] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            if (cols != a.Length)
            {
                if (a.Length == 1)
                    return Times(a[0], b);
                else
                    throw new Exception("a.Length does not match the number of columns in b.");
            }

            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Multiplies the int a with every flag in b.
        /// </summary>
        public static int[,] Times(int a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);
            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a, b[r, c]);
            return result;
        }        
        /// <summary>
        /// Multiplies every int in a with the single flag b.
        /// </summary>
        public static int[,] Times(int[,] a, bool b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b);
            return result;
        }        
        /// <summary>
        /// Cell-by-cell product of an int matrix and a bool matrix, following the same 1×1 rule as
        /// the other matrix pairs.
        /// </summary>
        public static int[,] Times(int[,] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);
            int brows, bcols;
            GetMatBounds(b, out brows, out bcols);
            if (rows != brows || cols != bcols)
            {
                if (rows == 1 && cols == 1)
                    return Times(a[0, 0], b);
                else if (brows == 1 && bcols == 1)
                    return Times(a, b[0, 0]);
                else
                    throw new Exception("a and b are not the same shape.");
            }
            int[,] result = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    result[r, c] = Times(a[r, c], b[r, c]);
            return result;
        }        
        /// <summary>
        /// Mirror of Times(bool, double) with the double on the left; the converted flag is
        /// promoted to double before multiplying.
        /// </summary>
        public static double Times(double a, bool b)
        {
            return a * ToAplBool(b);
        }        
        /// <summary>
        /// Multiplies the double a with each flag in b, giving a double array of b's length.
        /// </summary>
        public static double[] Times(double a, bool[] b)
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a, b[i]);
            return result;
        }        
        /// <summary>
        /// Multiplies each double in a with the single flag b; an empty a gives an empty array.
        /// </summary>
        public static double[] Times(double[] a, bool b)
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
                result[i] = Times(a[i], b);
            return result;
        }        
    }
}
