namespace Garvirel {
	using System;
	using System.Windows.Forms;

	public partial class SharpPlot {

		void CH_LAB3D (bool bFlatxyz, int type)
		{
			bool a;
			bool[] b, c;
			int e, m, n, r;
			int[] s, v;
			double x, y, ac, @as, ax, ba, bf, by, cf, ch, cm;
			// cr, cv and dh hold each tick's distance from the first tick in plot units, so the
			// last entry is the length of that axis.
			double[] cr = SharpArrays.Times (ch_Xscl, SharpArrays.Minus (ch_xtickcalc, SharpArrays.First (ch_xtickcalc)));
			double[] cv = SharpArrays.Times (ch_Yscl, SharpArrays.Minus (ch_ytickcalc, SharpArrays.First (ch_ytickcalc)));
			double[] dh = SharpArrays.Times (ch_Zscl, SharpArrays.Minus (ch_ztickcalc, SharpArrays.First (ch_ztickcalc)));
			double[] @do;
			double[] dp = getAvailableArea ();

			@as = dp [0];
			ac = 1.2 * dp [1];
			by = SharpArrays.Divide (ch_xlabelfontsize, SharpArrays.Power (ch_3D [0], 0.5));
			bf = SharpArrays.Divide (ch_ylabelfontsize, SharpArrays.Power (ch_3D [0], 0.5));
			ba = SharpArrays.Divide (ch_zlabelfontsize, SharpArrays.Power (ch_3D [0], 0.5));
			// b marks, per axis, labels drawn flat to the page instead of laid along the projected
			// axis; the flat argument and label style bit 1 force this on all three.
			b = SharpArrays.Or (bFlatxyz, SharpArrays.Join (has (ch_xstyle, 0x800000), SharpArrays.Join (has (ch_ystyle, 0x80000), has (ch_zstyle, 32))));
			b = SharpArrays.Or (b, has (ch_labelstyle, 1));
			c = SharpArrays.Not (SharpArrays.Join (has (ch_xstyle, 0x2000000), SharpArrays.Join (has (ch_ystyle, 0x400000), has (ch_zstyle, 8))));
			c = SharpArrays.And (c, SharpArrays.Not (SharpArrays.Join (has (ch_xstyle, 0x4000000), SharpArrays.Join (has (ch_ystyle, 0x800000), has (ch_zstyle, 16)))));
			// An axis whose ticks all lie at one point gets no labels.
			c = SharpArrays.And (c, SharpArrays.Join (SharpArrays.OrNE (0, cr), SharpArrays.Join (SharpArrays.OrNE (0, cv), SharpArrays.OrNE (0, dh))));
			// The z flag is duplicated so that c has four entries: x, y, then z on two edges.
			c = SharpArrays.Compress (new int[]{ 1, 1, 2 }, c);
			// qr is the same array as c, so the amendment below also changes c and rr. It keeps
			// only one z edge: entry 3 when the viewpoint elevation is above 40, entry 4
			// otherwise.
			bool[] qr = c;
			double[,] dv;
			string fh;
			string[] fm, fn;
			string[][] fs, ha;
			int @if, @in, lf, ls;

			VectorAmend (qr, new int[]{ 3, 4 }, SharpArrays.And (SharpArrays.Index (c, new int[]{ 3, 4 }), SharpArrays.Join (ch_viewpoint [2] > 40, ch_viewpoint [2] <= 40)));
			/* X-labels*/
			string[] ok;
			int[] on, ps, qg;
			double[] qh;

			if (c [0]) {
				PSB.settext (ch_xlabelfontcolour, by, ch_xlabelfontid);
				CH_EFFECTS (PSB, "XLabels");
				x = -(5 + 0.2 * by);
				cm = CH_LINESPACING (ch_labellinespacing, by);
				a = has (ch_xstyle, 128);
				if (SharpArrays.IsEmpty (ch_xlabels))
					fs = CH_LABNUM (1, ch_xtickcalc, 0);
				else
					fs = SharpArrays.Reshape (ch_xtickcalc.Length, CH_LABTEXT (9, ch_xlabels, 0));
				e = 0;
				s = new int[0];
				foreach (string[] id in fs) {
					m = SharpArrays.Rows(id);
					s = SharpArrays.Join (s, m);
					e = SharpArrays.Max (e, m);
				}
				for (@if = 1; @if <= fs.Length; @if++) {
					fn = fs [@if - 1];
					m = fn.Length;
					// Multi-line labels are padded with empty lines to the deepest label, so each
					// line index below exists for every tick.
					fs [@if - 1] = SharpArrays.Join (fn, SharpArrays.Reshape (e - m, new string[]{ "" }));
				}
				ax = -(0.3 * by);
				n = 0;
				r = 4;
				if (b [0])
					ch = 1;
				else
					ch = 0.5;
				for (@in = 1; @in <= e; @in++) {
					dv = CH_PSP (SharpArrays.Reshape (new int[]{ 2, 3 }, SharpArrays.Join (0, SharpArrays.Join (x, SharpArrays.Join (ax, SharpArrays.Join (SharpArrays.Take (-1, cr), SharpArrays.Join (x, ax)))))));
					if (a || b [0]) {
						y = 1;
						x -= SharpArrays.Times (a, by * 0.33);
					} else {
						// y is the thinning step. The estimated text length is compared with the
						// projected axis length and rounded up, and only ticks whose position is a
						// multiple of y get labelled. Example: a step of 2 labels ticks 2, 4, 6
						// and so on.
						y = SharpArrays.Divide (0.6 * (by * SharpArrays.Enlist (FirstEach (fs)).Length), @as);
						y = SharpArrays.Max (1, SharpArrays.Ceiling (y * SharpArrays.Divide (@as, SharpArrays.Power (PlusDotPower (SharpArrays.MinusReduceFirst (dv), 2), 0.5))));
					}
					// cf is the on-screen angle of the projected axis, so rotated text follows it.
					cf = SharpArrays.Atan (SharpArrays.DivideReduce (SharpArrays.Reverse (SharpArrays.MinusReduceFirst (dv))));
					v = SharpArrays.Range (fs.Length);
					v = SharpArrays.Compress (SharpArrays.EQ(0, SharpArrays.Remainder (y, v)), v);
					foreach (int @is in v) {
						@do = SharpArrays.Ravel (CH_PSP (SharpArrays.Reshape (new int[]{ 1, 3 }, SharpArrays.Join (cr [@is - 1], SharpArrays.Join (x, ax)))));
						fh = fs [@is - 1] [@in - 1];
						// With the second viewpoint setting at 0, labels are centred under the
						// tick at the base line instead of on the offset line.
						if (0 == ch_viewpoint [1]) {
							@do = SharpArrays.Ravel (CH_PSP (SharpArrays.Reshape (new int[]{ 1, 3 }, SharpArrays.Join (cr [@is - 1], SharpArrays.Join (0, ax)))));
							PSB.M (SharpArrays.Minus (@do, SharpArrays.Times (new double[]{ 0, 1.2 }, by)));
							PSB.pshow (fh, 0.5, n, by);
						} else if (b [0]) {
							PSB.M (SharpArrays.Minus (@do, SharpArrays.Times (new double[]{ 0.02, 0.6 }, by)));
							PSB.pshow (fh, ch, n, by);
						} else if (a) {
							dv = CH_PSP (SharpArrays.Reshape (new int[]{ 2, 3 }, SharpArrays.Join (cr [@is - 1], SharpArrays.Join (x, SharpArrays.Join (ax, SharpArrays.Join (cr [@is - 1], SharpArrays.Join (0, ax)))))));
							cf = SharpArrays.Atan (SharpArrays.DivideReduce (SharpArrays.Reverse (SharpArrays.MinusReduceFirst (dv))));
							PSB.M (SharpArrays.Plus (@do, SharpArrays.Times (new double[]{ 0, 0.3 }, by)));
							PSB.show3D (fh, 1, 1, cf, by);
						} else {
							PSB.M (@do);
							PSB.show3D (fh, r, ch, cf, by);
						}
					}
					// Each further line of a label moves down by the line spacing; for slanted
					// text it steps diagonally by 0.71 of the spacing, about 1 over the square
					// root of 2.
					if (0 == ch_viewpoint [1] || b [0])
						ax -= cm;
					else if (a) {
						ax -= 1.1 * cm;
						x += 0.71 * (cm * 1.3);
					} else {
						x -= 0.71 * cm;
						ax -= 0.71 * cm;
					}
				}
			}
			/* Y-labels*/
			if (type == 1 && c [1]) {
				PSB.settext (ch_ylabelfontcolour, bf, ch_ylabelfontid);
				CH_EFFECTS (PSB, "YLabels");
				cm = CH_LINESPACING (ch_labellinespacing, bf);
				a = has (ch_ystyle, 0x4000000);
				if (SharpArrays.IsEmpty (ch_ylabels))
					ha = CH_LABNUM (2, ch_ytickcalc, 0);
				else
					ha = SharpArrays.Reshape (ch_ytickcalc.Length, CH_LABTEXT (2, ch_ylabels, 0));
				x = 5 + (0.2 * bf + SharpArrays.First (SharpArrays.Reverse (cr)));
				e = 0;
				s = new int[0];
				foreach (string[] js in ha) {
					m = SharpArrays.Rows(js);
					s = SharpArrays.Join (s, m);
					e = SharpArrays.Max (e, m);
				}
				for (lf = 1; lf <= ha.Length; lf++) {
					fn = ha [lf - 1];
					m = fn.Length;
					ha [lf - 1] = SharpArrays.Join (fn, SharpArrays.Reshape (e - m, new string[]{ "" }));
				}
				n = 0;
				r = 4;
				if (a || b [1])
					ax = 0;
				else
					ax = -(0.3 * bf);
				for (ls = 1; ls <= e; ls++) {
					dv = CH_PSP (SharpArrays.Reshape (new int[]{ 2, 3 }, SharpArrays.Join (x, SharpArrays.Join (0, SharpArrays.Join (ax, SharpArrays.Join (x, SharpArrays.Join (SharpArrays.Take (-1, cv), ax)))))));
					if (a || b [1])
						y = 1;
					else {
						y = SharpArrays.Divide (0.6 * (bf * SharpArrays.Enlist (FirstEach (ha)).Length), ac);
						// Unlike the x axis, the y step is rounded to the nearest whole number
						// rather than always rounded up.
						y = SharpArrays.Max (1, SharpArrays.Floor (0.5 + y * SharpArrays.Divide (ac, SharpArrays.Power (PlusDotPower (SharpArrays.MinusReduceFirst (dv), 2), 0.5))));
					}
					cf = SharpArrays.Atan (SharpArrays.DivideReduce (SharpArrays.Reverse (SharpArrays.MinusReduceFirst (dv))));
					v = SharpArrays.Range (ha.Length);
					v = SharpArrays.Compress (SharpArrays.EQ(0, SharpArrays.Remainder (y, v)), v);
					foreach (int lw in v) {
						@do = SharpArrays.Ravel (CH_PSP (SharpArrays.Reshape (new int[]{ 1, 3 }, SharpArrays.Join (x, SharpArrays.Join (cv [lw - 1], ax)))));
						fh = ha [lw - 1] [ls - 1];
						if (b [1]) {
							PSB.M (SharpArrays.Minus (@do, SharpArrays.Times (new double[]{ 0, 0.6 }, bf)));
							PSB.pshow (fh, 0, n, bf);
						} else if (a) {
							dv = CH_PSP (SharpArrays.Reshape (new int[]{ 2, 3 }, SharpArrays.Join (0, SharpArrays.Join (cv [lw - 1], SharpArrays.Join (ax, SharpArrays.Join (SharpArrays.Take (-1, cr), SharpArrays.Join (cv [lw - 1], ax)))))));
							cf = SharpArrays.Atan (SharpArrays.DivideReduce (SharpArrays.Reverse (SharpArrays.MinusReduceFirst (dv))));
							PSB.M (@do);
							PSB.show3D (fh, 1, 0, cf, bf);
						} else {
							PSB.M (@do);
							PSB.show3D (fh, 4, 0.5, cf, bf);
						}
					}
					if (a || b [1])
						ax -= cm;
					else {
						x += 0.71 * cm;
						ax -= 0.71 * cm;
					}
				}
			}
			/* Z-labels*/
			bool[] rr = c;

			if (SharpArrays.OrReduce (SharpArrays.Index (rr, new int[]{ 3, 4 }))) {
				PSB.settext (ch_zlabelfontcolour, ba, ch_zlabelfontid);
				CH_EFFECTS (PSB, "ZLabels");
				if (SharpArrays.IsEmpty (ch_zlabels))
					fm = _numtosv (ch_zformat, SharpArrays.Divide (ch_ztickcalc, ch_zfactor));
				else
					fm = SharpArrays.Reshape (ch_ztickcalc.Length, xfmt (ch_zformat, ch_zlabels, ch_labelfontid, ch_labelfontsize, 0));
				n = 0;
				ch = 1;
				r = 0;
				if (c [2]) {
					x = -(8 + 0.2 * by);
					dv = CH_PSP (SharpArrays.Reshape (new int[]{ 2, 3 }, SharpArrays.Join (new int[]{ 0, 0 }, SharpArrays.Join (SharpArrays.Times (0.5, SharpArrays.Take (-1, dh)), SharpArrays.Join (SharpArrays.Take (-1, cr), SharpArrays.Join (0, SharpArrays.Times (0.5, SharpArrays.Take (-1, dh))))))));
					cf = SharpArrays.Atan (SharpArrays.DivideReduce (SharpArrays.Reverse (SharpArrays.MinusReduceFirst (dv))));
					// On flat 2D-style z labels the first tick is skipped.
					if (b [2] && type == 1)
						v = SharpArrays.Drop (1, SharpArrays.Range (fm.Length));
					else
						v = SharpArrays.Range (fm.Length);
					foreach (int mm in v) {
						fh = fm [mm - 1];
						@do = SharpArrays.Ravel (CH_PSP (SharpArrays.Reshape (new int[]{ 1, 3 }, SharpArrays.Join (x, SharpArrays.Join (0, dh [mm - 1] - 0.3 * ba)))));
						PSB.M (@do);
						if (b [2])
							PSB.pshow (fh, ch, n, ba);
						else
							PSB.show3D (fh, r, ch, cf, ba);
					}
				}
				if (c [3]) {
					x = -(5 + 0.2 * by);
					dv = CH_PSP (SharpArrays.Reshape (new int[]{ 2, 3 }, SharpArrays.Join (0, SharpArrays.Join (0, SharpArrays.Join (SharpArrays.Times (0.5, SharpArrays.Take (-1, dh)), SharpArrays.Join (0, SharpArrays.Join (SharpArrays.Take (-1, cv), SharpArrays.Times (0.5, SharpArrays.Take (-1, dh)))))))));
					cf = SharpArrays.Atan (SharpArrays.DivideReduce (SharpArrays.Reverse (SharpArrays.MinusReduceFirst (dv))));
					if (b [2] && type == 1)
						v = SharpArrays.Drop (1, SharpArrays.Range (fm.Length));
					else
						v = SharpArrays.Range (fm.Length);
					foreach (int mu in v) {
						fh = fm [mu - 1];
						@do = SharpArrays.Ravel (CH_PSP (SharpArrays.Reshape (new int[]{ 1, 3 }, SharpArrays.Join (0, SharpArrays.Join (x, dh [mu - 1] - 0.3 * ba)))));
						PSB.M (@do);
						if (b [2])
							PSB.pshow (fh, ch, n, ba);
						else
							PSB.show3D (fh, r, ch, cf, ba);
					}
				}
			}
		}

