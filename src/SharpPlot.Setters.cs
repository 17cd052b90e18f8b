using System;
using System.Drawing;
using Garvirel;

namespace Garvirel {
	public partial class SharpPlot
	{


	/// <summary>
	/// Specify typeface, size and colour for label font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetLabelFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor) {
		// FontStyle is a flags enum: Bold is 1, Italic 2, Underline 4 and Strikeout 8. The next
		// two lines split it so only the low two bits (weight and slant) go to font resolution.
		// The decoration bits are kept apart as a multiple of 4.
		int styleOptions = (int)fontStyle;
		// Example: Bold|Underline is 5, so decorOptions = 4*floor(5/4) = 4 and styleOptions = 5 %
		// 4 = 1. For Italic|Strikeout (10), decor = 8 and style = 2.
		int decorOptions = 4*(int)Math.Floor(styleOptions/ (double)(4));
		// This must run after decorOptions is taken from the full value, because it overwrites
		// styleOptions with the remainder.
		styleOptions = styleOptions % 4;
		// The font id carries only typeface and weight/slant. Underline and strikeout live in
		// ch_labelfontdecor, so a font read back from this id alone has no decoration.
		ch_labelfontid = PSB.ResolveFont(fontName, styleOptions);
		ch_labelfontsize = fontSize;
		ch_labelfontdecor = decorOptions;
		ch_labelfontcolour = fontColor;
		// The same four arguments also go to the X, Y and Z label fonts. A general label-font call
		// therefore replaces any per-axis label fonts set earlier. Setting an axis font after this
		// call is the way to keep it different.
		SetXLabelFont(fontName, fontSize, fontStyle, fontColor);
		SetYLabelFont(fontName, fontSize, fontStyle, fontColor);
		SetZLabelFont(fontName, fontSize, fontStyle, fontColor);
	}

