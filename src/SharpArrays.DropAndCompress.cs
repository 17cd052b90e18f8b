/*
 * Removes elements, rows or columns from one end of an array, and builds new arrays by repeating
 * or selecting entries under an integer or boolean mask. It covers char, string, bool, int and
 * double data in scalar, vector, jagged and two-dimensional forms. Wrapper overloads turn a bool
 * count into 1 or 0, or unwrap a one-element array, then call the int overload that does the work,
 * so their length checks run before any index is read. Matrix routines read row and column counts
 * through GetMatBounds and fill a newly allocated result with nested loops, and none of them write
 * to their input. Compress acts across the columns of a matrix, CompressFirst across its rows, and
 * for scalars and vectors CompressFirst just forwards to Compress.
 */
namespace Garvirel {
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows.Forms;
    using Microsoft.CSharp;

    internal sealed partial class SharpArrays {
        
        /// <summary>
        ///  Drop the first or last count columns.
        /// </summary>
        private static char[,] DropCols(int count, char[,] data) {
            // Rows and Cols are filled by GetMatBounds and used below as the row and column counts
            // of data; the row count is carried unchanged into every result.
            int Rows;
            int Cols;
            GetMatBounds(data, out Rows, out Cols);
            // Abs makes +/- values the same.
            int nc = Math.Abs(count);
            // Width left after the drop; a 3x5 matrix with count -2 gives nCols 3, keeping columns
            // 0 to 2.
            int nCols = (Cols - nc);
            // Dropping as many or more columns than exist is not an error: the rows are kept with
            // zero width, so a 3x2 matrix with count 5 returns a 3x0 array.
            if ((nCols <= 0)) {
                // Return a null array of the right rows dimension.
                return new char[Rows,0];
            }
            char[,] Result = new char[Rows, nCols];
            // Only a positive count shifts the read window; zero and negative counts take the else
            // branch, so count 0 returns a full copy.
            if ((count > 0)) {
                // Count is +ve so we drop the first columnss and return the remainder.
                for (int r = 0; (r 
                            <= (Rows - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                        // Reads at count + c: with Cols 5 and count 2, result column 0 comes from
                        // data column 2 and the last, column 2, from data column 4, so the index
                        // stays below Cols.
                        Result[r, c] = data[r, (count + c)];
                    }
                }
            }
            else {
                // Count is -ve so we drop the last columnss and return the remainder.
                for (int r = 0; (r <= (Rows - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                        // Same index on both sides, so the first nCols columns are copied and the
                        // trailing |count| columns are never read.
                        Result[r, c] = data[r, c];
                    }
                }
            }
            // The result is a new array; data itself is not changed.
            return Result;
        }

        /// <summary>
        /// Takes a two-element count, count[0] for rows and count[1] for columns, each with the
        /// sign rule of the single-axis helpers.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static char[,] Drop(int[] count, char[,] data) {
            // Length is checked before indexing so a wrong-size count fails with this message
            // rather than an index error.
            if ((count.Length != 2)) {
                throw new Exception("count.Length must be 2");
            }
            // The inner call runs first, and its output, not the original data, is what DropCols
            // trims by count[1] columns.
            return DropCols(count[1], DropRows(count[0], data));
        }

        /// <summary>
        ///  count is a one element bool[] array, true drops the first element.
        /// </summary>
        public static string[] Drop(bool[] count, string[] data) {
            // The bool[] form only unwraps a single flag; any other length, including empty,
            // throws before index 0 is read.
            if ((count.Length != 1)) {
                throw new ArgumentException("count must be a one element boolean array.");
            }
            return Drop(count[0], data);
        }

        /// <summary>
        /// A bool count maps to 1 or 0 for the int overload: true drops the first element, false
        /// returns a new copy holding every element.
        /// </summary>
        public static string[] Drop(bool count, string[] data) {
            if (count) {
                return Drop(1, data);
            }
            return Drop(0, data);
        }

        /// <summary>
        /// Unwraps a one-element int count so the int overload's sign rule applies; other lengths
        /// throw.
        /// </summary>
        public static string[] Drop(int[] count, string[] data) {
            if ((count.Length != 1)) {
                throw new ArgumentException("count must be a one element integer array.");
            }
            return Drop(count[0], data);
        }

        /// <summary>
        ///  Drop the first or last count elements.
        /// </summary>
        public static string[] Drop(int count, string[] data) {
            // nCount is the size of the drop whichever end it comes from; the sign alone chooses
            // the end below.
            int nCount = Math.Abs(count);
            int nResult = (data.Length - nCount);
            // Dropping the whole array or more gives an empty array instead of an error; an empty
            // data array lands here for any count.
            if ((nResult <= 0)) {
                return new string[0];
            }
            string[] result = new string[nResult];
            // With 5 elements, count 2 copies indices 2 to 4, count -2 copies indices 0 to 2, and
            // count 0 copies all 5 into a new array.
            if ((count > 0)) {
                // Count is +ve so we drop the first elements and return the remainder.
                Array.Copy(data, count, result, 0, nResult);
            }
            else {
                // Count is -ve so we drop the last elements and return the remainder.
                Array.Copy(data, 0, result, 0, nResult);
            }
            return result;
        }

        /// <summary>
        /// true drops the first inner array; false returns a new outer array holding every inner
        /// array.
        /// </summary>
        public static string[][] Drop(bool count, string[][] data) {
            if (count) {
                return Drop(1, data);
            }
            return Drop(0, data);
        }

        /// <summary>
        ///  Drop the first or last count elements of a jagged array.
        /// </summary>
        public static string[][] Drop(int count, string[][] data) {
            // Only the outer array is trimmed; Array.Copy moves inner array references, so result
            // and data share the same inner arrays and a change to one shows in both.
            int nCount = Math.Abs(count);
            int nResult = (data.Length - nCount);
            // Same empty rule as the flat overload, giving a zero-length outer array.
            if ((nResult <= 0)) {
                return new string[0][];
            }
            string[][] result = new string[nResult][];
            if ((count > 0)) {
                Array.Copy(data, count, result, 0, nResult);
            }
            else {
                Array.Copy(data, 0, result, 0, nResult);
            }
            return result;
        }

        /// <summary>
        /// Bool count for a single axis: true drops the first row or column on that axis, false
        /// keeps them all.
        /// </summary>
        public static string[,] Drop(bool count, string[,] data, int axis) {
            if (count) {
                return Drop(1, data, axis);
            }
            return Drop(0, data, axis);
        }

        /// <summary>
        ///  Drop rows (axis 1) or columns (axis 2).
        /// </summary>
        public static string[,] Drop(int count, string[,] data, int axis) {
            // axis is 1-based: 1 selects rows and 2 columns; any other value, 0 included, throws.
            switch (axis) {
                case 1:
                    return DropRows(count, data);
                case 2:
                    return DropCols(count, data);
                default:
                    throw new Exception("Axis must be " + 1.ToString(CultureInfo.CurrentCulture) + " or " + 2.ToString(CultureInfo.CurrentCulture) + ".");
            }
        }

        /// <summary>
        ///  Drop the first or last count rows.
        /// </summary>
        private static string[,] DropRows(int count, string[,] data) {
            // nr and nc come from GetMatBounds; nc is kept unchanged in every result of this
            // method.
            int nr;
            int nc;
            GetMatBounds(data, out nr, out nc);
            // Abs makes +/- values the same.
            int nCount = Math.Abs(count);
            // Rows left after the drop; 4 rows with count -1 leaves 3.
            int nRows = (nr - nCount);
            // Dropping every row still keeps the column count: a 2x3 matrix with count -4 gives a
            // 0x3 array.
            if ((nRows <= 0)) {
                return new string[0,nc];
            }
            string[,] result = new string[nRows, nc];
            if ((count > 0)) {
                // Count is +ve so we drop the first rows and return the remainder.
                for (int r = 0; (r 
                            <= (nRows - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nc - 1)); c = (c + 1)) {
                        // count + r shifts by count rows: 4 rows with count 1 gives nRows 3,
                        // reading data rows 1, 2 and 3.
                        result[r, c] = data[(count + r), c];
                    }
                }
            }
            else {
                // Count is -ve so we drop the last rows and return the remainder.
                for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nc - 1)); c = (c + 1)) {
                        // Rows 0 to nRows - 1 are copied, leaving out the last |count| rows; count
                        // 0 copies every row.
                        result[r, c] = data[r, c];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Column counterpart of DropRows for strings: the row count is kept and only the column
        /// window moves by the sign of count.
        /// </summary>
        private static string[,] DropCols(int count, string[,] data) {
            int nr;
            int nc;
            GetMatBounds(data, out nr, out nc);
            int nCount = Math.Abs(count);
            int nCols = (nc - nCount);
            // Dropping every column keeps the row count, giving nr x 0.
            if ((nCols <= 0)) {
                return new string[nr,0];
            }
            string[,] result = new string[nr, nCols];
            if ((count > 0)) {
                // Count is +ve so we drop the first columnss and return the remainder.
                for (int r = 0; (r 
                            <= (nr - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                        // With 4 columns and count 3, nCols is 1 and the only column kept is data
                        // column 3.
                        result[r, c] = data[r, (count + c)];
                    }
                }
            }
            else {
                // Count is -ve so we drop the last columnss and return the remainder.
                for (int r = 0; (r <= (nr - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                        // Copies the leading nCols columns; for count -1 on 4 columns that is
                        // columns 0 to 2.
                        result[r, c] = data[r, c];
                    }
                }
            }
            return result;
        }

        /// <summary>
        ///  Remove the first or last element(s) from each dimension of the data array.
        ///  count[0] applies to the rows and count[1] to the columns.
        ///  +ve loses from the beginning, -ve loses from the end.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="False positive")]
        public static string[,] Drop(int[] count, string[,] data) {
            // Exactly two counts are needed; a longer array is rejected rather than partly used.
            if ((count.Length != 2)) {
                throw new Exception("count.Length must be 2");
            }
            // Rows go first and DropCols works on that smaller matrix: count {1, -1} on a 3x4
            // matrix keeps rows 1 and 2 (2x4), then columns 0 to 2, giving 2x3.
            return DropCols(count[1], DropRows(count[0], data));
        }

        /// <summary>
        /// A scalar counts as one element: true drops it, giving an empty array; false keeps it as
        /// a one-element array.
        /// </summary>
        public static bool[] Drop(bool count, bool data) {
            if (count) {
                return Drop(1, data);
            }
            return Drop(0, data);
        }

        /// <summary>
        /// Unwraps a one-element bool count; other lengths throw.
        /// </summary>
        public static bool[] Drop(bool[] count, bool data) {
            if ((count.Length != 1)) {
                throw new ArgumentException("Count must be a one element boolean array.");
            }
            return Drop(count[0], data);
        }

        /// <summary>
        ///  A scalar is kept as a one element array only when count is zero.
        /// </summary>
        public static bool[] Drop(int count, bool data) {
            // Any nonzero count, positive or negative, drops the single element, so counts of -3
            // and 1 both give an empty array.
            if ((count == 0)) {
                bool[] result = new bool[1];
                result[0] = data;
                return result;
            }
            return new bool[0];
        }

        /// <summary>
        /// One-element int count for a scalar; count[0] goes to the scalar rule above.
        /// </summary>
        public static bool[] Drop(int[] count, bool data) {
            if ((count.Length != 1)) {
                throw new ArgumentException("Count must be a one element integer array.");
            }
            return Drop(count[0], data);
        }

        /// <summary>
        /// Forwards the single flag to the bool-count overload, which turns it into 1 or 0.
        /// </summary>
        public static bool[] Drop(bool[] count, bool[] data) {
            if ((count.Length != 1)) {
                throw new ArgumentException("count must be a one element boolean array.");
            }
            return Drop(count[0], data);
        }

        /// <summary>
        /// true drops the first element; false returns a new full copy.
        /// </summary>
        public static bool[] Drop(bool count, bool[] data) {
            if (count) {
                return Drop(1, data);
            }
            return Drop(0, data);
        }

        public static bool[] Drop(int[] count, bool[] data) {
            if ((count.Length != 1)) {
                throw new ArgumentException("count must be a one element integer array.");
            }
            // Any length but one has already thrown, so count[0] is the only value used.
            return Drop(count[0], data);
        }

        /// <summary>
        ///  Drop the first or last count elements.
        /// </summary>
        public static bool[] Drop(int count, bool[] data) {
            // Same scheme as the string overload: |count| elements go and the sign picks the end.
            int nCount = Math.Abs(count);
            int nResult = (data.Length - nCount);
            // Gives an empty array for an empty input or when |count| is at least the length.
            if ((nResult <= 0)) {
                return new bool[0];
            }
            bool[] result = new bool[nResult];
            // With data {true, false, true}, count 1 gives {false, true} and count -1 gives {true,
            // false}.
            if ((count > 0)) {
                // Count is +ve so we drop the first elements and return the remainder.
                Array.Copy(data, count, result, 0, nResult);
            }
            else {
                // Count is -ve so we drop the last elements and return the remainder.
                Array.Copy(data, 0, result, 0, nResult);
            }
            return result;
        }

        /// <summary>
        /// Bool count on a jagged bool array: true drops the first inner array, false keeps them
        /// all.
        /// </summary>
        public static bool[][] Drop(bool count, bool[][] data) {
            if (count) {
                return Drop(1, data);
            }
            return Drop(0, data);
        }

        /// <summary>
        ///  Drop the first or last count elements of a jagged array.
        /// </summary>
        public static bool[][] Drop(int count, bool[][] data) {
            // Only the outer array is trimmed; inner arrays are shared with data, not copied.
            int nCount = Math.Abs(count);
            int nResult = (data.Length - nCount);
            if ((nResult <= 0)) {
                return new bool[0][];
            }
            bool[][] result = new bool[nResult][];
            if ((count > 0)) {
                Array.Copy(data, count, result, 0, nResult);
            }
            else {
                Array.Copy(data, 0, result, 0, nResult);
            }
            return result;
        }

        /// <summary>
        /// true drops the first row or column on the chosen axis; false copies the matrix
        /// unchanged.
        /// </summary>
        public static bool[,] Drop(bool count, bool[,] data, int axis) {
            if (count) {
                return Drop(1, data, axis);
            }
            return Drop(0, data, axis);
        }

        /// <summary>
        ///  Drop rows (axis 1) or columns (axis 2).
        /// </summary>
        public static bool[,] Drop(int count, bool[,] data, int axis) {
            // Dispatch by 1-based axis; the helpers keep the other dimension's size.
            switch (axis) {
                case 1:
                    return DropRows(count, data);
                case 2:
                    return DropCols(count, data);
                default:
                    throw new Exception("Axis must be " + 1.ToString(CultureInfo.CurrentCulture) + " or " + 2.ToString(CultureInfo.CurrentCulture) + ".");
            }
        }

        /// <summary>
        ///  Drop the first or last count rows.
        /// </summary>
        private static bool[,] DropRows(int count, bool[,] data) {
            int nr;
            int nc;
            // The column count read here is kept in every result, even when no rows remain.
            GetMatBounds(data, out nr, out nc);
            int nCount = Math.Abs(count);
            int nRows = (nr - nCount);
            // Dropping every row gives 0 x nc, so a 2x3 input with count 2 returns 0x3.
            if ((nRows <= 0)) {
                return new bool[0,nc];
            }
            bool[,] result = new bool[nRows, nc];
            if ((count > 0)) {
                // Count is +ve so we drop the first rows and return the remainder.
                for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nc - 1)); c = (c + 1)) {
                        // Data row count + r fills result row r; 3 rows with count 2 keeps only
                        // data row 2.
                        result[r, c] = data[(count + r), c];
                    }
                }
            }
            else {
                // Count is -ve so we drop the last rows and return the remainder.
                for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nc - 1)); c = (c + 1)) {
                        // Copies the leading nRows rows, so count -1 on 3 rows keeps rows 0 and 1.
                        result[r, c] = data[r, c];
                    }
                }
            }
            return result;
        }

        /// <summary>
        ///  Drop the first or last count columns.
        /// </summary>
        private static bool[,] DropCols(int count, bool[,] data) {
            int nr;
            int nc;
            GetMatBounds(data, out nr, out nc);
            int nCount = Math.Abs(count);
            // Columns left after the drop; 5 columns with count 2 leaves 3.
            int nCols = (nc - nCount);
            if ((nCols <= 0)) {
                // Dropping every column keeps the row count, giving nr x 0.
                return new bool[nr,0];
            }
            bool[,] result = new bool[nr, nCols];
            if ((count > 0)) {
                // Count is +ve so we drop the first columns and return the remainder.
                for (int r = 0; (r <= (nr - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                        // Column count + c of data lands in column c of result.
                        result[r, c] = data[r, (count + c)];
                    }
                }
            }
            else {
                // Count is -ve so we drop the last columns and return the remainder.
                for (int r = 0; (r <= (nr - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                        // The trailing |count| columns are simply never read.
                        result[r, c] = data[r, c];
                    }
                }
            }
            return result;
        }

        /// <summary>
        ///  count[0] rows and count[1] columns are dropped from the data array.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static bool[,] Drop(int[] count, bool[,] data) {
            // A count array of any other length throws before either helper runs.
            if ((count.Length != 2)) {
                throw new Exception("count.Length must be 2");
            }
            // The row drop feeds the column drop, so both counts apply to the same result.
            return DropCols(count[1], DropRows(count[0], data));
        }
        
        #region Compress

        /// <summary>
        /// Repeats a scalar mask times: mask 3 and data 7 give {7, 7, 7}, mask 0 gives an empty
        /// array, and only a negative mask throws.
        /// </summary>
        public static int[] Compress(int mask, int data) {
            if ((mask < 0)) {
                throw new Exception("mask must be > 0.");
            }
            // The new array starts zeroed, so the loop overwrites every slot with data.
            int[] result = new int[mask];
            for (
            int i = 0;
            (i < result.Length);
            i = (i + 1)) {
                result[i] = data;
            }
            return result;
        }

        /// <summary>
        ///  mask is int[], which must be a one element array with mask[0] being the count
        ///  of data elements to generate in the result.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="False positive")]
        public static int[] Compress(int[] mask, int data) {
            // Checks length and sign itself rather than forwarding, and yields the same array as
            // the int-mask form.
            if ((mask.Length != 1)) {
                throw new Exception("mask must be a one element vector.");
            }
            if ((mask[0] < 0)) {
                throw new Exception("mask[0] must be >= 0.");
            }
            int[] result = new int[mask[0]];
            for (
            int i = 0;
            (i < result.Length);
            i = (i + 1)) {
                result[i] = data;
            }
            return result;
        }

        /// <summary>
        ///  Replicate each element of data mask times.
        /// </summary>
        public static int[] Compress(int mask, int[] data) {
            // Output length is mask times input length, with each element's copies side by side:
            // mask 2 on {1, 2} gives {1, 1, 2, 2}, and mask 0 gives an empty array.
            int nResult = (mask * data.Length);
            int[] result = new int[nResult];
            // nc is the write cursor shared by both loops; it ends at exactly nResult.
            int nc = 0;
            for (int r = 0; (r <= (data.Length - 1)); r = (r + 1)) {
                for (int i = 0; (i <= (mask - 1)); i = (i + 1)) {
                    result[nc] = data[r];
                    nc = (nc + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Replicate each element of data by the matching count in mask.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="False positive")]
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static int[] Compress(int[] mask, int[] data) {
            // Each mask entry is the repeat count for the data element at the same index, so the
            // lengths must match.
            if ((mask.Length != data.Length)) {
                throw new Exception("mask and data lengths must match.");
            }
            // Sum the counts.
            int nElements = 0;
            int i;
            // nElements is the final length; mask {2, 0, 1} gives 3.
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                nElements = (nElements + mask[i]);
            }
            int[] result = new int[nElements];
            int nc = 0;
            for (int r = 0; (r <= (mask.Length - 1)); r = (r + 1)) {
                // Entry r is written mask[r] times in a row: mask {2, 0, 1} on data {7, 8, 9}
                // gives {7, 7, 9}, the zero entry leaving 8 out.
                for (int j = 0; (j <= (mask[r] - 1)); j = (j + 1)) {
                    result[nc] = data[r];
                    nc = (nc + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Compress an array of jagged array of int.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="False positive")]
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static int[][] Compress(int[] mask, int[][] data) {
            // Same per-index count rule as the flat version, applied to the outer array.
            if ((mask.Length != data.Length)) {
                throw new Exception("mask and data lengths must match.");
            }
            // Sum the counts.
            int nElements = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                nElements = (nElements + mask[i]);
            }
            int[][] result = new int[nElements][];
            int nc = 0;
            for (int r = 0; (r <= (mask.Length - 1)); r = (r + 1)) {
                for (int j = 0; (j <= (mask[r] - 1)); j = (j + 1)) {
                    // Copies the inner array reference, so repeated slots are the same array: with
                    // mask {2} both result slots refer to data[0].
                    result[nc] = data[r];
                    nc = (nc + 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Widens each column: mask 2 on [[a, b], [c, d]] gives [[a, a, b, b], [c, c, d, d]]; mask
        /// 0 gives nRows x 0.
        /// </summary>
        public static int[,] Compress(int mask, int[,] data) {
            if ((mask < 0)) {
                throw new Exception("mask < 0");
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            // Every column is repeated mask times, so only the width scales and the row count is
            // unchanged.
            int nOutCols = (mask * nCols);
            int[,] result = new int[nRows, nOutCols];
            // Tradtionally one reconstructs/permutes the fastest dimension first
            // ie: replication of columns before replication of rows.
            int result_col = 0;
            for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                for (int j = 0; (j <= (mask - 1)); j = (j + 1)) {
                    for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                        // Set the output with the masked count of input.
                        result[r, result_col] = data[r, c];
                    }
                    // result_col moves on only after a whole copy of the column has been written
                    // down all rows; it ends at nOutCols.
                    result_col = (result_col + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  mask is an int[] with one count per column, or a single count for all columns.
        ///  Compress a matrix along its columns.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static int[,] Compress(int[] mask, int[,] data) {
            // A one-element mask is one count for every column, so it goes to the scalar overload
            // and skips the column check; a one-column matrix gives the same result either way.
            if ((mask.Length == 1)) {
                return Compress(mask[0], data);
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            // Otherwise there must be one count per column.
            if ((mask.Length != nCols)) {
                throw new Exception("mask and data lengths must match.");
            }
            // Sum the counts.
            int nOutCols = 0;
            int i;
            int nCount;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                // Cache so its debuggable.
                nCount = mask[i];
                // A negative entry throws here, before the result is allocated.
                if ((nCount < 0)) {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                // mask {1, 0, 3} on a 3-column matrix sums to 4 columns: column 0 once, column 1
                // left out, column 2 three times.
                nOutCols = (nOutCols + nCount);
            }
            int[,] result = new int[nRows, nOutCols];
            int result_col = 0;
            for (int c = 0; (c <= (mask.Length - 1)); c = (c + 1)) {
                // Iterate expanded col count.
                for (int j = 0; (j <= (mask[c] - 1)); j = (j + 1)) {
                    for (int r = 0; (r 
                                <= (nRows - 1)); r = (r + 1)) {
                        // Each repeat copies the full column c, top to bottom, into the current
                        // output column.
                        result[r, result_col] = data[r, c];
                    }
                    result_col = (result_col + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Compress based on a bool mask.
        /// </summary>
        public static int[] Compress(bool mask, int data) {
            // true keeps the scalar as a one-element array; false returns an empty array.
            if (mask) {
                int[] result = new int[1];
                result[0] = data;
                return result;
            }
            return new int[0];
        }

        /// <summary>
        ///  mask is one element bool[] array of masking output.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="False positive")]
        public static int[] Compress(bool[] mask, int data) {
            // Unwraps a single flag; any other length throws.
            if ((mask.Length != 1)) {
                throw new Exception("mask must be a one element vector.");
            }
            return Compress(mask[0], data);
        }

        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static int[] Compress(bool mask, int[] data) {
            // A single true keeps the whole vector as a new copy; false keeps nothing.
            if (mask) {
                int[] result = new int[data.Length];
                for (int r = 0; (r <= (data.Length - 1)); r = (r + 1)) {
                    result[r] = data[r];
                }
                return result;
            }
            return new int[0];
        }

        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="False positive")]
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static int[] Compress(bool[] mask, int[] data) {
            // Each flag says whether the element at the same index is kept.
            if ((mask.Length != data.Length)) {
                // One to one match of dimression must exist.
                throw new Exception("mask and data lengths must match.");
            }
            // Count the trues.
            int nTrueCount = 0;
            int i;
            // The first pass counts trues so the result can be sized exactly; the second pass
            // fills it.
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                if (mask[i]) {
                    nTrueCount = (nTrueCount + 1);
                }
            }
            int[] result = new int[nTrueCount];
            int r = 0;
            // Kept elements stay in input order: mask {true, false, true} on {4, 5, 6} gives {4,
            // 6}, and r ends at nTrueCount.
            for (int x = 0; (x <= (mask.Length - 1)); x = (x + 1)) {
                if (mask[x]) {
                    result[r] = data[x];
                    r = (r + 1);
                }
            }
            return result;
        }

        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="False positive")]
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static int[][] Compress(bool[] mask, int[][] data) {
            // Flags select whole inner arrays, one flag per inner array.
            if ((mask.Length != data.Length)) {
                // One to one match of dimression must exist.
                throw new Exception("mask and data lengths must match.");
            }
            // Count the trues.
            int nTrueCount = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                if (mask[i]) {
                    nTrueCount = (nTrueCount + 1);
                }
            }
            int[][] result = new int[nTrueCount][];
            int r = 0;
            for (int x = 0; (x <= (mask.Length - 1)); x = (x + 1)) {
                if (mask[x]) {
                    // Kept inner arrays are the same objects as in data, not copies.
                    result[r] = data[x];
                    r = (r + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Compress based on a single bool mask.
        /// </summary>
        public static int[,] Compress(bool mask, int[,] data) {
            // A true mask copies the whole matrix; false returns 0x0, dropping the row count as
            // well, whereas CompressFirst with false keeps the column count.
            if (mask) {
                int nRows;
                int nCols;
                GetMatBounds(data, out nRows, out nCols);
                int[,] result = new int[nRows, nCols];
                for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                        result[r, c] = data[r, c];
                    }
                }
                return result;
            }
            return new int[0,0];
        }

        /// <summary>
        ///  mask is a bool[] with one element per column, or a single element for all columns.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static int[,] Compress(bool[] mask, int[,] data) {
            // A one-element mask applies to every column through the scalar overload, so false
            // gives 0x0 even when data has one column.
            if ((mask.Length == 1)) {
                return Compress(mask[0], data);
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            // Otherwise there must be one flag per column.
            if ((mask.Length != nCols)) {
                throw new Exception("mask length must match the number of columns in data.");
            }
            // Count the trues.
            int nTrueCount = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                if (mask[i]) {
                    nTrueCount = (nTrueCount + 1);
                }
            }
            // Keeps the row count; the width is the number of true flags.
            int[,] result = new int[nRows, nTrueCount];
            int result_col = 0;
            // Kept columns stay in order: mask {false, true, true} on 3 columns gives columns 1
            // and 2.
            for (int c = 0; (c <= (mask.Length - 1)); c = (c + 1)) {
                if (mask[c]) {
                    // Add the masked cols to result
                    for (int r = 0; (r 
                                <= (nRows - 1)); r = (r + 1)) {
                        result[r, result_col] = data[r, c];
                    }
                    // Use the output col.
                    result_col = (result_col + 1);
                }
            }
            return result;
        }
        
        #endregion
        
        /// <summary>
        ///  For scalar and vector data CompressFirst is the same as Compress.
        /// </summary>
        public static int[] CompressFirst(int[] mask, int data) {
            // Delegates, so the mask length and mask[0] sign checks happen in Compress.
            return Compress(mask, data);
        }

        public static int[] CompressFirst(int mask, int data) {
            return Compress(mask, data);
        }

        public static int[] CompressFirst(int mask, int[] data) {
            return Compress(mask, data);
        }

        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static int[] CompressFirst(int[] mask, int[] data) {
            return Compress(mask, data);
        }

        /// <summary>
        ///  Replicate each row of the data array mask times.
        /// </summary>
        public static int[,] CompressFirst(int mask, int[,] data) {
            // Repeats rows, not columns: mask 2 on [[a, b], [c, d]] gives [[a, b], [a, b], [c, d],
            // [c, d]]; mask 0 gives 0 x nCols.
            if ((mask < 0)) {
                throw new Exception("mask < 0");
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            // Height scales by mask while the column count stays the same.
            int nResultRows = (mask * nRows);
            int[,] result = new int[nResultRows, nCols];
            int resultRow = 0;
            for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                for (int j = 0; (j <= (mask - 1)); j = (j + 1)) {
                    for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                        result[resultRow, c] = data[r, c];
                    }
                    // resultRow moves on after each whole row copy and ends at nResultRows.
                    resultRow = (resultRow + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Replicate each row of the data by the matching count in mask.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static int[,] CompressFirst(int[] mask, int[,] data) {
            // A single-element mask is one count for every row, sent to the scalar overload.
            if ((mask.Length == 1)) {
                return CompressFirst(mask[0], data);
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            // Otherwise there must be one count per row.
            if ((mask.Length != nRows)) {
                throw new Exception("mask length must match the number of rows in data.");
            }
            // Sum the counts.
            int nOutRows = 0;
            int i;
            int nCount;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                // Cache so its debuggable.
                nCount = mask[i];
                if ((nCount < 0)) {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                // mask {1, 0, 2} on rows r0, r1, r2 sums to 3 rows: r0, then r2 twice.
                nOutRows = (nOutRows + nCount);
            }
            int[,] result = new int[nOutRows, nCols];
            int resultRow = 0;
            for (int r = 0; (r <= (mask.Length - 1)); r = (r + 1)) {
                // Iterate expanded row count.
                for (int j = 0; (j <= (mask[r] - 1)); j = (j + 1)) {
                    for (int c = 0; (c 
                                <= (nCols - 1)); c = (c + 1)) {
                        // Copies the full row r into the current output row.
                        result[resultRow, c] = data[r, c];
                    }
                    resultRow = (resultRow + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  For scalar and vector data CompressFirst is the same as Compress.
        /// </summary>
        public static int[] CompressFirst(bool[] mask, int data) {
            return Compress(mask, data);
        }

        public static int[] CompressFirst(bool mask, int data) {
            return Compress(mask, data);
        }

        public static int[] CompressFirst(bool mask, int[] data) {
            return Compress(mask, data);
        }

        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static int[] CompressFirst(bool[] mask, int[] data) {
            return Compress(mask, data);
        }

        /// <summary>
        ///  Keep all rows of the data array when mask is true.
        /// </summary>
        public static int[,] CompressFirst(bool mask, int[,] data) {
            // Bounds are read before the mask test so the false case can return 0 x nCols and keep
            // the column count.
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            if ((mask == false)) {
                // Not trues so return a 0*cols result.
                return new int[0,nCols];
            }
            // A true mask gives a new full-size copy.
            int[,] result = new int[nRows, nCols];
            for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                    result[r, c] = data[r, c];
                }
            }
            return result;
        }

        /// <summary>
        ///  mask is a bool[] with one element per row, or a single element for all rows.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static int[,] CompressFirst(bool[] mask, int[,] data) {
            // A single-element mask is one flag for all rows.
            if ((mask.Length == 1)) {
                return CompressFirst(mask[0], data);
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            // Otherwise there must be one flag per row.
            if ((mask.Length != nRows)) {
                throw new Exception("mask length must match the number of rows in data.");
            }
            // Count the trues.
            int nOutRows = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                if (mask[i]) {
                    nOutRows = (nOutRows + 1);
                }
            }
            int[,] result = new int[nOutRows, nCols];
            int resultRow = 0;
            // Rows with a true flag are kept in order; mask {true, false, true} on 3 rows keeps
            // rows 0 and 2.
            for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                if (mask[r]) {
                    for (int c = 0; (c 
                                <= (nCols - 1)); c = (c + 1)) {
                        result[resultRow, c] = data[r, c];
                    }
                    resultRow = (resultRow + 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Double counterpart of the int scalar repeat: mask 2 and data 1.5 give {1.5, 1.5}; only a
        /// negative mask throws.
        /// </summary>
        public static double[] Compress(int mask, double data) {
            if ((mask < 0)) {
                throw new Exception("mask must be > 0.");
            }
            double[] result = new double[mask];
            for (int i = 0; (i < result.Length); i = (i + 1)) {
                result[i] = data;
            }
            return result;
        }

        /// <summary>
        ///  mask is int[], which must be a one element array with mask[0] being the count
        ///  of data elements to generate in the result.
        /// </summary>
        public static double[] Compress(int[] mask, double data) {
            // One-element count, checked for length and sign before use.
            if ((mask.Length != 1)) {
                throw new Exception("mask must be a one element vector.");
            }
            if ((mask[0] < 0)) {
                throw new Exception("mask[0] must be >= 0.");
            }
            double[] result = new double[mask[0]];
            for (int i = 0; (i < result.Length); i = (i + 1)) {
                result[i] = data;
            }
            return result;
        }

        /// <summary>
        ///  Replicate each element of data mask times.
        /// </summary>
        public static double[] Compress(int mask, double[] data) {
            // Each element repeated mask times, copies side by side; mask 0 gives an empty array.
            int nResult = (mask * data.Length);
            double[] result = new double[nResult];
            int nc = 0;
            for (int r = 0; (r <= (data.Length - 1)); r = (r + 1)) {
                for (int i = 0; (i <= (mask - 1)); i = (i + 1)) {
                    result[nc] = data[r];
                    nc = (nc + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Replicate each element of data by the matching count in mask.
        /// </summary>
        public static double[] Compress(int[] mask, double[] data) {
            // Per-index repeat counts, so lengths must match.
            if ((mask.Length != data.Length)) {
                throw new Exception("mask and data lengths must match.");
            }
            // Sum the counts.
            int nElements = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                nElements = (nElements + mask[i]);
            }
            double[] result = new double[nElements];
            int nc = 0;
            for (int r = 0; (r <= (mask.Length - 1)); r = (r + 1)) {
                // mask {0, 3} on {2.0, 4.0} gives {4.0, 4.0, 4.0}.
                for (int j = 0; (j <= (mask[r] - 1)); j = (j + 1)) {
                    result[nc] = data[r];
                    nc = (nc + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Compress an array of jagged array of double.
        /// </summary>
        public static double[][] Compress(int[] mask, double[][] data) {
            // Per-index repeat of inner arrays, which are shared rather than copied.
            if ((mask.Length != data.Length)) {
                throw new Exception("mask and data lengths must match.");
            }
            // Sum the counts.
            int nElements = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                nElements = (nElements + mask[i]);
            }
            double[][] result = new double[nElements][];
            int nc = 0;
            for (int r = 0; (r <= (mask.Length - 1)); r = (r + 1)) {
                for (int j = 0; (j <= (mask[r] - 1)); j = (j + 1)) {
                    result[nc] = data[r];
                    nc = (nc + 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Repeats each column mask times, side by side, keeping the row count.
        /// </summary>
        public static double[,] Compress(int mask, double[,] data) {
            if ((mask < 0)) {
                throw new Exception("mask < 0");
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            int nOutCols = (mask * nCols);
            double[,] result = new double[nRows, nOutCols];
            int result_col = 0;
            for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                for (int j = 0; (j <= (mask - 1)); j = (j + 1)) {
                    for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                        result[r, result_col] = data[r, c];
                    }
                    // Output column advances once per completed column copy.
                    result_col = (result_col + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  mask is an int[] with one count per column, or a single count for all columns.
        /// </summary>
        public static double[,] Compress(int[] mask, double[,] data) {
            // One count for every column when the mask has one element.
            if ((mask.Length == 1)) {
                return Compress(mask[0], data);
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            if ((mask.Length != nCols)) {
                throw new Exception("mask and data lengths must match.");
            }
            // Sum the counts.
            int nOutCols = 0;
            int i;
            int nCount;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                nCount = mask[i];
                // Negative counts throw before allocation.
                if ((nCount < 0)) {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                // The summed counts give the output width.
                nOutCols = (nOutCols + nCount);
            }
            double[,] result = new double[nRows, nOutCols];
            int result_col = 0;
            for (int c = 0; (c <= (mask.Length - 1)); c = (c + 1)) {
                // Iterate expanded col count.
                for (int j = 0; (j <= (mask[c] - 1)); j = (j + 1)) {
                    for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                        result[r, result_col] = data[r, c];
                    }
                    result_col = (result_col + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Compress based on a bool mask.
        /// </summary>
        public static double[] Compress(bool mask, double data) {
            // true wraps the scalar in a one-element array; false gives an empty array.
            if (mask) {
                double[] result = new double[1];
                result[0] = data;
                return result;
            }
            return new double[0];
        }

        /// <summary>
        ///  mask is one element bool[] array of masking output.
        /// </summary>
        public static double[] Compress(bool[] mask, double data) {
            // Any length but one throws.
            if ((mask.Length != 1)) {
                throw new Exception("mask must be a one element vector.");
            }
            return Compress(mask[0], data);
        }

        /// <summary>
        /// true returns a new copy of the vector; false returns an empty array.
        /// </summary>
        public static double[] Compress(bool mask, double[] data) {
            if (mask) {
                double[] result = new double[data.Length];
                for (int r = 0; (r <= (data.Length - 1)); r = (r + 1)) {
                    result[r] = data[r];
                }
                return result;
            }
            return new double[0];
        }

        public static double[] Compress(bool[] mask, double[] data) {
            // Element-by-element flags, so lengths must match.
            if ((mask.Length != data.Length)) {
                // One to one match of dimression must exist.
                throw new Exception("mask and data lengths must match.");
            }
            // Count the trues.
            int nTrueCount = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                if (mask[i]) {
                    nTrueCount = (nTrueCount + 1);
                }
            }
            double[] result = new double[nTrueCount];
            int r = 0;
            // Kept values keep their input order.
            for (int x = 0; (x <= (mask.Length - 1)); x = (x + 1)) {
                if (mask[x]) {
                    result[r] = data[x];
                    r = (r + 1);
                }
            }
            return result;
        }

        public static double[][] Compress(bool[] mask, double[][] data) {
            // Flags select inner arrays, which are kept as the same objects.
            if ((mask.Length != data.Length)) {
                // One to one match of dimression must exist.
                throw new Exception("mask and data lengths must match.");
            }
            // Count the trues.
            int nTrueCount = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                if (mask[i]) {
                    nTrueCount = (nTrueCount + 1);
                }
            }
            double[][] result = new double[nTrueCount][];
            int r = 0;
            for (int x = 0; (x <= (mask.Length - 1)); x = (x + 1)) {
                if (mask[x]) {
                    result[r] = data[x];
                    r = (r + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Compress based on a single bool mask.
        /// </summary>
        public static double[,] Compress(bool mask, double[,] data) {
            // false gives 0x0 here, while CompressFirst with false keeps the column count.
            if (mask) {
                int nRows;
                int nCols;
                GetMatBounds(data, out nRows, out nCols);
                double[,] result = new double[nRows, nCols];
                for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                    for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                        result[r, c] = data[r, c];
                    }
                }
                return result;
            }
            return new double[0,0];
        }

        /// <summary>
        ///  mask is a bool[] with one element per column, or a single element for all columns.
        /// </summary>
        public static double[,] Compress(bool[] mask, double[,] data) {
            // A single flag applies to every column through the scalar overload.
            if ((mask.Length == 1)) {
                return Compress(mask[0], data);
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            if ((mask.Length != nCols)) {
                throw new Exception("mask length must match the number of columns in data.");
            }
            // Count the trues.
            int nTrueCount = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                if (mask[i]) {
                    nTrueCount = (nTrueCount + 1);
                }
            }
            // Width is the number of true flags; the row count is kept.
            double[,] result = new double[nRows, nTrueCount];
            int result_col = 0;
            for (int c = 0; (c <= (mask.Length - 1)); c = (c + 1)) {
                if (mask[c]) {
                    // Add the masked cols to result
                    for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                        result[r, result_col] = data[r, c];
                    }
                    // Use the output col.
                    result_col = (result_col + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  For scalar and vector data CompressFirst is the same as Compress.
        /// </summary>
        public static double[] CompressFirst(int[] mask, double data) {
            // Forwards to Compress, which checks the mask.
            return Compress(mask, data);
        }

        public static double[] CompressFirst(int mask, double data) {
            return Compress(mask, data);
        }

        public static double[] CompressFirst(int mask, double[] data) {
            return Compress(mask, data);
        }

        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static double[] CompressFirst(int[] mask, double[] data) {
            return Compress(mask, data);
        }

        /// <summary>
        ///  Replicate each row of the data array mask times.
        /// </summary>
        public static double[,] CompressFirst(int mask, double[,] data) {
            // Row-repeating counterpart of the column version: mask 3 on a 2x4 matrix gives 6x4.
            if ((mask < 0)) {
                throw new Exception("mask < 0");
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            int nResultRows = (mask * nRows);
            double[,] result = new double[nResultRows, nCols];
            int resultRow = 0;
            for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                for (int j = 0; (j <= (mask - 1)); j = (j + 1)) {
                    for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                        result[resultRow, c] = data[r, c];
                    }
                    // resultRow ends at nResultRows.
                    resultRow = (resultRow + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Replicate each row of the data by the matching count in mask.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static double[,] CompressFirst(int[] mask, double[,] data) {
            // A single count is used for every row.
            if ((mask.Length == 1)) {
                return CompressFirst(mask[0], data);
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            // Otherwise there must be one count per row.
            if ((mask.Length != nRows)) {
                throw new Exception("mask length must match the number of rows in data.");
            }
            // Sum the counts.
            int nOutRows = 0;
            int i;
            int nCount;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                // Cache so its debuggable.
                nCount = mask[i];
                if ((nCount < 0)) {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                // The summed counts give the output row count; a negative count has already
                // thrown.
                nOutRows = (nOutRows + nCount);
            }
            double[,] result = new double[nOutRows, nCols];
            int resultRow = 0;
            for (int r = 0; (r <= (mask.Length - 1)); r = (r + 1)) {
                // Iterate expanded row count.
                for (int j = 0; (j <= (mask[r] - 1)); j = (j + 1)) {
                    for (int c = 0; (c 
                                <= (nCols - 1)); c = (c + 1)) {
                        result[resultRow, c] = data[r, c];
                    }
                    resultRow = (resultRow + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  For scalar and vector data CompressFirst is the same as Compress.
        /// </summary>
        public static double[] CompressFirst(bool[] mask, double data) {
            // Forwards to Compress, so scalar and vector results are identical.
            return Compress(mask, data);
        }

        public static double[] CompressFirst(bool mask, double data) {
            return Compress(mask, data);
        }

        public static double[] CompressFirst(bool mask, double[] data) {
            return Compress(mask, data);
        }

        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static double[] CompressFirst(bool[] mask, double[] data) {
            return Compress(mask, data);
        }

        /// <summary>
        ///  Keep all rows of the data array when mask is true.
        /// </summary>
        public static double[,] CompressFirst(bool mask, double[,] data) {
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            // false keeps the column count and gives 0 x nCols.
            if ((mask == false)) {
                // Not trues so return a 0*cols result.
                return new double[0,nCols];
            }
            double[,] result = new double[nRows, nCols];
            for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                    result[r, c] = data[r, c];
                }
            }
            return result;
        }

        /// <summary>
        ///  mask is a bool[] with one element per row, or a single element for all rows.
        /// </summary>
        [return: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification="False positive")]
        public static double[,] CompressFirst(bool[] mask, double[,] data) {
            // A single flag applies to every row.
            if ((mask.Length == 1)) {
                return CompressFirst(mask[0], data);
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            if ((mask.Length != nRows)) {
                throw new Exception("mask length must match the number of rows in data.");
            }
            // Count the trues.
            int nOutRows = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                if (mask[i]) {
                    nOutRows = (nOutRows + 1);
                }
            }
            double[,] result = new double[nOutRows, nCols];
            int resultRow = 0;
            // Rows with true flags are copied in order; resultRow ends at nOutRows.
            for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                if (mask[r]) {
                    for (int c = 0; (c 
                                <= (nCols - 1)); c = (c + 1)) {
                        result[resultRow, c] = data[r, c];
                    }
                    resultRow = (resultRow + 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Char counterpart of the scalar repeat: mask 3 and data x give {x, x, x}.
        /// </summary>
        public static char[] Compress(int mask, char data) {
            if ((mask < 0)) {
                throw new Exception("mask must be > 0.");
            }
            char[] result = new char[mask];
            for (int i = 0; (i < result.Length); i = (i + 1)) {
                result[i] = data;
            }
            return result;
        }

        /// <summary>
        ///  mask is int[], which must be a one element array with mask[0] being the count
        ///  of data elements to generate in the result.
        /// </summary>
        public static char[] Compress(int[] mask, char data) {
            // Length and sign are checked before the array is built.
            if ((mask.Length != 1)) {
                throw new Exception("mask must be a one element vector.");
            }
            if ((mask[0] < 0)) {
                throw new Exception("mask[0] must be >= 0.");
            }
            char[] result = new char[mask[0]];
            for (int i = 0; (i < result.Length); i = (i + 1)) {
                result[i] = data;
            }
            return result;
        }

        /// <summary>
        ///  Replicate each element of data mask times.
        /// </summary>
        public static char[] Compress(int mask, char[] data) {
            // Each char repeated mask times in a row: mask 2 on {a, b} gives {a, a, b, b}.
            int nResult = (mask * data.Length);
            char[] result = new char[nResult];
            int nc = 0;
            for (int r = 0; (r <= (data.Length - 1)); r = (r + 1)) {
                for (int i = 0; (i <= (mask - 1)); i = (i + 1)) {
                    result[nc] = data[r];
                    nc = (nc + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Replicate each element of data by the matching count in mask.
        /// </summary>
        public static char[] Compress(int[] mask, char[] data) {
            // Per-index repeat counts, so lengths must match.
            if ((mask.Length != data.Length)) {
                throw new Exception("mask and data lengths must match.");
            }
            // Sum the counts.
            int nElements = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                nElements = (nElements + mask[i]);
            }
            char[] result = new char[nElements];
            int nc = 0;
            for (int r = 0; (r <= (mask.Length - 1)); r = (r + 1)) {
                // Zero entries leave their char out; mask {1, 0} on {a, b} gives {a}.
                for (int j = 0; (j <= (mask[r] - 1)); j = (j + 1)) {
                    result[nc] = data[r];
                    nc = (nc + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Compress an array of jagged array of char.
        /// </summary>
        public static char[][] Compress(int[] mask, char[][] data) {
            // Repeats inner char arrays by reference, so repeated slots share one array.
            if ((mask.Length != data.Length)) {
                throw new Exception("mask and data lengths must match.");
            }
            // Sum the counts.
            int nElements = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                nElements = (nElements + mask[i]);
            }
            char[][] result = new char[nElements][];
            int nc = 0;
            for (int r = 0; (r <= (mask.Length - 1)); r = (r + 1)) {
                for (int j = 0; (j <= (mask[r] - 1)); j = (j + 1)) {
                    result[nc] = data[r];
                    nc = (nc + 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Repeats each column mask times, keeping the row count.
        /// </summary>
        public static char[,] Compress(int mask, char[,] data) {
            if ((mask < 0)) {
                throw new Exception("mask < 0");
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            int nOutCols = (mask * nCols);
            char[,] result = new char[nRows, nOutCols];
            int result_col = 0;
            for (int c = 0; (c <= (nCols - 1)); c = (c + 1)) {
                for (int j = 0; (j <= (mask - 1)); j = (j + 1)) {
                    for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                        result[r, result_col] = data[r, c];
                    }
                    result_col = (result_col + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  mask is an int[] with one count per column, or a single count for all columns.
        /// </summary>
        public static char[,] Compress(int[] mask, char[,] data) {
            // A one-element mask acts as one count for every column.
            if ((mask.Length == 1)) {
                return Compress(mask[0], data);
            }
            int nRows;
            int nCols;
            GetMatBounds(data, out nRows, out nCols);
            if ((mask.Length != nCols)) {
                throw new Exception("mask and data lengths must match.");
            }
            // Sum the counts.
            int nOutCols = 0;
            int i;
            int nCount;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                nCount = mask[i];
                // Negative counts throw before allocation.
                if ((nCount < 0)) {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                nOutCols = (nOutCols + nCount);
            }
            char[,] result = new char[nRows, nOutCols];
            int result_col = 0;
            for (int c = 0; (c <= (mask.Length - 1)); c = (c + 1)) {
                // Iterate expanded col count.
                for (int j = 0; (j <= (mask[c] - 1)); j = (j + 1)) {
                    for (int r = 0; (r <= (nRows - 1)); r = (r + 1)) {
                        result[r, result_col] = data[r, c];
                    }
                    result_col = (result_col + 1);
                }
            }
            return result;
        }

        /// <summary>
        ///  Compress based on a bool mask.
        /// </summary>
        public static char[] Compress(bool mask, char data) {
            // true wraps the char in a one-element array; false gives an empty array.
            if (mask) {
                char[] result = new char[1];
                result[0] = data;
                return result;
            }
            return new char[0];
        }

        /// <summary>
        ///  mask is one element bool[] array of masking output.
        /// </summary>
        public static char[] Compress(bool[] mask, char data) {
            // Any length but one throws.
            if ((mask.Length != 1)) {
                throw new Exception("mask must be a one element vector.");
            }
            return Compress(mask[0], data);
        }

        /// <summary>
        /// true returns a new copy of the vector; false returns an empty array.
        /// </summary>
        public static char[] Compress(bool mask, char[] data) {
            if (mask) {
                char[] result = new char[data.Length];
                for (int r = 0; (r <= (data.Length - 1)); r = (r + 1)) {
                    result[r] = data[r];
                }
                return result;
            }
            return new char[0];
        }

        public static char[] Compress(bool[] mask, char[] data) {
            // One flag per element, so lengths must match.
            if ((mask.Length != data.Length)) {
                // One to one match of dimression must exist.
                throw new Exception("mask and data lengths must match.");
            }
            // Count the trues.
            int nTrueCount = 0;
            int i;
            for (i = 0; (i <= (mask.Length - 1)); i = (i + 1)) {
                if (mask[i]) {
                    nTrueCount = (nTrueCount + 1);
                }
            }
            char[] result = new char[nTrueCount];
            int r = 0;
            // Kept chars stay in order: mask {false, true} on {a, b} gives {b}.
            for (int x = 0; (x <= (mask.Length - 1)); x = (x + 1)) {
                if (mask[x]) {
                    result[r] = data[x];
                    r = (r + 1);
                }
            }
            return result;
        }
    }
}
