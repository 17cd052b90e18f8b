/*
 * Static helpers for int, double, bool, char and string arrays that build new arrays and never
 * write into their inputs. Laminate pairs two strings or string arrays into a two-element array or
 * a two-row or two-column matrix. Reshape fills a requested 1-D or 2-D shape, either with one
 * scalar or by cycling through the source elements in row-major order and wrapping back to the
 * start when they run out. Drop removes elements, rows or columns from the front when the count is
 * positive and from the back when it is negative. Boolean counts and one-element count arrays are
 * converted and forwarded to the int-count overloads, which hold the actual copying logic.
 */
using System;
using System.Globalization;

namespace Garvirel
{
    // ====================
    // = SharpArrays Class =
    // ====================
    /// <summary>
    /// Performs various array reshaping, multiplexing and enabling functions
    /// that are not in the rest of the .NET framework
    /// </summary>
    internal sealed partial class SharpArrays
    {
        // ================================================
        // Laminate - Puts two arrays together in a new one
        // ================================================
        public static string[] Laminate(double axis, string a, string b)
        {
            // The axis must lie strictly between 0 and 1 and is used only for this check. The
            // result is always the two-element array {a, b}, and null strings are stored as they
            // are.
            if (axis <= 0.0 || axis >= 1.0) { throw new ArgumentOutOfRangeException("axis"); }
            string[] output = new string[2] { a, b };
            return output;
        }

        // ----------------- Medium Overloads --------------

        // Laminates two arrays together, streamlined
        public static string[,] Laminate(double axis, string[] a, string[] b)
        {
            // The axis must lie in the open range 0 to 2 and must not be exactly 1. Arrays of
            // unequal length raise the same ArgumentOutOfRangeException, still naming "axis". A
            // null array fails earlier, with a NullReferenceException on .Length.
            if (axis <= 0.0 || axis >= 2.0 || axis==1.0 || (a.Length!=b.Length)) { throw new ArgumentOutOfRangeException("axis"); }

            string[,] output;

            // Put stuff into the array
            if (axis < 1.0)
            {
                // An axis below 1 stacks the inputs as two rows. For a={"x","y"} and b={"p","q"}
                // at axis 0.5 the result is [[x,y],[p,q]]. Two empty arrays give a 2×0 matrix.
                output = new string[2, a.Length];

                for (int i = 0; i < a.Length; i++)
                {
                    output[0, i] = a[i];
                }

                for (int i = 0; i < b.Length; i++)
                {
                    output[1, i] = b[i];
                }

            }
            else
            {
                // An axis between 1 and 2 puts the inputs side by side as two columns. The same a
                // and b at axis 1.5 give [[x,p],[y,q]], with one row per element.
                output = new string[a.Length, 2];

                for (int i = 0; i < a.Length; i++)
                {
                    output[i, 0] = a[i];
                }

                for (int i = 0; i < b.Length; i++)
                {
                    output[i, 1] = b[i];
                }

            }// end if

            return output;
        }

        // The first array is expanded
        public static string[,] Laminate(double axis, string a, string[] b)
        {
            // The same axis rule applies here, but no length check is needed because the scalar a
            // is repeated to match b.Length.
            if (axis <= 0.0 || axis >= 2.0 || axis == 1.0) { throw new ArgumentOutOfRangeException("axis"); }

            string[,] output;

            // Put stuff into the array
            if (axis < 1.0)
            {
                // Row 0 repeats a and row 1 holds b. For a="k" and b={"x","y","z"} at axis 0.5 the
                // result is [[k,k,k],[x,y,z]]. An empty b yields a 2×0 matrix.
                output = new string[2, b.Length];

                for (int i = 0; i < b.Length; i++)
                {
                    output[0, i] = a;
                    output[1, i] = b[i];
                }

            }
            else
            {
                // In column form each row pairs a with one element of b. At axis 1.5 the same
                // inputs give [[k,x],[k,y],[k,z]].
                output = new string[b.Length, 2];

                for (int i = 0; i < b.Length; i++)
                {
                    output[i, 0] = a;
                    output[i, 1] = b[i];
                }

            }// end if

            return output;
        }

        // The second array is expanded
        public static string[,] Laminate(double axis, string[] a, string b)
        {
            // This mirrors the previous overload with the roles swapped: the array comes first and
            // the scalar b is repeated to a.Length.
            if (axis <= 0.0 || axis >= 2.0 || axis==1.0) { throw new ArgumentOutOfRangeException("axis"); }

            string[,] output;

            // Put stuff into the array
            if (axis < 1.0)
            {
                // Row 0 holds a and row 1 repeats b. For a={"x","y"} and b="k" the result is
                // [[x,y],[k,k]].
                output = new string[2, a.Length];

                for (int i = 0; i < a.Length; i++)
                {
                    output[0, i] = a[i];
                    output[1, i] = b;
                }

            }
            else
            {
                // In column form the result is [[x,k],[y,k]] for the same inputs.
                output = new string[a.Length, 2];

                for (int i = 0; i < a.Length; i++)
                {
                    output[i, 0] = a[i];
                    output[i, 1] = b;
                }

            }// end if

            return output;
        }

        // ------------------------------------------------
        // Reshape - Reshapes arrays to fit requirements
        // ------------------------------------------------

