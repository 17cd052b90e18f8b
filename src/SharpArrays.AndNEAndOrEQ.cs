/*
 * Builds reductions of comparisons over scalars, vectors, matrices and strings. The AndNE
 * overloads combine NE results with the & operator, and the OrEQ overloads fold EQ results through
 * Or. Each loop seeds its accumulator from the last element and steps the index down to zero. Two
 * vectors must have equal lengths, and a vector paired with a matrix must match its rows or
 * columns. Two matrices pair a's columns with b's rows as in a matrix product, and every such
 * mismatch throws a plain Exception. An empty shared dimension gives true for AndNE and false for
 * OrEQ.
 */
using System;


namespace Garvirel
{
#region Array Comparison

internal sealed partial class SharpArrays
{

#region AndNE

/// <summary>
/// Reduces each column of b against the scalar a, giving one entry per column. c[i] is the &amp; of
/// NE(a, b[j, i]) over every row j. For a 3×2 b, c[0] = NE(a, b[2,0]) &amp; NE(a, b[1,0]) &amp;
/// NE(a, b[0,0]).
/// </summary>
public static bool[] AndNE(double a, bool[,] b)
{
	// The code uses Bm as the bound of b's first index and Bn as the bound of its second, so the
	// result has Bn entries.
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	bool[] c = new bool[Bn];
	for (int i = 0; i < Bn; ++i)
	{								
		// The true & seed leaves exactly NE's result for the last row. This read uses row Bm-1, so
		// b needs at least one row whenever it has columns. With zero columns the loop never runs
		// and an empty array is returned.
		bool d = true & NE(a, b[Bm-1, i]);									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			// & on bool does not short-circuit, so NE is still called for every row after d has
			// become false.
			d &= NE(a, b[j, i]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Reduces each row of a against the scalar b: c[i] is the &amp; of NE(a[i, j], b) across every
/// column j, one entry per row of a.
/// </summary>
public static bool[] AndNE(double[,] a, bool b)
{
    int Am, An; GetMatBounds(a, out Am, out An);
    bool[] c = new bool[Am];
    for (int i = 0; i < Am; ++i)
	{								
        // The seed reads column An-1, so a needs at least one column whenever it has rows.
        bool d = true & NE(a[i, An-1], b);									
        for (int j = An-2; j >= 0; --j)
		{ 												
        	d &= NE(a[i, j], b);								
		}														
        c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Pairs a[j] with row j of b and reduces down each column, so c[i] is the &amp; of NE(a[j], b[j,
/// i]) over j. For a of length 3 and a 3×2 b, the result has 2 entries, each built from three NE
/// calls.
/// </summary>
public static bool[] AndNE(double[] a, bool[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	// The length check runs before any indexing, so a mismatch reports this message instead of an
	// index error.
	if (a.Length != Bm)	{ throw new Exception("The length of a must match the number of rows in b."); }
	bool[] c = new bool[Bn];
	// An empty a means b has zero rows, so each column reduces over nothing and is set to true.
	// The explicit fill is needed because a new bool array starts all false, and the early return
	// also skips the Bm-1 read below.
	if (a.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = true; }
		return c;
	}		
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = true & NE(a[Bm-1], b[Bm-1, i]);									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d &= NE(a[j], b[j, i]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Pairs b[j] with column j of a and reduces along each row, so c[i] is the &amp; of NE(a[i, j],
/// b[j]) over j, one entry per row of a.
/// </summary>
public static bool[] AndNE(double[,] a, bool[] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	if (An != b.Length)	{ throw new Exception("The number of columns in a must match the length of b."); }
	bool[] c = new bool[Am];
	// With zero columns each row's reduction is empty, so all Am entries become true.
	if (b.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = true; }
		return c;
	}		
	for (int i = 0; i < Am; ++i)
	{								
		bool d = true & NE(a[i, An-1], b[An-1]);									
		for (int j = An-2; j >= 0; --j)
		{ 												
			d &= NE(a[i, j], b[j]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Combines a and b in the shape of a matrix product, with &amp; joining the NE terms the way
/// addition joins products. An Am×An a and an An×Bn b give an Am×Bn result. With An = 3, c[i, j] =
/// NE(a[i,2], b[2,j]) &amp; NE(a[i,1], b[1,j]) &amp; NE(a[i,0], b[0,j]).
/// </summary>
public static bool[,] AndNE(double[,] a, bool[,] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	// Only the shared dimension is checked. Am and Bn may be zero, which yields an empty result
	// without reading either matrix.
	if (An != Bm) { throw new Exception("The number of columns in a must match the number of rows in b."); }
	int Cm = Am; int Cn = Bn;
	bool[,] c = new bool[Cm, Cn];
	// With no shared index every cell reduces over nothing and is set to true. A 2×0 a and a 0×3 b
	// give a 2×3 array of true.
	if (An == 0)
	{
		for (int i = 0; i < Cm; ++i)
		{
			for (int j = 0; j < Cn; ++j) { c[i, j] = true; }
		}
		return c;
	}			
	for (int i = 0; i < Cm; ++i)
	{
		for (int j = 0; j < Cn; ++j)
		{								
			// <: Each is a separate expression for readability and debugging.
			bool k = true & NE(a[i, An-1], b[An-1, j]);									
			for (int l = An-2; l >= 0; --l)
			{ 												
				k &= NE(a[i, l], b[l, j]);								
			}														
			c[i, j] = k;											
			// :>
		}															
	}
	return c;													
}

/// <summary>
/// Returns true only when NE holds for a against every element of b. An empty b returns true
/// without calling NE.
/// </summary>
public static bool AndNE(int a, bool[] b)
{		
	if (b.Length == 0)	{ return true; }
	bool c = true & NE(a, b[b.Length-1]);										
	for (int i = b.Length-2; i >= 0; --i)
	{														
		c &= NE(a, b[i]);									
	}														
	return c;												
}

/// <summary>
/// Uses the same reduction with the scalar on the right, testing every a[i] against b with NE.
/// </summary>
public static bool AndNE(int[] a, bool b)
{
    if (a.Length == 0) { return true; }
	bool c = true & NE(a[a.Length-1], b);										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c &= NE(a[i], b);
	}
    return c;
}

/// <summary>
/// Pairs the arrays index by index and joins every NE(a[i], b[i]) with &amp;, evaluating the last
/// pair first.
/// </summary>
public static bool AndNE(int[] a, bool[] b)
{
	// Lengths are compared before the empty check, so one empty and one non-empty array throw
	// instead of returning true.
	if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); }
    if (a.Length == 0) { return true; }
	bool c = true & NE(a[a.Length-1], b[b.Length-1]);										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c &= NE(a[i], b[i]);
	}
    return c;
}

/// <summary>
/// Integer form of the column reduction; b needs a row whenever it has columns, because the seed
/// reads row Bm-1.
/// </summary>
public static bool[] AndNE(int a, bool[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	bool[] c = new bool[Bn];
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = true & NE(a, b[Bm-1, i]);									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d &= NE(a, b[j, i]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Integer form of the row reduction; a needs a column whenever it has rows.
/// </summary>
public static bool[] AndNE(int[,] a, bool b)
{
    int Am, An; GetMatBounds(a, out Am, out An);
    bool[] c = new bool[Am];
    for (int i = 0; i < Am; ++i)
	{								
        bool d = true & NE(a[i, An-1], b);									
        for (int j = An-2; j >= 0; --j)
		{ 												
        	d &= NE(a[i, j], b);								
		}														
        c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Vector-by-matrix column reduction for int entries. A zero-length a returns Bn entries of true.
/// </summary>
public static bool[] AndNE(int[] a, bool[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (a.Length != Bm)	{ throw new Exception("The length of a must match the number of rows in b."); }
	bool[] c = new bool[Bn];
	if (a.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = true; }
		return c;
	}		
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = true & NE(a[Bm-1], b[Bm-1, i]);									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d &= NE(a[j], b[j, i]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Matrix-by-vector row reduction for int entries. A zero-length b returns Am entries of true.
/// </summary>
public static bool[] AndNE(int[,] a, bool[] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	if (An != b.Length)	{ throw new Exception("The number of columns in a must match the length of b."); }
	bool[] c = new bool[Am];
	if (b.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = true; }
		return c;
	}		
	for (int i = 0; i < Am; ++i)
	{								
		bool d = true & NE(a[i, An-1], b[An-1]);									
		for (int j = An-2; j >= 0; --j)
		{ 												
			d &= NE(a[i, j], b[j]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Product-shaped reduction for int and bool matrices, with the same shape check and the same
/// all-true result on an empty shared dimension.
/// </summary>
public static bool[,] AndNE(int[,] a, bool[,] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (An != Bm) { throw new Exception("The number of columns in a must match the number of rows in b."); }
	int Cm = Am; int Cn = Bn;
	bool[,] c = new bool[Cm, Cn];
	if (An == 0)
	{
		for (int i = 0; i < Cm; ++i)
		{
			for (int j = 0; j < Cn; ++j) { c[i, j] = true; }
		}
		return c;
	}			
	for (int i = 0; i < Cm; ++i)
	{
		for (int j = 0; j < Cn; ++j)
		{								
			// <: Each is a separate expression for readability and debugging.
			bool k = true & NE(a[i, An-1], b[An-1, j]);									
			for (int l = An-2; l >= 0; --l)
			{ 												
				k &= NE(a[i, l], b[l, j]);								
			}														
			c[i, j] = k;											
			// :>
		}															
	}
	return c;													
}

/// <summary>
/// The operand order is swapped relative to the int-and-bool overloads, so NE receives the bool
/// first.
/// </summary>
public static bool AndNE(bool a, int[] b)
{		
	if (b.Length == 0)	{ return true; }
	bool c = true & NE(a, b[b.Length-1]);										
	for (int i = b.Length-2; i >= 0; --i)
	{														
		c &= NE(a, b[i]);									
	}														
	return c;												
}

/// <summary>
/// Passes every a[i] with b to NE and returns true for an empty a.
/// </summary>
public static bool AndNE(bool[] a, int b)
{
    if (a.Length == 0) { return true; }
	bool c = true & NE(a[a.Length-1], b);										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c &= NE(a[i], b);
	}
    return c;
}

/// <summary>
/// Compares lengths, returns true on empty, then joins NE(a[i], b[i]) from the last index down.
/// </summary>
public static bool AndNE(bool[] a, int[] b)
{
	if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); }
    if (a.Length == 0) { return true; }
	bool c = true & NE(a[a.Length-1], b[b.Length-1]);										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c &= NE(a[i], b[i]);
	}
    return c;
}

/// <summary>
/// Column reduction of an int matrix against a bool scalar; b needs a row whenever it has columns.
/// </summary>
public static bool[] AndNE(bool a, int[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	bool[] c = new bool[Bn];
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = true & NE(a, b[Bm-1, i]);									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d &= NE(a, b[j, i]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Row reduction of a bool matrix against an int scalar; a needs a column whenever it has rows.
/// </summary>
public static bool[] AndNE(bool[,] a, int b)
{
    int Am, An; GetMatBounds(a, out Am, out An);
    bool[] c = new bool[Am];
    for (int i = 0; i < Am; ++i)
	{								
        bool d = true & NE(a[i, An-1], b);									
        for (int j = An-2; j >= 0; --j)
		{ 												
        	d &= NE(a[i, j], b);								
		}														
        c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// A zero-length a implies zero rows in b and returns Bn entries of true.
/// </summary>
public static bool[] AndNE(bool[] a, int[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (a.Length != Bm)	{ throw new Exception("The length of a must match the number of rows in b."); }
	bool[] c = new bool[Bn];
	if (a.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = true; }
		return c;
	}		
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = true & NE(a[Bm-1], b[Bm-1, i]);									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d &= NE(a[j], b[j, i]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// A zero-length b implies zero columns in a and returns Am entries of true.
/// </summary>
public static bool[] AndNE(bool[,] a, int[] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	if (An != b.Length)	{ throw new Exception("The number of columns in a must match the length of b."); }
	bool[] c = new bool[Am];
	if (b.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = true; }
		return c;
	}		
	for (int i = 0; i < Am; ++i)
	{								
		bool d = true & NE(a[i, An-1], b[An-1]);									
		for (int j = An-2; j >= 0; --j)
		{ 												
			d &= NE(a[i, j], b[j]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Product-shaped reduction with bool on the left and int on the right; c[i, j] joins An NE calls
/// with &amp;.
/// </summary>
public static bool[,] AndNE(bool[,] a, int[,] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (An != Bm) { throw new Exception("The number of columns in a must match the number of rows in b."); }
	int Cm = Am; int Cn = Bn;
	bool[,] c = new bool[Cm, Cn];
	if (An == 0)
	{
		for (int i = 0; i < Cm; ++i)
		{
			for (int j = 0; j < Cn; ++j) { c[i, j] = true; }
		}
		return c;
	}			
	for (int i = 0; i < Cm; ++i)
	{
		for (int j = 0; j < Cn; ++j)
		{								
			// <: Each is a separate expression for readability and debugging.
			bool k = true & NE(a[i, An-1], b[An-1, j]);									
			for (int l = An-2; l >= 0; --l)
			{ 												
				k &= NE(a[i, l], b[l, j]);								
			}														
			c[i, j] = k;											
			// :>
		}															
	}
	return c;													
}

/// <summary>
/// Checks one char against every char in b; an empty b returns true.
/// </summary>
public static bool AndNE(char a, char[] b)
{		
	if (b.Length == 0)	{ return true; }
	bool c = true & NE(a, b[b.Length-1]);										
	for (int i = b.Length-2; i >= 0; --i)
	{														
		c &= NE(a, b[i]);									
	}														
	return c;												
}

/// <summary>
/// Checks every char of a against the single char b; an empty a returns true.
/// </summary>
public static bool AndNE(char[] a, char b)
{
    if (a.Length == 0) { return true; }
	bool c = true & NE(a[a.Length-1], b);										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c &= NE(a[i], b);
	}
    return c;
}

/// <summary>
/// Position-by-position check of two char arrays; different lengths throw before any NE call.
/// </summary>
public static bool AndNE(char[] a, char[] b)
{
	if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); }
    if (a.Length == 0) { return true; }
	bool c = true & NE(a[a.Length-1], b[b.Length-1]);										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c &= NE(a[i], b[i]);
	}
    return c;
}

/// <summary>
/// Column reduction over a char matrix; b needs a row whenever it has columns.
/// </summary>
public static bool[] AndNE(char a, char[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	bool[] c = new bool[Bn];
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = true & NE(a, b[Bm-1, i]);									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d &= NE(a, b[j, i]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Row reduction over a char matrix; a needs a column whenever it has rows.
/// </summary>
public static bool[] AndNE(char[,] a, char b)
{
    int Am, An; GetMatBounds(a, out Am, out An);
    bool[] c = new bool[Am];
    for (int i = 0; i < Am; ++i)
	{								
        bool d = true & NE(a[i, An-1], b);									
        for (int j = An-2; j >= 0; --j)
		{ 												
        	d &= NE(a[i, j], b);								
		}														
        c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Pairs a[j] with row j of b; an empty a returns Bn entries of true.
/// </summary>
public static bool[] AndNE(char[] a, char[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (a.Length != Bm)	{ throw new Exception("The length of a must match the number of rows in b."); }
	bool[] c = new bool[Bn];
	if (a.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = true; }
		return c;
	}		
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = true & NE(a[Bm-1], b[Bm-1, i]);									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d &= NE(a[j], b[j, i]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Pairs b[j] with column j of a; an empty b returns Am entries of true.
/// </summary>
public static bool[] AndNE(char[,] a, char[] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	if (An != b.Length)	{ throw new Exception("The number of columns in a must match the length of b."); }
	bool[] c = new bool[Am];
	if (b.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = true; }
		return c;
	}		
	for (int i = 0; i < Am; ++i)
	{								
		bool d = true & NE(a[i, An-1], b[An-1]);									
		for (int j = An-2; j >= 0; --j)
		{ 												
			d &= NE(a[i, j], b[j]);								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Product-shaped reduction of two char matrices, all true when the shared dimension is zero.
/// </summary>
public static bool[,] AndNE(char[,] a, char[,] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (An != Bm) { throw new Exception("The number of columns in a must match the number of rows in b."); }
	int Cm = Am; int Cn = Bn;
	bool[,] c = new bool[Cm, Cn];
	if (An == 0)
	{
		for (int i = 0; i < Cm; ++i)
		{
			for (int j = 0; j < Cn; ++j) { c[i, j] = true; }
		}
		return c;
	}			
	for (int i = 0; i < Cm; ++i)
	{
		for (int j = 0; j < Cn; ++j)
		{								
			// <: Each is a separate expression for readability and debugging.
			bool k = true & NE(a[i, An-1], b[An-1, j]);									
			for (int l = An-2; l >= 0; --l)
			{ 												
				k &= NE(a[i, l], b[l, j]);								
			}														
			c[i, j] = k;											
			// :>
		}															
	}
	return c;													
}

/// <summary>
/// Converts b with ToCharArray and reuses the char-array overload, so an empty string returns true.
/// A null b throws NullReferenceException before any comparison.
/// </summary>
public static bool AndNE(char a, string b) { return AndNE(a, b.ToCharArray()); }

/// <summary>
/// Converts a to a char array and reuses the char-array overload, so an empty string returns true.
/// </summary>
public static bool AndNE(string a, char b) { return AndNE(a.ToCharArray(), b); }

/// <summary>
/// Both strings become char arrays, so strings of different lengths throw the length-mismatch
/// Exception and two empty strings return true.
/// </summary>
public static bool AndNE(string a, string b) { return AndNE(a.ToCharArray(), b.ToCharArray()); }

/// <summary>
/// Converts only a; b must already have the same length as the string.
/// </summary>
public static bool AndNE(string a, char[] b) { return AndNE(a.ToCharArray(), b); }

/// <summary>
/// Converts only b; the check then compares a's length with the string's length.
/// </summary>
public static bool AndNE(char[] a, string b) { return AndNE(a, b.ToCharArray()); }

#endregion

#region OrEQ

/// <summary>
/// Folds EQ results through Or, starting from false with the last element. An empty b returns false
/// without calling EQ. The running value and the new EQ result are both arguments, so EQ is
/// evaluated for every element.
/// </summary>
public static bool OrEQ(int a, int[] b)
{		
	if (b.Length == 0)	{ return false; }
	bool c = Or(false, EQ(a, b[b.Length-1]));										
	for (int i = b.Length-2; i >= 0; --i)
	{														
		c = Or(c, EQ(a, b[i]));									
	}														
	return c;												
}

/// <summary>
/// Same fold with the scalar on the right; an empty a returns false.
/// </summary>
public static bool OrEQ(int[] a, int b)
{
    if (a.Length == 0) { return false; }
	bool c = Or(false, EQ(a[a.Length-1], b));										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c = Or(c, EQ(a[i], b));
	}
    return c;
}

/// <summary>
/// Lengths are compared first, and equal-length empty arrays return false. Otherwise EQ(a[i], b[i])
/// is folded from the last index down.
/// </summary>
public static bool OrEQ(int[] a, int[] b)
{
	if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); }
    if (a.Length == 0) { return false; }
	bool c = Or(false, EQ(a[a.Length-1], b[b.Length-1]));										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c = Or(c, EQ(a[i], b[i]));
	}
    return c;
}

/// <summary>
/// Per-column fold, with c[i] built from EQ(a, b[j, i]) over every row j starting at row Bm-1. b
/// needs a row whenever it has columns.
/// </summary>
public static bool[] OrEQ(int a, int[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	bool[] c = new bool[Bn];
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = Or(false, EQ(a, b[Bm-1, i]));									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a, b[j, i]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Per-row fold, with c[i] built from EQ(a[i, j], b) over every column j. a needs a column whenever
/// it has rows.
/// </summary>
public static bool[] OrEQ(int[,] a, int b)
{
    int Am, An; GetMatBounds(a, out Am, out An);
    bool[] c = new bool[Am];
    for (int i = 0; i < Am; ++i)
	{								
        bool d = Or(false, EQ(a[i, An-1], b));									
        for (int j = An-2; j >= 0; --j)
		{ 												
        	d = Or(d, EQ(a[i, j], b));								
		}														
        c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Pairs a[j] with row j of b. A zero-length a returns Bn entries of false, the same value as the
/// empty vector fold.
/// </summary>
public static bool[] OrEQ(int[] a, int[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (a.Length != Bm)	{ throw new Exception("The length of a must match the number of rows in b."); }
	bool[] c = new bool[Bn];
	if (a.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = false; }
		return c;
	}		
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = Or(false, EQ(a[Bm-1], b[Bm-1, i]));									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a[j], b[j, i]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Pairs b[j] with column j of a. A zero-length b returns Am entries of false.
/// </summary>
public static bool[] OrEQ(int[,] a, int[] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	if (An != b.Length)	{ throw new Exception("The number of columns in a must match the length of b."); }
	bool[] c = new bool[Am];
	if (b.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = false; }
		return c;
	}		
	for (int i = 0; i < Am; ++i)
	{								
		bool d = Or(false, EQ(a[i, An-1], b[An-1]));									
		for (int j = An-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a[i, j], b[j]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Product-shaped fold in which c[i, j] passes EQ(a[i, l], b[l, j]) through Or over the shared
/// index l, last l first. A 2×3 a and a 3×4 b give a 2×4 result with three EQ calls per cell.
/// </summary>
public static bool[,] OrEQ(int[,] a, int[,] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (An != Bm) { throw new Exception("The number of columns in a must match the number of rows in b."); }
	int Cm = Am; int Cn = Bn;
	bool[,] c = new bool[Cm, Cn];
	// With no shared index the result is an Am×Bn array of false.
	if (An == 0)
	{
		for (int i = 0; i < Cm; ++i)
		{
			for (int j = 0; j < Cn; ++j) { c[i, j] = false; }
		}
		return c;
	}			
	for (int i = 0; i < Cm; ++i)
	{
		for (int j = 0; j < Cn; ++j)
		{								
			// <: Each is a separate expression for readability and debugging.
			bool k = Or(false, EQ(a[i, An-1], b[An-1, j]));									
			for (int l = An-2; l >= 0; --l)
			{ 												
				k = Or(k, EQ(a[i, l], b[l, j]));								
			}														
			c[i, j] = k;											
			// :>
		}															
	}
	return c;													
}

/// <summary>
/// Int scalar against a double array; EQ receives the int and double values in that order.
/// </summary>
public static bool OrEQ(int a, double[] b)
{		
	if (b.Length == 0)	{ return false; }
	bool c = Or(false, EQ(a, b[b.Length-1]));										
	for (int i = b.Length-2; i >= 0; --i)
	{														
		c = Or(c, EQ(a, b[i]));									
	}														
	return c;												
}

/// <summary>
/// Int array against a double scalar; an empty a returns false.
/// </summary>
public static bool OrEQ(int[] a, double b)
{
    if (a.Length == 0) { return false; }
	bool c = Or(false, EQ(a[a.Length-1], b));										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c = Or(c, EQ(a[i], b));
	}
    return c;
}

/// <summary>
/// Index-paired fold of int and double arrays; a length mismatch throws before any EQ call.
/// </summary>
public static bool OrEQ(int[] a, double[] b)
{
	if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); }
    if (a.Length == 0) { return false; }
	bool c = Or(false, EQ(a[a.Length-1], b[b.Length-1]));										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c = Or(c, EQ(a[i], b[i]));
	}
    return c;
}

/// <summary>
/// Column fold of a double matrix against an int scalar; b needs a row whenever it has columns.
/// </summary>
public static bool[] OrEQ(int a, double[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	bool[] c = new bool[Bn];
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = Or(false, EQ(a, b[Bm-1, i]));									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a, b[j, i]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Row fold of an int matrix against a double scalar; a needs a column whenever it has rows.
/// </summary>
public static bool[] OrEQ(int[,] a, double b)
{
    int Am, An; GetMatBounds(a, out Am, out An);
    bool[] c = new bool[Am];
    for (int i = 0; i < Am; ++i)
	{								
        bool d = Or(false, EQ(a[i, An-1], b));									
        for (int j = An-2; j >= 0; --j)
		{ 												
        	d = Or(d, EQ(a[i, j], b));								
		}														
        c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Vector-by-matrix fold with int entries in a; a zero-length a returns Bn entries of false.
/// </summary>
public static bool[] OrEQ(int[] a, double[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (a.Length != Bm)	{ throw new Exception("The length of a must match the number of rows in b."); }
	bool[] c = new bool[Bn];
	if (a.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = false; }
		return c;
	}		
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = Or(false, EQ(a[Bm-1], b[Bm-1, i]));									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a[j], b[j, i]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Matrix-by-vector fold with double entries in b; a zero-length b returns Am entries of false.
/// </summary>
public static bool[] OrEQ(int[,] a, double[] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	if (An != b.Length)	{ throw new Exception("The number of columns in a must match the length of b."); }
	bool[] c = new bool[Am];
	if (b.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = false; }
		return c;
	}		
	for (int i = 0; i < Am; ++i)
	{								
		bool d = Or(false, EQ(a[i, An-1], b[An-1]));									
		for (int j = An-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a[i, j], b[j]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Product-shaped fold of an int matrix with a double matrix; the result is Am×Bn.
/// </summary>
public static bool[,] OrEQ(int[,] a, double[,] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (An != Bm) { throw new Exception("The number of columns in a must match the number of rows in b."); }
	int Cm = Am; int Cn = Bn;
	bool[,] c = new bool[Cm, Cn];
	if (An == 0)
	{
		for (int i = 0; i < Cm; ++i)
		{
			for (int j = 0; j < Cn; ++j) { c[i, j] = false; }
		}
		return c;
	}			
	for (int i = 0; i < Cm; ++i)
	{
		for (int j = 0; j < Cn; ++j)
		{								
			// <: Each is a separate expression for readability and debugging.
			bool k = Or(false, EQ(a[i, An-1], b[An-1, j]));									
			for (int l = An-2; l >= 0; --l)
			{ 												
				k = Or(k, EQ(a[i, l], b[l, j]));								
			}														
			c[i, j] = k;											
			// :>
		}															
	}
	return c;													
}

/// <summary>
/// Double scalar against an int array, with the double passed to EQ first.
/// </summary>
public static bool OrEQ(double a, int[] b)
{		
	if (b.Length == 0)	{ return false; }
	bool c = Or(false, EQ(a, b[b.Length-1]));										
	for (int i = b.Length-2; i >= 0; --i)
	{														
		c = Or(c, EQ(a, b[i]));									
	}														
	return c;												
}

/// <summary>
/// Double array against an int scalar; an empty a returns false.
/// </summary>
public static bool OrEQ(double[] a, int b)
{
    if (a.Length == 0) { return false; }
	bool c = Or(false, EQ(a[a.Length-1], b));										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c = Or(c, EQ(a[i], b));
	}
    return c;
}

/// <summary>
/// Index-paired fold of double and int arrays; equal-length empty arrays return false.
/// </summary>
public static bool OrEQ(double[] a, int[] b)
{
	if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); }
    if (a.Length == 0) { return false; }
	bool c = Or(false, EQ(a[a.Length-1], b[b.Length-1]));										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c = Or(c, EQ(a[i], b[i]));
	}
    return c;
}

/// <summary>
/// Column fold of an int matrix against a double scalar.
/// </summary>
public static bool[] OrEQ(double a, int[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	bool[] c = new bool[Bn];
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = Or(false, EQ(a, b[Bm-1, i]));									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a, b[j, i]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Row fold of a double matrix against an int scalar.
/// </summary>
public static bool[] OrEQ(double[,] a, int b)
{
    int Am, An; GetMatBounds(a, out Am, out An);
    bool[] c = new bool[Am];
    for (int i = 0; i < Am; ++i)
	{								
        bool d = Or(false, EQ(a[i, An-1], b));									
        for (int j = An-2; j >= 0; --j)
		{ 												
        	d = Or(d, EQ(a[i, j], b));								
		}														
        c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Pairs double a[j] with int row j of b; a zero-length a returns Bn entries of false.
/// </summary>
public static bool[] OrEQ(double[] a, int[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (a.Length != Bm)	{ throw new Exception("The length of a must match the number of rows in b."); }
	bool[] c = new bool[Bn];
	if (a.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = false; }
		return c;
	}		
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = Or(false, EQ(a[Bm-1], b[Bm-1, i]));									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a[j], b[j, i]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Pairs int b[j] with double column j of a; a zero-length b returns Am entries of false.
/// </summary>
public static bool[] OrEQ(double[,] a, int[] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	if (An != b.Length)	{ throw new Exception("The number of columns in a must match the length of b."); }
	bool[] c = new bool[Am];
	if (b.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = false; }
		return c;
	}		
	for (int i = 0; i < Am; ++i)
	{								
		bool d = Or(false, EQ(a[i, An-1], b[An-1]));									
		for (int j = An-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a[i, j], b[j]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Product-shaped fold of a double matrix with an int matrix; an empty shared dimension yields all
/// false.
/// </summary>
public static bool[,] OrEQ(double[,] a, int[,] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (An != Bm) { throw new Exception("The number of columns in a must match the number of rows in b."); }
	int Cm = Am; int Cn = Bn;
	bool[,] c = new bool[Cm, Cn];
	if (An == 0)
	{
		for (int i = 0; i < Cm; ++i)
		{
			for (int j = 0; j < Cn; ++j) { c[i, j] = false; }
		}
		return c;
	}			
	for (int i = 0; i < Cm; ++i)
	{
		for (int j = 0; j < Cn; ++j)
		{								
			// <: Each is a separate expression for readability and debugging.
			bool k = Or(false, EQ(a[i, An-1], b[An-1, j]));									
			for (int l = An-2; l >= 0; --l)
			{ 												
				k = Or(k, EQ(a[i, l], b[l, j]));								
			}														
			c[i, j] = k;											
			// :>
		}															
	}
	return c;													
}

/// <summary>
/// Double scalar against a double array, using the same back-to-front fold and false on empty.
/// </summary>
public static bool OrEQ(double a, double[] b)
{		
	if (b.Length == 0)	{ return false; }
	bool c = Or(false, EQ(a, b[b.Length-1]));										
	for (int i = b.Length-2; i >= 0; --i)
	{														
		c = Or(c, EQ(a, b[i]));									
	}														
	return c;												
}

/// <summary>
/// Every a[i] is passed to EQ with b; an empty a returns false.
/// </summary>
public static bool OrEQ(double[] a, double b)
{
    if (a.Length == 0) { return false; }
	bool c = Or(false, EQ(a[a.Length-1], b));										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c = Or(c, EQ(a[i], b));
	}
    return c;
}

/// <summary>
/// Index-paired fold of two double arrays; a length mismatch throws.
/// </summary>
public static bool OrEQ(double[] a, double[] b)
{
	if (a.Length != b.Length) { throw new Exception("The length of a and b must match."); }
    if (a.Length == 0) { return false; }
	bool c = Or(false, EQ(a[a.Length-1], b[b.Length-1]));										
    for (int i = a.Length - 2; i >= 0; --i)
	{
        c = Or(c, EQ(a[i], b[i]));
	}
    return c;
}

/// <summary>
/// Column fold over a double matrix; b needs a row whenever it has columns.
/// </summary>
public static bool[] OrEQ(double a, double[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	bool[] c = new bool[Bn];
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = Or(false, EQ(a, b[Bm-1, i]));									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a, b[j, i]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Row fold over a double matrix; a needs a column whenever it has rows.
/// </summary>
public static bool[] OrEQ(double[,] a, double b)
{
    int Am, An; GetMatBounds(a, out Am, out An);
    bool[] c = new bool[Am];
    for (int i = 0; i < Am; ++i)
	{								
        bool d = Or(false, EQ(a[i, An-1], b));									
        for (int j = An-2; j >= 0; --j)
		{ 												
        	d = Or(d, EQ(a[i, j], b));								
		}														
        c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Pairs a[j] with row j of b; a zero-length a returns Bn entries of false.
/// </summary>
public static bool[] OrEQ(double[] a, double[,] b)
{
	int Bm, Bn; GetMatBounds(b, out Bm, out Bn);
	if (a.Length != Bm)	{ throw new Exception("The length of a must match the number of rows in b."); }
	bool[] c = new bool[Bn];
	if (a.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = false; }
		return c;
	}		
	for (int i = 0; i < Bn; ++i)
	{								
		bool d = Or(false, EQ(a[Bm-1], b[Bm-1, i]));									
		for (int j = Bm-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a[j], b[j, i]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

/// <summary>
/// Pairs b[j] with column j of a; a zero-length b returns Am entries of false.
/// </summary>
public static bool[] OrEQ(double[,] a, double[] b)
{
	int Am, An; GetMatBounds(a, out Am, out An);
	if (An != b.Length)	{ throw new Exception("The number of columns in a must match the length of b."); }
	bool[] c = new bool[Am];
	if (b.Length == 0)
	{
		for (int i = 0; i < c.Length; ++i) { c[i] = false; }
		return c;
	}		
	for (int i = 0; i < Am; ++i)
	{								
		bool d = Or(false, EQ(a[i, An-1], b[An-1]));									
		for (int j = An-2; j >= 0; --j)
		{ 												
			d = Or(d, EQ(a[i, j], b[j]));								
		}														
		c[i] = d;											
	}															
	return c;													
}

#endregion

}

#endregion

}
