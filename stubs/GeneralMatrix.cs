// Stand-in for the GeneralMatrix class of an outside matrix library, which no package served here
// holds. It keeps only what SharpArrays.MatrixInverse calls: the (rows, cols) constructor, the live
// Array of rows and Inverse(). Inverse solves A X = I by Householder QR, so a square matrix gives
// its inverse and a tall one (more rows than columns) its least-squares pseudo-inverse, which is
// what MatrixDivide needs to fit a model to more points than terms.
using System;

namespace Garvirel
{
    /// <summary>
    /// A dense matrix held as an array of rows.
    /// </summary>
    internal class GeneralMatrix
    {
        private double[][] rows;
        private int m, n;

        /// <summary>
        /// An m by n matrix of zeros.
        /// </summary>
        public GeneralMatrix(int m, int n)
        {
            this.m = m;
            this.n = n;
            rows = new double[m][];
            for (int i = 0; i < m; i++)
                rows[i] = new double[n];
        }

        /// <summary>
        /// The backing rows themselves, not a copy: writing into them changes the matrix.
        /// </summary>
        public double[][] Array
        {
            get { return rows; }
        }

        /// <summary>
        /// The n by m matrix X that minimises |A X - I|; for a square matrix of full rank that is its
        /// inverse. Throws when there are fewer rows than columns or the columns are dependent.
        /// </summary>
        public GeneralMatrix Inverse()
        {
            if (m < n)
                throw new ArgumentException("Matrix has fewer rows than columns.");
            double[][] qr = new double[m][];
            for (int i = 0; i < m; i++)
                qr[i] = (double[])rows[i].Clone();
            double[] diag = new double[n];
            // Householder reflections, one a column, leave R above the diagonal of qr and the
            // reflection vectors on and below it.
            for (int k = 0; k < n; k++)
            {
                double norm = 0;
                for (int i = k; i < m; i++)
                    norm = Hypot(norm, qr[i][k]);
                if (norm != 0)
                {
                    if (qr[k][k] < 0)
                        norm = -norm;
                    for (int i = k; i < m; i++)
                        qr[i][k] /= norm;
                    qr[k][k] += 1;
                    for (int j = k + 1; j < n; j++)
                    {
                        double s = 0;
                        for (int i = k; i < m; i++)
                            s += qr[i][k] * qr[i][j];
                        s = -s / qr[k][k];
                        for (int i = k; i < m; i++)
                            qr[i][j] += s * qr[i][k];
                    }
                }
                diag[k] = -norm;
                if (Math.Abs(diag[k]) < 1e-13)
                    throw new ArgumentException("Matrix is rank deficient.");
            }
            // Apply the reflections to the identity, then solve R X = Q'I by back substitution.
            double[][] x = new double[m][];
            for (int i = 0; i < m; i++)
            {
                x[i] = new double[m];
                x[i][i] = 1;
            }
            for (int k = 0; k < n; k++)
                for (int j = 0; j < m; j++)
                {
                    double s = 0;
                    for (int i = k; i < m; i++)
                        s += qr[i][k] * x[i][j];
                    s = -s / qr[k][k];
                    for (int i = k; i < m; i++)
                        x[i][j] += s * qr[i][k];
                }
            for (int k = n - 1; k >= 0; k--)
            {
                for (int j = 0; j < m; j++)
                    x[k][j] /= diag[k];
                for (int i = 0; i < k; i++)
                    for (int j = 0; j < m; j++)
                        x[i][j] -= x[k][j] * qr[i][k];
            }
            GeneralMatrix result = new GeneralMatrix(n, m);
            for (int i = 0; i < n; i++)
                result.rows[i] = x[i];
            return result;
        }

        private static double Hypot(double a, double b)
        {
            return Math.Sqrt(a * a + b * b);
        }
    }
}
