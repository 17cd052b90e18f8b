/*
 * Fills ch_keys from text or numbers in the same way as the datum tag setters. Numbers are
 * formatted with ch_keyformat as it stands when this is called.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   /// <summary>
   /// One string is split at commas, so "a,b" yields two key entries.
   /// </summary>
   public void SetKeyText(string label) {
      SetKeyText(label.Split(','));
   }
   public void SetKeyText(string[][] labels) {
      ch_keys = _transposeRows(labels);
   }
   public void SetKeyText(int[] values) {
      ch_keys = _numtovsv(ch_keyformat, values);
   }
   public void SetKeyText(double[] values) {
      ch_keys = _numtovsv(ch_keyformat, values);
   }
   public void SetKeyText(string[] labels) {
      ch_keys = splitEach(labels);
   }
}}
