// Stand-ins for the engine's asset types. Art and sound are blank placeholders: they keep a name and sizes only.
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot is dropped in this stub, unlike Unity, where the sprite keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : string.Empty };
        }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; color = source.color; }
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Every clip reports the same sample count in this stub, unlike Unity, which gives the
        /// clip's own length in samples.
        /// </summary>
        public int samples { get { return 44100; } }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.FillDefaults(so);
            return so;
        }
        internal override Object CloneAsset()
        {
            ScriptableObject copy = CreateInstance(GetType());
            Serialization.Copy(this, copy, o => o);
            copy.name = name + "(Clone)";
            return copy;
        }
    }
}
