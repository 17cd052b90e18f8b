/*
 * Builds bool results by calling EQ on pairs of values and folding the results together with Or.
 * Overloads cover scalars, one-dimensional arrays and two-dimensional arrays of bool, double, int
 * and char, plus string wrappers, and a matching OrNE group is built the same way on NE. A scalar
 * pairs with each element, a vector pairs with a matrix along the matrix rows or columns, and two
 * matrices pair like a matrix product, so a[i,k] meets b[k,j] for each k. Each fold is seeded with
 * Or(false, ...) on the last pair and walks the index down to 0 with no early exit. Shapes come
 * from GetMatBounds, used as rows then columns, and mismatched sizes throw a plain Exception
 * before any result is built.
 */
using System;
using System.Windows.Forms;

namespace Garvirel
{
    /// <summary>
    /// Methods and variables for manipulating arrays and matricies
    /// </summary>
    sealed partial class SharpArrays
    {
        /// <summary>
        /// Treats a as n-by-m and b as o-by-p and requires m == o. The result is n-by-p, and cell
        /// [i,j] folds Or over EQ(a[i,k], b[k,j]) for k from m-1 down to 0, the same index pattern
        /// as a matrix product. For example, a 2x3 a and a 3x4 b give a 2x4 result, and each cell
        /// is built from three pairs.
        /// </summary>
        public static bool[,] OrEQ(double[,] a, double[,] b){ int n, m; GetMatBounds(a, out n, out m); int o, p; GetMatBounds(b, out o, out p); 
            // The shape check runs before allocation. A 2x3 a with a 2x4 b throws because 3 != 2.
            // nn and pp only copy n and p for the loops.
            if(m != o){ throw new Exception("The number of columns in a must match the number of rows in b."); } int nn = n; int pp = p; bool[,] ab = new bool[nn,pp]; 
            // With m == 0 there is nothing to fold and a[i,m-1] would index -1, so this returns an
            // n-by-p all-false array before the loops run.
            if(m == 0){ for(int i = 0; i < nn; i++){ for(int j = 0; j < pp; j++){ ab[i,j] = false; } } return ab; } 
            for(int i = 0; i < nn; i++){ 
                // The seed pair is k = m-1, so a one-column a and one-row b give each cell just
                // Or(false, EQ(a[i,0], b[0,j])).
                for(int j = 0; j < pp; j++){ bool b1 = Or(false,   EQ(a[i,m - 1],b[m - 1,j]));
                    // k runs downward to 0 with no break, so EQ and Or are called for all m pairs
                    // of every cell.
                    for(int k = m - 2; k >= 0; k--){ b1        = Or(b1,EQ(a[i,k]      ,b[k,j]));} 
                    ab[i,j] = b1;
                } 
            } 
            return ab; 
        } 
        /// <summary>
        /// Pairs the single value a with each element of b. An empty b returns false before EQ is
        /// ever called. For b of length 3 the result is Or(Or(Or(false, EQ(a,b[2])), EQ(a,b[1])),
        /// EQ(a,b[0])).
        /// </summary>
        public static bool OrEQ(bool a, double[] b){ if (b.Length == 0) { return false; } bool cc         = Or(false,EQ(a,b[b.Length - 1]));
            for (int i1 = b.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a,b[i1])); }return cc; 
        }
        /// <summary>
        /// Mirror of the overload above with the array on the left. a[i] stays EQ's first argument,
        /// so the EQ overload chosen follows the declared parameter order.
        /// </summary>
        public static bool OrEQ(bool[] a, double b){ if (a.Length == 0) { return false; } bool cc         = Or(false,EQ(a[a.Length - 1],b));
            for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a[i1],b)); }return cc; 
        }
        /// <summary>
        /// Pairs a[i] only with b[i], not every element with every other. The length check comes
        /// before the empty check, so two empty arrays give false while lengths 0 and 2 throw.
        /// </summary>
        public static bool OrEQ(bool[] a, double[] b){ if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); } if (a.Length == 0)
            { return false; } bool cc                             = Or(false,EQ(a[a.Length - 1],b[b.Length - 1]));
            for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a[i1],b[i1])); }return cc; 
        }
        /// <summary>
        /// The result has one entry per column of b (m entries). Entry i folds EQ(a, b[j,i]) up the
        /// rows j from n-1 to 0. For example, a 4x2 b gives two entries, and entry 1 is built from
        /// b[3,1], b[2,1], b[1,1] and b[0,1].
        /// </summary>
        public static bool[] OrEQ(bool a, double[,] b){ int n, m; GetMatBounds(b, out n, out m); bool[] ab = new bool[m]; for (int i = 0; i < m; i++) { 
                bool cc                                               = Or(false,   EQ(a,      b[n - 1,i]));
                for (int j = n - 2; j >= 0; j--) { cc               = Or(cc,EQ(a,      b[j,i])); }ab[i] = cc; } 
            return ab; 
        }
        /// <summary>
        /// Row-wise counterpart of the column fold: one entry per row of a, each folding EQ(a[i,j],
        /// b) across columns j from m-1 down to 0. A 2x5 a yields a length-2 result from five pairs
        /// per entry.
        /// </summary>
        public static bool[] OrEQ(bool[,] a, double b){ int n, m; GetMatBounds(a, out n, out m); bool[] ab = new bool[n]; for (int i = 0; i < n; i++) { 
                bool cc                                               = Or(false,   EQ(a[i,m - 1],b));
                for (int j = m - 2; j >= 0; j--) { cc               = Or(cc,EQ(a[i,j]      ,b)); }ab[i] = cc; } 
            return ab;
        }
        /// <summary>
        /// a needs one element per row of b. The result has one entry per column, and entry i folds
        /// EQ(a[j], b[j,i]) over rows j, the pattern of a row vector times a matrix. For example, a
        /// length-3 a and a 3x2 b give two entries of three pairs each. An empty a forces n to 0,
        /// and the result is m false values.
        /// </summary>
        public static bool[] OrEQ(bool[] a, double[,] b){ int n, m; GetMatBounds(b, out n, out m); if (a.Length != n) { throw new Exception(
                   "The length of a must match the number of rows in b."); } bool[] ab = new bool[m]; if (a.Length == 0) { for (int i = 0; i < ab.Length; i++) 
                { ab[i]       = false; } return ab; } for (int i = 0; i < m; i++) { bool cc = Or(false,EQ(a[n - 1],b[n - 1,i]));
                for (int j = n - 2; j >= 0; j--) { cc               = Or(cc, EQ(a[j],      b[j,i])); }ab[i] = cc; } return ab; 
        }
        /// <summary>
        /// Follows the pattern of a matrix times a column vector: b needs one element per column of
        /// a, and entry i folds EQ(a[i,j], b[j]) over j. An empty b means m is 0, so a 3x0 a
        /// returns three false values.
        /// </summary>
        public static bool[] OrEQ(bool[,] a, double[] b){ int n, m; GetMatBounds(a, out n, out m); if (m != b.Length) { throw new Exception(
                   "The number of columns in a must match the length of b."); } bool[] ab = new bool[n]; if (b.Length == 0) { for (int i = 0; i < ab.Length; i++) 
                { ab[i]       = false; } return ab; } for (int i = 0; i < n; i++) { bool cc = Or(false,EQ(a[i,m - 1],b[m - 1]));
                for (int j = m - 2; j >= 0; j--) { cc               = Or(cc, EQ(a[i,j]      ,b[j]));   }ab[i] = cc; } return ab; 
        }
        /// <summary>
        /// Same matrix-product layout as the double[,] pair at the top, with bool elements in a;
        /// only the argument types reaching EQ differ.
        /// </summary>
        public static bool[,] OrEQ(bool[,] a, double[,] b){ int n, m; GetMatBounds(a, out n, out m); int o, p; GetMatBounds(b, out o, out p); 
            if(m != o){ throw new Exception("The number of columns in a must match the number of rows in b."); } int nn = n; int pp = p; bool[,] ab = new bool[nn,pp]; 
            if(m == 0){ for(int i = 0; i < nn; i++){ for(int j = 0; j < pp; j++){ ab[i,j] = false; } } return ab; } 
            for(int i = 0; i < nn; i++){ 
                for(int j = 0; j < pp; j++){ bool b1 = Or(false,   EQ(a[i,m - 1],b[m - 1,j]));
                    for(int k = m - 2; k >= 0; k--){ b1        = Or(b1,EQ(a[i,k]      ,b[k,j]));} 
                    ab[i,j] = b1;
                } 
            } 
            return ab; 
        } 
        /// <summary>
        /// The double/bool overloads from here swap the operand types of the bool/double group. A
        /// single-element b reduces to Or(false, EQ(a, b[0])), because the loop starts at index -1
        /// and never runs.
        /// </summary>
        public static bool OrEQ(double a, bool[] b){ if (b.Length == 0) { return false; } bool cc         = Or(false,EQ(a,b[b.Length - 1]));
            for (int i1 = b.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a,b[i1])); }return cc; 
        }
        /// <summary>
        /// Array-on-the-left form. Every element of a is paired with b, from the last index to the
        /// first.
        /// </summary>
        public static bool OrEQ(double[] a, bool b){ if (a.Length == 0) { return false; } bool cc         = Or(false,EQ(a[a.Length - 1],b));
            for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a[i1],b)); }return cc; 
        }
        /// <summary>
        /// Lengths must match exactly. Position 2 of a meets only position 2 of b.
        /// </summary>
        public static bool OrEQ(double[] a, bool[] b){ if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); } if (a.Length == 0)
            { return false; } bool cc                             = Or(false,EQ(a[a.Length - 1],b[b.Length - 1]));
            for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a[i1],b[i1])); }return cc; 
        }
        /// <summary>
        /// One entry per column of b. A 2x3 b gives three entries, each folding two row values
        /// against the scalar.
        /// </summary>
        public static bool[] OrEQ(double a, bool[,] b){ int n, m; GetMatBounds(b, out n, out m); bool[] ab = new bool[m]; for (int i = 0; i < m; i++) { 
                bool cc                                               = Or(false,   EQ(a,      b[n - 1,i]));
                for (int j = n - 2; j >= 0; j--) { cc               = Or(cc,EQ(a,      b[j,i])); }ab[i] = cc; } 
            return ab;
        }
        /// <summary>
        /// One entry per row of a. With a 3x1 a each entry is only the seed pair, since the column
        /// loop starts at -1.
        /// </summary>
        public static bool[] OrEQ(double[,] a, bool b){ int n, m; GetMatBounds(a, out n, out m); bool[] ab = new bool[n]; for (int i = 0; i < n; i++) { 
                bool cc                                               = Or(false,   EQ(a[i,m - 1],b));
                for (int j = m - 2; j >= 0; j--) { cc               = Or(cc,EQ(a[i,j]      ,b)); }ab[i] = cc; } 
            return ab; 
        }
        /// <summary>
        /// The length check uses b's row count, not its column count. A length-2 a against a 3x2 b
        /// throws even though the column count is 2.
        /// </summary>
        public static bool[] OrEQ(double[] a, bool[,] b){ int n, m; GetMatBounds(b, out n, out m); if (a.Length != n) { throw new Exception(
                   "The length of a must match the number of rows in b."); } bool[] ab = new bool[m]; if (a.Length == 0) { for (int i = 0; i < ab.Length; i++) 
                { ab[i]       = false; } return ab; } for (int i = 0; i < m; i++) { bool cc = Or(false,EQ(a[n - 1],b[n - 1,i]));
                for (int j = n - 2; j >= 0; j--) { cc               = Or(cc, EQ(a[j],      b[j,i])); }ab[i] = cc; } return ab; 
        }
        /// <summary>
        /// A 2x3 a needs a length-3 b. A length-2 b throws before the result array is allocated.
        /// </summary>
        public static bool[] OrEQ(double[,] a, bool[] b){ int n, m; GetMatBounds(a, out n, out m); if (m != b.Length) { throw new Exception(
                   "The number of columns in a must match the length of b."); } bool[] ab = new bool[n]; if (b.Length == 0) { for (int i = 0; i < ab.Length; i++) 
                { ab[i]       = false; } return ab; } for (int i = 0; i < n; i++) { bool cc = Or(false,EQ(a[i,m - 1],b[m - 1]));
                for (int j = m - 2; j >= 0; j--) { cc               = Or(cc, EQ(a[i,j]      ,b[j]));   }ab[i] = cc; } return ab; 
        }
        /// <summary>
        /// The inner dimensions must agree: the column count of a must equal the row count of b. A
        /// 3x0 a with a 0x5 b is accepted and returns a 3x5 all-false array.
        /// </summary>
        public static bool[,] OrEQ(double[,] a, bool[,] b){ int n, m; GetMatBounds(a, out n, out m); int o, p; GetMatBounds(b, out o, out p); 
            if(m != o){ throw new Exception("The number of columns in a must match the number of rows in b."); } int nn = n; int pp = p; bool[,] ab = new bool[nn,pp]; 
            if(m == 0){ for(int i = 0; i < nn; i++){ for(int j = 0; j < pp; j++){ ab[i,j] = false; } } return ab; } 
            for(int i = 0; i < nn; i++){ 
                for(int j = 0; j < pp; j++){ bool b1 = Or(false,   EQ(a[i,m - 1],b[m - 1,j]));
                    for(int k = m - 2; k >= 0; k--){ b1        = Or(b1,EQ(a[i,k]      ,b[k,j]));} 
                    ab[i,j] = b1;
                } 
            } 
            return ab; 
        } 
	/// <summary>
	/// The int/bool group repeats the scalar-against-vector fold with an int scalar. An empty b
	/// returns false without touching EQ.
	/// </summary>
	public static bool OrEQ(int a, bool[] b){ if (b.Length == 0) { return false; } bool cc         = Or(false,EQ(a,b[b.Length - 1]));
            for (int i1 = b.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a,b[i1])); }return cc; 
        }
        /// <summary>
        /// The int array is on the left. The fold visits a[a.Length-1] first and a[0] last.
        /// </summary>
        public static bool OrEQ(int[] a, bool b){ if (a.Length == 0) { return false; } bool cc         = Or(false,EQ(a[a.Length - 1],b));
            for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a[i1],b)); }return cc; 
        }
        /// <summary>
        /// The equal-length rule applies even when both arrays hold one element each; the result
        /// then comes from the seed pair alone.
        /// </summary>
        public static bool OrEQ(int[] a, bool[] b){ if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); } if (a.Length == 0)
            { return false; } bool cc                             = Or(false,EQ(a[a.Length - 1],b[b.Length - 1]));
            for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a[i1],b[i1])); }return cc; 
        }
        /// <summary>
        /// Folds each column of the bool matrix against the int scalar. The result length equals
        /// the column count of b.
        /// </summary>
        public static bool[] OrEQ(int a, bool[,] b){ int n, m; GetMatBounds(b, out n, out m); bool[] ab = new bool[m]; for (int i = 0; i < m; i++) { 
                bool cc                                               = Or(false,   EQ(a,      b[n - 1,i]));
                for (int j = n - 2; j >= 0; j--) { cc               = Or(cc,EQ(a,      b[j,i])); }ab[i] = cc; } 
            return ab;
        }
        /// <summary>
        /// Folds each row of the int matrix against the bool scalar. The result length equals the
        /// row count of a.
        /// </summary>
        public static bool[] OrEQ(int[,] a, bool b){ int n, m; GetMatBounds(a, out n, out m); bool[] ab = new bool[n]; for (int i = 0; i < n; i++) { 
                bool cc                                               = Or(false,   EQ(a[i,m - 1],b));
                for (int j = m - 2; j >= 0; j--) { cc               = Or(cc,EQ(a[i,j]      ,b)); }ab[i] = cc; } 
            return ab; 
        }
        /// <summary>
        /// With a length 3 and b 3x4, four entries are produced. Entry i pairs a[2], a[1] and a[0]
        /// with b[2,i], b[1,i] and b[0,i] in that order.
        /// </summary>
        public static bool[] OrEQ(int[] a, bool[,] b){ int n, m; GetMatBounds(b, out n, out m); if (a.Length != n) { throw new Exception(
                   "The length of a must match the number of rows in b."); } bool[] ab = new bool[m]; if (a.Length == 0) { for (int i = 0; i < ab.Length; i++) 
                { ab[i]       = false; } return ab; } for (int i = 0; i < m; i++) { bool cc = Or(false,EQ(a[n - 1],b[n - 1,i]));
                for (int j = n - 2; j >= 0; j--) { cc               = Or(cc, EQ(a[j],      b[j,i])); }ab[i] = cc; } return ab; 
        }
        /// <summary>
        /// With a 4x2 and b length 2, four entries are produced, each from the pairs at columns 1
        /// and then 0.
        /// </summary>
        public static bool[] OrEQ(int[,] a, bool[] b){ int n, m; GetMatBounds(a, out n, out m); if (m != b.Length) { throw new Exception(
                   "The number of columns in a must match the length of b."); } bool[] ab = new bool[n]; if (b.Length == 0) { for (int i = 0; i < ab.Length; i++) 
                { ab[i]       = false; } return ab; } for (int i = 0; i < n; i++) { bool cc = Or(false,EQ(a[i,m - 1],b[m - 1]));
                for (int j = m - 2; j >= 0; j--) { cc               = Or(cc, EQ(a[i,j]      ,b[j]));   }ab[i] = cc; } return ab; 
        }
        /// <summary>
        /// The int-by-bool matrix form. Each cell of the n-by-p result depends on one row of a and
        /// one column of b.
        /// </summary>
        public static bool[,] OrEQ(int[,] a, bool[,] b){ int n, m; GetMatBounds(a, out n, out m); int o, p; GetMatBounds(b, out o, out p); 
            if(m != o){ throw new Exception("The number of columns in a must match the number of rows in b."); } int nn = n; int pp = p; bool[,] ab = new bool[nn,pp]; 
            if(m == 0){ for(int i = 0; i < nn; i++){ for(int j = 0; j < pp; j++){ ab[i,j] = false; } } return ab; } 
            for(int i = 0; i < nn; i++){ 
                for(int j = 0; j < pp; j++){ bool b1 = Or(false,   EQ(a[i,m - 1],b[m - 1,j]));
                    for(int k = m - 2; k >= 0; k--){ b1        = Or(b1,EQ(a[i,k]      ,b[k,j]));} 
                    ab[i,j] = b1;
                } 
            } 
            return ab; 
        } 
        /// <summary>
        /// The bool/int group swaps the int/bool operand types. The scalar bool is paired with each
        /// int from the end of b toward index 0.
        /// </summary>
        public static bool OrEQ(bool a, int[] b){ if (b.Length == 0) { return false; } bool cc         = Or(false,EQ(a,b[b.Length - 1]));
            for (int i1 = b.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a,b[i1])); }return cc; 
        }
        /// <summary>
        /// Every element of the bool array is paired with the one int value.
        /// </summary>
        public static bool OrEQ(bool[] a, int b){ if (a.Length == 0) { return false; } bool cc         = Or(false,EQ(a[a.Length - 1],b));
            for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a[i1],b)); }return cc; 
        }
        /// <summary>
        /// A bool array and an int array must have the same length; two empty arrays give false.
        /// </summary>
        public static bool OrEQ(bool[] a, int[] b){ if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); } if (a.Length == 0)
            { return false; } bool cc                             = Or(false,EQ(a[a.Length - 1],b[b.Length - 1]));
            for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a[i1],b[i1])); }return cc; 
        }
        /// <summary>
        /// Column-wise fold of the int matrix against the bool scalar. A 0x0 b yields an empty
        /// result, since m is 0 and the loop never runs.
        /// </summary>
        public static bool[] OrEQ(bool a, int[,] b){ int n, m; GetMatBounds(b, out n, out m); bool[] ab = new bool[m]; for (int i = 0; i < m; i++) { 
                bool cc                                               = Or(false,   EQ(a,      b[n - 1,i]));
                for (int j = n - 2; j >= 0; j--) { cc               = Or(cc,EQ(a,      b[j,i])); }ab[i] = cc; } 
            return ab;
        }
        /// <summary>
        /// Row-wise fold of the bool matrix against the int scalar, one entry per row.
        /// </summary>
        public static bool[] OrEQ(bool[,] a, int b){ int n, m; GetMatBounds(a, out n, out m); bool[] ab = new bool[n]; for (int i = 0; i < n; i++) { 
                bool cc                                               = Or(false,   EQ(a[i,m - 1],b));
                for (int j = m - 2; j >= 0; j--) { cc               = Or(cc,EQ(a[i,j]      ,b)); }ab[i] = cc; } 
            return ab; 
        }
        /// <summary>
        /// The bool vector must span the rows of the int matrix, and the result spans its columns.
        /// </summary>
        public static bool[] OrEQ(bool[] a, int[,] b){ int n, m; GetMatBounds(b, out n, out m); if (a.Length != n) { throw new Exception(
                   "The length of a must match the number of rows in b."); } bool[] ab = new bool[m]; if (a.Length == 0) { for (int i = 0; i < ab.Length; i++) 
                { ab[i]       = false; } return ab; } for (int i = 0; i < m; i++) { bool cc = Or(false,EQ(a[n - 1],b[n - 1,i]));
                for (int j = n - 2; j >= 0; j--) { cc               = Or(cc, EQ(a[j],      b[j,i])); }ab[i] = cc; } return ab; 
        }
        /// <summary>
        /// The int vector must span the columns of the bool matrix, and the result spans its rows.
        /// </summary>
        public static bool[] OrEQ(bool[,] a, int[] b){ int n, m; GetMatBounds(a, out n, out m); if (m != b.Length) { throw new Exception(
                   "The number of columns in a must match the length of b."); } bool[] ab = new bool[n]; if (b.Length == 0) { for (int i = 0; i < ab.Length; i++) 
                { ab[i]       = false; } return ab; } for (int i = 0; i < n; i++) { bool cc = Or(false,EQ(a[i,m - 1],b[m - 1]));
                for (int j = m - 2; j >= 0; j--) { cc               = Or(cc, EQ(a[i,j]      ,b[j]));   }ab[i] = cc; } return ab; 
        }
        /// <summary>
        /// Bool-by-int matrix form. A 1x1 a and a 1x1 b give a 1x1 result from a single pair.
        /// </summary>
        public static bool[,] OrEQ(bool[,] a, int[,] b){ int n, m; GetMatBounds(a, out n, out m); int o, p; GetMatBounds(b, out o, out p); 
            if(m != o){ throw new Exception("The number of columns in a must match the number of rows in b."); } int nn = n; int pp = p; bool[,] ab = new bool[nn,pp]; 
            if(m == 0){ for(int i = 0; i < nn; i++){ for(int j = 0; j < pp; j++){ ab[i,j] = false; } } return ab; } 
            for(int i = 0; i < nn; i++){ 
                for(int j = 0; j < pp; j++){ bool b1 = Or(false,   EQ(a[i,m - 1],b[m - 1,j]));
                    for(int k = m - 2; k >= 0; k--){ b1        = Or(b1,EQ(a[i,k]      ,b[k,j]));} 
                    ab[i,j] = b1;
                } 
            } 
            return ab; 
        } 
        /// <summary>
        /// Char overloads follow the same shapes. For a b of length 4, four EQ calls are folded
        /// from index 3 down to 0.
        /// </summary>
        public static bool OrEQ(char a, char[] b){ if (b.Length == 0) { return false; } bool cc         = Or(false,EQ(a,b[b.Length - 1]));
            for (int i1 = b.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a,b[i1])); }return cc; 
        }
        /// <summary>
        /// Each char in a is paired with the single char b.
        /// </summary>
        public static bool OrEQ(char[] a, char b){ if (a.Length == 0) { return false; } bool cc         = Or(false,EQ(a[a.Length - 1],b));
            for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a[i1],b)); }return cc; 
        }
        /// <summary>
        /// Characters pair by position, so two arrays holding the same characters in a different
        /// order meet different pairs.
        /// </summary>
        public static bool OrEQ(char[] a, char[] b){ if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); } if (a.Length == 0)
            { return false; } bool cc                             = Or(false,EQ(a[a.Length - 1],b[b.Length - 1]));
            for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  EQ(a[i1],b[i1])); }return cc; 
        }
        /// <summary>
        /// One entry per column of the char matrix, each folding that column's characters against
        /// a.
        /// </summary>
        public static bool[] OrEQ(char a, char[,] b){ int n, m; GetMatBounds(b, out n, out m); bool[] ab = new bool[m]; for (int i = 0; i < m; i++) { 
                bool cc                                               = Or(false,   EQ(a,      b[n - 1,i]));
                for (int j = n - 2; j >= 0; j--) { cc               = Or(cc,EQ(a,      b[j,i])); }ab[i] = cc; } 
            return ab;
        }
        /// <summary>
        /// One entry per row of the char matrix, each folding that row's characters against b.
        /// </summary>
        public static bool[] OrEQ(char[,] a, char b){ int n, m; GetMatBounds(a, out n, out m); bool[] ab = new bool[n]; for (int i = 0; i < n; i++) { 
                bool cc                                               = Or(false,   EQ(a[i,m - 1],b));
                for (int j = m - 2; j >= 0; j--) { cc               = Or(cc,EQ(a[i,j]      ,b)); }ab[i] = cc; } 
            return ab; 
        }
        /// <summary>
        /// The char vector must match the row count of the char matrix. The result length is the
        /// matrix column count.
        /// </summary>
        public static bool[] OrEQ(char[] a, char[,] b){ int n, m; GetMatBounds(b, out n, out m); if (a.Length != n) { throw new Exception(
                   "The length of a must match the number of rows in b."); } bool[] ab = new bool[m]; if (a.Length == 0) { for (int i = 0; i < ab.Length; i++) 
                { ab[i]       = false; } return ab; } for (int i = 0; i < m; i++) { bool cc = Or(false,EQ(a[n - 1],b[n - 1,i]));
                for (int j = n - 2; j >= 0; j--) { cc               = Or(cc, EQ(a[j],      b[j,i])); }ab[i] = cc; } return ab; 
        }
        /// <summary>
        /// The char vector must match the column count of the char matrix. The result length is the
        /// matrix row count.
        /// </summary>
        public static bool[] OrEQ(char[,] a, char[] b){ int n, m; GetMatBounds(a, out n, out m); if (m != b.Length) { throw new Exception(
                   "The number of columns in a must match the length of b."); } bool[] ab = new bool[n]; if (b.Length == 0) { for (int i = 0; i < ab.Length; i++) 
                { ab[i]       = false; } return ab; } for (int i = 0; i < n; i++) { bool cc = Or(false,EQ(a[i,m - 1],b[m - 1]));
                for (int j = m - 2; j >= 0; j--) { cc               = Or(cc, EQ(a[i,j]      ,b[j]));   }ab[i] = cc; } return ab; 
        }
        /// <summary>
        /// Char matrix-product form. A 2x2 a with a 2x2 b gives a 2x2 result, each cell built from
        /// two character pairs.
        /// </summary>
        public static bool[,] OrEQ(char[,] a, char[,] b){ int n, m; GetMatBounds(a, out n, out m); int o, p; GetMatBounds(b, out o, out p); 
            if(m != o){ throw new Exception("The number of columns in a must match the number of rows in b."); } int nn = n; int pp = p; bool[,] ab = new bool[nn,pp]; 
            if(m == 0){ for(int i = 0; i < nn; i++){ for(int j = 0; j < pp; j++){ ab[i,j] = false; } } return ab; } 
            for(int i = 0; i < nn; i++){ 
                for(int j = 0; j < pp; j++){ bool b1 = Or(false,   EQ(a[i,m - 1],b[m - 1,j]));
                    for(int k = m - 2; k >= 0; k--){ b1        = Or(b1,EQ(a[i,k]      ,b[k,j]));} 
                    ab[i,j] = b1;
                } 
            } 
            return ab; 
        } 
        /// <summary>
        /// Converts the string to a char array and delegates to the char[] overload. A null string
        /// fails at ToCharArray with NullReferenceException, and an empty string gives false.
        /// </summary>
        public static bool OrEQ(char a, string b)
        {
            return OrEQ(a, b.ToCharArray());
        }
        /// <summary>
        /// The string is converted on the left, so each of its characters is paired with b.
        /// </summary>
        public static bool OrEQ(string a, char b)
        {
            return OrEQ(a.ToCharArray(), b);
        }
        /// <summary>
        /// Both strings become char arrays and go to the position-wise overload, so they must have
        /// equal length. "abc" against "ab" throws from that overload.
        /// </summary>
        public static bool OrEQ(string a, string b)
        {
            return OrEQ(a.ToCharArray(), b.ToCharArray());
        }
        /// <summary>
        /// Only a is converted. The char[] overload then enforces matching lengths.
        /// </summary>
        public static bool OrEQ(string a, char[] b)
        {
            return OrEQ(a.ToCharArray(), b);
        }
        /// <summary>
        /// Only b is converted, with the same length rule as the other string forms.
        /// </summary>
        public static bool OrEQ(char[] a, string b)
        {
            return OrEQ(a, b.ToCharArray());
        }

		/// <summary>
		/// The OrNE overloads repeat the OrEQ shapes with NE in place of EQ. Here int a is paired
		/// with each element of b from the last down, and an empty b returns false.
		/// </summary>
		public static bool OrNE(int a, int[] b){ if (b.Length == 0) { return false; } bool cc         = Or(false,NE(a,b[b.Length - 1]));
		    for (int i1 = b.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  NE(a,b[i1])); }return cc; 
		}
		/// <summary>
		/// Each element of a is paired with b through NE, seeded on the last element.
		/// </summary>
		public static bool OrNE(int[] a, int b){ if (a.Length == 0) { return false; } bool cc         = Or(false,NE(a[a.Length - 1],b));
		    for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  NE(a[i1],b)); }return cc; 
		}
		/// <summary>
		/// NE is applied position-wise. Lengths 3 and 4 throw before any NE call.
		/// </summary>
		public static bool OrNE(int[] a, int[] b){ if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); } if (a.Length == 0)
		    { return false; } bool cc                             = Or(false,NE(a[a.Length - 1],b[b.Length - 1]));
		    for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  NE(a[i1],b[i1])); }return cc; 
		}
		/// <summary>
		/// One entry per column of b, folding NE(a, b[j,i]) over the rows.
		/// </summary>
		public static bool[] OrNE(int a, int[,] b){ int n, m; GetMatBounds(b, out n, out m); bool[] ab = new bool[m]; for (int i = 0; i < m; i++) { 
		        bool cc                                               = Or(false,   NE(a,      b[n - 1,i]));
		        for (int j = n - 2; j >= 0; j--) { cc               = Or(cc,NE(a,      b[j,i])); }ab[i] = cc; } 
		    return ab;
		}
		/// <summary>
		/// One entry per row of a, folding NE(a[i,j], b) over the columns.
		/// </summary>
		public static bool[] OrNE(int[,] a, int b){ int n, m; GetMatBounds(a, out n, out m); bool[] ab = new bool[n]; for (int i = 0; i < n; i++) { 
		        bool cc                                               = Or(false,   NE(a[i,m - 1],b));
		        for (int j = m - 2; j >= 0; j--) { cc               = Or(cc,NE(a[i,j]      ,b)); }ab[i] = cc; } 
		    return ab; 
		}
		/// <summary>
		/// Vector-times-matrix layout with NE: a spans the rows of b, and an empty a gives m false
		/// values.
		/// </summary>
		public static bool[] OrNE(int[] a, int[,] b){ int n, m; GetMatBounds(b, out n, out m); if (a.Length != n) { throw new Exception(
		           "The length of a must match the number of rows in b."); } bool[] ab = new bool[m]; if (a.Length == 0) { for (int i = 0; i < ab.Length; i++) 
		        { ab[i]       = false; } return ab; } for (int i = 0; i < m; i++) { bool cc = Or(false,NE(a[n - 1],b[n - 1,i]));
		        for (int j = n - 2; j >= 0; j--) { cc               = Or(cc, NE(a[j],      b[j,i])); }ab[i] = cc; } return ab; 
		}
		/// <summary>
		/// Matrix-times-vector layout with NE: b spans the columns of a, and an empty b gives n
		/// false values.
		/// </summary>
		public static bool[] OrNE(int[,] a, int[] b){ int n, m; GetMatBounds(a, out n, out m); if (m != b.Length) { throw new Exception(
		           "The number of columns in a must match the length of b."); } bool[] ab = new bool[n]; if (b.Length == 0) { for (int i = 0; i < ab.Length; i++) 
		        { ab[i]       = false; } return ab; } for (int i = 0; i < n; i++) { bool cc = Or(false,NE(a[i,m - 1],b[m - 1]));
		        for (int j = m - 2; j >= 0; j--) { cc               = Or(cc, NE(a[i,j]      ,b[j]));   }ab[i] = cc; } return ab; 
		}
		/// <summary>
		/// NE matrix-product form. Cell [i,j] folds NE(a[i,k], b[k,j]) for k from m-1 down to 0,
		/// and m == 0 returns an all-false n-by-p array.
		/// </summary>
		public static bool[,] OrNE(int[,] a, int[,] b){ int n, m; GetMatBounds(a, out n, out m); int o, p; GetMatBounds(b, out o, out p); 
		    if(m != o){ throw new Exception("The number of columns in a must match the number of rows in b."); } int nn = n; int pp = p; bool[,] ab = new bool[nn,pp]; 
		    if(m == 0){ for(int i = 0; i < nn; i++){ for(int j = 0; j < pp; j++){ ab[i,j] = false; } } return ab; } 
		    for(int i = 0; i < nn; i++){ 
		        for(int j = 0; j < pp; j++){ bool b1 = Or(false,   NE(a[i,m - 1],b[m - 1,j]));
		            for(int k = m - 2; k >= 0; k--){ b1        = Or(b1,NE(a[i,k]      ,b[k,j]));} 
		            ab[i,j] = b1;
		        } 
		    } 
		    return ab; 
		} 
		/// <summary>
		/// Mixes an int scalar with double elements. Each pair goes to the NE overload matching
		/// (int, double).
		/// </summary>
		public static bool OrNE(int a, double[] b){ if (b.Length == 0) { return false; } bool cc         = Or(false,NE(a,b[b.Length - 1]));
		    for (int i1 = b.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  NE(a,b[i1])); }return cc; 
		}
		/// <summary>
		/// Each int in a meets the double b through NE.
		/// </summary>
		public static bool OrNE(int[] a, double b){ if (a.Length == 0) { return false; } bool cc         = Or(false,NE(a[a.Length - 1],b));
		    for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  NE(a[i1],b)); }return cc; 
		}
		/// <summary>
		/// An int array and a double array must have equal length. Pairs meet by index.
		/// </summary>
		public static bool OrNE(int[] a, double[] b){ if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); } if (a.Length == 0)
		    { return false; } bool cc                             = Or(false,NE(a[a.Length - 1],b[b.Length - 1]));
		    for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  NE(a[i1],b[i1])); }return cc; 
		}
		/// <summary>
		/// Column-wise NE fold of the double matrix against the int scalar.
		/// </summary>
		public static bool[] OrNE(int a, double[,] b){ int n, m; GetMatBounds(b, out n, out m); bool[] ab = new bool[m]; for (int i = 0; i < m; i++) { 
		        bool cc                                               = Or(false,   NE(a,      b[n - 1,i]));
		        for (int j = n - 2; j >= 0; j--) { cc               = Or(cc,NE(a,      b[j,i])); }ab[i] = cc; } 
		    return ab;
		}
		/// <summary>
		/// Row-wise NE fold of the int matrix against the double scalar.
		/// </summary>
		public static bool[] OrNE(int[,] a, double b){ int n, m; GetMatBounds(a, out n, out m); bool[] ab = new bool[n]; for (int i = 0; i < n; i++) { 
		        bool cc                                               = Or(false,   NE(a[i,m - 1],b));
		        for (int j = m - 2; j >= 0; j--) { cc               = Or(cc,NE(a[i,j]      ,b)); }ab[i] = cc; } 
		    return ab; 
		}
		/// <summary>
		/// The int vector must span the double matrix's rows. A length-2 a against a 2x5 b gives
		/// five entries.
		/// </summary>
		public static bool[] OrNE(int[] a, double[,] b){ int n, m; GetMatBounds(b, out n, out m); if (a.Length != n) { throw new Exception(
		           "The length of a must match the number of rows in b."); } bool[] ab = new bool[m]; if (a.Length == 0) { for (int i = 0; i < ab.Length; i++) 
		        { ab[i]       = false; } return ab; } for (int i = 0; i < m; i++) { bool cc = Or(false,NE(a[n - 1],b[n - 1,i]));
		        for (int j = n - 2; j >= 0; j--) { cc               = Or(cc, NE(a[j],      b[j,i])); }ab[i] = cc; } return ab; 
		}
		/// <summary>
		/// The double vector must span the int matrix's columns. A 5x2 a with a length-2 b gives
		/// five entries.
		/// </summary>
		public static bool[] OrNE(int[,] a, double[] b){ int n, m; GetMatBounds(a, out n, out m); if (m != b.Length) { throw new Exception(
		           "The number of columns in a must match the length of b."); } bool[] ab = new bool[n]; if (b.Length == 0) { for (int i = 0; i < ab.Length; i++) 
		        { ab[i]       = false; } return ab; } for (int i = 0; i < n; i++) { bool cc = Or(false,NE(a[i,m - 1],b[m - 1]));
		        for (int j = m - 2; j >= 0; j--) { cc               = Or(cc, NE(a[i,j]      ,b[j]));   }ab[i] = cc; } return ab; 
		}
		/// <summary>
		/// Int-by-double matrix form of NE. The inner dimensions must agree before the n-by-p
		/// result is allocated.
		/// </summary>
		public static bool[,] OrNE(int[,] a, double[,] b){ int n, m; GetMatBounds(a, out n, out m); int o, p; GetMatBounds(b, out o, out p); 
		    if(m != o){ throw new Exception("The number of columns in a must match the number of rows in b."); } int nn = n; int pp = p; bool[,] ab = new bool[nn,pp]; 
		    if(m == 0){ for(int i = 0; i < nn; i++){ for(int j = 0; j < pp; j++){ ab[i,j] = false; } } return ab; } 
		    for(int i = 0; i < nn; i++){ 
		        for(int j = 0; j < pp; j++){ bool b1 = Or(false,   NE(a[i,m - 1],b[m - 1,j]));
		            for(int k = m - 2; k >= 0; k--){ b1        = Or(b1,NE(a[i,k]      ,b[k,j]));} 
		            ab[i,j] = b1;
		        } 
		    } 
		    return ab; 
		} 
		/// <summary>
		/// The double/int group swaps the operand types once more. The double scalar is paired with
		/// each int from the end of b.
		/// </summary>
		public static bool OrNE(double a, int[] b){ if (b.Length == 0) { return false; } bool cc         = Or(false,NE(a,b[b.Length - 1]));
		    for (int i1 = b.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  NE(a,b[i1])); }return cc; 
		}
		/// <summary>
		/// Each double in a is paired with the int b, and an empty a gives false.
		/// </summary>
		public static bool OrNE(double[] a, int b){ if (a.Length == 0) { return false; } bool cc         = Or(false,NE(a[a.Length - 1],b));
		    for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  NE(a[i1],b)); }return cc; 
		}
		/// <summary>
		/// Last position-wise form. A double array and an int array of length 1 each give the
		/// result of the seed pair only.
		/// </summary>
		public static bool OrNE(double[] a, int[] b){ if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); } if (a.Length == 0)
		    { return false; } bool cc                             = Or(false,NE(a[a.Length - 1],b[b.Length - 1]));
		    for (int i1 = a.Length - 2; i1 >= 0; i1--) { cc     = Or(cc,  NE(a[i1],b[i1])); }return cc; 
		}

    }
}
