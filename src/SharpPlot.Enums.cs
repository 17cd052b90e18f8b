#pragma warning disable 1591

namespace Garvirel
{
	#region Enumerations
	/// <summary>
	/// With no explicit values the members number from 0 in order, so Sum is 0 and the default, and
	/// Maximum is 4.
	/// </summary>
	public enum GroupByFunction
	{
		Sum,
		Count,
		Average,
		Minimum,
		Maximum
	}

	/// <summary>
	/// The explicit numbers leave gaps (2 to 5, 7, 10, 13 and others are unnamed). For example,
	/// (ChartType)2 compiles, but Enum.IsDefined returns false for it and ToString yields "2".
	/// </summary>
	public enum ChartType
	{
		None = 0,
		BarChart = 1,
		DialChart = 6,
		Histogram = 8,
		LineGraph = 9,
		PieChart = 11,
		PolarChart = 12,
		ScatterPlot = 14,
		VennDiagram = 18,
		XBarChart = 19
	}

	public enum ScriptTarget
	{
		None = 0,
		Frame = 1,
		Heading = 2,
		Subhead = 3,
		Footnote = 4,
		PageLabels = 5,
		XCaption = 6,
		YCaption = 7,
		XLabels = 8,
		YLabels = 9,
		Key = 10,
		Notes = 11,
		Values = 12,
		/// <summary>
		/// Numbering skips 13, so XZones is 14 rather than following Values directly.
		/// </summary>
		XZones = 14,
		YZones = 15,
		XYZones = 16,
		Axes = 17,
		PlotRegion = 18,
		OriginScale = 19
	}

	/// <summary>
	/// No member is 0, so default(HotspotType) and an unset field hold an unnamed value. The values
	/// jump in blocks (1 to 3, 10, then 100 upward), and 102 is unnamed.
	/// </summary>
	public enum HotspotType
	{
		Marker = 1,
		Bar = 2,
		Wedge = 3,
		/// <summary>
		/// This member shares its name with the ScriptTarget enum. A bare ScriptTarget elsewhere in
		/// the namespace means the type, while this member is reached as HotspotType.ScriptTarget.
		/// </summary>
		ScriptTarget = 10,
		PlotRegion = 100,
		OriginScale = 101,
		Gradient = 103,
		XAxisStyle = 104,
		YAxisStyle = 105,
		XTracker = 106,
		YTracker = 107
	}

	/// <summary>
	/// Baseline is 0, so an unset VerticalAlignment reads as Baseline.
	/// </summary>
	public enum VerticalAlignment
	{
		Baseline = 0,
		Middle = 1,
		Cap = 2,
		Bottom = 3,
		Top = 4
	}

	/// <summary>
	/// FixedSize is 0, so it is the value of an unset SvgMode.
	/// </summary>
	public enum SvgMode
	{
		FixedSize = 0,
		Shadowed = 1,
		FixedAspect = 2,
		Stretchable = 3
	}

	/// <summary>
	/// UserDefault is 0 and is therefore the default.
	/// </summary>
	public enum PdfMode
	{
		UserDefault = 0,
		ShowOutlines = 1,
		FullScreen = 2
	}

	/// <summary>
	/// This enum is internal, so code outside this assembly sees only the public enums. Default is
	/// its 0 value.
	/// </summary>
	internal enum DeflateStrategy
	{
		Default = 0,
		Filtered = 1,
		HuffmanOnly = 2
	}
	#endregion Enumerations


	#region Flags Enumerations
	/// <summary>
	/// Each member is a distinct power of two from 1 to 4096, so ToString on a combination lists
	/// names. For example, Horizontal | GridLines is 4 + 1024 = 1028 and prints "Horizontal,
	/// GridLines".
	/// </summary>
	[ System.Flags ]
	public enum BarChartStyles
	{
		ForceZero = 1,
		Indexed = 2,
		Horizontal = 4,
		StackedBars = 8,
		FloatingBars = 16,
		NoAxes = 32,
		ExplodeAxes = 64,
		FrameAxes = 128,
		CroppedAxes = 256,
		TicksBetween = 512,
		GridLines = 1024,
		OverlayGrid = 2048,
		ValueTags = 4096
	}

	/// <summary>
	/// Shared names sit on other bits than in BarChartStyles. For example, NoAxes is 2 here but 32
	/// there, and Horizontal is 128 here but 4 there.
	/// </summary>
	[ System.Flags ]
	public enum BoxPlotStyles
	{
		ForceZero = 1,
		NoAxes = 2,
		ExplodeAxes = 4,
		FrameAxes = 8,
		CroppedAxes = 16,
		TicksBetween = 32,
		TabularData = 64,
		Horizontal = 128,
		GridLines = 256,
		OverlayGrid = 512,
		DecileWhiskers = 1024,
		ErrorBars = 2048
	}

