// Stand-in for UnityEngine.GameObject: components, active state with its messages, tags, layers, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;
        internal bool m_DontDestroy;
        Transform m_Transform;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_InScene = !Engine.s_BuildingAsset;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (m_InScene) Engine.AddRoot(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf) return false;
                Transform p = m_Transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        internal bool Live { get { return m_InScene && activeInHierarchy; } }
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        /// <summary>
        /// Unity accepts only layers 0 to 31 and logs an error for any other value; this stub
        /// stores any int.
        /// </summary>
        public int layer { get; set; }
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = Live;
            m_ActiveSelf = value;
            bool now = Live;
            if (was != now) Engine.HierarchyActivation(this, now);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            // Unity's RequireComponent can name three types; only the first two are read here, so
            // a third required type is not added.
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type rt in new[] { req.m_Type0, req.m_Type1 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            if (typeof(RectTransform) == type)
            {
                if (m_Transform is RectTransform) return m_Transform;
                RectTransform rt = new RectTransform();
                rt.m_GameObject = this;
                m_Transform.MoveTo(rt);
                m_Components[m_Components.IndexOf(m_Transform)] = rt;
                m_Transform = rt;
                return rt;
            }
            Component c = Engine.Create(type);
            c.m_GameObject = this;
            Serialization.FillDefaults(c);
            m_Components.Add(c);
            if (Live) Engine.Wake(c);
            return c;
        }
        internal void AttachTransform(Transform t)
        {
            m_Components[m_Components.IndexOf(m_Transform)] = t;
            m_Transform = t;
            t.m_GameObject = this;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { List<T> l = new List<T>(); Collect(l, false, true, false); return l.ToArray(); }
        public Component[] GetComponents(Type type)
        {
            List<Component> l = new List<Component>();
            foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) l.Add(c);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> l = new List<T>();
            Collect(l, true, includeInactive, true);
            return l.Count > 0 ? l[0] : default(T);
        }
        public Component GetComponentInChildren(Type type)
        {
            foreach (Component c in GetComponentsInChildren<Component>()) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> l = new List<T>(); Collect(l, true, includeInactive, false); return l.ToArray(); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy && t != m_Transform) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        void Collect<T>(List<T> list, bool children, bool includeInactive, bool first)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T tc) { list.Add(tc); if (first) return; }
            }
            if (!children) return;
            foreach (Transform child in m_Transform.m_Children)
            {
                child.gameObject.Collect(list, true, includeInactive, first);
                if (first && list.Count > 0) return;
            }
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                found |= Engine.Invoke(c, methodName, value, true);
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject root in Engine.Roots())
            {
                if (parts.Length > 1 || name.StartsWith("/"))
                {
                    // "/A/B" starts at a root object; "A/B", as in Unity, at any object named A.
                    foreach (Transform s in name.StartsWith("/") ? new[] { root.transform } : root.transform.SelfAndDescendants())
                    {
                        if (s.name != parts[0] || !s.gameObject.activeInHierarchy) continue;
                        if (parts.Length == 1) return s.gameObject;
                        Transform t = s.Find(string.Join("/", parts, 1, parts.Length - 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                    continue;
                }
                GameObject hit = FindIn(root.transform, name);
                if (hit != null) return hit;
            }
            return null;
        }
        static GameObject FindIn(Transform t, string name)
        {
            if (!t.gameObject.activeSelf) return null;
            if (t.gameObject.name == name) return t.gameObject;
            foreach (Transform c in t.m_Children)
            {
                GameObject hit = FindIn(c, name);
                if (hit != null) return hit;
            }
            return null;
        }
        /// <summary>
        /// Unity throws when the tag is not defined in the project; here any tag string is accepted
        /// and an unmatched one gives null. The list search below is private here, while Unity's
        /// FindGameObjectsWithTag is public.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { GameObject[] all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }
        static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in Engine.Roots())
                foreach (Transform t in root.transform.SelfAndDescendants())
                    if (t.gameObject.activeInHierarchy && t.gameObject.tag == tag) list.Add(t.gameObject);
            return list.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
