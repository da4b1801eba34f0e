// The Player's command layer: boots the first scene (the object with GlobalManager), runs the frame loop and carries
// out the typed commands of ../shared/DESIGN.md. The tests drive the program through this same class.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using EasyAR;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public sealed class Commands
    {
        const int MaxIdleFrames = 3000;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly UiPointer m_Pointer = new UiPointer();

        /// <summary>Starts a new run on a cache folder (null: a new, empty one) and a platform (the desktop, or the phone
        /// that hosts the plug): an empty scene, then the first scene's object with GlobalManager.</summary>
        public void Boot(string cacheFolder = null, RuntimePlatform platform = RuntimePlatform.WindowsPlayer)
        {
            HttpTracker.Install();
            Engine.Reset();
            Application.UseCache(cacheFolder);
            Application.platform = platform;
            new GameObject("GlobalManager").AddComponent<GlobalManager>();
        }

        /// <summary>Carries out one command line and returns what it prints.</summary>
        public string Run(string line)
        {
            string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#")) return string.Empty;
            switch (a[0])
            {
                case "frames": Frames(int.Parse(a[1])); return string.Empty;
                case "wait": Frames((int)Math.Round(F(a[1]) / Engine.Step)); return string.Empty;
                case "idle": return Idle();
                case "click": Click(Find(a[1])); Frames(1); return string.Empty;
                case "type": Type(Find(a[1]), line.Trim().Substring(line.Trim().IndexOf(a[1], 5) + a[1].Length).Trim()); Frames(1); return string.Empty;
                case "touch": Touch(new Vector2(F(a[1]), F(a[2]))); return string.Empty;
                case "drag": Drag(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4])), F(a[5])); return string.Empty;
                case "hold": Drag(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[1]), F(a[2])), F(a[3])); return string.Empty;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); Frames(1); return string.Empty;
                case "gyro": Input.gyro.attitude = Quaternion.Euler(F(a[1]), F(a[2]), F(a[3])); Frames(1); return string.Empty;
                case "target": Target(a[1], a[2]); Frames(1); return string.Empty;
                case "focus": Engine.Broadcast("OnApplicationFocus", a[1] == "on"); Frames(1); return string.Empty;
                case "screen": return Screen();
                case "send": Send(line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries)); Frames(1); return string.Empty;
                default: throw new ArgumentException("unknown command: " + a[0]);
            }
        }
        static float F(string s) { return float.Parse(s, Inv); }

        /// <summary>Runs frames; while a request is out on another thread, the simulated clock waits for it.</summary>
        public void Frames(int n)
        {
            for (int i = 0; i < n && !Application.QuitRequested; i++)
            {
                WaitRequests();
                Engine.Frame();
            }
        }
        void WaitRequests()
        {
            int queued = Replies(), done = HttpTracker.Completed;
            Stopwatch sw = Stopwatch.StartNew();
            while ((Engine.PendingRequests > 0 || HttpTracker.Pending > 0) && sw.ElapsedMilliseconds < 20000) Thread.Sleep(1);
            // Each exchange ends with its reply put in MessageManager's queue by the network thread: the next frame
            // reads it however busy the machine is, so a run takes the same frames each time.
            int ended = HttpTracker.Completed - done;
            sw.Restart();
            while (ended > 0 && Replies() < queued + ended && sw.ElapsedMilliseconds < 2000) Thread.Sleep(1);
        }
        static readonly System.Reflection.FieldInfo s_Replies = typeof(MessageManager).GetField("httpResponds", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        static int Replies()
        {
            MessageManager manager = SingletonBehaviour<MessageManager>.Instance;
            return manager == null ? 0 : ((System.Collections.ICollection)s_Replies.GetValue(manager)).Count;
        }
        // Quiet means: no request out or ended for 100 frames (2 simulated seconds, so that progress bars and
        // short animations that lead to the next request are through) and 50 ms of real time.
        string Idle()
        {
            int frames = 0, quietFrames = 0;
            Stopwatch quiet = Stopwatch.StartNew();
            int seen = -1;
            while ((quietFrames < 100 || quiet.ElapsedMilliseconds < 50) && frames < MaxIdleFrames && !Application.QuitRequested)
            {
                Frames(1);
                frames++;
                quietFrames++;
                Thread.Sleep(1);
                int now = Engine.CompletedRequests + HttpTracker.Completed + HttpTracker.Started;
                if (now != seen || Engine.PendingRequests > 0 || HttpTracker.Pending > 0) { seen = now; quiet.Restart(); quietFrames = 0; }
            }
            return frames >= MaxIdleFrames ? "idle: still busy after " + frames + " frames" : string.Empty;
        }

        /// <summary>The object at a path from a root object ("mainui/NoticePanel/ok_btn").</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            foreach (GameObject root in Engine.SceneRoots())
            {
                if (root.name != parts[0]) continue;
                Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                if (t != null) return t.gameObject;
            }
            throw new ArgumentException("no object at " + path);
        }
        static bool Visible(GameObject go)
        {
            if (!go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.localScale.x == 0f || t.localScale.y == 0f) return false;
            return true;
        }

        // An object with pointer handlers (a button, a toggle, a script) gets down, up and click at its screen point; a
        // scene object with a collider is pressed through its camera and gets Unity's mouse messages.
        void Click(GameObject go)
        {
            if (!Visible(go)) throw new InvalidOperationException(go.name + " is not on screen");
            Selectable selectable = go.GetComponent<Selectable>();
            if (selectable != null && (!selectable.interactable || !selectable.enabled)) throw new InvalidOperationException(go.name + " is not interactable");
            bool handles = UiPointer.Handles(go), mouse = go.GetComponent<Collider>() != null && !(go.transform is RectTransform);
            if (!handles && !mouse) throw new InvalidOperationException(go.name + " cannot be clicked");
            Vector2 p = ScreenPoint(go);
            if (handles) UiPointer.Click(go, p);
            if (!mouse) return;
            Input.Press(p);
            go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            Frames(1);
            Input.Release(p);
            go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
        }
        // Where an object is on the screen: the middle of its UI rectangle, or its collider's (or position's) projection
        // through the camera that sees its layer.
        static Vector2 ScreenPoint(GameObject go)
        {
            if (go.transform is RectTransform rt) return RectTransformUtility.ScreenRect(rt).center;
            Camera cam = Camera.main;
            if (cam == null || (cam.cullingMask & (1 << go.layer)) == 0)
                cam = Array.Find(Camera.allCameras, c => (c.cullingMask & (1 << go.layer)) != 0) ?? cam;
            if (cam == null) throw new InvalidOperationException("no camera sees " + go.name);
            Collider collider = go.GetComponent<Collider>();
            Vector3 p = cam.WorldToScreenPoint(collider != null ? collider.bounds.center : go.transform.position);
            if (p.z <= 0f || p.x < 0f || p.y < 0f || p.x > UnityEngine.Screen.width || p.y > UnityEngine.Screen.height)
                throw new InvalidOperationException(go.name + " is not in view");
            return new Vector2(p.x, p.y);
        }

        void Type(GameObject go, string text)
        {
            InputField field = go.GetComponent<InputField>();
            if (field == null) throw new InvalidOperationException(go.name + " takes no text");
            if (!Visible(go) || !field.interactable || !field.enabled) throw new InvalidOperationException(go.name + " is not interactable");
            field.text = text;
            field.onEndEdit.Invoke(field.text);
        }

        // The host app's UnitySendMessage(object, method, text): the active object of that name gets the message.
        static void Send(string[] a)
        {
            GameObject go = GameObject.Find(a[1]);
            if (go == null) throw new ArgumentException("no object named " + a[1]);
            go.SendMessage(a[2], a.Length > 3 ? a[3] : string.Empty);
        }

        // The phone's camera shows (found) or loses (lost) the picture of an AR target.
        static void Target(string name, string state)
        {
            if (state != "found" && state != "lost") throw new ArgumentException("target <name> found|lost");
            if (!ARDevice.Target(name, state == "found")) throw new InvalidOperationException("no tracked target " + name);
        }

        void Touch(Vector2 p)
        {
            Input.Press(p);
            m_Pointer.Down(p);
            Frames(1);
            Input.Release(p);
            m_Pointer.Up(p);
            Frames(1);
        }
        void Drag(Vector2 from, Vector2 to, float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / Engine.Step));
            Input.Press(from);
            m_Pointer.Down(from);
            Frames(1);
            for (int i = 1; i <= n; i++)
            {
                Vector2 p = from + (to - from) * ((float)i / n);
                Input.Move(p);
                m_Pointer.Move(p);
                Frames(1);
            }
            Input.Release(to);
            m_Pointer.Up(to);
            Frames(1);
        }

        /// <summary>What the screen shows: the UI trees with their texts and controls, the scene's objects (with their
        /// 3D texts), playing videos, the web view.</summary>
        public string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Engine.SceneRoots())
                if (root.activeInHierarchy && root.GetComponent<Canvas>() != null) Ui(sb, root.transform, 0);
            foreach (GameObject root in Engine.SceneRoots())
                if (root.activeInHierarchy && root.GetComponent<Canvas>() == null) SceneObject(sb, root.transform, 0);
            foreach (UniWebView web in UnityEngine.Object.FindObjectOfType<UniWebView>() is UniWebView w ? new[] { w } : new UniWebView[0])
                if (web.Shown) sb.AppendLine("web: " + web.LoadedUrl);
            foreach (string text in GUI.Drawn) sb.AppendLine("gui: " + text);
            return sb.ToString();
        }
        static void Ui(StringBuilder sb, Transform t, int depth)
        {
            GameObject go = t.gameObject;
            sb.Append(' ', depth * 2).Append(go.name);
            if (t.localScale.x == 0f || t.localScale.y == 0f) { sb.AppendLine(" [hidden]"); return; }
            // A bar filled by its width (scaled in x alone) shows how far.
            if (t.localScale.x != t.localScale.y) sb.Append(string.Format(Inv, " [width {0:0.##}]", t.localScale.x));
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled) sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null) sb.Append(" <").Append(image.sprite.name).Append('>');
            Button button = go.GetComponent<Button>();
            if (button != null) sb.Append(button.interactable ? " [button]" : " [button, disabled]");
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null) sb.Append(toggle.isOn ? " [on]" : " [off]");
            InputField input = go.GetComponent<InputField>();
            if (input != null) sb.Append(" [input \"").Append(input.text).Append("\"]");
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) sb.Append(string.Format(Inv, " [slider {0:0.##}]", slider.value));
            Video(sb, go);
            sb.AppendLine();
            foreach (Transform c in t) if (c.gameObject.activeSelf) Ui(sb, c, depth + 1);
        }
        static void SceneObject(StringBuilder sb, Transform t, int depth)
        {
            // A canvas inside a scene object (a game's own "Canvas") is UI on the screen, shown as the UI trees are.
            if (t.GetComponent<Canvas>() != null) { Ui(sb, t, depth); return; }
            Vector3 p = t.position;
            sb.Append(' ', depth * 2).Append(t.gameObject.name).Append(string.Format(Inv, " ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
            if (t.localScale.x == 0f || t.localScale.y == 0f) { sb.AppendLine(" [hidden]"); return; }
            TextMesh mesh = t.GetComponent<TextMesh>();
            if (mesh != null) sb.Append(" \"").Append(mesh.text.Replace("\n", "\\n")).Append('"');
            Video(sb, t.gameObject);
            sb.AppendLine();
            foreach (Transform c in t) if (c.gameObject.activeSelf) SceneObject(sb, c, depth + 1);
        }
        static void Video(StringBuilder sb, GameObject go)
        {
            MediaPlayer media = go.GetComponent<MediaPlayer>();
            if (media != null && media.Control.IsPlaying()) sb.Append(" [video ").Append(System.IO.Path.GetFileName(media.m_VideoPath)).Append(" playing]");
            VideoPlayerBaseBehaviour video = go.GetComponent<VideoPlayerBaseBehaviour>();
            if (video != null && video.Playing) sb.Append(" [video ").Append(System.IO.Path.GetFileName(video.Path)).Append(" playing]");
        }
    }

    // Counts the HTTP requests that scripts make through .NET (HttpWebRequest), which the engine does not see: a
    // request counts from its creation (WebRequest.Create) until the HTTP handler's diagnostic event says it ended;
    // the engine's own WWW requests carry a mark and are left out.
    static class HttpTracker
    {
        static int s_Installed, s_Completed, s_Started;
        public static int Pending { get { return Started - Completed; } }
        public static int Completed { get { return Volatile.Read(ref s_Completed); } }
        public static int Started { get { return Volatile.Read(ref s_Started); } }

        public static void Install()
        {
            if (Interlocked.Exchange(ref s_Installed, 1) == 1) return;
            WebRequest.RegisterPrefix("http://", new Creator());
            WebRequest.RegisterPrefix("https://", new Creator());
            DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(new Observer<KeyValuePair<string, object>>(OnEvent), (name, a, b) => true);
            }));
        }
        static void OnEvent(KeyValuePair<string, object> e)
        {
            if (e.Key != "System.Net.Http.HttpRequestOut.Stop") return;
            HttpRequestMessage req = e.Value?.GetType().GetProperty("Request")?.GetValue(e.Value) as HttpRequestMessage;
            bool engine;
            if (req != null && req.Options.TryGetValue(WWW.EngineRequest, out engine)) return;
            Interlocked.Increment(ref s_Completed);
        }

        sealed class Creator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                Interlocked.Increment(ref s_Started);
                return WebRequest.CreateHttp(uri);
            }
        }

        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> m_Next;
            public Observer(Action<T> next) { m_Next = next; }
            public void OnNext(T value) { m_Next(value); }
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }
}
