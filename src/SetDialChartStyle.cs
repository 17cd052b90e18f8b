/*
 * Stores the dial chart flags as their integer value in ch_dialstyle.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetDialChartStyle(DialChartStyles flags) {
      ch_dialstyle = (int)(flags);
   }
}}
