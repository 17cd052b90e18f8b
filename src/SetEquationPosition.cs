/*
 * Stores the given equation position in ch_equationindex unchanged.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetEquationPosition(int value) {
      ch_equationindex = value;
   }
}}
