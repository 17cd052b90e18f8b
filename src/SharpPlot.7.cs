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
					fs = CH_LABNUM (1, SharpArrays.Divide (ch_xtickcalc, ch_xfactor), 0);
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
					ha = CH_LABNUM (2, SharpArrays.Divide (ch_ytickcalc, ch_yfactor), 0);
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
        private psb CH_CONTOUR(double[] xValues, double[] yValues, double[] levels, double[,] zValues, bool curves)
        {
            throw new NotImplementedException("issue 9");
        }
        private void AddContourbar(psb target, System.Drawing.Color[] colours)
        {
            throw new NotImplementedException("issue 9");
        }
        private psb CH_FLATCON(double[,] data)
        {
            throw new NotImplementedException("issue 9");
        }
	}
}
