using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetILabelFont(string fontName) { SetILabelFont(fontName, ch_ilabelfontsize, FontStyleFromId(ch_ilabelfontid), ch_ilabelfontcolour); }
   public void SetILabelFont(double fontSize) { SetILabelFont(FontNameFromId(ch_ilabelfontid), fontSize, FontStyleFromId(ch_ilabelfontid), ch_ilabelfontcolour); }
   public void SetILabelFont(Color fontColor) { SetILabelFont(FontNameFromId(ch_ilabelfontid), ch_ilabelfontsize, FontStyleFromId(ch_ilabelfontid), fontColor); }
   public void SetILabelFont(FontStyle fontStyle) { SetILabelFont(FontNameFromId(ch_ilabelfontid), ch_ilabelfontsize, fontStyle, ch_ilabelfontcolour); }
   public void SetILabelFont(string fontName, double fontSize) { SetILabelFont(fontName, fontSize, FontStyleFromId(ch_ilabelfontid), ch_ilabelfontcolour); }
   public void SetILabelFont(string fontName, FontStyle fontStyle) { SetILabelFont(fontName, ch_ilabelfontsize, fontStyle, ch_ilabelfontcolour); }
   public void SetILabelFont(string fontName, Color fontColor) { SetILabelFont(fontName, ch_ilabelfontsize, FontStyleFromId(ch_ilabelfontid), fontColor); }
   public void SetILabelFont(FontStyle fontStyle, Color fontColor) { SetILabelFont(FontNameFromId(ch_ilabelfontid), ch_ilabelfontsize, fontStyle, fontColor); }
   public void SetILabelFont(double fontSize, Color fontColor) { SetILabelFont(FontNameFromId(ch_ilabelfontid), fontSize, FontStyleFromId(ch_ilabelfontid), fontColor); }
   public void SetILabelFont(string fontName, double fontSize, Color fontColor) { SetILabelFont(fontName, fontSize, FontStyleFromId(ch_ilabelfontid), fontColor); }
   public void SetILabelFont(string fontName, FontStyle fontStyle, Color fontColor) { SetILabelFont(fontName, ch_ilabelfontsize, fontStyle, fontColor); }
   public void SetILabelFont(string fontName, double fontSize, FontStyle fontStyle) { SetILabelFont(fontName, fontSize, fontStyle, ch_ilabelfontcolour); }
   
   public void SetILabelFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor) {
      int s0;
      s0 = (int)(fontStyle);
      // Underline alone is 4: o = 4 * Floor(4 / 4) = 4 and Remainder(4, 4) = 0, so a regular face
      // is resolved and underline is carried as decor.
      int o = 4 * Floor(Divide(s0, 4));
      s0  = Remainder(4, s0);
      ch_ilabelfontid = ResolveFont(fontName, s0);
      ch_ilabelfontsize = fontSize;
      ch_ilabelfontdecor = o;
      ch_ilabelfontcolour = fontColor;
   }
}}
