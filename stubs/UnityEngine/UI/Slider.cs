// Stand-in for UnityEngine.UI.Slider (left to right): keeps a value clamped to its range and fires onValueChanged when
// it changes; pressing or dragging the pointer on it sets the value at the pointer.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Selectable, IPointerDownHandler, IDragHandler
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (v == m_Value) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData) { OnDrag(eventData); }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive() || !interactable) return;
            Rect r = RectTransformUtility.ScreenRect((RectTransform)transform);
            if (r.width > 0f) value = Mathf.Lerp(m_MinValue, m_MaxValue, (eventData.position.x - r.x) / r.width);
        }
    }
}
