/*
 * Sets the frame's fill colour, fill style and edge width. The fill style becomes an id through
 * DefineTile, which registers a texture fill (type 64) as a tile. Partial overloads keep the
 * current values, wrapping ch_framepattern in a new FillStyle.
 */
using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetFrameBackground(Color fillColor, FillStyle fillStyle) { SetFrameBackground(fillColor, fillStyle, ch_framenib); }
   public void SetFrameBackground(Color fillColor) { SetFrameBackground(fillColor, new FillStyle(ch_framepattern), ch_framenib); }
   public void SetFrameBackground(FillStyle fillStyle) { SetFrameBackground(ch_framecolour, fillStyle, ch_framenib); }
   public void SetFrameBackground(double edgeWidth) { SetFrameBackground(ch_framecolour, new FillStyle(ch_framepattern), edgeWidth); }
   
   public void SetFrameBackground(Color fillColor, FillStyle fillStyle, double edgeWidth) {
      // The tile id is worked out before any field changes, so if it fails, the frame settings
      // stay as they were.
      int tileId = DefineTile(fillStyle);
      ch_framecolour = fillColor;
      ch_framepattern = tileId;
      ch_framenib = edgeWidth;
   }
}}
