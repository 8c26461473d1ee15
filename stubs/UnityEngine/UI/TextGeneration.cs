// Stands in for the Unity engine: text layout for UI Text (wrap modes, TextGenerationSettings, TextGenerator, UIVertex), estimated from character counts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public struct UIVertex
    {
        public Vector3 position;
    }

    public struct TextGenerationSettings
    {
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
    }

    // No glyphs exist: a full-width character advances by the font size, others by 0.55 of it (as Font.GetCharacterInfo).
    public sealed class TextGenerator
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        public TextGenerator(int initialCapacity) { m_Verts.Capacity = Math.Max(0, initialCapacity) * 4; }

        internal static bool IsWide(char ch) => ch >= 0x1100 && (ch <= 0x115F || (ch >= 0x2E80 && ch <= 0xA4CF) || (ch >= 0xAC00 && ch <= 0xD7A3) || (ch >= 0xF900 && ch <= 0xFAFF) || (ch >= 0xFE30 && ch <= 0xFE4F) || (ch >= 0xFF00 && ch <= 0xFF60) || (ch >= 0xFFE0 && ch <= 0xFFE6));
        internal static float Advance(char ch, int size) => IsWide(ch) ? size : (float)Math.Round(size * 0.55);

        // Rich-text tags are dropped when richText is set.
        internal static string Visible(string s, bool richText) =>
            !richText || s.IndexOf('<') < 0 ? s : System.Text.RegularExpressions.Regex.Replace(s, "</?(b|i|size(=[^>]*)?|color(=[^>]*)?|material(=[^>]*)?|quad[^>]*)>", "");

        // Splits into lines at '\n' and, when wrapping with a known width, where the next character would pass maxWidth; each line with its characters' advances.
        internal static List<List<(char c, float w)>> Layout(string s, int size, float maxWidth)
        {
            var lines = new List<List<(char, float)>>();
            foreach (var text in s.Split('\n'))
            {
                var line = new List<(char, float)>(); float w = 0f;
                foreach (var c in text)
                {
                    float a = Advance(c, size);
                    if (maxWidth > 0f && w > 0f && w + a > maxWidth) { lines.Add(line); line = new List<(char, float)>(); w = 0f; }
                    line.Add((c, a)); w += a;
                }
                lines.Add(line);
            }
            return lines;
        }

        // One quad (four vertices) per visible character, laid out from the upper left of the extents, centred on the pivot.
        public bool Populate(string str, TextGenerationSettings settings)
        {
            m_Verts.Clear();
            int size = settings.fontSize > 0 ? settings.fontSize : 14;
            float spacing = settings.lineSpacing == 0f ? 1f : settings.lineSpacing;
            var ext = settings.generationExtents;
            var lines = Layout(Visible(str ?? "", settings.richText), size, settings.horizontalOverflow == HorizontalWrapMode.Wrap ? ext.x : 0f);
            float left = -ext.x * settings.pivot.x, top = ext.y * (1f - settings.pivot.y);
            for (int l = 0; l < lines.Count; l++)
            {
                float x = left, y0 = top - l * size * spacing, y1 = y0 - size;
                foreach (var (c, a) in lines[l])
                {
                    m_Verts.Add(new UIVertex { position = new Vector3(x, y0, 0f) });
                    m_Verts.Add(new UIVertex { position = new Vector3(x + a, y0, 0f) });
                    m_Verts.Add(new UIVertex { position = new Vector3(x + a, y1, 0f) });
                    m_Verts.Add(new UIVertex { position = new Vector3(x, y1, 0f) });
                    x += a;
                }
            }
            return true;
        }

        public IList<UIVertex> verts => m_Verts.AsReadOnly();
        public int vertexCount => m_Verts.Count;
    }
}
