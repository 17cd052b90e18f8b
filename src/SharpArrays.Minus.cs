/*
 * Element-wise subtraction a − b for every pairing of bool, int and double scalars, vectors
 * (one-dimensional arrays) and matrices (two-dimensional arrays), each overload allocating a new
 * result and leaving its inputs unchanged. Bool operands go through ToAplBool before subtracting;
 * pairings of bool and int yield int, and any pairing with double yields double. Vector and matrix
 * overloads loop over indices and send each cell to the scalar overload for the same type pair.
 * Mixed vector/matrix forms take an axis, where 1 pairs the vector with rows and 2 with columns,
 * and dispatch to MinusFirstAxis or MinusSecondAxis. Sizes that differ are accepted only when one
 * side has a single element, which is then broadcast as a scalar; any other mismatch throws.
 */
using System;

namespace Garvirel
{
    sealed partial class SharpArrays
    {
        /// <summary>
        /// Subtracts vector b from matrix a along the chosen axis. With 1, b[r] is paired with
        /// every cell of row r; with 2, b[c] is paired with every cell of column c. Any other axis
        /// value, including 0, throws before either shape is examined.
        /// </summary>
        public static int[,] Minus(bool[,] a, bool[] b, int axis)
        {
            const string AXIS_ERROR = "axis must be 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// Requires b to have one element per row of a and subtracts b[r] from each cell in row r.
        /// A one-element b that does not match the row count is treated as a scalar and broadcast
        /// over the whole matrix, so a 3×4 a with b of length 1 gives a 3×4 result rather than an
        /// exception.
        /// </summary>
        static int[,] MinusFirstAxis(bool[,] a, bool[] b)
        {
            int rows, cols;
            // GetMatBounds returns the row and column counts through its out parameters; they
            // drive both the length check and the size of the result.
            GetMatBounds(a, out rows, out cols);

            if (rows != b.Length)
            {
                // Reached only when the lengths differ. When a has exactly one row and b one
                // element, the loop below handles it with the same outcome.
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                // The row index selects the vector element, which is what makes this the
                // first-axis variant; b stays the right operand, so the cell is a[r,c] minus b[r].
                matrix[r, c] = Minus(a[r, c], b[r]);
            }}

            return matrix;
        }

        /// <summary>
        /// Same contract as the first-axis helper, but b must have one element per column. For a
        /// 2×3 a, b must have length 3 or 1; length 2 throws even though it matches the row count.
        /// </summary>
        static int[,] MinusSecondAxis(bool[,] a, bool[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (cols != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not match the number of columns in a.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[c]);
            }}

            return matrix;
        }
        
