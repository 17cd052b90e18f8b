/*
 * Computes an element-wise "less than" over int, double and bool scalars, vectors and matrices,
 * and always returns bool results. The scalar overloads do the actual comparison. Every vector and
 * matrix overload allocates a new result array, loops over it, and calls a scalar overload for
 * each element, so the mixed-type rules live in the scalar overloads alone. When operand sizes
 * differ, a side holding exactly one element is broadcast by passing that element to the matching
 * scalar-with-array overload; any other mismatch throws a plain Exception. A vector paired with a
 * matrix also takes an axis, 1 or 2, which routes to a first-axis or second-axis helper that lines
 * the vector up with the matrix's rows or its columns.
 */
namespace Garvirel
{
	using System;

	internal sealed partial class SharpArrays
	{
        // ------------------------------------------------------------------------------------------ 
        //
        // a < b
        //
        // ------------------------------------------------------------------------------------------ 

        // Scalar, scalar
        public static bool LT(int a, int b)
        {
            // Both operands are int, so no conversion takes place. The int-versus-int array loops
            // reach this overload once per element.
            return a < b;
        }

        // Scalar, scalar
        public static bool LT(double a, double b)
        {
            // Comparisons with NaN are always false in either position, so NaN < 1.0 and 1.0 < NaN
            // both return false. Also, -0.0 < 0.0 is false, because the two values compare as
            // equal.
            return a < b;
        }

        // Scalar, scalar
        public static bool LT(double a, int b)
        {
            // The int on the right is implicitly widened to double, and every int value is exactly
            // representable as a double. For example, 2.5 < 3 is true. If a is NaN, the result is
            // false.
            return a < b;
        }

        // Scalar, scalar
        public static bool LT( int a, double b)
        {
            // This mirrors the double-int overload with the int on the left, again widened
            // exactly. For example, 3 < 2.5 is false.
            return a < b;
        }

        // Scalar, scalar
        public static bool LT(bool a, int b)
        {
            // The bool is passed through ToAplBool before comparing, so the outcome depends
            // entirely on the value that ToAplBool returns for true and for false.
            return ToAplBool(a) < b;
        }

        // Scalar, scalar
        public static bool LT(bool a, double b)
        {
            // Same conversion as the bool-int overload, but against a double. A NaN in b makes the
            // result false whatever ToAplBool returns.
            return ToAplBool(a) < b;
        }

        // Scalar, scalar
        public static bool LT(double a, bool b)
        {
            // The bool now sits on the right and is converted with ToAplBool before the
            // comparison.
            return a < ToAplBool(b);
        }

        // Scalar, vector
        public static bool[] LT(int a, int[] b)
        {
            // The result length comes only from b, so an empty b gives an empty result. A null b
            // throws when its Length is read. The scalar a is never checked.
            bool[] z = new bool[b.Length];
            for (int i = 0; i < z.Length; i++)
            {
                // Each element calls the int-int scalar overload, with a kept on the left, so z[i]
                // is true exactly when a is below b[i]. For example, 4 against 3 5 8 gives 0 1 1.
                z[i] = LT(a, b[i]);
            }
            return z;
        }

        // Scalar, vector
        public static bool[] LT(double a, int[] b)
        {
            // The scalar is a double and the vector holds ints. Each element reaches LT(double,
            // int), where b[i] is widened.
            bool[] z = new bool[b.Length];
            for (int i = 0; i < z.Length; i++)
            {
                // With a = 2.5 and b = 1 3, the result is 0 1.
                z[i] = LT(a, b[i]);
            }
            return z;
        }

        // Scalar, vector
        public static bool[] LT(int a, double[] b)
        {
            // Each element calls LT(int, double). The int scalar is widened once per element,
            // which is exact, so the result matches comparing as doubles throughout.
            bool[] z = new bool[b.Length];
            for (int i = 0; i < z.Length; i++)
            {
                // Any NaN element in b produces false at that position.
                z[i] = LT(a, b[i]);
            }
            return z;
        }

        // Scalar, vector
        public static bool[] LT(double a, double[] b)
        {
            // Plain double comparisons are made element by element, so NaN rules apply per slot.
            bool[] z = new bool[b.Length];
            for (int i = 0; i < z.Length; i++)
            {
                z[i] = LT(a, b[i]);
            }
            return z;
        }

        // Scalar, vector
        public static bool[] LT(double a, bool[] b)
        {
            // Each element reaches LT(double, bool), so every b[i] goes through ToAplBool inside
            // the scalar overload.
            bool[] z = new bool[b.Length];
            for (int i = 0; i < z.Length; i++)
            {
                // A NaN in a makes every slot of the result false.
                z[i] = LT(a, b[i]);
            }
            return z;
        }

