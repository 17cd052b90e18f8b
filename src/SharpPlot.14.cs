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
        private void CH_TOWER(double[,] data)
        {
            throw new NotImplementedException("issue 9");
        }
        private void CH_GRID3D(int p1, bool p2, bool p3, bool p4, bool p5)
        {
            throw new NotImplementedException("issue 9");
        }
        private string CH_FMT3D(double[] values)
        {
            throw new NotImplementedException("issue 9");
        }
	}
}
