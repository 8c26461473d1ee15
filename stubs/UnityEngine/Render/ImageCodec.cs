// Stands in for the Unity engine: the image encoding behind Texture2D.EncodeToPNG/EncodeToJPG/LoadImage, glue to StbImageWriteSharp and StbImageSharp.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    internal static class ImageCodec
    {
        static byte B(float v) { return (byte)Mathf.Clamp(Mathf.RoundToInt(v * 255f), 0, 255); }

        // pixels bottom row first (Unity's order); image files go top row first
        static byte[] TopDown(int w, int h, Color[] px, int ch)
        {
            var d = new byte[w * h * ch];
            int o = 0;
            for (int y = h - 1; y >= 0; y--)
                for (int x = 0; x < w; x++)
                {
                    Color c = px[y * w + x];
                    d[o++] = B(c.r); d[o++] = B(c.g); d[o++] = B(c.b);
                    if (ch == 4) d[o++] = B(c.a);
                }
            return d;
        }

        internal static byte[] EncodePng(int w, int h, Color[] px, bool alpha)
        {
            var ms = new MemoryStream();
            new ImageWriter().WritePng(TopDown(w, h, px, alpha ? 4 : 3), w, h, alpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
            return ms.ToArray();
        }

        internal static byte[] EncodeJpeg(int w, int h, Color[] px, int quality)
        {
            var ms = new MemoryStream();
            new ImageWriter().WriteJpg(TopDown(w, h, px, 3), w, h, StbImageWriteSharp.ColorComponents.RedGreenBlue, ms, Mathf.Clamp(quality, 1, 100));
            return ms.ToArray();
        }

        // PNG and JPEG only (as Unity); alpha: the PNG has an alpha channel or a transparent pixel
        internal static bool TryDecode(byte[] d, out int w, out int h, out Color[] px, out bool alpha)
        {
            w = h = 0; px = null; alpha = false;
            bool png = d != null && d.Length > 8 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G';
            bool jpg = d != null && d.Length > 3 && d[0] == 0xFF && d[1] == 0xD8;
            if (!png && !jpg) return false;
            ImageResult img;
            try { img = ImageResult.FromMemory(d, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            if (img == null || img.Width <= 0 || img.Height <= 0) return false;
            w = img.Width; h = img.Height; px = new Color[w * h];
            byte[] s = img.Data;
            for (int row = 0; row < h; row++)
                for (int x = 0; x < w; x++)
                {
                    int i = (row * w + x) * 4;
                    px[(h - 1 - row) * w + x] = new Color32(s[i], s[i + 1], s[i + 2], s[i + 3]);
                    if (s[i + 3] != 255) alpha = true;
                }
            alpha = png && (alpha || img.SourceComp == StbImageSharp.ColorComponents.GreyAlpha || img.SourceComp == StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            return true;
        }
    }
}