		/// <summary>
		/// Writes data into target at the given 1-based positions and returns data, not target.
		/// </summary>
		static bool[] VectorAmend (bool[] target, int[] inx, bool[] data)
		{
			for (int __a = 0; __a < inx.Length; __a++) target [inx [__a] - 1] = data [__a];

		return data;
		}

		string[] FirstEach (string[][] myrarg) {
			string[] __a = new string[myrarg.Length];
			for (int __b = 0; __b < myrarg.Length; __b++) __a[__b] = SharpArrays.First(myrarg[__b]);
			return __a;
		}

		double PlusDotPower (double[] larg, int rarg) {
			return SharpArrays.PlusReduce(SharpArrays.Power (larg, rarg));
		}

		/// <summary>
		/// Returns one string array per value, possibly multi-line; empty values or an axis other
		/// than 1 or 2 give an empty result. The branches are tested in a fixed order, so the
		/// earlier style bit wins when several are set.
		/// </summary>
		string[][] CH_LABNUM (int axis, double[] values, double defwid) {
			int mu = 0;
			bool a, b, c, e, m, n, r;
			int s, v;
			double x, y;
			double[] ac, @as;
			string ax, ba, bf, by;
			string[] cf, ch;
			string[][] cm;
			double cr, cv, dh, @do;
			string[][] dp = new string[1][];
			string[][] mv = dp;
			int np = 0;
			int ns = 0;
			mv[np] = SharpArrays.Reshape (ns, new string[]{ "" });
			cm = SharpArrays.Reshape (mu, dp);
			if (SharpArrays.IsEmpty (values))
				return cm;
			ac = SharpArrays.Reshape (4, 0d);
			v = 103 + axis;
			if (axis == 1) {
				ba = ch_xdateformat;
				bf = ch_xtimeformat;
				ax = ch_xlabelformat;
				s = ch_xlabelfontid;
				y = ch_xlabelfontsize;
				ch = new string[]{ "Longitude", "DateLabels", "TimeLabels", "LogScale" };
				x = ch_xfactor;
				n = has (ch_xstyle, 32);
				r = has (ch_xstyle, 64);
				c = has (ch_xstyle, 32768);
				a = has (ch_xstyle, 65536);
				e = a || has (ch_xstyle, 16384);
				m = false;
				b = has (ch_xstyle, 131072);
			} else if (axis == 2) {
				ba = ch_ydateformat;
				bf = ch_ytimeformat;
				ax = ch_ylabelformat;
				s = ch_ylabelfontid;
				y = ch_ylabelfontsize;
				ch = new string[]{ "Latitude", "DateLabels", "TimeLabels", "LogScale" };
				x = ch_yfactor;
				r = has (ch_ystyle, 128);
				n = has (ch_ystyle, 64);
				c = has (ch_ystyle, 1024);
				a = has (ch_ystyle, 256);
				e = a;
				m = has (ch_ystyle, 4096);
				b = has (ch_ystyle, 512);
			} else
				return cm;
			if (c) {
				// Magnitudes are divided by 24 before time formatting, so 36 becomes 1.5.
				@as = SharpArrays.Magnitude (SharpArrays.Divide(values, 24));
				foreach (double ps in @as) {
					cr = (double)ps;
					cf = SharpArrays.Ravel (cal_time ("", SharpArrays.Ravel(cr)));
					cm = SharpArrays.Join (cm, new string[][]{SharpArrays.Ravel (xfmt (ax, cf, s, y, defwid))});
				}
				by = ch [0];
				PSB.understone (ch_Name, by, v, ac);
			} else if (r) {
				cm = CH_LABNUM_d1Each (cal_base60 (SharpArrays.Magnitude(values)));
			} else if (a && b != false) {
				@as = SharpArrays.Magnitude (values);
				foreach (double qg in @as) {
					cv = (double)qg;
					// Date and time labels take the whole part as the day and the fraction as the
					// time of day; 3.25 gives day 3 and 0.25 of a day.
					cf = SharpArrays.Ravel (cal_disp (ba, SharpArrays.Floor(SharpArrays.Ravel(cv))));
					cf = SharpArrays.Join (cf, SharpArrays.Ravel (cal_time (bf, SharpArrays.Remainder(1, SharpArrays.Ravel(cv)))));
					cm = SharpArrays.Join (cm, new string[][]{SharpArrays.Ravel (xfmt (ax, cf, s, y, defwid))});
				}
				by = ch [1];
				PSB.understone (ch_Name, by, v, ac);
			} else if (e) {
				foreach (double qh in values) {
					dh = (double)qh;
					cf = SharpArrays.Ravel (cal_disp (ba, SharpArrays.Floor(SharpArrays.Ravel(dh))));
					cm = SharpArrays.Join (cm, new string[][]{SharpArrays.Ravel (xfmt (ax, cf, s, y, defwid))});
				}
				by = ch [1];
				PSB.understone (ch_Name, by, v, ac);
			} else if (b) {
				@as = SharpArrays.Remainder(1,values);
				foreach (double qi in @as) {
					@do = (double)qi;
					cf = SharpArrays.Ravel (cal_time (bf, SharpArrays.Ravel(@do)));
					cm = SharpArrays.Join (cm, new string[][]{SharpArrays.Ravel (xfmt (ax, cf, s, y, defwid))});
				}
				by = ch [2];
				PSB.understone (ch_Name, by, v, ac);
			} else {
				// Values are divided by the axis factor; a log axis then shows 10 raised to each
				// value, so 2 reads as 100.
				@as = SharpArrays.Divide(values, x);
				if (m)
					@as = SharpArrays.Negate (@as);
				if (n) {
					@as = SharpArrays.Power(10, @as);
					by = ch [3];
					PSB.understone (ch_Name, by, v, ac);
				}
				cm = _numtovsv (ax, @as);
			}
		return cm;
		}
		string[] CH_LABNUM_d1 (string omega) {
			return new string[]{ omega };
		}
		string[][] CH_LABNUM_d1Each (string[] myrarg) {
			string[][] __a = new string[myrarg.Length][];
			for (int __b = 0; __b < myrarg.Length; __b++) __a[__b] = CH_LABNUM_d1(myrarg[__b]);
			return __a;
		}

