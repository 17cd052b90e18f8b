/*
 * Stores the heading nudge as the two-element array {nudgeX, nudgeY}, x first.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetHeadingNudge(double nudgeX, double nudgeY) {
      ch_headingnudge = Join(nudgeX, nudgeY);
   }
}}
