/*
 * Turns a list of drawing commands into the text of a PDF document. PS resets all state, Init
 * creates the output buffers, and ExecutePS reads the shared font, dash, marker, tile, bookmark
 * and link tables from fixed slots of the list. It then writes the header objects (info, fonts,
 * catalog, outlines, page tree) and sends each command token to a method. Those methods append PDF
 * content operators to the current page stream, which showpage wraps into a page object with its
 * resources. Annotation objects (links, shadings, images) are only recorded while pages are drawn
 * and are written by trailer before the xref table. Object numbers are predicted from XREF.Length
 * before the objects exist, so the order in which catobj is called must not change.
 */
using System;
using Microsoft.Win32;
using System.Collections;
using System.Drawing;
using System.Text;


namespace Garvirel {
class pdf
{
 char   cr     = '\x0D';
 char   lf     = '\x0A';
 /// <summary>
 /// Comma-separated font names that must not be embedded; NoEmbed compares them upper-cased with
 /// spaces removed, and a fixed list of standard families is always added.
 /// </summary>
 string _noembed;
 /// <summary>
 /// When true, each page stream is Flate-compressed and ASCII85-encoded, and comment() writes
 /// nothing into the page.
 /// </summary>
 bool   _deflate;
 /// <summary>
 /// Held already wrapped in parentheses, as MakeInfo writes it straight into the info dictionary as
 /// a PDF literal string; SetCreator adds the parentheses.
 /// </summary>
 string _creator;
 string _producer;

 /// <summary>
 /// The whole output document; catobj records PDF.Length as each object's offset before appending
 /// it, so the xref offsets count characters of this builder.
 /// </summary>
 StringBuilder PDF;           

 /// <summary>
 /// Operators for the page being drawn; showpage takes its text, wraps it as a stream object and
 /// starts a new empty builder.
 /// </summary>
 StringBuilder thispg;  // page stream
 /// <summary>
 /// Underline and strike-through lines for the open text block; CloseText appends them after ET
 /// because path painting is not allowed inside a PDF BT/ET text object.
 /// </summary>
 StringBuilder thisdec; // decorator stream

 /// <summary>
 /// Registry value names of installed TrueType fonts; an empty array makes MakeFonts write
 /// descriptors without embedded font files.
 /// </summary>
 string [] _InstalledFonts;

 double [,] CTM    = (double[,])(new double[,]{{1,0,0},{0,1,0},{0,0,1}}).Clone();
 /// <summary>
 /// Current point in user units, moved by M, L, rL, rM, the curve methods and the text show
 /// methods.
 /// </summary>
 double [ ] CPT    = {0,0};
 /// <summary>
 /// Path operators gathered since the last newpath or paint; stroke, fill and shade paint this text
 /// and then clear it.
 /// </summary>
 string     PATH   = "";
 /// <summary>
 /// Line style number; styles 0 and 6 make stroke and pT draw nothing.
 /// </summary>
 int        CSTYLE = 1;
 /// <summary>
 /// Width last written with a w operator; setlinewidth writes only when this differs, and
 /// InvalidateColours sets -1 so the next width is always written.
 /// </summary>
 double     CWIDTH = 1.2;
 int        CMARK  = 1;
 int []     CEFFECT= new int[0];
 bool       CCRISP = false;
 bool       CROUND = true;
 /// <summary>
 /// Fill pattern code read by catclr case 1 and catshading; at 15 the fill colour is used
 /// unchanged.
 /// </summary>
 int	      CFILL  = 15;
 double	    COPAQ  = 1.0;
 /// <summary>
 /// Stack of ArrayLists pushed by gsave and popped by grestore; showpage clears it so unmatched
 /// saves do not reach the next page.
 /// </summary>
 Stack      GSTATE = new Stack();
 /// <summary>
 /// Shadow x offset, y offset and opacity used by Flowbox; setshadow replaces the offsets and, when
 /// not negative, the opacity.
 /// </summary>
 double []  SHADOW = {6,-6,0.5};
 /// <summary>
 /// Line cap and join operators written before each stroked path; setlinestyle and setsquare
 /// rebuild it.
 /// </summary>
 string     JC;

 /// <summary>
 /// Chooses the /PageMode entry in the catalog, and ShowOutlines also forces the outline objects to
 /// be written.
 /// </summary>
 PdfMode _pagemode;

 /// <summary>
 /// Sets the output options; PS calls InitGlobals again, so each conversion starts from the same
 /// drawing state.
 /// </summary>
 public pdf()
 {
  InitGlobals();

  _parseHTML  = true;
  _noembed    = "";
  _deflate    = true;
  _creator    = "(Garvirel Graphical Systems Ltd)";
  _producer   = "(Garvirel PDF Renderer)";
 }

 /// <summary>
 /// Resets drawing state and the per-document tables to defaults; CreateGlobals later replaces the
 /// tables from the command list.
 /// </summary>
 void InitGlobals()
 {
  cr                = '\x0D';
  lf                = '\x0A';
  
  CTM    = (double[,])(new double[,]{{1,0,0},{0,1,0},{0,0,1}}).Clone();
  CPT    = new double[2];
  PATH   = "";
  CFCOL  = Color.Black;
  CBCOL  = Color.White;
  CSCOL  = Color.White;
  COPAQ  = 1;
  CSTYLE = 1;
  CFILL  = 15;
  CMARK  = 1;
  CWIDTH = 1.2;
  CEFFECT= new int[0];
  CCRISP = false;
  CROUND = true;
  GSTATE = new Stack();
  SHADOW = new double[]{6,-6,0.5};
                            
  // Four default fonts with ids 1 to 4; a positive _fminx entry selects metrics from psb, zero
  // selects metrics from _metrics through _mfids.
  _fid     = new int[]      {1          ,2          ,3            ,4            };
  _fminx   = new int[]      {1          ,2          ,3            ,4            };
  _fontname= new string[]   {"Times New Roman","Times New Roman","Times New Roman","Times New Roman"};
  _fontstyle=new int[]      {0          ,1          ,2            ,3            };
  _fontdecor= new int[      4];
  _fontps  = new string[]   {"Times-Roman","Times-Bold","Times-Italic","Times-BoldItalic"};
  
  _mfids   = new int [0];
  _metrics = new int[0][];
  _subset  = new string[0];

  _dashid    = new int[0];
  _dashdef   = new double[0][];

  _markid    = new int[0];
  _markdef   = new string[0];

  _nibid     = new int[0];
  _nibdef    = new string[0];

  _tileid    = new int[0];
  _tileurl   = new string[0];

  _bkmk      = new string[0];
  _bkmklvl   = new int[0];
  _bkmkopen  = new bool[0];
  _bkmkpg    = new int[0];
  _bkmkxyz   = new string[0];

  _hintkey   = new string[0];
  _hintrc    = new int[0][];
  _hint      = new string[0][];
  _hrefkey   = new string[0];
  _hrefrc    = new int[0][];
  _href      = new string[0][];
  _tipkey    = new string[0];
  _tiprc     = new int[0][];
  _tip       = new string[0][];
  _jskey     = new string[0];
  _jsrc      = new int[0][];
  _jsprp     = new string[0][];
  _jsval     = new string[0][];

  _include   = "";
  
  loc_record = false;
  // Placeholder series key; FindMap reads loc_key only while loc_record is true, and endseries
  // restores this value.
  loc_key    = "(nochart)∘(noseries)";
  loc_inx    = new int[0];
  loc_jid    = "";   
  
  _htmwidth  = 0;
 }
 
 

 /// <summary>
 /// Creates the document buffers and per-page trackers; ExecutePS depends on PDF, XREF and the
 /// annotation counters it sets up.
 /// </summary>
 string Init(PdfMode mode)
 {
  title      = "(untitled)";
  
  _pagemode  = mode;

  PDF        = new StringBuilder();

  // Current font as {size, font id}: 8 points in font 1 until settext changes it.
  currfd       = new double[2]{8,1};
  tstate     = false;
  // All zeros means fill and shade derive the shading box from the numbers in PATH; understone
  // type 103 sets it for one paint.
  gradientbox= new double[4]{0,0,0,0};
  // Current marker as {kind, definition, halo}; mark draws nothing for "Invisible".
  currmarker = new object[3]{"Invisible","",0};
  supsub     = 0 ;
  pendingmove= false ;

  // XREF[i-1] is the character offset of object i, so 1+XREF.Length is the number the next catobj
  // call will give.
  XREF       = new int[0];
  anchorpage = new int[0];
  anchorname = new string[0];
  // Anchor boxes, one row of four numbers per anchor, kept parallel with anchorpage and
  // anchorname.
  anchorxy   = (int[,])(SharpArrays.Reshape(new int[]{0,4},0)).Clone();

  thispg      = new StringBuilder();
  thisdec     = new StringBuilder();

  fontres     = new int[0];
  rootnode    = 0;
  pageroot    = 0;
  currpg      = 0;

  // Default page box of 612 by 792 points; header replaces it with the document box taken from the
  // command list.
  defbbx       = new double[4]{0,0,612,792} ;
  pagebbx      = (double[])defbbx.Clone();
  defclr       = Color.Black ;

  JC           = "1 J 1 j ";
   
  // Reads the registry font list again on every conversion.
  InitFontset();

  return "PS-->PDF interpreter initialised";
 }

 void InitPage(int arg, int dum)
 {
  Log(SharpArrays.Format("InitPage"));
 }

 /// <summary>
 /// Reads the value names under the Fonts registry key, keeps those containing "(TrueType)" and
 /// sorts them by the value InitFontset_d3 gives each name.
 /// </summary>
 void InitFontset()
 {
	RegistryKey RK = Registry.LocalMachine
     .OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts",false);

  // Without the registry key the installed list is empty, and MakeFonts then embeds no font files.
  if(null==RK)
  {
	 _InstalledFonts=new string [0];
	 return;
  }
  String[] names=RK.GetValueNames();
	 // Compress keeps the names whose mask entry is true.
	 names=SharpArrays.Compress(InitFontset_d1Each(names),names);
  int[] cols=InitFontset_d3Each(names);
  // GradeUp gives the permutation that sorts the keys ascending, and Index reorders the names by
  // it.
  names=SharpArrays.Index(names,
SharpArrays.GradeUp(cols));

 	  _InstalledFonts=(string[])names.Clone();
 }

 /// <summary>
 /// True when "(TrueType)" occurs anywhere in the name: Find marks each match start and OrReduce
 /// tests for any mark.
 /// </summary>
 bool InitFontset_d1(string omega)
 {
  return SharpArrays.OrReduce(SharpArrays.Find("(TrueType)",omega));
 }

 bool[] InitFontset_d1Each(string[] names)
 {
  bool[] rv = new bool[names.Length];
  for(int i=0;i<names.Length;i++)
   rv[i] = InitFontset_d1(names[i]);
  return rv;
 }

 /// <summary>
 /// Sort key for a name, as SharpArrays.Rows reports it.
 /// </summary>
 int InitFontset_d3(string omega)
 {
  return SharpArrays.Rows(omega);
 }

 int[] InitFontset_d3Each(string[] names)
 {
  int[] rv = new int[names.Length];
  for(int i=0;i<names.Length;i++)
   rv[i] = InitFontset_d3(names[i]);
  return rv;
 }

 /// <summary>
 /// Public entry point: each call rebuilds the whole document from the command list, and all state
 /// lives in instance fields, so one instance runs one conversion at a time.
 /// </summary>
 public string PS(ArrayList PAGE, PdfMode mode)
 {
  InitGlobals();
  Init(mode);
  ExecutePS(PAGE);
  return PDF.ToString();
 }

 public void ParseHTML(bool flag)
 {
  _parseHTML = flag;
 }

 /// <summary>
 /// Flate-compresses the text and ASCII85-encodes the bytes so the result is printable; SafeInflate
 /// undoes both steps in reverse order.
 /// </summary>
 public static string SafeDeflate(string text)
 {
  return Compression.GetAscii85Encoding(Compression.Deflate(text),0);
 }

 public static string SafeInflate(string str)
 {
  return Compression.InflateString(Compression.GetAscii85UnEncoding(str));
 }

 /// <summary>
 /// Wraps the name in parentheses so MakeInfo can write it as a PDF literal string.
 /// </summary>
 public void SetCreator(string name)
 {
  _creator = "("+name+")";
 }

 public void SetDeflation(bool @switch)
 {
  _deflate = @switch;
 }

 public void SetNoEmbed(string list)
 {
  _noembed = list;
 }

 public void SetProducer(string name)
 {
  _producer = "("+name+")";
 }

 public string Version()
 {
  return "1.1";
 }

 /// <summary>
 /// After a Q the viewer's colours and width revert to their saved values, which the trackers
 /// cannot see; Transparent and -1 make the next catclr and setlinewidth write their operators
 /// again.
 /// </summary>
 void InvalidateColours()
 {
  SC    = Color.Transparent;
  FC    = Color.Transparent;
  CWIDTH= -1;
 }

 /// <summary>
 /// Slots 0 and 1 of PAGE hold the page count and page index vector read by ExecutePS; slots 2 to
 /// 43 hold the document tables copied here.
 /// </summary>
 void CreateGlobals(ArrayList PAGE)
 {
  bbx     = (double[])PAGE[2];
  title   = (string)PAGE[3];

        _fid = (int[])PAGE[4]; _fminx=(int[])PAGE[5];

  _fontname  = (string[])PAGE[6];
  _fontstyle = (int[])PAGE[7];
  _fontdecor = (int[])PAGE[8];
  _fontps    = (string[])PAGE[9];

  _dashid    = (int[])PAGE[10];
  _dashdef   = (double[][])PAGE[11];
  _dashpen   = (Pen[])PAGE[12];

  _markid    = (int[])PAGE[13];
  _markdef   = (string[])PAGE[14];
  _markimage = (Image[])PAGE[15];

  _nibid     = (int[])PAGE[16];
  _nibdef    = (string[])PAGE[17];

  _tileid    = (int[])PAGE[18];
  _tileurl   = (string[])PAGE[19];
  _tilebrush = (Brush[])PAGE[20];

  _bkmk      = (string[])PAGE[21];
  _bkmklvl   = (int[])PAGE[22];
  _bkmkopen  = (bool[])PAGE[23];
  _bkmkpg    = (int[])PAGE[24];
  _bkmkxyz   = (string[])PAGE[25];

  _hintkey   = (string[])PAGE[26];
  _hintrc    = (int[][])PAGE[27];
  // Array.Clone copies only the outer array, so the inner string arrays are still shared with the
  // command list.
  _hint      = (string[][])((string[][])PAGE[28]).Clone();
  _hrefkey   = (string[])PAGE[29];
  _hrefrc    = (int[][])PAGE[30];
  _href      = (string[][])((string[][])PAGE[31]).Clone();
  _tipkey    = (string[])PAGE[32];
  _tiprc     = (int[][])PAGE[33];
  _tip       = (string[][])((string[][])PAGE[34]).Clone();
  _jskey     = (string[])PAGE[35];
  _jsrc      = (int[][])PAGE[36];
  _jsprp     = (string[][])((string[][])PAGE[37]).Clone();
  _jsval     = (string[][])((string[][])PAGE[38]).Clone();  

  _include   =   (string)PAGE[39];
  _backend   =   (string)PAGE[40];

  _mfids     =   (int[])PAGE[41];
  _metrics   =   (int[][])PAGE[42];
  _subset    =   (string[])PAGE[43];
 }

 int CurrSize()
 {
  return PDF.Length;
 }

 /// <summary>
 /// Each command occupies n consecutive slots: its name, then n itself, then n-2 arguments; for
 /// example "circle" with X, Y, R takes five slots.
 /// </summary>
 void ExecutePS(ArrayList PAGE)
 {
  int            nc = (int)PAGE[0];       // Number of pages
  int []         vp = (int[])PAGE[1];     // Vector of entries in each page's principal list
  int            n;                       // Length of current list
  string         s;                       // current command
  int            p,q,pto,r,t,k,z,u,j;     // indexes into principal list
  CreateGlobals(PAGE);
  // Must run before any page, because it reserves the object numbers of the page tree and of every
  // page object.
  header(nc);
  for(int pn=1;pn<=nc;pn++)
  {
   // vp has nc+1 entries; with vp={50,80,120} page 1 reads 1-based slots 51 to 79 and page 2 reads
   // slots 81 to 119.
   p=1+vp[pn-1];pto=vp[pn];
   for(q=p;q<pto;q+=n)
   {
    s  =  (string)PAGE[q-1];
    // The slot count read here advances q to the next command, so a wrong count in the list shifts
    // every later command.
    n  =  (int)PAGE[q+1-1];
    r  =  q+2; t=q+3; k=q+4; z=q+5; u=q+6; j=q+7;
    // Argument slots are 1-based positions r, t, k, z, u, j, read back with PAGE[r-1] and so on.
    switch(s)
    {
     case "%%"              : comment((string)PAGE[r-1]);  continue;
     case "setbbx"          : setmediabox((double[])PAGE[r-1]); continue;
     case "sethtmparser"    : sethtmparser((bool)PAGE[r-1]) ; continue;
     case "bitmap"          : bitmap((Image)PAGE[r-1],(string)PAGE[t-1],(string)PAGE[k-1],(double[])PAGE[z-1],(bool)PAGE[u-1]); continue;
     case "circle"          : circle((double)PAGE[r-1],(double)PAGE[t-1],(double)PAGE[k-1]); continue;
     case "closepath"       : closepath(); continue;
     case "cshow"           : cshow((string)PAGE[r-1]); continue;
     case "curveto"         : curveto((double[])PAGE[r-1]); continue;
     case "endseries"       : endseries(); continue;
     case "grestore"        : grestore();  continue;
     case "gsave"           : gsave();     continue;
     case "hGrid"           : hGrid((double[])PAGE[r-1],(double)PAGE[t-1],(double)PAGE[k-1]); continue;
     case "initpage"        : initpage((int)PAGE[r-1],(string)PAGE[t-1],pn); continue;
     case "javaprologue"    : javaprologue((string[])PAGE[r-1]) ; continue;
     case "L"	              :
     case "lineto"	        : L((double[])PAGE[r-1]); continue;
     case "logseries"       : logseries((bool)PAGE[r-1]) ; continue;
     case "multibox"        : multibox((string)PAGE[r-1],(int)PAGE[t-1],(double[,])PAGE[k-1]); continue;
     case "newpath"	        : newpath(); continue;
     case "pshow"           : pshow((string)PAGE[r-1],(double)PAGE[t-1],(int)PAGE[k-1],(double)PAGE[z-1]); continue;
     case "ptxt"            : ptxt((string[])PAGE[r-1],(double[,])PAGE[t-1],(double)PAGE[k-1],(int)PAGE[z-1],(double)PAGE[u-1]); continue;
     case "pB"	            : pB((double[,])PAGE[r-1]); continue;
     case "pL"	            : pL((double[,])PAGE[r-1]); continue;
     case "pM"	            : pM((double[,])PAGE[r-1]); continue;
     case "pT"              : pT((double[,])PAGE[r-1]); continue;
     case "pTile"	        : pTile((double[,])PAGE[r-1]); continue;
     case "rotate"	        : rotate((double)PAGE[r-1]); continue;
     case "rL"	            :
     case "rlineto"	        : rL((double[])PAGE[r-1]); continue;
     case "rshow"           : rshow((string)PAGE[r-1]); continue;
     case "rM"	            :
     case "rmoveto"	        : rM((double[])PAGE[r-1]); continue;
     case "scale"	        : scale((double[])PAGE[r-1]); continue;
     case "setbackground"   : setbackground((int)PAGE[r-1],(Color)PAGE[t-1]); continue;
     case "setcliprect"     : setcliprect((double[])PAGE[r-1]); continue;
     case "setclipoff"      : setclipoff(); continue;
     case "setcolour"       : setcolour((Color)PAGE[r-1]); continue;
     case "setcrisp"        : setcrisp((bool)PAGE[r-1]); continue;
     case "setsquare"       : setsquare((bool)PAGE[r-1]); continue;
     case "seteffect"       : seteffect((int[])PAGE[r-1]); continue;
     case "setlinestyle"    : setlinestyle((int)PAGE[r-1]); continue;
     case "setlinewidth"    : setlinewidth((double)PAGE[r-1]); continue;
     case "setmarker"       : setmarker((int)PAGE[r-1],(bool)PAGE[t-1]); continue;
     case "setpattern"      : setpattern((int)PAGE[r-1]); continue;
     case "setseries"       : setseries((string)PAGE[r-1],(int)PAGE[t-1],(int)PAGE[k-1],(int)PAGE[z-1],(int)PAGE[u-1]); continue;
     case "setpencolour"    : setpencolour((Color)PAGE[r-1]); continue;
     case "setshadow"       : setshadow((double)PAGE[r-1],(double)PAGE[t-1],(double)PAGE[k-1]); continue;
     case "settext"         : settext((Color)PAGE[r-1],(double)PAGE[t-1],(int)PAGE[k-1]); continue;
     case "shade"	        : shade(); continue;
     case "show"	        : show((string)PAGE[r-1]); continue;
     case "showpage"	    : showpage(); continue;
     case "show3D"	        : show3D((string)PAGE[r-1],(int)PAGE[t-1],(double)PAGE[k-1],(double)PAGE[z-1],(double)PAGE[u-1]); continue;
     case "stroke"	        : stroke(); continue;
     case "translate"	    : translate((double[])PAGE[r-1]); continue;
     case "understone"      : understone((string)PAGE[r-1],(int)PAGE[t-1],(double[])PAGE[k-1]); continue;
     case "vshow"           : vshow((string)PAGE[r-1],(double)PAGE[t-1],(int)PAGE[k-1],(double)PAGE[z-1]); continue;
     case "vGrid"           : vGrid((double[])PAGE[r-1],(double)PAGE[t-1],(double)PAGE[k-1]); continue;
     case "wedge"	        : wedge((double)PAGE[r-1],(double)PAGE[t-1],(double)PAGE[k-1],(double)PAGE[z-1],(double)PAGE[u-1],(bool)PAGE[j-1]); continue;
     
     case "Box"	        : Box((double[])PAGE[r-1]);  continue;
     case "Flowbox"     : Flowbox((double[])PAGE[r-1],(double)PAGE[t-1],(bool)PAGE[k-1]);  continue;
     case "M"	        :
     case "moveto"      : M((double[])PAGE[r-1]);    continue;

     case "HTMClear"    : HTMClear();                        continue;
     case "HTMWidth"    : HTMWidth((string)PAGE[r-1]);       continue;
     case "HTMAlign"    : HTMAlign((double)PAGE[r-1]);       continue;

     // An unknown name is logged and skipped by its slot count, so the rest of the page is still
     // drawn.
     default: Log("*** ExecutePS found an unknown token {"+s+"} with token counter = "+n.ToString()); continue;
    } // switch
   } // q
  } // pn
  // Runs after the last page because annotation objects are numbered after all page objects.
  trailer();
 }