		string[][] CH_LABTEXT (int axis, string[][] labels, double defwid)
		{
			int a, b;
			double[] c;
			string[][] e;
			string[][] m = (string[][])labels.Clone();

			b = 103 + axis;
			a = labels.Length;
			if (a == 0)
				return m;
			c = SharpArrays.Reshape (4, 0d);
			if (axis == 1) {
				m = xfmtvsv (ch_xlabelformat, m, ch_xlabelfontid, ch_xlabelfontsize, defwid);
				if (has (ch_xstyle, 16384))
					PSB.understone (ch_Name, "DateLabels", b, c);
				// With more labels than ticks, only labels whose position (first tick plus offset)
				// matches a tick are kept. In the origin-1 case an empty label is put first so
				// positions line up from 1.
				if (ch_xtickcalc.Length < a) {
					if (has (ch_xstyle, 65536) || ch_indexorigin == 0)
						m = SharpArrays.Compress (SharpArrays.MemberOf (SharpArrays.Plus(ch_xtickcalc[0], SharpArrays.Join(0, SharpArrays.Drop (-1, SharpArrays.Range (a)))), ch_xtickcalc), m);
					else {
						e = new string[][]{new string[]{""}};
						m = SharpArrays.Compress (SharpArrays.MemberOf (SharpArrays.Plus(ch_xtickcalc[0], SharpArrays.Join(0, SharpArrays.Range (a))), ch_xtickcalc), SharpArrays.Join(e, m));
					}
				}
			} else if (axis == 2)
				m = xfmtvsv (ch_ylabelformat, m, ch_ylabelfontid, ch_ylabelfontsize, defwid);
			else if (axis == 9)
				m = xfmtvsv (ch_xlabelformat, m, ch_xlabelfontid, ch_xlabelfontsize, defwid);
			else
				return m;
			return m;
		}

