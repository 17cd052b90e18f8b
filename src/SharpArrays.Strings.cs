/* This file implements array-oriented primitives, aka APL primitives for
 * people who don't like APL symbols.
 */
using System;
using System.Text;
using System.Globalization;

// The naming conventions are meant to mimic APL conventions:
//
// All primitives return a value.  For example, Without removes the
// indicated items from the array and returns the new array.

namespace Garvirel {

  /// <summary>
  /// Methods for Array operations.
  /// </summary>
  sealed partial class SharpArrays {

    //////////////////////////////////////////////////////////////////////////
    //                           SUPPORT ROUTINES                           //
    //////////////////////////////////////////////////////////////////////////

    #region Support routines.
    
    private static Array TakeCols ( int count, Array data ) {
      // Result has exactly |count| columns; when |count| exceeds the source width the extra
      // columns keep the element type's default value. Example: count=4 on a 3x2 matrix gives 3x4
      // with columns 2 and 3 left at default.
      int rc, cc;
      GetMatBounds( data, out rc, out cc );

      Array result;
      if( count >= 0 ) {

        result = Array.CreateInstance( data.GetType().GetElementType(),
                                            rc, count );

        for(int i = 0; i < Math.Min( count, cc ); i++) {
          for(int j = 0; j < rc; j++) {
            result.SetValue( data.GetValue( j, i ), j, i );
          }
        }
      } else {
        // Negative count takes from the right: the last source column lands in the last result
        // column, and copying stops once the source runs out, so leading result columns stay
        // default.
        count *= -1;

        result = Array.CreateInstance( data.GetType().GetElementType(),
                                            rc, count );

        int last = cc - 1;
        for(int i = count - 1 ; i >= 0 ; i--) {

          for(int j = 0; j < rc; j++) {
            result.SetValue( data.GetValue( j, last ), j, i );
          }
          last--;
          if( last < 0 )
            break;
        }
      }
      return result;
    }

    #endregion

    //////////////////////////////////////////////////////////////////////////
    //                           PUBLIC METHODS                             //
    //////////////////////////////////////////////////////////////////////////

    #region Drop methods.

    /// <summary>
    /// Drop one or more leading (positive count) or trailing (negative count)
    /// elements from a vector.
    /// </summary>
    /// <param name="count">Number of items to remove.</param>
    /// <param name="data">Input vecctor.</param>
    /// <returns>Input vector less the removed items.</returns>
    public static Array Drop ( int count, Array data ) {
      // The sign only picks the end; the magnitude is how many go. Dropping as many or more than
      // Length yields an empty vector of the same element type rather than throwing.
      int removed = Math.Abs( count );
      int newcount = data.Length - removed;
      if( newcount <= 0 )
        return Array.CreateInstance( data.GetType().GetElementType(), 0 );
      else {
        Array result = Array.CreateInstance( data.GetType().GetElementType(),
                                             newcount );
        if(count > 0) {
          // Positive count skips the first count items; negative keeps the first Length-|count|
          // items. Example: Drop(-2, [a,b,c,d]) gives [a,b].
          Array.Copy( data, count, result, 0, newcount );
        } else {
          Array.Copy( data, 0, result, 0, newcount );
        }
        return result;
      }
    } /* End Drop( int, Array ) */

    /// <summary>
    /// Drop one or more leading (positive count) or trailing (negative count)
    /// elements from a matrix.
    /// </summary>
    /// <param name="count">Number of rows to remove.</param>
    /// <param name="data">Input matrix.</param>
    /// <param name="axis">
    /// 1=Rows: drop the indicated number of rows
    /// 2=Cols: drop the indicated number of columns.
    /// </param>
    /// <returns>Input matrix less the removed rows.</returns>
    public static Array Drop ( int count, Array data, int axis ) {
      // Only rank-2 input is accepted; vectors go through Drop(int, Array).
      if( data.Rank != 2 )
        throw new ArgumentException( "data must be a matrix." );
      switch( axis ) {
      case 1: return DropRows( count, data );
      case 2: return DropCols( count, data );
      default: throw new Exception( "Axis must be "
                        + (1).ToString(CultureInfo.CurrentCulture) + " or "
                        + (2).ToString(CultureInfo.CurrentCulture) + "." );
      }
    }

    /// <summary>
    /// Drops one or more leading (positive count) or trailing (negative count)
    /// rows from a matrix.
    /// </summary>
    /// <param name="count">Number of rows to drop.</param>
    /// <param name="data">Input matrix.</param>
    /// <returns>Input matrix less the indicated number of rows.</returns>
    private static Array DropRows ( int count, Array data ) {
      Array result;
      int rows, cols;
      GetMatBounds( data, out rows, out cols );
      if( count >= 0 ) {
        // Row count is clamped at zero so dropping more rows than exist gives a 0 x cols matrix,
        // keeping the column count.
        result = Array.CreateInstance( data.GetType().GetElementType(),
                                            Math.Max( rows-count, 0 ),
                                            cols );
        int newidx = 0;
        // Starting the read at count skips the leading rows; when count >= rows the loop never
        // runs.
        for( int oldidx = count; oldidx < rows; oldidx++ ) {
          for( int i = 0; i < cols; i++ ) {
            result.SetValue( data.GetValue( oldidx, i ), newidx, i );
          }
          newidx += 1;
        }
      } else {
        // For a trailing drop the first rows-|count| rows are kept in order, so the copy starts at
        // row zero.
        count *= -1;
        int newrows = Math.Max( rows - count, 0 );
        result = Array.CreateInstance( data.GetType().GetElementType(),
                                            newrows, cols );
        int oldidx = 0;
        for( int newidx = 0; newidx < newrows; newidx++ ) {
          for( int i = 0; i < cols; i++ ) {
            result.SetValue( data.GetValue( oldidx, i ), newidx, i );
          }
          oldidx += 1;
        }
      }
      return result;
    }

