using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Garvirel;
using Xunit;

public class FontTests
{
    const string DejaVu = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

    static int U16(byte[] b, int p) { return b[p] << 8 | b[p + 1]; }
    static int U32(byte[] b, int p) { return b[p] << 24 | b[p + 1] << 16 | b[p + 2] << 8 | b[p + 3]; }

    [Fact]
    public void TruetypeSubsetKeepsTheGlyphsAskedFor()
    {
        Assert.True(File.Exists(DejaVu), "the fonts-dejavu-core package is needed");
        int[] codes;
        byte[] sub = TruetypeSubsetGenerator.GetTruetypeSubset(DejaVu, "Hello, Wörld".ToCharArray(), out codes);
        Assert.True(sub.Length < new FileInfo(DejaVu).Length / 20);
        // Single-byte Windows codes: 'ö' is 246.
        Assert.Equal(new[] { 72, 101, 108, 108, 111, 44, 32, 87, 246, 114, 108, 100 }, codes);
        // The table directory: TrueType version, then tag, checksum, offset and length of each table.
        Assert.Equal(0x00010000, U32(sub, 0));
        Dictionary<string, int> tables = new Dictionary<string, int>();
        for (int i = 0; i < U16(sub, 4); i++)
        {
            int r = 12 + 16 * i, offset = U32(sub, r + 8);
            Assert.Equal(0, offset % 4);
            Assert.True(offset + U32(sub, r + 12) <= sub.Length);
            tables[Encoding.ASCII.GetString(sub, r, 4)] = offset;
        }
        foreach (string tag in new[] { "cmap", "glyf", "head", "hhea", "hmtx", "loca", "maxp" })
            Assert.True(tables.ContainsKey(tag), tag);
        // Glyph 0, the ten different characters and the dieresis that the composite 'ö' draws on
        // 'o'; each code reaches its own glyph in the (1,0) cmap, which comes first.
        Assert.Equal(12, U16(sub, tables["maxp"] + 4));
        int mac = tables["cmap"] + U32(sub, tables["cmap"] + 8);
        Assert.Equal(0, U16(sub, mac));
        HashSet<int> glyphs = new HashSet<int>();
        foreach (char c in "Helo, Wörd")
            Assert.True(glyphs.Add(sub[mac + 6 + c]), c.ToString());
        Assert.DoesNotContain(0, glyphs);
        Assert.Equal(0, sub[mac + 6 + 'x']);
        // The glyph of 'H' has outlines in glyf, through the long offsets of loca.
        int h = sub[mac + 6 + 'H'], loca = tables["loca"];
        Assert.True(U32(sub, loca + 4 * h + 4) - U32(sub, loca + 4 * h) > 10);
    }
}