 /// <summary>
 /// Draws one vector marker at the current point; mark calls newpath and M before this, so the
 /// definition's numbers are relative moves from that point.
 /// </summary>
 void ExecutePath(double scale, string minipath)
 {
  // Interpret a vector marker definition such as "{l 1 1 S}", scaled
  minipath = SharpArrays.Without(minipath,"{}");
  // The padding spaces let every operator letter, including the first, be found after a space.
  minipath = " "+minipath+" ";
  minipath = tidy(minipath);
  // A cut falls on each space whose next character is a letter, so each piece starts with one
  // operator and its numbers.
  bool[] cuts = SharpArrays.And(SharpArrays.EQ(minipath,' '),
   SharpArrays.Rotate(1,SharpArrays.MemberOf(uc(minipath),"ABCDEFGHIJKLMNOPQRSTUVWXYZ")));
  string[] tokens = SharpArrays.PartitionedEnclose(cuts,minipath);
  bool painted = false;
  foreach(string tok in tokens)
  {
   // k is the first position of a space, digit, minus or point; op is the text before it and e the
   // numbers after it, scaled.
   int k = SharpArrays.IndexOf(SharpArrays.MemberOf(tok," 1234567890-."),1);
   string op = SharpArrays.Take(k-1,tok);
   double[] e = SharpArrays.Times(scale,SharpArrays.FixInput(SharpArrays.Drop(k-1,tok)));
   op = SharpArrays.Without(op,' ')+" ";
   switch(op)
   {
    case "m ":
    case "rM ":
     rM(e);
     continue;
    case "l ":
    case "rL ":
     // Consumes numbers in pairs; with scale 3, "l 1 1 2 0" gives e={3,3,6,0} and two rL calls,
     // {3,3} then {6,0}; a leftover single number is ignored.
     while(1<e.Length)
     {
      rL(SharpArrays.Take(2,e));
      e = SharpArrays.Drop(2,e);
     }
     continue;
    // "h" uses the first two numbers and "v" the last two, each as one relative line.
    case "h ":
     rL(SharpArrays.Take(2,e));
     continue;
    case "v ":
     rL(SharpArrays.Take(-2,e));
     continue;
    case "c ":
     // Consumes six numbers per relative curve; fewer than six left over are ignored.
     while(5<e.Length)
     {
      rcurveto(SharpArrays.Take(6,e));
      e = SharpArrays.Drop(6,e);
     }
     continue;
    case "z ":
    case "Z ":
    case "closepath ":
     closepath();
     continue;
    case "S ":
    case "stroke ":
     // Strokes in the fill colour CFCOL, not the pen colour.
     catclr(CFCOL,0);
     stroke();
     painted = true;
     continue;
    case "F ":
    case "fill ":
     // Sets CFILL to 15 so catclr does not lighten the colour; the pattern stays 15 after the
     // marker is drawn.
     setpattern(15);
     catclr(CFCOL,1);
     fill();
     painted = true;
     continue;
    case "B ":
    case "shade ":
     // Sets CFILL to 6, a lightened fill, and shade also strokes the outline; CFILL stays 6
     // afterwards.
     setpattern(6);
     catclr(CFCOL,1);
     shade();
     painted = true;
     continue;
    default:
     Log(" Token not handled - "+op);
     continue;
   }
  }
  // A definition with no S, F or B operator is still stroked so the marker appears.
  if(!painted)
   stroke();
 }

 /// <summary>
 /// Writes one font dictionary per entry of _fid and returns their object numbers in the same
 /// order, for the /Font resources built in showpage.
 /// </summary>
 int[] MakeFonts()
 {
  int j,fid,gid;
  string [] Bits
   =  {"/Type","/Subtype","/Name","/BaseFont","/Encoding"} ;

  string [] Dflt
   = {"/Font","/Type1","/F1","/Helvetica","/WinAnsiEncoding"};

  string []    bits = (string[]  )Bits .Clone() ;
  string []    dflt = (string[]  )Dflt .Clone() ;
  string []    FD   ;
  string []    FDP  ;
  int    []    F2   ;
  int    []    res  ;
  string [,]   desc ;
  string [,]   sdict;

  byte   []    inb  ;
  string       outb ;
  string       Filter;
  string       ttfn ;
  string       fdp  ;
  string       file ;
  char   []    Charset;

  res          = new int[0];
  string systemDir=System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
  // Fonts folder reached as a sibling of the System folder, used for registry entries that hold a
  // bare file name.
  string fpath = systemDir+"\\..\\Fonts\\" ;

  for(j=1;j<=_fid.Length;j++)
  {
   fid         = _fid     [j-1];
   dflt[2]     = "/F"+fid;
   dflt[3]     ='/'+_fontps[j-1];

   // The next catobj call writes this font dictionary, so its number is 1+XREF.Length.
   res =   SharpArrays.Join( res, 1+XREF.Length );

   // Font ids above 14 are written as TrueType fonts; ids up to 14 use the native Type1
   // dictionary.
   if(fid>14)
   {
    // Non-native font (TrueType): font dictionary with widths,
    // then a font descriptor and (if possible) the embedded subset
	FD        = (string[])dflt.Clone();
	FDP       = (string[])bits.Clone();
    
    // Positive gid reads metrics from psb and drops the last value; otherwise the metrics come
    // from _metrics at the position of fid in _mfids.
    gid       = _fminx[j-1];
    if(gid>0)
     F2     = SharpArrays.Drop(-1,psb.GetMetrics(gid));
    else
     F2     = _metrics[SharpArrays.IndexOf(_mfids,fid)-1];

    // Characters used with this font, passed to the subset generator.
    Charset   = SharpArrays.Ravel(_subset[j-1]);

    // makettfn builds a name such as "Arial,Bold Italic"; removing spaces gives the /BaseFont
    // name.
    ttfn      = makettfn(_fontname[j-1],_fontstyle[j-1]);
    fdp       = SharpArrays.Without(ttfn,' ');
    FD[3]     = '/'+fdp;
    FD[1]     = "/TrueType";
    // /FirstChar 32 and /LastChar 255 state that the widths array covers codes 32 to 255.
    FDP       = SharpArrays.Join(FDP,new string[]{"/FirstChar","/LastChar","/Widths","/FontDescriptor"});
    // The descriptor reference 2+XREF.Length is computed before the font dictionary is written:
    // the dictionary takes 1+XREF.Length and the descriptor the next number.
    FD        = SharpArrays.Join(FD,new string[]{"32","255","["+SharpArrays.Format(F2)+"]",(2+XREF.Length)+" 0 R"});
    catobj("Font",MakeDict(SharpArrays.Laminate(1.5,FDP,FD)));

    desc      = SharpArrays.Laminate(1.5,
     new string[]{"/Type","/Flags","/FontBBox","/FontName"},
     new string[]{"/FontDescriptor","4 ","[0 0 1000 1000]",'/'+fdp});

    // No embedding when the installed list is empty or the font is on the no-embed list; only the
    // descriptor is written.
    if(SharpArrays.IsEmpty(_InstalledFonts) || NoEmbed(ttfn))
    {
     catobj("FontDescriptor only (noembed flag set)",MakeDict(desc));
    }
    else
    {
     ttfn = RegFriendly(ttfn);
     RegistryKey RK = Registry.LocalMachine
      .OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts");
     // The registry value holds the font file name; null means no registry entry matched the name
     // from RegFriendly.
     file = (string)RK.GetValue(ttfn);
     if(file!=null)
     {
      // A bare file name is relative to the Windows Fonts folder, found as a sibling of the System
      // folder; a rooted path (as Mono's registry holds on Linux) is taken as it stands.
      if(!SharpArrays.MemberOf('\\',file) && !System.IO.Path.IsPathRooted(file))
       file = fpath+file;
      // The subset bytes are deflated and ASCII85-encoded; /Length is the encoded text length and
      // /Length1 the raw TrueType length.
      inb    = TruetypeSubsetGenerator.GetTruetypeSubset(file,Charset);
      outb   = Compression.GetAscii85Encoding(Compression.Deflate(inb));
      Filter = "[/ASCII85Decode /FlateDecode]";
      // As with the font dictionary, the font file reference is computed before the descriptor is
      // written, so the file takes the number after it.
      desc   = SharpArrays.JoinFirst(desc,new string[]{"/FontFile2",(2+XREF.Length)+" 0 R"});
      catobj("FontDescriptor for "+ttfn,MakeDict(desc));
      sdict  = SharpArrays.Laminate(1.5,new string[]{"/Length","/Length1"},
       new string[]{outb.Length.ToString(),inb.Length.ToString()});
      sdict  = SharpArrays.JoinFirst(sdict,new string[]{"/Filter",Filter});
      catobj("Embedded font subset with {"+new string(Charset)+"}",
       MakeDict(sdict)+"stream"+lf+outb+lf+"endstream"+lf);
     }
     else
     {
      catobj("FontDescriptor (no subset available for "+ttfn+")",MakeDict(desc));
     }
    }
   }
   else
   {
    // Native font, standard dictionary - /Symbol and /ZapfDingbats
    // have no encoding entry
    FD     = (string[]) dflt.Clone();
    // Drop(-1, ..., 1) removes the last row, /Encoding, for these two fonts.
    if(SharpArrays.First(SharpArrays.MemberOf(new string[]{FD[3]},new string[]{"/Symbol","/ZapfDingbats"})))
    {
	catobj("Font (native symbol encoded)",MakeDict(SharpArrays.Drop(-1,SharpArrays.Laminate(1.5,bits,FD),1)));
    }
    else    
    {
     catobj("Font (native)",MakeDict(SharpArrays.Laminate(1.5,bits,FD)));
    }    
   }
  }
  return res;
 }

 bool Exists(string fnm)
 {
  // Returns false if the font name ends in a backslash
  if(SharpArrays.First(SharpArrays.EQ('\\',SharpArrays.Take(-1,fnm))))
   return false;
  return true;
 }

 /// <summary>
 /// Takes the family part before the first comma, upper-cased without spaces, and tests whether it
 /// occurs anywhere in the list text; "Times New Roman,Bold" gives TIMESNEWROMAN, which the added
 /// defaults contain.
 /// </summary>
 bool NoEmbed(string ttfn)
 {
  // True if the font is on the no-embed list (or is one of the standard fonts)
  string nm   = uc(SharpArrays.Take(-1+SharpArrays.IndexOf(ttfn,','),ttfn));
  string list = uc(SharpArrays.Without(_noembed,' '));
  list += ",ARIAL,HELVETICA,TIMESNEWROMAN,COURIERNEW";
  nm = SharpArrays.Without(nm,' ');
  // Substring test: any name contained in the list text matches, so "ARIA" would match through
  // ARIAL.
  return SharpArrays.OrReduce(SharpArrays.Find(nm,list));
 }

 /// <summary>
 /// Returns the registry value name to look up, or the input unchanged when nothing scores high
 /// enough.
 /// </summary>
 string RegFriendly(string ttfn)
 {
  // Find the registry name of the installed font that best matches ttfn
  string[] fonts = (string[])_InstalledFonts.Clone();
  string name = ttfn;
  // The comma becomes a space: "Arial,Bold" is compared as "Arial Bold" against the start of each
  // installed name.
  StringMask(ref name,SharpArrays.EQ(name,','),' ');
  // IndexOf gives a 1-based position, one past the end when no installed name starts with this
  // text.
  int k = SharpArrays.First(SharpArrays.IndexOf(TakeEach(name.Length,fonts),new string[]{name}));
  if(k<=fonts.Length)
  {
   ttfn = fonts[k-1];
  }
  else
  {
   // Without an exact prefix, the candidates are first narrowed to those with the same presence or
   // absence of "Bold" and "Italic".
   bool bold   = SharpArrays.OrReduce(SharpArrays.Find("Bold",ttfn));
   bool italic = SharpArrays.OrReduce(SharpArrays.Find("Italic",ttfn));
   if(italic && bold)
   {
    fonts = SharpArrays.Compress(FindEach("Italic",fonts),fonts);
    fonts = SharpArrays.Compress(FindEach("Bold",fonts),fonts);
   }
   else if(italic)
   {
    fonts = SharpArrays.Compress(FindEach("Italic",fonts),fonts);
    fonts = SharpArrays.Compress(SharpArrays.Not(FindEach("Bold",fonts)),fonts);
   }
   else if(bold)
   {
    fonts = SharpArrays.Compress(FindEach("Bold",fonts),fonts);
    fonts = SharpArrays.Compress(SharpArrays.Not(FindEach("Italic",fonts)),fonts);
   }
   else
   {
    fonts = SharpArrays.Compress(SharpArrays.Not(FindEach("Italic",fonts)),fonts);
    fonts = SharpArrays.Compress(SharpArrays.Not(FindEach("Bold",fonts)),fonts);
   }
   // The family name is the text before the first comma or space: "Abcdefgh,Italic" gives
   // "Abcdefgh".
   name = SharpArrays.Take(-1+SharpArrays.MinReduce(SharpArrays.IndexOf(ttfn,", ")),ttfn);
   int[] score = MatchEach(name,fonts);
   // A candidate is taken only when more than five leading characters match, so a family name of
   // five or fewer characters is never matched this way.
   if(SharpArrays.OrReduce(SharpArrays.GT(score,5)))
   {
    k = SharpArrays.IndexOf(score,SharpArrays.MaxReduce(score));
    ttfn = fonts[k-1];
   }
  }
  return ttfn;
 }

 /// <summary>
 /// Replaces each character whose mask entry is true; the mask must not be longer than the string.
 /// </summary>
 static char StringMask(ref string target, bool[] mask, char data)
 {
  char[] chars = target.ToCharArray();
  for(int i=0;i<mask.Length;i++)
   if(mask[i]) chars[i]=data;
  target = new string(chars);
  return data;
 }

 string[] TakeEach(int n, string[] names)
 {
  string[] rv = new string[names.Length];
  for(int i=0;i<names.Length;i++)
   rv[i] = SharpArrays.Take(n,names[i]);
  return rv;
 }

 bool[] FindEach(string word, string[] names)
 {
  bool[] rv = new bool[names.Length];
  for(int i=0;i<names.Length;i++)
   rv[i] = SharpArrays.OrReduce(SharpArrays.Find(word,names[i]));
  return rv;
 }

 /// <summary>
 /// For name "Abcd" against "Abxd..." the equality mask 1,1,0,1 becomes 1,1,0,0 after AndScan, a
 /// score of 2.
 /// </summary>
 int[] MatchEach(string name, string[] names)
 {
  // Number of leading characters of name matched by each (space-free) font name
  int[] rv = new int[names.Length];
  for(int i=0;i<names.Length;i++)
   rv[i] = SharpArrays.PlusReduce(SharpArrays.AndScan(SharpArrays.EQ(name,
    SharpArrays.Take(name.Length,SharpArrays.Without(names[i],' ')))));
  return rv;
 }

 void MakeInfo()
 {
  // We can do better using a .Net call for the date but at the moment we feel it
  // doesn't justify the increase in complexity and dependences.
  string [,] info
   = SharpArrays.Laminate(1.5, new string[]{"/Creator" ,"/Producer"},new string[]{_creator,_producer});

  // Each of the first five timestamp fields is taken modulo 100 and written as two digits after
  // "D:20".
  info = SharpArrays.JoinFirst(info,
   new string[]{"/CreationDate","(D:20"+SharpArrays.Enlist(SharpArrays.Format(SharpArrays.Remainder(100,SharpArrays.Take(5,SharpArrays.GetTimeStamp())),"00"))+")"});

  if(0<title.Length)
  {
   info = SharpArrays.JoinFirst(info,new string[]{"/Title"   ,fixparens(title)     });
  }
  catobj("document info",MakeDict(info));
 }
 
 

 /// <summary>
 /// Writes the document objects that come before the pages; their order fixes every predicted
 /// object number.
 /// </summary>
 void header(int np)
 {
  // The version header line must be the first line of the output.
  cat("%PDF-1.1" + lf);                      // header
  Source(_include);                          // text included with IncludeSource
  
  // MakeXref writes /Info as object 1, so this must be the first catobj call; Source above writes
  // only comment lines.
  MakeInfo();                                // Document information

  cat("% ======== Fonts (built-in and embedded) ========"+lf);

  // fontres[j-1] is the object number of the dictionary for font _fid[j-1].
  fontres = MakeFonts();                     // fonts
  
  // With bookmarks the outline count is the number of bookmarks, otherwise one outline entry per
  // page.
  if(SharpArrays.IsEmpty(_bkmk))
   rootnode = MakeRoot(np,false);            // Catalog and page tree root
  else
   rootnode = MakeRoot(_bkmk.Length,true);   // Or go for outlines
  
  cat("% ======== Content ========"+lf);

  // The same condition as in MakeRoot, so the /Outlines reference in the catalog always has an
  // object.
  if(_pagemode==PdfMode.ShowOutlines||np>1||!SharpArrays.IsEmpty(_bkmk))
   MakeOutlines(np);                         // Outlines (if we have any)

  // With L objects already written, the page tree takes L+1, page i takes L+2i and its content
  // stream L+2i+1.
  pageroot = MakePages(bbx,np);              // page tree
  // Starts at the last page object number; each recorded link, shading or new image takes the next
  // number, and MakeAnnotations writes them in that order.
  currannot= pageroot + 2*np;
  defbbx   = pagebbx = (double[])bbx.Clone();

  
  // Annotation types:
  //    1     hypertext link                   
  //    2     shading
  //    3     image
  //    4     image already written (reused)
  // At the end of each page the page annotations (bar reused images) are moved
  // across to the global annotation variables.
  // Prefixes: global-, page-.
 
  globalannottypes       = new int[0];
  globalannotcounts      = new int[0];
  globalannottxts        = new string[0];
  globalannotpix         = new Image[0];
  globalannotbbxs        = new double[0][];
  globalannotbcols       = new Color [0];

  pageannottypes         = new int[0];
  pageannotcounts        = new int[0];
  pageannottxts          = new string[0];
  pageannotpix           = new Image[0];
  pageannotbbxs          = new double[0][];
  pageannotbcols         = new Color [0];
 
  // Black matches the initial PDF fill and stroke colour, so the first request for black writes no
  // operator.
  SC=defclr;
  FC=defclr;
 }
 
 /// <summary>
 /// Starts a page dictionary; /Resources is added later by showpage.
 /// </summary>
 void initpage(int type,string stuff,int pgno)
 {
  int x;
  string [] a,b;

  // No object is written between here and showpage, which writes the page dictionary and then this
  // content stream, so the stream is 2+XREF.Length.
  x = 2+XREF.Length;
  a    = new string[]{"/Type","/Parent","/Contents"};
  b    = new string[]{"/Page",pageroot+" 0 R",x+" 0 R"};
  pagedict = SharpArrays.Laminate(1.5,a,b);
  // /MediaBox is added only when setbbx changed the box from the document default held by the page
  // tree.
  if(SharpArrays.OrNE(defbbx,pagebbx))
	  pagedict= SharpArrays.JoinFirst(pagedict,
    new string[] {"/MediaBox","["+pfmt(pagebbx)+"]"});
  thispg  = new StringBuilder();
  // The cap and join setting opens every page, as a new page starts with the default graphics
  // state.
  catpg(JC);
  SC=defclr;
  FC=defclr;
 }

 void javaprologue(string [] script)
 {}

 /// <summary>
 /// Absolute line; CPT takes a copy so later changes to xy do not move it.
 /// </summary>
 void L(double[] xy)
 {
  CPT = (double[])xy.Clone();
  PATH+= pfmt(xy)+" l ";
 }

 void lineto(double[] xy)
 {
  L(xy);
 }

 /// <summary>
 /// Clamps every coordinate into -10000..11000.
 /// </summary>
 double [,] Limit(double[,] xym)
 {
  return SharpArrays.Max(-10000,SharpArrays.Min(11000,xym));
 }

 void Log(string stuff)
 {
  SharpArrays.Display(new object[]{"TODO" , stuff});
 }

 /// <summary>
 /// Absolute move; pendingmove makes the next text output write a Tm at this point.
 /// </summary>
 void M(double[] xy)
 {
  CPT = (double[])xy.Clone();
  // Inside a text block only the text position changes; the path gets an m operator only outside
  // one.
  pendingmove = true;
  if(SharpArrays.EQ(tstate,0))
  PATH+= pfmt(xy)+" m ";
 }

 // === annotations etc. ===

