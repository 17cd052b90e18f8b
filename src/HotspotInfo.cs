/*
 * Describes one chart hotspot as a key that joins the chart and series names, an item number, a
 * shape and a locator array. Chart and Series are worked out from the key around its '~' on every
 * read rather than stored apart. The locator is cloned both on the way in and on the way out, so
 * callers never share the stored array.
 */
namespace Garvirel
{
	#region Using Directives

	using System;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	#endregion

	#region Type Declarations

	public struct HotspotInfo
	{
		private string GetChart() { return SharpArrays.Take(-1+SharpArrays.IndexOf(_key,'~'),_key); }
		private int GetItem() { return _item; }
		private double[] GetLocator() { return (double[]) _locator.Clone(); }
		private string GetSeries() { return SharpArrays.Drop(SharpArrays.IndexOf(_key,'~'),_key); }
		private HotspotType GetShape() { return _type; }
		/// <summary>
		/// A null locator makes Clone throw a NullReferenceException, so no hotspot can hold a null
		/// locator.
		/// </summary>
		public HotspotInfo(string key,int item,HotspotType type,double[] locator) { _key = key; _item = item; _type = type; _locator = (double[]) locator.Clone(); }
		public override string ToString()
		{
			string theChart = SharpArrays.Take(-1+SharpArrays.IndexOf(_key,'~'),_key);
			string theSeries = SharpArrays.Drop(SharpArrays.IndexOf(_key,'~'),_key);
			return "Chart="+theChart+", Series="+theSeries+", Item="+_item.ToString()+", Shape="+SharpArrays.Format(new object[] {_type})+", Locator="+this.fmt1(_locator);
		}
		internal string _key;
		internal int _item;
		private HotspotType _type;
		private double[] _locator;
		/// <summary>
		/// Scales by 10, adds .5, floors and scales back, which rounds each value to one decimal
		/// place: 2.345 gives 23.95, then 23, then 2.3.
		/// </summary>
		private string fmt1(double[] dvec) { return SharpArrays.Format(SharpArrays.Times(.1,SharpArrays.Floor(SharpArrays.Plus(.5,SharpArrays.Times(dvec,10))))); }
		public string Chart
		{
			get { return GetChart(); }
		}
		public int Item
		{
			get { return GetItem(); }
		}
		public double[] Locator
		{
			get { return GetLocator(); }
		}
		public string Series
		{
			get { return GetSeries(); }
		}
		public HotspotType Shape
		{
			get { return GetShape(); }
		}
	}

	#endregion
}