    /// <summary>
    /// Drop one or more leading (positive count) or trailing (negative count)
    /// columns from a matrix.
    /// </summary>
    /// <param name="count">Number of columns to drop.</param>
    /// <param name="data">Input matrix.</param>
    /// <returns>Input matrix less the removed columns.</returns>
    private static Array DropCols ( int count, Array data ) {
      Array result;
      int rows, cols;
      GetMatBounds( data, out rows, out cols );
      if( count >= 0 ) {
        result = Array.CreateInstance( data.GetType().GetElementType(),
                                            rows, 
                                            Math.Max(cols-count, 0 ) );
        int newidx = 0;
        for( int oldidx = count; oldidx < cols; oldidx++ ) {
          for( int i = 0; i < rows; i++ ) {
            result.SetValue( data.GetValue( i, oldidx ), i, newidx );
          }
          newidx += 1;
        }
      } else {
        count *= -1;
        int newcols = Math.Max(cols-count,0);
        result = Array.CreateInstance( data.GetType().GetElementType(),
                                            rows, newcols );
        int oldidx = 0;
        for( int newidx = 0; newidx < newcols; newidx++ ) {
          for( int i = 0; i < rows; i++ ) {
            result.SetValue( data.GetValue( i, oldidx ), i, newidx );
          }
          oldidx += 1;
        }
      }
      return result;
    }

    #endregion

    #region Take string.

    /// <summary>
    /// Take one (1 or true) or zero (0 or false) elements from a string.
    /// </summary>
    /// <param name="count">Length of the vector to construct.</param>
    /// <param name="data">Input data.</param>
    /// <returns>True => data[0] (blank if data is empty), False => empty string.</returns>
    public static string Take( bool[] count, string data ) {
      if( count.Length != 1 )
        throw new ArgumentException( "count must be a one element boolean array" );
      else
        return Take( count[0], data );
    }

    /// <summary>
    /// Take characters from a string using a one element count.
    /// </summary>
    /// <param name="count">Length of the vector to construct.</param>
    /// <param name="data">Input data.</param>
    /// <returns>The result of taking count[0] characters from data.</returns>
    public static string Take( int[] count, string data ) {
      if( count.Length != 1 )
        throw new ArgumentException( "count must be a one element integer array" );
      else
        return Take( count[0], data );
    }

    /// <summary>
    /// Take one (true) or zero (false) elements from a string.
    /// </summary>
    /// <param name="count">0 => "", 1 => one character long.</param>
    /// <param name="data">Input string.</param>
    /// <returns>True => data[0] (blank if data is empty), False => empty string.</returns>
    public static string Take( bool count, string data ) {
      if( count )
        return Take( 1, data );
      else
        return Take( 0, data );
    }

    /// <summary>
    /// Count characters from start (positive count) or from end (negative
    /// count).  Produce a string of the same length as the absoule value of
    /// count where out of range positions are filled with blank.
    /// </summary>
    /// <param name="count">Length of new vector with sign specifying start
    /// from left (+) or right (-).</param>
    /// <param name="data">Input data vector.</param>
    public static string Take( int count, string data ) {
      
      // Unlike Drop, Take always returns exactly |count| characters, padding with blanks. Example:
      // Take(5,"abc") is "abc  " and Take(-5,"abc") is "  abc".
      int len = data.Length;
      char[] result;

      if( count >= 0 ) {
        result = new char[count];
        for(int i = 0; i < count; i++) {
          if( i < len ) {
            result[i] = data[i];
          } else {
            result[i] = ' ';
          }
        }
      } else {
        count *= -1;
        result = new char[count];
        int maxidx = result.Length;
        for(int i = 0; i < count; i++) {
          // Walks the source from its end and fills the result from its end, so a short source
          // leaves blanks at the front.
          int idx = len - i - 1;
          if( idx >= 0 ) {
            result[maxidx - i - 1] = data[idx];
          } else {
            result[maxidx - i - 1] = ' ';
          }
        }
      }

      return new string( result );
    }

    #endregion

    #region Drop string

    public static string Drop( bool count, string data ) {
      if( count )
        return Drop( 1, data );
      else
        return Drop( 0, data );
    }

    public static string Drop( bool[] count, string data ) {
      if( count.Length != 1 )
        throw new ArgumentException( "count must be a one element boolean array." );
      else
        return Drop( count[0], data );
    }

    public static string Drop( int[] count, string data ) {
      if( count.Length != 1 )
        throw new ArgumentException( "count must be a one element integer array." );
      else
        return Drop( count[0], data );
    }

    public static string Drop( int count, string data ) {
      // Dropping all or more characters yields "", never a padded string.
      int removed = Math.Abs( count );
      int newcount = data.Length - removed;
      if( newcount <= 0 )
        return "";
      else {
        char[] result = new char[newcount];
        if(count > 0) {
          for(int i = 0; i < result.Length; i++) {
            // count is known positive here and newcount = Length-count, so count+i stays below
            // data.Length.
            result[i] = data[count + i];
          }
        } else {
          for(int i = 0; i < result.Length; i++) {
            result[i] = data[i];
          }
        }
        return new string(result);
      }
    }

    #endregion

    #region Compress methods.

    /// <summary>
    /// Apply exactly one each element of the mask array to the object array.
    /// </summary>
    /// <param name="mask">List of boolean elements where true causes the data
    /// item to be included and false causes it to be excluded.</param>
    /// <param name="data">List of objects corresponding one-for-one with each
    /// element of the mask data.</param>
    public static Array Compress( bool[] mask, Array data ) {
      if( data.Rank != 1 )
        throw new Exception( "data must be a vector" );
      if( mask.Length != data.Length )
        throw new Exception( "mask and data lengths must match." );
      // First pass counts true entries so the result can be allocated at its final size.
      int newlength = 0;
      foreach( bool maskelem in mask ) {
        if( maskelem ) newlength += 1;
      }
      // The result keeps data's element type, so the string overloads can cast the result back to
      // char[].
      Array result = Array.CreateInstance( data.GetType().GetElementType(),
                                               newlength );
      int idx = 0;
      for(int dataidx = 0; dataidx < mask.Length; dataidx++) {
        if( mask[dataidx] ) {
          result.SetValue( data.GetValue( dataidx ), idx );
          idx++;
        }
      }
      return result;
    }

