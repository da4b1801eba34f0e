// Stand-in for UnityEngine.Component and Behaviour: the part of an object that a script or an engine feature is.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Component passes its name, tag, component lookups and messages on to its GameObject, and
    /// adds an internal per-frame hook for engine features; Behaviour's enabled setter sends
    /// OnEnable or OnDisable only after Awake and while its object is live.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_Started;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }

        // Engine features (physics, animation, audio) that move with the frames override this.
        internal virtual void EngineFrame() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Awoken && m_GameObject.Live) Engine.Invoke(this, value ? "OnEnable" : "OnDisable", null, false);
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }
    }
}
