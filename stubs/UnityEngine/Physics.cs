// Stand-in for UnityEngine.Physics, without a physics engine: raycasts test the colliders' world boxes, and each
// fixed step (called by the frame loop) moves the rigidbodies by their velocity, gravity and forces, stops a moving
// body at a solid collider it runs into, and sends the collision and trigger messages of the boxes that overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public Transform transform { get { Rigidbody rb = rigidbody; return rb != null ? rb.transform : collider != null ? collider.transform : null; } }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        // The pairs of colliders that touched in the last step, and whether they touched as triggers.
        static Dictionary<long, Contact> s_Contacts = new Dictionary<long, Contact>();
        struct Contact { public Collider a, b; public bool trigger; }

        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { RaycastHit hit; return Raycast(ray, out hit, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            foreach (Object o in Engine.SceneObjects(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t;
                if (!Enter(ray, c.bounds, out t) || t > best) continue;
                best = t;
                hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
            }
            return hitInfo.collider != null;
        }
        // Where a ray from outside a box enters it (slab test); a ray that starts inside does not hit, as in Unity.
        static bool Enter(Ray ray, Bounds b, out float t)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(b.min, i), hi = Axis(b.max, i);
                if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) { t = 0f; return false; } continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return near <= far && near > 0f;
        }
        static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        internal static void Simulate(List<Component> live, float step)
        {
            List<Collider> colliders = new List<Collider>();
            foreach (Component c in live)
            {
                if (c.m_Destroyed) continue;
                if (c is Rigidbody rb) rb.Integrate(step);
                else if (c is Collider col && col.Active) colliders.Add(col);
            }
            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            Rigidbody[] bodies = colliders.ConvertAll(c => c.attachedRigidbody).ToArray();
            Bounds[] boxes = colliders.ConvertAll(c => c.bounds).ToArray();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if ((ra == null && rb == null) || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool aMoves = ra != null && !ra.isKinematic, bMoves = rb != null && !rb.isKinematic;
                    if (!trigger && !aMoves && !bMoves) continue;
                    if (!Overlap(boxes[i], boxes[j])) continue;
                    if (!trigger && aMoves != bMoves) Separate(aMoves ? ra : rb, aMoves ? a : b, aMoves ? b : a);
                    if (a.GetInstanceID() > b.GetInstanceID()) { Collider x = a; a = b; b = x; }
                    long key = (long)a.GetInstanceID() << 32 | (uint)b.GetInstanceID();
                    now[key] = new Contact { a = a, b = b, trigger = trigger };
                    Send(a, b, trigger, s_Contacts.ContainsKey(key) ? "Stay" : "Enter");
                }
            foreach (KeyValuePair<long, Contact> old in s_Contacts)
                if (!now.ContainsKey(old.Key) && old.Value.a.Active && old.Value.b.Active) Send(old.Value.a, old.Value.b, old.Value.trigger, "Exit");
            s_Contacts = now;
        }
        static bool Overlap(Bounds a, Bounds b)
        {
            const float e = 1e-4f;
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x <= bmax.x + e && bmin.x <= amax.x + e && amin.y <= bmax.y + e && bmin.y <= amax.y + e && amin.z <= bmax.z + e && bmin.z <= amax.z + e;
        }
        // Pushes a moving body out of a solid collider along the axis of least overlap and stops its motion into it.
        static void Separate(Rigidbody body, Collider mine, Collider other)
        {
            Bounds a = mine.bounds, b = other.bounds;
            int axis = -1;
            float push = float.MaxValue;
            // A body that came down onto a top face in this step lands on it, also where two floor boxes meet.
            if (body.m_Moved.y < 0f && b.max.y - a.min.y <= 1e-4f - body.m_Moved.y) { axis = 1; push = b.max.y - a.min.y; }
            else for (int i = 0; i < 3; i++)
            {
                float up = Axis(b.max, i) - Axis(a.min, i), down = Axis(a.max, i) - Axis(b.min, i);
                float d = up < down ? up : -down;
                if (Math.Abs(d) < Math.Abs(push)) { push = d; axis = i; }
            }
            Vector3 n = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
            body.transform.position += n * push;
            Vector3 v = body.velocity;
            float into = Vector3.Dot(v, n) * Math.Sign(push);
            if (into < 0f) body.velocity = v - n * Vector3.Dot(v, n);
        }
        static void Send(Collider a, Collider b, bool trigger, string phase)
        {
            foreach (Collider[] p in new[] { new[] { a, b }, new[] { b, a } })
            {
                object arg = trigger ? (object)p[1] : new Collision { collider = p[1] };
                string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
                Deliver(p[0].gameObject, message, arg);
                Rigidbody rb = p[0].attachedRigidbody;
                if (rb != null && rb.gameObject != p[0].gameObject) Deliver(rb.gameObject, message, arg);
            }
        }
        // Unity sends these messages to disabled scripts too.
        static void Deliver(GameObject go, string message, object arg)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed && go.Live) Engine.Invoke(c, message, arg, false);
        }
    }
}
