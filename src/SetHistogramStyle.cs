/*
 * Stores the histogram style flags as their integer value in ch_histogramstyle.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   private void SetHistogramStyle(HistogramStyles flags) {
      ch_histogramstyle = (int)(flags);
   }
}}
