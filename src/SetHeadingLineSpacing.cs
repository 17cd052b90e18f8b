/*
 * Sets heading line spacing. A value equal to ch_missingvalue, or NaN, restores 1.2.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetHeadingLineSpacing(double value) {
      if (value == ch_missingvalue || double.IsNaN(value)) {
         ch_headinglinespacing = 1.2;
      }
      else {
         ch_headinglinespacing = value;
      }
   }
}}
