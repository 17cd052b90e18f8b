using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garvirel
{
	/// <summary>
	/// ZoomSlider is a Slider and Label Control that can be tied to an entity with zoom capability
	///   e.g. the ZoomPicBox.
	/// </summary>
	internal class ZoomSlider : System.Windows.Forms.UserControl
	{

		#region Constructor

		public ZoomSlider()
		{
			// Zoom Label
			zoomLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			zoomLabel.AutoSize = false;
			zoomLabel.Width = 50;
			zoomLabel.Dock = DockStyle.Left;

			//Zoom Slider
			this.Width = zoomScroll.Width + zoomLabel.Width;
			this.Height = zoomScroll.Height;
			this.Controls.Add(zoomScroll);
			this.Controls.Add(zoomLabel);
			zoomScroll.Dock = DockStyle.Fill;
			zoomScroll.Minimum = zoomScrollMin;
			zoomScroll.Maximum = zoomScrollMax;
			// Ticks fall only at -100, 0 and 100; the middle one marks 100%.
			zoomScroll.TickFrequency = tickFreq;
			zoomScroll.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			zoomScroll.LargeChange = 10;
			zoomScroll.SmallChange = 1;
			zoomScroll.ValueChanged += zoomScrollValueChanged;
		}
		#endregion

		#region Implementation
		// Zoom slider is constrained to range from -100 to 100 where
		// The range of possible zoom positions is...
		// Negative: 100 --> 100*Min
		// Positive: 1   --> Max
		private const int zoomScrollMin = -100;
		private const int zoomScrollMax = 100;
		private const int tickFreq = 100;
		private TrackBar zoomScroll = new TrackBar();
		private Label zoomLabel = new Label();
		private float _MinZoom = 0.1F;
		private float _MaxZoom = 5.0F;
		/// <summary>
		/// Starts at 0, so the first assignment within the default range always takes effect.
		/// </summary>
		private float _Zoom;

		/// <summary>
		/// Manages the mimimum zoom for the control
		/// </summary>
		public float MinZoom
		{
			get { return _MinZoom; }
			set { _MinZoom = value; }
		}

		/// <summary>
		/// Manages the maximum zoom level that the control can display.
		/// </summary>
		public float MaxZoom
		{
			get { return _MaxZoom; }
			set { _MaxZoom = value; }
		}


		/// <summary>
		/// Returns the current zoom position.
		/// </summary>
		public float Zoom
		{
			get { return _Zoom; }
			set
			{
				// The value is clamped to MinZoom..MaxZoom before the equality check.
				value = Math.Min(MaxZoom, value);
				value = Math.Max(MinZoom, value);
				if (value == _Zoom) {
					return;
				}
				_Zoom = value;
				UpdateZoomScrollPos();
				// Example: zoom 1.255 shows 125.5%.
				zoomLabel.Text = (100 * _Zoom).ToString("###.#'%'");
				OnZoomChanged();
			}
		}

		internal void OnZoomChanged()
		{
			EventHandler handler = zoomChangedHandler;
			if (handler != null) {
				handler(this, new System.EventArgs());
			}
		}

		internal void UpdateZoomScrollPos()
		{
			int newPos;
			if (Zoom < 1)
				newPos = Convert.ToInt32((((Zoom - MinZoom) / (1 - MinZoom))) * 100 - 100);
			else
				newPos = Convert.ToInt32((Zoom - 1) * 100 / (MaxZoom - 1));
			// Setting Value raises ValueChanged, which may set Zoom again to the value of the
			// rounded slider position.
			if (zoomScroll.Value != newPos)
				zoomScroll.Value = newPos;
		}

		internal void zoomScrollValueChanged(object sender, EventArgs e)
		{
			// The range of possible zoom positions is...
			// Negative: 100 --> 100*Min
			// Positive: 1   --> Max
			float newZoom;
			// Positions -100..0 map linearly to MinZoom..1, and 0..100 to 1..MaxZoom. Example: -50
			// gives 0.1 + 0.9 * 0.5 = 0.55; 50 gives 1 + 4 * 0.5 = 3.
			if (zoomScroll.Value < 0) {
				newZoom = MinZoom + ((1 - MinZoom) * (((100 + zoomScroll.Value)) / 100F));
			} else {
				newZoom = 1 + ((MaxZoom - 1) * zoomScroll.Value / 100);
			}
			if (newZoom != Zoom) {
				Zoom = newZoom;
			}
		}

		#region ZoomChanged
		private EventHandler zoomChangedHandler;
		/// <summary>
		/// Event occurs when the zoom value is changed by the user
		/// </summary>
		public event System.EventHandler ZoomChanged
		{
			add { zoomChangedHandler += value; }
			remove { zoomChangedHandler -= value; }
		}
		#endregion

		/// <summary>
		/// Zoom the zoomslider one step closer
		/// </summary>
		public void ZoomIn()
		{
			// One step is 10 positions; the ValueChanged handler turns the new position into a
			// zoom and raises ZoomChanged if it differs.
			zoomScroll.Value = Math.Min(zoomScrollMax, zoomScroll.Value + zoomScroll.LargeChange);
		}

		/// <summary>
		/// Zoom the zoomslider one step back.
		/// </summary>
		public void ZoomOut()
		{
			zoomScroll.Value = Math.Max(zoomScrollMin, zoomScroll.Value - zoomScroll.LargeChange);
		}
		#endregion
	}
}
