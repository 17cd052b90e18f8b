/*
 * Element-wise division and exponentiation over scalars, one-dimensional vectors and
 * two-dimensional matrices of int, double and bool, with every result a double. The array
 * overloads allocate a new result array of the output shape, walk it, and pass each pair of
 * elements to a scalar overload. The division scalars here return 0 when the divisor equals zero,
 * while power hands its operands to Math.Pow. Operands of unequal shape are reconciled only when
 * one side has exactly one element, which is reused against every element of the other; otherwise
 * a System.Exception is thrown. Mixed matrix and vector forms take a 1-based axis naming the
 * matrix dimension the vector runs along.
 */
using System;
using Garvirel;

namespace Garvirel
{
    internal sealed partial class SharpArrays
    {
        #region Double Precision Division
        /// <summary>
        /// Divides one int by each element of b. The result always has b's length, so an empty b
        /// yields an empty array, and each quotient comes from the scalar overload taking two ints.
        /// </summary>
        public static double[] ZDivide(int a, int[] b) //Divide Int Element by Int Vector
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a, b[i]);
            }
            return result;
        }
        /// <summary>
        /// Mirror of the form above: every element of a is divided by the same int b, giving an
        /// array as long as a and in the same order.
        /// </summary>
        public static double[] ZDivide(int[] a, int b) //Divide Int Vector by Int Element
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a[i], b);
            }
            return result;
        }
        /// <summary>
        /// Pairs a and b element by element when their lengths match. A length-1 side is treated as
        /// a scalar, so [6] and [1,2,3] give the same result as 6 divided by each of 1, 2 and 3.
        /// </summary>
        public static double[] ZDivide(int[] a, int[] b) //Divide Int Vector by Int Vector
        {
            // A length mismatch is not an error by itself; only the single-element cases below are
            // rescued before the throw.
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    // a is checked before b, but the order does not change the outcome: when both
                    // sides have one element the lengths match and this branch is never entered.
                    return ZDivide(a[0], b);
                }
                if (b.Length == 1)
                {
                    return ZDivide(a, b[0]);
                }
                // Reached for lengths such as 2 and 3, and also for an empty vector against one of
                // length 2 or more.
                throw new Exception("a.length != b.Length");
            }
            // Lengths are equal here, including both zero, which returns an empty array without
            // reading any element.
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a[i], b[i]);
            }
            return result;
        }
        /// <summary>
        /// The axis is 1-based: 1 lines b up with the rows of a and 2 with its columns. A value of
        /// 0, or any other value, throws before any work is done.
        /// </summary>
        public static double[,] ZDivide(int[,] a, int[] b, int axis){
            switch(axis){
                case 1:
                    return ZDivideFirstAxis(a, b);
                case 2:
                    return ZDivideSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Row-wise broadcast: every element in row r is divided by b[r]. For a = [[2,4],[6,8]] and
        /// b = [2,3] the result is [[1,2],[2,2.666...]].
        /// </summary>
        static double[,] ZDivideFirstAxis(int[,] a, int[] b) //Divide Int Matrix by Int Vector along First Axis
        {
            int aRows;
            int aCols;
            // The row and column counts reported here size the result and bound both loops.
            GetMatBounds(a, out aRows, out aCols);
            // b must supply one divisor per row, so its length is compared with the row count, not
            // the column count.
            if (aRows != b.Length)
            {
                if (b.Length == 1)
                {
                    // A single divisor is applied to the whole matrix through the matrix-by-scalar
                    // overload.
                    return ZDivide(a, b[0]);
                }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    // The divisor index follows the outer loop only, so it stays fixed while the
                    // inner loop sweeps one row.
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aRow]);
                }
            }
            return result;
        }
        /// <summary>
        /// Column-wise broadcast: every element in column c is divided by b[c]. For a =
        /// [[2,4],[6,8]] and b = [2,4] the result is [[1,1],[3,2]].
        /// </summary>
        static double[,] ZDivideSecondAxis(int[,] a, int[] b) //Divide Int Matrix by Int Vector along Second Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            // Here b needs one entry per column, so a 3x2 matrix accepts a b of length 2 or 1 but
            // not 3.
            if (aCols != b.Length)
            {
                if (b.Length == 1)
                {
                    return ZDivide(a, b[0]);
                }
                throw new Exception("b.Length does not match the number of columns in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    // Indexing b by the inner loop variable is what makes each divisor follow a
                    // column rather than a row.
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Same 1-based axis switch as the matrix-on-the-left form, but here the vector supplies
        /// the numerators. Any axis other than 1 or 2 throws.
        /// </summary>
        public static double[,] ZDivide(int[] a, int[,] b, int axis){
            switch(axis){
                case 1:
                    return ZDivideFirstAxis(a, b);
                case 2:
                    return ZDivideSecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// a[r] is the numerator for every element of row r of b, so a = [12, 6] over b =
        /// [[3,4],[2,3]] gives [[4,3],[3,2]]. Unlike the matrix-on-the-left helpers, this one is
        /// public and can be called without the axis switch.
        /// </summary>
        public static double[,] ZDivideFirstAxis(int[]a, int[,] b) //Divide Int Vector by Int Matrix along First Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bRows != a.Length)
            {
                if (a.Length == 1)
                {
                    // One numerator then serves every element of b through the scalar-by-matrix
                    // overload.
                    return ZDivide(a[0], b);
                }
                throw new Exception("a.Length does not match the number of rows in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a[bRow], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// a[c] is the numerator for every element of column c of b. a must have one entry per
        /// column or exactly one.
        /// </summary>
        public static double[,] ZDivideSecondAxis(int[]a, int[,] b) //Divide Int Vector by Int Matrix along Second Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bCols != a.Length)
            {
                if (a.Length == 1)
                {
                    return ZDivide(a[0], b);
                }
                throw new Exception("a.Length does not match the number of columns in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    // The numerator index follows the column loop, so the same a[bCol] recurs on
                    // every row.
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a[bCol], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Divides one int by each element of the matrix. A matrix with zero rows or zero columns
        /// yields an empty result of the same shape.
        /// </summary>
        public static double[,] ZDivide(int a, int[,] b) //Divide Int Element by Int Matrix
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a, b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Every element of a is divided by the same b. The single-divisor fallbacks for int
        /// matrices over ints end up here.
        /// </summary>
        public static double[,] ZDivide(int[,] a, int b) //Divide Int Matrix by Int Element
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b);
                }
            }
            return result;
        }
        /// <summary>
        /// Element-wise quotient of two matrices of the same shape. A 1x1 operand on either side is
        /// treated as a scalar, so [[6]] over a 2x3 b divides 6 by each of the six elements.
        /// </summary>
        public static double[,] ZDivide(int[,] a, int[,] b) //Divide Int Matrix by Int Matrix
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            // Both dimensions must match: a 2x3 against a 3x2 is a mismatch even though the
            // element counts agree.
            if (aRows != bRows || aCols != bCols)
            {
                // Only a true 1x1 counts as a scalar. A 1xN row or an Nx1 column is not broadcast
                // here and falls through to the throw.
                if (aRows == 1 && aCols == 1)
                {
                    return ZDivide(a[0, 0], b);
                }
                if (bRows == 1 && bCols == 1)
                {
                    return ZDivide(a, b[0, 0]);
                }
                throw new Exception("a and b are not the same shape.");
            }
            // The shapes match, so a's bounds serve for b too.
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aRow, aCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Scalar rule for an int over a double. When b compares equal to zero the result is 0;
        /// otherwise it is the ordinary floating-point quotient. For example, 7 over 2.0 gives 3.5
        /// and 7 over 0.0 gives 0.
        /// </summary>
        public static double ZDivide(int a, double b)
        {
            // Negative zero also compares equal to 0 and gives 0. A NaN divisor is not equal to 0
            // and so yields NaN, and a finite numerator over an infinite divisor gives zero by
            // ordinary floating-point rules.
            return b != 0 ? a/(double)b : 0;
        }
        /// <summary>
        /// An int numerator broadcast over a double vector. Each element goes through the
        /// int-over-double scalar rule, so zero entries of b produce 0 entries in the result.
        /// </summary>
        public static double[] ZDivide(int a, double[] b) //Divide Int Element by Double Vector
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a, b[i]);
            }
            return result;
        }
        /// <summary>
        /// Every element of a is divided by the same double. If b is zero, the whole result is
        /// zeros, one per element of a.
        /// </summary>
        public static double[] ZDivide(int[] a, double b) //Divide Int Vector by Double Element
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a[i], b);
            }
            return result;
        }
        /// <summary>
        /// Same length rules as the int-over-int vector form: equal lengths pair element-wise, a
        /// single element on either side is broadcast, and anything else throws.
        /// </summary>
        public static double[] ZDivide(int[] a, double[] b)
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return ZDivide(a[0], b);
                }
                if (b.Length == 1)
                {
                    return ZDivide(a, b[0]);
                }
                // Thrown, for example, for an int vector of length 3 over a double vector of
                // length 2.
                throw new Exception("a.length != b.Length");
            }
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a[i], b[i]);
            }
            return result;
        }
        /// <summary>
        /// Axis 1 matches b to the rows of a and axis 2 to its columns. The helpers it chooses are
        /// private, so this switch is how callers outside the class reach them.
        /// </summary>
        public static double[,] ZDivide(int[,] a, double[] b, int axis){
            switch(axis){
                case 1:
                    return ZDivideFirstAxis(a, b);
                case 2:
                    return ZDivideSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Row r of the int matrix is divided by the double b[r]. A zero in b turns that entire row
        /// of the result into zeros.
        /// </summary>
        static double[,] ZDivideFirstAxis(int[,] a, double[] b) //Divide Int Matrix by Double Vector along First Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            if (aRows != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element b is applied to every element of a through the
                    // int-matrix-by-double overload.
                    return ZDivide(a, b[0]);
                }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aRow]);
                }
            }
            return result;
        }
        /// <summary>
        /// Column c of the int matrix is divided by the double b[c]. b's length must equal the
        /// column count or be 1.
        /// </summary>
        static double[,] ZDivideSecondAxis(int[,] a, double[] b) //Divide Int Matrix by Double Vector along Second Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            if (aCols != b.Length)
            {
                if (b.Length == 1)
                {
                    return ZDivide(a, b[0]);
                }
                throw new Exception("b.Length does not match the number of columns in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Dispatcher for an int vector over a double matrix: axis 1 aligns a with the rows of b
        /// and axis 2 with its columns.
        /// </summary>
        public static double[,] ZDivide(int[] a, double[,] b, int axis){
            switch(axis){
                case 1:
                    return ZDivideFirstAxis(a, b);
                case 2:
                    return ZDivideSecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// a[r] is divided by each element of row r of b. For a = [1, 2] over b = [[2, 4],[0, 8]]
        /// the result is [[0.5, 0.25],[0, 0.25]]; the zero divisor gives 0.
        /// </summary>
        public static double[,] ZDivideFirstAxis(int[]a, double[,] b) //Divide Int Vector by Double Matrix along First Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bRows != a.Length)
            {
                if (a.Length == 1)
                {
                    return ZDivide(a[0], b);
                }
                throw new Exception("a.Length does not match the number of rows in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a[bRow], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// a[c] is divided by each element of column c of b. A length-1 a is broadcast over all of
        /// b instead.
        /// </summary>
        public static double[,] ZDivideSecondAxis(int[]a, double[,] b) //Divide Int Vector by Double Matrix along Second Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bCols != a.Length)
            {
                if (a.Length == 1)
                {
                    return ZDivide(a[0], b);
                }
                throw new Exception("a.Length does not match the number of columns in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a[bCol], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// One int divided by every element of a double matrix, with zero elements of b becoming 0
        /// in the result.
        /// </summary>
        public static double[,] ZDivide(int a, double[,] b) //Divide Int Element by Double Matrix
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a, b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Every element of an int matrix divided by one double. The result matrix has a's shape.
        /// </summary>
        public static double[,] ZDivide(int[,] a, double b) //Divide Int Matrix by Double Element
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b);
                }
            }
            return result;
        }
        /// <summary>
        /// Shapes must match exactly unless one side is 1x1, in which case that side is used as a
        /// scalar against the other.
        /// </summary>
        public static double[,] ZDivide(int[,] a, double[,] b) //Divide Int Matrix by Double Matrix
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (aRows != bRows || aCols != bCols)
            {
                if (aRows == 1 && aCols == 1)
                {
                    return ZDivide(a[0, 0], b);
                }
                if (bRows == 1 && bCols == 1)
                {
                    return ZDivide(a, b[0, 0]);
                }
                throw new Exception("a and b are not the same shape.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aRow, aCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Scalar rule for a double over an int. b is widened to double for the division, so 1.0
        /// over 4 is 0.25 rather than an integer quotient. A zero b gives 0 even when a is infinite
        /// or NaN.
        /// </summary>
        public static double ZDivide(double a, int b)
        {
            return b != 0 ? (double)a/b : 0;
        }
        /// <summary>
        /// One double divided by each int in b. An empty b gives an empty result.
        /// </summary>
        public static double[] ZDivide(double a, int[] b) //Divide Double Element by Int Vector
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a, b[i]);
            }
            return result;
        }
        /// <summary>
        /// Every element of a divided by the same int. When b is 0 the result is all zeros.
        /// </summary>
        public static double[] ZDivide(double[] a, int b) //Divide Double Vector by Int Element
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a[i], b);
            }
            return result;
        }
        /// <summary>
        /// Double vector over int vector with the usual rules: matching lengths pair up, a length-1
        /// side is broadcast, and any other mismatch throws.
        /// </summary>
        public static double[] ZDivide(double[] a, int[] b)
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return ZDivide(a[0], b);
                }
                if (b.Length == 1)
                {
                    return ZDivide(a, b[0]);
                }
                throw new Exception("a.length != b.Length");
            }
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a[i], b[i]);
            }
            return result;
        }
        /// <summary>
        /// Dispatcher for a double matrix over an int vector. Only axis values 1 and 2 are
        /// accepted.
        /// </summary>
        public static double[,] ZDivide(double[,] a, int[] b, int axis){
            switch(axis){
                case 1:
                    return ZDivideFirstAxis(a, b);
                case 2:
                    return ZDivideSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Each row of a is divided by one int from b. For example, a = [[1.5, 3]] and b = [3] give
        /// [[0.5, 1]] through the normal loop, since the lengths match.
        /// </summary>
        static double[,] ZDivideFirstAxis(double[,] a, int[] b) //Divide Double Matrix by Int Vector along First Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            if (aRows != b.Length)
            {
                if (b.Length == 1)
                {
                    return ZDivide(a, b[0]);
                }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aRow]);
                }
            }
            return result;
        }
        /// <summary>
        /// Each column of a is divided by one int from b. An int 0 in b zeroes that column of the
        /// result.
        /// </summary>
        static double[,] ZDivideSecondAxis(double[,] a, int[] b) //Divide Double Matrix by Int Vector along Second Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            if (aCols != b.Length)
            {
                if (b.Length == 1)
                {
                    return ZDivide(a, b[0]);
                }
                throw new Exception("b.Length does not match the number of columns in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Dispatcher for a double vector over an int matrix. The vector supplies the numerators
        /// along the chosen axis.
        /// </summary>
        public static double[,] ZDivide(double[] a, int[,] b, int axis){
            switch(axis){
                case 1:
                    return ZDivideFirstAxis(a, b);
                case 2:
                    return ZDivideSecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// a[r] is divided into every element position of row r of b. The length check compares a
        /// with b's row count.
        /// </summary>
        public static double[,] ZDivideFirstAxis(double[]a, int[,] b) //Divide Double Vector by Int Matrix along First Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bRows != a.Length)
            {
                if (a.Length == 1)
                {
                    return ZDivide(a[0], b);
                }
                throw new Exception("a.Length does not match the number of rows in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a[bRow], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// a[c] over every element in column c of b. A length-1 a falls back to the
        /// scalar-over-matrix overload.
        /// </summary>
        public static double[,] ZDivideSecondAxis(double[]a, int[,] b) //Divide Double Vector by Int Matrix along Second Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bCols != a.Length)
            {
                if (a.Length == 1)
                {
                    return ZDivide(a[0], b);
                }
                throw new Exception("a.Length does not match the number of columns in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a[bCol], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// One double over each int of the matrix. Zero elements give 0 rather than an infinity.
        /// </summary>
        public static double[,] ZDivide(double a, int[,] b) //Divide Double Element by Int Matrix
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a, b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Every element of a double matrix divided by one int. The single-divisor fallbacks for
        /// this pair of types end here.
        /// </summary>
        public static double[,] ZDivide(double[,] a, int b) //Divide Double Matrix by Int Element
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b);
                }
            }
            return result;
        }
        /// <summary>
        /// Element-wise double-over-int matrix division. A 1x1 operand is treated as a scalar, and
        /// any other shape mismatch throws.
        /// </summary>
        public static double[,] ZDivide(double[,] a, int[,] b) //Divide Double Matrix by Int Matrix
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (aRows != bRows || aCols != bCols)
            {
                if (aRows == 1 && aCols == 1)
                {
                    return ZDivide(a[0, 0], b);
                }
                if (bRows == 1 && bCols == 1)
                {
                    return ZDivide(a, b[0, 0]);
                }
                throw new Exception("a and b are not the same shape.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aRow, aCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Scalar rule for two doubles. Only an exact zero divisor, including negative zero, is
        /// replaced by 0. A very small nonzero divisor still divides and may give an infinity:
        /// 1e300 over 1e-300 overflows to positive infinity.
        /// </summary>
        public static double ZDivide(double a, double b)
        {
            return b != 0 ? (double)a/(double)b : 0;
        }
        /// <summary>
        /// One double divided by each element of b. An empty b gives an empty array.
        /// </summary>
        public static double[] ZDivide(double a, double[] b) //Divide Double Element by Double Vector
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a, b[i]);
            }
            return result;
        }
        /// <summary>
        /// Each element of a divided by the same double b. A zero b yields an all-zero result the
        /// length of a.
        /// </summary>
        public static double[] ZDivide(double[] a, double b) //Divide Double Vector by Double Element
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a[i], b);
            }
            return result;
        }
        /// <summary>
        /// Length rules match the other vector forms: pair element-wise when equal, broadcast a
        /// lone element, and otherwise throw.
        /// </summary>
        public static double[] ZDivide(double[] a, double[] b)
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return ZDivide(a[0], b);
                }
                if (b.Length == 1)
                {
                    return ZDivide(a, b[0]);
                }
                // Thrown, for example, for lengths 4 and 2; a shorter vector is never repeated to
                // fit.
                throw new Exception("a.length != b.Length");
            }
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.ZDivide(a[i], b[i]);
            }
            return result;
        }
        /// <summary>
        /// Dispatcher for a double matrix over a double vector: 1 aligns b with the rows, 2 with
        /// the columns.
        /// </summary>
        public static double[,] ZDivide(double[,] a, double[] b, int axis){
            switch(axis){
                case 1:
                    return ZDivideFirstAxis(a, b);
                case 2:
                    return ZDivideSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Row r of a is divided by b[r]. A 2x3 matrix needs b of length 2 or 1.
        /// </summary>
        static double[,] ZDivideFirstAxis(double[,] a, double[] b) //Divide Double Matrix by Double Vector along First Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            if (aRows != b.Length)
            {
                if (b.Length == 1)
                {
                    return ZDivide(a, b[0]);
                }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aRow]);
                }
            }
            return result;
        }
        /// <summary>
        /// Column c of a is divided by b[c]. A 2x3 matrix needs b of length 3 or 1.
        /// </summary>
        static double[,] ZDivideSecondAxis(double[,] a, double[] b) //Divide Double Matrix by Double Vector along Second Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            if (aCols != b.Length)
            {
                if (b.Length == 1)
                {
                    return ZDivide(a, b[0]);
                }
                throw new Exception("b.Length does not match the number of columns in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Dispatcher for a double vector over a double matrix. An unknown axis throws before any
        /// division.
        /// </summary>
        public static double[,] ZDivide(double[] a, double[,] b, int axis){
            switch(axis){
                case 1:
                    return ZDivideFirstAxis(a, b);
                case 2:
                    return ZDivideSecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// a[r] divided by each element of row r of b. The result takes b's shape, not a's.
        /// </summary>
        public static double[,] ZDivideFirstAxis(double[]a, double[,] b) //Divide Double Vector by Double Matrix along First Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bRows != a.Length)
            {
                if (a.Length == 1)
                {
                    return ZDivide(a[0], b);
                }
                throw new Exception("a.Length does not match the number of rows in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a[bRow], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// a[c] divided by each element of column c of b. The result again has b's shape.
        /// </summary>
        public static double[,] ZDivideSecondAxis(double[]a, double[,] b) //Divide Double Vector by Double Matrix along Second Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bCols != a.Length)
            {
                if (a.Length == 1)
                {
                    return ZDivide(a[0], b);
                }
                throw new Exception("a.Length does not match the number of columns in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a[bCol], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// One double over every element of a double matrix, each through the two-double scalar
        /// rule.
        /// </summary>
        public static double[,] ZDivide(double a, double[,] b) //Divide Double Element by Double Matrix
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.ZDivide(a, b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Every element of a divided by one double. The single-divisor fallbacks for double
        /// matrices end here.
        /// </summary>
        public static double[,] ZDivide(double[,] a, double b) //Divide Double Matrix by Double Element
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b);
                }
            }
            return result;
        }
        /// <summary>
        /// Element-wise double matrix division. A 1x1 operand on either side is broadcast; when
        /// both are 1x1 the shapes match and the normal loop runs.
        /// </summary>
        public static double[,] ZDivide(double[,] a, double[,] b) //Divide Double Matrix by Double Matrix
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (aRows != bRows || aCols != bCols)
            {
                if (aRows == 1 && aCols == 1)
                {
                    return ZDivide(a[0, 0], b);
                }
                if (bRows == 1 && bCols == 1)
                {
                    return ZDivide(a, b[0, 0]);
                }
                throw new Exception("a and b are not the same shape.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.ZDivide(a[aRow, aCol], b[aRow, aCol]);
                }
            }
            return result;
        }
        #endregion //Double Precision Division

        #region Boolean To Double Conversion Power
        /// <summary>
        /// Both Booleans go through ToAplBool before Math.Pow, so the result depends only on what
        /// that conversion returns for each side. Math.Pow of any base to a zero exponent is 1.
        /// </summary>
        public static double Power(bool a, bool b) //Power Boolean by Boolean
        {
            return Math.Pow(ToAplBool(a), ToAplBool(b));
        }
        /// <summary>
        /// Raises a to each exponent in b. The result has b's length, and an empty b gives an empty
        /// array.
        /// </summary>
        public static double[] Power(bool a, bool[] b) //Power Boolean by Boolean Vector
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a, b[i]);
            }
            return result;
        }
        /// <summary>
        /// Each element of a raised to the same Boolean exponent b.
        /// </summary>
        public static double[] Power(bool[] a, bool b) //Power Boolean Vector by Boolean
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a[i], b);
            }
            return result;
        }
        /// <summary>
        /// Same length handling as the division vectors: equal lengths pair up, a length-1 side is
        /// broadcast, and otherwise an exception is thrown.
        /// </summary>
        public static double[] Power(bool[] a, bool[] b) //Power Boolean Vector by Boolean Vector
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return Power(a[0], b);
                }
                if (b.Length == 1)
                {
                    return Power(a, b[0]);
                }
                throw new Exception("a.length != b.Length");
            }
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a[i], b[i]);
            }
            return result;
        }
        /// <summary>
        /// Axis 1 pairs each exponent in b with a row of a, and axis 2 with a column. Other values
        /// throw.
        /// </summary>
        public static double[,] Power(bool[,] a, bool[] b, int axis){
            switch(axis){
                case 1:
                    return PowerFirstAxis(a, b);
                case 2:
                    return PowerSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Every element of row r is raised to b[r]. b must have one entry per row or exactly one.
        /// </summary>
        static double[,] PowerFirstAxis(bool[,] a, bool[] b) //Power Boolean Matrix by Boolean Vector along First Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            if (aRows != b.Length)
            {
                if (b.Length == 1)
                {
                    return Power(a, b[0]);
                }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.Power(a[aRow, aCol], b[aRow]);
                }
            }
            return result;
        }
        /// <summary>
        /// Every element of column c is raised to b[c]. b must have one entry per column or exactly
        /// one.
        /// </summary>
        static double[,] PowerSecondAxis(bool[,] a, bool[] b) //Power Boolean Matrix by Boolean Vector along Second Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            if (aCols != b.Length)
            {
                if (b.Length == 1)
                {
                    return Power(a, b[0]);
                }
                throw new Exception("b.Length does not match the number of columns in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.Power(a[aRow, aCol], b[aCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Dispatcher with the vector as the base side: axis 1 aligns a with the rows of b, and
        /// axis 2 with its columns.
        /// </summary>
        public static double[,] Power(bool[] a, bool[,] b, int axis){
            switch(axis){
                case 1:
                    return PowerFirstAxis(a, b);
                case 2:
                    return PowerSecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// a[r] is the base for every exponent in row r of b. The result has b's shape.
        /// </summary>
        public static double[,] PowerFirstAxis(bool[]a, bool[,] b) //Power Boolean Vector by Boolean Matrix along First Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bRows != a.Length)
            {
                if (a.Length == 1)
                {
                    return Power(a[0], b);
                }
                throw new Exception("a.Length does not match the number of rows in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.Power(a[bRow], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// a[c] is the base for every exponent in column c of b. A length-1 a is used as a scalar
        /// base for the whole matrix.
        /// </summary>
        public static double[,] PowerSecondAxis(bool[]a, bool[,] b) //Power Boolean Vector by Boolean Matrix along Second Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bCols != a.Length)
            {
                if (a.Length == 1)
                {
                    return Power(a[0], b);
                }
                throw new Exception("a.Length does not match the number of columns in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.Power(a[bCol], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// One Boolean base raised to each Boolean exponent in the matrix.
        /// </summary>
        public static double[,] Power(bool a, bool[,] b) //Power Boolean Element by Boolean Matrix
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.Power(a, b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Each Boolean of the matrix raised to one exponent. The single-exponent fallbacks for
        /// Boolean matrices end here.
        /// </summary>
        public static double[,] Power(bool[,] a, bool b) //Power Boolean Matrix by Boolean Element
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.Power(a[aRow, aCol], b);
                }
            }
            return result;
        }
        /// <summary>
        /// Element-wise power of two Boolean matrices. A 1x1 operand is broadcast, and a 2x3
        /// against a 3x2 throws.
        /// </summary>
        public static double[,] Power(bool[,] a, bool[,] b) //Power Boolean Matrix by Boolean Matrix
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (aRows != bRows || aCols != bCols)
            {
                if (aRows == 1 && aCols == 1)
                {
                    return Power(a[0, 0], b);
                }
                if (bRows == 1 && bCols == 1)
                {
                    return Power(a, b[0, 0]);
                }
                throw new Exception("a and b are not the same shape.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.Power(a[aRow, aCol], b[aRow, aCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// The Boolean base is converted by ToAplBool and the int exponent is widened to double. If
        /// the converted base is zero, a negative exponent gives positive infinity under Math.Pow.
        /// </summary>
        public static double Power(bool a, int b) //Power Boolean by Int32
        {
            return Math.Pow(ToAplBool(a), b);
        }
        /// <summary>
        /// Base a raised to each int exponent in b, giving one result per exponent.
        /// </summary>
        public static double[] Power(bool a, int[] b) //Power Boolean by Int32 Vector
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a, b[i]);
            }
            return result;
        }
        /// <summary>
        /// Each Boolean in a raised to the same int exponent.
        /// </summary>
        public static double[] Power(bool[] a, int b) //Power Boolean Vector by Int32
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a[i], b);
            }
            return result;
        }
        /// <summary>
        /// Boolean bases with int exponents, paired by index. Lengths must match unless one side
        /// has a single element.
        /// </summary>
        public static double[] Power(bool[] a, int[] b) //Power Boolean Vector by Int32 Vector
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return Power(a[0], b);
                }
                if (b.Length == 1)
                {
                    return Power(a, b[0]);
                }
                throw new Exception("a.length != b.Length");
            }
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a[i], b[i]);
            }
            return result;
        }
        /// <summary>
        /// Axis 1 pairs each int exponent with a row of a, and axis 2 with a column.
        /// </summary>
        public static double[,] Power(bool[,] a, int[] b, int axis){
            switch(axis){
                case 1:
                    return PowerFirstAxis(a, b);
                case 2:
                    return PowerSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Row r of a uses the exponent b[r]. A length-1 b goes to the matrix-by-int overload
        /// instead.
        /// </summary>
        static double[,] PowerFirstAxis(bool[,] a, int[] b) //Power Boolean Matrix by Int32 Vector along First Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            if (aRows != b.Length)
            {
                if (b.Length == 1)
                {
                    return Power(a, b[0]);
                }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.Power(a[aRow, aCol], b[aRow]);
                }
            }
            return result;
        }
        /// <summary>
        /// Column c of a uses the exponent b[c]. A length-1 b goes to the matrix-by-int overload
        /// instead.
        /// </summary>
        static double[,] PowerSecondAxis(bool[,] a, int[] b) //Power Boolean Matrix by Int32 Vector along Second Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            if (aCols != b.Length)
            {
                if (b.Length == 1)
                {
                    return Power(a, b[0]);
                }
                throw new Exception("b.Length does not match the number of columns in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.Power(a[aRow, aCol], b[aCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Dispatcher for a vector of Boolean bases against a matrix of int exponents.
        /// </summary>
        public static double[,] Power(bool[] a, int[,] b, int axis){
            switch(axis){
                case 1:
                    return PowerFirstAxis(a, b);
                case 2:
                    return PowerSecondAxis(a, b);
                default:
                    throw new Exception("axis is not 1 or 2");
            }
        }
        /// <summary>
        /// a[r] is the base for each int exponent in row r of b.
        /// </summary>
        public static double[,] PowerFirstAxis(bool[]a, int[,] b) //Power Boolean Vector by Int32 Matrix along First Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bRows != a.Length)
            {
                if (a.Length == 1)
                {
                    return Power(a[0], b);
                }
                throw new Exception("a.Length does not match the number of rows in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.Power(a[bRow], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// a[c] is the base for each int exponent in column c of b.
        /// </summary>
        public static double[,] PowerSecondAxis(bool[]a, int[,] b) //Power Boolean Vector by Int32 Matrix along Second Axis
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (bCols != a.Length)
            {
                if (a.Length == 1)
                {
                    return Power(a[0], b);
                }
                throw new Exception("a.Length does not match the number of columns in b.");
            }
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.Power(a[bCol], b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// One Boolean base raised to each int exponent in the matrix. The result has b's shape.
        /// </summary>
        public static double[,] Power(bool a, int[,] b) //Power Boolean Element by Int32 Matrix
        {
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            double[,] result = new double[bRows, bCols];
            for (int bRow = 0; bRow < bRows; bRow++)
            {
                for (int bCol = 0; bCol < bCols; bCol++)
                {
                    result[bRow, bCol] = Garvirel.SharpArrays.Power(a, b[bRow, bCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Each Boolean of a raised to the same int exponent.
        /// </summary>
        public static double[,] Power(bool[,] a, int b) //Power Boolean Matrix by Int32 Element
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.Power(a[aRow, aCol], b);
                }
            }
            return result;
        }
        /// <summary>
        /// Boolean matrix to int matrix, element by element, with the same shape rules as the other
        /// matrix-by-matrix forms.
        /// </summary>
        public static double[,] Power(bool[,] a, int[,] b) //Power Boolean Matrix by Int32 Matrix
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            int bRows;
            int bCols;
            GetMatBounds(b, out bRows, out bCols);
            if (aRows != bRows || aCols != bCols)
            {
                if (aRows == 1 && aCols == 1)
                {
                    return Power(a[0, 0], b);
                }
                if (bRows == 1 && bCols == 1)
                {
                    return Power(a, b[0, 0]);
                }
                throw new Exception("a and b are not the same shape.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.Power(a[aRow, aCol], b[aRow, aCol]);
                }
            }
            return result;
        }
        /// <summary>
        /// Same conversion of the base as the int-exponent form, but the exponent is a double, so
        /// fractional exponents pass straight to Math.Pow.
        /// </summary>
        public static double Power(bool a, double b) //Power Boolean by Double
        {
            return Math.Pow(ToAplBool(a), b);
        }
        /// <summary>
        /// Boolean base raised to each double exponent in b.
        /// </summary>
        public static double[] Power(bool a, double[] b) //Power Boolean by Double Vector
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a, b[i]);
            }
            return result;
        }
        /// <summary>
        /// Each Boolean in a raised to the same double exponent.
        /// </summary>
        public static double[] Power(bool[] a, double b) //Power Boolean Vector by Double
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a[i], b);
            }
            return result;
        }
        /// <summary>
        /// Boolean vector to double vector by index, with the usual single-element broadcast.
        /// </summary>
        public static double[] Power(bool[] a, double[] b) //Power Boolean Vector by Double Vector
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return Power(a[0], b);
                }
                if (b.Length == 1)
                {
                    return Power(a, b[0]);
                }
                throw new Exception("a.length != b.Length");
            }
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a[i], b[i]);
            }
            return result;
        }
        /// <summary>
        /// Dispatcher for a Boolean matrix with double exponents: 1 selects the row-wise helper, 2
        /// the column-wise one.
        /// </summary>
        public static double[,] Power(bool[,] a, double[] b, int axis){
            switch(axis){
                case 1:
                    return PowerFirstAxis(a, b);
                case 2:
                    return PowerSecondAxis(a, b);
                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
        /// <summary>
        /// Each Boolean of a raised to one double exponent. The two helpers below fall back to this
        /// when b has a single element.
        /// </summary>
        public static double[,] Power(bool[,] a, double b) //Power Boolean Matrix by Double Element
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    result[aRow, aCol] = Garvirel.SharpArrays.Power(a[aRow, aCol], b);
                }
            }
            return result;
        }
        /// <summary>
        /// Each double exponent in b applies across its whole row. Its length must equal the row
        /// count or be 1.
        /// </summary>
        static double[,] PowerFirstAxis(bool[,] a, double[] b) //Power Boolean Matrix by Double Vector along First Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            // Compared with the row count, so a 3x2 matrix rejects a b of length 2.
            if (aRows != b.Length)
            {
                if (b.Length == 1)
                {
                    return Power(a, b[0]);
                }
                throw new Exception("b.Length does not equal the number of rows in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    // The exponent index follows the outer loop, so one exponent covers a whole
                    // row.
                    result[aRow, aCol] = Garvirel.SharpArrays.Power(a[aRow, aCol], b[aRow]);
                }
            }
            return result;
        }
        /// <summary>
        /// Each double exponent in b applies down its whole column. Its length must equal the
        /// column count or be 1.
        /// </summary>
        static double[,] PowerSecondAxis(bool[,] a, double[] b) //Power Boolean Matrix by Double Vector along Second Axis
        {
            int aRows;
            int aCols;
            GetMatBounds(a, out aRows, out aCols);
            // Compared with the column count, so a 3x2 matrix rejects a b of length 3.
            if (aCols != b.Length)
            {
                if (b.Length == 1)
                {
                    return Power(a, b[0]);
                }
                throw new Exception("b.Length does not match the number of columns in a.");
            }
            double[,] result = new double[aRows, aCols];
            for (int aRow = 0; aRow < aRows; aRow++)
            {
                for (int aCol = 0; aCol < aCols; aCol++)
                {
                    // The exponent index follows the inner loop, so each column shares one
                    // exponent.
                    result[aRow, aCol] = Garvirel.SharpArrays.Power(a[aRow, aCol], b[aCol]);
                }
            }
            return result;
        }
        #endregion //Boolean To Double Conversion Power

        #region Numeric Power
        /// <summary>
        /// Math.Pow on the converted values, with no guard, as in the Boolean forms: a negative
        /// base to a fractional exponent gives NaN. A bool exponent counts as 1 or 0. The vector
        /// forms apply the scalar rule to each element of the vector side.
        /// </summary>
        public static double Power(int a, int b) //Power Int by Int
        {
            // Both ints widen to double before Math.Pow, so results beyond int range come back as
            // doubles without overflow. For example, 10 to the 20 gives 1e20, 2 to the -1 gives
            // 0.5, and 0 to the -1 gives positive infinity.
            return Math.Pow(a, b);
        }
        public static double Power(int a, bool b) //Power Int by Bool
        {
            // Only the exponent goes through ToAplBool; the int base is widened to double.
            return Math.Pow(a, ToAplBool(b));
        }
        public static double Power(int a, double b) //Power Int by Double
        {
            // The int base is widened to double and raised to the double exponent unchanged.
            return Math.Pow(a, b);
        }
        /// <summary>
        /// An int base raised to each int exponent in b. The result has b's length.
        /// </summary>
        public static double[] Power(int a, int[] b) //Power Int by Int Vector
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a, b[i]);
            }
            return result;
        }
        /// <summary>
        /// An int base raised to each double exponent in b. An empty b gives an empty array.
        /// </summary>
        public static double[] Power(int a, double[] b) //Power Int by Double Vector
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a, b[i]);
            }
            return result;
        }
        /// <summary>
        /// Each int of a, widened, raised to one double exponent.
        /// </summary>
        public static double[] Power(int[] a, double b) //Power Int Vector by Double
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a[i], b);
            }
            return result;
        }
        /// <summary>
        /// Widening an int exponent to double is exact, so this gives the same value as the
        /// double-by-double form for the same numbers.
        /// </summary>
        public static double Power(double a, int b) //Power Double by Int
        {
            return Math.Pow(a, b);
        }
        /// <summary>
        /// Double base with an exponent converted by ToAplBool.
        /// </summary>
        public static double Power(double a, bool b) //Power Double by Bool
        {
            return Math.Pow(a, ToAplBool(b));
        }
        /// <summary>
        /// Direct Math.Pow. Zero to a negative exponent gives positive infinity; for example, 0.0
        /// to -2 is positive infinity.
        /// </summary>
        public static double Power(double a, double b) //Power Double by Double
        {
            return Math.Pow(a, b);
        }
        /// <summary>
        /// A double base raised to each int exponent in b, giving one result per exponent.
        /// </summary>
        public static double[] Power(double a, int[] b) //Power Double by Int Vector
        {
            double[] result = new double[b.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a, b[i]);
            }
            return result;
        }
        /// <summary>
        /// Each element of a raised to the same int exponent. The result has a's length.
        /// </summary>
        public static double[] Power(double[] a, int b) //Power Double Vector by Int
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a[i], b);
            }
            return result;
        }
        /// <summary>
        /// Each element of a raised to the same double exponent. An empty a gives an empty result.
        /// </summary>
        public static double[] Power(double[] a, double b) //Power Double Vector by Double
        {
            double[] result = new double[a.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Garvirel.SharpArrays.Power(a[i], b);
            }
            return result;
        }
        #endregion //Numeric Power
    }
}
