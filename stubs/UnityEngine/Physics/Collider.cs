// Stand-ins for UnityEngine.Collider and its shapes: each gives an axis-aligned box in world space (its local shape
// moved by the transform), which the raycasts and the overlap tests of the stand-in physics use.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Every shape, sphere and capsule included, is tested as a box here and not by its true
    /// outline. Because bounds moves all eight local corners into world space, a rotated sphere or
    /// capsule gets a wider box than in Unity, where a sphere's bounds do not change with rotation.
    /// </summary>
    public abstract class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // The shape in the object's own space, as a center and a size.
        internal abstract Bounds LocalBounds { get; }
        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBounds;
                Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = local.center + Vector3.Scale(local.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    Vector3 w = transform.TransformPoint(corner);
                    min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                    max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
        internal bool Active { get { return m_Enabled && !m_Destroyed && m_GameObject.Live; } }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] Vector3 m_Size = Vector3.one;
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
        internal override Bounds LocalBounds { get { return new Bounds(m_Center, m_Size); } }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        internal override Bounds LocalBounds { get { return new Bounds(m_Center, Vector3.one * 2f * m_Radius); } }
    }

    public class CapsuleCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;
        [SerializeField] float m_Height = 2f;
        [SerializeField] int m_Direction = 1;
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
        public int direction { get { return m_Direction; } set { m_Direction = value; } }
        internal override Bounds LocalBounds
        {
            get
            {
                Vector3 size = Vector3.one * 2f * m_Radius;
                float h = Math.Max(m_Height, 2f * m_Radius);
                if (m_Direction == 0) size.x = h; else if (m_Direction == 2) size.z = h; else size.y = h;
                return new Bounds(m_Center, size);
            }
        }
    }

    // A mesh collider without a mesh: the view gives the mesh's bounds (a unit box by default).
    public class MeshCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] Vector3 m_Size = Vector3.one;
        internal override Bounds LocalBounds { get { return new Bounds(m_Center, m_Size); } }
    }
}
