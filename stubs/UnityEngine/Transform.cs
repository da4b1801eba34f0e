// Stand-in for UnityEngine.Transform: the hierarchy, sibling order, Find by path and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        [SerializeField] internal Vector3 m_LocalPosition = Vector3.zero;
        [SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            bool wasLive = gameObject.Live;
            if (m_Parent != null) m_Parent.m_Children.Remove(this); else Engine.RemoveRoot(gameObject);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            else if (gameObject.m_InScene) Engine.AddRoot(gameObject);
            if (p != null && p.gameObject.m_InScene != gameObject.m_InScene) Engine.SetInScene(this, p.gameObject.m_InScene);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool nowLive = gameObject.Live;
            if (wasLive != nowLive) Engine.HierarchyActivation(gameObject, nowLive);
        }
        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        List<Transform> Siblings { get { return m_Parent != null ? m_Parent.m_Children : Engine.RootTransforms(); } }
        public int GetSiblingIndex() { return Siblings.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings;
            s.Remove(this);
            s.Insert(System.Math.Max(0, System.Math.Min(index, s.Count)), this);
            if (m_Parent == null) Engine.ReorderRoots(s);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform hit = null;
                foreach (Transform c in t.m_Children) if (c.gameObject.name == part) { hit = c; break; }
                if (hit == null) return null;
                t = hit;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }
        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in m_Children.ToArray())
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition; }
            set { m_LocalPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
        }
        public Quaternion rotation
        {
            get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
            set { m_LocalRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// Here the parents' and own scales multiply per axis, ignoring rotation, while Unity takes
        /// lossyScale from the world matrix, so under a rotated, unevenly scaled parent the two
        /// give different values.
        /// </summary>
        public Vector3 lossyScale { get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent != null ? m_Parent.TransformPoint(local) : local;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = m_Parent != null ? m_Parent.InverseTransformPoint(p) : p;
            Vector3 v = Quaternion.Inverse(m_LocalRotation) * (local - m_LocalPosition);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        // Moves the hierarchy and pose of this transform onto its replacement (a RectTransform added later).
        internal void MoveTo(Transform other)
        {
            other.m_Parent = m_Parent;
            other.m_LocalPosition = m_LocalPosition; other.m_LocalRotation = m_LocalRotation; other.m_LocalScale = m_LocalScale;
            if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = other;
            foreach (Transform c in m_Children) { c.m_Parent = other; other.m_Children.Add(c); }
            m_Children.Clear();
        }
    }
}
