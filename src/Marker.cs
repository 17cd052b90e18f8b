/*
 * Represents a scatter-series point marker as a value type that holds a numeric kind, a name, a
 * definition string and an optional image. The 21 built-in markers, ids 1 to 21, come from the
 * private (int, string) constructor through FromId, FromName and the static properties. Public
 * constructors make custom markers with id 64 that store an image, a source name, or a path text
 * that MiniPath builds from coordinate arrays using SharpArrays routines and the local ragged
 * helpers. FromName accepts names or digit strings in any letter case and throws otherwise, while
 * FromId falls back to id 65 named Custom.
 */
using System;
using System.Drawing;

using Garvirel;

namespace Garvirel {
	///<summary>Defines a standard point for a scatter series.</summary>
	public struct Marker {
		///<summary>Internal: The id number of this marker, 0 for abstract.</summary>
		internal int markertype;
		///<summary>Internal: The descriptive name of this marker, does not include abstracts.</summary>
		internal string name;
		///<summary>Internal: The details of a custom marker or append.</summary>
		internal string definition;
		///<summary>Internal: Used by graphic seuences, identifies a custom image.</summary>
		internal Image image;
		// ---------------------------------------------------------------------	
		internal static Marker FromId (int id) {
			// Zero, negative numbers and anything above 21 all fall to the default branch. So
			// FromId(64), the id carried by custom markers, returns a fresh "Custom" marker with
			// id 65 and no definition or image.
			Marker result;
			switch (id) {
				// this values must tally with those used in the property accessors
			case 1:  result = new Marker(1,  "Cross"); break;
			case 2:  result = new Marker(2,  "Plus"); break;
			case 3:  result = new Marker(3,  "Diamond"); break;
			case 4:  result = new Marker(4,  "Triangle"); break;
			case 5:  result = new Marker(5,  "Del"); break;
			case 6:  result = new Marker(6,  "Lozenge"); break;
			case 7:  result = new Marker(7,  "Block"); break;
			case 8:  result = new Marker(8,  "Invisible"); break;
			case 9:  result = new Marker(9,  "Dot"); break;
			case 10: result = new Marker(10, "SmallBullet"); break;
			case 11: result = new Marker(11, "Bullet"); break;
			case 12: result = new Marker(12, "Circle"); break;
			case 13: result = new Marker(13, "Ring"); break;
			case 14: result = new Marker(14, "Node"); break;
			case 15: result = new Marker(15, "Ball"); break;
			case 16: result = new Marker(16, "LeftTick"); break;
			case 17: result = new Marker(17, "RightTick"); break;
			case 18: result = new Marker(18, "UpTick"); break;
			case 19: result = new Marker(19, "DownTick"); break;
			case 20: result = new Marker(20, "Hyphen"); break;
			case 21: result = new Marker(21, "Bar"); break;
			default: result = new Marker(65, "Custom"); break;
			}
			return result;
		}
		// ---------------------------------------------------------------------	
		public static Marker FromName (string name) {
			Marker result;
			// valid names must tally with those used in the property accessors
			switch (lc(name)) {
			case "cross":
			case "1":
				result = new Marker(1, "Cross");
				break;
			case "plus":
			case "2":
				result = new Marker(2, "Plus");
				break;
			case "diamond":
			case "3":
				result = new Marker(3, "Diamond");
				break;
			case "triangle":
			case "4":
				result = new Marker(4, "Triangle");
				break;
			case "del":
			case "5":
				result = new Marker(5, "Del");
				break;
			case "lozenge":
			case "6":
				result = new Marker(6, "Lozenge");
				break;
			case "block":
			case "7":
				result = new Marker(7,  "Block");
				break;
			case "invisible":
			case "8":
				result = new Marker(8,  "Invisible");
				break;
			case "dot":
			case "9":
				result = new Marker(9,  "Dot");
				break;
			case "smallbullet":
			case "10":
				result = new Marker(10, "SmallBullet");
				break;
			case "bullet":
			case "11":
				result = new Marker(11, "Bullet");
				break;
			case "circle":
			case "12":
				result = new Marker(12, "Circle");
				break;
			case "ring":
			case "13":
				result = new Marker(13, "Ring");
				break;
			case "node":
			case "14":
				result = new Marker(14, "Node");
				break;
			case "ball":
			case "15":
				result = new Marker(15, "Ball");
				break;
			case "lefttick":
			case "16":
				result = new Marker(16, "LeftTick");
				break;
			case "righttick":
			case "17":
				result = new Marker(17, "RightTick");
				break;
			case "uptick":
			case "18":
				result = new Marker(18, "UpTick");
				break;
			case "downtick":
			case "19":
				result = new Marker(19, "DownTick");
				break;
			case "hyphen":
			case "20":
				result = new Marker(20, "Hyphen");
				break;
			case "bar":
			case "21":
				result = new Marker(21, "Bar");
				break;
			default:
				// Unlike FromId, unknown input is an error here rather than a fallback marker.
				throw new ArgumentException (name + " is not a valid marker name");
			}
			return result;
		}
		// ---------------------------------------------------------------------	
		private Marker (int mtype, string mname) {
			// This is the constructor for built-in markers. The caller supplies a matching id and
			// name pair, and the definition is empty with no image.
			this.markertype = mtype;
			this.name = mname;
			definition = "";
			image = null;
		}
		// ---------------------------------------------------------------------	
		internal Marker (int newtype) {
			// The id is stored without checking it against the table, and the name is always
			// "Any".
			this.name = "Any";
			this.markertype = newtype;
			definition = "";
			image = null;
		}
		/// <summary>
		/// Creates a point with a custom image marker.
		/// </summary>
		public Marker (Image mkr) {
			// The image is stored by reference and shared with the caller. The "*image" tag in
			// definition marks that the shape comes from image rather than from a path or named
			// source.
			this.name = "Custom"; this.markertype = 64; // *any
			this.definition = "*image";
			this.image = mkr;
		}
		/// <summary>
		/// Creates a point with a custom image marker.
		/// </summary>
		public Marker (Image mkr, string sourceName) {
			this.name = "Custom"; this.markertype = 64; // *any
			this.definition = sourceName;
			this.image = mkr;
		}
		/// <summary>
		/// Creates a point with a custom graphical marker.
		/// </summary>
		public Marker (double[] pathvec) {
			this.name = "Custom"; this.markertype = 64; // *any
			// The path text is computed once here and kept as the definition, so later changes to
			// the caller's array do not alter the marker.
			this.definition = MiniPath(pathvec);
			this.image = null;
		}
		/// <summary>
		/// Creates a point with a custom graphical marker.
		/// </summary>
		public Marker (double[][] pathsegs) {
			this.name = "Custom"; this.markertype = 64; // *any
			this.definition = MiniPath(pathsegs);
			this.image = null;
		}
		/// <summary>
		/// Creates a point with a custom graphical marker.
		/// </summary>
		public Marker (int[] pathvec) {
			this.name = "Custom"; this.markertype = 64; // *any
			// The integer coordinates pass through SharpArrays.Promote and then take the same
			// route as the double overload.
			this.definition = MiniPath(SharpArrays.Promote(pathvec));
			this.image = null;
		}
		/// <summary>
		/// Creates a point with a custom graphical marker.
		/// </summary>
		public Marker (int[][] pathsegs) {
			this.name = "Custom"; this.markertype = 64; // *any
			this.definition = MiniPath(SharpArrays.Promote(pathsegs));
			this.image = null;
		}
		/// <summary>
		/// Creates a point with a custom graphical marker.
		/// </summary>
		public Marker (string sourceName) {
			this.name = "Custom"; this.markertype = 64; // *any
			this.definition = sourceName;
			this.image = null;
		}
		/// <summary>
		/// Creates a minipath from numeric vector data.
		/// </summary>
		static string MiniPath (double[] xyv) {
			// Wraps the single vector as a ragged array with one row, so both overloads share one
			// path builder. A single vector therefore always produces a path with one segment.
			double[][] xyvv = new double[1][];
			xyvv[0] = xyv;
			return MiniPath(xyvv);
		}
		/// <summary>
		/// Creates a minipath from ragged numeric vector data.
		/// </summary>
		static string MiniPath (double[][] xyvv) {
			// assume pair of cols -- and raggedarray
			int[] lens = SharpArrays.Floor(SharpArrays.Times(0.5, SharpArrays.Enlist(ShapeEach(xyvv))));
			// Following the comment above, each segment array is read as x,y pairs. lens holds the
			// point count of each segment, split their total, and realData lays all split points
			// out as rows of two columns.
			int split = SharpArrays.PlusReduce(lens);
			int[] allCols = null;
			double[,] realData = SharpArrays.Reshape(SharpArrays.Join(split, 2), SharpArrays.Enlist(xyvv));
			// get description of line segments per split
			int[] signs = SharpArrays.Floor(SharpArrays.Take(1, SharpArrays.Drop(2 * split, SharpArrays.Enlist(xyvv))));
			// calculate xy delta values
			realData = SharpArrays.JoinFirst(SharpArrays.Index(realData, 1, allCols), MinusPairedFirst(-2, realData));
			// build the minipath pathstream
			string res = "{";
			// For each segment, the first point gets " m " and the remaining seg − 1 points get "
			// l ". A three-point segment renders as " m " with its start, then two " l " entries
			// with deltas, and the segment's rows are then dropped so the next pass starts on the
			// next segment.
			foreach (int seg in lens) {
				string[] verbs = SharpArrays.Join(new string[] { " m " }, SharpArrays.Reshape(seg - 1, new string[] { " l " }));
				res += SharpArrays.Enlist(JoinEach(verbs, FormatEach(SharpArrays.MatrixToRagged(SharpArrays.Take(seg, realData, 1)))));
				// " z " is appended only when SharpArrays.Match reports the compared rows as
				// equal.
				if (SharpArrays.Match(SharpArrays.Index(realData, 1, allCols), SharpArrays.PlusReduceFirst(SharpArrays.Take(seg, realData, 1)))) res += " z "; // closure check
				realData = SharpArrays.Drop(seg, realData, 1);
			}
			// close the pathstream
			res += SharpArrays.Index(" SFB ", SharpArrays.Plus(1, SharpArrays.Min(3, signs)));
			res += " }";
			return res;
		}
		// ---------------------------- ragged helpers ----------------------
		static int[] ShapeEach (double[][] myrarg) {
			// Returns one length per ragged row, in row order. An empty input gives an empty
			// array.
			int[] res = new int[myrarg.Length];
			for (int i = 0; i < myrarg.Length; i++) res[i] = SharpArrays.Shape(myrarg[i]);
			return res;
		}
		/// <summary>Helper to take the differences between successive rows.</summary>
		static double[,] MinusPairedFirst (int window, double[,] data) {
			// The output has one row fewer than the input, with row i holding row i+1 minus row i
			// for every column. One input row gives a result with zero rows.
			int rows = SharpArrays.Rows(data) - 1, cols = SharpArrays.Cols(data);
			double[,] res = new double[rows, cols];
			for (int j = 0; j < cols; j++)
				for (int i = 0; i < rows; i++) res[i, j] = data[i + 1, j] - data[i, j];
			return res;
		}
		/// <summary>Helper to format each row of ragged data.</summary>
		static string[] FormatEach (double[][] myrarg) {
			string[] res = new string[myrarg.Length];
			// Turns each row into text with SharpArrays.Format, giving one string per row in the
			// same order. MiniPath then pairs these strings with path verbs.
			for (int i = 0; i < myrarg.Length; i++) res[i] = SharpArrays.Format(myrarg[i]);
			return res;
		}
		/// <summary>Helper to evenly pair strings when building substrings.</summary>
		static string[] JoinEach (string[] mylarg, string[] myrarg) {
			// If either side is empty the result is empty. Otherwise the result is as long as the
			// longer side and the shorter side repeats. For example, ["a"] with ["1","2","3"]
			// gives "a1", "a2" and "a3".
			int leftCount = mylarg.Length, rightCount = myrarg.Length; if (leftCount == 0 || rightCount == 0) return new string[0];
			int maxdim = leftCount > rightCount ? leftCount : rightCount;
			string[] res = new string[maxdim];
			for (int i = 0; i < maxdim; i++) res[i] = SharpArrays.Join(mylarg[i % leftCount], myrarg[i % rightCount]);
			return res;
		}
		// ---------------------------------------------------------------------	
		public override string ToString () {
			// Uses a comma between id and name, unlike FillStyle's '='. For example, new
			// Marker("star") renders as "Marker [64,Custom,star]" when IsEmpty treats "star" as
			// non-empty.
			string res = "Marker [" + markertype + ',' + name;
			if (!SharpArrays.IsEmpty(definition)) res += ',' +  definition;
			res += ']';
			return res;
		}
		#region Internal Marker symbols -------------------------------------
		// ---------------------------------------------------------------------	
		private static Marker getBall () {
			// Each getter returns a newly built value, so a copy changed inside the assembly never
			// affects the next read of the same property.
			return new Marker (15, "Ball");
		}
		// ---------------------------------------------------------------------	
		private static Marker getBar () {
			return new Marker (21, "Bar");
		}
		// ---------------------------------------------------------------------	
		private static Marker getBlock () {
			return new Marker (7, "Block");
		}
		// ---------------------------------------------------------------------	
		private static Marker getBullet () {
			return new Marker (11, "Bullet");
		}
		// ---------------------------------------------------------------------	
		private static Marker getCircle () {
			return new Marker (12, "Circle");
		}
		// ---------------------------------------------------------------------	
		private static Marker getCross () {
			return new Marker (1, "Cross");	
		}
		// ---------------------------------------------------------------------	
		private static Marker getDel () {
			return new Marker (5, "Del");
		}
		// ---------------------------------------------------------------------	
		private static Marker getDiamond () {
			return new Marker (3, "Diamond");
		}
		// ---------------------------------------------------------------------	
		private static Marker getDot () {
			return new Marker (9, "Dot");
		}
		// ---------------------------------------------------------------------	
		private static Marker getDownTick () {
			return new Marker (19, "DownTick");
		}
		// ---------------------------------------------------------------------	
		private static Marker getHyphen () {
			return new Marker (20, "Hyphen");
		}
		// ---------------------------------------------------------------------	
		private static Marker getInvisible () {
			return new Marker (8, "Invisible");
		}
		// ---------------------------------------------------------------------	
		private static Marker getLeftTick () {
			return new Marker (16, "LeftTick");
		}
		// ---------------------------------------------------------------------	
		private static Marker getLozenge () {
			return new Marker (6, "Lozenge");
		}
		// ---------------------------------------------------------------------	
		private static Marker getNode () {
			return new Marker (14, "Node");
		}
		// ---------------------------------------------------------------------	
		private static Marker getPlus () {
			return new Marker (2, "Plus");
		}
		// ---------------------------------------------------------------------	
		private static Marker getRightTick () {
			return new Marker (17, "RightTick");
		}
		// ---------------------------------------------------------------------	
		private static Marker getRing () {
			return new Marker (13, "Ring");
		}
		// ---------------------------------------------------------------------	
		private static Marker getSmallBullet () {
			return new Marker (10, "SmallBullet");
		}
		// ---------------------------------------------------------------------	
		private static Marker getTriangle () {
			return new Marker (4, "Triangle");
		}
		// ---------------------------------------------------------------------	
		private static Marker getUpTick () {
			return new Marker (18, "UpTick");
		}
		// ---------------------------------------------------------------------	
		private static string lc (string v) {
			// Lowercasing follows the current culture's casing rules.
			return v.ToLower();
		}
		#endregion
		#region value accessors -------------------------------------------
		// ---------------------------------------------------------------------	
		public static Marker Ball {
			get {
				// Each static property forwards to its private getter. Marker.Ball matches
				// FromId(15) and FromName("ball") field for field.
				return getBall();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Bar {
			get {
				return getBar();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Block {
			get {
				return getBlock();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Bullet {
			get {
				return getBullet();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Circle {
			get {
				return getCircle();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Cross {
			get {
				return getCross();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Del {
			get {
				return getDel();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Diamond {
			get {
				return getDiamond();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Dot {
			get {
				return getDot();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker DownTick {
			get {
				return getDownTick();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Hyphen {
			get {
				return getHyphen();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Invisible {
			get {
				return getInvisible();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker LeftTick {
			get {
				return getLeftTick();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Lozenge {
			get {
				return getLozenge();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Node {
			get {
				return getNode();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Plus {
			get {
				return getPlus();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker RightTick {
			get {
				return getRightTick();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Ring {
			get {
				return getRing();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker SmallBullet {
			get {
				return getSmallBullet();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker Triangle {
			get {
				return getTriangle();
			}
		}
		// ---------------------------------------------------------------------	
		public static Marker UpTick {
			get {
				return getUpTick();
			}
		}
		#endregion
	}
}
