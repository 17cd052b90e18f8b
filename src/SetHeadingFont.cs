/*
 * Sets the heading font from a name, size, style and colour. Any of these that are missing are
 * taken from the current state: size and colour from ch_headingfontsize and ch_headingfontcolour,
 * and name and style from ch_headingfontid via FontNameFromId and FontStyleFromId. Only the
 * four-argument form writes fields. It passes the name and the style value modulo 4 to
 * ResolveFont, and keeps the style rounded down to a multiple of 4 as ch_headingfontdecor.
 */
using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetHeadingFont(string fontName) { SetHeadingFont(fontName, ch_headingfontsize, FontStyleFromId(ch_headingfontid), ch_headingfontcolour); }
   public void SetHeadingFont(double fontSize) { SetHeadingFont(FontNameFromId(ch_headingfontid), fontSize, FontStyleFromId(ch_headingfontid), ch_headingfontcolour); }
   public void SetHeadingFont(Color fontColor) { SetHeadingFont(FontNameFromId(ch_headingfontid), ch_headingfontsize, FontStyleFromId(ch_headingfontid), fontColor); }
   public void SetHeadingFont(FontStyle fontStyle) { SetHeadingFont(FontNameFromId(ch_headingfontid), ch_headingfontsize, fontStyle, ch_headingfontcolour); }
   public void SetHeadingFont(string fontName, double fontSize) { SetHeadingFont(fontName, fontSize, FontStyleFromId(ch_headingfontid), ch_headingfontcolour); }
   public void SetHeadingFont(string fontName, FontStyle fontStyle) { SetHeadingFont(fontName, ch_headingfontsize, fontStyle, ch_headingfontcolour); }
   public void SetHeadingFont(string fontName, Color fontColor) { SetHeadingFont(fontName, ch_headingfontsize, FontStyleFromId(ch_headingfontid), fontColor); }
   public void SetHeadingFont(FontStyle fontStyle, Color fontColor) { SetHeadingFont(FontNameFromId(ch_headingfontid), ch_headingfontsize, fontStyle, fontColor); }
   public void SetHeadingFont(double fontSize, Color fontColor) { SetHeadingFont(FontNameFromId(ch_headingfontid), fontSize, FontStyleFromId(ch_headingfontid), fontColor); }
   public void SetHeadingFont(string fontName, double fontSize, Color fontColor) { SetHeadingFont(fontName, fontSize, FontStyleFromId(ch_headingfontid), fontColor); }
   public void SetHeadingFont(string fontName, FontStyle fontStyle, Color fontColor) { SetHeadingFont(fontName, ch_headingfontsize, fontStyle, fontColor); }
   public void SetHeadingFont(string fontName, double fontSize, FontStyle fontStyle) { SetHeadingFont(fontName, fontSize, fontStyle, ch_headingfontcolour); }
   
   public void SetHeadingFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor) {
      int s0;
      s0 = (int)(fontStyle);
      // Bold|Italic|Underline is 7, which gives o = 4 * Floor(7 / 4) = 4 and Remainder(4, 7) = 3.
      // The font is resolved bold italic, with underline as decoration.
      int o = 4 * Floor(Divide(s0, 4));
      s0  = Remainder(4, s0);
      ch_headingfontid = ResolveFont(fontName, s0);
      ch_headingfontsize = fontSize;
      ch_headingfontdecor = o;
      ch_headingfontcolour = fontColor;
   }
}}
