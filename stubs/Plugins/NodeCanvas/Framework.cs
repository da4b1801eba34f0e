// Stand-in for the NodeCanvas runtime that the scripts lack: a graph of states, each running action tasks, with
// transitions on events. The graph is data in the view that carries the FSMOwner (../shared/DESIGN.md).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ParadoxNotion.Design
{
    /// <summary>
    /// The category and name are dropped in this stub, unlike NodeCanvas, whose attributes keep
    /// them in a field that its editor reads.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)] public sealed class CategoryAttribute : Attribute { public CategoryAttribute(string category) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class NameAttribute : Attribute { public NameAttribute(string name) { } }
}

namespace NodeCanvas.Framework
{
    public class BBParameter { }

    public abstract class Task
    {
        internal StateMachines.FSMOwner m_Owner;
        /// <summary>The owner's object, on which the graph runs.</summary>
        public Component agent { get { return m_Owner; } }
    }

    public abstract class ActionTask : Task
    {
        public bool isRunning { get; private set; }

        protected virtual void OnExecute() { }
        protected virtual void OnUpdate() { }
        protected virtual void OnStop() { }

        /// <summary>Sends an event to the graph that runs this task.</summary>
        protected void SendEvent(string eventName) { m_Owner.SendEvent(eventName); }
        protected void EndAction() { EndAction(true); }
        /// <summary>
        /// success is ignored in this stub, so a failed end counts the same as a successful one,
        /// unlike NodeCanvas, which sets the task's status to Success or Failure from it.
        /// </summary>
        protected void EndAction(bool success)
        {
            if (!isRunning) return;
            isRunning = false;
            OnStop();
            m_Owner.ActionEnded(this);
        }

        internal void Execute() { isRunning = true; OnExecute(); }
        internal void Update() { if (isRunning) OnUpdate(); }
        internal void Interrupt() { if (isRunning) { isRunning = false; OnStop(); } }
    }

    [Serializable]
    public class Graph
    {
        public string startState;
        public List<StateMachines.FSMState> states;
        /// <summary>Transitions that leave whatever state the graph stands in.</summary>
        public List<StateMachines.FSMTransition> anyState;
    }
}

namespace NodeCanvas.StateMachines
{
    [Serializable]
    public class FSMState
    {
        public string name;
        /// <summary>The ActionTask classes that run while the graph stands here, by full name.</summary>
        public List<string> actions;
        public List<FSMTransition> transitions;
    }

    [Serializable]
    public class FSMTransition
    {
        /// <summary>The event that takes this transition; empty to take it when the state's actions have ended.</summary>
        public string onEvent;
        public string to;
    }

    public class FSMOwner : MonoBehaviour
    {
        public Framework.Graph graph;
        FSMState m_Current;
        readonly List<Framework.ActionTask> m_Running = new List<Framework.ActionTask>();
        readonly Queue<string> m_Events = new Queue<string>();
        bool m_Dispatching;

        public string currentStateName { get { return m_Current != null ? m_Current.name : null; } }

        void Start() { TriggerState(graph.startState); }
        void Update() { foreach (Framework.ActionTask a in m_Running.ToArray()) a.Update(); }

        public void SendEvent(string eventName) { Queue("event:" + eventName); }
        public void TriggerState(string stateName) { Queue("state:" + stateName); }

        void Queue(string item)
        {
            m_Events.Enqueue(item);
            if (m_Dispatching) return;
            m_Dispatching = true;
            try
            {
                while (m_Events.Count > 0)
                {
                    string next = m_Events.Dequeue();
                    if (next.StartsWith("state:")) Enter(next.Substring(6));
                    else Take(next.Substring(6));
                }
            }
            finally { m_Dispatching = false; }
        }
        void Take(string eventName)
        {
            foreach (List<FSMTransition> list in new[] { m_Current != null ? m_Current.transitions : null, graph.anyState })
                if (list != null)
                    foreach (FSMTransition t in list)
                        if (t.onEvent == eventName) { Enter(t.to); return; }
        }
        internal void ActionEnded(Framework.ActionTask task)
        {
            m_Running.Remove(task);
            if (m_Running.Count == 0 && m_Current != null) Take(string.Empty);
        }
        void Enter(string stateName)
        {
            FSMState next = graph.states.Find(s => s.name == stateName);
            if (next == null) { Debug.LogError("FSM state not found: " + stateName); return; }
            foreach (Framework.ActionTask a in m_Running.ToArray()) a.Interrupt();
            m_Running.Clear();
            m_Current = next;
            foreach (string typeName in next.actions)
            {
                Framework.ActionTask task = (Framework.ActionTask)Activator.CreateInstance(FindTask(typeName));
                task.m_Owner = this;
                m_Running.Add(task);
            }
            foreach (Framework.ActionTask a in m_Running.ToArray())
            {
                if (m_Current != next) break;
                a.Execute();
            }
        }
        static Type FindTask(string name)
        {
            foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(name);
                if (t != null) return t;
            }
            throw new ArgumentException("Task class not found: " + name);
        }
    }
}
