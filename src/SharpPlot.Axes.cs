using System;
using Garvirel;

namespace Garvirel
{
    public partial class SharpPlot
    {
        private void CH_XLAB(int axis, bool bDissected)
        {
        // Any of these three style bits suppresses the X-axis labels entirely, so nothing is
        // measured or drawn and the label depth is left unchanged.
        if(has(ch_xstyle,0x0200000) || has(ch_xstyle,0x2000000) || has(ch_xstyle,0x4000000)) { return; }
        bool betweenTicks,centred,evenSteps,masked,monospace,multiline,multispot,raised,topOnly,tweak;
        bool[] Doffset,atLevel,ch_equalspan,kept,mask,rowMarks,thinned,wrapped;
        bool[,] bdata;

        int decor,maxLines,offset,rowcount,step,style;int[] columns,lineOrder,levels,oneach,order,partner,reversed,spans,visible;int[,] ldata;double Modlen,mvar;
        // Negative angles are folded into 0..360, so the later tests against 90, 270 and 180 work
        // with one range only.
        double vv,xangle=ch_xangle;if(xangle<0.0){xangle+=360.0;}
        double align,angle,lineStep,top,ypos;
        double[] p,location=(double[])ch_xtickcalc.Clone();string text;
        double[] axes,centres,cs,offsets,pad,shift,widths;
        double[,] cdata,points,spot;
        string[] lines,pieces,texts;
        string[][] labels=(string[][])ch_xlabels.Clone();
rowcount=labels.Length;
        PSB.note("for X-axis labels");
        PSB.settext(ch_xlabelfontcolour,ch_xlabelfontsize,ch_xlabelfontid);
        CH_EFFECTS(PSB,"XLabels");
        multiline=has(ch_xstyle,0x080);
        topOnly=has(ch_xstyle,0x040000);ch_equalspan=SharpArrays.Or(has(ch_xstyle,0x080000),SharpArrays.Join(!topOnly,topOnly));
        centred=has(ch_xstyle,0x0100);
        betweenTicks=has(ch_xstyle,0x0400000);
        monospace=has(ch_xstyle,0x02000);
        multispot=has(ch_xstyle,0x0200);
        raised=has(ch_xstyle,0x08000000);
        pad=SharpArrays.Reshape(4,0.0);
        if (monospace) { PSB.understone(ch_Name,"DateLabels",0x068,pad); }
        if(0==rowcount) { labels=CH_LABNUM(axis,location,0.0); } else { labels=CH_LABTEXT(axis,labels,0.0); }
        // Labels move to the midpoints between ticks. A virtual tick one step before the first is
        // added, so n ticks give n-1 midpoints. Example: ticks 0,10,20 give 5,15.
        if(betweenTicks) { axes=SharpArrays.Take(2,location);location=SharpArrays.Times(0.5,SharpArrays.Drop(1,SharpArrays.Plus(location,SharpArrays.Join(axes[0]+(axes[0]-axes[1]),SharpArrays.Drop(-1,location))))); }
        // A single label over three tick positions is padded with a blank on each side, so it sits
        // on the middle tick.
        if((1==labels.Length) && (3==location.Length))
        {
        string[][] blank=new string[1][];blank[0]=new string[1]{""};
        labels=SharpArrays.Join(blank,SharpArrays.Join(labels,blank));
        }
        else { labels=SharpArrays.Reshape(location.Length,labels); }
        rowcount=labels.Length;
        Doffset=SharpArrays.Reshape(rowcount,true);kept=(bool[])Doffset.Clone();
        vv=CH_LINESPACING(ch_labellinespacing,ch_xlabelfontsize);
        for(int ns=1;ns<=rowcount;++ns)
        {
        lines=labels[ns-1];
        offset=lines.Length;
        string[] n=new string[]{""};
        pieces=SharpArrays.Reshape(0,n);
        // Each line can split further into several lines, so the line count per label may grow
        // here.
        for(int k=1;k<=offset;++k) { pieces=SharpArrays.Join(pieces,split(lines[k-1])); }
        labels[ns-1]=pieces;
        }
        // Modlen is the vertical offset of the first label line from the axis, and a negative
        // value places it below. Label style 0x08 overrides every other rule.
        if(has(ch_labelstyle,0x08)) { Modlen=-0.25*ch_xlabelfontsize; } else
        {
        if(raised) { Modlen=2.0+((0.25*ch_xlabelfontsize)+SharpArrays.Times(has(ch_xtickstyle,4),3.0*CH_STIC(ch_axesnib))); } else
        {
        if(betweenTicks && !centred) { Modlen=-(ch_xlabelfontsize+(3.0*CH_STIC(ch_axesnib))); } else
        {
        Modlen=5.0*CH_STIC(ch_axesnib);
        if(has(ch_xtickstyle,4) || has(ch_xtickstyle,0x08) || has(ch_xstyle,0x0100000)) { Modlen=-(ch_xlabelfontsize+(Modlen*0.5)); } else
        {
        // The tick length, taken as a percentage from CH_XP, pushes the labels down. Max with 0
        // ensures inward (negative) ticks never pull them up.
        Modlen=-(ch_xlabelfontsize+(Modlen*(0.8*SharpArrays.MaxReduce(SharpArrays.Join(0,SharpArrays.Times(0.01,CH_XP(ch_axesnib)))))));
        }
        }
        }
        }
        widths=new double[0];
        foreach(string[] label in labels)
        {
        widths=SharpArrays.Join(widths,SharpArrays.First(CH_METRIC(label,ch_xlabelfontsize,ch_xlabelfontid,vv,PSB)));
        }
        // The widest label is at least 1, so the thinning ratio below never sees a zero width.
        mvar=SharpArrays.Max(1,SharpArrays.MaxReduce(widths));
        oneach=CH_XLAB_d1Each(labels);maxLines=SharpArrays.MaxReduce(SharpArrays.Join(0,oneach));
        ldata=SharpArrays.Reshape(SharpArrays.Join(maxLines,rowcount),0);
        // Row 1 starts true for every column and the other rows start false. The loop then marks
        // each line that holds any non-blank character.
        bdata=SharpArrays.Take(SharpArrays.Join(maxLines,rowcount),SharpArrays.Reshape(SharpArrays.Join(1,rowcount),true));
        for(int col=1;col<=rowcount;++col)
        {
        lines=labels[col-1];
        offset=lines.Length;
        for(int line=1;line<=offset;++line)
        {
        text=lines[line-1];
        ldata[line-1,col-1]=SharpArrays.Ravel(text).Length;
        bdata[line-1,col-1]=SharpArrays.OrNE(' ',SharpArrays.Ravel(text));
        }
        // Every label is padded to maxLines with empty strings, so labels[col][line] is valid for
        // any line up to maxLines.
        if(offset<maxLines)
        {
        string[] n=new string[]{""};
        labels[col-1]=SharpArrays.Join(lines,SharpArrays.Reshape(maxLines-offset,n));
        }
        }
        Doffset=SharpArrays.Reshape(location.Length,true);
        if(CH_AXISINT(2,!has(ch_xstyle,0x1000000)))
        {
        Modlen+=CH_INTOFS(2,true,0.0);
        // When the axis crosses elsewhere, the label at the crossing position is suppressed,
        // because it would collide with the other axis.
        if((0<=Modlen) || !SharpArrays.IsEmpty(ch_xintercept)) { Doffset=SharpArrays.NE(location,SharpArrays.First(SharpArrays.Join(ch_xintercept,ch_xtickcalc))); }
        }
        else { if(!has(ch_xstyle,0x0100000)) { Modlen-=CH_ASD(ch_axesnib,bDissected); } }
        // Rotated labels take depth in proportion to the sine of the angle times the widest label.
        // Otherwise the depth is the offset plus one line spacing per extra line.
        if(multiline) { ch_xlabeldepth=(2.0*ch_axesnib)+((ch_xlabelfontsize*0.4)+(mvar*SharpArrays.Magnitude(SharpArrays.Sin(SharpArrays.Divide(xangle,SharpArrays.Divide(360,SharpArrays.PITimes(2))))))); }
        else { ch_xlabeldepth=SharpArrays.Magnitude(Modlen)+(CH_LINESPACING(ch_labellinespacing,ch_xlabelfontsize)*(maxLines-1)); }
        p=SharpArrays.Plus(ch_xlabelnudge[0],SharpArrays.Times(ch_Xscl,SharpArrays.Minus(location,ch_xtickcalc[0])));
        texts=SharpArrays.Reshape(0,new string[]{""});
        points=SharpArrays.Reshape(new int[]{0,2},0.5);
        // The angle is converted to radians and rounded to two decimals. Example: 90 degrees gives
        // 1.57.
        angle=0.01*SharpArrays.Floor(0.5+(100.0*SharpArrays.Divide(xangle,SharpArrays.Divide(360,SharpArrays.PITimes(2)))));
        tweak=true;
        if(multispot)
        {
        object[] spanned=CH_SPANLEVEL(ReverseEach(labels));
        labels=(string[][])spanned[0];
        spans=(int[])spanned[1];
        levels=(int[])spanned[2];
        int[] depths=(int[])spanned[3];
        wrapped=(bool[])spanned[4];
        for(int lev=1;lev<=(maxLines-1);++lev)
        {
        atLevel=SharpArrays.EQ(levels,lev);
        // For spanning labels, columns at this level that neither wrap nor span have their line
        // cleared, so they are not drawn twice.
        columns=SharpArrays.Where(SharpArrays.Compress(atLevel,SharpArrays.And(SharpArrays.Not(wrapped),SharpArrays.EQ(0,spans))),rowcount);
        MatrixAmend(bdata,lev,columns,false);
        MatrixAmend(ldata,lev,columns,0);
        }
        // The last line is always drawn for every column.
        MatrixAmendAcross(bdata,maxLines,null,true);
        axes=SharpArrays.Join(0.5*SharpArrays.MaxReduce(widths),SharpArrays.Reshape(2,-0.2*ch_xlabelfontsize));
        axes[2]=axes[2]+vv;
        }
        else
        {
        axes=SharpArrays.Join(0.5*SharpArrays.MaxReduce(widths),SharpArrays.Reshape(2,(-0.2*ch_xlabelfontsize)-(vv*(maxLines-1))));
        axes[2]=axes[2]+(vv*maxLines);
        spans=new int[0];levels=new int[0];
        }
        cdata=SharpArrays.Reshape(SharpArrays.Join(rowcount,4),0.0);
        MatrixAmendDown(cdata,null,1,SharpArrays.Minus(p,axes[0]));
        MatrixAmendDown(cdata,null,2,axes[1]);
        MatrixAmendDown(cdata,null,3,SharpArrays.Plus(p,axes[0]));
        MatrixAmendDown(cdata,null,4,axes[2]);
        // axes is reused here to hold the tick steps, rounded to 5 significant figures so float
        // noise does not break the equality test.
        axes=_sigfig(5,SharpArrays.Minus(SharpArrays.Drop(1,ch_xtickcalc),SharpArrays.Drop(-1,ch_xtickcalc)));
        // Steps count as even only with more than three of them, and the first step is not
        // compared, since it may be a partial step.
        evenSteps=3<axes.Length && SharpArrays.AndEQ(SharpArrays.First(SharpArrays.Drop(1,axes)),SharpArrays.Drop(1,axes));
        masked=false;
        mask=SharpArrays.Reshape(Doffset.Length,ch_labelmask);
        if(!SharpArrays.IsEmpty(ch_labelmask))
        {
        masked=true;
        // With steps 0.5,1,1 the mask is shifted one place, and the first label is always kept.
        if(SharpArrays.Match(new double[]{0.5,1.0,1.0},SharpArrays.Take(3,axes))) { mask=SharpArrays.Join(true,SharpArrays.Reshape(-1+Doffset.Length,ch_labelmask)); }
        }
        if(ch_equalspan[0])
        {
        ypos=Modlen+ch_xlabelnudge[1];
        CH_MULTISPOT(PSB,SharpArrays.Plus(cdata,SharpArrays.Join(0,SharpArrays.Join(Modlen,SharpArrays.Join(0,Modlen))),2),"XLabels");
        thinned=SharpArrays.Reshape(rowcount,true);
        lineStep=vv;
        step=0;
        offsets=SharpArrays.Reshape(oneach.Length,0.0);
        if(multiline)
        {
        if(SharpArrays.MemberOf(xangle,new int[]{90,270})) { offsets=SharpArrays.Times(SharpArrays.Times(SharpArrays.Minus(oneach,1),vv*0.5),SharpArrays.Power(-1,xangle==90.0)); }
        // step is truncated to an int, so small sideways offsets per line become 0.
        cs=SharpArrays.Times(vv,SharpArrays.CosSin(SharpArrays.Divide(xangle,SharpArrays.Divide(360,SharpArrays.PITimes(2)))));
        lineStep=cs[0];
        step=(int)cs[1];
        }
        if(multiline)
        {
        if(xangle==90.0) { align=1.0;shift=SharpArrays.Times(new double[]{0.4,0.7},ch_xlabelfontsize); }
        else if(xangle==270.0) { align=0.0;shift=SharpArrays.Times(new double[]{-0.3,0.7},ch_xlabelfontsize); }
        else if(xangle>180.0) { align=0.0;shift=SharpArrays.Times(new double[]{0.1,0.5},ch_xlabelfontsize); }
        else { align=1.0;shift=SharpArrays.Times(new double[]{0.1,0.5},ch_xlabelfontsize); }
        style=0;
        if(multispot) { lineOrder=SharpArrays.Reverse(SharpArrays.Range(maxLines)); } else { lineOrder=SharpArrays.Range(maxLines); }
        if(masked) { visible=SharpArrays.Where(SharpArrays.And(Doffset,mask),rowcount); } else { visible=SharpArrays.Where(Doffset,rowcount); }
        // Spanning labels are drawn from the last line upward, to match the reversed order used by
        // CH_SPANLEVEL.
        foreach(int line in lineOrder)
        {
        foreach(int col in visible)
        {
        text=labels[col-1][line-1];
        if(!SharpArrays.IsEmpty(SharpArrays.Ravel(text)))
        {
        axes=SharpArrays.Plus(shift,SharpArrays.Join(offsets[col-1]+p[col-1],ypos));
        PSB.M(axes);
        PSB.show3D(text,style,align,angle,ch_xlabelfontsize);
        }
        }
        ypos-=lineStep;
        offsets=SharpArrays.Plus(offsets,step);
        }
        }
        else if(multispot)
        {
        foreach(int line in SharpArrays.Reverse(SharpArrays.Range(maxLines)))
        {
        rowMarks=SharpArrays.Index(bdata,line,null);
        if(SharpArrays.OrReduce(rowMarks))
        {
        columns=SharpArrays.Where(rowMarks,rowcount);
        lines=SharpArrays.Reshape(0,new string[]{""});
        foreach(int col in columns)
        {
        text=labels[col-1][line-1];
        lines=SharpArrays.Join(lines,new string[]{text});
        }
        atLevel=SharpArrays.EQ(levels,line);
        partner=SharpArrays.Index(SharpArrays.Compress(atLevel,spans),columns);
        centres=new double[0];
        for(int k=1;k<=columns.Length;++k)
        {
        if(partner[k-1]==0) { centres=SharpArrays.Join(centres,p[columns[k-1]-1]); }
        else
        {
        axes=SharpArrays.Index(p,SharpArrays.Plus(columns[k-1],SharpArrays.Join(partner[k-1],0)));
        // A label that spans to a partner column is centred halfway between the two tick
        // positions.
        centres=SharpArrays.Join(centres,axes[1]+(0.5*SharpArrays.MinusReduce(axes)));
        }
        }
        // Each row of spot is an (x,y) anchor for one text.
        spot=SharpArrays.Laminate(1.5,centres,ypos);
        texts=SharpArrays.Join(texts,lines);
        points=SharpArrays.JoinFirst(points,spot);
        }
        ypos-=vv;
        }
        }
        else
        {
        for(int line=1;line<=maxLines;++line)
        {
        rowMarks=SharpArrays.Index(bdata,line,null);
        if(SharpArrays.OrReduce(rowMarks))
        {
        lines=SharpArrays.Reshape(0,new string[]{""});
        for(int col=1;col<=rowcount;++col)
        {
        text=labels[col-1][line-1];
        lines=SharpArrays.Join(lines,new string[]{text});
        }
        spot=SharpArrays.Laminate(1.5,p,ypos);
        if(masked)
        {
        lines=SharpArrays.Compress(SharpArrays.And(Doffset,mask),lines);
        spot=SharpArrays.CompressFirst(SharpArrays.And(Doffset,mask),spot);
        }
        else if(!centred)
        {
        if(monospace || evenSteps)
        {
        // Crowded labels on even or date steps are thinned to every k-th one, where
        // k=max(1,ceil(1.2*widest/(scale*step))). Example: width 30 and a pixel step of 10 give
        // k=4, so the pattern is true,false,false,false. Thinning accumulates across lines, so a
        // hidden label stays hidden on later lines too.
        thinned=SharpArrays.And(thinned,SharpArrays.And(rowMarks,SharpArrays.Reshape(rowcount,SharpArrays.Take(SharpArrays.Max(1,SharpArrays.Ceiling(1.2*SharpArrays.Divide(mvar,ch_Xscl*axes[1]))),SharpArrays.Join(true,false)))));
        lines=SharpArrays.Compress(SharpArrays.And(thinned,Doffset),lines);
        spot=SharpArrays.CompressFirst(SharpArrays.And(thinned,Doffset),spot);
        // On the first line only, and once, the tick positions are cut to the labels that were
        // kept, so later tick drawing matches them. kept records the choice so the top labels can
        // reuse it.
        if(tweak && line==1 && thinned.Length==ch_xtickcalc.Length)
        {
        ch_xtickcalc=SharpArrays.Compress(thinned,ch_xtickcalc);
        tweak=false;
        kept=SharpArrays.And(thinned,Doffset);
        }
        }
        }
        texts=SharpArrays.Join(texts,lines);
        points=SharpArrays.JoinFirst(points,spot);
        }
        ypos-=vv;
        }
        }
        }
        if(ch_equalspan[1])
        {
        if(!multispot)
        {
        for(int col=1;col<=rowcount;++col)
        {
        lines=(string[])labels[col-1].Clone();
        // For labels above the axis, the run of leading non-empty lines is reversed, so lines
        // stacked upward read in the same order as lines below.
        order=SharpArrays.Range(SharpArrays.PlusReduce(SharpArrays.AndScan(SharpArrays.LT(0,SharpArrays.Index(ldata,null,col)))));
        if(1<order.Length)
        {
        reversed=SharpArrays.Reverse(order);
        MatrixAmend(ldata,reversed,col,SharpArrays.Index(ldata,order,col));
        MatrixAmend(bdata,reversed,col,SharpArrays.Index(bdata,order,col));
        VectorAmend(lines,reversed,SharpArrays.Index(lines,order));
        labels[col-1]=lines;
        }
        }
        }
        top=getAvailableArea()[1];
        // Above the axis, positions are measured down from the top of the available area, and the
        // nudge acts in the opposite direction.
        ypos=top-(Modlen+(0.6*ch_xlabelfontsize))-ch_xlabelnudge[1];
        // The boxes are shifted to the top for CH_MULTISPOT and then shifted back, so cdata keeps
        // offsets relative to the label baseline.
        MatrixAmendDown(cdata,null,new int[]{2,4},SharpArrays.Plus(SharpArrays.Index(cdata,null,new int[]{2,4}),ypos));
        CH_MULTISPOT(PSB,cdata,"XLabels");
        MatrixAmendDown(cdata,null,new int[]{2,4},SharpArrays.Minus(SharpArrays.Index(cdata,null,new int[]{2,4}),ypos));
        thinned=SharpArrays.Reshape(rowcount,true);
        if(multiline)
        {
        if(xangle==90.0) { align=0.0;shift=SharpArrays.Times(new double[]{0.4,0.1},ch_xlabelfontsize); }
        else if(xangle==270.0) { align=1.0;shift=SharpArrays.Times(new double[]{-0.3,0.1},ch_xlabelfontsize); }
        else if(xangle>180.0) { align=1.0;shift=SharpArrays.Times(new double[]{0.2,0.0},ch_xlabelfontsize); }
        else { align=0.0;shift=SharpArrays.Times(new double[]{0.2,0.0},ch_xlabelfontsize); }
        style=0;
        if(masked) { visible=SharpArrays.Where(SharpArrays.And(Doffset,mask),rowcount); } else { visible=SharpArrays.Where(Doffset,rowcount); }
        for(int line=1;line<=maxLines;++line)
        {
        foreach(int col in visible)
        {
        text=labels[col-1][line-1];
        if(!SharpArrays.IsEmpty(SharpArrays.Ravel(text)))
        {
        axes=SharpArrays.Plus(shift,SharpArrays.Join(p[col-1],ypos));
        PSB.M(axes);
        PSB.show3D(text,style,align,angle,ch_xlabelfontsize);
        }
        }
        // Lines above the axis stack upward, so ypos grows.
        ypos+=vv;
        }
        }
        else if(multispot)
        {
        foreach(int line in SharpArrays.Reverse(SharpArrays.Range(maxLines)))
        {
        rowMarks=SharpArrays.Index(bdata,line,null);
        if(SharpArrays.OrReduce(rowMarks))
        {
        columns=SharpArrays.Where(rowMarks,rowcount);
        lines=SharpArrays.Reshape(0,new string[]{""});
        foreach(int col in columns)
        {
        text=labels[col-1][line-1];
        lines=SharpArrays.Join(lines,new string[]{text});
        }
        atLevel=SharpArrays.EQ(levels,line);
        partner=SharpArrays.Index(SharpArrays.Compress(atLevel,spans),columns);
        centres=new double[0];
        for(int k=1;k<=columns.Length;++k)
        {
        if(partner[k-1]==0) { centres=SharpArrays.Join(centres,p[columns[k-1]-1]); }
        else
        {
        axes=SharpArrays.Index(p,SharpArrays.Plus(columns[k-1],SharpArrays.Join(partner[k-1],0)));
        centres=SharpArrays.Join(centres,axes[1]+(0.5*SharpArrays.MinusReduce(axes)));
        }
        }
        spot=SharpArrays.Laminate(1.5,centres,ypos);
        texts=SharpArrays.Join(texts,lines);
        points=SharpArrays.JoinFirst(points,spot);
        }
        ypos+=vv;
        }
        }
        else
        {
        for(int line=1;line<=maxLines;++line)
        {
        rowMarks=SharpArrays.Index(bdata,line,null);
        lines=SharpArrays.Reshape(0,new string[]{""});
        if(SharpArrays.OrReduce(rowMarks))
        {
        for(int col=1;col<=rowcount;++col)
        {
        text=labels[col-1][line-1];
        lines=SharpArrays.Join(lines,new string[]{text});
        }
        spot=SharpArrays.Laminate(1.5,p,ypos);
        if(masked)
        {
        lines=SharpArrays.Compress(SharpArrays.And(Doffset,mask),lines);
        spot=SharpArrays.CompressFirst(SharpArrays.And(Doffset,mask),spot);
        }
        else if(!centred)
        {
        // When labels are also drawn below and were already thinned there, the same selection is
        // reused, so top and bottom labels match.
        if(ch_equalspan[0] && !tweak)
        {
        lines=SharpArrays.Compress(kept,lines);
        spot=SharpArrays.CompressFirst(kept,spot);
        }
        else if(monospace || evenSteps)
        {
        thinned=SharpArrays.And(thinned,SharpArrays.And(rowMarks,SharpArrays.Reshape(rowcount,SharpArrays.Take(SharpArrays.Max(1,SharpArrays.Ceiling(1.2*SharpArrays.Divide(mvar,ch_Xscl*axes[1]))),SharpArrays.Join(true,false)))));
        lines=SharpArrays.Compress(SharpArrays.And(thinned,Doffset),lines);
        spot=SharpArrays.CompressFirst(SharpArrays.And(thinned,Doffset),spot);
        if(tweak && line==1 && thinned.Length==ch_xtickcalc.Length)
        {
        ch_xtickcalc=SharpArrays.Compress(thinned,ch_xtickcalc);
        tweak=false;
        }
        }
        }
        texts=SharpArrays.Join(texts,lines);
        points=SharpArrays.JoinFirst(points,spot);
        }
        ypos+=vv;
        }
        }
        }
        align=0.5;
        // Label style bit 2 adds to the font decoration value.
        decor=SharpArrays.Plus(has(ch_labelstyle,2),ch_xlabelfontdecor);
        PSB.ptxt(texts,points,align,decor,ch_xlabelfontsize);
        }

