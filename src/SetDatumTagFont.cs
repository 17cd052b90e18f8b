/*
 * Sets the font used for datum tags. Each partial overload forwards to the four-argument form.
 * Size and colour the caller leaves out come from ch_datumfontsize and ch_datumfontcolour. A
 * missing name or style is read back from the current ch_datumfontid through FontNameFromId and
 * FontStyleFromId. The full form splits the style: the low part goes with the name to ResolveFont,
 * which gives the stored font id, and the rest is kept as ch_datumfontdecor.
 */
using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   public void SetDatumTagFont(string fontName) { SetDatumTagFont(fontName, ch_datumfontsize, FontStyleFromId(ch_datumfontid), ch_datumfontcolour); }
   public void SetDatumTagFont(double fontSize) { SetDatumTagFont(FontNameFromId(ch_datumfontid), fontSize, FontStyleFromId(ch_datumfontid), ch_datumfontcolour); }
   public void SetDatumTagFont(Color fontColor) { SetDatumTagFont(FontNameFromId(ch_datumfontid), ch_datumfontsize, FontStyleFromId(ch_datumfontid), fontColor); }
   public void SetDatumTagFont(FontStyle fontStyle) { SetDatumTagFont(FontNameFromId(ch_datumfontid), ch_datumfontsize, fontStyle, ch_datumfontcolour); }
   public void SetDatumTagFont(string fontName, double fontSize) { SetDatumTagFont(fontName, fontSize, FontStyleFromId(ch_datumfontid), ch_datumfontcolour); }
   public void SetDatumTagFont(string fontName, FontStyle fontStyle) { SetDatumTagFont(fontName, ch_datumfontsize, fontStyle, ch_datumfontcolour); }
   public void SetDatumTagFont(string fontName, Color fontColor) { SetDatumTagFont(fontName, ch_datumfontsize, FontStyleFromId(ch_datumfontid), fontColor); }
   public void SetDatumTagFont(FontStyle fontStyle, Color fontColor) { SetDatumTagFont(FontNameFromId(ch_datumfontid), ch_datumfontsize, fontStyle, fontColor); }
   public void SetDatumTagFont(double fontSize, Color fontColor) { SetDatumTagFont(FontNameFromId(ch_datumfontid), fontSize, FontStyleFromId(ch_datumfontid), fontColor); }
   public void SetDatumTagFont(string fontName, double fontSize, Color fontColor) { SetDatumTagFont(fontName, fontSize, FontStyleFromId(ch_datumfontid), fontColor); }
   public void SetDatumTagFont(string fontName, FontStyle fontStyle, Color fontColor) { SetDatumTagFont(fontName, ch_datumfontsize, fontStyle, fontColor); }
   public void SetDatumTagFont(string fontName, double fontSize, FontStyle fontStyle) { SetDatumTagFont(fontName, fontSize, fontStyle, ch_datumfontcolour); }
   
   public void SetDatumTagFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor) {
      int s0;
      s0 = (int)(fontStyle);
      // In System.Drawing.FontStyle, Bold is 1, Italic 2, Underline 4 and Strikeout 8. So
      // Bold|Underline = 5 gives o = 4 * Floor(5 / 4) = 4 and Remainder(4, 5) = 1: the face
      // resolves as bold, and the underline is kept as decoration.
      int o = 4 * Floor(Divide(s0, 4));
      s0  = Remainder(4, s0);
      ch_datumfontid = ResolveFont(fontName, s0);
      ch_datumfontsize = fontSize;
      ch_datumfontdecor = o;
      ch_datumfontcolour = fontColor;
   }
}}
