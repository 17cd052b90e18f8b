/*
 * Provides static vector helpers over int and double arrays, mostly passing straight to
 * SharpArrays, sometimes with the argument order swapped. A few results are built here: Difference
 * through MinusPaired, MovingAverage and MovingTotal through PlusWindowedReduce, ExponentialSmooth
 * as a normalised weighted sum over a padded series, and Range by picking a direction. The
 * windowed helpers pad the front of their result so it is as long as the input. No state is shared
 * between calls.
 */
namespace Garvirel {
	using System;
	
	public sealed class VectorMath {
		/// <summary>
		/// Puts 0 in front of the n-1 neighbour differences so the result keeps the input length;
		/// for example [3,5,9] gives [0,2,4].
		/// </summary>
		public static double[] Difference(double[] vector) {
			return SharpArrays.Join(0, MinusPaired(-2, vector));
		}
		public static int[] Difference(int[] vector) {
			return SharpArrays.Join(0, MinusPaired(-2, vector));
		}
		/// <summary>
		/// The result is one element shorter than data; neighbours are always subtracted, and
		/// window is used only in the length check.
		/// </summary>
		private static int[] MinusPaired(int window, int[] data) {
			if (window > data.Length + 1) {
				throw new Exception("Window is wider than data array!");
			}
			int[] data2 = new int[data.Length - 1];
			for (int i = 0; i < data2.Length; i++) {
				data2[i] = data[i + 1] - data[i];
			}
			return data2;
		}
		private static double[] MinusPaired(int window, double[] data) {
			if (window > data.Length + 1) {
				throw new Exception("Window is wider than data array!");
			}
			double[] data2 = new double[data.Length - 1];
			for (int i = 0; i < data2.Length; i++) {
				data2[i] = data[i + 1] - data[i];
			}
			return data2;
		}
		public static double[] Divide(double[] v1, double v2) {
			return SharpArrays.Divide(v1, v2);
		}
		public static double[] Divide(double v1, double[] v2) {
			return SharpArrays.Divide(v1, v2);
		}
		public static double[] Divide(int[] v1, int v2) {
			return SharpArrays.Divide(v1, v2);
		}
		public static double[] Divide(int v1, int[] v2) {
			return SharpArrays.Divide(v1, v2);
		}
		public static double[] Divide(int[] v1, double v2) {
			return SharpArrays.Divide(v1, v2);
		}
		public static double[] Divide(double v1, int[] v2) {
			return SharpArrays.Divide(v1, v2);
		}
		public static double[] Divide(double[] v1, double[] v2) {
			return SharpArrays.Divide(v1, v2);
		}
		public static double[] Divide(int[] v1, int[] v2) {
			return SharpArrays.Divide(v1, v2);
		}
		/// <summary>
		/// Swaps the arguments into the count-first order that SharpArrays expects.
		/// </summary>
		public static double[] Drop(double[] existing, int count) {
			return SharpArrays.Drop(count, existing);
		}
		public static int[] Drop(int[] existing, int count) {
			return SharpArrays.Drop(count, existing);
		}
		/// <summary>
		/// Uses a default smoothing constant of 0.7.
		/// </summary>
		public static double[] ExponentialSmooth(double[] vector) {
			return ExponentialSmooth(vector, .7D);
		}
		public static double[] ExponentialSmooth(int[] vector) {
			return ExponentialSmooth(SharpArrays.Promote(vector), .7D);
		}
		public static double[] ExponentialSmooth(int[] vector, double alpha) {
			return ExponentialSmooth(SharpArrays.Promote(vector), alpha);
		}
		/// <summary>
		/// Smooths a series with weights alpha^k, normalised so that each output is a weighted mean
		/// of the current value and the values before it.
		/// </summary>
		public static double[] ExponentialSmooth(double[] vector, double alpha) {
			// Rejects alpha outside (0, 1); the clamp below then raises anything under 0.25 to
			// 0.25.
			if (alpha <= 0d || alpha >= 1) {
				throw new ArgumentException("Smoothing constant must lie between zero and one");
			}
			int warmup = 20;
			// J value : alpha=:.25>.|alpha
			alpha = SharpArrays.Max(.25D, SharpArrays.Min(1, alpha));
			// Puts 20 copies of the first value in front so the early outputs have a steady
			// history; these rows are removed again at the end.
			vector = SharpArrays.Join(SharpArrays.Reshape(warmup, SharpArrays.First(vector)), vector);
			int len = vector.Length;
			int warmed;
			int[] rrng;
			{
				// Number of weights is floor(log of 0.05 in base alpha). Example: alpha 0.7 gives
				// floor(8.4) = 8 weights, 1, 0.7, 0.49 and so on.
				double[] raisedAlpha = SharpArrays.Power(alpha, SharpArrays.Range(SharpArrays.Floor(SharpArrays.Logarithm(alpha, .05D))));
				warmed = raisedAlpha.Length;
				// Works on the reversed series, so rotating it forward by k lines each position up
				// with the value k steps earlier.
				double[] pre = SharpArrays.Take(len + warmed, SharpArrays.Reverse(vector));
				
				double[] sumA = SharpArrays.Reshape(len, 0d);
				double[] sumB = SharpArrays.Reshape(len, 0d);
				rrng = SharpArrays.Reverse(SharpArrays.Range(len));
				// Each pass adds one lag: sumA collects weighted values, and sumB collects the
				// same weight only where the series is long enough at that position.
				for (int pwr = 1; pwr <= warmed; pwr++) {
					sumA = SharpArrays.Plus(sumA, SharpArrays.Times(raisedAlpha[pwr - 1], SharpArrays.Take(len, SharpArrays.Rotate(pwr - 1, pre))));
					sumB = SharpArrays.Plus(sumB, SharpArrays.Times(raisedAlpha[pwr - 1], SharpArrays.LE(pwr, rrng)));
				}
				// Dividing by sumB normalises the weights; with alpha 0.7 there are 8 weights,
				// fewer than the 20 warm-up rows, so a constant series of 5 comes out as 5
				// everywhere.
				sumA = SharpArrays.Drop(warmup, SharpArrays.Reverse(SharpArrays.Divide(sumA, sumB)));
				return sumA;
			}
		}
		public static double Max(double[] vector) {
			return SharpArrays.MaxReduce(vector);
		}
		public static int Max(int[] vector) {
			return SharpArrays.MaxReduce(vector);
		}
		public static double Min(double[] vector) {
			return SharpArrays.MinReduce(vector);
		}
		public static int Min(int[] vector) {
			return SharpArrays.MinReduce(vector);
		}
		/// <summary>
		/// Pads the front with zeros by default.
		/// </summary>
		public static double[] MovingAverage(int[] vector, int window) {
			return MovingAverage(vector, window, 0d);
		}
		public static double[] MovingAverage(double[] vector, int window) {
			return MovingAverage(vector, window, 0d);
		}
		/// <summary>
		/// Window sums divided by the window, after window-1 padding values; for example [2,4,6,8]
		/// with window 2 gives [0,3,5,7].
		/// </summary>
		public static double[] MovingAverage(double[] vector, int window, double padding) {
			// properly implemented by SharpArrays
			return SharpArrays.Join(SharpArrays.Reshape(window - 1, padding), SharpArrays.Divide(PlusWindowedReduce(window, vector), window));
		}
		public static double[] MovingAverage(int[] vector, int window, double padding) {
			// properly implemented by SharpArrays
			return SharpArrays.Join(SharpArrays.Reshape(window - 1, padding), SharpArrays.Divide(PlusWindowedReduce(window, vector), window));
		}
		/// <summary>
		/// Returns n-window+1 window sums; a window of n+1 gives an empty result and anything wider
		/// throws.
		/// </summary>
		private static int[] PlusWindowedReduce(int window, int[] data) {
			if (window > data.Length + 1) {
				throw new Exception("Window is wider than data array!");
			}
			int[] answer;
			int[] chunk;
			// A negative window uses its size and fills the chunk in reverse order, which does not
			// change the sum.
			if (window < 0) {
				window = -window;
				chunk = new int[window];
				answer = new int[1 + data.Length - window];
				for (int i = 0; i < answer.Length; i++) {
					int temp = chunk.Length - 1;
					for (int j = 0; j < chunk.Length; j++) {
						chunk[temp - j] = data[i + j];
					}
					answer[i] = SharpArrays.PlusReduce(chunk);
				}
			}
			else {
				chunk = new int[window];
				answer = new int[1 + data.Length - window];
				for (int i = 0; i < answer.Length; i++) {
					for (int j = 0; j < chunk.Length; j++) {
						chunk[j] = data[i + j];
					}
					answer[i] = SharpArrays.PlusReduce(chunk);
				}
			}
			return answer;
		}
		private static double[] PlusWindowedReduce(int window, double[] data) {
			if (window > data.Length + 1) {
				throw new Exception("Window is wider than data array!");
			}
			double[] answer;
			double[] chunk;
			if (window < 0) {
				window = -window;
				chunk = new double[window];
				answer = new double[1 + data.Length - window];
				for (int i = 0; i < answer.Length; i++) {
					int temp = chunk.Length - 1;
					for (int j = 0; j < chunk.Length; j++) {
						chunk[temp - j] = data[i + j];
					}
					answer[i] = SharpArrays.PlusReduce(chunk);
				}
			}
			else {
				chunk = new double[window];
				answer = new double[1 + data.Length - window];
				for (int i = 0; i < answer.Length; i++) {
					for (int j = 0; j < chunk.Length; j++) {
						chunk[j] = data[i + j];
					}
					answer[i] = SharpArrays.PlusReduce(chunk);
				}
			}
			return answer;
		}
		/// <summary>
		/// Same as MovingAverage without the division; for example [2,4,6,8] with window 2 gives
		/// [0,6,10,14].
		/// </summary>
		public static int[] MovingTotal(int[] vector, int window) {
			return MovingTotal(vector, window, 0);
		}
		public static double[] MovingTotal(double[] vector, int window) {
			return MovingTotal(vector, window, 0);
		}
		public static double[] MovingTotal(double[] vector, int window, int padding) {
			// properly implemented by SharpArrays
			return SharpArrays.Join(SharpArrays.Reshape(window - 1, padding), PlusWindowedReduce(window, vector));
		}
		public static int[] MovingTotal(int[] vector, int window, int padding) {
			// properly implemented by SharpArrays
			return SharpArrays.Join(SharpArrays.Reshape(window - 1, padding), PlusWindowedReduce(window, vector));
		}
		public static double[] Multiply(double[] v1, double v2) {
			return SharpArrays.Times(v1, v2);
		}
		public static double[] Multiply(double v1, double[] v2) {
			return SharpArrays.Times(v1, v2);
		}
		public static int[] Multiply(int[] v1, int v2) {
			return SharpArrays.Times(v1, v2);
		}
		public static int[] Multiply(int v1, int[] v2) {
			return SharpArrays.Times(v1, v2);
		}
		public static double[] Multiply(int[] v1, double v2) {
			return SharpArrays.Times(v1, v2);
		}
		public static double[] Multiply(double v1, int[] v2) {
			return SharpArrays.Times(v1, v2);
		}
		public static double[] Multiply(double[] v1, double[] v2) {
			return SharpArrays.Times(v1, v2);
		}
		public static int[] Multiply(int[] v1, int[] v2) {
			return SharpArrays.Times(v1, v2);
		}
		public static double[] Negate(double[] vector) {
			return SharpArrays.Negate(vector);
		}
		public static int[] Negate(int[] vector) {
			return SharpArrays.Negate(vector);
		}
		public static double[] Pow(double[] vector, double power) {
			return SharpArrays.Power(vector, power);
		}
		public static double[] Pow(int[] vector, double power) {
			return SharpArrays.Power(vector, power);
		}
		/// <summary>
		/// The sign of to-from picks an ascending run, a descending run, or a single element
		/// holding to when the ends are equal.
		/// </summary>
		public static int[] Range(int from, int to) {
			int[] run;
			switch (SharpArrays.Signum(to - from)) {
			case 0:
				run = SharpArrays.Ravel(to);
				break;
			case 1:
				run = SharpArrays.Plus(from - 1, SharpArrays.Range(to - from + 1));
				break;
			case -1:
				run = SharpArrays.Minus(from + 1, SharpArrays.Range(from - to + 1));
				break;
			default:
				run = new int[0];
				break;
			}
			return run;
		}
		public static double[] Reciprocal(double[] vector) {
			return SharpArrays.Reciprocal(vector);
		}
		public static double[] Reciprocal(int[] vector) {
			return SharpArrays.Reciprocal(vector);
		}
		/// <summary>
		/// Returns each position's maximum so far, by way of SharpArrays.MaxScan.
		/// </summary>
		public static double[] RunningMax(double[] vector) {
			return SharpArrays.MaxScan(vector);
		}
		public static int[] RunningMax(int[] vector) {
			return SharpArrays.MaxScan(vector);
		}
		public static double[] RunningMin(double[] vector) {
			return SharpArrays.MinScan(vector);
		}
		public static int[] RunningMin(int[] vector) {
			return SharpArrays.MinScan(vector);
		}
		public static double[] RunningTotal(double[] vector) {
			return SharpArrays.SumScan(vector);
		}
		public static int[] RunningTotal(int[] vector) {
			return SharpArrays.SumScan(vector);
		}
		/// <summary>
		/// Takes square roots as powers of 0.5.
		/// </summary>
		public static double[] Sqrt(double[] vector) {
			return SharpArrays.Power(vector, .5D);
		}
		public static double[] Sqrt(int[] vector) {
			return SharpArrays.Power(vector, .5D);
		}
		public static double[] Subtract(double v1, double[] v2) {
			return SharpArrays.Minus(v1, v2);
		}
		public static double[] Subtract(double[] v1, double v2) {
			return SharpArrays.Minus(v1, v2);
		}
		public static int[] Subtract(int v1, int[] v2) {
			return SharpArrays.Minus(v1, v2);
		}
		public static int[] Subtract(int[] v1, int v2) {
			return SharpArrays.Minus(v1, v2);
		}
		public static double[] Subtract(int[] v1, double v2) {
			return SharpArrays.Minus(v1, v2);
		}
		public static double[] Subtract(double v1, int[] v2) {
			return SharpArrays.Minus(v1, v2);
		}
		public static double[] Subtract(double[] v1, double[] v2) {
			return SharpArrays.Minus(v1, v2);
		}
		public static int[] Subtract(int[] v1, int[] v2) {
			return SharpArrays.Minus(v1, v2);
		}
		public static double[] Sum(double v1, double[] v2) {
			return SharpArrays.Plus(v1, v2);
		}
		public static double[] Sum(double[] v1, double v2) {
			return SharpArrays.Plus(v1, v2);
		}
		public static int[] Sum(int v1, int[] v2) {
			return SharpArrays.Plus(v1, v2);
		}
		public static int[] Sum(int[] v1, int v2) {
			return SharpArrays.Plus(v1, v2);
		}
		public static double[] Sum(int[] v1, double v2) {
			return SharpArrays.Plus(v1, v2);
		}
		public static double[] Sum(double v1, int[] v2) {
			return SharpArrays.Plus(v1, v2);
		}
		public static double[] Sum(double[] v1, double[] v2) {
			return SharpArrays.Plus(v1, v2);
		}
		public static int[] Sum(int[] v1, int[] v2) {
			return SharpArrays.Plus(v1, v2);
		}
		/// <summary>
		/// Negates count so that SharpArrays.Take takes from the end.
		/// </summary>
		public static double[] Tail(double[] existing, int count) {
			return SharpArrays.Take(-count, existing);
		}
		public static int[] Tail(int[] existing, int count) {
			return SharpArrays.Take(-count, existing);
		}
		public static double[] Take(double[] existing, int count) {
			return SharpArrays.Take(count, existing);
		}
		public static int[] Take(int[] existing, int count) {
			return SharpArrays.Take(count, existing);
		}
		public static double Total(double[] vector) {
			return SharpArrays.PlusReduce(vector);
		}
		public static int Total(int[] vector) {
			return SharpArrays.PlusReduce(vector);
		}
	}
}
