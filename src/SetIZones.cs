using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetIZones(Zone value) {
      SetIZones(new Zone[]{value});
   }
   public void SetIZones(Zone[] value) {
      // Only the array is copied, not the Zone items in it.
      ch_izones = (Zone[])value.Clone();
   }
}}
