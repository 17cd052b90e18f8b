/*
 * Sets key line spacing, restoring 1.1 when given ch_missingvalue or NaN.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetKeyLineSpacing(double value) {
      if (value == ch_missingvalue || double.IsNaN(value)) {
         ch_keylinespacing = 1.1;
      }
      else {
         ch_keylinespacing = value;
      }
   }
}}