	/// <summary>
	/// If value is NaN or missing value then value is defaulted to 1.1.
	/// </summary>
	private void SetLabelLineSpacing(double value) {
		// A value equal to the current missing-value marker counts as "not given", the same as
		// NaN, and restores the default.
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_labellinespacing = 1.1;
		}
		else {
			ch_labellinespacing = value;
		}
	}

	/// <summary>
	/// Specify which items in a text data series are to be labelled.
	/// </summary>
	/// <param name="mask">List of line indices.</param>
	public void SetLabelMask(int[] mask) {
		// The index form is turned into a boolean mask by SharpArrays.LT before it is stored, so
		// only the bool[] overload writes ch_labelmask.
		SetLabelMask(SharpArrays.LT(0, mask));
	}

	/// <summary>
	/// Specify which items in a text data series are to be labelled.
	/// </summary>
	/// <param name="mask">Boolean mask of selected values.</param>
	public void SetLabelMask(bool[] mask) {
		// The mask is copied, so later changes to the caller's array do not change the stored
		// mask. A null mask throws here.
		ch_labelmask = (bool[])mask.Clone();
	}

	/// <summary>
	/// Choose layout of labels.
	/// </summary>
	/// <param name="flags">One or more labelling styles.</param>
	private void SetLabelStyle(LabelStyles flags) {
		ch_labelstyle = (int)flags;
	}

	private void SetLineGraphStyle(LineGraphStyles flags) {
		ch_plotstyle = (int)flags;
	}

	/// <summary>
	/// Specify line patterns to use in charts.
	/// </summary>
	/// <param name="lineStyle">Line style</param>
	public void SetLineStyles(LineStyle lineStyle) {
		// A single style is wrapped in a one-element array, so the style cycle has length 1 and
		// every series uses it.
		LineStyle[] settings = new LineStyle[1];
		settings[0] = lineStyle;
		SetLineStyles(settings);
	}


	/// <summary>
	/// Specify line patterns to use in charts.
	/// </summary>
	/// <param name="lineStyles">A list of line styles.</param>
	public void SetLineStyles(LineStyle[] lineStyles) {
		// The result has one entry per given style, in the same order. An empty array leaves both
		// cycles empty.
		int[] lineTypes = new int[lineStyles.Length];
		for(int i=0; i < lineTypes.Length; i++) {
			// A dashtype of 64 marks a style that carries its own pattern and pen. That pattern is
			// registered with PSB.DefineDash, and the id it returns is stored in place of 64.
			// Every other dashtype is stored as it stands.
			if(64==lineStyles[i].dashtype) {
				double[] pattern = lineStyles[i].definition;
				System.Drawing.Pen pen = lineStyles[i].pen;
				lineTypes[i] = PSB.DefineDash(0, pen, pattern);
			} else {
				lineTypes[i] = lineStyles[i].dashtype;
			}
		}
		// Two separate copies are kept: ch_linecycle and ch_Lines start equal but are distinct
		// arrays, so changing one does not change the other.
		ch_linecycle = (int[])lineTypes.Clone();
		ch_Lines = (int[])ch_linecycle.Clone();
	}

	/// <summary>
	/// The line style's id: a custom style (dashtype 64) is registered with its pattern and pen, any
	/// other keeps its own dashtype.
	/// </summary>
	private int DefineDash(LineStyle lineStyle) {
		if(64==lineStyle.dashtype)
			return PSB.DefineDash(0, lineStyle.pen, lineStyle.definition);
		return lineStyle.dashtype;
	}

	/// <summary>
	/// if value is missing or NaN then reset default
	/// </summary>
	private void SetMarginBottom(double value) {
		// NaN or the missing-value marker restores the bottom margin default of 48 points.
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_marginbottom = 48;
		}
		else {
			ch_marginbottom = value;
		}
	}

	private void SetMarginLeft(double value) {
		// NaN or the missing-value marker restores the left margin default of 36 points.
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_marginleft = 36;
		}
		else {
			ch_marginleft = value;
		}
	}

	private void SetMarginRight(double value) {
		// NaN or the missing-value marker restores the right margin default of 18 points.
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_marginright = 18;
		}
		else {
			ch_marginright = value;
		}
	}

	private void SetMarginTop(double value) {
		// NaN or the missing-value marker restores the top margin default of 42 points.
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_margintop = 42;
		}
		else {
			ch_margintop = value;
		}
	}

	/// <summary>
	/// Specify typical margins in a chart.
	/// </summary>
	/// <param name="margins">Size in 72ths of an inch of left, top, right and bottom margins.</param>
	public void SetMargins(double margins) {
		// One value is used for all four sides. Passing NaN resets each side to its own default:
		// top 42, bottom 48, left 36, right 18.
		SetMargins(margins, margins, margins, margins);
	}

	/// <summary>
	/// Set the margins back to their default values.
	/// </summary>
	public void SetMargins() {
		// NaN makes each side fall back to its own default rather than to one shared value.
		SetMargins(double.NaN);
	}

	/// <summary>
	/// Specify typical margins in a chart.
	/// </summary>
	/// <param name="top">Top margin in points (72ths of an inch).</param>
	/// <param name="bottom">Bottom margin in points (72ths of an inch).</param>
	/// <param name="left">Left margin in points (72ths of an inch).</param>
	/// <param name="right">Right margin in points (72ths of an inch).</param>
	public void SetMargins(double top, double bottom, double left, double right) {
		// The parameter order is top, bottom, left, right, but the sides are stored left, right,
		// top, bottom. Each side is independent, so this order has no effect on the result.
		SetMarginLeft(left);
		SetMarginRight(right);
		SetMarginTop(top);
		SetMarginBottom(bottom);
	}

	/// <summary>
	/// Specify colors to use in revised color cycle.
	/// </summary>
	/// <param name="value">A single color.</param>
	public void SetMarkerColors(System.Drawing.Color value) {
		// A single colour gives a marker colour cycle of length 1.
		System.Drawing.Color[] settings = new System.Drawing.Color[1];
		settings[0] = value;
		SetMarkerColors(settings);
	}

	/// <summary>
	/// Specify colors to use in revised color cycle.
	/// </summary>
	/// <param name="colors">One or more colors.</param>
	public void SetMarkerColors(System.Drawing.Color[] colors) {
		// The colours are copied, so later changes to the caller's array do not change the stored
		// cycle.
		ch_mkrclr = (System.Drawing.Color[])colors.Clone();
	}

	/// <summary>
	/// Specify different scales for individual markers.
	/// </summary>
	/// <param name="value">The scales, one for each marker</param>
	public void SetMarkerScales(double value) {
		double[] settings = new double[1];
		settings[0] = value;
		SetMarkerScales(settings);
	}

	public void SetMarkerScales(int[] value) {
		// Integer scales are promoted to doubles and stored by the double[] overload.
		SetMarkerScales(SharpArrays.Promote(value));
	}

	public void SetMarkerScales() {
		// An empty array clears the per-marker scales. It is not reset to a default list.
		ch_markerscales = new double[0];
	}

	public void SetMarkerScales(double[] value) {
		ch_markerscales = (double[])value.Clone();
	}

	public void SetMarkers(Marker marker) {
		Marker[] markers = new Marker[1];
		markers[0] = marker;
		SetMarkers(markers);
	}

	public void SetMarkers(Marker[] markers) {
		// Entries map one-to-one onto the given markers, in the same order.
		int[] markerTypes = new int[markers.Length];
		for(int i=0; i < markerTypes.Length; i++) {
			// A markertype of 64 marks a marker with its own image and definition. It is
			// registered with PSB.DefineMarker, and the returned id is stored instead of 64.
			if(64 == markers[i].markertype) {
				string pattern = markers[i].definition;
				Image image = markers[i].image;
				markerTypes[i] = PSB.DefineMarker(0, image, pattern);
			} else {
				markerTypes[i] = markers[i].markertype;
			}
		}
		// As with line styles, the cycle and ch_Markers are separate copies of the same list.
		ch_markercycle = (int[])markerTypes.Clone();
		ch_Markers = (int[])ch_markercycle.Clone();
	}

	/// <summary>
	/// If value is NaN or missing value then value is defaulted to 1.
	/// </summary>
	private void SetMeshDensity(double value) {
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_meshdensity = 1;
		}
		else {
			ch_meshdensity = value;
		}
	}

	private void SetMinMaxChartStyle(MinMaxChartStyles flags) {
		ch_minmaxstyle = (int)flags;
	}

	private void SetMissingValue(double value) {
		// This compares against the marker being replaced. Passing the current marker, or NaN,
		// sets it to 32768 rather than keeping it. Every other setter compares incoming values
		// against this field, so changing it changes which input counts as "not given".
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_missingvalue = 32768;
		}
		else {
			ch_missingvalue = value;
		}
	}

	private void SetModelFitKey(bool value) {
		ch_modelfitkey = value;
	}

	public void SetModelSpan(double max) {
		
		// A single value is stored as a one-element span. This is the same shape that the
		// two-argument form produces when min equals max.
		ch_modelspan = new double[] { max };
		
	}


	public void SetModelSpan() {
		// An empty span clears the setting.
		ch_modelspan = new double[0];
	}

	public void SetModelSpan(double min, double max) {
		// Example: (2, 9) stores {2, 9}. (5, 5) is reduced to {5}, because EQReduce finds both
		// values equal and Take keeps only the first.
		double[] temp = SharpArrays.Join(min, max);
		if(EQReduce(temp)) {
			temp = SharpArrays.Take(1, temp);
		}
		ch_modelspan = (double[])temp.Clone();
	}

	private void SetNotApplicableText(string value) {
		ch_notapplicable = value;
	}

	public void SetNoteBackground(Color fillColor, FillStyle fillStyle) {
		// Each partial overload fills the missing parts from the current stored background, so
		// only the named part changes.
		SetNoteBackground(fillColor, fillStyle, ch_notebkgdnib);
	}

	public void SetNoteBackground(Color fillColor) {
		// The stored pattern is an id, so it is wrapped back into a FillStyle to reach the full
		// overload.
		SetNoteBackground(fillColor, new FillStyle(ch_notebkgdpattern), ch_notebkgdnib);
	}

	public void SetNoteBackground(FillStyle fillStyle) {
		SetNoteBackground(ch_notebkgdcolour, fillStyle, ch_notebkgdnib);
	}

	public void SetNoteBackground(double edgeWidth) {
		SetNoteBackground(ch_notebkgdcolour, new FillStyle(ch_notebkgdpattern), edgeWidth);
	}

	public void SetNoteBackground(Color fillColor, FillStyle fillStyle, double edgeWidth) {
		// The fill style is registered first, and the tile id it returns is stored rather than the
		// FillStyle itself.
		int pattern = DefineTile(fillStyle);
		ch_notebkgdcolour = fillColor;
		ch_notebkgdpattern = pattern;
		ch_notebkgdnib = edgeWidth;
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	public void SetNoteFont(string fontName) {
		// Style comes from the current font id, so the decoration bits in ch_notefontdecor are not
		// carried into the new style unless FontStyleFromId restores them.
		SetNoteFont(fontName, ch_notefontsize, PSB.FontStyleFromId(ch_notefontid), ch_notefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	public void SetNoteFont(double fontSize) {
		// The name and style are read back from the stored font id, and the font is resolved again
		// in the full overload.
		SetNoteFont(PSB.FontNameFromId(ch_notefontid), fontSize, PSB.FontStyleFromId(ch_notefontid), ch_notefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetNoteFont(Color fontColor) {
		SetNoteFont(PSB.FontNameFromId(ch_notefontid), ch_notefontsize, PSB.FontStyleFromId(ch_notefontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetNoteFont(FontStyle fontStyle) {
		SetNoteFont(PSB.FontNameFromId(ch_notefontid), ch_notefontsize, fontStyle, ch_notefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	public void SetNoteFont(string fontName, double fontSize) {
		SetNoteFont(fontName, fontSize, PSB.FontStyleFromId(ch_notefontid), ch_notefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetNoteFont(string fontName, FontStyle fontStyle) {
		SetNoteFont(fontName, ch_notefontsize, fontStyle, ch_notefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetNoteFont(string fontName, Color fontColor) {
		SetNoteFont(fontName, ch_notefontsize, PSB.FontStyleFromId(ch_notefontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetNoteFont(FontStyle fontStyle, Color fontColor) {
		SetNoteFont(PSB.FontNameFromId(ch_notefontid), ch_notefontsize, fontStyle, fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetNoteFont(double fontSize, Color fontColor) {
		SetNoteFont(PSB.FontNameFromId(ch_notefontid), fontSize, PSB.FontStyleFromId(ch_notefontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetNoteFont(string fontName, double fontSize, Color fontColor) {
		SetNoteFont(fontName, fontSize, PSB.FontStyleFromId(ch_notefontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetNoteFont(string fontName, FontStyle fontStyle, Color fontColor) {
		SetNoteFont(fontName, ch_notefontsize, fontStyle, fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetNoteFont(string fontName, double fontSize, FontStyle fontStyle) {
		SetNoteFont(fontName, fontSize, fontStyle, ch_notefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for note font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetNoteFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor) {
		// The style is split the same way as for label fonts. Example: Bold|Underline (5) gives
		// decor 4 and style 1.
		int styleOptions = (int)fontStyle;
		int decorOptions = 4 * (int)Math.Floor(styleOptions / (double)4);
		styleOptions = styleOptions % 4;
		// Only the weight/slant bits take part in font resolution. Underline and strikeout are
		// kept in ch_notefontdecor.
		ch_notefontid = PSB.ResolveFont(fontName, styleOptions);
		ch_notefontsize = fontSize;
		ch_notefontdecor = decorOptions;
		ch_notefontcolour = fontColor;
	}

	/// <summary>
	/// If value is NaN or missing value then value is defaulted to 1.2.
	/// </summary>
	private void SetNoteLineSpacing(double value) {
		// NaN or the missing-value marker restores the note line spacing default of 1.2.
		if (value == ch_missingvalue || Double.IsNaN(value)) {
			ch_notelinespacing = 1.2;
		} else {
			ch_notelinespacing = value;
		}
	}

	public void SetNoteNudge(double nudgeX, double nudgeY) {
		// The nudge is stored as a two-element array, x first, then y.
		ch_notenudge = SharpArrays.Join(nudgeX, nudgeY);
	}

	private void SetNoteStyle(NoteStyles flags) {
		ch_notestyle = (int)flags;
	}

	public void SetOrderOfFit(int orderXY) {
		// The same order is used for both x and y.
		SetOrderOfFit(orderXY, orderXY);
	}

	public void SetOrderOfFit(int orderX, int orderY) {
		// The result is stored as {orderX, orderY}.
		ch_orderoffit = SharpArrays.Join(orderX, orderY);
	}

	public void SetPageLabels(string item) {
		// A single label becomes a one-element list.
		string[] temp = new string[1];
		temp[0] = item;
		SetPageLabels(temp);
	}

	public void SetPageLabels(string[] value) {
		// The labels are copied, so later changes to the caller's array do not change them. A null
		// array throws here.
		ch_pagelabels = (string[])value.Clone();
	}

	/// <summary>
	/// Set the style of the parity limit lines, solid black lines by default.
	/// </summary>
	public void SetParityLimitStyle(Color lineColor, LineStyle lineStyle) {
		// The partial overloads keep the stored colour, dash id or width for any part not given.
		SetParityLimitStyle(lineColor, lineStyle, ch_paritylimitnib);
	}

	/// <summary>
	/// Set the style of the parity limit lines, solid black lines by default.
	/// </summary>
	public void SetParityLimitStyle(Color lineColor) {
		// The stored dash id is wrapped back into a LineStyle so the full overload can define it
		// again.
		SetParityLimitStyle(lineColor, new LineStyle(ch_paritylimitline), ch_paritylimitnib);
	}

	/// <summary>
	/// Set the style of the parity limit lines, solid black lines by default.
	/// </summary>
	public void SetParityLimitStyle(LineStyle lineStyle) {
		SetParityLimitStyle(ch_paritylimitcolour, lineStyle, ch_paritylimitnib);
	}

	/// <summary>
	/// Set the style of the parity limit lines, solid black lines by default.
	/// </summary>
	public void SetParityLimitStyle(double lineWidth) {
		SetParityLimitStyle(ch_paritylimitcolour, new LineStyle(ch_paritylimitline), lineWidth);
	}

	/// <summary>
	/// Set the style of the parity limit lines, solid black lines by default.
	/// </summary>
	public void SetParityLimitStyle(Color lineColor, LineStyle lineStyle, double lineWidth) {
		// DefineDash turns the style into an id. The id is stored, not the LineStyle.
		int dash = DefineDash(lineStyle);
		ch_paritylimitcolour = lineColor;
		ch_paritylimitline = dash;
		ch_paritylimitnib = lineWidth;
	}

	/// <summary>
	/// Change the style of the parity line to a specified color and line style. Defaults to black solid lines if not specified.
	/// </summary>
	public void SetParityLineStyle(Color lineColor, LineStyle lineStyle) {
		SetParityLineStyle(lineColor, lineStyle, ch_paritynib);
	}

	/// <summary>
	/// Change the style of the parity line to a specified color and line style. Defaults to black solid lines if not specified.
	/// </summary>
	public void SetParityLineStyle(Color lineColor) {
		// The current dash id is wrapped into a LineStyle, so only the colour changes.
		SetParityLineStyle(lineColor, new LineStyle(ch_parityline), ch_paritynib);
	}

	/// <summary>
	/// Change the style of the parity line to a specified color and line style. Defaults to black solid lines if not specified.
	/// </summary>
	public void SetParityLineStyle(LineStyle lineStyle) {
		SetParityLineStyle(ch_paritycolour, lineStyle, ch_paritynib);
	}

	/// <summary>
	/// Change the style of the parity line to a specified color and line style. Defaults to black solid lines if not specified.
	/// </summary>
	public void SetParityLineStyle(double lineWidth) {
		SetParityLineStyle(ch_paritycolour, new LineStyle(ch_parityline), lineWidth);
	}

	/// <summary>
	/// Change the style of the parity line to a specified color and line style. Defaults to black solid lines if not specified.
	/// </summary>
	public void SetParityLineStyle(Color lineColor, LineStyle lineStyle, double lineWidth) {
		// DefineDash turns the style into an id. The id is stored, not the LineStyle.
		int dash = DefineDash(lineStyle);
		ch_paritycolour = lineColor;
		ch_parityline = dash;
		ch_paritynib = lineWidth;
	}

	private void SetParityStyle(ParityStyles flags) {
		ch_paritystyle = (int)flags;
	}

	private void SetParityTolerance(double value) {
		// NaN or the missing-value marker sets the parity tolerance to 0.
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_paritylimit = 0;
		}
		else {
			ch_paritylimit = value;
		}
	}

	public void SetParityZoneStyle(Color fillColor, FillStyle fillStyle) {
		SetParityZoneStyle(fillColor, fillStyle, ch_parityzonenib);
	}

	public void SetParityZoneStyle(Color fillColor) {
		// The current tile id is wrapped back into a FillStyle, so only the colour changes.
		SetParityZoneStyle(fillColor, new FillStyle(ch_parityzonepattern), ch_parityzonenib);
	}

	public void SetParityZoneStyle(FillStyle fillStyle) {
		SetParityZoneStyle(ch_parityzonecolour, fillStyle, ch_parityzonenib);
	}

	public void SetParityZoneStyle(double edgeWidth) {
		SetParityZoneStyle(ch_parityzonecolour, new FillStyle(ch_parityzonepattern), edgeWidth);
	}

	public void SetParityZoneStyle(Color fillColor, FillStyle fillStyle, double edgeWidth) {
		// DefineTile turns the fill style into an id, and that id is stored.
		int pattern = DefineTile(fillStyle);
		ch_parityzonecolour = fillColor;
		ch_parityzonepattern = pattern;
		ch_parityzonenib = edgeWidth;
	}

	public void SetPenWidths(int[] lineWidths) {
		// Integer widths are promoted to doubles.
		SetPenWidths(SharpArrays.Promote(lineWidths));
	}

	public void SetPenWidths(double lineWidth) {
		double[] settings = new double[1];
		settings[0] = lineWidth;
		SetPenWidths(settings);
	}

	public void SetPenWidths(int lineWidth) {
		double[] settings = new double[1];
		settings[0] = lineWidth;
		SetPenWidths(settings);
	}

	public void SetPenWidths(double[] lineWidths) {
		// As with lines and markers, ch_nibcycle and ch_Nibs are separate copies.
		ch_nibcycle = (double[])lineWidths.Clone();
		ch_Nibs = (double[])ch_nibcycle.Clone();
	}

	private void SetPerspective(double value) {
		// NaN or the missing-value marker restores the perspective default of 12.
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_perspective = 12;
		}
		else {
			ch_perspective = value;
		}
	}

	public void SetPieCenter(double value) {
		// One value is used for both width and height.
		SetPieCenter(value, value);
	}

	public void SetPieCenter(double width, double height) {
		// The result is stored as {width, height}.
		ch_piecentre = SharpArrays.Join(width, height);
	}

	private void SetPieChartStyle(PieChartStyles flags) {
		ch_piestyle = (int)flags;
	}

	private void SetPieRadius(int value) {
		ch_pieradius = value;
	}

	private void SetPieStartAngle(double value) {
		// NaN or the missing-value marker sets the start angle to 0.
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_piestartangle = 0;
		}
		else {
			ch_piestartangle = value;
		}
	}

	private void SetPolarChartStyle(PolarChartStyles flags) {
		ch_polarstyle = (int)flags;
	}

	private void SetResetOption(ResetOptions flags) {
		ch_resetoptions = (int)flags;
	}

	private void SetResponsePlotStyle(ResponsePlotStyles flags) {
		ch_responsestyle = (int)flags;
	}

	private void SetScatterPlotStyle(ScatterPlotStyles flags) {
		ch_scatterstyle = (int)flags;
	}

	public void SetSelection(int[] mask) {
		// The index form becomes a boolean mask through SharpArrays.LT before it is stored.
		SetSelection(SharpArrays.LT(0, mask));
	}

	public void SetSelection(bool[] mask) {
		// The selection mask is copied. A null mask throws here.
		ch_where = (bool[])mask.Clone();
	}

	private void SetSeriesKey(bool value) {
		ch_serieskey = value;
	}

	public void SetSeriesNames(string newName) {
		string[] temp = new string[1];
		temp[0] = newName;
		SetSeriesNames(temp);
	}

	public void SetSeriesNames(string[] newNames) {
		// The names are copied, so later changes to the caller's array do not change them.
		ch_Series = (string[])newNames.Clone();
	}

	private void SetSoftHyphen(char value) {
		ch_softhyphen = value;
	}

	private void SetStepChartStyle(StepChartStyles flags) {
		ch_stepstyle = (int)flags;
	}

	private void SetSubheading(string value) {
		ch_subhead = value;
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	public void SetSubheadingFont(string fontName) {
		// The typeface changes, while size, colour and the style taken from the current id are
		// kept.
		SetSubheadingFont(fontName, ch_subheadfontsize, PSB.FontStyleFromId(ch_subheadfontid), ch_subheadfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	public void SetSubheadingFont(double fontSize) {
		SetSubheadingFont(PSB.FontNameFromId(ch_subheadfontid), fontSize, PSB.FontStyleFromId(ch_subheadfontid), ch_subheadfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetSubheadingFont(Color fontColor) {
		SetSubheadingFont(PSB.FontNameFromId(ch_subheadfontid), ch_subheadfontsize, PSB.FontStyleFromId(ch_subheadfontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetSubheadingFont(FontStyle fontStyle) {
		SetSubheadingFont(PSB.FontNameFromId(ch_subheadfontid), ch_subheadfontsize, fontStyle, ch_subheadfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	public void SetSubheadingFont(string fontName, double fontSize) {
		SetSubheadingFont(fontName, fontSize, PSB.FontStyleFromId(ch_subheadfontid), ch_subheadfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetSubheadingFont(string fontName, FontStyle fontStyle) {
		SetSubheadingFont(fontName, ch_subheadfontsize, fontStyle, ch_subheadfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetSubheadingFont(string fontName, Color fontColor) {
		SetSubheadingFont(fontName, ch_subheadfontsize, PSB.FontStyleFromId(ch_subheadfontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetSubheadingFont(FontStyle fontStyle, Color fontColor) {
		SetSubheadingFont(PSB.FontNameFromId(ch_subheadfontid), ch_subheadfontsize, fontStyle, fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetSubheadingFont(double fontSize, Color fontColor) {
		SetSubheadingFont(PSB.FontNameFromId(ch_subheadfontid), fontSize, PSB.FontStyleFromId(ch_subheadfontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetSubheadingFont(string fontName, double fontSize, Color fontColor) {
		SetSubheadingFont(fontName, fontSize, PSB.FontStyleFromId(ch_subheadfontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetSubheadingFont(string fontName, FontStyle fontStyle, Color fontColor) {
		SetSubheadingFont(fontName, ch_subheadfontsize, fontStyle, fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetSubheadingFont(string fontName, double fontSize, FontStyle fontStyle) {
		SetSubheadingFont(fontName, fontSize, fontStyle, ch_subheadfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for subheading font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetSubheadingFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor) {
		// The style is split as for label fonts: decoration bits (4 and up) go to
		// ch_subheadfontdecor, and the low two bits go to font resolution.
		int styleOptions = (int)fontStyle;
		int decorOptions = 4 * (int)Math.Floor(styleOptions / (double)4);
		styleOptions = styleOptions % 4;
		ch_subheadfontid = PSB.ResolveFont(fontName, styleOptions);
		ch_subheadfontsize = fontSize;
		ch_subheadfontdecor = decorOptions;
		ch_subheadfontcolour = fontColor;
	}

	public void SetTablePosition(double xPosition, double yPosition) {
		// Without a width, the width 0 is stored.
		SetTablePosition(xPosition, yPosition, 0);
	}

	public void SetTablePosition(double xPosition, double yPosition, double width) {
		// The result is stored as {x, y, width}.
		ch_tableposition = SharpArrays.Join(xPosition, SharpArrays.Join(yPosition, width));
	}

	private void SetTableStyle(TableStyles flags) {
		ch_tablestyle = (int)flags;
	}

	private void SetTease(double value) {
		// NaN or the missing-value marker sets tease to 0.
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_tease = 0;
		}
		else {
			ch_tease = value;
		}
	}

	private void SetTickMarkWidth(double value) {
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			// NaN or the missing-value marker sets the tick width to -1.
			ch_tickwidth = -1;
		}
		else {
			ch_tickwidth = value;
		}
	}

	private void SetTitleBar(string value) {
		ch_titlebar = value;
	}

	private void SetTowerAspect(double value) {
		// NaN or the missing-value marker sets the tower aspect to 1.
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			ch_toweraspect = 1;
		}
		else {
			ch_toweraspect = value;
		}
	}

	private void SetTowerChartStyle(TowerChartStyles flags) {
		ch_towerstyle = (int)flags;
	}

	/// <summary>
	/// This method sets a common fill style for all three surfaces in a tower chart.
	/// </summary>
	public void SetTowerFillStyles(FillStyle pattern) {
		// The same style goes to the top, face and edge surfaces.
		SetTowerFillStyles(pattern, pattern, pattern);
	}

	/// <summary>
	/// This method sets different fill styles for the top, face and edge surfaces in a tower chart.
	/// </summary>
	public void SetTowerFillStyles(FillStyle topStyle, FillStyle faceStyle, FillStyle edgeStyle) {
		// Only filltype is kept from each FillStyle. Other parts of the FillStyle are not stored
		// here, and no tile is defined.
		int t = topStyle.filltype;
		int f = faceStyle.filltype;
		int e = edgeStyle.filltype;
		// The result is stored in the order top, face, edge.
		ch_towerpatterns = SharpArrays.Join(t, SharpArrays.Join(f, e));
	}

	private void SetTowerLimit(int value) {
		ch_towerlimit = value;
	}

	private void SetTraceChartStyle(TraceChartStyles flags) {
		ch_tracestyle = (int)flags;
	}

	public void SetTrellis(int cellCount) {
		// A single count is made into a one-element array before it is passed to CH_MAKETRELLIS.
		CH_MAKETRELLIS(SharpArrays.Ravel(cellCount));	
	}

	public void SetTrellis(int down, int across) {
		// The two counts are passed down first, then across.
		CH_MAKETRELLIS(SharpArrays.Join(down, across));	
	}

	private void SetTrellisStyle(TrellisStyles flags) {
		ch_trellisstyle = (int)flags;
	}

	private void SetTrendLineKey(bool value) {
		ch_trendlinekey = value;
	}

	private void SetTriangleStyle(TriangleStyles flags) {
		ch_trianglestyle = (int)flags;
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	public void SetValueFont(string fontName) {
		// The typeface changes, while size, colour and the style read from the current id are
		// kept.
		SetValueFont(fontName, ch_valuefontsize, PSB.FontStyleFromId(ch_valuefontid), ch_valuefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	public void SetValueFont(double fontSize) {
		SetValueFont(PSB.FontNameFromId(ch_valuefontid), fontSize, PSB.FontStyleFromId(ch_valuefontid), ch_valuefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetValueFont(Color fontColor) {
		SetValueFont(PSB.FontNameFromId(ch_valuefontid), ch_valuefontsize, PSB.FontStyleFromId(ch_valuefontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetValueFont(FontStyle fontStyle) {
		SetValueFont(PSB.FontNameFromId(ch_valuefontid), ch_valuefontsize, fontStyle, ch_valuefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	public void SetValueFont(string fontName, double fontSize) {
		SetValueFont(fontName, fontSize, PSB.FontStyleFromId(ch_valuefontid), ch_valuefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetValueFont(string fontName, FontStyle fontStyle) {
		SetValueFont(fontName, ch_valuefontsize, fontStyle, ch_valuefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetValueFont(string fontName, Color fontColor) {
		SetValueFont(fontName, ch_valuefontsize, PSB.FontStyleFromId(ch_valuefontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetValueFont(FontStyle fontStyle, Color fontColor) {
		SetValueFont(PSB.FontNameFromId(ch_valuefontid), ch_valuefontsize, fontStyle, fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetValueFont(double fontSize, Color fontColor) {
		SetValueFont(PSB.FontNameFromId(ch_valuefontid), fontSize, PSB.FontStyleFromId(ch_valuefontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetValueFont(string fontName, double fontSize, Color fontColor) {
		SetValueFont(fontName, fontSize, PSB.FontStyleFromId(ch_valuefontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetValueFont(string fontName, FontStyle fontStyle, Color fontColor) {
		SetValueFont(fontName, ch_valuefontsize, fontStyle, fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetValueFont(string fontName, double fontSize, FontStyle fontStyle) {
		SetValueFont(fontName, fontSize, fontStyle, ch_valuefontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for value font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetValueFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor) {
		// The style is split as for label fonts. Example: Italic|Strikeout (10) gives decor 8 and
		// style 2.
		int styleOptions = (int)fontStyle;
		int decorOptions = 4 * (int)Math.Floor(styleOptions / (double)4);
		styleOptions = styleOptions % 4;
		ch_valuefontid = PSB.ResolveFont(fontName, styleOptions);
		ch_valuefontsize = fontSize;
		ch_valuefontdecor = decorOptions;
		ch_valuefontcolour = fontColor;
	}

	/// <summary>
	/// If value is NaN or missing value then value is defaulted to 1.1.
	/// </summary>
	private void SetValueLineSpacing(double value) {
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			// NaN or the missing-value marker restores the value line spacing default of 1.1.
			ch_valuelinespacing = 1.1;
		}
		else {
			ch_valuelinespacing = value;
		}
	}

	public void SetValueNudge(double nudgeX, double nudgeY) {
		// The value nudge is stored as {x, y}.
		ch_valuenudge = SharpArrays.Join(nudgeX, nudgeY);
	}

	private void SetValueTagAngle(double value) {
		if(value==ch_missingvalue || Double.IsNaN(value)) {
			// NaN or the missing-value marker restores the value tag angle default of 34.
			ch_valueangle = 34;
		}
		else {
			ch_valueangle = value;
		}
	}

	private void SetValueTagFormat(string value) {
		ch_valuetagformat = value;
	}

	private void SetValueTagStyle(ValueTagStyles flags) {
		ch_valuestyle = (int)flags;
	}

	/// <summary>
	/// Provide a replacement text string to label a data point or bar in a plot.
	/// </summary>
	/// <remarks>The text tag is comma-separated so that each coordinate gets its own label.</remarks>
	/// <param name="label">Comma-separated text tags</param>
	public void SetValueTags(string label) {
		// Example: "a,b,c" gives three tags. "" gives one empty tag, and "a,,b" keeps an empty
		// middle tag. A null label throws here.
		string[] temp = label.Split(',');
		SetValueTags(temp);
	}

	/// <summary>
	/// Provide a list of replacement text tags to associate with a data series.
	/// </summary>
	/// <param name="labels">List of lists of value tags.</param>
	public void SetValueTags(string[][] labels) {
		ch_valuetags = _transposeRows(labels);
	}

	/// <summary>
	/// Provide a list of numeric values to convert to text value tags to associate with a data series. 
	/// </summary>
	/// <param name="values">List of values to be converted to text.</param>
	public void SetValueTags(int[] values) {
		// The numbers are formatted with the value tag format stored at the time of this call.
		// Changing the format afterwards does not reformat these tags.
		ch_valuetags = _numtovsv(ch_valuetagformat, values);
	}

	/// <summary>
	/// Provide a list of numeric values to convert to text value tags to associate with a data series. 
	/// </summary>
	/// <param name="values">List of values to be converted to text.</param>
	public void SetValueTags(double[] values) {
		ch_valuetags = _numtovsv(ch_valuetagformat, values);
	}

	/// <summary>
	/// Provide a list of replacement text tags to associate with a data series.
	/// </summary>
	/// <param name="labels">List of value tags.</param>
	public void SetValueTags(string[] labels) {
		// Each label string is split again by splitEach before it is stored.
		ch_valuetags = splitEach(labels);
	}

	private void SetVectorStyle(VectorStyles flags) {
		ch_vectorstyle = (int)flags;
	}

	private void SetVennDiagramStyle(VennDiagramStyles flags) {
		ch_vennstyle = (int)flags;
	}

	public void SetViewpoint(double roll, double pitch, double yaw) {
		// The viewpoint is stored as {roll, pitch, yaw}.
		ch_viewpoint = SharpArrays.Join(roll, SharpArrays.Join(pitch, yaw));
	}

	/// <summary>
	/// This method sets a common fill style for all three surfaces in a wall chart.
	/// </summary>
	public void SetWallFillStyles(FillStyle pattern) {
		// The same style goes to the top, face and edge surfaces of the wall.
		SetWallFillStyles(pattern, pattern, pattern);
	}

	/// <summary>
	/// This method sets different fill styles for the top, face and edge surfaces in a wall chart.
	/// </summary>
	public void SetWallFillStyles(FillStyle topStyle, FillStyle faceStyle, FillStyle edgeStyle) {
		// Only filltype is kept from each FillStyle, and the result is stored in the order top,
		// face, edge.
		int t = topStyle.filltype;
		int f = faceStyle.filltype;
		int e = edgeStyle.filltype;
		ch_wallpatterns = SharpArrays.Join(t, SharpArrays.Join(f, e));
	}

	public void SetWeightings(double value) {
		double[] settings = new double[1];
		settings[0] = value;
		SetWeightings(settings);
	}

	public void SetWeightings(int[] value) {
		// Integer weights are promoted to doubles.
		SetWeightings(SharpArrays.Promote(value));
	}

	public void SetWeightings() {
		// An empty array clears the weightings.
		ch_weights = new double[0];
	}

	public void SetWeightings(double[] value) {
		// The weights are copied. A null array throws here.
		ch_weights = (double[])value.Clone();
	}

	private void SetXAxisStyle(XAxisStyles flags) {
		ch_xstyle = (int)flags;
	}

	private void SetXBarChartStyle(XBarChartStyles flags) {
		ch_xbarstyle = (int)flags;
	}

	private void SetXCaption(string value) {
		ch_xcaption = value;
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	public void SetXCaptionFont(string fontName) {
		// The typeface changes, while size, colour and the style from the current id are kept.
		SetXCaptionFont(fontName, ch_xcaptionfontsize, PSB.FontStyleFromId(ch_xcaptionfontid), ch_xcaptionfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	public void SetXCaptionFont(double fontSize) {
		SetXCaptionFont(PSB.FontNameFromId(ch_xcaptionfontid), fontSize, PSB.FontStyleFromId(ch_xcaptionfontid), ch_xcaptionfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetXCaptionFont(Color fontColor) {
		SetXCaptionFont(PSB.FontNameFromId(ch_xcaptionfontid), ch_xcaptionfontsize, PSB.FontStyleFromId(ch_xcaptionfontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetXCaptionFont(FontStyle fontStyle) {
		SetXCaptionFont(PSB.FontNameFromId(ch_xcaptionfontid), ch_xcaptionfontsize, fontStyle, ch_xcaptionfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	public void SetXCaptionFont(string fontName, double fontSize) {
		SetXCaptionFont(fontName, fontSize, PSB.FontStyleFromId(ch_xcaptionfontid), ch_xcaptionfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetXCaptionFont(string fontName, FontStyle fontStyle) {
		SetXCaptionFont(fontName, ch_xcaptionfontsize, fontStyle, ch_xcaptionfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetXCaptionFont(string fontName, Color fontColor) {
		SetXCaptionFont(fontName, ch_xcaptionfontsize, PSB.FontStyleFromId(ch_xcaptionfontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetXCaptionFont(FontStyle fontStyle, Color fontColor) {
		SetXCaptionFont(PSB.FontNameFromId(ch_xcaptionfontid), ch_xcaptionfontsize, fontStyle, fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetXCaptionFont(double fontSize, Color fontColor) {
		SetXCaptionFont(PSB.FontNameFromId(ch_xcaptionfontid), fontSize, PSB.FontStyleFromId(ch_xcaptionfontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetXCaptionFont(string fontName, double fontSize, Color fontColor) {
		SetXCaptionFont(fontName, fontSize, PSB.FontStyleFromId(ch_xcaptionfontid), fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetXCaptionFont(string fontName, FontStyle fontStyle, Color fontColor) {
		SetXCaptionFont(fontName, ch_xcaptionfontsize, fontStyle, fontColor);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	public void SetXCaptionFont(string fontName, double fontSize, FontStyle fontStyle) {
		SetXCaptionFont(fontName, fontSize, fontStyle, ch_xcaptionfontcolour);
	}

	/// <summary>
	/// Specify typeface, size and colour for x-axis caption font.
	/// </summary>
	/// <param name="fontName">Name of typeface, or "" for any fixed-width font.</param>
	/// <param name="fontSize">Size (1/72") as a multiple of the nominal size.</param>
	/// <param name="fontStyle">Name of FontStyle type, e.g. Bold.</param>
	/// <param name="fontColor">Colour of the text.</param>
	public void SetXCaptionFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor) {
		// The style is split as for label fonts: for Bold|Underline (5), decor is 4 and style is
		// 1.
		int styleOptions = (int)fontStyle;
		int decorOptions = 4*(int)Math.Floor(styleOptions/ (double)(4));
		styleOptions = styleOptions % 4;
		ch_xcaptionfontid = PSB.ResolveFont(fontName, styleOptions);
		ch_xcaptionfontsize = fontSize;
		ch_xcaptionfontdecor = decorOptions;
		ch_xcaptionfontcolour = fontColor;
	}

	private void SetXCaptionFormat(string value) {
		ch_xcaptionformat = value;
	}

	public void SetXDataRange(double value) {
		// A single value becomes a one-element range list.
		double[] settings = new double[1];
		settings[0] = value;
		SetXDataRange(settings);
	}

	/// <summary>
	/// Specify the range of x-axis values likely to occur in a chart.
	/// </summary>
	/// <param name="value">A list of one or more deltas to the expected xrange.</param>
	public void SetXDataRange(int[] value) {
		// Integer deltas are promoted to doubles.
		SetXDataRange(SharpArrays.Promote(value));
	}

	public void SetXDataRange(double[][] valueset) {
		// The jagged set is flattened with SharpArrays.Enlist into one list before it is stored.
		SetXDataRange(SharpArrays.Enlist(valueset));
	}
}
}
