// The stand-in's version of Unity's serialization rules: which fields a component keeps in a prefab and in a clone
// (public or [SerializeField], of serializable types), their default values (empty strings and lists), and the
// deep copy that Instantiate makes of them, with references inside the clone re-pointed to the clone's own objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        /// <summary>
        /// Plain serializable classes nested deeper than this are cut off, while Unity's
        /// serialization depth limit is 10.
        /// </summary>
        const int MaxDepth = 7;

        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] found;
            if (s_Fields.TryGetValue(type, out found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (Serializable(f.FieldType, 0)) list.Add(f);
                }
            }
            found = list.ToArray();
            s_Fields[type] = found;
            return found;
        }

        internal static bool Serializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType(), depth);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Element(t.GetGenericArguments()[0], depth);
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericTypeDefinition && depth < MaxDepth;
        }
        static bool Element(Type t, int depth)
        {
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) return false;
            return Serializable(t.IsArray ? t.GetElementType() : t, depth);
        }
        static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }
        static bool IsList(Type t) { return t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)); }
        static bool IsPlainClass(Type t) { return !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !IsList(t); }

        // Unity never leaves a serialized string, list or serializable class null.
        internal static void FillDefaults(object o) { FillDefaults(o, 0); }
        static void FillDefaults(object o, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                object v = f.GetValue(o);
                if (v != null && !(f.FieldType.IsValueType && IsPlainClass(f.FieldType))) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(o, string.Empty);
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t)) f.SetValue(o, Activator.CreateInstance(t));
                else if (IsPlainClass(t) && !t.IsValueType) { object n = Activator.CreateInstance(t, true); FillDefaults(n, depth + 1); f.SetValue(o, n); }
                else if (IsPlainClass(t) && t.Namespace != "UnityEngine") { FillDefaults(v, depth + 1); f.SetValue(o, v); }
            }
        }

        // Copies the serialized fields of one object onto another, mapping references through map.
        internal static void Copy(object from, object to, Func<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
        }
        static object CopyValue(object v, Type t, Func<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map(o);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return v;
            if (IsList(t))
            {
                IList src = (IList)v;
                Type et = ElementType(t);
                IList dst = t.IsArray ? Array.CreateInstance(et, src.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < src.Count; i++)
                {
                    object e = CopyValue(src[i], et, map, depth + 1);
                    if (t.IsArray) dst[i] = e; else dst.Add(e);
                }
                return dst;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine") return v;
            if (depth > MaxDepth) return null;
            object copy = t.IsValueType ? Activator.CreateInstance(t) : Activator.CreateInstance(t, true);
            foreach (FieldInfo f in Fields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
            return copy;
        }
    }

    // Instantiate: clones an object, or a whole hierarchy with its components, and wakes the clone if it is live.
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.CloneAsset();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool building = Engine.s_BuildingAsset;
            Engine.s_BuildingAsset = true;
            GameObject clone;
            try { clone = CloneTree(source.transform, null, map); }
            finally { Engine.s_BuildingAsset = building; }
            clone.name = source.name + "(Clone)";
            Func<Object, Object> lookup = o => { Object m; return map.TryGetValue(o, out m) ? m : o; };
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c) Serialization.Copy(c, pair.Value, lookup);

            Transform ct = clone.transform;
            bool inScene = parent == null ? !building : parent.gameObject.m_InScene;
            Engine.SetInScene(ct, inScene);
            if (parent != null)
            {
                ct.m_Parent = parent;
                parent.m_Children.Add(ct);
                if (worldPositionStays && position == null)
                {
                    Vector3 p = source.transform.position; Quaternion r = source.transform.rotation;
                    ct.position = p; ct.rotation = r;
                }
            }
            else if (inScene) Engine.AddRoot(clone);
            if (position != null) ct.position = position.Value;
            if (rotation != null) ct.rotation = rotation.Value;
            if (clone.Live) Engine.HierarchyActivation(clone, true);
            return map[original];
        }

        static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject sgo = src.gameObject;
            GameObject go = src is RectTransform ? new GameObject(sgo.name, typeof(RectTransform)) : new GameObject(sgo.name);
            go.m_ActiveSelf = sgo.m_ActiveSelf;
            go.tag = sgo.tag;
            go.layer = sgo.layer;
            map[sgo] = go;
            map[src] = go.transform;
            if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
            foreach (Component c in sgo.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component nc = Engine.Create(c.GetType());
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.m_Children) CloneTree(child, go.transform, map);
            return go;
        }
    }
}
