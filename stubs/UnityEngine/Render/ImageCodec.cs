// Stands in for the Unity engine: the image encoding behind Texture2D.EncodeToPNG/EncodeToJPG/LoadImage (plain PNG and baseline JPEG).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    internal static class ImageCodec
    {
        static byte B(float v) { return (byte)Mathf.Clamp(Mathf.RoundToInt(v * 255f), 0, 255); }

        // ---------- PNG ----------
        static uint[] s_Crc;
        static uint Crc(byte[] type, byte[] data)
        {
            if (s_Crc == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[n] = c; }
                s_Crc = t;
            }
            uint r = 0xFFFFFFFFu;
            foreach (byte b in type) r = s_Crc[(r ^ b) & 0xFF] ^ (r >> 8);
            foreach (byte b in data) r = s_Crc[(r ^ b) & 0xFF] ^ (r >> 8);
            return r ^ 0xFFFFFFFFu;
        }
        static void BE(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            BE(s, (uint)data.Length); s.Write(t, 0, 4); s.Write(data, 0, data.Length); BE(s, Crc(t, data));
        }
        static int RdBE(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }

        // pixels bottom row first (Unity's order); PNG rows go top first
        internal static byte[] EncodePng(int w, int h, Color[] px, bool alpha)
        {
            int ch = alpha ? 4 : 3;
            var raw = new byte[(w * ch + 1) * h];
            int o = 0;
            for (int y = h - 1; y >= 0; y--)
            {
                raw[o++] = 0;
                for (int x = 0; x < w; x++) { Color c = px[y * w + x]; raw[o++] = B(c.r); raw[o++] = B(c.g); raw[o++] = B(c.b); if (alpha) raw[o++] = B(c.a); }
            }
            var ms = new MemoryStream();
            ms.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new MemoryStream(); BE(ihdr, (uint)w); BE(ihdr, (uint)h); ihdr.Write(new byte[] { 8, (byte)(alpha ? 6 : 2), 0, 0, 0 }, 0, 5);
            Chunk(ms, "IHDR", ihdr.ToArray());
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
            Chunk(ms, "IDAT", z.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }

        internal static bool PngHasAlpha(byte[] d)
        {
            if (d == null || d.Length < 26) return false;
            int ct = d[25];
            if (ct == 4 || ct == 6) return true;
            for (int p = 8; p + 8 <= d.Length;) { int len = RdBE(d, p); if (len < 0) break; if (d[p + 4] == 't' && d[p + 5] == 'R' && d[p + 6] == 'N' && d[p + 7] == 'S') return true; p += 12 + len; }
            return false;
        }

        // non-interlaced PNGs of 8-bit depth (grey, RGB, palette, grey+alpha, RGBA) are decoded; others give their size only
        internal static bool TryDecodePng(byte[] d, out int w, out int h, out Color[] px)
        {
            w = h = 0; px = null;
            if (d == null || d.Length < 33 || d[0] != 0x89 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G') return false;
            w = RdBE(d, 16); h = RdBE(d, 20);
            if (w <= 0 || h <= 0) return false;
            int depth = d[24], ct = d[25], interlace = d[28];
            byte[] plte = null, trns = null; var idat = new MemoryStream();
            for (int p = 8; p + 8 <= d.Length;)
            {
                int len = RdBE(d, p); if (len < 0 || p + 12 + len > d.Length) break;
                string type = System.Text.Encoding.ASCII.GetString(d, p + 4, 4);
                if (type == "IDAT") idat.Write(d, p + 8, len);
                else if (type == "PLTE") { plte = new byte[len]; Array.Copy(d, p + 8, plte, 0, len); }
                else if (type == "tRNS") { trns = new byte[len]; Array.Copy(d, p + 8, trns, 0, len); }
                else if (type == "IEND") break;
                p += 12 + len;
            }
            int ch = ct == 0 ? 1 : ct == 2 ? 3 : ct == 3 ? 1 : ct == 4 ? 2 : ct == 6 ? 4 : 0;
            if (depth != 8 || interlace != 0 || ch == 0 || (ct == 3 && plte == null)) return true;
            byte[] raw;
            try
            {
                idat.Position = 0; var outp = new MemoryStream();
                using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(outp);
                raw = outp.ToArray();
            }
            catch (InvalidDataException) { return true; }
            int stride = w * ch;
            if (raw.Length < (stride + 1) * h) return true;
            var cur = new byte[stride]; var prev = new byte[stride];
            var result = new Color[w * h];
            for (int row = 0; row < h; row++)
            {
                int f = raw[row * (stride + 1)], b0 = row * (stride + 1) + 1;
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= ch ? cur[i - ch] : 0, up = prev[i], c = i >= ch ? prev[i - ch] : 0, x = raw[b0 + i];
                    switch (f)
                    {
                        case 1: x += a; break;
                        case 2: x += up; break;
                        case 3: x += (a + up) >> 1; break;
                        case 4: { int pp = a + up - c, pa = Math.Abs(pp - a), pb = Math.Abs(pp - up), pc = Math.Abs(pp - c); x += pa <= pb && pa <= pc ? a : pb <= pc ? up : c; break; }
                    }
                    cur[i] = (byte)x;
                }
                int y = h - 1 - row;
                for (int xx = 0; xx < w; xx++)
                {
                    int i = xx * ch; Color col;
                    switch (ct)
                    {
                        case 0: col = new Color32(cur[i], cur[i], cur[i], (byte)(trns != null && trns.Length >= 2 && trns[1] == cur[i] ? 0 : 255)); break;
                        case 2: col = new Color32(cur[i], cur[i + 1], cur[i + 2], 255); break;
                        case 3: { int k = cur[i]; col = 3 * k + 2 < plte.Length ? new Color32(plte[3 * k], plte[3 * k + 1], plte[3 * k + 2], (byte)(trns != null && k < trns.Length ? trns[k] : 255)) : new Color32(0, 0, 0, 255); break; }
                        case 4: col = new Color32(cur[i], cur[i], cur[i], cur[i + 1]); break;
                        default: col = new Color32(cur[i], cur[i + 1], cur[i + 2], cur[i + 3]); break;
                    }
                    result[y * w + xx] = col;
                }
                var t = prev; prev = cur; cur = t;
            }
            px = result;
            return true;
        }

        // ---------- JPEG ----------
        internal static bool TryReadJpegSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            for (int p = 2; p + 9 < d.Length;)
            {
                if (d[p] != 0xFF) { p++; continue; }
                int m = d[p + 1];
                if (m == 0xFF) { p++; continue; }
                if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7)) { p += 2; continue; }
                int len = (d[p + 2] << 8) | d[p + 3];
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                {
                    h = (d[p + 5] << 8) | d[p + 6]; w = (d[p + 7] << 8) | d[p + 8];
                    return w > 0 && h > 0;
                }
                p += 2 + len;
            }
            return false;
        }

        static readonly int[] s_LumQ = { 16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55, 14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29, 51, 87, 80, 62, 18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92, 49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99 };
        static readonly int[] s_ChrQ = { 17, 18, 24, 47, 99, 99, 99, 99, 18, 21, 26, 66, 99, 99, 99, 99, 24, 26, 56, 99, 99, 99, 99, 99, 47, 66, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99 };
        static int[] s_ZigZag;
        static int[] ZigZag()
        {
            if (s_ZigZag != null) return s_ZigZag;
            var z = new int[64]; int n = 0;
            for (int s = 0; s < 15; s++)
                if ((s & 1) == 1) { for (int r = Math.Max(0, s - 7); r <= Math.Min(s, 7); r++) z[n++] = r * 8 + (s - r); }
                else { for (int r = Math.Min(s, 7); r >= Math.Max(0, s - 7); r--) z[n++] = r * 8 + (s - r); }
            return s_ZigZag = z;
        }

        sealed class BitWriter
        {
            readonly MemoryStream m_S; int m_Acc, m_N;
            public BitWriter(MemoryStream s) { m_S = s; }
            public void Put(int code, int len)
            {
                for (int i = len - 1; i >= 0; i--)
                {
                    m_Acc = (m_Acc << 1) | ((code >> i) & 1);
                    if (++m_N == 8) { m_S.WriteByte((byte)m_Acc); if (m_Acc == 0xFF) m_S.WriteByte(0); m_Acc = 0; m_N = 0; }
                }
            }
            public void Flush() { while (m_N != 0) Put(1, 1); }
        }

        static int Category(int v) { v = Math.Abs(v); int n = 0; while (v != 0) { n++; v >>= 1; } return n; }
        static void PutValue(BitWriter bw, int v, int size) { if (size > 0) bw.Put(v < 0 ? v + (1 << size) - 1 : v, size); }

        // Huffman tables of fixed lengths (valid baseline JPEG, simple rather than small):
        // DC categories 0..11 take 4-bit codes; the 162 AC symbols (EOB, ZRL, run/size 1..10) take 8-bit codes.
        static List<int> AcSymbols()
        {
            var l = new List<int> { 0x00, 0xF0 };
            for (int run = 0; run < 16; run++) for (int size = 1; size <= 10; size++) l.Add((run << 4) | size);
            return l;
        }

        internal static byte[] EncodeJpeg(int w, int h, Color[] px, int quality)
        {
            quality = Mathf.Clamp(quality, 1, 100);
            int scale = quality < 50 ? 5000 / quality : 200 - quality * 2;
            var zz = ZigZag();
            var qt = new int[2][] { new int[64], new int[64] };
            for (int i = 0; i < 64; i++) { qt[0][i] = Mathf.Clamp((s_LumQ[i] * scale + 50) / 100, 1, 255); qt[1][i] = Mathf.Clamp((s_ChrQ[i] * scale + 50) / 100, 1, 255); }
            var ac = AcSymbols(); var acCode = new int[256]; for (int i = 0; i < ac.Count; i++) acCode[ac[i]] = i;

            var ms = new MemoryStream();
            Action<int> u8 = b => ms.WriteByte((byte)b);
            Action<int> u16 = v => { ms.WriteByte((byte)(v >> 8)); ms.WriteByte((byte)v); };
            u8(0xFF); u8(0xD8);
            u8(0xFF); u8(0xE0); u16(16); foreach (char c in "JFIF") u8(c); u8(0); u8(1); u8(1); u8(0); u16(1); u16(1); u8(0); u8(0);
            for (int t = 0; t < 2; t++) { u8(0xFF); u8(0xDB); u16(67); u8(t); for (int i = 0; i < 64; i++) u8(qt[t][zz[i]]); }
            u8(0xFF); u8(0xC0); u16(17); u8(8); u16(h); u16(w); u8(3);
            u8(1); u8(0x11); u8(0); u8(2); u8(0x11); u8(1); u8(3); u8(0x11); u8(1);
            u8(0xFF); u8(0xC4); u16(2 + 17 + 12); u8(0x00); for (int i = 1; i <= 16; i++) u8(i == 4 ? 12 : 0); for (int i = 0; i < 12; i++) u8(i);
            u8(0xFF); u8(0xC4); u16(2 + 17 + ac.Count); u8(0x10); for (int i = 1; i <= 16; i++) u8(i == 8 ? ac.Count : 0); foreach (int s in ac) u8(s);
            u8(0xFF); u8(0xDA); u16(12); u8(3); u8(1); u8(0x00); u8(2); u8(0x00); u8(3); u8(0x00); u8(0); u8(63); u8(0);

            var cos = new double[8, 8];
            for (int x = 0; x < 8; x++) for (int u = 0; u < 8; u++) cos[x, u] = Math.Cos((2 * x + 1) * u * Math.PI / 16) * (u == 0 ? Math.Sqrt(0.5) : 1.0) * 0.5;
            var bw = new BitWriter(ms);
            var blk = new double[3][] { new double[64], new double[64], new double[64] };
            var tmp = new double[64];
            int[] prevDc = new int[3];
            for (int by = 0; by < h; by += 8)
                for (int bx = 0; bx < w; bx += 8)
                {
                    for (int r = 0; r < 8; r++)
                        for (int c = 0; c < 8; c++)
                        {
                            int ix = Math.Min(bx + c, w - 1), iy = h - 1 - Math.Min(by + r, h - 1);
                            Color col = px[iy * w + ix];
                            double R = B(col.r), G = B(col.g), Bb = B(col.b);
                            blk[0][r * 8 + c] = 0.299 * R + 0.587 * G + 0.114 * Bb - 128;
                            blk[1][r * 8 + c] = -0.168736 * R - 0.331264 * G + 0.5 * Bb;
                            blk[2][r * 8 + c] = 0.5 * R - 0.418688 * G - 0.081312 * Bb;
                        }
                    for (int comp = 0; comp < 3; comp++)
                    {
                        double[] b = blk[comp];
                        for (int r = 0; r < 8; r++) for (int u = 0; u < 8; u++) { double s = 0; for (int x = 0; x < 8; x++) s += b[r * 8 + x] * cos[x, u]; tmp[r * 8 + u] = s; }
                        for (int u = 0; u < 8; u++) for (int v = 0; v < 8; v++) { double s = 0; for (int y = 0; y < 8; y++) s += tmp[y * 8 + u] * cos[y, v]; b[v * 8 + u] = s; }
                        int[] q = qt[comp == 0 ? 0 : 1];
                        int dc = (int)Math.Round(b[0] / q[0]);
                        int diff = dc - prevDc[comp]; prevDc[comp] = dc;
                        int cat = Category(diff); bw.Put(cat, 4); PutValue(bw, diff, cat);
                        int run = 0;
                        for (int k = 1; k < 64; k++)
                        {
                            int v = (int)Math.Round(b[zz[k]] / q[zz[k]]);
                            if (v == 0) { run++; continue; }
                            while (run > 15) { bw.Put(acCode[0xF0], 8); run -= 16; }
                            int size = Math.Min(Category(v), 10); if (size == 10) v = Mathf.Clamp(v, -1023, 1023);
                            bw.Put(acCode[(run << 4) | size], 8); PutValue(bw, v, size); run = 0;
                        }
                        if (run > 0) bw.Put(acCode[0x00], 8);
                    }
                }
            bw.Flush();
            u8(0xFF); u8(0xD9);
            return ms.ToArray();
        }
    }
}
