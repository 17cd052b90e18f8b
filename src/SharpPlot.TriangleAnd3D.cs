using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Garvirel;

namespace Garvirel 
{
  /// <summary>A class for 2D graphs and 3D bar charts.</summary>
  public partial class SharpPlot
	{ // =======
	  void CH_TRIPLOT ( double pcm, double[,] mat )
		{ bool rev, curves, crisp, onlymarkers, onlylines;
		  bool showTicks, showGrid;
		  string[] tvalues, tickLabels;
		  double[] tickXs, tickYs, tickZs, across, along, captionAlign;
		  double[] xCoords, yCoords, markerScales, zeros;
		  double[,] segments, captionPoints, points, markerPoints, onePoint;
		  bool[] valueFlags;
		  int hasLines, hasMarkers, lineType, marker, pattern, index;
		  double width, height, slope, side, tickLength, tickNib, captionSize, nib, valueOffset, valueGap;
		  int[] effects;
		  Color foreColour;
		  Color[] foreColours;
		  KeyDefinition key;

		  // Data
		  rev = has(ch_trianglestyle,64);
		  // Value labels take the raw values rounded to 3 significant figures, so they must be
		  // captured before the normalising division that follows.
		  tvalues = FormatEach(_sigfigEach(3,SharpArrays.MatrixToRagged(mat)));
		  // Each row is divided by its own total, so the three components become fractions that
		  // sum to 1. For example, a row of 2, 3, 5 becomes 0.2, 0.3, 0.5. The value labels were
		  // built from the raw data on the line above.
		  mat = SharpArrays.Divide(mat,SharpArrays.PlusReduce(mat),1);
		  // Locations for vertices
		  double[] drawSize = getAvailableArea();
		  width = drawSize[0];
		  height = drawSize[1];
		  // The slope is the square root of 0.75, about 0.866, which is the height of an
		  // equilateral triangle whose side is 1.
		  slope = SharpArrays.Power(0.75,SharpArrays.Reciprocal(2));
		  // The side is the largest that fits both limits. For example, with a width of 400 and a
		  // height of 300, 300/0.866 is about 346, so the side is 346.
		  side = SharpArrays.Min(width,SharpArrays.Divide(height,slope));
		  // The first two vertices lie on the baseline, centred horizontally. The apex is then
		  // added at half the width and a height of slope times side.
		  double[,] allpnts = SharpArrays.Laminate(1.5,SharpArrays.Plus(0.5*(width-side),SharpArrays.Join(0,side)),0d);
		  allpnts = SharpArrays.JoinFirst(allpnts,SharpArrays.Join(0.5*width,slope*side));
		  // ---- Background and AXES
		  if ( ch_State==1 )
			{ if ( 9>SharpArrays.Divide(side,2*ch_xlabelfontsize) )
				{ tickYs = new double[] { 0.2, 0.4, 0.6, 0.8 };
				  tickXs = new double[] { 0.2, 0.4, 0.6, 0.8 };
				  tickZs = new double[] { 0.2, 0.4, 0.6, 0.8 };
				}
			  else
				{ tickZs = tickXs = tickYs = SharpArrays.Times(0.1,SharpArrays.Range(9));
				}
			  // These scales are set here for the whole plot. They are only computed while the
			  // state is 1.
			  ch_Xscl = 10*(slope*side);
			  ch_Yscl = 10*side;
			  //--- Background shading for the Plot
			  if ( AndDotLT(0,ch_plotbkgdpattern) )
				{ PSB.note ( "Background" );
				  PSB.setbackground(ch_plotbkgdpattern,ch_plotbkgdcolour);
				  PSB.pL(allpnts,ch_axescolour,ch_axesline,ch_axesnib,new int[]{},false);
				  PSB.closepath();
				  PSB.setcolour(ch_plotbkgdcolour);
				  PSB.setpattern(ch_plotbkgdpattern);
				  // A zero line width keeps the path's stroke off the patterned fill.
				  PSB.setlinewidth(0);  // Not yet support for borders to Patterns as separate items
				  PSB.shade();
				}
			  //--- Draw the AXES
			  showTicks = has(ch_trianglestyle,32);
			  tickLength = 5*CH_STIC(ch_axesnib);
			  // Tick labels reuse the X tick fractions scaled by pcm. The Z axis shows them
			  // reversed, so all three axes must share the same fractions for the labels to line
			  // up.
			  tickLabels = FormatEach(SharpArrays.Times(pcm,tickXs));
			  tickNib = ch_axesnib*0.6;
			  //--- X axis
			  showGrid = has(ch_trianglestyle,256) || has(ch_xstyle,2);
			  if ( showGrid || showTicks )
				{ across = SharpArrays.Times(tickXs,slope*side);
				  along = SharpArrays.Times(tickXs,0.5*side);
				  // Each row of this array is one segment, starting on the left edge and ending on
				  // the right edge at the same height. Columns 3 and 4 are the end point, which
				  // the tick code below relies on.
				  segments = SharpArrays.Join(SharpArrays.Plus(allpnts[0,0],along),SharpArrays.Join(across,SharpArrays.Laminate(1.5,SharpArrays.Minus(allpnts[1,0],along),across)));
				  if ( showGrid ) PSB.pT(segments,ch_gridcolour,ch_gridline,ch_gridnib,false);
				  if ( showTicks )
					{ PSB.settext(ch_xlabelfontcolour,ch_xlabelfontsize,ch_xlabelfontid);
					  // Each tick starts at the segment's end point and runs tickLength to the
					  // right.
					  segments = SharpArrays.Join(SharpArrays.Index(segments,null,new int[]{3,4}),SharpArrays.Plus(SharpArrays.Index(segments,null,new int[]{3,4}),SharpArrays.Join(tickLength,0),2));
					  PSB.pT(segments,ch_axescolour,ch_axesline,tickNib,false);
					  segments = SharpArrays.Plus(SharpArrays.Index(segments,null,new int[]{3,4}),SharpArrays.Times(ch_xlabelfontsize,new double[]{0.2,-0.3}),2);
					  PSB.ptxt(tickLabels,segments,0,0,ch_xlabelfontsize);
					}
				}
			  //--- Y axis
			  showGrid = has(ch_trianglestyle,256) || has(ch_ystyle,2);
			  if ( showGrid || showTicks )
				{ along = SharpArrays.Times(tickYs,side);
				  across = SharpArrays.Times(tickYs,slope*side);
				  segments = SharpArrays.Plus(SharpArrays.Reshape(4,SharpArrays.Index(allpnts,1,null)),SharpArrays.Join(along,SharpArrays.Join(0,SharpArrays.Laminate(1.5,SharpArrays.Times(0.5,along),across))),2);
				  if ( showGrid ) PSB.pT(segments,ch_gridcolour,ch_gridline,ch_gridnib,false);
				  if ( showTicks )
					{ PSB.settext(ch_ylabelfontcolour,ch_ylabelfontsize,ch_ylabelfontid);
					  // Ticks leave the base points down and to the left, along the direction
					  // -0.5, -slope, so that they stay perpendicular to this edge.
					  segments = CH_TRIPLOT_d5(SharpArrays.Index(segments,null,new int[]{1,2}),SharpArrays.Times(tickLength,SharpArrays.Join(-0.5,-slope)));
					  PSB.pT(segments,ch_axescolour,ch_axesline,tickNib,false);
					  segments = SharpArrays.Plus(SharpArrays.Index(segments,null,new int[]{3,4}),SharpArrays.Times(ch_ylabelfontsize,new double[]{-0.2,-1}),2);
					  PSB.ptxt(tickLabels,segments,0.5,0,ch_ylabelfontsize);
					}
				}
			  //--- Z axis
			  showGrid = has(ch_trianglestyle,256) || has(ch_zstyle,2);
			  if ( showGrid || showTicks )
				{ along = SharpArrays.Times(tickZs,side);
				  across = SharpArrays.Times(tickZs,slope*side);
				  segments = SharpArrays.Plus(SharpArrays.Reshape(4,SharpArrays.Index(allpnts,1,null)),SharpArrays.Join(along,SharpArrays.Join(0,SharpArrays.Laminate(1.5,SharpArrays.Plus(along,SharpArrays.Times(0.5,SharpArrays.Minus(side,along))),SharpArrays.Reverse(across)))),2);
				  if ( showGrid ) PSB.pT(segments,ch_gridcolour,ch_gridline,ch_gridnib,false);
				  if ( showTicks )
					{ across = SharpArrays.Times(tickXs,slope*side);
					  along = SharpArrays.Times(tickXs,0.5*side);
					  segments = SharpArrays.Laminate(1.5,SharpArrays.Plus(allpnts[0,0],along),across);
					  segments = CH_TRIPLOT_d6(segments,SharpArrays.Times(tickLength,SharpArrays.Join(-0.5,slope)));
					  PSB.settext(ch_zlabelfontcolour,ch_zlabelfontsize,ch_zlabelfontid);
					  PSB.pT(segments,ch_axescolour,ch_axesline,tickNib,false);
					  segments = SharpArrays.Plus(SharpArrays.Index(segments,null,new int[]{3,4}),SharpArrays.Times(ch_zlabelfontsize,new double[]{0.1,0.1}),2);
					  // The labels are reversed because the Z fraction runs opposite to the order
					  // of the X ticks reused for these positions.
					  PSB.ptxt(SharpArrays.Reverse(tickLabels),segments,1,0,ch_zlabelfontsize);
					}
				}
			  //--- Outline
			  PSB.pL(allpnts,ch_axescolour,ch_axesline,ch_axesnib,new int[]{},false);
			  PSB.closepath();
			  PSB.stroke();
			  //--- Captions
			  PSB.settext(ch_captionfontcolour,ch_captionfontsize,ch_captionfontid);
			  captionSize = ch_captionfontsize;
			  // This is a placeholder with 3 rows, one per caption. The rows are filled by 1-based
			  // index below.
			  captionPoints = SharpArrays.Reshape(new int[]{3,2},0d);
			  if ( has(ch_trianglestyle,128) )
				{ MatrixAmendAcross(captionPoints,1,null,SharpArrays.Plus(SharpArrays.Index(allpnts,3,null),SharpArrays.Times(captionSize,new int[]{1,-1})));
				  MatrixAmendAcross(captionPoints,2,null,SharpArrays.Plus(SharpArrays.Index(allpnts,1,null),SharpArrays.Join(side-captionSize,-(1.3*captionSize))));
				  MatrixAmendAcross(captionPoints,3,null,SharpArrays.Plus(SharpArrays.Index(allpnts,1,null),SharpArrays.Times(captionSize,new double[]{0.2,1})));
				  captionAlign = new double[]{0,0,1};
				}
			  else
				{ MatrixAmendAcross(captionPoints,1,null,SharpArrays.Plus(SharpArrays.Index(allpnts,3,null),SharpArrays.Times(captionSize,new double[]{0,0.5})));
				  MatrixAmendAcross(captionPoints,2,null,SharpArrays.Plus(SharpArrays.Index(allpnts,2,null),SharpArrays.Times(captionSize,new double[]{0.6,-0.33})));
				  MatrixAmendAcross(captionPoints,3,null,SharpArrays.Plus(SharpArrays.Index(allpnts,1,null),SharpArrays.Times(captionSize,new double[]{-0.6,-0.33})));
				  captionAlign = new double[]{0.5,0,1};
				}
			  if ( !SharpArrays.IsEmpty(ch_xcaption) ) PSB.ptxt(new string[]{ch_xcaption},SharpArrays.Index(captionPoints,new int[]{1},null),captionAlign[0],0,captionSize);
			  if ( !SharpArrays.IsEmpty(ch_ycaption) ) PSB.ptxt(new string[]{ch_ycaption},SharpArrays.Index(captionPoints,new int[]{2},null),captionAlign[1],0,captionSize);
			  if ( !SharpArrays.IsEmpty(ch_zcaption) ) PSB.ptxt(new string[]{ch_zcaption},SharpArrays.Index(captionPoints,new int[]{3},null),captionAlign[2],0,captionSize);
			  // The state is set to 2 so that later series calls skip the background, axes and
			  // captions, which are drawn once per plot.
			  ch_State = 2;
			}
		  //--- Series styles
		  crisp = has(ch_trianglestyle,2);
		  curves = has(ch_trianglestyle,4);
		  onlymarkers = has(ch_trianglestyle,1);
		  onlylines = has(ch_trianglestyle,16);
		  // These flags come from the same style bits as curves and onlymarkers, passed on as 0 or
		  // 1.
		  hasLines = SharpArrays.Promote(has(ch_trianglestyle,4));
		  hasMarkers = SharpArrays.Promote(has(ch_trianglestyle,1));
		  // ---- Series Points
		  CH_SERIES(PSB,1,hasLines,hasMarkers,SharpArrays.Rows(mat));
		  lineType = ch_Lines[0];
		  foreColour = ch_Colours[0];
		  nib = ch_Nibs[0];
		  marker = ch_Markers[0];
		  pattern = ch_Patterns[0];
		  if ( SharpArrays.IsEmpty(ch_Effects) ) effects = new int[] { } ;
		  else effects = SharpArrays.Take(1,ch_Effects);
		  // The style arrays are rotated so the next series picks up the next colour, nib and
		  // effect. Lines, markers and patterns only rotate when their style is in use.
		  ch_Effects = SharpArrays.Rotate(1,ch_Effects);
		  ch_Nibs = SharpArrays.Rotate(1,ch_Nibs);
		  ch_Colours = (Color[])SharpArrays.Rotate(1,ch_Colours);
		  if ( curves ) ch_Lines = SharpArrays.Rotate(1,ch_Lines);
		  if ( onlymarkers ) ch_Markers = SharpArrays.Rotate(1,ch_Markers);
		  if ( onlylines ) ch_Patterns = SharpArrays.Rotate(1,ch_Patterns);
		  key = new KeyDefinition(1,foreColour,0,0,0,0,false,new int[]{});
		  yCoords = SharpArrays.Index(mat,null,1);
		  // Barycentric values map to the plane: x = (a + 2b) * side / 2 and y = a * slope * side,
		  // where a and b are columns 1 and 2. For example, a = 0.5 and b = 0.25 gives x = 0.5 *
		  // side.
		  xCoords = SharpArrays.Times(SharpArrays.Plus(yCoords,SharpArrays.Times(2,SharpArrays.Index(mat,null,2))),side*0.5);
		  yCoords = SharpArrays.Times(yCoords,slope*side);
		  // Now include the drawSize offset & Draw Lines
		  points = SharpArrays.Plus(SharpArrays.Index(allpnts,1,null),SharpArrays.Laminate(1.5,xCoords,yCoords),2);
		  // Marker scales are recycled or truncated so there is one per point.
		  markerScales = SharpArrays.Reshape(xCoords.Length,ch_markerscales);
		  //--- Draw LINE Series
		  if ( curves && AndDotLT ( 1, SharpArrays.Rows(points) ) )
			{ PSB.newpath();
			  if ( has(ch_trianglestyle,8) )
				{ PSB.setpencolour(foreColour);
				  PSB.setlinestyle(lineType);
				  PSB.setcrisp(false);
				  PSB.setlinewidth(nib);
				  CH_CURVES(PSB,ch_flex(),points,false);
				}
			  else
				{ PSB.pL(points,foreColour,lineType,nib,effects,false);
				}
			  if ( onlylines )
				{ PSB.understone(ch_Name,"Gradient",103,new double[]{0,0,side,side*slope});
				  PSB.setpattern(pattern);
				  PSB.setcolour(foreColour);
				  PSB.closepath();
				  PSB.setsquare(false);
				  PSB.shade();
				  // A filled series has its key shown as a pattern swatch rather than a line.
				  key = new KeyDefinition(2,foreColour,pattern);  // Overrides the previous 'key'
				}
			  else
				{ PSB.setsquare(false);
				  PSB.stroke();
				  key = new KeyDefinition(1,foreColour,0,lineType,nib,0,false,effects); // Overrides the previous 'key'
				}
			}
		  if ( onlymarkers )
			{ markerPoints = SharpArrays.Join(markerScales,points);

			  //--- Markers
			  if ( !SharpArrays.IsEmpty(ch_mkrclr) )
				{ foreColours = (Color[])SharpArrays.Reshape(SharpArrays.Rows(markerPoints),ch_mkrclr);
				  // Marker colours are recycled per point, so every point is drawn separately in
				  // its own colour.
				  for ( index=1; index<=foreColours.Length; index++ )
					{ onePoint = SharpArrays.Index(markerPoints,SharpArrays.Ravel(index),null);
					  PSB.pM(onePoint,foreColours[index-1],marker,crisp,nib,effects,false);
					}
				}
			  else
				{ PSB.pM(markerPoints,foreColour,marker,crisp,nib,effects,false);
				}
			  // The key is assigned again here so that a series with markers shows them in the
			  // key, together with the line when there is one.
			  if ( curves ) key = new KeyDefinition(1,foreColour,0,lineType,nib,marker,crisp,effects);  // Overrides the previous 'key'
			  else key = new KeyDefinition(1,foreColour,0,0,nib,marker,crisp,effects);
			}
		  if ( ch_serieskey ) ch_Kdef = inlineJoin(ch_Kdef,key);
		  // Value labels are placed after the series advances. They use foreColour, which was
		  // captured before the rotation.
		  CH_NEXTSERIES(PSB);
		  //--- Value placings
		  zeros = SharpArrays.Reshape(SharpArrays.Rows(points),0d);
		  valueFlags = SharpArrays.Reshape(SharpArrays.Rows(points),true);
		  valueOffset = 0;
		  valueGap = 0;
		  // This call may shift the points to clear the markers before the labels are drawn.
		  CH_VTPOS(ref points,ref valueOffset,ref valueGap,marker,markerScales,zeros);
		  PSB.Chain(CH_VALUES(zeros,EncloseEach(tvalues),points,valueOffset,valueFlags,zeros,valueGap,zeros,false,foreColour,rev));
		  // The outline is redrawn over the series so that fills do not hide the edges.
		  if ( has(ch_trianglestyle,512) )
			{ PSB.pL(allpnts,ch_axescolour,ch_axesline,ch_axesnib,new int[]{},false);
			  PSB.closepath();
			  PSB.stroke();
			}
		}
	  // =======
	  ///<summary>Ragged "rarg" is rounded to the given "larg"</summary>
	  double[][] _sigfigEach(int mylarg, double[][] myrarg)
		{ double[][] myreturn = new double[myrarg.Length][];
		  for ( int counter = 0 ; counter<myrarg.Length ; counter++ ) myreturn[counter] = _sigfig(mylarg,myrarg[counter]);
		  return myreturn;
		}
	  ///<summary>Each column of "rarg" is converted to a string.</summary>
	  string[] FormatEach(double[][] myrarg)
		{ string[] myreturn = new string[myrarg.Length];
		  for ( int counter = 0 ; counter<myrarg.Length ; counter++ ) myreturn[counter] = SharpArrays.Format(myrarg[counter]);
		  return myreturn;
		}
	  ///<summary>"larg<rarg" for all elements.</summary>
	  bool AndDotLT ( int larg, int rarg )
		{ return SharpArrays.LT(larg,rarg) ;
		}
	  ///<summary>Each element of "rarg" is converted to a string.</summary>
	  string[] FormatEach(double[] myrarg)
		{ string[] myreturn = new string[myrarg.Length];
		  for ( int counter = 0 ; counter<myrarg.Length ; counter++ ) myreturn[counter] = SharpArrays.Format(myrarg[counter]);
		  return myreturn;
		}
	  ///<summary>Each element of "rarg" is converted to a string.</summary>
	  string[] FormatEach(int[] myrarg)
		{ string[] myreturn = new string[myrarg.Length];
		  for ( int counter = 0 ; counter<myrarg.Length ; counter++ ) myreturn[counter] = SharpArrays.Format(myrarg[counter]);
		  return myreturn;
		}
	  ///<summary>"alpha" is joined alongside "alpha" offset by "omega".</summary>
	  double[,] CH_TRIPLOT_d5 ( double[,] alpha, double[] omega )
		{ return SharpArrays.Join(alpha,SharpArrays.Plus(alpha,omega,2)) ;
		}
	  ///<summary>"alpha" is joined alongside "alpha" offset by "omega".</summary>
	  double[,] CH_TRIPLOT_d6 ( double[,] alpha, double[] omega )
		{ return SharpArrays.Join(alpha,SharpArrays.Plus(alpha,omega,2)) ;
		}
	  // Cuboids
	  void CH_TWR ( double[] xyzValues, double baseLength, Color towerColour )
		{ bool pathFlag;
		  int lineStyle;
		  int[] effects;
		  double edgeNib;
		  double[] towerSize;
		  double[] bounds;
		  double[,] vertices;
		  double[,] face;
		  Color shadow;
		  // Calculate the tower size
		  towerSize = SharpArrays.Join(SharpArrays.Times(baseLength,SharpArrays.Join(1,ch_toweraspect)),xyzValues[2]);
		  // generate the cuboid vertices
		  vertices = SharpArrays.Promote(new int[,]
			{ { 1,0,0 },
			  { 1,0,1 },
			  { 0,0,1 },
			  { 0,0,0 },
			  { 1,0,0 },
			  { 1,1,0 },
			  { 1,1,1 },
			  { 0,1,1 },
			  { 0,0,1 },
			  { 1,0,1 } ,
			  { 1,1,1 } } );
		  vertices = SharpArrays.Times(vertices,SharpArrays.Reshape(SharpArrays.Shape(vertices),towerSize));
		  // X and Y are shifted so the tower is centred on its data position.
		  MatrixAmendDown(vertices,null,new int[]{1,2},SharpArrays.Plus(SharpArrays.Index(vertices,null,new int[]{1,2}),SharpArrays.Minus(SharpArrays.Reshape(new int[]{11,2},SharpArrays.Index(xyzValues,new int[]{1,2})),SharpArrays.Times(0.5,SharpArrays.Index(towerSize,new int[]{1,2})),2)));
		  // GENERATE the 3D VECTOR FILE
		  if ( ch_save3Dinfo>0 )
			{ PSB.note("Draw3d 'CreateColorBrush' "+CH_RGB(towerColour));
			  PSB.note("Draw3d 'DrawBrick' "+CH_FMT3D(SharpArrays.Join(SharpArrays.Index(xyzValues,new int[]{1,2}),SharpArrays.Join(SharpArrays.Plus(SharpArrays.Index(xyzValues,new int[]{1,2}),baseLength),xyzValues[2]))));
			}
		  // Adjust to REAL PIXELS for Viewport by rotation
		  vertices = CH_PSP(vertices);
		  // colour for EDGES
		  lineStyle = 1;
		  edgeNib = 0;
		  shadow = Color.Black;
		  effects = new int[] { };
		  pathFlag = false;
		  // colour - for ROOF
		  if ( OrDotGT(ch_towerpatterns,23) )
			{ bounds = SharpArrays.Join(SharpArrays.MinReduceFirst(vertices),SharpArrays.MaxReduceFirst(vertices));
			  PSB.understone(ch_Name,"Gradient",103,bounds);
			}
		  // The first and last index are the same, so the roof polygon closes.
		  face = SharpArrays.Index(vertices,new int[]{4,1,2,3,4},null);
		  PSB.pL(face,towerColour,lineStyle,edgeNib,effects,pathFlag);
		  PSB.setcolour(towerColour);
		  PSB.setpattern(ch_towerpatterns[1]);
		  PSB.shade();
		  // colour - for Y & X VIEW SIDES respectively
		  face = SharpArrays.Index(vertices,new int[]{5,6,7,2,5},null);
		  // The shadow colour is also used for the edges drawn below, so it must be set before
		  // them.
		  shadow = makeShadow(towerColour);
		  PSB.pL(face,shadow,lineStyle,edgeNib,effects,pathFlag);
		  PSB.setcolour(shadow);
		  PSB.setpattern(ch_towerpatterns[2]);
		  PSB.shade();
		  face = SharpArrays.Index(vertices,new int[]{2,7,8,3},null);
		  PSB.pL(face,towerColour,lineStyle,edgeNib,effects,pathFlag);
		  PSB.setcolour(towerColour);
		  PSB.setpattern(ch_towerpatterns[0]);
		  PSB.shade();
		  //------- The EDGES
		  if ( ch_baredgenib>0 )
			{ lineStyle = 1;
			  edgeNib = ch_baredgenib;
			  PSB.pL(vertices,shadow,lineStyle,edgeNib,effects,pathFlag);
			  PSB.setsquare(false);
			  PSB.stroke();
			}
		}
	  bool OrDotGT ( int[] larg, int rarg )
		{ return SharpArrays.OrReduce(SharpArrays.GT(larg,rarg)) ;
		}
        /// <summary>
        /// Draws the towers of a tower chart, one per value of data: series (rows) stand along the
        /// y axis at 1, 2, ... and positions (columns) along the x axis at 1, 2, ..., each tower
        /// rising from the floor of the 3-D frame to its value. A series takes the next colour of
        /// the colour cycle, with an entry in the key. The base of a tower is the gap-reduced
        /// spacing of the narrower axis, shaped by TowerAspect, and towers are drawn from the
        /// back to the front so that nearer ones hide farther ones. Missing values get no tower.
        /// </summary>
        private void CH_TOWER(double[,] data)
        {
            int rows = SharpArrays.Rows(data);
            int cols = SharpArrays.Cols(data);
            double top = ch_Zscl * (SharpArrays.First(SharpArrays.Reverse(ch_ztickcalc)) - ch_ztickcalc[0]);
            // The base fills 1/(1+gap) of the spacing between neighbouring towers, on whichever
            // axis is the tighter once the aspect is taken into account.
            double baseLength = SharpArrays.Min(SharpArrays.Magnitude(ch_Xscl), SharpArrays.Magnitude(ch_Yscl) / SharpArrays.Max(0.01, ch_toweraspect)) / (1 + SharpArrays.Max(0, ch_gap));
            double[,] towers = SharpArrays.Reshape(new int[] { 0, 4 }, 0d);
            for (int row = 1; row <= rows; row++)
            {
                for (int col = 1; col <= cols; col++)
                {
                    double value = data[row - 1, col - 1];
                    if (isMissing(new double[] { value })[0])
                    {
                        continue;
                    }
                    // Heights are clipped to the z axis, so a tower never pokes through the floor
                    // or the top of the frame.
                    double height = SharpArrays.Max(0, SharpArrays.Min(top, ch_Zscl * (value - ch_ztickcalc[0])));
                    towers = SharpArrays.JoinFirst(towers, new double[] { ch_Xscl * (col - ch_xtickcalc[0]), ch_Yscl * (row - ch_ytickcalc[0]), height, row });
                }
            }
            PSB.note("Towers");
            // Back to front: the depth of each tower's foot decides the order.
            double[,] feet = SharpArrays.Index(towers, null, new int[] { 1, 2 });
            feet = SharpArrays.Join(feet, SharpArrays.Reshape(SharpArrays.Rows(feet), 0d));
            int[] order = SharpArrays.GradeUp(CH_DEPTH(feet));
            foreach (int tower in order)
            {
                double[] xyz = SharpArrays.Index(towers, tower, new int[] { 1, 2, 3 });
                int series = (int)towers[tower - 1, 3];
                CH_TWR(xyz, baseLength, ch_Colours[(series - 1) % ch_Colours.Length]);
            }
            // Each series has a key entry in its colour and the pattern of the tower faces, and
            // used one colour, so the cycle moves on by the number of series.
            for (int row = 1; row <= rows && ch_serieskey; row++)
            {
                KeyDefinition key = new KeyDefinition(2, ch_Colours[(row - 1) % ch_Colours.Length], ch_towerpatterns[1]);
                key.Edged = ch_baredgenib > 0;
                ch_Kdef = inlineJoin(ch_Kdef, key);
            }
            ch_Colours = (Color[])SharpArrays.Rotate(rows, (Array)ch_Colours);
        }

