// Stand-in for UnityEngine physics (Unity engine): colliders as world boxes, ray/sphere queries against them, Rigidbody values kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
        public float separation { get; internal set; }
    }

    public class Collision
    {
        internal ContactPoint[] m_Contacts = new ContactPoint[0];
        public Collider collider { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public Vector3 impulse { get; internal set; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
        public ContactPoint[] contacts => m_Contacts;
        public int contactCount => m_Contacts.Length;
        public ContactPoint GetContact(int i) => m_Contacts[i];
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public Bounds bounds => GetBounds();
        internal virtual Bounds GetBounds() => new Bounds(transform.position, Abs(transform.lossyScale));
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        internal static float MaxAbs(Vector3 v) => Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Physics.Hit(this, ray, maxDistance, 0, out hitInfo);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds GetBounds() => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Bounds GetBounds() => new Bounds(transform.TransformPoint(center), Vector3.one * (2 * radius * MaxAbs(transform.lossyScale)));
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        internal override Bounds GetBounds() => Capsule(this, center, radius, height, direction);
        internal static Bounds Capsule(Collider c, Vector3 center, float radius, float height, int direction)
        {
            Vector3 s = Vector3.one * (2 * radius);
            s[direction] = Math.Max(height, 2 * radius);
            return new Bounds(c.transform.TransformPoint(center), Abs(Vector3.Scale(s, c.transform.lossyScale)));
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public bool detectCollisions { get; set; } = true;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        internal override Bounds GetBounds() => CapsuleCollider.Capsule(this, center, radius, height, 1);
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            isGrounded = false; collisionFlags = CollisionFlags.None;
            if (motion.y < 0)
            {
                float foot = height / 2 - center.y;
                var hits = Physics.RaycastAll(start, Vector3.down, foot - motion.y, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore)
                    .Where(h => !Mine(h.collider.transform)).OrderBy(h => h.distance).ToArray();
                if (hits.Length > 0) { motion.y = foot - hits[0].distance > 0 ? 0 : -(hits[0].distance - foot); isGrounded = true; collisionFlags = CollisionFlags.Below; }
            }
            transform.position = start + motion;
            float dt = Time.deltaTime;
            velocity = dt > 0 ? motion / dt : Vector3.zero;
            return collisionFlags;
        }
        bool Mine(Transform t) { for (; t != null; t = t.parent) if (t == transform) return true; return false; }
        public bool SimpleMove(Vector3 speed)
        {
            Move(speed * Time.deltaTime + Physics.gravity * Time.deltaTime);
            return isGrounded;
        }
    }

    // Values are kept; a body moves only once a force or a velocity wakes it: it then flies (with gravity) until it meets a collider,
    // where it stops and both sides get OnCollisionEnter.
    public class Rigidbody : Component
    {
        Vector3 m_Velocity;
        bool m_Awake;
        public Vector3 velocity { get => m_Velocity; set { m_Velocity = value; m_Awake = value != Vector3.zero; } }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 centerOfMass { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        Vector3 Delta(Vector3 f, ForceMode mode) => mode switch
        {
            ForceMode.Force => f / mass * Time.fixedDeltaTime,
            ForceMode.Acceleration => f * Time.fixedDeltaTime,
            ForceMode.Impulse => f / mass,
            _ => f
        };
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity = m_Velocity + Delta(force, mode); }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Delta(torque, mode); }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = position - explosionPosition;
            float dist = d.magnitude;
            if (explosionRadius > 0 && dist > explosionRadius) return;
            float k = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
            AddForce((dist > 0 ? d / dist : Vector3.up) * (explosionForce * k) + Vector3.up * upwardsModifier, mode);
        }
        public bool IsSleeping() => !m_Awake;
        void FixedUpdate()
        {
            if (!m_Awake || isKinematic) return;
            float dt = Time.fixedDeltaTime;
            if (useGravity) m_Velocity += Physics.gravity * dt;
            Vector3 from = position, step = m_Velocity * dt;
            Collider mine = GetComponentInChildren<Collider>();
            foreach (var h in Physics.RaycastAll(from, step, step.magnitude, Physics.AllLayers, QueryTriggerInteraction.Ignore))
            {
                if (h.collider.attachedRigidbody == this || mine != null && (Physics.GetIgnoreLayerCollision(gameObject.layer, h.collider.gameObject.layer) || Physics.IgnoredPair(mine, h.collider))) continue;
                position = h.point + h.normal * 0.01f;
                Vector3 v = m_Velocity; m_Velocity = Vector3.zero; m_Awake = false;
                var contact = new ContactPoint { point = h.point, normal = h.normal, thisCollider = mine, otherCollider = h.collider };
                gameObject.SendMessage("OnCollisionEnter", new Collision { collider = h.collider, relativeVelocity = v, m_Contacts = new[] { contact } }, SendMessageOptions.DontRequireReceiver);
                if (mine != null) h.collider.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = mine, relativeVelocity = -v, m_Contacts = new[] { contact } }, SendMessageOptions.DontRequireReceiver);
                return;
            }
            position = from + step;
        }
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public static bool queriesHitTriggers { get; set; } = true;
        static readonly HashSet<(int, int)> s_IgnoredLayers = new HashSet<(int, int)>();
        static readonly HashSet<(Collider, Collider)> s_IgnoredPairs = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        { if (ignore) { s_IgnoredLayers.Add((layer1, layer2)); s_IgnoredLayers.Add((layer2, layer1)); } else { s_IgnoredLayers.Remove((layer1, layer2)); s_IgnoredLayers.Remove((layer2, layer1)); } }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => s_IgnoredLayers.Contains((layer1, layer2));
        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        { if (ignore) { s_IgnoredPairs.Add((a, b)); s_IgnoredPairs.Add((b, a)); } else { s_IgnoredPairs.Remove((a, b)); s_IgnoredPairs.Remove((b, a)); } }

        internal static bool IgnoredPair(Collider a, Collider b) => s_IgnoredPairs.Contains((a, b));
        static IEnumerable<Collider> Live(int mask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy
                && (mask & (1 << c.gameObject.layer)) != 0 && (triggers || !c.isTrigger));
        }

        // Ray against a collider's world box grown by radius; a ray starting inside the box does not hit it (as in Unity).
        internal static bool Hit(Collider c, Ray ray, float maxDistance, float radius, out RaycastHit hit)
        {
            hit = default;
            Bounds b = c.bounds; b.extents += Vector3.one * radius;
            Vector3 mn = b.min, mx = b.max, o = ray.origin, d = ray.direction;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
                float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
                if (Math.Min(t1, t2) > tmin) { tmin = Math.Min(t1, t2); axis = i; }
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmax < tmin || tmin < 0 || tmin > maxDistance || axis < 0) return false;
            Vector3 n = Vector3.zero; n[axis] = d[axis] > 0 ? -1 : 1;
            hit = new RaycastHit { point = ray.GetPoint(tmin) - n * radius, normal = n, distance = tmin, collider = c };
            return true;
        }

        static RaycastHit[] Cast(Ray ray, float radius, float maxDistance, int mask, QueryTriggerInteraction q)
        {
            var list = new List<RaycastHit>();
            foreach (var c in Live(mask, q)) if (Hit(c, ray, maxDistance, radius, out var h)) list.Add(h);
            return list.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(origin, direction, out _, maxDistance, layerMask, q);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, q);
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(ray, out _, maxDistance, layerMask, q);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = Cast(ray, 0, maxDistance, layerMask, q);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Cast(new Ray(origin, direction), 0, maxDistance, layerMask, q);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Cast(ray, 0, maxDistance, layerMask, q);
        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Fill(Cast(new Ray(origin, direction), 0, maxDistance, layerMask, q), results);
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Fill(Cast(ray, 0, maxDistance, layerMask, q), results);
        static int Fill<T>(T[] found, T[] results) { int n = Math.Min(found.Length, results.Length); Array.Copy(found, results, n); return n; }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = Cast(new Ray(origin, direction), radius, maxDistance, layerMask, q);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Linecast(start, end, out _, layerMask, q);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask, q);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Live(layerMask, q).Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();
        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Fill(OverlapSphere(position, radius, layerMask, q), results);
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => OverlapSphere(position, radius, layerMask, q).Length > 0;
    }
}