	/// <summary>
	/// Nineteen bits run from 1 to 262144 (2^18). A value with none set is 0, which has no name and
	/// prints as "0".
	/// </summary>
	[ System.Flags ]
	public enum BubbleChartStyles
	{
		ForceZero = 1,
		GridLines = 2,
		OverlayGrid = 4,
		Clipped = 8,
		Markers = 16,
		HaloMarkers = 32,
		ValueTags = 64,
		AltitudeShading = 128,
		RadialScaling = 256,
		ScaleBar = 512,
		Lines = 1024,
		Curves = 2048,
		ModelFit = 4096,
		AnnotateModel = 8192,
		Spanned = 16384,
		NoAxes = 32768,
		ExplodeAxes = 65536,
		FrameAxes = 131072,
		CroppedAxes = 262144
	}

	/// <summary>
	/// There are four single-bit options, so values run from 0 (none) to 1 + 2 + 4 + 8 = 15 (all).
	/// </summary>
	[ System.Flags ]
	public enum CaptionStyles
	{
		FlatText = 1,
		LeftAlign = 2,
		RightAlign = 4,
		NoWrap = 8
	}

	[ System.Flags ]
	public enum CloudChartStyles
	{
		XYPlot = 1,
		Indexed = 2,
		WallShading = 4,
		GridLines = 8,
		Curves = 16,
		NoMarkers = 32,
		HaloMarkers = 64,
		Lines = 128,
		Risers = 256,
		SurfaceShading = 512,
		TrendSurface = 1024,
		ModelFit = 2048,
		Contours = 4096,
		ProjectContours = 8192,
		TiledSurface = 16384,
		AltitudeShading = 32768,
		Fine = 65536,
		ScaleBar = 131072,
		NoAxes = 262144,
		FlatText = 524288
	}

	[ System.Flags ]
	public enum ContourPlotStyles
	{
		ForceZero = 1,
		GridLines = 2,
		OverlayGrid = 4,
		Clipped = 8,
		NoTags = 16,
		Markers = 32,
		HaloMarkers = 64,
		ValueTags = 128,
		Lines = 256,
		Curves = 512,
		AltitudeShading = 1024,
		Coarse = 2048,
		Fine = 4096,
		ScaleBar = 8192,
		NoAxes = 16384,
		ExplodeAxes = 32768,
		FrameAxes = 65536,
		CroppedAxes = 131072
	}

	/// <summary>
	/// With two bits the only distinct values are 0 to 3, and 3 is Relative | Rows.
	/// </summary>
	[ System.Flags ]
	public enum DataStyles
	{
		Relative = 1,
		Rows = 2
	}

	[ System.Flags ]
	public enum DialChartStyles
	{
		/// <summary>
		/// Like every flags enum in this set, there is no zero member, so an all-off value is
		/// written as default or (DialChartStyles)0.
		/// </summary>
		WedgeZones = 1,
		Anticlockwise = 2,
		ArrowLines = 4
	}

	[ System.Flags ]
	public enum EquationStyles
	{
		Middle = 1,
		Left = 2,
		AtEnd = 4,
		Below = 8,
		Straddle = 16,
		Opaque = 32,
		ForceOrigin = 64,
		SpanData = 128
	}

	[ System.Flags ]
	public enum FootnoteStyles
	{
		Center = 1,
		Right = 2,
		RuledAbove = 4,
		NoWrap = 8
	}

	[ System.Flags ]
	public enum FrameStyles
	{
		Boxed = 1,
		Rounded = 2,
		Shadowed = 4,
		Filled = 8
	}

	[ System.Flags ]
	public enum GanttChartStyles
	{
		GridLines = 1,
		OverlayGrid = 2,
		ValueTags = 4,
		NoAxes = 8,
		ExplodeAxes = 16,
		FrameAxes = 32,
		CroppedAxes = 64
	}

	[ System.Flags ]
	public enum HeadingStyles
	{
		Left = 1,
		Right = 2,
		Bottom = 4,
		Opaque = 8,
		RuledBelow = 16,
		NoWrap = 32
	}

