// Stand-in for Unity's UI graphics (UnityEngine.UI Graphic, Image, Text): they hold what the scripts set; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        public virtual Material material { get; set; }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite { get; set; }
        public Type type { get; set; }

        float m_FillAmount = 1f;
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // The sprite's own size in pixels.
        public override void SetNativeSize()
        {
            // Unity divides the rect by pixelsPerUnit and pins anchorMax to anchorMin; this stub
            // copies the raw rect size only.
            if (sprite != null)
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = string.Empty;
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }

        // A plain estimate: glyphs 0.6 of the font size wide, lines 1.2 of it high.
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in (text ?? string.Empty).Split('\n'))
                    longest = System.Math.Max(longest, line.Length);
                return longest * fontSize * 0.6f;
            }
        }

        public float preferredHeight
        {
            get { return (text ?? string.Empty).Split('\n').Length * fontSize * 1.2f; }
        }
    }
}