    /// <summary>
    /// Repeat each element of the object array as many times as the
    /// corresponding element of the mask array says.
    /// </summary>
    /// <param name="mask">Number of copies of each element of data.</param>
    /// <param name="data">A vector of objects.</param>
    /// <returns>A vector where each element of data appears mask[i] times.</returns>
    public static Array Compress( int[] mask, Array data ) {
      if( data.Rank != 1 )
        throw new Exception( "data must be a vector" );
      if( mask.Length != data.Length )
        throw new Exception( "mask and data lengths must match." );
      // Each mask entry is a repeat count; 0 omits the item. Example: mask [2,0,1] on [x,y,z]
      // gives [x,x,z]. A negative entry lowers newlength while the copy loop adds nothing for it.
      int newlength = 0;
      int i;
      for( i = 0; i < mask.Length; i++ ) {
        newlength += mask[i];
      }

      Array result = Array.CreateInstance( data.GetType().GetElementType(),
                                               newlength );
      int idx = 0;
      for( i = 0; i < mask.Length; i++ ) {
        for( int j = 0; j < mask[i]; j++ ) {
          result.SetValue( data.GetValue( i ), idx );
          idx++;
        }
      }
      return result;
    }

    /// <summary>
    /// Produce a clone (or empty array) of the input objects.
    /// </summary>
    /// <param name="mask">For each element of the data array, include an identical copy if this is true</param>
    /// <param name="data">A vector of objects.</param>
    /// <returns>A clone (or empty array) of the input objects.</returns>
    public static Array Compress( bool mask, Array data ) {
      // The rank check is only made when mask is true; false returns an empty vector for any rank.
      if( mask ) {
        if( data.Rank != 1 )
          throw new Exception( "data must be a vector" );

        Array result = Array.CreateInstance( data.GetType().GetElementType(),
                                                 data.Length );
        for( int i = 0; i < data.Length; i++ ) {
          result.SetValue( data.GetValue( i ), i );
        }
        return result;
      } else {
        return Array.CreateInstance( data.GetType().GetElementType(), 0 );
      }
    }

    /// <summary>
    /// The opposite of a mask: duplicate each element of the vector data mask
    /// times.
    /// </summary>
    /// <param name="mask">Number of copies to create of each element of data.</param>
    /// <param name="data">A vector of items.</param>
    /// <returns>A vector where each element of data appears mask times.</returns>
    public static Array Compress( int mask, Array data ) {
      if( data.Rank != 1 )
        throw new Exception( "data must be a vector" );
      // Every item is repeated mask times in place, so [x,y] with mask 3 gives [x,x,x,y,y,y].
      int newlength = mask * data.Length;
      Array result = Array.CreateInstance( data.GetType().GetElementType(),
                                               newlength );
      int idx = 0;
      for( int i = 0; i < data.Length; i++ ) {
        for( int j = 0; j < mask; j++ ) {
          result.SetValue( data.GetValue( i ), idx );
          idx++;
        }
      }
      return result;
    }

    public static string Compress( bool mask, string data ) {
      if( mask ) return data;
      else return "";
    }

    public static string Compress( int[] mask, string data ) {
      // Relies on Compress keeping the char element type; the as-cast would be null otherwise.
      char[] res = Compress( mask, data.ToCharArray() ) as char[];
      return new string( res );
    }

    public static string Compress( bool[] mask, string data ) {
      char[] res = Compress( mask, data.ToCharArray() ) as char[];
      return new string( res );
    }

    #endregion

    #region Without

    /// <summary>
    /// Copy the source character by character except omit any character
    /// that is 'removed'.
    /// </summary>
    /// <param name="data">The source string.</param>
    /// <param name="remove">Character to omit from the result.</param>
    /// <returns>New flavor of source which contains no instance of remove.</returns>
    public static string Without( string data, char remove ) {
      StringBuilder result = new StringBuilder();
      for(int i = 0; i < data.Length; i++) {
        char current = data[i];
        if( current != remove ) {
          result.Append( current );
        }
      }
      return result.ToString();
    }

    #endregion

    #region Ravel

    /// <summary>
    /// Wrap a single object in a one element vector.
    /// </summary>
    /// <param name="data">The object to wrap.</param>
    /// <returns>A vector whose only element is data.</returns>
    public static Array Ravel( object data ) {
      // The vector's element type is the runtime type of data, not object, so data must not be
      // null.
      Array result = Array.CreateInstance( data.GetType(), 1 );
      result.SetValue( data, 0 );
      return result;
    }

    // Copies a vector, or collapses a matrix row by row into a vector.
    public static Array Ravel( Array data ) {
      Array result;
      int i;
      int j;
      switch( data.Rank ) {
      case 1:
        result = Array.CreateInstance( data.GetType().GetElementType(),
                                            data.Length );
        Array.Copy( data, result, data.Length );
        return result;
      case 2:
        result = Array.CreateInstance( data.GetType().GetElementType(),
                                            data.Length );
        // GetUpperBound+1 gives the length only for zero-based arrays, which CreateInstance(type,
        // rows, cols) produces.
        int rc = data.GetUpperBound( 0 ) + 1;
        int cc = data.GetUpperBound( 1 ) + 1;
        int reselem = 0;
        // Row-major order: all of row 0, then row 1. Example: [[1,2],[3,4]] becomes [1,2,3,4].
        for( i = 0; i < rc; i++ ) {
          for( j = 0; j < cc; j++ ) {
            result.SetValue( data.GetValue( i, j ), reselem );
            reselem++;
          }
        }
        return result;
      default:
        throw new Exception( "data must be either a vector or a matrix." );
      }
    }