		bool CH_LIM (int limit, double[][] DATA)
		{
			bool a = true;
			// Counts every element across all series, not the number of series.
			if (limit < SharpArrays.Enlist(DATA).Length) {
				CH_ABORT ("*** Too much data for this chart type (limit is " + limit.ToString() + ") ***");
				a = false;
			}
			return a;
		}

		/// <summary>
		/// Negative pitch is an absolute spacing; pitch above both 4 times the size and 80 is a
		/// percentage (120 at size 10 gives 12); pitch below 0.8 times the size is a multiplier
		/// (0.5 at size 10 gives 5); anything else is absolute.
		/// </summary>
		double CH_LINESPACING (double pitch, double fsize)
		{
			double a;

			if (pitch < 0)
				a = SharpArrays.Magnitude (pitch);
			else if (pitch > fsize * 4 && pitch > 80)
				a = 0.01 * (pitch * fsize);
			else if (pitch < fsize * 0.8)
				a = pitch * fsize;
			else
				a = pitch;
		return a;
		}

		void CH_MAKETRELLIS (int[] vec)
		{
			int a;
			int[] b, c;
			double[] e, m, n, r, s;
			double[,] v;

			// Only the first two counts are used, read as rows then columns; an empty vector
			// clears every cell, and the pointer is reset so placement starts at the first cell.
			vec = SharpArrays.Reshape (SharpArrays.Min(2, vec.Length), vec);
			ch_trellispointer = 0;
			if (SharpArrays.IsEmpty (vec))
				ch_trellisbbx = SharpArrays.Reshape (new int[]{ 0, 4 }, 0d);
			else {
				// All counts equal to 1 means a single cell covering the whole chart area.
				if (SharpArrays.AndReduce (SharpArrays.EQ(1, vec)))
					ch_trellisbbx = SharpArrays.Reshape (new int[]{ 1, 4 }, ch_Area);
				else {
					// Any count of zero or below throws instead of building cells.
					if (SharpArrays.AndReduce (SharpArrays.LT(0, vec))) {
						b = (int[])vec.Clone ();
						e = SharpArrays.Minus (SharpArrays.Index (ch_Area, new int[]{ 4, 3 }), SharpArrays.Index (ch_Area, new int[]{ 2, 1 }));
						if (2 > b.Length) {
							a = b [0];
							// With a single total count, m holds the count raised to each side's
							// share of the summed extents, so the two entries multiply back to the
							// count. Example: count 6 on equal extents gives m = {2.449, 2.449},
							// then floor(6/2.449) = 2 and ceil(6/2) = 3, so b = {2, 3}, which can
							// leave spare cells.
							m = SharpArrays.Exponential (SharpArrays.Divide(SharpArrays.Times(e, SharpArrays.NaturalLog(a)), SharpArrays.PlusReduce (e)));
							b = SharpArrays.Join (SharpArrays.Floor (SharpArrays.Divide(a, m [0])), SharpArrays.Ceiling (SharpArrays.Divide(a, SharpArrays.Floor(SharpArrays.Divide(a, m [0])))));
						}
						a = SharpArrays.TimesReduce (b);
						n = SharpArrays.Divide(e, b);
						v = SharpArrays.Reshape (SharpArrays.Join (a, 4), 0d);
						// r holds the cell edges along the second count, starting at 0; s holds
						// the edges along the first count, reversed so the first row takes the
						// highest offsets.
						r = SharpArrays.Join (0, SharpArrays.SumScan (SharpArrays.Reshape (b [1], n [1])));
						s = SharpArrays.Reverse (SharpArrays.Join (0, SharpArrays.SumScan (SharpArrays.Reshape (b [0], n [0]))));
						MatrixAmendDown (v, null, 1, SharpArrays.Reshape (a, SharpArrays.Drop (-1, r)));
						MatrixAmendDown (v, null, 3, SharpArrays.Reshape (a, SharpArrays.Drop (1, r)));
						MatrixAmendDown (v, null, 2, SharpArrays.Compress (b [1], SharpArrays.Drop (1, s)));
						MatrixAmendDown (v, null, 4, SharpArrays.Compress (b [1], SharpArrays.Drop (-1, s)));
						// Style bit 2 reorders the cells by their first coordinate; without it the
						// cells keep row order.
						if (has (ch_trellisstyle, 2)) {
							c = SharpArrays.GradeUp (SharpArrays.Index (v, null, 1));
							v = SharpArrays.Index (v, c, null);
						}
						// Cells are built relative to 0 and only shifted by the area origin here.
						ch_trellisbbx = SharpArrays.Plus(v, SharpArrays.Reshape(SharpArrays.Shape(v), SharpArrays.Index (ch_Area, new int[]{ 1, 2 })));
					} else
						throw new System.ArgumentException ("Invalid argument to SetTrellis");
				}
			}
		}

