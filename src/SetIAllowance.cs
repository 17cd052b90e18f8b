/*
 * Sets ch_iallowance. ch_missingvalue or NaN resets it to the default 0.8.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetIAllowance(double value) {
      if (value == ch_missingvalue || double.IsNaN(value)) {
         ch_iallowance = 0.8;
      }
      else {
         ch_iallowance = value;
      }
   }
}}
