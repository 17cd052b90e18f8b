/*
 * Stores the heading text in ch_heading as given.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetHeading(string value) {
      ch_heading = value;
   }
}}
