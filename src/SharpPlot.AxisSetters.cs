/*
 * Holds the setters that configure the X, Y and Z axes of the plot, and each one only writes ch_
 * fields that other parts of the class read later. Most settings have a family of overloads that
 * all end in one overload per setting, and only that overload normalises the input: it copies
 * arrays, reduces data ranges to two values, splits a font style into a base style and a
 * decoration, and replaces a missing or NaN scalar with a default. The partial font overloads fill
 * the parts they are not given from the current font fields, so their result depends on earlier
 * calls. The label setters that format numbers read the current format and style fields when they
 * are called, so those fields must be set first. An empty array is how a cleared setting is
 * stored.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Garvirel
{
	public partial class SharpPlot
	{
		//start SetXDataRange

		public void SetXDataRange(int[][] valueset)
		{
			// Enlist turns the jagged int array into one flat array, Promote converts it to
			// doubles, and the double[] overload then reduces it to a range.
			this.SetXDataRange(SharpArrays.Promote(SharpArrays.Enlist(valueset)));
			return;
		}//end function

		public void SetXDataRange(double[] value)
		{
			// For non-empty input the array is replaced by a new two-element array joined from
			// MinReduce and MaxReduce, so only two values are kept however many points are passed.
			// Empty input is kept as it is, which leaves the range unset.
			if(!SharpArrays.IsEmpty(value))value=SharpArrays.Join(SharpArrays.MinReduce(value),SharpArrays.MaxReduce(value));
			// The clone keeps the caller's array out of the stored state in the empty case too,
			// where no new array was built by Join.
			ch_xdatarange=(double[])value.Clone();
			return;
		}//end function

		//end SetXDataRange

		//start SetXDateFormat

		private void SetXDateFormat(string value)
		{
			// The value is stored without checks and only takes effect through SetXLabels(int[]),
			// which passes ch_xdateformat to _int2labs at call time, so set it before those
			// labels.
			ch_xdateformat=value;
			return;
		}//end function

		//end SetXDateFormat

		//start SetXDatumLines

		public void SetXDatumLines(double value)
		{
			// The single value is wrapped in a one-element array so that every datum overload ends
			// in the double[] version.
			this.SetXDatumLines(new double[1]{value});
			return;
		}//end function

		public void SetXDatumLines(int[] value)
		{
			// Promote converts the integer positions to doubles before they are stored.
			this.SetXDatumLines(SharpArrays.Promote(value));
			return;
		}//end function

		public void SetXDatumLines()
		{
			// An empty array is the cleared state, the same thing an empty double[] passed to the
			// last overload produces.
			ch_xdatum=new double[0];
			return;
		}//end function

		public void SetXDatumLines(double[] value)
		{
			// Later edits to the caller's array do not reach ch_xdatum; a null argument throws
			// NullReferenceException at Clone.
			ch_xdatum = (double[])value.Clone();
			return;
		}//end function

		//end SetXDatumLines

		//start SetXDatumThreshold

		private void SetXDatumThreshold(double value)
		{
			// value!=value is true only for NaN, so both NaN and the plot's missing-value sentinel
			// store -1 instead; for example NaN stores -1 and 2.5 stores 2.5.
			if((value==ch_missingvalue)|| (value!=value)){ch_xdatumthreshold=-1;return;}
			ch_xdatumthreshold=value;
			return;
		}//end function

		//end SetXDatumThreshold

		//start SetXFactor

		private void SetXFactor(double value)
		{
			// The same sentinel and NaN test resets the factor to 1 rather than storing an
			// unusable value.
			if((value==ch_missingvalue)|| (value!=value)){ch_xfactor=1;return;}
			ch_xfactor=value;
			return;
		}//end function

		//end SetXFactor

		//start SetXGridLines

		public void SetXGridLines(double value)
		{
			this.SetXGridLines(new double[1]{value});
			return;
		}//end function

		public void SetXGridLines(int[] value)
		{
			// Integer grid positions are promoted to doubles and then copied by the double[]
			// overload.
			this.SetXGridLines(SharpArrays.Promote(value));
			return;
		}//end function

		public void SetXGridLines()
		{
			// Clearing stores an empty array, not null, so readers can rely on the field being an
			// array.
			ch_xgrid=new double[0];
			return;
		}//end function

		public void SetXGridLines(double[] value)
		{
			// The array is copied as with the datum lines, and null input throws here as well.
			ch_xgrid = (double[])value.Clone();
			return;
		}//end function

		//end SetXGridLines

		//start SetXGridThreshold

		private void SetXGridThreshold(double value)
		{
			// A missing or NaN grid threshold is stored as -1, by the same rule as the datum
			// threshold.
			if((value==ch_missingvalue)|| (value!=value)){ch_xgridthreshold=-1;return;}
			ch_xgridthreshold=value;
			return;
		}//end function

		//end SetXGridThreshold

		//start SetXIntercept

		private void SetXIntercept(double position)
		{
			// A missing or NaN position clears the intercept to an empty array; otherwise Ravel
			// wraps the position in an array, so ch_xintercept is always an array and never a bare
			// double.
			if((position==ch_missingvalue)|| (position!=position)){ch_xintercept=new double[0];return;}
			ch_xintercept=SharpArrays.Ravel(position);
			return;
		}//end function

		//end SetXIntercept

		//start SetXLabelAngle

		private void SetXLabelAngle(double value)
		{
			// A missing or NaN angle stores 34 rather than leaving the old angle in place.
			if((value==ch_missingvalue)|| (value!=value)){ch_xangle=34;return;}
			ch_xangle=value;
			return;
		}//end function

		//end SetXLabelAngle

		//start SetXLabelFont

		public void SetXLabelFont(string fontName)
		{
			// Each partial overload fills the parts it is not given from the current state: the
			// name from FontNameFromId, the style from FontStyleFromId of ch_xlabelfontid, and the
			// size and colour from their fields. It then calls the four-argument overload.
			// ch_xlabelfontdecor is never passed on; the decoration is worked out again from
			// whatever style FontStyleFromId returns.
			this.SetXLabelFont(fontName, ch_xlabelfontsize, PSB.FontStyleFromId(ch_xlabelfontid), ch_xlabelfontcolour);
			return;
		}//end function

		public void SetXLabelFont(double fontSize)
		{
			this.SetXLabelFont(PSB.FontNameFromId(ch_xlabelfontid), fontSize, PSB.FontStyleFromId(ch_xlabelfontid), ch_xlabelfontcolour);
			return;
		}//end function

		public void SetXLabelFont(Color fontColor)
		{
			this.SetXLabelFont(PSB.FontNameFromId(ch_xlabelfontid), ch_xlabelfontsize, PSB.FontStyleFromId(ch_xlabelfontid), fontColor);
			return;
		}//end function

		public void SetXLabelFont(FontStyle fontStyle)
		{
			// Only the style changes here; the name, size and colour come from the current fields.
			this.SetXLabelFont(PSB.FontNameFromId(ch_xlabelfontid), ch_xlabelfontsize, fontStyle, ch_xlabelfontcolour);
			return;
		}//end function

		public void SetXLabelFont(string fontName, double fontSize)
		{
			this.SetXLabelFont(fontName, fontSize, PSB.FontStyleFromId(ch_xlabelfontid), ch_xlabelfontcolour);
			return;
		}//end function

		public void SetXLabelFont(string fontName, FontStyle fontStyle)
		{
			this.SetXLabelFont(fontName, ch_xlabelfontsize, fontStyle, ch_xlabelfontcolour);
			return;
		}//end function

		public void SetXLabelFont(string fontName, Color fontColor)
		{
			this.SetXLabelFont(fontName, ch_xlabelfontsize, PSB.FontStyleFromId(ch_xlabelfontid), fontColor);
			return;
		}//end function

		public void SetXLabelFont(FontStyle fontStyle, Color fontColor)
		{
			this.SetXLabelFont(PSB.FontNameFromId(ch_xlabelfontid), ch_xlabelfontsize, fontStyle, fontColor);
			return;
		}//end function

		public void SetXLabelFont(double fontSize, Color fontColor)
		{
			this.SetXLabelFont(PSB.FontNameFromId(ch_xlabelfontid), fontSize, PSB.FontStyleFromId(ch_xlabelfontid), fontColor);
			return;
		}//end function

		public void SetXLabelFont(string fontName, double fontSize, Color fontColor)
		{
			this.SetXLabelFont(fontName, fontSize, PSB.FontStyleFromId(ch_xlabelfontid), fontColor);
			return;
		}//end function

		public void SetXLabelFont(string fontName, FontStyle fontStyle, Color fontColor)
		{
			this.SetXLabelFont(fontName, ch_xlabelfontsize, fontStyle, fontColor);
			return;
		}//end function

		public void SetXLabelFont(string fontName, double fontSize, FontStyle fontStyle)
		{
			this.SetXLabelFont(fontName, fontSize, fontStyle, ch_xlabelfontcolour);
			return;
		}//end function

		public void SetXLabelFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor)
		{
			// The FontStyle flags are split in two: tdecor keeps the bits worth 4 and above
			// (Underline 4, Strikeout 8), and tfstyle keeps the low two bits (Bold 1, Italic 2).
			// For example, Bold|Underline is 5, so tdecor=4*floor(5/4)=4 and tfstyle=5%4=1.
			// Bold|Italic|Strikeout is 11, giving tdecor=8 and tfstyle=3.
			int tfstyle=(int)fontStyle;
			// The integer division tfstyle/4 already truncates, so Floor leaves the quotient
			// unchanged for non-negative styles.
			int tdecor=(4*(int)System.Math.Floor((double)(tfstyle/((int)4))));
			tfstyle=((int)((int)(tfstyle)%(4)));
			// Only the base style goes to ResolveFont with the name. The returned id is what
			// FontNameFromId and FontStyleFromId later read, so the name and style are kept only
			// through this id.
			ch_xlabelfontid=PSB.ResolveFont(fontName,tfstyle);
			ch_xlabelfontsize=fontSize;
			// The decoration is stored apart from the font id, because the id was resolved without
			// those bits.
			ch_xlabelfontdecor=tdecor;
			ch_xlabelfontcolour=fontColor;
			return;
		}//end function

		//end SetXLabelFont

		//start SetXLabelFormat

		private void SetXLabelFormat(string value)
		{
			// SetXLabels(int[]) and SetXLabels(double[]) read this format when they are called, so
			// labels set earlier are not rebuilt when the format changes.
			ch_xlabelformat=value;
			return;
		}//end function

		//end SetXLabelFormat

		//start SetXLabelNudge

		public void SetXLabelNudge(double nudgeX, double nudgeY)
		{
			// The nudge is stored as a two-element array, X offset first and Y offset second.
			ch_xlabelnudge=SharpArrays.Join(nudgeX,nudgeY);
			return;
		}//end function

		//end SetXLabelNudge

		//start SetXLabels

		public void SetXLabels(string label)
		{
			// The text is split on commas with no trimming, so "Jan,Feb,Mar" gives three labels
			// and "a, b" gives "a" and " b". The parts then go through the string[] overload. A
			// null label throws NullReferenceException at Split.
			this.SetXLabels(label.Split(new Char[1]{','}));
			return;
		}//end function

		public void SetXLabels(string[][] labels)
		{
			// The jagged rows are passed to _transposeRows, and its result becomes the label set.
			ch_xlabels=(_transposeRows(labels));
			return;
		}//end function

		public void SetXLabels(int[] values)
		{
			// The labels are built now from ch_xlabelformat, ch_xstyle and ch_xdateformat, so set
			// those first. This call passes 1 where the Y version passes 2.
			ch_xlabels=(_int2labs(ch_xlabelformat,1,ch_xstyle,ch_xdateformat,values));
			return;
		}//end function

		public void SetXLabels(double[] values)
		{
			// The values are turned into labels now, using the current ch_xlabelformat.
			ch_xlabels=(_numtovsv(ch_xlabelformat,values));
			return;
		}//end function

		public void SetXLabels(string[] labels)
		{
			// Each string goes through splitEach before it is stored, which is also where the
			// comma-separated overload ends up.
			ch_xlabels=(splitEach(labels));
			return;
		}//end function

		//end SetXLabels

		//start SetXRange

		public void SetXRange(double max)
		{
			// The one-element form holds only the single given value.
			this.ch_xrange = new double[1]{max};
			return;
		}//end function

		public void SetXRange()
		{
			// An empty array means no explicit range is set.
			ch_xrange=new double[0];
			return;
		}//end function

		public void SetXRange(double min, double max)
		{
			double[] tvalue;
			tvalue=SharpArrays.Join(min,max);
			// The pair is joined first. When EQReduce returns true for it, Take(1) keeps only the
			// first element, min, which is the same one-element shape SetXRange(double) stores.
			if(this.EQReduce((double[])tvalue))tvalue=SharpArrays.Take(1,(double[])tvalue);;
			ch_xrange = (double[])tvalue.Clone();

			return;
		}//end function

		//end SetXRange

		//start SetXTickLengths

		public void SetXTickLengths(double value)
		{
			// The single length is wrapped so that the double[] overload does the storing.
			this.SetXTickLengths(new double[1]{value});
			return;
		}//end function

		public void SetXTickLengths(int[] value)
		{
			this.SetXTickLengths(SharpArrays.Promote(value));
			return;
		}//end function

		public void SetXTickLengths()
		{
			// Clearing stores an empty array rather than null.
			ch_xticklen=new double[0];
			return;
		}//end function

		public void SetXTickLengths(double[] value)
		{
			// A copy is kept so that the caller's array can change without moving the stored tick
			// lengths.
			ch_xticklen = (double[])value.Clone();
			return;
		}//end function

		//end SetXTickLengths

		//start SetXTickMarks

		public void SetXTickMarks(double majorInterval)
		{
			// Passing 0 minor ticks and no placements means a non-positive majorInterval falls
			// into the placement branch. For example, SetXTickMarks(-2) stores an empty tick array
			// with ch_xtickpreset true.
			this.SetXTickMarks(majorInterval, 0, new double[0]);
			return;
		}//end function

		public void SetXTickMarks(double majorInterval, int minorTickCount)
		{
			this.SetXTickMarks(majorInterval, minorTickCount, new double[0]);
			return;
		}//end function

		public void SetXTickMarks(double[] tickPlacement)
		{
			// The interval of 0 forces the explicit-placement branch, so the positions are stored
			// as given.
			this.SetXTickMarks(0, 0, tickPlacement);
			return;
		}//end function

		public void SetXTickMarks(int[] tickPlacement)
		{
			// Integer positions are promoted to doubles before they reach the placement branch.
			this.SetXTickMarks(0, 0, SharpArrays.Promote(tickPlacement));
			return;
		}//end function

		public void SetXTickMarks()
		{
			// Clearing also resets the preset flag, so an empty array is not read as an empty list
			// of explicit positions.
			ch_xtick=new double[0];
			ch_xtickpreset=false;
			return;
		}//end function

		private void SetXTickMarks(double majorInterval, int minorTickCount, double[] tickPlacement)
		{
			// Only a positive interval selects the interval form. For example, (5,4) stores {5,4}
			// and (5,0) stores {5}, both with preset false, while (0,0,{0,10,25}) stores a copy of
			// the three positions with preset true.
			if(0 < majorInterval)
			{
				// A minor count of zero or less is dropped, which leaves the one-element interval
				// form.
				if(0 < minorTickCount)
				{
					ch_xtick=SharpArrays.Promote(SharpArrays.Join(majorInterval,minorTickCount));
				}
				else
				{
					ch_xtick=SharpArrays.Promote(SharpArrays.Ravel(majorInterval));
				}//end if
				// Readers need ch_xtickpreset to tell how to read ch_xtick: false means interval
				// and minor count, true means explicit positions.
				ch_xtickpreset=false;
			}
			else
			{
				ch_xtick = (double[])tickPlacement.Clone();
				ch_xtickpreset=true;
			}//end if

			return;
		}//end function

		//end SetXTickMarks

		//start SetXTickStyle

		private void SetXTickStyle(XTickStyles flags)
		{
			// The enum is stored as its int value, so combined flags keep all their bits.
			ch_xtickstyle=(int)flags;
			return;
		}//end function

		//end SetXTickStyle

		//start SetXTimeFormat

		private void SetXTimeFormat(string value)
		{
			ch_xtimeformat=value;
			return;
		}//end function

		//end SetXTimeFormat

		//start SetXTrackFormat

		private void SetXTrackFormat(string value)
		{
			ch_xtrackformat=value;
			return;
		}//end function

		//end SetXTrackFormat

		//start SetXZones

		public void SetXZones(Zone value)
		{
			// The single zone is wrapped in a one-element array and stored by the array overload.
			this.SetXZones(new Zone[1]{value});
			return;
		}//end function

		public void SetXZones(Zone[] value)
		{
			// Array.Clone makes a shallow copy, so a later change to the caller's array does not
			// reach ch_xzones.
			ch_xzones = (Zone[])value.Clone();
			return;
		}//end function

		//end SetXZones

		//start SetYAxisStyle

		private void SetYAxisStyle(YAxisStyles flags)
		{
			// ch_ystyle is read by SetYLabels(int[]) when it builds labels, so it must be set
			// before those labels.
			ch_ystyle=(int)flags;
			return;
		}//end function

		//end SetYAxisStyle

		//start SetYCaption

		private void SetYCaption(string value)
		{
			ch_ycaption=value;
			return;
		}//end function

		//end SetYCaption

		//start SetYCaptionFont

		public void SetYCaptionFont(string fontName)
		{
			this.SetYCaptionFont(fontName, ch_ycaptionfontsize, PSB.FontStyleFromId(ch_ycaptionfontid), ch_ycaptionfontcolour);
			return;
		}//end function

		public void SetYCaptionFont(double fontSize)
		{
			this.SetYCaptionFont(PSB.FontNameFromId(ch_ycaptionfontid), fontSize, PSB.FontStyleFromId(ch_ycaptionfontid), ch_ycaptionfontcolour);
			return;
		}//end function

		public void SetYCaptionFont(Color fontColor)
		{
			this.SetYCaptionFont(PSB.FontNameFromId(ch_ycaptionfontid), ch_ycaptionfontsize, PSB.FontStyleFromId(ch_ycaptionfontid), fontColor);
			return;
		}//end function

		public void SetYCaptionFont(FontStyle fontStyle)
		{
			this.SetYCaptionFont(PSB.FontNameFromId(ch_ycaptionfontid), ch_ycaptionfontsize, fontStyle, ch_ycaptionfontcolour);
			return;
		}//end function

		public void SetYCaptionFont(string fontName, double fontSize)
		{
			this.SetYCaptionFont(fontName, fontSize, PSB.FontStyleFromId(ch_ycaptionfontid), ch_ycaptionfontcolour);
			return;
		}//end function

		public void SetYCaptionFont(string fontName, FontStyle fontStyle)
		{
			this.SetYCaptionFont(fontName, ch_ycaptionfontsize, fontStyle, ch_ycaptionfontcolour);
			return;
		}//end function

		public void SetYCaptionFont(string fontName, Color fontColor)
		{
			this.SetYCaptionFont(fontName, ch_ycaptionfontsize, PSB.FontStyleFromId(ch_ycaptionfontid), fontColor);
			return;
		}//end function

		public void SetYCaptionFont(FontStyle fontStyle, Color fontColor)
		{
			this.SetYCaptionFont(PSB.FontNameFromId(ch_ycaptionfontid), ch_ycaptionfontsize, fontStyle, fontColor);
			return;
		}//end function

		public void SetYCaptionFont(double fontSize, Color fontColor)
		{
			this.SetYCaptionFont(PSB.FontNameFromId(ch_ycaptionfontid), fontSize, PSB.FontStyleFromId(ch_ycaptionfontid), fontColor);
			return;
		}//end function

		public void SetYCaptionFont(string fontName, double fontSize, Color fontColor)
		{
			this.SetYCaptionFont(fontName, fontSize, PSB.FontStyleFromId(ch_ycaptionfontid), fontColor);
			return;
		}//end function

		public void SetYCaptionFont(string fontName, FontStyle fontStyle, Color fontColor)
		{
			this.SetYCaptionFont(fontName, ch_ycaptionfontsize, fontStyle, fontColor);
			return;
		}//end function

		public void SetYCaptionFont(string fontName, double fontSize, FontStyle fontStyle)
		{
			this.SetYCaptionFont(fontName, fontSize, fontStyle, ch_ycaptionfontcolour);
			return;
		}//end function

		public void SetYCaptionFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor)
		{
			int tfstyle=(int)fontStyle;
			int tdecor=(4*(int)System.Math.Floor((double)(tfstyle/((int)4))));
			tfstyle=((int)((int)(tfstyle)%(4)));
			ch_ycaptionfontid=PSB.ResolveFont(fontName,tfstyle);
			ch_ycaptionfontsize=fontSize;
			ch_ycaptionfontdecor=tdecor;
			ch_ycaptionfontcolour=fontColor;
			return;
		}//end function

		//end SetYCaptionFont

		//start SetYCaptionFormat

		private void SetYCaptionFormat(string value)
		{
			ch_ycaptionformat=value;
			return;
		}//end function

		//end SetYCaptionFormat

		//start SetYDataRange

		public void SetYDataRange(double value)
		{
			// The single value is wrapped, and after the min/max reduction the array holds that
			// value twice.
			this.SetYDataRange(new double[1]{value});
			return;
		}//end function

		public void SetYDataRange(int[] value)
		{
			this.SetYDataRange(SharpArrays.Promote(value));
			return;
		}//end function

		public void SetYDataRange(double[][] valueset)
		{
			// Enlist flattens the series into one array, so the range covers every value in every
			// series.
			this.SetYDataRange(SharpArrays.Enlist(valueset));
			return;
		}//end function

		public void SetYDataRange(int[][] valueset)
		{
			this.SetYDataRange(SharpArrays.Promote(SharpArrays.Enlist(valueset)));
			return;
		}//end function

		public void SetYDataRange(double[] value)
		{
			// The reduction is the same as for the X axis: non-empty input becomes the two values
			// MinReduce and MaxReduce return, and empty input stays empty.
			if(!SharpArrays.IsEmpty(value))value=SharpArrays.Join(SharpArrays.MinReduce(value),SharpArrays.MaxReduce(value));
			ch_ydatarange=(double[])value.Clone();
			return;
		}//end function

		//end SetYDataRange

		//start SetYDateFormat

		private void SetYDateFormat(string value)
		{
			// The date format is read by SetYLabels(int[]) at call time.
			ch_ydateformat=value;
			return;
		}//end function

		//end SetYDateFormat

		//start SetYDatumLines

		public void SetYDatumLines(double value)
		{
			// The single datum is wrapped so that the double[] overload does the copying.
			this.SetYDatumLines(new double[1]{value});
			return;
		}//end function

		public void SetYDatumLines(int[] value)
		{
			this.SetYDatumLines(SharpArrays.Promote(value));
			return;
		}//end function

		public void SetYDatumLines()
		{
			ch_ydatum=new double[0];
			return;
		}//end function

		public void SetYDatumLines(double[] value)
		{
			// The array is copied, and null input throws NullReferenceException here.
			ch_ydatum = (double[])value.Clone();
			return;
		}//end function

		//end SetYDatumLines

		//start SetYDatumThreshold

		private void SetYDatumThreshold(double value)
		{
			// A missing or NaN threshold becomes -1.
			if((value==ch_missingvalue)|| (value!=value)){ch_ydatumthreshold=-1;return;}
			ch_ydatumthreshold=value;
			return;
		}//end function

		//end SetYDatumThreshold

		//start SetYFactor

		private void SetYFactor(double value)
		{
			// A missing or NaN factor becomes 1.
			if((value==ch_missingvalue)|| (value!=value)){ch_yfactor=1;return;}
			ch_yfactor=value;
			return;
		}//end function

		//end SetYFactor

		//start SetYGridLines

		public void SetYGridLines(double value)
		{
			this.SetYGridLines(new double[1]{value});
			return;
		}//end function

		public void SetYGridLines(int[] value)
		{
			this.SetYGridLines(SharpArrays.Promote(value));
			return;
		}//end function

		public void SetYGridLines()
		{
			ch_ygrid=new double[0];
			return;
		}//end function

		public void SetYGridLines(double[] value)
		{
			// The grid positions are copied so that later changes to the caller's array have no
			// effect.
			ch_ygrid = (double[])value.Clone();
			return;
		}//end function

		//end SetYGridLines

		//start SetYGridThreshold

		private void SetYGridThreshold(double value)
		{
			// A missing or NaN grid threshold becomes -1.
			if((value==ch_missingvalue)|| (value!=value)){ch_ygridthreshold=-1;return;}
			ch_ygridthreshold=value;
			return;
		}//end function

		//end SetYGridThreshold

		//start SetYIntercept

		private void SetYIntercept(double position)
		{
			// A missing or NaN position clears the intercept; otherwise it is stored wrapped in an
			// array by Ravel.
			if((position==ch_missingvalue)|| (position!=position)){ch_yintercept=new double[0];return;}
			ch_yintercept=SharpArrays.Ravel(position);
			return;
		}//end function

		//end SetYIntercept

		//start SetYLabelFont

		public void SetYLabelFont(string fontName)
		{
			// Unsupplied parts come from the current Y label font fields and id, as with the X
			// label font.
			this.SetYLabelFont(fontName, ch_ylabelfontsize, PSB.FontStyleFromId(ch_ylabelfontid), ch_ylabelfontcolour);
			return;
		}//end function

		public void SetYLabelFont(double fontSize)
		{
			this.SetYLabelFont(PSB.FontNameFromId(ch_ylabelfontid), fontSize, PSB.FontStyleFromId(ch_ylabelfontid), ch_ylabelfontcolour);
			return;
		}//end function

		public void SetYLabelFont(Color fontColor)
		{
			this.SetYLabelFont(PSB.FontNameFromId(ch_ylabelfontid), ch_ylabelfontsize, PSB.FontStyleFromId(ch_ylabelfontid), fontColor);
			return;
		}//end function

		public void SetYLabelFont(FontStyle fontStyle)
		{
			this.SetYLabelFont(PSB.FontNameFromId(ch_ylabelfontid), ch_ylabelfontsize, fontStyle, ch_ylabelfontcolour);
			return;
		}//end function

		public void SetYLabelFont(string fontName, double fontSize)
		{
			this.SetYLabelFont(fontName, fontSize, PSB.FontStyleFromId(ch_ylabelfontid), ch_ylabelfontcolour);
			return;
		}//end function

		public void SetYLabelFont(string fontName, FontStyle fontStyle)
		{
			this.SetYLabelFont(fontName, ch_ylabelfontsize, fontStyle, ch_ylabelfontcolour);
			return;
		}//end function

		public void SetYLabelFont(string fontName, Color fontColor)
		{
			this.SetYLabelFont(fontName, ch_ylabelfontsize, PSB.FontStyleFromId(ch_ylabelfontid), fontColor);
			return;
		}//end function

		public void SetYLabelFont(FontStyle fontStyle, Color fontColor)
		{
			this.SetYLabelFont(PSB.FontNameFromId(ch_ylabelfontid), ch_ylabelfontsize, fontStyle, fontColor);
			return;
		}//end function

		public void SetYLabelFont(double fontSize, Color fontColor)
		{
			this.SetYLabelFont(PSB.FontNameFromId(ch_ylabelfontid), fontSize, PSB.FontStyleFromId(ch_ylabelfontid), fontColor);
			return;
		}//end function

		public void SetYLabelFont(string fontName, double fontSize, Color fontColor)
		{
			this.SetYLabelFont(fontName, fontSize, PSB.FontStyleFromId(ch_ylabelfontid), fontColor);
			return;
		}//end function

		public void SetYLabelFont(string fontName, FontStyle fontStyle, Color fontColor)
		{
			this.SetYLabelFont(fontName, ch_ylabelfontsize, fontStyle, fontColor);
			return;
		}//end function

		public void SetYLabelFont(string fontName, double fontSize, FontStyle fontStyle)
		{
			this.SetYLabelFont(fontName, fontSize, fontStyle, ch_ylabelfontcolour);
			return;
		}//end function

		public void SetYLabelFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor)
		{
			// The style is split as for the X axis: bits from 4 up become ch_ylabelfontdecor, and
			// the remainder modulo 4 goes to ResolveFont.
			int tfstyle=(int)fontStyle;
			int tdecor=(4*(int)System.Math.Floor((double)(tfstyle/((int)4))));
			tfstyle=((int)((int)(tfstyle)%(4)));
			ch_ylabelfontid=PSB.ResolveFont(fontName,tfstyle);
			ch_ylabelfontsize=fontSize;
			ch_ylabelfontdecor=tdecor;
			ch_ylabelfontcolour=fontColor;
			return;
		}//end function

		//end SetYLabelFont

		//start SetYLabelFormat

		private void SetYLabelFormat(string value)
		{
			// SetYLabels(int[]) and SetYLabels(double[]) read this format when they run.
			ch_ylabelformat=value;
			return;
		}//end function

		//end SetYLabelFormat

		//start SetYLabelNudge

		public void SetYLabelNudge(double nudgeX, double nudgeY)
		{
			// The nudge is stored as a two-element array of X offset then Y offset.
			ch_ylabelnudge=SharpArrays.Join(nudgeX,nudgeY);
			return;
		}//end function

		//end SetYLabelNudge

		//start SetYLabels

		public void SetYLabels(string label)
		{
			// The text is split on commas with no trimming before it goes through splitEach.
			this.SetYLabels(label.Split(new Char[1]{','}));
			return;
		}//end function

		public void SetYLabels(string[][] labels)
		{
			ch_ylabels=(_transposeRows(labels));
			return;
		}//end function

		public void SetYLabels(int[] values)
		{
			// The labels are built from the current Y format, style and date format; this call
			// passes 2 where the X version passes 1.
			ch_ylabels=(_int2labs(ch_ylabelformat,2,ch_ystyle,ch_ydateformat,values));
			return;
		}//end function

		public void SetYLabels(double[] values)
		{
			// Numeric labels are formatted once, now, with ch_ylabelformat.
			ch_ylabels=(_numtovsv(ch_ylabelformat,values));
			return;
		}//end function

		public void SetYLabels(string[] labels)
		{
			ch_ylabels=(splitEach(labels));
			return;
		}//end function

		//end SetYLabels

		//start SetYRange

		public void SetYRange(double max)
		{
			// The one-element form stores only the given value.
			this.ch_yrange = new double[1]{max};
			return;
		}//end function

		public void SetYRange()
		{
			ch_yrange=new double[0];
			return;
		}//end function

		public void SetYRange(double min, double max)
		{
			double[] tvalue;
			tvalue=SharpArrays.Join(min,max);
			// When EQReduce returns true for the pair, only min is kept, matching the one-element
			// form.
			if(this.EQReduce((double[])tvalue))tvalue=SharpArrays.Take(1,(double[])tvalue);;
			ch_yrange = (double[])tvalue.Clone();

			return;
		}//end function

		//end SetYRange

		//start SetYTickLengths

		public void SetYTickLengths(double value)
		{
			this.SetYTickLengths(new double[1]{value});
			return;
		}//end function

		public void SetYTickLengths(int[] value)
		{
			this.SetYTickLengths(SharpArrays.Promote(value));
			return;
		}//end function

		public void SetYTickLengths()
		{
			// Clearing stores an empty array.
			ch_yticklen=new double[0];
			return;
		}//end function

		public void SetYTickLengths(double[] value)
		{
			ch_yticklen = (double[])value.Clone();
			return;
		}//end function

		//end SetYTickLengths

		//start SetYTickMarks

		public void SetYTickMarks(double majorInterval)
		{
			// A non-positive interval here leads to an empty explicit tick list with
			// ch_ytickpreset true.
			this.SetYTickMarks(majorInterval, 0, new double[0]);
			return;
		}//end function

		public void SetYTickMarks(double majorInterval, int minorTickCount)
		{
			this.SetYTickMarks(majorInterval, minorTickCount, new double[0]);
			return;
		}//end function

		public void SetYTickMarks(double[] tickPlacement)
		{
			this.SetYTickMarks(0, 0, tickPlacement);
			return;
		}//end function

		public void SetYTickMarks(int[] tickPlacement)
		{
			this.SetYTickMarks(0, 0, SharpArrays.Promote(tickPlacement));
			return;
		}//end function

		public void SetYTickMarks()
		{
			// Clearing also resets the preset flag to false.
			ch_ytick=new double[0];
			ch_ytickpreset=false;
			return;
		}//end function

		private void SetYTickMarks(double majorInterval, int minorTickCount, double[] tickPlacement)
		{
			// The same rule applies as for the X axis: a positive interval stores {interval} or
			// {interval, minor} with preset false, and any other value stores a copy of the
			// placements with preset true.
			if(0 < majorInterval)
			{
				if(0 < minorTickCount)
				{
					ch_ytick=SharpArrays.Promote(SharpArrays.Join(majorInterval,minorTickCount));
				}
				else
				{
					ch_ytick=SharpArrays.Promote(SharpArrays.Ravel(majorInterval));
				}//end if
				ch_ytickpreset=false;
			}
			else
			{
				ch_ytick = (double[])tickPlacement.Clone();
				ch_ytickpreset=true;
			}//end if

			return;
		}//end function

		//end SetYTickMarks

		//start SetYTickStyle

		private void SetYTickStyle(YTickStyles flags)
		{
			// The flags are stored as an int and keep every bit that is set.
			ch_ytickstyle=(int)flags;
			return;
		}//end function

		//end SetYTickStyle

		//start SetYTimeFormat

		private void SetYTimeFormat(string value)
		{
			ch_ytimeformat=value;
			return;
		}//end function

		//end SetYTimeFormat

		//start SetYTrackFormat

		private void SetYTrackFormat(string value)
		{
			ch_ytrackformat=value;
			return;
		}//end function

		//end SetYTrackFormat

		//start SetYZones

		public void SetYZones(Zone value)
		{
			this.SetYZones(new Zone[1]{value});
			return;
		}//end function

		public void SetYZones(Zone[] value)
		{
			// The copy is shallow: the array is new, but its elements are the ones passed in.
			ch_yzones = (Zone[])value.Clone();
			return;
		}//end function

		//end SetYZones

		//start SetZAxisStyle

		private void SetZAxisStyle(ZAxisStyles flags)
		{
			// The Z style flags are stored as their int value.
			ch_zstyle=(int)flags;
			return;
		}//end function

		//end SetZAxisStyle

		//start SetZCaption

		private void SetZCaption(string value)
		{
			ch_zcaption=value;
			return;
		}//end function

		//end SetZCaption

		//start SetZCaptionFont

		public void SetZCaptionFont(string fontName)
		{
			// Unsupplied parts come from the current Z caption font id, size and colour.
			this.SetZCaptionFont(fontName, ch_zcaptionfontsize, PSB.FontStyleFromId(ch_zcaptionfontid), ch_zcaptionfontcolour);
			return;
		}//end function

		public void SetZCaptionFont(double fontSize)
		{
			this.SetZCaptionFont(PSB.FontNameFromId(ch_zcaptionfontid), fontSize, PSB.FontStyleFromId(ch_zcaptionfontid), ch_zcaptionfontcolour);
			return;
		}//end function

		public void SetZCaptionFont(Color fontColor)
		{
			this.SetZCaptionFont(PSB.FontNameFromId(ch_zcaptionfontid), ch_zcaptionfontsize, PSB.FontStyleFromId(ch_zcaptionfontid), fontColor);
			return;
		}//end function

		public void SetZCaptionFont(FontStyle fontStyle)
		{
			this.SetZCaptionFont(PSB.FontNameFromId(ch_zcaptionfontid), ch_zcaptionfontsize, fontStyle, ch_zcaptionfontcolour);
			return;
		}//end function

		public void SetZCaptionFont(string fontName, double fontSize)
		{
			this.SetZCaptionFont(fontName, fontSize, PSB.FontStyleFromId(ch_zcaptionfontid), ch_zcaptionfontcolour);
			return;
		}//end function

		public void SetZCaptionFont(string fontName, FontStyle fontStyle)
		{
			this.SetZCaptionFont(fontName, ch_zcaptionfontsize, fontStyle, ch_zcaptionfontcolour);
			return;
		}//end function

		public void SetZCaptionFont(string fontName, Color fontColor)
		{
			this.SetZCaptionFont(fontName, ch_zcaptionfontsize, PSB.FontStyleFromId(ch_zcaptionfontid), fontColor);
			return;
		}//end function

		public void SetZCaptionFont(FontStyle fontStyle, Color fontColor)
		{
			this.SetZCaptionFont(PSB.FontNameFromId(ch_zcaptionfontid), ch_zcaptionfontsize, fontStyle, fontColor);
			return;
		}//end function

		public void SetZCaptionFont(double fontSize, Color fontColor)
		{
			this.SetZCaptionFont(PSB.FontNameFromId(ch_zcaptionfontid), fontSize, PSB.FontStyleFromId(ch_zcaptionfontid), fontColor);
			return;
		}//end function

		public void SetZCaptionFont(string fontName, double fontSize, Color fontColor)
		{
			this.SetZCaptionFont(fontName, fontSize, PSB.FontStyleFromId(ch_zcaptionfontid), fontColor);
			return;
		}//end function

		public void SetZCaptionFont(string fontName, FontStyle fontStyle, Color fontColor)
		{
			this.SetZCaptionFont(fontName, ch_zcaptionfontsize, fontStyle, fontColor);
			return;
		}//end function

		public void SetZCaptionFont(string fontName, double fontSize, FontStyle fontStyle)
		{
			this.SetZCaptionFont(fontName, fontSize, fontStyle, ch_zcaptionfontcolour);
			return;
		}//end function

		public void SetZCaptionFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor)
		{
			// The style is split into a decoration (bits from 4 up) and a base style (the value
			// modulo 4). Only the base style goes to ResolveFont.
			int tfstyle=(int)fontStyle;
			int tdecor=(4*(int)System.Math.Floor((double)(tfstyle/((int)4))));
			tfstyle=((int)((int)(tfstyle)%(4)));
			ch_zcaptionfontid=PSB.ResolveFont(fontName,tfstyle);
			ch_zcaptionfontsize=fontSize;
			ch_zcaptionfontdecor=tdecor;
			ch_zcaptionfontcolour=fontColor;
			return;
		}//end function

		//end SetZCaptionFont

		//start SetZCaptionFormat

		private void SetZCaptionFormat(string value)
		{
			ch_zcaptionformat=value;
			return;
		}//end function

		//end SetZCaptionFormat

		//start SetZDataRange

		public void SetZDataRange(double value)
		{
			this.SetZDataRange(new double[1]{value});
			return;
		}//end function

		public void SetZDataRange(int[] value)
		{
			this.SetZDataRange(SharpArrays.Promote(value));
			return;
		}//end function

		public void SetZDataRange(double[][] valueset)
		{
			// The series are flattened by Enlist, so the range spans all of them.
			this.SetZDataRange(SharpArrays.Enlist(valueset));
			return;
		}//end function

		public void SetZDataRange(int[][] valueset)
		{
			this.SetZDataRange(SharpArrays.Promote(SharpArrays.Enlist(valueset)));
			return;
		}//end function

		public void SetZDataRange(double[] value)
		{
			// Non-empty input is reduced to the MinReduce and MaxReduce pair; empty input leaves
			// the range unset.
			if(!SharpArrays.IsEmpty(value))value=SharpArrays.Join(SharpArrays.MinReduce(value),SharpArrays.MaxReduce(value));
			ch_zdatarange=(double[])value.Clone();
			return;
		}//end function

		//end SetZDataRange

		//start SetZDatumLines

		public void SetZDatumLines(double value)
		{
			this.SetZDatumLines(new double[1]{value});
			return;
		}//end function

		public void SetZDatumLines(int[] value)
		{
			this.SetZDatumLines(SharpArrays.Promote(value));
			return;
		}//end function

		public void SetZDatumLines()
		{
			ch_zdatum=new double[0];
			return;
		}//end function

		public void SetZDatumLines(double[] value)
		{
			// The datum positions are copied, and null input throws at Clone.
			ch_zdatum = (double[])value.Clone();
			return;
		}//end function

		//end SetZDatumLines

		//start SetZFactor

		private void SetZFactor(double value)
		{
			// A missing or NaN factor becomes 1.
			if((value==ch_missingvalue)|| (value!=value)){ch_zfactor=1;return;}
			ch_zfactor=value;
			return;
		}//end function

		//end SetZFactor

		//start SetZLabelFont

		public void SetZLabelFont(string fontName)
		{
			// Unsupplied parts come from the current Z label font fields, and the decoration is
			// worked out again from FontStyleFromId.
			this.SetZLabelFont(fontName, ch_zlabelfontsize, PSB.FontStyleFromId(ch_zlabelfontid), ch_zlabelfontcolour);
			return;
		}//end function

		public void SetZLabelFont(double fontSize)
		{
			this.SetZLabelFont(PSB.FontNameFromId(ch_zlabelfontid), fontSize, PSB.FontStyleFromId(ch_zlabelfontid), ch_zlabelfontcolour);
			return;
		}//end function

		public void SetZLabelFont(Color fontColor)
		{
			this.SetZLabelFont(PSB.FontNameFromId(ch_zlabelfontid), ch_zlabelfontsize, PSB.FontStyleFromId(ch_zlabelfontid), fontColor);
			return;
		}//end function

		public void SetZLabelFont(FontStyle fontStyle)
		{
			this.SetZLabelFont(PSB.FontNameFromId(ch_zlabelfontid), ch_zlabelfontsize, fontStyle, ch_zlabelfontcolour);
			return;
		}//end function

		public void SetZLabelFont(string fontName, double fontSize)
		{
			this.SetZLabelFont(fontName, fontSize, PSB.FontStyleFromId(ch_zlabelfontid), ch_zlabelfontcolour);
			return;
		}//end function

		public void SetZLabelFont(string fontName, FontStyle fontStyle)
		{
			this.SetZLabelFont(fontName, ch_zlabelfontsize, fontStyle, ch_zlabelfontcolour);
			return;
		}//end function

		public void SetZLabelFont(string fontName, Color fontColor)
		{
			this.SetZLabelFont(fontName, ch_zlabelfontsize, PSB.FontStyleFromId(ch_zlabelfontid), fontColor);
			return;
		}//end function

		public void SetZLabelFont(FontStyle fontStyle, Color fontColor)
		{
			this.SetZLabelFont(PSB.FontNameFromId(ch_zlabelfontid), ch_zlabelfontsize, fontStyle, fontColor);
			return;
		}//end function

		public void SetZLabelFont(double fontSize, Color fontColor)
		{
			this.SetZLabelFont(PSB.FontNameFromId(ch_zlabelfontid), fontSize, PSB.FontStyleFromId(ch_zlabelfontid), fontColor);
			return;
		}//end function

		public void SetZLabelFont(string fontName, double fontSize, Color fontColor)
		{
			this.SetZLabelFont(fontName, fontSize, PSB.FontStyleFromId(ch_zlabelfontid), fontColor);
			return;
		}//end function

		public void SetZLabelFont(string fontName, FontStyle fontStyle, Color fontColor)
		{
			this.SetZLabelFont(fontName, ch_zlabelfontsize, fontStyle, fontColor);
			return;
		}//end function

		public void SetZLabelFont(string fontName, double fontSize, FontStyle fontStyle)
		{
			this.SetZLabelFont(fontName, fontSize, fontStyle, ch_zlabelfontcolour);
			return;
		}//end function

		public void SetZLabelFont(string fontName, double fontSize, FontStyle fontStyle, Color fontColor)
		{
			// The split is the same as for the other fonts: Bold|Underline (5) gives decoration 4
			// and base style 1.
			int tfstyle=(int)fontStyle;
			int tdecor=(4*(int)System.Math.Floor((double)(tfstyle/((int)4))));
			tfstyle=((int)((int)(tfstyle)%(4)));
			ch_zlabelfontid=PSB.ResolveFont(fontName,tfstyle);
			ch_zlabelfontsize=fontSize;
			ch_zlabelfontdecor=tdecor;
			ch_zlabelfontcolour=fontColor;
			return;
		}//end function

		//end SetZLabelFont

		//start SetZLabelFormat

		private void SetZLabelFormat(string value)
		{
			// The value is stored in ch_zformat.
			ch_zformat=value;
			return;
		}//end function

		//end SetZLabelFormat

		//start SetZLabels

		public void SetZLabels(string item)
		{
			// The single item is wrapped and stored as one label, with no splitting.
			this.SetZLabels(new string[1]{item});
			return;
		}//end function

		public void SetZLabels(string[] value)
		{
			// Each element is one label as given; unlike SetXLabels(string), commas are not split
			// here.
			ch_zlabels = (string[])value.Clone();
			return;
		}//end function

		//end SetZLabels

		//start SetZRange

		public void SetZRange(double max)
		{
			// The one-element form stores only the given value.
			this.ch_zrange = new double[1]{max};
			return;
		}//end function

		public void SetZRange()
		{
			ch_zrange=new double[0];
			return;
		}//end function

		public void SetZRange(double min, double max)
		{
			double[] tvalue;
			tvalue=SharpArrays.Join(min,max);
			// The pair collapses to its first element when EQReduce returns true, as on the other
			// axes.
			if(this.EQReduce((double[])tvalue))tvalue=SharpArrays.Take(1,(double[])tvalue);;
			ch_zrange = (double[])tvalue.Clone();

			return;
		}//end function

		//end SetZRange

		//start SetZTickMarks

		public void SetZTickMarks(double majorInterval)
		{
			// The call passes 0 minor ticks and no placements to the three-argument SetZTickMarks.
			this.SetZTickMarks(majorInterval, 0, new double[0]);
			return;
		}//end function

		public void SetZTickMarks(double majorInterval, int minorTickCount)
		{
			this.SetZTickMarks(majorInterval, minorTickCount, new double[0]);
			return;
		}//end function

		public void SetZTickMarks(double[] tickPlacement)
		{
			// The interval and minor count are passed as 0 so that the given positions are used.
			this.SetZTickMarks(0, 0, tickPlacement);
			return;
		}//end function

		public void SetZTickMarks(int[] tickPlacement)
		{
			this.SetZTickMarks(0, 0, SharpArrays.Promote(tickPlacement));
			return;
		}//end function

		public void SetZTickMarks()
		{
			// Clearing empties the ticks and resets the preset flag to false.
			ch_ztick=new double[0];
			ch_ztickpreset=false;
			return;
		}//end function

		//end SetZTickMarks

	}//end class
}//end namespace
