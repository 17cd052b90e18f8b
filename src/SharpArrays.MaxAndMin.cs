using System;
#if CORE_CLR
using System.Linq;
#endif

namespace Garvirel
{
    internal sealed partial class SharpArrays
    {
        #region From int / to double Element-wise Functions

        public static double[,] Max(int[,] a, double[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MaxFirstAxis(a, b);

                case 2:
                    return MaxSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        static double[,] MaxFirstAxis(int[,] a, double[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (m != b.Length)
            {
                if (b.Length == 1)
                {
                    return Max(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i, j], b[i]);
                }
            }

            return val;
        }

        static double[,] MaxSecondAxis(int[,] a, double[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (n != b.Length)
            {
                if (b.Length == 1)
                {
                    return Max(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i, j], b[j]);
                }
            }

            return val;
        }

        public static double[,] Max(int[] a, double[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MaxFirstAxis(a, b);

                case 2:
                    return MaxSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }
            
        }

        public static double[,] MaxFirstAxis(int[] a, double[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length)
            {
                if (a.Length == 1)
                {
                    return Max(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i], b[i, j]);
                }
            }

            return val;
        }

        public static double[,] MaxSecondAxis(int[] a, double[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length)
            {
                if (a.Length == 1)
                {
                    return Max(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[j], b[i, j]);
                }
            }

            return val;
        }


        public static double[,] Max(int a, double[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            var val = new double[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a, b[i, j]);
                }
            }

            return val;
        }

