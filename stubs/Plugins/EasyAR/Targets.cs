// Stand-in for EasyAR's targets (the base behaviours that the project's target scripts derive from). A target bound
// to an image tracker is loaded by the tracker on its next frame (TargetLoad, with whether the image file is there);
// the camera's stand-in, ARDevice, then finds and loses it by name while the tracker tracks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyAR
{
    public enum StorageType { App, Assets, Absolute }

    public class Target
    {
        static int s_NextId;
        internal Target(string name) { Id = ++s_NextId; Name = name; }
        public int Id { get; private set; }
        public string Name { get; private set; }
    }

    public class TargetAbstractBehaviour : MonoBehaviour
    {
        public event Action<TargetAbstractBehaviour> TargetFound;
        public event Action<TargetAbstractBehaviour> TargetLost;
        public Target Target { get; internal set; }
        internal bool m_Found;

        protected virtual void Awake() { }

        internal void SetFound(bool found)
        {
            if (m_Found == found) return;
            m_Found = found;
            Action<TargetAbstractBehaviour> handler = found ? TargetFound : TargetLost;
            if (handler != null) handler(this);
        }
    }

    public class ImageTargetBaseBehaviour : TargetAbstractBehaviour
    {
        public StorageType Storage;
        public string Path = string.Empty;
        public string Name = string.Empty;
        public Vector2 Size;
        public event Action<ImageTargetBaseBehaviour, ImageTrackerBaseBehaviour, bool> TargetLoad;
        public event Action<ImageTargetBaseBehaviour, ImageTrackerBaseBehaviour, bool> TargetUnload;
        internal ImageTrackerBaseBehaviour m_Tracker, m_LoadedIn;

        public bool Bind(ImageTrackerBaseBehaviour tracker)
        {
            if (m_LoadedIn != null && m_LoadedIn != tracker) Unload();
            m_Tracker = tracker;
            if (tracker != null) tracker.Queue(this);
            return tracker != null;
        }
        public bool SetupWithImage(string path, StorageType storage, string name, Vector2 size)
        {
            Path = path; Storage = storage; Name = name; Size = size;
            if (m_Tracker != null) m_Tracker.Queue(this);
            return true;
        }

        // Where the image file is for its kind of storage.
        string File
        {
            get
            {
                if (Storage == StorageType.Absolute) return Path;
                return System.IO.Path.Combine(Storage == StorageType.Assets ? Application.streamingAssetsPath : Application.dataPath, Path);
            }
        }
        internal void Load(ImageTrackerBaseBehaviour tracker)
        {
            if (m_LoadedIn != null) Unload();
            bool ok = Path.Length > 0 && System.IO.File.Exists(File);
            Target = new Target(Name.Length > 0 ? Name : name);
            if (ok) { m_LoadedIn = tracker; ARDevice.s_Loaded.Add(this); }
            if (TargetLoad != null) TargetLoad(this, tracker, ok);
        }
        void Unload()
        {
            ImageTrackerBaseBehaviour tracker = m_LoadedIn;
            SetFound(false);
            m_LoadedIn = null;
            ARDevice.s_Loaded.Remove(this);
            if (TargetUnload != null) TargetUnload(this, tracker, true);
        }
    }

    public class ObjectTargetBaseBehaviour : TargetAbstractBehaviour { }

    // The phone's camera as the host sees it: it shows the picture of a loaded target (found) or turns away (lost).
    public static class ARDevice
    {
        internal static readonly List<ImageTargetBaseBehaviour> s_Loaded = new List<ImageTargetBaseBehaviour>();

        // Finds or loses the loaded target named so (its Name, or its object's name) while its tracker tracks; a found
        // target is placed in front of the AR camera. False when no such target is tracked.
        public static bool Target(string name, bool found)
        {
            s_Loaded.RemoveAll(t => t == null);
            bool any = false;
            foreach (ImageTargetBaseBehaviour t in s_Loaded.ToArray())
            {
                if ((t.Target.Name != name && t.name != name) || !t.m_LoadedIn || !t.m_LoadedIn.Tracking) continue;
                any = true;
                if (found && !t.m_Found) Place(t);
                t.SetFound(found);
            }
            return any;
        }
        static void Place(ImageTargetBaseBehaviour t)
        {
            Camera cam = EasyARBehaviour.Instance != null && EasyARBehaviour.Instance.arCamera != null ? EasyARBehaviour.Instance.arCamera : Camera.main;
            if (cam == null) return;
            float size = t.Size.y > 0f ? t.Size.y : 1f;
            float distance = size / Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
            t.transform.position = cam.transform.position + cam.transform.forward * distance;
            t.transform.rotation = Quaternion.LookRotation(cam.transform.up, -cam.transform.forward);
        }
    }
}
