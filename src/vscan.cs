using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Garvirel
{
    /// <summary>
    /// Prepares a page for the back ends that take it scanned (raster, metafile, pdf, eps, xaml and,
    /// on request, the chart log). The scan returns a copy in the same layout: page count, page ends,
    /// the 42 header tables and the instructions, so a back end may change what it reads without
    /// touching the caller's page. Only the texts change: numeric character references such as
    /// "&amp;#945;" or "&amp;#x3b1;" become the characters they stand for, which is what a back end
    /// drawing glyphs needs; with Force7Bit every character from 128 up is then written back as a
    /// decimal reference "&amp;#945;", the only form the pdf writer turns into its own escapes and
    /// symbol-font runs, and which survives the ASCII text files those writers produce.
    /// </summary>
    internal class vscan
    {
        /// <summary>Slots in front of the instruction stream: page count, page ends and 42 header tables.</summary>
        const int HeaderLength = 44;

        bool sevenBit;

        /// <summary>A copy of the page with its texts made plain (or 7-bit safe after Force7Bit(true)).</summary>
        public ArrayList PS(ArrayList page)
        {
            ArrayList scan = new ArrayList(page.Count);
            foreach (object o in page)
            {
                scan.Add(o is Array a ? a.Clone() : o);
            }
            // The shown header texts: document title, bookmarks, hints and tooltips.
            scan[3] = Text((string)page[3]);
            scan[21] = Texts((string[])page[21]);
            scan[28] = Array.ConvertAll((string[][])page[28], Texts);
            scan[34] = Array.ConvertAll((string[][])page[34], Texts);
            int[] ptr = (int[])page[1];
            int stop = ptr.Length > 0 ? ptr[ptr.Length - 1] : HeaderLength;
            for (int b = HeaderLength; b < stop; b += (int)page[b + 1])
            {
                switch ((string)page[b])
                {
                    case "%%":
                    case "show":
                    case "cshow":
                    case "rshow":
                    case "pshow":
                    case "vshow":
                    case "show3D":
                    case "HTMWidth":
                        scan[b + 2] = Text((string)page[b + 2]);
                        break;
                    case "ptxt":
                        scan[b + 2] = Texts((string[])page[b + 2]);
                        break;
                }
            }
            return scan;
        }

        /// <summary>On: texts are written in 7-bit ASCII, characters from 128 up as "&amp;#nnn;".</summary>
        public void Force7Bit(bool on)
        {
            sevenBit = on;
        }

        public string GetMap(int dpi, ArrayList page) { return new PageMap(dpi, PS(page)).ImageMap(); }
        public PageMap GetPageMap(int dpi, ArrayList page) { return new PageMap(dpi, PS(page)); }

        string[] Texts(string[] texts)
        {
            return Array.ConvertAll(texts, Text);
        }

        /// <summary>
        /// Replaces numeric character references by their characters, then, when 7-bit output is
        /// asked for, writes each character from 128 up as a decimal reference: "caf&amp;#xe9;" gives
        /// "café", or "caf&amp;#233;" in 7-bit mode.
        /// </summary>
        string Text(string text)
        {
            if (text == null)
            {
                return null;
            }
            StringBuilder result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                int end = Reference(text, i);
                if (end > i)
                {
                    c = (char)Code(text.Substring(i + 2, end - i - 2));
                    i = end;
                }
                if (sevenBit && c >= 128)
                {
                    result.Append("&#").Append((int)c).Append(';');
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// The index of the ';' closing a reference "&amp;#digits;" or "&amp;#xhex;" that starts at
        /// start and names a character of at most 16 bits, otherwise start.
        /// </summary>
        static int Reference(string text, int start)
        {
            if (text[start] != '&' || start + 3 >= text.Length || text[start + 1] != '#')
            {
                return start;
            }
            int end = text.IndexOf(';', start + 2);
            if (end < 0 || end > start + 10)
            {
                return start;
            }
            int code = Code(text.Substring(start + 2, end - start - 2));
            return code > 0 && code <= char.MaxValue ? end : start;
        }

        /// <summary>The number written as "233" or "xe9", or -1 if it is neither.</summary>
        static int Code(string digits)
        {
            bool hex = digits.Length > 1 && (digits[0] == 'x' || digits[0] == 'X');
            string number = hex ? digits.Substring(1) : digits;
            int code;
            return number.Length > 0 && int.TryParse(number, hex ? NumberStyles.AllowHexSpecifier : NumberStyles.None, CultureInfo.InvariantCulture, out code) ? code : -1;
        }
    }
}
