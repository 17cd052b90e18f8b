/*
 * Lays out the chart's heading, subheading, footnotes and page labels, and sends hint and link
 * text to chart series or named targets, all by drawing onto the shared PSB object through calls
 * such as note, settext, ptxt, hints and href. CH_HEAD reads the ch_ layout settings, wraps each
 * text block with xfmtsplit, computes line positions and hotspot boxes, and may replace an
 * untitled window title with heading text. CH_HINTDATA and CH_HREFDATA use the same dispatch on a
 * call type to choose which series and item numbers receive the text; AddHints is the public entry
 * to it. CH_HSTEP draws one step-chart series and then rotates the shared style lists so the next
 * series picks up the next style.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Garvirel
{
    public partial class SharpPlot
    {
        /// <summary>
        /// Draws the heading and subheading first, then footnotes, then page labels, skipping each
        /// block when its wrapped text has no lines. The local width is reused for label widths in
        /// the last block, so it holds the area width only until then.
        /// </summary>
        private void CH_HEAD()
        {
double[] widthArea = ch_Area;
bool ruleFlag, untitled, centred;
int decoration, ruleStyle, headingCount, subheadCount, layout, footnoteCount, labelCount, labelLineCount, labelIndex;
double xPos, width, height, ruleY, alignment, columnWidth, ruleWidth, lineSpacing, yPos, headingSpacing, subheadSpacing, metricSpacing, available, indent;
double[] lineY, hotspot, metric;
double[,] positions, labelBoxes;
string title;
string[] labelLines, labelText, headingText, subheadText, footnoteText;
int[] widthIndex = new []{3,1};
// Index picks entries 3 and 1 of ch_Area and MinusReduce takes the first minus the second, giving
// the width; the height is found the same way from entries 4 and 2.
width=SharpArrays.MinusReduce(SharpArrays.Index(widthArea, widthIndex));
double[] heightArea = ch_Area;
int[] heightIndex = new []{4,2};
height=SharpArrays.MinusReduce(SharpArrays.Index(heightArea, heightIndex));
ruleFlag = false;
ruleStyle=1;
lineY=new double[]{};
title="";
// untitled is true only while the title bar reads (untitled), and it gates replacing the title
// with heading or subheading text below.
untitled = SharpArrays.Match("(untitled)", ch_titlebar);
indent=0;
// Style bit 1 means left-aligned and bit 2 right-aligned, as the x placement further down shows;
// with neither, text is centred.
centred=!has(ch_headingstyle,1) && !has(ch_headingstyle,2);
// With style bit 32 the heading is split with a width of 0 in place of the available width
// computed in the other branch.
if (has(ch_headingstyle,32))
{
    headingText=xfmtsplit(" ",ch_heading,ch_headingfontid,ch_headingfontsize,0);
}
else
{
    // Each margin is multiplied by its alignment flag, so only the margin on the aligned side is
    // subtracted: width 400, left margin 20, right margin 10 and bit 1 set give 380, while a
    // centred heading keeps the full 400.
    available=width-SharpArrays.PlusReduce(SharpArrays.Times(SharpArrays.Join(ch_marginleft,ch_marginright),SharpArrays.Join(has(ch_headingstyle,1),has(ch_headingstyle,2))));
    if (centred)
    {
        // Centred headings wrap two font sizes short of the available width, so 14-point text
        // loses 28 units; centred subheads lose one font size.
        indent=2*ch_headingfontsize;
    }
    headingText=xfmtsplit(" ",ch_heading,ch_headingfontid,ch_headingfontsize,available-indent);
}
if (has(ch_headingstyle,32))
{
    subheadText=xfmtsplit(" ",ch_subhead,ch_subheadfontid,ch_subheadfontsize,0);
}
else
{
    // Unlike the heading, the subhead always subtracts both margins, whatever the alignment bits.
    available=width-SharpArrays.PlusReduce(SharpArrays.Join(ch_marginleft,ch_marginright));
    if (centred)
    {
        indent=ch_subheadfontsize;
    }
    subheadText=xfmtsplit(" ",ch_subhead,ch_subheadfontid,ch_subheadfontsize,available-indent);
}
headingSpacing=0;
headingCount=headingText.Length;
if (0<headingCount)
{
    headingSpacing=CH_LINESPACING(ch_headinglinespacing,ch_headingfontsize);
    if (untitled)
    {
        // Heading lines are joined with single spaces and the trailing space is dropped to form
        // the candidate title.
        foreach (string line in headingText)
        {
            title=title+line+' ';
        }
        title=SharpArrays.Format(SharpArrays.Drop(-1,SharpArrays.Ravel(title)));
        // The title is used only if it holds a non-blank character and contains no &# sequence;
        // otherwise untitled stays true.
        if (SharpArrays.OrNE(' ',SharpArrays.Ravel(title)) && !SharpArrays.OrReduce(SharpArrays.Find("&#",title)))
        {
            untitled = false;
            ch_titlebar=detag(title);
            PSB.SetTitle(ch_titlebar);
        }
    }
}
subheadSpacing=0;
subheadCount=subheadText.Length;
if (0<subheadCount)
{
    subheadSpacing=CH_LINESPACING(ch_headinglinespacing,ch_subheadfontsize);
    // The subhead supplies the title only when there are no heading lines at all.
    if (headingCount==0)
    {
        if (untitled)
        {
            foreach (string line in subheadText)
            {
                title=title+line+' ';
            }
            title=SharpArrays.Format(SharpArrays.Drop(-1,SharpArrays.Ravel(title)));
            if (SharpArrays.OrNE(' ',SharpArrays.Ravel(title)) && !SharpArrays.OrReduce(SharpArrays.Find("&#",title)))
            {
                untitled = false;
                ch_titlebar=detag(title);
                PSB.SetTitle(ch_titlebar);
            }
        }
    }
}
// Decode with base 2 2 packs the two presence flags as 2 times subhead plus heading: 1 means
// heading only, 2 subhead only, 3 both, and 0 skips the whole heading block.
layout=SharpArrays.Decode(new []{2,2},SharpArrays.Promote(SharpArrays.LT(0,SharpArrays.Join(subheadCount,headingCount))));
if (0<layout)
{
    // Style bit 4 anchors the block near the bottom: yPos is the first line's y, chosen so the
    // remaining lines stack down to 8 units above the bottom margin. For layout 3 with 2 heading
    // lines at spacing 20, 1 subhead line at spacing 14, font 16 and bottom margin 30, yPos is
    // 8+20+14+4-30 = 16.
    if (has(ch_headingstyle,4))
    {
        if (layout==3)
        {
            yPos = 8.0d+(headingSpacing*(-1+headingCount)+(subheadSpacing*subheadCount+(0.25*ch_headingfontsize-ch_marginbottom)));
        }
        else if (layout==1)
        {
            yPos = 8.0d+(headingSpacing*(-1+headingCount)-ch_marginbottom);
        }
        else
        {
            yPos = 8.0d+(subheadSpacing*(-1+subheadCount)-ch_marginbottom);
        }
    }
    else
    {
        // Otherwise the block hangs from the top, with 999 only a ceiling for Min. Multi-line or
        // combined blocks start one spacing below height minus bottom margin; a lone single line
        // drops by its own spacing plus a fifth of the heading font size, the absent part's
        // spacing being 0.
        yPos = 999.0d;
        if (SharpArrays.MemberOf(layout,3) || 1<headingCount)
        {
            yPos = SharpArrays.Min(yPos,height-ch_marginbottom-headingSpacing);
        }
        else if (1<subheadCount)
        {
            yPos = SharpArrays.Min(yPos,height-ch_marginbottom-subheadSpacing);
        }
        else
        {
            yPos = -(0.2*ch_headingfontsize)+(height-ch_marginbottom-(headingSpacing+subheadSpacing));
        }
    }
    // The nudge applies after either placement; element 1 moves y here and element 0 moves x
    // below.
    yPos = yPos+ch_headingnudge[1];
    // xPos is the anchor for the alignment set with it: 0 for the left edge, width less both
    // margins for the right edge with alignment 1, and half the width less the left margin for the
    // centre with alignment 0.5.
    if (has(ch_headingstyle,1))
    {
        xPos=0;
        alignment=0;
    }
    else if (has(ch_headingstyle,2))
    {
        xPos=width-(ch_marginleft+ch_marginright);
        alignment=1.0d;
    }
    else
    {
        xPos=0.5*width-ch_marginleft;
        alignment=0.5d;
    }
    xPos = ch_headingnudge[0]+xPos;
    if (0<headingCount)
    {
        // One y per line, stepping down by headingSpacing from yPos: 3 lines at spacing 18 from
        // 500 give 500, 482 and 464.
        lineY= SharpArrays.Minus(yPos,SharpArrays.Times(headingSpacing,SharpArrays.Join(0,SharpArrays.Range(SharpArrays.Max(0,headingCount-1)))));
        // The measured block is raised to at least 100 units wide and a non-negative height.
        metric=SharpArrays.Max(new []{100,0},CH_METRIC(headingText,ch_headingfontsize,ch_headingfontid,headingSpacing,PSB));
        // Builds the hotspot as x1,y1,x2,y2. Take 2 of the scalar gives (shift, 0), so only x
        // moves left by alignment times the block width; y1 is the last line's y less 0.4 font
        // sizes; width and height are then added to the second pair. Centred at xPos 200 with
        // width 120, x runs from 140 to 260.
        hotspot=SharpArrays.Plus(SharpArrays.Reshape(4,SharpArrays.Minus(SharpArrays.Join(xPos,SharpArrays.Minus(SharpArrays.Take(-1,lineY),0.4*ch_headingfontsize)),SharpArrays.Take(2,alignment*metric[0]))),SharpArrays.Join(new []{0,0},metric));
        if (has(ch_headingstyle,16))
        {
            ruleWidth = 0.1*ch_headingfontsize;
            // The rule is a tenth of the font size thick, sits 2.5 rule widths below the last
            // heading line, and spans from 0 to width less both margins.
            ruleY = -(2.5*ruleWidth)+lineY[lineY.Length-1];
            positions=SharpArrays.Reshape(new []{1,4},SharpArrays.Join(0,SharpArrays.Join(ruleY,SharpArrays.Join(width-(ch_marginleft+ch_marginright),ruleY))));
            PSB.note("Rule below heading");
            PSB.pT(positions,ch_headingfontcolour,ruleStyle,ruleWidth,ruleFlag);
        }
        // Laminate pairs xPos with each y, giving one x,y row per line.
        positions=SharpArrays.Laminate(1.5,xPos,lineY);
        // Text state is set, then effects and the hotspot are registered, then the lines are
        // drawn; the subhead and footnote blocks keep the same order.
        PSB.settext(ch_headingfontcolour,ch_headingfontsize,ch_headingfontid);
        CH_EFFECTS(PSB,"Heading");
        CH_HOTSPOT(PSB,hotspot,"Heading");
        PSB.note("Heading");
        // Style bit 8 adds 1 to the font's own decoration value.
        decoration=SharpArrays.Plus(has(ch_headingstyle,8),ch_headingfontdecor);
        PSB.ptxt(headingText,positions,alignment,decoration,ch_headingfontsize);
    }
    if (0<subheadCount)
    {
        if (0<headingCount)
        {
            // Below a heading, the subhead starts a quarter heading font size under the last
            // heading line, and its offsets begin at one spacing rather than zero, so its first
            // line already sits one subhead spacing lower.
            yPos = SharpArrays.First(SharpArrays.Reverse(lineY))-0.25*ch_headingfontsize;
            lineY= SharpArrays.Minus(yPos,SharpArrays.Times(subheadSpacing,SharpArrays.Range(subheadCount)));
        }
        else
        {
            lineY= SharpArrays.Minus(yPos,SharpArrays.Times(subheadSpacing,SharpArrays.Join(0,SharpArrays.Range(SharpArrays.Max(0,subheadCount-1)))));
        }
        // Unlike the heading, the subhead metric is not raised to a 100-unit minimum.
        metric=CH_METRIC(subheadText,ch_subheadfontsize,ch_subheadfontid,subheadSpacing,PSB);
        hotspot=SharpArrays.Plus(SharpArrays.Reshape(4,SharpArrays.Minus(SharpArrays.Join(xPos,SharpArrays.Minus(SharpArrays.Take(-1,lineY),0.4*ch_subheadfontsize)),SharpArrays.Take(2,alignment*metric[0]))),SharpArrays.Join(new []{0,0},metric));
        positions=SharpArrays.Laminate(1.5,xPos,lineY);
        PSB.settext(ch_subheadfontcolour,ch_subheadfontsize,ch_subheadfontid);
        CH_EFFECTS(PSB,"Subhead");
        CH_HOTSPOT(PSB,hotspot,"Subhead");
        PSB.note("Subheading");
        decoration=SharpArrays.Plus(has(ch_headingstyle,8),ch_subheadfontdecor);
        PSB.ptxt(subheadText,positions,alignment,decoration,ch_subheadfontsize);
    }
}
// Footnote style bit 8 passes width 0 in place of a wrap width; otherwise lines wrap to the full
// area width, with no margin subtracted.
if (has(ch_footnotestyle,8))
{
    footnoteText=xfmtsplit(" ",ch_footnote,ch_footnotefontid,ch_footnotefontsize,0);
}
else
{
    footnoteText=xfmtsplit(" ",ch_footnote,ch_footnotefontid,ch_footnotefontsize,width);
}
footnoteCount=footnoteText.Length;
if (0<footnoteCount)
{
    yPos = 4.0d-ch_marginbottom;
    lineSpacing=CH_LINESPACING(ch_footnotelinespacing,ch_footnotefontsize);
    // Footnotes stack upward so the last line rests at yPos: 3 lines at spacing 12 with bottom
    // margin 30 give y values -2, -14 and -26.
    lineY= SharpArrays.Plus(yPos,SharpArrays.Times(lineSpacing,SharpArrays.Reverse(SharpArrays.Join(0,SharpArrays.Range(SharpArrays.Max(0,-1+footnoteCount))))));
    ruleFlag = false;
    decoration=0;
    ruleStyle=1;
    ruleWidth = 0.1*ch_footnotefontsize;
    // The optional rule goes one line spacing above the top footnote line and spans from 4 units
    // inside the left edge to 4 units short of width less the left margin.
    ruleY = SharpArrays.MaxReduce(lineY)+lineSpacing;
    if (has(ch_footnotestyle,4))
    {
        positions=SharpArrays.Reshape(new []{1,4},SharpArrays.Join(4.0d-ch_marginleft,SharpArrays.Join(ruleY,SharpArrays.Join(-4.0d+(width-ch_marginleft),ruleY))));
        PSB.note("Rule above footnote");
        PSB.pT(positions,ch_footnotefontcolour,ruleStyle,ruleWidth,ruleFlag);
    }
    PSB.settext(ch_footnotefontcolour,ch_footnotefontsize,ch_footnotefontid);
    CH_EFFECTS(PSB,"Footnote");
    // Footnote alignment bits differ from the heading's: bit 1 centres, bit 2 right-aligns, and
    // neither left-aligns 4 units in.
    if (has(ch_footnotestyle,1))
    {
        xPos=0.5*width-ch_marginleft;
        alignment=0.5d;
    }
    else if (has(ch_footnotestyle,2))
    {
        xPos=-4.0d+(width-ch_marginleft);
        alignment=1.0d;
    }
    else
    {
        xPos=4.0d-ch_marginleft;
        alignment=0;
    }
    // The block width is padded by one font size before the hotspot is built; the height comes
    // straight from CH_METRIC.
    metric=SharpArrays.Plus(SharpArrays.Join(ch_footnotefontsize,0),CH_METRIC(footnoteText,ch_footnotefontsize,ch_footnotefontid,lineSpacing,PSB));
    hotspot=SharpArrays.Plus(SharpArrays.Reshape(4,SharpArrays.Minus(SharpArrays.Join(xPos,SharpArrays.Minus(SharpArrays.Take(-1,lineY),0.4*ch_footnotefontsize)),SharpArrays.Take(2,alignment*metric[0]))),SharpArrays.Join(new []{0,0},metric));
    positions=SharpArrays.Laminate(1.5,xPos,lineY);
    CH_HOTSPOT(PSB,hotspot,"Footnote");
    PSB.note("Footnotes");
    decoration=SharpArrays.Plus(has(ch_headingstyle,8),ch_footnotefontdecor);
    PSB.ptxt(footnoteText,positions,alignment,decoration,ch_footnotefontsize);
}
// Page labels are laid out top-down in columns from the top-left, each label's lines packed below
// the previous label's.
labelCount=ch_pagelabels.Length;
if (0<labelCount)
{
    PSB.settext(ch_captionfontcolour,ch_captionfontsize,ch_captionfontid);
    lineSpacing=CH_LINESPACING(ch_captionlinespacing,ch_captionfontsize);
    xPos=4.0d-ch_marginleft;
    yPos = height-ch_marginbottom;
    yPos = yPos-lineSpacing;
    decoration=0;
    alignment=0;
    metricSpacing=-1.0d;
    labelBoxes= SharpArrays.Reshape(new []{0,4},0.0d);
    labelText= SharpArrays.Reshape(0, new [] {""});
    positions= SharpArrays.Reshape(new []{0,2},0.0d);
    columnWidth=0;
    for (labelIndex=1;labelIndex<=labelCount;labelIndex++)
    {
        // A new column begins when yPos less 1.8 font sizes is at or below 6 units above height
        // minus both margins. With height 500, margins 40 bottom and 60 top, font 10 and spacing
        // 12, the limit is 406: a first two-line label moves yPos from 448 to 424, and 424-18 =
        // 406 starts a column one font size right of the widest label so far.
        if (yPos-1.8*ch_captionfontsize <= 6.0d+(height-(ch_marginbottom+ch_margintop)))
        {
            yPos = height-ch_marginbottom;
            xPos = xPos+columnWidth+ch_captionfontsize;
            columnWidth=0;
            yPos = yPos-lineSpacing;
        }
        labelLines=split(ch_pagelabels[labelIndex-1]);
        labelLineCount=labelLines.Length;
        // Labels that split into no lines add no box, text or position rows and do not move yPos.
        if (labelLineCount>0)
        {
            // width is overwritten with this label's measured width.
            width=SharpArrays.First(CH_METRIC(labelLines,ch_captionfontsize,ch_captionfontid,metricSpacing,PSB));
            // Each label adds one box row x, bottom, x+width, top, the bottom 0.1 spacing below
            // its last line and the top one spacing above its first: a 2-line label at yPos 448
            // with spacing 12 spans y 434.8 to 460.
            labelBoxes= SharpArrays.JoinFirst(labelBoxes,SharpArrays.Join(xPos,SharpArrays.Join(yPos-lineSpacing*(0.1d+(labelLineCount-1)),SharpArrays.Join(xPos+width,yPos+lineSpacing))));
            columnWidth=SharpArrays.Max(columnWidth,width);
            labelText= SharpArrays.Join(labelText,labelLines);
            positions= SharpArrays.JoinFirst(positions,SharpArrays.Laminate(1.5,xPos,SharpArrays.Minus(yPos,SharpArrays.Join(0,SharpArrays.Times(lineSpacing,SharpArrays.Range(labelLineCount-1))))));
            yPos = yPos-lineSpacing*labelLineCount;
        }
    }
    // One hotspot per non-empty label is registered under the PageLabels tag, then all label lines
    // are drawn in a single ptxt call.
    CH_MULTISPOT(PSB,labelBoxes,"PageLabels");
    PSB.note("Page labels");
    decoration=ch_captionfontdecor;
    PSB.ptxt(labelText,positions,alignment,decoration,ch_captionfontsize);
}
        }

        /// <summary>
        /// Attaches one hint to each item, in order, of every series of the chart being drawn.
        /// </summary>
        public void AddHints(string[] hints)
        {
            // Call type 3 numbers the hints across the items of every series, or of the first
            // fallback name when there are no series.
            CH_HINTDATA(3, new string[][] { hints }, 0, "");
        }

        /// <summary>
        /// Attaches one hint to each item, in order, of the named series.
        /// </summary>
        public void AddHints(string[] hints, string seriesName)
        {
            // Call type 4 sends the numbered hints to seriesName alone.
            CH_HINTDATA(4, new string[][] { hints }, 0, seriesName);
        }

        /// <summary>
        /// Sends hint strings to PSB.hints for chart ch_Name, choosing series and item numbers by
        /// callType: 1 gives item 0 on every series, 2 gives itemNumber on the named series or
        /// every series, 3 numbers the hints for every series, 4 for the named series only, and 5
        /// pairs each list in hintText with its own series. Other call types do nothing.
        /// </summary>
        private void CH_HINTDATA(int callType,  string [][] hintText ,int itemNumber,string seriesName)
        {
int itemCount,seriesCount;
int[] items;
string series;
var hints= hintText[0];
itemCount=hints.Length;
// Only the first list is checked, so an empty first list ends the call even for call type 5.
if (itemCount==0){
    return;
}
seriesCount=ch_Series.Length;
string[] seriesHints,seriesNames;
int allIndex,itemIndex,rangeIndex,listIndex;
// Fallback names are series followed by ch_SID, ch_SID+1 and so on, one per hint list; with ch_SID
// 3 and two lists they are series3 and series4.
seriesNames=JoinEach(new []{"series"},FormatEach(SharpArrays.Plus(ch_SID,SharpArrays.Plus(-1,SharpArrays.Range(hintText.Length)))));
if (0<seriesCount)
{
// When series exist, their names come first and the list is cut to one name per hint list, so
// existing series take the leading slots ahead of generated names.
seriesNames= SharpArrays.Reshape(hintText.Length,SharpArrays.Join(ch_Series,seriesNames));
}
switch (callType)
{
    default:
        break;

    case 1:
        if (0<seriesCount)
        {
            for (allIndex=1;allIndex<=seriesCount;allIndex++)
            {
                series=ch_Series[allIndex-1];
                // Every hint goes to item 0 of each series.
                items= new int[]{0};
                PSB.hints(ch_Name,series,items,hints);
            }
        }
        else
        {
            series=SharpArrays.First(seriesNames);
            items = new []{0};
            PSB.hints(ch_Name,series,items,hints);
        }
        break;

    case 2:
        items=SharpArrays.Ravel(itemNumber);
        // A non-empty seriesName overrides the series list; otherwise every existing series, or
        // the first fallback name, receives the hints.
        if (!SharpArrays.IsEmpty(seriesName))
        {
            PSB.hints(ch_Name,seriesName,items,hints);
        }
        else if (0<seriesCount)
        {
            for (itemIndex=1;itemIndex<=seriesCount;itemIndex++)
            {
                series=ch_Series[itemIndex-1];
                PSB.hints(ch_Name,series,items,hints);
            }
        }
        else
        {
            series=SharpArrays.First(seriesNames);
            PSB.hints(ch_Name,series,items,hints);
        }
        break;

    case 3:
        // Items are numbered by Range over the hint count, one per hint, and the same numbering
        // goes to each series.
        items=SharpArrays.Range(itemCount);
        if (0<seriesCount)
        {
            for (rangeIndex=1;rangeIndex<=seriesCount;rangeIndex++)
            {
                series=ch_Series[rangeIndex-1];
                PSB.hints(ch_Name,series,items,hints);
            }
        }
        else
        {
            series=SharpArrays.First(seriesNames);
            PSB.hints(ch_Name,series,items,hints);
        }
        break;

    case 4:
        items=SharpArrays.Range(itemCount);
        PSB.hints(ch_Name,seriesName,items,hints);
        break;

    case 5:
        // hints is cleared and not used again; each series gets its own list and its own item
        // range.
        hints=SharpArrays.Reshape(0, new [] {""});
        for (listIndex=1;listIndex<=hintText.Length;listIndex++)
        {
            seriesHints=hintText[listIndex-1];
            items=SharpArrays.Range(seriesHints.Length);
            series=seriesNames[listIndex-1];
            PSB.hints(ch_Name,series,items,seriesHints);
        }
        break;
}
        }

        /// <summary>
        /// Concatenates strings pairwise, cycling the shorter array by modulo: {series} with {3,4}
        /// gives {series3,series4}. The result has the longer length, and an empty side gives an
        /// empty result.
        /// </summary>
        private string[] JoinEach(string[] mylarg, string [] myrarg){
int leftCount,rightCount,count,index;
leftCount = mylarg.Length;
rightCount = myrarg.Length;
if (leftCount==0 || rightCount==0){
    return new string[]{};
}
count=leftCount;
if (count<rightCount)
{count=rightCount;};
string [] joined= new string[count];
for (index = 0;index<count;index++)
{joined[index]=SharpArrays.Join(mylarg[index%leftCount],myrarg[index%rightCount]);};
return joined;
        }

        private void CH_HINTOBJ(ScriptTarget tgt,string []hintText)
        {
int count;
int targetId=(int)tgt;
// A target of 0 means none; otherwise the name is taken from _targets at one less than the
// target's value.
if (targetId==0){
    return;
}
int[] items;
string target=_targets[targetId-1];
count=hintText.Length;
if (count==0)
{
    return;
}
// Every hint is sent with item number 0.
items= SharpArrays.Reshape(count,0);
PSB.hints(ch_Name,target,items,hintText);
        }

        private void CH_HOTSPOT(psb psbptr,double[] BBX,string tag)
        {
// Registers a hotspot box under the chart name and the tag, with the fixed value 10 passed to
// understone.
psbptr.understone(ch_Name,tag,10,BBX);
        }

        /// <summary>
        /// Same dispatch as CH_HINTDATA, but sends link strings through PSB.href; the call types,
        /// the early return on an empty first list and the fallback series names work identically.
        /// </summary>
        private void CH_HREFDATA(int callType,  string [][] links ,int itemNumber,string seriesName)
        {
int itemCount,seriesCount;
int[] items;
string series;
var hrefs= links[0];
itemCount=hrefs.Length;
if (itemCount==0){
    return;
}
seriesCount=ch_Series.Length;
string[] seriesLinks,seriesNames;
int allIndex,itemIndex,rangeIndex,listIndex;
seriesNames=JoinEach(new []{"series"},FormatEach(SharpArrays.Plus(ch_SID,SharpArrays.Plus(-1,SharpArrays.Range(links.Length)))));
if (0<seriesCount)
{
seriesNames= SharpArrays.Reshape(links.Length,SharpArrays.Join(ch_Series,seriesNames));
}
switch (callType)
{
    default:
        break;

    case 1:
        if (0<seriesCount)
        {
            for (allIndex=1;allIndex<=seriesCount;allIndex++)
            {
                series=ch_Series[allIndex-1];
                items= new int[]{0};
                PSB.href(ch_Name,series,items,hrefs);
            }
        }
        else
        {
            series=SharpArrays.First(seriesNames);
            items = new []{0};
            PSB.href(ch_Name,series,items,hrefs);
        }
        break;

    case 2:
        items=SharpArrays.Ravel(itemNumber);
        if (!SharpArrays.IsEmpty(seriesName))
        {
            PSB.href(ch_Name,seriesName,items,hrefs);
        }
        else if (0<seriesCount)
        {
            for (itemIndex=1;itemIndex<=seriesCount;itemIndex++)
            {
                series=ch_Series[itemIndex-1];
                PSB.href(ch_Name,series,items,hrefs);
            }
        }
        else
        {
            series=SharpArrays.First(seriesNames);
            PSB.href(ch_Name,series,items,hrefs);
        }
        break;

    case 3:
        items=SharpArrays.Range(itemCount);
        if (0<seriesCount)
        {
            for (rangeIndex=1;rangeIndex<=seriesCount;rangeIndex++)
            {
                series=ch_Series[rangeIndex-1];
                PSB.href(ch_Name,series,items,hrefs);
            }
        }
        else
        {
            series=SharpArrays.First(seriesNames);
            PSB.href(ch_Name,series,items,hrefs);
        }
        break;

    case 4:
        items=SharpArrays.Range(itemCount);
        PSB.href(ch_Name,seriesName,items,hrefs);
        break;

    case 5:
        hrefs=SharpArrays.Reshape(0, new [] {""});
        for (listIndex=1;listIndex<=links.Length;listIndex++)
        {
            seriesLinks=links[listIndex-1];
            items=SharpArrays.Range(seriesLinks.Length);
            series=seriesNames[listIndex-1];
            PSB.href(ch_Name,series,items,seriesLinks);
        }
        break;
}
        }

        /// <summary>
        /// Link counterpart of CH_HINTOBJ: target 0 is ignored and every link goes to item 0 of the
        /// target's name.
        /// </summary>
        private void CH_HREFOBJ(ScriptTarget targetId,string []links)
        {
int count;
int targetIndex=(int)targetId;
if (targetIndex==0){
    return;
}
int[] items;
string target=_targets[targetIndex-1];
count=links.Length;
if (count==0)
{
    return;
}
items= SharpArrays.Reshape(count,0);
PSB.href(ch_Name,target,items,links);
        }
        
        /// <summary>
        /// Draws one step-chart series whose rows hold a level in column 1 and a value in column 2,
        /// as risers, a shaded region or a stepped line, and returns the chart layer with a
        /// separate value layer. NZ flags the rows that hold data.
        /// </summary>
        private psb[] CH_HSTEP(double[,] DATA,  bool[] NZ ,bool bShaded,bool bRiser,bool bSeg,bool bValues,bool bFlyback)
        {
            bool crisp, showValues;
            // inner drops the leading and trailing runs of rows whose NZ is false but keeps gaps
            // inside: NZ F T F T F gives inner F T T T F.
            var inner = SharpArrays.Not(SharpArrays.Or(SharpArrays.AndScan(SharpArrays.Not(NZ)), SharpArrays.Reverse(SharpArrays.AndScan(SharpArrays.Reverse(SharpArrays.Not(NZ))))));
            DATA = SharpArrays.CompressFirst(inner, DATA);
            NZ = SharpArrays.Compress(inner, NZ);
            bool[] valueMask;
            int stepCount, pattern, lineStyle;
            int[] swapped, effects, breaks, segment;
            double edgeNib, valueOffset, nib, valueGap, origin;
            double[] stepValues, levels;
            // rawValues holds the unscaled values of every row but the last, matched by valueMask;
            // both are taken before DATA is shifted and scaled.
            double[] rawValues = SharpArrays.Drop(-1, SharpArrays.Index(DATA, null, 2));
            valueMask = SharpArrays.Take(rawValues.Length, NZ);
            // Reshape to DATA's shape repeats the pair row by row, so column 1 is offset by the y
            // tick origin and scaled by ch_Yscl, and column 2 by the x origin and ch_Xscl.
            DATA = SharpArrays.Minus(DATA, SharpArrays.Reshape(SharpArrays.Shape(DATA), SharpArrays.Join(ch_ytickcalc[0], ch_xtickcalc[0])));
            DATA = SharpArrays.Times(DATA, SharpArrays.Reshape(SharpArrays.Shape(DATA), SharpArrays.Join(ch_Yscl, ch_Xscl)));
            origin = CH_INTOFS(12, true, 0.0d);
            // Rows without data have their value set to the origin.
            MatrixAmend(DATA, SharpArrays.Where(SharpArrays.Not(NZ), NZ.Length), 2, origin);
            double[] midPoints, valueZeros, valueScale, valueX;
            double[,] boxes, path, valuePositions;
            string[][] valueHints;
            psb chart, valueLayer;
            Color colour;
            Color valueColour = Color.Black;
            var hintCount = 0;
            KeyDefinition key;
            int step, segmentIndex;

            // These lines build an empty hint list; valueHints ends with zero entries, so
            // CH_VALUES gets no hints.
            var emptyHints = new string[1][];
            var hintList = emptyHints;
            var hintSlot = 0;
            var emptyLength = 0;
            var emptyText = new string[1] { "" };
            hintList[hintSlot] = SharpArrays.Reshape(emptyLength, emptyText);
            valueHints = SharpArrays.Reshape(hintCount, emptyHints);
            // stepCount is one less than the row count because the last row only supplies the
            // final level; the 0 appended to stepValues is removed again by the drops that build
            // the path.
            stepCount = -1 + SharpArrays.Rows(DATA);
            levels = SharpArrays.Index(DATA, null, 1);
            stepValues = SharpArrays.Join(SharpArrays.Index(DATA, null, 2), 0);
            // Style comes from the head of each shared list; the rotation at the end brings the
            // next entry to the head.
            colour = ch_Colours[0];
            pattern = ch_Patterns[0];
            lineStyle = ch_Lines[0];
            nib = ch_Nibs[0];
            crisp = true;
            edgeNib = ch_baredgenib;
            if (SharpArrays.IsEmpty(ch_Effects))
            {
                effects = new int[] { };
            }
            else
            {
                effects = SharpArrays.Take(1, ch_Effects);
            }
            var lastRow = -1;
            // Columns y,x,y,x are taken, column 3 is rotated up one row and the last row dropped,
            // so each row reads level i, value i, level i+1, value i.
            boxes = SharpArrays.Drop(lastRow, SharpArrays.RotateFirst(new[] { 0, 0, 1, 0 }, SharpArrays.Index(DATA, null, new[] { 1, 2, 1, 2 })), 1);
            MatrixAmendDown(boxes, null, 2, origin);
            // Rows whose column 2 exceeds column 4 have those two swapped, so column 2 holds the
            // lower x and column 4 the higher.
            swapped = SharpArrays.Where(SharpArrays.GT(SharpArrays.Index(boxes, null, 2), SharpArrays.Index(boxes, null, 4)), SharpArrays.Rows(boxes));
            MatrixAmend(boxes, swapped, new[] { 2, 4 }, SharpArrays.Index(boxes, swapped, new[] { 4, 2 }));
            double half = 0.5d;
            // midPoints is the mean of each step's two levels and valueX its higher x, used to
            // place value labels; boxes are then reordered to x low, level i, x high, level i+1.
            midPoints = SharpArrays.Times(half, SharpArrays.PlusReduce(SharpArrays.Index(boxes, null, new[] { 1, 3 })));
            valueX = SharpArrays.Index(boxes, null, 4);
            boxes = SharpArrays.Index(boxes, null, new[] { 2, 1, 4, 3 });
            chart = new psb();
            valueLayer = new psb();
            CH_SERIES(chart, 2, 0, 1, SharpArrays.Rows(DATA));
            // Risers draw each step as a bar with effects cleared; only the shaded variant keeps
            // the pattern and gradient.
            if (bRiser)
            {
                key = new KeyDefinition(2, colour, pattern);
                effects = new int[] { };
                if (bShaded)
                {
                    CH_gradient(chart);
                    chart.pB(boxes, colour, pattern, edgeNib, effects);
                }
                else
                {
                    chart.pB(boxes, colour, 0, edgeNib, effects);
                }
            }
            else if (bShaded)
            {
                key = new KeyDefinition(2, colour, pattern);
                CH_gradient(chart);
                // The outline starts at the origin on the first level, goes out to each value and
                // up to the next level, and returns to the origin at the last level before closing
                // and filling.
                chart.newpath();
                chart.M(SharpArrays.Join(origin, levels[0]));
                for (step = 1; step <= stepCount; step++)
                {
                    chart.L(SharpArrays.Join(stepValues[step - 1], levels[step - 1]));
                    chart.L(SharpArrays.Join(stepValues[step - 1], levels[step]));
                }
                chart.L(SharpArrays.Join(origin, levels[stepCount]));
                chart.closepath();
                chart.note("Kill anti-aliased lines");
                chart.setcrisp(crisp);
                chart.setcolour(colour);
                chart.setpencolour(colour);
                chart.setpattern(pattern);
                chart.setlinewidth(ch_baredgenib);
                chart.shade();
                // A nib wider than the bar edge adds the stepped line on top, using the same path
                // as the unshaded case.
                if (nib > edgeNib)
                {
                    // Doubling and trimming pairs values with levels: levels L1 L2 L3 and values
                    // v1 v2 v3 give points (v1,L1), (v1,L2), (v2,L2), (v2,L3); v3 and the appended
                    // 0 are dropped.
                    path = SharpArrays.Laminate(1.5, SharpArrays.Drop(-2, SharpArrays.Compress(2, SharpArrays.Drop(-1, stepValues))), SharpArrays.Drop(-1, SharpArrays.Drop(1, SharpArrays.Compress(2, levels))));
                    chart.pL(path, colour, lineStyle, nib, effects, crisp);
                    chart.setsquare(true);
                    chart.stroke();
                }
                chart.note("For drill-down only!");
                // Boxes with zero edge width and no effects are added over the shaded shape for
                // drill-down.
                chart.pB(boxes, colour, 0, 0.0d, new int[] { });
            }
            else
            {
                // When some row lacks data, bSeg keeps the rows and breaks the line there;
                // otherwise those rows are removed from levels, values and masks, and NZ becomes
                // all true so the line is drawn in one piece.
                if (SharpArrays.MemberOf(false, NZ))
                {
                    if (bSeg)
                    {
                        // A true is interleaved after each flag and the final one dropped, so n1
                        // n2 n3 becomes n1 T n2 T n3 and breaks are found in this doubled
                        // sequence.
                        NZ = SharpArrays.Drop(-1, SharpArrays.Ravel(SharpArrays.Laminate(1.5, NZ, true)));
                    }
                    else
                    {
                        levels = SharpArrays.Compress(NZ, levels);
                        // stepValues carries the extra trailing entry, so its mask gets a true
                        // appended to keep the lengths equal.
                        stepValues = SharpArrays.Compress(SharpArrays.Join(NZ, true), stepValues);
                        rawValues = SharpArrays.Compress(valueMask, rawValues);
                        NZ = SharpArrays.Compress(NZ, NZ);
                        valueMask = SharpArrays.Compress(valueMask, valueMask);
                    }
                }
                // midPoints are the halves of each pair of neighbouring levels; valueX places
                // labels half a nib right of each step's value.
                midPoints = SharpArrays.Times(0.5d, PlusPairwise(2, levels));
                valueX = SharpArrays.Plus(0.5d * nib, SharpArrays.Drop(-2, stepValues));
                if (!bFlyback)
                {
                    path = SharpArrays.Laminate(1.5, SharpArrays.Drop(-2, SharpArrays.Compress(2, SharpArrays.Drop(-1, stepValues))), SharpArrays.Drop(-1, SharpArrays.Drop(1, SharpArrays.Compress(2, levels))));
                }
                else
                {
                    // Flyback keeps the last value and last level, adding one point: (v1,L1),
                    // (v1,L2), (v2,L2), (v2,L3), (v3,L3).
                    path = SharpArrays.Laminate(1.5, SharpArrays.Drop(-1, SharpArrays.Compress(2, SharpArrays.Drop(-1, stepValues))), SharpArrays.Drop(1, SharpArrays.Compress(2, levels)));
                }
                key = new KeyDefinition(3, colour, 0, lineStyle, nib, 0, false, effects);
                if (SharpArrays.MemberOf(false, NZ))
                {
                    chart.note("Segmented stepchart ...");
                    // breaks brackets the positions of false flags with -1 and one past the end;
                    // each gap between consecutive breaks becomes a separate polyline of path
                    // rows, and empty segments are skipped.
                    breaks = SharpArrays.Join(-1, SharpArrays.Join(SharpArrays.Where(SharpArrays.Not(NZ), NZ.Length), 1 + NZ.Length));
                    for (segmentIndex = 1; segmentIndex <= -1 + breaks.Length; segmentIndex++)
                    {
                        segment = SharpArrays.Plus(1 + breaks[segmentIndex - 1], SharpArrays.Range(-2 + SharpArrays.MinusReduce(SharpArrays.Index(breaks, SharpArrays.Join(segmentIndex + 1, segmentIndex)))));
                        if (!SharpArrays.IsEmpty(segment))
                        {
                            chart.pL(SharpArrays.Index(path, segment, null), colour, lineStyle, nib, effects, crisp);
                        }
                    }
                }
                else
                {
                    chart.pL(path, colour, lineStyle, nib, effects, crisp);
                }
                chart.setsquare(true);
                chart.stroke();
            }
            // Value labels sit 0.4 value font sizes right of valueX and 0.33 below the mid level;
            // zero offsets, gap and scale are passed to CH_VALUES together with bValues.
            valuePositions = SharpArrays.Laminate(1.5, SharpArrays.Plus(valueX, 0.4d * ch_valuefontsize), SharpArrays.Minus(midPoints, 0.33d * ch_valuefontsize));
            valueZeros = SharpArrays.Reshape(valueX.Length, 0.0d);
            valueOffset = 0.0d;
            valueGap = 0.0d;
            valueScale = SharpArrays.Reshape(1, 0.0d);
            showValues = false;
            valueLayer = CH_VALUES(rawValues, valueHints, valuePositions, valueOffset, valueMask, valueZeros, valueGap, valueScale, showValues, valueColour, bValues);
            // After the key is appended, each shared style list is rotated by one, so the next
            // series drawn picks up the next colour, pattern, line, nib and effect.
            ch_Kdef = inlineJoin(ch_Kdef, key);
            ch_Colours = (Color[])SharpArrays.Rotate(1, ch_Colours);
            ch_Patterns = SharpArrays.Rotate(1, ch_Patterns);
            ch_Lines = SharpArrays.Rotate(1, ch_Lines);
            ch_Nibs = SharpArrays.Rotate(1, ch_Nibs);
            ch_Effects = SharpArrays.Rotate(1, ch_Effects);
            CH_NEXTSERIES(chart);
            return new psb[] { chart, valueLayer };
        }

        /// <summary>
        /// Sums neighbouring elements: {10,20,40} gives {30,60}. window only feeds the guard, so
        /// with window 2 an empty array throws and a single element gives an empty result.
        /// </summary>
        private double[] PlusPairwise(int window, double [] data)
        {
            if (window > data.Length+1)
            {
                throw new Exception("Window is wider than data array!");
            }
            var answer = new double [data.Length-1];
            for (int i = 0; i < answer.Length; i++)
            {
                answer[i] = data[i] + data[i+1];
            }
            return answer;
        }
        /// <summary>
        /// Sums neighbouring columns, giving one column fewer than the input: the row {10,20,40}
        /// gives {30,60}. Apart from the guard, the window argument is not used.
        /// </summary>
        private double[,] PlusPairwise(int window, double[,] data)
        {
            int rows = SharpArrays.Rows(data);
            int cols = SharpArrays.Cols(data);
            if (window > cols + 1)
            {
                throw new Exception("Window is wider than data array!");
            }
            // Max(0, cols-1) keeps the column count non-negative when a window of 1 or less lets
            // zero columns past the guard.
            var answer = new double[rows, SharpArrays.Max(0, cols - 1)];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols - 1; j++)
                {
                    answer[i, j] = data[i, j] + data[i, j + 1];
                }
            }
            return answer;
        }
    }
}