        /// <summary>
        /// Depth of each point {x,y,z} (one per row) under the rotations of CH_PSP: the coordinate
        /// that CH_PSP drops after rotating, larger for points nearer the viewer.
        /// </summary>
        private double[] CH_DEPTH(double[,] XYZ)
        {
            double[,] units = SharpArrays.Plus(ch_OFS, XYZ, 2);
            if (isIsometric())
            {
                // As in CH_PSP, the (x, y) pair is turned from the unrotated units.
                return SharpArrays.Index(CH_R0(ch_viewpoint[2], SharpArrays.Index(units, null, new int[] { 1, 2 })), null, 1);
            }
            MatrixAmendDown(units, null, new int[] { 2, 3 }, CH_R0(ch_viewpoint[0], SharpArrays.Index(units, null, new int[] { 2, 3 })));
            MatrixAmendDown(units, null, new int[] { 1, 3 }, CH_R0(SharpArrays.Negate(ch_viewpoint[1]), SharpArrays.Index(units, null, new int[] { 1, 3 })));
            MatrixAmendDown(units, null, new int[] { 1, 2 }, CH_R0(ch_viewpoint[2], SharpArrays.Index(units, null, new int[] { 1, 2 })));
            return SharpArrays.Index(units, null, 1);
        }

        /// <summary>
        /// Sets up the 3-D frame of a tower chart, response plot or cloud chart and draws its
        /// walls, grid lines, axes and captions; CH_LAB3D adds the labels afterwards.
        /// In 3-D units the frame runs from the first to the last tick of each axis, which CH_AUTO
        /// has scaled to ch_Xscl, ch_Yscl and ch_Zscl: x along the front edge, y back into the
        /// chart, z up. The box turns about its centre (ch_OFS) under the viewpoint and perspective
        /// (CH_PSP), and is then scaled and moved to fit the available area with room for the
        /// labels. The scale and move are left applied (a gsave that the caller restores) and kept
        /// in ch_3D for later charts in the same frame.
        /// type 1 is a full frame; type 2 a frame for a single row of data, only as deep as two
        /// steps along x, whose y axis gets no grid lines or ticks. axes draws the axis lines,
        /// tick marks and captions; walls fills the floor, the back wall and the side wall in the
        /// chart background colour with the wall fill styles (SetWallFillStyles: floor, back,
        /// side; by default light tints); gridLines draws grid lines for every axis (the GridLines
        /// style of each axis adds its own); plain leaves only the outline of the floor. Datum
        /// lines set for z run along the back and side walls.
        /// </summary>
        private void CH_GRID3D(int type, bool axes, bool walls, bool gridLines, bool plain)
        {
            double XL = SharpArrays.Magnitude(ch_Xscl * (SharpArrays.First(SharpArrays.Reverse(ch_xtickcalc)) - ch_xtickcalc[0]));
            double YL = SharpArrays.Magnitude(ch_Yscl * (SharpArrays.First(SharpArrays.Reverse(ch_ytickcalc)) - ch_ytickcalc[0]));
            double ZL = SharpArrays.Magnitude(ch_Zscl * (SharpArrays.First(SharpArrays.Reverse(ch_ztickcalc)) - ch_ztickcalc[0]));
            // A single row gets a frame only as deep as two steps along x.
            if (2 == type)
            {
                ch_Yscl = SharpArrays.Min(SharpArrays.Magnitude(ch_Yscl), SharpArrays.Magnitude(ch_Xscl));
                YL = SharpArrays.Magnitude(ch_Yscl * (SharpArrays.First(SharpArrays.Reverse(ch_ytickcalc)) - ch_ytickcalc[0]));
            }
            double[] area = getAvailableArea();
            ch_OFS = SharpArrays.Times(-0.5, new double[] { XL, YL, ZL });
            // The box is fitted with room around it for the labels and captions: their sizes in
            // 3-D units (CH_LAB3D divides the font sizes by the square root of the scale) are
            // estimated at scale 1.
            double room = axes && !plain ? 3.5 * SharpArrays.MaxReduce(new double[] { ch_xlabelfontsize, ch_ylabelfontsize, ch_zlabelfontsize }) : 2;
            double[,] box = CH_BOX3D(-room, -room, 0, XL + room, YL, ZL);
            double[,] flat = CH_PSP(box);
            double[] low = SharpArrays.MinReduceFirst(flat);
            double[] size = SharpArrays.Minus(SharpArrays.MaxReduceFirst(flat), low);
            double scale = SharpArrays.MinReduce(SharpArrays.Divide(area, SharpArrays.Max(1e-6, size)));
            // Centred in the available area.
            double[] shift = SharpArrays.Minus(SharpArrays.Times(0.5, SharpArrays.Minus(SharpArrays.Divide(area, scale), size)), low);
            ch_3D = new double[] { scale, shift[0], shift[1] };
            PSB.note("Set up 3D frame");
            PSB.gsave();
            PSB.scale(ch_3D[0], ch_3D[0]);
            PSB.translate(ch_3D[1], ch_3D[2]);
            double[,] floor = CH_BOX3D(0, 0, 0, XL, YL, 0);
            if (plain)
            {
                PSB.note("Floor outline");
                PSB.pT(CH_EDGES3D(floor), ch_axescolour, ch_axesline, 0.5 * ch_axesnib, false);
                return;
            }
            // Each wall is one quadrilateral: floor, back wall (far y) and side wall (x at 0).
            double[][,] faces = new double[][,] {
                floor,
                CH_BOX3D(0, YL, 0, XL, YL, ZL),
                CH_BOX3D(0, 0, 0, 0, YL, ZL) };
            if (walls)
            {
                PSB.note("Walls");
                PSB.setlinestyle(1);
                PSB.setlinewidth(0);
                for (int wall = 0; wall < 3; wall++)
                {
                    PSB.setcolour(ch_plotbkgdcolour);
                    PSB.setpencolour(ch_plotbkgdcolour);
                    PSB.setpattern(ch_wallpatterns[wall % ch_wallpatterns.Length]);
                    PSB.pTile(SharpArrays.Reshape(new int[] { 1, 8 }, CH_PSP(faces[wall])));
                }
            }
            // Grid lines: x across the floor and up the back wall, y across the floor and up the
            // side wall, z along the back and side walls.
            double[] xAt = SharpArrays.Times(ch_Xscl, SharpArrays.Minus(ch_xtickcalc, ch_xtickcalc[0]));
            double[] yAt = SharpArrays.Times(ch_Yscl, SharpArrays.Minus(ch_ytickcalc, ch_ytickcalc[0]));
            double[] zAt = SharpArrays.Times(ch_Zscl, SharpArrays.Minus(ch_ztickcalc, ch_ztickcalc[0]));
            double[,] lines = SharpArrays.Reshape(new int[] { 0, 6 }, 0d);
            if (gridLines || has(ch_xstyle, 2))
            {
                foreach (double x in xAt)
                {
                    lines = SharpArrays.JoinFirst(lines, new double[] { x, 0, 0, x, YL, 0 });
                    lines = SharpArrays.JoinFirst(lines, new double[] { x, YL, 0, x, YL, ZL });
                }
            }
            if (1 == type && (gridLines || has(ch_ystyle, 2)))
            {
                foreach (double y in yAt)
                {
                    lines = SharpArrays.JoinFirst(lines, new double[] { 0, y, 0, XL, y, 0 });
                    lines = SharpArrays.JoinFirst(lines, new double[] { 0, y, 0, 0, y, ZL });
                }
            }
            if (gridLines || has(ch_zstyle, 2))
            {
                foreach (double z in zAt)
                {
                    lines = SharpArrays.JoinFirst(lines, new double[] { 0, YL, z, XL, YL, z });
                    lines = SharpArrays.JoinFirst(lines, new double[] { 0, 0, z, 0, YL, z });
                }
            }
            if (0 < SharpArrays.Rows(lines))
            {
                PSB.note("3D grid lines");
                PSB.pT(CH_SEGS3D(lines), ch_gridcolour, ch_gridline, ch_gridnib, false);
            }
            // Datum lines for z run along the back and side walls.
            lines = SharpArrays.Reshape(new int[] { 0, 6 }, 0d);
            foreach (double datum in ch_zdatum)
            {
                double z = ch_Zscl * (datum - ch_ztickcalc[0]);
                if (0 <= z && z <= ZL)
                {
                    lines = SharpArrays.JoinFirst(lines, new double[] { 0, YL, z, XL, YL, z });
                    lines = SharpArrays.JoinFirst(lines, new double[] { 0, 0, z, 0, YL, z });
                }
            }
            if (0 < SharpArrays.Rows(lines))
            {
                PSB.note("Z datum lines");
                PSB.pT(CH_SEGS3D(lines), ch_datumcolour, ch_datumline, ch_datumnib, false);
            }
            // The back edges of the walls, then the three axes on the front edges.
            lines = new double[,] {
                { 0, YL, 0, XL, YL, 0 },
                { 0, 0, 0, 0, YL, 0 },
                { 0, YL, 0, 0, YL, ZL },
                { XL, YL, 0, XL, YL, ZL },
                { 0, YL, ZL, XL, YL, ZL },
                { 0, 0, ZL, 0, YL, ZL } };
            PSB.note("3D frame edges");
            PSB.pT(CH_SEGS3D(lines), ch_gridcolour, ch_gridline, SharpArrays.Max(ch_gridnib, 0.25), false);
            if (!axes)
            {
                return;
            }
            lines = new double[,] {
                { 0, 0, 0, XL, 0, 0 },
                { XL, 0, 0, XL, YL, 0 },
                { 0, 0, 0, 0, 0, ZL } };
            double tick = 4;
            if (!has(ch_xtickstyle, 8))
            {
                foreach (double x in xAt)
                {
                    lines = SharpArrays.JoinFirst(lines, new double[] { x, 0, 0, x, -tick, 0 });
                }
            }
            if (1 == type && !has(ch_ytickstyle, 8))
            {
                foreach (double y in yAt)
                {
                    lines = SharpArrays.JoinFirst(lines, new double[] { XL, y, 0, XL + tick, y, 0 });
                }
            }
            if (!has(ch_ztickstyle, 1))
            {
                foreach (double z in zAt)
                {
                    lines = SharpArrays.JoinFirst(lines, new double[] { 0, 0, z, -tick, 0, z });
                }
            }
            PSB.note("3D axes");
            CH_EFFECTS(PSB, "Axes");
            PSB.pT(CH_SEGS3D(lines), ch_axescolour, ch_axesline, CH_TK(ch_axesnib), false);
            CH_CAP3D(type, XL, YL, ZL);
        }