    #endregion

    #region Casting methods.

    public static int[][] Promote( bool[][] a ) {
      int[][] result = new int[a.Length][];
      for(int i = 0; i < a.Length; i++) {
        result[i] = Promote( a[i] );
      }
      return result;
    }

    public static double[][] Promote( int[][] a ) {
      double[][] result = new double[a.Length][];
      for(int i = 0; i < a.Length; i++) {
        result[i] = Promote( a[i] );
      }
      return result;
    }

    #endregion

    #region Miscellaneous character manipulation.

    /// <summary>
    /// Apply same rules as Reverse( char[] ) but leave the result as a string.
    /// </summary>
    /// <param name="data">Input character array.</param>
    /// <returns>Collating sequence reversal of input character array.</returns>
    public static string Reverse( string data ) {
      return new string( Reverse( data.ToCharArray() ) );
    }

    #endregion

    #region String comparisons.

    /// <summary>
    /// Case-sensitive string comparison for equality.
    /// </summary>
    public static bool Match( string a, string b ) {
      return a == b;
    }

    /// <summary>
    /// Case-sensitive string comparison for inequality.
    /// </summary>
    public static bool NotMatch( string a, string b ) {
      return a != b;
    }

    /// <summary>
    /// Rotate the contents of a single string.
    /// </summary>
    public static string Rotate( int count, string data ) {
      return new string( Rotate( count, data.ToCharArray() ) );
    }

    #endregion

    #region IndexOf methods.

    public static int[] IndexOf( string a, string b ) {
      return IndexOf( a.ToCharArray(), b.ToCharArray() );
    }

    public static int[] IndexOf( char[] a, string b ) {
      return IndexOf( a, b.ToCharArray() );
    }

    public static int[] IndexOf( string a, char[] b ) {
      return IndexOf( a.ToCharArray(), b );
    }

    public static int IndexOf( string a, char b ) {
      return IndexOf( a.ToCharArray(), b );
    }

    #endregion

    #region Remove/exclude.

    public static string Without( string data, string remove ) {
      return new string( Without( data.ToCharArray(), remove.ToCharArray() ) );
    }

    #endregion

    #region Nub methods.

    /// <summary>
    /// Copy the source and then remove duplicate characters.
    /// </summary>
    /// <param name="data">Source data from which to remove duplicates.</param>
    /// <returns>A new string from which duplicates were removed.</returns>
    public static string Nub( string data ) {
      return new string( Nub( data.ToCharArray() ) );
    }

    public static string[] Nub( string[] data ) {
      // Empty and single-item inputs return early since the duplicate scan below compares each
      // item with the one before it.
      if( data.Length == 0 ) {
        return new string[0];
      }

      if( data.Length == 1 ) {
        string[] result = new string[1];
        result[0] = data[0];
        return result;
      }

      int[] hashed = new int[data.Length];
      int[] result2 = new int[data.Length];

      // hash all the strings.
      for(int i = 0; i < hashed.Length; i++) {
        // Duplicates are found by hash code only, so two different strings with equal hashes count
        // as one and only one of them is kept. A null entry throws here.
        hashed[i] = data[i].GetHashCode();
        // result2 tracks each hash's original position through the sort.
        result2[i] = i;
      }

      // After sorting, equal hashes are next to each other, so marking only the first of each run
      // keeps one per distinct value.
      MergeSort( hashed, result2 );

      bool[] mask = new bool[data.Length];
      mask[0] = true;

      for(int i = 1; i < hashed.Length; i++) {
        if( hashed[i] != hashed[i-1] )
          mask[i] = true;
      }

      // Keep one index for each distinct hash value.
      result2 = Compress( mask, result2 );
      
      // We want to leave the result in the same arrangement that it had
      // came in as, so now reverse the mapping.
      MergeSort( result2 );

      // We have the results in the case that we could index the original
      // location with a sorted list, hence we produce the individually
      // indexed output here.
      string[] result3 = new string[result2.Length];
      // Sorting the kept positions restores input order, so the first occurrence of each value
      // keeps its place.
      for(int i = 0; i < result3.Length; i++) {
        result3[i] = data[result2[i]];
      }

      return result3;
    }

    public static string Union( string a, string b ) {
      return new string( Union( a.ToCharArray(), b.ToCharArray() ) );
    }

    public static string Intersection( string a, string b ) {
      return new string( Intersection( a.ToCharArray(), b.ToCharArray() ) );
    }

    public static char Pick( int index, string data ) {
      // Index is 1-based as in APL; 0 or anything past the end throws.
      if( index < 1 || index - 1 >= data.Length ) {
        throw new IndexOutOfRangeException();
      }
      return data[index-1];
    }

    public static char First( string data ) {
      // An empty or null string yields a blank, matching the padding used by Take.
      if( data == null || data.Length == 0 ) {
        return ' ';
      } else {
        return data[0];
      }
    }

    public static string ExpandFirst( int[] mask, string data ) {
      return new string( ExpandFirst( mask, data.ToCharArray() ) );
    }

    public static string ExpandFirst( bool[] mask, string data ) {
      return new string( ExpandFirst( mask, data.ToCharArray() ) );
    }

    public static string Expand( int[] mask, string data ) {
      return new string( Expand( mask, data.ToCharArray() ) );
    }

    public static string Expand( bool[] mask, string data ) {
      return new string( Expand( mask, data.ToCharArray() ) );
    }

    #endregion

    //////////////////////////////////////////////////////////////////////////
    //                               MATRIX                                 //
    //////////////////////////////////////////////////////////////////////////

    #region Matrix algorithms.

