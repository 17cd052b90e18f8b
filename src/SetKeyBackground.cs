/*
 * Sets the key's fill colour, fill style and edge width. The style becomes an id via DefineTile,
 * where a texture fill (type 64) is registered as a tile and other types are their own id. Omitted
 * parts keep ch_keycolour, ch_keypattern or ch_keynib.
 */
using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetKeyBackground(Color fillColor, FillStyle fillStyle) { SetKeyBackground(fillColor, fillStyle, ch_keynib); }
   public void SetKeyBackground(Color fillColor) { SetKeyBackground(fillColor, new FillStyle(ch_keypattern), ch_keynib); }
   public void SetKeyBackground(FillStyle fillStyle) { SetKeyBackground(ch_keycolour, fillStyle, ch_keynib); }
   public void SetKeyBackground(double edgeWidth) { SetKeyBackground(ch_keycolour, new FillStyle(ch_keypattern), edgeWidth); }
   
   public void SetKeyBackground(Color fillColor, FillStyle fillStyle, double edgeWidth) {
      // The tile is defined first, so the three key fields change together or not at all.
      int tileId = DefineTile(fillStyle);
      ch_keycolour = fillColor;
      ch_keypattern = tileId;
      ch_keynib = edgeWidth;
   }
}}
