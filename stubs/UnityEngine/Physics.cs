// Stand-in for Unity's physics (the engine is not rebuilt): Box/Sphere/Capsule colliders with world bounds, trigger and collision messages between overlapping colliders each fixed step, Raycast/OverlapSphere against those bounds, Rigidbody velocity, LayerMask names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }

    public struct LayerMask
    {
        int m_Mask;

        // the layers the project's code names, at fixed numbers (Unity's built-in ones where they exist)
        static readonly string[] s_Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Player", "Enemy", "Scene"
        };

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.m_Mask = intVal;
            return m;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(s_Names, layerName);
        }
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        bool m_IsTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get { return m_GameObject.GetComponentInParent<Rigidbody>(); }
        }

        // world-space axis-aligned box
        internal virtual void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 p = transform.position;
            min = p;
            max = p;
        }

        // the box of a local box (center, half size) through the transform
        internal void LocalBox(Vector3 center, Vector3 half, out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 c = new Vector3(center.x + ((i & 1) == 0 ? -half.x : half.x),
                    center.y + ((i & 2) == 0 ? -half.y : half.y),
                    center.z + ((i & 4) == 0 ? -half.z : half.z));
                Vector3 w = t.TransformPoint(c);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }

        internal bool Live
        {
            get { return !m_Destroyed && m_Enabled && m_GameObject.activeInHierarchy; }
        }
    }

    public class BoxCollider : Collider
    {
        Vector3 m_Center = new Vector3(0f, 0f, 0f);
        Vector3 m_Size = new Vector3(1f, 1f, 1f);

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            LocalBox(m_Center, m_Size * 0.5f, out min, out max);
        }
    }

    public class SphereCollider : Collider
    {
        Vector3 m_Center = new Vector3(0f, 0f, 0f);
        float m_Radius = 0.5f;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(m_Center);
            Vector3 s = transform.lossyScale;
            float r = m_Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            min = new Vector3(c.x - r, c.y - r, c.z - r);
            max = new Vector3(c.x + r, c.y + r, c.z + r);
        }
    }

    public class CapsuleCollider : Collider
    {
        Vector3 m_Center = new Vector3(0f, 0f, 0f);
        float m_Radius = 0.5f;
        float m_Height = 2f;
        int m_Direction = 1;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public float height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        // 0 = X, 1 = Y, 2 = Z
        public int direction
        {
            get { return m_Direction; }
            set { m_Direction = value; }
        }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            float along = Math.Max(m_Height * 0.5f, m_Radius);
            Vector3 half = new Vector3(m_Direction == 0 ? along : m_Radius, m_Direction == 1 ? along : m_Radius, m_Direction == 2 ? along : m_Radius);
            LocalBox(m_Center, half, out min, out max);
        }
    }

    public class Rigidbody : Component
    {
        Vector3 m_Velocity = new Vector3(0f, 0f, 0f);
        bool m_UseGravity = true;
        bool m_IsKinematic;

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        // kept, not applied: there is no ground to stop a fall (see Physics.Step)
        public bool useGravity
        {
            get { return m_UseGravity; }
            set { m_UseGravity = value; }
        }

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        // a mass of 1 (nothing sets one)
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (m_IsKinematic) return;
            m_Velocity += mode == ForceMode.Force ? force * Time.fixedDeltaTime : force;
        }

        // Unity's rule: away from the point (lowered by upwardsModifier), fading linearly to 0 at the radius (0: no fading)
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 p = transform.position;
            Vector3 from = new Vector3(explosionPosition.x, explosionPosition.y - upwardsModifier, explosionPosition.z);
            Vector3 d = p - from;
            float dist = (p - explosionPosition).magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
            Vector3 dir = d.magnitude > 1e-6f ? d.normalized : new Vector3(0f, 1f, 0f);
            AddForce(dir * f, ForceMode.Force);
        }
    }

    public class Collision
    {
        internal Collider m_Collider;

        public Collider collider
        {
            get { return m_Collider; }
        }

        public GameObject gameObject
        {
            get { return m_Collider != null ? m_Collider.gameObject : null; }
        }

        public Transform transform
        {
            get { return m_Collider != null ? m_Collider.transform : null; }
        }
    }

    public struct RaycastHit
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal float m_Distance;
        internal Collider m_Collider;

        public Vector3 point
        {
            get { return m_Point; }
            set { m_Point = value; }
        }

        public Vector3 normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        public float distance
        {
            get { return m_Distance; }
            set { m_Distance = value; }
        }

        public Collider collider
        {
            get { return m_Collider; }
        }

        public Transform transform
        {
            get { return m_Collider != null ? m_Collider.transform : null; }
        }
    }

    public sealed class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        const int AllLayers = -1;

        class Contact
        {
            public Collider a, b;
            public bool trigger;
        }

        static Dictionary<long, Contact> s_Contacts = new Dictionary<long, Contact>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        // the nearest collider box the ray enters within maxDistance (colliders the ray starts inside are not hit, as in Unity)
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            // Each collider is tested by its world axis-aligned box. A sphere, a capsule or a
            // rotated box is therefore hit at its box's faces, and the normal is always along an
            // axis. Unity tests the exact shape and its real surface normal.
            hitInfo = new RaycastHit();
            float len = direction.magnitude;
            if (len < 1e-9f) return false;
            Vector3 dir = direction * (1f / len);
            float best = float.MaxValue;
            foreach (Collider c in LiveColliders())
            {
                if (((1 << c.m_GameObject.m_Layer) & layerMask) == 0) continue;
                Vector3 min, max;
                c.GetBox(out min, out max);
                float t;
                Vector3 n;
                if (!RayBox(origin, dir, min, max, out t, out n) || t > maxDistance || t >= best) continue;
                best = t;
                hitInfo.m_Point = origin + dir * t;
                hitInfo.m_Normal = n;
                hitInfo.m_Distance = t;
                hitInfo.m_Collider = c;
            }
            return hitInfo.m_Collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius, AllLayers);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            // Distance is measured to each collider's world axis-aligned box, not to its shape. A
            // point near a box corner of a sphere or rotated collider is counted, though Unity,
            // testing the exact shape, would leave it out.
            List<Collider> list = new List<Collider>();
            foreach (Collider c in LiveColliders())
            {
                if (((1 << c.m_GameObject.m_Layer) & layerMask) == 0) continue;
                Vector3 min, max;
                c.GetBox(out min, out max);
                float dx = Math.Max(min.x - position.x, Math.Max(0f, position.x - max.x));
                float dy = Math.Max(min.y - position.y, Math.Max(0f, position.y - max.y));
                float dz = Math.Max(min.z - position.z, Math.Max(0f, position.z - max.z));
                if (dx * dx + dy * dy + dz * dz <= radius * radius) list.Add(c);
            }
            return list.ToArray();
        }

        static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Component comp in Engine.s_Components)
            {
                Collider c = comp as Collider;
                if (c != null && c.Live) list.Add(c);
            }
            return list;
        }

        static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tHit, out Vector3 normal)
        {
            float tmin = float.MinValue, tmax = float.MaxValue;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
                float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z;
                float hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(di) < 1e-12f)
                {
                    if (oi < lo || oi > hi)
                    {
                        tHit = 0f;
                        normal = new Vector3(0f, 0f, 0f);
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                float s = -1f;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                    s = 1f;
                }
                if (t1 > tmin)
                {
                    tmin = t1;
                    axis = i;
                    sign = s;
                }
                if (t2 < tmax) tmax = t2;
            }
            tHit = tmin;
            normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
            return tmin <= tmax && tmin >= 0f;
        }

        // the fixed step: Rigidbody velocity moves its object (no gravity), then trigger/collision messages for overlapping pairs
        internal static void Step(float dt)
        {
            // Only velocity moves a body, with no drag and no collision response. Non-trigger
            // colliders pass through each other and only get OnCollision messages, where Unity
            // would push them apart.
            foreach (Component comp in Engine.s_Components.ToArray())
            {
                Rigidbody rb = comp as Rigidbody;
                if (rb == null || rb.m_Destroyed || rb.isKinematic || !rb.m_GameObject.activeInHierarchy) continue;
                Vector3 v = rb.velocity;
                if (v.x != 0f || v.y != 0f || v.z != 0f) rb.transform.position = rb.transform.position + v * dt;
            }

            List<Collider> cols = LiveColliders();
            int n = cols.Count;
            Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
            Rigidbody[] bodies = new Rigidbody[n];
            for (int i = 0; i < n; i++)
            {
                cols[i].GetBox(out mins[i], out maxs[i]);
                bodies[i] = cols[i].attachedRigidbody;
            }
            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (a.m_GameObject == b.m_GameObject) continue;
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (ra != null && (object)ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? (ra == null && rb == null) : !((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))) continue;
                    if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x || mins[i].y > maxs[j].y || mins[j].y > maxs[i].y
                        || mins[i].z > maxs[j].z || mins[j].z > maxs[i].z) continue;
                    long key = Key(a, b);
                    now[key] = new Contact { a = a, b = b, trigger = trigger };
                }
            }
            Dictionary<long, Contact> before = s_Contacts;
            s_Contacts = now;
            foreach (KeyValuePair<long, Contact> kv in now)
            {
                Contact c = kv.Value;
                Contact old;
                bool stay = before.TryGetValue(kv.Key, out old) && old.trigger == c.trigger;
                Notify(c, stay ? "Stay" : "Enter");
            }
            foreach (KeyValuePair<long, Contact> kv in before)
            {
                if (now.ContainsKey(kv.Key)) continue;
                Contact c = kv.Value;
                if (c.a.Live && c.b.Live) Notify(c, "Exit"); // Unity sends no Exit for a disabled or destroyed side
            }
        }

        static long Key(Collider a, Collider b)
        {
            long x = a.m_InstanceID, y = b.m_InstanceID;
            return x < y ? (x << 32) | y : (y << 32) | x;
        }

        static void Notify(Contact c, string phase)
        {
            Send(c.a, c.b, c.trigger, phase);
            Send(c.b, c.a, c.trigger, phase);
        }

        // to the MonoBehaviours of self's object, and of its Rigidbody's object when that is another one
        static void Send(Collider self, Collider other, bool trigger, string phase)
        {
            if (Object.IsNull(self) || Object.IsNull(other)) return;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            object arg = trigger ? (object)other : new Collision { m_Collider = other };
            List<GameObject> targets = new List<GameObject> { self.m_GameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.m_GameObject != self.m_GameObject) targets.Add(body.m_GameObject);
            foreach (GameObject go in targets)
            {
                foreach (Component comp in go.m_Components.ToArray())
                {
                    if (Object.IsNull(comp) || !comp.m_Awoken || !go.activeInHierarchy) continue;
                    Engine.Send(comp, message, arg);
                }
            }
        }

        internal static void Reset()
        {
            s_Contacts = new Dictionary<long, Contact>();
        }
    }
}