    /// <summary>
    /// Produces the index in the first parameter at which the second
    /// parameter's elements can with reasonable certainty be found.
    /// </summary>
    /// <remarks>
    /// Each row of both matrices is reduced to the hash code of its
    /// characters, taken in column order, and the hashes of 'b' are then
    /// looked up among the hashes of 'a'.
    /// </remarks>
    /// <param name="a">Array within which to find the index of a given row.</param>
    /// <param name="b">Array whose rows are to be indexed.</param>
    /// <returns>An array the same length as 'b' where each element is the
    /// correpsonding row within 'a'.</returns>
    public static int[] IndexOf( char[,] a, char[,] b ) {
      // Rows are matched by hash code, so a different row with the same hash may be reported as a
      // match.
      return IndexOf( HashRows( a ), HashRows( b ) );
    }

    static int[] HashRows( char[,] data ) {
      int rows, cols;
      GetMatBounds( data, out rows, out cols );
      int[] result = new int[rows];
      char[] tmp = new char[cols];
      for(int i = 0; i < result.Length; i++) {
        for(int j = 0; j < tmp.Length; j++) {
          tmp[j] = data[i,j];
        }
        // Each row is turned into a string of all its columns, trailing blanks included, so rows
        // differing only in padding hash differently.
        result[i] = new string( tmp ).GetHashCode();
      }

      return result;
    }

    public static int IndexOf( char[,] a, char[] b ) {
      int rows, cols;
      GetMatBounds( a, out rows, out cols );
      // A vector whose length differs from the column count never matches and falls through to the
      // not-found result.
      if( b.Length == cols ) {
        for(int i = 0; i < rows; i++) {
          bool match = true;
          for(int j = 0; j < cols; j++) {
            if( a[i,j] != b[j] )
              match = false;
          }
          // Returns a 1-based row number; rows+1 means not found, the APL convention for index-of.
          if( match ) return i+1;
        }
      }
      return rows+1;
    }

    /// <summary>
    /// Extrude 'data' according to the indices represented in the
    /// 'position' variable.
    /// </summary>
    public static char[,] Index( string data, int[,] position ) {
      int rows, cols;
      GetMatBounds( position, out rows, out cols );
      char[,] result = new char[rows, cols];

      for( int i = 0; i < rows; i++ ) {
        for( int j = 0; j < cols; j++ ) {
          // Positions are 1-based; a 0 or out-of-range entry throws.
          result[i,j] = data[position[i,j]-1];
        }
      }

      return result;
    }

    #endregion


    #region Binomial public methods

    //////////////////////////////////////////////////////////////////////////
    //                            Binomial                                  //
    //////////////////////////////////////////////////////////////////////////

    // Support methods and backup methods.

    static int InternalBinomial( int a, int b ) {
      // InternalBinomial(a, b) returns b choose a, with a as the lower index. These early exits
      // cover 0 and b choose b, which both equal 1.
      if( a == b || a == 0 ) {
        return 1;
      }
      // b choose 1 and b choose b-1 both equal b.
      if( a == 1 || a + 1 == b ) {
        return b;
      }
      bool a_neg = a < 0;
      bool b_neg = b < 0;
      // is b - a negative?
      bool a_m_b_lt0 = (b-a) < 0;

      if( !a_neg && !b_neg && !a_m_b_lt0 ) {
        // Uses the symmetry b choose a = b choose b-a to shorten the loop. Example: 10 choose 8 is
        // computed as 10 choose 2.
        if( 2*a > b )
          a = b - a;
        int ans = b;
        for(int i = 1; i < a; i++) {
          // Multiplying before dividing keeps each step an exact integer: after step i ans is b
          // choose i+1. Example: b=6, a=3 gives 6, 15, 20. Large b can overflow int here.
          ans = ans * ( b - i ) / ( i + 1 );
        }
        return ans;
      }
      else if(    a_neg &&  b_neg &&  a_m_b_lt0 ) {
        return 0;
      }
      else if(    a_neg &&  b_neg && !a_m_b_lt0 ) {
        // Both negative with a <= b: the sign is (-1)^(b-a), applied to a binomial of the shifted
        // magnitudes.
        return (int)Math.Pow( -1, b - a )
            * Binomial( Magnitude(b+1), Magnitude(a+1) );
      }
      else if(    a_neg && !b_neg && !a_m_b_lt0 ) {
        return 0;
      }
      else if( !a_neg &&  b_neg &&  a_m_b_lt0 ) {
        // Non-negative a over negative b uses (-1)^a times (a-b-1) choose a.
        return (int)Math.Pow( -1, a ) * Binomial( a, a-(b+1) );
      }
      else if( !a_neg &&  b_neg && !a_m_b_lt0 ) {
        // Non-negative a with negative b and b >= a cannot occur, since b < 0 <= a forces b-a < 0;
        // this branch is unreachable.
        throw new ArgumentException( "Binomial domain error" );
      }
      else if( !a_neg && !b_neg &&  a_m_b_lt0 ) {
        return 0;
      }
      else {
        throw new Exception( "Binomial should have exited before getting here." );
      }
    }

    static bool IsInteger( double x ) {
      // x % 1 is zero for whole numbers; NaN or infinity gives NaN and so counts as non-integer.
      if( 0 == x % 1 )
        return true;
      else
        return false;
    }

    static bool IsNegative( double x ) {
      if( x < 0 )
        return true;
      else
        return false;
    }

    static bool IsPositive( double x ) {
      // Zero counts as positive here.
      if( x < 0 )
        return false;
      else
        return true;
    }

