namespace Garvirel {
    using System;
    using System.Globalization;

    /// <summary>
    /// SharpArrays.cs - a strongly typed implementation of APL primitive functions
    /// and reductions in C#.
    /// </summary>
    internal sealed partial class SharpArrays {
        #region naturalLog
        /// <summary>Natural log a
        /// </summary>
        public static double NaturalLog(double a) {
            // Math.Log returns negative infinity for 0 and NaN for negative input instead of
            // throwing, and the vector and matrix overloads pass these values through unchanged.
            return Math.Log(a);
        }
        /// <summary>Natural log a
        /// </summary>
        public static double[] NaturalLog(double[] a) {
            // The output array has the same length as the input. An empty input gives an empty
            // result.
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = NaturalLog(a[i]);
            }
            return returnVal;
        }
        /// <summary>Natural log a
        /// </summary>
        public static double[,] NaturalLog(double[,] a) {
            int rows;
            int cols;
            // The output matrix has the same rows and cols as the input, filled element by
            // element.
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = NaturalLog(a[i, j]);
                }
            }

            return returnVal;
        }
        #endregion naturalLog
        #region Factorial
        /// <summary>Factorial of a
        /// </summary>
        public static int Factorial(int a) {
            // The factorial is taken as the gamma function at a + 1. For example, a = 4 gives
            // gamma(5), which is 24. What happens for negative or very large inputs is decided by
            // GammaFunction.
            return GammaFunction(a + 1);
        }
        /// <summary>Factorial of a
        /// </summary>
        public static int[] Factorial(int[] a) {
            int[] returnVal = new int[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Factorial(a[i]);
            }
            return returnVal;
        }
        /// <summary>Factorial of a
        /// </summary>
        public static int[,] Factorial(int[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            int[,] returnVal = new int[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Factorial(a[i, j]);
                }
            }

            return returnVal;
        }
        /// <summary>Factorial of a
        /// </summary>
        public static double Factorial(double a) {
            // Same gamma(a + 1) relation as the int overload, so a non-integer a also gets a
            // value. For example, 0.5 gives gamma(1.5).
            return GammaFunction(a + 1);
        }
        /// <summary>Factorial of a
        /// </summary>
        public static double[] Factorial(double[] a) {
            double[] returnVal = new double [a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Factorial(a[i]);
            }
            return returnVal;
        }
        /// <summary>Factorial of a
        /// </summary>
        public static double[,] Factorial(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Factorial(a[i, j]);
                }
            } return returnVal;
        }
        #endregion
        #region Inverse Hyperbolic Trigonometry primitive functions
        #region Inverse Hyperbolic Tangent
        /// <summary>Find the inverse hyperbolic tangent of a.
        ///  a must be between -1 and 1.
        /// </summary>
        public static double Atanh(double a) {
            // The domain is the open interval from -1 to 1. Both endpoints and anything outside it
            // throw. NaN fails both comparisons, so it passes this check and the logarithm then
            // returns NaN.
            if(a >= 1 || a <= -1) {
                throw new Exception("a should be < 1 and > -1");
            }
            // This is atanh(a) = ln((1 + a) / (1 - a)) / 2. For example, a = 0.5 gives ln(3) / 2,
            // about 0.549.
            return Math.Log((1 + a) / (1 - a)) / 2;
        }
        /// <summary>Find the inverse hyperbolic tangent of a.
        ///  a must be between -1 and 1.
        /// </summary>
        public static double[] Atanh(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                // One element outside the allowed range throws for the whole call, so no partial
                // array is returned.
                returnVal[i] = Atanh(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the inverse hyperbolic tangent of a.
        ///  a must be between -1 and 1.
        /// </summary>
        public static double[,] Atanh(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    // Any out-of-range element aborts the whole matrix.
                    returnVal[i, j] = Atanh(a[i, j]);
                }
            }

            return returnVal;
        }
        #endregion Inverse Hyperbolic Tangent
        #region Inverse Hyperbolic Cosine
        /// <summary>Find the inverse hyperbolic cosine of a.
        ///  a must be greater than or equal to one.
        /// </summary>
        public static double Acosh(double a) {
            // Only values below 1 throw. At a = 1 the result is ln(1 + 0) = 0. NaN passes this
            // check because the comparison is false.
            if(a < 1) {
                throw new Exception("a should be > 1");
            }
            // This is acosh(a) = ln(a + sqrt(a^2 - 1)). For example, a = 2 gives ln(2 + sqrt(3)),
            // about 1.317.
            return Math.Log(a + Math.Sqrt(a * a - 1));
        }
        /// <summary>Find the Inverse hyperbolic cosine of a.
        ///  a must be greater than or equal to one.
        /// </summary>
        public static double[] Acosh(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                // Any element below 1 throws for the whole call.
                returnVal[i] = Acosh(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the inverse hyperbolic cosine of a.
        ///  a must be greater than or equal to one.
        /// </summary>
        public static double[,] Acosh(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    // Any element below 1 aborts the whole matrix.
                    returnVal[i, j] = Acosh(a[i, j]);
                }
            }
            return returnVal;
        }
        #endregion Inverse Hyperbolic Cosine
        #region Inverse Hyperbolic Sine
        /// <summary>Find the inverse hyperbolic sine of a.
        /// </summary>
        public static double Asinh(double a) {
            // This is asinh(a) = ln(a + sqrt(a^2 + 1)), with no domain check. For example, a = 0
            // gives ln(1) = 0.
            return Math.Log(a + Math.Sqrt(a * a + 1));
        }
        /// <summary>Find the inverse hyperbolic sine of a.
        /// </summary>
        public static double[] Asinh(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Asinh(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the inverse hyperbolic sine of a.
        /// </summary>
        public static double[,] Asinh(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Asinh(a[i, j]);
                }
            }
            return returnVal;
        }
        #endregion Inverse Hyperbolic Sine
        #endregion
        #region Inverse Trigonometry primitive functions
        #region Arc Tangent
        /// <summary>Find the inverse tangent of a in radians.
        /// </summary>
        public static double Atan(double a) {
            // The result always lies between -pi/2 and pi/2.
            return Math.Atan(a);
        }
        /// <summary>Find the inverse tangent of a in radians.
        /// </summary>
        public static double[] Atan(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Atan(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the inverse tangent of a in radians.
        /// </summary>
        public static double[,] Atan(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Atan(a[i, j]);
                }
            }
            return returnVal;
        }
        #endregion Arc Tangent
        #region Arc Cosine
        /// <summary>Find the inverse cosine of a in radians.
        /// </summary>
        public static double Acos(double a) {
            // Math.Acos returns NaN outside the range -1 to 1 instead of throwing, unlike Atanh
            // and Acosh above.
            return Math.Acos(a);
        }
        /// <summary>Find the inverse cosine of a in radians.
        /// </summary>
        public static double[] Acos(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Acos(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the inverse cosine of a in radians.
        /// </summary>
        public static double[,] Acos(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Acos(a[i, j]);
                }
            }
            return returnVal;
        }
        #endregion Arc Cosine
        #region Arc Sine
        /// <summary>Find the inverse sine of a in radians.
        /// </summary>
        public static double Asin(double a) {
            // Math.Asin returns NaN outside the range -1 to 1 instead of throwing.
            return Math.Asin(a);
        }
        /// <summary>Find the inverse sine of a in radians.
        /// </summary>
        public static double[] Asin(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Asin(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the inverse sine of a in radians.
        /// </summary>
        public static double[,] Asin(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Asin(a[i, j]);
                }
            }
            return returnVal;
        }
        #endregion Arc Sine
        #endregion
        #region Trigonometry primitive functions
        #region Sine
        /// <summary>Find the sine of a in radians.
        /// </summary>
        public static double Sin(double a) {
            return Math.Sin(a);
        }
        /// <summary>Find the sine of a in radians.
        /// </summary>
        public static double[] Sin(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Sin(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the sine of a in radians.
        /// </summary>
        public static double[,] Sin(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Sin(a[i, j]);
                }
            }
            return returnVal;
        }
        #endregion Sine
        #region Cosine
        /// <summary>Find the cosine of a in radians.
        /// </summary>
        public static double Cos(double a) {
            return Math.Cos(a);
        }
        /// <summary>Find the cosine of a in radians.
        /// </summary>
        public static double[] Cos(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Cos(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the cosine of a in radians.
        /// </summary>
        public static double[,] Cos(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Cos(a[i, j]);
                }
            }
            return returnVal;
        }
        #endregion Cosine
        #region Tangent
        /// <summary>Find the tangent of a in radians.
        /// </summary>
        public static double Tan(double a) {
            // Near odd multiples of pi/2, Math.Tan returns very large values rather than an error.
            return Math.Tan(a);
        }
        /// <summary>Find the tangent of a in radians.
        /// </summary>
        public static double[] Tan(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Tan(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the tangent of a in radians.
        /// </summary>
        public static double[,] Tan(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Tan(a[i, j]);
                }
            }
            return returnVal;
        }
        #endregion Tangent
        #endregion Trigonometric primitive functions
        #region Trigonometry functions
        #region Hyperbolic Sine
        /// <summary>Find the hyperbolic sine of a.
        /// </summary>
        public static double Sinh(double a) {
            // Math.Sinh overflows to infinity for large magnitudes rather than throwing.
            return Math.Sinh(a);
        }
        /// <summary>Find the hyperbolic sine of a.
        /// </summary>
        public static double[] Sinh(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Sinh(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the hyperbolic sine of a.
        /// </summary>
        public static double[,] Sinh(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Sinh(a[i, j]);
                }
            }
            return returnVal;
        }
        #endregion Hyperbolic Sine
        #region Hyperbolic cosine
        /// <summary>Find the hyperbolic cosine of a.
        /// </summary>
        public static double Cosh(double a) {
            // Math.Cosh overflows to infinity for large magnitudes and is never below 1 for finite
            // input.
            return Math.Cosh(a);
        }
        /// <summary>Find the hyperbolic cosine of a.
        /// </summary>
        public static double[] Cosh(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Cosh(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the hyperbolic cosine of a.
        /// </summary>
        public static double[,] Cosh(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Cosh(a[i, j]);
                }
            }
            return returnVal;
        }
        #endregion Hyperbolic cosine
        #region Hyperbolic Tangent
        /// <summary>Find the hyperbolic tangent of a.
        /// </summary>
        public static double Tanh(double a) {
            // The result stays between -1 and 1, so it can be passed straight into Atanh only
            // while it stays strictly inside that interval.
            return Math.Tanh(a);
        }
        /// <summary>Find the hyperbolic tangent of a.
        /// </summary>
        public static double[] Tanh(double[] a) {
            double[] returnVal = new double[a.Length];
            for(int i = 0; i < a.Length; i++) {
                returnVal[i] = Tanh(a[i]);
            }
            return returnVal;
        }
        /// <summary>Find the hyperbolic tangent of a.
        /// </summary>
        public static double[,] Tanh(double[,] a) {
            int rows;
            int cols;
            GetMatBounds(a, out rows, out cols);
            double[,] returnVal = new double[rows, cols];
            for(int i = 0; i < rows; i++) {
                for(int j = 0; j < cols; j++) {
                    returnVal[i, j] = Tanh(a[i, j]);
                }
            }
            return returnVal;
        }
        #endregion Hyperbolic Tangent
        #endregion Trigonometry functions
        #region Binary Primtive Reduction functions
        #region +/
        /// <summary>Adds all the elements of data
        /// </summary>
        public static int PlusReduce(int data) {
            // A scalar is its own reduction.
            return data;
        }
        /// <summary>Adds all the elements of data on axis 1.
        /// </summary>
        public static int PlusReduce(int[] data) {
            // An empty vector gives the identity of addition, 0, and a single element is returned
            // unchanged without calling Plus. Integer sums are not range checked here, so a sum
            // beyond Int32 limits follows the project's overflow setting rather than raising an
            // error of its own.
            switch (data.Length) {
                case 0:
                    // Return identity function
                    return 0;
                case 1:
                    return data[0];
                default:
                    // APL reduces from the right, so the running value starts at the last element
                    // and each earlier element is combined with it as Plus(data[j], total). For
                    // addition the order only changes rounding, but every other reduction here
                    // relies on the same right-to-left order.
                    int total = data[data.Length - 1];
                    for(int j = data.Length - 2; j >= 0; j--) {
                        total = Plus(data[j], total);
                    }
                    return total;
            }
        }
        /// <summary>Adds all the elements of data on axis 1.
        /// </summary>
        public static int PlusReduce(int[] data, int axis) {
            // A vector has only axis 1, so any other axis throws before any reduction is done.
            if(axis != 1) throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            return PlusReduce(data);
        }
        /// <summary>Adds all the elements of data on the last axis.
        /// <para>No error check.</para>
        /// </summary>
        public static int[] PlusReduce(int[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            // Reducing on the last axis gives one result per row, so the output length is rows.
            // For a 2x3 matrix the output has two entries, each combining the three values in its
            // row.
            int[] returnVal = new int[rows];
            for(int j = 0; j < returnVal.Length; j++) {
                // cols is the same for every row, so every row takes the same switch branch. When
                // cols is 0, every row gets the identity 0. When rows is 0, the loop does not run
                // and an empty array is returned.
                switch (cols) {
                    case 0:
                        // return identity function
                        returnVal[j] = 0;
                        break;
                    case 1:
                        returnVal[j] = data[j, 0];
                        break;
                    default:
                        // Each row is seeded with its last column and reduced leftwards, the same
                        // order as the vector overload.
                        returnVal[j] = data[j, cols - 1];
                        for(int i = cols - 2; i >= 0; i--) {
                            returnVal[j] = Plus(data[j, i], returnVal[j]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        /// <summary>Adds all the elements of data on axis 1 or 2.
        /// <para>No error check.</para>
        /// </summary>
        public static int[] PlusReduce(int[,] data, int axis) {
            // Axis 1 reduces down the columns through the First variant, and axis 2 reduces along
            // the rows. Any other value throws.
            switch (axis) {
                case 1:
                    return PlusReduceFirst(data);
                case 2:
                    return PlusReduce(data);
            }
            // This is reached only when axis is neither 1 nor 2.
            throw new Exception("axis does not equal 1 or 2");
        }
        /// <summary>Adds all the elements of data on axis 1
        /// </summary>
        public static int PlusReduceFirst(int data) {
            // For a scalar or vector the first axis is the only axis, so the First variants just
            // forward to the plain reduction.
            return PlusReduce(data);
        }
        /// <summary>Adds all the elements of data on axis 1
        /// </summary>
        public static int PlusReduceFirst(int[] data) {
            return PlusReduce(data);
        }
        /// <summary>Adds all the elements of data on axis 1
        /// <para>No error check.</para>
        /// </summary>
        public static int[] PlusReduceFirst(int[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            // Reducing on the first axis gives one result per column, so the output length is
            // cols. For a 2x3 matrix the output has three entries, each combining the two values
            // down its column.
            int[] returnVal = new int [cols];
            for(int i = 0; i < returnVal.Length; i++) {
                // When rows is 0, every column gets the identity. When cols is 0, an empty array
                // is returned.
                switch (rows) {
                    case 0:
                        // Return identity function
                        returnVal[i] = 0;
                        break;
                    case 1:
                        returnVal[i] = data[0, i];
                        break;
                    default:
                        // Each column is seeded with its bottom row and reduced upwards, the same
                        // order as the vector reduction.
                        returnVal[i] = data[rows - 1, i];
                        for(int j = rows - 2; j >= 0; j--) {
                            returnVal[i] = Plus(data[j, i], returnVal[i]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        #endregion
        #region +/
        /// <summary>Adds all the numeric elements of data.
        /// </summary>
        public static double PlusReduce(double data) {
            return data;
        }
        /// <summary>Adds all the elements of data on axis 1.
        /// </summary>
        public static double PlusReduce(double[] data) {
            switch (data.Length) {
                case 0:
                    // Return identity function
                    return 0;
                case 1:
                    return data[0];
                default:
                    double total = data[data.Length - 1];
                    for(int j = data.Length - 2; j >= 0; j--) {
                        total = Plus(data[j], total);
                    }
                    return total;
            }
        }
        /// <summary>Adds all the elements of data on axis 1.
        /// </summary>
        public static double PlusReduce(double[] data, int axis) {
            // A vector reduction accepts only axis 1.
            if(axis != 1) throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            return PlusReduce(data);
        }
        /// <summary>Adds all the elements of data on the last axis
        /// <para>No error check.</para>
        /// </summary>
        public static double[] PlusReduce(double[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            double[] returnVal = new double[rows];
            for(int j = 0; j < returnVal.Length; j++) {
                switch (cols) {
                    case 0:
                        // Return identity function
                        returnVal[j] = 0;
                        break;
                    case 1:
                        returnVal[j] = data[j, 0];
                        break;
                    default:
                        returnVal[j] = data[j, cols - 1];
                        for(int i = cols - 2; i >= 0; i--) {
                            returnVal[j] = Plus(data[j, i], returnVal[j]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        /// <summary>Adds all the elements of data on axis 1 or 2
        /// <para>No error check.</para>
        /// </summary>
        public static double[] PlusReduce(double[,] data, int axis) {
            switch (axis) {
                case 1:
                    return PlusReduceFirst(data);
                case 2:
                    return PlusReduce(data);
            }
            throw new Exception("axis does not equal 1 or 2");
        }
        /// <summary>Adds all the elements of data on axis 1
        /// </summary>
        public static double PlusReduceFirst(double data) {
            return PlusReduce(data);
        }
        /// <summary>Adds all the elements of data on axis 1
        /// </summary>
        public static double PlusReduceFirst(double[] data) {
            return PlusReduce(data);
        }
        /// <summary>Adds all the elements of data on axis 1
        /// <para>No error check.</para>
        /// </summary>
        public static double[] PlusReduceFirst(double[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            double[] returnVal = new double [cols];
            for(int i = 0; i < returnVal.Length; i++) {
                switch (rows) {
                    case 0:
                        // Return identity function
                        returnVal[i] = 0;
                        break;
                    case 1:
                        returnVal[i] = data[0, i];
                        break;
                    default:

                        returnVal[i] = data[rows - 1, i];
                        for(int j = rows - 2; j >= 0; j--) {
                            returnVal[i] = Plus(data[j, i], returnVal[i]);
                        }
                        break;
                }
            }

            return returnVal;
        }
        #endregion +/
        #region -/
        /// <summary>Substracts all the elements of data
        /// </summary>
        public static int MinusReduce(int data) {
            return data;
        }
        /// <summary>Substracts all the elements of data on axis 1.
        /// </summary>
        public static int MinusReduce(int[] data) {
            // Empty input gives 0 and one element gives that element. With two elements, {a, b}
            // gives a - b.
            switch (data.Length) {
                case 0:
                    // Return identity function
                    return 0;
                case 1:
                    return data[0];
                default:
                    // Right-to-left reduction makes minus-reduce an alternating sum, not a running
                    // difference. For example, {1, 2, 3} gives 1 - (2 - 3) = 2, not (1 - 2) - 3 =
                    // -4. Seeding total with the last element and walking j downwards is what
                    // gives this result, so the loop direction must not be reversed.
                    int total = data[data.Length - 1];
                    for(int j = data.Length - 2; j >= 0; j--) {
                        total = Minus(data[j], total);
                    }
                    return total;
            }
        }
        /// <summary>Substracts all the elements of data on axis 1.
        /// </summary>
        public static int MinusReduce(int[] data, int axis) {
            if(axis != 1) throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            return MinusReduce(data);
        }
        /// <summary>Substracts all the elements of data on the last axis
        /// <para>No error check.</para>
        /// </summary>
        public static int[] MinusReduce(int[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            int[] returnVal = new int [rows];
            for(int j = 0; j < returnVal.Length; j++) {
                switch (cols) {
                    case 0:
                        // Return identity function
                        returnVal[j] = 0;
                        break;
                    case 1:
                        returnVal[j] = data[j, 0];
                        break;
                    default:
                        returnVal[j] = data[j, cols - 1];
                        for(int i = cols - 2; i >= 0; i--) {
                            // Each row becomes an alternating sum read from the right. For
                            // example, the row {5, 3, 1} gives 5 - (3 - 1) = 3.
                            returnVal[j] = Minus(data[j, i], returnVal[j]);
                        }
                        break;
                }
            }

            return returnVal;
        }
        /// <summary>Substracts all the elements of data on axis.
        /// <para>No error check.</para>
        /// </summary>
        public static int[] MinusReduce(int[,] data, int axis) {
            switch (axis) {
                case 1:
                    return MinusReduceFirst(data);
                case 2:
                    return MinusReduce(data);
            }
            throw new Exception("axis does not equal 1 or 2");
        }
        /// <summary>Substracts all the elements of data on axis 1
        /// </summary>
        public static int MinusReduceFirst(int data) {
            return MinusReduce(data);
        }
        /// <summary>Substracts all the elements of data on axis 1
        /// </summary>
        public static int MinusReduceFirst(int[] data) {
            return MinusReduce(data);
        }
        /// <summary>Substracts all the elements of data on axis 1
        /// <para>No error check.</para>
        /// </summary>
        public static int[] MinusReduceFirst(int[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            int[] returnVal = new int [cols];
            for(int i = 0; i < returnVal.Length; i++) {
                switch (rows) {
                    case 0:
                        // Return identity function
                        returnVal[i] = 0;
                        break;
                    case 1:
                        returnVal[i] = data[0, i];
                        break;
                    default:
                        returnVal[i] = data[rows - 1, i];
                        for(int j = rows - 2; j >= 0; j--) {
                            // Each column becomes an alternating sum read from the bottom up. For
                            // example, the column {5, 3, 1} gives 5 - (3 - 1) = 3.
                            returnVal[i] = Minus(data[j, i], returnVal[i]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        #endregion
        #region -/
        /// <summary>Subtracts all the elements of data
        /// </summary>
        public static double MinusReduce(double data) {
            return data;
        }
        /// <summary>Subtracts all the elements of data on axis 1.
        /// </summary>
        public static double MinusReduce(double[] data) {
            switch (data.Length) {
                case 0:
                    // Return identity function
                    return 0;
                case 1:
                    return data[0];
                default:
                    // Same right-to-left alternating sum as the int version: {10, 4, 1} gives 10 -
                    // (4 - 1) = 7.
                    double total = data[data.Length - 1];
                    for(int j = data.Length - 2; j >= 0; j--) {
                        total = Minus(data[j], total);
                    }
                    return total;
            }
        }
        /// <summary>Subtracts all the elements of data on axis 1.
        /// </summary>
        public static double MinusReduce(double[] data, int axis) {
            // A vector reduction accepts only axis 1.
            if(axis != 1) throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            return MinusReduce(data);
        }
        /// <summary>Subtracts all the numeric elements of data 
        /// on the last axis
        /// <para>No error check.</para>
        /// </summary>
        public static double[] MinusReduce(double[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            double[] returnVal = new double [rows];
            for(int j = 0; j < returnVal.Length; j++) {
                switch (cols) {
                    case 0:
                        // Return identity function
                        returnVal[j] = 0;
                        break;
                    case 1:
                        returnVal[j] = data[j, 0];
                        break;
                    default:
                        returnVal[j] = data[j, cols - 1];
                        for(int i = cols - 2; i >= 0; i--) {
                            // Alternating sum across each row, evaluated from the right.
                            returnVal[j] = Minus(data[j, i], returnVal[j]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        /// <summary>Subtracts all the elements of data on axis 1 or 2
        /// <para>No error check.</para>
        /// </summary>
        public static double[] MinusReduce(double[,] data, int axis) {
            switch (axis) {
                case 1:
                    return MinusReduceFirst(data);
                case 2:
                    return MinusReduce(data);
            }
            throw new Exception("axis does not equal 1 or 2");
        }
        /// <summary>Subtracts all the elements of data on axis 1
        /// </summary>
        public static double MinusReduceFirst(double data) {
            return MinusReduce(data);
        }
        /// <summary>Subtracts all the elements of data on axis 1
        /// </summary>
        public static double MinusReduceFirst(double[] data) {
            return MinusReduce(data);
        }
        /// <summary>Subtracts all the elements of data on axis 1
        /// <para>No error check.</para>
        /// </summary>
        public static double[] MinusReduceFirst(double[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            double[] returnVal = new double [cols];
            for(int i = 0; i < returnVal.Length; i++) {
                switch (rows) {
                    case 0:
                        // Return identity function
                        returnVal[i] = 0;
                        break;
                    case 1:
                        returnVal[i] = data[0, i];
                        break;
                    default:
                        returnVal[i] = data[rows - 1, i];
                        for(int j = rows - 2; j >= 0; j--) {
                            // Alternating sum down each column, evaluated from the bottom.
                            returnVal[i] = Minus(data[j, i], returnVal[i]);
                        }
                        break;
                }
            }

            return returnVal;
        }
        #endregion
        #region */
        /// <summary>Multiply all the elements of data
        /// </summary>
        public static int TimesReduce(int data) {
            return data;
        }
        /// <summary>Multiply all the elements of data on axis 1.
        /// </summary>
        public static int TimesReduce(int[] data) {
            // An empty vector gives 1, the identity of multiplication.
            switch (data.Length) {
                case 0:
                    // Return identity function
                    return 1;
                case 1:
                    return data[0];
                default:
                    // Right-to-left product. Integer products grow quickly, for example 13 factors
                    // of 10, and there is no range check here.
                    int total = data[data.Length - 1];
                    for(int j = data.Length - 2; j >= 0; j--) {
                        total = Times(data[j], total);
                    }
                    return total;
            }
        }
        /// <summary>Multiply all the primary elements of data. Primary axis
        /// must be axis 1.
        /// </summary>
        public static int TimesReduce(int[] data, int axis) {
            if(axis != 1) {
                throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            }
            return TimesReduce(data);
        }
        /// <summary>Multiply all the elements of data on the last axis.
        /// no error checking.
        /// </summary>
        public static int[] TimesReduce(int[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            int[] returnVal = new int [rows];
            for(int j = 0; j < returnVal.Length; j++) {
                switch (cols) {
                    case 0:
                        // Return identity function
                        returnVal[j] = 1;
                        break;
                    case 1:
                        returnVal[j] = data[j, 0];
                        break;
                    default:
                        returnVal[j] = data[j, cols - 1];
                        for(int i = cols - 2; i >= 0; i--) {
                            // Each row's product is built from the right, with an unchecked int
                            // range.
                            returnVal[j] = Times(data[j, i], returnVal[j]);
                        }
                        break;
                }
            }

            return returnVal;
        }
        /// <summary>Multiply all the elements of data of a particular axis
        /// (1 or 2). no error check.
        /// </summary>
        public static int[] TimesReduce(int[,] data, int axis) {
            switch (axis) {
                case 1:
                    return TimesReduceFirst(data);
                case 2:
                    return TimesReduce(data);
            }
            throw new Exception("axis does not equal 1 or 2");
        }
        /// <summary>Multiply all the elements of data on axis 1
        /// </summary>
        public static int TimesReduceFirst(int data) {
            return TimesReduce(data);
        }
        /// <summary>Multiply all the elements of data on axis 1
        /// </summary>
        public static int TimesReduceFirst(int[] data) {
            return TimesReduce(data);
        }
        /// <summary>Multiply all the elements of data 
        /// on a primary axis of 1
        /// <para>No error check.</para>
        /// </summary>
        public static int[] TimesReduceFirst(int[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            int[] returnVal = new int [cols];
            for(int i = 0; i < returnVal.Length; i++) {
                switch (rows) {
                    case 0:
                        // Return identity function
                        returnVal[i] = 1;
                        break;
                    case 1:
                        returnVal[i] = data[0, i];
                        break;
                    default:
                        returnVal[i] = data[rows - 1, i];
                        for(int j = rows - 2; j >= 0; j--) {
                            // Each column's product is built from the bottom up.
                            returnVal[i] = Times(data[j, i], returnVal[i]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        #endregion
        #region */
        /// <summary>Multiplys all the elements of data
        /// </summary>
        public static double TimesReduce(double data) {
            return data;
        }
        /// <summary>Multiplies all the elements of data on axis 1.
        /// <para>No error check.</para>
        /// </summary>
        public static double TimesReduce(double[] data) {
            switch (data.Length) {
                case 0:
                    // Return identity function
                    return 1;
                case 1:
                    return data[0];
                default:
                    // An empty vector gives 1. A zero anywhere makes the product 0, unless another
                    // factor is infinite or NaN.
                    double total = data[data.Length - 1];
                    for(int j = data.Length - 2; j >= 0; j--) {
                        total = Times(data[j], total);
                    }
                    return total;
            }
        }
        /// <summary>Multiplies all the elements of data on axis 1.
        /// <para>No error check.</para>
        /// </summary>
        public static double TimesReduce(double[] data, int axis) {
            // A vector reduction accepts only axis 1.
            if(axis != 1) throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            return TimesReduce(data);
        }
        /// <summary>Multiplies all the elements of data on the last axis
        /// <para>No error check.</para>
        /// </summary>
        public static double[] TimesReduce(double[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            double[] returnVal = new double[rows];
            for(int j = 0; j < returnVal.Length; j++) {
                switch (cols) {
                    case 0:
                        // Return identity function
                        returnVal[j] = 1;
                        break;
                    case 1:
                        returnVal[j] = data[j, 0];
                        break;
                    default:
                        returnVal[j] = data[j, cols - 1];
                        for(int i = cols - 2; i >= 0; i--) {
                            // Each row's product is built from the right.
                            returnVal[j] = Times(data[j, i], returnVal[j]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        /// <summary>Multiplies all the elements of data on axis 1 or 2.
        /// <para>No error check.</para>
        /// </summary>
        public static double[] TimesReduce(double[,] data, int axis) {
            switch (axis) {
                case 1:
                    return TimesReduceFirst(data);
                case 2:
                    return TimesReduce(data);
            }
            // This is reached only when axis is neither 1 nor 2.
            throw new Exception("axis does not equal 1 or 2");
        }
        /// <summary>Multiplies all the elements of data on axis 1.
        /// <para>No error check.</para>
        /// </summary>
        public static double TimesReduceFirst(double data) {
            return TimesReduce(data);
        }
        /// <summary>Multiplies all the elements of data on axis 1
        /// </summary>
        public static double TimesReduceFirst(double[] data) {
            return TimesReduce(data);
        }
        /// <summary>Multiplies all the elements of data on axis 1
        /// <para>No error check.</para>
        /// </summary>
        public static double[] TimesReduceFirst(double[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            double[] returnVal = new double[cols];
            for(int i = 0; i < returnVal.Length; i++) {
                switch (rows) {
                    case 0:
                        // Return identity function
                        returnVal[i] = 1;
                        break;
                    case 1:
                        returnVal[i] = data[0, i];
                        break;
                    default:
                        returnVal[i] = data[rows - 1, i];
                        for(int j = rows - 2; j >= 0; j--) {
                            // Each column's product is built from the bottom up.
                            returnVal[i] = Times(data[j, i], returnVal[i]);
                        }
                        break;
                }
            }

            return returnVal;
        }
        #endregion
        #region Divide dot slash
        #region Divide dot slash with one argument support
        /// <summary>Divide dot slash all the elements of data
        /// </summary>
        public static double DivideReduce(int data) {
            // A scalar reduces to itself, widened to double so that every DivideReduce overload
            // returns a floating result.
            return data;
        }
        /// <summary>Divide dot slashes all the elements of data on axis 1.
        /// <para>No error check.</para>
        /// </summary>
        public static double DivideReduce(int[] data) {
            // Empty input gives the identity of division, 1. A single int is widened to double and
            // returned without dividing.
            switch (data.Length) {
                case 0:
                    // Return identity function
                    return 1;
                case 1:
                    return data[0];
                default:
                    // Right-to-left division alternates numerator and denominator. For example,
                    // {8, 4, 2} gives 8 / (4 / 2) = 4, where a left-to-right order would give 1.
                    // The running value is a double, so integer inputs do not truncate between
                    // steps.
                    double total = data[data.Length - 1];
                    for(int j = data.Length - 2; j >= 0; j--) {
                        total = Divide(data[j], total);
                    }
                    return total;
            }
        }
        /// <summary>Divide dot slashes all the elements of data on axis 1.
        /// <para>No error check.</para>
        /// </summary>
        public static double DivideReduce(int[] data, int axis) {
            if(axis != 1) throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            return DivideReduce(data);
        }
        /// <summary>Divide dot slashes all the elements of data on the last axis
        /// <para>No error check.</para>
        /// </summary>
        public static double[] DivideReduce(int[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            // The result is double even though the input is int, so the quotients keep their
            // fractions.
            double[] returnVal = new double[rows];
            for(int j = 0; j < returnVal.Length; j++) {
                switch (cols) {
                    case 0:
                        // Return identity function
                        returnVal[j] = 1;
                        break;
                    case 1:
                        returnVal[j] = data[j, 0];
                        break;
                    default:
                        returnVal[j] = data[j, cols - 1];
                        for(int i = cols - 2; i >= 0; i--) {
                            // Each row is divided from the right. For example, the row {8, 4, 2}
                            // gives 4.
                            returnVal[j] = Divide(data[j, i], returnVal[j]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        /// <summary>Divide dot slashes all the elements of data on axis 1 or 2
        /// <para>No error check.</para>
        /// </summary>
        public static double[] DivideReduce(int[,] data, int axis) {
            switch (axis) {
                case 1:
                    return DivideReduceFirst(data);
                case 2:
                    return DivideReduce(data);
            }
            // This is reached only when axis is neither 1 nor 2.
            throw new Exception("axis does not equal 1 or 2");
        }
        /// <summary>Divide dot slashes all the elements of data on axis 1.
        /// <para>No error check.</para>
        /// </summary>
        public static double DivideReduceFirst(int data) {
            return DivideReduce(data);
        }
        /// <summary>Divide dot slashes all the elements of data on axis 1
        /// <para>No error check.</para>
        /// </summary>
        public static double DivideReduceFirst(int[] data) {
            return DivideReduce(data);
        }
        /// <summary>Divide dot slashes all the elements of data on axis 1
        /// <para>No error check.</para>
        /// </summary>
        public static double[] DivideReduceFirst(int[,] data) {

            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            double[] returnVal = new double [cols];
            for(int i = 0; i < returnVal.Length; i++) {
                switch (rows) {
                    case 0:
                        // Return identity function
                        returnVal[i] = 1.0;
                        break;
                    case 1:
                        returnVal[i] = data[0, i];
                        break;
                    default:
                        returnVal[i] = data[rows - 1, i];
                        for(int j = rows - 2; j >= 0; j--) {
                            // Each column is divided from the bottom up. For example, the column
                            // {8, 4, 2} gives 4.
                            returnVal[i] = Divide(data[j, i], returnVal[i]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        #endregion With identity function
        #region Dovide Dot slash all elements

        /// <summary>Divide dot slashes all the elements of data
        /// </summary>
        public static double DivideReduce(double data) {
            return data;
        }
        /// <summary>Divide dot slashes all the elements of data on the primary axis.
        /// <para>No error check.</para>
        /// </summary>
        public static double DivideReduce(double[] data) {
            switch (data.Length) {
                case 0:
                    // Return identity function
                    return 1;
                case 1:
                    return data[0];
                default:
                    // Same right-to-left order as the int overload: {8, 4, 2} gives 8 / (4 / 2) =
                    // 4. The result of a zero divisor depends on Divide.
                    double total = data[data.Length - 1];
                    for(int j = data.Length - 2; j >= 0; j--) {
                        total = Divide(data[j], total);
                    }
                    return total;
            }
        }
        /// <summary>Divide dot slashes all the elements of data on the primary axis.
        /// User has to specify primary axis.
        /// <para>No error check.</para>
        /// </summary>
        public static double DivideReduce(double[] data, int axis) {
            // A vector reduction accepts only axis 1.
            if(axis != 1) throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            return DivideReduce(data);
        }
        /// <summary>Divide dot slashes all the elements of data on the last axis
        /// <para>No error check.</para>
        /// </summary>
        public static double[] DivideReduce(double[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            double[] returnVal = new double [rows];
            for(int j = 0; j < returnVal.Length; j++) {
                switch (cols) {
                    case 0:
                        // Return identity function
                        returnVal[j] = 1;
                        break;
                    case 1:
                        returnVal[j] = data[j, 0];
                        break;
                    default:
                        returnVal[j] = data[j, cols - 1];
                        for(int i = cols - 2; i >= 0; i--) {
                            // Each row is divided from the right, as in the vector overload.
                            returnVal[j] = Divide(data[j, i], returnVal[j]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        /// <summary>Divide dot slashes all the elements of data 
        /// <para>No error check.</para>
        /// </summary>
        public static double[] DivideReduce(double[,] data, int axis) {
            switch (axis) {
                case 1:
                    return DivideReduceFirst(data);
                case 2:
                    return DivideReduce(data);
            }
            throw new Exception("axis does not equal 1 or 2");
        }
        /// <summary>Divide dot slashes all the elements of data on axis 1.
        /// <para>No error check.</para>
        /// </summary>
        public static double DivideReduceFirst(double data) {
            return DivideReduce(data);
        }
        /// <summary>Divide dot slashes all the elements of data on axis 1
        /// <para>No error check.</para>
        /// </summary>
        public static double DivideReduceFirst(double[] data) {
            return DivideReduce(data);
        }
        /// <summary>Divides dot slashes all the elements of data on axis 1
        /// <para>No error check.</para>
        /// </summary>
        public static double[] DivideReduceFirst(double[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            double[] returnVal = new double [cols];
            for(int i = 0; i < returnVal.Length; i++) {
                switch (rows) {
                    case 0:
                        // Return identity function
                        returnVal[i] = 1;
                        break;
                    case 1:
                        returnVal[i] = data[0, i];
                        break;
                    default:
                        returnVal[i] = data[rows - 1, i];
                        for(int j = rows - 2; j >= 0; j--) {
                            // Each column is divided from the bottom up, as in the vector
                            // overload.
                            returnVal[i] = Divide(data[j, i], returnVal[i]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        #endregion
        #endregion
        #region remainder
        #region remainder with one argument support
        /// <summary>Remainder all the elements of data
        /// </summary>
        public static int RemainderReduce(int data) {
            return data;
        }
        /// <summary>Remainders all the elements of data on axis 1.
        /// </summary>
        public static int RemainderReduce(int[] data) {
            // An empty vector gives 0 and a single element is returned as is, so Remainder is only
            // reached with two or more elements.
            switch (data.Length) {
                case 0:
                    // Return identity function
                    return 0;
                case 1:
                    return data[0];
                default:
                    // Each step calls Remainder(data[j], total), with the element to the left as
                    // the first argument and the reduced right-hand tail as the second. Keep this
                    // argument order, because Remainder is not symmetric.
                    int total = data[data.Length - 1];
                    for(int j = data.Length - 2; j >= 0; j--) {
                        total = Remainder(data[j], total);
                    }
                    return total;
            }
        }
        /// <summary>Remainders all the elements of data on axis. axis 
        /// must be one.
        /// </summary>
        public static int RemainderReduce(int[] data, int axis) {
            // A vector reduction accepts only axis 1.
            if(axis != 1) throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            return RemainderReduce(data);
        }
        /// <summary>Remainders all the elements of data on the last axis
        /// <para>No error check.</para>
        /// </summary>
        public static int[] RemainderReduce(int[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            int[] returnVal = new int [rows];
            for(int j = 0; j < returnVal.Length; j++) {
                switch (cols) {
                    case 0:
                        // Return identity function
                        returnVal[j] = 0;
                        break;
                    case 1:
                        returnVal[j] = data[j, 0];
                        break;
                    default:
                        returnVal[j] = data[j, cols - 1];
                        for(int i = cols - 2; i >= 0; i--) {
                            // Remainder(left element, reduced right part), applied along each row.
                            returnVal[j] = Remainder(data[j, i], returnVal[j]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        /// <summary>Remainders all the elements of data on axis
        /// <para>No error check.</para>
        /// </summary>
        public static int[] RemainderReduce(int[,] data, int axis) {
            switch (axis) {
                case 1:
                    return RemainderReduceFirst(data);
                case 2:
                    return RemainderReduce(data);
            }
            throw new Exception("axis does not equal 1 or 2");
        }
        /// <summary>Remainders all the elements of data on axis 1
        /// </summary>
        public static int RemainderReduceFirst(int data) {
            return RemainderReduce(data);
        }
        /// <summary>Remainders all the elements of data on axis 1
        /// </summary>
        public static int RemainderReduceFirst(int[] data) {
            return RemainderReduce(data);
        }
        /// <summary>Remainders all the elements of data on axis 1
        /// <para>No error check.</para>
        /// </summary>
        public static int[] RemainderReduceFirst(int[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            int[] returnVal = new int [cols];
            for(int i = 0; i < returnVal.Length; i++) {
                switch (rows) {
                    case 0:
                        // Return identity function
                        returnVal[i] = 0;
                        break;
                    case 1:
                        returnVal[i] = data[0, i];
                        break;
                    default:
                        returnVal[i] = data[rows - 1, i];
                        for(int j = rows - 2; j >= 0; j--) {
                            // Remainder(upper element, reduced lower part), applied down each
                            // column.
                            returnVal[i] = Remainder(data[j, i], returnVal[i]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        #endregion with the identity function
        #region remainder range support

        /// <summary>Remainders all the elements
        /// </summary>
        public static double RemainderReduce(double data) {
            return data;
        }
        /// <summary>Remainders all the elements of data on the primary axis.
        /// <para>No error check.</para>
        /// </summary>
        public static double RemainderReduce(double[] data) {
            switch (data.Length) {
                case 0:
                    // Return identity function
                    return 0;
                case 1:
                    return data[0];
                default:
                    // Same right-to-left order and argument order as the int overload.
                    double total = data[data.Length - 1];
                    for(int j = data.Length - 2; j >= 0; j--) {
                        total = Remainder(data[j], total);
                    }
                    return total;
            }
        }
        /// <summary>Remainders all the elements of data on the primary axis.
        /// Primary axis has to be equal to 1.
        /// <para>No error check.</para>
        /// </summary>
        public static double RemainderReduce(double[] data, int axis) {
            // A vector reduction accepts only axis 1.
            if(axis != 1) throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            return RemainderReduce(data);
        }
        /// <summary>Remainders all the elements of data on the last axis
        /// <para>No error check.</para>
        /// </summary>
        public static double[] RemainderReduce(double[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            double[] returnVal = new double [rows];
            for(int j = 0; j < returnVal.Length; j++) {
                switch (cols) {
                    case 0:
                        // Return identity function
                        returnVal[j] = 0;
                        break;
                    case 1:
                        returnVal[j] = data[j, 0];
                        break;
                    default:
                        returnVal[j] = data[j, cols - 1];
                        for(int i = cols - 2; i >= 0; i--) {
                            // Same argument order as the int matrix overload.
                            returnVal[j] = Remainder(data[j, i], returnVal[j]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        /// <summary>Remainders all the elements of data on axis 1 or 2
        /// <para>No error check.</para>
        /// </summary>
        public static double[] RemainderReduce(double[,] data, int axis) {
            switch (axis) {
                case 1:
                    return RemainderReduceFirst(data);
                case 2:
                    return RemainderReduce(data);
            }
            throw new Exception("axis does not equal 1 or 2");
        }
        /// <summary>Remainders all the elements of data on axis 1.
        /// </summary>
        public static double RemainderReduceFirst(double data) {
            return RemainderReduce(data);
        }
        /// <summary>Remainders all the elements of data on axis 1
        /// </summary>
        public static double RemainderReduceFirst(double[] data) {
            return RemainderReduce(data);
        }
        /// <summary>Remainders all the elements of data on axis 1
        /// <para>No error check.</para>
        /// </summary>
        public static double[] RemainderReduceFirst(double[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            double[] returnVal = new double[cols];
            for(int i = 0; i < returnVal.Length; i++) {
                switch (rows) {
                    case 0:
                        // Return identity function
                        returnVal[i] = 0;
                        break;
                    case 1:
                        returnVal[i] = data[0, i];
                        break;
                    default:
                        returnVal[i] = data[rows - 1, i];
                        for(int j = rows - 2; j >= 0; j--) {
                            // Same argument order as the int matrix overload.
                            returnVal[i] = Remainder(data[j, i], returnVal[i]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        #endregion remainder with range
        #endregion remainder
        #region min
        /// <summary>Minimizes data along axis 1 - the primary axis
        /// </summary>
        public static int MinReduce(int data) {
            return data;
        }
        /// <summary>Minimizes data along axis 1 - the primary axis
        /// </summary>
        public static int MinReduce(int[] data) {
            // Empty input gives Int32.MaxValue, the identity of minimum, so min-reducing an empty
            // vector and then combining the result with any int leaves that int unchanged.
            switch (data.Length) {
                case 0:
                    // Return identity function
                    return Int32.MaxValue;
                case 1:
                    return data[0];
                default:
                    // Minimum is order independent, but it keeps the same right-to-left loop as
                    // the other reductions.
                    int total = data[data.Length - 1];
                    for(int j = data.Length - 2; j >= 0; j--) {
                        total = Min(data[j], total);
                    }
                    return total;
            }
        }
        /// <summary>Minimizes data along axis 1 - the primary axis
        /// </summary>
        public static int MinReduce(int[] data, int axis) {
            // A vector has only axis 1, so any other axis throws.
            if(axis != 1) throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            return MinReduce(data);
        }
        /// <summary>Minimizes data along the last axis
        /// <para>No error check.</para>
        /// </summary>
        public static int[] MinReduce(int[,] data) {
            int rows;
            int cols;
            GetMatBounds(data, out rows, out cols);
            int[] returnVal = new int[rows];
            for(int j = 0; j < returnVal.Length; j++) {
                switch (cols) {
                    case 0:
                        // Return identity function
                        returnVal[j] = Int32.MaxValue;
                        break;
                    case 1:
                        returnVal[j] = data[j, 0];
                        break;
                    default:
                        returnVal[j] = data[j, cols - 1];
                        for(int i = cols - 2; i >= 0; i--) {
                            // Each row is seeded with its last column, then each value to the left
                            // is compared with it.
                            returnVal[j] = Min(data[j, i], returnVal[j]);
                        }
                        break;
                }
            }
            return returnVal;
        }
        #endregion min
        #endregion
    }
}