 void MakeAnnotations()
 {
  // Walk through the document annotation list:
  // type 1 - hyperlink: an action to an internal anchor ("/GoTo") or a Uri ("/URI")
  // type 2 - shading dictionary
  // type 3 - image (JPEG for photographs, otherwise Flate compressed)

  string [] v;
  string [] x;
  string r;
  int     m,e,pageno;
  double [] xywh;
  string s;
  Image pix;
  Color bcol;
  bool photo;
  
  for(int i=1;i<=globalannottypes.Length;i++)
  {
   m=globalannottypes[i-1];
   s=globalannottxts[i-1];
   xywh=globalannotbbxs[i-1];
   switch(m)
   {
    case 1:
    // Anchor names are stored with a leading '#', so a link text of the form "#name" goes to an
    // internal page and any other text is treated as a URI.
    if(SharpArrays.First(SharpArrays.MemberOf(new string[]{s},anchorname)))
    {
     e      = SharpArrays.First(SharpArrays.IndexOf(anchorname,new string[]{s}));
     pageno = anchorpage[e-1];
     // The destination uses the page counter recorded when the anchor was registered.
     r      =  MakeDict((string[,])SharpArrays.Reshape(new int[]{3,2},new string[]
     {
       "/Type"   , "/Action",
       "/S"      , "/GoTo"  ,
       "/D"      , "["+pageno+" /Fit ]"
     })) ;
    }
    else
    {
     r     = MakeDict((string[,])SharpArrays.Reshape(new int[]{3,2},new string[]
     {
       "/Type"   , "/Action",
       "/S"      , "/URI"  ,
       "/URI"    , "("+s+")"
     })) ;
    }
    v      = new string[] { 
     "/Type"   , "/Subtype" , "/Rect"    , "/Border", "/A" ,
     } ;
    // A border array of zeros gives the link no visible border.
    x      = new string[]{" /Annot","/Link", "["+pfmt(xywh)+"]" , "[0 0 0]", r};
    catobj("Jump",MakeDict(SharpArrays.Laminate(1.5,v,x)));
    break;
   
    case 2: // shading
    catobj("Shading",s);
    break;
   
    case 3: // image
    pix   = globalannotpix[i-1];
    // bitmap records "JPG picture" for photographs, so the first three characters choose the
    // encoding.
    photo = SharpArrays.Match("JPG",SharpArrays.Take(3,s));
    bcol  = globalannotbcols[i-1];
    if(photo)
    {
	 catobj("JPEG Picture (photograph)",JPEG(pix));
    }
    else
    {
	 catobj("Image (Flate compressed)",AHx(bcol,pix));
    }
    break;
    
    default:
    // Type 4 entries never reach this list because showpage keeps them on the page only.
    throw new ArgumentException("Unknown annotation type "+m);
   } // switch
  } // i
 } // function

 /// <summary>
 /// Deflates the image against the background colour, then ASCII85-encodes it; /Length is the
 /// encoded length.
 /// </summary>
 string AHx(Color bgcol, Image bmp)
 {
  // Flate compressed RGB image XObject
  string e = Compression.GetAscii85Encoding(Compression.Deflate(bmp,bgcol));
  string m = "<<"+lf;
  m += " /Type /XObject /Subtype /Image"+lf;
  m += " /Width "+bmp.Width+" /Height "+bmp.Height+lf;
  m += " /BitsPerComponent 8"+lf+" /ColorSpace /DeviceRGB"+lf;
  m += " /Filter [/ASCII85Decode /FlateDecode]"+lf;
  m += " /Length "+e.Length+lf+">>"+lf;
  return m+"stream"+lf+e+lf+"endstream"+lf;
 }

 string JPEG(Image bmp)
 {
  // DCT (JPEG) compressed RGB image XObject
  string m = Compression.GetAscii85Encoding(Compression.GetJpegBytes(bmp));
  string e = "<<"+lf;
  e += " /Type /XObject /Subtype /Image"+lf;
  e += " /Width "+bmp.Width+" /Height "+bmp.Height+lf;
  e += " /BitsPerComponent 8 /ColorSpace /DeviceRGB"+lf;
  e += " /Filter [/ASCII85Decode /DCTDecode] /Length "+m.Length+lf+">>"+lf;
  return e+"stream"+lf+m+lf+"endstream"+lf;
 }

 /// <summary>
 /// Each row becomes one line " key value"; the pair {"/Type","/Font"} gives "&lt;&lt;", " /Type
 /// /Font", "&gt;&gt;" on separate lines.
 /// </summary>
 string MakeDict(string[,] pvm)
 {
  // pvm is a Matrix (vert-of-pairs matrix)
  string rv = "<<";
  for(int i=1;i<=SharpArrays.Rows(pvm);i++)
  {
   rv+=lf+" "+pvm[i-1,0]+" "+pvm[i-1,1];
  }
  rv+=lf+">>"+lf;
  return rv;
 }

 int MakePages(double[] bbx,int np)
 {
  // Page tree root listing each page object
  string [,] pageTree
   = new string[,]{{"/Type","/Pages"}}; 

   pageTree = (string[,])SharpArrays.JoinFirst(pageTree,new string[]{"/MediaBox","["+pfmt(bbx)+"]"}).Clone();

  pageTree = (string[,])SharpArrays.JoinFirst(pageTree,new string[]{"/Count",np.ToString()}).Clone();
  // /Kids lists L+2, L+4, … for np pages, the dictionaries that initpage and showpage write later.
  pageTree = (string[,])SharpArrays.JoinFirst(pageTree,
   new string[]{
   "/Kids","[" + SharpArrays.Enlist(JoinEach(FormatEach(SharpArrays.Plus(XREF.Length,SharpArrays.Times(2,SharpArrays.Range(np)))),new string[]{" 0 R "})) + "]" 
   }).Clone();
  catobj("Page list",MakeDict(pageTree));
  // The page tree was just written, so the row count of XREF is its own object number.
  return SharpArrays.Rows(XREF);
 }

 string[] FormatEach(int[] vals)
 {
  string[] rv = new string[vals.Length];
  for(int i=0;i<vals.Length;i++)
   rv[i] = SharpArrays.Format(vals[i]);
  return rv;
 }

 /// <summary>
 /// Repeats the shorter side cyclically: {"4","6"} with {" 0 R "} gives {"4 0 R ","6 0 R "}; either
 /// side empty gives an empty result.
 /// </summary>
 string[] JoinEach(string[] left, string[] right)
 {
  int nl = left.Length;
  int nr = right.Length;
  // Guard against taking a remainder by zero below.
  if(nl==0 || nr==0)
   return new string[0];
  int n = nl>nr ? nl : nr;
  string[] rv = new string[n];
  for(int i=0;i<n;i++)
   rv[i] = SharpArrays.Join(left[i%nl],right[i%nr]);
  return rv;
 }

 string[] JoinEach(char left, string[] right)
 {
  string[] rv = new string[right.Length];
  for(int i=0;i<right.Length;i++)
   rv[i] = SharpArrays.Join(left,right[i]);
  return rv;
 }

 /// <summary>
 /// The catalog takes rn; outlines follow at rn+1 and the page tree after 1+npg outline objects:
 /// with rn=6 and 3 pages, /Outlines 7 0 R and /Pages 11 0 R.
 /// </summary>
 int MakeRoot(int npg,bool bmk)
 {
  int rn = 1 + XREF.Length;
  string [,] catalog;
  // Without outlines the page tree directly follows the catalog at rn+1.
  if(_pagemode==PdfMode.ShowOutlines || npg>1 || bmk)
   catalog = SharpArrays.Laminate(1.5, new string[]{"/Type","/Outlines","/Pages"},new string[]{"/Catalog", 1 + rn+" 0 R",2+npg + rn+" 0 R" });
  else
   catalog = SharpArrays.Laminate(1.5, new string[]{"/Type","/Pages"},new string[]{"/Catalog", 1 + rn+" 0 R"});
    
  // Only FullScreen and ShowOutlines add a /PageMode entry.
  if(_pagemode==PdfMode.FullScreen)
  catalog = SharpArrays.JoinFirst(catalog,new string[]{"/PageMode","/FullScreen"});
  else if(_pagemode==PdfMode.ShowOutlines)
  catalog = SharpArrays.JoinFirst(catalog,new string[]{"/PageMode","/UseOutlines"});

  catobj("Root node",MakeDict(catalog));
  return SharpArrays.Rows(XREF);
 }

 /// <summary>
 /// Writes the cross-reference table for all objects recorded in XREF, followed by the trailer.
 /// </summary>
 void MakeXref(int root)
 {
  // Offset of the "xref" keyword, written after startxref.
  int at = CurrSize();
  string count = "xref"+lf+"0 "+(1+XREF.Length)+lf;
  count = (string)(count+"0000000000 65535 f "+lf); // head of free list
  // Each entry is ten digits, " 00000 n " and a line feed, the 20 characters a PDF xref entry
  // takes.
  cat(count+
   SharpArrays.Enlist(JoinEach(SharpArrays.Format(XREF,"0000000000"),
   new string[]{" 00000 n "+lf}))
   );
  cat("trailer");
  // Drop(-1) removes the dictionary's last line feed so cat adds just one.
  cat(SharpArrays.Drop(-1,MakeDict(SharpArrays.Laminate(1.5, new string[]{"/Size","/Info","/Root"},
   new string[]{(1+XREF.Length)+"","1 0 R", root+" 0 R"}))));
  // startxref gives the offset recorded before the table was written.
  cat("startxref"+lf+at);
 }

 /// <summary>
 /// pattern 1 to 7 chooses how much white is mixed in; larger table values give lighter colours.
 /// </summary>
 Color Mix(Color clr, int pattern)
 {
  // Lighten a colour by mixing in white
  double prop = (new double[]{18,6,3,2,1.2,0.5,0.2})[pattern-1];
  // Keeps the low 24 bits of the ARGB value; Encode with base 256 splits them into red, green and
  // blue.
  int rgb = clr.ToArgb() & 0xFFFFFF;
  int[] b = SharpArrays.Encode(new int[]{256,256,256},rgb);
  // With pattern 4 the weight is 2, so red (255,0,0) becomes (255,170,170): (0+2·255)/3 = 170.
  b = AddWhite(prop,b);
  return Color.FromArgb(b[0],b[1],b[2]);
 }

 Color Darken(Color clr)
 {
  int rgb = clr.ToArgb() & 0xFFFFFF;
  int[] b = SharpArrays.Encode(new int[]{256,256,256},rgb);
  // Raising each component to the power 0.96 darkens it: 255 becomes 204 and 200 becomes 161.
  b = SharpArrays.Floor(SharpArrays.Power(b,0.96));
  return Color.FromArgb(b[0],b[1],b[2]);
 }

 Color makeShadow(double opacity, Color clr)
 {
  int rgb = clr.ToArgb() & 0xFFFFFF;
  int[] b = SharpArrays.Encode(new int[]{256,256,256},rgb);
  // Scales each component by 1-opacity and rounds: white at opacity 0.5 gives 128 in each channel.
  b = SharpArrays.Floor(SharpArrays.Plus(0.5,SharpArrays.Times(1d-opacity,b)));
  return Color.FromArgb(b[0],b[1],b[2]);
 }

 /// <summary>
 /// Opens a text block only when none is open, so repeated calls write one BT.
 /// </summary>
 void OpenText()
 {
  if(SharpArrays.EQ(tstate,0))
  {
   catpg("BT");
   tstate=true;
  }
 }

 void CloseText()
 {
  if(tstate)
  {
   catpg("ET");
   tstate=false;
   // BT resets the text matrix, so the next text must write a fresh Tm.
   pendingmove=true;
   if(0<thisdec.Length)
   {
    catpg(thisdec.ToString());
    thisdec=new StringBuilder();
    // The decoration strings set the stroke colour with RG themselves, so the tracker gets a
    // placeholder value and the next catclr(...,0) writes RG again unless asked for that same
    // colour.
    SC=Color.WhiteSmoke;
   }
  }
 }

 /// <summary>
 /// Closes the text block, turns the page stream into the page dictionary and stream objects, and
 /// moves the page's annotations to the document lists.
 /// </summary>
 void showpage()
 {
  // Start with the page stream, with or without compression
  CloseText();
  int [] a,b,c,e;
  string m      = thispg.ToString();
         thispg = new StringBuilder();

  string [] ids;
  string [,] s,r,v;

  string    txt;
  s=new string[0,2];r=new string[0,2];
  currpg++;
  // The encoded text length becomes /Length; the two filters undo ASCII85 and then Flate.
  if(_deflate)
  {
   txt=Compression.GetAscii85Encoding(Compression.Deflate(m));
   m="<< /Length "+txt.Length + 
      " /Filter [/ASCII85Decode /FlateDecode] >>"+lf+"stream"+lf+txt+lf+"endstream"+lf ;
  }
  else
  {
   // m already ends with a line feed from catpg, so none is added before endstream.
   m="<< /Length "+m.Length+" >>"+lf+"stream"+lf+m+"endstream"+lf ;
  }

  if(!SharpArrays.IsEmpty(pageannottypes))
  {
   b=(int[])pageannottypes.Clone();
   c=(int[])pageannotcounts.Clone();
   

   // Process links prior to making the Resources dictionary .. we need to set up an annots
   // array in the page dictionary if this page has any link annotations

   a=SharpArrays.Where(SharpArrays.EQ(1,b),b.Length);
   // The annotation numbers listed here are the ones MakeAnnotations later writes the link objects
   // under.
   if(0<a.Length)
   {
    pagedict=SharpArrays.JoinFirst( pagedict ,
     new string[]{"/Annots","["+SharpArrays.Enlist(JoinEach(FormatEach(SharpArrays.Index(c,a)),new string[]{" 0 R "}))+"]"});
   }

   // Shadings
   a=SharpArrays.Where(SharpArrays.EQ(2,b),b.Length);
   // Each shading becomes "/GRn n 0 R", matching the name addgradient returned; id 57 gives "/GR57
   // 57 0 R".
   if(0<a.Length)
   {
    ids=FormatEach(SharpArrays.Index(c,a));
    r=SharpArrays.Reshape(new int[]{1,2},new string[]{"/Shading","<<"+SharpArrays.Enlist(JoinEach(new string[]{"/GR"},JoinEach(ids,JoinEach(' ',JoinEach(ids,new string[]{" 0 R "})))))+">>"});
   }

   // Images
   a=SharpArrays.Where(SharpArrays.MemberOf(b,new int[]{3,4}),b.Length);
   if(0<a.Length)
   {
    // Nub drops repeated numbers, as a reused image appears once per use.
    a=SharpArrays.Nub(SharpArrays.Index(c,a));
    ids=FormatEach(a);
    s=SharpArrays.Reshape(new int[]{1,2},new string[]{"/XObject","<<"+SharpArrays.Enlist(JoinEach(new string[]{"/IMG"},JoinEach(ids,JoinEach(' ',JoinEach(ids,new string[]{" 0 R "})))))+">>"});
   }
   
   // Move all but the reused images across to the document annotations
   e=SharpArrays.Where(SharpArrays.NE(4,pageannottypes),pageannottypes.Length);
   // Type 4 entries refer to an image object already in the document list, so they are left out
   // here.
   if(!SharpArrays.IsEmpty(e))
   {
	globalannottypes   =(int[])SharpArrays.Join(globalannottypes , SharpArrays.Index(pageannottypes,e)) ;
	globalannotcounts  =(int[])SharpArrays.Join(globalannotcounts, SharpArrays.Index(pageannotcounts,e)) ;
	globalannottxts    =(string[])SharpArrays.Join(globalannottxts , SharpArrays.Index(pageannottxts,e)) ;
	globalannotpix     =(Image[])inlineJoin(globalannotpix , VectorIndex(pageannotpix,e)) ;
	globalannotbbxs    =(double[][])SharpArrays.Join(globalannotbbxs , VectorIndex(pageannotbbxs,e)) ;
	globalannotbcols   =(Color[])inlineJoin(globalannotbcols , VectorIndex(pageannotbcols,e)) ;
   }
   // The page lists start empty for the next page.
   pageannottypes         = new int[0];
   pageannotcounts        = new int[0];
   pageannottxts          = new string[0];
   pageannotpix           = new Image[0];
   pageannotbbxs          = new double[0][];
   pageannotbcols         = new Color [0];
  }
  
  // Create the resources dictionary here
  v=SharpArrays.Reshape(new int[]{1,2},new string[]{"/ProcSet","[/PDF /Text /ImageB /ImageC]"});
  // Every page lists all fonts, pairing _fid with fontres by position: "/F5 12 0 R" for font 5 in
  // object 12.
  if(!SharpArrays.IsEmpty(_fid))
  {
   v=SharpArrays.JoinFirst(v,new string[]{"/Font","<< "+
     SharpArrays.Enlist(JoinEach(JoinEach(JoinEach(new string[]{"/F"},FormatEach(_fid)),JoinEach(' ',FormatEach(fontres))),new string[]{" 0 R "}))
     +">>"});
  }
  // The resources go inline in the page dictionary; Drop(-1) removes the last line feed.
  string res = lf+SharpArrays.Drop(-1,MakeDict(SharpArrays.JoinFirst(v,SharpArrays.JoinFirst(r,s))));
  pagedict = SharpArrays.JoinFirst(pagedict,new string[]{"/Resources",res});
  
  // Page dictionary first and then the stream, matching the numbers predicted by MakePages and
  // initpage.
  catobj("Page "+currpg,MakeDict(pagedict));
  catobj("Stream",m);
  // Saved states not restored on this page are dropped.
  GSTATE.Clear();
 }
 
 /// <summary>
 /// Picks entries by 1-based positions.
 /// </summary>
 Image[] VectorIndex(Image[] target,int[] inx)
 {
  Image[] result = new Image[inx.Length];
  for (int _k=0;_k< inx.Length;_k++) {
  result[_k] = target[inx[_k]-1];
  }
  return result;
 }

 double[][] VectorIndex(double[][] target,int[] inx)
 {
  double[][] result = new double[inx.Length][];
  for (int _k=0;_k< inx.Length;_k++) {
  result[_k] = target[inx[_k]-1];
  }
  return result;
 }

 Color[] VectorIndex(Color[] target,int[] inx)
 {
  Color[] result = new Color[inx.Length];
  for (int _k=0;_k< inx.Length;_k++) {
  result[_k] = target[inx[_k]-1];
  }
  return result;
 }

 /// <summary>
 /// Looks up each character's position in the psb character set, takes its width per 1000 units
 /// from the font metrics and scales by the size: widths 667 and 667 at size 10 give 13.34.
 /// </summary>
 double measure(string txt,double[] fsfi)
 {
  // Returns the width of a (parenthesised, escaped) string for font size and font id fsfi

  int      k,fi,po,code;
  double   rv;

  // fsfi is {size, font id}.
  rv    = fsfi[0];
  fi    = SharpArrays.Floor(fsfi[1]);
  char[]		axx;
  char[]		cha = SharpArrays.Ravel("012345678");
  int []		wp;
  int []		mf;
  int []		pix;
  string		m ; 

  m=psb.GetCharset();
  wp=psb.GetWinpos();

  // Same metrics source rule as MakeFonts: a positive _fminx entry reads psb, zero reads _metrics.
  k=_fminx[SharpArrays.IndexOf(_fid,fi)-1];
  if(k>0)
   mf=psb.GetMetrics(k);
  else
   mf=_metrics[SharpArrays.IndexOf(_mfids,fi)-1];

  pix = SharpArrays.Index(mf,SharpArrays.IndexOf(m,txt));
  // Escape sequences from fixparens are measured as the characters they stand for, not as their
  // backslashes and digits.
  if(SharpArrays.MemberOf('\x005c',txt))
  {
   bool[] escok = SharpArrays.EQ(txt,'\x005c');
   while(SharpArrays.OrReduce(escok))
   {
    // po is the 1-based position of the first unhandled backslash; escok[po] is the flag of the
    // character after it.
    po = SharpArrays.IndexOf(escok,true);
    // "\\" counts one backslash: both flags clear and the second backslash's width becomes zero.
    if(escok[po])
    {
     // escaped backslash
     VectorAmend(escok,SharpArrays.Join(po,po+1),false);
     pix[po+1-1] = 0;
    }
    else if(SharpArrays.MemberOf(txt[po],"()"))
    {
     // "\(" or "\)" counts only the bracket; the backslash's width becomes zero.
     escok[po-1]=false;
     pix[po-1]=0;
    }
    else
    {
     // octal escape
     axx = SharpArrays.Index(SharpArrays.Ravel(txt),SharpArrays.Plus(po,SharpArrays.Range(3)));
     // Three octal digits give a code: "\341" gives 3·64+4·8+1 = 225, which is looked up in the
     // psb code table.
     code = SharpArrays.Decode(8,SharpArrays.Plus(-1,SharpArrays.IndexOf(cha,axx)));
     // The whole escape's width goes on the backslash and the three digits are zeroed.
     pix[po-1] = mf[SharpArrays.IndexOf(wp,code)-1];
     VectorAmend(pix,SharpArrays.Plus(po,SharpArrays.Range(3)),0);
     escok[po-1]=false;
    }
   } // escok loop
  } // contains a backslash
  // Ignore the enclosing parentheses
  VectorAmend(pix,SharpArrays.Join(1,pix.Length),0);

  // The first and last characters, the enclosing parentheses, count nothing; widths are per 1000
  // units, hence 0.001.
  return SharpArrays.PlusReduce(SharpArrays.Times(rv,SharpArrays.Times(0.001,pix)));
 }

 void moveto  (double[] xy)
 {
  M(xy);
 }

 void metafile (string VEC)
 {
  Log(SharpArrays.Format(new object[]{"metafile",VEC}));
 }
 
 void multibox(string key, int objtype,double[,] bbox)
 {
 }

 /// <summary>
 /// Closes any text block as well as clearing the path.
 /// </summary>
 void newpath()
 {
  CloseText();
  PATH = "";
 }

 void closepath()
 {
  PATH += " h ";
 }


 // ================ Annotations ========

 void understone(string key, int objtype, double[] bbox)
 {
  // loc_jid is cleared on each call and set again only for type 2.
  loc_jid = "";
  switch(objtype)
  {
   // Types 100 and 200 register an anchor on the current page for later internal links.
   case 100:
   case 200:
   // Anchor (internal link)
   anchorpage = SharpArrays.Join(anchorpage,currpg);
   anchorname = SharpArrays.Join(anchorname,new string[]{'#'+key});
   // Floor makes the anchor box whole numbers for the integer matrix.
   anchorxy   = SharpArrays.JoinFirst(anchorxy,SharpArrays.Floor(bbox));
   return;
   case 2:
   // Jump
   loc_jid    = key;
   return;
   // Stores the box as x, y, width, height; the next fill or shade uses it once and zeroes it.
   case 103:
   // 103 -> gradient fill box
   gradientbox=new double[]{bbox[0],bbox[1],bbox[2]-bbox[0],bbox[3]-bbox[1]};
   return;
  } // switch
 }

