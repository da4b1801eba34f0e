// Stand-in for UnityEngine.Events: events with listeners added in code and persistent calls set in a view
// (a public method of a component, with an optional fixed argument, or the event's own argument).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public string arg;
        public bool hasArg;

        internal void Invoke(object dynamicArg, bool hasDynamic)
        {
            if (!target) return;
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != method) continue;
                if (ps.Length == 0 && !hasArg) { Run(m, null); return; }
                if (ps.Length != 1) continue;
                if (hasArg) { Run(m, new[] { ToParameter(arg, ps[0].ParameterType) }); return; }
                if (hasDynamic && (dynamicArg == null || ps[0].ParameterType.IsInstanceOfType(dynamicArg))) { Run(m, new[] { dynamicArg }); return; }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }
        void Run(MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
        }
        static object ToParameter(string text, Type t)
        {
            if (t == typeof(string)) return text;
            if (t == typeof(bool)) return text == "true" || text == "True";
            if (t.IsEnum) return Enum.Parse(t, text);
            return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }
    }

    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }
        /// <summary>
        /// Unity skips persistent calls whose call state is Off, or editor-only at run time; these
        /// calls carry no such state, so each one whose target still exists is tried.
        /// </summary>
        internal void InvokePersistent(object arg, bool hasArg) { foreach (PersistentCall c in m_PersistentCalls.ToArray()) c.Invoke(arg, hasArg); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
        public void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke()
        {
            InvokePersistent(null, false);
            foreach (UnityAction a in m_Calls.ToArray()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }
        public void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0, true);
            foreach (UnityAction<T0> a in m_Calls.ToArray()) a(arg0);
        }
    }
}