        private int CH_XLAB_d1(string[] omega)
        {
        return SharpArrays.Rows(omega);
        }

        private int[] CH_XLAB_d1Each(string[][] myrarg)
        {
        int[] counts=new int[myrarg.Length];
        for(int i=0;i<myrarg.Length;++i) { counts[i]=CH_XLAB_d1(myrarg[i]); }
        return counts;
        }

        /// <summary>
        /// All amend helpers take 1-based row and column indices.
        /// </summary>
        private static int MatrixAmend(int[,] target,int row,int[] colvec,int data)
        {
        for(int i=0;i<colvec.Length;++i) { target[row-1,colvec[i]-1]=data; }
        return data;
        }

        /// <summary>
        /// This sets every column of the one given row. The elided argument is ignored.
        /// </summary>
        private static bool MatrixAmendAcross(bool[,] target,int rows,int[] elided,bool data)
        {
        int cols=SharpArrays.Cols(target);
        for(int i=0;i<cols;++i) { target[rows-1,i]=data; }
        return data;
        }

        private static int[] MatrixAmend(int[,] target,int[] rowvec,int col,int[] data)
        {
        for(int i=0;i<rowvec.Length;++i) { target[rowvec[i]-1,col-1]=data[i]; }
        return data;
        }

        private static bool[] MatrixAmend(bool[,] target,int[] rowvec,int col,bool[] data)
        {
        for(int i=0;i<rowvec.Length;++i) { target[rowvec[i]-1,col-1]=data[i]; }
        return data;
        }