        /// <summary>
        /// Draws the axis captions of the 3-D frame, in the caption fonts and formats, beyond the
        /// labels that CH_LAB3D puts on each axis: the x caption along the middle of the front
        /// edge, the y caption along the middle of the right edge (full frames only), and the z
        /// caption reading up the left of the z axis, or flat above its top for the AtEndCaption
        /// z style. Further lines of a caption stand further out.
        /// </summary>
        private void CH_CAP3D(int type, double XL, double YL, double ZL)
        {
            double root = SharpArrays.Power(ch_3D[0], 0.5);
            double size;
            double[,] ends;
            string[] lines;
            if (!SharpArrays.IsEmpty(ch_xcaption))
            {
                size = ch_xcaptionfontsize / root;
                lines = xfmtsplit(ch_xcaptionformat, ch_xcaption, ch_xcaptionfontid, ch_xcaptionfontsize, 0);
                PSB.note("X-Caption");
                PSB.settext(ch_xcaptionfontcolour, size, ch_xcaptionfontid);
                for (int k = 0; k < lines.Length; k++)
                {
                    double below = 5 + 2.2 * ch_xlabelfontsize / root + (1 + 1.2 * k) * size;
                    ends = CH_PSP(new double[,] { { 0, -below, 0 }, { XL, -below, 0 } });
                    PSB.M(SharpArrays.Times(0.5, SharpArrays.PlusReduceFirst(ends)));
                    PSB.show3D(lines[k], 4, 0.5, CH_SAFET(SharpArrays.MinusReduceFirst(SharpArrays.ReverseFirst(ends))), size);
                }
            }
            if (1 == type && !SharpArrays.IsEmpty(ch_ycaption))
            {
                size = ch_ycaptionfontsize / root;
                lines = xfmtsplit(ch_ycaptionformat, ch_ycaption, ch_ycaptionfontid, ch_ycaptionfontsize, 0);
                PSB.note("Y-Caption");
                PSB.settext(ch_ycaptionfontcolour, size, ch_ycaptionfontid);
                for (int k = 0; k < lines.Length; k++)
                {
                    double beyond = 5 + 3.7 * ch_ylabelfontsize / root + (1 + 1.2 * k) * size;
                    ends = CH_PSP(new double[,] { { XL + beyond, 0, 0 }, { XL + beyond, YL, 0 } });
                    PSB.M(SharpArrays.Times(0.5, SharpArrays.PlusReduceFirst(ends)));
                    PSB.show3D(lines[k], 4, 0.5, CH_SAFET(SharpArrays.MinusReduceFirst(SharpArrays.ReverseFirst(ends))), size);
                }
            }
            if (!SharpArrays.IsEmpty(ch_zcaption))
            {
                size = ch_zcaptionfontsize / root;
                lines = xfmtsplit(ch_zcaptionformat, ch_zcaption, ch_zcaptionfontid, ch_zcaptionfontsize, 0);
                PSB.note("Z-Caption");
                PSB.settext(ch_zcaptionfontcolour, size, ch_zcaptionfontid);
                for (int k = 0; k < lines.Length; k++)
                {
                    if (has(ch_zstyle, 64))
                    {
                        PSB.M(SharpArrays.Ravel(CH_PSP(new double[,] { { 0, 0, ZL + size * (1 + 1.2 * (lines.Length - 1 - k)) } })));
                        PSB.pshow(lines[k], 0.5, 0, size);
                    }
                    else
                    {
                        double left = 8 + 3.5 * ch_zlabelfontsize / root + (1 + 1.2 * (lines.Length - 1 - k)) * size;
                        PSB.M(SharpArrays.Ravel(CH_PSP(new double[,] { { -left, 0, 0.5 * ZL } })));
                        PSB.show3D(lines[k], 1, 0.5, SharpArrays.PITimes(0.5), size);
                    }
                }
            }
        }