	[ System.Flags ]
	public enum HistogramStyles
	{
		GridLines = 1,
		OverlayGrid = 2,
		SurfaceShading = 4,
		Risers = 8,
		ValueTags = 16,
		NormalCurve = 32,
		FrameAxes = 64,
		CroppedAxes = 128,
		ExplodeAxes = 256
	}

	[ System.Flags ]
	public enum IAxisStyles
	{
		ForceZero = 1,
		GridLines = 2,
		ExactFit = 4,
		PlainAxis = 8,
		NoLabels = 16
	}

	/// <summary>
	/// NoTicks is 4 here, while XTickStyles and YTickStyles put NoTicks on 8 and use 4 for
	/// InsideTicks, so tick values do not carry over between these enums by casting.
	/// </summary>
	[ System.Flags ]
	public enum ITickStyles
	{
		CrossingTicks = 1,
		InsideTicks = 2,
		NoTicks = 4
	}

	/// <summary>
	/// Twenty bits run up to BottomAlign = 524288 (2^19), each option tested on its own bit.
	/// </summary>
	[ System.Flags ]
	public enum KeyStyles
	{
		Vertical = 1,
		Reversed = 2,
		Boxed = 4,
		Rounded = 8,
		Shadowed = 16,
		BoxFrame = 32,
		AutofitText = 64,
		Percentage = 128,
		AbsolutePosition = 256,
		Plain = 512,
		NoKey = 1024,
		NoWrap = 2048,
		InlineWithData = 4096,
		Baseline = 8192,
		LeftAlign = 16384,
		CenterAlign = 32768,
		RightAlign = 65536,
		TopAlign = 131072,
		MiddleAlign = 262144,
		BottomAlign = 524288
	}

	[ System.Flags ]
	public enum LabelStyles
	{
		FlatText = 1,
		Opaque = 2,
		Center = 4,
		Middle = 8,
		NoWrap = 16
	}

	/// <summary>
	/// There are 28 bits, ending at ArrowLines = 2^27 = 134217728, which stays inside the int range
	/// of the default underlying type.
	/// </summary>
	[ System.Flags ]
	public enum LineGraphStyles
	{
		XYPlot = 1,
		Indexed = 2,
		GridLines = 4,
		OverlayGrid = 8,
		Clipped = 16,
		SkipRuns = 32,
		SkipRepeats = 64,
		TrendLine = 128,
		ModelFit = 256,
		GrowthCurve = 512,
		AnnotateModel = 1024,
		OnTopModel = 2048,
		NoLines = 4096,
		Curves = 8192,
		Markers = 16384,
		Risers = 32768,
		SurfaceShading = 65536,
		Filled = 131072,
		SegmentLines = 262144,
		CellsCreated = 524288,
		HaloMarkers = 1048576,
		CrispEdges = 2097152,
		NoAxes = 4194304,
		FrameAxes = 8388608,
		CroppedAxes = 16777216,
		ExplodeAxes = 33554432,
		ValueTags = 67108864,
		ArrowLines = 134217728
	}

	[ System.Flags ]
	public enum MinMaxChartStyles
	{
		XYPlot = 1,
		Indexed = 2,
		NoLines = 4,
		Envelope = 8,
		Curves = 16,
		ValueTags = 32,
		DriftMarkers = 64,
		Plain = 128,
		Terminated = 256,
		ErrorBars = 512,
		ArrowLines = 1024,
		NoAxes = 2048,
		ExplodeAxes = 4096,
		FrameAxes = 8192,
		CroppedAxes = 16384,
		GridLines = 32768,
		OverlayGrid = 65536,
		Horizontal = 131072
	}

	[ System.Flags ]
	public enum NoteStyles
	{
		Boxed = 1,
		Rounded = 2,
		Shadowed = 4,
		Opaque = 8,
		CenterAlign = 16,
		RightAlign = 32,
		Baseline = 64,
		TopAlign = 128,
		Middle = 256,
		Bottom = 512,
		Cropped = 1024,
		Percentage = 2048,
		Absolute = 4096
	}

	[ System.Flags ]
	public enum ParityStyles
	{
		Percentage = 1,
		Proportion = 2,
		Absolute = 4
	}

	[ System.Flags ]
	public enum PieChartStyles
	{
		ValueTags = 1,
		Plain = 2,
		FarthestFirst = 4,
		RoseDiagram = 8
	}

