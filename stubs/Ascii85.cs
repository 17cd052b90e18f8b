// Stand-in for the Ascii85 class of an outside library, which no package served here holds for
// .NET Framework. It keeps only what Compression calls: EnforceMarks, LineLength, Encode and
// Decode. Each group of four bytes becomes five characters from '!' to 'u', a group of four zero
// bytes becomes 'z', and the data ends with the end-of-data mark "~>", which PDF's ASCII85Decode
// filter needs. EnforceMarks adds the opening "<~" as well, and makes Decode insist on both.
using System;
using System.IO;
using System.Text;

namespace Garvirel
{
    /// <summary>
    /// ASCII85 (base 85) text encoding of binary data.
    /// </summary>
    internal class Ascii85
    {
        private const string PrefixMark = "<~";
        private const string SuffixMark = "~>";

        /// <summary>
        /// Write the opening mark when encoding, and require both marks when decoding.
        /// </summary>
        public bool EnforceMarks { get; set; } = true;

        /// <summary>
        /// Longest line of encoded text; 0 writes one line.
        /// </summary>
        public int LineLength { get; set; } = 75;

        /// <summary>
        /// Encodes ba as ASCII85 text, ending with the end-of-data mark.
        /// </summary>
        public string Encode(byte[] ba)
        {
            StringBuilder sb = new StringBuilder(ba.Length * 5 / 4 + 8);
            if (EnforceMarks)
                sb.Append(PrefixMark);
            char[] group = new char[5];
            for (int i = 0; i < ba.Length; i += 4)
            {
                int count = Math.Min(4, ba.Length - i);
                uint tuple = 0;
                for (int j = 0; j < 4; j++)
                    tuple = (tuple << 8) | (j < count ? ba[i + j] : (uint)0);
                if (tuple == 0 && count == 4)
                {
                    sb.Append('z');
                    continue;
                }
                for (int j = 4; j >= 0; j--)
                {
                    group[j] = (char)('!' + tuple % 85);
                    tuple /= 85;
                }
                sb.Append(group, 0, count + 1);
            }
            sb.Append(SuffixMark);
            if (LineLength <= 0)
                return sb.ToString();
            StringBuilder lines = new StringBuilder(sb.Length + sb.Length / LineLength + 1);
            for (int i = 0; i < sb.Length; i += LineLength)
            {
                if (i > 0)
                    lines.Append('\n');
                lines.Append(sb.ToString(i, Math.Min(LineLength, sb.Length - i)));
            }
            return lines.ToString();
        }

        /// <summary>
        /// Decodes ASCII85 text back to bytes; white space is skipped and the end-of-data mark, if
        /// present, ends the data. Throws on a character outside the alphabet.
        /// </summary>
        public byte[] Decode(string s)
        {
            s = s.Trim();
            if (EnforceMarks && !(s.StartsWith(PrefixMark) && s.EndsWith(SuffixMark)))
                throw new FormatException("ASCII85 text must start with " + PrefixMark + " and end with " + SuffixMark);
            int start = s.StartsWith(PrefixMark) ? PrefixMark.Length : 0;
            int end = s.IndexOf(SuffixMark, start, StringComparison.Ordinal);
            if (end < 0)
                end = s.Length;
            MemoryStream ms = new MemoryStream(s.Length * 4 / 5 + 4);
            uint tuple = 0;
            int count = 0;
            for (int i = start; i < end; i++)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c))
                    continue;
                if (c == 'z' && count == 0)
                {
                    ms.Write(new byte[4], 0, 4);
                    continue;
                }
                if (c < '!' || c > 'u')
                    throw new FormatException("Bad character '" + c + "' in ASCII85 text");
                tuple = tuple * 85 + (uint)(c - '!');
                if (++count == 5)
                {
                    WriteTuple(ms, tuple, 4);
                    tuple = 0;
                    count = 0;
                }
            }
            if (count == 1)
                throw new FormatException("ASCII85 text ends with a single character");
            if (count > 0)
            {
                // Pad the last group with the highest digit, then keep count - 1 bytes.
                for (int j = count; j < 5; j++)
                    tuple = tuple * 85 + 84;
                WriteTuple(ms, tuple, count - 1);
            }
            return ms.ToArray();
        }

        private static void WriteTuple(Stream ms, uint tuple, int bytes)
        {
            for (int j = 0; j < bytes; j++)
                ms.WriteByte((byte)(tuple >> (24 - 8 * j)));
        }
    }
}
