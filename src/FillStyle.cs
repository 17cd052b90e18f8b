/*
 * Represents a bar fill as a small value type that holds a numeric pattern id, a display name, an
 * optional definition string and an optional brush. The built-in patterns 0 to 39 are produced by
 * the private (int, string) constructor, which FromId, FromName and the static properties all go
 * through, and each call returns a fresh value. The public constructors instead build custom
 * styles with id 64. Their definition records either a source id plus a colour, two ids joined by
 * '+', a source name or the '*brush' tag. FromName accepts long names, short aliases and digit
 * strings in any letter case and throws for anything else, while FromId falls back to a style with
 * id 65 named Custom.
 */
using System;
using System.Drawing;

using Garvirel;

namespace Garvirel {
	///<summary>Defines a standard count backing fill for a bar count element.</summary>
	public struct FillStyle {
		///<summary>Internal: The id number of this pattern.</summary>
		internal int filltype;
		///<summary>Internal: The descriptive name of this pattern.</summary>
		internal string name;
		///<summary>Internal: The details of a custom or modified pattern.</summary>
		internal string definition;
		///<summary>Internal: A pre-built brush.</summary>
		internal Brush texture;
		// ---------------------------------------------------------------------	
		private FillStyle(int ftype, string fname)
		{
			// This is the constructor every built-in factory path uses. Setting id and name
			// together here keeps the pair identical whether a style comes from FromId, FromName
			// or a static property. The definition is empty and there is no brush.
			this.filltype = ftype;
			this.name = fname;
			this.definition = "";
			this.texture = null;
		}
		// ---------------------------------------------------------------------	
		internal FillStyle (int newtype) {
			// The id is stored exactly as given, with no check against the built-in table, and the
			// name is always "Any". A style made this way therefore shows its number through Id
			// but does not carry the name that FromId would give the same number.
			this.name = "Any";
			this.filltype = newtype;
			this.definition = "";
			this.texture = null;
		}
		// ---------------------------------------------------------------------	
		public FillStyle(FillStyle fill, Color color) {
			// The result no longer reports the source style's id through Id. That id survives only
			// as the text before the '+' in definition, and the source's name and brush are not
			// carried over.
			this.name = "Modified";
			this.filltype = 64; // *any
			// The colour is written with ColorTranslator.ToHtml, which records only red, green and
			// blue. For example, Solid (15) with a colour built from RGB 255,0,0 gives definition
			// "15+#FF0000", and the alpha of the colour is not recorded.
			definition = fill.Id + "+" + ColorTranslator.ToHtml(color);
			this.texture = null;
		}
		// ---------------------------------------------------------------------	
		public FillStyle(FillStyle fill, FillStyle tgt) {
			// Only the two Id values are kept. For example, Halftone (4) with Solid (15) gives
			// definition "4+15", and the names, definitions and brushes of both arguments are
			// dropped.
			this.name = "Modified";
			this.filltype = 64; // *any
			definition = fill.Id + "+" + tgt.Id;
			this.texture = null;
		}
		/// <summary>
		/// Creates a fill style with a custom brush.
		/// </summary>
		public FillStyle (Brush brush) {
			// The brush is stored by reference, so the style and the caller share the same Brush
			// object. The literal "*brush" marks that the pattern lives in texture rather than in
			// a named source.
			this.name = "Custom"; this.filltype = 64; // *any
			this.definition = "*brush";
			this.texture = brush;
		}
		/// <summary>
		/// Creates a fill style with a custom brush and source name.
		/// </summary>
		public FillStyle (Brush brush, string sourceName) {
			// Same as the brush-only constructor except that the caller's source name replaces the
			// "*brush" tag in definition.
			this.name = "Custom"; this.filltype = 64; // *any
			this.definition = sourceName;
			this.texture = brush;
		}
		/// <summary>
		/// Creates a fill style from a named source.
		/// </summary>
		public FillStyle (string sourceName) {
			// No brush is attached, so the pattern is identified only by the source name kept in
			// definition.
			this.name = "Custom"; this.filltype = 64; // *any
			this.definition = sourceName;
			this.texture = null;
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		public static FillStyle FromId (int fid) {
			// Maps the numbers 0 to 39 one-to-one onto the built-in styles, with the same id and
			// name pairs as FromName and the static properties.
			FillStyle result;
			// Any value outside 0 to 39 goes to the default branch, including negatives and 64. So
			// FromId(64) yields id 65 named Custom, and the Id of a constructor-built custom style
			// does not map back to itself through FromId.
			switch (fid) {
			case 0:  result = new FillStyle(0,  "Unfilled"); break;
			// Ids 1 to 7 form the shading steps, with Halftone taking step 4 between Saturate30
			// and Saturate60. FromName's aliases sat1 to sat7 follow the same order.
			case 1:  result = new FillStyle(1,  "Saturate10"); break;
			case 2:  result = new FillStyle(2,  "Saturate20"); break;
			case 3:  result = new FillStyle(3,  "Saturate30"); break;
			case 4:  result = new FillStyle(4,  "Halftone"); break;
			case 5:  result = new FillStyle(5,  "Saturate60"); break;
			case 6:  result = new FillStyle(6,  "Saturate80"); break;
			case 7:  result = new FillStyle(7,  "Saturate90"); break;
			case 8:  result = new FillStyle(8,  "Background"); break;
			case 9:  result = new FillStyle(9,  "BackwardDiagonal"); break;
			case 10: result = new FillStyle(10, "ForwardDiagonal"); break;
			case 11: result = new FillStyle(11, "DiagonalCross"); break;
			case 12: result = new FillStyle(12, "Shingle"); break;
			case 13: result = new FillStyle(13, "HorizontalBrick"); break;
			case 14: result = new FillStyle(14, "Weave"); break;
			case 15: result = new FillStyle(15, "Solid"); break;
			// Ids 16 to 23 are the eight opacity steps, and FromName also accepts them as op1 to
			// op8 in this order.
			case 16: result = new FillStyle(16, "Opacity6"); break;
			case 17: result = new FillStyle(17, "Opacity18"); break;
			case 18: result = new FillStyle(18, "Opacity30"); break;
			case 19: result = new FillStyle(19, "Opacity42"); break;
			case 20: result = new FillStyle(20, "Opacity54"); break;
			case 21: result = new FillStyle(21, "Opacity66"); break;
			case 22: result = new FillStyle(22, "Opacity78"); break;
			case 23: result = new FillStyle(23, "Opacity90"); break;
			// Ids 24 to 31 are the gradient directions and 36 to 39 the spot corners. FromName
			// gives each a short alias such as gradbr or spottl.
			case 24: result = new FillStyle(24, "GradientBottomRight"); break;
			case 25: result = new FillStyle(25, "GradientRight"); break;
			case 26: result = new FillStyle(26, "GradientTopRight"); break;
			case 27: result = new FillStyle(27, "GradientTop"); break;
			case 28: result = new FillStyle(28, "GradientTopLeft"); break;
			case 29: result = new FillStyle(29, "GradientLeft"); break;
			case 30: result = new FillStyle(30, "GradientBottomLeft"); break;
			case 31: result = new FillStyle(31, "GradientBottom"); break;
			case 32: result = new FillStyle(32, "Pipe"); break;
			case 33: result = new FillStyle(33, "Drum"); break;
			case 34: result = new FillStyle(34, "Dome"); break;
			case 35: result = new FillStyle(35, "Sunrise");	break;
			case 36: result = new FillStyle(36, "SpotTopLeft"); break;
			case 37: result = new FillStyle(37, "SpotBottomLeft"); break;
			case 38: result = new FillStyle(38, "SpotBottomRight"); break;
			case 39: result = new FillStyle(39, "SpotTopRight"); break;
			// Unknown ids do not throw. Instead they produce id 65, name "Custom", an empty
			// definition and no brush, unlike FromName, which rejects unknown input.
			default: result = new FillStyle(65, "Custom"); break;
			}
			return result;
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		public static FillStyle FromName (string name) {
			// Converts a user-supplied name into a built-in style. Each style accepts its long
			// name, any short alias listed with it and its id written as digits.
			FillStyle result;
			// Because lc lowercases the input first, "SOLID", "Solid" and "solid" all reach the
			// same case. A null name throws NullReferenceException from ToLower before any case is
			// tested.
			switch (lc(name)) {
			case "unfilled":
			// Digit strings must match exactly. For example, "0" works but "00", " 0" or "+0"
			// reach the default branch and throw.
			case "0":
				result = new FillStyle(0, "Unfilled");
				break;
			case "saturate10":
			case "sat1":
			case "1":
				result = new FillStyle(1, "Saturate10");
				break;
			case "saturate20":
			case "sat2":
			case "2":
				result = new FillStyle(2, "Saturate20");
				break;
			case "saturate30":
			case "sat3":
			case "3":
				result = new FillStyle(3, "Saturate30");
				break;
			case "halftone":
			case "sat4":
			case "4":
				result = new FillStyle(4, "Halftone");
				break;
			case "saturate60":
			case "sat5":
			case "5":
				result = new FillStyle(5, "Saturate60");
				break;
			case "saturate80":
			case "sat6":
			case "6":
				result = new FillStyle(6, "Saturate80");
				break;
			case "saturate90":
			case "sat7":
			case "7":
				result = new FillStyle(7, "Saturate90");
				break;
			case "background":
			case "8":
				result = new FillStyle(8, "Background");
				break;
			case "backwarddiagonal":
			// "slope" and "slash" are alternative spellings for the two single-direction diagonal
			// hatches, 9 and 10, and "cross" for their combination, 11.
			case "slope":
			case "9":
				result = new FillStyle(9, "BackwardDiagonal");
				break;
			case "forwarddiagonal":
			case "slash":
			case "10":
				result = new FillStyle(10, "ForwardDiagonal");
				break;
			case "diagonalcross":
			case "cross":
			case "11":
				result = new FillStyle(11,  "DiagonalCross");
				break;
			case "shingle":
			case "12":
				result = new FillStyle(12,  "Shingle");
				break;
			case "horizontalbrick":
			case "brick":
			case "13":
				result = new FillStyle(13, "HorizontalBrick");
				break;
			case "weave":
			case "14":
				result = new FillStyle(14, "Weave");
				break;
			case "solid":
			case "15":
				result = new FillStyle(15, "Solid");
				break;
			case "opacity6":
			case "op1":
			case "16":
				result = new FillStyle(16, "Opacity6");
				break;
			case "opacity18":
			case "op2":
			case "17":
				result = new FillStyle(17, "Opacity18");
				break;
			case "opacity30":
			case "op3":
			case "18":
				result = new FillStyle(18, "Opacity30");
				break;
			case "opacity42":
			case "op4":
			case "19":
				result = new FillStyle(19, "Opacity42");
				break;
			case "opacity54":
			case "op5":
			case "20":
				result = new FillStyle(20, "Opacity54");
				break;
			case "opacity66":
			case "op6":
			case "21":
				result = new FillStyle(21, "Opacity66");
				break;
			case "opacity78":
			case "op7":
			case "22":
				result = new FillStyle(22, "Opacity78");
				break;
			case "opacity90":
			case "op8":
			case "23":
				result = new FillStyle(23, "Opacity90");
				break;
			case "gradientbottomright":
			// Each gradient alias is "grad" followed by a two-letter direction code. For example,
			// "gradtl" resolves to 28, GradientTopLeft, the same style as "gradienttopleft" or
			// "28".
			case "gradbr":
			case "24":
				result = new FillStyle(24, "GradientBottomRight");
				break;
			case "gradientright":
			case "gradrt":
			case "25":
				result = new FillStyle(25, "GradientRight");
				break;
			case "gradienttopright":
			case "gradtr":
			case "26":
				result = new FillStyle(26, "GradientTopRight");
				break;
			case "gradienttop":
			case "gradtp":
			case "27":
				result = new FillStyle(27, "GradientTop");
				break;
			case "gradienttopleft":
			case "gradtl":
			case "28":
				result = new FillStyle(28, "GradientTopLeft");
				break;
			case "gradientleft":
			case "gradlf":
			case "29":
				result = new FillStyle(29, "GradientLeft");
				break;
			case "gradientbottomleft":
			case "gradbl":
			case "30":
				result = new FillStyle(30, "GradientBottomLeft");
				break;
			case "gradientbottom":
			case "gradbt":
			case "31":
				result = new FillStyle(31, "GradientBottom");
				break;
			case "pipe":
			case "32":
				result = new FillStyle(32, "Pipe");
				break;
			case "drum":
			case "33":
				result = new FillStyle(33, "Drum");
				break;
			case "dome":
			case "34":
				result = new FillStyle(34, "Dome");
				break;
			case "sunrise":
			case "35":
				result = new FillStyle(35, "Sunrise");
				break;
			case "spottopleft":
			// The spot aliases use the same two-letter corner codes as the gradients, so "spotbr"
			// gives 38, SpotBottomRight.
			case "spottl":
			case "36":
				result = new FillStyle(36, "SpotTopLeft");
				break;
			case "spotbottomleft":
			case "spotbl":
			case "37":
				result = new FillStyle(37, "SpotBottomLeft");
				break;
			case "spotbottomright":
			case "spotbr":
			case "38":
				result = new FillStyle(38, "SpotBottomRight");
				break;
			case "spottopright":
			case "spottr":
			case "39":
				result = new FillStyle(39, "SpotTopRight");
				break;
			default:
				// The message uses the name as passed in, before lowercasing. Only names outside
				// the listed cases reach this point, since FromName has no fallback style.
				throw new ArgumentException (name + " is not a valid FillStyle");
			}
			return result;
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		public override string ToString () {
			// Produces "FillStyle [id=name" and then optionally ",definition" before the closing
			// bracket. For example, combining Halftone with Solid renders as "FillStyle
			// [64=Modified,4+15]".
			string res = "FillStyle [" + filltype + '=' + name;
			// The definition part is appended only when SharpArrays.IsEmpty reports it as
			// non-empty.
			if (!SharpArrays.IsEmpty(definition)) res += ',' +  definition;
			res += ']';
			return res;
		}
		#region static properties ...................................
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getBackground () {
			// Each private getter builds a new value on every call. Because the struct's fields
			// are internal, a copy changed inside the assembly cannot alter what later callers of
			// the same property receive.
			return new FillStyle (8, "Background");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getBackwardDiagonal () {
			// Like every getter here, this repeats the id and name used by FromId and FromName.
			// Changing a number in one place without the others would make the property and the
			// lookups disagree.
			return new FillStyle (9, "BackwardDiagonal");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getDiagonalCross () {
			return new FillStyle (11, "DiagonalCross");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getDome () {
			return new FillStyle (34, "Dome");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getDrum () {
			return new FillStyle (33, "Drum");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getForwardDiagonal () {
			return new FillStyle (10, "ForwardDiagonal");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getGradientBottom () {
			return new FillStyle (31, "GradientBottom");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getGradientBottomLeft () {
			return new FillStyle (30, "GradientBottomLeft");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getGradientBottomRight () {
			return new FillStyle (24, "GradientBottomRight");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getGradientLeft () {
			return new FillStyle (29, "GradientLeft");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getGradientRight () {
			return new FillStyle (25, "GradientRight");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getGradientTop () {
			return new FillStyle (27, "GradientTop");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getGradientTopLeft () {
			return new FillStyle (28, "GradientTopLeft");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getGradientTopRight () {
			return new FillStyle (26, "GradientTopRight");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getHalftone () {
			return new FillStyle (4, "Halftone");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getHorizontalBrick () {
			return new FillStyle (13, "HorizontalBrick");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private int getId () {
			// Returns the stored number unchanged. That is 0 to 39 for built-ins, 64 for styles
			// from the public constructors, 65 for the FromId fallback, and any value given to the
			// internal constructor.
			return filltype;
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getOpacity18 () {
			// The opacity getters are listed alphabetically rather than by id, so Opacity6 (16)
			// appears after Opacity54 (20). The ids still follow the FromId table.
			return new FillStyle (17, "Opacity18");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getOpacity30 () {
			return new FillStyle (18, "Opacity30");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getOpacity42 () {
			return new FillStyle (19, "Opacity42");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getOpacity54 () {
			return new FillStyle (20, "Opacity54");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getOpacity6 () {
			return new FillStyle (16, "Opacity6");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getOpacity66 () {
			return new FillStyle (21, "Opacity66");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getOpacity78 () {
			return new FillStyle (22, "Opacity78");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getOpacity90 () {
			return new FillStyle (23, "Opacity90");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getPipe () {
			return new FillStyle (32, "Pipe");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSaturate10 () {
			// Saturate10 is id 1. With Halftone at 4, the Saturate getters cover ids 1, 2, 3, 5, 6
			// and 7.
			return new FillStyle (1, "Saturate10");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSaturate20 () {
			return new FillStyle (2, "Saturate20");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSaturate30 () {
			return new FillStyle (3, "Saturate30");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSaturate60 () {
			return new FillStyle (5, "Saturate60");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSaturate80 () {
			return new FillStyle (6, "Saturate80");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSaturate90 () {
			return new FillStyle (7, "Saturate90");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getShingle () {
			return new FillStyle (12, "Shingle");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSolid () {
			return new FillStyle (15, "Solid");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSpotBottomLeft () {
			return new FillStyle (37, "SpotBottomLeft");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSpotBottomRight () {
			return new FillStyle (38, "SpotBottomRight");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSpotTopLeft () {
			return new FillStyle (36, "SpotTopLeft");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSpotTopRight () {
			return new FillStyle (39, "SpotTopRight");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getSunrise () {
			return new FillStyle (35, "Sunrise");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getUnfilled () {
			// Unfilled is id 0, the lowest built-in number and the first case in both FromId and
			// FromName.
			return new FillStyle (0, "Unfilled");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static FillStyle getWeave () {
			return new FillStyle (14, "Weave");
		}
		// ---------------------------------------------------------------------	
		// ---------------------------------------------------------------------	
		private static string lc (string v) {
			// ToLower uses the current culture's casing rules, so how upper-case letters in a name
			// are folded before matching follows that culture.
			return v.ToLower();
		}
		#endregion
		#region value accessors .............
		// ---------------------------------------------------------------------	
		public static FillStyle Background {
			get {
				// Each static property simply forwards to its private getter. FillStyle.Background
				// therefore yields the same id, name, empty definition and null brush as FromId(8)
				// or FromName("background").
				return getBackground();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle BackwardDiagonal {
			get {
				return getBackwardDiagonal();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle DiagonalCross {
			get {
				return getDiagonalCross();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Dome {
			get {
				return getDome();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Drum {
			get {
				return getDrum();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle ForwardDiagonal {
			get {
				return getForwardDiagonal();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle GradientBottom {
			get {
				return getGradientBottom();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle GradientBottomLeft {
			get {
				return getGradientBottomLeft();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle GradientBottomRight {
			get {
				return getGradientBottomRight();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle GradientLeft {
			get {
				return getGradientLeft();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle GradientRight {
			get {
				return getGradientRight();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle GradientTop {
			get {
				return getGradientTop();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle GradientTopLeft {
			get {
				return getGradientTopLeft();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle GradientTopRight {
			get {
				return getGradientTopRight();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Halftone {
			get {
				return getHalftone();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle HorizontalBrick {
			get {
				return getHorizontalBrick();
			}
		}
		// ---------------------------------------------------------------------	
		public int Id {
			get {
				// Id is the only public way to read the number, and the two-style constructor
				// relies on it to build its "id+id" definition.
				return getId();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Opacity18 {
			get {
				return getOpacity18();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Opacity30 {
			get {
				return getOpacity30();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Opacity42 {
			get {
				return getOpacity42();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Opacity54 {
			get {
				return getOpacity54();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Opacity6 {
			get {
				return getOpacity6();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Opacity66 {
			get {
				return getOpacity66();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Opacity78 {
			get {
				return getOpacity78();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Opacity90 {
			get {
				return getOpacity90();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Pipe {
			get {
				return getPipe();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Saturate10 {
			get {
				// The Saturate properties expose shading steps 1, 2, 3, 5, 6 and 7. Step 4 is
				// reached through Halftone.
				return getSaturate10();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Saturate20 {
			get {
				return getSaturate20();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Saturate30 {
			get {
				return getSaturate30();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Saturate60 {
			get {
				return getSaturate60();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Saturate80 {
			get {
				return getSaturate80();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Saturate90 {
			get {
				return getSaturate90();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Shingle {
			get {
				return getShingle();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Solid {
			get {
				return getSolid();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle SpotBottomLeft {
			get {
				return getSpotBottomLeft();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle SpotBottomRight {
			get {
				return getSpotBottomRight();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle SpotTopLeft {
			get {
				return getSpotTopLeft();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle SpotTopRight {
			get {
				return getSpotTopRight();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Sunrise {
			get {
				return getSunrise();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Unfilled {
			get {
				// Reading Unfilled gives id 0. FromName matches it from "unfilled" or "0" only,
				// with no short alias.
				return getUnfilled();
			}
		}
		// ---------------------------------------------------------------------	
		public static FillStyle Weave {
			get {
				return getWeave();
			}
		}
		#endregion
	}
}