        private static string[] VectorAmend(string[] target,int[] inx,string[] data)
        {
        for(int i=0;i<inx.Length;++i) { target[inx[i]-1]=data[i]; }
        return data;
        }

        private double[] CH_XP(double axw)
        {
        double[] lengths=SharpArrays.Promote(ch_xticklen);
        // Under tick style 0x020, tick lengths are taken as absolute and converted to percentages
        // of four times the nib-based tick unit.
        if(has(ch_xtickstyle,0x020)) { lengths=SharpArrays.Times(100,SharpArrays.Divide(lengths,4.0*CH_STIC(axw))); }
        return lengths;
        }








        /// <summary>
        /// Service function that writes the Y-axis labels, the Y twin of CH_XLAB: the labels set
        /// by SetYLabels (formatted by CH_LABTEXT), or else the tick values (CH_LABNUM), one per
        /// tick, or between the ticks for MiddleLabels. Each is centred on its tick beside every
        /// Y-axis line (see AxisLines), outside the ticks, or inside the plot region for
        /// InsideLabels, and moved by SetYLabelNudge. Evenly stepped labels that would overlap are
        /// thinned to every k-th one. Where the y axis crosses the plot region, the label at the x
        /// axis is left out. AngledLabels stand the labels upright. NoLabels, NoAxis and PlainAxis
        /// draw none. It also sets ch_ylabelwidthleft and ch_ylabelwidthright, the outer edges of
        /// what stands beside the axis, for CH_YCAP.
        /// </summary>
        /// <param name="bDissected">whether the axes are exploded</param>
        private void CH_YLAB(bool bDissected)
        {
            bool crossing, inside, angled, evenSteps;
            bool[] kept;
            int decor, rowcount, maxLines, skip;
            double width, height, fontSize, lineSpacing, tickLength, tickOut, tickIn, gap, side, x, y, align, widest, blockHeight;
            double[] area, location, p, widths, steps;
            double[,] axisLines, points, boxes;
            string[] lines, texts;
            string[][] labels;
            area = getAvailableArea();
            width = area[0];
            height = area[1];
            fontSize = ch_ylabelfontsize;
            axisLines = AxisLines(2, bDissected, false);
            // Ticks reach outwards unless they point inwards, and inwards when they point or
            // cross inwards; hidden ticks, or an axis that shows no marks, reach nowhere.
            tickLength = 0;
            if (!(has(ch_ytickstyle, 8) || has(ch_ystyle, 0x08000) || has(ch_ystyle, 0x0400000)))
            {
                tickLength = SharpArrays.MaxReduce(SharpArrays.Join(0, TickLengths(2, ch_yticklen.Length)));
            }
            tickOut = has(ch_ytickstyle, 4) ? 0 : tickLength;
            tickIn = has(ch_ytickstyle, 4) || has(ch_ytickstyle, 1) ? tickLength : 0;
            // Without labels the edges are those of the axis lines and their ticks.
            ch_ylabelwidthleft = SharpArrays.MinReduce(SharpArrays.Join(0, SharpArrays.Minus(SharpArrays.Index(axisLines, null, 1), tickOut)));
            ch_ylabelwidthright = SharpArrays.MaxReduce(SharpArrays.Join(width, SharpArrays.Plus(SharpArrays.Index(axisLines, null, 1), tickOut)));
            if (has(ch_ystyle, 0x010000) || has(ch_ystyle, 0x0400000) || has(ch_ystyle, 0x0800000))
            {
                return;
            }
            PSB.note("for Y-axis labels");
            PSB.settext(ch_ylabelfontcolour, fontSize, ch_ylabelfontid);
            CH_EFFECTS(PSB, "YLabels");
            inside = has(ch_ystyle, 0x01000000);
            angled = has(ch_ystyle, 0x04000000);
            location = (double[])ch_ytickcalc.Clone();
            if (0 == ch_ylabels.Length)
            {
                labels = CH_LABNUM(2, location, 0.0);
            }
            else
            {
                labels = CH_LABTEXT(2, ch_ylabels, 0.0);
            }
            // Middle labels sit halfway between neighbouring ticks, so n ticks give n-1 labels.
            if (has(ch_ystyle, 0x0100000))
            {
                location = SharpArrays.Times(0.5, SharpArrays.Plus(SharpArrays.Drop(1, location), SharpArrays.Drop(-1, location)));
            }
            if (0 == labels.Length || 0 == location.Length)
            {
                return;
            }
            labels = SharpArrays.Reshape(location.Length, labels);
            rowcount = labels.Length;
            lineSpacing = CH_LINESPACING(ch_labellinespacing, fontSize);
            widths = new double[rowcount];
            maxLines = 1;
            for (int row = 1; row <= rowcount; ++row)
            {
                // A label line holding a line break becomes several lines.
                string[] pieces = new string[0];
                foreach (string line in labels[row - 1])
                {
                    pieces = SharpArrays.Join(pieces, split(line));
                }
                labels[row - 1] = pieces;
                maxLines = SharpArrays.Max(maxLines, pieces.Length);
                widths[row - 1] = SharpArrays.First(CH_METRIC(pieces, fontSize, ch_ylabelfontid, lineSpacing, PSB));
            }
            widest = SharpArrays.MaxReduce(SharpArrays.Join(0, widths));
            p = SharpArrays.Plus(ch_ylabelnudge[1], SharpArrays.Times(ch_Yscl, SharpArrays.Minus(location, ch_ytickcalc[0])));
            kept = SharpArrays.Reshape(rowcount, true);
            // Where the y axis crosses the plot region the x axis meets it at the y intercept, or
            // at the first tick, and the label there would stand on the x axis.
            crossing = CH_AXISINT(1, !has(ch_ystyle, 0x0200000));
            if (crossing)
            {
                kept = SharpArrays.NE(location, SharpArrays.First(SharpArrays.Join(ch_yintercept, ch_ytickcalc)));
            }
            // Labels on even steps that would overlap are thinned to every k-th one, where k is the
            // label height (angled: its width) over the pitch, rounded up. The first step is not
            // compared, as it may be a partial step.
            steps = _sigfig(5, SharpArrays.Minus(SharpArrays.Drop(1, location), SharpArrays.Drop(-1, location)));
            evenSteps = 2 < steps.Length && SharpArrays.AndEQ(SharpArrays.First(SharpArrays.Drop(1, steps)), SharpArrays.Drop(1, steps));
            if (evenSteps && 0 == ch_ylabels.Length)
            {
                blockHeight = angled ? widest : lineSpacing * maxLines;
                skip = SharpArrays.Max(1, SharpArrays.Ceiling(1.1 * blockHeight / SharpArrays.Magnitude(ch_Yscl * steps[1])));
                if (1 < skip)
                {
                    kept = SharpArrays.And(kept, SharpArrays.Reshape(rowcount, SharpArrays.Take(skip, SharpArrays.Join(true, false))));
                }
            }
            gap = 0.3 * fontSize;
            decor = SharpArrays.Plus(has(ch_labelstyle, 2), ch_ylabelfontdecor);
            for (int n = 1; n <= SharpArrays.Rows(axisLines); n++)
            {
                // side is -1 for labels to the left of their axis line and 1 to the right.
                side = axisLines[n - 1, 1];
                if (inside)
                {
                    side = -side;
                    x = ch_ylabelnudge[0] + axisLines[n - 1, 0] + side * (gap + tickIn);
                }
                else
                {
                    x = ch_ylabelnudge[0] + axisLines[n - 1, 0] + side * (gap + tickOut);
                }
                align = side < 0 ? 1.0 : 0.0;
                texts = new string[0];
                points = SharpArrays.Reshape(new int[] { 0, 2 }, 0.0);
                boxes = SharpArrays.Reshape(new int[] { 0, 4 }, 0.0);
                for (int row = 1; row <= rowcount; row++)
                {
                    if (!kept[row - 1])
                    {
                        continue;
                    }
                    lines = labels[row - 1];
                    y = p[row - 1];
                    if (angled)
                    {
                        // Upright text reads upwards with its letters to the left of the start
                        // point, so on the right of the axis the start moves out by a line.
                        for (int k = 1; k <= lines.Length; k++)
                        {
                            double lineX = x + side * lineSpacing * (k - 1) + (side < 0 ? -lineSpacing * (lines.Length - 1) : 0.8 * fontSize);
                            PSB.M(SharpArrays.Join(lineX, y));
                            PSB.vshow(lines[k - 1], 0.5, decor, fontSize);
                        }
                        boxes = SharpArrays.JoinFirst(boxes, new double[] { SharpArrays.Min(x, x + side * lineSpacing * lines.Length), y - 0.5 * widths[row - 1], SharpArrays.Max(x, x + side * lineSpacing * lines.Length), y + 0.5 * widths[row - 1] });
                    }
                    else
                    {
                        // The block of lines is centred on the tick, a quarter of the font size
                        // lowering each baseline to the middle of its letters.
                        for (int k = 1; k <= lines.Length; k++)
                        {
                            texts = SharpArrays.Join(texts, new string[] { lines[k - 1] });
                            points = SharpArrays.JoinFirst(points, new double[] { x, y - 0.3 * fontSize + lineSpacing * (0.5 * (lines.Length - 1) - (k - 1)) });
                        }
                        boxes = SharpArrays.JoinFirst(boxes, new double[] { x - align * widths[row - 1], y - 0.5 * lineSpacing * lines.Length, x + (1 - align) * widths[row - 1], y + 0.5 * lineSpacing * lines.Length });
                    }
                }
                if (0 < SharpArrays.Rows(boxes))
                {
                    if (side < 0)
                    {
                        ch_ylabelwidthleft = SharpArrays.Min(ch_ylabelwidthleft, SharpArrays.MinReduce(SharpArrays.Index(boxes, null, 1)));
                    }
                    else
                    {
                        ch_ylabelwidthright = SharpArrays.Max(ch_ylabelwidthright, SharpArrays.MaxReduce(SharpArrays.Index(boxes, null, 3)));
                    }
                }
                CH_MULTISPOT(PSB, boxes, "YLabels");
                if (0 < texts.Length)
                {
                    PSB.ptxt(texts, points, align, decor, fontSize);
                }
            }
        }