        public static double[,] Max(int[,] a, double b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            var val = new double[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i, j], b);
                }
            }

            return val;
        }

        public static double[,] Max(int[,] a, double[,] b)
        {
            int aM, aN, bM, bN;
            GetMatBounds(a, out aM, out aN);
            GetMatBounds(b, out bM, out bN);

            if (aM != bM || aN != bN)
            {
                if (aM == 1 && aN == 1)
                {
                    return Max(a[0, 0], b);
                }
                else if (bM == 1 && bN == 1)
                {
                    return Max(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }

            var val = new double[aM, aN];

            for (int m = 0; m < aM; m++)
            {
                for (int n = 0; n < aN; n++)
                {
                    val[m, n] = Max(a[m, n], b[m, n]);
                }
            }
            return val;
        }

        // *****************
        
        public static double Max(double a, int b)
        {
            return Math.Max(a, b);
        }

        public static double[] Max(double a, int[] b)
        {
            var val = new double[b.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Max(a, b[i]);
            }

            return val;
        }

        public static double[] Max(double[] a, int b)
        {
            var val = new double[a.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Max(a[i], b);
            }

            return val;
        }

        public static double[] Max(double[] a, int[] b)
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return Max(a[0], b);
                }
                else if (b.Length == 1)
                {
                    return Max(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }

            var val = new double[a.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Max(a[i], b[i]);
            }

            return val;
        }

        public static double[,] Max(double[,] a, int[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MaxFirstAxis(a, b);

                case 2:
                    return MaxSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        static double[,] MaxFirstAxis(double[,] a, int[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (m != b.Length)
            {
                if (b.Length == 1)
                {
                    return Max(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i, j], b[i]);
                }
            }

            return val;
        }

        static double[,] MaxSecondAxis(double[,] a, int[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (n != b.Length)
            {
                if (b.Length == 1)
                {
                    return Max(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i, j], b[j]);
                }
            }

            return val;
        }

        public static double[,] Max(double[] a, int[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MaxFirstAxis(a, b);

                case 2:
                    return MaxSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }

        }

        public static double[,] MaxFirstAxis(double[] a, int[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length)
            {
                if (a.Length == 1)
                {
                    return Max(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i], b[i, j]);
                }
            }

            return val;
        }

        public static double[,] MaxSecondAxis(double[] a, int[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length)
            {
                if (a.Length == 1)
                {
                    return Max(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[j], b[i, j]);
                }
            }

            return val;
        }

        public static double[,] Max(double a, int[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            var val = new double[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a, b[i, j]);
                }
            }

            return val;
        }

        public static double[,] Max(double[,] a, int b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            var val = new double[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i, j], b);
                }
            }

            return val;
        }

        public static double[,] Max(double[,] a, int[,] b)
        {
            int aM, aN, bM, bN;
            GetMatBounds(a, out aM, out aN);
            GetMatBounds(b, out bM, out bN);

            if (aM != bM || aN != bN)
            {
                if (aM == 1 && aN == 1)
                {
                    return Max(a[0, 0], b);
                }
                else if (bM == 1 && bN == 1)
                {
                    return Max(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }

            var val = new double[aM, aN];

            for (int m = 0; m < aM; m++)
            {
                for (int n = 0; n < aN; n++)
                {
                    val[m, n] = Max(a[m, n], b[m, n]);
                }
            }
            return val;
        }

        // ********************

        public static double Max(double a, double b)
        {
            return Math.Max(a, b);
        }

        public static double[] Max(double a, double[] b)
        {
            var val = new double[b.Length];
            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Max(a, b[i]);
            }

            return val;
        }

        public static double[] Max(double[] a, double b)
        {
            var val = new double[a.Length];
            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Max(a[i], b);
            }


            return val;
        }

        public static double[] Max(double[] a, double[] b)
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return Max(a[0], b);
                }
                else if (b.Length == 1)
                {
                    return Max(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }

            var val = new double[a.Length];
            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Max(a[i], b[i]);
            }

            return val;
        }

        public static double[,] Max(double[,] a, double[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MaxFirstAxis(a, b);

                case 2:
                    return MaxSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        static double[,] MaxFirstAxis(double[,] a, double[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (m != b.Length)
            {
                if (b.Length == 1)
                {
                    return Max(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i, j], b[i]);
                }
            }

            return val;
        }

        static double[,] MaxSecondAxis(double[,] a, double[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (n != b.Length)
            {
                if (b.Length == 1)
                {
                    return Max(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i, j], b[j]);
                }
            }

            return val;
        }

        public static double[,] Max(double[] a, double[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MaxFirstAxis(a, b);

                case 2:
                    return MaxSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }

        }

        public static double[,] MaxFirstAxis(double[] a, double[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length)
            {
                if (a.Length == 1)
                {
                    return Max(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i], b[i, j]);
                }
            }

            return val;
        }

        public static double[,] MaxSecondAxis(double[] a, double[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length)
            {
                if (a.Length == 1)
                {
                    return Max(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[j], b[i, j]);
                }
            }

            return val;
        }

        public static double[,] Max(double a, double[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            var val = new double[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a, b[i, j]);
                }
            }

            return val;
        }

        public static double[,] Max(double[,] a, double b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            var val = new double[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Max(a[i, j], b);
                }
            }

            return val;
        }

        public static double[,] Max(double[,] a, double[,] b)
        {
            int aM, aN, bM, bN;
            GetMatBounds(a, out aM, out aN);
            GetMatBounds(b, out bM, out bN);

            if (aM != bM || aN != bN)
            {
                if (aM == 1 && aN == 1)
                {
                    return Max(a[0, 0], b);
                }
                else if (bM == 1 && bN == 1)
                {
                    return Max(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }

            var val = new double[aM, aN];

            for (int m = 0; m < aM; m++)
            {
                for (int n = 0; n < aN; n++)
                {
                    val[m, n] = Max(a[m, n], b[m, n]);
                }
            }
            return val;
        }

        #endregion

        public static int Min(bool a, bool b)
        {
            return Math.Min(ToAplBool(a), ToAplBool(b));
        }

        public static int[] Min(bool a, bool[] b)
        {
            var val = new int[b.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a, b[i]);
            }

            return val;
        }

        public static int[] Min(bool[] a, bool b)
        {
            var val = new int[a.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a[i], b);
            }

            return val;
        }

        public static int[] Min(bool[] a, bool[] b)
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return Min(a[0], b);
                }
                else if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }

            var val = new int[a.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a[i], b[i]);
            }

            return val;
        }

        public static int[,] Min(bool[,] a, bool[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinFirstAxis(a, b);

                case 2:
                    return MinSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }
       
        static int[,] MinFirstAxis(bool[,] a, bool[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (m != b.Length)
            {
                if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }

            int[,] val = new int[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i, j], b[i]);
                }
            }

            return val;
        }

        static int[,] MinSecondAxis(bool[,] a, bool[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (n != b.Length)
            {
                if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }

            int[,] val = new int[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i, j], b[j]);
                }
            }

            return val;
        }

        public static int[,] Min(bool[] a, bool[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinFirstAxis(a, b);

                case 2:
                    return MinSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }

        }

        public static int[,] MinFirstAxis(bool[] a, bool[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length)
            {
                if (a.Length == 1)
                {
                    return Min(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }

            int[,] val = new int[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i], b[i, j]);
                }
            }

            return val;
        }

        public static int[,] MinSecondAxis(bool[] a, bool[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length)
            {
                if (a.Length == 1)
                {
                    return Min(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }

            int[,] val = new int[m,n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[j], b[i, j]);
                }
            }

            return val;
        }

        public static int[,] Min(bool a, bool[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            int[,] val = new int[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a, b[i, j]);
                }
            }

            return val;
        }

        public static int[,] Min(bool[,] a, bool b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            int[,] val = new int[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i, j], b);
                }
            }


            return val;
        }

        public static int[,] Min(bool[,] a, bool[,] b)
        {
            int aM, aN, bM, bN;
            GetMatBounds(a, out aM, out aN);
            GetMatBounds(b, out bM, out bN);

            if (aM != bM || aN != bN)
            {
                if (aM == 1 && aN == 1)
                {
                    return Min(a[0, 0], b);
                }
                else if (bM == 1 && bN == 1)
                {
                    return Min(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }

            var val = new int[aM, aN];

            for (int m = 0; m < aM; m++)
            {
                for (int n = 0; n < aN; n++)
                {
                    val[m, n] = Min(a[m, n], b[m, n]);
                }
            }
            return val;
        }

        // *****************

        public static int Min(bool a, int b)
        {
            return Math.Min(ToAplBool(a), b);
        }

        public static int[] Min(bool a, int[] b)
        {
            var val = new int[b.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a, b[i]);
            }

            return val;
        }

        public static int[] Min(bool[] a, int b)
        {
            var val = new int[a.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a[i], b);
            }

            return val;
        }

        public static int[] Min(bool[] a, int[] b)
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return Min(a[0], b);
                }
                else if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }

            var val = new int[a.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a[i], b[i]);
            }

            return val;
        }

        public static int[,] Min(bool[,] a, int[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinFirstAxis(a, b);

                case 2:
                    return MinSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        static int[,] MinFirstAxis(bool[,] a, int[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (m != b.Length)
            {
                if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }

            int[,] val = new int[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i, j], b[i]);
                }
            }

            return val;
        }

        static int[,] MinSecondAxis(bool[,] a, int[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (n != b.Length)
            {
                if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }

            int[,] val = new int[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i, j], b[j]);
                }
            }

            return val;
        }

        public static int[,] Min(bool[] a, int[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinFirstAxis(a, b);

                case 2:
                    return MinSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }

        }

        public static int[,] MinFirstAxis(bool[] a, int[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length)
            {
                if (a.Length == 1)
                {
                    return Min(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }

            int[,] val = new int[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i], b[i, j]);
                }
            }

            return val;
        }

        public static int[,] MinSecondAxis(bool[] a, int[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length)
            {
                if (a.Length == 1)
                {
                    return Min(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }

            var val = new int[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[j], b[i, j]);
                }
            }

            return val;
        }

        public static int[,] Min(bool a, int[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            int[,] val = new int[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a, b[i, j]);
                }
            }

            return val;
        }

        public static int[,] Min(bool[,] a, int b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            int[,] val = new int[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i, j], b);
                }
            }

            return val;
        }

        public static int[,] Min(bool[,] a, int[,] b)
        {
            int aM, aN, bM, bN;
            GetMatBounds(a, out aM, out aN);
            GetMatBounds(b, out bM, out bN);

            if (aM != bM || aN != bN)
            {
                if (aM == 1 && aN == 1)
                {
                    return Min(a[0, 0], b);
                }
                else if (bM == 1 && bN == 1)
                {
                    return Min(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }

            var val = new int[aM, aN];

            for (int m = 0; m < aM; m++)
            {
                for (int n = 0; n < aN; n++)
                {
                    val[m, n] = Min(a[m, n], b[m, n]);
                }
            }

            return val;
        }

        // *****************

        public static double Min(bool a, double b)
        {
            return Math.Min(ToAplBool(a), b);
        }

        public static double[] Min(bool a, double[] b)
        {
            var val = new double[b.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a, b[i]);
            }

            return val;
        }

        public static double[] Min(bool[] a, double b)
        {
            var val = new double[a.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a[i], b);
            }

            return val;
        }

        public static double[] Min(bool[] a, double[] b)
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return Min(a[0], b);
                }
                else if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }

            var val = new double[a.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a[i], b[i]);
            }

            return val;
        }

        public static double[,] Min(bool[,] a, double[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinFirstAxis(a, b);

                case 2:
                    return MinSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        static double[,] MinFirstAxis(bool[,] a, double[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (m != b.Length)
            {
                if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i, j], b[i]);
                }
            }

            return val;
        }

        static double[,] MinSecondAxis(bool[,] a, double[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (n != b.Length)
            {
                if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i, j], b[j]);
                }
            }

            return val;
        }

        public static double[,] Min(bool[] a, double[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinFirstAxis(a, b);

                case 2:
                    return MinSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }

        }

        public static double[,] MinFirstAxis(bool[] a, double[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length)
            {
                if (a.Length == 1)
                {
                    return Min(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i], b[i, j]);
                }
            }

            return val;
        }

        public static double[,] MinSecondAxis(bool[] a, double[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (n != a.Length)
            {
                if (a.Length == 1)
                {
                    return Min(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of columns in b.");
                }
            }

            var val = new double[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[j], b[i, j]);
                }
            }

            return val;
        }

        public static double[,] Min(bool a, double[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            var val = new double[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a, b[i, j]);
                }
            }

            return val;
        }

        public static double[,] Min(bool[,] a, double b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            var val = new double[m, n];

            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i, j], b);
                }
            }

            return val;
        }

        public static double[,] Min(bool[,] a, double[,] b)
        {
            int aM, aN, bM, bN;
            GetMatBounds(a, out aM, out aN);
            GetMatBounds(b, out bM, out bN);

            if (aM != bM || aN != bN)
            {
                if (aM == 1 && aN == 1)
                {
                    return Min(a[0, 0], b);
                }
                else if (bM == 1 && bN == 1)
                {
                    return Min(a, b[0, 0]);
                }
                else
                {
                    throw new Exception("a and b are not the same shape.");
                }
            }

            var val = new double[aM, aN];

            for (int m = 0; m < aM; m++)
            {
                for (int n = 0; n < aN; n++)
                {
                    val[m, n] = Min(a[m, n], b[m, n]);
                }
            }

            return val;
        }

        // **************

        public static int Min(int a, bool b)
        {
            return Math.Min(a, ToAplBool(b));
        }

        public static int[] Min(int a, bool[] b)
        {
            var val = new int[b.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a, b[i]);
            }

            return val;
        }

        public static int[] Min(int[] a, bool b)
        {
            var val = new int[a.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a[i], b);
            }

            return val;
        }

        public static int[] Min(int[] a, bool[] b)
        {
            if (a.Length != b.Length)
            {
                if (a.Length == 1)
                {
                    return Min(a[0], b);
                }
                else if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("a.length != b.Length");
                }
            }

            var val = new int[a.Length];

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = Min(a[i], b[i]);
            }

            return val;
        }

        public static int[,] Min(int[,] a, bool[] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinFirstAxis(a, b);

                case 2:
                    return MinSecondAxis(a, b);

                default:
                    throw new Exception("axis must be 1 or 2");
            }
        }

        static int[,] MinFirstAxis(int[,] a, bool[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (m != b.Length)
            {
                if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not equal the number of rows in a.");
                }
            }

            int[,] val = new int[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i, j], b[i]);
                }
            }

            return val;
        }

        static int[,] MinSecondAxis(int[,] a, bool[] b)
        {
            int m, n;
            GetMatBounds(a, out m, out n);

            if (n != b.Length)
            {
                if (b.Length == 1)
                {
                    return Min(a, b[0]);
                }
                else
                {
                    throw new Exception("b.Length does not match the number of columns in a.");
                }
            }

            int[,] val = new int[m,n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i, j], b[j]);
                }
            }

            return val;
        }

        public static int[,] Min(int[] a, bool[,] b, int axis)
        {
            switch (axis)
            {
                case 1:
                    return MinFirstAxis(a, b);

                case 2:
                    return MinSecondAxis(a, b);

                default:
                    throw new Exception("axis is not 1 or 2");
            }

        }

        public static int[,] MinFirstAxis(int[] a, bool[,] b)
        {
            int m, n;
            GetMatBounds(b, out m, out n);

            if (m != a.Length)
            {
                if (a.Length == 1)
                {
                    return Min(a[0], b);
                }
                else
                {
                    throw new Exception("a.Length does not match the number of rows in b.");
                }
            }

            var val = new int[m, n];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    val[i, j] = Min(a[i], b[i, j]);
                }
            }

            return val;
        }


    }
}
