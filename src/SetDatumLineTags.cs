/*
 * Fills ch_datumtags from text or numbers. Numbers are formatted with ch_datumtagformat as it
 * stands when this is called, so set that format first.
 */
using System.Windows.Forms;
using static Garvirel.SharpArrays;
using static Garvirel.PSB;
namespace Garvirel { public partial class SharpPlot {
   /// <summary>
   /// A single string is split at every comma, so "a,b" gives two tags.
   /// </summary>
   public void SetDatumLineTags(string label) {
      SetDatumLineTags(label.Split(','));
   }
   public void SetDatumLineTags(string[][] labels) {
      ch_datumtags = _transposeRows(labels);
   }
   public void SetDatumLineTags(int[] values) {
      ch_datumtags = _numtovsv(ch_datumtagformat, values);
   }
   public void SetDatumLineTags(double[] values) {
      ch_datumtags = _numtovsv(ch_datumtagformat, values);
   }
   public void SetDatumLineTags(string[] labels) {
      ch_datumtags = splitEach(labels);
   }
}}
