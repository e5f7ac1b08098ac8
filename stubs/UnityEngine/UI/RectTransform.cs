// Stand-in for UnityEngine.RectTransform, Canvas, Font and FontStyle (Unity engine): a Transform with anchors, pivot and size.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField] private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField] private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get => m_AnchorMin; set { Vector2 a = anchoredPosition; m_AnchorMin = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get => m_AnchorMax; set { Vector2 a = anchoredPosition; m_AnchorMax = value; anchoredPosition = a; } }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }

        // localPosition holds the pivot's place; anchoredPosition is it relative to the anchor reference point in the parent's rect.
        public Vector2 anchoredPosition
        {
            get { Vector3 l = localPosition; Vector2 r = AnchorReference(); return new Vector2(l.x - r.x, l.y - r.y); }
            set { Vector2 r = AnchorReference(); localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z); }
        }

        public Vector2 offsetMin
        {
            get => new Vector2(anchoredPosition.x - m_SizeDelta.x * m_Pivot.x, anchoredPosition.y - m_SizeDelta.y * m_Pivot.y);
            set
            {
                Vector2 o = value - offsetMin;
                m_SizeDelta -= o;
                anchoredPosition += new Vector2(o.x * (1f - m_Pivot.x), o.y * (1f - m_Pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get => new Vector2(anchoredPosition.x + m_SizeDelta.x * (1f - m_Pivot.x), anchoredPosition.y + m_SizeDelta.y * (1f - m_Pivot.y));
            set
            {
                Vector2 o = value - offsetMax;
                m_SizeDelta += o;
                anchoredPosition += new Vector2(o.x * m_Pivot.x, o.y * m_Pivot.y);
            }
        }

        public Rect rect
        {
            get
            {
                Rect p = ParentRect();
                float w = p.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x, h = p.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y;
                return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
            }
        }

        private Rect ParentRect() => parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

        private Vector2 AnchorReference()
        {
            Rect p = ParentRect();
            return new Vector2(p.x + p.width * Mathf.Lerp(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x), p.y + p.height * Mathf.Lerp(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
        }
    }

    public sealed class Canvas : Behaviour
    {
        /// <summary>
        /// Empty here; Unity's ForceUpdateCanvases runs pending layout and canvas updates.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public class Font : Object { }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}