 /// <summary>
 /// Returns one link text per point, "" where a point has none; each call consumes the next pts
 /// point numbers of the series.
 /// </summary>
 string[] FindMap(int pts)
 {
  // Hyperlinks for the next pts points of the current series
  string[] rv = SharpArrays.Reshape(pts,new string[]{""});
  // Outside a series every entry stays empty.
  if(loc_record)
  {
   int[] inx = SharpArrays.Take(pts,loc_inx);
   string[] key = new string[]{loc_key};
   // Dropping the consumed indices keeps later calls aligned with later points.
   loc_inx = SharpArrays.Drop(pts,loc_inx);
   if(SharpArrays.First(SharpArrays.MemberOf(key,_hrefkey)))
   {
    int[] c = SharpArrays.IndexOf(_hrefkey,key);
    int[] rc = _hrefrc[SharpArrays.First(c)-1];
    string[] urls = _href[SharpArrays.First(c)-1];
    // rc lists the point numbers that have links; c is each one's place in this batch, past the
    // end when not in it.
    c = SharpArrays.IndexOf(inx,rc);
    bool[] ok = SharpArrays.LE(c,inx.Length);
    if(SharpArrays.OrReduce(ok))
    {
     c = SharpArrays.Compress(ok,c);
     urls = SharpArrays.Compress(ok,urls);
     // With inx {1,2,3,4}, rc {3,7} and urls {"a","b"}, only 3 is in the batch, so the result is
     // {"","","a",""}.
     VectorAmend(rv,c,(string[])urls.Clone());
    }
    else if(SharpArrays.First(rc)==0)
    {
     // A first rc of 0 with no match gives every point the url list, repeated to length pts.
     rv = SharpArrays.Reshape(pts,urls);
    }
   }
  }
  return rv;
 }

 /// <summary>
 /// Returns the value after key in an outline string, or dflt when key is absent.
 /// </summary>
 string FindKey(string txt,string key,string dflt)
 {
  // Value following key in a pdfmark-style string, up to the next top-level '/'
  int at = SharpArrays.IndexOf(SharpArrays.Find(key,txt),1);
  // IndexOf gives one past the end when key was not found.
  if(at>txt.Length)
   return dflt;
  // Drops the key and the space after it: for "/Page 2 /View ..." the text becomes "2 /View ...".
  txt = SharpArrays.Drop(at+key.Length,txt);
  // Ends two characters before the first '/' outside brackets, parentheses and angle brackets, so
  // "[/XYZ 0 0 0] /Title" gives "[/XYZ 0 0 0]".
  txt = SharpArrays.Take(-2+SharpArrays.IndexOf(SharpArrays.And(SharpArrays.EQ(txt,'/'),
   SharpArrays.EQ(0,SharpArrays.SumScan(SharpArrays.Minus(SharpArrays.MemberOf(txt,"[(<"),SharpArrays.MemberOf(txt,"])>"))))),1),txt);
  return txt;
 }

 // ================= Tile shading (polygon tiling) SPECIAL CASE
 void pTile(double[,] mat)
 {
  // Each row of mat holds the four corners of one tile as eight numbers.
  CloseText();
  catclr(CSCOL,0);
  catclr(CFCOL,1);
  catpg("% Polytile ...");
  // Tiles are written one by one straight into the page, not through PATH.
  for(int i=1;i<=SharpArrays.Rows(mat);i++)
  {
   double[] xym = SharpArrays.Index(mat,i,null);
   string q =
    pfmt(SharpArrays.Index(xym,new int[]{1,2}))+" m "+
    pfmt(SharpArrays.Index(xym,new int[]{3,4}))+" l "+
    pfmt(SharpArrays.Index(xym,new int[]{5,6}))+" l "+
    pfmt(SharpArrays.Index(xym,new int[]{7,8}))+" l";
   // "fb"[1] is 'b' (close, fill and stroke) when CFILL is positive, otherwise 'f' fills only.
   catpg(q+" "+"fb"[1+(CFILL>0?1:0)-1]);
  }
 }

 /// <summary>
 /// Strokes a rectangle given by two corners: {10,20,110,70} gives "10 20 100 50 re S".
 /// </summary>
 void Box(double[] xyxy)
 {
  CloseText();
  double [] xyrl = new double[]{xyxy[0],xyxy[1],xyxy[2]-xyxy[0],xyxy[3]-xyxy[1]};
  catclr(CSCOL,0);
  catpg(pfmt(xyrl)+" re S");
 }

 /// <summary>
 /// Draws the optional shadow first so the box covers it, then the box through catshading.
 /// </summary>
 void Flowbox(double[] xyxy,double radius,bool shadow)
 {
  CloseText();
  double [] xyrl = new double[]{xyxy[0],xyxy[1],xyxy[2]-xyxy[0],xyxy[3]-xyxy[1]};
  string q;
  Color shadowColour;
  double[] shadowOffset;
  if(shadow)
  {
   // The shadow colour comes from the background colour and the shadow opacity.
   shadowColour=makeShadow(SHADOW[2],CBCOL);
   shadowOffset=new double[]{SHADOW[0],SHADOW[1]};
   // CFILL is set to 15 so catclr does not lighten the shadow colour, then restored for the box.
   int fill=CFILL;setpattern(15);catclr(shadowColour,1);CFILL=fill;
   if(radius>0)
    catpg(roundrect(radius,SharpArrays.Plus(xyrl,new double[]{shadowOffset[0],shadowOffset[1],0,0}))+"F");
   else
    catpg(pfmt(SharpArrays.Plus(xyrl,new double[]{shadowOffset[0],shadowOffset[1],0,0}))+" re F");
  }

  // Sets pen and fill colours; catshading may set the fill colour again for its pattern.
  catclr(CSCOL,0);catclr(CFCOL,1);
  if(radius>0)
   q=roundrect(radius,xyrl);
  else
   q=pfmt(xyrl)+" re ";
  // The stroke width decides whether the box outline is drawn as well as its fill.
  string r=catshading(xyrl,CFCOL,CFILL,CWIDTH,q);
  catpg(r);
 }

 /// <summary>
 /// Dash arrays for styles 1 to 7, scaled in setlinestyle by the larger of 1 and 1.5 times the line
 /// width; empty entries draw solid lines.
 /// </summary>
 double[][] _setdash = new double[][]{
 new double[0],new double[]{4,3},new double[]{0.01,2},new double[]{4,1.5,0.1,1.5},
 new double[]{4,1.5,0.1,1.5,0.1,1.5},new double[0],new double[0]};

 /// <summary>
 /// Eight axis directions as x0,y0,x1,y1 fractions of a box, used by tile ids 24 to 31; the second
 /// row runs left to right across the middle.
 /// </summary>
 double[][] _axial = new double[][]{
  new double[]{0.1,0.9,0.9,0.1},
  new double[]{0.1,0.5,0.9,0.5},
  new double[]{0.1,0.1,0.9,0.9},
  new double[]{0.5,0.1,0.5,0.9},
  new double[]{0.9,0.1,0.1,0.9},
  new double[]{0.9,0.5,0.1,0.5},
  new double[]{0.9,0.9,0.1,0.1},
  new double[]{0.5,0.9,0.5,0.1},
  };

 /// <summary>
 /// Computes (c + prop·255)/(prop+1) per component, rounded to the nearest integer.
 /// </summary>
 int[] AddWhite(double prop,int[] rgb)
 {
  // Linear mix to image white for 50%-tone effects
  return SharpArrays.Floor(SharpArrays.Plus(0.5,SharpArrays.Divide(SharpArrays.Plus(rgb,prop*255.0),prop+1.0)));
 }

 /// <summary>
 /// Places an image in the box given by two corners and records it as a page annotation, so its
 /// object is written once at the end.
 /// </summary>
 void bitmap(Image bmp,string file,string uri,double[] xyxy,bool photo)
 {
	int i,nbit,type;
	double[,] corners = SharpArrays.Reshape(new int[]{2,2},xyxy);
	double[] xy  = SharpArrays.Index(corners,1,null);
	double[] wh  = SharpArrays.Minus(SharpArrays.Index(corners,2,null),xy);
	// Expand inserts the zeros: for {10,20,110,70} the matrix is "100 0 0 50 10 20", which maps
	// the image's unit square onto the box.
	double[] mtx = SharpArrays.Expand(new int[]{1,0,0,1,1,1},SharpArrays.Join(wh,xy));

	// The page list comes before the document list, and the colour and count lists below are
	// joined in the same order so i refers to the same entry in each.
	Image[] axv   = inlineJoinFirst(pageannotpix,globalannotpix);
	i     = findbmp(axv,bmp);

	// A photograph is reused whenever the same Image object was seen; any other image is reused
	// only if the background colour matches, as it is deflated against that colour.
	if(i<=axv.Length && (photo || CBCOL==inlineJoin(pageannotbcols,globalannotbcols)[i-1]))
	{
	 // reuse the image already written
	 nbit=((int[])SharpArrays.Join(pageannotcounts,globalannotcounts))[i-1];
	 type=4;
	}
	else
	{
	 // A new image object takes the next annotation number.
	 currannot++;
	 nbit=currannot;
	 type=3;
	}
	// The resource name matches the /XObject entries showpage builds from the same number.
	file="/IMG"+nbit;
	
	pageannottypes = (int[])SharpArrays.Join(pageannottypes,type);
	pageannotcounts=(int[])SharpArrays.Join(pageannotcounts,nbit);
	// The "JPG" prefix tells MakeAnnotations to write a JPEG stream.
	pageannottxts  =(string[])SharpArrays.Join(pageannottxts,new string[]{(photo?"JPG":"")+" picture"});
	pageannotpix   =(Image[])inlineJoin(pageannotpix,bmp);
	pageannotbbxs  =(double[][])SharpArrays.Join(pageannotbbxs,new double[][]{xyxy});
	pageannotbcols =(Color[])inlineJoin(pageannotbcols,CBCOL);

	// Do is not allowed inside a text object, so any open text block is closed first.
	CloseText();
	
	// q and Q keep the image matrix from affecting later drawing.
	catpg("q "+pfmt(mtx)+" cm");
    catpg(file+" Do Q");

 }

 /// <summary>
 /// Returns the 1-based position of the same Image object, or one past the end when absent.
 /// </summary>
 int findbmp(Image[] bmpv,Image bmpitem)
 {
  int rv=1+bmpv.Length;
  for(int i=1;i<=bmpv.Length;i++)
  {
   // The == operator compares Image references, not pixels.
   if(bmpv[i-1]==bmpitem)
   {
    rv=i;
    return rv;
   }
  }
  return rv;
 }

 /// <summary>
 /// Returns a new array with one image appended; the input array is not changed.
 /// </summary>
 Image[] inlineJoin(Image[] mylarg, Image myrarg)
 {
    int firstLength = mylarg.Length;
    Image[] result = new Image[firstLength + 1];
    
    for (int _k = 0; _k < firstLength; _k++)
    {
        result[_k] = mylarg[_k];
    }

    result[firstLength] = myrarg;

    return result;
}

 Color[] inlineJoin(Color[] mylarg,Color myrarg)
 {
   int firstLength = mylarg.Length;
    Color[] result = new Color[firstLength + 1];
    
    for (int _k = 0; _k < firstLength; _k++)
    {
        result[_k] = mylarg[_k];
    }

    result[firstLength] = myrarg;

    return result;
 }

 Image [] inlineJoin(Image[] mylarg,Image[] myrarg)
 {
    int firstLength = mylarg.Length;
    int secondLength = myrarg.Length;

    Image[] result = new Image[firstLength + secondLength];
    
    for (int _k = 0; _k < firstLength; _k++)
    {
        result[_k] = mylarg[_k];
    }

    for (int _k = 0; _k < secondLength; _k++)
    {
        result[_k + firstLength] = myrarg[_k];
    }

    return result;
}

 /// <summary>
 /// Joins vectors the same way as inlineJoin; the page list comes first.
 /// </summary>
 Image [] inlineJoinFirst(Image[] mylarg,Image[] myrarg)
 {
  return inlineJoin(mylarg,myrarg);
 }

 Color [] inlineJoin(Color[] mylarg,Color[] myrarg)
 {
   int firstLength = mylarg.Length;
    int secondLength = myrarg.Length;

    Color[] result = new Color[firstLength + secondLength];
    
    for (int _k = 0; _k < firstLength; _k++)
    {
        result[_k] = mylarg[_k];
    }

    for (int _k = 0; _k < secondLength; _k++)
    {
        result[_k + firstLength] = myrarg[_k];
    }

    return result;
 }

 /// <summary>
 /// Every text written to the document ends with a line feed.
 /// </summary>
 void cat(string tv)
 {
  PDF.Append(tv+lf);
 }

 void catpg(string tv)
 {
  thispg.Append(tv+lf);
 }

 /// <summary>
 /// Collects decoration lines that CloseText appends after the next ET.
 /// </summary>
 void catdec(string tv)
 {
  thisdec.Append(tv+lf);
 }

 /// <summary>
 /// Writes the text position only when a move is pending: {100,200} gives "1 0 0 1 100 200 Tm".
 /// </summary>
 void catmove(double[] XY)
 {
  if(pendingmove)
  {
   pendingmove=false;
   catpg(pfmt(SharpArrays.Join(new int[]{1,0,0,1},XY))+" Tm ");
  }
 }

 /// <summary>
 /// Writes one numbered object and records its offset.
 /// </summary>
 void catobj(string comment,string obj)
 {
  int n = 1+XREF.Length;
  // The offset is taken before the text is appended, so it points at "n 0 obj".
  XREF = SharpArrays.Join(XREF,CurrSize());
  // The header is cut or padded to ten characters before the comment.
  obj = SharpArrays.Take(10,n+" 0 obj")+"% "+comment+lf+obj+"endobj"+lf;
  cat(obj);
 }

 // ====== Annotations =====
 void catannot(string URI, double[] xywh)
 {
  // Points without a link text get no annotation.
  if(!SharpArrays.IsEmpty(URI))
  {
   // Turns x, y, width, height into the two corners of /Rect: {10,20,30,40} gives {10,20,40,60}.
   double[] xywh2 = (double[])SharpArrays.Plus(SharpArrays.Reshape(4,SharpArrays.Index(xywh,new int[]{1,2})),
                                      SharpArrays.Join(new int[]{0,0},SharpArrays.Index(xywh,new int[]{3,4}))).Clone();
   // The link object later takes this number in MakeAnnotations.
   currannot++;

   pageannottypes = (int[])SharpArrays.Join(pageannottypes,1);
   pageannotcounts= (int[])SharpArrays.Join(pageannotcounts,currannot);
   pageannottxts  = (string[])SharpArrays.Join(pageannottxts,new string[]{URI});
   pageannotbbxs  = (double[][])SharpArrays.Join(pageannotbbxs,new double[][]{xywh2});
   pageannotbcols = (Color[])inlineJoin(pageannotbcols,CBCOL);
   // A null image keeps the six page annotation lists the same length.
   pageannotpix   = inlineJoin(pageannotpix,(Image)null);
  }
 }

 /// <summary>
 /// Records the shading dictionary with the next annotation number and returns its name for the sh
 /// operator.
 /// </summary>
 string addgradient(string defn,double[] bbx)
 {
  // Register a shading dictionary as a page annotation and return its resource name
  currannot++;
  string name = "/GR"+currannot;
  pageannottypes = SharpArrays.Join(pageannottypes,2);
  pageannotcounts= SharpArrays.Join(pageannotcounts,currannot);
  pageannottxts  = SharpArrays.Join(pageannottxts,new string[]{defn});
  pageannotbbxs  = SharpArrays.Join(pageannotbbxs,new double[][]{bbx});
  pageannotbcols = inlineJoin(pageannotbcols,CBCOL);
  Image none=null;
  // No image for a shading, but the lists stay parallel.
  pageannotpix   = inlineJoin(pageannotpix,none);
  return name;
 }

 /// <summary>
 /// Writes a colour operator only when the colour differs from the one last written.
 /// </summary>
 void catclr(Color CLR,int fill)
 {
  // fill: 0 stroke colour, 1 fill colour (patterned), 2 plain fill colour
  switch(fill)
  {
   case 0:
    // SC holds the last stroke colour written with RG.
    if(SC!=CLR)
    {
     SC=CLR;
     catpg(cfmt(CLR)+" RG");
    }
    return;
   case 1:
    // Pattern 1 to 7 lightens by that pattern, 8 uses the background, 9 to 14 use pattern 4, and
    // 16 to 23 use CFILL-15 capped at 7: CFILL 17 gives Mix(colour,2); 0, 15 and others keep the
    // colour.
    if(SharpArrays.MemberOf(CFILL,SharpArrays.Range(7)))
     CLR=Mix(CLR,CFILL);
    else if(CFILL==8)
     CLR=CBCOL;
    else if(SharpArrays.MemberOf(CFILL,new int[]{9,10,11,12,13,14}))
     CLR=Mix(CLR,4);
    else if(SharpArrays.MemberOf(CFILL,SharpArrays.Plus(15,SharpArrays.Range(8))))
     CLR=Mix(CLR,Math.Min(7,CFILL-15));
    // FC holds the last fill colour written with rg.
    if(FC!=CLR)
    {
     FC=CLR;
     catpg(cfmt(CLR)+" rg");
    }
    return;
   case 2:
    if(FC!=CLR)
    {
     FC=CLR;
     catpg(cfmt(CLR)+" rg");
    }
    return;
   default:
    return;
  }
 }

 /// <summary>
 /// xyr holds the lower-left corner and the diameter.
 /// </summary>
 string cathighlight(Color clr,double[] xyr)
 {
  // Radial highlight shading for a circular marker in box xyr (x y diameter)
  double[] xy = SharpArrays.Index(xyr,new int[]{1,2});
  // Inner circle at x+0.25d, y+0.75d with radius 0.01d; outer circle at the centre with radius
  // 0.6d: d=10 at (0,0) gives 2.5 7.5 0.1 5 5 6.
  double[] rc = SharpArrays.Join(SharpArrays.Plus(xy,SharpArrays.Times(new double[]{0.25,0.75},xyr[2])),0.01*xyr[2]);
  rc = SharpArrays.Join(rc,SharpArrays.Join(SharpArrays.Plus(xy,0.5*xyr[2]),0.6*xyr[2]));
  string s = shadingdict(3,true,rc,"1 1 1",cfmt(clr),"1");
  string gr = addgradient(s,new double[0]);
  // The caller puts the circle path in front; W n clips to it and sh paints white to the fill
  // colour inside the clip.
  return "q W n "+gr+" sh Q n";
 }

 /// <summary>
 /// type 2 is axial and type 3 radial; the coordinates and the exponential function go into one
 /// shading dictionary.
 /// </summary>
 string shadingdict(int type,bool extend,double[] coords,string c0,string c1,string n)
 {
  string s = "<<"+lf+" /ShadingType "+type+lf+" /ColorSpace /DeviceRGB"+lf;
  if(extend)
   s += " /Extend [true true]"+lf;
  s += " /Coords ["+pfmt(coords)+"] "+lf;
  // A type 2 function interpolates from C0 to C1 with exponent N.
  s += " /Function << /FunctionType 2 /Domain [0 1] ";
  s += "/C0 ["+c0+"] /C1 ["+c1+"] /N "+n+" >>"+lf+">>"+lf;
  return s;
 }

 /// <summary>
 /// Returns {x,y,x,y} plus frac times {w,h,w,h}: box {0,0,100,50} with {0.1,0.5,0.9,0.5} gives
 /// {10,25,90,25}.
 /// </summary>
 double[] shadeline(double[] box,double[] frac)
 {
  // Axis end points as fractions of the box
  return SharpArrays.Plus(SharpArrays.Reshape(4,SharpArrays.Index(box,new int[]{1,2})),
   SharpArrays.Times(frac,SharpArrays.Reshape(4,SharpArrays.Index(box,new int[]{3,4}))));
 }

