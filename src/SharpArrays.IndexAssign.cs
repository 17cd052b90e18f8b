using System;

namespace Garvirel {
    /// <summary>
    ///   <para>SharpArrays - generally, indexing operators</para>
    /// </summary>
    /// <remarks>
    ///   <para>Generally:</para>
    ///   <para></para>
    ///   <para>All of the plot class methods here assume 1-indexed arrays, that is
    ///   A(1) is the first value and A[0] (and A(0)) are undefined.</para>
    ///   <para></para>
    ///   <para>The indexing operators go partially towards mimicking Octave syntax; the paradigm
    ///   used is as follows:</para>
    ///   <para></para>
    ///   <para>assign(class data, class masking, class values)</para>
    ///   <para>data is the object upon which we want to operate.</para>
    ///   <para>masking is an index array or [indicating] whole rows or columns.</para>
    ///   <para>values is what we want to assign into those indexes.</para>
    ///   <para>"Whole row" and "whole column" (":") indexing is interpreted as a null masking parameter.</para>
    /// </remarks>
    internal sealed partial class SharpArrays {
        // Primitives

        #region via integer
        /// <summary>
        ///   Sets array = newData elements at given indexes to the given newData.
        /// </summary>
        /// <param name = "data">An ND array.</param>
        /// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
        /// <param name="colIndex">A column index, or a an array of column indexes, or null ("whole row").</param>
        /// <param name="newData">A new datum to assign.</param>
        /// <returns>The newData datum.</returns>
        public static int IndexAssign(int[, ] data, int[] rowIndex, int[] colIndex, int newData) {
            // Passing both index arrays is rejected, because this overload fills whole rows or
            // whole columns rather than a block of cells.
            if (rowIndex != null && colIndex != null) {
                throw new Exception("Either rowIndex or colIndex must be null.");
            }
            // A null rowIndex takes the column path even when colIndex is also null.
            // IndexAssignCols then expands a null list to every column, so both null sets every
            // element of data.
            if (rowIndex == null) {
                IndexAssignCols(data, colIndex, newData);
            } else if (colIndex == null) {
                IndexAssignRows(data, rowIndex, newData);
            }
            return newData;
        }

