using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetIIntercept(double position) {
      // A missing value or NaN clears the intercept to an empty array.
      if (position == ch_missingvalue || double.IsNaN(position)) {
         ch_iintercept = new double[0];
      }
      else {
         ch_iintercept = Ravel(position);
      }
   }
}}
