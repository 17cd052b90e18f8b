/*
 * Stores the footnote text in ch_footnote as given.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetFootnote(string value) {
      ch_footnote = value;
   }
}}
