// Stand-ins for what draws in Unity, with nothing drawn: renderers keep their materials, a TextMesh its text, a render
// texture whether it is made and active, the phone's camera (WebCamTexture) whether it plays, and the low-level
// drawing calls (Graphics, GL) only set the target.
using System;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        bool m_Instanced;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        // The renderer's own copies of its materials, made on first use, as Unity does.
        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Instanced = true;
                    if (m_Materials.Length == 0) m_Materials = new[] { new Material((Shader)null) };
                    m_Materials = Array.ConvertAll(m_Materials, m => m != null ? new Material(m) { name = m.name + " (Instance)" } : null);
                }
                return m_Materials;
            }
            set { m_Materials = value ?? new Material[0]; m_Instanced = true; }
        }
        public Material material { get { Material[] m = materials; return m.Length > 0 ? m[0] : null; } set { materials = new[] { value }; } }
    }

    public class MeshRenderer : Renderer { }

    public sealed class TextMesh : Component
    {
        [SerializeField] string m_Text = string.Empty;
        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }

    public class RenderTexture : Texture
    {
        bool m_Created;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
        public bool Create() { m_Created = true; return true; }
        public bool IsCreated() { return m_Created; }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
        public bool isFrontFacing { get; internal set; }
    }

    // The phone's cameras: one at the back and one at the front; a camera texture plays or not, with no picture.
    public sealed class WebCamTexture : Texture
    {
        public WebCamTexture(int requestedWidth, int requestedHeight, int requestedFPS) : this(devices[0].name, requestedWidth, requestedHeight, requestedFPS) { }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName;
            width = requestedWidth;
            height = requestedHeight;
        }
        public static WebCamDevice[] devices
        {
            get { return new[] { new WebCamDevice { name = "Back Camera", isFrontFacing = false }, new WebCamDevice { name = "Front Camera", isFrontFacing = true } }; }
        }
        public string deviceName { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public static class Graphics
    {
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
        public static void IssuePluginEvent(IntPtr callback, int eventID) { }
    }
}
