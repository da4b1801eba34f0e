// Stand-in for UnityEngine.UI.ScrollRect: dragging on it moves its content within the view (clamped, with no inertia)
// and fires onValueChanged with the normalized position (0 = left/bottom, 1 = right/top).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        Rect View { get { return RectTransformUtility.ScreenRect(m_Viewport != null ? m_Viewport : (RectTransform)transform); } }
        public Vector2 normalizedPosition
        {
            get
            {
                Rect v = View, c = RectTransformUtility.ScreenRect(m_Content);
                return new Vector2(Normalized(v.x, v.width, c.x, c.width), Normalized(v.y, v.height, c.y, c.height));
            }
            set
            {
                Rect v = View, c = RectTransformUtility.ScreenRect(m_Content);
                Move(new Vector2(v.x - value.x * Math.Max(0f, c.width - v.width) - c.x, v.y - value.y * Math.Max(0f, c.height - v.height) - c.y));
            }
        }
        static float Normalized(float view, float viewSize, float content, float contentSize)
        {
            // Content no larger than the view gives 0 here, while Unity gives 0 or 1, depending on
            // whether the view's edge lies past the content's.
            return contentSize > viewSize ? Mathf.Clamp01((view - content) / (contentSize - viewSize)) : 0f;
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData)
        {
            // Drags with any pointer button move the content here, while Unity's ScrollRect
            // ignores drags that are not made with the left button.
            if (!IsActive() || m_Content == null) return;
            Rect v = View, c = RectTransformUtility.ScreenRect(m_Content);
            Vector2 d = eventData.delta;
            d.x = m_Horizontal && c.width > v.width ? Mathf.Clamp(d.x, v.xMax - c.xMax, v.x - c.x) : 0f;
            d.y = m_Vertical && c.height > v.height ? Mathf.Clamp(d.y, v.yMax - c.yMax, v.y - c.y) : 0f;
            Move(d);
        }
        // Moves the content by a screen offset and reports the new position.
        void Move(Vector2 screenDelta)
        {
            if (screenDelta == Vector2.zero) return;
            Vector3 scale = m_Content.parent != null ? m_Content.parent.lossyScale : Vector3.one;
            m_Content.localPosition += new Vector3(screenDelta.x / scale.x, screenDelta.y / scale.y, 0f);
            m_OnValueChanged.Invoke(normalizedPosition);
        }
    }
}