    static double InternalBinomial( double a, double b ) {
      if( a == b || a == 0 ) {
        return 1;
      }
      if( a == 1 || a + 1 == b ) {
        return b;
      }
      bool IntA = IsInteger( a );
      bool IntB = IsInteger( b );
      // The negativity flags apply only to integer values; a negative fraction is treated as not
      // negative so it reaches the general branches.
      bool Aneg = IntA && IsNegative( a );
      bool Bneg = IntB && IsNegative( b );
      // is b - a a negative integer?
      bool AmBlt0 = IsInteger( b-a ) && IsNegative( b - a );

      if( !Aneg && !Bneg && !AmBlt0 ) {
        if( IntA && IntB ) {
          // Same symmetry and running product as the int version, done in double so large b loses
          // precision instead of overflowing.
          if( 2*a > b )
            a = b - a;
          double ans = b;
          for(int i = 1; i < a; i++) {
            ans = ans * ( b - i ) / ( i + 1 );
          }
          return ans;
        } else if( IsPositive( a ) && IsNegative( b ) ) {
            return Math.Pow( -1.0, a)
                  * Binomial( a, a-b-1 );
        } else if( IntA && a > 0 ) { // Evaluate but don't use table.
          double ans = b;
          for(int i = 1; i < a; i++) {
            ans = ans * ( b - i ) / ( i + 1 );
          }
          return ans;
        } else {
          // Non-integer arguments fall back to a factorial ratio, which requires Factorial to
          // accept non-integer values.
          return Factorial(b) / 
            ( Factorial(a) * Factorial(b-a) );
        }
      }
      else if(    Aneg &&  Bneg &&  AmBlt0 ) {
        return 0.0;
      }
      else if(    Aneg &&  Bneg && !AmBlt0 ) {
        return Math.Pow( -1.0, b - a )
            * Binomial( Magnitude(b+1), Magnitude(a+1) );
      }
      else if(    Aneg && !Bneg && !AmBlt0 ) {
        return 0.0;
      }
      else if( !Aneg &&  Bneg &&  AmBlt0 ) {
        return Math.Pow( -1.0, a ) * Binomial( a, a-(b+1) );
      }
      else if( !Aneg &&  Bneg && !AmBlt0 ) {
        throw new ArgumentException( "Binomial domain error" );
      }
      else if( !Aneg && !Bneg &&  AmBlt0 ) {
        return 0.0;
      }
      else {
        throw new Exception( "Binomial should have exited before getting here." );
      }
    }

    #endregion Binomial back-end


		#region GSSM

		public static int Shape( string data ) {
			return data.Length;
		}

		#endregion // GSSM


		#region Plus methods.

		/// <summary>
		///  Addition of boolean values.
		/// </summary>
		/// <param name="a">A boolean value</param>
		/// <param name="b">A boolean value</param>
		/// <returns>
		/// 0 + 0 = 0
		/// 0 + 1 = 1
		/// 1 + 0 = 1
		/// 1 + 1 = 2
		/// </returns>
		public static int Plus( bool a, bool b ) {
			// ToAplBool maps a bool to an int so it can be summed, giving results 0 to 2.
			return ToAplBool( a ) + ToAplBool( b );
		}

		public static int[] Plus( bool a, bool[] b ) {
			int [] ret = new int[b.Length];
			for( int i = 0; i < ret.Length; i++ ) {
				ret[i] = Plus( a, b[i] );
			}
			return ret;
		}

		public static int[] Plus( bool[] a, bool b ) {
			int[] ret = new int[a.Length];
			for( int i = 0; i < ret.Length; i++ ) {
				ret[i] = Plus( a[i], b );
			}
			return ret;
		}

		public static int[] Plus( bool[] a, bool[] b ) {
			if( a.Length != b.Length ) {
				// Length mismatch is allowed only when one side has a single item, which is then
				// broadcast as a scalar. Example: [true] + [true,false,true] gives [2,1,2].
				if( a.Length == 1 ) return Plus( a[0], b );
				if( b.Length == 1 ) return Plus( a, b[0] );
				throw new Exception( "a.length != b.Length" );
			}
			int[] ret = new int[a.Length];
			for( int i = 0; i < ret.Length; i++ ) {
				ret[i] = Plus( a[i], b[i] );
			}
			return ret;
		}

		/// <summary>
		/// Axis 1 pairs the vector with rows, so b[i] is added across row i; axis 2 pairs it with
		/// columns.
		/// </summary>
		public static int[,] Plus( bool[,] a, bool[] b, int axis ) {
			switch( axis ) {
			case 1:
				return PlusFirstAxis( a, b );
			case 2:
				return PlusSecondAxis( a, b );
			default:
				throw new Exception( "axis must be 1 or 2" );
			}
		}

