/*
 * Sets ch_gap, reverting to 0.61803 when given ch_missingvalue or NaN.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetGap(double value) {
      if (value == ch_missingvalue || double.IsNaN(value)) {
         ch_gap = 0.61803;
      }
      else {
         ch_gap = value;
      }
   }
}}
