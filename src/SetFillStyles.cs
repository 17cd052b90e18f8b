using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetFillStyles(FillStyle fillStyle) {
      SetFillStyles(new FillStyle[]{fillStyle});
   }
   public void SetFillStyles(FillStyle[] fillStyles) {
      // Each fill style maps to one id, in the same order as the input.
      int[] tileids = new int[(fillStyles).Length];
      for (int i = 0; i < tileids.Length; i++) {
         // Type 64 marks a texture fill, which is registered as a tile; any other type is used as
         // its id directly.
         if (64 == fillStyles[i].filltype) {
            string definition = fillStyles[i].definition;
            Brush texture = fillStyles[i].texture;
            tileids[i] = PSB.DefineTile(0, texture, definition);
         }
         else {
            tileids[i] = fillStyles[i].filltype;
         }
      }
      ch_patterncycle = (int[])tileids.Clone();
      // The cycle and the working list are separate copies.
      ch_Patterns = (int[])ch_patterncycle.Clone();
   }
   /// <summary>
   /// The fill style's id: a texture fill (type 64) is registered as a tile, any other type is its
   /// own id.
   /// </summary>
   private int DefineTile(FillStyle fillStyle) {
      if (64 == fillStyle.filltype)
         return PSB.DefineTile(0, fillStyle.texture, fillStyle.definition);
      return fillStyle.filltype;
   }
}}
