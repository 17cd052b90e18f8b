/*
 * Applies a binomial function and a greater-than comparison element by element across scalars,
 * vectors and matrices of int, double and bool, and returns a newly allocated array. Every array
 * overload ends in a loop that calls the scalar overload of the same name. The scalar overloads do
 * the actual work: InternalBinomial for pairs involving a double, and ToAplBool conversions for
 * GT. Operands whose lengths or shapes differ are accepted only when one has a single element,
 * which is then reused against every element of the other; any other mismatch throws.
 * Matrix-vector pairs take an axis of 1 or 2 that says whether the vector runs along the rows or
 * the columns, and GetMatBounds supplies every matrix's row and column counts.
 */
using System;
using System.Windows.Forms;

namespace Garvirel {
internal sealed partial class SharpArrays {


/// <summary>
/// Pairs each element of a with one row of b, so res[i,j] = Binomial(a[i], b[i,j]). For example,
/// with b of shape 2x3 and a = {5,7}, 5 is used across all of row 0 and 7 across all of row 1. The
/// result has b's shape.
/// </summary>
public static int[,] BinomialFirstAxis(int[]a,int[,]b)
{ int rows,cols;
  // Rows and cols from b drive both the size of the result and the loop bounds.
  GetMatBounds(b,out rows,out cols); 
  // A length mismatch is accepted only when a has one element, which is then applied to all of b
  // through the scalar-matrix overload. Any other mismatch throws. An empty a against a b with
  // zero rows passes and yields an empty result.
  if (rows != a.Length) { 
     if (a.Length == 1) return Binomial(a[0],b);
     else throw new Exception("a.Length does not match the number of rows in b.");
  }
  // The result is a new array; b is only read.
  int[,] res = new int[rows,cols];
  for (int i=0 ; i<rows ; i++)
  for (int j=0 ; j<cols ; j++) 
    res[i,j] = Binomial(a[i],b[i,j]);
  return res;
}

/// <summary>
/// Like the first-axis form, but a is indexed by column: res[i,j] = Binomial(a[j], b[i,j]). With b
/// of shape 2x3 and a = {1,2,3}, column 0 uses 1 in both rows, column 2 uses 3.
/// </summary>
public static int[,] BinomialSecondAxis(int[]a,int[,]b)
{ int rows,cols;
  GetMatBounds(b,out rows,out cols); 
  // Here a must match the column count, not the row count; a one-element a again falls back to the
  // scalar-matrix overload.
  if (cols != a.Length) { 
     if (a.Length == 1) return Binomial(a[0],b);
     else throw new Exception("a.Length does not match the number of columns in b.");
  }
  int[,] res = new int[rows,cols];
  for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[j],b[i,j]);
   return res;
}




  /// <summary>
  /// Uses the same a for every element of b, in row-major order. There is no shape check, so a 0xN
  /// matrix simply gives an empty result.
  /// </summary>
  public static int[,] Binomial(int a,int[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols);
    int[,] res = new int[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a,b[i,j]);
    return res;
  }