        /// <summary>
        /// The Y twin of CH_XP: the y tick lengths as percentages of the standard tick.
        /// </summary>
        private double[] CH_YP(double axw)
        {
            double[] lengths = SharpArrays.Promote(ch_yticklen);
            // Under tick style 0x020, tick lengths are taken as absolute and converted to percentages
            // of four times the nib-based tick unit.
            if (has(ch_ytickstyle, 0x020)) { lengths = SharpArrays.Times(100, SharpArrays.Divide(lengths, 4.0 * CH_STIC(axw))); }
            return lengths;
        }

        /// <summary>
        /// Tick lengths in points for count ticks of the x (1) or y (2) axis: the set lengths
        /// (CH_XP, CH_YP) cycled, where 100 is the standard tick that tallestTick measures. No
        /// set length gives no ticks.
        /// </summary>
        private double[] TickLengths(int axis, int count)
        {
            double[] percent = 1 == axis ? CH_XP(ch_axesnib) : CH_YP(ch_axesnib);
            if (SharpArrays.IsEmpty(percent))
            {
                return SharpArrays.Reshape(count, 0.0);
            }
            return SharpArrays.Times(0.01 * 6.4 * CH_STIC(0.6 * ch_axesnib), SharpArrays.Reshape(count, percent));
        }

