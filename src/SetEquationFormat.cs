/*
 * Stores the equation format string in ch_equationformat as given.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetEquationFormat(string value) {
      ch_equationformat = value;
   }
}}
