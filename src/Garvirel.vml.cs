/*
 * Turns a page list of drawing tokens, arguments and lookup tables (an ArrayList) into VML markup
 * for inline HTML graphics. PS resets state and calls ExecutePS, which unpacks the shared tables
 * through CreateGlobals and then steps through each page's tokens, handing each one to a drawing
 * or state method. Those methods append text to the VML StringBuilder through cat. Graphics state
 * lives in fields (CTM transform, current point CPT, pending path PATH, colours, line style, fill
 * pattern), and gsave/grestore save and restore it on a stack. Points pass through CTM, y is
 * flipped against bbx[3] because VML's y grows downward, and most numbers are scaled by 10 to fit
 * the group's coordsize. FindMap, multibox and understone attach links, tooltips and script
 * attributes to the elements of the current chart series.
 */
using System.Collections;
using System.Drawing;
using System.Text;
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace Garvirel
{
	/// <summary>
	/// PostScript to VML Generator
	/// </summary>
	class vml
	{
	    /// <summary>
	    /// Carriage return and line feed, set by InitGlobals; lf ends every line cat writes and
	    /// separates the child lines inside multi-line elements.
	    /// </summary>
	    char cr;
	    char lf;
	    /// <summary>
	    /// Runs InitGlobals so fields have defaults as soon as the object exists; PS calls
	    /// InitGlobals again before and after each run anyway.
	    /// </summary>
	    public vml()
		{
			InitGlobals();
		}
	    /// <summary>
	    /// Blends each channel toward white as (c + prop×255)/(prop+1), rounded by adding 0.5 and
	    /// flooring, so prop is the weight of white against the colour. Example: prop 2 on channel
	    /// 0 gives 510/3 = 170; on channel 255 it stays 255.
	    /// </summary>
	    int[] AddWhite(double prop, int[] rgb)
	    {
	        return SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Divide(SharpArrays.Plus(rgb, prop * 255), prop + 1)));
	    }
	    /// <summary>
	    /// Writes an unfilled rectangle outline. The two corners x1 y1 x2 y2 are each extended with
	    /// a 1 and multiplied by CTM, and attr becomes (y1, x1, y2−y1, x2−x1), the top, left,
	    /// height and width order that css expects. The second corner should lie above and right of
	    /// the first after transformation, or the height or width comes out negative. Example with
	    /// identity CTM: (10,20,110,70) gives attr (20,10,50,100).
	    /// </summary>
	    void Box(double[] xyxy)
	    {
	        // Box;attr;orig;fin;tag
	        double[] attr;
	        double[,] orig;
	        string fin, tag;
	        orig = SharpArrays.Reshape(new int[] { 2, 2 }, xyxy);
	        xyxy = SharpArrays.Ravel(SharpArrays.Take(new int[] { 2, 2 }, SharpArrays.SumTimes(SharpArrays.Join(orig, 1), CTM)));
	        attr = SharpArrays.Join(SharpArrays.Index(xyxy, new int[] { 2, 1 }), SharpArrays.Minus(SharpArrays.Index(xyxy, new int[] { 4, 3 }), SharpArrays.Index(xyxy, new int[] { 2, 1 })));
	        // Stroke weight is already in device units (setlinewidth scaled it), and fmtsw turns
	        // it into pixels. A CSTYLE of 1, or any style not listed here, adds no dashstyle, so
	        // the line is solid.
	        fin = " strokeweight=\"" + fmtsw(CWIDTH) + "\" strokecolor=" + hex(CSCOL);
	        switch (CSTYLE)
	        {
	            case 2:
	                fin += " dashstyle=\"dash\"";
	                break;
	            case 3:
	                fin += " dashstyle=\"dot\"";
	                break;
	            case 4:
	                fin += " dashstyle=\"dashdot\"";
	                break;
	            case 5:
	                fin += " dashstyle=\"longdashdot\"";
	                break;
	        }
	        fin += " >" + lf;
	        tag = " <v:rect style=";
	        fin += "  <v:fill on=\"false\" /> " + lf;
	        fin += " </v:rect>" + lf;
	        // css(10, ...) multiplies by 10 to match the coordsize that initpage gives the group,
	        // which is 10× the page size. With bbx[3] = 300 and attr (20,10,50,100), this gives
	        // left 100, top 3000−(200+500) = 2300, width 1000, height 500.
	        cat(tag + '\'' + css(10, attr) + '\'' + fin);
	    }

	    /// <summary>
	    /// Drops the per-element attributes and script actions that multibox or understone
	    /// prepared, so they only reach the element drawn right after those calls.
	    /// </summary>
	    void ClearActions()
	    {
	        loc_attribs = new string[] { };
	        loc_action = new string[] { };
	    }
	    /// <summary>
	    /// Copies the shared lookup tables out of fixed PAGE slots 2 to 43, so the slot order must
	    /// match whatever built PAGE. A slot holding another type throws InvalidCastException. The
	    /// hint, href, tip and script value tables are given new outer arrays (see below).
	    /// </summary>
	    void CreateGlobals(ArrayList PAGE)
	    {
	bbx = (double[])PAGE[2];
	title = (string)PAGE[3];
	_fid = (int[])PAGE[4];
	_fminx = (int[])PAGE[5];
	_fontname = (string[])PAGE[6];
	_fontstyle = (int[])PAGE[7];
	_fontdecor = (int[])PAGE[8];
	_fontps = (string[])PAGE[9];
	_dashid = (int[])PAGE[10];
	_dashdef = (double[][])PAGE[11];
	_dashpen = (Pen[])PAGE[12];
	_markid = (int[])PAGE[13];
	_markdef = (string[])PAGE[14];
	_markimage = (Image[])PAGE[15];
	_nibid = (int[])PAGE[16];
	_nibdef = (string[])PAGE[17];
	_tileid = (int[])PAGE[18];
	_tileurl = (string[])PAGE[19];
	_tilebrush = (Brush[])PAGE[20];
	_bkmk = (string[])PAGE[21];
	_bkmklvl = (int[])PAGE[22];
	_bkmkopen = (bool[])PAGE[23];
	_bkmkpg = (int[])PAGE[24];
	_bkmkxyz = (string[])PAGE[25];
	_hintkey = (string[])PAGE[26];
	_hintrc = (int[][])PAGE[27];
	// Array.Clone is shallow: _hint gets a new outer array that shares its rows with PAGE.
	// understone replaces rows of _tip and _hint with rotated copies, and those replacements land
	// only in this copy.
	string[][] texts = (string[][])PAGE[28];
	_hint = (string[][])texts.Clone();
	_hrefkey = (string[])PAGE[29];
	_hrefrc = (int[][])PAGE[30];
	texts = (string[][])PAGE[31];
	_href = (string[][])texts.Clone();
	_tipkey = (string[])PAGE[32];
	_tiprc = (int[][])PAGE[33];
	texts = (string[][])PAGE[34];
	_tip = (string[][])texts.Clone();
	_jskey = (string[])PAGE[35];
	_jsrc = (int[][])PAGE[36];
	texts = (string[][])PAGE[37];
	_jsprp = (string[][])texts.Clone();
	texts = (string[][])PAGE[38];
	_jsval = (string[][])texts.Clone();
	_include = (string)PAGE[39];
	_backend = (string)PAGE[40];
	_mfids = (int[])PAGE[41];
	_metrics = (int[][])PAGE[42];
	_subset = (string[])PAGE[43];
	    }
	    /// <summary>
	    /// Keeps the low 24 bits (RGB, dropping alpha) and splits them into three bytes with a 256
	    /// 256 256 Encode. Each byte is raised to the power 0.96 and floored, so bright channels
	    /// lose more than dim ones. Example: 255 becomes 204 and 100 becomes 83, while 0 and 1 stay
	    /// the same.
	    /// </summary>
	    Color Darken(Color clr)
	    {
	        // dark-colour;hex;rgb
	        int hex;
	        int[] rgb;
	        hex = clr.ToArgb() & 0xFFFFFF;
	        rgb = SharpArrays.Encode(new int[] { 256, 256, 256 }, hex);
	        rgb = SharpArrays.Floor(SharpArrays.Power(rgb, 0.96));
	        return Color.FromArgb(rgb[0], rgb[1], rgb[2]);
	    }
	    /// <summary>
	    /// PAGE[0] is the page count, and PAGE[1] holds offsets: page p's tokens sit at 1-based
	    /// positions attr[p−1]+1 up to attr[p]−1. Each token is a name at pos, a slot count n at
	    /// pos+1, then its arguments from pos+2. PAGE[pos−1] converts the 1-based position to the
	    /// 0-based list index.
	    /// </summary>
	    void ExecutePS(ArrayList PAGE)
	    {
	        // ExecutePS;np;pos;nxt;str;n;n1;n2;n3;n4;n5;n6
	        int np;
	        int pos, nxt, n, n1, n2, n3, n4, n5, n6;
	        string str;
	        int[] attr;
	        np = (int)PAGE[0];
	        attr = (int[])PAGE[1];
	        // CreateGlobals must run before the token loop, because handlers read bbx and the
	        // lookup tables it fills.
	        CreateGlobals(PAGE);
	        header(np);
	        for (int p = 1; p <= np; p++)
	        {
	            nxt = attr[p];
	            // pos advances by the token's own slot count n, which lands the loop on the next
	            // token name; the page ends just before position attr[p].
	            for (pos = 1 + attr[p - 1]; pos < nxt; pos += n)
	            {
	    str = (string)PAGE[pos - 1];
	    n = (int)PAGE[pos + 1 - 1];
	    n1 = pos + 2;
	    n2 = pos + 3;
	    n3 = pos + 4;
	    n4 = pos + 5;
	    n5 = pos + 6;
	    n6 = pos + 7;
	    // Each case casts the argument slots to the types its handler takes; a slot of another
	    // type throws InvalidCastException. Some names have two spellings (L/lineto, M/moveto,
	    // rL/rlineto, rM/rmoveto) that share a handler.
	    switch (str)
	    {
	    case "%%":
	        comment((string)PAGE[n1 - 1]);
	        break;
	    case "setbbx":
	        setmediabox((double[])PAGE[n1 - 1]);
	        break;
	    case "sethtmparser":
	        sethtmparser((bool)PAGE[n1 - 1]);
	        break;
	    case "bitmap":
	        bitmap((Bitmap)PAGE[n1 - 1], (string)PAGE[n2 - 1], (string)PAGE[n3 - 1], (double[])PAGE[n4 - 1], (bool)PAGE[n5 - 1]);
	        break;
	    case "circle":
	        circle((double)PAGE[n1 - 1], (double)PAGE[n2 - 1], (double)PAGE[n3 - 1]);
	        break;
	    case "closepath":
	        closepath();
	        break;
	    case "cshow":
	        cshow((string)PAGE[n1 - 1]);
	        break;
	    case "curveto":
	        curveto((double[])PAGE[n1 - 1]);
	        break;
	    case "endseries":
	        endseries();
	        break;
	    case "grestore":
	        grestore();
	        break;
	    case "gsave":
	        gsave();
	        break;
	    case "hGrid":
	        hGrid((double[])PAGE[n1 - 1], (double)PAGE[n2 - 1], (double)PAGE[n3 - 1]);
	        break;
	    case "initpage":
	        // The page number p is passed along so initpage can pick the bookmark anchor that
	        // belongs to this page.
	        initpage((int)PAGE[n1 - 1], (string)PAGE[n2 - 1], p);
	        break;
	    case "javaprologue":
	        javaprologue((string[])PAGE[n1 - 1]);
	        break;
	    case "L":
	    case "lineto":
	        L((double[])PAGE[n1 - 1]);
	        break;
	    case "logseries":
	        logseries((bool)PAGE[n1 - 1]);
	        break;
	    case "multibox":
	        multibox((string)PAGE[n1 - 1], (int)PAGE[n2 - 1], (double[,])PAGE[n3 - 1]);
	        break;
	    case "newpath":
	        newpath();
	        break;
	    case "pshow":
	        pshow((string)PAGE[n1 - 1], (double)PAGE[n2 - 1], (int)PAGE[n3 - 1], (double)PAGE[n4 - 1]);
	        break;
	    case "ptxt":
	        ptxt((string[])PAGE[n1 - 1], (double[,])PAGE[n2 - 1], (double)PAGE[n3 - 1], (int)PAGE[n4 - 1], (double)PAGE[n5 - 1]);
	        break;
	    case "pB":
	        pB((double[,])PAGE[n1 - 1]);
	        break;
	    case "pL":
	        pL((double[,])PAGE[n1 - 1]);
	        break;
	    case "pM":
	        pM((double[,])PAGE[n1 - 1]);
	        break;
	    case "pT":
	        pT((double[,])PAGE[n1 - 1]);
	        break;
	    case "pTile":
	        pTile((double[,])PAGE[n1 - 1]);
	        break;
	    case "rotate":
	        rotate((double)PAGE[n1 - 1]);
	        break;
	    case "rL":
	    case "rlineto":
	        rL((double[])PAGE[n1 - 1]);
	        break;
	    case "rshow":
	        rshow((string)PAGE[n1 - 1]);
	        break;
	    case "rM":
	    case "rmoveto":
	        rM((double[])PAGE[n1 - 1]);
	        break;
	    case "scale":
	        scale((double[])PAGE[n1 - 1]);
	        break;
	    case "setbackground":
	        setbackground((int)PAGE[n1 - 1], (Color)PAGE[n2 - 1]);
	        break;
	    case "setcliprect":
	        setcliprect((double[])PAGE[n1 - 1]);
	        break;
	    case "setclipoff":
	        setclipoff();
	        break;
	    case "setcolour":
	        setcolour((Color)PAGE[n1 - 1]);
	        break;
	    case "setcrisp":
	        setcrisp((bool)PAGE[n1 - 1]);
	        break;
	    case "setsquare":
	        setsquare((bool)PAGE[n1 - 1]);
	        break;
	    case "seteffect":
	        seteffect((int[])PAGE[n1 - 1]);
	        break;
	    case "setlinestyle":
	        setlinestyle((int)PAGE[n1 - 1]);
	        break;
	    case "setlinewidth":
	        setlinewidth((double)PAGE[n1 - 1]);
	        break;
	    case "setmarker":
	        setmarker((int)PAGE[n1 - 1], (bool)PAGE[n2 - 1]);
	        break;
	    case "setpattern":
	        setpattern((int)PAGE[n1 - 1]);
	        break;
	    case "setseries":
	        setseries((string)PAGE[n1 - 1], (int)PAGE[n2 - 1], (int)PAGE[n3 - 1], (int)PAGE[n4 - 1], (int)PAGE[n5 - 1]);
	        break;
	    case "setpencolour":
	        setpencolour((Color)PAGE[n1 - 1]);
	        break;
	    case "setshadow":
	        setshadow((double)PAGE[n1 - 1], (double)PAGE[n2 - 1], (double)PAGE[n3 - 1]);
	        break;
	    case "settext":
	        settext((Color)PAGE[n1 - 1], (double)PAGE[n2 - 1], (int)PAGE[n3 - 1]);
	        break;
	    case "shade":
	        shade();
	        break;
	    case "show":
	        show((string)PAGE[n1 - 1]);
	        break;
	    case "showpage":
	        showpage();
	        break;
	    case "show3D":
	        show3D((string)PAGE[n1 - 1], (int)PAGE[n2 - 1], (double)PAGE[n3 - 1], (double)PAGE[n4 - 1], (double)PAGE[n5 - 1]);
	        break;
	    case "stroke":
	        stroke();
	        break;
	    case "translate":
	        translate((double[])PAGE[n1 - 1]);
	        break;
	    case "understone":
	        understone((string)PAGE[n1 - 1], (int)PAGE[n2 - 1], (double[])PAGE[n3 - 1]);
	        break;
	    case "vshow":
	        vshow((string)PAGE[n1 - 1], (double)PAGE[n2 - 1], (int)PAGE[n3 - 1], (double)PAGE[n4 - 1]);
	        break;
	    case "vGrid":
	        vGrid((double[])PAGE[n1 - 1], (double)PAGE[n2 - 1], (double)PAGE[n3 - 1]);
	        break;
	    case "wedge":
	        wedge((double)PAGE[n1 - 1], (double)PAGE[n2 - 1], (double)PAGE[n3 - 1], (double)PAGE[n4 - 1], (double)PAGE[n5 - 1], (bool)PAGE[n6 - 1]);
	        break;
	    case "Box":
	        Box((double[])PAGE[n1 - 1]);
	        break;
	    case "Flowbox":
	        Flowbox((double[])PAGE[n1 - 1], (double)PAGE[n2 - 1], (bool)PAGE[n3 - 1]);
	        break;
	    case "M":
	    case "moveto":
	        M((double[])PAGE[n1 - 1]);
	        break;
	    case "HTMClear":
	        HTMClear();
	        break;
	    case "HTMWidth":
	        HTMWidth((string)PAGE[n1 - 1]);
	        break;
	    case "HTMAlign":
	        HTMAlign((double)PAGE[n1 - 1]);
	        break;
	    // An unknown token is logged and skipped; pos still advances by its n, so the tokens that
	    // follow are read normally.
	    default:
	        Log("*** ExecutePS found an unknown token {" + str + "} with token counter = " + n.ToString());
	        break;
	    }
	            }
	        }
	    trailer();
	    }
	    /// <summary>
	    /// Turns a marker's mini path (letters with relative numbers, optionally in braces) into
	    /// VML relative path commands, scaled by scale. The text is padded with spaces, runs of
	    /// spaces are collapsed, and it is split before each letter that follows a space. Each
	    /// piece is then matched on its leading letters. If no S, F or B command appears,
	    /// path_stroke is appended at the end.
	    /// </summary>
	    string ExecutePath(double scale, string minipath)
	    {
	        // ExecutePath;_ExecutePath_d1;add;aftercmd;atpos;cmd;filled;inside;item;pts;str
	        string[] pts;
	        string cmd, aftercmd;
	        double[] add;
	        bool[] inside;
	        int atpos;
	        string str;
	        bool filled;
	        minipath = SharpArrays.Without(minipath, "{}");
	        minipath = ' ' + minipath + ' ';
	        minipath = ExecutePath_d1(minipath);
	        // A space is marked when the character after it is a letter (Rotate 1 shifts the
	        // letter test left by one); uc upper-cases a copy first so lower-case commands count
	        // too. Example: " l 2 0 z " splits into " l 2 0" and " z ".
	        inside = SharpArrays.And(SharpArrays.EQ(minipath, ' '), SharpArrays.Rotate(1, SharpArrays.MemberOf(uc(minipath), "ABCDEFGHIJKLMNOPQRSTUVWXYZ")));
	        pts = SharpArrays.PartitionedEnclose(inside, minipath);
	        str = "";
	        filled = false;
	        foreach (string item in pts)
	        {
	            // atpos is the first character that is a space, digit, minus or point, so cmd is
	            // the leading letters and aftercmd the numbers. Example: "rL 3 4" gives cmd "rL"
	            // and numbers 3 4. Spaces are then removed and one trailing space added so the
	            // case labels match.
	            atpos = SharpArrays.IndexOf(SharpArrays.MemberOf(item, " 1234567890-."), 1);
	            cmd = SharpArrays.Take(atpos - 1, item);
	            aftercmd = SharpArrays.Drop(atpos - 1, item);
	            add = SharpArrays.Times(scale, SharpArrays.FixInput(aftercmd));
	            cmd = SharpArrays.Without(cmd, ' ');
	            cmd = cmd + ' ';
	            switch (cmd)
	            {
	                case "m ":
	                case "rM ":
	                    str += path_rM(add);
	                    break;
	                case "l ":
	                case "rL ":
	                    // Numbers are taken two at a time as relative line offsets; a single
	                    // leftover number is dropped. The c case below takes six at a time for one
	                    // curve and drops any shorter remainder.
	                    while (1 < add.Length)
	                    {
	                        str += path_rL(SharpArrays.Take(2, add));
	                        add = SharpArrays.Drop(2, add);
	                    }
	                    break;
	                case "h ":
	                    str += path_rL(SharpArrays.Take(2, add));
	                    break;
	                // h takes the first two numbers and v the last two, both written as one
	                // relative line.
	                case "v ":
	                    str += path_rL(SharpArrays.Take(-2, add));
	                    break;
	                case "c ":
	                    while (5 < add.Length)
	                    {
	                        str += path_rC(SharpArrays.Take(6, add));
	                        add = SharpArrays.Drop(6, add);
	                    }
	                    break;
	                case "z ":
	                case "Z ":
	                case "closepath ":
	                    str += path_rZ(add);
	                    break;
	                case "S ":
	                case "stroke ":
	                    str += path_stroke;
	                    filled = true;
	                    break;
	                case "F ":
	                case "fill ":
	                    str += path_fill;
	                    filled = true;
	                    break;
	                case "B ":
	                case "shade ":
	                    str += path_shade;
	                    filled = true;
	                    break;
	                default:
	                    Log(" Token not handled - " + cmd);
	                    break;
	            }
	        }
	        if (!filled)
	            str += path_stroke;
	        return str;
	    }
	    /// <summary>
	    /// Find marks where each double space starts; removing those characters leaves one space
	    /// per run. Example: "a   b" becomes "a b".
	    /// </summary>
	    string ExecutePath_d1(string omega)
	    {
	        return SharpArrays.Compress(SharpArrays.Not(SharpArrays.Find("  ", omega)), omega);
	    }
		private string path_fill = "";
		private string path_shade = "";
		private string path_stroke = "";
	    /// <summary>
	    /// VML relative moveto; prfmt negates y and scales by 10, so the offset (2, 3) is written
	    /// as 20 and −30.
	    /// </summary>
	    string path_rM(double[] omega)
	    {
	        return @" t " + prfmt(omega);
	    }
	    /// <summary>
	    /// VML relative lineto, with the offset formatted the same way as in path_rM.
	    /// </summary>
	    string path_rL(double[] omega)
	    {
	        return @" r " + prfmt(omega);
	    }
	    /// <summary>
	    /// VML relative curveto, taking six numbers: two control points and an end point.
	    /// </summary>
	    string path_rC(double[] omega)
	    {
	        return @" v " + prfmt(omega);
	    }
	    /// <summary>
	    /// VML close-path command; the numbers that follow z are ignored.
	    /// </summary>
	    string path_rZ(double[] omega)
	    {
	        return @" X ";
	    }
	    /// <summary>
	    /// Builds, for the next pts points of the current series, an id string (idlist) and an
	    /// attribute string (href) per point. Both start empty, or href takes the recycled
	    /// loc_attribs. Pending actions are then cleared, and if no series is recording the
	    /// function stops there. Otherwise the next pts point numbers are taken from loc_inx and
	    /// removed from it, so consecutive calls walk through the series. The href, hint, tip and
	    /// script tables whose key equals loc_key then add their attributes.
	    /// </summary>
	    void FindMap(int pts, ref string[] idlist, ref string[] href)
	    {
	        idlist = SharpArrays.Reshape(pts, new string[] { "" });
	        href = SharpArrays.Reshape(pts, new string[] { "" });
	        if (!SharpArrays.IsEmpty(loc_attribs))
	            href = SharpArrays.Reshape(pts, loc_attribs);
	        ClearActions();
	        if (!loc_record)
	            return;
	        int[] atlist, ptx, show;
	        bool[] inBatch;
	        string str, series, jsid, add;
	        string[] mapkey, items, actions, hints, props, pointProps;
	        int atpos, i, j;
	        atlist = SharpArrays.Take(pts, loc_inx);
	        mapkey = new string[] { loc_key };
	        // loc_key has the form "chart~series": str is the text before the first '~' and series
	        // the text after it. A key starting with "chart" uses the series part alone as its id;
	        // otherwise the id is str_series.
	        atpos = SharpArrays.IndexOf(loc_key, '~');
	        str = SharpArrays.Take(atpos - 1, loc_key);
	        series = SharpArrays.Drop(atpos, loc_key);
	        if (!SharpArrays.Match("series", SharpArrays.Take(6, series)))
	        {
	            if (SharpArrays.Match("chart", SharpArrays.Take(5, str)))
	                jsid = " id=\"" + series;
	            else
	                jsid = " id=\"" + str + '_' + series;
	            // JoinEach closes the id's quote, and Reshape gives every point the same id.
	            idlist = SharpArrays.Reshape(pts, JoinEach(new string[] { jsid }, '"'));
	        }
	        loc_inx = SharpArrays.Drop(pts, loc_inx);
	        if (SharpArrays.First(SharpArrays.MemberOf(mapkey, _hrefkey)))
	        {
	            // Each table row pairs a list of point numbers (show) with values. IndexOf finds
	            // each listed point's place in this batch, and places beyond atlist.Length are
	            // points outside it. Example: atlist 4 5 6 and show 5 9 give ptx 2 4, so only the
	            // second point in the batch gets a value.
	            ptx = SharpArrays.IndexOf(_hrefkey, mapkey);
	            show = _hrefrc[SharpArrays.First(ptx) - 1];
	            items = _href[SharpArrays.First(ptx) - 1];
	            ptx = SharpArrays.IndexOf(atlist, show);
	            inBatch = SharpArrays.LE(ptx, atlist.Length);
	            if (SharpArrays.OrReduce(inBatch))
	            {
	                ptx = SharpArrays.Compress(inBatch, ptx);
	                items = fmtrefsEach(SharpArrays.Compress(inBatch, items));
	                VectorAmend(href, ptx, (string[])items.Clone());
	            }
	            else if (SharpArrays.First(show) == 0)
	                href = SharpArrays.Reshape(pts, new string[] { fmtrefs(SharpArrays.First(items)) });
	        }
	        if (SharpArrays.First(SharpArrays.MemberOf(mapkey, _hintkey)))
	        {
	            ptx = SharpArrays.IndexOf(_hintkey, mapkey);
	            show = _hintrc[SharpArrays.First(ptx) - 1];
	            hints = _hint[SharpArrays.First(ptx) - 1];
	            ptx = SharpArrays.IndexOf(atlist, show);
	            inBatch = SharpArrays.LE(ptx, atlist.Length);
	            if (SharpArrays.OrReduce(inBatch))
	            {
	                ptx = SharpArrays.Compress(inBatch, ptx);
	                i = ptx.Length;
	                // Hint text goes into the browser status bar on mouse-over and is cleared on
	                // mouse-out; it is appended to whatever href already holds for those points.
	                actions = JoinEach(new string[] { " onMouseOver=\"status='" }, JoinEach(SharpArrays.Compress(inBatch, hints), new string[] { "';\" onMouseOut=\"status='';\"" }));
	                VectorAmend(href, ptx, JoinEach(SharpArrays.Index(href, ptx), actions));
	            }
	            else if (SharpArrays.First(show) == 0)
	                href = JoinEach(href, new string[] { " onMouseOver=\"status='" + SharpArrays.First(hints) + "';\" onMouseOut=\"status='';\"" });
	        }

	        if (SharpArrays.First(SharpArrays.MemberOf(mapkey, _tipkey)))
	        {
	            ptx = SharpArrays.IndexOf(_tipkey, mapkey);
	            show = _tiprc[SharpArrays.First(ptx) - 1];
	            items = _tip[SharpArrays.First(ptx) - 1];
	            ptx = SharpArrays.IndexOf(atlist, show);
	            inBatch = SharpArrays.LE(ptx, atlist.Length);
	            if (SharpArrays.OrReduce(inBatch))
	            {
	                ptx = SharpArrays.Compress(inBatch, ptx);
	                i = ptx.Length;
	                // Tip values become title attributes, which browsers show as tooltips, and are
	                // appended after the link and hint text.
	                VectorAmend(href, ptx, JoinEach(SharpArrays.Index(href, ptx), JoinEach(SharpArrays.Reshape(i, new string[] { " title=\"" }), JoinEach(SharpArrays.Compress(inBatch, items), '"'))));
	            }
	            else if (SharpArrays.First(show) == 0)
	                href = JoinEach(href, new string[] { " title=\"" + SharpArrays.First(items) + '"' });
	        }
	        if (SharpArrays.First(SharpArrays.MemberOf(mapkey, _jskey)))
	        {
	            ptx = SharpArrays.IndexOf(_jskey, mapkey);
	            show = _jsrc[SharpArrays.First(ptx) - 1];
	            props = _jsprp[SharpArrays.First(ptx) - 1];
	            items = _jsval[SharpArrays.First(ptx) - 1];
	            // A row list that is exactly 0 means one series-wide script entry. With a property
	            // name it becomes name="value" on every point; without one, the raw value is
	            // appended. Scripts are the last table, so returning here skips nothing.
	            if (SharpArrays.Match(show, new int[] { 0 }))
	            {
	                add = SharpArrays.First(props);
	                str = SharpArrays.First(items);
	                if (!SharpArrays.IsEmpty(add))
	                {
	                    href = JoinEach(href, SharpArrays.Reshape(pts, new string[] { ' ' + add + "=\"" + str + '"' }));
	                    return;
	                }
	                href = JoinEach(href, new string[] { str });
	                return;
	            }
	            ptx = SharpArrays.IndexOf(atlist, show);
	            inBatch = SharpArrays.LE(ptx, atlist.Length);
	            pointProps = new string[] { string.Empty };
	            if (SharpArrays.OrReduce(inBatch))
	            {
	                ptx = SharpArrays.Compress(inBatch, ptx);
	                actions = fmtjsEach(SharpArrays.Compress(inBatch, props), SharpArrays.Compress(inBatch, items));
	                // pointProps remembers which script properties already have a per-point value,
	                // so series-wide defaults never write a second copy of the same attribute.
	                pointProps = SharpArrays.Nub(SharpArrays.Compress(inBatch, props));
	                for (j = 1; j <= ptx.Length; j++)
	                {
	                    i = ptx[j - 1];
	                    href[i - 1] = href[i - 1] + actions[j - 1];
	                }
	            }
	            // Zeros in show mark series-wide defaults, which are added to every point except
	            // for properties that some point in this batch already set. The defaults are
	            // joined into a single string by Enlist.
	            if (SharpArrays.MemberOf(0, show))
	            {
	                ptx = SharpArrays.Where(SharpArrays.EQ(show, 0), show.Length);
	                ptx = SharpArrays.Compress(SharpArrays.Not(SharpArrays.MemberOf(SharpArrays.Index(props, ptx), pointProps)), ptx);
	                if (!SharpArrays.IsEmpty(ptx))
	                {
	                    actions = new string[] { SharpArrays.Enlist(fmtjsEach(SharpArrays.Index(props, ptx), SharpArrays.Index(items, ptx))) };
	                    href = JoinEach(href, actions);
	                }
	            }
	        }
	    }
	    /// <summary>
	    /// Appends the same character to every string, for example to close the quote of an id
	    /// attribute.
	    /// </summary>
	    private string[] JoinEach(string[] mylarg, char myrarg)
	{
	    string[] rv = new string[mylarg.Length];
	    for(int i=0; i<mylarg.Length; i++)
	    {
	        rv[i] = SharpArrays.Join(mylarg[i], myrarg);
	    }
	    return rv;
	}
	    /// <summary>
	    /// Runs fmtrefs on each element and keeps the order.
	    /// </summary>
	    private string[] fmtrefsEach(string[] myrarg)
	{
	    string[] rv = new string[myrarg.Length];
	    for(int i=0; i<myrarg.Length; i++)
	    {
	        rv[i] = fmtrefs(myrarg[i]);
	    }
	    return rv;
	}
	    /// <summary>
	    /// Writes data[i] into target at the 1-based position inx[i], changing target in place;
	    /// callers rely on that change, not on the returned data.
	    /// </summary>
	    private static string[] VectorAmend(string[] target, int[] inx, string[] data)
	{
	    for(int i=0; i<inx.Length; i++)
	    {
	        target[inx[i] - 1] = data[i];
	    }
	    return data;
	}
	    /// <summary>
	    /// Joins elements pairwise and reuses the shorter side in a cycle, so the result has the
	    /// longer length. Example: ["a","b","c"] with ["x"] gives ["ax","bx","cx"]. If either side
	    /// is empty, the result is empty.
	    /// </summary>
	    private string[] JoinEach(string[] mylarg, string[] myrarg)
	{
	    int mll = mylarg.Length;
	    int mrl = myrarg.Length;
	    if(mll == 0 || mrl == 0)
	        return new string[]{};
	    int mm = mll > mrl ? mll : mrl;
	    string[] rv = new string[mm];
	    for(int i=0; i<mm; i++)
	    {
	        rv[i] = SharpArrays.Join(mylarg[i % mll], myrarg[i % mrl]);
	    }
	    return rv;
	}
	    /// <summary>
	    /// Pairs property names with values cyclically through fmtjs, in the same way as the string
	    /// JoinEach.
	    /// </summary>
	    private string[] fmtjsEach(string[] mylarg, string[] myrarg)
	{
	    int mll = mylarg.Length;
	    int mrl = myrarg.Length;
	    if(mll == 0 || mrl == 0)
	        return new string[]{};
	    int mm = mll > mrl ? mll : mrl;
	    string[] rv = new string[mm];
	    for(int i=0; i<mm; i++)
	    {
	        rv[i] = fmtjs(mylarg[i % mll], myrarg[i % mrl]);
	    }
	    return rv;
	}
	    /// <summary>
	    /// Draws a flowchart box. A positive radius gives a roundrect, whose arcsize is the radius
	    /// divided by the smaller of height and width. Example: radius 5 on a box 20 high and 40
	    /// wide gives arcsize 0.25. Otherwise a rect is drawn, or a rect followed by an oval (see
	    /// below). MakeFill supplies the fill; a shadow and a stroke-off child may follow.
	    /// </summary>
	    void Flowbox(double[] xyxy, double radius, bool shadowed)
	    {
	        // Flowbox;attr;orig;shadow;tag
	        double[] attr, shadow;
	        double[,] orig;
	        string slash, tag, fin;
	        // Only the x scale of CTM is applied to the radius, so a non-uniform scale stretches
	        // the box but not its corner radius.
	        radius = CTM[0, 0] * radius;
	        orig = SharpArrays.Reshape(new int[] { 2, 2 }, xyxy);
	        xyxy = SharpArrays.Ravel(SharpArrays.Take(2, SharpArrays.SumTimes(SharpArrays.Join(orig, 1), CTM), 2));
	        attr = SharpArrays.Join(SharpArrays.Index(xyxy, new int[] { 2, 1 }), SharpArrays.Minus(SharpArrays.Index(xyxy, new int[] { 4, 3 }), SharpArrays.Index(xyxy, new int[] { 2, 1 })));
	        slash = " strokeweight=\"" + fmtsw(CWIDTH) + "\" strokecolor=" + hex(CSCOL);
	        if (0 < radius)
	        {
	            tag = " <v:roundrect style=";
	            slash = slash + " arcsize=\"" + fmt2(SharpArrays.Divide(radius, SharpArrays.MinReduce(SharpArrays.Index(attr, new int[] { 3, 4 })))) + '"';
	            fin = "roundrect>";
	        }
	        else
	        {
	            // With no shadow and an oval gradient pattern (34 to 39), a plain rect filled with
	            // the stroke colour is written first, then the same box as an oval holding the
	            // gradient. CWIDTH is set to 0 so the oval gets stroke off, and that zero width
	            // stays in the graphics state after this call.
	            if (!shadowed && SharpArrays.MemberOf(CFILL, new int[] { 34, 35, 36, 37, 38, 39 }))
	            {
	                tag = " <v:rect style=";
	                cat(tag + '\'' + css(10, attr) + '\'' + slash + " fillcolor=" + hex(CSCOL) + " />" + lf);
	                tag = " <v:oval style=";
	                fin = "oval>";
	                CWIDTH = 0;
	            }
	            else
	            {
	                tag = " <v:rect style=";
	                fin = "rect>";
	            }
	        }
	        slash += MakeFill("", " >");
	        slash = slash + lf;
	        //   Simulate shadow
	        if (shadowed)
	        {
	            // The shadow offset from SHADOW is scaled by the CTM x scale; SHADOW[2] is written
	            // as the opacity with two decimals.
	            shadow = SharpArrays.Times(SharpArrays.Index(SHADOW, new int[] { 1, 2 }), CTM[0, 0]);
	            slash += "  <v:shadow on=\"true\" offset=\"" + fmtsw(shadow[0]) + ',' + fmtsw(shadow[1]) + "\" color=\"#666666\" opacity=\"" + fmt2(SHADOW[2]) + "\" />" + lf;
	        }
	        if (0 == CWIDTH)
	            slash += "  <v:stroke on=\"false\" />" + lf;
	        slash += " </v:" + fin + lf;
	        cat(tag + '\'' + css(10, attr) + '\'' + slash);
	    }
	    /// <summary>
	    /// Returns the HTML preamble that declares the v: namespace and binds v:* elements to the
	    /// built-in VML behaviour with absolute positioning. A page needs it once, before any
	    /// output from PS, for the shapes to render.
	    /// </summary>
	    public static string GenerateHeader()
	    {
	    char eol=(char)10;
	        string rv = "<xml:namespace prefix=\"v\"/>" + eol;
	        rv += "<style>" + eol;
	        rv += " v\\:* {behavior:url(#default#VML);position:absolute;}" + eol; 
	        rv += "</style>" + eol;
	        return rv;	
	    }
	    /// <summary>
	    /// Moves the current point left by align times the width summed by HTMWidth, so 0 keeps the
	    /// text left-aligned and 0.5 centres it. Example: width 40 and align 0.5 give rM(−20, 0).
	    /// rM also adds a moveto to PATH.
	    /// </summary>
	    void HTMAlign(double align)
	    {
	        double dt2h;
	        dt2h = -(align * _htmwidth);
	        rM(SharpArrays.Join(dt2h, 0));
	    }
	    /// <summary>
	    /// Starts a new width sum; the expected order is HTMClear, then HTMWidth for each piece,
	    /// then HTMAlign.
	    /// </summary>
	    void HTMClear()
	    {
	        _htmwidth = 0;
	    }
	    void HTMWidth(string txt)
	    {
	        double width;
	        // stringwidth returns (width, 0), so First gives the text width.
	        width = SharpArrays.First(stringwidth(txt));
	        _htmwidth += width;
	    }
	    /// <summary>
	    /// A dpi of 0 or less gives scalable output at 96/72 pixels per point, with the page sized
	    /// to 100%. A positive dpi fixes the ratio at dpi/72, so dpi 144 gives _ppt 2 and a
	    /// 10-point size becomes 20px in fmtpx. A fresh StringBuilder is made here, so Init must
	    /// come before any drawing.
	    /// </summary>
	    void Init(bool showpaper, double dpi)
	    {
	        title = "(untitled)";
	        _showpaper = showpaper;
	        if (dpi <= 0)
	        {
	            _ppt = SharpArrays.Divide(96, 72);
	            _scalable = true;
	        }
	        else
	        {
	            _ppt = dpi / 72;
	            _scalable = false;
	        }
	        currsize = 8;
	        currfd = new object[] { "Arial", false, false, 5 };
	        currmarker = new object[] { "Invisible", 8 };
	        currfont = "";
	        loc_action = new string[] { };
	        loc_attribs = new string[] { };
	        VML = new StringBuilder();// append to this
	    }
	    /// <summary>
	    /// Resets all drawing state. Take(4,1) is 1 0 0 0, which reshaped to 3×3 gives the identity
	    /// matrix for CTM. Defaults: solid black fill (CFILL 15), solid line style 1 of width 1.2,
	    /// round joins, a shadow offset of 6,−6 at opacity 0.5, and four Times faces indexed by
	    /// style 0 to 3. The per-series lookup tables are emptied.
	    /// </summary>
	    void InitGlobals()
	    {
	        cr = (char)13;
	        lf = (char)10;
	        CTM = SharpArrays.Promote(SharpArrays.Reshape(new int[] { 3, 3 }, SharpArrays.Take(4, 1)));
	        CPT = new double[2];
	        PATH = "";
	        CFCOL = Color.Black;
	        CBCOL = Color.White;
	        CSCOL = Color.White;
	        COPAQ = 1;
	        CSTYLE = 1;
	        CFILL = 15;
	        CMARK = 1;
	        CWIDTH = 1.2;
	        CEFFECT = new int[] { };
	        CCRISP = false;
	        CROUND = true;
	        GSTATE = new Stack();
	        SHADOW = new double[] { 6, -6, 0.5 };
	        _fid = new int[] { 1, 2, 3, 4 };
	        _fminx = new int[] { 1, 2, 3, 4 };
	        _fontname = new string[] { "Times New Roman", "Times New Roman", "Times New Roman", "Times New Roman" };
	        _fontstyle = new int[] { 0, 1, 2, 3 };
	        _fontdecor = new int[4];
	        _fontps = new string[] { "Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic" };
	        _mfids = new int[] { };
	        _metrics = new int[][] { };
	        _subset = new string[] { };
	        _dashid = new int[] { };
	        _dashdef = new double[][] { };
	        _markid = new int[] { };
	        _markdef = new string[] { };
	        _nibid = new int[] { };
	        _nibdef = new string[] { };
	        _tileid = new int[] { };
	        _tileurl = new string[] { };
	        _bkmk = new string[] { };
	        _bkmklvl = new int[] { };
	        _bkmkopen = new bool[] { };
	        _bkmkpg = new int[] { };
	        _bkmkxyz = new string[] { };
	        _hintkey = new string[] { };
	        _hintrc = new int[][] { };
	        _hint = new string[][] { };
	        _hrefkey = new string[] { };
	        _hrefrc = new int[][] { };
	        _href = new string[][] { };
	        _tipkey = new string[] { };
	        _tiprc = new int[][] { };
	        _tip = new string[][] { };
	        _jskey = new string[] { };
	        _jsrc = new int[][] { };
	        _jsprp = new string[][] { };
	        _jsval = new string[][] { };
	        _include = "";
	        loc_record = false;
	        loc_key = "(nochart)∘(noseries)";
	        loc_inx = new int[] { };
	        loc_jid = "";
	        _htmwidth = 0;
	    }

	    void Init_log()
	    {
	    }
	    /// <summary>
	    /// CPT keeps the point in user space, since relative moves add to it there, while PATH gets
	    /// the transformed point. pfmt flips y and scales by 10, so with identity CTM and bbx[3] =
	    /// 300 the point (50,100) is written as "L 500 2000".
	    /// </summary>
	    void L(double[] xy)
	    {
	        CPT = (double[])xy.Clone();
	        PATH = PATH + " L " + pfmt(SharpArrays.Take(2, SharpArrays.SumTimes(SharpArrays.Join(xy, 1), CTM)));
	    }
	    /// <summary>
	    /// Clamps every coordinate to the range −10000 to 11000 before it is formatted.
	    /// </summary>
	    double[,] Limit(double[,] xym)
	    {
	        return SharpArrays.Max(-10000, SharpArrays.Min(11000, xym));
	    }

	    /// <summary>
	    /// Hands the message to SharpArrays.Display, tagged with a fixed first element.
	    /// </summary>
	    void Log(string stuff)
	    {
	        SharpArrays.Display(new object[] { "TODO", stuff });
	    }
	    /// <summary>
	    /// Absolute moveto; CPT and PATH are updated the same way as in L.
	    /// </summary>
	    void M(double[] xy)
	    {
	        CPT = (double[])xy.Clone();
	        PATH = PATH + " M " + pfmt(SharpArrays.Take(2, SharpArrays.SumTimes(SharpArrays.Join(xy, 1), CTM)));
	    }
	    /// <summary>
	    /// Builds the fill part of a start tag for CFILL. 0 means no fill: stroke is switched off
	    /// when CWIDTH is 0, and close is appended. 8 fills with the background colour. 1 to 7 are
	    /// tints of CFCOL from Mix. 15 is solid CFCOL. Any other value goes to UseTile. tail ends
	    /// the tag when no child element is needed, and close completes the element when one is.
	    /// </summary>
	    string MakeFill(string close, string tail)
	    {
	        // MakeFill;close;tail;brt;str
	        string str;
	        Color brt;
	        switch (CFILL)
	        {
	            case 0:
	                if (0 == CWIDTH)
	                    str = " >" + lf + "  <v:stroke on=\"false\" />" + lf;
	                else
	                    str = " strokeweight=\"" + fmtsw(CWIDTH) + "\" >" + lf;
	                str += "  <v:fill on=\"false\" />" + lf;
	                str = str + close;
	                break;
	            case 8:
	                str = " fillcolor=" + hex(CBCOL) + tail;
	                break;
	            case 1:
	            case 2:
	            case 3:
	            case 4:
	            case 5:
	            case 6:
	            case 7:
	                brt = Mix(CFCOL, CFILL);
	                str = " fillcolor=" + hex(brt) + tail;
	                break;
	            case 15:
	                // Below full opacity a child fill element carries the opacity, so the tag is
	                // ended with '>' and close is used instead of tail.
	                if (COPAQ < 1)
	                {
	                    str = " fillcolor=" + hex(CFCOL) + '>' + lf;
	                    str += "  <v:fill opacity=\"" + COPAQ.ToString() + "\" />" + close;
	                }
	                else
	                {
	                    str = " fillcolor=" + hex(CFCOL) + tail;
	                }
	                break;
	            default:
	                str = UseTile(CFCOL, CFILL, CWIDTH, close);
	                break;
	        }
	        return str;
	    }
	    /// <summary>
	    /// Titles longer than 60 characters are cut to the first 54 plus " ... ". Example: a
	    /// 70-character title becomes 59 characters.
	    /// </summary>
	    string MakeTitle(string title)
	    {
	        char[] chars = SharpArrays.Ravel(title);
	        if (60 < chars.GetLength(0))
	            title = SharpArrays.Join(SharpArrays.Take(54, chars), " ... ");
	        return title;
	    }
	    /// <summary>
	    /// Pattern 1 to 7 picks the white weight 18, 6, 3, 2, 1.2, 0.5 or 0.2, so pattern 1 is
	    /// palest and 7 nearly full colour. Example: black with pattern 1 gives (0+4590)/19 rounded
	    /// = 242 per channel, while pattern 7 gives 43. A pattern outside 1 to 7 throws
	    /// IndexOutOfRangeException.
	    /// </summary>
	    Color Mix(Color clr, int pattern)
	{
	    // colour pattern;newplain;plain;wt
	    double wt;
	    int plain;
	    int[] newplain;
	    wt = (new double[] { 18, 6, 3, 2, 1.2, 0.5, 0.2 })[pattern - 1];
	    plain = clr.ToArgb() & 0xFFFFFF;
	    newplain = SharpArrays.Encode(new int[] { 256, 256, 256 }, plain);
	    newplain = AddWhite(wt, newplain);
	    return Color.FromArgb(newplain[0], newplain[1], newplain[2]);
	}
	    /// <summary>
	    /// The public entry point: it resets state, applies the display options, runs the page list
	    /// and takes the text. It resets again afterwards, so nothing from this run reaches the
	    /// next call.
	    /// </summary>
	    public string PS(ArrayList PAGE, bool showpaper, double dpi)
	    {
	        InitGlobals();
	        Init_log();
	        Init(showpaper, dpi);
	        ExecutePS(PAGE);
	        string temp = VML.ToString();
	        InitGlobals();
	        Init_log();
	        return temp;
	    }
	    /// <summary>
	    /// Only stores newscale in _metascale.
	    /// </summary>
	    public void ScaleVectors(double newscale)
	    {
	        _metascale = newscale;
	    }
	    /// <summary>
	    /// Rewrites each character with code 128 or above as an eight-character "&amp;#xhhhh;"
	    /// reference and leaves all others, including '&lt;' and '&amp;', unchanged. Each escaped
	    /// character is first copied eight times by Compress, which opens room for the reference in
	    /// place.
	    /// </summary>
	    string ToHex(string vec)
	    {
	        // Convert special characters to hexadecimal notation
	        bool[] astOK;
	        int[] ast, ltgt;
	        char[] char_value;
	        char[] vecd = SharpArrays.Ravel(vec);
	        astOK = SharpArrays.GT(128, AE_ucs(vecd));
	        ast = SharpArrays.Where(SharpArrays.Not(astOK), vecd.Length);
	        if (!SharpArrays.IsEmpty(ast))
	        {
	            ltgt = AE_ucs(SharpArrays.Index(vecd, ast));
	            // Each such character gives four lowercase hex digits (base 16, four places). For
	            // example, code 233 becomes "00e9" and is written as "&#x00e9;".
	            char_value = SharpArrays.Index(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' }, SharpArrays.Plus(1, SharpArrays.Ravel(SharpArrays.Transpose(SharpArrays.Encode(new int[] { 16, 16, 16, 16 }, ltgt)))));
	            // Counts are 1 for plain characters and 8 for escaped ones, the length of "&#x"
	            // plus four digits plus ";".
	            vecd = SharpArrays.Compress(SharpArrays.Plus(1, SharpArrays.Times(7, SharpArrays.Not(astOK))), vecd);
	            // Every earlier escape pushes later ones right by 7. Example: escapes at original
	            // positions 2 and 5 land at 2 and 5+7 = 12.
	            ast = SharpArrays.Plus(ast, SharpArrays.SumScan(SharpArrays.Drop(-1, SharpArrays.Join(0, SharpArrays.Reshape(ast.Length, 7)))));
	            VectorAmend(vecd, ast, '&');
	            VectorAmend(vecd, SharpArrays.Plus(ast, 1), '#');
	            VectorAmend(vecd, SharpArrays.Plus(ast, 2), 'x');
	            // The four digit slots follow "&#x" at offsets 3 to 6 from each escape start; the
	            // ';' goes at offset 7.
	            ltgt = SharpArrays.Ravel(OuterPlus(ast, new int[] { 3, 4, 5, 6 }));
	            VectorAmend(vecd, ltgt, (char[])char_value.Clone());

	            VectorAmend(vecd, SharpArrays.Plus(ast, 7), ';');
	        }
	        return SharpArrays.Format(vecd);
	    }
	    /// <summary>
	    /// Returns the UTF-16 code units as integers, so a character outside the basic plane
	    /// becomes two units and ToHex writes two references.
	    /// </summary>
	    static int[] AE_ucs(char[] chars)
	    {
	        int[] rv = new int[chars.Length];
	        for (int i = 0; i < chars.Length; i++)
	        {
	            rv[i] = chars[i];
	        }
	        return rv;
	    }
	    /// <summary>
	    /// Writes the same character at every 1-based position in inx, changing target in place.
	    /// </summary>
	    private static char VectorAmend(char[] target, int[] inx, char data)
	{
	    for(int i=0; i<inx.Length; i++)
	    {
	        target[inx[i] - 1] = data;
	    }
	    return data;
	}
	    /// <summary>
	    /// Sums every pair: row i, column j holds larg[i] + rarg[j].
	    /// </summary>
	    private int[,] OuterPlus(int[] larg, int[] rarg)
	{
	    int[,] rv = new int[larg.Length, rarg.Length];
	    for(int i=0; i<larg.Length; i++)
	    {
	        for(int j=0; j<rarg.Length; j++)
	        {
	            rv[i, j] = larg[i] + rarg[j];
	        }
	    }
	    return rv;
	}
	    /// <summary>
	    /// Writes data[i] at the 1-based position inx[i], changing target in place.
	    /// </summary>
	    private static char[] VectorAmend(char[] target, int[] inx, char[] data)
	{
	    for(int i=0; i<inx.Length; i++)
	    {
	        target[inx[i] - 1] = data[i];
	    }
	    return data;
	}
	    /// <summary>
	    /// Goes through the nib table in its own order and uses each entry whose id is in ids. A
	    /// definition containing '&lt;' is appended to tag as child markup; otherwise one
	    /// containing '=' is appended to attr after a space. Entries with neither are ignored.
	    /// </summary>
	    void UseEffect(int[] ids, ref string attr, ref string tag)
	    {
	        int[] ptx = SharpArrays.Where(SharpArrays.MemberOf(_nibid, ids), _nibid.Length);
	        char[] aux;
	        foreach (int index in ptx)
	        {
	            aux = SharpArrays.Ravel(_nibdef[index - 1]);
	            if (SharpArrays.MemberOf('<', aux))
	                tag = SharpArrays.Join(tag, aux);
	            else if (SharpArrays.MemberOf('=', aux))
	                attr = SharpArrays.Join(attr, SharpArrays.Join(' ', aux));
	        }
	    }
		/// <summary>
		/// Ratio of line height to font size, used for the text boxes in show, pshow, ptxt and Text
		/// markers.
		/// </summary>
		private double _ff=0.7;
	    /// <summary>
	    /// Builds fill markup for patterns beyond the basic ones. A pattern found in _tileid uses
	    /// its URL entry (see below); otherwise built-in gradients cover 16 to 39, and any other
	    /// value falls back to a light tint. A wt of 0 adds a stroke-off child. close, when not
	    /// empty, finishes the element after the fill.
	    /// </summary>
	    string UseTile(Color clr, int tile, double wt, string close)
	    {
	        // UseTile;atpos;cnr;color2;m;n;ncols;str;tile_name;url
	        int atpos, ncols;
	        double[] cnr;
	        string color2 = "";
	        string str, tile_name, url;
	        ncols = 3;
	        string m, n;
	        str = "";
	        url = "";
	        m = "";
	        n = "";
	        atpos = SharpArrays.IndexOf(_tileid, tile);
	        if (atpos <= _tileid.Length)
	        {
	            url = _tileurl[atpos - 1];
	            // "N+rest" redirects to built-in pattern N: rest is either digits, giving the Mix
	            // weight index (default 3), or a colour used as the second gradient colour. If the
	            // part before '+' is not all digits, the shape gets a plain fillcolor instead.
	            if (SharpArrays.MemberOf('+', url))
	            {
	                atpos = SharpArrays.IndexOf(url, '+');
	                tile_name = SharpArrays.Without(SharpArrays.Take(atpos - 1, url), "= ");
	                if (SharpArrays.AndReduce(SharpArrays.MemberOf(tile_name, "0123456789")))
	                {
	                    url = SharpArrays.Without(SharpArrays.Drop(atpos, url), "\" ");
	                    tile = SharpArrays.Floor(SharpArrays.First(SharpArrays.FixInput('0' + tile_name)));
	                    if (SharpArrays.AndReduce(SharpArrays.MemberOf(url, "0123456789")))
	                    {
	                        ncols = SharpArrays.Floor(SharpArrays.First(SharpArrays.FixInput('0' + url)));
	                    }
	                    else
	                        color2 = '"' + url + '"';
	                }
	                else
	                {
	                    str = " fillcolor=" + hex(clr) + " >" + SharpArrays.Compress(0 < close.Length, lf + close);
	                    return str;
	                }
	            }
	            else
	            {
	                // An entry with '=' is taken as raw v:fill attributes; any other entry is an
	                // image tiled across the shape. ".gif" is added when the last four characters
	                // contain no '.', so "brick" becomes "brick.gif" while "tex.png" is kept.
	                if (SharpArrays.MemberOf('=', url))
	                    str = " fillcolor=" + hex(clr) + " >" + lf + "  <v:fill " + url + " />";
	                else
	                {
	                    url += SharpArrays.Compress(!SharpArrays.MemberOf('.', SharpArrays.Take(-4, url)), ".gif");
	                    str = " >" + lf + "  <v:fill type=\"Tile\" src=\"" + url + "\" />";
	                }
	                str += SharpArrays.Compress(0 < close.Length, lf + close);
	                return str;
	            }
	        }
	        if (tile > 15 && tile < 40)
	        {
	            switch (tile)
	            {
	                case 16:
	                case 17:
	                case 18:
	                case 19:
	                case 20:
	                case 21:
	                case 22:
	                case 23:
	                    // Patterns 16 to 23 give a flat fill whose opacity grows by 12% per step,
	                    // scaled by COPAQ and rounded to one decimal. Example: pattern 20 at full
	                    // opacity gives 12×4.5/100 = 0.54, written as 0.5.
	                    m = "opacity=\"" + fmt1(SharpArrays.Divide(COPAQ * (12 * (tile - 15.5)), 100)) + '"';
	                    n = hex(clr);
	                    break;
	                case 24:
	                case 25:
	                case 26:
	                case 27:
	                case 28:
	                case 29:
	                case 30:
	                case 31:
	                    // linear
	                    if (color2.Length == 0)
	                        color2 = hex(Mix(clr, ncols));
	                    n = hex(clr);
	                    // Patterns 24 to 31 give linear gradients at 45° steps: 24 gives 45 and 31
	                    // gives 360. The second colour defaults to a Mix tint of the fill colour.
	                    m = "type=\"gradient\" color2=" + color2 + " angle=\"" + fmt0(45 * (tile - 23)) + '"';
	                    break;
	                case 32:
	                case 33:
	                    // radial
	                    if (color2.Length == 0)
	                        color2 = hex(Mix(clr, ncols));
	                    n = hex(clr);
	                    // Both colour stops use color2 with its quotes removed. The second stop
	                    // keeps color2's closing quote, which ends the colors attribute before
	                    // color2 and angle (0 for pattern 32, 90 for 33) are added.
	                    m = "type=\"gradient\" colors=\"47% " + SharpArrays.Join(SharpArrays.Drop(-1, SharpArrays.Drop(1, SharpArrays.Ravel(color2))), ",53% " + SharpArrays.Join(SharpArrays.Drop(1, SharpArrays.Ravel(color2)), " color2=" + n + " angle=\"" + fmt0(90 * (tile - 32)) + '"'));
	                    break;
	                case 34:
	                case 35:
	                case 36:
	                case 37:
	                case 38:
	                case 39:
	                    // oval scale factors (half)
	                    if (color2.Length == 0)
	                        color2 = hex(Mix(clr, ncols));
	                    n = hex(clr);
	                    double scl = 0.5;
	                    double[] sz = new double[] { 0.3, 0.3 };
	                    int[][] nudge = new int[][] { new int[] { 0, 0 }, new int[] { 0, 1 }, new int[] { -1, -1 }, new int[] { -1, 1 }, new int[] { 1, 1 }, new int[] { 1, -1 } };
	                    // The focus sits at 0.5 + 0.3 × nudge[tile−34] in each axis: pattern 34 is
	                    // centred at 0.5,0.5, 35 gives 0.5,0.8 and 36 gives 0.2,0.2.
	                    cnr = SharpArrays.Plus(scl, SharpArrays.Times(sz, nudge[tile - 33 - 1]));
	                    m = "type=\"gradientradial\" color2=" + color2 + " focusposition=\"" + fmt1(cnr[0]) + ',' + fmt1(cnr[1]) + "\" focussize=\"0.02,0.02\" method=\"sigma\"";
	                    break;
	                default:
	                    break;
	            }
	            if (wt == 0)
	                str = " fillcolor=" + n + " >" + lf + "  <v:stroke on=\"false\" /> " + lf + "  <v:fill " + m + " />";
	            else
	                str = " fillcolor=" + n + " >" + lf + "  <v:fill " + m + " />";
	            if (0 < close.Length)
	                str += lf + close;
	        }
	        else
	        {
	            // A pattern not in the table and outside 16 to 39 is filled with a Mix weight 4
	            // tint of CFCOL.
	            n = hex(Mix(CFCOL, 4));
	            if (0 == wt)
	            {
	                str = " fillcolor=" + n + " >" + lf + "  <v:stroke on=\"false\" /> ";
	                if (0 < close.Length)
	                    str += lf + close;
	            }
	            else
	            {
	                str = " fillcolor=" + n + " strokeweight=\"" + fmtsw(wt) + "\" ";
	                if (0 < close.Length)
	                    str += "/>";
	                else
	                    str += '>';
	            }
	        }
	        return str;
	    }
	    public string Version()
	    {
	        return "2.0";
	    }
		private double _metascale = 1;
	    /// <summary>
	    /// Places the image at uri over the transformed box. tlwh is the first corner and orig the
	    /// difference between the corners (width, height); both are reversed into the top, left,
	    /// height, width order css takes.
	    /// </summary>
	    void bitmap(Bitmap bmp, string file, string uri, double[] xyxy, bool photo)
	    {
	        double[] attr, tlwh, orig;
	        double[,] bnds;
	        string txt, tag;
	        bnds = SharpArrays.Reshape(new int[] { 2, 2 }, xyxy);
	        bnds = SharpArrays.Take(new int[] { 2, 2 }, SharpArrays.SumTimes(SharpArrays.Join(bnds, 1), CTM));
	        tlwh = SharpArrays.Index(bnds, 1, null);
	        orig = SharpArrays.Negate(SharpArrays.MinusReduceFirst(bnds));
	        attr = SharpArrays.Join(SharpArrays.Reverse(tlwh), SharpArrays.Reverse(orig));
	        tag = " <v:image style=";
	        txt = " src=\"" + uri + "\" />";
	        cat(tag + '\'' + css(10, attr) + '\'' + txt);
	    }
		private StringBuilder VML;
	    /// <summary>
	    /// Every piece of output passes through here, and each gets a trailing line feed.
	    /// </summary>
	    void cat(string tv)
	    {
	        VML.Append(tv + lf);
	    }
	    /// <summary>
	    /// R is scaled by the CTM x scale only. The transformed centre minus R gives the lower-left
	    /// corner, and the oval's box is that corner with size 2R by 2R. Example: centre (100,100),
	    /// R 5 and identity CTM give the box (95, 95, 10, 10) before css flips y. Styles above 5
	    /// look up _dashdef and drop zero entries.
	    /// </summary>
	    void circle(double X, double Y, double R)
	    {
	        // circle;attr;n;pattern;tv
	        string tv;
	        int n;
	        double[] attr, pattern;
	        // Draw the circumference of the circle
	        R *= CTM[0, 0];
	        attr = SharpArrays.Take(2, SharpArrays.SumTimes(SharpArrays.Join(X, SharpArrays.Join(Y, 1)), CTM));
	        attr = SharpArrays.Minus(attr, R);
	        tv = " <v:oval style='antialias:true;" + css(10, SharpArrays.Join(SharpArrays.Reverse(attr), SharpArrays.Times(2, SharpArrays.Reshape(2, R)))) + "' ";
	        tv += " strokecolor=" + hex(CSCOL) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" > ";
	        switch (CSTYLE)
	        {
	            case 2:
	                tv += "<v:stroke dashstyle=\"longdash\" />";
	                break;
	            case 3:
	                tv += "<v:stroke dashstyle=\"dot\" />";
	                break;
	            case 4:
	                tv += "<v:stroke dashstyle=\"dashdot\" />";
	                break;
	            case 5:
	                tv += "<v:stroke dashstyle=\"longdashdot\" />";
	                break;
	            case 1: // solid
	                break;
	            default:
	                n = SharpArrays.IndexOf(_dashid, CSTYLE);
	                if (n <= _dashdef.Length)
	                {
	                    pattern = SharpArrays.Without(_dashdef[n - 1], 0);
	                    tv = tv + "<v:stroke dashstyle=\"" + SharpArrays.Format(pattern) + "\" />";
	                }
	                break;
	        }
	        tv += "<v:fill on=\"false\" />";
	        tv += " </v:oval>";
	        cat(tv);
	    }

	    /// <summary>
	    /// Adds VML's close-subpath command to the pending path.
	    /// </summary>
	    void closepath()
	    {
	        PATH += " X";
	    }
	    /// <summary>
	    /// &amp; is replaced first so the entities made by the later replacements are not escaped
	    /// again. The text ends up inside an HTML comment.
	    /// </summary>
	    void comment(string str)
	{
	    str = str.Replace("&", @"&amp;");
	    str = str.Replace("<", @"&lt;");
	    str = str.Replace(">", @"&gt;");
	    str = str.Replace("\"", @"&quot;");
	    cat("<!-- " + str + " -->");
	}
	    /// <summary>
	    /// Empty text draws nothing. Otherwise the current point moves back by half the text width
	    /// (divided by the CTM x scale) before show, which centres the text; rmoveto moves only CPT
	    /// and adds nothing to PATH.
	    /// </summary>
	    void cshow(string txt)
	    {
	        double[] szfw;
	        if (0 < txt.Length)
	        {
	            szfw = stringwidth(txt);
	            szfw = SharpArrays.Divide(szfw, CTM[0, 0]);
	            rmoveto(SharpArrays.Times(-0.5, szfw));
	            show(txt);
	        }
	    }
	    /// <summary>
	    /// tlhw holds top-edge y, left x, height and width in device units with y up; y is flipped
	    /// as bbx[3] minus (y + height). mm 1 writes absolute pixel CSS through fmtpx for HTML
	    /// paragraphs. Other values scale by mm and write unitless numbers for shapes inside the
	    /// group. Example with mm 1, _ppt 1 and bbx[3] = 300: (100,50,20,40) gives left 50px, top
	    /// 180px, width 40px, height 20px.
	    /// </summary>
	    string css(int mm, double[] tlhw)
	    {
	        // css;hgtt
	        double hgtt;
	        string t;
	        if (mm == 1)
	        {
	            // Generic CSS
	            hgtt = bbx[3] - (tlhw[0] + tlhw[2]);
	            t = "position:absolute;left:" + fmtpx(tlhw[1]) + ";top:" + fmtpx(hgtt) + ";width:" + fmtpx(tlhw[3]) + ";height:" + fmtpx(tlhw[2]) + ';';
	        }
	        else
	        {
	            // but can save space using IE-only syntax
	            tlhw = SharpArrays.Times(tlhw, mm);
	            hgtt = mm * bbx[3] - (tlhw[0] + tlhw[2]);
	            t = "left:" + fmt0(tlhw[1]) + ";top:" + fmt0(hgtt) + ";width:" + fmt0(tlhw[3]) + ";height:" + fmt0(tlhw[2]) + ';';
	        }
	        return t;
	    }
	    /// <summary>
	    /// The flat list is cut into (x,y) rows, using ceiling(length/2) rows, and CPT becomes the
	    /// last row in user space. All rows are transformed and written after " C", so six numbers
	    /// give two control points and an end point.
	    /// </summary>
	    void curveto(double[] bez)
	    {
	        double[,] pts = SharpArrays.Reshape(SharpArrays.Join(SharpArrays.Ceiling(0.5 * bez.Length), 2), bez);
	        CPT = SharpArrays.Index(pts, SharpArrays.Shape(pts)[0], null);
	        pts = SharpArrays.SumTimes(SharpArrays.Join(pts, 1), CTM);
	        PATH = PATH + " C " + pfmt(SharpArrays.Ravel(SharpArrays.Index(pts, null, new int[] { 1, 2 })));
	    }
	    /// <summary>
	    /// Removes markup in angle brackets. dtg is a running depth: +1 at each '&lt;' and −1 one
	    /// place after each '&gt;', so the '&gt;' itself still counts as inside. Only when the
	    /// final depth is 0 are the characters with depth above 0 removed; otherwise the text comes
	    /// back unchanged. Example: "a&lt;b&gt;c" gives depths 0 1 1 1 0 and returns "ac".
	    /// </summary>
	    string detag(string txt)
	    {
	        // detag;dtg
	        int[] dtg;
	        dtg = SharpArrays.SumScan(SharpArrays.Minus(SharpArrays.Join(SharpArrays.EQ(txt, '<'), false), SharpArrays.Join(false, SharpArrays.EQ(txt, '>'))));
	        if (SharpArrays.First(SharpArrays.EQ(0, SharpArrays.Take(-1, dtg))))
	            txt = SharpArrays.Compress(SharpArrays.Drop(-1, SharpArrays.LE(dtg, 0)), txt);
	        return txt;
	    }
	    string doPath(string pfx, string path, string sfx)
	    {
	        // doPath;nextp;tmpath
	        int nextp;
	        string tmpath;
	        // pL puts '⋄' between parts of very long polylines; each part becomes its own path
	        // inside a copy of pfx and sfx, wrapped in comment lines.
	        if (SharpArrays.MemberOf('⋄', path))
	        {
	            tmpath = "<!-- multipart path follows -->" + lf;
	            while (!SharpArrays.IsEmpty(path))
	            {
	                // When no '⋄' is left, IndexOf returns one past the end, so the last part
	                // takes the rest of the string and the loop ends.
	                nextp = SharpArrays.IndexOf(path, '⋄');
	                tmpath += pfx + "  <v:path v=\"" + SharpArrays.Take(nextp - 1, path) + "\"/>" + lf + sfx + lf;
	                path = SharpArrays.Drop(nextp, path);
	            }
	            tmpath += "<!-- end of multipart path -->" + lf;
	        }
	        else
	            tmpath = pfx + "  <v:path v=\"" + path + "\"/>" + lf + sfx;
	        return tmpath;
	    }
	    void drawme(int DUM)
	    {
	    }
	    /// <summary>
	    /// Stops series recording; from now on FindMap only supplies the default empty strings or
	    /// loc_attribs.
	    /// </summary>
	    void endseries()
	    {
	        loc_record = false;
	        loc_key = "(nochart)_(noseries)";
	        loc_inx = new int[] { };
	    }
	    /// <summary>
	    /// Rounds half up to a whole number: 2.5 gives 3 and −2.5 gives −2.
	    /// </summary>
	    string fmt0(double num)
	    {
	        return SharpArrays.Floor(0.5 + num).ToString();
	    }
	    /// <summary>
	    /// Rounds to one decimal. ToString follows the current culture, so a decimal comma is
	    /// changed to a point for the markup. Example: 0.54 gives "0.5".
	    /// </summary>
	    string fmt1(double num)
	    {
	        char[] temp = SharpArrays.Ravel(((0.1 * SharpArrays.Floor(0.5 + num * 10)).ToString()));
	        VectorMask(temp, SharpArrays.EQ(temp, ','), '.');
	        return SharpArrays.Format(temp);
	    }
	    /// <summary>
	    /// Writes data at every position where mask is true, changing target in place.
	    /// </summary>
	    private static char VectorMask(char[] target, bool[] mask, char data)
	{
	    for(int i=0; i<mask.Length; i++)
	    {
	        if(mask[i])
	            target[i] = data;
	    }
	    return data;
	}
	    /// <summary>
	    /// Scales by 10 and rounds, to match the group's coordsize of 10× the page size.
	    /// </summary>
	    string fmt10(double num)
	    {
	        return SharpArrays.Floor(0.5 + 10 * num).ToString();
	    }
	    /// <summary>
	    /// Same as fmt1 but with two decimals: 0.256 gives "0.26".
	    /// </summary>
	    string fmt2(double num)
    {
        char[] temp = SharpArrays.Ravel(((0.01 * SharpArrays.Floor(0.5 + num * 100)).ToString()));
        VectorMask(temp, SharpArrays.EQ(temp, ','), '.');
        return SharpArrays.Format(temp);
    }
	    /// <summary>
	    /// A property name gives ` name="value"`; an empty one gives ` value`, so raw attribute
	    /// text can be passed through. Example: ("onclick", "go()") gives ` onclick="go()"`.
	    /// </summary>
	    string fmtjs(string prp, string val)
    {
        string rv;
        if (!SharpArrays.IsEmpty(prp))
        {
            val = '"' + val + '"';
            rv = ' ' + prp + '=' + val;
        }
        else
            rv = ' ' + val;
        return rv;
    }
	    /// <summary>
	    /// Each row x1 y1 x2 y2 becomes one closed two-point subpath "M x1,y1 L x2,y2 X ", all in a
	    /// single path string.
	    /// </summary>
	    string fmtpath(int[,] xym)
	    {
	        // fmtpath;def;str
	        int[] def;
	        string str = "";
	        for (int p = 1; p <= SharpArrays.Rows(xym); p++)
	        {
	            def = SharpArrays.Index(xym, p, null);
	            str += "M " + def[0] + ',' + def[1] + " L " + def[2] + ',' + def[3] + " X ";
	        }
	        return str;
	    }
	    /// <summary>
	    /// Converts points to whole pixels through _ppt, rounding half up. Example: 72 at 96/72
	    /// gives "96px".
	    /// </summary>
	    string fmtpx(double num)
	    {
	        char[] temp = SharpArrays.Ravel(SharpArrays.Floor(0.5 + num * _ppt).ToString());
	        return SharpArrays.Format(temp) + "px";
	    }
	    /// <summary>
	    /// Text with any non-space character becomes an href, split at the first ';' into URL and
	    /// target when one is present, so "p.htm;_blank" gives href="p.htm" target="_blank".
	    /// All-space text gives one space, and empty text gives an empty string.
	    /// </summary>
	    string fmtrefs(string href)
    {
        string rv;
        if (SharpArrays.OrNE(' ', SharpArrays.Ravel(href)))
        {
            if (SharpArrays.MemberOf(';', SharpArrays.Ravel(href)))
            {
                string[] aux = split(';', href);
                rv = " href=\"" + aux[0] + "\" target=\"" + aux[1] + '"';
            }
            else
                rv = " href=\"" + href + '"';
        }
        else if (!SharpArrays.IsEmpty(href))
            rv = " ";
        else
            rv = "";
        return rv;
    }
	    /// <summary>
	    /// Converts a device width to pixels with two decimals. Example: 1.2 at _ppt 96/72 gives
	    /// 1.2×133.33 = 160, then 1.6px.
	    /// </summary>
	    string fmtsw(double num)
	    {
	        char[] tmp = SharpArrays.Ravel(((0.01 * SharpArrays.Floor(0.5 + num * (100 * _ppt))).ToString()));
	        VectorMask(tmp, SharpArrays.EQ(tmp, ','), '.');
	        return SharpArrays.Format(tmp) + "px";
	    }
	    /// <summary>
	    /// Reads the list back in the order gsave pushed it, so both methods must keep the same
	    /// eleven slots. CPT, COPAQ, CROUND, SHADOW and the font settings are not saved and carry
	    /// across. Popping an empty stack throws InvalidOperationException.
	    /// </summary>
	    void grestore()
	{
	    // grestore;pm
	    ArrayList pm;
	    pm = (ArrayList)GSTATE.Pop();
	    CTM = (double[,])pm[0];
	    PATH = (string)pm[1];
	    CFCOL = (Color)pm[2];
	    CSTYLE = (int)pm[3];
	    CWIDTH = (double)pm[4];
	    CMARK = (int)pm[5];
	    CBCOL = (Color)pm[6];
	    CEFFECT = (int[])pm[7];
	    CCRISP = (bool)pm[8];
	    CFILL = (int)pm[9];
	    CSCOL = (Color)pm[10];
	}
	    /// <summary>
	    /// CTM is stored by reference; the methods here replace CTM by assignment instead of
	    /// writing into its cells.
	    /// </summary>
	    void gsave()
	    {
	        ArrayList pm = new ArrayList();
	        pm.Add(CTM);
	        pm.Add(PATH);
	        pm.Add(CFCOL);
	        pm.Add(CSTYLE);
	        pm.Add(CWIDTH);
	        pm.Add(CMARK);
	        pm.Add(CBCOL);
	        pm.Add(CEFFECT);
	        pm.Add(CCRISP);
	        pm.Add(CFILL);
	        pm.Add(CSCOL);
	        GSTATE.Push(pm);
	    }
	    /// <summary>
	    /// Draws one horizontal line per grid value, from x1 to x2 at that y. The endpoints go
	    /// through CTM, y is flipped against bbx[3], and the values are scaled by 10 and floored.
	    /// An empty grid draws nothing.
	    /// </summary>
	    void hGrid(double[] grid, double x1, double x2)
	    {
	        // hGrid;i;l;x;y
	        double[,] l;
	        string x, y;
	        int i;
	        l = SharpArrays.Join(x1, SharpArrays.Join(grid, SharpArrays.Laminate(1.5, x2, grid)));
	        i = grid.Length;
	        if (i == 0)
	            return;
	        l = SharpArrays.Reshape(SharpArrays.Join(2 * i, 2), l);
	        l = SharpArrays.SumTimes(SharpArrays.Join(l, 1), CTM);
	        MatrixAmendDown(l, null, 2, SharpArrays.Minus(bbx[3], SharpArrays.Index(l, null, 2)));
	        l = SharpArrays.Reshape(SharpArrays.Join(i, 4), SharpArrays.Index(l, null, new int[] { 1, 2 }));
	        x = " <v:polyline points=\"";
	        y = " strokecolor=" + hex(CSCOL) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" />";
	        for (int k = 1; k <= i; k++)
	        {
	            double[] def = SharpArrays.Index(l, k, null);
	            string t = SharpArrays.Format(SharpArrays.Floor(SharpArrays.Times(def, 10)));
	            cat(x + t + '"' + y);
	        }
	    }
	    /// <summary>
	    /// Overwrites 1-based column cols of every row with data, in place; elided is not read.
	    /// </summary>
	    private static double[] MatrixAmendDown(double[,] target, int[] elided, int cols, double[] data)
	{
	    int rows = SharpArrays.Rows(target);
	    for(int i=0; i<rows; i++)
	    {
	        target[i, cols - 1] = data[i];
	    }
	    return data;
	}
	    void header(int np)
	    {

	    }
	    /// <summary>
	    /// Writes the RGB part as #RRGGBB in upper case, with double quotes around it so it can
	    /// follow "=" directly. Alpha is dropped. Example: (255,128,0) gives "#FF8000".
	    /// </summary>
	    string hex(Color colour)
	    {
	        char dquote = (char)34;
	        string num = '#' + (colour.ToArgb() & 0xFFFFFF).ToString("X6");
	        return dquote + num + dquote;
	    }
	    /// <summary>
	    /// Opens a div and a v:group for one page; showpage closes both. coordsize is 10× the page
	    /// size, so child shapes use tenths of a unit. The scalable group fills its container,
	    /// while a fixed one takes the pixel size from fmtpx. An anchor is added for the first
	    /// bookmark on page pgno, and a white rectangle with a drop shadow is drawn when _showpaper
	    /// is set.
	    /// </summary>
	    void initpage(int type, string xml, int pgno)
	    {
	        string divStyle, tag, anchor;
	        string[] bookmarks;
	        if (_scalable)
	        {
	            tag = "<v:group style='antialias:false;height:100%;width:100%;' ";
	            divStyle = "position:relative;width:100%;height:100%;";
	        }
	        else
	        {
	            tag = "<v:group style='position:relative;antialias:false;height:" + fmtpx(bbx[3]) + ";width:" + fmtpx(bbx[2]) + ";' ";
	            divStyle = "position:relative;";
	        }
	        tag = tag + "coordsize=\"" + fmt10(bbx[2]) + ',' + fmt10(bbx[3]) + "\">" + lf;
	        bookmarks = SharpArrays.Compress(SharpArrays.EQ(_bkmkpg, pgno), _bkmk);
	        if (!SharpArrays.IsEmpty(bookmarks))
	            anchor = "<a name=\"" + SharpArrays.First(bookmarks) + "\"></a>";
	        else
	            anchor = "";
	        comment("Start of in-line graphic");
	        if (_showpaper)
	        {
	            cat("<div style='margin-top:" + fmtpx(12) + ';' + divStyle + "'>" + anchor + lf + tag);
	            cat(" <!-- Paper is white with a simple drop-shadow -->");
	            cat(" <v:rect style='width:" + fmt10(bbx[2]) + ";height:" + fmt10(bbx[3]) + "' fillcolor=\"white\">");
	            cat("  <v:shadow on=\"true\" offset=\"" + fmtpx(4) + ',' + fmtpx(3) + "\" color=\"#666666\" opacity=\"0.5\" />");
	            cat(" </v:rect>" + lf);
	        }
	        else
	        {
	            cat("<div style='" + divStyle + "'>" + anchor + lf + tag);
	            cat(" <!-- Paper is not edged, but must be drawn -->");
	            cat(" <v:rect style='width:" + fmt10(bbx[2]) + ";height:" + fmt10(bbx[3]) + "' stroked=\"0\" filled=\"0\" />" + lf);
	        }
	    }
	    /// <summary>
	    /// Each line gets a leading line feed. More than one line, or any ';', is written as an
	    /// inline script block; a single line without ';' is taken as a URL. Example: ["lib.js"]
	    /// gives a script element with src="lib.js".
	    /// </summary>
	    void javaprologue(string[] script)
	    {
	        // javaprologue;code;script
	        string code = SharpArrays.Enlist(JoinEach(lf, script));
	        if (1 < script.Length || SharpArrays.MemberOf(';', code))
	            cat(lf + "<script language=JavaScript>" + code + lf + "</script>" + lf);
	        else
	            cat(lf + " <script src=\"" + SharpArrays.Without(code, lf) + "\"></script>" + lf);
	    }
	    /// <summary>
	    /// Puts the same character in front of every string.
	    /// </summary>
	    private string[] JoinEach(char mylarg, string[] myrarg)
	{
	    string[] rv = new string[myrarg.Length];
	    for(int i=0; i<myrarg.Length; i++)
	    {
	        rv[i] = SharpArrays.Join(mylarg, myrarg[i]);
	    }
	    return rv;
	}
	    void lineto(double[] xy)
	    {
	        L(xy);
	    }
	    /// <summary>
	    /// Turns FindMap's recording on or off without changing the current key or point list.
	    /// </summary>
	    void logseries(bool flag)
	    {
	        loc_record = flag;
	    }
	    /// <summary>
	    /// Draws the current marker at each device point in xym, scaled per point by mscale; points
	    /// with scale 0 or less are skipped. pwid is the smallest nonzero scale, capped at 1, and
	    /// sets the stroke weight. handlers holds the per-point id strings (used as fs) and
	    /// attribute strings (used as fn) from FindMap, so each list needs one entry per point.
	    /// </summary>
	    void mark(double[,] xym, double[] mscale, object[] marker, string[][] handlers)
	{
	    // mark;boost;fin;fs;fn;narr;p;ptsize;tags;tline
	    int p, ptsize, k;
	    bool halo;
	    string[] fs, fn, texts;
	    if (SharpArrays.IsEmpty(xym))
	        return;
	    mscale = SharpArrays.Times(mscale, CTM[0, 0]);
	    double pwid = SharpArrays.MinReduce(SharpArrays.Join(SharpArrays.Without(mscale, 0), 1));
	    fs = handlers[0];
	    fn = handlers[1];
	    string tags, fin, tail = "", start = "", tline = "", mt = "", colour, halocolour, prn, aux, fonty, type;
	    double[] narr, boost, xy0, dxy, sizes, ptStyles;
	    double fontsize, rowsize, scl;
	    int[] icon;
	    double[,] parr;
	    Color fclr;
	    if (!CCRISP)
	        tail = " style='antialias:true'";
	    switch ((string)marker[0])
	    {
	        case "Vector":
	            // A 'B' anywhere in the path text gives a stroked, tinted fill; 'F' gives a solid
	            // fill with stroke off; anything else gives an outline only. Each point becomes a
	            // v:shape whose path starts with an absolute M and continues with ExecutePath's
	            // scaled relative commands.
	            if (SharpArrays.MemberOf('B', prn = (string)marker[1]))
	            {
	                start = " strokecolor=" + hex(CSCOL);
	                fin = " fillcolor=" + hex(Mix(CFCOL, 6)) + " >";
	            }
	            else
	            {
	                if (SharpArrays.MemberOf('F', prn))
	                {
	                    fin = " fillcolor=" + hex(CFCOL) + " >";
	                    start = "";
	                }
	                else
	                {
	                    start = " strokecolor=" + hex(CSCOL);
	                    fin = ">" + lf + "  <v:fill on=\"false\" />";
	                }
	            }
	            tags = " <v:shape " + " style='width:" + fmt10(bbx[2]) + ";height:" + fmt10(bbx[3]) + "' ";
	            tline = start + fin;
	            for (p = 1; p <= SharpArrays.Rows(xym); p++)
	            {
	                if (0 >= mscale[p - 1])
	                    continue;
	                aux = " M " + pfmt(SharpArrays.Index(xym, p, null));
	                aux += ExecutePath(mscale[p - 1], prn);
	                cat(tags + fn[p - 1] + fs[p - 1] + " strokeweight=\"" + fmtsw(pwid * mscale[p - 1]) + '"' + tline);
	                if (SharpArrays.IsEmpty(start))
	                    cat("  <v:stroke on=\"false\" />");
	                cat("  <v:path v=\"" + aux + "\" />");
	                cat(" </v:shape>");
	            }
	            break;
	        case "Draw":
	        case "Fill":
	            narr = (double[])marker[1];
	            halo = (bool)marker[2];
	            tail = "";
	            if (SharpArrays.IsEmpty(narr))
	                return;
	            // Markers implemented in terms of objects 
	            tags = " <v:polyline points=\"";
	            tline = tail
	            + " strokecolor=" + hex(CSCOL)
	            + " strokeweight=\"" + fmtsw(pwid) + "\" ";
	            if (SharpArrays.Match("Fill", (string)marker[0]))
	                tline = " fillcolor=" + hex(CFCOL) + tline + "/>";
	            else
	                tline += "><v:fill on=\"false\"/></v:polyline>";
	            // The offset pairs are scaled by 10, y is negated for VML's downward axis, and the
	            // points are flipped against bbx[3]. For each point, the offsets times its scale
	            // plus the point are scaled by 10 again for the polyline points attribute.
	            narr = SharpArrays.Times(10, narr);
	            parr = SharpArrays.Reverse(SharpArrays.Reshape(SharpArrays.Join(SharpArrays.Floor(0.5 * narr.Length), 2), narr));
	            MatrixAmendDown(parr, null, 2, SharpArrays.Times(SharpArrays.Index(parr, null, 2), -1));
	            narr = SharpArrays.Ravel(parr);
	            MatrixAmendDown(xym, null, 2, SharpArrays.Minus(bbx[3], SharpArrays.Index(xym, null, 2)));
	            for (p = 1; p <= SharpArrays.Rows(xym); p++)
	            {
	                if (0 >= mscale[p - 1])
	                    continue;
	                sizes = SharpArrays.Ravel(SharpArrays.Plus(SharpArrays.Times(narr, mscale[p - 1]), SharpArrays.Reshape(narr.Length, SharpArrays.Index(xym, p, null))));
	                aux = SharpArrays.Format(SharpArrays.Floor(SharpArrays.Ravel(SharpArrays.Times(10, sizes))));
	                cat(tags + aux + "\" " + fn[p - 1] + fs[p - 1] + tline);
	            }
	            break;
	        case "Invisible":
	        case "Circle":
	            ptsize = (int)marker[1];
	            halo = (bool)marker[2];
	            colour = hex(CFCOL);
	            halocolour = hex(CBCOL);
	            // Sizes 8 to 15 pick the boost 3, 0.5, 1, 1.5, 2, 2.5, 3 or 6, and the radius is
	            // 0.9 × boost × scale. Example: size 15 at scale 1 gives 5.4. Sizes 12 and 13 are
	            // rings whose stroke weight is 0.2 or 0.33 of the first radius. Size 8 is an
	            // invisible hotspot, drawn only when link attributes exist. Halo markers take the
	            // background colour as their stroke.
	            boost = new double[] { 3, 0.5, 1, 1.5, 2, 2.5, 3, 6 };
	            narr = SharpArrays.Times(mscale, 0.9 * boost[ptsize - 7 - 1]);
	            tags = " <v:oval style='antialias:true;";
	            if (ptsize == 12)
	            {
	                fin = " strokecolor=" + colour + " strokeweight=\"" + fmtsw(0.2 * SharpArrays.First(narr)) + "\" />";
	            }
	            else
	            {
	                if (ptsize == 13)
	                    fin = " strokecolor=" + colour + " strokeweight=\"" + fmtsw(0.33 * SharpArrays.First(narr)) + "\" />";
	                else
	                {
	                    if (ptsize == 8)
	                    {
	                        if (!SharpArrays.IsEmpty(fn))
	                        {
	                            tags = " <v:oval style='";
	                            fin = " stroked=\"0\" filled=\"0\" />";
	                        }
	                        else
	                            return;
	                    }
	                    else if (halo)
	                        fin = " fillcolor=" + colour + " strokecolor=" + halocolour + " />";
	                    else
	                        fin = " fillcolor=" + colour + " strokecolor=" + colour + " />";
	                }
	            }
	            // Each marker is drawn with an imaginary bounding box drawn around it.
	            for (p = 1; p <= SharpArrays.Rows(xym); p++)
	            {
	                if (0 >= mscale[p - 1])
	                    continue;
	                // xym is not flipped in this case; css flips it. The box is (y−r, x−r, 2r,
	                // 2r).
	                xy0 = SharpArrays.Minus(SharpArrays.Index(xym, p, new int[] { 2, 1 }), narr[p - 1]);
	                dxy = SharpArrays.Join(xy0, SharpArrays.Times(narr[p - 1], new int[] { 2, 2 }));
	                // Sizes 14 and 15 get an optional halo oval one unit larger on each side, then
	                // an oval with a radial gradient fill.
	                if (ptsize > 13)
	                {
	                    if (halo)
	                    {
	                        cat(tags + css(10, SharpArrays.Plus(dxy, new int[] { -1, -1, 2, 2 })) + "' fillcolor=" + halocolour + " strokecolor=" + halocolour + " />");
	                    }
	                    cat(tags + css(10, dxy) + '\'' + fn[p - 1] + fs[p - 1] + fin + " >");
	                    type = " type=gradientradial focusposition=\"0.27,0.27\" focussize=\"0.15,0.15\" method=sigma";
	                    cat("  <v:fill " + type + " />");
	                    cat(" </v:oval>");
	                }
	                else
	                    cat(tags + css(10, dxy) + '\'' + fn[p - 1] + fs[p - 1] + fin);
	            }
	            break;
	        case "Text":
	            fclr = CFCOL;
	            mt = (string)marker[1];
	            fonty = (string)marker[2];
	            fontsize = (double)marker[3];
	            // Points are grouped by their distinct scales, and each group gets its own font
	            // size, floor(fontsize × scale) pt. Each label is a centred paragraph 4 rows wide
	            // and 1 row high, shifted left by 2 rows so it centres on the point, and nudged up
	            // by a tenth of a row.
	            rowsize = currsize * _ff;
	            ptStyles = SharpArrays.Nub(SharpArrays.Without(mscale, 0));
	            for (k = 0; k < ptStyles.Length; k++)
	            {
	                scl = ptStyles[k];
	                currfont = "font-family:\"" + fonty + "\"; ";
	                currfont = currfont + "font-size:" + SharpArrays.Floor(fontsize * scl).ToString() + "pt; ";
	                currfont = currfont + "color:" + hex(fclr) + ';';
	                parr = SharpArrays.CompressFirst(SharpArrays.EQ(scl, mscale), xym);
	                texts = SharpArrays.Compress(SharpArrays.EQ(scl, mscale), fn);
	                MatrixAmendDown(parr, null, 2, SharpArrays.Plus(SharpArrays.Index(parr, null, 2), 0.1 * (rowsize * scl)));
	                MatrixAmendDown(parr, null, 1, SharpArrays.Minus(SharpArrays.Index(parr, null, 1), rowsize * (scl * 2)));
	                sizes = SharpArrays.Times(rowsize, SharpArrays.Times(scl, new int[] { 1, 4 }));
	                for (int ptrow = 1; ptrow <= SharpArrays.Rows(parr); ptrow++)
	                {
	                    tags = " <p style='text-align:center; ";
	                    tags = tags + css(1, SharpArrays.Join(SharpArrays.Index(parr, ptrow, new int[] { 2, 1 }), sizes)) + currfont + '\'' + texts[ptrow - 1] + '>' + mt + "</p>";
	                    cat(tags);
	                }
	            }
	            break;
	        case "Icon":
	            aux = (string)marker[1];
	            icon = (int[])marker[2];
	            // Icon sizes are in pixels and are converted to points (×72/96), then centred on
	            // the point and scaled by its mscale.
	            sizes = SharpArrays.Times(icon, SharpArrays.Divide(72, 96));
	            tags = " <v:image style=";
	            tline = " src=\"" + aux + " \" />";
	            for (p = 1; p <= SharpArrays.Rows(xym); p++)
	            {
	                xy0 = SharpArrays.Minus(SharpArrays.Index(xym, p, null), SharpArrays.Times(0.5, SharpArrays.Index(sizes, new int[] { 2, 1 })));
	                cat(tags + '\'' + css(10, SharpArrays.Join(SharpArrays.Index(xy0, new int[] { 2, 1 }), SharpArrays.Times(sizes, mscale[p - 1]))) + '\'' + fn[p - 1] + tline);
	            }
	            break;
	        default:
	            // Any marker kind not handled above throws ArgumentException.
	            throw new ArgumentException("**** invalid marker type ****");
	    }
	}
	    /// <summary>
	    /// Returns (currsize, width), where width is currsize times the sum of per-character widths
	    /// in thousandths. currfd must already be set by settext: slot 3 selects the psb metrics
	    /// and slot 4 the _metrics row. In the _metrics branch a character missing from the charset
	    /// indexes one past it and gets the appended 1000, a full em. Example: currsize 10 with
	    /// widths 500 and 600 gives (10, 11).
	    /// </summary>
	    double[] measure(string txt)
	    {
	        // measure;charset;fontmx;mfid;widths
	        int fontmx, mfid;
	        int[] widths;
	        string charset;
	        _ = (char[])currfd[0];
	        _ = (bool)currfd[1];
	        _ = (bool)currfd[2];
	        fontmx = (int)currfd[3];
	        mfid = (int)currfd[4];
	        charset = psb.GetCharset();
	        if (fontmx > 0)
	            widths = psb.GetMetrics(fontmx);
	        else
	        {
	            widths = _metrics[SharpArrays.IndexOf(_mfids, mfid) - 1];
	            widths = SharpArrays.Join(widths, 1000);
	        }
	        return SharpArrays.Times(currsize, SharpArrays.Join(1, SharpArrays.SumTimes(0.001, SharpArrays.Index(widths, SharpArrays.IndexOf(charset, txt)))));
	    }
	    /// <summary>
	    /// Only logs the request together with the vector text.
	    /// </summary>
	    void metafile(string VEC)
	    {
	        object[] stuffs = { "metafile", VEC };
	        Log(SharpArrays.Format(stuffs));
	    }
		private string _include="";
	    void moveto(double[] xy)
	    {
	        M(xy);
	    }
		/// <summary>
		/// Stack of eleven-slot ArrayLists pushed by gsave and popped by grestore; showpage empties
		/// it.
		/// </summary>
		private Stack GSTATE;
		private int[] _dashid;
		private int[] _markid;
		private int[] CEFFECT;
		private bool CCRISP;
		private bool CROUND;
		/// <summary>
		/// Fill pattern: 0 none, 1 to 7 tints, 8 background colour, 15 solid, anything else through
		/// UseTile. setpattern raises negatives to 0.
		/// </summary>
		private int CFILL;
		private int CMARK;
		/// <summary>
		/// Line style: 1 solid, 2 to 5 built-in dashes, 0 and 6 draw no stroke in stroke and pT,
		/// and higher values are looked up in _dashid.
		/// </summary>
		private int CSTYLE;
		private double COPAQ;
		private double[] CPT;
		/// <summary>
		/// Stroke width in device units: setlinewidth multiplies by the CTM scale when it is
		/// called, so later transforms leave it unchanged.
		/// </summary>
		private double CWIDTH;
		/// <summary>
		/// 3×3 transform for row vectors: a point is written (x, y, 1) and multiplied on the left
		/// of CTM, so translation sits in the bottom row. New transforms are multiplied in front,
		/// which means they act before the existing ones.
		/// </summary>
		private double[,] CTM;
		private double[] SHADOW;
		private bool _scalable;
		private double _ppt;
		private int[][] _hintrc, _hrefrc, _jsrc, _tiprc;
		private string[] _fontps;
		private string currfont;
		/// <summary>
		/// Pending VML path text in device units, built by M, L, C, pL and closepath, and emptied
		/// by newpath, stroke and shade.
		/// </summary>
		private string PATH;
		/// <summary>
		/// CFCOL is the fill and text colour, CBCOL the background used by pattern 8 and text
		/// boxes, and CSCOL the stroke colour.
		/// </summary>
		private Color CFCOL, CBCOL, CSCOL;
		private string title;
		private string _backend;
		private string[] _hintkey;
		private string[] _hrefkey;
		private string[] _jskey;
		private string[] _tipkey;
		private int[] _mfids;
		private string[] _subset;
		private int[] _fid;
		private int[] _fminx;
		private string[] _fontname;
		private int[] _fontstyle;
		private int[] _fontdecor;
		private double[][] _dashdef;
		private int[] _tileid;
		private string[] _tileurl;
		private string[] _markdef;
		private int[] _nibid;
		private string[] _nibdef;
		private string[] _bkmk;
		private string[] _bkmkxyz;
		private string[][] _hint;
		private string[][] _href;
		private string[][] _jsprp;
		private string[][] _jsval;
		private string[][] _tip;
		private int[][] _metrics;
		private int[] _bkmklvl, _bkmkpg;
		private bool[] _bkmkopen;
		private Brush[] _tilebrush;
		private Image[] _markimage;
		private Pen[] _dashpen;
		/// <summary>
		/// Point numbers still waiting for FindMap in the current series; each call takes its batch
		/// from the front.
		/// </summary>
		private int[] loc_inx;
		private bool loc_record;
		private string loc_key;
		private string loc_jid;
		/// <summary>
		/// Per-element attributes and script actions set by multibox or understone; FindMap and
		/// ptxt use them once and then clear them.
		/// </summary>
		private string[] loc_action, loc_attribs;
		/// <summary>
		/// bbx[2] and bbx[3] are the page width and height; they set the group's coordsize and are
		/// used to flip y.
		/// </summary>
		private double[] bbx;
		private double currsize, _htmwidth;
		private bool _showpaper;
		/// <summary>
		/// currfd is set by settext as font name (char[]), italic, bold, metric index and font id;
		/// measure and the text methods read these slots.
		/// </summary>
		private object[] currfd, currmarker;
	    /// <summary>
	    /// For objtype 2 this prepares the next element: loc_jid becomes its id, tips
	    /// (hex-escaped), hints and links for the key are added to loc_attribs, and each script
	    /// property with a value becomes one entry of loc_action. Every other objtype only clears
	    /// the pending values. Each table adds to loc_attribs, so tip, hint and link can all apply
	    /// together.
	    /// </summary>
	    void multibox(string key, int objtype, double[,] bbox)
	{
	    // multibox;ky;ptnum;rows;t;tg_num;tip
	    int ptnum;
	    int[] rows;
	    string ky, tg_num;
	    string[] t, tip;
	    loc_jid = "";
	    ClearActions();
	    int tempPos = SharpArrays.IndexOf(key, '~');
	    tg_num = SharpArrays.Take(tempPos - 1, key);
	    ky = SharpArrays.Drop(tempPos, key);
	    switch (objtype)
	    {
	        case 2:
	            if (SharpArrays.Match("chart", SharpArrays.Take(5, tg_num)))
	                loc_jid = ky;
	            else
	                loc_jid = tg_num + '_' + ky;
	            if (SharpArrays.First(SharpArrays.MemberOf(new string[] { key }, _tipkey)))
	            {
	                ptnum = SharpArrays.First(SharpArrays.IndexOf(_tipkey, new string[] { key }));
	                tip = _tip[ptnum - 1];
	                loc_attribs = SharpArrays.Join(loc_attribs, JoinEach(new string[] { " title=\"" }, JoinEach(ToHexEach(tip), '"')));
	            }
	            if (SharpArrays.First(SharpArrays.MemberOf(new string[] { key }, _hintkey)))
	            {
	                ptnum = SharpArrays.First(SharpArrays.IndexOf(_hintkey, new string[] { key }));
	                t = _hint[ptnum - 1];
	                loc_attribs = SharpArrays.Join(loc_attribs, JoinEach(new string[] { " onMouseOver=\"status='" }, JoinEach(t, new string[] { "';\" onMouseOut=\"status='';\"" })));
	            }
	            if (SharpArrays.First(SharpArrays.MemberOf(new string[] { key }, _hrefkey)))
	            {
	                ptnum = SharpArrays.First(SharpArrays.IndexOf(_hrefkey, new string[] { key }));
	                t = _href[ptnum - 1];
	                loc_attribs = SharpArrays.Join(loc_attribs, fmtrefsEach(t));
	            }
	            if (SharpArrays.First(SharpArrays.MemberOf(new string[] { key }, _jskey)))
	            {
	                ptnum = SharpArrays.First(SharpArrays.IndexOf(_jskey, new string[] { key }));
	                rows = _jsrc[ptnum - 1];
	                t = _jsprp[ptnum - 1];
	                tip = _jsval[ptnum - 1];
	                if (!SharpArrays.IsEmpty(rows))
	                {
	                    loc_action = SharpArrays.Reshape(t.Length, new string[] { "" });
	                    for (int i = 1; i <= t.Length; i++)
	    {
	                        if (!SharpArrays.IsEmpty(tip[i - 1]))
	                        {
	                            if (!SharpArrays.IsEmpty(t[i - 1]))
	                                loc_action[i - 1] = loc_action[i - 1] + lf + SharpArrays.Join(SharpArrays.Reshape(5, ' '), t[i - 1] + "=\"" + tip[i - 1] + '"');
	                            else
	                                loc_action[i - 1] = loc_action[i - 1] + lf + SharpArrays.Join(SharpArrays.Reshape(5, ' '), tip[i - 1]);
	                        }
	                    }
	                }
	            }
	            break;
	        default:
	            break;
	    }
	}
	    /// <summary>
	    /// Runs ToHex on each string and keeps the order.
	    /// </summary>
	    string[] ToHexEach(string[] myrarg)
	{
	    string[] rv = new string[myrarg.Length];
	    for(int i=0; i<myrarg.Length; i++)
	    {
	        rv[i] = ToHex(myrarg[i]);
	    }
	    return rv;
	}
	    /// <summary>
	    /// Joins each left string with the matching right array, reusing the shorter side in a
	    /// cycle; an empty side gives an empty result.
	    /// </summary>
	    private string[][] JoinEach(string[] mylarg, string[][] myrarg)
	{
	    int mll = mylarg.Length;
	    int mrl = myrarg.Length;
	    if(mll == 0 || mrl == 0)
	        return new string[][]{};
	    int mm = mll > mrl ? mll : mrl;
	    string[][] rv = new string[mm][];
	    for(int i=0; i<mm; i++)
	    {
	        rv[i] = SharpArrays.Join(mylarg[i % mll], myrarg[i % mrl]);
	    }
	    return rv;
	}
	    string nbsp(string tv)
	    {
	        // Only leading spaces are replaced, because HTML collapses them. For example, "  ab"
	        // becomes "&#160;&#160;ab".
	        int count = SharpArrays.PlusReduce(SharpArrays.AndScan(SharpArrays.EQ(' ', SharpArrays.Ravel(tv))));
	        if (count > 0)
	            tv = SharpArrays.Format(SharpArrays.Join(SharpArrays.Reshape(6 * count, SharpArrays.Ravel("&#160;")), SharpArrays.Drop(count, SharpArrays.Ravel(tv))));
	        return tv;
	    }
	    void newpath()
	    {
	        // Throws away the pending path; drawing methods call it after they emit a path.
	        PATH = "";
	    }
	    /// <summary>
	    /// Draws one rectangle per row x1 y1 x2 y2. Corners are transformed and reordered to (y,
	    /// x), so each row gives a top-left corner and a height and width. Only bars with both
	    /// height and width above zero are written. FindMap gives each bar its id and attributes,
	    /// and MakeFill gives all bars the same fill. An empty list writes nothing.
	    /// </summary>
	    void pB(double[,] xyxy)
	    {
	        // pB;f;items;m;n;n1;p
	        int np;
	        double[] items, n1;
	        string f, m, n;
	        string[] mapto, key;
	        int p;
	        np = SharpArrays.Rows(xyxy);
	        if (0 == np)
	            return;
	        xyxy = SharpArrays.Reshape(SharpArrays.Join(2 * np, 2), xyxy);
	        xyxy = SharpArrays.SumTimes(SharpArrays.Join(xyxy, 1), CTM);
	        xyxy = SharpArrays.Reshape(SharpArrays.Join(np, 4), SharpArrays.Index(xyxy, null, new int[] { 2, 1 }));
	        f = " <v:rect";
	        if (0 == CWIDTH)
	            m = " stroked=\"0\" />";
	        else
	            m = " strokeweight=\"" + fmtsw(CWIDTH) + "\" />";
	        n = MakeFill(" </v:rect>", m);
	        mapto = new string[] { };
	        key = new string[] { };
	        FindMap(np, ref mapto, ref key);
	        for (p = 1; p <= np; p++)
	        {
	            items = SharpArrays.Index(xyxy, p, new int[] { 1, 2 });
	            n1 = SharpArrays.Minus(SharpArrays.Index(xyxy, p, new int[] { 3, 4 }), items);
	            if (SharpArrays.AndReduce(SharpArrays.LT(0, n1)))
	                cat(f + mapto[p - 1] + " style='" + css(10, SharpArrays.Join(items, n1)) + '\'' + key[p - 1] + n);
	        }
	        cat("");
	    }
	    /// <summary>
	    /// Adds a polyline to PATH. A single point adds nothing. Up to 5000 points become one M
	    /// followed by one L with all the rest. Longer lists are cut into parts of one M and up to
	    /// 4000 L points, separated by '⋄' for doPath. Example: 9000 points give parts of 4001,
	    /// 4001 and 998 points.
	    /// </summary>
	    void pL(double[,] xy)
	    {
	        // pL;led
	        int led;
	        xy = SharpArrays.Index(SharpArrays.SumTimes(SharpArrays.Join(xy, 1), CTM), null, new int[] { 1, 2 });
	        xy = Limit(xy);
	        if (5000 < (led = SharpArrays.Rows(xy)))
	        {
	            while (0 < SharpArrays.Rows(xy))
	            {
	                PATH = PATH + " M " + pfmt(SharpArrays.Index(xy, 1, null));
	                xy = SharpArrays.Drop(1, xy, 1);
	                PATH = PATH + " L " + pfmt(SharpArrays.Ravel(SharpArrays.Take(SharpArrays.Min(4000, SharpArrays.Rows(xy)), xy, 1)));
	                xy = SharpArrays.Drop(4000, xy, 1);
	                if (SharpArrays.Rows(xy) != 0)
	                    PATH += " ⋄ ";
	            }
	        }
	        else if (1 < led)
	        {
	            PATH = PATH + " M " + pfmt(SharpArrays.Index(xy, 1, null));
	            PATH = PATH + " L " + pfmt(SharpArrays.Ravel(SharpArrays.Drop(1, xy, 1)));
	        }
	    }
	    /// <summary>
	    /// Each row is scale, x, y. The points go through CTM and are clamped, FindMap gives each
	    /// one its handlers, and mark draws the current marker. CMARK 0 draws nothing.
	    /// </summary>
	    void pM(double[,] sxy)
	    {
	        // pM;mapto;xy
	        double[,] xym;
	        string[] mapto, key;
	        string[][] hk;
	        if (CMARK == 0)
	            return;
	        double[] mscale = SharpArrays.Index(sxy, null, 1);
	        xym = SharpArrays.Index(SharpArrays.SumTimes(SharpArrays.Join(xym = SharpArrays.Index(sxy, null, new int[] { 2, 3 }), 1), CTM), null, new int[] { 1, 2 });
	        xym = Limit(xym);
	        mapto = new string[] { };
	        key = new string[] { };
	        FindMap(SharpArrays.Rows(xym), ref mapto, ref key);
	        hk = new[] { mapto, key };
	        mark(xym, mscale, currmarker, hk);
	    }
	    /// <summary>
	    /// Draws one segment per row x1 y1 x2 y2, in device units with y flipped. In crisp mode all
	    /// segments go into one v:shape path built by fmtpath. Otherwise each segment is its own
	    /// antialiased polyline, with the dash and join children inside when there are any. Styles
	    /// 0 and 6, or no rows, draw nothing.
	    /// </summary>
	    void pT(double[,] xyxy)
	    {
	        // pT;eff;m_int;np;tiled;tiles
	        int m_int;
	        string eff, tiled, tiles;
	        string polyline;
	        int np = SharpArrays.Rows(xyxy);
	        if (SharpArrays.MemberOf(CSTYLE, new int[] { 0, 6 }) || np == 0)
	            return;
	        xyxy = SharpArrays.Reshape(SharpArrays.Join(np * 2, 2), xyxy);
	        xyxy = SharpArrays.SumTimes(SharpArrays.Join(xyxy, 1), CTM);
	        xyxy = Limit(SharpArrays.Index(xyxy, null, new int[] { 1, 2 }));
	        MatrixAmendDown(xyxy, null, 2, SharpArrays.Minus(bbx[3], SharpArrays.Index(xyxy, null, 2)));
	        xyxy = SharpArrays.Reshape(SharpArrays.Join(np, 4), xyxy);
	        tiled = " <v:shape style='width:" + fmt10(bbx[2]) + "; height:" + fmt10(bbx[3]) + "' strokeweight=\"" + fmtsw(CWIDTH) + '"';
	        // Black is not written as the stroke colour in the crisp shape.
	        if (CSCOL != Color.Black)
	            tiled = tiled + " strokecolor=" + hex(CSCOL);
	        tiled = tiled + " >" + lf;
	        eff = "";
	        int xn = CSTYLE;
	        switch (xn)
	        {
	            case 2:
	                eff = "  <v:stroke dashstyle=\"longdash\" />" + lf;
	                break;
	            case 3:
	                eff = "  <v:stroke dashstyle=\"dot\" />" + lf;
	                break;
	            case 4:
	                eff = "  <v:stroke dashstyle=\"dashdot\" />" + lf;
	                break;
	            case 5:
	                eff = "  <v:stroke dashstyle=\"longdashdot\" />" + lf;
	                break;
	            case 1:
	                break;
	        }
	        if (!CROUND)
	            eff = eff + "  <v:stroke joinstyle=\"miter\" endcap=\"flat\" />" + lf;
	        tiled = tiled + eff + "  <v:path v=\"";
	        if (CCRISP)
	        {
	            string path = fmtpath(SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, xyxy))));
	            cat(tiled + path + " E\" />" + lf + " </v:shape>" + lf);
	            return;
	        }
	        tiles = " style='antialias:true'" + " strokecolor=" + hex(CSCOL) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" ";
	        tiled = " <v:polyline points=\"";
	        for (m_int = 1; m_int <= SharpArrays.Rows(xyxy); m_int++)
	        {
	            polyline = tiled + SharpArrays.Format(SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, SharpArrays.Index(xyxy, m_int, null))))) + '"' + tiles;
	            if (!SharpArrays.IsEmpty(eff))
	                cat(polyline + '>' + lf + eff + " </v:polyline>");
	            else
	                cat(polyline + "/>");
	        }
	    }
	    /// <summary>
	    /// Each row holds four corners, eight numbers. Reshaping them to five points reuses the
	    /// first corner as the fifth, which closes the outline. Example: (0,0, 1,0, 1,1, 0,1) gives
	    /// the points 0,0 1,0 1,1 0,1 0,0. The fill follows CFILL in the same way as MakeFill and
	    /// is shared by every tile.
	    /// </summary>
	    void pTile(double[,] mat)
	    {
	        // pTile;item;np;pline
	        int np;
	        double[,] pline;
	        int item;
	        string style, tiled, tiles;
	        Color obkC;
	        np = SharpArrays.Rows(mat);
	        mat = SharpArrays.Reshape(SharpArrays.Join(4 * np, 2), mat);
	        mat = SharpArrays.SumTimes(SharpArrays.Join(mat, 1), CTM);
	        mat = SharpArrays.Index(mat, null, new int[] { 1, 2 });
	        mat = SharpArrays.Reshape(SharpArrays.Join(np, 8), mat);
	        tiled = " <v:polyline style='antialias:true' points=\"";
	        switch (CFILL)
	        {
	            case 0:
	                tiles = "strokecolor=" + hex(CSCOL) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" >" + lf;
	                tiles = tiles + "  <v:fill on=\"false\" /> " + lf;
	                tiles += " </v:polyline>";
	                break;
	            case 8:
	                obkC = CBCOL;
	                if (0 == CWIDTH)
	                {
	                    tiles = " fillcolor=" + hex(obkC) + " >" + lf;
	                    tiles = tiles + "  <v:stroke on=\"false\" /> " + lf;
	                    tiles += " </v:polyline>";
	                }
	                else
	                {
	                    tiles = "strokecolor=" + hex(CFCOL) + " fillcolor=" + hex(obkC) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" />";
	                }
	                break;
	            case 1:
	            case 2:
	            case 3:
	            case 4:
	            case 5:
	            case 6:
	            case 7:
	                obkC = Mix(CFCOL, CFILL);
	                tiles = "strokecolor=" + hex(CSCOL) + " fillcolor=" + hex(obkC) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" />";
	                break;
	            case 15:
	                tiles = "strokecolor=" + hex(CSCOL) + " fillcolor=" + hex(CFCOL) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" />";
	                break;
	            default:
	                tiles = "strokecolor=" + hex(CSCOL);
	                tiles += UseTile(CFCOL, CFILL, CWIDTH, " </v:polyline>");
	                break;
	        }
	        for (item = 1; item <= np; item++)
	        {
	            pline = SharpArrays.Reshape(new int[] { 5, 2 }, SharpArrays.Index(mat, item, null));
	            MatrixAmendDown(pline, null, 2, SharpArrays.Minus(bbx[3], SharpArrays.Index(pline, null, 2)));
	            style = SharpArrays.Format(SharpArrays.Floor(SharpArrays.Ravel(SharpArrays.Times(10, pline))));
	            cat(tiled + style + "\" " + tiles);
	        }
	        cat("");
	    }
	    /// <summary>
	    /// Every second value is a y and is replaced by bbx[3] − y; then all values are scaled by
	    /// 10 and rounded. vec is changed in place, so callers pass freshly built arrays. Example
	    /// with bbx[3] = 300: (50,100) gives 500 2000.
	    /// </summary>
	    string pfmt(double[] vec)
	    {
	        bool[] isy = SharpArrays.EQ(1, SharpArrays.Reshape(vec.Length, new int[] { 0, 1 }));
	        VectorMask(vec, isy, SharpArrays.Minus(bbx[3], SharpArrays.Compress(isy, vec)));
	        return SharpArrays.Format(SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, vec))));
	    }
	    /// <summary>
	    /// Fills the masked positions from data in order, one data item per true flag.
	    /// </summary>
	    private static double[] VectorMask(double[] target, bool[] mask, double[] data)
	{
	    int j = 0;
	    for(int i=0; i<mask.Length; i++)
	    {
	        if(mask[i])
	            target[i] = data[j++];
	    }
	    return data;
	}
	    /// <summary>
	    /// Same as pfmt but for offsets: y is only negated, because a displacement changes sign
	    /// rather than being flipped against the page.
	    /// </summary>
	    string prfmt(double[] vec)
	    {
	        bool[] isy = SharpArrays.EQ(1, SharpArrays.Reshape(vec.Length, new int[] { 0, 1 }));
	        VectorMask(vec, isy, SharpArrays.Negate(SharpArrays.Compress(isy, vec)));
	        return SharpArrays.Format(SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, vec))));
	    }
	    /// <summary>
	    /// Writes one paragraph at CPT and advances CPT by width × (1 − align), so left-aligned
	    /// pieces follow one another. The flags are decoded low bit first: bit 0 adds a background
	    /// box with a padding space, bit 2 underlines and bit 3 strikes through. Example: flags 5
	    /// gives background plus underline. The box height is currsize × _ff, and its width is the
	    /// measured width, times 1.4 when there is no background.
	    /// </summary>
	    void pshow(string txt, double align, int flags, double fs)
	    {
	        // pshow;box;e;frac;linid;m;orig;tgle;width;x;y
	        double frac, width;
	        int orig;
	        string e, m;
	        double[] x, linid, y;
	        double[,] box;
	        bool[] tgle = SharpArrays.EQ(1, SharpArrays.Reverse(SharpArrays.Encode(SharpArrays.Reshape(8, 2), flags)));
	        if (tgle[0])
	        {
	            frac = 1;
	            if (align == 0)
	                txt = ' ' + txt;
	            else if (align == 1)
	                txt += ' ';
	        }
	        else
	        {
	            frac = 1.4;
	        }
	        width = measure(txt)[1];
	        x = (double[])CPT.Clone();
	        box = SharpArrays.Reshape(new int[] { 2, 2 }, SharpArrays.Join(x, SharpArrays.Plus(x, SharpArrays.Join(frac * width, currsize * _ff))));
	        CPT[0] = CPT[0] + width * (1 - align);
	        box = SharpArrays.Take(2, SharpArrays.SumTimes(SharpArrays.Join(box, 1), CTM), 2);
	        linid = SharpArrays.Minus(SharpArrays.Index(box, 2, null), SharpArrays.Index(box, 1, null));
	        x = SharpArrays.Index(box, 1, null);
	        // Centred text moves left by half the box width and right-aligned text by all of it.
	        // Left text gets its leading spaces kept as non-breaking ones.
	        if (align == 0)
	        {
	            txt = nbsp(txt);
	            e = " text-align=left; ";
	        }
	        else if (align == .5)
	        {
	            e = " text-align=center; ";
	            x[0] = x[0] - 0.5 * linid[0];
	        }
	        else
	        {
	            if (tgle[0])
	                txt = SharpArrays.Format(SharpArrays.Drop(-1, SharpArrays.Ravel(txt))) + "&#160;";
	            x[0] = x[0] - linid[0];
	            e = " text-align=right; ";
	        }

	        orig = 2;
	        y = SharpArrays.Join(SharpArrays.Index(x, new int[] { 2, 1 }), SharpArrays.Index(linid, new int[] { 2, 1 }));
	        if (tgle[0])
	            m = " background-color:" + hex(CBCOL) + ';';
	        else
	            m = "";
	        // y is (top, left, height, width) here, so slot 1 is the left edge; it moves 2 units
	        // right.
	        y[1] = y[1] + orig;
	        if (tgle[2])
	            txt = "<u>" + txt + "</u>";
	        if (tgle[3])
	            txt = "<strike>" + txt + "</strike>";
	        m = " <p style='" + css(1, y) + currfont + e + m + "'>";
	        cat(m + ToHex(txt) + "</p>");
	    }
	    /// <summary>
	    /// Writes several labels, one per row of xym, in one div. Scalable output hands each label
	    /// to show3D at its point instead, and overwrites CPT for each one. Nothing is written when
	    /// there are no rows or all the text is spaces. frac widens each box to 1.5× the text
	    /// width, or 1.1× when flag bit 0 adds a background.
	    /// </summary>
	    void ptxt(string[] txt, double[,] xym, double align, int flags, double fs)
	    {
	        if (SharpArrays.Rows(xym) == 0 || SharpArrays.AndEQ(' ', SharpArrays.Ravel(SharpArrays.Enlist(txt))))
	            return;
	        bool[] tgle;
	        int x;
	        double frac;
	        double[] narr, xoffset;
	        string odi, tftw, arr, aux, pfx6, typo, tiled, eff, tag, tox;
	        string[] m;
	        int i;
	        if (_scalable)
	        {
	            // Scalable display needs to call show3D
	            for (i = 1; i <= txt.Length; i++)
	            {
	                CPT = SharpArrays.Index(xym, i, null);
	                show3D(txt[i - 1], 0, align, 0, fs);
	            }
	            return;
	        }
	        xym = Limit(SharpArrays.Drop(-1, SharpArrays.SumTimes(SharpArrays.Join(xym, 1), CTM), 2));
	        tgle = SharpArrays.EQ(1, SharpArrays.Reverse(SharpArrays.Encode(SharpArrays.Reshape(8, 2), flags)));
	    frac = new double[]{1.5, 1.1}[(1 + (tgle[0] ? 1 : 0)) - 1];
	        if (align == 0)
	            arr = "text-align:left;";
	        else if (align == 0.5)
	            arr = "text-align:center;";
	        else
	            arr = "text-align:right;";
	        MatrixAmendDown(xym, null, 1, SharpArrays.Plus(SharpArrays.Index(xym, null, 1), 2));
	        MatrixAmendDown(xym, null, 2, SharpArrays.Plus(SharpArrays.Index(xym, null, 2), 1));
	        tiled = " <p ";
	        if (!SharpArrays.IsEmpty(loc_jid))
	        {
	            tiled = tiled + "id=\"" + loc_jid + "\" ";
	            loc_jid = "";
	        }
	        eff = "";
	        tftw = "";
	        UseEffect(CEFFECT, ref eff, ref tftw);
	        tiled = tiled + "style=";
	        if (tgle[0])
	            pfx6 = " background-color:" + hex(CBCOL) + ';';
	        else
	            pfx6 = "";
	        tag = "";
	        m = SharpArrays.Reshape(0, new string[] { "" });
	        // One action goes on the div. As many actions as labels gives one per label. Fewer
	        // actions than labels puts all of them on every label. More actions gives label i the
	        // entries i, i+n, i+2n and so on, floor(count/n) of them. Example: 6 actions and 3
	        // labels give label 1 the actions 1 and 4.
	        if (!SharpArrays.IsEmpty(loc_action))
	        {
	            if (1 == loc_action.Length)
	                tag = loc_action[0];
	            else if (txt.Length == loc_action.Length)
	            {
	                m = (string[])loc_action.Clone();
	            }
	            else if (txt.Length > loc_action.Length)
	                m = SharpArrays.Reshape(txt.Length, new string[] { SharpArrays.Enlist(loc_action) });
	            else
	            {
	                m = SharpArrays.Reshape(txt.Length, new string[] { "" });
	                x = SharpArrays.Floor(SharpArrays.Divide(loc_action.Length, txt.Length));
	                for (i = 1; i <= m.Length; i++)
	                    m[i - 1] = SharpArrays.Enlist(SharpArrays.Index(loc_action, SharpArrays.Plus(i, SharpArrays.Times(txt.Length, SharpArrays.Minus(SharpArrays.Range(x), 1)))));
	            }
	        }
	        // Pending attributes replace any single action on the div tag.
	        if (!SharpArrays.IsEmpty(loc_attribs))
	            tag = SharpArrays.Enlist(loc_attribs);
	        ClearActions();
	        cat(" <div style='" + currfont + arr + '\'' + tag + " >");
	        for (i = 1; i <= txt.Length; i++)
	        {
	            typo = nbsp(txt[i - 1]);
	            odi = ToHex(typo);
	            // The box is frac × measured width by _ff × currsize, scaled by the CTM x scale;
	            // it moves left by align times its width and is then reordered to top, left,
	            // height, width for css.
	            narr = SharpArrays.Times(CTM[0, 0], SharpArrays.Join(frac * measure(typo)[1], _ff * currsize));
	            xoffset = SharpArrays.Minus(SharpArrays.Index(xym, i, null), SharpArrays.Times(narr, SharpArrays.Join(align, 0)));
	            xoffset = SharpArrays.Join(SharpArrays.Index(xoffset, new int[] { 2, 1 }), SharpArrays.Index(narr, new int[] { 2, 1 }));
	            if (tgle[2])
	                odi = "<u>" + odi + "</u>";
	            if (tgle[3])
	                odi = "<strike>" + odi + "</strike>";
	            if (!SharpArrays.IsEmpty(m))
	                aux = eff + m[i - 1];
	            else
	                aux = eff;
	            tox = ' ' + tiled + '\'' + css(1, xoffset) + pfx6 + "' " + aux + '>' + odi + "</p>";
	            cat(tox);
	        }
	        cat(" </div>" + lf);
	        loc_action = new string[] { };
	    }
	    /// <summary>
	    /// The offset is added in user space to CPT, and the new absolute point is transformed and
	    /// written as a lineto.
	    /// </summary>
	    void rL(double[] xy)
	    {
	        CPT = SharpArrays.Plus(CPT, xy);
	        PATH = PATH + " L " + pfmt(SharpArrays.Take(2, SharpArrays.SumTimes(SharpArrays.Join(CPT, 1), CTM)));
	    }
	    /// <summary>
	    /// Relative moveto; works the same way as rL but writes M.
	    /// </summary>
	    void rM(double[] xy)
	    {
	        CPT = SharpArrays.Plus(CPT, xy);
	        PATH = PATH + " M " + pfmt(SharpArrays.Take(2, SharpArrays.SumTimes(SharpArrays.Join(CPT, 1), CTM)));
	    }
	    void rlineto(double[] xy)
	    {
	        rL(xy);
	    }
	    /// <summary>
	    /// Moves only CPT and adds nothing to PATH; used before show so text starts at the shifted
	    /// point.
	    /// </summary>
	    void rmoveto(double[] xy)
	    {
	        CPT = SharpArrays.Plus(CPT, xy);
	    }
	    /// <summary>
	    /// Degrees are converted to radians. (cos, sin) gives the matrix [[c, s], [−s, c]], padded
	    /// to 3×3 with a 1 in the corner and multiplied in front of CTM. Example: at 90° the point
	    /// (1,0) maps to (0,1).
	    /// </summary>
	    void rotate(double X)
	    {
	        double[] tr;
	        double[,] tr2;
	        X *= SharpArrays.PITimes(SharpArrays.Reciprocal(180));
	        tr = SharpArrays.CosSin(X);
	        tr2 = SharpArrays.Take(new int[] { 3, 3 }, SharpArrays.Reshape(new int[] { 2, 2 }, SharpArrays.Times(new int[] { 1, 1, -1, 1 }, SharpArrays.Join(tr, SharpArrays.Reverse(tr)))));
	        tr2[2, 2] = 1;
	        CTM = SharpArrays.SumTimes(tr2, CTM);
	    }
	    /// <summary>
	    /// Right-aligns: CPT moves back by the full text width, divided by the CTM x scale, before
	    /// show.
	    /// </summary>
	    void rshow(string txt)
	    {
	        // rshow;szfw
	        double[] szfw;
	        szfw = stringwidth(txt);
	        szfw = SharpArrays.Divide(szfw, CTM[0, 0]);
	        rmoveto(SharpArrays.Negate(szfw));
	        show(txt);
	    }
	    /// <summary>
	    /// Multiplies a scaling matrix built from xy in front of CTM. Methods that read CTM[0,0]
	    /// (circle, Flowbox, settext and others) pick up the x factor.
	    /// </summary>
	    void scale(double[] xy)
	    {
	        CTM = SharpArrays.SumTimes(SharpArrays.Reshape(new int[] { 3, 3 }, SharpArrays.Expand(SharpArrays.Reshape(9, SharpArrays.Take(4, 1)), SharpArrays.Join(xy, 1))), CTM);
	    }
	    void setbackground(int pat, Color clr)
	    {
	        // Patterns in Range(7) store a Mix tint of clr as the background; anything else stores
	        // clr itself.
	        if (SharpArrays.MemberOf(pat, SharpArrays.Range(7)))
	            CBCOL = Mix(clr, pat);
	        else
	            CBCOL = clr;
	    }
	    void setclipoff()
	    {

	    }
	    void setcliprect(double[] xyxy)
	    {
	    }
	    /// <summary>
	    /// Sets the fill colour and takes its alpha as COPAQ in 0 to 1; alpha 128 gives about
	    /// 0.502. setpencolour writes COPAQ too, so the later of the two calls sets it.
	    /// </summary>
	    void setcolour(Color colour)
	{
	    // setcolour;alpha
	    int alpha;
	    alpha = colour.A;
	    CFCOL = colour;
	    COPAQ = SharpArrays.Divide(alpha, 255);
	}
	    void setcrisp(bool iscrisp)
	    {
	        // setcrisp;iscrisp
	        CCRISP = iscrisp;
	    }
	    void seteffect(int[] ids)
	    {
	        // Keeps a copy, so later changes to the caller's array do not change the effects in
	        // use.
	        CEFFECT = (int[])ids.Clone();
	    }
	    void sethtmparser(bool sw)
	    {

	    }
	    void setlinestyle(int SEL)
	    {
	        CSTYLE = SEL;
	    }
	    /// <summary>
	    /// The width is fixed in device units now, as WID times the larger of the two axis scales.
	    /// Example: 2 under a scale of 1.5 gives 3.
	    /// </summary>
	    void setlinewidth(double WID)
	    {
	        // setlinewidth;idf
	        double idf;
	        idf = SharpArrays.Max(CTM[0, 0], CTM[1, 1]);
	        CWIDTH = WID * idf;
	    }
	    /// <summary>
	    /// Types 1 to 21 are built in. Most are lists of x,y offsets scaled by 0.25 for mark: 4 to
	    /// 7 are filled shapes, 8 is an invisible hotspot, 9 to 15 are circles, and 16 to 21 are
	    /// ticks. Higher types are looked up in _markdef and may be a vector path, a text marker or
	    /// an icon. An unknown id gives an invisible marker of size 0.
	    /// </summary>
	    void setmarker(int type, bool halo)
	    {
	        // setmarker;chars;fn;fonty;m;mark;r;root
	        int root;
	        double[] mark;
	        char[] chars, fonty, m;
	        string fn, r;
	        int s;
	        CMARK = type;
	        mark = new double[] { };
	        fn = "Draw";
	        if (type < 22)
	        {
	            s = type;
	            switch (s)
	            {
	                case 1:
	                    mark = SharpArrays.Times(0.8, new int[] { -1, 1, 1, -1, 0, 0, -1, -1, 1, 1, 0, 0, -1, 1 });
	                    break;
	                case 2:
	                    mark = new double[] { -1, 0, 1, 0, 0, 0, 0, 1, 0, -1, 0, 0, -1, 0 };
	                    break;
	                case 3:
	                    mark = SharpArrays.Times(0.8, new int[] { 0, 1, 1, 0, 0, -1, -1, 0, 0, 1 });
	                    break;
	                case 4:
	                    mark = SharpArrays.Times(0.75, new double[] { 1.5, 0, -0.5, 1.25, -0.5, -1.25, 1.5, 0 });
	                    fn = "Fill";
	                    break;
	                case 5:
	                    mark = SharpArrays.Times(0.75, new double[] { -1.5, 0, 0.5, 1.25, 0.5, -1.25, -1.5, 0 });
	                    fn = "Fill";
	                    break;
	                case 6:
	                    mark = new double[] { 0, 1, 1, 0, 0, -1, -1, 0, 0, 1 };
	                    fn = "Fill";
	                    break;
	                case 7:
	                    mark = new double[] { -1, -1, 1, -1, 1, 1, -1, 1, -1, -1 };
	                    fn = "Fill";
	                    break;
	                case 8:
	                    currmarker = new object[] { "Invisible", type, halo };
	                    return;
	                case 9:
	                case 10:
	                case 11:
	                case 12:
	                case 13:
	                case 14:
	                case 15:
	                    currmarker = new object[] { "Circle", type, halo };
	                    return;
	                case 16:
	                    mark = new double[] { 0, -1.5, 0, 0 };
	                    break;
	                case 17:
	                    mark = new double[] { 0, 1.5, 0, 0 };
	                    break;
	                case 18:
	                    mark = new double[] { 1.5, 0, 0, 0 };
	                    break;
	                case 19:
	                    mark = new double[] { -1.5, 0, 0, 0 };
	                    break;
	                case 20:
	                    mark = new double[] { 0, -1, 0, 1 };
	                    break;
	                case 21:
	                    mark = new double[] { -1, 0, 1, 0 };
	                    break;
	            }
	            currmarker = new object[] { fn, SharpArrays.Times(0.25, mark), halo };
	            return;
	        }
	        root = SharpArrays.IndexOf(_markid, CMARK);
	        if (root > SharpArrays.Rows(_markid))
	        {
	            currmarker = new object[] { "Invisible", 0, false };
	            return;
	        }
	        r = _markdef[root - 1];
	        chars = SharpArrays.Ravel(r);
	        if ('{' == SharpArrays.First(chars))
	        {
	            currmarker = new object[] { "Vector", r, halo };
	            return;
	        }
	        // A text definition is read from its end: the part after the last comma becomes the
	        // marker text, and a number after the comma before it becomes the size. Text that is
	        // '#' followed only by hex digits, x or spaces becomes a character reference: "#x41"
	        // becomes "&#x41;".
	        if (SharpArrays.MemberOf(',', chars) && SharpArrays.Not(SharpArrays.MemberOf('=', chars)))
	        {
	            currmarker = new object[] { "Text", "Hi", "Arial", (double)12 };
	            root = SharpArrays.IndexOf(SharpArrays.Reverse(chars), ',');
	            fonty = SharpArrays.Take(1 - root, chars);
	            chars = SharpArrays.Drop(-root, chars);
	            if (SharpArrays.MemberOf(',', chars))
	            {
	                root = SharpArrays.IndexOf(SharpArrays.Reverse(chars), ',');
	                m = SharpArrays.Take(1 - root, chars);
	                currmarker[3] = SharpArrays.First(SharpArrays.FixInput(m));
	                chars = SharpArrays.Drop(-root, chars);
	            }

	            if (!SharpArrays.IsEmpty(chars))
	                currmarker[2] = r;
	            if ('#' == SharpArrays.First(fonty) && SharpArrays.AndReduce(SharpArrays.MemberOf(SharpArrays.Drop(1, fonty), SharpArrays.Ravel("x0123456789abcdef "))))
	                fonty = SharpArrays.Join('&', SharpArrays.Join(SharpArrays.Without(fonty, ' '), ';'));
	            currmarker[1] = SharpArrays.Format(fonty);
	        }
	        else
	        {
	            // An icon definition "url=w h" gives the image address and its pixel size, for
	            // example "pin.gif=20 20". Without '=' the whole text is the address and the size
	            // stays 16 by 16.
	            currmarker = new object[] { "Icon", r, new int[] { 16, 16 } };
	            root = SharpArrays.IndexOf(chars, '=');
	            if (root < chars.Length)
	            {
	                currmarker[1] = SharpArrays.Format(SharpArrays.Take(root - 1, chars));
	                currmarker[2] = SharpArrays.Reshape(2, SharpArrays.Floor(SharpArrays.FixInput(SharpArrays.Drop(root, chars))));
	            }
	        }
	    }
	    void setmediabox(double[] papersize)
	    {
	        // Keeps a copy of the page size; later changes to the argument do not reach bbx.
	        bbx = (double[])papersize.Clone();
	    }
	    void setpattern(int patn)
	    {
	        CFILL = SharpArrays.Max(0, patn);
	    }
	    void setpencolour(Color colour)
	{
	    // setpencolour;alpha
	    int alpha;
	    alpha = colour.A;
	    CSCOL = colour;
	    COPAQ = SharpArrays.Divide(alpha, 255);
	}
	    /// <summary>
	    /// Starts recording under key and builds loc_inx, the point numbers that FindMap hands out
	    /// in order. Markers alone give 1 to shape. Lines and markers put lineflag zeros in front,
	    /// which the line drawing takes first. Example: shape 4 with both flags 1 gives 0 1 2 3 4.
	    /// No flags give a single 0.
	    /// </summary>
	    void setseries(string key, int type, int shape, int lineflag, int markerflag)
	    {
	        // setseries;inx
	        int[] inx;
	        loc_record = true;
	        loc_key = key;
	        switch (2 * SharpArrays.Signum(lineflag) + SharpArrays.Signum(markerflag))
	        {
	            case 2:
	                inx = SharpArrays.CompressFirst(lineflag, SharpArrays.Range(shape));
	                break;
	            case 1:
	                inx = SharpArrays.Range(shape);
	                break;
	            case 3:
	                inx = SharpArrays.Join(SharpArrays.Reshape(lineflag, 0), SharpArrays.Range(shape));
	                break;
	            default:
	                inx = new[] { 0 };
	                break;
	        }
	        loc_inx = (int[])inx.Clone();
	    }
	    /// <summary>
	    /// Sets the stroke colour without touching COPAQ.
	    /// </summary>
	    void setshade(Color colour)
	    {
	        CSCOL = colour;
	    }
	    /// <summary>
	    /// Sets the shadow offset; a negative opacity keeps the previous one.
	    /// </summary>
	    void setshadow(double x, double y, double opaq)
	    {
	        VectorAmend(SHADOW, new int[] { 1, 2 }, SharpArrays.Join(x, y));
	        if (opaq >= 0)
	            SHADOW[2] = opaq;
	    }
	    /// <summary>
	    /// Writes data[i] at the 1-based position inx[i], in place.
	    /// </summary>
	    private static double[] VectorAmend(double[] target, int[] inx, double[] data)
	{
	    for(int i=0; i<inx.Length; i++)
	    {
	        target[inx[i] - 1] = data[i];
	    }
	    return data;
	}
	    /// <summary>
	    /// Square mode switches stroke and pT to mitred joins with flat caps; otherwise joins and
	    /// caps are round.
	    /// </summary>
	    void setsquare(bool issquare)
	    {
	        // setsquare;issquare
	        CROUND = !issquare;
	    }
	    /// <summary>
	    /// Sets the text colour, resets effects and builds the font CSS in currfont. fid must
	    /// appear in _fid. Style bit 1 means bold and a style of 2 or more means italic, so style 3
	    /// gives both. Text after ';' in the font name is added as extra style. currsize keeps the
	    /// unscaled size for measure, and the CSS size is scaled by the CTM x scale and given in
	    /// pixels.
	    /// </summary>
	    void settext(Color clr, double fsz, int fid)
	{
	    // settext;bold;fontn;Hw;italic;mx;p;unis
	    double Hw;
	    int p, mx;
	    bool bold, italic;
	    char[] fontn, unis;
	    currfont = "";
	    setcolour(clr);
	    // Black is not written out as a colour, and opacity is added only below full alpha.
	    if (clr != Color.Black)
	    {
	        currfont += "color:" + hex(CFCOL) + ';';
	        if (COPAQ < 1)
	            currfont += "opacity:" + fmt2(COPAQ) + ';';
	    }
	    seteffect(new[]{ 0 });
	    p = SharpArrays.IndexOf(_fid, fid);
	    fontn = SharpArrays.Ravel(_fontname[p - 1]);
	    bold = (0 < SharpArrays.Remainder(2, _fontstyle[p - 1]));
	    italic = (0 < SharpArrays.Floor(0.5 * _fontstyle[p - 1]));
	    mx = _fminx[p - 1];
	    unis = SharpArrays.Drop(SharpArrays.IndexOf(fontn, ';'), fontn);
	    fontn = SharpArrays.Take(-1 + SharpArrays.IndexOf(fontn, ';'), fontn);
	    currfd = new object[] { fontn, italic, bold, mx, fid };
	    currfont += "font-family:\"" + SharpArrays.Join(fontn, "\";");
	    if (italic)
	        currfont += "font-style:italic;";
	    if (bold)
	        currfont += "font-weight:bold;";
	    if (0 < unis.Length)
	        currfont = SharpArrays.Join(currfont, SharpArrays.Join(unis, SharpArrays.Drop(SharpArrays.Negate(';' == SharpArrays.First(SharpArrays.Reverse(unis))), SharpArrays.Ravel("; "))));
	    Hw = SharpArrays.MinReduce(CTM[0, 0]);
	    currsize = fsz;
	    fsz = Hw * fsz;
	    currfont += "font-size:" + fmtpx(fsz) + ';';
	}
	    /// <summary>
	    /// Fills and strokes the pending path as one v:shape, then empties it. The stroke is CSCOL
	    /// for patterns below 15 and a darkened CSCOL otherwise. Patterns outside 0 to 8 and 15 get
	    /// their fill from UseTile. " E" ends the path, and a zero width adds a stroke-off child.
	    /// </summary>
	    void shade()
	{
	    // shade;atpos;aux;mixed;obkC;pfx;pfx4
	    string atpos, aux, obkC, pfx, pfx4;
	    Color mixed;
	    pfx4 = "";
	    if (SharpArrays.EQ(0, CCRISP))
	        pfx4 = "antialias:true;";
	    if (CFILL < 15)
	        obkC = hex(CSCOL);
	    else
	        obkC = hex(Darken(CSCOL));
	    pfx = " <v:shape style='" + pfx4 + "width:" + fmt10(bbx[2]) + ";height:" + fmt10(bbx[3]) + "' ";
	    switch (CFILL)
	    {
	        case 0:
	            aux = "strokecolor=" + obkC + " filled=\"false\" strokeweight=\"" + fmtsw(CWIDTH) + "\" >";
	            break;
	        case 1:
	        case 2:
	        case 3:
	        case 4:
	        case 5:
	        case 6:
	        case 7:
	            mixed = Mix(CFCOL, CFILL);
	            aux = "strokecolor=" + obkC + " fillcolor=" + hex(mixed) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" >";
	            break;
	        case 8:
	            aux = "strokecolor=" + obkC + " fillcolor=" + hex(CBCOL) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" >";
	            break;
	        case 15:
	            aux = "strokecolor=" + obkC + " fillcolor=" + hex(CFCOL) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" >";
	            break;
	        default:
	            aux = UseTile(CFCOL, CFILL, CWIDTH, "");
	            break;
	    }
	    atpos = PATH + " E ";
	    if (CWIDTH == 0)
	        aux = aux + lf + "  <v:stroke on=\"false\" /> ";
	    cat(doPath(pfx + aux, atpos, " </v:shape>"));
	    newpath();
	}
	    /// <summary>
	    /// Writes a left-aligned paragraph at CPT without advancing it. The box is estimated as
	    /// character count × currsize wide and currsize × _ff high, without font metrics, and is
	    /// moved 2 units right.
	    /// </summary>
	    void show(string TXT)
	{
	    // show;lin;pfx;xy;xy0;xywh
	    string lin, pfx;
	    double[,] xy;
	    double[] xy0, xywh;
	    xy0 = (double[])CPT.Clone();
	    xy = SharpArrays.Reshape(new int[] { 2, 2 }, SharpArrays.Join(xy0, SharpArrays.Plus(xy0, SharpArrays.Times(currsize, SharpArrays.Join(SharpArrays.Ravel(TXT).Length, _ff)))));
	    xy = SharpArrays.Take(2, SharpArrays.SumTimes(SharpArrays.Join(xy, 1), CTM), 2);
	    xywh = SharpArrays.Join(SharpArrays.Index(xy, 1, new int[] { 2, 1 }), SharpArrays.Reverse(SharpArrays.Minus(SharpArrays.Index(xy, 2, null), SharpArrays.Index(xy, 1, null))));
	    xywh[1] = xywh[1] + 2;
	    lin = " text-align=left";
	    pfx = " <p style='" + css(1, xywh) + currfont + lin + "'>";
	    cat(pfx + ToHex(TXT) + "</p>");
	}
	    /// <summary>
	    /// Sets text along a VML textpath line drawn from the transformed CPT, with y flipped. The
	    /// line is as long as the measured width and turned by rtn, which goes straight to CosSin.
	    /// ha 0 starts the line at the point, 0.5 centres it and any other value ends it there. va
	    /// 4 shifts the line by 0.65 of the text height, va 1 not at all, and other values by −0.4.
	    /// Tags are stripped first, and all-space text writes nothing.
	    /// </summary>
	    void show3D(string txt, int va, double ha, double rtn, double fs)
	{
	    // show3D;axy;fsz;pfx;szfw;tfont;xy;xy4;offset
	    int fsz;
	    int[] axy;
	    double[] xy, szfw, xy4, offset;
	    char[] tfont;
	    string pfx;
	    txt = detag(txt);
	    if (SharpArrays.AndReduce(SharpArrays.EQ(' ', SharpArrays.Ravel(txt))))
	        return;
	    xy = SharpArrays.Take(2, SharpArrays.SumTimes(SharpArrays.Join(CPT, 1), CTM));
	    xy[1] = bbx[3] - xy[1];
	    tfont = (char[])currfd[0];
	    fsz = SharpArrays.Ceiling(CTM[0, 0] * currsize);
	    szfw = SharpArrays.Times(CTM[0, 0], measure(txt));
	    if (ha == 0)
	        xy4 = SharpArrays.Plus(SharpArrays.Reshape(4, xy), SharpArrays.Join(new int[2], SharpArrays.Times(new int[] { 1, -1 }, SharpArrays.Times(szfw[1], SharpArrays.CosSin(rtn)))));
	    else if (ha == 0.5)
	        xy4 = SharpArrays.Plus(SharpArrays.Reshape(4, xy), SharpArrays.Ravel(OuterTimes(new double[] { -0.5, 0.5 }, SharpArrays.Times(new double[] { 1, -1 }, SharpArrays.Times(szfw[1], SharpArrays.CosSin(rtn))))));
	    else
	        xy4 = SharpArrays.Plus(SharpArrays.Reshape(4, xy), SharpArrays.Join(SharpArrays.Times(new int[] { -1, 1 }, SharpArrays.Times(szfw[1], SharpArrays.CosSin(rtn))), new int[2]));
	    if (4 == va)
	        offset = SharpArrays.Times(0.65, SharpArrays.Times(szfw[0], SharpArrays.Join(SharpArrays.Sin(rtn), SharpArrays.Cos(rtn))));
	    else if (1 == va)
	        offset = new double[1];
	    else
	        offset = SharpArrays.Times(-0.4, SharpArrays.Times(szfw[0], SharpArrays.Join(SharpArrays.Sin(rtn), SharpArrays.Cos(rtn))));
	    axy = SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, SharpArrays.Plus(xy4, SharpArrays.Reshape(4, offset)))));
	    pfx = " <v:shape style='antialias:true;width:" + fmt10(bbx[2]) + ";height:" + fmt10(bbx[3]) + "' path=\"";
	    pfx = pfx + "M " + axy[0] + ',' + axy[1] + " L " + axy[2] + ',' + axy[3];
	    cat(pfx + "\" fillcolor=" + hex(CFCOL) + " stroked=\"0\" >");
	    cat("  <v:path textpathok=\"t\" />");
	    pfx = "  <v:textpath on=\"1\" style='font-family=\"" + SharpArrays.Join(tfont, "\"; font-size=\"" + fmtsw(fsz) + "\"' string=\"");
	    pfx = pfx + ToHex(txt) + "\" />";
	    cat(pfx + lf + " </v:shape>");
	}
	    /// <summary>
	    /// Multiplies every pair: row i, column j holds larg[i] × rarg[j].
	    /// </summary>
	    double[,] OuterTimes(double[] larg, double[] rarg)
	{
	    double[,] rv = new double[larg.Length, rarg.Length];
	    for(int i=0; i<larg.Length; i++)
	    {
	        for(int j=0; j<rarg.Length; j++)
	        {
	            rv[i, j] = larg[i] * rarg[j];
	        }
	    }
	    return rv;
	}
	    /// <summary>
	    /// Closes the group and div opened by initpage; emptying GSTATE keeps saved states from one
	    /// page out of the next.
	    /// </summary>
	    void showpage()
	    {
	        cat("</v:group>" + lf + "</div>");
	        comment("End of in-line graphic");
	        cat("");
	        GSTATE.Clear();
	    }
	    /// <summary>
	    /// Splits at the first sep: "a;b;c" gives "a" and "b;c". Without sep the first part is the
	    /// whole string and the second is empty.
	    /// </summary>
	    string[] split(char sep, string str)
	    {
	        // split;wot
	        int wot;
	        wot = SharpArrays.IndexOf(SharpArrays.MemberOf(str, sep), 1);
	        return new string[] { SharpArrays.Take(wot - 1, str), SharpArrays.Drop(wot, str) };
	    }
	    double[] stringwidth(string txt)
	    {
	        // Returns (width, 0), a displacement along x that callers add to CPT.
	        return SharpArrays.Take(2, SharpArrays.Take(-1, measure(txt)));
	    }
	    /// <summary>
	    /// Strokes the pending path as one v:shape and takes one point number from the series for
	    /// its attributes. When PATH is empty, or the style is 0 or 6, nothing is written and PATH
	    /// is kept.
	    /// </summary>
	    void stroke()
	{
	    // stroke;aux;d_pat;pattern;pfx0;pfx1;tag;useid;usekey
	    int d_pat;
	    string pfx0, pfx1;
	    string aux, tag, useid, usekey;
	    string[] useid0 = new string[0];
	    string[] usekey0 = new string[0];
	    double[] pattern;
	    FindMap(1, ref useid0, ref usekey0);
	    useid = useid0[0];
	    usekey = usekey0[0];
	    pfx1 = "";
	    if ((0 < PATH.Length) && !SharpArrays.MemberOf(CSTYLE, new[] { 0, 6 }))
	    {
	        if (!CCRISP)
	            pfx1 = "antialias:true;";
	        pfx0 = " <v:shape";
	        if (!SharpArrays.IsEmpty(useid))
	            pfx0 += SharpArrays.Drop(-1, useid) + "_Line\"";
	        pfx0 += " style='" + pfx1 + "width:" + fmt10(bbx[2]) + ";height:" + fmt10(bbx[3]) + "' ";
	        aux = "strokecolor=" + hex(CSCOL) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" ";

	        if (0 < usekey.Length)
	            aux += usekey + ' ';
	        aux += "filled=\"0\" >" + lf + "  <v:stroke";
	        if (CROUND)
	            aux += " joinstyle=\"round\" endcap=\"round\"";
	        else
	            aux += " joinstyle=\"miter\" endcap=\"flat\"";
	        switch (CSTYLE)
	        {
	            case 2:
	                aux += " dashstyle=\"dash\"";
	                break;
	            case 3:
	                aux += " dashstyle=\"dot\"";
	                break;
	            case 4:
	                aux += " dashstyle=\"dashdot\"";
	                break;
	            case 5:
	                aux += " dashstyle=\"longdashdot\"";
	                break;
	            case 1:
	                break;
	            default:
	                // Custom dash pattern, without zero lengths
	                d_pat = SharpArrays.IndexOf(_dashid, CSTYLE);
	                if (d_pat <= _dashdef.Length)
	                {
	                    pattern = SharpArrays.Without(_dashdef[d_pat - 1], 0);
	                    aux += " dashstyle=\"" + SharpArrays.Format(pattern) + '"';
	                }
	                break;
	        }
	        aux += " />" + lf;
	        tag = PATH + " E ";
	        cat(doPath(pfx0 + aux, tag, " </v:shape>"));
	        newpath();
	    }
	}
	    void trailer()
	    {

	    }
	    /// <summary>
	    /// Take(−8) pads xy on the left with six zeros, and Take(9) adds one more, so x and y land
	    /// in the bottom row of the identity. Example: translate (5,7) maps (1,1) to (6,8), applied
	    /// before the existing CTM.
	    /// </summary>
	    void translate(double[] xy)
	    {
	        // translate;matrix
	        double[,] matrix;
	        matrix = SharpArrays.Reshape(new int[] { 3, 3 }, SharpArrays.Plus(SharpArrays.Reshape(9, SharpArrays.Take(4, 1)), SharpArrays.Take(9, SharpArrays.Take(-8, xy))));
	        CTM = SharpArrays.SumTimes(matrix, CTM);
	    }
	    /// <summary>
	    /// Upper-cases the text so ExecutePath can test for letters against a single upper-case
	    /// alphabet.
	    /// </summary>
	    string uc(string v)
	    {
	        return v.ToUpper();
	    }
	    /// <summary>
	    /// objtype 100 writes a named anchor, except for keys starting with "chart". objtype 2
	    /// prepares the id and attributes of the next element. Other types only clear. Each tip or
	    /// hint call uses the first entry and then rotates that row, so repeated calls with one key
	    /// step through the entries in turn. Each table replaces loc_attribs, so if both exist only
	    /// the hint remains.
	    /// </summary>
	    void understone(string key, int objtype, double[] bbox)
	    {
	        // understone;ky;ptnum;rows;t;tg_num;tip;txt;txy
	        int ptnum, atpos;
	        int[] rows;
	        string ky, tg_num;
	        string[] txy, tip, t;
	        string txt;
	        int i;
	        // in metafile, chart bounding box ignored since not clickable
	        loc_jid = "";
	        ClearActions();
	        atpos = SharpArrays.IndexOf(key, '~');
	        tg_num = SharpArrays.Take(atpos - 1, key);
	        ky = SharpArrays.Drop(atpos, key);
	        switch (objtype)
	        {
	            case 100:
	                if (SharpArrays.Match("chart", SharpArrays.Take(5, tg_num)))
	                    return;
	                cat("  <a name=\"" + tg_num + "\">&#160;</a>" + lf);
	                return;
	            case 2:
	                break;
	            default:
	                return;
	        }
	        if (SharpArrays.Match("chart", SharpArrays.Take(5, tg_num)))
	            loc_jid = ky;
	        else
	            loc_jid = tg_num + '_' + ky;
	        if (SharpArrays.First(SharpArrays.MemberOf(new string[] { key }, _tipkey)))
	        {
	            ptnum = SharpArrays.First(SharpArrays.IndexOf(_tipkey, new string[] { key }));
	            tip = _tip[ptnum - 1];
	            loc_attribs = new string[] { " title=\"" + ToHex(SharpArrays.First(tip)) + '"' };
	            _tip[ptnum - 1] = SharpArrays.Rotate(1, tip);
	        }
	        if (SharpArrays.First(SharpArrays.MemberOf(new string[] { key }, _hintkey)))
	        {
	            ptnum = SharpArrays.First(SharpArrays.IndexOf(_hintkey, new string[] { key }));
	            t = _hint[ptnum - 1];
	            loc_attribs = new string[] { " onMouseOver=\"status='" + SharpArrays.First(t) + "';\" onMouseOut=\"status='';\"" };
	            _hint[ptnum - 1] = SharpArrays.Rotate(1, t);
	        }
	        if (SharpArrays.First(SharpArrays.MemberOf(new string[] { key }, _jskey)))
	        {
	            ptnum = SharpArrays.First(SharpArrays.IndexOf(_jskey, new string[] { key }));
	            rows = _jsrc[ptnum - 1];
	            txy = _jsprp[ptnum - 1];
	            tip = _jsval[ptnum - 1];
	            if (!SharpArrays.IsEmpty(rows))
	            {
	                // All script properties are put into one action, each on its own line indented
	                // by five spaces.
	                loc_action = new string[] { };
	                txt = "";
	                for (i = 1; i <= txy.Length; i++)
	                {
	                    if (!SharpArrays.IsEmpty(txy[i - 1]))
	                        txt = txt + lf + "     " + txy[i - 1] + " = \"" + tip[i - 1] + '"';
	                    else
	                        txt = txt + lf + "     " + tip[i - 1];
	                }
	                loc_action = SharpArrays.Join(loc_action, new string[] { txt });
	            }
	        }
	    }
	    /// <summary>
	    /// Draws one vertical line per grid value, from y1 to y2 at that x; otherwise works like
	    /// hGrid.
	    /// </summary>
	    void vGrid(double[] grid, double y1, double y2)
	{
	    // vGrid;i;l;x;y
	    double[,] l;
	    string x, y;
	    int i;
	    l = SharpArrays.Join(grid, SharpArrays.Join(y1, SharpArrays.Laminate(1.5, grid, y2)));
	    i = grid.Length;
	    if (i == 0)
	        return;
	    l = SharpArrays.Reshape(SharpArrays.Join(2 * i, 2), l);
	    l = SharpArrays.SumTimes(SharpArrays.Join(l, 1), CTM);
	    MatrixAmendDown(l, null, 2, SharpArrays.Minus(bbx[3], SharpArrays.Index(l, null, 2)));
	    l = SharpArrays.Reshape(SharpArrays.Join(i, 4), SharpArrays.Index(l, null, new int[] { 1, 2 }));
	    x = " <v:polyline points=\"";
	    y = " strokecolor=" + hex(CSCOL) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" />";
	    for (int k = 1; k <= i; k++)
	    {
	        double[] def = SharpArrays.Index(l, k, null);
	        string t = SharpArrays.Format(SharpArrays.Floor(SharpArrays.Times(def, 10)));
	        cat(x + t + '"' + y);
	    }
	}
	    /// <summary>
	    /// Draws text along a vertical VML textpath line reading upward. The line is moved left by
	    /// 0.4 × currsize to centre the glyphs, and y is flipped. align 1 ends the text at the
	    /// point, 0 starts it there and other values centre it. Flag bit 0 first draws a background
	    /// rectangle; bits 2 and 3 add underline or line-through.
	    /// </summary>
	    void vshow(string txt, double align, int blk, double fs)
	{
	    // vshow;deco;narr;pfx;scl;szfw;tfont;tgle;typo;xh;xym
	    int[] xh;
	    double scl;
	    double[] szfw, narr, xym;
	    string pfx, typo, deco;
	    txt = detag(txt);
	    xym = SharpArrays.Take(2, SharpArrays.SumTimes(SharpArrays.Join(CPT, 1), CTM));
	    scl = CTM[0, 0];
	    szfw = SharpArrays.Times(scl, measure(txt));
	    char[] tfont = (char[])currfd[0];
	    bool[] tgle = SharpArrays.EQ(1, SharpArrays.Reverse(SharpArrays.Encode(SharpArrays.Reshape(8, 2), blk)));
	    if (tgle[0])
	    {
	        szfw = SharpArrays.Plus(SharpArrays.Join(0, 0.3 * szfw[0]), SharpArrays.Times(szfw, new int[] { -1, 1 }));
	        narr = SharpArrays.Minus(xym, SharpArrays.Times(new double[] { 0.2, 0 }, szfw));
	        narr[1] = narr[1] - align * szfw[1];
	        narr[0] = narr[0] + szfw[0];
	        szfw[0] = SharpArrays.Magnitude(szfw[0]);
	        pfx = " <v:rect style=";
	        typo = " fillcolor=" + hex(CBCOL) + " stroked=\"0\" />" + lf;
	        cat(pfx + '\'' + css(10, SharpArrays.Join(SharpArrays.Reverse(narr), SharpArrays.Reverse(szfw))) + '\'' + typo);
	    }
	    xym[0] = xym[0] - 0.4 * currsize;
	    xym[1] = bbx[3] - xym[1];
	    if (align == 1)
	        xh = SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, SharpArrays.Join(SharpArrays.Plus(xym, SharpArrays.Join(0, szfw[1])), xym))));
	    else if (align == 0)
	        xh = SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, SharpArrays.Join(xym, SharpArrays.Minus(xym, SharpArrays.Join(0, szfw[1]))))));
	    else
	        xh = SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, SharpArrays.Join(SharpArrays.Plus(xym, SharpArrays.Join(0, 0.5 * szfw[1])), SharpArrays.Minus(xym, SharpArrays.Join(0, 0.5 * szfw[1]))))));
	    if (tgle[2])
	        deco = ";text-decoration:underline;";
	    else if (tgle[3])
	        deco = ";text-decoration:line-through;";
	    else
	        deco = "";
	    pfx = " <v:shape style='antialias:true;width:" + fmt10(bbx[2]) + ";height:" + fmt10(bbx[3]) + "' path=\"";
	    pfx = pfx + "M " + xh[0] + ',' + xh[1] + " L " + xh[2] + ',' + xh[3];
	    cat(pfx + "\" fillcolor=" + hex(CFCOL) + " stroked=\"0\" >");
	    cat("  <v:path textpathok=\"t\" />");
	    pfx = "  <v:textpath on=\"1\" style='font-family:\"" + SharpArrays.Join(tfont, "\";font-size:" + fmtsw(currsize * scl) + deco + "' string=\"");
	    pfx = pfx + ToHex(txt) + "\" />";
	    cat(pfx + lf + " </v:shape>");
	}
	    /// <summary>
	    /// Draws an arc or pie slice with VML's AE command: centre, radii, start angle and sweep.
	    /// Angles are in units of 1/65536 degree, so 90 becomes 5898240. A slice is closed through
	    /// the centre (M ... X) when edged or filled and the sweep is below 360; otherwise only the
	    /// arc is written. The radius is scaled by the CTM x scale, and one point number is taken
	    /// for id and attributes.
	    /// </summary>
	    void wedge(double x, double y, double r, double from, double to, bool edgeflag)
	{
	    // wedge;arc;cen;dim;frame
	    double[] cen, dim;
	    int[] arc;
	    bool frame;
	    string typo, eff, negf, tiled;
	    Color obkC;
	    cen = SharpArrays.Join(x, y);
	    dim = SharpArrays.Reshape(2, r);
	    frame = edgeflag || CFILL > 0;
	    frame = frame && 360 > SharpArrays.Magnitude(from - to);
	    dim = SharpArrays.Times(dim, CTM[0, 0]);
	    cen = SharpArrays.Take(2, SharpArrays.SumTimes(SharpArrays.Join(cen, 1), CTM));
	    cen[1] = bbx[3] - cen[1];
	    string[] useid0 = new string[0];
	    string[] usekey0 = new string[0];
	    FindMap(1, ref useid0, ref usekey0);
	    typo = "";
	    eff = "";
	    UseEffect(CEFFECT, ref typo, ref eff);
	    negf = " <v:shape" + useid0[0] + " style='antialias:true;width:" + fmt10(bbx[2]) + ";height:" + fmt10(bbx[3]) + ";'";
	    // Effect children from UseEffect, or a stroke-off child when the width is 0, make the
	    // shape a full open and close element; otherwise it is a self-closing tag with a stroke.
	    if (0 < eff.Length)
	        tiled = " >" + lf + "  " + eff + lf + " </v:shape>";
	    else if (0 == CWIDTH)
	        tiled = " >" + lf + "  <v:stroke on=\"false\" /> " + lf + " </v:shape>";
	    else
	        tiled = " strokecolor=" + hex(CSCOL) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" />";
	    switch (CFILL)
	    {
	        case 0:
	            typo = typo + " strokecolor=" + hex(CSCOL) + " strokeweight=\"" + fmtsw(CWIDTH) + "\" >" + lf + "  <v:fill on=\"false\" /> " + lf + " </v:shape>";
	            break;
	        case 1:
	        case 2:
	        case 3:
	        case 4:
	        case 5:
	        case 6:
	        case 7:
	            obkC = Mix(CFCOL, CFILL);
	            typo = typo + " fillcolor=" + hex(obkC) + tiled;
	            break;
	        case 8:
	            typo = typo + " fillcolor=" + hex(CBCOL) + tiled;
	            break;
	        case 15:
	            typo = typo + " fillcolor=" + hex(CFCOL) + tiled;
	            break;
	        default:
	            typo = UseTile(CFCOL, CFILL, CWIDTH, " </v:shape>");
	            break;
	    }
	    arc = SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(SharpArrays.Join(from, to - from), SharpArrays.Power(2, 16))));
	    if (frame)
	        eff = "\"M " + SharpArrays.Format(SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, cen)))) + " AE " + SharpArrays.Format(SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, SharpArrays.Join(cen, dim)))))
	                     + ' ' + SharpArrays.Format(arc) + " X E\"";
	    else
	        eff = "\"AE " + SharpArrays.Format(SharpArrays.Floor(SharpArrays.Plus(0.5, SharpArrays.Times(10, SharpArrays.Join(cen, dim))))) + ' ' + SharpArrays.Format(arc) + " E\"";
	    negf = negf + " path=" + eff;
	    cat(negf + usekey0[0] + typo);
	}
	    /// <summary>
	    /// Returns each character's code as an integer.
	    /// </summary>
	    private int[] _ordinal(char[] chars)
	{
	    int[] rv = new int[chars.Length];
	    for(int i=0; i<chars.Length; i++)
	    {
	        rv[i] = (int)chars[i];
	    }
	    return rv;
	}
	    /// <summary>
	    /// Replaces every occurrence of s1 with s2 and returns the new string.
	    /// </summary>
	    private string _ssr(string str, string s1, string s2)
	    {
	        str = str.Replace(s1, s2);
	        return str;
	    }
	}
}