        public static int[] Reshape(int length, int data)
        {
            // Every slot receives the same scalar. A zero length gives an empty array, and a
            // negative length makes the array allocation throw an OverflowException.
            int[] result = new int[length];

            for (int i = 0; i < result.Length; i++)
            {
                result[i] = data;
            }

            return result;
        }

        public static int[,] Reshape(int[] length, int data)
        {
            // The length vector holds {rows, cols}. Anything other than exactly two entries throws
            // a plain Exception.
            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }

            int i = length[0];
            int j = length[1];

            // For length {2,3} and data 7 the result is a 2×3 matrix filled with 7. A zero in
            // either dimension gives an empty matrix.
            int[,] result = new int[i, j];

            for (int ii = 0; ii < i; ii++)
            {
                for (int jj = 0; jj < j; jj++)
                {
                    result[ii, jj] = data;
                }
            }

            return result;
        }

        public static int[] Reshape(int length, int[] data)
        {
            // Account for empty things
            if (length==0 && data.Length==0) { return data; }

            // The guard just above returns the input array itself, not a copy, when both length
            // and data are empty. Every other path allocates a new array.
            int lendata = data.Length;
            // When data is empty but length is not zero, data is replaced by the array Take(1,
            // data) returns. lendata is forced to 1, so every slot gets element 0 of that array,
            // which must have at least one element.
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            int[] result = new int[length];

            // Source elements are read cyclically. For data {1,2,3} and length 7 the result is
            // {1,2,3,1,2,3,1}. Length 2 truncates to {1,2}.
            for (int x = 0; x < result.Length; x++)
            {
                result[x] = data[n];
                n++;

                // n wraps back to the first source element once it passes the last, so it always
                // stays a valid index into data.
                if (n == lendata) { n = 0; }

            }

            return result;
        }

        public static int[,] Reshape(int[] length, int[] data)
        {
            // The && short-circuit reads length[0] and length[1] only when two entries exist. Only
            // the shape {0,0} with empty data returns early; for example {0,5} with empty data
            // goes on through Take.
            if (length.Length==2 && length[0]==0 && length[1]==0 && data.Length==0)
            {
                return new int[0,0];
            }

            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            // The shape check comes after the Take substitution, so a bad length vector still
            // throws here, as a plain Exception.
            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }
            int i = length[0];
            int j = length[1];
            int[,] result = new int[i, j];

            // The matrix is filled row by row while one counter cycles through data. For length
            // {2,3} and data {1,2,3,4} the result is [[1,2,3],[4,1,2]].
            for (int ii = 0; ii < i; ii++)
            {
                for (int jj = 0; jj < j; jj++)
                {
                    result[ii, jj] = data[n];
                    n++;

                    if (n == lendata) { n = 0; }

                }
            }

