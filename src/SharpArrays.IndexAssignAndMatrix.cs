/*
 * Writes values into one-based positions of 1-D, jagged and 2-D arrays of bool, char and string,
 * then supplies element copies, paired cosine and sine tables, matrix inversion and solving, and
 * the packing of ragged vectors into padded matrices. An index of 1 maps to storage slot 0. A null
 * index array means the whole row or column range. Boolean masks are turned into index lists by
 * GenerateIndexesFromMask and passed to the IndexAssign overload that matches the data's shape.
 * Every IndexAssign and MaskedAssign overload writes into the caller's array in place and returns
 * newData, not data.
 */
using System;

namespace Garvirel
{
    sealed partial class SharpArrays
    {
        #region Index Assignment (bool)
        /// <summary>
        /// Writes newData[i] into the row named by rowIndex[i] of the single one-based column
        /// colIndex. A null rowIndex is replaced by Range over the row count, so every row is
        /// written in order and newData must have one value per row.
        /// </summary>
        public static bool[] IndexAssign(bool[,] data, int[] rowIndex, int colIndex, bool[] newData)
        {
            int rows = GetMatRows(data);

            //All-rows case.
            if (rowIndex == null)
                rowIndex = Range(rows);

            // Both arrays must have the same length. For example, rowIndex {1,3} with newData
            // {true,false} sets data[0,c] and data[2,c], while newData of length 3 throws before
            // anything is written.
            if (rowIndex.Length != newData.Length)
                throw new Exception("newData should be the same length as the number of rows.");

            for (int i = 0; i < rowIndex.Length; i++)
            {
                // Converts the one-based row index to a storage index. A 0 or an index past the
                // last row gets no separate check and fails on the array access below; rows
                // written before that point stay changed.
                int ic = rowIndex[i] - 1;
                data[ic, colIndex - 1] = newData[i];
            }

            // Returns newData rather than data, so the call gives back the assigned value.
            return newData;
        }

        /// <summary>
        /// Broadcast form: the same scalar goes into every selected row of column colIndex, so no
        /// length check is needed. A null rowIndex selects all rows.
        /// </summary>
        public static bool IndexAssign(bool[,] data, int[] rowIndex, int colIndex, bool newData)
        {
            int rows = GetMatRows(data);

            //All-rows case.
            if (rowIndex == null)
                rowIndex = Range(rows);

            for (int i = 0; i < rowIndex.Length; i++)
            {
                int ic = rowIndex[i] - 1;
                data[ic, colIndex - 1] = newData;
            }

            return newData;
        }

        /// <summary>
        /// Block assignment: newData[ri, ci] is written into the one-based cell (rowIndex[ri],
        /// colIndex[ci]). A null rowIndex or colIndex expands to the full range of data before the
        /// shapes are compared.
        /// </summary>
        public static bool[,] IndexAssign(bool[,] data, int[] rowIndex, int[] colIndex, bool[,] newData)
        {
            int nD_rows, nD_cols;
            GetMatBounds(newData, out nD_rows, out nD_cols);

            int d_rows, d_cols;
            GetMatBounds(data, out d_rows, out d_cols);

            //All-rows case.
            if (rowIndex == null)
                rowIndex = Range(d_rows);

            // The row count of newData must equal the number of selected rows. For a null rowIndex
            // on a 4×3 data, newData must have 4 rows.
            if (rowIndex.Length != nD_rows)
                throw new Exception("newData should have the same number of rows as rowIndex.");

            //All-cols case.
            if (colIndex == null)
                colIndex = Range(d_cols);

            // The check comes after the null expansion, so a null colIndex requires newData to
            // span every column of data.
            if (colIndex.Length != nD_cols)
                throw new Exception("newData should have the same number of cols as colIndex.");

            // Rows and columns are visited in index order. A repeated index is written more than
            // once, and the last value written wins.
            for (int ri = 0; ri < rowIndex.Length; ri++)
                for (int ci = 0; ci < colIndex.Length; ci++)
                    data[rowIndex[ri] - 1, colIndex[ci] - 1] = newData[ri, ci];

            return newData;
        }

        /// <summary>
        /// Writes a single cell at one-based (rowIndex, colIndex). There is no explicit range
        /// check, so out-of-range values fail on the array access itself.
        /// </summary>
        public static bool IndexAssign(bool[,] data, int rowIndex, int colIndex, bool newData)
        {
            data[rowIndex - 1, colIndex - 1] = newData;

            return newData;
        }

        /// <summary>
        /// Scatter assignment: index is a list of one-based {row, col} pairs, and every listed cell
        /// gets the same newData.
        /// </summary>
        public static bool IndexAssign(bool[,] data, int[][] index, bool newData)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            // Adding 1 and subtracting 1 leaves maxCol equal to cols, so valid one-based columns
            // run from 1 to cols. The same holds for maxRow.
            int maxCol = cols + 1 - 1;
            int maxRow = rows + 1 - 1;

            // Every pair is validated in a first pass before any write. A bad pair anywhere in the
            // list therefore throws with data still untouched.
            for (int i = 0; i < index.Length; i++)
            {
                if (index[i].Length != 2)
                    throw new ArgumentException("index should be an array of pairs of integers.");

                // For a 3×4 matrix, {3,4} passes and later maps to data[2,3], while {0,1} or {4,1}
                // throws "Invalid index".
                if (index[i][0] < 1 || index[i][0] > maxRow || index[i][1] < 1 || index[i][1] > maxCol)
                    throw new ArgumentException("Invalid index");
            }

            // The second pass converts each pair to zero-based storage and writes. Duplicate pairs
            // simply rewrite the same cell.
            for (int i = 0; i < index.Length; i++)
                data[index[i][0] - 1, index[i][1] - 1] = newData;