		psb CH_MESH (double[] xMeshValues, double[] yMeshValues, double[] zMeshValues, double[,] xym, double density)
		{
			bool a, b, c, e, m;
			psb n = new psb();

			a = has (ch_cloudstyle, 32768);
			b = has (ch_cloudstyle, 16384);
			m = has (ch_cloudstyle, 4096);
			c = has (ch_cloudstyle, 16);
			e = has (ch_cloudstyle, 65536);
			n.Chain (CH_RESP (xMeshValues, yMeshValues, xym, b, a, m, c, density, e));
			// Contours are added on top of the surface only when style bit 4096 is set.
			if (has (ch_cloudstyle, 4096))
				n.Chain (CH_CONTOUR (xMeshValues, yMeshValues, zMeshValues, xym, c));
			return n;
		}

		double[][] CH_MESHDENSITY (double[] xValues, double[] yValues, double density)
		{
			bool[] a;
			int b;
			double[] c, e;

			// Above 1, ceil(density - 1) points are put into each gap. Example: {0, 1, 2} at
			// density 3 gives steps of 1/3: 0, 1/3, 2/3, 1, 4/3, 5/3, 2. The last value is added
			// back after the loop.
			if (density > 1) {
				b = SharpArrays.Ceiling (density - 1);
				c = MinusPaired(-2,xValues);
				xValues = SharpArrays.Join (SharpArrays.Ravel (SharpArrays.Plus(SharpArrays.Drop(-1, xValues), OuterTimes(SharpArrays.Divide(c,b+1),SharpArrays.Join(0,SharpArrays.Range(b))), 1)), SharpArrays.Take (-1, xValues));
				e = MinusPaired(-2,yValues);
				yValues = SharpArrays.Join (SharpArrays.Ravel (SharpArrays.Plus(SharpArrays.Drop(-1, yValues), OuterTimes(SharpArrays.Divide(e,b+1),SharpArrays.Join(0,SharpArrays.Range(b))), 1)), SharpArrays.Take (-1, yValues));
			} else if (density < 1) {
				// Below 1, every floor(1/density)th value is kept, starting with the first; 0.5
				// keeps values 1, 3, 5 and so on, and 0.3 keeps every third.
				b = SharpArrays.Floor (SharpArrays.Reciprocal(density));
				a = SharpArrays.Reshape(xValues.Length,SharpArrays.Take(b,true));
				xValues = SharpArrays.Compress (a, xValues);
				a = SharpArrays.Reshape(yValues.Length,SharpArrays.Take(b,true));
				yValues = SharpArrays.Compress (a, yValues);
			}
		return new double[][]{xValues, yValues};
		}
		/// <summary>
		/// Returns the differences between neighbouring values; the window only takes part in the
		/// width check.
		/// </summary>
		double[] MinusPaired (int window, double[] data)
		{
			if (window > data.Length + 1) throw new System.Exception ("Window is wider than data array!");
			double[] __a = new double[data.Length - 1];
			for (int __b = 0; __b < __a.Length; __b++) __a[__b] = data[__b + 1] - data[__b];
			return __a;
		}
		double[,] OuterTimes (double[] larg, int[] rarg) {
			double[,] __a = new double[larg.Length,rarg.Length];
			for (int __b = 0; __b < larg.Length; __b++) for (int __c = 0; __c < rarg.Length; __c++) __a[__b,__c] = larg[__b] * rarg[__c];
			return __a;
		}

		/// <summary>
		/// Returns the width of the widest line, then the block height as line count times spacing;
		/// a spacing of zero or below becomes 1.2 times the font size.
		/// </summary>
		double[] CH_METRIC (string[] textLines, double fontSize, int fontNumber, double verticalSpace, psb psbptr)
		{
			double a = 0, b;

			foreach (string c in textLines) {
				b = psbptr.Measure (c, fontNumber, fontSize);
				a = SharpArrays.Max (a, b);
			}
			if (0 >= verticalSpace)
				verticalSpace = 1.2 * fontSize;
		return SharpArrays.Join (a, verticalSpace * SharpArrays.Rows (textLines));
		}

		double[,] CH_MFMT (int[] precision, double[,] values)
		{
			double[] a = SharpArrays.Power (10, precision);

		// Rounds half up at each column's precision: 3.14159 at precision 2 gives floor(314.159 +
		// 0.5) / 100 = 3.14, and precision -1 rounds to tens.
		return SharpArrays.Times(SharpArrays.Reciprocal(a), SharpArrays.Floor (SharpArrays.Plus(0.5, SharpArrays.Times(values, a, 2))), 2);
		}
        /// <summary>
        /// Draws the contour lines of a surface in 3-D: at each level, the line where the surface
        /// zValues (one row per x value, one column per y value, as in CH_RESP) crosses that
        /// height, drawn at that height in the contour line style (SetContourStyle), as smooth
        /// curves when curves is set. Levels outside the z axis are left out.
        /// </summary>
        private psb CH_CONTOUR(double[] xValues, double[] yValues, double[] levels, double[,] zValues, bool curves)
        {
            return CH_CONTOUR(xValues, yValues, levels, zValues, curves, false);
        }

