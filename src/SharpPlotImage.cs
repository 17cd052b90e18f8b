using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Garvirel
{
	/// <summary>
	/// SharpPlotImage provides an intereactive chart viewer of a sharp plot instance
	/// </summary>
	public class SharpPlotImage : UserControl
	{
		private ToolTip TT;
		private SharpPlot Splot;
		private ChartChangedDelegate CCD;
		private PageMap Map;
		private ZoomPicBox picBox = new ZoomPicBox();
		private string LastTip = "";
		private string HintText = "";

		public SharpPlotImage()
		{
			picBox.BackColor = Color.FromKnownColor(KnownColor.Window);
			picBox.Dock = DockStyle.Fill;
			this.Controls.Add(picBox);
			// One delegate instance is kept so the same handler can be attached to and detached
			// from whichever chart is current.
			CCD = new ChartChangedDelegate(HandleChartChanged);
			picBox.ZoomChanged += picBoxZoomChanged;
			// The picture box starts outside fit-to-page mode, so this switches it on and computes
			// the first fitted zoom.
			FitToPage = true;
			picBox.MouseMove += picBox_MouseMove;
		}

		/// <summary>
		/// The ToolTip control associated with this sharp plot
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(null)]
		public ToolTip ToolTip
		{
			get { return TT; }
			set { TT = value; }
		}

		public override Color BackColor
		{
			get { return picBox.BackColor; }
			set { picBox.BackColor = value; }
		}

		private void picBox_MouseMove(object sender, MouseEventArgs e)
		{
			if (this.SharpPlot == null || Map == null) {
				return;
			}

			double x = 0;
			double y = 0;
			if (picBox.Image != null) {
				// Need to use some specific methods from the zoomPicBox as it may be auto zoomed 
				// to page and may be auto scrolled.
				Point p = new Point(e.X - picBox.AutoScrollPosition.X, e.Y - picBox.AutoScrollPosition.Y);
				// Page-map y runs upward from the bottom, so the screen y is flipped. Example: map
				// height 100, image height 400, zoom 0.5 and mouse y 50 give 100 - 100 * 50/200 =
				// 75.
				y = Map.Height - (Map.Height * (p.Y / (picBox.Image.Height * picBox.Zoom)));
				x = Map.Width * (p.X / (picBox.Image.Width * picBox.Zoom));
			}

			// Get the ID of the hotspot that the mouse is over.
			int hotSpotID = Map.FindHotspot(x, y);

			// Get the ToolTip text for the hotspot. 
			string hintHS;
			string tipHS;
			// Only IDs above zero name a hotspot; anything else clears the hint and tip.
			if (hotSpotID > 0) {
				hintHS = Map.FindHint(hotSpotID);
				tipHS = Map.FindTip(hotSpotID);
			} else {
				hintHS = "";
				tipHS = "";
			}

			// Get the tool tip from the data point that is nearest to the mouse pointer
			string dataPointLabel = Map.GetTracker(x, y);

			// Signal that the tool tip text has changed
			string newHint = string.Format("{0}\n{1}", hintHS, dataPointLabel);
			// Handlers are told only when the combined text changes, not on every mouse move.
			if (newHint != HintText) {
				HintText = newHint;
				if (newHintHandler != null) {
					newHintHandler(this, HintText);
				}
			}

			// Set the viewers chart tool tip to be the same as the hotspot tip.
			if (ToolTip != null && LastTip != tipHS) {
				ToolTip.SetToolTip(picBox, tipHS);
				LastTip = tipHS;
			}
		}

		#region NewHint
		private NewHintDelegate newHintHandler;

		/// <summary>
		/// The NewHint event occurs whenever the mouse has moved to a new hint location
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(null)]
		public event NewHintDelegate NewHint
		{
			add { newHintHandler += value; }
			remove { newHintHandler -= value; }
		}

		/// <summary>
		/// The current hints
		/// </summary>
		[Browsable(false)]
		public string Hint
		{
			get { return HintText; }
		}

		#endregion

		internal void picBoxZoomChanged(object sender, EventArgs e)
		{
			// This goes through the Zoom setter with the value the picture box already has, so
			// that setter returns early and no loop starts.
			Zoom = picBox.Zoom;
		}

		private void HandleChartChanged(SharpPlot splot)
		{
			RefreshChart();
		}

		/// <summary>
		/// The chart that is displayed
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		public SharpPlot SharpPlot
		{
			get { return Splot; }
			set
			{
				// First stop listening to changed events on the old chart
				if (Splot != null) {
					Splot.ChartChanged -= CCD;
				}

				// Add the chart
				Splot = value;

				// Start listening to any changes on the new chart
				if (Splot != null) {
					Splot.ChartChanged += CCD;
				}

				// Refresh the image for the chart
				RefreshChart();
			}
		}

		private void RefreshChart()
		{
			// Both are cleared first so a null chart leaves no stale image, and mouse moves see a
			// null Map and return.
			Map = null;
			picBox.Image = null;
			if (Splot == null) {
				return;
			}
			Metafile metafile = Splot.RenderMetafile();
			// A metafile recorded under libgdiplus (Mono) stays empty: its header has no size, and
			// painting it throws. The chart is shown as a 96 dpi bitmap then, the size the
			// metafile would have on screen.
			if (metafile.GetMetafileHeader().MetafileSize > 0) {
				picBox.Image = metafile;
			} else {
				metafile.Dispose();
				picBox.Image = Splot.RenderBitmap();
			}
			Map = Splot.RenderPageMap();
			picBox.Invalidate();
		}

		/// <summary>
		/// Gets a size that would create a control without clipping or extra whitespace.
		/// </summary>
		[Browsable(false)]
		public Size SizeWithoutPadding
		{
			get
			{
				if (picBox.Image == null) {
					return new Size(100, 100);
				}

				// Scale the image size by the zoom
				Matrix zoomMat = picBox.GetNewZoomMatrix();
				PointF[] sizePnt = new PointF[] { new PointF(picBox.Image.Size.Width, picBox.Image.Size.Height) };
				zoomMat.TransformPoints(sizePnt);
				// One extra pixel per axis holds the page edge line. Example: a 400 x 300 image at
				// zoom 1.5 gives 601 x 451.
				Size pad = new Size(Convert.ToInt32(sizePnt[0].X) + 1, Convert.ToInt32(sizePnt[0].Y) + 1);

				return pad;
			}
		}

		/// <summary>
		/// Gets a image for the chart
		/// </summary>
		[Browsable(false)]
		public Image Image
		{
			get { return picBox.Image; }
		}

		# region Zoom feature

		/// <summary>
		/// Gets / sets the current zoom level.
		/// </summary>
		[Browsable(false)]
		public float Zoom
		{
			get { return picBox.Zoom; }
			set { picBox.Zoom = value; }
		}

		/// <summary>
		/// Sets the zoom level to 100% 
		/// </summary>
		public void View100Percent()
		{
			Zoom = 1.0F;
		}

		/// <summary>
		/// Gets / sets if the image is displayed to fit the control.
		/// </summary>
		/// <returns>true if the image is fitted to the display control</returns>		
		[DefaultValue(true)]
		[Browsable(true)]
		[Category("Appearance")]
		public bool FitToPage
		{
			get { return picBox.FitToPage; }
			set { picBox.FitToPage = value; }
		}
		#endregion
	}
}