 /// <summary>
 /// Returns the path text plus the paint operators for a fill pattern; gradient patterns also
 /// register shading dictionaries through addgradient.
 /// </summary>
 string catshading(double[] xywh,Color clr,int tileid,double lw,string path)
 {
  bool     tint  = true;
  int      tone  = 3;
  double[] nobox = new double[0];
  Color    c0    = Color.White;
  // 'n' (no paint), 'S', 'F' or 'B' from line width and fill: width 1.2 with tile 15 picks index
  // 3, 'B'.
  char     op    = "nSFB"[(lw>0?1:0)+2*(0<tileid?1:0)];
  string   rv, s, gr, url, num, nexp;
  double[] xy = SharpArrays.Index(xywh,new int[]{1,2});
  double[] wh = SharpArrays.Index(xywh,new int[]{3,4});
  double[] m, ctr, rc;

  // A tile id found in _tileid can redirect to another tile id with its own start colour or tone.
  int b = SharpArrays.IndexOf(_tileid,tileid);
  if(b<=_tileid.Length)
  {
   // Tile definitions of the form "n + colour" or "n + tone"
   url = _tileurl[b-1];
   // The text before '+' must be digits after dropping '=' and spaces; "27+3" gives tile 27 with
   // tone 3.
   if(SharpArrays.MemberOf('+',url))
   {
    b   = SharpArrays.IndexOf(url,'+');
    num = SharpArrays.Without(SharpArrays.Take(b-1,url),"= ");
    if(SharpArrays.AndReduce(SharpArrays.MemberOf(num,"0123456789")))
    {
     url    = uc(SharpArrays.Without(SharpArrays.Drop(b,url),"\" "));
     // "0" is prefixed so the parsed text always holds a number.
     tileid = SharpArrays.Floor(SharpArrays.First(SharpArrays.FixInput("0"+num)));
     // A '#' value or any non-digit value is read as an HTML colour and used as the start colour
     // instead of a tint.
     if(SharpArrays.First(SharpArrays.EQ('#',SharpArrays.Take(1,url))))
     {
      c0   = ColorTranslator.FromHtml(url);
      tint = false;
     }
     else if(SharpArrays.AndReduce(SharpArrays.MemberOf(url,"0123456789")))
     {
      tone = SharpArrays.Floor(SharpArrays.First(SharpArrays.FixInput("0"+url)));
     }
     else
     {
      c0   = ColorTranslator.FromHtml(url);
      tint = false;
     }
    }
   }
  }

  // The tile id, possibly redirected above, chooses the fill style.
  switch(tileid)
  {
   case 0: case 1: case 2: case 3: case 4: case 5: case 6: case 7: case 8: case 15:
    rv = path+op;
    break;
   // Ids 9 to 14 fill with the colour mixed as pattern 4.
   case 9: case 10: case 11: case 12: case 13: case 14:
    catclr(Mix(clr,4),1);
    rv = path+op;
    break;
   // Ids 16 to 23 fill with Mix by tileid-15, capped at 7.
   case 16: case 17: case 18: case 19: case 20: case 21: case 22: case 23:
    catclr(Mix(clr,Math.Min(7,tileid-15)),1);
    rv = path+op;
    break;
   // Ids 24 to 31 use rows 1 to 8 of _axial as the gradient axis.
   case 24: case 25: case 26: case 27: case 28: case 29: case 30: case 31:
    // axial gradient across the box
    if(tint) c0 = Mix(clr,tone);
    s  = shadingdict(2,true,shadeline(xywh,_axial[tileid-23-1]),cfmt(c0),cfmt(clr),"1");
    gr = addgradient(s,nobox);
    // The gradient is clipped to the path; the path is stroked again afterwards when there is a
    // line width.
    rv = path+"q W n "+gr+" sh Q n"+(lw>0?" "+path+"S":"");
    break;
   // Horizontal mirror: c0 lies along the middle and clr at both top and bottom edges.
   case 32:
    // mirrored gradient, horizontal bands
    if(tint) c0 = Mix(clr,tone);
    // The whole path is first filled with c0.
    catclr(c0,1);
    rv = path+"F ";
    // Lower half: the axis runs from the middle (c0) down to the bottom edge (clr).
    m  = SharpArrays.Times(xywh,new double[]{1,1,1,0.5});
    s  = shadingdict(2,false,shadeline(m,new double[]{0.5,1,0.5,0}),cfmt(c0),cfmt(clr),"2");
    gr = addgradient(s,nobox);
    rv = rv+path+" q W n "+gr+" sh Q n ";
    m  = SharpArrays.Join(SharpArrays.Plus(xy,SharpArrays.Times(new double[]{0,0.5},wh)),SharpArrays.Times(wh,new double[]{1,0.5}));
    // Upper half: Rotate(2) swaps the ends, so the axis again starts at the middle and ends at the
    // top edge.
    s  = shadingdict(2,false,SharpArrays.Rotate(2,shadeline(m,new double[]{0.5,1,0.5,0})),cfmt(c0),cfmt(clr),"2");
    gr = addgradient(s,nobox);
    rv = rv+path+" q W n "+gr+" sh Q n ";
    rv = tidy(rv+(lw>0?" "+path+" S":""));
    break;
   // Vertical mirror: c0 lies along the centre line and clr at the left and right edges.
   case 33:
    // mirrored gradient, vertical bands
    if(tint) c0 = Mix(clr,tone);
    catclr(c0,1);
    rv = path+"F ";
    m  = SharpArrays.Times(xywh,new double[]{1,1,0.5,1});
    s  = shadingdict(2,false,SharpArrays.Rotate(2,shadeline(m,new double[]{0,0.5,1,0.5})),cfmt(c0),cfmt(clr),"2");
    gr = addgradient(s,nobox);
    rv = rv+path+" q W n "+gr+" sh Q n ";
    m  = SharpArrays.Join(SharpArrays.Plus(xy,SharpArrays.Times(new double[]{0.5,0},wh)),SharpArrays.Times(wh,new double[]{0.5,1}));
    s  = shadingdict(2,false,shadeline(m,new double[]{0,0.5,1,0.5}),cfmt(c0),cfmt(clr),"2");
    gr = addgradient(s,nobox);
    rv = rv+path+" q W n "+gr+" sh Q n ";
    rv = tidy(rv+(lw>0?" "+path+" S":""));
    break;
   // Ids 34 to 39 pick rows 1 to 6 of centres as the highlight point; id 34 uses exponent 2, the
   // others 1.
   case 34: case 35: case 36: case 37: case 38: case 39:
    // radial gradient from a highlight point
    double[][] centres = new double[][]{
     new double[]{0.5,0.5}, new double[]{0.5,0.2}, new double[]{0.2,0.8},
     new double[]{0.2,0.2}, new double[]{0.8,0.2}, new double[]{0.8,0.8}};
    ctr = centres[tileid-33-1];
    if(tint) c0 = Mix(clr,tone);
    nexp = (tileid==34?2:1).ToString();
    // The inner circle sits at the highlight point with radius 0.04 of the shorter side: tile 35
    // on {0,0,100,50} gives (50,10) with radius 2.
    rc = SharpArrays.Join(SharpArrays.Plus(xy,SharpArrays.Times(ctr,wh)),0.04*SharpArrays.MinReduce(wh));
    // The outer circle is centred on the box with radius half the longer side, (50,25) and 50 in
    // that example.
    rc = SharpArrays.Join(rc,SharpArrays.Join(SharpArrays.Plus(xy,SharpArrays.Times(0.5,wh)),0.5*SharpArrays.MaxReduce(wh)));
    s  = shadingdict(3,true,rc,cfmt(c0),cfmt(clr),nexp);
    gr = addgradient(s,nobox);
    rv = path+"q W n "+gr+" sh Q n"+(lw>0?" "+path+"S":"");
    break;
   // Unknown ids fill like 9 to 14.
   default:
    catclr(Mix(clr,4),1);
    rv = path+op;
    break;
  }
  return rv;
 }

 /// <summary>
 /// Each component divided by 256 and rounded to three decimals: (255,128,0) gives "0.996 0.5 0".
 /// </summary>
 string cfmt(Color clr)
 {
  int rgb = clr.ToArgb() & 0xFFFFFF;
  int[] b = SharpArrays.Encode(new int[]{256,256,256},rgb);
  return fixlocale(SharpArrays.Format(SharpArrays.Times(0.001,SharpArrays.Floor(SharpArrays.Plus(0.5,SharpArrays.Times(1000,SharpArrays.Divide(b,256)))))));
 }

 /// <summary>
 /// Strokes a full circle with the pen colour.
 /// </summary>
 void circle(double X,double Y,double R)
 {
  double[] xy = SharpArrays.Join(X,Y);
  CloseText();
  // Drops the first row (centre to start) and the last (end point), leaving the four curve rows of
  // a full turn.
  double[,] bez = SharpArrays.Drop(1,SharpArrays.Drop(-1,wedge2bez(SharpArrays.Join(xy,SharpArrays.Join(R,SharpArrays.Join(0,SharpArrays.PITimes(2))))),1),1);
  string p = pfmt(SharpArrays.Index(bez,1,new int[]{1,2}))+" m ";
  for(int i=1;i<=SharpArrays.Rows(bez);i++)
   p += pfmt(SharpArrays.Index(bez,i,new int[]{3,4,5,6,7,8}))+" c ";
  p += "h ";
  catclr(CSCOL,0);
  // tidy removes the doubled spaces the string joins leave.
  catpg(tidy(p+" S"));
 }

 /// <summary>
 /// After this, FindMap returns empty link texts until setseries runs.
 /// </summary>
 void endseries()
 {
  loc_record=false;
  loc_key=(string) "(nochart)∘(noseries)";
  loc_inx=new int[0];
 }

 void logseries(bool flag)
 {
  Log(SharpArrays.Format(new object[] {"logseries",flag}));
 }

 /// <summary>
 /// Writes the outline root and its entries; their numbers must match the catalog reference and the
 /// page numbers MakeRoot and MakePages predict.
 /// </summary>
 void MakeOutlines(int np)
 {
  // Outlines dictionary: <</Type/Outlines/First n 0 R/Last m 0 R/Count k>>
  if(0<_bkmk.Length)
  {
   // Interactive mode - several levels of outline
   int [] lvls=(int[])_bkmklvl.Clone();
   // The root's /Count is the number of top-level entries plus the children of open entries.
   int count=countoutlines(lvls,_bkmkopen);
   string [,] p=SharpArrays.Reshape(new int[]{1,2},new string[]{"/Type","/Outlines"});
   p=SharpArrays.JoinFirst(p,new string[]{"/Count",count.ToString()});
   // The first entry follows the root, which takes 1+XREF.Length.
   p=SharpArrays.JoinFirst(p,new string[]{"/First",(2+XREF.Length)+" 0 R"});
   // The last top-level entry is the root's number plus the highest position of a level-1
   // bookmark.
   p=SharpArrays.JoinFirst(p,new string[]{"/Last",(1+(XREF.Length+SharpArrays.MaxReduce(SharpArrays.Join(0,SharpArrays.Where(SharpArrays.EQ(lvls,1),lvls.Length)))))+" 0 R"});
   catobj("Outlines",MakeDict(p));
   // n0 is the root's number, so bookmark i becomes object n0+i.
   int n0=XREF.Length;
   string [] ob=formatoutlines();
   for(int i=1;i<=ob.Length;i++)
   {
    string ch=ob[i-1];
    string kind;
    p=new string[0,2];
    // Parent then its children; siblings are linked with /Prev and /Next
    double w=SharpArrays.First(SharpArrays.FixInput(FindKey(ch,"/Count","0 ")));
    if(0d<SharpArrays.Magnitude(w))
    {
    // Parent node
     p=SharpArrays.JoinFirst(p,new string[]{"/Count",pfmt(w)});
     // The first child is the next object; /Last is taken as |Count| objects after this one.
     p=SharpArrays.JoinFirst(p,new string[]{"/First",(2+XREF.Length)+" 0 R"});
     p=SharpArrays.JoinFirst(p,new string[]{"/Last",(1d+(XREF.Length+SharpArrays.Magnitude(w)))+" 0 R"});
     kind="Parent node";
    }
    else
    // leaf node
    kind="Leaf node";

    int n;
    // The parent is the nearest earlier entry with a lower level: for levels {1,2,2,1}, entry 3's
    // parent is entry 1.
    if(1==lvls[i-1])
    p=SharpArrays.JoinFirst(p,new string[]{"/Parent", n0+" 0 R"});
    else
    {
     // seek backwards .. find parent number
     n=i-SharpArrays.IndexOf(SharpArrays.Reverse(SharpArrays.Take(i-1,SharpArrays.LT(lvls,lvls[i-1]))),1);
     p=SharpArrays.JoinFirst(p,new string[]{"/Parent",(n0+n)+" 0 R"});
    }
    string act;
    act=FindKey(ch,"/Action","");
    if(0<act.Length)
    {
     // Doubles each backslash in the action text.
     act=SharpArrays.Compress(SharpArrays.Plus(1,SharpArrays.EQ('\x005c',act)),act);
     p=SharpArrays.JoinFirst(p,new string[]{"/A", act});
    }
    else
    {
     // Page link - there are 2 objects per page
     double k=SharpArrays.First(SharpArrays.FixInput(FindKey(ch,"/Page","1 ")));
     // Page k's dictionary is n0 + bookmark count + 2k: root, bookmarks, page tree, then two
     // objects per page.
     string dest=(n0+(_bkmk.Length+2d*k))+" 0 R ";
     // The view text is added without its brackets, so "[/XYZ 0 792 0]" becomes "/XYZ 0 792 0".
     dest+=SharpArrays.Without(FindKey(ch,"/View","xxx"),"[]");
     p=SharpArrays.JoinFirst(p,new string[]{"/Dest","[ "+dest+" ]"});
    }
    p=SharpArrays.JoinFirst(p,new string[]{"/Title",FindKey(ch,"/Title","NoName")});
    // /Prev is the nearest earlier entry at the same level with no lower level in between: for
    // levels {1,2,1,2}, entry 4 has none because entry 3 separates them.
    if(SharpArrays.MemberOf(lvls[i-1],SharpArrays.Take(i-1,lvls)))
    {
     bool[] sib=SharpArrays.And(
      SharpArrays.EQ(lvls[i-1],SharpArrays.Take(i-1,lvls)),
      SharpArrays.Reverse(
      SharpArrays.AndScan(SharpArrays.Reverse(SharpArrays.LE(lvls[i-1],SharpArrays.Take(i-1,lvls)))))
      );
     if(SharpArrays.OrReduce(sib))
	 {
	  n=i-SharpArrays.IndexOf(SharpArrays.Reverse(sib),1);
      p=SharpArrays.JoinFirst(p,new string[]{"/Prev",(n0+n)+" 0 R"});
	 }
    }
    // /Next is found the same way looking forwards.
    if(SharpArrays.MemberOf(lvls[i-1],SharpArrays.Drop(i,lvls)))
    {
     bool[] sib=SharpArrays.And(SharpArrays.EQ(lvls[i-1],
      SharpArrays.Drop(i,lvls)),SharpArrays.AndScan(SharpArrays.LE(lvls[i-1],SharpArrays.Drop(i,lvls))));
     if(SharpArrays.OrReduce(sib))
	 {
      n=i+SharpArrays.IndexOf(sib,1);
      p=SharpArrays.JoinFirst(p,new string[]{"/Next",(n0+n)+" 0 R"});
     }
    }    
    // Entries are written in bookmark order, so entry i really is object n0+i.
    catobj(kind,MakeDict(p));
   } 
   return;
  }
  // First the parent node
  string [] keys = new string[]{"/Type","/Count","/First","/Last"};
  // Without bookmarks there is one leaf per page, numbered right after this root.
  catobj("Outlines",MakeDict(SharpArrays.Laminate(1.5,keys,new string[]{"/Outlines",np.ToString(),(2+XREF.Length) +" 0 R",(1+(XREF.Length+np))+" 0 R"})));
  

  // Next the leaf nodes
  int n1 = XREF.Length;
  keys  = new string[] {"/Parent",        "/Dest", "/Title"      };
  string [] values = new string[]{n1+" 0 R",     "", "" };
  for(int j=1;j<=np;j++)
  {
   // Page j's dictionary is n1+np+2j: the root n1, np leaves, the page tree, then two objects per
   // page.
   values[1] = "["+(n1+np+2*j)+" 0 R /XYZ null null null]" ;
   values[2] = "(Page "+j+")" ;
   string [,] ii = SharpArrays.Laminate(1.5,keys,values);
   if(j!=1)
	ii  = SharpArrays.JoinFirst( ii , new string[]{"/Prev",(n1+(j-1))+" 0 R"});
   if(j!=np)
    ii  = SharpArrays.JoinFirst( ii , new string[]{"/Next",(n1+(j+1))+" 0 R"});
   catobj("Outline "+j,MakeDict(ii));
  }
 }

 /// <summary>
 /// Comments are written into the page only for uncompressed streams.
 /// </summary>
 void comment(string txt)
 {
  if(!_deflate)
  {
   catpg("% "+txt);
  }
 }

 /// <summary>
 /// Counts top-level entries plus the direct children of open entries: levels {1,2,2,1} with only
 /// the first open give 3+1 = 4.
 /// </summary>
 int countoutlines(int[] levels,bool[] isopen)
 {
  int n=0,ne,ol;bool isop;
  for(int i=1;i<=levels.Length;i++)
  {
   ol=levels[i-1];isop=isopen[i-1];
   // ne counts the following entries one level deeper, up to the first entry at this level or
   // above.
   ne=SharpArrays.PlusReduce(
   SharpArrays.And(SharpArrays.AndScan(SharpArrays.LT(ol,SharpArrays.Drop(i,levels))),
   SharpArrays.EQ(SharpArrays.Drop(i,levels),ol+1)));
   if(ne>0)
   {
    // A closed entry adds only itself, and only when it is top-level.
    if(SharpArrays.GT(isop,0))
    n+=SharpArrays.Plus(ne,ol==1);else n=SharpArrays.Plus(n,ol==1);
   }
   else
	n=SharpArrays.Plus(n,ol==1);
  }
  return n;
 }

 /// <summary>
 /// Centres text on the current point by moving back half its width.
 /// </summary>
 void cshow(string txt)
 {
  if(!SharpArrays.IsEmpty(txt))
  {
   double [] cx=stringwidth(fixparens(txt));
   // Opening the text block first makes rmoveto treat the move as a pending text move rather than
   // adding an m to PATH.
   OpenText();
   rmoveto(SharpArrays.Times(-0.5,cx));
   show(txt);
  }
 }

 /// <summary>
 /// Absolute curve; the numbers are read as points and the last point becomes the current point:
 /// {1,2,3,4,5,6} leaves CPT at {5,6}.
 /// </summary>
 void curveto(double[] bez)
 {
  double[,] temp=SharpArrays.Reshape(SharpArrays.Join(SharpArrays.Ceiling(0.5*bez.Length),2),bez);
  CPT=(double[])SharpArrays.Index(temp,SharpArrays.Rows(temp),null).Clone();
  PATH+= pfmt(SharpArrays.Ravel(SharpArrays.Index(temp,null,new int[]{1,2})))+" c ";
 }

 /// <summary>
 /// All three points are offset by the point at the start: CPT {10,10} with {1,0,2,0,3,0} writes
 /// "11 10 12 10 13 10 c".
 /// </summary>
 void rcurveto(double[] bez)
 {
  double[,] temp=SharpArrays.Plus(CPT,SharpArrays.Reshape(SharpArrays.Join(SharpArrays.Ceiling(0.5*bez.Length),2),bez),2);
  CPT=SharpArrays.Index(temp,SharpArrays.Rows(temp),null);
  PATH+= pfmt(SharpArrays.Ravel(SharpArrays.Index(temp,null,new int[]{1,2})))+" c ";
 }

 /// <summary>
 /// Fills PATH with the current pattern and no outline, then clears the path.
 /// </summary>
 void fill()
 {
  CloseText();
  double [] box;
  // Without a box from understone, the box is the extent of the numbers in PATH.
  if(SharpArrays.AndEQ(0,gradientbox))
  {
   // Digits, signs, points and spaces are kept and read as x,y pairs: "10 20 m 50 80 l" gives the
   // box {10,20,40,60}.
   double[,] points= fill_d1(SharpArrays.FixInput(SharpArrays.Intersection(PATH,"0123456789.- ")));
   box = SharpArrays.Join(SharpArrays.MinReduceFirst(points),SharpArrays.Minus(SharpArrays.MaxReduceFirst(points),SharpArrays.MinReduceFirst(points)));
  }
  else
  {
   box=(double[])gradientbox.Clone();
   // The understone box is zeroed in place so it is used only once.
   VectorAmendFill(gradientbox,null,0);
  }
  // Line width 0 makes catshading paint without stroking.
  string r = catshading(box,CFCOL,CFILL,0,PATH+" ");
  catpg(tidy(r));
  newpath();
 }

 /// <summary>
 /// An odd count of numbers drops the last one.
 /// </summary>
 double[,] fill_d1(double[] omega)
 {
    return SharpArrays.Reshape(SharpArrays.Join(SharpArrays.Floor(0.5 * omega.Length), 2), omega);
}
 static int VectorAmendFill(double [] target, int []elided, int data)
 {
  for (int _k = 0; _k < target.Length; _k++)
  target[_k] = data;
  return data;
 }

 /// <summary>
 /// Number formatting follows the current culture, which may write a comma as the decimal
 /// separator; PDF needs a point.
 /// </summary>
 string fixlocale(string txt)
 {
  // Fix output strings to force the use of point not comma for the decimal number
  if(SharpArrays.MemberOf(',',txt))
  {
   char[] b = SharpArrays.Ravel(txt);
   VectorMask(b,SharpArrays.EQ(b,','),'.');
   txt=SharpArrays.Format(b);
  }
  return txt;
 }

 static char VectorMask(char[] target, bool[] mask, char data)
 {
  for(int i=0;i<mask.Length;i++)
   if(mask[i]) target[i]=data;
  return data;
 }

 /// <summary>
 /// "a(b)" becomes "(a\(b\))": each special character is doubled, then its first copy becomes a
 /// backslash.
 /// </summary>
 string fixparens(string txt)
 {
  // Backslash out any round brackets and backslashes in the actual string,
  // then wrap it in parentheses

  bool[] mask;
  int[] pv    ;
  char[]  cv = 
   (SharpArrays.Ravel(txt));

  // Finds round brackets and backslashes.
  mask=SharpArrays.MemberOf(cv,SharpArrays.Ravel("()\x005c"));
  if(SharpArrays.OrReduce(mask))
  {
   // Compress with counts 1 or 2 duplicates each marked character.
   cv=SharpArrays.Compress(SharpArrays.Plus(1,mask),cv);
   pv=SharpArrays.Where(mask,mask.Length);
   // Adding 0,1,2,… shifts each original position past the characters inserted before it: marks at
   // 2 and 4 become 2 and 5.
   pv=SharpArrays.Plus(pv,SharpArrays.Minus(SharpArrays.Range(pv.Length),1));
   VectorAmend(cv,pv,'\x005c');
   txt=SharpArrays.Format(cv);
  }
  // With HTML parsing on, numeric entities become escapes; otherwise known non-ASCII characters
  // do.
  if(_parseHTML)
   txt = ToOctal(txt);
  else
   txt = FixUnicode(txt);
  return '('+txt+')';
 }

 /// <summary>
 /// Characters outside the plain set whose codes appear in uni are replaced by a backslash and the
 /// digits of the win entry at the same position; other characters are left as they are.
 /// </summary>
 string FixUnicode(string txt)
 {
  // Replace known non-ASCII characters by their WinAnsi octal escapes
  char[] cv = SharpArrays.Ravel(txt);
  bool[] plain = SharpArrays.MemberOf(cv,SharpArrays.Ravel("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ abcdefghijklmnopqrstuvwxyz,./;:?\\!'\"$%∧*()-_=+[]{}~@|#&<>"));
  int[] odd = SharpArrays.Where(SharpArrays.Not(plain),cv.Length);
  if(!SharpArrays.IsEmpty(odd))
  {
   // UTF-16 code of each character outside the plain set.
   int[] codes = _ordinal(SharpArrays.Index(cv,odd));
   int[] uni = new int[]{8364,402,8230,8224,8225,8240,8218,8222,8216,8217,8220,8221,8226,8211,8212,8482,339,338,353,352,382,381,376};
   int[] win = new int[]{200,203,205,206,207,211,202,204,221,222,223,224,225,226,227,231,234,214,232,212,236,216,237};
   bool[] known = SharpArrays.MemberOf(codes,uni);
   if(SharpArrays.OrReduce(known))
   {
    int[] esc = SharpArrays.Index(win,SharpArrays.IndexOf(uni,SharpArrays.Compress(known,codes)));
    int[] at  = SharpArrays.Compress(known,odd);
    // Replaces from the last position to the first so earlier positions stay valid as characters
    // are inserted.
    foreach(int k in SharpArrays.Reverse(SharpArrays.Range(at.Length)))
    {
     int p = at[k-1];
     // Replaces the character at p with the escape text.
     cv = SharpArrays.Join(SharpArrays.Take(p-1,cv),SharpArrays.Join('\\',SharpArrays.Join(SharpArrays.Ravel(esc[k-1].ToString()),SharpArrays.Drop(p,cv))));
    }
   }
   txt = SharpArrays.Format(cv);
  }
  return txt;
 }