        /// <summary>
        /// Where the lines of the x axis (axis 1) or the y axis (axis 2) lie across the plot
        /// region, one row {position, side} each: the height of an x axis line or the distance
        /// from the left of a y axis line, and the side (-1 below or left, 1 above or right) that
        /// faces away from the plot region. An intercept inside the other axis's range places the
        /// axis there; otherwise it lies on the bottom (left) edge, or the top (right) edge for
        /// TopAxis (RightAxis), standing off by CH_ASD when exploded. DuplicateAxes, or
        /// DuplicateTicks when ticks asks for the tick positions, adds the opposite edge.
        /// </summary>
        private double[,] AxisLines(int axis, bool exploded, bool ticks)
        {
            bool crossing, far, duplicate;
            double standOff, edge;
            double[] area = getAvailableArea();
            standOff = CH_ASD(ch_axesnib, exploded);
            if (1 == axis)
            {
                crossing = CH_AXISINT(2, true);
                far = has(ch_xstyle, 0x040000);
                duplicate = has(ch_xstyle, 0x080000) || (ticks && has(ch_xtickstyle, 2));
                edge = area[1];
            }
            else
            {
                crossing = CH_AXISINT(1, true);
                far = has(ch_ystyle, 0x02000);
                duplicate = has(ch_ystyle, 0x04000) || (ticks && has(ch_ytickstyle, 2));
                edge = area[0];
            }
            double[,] lines;
            if (crossing)
            {
                lines = new double[,] { { CH_INTOFS(3 - axis, true, 0), -1 } };
                far = false;
            }
            else if (far)
            {
                lines = new double[,] { { edge + standOff, 1 } };
            }
            else
            {
                lines = new double[,] { { -standOff, -1 } };
            }
            if (duplicate)
            {
                if (far)
                {
                    lines = SharpArrays.JoinFirst(lines, new double[] { -standOff, -1 });
                }
                else
                {
                    lines = SharpArrays.JoinFirst(lines, new double[] { edge + standOff, 1 });
                }
            }
            return lines;
        }

        /// <summary>
        /// Service function that returns the ticks and grid lines of the X axis; see CH_TICKS.
        /// </summary>
        /// <param name="bFramed">whether the chart is framed (the frame is drawn by CH_AXES)</param>
        /// <param name="bDissected">whether the axes are exploded</param>
        /// <param name="bGrid">whether the chart style asks for grid lines</param>
        private psb CH_XTIC(bool bFramed, bool bDissected, bool bGrid)
        {
            return CH_TICKS(1, bDissected, bGrid);
        }

        /// <summary>
        /// Service function that returns the ticks and grid lines of the Y axis; see CH_TICKS.
        /// </summary>
        /// <param name="bFramed">whether the chart is framed (the frame is drawn by CH_AXES)</param>
        /// <param name="bDissected">whether the axes are exploded</param>
        /// <param name="bGrid">whether the chart style asks for grid lines</param>
        private psb CH_YTIC(bool bFramed, bool bDissected, bool bGrid)
        {
            return CH_TICKS(2, bDissected, bGrid);
        }

        /// <summary>
        /// The ticks and grid lines of the x (1) or y (2) axis, from ch_xtickcalc or ch_ytickcalc.
        /// Grid lines (SetGridLineStyle) cross the plot region at every tick for the GridLines
        /// axis style or bGrid, at the ticks at least as long as the grid threshold, and at the
        /// values set by SetXGridLines or SetYGridLines. Tick marks stand on every axis line (see
        /// AxisLines), as long as SetXTickLengths or SetYTickLengths says, pointing away from the
        /// plot region, into it for InsideTicks, or across the axis for CrossingTicks, and
        /// minor ticks half as long split each step (ch_xminorticks, ch_yminorticks; 2 to 9 times
        /// each power of ten on a log axis). NoTicks, and the NoAxis, PlainAxis and InvisibleAxis
        /// axis styles, leave out the marks.
        /// </summary>
        private psb CH_TICKS(int axis, bool bDissected, bool bGrid)
        {
            bool isX, log, inward, crossing;
            int style, tickStyle, minorCount;
            double scale, along, across, threshold, step, sub, reach, tolerance;
            double[] tickcalc, area, grid, extra, at, lengths, minor, setLengths;
            double[,] axisLines, marks;
            string name;
            isX = 1 == axis;
            style = isX ? ch_xstyle : ch_ystyle;
            tickStyle = isX ? ch_xtickstyle : ch_ytickstyle;
            log = isX ? has(style, 32) : has(style, 64);
            scale = isX ? ch_Xscl : ch_Yscl;
            tickcalc = isX ? ch_xtickcalc : ch_ytickcalc;
            setLengths = isX ? ch_xticklen : ch_yticklen;
            threshold = isX ? ch_xgridthreshold : ch_ygridthreshold;
            extra = isX ? ch_xgrid : ch_ygrid;
            minorCount = isX ? ch_xminorticks : ch_yminorticks;
            name = isX ? "X" : "Y";
            area = getAvailableArea();
            along = isX ? area[0] : area[1];
            across = isX ? area[1] : area[0];
            tolerance = 0.01;
            psb result = new psb();
            result.note(name + "-axis ticks and grid lines");
            // Grid lines
            grid = new double[0];
            if (bGrid || has(style, 2))
            {
                grid = tickcalc;
            }
            if (0 <= threshold && !SharpArrays.IsEmpty(setLengths))
            {
                grid = SharpArrays.Join(grid, SharpArrays.Compress(SharpArrays.GE(SharpArrays.Reshape(tickcalc.Length, setLengths), threshold), tickcalc));
            }
            if (log)
            {
                extra = LogValues(extra);
            }
            grid = SharpArrays.Nub(SharpArrays.Join(grid, extra));
            at = SharpArrays.Times(scale, SharpArrays.Minus(grid, tickcalc[0]));
            at = SharpArrays.Compress(SharpArrays.And(SharpArrays.GE(at, -tolerance), SharpArrays.LE(at, along + tolerance)), at);
            if (0 < at.Length)
            {
                result.note(name + " grid lines");
                if (isX)
                {
                    result.vGrid(at, 0, across, ch_gridcolour, ch_gridline, ch_gridnib);
                }
                else
                {
                    result.hGrid(at, 0, across, ch_gridcolour, ch_gridline, ch_gridnib);
                }
            }
            // Tick marks
            if (has(tickStyle, 8))
            {
                return result;
            }
            if (isX ? (has(style, 0x0200000) || has(style, 0x02000000) || has(style, 0x0100000)) : (has(style, 0x010000) || has(style, 0x0400000) || has(style, 0x08000)))
            {
                return result;
            }
            inward = has(tickStyle, 4);
            crossing = has(tickStyle, 1);
            at = SharpArrays.Times(scale, SharpArrays.Minus(tickcalc, tickcalc[0]));
            lengths = TickLengths(axis, tickcalc.Length);
            // Minor ticks split each whole step of the major ticks; on a log axis they mark 2 to 9
            // times each power of ten.
            minor = new double[0];
            if (0 < minorCount && 1 < tickcalc.Length)
            {
                if (log)
                {
                    for (int decade = SharpArrays.Floor(tickcalc[0]); decade < SharpArrays.Ceiling(tickcalc[tickcalc.Length - 1]); decade++)
                    {
                        minor = SharpArrays.Join(minor, SharpArrays.Plus(decade, LogValues(new double[] { 2, 3, 4, 5, 6, 7, 8, 9 })));
                    }
                }
                else
                {
                    step = tickcalc.Length > 2 ? tickcalc[2] - tickcalc[1] : tickcalc[1] - tickcalc[0];
                    sub = step / (1 + minorCount);
                    for (double v = sub * Math.Ceiling(tickcalc[0] / sub - 1e-6); v <= tickcalc[tickcalc.Length - 1] + sub * 1e-6; v += sub)
                    {
                        minor = SharpArrays.Join(minor, v);
                    }
                }
                minor = SharpArrays.Times(scale, SharpArrays.Minus(minor, tickcalc[0]));
                // Minor ticks on a major tick are left out.
                minor = SharpArrays.Compress(SharpArrays.Not(NearAny(minor, at, tolerance)), minor);
            }
            at = SharpArrays.Join(at, minor);
            lengths = SharpArrays.Join(lengths, SharpArrays.Reshape(minor.Length, 0.5 * SharpArrays.First(SharpArrays.Join(TickLengths(axis, 1), 0))));
            axisLines = AxisLines(axis, bDissected, true);
            marks = SharpArrays.Reshape(new int[] { 0, 4 }, 0.0);
            for (int n = 1; n <= SharpArrays.Rows(axisLines); n++)
            {
                double position = axisLines[n - 1, 0];
                double side = axisLines[n - 1, 1];
                for (int i = 1; i <= at.Length; i++)
                {
                    reach = lengths[i - 1];
                    if (0 >= reach || at[i - 1] < -tolerance || at[i - 1] > along + tolerance)
                    {
                        continue;
                    }
                    // Each mark runs across the axis line: out by the tick length, in for inside
                    // ticks, both ways for crossing ticks.
                    double from = position, to = position + side * reach;
                    if (crossing)
                    {
                        from = position - side * reach;
                    }
                    else if (inward)
                    {
                        to = position - side * reach;
                    }
                    if (isX)
                    {
                        marks = SharpArrays.JoinFirst(marks, new double[] { at[i - 1], from, at[i - 1], to });
                    }
                    else
                    {
                        marks = SharpArrays.JoinFirst(marks, new double[] { from, at[i - 1], to, at[i - 1] });
                    }
                }
            }
            if (0 < SharpArrays.Rows(marks))
            {
                result.note(name + " tick marks");
                CH_EFFECTS(result, "Axes");
                result.pT(marks, ch_axescolour, ch_axesline, CH_TK(ch_axesnib), true);
            }
            return result;
        }