	[ System.Flags ]
	public enum PolarChartStyles
	{
		XYPlot = 1,
		Indexed = 2,
		ClockFace = 4,
		CompassPlot = 8,
		SkipRuns = 16,
		SkipRepeats = 32,
		NoLines = 64,
		Curves = 128,
		Markers = 256,
		Risers = 512,
		SurfaceShading = 1024,
		NoAxes = 2048,
		GridLines = 4096,
		HollowCenter = 8192,
		OverlayGrid = 16384,
		ValueTags = 32768,
		HaloMarkers = 65536,
		ArrowLines = 131072,
		OriginMarker = 262144
	}

	[ System.Flags ]
	public enum RedrawAxeStyles
	{
		ForceZero = 1,
		NormalCurve = 2,
		ExplodeAxes = 4,
		FrameAxes = 8
	}

	/// <summary>
	/// Numbering starts at 2 and bit 1 has no name, so 0 sets neither option.
	/// </summary>
	[ System.Flags ]
	public enum ResetOptions
	{
		KeysPersist = 2,
		CyclesPersist = 4
	}

	[ System.Flags ]
	public enum ResponsePlotStyles
	{
		WallShading = 1,
		GridLines = 2,
		ForceZero = 4,
		NoLines = 8,
		Curves = 16,
		Markers = 32,
		Risers = 64,
		Contours = 128,
		TiledSurface = 256,
		AltitudeShading = 512,
		Fine = 1024,
		ScaleBar = 2048,
		NoAxes = 4096,
		FlatText = 8192,
		HaloMarkers = 16384
	}

	[ System.Flags ]
	public enum ScatterPlotStyles
	{
		ForceZero = 1,
		LogAxes = 2,
		GridLines = 4,
		OverlayGrid = 8,
		Clipped = 16,
		TrendLine = 32,
		ModelFit = 64,
		GrowthCurve = 128,
		AnnotateModel = 256,
		Parity = 512,
		NoMarkers = 1024,
		Lines = 2048,
		Risers = 4096,
		ArrowLines = 8192,
		Contours = 16384,
		Curves = 32768,
		CellsCreated = 65536,
		HaloMarkers = 131072,
		NoAxes = 262144,
		ExplodeAxes = 524288,
		FrameAxes = 1048576,
		CroppedAxes = 2097152,
		ValueTags = 4194304
	}

	[ System.Flags ]
	public enum StepChartStyles
	{
		Horizontal = 1,
		Indexed = 2,
		ValueTags = 4,
		SurfaceShading = 8,
		Risers = 16,
		SegmentLines = 32,
		NoAxes = 64,
		ExplodeAxes = 128,
		FrameAxes = 256,
		CroppedAxes = 512,
		GridLines = 1024,
		OverlayGrid = 2048
	}

	[ System.Flags ]
	public enum TableStyles
	{
		Spanned = 1,
		Merged = 2,
		FitWidth = 4,
		Opaque = 8,
		GridLines = 16,
		UseHeaders = 32,
		Boxed = 64,
		Rounded = 128,
		Shadowed = 256,
		Absolute = 512,
		Columns = 1024,
		Center = 2048,
		Right = 4096
	}

	[ System.Flags ]
	public enum TowerChartStyles
	{
		WallShading = 1,
		GridLines = 2,
		ForceZero = 4,
		Indexed = 8,
		NoAxes = 16,
		FlatText = 32,
		Plain = 64
	}

	[ System.Flags ]
	public enum TraceChartStyles
	{
		Lines = 1,
		SurfaceShading = 2,
		KiteDiagram = 4,
		XYPlot = 8,
		NoAxes = 16,
		ExplodeAxes = 32,
		FrameAxes = 64,
		CroppedAxes = 128,
		GridLines = 256,
		CrispEdges = 512
	}

	[ System.Flags ]
	public enum TrellisStyles
	{
		Gridlines = 1,
		SnakingCells = 2,
		ResetAtEachCell = 4,
		PagedMultiples = 8
	}

	[ System.Flags ]
	public enum TriangleStyles
	{
		Markers = 1,
		HaloMarkers = 2,
		Lines = 4,
		Curves = 8,
		Filled = 16,
		Labelled = 32,
		ValueTags = 64,
		SideCaptions = 128,
		GridLines = 256,
		RedrawOutline = 512,
		Percentage = 1024
	}

	/// <summary>
	/// Eighteen bits run up to RecolorOutside = 131072 (2^17). For example, Inside | Opaque is 1 +
	/// 4 = 5.
	/// </summary>
	[ System.Flags ]
	public enum ValueTagStyles
	{
		Inside = 1,
		Middle = 2,
		Opaque = 4,
		Left = 8,
		Center = 16,
		Right = 32,
		Radial = 64,
		CumulativeValues = 128,
		Duration = 256,
		SectorValues = 512,
		Normal = 1024,
		Hints = 2048,
		ShowAllTags = 4096,
		Tips = 8192,
		Vertical = 16384,
		Angled = 32768,
		InheritColor = 65536,
		RecolorOutside = 131072
	}

