/*
 * Builds a chart object and supplies the small helpers its drawing code relies on. The constructor
 * records the paper size, creates a psb page model covering the paper, opens the first chart and,
 * for any size other than the default 432 by 324, resets the frame and properties to fit. Public
 * setters copy Z tick and zone settings into ch_ fields, and the SplitBy overloads route each
 * value type to a matching CH_SPLITBY routine. The helpers convert dates and times, interleave
 * midpoints, strip tags, expand hex references, mix colours toward white, derive layout rectangles
 * from the ch_margin fields and store per-axis results chosen by axis number, mostly through
 * SharpArrays calls that index from one.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Garvirel {
public partial class SharpPlot {

    /// <summary>
    /// A positive majorInterval means computed ticks: ch_ztick holds the interval, followed by the
    /// minor count when that is positive (10 and 4 give {10,4}), and tickPlacement is ignored.
    /// Otherwise the explicit placements are copied and ch_ztickpreset marks them as fixed, so
    /// tickPlacement must be non-null in that case or Clone throws.
    /// </summary>
    private void SetZTickMarks(double majorInterval, int minorTickCount, double[] tickPlacement){
		if(0<majorInterval){
			if(0<minorTickCount){
				ch_ztick=SharpArrays.Promote(SharpArrays.Join(majorInterval,minorTickCount));
			}else{
				ch_ztick=SharpArrays.Promote(SharpArrays.Ravel(majorInterval));
			}
			ch_ztickpreset=false;
		}else{
			ch_ztick=(double[])tickPlacement.Clone();
			ch_ztickpreset=true;
		}
    }
    private void SetZTickStyle(ZTickStyles flags){
		ch_ztickstyle=(int)flags;
    }
    /// <summary>
    /// Wraps the single zone in a one-element array so both overloads store zones the same way.
    /// </summary>
    public void SetZZones(Zone value){
		Zone[] vw=new Zone[1];
		vw[0]=value;
		SetZZones(vw);
	}
    public void SetZZones(Zone [] value){
		// The array is copied, so later changes to the caller's array itself do not reach
		// ch_zzones.
		ch_zzones=(Zone[])value.Clone();
	}

 //═══ Constructors.

    public SharpPlot() : this(432.0, 324.0) { }

   //──────────────────────────────────────────────────────────────────
    private bool[]     dim       =new bool[2];

    /// <summary>
    /// Default drawing area as x, y, width, height; the constructor compares its width and height
    /// entries to decide whether the frame must be reset.
    /// </summary>
    private double[] _defarea=new double[]{0,0,432,324};
    private   string[] _targets=new string[]{ "Frame", "Heading", "Subhead", "Footnote", "PageLabels",
        "XCaption", "YCaption", "XLabels", "YLabels", "Key", "Notes", "Values", "KeyText",
        "XZones", "YZones", "XYZones", "Axes", "PlotRegion" };

    public SharpPlot(double width, double height) {
    initDefault();
    ch_version     ="2.04";
    ch_paintedpaper=false;

    ch_papersize=SharpArrays.Join(width,height);
    // Scale factors are one percent of each paper dimension, so the default 432 wide gives 4.32.
    ch_Xscl=0.01*width;
    ch_Yscl=0.01*height;

    ClearKey(true);
    PG=new System.Collections.ArrayList();

    double sk;
       // Taking -4 pads at the front, giving {0,0,width,height} as the area handed to the page
       // model.
       double[] area=SharpArrays.Take((-4),SharpArrays.Join(width,height));
       PSB=new psb(area);
       PSB.    note("SharpPlot version is "+ch_version);
       PSB.initpage(0);
       ch_Area=(double[])area.Clone();
       ch_ID=0;

       nextChart();

       // Charts of the default size keep the properties initDefault set; any other size has its
       // frame recomputed, and that result drives the property reset.
       if(width!=_defarea[2]||height!=_defarea[3]) {
           sk=CH_RESETFRAME();
           CH_RESETPROPS(sk,1);
       }
   }
   //──────────────────────────────────────────────────────────────────
   internal void SignalRedraw() {
       // ChartChanged is raised only when ch_ccd is non-null.
       if(ch_ccd!=null) {
           ChartChanged(this);
       }
   }


    /// <summary>
    /// Overloads without categories pass an empty category array of the matching type to the same
    /// CH_SPLITBY routine.
    /// </summary>
    public void SplitBy(int[] values,int[] categories) { CH_SPLITBYINT(values,categories); }
    public void SplitBy(int[] values                 ) { CH_SPLITBYINT(values,new int[0]); }

    public void SplitBy(int[] values,string[] categories) { CH_SPLITBYINTSTR(values,categories); }
    public void SplitBy(string[] values,string[] categories) { CH_SPLITBYSTR(values,categories); }
    public void SplitBy(string[] values                    ) { CH_SPLITBYSTR(values,new string[0]); }

    public void SplitBy(bool[] values,bool[] categories) { CH_SPLITBYBOOL(values,categories); }
    public void SplitBy(bool[] values,string[] categories) { CH_SPLITBYBOOLSTR(values,categories); }
    public void SplitBy(bool[] values                  ) { CH_SPLITBYBOOL(values,SharpArrays.Reshape(0,false)); }



   //══════════════════════════════════════════════════════════════════





 //##.HelperFns
     private int[] SumContiguous(int[] values) {
         // A trailing 0 ends the last run. Each zero gets the sum of the nonzero run that follows
         // it; a run before the first zero gets no entry. Trace {0,1,1,0,2}: with the 0 appended
         // the suffix sums are {4,4,3,2,2,0}, their values at the zeros are {4,2,0}, pairwise
         // differences give {2,2}, and expanding back then dropping the appended slot gives
         // {2,0,0,2,0}.
         values=SharpArrays.Join(values,0);
         bool[] nv=SharpArrays.EQ(values,0);
         int[] res=SharpArrays.Floor(
             SharpArrays.Expand(nv,
             SharpArrays.Join(MinusPairwise(2,SharpArrays.Promote(SharpArrays.Compress(nv,
             SharpArrays.Reverse(SharpArrays.SumScan(SharpArrays.Reverse(values)))))),
             0)));
         res=SharpArrays.Drop(-1,res);
         return res;
    }

    /// <summary>
    /// window is only checked against the length; the result is always one shorter than data, each
    /// element minus its successor, so {9,4,0} gives {5,4}. An empty data array makes the result
    /// length negative and the allocation throws.
    /// </summary>
    private double[] MinusPairwise(int window,double[] data) {
        if(window>data.Length+1) {
            throw new Exception("Window is wider than data array!");
        }

        double[] result=new double[data.Length-1];
        for(int i=0;i<result.Length;++i) {
            result[i]=data[i]-data[i+1];
        }
        return result;
    }

    private static string UnpickHex(string txt) {
            // ⍝ expand hexadecimal character-entity-references (CER) if any.
            bool[] imapP=SharpArrays.Find("&#x",txt);
        // The text is rebuilt only when at least one "&#x" occurs; imapM marks the characters to
        // keep and tvec holds them.
        if(SharpArrays.OrReduce(imapP)) {
            bool[] imapM=SharpArrays.Reshape(SharpArrays.Ravel(txt).Length,true);
            char[] tvec=(char[])(SharpArrays.Ravel(txt).Clone());



            int[] hits = SharpArrays.Where(imapP,imapP.Length);
            foreach(int hit in hits)
            {
                int p=hit;
                // p is the one-based position of the '&', so dropping p characters starts the
                // search at '#', and q is the position of ';' counted from there.
                int q=SharpArrays.IndexOf(SharpArrays.Drop(p,tvec),';');
                char[] substr=SharpArrays.Take(q-3,SharpArrays.Drop(p+2,tvec));
                // Only a reference with exactly four lowercase hex digits between "&#x" and ';' is
                // replaced (q is 7); uppercase digits or other lengths leave the text as it is.
                if(q==7&&SharpArrays.AndReduce(
                         SharpArrays.MemberOf(substr,SharpArrays.Ravel("0123456789abcdef")))) {
                    // The four digits are read as a base-16 number; that character takes the '&'
                    // slot, and the q characters after it, through the ';', are marked for
                    // removal.
                    int val=SharpArrays.Decode(16,SharpArrays.Plus(-1,SharpArrays.IndexOf("0123456789abcdef",substr)));
                    tvec[p-1]=(char)val;
                    VectorAmend(imapM,SharpArrays.Plus(p,SharpArrays.Range(q)),false);
                }
            }


            txt=SharpArrays.Format(SharpArrays.Compress(imapM,tvec));
        }
        return txt;
    }

    /// <summary>
    /// Indices are one-based, hence the subtraction; the returned value is just data.
    /// </summary>
    private static bool VectorAmend(bool[] target,int[] inx,bool data) {
            for(int i=0;i<inx.Length;++i) {
                target[inx[i]-1]=data;
            }
            return data;
    }


    /// <summary>
    /// The current page is closed before the page model's view is taken.
    /// </summary>
    private System.Collections.ArrayList View() {
            ClosePage();
            return PSB.View();
    }

    private string WriteTextfile(string fn,string txt) {
            string o;
            // The file is overwritten, not appended, and written as ASCII, so any character
            // outside that range is stored as '?'. With one byte per character, the reported
            // length equals the bytes written.
            StreamWriter sw=new StreamWriter(fn,false,System.Text.Encoding.ASCII);
            sw.Write(txt);
            sw.Close();
            o=txt.Length+" bytes written to "+fn;
            return o;
        }



    /// <summary>
    /// Missing values are removed first. Unless the rest is empty or its maximum is zero, a point a
    /// millionth of the range above the maximum is appended: {2,5,10} becomes {2,5,10,10.000008}.
    /// If every value is equal, the added point equals the maximum.
    /// </summary>
    private double[] addHighPoint(double[] nvec) {
            nvec=SharpArrays.Compress(SharpArrays.Not(isMissing(nvec)),nvec);
            if(!SharpArrays.IsEmpty(nvec)) {
                double _max=SharpArrays.MaxReduce(nvec);
                if(_max!=0) {
                    double _min=SharpArrays.MinReduce(nvec);
                    double[] t=SharpArrays.Ravel(_max+1e-6*(_max-_min));
                    nvec=SharpArrays.Join(nvec,t);
                }
            }
            return nvec;
        }

    /// <summary>
    /// Mirrors addHighPoint at the low end, prepending a point a millionth of the range below the
    /// minimum. Missing values are removed even when isExploded skips adding the point.
    /// </summary>
    private double[] addLowPoint(bool isExploded,double[] nvec) {
            nvec=SharpArrays.Compress(SharpArrays.Not(isMissing(nvec)),nvec);
            if(!isExploded&&!SharpArrays.IsEmpty(nvec)) {
                double _min=SharpArrays.MinReduce(nvec);
                if(_min!=0) {
                    double _max=SharpArrays.MaxReduce(nvec);
                    double[] t=SharpArrays.Ravel(_min-1e-6*(_max-_min));
                    nvec=SharpArrays.Join(t,nvec);
                }
            }
            return nvec;
    }



    /// <summary>
    /// Mixes each channel with white at weight prop and rounds to nearest: (c+255*prop)/(prop+1).
    /// With prop 1 a channel of 0 becomes 127.5, rounded to 128.
    /// </summary>
    private int[] addWhite(double prop,int[] rgb) {
            return
             SharpArrays.Floor(
             SharpArrays.Plus(0.5,
             SharpArrays.Divide(
             SharpArrays.Plus(rgb,prop*255),(prop+1))));
    }

    /// <summary>
    /// Axis 1 stores the x datum and axis 2 the y datum; any other axis number is ignored. The
    /// sibling auto setters below follow the same numbering, with 3 and 4 for the z and i fields.
    /// </summary>
    private void autoDatum(int axis,double[] datum) {
            switch(axis) {
                case 2:ch_ydatum=(double[])datum.Clone(); break;
                case 1:ch_xdatum=(double[])datum.Clone(); break;
            }
    }

    private void autoIntercept(int axis,double[] intercept) {
            switch(axis) {
                case 4:ch_iintercept=(double[])intercept.Clone(); break;
                case 3:ch_zintercept=(double[])intercept.Clone(); break;
                case 2:ch_yintercept=(double[])intercept.Clone(); break;
                case 1:ch_xintercept=(double[])intercept.Clone(); break;
            }
    }


    private void autoLabel(int axis,string[] labels) {
            switch(axis) {
                case 4:ch_ilabels=(string[])labels.Clone(); break;
                case 3:ch_zlabels=(string[])labels.Clone(); break;
                // X and Y labels go through EncloseEach, while the z and i labels are stored as
                // plain copies.
                case 2:ch_ylabels=EncloseEach(labels); break;
                case 1:ch_xlabels=EncloseEach(labels); break;
            }
    }

    private void autoMTick(int axis,int count) {
            switch(axis) {
                case 2:ch_yminorticks=count; break;
                case 1:ch_xminorticks=count; break;
            }
    }


    private void autoTick(int axis,double[] tvec) {
            switch(axis) {
                case 4:ch_itickcalc=(double[])tvec.Clone(); break;
                case 3:ch_ztickcalc=(double[])tvec.Clone(); break;
                case 2:ch_ytickcalc=(double[])tvec.Clone(); break;
                case 1:ch_xtickcalc=(double[])tvec.Clone(); break;
            }
        }


    private int cal_ts() {
            // Today's date as a whole OLE Automation day number; the cast drops the time of day.
            int res=(int)DateTime.Now.ToOADate();
            return res;
        }

    /// <summary>
    /// When every value is under an hour, seconds split into minutes and seconds, packed as
    /// minutes*100+seconds and shown as "00:00", so 754 gives 1234 and "12:34". Otherwise the split
    /// is hours, minutes and seconds with an hours field in front.
    /// </summary>
    private string[] cal_base60(double[] nv) {
            int[] secs=SharpArrays.Floor(nv);
            string[] res;
            if(SharpArrays.AndReduce(SharpArrays.GT(3600,secs))) {
                res=SharpArrays.Format(SharpArrays.Decode(100,SharpArrays.Encode(new int[]{0,60},secs)),"00:00");
            } else {
                res=SharpArrays.Format(SharpArrays.Decode(100,SharpArrays.Encode(new int[]{0,60,60},secs)),"##00:00:00");
            }
            return res;
    }

    private static string[] cal_disp(string dp,int[] DT) {
            string[] res=new string[DT.Length];
            // Newlines are swapped for a placeholder so DateTime.ToString does not act on them,
            // then restored; a placeholder character already in dp also comes out as a newline.
            dp=dp.Replace('\n','○');
            for(int i=0;i<DT.Length;++i) {
                DateTime dt=DateTime.FromOADate(DT[i]);
                res[i]=dt.ToString(dp).Replace('○','\n');
            }
            return res;
    }

    private string[] cal_time(string tp,double[] nv) {
            int[] secs;
            string[] res;
            // nv holds fractions of a day. With a pattern, each value rounds to whole seconds, a
            // negative value gets one day added, and the seconds become a DateTime of day zero
            // that is then formatted, so 0.5 gives 43200 seconds, twelve o'clock.
            if(!SharpArrays.IsEmpty(tp)) {
                secs=SharpArrays.Floor(SharpArrays.Plus(0.5,SharpArrays.Times(86400,nv)));
                secs=SharpArrays.Plus(secs,SharpArrays.Times(86400,SharpArrays.LT(secs,0)));
                res=new string[secs.Length];
                for(int i=0;i<secs.Length;++i) {
                    long ticks=secs[i];
                    DateTime dt=new DateTime(ticks*10000000L);
                    res[i]=dt.ToString(tp);
                }
            } else {
                // Without a pattern the value rounds to whole minutes and is split into hours and
                // minutes, packed as hours*100+minutes: 0.75 gives 1080 minutes, 18 and 0, shown
                // as "18:00".
                res=SharpArrays.Format(
                    SharpArrays.Decode(new int[]{0,100},
                    SharpArrays.Encode(new int[]{60,60},
                    SharpArrays.Ravel(SharpArrays.Floor(
                    SharpArrays.Plus(0.5,SharpArrays.Times(60,SharpArrays.Times(24,nv))))))),"00:00");
            }
            return res;
    }

   //──────────────────────────────────────────────────────────────────
   //──────────────────────────────────────────────────────────────────
    private double[] cal_ymd2jul(double[] yyyymmdd) {
       // ⍝ Dates from 1900-03-01 only... no gregorian conversion
       // ⍝ but Julian day "0" is used for any date with month or year "0"
            bool[] isLP;
            int[] yymmdd=SharpArrays.Floor(yyyymmdd);
            int[] yearStarts;int[] mths;int[,] ymd;

   // ⍝isLP stands for 'is leap'
            isLP=SharpArrays.EQ(1,
                 SharpArrays.Join(new int[]{0,0,0,1},
                 SharpArrays.Reshape(400,SharpArrays.Join(SharpArrays.Reshape(196,new int[]{1,0,0,0}),new int[4]))));
            // yearStarts holds the day number at which each year offset begins: 365 per year plus
            // the running count of leap flags, with 0 for the first offset.
            yearStarts=SharpArrays.Join(0,
                 SharpArrays.Plus(SharpArrays.SumScan(SharpArrays.Reshape(404,365)),
                 SharpArrays.SumScan(isLP)));
            // Days before each month in a common year; the 13th entry closes December so month
            // lengths come from differences.
            mths=new int[]{0,31,59,90,120,151,181,212,243,273,304,334,365};

            // Each value splits into year, month and day columns, one row per date.
            ymd=SharpArrays.Transpose(SharpArrays.Encode(new int[]{0,100,100},yymmdd));
            // Years below 25 are taken as 100 more, and years above 1000 have 1900 removed, so all
            // years become offsets where 99 and 1999 both become 99 and 5 becomes 105.
            MatrixAmendDown(ymd,null,1,
                     SharpArrays.Plus(
                     SharpArrays.Index(ymd,null,1),
                     SharpArrays.Times(100,
                     SharpArrays.LT(
                     SharpArrays.Index(ymd,null,1),25))));
            MatrixAmendDown(ymd,null,1,
                     SharpArrays.Minus(
                     SharpArrays.Index(ymd,null,1),
                     SharpArrays.Times(1900,
                     SharpArrays.GT(
                     SharpArrays.Index(ymd,null,1),1000))));
            // A row is valid only when every field is positive, the year offset is under 400, the
            // month under 13 and the day under 32.
            bool[] ni=AndDotGT(ymd,0); //        ⍝  now do some validation
            ni=
              SharpArrays.And(ni,
                AndDotLT(ymd,new int[]{400,13,32}));
            // The day must also not pass the month's length, found as the difference of two mths
            // entries (month 4 gives 120-90=30), plus one for February in a year with a leap flag.
            ni=
              SharpArrays.And(ni,
                         SharpArrays.LE(
                            SharpArrays.Index(ymd,null,3),
                            SharpArrays.Plus(
                                SharpArrays.Times(
                                    SharpArrays.Index(isLP,SharpArrays.Plus(1,SharpArrays.Index(ymd,null,1))),
                                    SharpArrays.EQ(
                                        2, SharpArrays.Index(ymd,null,2))),
                                SharpArrays.MinusReduce(
                                    SharpArrays.Index(mths,
                                        SharpArrays.Min(13,
                                        SharpArrays.Max( 1,
                                        OuterPlus(SharpArrays.Index(ymd,null,2),new int[]{1,0})
                                        )))))));

            ymd=SharpArrays.CompressFirst(ni,ymd);
            // Each valid row becomes yearStarts at its year plus days before its month plus its
            // day; a month past February also adds the year's leap flag.
            int[] res=SharpArrays.Plus(
              SharpArrays.Index(yearStarts,
                SharpArrays.Max(1,
                  SharpArrays.Plus(SharpArrays.Index(ymd,null,1),1))),
              SharpArrays.Plus(
                SharpArrays.Index(mths,
                  SharpArrays.Max(1,SharpArrays.Index(ymd,null,2))),SharpArrays.Index(ymd,null,3)));
            res=
              SharpArrays.Plus(res,
                         SharpArrays.And(
                             SharpArrays.GT(SharpArrays.Index(ymd,null,2),2),
                             SharpArrays.Index(
                                 isLP,SharpArrays.Plus(1,SharpArrays.Index(ymd,null,1)))));
            // Rejected rows come back as 0 and then drop to -1; a valid result is never 0 because
            // the day is at least 1.
            res=SharpArrays.ExpandFirst(ni,res);
            res=SharpArrays.Minus(res,SharpArrays.EQ(res,0));
            return SharpArrays.Promote(res);
    }



    /// <summary>
    /// For each row, whether all its fields exceed rarg.
    /// </summary>
    private bool[] AndDotGT(int[,] larg,int rarg) {
            return SharpArrays.AndReduce(SharpArrays.GT(larg,rarg));
        }

    /// <summary>
    /// For each row, whether every field is below the matching entry of rarg.
    /// </summary>
    private bool[] AndDotLT(int[,] larg,int[] rarg) {
            bool[] res;
            int l=larg.GetLength(0);
            bool[] otp=new bool[l];
            for(int i=0;i<l;++i) {
                bool[] lt1=SharpArrays.LT(SharpArrays.Index(larg,i+1,null),rarg);
                res=lt1;
                otp[i]=SharpArrays.AndReduce(res);
            }
            return otp;
    }



    private double[,] ch_Intermat(double[,] mat) {

            // Midpoints between neighbouring columns are appended after the originals; the double
            // grade-up of a 1,2,1,2 pattern builds the index that puts each midpoint between its
            // two columns. For columns a,b,c the index is {1,4,2,5,3}, giving a, (a+b)/2, b,
            // (b+c)/2, c.
            double[,] res=
               SharpArrays.Join(mat,
               SharpArrays.Times(0.5,PlusPairwise(2,mat)));
            int[] x2=new int[]{1,2};
        int omega=-1+2*(SharpArrays.Cols(mat));
            mat=SharpArrays.Index(res,null,
            SharpArrays.GradeUp(
            SharpArrays.GradeUp(SharpArrays.Reshape(omega,x2))));
            // The same interleave then runs over rows, so an n by m matrix becomes 2n-1 by 2m-1.
            res=SharpArrays.JoinFirst(mat,SharpArrays.Times(0.5,PlusPairwiseFirst(2,mat)));
        int omega1=-1+2*(SharpArrays.Rows(mat));
            mat=SharpArrays.Index(res,
            SharpArrays.GradeUp(
            SharpArrays.GradeUp(
            SharpArrays.Reshape(omega1,new int[]{1,2}))),null);
            return mat;
    }

    private double[] ch_Intervec(double[] vec) {
            // Vector form of the same interleave: {0,2,6} becomes {0,1,2,4,6}.
            return
             SharpArrays.Index(
             SharpArrays.Join(vec,SharpArrays.Times(0.5,PlusPairwise(2,vec))),
             SharpArrays.GradeUp(SharpArrays.GradeUp(
             SharpArrays.Reshape(-1+2*(vec.Length),new int[]{1,2}))));
        }

    private int[] ch_cat2value(int axis,string[] cats) {
            // ⍝ result is the integer value of each category in the data (cats)
            int[] res;
            // Labels are the distinct categories in order of first appearance, and each value is
            // the one-based label position: {"b","a","b"} gives labels {"b","a"} and values
            // {1,2,1}. The labels are also stored for the axis.
            string[] labs=SharpArrays.Nub(cats);
            res=SharpArrays.IndexOf(labs,cats);
            autoLabel(axis,labs);
            return res;
        }

    private void ch_clipxy(bool clip) {
            // The 16 bit is added to both axis styles only if missing; passing false never removes
            // it. ch_forcexy and ch_logxy follow the same pattern for their bits.
            if(clip) {
                if(!has(ch_xstyle,16)) {
                    ch_xstyle+=16;
                }
                if(!has(ch_ystyle,16)) {
                    ch_ystyle+=16;
                }
            }
        }

    private double[,] ch_fillet(double[,] xym) {
            // Only paths with more than four points are thinned. Each segment's length is the
            // summed absolute change in its coordinates; the first point is kept, and each later
            // point is kept only if the segment ending at it is longer than a fifth of the longest
            // segment. Segment lengths {10,1,8} keep {true,true,false,true}.
            if(SharpArrays.First(
                     SharpArrays.LT(
                         4,
                         SharpArrays.Take(1,SharpArrays.Shape(xym))))) {
                bool[] win=SharpArrays.Join(true,
                     ch_fillet_d2(
                         SharpArrays.PlusReduce(SharpArrays.Magnitude(MinusPairwiseFirst(2,xym)))));
                xym=SharpArrays.CompressFirst(win,xym);
            }

            return xym;
        }

    private double[,] MinusPairwiseFirst(int window,double[,] data) {
                int n=SharpArrays.Rows(data)-1;
                int m=SharpArrays.Cols(data);
                double[,] res=new double[n,m];
                for(int j=0;j<m;j++) {
                    for(int i=0;i<n;i++) {
                       res[i,j]= data[i,j]-data[i+1,j];
                    }
                }
                return res;
            }

    private bool[] ch_fillet_d2(double[] omega) {
                return SharpArrays.GT(omega,0.2*SharpArrays.MaxReduce(omega));
    }

    private double ch_flex() {
            // A tenth of the square root of ch_flexibility, held between 0 and 0.4: 4 gives 0.2,
            // and 25 would give 0.5 but is capped at 0.4.
            return SharpArrays.Max(0,SharpArrays.Min(0.4,0.1*SharpArrays.Power(ch_flexibility,0.5)));
        }

    private void ch_forcexy(bool force) {
            if(force) {
                if(!has(ch_xstyle,1)) {
                    ch_xstyle++;
                }
                if(!has(ch_ystyle,1)) {
                    ch_ystyle++;
                }
            }
        }

    private void ch_logxy(bool log) {
            if(log) {
                // Log scaling sets a different bit per axis: 32 on the x style and 64 on the y
                // style.
                if(!has(ch_xstyle,32)) {
                    ch_xstyle+=32;
                }
                if(!has(ch_ystyle,64)) {
                    ch_ystyle+=64;
                }
            }
        }

    private static string dehb(string tv) {
            return tv;
    }

    private string detag(string txt) {
            int[] limits;

            // limits is a running tag depth: it rises at each '<' and falls one position after
            // each '>', so the '>' itself still counts as inside the tag; the extra final slot
            // holds the closing depth.
            limits=SharpArrays.SumScan(SharpArrays.Minus(
                   SharpArrays.Join(SharpArrays.Promote(
                        SharpArrays.EQ(SharpArrays.Ravel(txt),'<')),0),
                   SharpArrays.Join(0,SharpArrays.Promote(
                        SharpArrays.EQ(SharpArrays.Ravel(txt),'>')))));
            // Tags are removed only when the depth ends at zero; otherwise the text is returned
            // unchanged. "a<b>c" gives depths {0,1,1,1,0} and keeps "ac".
            if(SharpArrays.First(SharpArrays.Reverse(limits))==0) {
                txt=
                 SharpArrays.Format(
                    SharpArrays.Compress(
                        SharpArrays.EQ(0,SharpArrays.Drop(-1,limits)),SharpArrays.Ravel(txt)));
            }

            return txt;
        }

    private Bitmap file2bmp(string filename,double userwidth,double userheight) {
            Bitmap bmp;
            int width;int height;
            // A non-empty filename loads that image, and any load failure is reported as an
            // ArgumentException naming the file; an empty one makes a blank bitmap with floored
            // width and height.
            if(!SharpArrays.IsEmpty(filename)) {
                try {
                    bmp=new Bitmap(filename);
                } catch {
                    throw new System.ArgumentException("Cannot create bitmap from "+filename);
                }
            } else {
                width=SharpArrays.Floor(userwidth);
                height=SharpArrays.Floor(userheight);
                bmp=new Bitmap(width,height);
            }
            return bmp;
        }



   //──────────────────────────────────────────────────────────────────
    private double[] getAvailableArea() {
            double[] r=new double[2];
            // Width and height left after the margins: area {0,0,432,324} with all margins 36
            // gives {360,252}.
            r[0]=ch_Area[2]-(ch_Area[0]+(ch_marginleft+ch_marginright));
            r[1]=ch_Area[3]-(ch_Area[1]+(ch_marginbottom+ch_margintop));
            return r;
    }

    private double[] getAvailableFrame(){
            double[] ar=getAvailableArea();
            // The frame runs from the negated left and bottom margins to the available size plus
            // the right and top margins, so the same example gives {-36,-36,396,288}.
            double[] r=SharpArrays.Join(
                       SharpArrays.Negate(SharpArrays.Join(ch_marginleft,ch_marginbottom)),
                       SharpArrays.Plus(ar,SharpArrays.Join(ch_marginright,ch_margintop)));
            // When frame style bit 1 is set, each edge moves inward by half the frame pen width.
            if(has(ch_framestyle,1)) {
                r=SharpArrays.Plus(r,
                    SharpArrays.Times(new int[]{1,1,-1,-1},0.5*ch_framenib));
            }
            return r;
        }


    private double[] getPlotRegion()  {
            // ⍝ return  in window format
            // ⍝ this is the actual space available for plotting
            double[] res=(double[])(ch_Area.Clone());
            int[] x2={1,2};
            // Subtracting the area origin plus the left and bottom margins from every entry, then
            // adding the margins back, leaves {0,0,available width,available height}:
            // {0,0,360,252} for 36-point margins.
            res=SharpArrays.Minus(res,
                SharpArrays.Reshape(4,SharpArrays.Plus(SharpArrays.Index(res,x2),SharpArrays.Join(ch_marginleft,ch_marginbottom))));
                res=SharpArrays.Plus(res,
                SharpArrays.Times(
                    new int[]{1,1,-1,-1},
                    SharpArrays.Join(ch_marginleft,
                    SharpArrays.Join(ch_marginbottom,
                    SharpArrays.Join(ch_marginright,ch_margintop)))));
            return res;
        }


    private Color  grade2white(Color clr,int step) {
            double prop;
            int rgbint;
            int[] rgb;
            int[] newrgb; // new colour in appropriate form

            // The white weight grows as the fourth power of step/40, so step 40 gives weight 1,
            // halfway to white, and step 20 gives 0.0625.
            prop=SharpArrays.Power(0.025*step,4);
            // The mask drops alpha, so the colour is split into red, green and blue bytes and the
            // result is opaque.
            rgbint=clr.ToArgb()&16777215;
            rgb=SharpArrays.Encode(new int[]{256,256,256},rgbint);
            newrgb=addWhite(prop,rgb);
            return Color.FromArgb(newrgb[0],newrgb[1],newrgb[2]);

        }



   //──────────────────────────────────────────────────────────────────
    private Color[] gradient(int ns,Color clrfrom,Color clrto)  {
            int[] rgbfrom;int[] rgbto;
            int[,] rgbcur;
            int rgbint;
            Color[] res;

            rgbint=clrfrom.ToArgb()&16777215;
            rgbfrom=SharpArrays.Encode(new int[]{256,256,256},rgbint);
            rgbint=clrto.ToArgb()&16777215;
            rgbto=SharpArrays.Encode(new int[]{256,256,256},rgbint);

            // Row i is the start colour plus i steps of (to-from)/ns, rounded up, giving ns+1
            // colours with both ends included. Red 0 to 255 over 2 steps gives 0, 128, 255.
            rgbcur=SharpArrays.Ceiling(
            SharpArrays.Plus(rgbfrom,
            OuterTimes(
            SharpArrays.Join(0,SharpArrays.Range(ns)),
            SharpArrays.Divide(
                       SharpArrays.Minus(
                       rgbto,rgbfrom),ns)),2));
            res=new Color[ns+1];
            for(int i=0;i<ns+1;++i) {
                   res[i]=System.Drawing.Color.FromArgb(rgbcur[i,0], rgbcur[i,1], rgbcur[i,2]);
            }

            return res;
        }

    private double[,] OuterTimes(int[] larg,double[] rarg) {
            double[,] res=new double[larg.Length,rarg.Length];
            for(int i=0;i<larg.Length;++i) {
                for(int j=0;j<rarg.Length;++j) {
                    res[i,j]=larg[i]*rarg[j];
                }}
            return res;
        }

    private static bool has(int setting,int flag) {


        // True only when every bit of flag is set in setting, so a flag of 0 always counts as
        // present.
        bool res=flag==(setting&flag);
        return res;
    }


    }//class
}//namespace
