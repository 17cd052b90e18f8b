/*
 * Sets ch_gutter, using 4 instead when given ch_missingvalue or NaN.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetGutter(double value) {
      if (value == ch_missingvalue || double.IsNaN(value)) {
         ch_gutter = 4;
      }
      else {
         ch_gutter = value;
      }
   }
}}
