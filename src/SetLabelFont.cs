/*
 * Convenience overloads for the label font. Each takes one to three of name, size, style and
 * colour and forwards to the four-argument SetLabelFont. A missing size or colour comes from
 * ch_labelfontsize and ch_labelfontcolour. A missing name or style is read back from the current
 * ch_labelfontid through FontNameFromId and FontStyleFromId. None of these overloads writes a
 * field itself.
 */
using System.Drawing;
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   /// <summary>
   /// Each call reads the current settings before forwarding, so setting a size and then a colour
   /// in two calls keeps both changes.
   /// </summary>
   public void SetLabelFont(string fontName) { SetLabelFont(fontName, ch_labelfontsize, FontStyleFromId(ch_labelfontid), ch_labelfontcolour); }
   public void SetLabelFont(double fontSize) { SetLabelFont(FontNameFromId(ch_labelfontid), fontSize, FontStyleFromId(ch_labelfontid), ch_labelfontcolour); }
   public void SetLabelFont(Color fontColor) { SetLabelFont(FontNameFromId(ch_labelfontid), ch_labelfontsize, FontStyleFromId(ch_labelfontid), fontColor); }
   public void SetLabelFont(FontStyle fontStyle) { SetLabelFont(FontNameFromId(ch_labelfontid), ch_labelfontsize, fontStyle, ch_labelfontcolour); }
   public void SetLabelFont(string fontName, double fontSize) { SetLabelFont(fontName, fontSize, FontStyleFromId(ch_labelfontid), ch_labelfontcolour); }
   public void SetLabelFont(string fontName, FontStyle fontStyle) { SetLabelFont(fontName, ch_labelfontsize, fontStyle, ch_labelfontcolour); }
   public void SetLabelFont(string fontName, Color fontColor) { SetLabelFont(fontName, ch_labelfontsize, FontStyleFromId(ch_labelfontid), fontColor); }
   public void SetLabelFont(FontStyle fontStyle, Color fontColor) { SetLabelFont(FontNameFromId(ch_labelfontid), ch_labelfontsize, fontStyle, fontColor); }
   public void SetLabelFont(double fontSize, Color fontColor) { SetLabelFont(FontNameFromId(ch_labelfontid), fontSize, FontStyleFromId(ch_labelfontid), fontColor); }
   public void SetLabelFont(string fontName, double fontSize, Color fontColor) { SetLabelFont(fontName, fontSize, FontStyleFromId(ch_labelfontid), fontColor); }
   public void SetLabelFont(string fontName, FontStyle fontStyle, Color fontColor) { SetLabelFont(fontName, ch_labelfontsize, fontStyle, fontColor); }
   public void SetLabelFont(string fontName, double fontSize, FontStyle fontStyle) { SetLabelFont(fontName, fontSize, fontStyle, ch_labelfontcolour); }
}}
