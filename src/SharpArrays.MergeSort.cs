/*
 * Recursive top-down merge sorts that reorder int, double, char and bool key arrays in place,
 * optionally carrying a parallel int values array so values[i] stays with its key. Each entry
 * method checks lengths where values are given, allocates one scratch buffer per array, and calls
 * an Internal method on the inclusive range 0 to Length-1. Internal splits the range at its
 * midpoint, recurses on both halves, then has a Merge method interleave the two adjacent runs
 * through the buffer and copy them back. MergeSort methods decide order with GT and LE,
 * MergeDownSort methods with LT and GE; char keys are compared as int code values.
 */
using System;
namespace Garvirel
{
    internal sealed partial class SharpArrays
    {
        /// <summary>
        /// Orders keys[nLower..nUpper], both bounds inclusive, using keysBuffer as scratch; the
        /// buffer must hold at least nUpper - nLower + 1 elements because each merge fills it from
        /// index 0. Two-element ranges are settled by a direct swap instead of recursing, and
        /// ranges of one element or fewer are left as they are.
        /// </summary>
        private static void MergeSortInternal(int[] keys, int[] keysBuffer, int nLower, int nUpper)
        {
            // Base case for exactly two elements: the pair is swapped only when GT holds for
            // (left, right), which saves a recursive call and a pass through the buffer.
            if (nUpper - nLower == 1)
            {
                if (GT(keys[nLower], keys[nUpper]))
                {
                    int e = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = e;
                }
            }
            else
            {
                // Reached when nUpper - nLower is 0 or less, that is a single element or an empty
                // range such as 0..-1 from a zero-length array; this test leaves those untouched.
                if (nUpper - nLower > 1)
                {
                    // The midpoint rounds down, so the left half gets the extra element on odd
                    // sizes: for 0..4, (0 + 4) / 2 = 2 gives 0..2 and 3..4, and 0..2 then splits
                    // into 0..1 and 2..2.
                    MergeSortInternal(keys, keysBuffer, nLower, (nLower + nUpper) / 2);
                    MergeSortInternal(keys, keysBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    // The merge must come after both recursive calls because it assumes each half
                    // is already ordered; nMiddle is recomputed with the same expression so it is
                    // exactly the first index of the right half.
                    MergeSortMerge(keys, keysBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merges the left run keys[nLower..nMiddle-1] with the right run keys[nMiddle..nUpper]
        /// into keysBuffer from index 0, then copies the result back over the same range. For
        /// nLower = 4, nMiddle = 7, nUpper = 9 it reads three elements from each run, fills
        /// keysBuffer[0..5] and rewrites keys[4..9].
        /// </summary>
        private static void MergeSortMerge(int[] keys, int[] keysBuffer, int nLower, int nMiddle, int nUpper)
        {
            // b is the next write slot in the buffer; m is used only later, as the read slot
            // during the copy back.
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            // Runs while both runs still have elements; each pass moves exactly one element into
            // the buffer.
            while (l < nMiddle && r <= nUpper)
            {
                // The left run's element is taken whenever LE(left, right) holds, so elements that
                // LE accepts in either order keep their original relative order.
                if (LE(keys[l], keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            // At most one of the two tail loops does any work, because the loop above stops only
            // once one run is used up; the leftovers are appended in the order they already have.
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                r = r + 1;
                b = b + 1;
            }
            // Copy back: b now equals nUpper - nLower + 1, and exactly that many buffer slots are
            // written into keys[nLower..nUpper].
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Entry for double keys with a parallel int values array: after the length check it
        /// allocates both scratch buffers once and sorts the full range. An empty array passes
        /// nUpper = -1, which the Internal method ignores.
        /// </summary>
        private static void MergeSort(double[] keys, int[] values)
        {
            // Rejected before anything is allocated or moved, so mismatched arrays come back
            // unchanged.
            if (keys.Length != values.Length)
            {
                throw new Exception("The length of keys and values must be the same.");
            }
            // These buffers are shared by every recursion level; that works because each merge
            // fills and empties its slice before the caller's own merge begins.
            double[] keysBuffer = new double[keys.Length];
            int[] valuesBuffer = new int[values.Length];
            MergeSortInternal(keys, keysBuffer, values, valuesBuffer, 0, keys.Length - 1);
        }
        /// <summary>
        /// Same recursion as the keys-only version, but every swap and every merge applies the
        /// identical index movement to values, so the pairing survives.
        /// </summary>
        private static void MergeSortInternal(
            double[] keys, double[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nUpper)
        {
            // Two-element base case; the decision rests on keys alone and the values follow.
            if (nUpper - nLower == 1)
            {
                if (GT(keys[nLower], keys[nUpper]))
                {
                    double tmpd = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = tmpd;
                    // values is swapped at the same two indices to stay aligned with keys.
                    int tmpi = values[nLower];
                    values[nLower] = values[nUpper];
                    values[nUpper] = tmpi;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    // Midpoint split rounding down: for 2..7, (2 + 7) / 2 = 4 gives halves 2..4
                    // and 5..7.
                    MergeSortInternal(keys, keysBuffer, values, valuesBuffer, nLower, (nLower + nUpper) / 2);
                    MergeSortInternal(keys, keysBuffer, values, valuesBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    // Runs only after both halves are ordered; midpoint + 1 marks the start of the
                    // right half.
                    MergeSortMerge(keys, keysBuffer, values, valuesBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merges keys[nLower..nMiddle-1] with keys[nMiddle..nUpper] and moves values in lockstep:
        /// keysBuffer[b] and valuesBuffer[b] are always written together from the same source
        /// index.
        /// </summary>
        private static void MergeSortMerge(
            double[] keys, double[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                // Only keys are compared; the value at the chosen index is carried along whatever
                // it holds.
                if (LE(keys[l], keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    valuesBuffer[b] = values[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    valuesBuffer[b] = values[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            // Leftovers of whichever run was not exhausted, key and value together.
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                valuesBuffer[b] = values[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                valuesBuffer[b] = values[r];
                r = r + 1;
                b = b + 1;
            }
            // Both arrays are restored from buffer slot 0 onward over nLower..nUpper, so the
            // pairing built in the buffers carries over.
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                values[l] = valuesBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Keys-only double entry; with a single array there is no length to check, and a
        /// zero-length array gives the empty range 0..-1.
        /// </summary>
        private static void MergeSort(double[] keys)
        {
            double[] keysBuffer = new double[keys.Length];
            MergeSortInternal(keys, keysBuffer, 0, keys.Length - 1);
        }
        /// <summary>
        /// Double counterpart of the int keys-only recursion: two-element ranges are swapped
        /// directly, longer ones are split at (nLower + nUpper) / 2, recursed on and merged.
        /// </summary>
        private static void MergeSortInternal(double[] keys, double[] keysBuffer, int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                if (GT(keys[nLower], keys[nUpper]))
                {
                    double e = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = e;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeSortInternal(keys, keysBuffer, nLower, (nLower + nUpper) / 2);
                    MergeSortInternal(keys, keysBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    // Must follow both recursive calls, since the merge assumes two ordered
                    // halves.
                    MergeSortMerge(keys, keysBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merges two adjacent ordered double runs through keysBuffer from index 0 and writes them
        /// back over nLower..nUpper.
        /// </summary>
        private static void MergeSortMerge(double[] keys, double[] keysBuffer, int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                // Taking the left element when LE holds keeps left-run elements ahead whenever LE
                // accepts both orders.
                if (LE(keys[l], keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                r = r + 1;
                b = b + 1;
            }
            // Copy back of all nUpper - nLower + 1 merged elements.
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Entry for char keys with parallel int values; same flow as the double version, including
        /// the length check and one pair of buffers for the whole sort.
        /// </summary>
        private static void MergeSort(char[] keys, int[] values)
        {
            if (keys.Length != values.Length)
            {
                throw new Exception("The length of keys and values must be the same.");
            }
            char[] keysBuffer = new char[keys.Length];
            int[] valuesBuffer = new int[values.Length];
            MergeSortInternal(keys, keysBuffer, values, valuesBuffer, 0, keys.Length - 1);
        }
        /// <summary>
        /// Recursion for char keys carrying values; each key is compared through its int code
        /// value.
        /// </summary>
        private static void MergeSortInternal(
            char[] keys, char[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                // The chars are cast to int before GT, so the comparison sees UTF-16 code unit
                // values: 'B' and 'a' arrive as 66 and 97.
                if (GT((int)keys[nLower], (int)keys[nUpper]))
                {
                    char tmpd = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = tmpd;
                    // values swapped at the same indices to keep each pair aligned.
                    int tmpi = values[nLower];
                    values[nLower] = values[nUpper];
                    values[nUpper] = tmpi;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeSortInternal(keys, keysBuffer, values, valuesBuffer, nLower, (nLower + nUpper) / 2);
                    MergeSortInternal(keys, keysBuffer, values, valuesBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    // Merge after both halves; nMiddle is midpoint + 1.
                    MergeSortMerge(keys, keysBuffer, values, valuesBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merges two ordered char runs with their values through the buffers, writing
        /// keysBuffer[b] and valuesBuffer[b] from the same source index each time.
        /// </summary>
        private static void MergeSortMerge(
            char[] keys, char[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                // Cast to int as in the base case, so swaps and merges use the same comparison.
                if (LE((int)keys[l], (int)keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    valuesBuffer[b] = values[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    valuesBuffer[b] = values[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                valuesBuffer[b] = values[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                valuesBuffer[b] = values[r];
                r = r + 1;
                b = b + 1;
            }
            // Copies both buffers back over nLower..nUpper, nUpper - nLower + 1 elements each.
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                values[l] = valuesBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Keys-only char entry with one scratch buffer; lengths 0 and 1 give ranges the recursion
        /// leaves alone.
        /// </summary>
        private static void MergeSort(char[] keys)
        {
            char[] keysBuffer = new char[keys.Length];
            MergeSortInternal(keys, keysBuffer, 0, keys.Length - 1);
        }
        /// <summary>
        /// Char keys-only recursion, with a cast to int in every comparison.
        /// </summary>
        private static void MergeSortInternal(char[] keys, char[] keysBuffer, int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                if (GT((int)keys[nLower], (int)keys[nUpper]))
                {
                    char e = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = e;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeSortInternal(keys, keysBuffer, nLower, (nLower + nUpper) / 2);
                    MergeSortInternal(keys, keysBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    MergeSortMerge(keys, keysBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merges char runs keys[nLower..nMiddle-1] and keys[nMiddle..nUpper] through keysBuffer
        /// from slot 0.
        /// </summary>
        private static void MergeSortMerge(char[] keys, char[] keysBuffer, int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                // Left element first whenever LE holds on the two code values.
                if (LE((int)keys[l], (int)keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            // At most one of these tail loops copies anything.
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                r = r + 1;
                b = b + 1;
            }
            // Writes the merged run back into place.
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Entry for bool keys with parallel int values; same length check and buffer setup as the
        /// other paired entries.
        /// </summary>
        private static void MergeSort(bool[] keys, int[] values)
        {
            if (keys.Length != values.Length)
            {
                throw new Exception("The length of keys and values must be the same.");
            }
            bool[] keysBuffer = new bool[keys.Length];
            int[] valuesBuffer = new int[values.Length];
            MergeSortInternal(keys, keysBuffer, values, valuesBuffer, 0, keys.Length - 1);
        }
        /// <summary>
        /// Bool recursion carrying values; GT and LE receive the bool keys directly, with no cast.
        /// </summary>
        private static void MergeSortInternal(
            bool[] keys, bool[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                // Keys and values are both swapped when GT holds for the two bools.
                if (GT(keys[nLower], keys[nUpper]))
                {
                    bool tmpbool = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = tmpbool;
                    int tmpi = values[nLower];
                    values[nLower] = values[nUpper];
                    values[nUpper] = tmpi;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeSortInternal(keys, keysBuffer, values, valuesBuffer, nLower, (nLower + nUpper) / 2);
                    MergeSortInternal(keys, keysBuffer, values, valuesBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    MergeSortMerge(keys, keysBuffer, values, valuesBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merge for bool keys with values moved in lockstep.
        /// </summary>
        private static void MergeSortMerge(
            bool[] keys, bool[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                // Left taken when LE holds, so bool elements that LE accepts in either order keep
                // their input order along with their values.
                if (LE(keys[l], keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    valuesBuffer[b] = values[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    valuesBuffer[b] = values[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                valuesBuffer[b] = values[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                valuesBuffer[b] = values[r];
                r = r + 1;
                b = b + 1;
            }
            // Copy back of both arrays over nLower..nUpper.
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                values[l] = valuesBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Keys-only bool entry with a single scratch buffer.
        /// </summary>
        private static void MergeSort(bool[] keys)
        {
            bool[] keysBuffer = new bool[keys.Length];
            MergeSortInternal(keys, keysBuffer, 0, keys.Length - 1);
        }
        /// <summary>
        /// Bool keys-only recursion, split at (nLower + nUpper) / 2 like the others.
        /// </summary>
        private static void MergeSortInternal(bool[] keys, bool[] keysBuffer, int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                if (GT(keys[nLower], keys[nUpper]))
                {
                    bool e = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = e;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeSortInternal(keys, keysBuffer, nLower, (nLower + nUpper) / 2);
                    MergeSortInternal(keys, keysBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    MergeSortMerge(keys, keysBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merges two bool runs via keysBuffer and writes them back over nLower..nUpper.
        /// </summary>
        private static void MergeSortMerge(bool[] keys, bool[] keysBuffer, int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                if (LE(keys[l], keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                r = r + 1;
                b = b + 1;
            }
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Entry for int keys with int values in the MergeDown family: same flow as MergeSort, but
        /// the methods it reaches use LT for the two-element swap and GE to choose the left element
        /// in merges.
        /// </summary>
        private static void MergeDownSort(int[] keys, int[] values)
        {
            if (keys.Length != values.Length)
            {
                throw new Exception("The length of keys and values must be the same.");
            }
            // Both buffers are int here, so the type system cannot tell them apart; keysBuffer
            // must shadow keys and valuesBuffer must shadow values.
            int[] keysBuffer = new int[keys.Length];
            int[] valuesBuffer = new int[values.Length];
            MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, 0, keys.Length - 1);
        }
        /// <summary>
        /// Same recursion shape as MergeSortInternal; only the comparisons differ.
        /// </summary>
        private static void MergeDownSortInternal(
            int[] keys, int[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                // The pair is swapped when LT holds for (left, right).
                if (LT(keys[nLower], keys[nUpper]))
                {
                    int tmpi = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = tmpi;
                    // tmpi is reused for the value swap because keys and values share the int
                    // type.
                    tmpi = values[nLower];
                    values[nLower] = values[nUpper];
                    values[nUpper] = tmpi;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, nLower, (nLower + nUpper) / 2);
                    MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    // Merge after both halves; midpoint + 1 is where the right half begins.
                    MergeDownSortMerge(keys, keysBuffer, values, valuesBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merges keys[nLower..nMiddle-1] and keys[nMiddle..nUpper] with values in lockstep, using
        /// GE to decide each step.
        /// </summary>
        private static void MergeDownSortMerge(
            int[] keys, int[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                // Left taken whenever GE(left, right) holds, so elements GE accepts in either
                // order keep their input order.
                if (GE(keys[l], keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    valuesBuffer[b] = values[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    valuesBuffer[b] = values[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            // At most one of the tail loops runs, appending the unexhausted run as is.
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                valuesBuffer[b] = values[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                valuesBuffer[b] = values[r];
                r = r + 1;
                b = b + 1;
            }
            // Copy back of nUpper - nLower + 1 keys and values.
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                values[l] = valuesBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Keys-only int entry for the MergeDown family; zero- and one-element arrays give ranges
        /// the recursion skips.
        /// </summary>
        private static void MergeDownSort(int[] keys)
        {
            int[] keysBuffer = new int[keys.Length];
            MergeDownSortInternal(keys, keysBuffer, 0, keys.Length - 1);
        }
        /// <summary>
        /// Int keys-only recursion using LT in the two-element case.
        /// </summary>
        private static void MergeDownSortInternal(int[] keys, int[] keysBuffer, int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                if (LT(keys[nLower], keys[nUpper]))
                {
                    int tmpi = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = tmpi;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeDownSortInternal(keys, keysBuffer, nLower, (nLower + nUpper) / 2);
                    MergeDownSortInternal(keys, keysBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    MergeDownSortMerge(keys, keysBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merges two int runs with GE and writes them back over nLower..nUpper; keysBuffer is
        /// filled from index 0.
        /// </summary>
        private static void MergeDownSortMerge(int[] keys, int[] keysBuffer, int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                if (GE(keys[l], keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                r = r + 1;
                b = b + 1;
            }
            // Writes the merged run back into keys.
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Double keys with values in the MergeDown family: length check, one pair of buffers, full
        /// range 0..Length-1.
        /// </summary>
        private static void MergeDownSort(double[] keys, int[] values)
        {
            if (keys.Length != values.Length)
            {
                throw new Exception("The length of keys and values must be the same.");
            }
            double[] keysBuffer = new double[keys.Length];
            int[] valuesBuffer = new int[values.Length];
            MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, 0, keys.Length - 1);
        }
        private static void MergeDownSortInternal(
            double[] keys, double[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                // LT on the two doubles decides the swap; values follow.
                if (LT(keys[nLower], keys[nUpper]))
                {
                    double tmpd = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = tmpd;
                    int tmpi = values[nLower];
                    values[nLower] = values[nUpper];
                    values[nUpper] = tmpi;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, nLower, (nLower + nUpper) / 2);
                    MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    MergeDownSortMerge(keys, keysBuffer, values, valuesBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merge for double keys with values, using GE.
        /// </summary>
        private static void MergeDownSortMerge(
            double[] keys, double[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                // Left run first whenever GE holds.
                if (GE(keys[l], keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    valuesBuffer[b] = values[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    valuesBuffer[b] = values[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                valuesBuffer[b] = values[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                valuesBuffer[b] = values[r];
                r = r + 1;
                b = b + 1;
            }
            // Copies both buffers back.
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                values[l] = valuesBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Keys-only double entry for the MergeDown family.
        /// </summary>
        private static void MergeDownSort(double[] keys)
        {
            double[] keysBuffer = new double[keys.Length];
            MergeDownSortInternal(keys, keysBuffer, 0, keys.Length - 1);
        }
        /// <summary>
        /// Direct swap when LT holds on two elements, otherwise split, recurse and merge.
        /// </summary>
        private static void MergeDownSortInternal(double[] keys, double[] keysBuffer, int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                if (LT(keys[nLower], keys[nUpper]))
                {
                    double tmpd = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = tmpd;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeDownSortInternal(keys, keysBuffer, nLower, (nLower + nUpper) / 2);
                    MergeDownSortInternal(keys, keysBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    MergeDownSortMerge(keys, keysBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merges two double runs, taking the left element when GE holds.
        /// </summary>
        private static void MergeDownSortMerge(double[] keys, double[] keysBuffer, int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                if (GE(keys[l], keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                r = r + 1;
                b = b + 1;
            }
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Char keys with values in the MergeDown family; the methods below cast chars to int
        /// before LT and GE.
        /// </summary>
        private static void MergeDownSort(char[] keys, int[] values)
        {
            if (keys.Length != values.Length)
            {
                throw new Exception("The length of keys and values must be the same.");
            }
            char[] keysBuffer = new char[keys.Length];
            int[] valuesBuffer = new int[values.Length];
            MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, 0, keys.Length - 1);
        }
        private static void MergeDownSortInternal(
            char[] keys, char[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                // Code values are compared: for 'a' and 'b', LT receives 97 and 98.
                if (LT((int)keys[nLower], (int)keys[nUpper]))
                {
                    char tmpd = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = tmpd;
                    int tmpi = values[nLower];
                    values[nLower] = values[nUpper];
                    values[nUpper] = tmpi;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, nLower, (nLower + nUpper) / 2);
                    MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    MergeDownSortMerge(keys, keysBuffer, values, valuesBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merge for char keys with values moved in lockstep.
        /// </summary>
        private static void MergeDownSortMerge(
            char[] keys, char[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                // GE on the int code values picks the left element.
                if (GE((int)keys[l], (int)keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    valuesBuffer[b] = values[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    valuesBuffer[b] = values[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                valuesBuffer[b] = values[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                valuesBuffer[b] = values[r];
                r = r + 1;
                b = b + 1;
            }
            // Copy back of keys and values.
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                values[l] = valuesBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Keys-only char entry in the MergeDown family.
        /// </summary>
        private static void MergeDownSort(char[] keys)
        {
            char[] keysBuffer = new char[keys.Length];
            MergeDownSortInternal(keys, keysBuffer, 0, keys.Length - 1);
        }
        /// <summary>
        /// Char keys-only recursion with int casts in the comparison.
        /// </summary>
        private static void MergeDownSortInternal(char[] keys, char[] keysBuffer, int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                if (LT((int)keys[nLower], (int)keys[nUpper]))
                {
                    char tmpd = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = tmpd;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeDownSortInternal(keys, keysBuffer, nLower, (nLower + nUpper) / 2);
                    MergeDownSortInternal(keys, keysBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    MergeDownSortMerge(keys, keysBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merges two char runs through keysBuffer using GE on code values.
        /// </summary>
        private static void MergeDownSortMerge(char[] keys, char[] keysBuffer, int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                if (GE((int)keys[l], (int)keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                r = r + 1;
                b = b + 1;
            }
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Bool keys with values in the MergeDown family; LT and GE take the bool keys directly.
        /// </summary>
        private static void MergeDownSort(bool[] keys, int[] values)
        {
            if (keys.Length != values.Length)
            {
                throw new Exception("The length of keys and values must be the same.");
            }
            bool[] keysBuffer = new bool[keys.Length];
            int[] valuesBuffer = new int[values.Length];
            MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, 0, keys.Length - 1);
        }
        private static void MergeDownSortInternal(
            bool[] keys, bool[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                // Keys and values are swapped together when LT holds.
                if (LT(keys[nLower], keys[nUpper]))
                {
                    bool tmpd = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = tmpd;
                    int tmpi = values[nLower];
                    values[nLower] = values[nUpper];
                    values[nUpper] = tmpi;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, nLower, (nLower + nUpper) / 2);
                    MergeDownSortInternal(keys, keysBuffer, values, valuesBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    MergeDownSortMerge(keys, keysBuffer, values, valuesBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }
        /// <summary>
        /// Merge for bool keys with values, using GE.
        /// </summary>
        private static void MergeDownSortMerge(
            bool[] keys, bool[] keysBuffer,
            int[] values, int[] valuesBuffer,
            int nLower, int nMiddle, int nUpper)
        {
            int m = 0;
            int b = 0;
            int l = nLower;
            int r = nMiddle;
            while (l < nMiddle && r <= nUpper)
            {
                // Left element and its value first whenever GE holds.
                if (GE(keys[l], keys[r]))
                {
                    keysBuffer[b] = keys[l];
                    valuesBuffer[b] = values[l];
                    l = l + 1;
                }
                else
                {
                    keysBuffer[b] = keys[r];
                    valuesBuffer[b] = values[r];
                    r = r + 1;
                }
                b = b + 1;
            }
            while (l < nMiddle)
            {
                keysBuffer[b] = keys[l];
                valuesBuffer[b] = values[l];
                l = l + 1;
                b = b + 1;
            }
            while (r <= nUpper)
            {
                keysBuffer[b] = keys[r];
                valuesBuffer[b] = values[r];
                r = r + 1;
                b = b + 1;
            }
            // Restores both arrays from their buffers.
            l = nLower;
            m = 0;
            while (l <= nUpper)
            {
                keys[l] = keysBuffer[m];
                values[l] = valuesBuffer[m];
                l = l + 1;
                m = m + 1;
            }
        }
        /// <summary>
        /// Keys-only bool entry in the MergeDown family.
        /// </summary>
        private static void MergeDownSort(bool[] keys)
        {
            bool[] keysBuffer = new bool[keys.Length];
            MergeDownSortInternal(keys, keysBuffer, 0, keys.Length - 1);
        }
        /// <summary>
        /// Bool keys-only recursion; two elements are swapped when LT holds, longer ranges are
        /// split and merged.
        /// </summary>
        private static void MergeDownSortInternal(bool[] keys, bool[] keysBuffer, int nLower, int nUpper)
        {
            if (nUpper - nLower == 1)
            {
                if (LT(keys[nLower], keys[nUpper]))
                {
                    bool tmpd = keys[nLower];
                    keys[nLower] = keys[nUpper];
                    keys[nUpper] = tmpd;
                }
            }
            else
            {
                if (nUpper - nLower > 1)
                {
                    MergeDownSortInternal(keys, keysBuffer, nLower, (nLower + nUpper) / 2);
                    MergeDownSortInternal(keys, keysBuffer, ((nLower + nUpper) / 2) + 1, nUpper);
                    // Called only after both halves are done, with the right half starting at
                    // midpoint + 1.
                    MergeDownSortMerge(keys, keysBuffer, nLower, ((nLower + nUpper) / 2) + 1, nUpper);
                }
            }
        }

    }
}
