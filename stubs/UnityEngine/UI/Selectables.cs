// Stand-ins for the UI's controls (UnityEngine.UI): they keep their values and fire their events when the host
// clicks or types into them. A button is clicked through the event system, as in Unity.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        // The graphic that shows the control's state; the editor sets it to the object's own image.
        public Image image { get { return m_TargetGraphic as Image ?? GetComponent<Image>(); } set { m_TargetGraphic = value; } }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && interactable) m_OnClick.Invoke(); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}