		private static int[,] PlusFirstAxis( bool[,] a, bool[] b ) {
			int rows, cols;
			GetMatBounds( a, out rows, out cols );

			if( rows != b.Length ) {
				// A one-item vector is broadcast to every element whatever the axis.
				if( b.Length == 1 ) return Plus( a, b[0] );
				throw new Exception( 
					"b.Length does not equal the number of rows in a." );
			}

			int[,] ret = new int[rows, cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[i,j], b[i] );
				}
			}
			return ret;
		}
		
		private static int[,] PlusSecondAxis( bool[,] a, bool[] b ) {
			int rows, cols;
			GetMatBounds( a, out rows, out cols );
			if( cols != b.Length ) {
				if( b.Length == 1 ) return Plus( a, b[0] );
				throw new Exception(
					"b.Length does not match the number of columns in a." );
			}

			int[,] ret = new int[rows,cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[i,j], b[j] );
				}
			}
			return ret;
		}

		public static int[,] Plus( bool[] a, bool[,] b, int axis ) {
			switch( axis ) {
			case 1:
				return PlusFirstAxis( a, b );
			case 2:
				return PlusSecondAxis( a, b );
			default:
				throw new Exception( "axis is not 1 or 2" );
			}
		}

		public static int[,] PlusFirstAxis( bool[] a, bool[,] b ) {
			int rows, cols;
			GetMatBounds( b, out rows, out cols );

			if( rows != a.Length ) {
				if( a.Length == 1 ) return Plus( a[0], b );
				throw new Exception( 
					"a.Length does not match the number of rows in b." );
			}
			int[,] ret = new int[rows,cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[i], b[i,j] );
				}
			}
			return ret;
		}

		public static int[,] PlusSecondAxis( bool[] a, bool[,] b ) {
			int rows, cols;
			GetMatBounds( b, out rows, out cols );

			if( cols != a.Length ) {
				if( a.Length == 1 ) return Plus( a[0], b );
				throw new Exception(
					"a.Length does not match the number of columns in b." );
			}
			int[,] ret = new int[rows,cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[j], b[i,j] );
				}
			}
			return ret;
		}

		public static int[,] Plus( bool a, bool[,] b ) {
			int rows, cols;
			GetMatBounds( b, out rows, out cols );
			int[,] ret = new int[rows, cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a, b[i,j] );
				}
			}
			return ret;
		}

		public static int[,] Plus( bool[,] a, bool b ) {
			int rows, cols;
			GetMatBounds( a, out rows, out cols );
			int[,] ret = new int[rows, cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[i,j], b );
				}
			}
			return ret;
		}

		public static int[,] Plus( bool[,] a, bool[,] b ) {
			int rows1, cols1;
			GetMatBounds( a, out rows1, out cols1 );
			int rows2, cols2;
			GetMatBounds( b, out rows2, out cols2 );
			if( rows1 != rows2 || cols1 != cols2 ) {
				// A 1x1 matrix is treated as a scalar and broadcast over the other matrix; other
				// shape mismatches throw.
				if( rows1 == 1 && cols1 == 1 ) return Plus( a[0,0], b );
				if( rows2 == 1 && cols2 == 1 ) return Plus( a, b[0,0] );
				throw new Exception( "a and b are not the same shape." );
			}
			int[,] ret = new int[rows1, cols1];
			for( int i = 0; i < rows1; i++ ) {
				for( int j = 0; j < cols1; j++ ) {
					ret[i,j] = Plus( a[i,j], b[i,j] );
				}
			}
			return ret;
		}

		/// <summary>
		/// Addition of boolean and integer values.
		/// </summary>
		/// <param name="a">A value of Boolean type.</param>
		/// <param name="b">A value of integer type.</param>
		/// <returns>The sum: a + b</returns>
		public static int Plus( bool a, int b ) {
			// The bool is widened to 0 or 1 before adding, so the sum follows int overflow rules.
			return ToAplBool( a ) + b;
		}
		
		/// <summary>
		/// Add a constant boolean to an integer vector.
		/// </summary>
		/// <param name="a">The Boolean constant.</param>
		/// <param name="b">The integer vector.</param>
		/// <returns>The sum a + b, where 'a' is a Boolean raised to
		/// Int32 and 'b' is an array of Int32.</returns>
		public static int[] Plus( bool a, int[] b ) {
			int[] ret = new int[b.Length];
			for( int i = 0; i < ret.Length; i++ ) {
				ret[i] = Plus( a, b[i] );
			}
			return ret;
		}

		/// <summary>
		/// Add a constant integer to a boolean vector.
		/// </summary>
		/// <param name="a">The Boolean vector.</param>
		/// <param name="b">The integer constant.</param>
		/// <returns>The sum a + b, where 'a' is an array of Boolean and
		/// 'b' is an Int32.</returns>
		public static int[] Plus( bool[] a, int b ) {
			int[] ret = new int[a.Length];
			for( int i = 0; i < ret.Length; i++ ) {
				ret[i] = Plus( a[i], b );
			}
			return ret;
		}

		/// <summary>
		/// Element-wise addition of boolean and integer vectors.
		/// </summary>
		/// <param name="a">The boolean vector.</param>
		/// <param name="b">The integer vector.</param>
		/// <returns>If the Length of the two vectors is different,
		/// and if one of the vectors has a Length of 1, then the
		/// corresponding vector is added to the single element of
		/// the other.
		/// 
		/// Else, a new vector is produced whose elements are the
		/// sum of the paired elements of the input vectors.</returns>
		public static int[] Plus( bool[] a, int[] b ) {
			if( a.Length != b.Length ) {
				if( a.Length == 1 ) return Plus( a[0], b );
				if( b.Length == 1 ) return Plus( a, b[0] );
				throw new Exception( "a.length != b.Length" );
			}
			int[] ret = new int[a.Length];
			for( int i = 0; i < ret.Length; i++ ) {
				ret[i] = Plus( a[i], b[i] );
			}
			return ret;
		}

		public static int[,] Plus( bool[,] a, int[] b, int axis ) {
			switch( axis ) {
			case 1:
				return PlusFirstAxis( a, b );
			case 2:
				return PlusSecondAxis( a, b );
			default:
				throw new Exception( "axis must be 1 or 2" );
			}
		}

		private static int[,] PlusFirstAxis( bool[,] a, int[] b ) {
			int rows, cols;
			GetMatBounds( a, out rows, out cols );

			if( rows != b.Length ) {
				if( b.Length == 1 ) return Plus( a, b[0] );
				throw new Exception( 
					"b.Length does not equal the number of rows in a." );
			}

			int[,] ret = new int[rows, cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[i,j], b[i] );
				}
			}
			return ret;
		}
		
		private static int[,] PlusSecondAxis( bool[,] a, int[] b ) {
			int rows, cols;
			GetMatBounds( a, out rows, out cols );
			if( cols != b.Length ) {
				if( b.Length == 1 ) return Plus( a, b[0] );
				throw new Exception(
					"b.Length does not match the number of columns in a." );
			}

			int[,] ret = new int[rows,cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[i,j], b[j] );
				}
			}
			return ret;
		}

		public static int[,] Plus( bool[] a, int[,] b, int axis ) {
			switch( axis ) {
			case 1:
				return PlusFirstAxis( a, b );
			case 2:
				return PlusSecondAxis( a, b );
			default:
				throw new Exception( "axis is not 1 or 2" );
			}
		}

		public static int[,] PlusFirstAxis( bool[] a, int[,] b ) {
			int rows, cols;
			GetMatBounds( b, out rows, out cols );

			if( rows != a.Length ) {
				if( a.Length == 1 ) return Plus( a[0], b );
				throw new Exception( 
					"a.Length does not match the number of rows in b." );
			}
			int[,] ret = new int[rows,cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[i], b[i,j] );
				}
			}
			return ret;
		}

		public static int[,] PlusSecondAxis( bool[] a, int[,] b ) {
			int rows, cols;
			GetMatBounds( b, out rows, out cols );

			if( cols != a.Length ) {
				if( a.Length == 1 ) return Plus( a[0], b );
				throw new Exception(
					"a.Length does not match the number of columns in b." );
			}
			int[,] ret = new int[rows,cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[j], b[i,j] );
				}
			}
			return ret;
		}

		public static int[,] Plus( bool a, int[,] b ) {
			int rows, cols;
			GetMatBounds( b, out rows, out cols );
			int[,] ret = new int[rows, cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a, b[i,j] );
				}
			}
			return ret;
		}

		public static int[,] Plus( bool[,] a, int b ) {
			int rows, cols;
			GetMatBounds( a, out rows, out cols );
			int[,] ret = new int[rows, cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[i,j], b );
				}
			}
			return ret;
		}

		public static int[,] Plus( bool[,] a, int[,] b ) {
			int rows1, cols1;
			GetMatBounds( a, out rows1, out cols1 );
			int rows2, cols2;
			GetMatBounds( b, out rows2, out cols2 );
			if( rows1 != rows2 || cols1 != cols2 ) {
				if( rows1 == 1 && cols1 == 1 ) return Plus( a[0,0], b );
				if( rows2 == 1 && cols2 == 1 ) return Plus( a, b[0,0] );
				throw new Exception( "a and b are not the same shape." );
			}
			int[,] ret = new int[rows1, cols1];
			for( int i = 0; i < rows1; i++ ) {
				for( int j = 0; j < cols1; j++ ) {
					ret[i,j] = Plus( a[i,j], b[i,j] );
				}
			}
			return ret;
		}

		/// <summary>
		/// Addition of boolean and double values.
		/// </summary>
		public static double Plus( bool a, double b ) {
			// Yields b or b+1; NaN and infinities pass through unchanged.
			return ToAplBool( a ) + b;
		}

		/// <summary>
		/// Add a constant boolean to a double vector.
		/// </summary>
		public static double[] Plus( bool a, double[] b ) {
			double[] ret = new double[b.Length];
			for( int i = 0; i < ret.Length; i++ ) {
				ret[i] = Plus( a, b[i] );
			}
			return ret;
		}

		/// <summary>
		/// Add a constant double to a boolean vector.
		/// </summary>
		public static double[] Plus( bool[] a, double b ) {
			double[] ret = new double[a.Length];
			for( int i = 0; i < ret.Length; i++ ) {
				ret[i] = Plus( a[i], b );
			}
			return ret;
		}

		public static double[] Plus( bool[] a, double[] b ) {
			if( a.Length != b.Length ) {
				if( a.Length == 1 ) return Plus( a[0], b );
				if( b.Length == 1 ) return Plus( a, b[0] );
				throw new Exception( "a.length != b.Length" );
			}
			double[] ret = new double[a.Length];
			for( int i = 0; i < ret.Length; i++ ) {
				ret[i] = Plus( a[i], b[i] );
			}
			return ret;
		}
		
		public static double[,] Plus( bool[,] a, double[] b, int axis ) {
			switch( axis ) {
			case 1:
				return PlusFirstAxis( a, b );
			case 2:
				return PlusSecondAxis( a, b );
			default:
				throw new Exception( "axis must be 1 or 2" );
			}
		}

		private static double[,] PlusFirstAxis( bool[,] a, double[] b ) {
			int rows, cols;
			GetMatBounds( a, out rows, out cols );

			if( rows != b.Length ) {
				if( b.Length == 1 ) return Plus( a, b[0] );
				throw new Exception( 
					"b.Length does not equal the number of rows in a." );
			}

			double[,] ret = new double[rows, cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[i,j], b[i] );
				}
			}
			return ret;
		}
		
		private static double[,] PlusSecondAxis( bool[,] a, double[] b ) {
			int rows, cols;
			GetMatBounds( a, out rows, out cols );
			if( cols != b.Length ) {
				if( b.Length == 1 ) return Plus( a, b[0] );
				throw new Exception(
					"b.Length does not match the number of columns in a." );
			}

			double[,] ret = new double[rows,cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[i,j], b[j] );
				}
			}
			return ret;
		}

		public static double[,] Plus( bool[] a, double[,] b, int axis ) {
			switch( axis ) {
			case 1:
				return PlusFirstAxis( a, b );
			case 2:
				return PlusSecondAxis( a, b );
			default:
				throw new Exception( "axis is not 1 or 2" );
			}
		}

		public static double[,] PlusFirstAxis( bool[] a, double[,] b ) {
			int rows, cols;
			GetMatBounds( b, out rows, out cols );

			if( rows != a.Length ) {
				if( a.Length == 1 ) return Plus( a[0], b );
				throw new Exception( 
					"a.Length does not match the number of rows in b." );
			}
			double[,] ret = new double[rows,cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[i], b[i,j] );
				}
			}
			return ret;
		}

		public static double[,] PlusSecondAxis( bool[] a, double[,] b ) {
			int rows, cols;
			GetMatBounds( b, out rows, out cols );

			if( cols != a.Length ) {
				if( a.Length == 1 ) return Plus( a[0], b );
				throw new Exception(
					"a.Length does not match the number of columns in b." );
			}
			double[,] ret = new double[rows,cols];
			for( int i = 0; i < rows; i++ ) {
				for( int j = 0; j < cols; j++ ) {
					ret[i,j] = Plus( a[j], b[i,j] );
				}
			}
			return ret;
		}

		#endregion // Plus

	}
}
