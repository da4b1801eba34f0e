// Stand-ins for UnityEngine.AudioSource and ParticleSystem: they keep what plays, and how, with no sound or particles.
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

    // A particle system without particles: it plays (from when it first runs, if it plays on awake) for its duration,
    // or for ever when it loops.
    public sealed class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        bool m_Begun, m_Playing;
        float m_Start;

        public bool isPlaying { get { return m_Playing && (m_Loop || Time.time - m_Start < m_Duration); } }
        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) { p.m_Begun = p.m_Playing = true; p.m_Start = Time.time; }
        }
        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) if (p.isPlaying) return true;
            return false;
        }
        internal override void EngineFrame()
        {
            if (m_Begun) return;
            m_Begun = true;
            if (m_PlayOnAwake) { m_Playing = true; m_Start = Time.time; }
        }
    }
}