        /// <summary>
        /// True for each value within tolerance of any of the others.
        /// </summary>
        private static bool[] NearAny(double[] values, double[] others, double tolerance)
        {
            bool[] near = new bool[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                foreach (double other in others)
                {
                    near[i] = near[i] || Math.Abs(values[i] - other) <= tolerance;
                }
            }
            return near;
        }

        /// <summary>
        /// log10 of the positive values given, for a log axis; the others are dropped.
        /// </summary>
        private static double[] LogValues(double[] values)
        {
            double[] positive = SharpArrays.Compress(SharpArrays.GT(values, 0), values);
            double[] result = new double[positive.Length];
            for (int i = 0; i < positive.Length; i++)
            {
                result[i] = Math.Log10(positive[i]);
            }
            return result;
        }

        /// <summary>
        /// Service function that returns the axis lines: a box around the plot region when the
        /// chart is framed, then every X-axis and Y-axis line (see AxisLines) across the plot
        /// region in the axis style (SetAxisStyle), except for the NoAxis and InvisibleAxis axis
        /// styles; with ArrowedAxis a line runs on by 8 nibs to an arrowhead. Then the parity line
        /// (CH_PARITY). noAxes leaves out all but the parity line.
        /// </summary>
        /// <param name="bFramed">whether the chart is framed</param>
        /// <param name="bDissected">whether the axes are exploded</param>
        /// <param name="bNoAxes">whether the chart style asks for no axes</param>
        /// <param name="bParity">whether to draw the parity line</param>
        private psb CH_AXES(bool bFramed, bool bDissected, bool bNoAxes, bool bParity)
        {
            bool xArrow, yArrow;
            double width, height, extension;
            double[] area;
            double[,] lines, arrowed, heads, axisLines;
            psb result = new psb();
            result.note("Axes");
            if (!bNoAxes)
            {
                area = getAvailableArea();
                width = area[0];
                height = area[1];
                extension = 8 * ch_axesnib;
                CH_EFFECTS(result, "Axes");
                result.setsquare(true);
                if (bFramed)
                {
                    result.note("Frame around the plot region");
                    result.Box(new double[] { 0, 0, width, height }, ch_axescolour, ch_axesline, ch_axesnib);
                }
                lines = SharpArrays.Reshape(new int[] { 0, 4 }, 0.0);
                arrowed = SharpArrays.Reshape(new int[] { 0, 4 }, 0.0);
                xArrow = has(ch_xstyle, 8);
                yArrow = has(ch_ystyle, 8);
                if (!(has(ch_xstyle, 0x0200000) || has(ch_xstyle, 0x0100000)))
                {
                    axisLines = AxisLines(1, bDissected, false);
                    foreach (double y in SharpArrays.Index(axisLines, null, 1))
                    {
                        double[] line = { 0, y, width + (xArrow ? extension : 0), y };
                        lines = SharpArrays.JoinFirst(lines, line);
                        if (xArrow)
                        {
                            arrowed = SharpArrays.JoinFirst(arrowed, line);
                        }
                    }
                }
                if (!(has(ch_ystyle, 0x010000) || has(ch_ystyle, 0x08000)))
                {
                    axisLines = AxisLines(2, bDissected, false);
                    foreach (double x in SharpArrays.Index(axisLines, null, 1))
                    {
                        double[] line = { x, 0, x, height + (yArrow ? extension : 0) };
                        lines = SharpArrays.JoinFirst(lines, line);
                        if (yArrow)
                        {
                            arrowed = SharpArrays.JoinFirst(arrowed, line);
                        }
                    }
                }
                if (0 < SharpArrays.Rows(lines))
                {
                    result.note("Axis lines");
                    result.pT(lines, ch_axescolour, ch_axesline, ch_axesnib, true);
                }
                if (0 < SharpArrays.Rows(arrowed))
                {
                    heads = Arrowhead(false, true, 5 * ch_axesnib, ch_arrowangle, arrowed);
                    if (0 < SharpArrays.Rows(heads))
                    {
                        result.note("Axis arrowheads");
                        result.setpattern(15);
                        result.setcolour(ch_axescolour);
                        result.setlinestyle(0);
                        result.pTile(heads);
                    }
                }
            }
            CH_PARITY(result, bParity);
            return result;
        }

        /// <summary>
        /// Service function that finds the label lines that span columns. labels holds one
        /// label per column, each a list of lines, the most general first. A line spans the
        /// columns after it whose labels agree with it on that line and on every line before it;
        /// blank lines never span. The result holds, for every line of every label in turn (all
        /// the lines of the first label, then the second...): [0] the labels, with each line that
        /// a span covers blanked; [1] spans, the number of further columns the line spans; [2]
        /// levels, its line number; [3] depths, how many columns back the line covering it
        /// starts (0 for a line shown); and [4] wrapped, true for a line shown that spans nothing.
        /// Example: {2023,Q1}, {2023,Q2}, {2024,Q1} give spans 1 0 0 0 0 0, levels 1 2 1 2 1 2,
        /// depths 0 0 1 0 0 0, and the second label becomes {"",Q2}.
        /// </summary>
        private object[] CH_SPANLEVEL(string[][] labels)
        {
            int count, back, ahead;
            int[] spans, levels, depths;
            bool[] wrapped;
            string[] lines;
            string[][] shown;
            count = labels.Length;
            shown = new string[count][];
            spans = new int[0];
            levels = new int[0];
            depths = new int[0];
            wrapped = new bool[0];
            for (int col = 1; col <= count; col++)
            {
                lines = labels[col - 1];
                shown[col - 1] = (string[])lines.Clone();
                for (int line = 1; line <= lines.Length; line++)
                {
                    back = 0;
                    ahead = 0;
                    if (SharpArrays.OrNE(' ', SharpArrays.Ravel(lines[line - 1])))
                    {
                        while (back < col - 1 && SameLines(labels[col - 2 - back], lines, line))
                        {
                            back++;
                        }
                        while (col + ahead < count && SameLines(labels[col + ahead], lines, line))
                        {
                            ahead++;
                        }
                    }
                    if (0 < back)
                    {
                        shown[col - 1][line - 1] = "";
                        ahead = 0;
                    }
                    spans = SharpArrays.Join(spans, ahead);
                    levels = SharpArrays.Join(levels, line);
                    depths = SharpArrays.Join(depths, back);
                    wrapped = SharpArrays.Join(wrapped, 0 == back && 0 == ahead);
                }
            }
            return new object[] { shown, spans, levels, depths, wrapped };
        }

