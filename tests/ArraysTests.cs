/*
 * Unit tests for the array helpers: series arithmetic in VectorMath, reading DataRow columns with
 * a fill value for nulls in DbUtil, zlib deflate and Ascii85 in Compression, and solving linear
 * systems in SharpArrays. The tests build small inputs, compare exact outputs and, in most cases,
 * check that bad input throws.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using Garvirel;
using Xunit;

public class ArraysTests
{
    [Fact]
    public void VectorMathSeriesArithmetic()
    {
        // A window of 2 gives 0 where no full window exists, then (2+4)/2 = 3 and (4+6)/2 = 5.
        Assert.Equal(new double[] { 0, 3, 5 }, VectorMath.MovingAverage(new[] { 2, 4, 6 }, 2));
        // The same windows summed: 0, then 2+4 = 6 and 4+6 = 10.
        Assert.Equal(new[] { 0, 6, 10 }, VectorMath.MovingTotal(new[] { 2, 4, 6 }, 2));
        // The largest and smallest values seen so far: the 1 never passes the earlier 3 as a
        // maximum, and the 5 never goes under it as a minimum.
        Assert.Equal(new[] { 3, 3, 5 }, VectorMath.RunningMax(new[] { 3, 1, 5 }));
        Assert.Equal(new[] { 3, 1, 1 }, VectorMath.RunningMin(new[] { 3, 1, 5 }));
        // Running sums: 3, then 3+1 = 4, then 4+5 = 9.
        Assert.Equal(new double[] { 3, 4, 9 }, VectorMath.RunningTotal(new double[] { 3, 1, 5 }));
        Assert.Equal(new double[] { 1, 8, 27 }, VectorMath.Pow(new[] { 1, 2, 3 }, 3));
        Assert.Equal(new double[] { 2, 3 }, VectorMath.Sqrt(new double[] { 4, 9 }));
        // A constant series stays constant; a step is approached from below.
        // Weights 1, 1/2, 1/4, 1/8 (the next is under 0.05), normalised by their sum 1.875.
        double[] step = VectorMath.ExponentialSmooth(new[] { 0, 0, 10, 10 }, 0.5);
        // Before the step, only zeros are in the window, so the result stays 0. At index 3 the two
        // tens weigh 1 and 1/2, so the sum is 15.
        Assert.Equal(0, step[1], 9);
        Assert.Equal(10 / 1.875, step[2], 9);
        Assert.Equal(15 / 1.875, step[3], 9);
        // A smoothing factor of 0 is rejected.
        Assert.Throws<ArgumentException>(() => VectorMath.ExponentialSmooth(new double[] { 1 }, 0));
    }

    [Fact]
    public void DbUtilColumnsWithNullsFilled()
    {
        DataTable t = new DataTable();
        t.Columns.Add("n", typeof(double));
        t.Columns.Add("s", typeof(string));
        t.Rows.Add(1.6, "a");
        // A row holding DBNull in both columns tests the fill values.
        t.Rows.Add(DBNull.Value, DBNull.Value);
        DataRow[] rows = t.Select();
        // 1.6 is rounded to 2, and the null becomes the fill value -1.
        Assert.Equal(new[] { 2, -1 }, DbUtil.GetIntegers(rows, -1, "n"));
        // With no fill value given, a null double reads as 0.
        Assert.Equal(new[] { 1.6, 0 }, DbUtil.GetDoubles(rows, "n"));
        Assert.Equal(new[] { "a", "-" }, DbUtil.GetStrings(rows, "-", "s"));
        // An unknown column name throws rather than filling.
        Assert.Throws<ArgumentException>(() => DbUtil.GetDoubles(rows, "missing"));
    }

    [Fact]
    public void DeflateRoundTripsAsZlibData()
    {
        // 500 repeats of one letter make the input compress well below its length.
        byte[] input = Encoding.ASCII.GetBytes(new string('x', 500) + "chart");
        byte[] packed = Compression.Deflate(input);
        Assert.True(packed.Length < input.Length);
        // zlib: a deflate header (CMF 0x78, and CMF*256+FLG a multiple of 31), then raw deflate
        // data and a big-endian Adler-32 of the input.
        Assert.Equal(0x78, packed[0]);
        Assert.Equal(0, (packed[0] * 256 + packed[1]) % 31);
        // Adler-32 done by hand: a starts at 1 and b at 0, both modulo 65521, and the checksum is
        // b in the high half and a in the low half.
        uint a = 1, b = 0;
        foreach (byte x in input) { a = (a + x) % 65521; b = (b + a) % 65521; }
        int n = packed.Length;
        Assert.Equal((b << 16) | a, (uint)(packed[n - 4] << 24 | packed[n - 3] << 16 | packed[n - 2] << 8 | packed[n - 1]));
        Assert.Equal(input, Compression.Inflate(packed));
    }

    [Fact]
    public void Ascii85KnownTextAndRoundTrip()
    {
        Assert.Equal("9jqo^BlbD-BleB1DJ+*+F(f,q~>", Compression.GetAscii85Encoding(Encoding.ASCII.GetBytes("Man is distinguished")));
        // Five zero bytes give one whole zero group written as z, then a one-byte partial group
        // written as two characters.
        Assert.Equal("z!!~>", Compression.GetAscii85Encoding(new byte[5]));
        byte[] data = { 255, 255, 255, 255, 1, 2, 3 };
        // Four 255 bytes and a three-byte tail must survive encoding, with the extra argument 4,
        // and decoding.
        Assert.Equal(data, Compression.GetAscii85UnEncoding(Compression.GetAscii85Encoding(data, 4)));
        // The { character lies outside the Ascii85 alphabet, so decoding fails with
        // FormatException.
        Assert.Throws<FormatException>(() => Compression.GetAscii85UnEncoding("ab{de"));
    }

    [Fact]
    public void MatrixDivideSolvesAndFits()
    {
        // 2x + y = 5, x + 3y = 10
        double[] xy = SharpArrays.MatrixDivide(new double[] { 5, 10 }, new double[,] { { 2, 1 }, { 1, 3 } });
        // Check: 2·1 + 3 = 5 and 1 + 3·3 = 10.
        Assert.Equal(1, xy[0], 9);
        Assert.Equal(3, xy[1], 9);
        // Least squares line through (0,1), (1,3), (2,5), (3,7): y = 1 + 2x
        double[] line = SharpArrays.MatrixDivide(new[] { 1, 3, 5, 7 }, new[,] { { 1, 0 }, { 1, 1 }, { 1, 2 }, { 1, 3 } });
        // The first column of ones makes the first coefficient the intercept and the second the
        // slope.
        Assert.Equal(1, line[0], 9);
        Assert.Equal(2, line[1], 9);
        // The second row is twice the first, so the determinant is 0 and no inverse exists.
        Assert.Throws<ArgumentException>(() => SharpArrays.MatrixInverse(new double[,] { { 1, 2 }, { 2, 4 } }));
    }
}