  /// <summary>
  /// Mirror of the scalar-matrix case: the matrix element stays the first argument and b the second
  /// for every cell.
  /// </summary>
  public static int[,] Binomial(int[,] a, int b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    int[,] res = new int[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i,j],b);
    return res;
  }


  /// <summary>
  /// Same-shape matrices are combined cell by cell. If the shapes differ, a 1x1 operand acts as a
  /// scalar: a = {{4}} with b of shape 2x2 returns Binomial(4, b). A 1x1 a is tested before a 1x1
  /// b.
  /// </summary>
  public static int[,] Binomial(int[,] a,int[,] b)
  { int rows1,cols1,rows2,cols2;
    GetMatBounds(a,out rows1,out cols1);
    GetMatBounds(b,out rows2,out cols2);
    // Both 1x1 means the shapes already match, so such pairs skip this block and use the loop
    // below.
    if (rows1!=rows2 || cols1!=cols2) { 
       if (rows1==1 && cols1==1) return Binomial(a[0,0],b);
       else if (rows2==1 && cols2==1) return Binomial(a,b[0,0]);         
       else throw new Exception("a and b are not the same shape.");
    }
    // Sized from a, which at this point equals b's shape.
    int[,] res = new int[rows1,cols1];
    for (int i=0 ; i<rows1 ; i++)
    for (int j=0 ; j<cols1 ; j++) 
      res[i,j] = Binomial(a[i,j],b[i,j]);
    return res;
  }





  /// <summary>
  /// The int-double scalar case delegates directly to InternalBinomial with a first and b second;
  /// every double-result overload in this block ends here.
  /// </summary>
  public static double Binomial(int a,double b)
  {
    return InternalBinomial(a,b);
  }

  /// <summary>
  /// One result per element of b, each computed with the fixed a.
  /// </summary>
  public static double[] Binomial(int a,double[] b)
  {
    double[] res = new double[b .Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = Binomial(a,b[i]);
    return res;
  }

  /// <summary>
  /// One result per element of a, each computed with the fixed b.
  /// </summary>
  public static double[] Binomial(int[] a,double b)
  {
    double[] res = new double[a.Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = Binomial(a[i],b);
    return res;
  }
  

  /// <summary>
  /// The single-element branches run only when the lengths differ. For example, a = {3} with b =
  /// {0.5,1.5,2.5} becomes Binomial(3, b) and gives three results. Equal lengths, including two
  /// empty arrays, go through the pairwise loop.
  /// </summary>
  public static double[] Binomial(int[] a,double[] b)
  { if (a.Length != b.Length) {
    if (a.Length == 1) return Binomial(a[0],b);
    if (b.Length == 1) return Binomial(a,b[0]);
    throw new Exception ("a.length != b.Length");
    }
    double[] res = new double[a.Length];
    for (int i=0 ; i<res.Length; i++)
      res[i] = Binomial(a[i],b[i]);
    return res;
  }



  /// <summary>
  /// An axis of 1 matches b to the rows of a; an axis of 2 matches b to the columns. Any other
  /// value, including 0, throws.
  /// </summary>
  public static double[,] Binomial(int[,] a,double[] b, int axis)
  { switch (axis) {
    case 1 : return BinomialFirstAxis(a,b) ;
    case 2 : return BinomialSecondAxis(a,b);
    default : throw new Exception ("axis must be 1 or 2") ;
    }
  }

  /// <summary>
  /// The matrix element stays the first argument and the vector element the second, so the operand
  /// order of the public call is kept: res[i,j] = Binomial(a[i,j], b[i]).
  /// </summary>
  private static double[,] BinomialFirstAxis(int[,] a,double[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    // b must have one entry per row; a one-entry b is applied to every cell of a.
    if (rows != b.Length) { 
      if (b.Length == 1) return Binomial(a,b[0]);
      else throw new Exception("b.Length does not equal the number of rows in a.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i,j],b[i]);
    return res;
  }

  /// <summary>
  /// The vector is indexed by column: res[i,j] = Binomial(a[i,j], b[j]), so b must have one entry
  /// per column.
  /// </summary>
  private static double[,] BinomialSecondAxis(int[,] a,double[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    if (cols != b.Length) { 
      if (b.Length == 1) return Binomial(a,b[0]);
      else throw new Exception("b.Length does not match the number of columns in a.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
      for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i,j],b[j]);
    return res;
  }


  /// <summary>
  /// Dispatches on axis for an int vector against a double matrix; the vector stays the first
  /// operand in both cases.
  /// </summary>
  public static double[,] Binomial(int[] a,double[,] b, int axis)
  { switch (axis) {
    case 1 : return BinomialFirstAxis(a,b) ;
    case 2 : return BinomialSecondAxis(a,b);
    default : throw new Exception ("axis is not 1 or 2") ;
    }
  }

  /// <summary>
  /// a[i] is paired with row i of b; a must have one entry per row of b, or a single entry.
  /// </summary>
  public static double[,] BinomialFirstAxis(int[] a,double[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (rows != a.Length) { 
      if (a.Length == 1) return Binomial(a[0],b);
      else throw new Exception("a.Length does not match the number of rows in b.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i],b[i,j]);
    return res;
  }

  /// <summary>
  /// a[j] is paired with column j of b; a must have one entry per column of b, or a single entry.
  /// </summary>
  public static double[,] BinomialSecondAxis(int[] a,double[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (cols != a.Length) { 
      if (a.Length == 1) return Binomial(a[0],b);
      else throw new Exception("a.Length does not match the number of columns in b.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[j],b[i,j]);
     return res;
  }




  /// <summary>
  /// Broadcasts the int scalar over every cell of the double matrix.
  /// </summary>
  public static double[,] Binomial(int a,double[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols);
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a,b[i,j]);
    return res;
  }

  /// <summary>
  /// Broadcasts the double scalar over every cell of the int matrix, with the matrix element as the
  /// first argument.
  /// </summary>
  public static double[,] Binomial(int[,] a, double b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i,j],b);
    return res;
  }

//     OVERLOADS FOR pair of ARRAYS

  public static double[,] Binomial(int[,] a,double[,] b)
  { int rows1,cols1,rows2,cols2;
    // Cell-by-cell binomial of an int matrix with a double matrix of the same shape; a 1x1 operand
    // on either side is reused for every cell of the other.
    GetMatBounds(a,out rows1,out cols1);
    GetMatBounds(b,out rows2,out cols2);
    if (rows1!=rows2 || cols1!=cols2) { 
       if (rows1==1 && cols1==1) return Binomial(a[0,0],b);
       else if (rows2==1 && cols2==1) return Binomial(a,b[0,0]);         
       else throw new Exception("a and b are not the same shape.");
    }
    double[,] res = new double[rows1,cols1];
    for (int i=0 ; i<rows1 ; i++)
    for (int j=0 ; j<cols1 ; j++) 
      res[i,j] = Binomial(a[i,j],b[i,j]);
    return res;
  }



  /// <summary>
  /// The double-int scalar case also delegates to InternalBinomial, keeping a first.
  /// </summary>
  public static double Binomial( double a,int b)
  {
    return InternalBinomial(a,b);
  }

  /// <summary>
  /// Fixed double a applied against each int in b.
  /// </summary>
  public static double[] Binomial(double a,int[] b)
  {
    double[] res = new double[b .Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = Binomial(a,b[i]);
    return res;
  }

  /// <summary>
  /// Each double in a paired with the fixed int b.
  /// </summary>
  public static double[] Binomial(double[] a,int b)
  {
    double[] res = new double[a.Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = Binomial(a[i],b);
    return res;
  }
  

  /// <summary>
  /// Pairwise over equal lengths; if exactly one side has a single element it is broadcast,
  /// otherwise throws.
  /// </summary>
  public static double[] Binomial(double[] a,int[] b)
  { if (a.Length != b.Length) {
    if (a.Length == 1) return Binomial(a[0],b);
    if (b.Length == 1) return Binomial(a,b[0]);
    throw new Exception ("a.length != b.Length");
    }
    double[] res = new double[a.Length];
    for (int i=0 ; i<res.Length; i++)
      res[i] = Binomial(a[i],b[i]);
    return res;
  }



  /// <summary>
  /// Axis 1 means one entry of b per row of a, axis 2 one per column; anything else throws.
  /// </summary>
  public static double[,] Binomial(double[,] a,int[] b, int axis)
  { switch (axis) {
    case 1 : return BinomialFirstAxis(a,b) ;
    case 2 : return BinomialSecondAxis(a,b);
    default : throw new Exception ("axis must be 1 or 2") ;
    }
  }

  /// <summary>
  /// res[i,j] = Binomial(a[i,j], b[i]); a one-entry b acts as a scalar.
  /// </summary>
  private static double[,] BinomialFirstAxis(double[,] a,int[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    if (rows != b.Length) { 
      if (b.Length == 1) return Binomial(a,b[0]);
      else throw new Exception("b.Length does not equal the number of rows in a.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i,j],b[i]);
    return res;
  }

  /// <summary>
  /// res[i,j] = Binomial(a[i,j], b[j]); b's length must equal the column count unless it is 1.
  /// </summary>
  private static double[,] BinomialSecondAxis(double[,] a,int[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    if (cols != b.Length) { 
      if (b.Length == 1) return Binomial(a,b[0]);
      else throw new Exception("b.Length does not match the number of columns in a.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i,j],b[j]);
    return res;
  }



  /// <summary>
  /// Selects row-wise or column-wise pairing of the double vector against the int matrix.
  /// </summary>
  public static double[,] Binomial(double[] a,int[,] b, int axis)
  { switch (axis) {
    case 1 : return BinomialFirstAxis(a,b) ;
    case 2 : return BinomialSecondAxis(a,b);
    default : throw new Exception ("axis is not 1 or 2") ;
    }
  }

  /// <summary>
  /// a[i] applies to all of row i of b.
  /// </summary>
  public static double[,] BinomialFirstAxis(double[] a,int[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (rows != a.Length) { 
      if (a.Length == 1) return Binomial(a[0],b);
      else throw new Exception("a.Length does not match the number of rows in b.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i],b[i,j]);
    return res;
  }

  /// <summary>
  /// a[j] applies to all of column j of b.
  /// </summary>
  public static double[,] BinomialSecondAxis(double[] a,int[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (cols != a.Length) { 
      if (a.Length == 1) return Binomial(a[0],b);
      else throw new Exception("a.Length does not match the number of columns in b.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[j],b[i,j]);
     return res;
  }




  /// <summary>
  /// Broadcasts the double scalar over the int matrix.
  /// </summary>
  public static double[,] Binomial(double a,int[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols);
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a,b[i,j]);
    return res;
  }

  /// <summary>
  /// Broadcasts the int scalar over the double matrix, with the matrix cell kept as the first
  /// operand.
  /// </summary>
  public static double[,] Binomial(double[,] a, int b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i,j],b);
    return res;
  }

//     OVERLOADS FOR pair of ARRAYS

  public static double[,] Binomial(double[,] a,int[,] b)
  { int rows1,cols1,rows2,cols2;
    // Cell-by-cell over equal shapes, with a 1x1 on either side broadcast; any other shape
    // mismatch throws.
    GetMatBounds(a,out rows1,out cols1);
    GetMatBounds(b,out rows2,out cols2);
    if (rows1!=rows2 || cols1!=cols2) { 
       if (rows1==1 && cols1==1) return Binomial(a[0,0],b);
       else if (rows2==1 && cols2==1) return Binomial(a,b[0,0]);         
       else throw new Exception("a and b are not the same shape.");
    }
    double[,] res = new double[rows1,cols1];
    for (int i=0 ; i<rows1 ; i++)
    for (int j=0 ; j<cols1 ; j++) 
      res[i,j] = Binomial(a[i,j],b[i,j]);
    return res;
  }




  /// <summary>
  /// Both operands are doubles here; this also reaches InternalBinomial.
  /// </summary>
  public static double Binomial(double a,double b)
  {
    return InternalBinomial(a,b);
  }

  /// <summary>
  /// Vector result with one entry per element of b.
  /// </summary>
  public static double[] Binomial(double a,double[] b)
  {
    double[] res = new double[b .Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = Binomial(a,b[i]);
    return res;
  }

  /// <summary>
  /// Vector result with one entry per element of a.
  /// </summary>
  public static double[] Binomial(double[] a,double b)
  {
    double[] res = new double[a.Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = Binomial(a[i],b);
    return res;
  }
  

  /// <summary>
  /// Same length rule as the other vector pairs: equal lengths are paired index by index, and a
  /// single-element side is reused.
  /// </summary>
  public static double[] Binomial(double[] a,double[] b)
  { if (a.Length != b.Length) {
    if (a.Length == 1) return Binomial(a[0],b);
    if (b.Length == 1) return Binomial(a,b[0]);
    throw new Exception ("a.length != b.Length");
    }
    double[] res = new double[a.Length];
    for (int i=0 ; i<res.Length; i++)
      res[i] = Binomial(a[i],b[i]);
    return res;
  }



  /// <summary>
  /// The axis chooses whether b lines up with the rows (1) or the columns (2) of a.
  /// </summary>
  public static double[,] Binomial(double[,] a,double[] b, int axis)
  { switch (axis) {
    case 1 : return BinomialFirstAxis(a,b) ;
    case 2 : return BinomialSecondAxis(a,b);
    default : throw new Exception ("axis must be 1 or 2") ;
    }
  }

  /// <summary>
  /// Row i of a uses b[i]; for a 3x2 a, b must have length 3, or 1.
  /// </summary>
  private static double[,] BinomialFirstAxis(double[,] a,double[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    if (rows != b.Length) { 
      if (b.Length == 1) return Binomial(a,b[0]);
      else throw new Exception("b.Length does not equal the number of rows in a.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i,j],b[i]);
    return res;
  }

  /// <summary>
  /// Column j of a uses b[j]; for a 3x2 a, b must have length 2, or 1.
  /// </summary>
  private static double[,] BinomialSecondAxis(double[,] a,double[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    if (cols != b.Length) { 
      if (b.Length == 1) return Binomial(a,b[0]);
      else throw new Exception("b.Length does not match the number of columns in a.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i,j],b[j]);
    return res;
  }


  /// <summary>
  /// Same axis choice with the vector as the left operand.
  /// </summary>
  public static double[,] Binomial(double[] a,double[,] b, int axis)
  { switch (axis) {
    case 1 : return BinomialFirstAxis(a,b) ;
    case 2 : return BinomialSecondAxis(a,b);
    default : throw new Exception ("axis is not 1 or 2") ;
    }
  }

  /// <summary>
  /// a[i] is combined with every cell in row i of b.
  /// </summary>
  public static double[,] BinomialFirstAxis(double[] a,double[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (rows != a.Length) { 
      if (a.Length == 1) return Binomial(a[0],b);
      else throw new Exception("a.Length does not match the number of rows in b.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i],b[i,j]);
    return res;
  }

  /// <summary>
  /// a[j] is combined with every cell in column j of b.
  /// </summary>
  public static double[,] BinomialSecondAxis(double[] a,double[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (cols != a.Length) { 
      if (a.Length == 1) return Binomial(a[0],b);
      else throw new Exception("a.Length does not match the number of columns in b.");
    }
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[j],b[i,j]);
     return res;
  }




  /// <summary>
  /// One scalar against every cell of b.
  /// </summary>
  public static double[,] Binomial(double a,double[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols);
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a,b[i,j]);
    return res;
  }

  /// <summary>
  /// Every cell of a against one scalar.
  /// </summary>
  public static double[,] Binomial(double[,] a, double b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    double[,] res = new double[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = Binomial(a[i,j],b);
    return res;
  }

//     OVERLOADS FOR pair of ARRAYS

  public static double[,] Binomial(double[,] a,double[,] b)
  { int rows1,cols1,rows2,cols2;
    // The double-double matrix pair follows the same shape rule as the int forms above it.
    GetMatBounds(a,out rows1,out cols1);
    GetMatBounds(b,out rows2,out cols2);
    if (rows1!=rows2 || cols1!=cols2) { 
       if (rows1==1 && cols1==1) return Binomial(a[0,0],b);
       else if (rows2==1 && cols2==1) return Binomial(a,b[0,0]);         
       else throw new Exception("a and b are not the same shape.");
    }
    double[,] res = new double[rows1,cols1];
    for (int i=0 ; i<rows1 ; i++)
    for (int j=0 ; j<cols1 ; j++) 
      res[i,j] = Binomial(a[i,j],b[i,j]);
    return res;
  }























//  ############ GREATER THAN.
//  ############ GREATER THAN.
//  ############ GREATER THAN.

  public static bool GT(bool a,bool b)
  {
    // Both bools pass through ToAplBool and the results are compared with >, so the outcome
    // depends on the values ToAplBool gives true and false.
    return ToAplBool(a) > ToAplBool(b);
  }

  /// <summary>
  /// Compares the fixed a against each element of b.
  /// </summary>
  public static bool[] GT(bool a,bool[] b)
  {
    bool[] res = new bool [b .Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = GT(a,b[i]);
    return res;
  }

  /// <summary>
  /// Compares each element of a against the fixed b.
  /// </summary>
  public static bool[] GT(bool[] a,bool b)
  {
    bool[] res = new bool[a.Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = GT(a[i],b);
    return res;
  }
  

  /// <summary>
  /// Index-by-index comparison over equal lengths. A one-element side is compared against every
  /// element of the other; any other mismatch throws.
  /// </summary>
  public static bool[] GT(bool[] a,bool[] b)
  { if (a.Length != b.Length) {
    if (a.Length == 1) return GT(a[0],b);
    if (b.Length == 1) return GT(a,b[0]);
    throw new Exception ("a.length != b.Length");
    }
    bool[] res = new bool[a.Length];
    for (int i=0 ; i<res.Length; i++)
      res[i] = GT(a[i],b[i]);
    return res;
  }



  /// <summary>
  /// An axis of 1 aligns b with the rows of a and an axis of 2 with its columns; any other axis
  /// throws.
  /// </summary>
  public static bool[,] GT(bool[,] a,bool[] b, int axis)
  { switch (axis) {
    case 1 : return GTFirstAxis(a,b) ;
    case 2 : return GTSecondAxis(a,b);
    default : throw new Exception ("axis must be 1 or 2") ;
    }
  }

  /// <summary>
  /// res[i,j] = GT(a[i,j], b[i]); the left/right order of the comparison is kept.
  /// </summary>
  private static bool[,] GTFirstAxis(bool[,] a,bool[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    if (rows != b.Length) { 
      if (b.Length == 1) return GT(a,b[0]);
      else throw new Exception("b.Length does not equal the number of rows in a.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i,j],b[i]);
    return res;
  }

  /// <summary>
  /// res[i,j] = GT(a[i,j], b[j]); b needs one entry per column, or a single entry.
  /// </summary>
  private static bool[,] GTSecondAxis(bool[,] a,bool[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    if (cols != b.Length) { 
      if (b.Length == 1) return GT(a,b[0]);
      else throw new Exception("b.Length does not match the number of columns in a.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i,j],b[j]);
    return res;
  }


  /// <summary>
  /// Dispatch for a bool vector on the left of a bool matrix.
  /// </summary>
  public static bool[,] GT(bool[] a,bool[,] b, int axis)
  { switch (axis) {
    case 1 : return GTFirstAxis(a,b) ;
    case 2 : return GTSecondAxis(a,b);
    default : throw new Exception ("axis is not 1 or 2") ;
    }
  }

  /// <summary>
  /// a[i] is compared against every cell in row i of b.
  /// </summary>
  public static bool[,] GTFirstAxis(bool[] a,bool[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (rows != a.Length) { 
      if (a.Length == 1) return GT(a[0],b);
      else throw new Exception("a.Length does not match the number of rows in b.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i],b[i,j]);
    return res;
  }

  /// <summary>
  /// a[j] is compared against every cell in column j of b.
  /// </summary>
  public static bool[,] GTSecondAxis(bool[] a,bool[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (cols != a.Length) { 
      if (a.Length == 1) return GT(a[0],b);
      else throw new Exception("a.Length does not match the number of columns in b.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[j],b[i,j]);
     return res;
  }




  /// <summary>
  /// Compares one bool against every cell of the matrix, giving a matrix of b's shape.
  /// </summary>
  public static bool[,] GT(bool a,bool[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols);
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a,b[i,j]);
    return res;
  }

  /// <summary>
  /// Compares every cell against one bool.
  /// </summary>
  public static bool[,] GT(bool[,] a, bool b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i,j],b);
    return res;
  }

//     OVERLOADS FOR pair of ARRAYS

  public static bool[,] GT(bool[,] a,bool[,] b)
  { int rows1,cols1,rows2,cols2;
    // Cell-by-cell comparison of equal-shape bool matrices; a 1x1 on either side is broadcast,
    // otherwise a shape mismatch throws.
    GetMatBounds(a,out rows1,out cols1);
    GetMatBounds(b,out rows2,out cols2);
    if (rows1!=rows2 || cols1!=cols2) { 
       if (rows1==1 && cols1==1) return GT(a[0,0],b);
       else if (rows2==1 && cols2==1) return GT(a,b[0,0]);         
       else throw new Exception("a and b are not the same shape.");
    }
    bool[,] res = new bool[rows1,cols1];
    for (int i=0 ; i<rows1 ; i++)
    for (int j=0 ; j<cols1 ; j++) 
      res[i,j] = GT(a[i,j],b[i,j]);
    return res;
  }



  /// <summary>
  /// Only the bool side is converted; a is compared as an int, so any value above ToAplBool(b)
  /// yields true.
  /// </summary>
  public static bool GT(int a,bool b)
  {
    return a > ToAplBool(b);
  }

  /// <summary>
  /// Compares the int a against each bool in b.
  /// </summary>
  public static bool[] GT(int a,bool[] b)
  {
    bool[] res = new bool[b .Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = GT(a,b[i]);
    return res;
  }

  /// <summary>
  /// Compares each int in a against the fixed bool b.
  /// </summary>
  public static bool[] GT(int[] a,bool b)
  {
    bool[] res = new bool[a.Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = GT(a[i],b);
    return res;
  }
  

  /// <summary>
  /// Pairwise over equal lengths, with single-element broadcasting when the lengths differ.
  /// </summary>
  public static bool[] GT(int[] a,bool[] b)
  { if (a.Length != b.Length) {
    if (a.Length == 1) return GT(a[0],b);
    if (b.Length == 1) return GT(a,b[0]);
    throw new Exception ("a.length != b.Length");
    }
    bool[] res = new bool[a.Length];
    for (int i=0 ; i<res.Length; i++)
      res[i] = GT(a[i],b[i]);
    return res;
  }



  /// <summary>
  /// Selects the row-wise or column-wise pairing of the bool vector with the int matrix.
  /// </summary>
  public static bool[,] GT(int[,] a,bool[] b, int axis)
  { switch (axis) {
    case 1 : return GTFirstAxis(a,b) ;
    case 2 : return GTSecondAxis(a,b);
    default : throw new Exception ("axis must be 1 or 2") ;
    }
  }

  /// <summary>
  /// Row i of a is compared against b[i]; the int stays on the left.
  /// </summary>
  private static bool[,] GTFirstAxis(int[,] a,bool[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    if (rows != b.Length) { 
      if (b.Length == 1) return GT(a,b[0]);
      else throw new Exception("b.Length does not equal the number of rows in a.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i,j],b[i]);
    return res;
  }

  /// <summary>
  /// Column j of a is compared against b[j].
  /// </summary>
  private static bool[,] GTSecondAxis(int[,] a,bool[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    if (cols != b.Length) { 
      if (b.Length == 1) return GT(a,b[0]);
      else throw new Exception("b.Length does not match the number of columns in a.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i,j],b[j]);
    return res;
  }


  /// <summary>
  /// Dispatch for an int vector on the left of a bool matrix.
  /// </summary>
  public static bool[,] GT(int[] a,bool[,] b, int axis)
  { switch (axis) {
    case 1 : return GTFirstAxis(a,b) ;
    case 2 : return GTSecondAxis(a,b);
    default : throw new Exception ("axis is not 1 or 2") ;
    }
  }

  /// <summary>
  /// a[i] is compared against row i of b; a needs one entry per row of b, or one entry.
  /// </summary>
  public static bool[,] GTFirstAxis(int[] a,bool[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (rows != a.Length) { 
      if (a.Length == 1) return GT(a[0],b);
      else throw new Exception("a.Length does not match the number of rows in b.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i],b[i,j]);
    return res;
  }

  /// <summary>
  /// a[j] is compared against column j of b; a needs one entry per column of b, or one entry.
  /// </summary>
  public static bool[,] GTSecondAxis(int[] a,bool[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (cols != a.Length) { 
      if (a.Length == 1) return GT(a[0],b);
      else throw new Exception("a.Length does not match the number of columns in b.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[j],b[i,j]);
     return res;
  }




  /// <summary>
  /// One int compared against every bool cell.
  /// </summary>
  public static bool[,] GT(int a,bool[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols);
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a,b[i,j]);
    return res;
  }

  /// <summary>
  /// Every int cell compared against one bool.
  /// </summary>
  public static bool[,] GT(int[,] a, bool b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i,j],b);
    return res;
  }

//     OVERLOADS FOR pair of ARRAYS

  public static bool[,] GT(int[,] a,bool[,] b)
  { int rows1,cols1,rows2,cols2;
    // Equal-shape int and bool matrices are compared cell by cell, with a 1x1 operand broadcast.
    GetMatBounds(a,out rows1,out cols1);
    GetMatBounds(b,out rows2,out cols2);
    if (rows1!=rows2 || cols1!=cols2) { 
       if (rows1==1 && cols1==1) return GT(a[0,0],b);
       else if (rows2==1 && cols2==1) return GT(a,b[0,0]);         
       else throw new Exception("a and b are not the same shape.");
    }
    bool[,] res = new bool[rows1,cols1];
    for (int i=0 ; i<rows1 ; i++)
    for (int j=0 ; j<cols1 ; j++) 
      res[i,j] = GT(a[i,j],b[i,j]);
    return res;
  }









  /// <summary>
  /// Mirror of the int-bool case: only a is converted, then compared against the int b.
  /// </summary>
  public static bool GT(bool a,int b)
  {
    return ToAplBool(a) > b;
  }

  /// <summary>
  /// Fixed bool a compared against each int in b.
  /// </summary>
  public static bool[] GT(bool a,int[] b)
  {
    bool[] res = new bool [b .Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = GT(a,b[i]);
    return res;
  }

  /// <summary>
  /// Each bool in a compared against the fixed int b.
  /// </summary>
  public static bool[] GT(bool[] a,int b)
  {
    bool[] res = new bool[a.Length];
    for (int i=0 ; i<res.Length ; i++) res[i] = GT(a[i],b);
    return res;
  }
  

  /// <summary>
  /// Pairwise over equal lengths; a single-element side is broadcast, any other mismatch throws.
  /// </summary>
  public static bool[] GT(bool[] a,int[] b)
  { if (a.Length != b.Length) {
    if (a.Length == 1) return GT(a[0],b);
    if (b.Length == 1) return GT(a,b[0]);
    throw new Exception ("a.length != b.Length");
    }
    bool[] res = new bool[a.Length];
    for (int i=0 ; i<res.Length; i++)
      res[i] = GT(a[i],b[i]);
    return res;
  }



  /// <summary>
  /// An axis of 1 aligns the int vector with rows and an axis of 2 with columns; any other value
  /// throws.
  /// </summary>
  public static bool[,] GT(bool[,] a,int[] b, int axis)
  { switch (axis) {
    case 1 : return GTFirstAxis(a,b) ;
    case 2 : return GTSecondAxis(a,b);
    default : throw new Exception ("axis must be 1 or 2") ;
    }
  }

  /// <summary>
  /// Row i of the bool matrix is compared against b[i].
  /// </summary>
  private static bool[,] GTFirstAxis(bool[,] a,int[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    if (rows != b.Length) { 
      if (b.Length == 1) return GT(a,b[0]);
      else throw new Exception("b.Length does not equal the number of rows in a.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i,j],b[i]);
    return res;
  }

  /// <summary>
  /// Column j of the bool matrix is compared against b[j].
  /// </summary>
  private static bool[,] GTSecondAxis(bool[,] a,int[] b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    if (cols != b.Length) { 
      if (b.Length == 1) return GT(a,b[0]);
      else throw new Exception("b.Length does not match the number of columns in a.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i,j],b[j]);
    return res;
  }


  /// <summary>
  /// Dispatch for a bool vector on the left of an int matrix.
  /// </summary>
  public static bool[,] GT(bool[] a,int[,] b, int axis)
  { switch (axis) {
    case 1 : return GTFirstAxis(a,b) ;
    case 2 : return GTSecondAxis(a,b);
    default : throw new Exception ("axis is not 1 or 2") ;
    }
  }

  /// <summary>
  /// a[i] is compared against every int in row i of b.
  /// </summary>
  public static bool[,] GTFirstAxis(bool[] a,int[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (rows != a.Length) { 
      if (a.Length == 1) return GT(a[0],b);
      else throw new Exception("a.Length does not match the number of rows in b.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i],b[i,j]);
    return res;
  }

  /// <summary>
  /// a[j] is compared against every int in column j of b.
  /// </summary>
  public static bool[,] GTSecondAxis(bool[] a,int[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols); 
    if (cols != a.Length) { 
      if (a.Length == 1) return GT(a[0],b);
      else throw new Exception("a.Length does not match the number of columns in b.");
    }
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[j],b[i,j]);
     return res;
  }




  /// <summary>
  /// One bool compared against each cell of the int matrix.
  /// </summary>
  public static bool[,] GT(bool a,int[,] b)
  { int rows,cols;
    GetMatBounds(b,out rows,out cols);
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a,b[i,j]);
    return res;
  }

  /// <summary>
  /// Each bool cell compared against one int, giving a result of a's shape.
  /// </summary>
  public static bool[,] GT(bool[,] a, int b)
  { int rows,cols;
    GetMatBounds(a,out rows,out cols);
    bool[,] res = new bool[rows,cols];
    for (int i=0 ; i<rows ; i++)
    for (int j=0 ; j<cols ; j++) 
      res[i,j] = GT(a[i,j],b);
    return res;
  }

}


}