 /// <summary>
 /// Entities that are too long, too short or not all digits are left unchanged.
 /// </summary>
 string ToOctal(string txt)
 {
  // Replace HTML numeric entities (&#nnn;) by octal escapes; symbols go to
  // the maths font between ⍺ and ⍵
  bool[] hits = SharpArrays.Find("&#",txt);
  if(SharpArrays.OrReduce(hits))
  {
   // Parallel tables: a code found in uni is replaced by the entry at the same position in win.
   int[] win = new int[]{128,131,133,134,135,137,130,132,145,146,147,148,149,150,151,153,156,140,154,138,158,142,159,139,155};
   int[] uni = new int[]{8364,402,8230,8224,8225,8240,8218,8222,8216,8217,8220,8221,8226,8211,8212,8482,339,338,353,352,382,381,376,8249,8250};
   int[] starts = SharpArrays.Where(hits,hits.Length);
   char[] v = SharpArrays.Ravel(txt);
   char[] s;
   int c,e;
   // The replacement keeps the entity's length by padding, so the later start positions stay
   // valid.
   foreach(int x in starts)
   {
    // c is the 1-based position of the ';' counted from the '#'.
    c = SharpArrays.IndexOf(SharpArrays.Drop(x,v),';');
    // Accepts 2 to 5 digits: "&#233;" gives c=5 and the digits "233".
    if(c<8 && c>3 && SharpArrays.AndReduce(SharpArrays.MemberOf(SharpArrays.Take(c-2,SharpArrays.Drop(x+1,v)),SharpArrays.Ravel("0123456789"))))
    {
     e = SharpArrays.Floor(SharpArrays.First(SharpArrays.FixInput(SharpArrays.Take(c-2,SharpArrays.Drop(x+1,v)))));
     // Codes found in _mathdec are then replaced by the entry at the same position in _mathoctal
     // and wrapped in ⍺ and ⍵ for show.
     if(SharpArrays.MemberOf(e,uni))
      e = win[SharpArrays.IndexOf(uni,e)-1];
     // Codes below 256 become three-digit octal escapes: 233 gives "\351"; larger codes become
     // '?'.
     if(SharpArrays.MemberOf(e,_mathdec))
     {
      e = _mathoctal[SharpArrays.IndexOf(_mathdec,e)-1];
      s = SharpArrays.Ravel(SharpArrays.Join("⍺\\",SharpArrays.Join(SharpArrays.Ravel(SharpArrays.Format(e,"000")),'⍵')));
     }
     else if(e<256)
      s = SharpArrays.Join('\\',SharpArrays.Ravel(SharpArrays.Format(SharpArrays.Decode(10,SharpArrays.Encode(new int[]{8,8,8,8},e)),"000")));
     else
      s = SharpArrays.Reshape(1,'?');
     // Overwrites the c+1 characters from '&' to ';' with the replacement and fills the rest with
     // ⍫.
     VectorAmend(v,SharpArrays.Plus(x,SharpArrays.Join(0,SharpArrays.Range(c))),
      SharpArrays.Join(s,SharpArrays.Reshape(1+(c-SharpArrays.Ravel(s).Length),'⍫')));
    }
   }
   // The ⍫ padding is removed once all entities are handled.
   v = SharpArrays.Without(v,'⍫');
   // A ⍵ directly followed by ⍺ is removed so adjacent symbols share one maths run.
   bool[] b = SharpArrays.Find("⍵⍺",v);
   if(SharpArrays.OrReduce(b))
    v = SharpArrays.Compress(SharpArrays.Not(SharpArrays.Or(b,SharpArrays.Rotate(-1,b))),v);
   txt = SharpArrays.Format(v);
  }
  return txt;
 }

 /// <summary>
 /// Writes one stroked line per row: x1 y1 m x2 y2 l S.
 /// </summary>
 string fmtpath(double[,] xym)
 {
  double [] O;
  string rv="";
  for(int i=1;i<=SharpArrays.Rows(xym);i++)
  {
   O=SharpArrays.Index(xym,i,null);
   // The numbers are formatted as they are, without the rounding pfmt applies.
   rv=rv+SharpArrays.Format(SharpArrays.Index(O,new int[]{1,2}))
		 +" m "
		 +SharpArrays.Format(SharpArrays.Index(O,new int[]{3,4}))
		 +" l S "+lf;
  }
  rv=fixlocale(rv);
  return rv;
 }

 /// <summary>
 /// Outline strings are later read back by FindKey in MakeOutlines.
 /// </summary>
 string[] formatoutlines()
 {
  // Outline entries as pdfmark strings. Parent nodes carry the number of
  // children (negative when closed).
  int     lvl,kids,pg;
  bool    isopen;
  string  title,xyz,txt;
  int []  nums;
  string[] rv = new string[0];
  for(int i=1;i<=_bkmk.Length;i++)
  {
   title = _bkmk[i-1];
   lvl   = _bkmklvl[i-1];
   isopen= _bkmkopen[i-1];
   pg    = _bkmkpg[i-1];
   xyz   = _bkmkxyz[i-1];
   // nums holds the levels of the entries after this one.
   nums  = SharpArrays.Drop(i,_bkmklvl);
   txt ="[";
   // Direct children are the following entries one level deeper, up to the first entry at this
   // level or above.
   kids  = SharpArrays.PlusReduce(SharpArrays.And(SharpArrays.AndScan(SharpArrays.LT(lvl,nums)),SharpArrays.EQ(nums,lvl+1)));
   if(kids>0)
   {
    if(SharpArrays.GT(isopen,0))
	  txt+= "/Count "+kids+' '; else txt+= "/Count -"+kids+' ';
   }
   // Example for a page entry: "[/Count 2 /Page 3 /View [/XYZ 0 792 0] /Title (Intro) /OUT
   // pdfmark" for an open entry with two children.
   if(pg>0)
   {
    // It's a page ..
    txt +="/Page "+pg+' ';
	txt += "/View [/XYZ "+SharpArrays.Format(xyz)+"] ";
   }
   else if(SharpArrays.OrReduce(SharpArrays.Find(".pdf",lc(xyz))))
   {
	// A target containing ".pdf" opens another file with GoToR.
	txt+="/Action << /S /GoToR /F "+fixparens(xyz)+" >> ";
   }
   else
   {
	// Any other target becomes a URI action.
	txt+="/Action << /S /URI /URI "+fixparens(xyz)+" >> ";
   }
   // The title is escaped and parenthesised by fixparens.
   txt+="/Title "+fixparens(title)+" /OUT pdfmark";
   rv=(string[])SharpArrays.Join(rv, new string[]{txt});
  }
  return rv;  
 }

 /// <summary>
 /// Pop throws on an empty stack, so each grestore needs a matching gsave.
 /// </summary>
 void grestore()
 {
  string tv="Q";
  var gs=(ArrayList)GSTATE.Pop();
  // Reads the entries in the order gsave pushed them; entry 0 is not read back.
  PATH     =(string)gs[1];
  CFCOL    =(Color )gs[2];
  CSTYLE   =(int   )gs[3];
  CWIDTH   =(double)gs[4];
  CMARK    =(int   )gs[5];
  CBCOL    =(Color )gs[6];
  CEFFECT  =(int []) gs[7];
  CCRISP   =(bool  ) gs[8];
  CFILL    =(int   ) gs[9];
  CSCOL    =(Color ) gs[10];
  CloseText();
  // Q restores the viewer's colours and width, so the trackers are forced to write them again.
  InvalidateColours();
  catpg(tv);
 }

 /// <summary>
 /// Saves the drawing state in the same order grestore reads it.
 /// </summary>
 void gsave()
 {
  string tv ="q";
  var gs = new ArrayList();

  gs.Add(CTM);gs.Add(PATH);gs.Add(CFCOL);gs.Add(CSTYLE);
  gs.Add(CWIDTH);gs.Add(CMARK);gs.Add(CBCOL);gs.Add(CEFFECT);
  gs.Add(CCRISP);gs.Add(CFILL);gs.Add(CSCOL);
  // Pushes before writing q so the stack and the page stream stay in step.
  GSTATE.Push(gs);
  CloseText();
  catpg(tv);
 }

 /// <summary>
 /// Draws one horizontal line per grid value from x1 to x2.
 /// </summary>
 void hGrid(double[] grid,double x1,double x2)
 {
  double[,] vec=SharpArrays.Join(x1,SharpArrays.Join(grid,SharpArrays.Laminate(1.5,x2,grid)));
  int len=grid.Length;
  // An empty grid writes nothing, not even a colour.
  if(0==len) return;
  CloseText();
  catclr(CSCOL,0);
  catpg(fmtpath(vec));
 }

 /// <summary>
 /// Draws one vertical line per grid value from y1 to y2.
 /// </summary>
 void vGrid(double[] grid,double y1,double y2)
 {
  double[,] vec=SharpArrays.Join(grid,SharpArrays.Join(y1,SharpArrays.Laminate(1.5,grid,y2)));
  int len=grid.Length;
  if(0==len) return;
  // Re-lays the values as len rows of four numbers, read by fmtpath as the start and end points of
  // each line.
  vec=SharpArrays.Reshape(SharpArrays.Join(len*2,2),vec);
  vec=SharpArrays.Reshape(SharpArrays.Join(len,4),vec);
  CloseText();
  catclr(CSCOL,0);
  catpg(fmtpath(vec));
 }

 /// <summary>
 /// Moves back by the measured width times align: width 40 with align 0.5 moves {-20,0}.
 /// </summary>
 void HTMAlign(double align) {
  rmoveto(SharpArrays.Take(2,-1*(_htmwidth*align))) ;
 }

 void HTMClear() {
  _htmwidth=0;
 }

 /// <summary>
 /// Adds the width of each text to the running total HTMAlign uses; HTMClear resets it.
 /// </summary>
 void HTMWidth(string txt) {
  if(!SharpArrays.IsEmpty(txt)) {
   txt=fixparens(txt);
   _htmwidth+=measure(txt,currfd);
  }
 }

 string lc(string v)
 {
  return v.ToLower();
 }

 string uc(string v)
 {
  return v.ToUpper();
 }

 /// <summary>
 /// Two decimals; pfmt rounds to one and tmfmt to three.
 /// </summary>
 string lfmt(double vec)
 {
  return fixlocale((0.01*SharpArrays.Floor(0.5+100d*vec)).ToString());
 }

 string lfmt(double[] vec)
 {
  return fixlocale(SharpArrays.Format(SharpArrays.Times(0.01,SharpArrays.Floor(SharpArrays.Plus(0.5,SharpArrays.Times(100,vec))))));
 }

 /// <summary>
 /// Rounds half up: 12.36 gives 12.4 and -0.25 gives -0.2.
 /// </summary>
 string pfmt(double vec)
 {
  return fixlocale((0.1*SharpArrays.Floor(0.5+10d*vec)).ToString());
 }

 string pfmt(int[] vec)
 {
  return fixlocale(SharpArrays.Format(SharpArrays.Times(0.1,SharpArrays.Floor(SharpArrays.Plus(0.5,SharpArrays.Times(10,vec))))));
 }

 string pfmt(double[] vec)
 {
  return fixlocale(SharpArrays.Format(SharpArrays.Times(0.1,SharpArrays.Floor(SharpArrays.Plus(0.5,SharpArrays.Times(10,vec))))));
 }

 string tmfmt(double[] vec)
 {
  return fixlocale(SharpArrays.Format(SharpArrays.Times(0.001,SharpArrays.Floor(SharpArrays.Plus(0.5,SharpArrays.Times(1000,vec))))));
 }

 /// <summary>
 /// Removes the first space of each pair, so "a   b" becomes "a b".
 /// </summary>
 string tidy(string str)
 {
  // Remove doubled spaces
  return SharpArrays.Compress(SharpArrays.Not(SharpArrays.Find("  ",str)),str);
 }

 /// <summary>
 /// "Arial" with style 3 gives "Arial,Bold Italic"; style 0 gives "Arial" and style 2
 /// "Arial,Italic".
 /// </summary>
 string makettfn(string name,int style)
 {
  // TrueType name such as "Arial,BoldItalic"
  string rv = SharpArrays.Take(-1+SharpArrays.IndexOf(name,','),name);
  if(style>0)
  {
   // For any non-zero style, text from " Regular" onwards is dropped.
   rv = SharpArrays.Take(-1+SharpArrays.IndexOf(SharpArrays.Find(" Regular",rv),1),rv);
   rv = rv+",";
  }
  if(SharpArrays.MemberOf(style,new int[]{1,3}))
   rv += "Bold";
  // Italic is not added to a name that already contains " Oblique".
  if(style>1 && !SharpArrays.OrReduce(SharpArrays.Find(" Oblique",rv)))
   rv += (style==3?" ":"")+"Italic";
  return rv;
 }

 /// <summary>
 /// Draws the current marker at each point, scaled by mscale; a scale of 0 skips that point.
 /// </summary>
 void mark(double[,] xym,double[] mscale,object[] marker)
 {
  // No points draw nothing.
  if(SharpArrays.IsEmpty(xym)) return;
  string kind = (string)marker[0];
  int    lw   = 1;
  bool   halo;
  double[,] pts;
  string p;
  switch(kind)
  {
   case "Invisible":
    return;

   case "Vector":
   {
    string defn = (string)marker[1];
    // Vector markers are drawn with line style 1.
    setlinestyle(1);
    for(int i=1;i<=SharpArrays.Rows(xym);i++)
    {
     double sc = mscale[i-1];
     if(0d<sc)
     {
      newpath();
      // Each point starts its own path so ExecutePath moves from the point.
      M(SharpArrays.Index(xym,i,null));
      setlinewidth(lw*sc);
      ExecutePath(sc,defn);
     }
    }
    return;
   }

   case "Draw":
   case "Fill":
   {
    double[] outline = (double[])marker[1];
    halo = (bool)marker[2];
    if(SharpArrays.IsEmpty(outline)) return;
    // The shape is shrunk to 0.8 and read as x,y pairs, the rows in reverse order.
    outline = SharpArrays.Times(outline,0.8);
    double[,] shape = SharpArrays.Reverse(SharpArrays.Reshape(SharpArrays.Join(SharpArrays.Floor(0.5*outline.Length),2),outline));
    // A halo is a wider stroke in the background colour drawn under the marker.
    if(halo)
    {
     catclr(CBCOL,0);
     catpg(lfmt(lw*2.5)+" w");
     markshapes(xym,mscale,shape," S");
    }
    catclr(CFCOL,0);
    string op = " S";
    catpg(lfmt((double)lw)+" w");
    if(SharpArrays.Match("Fill",kind))
    {
     catclr(CFCOL,2);
     // 'b' closes, fills and strokes the shape.
     op = " b";
    }
    markshapes(xym,mscale,shape,op);
    return;
   }

   case "Text":
   {
    string text = (string)marker[1];
    int    fid  = (int)marker[2];
    double size = (double)marker[3];
    OpenText();
    catclr(CFCOL,2);
    // Works per distinct scale so each font size is set once.
    foreach(double sc in SharpArrays.Nub(SharpArrays.Without(mscale,0)))
    {
     double w = measure(text,SharpArrays.Join(size,fid));
     pts = SharpArrays.CompressFirst(SharpArrays.EQ(sc,mscale),xym);
     // Centres the text horizontally and lowers it by 0.35 times the scale.
     MatrixAmendDown(pts,null,1,SharpArrays.Minus(SharpArrays.Index(pts,null,1),0.5*w));
     MatrixAmendDown(pts,null,2,SharpArrays.Minus(SharpArrays.Index(pts,null,2),0.35*sc));
     string cs = psb.GetCharset();
     // Codes are the character set positions plus 32.
     int[] codes = SharpArrays.Plus(32,SharpArrays.IndexOf(cs,text));
     // If any code is above 128 the whole text is written as octal escapes of code-1: position 200
     // gives code 232 and "\347".
     if(SharpArrays.OrReduce(SharpArrays.GT(codes,128)))
      text = SharpArrays.Enlist(JoinEach('\\',FormatEach(SharpArrays.Decode(10,SharpArrays.Encode(new int[]{8,8,8},SharpArrays.Minus(codes,1))))));
     // The font size is the marker size times the point's scale.
     catpg("/F"+fid+" "+pfmt(size*sc)+" Tf");
     for(int k=1;k<=SharpArrays.Rows(pts);k++)
      catpg(pfmt(SharpArrays.Join(new int[]{1,0,0,1},SharpArrays.Index(pts,k,null)))+" Tm ("+text+") Tj");
    }
    return;
   }

   case "Circle":
   {
    int type = (int)marker[1];
    halo = (bool)marker[2];
    // Radii come from the table entry for the marker type, times 0.9 and the scale.
    double[] radii = SharpArrays.Ravel(SharpArrays.Times(mscale,0.9*(new double[]{0.5,1,1.5,2,2.5,2,3.5})[type-8-1]));
    // Types 14 and 15 are drawn as shaded balls; the others as font glyphs.
    if(SharpArrays.MemberOf(type,new int[]{14,15}))
    {
     // shaded balls
     foreach(double rad in SharpArrays.Nub(radii))
     {
      if(0d<rad)
      {
       pts = SharpArrays.CompressFirst(SharpArrays.EQ(rad,radii),xym);
       for(int k=1;k<=SharpArrays.Rows(pts);k++)
       {
        double[,] bez = wedge2bez(SharpArrays.Join(SharpArrays.Index(pts,k,null),SharpArrays.Join(rad,SharpArrays.Join(0,SharpArrays.PITimes(2)))));
        // Starts at the arc start in row 1, columns 7 and 8, then adds the curve rows.
        p = pfmt(SharpArrays.Index(bez,1,new int[]{7,8}))+" m ";
        foreach(int j in SharpArrays.Drop(1,SharpArrays.Drop(-1,SharpArrays.Range(SharpArrays.Rows(bez)))))
         p += pfmt(SharpArrays.Index(bez,j,new int[]{3,4,5,6,7,8}))+" c ";
        if(halo)
        {
         catclr(CBCOL,0);
         // The halo stroke is a fifth of the radius wide.
         catpg(pfmt(rad*0.2)+" w "+p+" S");
        }
        // Box of the ball: lower-left corner and diameter, as cathighlight reads it.
        double[] box = SharpArrays.Join(SharpArrays.Minus(SharpArrays.Index(pts,k,null),SharpArrays.Times(new int[]{1,1},rad)),2d*rad);
        catpg(p+cathighlight(CFCOL,box));
       }
      }
     }
     return;
    }
    // font glyph circles
    radii = SharpArrays.Times(radii,10);
    // Glyph markers are drawn in font 1 at ten times the radius; wf and hf centre the glyph on the
    // point.
    string glyph;
    double wf,hf;
    if(SharpArrays.MemberOf(type,new int[]{12,13}))
    {
     glyph = "\\260";
     wf = 0.4;
     hf = 0.52;
    }
    else
    {
     glyph = "\\225";
     wf = 0.35;
     hf = 0.33;
    }
    foreach(double sz in SharpArrays.Nub(radii))
    {
     if(0d<sz)
     {
      // settext opens a text block and writes the fill colour and font size.
      settext(CFCOL,sz,1);
      double w = wf*sz;
      pts = SharpArrays.CompressFirst(SharpArrays.EQ(sz,radii),xym);
      // Each glyph is shifted left by half its width and down by hf times the size.
      double[,] pos = SharpArrays.Minus(pts,SharpArrays.Join(0.5*w,hf*sz),2);
      for(int k=1;k<=SharpArrays.Rows(pts);k++)
       catpg(pfmt(SharpArrays.Join(new int[]{1,0,0,1},SharpArrays.Index(pos,k,null)))+" Tm ("+glyph+") Tj");
     }
    }
    return;
   }

   default:
    throw new ArgumentException("**** invalid marker type ****");
  }
 }

 /// <summary>
 /// Scales and translates the shape to each point and writes it as one path with the given paint
 /// operator.
 /// </summary>
 void markshapes(double[,] xym,double[] mscale,double[,] shape,string op)
 {
  for(int i=1;i<=SharpArrays.Rows(xym);i++)
  {
   if(0d<mscale[i-1])
   {
    double[,] pts = SharpArrays.Times(mscale[i-1],shape);
    pts = SharpArrays.Plus(pts,SharpArrays.Index(xym,i,null),2);
    string p = pfmt(SharpArrays.Index(pts,1,null))+" m ";
    foreach(int k in SharpArrays.Drop(1,SharpArrays.Range(SharpArrays.Rows(pts))))
     p += pfmt(SharpArrays.Index(pts,k,null))+" l ";
    // Each shape is painted on its own.
    catpg(tidy(p+op));
   }
  }
 }

 /// <summary>
 /// col is 1-based; data must have one value per row.
 /// </summary>
 static double[] MatrixAmendDown(double[,] target,int[] elided,int col,double[] data)
 {
  int rows = SharpArrays.Rows(target);
  for(int i=0;i<rows;i++)
   target[i,col-1] = data[i];
  return data;
 }

 static double[] MatrixAmendAcross(double[,] target,int row,int[] elided,double[] data)
 {
  int cols = SharpArrays.Cols(target);
  for(int i=0;i<cols;i++)
   target[row-1,i] = data[i];
  return data;
 }

 /// <summary>
 /// Indices are 1-based.
 /// </summary>
 static string[] VectorAmend(string[] target,int[] inx,string[] data)
 {
  for(int i=0;i<inx.Length;i++)
   target[inx[i]-1] = data[i];
  return data;
 }

 static char[] VectorAmend(char[] target,int[] inx,char[] data)
 {
  for(int i=0;i<inx.Length;i++)
   target[inx[i]-1] = data[i];
  return data;
 }

 static char VectorAmend(char[] target,int[] inx,char data)
 {
  for(int i=0;i<inx.Length;i++)
   target[inx[i]-1] = data;
  return data;
 }

 static bool VectorAmend(bool[] target,int[] inx,bool data)
 {
  for(int i=0;i<inx.Length;i++)
   target[inx[i]-1] = data;
  return data;
 }

 static int VectorAmend(int[] target,int[] inx,int data)
 {
  for(int i=0;i<inx.Length;i++)
   target[inx[i]-1] = data;
  return data;
 }

 static double[] VectorAmend(double[] target,int[] inx,double[] data)
 {
  for(int i=0;i<inx.Length;i++)
   target[inx[i]-1] = data[i];
  return data;
 }

