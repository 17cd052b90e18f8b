/*
 * Reduces pairs of scalars, one-dimensional arrays and two-dimensional arrays into single values,
 * vectors or matrices, in the shapes of a dot product, a vector–matrix product, a matrix–vector
 * product and a matrix product. SumTimes combines Times results with Plus, starting from 0. AndEQ
 * combines EQ results with And, starting from true. Both walk the shared index from its highest
 * value down to 0, so the last pair is always combined first. GetMatBounds supplies the two
 * extents of each matrix: the first is used as the row count and the second as the column count.
 * Shape mismatches raise System.Exception before any element is read, and no state is kept between
 * calls.
 */
using System;

namespace Garvirel
{
	internal sealed partial class SharpArrays{
		/// <summary>
		/// Scalar against vector, reduced to one double: Plus(...Plus(Plus(0, Times(a,b[n-1])),
		/// Times(a,b[n-2]))..., Times(a,b[0])). For b = {1, 3}, Times(a,3) is folded in first and
		/// Times(a,1) second. An empty b returns 0 without calling Plus or Times.
		/// </summary>
		public static double SumTimes(double a, double[] b){
			if (b.Length==0) {return 0;}
			// Seeding with Plus(0, ...) instead of the bare product makes the number of Plus calls
			// equal the element count, so each element passes through Plus once.
			double result=Plus(0,Times(a,b[b.Length-1]));
			// Starting at Length-2 continues the reverse order begun by the seed. For a
			// one-element array the loop starts at -1 and never runs.
			for(int i=(b.Length-2);i>=0;i--){
				result=Plus(result,Times(a,b[i]));
			}
			return result;
		}
		/// <summary>
		/// Mirror of the previous overload with the array on the left. Each call is Times(a[i], b),
		/// so the argument order given to Times follows the operand order.
		/// </summary>
		public static double SumTimes(double[] a, double b){
			if (a.Length==0) {return 0;}
			double result=Plus(0,Times(a[a.Length-1],b));
			for(int i=(a.Length-2);i>=0;i--){
				result=Plus(result,Times(a[i],b));
			}
			return result;
		}
		/// <summary>
		/// Sum of pairwise products of two vectors. The length check runs before the empty check,
		/// so two empty arrays return 0, while an empty array paired with a one-element array
		/// throws.
		/// </summary>
		public static double SumTimes(double[] a, double[] b){
			if (a.Length!=b.Length){throw new Exception("The length of a and b must match.");}
			if (a.Length==0) {return 0;}
			// Once the lengths are known to match, a.Length-1 and b.Length-1 name the same
			// position.
			double result=Plus(0,Times(a[a.Length-1],b[b.Length-1]));
			for(int i=(a.Length-2);i>=0;i--){
				result=Plus(result,Times(a[i],b[i]));
			}
			return result;
		}
		/// <summary>
		/// Scalar against matrix, reduced down each column. The result has n2 entries, and
		/// result[j] folds Times(a, b[i,j]) over rows i from n1-1 down to 0. With n1 = 3 and n2 =
		/// 2, the result has two entries, each built from three Times calls.
		/// </summary>
		public static double[] SumTimes(double a, double[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			double[] result=new double[n2];
			for(int j=0;j<n2;j++){
				// With zero rows the seed is 0 and the inner loop starts at -2, so every column
				// gets 0. With zero columns the outer loop does not run and the result is an empty
				// array.
				double sumResult=n1==0 ? 0 : Plus(0,Times(a,b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=Plus(sumResult,Times(a,b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Matrix against scalar, reduced along each row. Here j walks rows (n1) and i walks
		/// columns (n2), so the result has one entry per row. With n1 = 2 and n2 = 3, each of the
		/// two values folds Times(a[j,i], b) for i = 2, 1, 0.
		/// </summary>
		public static double[] SumTimes(double[,] a, double b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			double[] result=new double[n1];
			for(int j=0;j<n1;j++){
				// With zero columns each row's value is 0. The inner loop cannot run because it
				// starts at -2.
				double sumResult=n2==0 ? 0 : Plus(0,Times(a[j,n2-1],b));
				for(int i=(n2-2);i>=0;i--){
					sumResult=Plus(sumResult,Times(a[j,i],b));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Row vector against matrix: a needs one element per row of b, and result[j] combines a[i]
		/// with column j of b for i from n1-1 down to 0. For a of length 3 with n2 = 2, the result
		/// has length 2.
		/// </summary>
		public static double[] SumTimes(double[] a, double[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			// The check runs before the result is allocated, so a mismatch throws before any work
			// is done.
			if (a.Length!=n1) {throw new Exception("The length of a must match the number of rows in b.");}
			double[] result=new double[n2];
			// With no rows the result still has one slot per column, each set to 0. Returning here
			// also keeps the loop below from reading a[n1-1] at index -1.
			if (a.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=0;}
				return result;
			}
			for(int j=0;j<n2;j++){
				double sumResult=Plus(0,Times(a[n1-1],b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=Plus(sumResult,Times(a[i],b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Matrix against column vector: b needs one element per column of a, and result[j]
		/// combines row j of a with b, from the last column back to the first. With n1 = 2 and b of
		/// length 3, the result has length 2.
		/// </summary>
		public static double[] SumTimes(double[,] a, double[] b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			if (n2!=b.Length) {throw new Exception("The number of columns in a must match the length of b.");}
			double[] result=new double[n1];
			// An empty b means a has no columns. Each of the n1 row results is 0, and returning
			// early keeps b[n2-1] from being read at index -1.
			if (b.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=0;}
				return result;
			}
			for(int j=0;j<n1;j++){
				double sumResult=Plus(0,Times(a[j,n2-1],b[n2-1]));
				for(int i=(n2-2);i>=0;i--){
					sumResult=Plus(sumResult,Times(a[j,i],b[i]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Matrix product: a is n by a2, b is a2 by p, and the result is n by p. Each result[i,j]
		/// folds Times(a[i,k], b[k,j]) for k from a2-1 down to 0. For 2-by-3 and 3-by-4 operands,
		/// each of the 8 cells costs three Times and three Plus calls.
		/// </summary>
		public static double[,] SumTimes(double[,] a, double[,] b){
			int a1,a2; GetMatBounds(a,out a1,out a2);
			int b1,b2; GetMatBounds(b,out b1,out b2);
			if (a2!=b1) {throw new Exception("The number of columns in a must match the number of rows in b.");}
			int n=a1; int p=b2;
			double[,] result=new double[n,p];
			// A zero inner dimension still gives an n-by-p result, all zeros. Returning here
			// avoids indexing at a2-1 = -1.
			if (a2==0){
				for(int i=0;i<n;i++){
					for(int j=0;j<p;j++){result[i,j]=0;}
				}
				return result;
			}
			for(int i=0;i<n;i++){
				for(int j=0;j<p;j++){
					double sumResult=Plus(0,Times(a[i,a2-1],b[a2-1,j]));
					for(int k=(a2-2);k>=0;k--){
						sumResult=Plus(sumResult,Times(a[i,k],b[k,j]));
					}
					result[i,j]=sumResult;
				}
			}
			return result;
		}
		/// <summary>
		/// The AndEQ overloads repeat the SumTimes shapes with EQ in place of Times, And in place
		/// of Plus, and true as the seed, so their empty-vector branches return true. This one is
		/// an int scalar against an int vector, folding EQ(a, b[i]) from the last index down to 0.
		/// </summary>
		public static bool AndEQ(int a, int[] b){
			if (b.Length==0) {return true;}
			// Seeding with true means And is called once for every element, the first included.
			bool result=And(true,EQ(a,b[b.Length-1]));
			for(int i=(b.Length-2);i>=0;i--){
				result=And(result,EQ(a,b[i]));
			}
			return result;
		}
		/// <summary>
		/// Same fold with the array on the left, so every call is EQ(a[i], b) with the array
		/// element first.
		/// </summary>
		public static bool AndEQ(int[] a, int b){
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b));
			}
			return result;
		}
		/// <summary>
		/// Pairs a[i] with b[i]. Unequal lengths throw before any EQ call, and two empty arrays
		/// return true.
		/// </summary>
		public static bool AndEQ(int[] a, int[] b){
			if (a.Length!=b.Length){throw new Exception("The length of a and b must match.");}
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b[b.Length-1]));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b[i]));
			}
			return result;
		}
		/// <summary>
		/// Int scalar against the columns of an int matrix: one bool per column. With n1 = 4 and n2
		/// = 3, each of the three entries combines four EQ results, from row 3 up to row 0. With
		/// zero columns the loop does not run and the result is empty.
		/// </summary>
		public static bool[] AndEQ(int a, int[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			bool[] result=new bool[n2];
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a,b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a,b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Row-wise counterpart: the result has n1 entries, and result[j] folds EQ(a[j,i], b) over
		/// columns i from n2-1 down to 0. As in SumTimes, j walks rows here.
		/// </summary>
		public static bool[] AndEQ(int[,] a, int b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			bool[] result=new bool[n1];
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Vector against the rows of an int matrix: a.Length must equal n1, and result[j] combines
		/// EQ(a[i], b[i,j]) down column j. An empty a sets every column's entry to true.
		/// </summary>
		public static bool[] AndEQ(int[] a, int[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			if (a.Length!=n1) {throw new Exception("The length of a must match the number of rows in b.");}
			bool[] result=new bool[n2];
			if (a.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a[n1-1],b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[i],b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Int matrix against int vector, one bool per row; b.Length must equal n2. With n2 = 2,
		/// result[r] combines EQ(a[r,1], b[1]) first, then EQ(a[r,0], b[0]).
		/// </summary>
		public static bool[] AndEQ(int[,] a, int[] b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			if (n2!=b.Length) {throw new Exception("The number of columns in a must match the length of b.");}
			bool[] result=new bool[n1];
			if (b.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b[n2-1]));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b[i]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Result[i,j] combines row i of a with column j of b through EQ and And, for k from a2-1
		/// down to 0. For 2-by-3 and 3-by-2 operands, the 2-by-2 result costs three EQ calls per
		/// cell.
		/// </summary>
		public static bool[,] AndEQ(int[,] a, int[,] b){
			int a1,a2; GetMatBounds(a,out a1,out a2);
			int b1,b2; GetMatBounds(b,out b1,out b2);
			if (a2!=b1) {throw new Exception("The number of columns in a must match the number of rows in b.");}
			int n=a1; int p=b2;
			bool[,] result=new bool[n,p];
			// A zero inner dimension fills the n-by-p result with true, the same value the fold
			// starts from, and skips the a2-1 index, which would be -1.
			if (a2==0){
				for(int i=0;i<n;i++){
					for(int j=0;j<p;j++){result[i,j]=true;}
				}
				return result;
			}
			for(int i=0;i<n;i++){
				for(int j=0;j<p;j++){
					bool sumResult=And(true,EQ(a[i,a2-1],b[a2-1,j]));
					for(int k=(a2-2);k>=0;k--){
						sumResult=And(sumResult,EQ(a[i,k],b[k,j]));
					}
					result[i,j]=sumResult;
				}
			}
			return result;
		}
		/// <summary>
		/// From here the eight shapes take an int operand on the left and a double operand on the
		/// right. Elements are passed to EQ as they are, so which EQ overload C# selects depends on
		/// that pair of element types.
		/// </summary>
		public static bool AndEQ(int a, double[] b){
			if (b.Length==0) {return true;}
			bool result=And(true,EQ(a,b[b.Length-1]));
			for(int i=(b.Length-2);i>=0;i--){
				result=And(result,EQ(a,b[i]));
			}
			return result;
		}
		public static bool AndEQ(int[] a, double b){
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b));
			}
			return result;
		}
		public static bool AndEQ(int[] a, double[] b){
			if (a.Length!=b.Length){throw new Exception("The length of a and b must match.");}
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b[b.Length-1]));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b[i]));
			}
			return result;
		}
		/// <summary>
		/// Int scalar against the columns of a double matrix. The result length is n2, and each
		/// entry reads every row of its column.
		/// </summary>
		public static bool[] AndEQ(int a, double[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			bool[] result=new bool[n2];
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a,b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a,b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(int[,] a, double b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			bool[] result=new bool[n1];
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// The row check compares a.Length with the first extent reported for b. An a of length 3
		/// against a double matrix with n1 = 3 gives one result per column.
		/// </summary>
		public static bool[] AndEQ(int[] a, double[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			if (a.Length!=n1) {throw new Exception("The length of a must match the number of rows in b.");}
			bool[] result=new bool[n2];
			if (a.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a[n1-1],b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[i],b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(int[,] a, double[] b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			if (n2!=b.Length) {throw new Exception("The number of columns in a must match the length of b.");}
			bool[] result=new bool[n1];
			if (b.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b[n2-1]));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b[i]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Int matrix against double matrix: the column count of a must equal the row count of b,
		/// and the result has a1 rows and b2 columns.
		/// </summary>
		public static bool[,] AndEQ(int[,] a, double[,] b){
			int a1,a2; GetMatBounds(a,out a1,out a2);
			int b1,b2; GetMatBounds(b,out b1,out b2);
			if (a2!=b1) {throw new Exception("The number of columns in a must match the number of rows in b.");}
			int n=a1; int p=b2;
			bool[,] result=new bool[n,p];
			if (a2==0){
				for(int i=0;i<n;i++){
					for(int j=0;j<p;j++){result[i,j]=true;}
				}
				return result;
			}
			for(int i=0;i<n;i++){
				for(int j=0;j<p;j++){
					bool sumResult=And(true,EQ(a[i,a2-1],b[a2-1,j]));
					for(int k=(a2-2);k>=0;k--){
						sumResult=And(sumResult,EQ(a[i,k],b[k,j]));
					}
					result[i,j]=sumResult;
				}
			}
			return result;
		}
		/// <summary>
		/// Double on the left and int on the right, the mirror of the int–double group, so each
		/// call is EQ(double element, int element).
		/// </summary>
		public static bool AndEQ(double a, int[] b){
			if (b.Length==0) {return true;}
			bool result=And(true,EQ(a,b[b.Length-1]));
			for(int i=(b.Length-2);i>=0;i--){
				result=And(result,EQ(a,b[i]));
			}
			return result;
		}
		public static bool AndEQ(double[] a, int b){
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b));
			}
			return result;
		}
		public static bool AndEQ(double[] a, int[] b){
			if (a.Length!=b.Length){throw new Exception("The length of a and b must match.");}
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b[b.Length-1]));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b[i]));
			}
			return result;
		}
		/// <summary>
		/// For a double scalar and an int b with n1 = 2 and n2 = 5, the result has five entries.
		/// Entry j starts from EQ(a, b[1,j]) and then folds in EQ(a, b[0,j]).
		/// </summary>
		public static bool[] AndEQ(double a, int[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			bool[] result=new bool[n2];
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a,b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a,b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(double[,] a, int b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			bool[] result=new bool[n1];
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(double[] a, int[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			if (a.Length!=n1) {throw new Exception("The length of a must match the number of rows in b.");}
			bool[] result=new bool[n2];
			if (a.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a[n1-1],b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[i],b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// The column check against b.Length runs before the empty branch. An a with zero columns
		/// and an empty b therefore return n1 true values.
		/// </summary>
		public static bool[] AndEQ(double[,] a, int[] b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			if (n2!=b.Length) {throw new Exception("The number of columns in a must match the length of b.");}
			bool[] result=new bool[n1];
			if (b.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b[n2-1]));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b[i]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[,] AndEQ(double[,] a, int[,] b){
			int a1,a2; GetMatBounds(a,out a1,out a2);
			int b1,b2; GetMatBounds(b,out b1,out b2);
			if (a2!=b1) {throw new Exception("The number of columns in a must match the number of rows in b.");}
			int n=a1; int p=b2;
			bool[,] result=new bool[n,p];
			if (a2==0){
				for(int i=0;i<n;i++){
					for(int j=0;j<p;j++){result[i,j]=true;}
				}
				return result;
			}
			for(int i=0;i<n;i++){
				for(int j=0;j<p;j++){
					bool sumResult=And(true,EQ(a[i,a2-1],b[a2-1,j]));
					for(int k=(a2-2);k>=0;k--){
						sumResult=And(sumResult,EQ(a[i,k],b[k,j]));
					}
					result[i,j]=sumResult;
				}
			}
			return result;
		}
		/// <summary>
		/// In this group both operands are doubles, so EQ receives a double on each side.
		/// </summary>
		public static bool AndEQ(double a, double[] b){
			if (b.Length==0) {return true;}
			bool result=And(true,EQ(a,b[b.Length-1]));
			for(int i=(b.Length-2);i>=0;i--){
				result=And(result,EQ(a,b[i]));
			}
			return result;
		}
		public static bool AndEQ(double[] a, double b){
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b));
			}
			return result;
		}
		/// <summary>
		/// For a = {1.0, 2.0} and b = {1.0, 2.0}, EQ(2.0, 2.0) is called first and EQ(1.0, 1.0)
		/// second, each folded into the running value with And.
		/// </summary>
		public static bool AndEQ(double[] a, double[] b){
			if (a.Length!=b.Length){throw new Exception("The length of a and b must match.");}
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b[b.Length-1]));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b[i]));
			}
			return result;
		}
		public static bool[] AndEQ(double a, double[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			bool[] result=new bool[n2];
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a,b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a,b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(double[,] a, double b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			bool[] result=new bool[n1];
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(double[] a, double[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			if (a.Length!=n1) {throw new Exception("The length of a must match the number of rows in b.");}
			bool[] result=new bool[n2];
			if (a.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a[n1-1],b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[i],b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(double[,] a, double[] b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			if (n2!=b.Length) {throw new Exception("The number of columns in a must match the length of b.");}
			bool[] result=new bool[n1];
			if (b.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b[n2-1]));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b[i]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Same n-by-p shape rule as the other matrix pairs; a mismatch throws with the
		/// rows-and-columns message before the result is allocated.
		/// </summary>
		public static bool[,] AndEQ(double[,] a, double[,] b){
			int a1,a2; GetMatBounds(a,out a1,out a2);
			int b1,b2; GetMatBounds(b,out b1,out b2);
			if (a2!=b1) {throw new Exception("The number of columns in a must match the number of rows in b.");}
			int n=a1; int p=b2;
			bool[,] result=new bool[n,p];
			if (a2==0){
				for(int i=0;i<n;i++){
					for(int j=0;j<p;j++){result[i,j]=true;}
				}
				return result;
			}
			for(int i=0;i<n;i++){
				for(int j=0;j<p;j++){
					bool sumResult=And(true,EQ(a[i,a2-1],b[a2-1,j]));
					for(int k=(a2-2);k>=0;k--){
						sumResult=And(sumResult,EQ(a[i,k],b[k,j]));
					}
					result[i,j]=sumResult;
				}
			}
			return result;
		}
		/// <summary>
		/// Bool operands on the left against double operands on the right. The shape rules and the
		/// true seed are unchanged, and each bool goes to EQ beside a double.
		/// </summary>
		public static bool AndEQ(bool a, double[] b){
			if (b.Length==0) {return true;}
			bool result=And(true,EQ(a,b[b.Length-1]));
			for(int i=(b.Length-2);i>=0;i--){
				result=And(result,EQ(a,b[i]));
			}
			return result;
		}
		public static bool AndEQ(bool[] a, double b){
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b));
			}
			return result;
		}
		/// <summary>
		/// The length check comes first, then the empty check, then the reverse walk. A mismatch
		/// throws System.Exception with the same message as the other vector pairs.
		/// </summary>
		public static bool AndEQ(bool[] a, double[] b){
			if (a.Length!=b.Length){throw new Exception("The length of a and b must match.");}
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b[b.Length-1]));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b[i]));
			}
			return result;
		}
		public static bool[] AndEQ(bool a, double[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			bool[] result=new bool[n2];
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a,b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a,b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// A bool matrix against a double scalar gives one result per row of a, folding across that
		/// row's columns from last to first.
		/// </summary>
		public static bool[] AndEQ(bool[,] a, double b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			bool[] result=new bool[n1];
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(bool[] a, double[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			if (a.Length!=n1) {throw new Exception("The length of a must match the number of rows in b.");}
			bool[] result=new bool[n2];
			if (a.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a[n1-1],b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[i],b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(bool[,] a, double[] b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			if (n2!=b.Length) {throw new Exception("The number of columns in a must match the length of b.");}
			bool[] result=new bool[n1];
			if (b.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b[n2-1]));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b[i]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// The result has as many rows as the bool matrix and as many columns as the double matrix.
		/// A zero inner dimension yields all true.
		/// </summary>
		public static bool[,] AndEQ(bool[,] a, double[,] b){
			int a1,a2; GetMatBounds(a,out a1,out a2);
			int b1,b2; GetMatBounds(b,out b1,out b2);
			if (a2!=b1) {throw new Exception("The number of columns in a must match the number of rows in b.");}
			int n=a1; int p=b2;
			bool[,] result=new bool[n,p];
			if (a2==0){
				for(int i=0;i<n;i++){
					for(int j=0;j<p;j++){result[i,j]=true;}
				}
				return result;
			}
			for(int i=0;i<n;i++){
				for(int j=0;j<p;j++){
					bool sumResult=And(true,EQ(a[i,a2-1],b[a2-1,j]));
					for(int k=(a2-2);k>=0;k--){
						sumResult=And(sumResult,EQ(a[i,k],b[k,j]));
					}
					result[i,j]=sumResult;
				}
			}
			return result;
		}
		/// <summary>
		/// Double operand first and bool second, the reverse of the group above, so EQ sees a
		/// double and then a bool.
		/// </summary>
		public static bool AndEQ(double a, bool[] b){
			if (b.Length==0) {return true;}
			bool result=And(true,EQ(a,b[b.Length-1]));
			for(int i=(b.Length-2);i>=0;i--){
				result=And(result,EQ(a,b[i]));
			}
			return result;
		}
		public static bool AndEQ(double[] a, bool b){
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b));
			}
			return result;
		}
		public static bool AndEQ(double[] a, bool[] b){
			if (a.Length!=b.Length){throw new Exception("The length of a and b must match.");}
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b[b.Length-1]));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b[i]));
			}
			return result;
		}
		public static bool[] AndEQ(double a, bool[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			bool[] result=new bool[n2];
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a,b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a,b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// One entry per row of the double matrix; each entry folds EQ(a[j,i], b) for columns i
		/// from n2-1 down to 0.
		/// </summary>
		public static bool[] AndEQ(double[,] a, bool b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			bool[] result=new bool[n1];
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(double[] a, bool[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			if (a.Length!=n1) {throw new Exception("The length of a must match the number of rows in b.");}
			bool[] result=new bool[n2];
			if (a.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a[n1-1],b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[i],b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(double[,] a, bool[] b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			if (n2!=b.Length) {throw new Exception("The number of columns in a must match the length of b.");}
			bool[] result=new bool[n1];
			if (b.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b[n2-1]));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b[i]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Double matrix against bool matrix with the same shape rule, the same early all-true
		/// return and the same reverse inner walk.
		/// </summary>
		public static bool[,] AndEQ(double[,] a, bool[,] b){
			int a1,a2; GetMatBounds(a,out a1,out a2);
			int b1,b2; GetMatBounds(b,out b1,out b2);
			if (a2!=b1) {throw new Exception("The number of columns in a must match the number of rows in b.");}
			int n=a1; int p=b2;
			bool[,] result=new bool[n,p];
			if (a2==0){
				for(int i=0;i<n;i++){
					for(int j=0;j<p;j++){result[i,j]=true;}
				}
				return result;
			}
			for(int i=0;i<n;i++){
				for(int j=0;j<p;j++){
					bool sumResult=And(true,EQ(a[i,a2-1],b[a2-1,j]));
					for(int k=(a2-2);k>=0;k--){
						sumResult=And(sumResult,EQ(a[i,k],b[k,j]));
					}
					result[i,j]=sumResult;
				}
			}
			return result;
		}
		/// <summary>
		/// Int against bool: this group covers the scalar–vector, vector–scalar, vector–vector,
		/// scalar–matrix, matrix–scalar and vector–matrix shapes, with the int element always the
		/// first EQ argument.
		/// </summary>
		public static bool AndEQ(int a, bool[] b){
			if (b.Length==0) {return true;}
			bool result=And(true,EQ(a,b[b.Length-1]));
			for(int i=(b.Length-2);i>=0;i--){
				result=And(result,EQ(a,b[i]));
			}
			return result;
		}
		public static bool AndEQ(int[] a, bool b){
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b));
			}
			return result;
		}
		public static bool AndEQ(int[] a, bool[] b){
			if (a.Length!=b.Length){throw new Exception("The length of a and b must match.");}
			if (a.Length==0) {return true;}
			bool result=And(true,EQ(a[a.Length-1],b[b.Length-1]));
			for(int i=(a.Length-2);i>=0;i--){
				result=And(result,EQ(a[i],b[i]));
			}
			return result;
		}
		public static bool[] AndEQ(int a, bool[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			bool[] result=new bool[n2];
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a,b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a,b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
		public static bool[] AndEQ(int[,] a, bool b){
			int n1,n2; GetMatBounds(a,out n1,out n2);
			bool[] result=new bool[n1];
			for(int j=0;j<n1;j++){
				bool sumResult=And(true,EQ(a[j,n2-1],b));
				for(int i=(n2-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[j,i],b));
				}
				result[j]=sumResult;
			}
			return result;
		}
		/// <summary>
		/// Int vector against the rows of a bool matrix: one result per column, and an empty a
		/// gives all true after the row-count check passes.
		/// </summary>
		public static bool[] AndEQ(int[] a, bool[,] b){
			int n1,n2; GetMatBounds(b,out n1,out n2);
			if (a.Length!=n1) {throw new Exception("The length of a must match the number of rows in b.");}
			bool[] result=new bool[n2];
			if (a.Length==0){
				for(int i=0;i<result.Length;i++){result[i]=true;}
				return result;
			}
			for(int j=0;j<n2;j++){
				bool sumResult=And(true,EQ(a[n1-1],b[n1-1,j]));
				for(int i=(n1-2);i>=0;i--){
					sumResult=And(sumResult,EQ(a[i],b[i,j]));
				}
				result[j]=sumResult;
			}
			return result;
		}
	}
}
