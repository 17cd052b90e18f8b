// Stand-in for the TrueTypeFontSubSet class of an outside PDF library, which no package served
// here offers in public form. It keeps only what TruetypeSubsetGenerator calls: the constructor and
// Process. Process writes a TrueType file with the glyphs asked for, glyph 0 and the components of
// composite glyphs, renumbered in their old order from 0, and the tables a PDF viewer needs for an
// embedded /FontFile2: head, hhea, maxp, hmtx, loca (long offsets), glyf, a post table without
// glyph names, cvt, fpgm and prep when the font has them and, when asked, a cmap that maps the
// single-byte codes to the kept glyphs: a (1,0) subtable indexed by the code and a (3,0) one at
// 0xF000 plus the code, the two forms a simple TrueType font in a PDF is read through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Garvirel
{
    /// <summary>
    /// Writes a TrueType font file that holds only the glyphs used.
    /// </summary>
    internal class TrueTypeFontSubSet
    {
        private string fileName;
        private Hashtable glyphsUsed;
        private int directoryOffset;
        private bool includeCmap;

        /// <summary>
        /// glyphsUsed has glyph ids (int) as keys, each with an int[] of the single-byte codes (0..255)
        /// that reach it, as TrueTypeFont.GetGlyphs makes it. directoryOffset is the place of the
        /// table directory in the file; 0 reads a plain font, or the font a collection name picks.
        /// </summary>
        public TrueTypeFontSubSet(string fileName, Hashtable glyphsUsed, int directoryOffset, bool includeCmap)
        {
            this.fileName = fileName;
            this.glyphsUsed = glyphsUsed;
            this.directoryOffset = directoryOffset;
            this.includeCmap = includeCmap;
        }

        /// <summary>
        /// The subset font file.
        /// </summary>
        public byte[] Process()
        {
            byte[] data;
            int dir = TrueTypeFont.Open(fileName, out data);
            if (directoryOffset != 0)
                dir = directoryOffset;
            Dictionary<string, int[]> tables = TrueTypeFont.ReadTables(data, dir);
            byte[] head = Copy(data, TrueTypeFont.Table(tables, "head"));
            byte[] hhea = Copy(data, TrueTypeFont.Table(tables, "hhea"));
            byte[] maxp = Copy(data, TrueTypeFont.Table(tables, "maxp"));
            int hmtx = TrueTypeFont.Table(tables, "hmtx")[0];
            int[] glyf = TrueTypeFont.Table(tables, "glyf");
            int numGlyphs = TrueTypeFont.U16(maxp, 4);
            int metrics = TrueTypeFont.U16(hhea, 34);
            int[] loca = ReadLoca(data, TrueTypeFont.Table(tables, "loca")[0], numGlyphs,
                TrueTypeFont.U16(head, 50) == 1, glyf[1]);

            // The glyphs kept: those asked for, glyph 0 and, through any depth, the components of
            // composite glyphs.
            SortedDictionary<int, int> kept = new SortedDictionary<int, int>();
            Queue<int> todo = new Queue<int>();
            todo.Enqueue(0);
            foreach (object key in glyphsUsed.Keys)
                todo.Enqueue(Convert.ToInt32(key));
            while (todo.Count > 0)
            {
                int g = todo.Dequeue();
                if (g < 0 || g >= numGlyphs || kept.ContainsKey(g))
                    continue;
                kept[g] = 0;
                foreach (int p in Components(data, glyf[0] + loca[g], loca[g + 1] - loca[g]))
                    todo.Enqueue(TrueTypeFont.U16(data, p));
            }
            int[] old = new int[kept.Count];
            kept.Keys.CopyTo(old, 0);
            for (int i = 0; i < old.Length; i++)
                kept[old[i]] = i;

            // glyf and loca, each glyph padded to 4 bytes and its components renumbered; hmtx
            // with a full metric for each glyph.
            MemoryStream newGlyf = new MemoryStream();
            byte[] newLoca = new byte[4 * (old.Length + 1)];
            byte[] newHmtx = new byte[4 * old.Length];
            for (int i = 0; i < old.Length; i++)
            {
                int g = old[i], at = glyf[0] + loca[g], length = loca[g + 1] - loca[g];
                byte[] glyph = new byte[(length + 3) & ~3];
                Array.Copy(data, at, glyph, 0, length);
                foreach (int p in Components(data, at, length))
                {
                    int n;
                    Put16(glyph, p - at, kept.TryGetValue(TrueTypeFont.U16(data, p), out n) ? n : 0);
                }
                Put32(newLoca, 4 * i, newGlyf.Length);
                newGlyf.Write(glyph, 0, glyph.Length);
                int m = hmtx + 4 * Math.Min(g, metrics - 1);
                Put16(newHmtx, 4 * i, TrueTypeFont.U16(data, m));
                Put16(newHmtx, 4 * i + 2, TrueTypeFont.U16(data, g < metrics ? m + 2 : hmtx + 4 * metrics + 2 * (g - metrics)));
            }
            Put32(newLoca, 4 * old.Length, newGlyf.Length);
            Put16(maxp, 4, old.Length);
            Put16(hhea, 34, old.Length);
            Put32(head, 8, 0);
            Put16(head, 50, 1);

            // Version 3 of post names no glyphs; the rest of its header is kept.
            byte[] post = new byte[32];
            if (tables.ContainsKey("post") && tables["post"][1] >= 32)
                Array.Copy(data, tables["post"][0], post, 0, 32);
            Put32(post, 0, 0x00030000);

            SortedDictionary<string, byte[]> output = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
            output["head"] = head;
            output["hhea"] = hhea;
            output["maxp"] = maxp;
            output["hmtx"] = newHmtx;
            output["loca"] = newLoca;
            output["glyf"] = newGlyf.ToArray();
            output["post"] = post;
            foreach (string tag in new string[] { "cvt ", "fpgm", "prep" })
                if (tables.ContainsKey(tag))
                    output[tag] = Copy(data, tables[tag]);
            if (includeCmap)
                output["cmap"] = MakeCmap(kept);
            return Write(output);
        }

        /// <summary>
        /// The glyph offsets in glyf, one more than there are glyphs, each held within the table.
        /// </summary>
        private static int[] ReadLoca(byte[] data, int at, int numGlyphs, bool longOffsets, int glyfLength)
        {
            int[] loca = new int[numGlyphs + 1];
            for (int i = 0; i <= numGlyphs; i++)
            {
                long o = longOffsets ? TrueTypeFont.U32(data, at + 4 * i) : 2 * TrueTypeFont.U16(data, at + 2 * i);
                loca[i] = (int)Math.Min(o, glyfLength);
            }
            for (int i = 0; i < numGlyphs; i++)
                loca[i + 1] = Math.Max(loca[i], loca[i + 1]);
            return loca;
        }

        /// <summary>
        /// The places in data of the component glyph ids of the glyph at at, none for a simple or
        /// empty glyph.
        /// </summary>
        private static List<int> Components(byte[] data, int at, int length)
        {
            List<int> places = new List<int>();
            if (length < 10 || (short)TrueTypeFont.U16(data, at) >= 0)
                return places;
            int p = at + 10, flags;
            do
            {
                flags = TrueTypeFont.U16(data, p);
                places.Add(p + 2);
                // Flags, glyph id, two arguments of bytes or words, then no scale, one scale, an
                // x and y scale or a 2 by 2 matrix.
                p += (flags & 0x0001) != 0 ? 8 : 6;
                if ((flags & 0x0008) != 0)
                    p += 2;
                else if ((flags & 0x0040) != 0)
                    p += 4;
                else if ((flags & 0x0080) != 0)
                    p += 8;
            } while ((flags & 0x0020) != 0 && p + 4 <= at + length);
            return places;
        }

        /// <summary>
        /// A cmap with a (1,0) subtable from each code to its new glyph id (format 0, or format 6 when
        /// an id passes 255) and a (3,0) format 4 subtable for 0xF000 to 0xF0FF.
        /// </summary>
        private byte[] MakeCmap(SortedDictionary<int, int> kept)
        {
            int[] byCode = new int[256];
            foreach (DictionaryEntry e in glyphsUsed)
            {
                int g = Convert.ToInt32(e.Key);
                foreach (int code in (int[])e.Value ?? new int[0])
                    if (code >= 0 && code < 256 && kept.ContainsKey(g))
                        byCode[code] = kept[g];
            }
            bool small = Array.TrueForAll(byCode, g => g < 256);
            int macLength = small ? 262 : 10 + 512;
            byte[] cmap = new byte[4 + 16 + macLength + 16 + 16 + 512];
            Put16(cmap, 2, 2);
            Put16(cmap, 4, 1);
            Put32(cmap, 8, 20);
            Put16(cmap, 12, 3);
            Put32(cmap, 16, 20 + macLength);
            int p = 20;
            if (small)
            {
                Put16(cmap, p + 2, macLength);
                for (int c = 0; c < 256; c++)
                    cmap[p + 6 + c] = (byte)byCode[c];
            }
            else
            {
                Put16(cmap, p, 6);
                Put16(cmap, p + 2, macLength);
                Put16(cmap, p + 8, 256);
                for (int c = 0; c < 256; c++)
                    Put16(cmap, p + 10 + 2 * c, byCode[c]);
            }
            // Format 4 with two segments: 0xF000..0xF0FF through the glyph id array, and the closing
            // 0xFFFF. The first range offset, 4, leads past both range offsets to the array.
            p += macLength;
            int[] words = { 4, 16 + 16 + 512, 0, 4, 4, 1, 0, 0xF0FF, 0xFFFF, 0, 0xF000, 0xFFFF, 0, 1, 4, 0 };
            for (int i = 0; i < words.Length; i++)
                Put16(cmap, p + 2 * i, words[i]);
            for (int c = 0; c < 256; c++)
                Put16(cmap, p + 32 + 2 * c, byCode[c]);
            return cmap;
        }

        /// <summary>
        /// The font file: the table directory in tag order, then the tables, each padded to 4 bytes,
        /// with their checksums and the head table's checkSumAdjustment.
        /// </summary>
        private static byte[] Write(SortedDictionary<string, byte[]> tables)
        {
            int n = tables.Count, log = 0;
            while ((2 << log) <= n)
                log++;
            int size = 12 + 16 * n;
            foreach (byte[] t in tables.Values)
                size += (t.Length + 3) & ~3;
            byte[] file = new byte[size];
            Put32(file, 0, 0x00010000);
            Put16(file, 4, n);
            Put16(file, 6, 16 << log);
            Put16(file, 8, log);
            Put16(file, 10, 16 * n - (16 << log));
            int r = 12, at = 12 + 16 * n, head = 0;
            foreach (KeyValuePair<string, byte[]> t in tables)
            {
                for (int i = 0; i < 4; i++)
                    file[r + i] = (byte)t.Key[i];
                Array.Copy(t.Value, 0, file, at, t.Value.Length);
                Put32(file, r + 4, Checksum(file, at, t.Value.Length));
                Put32(file, r + 8, at);
                Put32(file, r + 12, t.Value.Length);
                if (t.Key == "head")
                    head = at;
                r += 16;
                at += (t.Value.Length + 3) & ~3;
            }
            Put32(file, head + 8, (0xB1B0AFBA - Checksum(file, 0, size)) & 0xFFFFFFFF);
            return file;
        }

        /// <summary>
        /// The sum, modulo 2^32, of the big-endian 32-bit words of length bytes at at, the last one
        /// padded with zeros.
        /// </summary>
        private static long Checksum(byte[] data, int at, int length)
        {
            long sum = 0;
            for (int i = 0; i < length; i += 4)
            {
                long word = 0;
                for (int k = 0; k < 4; k++)
                    word = word << 8 | (i + k < length ? data[at + i + k] : (byte)0);
                sum = (sum + word) & 0xFFFFFFFF;
            }
            return sum;
        }

        /// <summary>A copy of the table at { offset, length }.</summary>
        private static byte[] Copy(byte[] data, int[] table)
        {
            byte[] t = new byte[table[1]];
            Array.Copy(data, table[0], t, 0, table[1]);
            return t;
        }

        /// <summary>Writes a big-endian 16-bit number at p.</summary>
        private static void Put16(byte[] data, int p, int value)
        {
            data[p] = (byte)(value >> 8);
            data[p + 1] = (byte)value;
        }

        /// <summary>Writes a big-endian 32-bit number at p.</summary>
        private static void Put32(byte[] data, int p, long value)
        {
            Put16(data, p, (int)(value >> 16) & 0xFFFF);
            Put16(data, p + 2, (int)value & 0xFFFF);
        }
    }
}
