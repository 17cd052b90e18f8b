// Stand-in for the TrueTypeFont class of an outside PDF library, which no package served here
// offers in public form. It keeps only what TruetypeSubsetGenerator calls: the constructor, which
// reads the table directory and the head, maxp and cmap tables of a TrueType file (or of one font
// of a collection, named "file.ttc,N"), and GetGlyphs, which maps characters to glyph ids through
// the font's Unicode cmap and to the single-byte codes by which a simple TrueType font in a PDF
// reaches them: the Windows codes 32..255 of psb.GetCharset(). The static readers at the end serve
// TrueTypeFontSubSet too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Garvirel
{
    /// <summary>
    /// Reads a TrueType font file and maps characters to its glyphs.
    /// </summary>
    internal class TrueTypeFont
    {
        private int numGlyphs;
        private bool symbolCmap;
        private Dictionary<int, int> cmap = new Dictionary<int, int>();

        /// <summary>
        /// Reads the font file. enc, emb and ttfAfm are accepted for the callers' sake and not used:
        /// the codes are always the Windows codes of psb.GetCharset().
        /// </summary>
        public TrueTypeFont(string ttFile, string enc, bool emb, byte[] ttfAfm)
        {
            byte[] data;
            int dir = Open(ttFile, out data);
            Dictionary<string, int[]> tables = ReadTables(data, dir);
            int head = Table(tables, "head")[0];
            if (U32(data, head + 12) != 0x5F0F3CF5)
                throw new FontFileException("Bad head table in " + ttFile);
            numGlyphs = U16(data, Table(tables, "maxp")[0] + 4);
            ReadCmap(data, Table(tables, "cmap")[0]);
        }

        /// <summary>
        /// The glyphs that draw the characters, keyed by glyph id (an int), each with an int[] of the
        /// single-byte codes that reach it. Glyph 0 (the missing glyph) is always there; a character
        /// the font lacks draws it. characterCodes holds the code of each character, or -1 for one
        /// that has no single-byte code.
        /// </summary>
        public Hashtable GetGlyphs(char[] chars, out int[] characterCodes)
        {
            Hashtable glyphs = new Hashtable();
            glyphs[0] = new int[0];
            string charset = psb.GetCharset();
            characterCodes = new int[chars.Length];
            for (int i = 0; i < chars.Length; i++)
            {
                int p = charset.IndexOf(chars[i]);
                int code = p < 0 ? -1 : 32 + p;
                characterCodes[i] = code;
                int glyph = GlyphOf(chars[i]);
                int[] codes = (int[])glyphs[glyph] ?? new int[0];
                if (code >= 0 && Array.IndexOf(codes, code) < 0)
                {
                    Array.Resize(ref codes, codes.Length + 1);
                    codes[codes.Length - 1] = code;
                }
                glyphs[glyph] = codes;
            }
            return glyphs;
        }

        /// <summary>
        /// The glyph id of a character, 0 when the font has none. A symbol cmap is also searched at
        /// 0xF000 plus the character, where such fonts put their glyphs.
        /// </summary>
        private int GlyphOf(char c)
        {
            int g;
            if (!cmap.TryGetValue(c, out g) && symbolCmap && c < 0x100)
                cmap.TryGetValue(0xF000 + c, out g);
            return g < numGlyphs ? g : 0;
        }

        /// <summary>
        /// Reads the best Unicode subtable into cmap: a full-range (format 12) one first, then a
        /// format 4 one for the basic plane, then the Windows symbol one.
        /// </summary>
        private void ReadCmap(byte[] data, int at)
        {
            int n = U16(data, at + 2);
            int best = -1, rank = 0;
            for (int i = 0; i < n; i++)
            {
                int platform = U16(data, at + 4 + 8 * i), encoding = U16(data, at + 6 + 8 * i);
                int sub = at + (int)U32(data, at + 8 + 8 * i);
                int format = U16(data, sub), r = 0;
                if (format == 12 && (platform == 3 && encoding == 10 || platform == 0))
                    r = 4;
                else if (format == 4 && (platform == 3 && encoding == 1 || platform == 0))
                    r = 3;
                else if (format == 4 && platform == 3 && encoding == 0)
                    r = 2;
                if (r > rank)
                {
                    rank = r;
                    best = sub;
                }
            }
            if (best < 0)
                throw new FontFileException("No Unicode cmap in the font");
            symbolCmap = rank == 2;
            if (rank == 4)
            {
                long groups = U32(data, best + 12);
                for (int i = 0; i < groups; i++)
                {
                    int g = best + 16 + 12 * i;
                    long first = U32(data, g), last = Math.Min(U32(data, g + 4), 0x10FFFF);
                    long glyph = U32(data, g + 8);
                    for (long c = first; c <= last; c++)
                        cmap[(int)c] = (int)(glyph + c - first);
                }
                return;
            }
            // Format 4: segments of end codes, start codes, deltas and range offsets. A range
            // offset is counted from its own place in the table to the glyph id array.
            int segs = U16(data, best + 6) / 2;
            int ends = best + 14, starts = ends + 2 * segs + 2;
            int deltas = starts + 2 * segs, offsets = deltas + 2 * segs;
            for (int s = 0; s < segs; s++)
            {
                int end = U16(data, ends + 2 * s), start = U16(data, starts + 2 * s);
                int delta = U16(data, deltas + 2 * s), ro = U16(data, offsets + 2 * s);
                for (int c = start; c <= end && c < 0xFFFF; c++)
                {
                    int g;
                    if (ro == 0)
                        g = (c + delta) & 0xFFFF;
                    else
                    {
                        g = U16(data, offsets + 2 * s + ro + 2 * (c - start));
                        if (g != 0)
                            g = (g + delta) & 0xFFFF;
                    }
                    if (g != 0)
                        cmap[c] = g;
                }
            }
        }

        /// <summary>
        /// Reads a font file and returns the offset of its table directory. "file.ttc,N" picks the
        /// Nth font (from 0) of a collection; a collection without an index gives its first font.
        /// </summary>
        internal static int Open(string ttFile, out byte[] data)
        {
            int index = 0, comma = ttFile.LastIndexOf(',');
            if (comma > 0 && !File.Exists(ttFile) && int.TryParse(ttFile.Substring(comma + 1), out index))
                ttFile = ttFile.Substring(0, comma);
            data = File.ReadAllBytes(ttFile);
            int dir = 0;
            if (data.Length >= 12 && Tag(data, 0) == "ttcf")
            {
                if (index < 0 || index >= U32(data, 8))
                    throw new FontFileException("No font " + index + " in " + ttFile);
                dir = (int)U32(data, 12 + 4 * index);
            }
            return dir;
        }

        /// <summary>
        /// The tables of the directory at dir: tag to { offset, length }. Throws for anything but
        /// a font with TrueType outlines.
        /// </summary>
        internal static Dictionary<string, int[]> ReadTables(byte[] data, int dir)
        {
            if (data.Length < dir + 12)
                throw new FontFileException("Not a TrueType font");
            long version = U32(data, dir);
            if (version != 0x00010000 && Tag(data, dir) != "true")
                throw new FontFileException(Tag(data, dir) == "OTTO"
                    ? "Fonts with CFF outlines are not supported" : "Not a TrueType font");
            Dictionary<string, int[]> tables = new Dictionary<string, int[]>();
            int n = U16(data, dir + 4);
            for (int i = 0; i < n; i++)
            {
                int r = dir + 12 + 16 * i;
                int offset = (int)U32(data, r + 8), length = (int)U32(data, r + 12);
                if (offset < 0 || length < 0 || (long)offset + length > data.Length)
                    throw new FontFileException("Table " + Tag(data, r) + " runs past the end of the file");
                tables[Tag(data, r)] = new int[] { offset, length };
            }
            return tables;
        }

        /// <summary>
        /// The { offset, length } of a table the font must have.
        /// </summary>
        internal static int[] Table(Dictionary<string, int[]> tables, string tag)
        {
            int[] t;
            if (!tables.TryGetValue(tag, out t))
                throw new FontFileException("The font has no " + tag + " table");
            return t;
        }

        /// <summary>Big-endian unsigned 16-bit number at p.</summary>
        internal static int U16(byte[] data, int p)
        {
            return data[p] << 8 | data[p + 1];
        }

        /// <summary>Big-endian unsigned 32-bit number at p.</summary>
        internal static long U32(byte[] data, int p)
        {
            return (long)(uint)(data[p] << 24 | data[p + 1] << 16 | data[p + 2] << 8 | data[p + 3]);
        }

        /// <summary>The four-character table tag at p.</summary>
        internal static string Tag(byte[] data, int p)
        {
            return Encoding.ASCII.GetString(data, p, 4);
        }
    }
}