        /// <summary>
        /// Mirror of the matrix-first dispatcher with the vector as the left operand, so each cell
        /// is a vector element minus a matrix cell rather than the reverse. Axis 1 pairs a[r] with
        /// row r of b, axis 2 pairs a[c] with column c, and anything else throws.
        /// </summary>
        public static int[,] Minus(bool[] a, bool[,] b, int axis)
        {
            const string AXIS_ERROR = "axis is not 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// Unlike the matrix-first helpers this one is public, so it can be called without going
        /// through the axis check. a must have one element per row of b; a single-element a is
        /// broadcast over all of b through the scalar-matrix overload.
        /// </summary>
        public static int[,] MinusFirstAxis(bool[] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if(rows != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

                throw new Exception("a.Length does not match the number of rows in b.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                // a[r] is the left operand, giving a[r] minus b[r,c].
                matrix[r, c] = Minus(a[r], b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// Requires a.Length to equal the column count of b (or 1) and forms a[c] minus b[r,c] for
        /// each cell.
        /// </summary>
        public static int[,] MinusSecondAxis(bool[] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if (cols != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

            	throw new Exception("a.Length does not match the number of columns in b.");
            }

            int[,] matrix = new int[rows, cols];

            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    // The column index picks the vector element here, in contrast to a[r] in the
                    // first-axis form.
                    matrix[r, c] = Minus(a[c], b[r, c]);
                }
            }
            return matrix;
        }

        /// <summary>
        /// Broadcasts scalar a over every cell of b and returns a result with b's shape. When
        /// GetMatBounds reports zero rows or columns, the loops never run and an empty result comes
        /// back. The axis and shape-checking overloads use this as their fallback once they have
        /// reduced a one-element side to a scalar.
        /// </summary>
        public static int[,] Minus(bool a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a, b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// Broadcasts b as the right operand, so each cell is a[r,c] minus b.
        /// </summary>
        public static int[,] Minus(bool[,] a, bool b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b);
            }}

            return matrix;
        }

        /// <summary>
        /// Requires identical shapes, except that a 1×1 operand on either side is broadcast as a
        /// scalar. A 2×3 a with a 1×1 b gives a 2×3 result of a[r,c] minus b[0,0]. A 2×1 a with a
        /// 1×2 b throws, because only single-cell matrices broadcast, never rows or columns.
        /// </summary>
        public static int[,] Minus(bool[,] a, bool[,] b)
        {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            // Equal shapes go straight to the loop, so two 1×1 matrices never take the broadcast
            // branches.
            if (rowsA != rowsB || colsA != colsB)
            {
            	// At most one of these two tests can succeed here, because two 1×1 operands would
            	// already have passed the shape check.
            	if( rowsA == 1 && colsA == 1 )
            		return Minus(a[0, 0], b);
            	if( rowsB == 1 && colsB == 1 )
            		return Minus(a, b[0, 0]);

            	throw new Exception("a and b are not the same shape.");
            }

            int[,] matrix = new int[rowsA, colsA];
            for (int r = 0; r < rowsA; r++) {
            for (int c = 0; c < colsA; c++) {
                matrix[r, c] = Minus(a[r, c], b[r, c]);
            }}

            return matrix;
        }
        
        /// <summary>
        /// Scalar base case for bool with int: a is converted by ToAplBool and b is subtracted from
        /// the converted value. Every bool–int vector and matrix overload below comes down to this
        /// call per element.
        /// </summary>
        public static int Minus(bool a, int b)
        {
        	return ToAplBool(a) - b;
        }

        /// <summary>
        /// The result has b's length. An empty b gives an empty array, and a null b fails at
        /// b.Length with a NullReferenceException.
        /// </summary>
        public static int[] Minus(bool a, int[] b)
        {
        	int[] result = new int[b.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a, b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// Each element becomes a[i] minus the same b; with b = 3, every entry is ToAplBool(a[i]) −
        /// 3.
        /// </summary>
        public static int[] Minus(bool[] a, int b)
        {
        	int[] result = new int[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b);
        	}
        	return result;
        }
        
        /// <summary>
        /// Pairs elements by index when the lengths agree. On a mismatch, a one-element side is
        /// broadcast: a = {x} with b of length 4 returns the four values x − b[i]. Lengths 2 and 3
        /// throw, and an empty array against a one-element array broadcasts to an empty result.
        /// </summary>
        public static int[] Minus(bool[] a, int[] b)
        {
        	if( a.Length != b.Length )
        	{
        		// The two tests cannot both pass here, since equal lengths of 1 never enter this
        		// branch.
        		if( a.Length == 1 )
        			return Minus(a[0], b);
        		if( b.Length == 1 )
        			return Minus(a, b[0]);

        		throw new Exception("a.length != b.Length");
        	}

        	int[] result = new int[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// Same axis rules as the bool-vector dispatcher, but b holds ints. For a 2×2 a with b =
        /// {5, 7}, axis 1 subtracts 5 across row 0 and 7 across row 1, while axis 2 subtracts 5
        /// down column 0 and 7 down column 1.
        /// </summary>
        public static int[,] Minus(bool[,] a, int[] b, int axis)
        {
            const string AXIS_ERROR = "axis must be 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// b[r] is shared by every cell of row r; a length-1 b that doesn't match falls back to
        /// Minus(bool[,], int).
        /// </summary>
        static int[,] MinusFirstAxis(bool[,] a, int[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (rows != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[r]);
            }}

            return matrix;
        }

        /// <summary>
        /// b[c] is shared by every cell of column c; only a length equal to cols, or 1, is
        /// accepted.
        /// </summary>
        static int[,] MinusSecondAxis(bool[,] a, int[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (cols != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not match the number of columns in a.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[c]);
            }}

            return matrix;
        }
                
        /// <summary>
        /// Vector-first form over an int matrix: each cell is the converted bool element minus the
        /// int cell, which is the opposite sign from the matrix-first dispatcher on the same data.
        /// </summary>
        public static int[,] Minus(bool[] a, int[,] b, int axis)
        {
            const string AXIS_ERROR = "axis is not 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// a[r] pairs with row r; a single-element a broadcasts through Minus(bool, int[,]).
        /// </summary>
        public static int[,] MinusFirstAxis(bool[] a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if(rows != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

                throw new Exception("a.Length does not match the number of rows in b.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r], b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// a[c] pairs with column c; a.Length must equal b's column count or be 1.
        /// </summary>
        public static int[,] MinusSecondAxis(bool[] a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if (cols != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

            	throw new Exception("a.Length does not match the number of columns in b.");
            }

            int[,] matrix = new int[rows, cols];

            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    matrix[r, c] = Minus(a[c], b[r, c]);
                }
            }
            return matrix;
        }

        /// <summary>
        /// Each cell is ToAplBool(a) minus b[r,c], going through the bool–int scalar overload.
        /// </summary>
        public static int[,] Minus(bool a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a, b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// Subtracts the same int b from every converted bool cell of a.
        /// </summary>
        public static int[,] Minus(bool[,] a, int b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b);
            }}

            return matrix;
        }

        /// <summary>
        /// Shape-checked cell-by-cell subtraction with the same 1×1 broadcast rule as the bool–bool
        /// matrix form. The result takes the shape of whichever operand is not broadcast.
        /// </summary>
        public static int[,] Minus(bool[,] a, int[,] b)
        {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            if (rowsA != rowsB || colsA != colsB)
            {
            	if( rowsA == 1 && colsA == 1 )
            		return Minus(a[0, 0], b);
            	if( rowsB == 1 && colsB == 1 )
            		return Minus(a, b[0, 0]);

            	throw new Exception("a and b are not the same shape.");
            }

            int[,] matrix = new int[rowsA, colsA];
            for (int r = 0; r < rowsA; r++) {
            for (int c = 0; c < colsA; c++) {
                matrix[r, c] = Minus(a[r, c], b[r, c]);
            }}

            return matrix;
        }
        
        /// <summary>
        /// Double base case: ToAplBool(a) minus b, evaluated in double. IEEE rules therefore apply
        /// to b; for example, b = NaN gives NaN.
        /// </summary>
        public static double Minus(bool a, double b)
        {
        	return ToAplBool(a) - b;
        }

        /// <summary>
        /// The result length follows b, with a held fixed across all elements.
        /// </summary>
        public static double[] Minus(bool a, double[] b)
        {
        	double[] result = new double[b.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a, b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// Broadcasts scalar b over a; the result is double even though a is bool.
        /// </summary>
        public static double[] Minus(bool[] a, double b)
        {
        	double[] result = new double[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b);
        	}
        	return result;
        }
        
        /// <summary>
        /// Same length rule as the bool–int vector form: equal lengths pair by index, a one-element
        /// side broadcasts, and any other mismatch throws.
        /// </summary>
        public static double[] Minus(bool[] a, double[] b)
        {
        	if( a.Length != b.Length )
        	{
        		if( a.Length == 1 )
        			return Minus(a[0], b);
        		if( b.Length == 1 )
        			return Minus(a, b[0]);

        		throw new Exception("a.length != b.Length");
        	}

        	double[] result = new double[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// Axis dispatcher producing a double matrix; axis 1 matches b to rows and axis 2 to
        /// columns.
        /// </summary>
        public static double[,] Minus(bool[,] a, double[] b, int axis)
        {
            const string AXIS_ERROR = "axis must be 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// Subtracts b[r] from each cell in row r; a length-1 b goes to Minus(bool[,], double).
        /// </summary>
        static double[,] MinusFirstAxis(bool[,] a, double[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (rows != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[r]);
            }}

            return matrix;
        }

        /// <summary>
        /// Subtracts b[c] from each cell in column c; a length-1 b goes to Minus(bool[,], double).
        /// </summary>
        static double[,] MinusSecondAxis(bool[,] a, double[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (cols != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not match the number of columns in a.");
            }

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[c]);
            }}

            return matrix;
        }
        
        /// <summary>
        /// Vector-left dispatcher over a double matrix; cells become the converted a element minus
        /// b[r,c].
        /// </summary>
        public static double[,] Minus(bool[] a, double[,] b, int axis)
        {
            const string AXIS_ERROR = "axis is not 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// a[r] minus each cell of row r; a single-element a broadcasts over all of b.
        /// </summary>
        public static double[,] MinusFirstAxis(bool[] a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if(rows != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

                throw new Exception("a.Length does not match the number of rows in b.");
            }

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r], b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// a[c] minus each cell of column c; a.Length must match the column count or be 1.
        /// </summary>
        public static double[,] MinusSecondAxis(bool[] a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if (cols != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

            	throw new Exception("a.Length does not match the number of columns in b.");
            }

            double[,] matrix = new double[rows, cols];

            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    matrix[r, c] = Minus(a[c], b[r, c]);
                }
            }
            return matrix;
        }

        /// <summary>
        /// Scalar bool minus every double cell, with the result shaped like b.
        /// </summary>
        public static double[,] Minus(bool a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a, b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// Every converted bool cell minus the same double b.
        /// </summary>
        public static double[,] Minus(bool[,] a, double b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b);
            }}

            return matrix;
        }

        /// <summary>
        /// The 1×1 broadcast works in either direction: a 1×1 a with a 3×2 b gives a 3×2 result of
        /// a[0,0] − b[r,c].
        /// </summary>
        public static double[,] Minus(bool[,] a, double[,] b)
        {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            if (rowsA != rowsB || colsA != colsB)
            {
            	if( rowsA == 1 && colsA == 1 )
            		return Minus(a[0, 0], b);
            	if( rowsB == 1 && colsB == 1 )
            		return Minus(a, b[0, 0]);

            	throw new Exception("a and b are not the same shape.");
            }

            double[,] matrix = new double[rowsA, colsA];
            for (int r = 0; r < rowsA; r++) {
            for (int c = 0; c < colsA; c++) {
                matrix[r, c] = Minus(a[r, c], b[r, c]);
            }}

            return matrix;
        }
                
        /// <summary>
        /// Int-left base case: b is converted by ToAplBool and subtracted from a. This is the
        /// reverse operand order of Minus(bool, int), so swapping the arguments changes the sign of
        /// the result.
        /// </summary>
        public static int Minus(int a, bool b)
        {
        	return a - ToAplBool(b);
        }

        /// <summary>
        /// Each element is a minus the converted b[i]; the result length follows b.
        /// </summary>
        public static int[] Minus(int a, bool[] b)
        {
        	int[] result = new int[b.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a, b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// Subtracts the converted b from every element of a.
        /// </summary>
        public static int[] Minus(int[] a, bool b)
        {
        	int[] result = new int[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b);
        	}
        	return result;
        }
        
        /// <summary>
        /// Equal lengths pair by index; a one-element int or bool array is broadcast against the
        /// other, and any other mismatch throws.
        /// </summary>
        public static int[] Minus(int[] a, bool[] b)
        {
        	if( a.Length != b.Length )
        	{
        		if( a.Length == 1 )
        			return Minus(a[0], b);
        		if( b.Length == 1 )
        			return Minus(a, b[0]);

        		throw new Exception("a.length != b.Length");
        	}

        	int[] result = new int[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// Int matrix minus bool vector along an axis; each cell is a[r,c] minus the converted
        /// vector element, and the result stays int.
        /// </summary>
        public static int[,] Minus(int[,] a, bool[] b, int axis)
        {
            const string AXIS_ERROR = "axis must be 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// Row-wise: the converted b[r] is subtracted from each cell of row r.
        /// </summary>
        static int[,] MinusFirstAxis(int[,] a, bool[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (rows != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[r]);
            }}

            return matrix;
        }

        /// <summary>
        /// Column-wise: the converted b[c] is subtracted from each cell of column c.
        /// </summary>
        static int[,] MinusSecondAxis(int[,] a, bool[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (cols != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not match the number of columns in a.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[c]);
            }}

            return matrix;
        }
        
        /// <summary>
        /// Int vector minus bool matrix; axis 1 uses a[r] for row r, axis 2 uses a[c] for column c.
        /// </summary>
        public static int[,] Minus(int[] a, bool[,] b, int axis)
        {
            const string AXIS_ERROR = "axis is not 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// a must have one element per row of b, or a single element that is broadcast.
        /// </summary>
        public static int[,] MinusFirstAxis(int[] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if(rows != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

                throw new Exception("a.Length does not match the number of rows in b.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r], b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// a must have one element per column of b, or a single element that is broadcast.
        /// </summary>
        public static int[,] MinusSecondAxis(int[] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if (cols != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

            	throw new Exception("a.Length does not match the number of columns in b.");
            }

            int[,] matrix = new int[rows, cols];

            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    matrix[r, c] = Minus(a[c], b[r, c]);
                }
            }
            return matrix;
        }

        /// <summary>
        /// Scalar int minus each converted bool cell.
        /// </summary>
        public static int[,] Minus(int a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a, b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// Each int cell minus the same converted bool.
        /// </summary>
        public static int[,] Minus(int[,] a, bool b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b);
            }}

            return matrix;
        }

        /// <summary>
        /// Same shapes pair cell by cell. A 1×1 int a is broadcast over a larger bool b, or a 1×1
        /// bool b over a larger int a; any other difference throws.
        /// </summary>
        public static int[,] Minus(int[,] a, bool[,] b)
        {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            if (rowsA != rowsB || colsA != colsB)
            {
            	if( rowsA == 1 && colsA == 1 )
            		return Minus(a[0, 0], b);
            	if( rowsB == 1 && colsB == 1 )
            		return Minus(a, b[0, 0]);

            	throw new Exception("a and b are not the same shape.");
            }

            int[,] matrix = new int[rowsA, colsA];
            for (int r = 0; r < rowsA; r++) {
            for (int c = 0; c < colsA; c++) {
                matrix[r, c] = Minus(a[r, c], b[r, c]);
            }}

            return matrix;
        }
        
        /// <summary>
        /// Double base case with a bool right operand: a minus ToAplBool(b), evaluated in double.
        /// </summary>
        public static double Minus(double a, bool b)
        {
        	return a - ToAplBool(b);
        }

        /// <summary>
        /// Result length follows b, and each element is a minus the converted b[i].
        /// </summary>
        public static double[] Minus(double a, bool[] b)
        {
        	double[] result = new double[b.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a, b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// Subtracts the converted b from every double in a.
        /// </summary>
        public static double[] Minus(double[] a, bool b)
        {
        	double[] result = new double[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b);
        	}
        	return result;
        }
        
        /// <summary>
        /// Index-wise subtraction with the single-element broadcast rule; lengths 2 and 3, for
        /// example, throw.
        /// </summary>
        public static double[] Minus(double[] a, bool[] b)
        {
        	if( a.Length != b.Length )
        	{
        		if( a.Length == 1 )
        			return Minus(a[0], b);
        		if( b.Length == 1 )
        			return Minus(a, b[0]);

        		throw new Exception("a.length != b.Length");
        	}

        	double[] result = new double[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// Double matrix minus bool vector; axis 1 pairs b with rows and axis 2 with columns, and
        /// any other value throws.
        /// </summary>
        public static double[,] Minus(double[,] a, bool[] b, int axis)
        {
            const string AXIS_ERROR = "axis must be 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// Converted b[r] subtracted across row r.
        /// </summary>
        static double[,] MinusFirstAxis(double[,] a, bool[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (rows != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[r]);
            }}

            return matrix;
        }

        /// <summary>
        /// Converted b[c] subtracted down column c.
        /// </summary>
        static double[,] MinusSecondAxis(double[,] a, bool[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (cols != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not match the number of columns in a.");
            }

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[c]);
            }}

            return matrix;
        }
        
        /// <summary>
        /// Double vector minus bool matrix; the vector element is always the left operand.
        /// </summary>
        public static double[,] Minus(double[] a, bool[,] b, int axis)
        {
            const string AXIS_ERROR = "axis is not 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// a[r] minus each converted cell of row r.
        /// </summary>
        public static double[,] MinusFirstAxis(double[] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if(rows != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

                throw new Exception("a.Length does not match the number of rows in b.");
            }

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r], b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// a[c] minus each converted cell of column c.
        /// </summary>
        public static double[,] MinusSecondAxis(double[] a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if (cols != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

            	throw new Exception("a.Length does not match the number of columns in b.");
            }

            double[,] matrix = new double[rows, cols];

            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    matrix[r, c] = Minus(a[c], b[r, c]);
                }
            }
            return matrix;
        }
        
        /// <summary>
        /// Scalar double minus each converted bool cell.
        /// </summary>
        public static double[,] Minus(double a, bool[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a, b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// Each double cell minus the same converted bool.
        /// </summary>
        public static double[,] Minus(double[,] a, bool b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b);
            }}

            return matrix;
        }

        /// <summary>
        /// Shape-checked subtraction; a 1×1 operand on either side is broadcast, and mismatched
        /// non-scalar shapes throw.
        /// </summary>
        public static double[,] Minus(double[,] a, bool[,] b)
        {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            if (rowsA != rowsB || colsA != colsB)
            {
            	if( rowsA == 1 && colsA == 1 )
            		return Minus(a[0, 0], b);
            	if( rowsB == 1 && colsB == 1 )
            		return Minus(a, b[0, 0]);

            	throw new Exception("a and b are not the same shape.");
            }

            double[,] matrix = new double[rowsA, colsA];
            for (int r = 0; r < rowsA; r++) {
            for (int c = 0; c < colsA; c++) {
                matrix[r, c] = Minus(a[r, c], b[r, c]);
            }}

            return matrix;
        }
                
        /// <summary>
        /// Plain int subtraction outside any checked block. Unless the project turns on overflow
        /// checking, results beyond the int range wrap around; for example, int.MinValue − 1 yields
        /// int.MaxValue.
        /// </summary>
        public static int Minus(int a, int b)
        {
        	return a - b;
        }

        /// <summary>
        /// Every int–int vector and matrix overload reduces to the scalar form above per element,
        /// so they share its overflow behaviour.
        /// </summary>
        public static int[] Minus(int a, int[] b)
        {
        	int[] result = new int[b.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a, b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// Subtracts the same b from every element of a.
        /// </summary>
        public static int[] Minus(int[] a, int b)
        {
        	int[] result = new int[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b);
        	}
        	return result;
        }
        
        /// <summary>
        /// With a = {10, 20, 30} and b = {1}, b is broadcast to give {9, 19, 29}. With a = {10} and
        /// b = {1, 2}, the result is {9, 8}. a = {1, 2} against b = {1, 2, 3} throws.
        /// </summary>
        public static int[] Minus(int[] a, int[] b)
        {
        	if( a.Length != b.Length )
        	{
        		if( a.Length == 1 )
        			return Minus(a[0], b);
        		if( b.Length == 1 )
        			return Minus(a, b[0]);

        		throw new Exception("a.length != b.Length");
        	}

        	int[] result = new int[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// With a = {{10,20},{30,40}} and b = {1,2}: axis 1 subtracts by row to give
        /// {{9,19},{28,38}}, and axis 2 subtracts by column to give {{9,18},{29,38}}.
        /// </summary>
        public static int[,] Minus(int[,] a, int[] b, int axis)
        {
            const string AXIS_ERROR = "axis must be 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// When rows equals b.Length, each b[r] is used cols times. A length-1 b against a row
        /// count other than 1 is broadcast through Minus(int[,], int) instead.
        /// </summary>
        static int[,] MinusFirstAxis(int[,] a, int[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (rows != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[r]);
            }}

            return matrix;
        }

        /// <summary>
        /// Each b[c] is used once per row; b must match the column count or have a single element.
        /// </summary>
        static int[,] MinusSecondAxis(int[,] a, int[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (cols != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not match the number of columns in a.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[c]);
            }}

            return matrix;
        }
        
        /// <summary>
        /// With a = {10,20} and b = {{1,2},{3,4}}: axis 1 gives a[r] − b[r,c] = {{9,8},{17,16}},
        /// and axis 2 gives a[c] − b[r,c] = {{9,18},{7,16}}.
        /// </summary>
        public static int[,] Minus(int[] a, int[,] b, int axis)
        {
            const string AXIS_ERROR = "axis is not 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// a[r] minus every cell of row r; a single-element a broadcasts over all of b.
        /// </summary>
        public static int[,] MinusFirstAxis(int[] a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if(rows != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

                throw new Exception("a.Length does not match the number of rows in b.");
            }

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r], b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// a[c] minus every cell of column c; a.Length must be the column count or 1.
        /// </summary>
        public static int[,] MinusSecondAxis(int[] a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if (cols != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

            	throw new Exception("a.Length does not match the number of columns in b.");
            }

            int[,] matrix = new int[rows, cols];

            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    matrix[r, c] = Minus(a[c], b[r, c]);
                }
            }
            return matrix;
        }

        /// <summary>
        /// Scalar a minus each cell, with the result shaped like b.
        /// </summary>
        public static int[,] Minus(int a, int[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a, b[r, c]);
            }}

            return matrix;
        }

        /// <summary>
        /// Each cell of a minus the same b.
        /// </summary>
        public static int[,] Minus(int[,] a, int b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            int[,] matrix = new int[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b);
            }}

