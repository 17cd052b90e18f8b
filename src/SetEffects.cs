/*
 * Turns effect names into ids with DefineEffect, appended in order, and stores them as two
 * separate arrays.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetEffects(string effect) {
      SetEffects(new string[]{effect});
   }
   public void SetEffects(string[] effects) {
      var effectids = new int[0];
      foreach (var effect in effects) {
         effectids = Join(effectids, DefineEffect(0, effect));
      }
      // Each field gets its own clone, so a later change to one array does not show in the other.
      ch_effectcycle = (int[])effectids.Clone();
      ch_Effects = (int[])ch_effectcycle.Clone();
   }
}}