 static double VectorAmend(double[] target,int[] inx,double data)
 {
  for(int i=0;i<inx.Length;i++)
   target[inx[i]-1] = data;
  return data;
 }

 /// <summary>
 /// Draws bars from corner pairs, each with its fill pattern and an optional link.
 /// </summary>
 void pB(double[,] xyxy)
 {
  CloseText();
  // No rows returns before any colour is written.
  if(SharpArrays.Rows(xyxy)==0) return;
  // Bar outlines use the default colour.
  catclr(defclr,0);
  catclr(CFCOL,1);
  // Fetches one link text per bar even when some bars are skipped, so the series stays aligned.
  string[] map = FindMap(SharpArrays.Rows(xyxy));
  for(int i=1;i<=SharpArrays.Rows(xyxy);i++)
  {
   double[] row = SharpArrays.Index(xyxy,i,null);
   double[] xy  = SharpArrays.Index(row,new int[]{1,2});
   double[] wh  = SharpArrays.Minus(SharpArrays.Index(row,new int[]{3,4}),SharpArrays.Index(row,new int[]{1,2}));
   // Bars with zero or negative width or height are not drawn and get no link.
   if(SharpArrays.AndReduce(SharpArrays.LT(0,wh)))
   {
    double[] box = SharpArrays.Join(xy,wh);
    string q = pfmt(box)+" re ";
    catpg(catshading(box,CFCOL,CFILL,CWIDTH,q));
    catannot(map[i-1],box);
   }
  }
 }

 /// <summary>
 /// Adds a polyline to PATH without painting it; a later stroke or fill paints it.
 /// </summary>
 void pL(double[,] xym)
 {
  int n = SharpArrays.Rows(xym);
  // n is taken before clamping; clamping keeps the rows.
  xym = Limit(xym);
  CloseText();
  // A single point adds nothing.
  if(1<n)
  {
   PATH += pfmt(SharpArrays.Index(xym,1,null))+" m ";
   foreach(int i in SharpArrays.Drop(1,SharpArrays.Range(SharpArrays.Rows(xym))))
    PATH += pfmt(SharpArrays.Index(xym,i,null))+" l ";
  }
 }

 /// <summary>
 /// Column 1 holds each point's marker scale, columns 2 and 3 its position.
 /// </summary>
 void pM(double[,] sxy)
 {
  int n = SharpArrays.Rows(sxy);
  double[] sizes = SharpArrays.Index(sxy,null,1);
  double[,] pts  = SharpArrays.Index(sxy,null,new int[]{2,3});
  pts = Limit(pts);
  string[] map = FindMap(n);
  CloseText();
  mark(pts,sizes,currmarker);
  // Each link is an 8 by 8 box centred on its point.
  if(!SharpArrays.IsEmpty(SharpArrays.Enlist(map)))
  {
   for(int i=1;i<=map.Length;i++)
    catannot(map[i-1],SharpArrays.Join(SharpArrays.Plus(-4,SharpArrays.Index(pts,i,null)),new int[]{8,8}));
  }
 }

 /// <summary>
 /// Draws unconnected line segments, one row of x1 y1 x2 y2 each.
 /// </summary>
 void pT(double[,] xyxy)
 {
  // Styles 0 and 6 draw no lines.
  if(SharpArrays.Rows(xyxy)==0 || SharpArrays.MemberOf(CSTYLE,new int[]{0,6}))
   return;
  CloseText();
  xyxy = Limit(xyxy);
  string p = fmtpath(xyxy);
  catclr(CSCOL,0);
  // Styles 2 to 5 use round caps (1 J) and others butt caps (0 J).
  if(SharpArrays.MemberOf(CSTYLE,new int[]{2,3,4,5}))
   catpg("1 J "+p);
  else
   catpg("0 J "+p);
 }

 /// <summary>
 /// blk is read as bits: blk 5 sets flags[0] and flags[2], a background box and an underline;
 /// flags[3] is the value 8 bit.
 /// </summary>
 void pshow(string txt,double align,int blk,double fs)
 {
  // blk bits: 1 background box, 3 underline, 4 strikethrough
  bool[] flags = SharpArrays.EQ(1,SharpArrays.Reverse(SharpArrays.Encode(SharpArrays.Reshape(8,2),blk)));
  txt = fixparens(txt);
  // pos is where the text starts after alignment; CPT moves to where the text ends.
  double[] pos = (double[])CPT.Clone();
  double[] w   = stringwidth(txt);
  double wid   = w[0];
  double[] r;
  double c;
  // align 0 is left, 0.5 centre and 1 or more right; right-aligned text leaves CPT unchanged.
  switch(SharpArrays.Floor(align*2d))
  {
   case 0:
    CPT = SharpArrays.Plus(CPT,w);
    break;
   case 1:
    pos[0] = pos[0]-wid*0.5;
    CPT = SharpArrays.Plus(CPT,SharpArrays.Times(0.5,w));
    break;
   default:
    pos[0] = pos[0]-wid;
    break;
  }
  // The background box is drawn outside the text block before the text, so the text is drawn over
  // it.
  if(flags[0])
  {
   CloseText();
   double[] box = SharpArrays.Join(SharpArrays.Minus(pos,0.2*fs),SharpArrays.Plus(SharpArrays.Join(wid,fs),SharpArrays.Times(new double[]{0.4,0.1},fs)));
   catpg(cfmt(CBCOL)+" rg "+pfmt(box)+" re F "+cfmt(CFCOL)+" rg ");
  }
  // catmove writes the Tm only if a move is pending.
  OpenText();
  catmove(pos);
  catpg(txt+" Tj");
  // Bold styles 1 and 3 give thicker and further-off decorations.
  if(SharpArrays.MemberOf(_fontstyle[SharpArrays.IndexOf(_fid,currfd[1])-1],new int[]{1,3}))
   fs *= 1.3;
  // The underline lies Ceiling(fs/7) below the baseline with width fs/12, but at least 0.1; fs 14
  // gives 2 below and width about 1.17.
  if(flags[2])
  {
   r = SharpArrays.Join(pos[0],pos[1]-SharpArrays.Ceiling(SharpArrays.Divide(fs,7)));
   c = SharpArrays.Max(0.1,SharpArrays.Divide(fs,12));
   catdec(cfmt(CFCOL)+" RG "+pfmt(c)+" w "+pfmt(r)+" m "+pfmt(SharpArrays.Plus(r,SharpArrays.Join(wid,0)))+" l S");
  }
  if(flags[3])
  {
   r = SharpArrays.Join(pos[0],pos[1]+SharpArrays.Ceiling(SharpArrays.Divide(fs,4)));
   c = SharpArrays.Max(0.1,SharpArrays.Divide(fs,18));
   catdec(cfmt(CFCOL)+" RG "+pfmt(c)+" w "+pfmt(r)+" m "+pfmt(SharpArrays.Plus(r,SharpArrays.Join(wid,0)))+" l S");
  }
 }

 /// <summary>
 /// Each label starts at its own point; pendingmove makes pshow write a Tm for it.
 /// </summary>
 void ptxt(string[] tv,double[,] xym,double align,int blk,double fs)
 {
  for(int i=1;i<=tv.Length;i++)
  {
   double[] xy = SharpArrays.Index(xym,i,null);
   CPT = (double[])xy.Clone();
   pendingmove = true;
   pshow(tv[i-1],align,blk,fs);
  }
 }

 /// <summary>
 /// Relative line; the new point is written as an absolute l.
 /// </summary>
 void rL(double[] xy)
 {
  CPT = SharpArrays.Plus(CPT,xy);
  PATH += pfmt(CPT)+" l ";
 }

 void rlineto(double[] xy)
 {
  rL(xy);
 }

 void rM(double[] xy)
 {
  rmoveto(xy);
 }

 /// <summary>
 /// Inside text, a sideways move waits for the next Tm, and a vertical move with no pending move
 /// changes the text rise.
 /// </summary>
 void rmoveto(double[] xy)
 {
  CPT = SharpArrays.Plus(CPT,xy);
  if(tstate)
  {
   // Any horizontal part makes the move pending, so no rise is written.
   if(0d!=xy[0])
   {
    pendingmove = true;
    return;
   }
   // supsub accumulates, so +3 then -3 returns to the baseline.
   if(SharpArrays.EQ(pendingmove,0))
   {
    // vertical shift only - superscript/subscript
    supsub += xy[1];
    catpg(pfmt(supsub)+" Ts ");
   }
  }
  else
  {
   // Outside text the new point starts a subpath.
   PATH += pfmt(CPT)+" m ";
  }
 }

 /// <summary>
 /// Rotates about the current point by X degrees.
 /// </summary>
 void rotate(double X)
 {
  double deg = SharpArrays.PITimes(SharpArrays.Reciprocal(180));
  double[] cs = SharpArrays.CosSin(X*deg);
  // Builds {cos, sin, -sin, cos, 0, 0}: 90 degrees writes "0 1 -1 0 0 0 cm" after rounding.
  double[,] m = SharpArrays.Take(new int[]{3,3},SharpArrays.Reshape(new int[]{2,2},SharpArrays.Times(new int[]{1,1,-1,1},SharpArrays.Join(cs,SharpArrays.Reverse(cs)))));
  m[2,2] = 1d;
  CloseText();
  // First moves the origin to the current point, which then becomes 0,0.
  catpg(tmfmt(SharpArrays.Ravel(SharpArrays.Join(new int[]{1,0,0,1},CPT)))+" cm");
  CPT = new double[2];
  catpg(tmfmt(SharpArrays.Ravel(SharpArrays.Index(m,null,new int[]{1,2})))+" cm");
 }

 /// <summary>
 /// Rounded rectangle path from x, y, width, height with corner radius r.
 /// </summary>
 string roundrect(double r,double[] xywh)
 {
  // SumScanFirst turns x,y,w,h into the corners x0,y0,x1,y1.
  double[] c4 = SharpArrays.Ravel(SharpArrays.SumScanFirst(SharpArrays.Reshape(new int[]{2,2},xywh)));
  double x0 = c4[0], y0 = c4[1], x1 = c4[2], y1 = c4[3];
  // Each corner's control points lie r-k, about 0.5518·r, from its arc ends, the same
  // quarter-circle factor wedge2bez uses.
  double k  = r*0.4482153;
  string s  = pfmt(SharpArrays.Join(x0+r,y0))+" m "+pfmt(SharpArrays.Join(x1-r,y0))+" l ";
  s += pfmt(new double[]{x1-k,y0,x1,y0+k,x1,y0+r})+" c ";
  s += pfmt(SharpArrays.Join(x1,y1-r))+" l ";
  s += pfmt(new double[]{x1,y1-k,x1-k,y1,x1-r,y1})+" c ";
  s += pfmt(SharpArrays.Join(x0+r,y1))+" l ";
  s += pfmt(new double[]{x0+k,y1,x0,y1-k,x0,y1-r})+" c ";
  s += pfmt(SharpArrays.Join(x0,y0+r))+" l ";
  s += pfmt(new double[]{x0,y0+k,x0+k,y0,x0+r,y0})+" c ";
  s += "h ";
  return s;
 }

 /// <summary>
 /// Right-aligns text by moving back its full width first.
 /// </summary>
 void rshow(string txt)
 {
  double[] w = stringwidth(fixparens(txt));
  rmoveto(SharpArrays.Negate(w));
  show(txt);
 }

 /// <summary>
 /// Writes "sx 0 0 sy 0 0 cm".
 /// </summary>
 void scale(double[] xy)
 {
  // Expand fills the diagonal of an identity pattern with sx, sy and 1.
  double[,] m = SharpArrays.Reshape(new int[]{3,3},SharpArrays.Expand(SharpArrays.Reshape(9,SharpArrays.Take(4,1)),SharpArrays.Join(xy,1)));
  CloseText();
  catpg(tmfmt(SharpArrays.Ravel(SharpArrays.Index(m,null,new int[]{1,2})))+" cm");
 }

 /// <summary>
 /// Writes "1 0 0 1 x y cm".
 /// </summary>
 void translate(double[] xy)
 {
  // Take(-8) puts x and y at positions 7 and 8 of the nine, the translation row.
  double[,] m = SharpArrays.Reshape(new int[]{3,3},SharpArrays.Plus(SharpArrays.Reshape(9,SharpArrays.Take(4,1)),SharpArrays.Take(9,SharpArrays.Take(-8,xy))));
  CloseText();
  catpg(tmfmt(SharpArrays.Ravel(SharpArrays.Index(m,null,new int[]{1,2})))+" cm");
 }

 /// <summary>
 /// Pattern 1 to 7 lightens the background colour; other values keep it.
 /// </summary>
 void setbackground(int pat,Color clr)
 {
  if(SharpArrays.MemberOf(pat,SharpArrays.Range(7)))
   CBCOL = Mix(clr,pat);
  else
   CBCOL = clr;
 }

 /// <summary>
 /// The Q pairs with setcliprect's q and removes the clip.
 /// </summary>
 void setclipoff()
 {
  CloseText();
  catpg("Q");
  // Q also reverts colours and width set since the q.
  InvalidateColours();
 }

 /// <summary>
 /// Corners become x, y, width, height.
 /// </summary>
 void setcliprect(double[] xyxy)
 {
  CloseText();
  double [] xyrl = new double[]{xyxy[0],xyxy[1],xyxy[2]-xyxy[0],xyxy[3]-xyxy[1]};
  // Saves the state before building the rectangle, so the clip can be removed by setclipoff's Q.
  catpg("q "+pfmt(xyrl)+" re W n");
 }

 void setcolour(Color clr)
 {
  CFCOL = clr;
  COPAQ = 1d;
 }

 void setcrisp(bool iscrisp)
 {
  CCRISP = iscrisp;
 }

 void seteffect(int[] ids)
 {
  CEFFECT = (int[])ids.Clone();
 }

 void sethtmparser(bool sw)
 {
  _parseHTML = sw;
 }

 /// <summary>
 /// Picks a dash array, from the document table or the built-in table.
 /// </summary>
 void setlinestyle(int style)
 {
  CSTYLE = style;
  JC = "1 J 1 j ";
  double[] dash;
  // Document-defined dashes are used as given with butt caps.
  if(SharpArrays.MemberOf(style,_dashid))
  {
   dash = _dashdef[SharpArrays.IndexOf(_dashid,style)-1];
   JC = "0 J 1 j ";
  }
  else if(style>0 && style<=_setdash.Length)
  {
   dash = _setdash[style-1];
   // Built-in dashes scale with the width: style 2 at width 2 gives {12,9}.
   dash = SharpArrays.Times(dash,SharpArrays.Max(1,CWIDTH*1.5));
  }
  else
   dash = new double[0];
  // The empty array gives a solid line.
  catpg("["+fixlocale(SharpArrays.Format(dash))+"] 0 d");
 }

 /// <summary>
 /// Writes w only when the width changes.
 /// </summary>
 void setlinewidth(double width)
 {
  CloseText();
  if(CWIDTH!=width)
  {
   CWIDTH = width;
   catpg(lfmt(width)+" w");
  }
 }

 /// <summary>
 /// Sets currmarker for mark: built-in types below 22, document markers from 22.
 /// </summary>
 void setmarker(int type,bool halo)
 {
  CMARK = type;
  double[] shape = new double[0];
  string kind = "Draw";
  if(type<22)
  {
   switch(type)
   {
    // Shapes are x,y pairs traced in order.
    case 1: shape = SharpArrays.Times(0.8,new int[]{-1,1,1,-1,0,0,-1,-1,1,1,0,0,-1,1}); break;
    case 2: shape = new double[]{-1,0,1,0,0,0,0,1,0,-1,0,0,-1,0}; break;
    case 3: shape = SharpArrays.Times(0.8,new int[]{0,1,1,0,0,-1,-1,0,0,1}); break;
    case 4: shape = SharpArrays.Times(0.75,new double[]{1.5,0,-0.5,1.25,-0.5,-1.25,1.5,0}); kind = "Fill"; break;
    case 5: shape = SharpArrays.Times(0.75,new double[]{-1.5,0,0.5,1.25,0.5,-1.25,-1.5,0}); kind = "Fill"; break;
    case 6: shape = new double[]{0,1,1,0,0,-1,-1,0,0,1}; kind = "Fill"; break;
    case 7: shape = new double[]{-1,-1,1,-1,1,1,-1,1,-1,-1}; kind = "Fill"; break;
    // Type 8 draws nothing.
    case 8:
     currmarker = new object[]{"Invisible",type,halo};
     return;
    // Types 9 to 15 are circles drawn by mark's Circle case.
    case 9: case 10: case 11: case 12: case 13: case 14: case 15:
     currmarker = new object[]{"Circle",type,halo};
     return;
    case 16: shape = new double[]{0,-1.5,0,0}; break;
    case 17: shape = new double[]{0,1.5,0,0}; break;
    case 18: shape = new double[]{1.5,0,0,0}; break;
    case 19: shape = new double[]{-1.5,0,0,0}; break;
    case 20: shape = new double[]{0,-1,0,1}; break;
    case 21: shape = new double[]{-1,0,1,0}; break;
   }
   // Coordinates are tripled.
   currmarker = new object[]{kind,SharpArrays.Times(3,shape),halo};
   return;
  }
  // User-defined markers
  int a = SharpArrays.IndexOf(_markid,CMARK);
  // A type missing from _markid draws nothing.
  if(a>_markid.Length)
  {
   currmarker = new object[]{"Invisible",0,false};
   return;
  }
  string defn = _markdef[a-1];
  // A definition starting with '{' is a path for ExecutePath.
  if('{'==SharpArrays.First(defn))
  {
   currmarker = new object[]{"Vector",defn,halo};
   return;
  }
  // "font,size,text" defines a text marker: "ar,10,#65" gives font 5, size 10 and the text "\101".
  if(SharpArrays.MemberOf(',',defn) && !SharpArrays.MemberOf('=',defn))
  {
   // text marker: font,size,text
   currmarker = new object[]{"Text","Hi",5,12};
   // Splits at the last two commas, from the right.
   a = SharpArrays.IndexOf(SharpArrays.Reverse(defn),',');
   string txt = SharpArrays.Take(1-a,defn);
   defn = SharpArrays.Drop(-a,defn);
   a = SharpArrays.IndexOf(SharpArrays.Reverse(defn),',');
   currmarker[3] = SharpArrays.First(SharpArrays.FixInput(SharpArrays.Take(1-a,defn)));
   defn = SharpArrays.Drop(-a,defn);
   if(!SharpArrays.IsEmpty(defn))
   {
    // The first two letters pick a font id; unknown letters give the last entry, 15.
    int[] fids = new int[]{1,5,5,9,13,14,15};
    string[] keys = new string[]{"ti","ar","he","co","sy","za"};
    currmarker[2] = SharpArrays.First(SharpArrays.Index(fids,SharpArrays.IndexOf(keys,new string[]{lc(SharpArrays.Take(2,defn))})));
   }
   // "#" followed by a number is written as that number's octal escape.
   if('#'==SharpArrays.First(txt) && SharpArrays.AndReduce(SharpArrays.MemberOf(SharpArrays.Drop(1,txt),"0123456789 ")))
   {
    int oct = SharpArrays.Decode(10,SharpArrays.Encode(new int[]{8,8,8},SharpArrays.Floor(SharpArrays.First(SharpArrays.FixInput(SharpArrays.Drop(1,txt))))));
    txt = "\\"+oct;
   }
   currmarker[1] = SharpArrays.Format(txt);
   return;
  }
  // Any other definition draws nothing.
  currmarker = new object[]{"Invisible",type,halo};
 }

 void setmediabox(double[] papersize)
 {
  pagebbx = (double[])papersize.Clone();
 }

 /// <summary>
 /// Negative patterns become 0.
 /// </summary>
 void setpattern(int patn)
 {
  CFILL = SharpArrays.Max(0,patn);
 }

 void setpencolour(Color clr)
 {
  CSCOL = clr;
 }

 /// <summary>
 /// Starts recording a series: points are numbered 1 to shape for FindMap.
 /// </summary>
 void setseries(string key,int type,int shape,int lineflag,int markerflag)
 {
  loc_record = true;
  loc_key    = key;
  loc_inx    = SharpArrays.Range(shape);
 }

 void setshade(Color clr)
 {
  CSCOL = clr;
  Log(SharpArrays.Format(new object[]{"setshade",CSCOL}));
 }

 /// <summary>
 /// x and y always replace the offsets.
 /// </summary>
 void setshadow(double x,double y,double opaq)
 {
  VectorAmend(SHADOW,new int[]{1,2},SharpArrays.Join(x,y));
  // A negative opacity keeps the previous one.
  if(opaq>=0d)
   SHADOW[2] = opaq;
 }

 /// <summary>
 /// Square corners write "0 J 0 j", round ones "1 J 1 j".
 /// </summary>
 void setsquare(bool issquare)
 {
  CROUND = !issquare;
  int cap = CROUND ? 1 : 0;
  JC = cap+" J "+cap+" j ";
  CloseText();
 }

 /// <summary>
 /// Also opens a text block and writes the fill colour and font.
 /// </summary>
 void settext(Color clr,double fsz,int fid)
 {
  setcolour(clr);
  seteffect(new int[0]);
  currfd = SharpArrays.Join(fsz,fid);
  OpenText();
  catclr(CFCOL,2);
  catpg("/F"+fid+" "+pfmt(fsz)+" Tf");
 }

 /// <summary>
 /// Fills PATH with the pattern and strokes its outline, then clears the path.
 /// </summary>
 void shade()
 {
  CloseText();
  // The outline is darkened for patterns 15 and above.
  if(CFILL>=15)
   catclr(Darken(CSCOL),0);
  else
   catclr(CSCOL,0);
  // Resets the dash so the outline is solid.
  catpg("[] 0 d");
  catclr(CFCOL,1);
  double [] box;
  if(SharpArrays.AndEQ(0,gradientbox))
  {
   double[,] points= fill_d1(SharpArrays.FixInput(SharpArrays.Intersection(PATH,"0123456789.- ")));
   box = SharpArrays.Join(SharpArrays.MinReduceFirst(points),SharpArrays.Minus(SharpArrays.MaxReduceFirst(points),SharpArrays.MinReduceFirst(points)));
  }
  else
  {
   box=(double[])gradientbox.Clone();
   VectorAmendFill(gradientbox,null,0);
  }
  // Uses the current width, unlike fill.
  string r = catshading(box,CFCOL,CFILL,CWIDTH,PATH+" ");
  catpg(tidy(r));
  newpath();
 }