        /// <summary>
        /// The four corners, in order round the rectangle, of a face of the box from {x1,y1,z1}
        /// to {x2,y2,z2} that is flat in one coordinate; a box that is flat in none gives its
        /// eight corners, bottom four then top four.
        /// </summary>
        private static double[,] CH_BOX3D(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            if (x1 == x2)
            {
                return new double[,] { { x1, y1, z1 }, { x1, y2, z1 }, { x1, y2, z2 }, { x1, y1, z2 } };
            }
            if (y1 == y2)
            {
                return new double[,] { { x1, y1, z1 }, { x2, y1, z1 }, { x2, y1, z2 }, { x1, y1, z2 } };
            }
            if (z1 == z2)
            {
                return new double[,] { { x1, y1, z1 }, { x2, y1, z1 }, { x2, y2, z1 }, { x1, y2, z1 } };
            }
            return new double[,] {
                { x1, y1, z1 }, { x2, y1, z1 }, { x2, y2, z1 }, { x1, y2, z1 },
                { x1, y1, z2 }, { x2, y1, z2 }, { x2, y2, z2 }, { x1, y2, z2 } };
        }

        /// <summary>
        /// Projects 3-D segments, one per row {x1,y1,z1,x2,y2,z2}, to rows {x1,y1,x2,y2} for pT.
        /// </summary>
        private double[,] CH_SEGS3D(double[,] segments)
        {
            int n = SharpArrays.Rows(segments);
            double[,] ends = SharpArrays.Reshape(new int[] { 2 * n, 3 }, segments);
            return SharpArrays.Reshape(new int[] { n, 4 }, CH_PSP(ends));
        }

        /// <summary>
        /// The closed outline of a polygon of 3-D corners (one per row) as projected segments.
        /// </summary>
        private double[,] CH_EDGES3D(double[,] corners)
        {
            int n = SharpArrays.Rows(corners);
            double[,] flat = CH_PSP(corners);
            double[,] segments = new double[n, 4];
            for (int i = 0; i < n; i++)
            {
                segments[i, 0] = flat[i, 0];
                segments[i, 1] = flat[i, 1];
                segments[i, 2] = flat[(i + 1) % n, 0];
                segments[i, 3] = flat[(i + 1) % n, 1];
            }
            return segments;
        }

        /// <summary>
        /// The values of a tower for the 3-D vector notes, rounded to two places and separated by
        /// blanks: {1.234,5,6.789} gives "1.23 5 6.79".
        /// </summary>
        private string CH_FMT3D(double[] values)
        {
            return SharpArrays.Format(SharpArrays.Times(0.01, SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(100, values)))));
        }
	}
}
