/*
 * Holds SharpPlot's starting settings and a set of private helpers. initDefault gives each ch_
 * field it names a first value, then copies the colour, effect, line, marker, nib and pattern
 * cycles into separate working arrays. The helpers rescale data while keeping missing-value
 * positions (slog, sindex, sdate, isMissing). outerSplit splits a data vector by the split-index
 * state and consumes one level of it per call. The remaining helpers break, join and format text
 * lines (split, splitEach, splitsv, sv2string, JoinEach, xfmt). Most helpers read ch_ settings
 * that initDefault first fills in.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


namespace Garvirel
{
	//	PUBLIC SharpPlot class

	public partial class SharpPlot
	{

	#region Private fields and methods

	// General
	
	private void initDefault()
	{	ch_altitude = (Color[ ])SharpArrays.Ravel(Color.DarkGreen);
		ch_altitudecalc = (Color[ ])SharpArrays.Ravel(Color.Black);
		ch_mkrclr = new Color[ ]{};
		ch_arrowsize = 10.0;
		ch_arrowangle = 25.0;
		ch_arrowpattern = 15;
		ch_axescolour = Color.Black;
		ch_axesline = 1;
		ch_axesnib = 1.2;
		ch_baseline = new double[ ]{};
		ch_blcolour = Color.Black;
		ch_blline = 1;
		ch_blnib = 1.2;
		ch_baredgenib = 0.4;
		ch_plotbkgdcolour = Color.Black;
		ch_plotbkgdpattern = 0;
		ch_plotbkgdnib = 0;
		ch_barlimit = 1000;
		ch_framecolour = Color.White;
		ch_framepattern = 8;
		ch_framenib = 1.5;
		ch_framestyle = 0;
		ch_barwidth = SharpArrays.Reshape(0,1.5);
		ch_contourcolour = Color.Red;
		ch_contourline = 1;
		ch_contournib = 0.8;
		ch_cellsize = new double[ ]{72.0,72.0};
		ch_captionfontid = 1;
		ch_captionfontsize = 10;
		ch_captionfontdecor = 0;
		ch_captionfontcolour = Color.Teal;
		ch_splitinto = SharpArrays.Reshape(0,new string[1][ ]{SharpArrays.Reshape(0,new string[ ]{""})});
		ch_splitindex = SharpArrays.Reshape(0,new int[1][]{new int[ ]{}});
		ch_splitlabels = SharpArrays.Reshape(0,new string[1][ ]{SharpArrays.Reshape(0,new string[ ]{""})});
		ch_classinterval = 1.0;
		ch_colourcycle = new Color[ ]{Color.Navy,Color.Maroon,Color.Teal,Color.Green,Color.Purple,Color.Gray};
		ch_contourfontcolour = Color.Green;
		ch_contourfontsize = 6;
		ch_contourfontid = 5;
		ch_contourfontdecor = 0;
		ch_captionstyle = 0;
		ch_splitby = SharpArrays.Reshape(0,2);
		ch_captionlinespacing = 1.1;
		ch_xcaptionfontdecor = 0;
		ch_xcaptionfontcolour = Color.Teal;
		ch_xcaptionfontsize = 10;
		ch_xcaptionfontid = 1;
		ch_xcaptionformat = "";
		ch_ycaptionfontdecor = 0;
		ch_ycaptionfontcolour = Color.Teal;
		ch_ycaptionfontsize = 10;
		ch_ycaptionfontid = 1;
		ch_ycaptionformat = "";
		ch_zcaptionfontdecor = 0;
		ch_zcaptionfontcolour = Color.Teal;
		ch_zcaptionfontsize = 10;
		ch_zcaptionfontid = 1;
		ch_zcaptionformat = "";
		ch_datumcolour = Color.Maroon;
		ch_datumline = 2;
		ch_datumnib = 0.3;
		ch_meshdensity = 1;
		ch_datumfontcolour = Color.Green;
		ch_datumfontsize = 6;
		ch_datumfontid = 5;
		ch_datumfontdecor = 0;
		ch_xdateformat = "d";
		ch_xdateformatdflt = "d";
		ch_ydateformat = "d";
		ch_datastyle = 0;
		ch_datumtags = SharpArrays.Reshape(0,new string[1][ ]{SharpArrays.Reshape(0,new string[ ]{""})});
		ch_datumtagformat = "";
		ch_edgecolour = Color.Black;
		ch_edgeline = 1;
		ch_edgenib = 0.4;
		ch_effectcycle = new int[ ]{};
		ch_equationindex = 0;
		ch_equationformat = "";
		ch_equation = "(undefined)";
		ch_equationstyle = 0;
		ch_footnotefontcolour = Color.Green;
		ch_footnotefontsize = 8;
		ch_footnotefontid = 5;
		ch_footnotefontdecor = 0;
		ch_coefficients = SharpArrays.Reshape(0,1.5);
		ch_flexibility = 3;
		ch_footnote = "";
		ch_footnotestyle = 0;
		ch_footnotelinespacing = 1.1;
		ch_fittedvalues = SharpArrays.Reshape(0,1.5);
		ch_gap = 0.61803;
		ch_groupfunction = GroupByFunction.Sum;
		ch_groupgap = 1.61803;
		ch_groupinto = SharpArrays.Reshape(0,new string[1][ ]{SharpArrays.Reshape(0,new string[ ]{""})});
		ch_gridcolour = Color.Silver;
		ch_gridline = 1;
		ch_gridnib = 0.12;
		ch_gutter = 4;
		ch_gutterdflt = 4;
		ch_groupby = SharpArrays.Reshape(0,2);
		ch_groupfnlist = new int[ ]{};
		ch_groupindex = SharpArrays.Reshape(0,new int[1][]{new int[ ]{}});
		ch_grouplabels = SharpArrays.Reshape(0,new string[1][ ]{SharpArrays.Reshape(0,new string[ ]{""})});
		ch_heading = "";
		ch_headingfontid = 1;
		ch_headingfontsize = 18;
		ch_headingfontdecor = 0;
		ch_headingfontcolour = Color.Navy;
		ch_headingnudge = SharpArrays.Reshape(2,0.0);
		ch_headingstyle = 0;
		ch_headinglinespacing = 1.2;
		ch_iallowance = 0.8;
		ch_ilabelfontcolour = Color.Black;
		ch_ilabelfontsize = 4;
		ch_ilabelfontid = 1;
		ch_ilabelfontdecor = 0;
		ch_iintercept = new double[ ]{};
		ch_ilabels = SharpArrays.Reshape(0,new string[ ]{""});
		ch_indexorigin = 1.0;
		ch_iformat = "";
		ch_irange = SharpArrays.Reshape(0,1.5);
		ch_istyle = 0;
		ch_itickstyle = 0;
		ch_itick = SharpArrays.Reshape(0,1.5);
		ch_izones = new Zone[ ]{};
		ch_idatarange = new double[ ]{};
		ch_itickcalc = SharpArrays.Ravel(1.0);
		ch_keycolour = Color.White;
		ch_keypattern = 15;
		ch_keynib = 0.6;
		ch_keyframe = new double[ ]{0,0,0,0};
		ch_keys = SharpArrays.Reshape(0,new string[1][ ]{SharpArrays.Reshape(0,new string[ ]{""})});
		ch_keyfontcolour = Color.Navy;
		ch_keyfontsize = 9;
		ch_keyfontid = 1;
		ch_keyfontdecor = 0;
		ch_keyindices = new int[ ]{};
		ch_serieskey = true;
		ch_trendlinekey = true;
		ch_modelfitkey = true;
		ch_keylimit = -1;
		ch_keyformat = "";
		ch_keynudge = SharpArrays.Reshape(2,0.0);
		ch_keystyle = 0;
		ch_keylinespacing = 1.1;
		ch_keygap = 1.32;
		ch_linecycle = new int[ ]{1,2,3,4};
		ch_labelstyle = 0;
		ch_labelmask = new bool[ ]{};
		ch_labelfontcolour = Color.Black;
		ch_labelfontsize = 8;
		ch_labelfontid = 1;
		ch_labelfontdecor = 0;
		ch_labellinespacing = 1.1;
		ch_xlabelfontcolour = Color.Black;
		ch_xlabelfontsize = 8;
		ch_xlabelfontid = 1;
		ch_xlabelfontdecor = 0;
		ch_ylabelfontcolour = Color.Black;
		ch_ylabelfontsize = 8;
		ch_ylabelfontid = 1;
		ch_ylabelfontdecor = 0;
		ch_zlabelfontcolour = Color.Black;
		ch_zlabelfontsize = 8;
		ch_zlabelfontid = 1;
		ch_zlabelfontdecor = 0;
		ch_markercycle = new int[ ]{1,2,3,4,5,6};
		ch_marginbottom = 48;
		ch_margintop = 42;
		ch_marginleft = 36;
		ch_marginright = 18;
		// isMissing, sindex, slog and sdate compare data against this value, so a genuine data
		// point equal to 32768 is treated as missing.
		ch_missingvalue = 32768.0;
		ch_markerscales = SharpArrays.Reshape(1,1.0);
		ch_notebaseline = 0;
		ch_notapplicable = "---";
		ch_notefontcolour = Color.Green;
		ch_notefontsize = 8;
		ch_notefontid = 5;
		ch_notefontdecor = 0;
		ch_notebkgdcolour = Color.White;
		ch_notebkgdpattern = 15;
		ch_notebkgdnib = 1;
		ch_nibcycle = SharpArrays.Reshape(1,0.3);
		ch_notenudge = SharpArrays.Reshape(2,0.0);
		ch_notestyle = 0;
		ch_notelinespacing = 1.2;
		ch_orderoffit = SharpArrays.Reshape(1,1);
		ch_feet = 1;
		ch_patterncycle = SharpArrays.Reshape(1,15);
		ch_papercolour = Color.White;
		ch_paperpattern = 15;
		ch_papernib = 0.0;
		ch_perspective = 12.0;
		ch_piecentre = new double[ ]{};
		ch_pagelabels = SharpArrays.Reshape(0,new string[ ]{""});
		ch_pieradius = 100;
		ch_piestartangle = 0;
		ch_paritylimit = 0.0;
		ch_paritycolour = Color.Black;
		ch_parityline = 1;
		ch_paritynib = 1.2;
		ch_paritylimitcolour = Color.Silver;
		ch_paritylimitline = 1;
		ch_paritylimitnib = 0.4;
		ch_parityzonecolour = Color.Silver;
		ch_parityzonepattern = 0;
		ch_parityzonenib = 0.0;
		ch_paritystyle = 0;
		ch_residuals = SharpArrays.Reshape(0,1.5);
		ch_resetoptions = 0;
		ch_subheadfontcolour = Color.Navy;
		ch_subheadfontsize = 12.5;
		ch_subheadfontid = 1;
		ch_subheadfontdecor = 0;
		ch_softhyphen = '~';
		ch_modelspan = SharpArrays.Reshape(0,1.5);
		ch_tablestyle = 0;
		ch_barstyle = 0;
		ch_xbarstyle = 0;
		ch_dialstyle = 0;
		ch_histogramstyle = 0;
		ch_ganttstyle = 0;
		ch_stepstyle = 0;
		ch_vectorstyle = 0;
		ch_plotstyle = 0;
		ch_polarstyle = 0;
		ch_piestyle = 0;
		ch_scatterstyle = 0;
		ch_contourstyle = 0;
		ch_bubblestyle = 0;
		ch_cloudstyle = 0;
		ch_tracestyle = 0;
		ch_towerstyle = 0;
		ch_responsestyle = 0;
		ch_minmaxstyle = 0;
		ch_boxplotstyle = 0;
		ch_vennstyle = 0;
		ch_trianglestyle = 0;
		ch_subhead = "";
		ch_toweraspect = 1.0;
		ch_titlebar = "(untitled)";
		ch_tease = 0.0;
		ch_towerlimit = 200;
		ch_towerpatterns = new int[ ]{5,15,15};
		ch_xtimeformat = "";
		ch_ytimeformat = "";
		ch_trellispointer = 0;
		ch_trellisbbx = SharpArrays.Reshape(new int[ ]{0,4},0.0);
		ch_trellisstyle = 0;
		ch_tickwidth = -1.0;
		ch_tableposition = SharpArrays.Reshape(3,0.0);
		ch_valuetags = SharpArrays.Reshape(0,new string[1][ ]{SharpArrays.Reshape(0,new string[ ]{""})});
		ch_valuefontcolour = Color.Green;
		ch_valuefontsize = 6;
		ch_valuefontid = 5;
		ch_valuefontdecor = 0;
		ch_viewpoint = new double[ ]{22,15,50};
		ch_valuenudge = SharpArrays.Reshape(2,0.0);
		ch_valuetagformat = "";
		ch_valuestyle = 0;
		ch_valuelinespacing = 1.1;
		ch_valueangle = 34.0;
		ch_wallpatterns = new int[ ]{3,2,1};
		ch_weights = new double[ ]{};
		ch_where = new bool[ ]{};
		ch_window = new int[2];
		ch_inches = 6;
		ch_xangle = 34.0;
		ch_xcaption = "";
		ch_xdatum = SharpArrays.Reshape(0,1.5);
		ch_xfactor = 1.0;
		ch_xgrid = SharpArrays.Reshape(0,1.5);
		ch_xintercept = new double[ ]{};
		ch_xlabels = SharpArrays.Reshape(0,new string[1][ ]{SharpArrays.Reshape(0,new string[ ]{""})});
		ch_xlabelnudge = SharpArrays.Reshape(2,0.0);
		ch_xminorticks = 0;
		ch_xlabelformat = "";
		ch_xrange = SharpArrays.Reshape(0,1.5);
		ch_xstyle = 0;
		ch_xtick = SharpArrays.Reshape(0,1.5);
		ch_xdatarange = new double[ ]{};
		ch_xtickpreset = false;
		ch_xticklen = new double[ ]{100};
		ch_xgridthreshold = -1.0;
		ch_xdatumthreshold = -1.0;
		ch_xtickstyle = 0;
		ch_xzones = new Zone[ ]{};
		ch_xtickcalc = SharpArrays.Ravel(1.0);
		ch_xlabeldepth = 4.0;
		ch_ycaption = "";
		ch_ydatum = SharpArrays.Reshape(0,1.5);
		ch_yfactor = 1.0;
		ch_ygrid = SharpArrays.Reshape(0,1.5);
		ch_yintercept = new double[ ]{};
		ch_ylabels = SharpArrays.Reshape(0,new string[1][ ]{SharpArrays.Reshape(0,new string[ ]{""})});
		ch_ylabelnudge = SharpArrays.Reshape(2,0.0);
		ch_yminorticks = 0;
		ch_ylabelformat = "";
		ch_yrange = SharpArrays.Reshape(0,1.5);
		ch_ystyle = 0;
		ch_ytickstyle = 0;
		ch_ytick = SharpArrays.Reshape(0,1.5);
		ch_ydatarange = new double[ ]{};
		ch_ytickpreset = false;
		ch_yticklen = new double[ ]{100};
		ch_ygridthreshold = -1.0;
		ch_ydatumthreshold = -1.0;
		ch_yzones = new Zone[ ]{};
		ch_ytickcalc = SharpArrays.Ravel(1.0);
		ch_ylabelwidthleft = -400.0;
		ch_ylabelwidthright = 400.0;
		ch_zcaption = "";
		ch_zdatum = SharpArrays.Reshape(0,1.5);
		ch_zfactor = 1.0;
		ch_zintercept = new double[ ]{};
		ch_zlabels = SharpArrays.Reshape(0,new string[ ]{""});
		ch_zformat = "";
		ch_zrange = SharpArrays.Reshape(0,1.5);
		ch_zstyle = 0;
		ch_ztickstyle = 0;
		ch_ztick = SharpArrays.Reshape(0,1.5);
		ch_zdatarange = new double[ ]{};
		ch_ztickpreset = false;
		ch_zvalues = SharpArrays.Reshape(0,1.5);
		ch_zzones = new Zone[ ]{};
		ch_ztickcalc = SharpArrays.Ravel(1.0);
		ch_save3Dinfo = 0;
		ch_demo = "Demo of SharpPlot";
		ch_expired = "Beta has expired!";
		ch_xtrackformat = "";
		ch_ytrackformat = "";
		ch_ccd = null;
		// The default area is 0,0 to 432 by 324 (12*36 by 9*36).
		_defarea = new double[ ]{0,0,12 * 36,9 * 36};
		ch_yards = 1227;
		// ch_Area gets its own copy so that changes to the working area leave _defarea intact.
		ch_Area = (double[ ])_defarea.Clone();
		ch_State = 1.0;
		ch_effectqueue = new string[ ]{};
		ch_effectids = new int[ ]{};
		ch_cellcolours = new Color[ ]{};
		ch_cellpatterns = new int[ ]{};
		ch_cellrc = SharpArrays.Reshape(new int[]{0,2},0);
		// 4.32 and 3.24 equal the default area's width and height divided by 100.
		ch_Xscl = 4.32;
		ch_Yscl = 3.24;
		ch_Zscl = 3.24;
		ch_Iscl = 1.0;
		ch_Fscl = 1.0;
		ch_Nscl = 1.0;
		ch_DOffset = 0;
		ch_keydone = false;
		ch_3D = new double[ ]{1.0,0.0,0.0};
		ch_OFS = new double[ ]{0.0,0.0,0.0};
		ch_HFS = 0.0;
		// Each working array is a clone of its cycle setting, so changing a working array does not
		// alter the cycle it came from.
		ch_Colours = (Color[ ])ch_colourcycle.Clone();
		ch_Effects = (int[ ])ch_effectcycle.Clone();
		ch_Lines = (int[ ])ch_linecycle.Clone();
		ch_Markers = (int[ ])ch_markercycle.Clone();
		ch_Nibs = (double[ ])ch_nibcycle.Clone();
		ch_Patterns = (int[ ])ch_patterncycle.Clone();
	}


	/// <summary>
	/// Refines the contour grid by calling ch_Intermat on zval and ch_Intervec on both axis
	/// vectors, up to three times; all three change together so the axes keep matching the matrix.
	/// Contour style 2048 turns refinement off. After the first pass a second runs if style 4096 is
	/// set, or if den is below 3 and the refined matrix has fewer than 1500 cells. A third runs
	/// only with style 4096 and fewer than 5000 cells after the second pass. For example, with den
	/// 2 and 1200 cells after the first pass, the second pass runs.
	/// </summary>
	private void interpolate(int den, ref double[,] zval, ref double[] xg, ref double[] yg)
	{	if(!has(ch_contourstyle,2048))
		{	zval = ch_Intermat(zval);
			xg = ch_Intervec(xg);
			yg = ch_Intervec(yg);
					
			if(has(ch_contourstyle,4096) 
			||    den < 3 && 1500 > SharpArrays.TimesReduce(SharpArrays.Shape(zval)))
			{	zval = ch_Intermat(zval);
				xg = ch_Intervec(xg);
				yg = ch_Intervec(yg);
				if(has(ch_contourstyle,4096) && 5000 > SharpArrays.TimesReduce(SharpArrays.Shape(zval)))
				{	zval = ch_Intermat(zval);
					xg = ch_Intervec(xg);
					yg = ch_Intervec(yg);
				}
			}
		}
	}


	/// <summary>
	/// Both ch_perspective and the second viewpoint element must be zero; the defaults 12 and 15
	/// make a fresh chart non-isometric.
	/// </summary>
	private bool isIsometric()
	{	return 0==ch_perspective && 0==ch_viewpoint[1];
	}


	/// <summary>
	/// Marks each element that equals ch_missingvalue or is NaN.
	/// </summary>
	private bool[ ] isMissing(double[ ] dvec)
	{	bool[ ] missed = SharpArrays.MemberOf(dvec,ch_missingvalue);

		// MemberOf cannot match NaN, because NaN never compares equal to anything, so NaN values
		// are marked here separately.
		for(int i = 1;i<=dvec.Length;++i)
			if(Double.IsNaN(dvec[i-1])) missed[i-1] = true;
				
		return missed;
	}

	private string lc(string v) { return v.ToLower(); }


	/// <summary>
	/// The mask drops the alpha byte and keeps the 24 colour bits. Encode splits them into three
	/// base-256 digits, which are read back as red, green and blue.
	/// </summary>
	private Color makeShadow(Color clr)
	{	int omega = clr.ToArgb()&0xffffff;
		int[ ] rvec = SharpArrays.Encode(new int[ ]{256,256,256},omega);
		rvec = makeShadow_d1(2,rvec);
		return Color.FromArgb(rvec[0],rvec[1],rvec[2]);
	}


	/// <summary>
	/// Rounds each channel half up toward 64 as a weighted mean: floor(0.5 + (c +
	/// 64*alpha)/(alpha+1)). With alpha 2, channel 255 gives floor(128.17) = 128, and channel 0
	/// gives floor(43.17) = 43.
	/// </summary>
	private int[ ] makeShadow_d1(int alpha, int[ ] omega) { return SharpArrays.Floor(SharpArrays.Plus(0.5,SharpArrays.Divide(SharpArrays.Plus(omega,alpha*64),alpha+1))); }



	/// <summary>
	/// Starts a new chart. The ID goes up by one (3 becomes 4, named "chart4"), the series counter
	/// returns to 1 and the series list is emptied.
	/// </summary>
	private void nextChart()
	{		
		ch_ID			= ch_ID+1;
		ch_Name			= "chart"+ch_ID.ToString();
		ch_SID			= 1;
		ch_Series		= SharpArrays.Reshape(0,new string[ ]{""});
	}


	/// <summary>
	/// With no split index, a dial chart gets one single-value vector per item and other charts get
	/// dvec as one group. Otherwise the first split level and its labels are removed from the
	/// shared state, and item k goes to group i when the outer index at k equals i, counting from
	/// 1. For example, outer index {1,2,1}, labels {"A","B"} and data {5,6,7} give {{5,7},{6}}.
	/// Items whose index is outside 1 to the label count are left out. Each call consumes one
	/// level.
	/// </summary>
	private double[ ][ ] outerSplit(ChartType chartType, double[ ] dvec)
	{	double[ ][ ] result;

		if(SharpArrays.IsEmpty(ch_splitindex))
		{	if(chartType==ChartType.DialChart) result = RavelEach(dvec);
			else result = new double[ ][ ]{	dvec };
		}	else
		{	int[ ] outerindex = SharpArrays.First(ch_splitindex);
			string[ ] outername = SharpArrays.First(ch_splitlabels);
			
			ch_splitindex = SharpArrays.Drop(1,ch_splitindex);
			ch_splitlabels = SharpArrays.Drop(1,ch_splitlabels);
			
			result = SharpArrays.Reshape(outername.Length,new double[1][ ]{new double[ ]{ }});
	
			// When another level remains, it is re-partitioned by the same outer index.
			// ch_splitindex then holds one index vector per outer group rather than a list of
			// levels.
			if(!SharpArrays.IsEmpty(ch_splitindex))
			{	int[ ] subindex = SharpArrays.First(ch_splitindex);
				int[ ][ ] suboindex = SharpArrays.Reshape(outername.Length,new int[1][ ]{new int[ ]{}});
				for(int i = 1;i<=suboindex.Length;++i)
					suboindex[i-1] = SharpArrays.Compress(SharpArrays.EQ(i,outerindex),subindex);
				
				ch_splitindex = (int[ ][ ])suboindex.Clone();
			}
			
			for(int i = 1;i<=result.Length;++i)
				result[i-1] = SharpArrays.Compress(SharpArrays.EQ(i,outerindex),dvec);
				
			// Page labels come from the outer split names only if none were set already.
			if(SharpArrays.IsEmpty(ch_pagelabels)) ch_pagelabels = (string[ ])outername.Clone();
		}
		return result;
	}


	private double[ ][ ] RavelEach(double[ ] myrarg)
	{	double[ ][ ] rvec = new double[myrarg.Length][ ];
		for(int i = 0;i<myrarg.Length;++i) rvec[i] = SharpArrays.Ravel(myrarg[i]);
		return rvec;
	}
	
	
	/// <summary>
	/// dv is changed in place and also returned. Only values above 16000000 that are not the
	/// missing value go through cal_ymd2jul; other values are left as they are.
	/// </summary>
	private double[ ] sdate(double mv, double[ ] dv)
	{	bool[ ] mask = SharpArrays.And(SharpArrays.GT(dv,16000000),SharpArrays.NE(dv,mv));
		if(SharpArrays.OrReduce(mask)) VectorMask(dv,mask,cal_ymd2jul(SharpArrays.Compress(mask,dv)));
		return dv;
	}


	/// <summary>
	/// Turns each non-missing value into 100 times its ratio to the matching item of invec. invec
	/// is SharpArrays.Index(mat,1) reshaped to the matrix's shape. For example, a value of 150
	/// against a base of 120 becomes 125. Missing positions come back as mv.
	/// </summary>
	private double[,] sindex(double mv, double[,] mat)
	{
		int[ ] dimlens = SharpArrays.Shape(mat);
		double[ ] invec = SharpArrays.Ravel(SharpArrays.Reshape(dimlens,SharpArrays.Index(mat,1)));
		double[ ] rvec = SharpArrays.Ravel(mat);
		bool[ ] mask =  SharpArrays.Not(SharpArrays.MemberOf(rvec,mv));

		VectorMask(rvec,mask,SharpArrays.Times(100,SharpArrays.Divide(SharpArrays.Compress(mask,rvec),SharpArrays.Compress(mask,invec))));
		VectorMask(rvec,SharpArrays.Not(mask),mv);
		return SharpArrays.Reshape(dimlens,rvec);
	}
	
	
	/// <summary>
	/// Only the first mask.Length positions of target are examined. The fill value is returned so
	/// the call can be used as an expression.
	/// </summary>
	private static double VectorMask(double[ ] target, bool[ ] mask, double data)
	{	for(int i = 0;i<mask.Length;++i) if(mask[i]) target[i] = data;
		return data;
	}

	/// <summary>
	/// target is changed in place: the positions covered by mask take the items of data in turn.
	/// </summary>
	private static double[ ] VectorMask(double[ ] target, bool[ ] mask, double[ ] data)
	{	int j = 0;
		for(int i = 0;i<mask.Length;++i) if(mask[i]) target[i] = data[j++];
		return data;
	}
	


	/// <summary>
	/// Takes the base-10 logarithm of values that are positive and not missing, so 1000 becomes 3.
	/// Zero, negative and missing values all become mv, because their logarithm would be undefined
	/// or infinite.
	/// </summary>
	private double[,] slog(double mv, double[,] mat)
	{
		int[ ] dimlens = SharpArrays.Shape(mat);
		double[ ] rvec = SharpArrays.Ravel(mat);
		bool[ ] mask = SharpArrays.And(SharpArrays.GT(rvec,0),SharpArrays.Not(SharpArrays.MemberOf(rvec,mv)));

		VectorMask(rvec,mask,SharpArrays.Logarithm(10,SharpArrays.Compress(mask,rvec)));
		VectorMask(rvec,SharpArrays.Not(mask),mv);
		return SharpArrays.Reshape(dimlens,rvec);
	}


	private string[ ] split(string text)
	{	string[ ] result;
		// Empty text yields no lines at all rather than one empty line.
		if(SharpArrays.IsEmpty(text)) return result = SharpArrays.Reshape(0,new string[ ]{""});
		
		// Folding CRLF to LF first keeps a Windows line break from producing an extra empty line;
		// "a\r\nb" gives {"a","b"}.
		text = text.Replace("\r\n","\n");
		result = text.Split(new char[ ]{'\r','\n'});

		return result;
	}
	
	
	/// <summary>
	/// Each input string becomes its own array of lines and keeps its place in the result. Unlike
	/// split, an empty string here still yields one empty line.
	/// </summary>
	private string[][ ] splitEach(string[ ] strvec)
	{
		string strline;
		string[ ] strpart;
		string[][ ] alpha = new string[0][ ];

		foreach(string str in strvec)
		{	strline = str.Replace("\r\n","\n");
			strpart = strline.Split(new char[ ]{'\n','\r'});
			// The line array is wrapped in an outer array so Join appends it as one element
			// instead of merging its lines.
			alpha = SharpArrays.Join(alpha,new string[ ][ ]{strpart});
		}
				
		return alpha;
	}


	/// <summary>
	/// Flattens the lines of all strings into one vector. Empty strings add nothing, because split
	/// returns no lines for them.
	/// </summary>
	private string[ ] splitsv(string[ ] svec)
	{	string[ ] cvec = SharpArrays.Reshape(0,new string[ ]{""});
		
		if(!SharpArrays.IsEmpty(svec)) foreach(string s in svec) cvec = SharpArrays.Join(cvec,split(s));
				
		return cvec;
	}


	/// <summary>
	/// JoinEach puts a newline before each item, Enlist joins them, and Drop removes the leading
	/// newline, so {"a","b"} becomes "a\nb".
	/// </summary>
	private string sv2string(string[ ] vtv) { return SharpArrays.Drop(1,SharpArrays.Enlist(JoinEach("\n",vtv))); }
	

	/// <summary>
	/// mylarg is used character by character. Characters and strings are paired cyclically up to
	/// the longer length, so "ab" with {"x","y","z"} gives {"ax","by","az"}. If either side is
	/// empty, the result is empty.
	/// </summary>
	private string[ ] JoinEach(string mylarg, string[ ] myrarg)
	{
		int llen = mylarg.Length;
		int rlen = myrarg.Length;
		
		if(llen==0  || rlen ==0)return new string [0];
		
		int mlen = llen>rlen ? llen : rlen;
		
		string[ ] rvec = new string[mlen];
		for(int i = 0;i<mlen;++i) rvec[i] = mylarg[i%llen] + myrarg[i%rlen];
		
		return rvec;
	}


	/// <summary>
	/// Returns 0 when ch_xticklen is empty. Otherwise it returns the largest element of 0.01 times
	/// CH_XP(ch_axesnib) times 6.4*CH_STIC(0.6*ch_axesnib).
	/// </summary>
	private double tallestTick() { return SharpArrays.IsEmpty(ch_xticklen) ? 0 : SharpArrays.MaxReduce(SharpArrays.Times(0.01,SharpArrays.Times(CH_XP(ch_axesnib),6.4*CH_STIC(0.6*ch_axesnib)))); }
	
	
	/// <summary>
	/// With no strings, or a spec that neither ends in ';' nor contains X or x and with defwid not
	/// positive, the strings come back as an unchanged copy. Otherwise each string is formatted and
	/// broken into lines. The lines are appended in order, so the result may have more entries than
	/// strvec.
	/// </summary>
	private string[ ] xfmt(string fmtspec, string[ ] strvec, int fontid, double fontsize, double defwid)
	{	    
	    string[ ] rvec = (string[ ])strvec.Clone();
	    char[ ] fvec;
		char[ ] placeholders = new char[] {'X','x'};
		string badfmt = "Xx~";
		bool splitting;
		bool rjustify = SharpArrays.OrReduce(SharpArrays.MemberOf("Xx",fmtspec));
		const char FORMATSPLIT = ';';
		char SOFTARROW = '\u2192';
		
		int n = strvec.Length;

		if(n > 0)
		{	
			// A trailing ';' turns on wrapping. The wrap width is the measured width of the rest
			// of the spec, and 1000 'X' placeholders are appended so the spec can place long data.
			if(!SharpArrays.IsEmpty(fmtspec) && SharpArrays.First(SharpArrays.Reverse(fmtspec))==FORMATSPLIT) 
			{	splitting = true;
				fmtspec = SharpArrays.Drop(-1,fmtspec);
				defwid = PSB.Measure(fmtspec,fontid,fontsize);
				fmtspec = SharpArrays.Join(fmtspec,SharpArrays.Reshape(1000,'X'));
			}	else if(defwid>0) splitting = true;
			else splitting = false;
		
			if(splitting || rjustify)
			{	rvec = SharpArrays.Reshape(0,new string[ ]{""});
	
				for(int i = 1;i<=n;++i)
				{	fvec = SharpArrays.Ravel(strvec[i-1]);
					int m = fvec.Length;
					// p counts the X, x and ~ characters in the spec, which is the number of data
					// characters it can hold.
					int p = SharpArrays.PlusReduce(SharpArrays.MemberOf(fmtspec,badfmt));
					
					// Data characters aligned with '~' positions in the spec are removed, and the
					// tildes are removed from the spec.
					if(SharpArrays.MemberOf('~',fmtspec))
					{	bool[ ] crop = SharpArrays.NE('~',fmtspec);
						fvec = xfmt_d1(crop,fvec);
						fmtspec = SharpArrays.Compress(crop,fmtspec);
					}
					
					bool[ ] filled = SharpArrays.MemberOf(fmtspec,placeholders);
					string fmts = SharpArrays.Compress(SharpArrays.Not(filled),fmtspec);
	
					// tipped is the running count of placeholders, so its value at a position is
					// how many data characters the spec has placed up to that point.
					int[ ] tipped = SharpArrays.SumScan(filled);
	
					bool fts = SharpArrays.OrReduce(SharpArrays.Not(filled)); //Before taking
										
					// Without wrapping, data longer than p is cut to p characters. When p exceeds
					// 2 the last kept character becomes an arrow, so spec "XXXX" with "abcdefg"
					// gives "abc" plus the arrow.
					if(!splitting)
					{	if(p<m)
						{	fvec = SharpArrays.Take(p,fvec);
							if(p>2) fvec[p-1] = SOFTARROW;
							m = p;
						}
					}
					
					if(rjustify)
					{	if(fts && SharpArrays.OrNE(' ',fvec))	//At least one in fmt is not Xx (LHS and/or RHS) and the data are not all spaces.
						{	bool[ ] tailed = SharpArrays.Compress(SharpArrays.LE(tipped,m),filled);
										
							if(SharpArrays.PlusReduce(tailed) == fvec.Length)
							{	fvec = SharpArrays.Expand(tailed,fvec);
								m = fvec.Length;
								int[ ] remaining = SharpArrays.Where(SharpArrays.Not(SharpArrays.Take(m,filled)),m);
								VectorAmend(fvec,remaining,SharpArrays.Take(remaining.Length,SharpArrays.Ravel(fmts))); //appending
							}	
						}
					}

					string[ ] respace;

					// Wrapping applies only with a positive width and non-empty data. Otherwise
					// the text is only broken at its own line breaks.
					if(splitting && defwid>0 && !SharpArrays.IsEmpty(fvec))
						respace = PSB.Rewrap(new string[ ]{SharpArrays.Format(fvec)},defwid,fontid,ch_softhyphen,fontsize);
					else{
						string txt = SharpArrays.Format(fvec);
						respace = split(txt);
					}
					rvec = SharpArrays.Join(rvec,respace);
				}
			}
		}	
		return rvec;
	}
	
	/// <summary>
	/// The mask is cut or padded to the data's length before compressing, so each data character is
	/// kept or dropped according to the spec position it lines up with.
	/// </summary>
	private char[ ] xfmt_d1(bool[ ] alpha, char[ ] omega) { return SharpArrays.Compress(SharpArrays.Take(omega.Length,alpha),omega); }
	#endregion
	}
}
