// Stand-ins for UnityEngine.UI.Toggle and ToggleGroup: a toggle keeps isOn and fires onValueChanged when it changes;
// in a group, turning one on turns the others off, and the last one on stays on unless the group allows none.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public ToggleGroup group { get { return m_Group; } set { m_Group = value; if (m_IsOn && value != null) value.TurnOffOthers(this); } }
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                bool grouped = m_Group != null && m_Group.isActiveAndEnabled;
                if (grouped && !value && m_IsOn && !m_Group.allowSwitchOff && !m_Group.OthersOn(this)) return;
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && grouped) m_Group.TurnOffOthers(this);
                m_OnValueChanged.Invoke(value);
            }
        }
        /// <summary>
        /// Any pointer button flips the toggle here, while Unity's Toggle reacts only to the left
        /// button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && interactable) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        internal bool OthersOn(Toggle toggle)
        {
            foreach (Object o in Engine.SceneObjects(typeof(Toggle)))
                if (o != toggle && ((Toggle)o).group == this && ((Toggle)o).isOn) return true;
            return false;
        }
        internal void TurnOffOthers(Toggle toggle)
        {
            foreach (Object o in Engine.SceneObjects(typeof(Toggle)))
                if (o != toggle && ((Toggle)o).group == this) ((Toggle)o).isOn = false;
        }
    }
}