        /// <summary>
        /// The contour lines of CH_CONTOUR, drawn at their heights or, with onFloor, projected
        /// onto the floor of the 3-D frame.
        /// </summary>
        private psb CH_CONTOUR(double[] xValues, double[] yValues, double[] levels, double[,] zValues, bool curves, bool onFloor)
        {
            psb b = new psb();
            double top = SharpArrays.First(SharpArrays.Reverse(ch_ztickcalc));
            levels = SharpArrays.Compress(SharpArrays.And(SharpArrays.GE(levels, SharpArrays.MinReduce(new double[] { ch_ztickcalc[0], top })), SharpArrays.LE(levels, SharpArrays.MaxReduce(new double[] { ch_ztickcalc[0], top }))), levels);
            double[,] walks = CH_ISOLINES(zValues, levels);
            b.note("Contours");
            if (SharpArrays.IsEmpty(walks))
            {
                return b;
            }
            double[] x = SharpArrays.Times(ch_Xscl, SharpArrays.Minus(CH_ATINDEX(xValues, SharpArrays.Index(walks, null, 2)), ch_xtickcalc[0]));
            double[] y = SharpArrays.Times(ch_Yscl, SharpArrays.Minus(CH_ATINDEX(yValues, SharpArrays.Index(walks, null, 3)), ch_ytickcalc[0]));
            double[] z = SharpArrays.Times(ch_Zscl, SharpArrays.Minus(SharpArrays.Index(levels, SharpArrays.Floor(SharpArrays.Index(walks, null, 4))), ch_ztickcalc[0]));
            if (onFloor)
            {
                z = SharpArrays.Reshape(z.Length, 0d);
            }
            double[,] flat = CH_PSP(SharpArrays.Join(x, SharpArrays.Laminate(1.5, y, z)));
            CH_CONTOURLINES(b, SharpArrays.Index(walks, null, 1), flat, curves);
            return b;
        }

        /// <summary>
        /// Strokes the walks of contour lines into target in the contour line style: the points
        /// flat (one row {x,y} each, in page units) belong to the walk numbered in walk.
        /// </summary>
        private void CH_CONTOURLINES(psb target, double[] walk, double[,] flat, bool curves)
        {
            target.setpencolour(ch_contourcolour);
            target.setlinestyle(ch_contourline);
            target.setcrisp(false);
            target.setlinewidth(ch_contournib);
            target.newpath();
            foreach (double id in SharpArrays.Nub(walk))
            {
                double[,] points = SharpArrays.CompressFirst(SharpArrays.EQ(walk, id), flat);
                if (curves)
                {
                    CH_CURVES(target, ch_flex(), points, false);
                }
                else
                {
                    target.pL(points, ch_contourcolour, ch_contourline, ch_contournib, new int[0], false);
                }
            }
            target.setsquare(false);
            target.stroke();
        }

        /// <summary>
        /// The contour lines of the grid z (rows and columns at grid positions 1, 2, ...) at each
        /// level, as walks from CH_WALK: one row per point {walk, row position, column position,
        /// level number}, the positions fractional between grid lines. A grid cell with a missing
        /// corner has no lines. The line through a cell is found from which of its corners lie
        /// above the level, the crossings on its sides by linear interpolation; a cell with two
        /// opposite corners above and two below joins its crossings as the mean of the corners
        /// says (higher than the level: the high corners are connected).
        /// </summary>
        private double[,] CH_ISOLINES(double[,] z, double[] levels)
        {
            int rows = SharpArrays.Rows(z);
            int cols = SharpArrays.Cols(z);
            // Segments, one per row {level number, start row, start column, end row, end column}.
            System.Collections.Generic.List<double[]> segments = new System.Collections.Generic.List<double[]>();
            for (int level = 1; level <= levels.Length; level++)
            {
                double at = levels[level - 1];
                for (int i = 0; i < rows - 1; i++)
                {
                    for (int j = 0; j < cols - 1; j++)
                    {
                        // Corners in order round the cell, and the sides between them: side k
                        // runs from corner k to corner k+1, each side always from its lower grid
                        // position, so both cells that share a side find the same crossing.
                        double[] corner = { z[i, j], z[i + 1, j], z[i + 1, j + 1], z[i, j + 1] };
                        if (SharpArrays.OrReduce(isMissing(corner)))
                        {
                            continue;
                        }
                        double[][] cross = new double[4][];
                        cross[0] = CH_CROSSING(at, i, j, i + 1, j, corner[0], corner[1]);
                        cross[1] = CH_CROSSING(at, i + 1, j, i + 1, j + 1, corner[1], corner[2]);
                        cross[2] = CH_CROSSING(at, i, j + 1, i + 1, j + 1, corner[3], corner[2]);
                        cross[3] = CH_CROSSING(at, i, j, i, j + 1, corner[0], corner[3]);
                        int[] sides = SharpArrays.Compress(new bool[] { null != cross[0], null != cross[1], null != cross[2], null != cross[3] }, new int[] { 0, 1, 2, 3 });
                        int[] pairs;
                        if (2 == sides.Length)
                        {
                            pairs = sides;
                        }
                        else if (4 == sides.Length)
                        {
                            bool high = corner[0] > at;
                            pairs = (0.25 * SharpArrays.PlusReduce(corner) > at) == high ? new int[] { 0, 1, 2, 3 } : new int[] { 3, 0, 1, 2 };
                        }
                        else
                        {
                            continue;
                        }
                        for (int p = 0; p < pairs.Length; p += 2)
                        {
                            double[] from = cross[pairs[p]];
                            double[] to = cross[pairs[p + 1]];
                            if (from[0] != to[0] || from[1] != to[1])
                            {
                                segments.Add(new double[] { level, from[0], from[1], to[0], to[1] });
                            }
                        }
                    }
                }
            }
            double[,] table = SharpArrays.Reshape(new int[] { segments.Count, 5 }, 0d);
            for (int s = 0; s < segments.Count; s++)
            {
                for (int k = 0; k < 5; k++)
                {
                    table[s, k] = segments[s][k];
                }
            }
            if (0 == segments.Count)
            {
                return SharpArrays.Reshape(new int[] { 0, 4 }, 0d);
            }
            // Walks may start on the far edges of the grid.
            return CH_WALK(table, SharpArrays.Promote(SharpArrays.Range(levels.Length)), new int[] { rows, cols });
        }

        /// <summary>
        /// Where the level crosses the side of a grid cell from grid point {r1,c1} (0-based, value
        /// z1) to {r2,c2} (value z2), as 1-based fractional grid positions {row, column}; null when
        /// one end is not above the level while the other is.
        /// </summary>
        private static double[] CH_CROSSING(double level, int r1, int c1, int r2, int c2, double z1, double z2)
        {
            if ((z1 > level) == (z2 > level))
            {
                return null;
            }
            double t = (level - z1) / (z2 - z1);
            return new double[] { 1 + r1 + t * (r2 - r1), 1 + c1 + t * (c2 - c1) };
        }

        /// <summary>
        /// The values at fractional 1-based positions in values, interpolated linearly between
        /// neighbours: {10,20,40} at 1.5 and 2.25 gives 15 and 25.
        /// </summary>
        private static double[] CH_ATINDEX(double[] values, double[] at)
        {
            double[] result = new double[at.Length];
            for (int i = 0; i < at.Length; i++)
            {
                int low = SharpArrays.Max(1, SharpArrays.Min(values.Length - 1, (int)Math.Floor(at[i])));
                if (1 == values.Length)
                {
                    result[i] = values[0];
                    continue;
                }
                result[i] = values[low - 1] + (at[i] - low) * (values[low] - values[low - 1]);
            }
            return result;
        }

