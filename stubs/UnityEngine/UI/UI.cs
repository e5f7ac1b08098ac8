// Stand-in for UnityEngine.UI (Unity UI): graphics and controls that keep their values and raise their events; nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private int m_FontSize = 14;
        public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }

        // No font metrics here: each character is taken as half the font size wide, each line as the font size high.
        public virtual float preferredWidth
        {
            get { int n = 0; foreach (string l in m_Text.Split('\n')) n = Math.Max(n, l.Length); return n * m_FontSize * 0.5f; }
        }
        public virtual float preferredHeight => m_Text.Length == 0 ? 0f : m_Text.Split('\n').Length * m_FontSize;
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private bool m_PreserveAspect;
        [SerializeField] private float m_FillAmount = 1f;
        [SerializeField] private int m_FillOrigin;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public bool preserveAspect { get => m_PreserveAspect; set => m_PreserveAspect = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public int fillOrigin { get => m_FillOrigin; set => m_FillOrigin = value; }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        /// <summary>
        /// Returns only the flag; Unity's also answers false when a parent CanvasGroup blocks
        /// interaction.
        /// </summary>
        public virtual bool IsInteractable() => m_Interactable;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        /// <summary>
        /// Nothing here turns pointer or submit input into a click, so onClick runs only when code
        /// invokes it, unlike Unity's Button.
        /// </summary>
        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] protected float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
        public virtual float value { get => m_Value; set => Set(value); }
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        protected virtual void Set(float input, bool sendCallback = true)
        {
            // Clamped between 0 and maxValue, whereas Unity's Slider clamps between minValue and
            // maxValue and rounds when wholeNumbers is set.
            float v = Mathf.Clamp(input, 0f, m_MaxValue);
            if (m_Value == v) return;
            m_Value = v;
            if (sendCallback) m_OnValueChanged.Invoke(v);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Value;
        /// <summary>
        /// Only clamped and stored; Unity's Scrollbar raises onValueChanged when its value changes.
        /// </summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    // Raises onValueChanged after a frame in which its content moved (dragged, or placed by code), as Unity's LateUpdate does.
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        private Vector3 prevContentPosition;

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public Vector2 normalizedPosition
        {
            get
            {
                Rect v = ((RectTransform)transform).rect, c = m_Content.rect;
                Vector3 p = m_Content.localPosition;
                float dx = c.width - v.width, dy = c.height - v.height;
                return new Vector2(dx > 0f ? (v.x - (p.x + c.x)) / dx : 0f, dy > 0f ? (v.y - (p.y + c.y)) / dy : 0f);
            }
        }

        protected virtual void OnEnable() { if (m_Content != null) prevContentPosition = m_Content.localPosition; }

        protected virtual void LateUpdate()
        {
            if (m_Content == null || m_Content.localPosition == prevContentPosition) return;
            prevContentPosition = m_Content.localPosition;
            m_OnValueChanged.Invoke(normalizedPosition);
        }
    }

    public abstract class LayoutGroup : UIBehaviour { }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
