namespace Garvirel
{
   using System;
   using System.Collections;
   using System.Drawing;
   using System.Drawing.Drawing2D;
   using System.Drawing.Imaging;
   using System.IO;
   using System.Text;
   using System.Windows.Forms;

   internal class vstub
   {
      private char cr;

      private char lf;

      private bool loc_record;

      private string loc_key;

      private int[] loc_inx;

      private string loc_jid;

      //================================================================
      // globals
      //================================================================

      // CTM holds page coordinates i.e. the matrix transforming the
      // inherited user space coordinates into current page co-ordinates
      private double[,] CTM;

      private double[] SHADOW;

      // CPT holds the current point assuming a two element vector
      private double[] CPT;

      // PATH accumulates PS path instructions for use by SHADE fill PATTERN etc
      private string PATH;

      // BBX sets the image size PAPER is the overall boundary for the page
      private double[] bbx;

      private string title;

      // CSTYLE selects the linestyle to be used when drawing
      private int CSTYLE;

      // CWIDTH is the width of the linestyle when drawing
      private double CWIDTH;

      // CMARK is the style of marker to be used when drawing
      private int CMARK;

      // CEFFECT is the style of effect to be used when drawing
      private int[] CEFFECT;

      // CCRISP is an indicator as to whether white space-round markers and
      // makes for sharper lines and curves (but is slower...)
      private bool CCRISP;

      // CROUND is an indicator as to whether most lines should have square
      // or round line caps & joins
      private bool CROUND;

      // CFILL is the style of pattern to be used when shading
      private int CFILL;

      // COPAQ is the "constant alpha" value governing blending in IMAGE
      // and OBJECT() calls
      private double COPAQ;

      // GSTATE is the stack used to store graphics contexts 
      private Stack GSTATE;

      // _fid are ID's for fonts used in call to SFONT
      private int[] _fid;

      // _fminx are the widths of narrowest chars for each font
      private int[] _fminx;

      // _fontname are names of fonts e.g. {"MS Mincho", "Arial Unicode"}
      private string[] _fontname;

      // _fontstyle are styles for fonts. Encoded as per the PostScript idea
      private int[] _fontstyle;

      // _fontdecor are decorations for fonts
      private int[] _fontdecor;

      // _fontps are PostScript templates corresponding to the fonts
      private string[] _fontps;

      // _mfids are IDs of fonts for which we have metrics
      private int[] _mfids;

      // _metrics is the character width metrics
      private int[][] _metrics;

      // CSCOL is the new current pen line colour
      private Color CSCOL;

      // CFCOL is the new current brush colour
      private Color CFCOL;

      // CBCOL is the new current background colour
      private Color CBCOL;

      // LOG catches all the output as 'accumulated log entries'
      private StringBuilder LOG;

      // _dashid are IDs for dash settings used in call to DASH
      private int[] _dashid;

      // _dashdef are dash definitions "vectors" of lengths e.g. {2,1,0,1}
      // are vectors of even length of "on intervals" followed by "off" i.e.
      // we have _on1 _off1 _on2 _off2 _on3 _off3... etc.
      private double[][] _dashdef;

      // _dashpen are the pens matching the dash definitions
      private Pen[] _dashpen;

      // _markid are IDs for markers used in call to MARK
      private int[] _markid;

      // _markdef are marker definitions which are one of vectors of lengths e.g.
      // or three rows of offsets e.g. 0 0 | 3 1 | 2 4 |... or ASCII codes...
      private string[] _markdef;

      // _markimage are bitmap images for individual MARKers if any
      private Image[] _markimage;

      // _nibid are effect id's
      private int[] _nibid;

      // _nibdef are canned effect strings to be executed directly
      private string[] _nibdef;

      // _tileid are tiling id's
      private int[] _tileid;

      // _tileurl is an image of a texture to be tiled across a surface
      private string[] _tileurl;

      // and we need to provide an actual brush for the tile
      private Brush[] _tilebrush;

      // hot spot management for on-canvas tooltips etc in canned code
      // =============================================================
      // array of bookmarks
      private string[] _bkmk;

      // array of  levels (for tree type nesting indents etc)
      private int[] _bkmklvl;

      // array of states (open or closed for branches etc)
      private bool[] _bkmkopen;

      // array of page numbers
      private int[] _bkmkpg;

      // set of XYZ types (usually central for HTML5 canvas mouse co-ords)
      private string[] _bkmkxyz;

      // vector of hint keys
      private string[] _hintkey;

      // vector of hint ranges
      private int[][] _hintrc;

      // vector-ention of hint value(s)
      private string[][] _hint;

      // vector of href keys
      private string[] _hrefkey;

      // vector of href ranges. Each range is a vector, so href is a
      // vectored nested array...
      private int[][] _hrefrc;

      // vector-ention of href value(s)
      private string[][] _href;

      // vector of tip keys
      private string[] _tipkey;

      // vector of tip ranges
      private int[][] _tiprc;

      // vector-ention of tip value(s)
      private string[][] _tip;

      // vector of javascript keys, javascript is in *pairs* like (name value)
      private string[] _jskey;

      // vector of JavaScript prop-val property ranges
      private int[][] _jsrc;

      // set of JS prop names
      private string[][] _jsprp;

      // set of JS prop values
      private string[][] _jsval;

      // the lvl0lvl1 spec that the calling series code built
      private string _jid;

      // the value of HTMWIDTH used by the last HTMCLEAR
      private double _htmwidth;

      // plus included preamble stuff ...
      private string _include;

      private string _backend;

      private string[] _subset;

      private string path_fill = " fill";

      private string path_shade = " shade";

      private string path_stroke = " stroke";

      //================================================================
      // main programs
      //================================================================

