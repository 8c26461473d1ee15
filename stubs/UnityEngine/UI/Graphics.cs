// Stands in for the Unity engine: UnityEngine.UI graphics (Graphic, Text, Image, RawImage, Mask, Shadow/Outline); values are kept, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public static class GraphicRegistry
    {
        // The enabled graphics whose nearest parent Canvas is canvas.
        public static IList<Graphic> GetGraphicsForCanvas(Canvas canvas)
        {
            var list = new List<Graphic>();
            if (canvas == null) return list;
            foreach (var g in canvas.GetComponentsInChildren<Graphic>())
                if (g.isActiveAndEnabled && g.canvas == canvas) list.Add(g);
            return list;
        }
    }

    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        public static Material defaultGraphicMaterial => s_DefaultUI ??= new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };

        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        RectTransform m_RectTransform;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get; set; } = true;
        public virtual Material defaultMaterial => defaultGraphicMaterial;
        public virtual Material material { get => m_Material != null ? m_Material : defaultMaterial; set => m_Material = value; }
        public virtual Texture mainTexture => null;
        // Nothing is drawn by a canvas here, so every graphic reports the "not drawn" depth.
        public int depth => -1;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public RectTransform rectTransform => m_RectTransform != null ? m_RectTransform : (m_RectTransform = GetComponent<RectTransform>());

        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }

        public virtual bool Raycast(Vector2 sp, Camera eventCamera) => isActiveAndEnabled;
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public override Texture mainTexture => font != null && font.material != null ? font.material.mainTexture : null;

        // Sizes estimated as TextGenerator lays text out: wide (CJK) characters take the font size, others 0.55 of it;
        // the height wraps at the rect's width when horizontalOverflow is Wrap.
        public virtual float preferredWidth
        {
            get { float m = 0f; foreach (var line in TextGenerator.Layout(TextGenerator.Visible(m_Text, supportRichText), fontSize, 0f)) { float w = 0f; foreach (var (_, a) in line) w += a; m = Math.Max(m, w); } return m; }
        }
        public virtual float preferredHeight
        {
            get
            {
                if (m_Text.Length == 0) return 0f;
                float maxW = horizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null ? rectTransform.rect.width : 0f;
                return TextGenerator.Layout(TextGenerator.Visible(m_Text, supportRichText), fontSize, maxW).Count * fontSize * lineSpacing;
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings
        {
            generationExtents = extents, font = font, fontSize = fontSize, fontStyle = fontStyle, textAnchor = alignment, lineSpacing = lineSpacing,
            richText = supportRichText, color = color, resizeTextForBestFit = resizeTextForBestFit, resizeTextMinSize = resizeTextMinSize,
            resizeTextMaxSize = resizeTextMaxSize, horizontalOverflow = horizontalOverflow, verticalOverflow = verticalOverflow, scaleFactor = 1f,
            pivot = rectTransform != null ? rectTransform.pivot : new Vector2(0.5f, 0.5f),
        };
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }

        float m_FillAmount = 1f;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => activeSprite; set => m_OverrideSprite = value; }
        Sprite m_OverrideSprite;
        Sprite activeSprite => m_OverrideSprite != null ? m_OverrideSprite : sprite;
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }
        public bool preserveAspect { get; set; }
        public override Texture mainTexture => activeSprite == null ? (material != null ? material.mainTexture : null) : activeSprite.texture;

        // The rect takes the sprite's pixel size.
        public override void SetNativeSize()
        {
            var s = activeSprite;
            if (s == null || rectTransform == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public override Texture mainTexture => texture;
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
        public Graphic graphic => GetComponent<Graphic>();
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public Graphic graphic => GetComponent<Graphic>();
    }

    public class Shadow : BaseMeshEffect
    {
        Vector2 m_EffectDistance = new Vector2(1f, -1f);
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance
        {
            get => m_EffectDistance;
            set => m_EffectDistance = new Vector2(Mathf.Clamp(value.x, -600f, 600f), Mathf.Clamp(value.y, -600f, 600f));
        }
        public bool useGraphicAlpha { get; set; } = true;
    }

    public class Outline : Shadow { }
}
