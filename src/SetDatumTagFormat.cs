/*
 * Stores the format that numeric datum line tags are converted with.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetDatumTagFormat(string value) {
      ch_datumtagformat = value;
   }
}}
