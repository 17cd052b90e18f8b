using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Garvirel
{
	/// <summary>
	/// ZoomPicBox is a PictureBox with area zoom in and zoom out capablity
	/// </summary>
	internal class ZoomPicBox : ScrollableControl
	{

		#region Constructor

		public ZoomPicBox()
		{
			// Improves drawing performance in current and future versions of .NET
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.BackColor = Color.FromKnownColor(KnownColor.Black);
			this.AutoScrollMargin = new Size(0, 0);
		}
		#endregion


		#region Implementation
		private Image _Image;
		private bool _DrawPageEdge = true;

		/// <summary>
		/// Whether to draw a line around the page.
		/// </summary>
		public bool DrawPageEdge
		{
			get { return _DrawPageEdge; }
			set
			{
				_DrawPageEdge = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets / sets the displayed image.
		/// </summary>
		public Image Image
		{
			get { return _Image; }
			set
			{
				_Image = value;
				UpdateScaleFactor();
				// The fitted zoom depends on the image size, so a new image needs it recomputed.
				if (FitToPage) {
					ZoomToPage();
				}
				this.Invalidate();
			}
		}

		// As size of static base images are often 1 less than intended
		// use methods here that add the extra dot
		private int ImageHeight
		{
			get
			{
				if (Image != null) {
					// The page edge is drawn at x = Image.Width, one pixel past the last image
					// pixel, and the extra dot keeps it inside the scroll area. Example: a
					// 400-pixel image counts as 401.
					return Image.Height + 1;
				} else {
					return 1;
				}
			}
		}

		private int ImageWidth
		{
			get
			{
				if (Image != null) {
					return Image.Width + 1;
				} else {
					return 1;
				}
			}
		}

		private float _Zoom = 1.0F;
		/// <summary>
		/// Gets / sets the zoom level
		/// </summary>
		public float Zoom
		{
			get { return _Zoom; }
			set
			{
				if (Image == null) {
					// Without an image the zoom is always 1.
					value = 1;
				} else {
					// Prevent axis colapse from zoom
					if (ImageWidth * value < 20) {
						value = 20 / ((float)ImageWidth);
					}
				}

				// An unchanged value raises no event, which stops the echo back through
				// SharpPlotImage's ZoomChanged handler.
				if (_Zoom == value) {
					return;
				}
				_Zoom = value;
				UpdateScaleFactor();
				this.Invalidate();
				if (zoomChangedHandler != null) {
					zoomChangedHandler(this, new System.EventArgs());
				}
			}
		}

		#region ZoomChanged
		private EventHandler zoomChangedHandler;

		/// <summary>
		/// Event occurs when the image is zoomed in or out.
		/// </summary>
		public event EventHandler ZoomChanged
		{
			add { zoomChangedHandler += value; }
			remove { zoomChangedHandler -= value; }
		}
		#endregion

		private bool _FitToPage;

		/// <summary>
		/// Updates the scroll area to the size of the zoomed image.
		/// </summary>
		private void UpdateScaleFactor()
		{
			// In fit mode the image is scaled to the control and there is no scroll area.
			if (FitToPage)
				return;

			if (Image == null) {
				AutoScrollMargin = this.Size;
				return;
			} else {
				// Example: a 401 x 301 image at zoom 2 needs an 802 x 602 scroll area.
				this.AutoScrollMinSize = new Size(Convert.ToInt32(ImageWidth * Zoom), Convert.ToInt32(ImageHeight * Zoom));
			}
		}

		private InterpolationMode _InterpolationMode = InterpolationMode.High;
		/// <summary>
		/// Gets / sets the interpolation mode
		/// </summary>
		public InterpolationMode InterpolationMode
		{
			get { return _InterpolationMode; }
			set { _InterpolationMode = value; }
		}

		/// <summary>
		/// Handles the On Paint event
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// With UserPaint and AllPaintingInWmPaint set, the background must be painted here.
			this.OnPaintBackground(e);
			if (Image == null)
				return;

			// Apply our zoom
			Matrix zoomMat = GetNewZoomMatrix();

			// If not fit to page - handle scroll positon offset
			if (!FitToPage) {
				// Translate prepends, so the offset is applied in image units before scaling;
				// dividing by Zoom turns pixels into those units. Example: scroll -100 at zoom 2
				// translates by -50.
				zoomMat.Translate(AutoScrollPosition.X / Zoom, AutoScrollPosition.Y / Zoom);
			}

			// Paint the image
			e.Graphics.Transform = zoomMat;
			e.Graphics.InterpolationMode = InterpolationMode;
			e.Graphics.DrawImage(Image, new Rectangle(0, 0, Image.Width, Image.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel);
			if (DrawPageEdge) {
				e.Graphics.DrawRectangle(PageEdgePen, 0, 0, Image.Width, Image.Height);
			}
		}

		internal Matrix GetNewZoomMatrix()
		{
			Matrix m = new Matrix(Zoom, 0, 0, Zoom, 0, 0);
			return m;
		}

		private Pen PageEdgePen = new Pen(Color.FromKnownColor(KnownColor.Black), 1.0F);

		/// <summary>
		/// Gets or sets the auto zoom setting.
		/// </summary>
		private bool _AutoZoom = true;

		public bool AutoZoom
		{
			get { return _AutoZoom; }
			set { _AutoZoom = value; }
		}

		/// <summary>
		/// Gets / sets if the image is displayed to fit the control.
		/// </summary>
		/// <returns>true if the image is fitted to the display control</returns>		
		public bool FitToPage
		{
			get { return _FitToPage; }
			set
			{
				if (value == _FitToPage) {
					return;
				}

				// if switching to fit to page mode, we need to make sure all scroll
				// bars are in the off position.
				if (value) {
					// Clear the auto scrolling state
					SetScrollState(ScrollStateAutoScrolling, false);
					// Clear both scroll bars when changing mode
					SetScrollState(ScrollStateHScrollVisible, false);
					SetScrollState(ScrollStateVScrollVisible, false);
					// Calculate zoom value required to fit pic to a single form
					ZoomToPage();

					// Force back off, as changing the zoom value may turn it on
					SetScrollState(ScrollStateAutoScrolling, false);

					_FitToPage = value;

					// Re-calculated zoom to fit
					ZoomToPage();
				} else {
					// Clear the auto scrolling state
					SetScrollState(ScrollStateAutoScrolling, false);

					// The flag is cleared before UpdateScaleFactor, which would otherwise return
					// early and leave no scroll area.
					_FitToPage = value;
					UpdateScaleFactor();
				}
			}
		}

		private void ZoomToPage()
		{
			// Calculate zoom value required to fit pic to a single form
			float dX = Convert.ToSingle(this.Width) / Convert.ToSingle(ImageWidth);
			float dY = Convert.ToSingle(this.Height) / Convert.ToSingle(ImageHeight);
			// The smaller ratio fits both axes. Example: an 800 x 600 control and a 401 x 201
			// image give about 1.995 and 2.985, so 1.995.
			Zoom = Math.Min(dY, dX);
		}

		/// <summary>
		/// Manage zoomToFitMode when resizing.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// update zoom if fitToPage flag is set.

			if (FitToPage) {
				ZoomToPage();
			}
			base.OnResize(e);
		}
		#endregion
	}
}
