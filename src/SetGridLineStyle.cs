/*
 * Sets the colour, dash and width of grid lines. Any of the three left out is kept from
 * ch_gridcolour, ch_gridline (rewrapped as a LineStyle) or ch_gridnib.
 */
using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetGridLineStyle(Color lineColor, LineStyle lineStyle) { SetGridLineStyle(lineColor, lineStyle, ch_gridnib); }
   public void SetGridLineStyle(Color lineColor) { SetGridLineStyle(lineColor, new LineStyle(ch_gridline), ch_gridnib); }
   public void SetGridLineStyle(LineStyle lineStyle) { SetGridLineStyle(ch_gridcolour, lineStyle, ch_gridnib); }
   public void SetGridLineStyle(double lineWidth) { SetGridLineStyle(ch_gridcolour, new LineStyle(ch_gridline), lineWidth); }
   
   public void SetGridLineStyle(Color lineColor, LineStyle lineStyle, double lineWidth) {
      // DefineDash is called first, so the three fields are only written once a dash id exists.
      int dashId = DefineDash(lineStyle);
      ch_gridcolour = lineColor;
      ch_gridline = dashId;
      ch_gridnib = lineWidth;
   }
}}
