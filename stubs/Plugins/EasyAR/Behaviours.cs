// Stand-in for EasyAR's runtime behaviours: EasyARBehaviour (the key, the instance and its AR camera), the image
// tracker (loads its bound targets, and tracks until stopped), the video player on a target (opens at start and,
// with auto play, plays while its target is found), and the empty bases of the project's other EasyAR wrappers.
using System.Collections.Generic;
using UnityEngine;

namespace EasyAR
{
    public class EasyARBehaviour : MonoBehaviour
    {
        public static string Key { get; set; }
        public static EasyARBehaviour Instance { get; private set; }
        public Camera arCamera;

        void Awake()
        {
            Instance = this;
            if (arCamera == null) arCamera = GetComponentInChildren<Camera>(true);
        }
        public void Initialize(string key) { Key = key; }
    }

    public class ImageTrackerBaseBehaviour : MonoBehaviour
    {
        readonly List<ImageTargetBaseBehaviour> m_Queue = new List<ImageTargetBaseBehaviour>();
        bool m_Stopped;

        internal bool Tracking { get { return !m_Stopped && isActiveAndEnabled; } }
        internal void Queue(ImageTargetBaseBehaviour target) { if (!m_Queue.Contains(target)) m_Queue.Add(target); }

        void Update()
        {
            ImageTargetBaseBehaviour[] queued = m_Queue.ToArray();
            m_Queue.Clear();
            foreach (ImageTargetBaseBehaviour t in queued) if (t != null && t.m_Tracker == this) t.Load(this);
        }

        public bool StartTrack() { m_Stopped = false; return true; }
        public bool StopTrack()
        {
            m_Stopped = true;
            foreach (ImageTargetBaseBehaviour t in ARDevice.s_Loaded.ToArray()) if (t != null && t.m_LoadedIn == this) t.SetFound(false);
            return true;
        }
    }

    public class VideoPlayerBaseBehaviour : MonoBehaviour
    {
        public StorageType Storage;
        public string Path = string.Empty;
        public bool EnableAutoPlay;
        public bool OpenWhenStart;
        public float VideoScaleFactorBase = 1f;
        bool m_Opened;
        // For the host: whether the video plays.
        public bool Playing { get; private set; }

        protected virtual void Awake() { }
        void Start()
        {
            m_Opened = OpenWhenStart;
            TargetAbstractBehaviour target = GetComponentInParent<TargetAbstractBehaviour>();
            if (target == null) return;
            target.TargetFound += t => { if (EnableAutoPlay && m_Opened) Playing = true; };
            target.TargetLost += t => Playing = false;
        }
    }

    public class ObjectTrackerBaseBehaviour : MonoBehaviour { }
    public class RenderCameraBaseBehaviour : MonoBehaviour { }
    public class RecorderBaseBehaviour : MonoBehaviour { }
    public class RealityPlaneBaseBehaviour : MonoBehaviour { }
    public class QRCodeScannerBaseBehaviour : MonoBehaviour { }
}