            return result;
        }

        public static int[] Reshape(int length, int[,] data)
        {
            // The early exit here returns a new empty array rather than the input, because the
            // input is two-dimensional.
            if (length == 0 && data.Length==0)
            {
                return new int[0];
            }

            // Empty matrix data with a non-zero length is replaced by Take({1,1}, data). The walk
            // then reads from element [0,0] of whatever that returns.
            if (data.Length == 0) { data = Take(new int[2] { 1, 1 }, data); }

            int rows, cols;
            // The rows and cols returned here bound the walk. j moves across a row, and i advances
            // when j wraps.
            GetMatBounds(data, out rows, out cols);
            int i = 0;
            int j = 0;

            int[] result = new int[length];

            // The source is read in row-major order and flattened. For data [[1,2],[3,4]] and
            // length 5 the result is {1,2,3,4,1}.
            for (int k=0; k<result.Length; k++)
            {
                result[k] = data[i, j];
                j++;

                if (j == cols)
                {
                    j = 0;
                    i++;

                    // After the last row the walk returns to row 0, so short sources repeat and
                    // long sources are truncated.
                    if (i == rows) { i = 0; }
                }

            }

            return result;
        }

        public static int[,] Reshape(int[] length, int[,] data)
        {
            // This is the same {0,0}-with-empty-data shortcut as in the other 2-D-shape overloads,
            // guarded by the same short-circuit.
            if (length.Length == 2 && length[0] == 0 && length[1] == 0 && data.Length == 0)
            {
                return new int[0, 0];
            }

            if (data.Length == 0) { data = Take(new int[2] { 1, 1 }, data); }

            int rows, cols, ii, jj;
            GetMatBounds(data, out rows, out cols);
            int i = 0;
            int j = 0;

            // The shape is validated only after the bounds of data are read, so a bad length
            // vector still fails here with a plain Exception.
            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }
            ii = length[0];
            jj = length[1];
            int[,] result = new int[ii, jj];

            // The source is read row-major and written row-major into the new shape. For data
            // [[1,2],[3,4]] and length {3,3} the result is [[1,2,3],[4,1,2],[3,4,1]].
            for (int iii = 0; iii < ii; iii++)
            {
                for (int jjj = 0; jjj < jj; jjj++)
                {
                    result[iii, jjj] = data[i, j];
                    j++;

                    if (j == cols)
                    {
                        j = 0;
                        i++;

                        if (i == rows) { i = 0; }
                    }
                }
            }

            return result;
        }

        public static double[] Reshape(int length, double data)
        {
            // This is the double form of the scalar fill, with the same zero and negative length
            // behaviour as the int version.
            double[] result = new double[length];

            for (int i=0; i<result.Length; i++)
            {
                result[i] = data;
            }

            return result;
        }

        public static double[,] Reshape(int[] length, double data)
        {
            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }

            int i = length[0];
            int j = length[1];

            // For length {1,4} and data 2.5 the result is a single row of four 2.5 values.
            double[,] result = new double[i, j];

            for (int ii = 0; ii < i; ii++)
            {
                for (int jj = 0; jj < j; jj++)
                {
                    result[ii, jj] = data;
                }
            }

            return result;
        }

        public static double[] Reshape(int length, double[] data)
        {
            // Account for empty things
            if (length == 0 && data.Length == 0) { return data; }

            // When data and length are both empty, the shortcut above hands back the caller's own
            // array. Otherwise empty data falls back to Take(1, data).
            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            double[] result = new double[length];

            // For data {0.5,1.5} and length 5 the result is {0.5,1.5,0.5,1.5,0.5}.
            for (int x = 0; x < result.Length; x++)
            {
                result[x] = data[n];
                n++;

                if (n == lendata) { n = 0; }

            }

            return result;
        }

        public static double[,] Reshape(int[] length, double[] data)
        {
            // Only the {0,0} shape with empty data skips the Take substitution and the shape
            // check.
            if (length.Length==2 && length[0]==0 && length[1]==0 && data.Length==0)
            {
                return new double[0,0];
            }

            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }
            int i = length[0];
            int j = length[1];
            double[,] result = new double[i, j];

            // For length {3,2} and data {1.0,2.0,3.0} the rows come out as [1,2],[3,1],[2,3].
            for (int ii = 0; ii < i; ii++)
            {
                for (int jj = 0; jj < j; jj++)
                {
                    result[ii, jj] = data[n];
                    n++;

                    if (n == lendata) { n = 0; }

                }
            }

            return result;
        }

        public static double[] Reshape(int length, double[,] data)
        {
            if (length == 0 && data.Length==0)
            {
                return new double[0];
            }

            // Empty matrix data with a non-zero length goes through Take({1,1}, data) before the
            // walk.
            if (data.Length == 0) { data = Take(new int[2] { 1, 1 }, data); }

            int rows, cols;
            GetMatBounds(data, out rows, out cols);
            int i = 0;
            int j = 0;

            double[] result = new double[length];

            // For data [[1.0,2.0,3.0]], a single row, and length 4, the walk wraps after three
            // columns and yields {1,2,3,1}.
            for (int k = 0; k < result.Length; k++)
            {
                result[k] = data[i, j];
                j++;

                if (j == cols)
                {
                    j = 0;
                    i++;

                    if (i == rows) { i = 0; }
                }

            }

            return result;
        }

        public static double[,] Reshape(int[] length, double[,] data)
        {
            if (length.Length == 2 && length[0] == 0 && length[1] == 0 && data.Length == 0)
            {
                return new double[0, 0];
            }

            // This follows the same empty-input path as the int matrix-to-matrix overload.
            if (data.Length == 0) { data = Take(new int[2] { 1, 1 }, data); }

            int rows, cols, ii, jj;
            GetMatBounds(data, out rows, out cols);
            int i = 0;
            int j = 0;

            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }
            ii = length[0];
            jj = length[1];
            double[,] result = new double[ii, jj];

            // For a 2×1 source [[a],[b]] and length {2,2} the result is [[a,b],[a,b]], because
            // each row end wraps i back to 0.
            for (int iii = 0; iii < ii; iii++)
            {
                for (int jjj = 0; jjj < jj; jjj++)
                {
                    result[iii, jjj] = data[i, j];
                    j++;

                    if (j == cols)
                    {
                        j = 0;
                        i++;

                        if (i == rows) { i = 0; }
                    }
                }
            }

            return result;
        }

        // -------------------------- Boolean -------------------------

        public static bool[] Reshape(int length, bool data)
        {
            // The boolean scalar fill gives every slot the same value, so length 3 with true gives
            // {true,true,true}.
            bool[] result = new bool[length];

            for (int i=0; i<result.Length; i++)
            {
                result[i] = data;
            }

            return result;
        }

        public static bool[,] Reshape(int[] length, bool data)
        {
            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }

            int i = length[0];
            int j = length[1];

            // For length {2,2} and data false the result is a 2×2 matrix of false values.
            bool[,] result = new bool[i, j];

            for (int ii = 0; ii < i; ii++)
            {
                for (int jj = 0; jj < j; jj++)
                {
                    result[ii, jj] = data;
                }
            }

            return result;
        }

        public static bool[] Reshape(int length, bool[] data)
        {
            // Account for empty things
            if (length == 0 && data.Length == 0) { return data; }

            // Empty bool data with a non-zero length falls back to Take(1, data), and every slot
            // then copies its element 0.
            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            bool[] result = new bool[length];

            // For data {true,false} and length 3 the result is {true,false,true}.
            for (int x = 0; x < result.Length; x++)
            {
                result[x] = data[n];
                n++;

                if (n == lendata) { n = 0; }

            }

            return result;
        }

        public static bool[,] Reshape(int[] length, bool[] data)
        {
            // Only the {0,0} shape paired with empty data returns the new empty matrix early.
            if (length.Length == 2 && length[0] == 0 && length[1] == 0 && data.Length == 0)
            {
                return new bool[0, 0];
            }

            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }
            int i = length[0];
            int j = length[1];
            bool[,] result = new bool[i, j];

            for (int ii = 0; ii < i; ii++)
            {
                for (int jj = 0; jj < j; jj++)
                {
                    // Values are placed row-major. For length {2,2} and data {true,false,false}
                    // the result is [[true,false],[false,true]].
                    result[ii, jj] = data[n];
                    n++;

                    if (n == lendata) { n = 0; }

                }
            }

            return result;
        }

        public static bool[] Reshape(int length, bool[,] data)
        {
            if (length == 0 && data.Length == 0)
            {
                return new bool[0];
            }

            // A zero-size bool matrix with a non-zero length is replaced by the Take({1,1}, data)
            // result.
            if (data.Length == 0) { data = Take(new int[2] { 1, 1 }, data); }

            int rows, cols;
            GetMatBounds(data, out rows, out cols);
            int i = 0;
            int j = 0;

            bool[] result = new bool[length];

            for (int k = 0; k < result.Length; k++)
            {
                // For data [[true],[false]] and length 3 the walk yields {true,false,true},
                // restarting at row 0 after the last row.
                result[k] = data[i, j];
                j++;

                if (j == cols)
                {
                    j = 0;
                    i++;

                    if (i == rows) { i = 0; }
                }

            }

            return result;
        }

        public static bool[,] Reshape(int[] length, bool[,] data)
        {
            if (length.Length == 2 && length[0] == 0 && length[1] == 0 && data.Length == 0)
            {
                return new bool[0, 0];
            }

            // This follows the same empty-input and shape-check order as the other
            // matrix-to-matrix overloads.
            if (data.Length == 0) { data = Take(new int[2] { 1, 1 }, data); }

            int rows, cols, ii, jj;
            GetMatBounds(data, out rows, out cols);
            int i = 0;
            int j = 0;

            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }
            ii = length[0];
            jj = length[1];
            bool[,] result = new bool[ii, jj];

            for (int iii = 0; iii < ii; iii++)
            {
                for (int jjj = 0; jjj < jj; jjj++)
                {
                    // Source and destination shapes need not match. A 1×3 source poured into {3,1}
                    // becomes a single column of the same three values.
                    result[iii, jjj] = data[i, j];
                    j++;

                    if (j == cols)
                    {
                        j = 0;
                        i++;

                        if (i == rows) { i = 0; }
                    }
                }
            }

            return result;
        }

        // -------------------------- Char -------------------------

        public static char[] Reshape(int length, char data)
        {
            // The char scalar fill with length 3 and 'a' gives {'a','a','a'}.
            char[] result = new char[length];

            for (int i = 0; i < result.Length; i++)
            {
                result[i] = data;
            }

            return result;
        }

        public static char[,] Reshape(int[] length, char data)
        {
            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }

            int i = length[0];
            int j = length[1];

            // For length {1,3} and 'z' the result is a single row of three 'z' characters.
            char[,] result = new char[i, j];

            for (int ii = 0; ii < i; ii++)
            {
                for (int jj = 0; jj < j; jj++)
                {
                    result[ii, jj] = data;
                }
            }

            return result;
        }

        public static char[] Reshape(int length, char[] data)
        {
            // Account for empty things
            if (length == 0 && data.Length == 0) { return data; }

            // Empty char data with a non-zero length falls back to Take(1, data), and every slot
            // copies its element 0.
            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            char[] result = new char[length];

            // For data {'a','b','c'} and length 4 the result is {'a','b','c','a'}.
            for (int x = 0; x < result.Length; x++)
            {
                result[x] = data[n];
                n++;

                if (n == lendata) { n = 0; }

            }

            return result;
        }

        public static char[,] Reshape(int[] length, char[] data)
        {
            // The short-circuit keeps a length vector that does not have two entries from being
            // indexed before the shape check throws.
            if (length.Length == 2 && length[0] == 0 && length[1] == 0 && data.Length == 0)
            {
                return new char[0, 0];
            }

            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }
            int i = length[0];
            int j = length[1];
            char[,] result = new char[i, j];

            for (int ii = 0; ii < i; ii++)
            {
                for (int jj = 0; jj < j; jj++)
                {
                    // For length {2,2} and data {'x','y','z'} the result is [[x,y],[z,x]].
                    result[ii, jj] = data[n];
                    n++;

                    if (n == lendata) { n = 0; }

                }
            }

            return result;
        }

        public static char[] Reshape(int length, char[,] data)
        {
            if (length == 0 && data.Length == 0)
            {
                return new char[0];
            }

            // An empty char matrix with a non-zero length is replaced by the Take({1,1}, data)
            // result.
            if (data.Length == 0) { data = Take(new int[2] { 1, 1 }, data); }

            int rows, cols;
            GetMatBounds(data, out rows, out cols);
            int i = 0;
            int j = 0;

            char[] result = new char[length];

            for (int k = 0; k < result.Length; k++)
            {
                // For [['a','b'],['c','d']] and length 2 only the first row is read, giving
                // {'a','b'}.
                result[k] = data[i, j];
                j++;

                if (j == cols)
                {
                    j = 0;
                    i++;

                    if (i == rows) { i = 0; }
                }

            }

            return result;
        }

        public static char[,] Reshape(int[] length, char[,] data)
        {
            if (length.Length == 2 && length[0] == 0 && length[1] == 0 && data.Length == 0)
            {
                return new char[0, 0];
            }

            // This follows the same empty-input handling as the other matrix-to-matrix overloads.
            if (data.Length == 0) { data = Take(new int[2] { 1, 1 }, data); }

            int rows, cols, ii, jj;
            GetMatBounds(data, out rows, out cols);
            int i = 0;
            int j = 0;

            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }
            ii = length[0];
            jj = length[1];
            char[,] result = new char[ii, jj];

            for (int iii = 0; iii < ii; iii++)
            {
                for (int jjj = 0; jjj < jj; jjj++)
                {
                    // Reshaping [['a','b'],['c','d']] to {1,4} gives the single row [a,b,c,d].
                    result[iii, jjj] = data[i, j];
                    j++;

                    if (j == cols)
                    {
                        j = 0;
                        i++;

                        if (i == rows) { i = 0; }
                    }
                }
            }

            return result;
        }

        // ----------- String ---------------

        public static string[] Reshape(int length, string[] data)
        {
            // Account for empty things
            if (length == 0 && data.Length == 0) { return data; }

            // String elements are references, so the result holds the same string objects as data.
            // Null entries are copied as null.
            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            string[] result = new string[length];

            for (int x = 0; x < result.Length; x++)
            {
                // For data {"p","q"} and length 3 the result is {"p","q","p"}.
                result[x] = data[n];
                n++;

                if (n == lendata) { n = 0; }

            }

            return result;
        }

        public static string[,] Reshape(int[] length, string[] data)
        {
            // Only the {0,0} shape with empty data returns early. Any other shape continues to the
            // Take fallback and the shape check.
            if (length.Length == 2 && length[0] == 0 && length[1] == 0 && data.Length == 0)
            {
                return new string[0, 0];
            }

            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }
            int i = length[0];
            int j = length[1];
            string[,] result = new string[i, j];

            for (int ii = 0; ii < i; ii++)
            {
                for (int jj = 0; jj < j; jj++)
                {
                    // For length {2,2} and data {"p","q","r"} the result is [[p,q],[r,p]].
                    result[ii, jj] = data[n];
                    n++;

                    if (n == lendata) { n = 0; }

                }
            }

            return result;
        }

        public static string[] Reshape(int length, string[,] data)
        {
            if (length == 0 && data.Length == 0)
            {
                return new string[0];
            }

            // An empty string matrix with a non-zero length is replaced by the Take({1,1}, data)
            // result.
            if (data.Length == 0) { data = Take(new int[2] { 1, 1 }, data); }

            int rows, cols;
            GetMatBounds(data, out rows, out cols);
            int i = 0;
            int j = 0;

            string[] result = new string[length];

            for (int k = 0; k < result.Length; k++)
            {
                // The matrix is flattened row-major. For [["p","q"],["r","s"]] and length 6 the
                // result is {p,q,r,s,p,q}.
                result[k] = data[i, j];
                j++;

                if (j == cols)
                {
                    j = 0;
                    i++;

                    if (i == rows) { i = 0; }
                }

            }

            return result;
        }

        public static string[,] Reshape(int[] length, string[,] data)
        {
            if (length.Length == 2 && length[0] == 0 && length[1] == 0 && data.Length == 0)
            {
                return new string[0, 0];
            }

            // This follows the same empty-input path as the other matrix-to-matrix overloads.
            if (data.Length == 0) { data = Take(new int[2] { 1, 1 }, data); }

            int rows, cols, ii, jj;
            GetMatBounds(data, out rows, out cols);
            int i = 0;
            int j = 0;

            if (length.Length != 2) { throw new Exception("Length of the length vector must be 2"); }
            ii = length[0];
            jj = length[1];
            string[,] result = new string[ii, jj];

            for (int iii = 0; iii < ii; iii++)
            {
                for (int jjj = 0; jjj < jj; jjj++)
                {
                    // Reshaping a 2×2 source to {1,4} writes its four strings row-major into the
                    // single row.
                    result[iii, jjj] = data[i, j];
                    j++;

                    if (j == cols)
                    {
                        j = 0;
                        i++;

                        if (i == rows) { i = 0; }
                    }
                }
            }

            return result;
        }

        // ------- Jagged ---------

        public static int[][] Reshape(int length, int[][] data)
        {
            // The jagged overloads have no early exit for empty input, so even a zero length with
            // empty data calls Take(1, data) first.
            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            int[][] result = new int[length][];

            for (int x = 0; x < result.Length; x++)
            {
                // Only references to the inner arrays are copied. For two source rows and length
                // 3, result[0] and result[2] are the same array object, and editing one changes
                // the other.
                result[x] = data[n];
                n++;

                if (n == lendata) { n = 0; }

            }

            return result;
        }

        public static double[][] Reshape(int length, double[][] data)
        {
            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            double[][] result = new double[length][];

            for (int x = 0; x < result.Length; x++)
            {
                // The inner double arrays are shared with data in the same way, not copied.
                result[x] = data[n];
                n++;

                if (n == lendata) { n = 0; }

            }

            return result;
        }

        public static string[][] Reshape(int length, string[][] data)
        {
            int lendata = data.Length;
            if (lendata == 0) { data = Take(1, data); lendata = 1; }

            int n = 0;
            string[][] result = new string[length][];

            for (int x = 0; x < result.Length; x++)
            {
                // The inner string arrays are shared with the source, and each appears again every
                // lendata positions.
                result[x] = data[n];
                n++;

                if (n == lendata) { n = 0; }

            }

            return result;
        }

        // ------------------------ Drop stuff -----------------

        // --------- First order ---------
        public static int[] Drop(bool count, int data)
        {
            // A true count drops one element and a false count drops none.
            if (count) { return Drop(1, data); } else { return Drop(0, data); }
        }

        public static int[] Drop(bool[] count, int data)
        {
            // A boolean count array must hold exactly one value, which is then handled as a single
            // bool.
            if (count.Length != 1) { throw new ArgumentException("Count must be a one element boolean array."); }
            return Drop(count[0], data);
        }

        public static int[] Drop(int count, int data)
        {
            // A lone value counts as one element. A count of 0 keeps it as a one-element array,
            // and any other count, positive or negative, leaves an empty array.
            if (count == 0) { int[] a = new int[1]; a[0] = data; return a; }
            return new int[0];
        }

        public static int[] Drop(int[] count, int data)
        {
            // An integer count array must hold exactly one element, which is then passed on as a
            // plain count.
            if (count.Length != 1) { throw new ArgumentException("Count must be a one element integer array."); }
            return Drop(count[0], data);
        }

        public static int[] Drop(bool[] count, int[] data)
        {
            if (count.Length != 1) { throw new ArgumentException("count must be a one element boolean array."); }
            return Drop(count[0], data);
        }

        public static int[] Drop(bool count, int[] data)
        {
            if (count) { return Drop(1, data); } else { return Drop(0, data); }
        }

        public static int[] Drop(int[] count, int[] data)
        {
            if (count.Length != 1) { throw new ArgumentException("count must be a one element integer array."); }
            return Drop(count[0], data);
        }

        public static int[] Drop(int count, int[] data)
        {
            // The sign chooses the end and the magnitude the number removed. int.MinValue makes
            // Math.Abs throw an OverflowException.
            int x = Math.Abs(count);
            int lensr = data.Length - x;
            // Dropping as many elements as there are, or more, returns an empty array instead of
            // throwing.
            if (lensr <= 0) { return new int[0]; }

            int[] result = new int[lensr];

            if (count > 0)
            {
                // A positive count skips the first count elements. For data {10,20,30,40}, count 1
                // gives {20,30,40}.
                Array.Copy(data, count, result, 0, lensr);
            }
            else
            {
                // A zero or negative count keeps the first lensr elements. Count -1 gives
                // {10,20,30}, and count 0 gives a full copy.
                Array.Copy(data, 0, result, 0, lensr);
            }
            
            return result;
        }

        // ------------------ Int jagged array
        public static int[][] Drop(bool count, int[][] data)
        {
            // The bool count form for jagged arrays drops either the first row or none.
            if (count) { return Drop(1, data); } else { return Drop(0, data); }
        }

        public static int[][] Drop(int count, int[][] data)
        {
            // Rows of a jagged array are dropped by the same front-or-back rule as flat arrays.
            int x = Math.Abs(count);
            int lensr = data.Length - x;
            if (lensr <= 0) { return new int[0][]; }

            int[][] result = new int[lensr][];

            if (count > 0)
            {
                // Array.Copy moves only references, so the kept rows are the same inner arrays as
                // in data.
                Array.Copy(data, count, result, 0, lensr);
            }
            else
            {
                Array.Copy(data, 0, result, 0, lensr);
            }
            
            return result;
        }

        // ------- Second order

        public static int[,] Drop(bool count, int[,] data, int axis)
        {
            // This converts a bool count to 1 or 0 and keeps the axis as given.
            if (count) { return Drop(1, data, axis); } else { return Drop(0, data, axis); }
        }

        public static int[,] Drop(int count, int[,] data, int axis)
        {
            // Axis 1 drops rows and axis 2 drops columns.
            switch (axis)
            {
                case 1:
                    return DropRows(count, data);
                case 2:
                    return DropCols(count, data);
                default:
                    // Any other axis throws, with the digits formatted in the current culture.
                    throw new Exception("Axis must be " + 1.ToString(CultureInfo.CurrentCulture) + " or " + 2.ToString(CultureInfo.CurrentCulture) + ".");
            }
        }

        // Drops specific rows
        private static int[,] DropRows(int count, int[,] data)
        {
            int rows, cols;
            // The rows and cols reported here size the copy. Column counts are never changed by a
            // row drop.
            GetMatBounds(data, out rows, out cols);

            // Process boundaries
            int x = Math.Abs(count);
            int rr = rows - x;
            // When every row is dropped, a 0-row matrix that keeps the column count is returned
            // rather than null.
            if (rr <= 0) { return new int[0, cols]; }

            int[,] result = new int[rr, cols];

            // Drop from the front
            if (count > 0)
            {
                // A positive count starts the copy at row count. For a 4×3 matrix, count 2 keeps
                // rows 2 and 3.
                for (int i = 0; i < rr; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        result[i, j] = data[count + i, j];
                    }
                }
            }
            else
            {
                // A zero or negative count keeps the top rr rows. For a 4×3 matrix, count -1 keeps
                // rows 0 to 2.
                for (int i = 0; i < rr; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        result[i, j] = data[i, j];
                    }
                }
            }

            return result;
        }

        // Drops specific columns
        private static int[,] DropCols(int count, int[,] data)
        {
            int rows, cols;
            // The row count reported here is preserved, and only columns are removed.
            GetMatBounds(data, out rows, out cols);

            // Process boundaries
            int x = Math.Abs(count);
            int cc = cols - x;
            // When every column is dropped, the result is rows×0, so the row count survives.
            if (cc <= 0) { return new int[rows, 0]; }

            int[,] result = new int[rows, cc];

            // Drop from the front
            if (count > 0)
            {
                // A positive count shifts the source column by count. For a 2×4 matrix, count 1
                // keeps columns 1 to 3.
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cc; j++)
                    {
                        result[i, j] = data[i, count + j];
                    }
                }
            }
            else
            {
                // A zero or negative count keeps the leftmost cc columns, cutting from the right.
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cc; j++)
                    {
                        result[i, j] = data[i, j];
                    }
                }
            }

            return result;
        }

        // Does both
        public static int[,] Drop(int[] count, int[,] data)
        {
            // count holds {rows, cols}, and an array of any other length throws a plain Exception.
            if (count.Length != 2) { throw new Exception("count.Length must be 2"); }
            // Rows are dropped first and columns second, so a 3×4 matrix with count {1,-1} loses
            // its first row and then its last column, leaving a 2×3 matrix.
            return DropCols(count[1], DropRows(count[0], data));
        }
        // ---------------------- double ----------------------
        // ---------------- Weird order! ----------------------
        // --------- First order ---------
        public static double[] Drop(bool count, double data)
        {
            // This is the double form of the bool count rule: true becomes 1 and false becomes 0.
            if (count) { return Drop(1, data); } else { return Drop(0, data); }
        }

        public static double[] Drop(bool[] count, double data)
        {
            if (count.Length != 1) { throw new ArgumentException("Count must be a one element boolean array."); }
            return Drop(count[0], data);
        }

        public static double[] Drop(int count, double data)
        {
            // A single double survives only for a count of 0, so count 1 or -1 returns an empty
            // array.
            if (count == 0) { double[] a = new double[1]; a[0] = data; return a; }
            return new double[0];
        }

        public static double[] Drop(int[] count, double data)
        {
            if (count.Length != 1) { throw new ArgumentException("Count must be a one element integer array."); }
            return Drop(count[0], data);
        }

        public static double[] Drop(bool[] count, double[] data)
        {
            if (count.Length != 1) { throw new ArgumentException("count must be a one element boolean array."); }
            return Drop(count[0], data);
        }

        public static double[] Drop(bool count, double[] data)
        {
            if (count) { return Drop(1, data); } else { return Drop(0, data); }
        }

        public static double[] Drop(int[] count, double[] data)
        {
            if (count.Length != 1) { throw new ArgumentException("count must be a one element integer array."); }
            return Drop(count[0], data);
        }

        public static double[] Drop(int count, double[] data)
        {
            // Flat double arrays follow the int rule. For {1.0,2.0,3.0}, count -2 gives {1.0}.
            int x = Math.Abs(count);
            int lensr = data.Length - x;
            if (lensr <= 0) { return new double[0];}

            double[] result = new double[lensr];

            if (count > 0)
            {
                // Count 2 on {1.0,2.0,3.0} copies from index 2 and gives {3.0}.
                Array.Copy(data, count, result, 0, lensr);
            }
            else
            {
                Array.Copy(data, 0, result, 0, lensr);
            }
            
            return result;
        }

        // ------------------ double jagged array
        public static double[][] Drop(bool count, double[][] data)
        {
            if (count) { return Drop(1, data); } else { return Drop(0, data); }
        }

        public static double[][] Drop(int count, double[][] data)
        {
            // For jagged double arrays only the outer rows are removed, and the inner arrays are
            // left as they are.
            int x = Math.Abs(count);
            int lensr = data.Length - x;
            if (lensr <= 0) { return new double[0][];}

            double[][] result = new double[lensr][];

            if (count > 0)
            {
                // The kept rows still reference the caller's inner double arrays.
                Array.Copy(data, count, result, 0, lensr);
            }
            else
            {
                Array.Copy(data, 0, result, 0, lensr);
            }
            
            return result;
        }

        // ------- Second order

        public static double[,] Drop(bool count, double[,] data, int axis)
        {
            // This forwards the bool count as 1 or 0 to the axis-based overload.
            if (count) { return Drop(1, data, axis); } else { return Drop(0, data, axis); }
        }

        public static double[,] Drop(int count, double[,] data, int axis)
        {
            // The axis is checked here for double matrices, with 1 for rows, 2 for columns, and an
            // exception otherwise.
            switch (axis)
            {
                case 1:
                    return DropRows(count, data);
                case 2:
                    return DropCols(count, data);
                default:
                    throw new Exception("Axis must be " + 1.ToString(CultureInfo.CurrentCulture) + " or " + 2.ToString(CultureInfo.CurrentCulture) + ".");
            }
        }

        // Drops specific rows
        private static double[,] DropRows(int count, double[,] data)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            // Process boundaries
            int x = Math.Abs(count);
            // For a 2×2 double matrix, any count whose magnitude is 2 or more gives an empty 0×2
            // matrix.
            int rr = rows - x;
            if (rr <= 0) { return new double[0, cols]; }

            double[,] result = new double[rr, cols];

            // Drop from the front
            if (count > 0)
            {
                for (int i = 0; i < rr; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        // Count 1 on [[1,2],[3,4]] keeps row 1 and gives [[3,4]].
                        result[i, j] = data[count + i, j];
                    }
                }
            }
            else
            {
                for (int i = 0; i < rr; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        result[i, j] = data[i, j];
                    }
                }
            }

            return result;
        }

        // Drops specific columns
        private static double[,] DropCols(int count, double[,] data)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            // Process boundaries
            int x = Math.Abs(count);
            // Dropping all columns of a 2×3 double matrix gives a 2×0 matrix.
            int cc = cols - x;
            if (cc <= 0) { return new double[rows, 0]; }

            double[,] result = new double[rows, cc];

            // Drop from the front
            if (count > 0)
            {
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cc; j++)
                    {
                        // Count 1 on [[1,2,3],[4,5,6]] gives [[2,3],[5,6]].
                        result[i, j] = data[i, count + j];
                    }
                }
            }
            else
            {
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cc; j++)
                    {
                        result[i, j] = data[i, j];
                    }
                }
            }

            return result;
        }
        // Does both
        public static double[,] Drop(int[] count, double[,] data)
        {
            if (count.Length != 2) { throw new Exception("count.Length must be 2"); }
            // As with int matrices, rows are dropped first and then columns. {0,1} on a 2×3 matrix
            // leaves a 2×2 matrix.
            return DropCols(count[1], DropRows(count[0], data));
        }
        // ---------------------- char ----------------------
        // ---------------- Weird order! ----------------------
        // --------- First order ---------
        public static char[] Drop(bool count, char data)
        {
            // This is the char form of the bool count rule: true drops the character and false
            // keeps it.
            if (count) { return Drop(1, data); } else { return Drop(0, data); }
        }

        public static char[] Drop(bool[] count, char data)
        {
            if (count.Length != 1) { throw new ArgumentException("Count must be a one element boolean array."); }
            return Drop(count[0], data);
        }

        public static char[] Drop(int count, char data)
        {
            // Count 0 on 'a' gives {'a'}, and count 2 gives an empty array.
            if (count == 0) { char[] a = new char[1]; a[0] = data; return a; }
            return new char[0];
        }

        public static char[] Drop(int[] count, char data)
        {
            if (count.Length != 1) { throw new ArgumentException("Count must be a one element integer array."); }
            return Drop(count[0], data);
        }

        public static char[] Drop(bool[] count, char[] data)
        {
            if (count.Length != 1) { throw new ArgumentException("count must be a one element boolean array."); }
            return Drop(count[0], data);
        }

        public static char[] Drop(bool count, char[] data)
        {
            if (count) { return Drop(1, data); } else { return Drop(0, data); }
        }

        public static char[] Drop(int[] count, char[] data)
        {
            if (count.Length != 1) { throw new ArgumentException("count must be a one element integer array."); }
            return Drop(count[0], data);
        }

        public static char[] Drop(int count, char[] data)
        {
            // For {'a','b','c','d'}, count 3 gives {'d'} and count -3 gives {'a'}.
            int x = Math.Abs(count);
            int lensr = data.Length - x;
            if (lensr <= 0) { return new char[0];}

            char[] result = new char[lensr];

            if (count > 0)
            {
                Array.Copy(data, count, result, 0, lensr);
            }
            else
            {
                Array.Copy(data, 0, result, 0, lensr);
            }
            
            return result;
        }

        // ------------------ char jagged array
        public static char[][] Drop(bool count, char[][] data)
        {
            if (count) { return Drop(1, data); } else { return Drop(0, data); }
        }

        public static char[][] Drop(int count, char[][] data)
        {
            // Rows of a jagged char array are dropped as whole references, and the inner arrays
            // are not copied.
            int x = Math.Abs(count);
            int lensr = data.Length - x;
            if (lensr <= 0) { return new char[0][];}

            char[][] result = new char[lensr][];

            if (count > 0)
            {
                Array.Copy(data, count, result, 0, lensr);
            }
            else
            {
                Array.Copy(data, 0, result, 0, lensr);
            }
            
            return result;
        }

        // ------- Second order

        public static char[,] Drop(bool count, char[,] data, int axis)
        {
            // This forwards the bool count as 1 or 0 to the char axis-based overload.
            if (count) { return Drop(1, data, axis); } else { return Drop(0, data, axis); }
        }

        public static char[,] Drop(int count, char[,] data, int axis)
        {
            // The axis is checked here for char matrices. Any value other than 1 or 2 throws.
            switch (axis)
            {
                case 1:
                    return DropRows(count, data);
                case 2:
                    return DropCols(count, data);
                default:
                    throw new Exception("Axis must be " + 1.ToString(CultureInfo.CurrentCulture) + " or " + 2.ToString(CultureInfo.CurrentCulture) + ".");
            }
        }

        // Drops specific rows
        private static char[,] DropRows(int count, char[,] data)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            // Process boundaries
            int x = Math.Abs(count);
            // For a 3×2 char matrix, count -3 leaves a 0×2 matrix.
            int rr = rows - x;
            if (rr <= 0) { return new char[0, cols]; }

            char[,] result = new char[rr, cols];

            // Drop from the front
            if (count > 0)
            {
                for (int i = 0; i < rr; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        // Count 1 on [['a','b'],['c','d'],['e','f']] gives [['c','d'],['e','f']].
                        result[i, j] = data[count + i, j];
                    }
                }
            }
            else
            {
                for (int i = 0; i < rr; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        // Count -1 on the same matrix keeps the top two rows,
                        // [['a','b'],['c','d']].
                        result[i, j] = data[i, j];
                    }
                }
            }

            return result;
        }
    }
}
