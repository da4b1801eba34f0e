// Stand-in for AVPro Video's MediaPlayer (RenderHeads.Media.AVProVideo): opens a video file (a blank placeholder, so
// every video lasts 10 seconds), plays it with the frames, and sends its events (ReadyToPlay, FirstFrameReady,
// Started, FinishedPlaying, Error) from its next Update, as AVPro does. No picture and no sound.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        void MuteAudio(bool bMute);
        void Play();
        void Pause();
        void Rewind();
        void Seek(float timeMs);
        bool IsPlaying();
        void SetVolume(float volume);
        float GetVolume();
        float GetCurrentTimeMs();
    }

    public interface IMediaInfo
    {
        float GetDurationMs();
    }

    public class MediaPlayerEvent
    {
        public enum EventType { ReadyToPlay, Started, FirstFrameReady, FinishedPlaying, Error }

        // A listener takes (MediaPlayer, EventType, ErrorCode); ErrorCode is the project's own enum (_AVProVideo.cs),
        // so the listener is kept as a delegate and given the code as that enum.
        readonly List<Delegate> m_Listeners = new List<Delegate>();
        /// <summary>
        /// Any delegate is accepted in this stub, whereas AVPro's MediaPlayerEvent is a UnityEvent
        /// whose AddListener takes a typed UnityAction.
        /// </summary>
        public void AddListener(Delegate call) { m_Listeners.Add(call); }

        internal void Invoke(MediaPlayer mp, EventType et, int errorCode)
        {
            foreach (Delegate d in m_Listeners.ToArray())
            {
                Type codeType = d.GetType().GetMethod("Invoke").GetParameters()[2].ParameterType;
                try { d.DynamicInvoke(mp, et, Enum.ToObject(codeType, errorCode)); }
                catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
    }

    public class MediaPlayer : MonoBehaviour, IMediaControl, IMediaInfo
    {
        public enum FileLocation { AbsolutePathOrURL, RelativeToDataFolder }
        const float DurationMs = 10000f;
        const int LoadFailed = 100;

        public string m_VideoPath = string.Empty;
        public bool m_AutoStart = true;
        readonly MediaPlayerEvent m_Events = new MediaPlayerEvent();
        readonly Queue<KeyValuePair<MediaPlayerEvent.EventType, int>> m_Pending = new Queue<KeyValuePair<MediaPlayerEvent.EventType, int>>();
        bool m_Open, m_Playing, m_Started, m_Muted;
        float m_TimeMs, m_Volume = 1f;

        public MediaPlayerEvent Events { get { return m_Events; } }
        public IMediaControl Control { get { return this; } }
        public IMediaInfo Info { get { return this; } }

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            CloseVideo();
            m_VideoPath = path;
            string file = location == FileLocation.RelativeToDataFolder ? Path.Combine(Application.dataPath, path) : path;
            // This stub opens only a local file that exists. AVPro also streams from a URL given
            // with AbsolutePathOrURL; here such a path sends an Error event instead.
            if (!File.Exists(file)) { Send(MediaPlayerEvent.EventType.Error, LoadFailed); return false; }
            m_Open = true;
            Send(MediaPlayerEvent.EventType.ReadyToPlay, 0);
            Send(MediaPlayerEvent.EventType.FirstFrameReady, 0);
            if (autoPlay) Control.Play();
            return true;
        }
        public void CloseVideo() { m_Open = m_Playing = m_Started = false; m_TimeMs = 0f; }

        void IMediaControl.Play()
        {
            if (!m_Open) return;
            if (m_TimeMs >= DurationMs) m_TimeMs = 0f;
            m_Playing = true;
            if (!m_Started) { m_Started = true; Send(MediaPlayerEvent.EventType.Started, 0); }
        }
        void IMediaControl.Pause() { m_Playing = false; }
        void IMediaControl.Rewind() { m_TimeMs = 0f; }
        void IMediaControl.Seek(float timeMs) { m_TimeMs = Mathf.Clamp(timeMs, 0f, m_Open ? DurationMs : 0f); }
        bool IMediaControl.IsPlaying() { return m_Playing; }
        void IMediaControl.MuteAudio(bool bMute) { m_Muted = bMute; }
        void IMediaControl.SetVolume(float volume) { m_Volume = volume; }
        float IMediaControl.GetVolume() { return m_Volume; }
        float IMediaControl.GetCurrentTimeMs() { return m_TimeMs; }
        float IMediaInfo.GetDurationMs() { return m_Open ? DurationMs : 0f; }

        void Send(MediaPlayerEvent.EventType et, int errorCode) { m_Pending.Enqueue(new KeyValuePair<MediaPlayerEvent.EventType, int>(et, errorCode)); }

        void Update()
        {
            if (m_Playing)
            {
                m_TimeMs = Math.Min(DurationMs, m_TimeMs + Time.deltaTime * 1000f);
                // Playback always stops at the end in this stub, which has no looping option like
                // AVPro's.
                if (m_TimeMs >= DurationMs) { m_Playing = false; Send(MediaPlayerEvent.EventType.FinishedPlaying, 0); }
            }
            while (m_Pending.Count > 0)
            {
                KeyValuePair<MediaPlayerEvent.EventType, int> e = m_Pending.Dequeue();
                m_Events.Invoke(this, e.Key, e.Value);
            }
        }
    }
}
