// Stands in for the Unity engine: UnityEngine.UI graphics (Graphic, Text, Image, RawImage, Shadow/Outline); values are kept, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public static class GraphicRegistry
    {
        // The enabled graphics whose nearest Canvas (on themselves or a parent) is canvas.
        public static IList<Graphic> GetGraphicsForCanvas(Canvas canvas)
        {
            var list = new List<Graphic>();
            if (canvas == null) return list;
            foreach (var g in canvas.GetComponentsInChildren<Graphic>())
                if (g.isActiveAndEnabled && g.GetComponentInParent<Canvas>() == canvas) list.Add(g);
            return list;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        Material m_Material;
        Color m_Color = Color.white;
        RectTransform m_RectTransform;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get; set; } = true;
        // Without a material of its own a graphic reports the shared default UI material, never null.
        public virtual Material material
        {
            get => m_Material != null ? m_Material : defaultMaterial;
            set => m_Material = value;
        }
        public virtual Material defaultMaterial => s_DefaultUI ??= new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
        // The canvas's draw order of this graphic, -1 when not drawn (see Extra/Platform.cs).
        public int depth => GraphicDepth.Of(this);
        public RectTransform rectTransform => m_RectTransform != null ? m_RectTransform : (m_RectTransform = GetComponent<RectTransform>());

        public virtual bool Raycast(Vector2 sp, Camera eventCamera) => isActiveAndEnabled;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string m_Text = string.Empty;
        public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public int resizeTextMaxSize { get; set; } = 40;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }

        // Sizes estimated as TextGenerator lays text out (rich-text tags dropped): wide (CJK) characters take the font size,
        // others 0.55 of it; the height wraps at the rect's width when horizontalOverflow is Wrap.
        public virtual float preferredWidth
        {
            get { float m = 0f; foreach (var line in TextGenerator.Layout(TextGenerator.Visible(m_Text, true), fontSize, 0f)) { float w = 0f; foreach (var (_, a) in line) w += a; m = Math.Max(m, w); } return m; }
        }
        public virtual float preferredHeight
        {
            get
            {
                if (m_Text.Length == 0) return 0f;
                float maxW = horizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null ? rectTransform.rect.width : 0f;
                return TextGenerator.Layout(TextGenerator.Visible(m_Text, true), fontSize, maxW).Count * fontSize;
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings
        {
            generationExtents = extents, fontSize = fontSize, lineSpacing = 1f, richText = true, horizontalOverflow = horizontalOverflow,
            pivot = rectTransform != null ? rectTransform.pivot : new Vector2(0.5f, 0.5f),
        };
    }

    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;
        Sprite m_OverrideSprite;
        public Sprite sprite { get; set; }
        // Reads back the sprite shown: the override when set, else sprite.
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : sprite; set => m_OverrideSprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        // The rect takes the shown sprite's pixel size (the stand-in's sprites cover their whole texture).
        public void SetNativeSize()
        {
            var s = overrideSprite;
            if (s == null || s.texture == null || rectTransform == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(s.texture.width, s.texture.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public abstract class BaseMeshEffect : UIBehaviour { }
    public class Shadow : BaseMeshEffect { }
    public class Outline : Shadow { }
}
