// Stand-in for UnityEngine.UI.InputField: keeps its text (cut to characterLimit when that is set) and fires
// onValueChanged when it changes and onEndEdit when the user ends typing (the host's type command).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = string.Empty;
        [SerializeField] int m_CharacterLimit;
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = value; text = m_Text; } }
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? string.Empty;
                if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
                if (v == m_Text) return;
                m_Text = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }
}
