// Stands in for the Unity engine: Texture, Texture2D (pixels kept in an array, real PNG/JPEG encoding), RenderTexture, Sprite, Font and CharacterInfo.
using System;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public abstract class Texture : Object
    {
        internal int m_Width, m_Height;
        public virtual int width { get { return m_Width; } }
        public virtual int height { get { return m_Height; } }
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;
        TextureFormat format;

        Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }

        void Resize(int w, int h) { m_Width = Math.Max(1, w); m_Height = Math.Max(1, h); m_Pixels = new Color[m_Width * m_Height]; }
        bool HasAlpha { get { return format != TextureFormat.RGB24; } }
        Color Stored(Color c) { if (!HasAlpha) c.a = 1f; return c; }

        void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = Stored(color); }
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != m_Pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            for (int i = 0; i < colors.Length; i++) m_Pixels[i] = Stored(colors[i]);
        }
        public void Apply() { }

        // nothing is rendered: the read area gets the clear colour
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            int w = (int)source.width, h = (int)source.height;
            for (int y = destY; y < destY + h; y++)
                for (int x = destX; x < destX + w; x++) SetPixel(x, y, Color.clear);
        }

        public byte[] EncodeToPNG() { return ImageCodec.EncodePng(m_Width, m_Height, m_Pixels, HasAlpha); }
        public byte[] EncodeToJPG() { return EncodeToJPG(75); }
        public byte[] EncodeToJPG(int quality) { return ImageCodec.EncodeJpeg(m_Width, m_Height, m_Pixels, quality); }

        // PNG and JPEG are decoded; anything else leaves the texture as it was
        public bool LoadImage(byte[] data)
        {
            int w, h; Color[] px; bool alpha;
            if (!ImageCodec.TryDecode(data, out w, out h, out px, out alpha)) return false;
            format = alpha ? TextureFormat.ARGB32 : TextureFormat.RGB24;
            m_Width = w; m_Height = h; m_Pixels = px;
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }
        /// <summary>
        /// Always a new texture here, while Unity may hand back a pooled one released earlier.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public void DiscardContents() { }
    }

    public sealed class Sprite : Object
    {
        Sprite() { }
        public Texture2D texture { get; private set; }
        /// <summary>
        /// rect and pivot are ignored here, so the sprite knows only its texture, unlike Unity,
        /// which crops to rect and places the pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = "" }; }
    }

    public struct CharacterInfo
    {
        public int advance { get; set; }
    }

    public sealed class Font : Object
    {
        public Material material { get; set; }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        // no glyphs exist: full-width characters advance by the size, others by a bit more than half of it
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            int s = size > 0 ? size : 14;
            bool wide = ch >= 0x1100 && (ch <= 0x115F || (ch >= 0x2E80 && ch <= 0xA4CF) || (ch >= 0xAC00 && ch <= 0xD7A3) || (ch >= 0xF900 && ch <= 0xFAFF) || (ch >= 0xFE30 && ch <= 0xFE4F) || (ch >= 0xFF00 && ch <= 0xFF60) || (ch >= 0xFFE0 && ch <= 0xFFE6));
            info = new CharacterInfo { advance = wide ? s : (int)Math.Round(s * 0.55) };
            return true;
        }
    }
}