            return matrix;
        }

        /// <summary>
        /// A 1×1 {{100}} as a against b = {{1,2},{3,4}} takes the first broadcast branch and
        /// returns {{99,98},{97,96}}. With the operands swapped, the second branch returns
        /// {{-99,-98},{-97,-96}}.
        /// </summary>
        public static int[,] Minus(int[,] a, int[,] b)
        {
            int rowsA, colsA, rowsB, colsB;
            GetMatBounds(a, out rowsA, out colsA);
            GetMatBounds(b, out rowsB, out colsB);

            if (rowsA != rowsB || colsA != colsB)
            {
            	if( rowsA == 1 && colsA == 1 )
            		return Minus(a[0, 0], b);
            	if( rowsB == 1 && colsB == 1 )
            		return Minus(a, b[0, 0]);

            	throw new Exception("a and b are not the same shape.");
            }

            int[,] matrix = new int[rowsA, colsA];
            for (int r = 0; r < rowsA; r++) {
            for (int c = 0; c < colsA; c++) {
                matrix[r, c] = Minus(a[r, c], b[r, c]);
            }}

            return matrix;
        }
        
        /// <summary>
        /// a is widened to double before the subtraction. Every int converts to double exactly, so
        /// the only rounding comes from the double subtraction itself.
        /// </summary>
        public static double Minus(int a, double b)
        {
        	return a - b;
        }

        /// <summary>
        /// Result length follows b; each element is a minus b[i] in double.
        /// </summary>
        public static double[] Minus(int a, double[] b)
        {
        	double[] result = new double[b.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a, b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// Each int element is widened and the same double b is subtracted from it.
        /// </summary>
        public static double[] Minus(int[] a, double b)
        {
        	double[] result = new double[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b);
        	}
        	return result;
        }
        
        /// <summary>
        /// Equal lengths pair by index; otherwise a single-element int or double side is broadcast,
        /// and any other mismatch throws.
        /// </summary>
        public static double[] Minus(int[] a, double[] b)
        {
        	if( a.Length != b.Length )
        	{
        		if( a.Length == 1 )
        			return Minus(a[0], b);
        		if( b.Length == 1 )
        			return Minus(a, b[0]);

        		throw new Exception("a.length != b.Length");
        	}

        	double[] result = new double[a.Length];
        	for (int i = 0; i < result.Length; i++)
        	{
        		result[i] = Minus(a[i], b[i]);
        	}
        	return result;
        }
        
        /// <summary>
        /// Int matrix minus double vector gives a double matrix; axis 1 pairs b with rows and axis
        /// 2 with columns.
        /// </summary>
        public static double[,] Minus(int[,] a, double[] b, int axis)
        {
            const string AXIS_ERROR = "axis must be 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// b[r] subtracted from each widened cell of row r; a length-1 b broadcasts.
        /// </summary>
        static double[,] MinusFirstAxis(int[,] a, double[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (rows != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not equal the number of rows in a.");
            }

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[r]);
            }}

            return matrix;
        }

        /// <summary>
        /// b[c] subtracted from each widened cell of column c; a length-1 b broadcasts.
        /// </summary>
        static double[,] MinusSecondAxis(int[,] a, double[] b)
        {
            int rows, cols;
            GetMatBounds(a, out rows, out cols);

            if (cols != b.Length)
            {
                if (b.Length == 1)
                	return Minus(a, b[0]);

                throw new Exception("b.Length does not match the number of columns in a.");
            }

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r, c], b[c]);
            }}

            return matrix;
        }
        
        /// <summary>
        /// Int vector minus double matrix; the widened vector element is always the left operand,
        /// and any axis other than 1 or 2 throws.
        /// </summary>
        public static double[,] Minus(int[] a, double[,] b, int axis)
        {
            const string AXIS_ERROR = "axis is not 1 or 2";

            switch (axis)
            {
                case 1: return MinusFirstAxis(a, b);
                case 2: return MinusSecondAxis(a, b);

                default: throw new Exception(AXIS_ERROR);
            }
        }

        /// <summary>
        /// a must have one element per row of b, and each cell becomes a[r] minus b[r,c]. A
        /// single-element a is broadcast over the whole matrix instead.
        /// </summary>
        public static double[,] MinusFirstAxis(int[] a, double[,] b)
        {
            int rows, cols;
            GetMatBounds(b, out rows, out cols);

            if(rows != a.Length)
            {
            	if( a.Length == 1 )
            		return Minus(a[0], b);

                throw new Exception("a.Length does not match the number of rows in b.");
            }

            double[,] matrix = new double[rows, cols];
            for (int r = 0; r < rows; r++) {
            for (int c = 0; c < cols; c++) {
                matrix[r, c] = Minus(a[r], b[r, c]);
            }}

            return matrix;
        }
    }
}
