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
        lines=SharpArrays.Reverse(labels[col-1]);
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








        private void CH_YLAB(bool autotextcolor)
        {
            throw new NotImplementedException("issue 6");
        }
        private psb CH_XTIC(bool autodots, bool autotextcolor, bool autotextscale)
        {
            throw new NotImplementedException("issue 6");
        }
        private psb CH_YTIC(bool autodots, bool autotextcolor, bool autotextscale)
        {
            throw new NotImplementedException("issue 6");
        }
        private psb CH_AXES(bool autodots, bool autotextcolor, bool liney, bool linez)
        {
            throw new NotImplementedException("issue 6");
        }
        private object[] CH_SPANLEVEL(string[][] labels)
        {
            throw new NotImplementedException("issue 6");
        }
        private string[][] ReverseEach(string[][] labels)
        {
            throw new NotImplementedException("issue 6");
        }
        private double[,] CH_FIX(int fix, double[][] arrays, bool p3, bool p4, bool p5, bool p6, bool p7)
        {
            throw new NotImplementedException("issue 6");
        }
        private void CH_AUTO(int axis, double[] values)
        {
            throw new NotImplementedException("issue 6");
        }
        private void CH_AUTO(int axis, int[] values)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
