using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetITickMarks(double value) {
      SetITickMarks(new double[]{value});
   }
   public void SetITickMarks(int[] value) {
      SetITickMarks(Promote(value));
   }
   /// <summary>
   /// An empty array is the no-ticks form.
   /// </summary>
   public void SetITickMarks() {
      ch_itick = new double[0];
   }
   public void SetITickMarks(double[] value) {
      // A copy is stored, so later changes by the caller do not reach the chart.
      ch_itick = (double[])value.Clone();
   }
}}
