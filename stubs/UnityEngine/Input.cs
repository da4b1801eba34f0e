// Stand-in for UnityEngine.Input, driven by the host (the Player's touch, drag and hold commands): one pointer that
// is both the mouse and the first touch, a key pressed for a frame, and the phone's gyro, which the host turns.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27, A = 97 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    // The sensor reads identity (lying flat) until it is enabled, as on a phone.
    public sealed class Gyroscope
    {
        Quaternion m_Attitude = Quaternion.identity;
        public bool enabled { get; set; }
        public Quaternion attitude { get { return enabled ? m_Attitude : Quaternion.identity; } set { m_Attitude = value; } }
    }

    public static class Input
    {
        static bool s_Down, s_Held, s_Up;
        static Vector2 s_Position, s_Delta;
        static TouchPhase s_Phase;
        static KeyCode? s_Key;

        public static Gyroscope gyro { get; private set; } = new Gyroscope();
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKey(KeyCode key) { return s_Key == key; }
        public static bool GetKeyDown(KeyCode key) { return s_Key == key; }
        public static Vector3 mousePosition { get { return new Vector3(s_Position.x, s_Position.y, 0f); } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButton(int button) { return button == 0 && (s_Held || s_Down); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
        public static int touchCount { get { return s_Held || s_Down || s_Up ? 1 : 0; } }
        public static Touch GetTouch(int index)
        {
            if (index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
            return new Touch { fingerId = 0, position = s_Position, deltaPosition = s_Delta, phase = s_Phase, tapCount = 1 };
        }
        public static Touch[] touches { get { List<Touch> l = new List<Touch>(); for (int i = 0; i < touchCount; i++) l.Add(GetTouch(i)); return l.ToArray(); } }

        /// <summary>The host puts the pointer down at a screen point for the next frame.</summary>
        public static void Press(Vector2 position) { s_Position = position; s_Delta = Vector2.zero; s_Down = true; s_Phase = TouchPhase.Began; }
        /// <summary>The host moves the held pointer.</summary>
        public static void Move(Vector2 position) { s_Delta = position - s_Position; s_Position = position; s_Held = true; s_Phase = s_Delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved; }
        /// <summary>The host lifts the pointer.</summary>
        public static void Release(Vector2 position) { s_Delta = position - s_Position; s_Position = position; s_Held = false; s_Up = true; s_Phase = TouchPhase.Ended; }

        // The host presses a key (the phone's back key is Escape) for the next frame.
        public static void PressKey(KeyCode key) { s_Key = key; }

        internal static void EndFrame()
        {
            s_Key = null;
            if (s_Down) { s_Down = false; s_Held = true; s_Phase = TouchPhase.Stationary; }
            if (s_Up) s_Up = false;
            s_Delta = Vector2.zero;
            if (s_Held) s_Phase = TouchPhase.Stationary;
        }
        internal static void Reset() { s_Key = null; s_Down = s_Held = s_Up = false; s_Position = s_Delta = Vector2.zero; gyro = new Gyroscope(); }
    }
}
