/*
 * Hosts a SharpPlotImage filling the window, with a bottom status panel holding a zoom slider and
 * a hint label. The constructor builds menus, the status panel, docking and the context menu
 * before FitToPage is first set. The setter walks ZoomMenus and FitToPageMenus, which both the
 * main and the context Zoom menus fill. Hints from the chart control are copied into the label.
 * While the view fits the page, slider changes are ignored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace Garvirel
{
	/// <summary>
	/// SharpPlotViewer is a stand alone form that can host a SharpPlotImage control,
	/// </summary>
	public class SharpPlotViewer : Form
	{
		public SharpPlot SharpPlot
		{
			get
			{
				if (chartViewer == null) {
					return null;
				} else {
					return chartViewer.SharpPlot;
				}
			}
			// Assigning rewires the chart control's change listener and re-renders the chart.
			set { chartViewer.SharpPlot = value; }
		}

		private SharpPlotImage chartViewer = new SharpPlotImage();
		private Panel statusPanel = new Panel();
		private ZoomSlider zoomSlider = new ZoomSlider();
		private Label message = new Label();
		private ArrayList FitToPageMenus = new ArrayList();
		private ArrayList ZoomMenus = new ArrayList();

		public SharpPlotViewer()
		{
			// Initialize the form.
			this.Text = "SharpPlot chart viewer";
			LayoutForm();
			InitStatusPanel();
			DockControls();
			InitContextMenu();
			chartViewer.SharpPlot = new SharpPlot();
			// Hides the slider, disables the zoom items and checks "Fit to page" in both menus.
			FitToPage = true;
			this.Load += ChartForm_Load;
			chartViewer.NewHint += NewHint;
		}

		internal void NewHint(SharpPlotImage image, string hint)
		{
			message.Text = hint;
		}

		internal void DockControls()
		{
			chartViewer.Dock = DockStyle.Fill;
			this.Controls.Add(chartViewer);
			statusPanel.Controls.Add(zoomSlider);
			statusPanel.Controls.Add(message);
			statusPanel.Dock = DockStyle.Bottom;
			// Docking runs from the last-added control back, so the status panel takes the bottom
			// first and the chart fills the rest.
			this.Controls.Add(statusPanel);
		}

		internal void InitStatusPanel()
		{
			statusPanel.Height = zoomSlider.Height;
			zoomSlider.ZoomChanged += zoomSliderZoomChanged;
			// The panel still has its default width here, so Right anchoring keeps the slider at
			// the right edge once docking widens the panel.
			zoomSlider.Left = statusPanel.Width - zoomSlider.Width;
			zoomSlider.Anchor = AnchorStyles.Top | AnchorStyles.Right;

			message.AutoSize = false;
			message.Left = 4;
			message.Top = 4;
			// Leaves a 4-pixel margin each side of the label.
			message.Width = statusPanel.Width - zoomSlider.Width - 8;
			message.Height = statusPanel.Height - 8;
			message.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			message.Text = "";
		}

		private void ChartForm_Load(object sender, EventArgs e)
		{
			ToolTip TT = new ToolTip();
			// ShowAlways shows tips even when the form is not active.
			TT.ShowAlways = true;
			chartViewer.ToolTip = TT;
		}

		/// <summary>
		/// Set initial form size and alignment
		/// </summary>
		internal void LayoutForm()
		{
			SetupMenu();
			MinimumSize = new Size(250, 250);
			StartPosition = FormStartPosition.Manual;

			// Use the middle 2/3 of the screen real estate, in the middle of the screen
			Screen scn = Screen.PrimaryScreen;
			// A 1920x1080 screen gives 1280x720, placed at left 320 and top 180.
			this.Size = new Size((scn.Bounds.Width * 2) / 3, (scn.Bounds.Height * 2) / 3);
			this.Left = scn.Bounds.Left + ((scn.Bounds.Width - this.Width) / 2);
			this.Top = scn.Bounds.Top + ((scn.Bounds.Height - this.Height) / 2);
		}

		internal void ExitMenuClick(object sender, EventArgs e)
		{
			this.Close();
		}

		private void zoomSliderZoomChanged(object sender, EventArgs e)
		{
			// In fit mode the fitted zoom stands: the slider, which rounds the zoom to its
			// positions, only follows it.
			if (!chartViewer.FitToPage) {
				chartViewer.Zoom = zoomSlider.Zoom;
			}
		}

		internal void SetupMenu()
		{
			MainMenu mainMenu = new MainMenu();
			MenuItem fileMenu = new MenuItem("&File");
			AddMenuItem(fileMenu, "&Exit", new EventHandler(ExitMenuClick));
			mainMenu.MenuItems.Add(fileMenu);
			mainMenu.MenuItems.Add(NewZoomMenu());

			this.Menu = mainMenu;
		}

		internal MenuItem AddMenuItem(MenuItem parent, string text, EventHandler click)
		{
			MenuItem itm = new MenuItem(text);
			if (click != null) {
				itm.Click += click;
			}
			parent.MenuItems.Add(itm);
			return itm;
		}

		internal MenuItem NewZoomMenu()
		{
			MenuItem zoomMenu = new MenuItem("&Zoom");

			ZoomMenus.Add(AddMenuItem(zoomMenu, "Zoom &in", new EventHandler(ZoomInClick)));
			ZoomMenus.Add(AddMenuItem(zoomMenu, "Zoom &out", new EventHandler(ZoomOutClick)));
			// A "-" caption makes a separator.
			AddMenuItem(zoomMenu, "-", null);
			ZoomMenus.Add(AddMenuItem(zoomMenu, "Zoom to &100%", new EventHandler(Zoom100PercentClick)));
			FitToPageMenus.Add(AddMenuItem(zoomMenu, "Fit to &page", new EventHandler(FitToPageClick)));
			return zoomMenu;
		}

		internal void InitContextMenu()
		{
			MenuItem zoomMenu = NewZoomMenu();
			ContextMenu cm = new ContextMenu();
			// Adding an item to the context menu removes it from zoomMenu, so the loop ends when
			// zoomMenu is empty. The items stay in ZoomMenus and FitToPageMenus.
			while (zoomMenu.MenuItems.Count > 0) {
				cm.MenuItems.Add(zoomMenu.MenuItems[0]);
			}
			chartViewer.ContextMenu = cm;
		}

		private void ZoomInClick(object sender, EventArgs e)
		{
			// Moves the trackbar by 10 positions. The slider then raises ZoomChanged, which
			// reaches zoomSliderZoomChanged.
			zoomSlider.ZoomIn();
		}

		private void ZoomOutClick(object sender, EventArgs e)
		{
			zoomSlider.ZoomOut();
		}

		/// <summary>
		/// Returns whether the current chart is to fit the page
		/// </summary>
		internal bool FitToPage
		{
			get { return chartViewer.FitToPage; }
			set
			{
				chartViewer.FitToPage = value;
				zoomSlider.Visible = !value;
				// The slider clamps to 0.1–5. When fit mode is turned off, its ZoomChanged handler
				// applies that clamped value back to the chart.
				zoomSlider.Zoom = chartViewer.Zoom;
				foreach (object F in ZoomMenus) {
					((MenuItem)F).Enabled = !value;
				}
				foreach (object F in FitToPageMenus) {
					((MenuItem)F).Checked = value;
				}
			}
		}

		private void FitToPageClick(object sender, EventArgs e)
		{
			FitToPage = !FitToPage;
		}

		private void Zoom100PercentClick(object sender, EventArgs e)
		{
			// Only reachable outside fit mode, since this item is in ZoomMenus. The slider is then
			// synced to the new zoom.
			chartViewer.View100Percent();
			zoomSlider.Zoom = chartViewer.Zoom;
		}
	}
}
