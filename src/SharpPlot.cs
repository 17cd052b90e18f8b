/*
 * Lays out bar charts and box plots, builds bell-curve points, Bezier control points and histogram
 * bins, draws the chart border and title, checks that the plotting area is big enough, and marks
 * runs or repeats of values as missing before plotting. Bars and boxes share one layout scheme:
 * the available length is cut into equal clusters, one slot per series, with gaps weighted by
 * ch_gap and ch_groupgap. Both write the resulting scale and tick positions back into ch_Xscl,
 * ch_Yscl and the tick fields. Colour, pattern, nib and effect lists are rotated by one after each
 * drawn series, and key entries are appended to ch_Kdef, so series consume this shared state in
 * order. Small amend helpers write 1-based columns, cells or index lists into arrays in place.
 */
using System;
using System.Drawing;
using System.Data.OleDb;
using System.Data;

namespace Garvirel
{
public partial class SharpPlot
{
/// <summary>
/// Draws one rectangle per row and column of DATA, with rows as groups along x and columns as
/// series, either side by side or stacked (barstyle 8 or 16). It returns the bar drawing followed
/// by the value-label drawing. NZ is handed column by column to CH_VALUES.
/// </summary>
private psb[] CH_BAR(double[,] DATA, bool[,] NZ)
{
bool VALUE, PLACE, ONTOP;
// VALFORM (valuestyle 2048 or 8192) implies VALUE. Bit 2 puts labels inside the bar, 4096 shows
// them whatever the bar height, and 512 keeps each segment's own value in stacked labels.
bool VALFORM= has(ch_valuestyle,2048)
  || has(ch_valuestyle, 8192);
VALUE= VALFORM || has(ch_valuestyle,1);
PLACE= has(ch_valuestyle,2);
bool VALCEN= has(ch_valuestyle,4096);
//
bool LASTSER, MVALBASE, ALLONE;
// Barstyle 16 also stacks, but the first series is not drawn, so it acts only as an invisible base
// that later series sit on.
bool SKIPFIRST= has(ch_barstyle,16);
bool VALRECT= has(ch_valuestyle,512);
//
bool[] SHOWN, NZCOL;
bool[,] NZMAT;
int SNUMS, SCATS, CPAT;
int[] SHP, EFFX, tempRANGE, NEGIX;
double SERNSZ, CLUST, XSIZE, SPCT, SPMX, GRPSZ, VPLACE, MATOFS;

// MATOFS is the value bars grow from. A baseline or y-intercept is raised to at least the first
// tick. With X at the top the last tick is used. Otherwise it is the last tick capped by max(0,
// first tick): ticks 0..100 give 0, 20..100 give 20, and -50..-10 give -10.
if(!Garvirel.SharpArrays.IsEmpty(ch_baseline)) {
  MATOFS= Garvirel.SharpArrays.Max(
    Garvirel.SharpArrays.First(this.ch_baseline),
    Garvirel.SharpArrays.First(this.ch_ytickcalc));}
else if(!Garvirel.SharpArrays.IsEmpty(ch_yintercept)) {
  MATOFS= Garvirel.SharpArrays.Max(
    Garvirel.SharpArrays.First(this.ch_yintercept),
    Garvirel.SharpArrays.First(this.ch_ytickcalc));}
else if(has(ch_xstyle, 262144)) {
  //X at top.
  MATOFS= Garvirel.SharpArrays.First(Garvirel.SharpArrays.Reverse(this.ch_ytickcalc));}
else {
  MATOFS=Garvirel.SharpArrays.Min(
    Garvirel.SharpArrays.First(Garvirel.SharpArrays.Reverse(ch_ytickcalc)),
    Garvirel.SharpArrays.Max(0, ch_ytickcalc[0]));}
// Missing cells become MATOFS, so after MATOFS is subtracted they have zero height.
NZMAT= Garvirel.SharpArrays.MemberOf(DATA, ch_missingvalue);
DATA=Garvirel.SharpArrays.Plus(
        Garvirel.SharpArrays.Times(DATA, Garvirel.SharpArrays.Not(NZMAT)),
        Garvirel.SharpArrays.Times(NZMAT, MATOFS));
//
ONTOP=has(ch_barstyle, 8) ? true : SKIPFIRST;
double ALLONEPROP, SPTV, VMODE;
double[] SHIFT, XMID, YPOS, BASEY, VALS, COLDATA, BASES, VOFFS;
double[,] BCP;
double[,] DATAY= (double[,]) DATA.Clone();
if(ONTOP) {
  // A missing cell of a later column adds nothing to its stack, rather than MATOFS.
  for(int MC= 2; MC<= Garvirel.SharpArrays.Cols(DATA); MC++) {
    bool[] KEPT= Garvirel.SharpArrays.Not(Garvirel.SharpArrays.Index(NZMAT, null, MC));
    MatrixAmendDown(DATA, null, MC, Garvirel.SharpArrays.Times(Garvirel.SharpArrays.Index(DATA, null, MC), KEPT));
    MatrixAmendDown(DATAY, null, MC, Garvirel.SharpArrays.Times(Garvirel.SharpArrays.Index(DATAY, null, MC), KEPT));}
  // Only the first column is measured from MATOFS. Later columns are heights added onto the
  // running stack, so they keep their raw values.
  MatrixAmendDown(DATA, null, 1,
    Garvirel.SharpArrays.Minus(
      Garvirel.SharpArrays.Index(DATA, null, 1),
      MATOFS));
  // Labels of stacked bars then carry running totals across the series rather than each segment's
  // own value.
  if(!VALRECT) {
    DATAY= Garvirel.SharpArrays.SumScan(DATAY);}}
else {DATA= Garvirel.SharpArrays.Minus(DATA, MATOFS);}

ch_Xscl= 1.0;
XSIZE=getAvailableArea()[0];

SHP=Garvirel.SharpArrays.Shape(DATA);
// SNUMS is the number of rows (groups along x) and SCATS the number of columns (series).
SNUMS= SHP[0]; SCATS=SHP[1];
// ALLONE holds for a single row whose column count equals the x label count, so each series is
// treated as its own x category.
if(SNUMS==1) {ALLONE= SCATS==ch_xlabels.Length;}
else {ALLONE= false;}
// SPMX is the gap between bars of one group and SPCT the gap between groups, both in bar widths.
// For stacks SPMX=-1 makes SCATS+SPMX*(SCATS-1) equal 1, so all series share one slot: 3 series
// give 3-2=1.
if(ONTOP) {SPMX=-1.0;  SPCT=ch_gap;}
else if(1<SCATS & SNUMS==1) {
  SPMX= Garvirel.SharpArrays.Max(0, ch_gap); 
  SPCT= Garvirel.SharpArrays.Max(SPMX, 0.5);}
else if(1<SCATS) {
  SPMX= ch_gap ; SPCT= ch_groupgap ;}
else {
  SPMX= ch_gap ; SPCT= SPMX;}
//
GRPSZ=Garvirel.SharpArrays.Divide(XSIZE, SNUMS*(SPCT+(SCATS+SPMX*(SCATS-1))));
SERNSZ= 0.5*(SPCT*GRPSZ);
CLUST=GRPSZ*(SPCT+(SCATS+SPMX*(SCATS-1)));
// Each series is its own category here, so tick positions step by one bar pitch GRPSZ*(1+SPMX)
// instead of one cluster.
if(ALLONE & 1<SCATS & SNUMS==1 && !ONTOP) {
  SHIFT= Garvirel.SharpArrays.Join(0,
    Garvirel.SharpArrays.Plus(SERNSZ,
      Garvirel.SharpArrays.Times(GRPSZ*(1+SPMX), Garvirel.SharpArrays.Join(0, Garvirel.SharpArrays.Range(SCATS-1)))));
  ALLONEPROP= 1.0 -
    Garvirel.SharpArrays.Divide(SERNSZ+Garvirel.SharpArrays.Divide(GRPSZ, 2), GRPSZ*(1+SPMX));
  SPTV= GRPSZ*(1+SPMX);
  }
else {
  // SHIFT is 0 followed by each cluster's centre. With the example above, SHIFT is 0,100,300, so
  // ALLONEPROP is 100/200=0.5 and the scale SPTV is one cluster width.
  SHIFT= Garvirel.SharpArrays.Join(0,
    Garvirel.SharpArrays.Plus(
      SERNSZ+0.5*(GRPSZ*(SCATS+SPMX*(SCATS-1))),
      Garvirel.SharpArrays.Times(CLUST, Garvirel.SharpArrays.Join(0, Garvirel.SharpArrays.Range(SNUMS-1)))));
  ALLONEPROP= Garvirel.SharpArrays.Divide(SHIFT[1], CLUST);
  SPTV= CLUST;
}
double[,] VALXY, STACK;
string[][] OLABS;
psb RUNPSB;
RUNPSB= new psb();
psb PSBX= new psb();
int SOPS=0;
Color CCOL;
KeyDefinition FK;
int SERNO;
string[][] PCAT= new string[1][];
PCAT[0]= Garvirel.SharpArrays.Reshape(0, new string[] {""});
// OLABS is an empty list of label sets passed to every CH_VALUES call.
OLABS= Garvirel.SharpArrays.Reshape(SOPS, PCAT);

MVALBASE= has(ch_barstyle,4096);
// STACK has two rows of SNUMS entries, both starting at MATOFS. Row 1 is the bottom of the
// negative stack and row 2 the top of the positive stack.
STACK= Garvirel.SharpArrays.Reshape(Garvirel.SharpArrays.Join(2, SNUMS), MATOFS);
for(SERNO= 1; SERNO<= SCATS; SERNO++) {
  COLDATA= Garvirel.SharpArrays.Index(DATA, null, SERNO);
  // Rotating each column of STACK by 1 when the value is non-negative picks row 2 for positive
  // bars and row 1 for negative ones. Side-by-side bars always start at MATOFS because STACK is
  // never advanced for them.
  BASES= Garvirel.SharpArrays.Index(
    Garvirel.SharpArrays.RotateFirst(
      Garvirel.SharpArrays.Promote(Garvirel.SharpArrays.GE(COLDATA, 0)), STACK), 1, null);
  //
  BCP= Garvirel.SharpArrays.Laminate(1.5,
          Garvirel.SharpArrays.Plus(SERNSZ,
            Garvirel.SharpArrays.Times(CLUST, Garvirel.SharpArrays.Join(0, Garvirel.SharpArrays.Range(SNUMS-1)))),
          BASES);
  // BCP starts as left edge and base, duplicated to x,y,x,y. The next two steps widen by GRPSZ and
  // raise by the value, giving left, base, right and top per bar.
  BCP= Garvirel.SharpArrays.Index(BCP, null, new int[] {1,2,1,2});
  MatrixAmendDown(BCP, null, 3, Garvirel.SharpArrays.Plus(
          Garvirel.SharpArrays.Index(BCP, null, 3), GRPSZ));
  MatrixAmendDown(BCP, null, 4, Garvirel.SharpArrays.Plus(
          Garvirel.SharpArrays.Index(BCP, null, 4), COLDATA));
  // The stack is advanced only after BCP is built, so this column's bars begin where the earlier
  // columns ended.
  if(ONTOP) {
    //Negatives stack downwards from the lower row.
    MatrixAmendAcross(STACK, 1, null, Garvirel.SharpArrays.Plus(
            Garvirel.SharpArrays.Index(STACK, 1, null),
              Garvirel.SharpArrays.Min(0, COLDATA)));
    //Positives stack upwards from the upper row.
    MatrixAmendAcross(STACK, 2, null, Garvirel.SharpArrays.Plus(
            Garvirel.SharpArrays.Index(STACK, 2, null),
              Garvirel.SharpArrays.Max(0, COLDATA)));
    }
  //
  if(!SKIPFIRST || SERNO!=1) {
  // When the first stacked series is skipped it has still advanced STACK, but it draws nothing and
  // uses no colour or key entry. The y values become page offsets from the first y tick.
  MatrixAmendDown(BCP, null, new int[]{2,4}, Garvirel.SharpArrays.Times(ch_Yscl,
          Garvirel.SharpArrays.Minus(
            Garvirel.SharpArrays.Index(BCP, null, new int[]{2,4}),
            this.ch_ytickcalc[0])));
  // Where the base lies above the top, as with negative bars, the two y values are swapped so
  // column 2 is always the lower edge.
  tempRANGE = Garvirel.SharpArrays.Where(
      Garvirel.SharpArrays.GT(
        Garvirel.SharpArrays.Index(BCP, null, 2),
        Garvirel.SharpArrays.Index(BCP, null, 4)),
      SNUMS);
  MatrixAmend(
      BCP, tempRANGE, new int[]{2,4},
      Garvirel.SharpArrays.Index(BCP, tempRANGE, new int[]{4,2}));
  // Each series takes the head of the rotated colour, pattern and effect lists; an empty effect
  // list gives no effect.
  CCOL= ch_Colours[0];
  CPAT= ch_Patterns[0];
  if(Garvirel.SharpArrays.IsEmpty(ch_Effects)) {EFFX= new int[0];}
  else {EFFX= Garvirel.SharpArrays.Take(1, ch_Effects);}
  //
  CH_SERIES(RUNPSB, 2, 0, 1, Garvirel.SharpArrays.Rows(BCP));
  RUNPSB.pB(BCP,CCOL,CPAT,ch_baredgenib,EFFX);
  //
  if(VALUE||PLACE||!ONTOP||SERNO==SCATS) {
  // VPLACE is 1 when values are shown and 0 otherwise.
  VPLACE= Garvirel.SharpArrays.Promote(VALUE);
  // XMID is the centre of each bar, the mean of its left and right edges.
  XMID= Garvirel.SharpArrays.Times(0.5,
    Garvirel.SharpArrays.PlusReduce(
      Garvirel.SharpArrays.Index(BCP, null, new int[]{1,3})));
  //Bars that hang below the axis.
  NEGIX=Garvirel.SharpArrays.Where(
      Garvirel.SharpArrays.LT(Garvirel.SharpArrays.Index(BCP, null, 2),
        ch_Yscl*Garvirel.SharpArrays.Negate(ch_ytickcalc[0])),
      Garvirel.SharpArrays.Take(1, Garvirel.SharpArrays.Shape(BCP)));
  LASTSER= SERNO==SCATS || !ONTOP;
  VOFFS= Garvirel.SharpArrays.Times(XMID, 0);
  // BASEY is the end of each bar nearest zero: the lower edge for upright bars and the upper edge
  // for hanging ones.
  BASEY= Garvirel.SharpArrays.Index(BCP, null, 2);
  VectorAmend(BASEY, NEGIX, Garvirel.SharpArrays.Index(BCP, NEGIX, 4));
  if(PLACE) {
    // Inside placement puts the label at the bar's vertical midpoint.
    YPOS= Garvirel.SharpArrays.SumTimes(
      Garvirel.SharpArrays.Index(BCP, null, new int[]{4,2}), 0.5);}
  else if(VALUE) {
    // Values sit 1.6 font sizes below the top, or start from the bottom edge with the offset sign
    // flipped for hanging bars.
    VectorAmendFill(VOFFS, null, 1.6*ch_valuefontsize);
    YPOS= Garvirel.SharpArrays.Minus(Garvirel.SharpArrays.Index(BCP, null, 4), VOFFS);
    VectorAmend(YPOS, NEGIX, Garvirel.SharpArrays.Index(BCP, NEGIX, 2));
    VectorAmend(VOFFS, NEGIX, Garvirel.SharpArrays.Times(Garvirel.SharpArrays.Index(VOFFS, NEGIX), -1));}
  else {
    YPOS= Garvirel.SharpArrays.Index(BCP, null, 4);}
  // Valuestyle 16384 shifts labels right by 0.82 font sizes and offsets them by 0.8 font sizes
  // when values are shown; every bar is passed on, with no height check.
  if(has(ch_valuestyle, 16384)) {
    VOFFS= Garvirel.SharpArrays.Reshape(XMID.Length, VPLACE*(0.8*ch_valuefontsize));
    XMID= Garvirel.SharpArrays.Plus(XMID, ch_valuefontsize*0.82);
    if(PLACE) {VPLACE= 0.5;}
    else {
      YPOS= Garvirel.SharpArrays.Max(MATOFS,
        Garvirel.SharpArrays.Minus(Garvirel.SharpArrays.Index(BCP, null, 4), VOFFS));
      VectorAmend(VOFFS, NEGIX, Garvirel.SharpArrays.Times(Garvirel.SharpArrays.Index(VOFFS, NEGIX), -1));}
    VALS= Garvirel.SharpArrays.Index(DATAY, null, SERNO);
    NZCOL= Garvirel.SharpArrays.Index(NZ, null, SERNO);
    VALXY= Garvirel.SharpArrays.Laminate(1.5, XMID, YPOS);
    PSBX.Chain(CH_VALUES(VALS, OLABS, VALXY, VPLACE, NZCOL, VOFFS, 0.0, BASEY, LASTSER, CCOL, MVALBASE));}
  else {
    if(PLACE && !VALFORM) {
      // A label is kept when the bar is taller than the font size, or 1.6 times it when VALUE is
      // also set, and its value is non-zero. With font 10 and VALUE, a bar 12 high is not
      // labelled.
      YPOS= Garvirel.SharpArrays.Minus(YPOS, 0.75*ch_valuefontsize);
      SHOWN= Garvirel.SharpArrays.Or(VALCEN,
        Garvirel.SharpArrays.LT(ch_valuefontsize*Garvirel.SharpArrays.Power(1.6, VALUE),
          Garvirel.SharpArrays.MinusReduce(Garvirel.SharpArrays.Index(BCP, null, new int[]{4,2}))));
      SHOWN= Garvirel.SharpArrays.And(SHOWN,
        Garvirel.SharpArrays.NE(0, Garvirel.SharpArrays.Index(DATAY, null, SERNO)));}
    else {
      SHOWN= Garvirel.SharpArrays.Reshape(SNUMS, true);}
    // VPLACE is 0 or 1 on this path, so VMODE encodes PLACE and VALUE as 0 to 3.
    VMODE= Garvirel.SharpArrays.Plus(PLACE, 2.0*VPLACE);
    VALS= Garvirel.SharpArrays.Compress(SHOWN, Garvirel.SharpArrays.Index(DATAY, null, SERNO));
    NZCOL= Garvirel.SharpArrays.Compress(SHOWN, Garvirel.SharpArrays.Index(NZ, null, SERNO));
    VALXY= Garvirel.SharpArrays.CompressFirst(SHOWN, Garvirel.SharpArrays.Laminate(1.5, XMID, YPOS));
    VOFFS= Garvirel.SharpArrays.Compress(SHOWN, VOFFS);
    PSBX.Chain(CH_VALUES(VALS, OLABS, VALXY, 0.5, NZCOL, VOFFS, VMODE, BASEY, LASTSER, CCOL, MVALBASE));}
  }
  // Moves the next series one bar pitch to the right. In stacks SPMX=-1 makes this zero.
  SERNSZ += GRPSZ*(1+SPMX);
  if(ch_serieskey) {
    FK=new KeyDefinition(2, CCOL, CPAT);
    ch_Kdef= inlineJoin(ch_Kdef, FK);
  }
  // Rotating the lists lets the next series take the next colour, pattern and effect.
  ch_Colours=  (Color[])Garvirel.SharpArrays.Rotate(1, (Array)ch_Colours);
  ch_Patterns=   Garvirel.SharpArrays.Rotate(1, ch_Patterns);
  ch_Effects=  Garvirel.SharpArrays.Rotate(1, ch_Effects);
  CH_NEXTSERIES(RUNPSB);
  }
}
//
//Record the scaling.
ch_Xscl=SPTV;
//
double[] TCOL;
// Ticks are ALLONEPROP followed by each centre divided by the scale and rounded up. The example
// SHIFT 0,100,300 over 200 gives 0.5,1,2.
TCOL= Garvirel.SharpArrays.Join(ALLONEPROP, Garvirel.SharpArrays.Ceiling(
  Garvirel.SharpArrays.Drop(1, Garvirel.SharpArrays.Divide(SHIFT, ch_Xscl))));
ch_xtickcalc= TCOL;
//
ch_HFS=Garvirel.SharpArrays.Divide(GRPSZ*(1+SPMX), CLUST);
return new psb[]{RUNPSB, PSBX};
}

/// <summary>
/// Writes data into 1-based column cols of every row of target, in place, and hands data back. data
/// needs at least as many entries as target has rows.
/// </summary>
static private double[] MatrixAmendDown(double[,] target, int[] elided, int cols, double[] data)
{
int NROWS= Garvirel.SharpArrays.Rows(target);
for(int i=0;i<NROWS;i++){
  target[i,cols-1]=data[i];
  }
return data;
}

/// <summary>
/// Fills 1-based column cols of every row with one value.
/// </summary>
static private double MatrixAmendDown(double[,] target, int[] elided, int cols, double data)
{
int NROWS= Garvirel.SharpArrays.Rows(target);
for(int i=0;i<NROWS;i++){
  target[i,cols-1]=data;
  }
return data;
}

static private int[] MatrixAmendDown(int[,] target, int[] elided, int cols, int[] data)
{
int NROWS= Garvirel.SharpArrays.Rows(target);
for(int i=0;i<NROWS;i++){
  target[i,cols-1]=data[i];
  }
return data;
}

/// <summary>
/// Column j of data goes to 1-based target column cols[j] for every row.
/// </summary>
static private double[,] MatrixAmendDown(double[,] target, int[] elided, int[] cols, double[,] data)
{
int NROWS= Garvirel.SharpArrays.Rows(target);
for(int j=0;j<cols.Length;j++){
  for(int i=0;i<NROWS;i++){
    target[i,cols[j]-1]=data[i,j];
  }}
return data;
}

/// <summary>
/// Writes data[i,j] into the cell at 1-based row rowvec[i] and column colvec[j]; an empty rowvec
/// changes nothing.
/// </summary>
static private double[,] MatrixAmend(double[,] target, int[] rowvec, int[] colvec, double[,] data)
{
for(int i=0;i<rowvec.Length;i++){
  for(int j=0;j<colvec.Length;j++){
    target[rowvec[i]-1,colvec[j]-1]=data[i,j];
  }}
return data; }

/// <summary>
/// Writes data[a] at 1-based position inx[a]; data may be longer than inx.
/// </summary>
static private double[] VectorAmend(double[] target, int[] inx, double[] data)
{
for(int a=0;a<inx.Length;a++) {target[inx[a]-1]=data[a];}
return data; }

static private int[] VectorAmend(int[] target, int[] inx, int[] data)
{
for(int a=0;a<inx.Length;a++) {target[inx[a]-1]=data[a];}
return data; }
/// <summary>
/// Sets every element of target to data.
/// </summary>
static private double VectorAmendFill(double[] target, int[] elided, double data)
{
for(int a=0;a<target.Length;a++) {target[a]=data;}
return data; }

/// <summary>
/// Returns a new array one longer, with myrarg last; mylarg itself is left as it was.
/// </summary>
static private KeyDefinition[] inlineJoin(
  KeyDefinition[] mylarg, KeyDefinition myrarg)
{
int NA=mylarg.Length;
KeyDefinition[] retnar= new KeyDefinition[NA+1];
for(int j=0;j<NA;j++) {retnar[j]=mylarg[j];}
retnar[NA]=myrarg;
return retnar;
}




/// <summary>
/// fts holds the minimum x, maximum x and interval count. The result is a two-column matrix of x
/// and bell height at NX+1 evenly spaced points, including both ends.
/// </summary>
private double[,] CH_BELL(double[] fts, double mu, double sigma, double area)
{
  double MINX, MAXX;
  int NX;
  MINX=(double)fts[0]; MAXX=(double)fts[1]; NX=(int)fts[2];
  double INT= Garvirel.SharpArrays.Divide(MAXX-MINX, NX);
  //x range.
  double[] XXRNG, YYRNG;
  // For fts 0,10,5 the step INT is 2 and x runs 0,2,4,6,8,10.
  XXRNG= Garvirel.SharpArrays.Plus(MINX, Garvirel.SharpArrays.Times(
    Garvirel.SharpArrays.Join(0, Garvirel.SharpArrays.Range(NX)), INT));
  // Standard normal density of (x-mu)/sigma, without the 1/sigma factor, which the rescaling below
  // makes irrelevant.
  YYRNG= Garvirel.SharpArrays.Times(
    Garvirel.SharpArrays.Reciprocal(Garvirel.SharpArrays.Power(Garvirel.SharpArrays.PITimes(2), 0.5)),
      Garvirel.SharpArrays.Exponential(Garvirel.SharpArrays.Times(
        -0.5, Garvirel.SharpArrays.Power(
          Garvirel.SharpArrays.Divide(
            Garvirel.SharpArrays.Minus(XXRNG, mu), sigma), 2))));
  double[] BELLY;
  // Heights are scaled so that their sum times INT equals area, so the bars under the curve hold
  // the requested area.
  BELLY= Garvirel.SharpArrays.Times(YYRNG, (
    Garvirel.SharpArrays.Divide(
      Garvirel.SharpArrays.Divide(area,
        Garvirel.SharpArrays.PlusReduce(YYRNG)), INT)));
  return Garvirel.SharpArrays.Laminate(1.5, XXRNG, BELLY);
}

/// <summary>
/// For each point of the path XY, sets before and after to the incoming and outgoing control points
/// of a smooth curve through it. alngln scales how far the control points reach. XY is replaced by
/// its de-duplicated points.
/// </summary>
private void CH_BEZ(
  double alngln,
  ref double[,] before, ref double[,] XY, ref double[,] after)
{
bool[] CMASK;
// A row is dropped when it equals the next row, the last being compared with the first. This keeps
// every segment length non-zero for the divisions below.
CMASK= Garvirel.SharpArrays.AndReduce(
  Garvirel.SharpArrays.EQ(XY, Garvirel.SharpArrays.RotateFirst(1, XY)));
XY=Garvirel.SharpArrays.CompressFirst(
  Garvirel.SharpArrays.Not(CMASK), XY);
// after is each point's vector to the next point, wrapping at the end. before is the vector back
// to the previous point.
after=Garvirel.SharpArrays.Minus(
  Garvirel.SharpArrays.RotateFirst(1, XY), XY);
before=Garvirel.SharpArrays.Negate(
  Garvirel.SharpArrays.RotateFirst(-1, after));
double[] DMOD;
double[] DIV;
double[,] ADIV;
// DIV is the length of each outgoing segment; MDIV repeats it for the x and y columns.
DIV= Garvirel.SharpArrays.Power(
  Garvirel.SharpArrays.PlusReduce(
    Garvirel.SharpArrays.Power(after, 2)), 0.5);
double[,] MDIV; MDIV= Garvirel.SharpArrays.Laminate(1.5, DIV, DIV);
// The scaled difference of the outgoing and incoming vectors gives the tangent direction, which is
// then cut to unit length and multiplied by alngln.
ADIV=Garvirel.SharpArrays.Minus(
  Garvirel.SharpArrays.Divide(after, Garvirel.SharpArrays.RotateFirst(-1, MDIV)),
  Garvirel.SharpArrays.Divide(before, MDIV));
DMOD=Garvirel.SharpArrays.Power(
  Garvirel.SharpArrays.PlusReduce(Garvirel.SharpArrays.Power(ADIV, 2)), 0.5);
ADIV=Garvirel.SharpArrays.Times(alngln, Garvirel.SharpArrays.Divide(ADIV, Garvirel.SharpArrays.Laminate(1.5, DMOD, DMOD)));
// Control points sit along the tangent, behind by the previous segment's length and ahead by the
// next segment's length, so longer segments get longer handles.
before=Garvirel.SharpArrays.Minus(XY, Garvirel.SharpArrays.Times(ADIV, Garvirel.SharpArrays.RotateFirst(-1, MDIV)));
after=Garvirel.SharpArrays.Plus(XY, Garvirel.SharpArrays.Times(ADIV, MDIV));
return;}

/// <summary>
/// Counts the values of DVEC into bins of width INT. SBINS gets the lower edge of each bin and CT
/// its count, with one extra closing edge whose count is 0. XR, when not empty, widens the range to
/// cover its last two values.
/// </summary>
private void CH_BIN(
  double[] DVEC, //data vector.
  double INT, double[] XR, double MISS,
  ref double[] SBINS,
  ref int[] CT)
{
//Determine the bin-range of the data.
int[] DSIZES;
// A value v falls in bin 1+floor(v/INT), so the bin covers [(n-1)*INT, n*INT).
DSIZES= Garvirel.SharpArrays.Plus(1,
    Garvirel.SharpArrays.Floor(Garvirel.SharpArrays.Divide(DVEC, INT)));
int[] BRACK;
BRACK=Garvirel.SharpArrays.Join(
  Garvirel.SharpArrays.MinReduce(DSIZES), Garvirel.SharpArrays.MaxReduce(DSIZES));
if((0)<(XR.Length)) { //The data-range is supplied.
  XR=Garvirel.SharpArrays.Take(-2, XR);
  BRACK[0]=Garvirel.SharpArrays.Min(BRACK[0], 1+Garvirel.SharpArrays.Floor(Garvirel.SharpArrays.Divide(XR[0], INT)));
  BRACK[1]=Garvirel.SharpArrays.Max(BRACK[1], Garvirel.SharpArrays.Floor(Garvirel.SharpArrays.Divide(XR[1], INT)));}
int AA0= BRACK[0];
// IO lists the bin numbers from one below the lowest bin up to the highest: a range of 1..2 gives
// 0,1,2.
int[] IO= Garvirel.SharpArrays.Plus(AA0, Garvirel.SharpArrays.Join(new int[] {-1, 0},
          Garvirel.SharpArrays.Range(-Garvirel.SharpArrays.MinusReduce(BRACK))));
CT= Garvirel.SharpArrays.Reshape(IO.Length, 0);
//Now formalise the transform over range of IO.
DSIZES=Garvirel.SharpArrays.Join(Garvirel.SharpArrays.Floor(MISS),
  Garvirel.SharpArrays.Index(DSIZES, Garvirel.SharpArrays.GradeUp(DSIZES)));
int[] AVEC;
// With the sorted bins prefixed by floor(MISS), AVEC marks the last position of each run of equal
// bins and TT gives the run lengths. Example: INT 10 and data 3,12,15 give bins 1,2,2, AVEC 1,2,4
// and TT 1,1,2, so CT is 1,2,0 and SBINS is 0,10,20.
AVEC= Garvirel.SharpArrays.Where((
    Garvirel.SharpArrays.NE(DSIZES, Garvirel.SharpArrays.Rotate(1, DSIZES))), DSIZES.Length);
int[] TT= Garvirel.SharpArrays.Minus(AVEC,
            Garvirel.SharpArrays.Join(0,
              Garvirel.SharpArrays.Drop(-1, AVEC)));
int[] VV= Garvirel.SharpArrays.Index(DSIZES, Garvirel.SharpArrays.Drop(1, AVEC));
//
VV= Garvirel.SharpArrays.Minus(VV, IO[0]);
// The leading MISS run is dropped; each bin number minus IO[0] is its 1-based slot in CT.
VectorAmend(CT, VV, Garvirel.SharpArrays.Drop(1, TT));
SBINS= Garvirel.SharpArrays.Times(INT, IO);
return;
}
private void CH_BORDER()
{
// Nothing is drawn once ch_State is above 1.
if(1d<this.ch_State) { return;}

bool PACKING, SHADOW, FILLED;
int SPACK, STIPPLE;
double SRAD1,SRAD2,SPHASE,FILLX;
double[] BSIZES;
double BOFF1, BOFF2;
//
BSIZES=Garvirel.SharpArrays.Plus(Garvirel.SharpArrays.Times(
          this.ch_gutter, new int[] {1, 1, -1, -1}), this.ch_Area);
// BSIZES is ch_Area inset by ch_gutter on every side. BOFF1 and BOFF2 are the page position of its
// lower-left corner after the margins.
BOFF1 = this.ch_marginleft+BSIZES[0]; BOFF2 = this.ch_marginbottom+BSIZES[1];
//
DrawPaper();
PSB.newpath();
PSB.gsave();
// Frame style bits: 1 draws an edge, 8 a shadow, 4 a fill, and 2 sets FILLX to 6.
PACKING= has(ch_framestyle,1);
SHADOW=  has(ch_framestyle,8);
FILLED=  has(ch_framestyle,4);
//
double[] STROKEA;
Color FILLC;
if(PACKING || SHADOW) {
  FILLC= ch_framecolour;
  if(FILLED || SHADOW) {
    SPACK= this.ch_framepattern;
    //2.0J Guard call on invalid code numbers.
    if(Garvirel.SharpArrays.MemberOf(SPACK, Garvirel.SharpArrays.Join(15, Garvirel.SharpArrays.Range(8)))) {
      PSB.setbackground(SPACK, FILLC);}}
  else {SPACK= 0;}
  //
  if(PACKING) {
    SRAD1 = this.ch_framenib;}
  else {
    SRAD1 = 0.0;}
  // The shadow offset grows with the fourth root of the nib and is never less than 2: a nib of 16
  // gives -4.
  SRAD2 = (-2 * Garvirel.SharpArrays.Max((1), (Math.Pow(SRAD1, 0.25))));
  SPHASE = 0.5;
  PSB.setshadow(2.5, SRAD2, SPHASE);
  //
  Color STROKEC= Color.Black;
  STIPPLE= 0;
  FILLX= 6 * (has(this.ch_framestyle, 2) ? 1 : 0);
  // When the gutter is narrower than half the edge width, the stroked box is pulled inward by half
  // the nib so the line stays within the area.
  if(this.ch_gutter < 0.5 * SRAD1) {STROKEA = Garvirel.SharpArrays.Plus(BSIZES, Garvirel.SharpArrays.Times(new int[] {1, 1, -1, -1}, 0.5 * SRAD1));}
  else {STROKEA = (double[])BSIZES.Clone();}
  PSB.Flowbox(STROKEA, STROKEC, STIPPLE, SRAD1, FILLX, FILLC, SPACK, FILLED);}
// Later drawing uses the inset box, with the origin moved to its corner.
ch_Area = (double[])(BSIZES.Clone());
PSB.translate(BOFF1, BOFF2);
// A title is set only when it differs from "(untitled)" and holds some non-blank character.
if(!Garvirel.SharpArrays.Match(this.ch_titlebar, "(untitled)")) {
    if(Garvirel.SharpArrays.OrNE(' ', Garvirel.SharpArrays.Ravel(this.ch_titlebar))) {
      PSB.SetTitle(this.ch_titlebar);}}
return;
}
/// <summary>
/// Draws one box and its whiskers per row of DATA, placed by the category in cat1codes and grouped
/// side by side by cat2codes. SHAPECODE swaps x and y so the boxes lie horizontally. The x or y
/// scale and ticks are then set so each category spans one unit.
/// </summary>
private psb CH_BOX(double[,] DATA, int[] cat1codes, int[] cat2codes)
{
bool[] GMASK;
int CATNO, NG, TEXTCODE, FILLPAT;
int[] CATORD, RANGL, EFFX;
int[] N1EL1L1, NN1EL2L2, N2EL22211E, N2EL3333;
double CATSZ, CATGAP, LEN1;
double STRKL, EDGENIB;
double[] SIZE;
double[,] BOXP, EDGE, TICKS;
psb RESPSB; Color BLACK;
Color FILLC;
KeyDefinition FK;
//
double[] FACTS;
bool BYCAT= has(ch_boxplotstyle,1024);
bool VALUE= has(ch_boxplotstyle,2048);
bool SHAPECODE= has(ch_boxplotstyle,128);
int[] CAT1All, CAT2ALL;
int CAT2CNT;
double CAT1GAP, CAT2GAP;
double SPAREX;
FACTS = getAvailableArea();
// CATORD gives each row's 0-based position among the distinct categories, in their first-seen
// order.
CAT1All= Garvirel.SharpArrays.Nub(cat1codes);
CATNO= CAT1All.Length;
CATORD= Garvirel.SharpArrays.Plus(-1, Garvirel.SharpArrays.IndexOf(CAT1All, cat1codes));
//Categories are given in CATORD.
//
CAT2ALL= Garvirel.SharpArrays.Nub(cat2codes);
CAT2CNT= CAT2ALL.Length;
if(1 < CAT2CNT) {CAT1GAP=ch_gap; CAT2GAP=ch_groupgap;}
else          {CAT1GAP=ch_gap; CAT2GAP=ch_gap;}
//
if(SHAPECODE) {SPAREX= FACTS[1];
  // DATA values become page offsets on the value axis; the other axis scale is reset to 1.
  DATA= Garvirel.SharpArrays.Times(ch_Xscl, Garvirel.SharpArrays.Minus(DATA, ch_xtickcalc[0]));
  ch_Yscl=1.0;N1EL1L1= new int[] {2,1,4,3}; NN1EL2L2= new int[] {13,1,13,3};N2EL22211E= new int[] {2,1,3,1}; N2EL3333= new int[] {3,1,4,2};}
else          {SPAREX= FACTS[0];
  DATA= Garvirel.SharpArrays.Times(ch_Yscl, Garvirel.SharpArrays.Minus(DATA, ch_ytickcalc[0]));
  ch_Xscl=1.0;N1EL1L1= new int[] {1,2,3,4}; NN1EL2L2= new int[] {1,13,3,13};N2EL22211E= new int[] {1,2,1,3}; N2EL3333= new int[] {1,3,2,4};}
//
CATSZ= Garvirel.SharpArrays.Divide(SPAREX, CATNO*(CAT2GAP+(CAT2CNT+CAT1GAP*(CAT2CNT-1))));
//
CATGAP= 0.5*(CAT2GAP*CATSZ);
//
LEN1 = CATSZ*(CAT2GAP+(CAT2CNT+CAT1GAP*(CAT2CNT-1)));
// SIZE is 0 followed by the centre of each category cluster along the category axis.
SIZE = Garvirel.SharpArrays.Join(0, Garvirel.SharpArrays.Plus(
        CATGAP+0.5*(CATSZ*(CAT2CNT+CAT1GAP*(CAT2CNT-1))),
        Garvirel.SharpArrays.Times(LEN1, Garvirel.SharpArrays.Join(0, Garvirel.SharpArrays.Range(CATNO-1)))));
//
EFFX= new int[0];
BLACK = Color.Black;
RESPSB= new psb();
//
for(NG= 1; NG<= CAT2CNT; NG++) {
  GMASK= Garvirel.SharpArrays.MemberOf(cat2codes, CAT2ALL[NG - 1]);
  // The group's rows get their category offset in front of the data. The columns are then
  // reordered so 1 to 4 are the box corners, 13 is the middle line, and 5 to 12 feed the whiskers
  // and end ticks.
  BOXP= Garvirel.SharpArrays.Join(
    Garvirel.SharpArrays.Plus(CATGAP, Garvirel.SharpArrays.Times(LEN1, Garvirel.SharpArrays.Compress(GMASK, CATORD))),
    Garvirel.SharpArrays.CompressFirst(GMASK, DATA));
  //
  BOXP= Garvirel.SharpArrays.Index(BOXP, null,
            Garvirel.SharpArrays.Join(new int[] {1,4,1,6},
            Garvirel.SharpArrays.Join(new int[] {2,3},
            Garvirel.SharpArrays.Join(new int[] {3,4},
            Garvirel.SharpArrays.Join(new int[] {6,7},
            Garvirel.SharpArrays.Join(new int[] {7,8}, 5))))));
  //
  MatrixAmendDown(BOXP, null, 3, Garvirel.SharpArrays.Plus(
        Garvirel.SharpArrays.Index(BOXP, null, 3), CATSZ));
  // Rows whose lower box edge lies above the upper one have the two swapped.
  RANGL= Garvirel.SharpArrays.Where(Garvirel.SharpArrays.GT(
          Garvirel.SharpArrays.Index(BOXP, null, 2),
          Garvirel.SharpArrays.Index(BOXP, null, 4)),
              Garvirel.SharpArrays.Rows(BOXP));
  MatrixAmend(BOXP, RANGL, new int[] {2,4}, Garvirel.SharpArrays.Index(
          BOXP, RANGL, new int[] {4, 2}));
  //
  if(BYCAT) {
    // Whiskers are at least 1 unit wide when BYCAT is set and at least 0.5 otherwise.
    STRKL= Garvirel.SharpArrays.Max((1),ch_Nibs[0]);}
  else {
    STRKL= Garvirel.SharpArrays.Max(0.5 , ch_Nibs[0]);}
  //
  FILLC= ch_Colours[0];
  FILLPAT= ch_Patterns[0];
  EDGENIB= 0.6;
  CH_SERIES(RESPSB, 2, 1, 0, Garvirel.SharpArrays.Rows(BOXP));
  // The corner order in N1EL1L1 gives the box rectangle, swapped to horizontal when SHAPECODE is
  // set.
  EDGE= Garvirel.SharpArrays.Index(BOXP, null, N1EL1L1);
  RESPSB.pB(EDGE, FILLC, FILLPAT, EDGENIB, EFFX);
  // The middle line runs across the full box width at column 13's value.
  EDGE= Garvirel.SharpArrays.Index(BOXP, null, NN1EL2L2);
  RESPSB.pT(EDGE, BLACK, 1, STRKL*1.5, true);
  //
  MatrixAmendDown(BOXP, null, 1, Garvirel.SharpArrays.Plus(
      Garvirel.SharpArrays.Index(BOXP, null, 1), 0.5 * CATSZ));
  //
  if(BYCAT) {
    // Column 1 now holds the box centre, so the whiskers are drawn from it.
    TEXTCODE= 3;
    EDGE= CH_WSK(N2EL22211E, Garvirel.SharpArrays.Index(BOXP, null, new int[] {1,11,12}));
    RESPSB.pT(EDGE, BLACK, TEXTCODE, STRKL, false);
    EDGE= CH_WSK(N2EL22211E, Garvirel.SharpArrays.Index(BOXP, null, new int[] {1,6,5}));
    RESPSB.pT(EDGE, BLACK, TEXTCODE, STRKL, false);
    TEXTCODE= 1;
    EDGE= CH_WSK(N2EL22211E, Garvirel.SharpArrays.Index(BOXP, null, new int[] {1,9,10}));
    RESPSB.pT(EDGE, BLACK, TEXTCODE, STRKL, false);
    EDGE= CH_WSK(N2EL22211E, Garvirel.SharpArrays.Index(BOXP, null, new int[] {1,8,7}));
    RESPSB.pT(EDGE, BLACK, TEXTCODE, STRKL, false);}
  else {
    TEXTCODE= 1;
    EDGE= CH_WSK(N2EL22211E, Garvirel.SharpArrays.Index(BOXP, null, new int[] {1,9,12}));
    RESPSB.pT(EDGE, BLACK, TEXTCODE, STRKL, true);
    EDGE= CH_WSK(N2EL22211E, Garvirel.SharpArrays.Index(BOXP, null, new int[] {1,8,5}));
    RESPSB.pT(EDGE, BLACK, TEXTCODE, STRKL, true);}
  //
  if(VALUE) {
    TEXTCODE= 1;
    // Ticks reach 4 times the whisker width either side of the centre, at the values in columns 5
    // and 12.
    TICKS= Garvirel.SharpArrays.Plus(
      Garvirel.SharpArrays.Times(new int[] {-4,4}, STRKL),
      Garvirel.SharpArrays.Index(BOXP, null, new int[] {1,1}), 2);
    EDGE= Garvirel.SharpArrays.Index(Garvirel.SharpArrays.Join(TICKS,
      Garvirel.SharpArrays.Index(BOXP, null, new int[] {5,5})), null, N2EL3333);
    RESPSB.pT(EDGE, BLACK, TEXTCODE, STRKL, true);
    EDGE= Garvirel.SharpArrays.Index(Garvirel.SharpArrays.Join(TICKS,
      Garvirel.SharpArrays.Index(BOXP, null, new int[] {12,12})), null, N2EL3333);
    RESPSB.pT(EDGE, BLACK, TEXTCODE, STRKL, true);
  }
  // Steps to the slot of the next group within each category.
  CATGAP += CATSZ*(1 + CAT1GAP);
//record key element.
  FK=new KeyDefinition(2, FILLC, FILLPAT);
  // Each group adds a key entry and rotates colours, patterns and nibs for the next group.
  ch_Kdef= inlineJoin(ch_Kdef, FK);
  ch_Colours=  (Color[])Garvirel.SharpArrays.Rotate(1, (Array)ch_Colours);
  ch_Patterns=   Garvirel.SharpArrays.Rotate(1, ch_Patterns);
  ch_Nibs=   Garvirel.SharpArrays.Rotate(1, ch_Nibs);
CH_NEXTSERIES(RESPSB);
}
// ch_HFS is one group's slot as a fraction of a category width.
ch_HFS= Garvirel.SharpArrays.Divide(CATSZ*(1+CAT1GAP), LEN1);
// 2*SIZE[1] equals one category width, so the ticks come out as 0.5,1,2,... up to CATNO.
if(SHAPECODE) {ch_Yscl= 2.0*(SIZE[1]);
  ch_ytickcalc= Garvirel.SharpArrays.Plus(0.5, Garvirel.SharpArrays.Divide(SIZE, ch_Yscl));}
  else     {ch_Xscl= 2.0*(SIZE[1]);
  ch_xtickcalc= Garvirel.SharpArrays.Plus(0.5, Garvirel.SharpArrays.Divide(SIZE, ch_Xscl));}
return RESPSB;
}
/// <summary>
/// These overloads turn the input into a double[][] and call the same size check.
/// </summary>
private bool CH_CHK(double[] DATA) {return CH_CHK(new double[][] {DATA});}

private bool CH_CHK(int[][] DATA)
  {return CH_CHK(Garvirel.SharpArrays.Promote(DATA));}

private bool CH_CHK(int[] DATA) {return CH_CHK(new double[][] {Garvirel.SharpArrays.Promote(DATA)});}

private bool CH_CHK(double[][] DATA)
{
Garvirel.SharpArrays.Join(ch_yards,
    Garvirel.SharpArrays.Join(ch_feet, ch_inches));
bool FITS=true;
double W,H;
double[] FMSIZE= getAvailableArea();
//
W = -16 * Garvirel.SharpArrays.Min(0.5, ch_axesnib) + FMSIZE[0]; H = -16 * Garvirel.SharpArrays.Min(0.5, ch_axesnib) + FMSIZE[1];
// The usable width and height lose 16 times the axis nib, capped at 8. If either is below 1, the
// chart is abandoned with no reason text and false is returned. With nib 1, an 8.5-wide area
// fails.
if(Garvirel.SharpArrays.OrReduce(Garvirel.SharpArrays.GT(1,
  Garvirel.SharpArrays.Join(W, H)))) {
  CH_ABORT("");
  FITS= false;}
return FITS;
}
/// <summary>
/// Gives up the chart being drawn: the reason is recorded in the drawing and, when there is one,
/// written in the middle of the chart area in the note font.
/// </summary>
private void CH_ABORT(string reason)
{
PSB.note("Chart abandoned "+reason);
// With an empty reason only the note is recorded and nothing is drawn.
if(0==reason.Length) return;
PSB.settext(ch_notefontcolour, ch_notefontsize, ch_notefontid);
PSB.M(new double[] {0.5*(ch_Area[0]+ch_Area[2]), 0.5*(ch_Area[1]+ch_Area[3])});
PSB.pshow(reason, 0.5, 0, ch_notefontsize);
}
/// <summary>
/// For each column after the first xcols, run mode marks as missing any value equal to both of its
/// non-missing neighbours, and rpt mode marks any value equal to the one before it. run takes
/// precedence over rpt. dmat is changed in place and returned.
/// </summary>
private double[,] CH_CLEAN(int xcols, double[,] dmat, bool run, bool rpt)
{
bool[] NZTAB;
double[] BVEC;
int[] GMASK2;
int[] corecols=Garvirel.SharpArrays.Drop(xcols, Garvirel.SharpArrays.Range(Garvirel.SharpArrays.Cols(dmat)));
    foreach(int COLPOS in corecols) {
if(run) {
  BVEC=Garvirel.SharpArrays.Without(Garvirel.SharpArrays.Index(dmat, null, COLPOS), ch_missingvalue);
  NZTAB=CH_CLEAN_d1(BVEC);
  // Non-missing row numbers are kept where the mask is set, so missing cells are skipped and
  // neighbours are compared across them.
  GMASK2=Garvirel.SharpArrays.Compress(NZTAB, Garvirel.SharpArrays.Where(
    Garvirel.SharpArrays.NE(ch_missingvalue, Garvirel.SharpArrays.Index(dmat, null, COLPOS)),
    Garvirel.SharpArrays.Take(1, Garvirel.SharpArrays.Shape(dmat))));
  MatrixAmend(dmat, GMASK2, COLPOS, ch_missingvalue);}
else if(rpt) {
  BVEC=Garvirel.SharpArrays.Without(Garvirel.SharpArrays.Index(dmat, null, COLPOS), ch_missingvalue);
  NZTAB=CH_CLEAN_d4(BVEC);
  GMASK2=Garvirel.SharpArrays.Compress(NZTAB, Garvirel.SharpArrays.Where(
    Garvirel.SharpArrays.NE(ch_missingvalue, Garvirel.SharpArrays.Index(dmat, null, COLPOS)),
    Garvirel.SharpArrays.Take(1, Garvirel.SharpArrays.Shape(dmat))));
  MatrixAmend(dmat, GMASK2, COLPOS, ch_missingvalue);}

}
return dmat;
}
/// <summary>
/// True where a value matches both neighbours, with the ends compared against ch_missingvalue. For
/// 5,5,5,7 only the middle 5 is marked, so each run keeps its first and last value.
/// </summary>
private bool[] CH_CLEAN_d1(double[] omega)
  {return Garvirel.SharpArrays.Not(CH_CLEAN_d2(
    Garvirel.SharpArrays.NE(
    Garvirel.SharpArrays.Join(ch_missingvalue, omega),
    Garvirel.SharpArrays.Join(omega, ch_missingvalue))
    ));}

/// <summary>
/// Each element is true when it differs from the one before or the one after.
/// </summary>
private bool[] CH_CLEAN_d2(bool[] omega)
  {
  return Garvirel.SharpArrays.Or(Garvirel.SharpArrays.Drop(1, omega),
   Garvirel.SharpArrays.Drop(-1, omega));}

static private double MatrixAmend(double[,] target,
  int[] rowvec, int col,
  double data)
{
for(int a=0;a<rowvec.Length;a++){
    target[rowvec[a]-1, col-1]=data;
  }
return data; }

/// <summary>
/// True where a value equals the one before it. For 5,5,7 only the second 5 is marked.
/// </summary>
private bool[] CH_CLEAN_d4(double[] omega) {
  return  Garvirel.SharpArrays.Drop(-1, Garvirel.SharpArrays.EQ(
    Garvirel.SharpArrays.Join(ch_missingvalue, omega),
    Garvirel.SharpArrays.Join(omega, ch_missingvalue)));}

/// <summary>
/// Leaves the group function list, group index and group labels empty.
/// </summary>
private void CH_CLEARGROUPS() {
  ch_groupfnlist= new int[0];
  ch_groupindex= Garvirel.SharpArrays.Reshape(0, new int[][] {new int[0]});
  ch_grouplabels= Garvirel.SharpArrays.Reshape(0, new string[][] {Garvirel.SharpArrays.Reshape(0, new string[] {""})});}
/// <summary>
/// Clears the series split and the grouping that the chart just drawn has used, so that they do
/// not carry over to the next chart.
/// </summary>
private void ClearUsed() {
  ch_splitby= new int[0];
  CH_CLEARGROUPS();}
}
}
