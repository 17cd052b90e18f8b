/*
 * Selects or repeats array elements along one axis for char, bool, string and object data in
 * scalar, vector, jagged and two-dimensional shapes. A bool mask keeps the elements whose flag is
 * true. An int mask writes each element that many times, so a count of zero drops it and a count
 * above one repeats it. On matrices, Compress works across columns and CompressFirst works down
 * rows; the vector and scalar CompressFirst overloads just forward to the matching Compress. Most
 * filtering overloads make two passes: one counts the result size so they can allocate once, and
 * one fills the result through a running write index. Join builds small int vectors by appending
 * or prepending one value.
 */
using Garvirel;
using System;
using System.Windows.Forms;

namespace Garvirel
{
    /// <summary>
    /// General array manipulation functions.
    /// </summary>
    internal sealed partial class SharpArrays
    {
        /// <summary>
        /// Compress data along it's first dimension.
        /// </summary>
        /// <param name="mask">The mask of flags that determine if elements of data are retained.</param>
        /// <param name="data">The data that is to be reduced based on the mask.</param>
        /// <returns>A compressed version of data.</returns>
        public static char[][] Compress(bool[] mask, char[][] data)
        {
            // Each flag pairs with the element at the same index. Without this check, a shorter
            // mask would silently ignore trailing rows, and a longer one would read past the end
            // of data in the fill loop.
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            // The first pass counts the true flags so the result can be sized exactly; for mask
            // {true,false,true} the count is 2.
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num++;
                }
            }
            // The result holds the original inner arrays, not copies, so a later change to a kept
            // row shows through both data and the result.
            char[][] array = new char[num][];
            // num2 is the next free output slot; it moves only when a row is kept and ends equal
            // to the count. For rows r0,r1,r2 with {true,false,true}, r0 goes to slot 0, r1 is
            // skipped and r2 goes to slot 1.
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// A single flag keeps the whole matrix or nothing. True returns a new copy of the same
        /// shape, made cell by cell; false returns a 0 by 0 matrix. CompressFirst with false keeps
        /// the column count instead.
        /// </summary>
        public static char[,] Compress(bool mask, char[,] data)
        {
            if (mask)
            {
                int nr;
                int nc;
                // GetMatBounds yields the row and column counts that bound the first and second
                // index in the copy loop.
                SharpArrays.GetMatBounds(data, out nr, out nc);
                char[,] array = new char[nr, nc];
                for (int i = 0; i < nr; i++)
                {
                    for (int j = 0; j < nc; j++)
                    {
                        array[i, j] = data[i, j];
                    }
                }
                return array;
            }
            return new char[0, 0];
        }

