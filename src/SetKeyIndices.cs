/*
 * Stores a copy of the key indices. One int is wrapped, and no argument clears the list.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetKeyIndices(int value) {
      SetKeyIndices(new int[]{value});
   }
   
   public void SetKeyIndices() {
      ch_keyindices = new int[0];
   }
   public void SetKeyIndices(int[] value) {
      ch_keyindices = (int[])value.Clone();
   }
}}
