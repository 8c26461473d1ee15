/*
 * Locates laid-out characters of a UI Text by regenerating its mesh with a TextGenerator and
 * averaging each character's four vertices. The string overload returns the midpoint of a
 * fragment's first and last characters, and both overloads divide their result by the canvas scale
 * factor.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public static class TextMoveHelper
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Vector3 GetPosAtText(Canvas canvas, Text text, string strFragment, int pos)
    {
        // An absent fragment gives -1, which the int overload turns into zero.
        int charIndex = text.text.IndexOf(strFragment);
        Vector3 tp = Vector3.zero;
        if (charIndex > -1)
        {
            // Indices here are 1-based: for a fragment at index 5 with length 3, characters 6 and
            // 8 are averaged.
            Vector3 pos1 = GetPosAtText(canvas, text, charIndex + 1, pos);
            Vector3 pos2 = GetPosAtText(canvas, text, charIndex + strFragment.Length, pos);
            tp = (pos1 + pos2) * 0.5f;
        }
        else
        {
            tp = GetPosAtText(canvas, text, charIndex, pos);
        }
        return tp;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Vector3 GetPosAtText(Canvas canvas, Text text, int charIndex, int pos)
    {
        string str = text.text;
        Vector3 pos1 = Vector3.zero;
        if (charIndex <= str.Length && charIndex > 0)
        {
            TextGenerator tg = new TextGenerator(str.Length);
            Rect rect = text.gameObject.GetComponent<RectTransform>().rect;
            Vector2 s = rect.size;
            tg.Populate(str, text.GetGenerationSettings(s));
            // Each character occupies four consecutive vertices, so 1-based index 3 starts at
            // vertex 8.
            int pos0 = charIndex * 4 - 4;
            if (pos0 < tg.vertexCount)
            {
                pos1 = (tg.verts[pos0].position + tg.verts[pos0 + 1].position + tg.verts[pos0 + 2].position + tg.verts[pos0 + 3].position) / 4f;
            }
        }
        pos1 /= canvas.scaleFactor;
        return pos1;
    }
}
