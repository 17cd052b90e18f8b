/*
 * Sets ch_keygap, or 1.32 when the value is ch_missingvalue or NaN.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetKeyGap(double value) {
      if (value == ch_missingvalue || double.IsNaN(value)) {
         ch_keygap = 1.32;
      }
      else {
         ch_keygap = value;
      }
   }
}}
