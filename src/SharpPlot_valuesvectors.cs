/*
 * Builds drawing buffers of type psb for text labels beside plotted points and for vector series
 * drawn as segments with optional arrowheads, end markers and length labels, and solves a
 * two-circle overlap for given areas. CH_VALUES takes label text from ch_valuetags, SVAL or
 * formatted NVAL in that order and lets CH_VHINT divert it to hints or tips. Otherwise it places
 * each label by style, drawing some at once and queueing others for grouped drawing by alignment
 * and colour. CH_VTPOS moves anchors and sets the alignment and vertical-centre values through ref
 * parameters before labels are placed. CH_VVEC scales vector rows and draws each split series with
 * rotating colours, line styles, nibs and markers, writing length labels into a second buffer.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
namespace Garvirel
{
	/// <summary>
	/// High level plotting
	/// </summary>
 	public partial class SharpPlot
	{
		#region Value series methods.

		/// <summary>
		/// Writes a value, or tag, for each plotted point in a series of XY pairs.
		/// <para>Nadj is the horizontal alignment of each tag. Vbase specifies a base offset for each XY pair. Vcen determines the vertical centre of each tag. nz indicates which tags are drawn and inside indicates how each tag is placed against its point. If they are not the right length they are reshaped. Value tags, format, font and spacing are stored in instance variables which must be set before this method's call.</para>
		/// </summary>
		private psb CH_VALUES(double[] NVAL, string[][] SVAL, double[,] XY, double Nadj, bool[] nz, double[] inside, double Vcen, double[] Vbase, bool hop, Color clr, bool hasValues)
		{
			// The same empty buffer is returned on every early exit, so the caller receives a psb
			// in every case.
			psb ret = new psb();
			// Nothing is drawn when there is no text source, when no nz entry is true, or when
			// hasValues is false.
			if(SharpArrays.IsEmpty(NVAL) &&  SharpArrays.IsEmpty(SVAL) &&  SharpArrays.IsEmpty(ch_valuetags)
			|| !SharpArrays.OrReduce(nz) || !hasValues) {
				return ret;
			}
			#region Parameters.
			// Style options are bits of ch_valuestyle; colnest, touching and the remaining case
			// select the three placement branches in the point loop.
			bool colnest     = has(ch_valuestyle, 16384);
			bool touching    = has(ch_valuestyle, 32768);
			bool nestinverse = has(ch_valuestyle,131072);
			int fdec         = (has(ch_valuestyle,     4) ? 1 : 0) + ch_valuefontdecor;
			bool updown      = has(ch_valuestyle,    16);
			bool base60      = has(ch_valuestyle,   256);
			bool overlap     = has(ch_valuestyle,  4096);
			#endregion Parameters.
			double linesp = CH_LINESPACING(ch_valuelinespacing, ch_valuefontsize);
			// Degrees to radians: 360/(2π) is about 57.3, so an angle of 90 becomes π/2.
			double vtilt = ch_valueangle/(360/(2*Math.PI));
			int N = SharpArrays.Rows(XY); if(0 == N) {
				return ret;
			}
			// Vbase, nz and inside are reshaped to one entry per point, so the loops below can index
			// them by point.
			Vbase = SharpArrays.Reshape(N,Vbase);
			nz = SharpArrays.Reshape(N,nz);
			inside = SharpArrays.Reshape(N,inside);
			bool ph = true;   // pole high
			// Each mode moves every anchor once before the loop, scaled by font size; with size
			// 10, Nadj 0 starts labels 2 units right of the point and Nadj 1 ends them 2 units
			// left of it.
			if(touching) {
				if(hop) {
					XY = SharpArrays.Minus(XY,SharpArrays.Join(0.8*ch_valuefontsize,0),2);
				} else {
					MatrixAmendDown(XY, null,2, SharpArrays.Minus(SharpArrays.Index(XY,null,2), 0.6*ch_valuefontsize));
				}
			} else if(colnest) {
				XY = SharpArrays.Plus( XY, SharpArrays.Times(new double[]{-0.4, 0.2}, ch_valuefontsize), 2);
			} else if(0.5 == Nadj) {
				MatrixAmendDown(XY, null,2, SharpArrays.Plus(SharpArrays.Index(XY,null,2), 0.4*ch_valuefontsize));
			} else if(0.0 == Nadj) {
				XY = SharpArrays.Plus( XY, SharpArrays.Times(new double[]{0.2, 0.0}, ch_valuefontsize), 2);
			} else if(1.0 == Nadj) {
				XY = SharpArrays.Plus( XY, SharpArrays.Times(new double[]{-0.2, 0.0}, ch_valuefontsize), 2);
			}
			// Style bit 65536 writes labels in the series colour clr; clr is also the colour used
			// for flipped labels below.
			Color clr2 = ch_valuefontcolour;
			if(has(ch_valuestyle,65536)) {
				clr2 = clr;
			}
			string pre;
			string post;
			// A format made only of X and ; characters is applied to the finished text by xfmt;
			// any other format is used as the number format in _numtovsv.
			if(SharpArrays.AndReduce(SharpArrays.MemberOf(ch_valuetagformat, "X;"))) {
				pre = "";
				post = ch_valuetagformat;
			} else {
				pre = ch_valuetagformat;
				post = "";
			}
			string[][] lbnow;
			if(!SharpArrays.IsEmpty(ch_valuetags)) {
				lbnow = (string[][])ch_valuetags.Clone();
			} else if(!SharpArrays.IsEmpty(SVAL)) {
				lbnow = (string[][])SVAL.Clone();
			} else {
				if(has(ch_ystyle, 64)) {
					// Values are raised as powers of ten before formatting, so a plotted 2 is
					// labelled from 100.
					NVAL = SharpArrays.Power(10, NVAL);
				}
				if(base60) {
					lbnow = EncloseEach( cal_base60(NVAL) );
				} else {
					lbnow = _numtovsv(pre,NVAL);
				}
			}
			int ms = lbnow.Length;
			// Every label goes through xfmt with post, which is empty unless the format test above
			// chose it.
			for(int h = 1; h <= ms; h++) {
				string[] @as = lbnow[h-1];
				lbnow[h-1] = xfmt(post,@as,ch_valuefontid,ch_valuefontsize,0);
			}
			// Labels are padded with empty entries or cut so there is exactly one per point; 3
			// labels for 5 points gain 2 empty ones.
			ms = N - lbnow.Length;
			string[] nsv = new string[]{"" };
			string[] noLabel = SharpArrays.Reshape(0, nsv);
			if(0 < ms) {
				lbnow = SharpArrays.Join(lbnow, SharpArrays.Reshape(ms, new string[][]{noLabel} ));
			} else if(0 > ms) {
				lbnow = SharpArrays.Reshape(N, lbnow);
			}
			// CH_VHINT has side effects: when it returns 1 or 2 it has already added the labels as
			// hints or tips, and no text is drawn here.
			if(!SharpArrays.IsEmpty(lbnow) && 0 == CH_VHINT(lbnow)) {  // not making hints or tips
				if(!SharpArrays.AndReduce(nz)) {
					// Labels, points, bases and inside values are compressed together so they stay
					// aligned. N must then follow the new count.
					lbnow = SharpArrays.Compress(nz, lbnow);
					XY = SharpArrays.CompressFirst(nz, XY);
					N = lbnow.Length;
					Vbase = SharpArrays.CompressFirst(nz, Vbase);
					inside = SharpArrays.Compress(nz, inside);
				}
				if(!SharpArrays.IsEmpty(lbnow)) {
					// ba gathers one left, bottom, right, top box per queued label for
					// CH_MULTISPOT; dl, ne, cd and eb hold one entry per text line: text,
					// alignment, flipped state and anchor.
					double[,] ba = SharpArrays.Reshape(new int[]{0, 4}, 0.0);
					string[] dl = SharpArrays.Reshape(0, nsv);
					double[] ne = new double[]{};
					bool[] cd = new bool[]{};
					double[,] eb = SharpArrays.Reshape(new int[]{0, 2}, 0.0);
					ret.note("Data value labels ... ");
					ret.settext(clr2,ch_valuefontsize,ch_valuefontid);
					CH_EFFECTS(ret, "Values");
					// flip follows the colour currently set in ret, so settext is issued only when
					// a label's flipped state differs from it.
					bool flip=false;
					// The nudge is added after the mode offsets, so the fit tests and hops below
					// work on nudged positions.
					XY = SharpArrays.Plus(XY,ch_valuenudge,2);
					for(int v = 1; v <= N; v++) {
						string[] nf = lbnow[v-1];
						// Labels whose lines hold only spaces are skipped.
						if(SharpArrays.OrReduce(SharpArrays.NE(' ', SharpArrays.Ravel(SharpArrays.Enlist(nf))))) {
							int al = nf.Length;
							double pe = Nadj;
							bool re = false;
							if(colnest) {
								double gc;
								// gc is the starting x offset, half the spread of the lines; three
								// lines with linesp 10 give 10 without updown and 16 with it.
								if(updown) {
									gc = 0.5*linesp*(al+0.2);
								} else {
									gc = 0.5*linesp* (al-1);
								}
								double oa = CH_METRIC(nf, ch_valuefontsize,ch_valuefontid,linesp,PSB)[0];
								// A right-aligned column that rises past the point height,
								// allowing base and a 0.2 font-size margin, does not fit: hop
								// lifts it one font size, left-aligns it and flips its colour, and
								// without hop or overlap it is skipped.
								if(1.0 == pe && XY[v-1,1] < oa+(Vbase[v-1]+0.2*ch_valuefontsize)) {
									if(hop) {
										XY[v-1,1] = XY[v-1,1] + ch_valuefontsize;
										pe = 0.0;   // Nadj
										re = ph;   // flip
									} else if(!overlap) {
										continue;
									}
								}
								for(int j = 1; j <= al; j++) {
									if(re && !flip) {
										ret.note("Flip colour ");
										ret.settext(clr,ch_valuefontsize,ch_valuefontid);
										flip=true;
									} else if(flip && !re) {
										ret.note("Unflip colour ");
										ret.settext(clr2,ch_valuefontsize,ch_valuefontid);
										flip=false;
									}
									// Each line steps linesp to the left, so gc 10 and linesp 10
									// put three lines at x offsets 10, 0 and -10.
									double[] wh = SharpArrays.Plus(SharpArrays.Index(XY,v,null), SharpArrays.Join(gc,0));
									ret.M(wh);
									string s = nf[j-1];
									ret.vshow(s, pe, fdec, ch_valuefontsize);
									gc = gc-linesp;
								}
							} else if(touching) {
								// Lines are reversed and stacked perpendicular to the tilt; with
								// tilt 0, three lines and linesp 10 the first drawn starts 10
								// below the start point and each next one is 10 higher, leaving
								// the original first line on top.
								nf = SharpArrays.Reverse(nf);
								double[] w1 = SharpArrays.Index(XY,v,null);
								w1 = SharpArrays.Plus(w1, SharpArrays.Times(SharpArrays.CosSin(vtilt), ch_valuefontsize*0.8));
								if(1 < nf.Length) {
									w1 = SharpArrays.Plus(w1, SharpArrays.Times(SharpArrays.Reverse(SharpArrays.CosSin(vtilt)), SharpArrays.Times(new int[]{1,-1}, linesp*(0.5*(-1+nf.Length)))));
								}
								for(int k = 1; k <= nf.Length; k++) {
									ret.M(w1);
									ret.show3D(nf[k-1],0,0.0,vtilt,ch_valuefontsize);
									w1 = SharpArrays.Plus(w1, SharpArrays.Times(SharpArrays.Reverse(SharpArrays.CosSin(vtilt)), SharpArrays.Times(new int[]{-1,1}, linesp)));
								}
							} else {
								double[] extent = CH_METRIC(nf, ch_valuefontsize,ch_valuefontid,linesp,PSB);
								pe = Nadj;
								re = false;
								// xc is the point's distance from its base along x; it is negative
								// when the point lies left of the base.
								double xc = XY[v-1,0]-Vbase[v-1];
								int lc = SharpArrays.Ceiling(0.2*ch_valuefontsize);  // margin to keep from Y axis or inner axis
								// A label inside a bar, right-aligned or centred, fails when its
								// aligned width plus the margin exceeds xc; hop with Nadj 1 moves
								// it to the right of the point, left-aligned and flipped.
								if(1.0 == inside[v-1] && 0 < Nadj && lc + Nadj*extent[0] > xc) {  // fail
									if(hop && 1 == Nadj) {
										XY[v-1,0] = XY[v-1,0]+(7+0.4*ch_valuefontsize);  // hop right
										pe = 0.0;   // Nadj
										re = true;   // flip
									} else if(!overlap) {
										continue;
									}
								}
								// The mirror test for left-aligned labels with xc negative; hop
								// moves the label left of the point and right-aligns it.
								if(1.0 == inside[v-1] && 0 == Nadj && lc + extent[0] > -xc) {  // fail
									if(hop) {
										XY[v-1,0] = XY[v-1,0]-(7+0.4*ch_valuefontsize);  // hop left
										pe = 1.0;   // Nadj
										re = true;   // flip
									} else if(!overlap) {
										continue;
									}
								}
								// inside values above 1 test vertical fit above the base; hop
								// lifts the label by inside plus the height of its extra lines.
								if(1.0 < inside[v-1] && XY[v-1,1] < lc + (Vbase[v-1]+extent[1])) {  // fail
									if(hop) {
										XY[v-1,1] = XY[v-1,1]+(inside[v-1]+linesp*(al-1));
										re = ph;   // flip
									} else if(!overlap) {
										continue;
									}
								}
								// Negative inside values fail when the label's top would pass the
								// base; hop moves it by inside plus the height of its extra lines.
								if(0.0 > inside[v-1] && Vbase[v-1] < XY[v-1,1] + extent[1]) {  // fail
									if(hop) {
										XY[v-1,1] = XY[v-1,1]+(inside[v-1]+linesp*(-1+nf.Length));
										re = ph;   // flip
									} else if(!overlap) {
										continue;
									}
								}
								// ca has one anchor row per line, x fixed and y rising by linesp,
								// matched by reversing nf so the first line ends on top.
								double[,] ca = SharpArrays.Laminate(1.5, XY[v-1,0], OuterPlus(XY[v-1,1], SharpArrays.Times(linesp, SharpArrays.Join(0, SharpArrays.Range(al-1)))));
								nf = SharpArrays.Reverse(nf);
								// fd moves the block down to centre it when Vcen is 1: three lines
								// with linesp 10 give fd 10, so lines sit at y-10, y and y+10.
								double fd = Vcen*(linesp*0.5*(al-1));
								MatrixAmendDown(ca, null,2, SharpArrays.Minus(SharpArrays.Index(ca,null,2), fd));
								dl = SharpArrays.Join(dl, nf);
								ne = SharpArrays.Join(ne, SharpArrays.Reshape(al, pe));
								cd = SharpArrays.Join(cd, SharpArrays.Reshape(al, re));
								eb = SharpArrays.JoinFirst(eb, ca);
								// The box starts at the aligned left edge; with pe 0.5, width 20
								// and x 100 it spans 90 to 110 before the height and fd are
								// applied.
								double[] bx = SharpArrays.Reshape(4, SharpArrays.Minus(SharpArrays.Join(XY[v-1,0], XY[v-1,1]-0.2*ch_valuefontsize), SharpArrays.Take(2, pe*extent[0])));  // -0.2sd is the partial descender area
								extent = SharpArrays.Plus(bx, SharpArrays.Join(new int[2], extent));
								ba = SharpArrays.JoinFirst(ba, SharpArrays.Minus(extent, SharpArrays.Reshape(4, SharpArrays.Join(0, fd))));
							}
						}
					}
					// The boxes are emitted into ret before any queued text.
					CH_MULTISPOT(ret, ba, "Values");
					// Sorting by flipped state puts unflipped lines first, keeping their order
					// within each group.
					int[] yb = SharpArrays.GradeUp(SharpArrays.Promote(cd));
					eb = SharpArrays.Index(eb,yb,null);
					ne = SharpArrays.Index(ne,yb);
					cd = SharpArrays.Index(cd,yb);
					dl = SharpArrays.Index(dl,yb);
					double[] ofs = SharpArrays.Nub(ne);
					// For each distinct alignment, unflipped lines are drawn in clr2 and then
					// flipped lines in a second ptxt call.
					for(int a = 1; a <= ofs.Length; a++) {
						double al = ofs[a-1];
						bool[] ih = SharpArrays.And(SharpArrays.EQ(al,ne), SharpArrays.Not(cd));
						if(SharpArrays.OrReduce(ih)) {
							double[,] mh = SharpArrays.CompressFirst(ih, eb);
							string[] xh = SharpArrays.Compress(ih, dl);
							if(flip) {
								ret.note("Unflip colour ");
								flip=false;
								ret.settext(clr2,ch_valuefontsize,ch_valuefontid);
							}
							ret.ptxt(xh,mh,al,fdec,ch_valuefontsize);
						}
						ih = SharpArrays.And(SharpArrays.EQ(al,ne), cd);
						if(SharpArrays.OrReduce(ih)) {
							double[,] oh = SharpArrays.CompressFirst(ih, eb);
							string[] hm = SharpArrays.Compress(ih, dl);
							// Flipped lines switch to clr only when nestinverse is set; otherwise
							// they keep the colour currently set.
							if(nestinverse) {
								ret.note("Flip colour ");
								flip=true;
								ret.settext(clr,ch_valuefontsize,ch_valuefontid);
							}
							ret.ptxt(hm,oh,al,fdec,ch_valuefontsize);
						}
					}
				}
			}
			return ret;
		}

		private double[] OuterPlus(double larg, double[] rarg)
		{
			return SharpArrays.Plus(larg, rarg);
		}

		/// <summary>
		/// Returns the two radii of circles with areas P[0] and P[1] and the centre distance that
		/// makes their overlap P[2]; all zeros when P[2] exceeds either area.
		/// </summary>
		double[] CH_VENN3(double[] P)
		{
			double[]    ch = new double[]{0,0,0};
			P = SharpArrays.Take(3, SharpArrays.Magnitude(P));
			if(SharpArrays.OrReduce(SharpArrays.GT(P[2], SharpArrays.Index(P, new int[]{1,2})))) {
				return ch;
			}
			int maxit=1000;
			double MINIM=0.00001;
			// Radii come from area = πr², so an area of about 314.16 gives radius 10.
			VectorAmend(ch, new int[]{1,2}, SharpArrays.Power(SharpArrays.Divide(SharpArrays.Index(P, new int[]{1,2}), SharpArrays.PITimes(1)), 0.5));
			double Rmax = SharpArrays.MaxReduce(SharpArrays.Index(ch, new int[]{1,2}));  // longest radius
			double Rmin = SharpArrays.MinReduce(SharpArrays.Index(ch, new int[]{1,2}));
			double[] oldv = SharpArrays.Reshape(2, 0.0);
			double[] olds = SharpArrays.Reshape(2, 0.0);
			bool highcut = false;
			double s = Rmin;   // highest value / largest side
			double r2 = SharpArrays.Power(Rmax, 2);
			double r3 = SharpArrays.Power(Rmin, 2);
			// A and B are the areas of the segments cut from each circle by a common chord of
			// half-length s; at s = Rmin that chord is a diameter of the smaller circle.
			double A = r2*SharpArrays.Asin(SharpArrays.Divide(s, Rmax))-s*SharpArrays.Power(r2-SharpArrays.Power(s, 2), 0.5);
			double B = r3*SharpArrays.Asin(SharpArrays.Divide(s, Rmin))-s*SharpArrays.Power(r3-SharpArrays.Power(s, 2), 0.5);
			// When the overlap exceeds the area at that diameter, the smaller circle's larger
			// segment is used, and B is replaced by its complement in the iterations.
			highcut = P[2] > (A+B);
			if(highcut) {
				// oldv holds two trial overlap areas bracketing P[2] and olds the half-chords that
				// gave them; at half-chord 0 the overlap is the whole smaller circle with highcut,
				// zero otherwise.
				oldv = SharpArrays.Join(A+B, SharpArrays.MinReduce(SharpArrays.Index(P, new int[]{1,2})) );   // largest area upper bound
			} else {
				oldv = SharpArrays.Join(A+B,0);   // largest area lower bound
			}
			olds = SharpArrays.Join(Rmin, 0);   // largest area bottom bound

			bool going;
			do {
				going = true;
				// Both trials are reordered so index 0 is the one nearest P[2]; the search stops
				// once it is within MINIM.
				int[] i = SharpArrays.GradeUp(SharpArrays.Magnitude(SharpArrays.Minus(P[2], oldv)));
				oldv = SharpArrays.Index(oldv, i);
				olds = SharpArrays.Index(olds, i);
				if(MINIM >= SharpArrays.Magnitude(P[2]-oldv[0])) {
					break;
				}
				double[] dif = SharpArrays.Minus(P[2], oldv);
				int n = 0;    // how often this was recycled
				double startChord = olds[1];
				// The second half-chord is moved step by step toward the nearer one, n/(n+1) of
				// the way from olds[0] back to its start, until its area lands on the other side
				// of P[2].
				do {
					n = n + 1;
					olds[1] = SharpArrays.Divide(olds[0] + n*startChord, n+1);
					r2 = SharpArrays.Power(Rmax, 2);
					r3 = SharpArrays.Power(Rmin, 2);
					A = r2*SharpArrays.Asin(SharpArrays.Divide(olds[1], Rmax))-olds[1]*SharpArrays.Power(r2-SharpArrays.Power(olds[1], 2), 0.5);
					B = r3*SharpArrays.Asin(SharpArrays.Divide(olds[1], Rmin))-olds[1]*SharpArrays.Power(r3-SharpArrays.Power(olds[1], 2), 0.5);
					if(highcut) {
						B = r3*SharpArrays.PITimes(1)-B;
					}
					dif[1] = P[2] - (oldv[1] = A+B);
					if(MINIM >= SharpArrays.Magnitude(P[2]-oldv[1])) {
						going = false;
						break;
					}
				} while (1 == SharpArrays.TimesReduce(SharpArrays.Signum(dif)));
				// maxit counts only rounds that did not converge, capping the search at 1000 of
				// them.
				if(going) {
					maxit = maxit - 1;
				}
			} while(0 < maxit);

			r2 = SharpArrays.Power(Rmax, 2);
			r3 = SharpArrays.Power(Rmin, 2);
			// The centre distance is found from the final half-chord h: √(R²-h²) plus √(r²-h²), or
			// their difference when highcut places the smaller centre on the chord's same side.
			double h2 = SharpArrays.Power(olds[0], 2);
			if(highcut) {
				ch[2] = SharpArrays.Power(r2-h2, 0.5) - SharpArrays.Power(r3-h2, 0.5);
			} else {
				ch[2] = SharpArrays.Power(r2-h2, 0.5) + SharpArrays.Power(r3-h2, 0.5);
			}
			return ch;
		}

		private int CH_VHINT(string[][] VAL)
		{
			// Returns 0 when labels are to be drawn as text, 1 when they became hints and 2 when
			// they became tips; only the first line of each label is passed on.
			int res = 0;
			if(SharpArrays.IsEmpty( VAL )) {
				return res;
			}
			string[] cn;
			if(has(ch_valuestyle, 2048)) {  // Hints
				cn = FirstEach(VAL);
				res = 1;
				if(0 < ch_Series.Length) {
					AddHints( cn, SharpArrays.First(ch_Series) );
				} else {
					AddHints( cn );
				}
			} else if(has(ch_valuestyle, 8192)) {  // Tips
				cn = FirstEach(VAL);
				res = 2;
				if(0 < ch_Series.Length) {
					AddTips( cn, SharpArrays.First(ch_Series) );
				} else {
					AddTips( cn );
				}
			}
			return res;
		}

		private void CH_VTPOS(ref double[,] XY, ref double VA, ref double Vcen, int mark, double[] MS, double[] dir)
		{  // Displace Y down for text below scatter unless bar chart style.
		   // Change anchor as appropriate.
			if(has(ch_valuestyle, 1)) {  // only affects scatter point
				VA = 0.5;  // no marker
				XY = SharpArrays.Minus(XY,SharpArrays.Join(0,0.75*ch_valuefontsize),2);
				Vcen = 1;
				return;
			}
			double[] ls;
			if(has(ch_valuestyle, 64)) {  // add x
					// ls is the offset length per point: 1.1 font sizes plus the marker size
					// scaled by MS.
					ls = SharpArrays.Plus(1.1*ch_valuefontsize, SharpArrays.Times(MS,FindMSize(mark)));  // top
					VA = 0.5;  // centre
					Vcen = 1;  // vcen
					// Each point moves by ls along its own dir angle, dir being repeated to one
					// entry per point.
					XY = SharpArrays.Plus(XY, SharpArrays.Transpose(SharpArrays.Times(ls, SharpArrays.CosSin(SharpArrays.Reshape(SharpArrays.Rows(XY), dir)), 2)));  // default
 					XY = SharpArrays.Minus(XY,SharpArrays.Join(0,0.75*ch_valuefontsize),2);  // down
			} else if(has(ch_valuestyle, 8)) {  // Above
					VA = 1;  // top
					MatrixAmendDown(XY, null,1, SharpArrays.Minus(SharpArrays.Index(XY,null,1), 5));
					// The x column moves 5 left, then x drops and y rises by half the scaled
					// marker size.
					XY = SharpArrays.Plus(XY, OuterTimes(SharpArrays.Times(0.5, SharpArrays.Times(MS,FindMSize(mark))), new int[]{-1,1}));
					Vcen = 0;  // base
			} else if(has(ch_valuestyle, 32)) {  // Below
					VA = 0;  // bottom
					MatrixAmendDown(XY, null,1, SharpArrays.Plus(SharpArrays.Index(XY,null,1), 5.0));
					XY = SharpArrays.Plus(XY,  SharpArrays.Times(0.5, SharpArrays.Times(MS,FindMSize(mark))), 1);
					Vcen = 0;  // base
			} else if(has(ch_valuestyle, 16384)) {  // Centre.
					VA = 0;  // anything; we are doing it
					// The Centre case only raises y, by twice MS.
					XY = SharpArrays.Plus(XY, OuterTimes(SharpArrays.Times(2, MS), new int[]{0,1}));
					Vcen = 0;  // base
			} else {  // across Left
					ls = SharpArrays.Plus(0.2*ch_valuefontsize, SharpArrays.Times(1.1, SharpArrays.Times(MS,FindMSize(mark))));  // left
					VA = 0.5;  // centre
					// The default case adds ls to the y column only.
					XY = SharpArrays.Plus(XY, OuterTimes(ls, new int[]{0,1}));
					Vcen = 0;  // base
			}
		}

		private psb[] CH_VVEC(double[,] data)
		{  // Both vectors and values for vectors.

			// ret[0] receives vectors and ret[1] their labels; both buffers are returned even when
			// data is empty.
			psb[] ret = new psb[]{(new psb()), (new psb())};
			psb a = ret[0];
			psb va = ret[1];
			if(SharpArrays.IsEmpty(data)) {
				return ret;
			}
			// Removed no data.
			bool[] complete = SharpArrays.Not(SharpArrays.OrReduce(SharpArrays.MemberOf(data, ch_missingvalue)));
			data = SharpArrays.CompressFirst(complete, data);
			// dcopy keeps unscaled data for the length labels.
			double[,] dcopy = (double[,])data.Clone();

			// Scale vectors.
			data = SharpArrays.Minus(data, SharpArrays.Reshape(4, SharpArrays.Join(ch_xtickcalc[0], ch_ytickcalc[0])), 2);
			data = SharpArrays.Times(data, SharpArrays.Reshape(4, SharpArrays.Join(ch_Xscl, ch_Yscl)), 2);

			a.note("Vectors .... ");

			// Arrowhead separation.
			if(has(ch_vectorstyle, 2048)) {  // sep
				// Each end is pulled inward along the vector by 6 plus the first nib, so a length
				// 50 with nib 1 becomes 36.
				double[,] diff = SharpArrays.Minus(SharpArrays.Index(data,null,new int[]{3,4}), SharpArrays.Index(data,null,new int[]{1,2}));
				double[] dra = SharpArrays.Power(SharpArrays.PlusReduce(SharpArrays.Power(diff, 2)), 0.5);
				double[,] dr = SharpArrays.Times((6+ch_Nibs[0]),SharpArrays.Divide(diff,dra,1));
				data = SharpArrays.Join(SharpArrays.Plus(SharpArrays.Index(data,null,new int[]{1,2}), dr), SharpArrays.Minus(SharpArrays.Index(data,null,new int[]{3,4}), dr));
			}

			// Different arrays.
			int[] rowSeries;
			int[] ids;
			if(0 < ch_splitby.Length) {
				rowSeries = SharpArrays.Compress(complete, ch_splitby);
				// Series are drawn in series-number order, which is the order of ch_splitinto and
				// so of the keys; rows in no series (0) are not drawn.
				ids = SharpArrays.Nub(SharpArrays.Without(rowSeries, 0));
				// Distinct nonzero series numbers in ascending order.
				ids = SharpArrays.Index(ids, SharpArrays.GradeUp(ids));
				if(SharpArrays.IsEmpty(ch_keys))
					ch_keys = (string[][])ch_splitinto.Clone();
			} else {
				// Without a split, one pass with id 1 draws the rows.
				rowSeries = ids = new int[]{1 };
			}

			foreach (int i in ids) {
				// Each series takes the first colour, line style and nib; the lists are rotated at
				// the end of the pass so the next series gets the next entries.
				int sl = ch_Lines[0];
				Color clr = ch_Colours[0];
				double nb = ch_Nibs[0];
				double[,] changing = SharpArrays.CompressFirst(SharpArrays.EQ(i, rowSeries),data);
				a.pT(changing,clr,sl,nb,false);
				// Each series adds one key entry.
				if(ch_serieskey) {  // always legend bar
					KeyDefinition last = new  KeyDefinition(1, clr, 1, sl, nb, 0, false, new int[]{ });
					ch_Kdef = inlineJoin(ch_Kdef,last);
				}
				if(has(ch_vectorstyle, 128)) {  // A
					double[,] over;
					if(has(ch_vectorstyle, 256)) {  // asy
						double[,] centre = SharpArrays.Index(changing,null,new int[]{1,2});
						// With the asy bit the arrowhead is built on a segment ending 0.62 of the
						// way from start to end.
						over = SharpArrays.Join(centre, SharpArrays.Plus(centre, SharpArrays.Times(0.62, SharpArrays.Minus(SharpArrays.Index(changing,null,new int[]{3,4}), centre))));
					} else {
						over = (double[,])changing.Clone();
					}  // Plot araows.

					double len;
					// A size of 10 selects a length from the nib: nib 1 gives 2 + 4 = 6.
					if(10 == ch_arrowsize) {
						len = 2+SharpArrays.Ceiling(nb*4);
					} else {
						len = ch_arrowsize;
					}
					over = Arrowhead(false, true, len, ch_arrowangle, over);
					a.setpattern(ch_arrowpattern);
					a.setcolour(clr);
					a.setlinestyle(0);
					a.pTile(over);
				}

				if(has(ch_vectorstyle, 512)) {  // BS
					double[,] pts = SharpArrays.Join(SharpArrays.Reshape(SharpArrays.Rows(changing),ch_markerscales), SharpArrays.Index(changing,null,new int[]{1,2}) );
					int marker = ch_Markers[0];
					a.pM(pts,clr,marker,false,nb,new int[]{ },false);
					// The marker list rotates after each use, so start and end markers in one
					// series use different markers.
					ch_Markers = SharpArrays.Rotate(1,ch_Markers);
				}

				if(has(ch_vectorstyle, 1024)) {  // BE
					double[,] qts = SharpArrays.Join(SharpArrays.Reshape(SharpArrays.Rows(changing),ch_markerscales), SharpArrays.Index(changing,null,new int[]{3,4}) );
					int marker = ch_Markers[0];
					a.pM(qts,clr,marker,false,nb,new int[]{ },false);
					ch_Markers = SharpArrays.Rotate(1,ch_Markers);
				}

				ch_Colours = (Color[])SharpArrays.Rotate(1, ch_Colours);
				ch_Nibs = SharpArrays.Rotate(1, ch_Nibs);
				ch_Lines = SharpArrays.Rotate(1, ch_Lines);
			}

			if(has(ch_vectorstyle, 64)) {
				string[][] lbnow = (string[][])ch_valuetags.Clone();
				if(SharpArrays.IsEmpty(lbnow)) {
					// The labels give the true length from the unscaled data, rounded to 3
					// significant figures. Expanding by complete and compressing again keeps labels
					// aligned with the remaining rows.
					double[] fa = SharpArrays.Plus(SharpArrays.Power(SharpArrays.MinusReduce(SharpArrays.Index(dcopy,null,new int[]{1,3})), 2), SharpArrays.Power(SharpArrays.MinusReduce(SharpArrays.Index(dcopy,null,new int[]{2,4})), 2));
					double[] qfa = SharpArrays.Power(fa, 0.5);
					lbnow = _numtovsv(ch_valuetagformat, SharpArrays.Expand(complete, _sigfig(3, qfa)));
				}
				// vbx holds the midpoint of each scaled vector.
				double[,] vbx = SharpArrays.Laminate(1.5, SharpArrays.PlusReduce(SharpArrays.Times(0.5, SharpArrays.Index(data,null,new int[]{1,3}))), SharpArrays.PlusReduce(SharpArrays.Times(0.5, SharpArrays.Index(data,null,new int[]{2,4}))));
				double[,] diff = SharpArrays.Minus(SharpArrays.Index(data,null,new int[]{3,4}), SharpArrays.Index(data,null,new int[]{1,2}));
				// Labels are spread to one per original row and then filtered by complete, so they
				// line up with the remaining rows.
				lbnow = SharpArrays.Compress(complete, SharpArrays.Reshape(complete.Length, lbnow));
				va.settext(ch_valuefontcolour,ch_valuefontsize,ch_valuefontid);
				// hid records the position key of each label drawn so far.
				int[] hid = SharpArrays.Reshape(SharpArrays.Rows(vbx), 0);
				for(int v = 1; v <= lbnow.Length; v++) {
					double[] cv = SharpArrays.Index(vbx,v,null);
					// The key joins the ceiling of both midpoint coordinates: a midpoint at 12.3,
					// 45.6 gives 13 × 10000 + 46 = 130046.
					int uk = SharpArrays.SumTimes(new int[]{10000,1}, SharpArrays.Ceiling(cv));
					double vi = CH_SAFET( SharpArrays.Index(diff,v,null) );
					string[] wa = lbnow[v-1];
					double va2 = 0.33;
					// A midpoint whose key matches an earlier label writes its lines in order
					// below the line stepping 1.1 font sizes; otherwise lines are reversed and
					// stepped upward, first by 0.33 then by 1.1 font sizes.
					if(!SharpArrays.MemberOf(uk, hid)) {  // revese
						wa = SharpArrays.Reverse(wa);
					}
					double[] pv = SharpArrays.Reverse(SharpArrays.CosSin(vi));
					foreach (string i in wa) {
						if(SharpArrays.MemberOf(uk, hid)) {  // baseline
							cv = SharpArrays.Plus(cv, SharpArrays.Times(new int[]{1,-1}, SharpArrays.Times(pv, ch_valuefontsize*1.1)));
						} else {  // up baseline
							cv = SharpArrays.Plus(cv, SharpArrays.Times(new int[]{-1,1}, SharpArrays.Times(pv, ch_valuefontsize*va2)));
							va2 = 1.1;
						}
						va.M(cv);
						va.show3D(i,0,0.5,vi,ch_valuefontsize);
					}  // bearing to zero north, anchor
					// Storing the key here lets later vectors with the same rounded midpoint
					// detect the clash.
					hid[v-1] = uk;  // remember
				}
			}
			ret[0] = a;
			ret[1] = va;
			return ret;
		}

		#endregion Value series methods.
	}
}