        /// <summary>
        /// Adds the scale bar of the altitude colours to target, outside any 3-D transform: the
        /// colours stacked from the bottom to the top of the available area in a strip at its right
        /// end (ContourbarWidth wide, which the chart keeps clear), with the z axis ticks labelled
        /// beside it in the z label font. A single colour makes no scale, so nothing is drawn.
        /// </summary>
        private void AddContourbar(psb target, System.Drawing.Color[] colours)
        {
            if (2 > colours.Length)
            {
                return;
            }
            double[] area = getAvailableArea();
            double width = 10;
            double left = area[0] - ContourbarWidth();
            double step = area[1] / colours.Length;
            target.note("Contour bar");
            target.newpath();
            for (int k = 0; k < colours.Length; k++)
            {
                // A hair of overlap keeps the back ends from leaving seams between the boxes.
                double[,] box = new double[,] { { left, k * step, left + width, SharpArrays.Min(area[1], (k + 1) * step + 0.3) } };
                target.pB(box, colours[k], 15, 0, new int[0]);
            }
            target.newpath();
            target.Box(new double[] { left, 0, left + width, area[1] }, ch_axescolour, 1, 0.5 * ch_axesnib);
            double first = ch_ztickcalc[0];
            double span = SharpArrays.First(SharpArrays.Reverse(ch_ztickcalc)) - first;
            double[] at = SharpArrays.Times(area[1] / (0 == span ? 1 : span), SharpArrays.Minus(ch_ztickcalc, first));
            double[,] marks = SharpArrays.Reshape(new int[] { at.Length, 4 }, 0d);
            double[,] points = SharpArrays.Reshape(new int[] { at.Length, 2 }, 0d);
            for (int k = 0; k < at.Length; k++)
            {
                marks[k, 0] = left + width;
                marks[k, 1] = at[k];
                marks[k, 2] = left + width + 3;
                marks[k, 3] = at[k];
                points[k, 0] = left + width + 5;
                points[k, 1] = at[k] - 0.35 * ch_zlabelfontsize;
            }
            target.pT(marks, ch_axescolour, 1, 0.5 * ch_axesnib, true);
            target.settext(ch_zlabelfontcolour, ch_zlabelfontsize, ch_zlabelfontid);
            target.ptxt(CH_ZTEXT(), points, 0, 0, ch_zlabelfontsize);
        }

        /// <summary>
        /// The width of the strip at the right of the available area that AddContourbar draws in:
        /// the bar, its tick marks and the widest z label.
        /// </summary>
        private double ContourbarWidth()
        {
            double widest = 0;
            foreach (string label in CH_ZTEXT())
            {
                widest = SharpArrays.Max(widest, PSB.Measure(label, ch_zlabelfontid, ch_zlabelfontsize));
            }
            return 10 + 5 + widest + 4;
        }

        /// <summary>
        /// The labels of the z axis ticks: the z labels set, or the tick values in the z label
        /// format and factor, as CH_LAB3D labels them.
        /// </summary>
        private string[] CH_ZTEXT()
        {
            if (SharpArrays.IsEmpty(ch_zlabels))
            {
                return _numtosv(ch_zformat, SharpArrays.Divide(ch_ztickcalc, ch_zfactor));
            }
            return SharpArrays.Reshape(ch_ztickcalc.Length, xfmt(ch_zformat, ch_zlabels, ch_labelfontid, ch_labelfontsize, 0));
        }

        /// <summary>
        /// Draws the contours of a contour plot for the points data (one row {x,y} each, in data
        /// units) whose heights are ch_zvalues: the heights are set on a grid (the points' own
        /// grid when they fill one, otherwise by CH_GRIDDATA), refined by interpolate, and then
        /// shaded in the altitude colours (AltitudeShading, the colours kept in ch_altitudecalc
        /// for the scale bar) and crossed by a contour line at every z tick, each line tagged with
        /// its level in the contour tag font (unless NoTags), as curves for the Curves style.
        /// Without one height per point there is nothing to contour.
        /// </summary>
        private psb CH_FLATCON(double[,] data)
        {
            psb b = new psb();
            int count = SharpArrays.Rows(data);
            if (ch_zvalues.Length != count || 3 > count)
            {
                b.note("No contours: the points need one z value each");
                return b;
            }
            double[] x = SharpArrays.Index(data, null, 1);
            double[] y = SharpArrays.Index(data, null, 2);
            double[] z = (double[])ch_zvalues.Clone();
            double[] xg = SharpArrays.Nub(x);
            double[] yg = SharpArrays.Nub(y);
            xg = SharpArrays.Index(xg, SharpArrays.GradeUp(xg));
            yg = SharpArrays.Index(yg, SharpArrays.GradeUp(yg));
            double[,] zg;
            int density;
            if (xg.Length * yg.Length == count && 1 < xg.Length && 1 < yg.Length)
            {
                // The points fill a grid (each x with each y once) that is taken as it is.
                zg = SharpArrays.Reshape(new int[] { xg.Length, yg.Length }, ch_missingvalue);
                int[] row = SharpArrays.IndexOf(xg, x);
                int[] col = SharpArrays.IndexOf(yg, y);
                for (int k = 0; k < count; k++)
                {
                    zg[row[k] - 1, col[k] - 1] = z[k];
                }
                density = 1;
            }
            else
            {
                // Scattered points: a grid of about two lines per point along each axis, at most
                // 25, between the extremes of the points.
                int lines = SharpArrays.Max(6, SharpArrays.Min(25, 2 * SharpArrays.Ceiling(Math.Sqrt(count))));
                xg = CH_SPREAD(SharpArrays.MinReduce(x), SharpArrays.MaxReduce(x), lines);
                yg = CH_SPREAD(SharpArrays.MinReduce(y), SharpArrays.MaxReduce(y), lines);
                zg = CH_GRIDDATA(x, y, z, xg, yg);
                density = SharpArrays.Ceiling(count / (double)(lines * lines));
            }
            interpolate(density, ref zg, ref xg, ref yg);
            double[] px = SharpArrays.Times(ch_Xscl, SharpArrays.Minus(xg, ch_xtickcalc[0]));
            double[] py = SharpArrays.Times(ch_Yscl, SharpArrays.Minus(yg, ch_ytickcalc[0]));
            b.note("Contour plot");
            if (has(ch_contourstyle, 1024))
            {
                CH_ALTITUDE(b, px, py, zg);
            }
            double[] levels = SharpArrays.Compress(SharpArrays.And(SharpArrays.GT(ch_ztickcalc, SharpArrays.MinReduce(z)), SharpArrays.LT(ch_ztickcalc, SharpArrays.MaxReduce(z))), ch_ztickcalc);
            double[,] walks = CH_ISOLINES(zg, levels);
            if (SharpArrays.IsEmpty(walks))
            {
                return b;
            }
            double[] walk = SharpArrays.Index(walks, null, 1);
            double[,] flat = SharpArrays.Laminate(1.5, CH_ATINDEX(px, SharpArrays.Index(walks, null, 2)), CH_ATINDEX(py, SharpArrays.Index(walks, null, 3)));
            CH_CONTOURLINES(b, walk, flat, has(ch_contourstyle, 512));
            if (!has(ch_contourstyle, 16))
            {
                // Each walk long enough to carry it gets its level written across its middle
                // point, on an opaque ground that breaks the line.
                double[] level = SharpArrays.Index(walks, null, 4);
                string[] texts = new string[0];
                double[,] points = SharpArrays.Reshape(new int[] { 0, 2 }, 0d);
                string[] text = _numtosv(ch_zformat, SharpArrays.Divide(levels, ch_zfactor));
                foreach (double id in SharpArrays.Nub(walk))
                {
                    bool[] mine = SharpArrays.EQ(walk, id);
                    double[,] line = SharpArrays.CompressFirst(mine, flat);
                    double length = 0;
                    for (int k = 1; k < SharpArrays.Rows(line); k++)
                    {
                        length += Math.Sqrt(Math.Pow(line[k, 0] - line[k - 1, 0], 2) + Math.Pow(line[k, 1] - line[k - 1, 1], 2));
                    }
                    if (length < 6 * ch_contourfontsize)
                    {
                        continue;
                    }
                    int middle = 1 + SharpArrays.Rows(line) / 2;
                    texts = SharpArrays.Join(texts, text[(int)SharpArrays.First(SharpArrays.Compress(mine, level)) - 1]);
                    points = SharpArrays.JoinFirst(points, new double[] { line[middle - 1, 0], line[middle - 1, 1] - 0.35 * ch_contourfontsize });
                }
                if (0 < texts.Length)
                {
                    b.note("Contour tags");
                    b.settext(ch_contourfontcolour, ch_contourfontsize, ch_contourfontid);
                    b.ptxt(texts, points, 0.5, 1 + ch_contourfontdecor, ch_contourfontsize);
                }
            }
            return b;
        }

