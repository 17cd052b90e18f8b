/*
 * Sets the datum line's colour, dash and width, turning the LineStyle into a dash id with
 * DefineDash before any field changes.
 */
using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetDatumLineStyle(Color lineColor, LineStyle lineStyle, double lineWidth) {
      int dashId = DefineDash(lineStyle);
      ch_datumcolour = lineColor;
      ch_datumline = dashId;
      ch_datumnib = lineWidth;
   }
}}
