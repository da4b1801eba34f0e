// Stand-in for UnityEngine.Object: names, destruction (a destroyed object compares equal to null), Instantiate as a deep clone.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Object, this stub has no DestroyImmediate, FindObjectsOfType or hideFlags.
    /// Instance IDs count up from 1 across every object made. With no native object behind it, only
    /// the m_Destroyed flag makes a live reference compare equal to null.
    /// </summary>
    public class Object
    {
        static int s_NextId;
        int m_InstanceId = ++s_NextId;
        string m_Name = string.Empty;
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public int GetInstanceID() { return m_InstanceId; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return m_InstanceId; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Instantiate(original, parent, worldPositionStays, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Instantiate(original, null, false, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, true, position, rotation); }
        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, null, false, position, rotation); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent, false, null, null); }

        // Instantiate of an asset that is not a GameObject or Component: a copy with a new identity.
        internal virtual Object CloneAsset()
        {
            Object o = (Object)MemberwiseClone();
            o.m_InstanceId = ++s_NextId;
            o.name = name + "(Clone)";
            return o;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in Engine.SceneObjects(typeof(T))) return (T)o;
            return null;
        }
    }
}
