// Stand-in for the immediate-mode GUI: boxes and labels drawn in OnGUI are kept for the frame, so the host can show them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { alignment = other.alignment; fontSize = other.fontSize; normal.textColor = other.normal.textColor; }
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public sealed class GUISkin
    {
        public GUIStyle box { get; } = new GUIStyle();
    }

    public static class GUI
    {
        static readonly List<string> s_Drawn = new List<string>();
        public static GUISkin skin { get; } = new GUISkin();
        /// <summary>The texts drawn by OnGUI in the last frame.</summary>
        public static string[] Drawn { get { return s_Drawn.ToArray(); } }

        internal static void BeginFrame() { s_Drawn.Clear(); }
        public static void Box(Rect position, string text, GUIStyle style) { s_Drawn.Add(text); }
        internal static void Draw(string text) { s_Drawn.Add(text); }
    }

    public static class GUILayout
    {
        public static void Label(string text) { GUI.Draw(text); }
        public static void Label(string text, GUIStyle style) { GUI.Draw(text); }
    }
}