      private int[] AddWhite(double prop, int[] rgb)
      {
         // Blends rgb with prop parts of white and rounds to the nearest integer. Example: prop 1
         // and red 0 gives (0+255)/2 + 0.5 floored = 128.
         int[] blended = SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Divide(SharpArrays.Plus(rgb, prop * 255.0), prop + 1.0)));
         return blended;
      }

      private void Assert(string msg, bool ok)
      {
         if (!ok)
         {
            throw new ArgumentException(msg);
         }
      }

      private void Box(double[] xyxy)
      {
         Log("Box           xyxy = " + cf(SharpArrays.Ravel(xyxy)));
      }

      // The page entries have to be parsed out into variables
      // named identically to the PS globals that used to hold
      // each item of definition data ...

      private void CreateGlobals(ArrayList PAGE)
      {
         // Global variables used by the font widths routine
         bbx = (double[])PAGE[2 + 0];
         title = (string)PAGE[2 + 1];
         _fid = (int[])PAGE[2 + 2];
         _fminx = (int[])PAGE[2 + 3];
         _fontname = (string[])PAGE[2 + 4];
         _fontstyle = (int[])PAGE[2 + 5];
         _fontdecor = (int[])PAGE[2 + 6];
         _fontps = (string[])PAGE[2 + 7];

         // Global variables used by the DASH() routine
         _dashid = (int[])PAGE[2 + 8];
         _dashdef = (double[][])PAGE[2 + 9];
         _dashpen = (Pen[])PAGE[2 + 10];

         // Global variables used by the MARK() routine
         _markid = (int[])PAGE[2 + 11];
         _markdef = (string[])PAGE[2 + 12];
         _markimage = (Image[])PAGE[2 + 13];

         // Global variables used by the EFFECT() routine
         _nibid = (int[])PAGE[2 + 14];
         _nibdef = (string[])PAGE[2 + 15];

         // Global variables used by the TILE() routine
         _tileid = (int[])PAGE[2 + 16];
         _tileurl = (string[])PAGE[2 + 17];
         _tilebrush = (Brush[])PAGE[2 + 18];

         // Global variables used by the BOOKMARK() code
         _bkmk = (string[])PAGE[2 + 19];
         _bkmklvl = (int[])PAGE[2 + 20];
         _bkmkopen = (bool[])PAGE[2 + 21];
         _bkmkpg = (int[])PAGE[2 + 22];
         _bkmkxyz = (string[])PAGE[2 + 23];

         // Global variables used by the OBJECT() driver
         _hintkey = (string[])PAGE[2 + 24];
         _hintrc = (int[][])PAGE[2 + 25];

         // the nested arrays are copied so the page data is left untouched
         string[][] JA = (string[][])PAGE[2 + 26];
         _hint = (string[][])JA.Clone();

         _hrefkey = (string[])PAGE[2 + 27];
         _hrefrc = (int[][])PAGE[2 + 28];
         JA = (string[][])PAGE[2 + 29];
         _href = (string[][])JA.Clone();

         _tipkey = (string[])PAGE[2 + 30];
         _tiprc = (int[][])PAGE[2 + 31];
         JA = (string[][])PAGE[2 + 32];
         _tip = (string[][])JA.Clone();

         _jskey = (string[])PAGE[2 + 33];
         _jsrc = (int[][])PAGE[2 + 34];

         JA = (string[][])PAGE[2 + 35];
         _jsprp = (string[][])JA.Clone();

         JA = (string[][])PAGE[2 + 36];
         _jsval = (string[][])JA.Clone();

         _include = (string)PAGE[2 + 37];
         // ... and the trailer code ...
         _backend = (string)PAGE[2 + 38];

         // _MFIDS are IDs of fonts for which we have metrics
         _mfids = (int[])PAGE[2 + 39];

         // _METRICS is the character width metrics
         _metrics = (int[][])PAGE[2 + 40];

         _subset = (string[])PAGE[2 + 41];
      }

      // The INTERPRETER goes here ...

      private void ExecutePS(ArrayList PAGE)
      {
         int PAGES = (int)PAGE[0];
         int b, c, j, m, n, r, s, v, x, y;
         string w;

         int[] ptr = (int[])PAGE[1];
         CreateGlobals(PAGE);

         header(PAGES);

         for (int i = 1; i <= PAGES; i++)
         {
            // ptr holds page boundaries: page i runs from ptr[i-1]+1 up to but not including
            // ptr[i], so ptr needs PAGES+1 entries.
            c = 1 + ptr[i - 1];
            // Each instruction is an opcode string at b, its token count n at b+1, then its
            // arguments; advancing by n jumps to the next opcode, so a wrong n misaligns every
            // later instruction on the page.
            for (j = ptr[i], b = c; b < j; b = b + n)
            {
               w = (string)PAGE[b - 1];
               n = (int)PAGE[b + 1 - 1];
               // Argument slots are 1-based like b; every PAGE access below subtracts 1 to reach
               // the 0-based ArrayList.
               m = b + 2;
               r = b + 3;
               s = b + 4;
               v = b + 5;
               x = b + 6;
               y = b + 7;

               // This is the code that handles all operators in EXECUTE

               string op = w;
               if (op == "%%")
               {
                  comment((string)PAGE[m - 1]);
                  continue;
               }

               if (op == "setbbx")
               {
                  setmediabox((double[])PAGE[m - 1]);
                  continue;
               }

               if (op == "sethtmparser")
               {
                  sethtmparser((bool)PAGE[m - 1]);
                  continue;
               }

               if (op == "bitmap")
               {
                  bitmap((Bitmap)PAGE[m - 1], (string)PAGE[r - 1], (string)PAGE[s - 1], (double[])PAGE[v - 1], (bool)PAGE[x - 1]);
                  continue;
               }

               if (op == "circle")
               {
                  circle((double)PAGE[m - 1], (double)PAGE[r - 1], (double)PAGE[s - 1]);
                  continue;
               }

               if (op == "closepath")
               {
                  closepath();
                  continue;
               }

               if (op == "cshow")
               {
                  cshow((string)PAGE[m - 1]);
                  continue;
               }

               if (op == "curveto")
               {
                  curveto((double[])PAGE[m - 1]);
                  continue;
               }

               if (op == "endseries")
               {
                  endseries();
                  continue;
               }

               if (op == "grestore")
               {
                  grestore();
                  continue;
               }

               if (op == "gsave")
               {
                  gsave();
                  continue;
               }

               if (op == "hGrid")
               {
                  hGrid((double[])PAGE[m - 1], (double)PAGE[r - 1], (double)PAGE[s - 1]);
                  continue;
               }

               if (op == "initpage")
               {
                  initpage((int)PAGE[m - 1], (string)PAGE[r - 1], i);
                  continue;
               }

               if (op == "javaprologue")
               {
                  javaprologue((string[])PAGE[m - 1]);
                  continue;
               }

               if (op == "L" || op == "lineto")
               {
                  L((double[])PAGE[m - 1]);
                  continue;
               }

               if (op == "logseries")
               {
                  logseries((bool)PAGE[m - 1]);
                  continue;
               }

               if (op == "multibox")
               {
                  multibox((string)PAGE[m - 1], (int)PAGE[r - 1], (double[,])PAGE[s - 1]);
                  continue;
               }

               if (op == "newpath")
               {
                  newpath();
                  continue;
               }

               if (op == "pshow")
               {
                  pshow((string)PAGE[m - 1], (double)PAGE[r - 1], (int)PAGE[s - 1], (double)PAGE[v - 1]);
                  continue;
               }

               if (op == "ptxt")
               {
                  ptxt((string[])PAGE[m - 1], (double[,])PAGE[r - 1], (double)PAGE[s - 1], (int)PAGE[v - 1], (double)PAGE[x - 1]);
                  continue;
               }

               if (op == "pB")
               {
                  pB((double[,])PAGE[m - 1]);
                  continue;
               }

               if (op == "pL")
               {
                  pL((double[,])PAGE[m - 1]);
                  continue;
               }

               if (op == "pM")
               {
                  pM((double[,])PAGE[m - 1]);
                  continue;
               }

               if (op == "pT")
               {
                  pT((double[,])PAGE[m - 1]);
                  continue;
               }

               if (op == "pTile")
               {
                  pTile((double[,])PAGE[m - 1]);
                  continue;
               }

               if (op == "rotate")
               {
                  rotate((double)PAGE[m - 1]);
                  continue;
               }

               if (op == "rL" || op == "rlineto")
               {
                  rL((double[])PAGE[m - 1]);
                  continue;
               }

               if (op == "rshow")
               {
                  rshow((string)PAGE[m - 1]);
                  continue;
               }

               if (op == "rM" || op == "rmoveto")
               {
                  rM((double[])PAGE[m - 1]);
                  continue;
               }

               if (op == "scale")
               {
                  scale((double[])PAGE[m - 1]);
                  continue;
               }

               if (op == "setbackground")
               {
                  setbackground((int)PAGE[m - 1], (Color)PAGE[r - 1]);
                  continue;
               }

               if (op == "setcliprect")
               {
                  setcliprect((double[])PAGE[m - 1]);
                  continue;
               }

               if (op == "setclipoff")
               {
                  setclipoff();
                  continue;
               }

               if (op == "setcolour")
               {
                  setcolour((Color)PAGE[m - 1]);
                  continue;
               }

               if (op == "setcrisp")
               {
                  setcrisp((bool)PAGE[m - 1]);
                  continue;
               }

               if (op == "setsquare")
               {
                  setsquare((bool)PAGE[m - 1]);
                  continue;
               }

               if (op == "seteffect")
               {
                  seteffect((int[])PAGE[m - 1]);
                  continue;
               }

               if (op == "setlinestyle")
               {
                  setlinestyle((int)PAGE[m - 1]);
                  continue;
               }

               if (op == "setlinewidth")
               {
                  setlinewidth((double)PAGE[m - 1]);
                  continue;
               }

               if (op == "setmarker")
               {
                  setmarker((int)PAGE[m - 1], (bool)PAGE[r - 1]);
                  continue;
               }

               if (op == "setpattern")
               {
                  setpattern((int)PAGE[m - 1]);
                  continue;
               }

               if (op == "setseries")
               {
                  setseries((string)PAGE[m - 1], (int)PAGE[r - 1], (int)PAGE[s - 1], (int)PAGE[v - 1], (int)PAGE[x - 1]);
                  continue;
               }

               if (op == "setpencolour")
               {
                  setpencolour((Color)PAGE[m - 1]);
                  continue;
               }

               if (op == "setshadow")
               {
                  setshadow((double)PAGE[m - 1], (double)PAGE[r - 1], (double)PAGE[s - 1]);
                  continue;
               }

               if (op == "settext")
               {
                  settext((Color)PAGE[m - 1], (double)PAGE[r - 1], (int)PAGE[s - 1]);
                  continue;
               }

               if (op == "shade")
               {
                  shade();
                  continue;
               }

               if (op == "show")
               {
                  show((string)PAGE[m - 1]);
                  continue;
               }

               if (op == "showpage")
               {
                  showpage();
                  continue;
               }

               if (op == "show3D")
               {
                  show3D((string)PAGE[m - 1], (int)PAGE[r - 1], (double)PAGE[s - 1], (double)PAGE[v - 1], (double)PAGE[x - 1]);
                  continue;
               }

               if (op == "stroke")
               {
                  stroke();
                  continue;
               }

               if (op == "translate")
               {
                  translate((double[])PAGE[m - 1]);
                  continue;
               }

               if (op == "understone")
               {
                  understone((string)PAGE[m - 1], (int)PAGE[r - 1], (double[])PAGE[s - 1]);
                  continue;
               }

               if (op == "vshow")
               {
                  vshow((string)PAGE[m - 1], (double)PAGE[r - 1], (int)PAGE[s - 1], (double)PAGE[v - 1]);
                  continue;
               }

               if (op == "vGrid")
               {
                  vGrid((double[])PAGE[m - 1], (double)PAGE[r - 1], (double)PAGE[s - 1]);
                  continue;
               }

               if (op == "wedge")
               {
                  wedge((double)PAGE[m - 1], (double)PAGE[r - 1], (double)PAGE[s - 1], (double)PAGE[v - 1], (double)PAGE[x - 1], (bool)PAGE[y - 1]);
                  continue;
               }

               if (op == "Box")
               {
                  Box((double[])PAGE[m - 1]);
                  continue;
               }

               if (op == "Flowbox")
               {
                  Flowbox((double[])PAGE[m - 1], (double)PAGE[r - 1], (bool)PAGE[s - 1]);
                  continue;
               }

               if (op == "M" || op == "moveto")
               {
                  M((double[])PAGE[m - 1]);
                  continue;
               }

               if (op == "HTMClear")
               {
                  HTMClear();
                  continue;
               }

               if (op == "HTMWidth")
               {
                  HTMWidth((string)PAGE[m - 1]);
                  continue;
               }

               if (op == "HTMAlign")
               {
                  HTMAlign((double)PAGE[m - 1]);
                  continue;
               }

               // Unknown opcodes are logged and skipped using their own token count, so the page
               // trace carries on.
               Log("*** ExecutePS found an unknown token {" + w + "} with token counter = " + n);
            }
         }

         trailer();
      }

      private string ExecutePath(double scale, string minipath)
      {
         // This subroutine handles the insides of curly-brace-wrapped parameters
         // These are typically {M <xy> L <xy>... <xy> ms} etc with data stored in
         // user-space. Note that matters are always left in a condition where
         // the path has been finished.
         int j;
         bool closed;
         double[] odata;
         string op, pdata, result;

         // Strip the braces
         minipath = SharpArrays.Without(minipath, "{}");
         // Add a leading and trailing blank as a shield
         minipath = " " + minipath + " ";

         // Collapse runs of blanks
         minipath = ExecutePath_d1(minipath);

         // Split into tokens at each blank followed by a letter
         bool[] mask = SharpArrays.And(SharpArrays.EQ(minipath, ' '), SharpArrays.Rotate(1, SharpArrays.MemberOf(uc(minipath), "ABCDEFGHIJKLMNOPQRSTUVWXYZ")));
         string[] tkns = SharpArrays.PartitionedEnclose(mask, minipath);

         result = "";
         closed = false;

         foreach (string token in tkns)
         {
            // first separate the operator from the numbers that follow it
            j = SharpArrays.IndexOf(SharpArrays.MemberOf(token, " 1234567890-."), 1);
            op = SharpArrays.Take(j - 1, token);
            pdata = SharpArrays.Drop(j - 1, token);
            odata = SharpArrays.Times(scale, SharpArrays.FixInput(pdata));

            op = SharpArrays.Without(op, ' ');
            // A trailing blank is appended so the opcode comparisons below match whole names only.
            op = op + ' ';

            string opcode = op;
            if (opcode == "m " || opcode == "rM ")
            {
               result = result + path_rM(odata);
               continue;
            }

            if (opcode == "l " || opcode == "rL ")
            {
               // Consumes coordinates in pairs; a trailing odd value is dropped silently.
               while (1 < odata.Length)
               {
                  result = result + path_rL(SharpArrays.Take(2, odata));
                  odata = SharpArrays.Drop(2, odata);
               }

               continue;
            }

            if (opcode == "h ")
            {
               result = result + path_rL(SharpArrays.Take(2, odata));
               continue;
            }

            if (opcode == "v ")
            {
               // Take(-2) keeps the last two values, the reverse end from the "h" case.
               result = result + path_rL(SharpArrays.Take(-2, odata));
               continue;
            }

            if (opcode == "c ")
            {
               // Consumes curves six values at a time; a trailing group of fewer than six is
               // dropped.
               while (5 < odata.Length)
               {
                  result = result + path_rC(SharpArrays.Take(6, odata));
                  odata = SharpArrays.Drop(6, odata);
               }

               continue;
            }

            if (opcode == "z " || opcode == "Z " || opcode == "closepath ")
            {
               result = result + path_rZ(odata);
               continue;
            }

            if (opcode == "S " || opcode == "stroke ")
            {
               result = result + path_stroke;
               closed = true;
               continue;
            }

            if (opcode == "F " || opcode == "fill ")
            {
               result = result + path_fill;
               closed = true;
               continue;
            }

            if (opcode == "B " || opcode == "shade ")
            {
               result = result + path_shade;
               closed = true;
               continue;
            }

            Log(" Token not handled - " + op);
         }

         // A path with no explicit stroke, fill or shade still ends with a stroke, so every
         // returned path is finished.
         if (!(closed))
         {
            // No codes exit gracefully with a stroke anyway
            result = result + path_stroke;
         }

         return result;
      }

      // The next entry treats all the rest in an eyeblink...

      private string ExecutePath_d1(string omega)
      {
         string result;
         // Removes the first blank of every double blank, so any run of blanks collapses to a
         // single one.
         result = SharpArrays.Compress(SharpArrays.Not(SharpArrays.Find("  ", omega)), omega);
         return result;
      }

      private string path_rC(double[] omega)
      {
         // Path curve to
         return " c " + SharpArrays.Format(omega);
      }

      private string path_rL(double[] omega)
      {
         // Path line to
         return " l " + SharpArrays.Format(omega);
      }

      private string path_rM(double[] omega)
      {
         // Path move to
         return " m " + SharpArrays.Format(omega);
      }

      private string path_rZ(double[] omega)
      {
         // Path ignore omega and close the curve...
         return " z ";
      }

      private void Flowbox(double[] xyxy, double radius, bool shadow)
      {
         Log("Flowbox       xyxy = " + SharpArrays.Format(xyxy) + "  radius = " + radius + "  shadow = " + bf(shadow));
      }

      private void HTMAlign(double align)
      {
         Log("HTMAlign   align = " + align);
         // Moves left by align times the accumulated width: align 0.5 centres, 1 right-aligns.
         double ts = -(align * _htmwidth);
         rM(SharpArrays.Join(ts, 0));
      }

      private void HTMClear()
      {
         _htmwidth = 0.0;
         Log("HTMClear");
      }

      private void HTMWidth(string txt)
      {
         Log("HTMWidth   txt to measure = \"" + txt + "\"");
         double[] extent = stringwidth(txt);
         double width = SharpArrays.First(extent);
         // it's the width of a string
         _htmwidth = _htmwidth + width;
      }

      private void InitGlobals()
      {
         cr = (char)13;
         lf = (char)10;

         // default values for vstub variables go here ...
         CTM = (double[,])(SharpArrays.Promote(SharpArrays.Reshape(new int[] { 3, 3 }, SharpArrays.Take(4, 1))));
         CPT = new double[2];
         PATH = "";
         CFCOL = Color.Black;
         CBCOL = Color.White;
         CSCOL = Color.White;
         COPAQ = 1.0;
         CSTYLE = 1;
         CFILL = 15;
         CMARK = 1;
         CWIDTH = 1.2;
         CEFFECT = new int[0];
         CCRISP = false;
         CROUND = true;
         GSTATE = new Stack();

         // Shadow coordinate adjustments and opacity ...
         SHADOW = new double[] { 6, -6, 0.5 };

         // vstub arrays that need to be reset per page ...
         _fid = new int[] { 1, 2, 3, 4 };
         _fminx = new int[] { 1, 2, 3, 4 };
         _fontname = new string[] { "Times New Roman", "Times New Roman", "Times New Roman", "Times New Roman" };
         _fontstyle = new int[] { 0, 1, 2, 3 };
         _fontdecor = new int[4];
         _fontps = new string[] { "Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic" };
         _mfids = new int[0];
         _metrics = new int[0][];
         _subset = new string[0];

         // more vstub defaults goes here ...
         _dashid = new int[0];
         _dashdef = new double[0][];
         _markid = new int[0];
         _markdef = new string[0];
         _nibid = new int[0];
         _nibdef = new string[0];
         _tileid = new int[0];
         _tileurl = new string[0];
         _bkmk = new string[0];
         _bkmklvl = new int[0];
         _bkmkopen = new bool[0];
         _bkmkpg = new int[0];
         _bkmkxyz = new string[0];

         // hintkeys and then all the rest
         _hintkey = new string[0];
         _hintrc = new int[0][];
         _hint = new string[0][];
         _hrefkey = new string[0];
         _hrefrc = new int[0][];
         _href = new string[0][];
         _tipkey = new string[0];
         _tiprc = new int[0][];
         _tip = new string[0][];

         _jskey = new string[0];
         _jsrc = new int[0][];
         _jsprp = new string[0][];
         _jsval = new string[0][];

         // the value of htmwidth used in HTMAlign and some
         _htmwidth = 0.0;

         _include = "";
         // client defined PostScript code

         // series record type data holder globals
         loc_record = false;
         loc_key = "(nochart)∘(noseries)";
         loc_inx = new int[0];
         loc_jid = "";
      }

      private void Init_log()
      {
         // no session data ...
      }

      private void L(double[] xy)
      {
         Log("L             xy = " + cf(xy));
      }

      private void Log(string stuff)
      {
         // Comments start at the margin, everything else is indented by one blank
         LOG.Append(SharpArrays.OrReduce(SharpArrays.MemberOf(SharpArrays.First(SharpArrays.Ravel(stuff)), SharpArrays.Ravel("/*"))) ? stuff + SharpArrays.Join(cr, lf) : " " + stuff + SharpArrays.Join(cr, lf));
      }

      private void M(double[] xy)
      {
         CPT = (double[])xy.Clone();
         Log("M             xy = " + cf(xy));
      }

      private string MakeTitle(string title)
      {
         int z;
         char[] titleChars = SharpArrays.Ravel(title);
         // Titles over 60 characters are cut to 54 plus " ... ", giving 59 characters.
         z = SharpArrays.Rows(titleChars);
         if (z > 60)
         {
            title = SharpArrays.Join(SharpArrays.Take(54, titleChars), " ... ");
         }

         return title;
      }

      private int[] Mix(int[] rgb, int pattern)
      {
         // pattern must be 1..7; it picks the white weight. Example: pattern 1 gives weight 18, so
         // AddWhite pulls the colour almost to white.
         return AddWhite(new double[] { 18, 6, 3, 2, 1.2, 0.5, 0.2 }[pattern - 1], rgb);
      }

      // Now the subroutines that do the actual work follow below

      public string PS(ArrayList PAGE)
      {
         string CR;

         // Set page attributes whether changing page size or using drawing state
         InitGlobals();
         Init_log();

         // results are accumulated in a LOG string
         LOG = new StringBuilder();

         // Set after InitGlobals but overwritten by CreateGlobals from the page data.
         title = "(untitled)";
         ExecutePS(PAGE);

         CR = LOG.ToString();
         // now clean the PS interpreter ready for the next page
         InitGlobals();
         Init_log();

         return CR;
      }

      /// <summary>
      /// Replaces each character at or above code point 128 with an 8-character HTML numeric
      /// reference "&amp;#x" + 4 lowercase hex digits + ";"; characters below 128 pass through.
      /// Example: "é" (233) becomes "&amp;#x00e9;". Code points above 0xFFFF cannot occur in a
      /// single char, so 4 digits always suffice.
      /// </summary>
      internal static string ToHex(string vec)
      {
         bool[] mask;
         int[] inx, rows;
         char[] codes;
         char[] chars = SharpArrays.Ravel(vec);

         // 1. Use characters below 128 unchanged
         mask = SharpArrays.GT(128, AE_ucs(chars));

         // 2. Find characters with higher codepoints
         inx = SharpArrays.Where(SharpArrays.Not(mask), chars.Length);

         // The whole trick takes time so if there are no
         // escapables just skip doing all the rest...
         if (!(SharpArrays.IsEmpty(inx)))
         {
            // 3. Encode the big ones to 4 digit hex numbers
            rows = AE_ucs(SharpArrays.Index(chars, inx));
            // Encode with four base-16 radices gives a 4-row digit matrix, one column per escaped
            // char; transposing and ravelling lists each char's 4 digits in order, and Plus 1
            // turns digits 0..15 into the 1-based indices the lookup expects.
            codes = SharpArrays.Index(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' }, SharpArrays.Plus(1, SharpArrays.Ravel(SharpArrays.Transpose(SharpArrays.Encode(new int[] { 0x10, 0x10, 0x10, 0x10 }, rows)))));

            // and amend the text to a string of the correct shape - make each escaped
            // glyph 8 characters long, starting with "&#x" and ending with ";"
            chars = SharpArrays.Compress(SharpArrays.Plus(1, SharpArrays.Times(7, SharpArrays.Not(mask))), chars);

            // and fix the scope marks - inx is where the old characters were
            inx = SharpArrays.Plus(inx, SharpArrays.SumScan(SharpArrays.Drop(-1, SharpArrays.Join(0, SharpArrays.Reshape(inx.Length, 7)))));
            // and now insert around them...
            VectorAmend(chars, inx, '&');
            VectorAmend(chars, SharpArrays.Plus(inx, 1), '#');
            VectorAmend(chars, SharpArrays.Plus(inx, 2), 'x');
            // Positions 3..6 after each start receive that character's 4 hex digits; codes is
            // ordered character by character to match this ravelled outer sum.
            VectorAmend(chars, SharpArrays.Ravel(OuterPlus(inx, new int[] { 3, 4, 5, 6 })), (char[])codes.Clone());
            VectorAmend(chars, SharpArrays.Plus(inx, 7), ';');
         }

         return SharpArrays.Format(chars);
      }

      private static int[] AE_ucs(char[] chars)
      {
         // convert to integer codepoints
         int[] result = new int[chars.Length];
         for (int i = 0; i < chars.Length; i++)
         {
            result[i] = (int)chars[i];
         }

         return result;
      }

      private static char VectorAmend(char[] target, int[] inx, char data)
      {
         for (int i = 0; i < inx.Length; i++)
         {
            target[inx[i] - 1] = @data;
         }

         return data;
      }

      private static int[,] OuterPlus(int[] larg, int[] rarg)
      {
         int[,] result = new int[larg.Length, rarg.Length];
         for (int i = 0; i < larg.Length; i++)
         {
            for (int j = 0; j < rarg.Length; j++)
            {
               result[i, j] = larg[i] + rarg[j];
            }
         }

         return result;
      }

      private static char[] VectorAmend(char[] target, int[] inx, char[] data)
      {
         for (int i = 0; i < inx.Length; i++)
         {
            target[inx[i] - 1] = data[i];
         }

         return data;
      }

      public string Version()
      {
         return "1.2";
      }

      private string bf(bool flag)
      {
         // Plus(1, flag) maps false to 1 and true to 2, then minus 1 gives the array index.
         return new String[] { "false", "true" }[SharpArrays.Plus(1, flag) - 1];
      }

      private void bitmap(Bitmap bmp, string file, string uri, double[] xyxy, bool photo)
      {
         Log("bitmap        (file uri bbx) = \"" + file + "\" \"" + uri + "\"  bbx = " + SharpArrays.Format(xyxy) + " photo = " + photo);
      }

      private string cf(double[] vec)
      {
         // rounds to 1 decimal place
         double[] rounded = SharpArrays.Times(0.1, SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, vec))));
         return SharpArrays.Format(rounded);
      }

      private void circle(double X, double Y, double R)
      {
         Log("circle        (x y radius) = " + SharpArrays.Format(new object[] { X, Y, R }));
      }

      private void closepath()
      {
         Log("closepath");
      }

      private void comment(string txt)
      {
         Log("//======== " + txt);
      }

      private void cshow(string txt)
      {
         Log("cshow         txt = \"" + txt + "\"");
      }

      private void curveto(double[] bez)
      {
         Log("curveto       bez = " + cf(bez));
      }

      private void endseries()
      {
         loc_record = false;
         loc_key = "(nochart)∘(noseries)";
         loc_inx = new int[0];
         Log("endseries");
      }

      private void grestore()
      {
         ArrayList local;
         // Pop throws InvalidOperationException when there has been no matching gsave.
         local = (ArrayList)GSTATE.Pop();
         // Restore order must match the push order in gsave index for index.
         CTM = (double[,])local[0 + 0];
         PATH = (string)local[0 + 1];
         CFCOL = (Color)local[0 + 2];
         CSTYLE = (int)local[0 + 3];
         CWIDTH = (double)local[0 + 4];
         CMARK = (int)local[0 + 5];
         CBCOL = (Color)local[0 + 6];
         CEFFECT = (int[])local[0 + 7];
         CCRISP = (bool)local[0 + 8];
         CFILL = (int)local[0 + 9];
         CSCOL = (Color)local[0 + 10];
         CROUND = (bool)local[0 + 11];
         Log("grestore");
      }

      private void gsave()
      {
         // gsave should copy everything to a stack for grestore
         ArrayList local;
         local = new ArrayList();
         // The twelve entries must stay in the order grestore reads them back.
         local.Add(CTM);
         local.Add(PATH);
         local.Add(CFCOL);
         local.Add(CSTYLE);
         local.Add(CWIDTH);
         local.Add(CMARK);
         local.Add(CBCOL);
         // CEFFECT is stored as a reference; seteffect assigns a fresh clone rather than editing
         // it, so the saved array stays intact.
         local.Add(CEFFECT);
         local.Add(CCRISP);
         local.Add(CFILL);
         local.Add(CSCOL);
         local.Add(CROUND);
         GSTATE.Push(local);
         Log("gsave");
      }

      private void hGrid(double[] grid, double x1, double x2)
      {
         Log("hGrid         grid = (" + SharpArrays.Format(SharpArrays.Ravel(grid)) + ")  (x1,x2) = " + SharpArrays.Format(SharpArrays.Join(x1, x2)));
      }

      private void header(int pages)
      {
         if (SharpArrays.IsEmpty(title))
         {
            Log("Header processed at " + SharpArrays.Format(SharpArrays.Take(5, SharpArrays.GetTimeStamp())));
         }
         else
         {
            Log("This is the header for " + title + " at " + SharpArrays.Format(SharpArrays.Take(5, SharpArrays.GetTimeStamp())));
         }

         Log("Boundingbox = " + SharpArrays.Format(bbx));

         // Show what diagnostic/trace/debug info we have to hand...
         if (!(SharpArrays.IsEmpty(_dashid)))
         {
            Log("There are " + _dashid.Length + " dash-repeats defined ... ");
            Log("  ids " + SharpArrays.Format(_dashid));
            Log(" defs " + SharpArrays.Format(_dashdef));
            Log(" Pens " + SharpArrays.Format((object[])_dashpen));
         }

         if (!(SharpArrays.IsEmpty(_markid)))
         {
            Log("There are " + _markid.Length + " markers defined ...");
            Log("   ids " + SharpArrays.Format(_markid));
            Log("  defs " + SharpArrays.Format(_markdef));
            Log("Images " + SharpArrays.Format((object[])_markimage));
         }

         if (!(SharpArrays.IsEmpty(_nibid)))
         {
            Log("There are " + _nibid.Length + " effects defined ...");
            Log("  ids " + SharpArrays.Format(_nibid));
            Log(" defs " + SharpArrays.Format(_nibdef));
         }

         if (!(SharpArrays.IsEmpty(_tileid)))
         {
            Log("There are " + _tileid.Length + " tiles defined ...");
            Log("    ids " + SharpArrays.Format(_tileid));
            Log("   defs " + SharpArrays.Format(_tileurl));
            Log("Brushes " + SharpArrays.Format((object[])_tilebrush));
         }

         if (!(SharpArrays.IsEmpty(_bkmk)))
         {
            Log(" - There are " + _bkmk.Length + " bookmarks defined!");
         }

         if (!(SharpArrays.IsEmpty(_hintkey)))
         {
            Log("Hint keys     " + SharpArrays.Format(SharpArrays.Ravel(_hintkey)));
            Log("Hint rc      " + SharpArrays.Enlist(JoinEach('(', JoinEach(FormatEach(_hintrc), ')'))));
            Log("Hints        " + SharpArrays.Enlist(JoinEach('(', JoinEach(FormatEach(_hint), ')'))));
         }

         if (!(SharpArrays.IsEmpty(_tipkey)))
         {
            Log("Tip keys     " + SharpArrays.Format(SharpArrays.Ravel(_tipkey)));
            Log("Tip rc       " + SharpArrays.Enlist(JoinEach('(', JoinEach(FormatEach(_tiprc), ')'))));
            Log("Tips         " + SharpArrays.Enlist(JoinEach('(', JoinEach(FormatEach(_tip), ')'))));
         }

         if (!(SharpArrays.IsEmpty(_hrefkey)))
         {
            Log("Href keys    " + SharpArrays.Format(SharpArrays.Ravel(_hrefkey)));
            Log("Href rc      " + SharpArrays.Enlist(JoinEach('(', JoinEach(FormatEach(_hrefrc), ')'))));
            Log("Hrefs        " + SharpArrays.Enlist(JoinEach('(', JoinEach(FormatEach(_href), ')'))));
         }

         if (!(SharpArrays.IsEmpty(_jskey)))
         {
            Log("JS keys      " + SharpArrays.Format(SharpArrays.Ravel(_jskey)));
            Log("JS rc        " + SharpArrays.Enlist(JoinEach('(', JoinEach(FormatEach(_jsrc), ')'))));
            Log("Props        " + SharpArrays.Enlist(JoinEach('(', JoinEach(FormatEach(_jsprp), ')'))));
            Log("Values       " + SharpArrays.Enlist(JoinEach('(', JoinEach(FormatEach(_jsval), ')'))));
         }

         if (!(SharpArrays.IsEmpty(_include)))
         {
            Log("Included code=" + SharpArrays.Format(_include));
         }

         if (!(SharpArrays.IsEmpty(_mfids)))
         {
            Log("There are " + _mfids.Length + " sets of font metrics held for fonts " + SharpArrays.Format(_mfids));
         }
      }

      private string[] FormatEach(int[][] myrarg)
      {
         string[] result;
         result = new string[myrarg.Length];
         for (int j = 0; j < myrarg.Length; j++)
         {
            result[j] = SharpArrays.Format(myrarg[j]);
         }

         return result;
      }

      private string[] JoinEach(string[] mylarg, char myrarg)
      {
         string[] temp0;
         int j, l;
         temp0 = new string[mylarg.Length];
         for (j = 0, l = mylarg.Length; j < l; j++)
         {
            temp0[j] = SharpArrays.Join(mylarg[j], myrarg);
         }

         return temp0;
      }

      private string[] JoinEach(char mylarg, string[] myrarg)
      {
         string[] temp0;
         int j, l;
         temp0 = new string[myrarg.Length];
         for (j = 0, l = myrarg.Length; j < l; j++)
         {
            temp0[j] = SharpArrays.Join(mylarg, myrarg[j]);
         }

         return temp0;
      }

      private string[] FormatEach(string[][] myrarg)
      {
         string[] result;
         result = new string[myrarg.Length];
         for (int j = 0; j < myrarg.Length; j++)
         {
            result[j] = SharpArrays.Format(myrarg[j]);
         }

         return result;
      }

      private void initpage(int type, string tv, int pgno)
      {
         string[] temp;
         Log("initpage      title = \"" + title + "\"  pgno = " + pgno + "        =============== page initialisation ==============");

         //____________________________________________________________________________________
         // Show bookmarks that start on this page
         temp = SharpArrays.Compress(SharpArrays.EQ(_bkmkpg, pgno), _bkmk);
         if (!(SharpArrays.IsEmpty(temp)))
         {
            Log(" - Bookmarks are ..." + SharpArrays.Enlist(JoinEach(' ', temp)));
         }
      }

      private void javaprologue(string[] script)
      {
         Log("javaprologue ... elided ...");
      }

      private void lineto(double[] xy)
      {
         L(xy);
      }

      private void logseries(bool flag)
      {
         Log("logseries     flag = " + bf(flag));
      }

      private double[] measure(string txt)
      {
         // Fixed width and height; measure never looks at the text, so HTMWidth adds the same
         // width for every string.
         return new double[] { 2.670, 0 };
      }

      private void metafile(string VEC)
      {
         Log("metafile      filename = " + VEC);
      }

      private void moveto(double[] xy)
      {
         M(xy);
      }

      private void multibox(string key, int objtype, double[,] bbox)
      {
         Log("multibox      Key = \"" + key + "\"   Boxes = " + SharpArrays.Rows(bbox));
      }

      private void newpath()
      {
         Log("newpath");
      }

      private void pB(double[,] xyxy)
      {
         Assert("Wrong shape in pB data", 4 == SharpArrays.Cols(xyxy));
         Log("pB            Shape = " + SharpArrays.Format(SharpArrays.Shape(xyxy)) + "  Value = " + cf(SharpArrays.Ravel(xyxy)));
      }

      private void pL(double[,] xym)
      {
         Assert("Wrong shape in pL data (should be 2-col matrix)", 2 == SharpArrays.Cols(xym));
         Log("pL            Shape = " + SharpArrays.Format(SharpArrays.Shape(xym)) + "  Value = " + cf(SharpArrays.Ravel(xym)));
      }

      private void pM(double[,] sxy)
      {
         Assert("Wrong shape in pM data", 3 == SharpArrays.Cols(sxy));
         Log("pM            Shape = " + SharpArrays.Format(SharpArrays.Shape(sxy)) + "  Values = " + cf(SharpArrays.Ravel(sxy)));
      }

      private void pT(double[,] xyxy)
      {
         Assert("Wrong shape in pT data", 4 == SharpArrays.Cols(xyxy));
         Log("pT            Shape = " + SharpArrays.Format(SharpArrays.Shape(xyxy)) + "  Values = " + cf(SharpArrays.Ravel(xyxy)));
      }

      private void pTile(double[,] mat)
      {
         Assert("Wrong shape in pTile data", 8 == SharpArrays.Cols(mat));
         Log("pTile         Shape = " + SharpArrays.Format(SharpArrays.Shape(mat)) + "  Values = " + cf(SharpArrays.Ravel(mat)));
      }

      private void pshow(string txt, double align, int blk, double fs)
      {
         Log("pshow         txt = \"" + txt + "\"  (align blk fs) = " + SharpArrays.Format(new object[] { align, blk, fs }));
      }

      private void ptxt(string[] txt, double[,] xy, double align, int blk, double fs)
      {
         Assert("Wrong shape in ptxt data", 2 == SharpArrays.Rank(xy) && 2 == SharpArrays.Cols(xy));

         if (!(SharpArrays.IsEmpty(txt)))
         {
            // Each text is wrapped as "text", and the final comma and closing quote from the join
            // are dropped before one closing quote is added.
            Log("ptxt          Count = " + SharpArrays.Rows(xy) + "  align = " + align + "  blk = " + blk + "  fs = " + fs + "  text = " + SharpArrays.Drop(-2, SharpArrays.Enlist(JoinEach('"', JoinEach(txt, new string[] { "\"," })))) + '"');
         }
         else
         {
            Log("ptxt          Count = 0   // Empty text string!");
         }
      }

      private string[] JoinEach(string[] mylarg, string[] myrarg)
      {
         string[] result;
         int j, l;
         int larg, rarg;
         larg = mylarg.Length;
         rarg = myrarg.Length;
         // An empty side yields an empty result; otherwise the shorter side repeats cyclically, so
         // a single suffix is joined to every element.
         if (larg == 0 || rarg == 0)
         {
            return new string[0];
         }

         l = larg > rarg ? larg : rarg;
         result = new string[l];
         for (j = 0; j < l; j++)
         {
            result[j] = SharpArrays.Join(mylarg[j % larg], myrarg[j % rarg]);
         }

         return result;
      }

      private void rL(double[] xy)
      {
         Log("rL            xy = " + cf(xy));
      }

      private void rM(double[] xy)
      {
         Log("rM            xy = " + cf(xy));
      }

      private void rlineto(double[] xy)
      {
         rL(xy);
      }

      private void rmoveto(double[] xy)
      {
         CPT = SharpArrays.Plus(CPT, xy);
         Log(SharpArrays.Format(new object[] { "rmoveto", xy }));
      }

      private void rotate(double X)
      {
         Log("rotate        Angle = " + X);
      }

      private void rshow(string TXT)
      {
         Log("rshow         txt = \"" + TXT + "\"");
      }

      private void scale(double[] xy)
      {
         Log("scale         (x,y) = " + SharpArrays.Format(xy));
      }

      private void setbackground(int pat, Color colour)
      {
         CBCOL = colour;
         Log("setbackground Pattern = " + pat + "  Color = " + ColorTranslator.ToHtml(CBCOL));
      }

      private void setclipoff()
      {
         Log("setclipoff");
      }

      private void setcliprect(double[] xyxy)
      {
         Assert("Wrong shape in setcliprect data", 4 == xyxy.Length);
         Log("setcliprect   xyxy = " + cf(xyxy));
      }

      private void setcolour(Color clr)
      {
         int r = clr.A;
         // Opacity comes from the alpha channel: alpha 128 gives about 0.5.
         COPAQ = SharpArrays.Divide(r, 255);
         CFCOL = clr;
         Log("setcolour     Color = " + ColorTranslator.ToHtml(CFCOL) + "  Opacity = " + COPAQ);
      }

      private void setcrisp(bool iscrisp)
      {
         CCRISP = iscrisp;
         Log("setcrisp      " + bf(CCRISP));
      }

      private void seteffect(int[] ids)
      {
         CEFFECT = (int[])ids.Clone();
         Log("seteffect     Effect(s) = " + SharpArrays.Format(CEFFECT));
      }

      private void sethtmparser(bool sw)
      {
         Log("sethtmparser  new state = " + sw);
      }

      private void setlinestyle(int style)
      {
         CSTYLE = style;
         Log("setlinestyle  Style = " + CSTYLE);
      }

      private void setlinewidth(double width)
      {
         // The width is scaled by the larger of the two diagonal CTM entries, so a scale of 2
         // turns width 1.2 into 2.4.
         double scale = SharpArrays.Max(CTM[0, 0], CTM[1, 1]);
         CWIDTH = width * scale;
         Log("setlinewidth  Width = " + sfmt(3, width) + "  // scaled to " + sfmt(3, CWIDTH));
      }

      private void setmarker(int type, bool halo)
      {
         int loc;
         string def;

         CMARK = type;

         // Ids below 22 are built-in markers and are not looked up in _markid.
         if (type < 22)
         {
            Log("setmarker     Marker id = " + CMARK + "  Halo = " + bf(halo));
         }
         else
         {
            // IndexOf is 1-based and returns one past the end when the id is absent, which is
            // treated as an invisible marker.
            loc = SharpArrays.IndexOf(_markid, CMARK);
            if (loc > SharpArrays.Rows(_markid))
            {
               Log("setmarker     Marker id = " + CMARK + ": Invisible");
            }
            else
            {
               def = _markdef[loc - 1];

               // A definition beginning with "{" is a path; it is expanded with scale 1 and logged
               // too.
               if ('{' == SharpArrays.First(def))
               {
                  Log("setmarker     Marker id = " + CMARK + "  Vector = " + def);
                  Log("// -------- Marker expands to ...");
                  Log(ExecutePath(1, def));
               }
               else if (SharpArrays.MemberOf(',', def) && SharpArrays.Not(SharpArrays.MemberOf('=', def)))
               {
                  Log("setmarker     Marker id = " + CMARK + "  Text = " + def);
               }
               else
               {
                  Log("setmarker     Marker id = " + CMARK + "  Icon = " + def);
               }
            }
         }
      }

      private void setmediabox(double[] bbx)
      {
         Log("setbbx        new papersize = " + SharpArrays.Format(SharpArrays.Drop(2, bbx)));
      }

      private void setpattern(int patn)
      {
         // Negative pattern ids are clamped to 0.
         CFILL = SharpArrays.Max(0, patn);
         Log("setpattern    id = " + CFILL);
      }

      private void setpencolour(Color clr)
      {
         int r;

         CSCOL = clr;
         r = clr.A;
         COPAQ = SharpArrays.Divide(r, 255);
         CFCOL = clr;
         Log("setpencolour  Color = " + ColorTranslator.ToHtml(CFCOL) + "  Opacity = " + COPAQ);
      }

      private void setseries(string key, int type, int shape, int lineflag, int markerflag)
      {
         loc_record = true;
         Log("setseries     (key type shape lines markers) = " + key + ' ' + type + ' ' + shape + ' ' + SharpArrays.Format(new object[] { lineflag, markerflag }));
      }

      private void setshadow(double x, double y, double opaq)
      {
         // Positions are 1-based; only the offsets change here, and the opacity changes only when
         // opaq is zero or more.
         VectorAmend(SHADOW, new int[] { 1, 2 }, SharpArrays.Join(x, y));
         if (opaq >= 0)
         {
            SHADOW[2] = opaq;
         }

         Log("setshadow     (ofsx,ofsy,opacity) = " + cf(SHADOW));
      }

      private static double[] VectorAmend(double[] target, int[] inx, double[] data)
      {
         for (int i = 0; i < inx.Length; i++)
         {
            target[inx[i] - 1] = data[i];
         }

         return data;
      }

      private void setsquare(bool issquare)
      {
         CROUND = !issquare;
         Log("setsquare     " + bf(issquare));
      }

      private void settext(Color clr, double fsz, int fid)
      {
         int loc, fstyle, fdecor;
         string fname;

         // first actually find the font
         loc = SharpArrays.IndexOf(_fid, fid);
         fname = _fontname[loc - 1];
         fstyle = _fontstyle[loc - 1];
         fdecor = _fontdecor[loc - 1];

         Log("settext       (clr,fs,fid) = " + ColorTranslator.ToHtml(clr) + ' ' + SharpArrays.Format(new object[] { fsz, fid }) + "  Fontname = " + fname + "  FStyle = " + fstyle + "  FDecor = " + fdecor);
      }

      private string sfmt(int ndigits, double num)
      {
         double tscale;
         string result;
         if (num == 0)
         {
            result = "0";
         }
         else
         {
            // Rounds to ndigits significant figures. Example: 1234.5 with 3 digits uses tscale 10
            // and gives 1230.
            tscale = SharpArrays.Power(10, SharpArrays.Floor(1 + SharpArrays.Logarithm(10, SharpArrays.Magnitude(num))) - ndigits);
            result = (tscale * SharpArrays.Floor(0.5 + SharpArrays.Divide(num, tscale))).ToString();
         }

         return result;
      }

      private void shade()
      {
         Log("shade");
      }

      private void show(string TXT)
      {
         Log("show          txt = \"" + TXT + "\"");
      }

      private void show3D(string txt, int va, double ha, double rtn, double fs)
      {
         Log("show3D        txt = \"" + ToHex(txt) + "\"  (va ha rtn fs) = " + SharpArrays.Format(new object[] { va, ha, rtn, fs }));
      }

      private void showpage()
      {
         // Saved graphics states do not carry across pages.
         GSTATE.Clear();
         Log("showpage" + SharpArrays.Join(cr, lf));
      }

      private double[] stringwidth(string txt)
      {
         // The vstub doesn't have a pseudo-page context to supply metrics
         return SharpArrays.Take(2, SharpArrays.Take(1, measure(txt)));
      }

      private void stroke()
      {
         Log("stroke");
      }

      private void trailer()
      {
         if (!(SharpArrays.IsEmpty(_backend)))
         {
            Log("Trailer code = " + SharpArrays.Format(_backend));
         }

         Log("This is the EOJ code at " + SharpArrays.Format(SharpArrays.Take(5, SharpArrays.GetTimeStamp())));
      }

      private void translate(double[] xy)
      {
         double[,] translation;

         // Builds a 3x3 identity with the last row replaced by x, y, 1, then premultiplies the CTM
         // by it.
         translation = SharpArrays.Reshape(new int[] { 3, 3 }, SharpArrays.Plus(SharpArrays.Reshape(9, SharpArrays.Take(4, 1)), SharpArrays.Take(9, SharpArrays.Take(-8, xy))));
         CTM = SharpArrays.SumTimes(translation, CTM);
         Log("translate     (x,y) = " + cf(xy));
      }

      private string uc(string v)
      {
         // Upper case
         return v.ToUpper();
      }

      private void understone(string key, int objtype, double[] bbox)
      {
         Log("understone    Key = \"" + key + "\"  objtype = " + objtype + "  bbox = " + cf(bbox));
      }

      private void vGrid(double[] grid, double y1, double y2)
      {
         Log("vGrid         Grid = (" + SharpArrays.Format(SharpArrays.Ravel(grid)) + ")  (y1,y2) = " + SharpArrays.Format(new object[] { y1, y2 }));
      }

      private void vshow(string txt, double align, int blk, double fs)
      {
         Log("vshow         txt = \"" + ToHex(txt) + "\"  (align blk fs) = " + SharpArrays.Format(new object[] { align, blk, fs }));
      }

      public vstub()
      {
         // makes all the globals etc available...
         InitGlobals();
      }

      private void wedge(double x, double y, double r, double from, double to, bool edgeflag)
      {
         Log("wedge         (x y r from to edgeflag) = " + SharpArrays.Format(new object[] { x, y, r, from, to, edgeflag }));
      }

      private int[] _ordinal(char[] chars)
      {
         int[] result = new int[chars.Length];
         for (int i = 0; i < chars.Length; i++)
         {
            result[i] = chars[i];
         }

         return result;
      }
   }
}
