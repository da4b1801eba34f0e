// Stand-in for UnityEngine.Rigidbody: velocity, gravity and forces that the stand-in physics integrates each fixed
// step; a kinematic body stays where the scripts put it.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        [SerializeField] float m_Mass = 1f;
        [SerializeField] bool m_UseGravity = true;
        [SerializeField] bool m_IsKinematic;
        Vector3 m_Force;
        internal Vector3 m_Moved;

        public Vector3 velocity { get; set; }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }

        public void AddForce(Vector3 force) { m_Force += force; }

        internal void Integrate(float step)
        {
            if (m_IsKinematic) { m_Force = Vector3.zero; m_Moved = Vector3.zero; return; }
            Vector3 v = velocity + m_Force / (m_Mass > 0f ? m_Mass : 1f) * step;
            if (m_UseGravity) v += Physics.gravity * step;
            m_Force = Vector3.zero;
            velocity = v;
            m_Moved = v * step;
            transform.position += m_Moved;
        }
    }
}