        /// <summary>
        /// True when label has at least count lines and they match the first count lines of other.
        /// </summary>
        private static bool SameLines(string[] label, string[] other, int count)
        {
            if (label.Length < count || other.Length < count)
            {
                return false;
            }
            for (int i = 0; i < count; i++)
            {
                if (label[i] != other[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each label with its lines in reverse order.
        /// </summary>
        private string[][] ReverseEach(string[][] labels)
        {
            string[][] result = new string[labels.Length][];
            for (int i = 0; i < labels.Length; i++)
            {
                result[i] = SharpArrays.Reverse(labels[i]);
            }
            return result;
        }

        /// <summary>
        /// Service function that normalises the data arrays of a chart into the table its layout
        /// reads: one column per array and one row per position, the arrays shorter than the
        /// longest padded with ch_missingvalue (NaN counts as missing too, and becomes it).
        /// fix 1: a column of positions (x) leads the table: the first array when bXGiven, else
        /// the index origin, origin+1, ... (line graphs and scatter plots, min-max charts without
        /// axis values, trace charts without x values).
        /// fix 0: the columns are the arrays as given; the first holds the positions (min-max
        /// axis values, polar angles, step starts, the x of a trace chart), unless bXGiven says
        /// the caller keeps the positions apart (x-bar charts) or bGrid that the arrays are a grid
        /// of heights (tower charts); pie and triangle data have a single kind of value.
        /// fix -1: a table of values (DrawTable): the arrays as given, no positions, no logs, and
        /// with bByRows and the Rows data style one row per array.
        /// bIndexed (the Indexed chart style): the positions are the index origin, origin+1, ...
        /// whatever was given. bHorizontal: the positions run up the y axis and the values along
        /// the x axis. A column whose axis has a log scale holds log10 of its values, and values
        /// of 0 or below become missing.
        /// </summary>
        private double[,] CH_FIX(int fix, double[][] arrays, bool bXGiven, bool bIndexed, bool bHorizontal, bool bGrid, bool bByRows)
        {
            bool hasX, logX, logY, log;
            int rows, cols;
            double value;
            double[] index;
            double[][] columns;
            double[,] table;
            rows = 0;
            foreach (double[] array in arrays)
            {
                rows = SharpArrays.Max(rows, array.Length);
            }
            index = SharpArrays.Plus(ch_indexorigin - 1, SharpArrays.Promote(SharpArrays.Range(rows)));
            columns = arrays;
            if (1 == fix && !bXGiven)
            {
                columns = SharpArrays.Join(new double[][] { index }, arrays);
            }
            hasX = 1 == fix || (0 == fix && !bXGiven && !bGrid);
            cols = columns.Length;
            table = SharpArrays.Reshape(new int[] { rows, cols }, ch_missingvalue);
            for (int col = 0; col < cols; col++)
            {
                for (int row = 0; row < columns[col].Length; row++)
                {
                    value = columns[col][row];
                    if (!double.IsNaN(value))
                    {
                        table[row, col] = value;
                    }
                }
            }
            if (hasX && bIndexed && 0 < cols)
            {
                MatrixAmendDown(table, null, 1, index);
            }
            if (0 <= fix && !bGrid)
            {
                logX = has(ch_xstyle, 32);
                logY = has(ch_ystyle, 64);
                // On horizontal charts the positions are plotted up the y axis.
                if (bHorizontal)
                {
                    log = logX;
                    logX = logY;
                    logY = log;
                }
                for (int col = 0; col < cols; col++)
                {
                    log = hasX && 0 == col ? logX : logY;
                    if (!log)
                    {
                        continue;
                    }
                    for (int row = 0; row < rows; row++)
                    {
                        value = table[row, col];
                        if (value != ch_missingvalue)
                        {
                            table[row, col] = 0 < value ? Math.Log10(value) : ch_missingvalue;
                        }
                    }
                }
            }
            if (bByRows && has(ch_datastyle, 2))
            {
                table = SharpArrays.Transpose(table);
            }
            return table;
        }

        /// <summary>
        /// Service function that scales an axis (1 x, 2 y, 3 z, 4 i) to the values plotted on it
        /// (in axis units: log10 on a log axis, as CH_FIX leaves them) and to the length of the
        /// axis. It sets the tick values (ch_xtickcalc ...), whose first is the origin and whose
        /// last is the far end of the axis, the scale in points per unit (ch_Xscl ...), and, for
        /// x and y, the minor tick count (ch_xminorticks ...).
        /// The ends: a range set by the caller (SetXRange ...) fixes them, a single value v the
        /// span from 0 to v. Otherwise they are the multiples of the step that enclose the values,
        /// the data range set by the caller (SetXDataRange ...), the tick marks set, and 0 for
        /// ForceZero; with ExactFit, the values themselves. Without values the axis runs from 0
        /// to 100 (from 1 to 100 on a log axis).
        /// The ticks: those set by SetXTickMarks(positions) within the ends; or the multiples of
        /// a step, set by SetXTickMarks(interval, minor count) or else the first of 1, 2 and 5
        /// times a power of ten that keeps about four label font sizes (y) or six (x) between
        /// ticks, at most ten steps. Whole-number values and labelled axes (set
        /// labels, as for categories) never step by less than 1, log axes step by whole powers of
        /// ten (a set interval of 100 is two), date axes by days, months or years (AnnualTicks,
        /// MonthlyTicks), time axes by minutes and hours, durations by seconds, minutes and hours,
        /// latitude and longitude by degrees. An end that is not a tick joins the ticks.
        /// </summary>
        private void CH_AUTO(int axis, double[] values)
        {
            bool forceZero, exact, log, labelled, preset, whole, fixedEnds, annual, monthly;
            int kind, minor, months;
            double length, pitch, lo, hi, step, tolerance, scale, v;
            double[] area, range, tick, dataRange, known, ticks, inner;
            area = getAvailableArea();
            annual = false;
            monthly = false;
            switch (axis)
            {
                case 1:
                    range = ch_xrange;
                    tick = ch_xtick;
                    preset = ch_xtickpreset;
                    dataRange = ch_xdatarange;
                    forceZero = has(ch_xstyle, 1);
                    exact = has(ch_xstyle, 0x10000000);
                    log = has(ch_xstyle, 32);
                    annual = has(ch_xstyle, 0x02000);
                    monthly = has(ch_xstyle, 0x04000);
                    kind = AxisKind(has(ch_xstyle, 0x010000) || annual || monthly, has(ch_xstyle, 0x020000), has(ch_xstyle, 64), has(ch_xstyle, 0x08000));
                    labelled = 0 < ch_xlabels.Length;
                    length = area[0];
                    pitch = 6 * ch_xlabelfontsize;
                    break;
                case 2:
                    range = ch_yrange;
                    tick = ch_ytick;
                    preset = ch_ytickpreset;
                    dataRange = ch_ydatarange;
                    forceZero = has(ch_ystyle, 1);
                    exact = has(ch_ystyle, 0x0800);
                    log = has(ch_ystyle, 64);
                    kind = AxisKind(has(ch_ystyle, 0x0100), has(ch_ystyle, 0x0200), has(ch_ystyle, 0x080), has(ch_ystyle, 0x0400));
                    labelled = 0 < ch_ylabels.Length;
                    length = area[1];
                    pitch = 4 * ch_ylabelfontsize;
                    break;
                case 3:
                    range = ch_zrange;
                    tick = ch_ztick;
                    preset = ch_ztickpreset;
                    dataRange = ch_zdatarange;
                    forceZero = has(ch_zstyle, 1);
                    exact = has(ch_zstyle, 4);
                    log = false;
                    kind = 0;
                    labelled = 0 < ch_zlabels.Length;
                    length = area[1];
                    pitch = 4 * ch_zlabelfontsize;
                    break;
                default:
                    range = ch_irange;
                    tick = ch_itick;
                    // SetITickMarks takes one interval or several positions.
                    preset = 1 < ch_itick.Length;
                    dataRange = ch_idatarange;
                    forceZero = has(ch_istyle, 1);
                    exact = has(ch_istyle, 4);
                    log = false;
                    kind = 0;
                    labelled = 0 < ch_ilabels.Length;
                    length = area[1];
                    pitch = 4 * ch_ilabelfontsize;
                    break;
            }
            // Missing values take no part; set ranges, data ranges and ticks are data values, so
            // a log axis takes their logs.
            known = SharpArrays.Compress(SharpArrays.Not(isMissing(values)), values);
            known = SharpArrays.Compress(Finite(known), known);
            if (1 == range.Length)
            {
                range = SharpArrays.Join(log ? 1 : 0, range);
            }
            if (log)
            {
                range = LogValues(range);
                dataRange = LogValues(dataRange);
                if (preset)
                {
                    tick = LogValues(tick);
                }
            }
            known = SharpArrays.Join(known, dataRange);
            ticks = preset ? SharpArrays.Compress(Finite(tick), tick) : new double[0];
            ticks = SharpArrays.Index(SharpArrays.Nub(ticks), SharpArrays.GradeUp(SharpArrays.Nub(ticks)));
            whole = labelled || log;
            if (!whole && 0 < known.Length)
            {
                // Values within a hair of whole numbers count as whole, as do those that
                // addLowPoint and addHighPoint move just off them.
                tolerance = 1e-5 * SharpArrays.Max(1, SharpArrays.MaxReduce(known) - SharpArrays.MinReduce(known));
                whole = SharpArrays.AndReduce(SharpArrays.LE(SharpArrays.Magnitude(SharpArrays.Minus(known, SharpArrays.Promote(SharpArrays.Floor(SharpArrays.Plus(0.5, known))))), tolerance));
            }
            fixedEnds = 2 == range.Length;
            if (fixedEnds)
            {
                lo = SharpArrays.MinReduce(range);
                hi = SharpArrays.MaxReduce(range);
            }
            else
            {
                known = SharpArrays.Join(known, ticks);
                if (0 == known.Length)
                {
                    known = log ? new double[] { 0, 2 } : new double[] { 0, 100 };
                }
                if (forceZero && !log)
                {
                    known = SharpArrays.Join(known, 0);
                }
                lo = SharpArrays.MinReduce(known);
                hi = SharpArrays.MaxReduce(known);
            }
            // A single value gives an axis from 0 to it, or one step past it.
            if (hi == lo)
            {
                if (0 == lo || log || fixedEnds)
                {
                    hi = lo + 1;
                }
                else
                {
                    lo = SharpArrays.Min(0, lo);
                    hi = SharpArrays.Max(0, hi);
                }
            }
            // The step
            minor = 0;
            months = 0;
            if (!preset && 0 < tick.Length && 0 < tick[0])
            {
                step = tick[0];
                if (log)
                {
                    // On a log axis an interval is a factor, counted in whole powers of ten.
                    step = SharpArrays.Max(1, Math.Round(Math.Log10(step)));
                }
                if (1 < tick.Length)
                {
                    minor = (int)tick[1];
                }
            }
            else
            {
                step = AutoStep((hi - lo) / SharpArrays.Max(2, SharpArrays.Min(10, Math.Floor(length / pitch))), kind, whole, annual, monthly, out months);
            }
            // A set interval far too fine for the axis is widened, so the ticks stay countable.
            if (1000 < (hi - lo) / step)
            {
                step = NiceStep((hi - lo) / 1000, whole);
            }
            tolerance = 1e-9 * step;
            if (preset)
            {
                ticks = SharpArrays.Compress(SharpArrays.And(SharpArrays.GE(ticks, lo), SharpArrays.LE(ticks, hi)), ticks);
            }
            else if (0 < months)
            {
                ticks = CalendarTicks(lo, hi, months, fixedEnds || exact);
            }
            else
            {
                if (!(fixedEnds || exact))
                {
                    lo = RoundTo(step, step * Math.Floor(lo / step + 1e-9));
                    hi = RoundTo(step, step * Math.Ceiling(hi / step - 1e-9));
                }
                ticks = new double[0];
                for (v = Math.Ceiling(lo / step - 1e-9); v <= Math.Floor(hi / step + 1e-9); v++)
                {
                    ticks = SharpArrays.Join(ticks, RoundTo(step, v * step));
                }
            }
            if (0 < ticks.Length && !(fixedEnds || exact))
            {
                lo = SharpArrays.Min(lo, ticks[0]);
                hi = SharpArrays.Max(hi, ticks[ticks.Length - 1]);
            }
            // The origin comes first and the far end last, each once.
            inner = SharpArrays.Compress(SharpArrays.And(SharpArrays.GT(ticks, lo + tolerance), SharpArrays.LT(ticks, hi - tolerance)), ticks);
            ticks = SharpArrays.Join(lo, SharpArrays.Join(inner, hi));
            scale = length / (hi - lo);
            if (0 == minor && has(1 == axis ? ch_xtickstyle : 2 == axis ? ch_ytickstyle : 0, 16))
            {
                // Minor ticks by default: nine steps a decade on a log axis, otherwise 4 or, for
                // a step of 2, 25 or 0.2, 3.
                if (log)
                {
                    minor = 8;
                }
                else
                {
                    minor = 2 == Math.Round(step / Math.Pow(10, Math.Floor(Math.Log10(step) + 1e-9)), 6) ? 3 : 4;
                }
            }
            autoTick(axis, ticks);
            autoMTick(axis, minor);
            switch (axis)
            {
                case 1:
                    ch_Xscl = scale;
                    break;
                case 2:
                    ch_Yscl = scale;
                    break;
                case 3:
                    ch_Zscl = scale;
                    break;
                default:
                    ch_Iscl = scale;
                    break;
            }
        }

        /// <summary>
        /// Service function that scales an axis to whole-number values; see CH_AUTO.
        /// </summary>
        private void CH_AUTO(int axis, int[] values)
        {
            CH_AUTO(axis, SharpArrays.Promote(values));
        }

        /// <summary>
        /// The kind of values on an axis, which decides the steps CH_AUTO may take: 1 dates (in
        /// days), 2 times of day (fractions of a day), 5 dates with times, 3 durations (in
        /// seconds), 4 latitude or longitude (degrees), 0 plain numbers.
        /// </summary>
        private static int AxisKind(bool date, bool time, bool duration, bool degrees)
        {
            if (date)
            {
                return time ? 5 : 1;
            }
            if (time)
            {
                return 2;
            }
            if (duration)
            {
                return 3;
            }
            if (degrees)
            {
                return 4;
            }
            return 0;
        }

        /// <summary>
        /// The first step of its kind (see AxisKind) at least raw long: 1, 2 or 5 times a power
        /// of ten, not under 1 when whole. Dates step by 1, 2, 7 or 14 days, then by months
        /// (1, 2, 3 or 6; months gives the count, and the step returned is its rough length in
        /// days) and by years. AnnualTicks always steps by years, MonthlyTicks by months.
        /// </summary>
        private static double AutoStep(double raw, int kind, bool whole, bool annual, bool monthly, out int months)
        {
            double[] ladder;
            months = 0;
            if (!(0 < raw) || double.IsInfinity(raw))
            {
                raw = 1;
            }
            switch (kind)
            {
                case 5:
                    // Dates with times step by times of day within a day, otherwise by dates.
                    return AutoStep(raw, raw < 1 && !(annual || monthly) ? 2 : 1, whole, annual, monthly, out months);
                case 1:
                    if (annual || monthly || 28 < raw)
                    {
                        // Month steps; a year or more steps by whole years (12 months times 1, 2
                        // or 5 times a power of ten).
                        if (!annual && raw <= 183)
                        {
                            months = raw <= 31 ? 1 : raw <= 62 ? 2 : raw <= 92 ? 3 : 6;
                        }
                        else
                        {
                            months = 12 * (int)NiceStep(raw / 365.25, true);
                        }
                        return months * 30.4375;
                    }
                    ladder = new double[] { 1, 2, 7, 14 };
                    break;
                case 2:
                    if (1 < raw)
                    {
                        return NiceStep(raw, true);
                    }
                    ladder = SharpArrays.Join(SharpArrays.Divide(new double[] { 1, 2, 5, 10, 15, 30 }, 1440), SharpArrays.Divide(new double[] { 1, 2, 3, 6, 12, 24 }, 24));
                    break;
                case 3:
                    ladder = new double[] { 1, 2, 5, 10, 15, 30, 60, 120, 300, 600, 900, 1800, 3600, 7200, 10800, 21600, 43200, 86400 };
                    break;
                case 4:
                    ladder = new double[] { 1, 2, 5, 10, 15, 30, 45, 90, 180 };
                    break;
                default:
                    return NiceStep(raw, whole);
            }
            foreach (double rung in ladder)
            {
                if (raw <= rung * (1 + 1e-9))
                {
                    return rung;
                }
            }
            return NiceStep(raw, true);
        }

        /// <summary>
        /// The first of 1, 2 and 5 times a power of ten at least raw, and not under 1 when whole.
        /// </summary>
        private static double NiceStep(double raw, bool whole)
        {
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double step = 10 * power;
            foreach (double mantissa in new double[] { 1, 2, 5 })
            {
                if (raw <= mantissa * power * (1 + 1e-9))
                {
                    step = mantissa * power;
                    break;
                }
            }
            return whole ? SharpArrays.Max(1, step) : step;
        }

        /// <summary>
        /// Ticks on the first day of every months-th month (counted from January; with 12 or
        /// more, of every year that is a multiple of months/12) from lo to hi, as dates in days.
        /// Unless exact, the ticks reach out to enclose lo and hi.
        /// </summary>
        private static double[] CalendarTicks(double lo, double hi, int months, bool exact)
        {
            // Dates are held within the years 100 to 9999 that DateTime knows.
            DateTime start = DateTime.FromOADate(SharpArrays.Min(2958000, SharpArrays.Max(lo, -657434)));
            int first = 12 * start.Year + start.Month - 1;
            first -= ((first % months) + months) % months;
            double[] ticks = new double[0];
            for (int m = first; m < 12 * 9999; m += months)
            {
                if (m < 12)
                {
                    continue;
                }
                double day = new DateTime(m / 12, 1 + m % 12, 1).ToOADate();
                if (exact ? day > hi : (0 < ticks.Length && ticks[ticks.Length - 1] >= hi))
                {
                    break;
                }
                if (!exact || day >= lo)
                {
                    ticks = SharpArrays.Join(ticks, day);
                }
            }
            return ticks;
        }

        /// <summary>
        /// value rounded to a few places past the step, so that sums of steps such as 0.1+0.2
        /// read as the tick values they stand for.
        /// </summary>
        private static double RoundTo(double step, double value)
        {
            int places = SharpArrays.Max(0, SharpArrays.Min(15, 3 - (int)Math.Floor(Math.Log10(step))));
            return Math.Round(value, places);
        }

        /// <summary>
        /// True for each value that is a finite number.
        /// </summary>
        private static bool[] Finite(double[] values)
        {
            bool[] finite = new bool[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                finite[i] = !(double.IsNaN(values[i]) || double.IsInfinity(values[i]));
            }
            return finite;
        }
    }
}
