/*
 * Folds boolean, integer and double arrays with a binary SharpArrays operator (Min, Max, Power,
 * And or Or), and reports or rebuilds array structure through Shape, Rank, Ravel and Laminate.
 * Every fold starts from the last element and works back to the first, passing the current element
 * first and the running value second. The reductions come as vector folds, matrix folds along the
 * second axis that give one value per row, and *First folds down the first axis that give one
 * value per column. Overloads that take an axis dispatch to these folds or throw on an unsupported
 * axis. An empty vector or an empty reduced axis yields a fixed starting value instead of
 * throwing. Matrix sizes come from GetMatBounds, and Laminate joins scalars and vectors along a
 * new axis picked by a fractional axis value.
 */
using System;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace Garvirel
{
    /// <summary>
    /// A class containing methods for manipulating arrays using mathematical operators and functions.
    /// </summary>
    internal sealed partial class SharpArrays
    {
        /// <summary>
        /// A non-directional Min reduce
        /// </summary>
        public static int[] MinReduce(int[,] data, int axis)
        {
            // Axis 1 folds down each column and returns one value per column. Axis 2 folds along
            // each row and returns one value per row, so a 2-by-3 matrix gives 3 values for axis 1
            // and 2 values for axis 2. Any other axis throws a plain Exception, not an argument
            // exception.
            switch(axis)
            {
                case 1: 
                    return MinReduceFirst(data);
                case 2: 
                    return MinReduce(data);
                default: 
                    throw new Exception("axis does not equal 1 or 2"); ;
            }
        }

        /// <summary>
        /// A Min reduce on the first axis
        /// </summary>
        public static int MinReduceFirst(int data) { return SharpArrays.MinReduce(data); }

        /// <summary>
        /// A Min reduce on the first axis
        /// </summary>
        public static int MinReduceFirst(int[] data) { return SharpArrays.MinReduce(data); }
    
        /// <summary>
        /// A Min reduce on the first axis
        /// </summary>
        public static int[] MinReduceFirst(int[,] data)
        {
	        // r and c from GetMatBounds are used as the row and column counts. Reducing down the
	        // first axis leaves one slot per column, so a matrix with no columns returns an empty
	        // array.
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
	        int[] ans = new int[c];
	        for (int j = 0; j < ans.Length; j++) 
            {
		        // The switch is on the row count, which is the same in every pass, so every column
		        // takes the same case. With zero rows each column gets int.MaxValue, a value no
		        // int compares above.
		        switch (r)
                {
			        case 0: ans[j] = int.MaxValue; break;
			        case 1: ans[j] = data[0,j]; break;
			        default: 
				        // The fold seeds with the bottom row and walks upward. For a column 4, 9,
				        // 1 it computes Min(9, 1) and then Min(4, that result).
				        ans[j] = data[r-1,j];
				        for(int i = r-2;i>=0;i--) 
                        {
					        ans[j] = SharpArrays.Min(data[i,j],ans[j]);
				        }
				        break;
		        }
	        }
	        return ans;
        }
        		
        /// <summary>
        /// A Min reduce
        /// </summary>
        public static double MinReduce(double data)
        {
            // A scalar is its own reduction and comes back unchanged.
            return data;
        }

        /// <summary>
        /// A Min reduce
        /// </summary>
        public static double MinReduce(double[] data)
        {
	        // Empty input returns 2147483647.0, the same figure the int overload uses, instead of
	        // throwing. A one-element array returns that element without calling Min. A null array
	        // throws NullReferenceException here, when Length is read.
	        switch (data.Length)
            {
		        case 0: return 2.147483647E9;
		        case 1: return data[0];
	        }
	        // Right-to-left fold: for [a, b, c] the result is Min(a, Min(b, c)). Every reduction
	        // in this class nests the same way, which only changes the answer for an operator that
	        // is not associative, such as Power.
	        double result = data[data.Length-1];
	        for (int i = data.Length-2;i>=0;i--)
            {
		        result = SharpArrays.Min(data[i],result);
	        }
	        return result;
        }

        /// <summary>
        /// A Min reduce
        /// </summary>
        public static double MinReduce(double[] data, int axis)
        {
            // A vector has only axis 1, so any other value throws. The message formats the 1 with
            // the current culture.
            if (axis != 1)
            {
                throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            }
            return SharpArrays.MinReduce(data);
        }

        /// <summary>
        /// A Min reduce
        /// </summary>
        public static double[] MinReduce(double[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // Reducing along the second axis leaves one value per row, so the result has r
            // entries. A matrix with no rows gives an empty result.
            double[] ans = new double[r];
	        for (int i = 0; i < ans.Length; i++)
            {
		        // With zero columns each row gets 2147483647.0. With one column the single entry
		        // is copied without a Min call.
		        switch (c)
                {
			        case 0: ans[i] = 2.147483647E9; break;
			        case 1: ans[i] = data[i,0]; break;
			        default: 
				        // Seeds with the last column and moves left, so the row [3, 8, 5] becomes
				        // Min(3, Min(8, 5)).
				        ans[i] = data[i,c-1];
				        for(int j = c-2;j>=0;j--) 
                        {
					        ans[i] = SharpArrays.Min(data[i,j],ans[i]);
				        }
				        break;
		        }
	        }
	        return ans;
        }

        /// <summary>
        /// A non-directional Min reduce
        /// </summary>
        public static double[] MinReduce(double[,] data, int axis)
        {
            // The same dispatch as the int overload: 1 reduces columns, 2 reduces rows, and
            // anything else throws.
            switch (axis)
            {
                case 1:
                    return MinReduceFirst(data);
                case 2:
                    return MinReduce(data);
                default:
                    throw new Exception("axis does not equal 1 or 2"); ;
            }
        }

        /// <summary>
        /// A Min reduce on the first axis
        /// </summary>
        public static double MinReduceFirst(double data) { return SharpArrays.MinReduce(data); }

        /// <summary>
        /// A Min reduce on the first axis
        /// </summary>
        public static double MinReduceFirst(double[] data) { return SharpArrays.MinReduce(data); }

        /// <summary>
        /// A Min reduce on the first axis
        /// </summary>
        public static double[] MinReduceFirst(double[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // One result per column, filled by folding that column from the last row up to row 0.
            double[] ans = new double[c];
	        for (int j = 0; j < ans.Length; j++) 
            {
		        switch (r)
                {
			        // With no rows each column gets 2147483647.0, matching the empty double vector
			        // case, so reducing an empty axis gives the same value in both overloads.
			        case 0: ans[j] = 2.147483647E9; break;
			        case 1: ans[j] = data[0,j]; break;
			        default: 
				        // Rows are visited from r-1 down to 0, so column j becomes Min(data[0,j],
				        // Min(data[1,j], ...)).
				        ans[j] = data[r-1,j];
				        for(int i = r-2;i>=0;i--) 
                        {
					        ans[j] = SharpArrays.Min(data[i,j],ans[j]);
				        }
				        break;
		        }
	        }
	        return ans;
        }

        /// <summary>
        /// A Max reduce
        /// </summary>
        public static int MaxReduce(int data)
        {
            // An int scalar is already reduced and comes back as is.
            return data;
        }

        /// <summary>
        /// A Max reduce
        /// </summary>
        public static int MaxReduce(int[] data)
        {
	        // Empty input returns int.MinValue instead of throwing. A single element passes
	        // through without a Max call.
	        switch (data.Length)
            {
		        case 0: return int.MinValue;
		        case 1: return data[0];
	        }
	        // Seeds with the last element. For [5, 2, 7] the fold computes Max(2, 7) and then
	        // Max(5, that).
	        int result = data[data.Length-1];
	        for (int i = data.Length-2;i>=0;i--)
            {
		        result = SharpArrays.Max(data[i],result);
	        }
	        return result;
        }

        /// <summary>
        /// A Max reduce
        /// </summary>
        public static int MaxReduce(int[] data, int axis)
        {
            // Rejects every axis but 1, the only axis a vector has.
            if (axis != 1)
            {
                throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            }
            return SharpArrays.MaxReduce(data);
        }

        /// <summary>
        /// A Max reduce
        /// </summary>
        public static int[] MaxReduce(int[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // One Max per row, since the fold runs along the second axis.
            int[] ans = new int[r];
	        for (int i = 0; i < ans.Length; i++)
            {
		        switch (c)
                {
			        // A row with no columns gets int.MinValue. The switch on c picks the same case
			        // for every row.
			        case 0: ans[i] = int.MinValue; break;
			        case 1: ans[i] = data[i,0]; break;
			        default: 
				        // Starts at the rightmost column and folds leftward with the element
				        // first, e.g. row [1, 6, 3] gives Max(1, Max(6, 3)).
				        ans[i] = data[i,c-1];
				        for(int j = c-2;j>=0;j--) 
                        {
					        ans[i] = SharpArrays.Max(data[i,j],ans[i]);
				        }
				        break;
		        }
	        }
	        return ans;
        }

        /// <summary>
        /// A non-directional Max reduce
        /// </summary>
        public static int[] MaxReduce(int[,] data, int axis)
        {
            // Axis 1 reduces down columns through MaxReduceFirst, axis 2 reduces each row, and
            // anything else throws.
            switch (axis)
            {
                case 1:
                    return MaxReduceFirst(data);
                case 2:
                    return MaxReduce(data);
                default:
                    throw new Exception("axis does not equal 1 or 2"); ;
            }
        }

        /// <summary>
        /// A Max reduce on the first axis
        /// </summary>
        public static int MaxReduceFirst(int data) { return SharpArrays.MaxReduce(data); }

        /// <summary>
        /// A Max reduce on the first axis
        /// </summary>
        public static int MaxReduceFirst(int[] data) { return SharpArrays.MaxReduce(data); }

        /// <summary>
        /// A Max reduce on the first axis
        /// </summary>
        public static int[] MaxReduceFirst(int[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // The first-axis reduction leaves one value per column.
            int[] ans = new int[c];
	        for (int j = 0; j < ans.Length; j++) 
            {
		        switch (r)
                {
			        // Zero rows leave int.MinValue in every column slot. A single row is copied as
			        // is.
			        case 0: ans[j] = int.MinValue; break;
			        case 1: ans[j] = data[0,j]; break;
			        default: 
				        // Folds from the bottom row upward: a column 2, 8, 5 gives Max(2, Max(8,
				        // 5)).
				        ans[j] = data[r-1,j];
				        for(int i = r-2;i>=0;i--) 
                        {
					        ans[j] = SharpArrays.Max(data[i,j],ans[j]);
				        }
				        break;
		        }
	        }
	        return ans;
        }
        		
        /// <summary>
        /// A Max reduce
        /// </summary>
        public static double MaxReduce(double data)
        {
            // A double scalar is its own Max reduction.
            return data;
        }

        /// <summary>
        /// A Max reduce
        /// </summary>
        public static double MaxReduce(double[] data)
        {
	        // An empty vector gives -2147483648.0, numerically int.MinValue, instead of throwing.
	        switch (data.Length)
            {
		        case 0: return -2.147483648E9;
		        case 1: return data[0];
	        }
	        // Same right-to-left fold as the other reductions, seeded with the last element.
	        double result = data[data.Length-1];
	        for (int i = data.Length-2;i>=0;i--)
            {
		        result = SharpArrays.Max(data[i],result);
	        }
	        return result;
        }

        /// <summary>
        /// A Max reduce
        /// </summary>
        public static double MaxReduce(double[] data, int axis)
        {
            // Only axis 1 is accepted for a one-dimensional input.
            if (axis != 1)
            {
                throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            }
            return SharpArrays.MaxReduce(data);
        }

        /// <summary>
        /// A Max reduce
        /// </summary>
        public static double[] MaxReduce(double[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // One entry per row of the input.
            double[] ans = new double[r];
	        for (int i = 0; i < ans.Length; i++)
            {
		        switch (c)
                {
			        // Empty rows get -2147483648.0, the same value as the empty double vector
			        // case.
			        case 0: ans[i] = -2.147483648E9; break;
			        case 1: ans[i] = data[i,0]; break;
			        default: 
				        // Walks from the last column toward column 0, combining each element with
				        // the running Max.
				        ans[i] = data[i,c-1];
				        for(int j = c-2;j>=0;j--) 
                        {
					        ans[i] = SharpArrays.Max(data[i,j],ans[i]);
				        }
				        break;
		        }
	        }
	        return ans;
        }

        /// <summary>
        /// A non-directional Max reduce
        /// </summary>
        public static double[] MaxReduce(double[,] data, int axis)
        {
            // Dispatches the double matrix by axis: 1 means per column, 2 means per row.
            switch (axis)
            {
                case 1:
                    return MaxReduceFirst(data);
                case 2:
                    return MaxReduce(data);
                default:
                    throw new Exception("axis does not equal 1 or 2"); ;
            }
        }

        /// <summary>
        /// A Max reduce on the first axis
        /// </summary>
        public static double MaxReduceFirst(double data) { return SharpArrays.MaxReduce(data); }

        /// <summary>
        /// A Max reduce on the first axis
        /// </summary>
        public static double MaxReduceFirst(double[] data) { return SharpArrays.MaxReduce(data); }

        /// <summary>
        /// A Max reduce on the first axis
        /// </summary>
        public static double[] MaxReduceFirst(double[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // Column-wise results: the length is the column count from GetMatBounds.
            double[] ans = new double[c];
	        for (int j = 0; j < ans.Length; j++) 
            {
		        switch (r)
                {
			        // With no rows each column gets -2147483648.0.
			        case 0: ans[j] = -2.147483648E9; break;
			        case 1: ans[j] = data[0,j]; break;
			        default: 
				        // Seeds with row r-1 and folds upward through row 0.
				        ans[j] = data[r-1,j];
				        for(int i = r-2;i>=0;i--) 
                        {
					        ans[j] = SharpArrays.Max(data[i,j],ans[j]);
				        }
				        break;
		        }
	        }
	        return ans;
        }

        /// <summary>
        /// A Power reduce
        /// </summary>
        public static double PowerReduce(int data)
        {
            // The scalar is widened to double, since every Power reduction returns double.
            return data;
        }

        /// <summary>
        /// A Power reduce
        /// </summary>
        public static double PowerReduce(int[] data)
        {
	        // Empty input yields 1.0. A one-element array returns that element as a double without
	        // calling Power.
	        switch (data.Length)
            {
		        case 0: return 1.0;
		        case 1: return data[0];
	        }
	        // The seed is widened to double, so each step calls Power with an int base and a
	        // double running value. For [2, 3, 2] it computes Power(2, Power(3, 2)), nesting
	        // toward the right end, so the order of elements changes the result.
	        double result = data[data.Length-1];
	        for (int i = data.Length-2;i>=0;i--)
            {
		        result = SharpArrays.Power(data[i],result);
	        }
	        return result;
        }

        /// <summary>
        /// A Power reduce
        /// </summary>
        public static double PowerReduce(int[] data, int axis)
        {
            // Any axis other than 1 throws before the fold runs.
            if (axis != 1)
            {
                throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            }
            return SharpArrays.PowerReduce(data);
        }

        /// <summary>
        /// A Power reduce
        /// </summary>
        public static double[] PowerReduce(int[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // A double result per row, even though the input holds ints.
            double[] ans = new double[r];
	        for (int i = 0; i < ans.Length; i++)
            {
		        switch (c)
                {
			        // An empty row gives 1.0. A single-column row is copied into the double
			        // result.
			        case 0: ans[i] = 1.0; break;
			        case 1: ans[i] = data[i,0]; break;
			        default: 
				        // Starts from the last column: row [2, 3, 2] becomes Power(2, Power(3,
				        // 2)), evaluated right to left.
				        ans[i] = data[i,c-1];
				        for(int j = c-2;j>=0;j--) 
                        {
					        ans[i] = SharpArrays.Power(data[i,j],ans[i]);
				        }
				        break;
		        }
	        }
	        return ans;
        }

        /// <summary>
        /// A non-directional Power reduce
        /// </summary>
        public static double[] PowerReduce(int[,] data, int axis)
        {
            // Axis 1 folds each column through PowerReduceFirst, axis 2 folds each row, and other
            // values throw.
            switch (axis)
            {
                case 1:
                    return PowerReduceFirst(data);
                case 2:
                    return PowerReduce(data);
                default:
                    throw new Exception("axis does not equal 1 or 2"); ;
            }
        }

        /// <summary>
        /// A Power reduce on the first axis
        /// </summary>
        public static double PowerReduceFirst(int data) { return SharpArrays.PowerReduce(data); }

        /// <summary>
        /// A Power reduce on the first axis
        /// </summary>
        public static double PowerReduceFirst(int[] data) { return SharpArrays.PowerReduce(data); }

        /// <summary>
        /// A Power reduce on the first axis
        /// </summary>
        public static double[] PowerReduceFirst(int[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // One double per column of the int matrix.
            double[] ans = new double[c];
	        for (int j = 0; j < ans.Length; j++) 
            {
		        switch (r)
                {
			        // With zero rows every column gets 1.0.
			        case 0: ans[j] = 1.0; break;
			        case 1: ans[j] = data[0,j]; break;
			        default: 
				        // Seeds with the bottom row, so a column 2, 3, 2 read top to bottom gives
				        // Power(2, Power(3, 2)).
				        ans[j] = data[r-1,j];
				        for(int i = r-2;i>=0;i--) 
                        {
					        ans[j] = SharpArrays.Power(data[i,j],ans[j]);
				        }
				        break;
		        }
	        }
	        return ans;
        }
        		
        /// <summary>
        /// A Power reduce
        /// </summary>
        public static double PowerReduce(double data)
        {
            // A double scalar is returned as its own reduction.
            return data;
        }

        /// <summary>
        /// A Power reduce
        /// </summary>
        public static double PowerReduce(double[] data)
        {
	        // Empty gives 1.0, and one element passes through without a Power call.
	        switch (data.Length)
            {
		        case 0: return 1.0;
		        case 1: return data[0];
	        }
	        // Right-to-left fold: for [a, b, c] the result is Power(a, Power(b, c)), so reversing
	        // the input generally gives a different answer.
	        double result = data[data.Length-1];
	        for (int i = data.Length-2;i>=0;i--)
            {
		        result = SharpArrays.Power(data[i],result);
	        }
	        return result;
        }

        /// <summary>
        /// A Power reduce
        /// </summary>
        public static double PowerReduce(double[] data, int axis)
        {
            // Vectors reduce only along axis 1.
            if (axis != 1)
            {
                throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            }
            return SharpArrays.PowerReduce(data);
        }

        /// <summary>
        /// A Power reduce
        /// </summary>
        public static double[] PowerReduce(double[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // The result holds one folded value per row.
            double[] ans = new double[r];
	        for (int i = 0; i < ans.Length; i++)
            {
		        switch (c)
                {
			        // Rows with no columns give 1.0, matching the empty vector case.
			        case 0: ans[i] = 1.0; break;
			        case 1: ans[i] = data[i,0]; break;
			        default: 
				        // Each row folds leftward from its last column, the element first and the
				        // running value second.
				        ans[i] = data[i,c-1];
				        for(int j = c-2;j>=0;j--) 
                        {
					        ans[i] = SharpArrays.Power(data[i,j],ans[i]);
				        }
				        break;
		        }
	        }
	        return ans;
        }

        /// <summary>
        /// A non-directional Power reduce
        /// </summary>
        public static double[] PowerReduce(double[,] data, int axis)
        {
            // Same axis dispatch as the other matrix reductions.
            switch (axis)
            {
                case 1:
                    return PowerReduceFirst(data);
                case 2:
                    return PowerReduce(data);
                default:
                    throw new Exception("axis does not equal 1 or 2"); ;
            }
        }

        /// <summary>
        /// A Power reduce on the first axis
        /// </summary>
        public static double PowerReduceFirst(double data) { return SharpArrays.PowerReduce(data); }

        /// <summary>
        /// A Power reduce on the first axis
        /// </summary>
        public static double PowerReduceFirst(double[] data) { return SharpArrays.PowerReduce(data); }

        /// <summary>
        /// A Power reduce on the first axis
        /// </summary>
        public static double[] PowerReduceFirst(double[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // One value per column, each folded from the bottom row up.
            double[] ans = new double[c];
	        for (int j = 0; j < ans.Length; j++) 
            {
		        switch (r)
                {
			        // No rows means each column gets 1.0.
			        case 0: ans[j] = 1.0; break;
			        case 1: ans[j] = data[0,j]; break;
			        default: 
				        // The running value stays in ans[j] while row i moves from r-2 down to 0.
				        ans[j] = data[r-1,j];
				        for(int i = r-2;i>=0;i--) 
                        {
					        ans[j] = SharpArrays.Power(data[i,j],ans[j]);
				        }
				        break;
		        }
	        }
	        return ans;
        }

        /// <summary>
        /// A And reduce
        /// </summary>
        public static bool AndReduce(bool data)
        {
            // A single boolean is its own And reduction.
            return data;
        }

        /// <summary>
        /// A And reduce
        /// </summary>
        public static bool AndReduce(bool[] data)
        {
	        // Empty input gives true. A single element is returned directly.
	        switch (data.Length)
            {
		        case 0: return true;
		        case 1: return data[0];
	        }
	        // Each step is And(data[i], result), so [true, false, true] becomes And(true,
	        // And(false, true)).
	        bool result = data[data.Length-1];
	        for (int i = data.Length-2;i>=0;i--)
            {
		        result = SharpArrays.And(data[i],result);
	        }
	        return result;
        }

        /// <summary>
        /// A And reduce
        /// </summary>
        public static bool AndReduce(bool[] data, int axis)
        {
            // Throws unless axis is 1.
            if (axis != 1)
            {
                throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            }
            return SharpArrays.AndReduce(data);
        }

        /// <summary>
        /// A And reduce
        /// </summary>
        public static bool[] AndReduce(bool[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // One And result per row.
            bool[] ans = new bool[r];
	        for (int i = 0; i < ans.Length; i++)
            {
		        switch (c)
                {
			        // A row with no columns gives true. The case depends only on c, so every row
			        // takes the same branch.
			        case 0: ans[i] = true; break;
			        case 1: ans[i] = data[i,0]; break;
			        default: 
				        // Folds from the last column back to column 0.
				        ans[i] = data[i,c-1];
				        for(int j = c-2;j>=0;j--) 
                        {
					        ans[i] = SharpArrays.And(data[i,j],ans[i]);
				        }
				        break;
		        }
	        }
	        return ans;
        }

        /// <summary>
        /// A non-directional And reduce
        /// </summary>
        public static bool[] AndReduce(bool[,] data, int axis)
        {
            // Axis 1 reduces each column, axis 2 each row, and other axes throw.
            switch (axis)
            {
                case 1:
                    return AndReduceFirst(data);
                case 2:
                    return AndReduce(data);
                default:
                    throw new Exception("axis does not equal 1 or 2"); ;
            }
        }

        /// <summary>
        /// A And reduce on the first axis
        /// </summary>
        public static bool AndReduceFirst(bool data) { return SharpArrays.AndReduce(data); }

        /// <summary>
        /// A And reduce on the first axis
        /// </summary>
        public static bool AndReduceFirst(bool[] data) { return SharpArrays.AndReduce(data); }

        /// <summary>
        /// A And reduce on the first axis
        /// </summary>
        public static bool[] AndReduceFirst(bool[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // The result has one entry per column.
            bool[] ans = new bool[c];
	        for (int j = 0; j < ans.Length; j++) 
            {
		        switch (r)
                {
			        // Zero rows give true for every column.
			        case 0: ans[j] = true; break;
			        case 1: ans[j] = data[0,j]; break;
			        default: 
				        // Seeds with the bottom row and works upward with And.
				        ans[j] = data[r-1,j];
				        for(int i = r-2;i>=0;i--) 
                        {
					        ans[j] = SharpArrays.And(data[i,j],ans[j]);
				        }
				        break;
		        }
	        }
	        return ans;
        }
        		
        /// <summary>
        /// A Or reduce
        /// </summary>
        public static bool OrReduce(bool data)
        {
            // A single boolean is its own Or reduction.
            return data;
        }

        /// <summary>
        /// A Or reduce
        /// </summary>
        public static bool OrReduce(bool[] data)
        {
	        // Empty input gives false, and one element passes through.
	        switch (data.Length)
            {
		        case 0: return false;
		        case 1: return data[0];
	        }
	        // Each step is Or(data[i], result), nesting to the right like the other reductions.
	        bool result = data[data.Length-1];
	        for (int i = data.Length-2;i>=0;i--)
            {
		        result = SharpArrays.Or(data[i],result);
	        }
	        return result;
        }

        /// <summary>
        /// A Or reduce
        /// </summary>
        public static bool OrReduce(bool[] data, int axis)
        {
            // Only axis 1 is accepted for a vector.
            if (axis != 1)
            {
                throw new Exception("axis != " + 1.ToString(CultureInfo.CurrentCulture));
            }
            return SharpArrays.OrReduce(data);
        }

        /// <summary>
        /// A Or reduce
        /// </summary>
        public static bool[] OrReduce(bool[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // One Or result per row.
            bool[] ans = new bool[r];
	        for (int i = 0; i < ans.Length; i++)
            {
		        switch (c)
                {
			        // Rows with no columns give false.
			        case 0: ans[i] = false; break;
			        case 1: ans[i] = data[i,0]; break;
			        default: 
				        // Folds from the rightmost column leftward.
				        ans[i] = data[i,c-1];
				        for(int j = c-2;j>=0;j--) 
                        {
					        ans[i] = SharpArrays.Or(data[i,j],ans[i]);
				        }
				        break;
		        }
	        }
	        return ans;
        }

        /// <summary>
        /// A non-directional Or reduce
        /// </summary>
        public static bool[] OrReduce(bool[,] data, int axis)
        {
            // Axis 1 goes to the column-wise fold and axis 2 to the row-wise fold; anything else
            // throws.
            switch (axis)
            {
                case 1:
                    return OrReduceFirst(data);
                case 2:
                    return OrReduce(data);
                default:
                    throw new Exception("axis does not equal 1 or 2"); ;
            }
        }

        /// <summary>
        /// A Or reduce on the first axis
        /// </summary>
        public static bool OrReduceFirst(bool data) { return SharpArrays.OrReduce(data); }

        /// <summary>
        /// A Or reduce on the first axis
        /// </summary>
        public static bool OrReduceFirst(bool[] data) { return SharpArrays.OrReduce(data); }

        /// <summary>
        /// A Or reduce on the first axis
        /// </summary>
        public static bool[] OrReduceFirst(bool[,] data)
        {
	        int r, c;
	        SharpArrays.GetMatBounds(data, out r, out c);
            // One entry per column.
            bool[] ans = new bool[c];
	        for (int j = 0; j < ans.Length; j++) 
            {
		        switch (r)
                {
			        // With no rows each column gets false.
			        case 0: ans[j] = false; break;
			        case 1: ans[j] = data[0,j]; break;
			        default: 
				        // Walks from row r-1 up to row 0, combining with Or.
				        ans[j] = data[r-1,j];
				        for(int i = r-2;i>=0;i--) 
                        {
					        ans[j] = SharpArrays.Or(data[i,j],ans[j]);
				        }
				        break;
		        }
	        }
	        return ans;
        }
        /// <summary>
        /// A vector's shape is its length, returned as a plain int, not as a one-element array.
        /// </summary>
        public static int Shape(int[] data)
        {
            return data.Length;
        }
        /// <summary>
        /// A rectangular matrix reports [rows, columns] from GetMatBounds, so a 2-by-3 matrix gives
        /// [2, 3].
        /// </summary>
        public static int[] Shape(int[,] data)
        {
	        int r, c; 
	        SharpArrays.GetMatBounds(data, out r, out c);
	        int[] ans = new int[2];
	        ans[0] = r;
	        ans[1] = c;
            return ans;
        }
        /// <summary>
        /// For a jagged array only the outer length is reported, because inner arrays may differ in
        /// length and are not looked at.
        /// </summary>
        public static int Shape(int[][] data)
        {
            return data.Length;
        }
        public static int Shape(double[] data)
        {
            return data.Length;
        }
        /// <summary>
        /// Same two-element [rows, columns] result as the int matrix overload.
        /// </summary>
        public static int[] Shape(double[,] data)
        {
	        int r, c; 
	        SharpArrays.GetMatBounds(data, out r, out c);
	        int[] ans = new int[2];
	        ans[0] = r;
	        ans[1] = c;
            return ans;
        }
        /// <summary>
        /// Outer length only, as with the other jagged overloads.
        /// </summary>
        public static int Shape(double[][] data)
        {
            return data.Length;
        }
        /// <summary>
        /// A char vector reports its length.
        /// </summary>
        public static int Shape(char[] data)
        {
            return data.Length;
        }
        /// <summary>
        /// A char matrix reports [rows, columns].
        /// </summary>
        public static int[] Shape(char[,] data)
        {
	        int r, c; 
	        SharpArrays.GetMatBounds(data, out r, out c);
	        int[] ans = new int[2];
	        ans[0] = r;
	        ans[1] = c;
            return ans;
        }
        public static int Shape(char[][] data)
        {
            return data.Length;
        }
        /// <summary>
        /// Counts strings, not characters.
        /// </summary>
        public static int Shape(string[] data)
        {
            return data.Length;
        }
        /// <summary>
        /// Reports the [rows, columns] of the string grid, whatever the lengths of the strings in
        /// it.
        /// </summary>
        public static int[] Shape(string[,] data)
        {
	        int r, c; 
	        SharpArrays.GetMatBounds(data, out r, out c);
	        int[] ans = new int[2];
	        ans[0] = r;
	        ans[1] = c;
            return ans;
        }
        public static int Shape(string[][] data)
        {
            return data.Length;
        }
        /// <summary>
        /// A bool vector reports its element count.
        /// </summary>
        public static int Shape(bool[] data)
        {
            return data.Length;
        }
        public static int[] Shape(bool[,] data)
        {
	        int r, c; 
	        SharpArrays.GetMatBounds(data, out r, out c);
	        int[] ans = new int[2];
	        ans[0] = r;
	        ans[1] = c;
            return ans;
        }
        public static int Shape(bool[][] data)
        {
            return data.Length;
        }
        /// <summary>
        /// Counts object slots, including any that are null.
        /// </summary>
        public static int Shape(object[] data)
        {
            return data.Length;
        }
        /// <summary>
        /// Reports [rows, columns] from GetMatBounds for an object grid.
        /// </summary>
        public static int[] Shape(object[,] data)
        {
	        int r, c; 
	        SharpArrays.GetMatBounds(data, out r, out c);
	        int[] ans = new int[2];
	        ans[0] = r;
	        ans[1] = c;
            return ans;
        }
        public static int Shape(object[][] data)
        {
            return data.Length;
        }
        /// <summary>
        /// Rank depends only on the parameter type: 0 for a scalar, 1 for a vector, 2 for a matrix.
        /// The argument is never read, so a null array still reports its declared rank.
        /// </summary>
        public static int Rank(int data)
        {
            return 0;
        }
        public static int Rank(int[] data)
        {
            return 1;
        }
        public static int Rank(int[,] data)
        {
            return 2;
        }
        public static int Rank(double data)
        {
            return 0;
        }
        public static int Rank(double[] data)
        {
            return 1;
        }
        public static int Rank(double[,] data)
        {
            return 2;
        }
        public static int Rank(char data)
        {
            return 0;
        }
        public static int Rank(char[] data)
        {
            return 1;
        }
        public static int Rank(char[,] data)
        {
            return 2;
        }
        /// <summary>
        /// A string is treated as a character vector and reports rank 1, the same as string[], so
        /// Rank cannot tell one string from an array of strings.
        /// </summary>
        public static int Rank(string data)
        {
            return 1;
        }
        public static int Rank(string[] data)
        {
            return 1;
        }
        public static int Rank(string[,] data)
        {
            return 2;
        }
        /// <summary>
        /// A scalar becomes a new one-element array.
        /// </summary>
        public static int[] Ravel(int data)
        {
            int[] ans = new int[1];
            ans[0] = data;
            return ans;
        }
        public static int[] Ravel(int[] data)
        {
            // Clone returns a new array with the same elements, so changing the result leaves the
            // input untouched.
            return (int[])data.Clone();
        }
        public static int[] Ravel(int[,] data)
        {
	        // Length on a rectangular array counts every cell, and foreach visits them with the
	        // last index varying fastest, so [[1, 2], [3, 4]] ravels to [1, 2, 3, 4].
	        int[] ans = new int[data.Length];
	        int index = 0;
	        int cell;
	        foreach (int l in data) 
            {
		        cell = l;
		        ans[index] = cell;
		        index++;
	        }
	        return ans;
        }
        public static double[] Ravel(double data)
        {
            double[] ans = new double[1];
            ans[0] = data;
            return ans;
        }
        public static double[] Ravel(double[] data)
        {
            return (double[])data.Clone();
        }
        public static double[] Ravel(double[,] data)
        {
	        // The flat array holds rows times columns entries, filled in row-major order by the
	        // foreach.
	        double[] ans = new double[data.Length];
	        int index = 0;
	        double cell;
	        foreach (double l in data) 
            {
		        cell = (double)l;
		        ans[index] = cell;
		        index++;
	        }
	        return ans;
        }
        public static char[] Ravel(char data)
        {
            char[] ans = new char[1];
            ans[0] = data;
            return ans;
        }
        public static char[] Ravel(char[] data)
        {
            return (char[])data.Clone();
        }
        public static char[] Ravel(char[,] data)
        {
	        // Flattens row by row. An empty matrix gives an empty array.
	        char[] ans = new char[data.Length];
	        int index = 0;
	        char cell;
	        foreach (char l in data) 
            {
		        cell = l;
		        ans[index] = cell;
		        index++;
	        }
	        return ans;
        }
        public static string[] Ravel(string[] data)
        {
            // Clone copies the string references, not the strings, and a null entry stays null.
            return (string[])data.Clone();
        }
        public static string[] Ravel(string[,] data)
        {
	        // Row-major flattening, with each cell's reference copied into the next free slot.
	        string[] ans = new string[data.Length];
	        int index = 0;
	        string cell;
	        foreach (string l in data) 
            {
		        cell = l;
		        ans[index] = cell;
		        index++;
	        }
	        return ans;
        }
        public static bool[] Ravel(bool data)
        {
            bool[] ans = new bool[1];
            ans[0] = data;
            return ans;
        }
        public static bool[] Ravel(bool[] data)
        {
            return (bool[])data.Clone();
        }
        public static bool[] Ravel(bool[,] data)
        {
	        // Same row-major flattening for booleans.
	        bool[] ans = new bool[data.Length];
	        int index = 0;
	        bool cell;
	        foreach (bool l in data) 
            {
		        cell = l;
		        ans[index] = cell;
		        index++;
	        }
	        return ans;
        }
        /// <summary>
        /// For a scalar the only legal axis lies strictly between 0 and 1. Zero, one, negatives and
        /// larger values throw ArgumentOutOfRangeException naming axis. A legal axis wraps the
        /// scalar as a one-element vector.
        /// </summary>
        public static int[] Laminate(double axis, int data)
        {
	        if (axis <= 0 || axis >= 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        int[] ans = new int[1];
	        ans[0] = data;
	        return ans;
        }
        public static int[,] Laminate(double axis, int[] data)
        {
	        // A vector accepts an axis in the open range 0 to 2, except 1. The fractional value
	        // picks whether the new length-one axis goes before or after the vector's own axis.
	        if (axis <= 0 || axis >= 2 || axis == 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        // Below 1 the new axis comes first: [4, 5, 6] with axis 0.5 becomes a 1-by-3 matrix.
	        if (axis < 1)
            {
		        int[,] ans = new int[1,data.Length];
		        for (int i = 0; i < data.Length; i++) 
                {
			        ans[0,i] = data[i];
		        }
		        return ans;
	        }
	        else
            {
		        // Above 1 the new axis comes last: axis 1.5 turns the same vector into a 3-by-1
		        // column. An empty vector gives a 0-by-1 matrix.
		        int[,] ans = new int[data.Length,1];
		        for (int i = 0; i < data.Length; i++) 
                {
			        ans[i,0] = data[i];
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// Two scalars join into a two-element vector in argument order, under the same axis range
        /// as a single scalar.
        /// </summary>
        public static int[] Laminate(double axis, int data1, int data2)
        {
	        if (axis <= 0 || axis >= 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        int[] ans = new int[2];
	        ans[0] = data1;
	        ans[1] = data2;
	        return ans;
        }
        public static int[,] Laminate(double axis, int[] data1, int[] data2)
        {
	        // The vectors must have equal lengths. A mismatch throws the same
	        // ArgumentOutOfRangeException, naming axis, as a bad axis does.
	        if (axis <= 0 || axis >= 2 || axis == 1 || data1.Length != data2.Length)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        // Below 1 the vectors are stacked as two rows: [1, 2] and [3, 4] give [[1, 2], [3,
		        // 4]].
		        int[,] ans = new int[2,data1.Length];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[0,i] = data1[i];
		        }
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[1,i] = data2[i];
		        }
		        return ans;
	        }
	        else
            {
		        // Above 1 they sit side by side as two columns: the same input gives [[1, 3], [2,
		        // 4]].
		        int[,] ans = new int[data1.Length,2];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[i,0] = data1[i];
		        }
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[i,1] = data2[i];
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// The scalar is repeated to the vector's length and placed first.
        /// </summary>
        public static int[,] Laminate(double axis, int data1, int[] data2)
        {
	        if (axis <= 0 || axis >= 2 || axis == 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        // With axis 0.5, 9 and [1, 2] give [[9, 9], [1, 2]].
		        int[,] ans = new int[2,data2.Length];
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[0,i] = data1;
			        ans[1,i] = data2[i];
		        }
		        return ans;
	        }
	        else{
		        // With axis 1.5 the same input gives [[9, 1], [9, 2]].
		        int[,] ans = new int[data2.Length,2];
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[i,0] = data1;
			        ans[i,1] = data2[i];
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// The mirror case: the vector goes first and the repeated scalar fills the second row or
        /// column.
        /// </summary>
        public static int[,] Laminate(double axis, int[] data1, int data2)
        {
	        if (axis <= 0 || axis >= 2 || axis == 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        // Below 1, [1, 2] and 9 give [[1, 2], [9, 9]].
		        int[,] ans = new int[2,data1.Length];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[0,i] = data1[i];
			        ans[1,i] = data2;
		        }
		        return ans;
	        }
	        else
            {
		        // Above 1 each row pairs a vector element with the scalar: [[1, 9], [2, 9]].
		        int[,] ans = new int[data1.Length,2];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[i,0] = data1[i];
			        ans[i,1] = data2;
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// Double scalar form: the axis must lie strictly between 0 and 1.
        /// </summary>
        public static double[] Laminate(double axis, double data)
        {
	        if (axis <= 0 || axis >= 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        double[] ans = new double[1];
	        ans[0] = data;
	        return ans;
        }
        /// <summary>
        /// A double vector gets a new length-one axis before or after its own, chosen by the axis
        /// value.
        /// </summary>
        public static double[,] Laminate(double axis, double[] data)
        {
	        if (axis <= 0 || axis >= 2 || axis == 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        double[,] ans = new double[1,data.Length];
		        for (int i = 0; i < data.Length; i++) 
                {
			        ans[0,i] = data[i];
		        }
		        return ans;
	        }
	        else
            {
		        double[,] ans = new double[data.Length,1];
		        for (int i = 0; i < data.Length; i++) 
                {
			        ans[i,0] = data[i];
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// Two doubles become a two-element vector in argument order.
        /// </summary>
        public static double[] Laminate(double axis, double data1, double data2)
        {
	        if (axis <= 0 || axis >= 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        double[] ans = new double[2];
	        ans[0] = data1;
	        ans[1] = data2;
	        return ans;
        }
        public static double[,] Laminate(double axis, double[] data1, double[] data2)
        {
	        // Equal lengths are required, and the axis rules match the int overload.
	        if (axis <= 0 || axis >= 2 || axis == 1 || data1.Length != data2.Length)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        // Below 1 the first vector fills row 0 and the second fills row 1.
		        double[,] ans = new double[2,data1.Length];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[0,i] = data1[i];
		        }
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[1,i] = data2[i];
		        }
		        return ans;
	        }
	        else
            {
		        // Above 1 they become columns 0 and 1.
		        double[,] ans = new double[data1.Length,2];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[i,0] = data1[i];
		        }
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[i,1] = data2[i];
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// The double scalar is repeated across the length of the vector and placed first.
        /// </summary>
        public static double[,] Laminate(double axis, double data1, double[] data2)
        {
	        if (axis <= 0 || axis >= 2 || axis == 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        double[,] ans = new double[2,data2.Length];
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[0,i] = data1;
			        ans[1,i] = data2[i];
		        }
		        return ans;
	        }
	        else{
		        double[,] ans = new double[data2.Length,2];
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[i,0] = data1;
			        ans[i,1] = data2[i];
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// The double vector comes first and the scalar is repeated beside it.
        /// </summary>
        public static double[,] Laminate(double axis, double[] data1, double data2)
        {
	        if (axis <= 0 || axis >= 2 || axis == 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        double[,] ans = new double[2,data1.Length];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[0,i] = data1[i];
			        ans[1,i] = data2;
		        }
		        return ans;
	        }
	        else
            {
		        double[,] ans = new double[data1.Length,2];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[i,0] = data1[i];
			        ans[i,1] = data2;
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// Boolean scalar form with the same open interval for axis.
        /// </summary>
        public static bool[] Laminate(double axis, bool data)
        {
	        if (axis <= 0 || axis >= 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        bool[] ans = new bool[1];
	        ans[0] = data;
	        return ans;
        }
        /// <summary>
        /// A bool vector becomes a 1-by-n matrix below 1 or an n-by-1 matrix above 1.
        /// </summary>
        public static bool[,] Laminate(double axis, bool[] data)
        {
	        if (axis <= 0 || axis >= 2 || axis == 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        bool[,] ans = new bool[1,data.Length];
		        for (int i = 0; i < data.Length; i++) 
                {
			        ans[0,i] = data[i];
		        }
		        return ans;
	        }
	        else
            {
		        bool[,] ans = new bool[data.Length,1];
		        for (int i = 0; i < data.Length; i++) 
                {
			        ans[i,0] = data[i];
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// Two booleans become a two-element vector.
        /// </summary>
        public static bool[] Laminate(double axis, bool data1, bool data2)
        {
	        if (axis <= 0 || axis >= 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        bool[] ans = new bool[2];
	        ans[0] = data1;
	        ans[1] = data2;
	        return ans;
        }
        public static bool[,] Laminate(double axis, bool[] data1, bool[] data2)
        {
	        // Boolean vectors must match in length, and a mismatch throws the same exception as a
	        // bad axis.
	        if (axis <= 0 || axis >= 2 || axis == 1 || data1.Length != data2.Length)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        // Stacks the two vectors as rows.
		        bool[,] ans = new bool[2,data1.Length];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[0,i] = data1[i];
		        }
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[1,i] = data2[i];
		        }
		        return ans;
	        }
	        else
            {
		        // Places the two vectors as columns.
		        bool[,] ans = new bool[data1.Length,2];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[i,0] = data1[i];
		        }
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[i,1] = data2[i];
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// Repeats the boolean scalar across the vector's length, in the first position.
        /// </summary>
        public static bool[,] Laminate(double axis, bool data1, bool[] data2)
        {
	        if (axis <= 0 || axis >= 2 || axis == 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        bool[,] ans = new bool[2,data2.Length];
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[0,i] = data1;
			        ans[1,i] = data2[i];
		        }
		        return ans;
	        }
	        else{
		        bool[,] ans = new bool[data2.Length,2];
		        for (int i = 0; i < data2.Length; i++) 
                {
			        ans[i,0] = data1;
			        ans[i,1] = data2[i];
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// Vector first, repeated scalar second, in rows below 1 and columns above 1.
        /// </summary>
        public static bool[,] Laminate(double axis, bool[] data1, bool data2)
        {
	        if (axis <= 0 || axis >= 2 || axis == 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        bool[,] ans = new bool[2,data1.Length];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[0,i] = data1[i];
			        ans[1,i] = data2;
		        }
		        return ans;
	        }
	        else
            {
		        bool[,] ans = new bool[data1.Length,2];
		        for (int i = 0; i < data1.Length; i++) 
                {
			        ans[i,0] = data1[i];
			        ans[i,1] = data2;
		        }
		        return ans;
	        }
        }
        /// <summary>
        /// A string scalar becomes a one-element string array. The reference is stored, not copied.
        /// </summary>
        public static string[] Laminate(double axis, string data)
        {
	        if (axis <= 0 || axis >= 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        string[] ans = new string[1];
	        ans[0] = data;
	        return ans;
        }
        /// <summary>
        /// Only the single-vector string form is shown here, and it uses the same axis rules as the
        /// other vector overloads.
        /// </summary>
        public static string[,] Laminate(double axis, string[] data)
        {
	        if (axis <= 0 || axis >= 2 || axis == 1)
            {
		        throw new ArgumentOutOfRangeException("axis");
	        }
	        if (axis < 1)
            {
		        // Below 1 the strings fill one row.
		        string[,] ans = new string[1,data.Length];
		        for (int i = 0; i < data.Length; i++) 
                {
			        ans[0,i] = data[i];
		        }
		        return ans;
	        }
	        else
            {
		        // Above 1 they fill one column, one string per row.
		        string[,] ans = new string[data.Length,1];
		        for (int i = 0; i < data.Length; i++) 
                {
			        ans[i,0] = data[i];
		        }
		        return ans;
	        }
        }
    }
}
