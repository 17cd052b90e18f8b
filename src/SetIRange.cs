/*
 * Sets ch_irange to empty, one value or two. An equal min and max collapse to one value, so
 * SetIRange(5, 5) matches SetIRange(5).
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetIRange(double max) {
      this.ch_irange = new double[]{max};
   }
   public void SetIRange() {
      ch_irange = new double[0];
   }
   public void SetIRange(double min, double max) {
      double[] _value = Join(min, max);
      if (EQReduce(_value)) {
         _value = Take(1, _value);
      }
      ch_irange = (double[])_value.Clone();
   }
}}
