/*
 * Stores the format that SetKeyText applies to numeric key text.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetKeyFormat(string value) {
      ch_keyformat = value;
   }
}}