 /// <summary>
 /// Shows text at the current point and moves CPT by its width.
 /// </summary>
 void show(string txt)
 {
  // Text between ⍺ and ⍵ is set in the maths font (F13)
  OpenText();
  catclr(CFCOL,2);
  double[] pos = (double[])CPT.Clone();
  catmove(pos);
  double[] w;
  // Escaped text without its outer parentheses.
  char[] chars = SharpArrays.Drop(1,SharpArrays.Drop(-1,SharpArrays.Ravel(fixparens(txt))));
  // "x⍺a⍵y" writes "x" in the current font, "a" in font 13 and "y" in the current font.
  if(SharpArrays.MemberOf('⍺',chars))
  {
   w = new double[2];
   while(!SharpArrays.IsEmpty(chars))
   {
    // Without another ⍺ the remaining text is one part.
    int a = SharpArrays.IndexOf(chars,'⍺');
    string part = SharpArrays.Format(SharpArrays.Take(a-1,chars));
    chars = SharpArrays.Drop(a,chars);
    if(!SharpArrays.IsEmpty(part))
    {
     catpg("/F"+currfd[1]+" "+pfmt(currfd[0])+" Tf");
     part = "("+part+")";
     catpg(part+" Tj");
     w[0] = w[0]+measure(part,currfd);
    }
    if(!SharpArrays.IsEmpty(chars))
    {
     a = SharpArrays.IndexOf(chars,'⍵');
     part = SharpArrays.Format(SharpArrays.Take(a-1,chars));
     chars = SharpArrays.Drop(a,chars);
     // The maths part keeps the current size.
     catpg("/F13 "+pfmt(SharpArrays.First(currfd))+" Tf");
     part = "("+part+")";
     catpg(part+" Tj");
     w[0] = w[0]+measure(part,SharpArrays.Join(currfd[0],13));
    }
   }
   // The current font is restored after the last part.
   catpg("/F"+currfd[1]+" "+pfmt(currfd[0])+" Tf");
  }
  else
  {
   txt = fixparens(txt);
   w = stringwidth(txt);
   catpg(txt+" Tj");
  }
  // Only the horizontal width is added.
  CPT = SharpArrays.Plus(CPT,w);
 }

 /// <summary>
 /// Shows text rotated by rtn, shifted along its baseline by ha times its width.
 /// </summary>
 void show3D(string txt,int va,double ha,double rtn,double fs)
 {
  // Blank text writes nothing.
  if(SharpArrays.AndEQ(' ',SharpArrays.Ravel(txt))) return;
  double[] pos = (double[])CPT.Clone();
  txt = fixparens(txt);
  double[] sz = SharpArrays.Join(SharpArrays.First(currfd),measure(txt,currfd));
  // Rotation then translation to the start point.
  double[] m  = cm(mrm(rtn),mtm(pos));
  // ha 0.5 centres the text on the point along the rotated baseline.
  m = cm(mtm(SharpArrays.Negate(SharpArrays.Times(ha,SharpArrays.Join(sz[1],0)))),m);
  // va 4 lowers the text by its full size, va 1 by a third of it.
  if(4==va)
   m = cm(mtm(SharpArrays.Negate(SharpArrays.Join(0,sz[0]))),m);
  else if(1==va)
   m = cm(mtm(SharpArrays.Negate(SharpArrays.Join(0,0.33*sz[0]))),m);
  OpenText();
  catpg(tmfmt(m)+" Tm "+txt+" Tj");
 }

 /// <summary>
 /// Returns {cos, sin, -sin, cos, 0, 0}; omega is in radians.
 /// </summary>
 double[] mrm(double omega)
 {
  // rotation matrix (6 element PDF form)
  double[] cs = SharpArrays.CosSin(omega);
  return SharpArrays.Take(6,SharpArrays.Ravel(SharpArrays.Times(new int[]{1,1,-1,1},SharpArrays.Join(cs,SharpArrays.Reverse(cs)))));
 }

 /// <summary>
 /// Returns {1, 0, 0, 1, x, y}.
 /// </summary>
 double[] mtm(double[] omega)
 {
  // translation matrix (6 element PDF form)
  return SharpArrays.Join(new int[]{1,0,0,1},omega);
 }

 /// <summary>
 /// Treats each as the top two columns of a 3 by 3 matrix with 0 0 1 as third column;
 /// cm(mtm({1,2}),mtm({3,4})) gives mtm({4,6}).
 /// </summary>
 double[] cm(double[] alpha,double[] omega)
 {
  // product of two 6 element PDF matrices
  double[,] a = SharpArrays.Join(SharpArrays.Reshape(new int[]{3,2},alpha),new int[]{0,0,1});
  double[,] b = SharpArrays.Join(SharpArrays.Reshape(new int[]{3,2},omega),new int[]{0,0,1});
  return SharpArrays.Ravel(SharpArrays.Drop(-1,SharpArrays.SumTimes(a,b),2));
 }

 /// <summary>
 /// Returns {width, 0}.
 /// </summary>
 double[] stringwidth(string txt)
 {
  return SharpArrays.Take(2,measure(txt,currfd));
 }

 /// <summary>
 /// Strokes PATH with the pen colour, then clears it even if nothing was drawn.
 /// </summary>
 void stroke()
 {
  if(!SharpArrays.IsEmpty(PATH) && !SharpArrays.MemberOf(CSTYLE,new int[]{0,6}))
  {
   CloseText();
   catclr(CSCOL,0);
   // JC precedes every stroke.
   catpg(JC+tidy(PATH+" S"));
  }
  PATH = "";
 }

 /// <summary>
 /// Writes the recorded annotation objects, the closing text, the xref and the trailer.
 /// </summary>
 void trailer()
 {
  // Must follow the last page so its objects take the numbers assigned while the pages were drawn.
  MakeAnnotations();
  Source(_backend);                          // text included at the end
  MakeXref(rootnode);
  cat("%%EOF");
 }

 /// <summary>
 /// Writes included source text as comment lines between the objects, where ReadComment finds it.
 /// </summary>
 void Source(string text)
 {
  // Empty lines are skipped; with CRLF text the '\r' stays at the end of each line.
  foreach(string line in text.Split('\n'))
   if(0<line.Length)
    cat("% "+line);
 }

 /// <summary>
 /// Shows text turned 90 degrees, running upward from the current point.
 /// </summary>
 void vshow(string txt,double align,int blk,double fs)
 {
  double[] pos = (double[])CPT.Clone();
  txt = fixparens(txt);
  double[] sz = SharpArrays.Join(SharpArrays.First(currfd),measure(txt,currfd));
  bool[] flags = SharpArrays.EQ(1,SharpArrays.Reverse(SharpArrays.Encode(SharpArrays.Reshape(8,2),blk)));
  double[] r;
  double c;
  if(flags[0])
  {
   // With a background, sz becomes {-size, width+0.3·size}, the box width and height turned for
   // upward text.
   sz = SharpArrays.Plus(SharpArrays.Join(0,0.3*sz[0]),SharpArrays.Times(sz,new int[]{-1,1}));
   double[] box = SharpArrays.Minus(pos,SharpArrays.Times(new double[]{0.2,0},sz));
   box[1] = box[1]-align*sz[1];
   box[0] = box[0]+sz[0];
   sz[0] = SharpArrays.Magnitude(sz[0]);
   CloseText();
   catclr(CBCOL,1);
   catpg(pfmt(SharpArrays.Join(box,sz))+" re F");
   OpenText();
   catclr(CFCOL,2);
  }
  // Rotates by a quarter turn, then moves to the start point.
  double[] m = cm(mrm(SharpArrays.PITimes(0.5)),mtm(pos));
  // Shifts along the text by align times its length.
  m = cm(mtm(SharpArrays.Negate(SharpArrays.Times(align,SharpArrays.Join(sz[1],0)))),m);
  catpg(tmfmt(m)+" Tm "+txt+" Tj");
  if(SharpArrays.MemberOf(_fontstyle[SharpArrays.IndexOf(_fid,currfd[1])-1],new int[]{1,3}))
   fs *= 1.3;
  if(flags[2])
  {
   // Decorations are offset sideways in x and run down by the text length.
   r = SharpArrays.Join(pos[0]+SharpArrays.Ceiling(SharpArrays.Divide(fs,7)),pos[1]);
   c = SharpArrays.Max(0.1,SharpArrays.Divide(fs,12));
   catdec(cfmt(CFCOL)+" RG "+pfmt(c)+" w "+pfmt(r)+" m "+pfmt(SharpArrays.Minus(r,SharpArrays.Join(0,sz[1])))+" l S");
  }
  if(flags[3])
  {
   r = SharpArrays.Join(pos[0]-SharpArrays.Ceiling(SharpArrays.Divide(fs,4)),pos[1]);
   c = SharpArrays.Max(0.1,SharpArrays.Divide(fs,18));
   catdec(cfmt(CFCOL)+" RG "+pfmt(c)+" w "+pfmt(r)+" m "+pfmt(SharpArrays.Minus(r,SharpArrays.Join(0,sz[1])))+" l S");
  }
 }

 /// <summary>
 /// Draws an arc or pie slice of radius r from angle from to angle to, in degrees.
 /// </summary>
 void wedge(double x,double y,double r,double from,double to,bool edgeflag)
 {
  // A fill or the edge flag closes the shape through the centre.
  bool closed = edgeflag || CFILL>0;
  // Converts degrees to radians.
  double deg  = 0.01745329252;
  double[] xy = SharpArrays.Join(x,y);
  CloseText();
  // The result is not used, but one series point is consumed so later points keep their links.
  FindMap(1);
  double[,] bez = wedge2bez(SharpArrays.Join(xy,SharpArrays.Join(r,SharpArrays.Times(deg,SharpArrays.Join(from,to)))));
  string p;
  // A full circle or an open arc starts at the arc; a closed wedge starts at the centre with a
  // line to the arc.
  if(!closed || 360d==SharpArrays.Magnitude(to-from))
   p = pfmt(SharpArrays.Index(bez,1,new int[]{7,8}))+" m ";
  else
   p = pfmt(SharpArrays.Index(bez,1,new int[]{1,2}))+" m "+pfmt(SharpArrays.Index(bez,1,new int[]{7,8}))+" l ";
  foreach(int i in SharpArrays.Drop(1,SharpArrays.Drop(-1,SharpArrays.Range(SharpArrays.Rows(bez)))))
   p += pfmt(SharpArrays.Index(bez,i,new int[]{3,4,5,6,7,8}))+" c ";
  if(closed)
   p += "h ";
  catclr(CSCOL,0);
  catclr(CFCOL,1);
  // Square box around the circle, for any shading.
  double[] box = SharpArrays.Join(SharpArrays.Minus(xy,SharpArrays.Times(new int[]{1,1},r)),SharpArrays.Times(new int[]{2,2},r));
  catpg(tidy(catshading(box,CFCOL,CFILL,CWIDTH,p)));
 }

 /// <summary>
 /// Returns rows of eight numbers: start and end points plus control points, already scaled and
 /// moved to the centre.
 /// </summary>
 double[,] wedge2bez(double[] xyrab)
 {
  // Bezier segments for an arc: x y radius from to (radians).
  // Rows: centre-to-start, one row per segment, end point
  double k = 0.5517847;
  double n;
  double[,] rv = SharpArrays.Promote(SharpArrays.Reshape(new int[]{0,8},0));
  // e is the sweep, to minus from.
  double e = SharpArrays.MinusReduce(SharpArrays.Index(xyrab,new int[]{5,4}));
  // One segment per quarter turn or part of one: a sweep of π gives 2 segments of π/2.
  int c = SharpArrays.Ceiling(SharpArrays.Divide(SharpArrays.Magnitude(e),SharpArrays.PITimes(0.5)));
  e = SharpArrays.Divide(e,c);
  // Rows of a unit arc from angle 0: start (1,0), first control, second control, end (cos e, sin
  // e).
  double[,] ac = SharpArrays.Reshape(new int[]{4,2},SharpArrays.Join(1,SharpArrays.Join(0,SharpArrays.Join(1,SharpArrays.Join(0,SharpArrays.Join(0,SharpArrays.Join(0,SharpArrays.Join(SharpArrays.Cos(e),SharpArrays.Sin(e)))))))));
  // The tangent lines at the two ends meet at (1, tan(e/2)).
  double[] r = SharpArrays.Join(1,SharpArrays.Tan(SharpArrays.Divide(e,2)));
  // The first control point's height scales the quarter-turn factor by e over π/2; a quarter turn
  // gives 0.5517847.
  ac[1,1] = n = k*SharpArrays.Divide(e,SharpArrays.PITimes(0.5));
  // The second control lies on the line from the end point towards the tangent meeting point: for
  // a quarter turn it is (0.5518, 1).
  MatrixAmendAcross(ac,3,null,SharpArrays.Plus(SharpArrays.Index(ac,4,null),SharpArrays.Times(SharpArrays.Minus(r,SharpArrays.Index(ac,4,null)),SharpArrays.Divide(n,r[1]))));
  // Points with x near zero get angle ±π/2 directly instead of an arctangent.
  bool[] a = SharpArrays.LT(1e-15,SharpArrays.Magnitude(SharpArrays.Index(ac,null,1)));
  double[] v = SharpArrays.Expand(a,SharpArrays.Atan(SharpArrays.Divide(SharpArrays.Compress(a,SharpArrays.Index(ac,null,2)),SharpArrays.Compress(a,SharpArrays.Index(ac,null,1)))));
  bool[] b = SharpArrays.And(SharpArrays.Not(a),SharpArrays.GT(SharpArrays.Index(ac,null,2),0));
  VectorAmend(v,SharpArrays.Where(b,v.Length),SharpArrays.PITimes(0.5));
  b = SharpArrays.And(SharpArrays.Not(a),SharpArrays.LT(SharpArrays.Index(ac,null,2),0));
  VectorAmend(v,SharpArrays.Where(b,v.Length),-SharpArrays.PITimes(0.5));
  // Distances from the centre: 1 for the ends, the control point's distance for both controls.
  double[] s = SharpArrays.Join(1,SharpArrays.Join(SharpArrays.Reshape(2,SharpArrays.Power(SharpArrays.PlusReduce(SharpArrays.Power(SharpArrays.Index(ac,2,null),2)),0.5)),1));
  // Each segment rotates the unit rows by the start angle plus e for each earlier segment.
  for(int i=1;i<=c;i++)
  {
   double[] x = SharpArrays.Plus(v,xyrab[3]+e*(i-1));
   rv = SharpArrays.JoinFirst(rv,SharpArrays.Ravel(SharpArrays.Times(xyrab[2],SharpArrays.Transpose(SharpArrays.Times(SharpArrays.Reshape(new int[]{2,4},s),SharpArrays.CosSin(x))))));
  }
  // Row 1 holds the centre and the arc start: {0,0,0,0,10,0,10,0} for radius 10 from angle 0.
  rv = SharpArrays.JoinFirst(SharpArrays.Reshape(new int[]{1,8},SharpArrays.Join(new int[4],SharpArrays.Reshape(4,SharpArrays.Times(xyrab[2],SharpArrays.Join(SharpArrays.Cos(xyrab[3]),SharpArrays.Sin(xyrab[3])))))),rv);
  // The last row holds the end point twice, then zeros.
  rv = SharpArrays.JoinFirst(rv,SharpArrays.Reshape(new int[]{1,8},SharpArrays.Take(8,SharpArrays.Reshape(4,SharpArrays.Times(xyrab[2],SharpArrays.Join(SharpArrays.Cos(xyrab[4]),SharpArrays.Sin(xyrab[4])))))));
  // Adds the centre x,y to every pair.
  rv = SharpArrays.Reshape(SharpArrays.Shape(rv),SharpArrays.Plus(SharpArrays.Ravel(rv),SharpArrays.Reshape(SharpArrays.TimesReduce(SharpArrays.Shape(rv)),SharpArrays.Index(xyrab,new int[]{1,2}))));
  return (double[,])rv.Clone();
 }

      
/// <summary>
/// Written as /Title in the document info when not empty.
/// </summary>
string         title ;
/// <summary>
/// True while a BT text block is open.
/// </summary>
bool           tstate ;
/// <summary>
/// x, y, width, height, or all zeros.
/// </summary>
double[]       gradientbox;
object[]       currmarker;

/// <summary>
/// Current text rise from vertical moves inside text.
/// </summary>
double         supsub ;
/// <summary>
/// True when the next text output must write a Tm.
/// </summary>
bool           pendingmove;

int []         XREF;
int []         anchorpage;
string []      anchorname;
int [,]        anchorxy;

/// <summary>
/// Object numbers of the page tree and catalog, and the number of pages finished.
/// </summary>
int            pageroot,rootnode,currpg;
/// <summary>
/// {size, font id} of the current font.
/// </summary>
double []      currfd;
/// <summary>
/// Default colour, also used for bar outlines.
/// </summary>
Color          defclr ;
/// <summary>
/// Font dictionary numbers parallel to _fid; the page box of the document and of the current page.
/// </summary>
int []         fontres;double [] defbbx,pagebbx;
/// <summary>
/// Key and value rows of the current page dictionary.
/// </summary>
string [,]     pagedict;

/// <summary>
/// Width gathered by HTMWidth.
/// </summary>
double         _htmwidth;

/// <summary>
/// Document page box from the command list.
/// </summary>
double []      bbx;
/// <summary>
/// Pen, fill and background colours, and the last fill and stroke colours written.
/// </summary>
Color          CSCOL, CFCOL, CBCOL, FC, SC;

/// <summary>
/// Fonts of the document as parallel arrays.
/// </summary>
int []         _fid;
string []      _fontname;
string []      _fontps;
int []         _mfids;
int [][]       _metrics;
int []         _dashid;
double [][]    _dashdef;
Pen []         _dashpen;
int []         _nibid;
string []      _nibdef;
int []         _markid;
string []      _markdef;
Image []       _markimage;
int []         _tileid;
string []      _tileurl;
Brush []       _tilebrush;
/// <summary>
/// Bookmarks as parallel arrays: title, level, open flag, page and view or target.
/// </summary>
string []      _bkmk;
int []         _bkmklvl;
bool []        _bkmkopen;
int []         _bkmkpg;
string []      _bkmkxyz;

/// <summary>
/// Last annotation object number given out.
/// </summary>
int            currannot ;
/// <summary>
/// Series state read by FindMap.
/// </summary>
bool           loc_record ;
string         loc_key ;
int []         loc_inx;
string         loc_jid ;

              // Annotations: type, object number, text (uri, shading or picture tag),
              // image, box and background colour
int[]         globalannottypes;
/// <summary>
/// Parallel lists: entry i of each describes one annotation.
/// </summary>
int[]         globalannotcounts;
string[]      globalannottxts;
Image[]      globalannotpix;
double[][]    globalannotbbxs;
Color[]      globalannotbcols;

/// <summary>
/// The same lists for the current page; showpage moves them across.
/// </summary>
int[]         pageannottypes;
int[]         pageannotcounts;
string[]      pageannottxts;
Image[]      pageannotpix;
double[][]    pageannotbbxs;
Color[]      pageannotbcols;

// ================ Tooltips ========
string []    _hintkey   ;
/// <summary>
/// Link keys, point numbers and texts read by FindMap.
/// </summary>
string []    _hrefkey   ;
string []    _jskey     ;
string []    _tipkey    ;
int [][]     _hintrc    ;
int [][]     _hrefrc    ;
int [][]     _jsrc      ;
int [][]     _tiprc     ;
string [][]  _hint      ;
string [][]  _href      ;
string [][]  _jsprp     ;
string [][]  _jsval     ;
string [][]  _tip       ;
/// <summary>
/// Text written as comments after the header; _backend before the xref.
/// </summary>
string       _include ;
string       _backend ;
/// <summary>
/// Subset characters parallel to _fid, read by MakeFonts.
/// </summary>
string[]     _subset;

/// <summary>
/// Initial tables; InitGlobals and CreateGlobals replace them before use.
/// </summary>
int []  _fminx     = new int[]{1,2,3,6,7,13,0,0,0,0,0,5,6,5,9,10,9,0,0};
int []  _fontdecor = new int[19];
int []  _fontstyle = new int[]{0,1,2,1,2,0,0,1,2,3,0,0,1,0,0,1,0,1,0};
/// <summary>
/// Chooses ToOctal or FixUnicode in fixparens.
/// </summary>
bool    _parseHTML = true;

/// <summary>
/// Parallel with _mathoctal: ToOctal finds a code here and writes the entry at the same position.
/// </summary>
int []  _mathdec   = new int[]{913,914,915,916,917,918,919,920,921,922,923,924,925,926,927,928,929,931,932,933,934,935,936,937,
 945,946,947,948,949,950,951,952,953,954,955,956,957,958,959,960,961,962,963,964,965,966,967,968,969,977,978,
 8242,8243,8254,8260,8472,8465,8476,8501,8592,8593,8594,8595,8596,8656,8657,8658,8659,8660,8704,8706,8707,8709,
 8711,8712,8713,8715,8719,8721,8722,8727,8730,8733,8734,8736,8743,8744,8745,8746,8747,8756,8764,8773,8776,8800,
 8801,8804,8805,8834,8835,8836,8838,8839,8853,8855,8869,8901,9001,9674,9824,9827,9829,9830};
int []  _mathoctal = new int[]{101,102,107,104,105,132,110,121,111,113,114,115,116,130,117,120,122,123,124,125,106,103,131,127,
 141,142,147,144,145,172,150,161,151,153,154,155,156,170,157,160,162,126,163,164,165,146,143,171,167,112,241,
 242,262,140,244,303,301,302,300,254,255,256,257,253,334,335,336,337,333,42,266,44,306,
 321,316,317,47,325,345,55,52,326,265,245,320,331,332,307,310,362,134,176,100,273,271,272,243,
 263,314,311,313,315,312,305,304,136,327,341,340,252,247,251,250};

/// <summary>
/// UTF-16 code of each character.
/// </summary>
int [] _ordinal(char [] chars)
{
 int [] rv=new int[chars.Length];
 for(int i=0;i<chars.Length;i++)
  rv[i]=chars[i];
  return rv;
}
}
}
