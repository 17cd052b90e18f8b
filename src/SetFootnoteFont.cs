/*
 * Sets the footnote font. Every partial overload passes its arguments to the four-argument
 * SetFootnoteFont. Gaps are filled from ch_footnotefontsize and ch_footnotefontcolour, and from
 * the name and style that FontNameFromId and FontStyleFromId report for the current
 * ch_footnotefontid. The four-argument form splits the FontStyle value in two: the part below 4 is
 * resolved with the name into ch_footnotefontid, and the multiple of 4 above it is stored as
 * ch_footnotefontdecor.
 */
using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetFootnoteFont(string fontName) { SetFootnoteFont(fontName, ch_footnotefontsize, FontStyleFromId(ch_footnotefontid), ch_footnotefontcolour); }
   public void SetFootnoteFont(double fontSize) { SetFootnoteFont(FontNameFromId(ch_footnotefontid), fontSize, FontStyleFromId(ch_footnotefontid), ch_footnotefontcolour); }
   public void SetFootnoteFont(Color fontColor) { SetFootnoteFont(FontNameFromId(ch_footnotefontid), ch_footnotefontsize, FontStyleFromId(ch_footnotefontid), fontColor); }
   public void SetFootnoteFont(FontStyle fontStyle) { SetFootnoteFont(FontNameFromId(ch_footnotefontid), ch_footnotefontsize, fontStyle, ch_footnotefontcolour); }
   public void SetFootnoteFont(string fontName, double fontSize) { SetFootnoteFont(fontName, fontSize, FontStyleFromId(ch_footnotefontid), ch_footnotefontcolour); }
   public void SetFootnoteFont(string fontName, FontStyle fontStyle) { SetFootnoteFont(fontName, ch_footnotefontsize, fontStyle, ch_footnotefontcolour); }
   public void SetFootnoteFont(string fontName, Color fontColor) { SetFootnoteFont(fontName, ch_footnotefontsize, FontStyleFromId(ch_footnotefontid), fontColor); }
   public void SetFootnoteFont(FontStyle fontStyle, Color fontColor) { SetFootnoteFont(FontNameFromId(ch_footnotefontid), ch_footnotefontsize, fontStyle, fontColor); }
   public void SetFootnoteFont(double fontSize, Color fontColor) { SetFootnoteFont(FontNameFromId(ch_footnotefontid), fontSize, FontStyleFromId(ch_footnotefontid), fontColor); }
   public void SetFootnoteFont(string fontName, double fontSize, Color fontColor) { SetFootnoteFont(fontName, fontSize, FontStyleFromId(ch_footnotefontid), fontColor); }
   public void SetFootnoteFont(string fontName, FontStyle fontStyle, Color fontColor) { SetFootnoteFont(fontName, ch_footnotefontsize, fontStyle, fontColor); }
   public void SetFootnoteFont(string fontName, double fontSize, FontStyle fontStyle) { SetFootnoteFont(fontName, fontSize, fontStyle, ch_footnotefontcolour); }
   
   public void SetFootnoteFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor) {
      int s0;
      s0 = (int)(fontStyle);
      // Italic|Strikeout is 2 + 8 = 10. That gives o = 4 * Floor(10 / 4) = 8 and Remainder(4, 10)
      // = 2, so ResolveFont sees italic and strikeout goes into the decor field.
      int o = 4 * Floor(Divide(s0, 4));
      s0  = Remainder(4, s0);
      ch_footnotefontid = ResolveFont(fontName, s0);
      ch_footnotefontsize = fontSize;
      ch_footnotefontdecor = o;
      ch_footnotefontcolour = fontColor;
   }
}}
