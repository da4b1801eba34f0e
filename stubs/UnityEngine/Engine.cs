// The stand-in's player loop: the scene's root objects, the messages of the frame (Awake, OnEnable, Start,
// FixedUpdate, Update, coroutines, LateUpdate, OnGUI, OnDisable, OnDestroy) and the destroy queue.
// Time is simulated: each frame advances Time.deltaTime by a fixed step. The Player and the tests drive it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        internal enum Phase { Fixed, Update, EndOfFrame }

        internal static bool s_BuildingAsset;
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static int s_Pending, s_Completed;

        /// <summary>Exceptions thrown by scripts during messages and coroutines (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Runs before every frame's scripts; a hook for the players of the loop (tweens, input).</summary>
        public static event Action BeforeFrame;

        /// <summary>Requests on other threads that the frame loop waits for (WWW, UnityWebRequest, HTTP).</summary>
        public static int PendingRequests { get { return Volatile.Read(ref s_Pending); } }
        /// <summary>How many such requests have ended so far.</summary>
        public static int CompletedRequests { get { return Volatile.Read(ref s_Completed); } }
        public static void RequestStarted() { Interlocked.Increment(ref s_Pending); }
        public static void RequestEnded() { Interlocked.Increment(ref s_Completed); Interlocked.Decrement(ref s_Pending); }

        /// <summary>Destroys the whole scene and resets the clock, input and caches, for a new run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray()) DestroyNow(go);
            s_Roots.Clear();
            s_DestroyQueue.Clear();
            Exceptions.Clear();
            BeforeFrame = null;
            Application.Reset();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            AssetBundle.Reset();
            PlayerPrefs.Reset();
            Random.Reset();
            AndroidJavaObject.Reset();
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            Time.Advance(Step);
            if (BeforeFrame != null) BeforeFrame();
            List<Component> all = Live();
            foreach (Component c in all)
            {
                if (c is MonoBehaviour mb && !mb.m_Started && Runs(mb))
                {
                    mb.m_Started = true;
                    object r = Call(mb, "Start", null);
                    if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e);
                }
            }
            all = Live();
            // As in Unity, no fixed step runs while the time scale is 0 (a paused game).
            if (Time.timeScale > 0f)
            {
                // Unity runs FixedUpdate and the physics step zero or more times a frame, as many
                // fixed intervals as the scaled time covers; here any positive time scale gives
                // exactly one of each per frame, with physics advanced by Step.
                Message(all, "FixedUpdate");
                Physics.Simulate(all, Step);
            }
            Message(all, "Update");
            foreach (Component c in all)
            {
                if (!(c is MonoBehaviour mb) || !mb.m_GameObject.Live || mb.m_Destroyed) continue;
                mb.RunInvokes();
                RunCoroutines(mb, Phase.Update);
            }
            foreach (Component c in all) if (!c.m_Destroyed && c.m_GameObject.Live) c.EngineFrame();
            Message(all, "LateUpdate");
            // Unity calls OnGUI several times a frame, once per GUI event such as layout and
            // repaint; here each script gets one OnGUI call a frame, after the drawn texts are
            // cleared.
            GUI.BeginFrame();
            Message(all, "OnGUI");
            foreach (Component c in all)
                if (c is MonoBehaviour mb && mb.m_GameObject.Live && !mb.m_Destroyed) RunCoroutines(mb, Phase.EndOfFrame);
            RunDestroyQueue();
            Input.EndFrame();
        }

        static bool Runs(MonoBehaviour mb) { return !mb.m_Destroyed && mb.enabled && mb.m_GameObject.Live; }
        static void Message(List<Component> all, string name)
        {
            foreach (Component c in all)
                if (c is MonoBehaviour mb && mb.m_Started && Runs(mb)) Call(mb, name, null);
        }
        static void RunCoroutines(MonoBehaviour mb, Phase phase)
        {
            foreach (Coroutine co in mb.m_Coroutines.ToArray())
            {
                if (co.Done || !co.Ready(phase)) continue;
                try { co.Step(); }
                catch (Exception e) { co.m_Done = true; LogException(e); }
                if (mb.m_Destroyed || !mb.m_GameObject.Live) break;
            }
            mb.m_Coroutines.RemoveAll(c => c.Done);
        }

        // Every component of the live part of the scene, in hierarchy order.
        static List<Component> Live()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject root in s_Roots.ToArray())
                foreach (Transform t in root.transform.SelfAndDescendants())
                    if (t.gameObject.Live) list.AddRange(t.gameObject.m_Components);
            return list;
        }
        internal static IEnumerable<Object> SceneObjects(Type type)
        {
            foreach (Component c in Live())
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
        }

        internal static Component Create(Type type) { return (Component)Activator.CreateInstance(type, true); }

        // Awake and OnEnable of a component whose object is live.
        internal static void Wake(Component c)
        {
            if (c.m_Destroyed) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                if (c is MonoBehaviour) Call(c, "Awake", null);
            }
            if (c is Behaviour b && b.enabled && !c.m_Destroyed && c.m_GameObject.Live) Call(c, "OnEnable", null);
        }
        internal static void HierarchyActivation(GameObject go, bool active) { Activation(go.transform, active, true); }
        static void Activation(Transform t, bool active, bool top)
        {
            if (!top && !t.gameObject.m_ActiveSelf) return;
            foreach (Component c in t.gameObject.m_Components.ToArray())
            {
                if (active) Wake(c);
                else if (c.m_Awoken && c is Behaviour b && b.enabled)
                {
                    Call(c, "OnDisable", null);
                    if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.m_Coroutines.Clear(); }
                }
            }
            foreach (Transform child in t.m_Children.ToArray()) Activation(child, active, false);
        }
        internal static void SetInScene(Transform t, bool inScene)
        {
            foreach (Transform d in t.SelfAndDescendants()) d.gameObject.m_InScene = inScene;
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
            s_Methods[key] = found;
            return found;
        }
        static object Call(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, arg == null ? 0 : 1);
            if (m == null) return null;
            try { return m.Invoke(c, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }
        // A message by name, with an optional argument, as SendMessage and Invoke send it.
        internal static bool Invoke(Component c, string name, object arg, bool argOptional)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 1);
            if (m == null || (arg == null && argOptional && FindMethod(c.GetType(), name, 0) != null)) m = FindMethod(c.GetType(), name, 0);
            if (m == null) return false;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }
        internal static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void ScheduleDestroy(Object obj, float t) { s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        static void RunDestroyQueue()
        {
            for (int i = 0; i < s_DestroyQueue.Count; i++)
            {
                if (s_DestroyQueue[i].Value > Time.time + 1e-5f) continue;
                Object o = s_DestroyQueue[i].Key;
                s_DestroyQueue.RemoveAt(i--);
                if (o) DestroyNow(o);
            }
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.m_InScene && go.activeInHierarchy) HierarchyActivation(go, false);
                List<Transform> all = new List<Transform>(go.transform.SelfAndDescendants());
                all.Reverse();
                foreach (Transform t in all)
                {
                    foreach (Component c in t.gameObject.m_Components.ToArray())
                    {
                        if (c.m_Awoken && c is MonoBehaviour) Call(c, "OnDestroy", null);
                        c.m_Destroyed = true;
                    }
                    t.gameObject.m_Destroyed = true;
                }
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                else RemoveRoot(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                if (c.m_Awoken && c is Behaviour b && b.enabled && c.m_GameObject.Live) Call(c, "OnDisable", null);
                if (c.m_Awoken && c is MonoBehaviour) Call(c, "OnDestroy", null);
                c.m_Destroyed = true;
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }
        internal static List<GameObject> Roots() { return new List<GameObject>(s_Roots); }
        internal static List<Transform> RootTransforms() { return s_Roots.ConvertAll(g => g.transform); }
        internal static void ReorderRoots(List<Transform> order) { s_Roots.Clear(); s_Roots.AddRange(order.ConvertAll(t => t.gameObject)); }

        /// <summary>Sends a message to every live script, as the player does with OnApplicationFocus.</summary>
        public static void Broadcast(string message, object arg)
        {
            foreach (Component c in Live())
                if (c is MonoBehaviour && !c.m_Destroyed) Invoke(c, message, arg, false);
        }
        /// <summary>The scene's root objects, for the Player's screen and paths.</summary>
        public static GameObject[] SceneRoots() { return s_Roots.ToArray(); }
        /// <summary>Unloads the scene's objects that were not kept with DontDestroyOnLoad.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in s_Roots.ToArray()) if (!go.m_DontDestroy) DestroyNow(go);
        }
    }
}
