/*
 * Sets ch_groupgap, falling back to 1.61803 when the value is ch_missingvalue or NaN.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetGroupGap(double value) {
      if (value == ch_missingvalue || double.IsNaN(value)) {
         ch_groupgap = 1.61803;
      }
      else {
         ch_groupgap = value;
      }
   }
}}
