using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetILabels(string item) {
      SetILabels(new string[]{item});
   }
   /// <summary>
   /// A copy is stored, so later changes by the caller do not reach the chart.
   /// </summary>
   public void SetILabels(string[] value) {
      ch_ilabels = (string[])value.Clone();
   }
}}
