/*
 * Places a block of note text on the chart and draws a parity reference line with optional limits
 * or a shaded zone. CH_NOTE turns the given coordinates into drawing units. It then wraps the text
 * to a width and builds a crop box from the text metrics, the justification and the backdrop
 * padding. It may skip the note when that box leaves the FindCrop bounds. Otherwise it draws the
 * backdrop and hotspot and writes each line for a rotation of 90, 0 or any other angle, recording
 * ch_notebaseline. CH_PARITY sets a clip, draws the limits or zone and then the axis, and ends
 * with clipoff; both methods read shared ch_ settings and draw through psb.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace Garvirel
{
	public partial class SharpPlot
	{
#region ============ CH_NOTE ==========
		void CH_NOTE(string ntxt, Double xcoord, Double ycoord, Double rotate, Double width)
		{
			bool boxed;
			// Converts the rotate angle from degrees to radians for the angled case; 90 degrees
			// gives about 1.5708.
			Double degreesPerRadian = 360 / (2 * Math.PI), theta, rr;
			double[] ch, nl, crop;
			double[,] p;
			boxed = has(ch_notestyle, 1);

			double[] w = new double[] {0,0};
			Double xtra = 0;
			int i, n;

			// Flag 4096 uses the coordinates directly plus the nudge. Flag 2048 takes them as
			// percentages of getAvailableArea, so an area of 400×300 with coordinates 50,10 gives
			// 200,30 before the nudge.
			if (has(ch_notestyle, 4096)) // % relative
			{
				w = SharpArrays.Plus(new double[]{xcoord, ycoord}, ch_notenudge);
			}
			else
			if (has(ch_notestyle, 2048)) // % area
			{
				ch = getAvailableArea();
				w = SharpArrays.Plus(SharpArrays.Times(0.01, SharpArrays.Times(ch, new double[]{xcoord, ycoord})), ch_notenudge);
			}
			else
			{
				// Data units: log axes take log10 of the coordinate, and width is scaled by
				// ch_Xscl only when the x axis is not logarithmic.
				if (has(ch_xstyle, 32))
				{
					xcoord = SharpArrays.Logarithm(10, xcoord);
				}
				else
				{
					width = width * ch_Xscl;
				}
				if (has(ch_ystyle, 64))
				{
					ycoord = SharpArrays.Logarithm(10, ycoord);
				}
				// Measured from the first tick and scaled; with ch_Xscl 2, a first tick of 10 and
				// x of 15, this gives 10 plus the nudge.
				w[0] = ch_notenudge[0] + ch_Xscl * (xcoord - SharpArrays.First(ch_xtickcalc));
				// With y style 4096 the coordinate is negated and the nudge is subtracted instead
				// of added.
				if (has(ch_ystyle, 4096))
				{
					w[1] = ch_Yscl * -(ycoord + SharpArrays.First(ch_ytickcalc));
					w[1] = w[1] - ch_notenudge[1];
				}
				else
				{
					w[1] = ch_Yscl * (ycoord - SharpArrays.First(ch_ytickcalc));
					w[1] = w[1] + ch_notenudge[1];
				}
			}
			// When ch_State is 1, the position is offset by the origin of ch_Area.
			if (ch_State == 1)
			{
				w = SharpArrays.Plus(w, new double[]{ch_Area[0], ch_Area[1]});
			}
			/* Line spacing */
			Double itv = CH_LINESPACING(ch_notelinespacing, ch_notefontsize);
			/* Position */
			Double just = 0;
			// just is 0, 0.5 or 1; it feeds both the text calls and the horizontal crop shift
			// below.
			if (has(ch_notestyle, 16))
			{
				just = 0.5;
			}
			else
			if (has(ch_notestyle, 32))
			{
				just = 1;
			}
			string[] rs = split(ntxt);
			nl = CH_METRIC(rs, ch_notefontsize, ch_notefontid, itv, PSB);
			// Rewraps only for a positive width smaller than the measured width, then measures
			// again so the crop fits the wrapped lines.
			if ((width > 0) && (nl[0] > width))
			{
				rs = PSB.Rewrap(rs, width, ch_notefontid, ch_softhyphen, ch_notefontsize);
				nl = CH_METRIC(rs, ch_notefontsize, ch_notefontid, itv, PSB);
			}
			n = rs.Length;
			rr = 0;
			// rr is the vertical shift for the chosen justification; for MIDDLE with itv 12 and n
			// 3 it is 0.5×12×1.5 = 9.
			if (has(ch_notestyle, 128))
			{
				rr = -ch_notefontsize;
			} /* just BOTTOM */
			else
			if (has(ch_notestyle, 256))
			{
				rr = 0.5 * (itv * (-0.5 + (n - 1)));
			} /* just MIDDLE */
			else
			if (has(ch_notestyle, 512))
			{
				rr = itv * Math.Max(1, n - 1);
			} /* just TOP */
			int ul;
			if (boxed)
			{
				// Pads the box when the line spacing exceeds 1.2× the font size; itv 15 and size
				// 10 give 0.5×(15−12) = 1.5.
				xtra = 0.5 * (Math.Max(itv, 1.2 * ch_notefontsize) - 1.2 * ch_notefontsize);
			}
			double[] ff;
			int[] fh;
			// For 90 degrees rr moves x instead of y, and the reversed metrics with a negated
			// height make the crop extend sideways.
			if (rotate == 90) // % BESIDE
			{
				w = SharpArrays.Minus(w, new double[]{rr, 0});
				ff = SharpArrays.Plus(w, SharpArrays.Times(ch_notefontsize, new double[]{-1.2, -0.5}));
				fh = new int[] {1,-1};
				nl = SharpArrays.Times(fh, SharpArrays.Reverse(nl));
				crop = new double[]{ff[0] - xtra, ff[1] - nl[1], ff[0] + (nl[0] - xtra), ff[1]};
			}
			else
			{
				w = SharpArrays.Plus(w, new double[]{0, rr});
				ff = SharpArrays.Plus(w, SharpArrays.Times(ch_notefontsize, new double[]{-0.5, 1.2}));
				crop = new double[]{ff[0], ff[1] - (nl[1] - xtra), ff[0] + nl[0], ff[1] + xtra};
			}
			ul = SharpArrays.Promote(has(ch_notestyle, 8)) + ch_notefontdecor;
			// The crop, overlap test, backdrop and hotspot apply only to rotations 0 and 90; other
			// angles draw the text alone.
			if (SharpArrays.MemberOf(rotate, new int[]{0, 90}))
			{
				if (rotate == 90)
				{
					VectorAmend(crop, new int[]{2, 4}, SharpArrays.Minus(SharpArrays.Index(crop, new int[]{2, 4}),
						just * SharpArrays.MinusReduce(SharpArrays.Index(crop, new int[]{2, 4}))));
					// Times(boxed, …) adds the extra margin only when a backdrop is drawn, since
					// false scales it to zero.
					crop = SharpArrays.Plus(crop, SharpArrays.Times(boxed, SharpArrays.Times(ch_notefontsize, new double[]{0, 1, 0.6, 0})));
				}
				else
				{
					// Moves the crop's x bounds left by just times the width, which is taken as
					// element 3 minus element 1; a width of 80 with just 0.5 shifts them by 40.
					VectorAmend(crop, new int[]{1, 3}, SharpArrays.Minus(SharpArrays.Index(crop, new int[]{1, 3}),
						just * SharpArrays.MinusReduce(SharpArrays.Index(crop, new int[]{3, 1}))));
					crop = SharpArrays.Plus(crop, SharpArrays.Times(boxed, SharpArrays.Times(ch_notefontsize, new double[]{0, -0.6, 1, 0})));
				}
				// With flag 1024 the note is dropped entirely, text included, if any crop edge
				// falls outside the FindCrop box.
				if (has(ch_notestyle, 1024))
				{
					Double[] bb = FindCrop(false);
					double[] cropLow = SharpArrays.Index(crop, new int[]{1, 2}), bbLow = SharpArrays.Index(bb, new int[]{1, 2});
					double[] cropHigh = SharpArrays.Index(crop, new int[]{3, 4}), bbHigh = SharpArrays.Index(bb, new int[]{3, 4});
					if (OrDotLT(cropLow, bbLow) || OrDotGT(cropHigh, bbHigh))
					{
						return;
					}
				} // if overlap ignore this label
// Backdrop
				if (boxed)
				{
					double znib, zradius;
					bool zshadowed;
					double[] za;
					zshadowed = has(ch_notestyle, 4);
					// The corner radius is capped at 6 and becomes zero unless flag 2 is set. The
					// shadow offset starts at (2.5, −2) and grows with the fourth root of the nib
					// when that root is above 1.
					zradius = Math.Min(6, ch_notefontsize / 2);
					zradius = SharpArrays.Times(zradius, has(ch_notestyle, 2));
					za = SharpArrays.Times(new double[]{2.5, -2}, Math.Max(1, Math.Pow(ch_notebkgdnib, 0.25)));
					Double zx = za[0], zy = za[1];
					PSB.setshadow(zx, zy, 0.5);
					znib = ch_notebkgdnib * 0.4;
					PSB.Flowbox(crop, Color.Black, 0, znib, zradius, ch_notebkgdcolour, ch_notebkgdpattern, zshadowed);
				}
				CH_HOTSPOT(PSB, crop, "Notes");
			}

			PSB.settext(ch_notefontcolour, ch_notefontsize, ch_notefontid);
			CH_EFFECTS(PSB, "Notes");
			String s;
			if (rotate == 90)
			{
				for (i = 1; i <= n; i++)
				{
					s = rs[i - 1];
					PSB.M(w);
					PSB.vshow(s, just, ul, ch_notefontsize);
					w = SharpArrays.Plus(w, new double[]{itv, 0}); // up
				}
			}
			else
			if (rotate == 0)
			{
				// One point per line: x stays fixed and y steps down by itv for every line after
				// the first; n of 3 with itv 12 gives offsets 0, 12 and 24.
				p = SharpArrays.Laminate(1.5,
                                w[0], // First and constant
				SharpArrays.Minus(w[1],
                    SharpArrays.SumScan( // Sum up the following factors
                        SharpArrays.Join(0, // No shift for first text on the line
				SharpArrays.Reshape(n - 1, itv))))); // Same for all but first text on the line
				// Rounds each coordinate to one decimal, so 12.34 becomes 12.3.
				p = SharpArrays.Times(0.1, SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, p))));
				// Keeps the last row, so the baseline below is measured from the final line.
				w = SharpArrays.Index(p, SharpArrays.Rows(p), (int[])null);
				PSB.ptxt(rs, p, just, ul, ch_notefontsize);
			}
			else
			{ // # 45 etc.
				theta = rotate / degreesPerRadian;
				for (i = 1; i <= n; i++)
				{
					s = rs[i - 1];
					PSB.M(w);
					PSB.show3D(s, 0, just, theta, ch_notefontsize);
					// Each line moves by (itv·sin θ, −itv·cos θ); at θ 0 this is straight down by
					// itv.
					w = SharpArrays.Plus(w, SharpArrays.Times(SharpArrays.Reverse(SharpArrays.CosSin(theta)), SharpArrays.Times(new int[]{1, -1}, itv)));
				}
			}
			// Records a point one line spacing below the final line position, which later notes
			// can use.
			ch_notebaseline = w[1] - itv;
		}

		/// <summary>
		/// True when any element of larg is less than its counterpart in rarg.
		/// </summary>
		bool OrDotLT(double[] larg, double[] rarg)
		{
			return SharpArrays.OrReduce(SharpArrays.LT(larg, rarg));
		} /* ⍞OR.< */

		bool OrDotGT(double[] larg, double[] rarg)
		{
			return SharpArrays.OrReduce(SharpArrays.GT(larg, rarg));
		} /* ⍞OR.> */
		#endregion ======= CH_NOTE =======

		#region ========= CH_PARITY ========
		void CH_PARITY(psb myAxes, bool bParity)
		{
			if (bParity)
			{
				double limup = ch_paritylimit, a, b, dif, x, rec;
				double parx, pary, xend, yend;
				double[,] y;
				// parx and pary are the first ticks and xend and yend the last ticks, so the axis
				// runs across the tick range.
				parx = ch_xtickcalc[0];
				pary = ch_ytickcalc[0];
				xend = SharpArrays.First(SharpArrays.Reverse(ch_xtickcalc));
				yend = SharpArrays.First(SharpArrays.Reverse(ch_ytickcalc));
				// The clip is set for the limits and the line alike, so that the clipoff below
				// always has a clip to end.
				myAxes.cliprect(SharpArrays.Join(0, SharpArrays.Join(0, getAvailableArea())));
				// Limits are drawn only for a positive ch_paritylimit; otherwise just the axis
				// follows.
				if (0 < limup)
				{
					// Style 2 uses the limit as an absolute factor. The default treats it as a
					// percentage, so limup 10 gives x 1.1, dif 0.9 and rec 1/1.1.
					if (has(ch_paritystyle, 2))
					{
						a = 1;
						b = 1;
					}
					else
					{
						a = 0.01;
						b = 100;
					}
					if (has(ch_xstyle, 32))
					{
						// On a log x axis the percentage is converted to an offset in log units
						// before the limit points are built.
						limup = SharpArrays.Logarithm(10, Math.Pow(10, parx) * (1 + (limup / b))) - parx;
						y = SharpArrays.Reshape(new int[]{4, 2}, new double[]{limup + parx, pary, xend, yend - limup, parx,
                        pary + limup, xend - limup, yend});
					}
					else
					if (has(ch_paritystyle, 4))
					{
						y = SharpArrays.Reshape(new int[]{4, 2}, new double[]{parx + (ch_xfactor * limup), pary, xend, yend - (ch_yfactor * limup), parx,
                        pary + (ch_yfactor * limup), xend - (ch_xfactor * limup), yend});
					}
					else
					{
						x = 1 + (a * limup);
						dif = a * (b - limup);
						rec = 1 / (a * (b + limup));
						y = SharpArrays.Reshape(new int[]{4, 2}, new double[]{x * parx, pary, xend, dif * yend, parx, x * pary,
                        rec * xend, yend});
					}
					if (0 < ch_parityzonepattern)
					{
						// Builds a closed polygon that runs from the origin through the limit
						// points to the far corner and back to the origin.
						y = SharpArrays.JoinFirst(new double[]{parx, pary}, SharpArrays.JoinFirst(SharpArrays.Index(y, new int[]{1, 2}, (int[])null),
							SharpArrays.JoinFirst(new double[]{xend, yend}, SharpArrays.JoinFirst(SharpArrays.Index(y, new int[]{4, 3}, (int[])null),
							new double[]{parx, pary}))));
						// Shifts the points to the first ticks as origin and scales them to
						// drawing units, as is done for every shape here.
						y = SharpArrays.Minus(y, new double[]{parx, pary}, 2);
						y = SharpArrays.Times(y, new double[]{ch_Xscl, ch_Yscl}, 2);
						myAxes.note("Parity zone");
						CH_gradient(myAxes);
						myAxes.newpath();
						myAxes.pL(y, ch_parityzonecolour, 1, ch_parityzonenib, new int[0], false);
						myAxes.setcolour(ch_parityzonecolour);
						myAxes.setpattern(ch_parityzonepattern);
						myAxes.closepath();
						myAxes.setsquare(false);
						myAxes.shade();
					}
					else
					{
						y = SharpArrays.Minus(y, new double[]{parx, pary}, 2);
						y = SharpArrays.Times(y, new double[]{ch_Xscl, ch_Yscl}, 2);
						myAxes.note("Parity limits");
						// Reshaped to 2×4 so that each row holds the two endpoints of one limit
						// line.
						myAxes.pT(SharpArrays.Reshape(new int[] { 2, 4 }, y), ch_paritylimitcolour,
							ch_paritylimitline, ch_paritylimitnib, false);
					}
				}
				// The parity axis runs from the first ticks to the last ticks, drawn after the
				// limits so it sits on top.
				y = SharpArrays.Reshape(new int[] { 2, 2 }, new double[]{parx, pary, xend, yend});
				y = SharpArrays.Minus(y, new double[]{parx, pary}, 2);
				y = SharpArrays.Times(y, new double[]{ch_Xscl, ch_Yscl}, 2);
				myAxes.note("Parity axis");
				myAxes.pT(SharpArrays.Reshape(new int[] { 1, 4 }, y), ch_paritycolour, ch_parityline, ch_paritynib, false);
				myAxes.clipoff();
			}
		}
		#endregion ======= CH_PARITY =======
	}
}
