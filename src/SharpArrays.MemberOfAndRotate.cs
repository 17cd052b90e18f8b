/*
 * Rotation, membership, transpose and grading helpers for APL-style arrays of int, double, char,
 * string and bool, as scalars, vectors and 2D matrices. The Rotate overloads shift elements
 * cyclically along the last axis. The RotateFirst overloads shift along the first axis, and for
 * scalars and vectors they simply call Rotate. MemberOf compares each element of the left argument
 * against the whole right argument, and its result has the left argument's shape. GradeUp and
 * GradeDown copy their input and return 1-based positions, reordered by the merge sort further
 * down, which carries a values array along with the keys.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;

namespace Garvirel
{
	using System;
		
	internal sealed partial class SharpArrays	
	{
    /// <summary>
    /// Rotates each column of data on its own along dimension 0: column iz is shifted by count[iz],
    /// and the result has the same shape as data.
    /// </summary>
    public static double[,] RotateFirst(int[] count, double[,] data) {
			int a_dim0, a_dim1;
      GetMatBounds(data, out a_dim0, out a_dim1);
      // count needs exactly one entry per entry of dimension 1 (one per column), because it is
      // indexed by the column counter iz.
      if (count.Length != a_dim1) {throw new Exception("count.Length must be the same as the number of rows in data.");}
      var z = new double[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim1; iz++) {
      	// When there are zero rows, Remainder is skipped and the inner loop does not run, so the
      	// result is an empty array of the same shape.
      	int i = a_dim0 > 0 ? Remainder(a_dim0, count[iz]) : 0;
	      for (int jz = 0; jz < a_dim0; jz++) {
	      	// i only ever grows by one past the end, so one subtraction wraps it; the negative
	      	// branch can act only on the first pass, when the start value from Remainder is below
	      	// zero.
	      	if (i >= a_dim0) {i -= a_dim0;}
	      	else if (i < 0) {i += a_dim0;}
	      	// Worked example: with 3 rows and a start of 2 for this column, jz = 0, 1, 2 reads
	      	// rows 2, then 3 wrapped to 0, then 1.
	      	z[jz, iz] = data[i, iz];
	      	i++;
	      }
	    }
	    return z;
	  }		          

	  // Rotate Single
	  public static char Rotate(int count, char data) {
      // A scalar has no axis to rotate, so it comes back unchanged whatever count is.
      return data;
	  }

	  // Rotate array 1D
	  public static char[] Rotate(int count, char[] data) {
	  	int z_dim0 = data.Length;
      var z = new char[z_dim0];
	  	// The start index comes from Remainder of count by the length. An empty array skips the
	  	// call and returns an empty result.
	  	int i = z_dim0 > 0 ? Remainder(data.Length, count) : 0;
	    for (int jz = 0; jz < z.Length; jz++) {
	    	// i rises one per step, so past the end one subtraction wraps it to 0; a negative
	    	// start is lifted into range by one addition.
	    	if (i >= z_dim0) {i -= z_dim0;}
	    	else if (i < 0) {i += z_dim0;}
	    	// Worked example: with a, b, c, d and a start of 1, the reads are at 1, 2, 3 and then
	    	// 4 wrapped to 0, giving b, c, d, a.
	    	z[jz] = data[i];
	    	i++;
	    }
	    return z;
    }
    
	  // Rotate array 2D.
	  public static char[,] Rotate(int count, char[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      var z = new char[a_dim0, a_dim1];
	    // Every row is shifted by the same amount along dimension 1, so a single start column j is
	    // computed once and shared by all rows.
	    int j = a_dim1 > 0 ? Remainder(a_dim1, count) : 0;
	    for (int jz = 0; jz < a_dim1; jz++) {
	    	if (j >= a_dim1) {j -= a_dim1;}
	    	else if (j < 0) {j += a_dim1;}
     		for (int iz = 0; iz < a_dim0; iz++) {
     			// Whole column j of the source becomes column jz of the result; j then advances
     			// and wraps as in the vector case.
     			z[iz, jz] = data[iz, j];
     		}
	    	j++;
	    }
	    return z;
	  }
	
	  public static char[,] Rotate(int[] count, char[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      // This per-row form needs one count per row (dimension 0), since count is indexed by the row
      // counter iz.
      if (count.Length != a_dim0) {throw new Exception("count.Length must be the same as the number of rows in data.");}
      var z = new char[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
	    	// Each row gets its own start column from its own count, so rows can shift by
	    	// different amounts.
	    	int j = a_dim1 > 0 ? Remainder(a_dim1, count[iz]) : 0;
	      for (int jz = 0; jz < a_dim1; jz++) {
	      	if (j >= a_dim1) {j -= a_dim1;}
	      	else if (j < 0) {j += a_dim1;}
        	z[iz, jz] = data[iz, j];
	        j++;
	      }
	    }
      return z;
	  }

	
	  // Rotate Single
	  public static char RotateFirst(int count, char data) {
      // A char scalar goes through the scalar Rotate, which returns it unchanged.
      return Rotate(count, data);
	  }

	  // Rotate array 1D
	  public static char[] RotateFirst(int count, char[] data) {
	  	// On a vector the first axis and the last axis are the same, so this reuses Rotate.
	  	return Rotate(count, data);
    }
    
	  // Rotate array 2D.
	  public static char[,] RotateFirst(int count, char[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      var z = new char[a_dim0, a_dim1];
	    // One start row is shared by all columns, so whole rows can be moved as units.
	    int i = a_dim0 > 0 ? Remainder(a_dim0, count) : 0;
	    for (int jz = 0; jz < a_dim0; jz++) {
	    	if (i >= a_dim0) {i -= a_dim0;}
	    	else if (i < 0) {i += a_dim0;}
	    	// Array.Copy treats a 2D array as a flat sequence in row-major order. Copying a_dim1
	    	// elements from offset i * a_dim1 therefore moves all of source row i into result row
	    	// jz.
	    	Array.Copy(data, i * a_dim1, z, jz * a_dim1, a_dim1);
	    	i++;
	    }
	    return z;
	  }

	  public static char[,] RotateFirst(int[] count, char[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      // One count per column is required; each column is rotated on its own along dimension 0, in
      // the same way as the double version above.
      if (count.Length != a_dim1) {throw new Exception("count.Length must be the same as the number of rows in data.");}
      var z = new char[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim1; iz++) {
	    	int i = a_dim0 > 0 ? Remainder(a_dim0, count[iz]) : 0;
	      for (int jz = 0; jz < a_dim0; jz++) {
	      	if (i >= a_dim0) {i -= a_dim0;}
	      	else if (i < 0) {i += a_dim0;}
          z[jz, iz] = data[i, iz];
	        i++;
	      }
	    }
      return z;
	  }

    
	  // Rotate array 1D
	  public static string[] Rotate(int count, string[] data) {
	  	// Same cyclic walk as the char vector version. The string references are placed into a new
	  	// array in rotated order.
	  	int z_dim0 = data.Length;
      var z = new string[z_dim0];
	  	int i = z_dim0 > 0 ? Remainder(data.Length, count) : 0;
	    for (int jz = 0; jz < z.Length; jz++) {
	    	if (i >= z_dim0) {i -= z_dim0;}
	    	else if (i < 0) {i += z_dim0;}
	    	z[jz] = data[i];
	    	i++;
	    }
	    return z;
    }
    
	  // Rotate array 2D.
	  public static string[,] Rotate(int count, string[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      var z = new string[a_dim0, a_dim1];
	    // A single start column is shared by all rows, and each result column is filled from
	    // source column j.
	    int j = a_dim1 > 0 ? Remainder(a_dim1, count) : 0;
	    for (int jz = 0; jz < a_dim1; jz++) {
	    	if (j >= a_dim1) {j -= a_dim1;}
	    	else if (j < 0) {j += a_dim1;}
     		for (int iz = 0; iz < a_dim0; iz++) {
     			z[iz, jz] = data[iz, j];
     		}
	    	j++;
	    }
	    return z;
	  }
	
	  public static string[,] Rotate(int[] count, string[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      // One count entry per row. Each row is shifted along dimension 1 by its own amount.
      if (count.Length != a_dim0) {throw new Exception("count.Length must be the same as the number of rows in data.");}
      var z = new string[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
	    	int j = a_dim1 > 0 ? Remainder(a_dim1, count[iz]) : 0;
	      for (int jz = 0; jz < a_dim1; jz++) {
	      	if (j >= a_dim1) {j -= a_dim1;}
	      	else if (j < 0) {j += a_dim1;}
        	z[iz, jz] = data[iz, j];
	        j++;
	      }
	    }
      return z;
	  }

	
	  // Rotate Single
	  public static string RotateFirst(int count, string data) {
      // Delegates to the Rotate overload that takes a single string.
      return Rotate(count, data);
	  }

	  // Rotate array 1D
	  public static string[] RotateFirst(int count, string[] data) {
	  	// A vector's first axis is its only axis, so the vector Rotate gives the same result.
	  	return Rotate(count, data);
    }
    
	  // Rotate array 2D.
	  public static string[,] RotateFirst(int count, string[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      var z = new string[a_dim0, a_dim1];
	    int i = a_dim0 > 0 ? Remainder(a_dim0, count) : 0;
	    for (int jz = 0; jz < a_dim0; jz++) {
	    	if (i >= a_dim0) {i -= a_dim0;}
	    	else if (i < 0) {i += a_dim0;}
	    	// Row-major Array.Copy moves source row i whole into result row jz, as in the char
	    	// version.
	    	Array.Copy(data, i * a_dim1, z, jz * a_dim1, a_dim1);
	    	i++;
	    }
	    return z;
	  }

	  public static string[,] RotateFirst(int[] count, string[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      // One count entry per column; column iz is shifted along dimension 0 by count[iz].
      if (count.Length != a_dim1) {throw new Exception("count.Length must be the same as the number of rows in data.");}
      var z = new string[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim1; iz++) {
	    	int i = a_dim0 > 0 ? Remainder(a_dim0, count[iz]) : 0;
	      for (int jz = 0; jz < a_dim0; jz++) {
	      	if (i >= a_dim0) {i -= a_dim0;}
	      	else if (i < 0) {i += a_dim0;}
          z[jz, iz] = data[i, iz];
	        i++;
	      }
	    }
      return z;
	  }

    
	  // Rotate Single
	  public static bool Rotate(int count, bool data) {
      // A bool scalar has no axis, so it is returned unchanged.
      return data;
	  }

	  // Rotate array 1D
	  public static bool[] Rotate(int count, bool[] data) {
	  	int z_dim0 = data.Length;
      var z = new bool[z_dim0];
	  	// Empty input skips Remainder; otherwise the start index is wrapped while the loop walks,
	  	// as in the other vector overloads.
	  	int i = z_dim0 > 0 ? Remainder(data.Length, count) : 0;
	    for (int jz = 0; jz < z.Length; jz++) {
	    	if (i >= z_dim0) {i -= z_dim0;}
	    	else if (i < 0) {i += z_dim0;}
	    	z[jz] = data[i];
	    	i++;
	    }
	    return z;
    }
    
	  // Rotate array 2D.
	  public static bool[,] Rotate(int count, bool[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
	    // All rows share one start column along dimension 1.
	    int j = a_dim1 > 0 ? Remainder(a_dim1, count) : 0;
	    for (int jz = 0; jz < a_dim1; jz++) {
	    	if (j >= a_dim1) {j -= a_dim1;}
	    	else if (j < 0) {j += a_dim1;}
     		for (int iz = 0; iz < a_dim0; iz++) {
     			z[iz, jz] = data[iz, j];
     		}
	    	j++;
	    }
	    return z;
	  }
	
	  public static bool[,] Rotate(int[] count, bool[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      // One count entry per row; each row gets its own start column.
      if (count.Length != a_dim0) {throw new Exception("count.Length must be the same as the number of rows in data.");}
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
	    	int j = a_dim1 > 0 ? Remainder(a_dim1, count[iz]) : 0;
	      for (int jz = 0; jz < a_dim1; jz++) {
	      	if (j >= a_dim1) {j -= a_dim1;}
	      	else if (j < 0) {j += a_dim1;}
        	z[iz, jz] = data[iz, j];
	        j++;
	      }
	    }
      return z;
	  }

	
	  // Rotate Single
	  public static bool RotateFirst(int count, bool data) {
      // Delegates to the scalar Rotate, which returns data as is.
      return Rotate(count, data);
	  }

	  // Rotate array 1D
	  public static bool[] RotateFirst(int count, bool[] data) {
	  	// For a vector, rotating along the first axis is the same as Rotate.
	  	return Rotate(count, data);
    }
    
	  // Rotate array 2D.
	  public static bool[,] RotateFirst(int count, bool[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
	    int i = a_dim0 > 0 ? Remainder(a_dim0, count) : 0;
	    for (int jz = 0; jz < a_dim0; jz++) {
	    	if (i >= a_dim0) {i -= a_dim0;}
	    	else if (i < 0) {i += a_dim0;}
	    	// Copies source row i whole into result row jz using row-major offsets.
	    	Array.Copy(data, i * a_dim1, z, jz * a_dim1, a_dim1);
	    	i++;
	    }
	    return z;
	  }

	  public static bool[,] RotateFirst(int[] count, bool[,] data) {
			int a_dim0, a_dim1;
	  	GetMatBounds(data, out a_dim0, out a_dim1);
      // One count entry per column; each column is rotated along dimension 0 by its own count.
      if (count.Length != a_dim1) {throw new Exception("count.Length must be the same as the number of rows in data.");}
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim1; iz++) {
	    	int i = a_dim0 > 0 ? Remainder(a_dim0, count[iz]) : 0;
	      for (int jz = 0; jz < a_dim0; jz++) {
	      	if (i >= a_dim0) {i -= a_dim0;}
	      	else if (i < 0) {i += a_dim0;}
          z[jz, iz] = data[i, iz];
	        i++;
	      }
	    }
      return z;
	  }

    
    /// <summary>
    /// With two scalars, membership reduces to a single equality test.
    /// </summary>
    public static bool MemberOf(int a, int b) {
    	return a == b;
    }
    /// <summary>
    /// Linear scan that returns true at the first equal element. An empty b gives false.
    /// </summary>
    public static bool MemberOf(int a, int[] b) {
      for (int ib = 0; ib < b.Length; ib++) {
        if (a == b[ib]) {return true;}
      }
      return false;
    }
    /// <summary>
    /// Scans b row by row and stops at the first match. If either dimension is zero the loops do
    /// not run and the result is false.
    /// </summary>
    public static bool MemberOf(int a, int[,] b) {
			int b_dim0, b_dim1;
	  	GetMatBounds(b, out b_dim0, out b_dim1);
      for (int ib = 0; ib < b_dim0; ib++) {
        for (int jb = 0; jb < b_dim1; jb++) {
          if (a == b[ib, jb]) {return true;}
        }
      }
      return false;
    }
    /// <summary>
    /// Element-wise equality with one value; the result has the same length as a.
    /// </summary>
    public static bool[] MemberOf(int[] a, int b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = a[jz] == b;
      }
      return z;
    }
    /// <summary>
    /// Each element of a is tested against all of b, so the cost is a.Length times b.Length; the
    /// result follows a's shape, not b's.
    /// </summary>
    public static bool[] MemberOf(int[] a, int[] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    public static bool[] MemberOf(int[] a, int[,] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    /// <summary>
    /// The result keeps a's two dimensions, with one flag per element.
    /// </summary>
    public static bool[,] MemberOf(int[,] a, int b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = a[iz, jz] == b;
        }
      }
      return z;
    }
    /// <summary>
    /// Each cell of a is looked up in the vector b through the scalar-in-vector overload.
    /// </summary>
    public static bool[,] MemberOf(int[,] a, int[] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    /// <summary>
    /// Each cell of a is looked up in the matrix b through the scalar-in-matrix overload.
    /// </summary>
    public static bool[,] MemberOf(int[,] a, int[,] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    

    /// <summary>
    /// The int is promoted to double before ==, so 2 matches 2.0 but not 2.5.
    /// </summary>
    public static bool MemberOf(int a, double b) {
    	return a == b;
    }
    /// <summary>
    /// Each comparison promotes the int to double; the scan stops at the first match.
    /// </summary>
    public static bool MemberOf(int a, double[] b) {
      for (int ib = 0; ib < b.Length; ib++) {
        if (a == b[ib]) {return true;}
      }
      return false;
    }
    /// <summary>
    /// Mixed int and double scan over a matrix; an empty matrix gives false.
    /// </summary>
    public static bool MemberOf(int a, double[,] b) {
			int b_dim0, b_dim1;
	  	GetMatBounds(b, out b_dim0, out b_dim1);
      for (int ib = 0; ib < b_dim0; ib++) {
        for (int jb = 0; jb < b_dim1; jb++) {
          if (a == b[ib, jb]) {return true;}
        }
      }
      return false;
    }
    /// <summary>
    /// Promotes each int element to double for the comparison with b.
    /// </summary>
    public static bool[] MemberOf(int[] a, double b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = a[jz] == b;
      }
      return z;
    }
    /// <summary>
    /// Each int element is looked up in the double vector.
    /// </summary>
    public static bool[] MemberOf(int[] a, double[] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    public static bool[] MemberOf(int[] a, double[,] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    /// <summary>
    /// Compares each cell against b after int-to-double promotion.
    /// </summary>
    public static bool[,] MemberOf(int[,] a, double b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = a[iz, jz] == b;
        }
      }
      return z;
    }
    public static bool[,] MemberOf(int[,] a, double[] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    public static bool[,] MemberOf(int[,] a, double[,] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    

    /// <summary>
    /// The int b is promoted to double. A NaN in a never equals anything under ==, so NaN is never
    /// a member.
    /// </summary>
    public static bool MemberOf(double a, int b) {
    	return a == b;
    }
    /// <summary>
    /// Stops at the first element equal to a after promotion.
    /// </summary>
    public static bool MemberOf(double a, int[] b) {
      for (int ib = 0; ib < b.Length; ib++) {
        if (a == b[ib]) {return true;}
      }
      return false;
    }
    public static bool MemberOf(double a, int[,] b) {
			int b_dim0, b_dim1;
	  	GetMatBounds(b, out b_dim0, out b_dim1);
      for (int ib = 0; ib < b_dim0; ib++) {
        for (int jb = 0; jb < b_dim1; jb++) {
          if (a == b[ib, jb]) {return true;}
        }
      }
      return false;
    }
    /// <summary>
    /// Each double element is compared with b after b is promoted.
    /// </summary>
    public static bool[] MemberOf(double[] a, int b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = a[jz] == b;
      }
      return z;
    }
    public static bool[] MemberOf(double[] a, int[] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    public static bool[] MemberOf(double[] a, int[,] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    /// <summary>
    /// One flag per cell of a, from a promoted equality test.
    /// </summary>
    public static bool[,] MemberOf(double[,] a, int b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = a[iz, jz] == b;
        }
      }
      return z;
    }
    public static bool[,] MemberOf(double[,] a, int[] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    public static bool[,] MemberOf(double[,] a, int[,] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    

    /// <summary>
    /// Uses double ==, so NaN matches nothing, and 0.0 and -0.0 compare equal.
    /// </summary>
    public static bool MemberOf(double a, double b) {
    	return a == b;
    }
    /// <summary>
    /// Exact equality with no tolerance: a value that differs only by rounding error is not found.
    /// </summary>
    public static bool MemberOf(double a, double[] b) {
      for (int ib = 0; ib < b.Length; ib++) {
        if (a == b[ib]) {return true;}
      }
      return false;
    }
    public static bool MemberOf(double a, double[,] b) {
			int b_dim0, b_dim1;
	  	GetMatBounds(b, out b_dim0, out b_dim1);
      for (int ib = 0; ib < b_dim0; ib++) {
        for (int jb = 0; jb < b_dim1; jb++) {
          if (a == b[ib, jb]) {return true;}
        }
      }
      return false;
    }
    /// <summary>
    /// Exact element-wise equality; the result length equals a.Length.
    /// </summary>
    public static bool[] MemberOf(double[] a, double b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = a[jz] == b;
      }
      return z;
    }
    public static bool[] MemberOf(double[] a, double[] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    public static bool[] MemberOf(double[] a, double[,] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    /// <summary>
    /// Exact equality per cell of a against the scalar b.
    /// </summary>
    public static bool[,] MemberOf(double[,] a, double b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = a[iz, jz] == b;
        }
      }
      return z;
    }
    public static bool[,] MemberOf(double[,] a, double[] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    public static bool[,] MemberOf(double[,] a, double[,] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    

    /// <summary>
    /// Chars compare by their UTF-16 code unit, so the test is case-sensitive.
    /// </summary>
    public static bool MemberOf(char a, char b) {
    	return a == b;
    }
    /// <summary>
    /// Returns true at the first equal char; an empty b gives false.
    /// </summary>
    public static bool MemberOf(char a, char[] b) {
      for (int ib = 0; ib < b.Length; ib++) {
        if (a == b[ib]) {return true;}
      }
      return false;
    }
    public static bool MemberOf(char a, char[,] b) {
			int b_dim0, b_dim1;
	  	GetMatBounds(b, out b_dim0, out b_dim1);
      for (int ib = 0; ib < b_dim0; ib++) {
        for (int jb = 0; jb < b_dim1; jb++) {
          if (a == b[ib, jb]) {return true;}
        }
      }
      return false;
    }
    /// <summary>
    /// One flag per char of a.
    /// </summary>
    public static bool[] MemberOf(char[] a, char b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = a[jz] == b;
      }
      return z;
    }
    public static bool[] MemberOf(char[] a, char[] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    public static bool[] MemberOf(char[] a, char[,] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    /// <summary>
    /// The result keeps a's shape, with one equality flag per cell.
    /// </summary>
    public static bool[,] MemberOf(char[,] a, char b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = a[iz, jz] == b;
        }
      }
      return z;
    }
    public static bool[,] MemberOf(char[,] a, char[] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    public static bool[,] MemberOf(char[,] a, char[,] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    

    /// <summary>
    /// String == compares contents, not references, and two nulls compare equal.
    /// </summary>
    public static bool MemberOf(string a, string[] b) {
      for (int ib = 0; ib < b.Length; ib++) {
        if (a == b[ib]) {return true;}
      }
      return false;
    }
    /// <summary>
    /// Scans the matrix row by row and returns at the first string equal to a.
    /// </summary>
    public static bool MemberOf(string a, string[,] b) {
			int b_dim0, b_dim1;
	  	GetMatBounds(b, out b_dim0, out b_dim1);
      for (int ib = 0; ib < b_dim0; ib++) {
        for (int jb = 0; jb < b_dim1; jb++) {
          if (a == b[ib, jb]) {return true;}
        }
      }
      return false;
    }
    /// <summary>
    /// Compares each string in a with b by value; the result has a's length.
    /// </summary>
    public static bool[] MemberOf(string[] a, string b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = a[jz] == b;
      }
      return z;
    }
    public static bool[] MemberOf(string[] a, string[] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    public static bool[] MemberOf(string[] a, string[,] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    /// <summary>
    /// Value equality per cell of a against b.
    /// </summary>
    public static bool[,] MemberOf(string[,] a, string b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = a[iz, jz] == b;
        }
      }
      return z;
    }
    public static bool[,] MemberOf(string[,] a, string[] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    public static bool[,] MemberOf(string[,] a, string[,] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    

    /// <summary>
    /// For bools, membership of a scalar is plain equality.
    /// </summary>
    public static bool MemberOf(bool a, bool b) {
    	return a == b;
    }
    /// <summary>
    /// Returns true as soon as any element equals a; this stops at the first match.
    /// </summary>
    public static bool MemberOf(bool a, bool[] b) {
      for (int ib = 0; ib < b.Length; ib++) {
        if (a == b[ib]) {return true;}
      }
      return false;
    }
    public static bool MemberOf(bool a, bool[,] b) {
			int b_dim0, b_dim1;
	  	GetMatBounds(b, out b_dim0, out b_dim1);
      for (int ib = 0; ib < b_dim0; ib++) {
        for (int jb = 0; jb < b_dim1; jb++) {
          if (a == b[ib, jb]) {return true;}
        }
      }
      return false;
    }
    /// <summary>
    /// One equality flag per element of a.
    /// </summary>
    public static bool[] MemberOf(bool[] a, bool b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = a[jz] == b;
      }
      return z;
    }
    public static bool[] MemberOf(bool[] a, bool[] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    public static bool[] MemberOf(bool[] a, bool[,] b) {
      var z = new bool[a.Length];
      for (int jz = 0; jz < z.Length; jz++) {
        z[jz] = MemberOf(a[jz], b);
      }
      return z;
    }
    /// <summary>
    /// One flag per cell of a, true where the cell equals b.
    /// </summary>
    public static bool[,] MemberOf(bool[,] a, bool b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = a[iz, jz] == b;
        }
      }
      return z;
    }
    public static bool[,] MemberOf(bool[,] a, bool[] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }
    public static bool[,] MemberOf(bool[,] a, bool[,] b) {
			int a_dim0, a_dim1;
	  	GetMatBounds(a, out a_dim0, out a_dim1);
      var z = new bool[a_dim0, a_dim1];
      for (int iz = 0; iz < a_dim0; iz++) {
        for (int jz = 0; jz < a_dim1; jz++) {
          z[iz, jz] = MemberOf(a[iz, jz], b);
        }
      }
      return z;
    }

    // Overloaded functions Transpose for int.
    public static int Transpose(int data) {
      // A scalar transposes to itself.
      return data;
    }

    // Overloaded functions Transpose for int[].
    public static int[] Transpose(int[] data) {
      // A vector has one axis, so transposing gives an element-for-element copy in a new array
      // rather than the same instance.
      var z = new int[data.Length];
      for (int iz = 0; iz < data.Length; iz++) {
        z[iz] = data[iz];
      }
      return z;
    }

    // Overloaded functions Transpose for int[,].
    public static int[,] Transpose(int[,] data) {
			int data_dim0, data_dim1;
	  	GetMatBounds(data, out data_dim0, out data_dim1);
			// The result dimensions are swapped, so a 2 by 3 input gives a 3 by 2 result.
			var z = new int[data_dim1, data_dim0];
      for (int iz = 0; iz < data_dim0; iz++) {
        for (int jz = 0; jz < data_dim1; jz++) {
          // Element (iz, jz) moves to (jz, iz); for example, data[0, 2] lands in z[2, 0].
          z[jz, iz] = data[iz, jz];
        }
      }
      return z;
    }

    // Overloaded functions Transpose for double.
    public static double Transpose(double data) {
      // Scalar input is returned as is.
      return data;
    }

    // Overloaded functions Transpose for double[].
    public static double[] Transpose(double[] data) {
      // Copies into a new array, so later changes to the result do not touch data.
      var z = new double[data.Length];
      for (int iz = 0; iz < data.Length; iz++) {
        z[iz] = data[iz];
      }
      return z;
    }

    // Overloaded functions Transpose for double[,].
    public static double[,] Transpose(double[,] data) {
			int data_dim0, data_dim1;
	  	GetMatBounds(data, out data_dim0, out data_dim1);
			// Allocates the swapped shape before copying each element across the diagonal.
			var z = new double[data_dim1, data_dim0];
      for (int iz = 0; iz < data_dim0; iz++) {
        for (int jz = 0; jz < data_dim1; jz++) {
          z[jz, iz] = data[iz, jz];
        }
      }
      return z;
    }

    // Overloaded functions Transpose for char.
    public static char Transpose(char data) {
      // A char scalar is returned unchanged.
      return data;
    }

    // Overloaded functions Transpose for char[].
    public static char[] Transpose(char[] data) {
      // A new array holding the same chars in the same order.
      var z = new char[data.Length];
      for (int iz = 0; iz < data.Length; iz++) {
        z[iz] = data[iz];
      }
      return z;
    }

    // Overloaded functions Transpose for char[,].
    public static char[,] Transpose(char[,] data) {
			int data_dim0, data_dim1;
	  	GetMatBounds(data, out data_dim0, out data_dim1);
			// Swapped dimensions; each element is placed at the mirrored index.
			var z = new char[data_dim1, data_dim0];
      for (int iz = 0; iz < data_dim0; iz++) {
        for (int jz = 0; jz < data_dim1; jz++) {
          z[jz, iz] = data[iz, jz];
        }
      }
      return z;
    }

    // Overloaded functions Transpose for bool.
    public static bool Transpose(bool data) {
      // A bool scalar is returned unchanged.
      return data;
    }

    // Overloaded functions Transpose for bool[].
    public static bool[] Transpose(bool[] data) {
      // Copy of the bool vector in the same order.
      var z = new bool[data.Length];
      for (int iz = 0; iz < data.Length; iz++) {
        z[iz] = data[iz];
      }
      return z;
    }

    // Overloaded functions Transpose for bool[,].
    public static bool[,] Transpose(bool[,] data) {
			int data_dim0, data_dim1;
	  	GetMatBounds(data, out data_dim0, out data_dim1);
			// Result shape is dimension 1 by dimension 0 of data.
			var z = new bool[data_dim1, data_dim0];
      for (int iz = 0; iz < data_dim0; iz++) {
        for (int jz = 0; jz < data_dim1; jz++) {
          z[jz, iz] = data[iz, jz];
        }
      }
      return z;
    }
    /// <summary>
    /// Sorts a copy of data so that the caller's array is not reordered. The index array travels
    /// with the keys through every swap and merge, so it ends up listing the original positions in
    /// sorted order.
    /// </summary>
    public static int[] GradeUp(int[] data) {
      var a = new int[data.Length];
      var z = new int[data.Length];
      for (int iz = 0; iz < a.Length; iz++) {
        a[iz] = data[iz];
        // Positions are 1-based, so the first element of data is reported as 1.
        z[iz] = 1 + iz;
      }
      // MergeSort reorders a and z together; the reordered z is returned and the sorted keys are
      // dropped.
      MergeSort(a, z);
      return z;
    }
    /// <summary>
    /// Same scheme for doubles: a private copy of the keys and a 1-based index array that moves
    /// with them.
    /// </summary>
    public static int[] GradeUp(double[] data) {
      var a = new double[data.Length];
      var z = new int[data.Length];
      for (int iz = 0; iz < a.Length; iz++) {
        a[iz] = data[iz];
        z[iz] = 1 + iz;
      }
      MergeSort(a, z);
      return z;
    }
    public static int[] GradeUp(char[] data) {
      var a = new char[data.Length];
      var z = new int[data.Length];
      for (int iz = 0; iz < a.Length; iz++) {
        a[iz] = data[iz];
        z[iz] = 1 + iz;
      }
      MergeSort(a, z);
      return z;
    }
    public static int[] GradeUp(bool[] data) {
      var a = new bool[data.Length];
      var z = new int[data.Length];
      for (int iz = 0; iz < a.Length; iz++) {
        a[iz] = data[iz];
        z[iz] = 1 + iz;
      }
      MergeSort(a, z);
      return z;
    }

    /// <summary>
    /// Builds the same key copy and 1-based indices as GradeUp but orders them with MergeDownSort.
    /// </summary>
    public static int[] GradeDown(int[] data) {
      var a = new int[data.Length];
      var z = new int[data.Length];
      for (int iz = 0; iz < a.Length; iz++) {
        a[iz] = data[iz];
        z[iz] = 1 + iz;
      }
      // MergeDownSort permutes z together with a; z is returned as the grade.
      MergeDownSort(a, z);
      return z;
    }
    public static int[] GradeDown(double[] data) {
      var a = new double[data.Length];
      var z = new int[data.Length];
      for (int iz = 0; iz < a.Length; iz++) {
        a[iz] = data[iz];
        z[iz] = 1 + iz;
      }
      MergeDownSort(a, z);
      return z;
    }
    public static int[] GradeDown(char[] data) {
      var a = new char[data.Length];
      var z = new int[data.Length];
      for (int iz = 0; iz < a.Length; iz++) {
        a[iz] = data[iz];
        z[iz] = 1 + iz;
      }
      MergeDownSort(a, z);
      return z;
    }
    public static int[] GradeDown(bool[] data) {
      var a = new bool[data.Length];
      var z = new int[data.Length];
      for (int iz = 0; iz < a.Length; iz++) {
        a[iz] = data[iz];
        z[iz] = 1 + iz;
      }
      MergeDownSort(a, z);
      return z;
    }

    // This routine implements the standard apl algorithm for grading where members that compare equal are
    // in their original order.

    private static void MergeSort(int[] keys, int[] values)
    {
      // Preliminary check       
      if (keys.Length != values.Length) {throw new Exception("The length of keys and values must be the same.");}
      // The scratch buffers match the input length, so any sub-range merge fits in them starting
      // at index 0.
      var keysCopy = new int[keys.Length];
      var valuesCopy = new int[values.Length];
      // The range is inclusive. An empty array passes nUpper = -1 and a one-element array passes
      // equal bounds, and in both cases neither branch of MergeSortInternal runs.
      MergeSortInternal(keys, keysCopy, values, valuesCopy, 0, keys.Length - 1);
    }

    /// <summary>
    /// Sorts keys[nLower..nUpper] in place, inclusive at both ends, and applies every move to
    /// values at the same indices.
    /// </summary>
    private static void MergeSortInternal(int[] keys, int[] keysBuffer, int[] values, int[] valuesBuffer, int nLower, int nUpper)
    {
      // This is a recursive 2-way merge sort.
      // keysBuffer, valuesBuffer are buffers that are used temporarily when merge operations are performed.
      if (nUpper - nLower == 1) {
        // A two-element range is settled by one GT test and a swap of both the keys and the
        // values, with no merge step.
        if (GT(keys[nLower], keys[nUpper])) {
          var keysTemp = keys[nLower];
          keys[nLower] = keys[nUpper];
          keys[nUpper] = keysTemp;
          var valuesTemp = values[nLower];
          values[nLower] = values[nUpper];
          values[nUpper] = valuesTemp;
        }
      } else if (nUpper - nLower > 1) {
        // Splits at the midpoint. For the range 0..4 the midpoint is 2, giving 0..2 and 3..4; both
        // halves must be sorted before the merge.
        MergeSortInternal(keys, keysBuffer, values, valuesBuffer, nLower, (nLower + nUpper)/2);
        MergeSortInternal(keys, keysBuffer, values, valuesBuffer, (nLower + nUpper)/2 + 1, nUpper);
        // nMiddle is passed as the first index of the upper half, midpoint + 1, which is the split
        // MergeSortMerge expects.
        MergeSortMerge(keys, keysBuffer, values, valuesBuffer, nLower, (nLower + nUpper)/2 + 1, nUpper);
      }
    }
    
    private static void MergeSortMerge(int[] keys, int[] keysBuffer, int[] values, int[] valuesBuffer, int nLower, int nMiddle, int nUpper)
    {
      // This routine takes keys and values, which are composed of two blocks, the lower block from
      // nLower to nMiddle - 1 and the upper block from nMiddle to nUpper. The blocks are both sorted
      // independently.
      //
      // This routine creates a new list, keysBuffer (and valuesBuffer) that has every element from
      // the left and right block, with the elements sorted. Then, keys and (values) are overwritten
      // with the sorted entries in keysBuffer and valuesBuffer.
      
      // Here, we merge elements from the left and right list.
      // Compare left and right hand lists starting with the left and right end of the list, and keep merging
      // the list together until we get to the end of one of the lists.
      var j = 0;
      // n_lower walks the lower block, which ends before nMiddle; n_upper walks the upper block,
      // which ends at nUpper inclusive.
      var n_lower = nLower;
      var n_upper = nMiddle;
      while ((n_lower < nMiddle) && (n_upper <= nUpper)) {
        // When LE returns true, the element from the lower block, which came earlier in the range,
        // goes to the buffer first; otherwise the upper-block element does.
        if (LE(keys[n_lower], keys[n_upper])) {
          keysBuffer[j] = keys[n_lower];
          valuesBuffer[j] = values[n_lower];
          n_lower++;
        } else {
          keysBuffer[j] = keys[n_upper];
          valuesBuffer[j] = values[n_upper];
          n_upper++;
        }
        j++;
      }
      // The main loop stops when either block runs out, so at most one of these two tail loops has
      // elements left to copy.
      while (n_lower < nMiddle) {
        keysBuffer[j] = keys[n_lower];
        valuesBuffer[j] = values[n_lower];
        n_lower++;
        j++;
      }
      while (n_upper <= nUpper) {
        keysBuffer[j] = keys[n_upper];
        valuesBuffer[j] = values[n_upper];
        n_upper++;
        j++;
      }
      
      // Finally, we copy the elements in valuesBuffer and keysBuffer into values and keys.
      n_lower = nLower;
      // The buffer was filled from index 0, so j restarts at 0 while n_lower starts at nLower,
      // mapping buffer slot j back to range index nLower + j.
      j = 0;
      while (n_lower <= nUpper) {
        keys[n_lower] = keysBuffer[j];
        values[n_lower] = valuesBuffer[j];
        n_lower++;
        j++;
      } 
    }

    /// <summary>
    /// Sorts keys alone, with no paired values, using a same-length scratch buffer.
    /// </summary>
    private static void MergeSort(int[] keys)
    {
      var keysCopy = new int[keys.Length];
      // Uses the inclusive range 0..Length-1, so an empty array gives the bounds 0 and -1.
      MergeSortInternal(keys, keysCopy, 0, keys.Length - 1);
    }
  }
}