        /// <summary>
        /// Shades each cell of the grid zg (corners at x positions px and y positions py, in page
        /// units) in the altitude colour of the mean of its corners: CH_STEPCLRS spreads the
        /// altitude colours (SetAltitudeColors) over the z axis from its first tick to its last.
        /// The colours are kept in ch_altitudecalc for the scale bar.
        /// </summary>
        private void CH_ALTITUDE(psb target, double[] px, double[] py, double[,] zg)
        {
            System.Drawing.Color[] hues = CH_STEPCLRS(ch_altitude);
            ch_altitudecalc = (System.Drawing.Color[])hues.Clone();
            int mark = hues.Length;
            double first = ch_ztickcalc[0];
            double span = SharpArrays.First(SharpArrays.Reverse(ch_ztickcalc)) - first;
            double[] bounds = SharpArrays.Plus(first, SharpArrays.Times(span, SharpArrays.Divide(SharpArrays.Range(mark), mark)));
            double[,] means = SharpArrays.Times(0.25, PlusPairwise(2, PlusPairwiseFirst(2, zg)));
            int rows = SharpArrays.Rows(means);
            int cols = SharpArrays.Cols(means);
            target.note("Altitude shading");
            // One box list per colour.
            System.Collections.Generic.List<double[]>[] boxes = new System.Collections.Generic.List<double[]>[mark];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    // A cell with a missing corner is left clear.
                    if (SharpArrays.OrReduce(isMissing(new double[] { zg[i, j], zg[i + 1, j], zg[i, j + 1], zg[i + 1, j + 1] })))
                    {
                        continue;
                    }
                    int k = SharpArrays.Max(1, SharpArrays.Min(mark, SharpArrays.PlusReduce(SharpArrays.GT(means[i, j], bounds)))) - 1;
                    if (null == boxes[k])
                    {
                        boxes[k] = new System.Collections.Generic.List<double[]>();
                    }
                    // A hair of overlap, short of the far edges, keeps the back ends from
                    // leaving seams between the boxes.
                    boxes[k].Add(new double[] { px[i], py[j], SharpArrays.Min(px[rows], px[i + 1] + 0.3), SharpArrays.Min(py[cols], py[j + 1] + 0.3) });
                }
            }
            for (int k = 0; k < mark; k++)
            {
                if (null == boxes[k])
                {
                    continue;
                }
                double[,] list = new double[boxes[k].Count, 4];
                for (int n = 0; n < boxes[k].Count; n++)
                {
                    for (int c = 0; c < 4; c++)
                    {
                        list[n, c] = boxes[k][n][c];
                    }
                }
                target.pB(list, hues[k], 15, 0, new int[0]);
            }
        }

        /// <summary>
        /// count values evenly spread from low to high, both included.
        /// </summary>
        private static double[] CH_SPREAD(double low, double high, int count)
        {
            return SharpArrays.Plus(low, SharpArrays.Times((high - low) / (count - 1), SharpArrays.Promote(SharpArrays.Plus(-1, SharpArrays.Range(count)))));
        }

        /// <summary>
        /// Sets the heights z of scattered points {x,y} on the grid of x positions xg by y
        /// positions yg (one row per x): each grid point takes the mean of the heights weighted
        /// by the inverse square of the distance to each point, the distances measured with each
        /// axis scaled to the spread of the points; a grid point on a data point takes its height.
        /// </summary>
        private static double[,] CH_GRIDDATA(double[] x, double[] y, double[] z, double[] xg, double[] yg)
        {
            double sx = SharpArrays.MaxReduce(x) - SharpArrays.MinReduce(x);
            double sy = SharpArrays.MaxReduce(y) - SharpArrays.MinReduce(y);
            sx = 0 == sx ? 1 : sx;
            sy = 0 == sy ? 1 : sy;
            double[,] zg = new double[xg.Length, yg.Length];
            for (int i = 0; i < xg.Length; i++)
            {
                for (int j = 0; j < yg.Length; j++)
                {
                    double sum = 0, weights = 0;
                    bool exact = false;
                    for (int k = 0; k < x.Length; k++)
                    {
                        double d2 = Math.Pow((xg[i] - x[k]) / sx, 2) + Math.Pow((yg[j] - y[k]) / sy, 2);
                        if (d2 < 1e-18)
                        {
                            zg[i, j] = z[k];
                            exact = true;
                            break;
                        }
                        sum += z[k] / d2;
                        weights += 1 / d2;
                    }
                    if (!exact)
                    {
                        zg[i, j] = sum / weights;
                    }
                }
            }
            return zg;
        }
	}
}
