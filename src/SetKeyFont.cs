/*
 * Sets the key font. The partial overloads fill the missing name, size, style or colour from the
 * current key font settings and call the four-argument form. That form sends the name and the
 * style's low two flags to ResolveFont, giving ch_keyfontid. It keeps the style rounded down to a
 * multiple of 4 as ch_keyfontdecor.
 */
using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetKeyFont(string fontName) { SetKeyFont(fontName, ch_keyfontsize, FontStyleFromId(ch_keyfontid), ch_keyfontcolour); }
   public void SetKeyFont(double fontSize) { SetKeyFont(FontNameFromId(ch_keyfontid), fontSize, FontStyleFromId(ch_keyfontid), ch_keyfontcolour); }
   public void SetKeyFont(Color fontColor) { SetKeyFont(FontNameFromId(ch_keyfontid), ch_keyfontsize, FontStyleFromId(ch_keyfontid), fontColor); }
   public void SetKeyFont(FontStyle fontStyle) { SetKeyFont(FontNameFromId(ch_keyfontid), ch_keyfontsize, fontStyle, ch_keyfontcolour); }
   public void SetKeyFont(string fontName, double fontSize) { SetKeyFont(fontName, fontSize, FontStyleFromId(ch_keyfontid), ch_keyfontcolour); }
   public void SetKeyFont(string fontName, FontStyle fontStyle) { SetKeyFont(fontName, ch_keyfontsize, fontStyle, ch_keyfontcolour); }
   public void SetKeyFont(string fontName, Color fontColor) { SetKeyFont(fontName, ch_keyfontsize, FontStyleFromId(ch_keyfontid), fontColor); }
   public void SetKeyFont(FontStyle fontStyle, Color fontColor) { SetKeyFont(FontNameFromId(ch_keyfontid), ch_keyfontsize, fontStyle, fontColor); }
   public void SetKeyFont(double fontSize, Color fontColor) { SetKeyFont(FontNameFromId(ch_keyfontid), fontSize, FontStyleFromId(ch_keyfontid), fontColor); }
   public void SetKeyFont(string fontName, double fontSize, Color fontColor) { SetKeyFont(fontName, fontSize, FontStyleFromId(ch_keyfontid), fontColor); }
   public void SetKeyFont(string fontName, FontStyle fontStyle, Color fontColor) { SetKeyFont(fontName, ch_keyfontsize, fontStyle, fontColor); }
   public void SetKeyFont(string fontName, double fontSize, FontStyle fontStyle) { SetKeyFont(fontName, fontSize, fontStyle, ch_keyfontcolour); }
   
   public void SetKeyFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor) {
      int s0;
      s0 = (int)(fontStyle);
      // Strikeout|Bold is 9, so o = 4 * Floor(9 / 4) = 8 and Remainder(4, 9) = 1. Bold reaches
      // ResolveFont, and strikeout goes into the decor field.
      int o = 4 * Floor(Divide(s0, 4));
      s0  = Remainder(4, s0);
      ch_keyfontid = ResolveFont(fontName, s0);
      ch_keyfontsize = fontSize;
      ch_keyfontdecor = o;
      ch_keyfontcolour = fontColor;
   }
}}
