// Stand-in for UnityEngine.UI graphics: Graphic, Image, RawImage, Text, masks and mesh effects, holding the values set.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [NonSerialized] List<UnityAction> dirtyVertices;
        public Color color { get; set; } = Color.white;
        static Material defaultGraphicMaterial;
        Material m_Material;
        public static Material defaultMaterial => defaultGraphicMaterial ?? (defaultGraphicMaterial = new Material((Shader)null) { name = "Default UI Material" });
        public virtual Material material { get => m_Material ?? defaultMaterial; set => m_Material = value; }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => (RectTransform)transform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public virtual Texture mainTexture => null;
        public virtual void SetNativeSize() { }
        public void RegisterDirtyVerticesCallback(UnityAction action) => (dirtyVertices ??= new List<UnityAction>()).Add(action);
        public void UnregisterDirtyVerticesCallback(UnityAction action) => dirtyVertices?.Remove(action);
        /// <summary>
        /// Only runs the registered callbacks here; Unity also queues the graphic for a canvas
        /// rebuild.
        /// </summary>
        public virtual void SetVerticesDirty() { if (dirtyVertices != null) foreach (UnityAction a in dirtyVertices.ToArray()) a(); }
        public virtual void SetAllDirty() => SetVerticesDirty();
        public virtual void SetMaterialDirty() { }
        /// <summary>
        /// Sets color at once and ignores duration and ignoreTimeScale in this stub, unlike Unity,
        /// which tweens the canvas renderer's alpha over time and leaves color unchanged.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { Color c = color; c.a = alpha; color = c; }
        /// <summary>
        /// Sets color at once, ignoring duration and useAlpha, unlike Unity, which tweens the
        /// canvas renderer's colour over time and leaves color unchanged.
        /// </summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => color = targetColor;
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }

        float fill = 1f;
        public Sprite sprite { get; set; }
        /// <summary>
        /// In this stub, overrideSprite is the same value as sprite. In Unity, setting it leaves
        /// sprite alone and only takes precedence over sprite while it is set.
        /// </summary>
        public Sprite overrideSprite { get => sprite; set => sprite = value; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public int fillOrigin { get; set; }
        public bool fillClockwise { get; set; } = true;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public bool preserveAspect { get; set; }
        public override Texture mainTexture => sprite?.texture;
        // The sprite's pixel size (a placeholder sprite is 1x1).
        public override void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
        public override Texture mainTexture => texture;
        public override void SetNativeSize()
        {
            if (texture != null) rectTransform.sizeDelta = new Vector2(texture.width * uvRect.width, texture.height * uvRect.height);
        }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    public class Text : MaskableGraphic
    {
        string content = "";
        public string text
        {
            get => content;
            set { string v = value ?? ""; if (v == content) return; content = v; SetVerticesDirty(); }
        }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }

        // Layout estimate: ASCII glyphs are half an em wide, others a full em; wrapping at the rect's width.
        static float Width(string line, int size)
        {
            float w = 0;
            foreach (char c in line) w += c < 128 ? size * 0.5f : size;
            return w;
        }
        public float preferredWidth
        {
            get
            {
                float w = 0;
                foreach (string line in content.Split('\n')) w = Math.Max(w, Width(line, fontSize));
                return w;
            }
        }
        public float preferredHeight
        {
            get
            {
                float box = rectTransform.rect.width;
                int lines = 0;
                foreach (string line in content.Split('\n'))
                    lines += horizontalOverflow == HorizontalWrapMode.Wrap && box > 0 ? Math.Max(1, (int)Math.Ceiling(Width(line, fontSize) / box)) : 1;
                return lines * fontSize * lineSpacing;
            }
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour { }
    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
        public bool useGraphicAlpha { get; set; } = true;
    }
    public class Outline : Shadow { }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }
    public class RectMask2D : UIBehaviour { }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
