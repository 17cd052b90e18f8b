/*
 * Reduces numeric input to its minimum and maximum in ch_idatarange. Nested input is flattened
 * with Enlist and ints are promoted to double first.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetIDataRange(double value) {
      SetIDataRange(new double[]{value});
   }
   public void SetIDataRange(int[] value) {
      SetIDataRange(Promote(value));
   }
   public void SetIDataRange(double[][] valueset) {
      SetIDataRange(Enlist(valueset));
   }
   public void SetIDataRange(int[][] valueset) {
      SetIDataRange(Promote(Enlist(valueset)));
   }
   public void SetIDataRange(double[] value) {
      // An empty input stays empty. {5, 2, 9} becomes {2, 9}, and a single 3 becomes {3, 3}.
      if (!IsEmpty(value)) {
         value = Join(MinReduce(value), MaxReduce(value));
      }
      ch_idatarange = (double[])value.Clone();
   }
}}