            return newData;
        }

        /// <summary>
        /// Scatter assignment with one value per pair: newData[i] goes to the cell named by
        /// index[i].
        /// </summary>
        public static bool[] IndexAssign(bool[,] data, int[][] index, bool[] newData)
        {
            // A one-element newData is broadcast. It is handed to the scalar overload, which
            // writes newData[0] to every pair whatever the length of index.
            if (newData.Length == 1)
            {
                IndexAssign(data, index, newData[0]);
                return newData;
            }

            // Outside the broadcast case, the pair count must match the value count. For example,
            // 3 pairs with 2 values throws before any validation or write.
            if (index.Length != newData.Length)
                throw new ArgumentException("index should be the same length as the newData.");

            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            int maxCol = cols + 1 - 1;
            int maxRow = rows + 1 - 1;

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i].Length != 2)
                    throw new ArgumentException("index should be an array of pairs of integers.");

                if (index[i][0] < 1 || index[i][0] > maxRow || index[i][1] < 1 || index[i][1] > maxCol)
                    throw new ArgumentException("Invalid index");
            }

            for (int i = 0; i < index.Length; i++)
                data[index[i][0] - 1, index[i][1] - 1] = newData[i];

            return newData;
        }

        /// <summary>
        /// Turns mask into an index list sized for data.Length and forwards it to the scalar
        /// IndexAssign for bool[].
        /// </summary>
        public static bool MaskedAssign(bool[] data, bool[] mask, bool newData)
        {
            return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
        }

        /// <summary>
        /// Mask over the outer array of a jagged array: the index list from GenerateIndexesFromMask
        /// picks which slots of data receive newData. The called overload's return value is
        /// discarded, and newData is returned instead.
        /// </summary>
        public static bool[] MaskedAssign(bool[][] data, bool[] mask, bool[] newData)
        {
            IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
            return newData;
        }

        public static bool[] MaskedAssign(bool[] data, bool[] mask, bool[] newData)
        {
            return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
        }

        public static bool[][] MaskedAssign(bool[][] data, bool[] mask, bool[][] newData)
        {
            IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
            return newData;
        }

        #endregion

        #region Index Assignment (char)

        /// <summary>
        /// Stores newData at one-based position index of a char array. Both 0 and data.Length + 1
        /// fail the explicit range check with IndexOutOfRangeException.
        /// </summary>
        public static char IndexAssign(char[] data, int index, char newData)
        {
            if (index < 1 || index - 1 >= data.Length)
                throw new IndexOutOfRangeException();

            data[index - 1] = newData;
            return newData;
        }

        /// <summary>
        /// Replaces a whole inner array of a jagged array at one-based slot index with the newData
        /// reference itself; no copy of it is made.
        /// </summary>
        public static char[] IndexAssign(char[][] data, int index, char[] newData)
        {
            if (index < 1 || index - 1 >= data.Length)
                throw new IndexOutOfRangeException();

            data[index - 1] = newData;
            return newData;
        }

        /// <summary>
        /// Writes the same char into each one-based position in index.
        /// </summary>
        public static char IndexAssign(char[] data, int[] index, char newData)
        {
            // A null index is expanded to 1..data.Length. For data of length 3, index becomes
            // {1,2,3} and every element gets newData.
            if (index == null) //Handle the "all" index case.
            {
                index = new int[data.Length];
                for (int i = 0; i < index.Length; i++)
                    index[i] = i + 1;
            }

            // Checking and writing share one loop. If a later index is out of range, the positions
            // written before it keep their new value when the exception is thrown.
            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                    throw new IndexOutOfRangeException();

                data[index[i] - 1] = newData;
            }

            return newData;
        }

        /// <summary>
        /// Stores the same newData reference into every selected outer slot. The slots then share
        /// one array, so a later change through one slot shows through all of them.
        /// </summary>
        public static char[] IndexAssign(char[][] data, int[] index, char[] newData)
        {
            if (index == null) //Handle the "all" index case.
            {
                index = new int[data.Length];
                for (int i = 0; i < index.Length; i++)
                    index[i] = i + 1;
            }

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                    throw new IndexOutOfRangeException();

                data[index[i] - 1] = newData;
            }

            return newData;
        }

        /// <summary>
        /// Pairs index[i] with newData[i]. Unlike the scalar form, it has no null-index expansion,
        /// so index must be supplied.
        /// </summary>
        public static char[] IndexAssign(char[] data, int[] index, char[] newData)
        {
            // The length check runs before any write. For example, index {2,5} with newData "ab"
            // writes 'a' to data[1] and 'b' to data[4] when data has at least 5 elements.
            if (index.Length != newData.Length)
                throw new Exception("The length of index and newData should be the same.");

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                    throw new IndexOutOfRangeException();

                data[index[i] - 1] = newData[i];
            }

            return newData;
        }

        /// <summary>
        /// Jagged form: each newData[i] reference is placed into slot index[i] of data. Inner
        /// arrays are not copied.
        /// </summary>
        public static char[][] IndexAssign(char[][] data, int[] index, char[][] newData)
        {
            if (index.Length != newData.Length)
                throw new Exception("The length of index and newData should be the same.");

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                    throw new IndexOutOfRangeException();

                data[index[i] - 1] = newData[i];
            }

            return newData;
        }

        /// <summary>
        /// Whole-row or whole-column assignment from one vector: exactly one of rowIndex and
        /// colIndex must be null, and the non-null one names the rows or columns to fill.
        /// </summary>
        public static char[] IndexAssign(char[,] data, int[] rowIndex, int[] colIndex, char[] newData)
        {
            // Both checks together leave exactly one null index, so only one of the two dispatches
            // below runs.
            if (rowIndex != null && colIndex != null)
                throw new Exception("Either rowIndex or colIndex must be null.");
            if (rowIndex == null && colIndex == null)
                throw new Exception("Indexing with a null row and null column index is not supported.");

            // A null rowIndex means every row of the listed columns. For example, on a 3×4 data
            // with colIndex {2}, newData must hold 3 chars and fills data[0..2, 1].
            if (rowIndex == null)
                IndexAssignCols(data, colIndex, newData);

            if (colIndex == null)
                IndexAssignRows(data, rowIndex, newData);

            return newData;
        }

        /// <summary>
        /// Copies the full newData vector across each listed row. The vector supplies one char per
        /// column.
        /// </summary>
        private static void IndexAssignRows(char[,] data, int[] indexes, char[] newData)
        {
            int cols = GetMatCols(data);

            // newData must cover every column. On a 3×4 matrix it needs exactly 4 chars, otherwise
            // nothing is written.
            if (cols != newData.Length)
                throw new Exception("newData should be the same length as the number of cols in data.");

            // Each listed row is overwritten completely with the same sequence, so repeated row
            // indices are harmless.
            for (int i = 0; i < indexes.Length; i++)
                for (int j = 0; j < newData.Length; j++)
                    data[indexes[i] - 1, j] = newData[j];
        }

        /// <summary>
        /// Copies the full newData vector down each listed column. newData[j] lands in row j.
        /// </summary>
        private static void IndexAssignCols(char[,] data, int[] indexes, char[] newData)
        {
            int rows = GetMatRows(data);

            if (rows != newData.Length)
                throw new Exception("newData should be the same length as the number of rows in data.");

            // The inner loop runs over newData.Length, which the check above has fixed to the row
            // count.
            for (int i = 0; i < indexes.Length; i++)
                for (int j = 0; j < newData.Length; j++)
                    data[j, indexes[i] - 1] = newData[j];
        }

        /// <summary>
        /// Fills whole rows or whole columns with one char. Both indices being non-null is
        /// rejected.
        /// </summary>
        public static char IndexAssign(char[,] data, int[] rowIndex, int[] colIndex, char newData)
        {
            if (rowIndex != null && colIndex != null)
                throw new Exception("Either rowIndex or colIndex must be null.");

            // When both indices are null, the first branch runs with a null column list.
            // IndexAssignCols then expands it to every column, so the entire matrix is filled.
            if (rowIndex == null)
                IndexAssignCols(data, colIndex, newData);
            else if (colIndex == null)
                IndexAssignRows(data, rowIndex, newData);

            return newData;
        }

        /// <summary>
        /// Fills every cell of each listed row with newData. A null list means all rows.
        /// </summary>
        private static void IndexAssignRows(char[,] data, int[] indexes, char newData)
        {
            int cols = GetMatCols(data);
            // The null case is expanded with Range over the row count of data before the loop.
            if (indexes == null)
                indexes = Range(GetMatRows(data));

            for (int i = 0; i < indexes.Length; i++)
                for (int j = 0; j < cols; j++)
                    data[indexes[i] - 1, j] = newData;
        }

        /// <summary>
        /// Fills every cell of each listed column with newData. A null list is expanded with Range
        /// over the column count.
        /// </summary>
        private static void IndexAssignCols(char[,] data, int[] indexes, char newData)
        {
            int rows = GetMatRows(data);
            if (indexes == null)
                indexes = Range(GetMatCols(data));

            for (int i = 0; i < indexes.Length; i++)
                for (int j = 0; j < rows; j++)
                    data[j, indexes[i] - 1] = newData;
        }

        /// <summary>
        /// Writes newData[i] into column colIndex[i] of the single one-based row rowIndex. A null
        /// colIndex means every column, in order.
        /// </summary>
        public static char[] IndexAssign(char[,] data, int rowIndex, int[] colIndex, char[] newData)
        {
            int cols = GetMatCols(data);

            //All-cols case.
            if (colIndex == null)
                colIndex = Range(cols);

            // The value count must equal the number of selected columns, which is the full column
            // count when colIndex was null.
            if (colIndex.Length != newData.Length)
                throw new Exception("newData should be the same length as the number of cols.");

            for (int i = 0; i < colIndex.Length; i++)
            {
                int ic = colIndex[i] - 1;
                data[rowIndex - 1, ic] = newData[i];
            }

            return newData;
        }

        /// <summary>
        /// Broadcast form for one row: the same char goes to each listed column of row rowIndex, or
        /// to every column when colIndex is null.
        /// </summary>
        public static char IndexAssign(char[,] data, int rowIndex, int[] colIndex, char newData)
        {
            int cols = GetMatCols(data);

            //All-cols case.
            if (colIndex == null)
                colIndex = Range(cols);

            for (int i = 0; i < colIndex.Length; i++)
            {
                int ic = colIndex[i] - 1;
                data[rowIndex - 1, ic] = newData;
            }

            return newData;
        }

        /// <summary>
        /// Column counterpart of the row overload: newData[i] goes into row rowIndex[i] of the
        /// one-based column colIndex. A null rowIndex selects all rows.
        /// </summary>
        public static char[] IndexAssign(char[,] data, int[] rowIndex, int colIndex, char[] newData)
        {
            int rows = GetMatRows(data);

            //All-rows case.
            if (rowIndex == null)
                rowIndex = Range(rows);

            if (rowIndex.Length != newData.Length)
                throw new Exception("newData should be the same length as the number of rows.");

            for (int i = 0; i < rowIndex.Length; i++)
            {
                int ic = rowIndex[i] - 1;
                data[ic, colIndex - 1] = newData[i];
            }

            return newData;
        }

        /// <summary>
        /// Writes the same char into each listed row of column colIndex. A null rowIndex covers
        /// every row.
        /// </summary>
        public static char IndexAssign(char[,] data, int[] rowIndex, int colIndex, char newData)
        {
            int rows = GetMatRows(data);

            //All-rows case.
            if (rowIndex == null)
                rowIndex = Range(rows);

            for (int i = 0; i < rowIndex.Length; i++)
            {
                int ic = rowIndex[i] - 1;
                data[ic, colIndex - 1] = newData;
            }

            return newData;
        }

        /// <summary>
        /// Block copy of a char matrix into the cells chosen by the cross product of rowIndex and
        /// colIndex. Nulls expand to the full range of data, and newData's shape must match the
        /// resulting selection.
        /// </summary>
        public static char[,] IndexAssign(char[,] data, int[] rowIndex, int[] colIndex, char[,] newData)
        {
            int nD_rows, nD_cols;
            GetMatBounds(newData, out nD_rows, out nD_cols);

            int d_rows, d_cols;
            GetMatBounds(data, out d_rows, out d_cols);

            //All-rows case.
            if (rowIndex == null)
                rowIndex = Range(d_rows);

            if (rowIndex.Length != nD_rows)
                throw new Exception("newData should have the same number of rows as rowIndex.");

            //All-cols case.
            if (colIndex == null)
                colIndex = Range(d_cols);

            if (colIndex.Length != nD_cols)
                throw new Exception("newData should have the same number of cols as colIndex.");

            for (int ri = 0; ri < rowIndex.Length; ri++)
                for (int ci = 0; ci < colIndex.Length; ci++)
                    data[rowIndex[ri] - 1, colIndex[ci] - 1] = newData[ri, ci];

            return newData;
        }

        /// <summary>
        /// Single-cell write at one-based (rowIndex, colIndex). Range errors surface from the array
        /// access itself.
        /// </summary>
        public static char IndexAssign(char[,] data, int rowIndex, int colIndex, char newData)
        {
            data[rowIndex - 1, colIndex - 1] = newData;

            return newData;
        }

        /// <summary>
        /// Scatter-writes one char to a list of one-based {row, col} pairs. All pairs are validated
        /// before the first write.
        /// </summary>
        public static char IndexAssign(char[,] data, int[][] index, char newData)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            int maxCol = cols + 1 - 1;
            int maxRow = rows + 1 - 1;

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i].Length != 2)
                    throw new ArgumentException("index should be an array of pairs of integers.");

                // Rows must lie in 1..rows and columns in 1..cols of data. Anything else throws
                // ArgumentException and leaves data unchanged.
                if (index[i][0] < 1 || index[i][0] > maxRow || index[i][1] < 1 || index[i][1] > maxCol)
                    throw new ArgumentException("Invalid index");
            }

            for (int i = 0; i < index.Length; i++)
                data[index[i][0] - 1, index[i][1] - 1] = newData;

            return newData;
        }

        /// <summary>
        /// Writes newData[i] at pair index[i]. A single-element newData is broadcast to every pair
        /// through the scalar overload.
        /// </summary>
        public static char[] IndexAssign(char[,] data, int[][] index, char[] newData)
        {
            // The broadcast check comes before the length comparison, so one value with any number
            // of pairs is accepted.
            if (newData.Length == 1)
            {
                IndexAssign(data, index, newData[0]);
                return newData;
            }

            if (index.Length != newData.Length)
                throw new ArgumentException("index should be the same length as the newData.");

            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            int maxCol = cols + 1 - 1;
            int maxRow = rows + 1 - 1;

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i].Length != 2)
                    throw new ArgumentException("index should be an array of pairs of integers.");

                if (index[i][0] < 1 || index[i][0] > maxRow || index[i][1] < 1 || index[i][1] > maxCol)
                    throw new ArgumentException("Invalid index");
            }

            for (int i = 0; i < index.Length; i++)
                data[index[i][0] - 1, index[i][1] - 1] = newData[i];

            return newData;
        }

        /// <summary>
        /// Converts the mask to one-based positions with GenerateIndexesFromMask and writes newData
        /// at each of them through the scalar char overload.
        /// </summary>
        public static char MaskedAssign(char[] data, bool[] mask, char newData)
        {
            return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
        }

        public static char[] MaskedAssign(char[][] data, bool[] mask, char[] newData)
        {
            IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
            return newData;
        }

        public static char[] MaskedAssign(char[] data, bool[] mask, char[] newData)
        {
            return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
        }

        public static char[][] MaskedAssign(char[][] data, bool[] mask, char[][] newData)
        {
            IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
            return newData;
        }

        #endregion

        #region Index Assignment (String)

        /// <summary>
        /// Same one-based single-slot rule as the char version. The string reference, including a
        /// null one, is stored as is.
        /// </summary>
        public static string IndexAssign(string[] data, int index, string newData)
        {
            if (index < 1 || index - 1 >= data.Length)
                throw new IndexOutOfRangeException();

            data[index - 1] = newData;
            return newData;
        }

        public static string[] IndexAssign(string[][] data, int index, string[] newData)
        {
            if (index < 1 || index - 1 >= data.Length)
                throw new IndexOutOfRangeException();

            data[index - 1] = newData;
            return newData;
        }

        /// <summary>
        /// Writes one string reference into each listed one-based position. A null index is
        /// expanded to 1..data.Length, and range checks happen inside the write loop.
        /// </summary>
        public static string IndexAssign(string[] data, int[] index, string newData)
        {
            if (index == null) //Handle the "all" index case.
            {
                index = new int[data.Length];
                for (int i = 0; i < index.Length; i++)
                    index[i] = i + 1;
            }

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                    throw new IndexOutOfRangeException();

                data[index[i] - 1] = newData;
            }

            return newData;
        }

        /// <summary>
        /// Places the same string[] reference into every selected outer slot, so those slots end up
        /// sharing one inner array.
        /// </summary>
        public static string[] IndexAssign(string[][] data, int[] index, string[] newData)
        {
            if (index == null) //Handle the "all" index case.
            {
                index = new int[data.Length];
                for (int i = 0; i < index.Length; i++)
                    index[i] = i + 1;
            }

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                    throw new IndexOutOfRangeException();

                data[index[i] - 1] = newData;
            }

            return newData;
        }

        /// <summary>
        /// Pairs index[i] with newData[i] after confirming both arrays have the same length. Writes
        /// made before an out-of-range index stay in place.
        /// </summary>
        public static string[] IndexAssign(string[] data, int[] index, string[] newData)
        {
            if (index.Length != newData.Length)
                throw new Exception("The length of index and newData should be the same.");

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                    throw new IndexOutOfRangeException();

                data[index[i] - 1] = newData[i];
            }

            return newData;
        }

        public static string[][] IndexAssign(string[][] data, int[] index, string[][] newData)
        {
            if (index.Length != newData.Length)
                throw new Exception("The length of index and newData should be the same.");

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i] < 1 || index[i] - 1 >= data.Length)
                    throw new IndexOutOfRangeException();

                data[index[i] - 1] = newData[i];
            }

            return newData;
        }

        /// <summary>
        /// Exactly one of rowIndex and colIndex must be null. The null one selects all cells along
        /// that dimension, and newData fills each listed row or column in full.
        /// </summary>
        public static string[] IndexAssign(string[,] data, int[] rowIndex, int[] colIndex, string[] newData)
        {
            if (rowIndex != null && colIndex != null)
                throw new Exception("Either rowIndex or colIndex must be null.");
            if (rowIndex == null && colIndex == null)
                throw new Exception("Indexing with a null row and null column index is not supported.");

            if (rowIndex == null)
                IndexAssignCols(data, colIndex, newData);

            if (colIndex == null)
                IndexAssignRows(data, rowIndex, newData);

            return newData;
        }

        /// <summary>
        /// Copies newData across each listed row. The vector length must equal the column count of
        /// data.
        /// </summary>
        private static void IndexAssignRows(string[,] data, int[] indexes, string[] newData)
        {
            int cols = GetMatCols(data);

            if (cols != newData.Length)
                throw new Exception("newData should be the same length as the number of cols in data.");

            for (int i = 0; i < indexes.Length; i++)
                for (int j = 0; j < newData.Length; j++)
                    data[indexes[i] - 1, j] = newData[j];
        }

        /// <summary>
        /// Copies newData down each listed column. The vector length must equal the row count of
        /// data.
        /// </summary>
        private static void IndexAssignCols(string[,] data, int[] indexes, string[] newData)
        {
            int rows = GetMatRows(data);

            if (rows != newData.Length)
                throw new Exception("newData should be the same length as the number of rows in data.");

            for (int i = 0; i < indexes.Length; i++)
                for (int j = 0; j < newData.Length; j++)
                    data[j, indexes[i] - 1] = newData[j];
        }

        /// <summary>
        /// Broadcast of one string into whole rows or columns. Both indices null falls into the
        /// column branch, whose null expansion fills the whole matrix.
        /// </summary>
        public static string IndexAssign(string[,] data, int[] rowIndex, int[] colIndex, string newData)
        {
            if (rowIndex != null && colIndex != null)
                throw new Exception("Either rowIndex or colIndex must be null.");

            if (rowIndex == null)
                IndexAssignCols(data, colIndex, newData);
            else if (colIndex == null)
                IndexAssignRows(data, rowIndex, newData);

            return newData;
        }

        /// <summary>
        /// Fills each listed row, or every row when indexes is null, with the same string
        /// reference.
        /// </summary>
        private static void IndexAssignRows(string[,] data, int[] indexes, string newData)
        {
            int cols = GetMatCols(data);
            if (indexes == null)
                indexes = Range(GetMatRows(data));

            for (int i = 0; i < indexes.Length; i++)
                for (int j = 0; j < cols; j++)
                    data[indexes[i] - 1, j] = newData;
        }

        /// <summary>
        /// Fills each listed column, or every column when indexes is null, with the same string
        /// reference.
        /// </summary>
        private static void IndexAssignCols(string[,] data, int[] indexes, string newData)
        {
            int rows = GetMatRows(data);
            if (indexes == null)
                indexes = Range(GetMatCols(data));

            for (int i = 0; i < indexes.Length; i++)
                for (int j = 0; j < rows; j++)
                    data[j, indexes[i] - 1] = newData;
        }

        /// <summary>
        /// Writes newData[i] into column colIndex[i] of row rowIndex. A null colIndex means every
        /// column, and then newData must span the full width.
        /// </summary>
        public static string[] IndexAssign(string[,] data, int rowIndex, int[] colIndex, string[] newData)
        {
            int cols = GetMatCols(data);

            //All-cols case.
            if (colIndex == null)
                colIndex = Range(cols);

            if (colIndex.Length != newData.Length)
                throw new Exception("newData should be the same length as the number of cols.");

            for (int i = 0; i < colIndex.Length; i++)
            {
                int ic = colIndex[i] - 1;
                data[rowIndex - 1, ic] = newData[i];
            }

            return newData;
        }

        public static string IndexAssign(string[,] data, int rowIndex, int[] colIndex, string newData)
        {
            int cols = GetMatCols(data);

            //All-cols case.
            if (colIndex == null)
                colIndex = Range(cols);

            for (int i = 0; i < colIndex.Length; i++)
            {
                int ic = colIndex[i] - 1;
                data[rowIndex - 1, ic] = newData;
            }

            return newData;
        }

        /// <summary>
        /// Writes newData[i] into row rowIndex[i] of column colIndex. A null rowIndex means every
        /// row, and then newData must span the full height.
        /// </summary>
        public static string[] IndexAssign(string[,] data, int[] rowIndex, int colIndex, string[] newData)
        {
            int rows = GetMatRows(data);

            //All-rows case.
            if (rowIndex == null)
                rowIndex = Range(rows);

            if (rowIndex.Length != newData.Length)
                throw new Exception("newData should be the same length as the number of rows.");

            for (int i = 0; i < rowIndex.Length; i++)
            {
                int ic = rowIndex[i] - 1;
                data[ic, colIndex - 1] = newData[i];
            }

            return newData;
        }

        public static string IndexAssign(string[,] data, int[] rowIndex, int colIndex, string newData)
        {
            int rows = GetMatRows(data);

            //All-rows case.
            if (rowIndex == null)
                rowIndex = Range(rows);

            for (int i = 0; i < rowIndex.Length; i++)
            {
                int ic = rowIndex[i] - 1;
                data[ic, colIndex - 1] = newData;
            }

            return newData;
        }

        /// <summary>
        /// Block copy of a string matrix over the selected rows and columns. Shape checks are made
        /// after null indices have been expanded to the full dimensions of data.
        /// </summary>
        public static string[,] IndexAssign(string[,] data, int[] rowIndex, int[] colIndex, string[,] newData)
        {
            int nD_rows, nD_cols;
            GetMatBounds(newData, out nD_rows, out nD_cols);

            int d_rows, d_cols;
            GetMatBounds(data, out d_rows, out d_cols);

            //All-rows case.
            if (rowIndex == null)
                rowIndex = Range(d_rows);

            if (rowIndex.Length != nD_rows)
                throw new Exception("newData should have the same number of rows as rowIndex.");

            //All-cols case.
            if (colIndex == null)
                colIndex = Range(d_cols);

            if (colIndex.Length != nD_cols)
                throw new Exception("newData should have the same number of cols as colIndex.");

            for (int ri = 0; ri < rowIndex.Length; ri++)
                for (int ci = 0; ci < colIndex.Length; ci++)
                    data[rowIndex[ri] - 1, colIndex[ci] - 1] = newData[ri, ci];

            return newData;
        }

        public static string IndexAssign(string[,] data, int rowIndex, int colIndex, string newData)
        {
            data[rowIndex - 1, colIndex - 1] = newData;

            return newData;
        }

        /// <summary>
        /// Scatter-writes one string to every one-based {row, col} pair. Pairs are fully validated
        /// before any cell changes.
        /// </summary>
        public static string IndexAssign(string[,] data, int[][] index, string newData)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            int maxCol = cols + 1 - 1;
            int maxRow = rows + 1 - 1;

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i].Length != 2)
                    throw new ArgumentException("index should be an array of pairs of integers.");

                if (index[i][0] < 1 || index[i][0] > maxRow || index[i][1] < 1 || index[i][1] > maxCol)
                    throw new ArgumentException("Invalid index");
            }

            for (int i = 0; i < index.Length; i++)
                data[index[i][0] - 1, index[i][1] - 1] = newData;

            return newData;
        }

        /// <summary>
        /// Writes one string per pair. A one-element newData is broadcast; otherwise the pair count
        /// and value count must match.
        /// </summary>
        public static string[] IndexAssign(string[,] data, int[][] index, string[] newData)
        {
            if (newData.Length == 1)
            {
                IndexAssign(data, index, newData[0]);
                return newData;
            }

            if (index.Length != newData.Length)
                throw new ArgumentException("index should be the same length as the newData.");

            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            int maxCol = cols + 1 - 1;
            int maxRow = rows + 1 - 1;

            for (int i = 0; i < index.Length; i++)
            {
                if (index[i].Length != 2)
                    throw new ArgumentException("index should be an array of pairs of integers.");

                if (index[i][0] < 1 || index[i][0] > maxRow || index[i][1] < 1 || index[i][1] > maxCol)
                    throw new ArgumentException("Invalid index");
            }

            for (int i = 0; i < index.Length; i++)
                data[index[i][0] - 1, index[i][1] - 1] = newData[i];

            return newData;
        }

        /// <summary>
        /// Mask-driven write of one string through the scalar string[] overload, using the indices
        /// produced for data.Length.
        /// </summary>
        public static string MaskedAssign(string[] data, bool[] mask, string newData)
        {
            return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
        }

        public static string[] MaskedAssign(string[][] data, bool[] mask, string[] newData)
        {
            IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
            return newData;
        }

        public static string[] MaskedAssign(string[] data, bool[] mask, string[] newData)
        {
            return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
        }

        /// <summary>
        /// Mask-driven write of whole inner arrays. The called overload pairs the k-th generated
        /// index with newData[k], so newData needs one entry per selected slot.
        /// </summary>
        public static string[][] MaskedAssign(string[][] data, bool[] mask, string[][] newData)
        {
            IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
            return newData;
        }

        #endregion

        #region Clone

        /// <summary>
        /// Returns a new array of the same length filled element by element. Later writes to the
        /// copy leave the input unchanged.
        /// </summary>
        public static int[] Clone(int[] data)
        {
            int[] result = new int[data.Length];
            for (int i = 0; i < data.Length; i++)
                result[i] = data[i];

            return result;
        }

        /// <summary>
        /// Copies a 2-D int array cell by cell into a new array sized from GetMatBounds. An empty
        /// 0×n input gives an empty result.
        /// </summary>
        public static int[,] Clone(int[,] data)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            int[,] result = new int[rows, cols];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    result[i, j] = data[i, j];

            return result;
        }

        public static double[] Clone(double[] data)
        {
            double[] result = new double[data.Length];
            for (int i = 0; i < data.Length; i++)
                result[i] = data[i];

            return result;
        }

        public static double[,] Clone(double[,] data)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            double[,] result = new double[rows, cols];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    result[i, j] = data[i, j];

            return result;
        }

        public static bool[] Clone(bool[] data)
        {
            bool[] result = new bool[data.Length];
            for (int i = 0; i < data.Length; i++)
                result[i] = data[i];

            return result;
        }

        public static bool[,] Clone(bool[,] data)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            bool[,] result = new bool[rows, cols];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    result[i, j] = data[i, j];

            return result;
        }

        public static char[] Clone(char[] data)
        {
            char[] result = new char[data.Length];
            for (int i = 0; i < data.Length; i++)
                result[i] = data[i];

            return result;
        }

        public static char[,] Clone(char[,] data)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            char[,] result = new char[rows, cols];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    result[i, j] = data[i, j];

            return result;
        }

        /// <summary>
        /// Copies the string references only. Since .NET strings are immutable, the copy can still
        /// be changed slot by slot without affecting the input.
        /// </summary>
        public static string[] Clone(string[] data)
        {
            string[] result = new string[data.Length];
            for (int i = 0; i < data.Length; i++)
                result[i] = data[i];

            return result;
        }

        /// <summary>
        /// Element copy of a string matrix: the result is a new array that holds the same string
        /// references as data.
        /// </summary>
        public static string[,] Clone(string[,] data)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            string[,] result = new string[rows, cols];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    result[i, j] = data[i, j];

            return result;
        }

        #endregion
        #region Cos and Sin

        /// <summary>
        /// Builds a 2×n table in which column i holds the cosine of data[i] in row 0 and its sine
        /// in row 1. For data {a, b, c} the result is 2×3.
        /// </summary>
        public static double[,] CosSin(double[] data)
        {
            double[,] result = new double[2, data.Length];

            for (int i = 0; i < data.Length; i++)
            {
                result[0, i] = Cos(data[i]);
                result[1, i] = Sin(data[i]);
            }

            return result;
        }

        /// <summary>
        /// Scalar form: returns a two-element array holding the cosine, then the sine, of data.
        /// </summary>
        public static double[] CosSin(double data)
        {
            double[] result = new double[2];

            result[0] = Cos(data);
            result[1] = Sin(data);

            return result;
        }

        /// <summary>
        /// Same 2×n layout as the double overload; each int angle is passed to Cos and Sin
        /// unchanged.
        /// </summary>
        public static double[,] CosSin(int[] data)
        {
            double[,] result = new double[2, data.Length];

            for (int i = 0; i < data.Length; i++)
            {
                result[0, i] = Cos(data[i]);
                result[1, i] = Sin(data[i]);
            }

            return result;
        }

        /// <summary>
        /// Two-element cosine and sine pair for a single int angle.
        /// </summary>
        public static double[] CosSin(int data)
        {
            double[] result = new double[2];

            result[0] = Cos(data);
            result[1] = Sin(data);

            return result;
        }

        #endregion

        /// <summary>
        /// Copies the int matrix into a GeneralMatrix, asks it for Inverse(), and copies the
        /// resulting jagged Array back into a 2-D double array.
        /// </summary>
        public static double[,] MatrixInverse(int[,] data)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            GeneralMatrix A = new GeneralMatrix(rows, cols);
            double[][] a = A.Array;
            // Each row of A.Array is assigned a fresh double[cols] and filled from data,
            // converting each int to double.
            for (int i = 0; i < a.Length; i++)
            {
                a[i] = new double[cols];
                for (int j = 0; j < a[i].Length; j++)
                    a[i][j] = data[i, j];
            }

            // The inverse's jagged Array replaces the local a, so the copy-out loops walk its rows
            // and columns.
            a = A.Inverse().Array;
            // The result is allocated as cols × rows. For the square n×n inputs that an inverse
            // needs, this is simply n×n.
            double[,] result = new double[cols, rows];
            for (int i = 0; i < a.Length; i++)
                for (int j = 0; j < a[i].Length; j++)
                    result[i, j] = a[i][j];
            return result;
        }

        /// <summary>
        /// Same flow as the int overload: copy into GeneralMatrix, invert, and copy the jagged
        /// result into a cols × rows array.
        /// </summary>
        public static double[,] MatrixInverse(double[,] data)
        {
            int rows, cols;
            GetMatBounds(data, out rows, out cols);

            GeneralMatrix A = new GeneralMatrix(rows, cols);
            double[][] a = A.Array;
            for (int i = 0; i < a.Length; i++)
            {
                a[i] = new double[cols];
                for (int j = 0; j < a[i].Length; j++)
                    a[i][j] = data[i, j];
            }

            a = A.Inverse().Array;
            double[,] result = new double[cols, rows];
            for (int i = 0; i < a.Length; i++)
                for (int j = 0; j < a[i].Length; j++)
                    result[i, j] = a[i][j];
            return result;
        }

        /// <summary>
        /// Inverts coefficients with MatrixInverse and passes that inverse, together with
        /// constants, to SumTimes, whose result is returned. Any failure in the inversion surfaces
        /// here.
        /// </summary>
        public static double[] MatrixDivide(int[] constants, int[,] coefficients)
        {
            return SumTimes(MatrixInverse(coefficients), constants);
        }

        /// <summary>
        /// Same path as the other MatrixDivide overloads, with double constants and int
        /// coefficients.
        /// </summary>
        public static double[] MatrixDivide(double[] constants, int[,] coefficients)
        {
            return SumTimes(MatrixInverse(coefficients), constants);
        }

        public static double[] MatrixDivide(int[] constants, double[,] coefficients)
        {
            return SumTimes(MatrixInverse(coefficients), constants);
        }

        public static double[] MatrixDivide(double[] constants, double[,] coefficients)
        {
            return SumTimes(MatrixInverse(coefficients), constants);
        }

        /// <summary>
        /// Wraps a single value as a 1×1 matrix.
        /// </summary>
        public static int[,] VecVecToRowMat(int data, int padding)
        {
            int[,] result = new int[1, 1];
            result[0, 0] = data;
            return result;
        }

        /// <summary>
        /// Turns a vector into a single-row matrix: data of length n gives a 1×n result. An empty
        /// vector gives 1×0.
        /// </summary>
        public static int[,] VecVecToRowMat(int[] data, int padding)
        {
            int[,] result = new int[1, data.Length];
            for (int i = 0; i < data.Length; i++)
                result[0, i] = data[i];
            return result;
        }

        /// <summary>
        /// Packs a jagged array into a matrix with one row per inner array. Shorter rows are filled
        /// out with padding up to the longest row's length.
        /// </summary>
        public static int[,] VecVecToRowMat(int[][] data, int padding)
        {
            int maxRows = data.Length;
            int maxCols = 0;
            // The first pass finds the widest inner array. A null inner array would throw when its
            // Length is read here.
            for (int i = 0; i < data.Length; i++)
                maxCols = Math.Max(data[i].Length, maxCols);

            int[,] result = new int[maxRows, maxCols];

            for (int u = 0; u < data.Length; u++)
            {
                int[] vec = data[u];

                // For example, data {{1,2,3},{4}} with padding 0 gives rows [1,2,3] and [4,0,0].
                // An empty outer array gives a 0×0 matrix.
                for (int i = 0; i < maxCols; i++)
                {
                    if (i < vec.Length)
                        result[u, i] = vec[i];
                    else
                        result[u, i] = padding;
                }
            }

            return result;
        }

        //Vector-Vector to Column matrix.

        public static int[,] VecVecToColMat(int data, int padding)
        {
            // Column form of the scalar case: the value becomes a 1×1 matrix.
            int[,] result = new int[1, 1];
            result[0, 0] = data;
            return result;
        }

        public static int[,] VecVecToColMat(int[] data, int padding)
        {
            // Turns a vector into a single column: data of length n gives an n×1 result.
            int[,] result = new int[data.Length, 1];
            for (int i = 0; i < data.Length; i++)
                result[i, 0] = data[i];
            return result;
        }

        /// <summary>
        /// Transposed packing: each inner array becomes a column, and columns shorter than the
        /// longest are padded at the bottom.
        /// </summary>
        public static int[,] VecVecToColMat(int[][] data, int padding)
        {
            int maxRows = data.Length;
            int maxCols = 0;
            for (int i = 0; i < data.Length; i++)
                maxCols = Math.Max(data[i].Length, maxCols);

            // The dimensions are swapped relative to the row form. For data {{1,2,3},{4}} with
            // padding 0, the result is 3×2 with columns [1,2,3] and [4,0,0].
            int[,] result = new int[maxCols, maxRows];

            for (int u = 0; u < data.Length; u++)
            {
                int[] vec = data[u];

                for (int i = 0; i < maxCols; i++)
                {
                    if (i < vec.Length)
                        result[i, u] = vec[i];
                    else
                        result[i, u] = padding;
                }
            }

            return result;
        }


        //Row Matrix
        public static double[,] VecVecToRowMat(double data, double padding)
        {
            // Double counterpart of the scalar row form: a single value becomes a 1×1 matrix.
            double[,] result = new double[1, 1];
            result[0, 0] = data;
            return result;
        }

        /// <summary>
        /// Copies a double vector into a 1×n row matrix.
        /// </summary>
        public static double[,] VecVecToRowMat(double[] data, double padding)
        {
            double[,] result = new double[1, data.Length];
            for (int i = 0; i < data.Length; i++)
                result[0, i] = data[i];
            return result;
        }

        /// <summary>
        /// Double version of the padded row packing: one row per inner array, with widths evened
        /// out using padding.
        /// </summary>
        public static double[,] VecVecToRowMat(double[][] data, double padding)
        {
            int maxRows = data.Length;
            int maxCols = 0;
            for (int i = 0; i < data.Length; i++)
                maxCols = Math.Max(data[i].Length, maxCols);

            double[,] result = new double[maxRows, maxCols];

            for (int u = 0; u < data.Length; u++)
            {
                double[] vec = data[u];

                // Positions past the end of the current row, up to maxCols, receive the padding
                // value.
                for (int i = 0; i < maxCols; i++)
                {
                    if (i < vec.Length)
                        result[u, i] = vec[i];
                    else
                        result[u, i] = padding;
                }
            }

            return result;
        }

        //Column Matrix
        public static double[,] VecVecToColMat(double data, double padding)
        {
            // Double counterpart of the scalar column form, returning a 1×1 matrix.
            double[,] result = new double[1, 1];
            result[0, 0] = data;
            return result;
        }

    }
}
