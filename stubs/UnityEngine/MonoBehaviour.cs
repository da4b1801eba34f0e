// Stand-in for UnityEngine.MonoBehaviour: the base of scripts, with coroutines and delayed Invoke run by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's MonoBehaviour, this stub has no InvokeRepeating and no WaitForFixedUpdate,
    /// and Invoke takes no repeat rate. Coroutines move only when Ready and Step are called on
    /// them, and queued invokes fire only when RunInvokes is called, so nothing here advances on
    /// its own.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<KeyValuePair<string, float>> m_Invokes = new List<KeyValuePair<string, float>>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
            co.m_MethodName = methodName;
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in m_Coroutines) if (c.m_Root == routine) c.m_Done = true; }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in m_Coroutines) if (c.m_MethodName == methodName) c.m_Done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines) c.m_Done = true; }

        public void Invoke(string methodName, float time) { m_Invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time)); }
        public void CancelInvoke() { m_Invokes.Clear(); }
        public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(p => p.Key == methodName); }
        public bool IsInvoking(string methodName) { return m_Invokes.Exists(p => p.Key == methodName); }

        public static void print(object message) { Debug.Log(message); }

        internal void RunInvokes()
        {
            for (int i = 0; i < m_Invokes.Count; i++)
            {
                if (m_Invokes[i].Value > Time.time + 1e-5f) continue;
                string name = m_Invokes[i].Key;
                m_Invokes.RemoveAt(i--);
                Engine.Invoke(this, name, null, true);
                if (m_Destroyed) return;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal float m_WaitUntil;
        internal bool m_Done;
        internal string m_MethodName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
        }
        internal bool Done { get { return m_Done; } }

        // Whether the thing this coroutine waits on lets it go on in the given phase of the frame.
        internal bool Ready(Engine.Phase phase)
        {
            object w = m_Wait;
            if (w is WaitForEndOfFrame) return phase == Engine.Phase.EndOfFrame;
            if (phase != Engine.Phase.Update) return false;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time + 1e-5f >= m_WaitUntil;
            if (w is Coroutine c) return c.m_Done;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        internal void Step()
        {
            while (!m_Done && m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                more = top.MoveNext();
                if (m_Done) return;
                if (!more) { m_Stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) { m_Stack.Push(nested); continue; }
                m_Wait = cur;
                if (cur is WaitForSeconds ws) m_WaitUntil = Time.time + ws.m_Seconds;
                return;
            }
            m_Done = true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// In this stub, isDone is fixed to true, so a plain AsyncOperation never makes a coroutine
        /// wait; in Unity it reports the real operation's state.
        /// </summary>
        public virtual bool isDone { get { return true; } }
        public virtual float progress { get { return isDone ? 1f : 0f; } }
    }
}