        // Scalar, vector
        public static bool[] LT(bool a, int[] b)
        {
            // The bool scalar is converted by ToAplBool again on each iteration, inside LT(bool,
            // int), rather than once up front.
            bool[] z = new bool[b.Length];
            for (int i = 0; i < z.Length; i++)
            {
                z[i] = LT(a, b[i]);
            }
            return z;
        }

        // Scalar, vector
        public static bool[] LT(bool a, double[] b)
        {
            // Each element calls LT(bool, double), so the converted a is compared against each
            // double in turn.
            bool[] z = new bool[b.Length];
            for (int i = 0; i < z.Length; i++)
            {
                z[i] = LT(a, b[i]);
            }
            return z;
        }

        // Vector, scalar
        public static bool[] LT(int[] a, int b)
        {
            // These overloads mirror the scalar-vector ones with the vector on the left. The
            // result has a's length, and c[i] is true when a[i] is below b. For example, 8 3 6
            // against 5 gives 0 1 0.
            bool[] c = new bool[a.Length];
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = LT(a[i], b);
            }
            return c;
        }

        // Vector, scalar
        public static bool[] LT(int[] a, double b)
        {
            // Each element calls LT(int, double), widening a[i].
            bool[] c = new bool[a.Length];
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = LT(a[i], b);
            }
            return c;
        }

        // Vector, scalar
        public static bool[] LT(double[] a, int b)
        {
            // Each element calls LT(double, int), widening the scalar b.
            bool[] c = new bool[a.Length];
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = LT(a[i], b);
            }
            return c;
        }

        // Vector, scalar
        public static bool[] LT(double[] a, double b)
        {
            // Plain double comparison per element. A NaN in a or b gives false in the affected
            // slots.
            bool[] c = new bool[a.Length];
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = LT(a[i], b);
            }
            return c;
        }

        // Vector, scalar
        public static bool[] LT(bool[] a, int b)
        {
            // Each a[i] goes through ToAplBool inside LT(bool, int) before it is compared with b.
            bool[] c = new bool[a.Length];
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = LT(a[i], b);
            }
            return c;
        }

        // Vector, scalar
        public static bool[] LT(bool[] a, double b)
        {
            // Each a[i] is converted by ToAplBool inside LT(bool, double).
            bool[] c = new bool[a.Length];
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = LT(a[i], b);
            }
            return c;
        }

        // Vector, scalar
        public static bool[] LT(double[] a, bool b)
        {
            // The bool scalar b is converted by ToAplBool on every iteration, inside LT(double,
            // bool).
            bool[] c = new bool[a.Length];
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = LT(a[i], b);
            }
            return c;
        }

        // Vector, vector
        public static bool[] LT(int[] a, int[] b)
        {
            // a = 8 3 6
            // b = 3 5 8
            // r = 0 1 1
            if (a.Length != b.Length)
            {
                // Unequal lengths are allowed only if one side has exactly one element. That
                // single element is then treated as a scalar. For example, a = 4 and b = 3 5 8
                // becomes LT(4, b), giving 0 1 1.
                if (a.Length == 1)
                {
                    return LT(a[0], b);
                }
                else if (b.Length == 1)
                {
                    // Here b is the single-element side, so LT(a, b[0]) returns a result as long
                    // as a. An empty a with a one-element b returns an empty array rather than
                    // throwing.
                    return LT(a, b[0]);
                }
                else
                {
                    // Reached when neither length is 1. This includes an empty a against a
                    // three-element b, since 0 is not 1.
                    throw new Exception("a.length != b.Length");
                }
            }
            // Equal lengths reach this point, including two one-element vectors and two empty
            // vectors. The second pair gives an empty result.
            bool[] r = new bool[a.Length];
            for (int i = 0; i < r.Length; i++)
            {
                r[i] = LT(a[i], b[i]);
            }
            return r;
        }

        // Vector, vector
        public static bool[] LT(double[] a, int[] b)
        {
            // a = 7 9.5 0 
            // b = 3 5   8
            // r = 0 0   1
            if (a.Length != b.Length)
            {
                // The same broadcast rule as the int-int version applies. A single double in a is
                // compared against every int in b through LT(double, int[]).
                if (a.Length == 1)
                {
                    return LT(a[0], b);
                }
                else if (b.Length == 1)
                {
                    // A single int in b is broadcast through LT(double[], int).
                    return LT(a, b[0]);
                }
                else
                {
                    // Thrown for lengths such as 2 against 3, where neither side can be broadcast.
                    throw new Exception("a.length != b.Length");
                }
            }
            bool[] r = new bool[a.Length];
            for (int i = 0; i < r.Length; i++)
            {
                // Each pair goes through LT(double, int). For example, 7 against 3 gives 0, and 0
                // against 8 gives 1.
                r[i] = LT(a[i], b[i]);
            }
            return r;
        }

        // Vector, vector
        public static bool[] LT(bool[] a, int[] b)
        {
            // a = 1 0 0
            // b = 3 5 8
            // r = 1 1 1
            if (a.Length != b.Length)
            {
                // A single bool in a is broadcast through LT(bool, int[]), so ToAplBool is applied
                // to it once for every element of b.
                if (a.Length == 1)
                {
                    return LT(a[0], b);
                }
                else if (b.Length == 1)
                {
                    // A single int in b is broadcast against every bool in a through LT(bool[],
                    // int).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }
            bool[] r = new bool[a.Length];
            for (int i = 0; i < r.Length; i++)
            {
                // Each bool a[i] is converted by ToAplBool inside LT(bool, int) before being
                // compared with b[i].
                r[i] = LT(a[i], b[i]);
            }
            return r;
        }

        // Vector, vector
        public static bool[] LT(int[] a, double[] b)
        {
            // a = 8 3 6
            // b = 7 5 0 
            // r = 0 1 0
            if (a.Length != b.Length)
            {
                // A single int in a is broadcast through LT(int, double[]).
                if (a.Length == 1)
                {
                    return LT(a[0], b);
                }
                else if (b.Length == 1)
                {
                    // A single double in b is broadcast through LT(int[], double).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }
            bool[] r = new bool[a.Length];
            for (int i = 0; i < r.Length; i++)
            {
                // Pairs are compared after widening a[i]. With a = 8 3 6 and b = 7 5 0, the only
                // true slot is 3 < 5.
                r[i] = LT(a[i], b[i]);
            }
            return r;
        }

        // Vector, vector
        public static bool[] LT(double[] a, double[] b)
        {
            // a = 8 9.5 6 
            // b = 3 5 10.4
            // r = 0 0 1
            if (a.Length != b.Length)
            {
                // A single double on either side is broadcast. For example, a = 5 and b = 3 9
                // gives 0 1.
                if (a.Length == 1)
                {
                    return LT(a[0], b);
                }
                else if (b.Length == 1)
                {
                    // Broadcasts b[0] against every element of a through LT(double[], double).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }
            bool[] r = new bool[a.Length];
            for (int i = 0; i < r.Length; i++)
            {
                // Pairs are compared directly. NaN in either operand gives false at that index.
                r[i] = LT(a[i], b[i]); 
            }
            return r;
        }

        // Vector, vector
        public static bool[] LT(bool[] a, double[] b)
        {
            // Checks the lengths of a bool vector against a double vector, with the same rules as
            // the numeric versions.
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    // A single bool in a is broadcast through LT(bool, double[]).
                    return LT(a[0], b);
                }
                else if (b.Length == 1)
                {
                    // A single double in b is broadcast through LT(bool[], double).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }
            bool[] r = new bool[a.Length];
            for (int i = 0; i < r.Length; i++)
            {
                // Each bool is converted by ToAplBool inside LT(bool, double).
                r[i] = LT(a[i], b[i]);
            }
            return r;
        }

        // Vector, vector
        public static bool[] LT(double[] a, bool[] b)
        {
            // Mirrors the bool-double version with the bool vector on the right.
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    // A single double in a is broadcast through LT(double, bool[]).
                    return LT(a[0], b);
                }
                else if (b.Length == 1)
                {
                    // A single bool in b is broadcast through LT(double[], bool).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }
            bool[] r = new bool[a.Length];
            for (int i = 0; i < r.Length; i++)
            {
                // Each b[i] goes through ToAplBool inside LT(double, bool).
                r[i] = LT(a[i], b[i]);
            }
            return r;
        }

        // Vector, matrix
		public static bool[,] LT(int[,] a, int[] b, int axis)
        {
            // Axis 1 compares every element of row i with b[i]. Axis 2 compares every element of
            // column j with b[j]. Take a = [[1,5],[7,2]] and b = 6 3. Axis 1 gives [[1,1],[0,1]],
            // and axis 2 gives [[1,0],[0,1]].
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                // Any other axis value throws, including 0, so axes are counted from 1.
                throw new Exception("axis must be 1 or 2");
            }
            }
        }

        // Vector, matrix
        private static bool[,] LTFirstAxis(int[,] a, int[] b)
        {
            // GetMatBounds writes the two counts used below. The first count sizes dimension 0,
            // which holds the rows indexed by i, and the second sizes dimension 1, which holds the
            // columns indexed by j.
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            // On this axis, b must have one entry per row of a.
            if (rowCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element b is broadcast to the whole matrix through LT(int[,], int). If
                    // a also has a single row, the lengths already match and this branch is
                    // skipped, but the loop gives the same result.
                    return LT(a, b[0]);
                }
                else
                {
                    // Thrown when b's length matches neither the row count nor 1. This includes an
                    // empty b against a matrix with rows.
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }
            // The result has a's shape. A matrix with zero rows gives an empty result without ever
            // reading b.
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Row i reuses b[i] for every column j. For example, row [7,2] against b[i] =
                    // 3 gives [0,1].
                    c[i, j] = LT(a[i, j], b[i]);
                }
            }
            return c;
        }

        // Vector, matrix
        private static bool[,] LTSecondAxis(int[,] a, int[] b)
        {
            // This is the column version of the row helper. Here b must supply one entry per
            // column of a.
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            if (columnCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element b is broadcast through LT(int[,], int), in the same way as on
                    // the first axis.
                    return LT(a, b[0]);
                }
                else
                {
                    // Thrown when b's length is neither the column count nor 1.
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Column j reuses b[j] for every row. For example, column [5,2] against b[j] =
                    // 3 gives [0,1].
                    c[i, j] = LT(a[i, j], b[j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LT(int[] a, int[,] b, int axis)
        {
            // The vector is now on the left. Axis 1 compares a[i] with every element of row i of
            // b, and axis 2 compares a[j] with every element of column j.
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                // Any axis other than 1 or 2 throws here as well.
                throw new Exception("axis is not 1 or 2");
            }
            }
        }

        // Vector, matrix
        public static bool[,] LTFirstAxis(int[] a, int[,] b)
        {
            // These helpers are public, so they can be called without the axis dispatcher. They
            // apply the same length checks.
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            // On the first axis, a must have one entry per row of b.
            if (rowCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A one-element a is broadcast through LT(int, int[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // a[i] is kept on the left for each element of row i. For example, a[i] = 3
                    // against row [5,1] gives [1,0].
                    c[i, j] = LT(a[i], b[i, j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LTSecondAxis(int[] a, int[,] b)
        {
            // Same shape checks as the first-axis version, but matched against b's column count.
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (columnCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A one-element a is broadcast through LT(int, int[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // a[j] is compared against each element of column j. For example, a[j] = 4
                    // against column [9,2] gives [1,0].
                    c[i, j] = LT(a[j], b[i, j]);
                }
            }
            return c;
        }

        // Scalar, matrix
		public static bool[,] LT(int a, int[,] b)
		{
			// The result takes b's shape. A matrix with zero rows or zero columns gives an empty
			// result.
			int r;
			int c;
			GetMatBounds(b, out r, out c);
			bool[,] z = new bool[r, c];
			for (int i = 0; i < r; i++)
			{
				for (int j = 0; j < c; j++)
				{
                    // The scalar a is compared with each element in row-major order, using LT(int,
                    // int).
                    z[i, j] = LT(a, b[i, j]);
				}
			}
			return z;
		}

        // Matrix, scalar
        public static bool[,] LT(int[,] a, int b)
        {
            // Mirror of the scalar-matrix overload, with the matrix on the left.
            int r;
            int c;
            GetMatBounds(a, out r, out c);
            bool[,] z = new bool[r, c];
            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    z[i, j] = LT(a[i, j], b);
                }
            }
            return z;
        }

        // Matrix, matrix
        public static bool[,] LT(int[,] a, int[,] b)
        {
            // Both matrices are measured first, because the shape test below needs all four
            // counts.
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            // Shapes must match exactly in both dimensions, unless one side is 1-by-1.
            if (rowCountA != rowCountB || columnCountA != columnCountB)
            {
                // A 1-by-1 a is unwrapped to its only element and broadcast over b. Two 1-by-1
                // operands have equal shapes, so they skip this branch and go through the loop.
                if (rowCountA == 1 && columnCountA == 1)
                {
                    return LT(a[0, 0], b);
                }
                else if (rowCountB == 1 && columnCountB == 1)
                {
                    // A 1-by-1 b is broadcast over a through LT(int[,], int).
                    return LT(a, b[0, 0]);
                }
                else
                {
                    // Thrown for differing shapes where neither side is 1-by-1. A 1-by-3 against a
                    // 3-by-1 lands here, because a single row or column is not broadcast.
                    throw new Exception("a and b are not the same shape.");
                }
            }

            // Equal shapes are compared position by position, and the result keeps that shape.
            bool[,] z = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    z[i, j] = LT(a[i, j], b[i, j]);
                }
            }
            return z;
        }

        // Vector, matrix
        public static bool[,] LT(int[,] a, double[] b, int axis)
        {
            // Same routing as the int-vector dispatcher, but for a double vector against an int
            // matrix.
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                throw new Exception("axis must be 1 or 2");
            }
            }
        }

        // Vector, matrix
        private static bool[,] LTFirstAxis(int[,] a, double[] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            if (rowCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element double b is broadcast through LT(int[,], double).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // a[i,j] is widened and compared with the row's b[i]. For example, [2,4]
                    // against 3.5 gives [1,0].
                    c[i, j] = LT(a[i, j], b[i]);
                }
            }
            return c;
        }

        // Vector, matrix
        private static bool[,] LTSecondAxis(int[,] a, double[] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            if (columnCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element b is broadcast through LT(int[,], double), in the same way as
                    // on the first axis.
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each int a[i,j] is widened and compared with its column's double b[j].
                    c[i, j] = LT(a[i, j], b[j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LT(int[] a, double[,] b, int axis)
        {
            // Int vector on the left, double matrix on the right, with the same axis meaning as
            // the other dispatchers.
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                throw new Exception("axis is not 1 or 2");
            }
            }
        }

        // Vector, matrix
        public static bool[,] LTFirstAxis(int[] a, double[,] b)
        {
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (rowCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A single int in a is broadcast through LT(int, double[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // a[i] is widened and compared with each double in row i. NaN entries give
                    // false.
                    c[i, j] = LT(a[i], b[i, j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LTSecondAxis(int[] a, double[,] b)
        {
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (columnCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A single int in a is broadcast through LT(int, double[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // a[j] is widened and compared against each element of column j.
                    c[i, j] = LT(a[j], b[i, j]);
                }
            }
            return c;
        }

        // Scalar, matrix
        public static bool[,] LT(int a, double[,] b)
        {
            // Each int-versus-double element is compared after the int a is widened.
            int rowCountB, columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            bool[,] z = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    z[i, j] = LT(a, b[i, j]);
                }
            }
            return z;
        }

        // Scalar, matrix
        public static bool[,] LT(double a, int[,] b)
        {
            // Each int element of b is widened and compared with the double scalar a.
            int rowCountB, columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            bool[,] z = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    z[i, j] = LT(a, b[i, j]);
                }
            }
            return z;
        }

        // Matrix, scalar
        public static bool[,] LT(int[,] a, double b)
        {
            // Each int element of a is widened and compared with the double scalar b.
            int rowCountA, columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            bool[,] z = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    z[i, j] = LT(a[i, j], b);
                }
            }
            return z;
        }

        // Matrix, matrix
        public static bool[,] LT(int[,] a, double[,] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            // Same shape rule as the int-int matrix overload, with mixed element types.
            if (rowCountA != rowCountB || columnCountA != columnCountB)
            {
                if (rowCountA == 1 && columnCountA == 1)
                {
                    // A 1-by-1 int a is broadcast through LT(int, double[,]).
                    return LT(a[0, 0], b);
                }
                else if (rowCountB == 1 && columnCountB == 1)
                {
                    // A 1-by-1 double b is broadcast through LT(int[,], double).
                    return LT(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }

            bool[,] z = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each a[i,j] is widened to double before being compared with b[i,j].
                    z[i, j] = LT(a[i, j], b[i, j]);
                }
            }
            return z;
        }

        // Vector, matrix
        public static bool[,] LT(double[,] a, int[] b, int axis)
        {
            // Double matrix on the left, int vector on the right, routed by axis.
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                throw new Exception("axis must be 1 or 2");
            }
            }
        }

        // Vector, matrix
        private static bool[,] LTFirstAxis(double[,] a, int[] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            if (rowCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element int b is broadcast through LT(double[,], int).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each double in row i is compared with the row's b[i], which is widened.
                    c[i, j] = LT(a[i, j], b[i]);
                }
            }
            return c;
        }

        // Vector, matrix
        private static bool[,] LTSecondAxis(double[,] a, int[] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            if (columnCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element int b is broadcast through LT(double[,], int).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each double in column j is compared with the column's b[j].
                    c[i, j] = LT(a[i, j], b[j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LT(double[] a, int[,] b, int axis)
        {
            // Double vector on the left, int matrix on the right.
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                throw new Exception("axis is not 1 or 2");
            }
            }
        }

        // Vector, matrix
        public static bool[,] LTFirstAxis(double[] a, int[,] b)
        {
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (rowCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A single double in a is broadcast through LT(double, int[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // a[i] is compared with each element of row i of b, after that element is
                    // widened.
                    c[i, j] = LT(a[i], b[i, j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LTSecondAxis(double[] a, int[,] b)
        {
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (columnCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A single double in a is broadcast through LT(double, int[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // a[j] is compared with each element of column j of b.
                    c[i, j] = LT(a[j], b[i, j]);
                }
            }
            return c;
        }

        // Matrix, scalar
        public static bool[,] LT(double[,] a, int b)
        {
            // The double matrix is compared element by element against the int scalar, through
            // LT(double, int).
            int rowCountA, columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            bool[,] z = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    z[i, j] = LT(a[i, j], b);
                }
            }
            return z;
        }

        // Matrix, matrix
        public static bool[,] LT(double[,] a, int[,] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            // Same shape rule as the other matrix-matrix overloads.
            if (rowCountA != rowCountB || columnCountA != columnCountB)
            {
                if (rowCountA == 1 && columnCountA == 1)
                {
                    // A 1-by-1 double a is broadcast through LT(double, int[,]).
                    return LT(a[0, 0], b);
                }
                else if (rowCountB == 1 && columnCountB == 1)
                {
                    // A 1-by-1 int b is broadcast through LT(double[,], int).
                    return LT(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }

            bool[,] z = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each pair is compared through LT(double, int).
                    z[i, j] = LT(a[i, j], b[i, j]);
                }
            }
            return z;
        }

        // Scalar, matrix
        public static bool[,] LT(int a, bool[,] b)
        {
            // No scalar overload takes (int, bool), so the call below resolves to LT(double,
            // bool). The int a is implicitly widened to double, and each b[i,j] goes through
            // ToAplBool.
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            bool[,] z = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // For each element, a is widened and then compared with the converted bool.
                    z[i, j] = LT(a, b[i, j]);
                }
            }
            return z;
        }

        // Matrix, scalar
        public static bool[,] LT(int[,] a, bool b)
        {
            // Like the overload above, each LT(int, bool) call resolves to LT(double, bool), so
            // each a[i,j] is widened and b goes through ToAplBool every time.
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            bool[,] z = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    z[i, j] = LT(a[i, j], b);
                }
            }
            return z;
        }

        // Matrix, matrix
        public static bool[,] LT(int[,] a, bool[,] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            // Same shape rule as the other matrix-matrix overloads, with int on the left and bool
            // on the right.
            if (rowCountA != rowCountB || columnCountA != columnCountB)
            {
                if (rowCountA == 1 && columnCountA == 1)
                {
                    // A 1-by-1 int a is broadcast through LT(int, bool[,]), which in turn resolves
                    // each element to LT(double, bool).
                    return LT(a[0, 0], b);
                }
                else if (rowCountB == 1 && columnCountB == 1)
                {
                    // A 1-by-1 bool b is broadcast through LT(int[,], bool).
                    return LT(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }

            bool[,] z = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Resolves to LT(double, bool), because there is no exact (int, bool) scalar
                    // overload.
                    z[i, j] = LT(a[i, j], b[i, j]);
                }
            }
            return z;
        }

        // Matrix, scalar
        public static bool[,] LT(double[,] a, bool b)
        {
            int r;
            int c;
            // Each double a[i,j] is compared with ToAplBool(b) through LT(double, bool). A NaN
            // entry gives false.
            GetMatBounds(a, out r, out c);
            bool[,] z = new bool[r, c];
            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    z[i, j] = LT(a[i, j], b);
                }
            }
            return z;
        }

        // Matrix, matrix
        public static bool[,] LT(double[,] a, bool[,] b)
        {
            // Same shape rule as the other matrix-matrix overloads, with double on the left and
            // bool on the right.
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (rowCountA != rowCountB || columnCountA != columnCountB)
            {
                if (rowCountA == 1 && columnCountA == 1)
                {
                    // A 1-by-1 double a is broadcast through LT(double, bool[,]).
                    return LT(a[0, 0], b);
                }
                else if (rowCountB == 1 && columnCountB == 1)
                {
                    // A 1-by-1 bool b is broadcast through LT(double[,], bool).
                    return LT(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }

            bool[,] z = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each bool b[i,j] is converted by ToAplBool inside LT(double, bool).
                    z[i, j] = LT(a[i, j], b[i, j]);
                }
            }
            return z;
        }

        // Vector, matrix
        public static bool[,] LT(double[,] a, bool[] b, int axis)
        {
            // Double matrix on the left, bool vector on the right, routed by axis.
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                throw new Exception("axis must be 1 or 2");
            }
            }
        }

        // Vector, matrix
        private static bool[,] LTFirstAxis(double[,] a, bool[] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            if (rowCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element bool b is broadcast through LT(double[,], bool).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each double in row i is compared with the converted b[i].
                    c[i, j] = LT(a[i, j], b[i]);
                }
            }
            return c;
        }

        // Vector, matrix
        private static bool[,] LTSecondAxis(double[,] a, bool[] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            if (columnCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element bool b is broadcast through LT(double[,], bool).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each double in column j is compared with the converted b[j].
                    c[i, j] = LT(a[i, j], b[j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LT(double[] a, bool[,] b, int axis)
        {
            // Double vector on the left, bool matrix on the right.
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                throw new Exception("axis is not 1 or 2");
            }
            }
        }

        // Vector, matrix
        public static bool[,] LTFirstAxis(double[] a, bool[,] b)
        {
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (rowCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A single double in a is broadcast through LT(double, bool[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // a[i] is compared with each converted bool in row i.
                    c[i, j] = LT(a[i], b[i, j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LTSecondAxis(double[] a, bool[,] b)
        {
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (columnCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A single double in a is broadcast through LT(double, bool[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // a[j] is compared with each converted bool in column j.
                    c[i, j] = LT(a[j], b[i, j]);
                }
            }
            return c;
        }

        // Scalar, matrix
        public static bool[,] LT(double a, bool[,] b)
        {
            // Each bool element of b is converted inside LT(double, bool). A NaN in a makes the
            // whole result false.
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    c[i, j] = LT(a, b[i, j]);
                }
            }
            return c;
        }

        // Matrix, scalar
        public static bool[,] LT(bool[,] a, double b)
        {
            // Each bool element of a is converted inside LT(bool, double) and compared with b.
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    c[i, j] = LT(a[i, j], b);
                }
            }
            return c;
        }

        // Scalar, matrix
        public static bool[,] LT(bool a, double[,] b)
        {
            // The bool scalar is converted again for every element, inside LT(bool, double).
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    c[i, j] = LT(a, b[i, j]);
                }
            }
            return c;
        }

        // Matrix, matrix
        public static bool[,] LT(bool[,] a, double[,] b)
        {
            int rowCount;
            int columnCount;
            GetMatBounds(a, out rowCount, out columnCount);
            int rowCount2;
            int columnCount2;
            GetMatBounds(b, out rowCount2, out columnCount2);
            // Same shape rule as the other matrix-matrix overloads. A 1-by-1 operand on either
            // side is broadcast.
            if (rowCount != rowCount2 || columnCount != columnCount2)
            {
                if (rowCount == 1 && columnCount == 1)
                {
                    // A 1-by-1 bool a is broadcast through LT(bool, double[,]).
                    return LT(a[0, 0], b);
                }
                else if (rowCount2 == 1 && columnCount2 == 1)
                {
                    // A 1-by-1 double b is broadcast through LT(bool[,], double).
                    return LT(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }
            bool[,] r = new bool[rowCount, columnCount];
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < columnCount; j++)
                {
                    // Each bool a[i,j] is converted by ToAplBool, then compared with b[i,j].
                    r[i, j] = LT(a[i, j], b[i, j]);
                }
            }
            return r;
        }

        // Vector, matrix
        public static bool[,] LT(bool[,] a, double[] b, int axis)
        {
            // Bool matrix on the left, double vector on the right, routed by axis.
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                throw new Exception("axis must be 1 or 2");
            }
            }
        }

        // Vector, matrix
        private static bool[,] LTFirstAxis(bool[,] a, double[] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            if (rowCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element double b is broadcast through LT(bool[,], double).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each converted bool in row i is compared with b[i].
                    c[i, j] = LT(a[i, j], b[i]);
                }
            }
            return c;
        }

        // Vector, matrix
        private static bool[,] LTSecondAxis(bool[,] a, double[] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            if (columnCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element double b is broadcast through LT(bool[,], double).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each converted bool in column j is compared with b[j].
                    c[i, j] = LT(a[i, j], b[j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LT(bool[] a, double[,] b, int axis)
        {
            // Bool vector on the left, double matrix on the right.
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                throw new Exception("axis is not 1 or 2");
            }
            }
        }

        // Vector, matrix
        public static bool[,] LTFirstAxis(bool[] a, double[,] b)
        {
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (rowCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A single bool in a is broadcast through LT(bool, double[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // The converted a[i] is compared with each element of row i.
                    c[i, j] = LT(a[i], b[i, j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LTSecondAxis(bool[] a, double[,] b)
        {
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (columnCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A single bool in a is broadcast through LT(bool, double[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // The converted a[j] is compared with each element of column j.
                    c[i, j] = LT(a[j], b[i, j]);
                }
            }
            return c;
        }

        // Scalar, matrix
        public static bool[,] LT(bool a, int[,] b)
        {
            // The bool scalar goes through ToAplBool once per element, inside LT(bool, int).
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            bool[,] z = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    z[i, j] = LT(a, b[i, j]);
                }
            }
            return z;
        }

        // Matrix, scalar
        public static bool[,] LT(bool[,] a, int b)
        {
            // Each bool element of a is converted and compared with the int b.
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            bool[,] z = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    z[i, j] = LT(a[i, j], b);
                }
            }
            return z;
        }

        // Matrix, matrix
        public static bool[,] LT(bool[,] a, int[,] b)
        {
            int rowCount;
            int columnCount;
            GetMatBounds(a, out rowCount, out columnCount);
            int rowCount2;
            int columnCount2;
            GetMatBounds(b, out rowCount2, out columnCount2);
            // Same shape rule as the other matrix-matrix overloads, with bool on the left and int
            // on the right.
            if (rowCount != rowCount2 || columnCount != columnCount2)
            {
                if (rowCount == 1 && columnCount == 1)
                {
                    // A 1-by-1 bool a is broadcast through LT(bool, int[,]).
                    return LT(a[0, 0], b);
                }
                else if (rowCount2 == 1 && columnCount2 == 1)
                {
                    // A 1-by-1 int b is broadcast through LT(bool[,], int).
                    return LT(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }
            bool[,] r = new bool[rowCount, columnCount];
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < columnCount; j++)
                {
                    // Each converted bool is compared with the int at the same position.
                    r[i, j] = LT(a[i, j], b[i, j]);
                }
            }
            return r;
        }

        // Vector, matrix
        public static bool[,] LT(bool[,] a, int[] b, int axis)
        {
            // Bool matrix on the left, int vector on the right, routed by axis.
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                throw new Exception("axis must be 1 or 2");
            }
            }
        }

        // Vector, matrix
        private static bool[,] LTFirstAxis(bool[,] a, int[] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            if (rowCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element int b is broadcast through LT(bool[,], int).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each converted bool in row i is compared with b[i].
                    c[i, j] = LT(a[i, j], b[i]);
                }
            }
            return c;
        }

        // Vector, matrix
        private static bool[,] LTSecondAxis(bool[,] a, int[] b)
        {
            int rowCountA;
            int columnCountA;
            GetMatBounds(a, out rowCountA, out columnCountA);
            if (columnCountA != b.Length)
            {
                if (b.Length == 1)
                {
                    // A one-element int b is broadcast through LT(bool[,], int).
                    return LT(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }
            bool[,] c = new bool[rowCountA, columnCountA];
            for (int i = 0; i < rowCountA; i++)
            {
                for (int j = 0; j < columnCountA; j++)
                {
                    // Each converted bool in column j is compared with b[j].
                    c[i, j] = LT(a[i, j], b[j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LT(bool[] a, int[,] b, int axis)
        {
            // Bool vector on the left, int matrix on the right. This is the last dispatcher pair,
            // with the same axis meaning as all the others.
            switch (axis)
            {
            case 1:
            {
                return LTFirstAxis(a, b);
            }
            case 2:
            {
                return LTSecondAxis(a, b);
            }
            default:
            {
                throw new Exception("axis is not 1 or 2");
            }
            }
        }

        // Vector, matrix
        public static bool[,] LTFirstAxis(bool[] a, int[,] b)
        {
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (rowCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A single bool in a is broadcast through LT(bool, int[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // The converted a[i] is compared with every int in row i.
                    c[i, j] = LT(a[i], b[i, j]);
                }
            }
            return c;
        }

        // Vector, matrix
        public static bool[,] LTSecondAxis(bool[] a, int[,] b)
        {
            int rowCountB;
            int columnCountB;
            GetMatBounds(b, out rowCountB, out columnCountB);
            if (columnCountB != a.Length)
            {
                if (a.Length == 1)
                {
                    // A single bool in a is broadcast through LT(bool, int[,]).
                    return LT(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }
            bool[,] c = new bool[rowCountB, columnCountB];
            for (int i = 0; i < rowCountB; i++)
            {
                for (int j = 0; j < columnCountB; j++)
                {
                    // The converted a[j] is compared with every int in column j.
                    c[i, j] = LT(a[j], b[i, j]);
                }
            }
            return c;
        }
    }
}