        /// <summary>
        /// Filters columns. There is one flag per column, every row keeps the same chosen columns,
        /// and their left-to-right order is preserved.
        /// </summary>
        public static char[,] Compress(bool[] mask, char[,] data)
        {
            // A one-element mask is handled as a scalar flag before any shape check, so it keeps
            // or drops the whole matrix whatever its column count.
            if (mask.Length == 1)
            {
                return SharpArrays.Compress(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            // The check is against the column count rather than the row count because this
            // overload works along the second dimension.
            if (mask.Length != num2)
            {
                throw new Exception("mask length must match the number of columns in data.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num3++;
                }
            }
            // The row count is unchanged; only the width shrinks, to the number of true flags.
            char[,] array = new char[num, num3];
            // num4 is the destination column. For a 2 by 3 matrix and mask {false,true,true},
            // source column 1 lands in column 0 and source column 2 in column 1, giving a 2 by 2
            // result.
            int num4 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    for (int k = 0; k < num; k++)
                    {
                        array[k, num4] = data[k, j];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// Scalars and vectors have a single axis, so first and last axis are the same; this and
        /// the neighbouring vector overloads forward to the Compress overload with the same
        /// argument types.
        /// </summary>
        public static char[] CompressFirst(int[] mask, char data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Same forwarding as above, for a scalar count and a scalar char.
        /// </summary>
        public static char[] CompressFirst(int mask, char data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards a scalar count over a char vector to Compress, which repeats each character
        /// that many times.
        /// </summary>
        public static char[] CompressFirst(int mask, char[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards element-wise counts over a char vector to Compress.
        /// </summary>
        public static char[] CompressFirst(int[] mask, char[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Repeats each row mask times in a row before moving to the next. A 2 by 3 matrix with
        /// mask 2 yields 4 rows (row0, row0, row1, row1), and mask 0 gives a 0 by nc matrix.
        /// </summary>
        public static char[,] CompressFirst(int mask, char[,] data)
        {
            // Negative counts are rejected with an explicit message before the result size is
            // computed; zero is allowed.
            if (mask < 0)
            {
                throw new Exception("mask < 0");
            }
            int num;
            int nc;
            SharpArrays.GetMatBounds(data, out num, out nc);
            // The height becomes count times the row count, and the width stays nc.
            int num2 = mask * num;
            char[,] array = new char[num2, nc];
            // num3 is the next output row; it advances once per copied row and finishes at num2.
            int num3 = 0;
            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < mask; j++)
                {
                    for (int k = 0; k < nc; k++)
                    {
                        array[num3, k] = data[i, k];
                    }
                    num3++;
                }
            }
            return array;
        }

        /// <summary>
        /// Per-row counts: row j is written mask[j] times, in row order, so a count acts as a
        /// filter (0 drops the row) and as a replicator (more than 1 repeats it).
        /// </summary>
        public static char[,] CompressFirst(int[] mask, char[,] data)
        {
            // A one-element mask applies the same count to every row through the scalar overload,
            // whatever the row count.
            if (mask.Length == 1)
            {
                return SharpArrays.CompressFirst(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            // There is one count per row because this overload works along the first dimension.
            if (mask.Length != num)
            {
                throw new Exception("mask length must match the number of rows in data.");
            }
            // The counts are summed to size the result, and each is checked as it is added, so any
            // negative throws before allocation. Mask {1,0,3} on three rows gives 4 rows: row0,
            // row2, row2, row2.
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                int num4 = mask[i];
                if (num4 < 0)
                {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                num3 += num4;
            }
            char[,] array = new char[num3, num2];
            int num5 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                // Counting down from mask[j] to 1 writes row j exactly mask[j] times; a zero count
                // skips the body, so that row never appears.
                for (int k = mask[j]; k > 0; k--)
                {
                    for (int l = 0; l < num2; l++)
                    {
                        array[num5, l] = data[j, l];
                    }
                    num5++;
                }
            }
            return array;
        }

        /// <summary>
        /// Forwards a one-flag vector over a scalar char to Compress.
        /// </summary>
        public static char[] CompressFirst(bool[] mask, char data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards a single flag over a single char to Compress.
        /// </summary>
        public static char[] CompressFirst(bool mask, char data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards a single flag over a char vector to Compress, which gives a copy or an empty
        /// vector.
        /// </summary>
        public static char[] CompressFirst(bool mask, char[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards per-element flags over a char vector to Compress.
        /// </summary>
        public static char[] CompressFirst(bool[] mask, char[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// The bounds are read before the flag test so that false can return an empty matrix that
        /// still has the original width (0 by num2); true returns a same-shaped copy.
        /// </summary>
        public static char[,] CompressFirst(bool mask, char[,] data)
        {
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (!mask)
            {
                return new char[0, num2];
            }
            char[,] array = new char[num, num2];
            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < num2; j++)
                {
                    array[i, j] = data[i, j];
                }
            }
            return array;
        }

        /// <summary>
        /// Filters rows: there is one flag per row, and kept rows stay in order with their full
        /// width.
        /// </summary>
        public static char[,] CompressFirst(bool[] mask, char[,] data)
        {
            // A one-element mask keeps or drops every row at once through the scalar overload,
            // whatever the row count.
            if (mask.Length == 1)
            {
                return SharpArrays.CompressFirst(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num)
            {
                throw new Exception("mask length must match the number of rows in data.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num3++;
                }
            }
            // For a 3 by 2 matrix and mask {true,false,true}, the result is 2 by 2 and holds rows
            // 0 and 2.
            char[,] array = new char[num3, num2];
            int num4 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    for (int k = 0; k < num2; k++)
                    {
                        array[num4, k] = data[j, k];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// Builds a vector of mask copies of one bool: mask 3 with true gives {true,true,true}, and
        /// mask 0 gives an empty vector.
        /// </summary>
        public static bool[] Compress(int mask, bool data)
        {
            // Only negative counts throw here; zero passes and produces an empty array.
            if (mask < 0)
            {
                throw new Exception("mask must be > 0.");
            }
            bool[] array = new bool[mask];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = data;
            }
            return array;
        }

        /// <summary>
        /// A count vector over a scalar must have exactly one element, which becomes the repeat
        /// count; a negative value there throws.
        /// </summary>
        public static bool[] Compress(int[] mask, bool data)
        {
            if (mask.Length != 1)
            {
                throw new Exception("mask must be a one element vector.");
            }
            if (mask[0] < 0)
            {
                throw new Exception("mask[0] must be >= 0.");
            }
            bool[] array = new bool[mask[0]];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = data;
            }
            return array;
        }

        /// <summary>
        /// Repeats each element mask times next to itself, so mask 2 on {a,b} gives {a,a,b,b}. The
        /// length is mask times data.Length, and mask 0 gives an empty vector.
        /// </summary>
        public static bool[] Compress(int mask, bool[] data)
        {
            int num = mask * data.Length;
            bool[] array = new bool[num];
            int num2 = 0;
            for (int i = 0; i < data.Length; i++)
            {
                // Counting down from mask writes data[i] mask times; num2 is the shared write
                // position across all elements.
                for (int j = mask; j > 0; j--)
                {
                    array[num2] = data[i];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Element-wise counts: data[j] appears mask[j] times, in order. Counts {2,0,1} on {x,y,z}
        /// give {x,x,z}, whose length of 3 is the sum of the counts.
        /// </summary>
        public static bool[] Compress(int[] mask, bool[] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                // The sum fixes the result length before filling, so the write position ends
                // exactly at the last slot.
                num += mask[i];
            }
            bool[] array = new bool[num];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                for (int k = 0; k < mask[j]; k++)
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Works like the flat version but stores row references, so a row repeated in the result
        /// is the same inner array object in each slot.
        /// </summary>
        public static bool[][] Compress(int[] mask, bool[][] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                num += mask[i];
            }
            bool[][] array = new bool[num][];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                for (int k = 0; k < mask[j]; k++)
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Replicates columns: each column is written mask times side by side. A 2 by 2 matrix with
        /// mask 3 becomes 2 by 6, with columns c0,c0,c0,c1,c1,c1.
        /// </summary>
        public static bool[,] Compress(int mask, bool[,] data)
        {
            if (mask < 0)
            {
                throw new Exception("mask < 0");
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            // The width becomes mask times the column count, and the row count stays the same.
            int num3 = mask * num2;
            bool[,] array = new bool[num, num3];
            int num4 = 0;
            // The outer loop walks source columns and the middle loop repeats each one; num4 is
            // the destination column and moves once per copied column.
            for (int i = 0; i < num2; i++)
            {
                for (int j = 0; j < mask; j++)
                {
                    for (int k = 0; k < num; k++)
                    {
                        array[k, num4] = data[k, i];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// Per-column counts. The mask length must match the column count, unless it has one
        /// element, in which case that count goes to the scalar-count overload and applies to every
        /// column.
        /// </summary>
        public static bool[,] Compress(int[] mask, bool[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.Compress(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num2)
            {
                throw new Exception("mask and data lengths must match.");
            }
            // The counts are summed and validated together. A 2 by 3 matrix with counts {0,2,1}
            // becomes 2 by 3, holding columns c1, c1 and c2.
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                int num4 = mask[i];
                if (num4 < 0)
                {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                num3 += num4;
            }
            bool[,] array = new bool[num, num3];
            int num5 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                for (int k = mask[j]; k > 0; k--)
                {
                    for (int l = 0; l < num; l++)
                    {
                        array[l, num5] = data[l, j];
                    }
                    num5++;
                }
            }
            return array;
        }

        /// <summary>
        /// True wraps the value in a one-element vector; false returns an empty vector.
        /// </summary>
        public static bool[] Compress(bool mask, bool data)
        {
            if (mask)
            {
                bool[] array = new bool[]
                {
                    data
                };
                return array;
            }
            return new bool[0];
        }

        /// <summary>
        /// A flag vector over a scalar must hold exactly one flag, and that flag decides whether
        /// the scalar is kept.
        /// </summary>
        public static bool[] Compress(bool[] mask, bool data)
        {
            if (mask.Length != 1)
            {
                throw new Exception("mask must be a one element vector.");
            }
            return SharpArrays.Compress(mask[0], data);
        }

        /// <summary>
        /// True copies data into a new array of the same length, so the result is a separate array
        /// from data; false returns an empty vector.
        /// </summary>
        public static bool[] Compress(bool mask, bool[] data)
        {
            if (mask)
            {
                bool[] array = new bool[data.Length];
                for (int i = 0; i < data.Length; i++)
                {
                    array[i] = data[i];
                }
                return array;
            }
            return new bool[0];
        }

        /// <summary>
        /// Keeps the elements whose flag is true, in order; {true,false,true} on {p,q,r} gives
        /// {p,r}.
        /// </summary>
        public static bool[] Compress(bool[] mask, bool[] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num++;
                }
            }
            bool[] array = new bool[num];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Filters the outer array; kept rows are the same inner arrays as in data, not copies.
        /// </summary>
        public static bool[][] Compress(bool[] mask, bool[][] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num++;
                }
            }
            bool[][] array = new bool[num][];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// A single flag over a bool matrix gives a full copy when true and a 0 by 0 matrix when
        /// false.
        /// </summary>
        public static bool[,] Compress(bool mask, bool[,] data)
        {
            if (mask)
            {
                int nr;
                int nc;
                SharpArrays.GetMatBounds(data, out nr, out nc);
                bool[,] array = new bool[nr, nc];
                for (int i = 0; i < nr; i++)
                {
                    for (int j = 0; j < nc; j++)
                    {
                        array[i, j] = data[i, j];
                    }
                }
                return array;
            }
            return new bool[0, 0];
        }

        /// <summary>
        /// Column filter for bool matrices. A one-element mask is treated as a scalar flag;
        /// otherwise there must be one flag per column.
        /// </summary>
        public static bool[,] Compress(bool[] mask, bool[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.Compress(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num2)
            {
                throw new Exception("mask length must match the number of columns in data.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num3++;
                }
            }
            // The rows are kept; the width is the number of true flags, and num4 tracks the next
            // destination column.
            bool[,] array = new bool[num, num3];
            int num4 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    for (int k = 0; k < num; k++)
                    {
                        array[k, num4] = data[k, j];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// The vector and scalar bool CompressFirst overloads forward to Compress because there is
        /// only one axis.
        /// </summary>
        public static bool[] CompressFirst(int[] mask, bool data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards a scalar count over a scalar bool.
        /// </summary>
        public static bool[] CompressFirst(int mask, bool data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards a scalar count over a bool vector.
        /// </summary>
        public static bool[] CompressFirst(int mask, bool[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards element-wise counts over a bool vector.
        /// </summary>
        public static bool[] CompressFirst(int[] mask, bool[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Row replication for bool matrices: each row is written mask times in a row. A 3 by 1
        /// matrix with mask 2 becomes 6 by 1.
        /// </summary>
        public static bool[,] CompressFirst(int mask, bool[,] data)
        {
            if (mask < 0)
            {
                throw new Exception("mask < 0");
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            // The height is mask times the row count; a zero count gives a matrix with no rows
            // that keeps the column count.
            int num3 = mask * num;
            bool[,] array = new bool[num3, num2];
            int num4 = 0;
            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < mask; j++)
                {
                    for (int k = 0; k < num2; k++)
                    {
                        array[num4, k] = data[i, k];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// Per-row counts for bool matrices. The sum of the counts sets the height, and a negative
        /// count throws before allocation.
        /// </summary>
        public static bool[,] CompressFirst(int[] mask, bool[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.CompressFirst(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num)
            {
                throw new Exception("mask length must match the number of rows in data.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                int num4 = mask[i];
                if (num4 < 0)
                {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                num3 += num4;
            }
            bool[,] array = new bool[num3, num2];
            int num5 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                // Row j is written mask[j] times at the running position num5.
                for (int k = mask[j]; k > 0; k--)
                {
                    for (int l = 0; l < num2; l++)
                    {
                        array[num5, l] = data[j, l];
                    }
                    num5++;
                }
            }
            return array;
        }

        /// <summary>
        /// Forwards a one-flag vector over a scalar bool.
        /// </summary>
        public static bool[] CompressFirst(bool[] mask, bool data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards a single flag over a single bool.
        /// </summary>
        public static bool[] CompressFirst(bool mask, bool data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards a single flag over a bool vector.
        /// </summary>
        public static bool[] CompressFirst(bool mask, bool[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards per-element flags over a bool vector.
        /// </summary>
        public static bool[] CompressFirst(bool[] mask, bool[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// False gives 0 rows but keeps the column count; true gives a same-shaped copy.
        /// </summary>
        public static bool[,] CompressFirst(bool mask, bool[,] data)
        {
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (!mask)
            {
                return new bool[0, num2];
            }
            bool[,] array = new bool[num, num2];
            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < num2; j++)
                {
                    array[i, j] = data[i, j];
                }
            }
            return array;
        }

        /// <summary>
        /// Row filter for bool matrices; the mask needs one flag per row unless it has a single
        /// element.
        /// </summary>
        public static bool[,] CompressFirst(bool[] mask, bool[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.CompressFirst(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num)
            {
                throw new Exception("mask length must match the number of rows in data.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num3++;
                }
            }
            // The height is the number of true flags and the width is unchanged; num4 is the next
            // output row.
            bool[,] array = new bool[num3, num2];
            int num4 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    for (int k = 0; k < num2; k++)
                    {
                        array[num4, k] = data[j, k];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// Repeats each string mask times consecutively, so mask 2 on {"a","b"} gives
        /// {"a","a","b","b"}. The slots hold the same string references as data.
        /// </summary>
        public static string[] Compress(int mask, string[] data)
        {
            int num = mask * data.Length;
            string[] array = new string[num];
            int num2 = 0;
            for (int i = 0; i < data.Length; i++)
            {
                for (int j = mask; j > 0; j--)
                {
                    array[num2] = data[i];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Element-wise repeat counts for strings; the result length is the sum of the counts.
        /// </summary>
        public static string[] Compress(int[] mask, string[] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                num += mask[i];
            }
            string[] array = new string[num];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                for (int k = 0; k < mask[j]; k++)
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Repeats rows of a jagged string array by count; repeated slots refer to the same inner
        /// array.
        /// </summary>
        public static string[][] Compress(int[] mask, string[][] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                num += mask[i];
            }
            string[][] array = new string[num][];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                for (int k = 0; k < mask[j]; k++)
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Column replication for string matrices: each column is written mask times in a row, so
        /// the width becomes mask times the column count.
        /// </summary>
        public static string[,] Compress(int mask, string[,] data)
        {
            if (mask < 0)
            {
                throw new Exception("mask < 0");
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            int num3 = mask * num2;
            string[,] array = new string[num, num3];
            int num4 = 0;
            for (int i = 0; i < num2; i++)
            {
                for (int j = 0; j < mask; j++)
                {
                    for (int k = 0; k < num; k++)
                    {
                        array[k, num4] = data[k, i];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// Per-column counts for string matrices. The mask needs one count per column, and a
        /// one-element mask is applied to every column through the scalar overload.
        /// </summary>
        public static string[,] Compress(int[] mask, string[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.Compress(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num2)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                // Each count is checked before it is added to the width. Counts {1,0} on a 2 by 2
                // matrix leave a 2 by 1 matrix holding column 0.
                int num4 = mask[i];
                if (num4 < 0)
                {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                num3 += num4;
            }
            string[,] array = new string[num, num3];
            int num5 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                for (int k = mask[j]; k > 0; k--)
                {
                    for (int l = 0; l < num; l++)
                    {
                        array[l, num5] = data[l, j];
                    }
                    num5++;
                }
            }
            return array;
        }

        /// <summary>
        /// True returns a new array holding the same string references; false returns an empty
        /// array.
        /// </summary>
        public static string[] Compress(bool mask, string[] data)
        {
            if (mask)
            {
                string[] array = new string[data.Length];
                for (int i = 0; i < data.Length; i++)
                {
                    array[i] = data[i];
                }
                return array;
            }
            return new string[0];
        }

        /// <summary>
        /// Keeps the strings whose flag is true, in their original order.
        /// </summary>
        public static string[] Compress(bool[] mask, string[] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num++;
                }
            }
            string[] array = new string[num];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Filters a jagged string array by its outer index, keeping references to the chosen rows.
        /// </summary>
        public static string[][] Compress(bool[] mask, string[][] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num++;
                }
            }
            string[][] array = new string[num][];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// A single flag over a string matrix gives a full copy when true and a 0 by 0 matrix when
        /// false.
        /// </summary>
        public static string[,] Compress(bool mask, string[,] data)
        {
            if (mask)
            {
                int nr;
                int nc;
                SharpArrays.GetMatBounds(data, out nr, out nc);
                string[,] array = new string[nr, nc];
                for (int i = 0; i < nr; i++)
                {
                    for (int j = 0; j < nc; j++)
                    {
                        array[i, j] = data[i, j];
                    }
                }
                return array;
            }
            return new string[0, 0];
        }

        /// <summary>
        /// Column filter for string matrices; a one-element mask is applied to the whole matrix.
        /// </summary>
        public static string[,] Compress(bool[] mask, string[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.Compress(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num2)
            {
                throw new Exception("mask length must match the number of columns in data.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num3++;
                }
            }
            // The height is kept and the width equals the number of true flags.
            string[,] array = new string[num, num3];
            int num4 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    for (int k = 0; k < num; k++)
                    {
                        array[k, num4] = data[k, j];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// Forwards a scalar repeat count over a string vector to Compress.
        /// </summary>
        public static string[] CompressFirst(int mask, string[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards element-wise counts over a string vector to Compress.
        /// </summary>
        public static string[] CompressFirst(int[] mask, string[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Row replication for string matrices: mask 2 on rows r0,r1 gives r0,r0,r1,r1, and the
        /// width stays nc.
        /// </summary>
        public static string[,] CompressFirst(int mask, string[,] data)
        {
            if (mask < 0)
            {
                throw new Exception("mask < 0");
            }
            int num;
            int nc;
            SharpArrays.GetMatBounds(data, out num, out nc);
            int num2 = mask * num;
            string[,] array = new string[num2, nc];
            int num3 = 0;
            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < mask; j++)
                {
                    for (int k = 0; k < nc; k++)
                    {
                        array[num3, k] = data[i, k];
                    }
                    num3++;
                }
            }
            return array;
        }

        /// <summary>
        /// Per-row counts for string matrices; a negative count throws, and a zero count drops its
        /// row.
        /// </summary>
        public static string[,] CompressFirst(int[] mask, string[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.CompressFirst(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num)
            {
                throw new Exception("mask length must match the number of rows in data.");
            }
            // The sum of the counts is the output height; {2,1} on two rows gives three rows.
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                int num4 = mask[i];
                if (num4 < 0)
                {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                num3 += num4;
            }
            string[,] array = new string[num3, num2];
            int num5 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                for (int k = mask[j]; k > 0; k--)
                {
                    for (int l = 0; l < num2; l++)
                    {
                        array[num5, l] = data[j, l];
                    }
                    num5++;
                }
            }
            return array;
        }

        /// <summary>
        /// Forwards a single flag over a string vector.
        /// </summary>
        public static string[] CompressFirst(bool mask, string[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards per-element flags over a string vector.
        /// </summary>
        public static string[] CompressFirst(bool[] mask, string[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// False keeps the width with zero rows; true copies every cell into a matrix of the same
        /// shape.
        /// </summary>
        public static string[,] CompressFirst(bool mask, string[,] data)
        {
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (!mask)
            {
                return new string[0, num2];
            }
            string[,] array = new string[num, num2];
            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < num2; j++)
                {
                    array[i, j] = data[i, j];
                }
            }
            return array;
        }

        /// <summary>
        /// Row filter for string matrices; one flag per row unless the mask has a single element.
        /// </summary>
        public static string[,] CompressFirst(bool[] mask, string[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.CompressFirst(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num)
            {
                throw new Exception("mask length must match the number of rows in data.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num3++;
                }
            }
            string[,] array = new string[num3, num2];
            int num4 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    for (int k = 0; k < num2; k++)
                    {
                        array[num4, k] = data[j, k];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// Builds mask slots that all refer to the same object, so a change made through one slot
        /// shows through every slot. Only negative counts throw.
        /// </summary>
        public static object[] Compress(int mask, object data)
        {
            if (mask < 0)
            {
                throw new Exception("mask must be > 0.");
            }
            object[] array = new object[mask];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = data;
            }
            return array;
        }

        /// <summary>
        /// Exactly one count is required; it is validated and then used as the number of slots.
        /// </summary>
        public static object[] Compress(int[] mask, object data)
        {
            if (mask.Length != 1)
            {
                throw new Exception("mask must be a one element vector.");
            }
            if (mask[0] < 0)
            {
                throw new Exception("mask[0] must be >= 0.");
            }
            object[] array = new object[mask[0]];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = data;
            }
            return array;
        }

        /// <summary>
        /// Repeats each object reference mask times consecutively; the length is mask times
        /// data.Length.
        /// </summary>
        public static object[] Compress(int mask, object[] data)
        {
            int num = mask * data.Length;
            object[] array = new object[num];
            int num2 = 0;
            for (int i = 0; i < data.Length; i++)
            {
                for (int j = mask; j > 0; j--)
                {
                    array[num2] = data[i];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Element-wise counts over an object vector: counts {0,3} on {u,v} give {v,v,v}.
        /// </summary>
        public static object[] Compress(int[] mask, object[] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                num += mask[i];
            }
            object[] array = new object[num];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                for (int k = 0; k < mask[j]; k++)
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Repeats outer rows of a jagged object array; repeated slots share one inner array.
        /// </summary>
        public static object[][] Compress(int[] mask, object[][] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                num += mask[i];
            }
            object[][] array = new object[num][];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                for (int k = 0; k < mask[j]; k++)
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Column replication for object matrices; each source column is written mask times side by
        /// side.
        /// </summary>
        public static object[,] Compress(int mask, object[,] data)
        {
            if (mask < 0)
            {
                throw new Exception("mask < 0");
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            // The width is mask times the column count; mask 0 leaves rows with no columns.
            int num3 = mask * num2;
            object[,] array = new object[num, num3];
            int num4 = 0;
            for (int i = 0; i < num2; i++)
            {
                for (int j = 0; j < mask; j++)
                {
                    for (int k = 0; k < num; k++)
                    {
                        array[k, num4] = data[k, i];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// Per-column counts for object matrices, validated and summed before allocation; a
        /// one-element mask goes to the scalar-count overload.
        /// </summary>
        public static object[,] Compress(int[] mask, object[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.Compress(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num2)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                int num4 = mask[i];
                if (num4 < 0)
                {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                num3 += num4;
            }
            object[,] array = new object[num, num3];
            int num5 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                for (int k = mask[j]; k > 0; k--)
                {
                    for (int l = 0; l < num; l++)
                    {
                        array[l, num5] = data[l, j];
                    }
                    num5++;
                }
            }
            return array;
        }

        /// <summary>
        /// True wraps the object in a one-element array; false returns an empty array.
        /// </summary>
        public static object[] Compress(bool mask, object data)
        {
            if (mask)
            {
                object[] array = new object[]
                {
                    data
                };
                return array;
            }
            return new object[0];
        }

        /// <summary>
        /// Requires exactly one flag, then keeps or drops the scalar object.
        /// </summary>
        public static object[] Compress(bool[] mask, object data)
        {
            if (mask.Length != 1)
            {
                throw new Exception("mask must be a one element vector.");
            }
            return SharpArrays.Compress(mask[0], data);
        }

        /// <summary>
        /// True makes a new array with the same references (a shallow copy); false returns an empty
        /// array.
        /// </summary>
        public static object[] Compress(bool mask, object[] data)
        {
            if (mask)
            {
                object[] array = new object[data.Length];
                for (int i = 0; i < data.Length; i++)
                {
                    array[i] = data[i];
                }
                return array;
            }
            return new object[0];
        }

        /// <summary>
        /// Keeps the object references whose flag is true, in order.
        /// </summary>
        public static object[] Compress(bool[] mask, object[] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num++;
                }
            }
            object[] array = new object[num];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// Filters the outer array of a jagged object array; kept rows are shared with data.
        /// </summary>
        public static object[][] Compress(bool[] mask, object[][] data)
        {
            if (mask.Length != data.Length)
            {
                throw new Exception("mask and data lengths must match.");
            }
            int num = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num++;
                }
            }
            object[][] array = new object[num][];
            int num2 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    array[num2] = data[j];
                    num2++;
                }
            }
            return array;
        }

        /// <summary>
        /// A single flag over an object matrix gives a same-shaped shallow copy when true and a 0
        /// by 0 matrix when false.
        /// </summary>
        public static object[,] Compress(bool mask, object[,] data)
        {
            if (mask)
            {
                int nr;
                int nc;
                SharpArrays.GetMatBounds(data, out nr, out nc);
                object[,] array = new object[nr, nc];
                for (int i = 0; i < nr; i++)
                {
                    for (int j = 0; j < nc; j++)
                    {
                        array[i, j] = data[i, j];
                    }
                }
                return array;
            }
            return new object[0, 0];
        }

        /// <summary>
        /// Column filter for object matrices; the mask must match the column count unless it has
        /// one element.
        /// </summary>
        public static object[,] Compress(bool[] mask, object[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.Compress(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num2)
            {
                throw new Exception("mask length must match the number of columns in data.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num3++;
                }
            }
            object[,] array = new object[num, num3];
            int num4 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    for (int k = 0; k < num; k++)
                    {
                        array[k, num4] = data[k, j];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// The object CompressFirst overloads for scalars and vectors forward to Compress, since
        /// first and last axis coincide.
        /// </summary>
        public static object[] CompressFirst(int[] mask, object data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards a scalar count over a scalar object.
        /// </summary>
        public static object[] CompressFirst(int mask, object data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards a scalar count over an object vector.
        /// </summary>
        public static object[] CompressFirst(int mask, object[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards element-wise counts over an object vector.
        /// </summary>
        public static object[] CompressFirst(int[] mask, object[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Row replication for object matrices: each row is copied mask times in a row, and the
        /// width is unchanged.
        /// </summary>
        public static object[,] CompressFirst(int mask, object[,] data)
        {
            if (mask < 0)
            {
                throw new Exception("mask < 0");
            }
            int num;
            int nc;
            SharpArrays.GetMatBounds(data, out num, out nc);
            int num2 = mask * num;
            object[,] array = new object[num2, nc];
            int num3 = 0;
            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < mask; j++)
                {
                    for (int k = 0; k < nc; k++)
                    {
                        array[num3, k] = data[i, k];
                    }
                    num3++;
                }
            }
            return array;
        }

        /// <summary>
        /// Per-row counts for object matrices; the sum of the counts sets the height, and a
        /// negative count throws before allocation.
        /// </summary>
        public static object[,] CompressFirst(int[] mask, object[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.CompressFirst(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num)
            {
                throw new Exception("mask length must match the number of rows in data.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                int num4 = mask[i];
                if (num4 < 0)
                {
                    throw new Exception("All elements of mask must be >= 0.");
                }
                num3 += num4;
            }
            object[,] array = new object[num3, num2];
            int num5 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                for (int k = mask[j]; k > 0; k--)
                {
                    for (int l = 0; l < num2; l++)
                    {
                        array[num5, l] = data[j, l];
                    }
                    num5++;
                }
            }
            return array;
        }

        /// <summary>
        /// Forwards a one-flag vector over a scalar object.
        /// </summary>
        public static object[] CompressFirst(bool[] mask, object data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards a single flag over a single object.
        /// </summary>
        public static object[] CompressFirst(bool mask, object data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards a single flag over an object vector.
        /// </summary>
        public static object[] CompressFirst(bool mask, object[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// Forwards per-element flags over an object vector.
        /// </summary>
        public static object[] CompressFirst(bool[] mask, object[] data)
        {
            return SharpArrays.Compress(mask, data);
        }

        /// <summary>
        /// False returns 0 rows with the original column count; true returns a same-shaped shallow
        /// copy.
        /// </summary>
        public static object[,] CompressFirst(bool mask, object[,] data)
        {
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (!mask)
            {
                return new object[0, num2];
            }
            object[,] array = new object[num, num2];
            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < num2; j++)
                {
                    array[i, j] = data[i, j];
                }
            }
            return array;
        }

        /// <summary>
        /// Row filter for object matrices: kept rows stay in order, and the height is the number of
        /// true flags.
        /// </summary>
        public static object[,] CompressFirst(bool[] mask, object[,] data)
        {
            if (mask.Length == 1)
            {
                return SharpArrays.CompressFirst(mask[0], data);
            }
            int num;
            int num2;
            SharpArrays.GetMatBounds(data, out num, out num2);
            if (mask.Length != num)
            {
                throw new Exception("mask length must match the number of rows in data.");
            }
            int num3 = 0;
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i])
                {
                    num3++;
                }
            }
            object[,] array = new object[num3, num2];
            int num4 = 0;
            for (int j = 0; j < mask.Length; j++)
            {
                if (mask[j])
                {
                    for (int k = 0; k < num2; k++)
                    {
                        array[num4, k] = data[j, k];
                    }
                    num4++;
                }
            }
            return array;
        }

        /// <summary>
        /// Makes a two-element vector with a first and b second.
        /// </summary>
        public static int[] Join(int a, int b)
        {
            int[] array = new int[2];
            array[0] = a;
            array[1] = b;
            return array;
        }

        /// <summary>
        /// Appends b after a copy of a: {1,2} with 3 gives {1,2,3}, and an empty a gives {b}.
        /// </summary>
        public static int[] Join(int[] a, int b)
        {
            int[] array = new int[a.Length + 1];
            for (int i = 0; i < a.Length; i++)
            {
                array[i] = a[i];
            }
            // The last slot is the only one the copy loop leaves unfilled, at index a.Length.
            array[array.Length - 1] = b;
            return array;
        }

        /// <summary>
        /// Puts a in front of a copy of b: 0 with {5,6} gives {0,5,6}.
        /// </summary>
        public static int[] Join(int a, int[] b)
        {
            int[] array = new int[b.Length + 1];
            array[0] = a;
            for (int i = 0; i < b.Length; i++)
            {
                // Each element of b moves one place right to make room for a at index 0.
                array[i + 1] = b[i];
            }
            return array;
        }
    }
}
