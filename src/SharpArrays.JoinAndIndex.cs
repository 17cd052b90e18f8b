/*
 * Builds new arrays by gluing scalars, vectors and rectangular matrices of string, bool and object
 * together, and reads elements out of int, double, string and bool arrays by one-based position.
 * Each Join or JoinFirst overload that takes a matrix uses the two counts GetMatBounds writes out
 * as row and column sizes, checks that the shared dimension agrees, allocates a fresh result and
 * copies into it, so the inputs are never written. Join on a matrix adds columns, while JoinFirst
 * on a matrix adds rows; the vector-only JoinFirst overloads forward to Join. The array Index
 * overloads treat every caller position as one-based and subtract one before each array access,
 * and a null index vector is replaced by the result of Range over the matching dimension.
 */
namespace Garvirel {
    using System;
    using System.Windows.Forms;
    ///<summary>
    ///The SharpArrays class provides Matlab like matrix handling.
    ///</summary>
    sealed partial class SharpArrays {
        /// <summary>
        /// Prepends a as a new first column. Example: a = {"x","y"} with a 2x3 b gives a 2x4 result
        /// whose column 0 holds x and y and whose columns 1 to 3 hold b. The length check runs
        /// before any allocation, and it throws a plain Exception, so a catch for ArgumentException
        /// will not see it.
        /// </summary>
        public static string[,] Join(string[] a, string[,] b) {
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (a.Length != rowB) { throw new Exception("The length of a must match the number of rows in b."); }
            // colsB now counts output columns, so the copy loop below runs j from 1 and reads b at
            // j - 1, shifting every source column one place right.
            colsB++;
            string[,] tmp = new string[rowB, colsB];
            for (int i = 0; i < rowB; i++) { tmp[i, 0] = a[i]; }
            for (int i = 0; i < rowB; i++) { for (int j = 1; j < colsB; j++) { tmp[i, j] = b[i, j - 1]; } }
            return tmp;
        }
        /// <summary>
        /// Appends the scalar b as a new last column, repeated in every row. If a has zero rows the
        /// result gains a column but has no cells, so b is stored nowhere.
        /// </summary>
        public static string[,] Join(string[,] a, string b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            string[,] tmp = new string[rowA, colsA + 1];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            // colsA is the index of the new column, because the original columns occupy 0 to colsA
            // - 1.
            for (int i = 0; i < rowA; i++) { tmp[i, colsA] = b; }
            return tmp;
        }
        /// <summary>
        /// Appends vector b as a new last column, with b[i] going to row i; b must have exactly one
        /// entry per row of a.
        /// </summary>
        public static string[,] Join(string[,] a, string[] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            if (b.Length != rowA) { throw new Exception("The length of b must match the number of rows in a."); }
            string[,] tmp = new string[rowA, colsA + 1];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < rowA; i++) { tmp[i, colsA] = b[i]; }
            return tmp;
        }
        /// <summary>
        /// Concatenates two flat vectors end to end: a of length 2 and b of length 3 give 5
        /// entries, with b starting at index 2. Either input may be empty, but a null input throws
        /// when its Length is read.
        /// </summary>
        public static string[] Join(string[] a, string[] b) {
            string[] c = new string[a.Length + b.Length];
            int i = 0;
            for (i = 0; i < a.Length; i++) { c[i] = a[i]; }
            // length is the offset of b inside c, so b[0] lands right after the last element of a.
            int length = a.Length;
            for (int j = 0; j < b.Length; j++) { c[j + length] = b[j]; }
            return c;
        }
        /// <summary>
        /// Concatenates at the outer level only: c receives the same inner array references as a
        /// and b, so writing into a row of the result also changes that row in the input.
        /// </summary>
        public static string[][] Join(string[][] a, string[][] b) {
            string[][] c = new string[a.Length + b.Length][];
            int i = 0;
            for (i = 0; i < a.Length; i++) { c[i] = a[i]; }
            int length = a.Length;
            for (int j = 0; j < b.Length; j++) { c[j + length] = b[j]; }
            return c;
        }
        /// <summary>
        /// Places b to the right of a. Only the row counts must agree; a 2x1 and a 2x3 give a 2x4
        /// result with b starting at column colsA.
        /// </summary>
        public static string[,] Join(string[,] a, string[,] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (rowA != rowB) { throw new Exception("The number of rows in a and b must match."); }
            string[,] tmp = new string[rowA, colsA + colsB];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            // This loop runs over rowB, which the check above guarantees equals rowA, and offsets
            // each column of b by colsA.
            for (int i = 0; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i, colsA + j] = b[i, j]; } }
            return tmp;
        }
        /// <summary>
        /// Delegates to the Join overload that takes a scalar first, so placement is decided there.
        /// </summary>
        public static string[] JoinFirst(string a, string[] b) { return Join(a, b); }
        /// <summary>
        /// Prepends a as a new top row repeated across every column. Example: b is 2x3, so rowB
        /// becomes 3, row 0 is a, a, a, and b's rows move to rows 1 and 2. If b has zero columns
        /// the extra row is empty and a is not stored.
        /// </summary>
        public static string[,] JoinFirst(string a, string[,] b) {
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            rowB++;
            string[,] tmp = new string[rowB, colsB];
            for (int i = 0; i < colsB; i++) { tmp[0, i] = a; }
            // Source row i - 1 fills output row i, which is why this loop starts at 1.
            for (int i = 1; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i, j] = b[i - 1, j]; } }
            return tmp;
        }
        /// <summary>
        /// Forwards to the matching Join overload; with a vector there is no row or column choice
        /// to make.
        /// </summary>
        public static string[] JoinFirst(string[] a, string b) { return Join(a, b); }
        /// <summary>
        /// Same result as Join(string[], string[]): a followed by b.
        /// </summary>
        public static string[] JoinFirst(string[] a, string[] b) { return Join(a, b); }
        /// <summary>
        /// Puts a on top of b as a new first row; a must supply one value per column of b, so a
        /// length-3 vector fits any matrix with 3 columns whatever its row count.
        /// </summary>
        public static string[,] JoinFirst(string[] a, string[,] b) {
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (a.Length != colsB) { throw new Exception("The length of a must match the number of columns in b."); }
            rowB++;
            string[,] tmp = new string[rowB, colsB];
            for (int i = 0; i < colsB; i++) { tmp[0, i] = a[i]; }
            for (int i = 1; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i, j] = b[i - 1, j]; } }
            return tmp;
        }
        /// <summary>
        /// Appends b as a new bottom row at index rowA, repeated across every column; a 2x3 a gives
        /// a 3x3 result.
        /// </summary>
        public static string[,] JoinFirst(string[,] a, string b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            string[,] tmp = new string[rowA + 1, colsA];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < colsA; i++) { tmp[rowA, i] = b; }
            return tmp;
        }
        /// <summary>
        /// Appends vector b as a new bottom row with b[i] in column i, so b.Length must equal the
        /// column count of a.
        /// </summary>
        public static string[,] JoinFirst(string[,] a, string[] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            if (b.Length != colsA) { throw new Exception("The length of b must match the number of columns in a."); }
            string[,] tmp = new string[rowA + 1, colsA];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < colsA; i++) { tmp[rowA, i] = b[i]; }
            return tmp;
        }
        /// <summary>
        /// Stacks b below a. Only the column counts must agree; a 1x3 and a 2x3 give a 3x3 result
        /// in which b's row 0 becomes output row 1.
        /// </summary>
        public static string[,] JoinFirst(string[,] a, string[,] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (colsA != colsB) { throw new Exception("The number of columns in a and b must match."); }
            string[,] tmp = new string[rowA + rowB, colsA];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i + rowA, j] = b[i, j]; } }
            return tmp;
        }
        /// <summary>
        /// Builds a two-element vector with a at index 0 and b at index 1.
        /// </summary>
        public static bool[] Join(bool a, bool b) {
            bool[] tmp = new bool[2];
            tmp[0] = a;
            tmp[1] = b;
            return tmp;
        }
        /// <summary>
        /// Appends b after every element of a; tmp.Length - 1 is the one slot just past the copied
        /// range.
        /// </summary>
        public static bool[] Join(bool[] a, bool b) {
            bool[] tmp = new bool[a.Length + 1];
            for (int i = 0; i < a.Length; i++) { tmp[i] = a[i]; }
            tmp[tmp.Length - 1] = b;
            return tmp;
        }
        /// <summary>
        /// Prepends a, moving every element of b up by one index.
        /// </summary>
        public static bool[] Join(bool a, bool[] b) {
            bool[] tmp = new bool[b.Length + 1];
            tmp[0] = a;
            for (int i = 0; i < b.Length; i++) { tmp[i + 1] = b[i]; }
            return tmp;
        }
        /// <summary>
        /// a fills a new column 0 in every row, and each column of b shifts one place right.
        /// </summary>
        public static bool[,] Join(bool a, bool[,] b) {
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            colsB++;
            bool[,] tmp = new bool[rowB, colsB];
            for (int i = 0; i < rowB; i++) { tmp[i, 0] = a; }
            for (int i = 0; i < rowB; i++) { for (int j = 1; j < colsB; j++) { tmp[i, j] = b[i, j - 1]; } }
            return tmp;
        }
        /// <summary>
        /// a becomes the new first column; one entry per row of b is required and is checked before
        /// allocating.
        /// </summary>
        public static bool[,] Join(bool[] a, bool[,] b) {
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (a.Length != rowB) { throw new Exception("The length of a must match the number of rows in b."); }
            colsB++;
            bool[,] tmp = new bool[rowB, colsB];
            for (int i = 0; i < rowB; i++) { tmp[i, 0] = a[i]; }
            for (int i = 0; i < rowB; i++) { for (int j = 1; j < colsB; j++) { tmp[i, j] = b[i, j - 1]; } }
            return tmp;
        }
        /// <summary>
        /// Appends b as a last column, repeated down every row.
        /// </summary>
        public static bool[,] Join(bool[,] a, bool b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            bool[,] tmp = new bool[rowA, colsA + 1];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < rowA; i++) { tmp[i, colsA] = b; }
            return tmp;
        }
        /// <summary>
        /// Appends vector b as the last column with b[i] in row i, after checking there is one
        /// entry per row.
        /// </summary>
        public static bool[,] Join(bool[,] a, bool[] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            if (b.Length != rowA) { throw new Exception("The length of b must match the number of rows in a."); }
            bool[,] tmp = new bool[rowA, colsA + 1];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < rowA; i++) { tmp[i, colsA] = b[i]; }
            return tmp;
        }
        /// <summary>
        /// Concatenates two bool vectors: a fills indices 0 to a.Length - 1 and b follows.
        /// </summary>
        public static bool[] Join(bool[] a, bool[] b) {
            bool[] c = new bool[a.Length + b.Length];
            int i = 0;
            for (i = 0; i < a.Length; i++) { c[i] = a[i]; }
            int length = a.Length;
            for (int j = 0; j < b.Length; j++) { c[j + length] = b[j]; }
            return c;
        }
        /// <summary>
        /// Outer-level concatenation only; the inner bool arrays are shared with a and b, not
        /// copied.
        /// </summary>
        public static bool[][] Join(bool[][] a, bool[][] b) {
            bool[][] c = new bool[a.Length + b.Length][];
            int i = 0;
            for (i = 0; i < a.Length; i++) { c[i] = a[i]; }
            int length = a.Length;
            for (int j = 0; j < b.Length; j++) { c[j + length] = b[j]; }
            return c;
        }
        /// <summary>
        /// Places b to the right of a; the row counts must match, and b's columns start at index
        /// colsA.
        /// </summary>
        public static bool[,] Join(bool[,] a, bool[,] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (rowA != rowB) { throw new Exception("The number of rows in a and b must match."); }
            bool[,] tmp = new bool[rowA, colsA + colsB];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i, colsA + j] = b[i, j]; } }
            return tmp;
        }
        /// <summary>
        /// Both forward to Join, which builds {a, b} or prepends a to b.
        /// </summary>
        public static bool[] JoinFirst(bool a, bool b) { return Join(a, b); }
        public static bool[] JoinFirst(bool a, bool[] b) { return Join(a, b); }
        /// <summary>
        /// a becomes a new top row repeated over all columns, and b's rows shift down by one.
        /// </summary>
        public static bool[,] JoinFirst(bool a, bool[,] b) {
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            rowB++;
            bool[,] tmp = new bool[rowB, colsB];
            for (int i = 0; i < colsB; i++) { tmp[0, i] = a; }
            for (int i = 1; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i, j] = b[i - 1, j]; } }
            return tmp;
        }
        /// <summary>
        /// Both forward to Join for plain vector concatenation.
        /// </summary>
        public static bool[] JoinFirst(bool[] a, bool b) { return Join(a, b); }
        public static bool[] JoinFirst(bool[] a, bool[] b) { return Join(a, b); }
        /// <summary>
        /// a becomes the new top row; its length must equal the column count of b.
        /// </summary>
        public static bool[,] JoinFirst(bool[] a, bool[,] b) {
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (a.Length != colsB) { throw new Exception("The length of a must match the number of columns in b."); }
            rowB++;
            bool[,] tmp = new bool[rowB, colsB];
            for (int i = 0; i < colsB; i++) { tmp[0, i] = a[i]; }
            for (int i = 1; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i, j] = b[i - 1, j]; } }
            return tmp;
        }
        /// <summary>
        /// Appends b as a new bottom row at index rowA, repeated across all columns.
        /// </summary>
        public static bool[,] JoinFirst(bool[,] a, bool b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            bool[,] tmp = new bool[rowA + 1, colsA];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < colsA; i++) { tmp[rowA, i] = b; }
            return tmp;
        }
        /// <summary>
        /// Appends vector b as the bottom row; b.Length must match the column count of a.
        /// </summary>
        public static bool[,] JoinFirst(bool[,] a, bool[] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            if (b.Length != colsA) { throw new Exception("The length of b must match the number of columns in a."); }
            bool[,] tmp = new bool[rowA + 1, colsA];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < colsA; i++) { tmp[rowA, i] = b[i]; }
            return tmp;
        }
        /// <summary>
        /// Stacks b beneath a after checking that the column counts agree; output row i + rowA
        /// holds b's row i.
        /// </summary>
        public static bool[,] JoinFirst(bool[,] a, bool[,] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (colsA != colsB) { throw new Exception("The number of columns in a and b must match."); }
            bool[,] tmp = new bool[rowA + rowB, colsA];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i + rowA, j] = b[i, j]; } }
            return tmp;
        }
        /// <summary>
        /// Puts a and b into a two-element object array. Only references are stored, so mutable
        /// objects stay shared with the caller, and value-type arguments are boxed.
        /// </summary>
        public static object[] Join(object a, object b) {
            object[] tmp = new object[2];
            tmp[0] = a;
            tmp[1] = b;
            return tmp;
        }
        /// <summary>
        /// Appends b after the elements of a; references are copied, not the objects they point to.
        /// </summary>
        public static object[] Join(object[] a, object b) {
            object[] tmp = new object[a.Length + 1];
            for (int i = 0; i < a.Length; i++) { tmp[i] = a[i]; }
            tmp[tmp.Length - 1] = b;
            return tmp;
        }
        /// <summary>
        /// Prepends a; every element of b moves up one index.
        /// </summary>
        public static object[] Join(object a, object[] b) {
            object[] tmp = new object[b.Length + 1];
            tmp[0] = a;
            for (int i = 0; i < b.Length; i++) { tmp[i + 1] = b[i]; }
            return tmp;
        }
        /// <summary>
        /// a is placed in a new column 0 of every row, so all rows refer to the same object a.
        /// </summary>
        public static object[,] Join(object a, object[,] b) {
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            colsB++;
            object[,] tmp = new object[rowB, colsB];
            for (int i = 0; i < rowB; i++) { tmp[i, 0] = a; }
            for (int i = 0; i < rowB; i++) { for (int j = 1; j < colsB; j++) { tmp[i, j] = b[i, j - 1]; } }
            return tmp;
        }
        /// <summary>
        /// a becomes the new first column; a.Length must equal the row count of b.
        /// </summary>
        public static object[,] Join(object[] a, object[,] b) {
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (a.Length != rowB) { throw new Exception("The length of a must match the number of rows in b."); }
            colsB++;
            object[,] tmp = new object[rowB, colsB];
            for (int i = 0; i < rowB; i++) { tmp[i, 0] = a[i]; }
            for (int i = 0; i < rowB; i++) { for (int j = 1; j < colsB; j++) { tmp[i, j] = b[i, j - 1]; } }
            return tmp;
        }
        /// <summary>
        /// Appends b as the last column in every row, each cell referring to the same object.
        /// </summary>
        public static object[,] Join(object[,] a, object b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            object[,] tmp = new object[rowA, colsA + 1];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < rowA; i++) { tmp[i, colsA] = b; }
            return tmp;
        }
        /// <summary>
        /// Appends vector b as the last column, b[i] in row i, after checking there is one entry
        /// per row.
        /// </summary>
        public static object[,] Join(object[,] a, object[] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            if (b.Length != rowA) { throw new Exception("The length of b must match the number of rows in a."); }
            object[,] tmp = new object[rowA, colsA + 1];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < rowA; i++) { tmp[i, colsA] = b[i]; }
            return tmp;
        }
        /// <summary>
        /// Concatenates two object vectors end to end, keeping the element references.
        /// </summary>
        public static object[] Join(object[] a, object[] b) {
            object[] c = new object[a.Length + b.Length];
            int i = 0;
            for (i = 0; i < a.Length; i++) { c[i] = a[i]; }
            int length = a.Length;
            for (int j = 0; j < b.Length; j++) { c[j + length] = b[j]; }
            return c;
        }
        /// <summary>
        /// Outer-level concatenation; the inner arrays are shared with the inputs.
        /// </summary>
        public static object[][] Join(object[][] a, object[][] b) {
            object[][] c = new object[a.Length + b.Length][];
            int i = 0;
            for (i = 0; i < a.Length; i++) { c[i] = a[i]; }
            int length = a.Length;
            for (int j = 0; j < b.Length; j++) { c[j + length] = b[j]; }
            return c;
        }
        /// <summary>
        /// Places b to the right of a once the row counts agree; a 3x2 and a 3x1 give a 3x3 result.
        /// </summary>
        public static object[,] Join(object[,] a, object[,] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (rowA != rowB) { throw new Exception("The number of rows in a and b must match."); }
            object[,] tmp = new object[rowA, colsA + colsB];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i, colsA + j] = b[i, j]; } }
            return tmp;
        }
        /// <summary>
        /// Both forward to Join.
        /// </summary>
        public static object[] JoinFirst(object a, object b) { return Join(a, b); }
        public static object[] JoinFirst(object a, object[] b) { return Join(a, b); }
        /// <summary>
        /// a fills a new top row across every column, and b's rows shift down by one.
        /// </summary>
        public static object[,] JoinFirst(object a, object[,] b) {
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            rowB++;
            object[,] tmp = new object[rowB, colsB];
            for (int i = 0; i < colsB; i++) { tmp[0, i] = a; }
            for (int i = 1; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i, j] = b[i - 1, j]; } }
            return tmp;
        }
        /// <summary>
        /// Both forward to Join for vector concatenation.
        /// </summary>
        public static object[] JoinFirst(object[] a, object b) { return Join(a, b); }
        public static object[] JoinFirst(object[] a, object[] b) { return Join(a, b); }
        /// <summary>
        /// a becomes the new top row, one entry per column of b.
        /// </summary>
        public static object[,] JoinFirst(object[] a, object[,] b) {
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (a.Length != colsB) { throw new Exception("The length of a must match the number of columns in b."); }
            rowB++;
            object[,] tmp = new object[rowB, colsB];
            for (int i = 0; i < colsB; i++) { tmp[0, i] = a[i]; }
            for (int i = 1; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i, j] = b[i - 1, j]; } }
            return tmp;
        }
        /// <summary>
        /// Appends b as a new bottom row repeated in each column.
        /// </summary>
        public static object[,] JoinFirst(object[,] a, object b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            object[,] tmp = new object[rowA + 1, colsA];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < colsA; i++) { tmp[rowA, i] = b; }
            return tmp;
        }
        /// <summary>
        /// Appends vector b as the bottom row after checking that b.Length equals the column count
        /// of a.
        /// </summary>
        public static object[,] JoinFirst(object[,] a, object[] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            if (b.Length != colsA) { throw new Exception("The length of b must match the number of columns in a."); }
            object[,] tmp = new object[rowA + 1, colsA];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < colsA; i++) { tmp[rowA, i] = b[i]; }
            return tmp;
        }
        /// <summary>
        /// Stacks b below a; the column counts must match, and b's row i lands at row i + rowA.
        /// </summary>
        public static object[,] JoinFirst(object[,] a, object[,] b) {
            int rowA; int colsA; GetMatBounds(a, out rowA, out colsA);
            int rowB; int colsB; GetMatBounds(b, out rowB, out colsB);
            if (colsA != colsB) { throw new Exception("The number of columns in a and b must match."); }
            object[,] tmp = new object[rowA + rowB, colsA];
            for (int i = 0; i < rowA; i++) { for (int j = 0; j < colsA; j++) { tmp[i, j] = a[i, j]; } }
            for (int i = 0; i < rowB; i++) { for (int j = 0; j < colsB; j++) { tmp[i + rowA, j] = b[i, j]; } }
            return tmp;
        }
        /// <summary>
        /// Treats a scalar as a one-element vector: only position 1 is accepted, any other value
        /// throws, and the value comes back unchanged.
        /// </summary>
        public static int Index(int data, int position) {
            if (position != 1) { throw new Exception("Position must equal " + (1).ToString(System.Globalization.CultureInfo.CurrentCulture)); }
            return data;
        }
        /// <summary>
        /// One-based lookup with no check of its own: position 1 reads data[0], and position 0 or
        /// anything past data.Length makes the array access throw IndexOutOfRangeException.
        /// </summary>
        public static int Index(int[] data, int position) { return data[position - 1]; }
        /// <summary>
        /// Gathers data at each one-based position in order, so duplicates repeat values: position
        /// {3, 1, 3} on {10, 20, 30} gives {30, 10, 30}. A null position is replaced by
        /// Range(data.Length), and out-of-range entries throw from the array access.
        /// </summary>
        public static int[] Index(int[] data, int[] position) {
            if (position == null) { position = Range(data.Length); }
            int[] temp = new int[position.Length];
            for (int i = 0; i < position.Length; i++) { temp[i] = data[position[i] - 1]; }
            return temp;
        }
        /// <summary>
        /// Returns a matrix shaped like position whose cells are data looked up at each one-based
        /// entry; position {{1,2},{2,1}} on {7,8} gives {{7,8},{8,7}}.
        /// </summary>
        public static int[,] Index(int[] data, int[,] position) {
            int row; int col; GetMatBounds(position, out row, out col);
            int[,] temp = new int[row, col];
            for (int y = 0; y < row; y++) { for (int x = 0; x < col; x++) { temp[y, x] = data[position[y, x] - 1]; } }
            return temp;
        }
        /// <summary>
        /// Reads a single cell after an explicit range check. The bound r + 1 - 1 equals r, so
        /// valid rows are 1 to r and valid columns 1 to c; a 2x3 matrix accepts row 2, col 3 and
        /// reads data[1, 2].
        /// </summary>
        public static int Index(int[,] data, int row, int col) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (row < 1 || row > r + 1 - 1 || col < 1 || col > c + 1 - 1) { throw new Exception("Either row or col is outside the bounds of data"); }
            return data[row - 1, col - 1];
        }
        /// <summary>
        /// Reads one column at the given one-based rows, with a null rows replaced by Range(r). col
        /// is checked once up front, but each row is checked inside the loop, so a bad row throws
        /// partway and the partly filled result is discarded.
        /// </summary>
        public static int[] Index(int[,] data, int[] rows, int col) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (rows == null) { rows = Range(r); }
            if (col < 1 || col > c + 1 - 1) { throw new Exception("col is outside the bounds of data"); }
            int[] temp = new int[rows.Length];
            for (int i = 0; i < rows.Length; i++) {
                int row = rows[i];
                if (row < 1 || row > r + 1 - 1) { throw new Exception("An element of rows is outside the bounds of data"); }
                temp[i] = data[row - 1, col - 1];
            }
            return temp;
        }
        /// <summary>
        /// Reads scattered cells, each given as a one-based {row, col} pair: {{1,1},{2,3}} reads
        /// data[0,0] and then data[1,2]. A null list gives an empty result, a pair of the wrong
        /// length throws, and a null pair throws when its Length is read. There is no explicit
        /// bounds check, so an out-of-range pair fails in the array access.
        /// </summary>
        public static int[] Index(int[,] data, int[][] indexes) {
            if (indexes == null) { return new int[0]; }
            int[] temp = new int[indexes.Length];
            for (int i = 0; i < indexes.Length; i++) {
                int[] index = indexes[i];
                if (index.Length != 2) { throw new Exception("All indexes must be 2 element vectors."); }
                temp[i] = data[index[0] - 1, index[1] - 1];
            }
            return temp;
        }
        /// <summary>
        /// Reads one row at the given one-based columns, with a null cols replaced by Range(c). The
        /// row is checked once and each column inside the loop.
        /// </summary>
        public static int[] Index(int[,] data, int row, int[] cols) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (cols == null) { cols = Range(c); }
            if (row < 1 || row > r + 1 - 1) { throw new Exception("row is outside the bounds of data"); }
            int[] temp = new int[cols.Length];
            for (int i = 0; i < cols.Length; i++) {
                int col = cols[i];
                if (col < 1 || col > c + 1 - 1) { throw new Exception("An element of cols is outside the bounds of data"); }
                temp[i] = data[row - 1, col - 1];
            }
            return temp;
        }
        /// <summary>
        /// Extracts the submatrix at the crossing of rows and cols, in the order given. Both
        /// vectors are validated completely before any copying, so an invalid index throws before
        /// data is read. Example: rows {2,1} and cols {3} on a 2x3 matrix give a 2x1 result holding
        /// data[1,2] and then data[0,2].
        /// </summary>
        public static int[,] Index(int[,] data, int[] rows, int[] cols) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (rows == null) { rows = Range(r); }
            if (cols == null) { cols = Range(c); }
            // temp is sized from the index vectors, not from data, so repeated indexes can make
            // the result larger than data, and reordered indexes shuffle it.
            int[,] temp = new int[rows.Length, cols.Length];
            for (int i = 0; i < rows.Length; i++) {
                if (rows[i] < 1 || rows[i] > r + 1 - 1) { throw new Exception("An element of rows is outside the bounds of data"); }
            }
            for (int i = 0; i < cols.Length; i++) {
                if (cols[i] < 1 || cols[i] > c + 1 - 1) { throw new Exception("An element of cols is outside the bounds of data"); }
            }
            for (int y = 0; y < rows.Length; y++) { for (int x = 0; x < cols.Length; x++) { temp[y, x] = data[rows[y] - 1, cols[x] - 1]; } }
            return temp;
        }
        /// <summary>
        /// Only position 1 is valid, and it returns data itself.
        /// </summary>
        public static double Index(double data, int position) {
            if (position != 1) { throw new Exception("Position must equal " + (1).ToString(System.Globalization.CultureInfo.CurrentCulture)); }
            return data;
        }
        /// <summary>
        /// No explicit check; positions outside 1 to data.Length throw from the array access.
        /// </summary>
        public static double Index(double[] data, int position) { return data[position - 1]; }
        /// <summary>
        /// Gathers values in the order of position, using Range(data.Length) when position is null.
        /// </summary>
        public static double[] Index(double[] data, int[] position) {
            if (position == null) { position = Range(data.Length); }
            double[] temp = new double[position.Length];
            for (int i = 0; i < position.Length; i++) { temp[i] = data[position[i] - 1]; }
            return temp;
        }
        /// <summary>
        /// The result takes the shape of position, and each cell is data at that one-based entry.
        /// </summary>
        public static double[,] Index(double[] data, int[,] position) {
            int row; int col; GetMatBounds(position, out row, out col);
            double[,] temp = new double[row, col];
            for (int y = 0; y < row; y++) { for (int x = 0; x < col; x++) { temp[y, x] = data[position[y, x] - 1]; } }
            return temp;
        }
        /// <summary>
        /// Checks row in 1 to r and col in 1 to c, then reads the cell one step lower in each
        /// dimension.
        /// </summary>
        public static double Index(double[,] data, int row, int col) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (row < 1 || row > r + 1 - 1 || col < 1 || col > c + 1 - 1) { throw new Exception("Either row or col is outside the bounds of data"); }
            return data[row - 1, col - 1];
        }
        /// <summary>
        /// Reads one column at many rows; each row is validated as it is copied.
        /// </summary>
        public static double[] Index(double[,] data, int[] rows, int col) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (rows == null) { rows = Range(r); }
            if (col < 1 || col > c + 1 - 1) { throw new Exception("col is outside the bounds of data"); }
            double[] temp = new double[rows.Length];
            for (int i = 0; i < rows.Length; i++) {
                int row = rows[i];
                if (row < 1 || row > r + 1 - 1) { throw new Exception("An element of rows is outside the bounds of data"); }
                temp[i] = data[row - 1, col - 1];
            }
            return temp;
        }
        /// <summary>
        /// Each inner array must hold exactly two one-based numbers, row then column; a null list
        /// gives an empty array.
        /// </summary>
        public static double[] Index(double[,] data, int[][] indexes) {
            if (indexes == null) { return new double[0]; }
            double[] temp = new double[indexes.Length];
            for (int i = 0; i < indexes.Length; i++) {
                int[] index = indexes[i];
                if (index.Length != 2) { throw new Exception("All indexes must be 2 element vectors."); }
                temp[i] = data[index[0] - 1, index[1] - 1];
            }
            return temp;
        }
        /// <summary>
        /// Reads one row at many columns. The single-argument row overload relies on this by
        /// passing a null cols, which expands to Range(c).
        /// </summary>
        public static double[] Index(double[,] data, int row, int[] cols) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (cols == null) { cols = Range(c); }
            if (row < 1 || row > r + 1 - 1) { throw new Exception("row is outside the bounds of data"); }
            double[] temp = new double[cols.Length];
            for (int i = 0; i < cols.Length; i++) {
                int col = cols[i];
                if (col < 1 || col > c + 1 - 1) { throw new Exception("An element of cols is outside the bounds of data"); }
                temp[i] = data[row - 1, col - 1];
            }
            return temp;
        }
        /// <summary>
        /// Picks the whole one-based row row.
        /// </summary>
        public static double[] Index(double[,] data, int row) { return Index(data, row, (int[])null); }
        /// <summary>
        /// Submatrix extraction: every row and column index is checked before any element is
        /// copied, and a null vector stands for Range over that dimension.
        /// </summary>
        public static double[,] Index(double[,] data, int[] rows, int[] cols) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (rows == null) { rows = Range(r); }
            if (cols == null) { cols = Range(c); }
            double[,] temp = new double[rows.Length, cols.Length];
            for (int i = 0; i < rows.Length; i++) {
                if (rows[i] < 1 || rows[i] > r + 1 - 1) { throw new Exception("An element of rows is outside the bounds of data"); }
            }
            for (int i = 0; i < cols.Length; i++) {
                if (cols[i] < 1 || cols[i] > c + 1 - 1) { throw new Exception("An element of cols is outside the bounds of data"); }
            }
            for (int y = 0; y < rows.Length; y++) { for (int x = 0; x < cols.Length; x++) { temp[y, x] = data[rows[y] - 1, cols[x] - 1]; } }
            return temp;
        }
        /// <summary>
        /// String lookup by one-based position; out-of-range values throw from the array access.
        /// </summary>
        public static string Index(string[] data, int position) { return data[position - 1]; }
        /// <summary>
        /// Gathers strings by one-based position in the given order; a null position means
        /// Range(data.Length).
        /// </summary>
        public static string[] Index(string[] data, int[] position) {
            if (position == null) { position = Range(data.Length); }
            string[] temp = new string[position.Length];
            for (int i = 0; i < position.Length; i++) { temp[i] = data[position[i] - 1]; }
            return temp;
        }
        /// <summary>
        /// Builds a string matrix shaped like position from data looked up at each one-based entry.
        /// </summary>
        public static string[,] Index(string[] data, int[,] position) {
            int row; int col; GetMatBounds(position, out row, out col);
            string[,] temp = new string[row, col];
            for (int y = 0; y < row; y++) { for (int x = 0; x < col; x++) { temp[y, x] = data[position[y, x] - 1]; } }
            return temp;
        }
        /// <summary>
        /// Reads one cell after checking row in 1 to r and col in 1 to c.
        /// </summary>
        public static string Index(string[,] data, int row, int col) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (row < 1 || row > r + 1 - 1 || col < 1 || col > c + 1 - 1) { throw new Exception("Either row or col is outside the bounds of data"); }
            return data[row - 1, col - 1];
        }
        /// <summary>
        /// Reads column col at each one-based row, validating each row during the copy.
        /// </summary>
        public static string[] Index(string[,] data, int[] rows, int col) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (rows == null) { rows = Range(r); }
            if (col < 1 || col > c + 1 - 1) { throw new Exception("col is outside the bounds of data"); }
            string[] temp = new string[rows.Length];
            for (int i = 0; i < rows.Length; i++) {
                int row = rows[i];
                if (row < 1 || row > r + 1 - 1) { throw new Exception("An element of rows is outside the bounds of data"); }
                temp[i] = data[row - 1, col - 1];
            }
            return temp;
        }
        /// <summary>
        /// Reads cells from one-based {row, col} pairs; a pair whose Length is not 2 throws, and a
        /// null list gives an empty array.
        /// </summary>
        public static string[] Index(string[,] data, int[][] indexes) {
            if (indexes == null) { return new string[0]; }
            string[] temp = new string[indexes.Length];
            for (int i = 0; i < indexes.Length; i++) {
                int[] index = indexes[i];
                if (index.Length != 2) { throw new Exception("All indexes must be 2 element vectors."); }
                temp[i] = data[index[0] - 1, index[1] - 1];
            }
            return temp;
        }
        /// <summary>
        /// Reads row row at each one-based column; the row is checked once and each column as it is
        /// copied.
        /// </summary>
        public static string[] Index(string[,] data, int row, int[] cols) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (cols == null) { cols = Range(c); }
            if (row < 1 || row > r + 1 - 1) { throw new Exception("row is outside the bounds of data"); }
            string[] temp = new string[cols.Length];
            for (int i = 0; i < cols.Length; i++) {
                int col = cols[i];
                if (col < 1 || col > c + 1 - 1) { throw new Exception("An element of cols is outside the bounds of data"); }
                temp[i] = data[row - 1, col - 1];
            }
            return temp;
        }
        /// <summary>
        /// Submatrix in the given row and column order; all indexes are validated before copying
        /// starts.
        /// </summary>
        public static string[,] Index(string[,] data, int[] rows, int[] cols) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (rows == null) { rows = Range(r); }
            if (cols == null) { cols = Range(c); }
            string[,] temp = new string[rows.Length, cols.Length];
            for (int i = 0; i < rows.Length; i++) {
                if (rows[i] < 1 || rows[i] > r + 1 - 1) { throw new Exception("An element of rows is outside the bounds of data"); }
            }
            for (int i = 0; i < cols.Length; i++) {
                if (cols[i] < 1 || cols[i] > c + 1 - 1) { throw new Exception("An element of cols is outside the bounds of data"); }
            }
            for (int y = 0; y < rows.Length; y++) { for (int x = 0; x < cols.Length; x++) { temp[y, x] = data[rows[y] - 1, cols[x] - 1]; } }
            return temp;
        }
        /// <summary>
        /// Treats a bool scalar as a one-element vector; only position 1 is allowed.
        /// </summary>
        public static bool Index(bool data, int position) {
            if (position != 1) { throw new Exception("Position must equal " + (1).ToString(System.Globalization.CultureInfo.CurrentCulture)); }
            return data;
        }
        /// <summary>
        /// One-based bool lookup with no explicit range check.
        /// </summary>
        public static bool Index(bool[] data, int position) { return data[position - 1]; }
        /// <summary>
        /// Gathers bools by one-based position; a null position means Range(data.Length).
        /// </summary>
        public static bool[] Index(bool[] data, int[] position) {
            if (position == null) { position = Range(data.Length); }
            bool[] temp = new bool[position.Length];
            for (int i = 0; i < position.Length; i++) { temp[i] = data[position[i] - 1]; }
            return temp;
        }
        /// <summary>
        /// The result is shaped like position, and each cell is taken from data at that one-based
        /// entry.
        /// </summary>
        public static bool[,] Index(bool[] data, int[,] position) {
            int row; int col; GetMatBounds(position, out row, out col);
            bool[,] temp = new bool[row, col];
            for (int y = 0; y < row; y++) { for (int x = 0; x < col; x++) { temp[y, x] = data[position[y, x] - 1]; } }
            return temp;
        }
        /// <summary>
        /// Checked single-cell read; both indexes must lie in 1 through the size of their
        /// dimension.
        /// </summary>
        public static bool Index(bool[,] data, int row, int col) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (row < 1 || row > r + 1 - 1 || col < 1 || col > c + 1 - 1) { throw new Exception("Either row or col is outside the bounds of data"); }
            return data[row - 1, col - 1];
        }
        /// <summary>
        /// Reads column col at each one-based row, checking each row during the copy.
        /// </summary>
        public static bool[] Index(bool[,] data, int[] rows, int col) {
            int r; int c; GetMatBounds(data, out r, out c);
            if (rows == null) { rows = Range(r); }
            if (col < 1 || col > c + 1 - 1) { throw new Exception("col is outside the bounds of data"); }
            bool[] temp = new bool[rows.Length];
            for (int i = 0; i < rows.Length; i++) {
                int row = rows[i];
                if (row < 1 || row > r + 1 - 1) { throw new Exception("An element of rows is outside the bounds of data"); }
                temp[i] = data[row - 1, col - 1];
            }
            return temp;
        }
        /// <summary>
        /// Reads scattered cells from {row, col} pairs; only the pair length is checked, and the
        /// array access enforces the bounds.
        /// </summary>
        public static bool[] Index(bool[,] data, int[][] indexes) {
            if (indexes == null) { return new bool[0]; }
            bool[] temp = new bool[indexes.Length];
            for (int i = 0; i < indexes.Length; i++) {
                int[] index = indexes[i];
                if (index.Length != 2) { throw new Exception("All indexes must be 2 element vectors."); }
                temp[i] = data[index[0] - 1, index[1] - 1];
            }
            return temp;
        }
    }
}
