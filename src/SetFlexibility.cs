/*
 * Sets ch_flexibility. A value equal to ch_missingvalue, or NaN, resets it to 3.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetFlexibility(double value) {
      if (value == ch_missingvalue || double.IsNaN(value)) {
         ch_flexibility = 3;
      }
      else {
         ch_flexibility = value;
      }
   }
}}
