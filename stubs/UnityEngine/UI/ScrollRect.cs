// Stand-in for UnityEngine.UI (Unity UI): ScrollRect. Normalized positions clamp to 0..1, move the content and raise
// onValueChanged when they change.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        /// <summary>
        /// Only Elastic is defined here, whereas Unity's ScrollRect.MovementType also has
        /// Unrestricted (0) and Clamped (2).
        /// </summary>
        public enum MovementType { Elastic = 1 }

        [System.Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] private float m_Elasticity = 0.1f;
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_DecelerationRate = 0.135f;
        [SerializeField] private float m_ScrollSensitivity = 1f;
        [SerializeField] private Scrollbar m_HorizontalScrollbar;
        [SerializeField] private Scrollbar m_VerticalScrollbar;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        [System.NonSerialized] private Vector2 m_Normalized = new Vector2(0f, 1f);

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
        public float elasticity { get { return m_Elasticity; } set { m_Elasticity = value; } }
        public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }
        public float decelerationRate { get { return m_DecelerationRate; } set { m_DecelerationRate = value; } }
        public float scrollSensitivity { get { return m_ScrollSensitivity; } set { m_ScrollSensitivity = value; } }
        public Scrollbar horizontalScrollbar { get { return m_HorizontalScrollbar; } set { m_HorizontalScrollbar = value; } }
        public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }
        public ScrollRectEvent onValueChanged
        {
            get { if (m_OnValueChanged == null) m_OnValueChanged = new ScrollRectEvent(); return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>
        /// Only the vertical position can be set here, whereas Unity also has
        /// horizontalNormalizedPosition and normalizedPosition.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get { return m_Normalized.y; }
            set { SetNormalized(new Vector2(m_Normalized.x, Mathf.Clamp01(value))); }
        }

        private void SetNormalized(Vector2 v)
        {
            if (v.x == m_Normalized.x && v.y == m_Normalized.y) return;
            m_Normalized = v;
            MoveContent();
            onValueChanged.Invoke(v);
        }

        /// <summary>Moves the content so the hidden part above/left of the view matches the position (1 = top, 0 = left).</summary>
        private void MoveContent()
        {
            if (m_Content == null) return;
            RectTransform view = m_Viewport != null ? m_Viewport : transform as RectTransform;
            if (view == null) return;
            Vector2 pos = m_Content.anchoredPosition;
            // Unity works out the offset from the content's bounds within the viewport, while this
            // stub takes it straight from the two rect sizes and ignores pivots and anchors.
            float hiddenX = m_Content.rect.width - view.rect.width, hiddenY = m_Content.rect.height - view.rect.height;
            if (m_Horizontal && hiddenX > 0f) pos.x = -m_Normalized.x * hiddenX;
            if (m_Vertical && hiddenY > 0f) pos.y = (1f - m_Normalized.y) * hiddenY;
            m_Content.anchoredPosition = pos;
        }
    }

    public class Mask : MonoBehaviour
    {
        [SerializeField] private bool m_ShowMaskGraphic = true;
        public bool showMaskGraphic { get { return m_ShowMaskGraphic; } set { m_ShowMaskGraphic = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
}