	[ System.Flags ]
	public enum VectorStyles
	{
		ForceZero = 1,
		GridLines = 2,
		OverlayGrid = 4,
		FrameAxes = 8,
		CroppedAxes = 16,
		ExplodeAxes = 32,
		ValueTags = 64,
		ArrowLines = 128,
		Middle = 256,
		Rooted = 512,
		Terminated = 1024,
		Dissected = 2048,
		Columns = 4096,
		NoAxes = 8192
	}

	[ System.Flags ]
	public enum VennDiagramStyles
	{
		ValueTags = 1,
		Filled = 2,
		RedrawOutline = 4
	}

	/// <summary>
	/// With 29 bits this is the widest set here, ending at ExactFit = 2^28 = 268435456, still below
	/// the int sign bit at 2^31.
	/// </summary>
	[ System.Flags ]
	public enum XAxisStyles
	{
		ForceZero = 1,
		GridLines = 2,
		OverlayGrid = 4,
		ArrowedAxis = 8,
		Clipped = 16,
		LogScale = 32,
		Duration = 64,
		AngledLabels = 128,
		MaskedLabels = 256,
		SpannedLabels = 512,
		RightCaption = 1024,
		CenteredCaption = 2048,
		AtEndCaption = 4096,
		AnnualTicks = 8192,
		MonthlyTicks = 16384,
		Longitude = 32768,
		Date = 65536,
		Time = 131072,
		TopAxis = 262144,
		DuplicateAxes = 524288,
		InvisibleAxis = 1048576,
		NoAxis = 2097152,
		MiddleLabels = 4194304,
		FlatText = 8388608,
		StayAtEdge = 16777216,
		PlainAxis = 33554432,
		NoLabels = 67108864,
		InsideLabels = 134217728,
		ExactFit = 268435456
	}

	/// <summary>
	/// Names and values match BarChartStyles member for member, so a cast between the two keeps
	/// every option, though they remain separate types.
	/// </summary>
	[ System.Flags ]
	public enum XBarChartStyles
	{
		ForceZero = 1,
		Indexed = 2,
		Horizontal = 4,
		StackedBars = 8,
		FloatingBars = 16,
		NoAxes = 32,
		ExplodeAxes = 64,
		FrameAxes = 128,
		CroppedAxes = 256,
		TicksBetween = 512,
		GridLines = 1024,
		OverlayGrid = 2048,
		ValueTags = 4096
	}

	/// <summary>
	/// Names and bits match YTickStyles exactly.
	/// </summary>
	[ System.Flags ]
	public enum XTickStyles
	{
		CrossingTicks = 1,
		DuplicateTicks = 2,
		InsideTicks = 4,
		NoTicks = 8,
		MinorTicks = 16,
		Absolute = 32
	}

	/// <summary>
	/// Shared names sit on other bits than in XAxisStyles. For example, LogScale is 64 here and 32
	/// there, and ExactFit is 2048 here and 2^28 there, so casting between the two axis enums
	/// changes options.
	/// </summary>
	[ System.Flags ]
	public enum YAxisStyles
	{
		ForceZero = 1,
		GridLines = 2,
		OverlayGrid = 4,
		ArrowedAxis = 8,
		Clipped = 16,
		ClampToAxis = 32,
		LogScale = 64,
		Duration = 128,
		Date = 256,
		Time = 512,
		Latitude = 1024,
		ExactFit = 2048,
		InvertAxis = 4096,
		RightAxis = 8192,
		DuplicateAxes = 16384,
		InvisibleAxis = 32768,
		NoAxis = 65536,
		AtEndCaption = 131072,
		CenteredCaption = 262144,
		FlatText = 524288,
		MiddleLabels = 1048576,
		StayAtEdge = 2097152,
		PlainAxis = 4194304,
		NoLabels = 8388608,
		InsideLabels = 16777216,
		AboveGrid = 33554432,
		AngledLabels = 67108864
	}

	[ System.Flags ]
	public enum YTickStyles
	{
		CrossingTicks = 1,
		DuplicateTicks = 2,
		InsideTicks = 4,
		NoTicks = 8,
		MinorTicks = 16,
		Absolute = 32
	}
	#endregion Flags Enumerations
}

#pragma warning restore 1591
