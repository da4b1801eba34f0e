// Stand-in for UnityEngine.AudioSource: keeps what plays, and how, with no sound.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        public bool IsAlive(bool withChildren) { return false; }
    }
}
