/*
 * Sets ch_indexorigin, which falls back to 1 when given ch_missingvalue or NaN.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetIndexOrigin(double value) {
      if (value == ch_missingvalue || double.IsNaN(value)) {
         ch_indexorigin = 1;
      }
      else {
         ch_indexorigin = value;
      }
   }
}}
