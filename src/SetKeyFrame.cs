/*
 * Turns left, top, width and height into {left, bottom, right, top}. For example, 10, 80, 30, 20
 * gives {10, 60, 40, 80}.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetKeyFrame(double left, double top, double width, double height) {
      double[] _keyframe = Join(left, Join(top - height, Join(left + width, top)));
      ch_keyframe = (double[])_keyframe.Clone();
   }
}}
