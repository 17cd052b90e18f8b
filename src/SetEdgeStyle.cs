/*
 * Sets the colour, dash and width of edges. Partial overloads keep the current values and rebuild
 * a LineStyle from the stored dash id ch_edgeline.
 */
using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetEdgeStyle(Color lineColor, LineStyle lineStyle) { SetEdgeStyle(lineColor, lineStyle, ch_edgenib); }
   public void SetEdgeStyle(Color lineColor) { SetEdgeStyle(lineColor, new LineStyle(ch_edgeline), ch_edgenib); }
   public void SetEdgeStyle(LineStyle lineStyle) { SetEdgeStyle(ch_edgecolour, lineStyle, ch_edgenib); }
   public void SetEdgeStyle(double lineWidth) { SetEdgeStyle(ch_edgecolour, new LineStyle(ch_edgeline), lineWidth); }
   
   public void SetEdgeStyle(Color lineColor, LineStyle lineStyle, double lineWidth) {
      // DefineDash runs before any field is set, so if it throws, the edge style stays as it was.
      int dashId = DefineDash(lineStyle);
      ch_edgecolour = lineColor;
      ch_edgeline = dashId;
      ch_edgenib = lineWidth;
   }
}}