        /// <summary>
        /// Fills each listed row across all of its columns with one value. The positions are
        /// 1-based and are not range-checked here, so a 0 or a too-large row index raises
        /// IndexOutOfRangeException from the array access.
        /// </summary>
        private static void IndexAssignRows(int[, ] data, int[] indexes, int newData)
        {
            // nrow(m, :) = newData[j]
            int cols = GetMatCols(data);
            // A null list means every row, taken from Range over the row count.
            if (indexes == null) {
                indexes = Range(GetMatRows(data));
            }
            // Rows are written one at a time. If a bad index comes later in the list, the rows
            // before it have already been changed when the exception is thrown.
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < cols; j++) {
                    data[indexes[i] - 1, j] = newData;
                }
            }
        }

        /// <summary>
        /// The column version of IndexAssignRows. Each listed 1-based column is set in every row.
        /// </summary>
        private static void IndexAssignCols(int[, ] data, int[] indexes, int newData)
        {
            // ncol(:, n) = newData[j]
            int rows = GetMatRows(data);
            // A null list means every column. This is how the both-null call from IndexAssign ends
            // up filling the whole matrix.
            if (indexes == null) {
                indexes = Range(GetMatCols(data));
            }
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < rows; j++) {
                    data[j, indexes[i] - 1] = newData;
                }
            }
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">An equally-dimensioned ND array.</param>
		/// <returns>The newData array array.</returns>
		public static int[] IndexAssign(int[, ] data, int rowIndex, int[] colIndex, int[] newData) {
            // data[m, :] = newData
            int cols = GetMatCols(data);
            // A null colIndex stands for ":", meaning every column of the row, in order.
            if (colIndex == null) {
                colIndex = Range(cols);
            }
            // newData must match the number of target columns one-to-one. With the ":" default,
            // that means its length must equal the column count of data.
            if (colIndex.Length != newData.Length) {
                throw new Exception("newData should be the same length as the number of cols.");
            }
            // i walks newData in order, and colIndex[i] picks where each value lands. For colIndex
            // {3,1} and newData {7,8}, column 3 gets 7 and column 1 gets 8. If a column is listed
            // twice, the later value wins.
            for (var i = 0; i < colIndex.Length; i++) {
                // note the j in colIndex is an external index; it won't necessarily move in feeding newData
                var j = colIndex[i] - 1;
                // rowIndex is 1-based and not checked here. Out-of-range rows or columns fail at
                // this access, and any earlier columns have already been written.
                data[rowIndex - 1, j] = newData[i];
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static int IndexAssign(int[, ] data, int rowIndex, int[] colIndex, int newData) {
            // data[m, :] = newData[j]
            int cols = GetMatCols(data);
            // A null colIndex stands for ":", so the whole row is set to newData.
            if (colIndex == null) {
                colIndex = Range(cols);
            }
            for (var i = 0; i < colIndex.Length; i++) {
                // note the j in colIndex is an external index; it won't necessarily move in feeding newData
                var j = colIndex[i] - 1;
                // The same scalar goes into every selected column of the one row. Duplicate column
                // indexes simply write the same value again.
                data[rowIndex - 1, j] = newData;
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">An equally-dimensioned ND array.</param>
		/// <returns>The newData array array.</returns>
		public static int[] IndexAssign(int[, ] data, int[] rowIndex, int colIndex, int[] newData) {
            // This is the column-vector counterpart. A null rowIndex selects every row of the
            // given column.
            int rows = GetMatRows(data);
            if (rowIndex == null) {
                rowIndex = Range(rows);
            }
            // There must be one value per target row. Under the ":" default, newData.Length must
            // equal the row count.
            if (rowIndex.Length != newData.Length) {
                throw new Exception("newData should be the same length as the number of rows.");
            }
            // newData[i] goes to row rowIndex[i]. For rowIndex {2,4} and newData {5,6}, row 2 gets
            // 5 and row 4 gets 6.
            for (var i = 0; i < rowIndex.Length; i++) {
                // note the j in rowIndex is an external index; it won't necessarily move in feeding newData
                var j = rowIndex[i] - 1;
                data[j, colIndex - 1] = newData[i];
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static int IndexAssign(int[, ] data, int[] rowIndex, int colIndex, int newData) {
            // A null rowIndex means the whole column is set to the scalar.
            int rows = GetMatRows(data);
            if (rowIndex == null) {
                rowIndex = Range(rows);
            }
            for (var i = 0; i < rowIndex.Length; i++) {
                // note the j in rowIndex is an external index; it won't necessarily move in feeding newData
                var j = rowIndex[i] - 1;
                data[j, colIndex - 1] = newData;
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">An equally-dimensioned ND array.</param>
		/// <returns>The newData array.</returns>
		public static int[, ] IndexAssign(int[, ] data, int[] rowIndex, int[] colIndex, int[, ] newData) {
            // data[m, n] = newData (2d)
            int newDataRows;
            int newDataCols;
            // The block's shape is read first, so both index lists can be checked against it.
            GetMatBounds(newData, out newDataRows, out newDataCols);
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            // A null rowIndex expands to all rows. The row count of newData must then equal the
            // row count of data.
            if (rowIndex == null) {
                rowIndex = Range(rows);
            }
            // The row count is checked before the column default is applied. A row mismatch
            // therefore throws before colIndex is looked at.
            if (rowIndex.Length != newDataRows) {
                throw new Exception("newData should have the same number of rows as rowIndex.");
            }
            // A null colIndex expands to all columns, so passing null for both replaces data
            // wholesale with a block of the same shape.
            if (colIndex == null) {
                colIndex = Range(cols);
            }
            if (colIndex.Length != newDataCols) {
                throw new Exception("newData should have the same number of cols as colIndex.");
            }
            // newData[i, j] lands at (rowIndex[i], colIndex[j]). Example: rowIndex {1,3}, colIndex
            // {2}, newData {{9},{8}} sets (1,2)=9 and (3,2)=8. Target indexes are not
            // range-checked, so a bad one throws partway through the writes.
            for (var i = 0; i < rowIndex.Length; i++) {
                for (var j = 0; j < colIndex.Length; j++) {
                    // these indexes i and j are internal, they should always stay in sync
                    data[rowIndex[i] - 1, colIndex[j] - 1] = newData[i, j];
                }
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static int IndexAssign(int[, ] data, int rowIndex, int colIndex, int newData) {
            // Both positions are 1-based. Position (1,1) is data[0,0], and 0 or an oversized index
            // throws IndexOutOfRangeException.
            data[rowIndex - 1, colIndex - 1] = newData;
            return newData;
        }

		/// <summary>
		///   Sets array[[index[i][0], index[i][1]]] = newData for all i.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="index">An array of pairs of integers, or an integer array of alterating integers.</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static int IndexAssign(int[, ] data, int[][] index, int newData)
        {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            // nc and nr equal cols and rows. Valid pairs therefore run from 1 to the count
            // inclusive, matching the 1-based positions.
            var nc = cols + 1 - 1;
            var nr = rows + 1 - 1;
            // Every pair is validated before anything is written. A malformed or out-of-range pair
            // throws ArgumentException and leaves data untouched.
            for (var i = 0; i < index.Length; i++) {
                // Each entry must hold exactly two values, row first then column. Longer or
                // shorter entries are rejected.
                if (index[i].Length != 2) {
                    throw new ArgumentException("index should be an array of pairs of integers.");
                }
                if (index[i][0] < 1 || index[i][0] > nr || index[i][1] < 1 || index[i][1] > nc) {
                    throw new ArgumentException("Invalid index");
                }
            }
            // This runs only after validation, so every write here is in range. A pair that
            // appears twice is written twice with the same value.
            for (var i = 0; i < index.Length; i++) {
                data[index[i][0] - 1, index[i][1] - 1] = newData;
            }
            return newData;
        }

		/// <summary>
		///   Sets array[[index[i][0], index[i][1]]] = newData[i] for all i.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="index">An array of pairs of integers, or an integer array of alterating integers.</param>
		/// <param name="newData">An equally-dimensioned array.</param>
		/// <returns>The newData datum.</returns>
		public static int[] IndexAssign(int[, ] data, int[][] index, int[] newData)
        {
            // A one-element newData is broadcast as a scalar to every pair. This is checked before
            // the length test, so index may have any length in that case.
            if (newData.Length == 1) {
                IndexAssign(data, index, newData[0]);
                return newData;
            }
            // Otherwise there is one value per pair: newData[i] goes to the cell named by
            // index[i].
            if (index.Length != newData.Length) {
                throw new ArgumentException("index should be the same length as the newData.");
            }
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            var nc = cols + 1 - 1;
            var nr = rows + 1 - 1;
            // The whole list is validated before writing, as in the scalar overload, so a bad pair
            // leaves data unchanged.
            for (var i = 0; i < index.Length; i++) {
                if (index[i].Length != 2) {
                    throw new ArgumentException("index should be an array of pairs of integers.");
                }
                if (index[i][0] < 1 || index[i][0] > nr || index[i][1] < 1 || index[i][1] > nc) {
                    throw new ArgumentException("Invalid index");
                }
            }
            // If the same pair appears twice, the later newData value wins.
            for (var i = 0; i < index.Length; i++) {
                data[index[i][0] - 1, index[i][1] - 1] = newData[i];
            }
            return newData;
        }

		/// <summary>
		///   Assigns a newData datum where the mask is set to true.
		/// </summary>
		/// <param name = "data">A 1-indexed masked array.</param>
		/// <param name="mask">A logical mask defining which elements to set.</param>
		/// <param name="newData">The datum to set.</param>
		/// <remarks>The mask may either be the same length as the data, or shorter by 1 if the surrogate gap element has been removed.</remarks>
		/// <returns>newData</returns>
		public static int MaskedAssign (int[] data, bool[] mask, int newData) {
			// The mask is turned into an index list and handed to the 1-based IndexAssign for
			// int[]. data.Length is passed along with the mask so the index list can be produced
			// against the length of data.
			return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
		}

		/// <summary>
		/// Masked assignment into row 2d array (while for grid maps).
		/// </summary>
		/// <remarks>See MaskedAssign (double[] data, bool[] mask, double newData) for a description.</remarks>
		/// <param name="data">An ND array.</param>
		/// <param name="mask">A logical mask defining which rows to set.</param>
		/// <param name="newData">The row of data to set.</param>
		/// <returns>newData</returns>
		public static int[] MaskedAssign (int[][] data, bool[] mask, int[] newData) {
			// This selects whole rows of a jagged array by mask. newData is stored as the value of
			// each selected row.
			IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
			return newData;
		}

		/// <summary>
		///   Assigns a newData array where the mask is set to true.
		/// </summary>
		/// <param name = "data">A masked array.</param>
		/// <param name="mask">A logical mask defining which elements to set.</param>
		/// <param name="newData">The datum to set.</param>
		/// <returns>newData</returns>
		public static int[] MaskedAssign (int[] data, bool[] mask, int[] newData) {
			// One value is taken per selected position. IndexAssign throws if the count of
			// selected positions differs from newData.Length.
			return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
		}

		/// <summary>
		/// Masked assignment into row 2d array (while for grid maps).
		/// </summary>
		/// <remarks>See MaskedAssign (double[] data, bool[] mask, double newData) for a description.</remarks>
		/// <param name="data">An ND array.</param>
		/// <param name="mask">A logical mask defining which rows to set.</param>
		/// <param name="newData">The row of data to set.</param>
		/// <returns>newData</returns>
		public static int[][] MaskedAssign (int[][] data, bool[] mask, int[][] newData) {
			// One row array is taken per selected row, matched by order of selection.
			IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
			return newData;
		}
		#endregion

		#region via double
		/// <summary>
		/// Valid positions are 1 to data.Length. For length 4, positions 1 to 4 map to slots 0 to
		/// 3, and 0 or 5 throws IndexOutOfRangeException before any write.
		/// </summary>
		public static double IndexAssign(double[] data, int index, double newData)
        {
            if (index < 1 || index - 1 >= data.Length) {
                throw new IndexOutOfRangeException();
            }
            data[index - 1] = newData;
            return newData;
        }
        /// <summary>
        /// The row slot is set to the newData array itself, so data and the caller share that row
        /// afterwards.
        /// </summary>
        public static double[] IndexAssign(double[][] data, int index, double[] newData)
        {
            if (index < 1 || index - 1 >= data.Length) {
                throw new IndexOutOfRangeException();
            }
            // The reference is stored, so later changes to newData show up in data.
            data[index - 1] = newData;
            return newData;
        }

        /// <summary>
        /// A null index means every position, 1 to data.Length.
        /// </summary>
        public static double IndexAssign(double[] data, int[] index, double newData)
        {
            // Builds the 1-based list {1, 2, ..., n}. For an empty data, the list is empty and
            // nothing is written.
            if (index == null)
            {
                index = new int[data.Length];
                for (var i = 0; i < index.Length; i++) {
                    index[i] = i + 1;
                }
            }
            // Each position is checked as it is reached. An out-of-range one throws after earlier
            // positions have already been written.
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                data[index[i] - 1] = newData;
            }
            return newData;
        }
        /// <summary>
        /// A null index selects every row.
        /// </summary>
        public static double[] IndexAssign(double[][] data, int[] index, double[] newData)
        {
            if (index == null) {
                index = new int[data.Length];
                for (var i = 0; i < index.Length; i++) {
                    index[i] = i + 1;
                }
            }
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                // Every selected row receives the same newData reference, so those rows all alias
                // one array. A later write through one of them is seen in all of them.
                data[index[i] - 1] = newData;
            }
            return newData;
        }

        /// <summary>
        /// There is no null default here. index must be given, and its length must equal
        /// newData.Length.
        /// </summary>
        public static double[] IndexAssign(double[] data, int[] index, double[] newData)
        {
            if (index.Length != newData.Length) {
                throw new Exception("The length of index and newData should be the same.");
            }
            // newData[i] goes to position index[i]. Checks happen per element, so a bad index
            // throws after earlier writes.
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                data[index[i] - 1] = newData[i];
            }
            return newData;
        }
        /// <summary>
        /// Row index[i] receives the array newData[i] by reference.
        /// </summary>
        public static double[][] IndexAssign(double[][] data, int[] index, double[][] newData)
        {
            if (index.Length != newData.Length) {
                throw new Exception("The length of index and newData should be the same.");
            }
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                data[index[i] - 1] = newData[i];
            }
            return newData;
        }

        /// <summary>
        /// Unlike the scalar overload, null for both indexes is refused here, because a single
        /// vector cannot fill a whole matrix.
        /// </summary>
        public static double[] IndexAssign(double[, ] data, int[] rowIndex, int[] colIndex, double[] newData) {
            // At most one of the two index lists may be given. The null one means ":".
            if (rowIndex != null && colIndex != null) {
                throw new Exception("Either rowIndex or colIndex must be null.");
            }
            if (rowIndex == null && colIndex == null) {
                throw new Exception("Indexing with a null row and null column index is not supported.");
            }
            // These are two independent ifs. The checks above guarantee that exactly one of them
            // runs.
            if (rowIndex == null) {
                IndexAssignCols(data, colIndex, newData);
            }
            if (colIndex == null) {
                IndexAssignRows(data, rowIndex, newData);
            }
            return newData;
        }

        /// <summary>
        /// The same vector is copied across each listed row, so its length must equal the column
        /// count. Row indexes are 1-based and unchecked, and a bad one throws from the array
        /// access.
        /// </summary>
        private static void IndexAssignRows(double[, ] data, int[] indexes, double[] newData)
        {
            // nrow(m, :) = newData
            var cols = GetMatCols(data);
            // The length is checked before the loop, so a size mismatch changes nothing.
            if (cols != newData.Length) {
                throw new Exception("newData should be the same length as the number of cols in data.");
            }
            // indexes is never null here, because IndexAssign only calls this when rowIndex is
            // set.
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < newData.Length; j++) {
                    data[indexes[i] - 1, j] = newData[j];
                }
            }
        }

        /// <summary>
        /// The same vector is written down each listed column, so its length must equal the row
        /// count.
        /// </summary>
        private static void IndexAssignCols(double[, ] data, int[] indexes, double[] newData)
        {
            // ncol(:, n) = newData
            var rows = GetMatRows(data);
            // The length check runs before any write.
            if (rows != newData.Length) {
                throw new Exception("newData should be the same length as the number of rows in data.");
            }
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < newData.Length; j++) {
                    data[j, indexes[i] - 1] = newData[j];
                }
            }
        }

		/// <summary>
		///   Sets array = newData elements at given indexes to the given newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A column index, or a an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static double IndexAssign(double[, ] data, int[] rowIndex, int[] colIndex, double newData) {
            // Both lists non-null is rejected. Both null falls through to the column path and
            // fills every element.
            if (rowIndex != null && colIndex != null) {
                throw new Exception("Either rowIndex or colIndex must be null.");
            }
            // The null rowIndex branch is taken first, so both-null reaches IndexAssignCols with a
            // null list, which expands to all columns.
            if (rowIndex == null) {
                IndexAssignCols(data, colIndex, newData);
            } else if (colIndex == null) {
                IndexAssignRows(data, rowIndex, newData);
            }
            return newData;
        }

        /// <summary>
        /// Fills each listed 1-based row with the scalar. A null list means all rows.
        /// </summary>
        private static void IndexAssignRows(double[, ] data, int[] indexes, double newData)
        {
            // nrow(m, :) = newData[j]
            int cols = GetMatCols(data);
            if (indexes == null) {
                indexes = Range(GetMatRows(data));
            }
            // A bad row index throws from the access after earlier rows have been written.
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < cols; j++) {
                    data[indexes[i] - 1, j] = newData;
                }
            }
        }

        /// <summary>
        /// Fills each listed 1-based column with the scalar. A null list means all columns.
        /// </summary>
        private static void IndexAssignCols(double[, ] data, int[] indexes, double newData)
        {
            // ncol(:, n) = newData[j]
            int rows = GetMatRows(data);
            if (indexes == null) {
                indexes = Range(GetMatCols(data));
            }
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < rows; j++) {
                    data[j, indexes[i] - 1] = newData;
                }
            }
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">An equally-dimensioned ND array.</param>
		/// <returns>The newData array array.</returns>
		public static double[] IndexAssign(double[, ] data, int rowIndex, int[] colIndex, double[] newData) {
            // data[m, :] = newData
            int cols = GetMatCols(data);
            // A null colIndex stands for ":", meaning the whole row.
            if (colIndex == null) {
                colIndex = Range(cols);
            }
            // There is one value per target column. With ":", the length must equal the column
            // count.
            if (colIndex.Length != newData.Length) {
                throw new Exception("newData should be the same length as the number of cols.");
            }
            // newData[i] lands in column colIndex[i]. Repeated columns keep the last value.
            for (var i = 0; i < colIndex.Length; i++) {
                // note the j in colIndex is an external index; it won't necessarily move in feeding newData
                var j = colIndex[i] - 1;
                data[rowIndex - 1, j] = newData[i];
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static double IndexAssign(double[, ] data, int rowIndex, int[] colIndex, double newData) {
            // data[m, :] = newData[j]
            int cols = GetMatCols(data);
            // A null colIndex sets the whole row to newData.
            if (colIndex == null) {
                colIndex = Range(cols);
            }
            for (var i = 0; i < colIndex.Length; i++) {
                // note the j in colIndex is an external index; it won't necessarily move in feeding newData
                var j = colIndex[i] - 1;
                data[rowIndex - 1, j] = newData;
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">An equally-dimensioned ND array.</param>
		/// <returns>The newData array array.</returns>
		public static double[] IndexAssign(double[, ] data, int[] rowIndex, int colIndex, double[] newData) {
            // A null rowIndex selects the whole column.
            int rows = GetMatRows(data);
            if (rowIndex == null) {
                rowIndex = Range(rows);
            }
            // There is one value per target row. With ":", the length must equal the row count.
            if (rowIndex.Length != newData.Length) {
                throw new Exception("newData should be the same length as the number of rows.");
            }
            // newData[i] lands in row rowIndex[i] of the fixed column.
            for (var i = 0; i < rowIndex.Length; i++) {
                // note the j in rowIndex is an external index; it won't necessarily move in feeding newData
                var j = rowIndex[i] - 1;
                data[j, colIndex - 1] = newData[i];
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static double IndexAssign(double[, ] data, int[] rowIndex, int colIndex, double newData) {
            // A null rowIndex sets the whole column to the scalar.
            int rows = GetMatRows(data);
            if (rowIndex == null) {
                rowIndex = Range(rows);
            }
            for (var i = 0; i < rowIndex.Length; i++) {
                // note the j in rowIndex is an external index; it won't necessarily move in feeding newData
                var j = rowIndex[i] - 1;
                data[j, colIndex - 1] = newData;
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">An equally-dimensioned ND array.</param>
		/// <returns>The newData array.</returns>
		public static double[, ] IndexAssign(double[, ] data, int[] rowIndex, int[] colIndex, double[, ] newData) {
            // data[m, n] = newData (2d)
            int newDataRows;
            int newDataCols;
            // The block shape is read first, so the index lists can be checked against it.
            GetMatBounds(newData, out newDataRows, out newDataCols);
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (rowIndex == null) {
                rowIndex = Range(rows);
            }
            // The row mismatch is tested before the column default is built.
            if (rowIndex.Length != newDataRows) {
                throw new Exception("newData should have the same number of rows as rowIndex.");
            }
            if (colIndex == null) {
                colIndex = Range(cols);
            }
            // For null colIndex, the block must span every column of data.
            if (colIndex.Length != newDataCols) {
                throw new Exception("newData should have the same number of cols as colIndex.");
            }
            // newData[i, j] goes to (rowIndex[i], colIndex[j]). Targets are not range-checked, so
            // a bad index throws after some cells have been written.
            for (var i = 0; i < rowIndex.Length; i++) {
                for (var j = 0; j < colIndex.Length; j++) {
                    // these indexes i and j are internal, they should always stay in sync
                    data[rowIndex[i] - 1, colIndex[j] - 1] = newData[i, j];
                }
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static double IndexAssign(double[, ] data, int rowIndex, int colIndex, double newData) {
            // Both positions are 1-based, and 0 throws IndexOutOfRangeException.
            data[rowIndex - 1, colIndex - 1] = newData;
            return newData;
        }

		/// <summary>
		///   Sets array[[index[i][0], index[i][1]]] = newData for all i.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="index">An array of pairs of integers, or an integer array of alterating integers.</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static double IndexAssign(double[, ] data, int[][] index, double newData)
        {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            // nc and nr are the column and row counts. Pairs from 1 to the count inclusive pass.
            var nc = cols + 1 - 1;
            var nr = rows + 1 - 1;
            // Validation covers all pairs before the write loop, so a rejected call leaves data
            // unchanged.
            for (var i = 0; i < index.Length; i++) {
                if (index[i].Length != 2) {
                    throw new ArgumentException("index should be an array of pairs of integers.");
                }
                if (index[i][0] < 1 || index[i][0] > nr || index[i][1] < 1 || index[i][1] > nc) {
                    throw new ArgumentException("Invalid index");
                }
            }
            // All pairs are known to be in range at this point.
            for (var i = 0; i < index.Length; i++) {
                data[index[i][0] - 1, index[i][1] - 1] = newData;
            }
            return newData;
        }

		/// <summary>
		///   Sets array[[index[i][0], index[i][1]]] = newData[i] for all i.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="index">An array of pairs of integers, or an integer array of alterating integers.</param>
		/// <param name="newData">An equally-dimensioned array.</param>
		/// <returns>The newData datum.</returns>
		public static double[] IndexAssign(double[, ] data, int[][] index, double[] newData)
        {
            // A one-element newData is treated as a scalar for every pair, regardless of the
            // length of index.
            if (newData.Length == 1) {
                IndexAssign(data, index, newData[0]);
                return newData;
            }
            // Otherwise the pairs and values must correspond one-to-one.
            if (index.Length != newData.Length) {
                throw new ArgumentException("index should be the same length as the newData.");
            }
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            var nc = cols + 1 - 1;
            var nr = rows + 1 - 1;
            // All pairs are checked up front, as in the scalar overload.
            for (var i = 0; i < index.Length; i++) {
                if (index[i].Length != 2) {
                    throw new ArgumentException("index should be an array of pairs of integers.");
                }
                if (index[i][0] < 1 || index[i][0] > nr || index[i][1] < 1 || index[i][1] > nc) {
                    throw new ArgumentException("Invalid index");
                }
            }
            // A repeated pair keeps the later value.
            for (var i = 0; i < index.Length; i++) {
                data[index[i][0] - 1, index[i][1] - 1] = newData[i];
            }
            return newData;
        }

		/// <summary>
		///   Assigns a newData datum where the mask is set to true.
		/// </summary>
		/// <param name = "data">A 1-indexed masked array.</param>
		/// <param name="mask">A logical mask defining which elements to set.</param>
		/// <param name="newData">The datum to set.</param>
		/// <remarks>The mask may either be the same length as the data, or shorter by 1 if the surrogate gap element has been removed.</remarks>
		/// <returns>newData</returns>
		public static double MaskedAssign (double[] data, bool[] mask, double newData) {
			// The mask becomes a 1-based position list for the double[] scalar overload.
			return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
		}

		/// <summary>
		/// Masked assignment into row 2d array (while for grid maps).
		/// </summary>
		/// <remarks>See MaskedAssign (double[] data, bool[] mask, double newData) for a description.</remarks>
		/// <param name="data">An ND array.</param>
		/// <param name="mask">A logical mask defining which rows to set.</param>
		/// <param name="newData">The row of data to set.</param>
		/// <returns>newData</returns>
		public static double[] MaskedAssign (double[][] data, bool[] mask, double[] newData) {
			// Each selected row is set to the same newData reference.
			IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
			return newData;
		}

		/// <summary>
		///   Assigns a newData array where the mask is set to true.
		/// </summary>
		/// <param name = "data">A masked array.</param>
		/// <param name="mask">A logical mask defining which elements to set.</param>
		/// <param name="newData">The datum to set.</param>
		/// <returns>newData</returns>
		public static double[] MaskedAssign (double[] data, bool[] mask, double[] newData) {
			// The number of selected positions must equal newData.Length, or IndexAssign throws.
			return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
		}

		/// <summary>
		/// Masked assignment into row 2d array (while for grid maps).
		/// </summary>
		/// <remarks>See MaskedAssign (double[] data, bool[] mask, double newData) for a description.</remarks>
		/// <param name="data">An ND array.</param>
		/// <param name="mask">A logical mask defining which rows to set.</param>
		/// <param name="newData">The row of data to set.</param>
		/// <returns>newData</returns>
		public static double[][] MaskedAssign (double[][] data, bool[] mask, double[][] newData) {
			// Selected rows take newData entries in selection order, by reference.
			IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
			return newData;
		}
		#endregion

		#region via int
		/// <summary>
		/// The int is widened to double on store. Every int is exactly representable as a double,
		/// so no value changes.
		/// </summary>
		public static double IndexAssign(double[] data, int index, int newData)
        {
            if (index < 1 || index - 1 >= data.Length) {
                throw new IndexOutOfRangeException();
            }
            // Valid positions are 1 to data.Length.
            data[index - 1] = newData;
            return newData;
        }
        /// <summary>
        /// The row is replaced by the result of Promote, because an int[] cannot be stored in a
        /// double[] slot directly. The int array itself is what gets returned.
        /// </summary>
        public static int[] IndexAssign(double[][] data, int index, int[] newData)
        {
            if (index < 1 || index - 1 >= data.Length) {
                throw new IndexOutOfRangeException();
            }
            // Promote is applied once, and the result is stored in this single row.
            data[index - 1] = Garvirel.SharpArrays.Promote(newData);
            return newData;
        }

        /// <summary>
        /// A null index means every position from 1 to data.Length.
        /// </summary>
        public static int IndexAssign(double[] data, int[] index, int newData)
        {
            if (index == null)
            {
                index = new int[data.Length];
                for (var i = 0; i < index.Length; i++) {
                    index[i] = i + 1;
                }
            }
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                data[index[i] - 1] = newData;
            }
            return newData;
        }
        /// <summary>
        /// A null index selects every row.
        /// </summary>
        public static int[] IndexAssign(double[][] data, int[] index, int[] newData)
        {
            if (index == null) {
                index = new int[data.Length];
                for (var i = 0; i < index.Length; i++) {
                    index[i] = i + 1;
                }
            }
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                // Promote runs once per selected row, so each row receives its own call's result.
                data[index[i] - 1] = Garvirel.SharpArrays.Promote(newData);
            }
            return newData;
        }

        /// <summary>
        /// index is required here, and its length must equal newData.Length.
        /// </summary>
        public static int[] IndexAssign(double[] data, int[] index, int[] newData)
        {
            if (index.Length != newData.Length) {
                throw new Exception("The length of index and newData should be the same.");
            }
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                // Each int widens exactly into the double slot.
                data[index[i] - 1] = newData[i];
            }
            return newData;
        }
        /// <summary>
        /// Row index[i] receives Promote(newData[i]).
        /// </summary>
        public static int[][] IndexAssign(double[][] data, int[] index, int[][] newData)
        {
            if (index.Length != newData.Length) {
                throw new Exception("The length of index and newData should be the same.");
            }
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                data[index[i] - 1] = Garvirel.SharpArrays.Promote(newData[i]);
            }
            return newData;
        }

        /// <summary>
        /// Exactly one of rowIndex and colIndex must be given. Null for both is refused, because a
        /// vector cannot fill the whole matrix.
        /// </summary>
        public static int[] IndexAssign(double[, ] data, int[] rowIndex, int[] colIndex, int[] newData) {
            if (rowIndex != null && colIndex != null) {
                throw new Exception("Either rowIndex or colIndex must be null.");
            }
            if (rowIndex == null && colIndex == null) {
                throw new Exception("Indexing with a null row and null column index is not supported.");
            }
            // Only one of these two ifs can run, given the checks above.
            if (rowIndex == null) {
                IndexAssignCols(data, colIndex, newData);
            }
            if (colIndex == null) {
                IndexAssignRows(data, rowIndex, newData);
            }
            return newData;
        }

        /// <summary>
        /// The int vector is written across each listed row. Its length must equal the column
        /// count.
        /// </summary>
        private static void IndexAssignRows(double[, ] data, int[] indexes, int[] newData)
        {
            // nrow(m, :) = newData
            var cols = GetMatCols(data);
            // The check runs before the loop, so a mismatch leaves data unchanged.
            if (cols != newData.Length) {
                throw new Exception("newData should be the same length as the number of cols in data.");
            }
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < newData.Length; j++) {
                    data[indexes[i] - 1, j] = newData[j];
                }
            }
        }

        /// <summary>
        /// The int vector is written down each listed column. Its length must equal the row count.
        /// </summary>
        private static void IndexAssignCols(double[, ] data, int[] indexes, int[] newData)
        {
            // ncol(:, n) = newData
            var rows = GetMatRows(data);
            // The check runs before the loop, so a mismatch writes nothing.
            if (rows != newData.Length) {
                throw new Exception("newData should be the same length as the number of rows in data.");
            }
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < newData.Length; j++) {
                    data[j, indexes[i] - 1] = newData[j];
                }
            }
        }

		/// <summary>
		///   Sets array = newData elements at given indexes to the given newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A column index, or a an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static int IndexAssign(double[, ] data, int[] rowIndex, int[] colIndex, int newData) {
            // Both lists set is rejected. Both null goes through the column path and fills every
            // cell.
            if (rowIndex != null && colIndex != null) {
                throw new Exception("Either rowIndex or colIndex must be null.");
            }
            if (rowIndex == null) {
                IndexAssignCols(data, colIndex, newData);
            } else if (colIndex == null) {
                IndexAssignRows(data, rowIndex, newData);
            }
            return newData;
        }

        /// <summary>
        /// Fills each listed 1-based row with the widened scalar. A null list means all rows.
        /// </summary>
        private static void IndexAssignRows(double[, ] data, int[] indexes, int newData)
        {
            // nrow(m, :) = newData[j]
            int cols = GetMatCols(data);
            if (indexes == null) {
                indexes = Range(GetMatRows(data));
            }
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < cols; j++) {
                    data[indexes[i] - 1, j] = newData;
                }
            }
        }

        /// <summary>
        /// Fills each listed 1-based column with the widened scalar. A null list means all columns.
        /// </summary>
        private static void IndexAssignCols(double[, ] data, int[] indexes, int newData)
        {
            // ncol(:, n) = newData[j]
            int rows = GetMatRows(data);
            if (indexes == null) {
                indexes = Range(GetMatCols(data));
            }
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < rows; j++) {
                    data[j, indexes[i] - 1] = newData;
                }
            }
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">An equally-dimensioned ND array.</param>
		/// <returns>The newData array array.</returns>
		public static int[] IndexAssign(double[, ] data, int rowIndex, int[] colIndex, int[] newData) {
            // data[m, :] = newData
            int cols = GetMatCols(data);
            // A null colIndex stands for the whole row.
            if (colIndex == null) {
                colIndex = Range(cols);
            }
            // There is one int per target column.
            if (colIndex.Length != newData.Length) {
                throw new Exception("newData should be the same length as the number of cols.");
            }
            // newData[i] widens into column colIndex[i].
            for (var i = 0; i < colIndex.Length; i++) {
                // note the j in colIndex is an external index; it won't necessarily move in feeding newData
                var j = colIndex[i] - 1;
                data[rowIndex - 1, j] = newData[i];
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static int IndexAssign(double[, ] data, int rowIndex, int[] colIndex, int newData) {
            // data[m, :] = newData[j]
            int cols = GetMatCols(data);
            // A null colIndex sets every column of the row.
            if (colIndex == null) {
                colIndex = Range(cols);
            }
            for (var i = 0; i < colIndex.Length; i++) {
                // note the j in colIndex is an external index; it won't necessarily move in feeding newData
                var j = colIndex[i] - 1;
                data[rowIndex - 1, j] = newData;
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">An equally-dimensioned ND array.</param>
		/// <returns>The newData array array.</returns>
		public static int[] IndexAssign(double[, ] data, int[] rowIndex, int colIndex, int[] newData) {
            // A null rowIndex selects every row of the column.
            int rows = GetMatRows(data);
            if (rowIndex == null) {
                rowIndex = Range(rows);
            }
            // There is one int per target row.
            if (rowIndex.Length != newData.Length) {
                throw new Exception("newData should be the same length as the number of rows.");
            }
            for (var i = 0; i < rowIndex.Length; i++) {
                // note the j in rowIndex is an external index; it won't necessarily move in feeding newData
                var j = rowIndex[i] - 1;
                data[j, colIndex - 1] = newData[i];
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static int IndexAssign(double[, ] data, int[] rowIndex, int colIndex, int newData) {
            // A null rowIndex sets the whole column.
            int rows = GetMatRows(data);
            if (rowIndex == null) {
                rowIndex = Range(rows);
            }
            for (var i = 0; i < rowIndex.Length; i++) {
                // note the j in rowIndex is an external index; it won't necessarily move in feeding newData
                var j = rowIndex[i] - 1;
                data[j, colIndex - 1] = newData;
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">An equally-dimensioned ND array.</param>
		/// <returns>The newData array.</returns>
		public static int[, ] IndexAssign(double[, ] data, int[] rowIndex, int[] colIndex, int[, ] newData) {
            // data[m, n] = newData (2d)
            int newDataRows;
            int newDataCols;
            // The block shape is read first for the size checks.
            GetMatBounds(newData, out newDataRows, out newDataCols);
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            if (rowIndex == null) {
                rowIndex = Range(rows);
            }
            // The row count is tested before the column default.
            if (rowIndex.Length != newDataRows) {
                throw new Exception("newData should have the same number of rows as rowIndex.");
            }
            if (colIndex == null) {
                colIndex = Range(cols);
            }
            if (colIndex.Length != newDataCols) {
                throw new Exception("newData should have the same number of cols as colIndex.");
            }
            // newData[i, j] widens into (rowIndex[i], colIndex[j]). Targets are unchecked, so a
            // bad one throws mid-write.
            for (var i = 0; i < rowIndex.Length; i++) {
                for (var j = 0; j < colIndex.Length; j++) {
                    // these indexes i and j are internal, they should always stay in sync
                    data[rowIndex[i] - 1, colIndex[j] - 1] = newData[i, j];
                }
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static int IndexAssign(double[, ] data, int rowIndex, int colIndex, int newData) {
            // The returned value is the int, not the stored double.
            data[rowIndex - 1, colIndex - 1] = newData;
            return newData;
        }

		/// <summary>
		///   Sets array[[index[i][0], index[i][1]]] = newData for all i.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="index">An array of pairs of integers, or an integer array of alterating integers.</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static int IndexAssign(double[, ] data, int[][] index, int newData)
        {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            // nc and nr equal cols and rows, so 1-based pairs up to the count inclusive pass.
            var nc = cols + 1 - 1;
            var nr = rows + 1 - 1;
            // All pairs are validated before any write.
            for (var i = 0; i < index.Length; i++) {
                if (index[i].Length != 2) {
                    throw new ArgumentException("index should be an array of pairs of integers.");
                }
                if (index[i][0] < 1 || index[i][0] > nr || index[i][1] < 1 || index[i][1] > nc) {
                    throw new ArgumentException("Invalid index");
                }
            }
            for (var i = 0; i < index.Length; i++) {
                data[index[i][0] - 1, index[i][1] - 1] = newData;
            }
            return newData;
        }

		/// <summary>
		///   Sets array[[index[i][0], index[i][1]]] = newData[i] for all i.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="index">An array of pairs of integers, or an integer array of alterating integers.</param>
		/// <param name="newData">An equally-dimensioned array.</param>
		/// <returns>The newData datum.</returns>
		public static int[] IndexAssign(double[, ] data, int[][] index, int[] newData)
        {
            // A one-element newData is broadcast to every pair.
            if (newData.Length == 1) {
                IndexAssign(data, index, newData[0]);
                return newData;
            }
            // Otherwise there is one value per pair.
            if (index.Length != newData.Length) {
                throw new ArgumentException("index should be the same length as the newData.");
            }
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            var nc = cols + 1 - 1;
            var nr = rows + 1 - 1;
            // Pairs are validated up front, so a failure leaves data unchanged.
            for (var i = 0; i < index.Length; i++) {
                if (index[i].Length != 2) {
                    throw new ArgumentException("index should be an array of pairs of integers.");
                }
                if (index[i][0] < 1 || index[i][0] > nr || index[i][1] < 1 || index[i][1] > nc) {
                    throw new ArgumentException("Invalid index");
                }
            }
            for (var i = 0; i < index.Length; i++) {
                data[index[i][0] - 1, index[i][1] - 1] = newData[i];
            }
            return newData;
        }

		/// <summary>
		///   Assigns a newData datum where the mask is set to true.
		/// </summary>
		/// <param name = "data">A 1-indexed masked array.</param>
		/// <param name="mask">A logical mask defining which elements to set.</param>
		/// <param name="newData">The datum to set.</param>
		/// <remarks>The mask may either be the same length as the data, or shorter by 1 if the surrogate gap element has been removed.</remarks>
		/// <returns>newData</returns>
		public static int MaskedAssign (double[] data, bool[] mask, int newData) {
			// The mask becomes a 1-based position list for the double[] int-scalar overload.
			return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
		}

		/// <summary>
		/// Masked assignment into row 2d array (while for grid maps).
		/// </summary>
		/// <remarks>See MaskedAssign (double[] data, bool[] mask, double newData) for a description.</remarks>
		/// <param name="data">An ND array.</param>
		/// <param name="mask">A logical mask defining which rows to set.</param>
		/// <param name="newData">The row of data to set.</param>
		/// <returns>newData</returns>
		public static int[] MaskedAssign (double[][] data, bool[] mask, int[] newData) {
			// Promote is applied once before the call, so every selected row receives that same
			// double[] reference.
			IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), Garvirel.SharpArrays.Promote(newData));
			return newData;
		}

		/// <summary>
		///   Assigns a newData array where the mask is set to true.
		/// </summary>
		/// <param name = "data">A masked array.</param>
		/// <param name="mask">A logical mask defining which elements to set.</param>
		/// <param name="newData">The datum to set.</param>
		/// <returns>newData</returns>
		public static int[] MaskedAssign (double[] data, bool[] mask, int[] newData) {
			// The number of selected positions must equal newData.Length.
			return IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), newData);
		}

		/// <summary>
		/// Masked assignment into row 2d array (while for grid maps).
		/// </summary>
		/// <remarks>See MaskedAssign (double[] data, bool[] mask, double newData) for a description.</remarks>
		/// <param name="data">An ND array.</param>
		/// <param name="mask">A logical mask defining which rows to set.</param>
		/// <param name="newData">The row of data to set.</param>
		/// <returns>newData</returns>
		public static int[][] MaskedAssign (double[][] data, bool[] mask, int[][] newData) {
			// Promote runs on the jagged input before dispatch. The int[][] argument is what gets
			// returned.
			IndexAssign(data, GenerateIndexesFromMask(mask, data.Length), Garvirel.SharpArrays.Promote(newData));
			return newData;
		}
		#endregion
		#region via bool
		/// <summary>
		/// Valid positions are 1 to data.Length, and others throw before writing.
		/// </summary>
		public static bool IndexAssign(bool[] data, int index, bool newData)
        {
            if (index < 1 || index - 1 >= data.Length) {
                throw new IndexOutOfRangeException();
            }
            data[index - 1] = newData;
            return newData;
        }
        /// <summary>
        /// The row slot stores the newData reference itself.
        /// </summary>
        public static bool[] IndexAssign(bool[][] data, int index, bool[] newData)
        {
            if (index < 1 || index - 1 >= data.Length) {
                throw new IndexOutOfRangeException();
            }
            data[index - 1] = newData;
            return newData;
        }

        /// <summary>
        /// A null index means every position.
        /// </summary>
        public static bool IndexAssign(bool[] data, int[] index, bool newData)
        {
            if (index == null)
            {
                index = new int[data.Length];
                for (var i = 0; i < index.Length; i++) {
                    index[i] = i + 1;
                }
            }
            // Per-element checks mean a bad index throws after earlier writes.
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                data[index[i] - 1] = newData;
            }
            return newData;
        }
        /// <summary>
        /// A null index selects every row.
        /// </summary>
        public static bool[] IndexAssign(bool[][] data, int[] index, bool[] newData)
        {
            if (index == null) {
                index = new int[data.Length];
                for (var i = 0; i < index.Length; i++) {
                    index[i] = i + 1;
                }
            }
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                // All selected rows share the one newData array.
                data[index[i] - 1] = newData;
            }
            return newData;
        }

        /// <summary>
        /// index is required, and its length must equal newData.Length.
        /// </summary>
        public static bool[] IndexAssign(bool[] data, int[] index, bool[] newData)
        {
            if (index.Length != newData.Length) {
                throw new Exception("The length of index and newData should be the same.");
            }
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                data[index[i] - 1] = newData[i];
            }
            return newData;
        }
        /// <summary>
        /// Row index[i] receives newData[i] by reference.
        /// </summary>
        public static bool[][] IndexAssign(bool[][] data, int[] index, bool[][] newData)
        {
            if (index.Length != newData.Length) {
                throw new Exception("The length of index and newData should be the same.");
            }
            for (var i = 0; i < index.Length; i++) {
                if (index[i] < 1 || index[i] - 1 >= data.Length) {
                    throw new IndexOutOfRangeException();
                }
                data[index[i] - 1] = newData[i];
            }
            return newData;
        }

        /// <summary>
        /// Exactly one index list must be given. Null for both is refused here.
        /// </summary>
        public static bool[] IndexAssign(bool[, ] data, int[] rowIndex, int[] colIndex, bool[] newData) {
            if (rowIndex != null && colIndex != null) {
                throw new Exception("Either rowIndex or colIndex must be null.");
            }
            if (rowIndex == null && colIndex == null) {
                throw new Exception("Indexing with a null row and null column index is not supported.");
            }
            if (rowIndex == null) {
                IndexAssignCols(data, colIndex, newData);
            }
            if (colIndex == null) {
                IndexAssignRows(data, rowIndex, newData);
            }
            return newData;
        }

        /// <summary>
        /// The vector is written across each listed row. Its length must equal the column count.
        /// </summary>
        private static void IndexAssignRows(bool[, ] data, int[] indexes, bool[] newData)
        {
            // nrow(m, :) = newData
            var cols = GetMatCols(data);
            // The check comes before any write.
            if (cols != newData.Length) {
                throw new Exception("newData should be the same length as the number of cols in data.");
            }
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < newData.Length; j++) {
                    data[indexes[i] - 1, j] = newData[j];
                }
            }
        }

        /// <summary>
        /// The vector is written down each listed column. Its length must equal the row count.
        /// </summary>
        private static void IndexAssignCols(bool[, ] data, int[] indexes, bool[] newData)
        {
            // ncol(:, n) = newData
            var rows = GetMatRows(data);
            // The check comes before any write.
            if (rows != newData.Length) {
                throw new Exception("newData should be the same length as the number of rows in data.");
            }
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < newData.Length; j++) {
                    data[j, indexes[i] - 1] = newData[j];
                }
            }
        }

		/// <summary>
		///   Sets array = newData elements at given indexes to the given newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A column index, or a an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static bool IndexAssign(bool[, ] data, int[] rowIndex, int[] colIndex, bool newData) {
            // Both null falls to the column path, which fills the whole matrix.
            if (rowIndex != null && colIndex != null) {
                throw new Exception("Either rowIndex or colIndex must be null.");
            }
            if (rowIndex == null) {
                IndexAssignCols(data, colIndex, newData);
            } else if (colIndex == null) {
                IndexAssignRows(data, rowIndex, newData);
            }
            return newData;
        }

        /// <summary>
        /// A null list means all rows. Indexes are 1-based and not checked.
        /// </summary>
        private static void IndexAssignRows(bool[, ] data, int[] indexes, bool newData)
        {
            // nrow(m, :) = newData[j]
            int cols = GetMatCols(data);
            if (indexes == null) {
                indexes = Range(GetMatRows(data));
            }
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < cols; j++) {
                    data[indexes[i] - 1, j] = newData;
                }
            }
        }

        /// <summary>
        /// A null list means all columns. Indexes are 1-based and not checked.
        /// </summary>
        private static void IndexAssignCols(bool[, ] data, int[] indexes, bool newData)
        {
            // ncol(:, n) = newData[j]
            int rows = GetMatRows(data);
            if (indexes == null) {
                indexes = Range(GetMatCols(data));
            }
            for (var i = 0; i < indexes.Length; i++) {
                for (var j = 0; j < rows; j++) {
                    data[j, indexes[i] - 1] = newData;
                }
            }
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">An equally-dimensioned ND array.</param>
		/// <returns>The newData array array.</returns>
		public static bool[] IndexAssign(bool[, ] data, int rowIndex, int[] colIndex, bool[] newData) {
            // data[m, :] = newData
            int cols = GetMatCols(data);
            // A null colIndex stands for the whole row.
            if (colIndex == null) {
                colIndex = Range(cols);
            }
            // There is one flag per target column.
            if (colIndex.Length != newData.Length) {
                throw new Exception("newData should be the same length as the number of cols.");
            }
            // newData[i] lands in column colIndex[i]. A repeated column keeps the last flag.
            for (var i = 0; i < colIndex.Length; i++) {
                // note the j in colIndex is an external index; it won't necessarily move in feeding newData
                var j = colIndex[i] - 1;
                data[rowIndex - 1, j] = newData[i];
            }
            return newData;
        }

		/// <summary>
		///   Sets array[rowIndex - 1, colIndex - 1, ...] = newData.
		/// </summary>
		/// <param name = "data">An ND array.</param>
		/// <param name="rowIndex">A row index, or an array of row indexes, or null ("whole column").</param>
		/// <param name="colIndex">A col index, or an array of column indexes, or null ("whole row").</param>
		/// <param name="newData">A new datum to assign.</param>
		/// <returns>The newData datum.</returns>
		public static bool IndexAssign(bool[, ] data, int rowIndex, int[] colIndex, bool newData) {
            // data[m, :] = newData[j]
            int cols = GetMatCols(data);
            // A null colIndex sets every column of the row.
            if (colIndex == null) {
                colIndex = Range(cols);
            }
            for (var i = 0; i < colIndex.Length; i++) {
                // note the j in colIndex is an external index; it won't necessarily move in feeding newData
                var j = colIndex[i] - 1;
                data[rowIndex - 1, j] = newData;
            }
            return newData;
        }

		#endregion
	} // class SharpArrays
} // namespace Garvirel
