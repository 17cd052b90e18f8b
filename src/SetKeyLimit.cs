/*
 * Stores the given key limit unchanged in ch_keylimit.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetKeyLimit(int value) {
      ch_keylimit = value;
   }
}}
