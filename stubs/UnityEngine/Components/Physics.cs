// Stand-in for UnityEngine physics (Unity engine): colliders as world boxes, ray/sphere queries against them, Rigidbody values kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1 }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1 }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public class Collision { }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public Bounds bounds => GetBounds();
        internal virtual Bounds GetBounds() => new Bounds(transform.position, Abs(transform.lossyScale));
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// Only the scale is applied to size, never the rotation, so a turned box keeps its
        /// unrotated extents; Unity's bounds enclose the rotated box.
        /// </summary>
        internal override Bounds GetBounds() => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
    }

    public class CapsuleCollider : Collider
    {
        /// <summary>
        /// Radius 0.5 and height 2 along Y are fixed here, where Unity's CapsuleCollider lets you
        /// set radius, height, direction and center.
        /// </summary>
        internal override Bounds GetBounds() => Capsule(this, 0.5f, 2f);
        internal static Bounds Capsule(Collider c, float radius, float height)
        {
            Vector3 s = Vector3.one * (2 * radius);
            s.y = Math.Max(height, 2 * radius);
            return new Bounds(c.transform.position, Abs(Vector3.Scale(s, c.transform.lossyScale)));
        }
    }

    /// <summary>
    /// Bounds here are a unit box at the transform position scaled by lossyScale, whatever mesh is
    /// assigned, while Unity takes them from the mesh's shape.
    /// </summary>
    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool isGrounded { get; private set; }
        internal override Bounds GetBounds() => CapsuleCollider.Capsule(this, radius, height);
        /// <summary>
        /// Only downward motion is checked, against colliders straight below the centre, and all
        /// other motion passes through walls. Unity's Move collides and slides in every direction
        /// and returns CollisionFlags. Example: height 2 and motion.y -0.5 cast 1.5 down; a hit at
        /// 1.2 gives motion.y -0.2, landing the foot on it.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            isGrounded = false;
            if (motion.y < 0)
            {
                float foot = height / 2;
                var hits = Physics.RaycastAll(start, Vector3.down, foot - motion.y, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore)
                    .Where(h => !Mine(h.collider.transform)).OrderBy(h => h.distance).ToArray();
                if (hits.Length > 0) { motion.y = foot - hits[0].distance > 0 ? 0 : -(hits[0].distance - foot); isGrounded = true; }
            }
            transform.position = start + motion;
        }
        bool Mine(Transform t) { for (; t != null; t = t.parent) if (t == transform) return true; return false; }
    }

    // Values are kept; a body moves only once a force or a velocity wakes it: it then flies (with gravity) until it meets a collider,
    // where it stops and both sides get OnCollisionEnter.
    public class Rigidbody : Component
    {
        Vector3 m_Velocity;
        bool m_Awake;
        public Vector3 velocity { get => m_Velocity; set { m_Velocity = value; m_Awake = value != Vector3.zero; } }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        Vector3 Delta(Vector3 f, ForceMode mode) => mode switch
        {
            ForceMode.Force => f / mass * Time.fixedDeltaTime,
            ForceMode.Acceleration => f * Time.fixedDeltaTime,
            ForceMode.Impulse => f / mass,
            _ => f
        };
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity = m_Velocity + Delta(force, mode); }
        /// <summary>
        /// Does nothing here; Unity changes the body's angular velocity.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { }
        /// <summary>
        /// upwardsModifier adds a straight upward push here, while Unity instead lowers the
        /// apparent explosion point by that amount. Example: radius 10 at distance 5 gives k 0.5,
        /// half of explosionForce away from the centre.
        /// </summary>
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
                if (h.collider.attachedRigidbody == this || mine != null && Physics.GetIgnoreLayerCollision(gameObject.layer, h.collider.gameObject.layer)) continue;
                position = h.point + h.normal * 0.01f;
                m_Velocity = Vector3.zero; m_Awake = false;
                gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
                if (mine != null) h.collider.gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
                return;
            }
            position = from + step;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5, AllLayers = -1;
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(int, int)> s_IgnoredLayers = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        { if (ignore) { s_IgnoredLayers.Add((layer1, layer2)); s_IgnoredLayers.Add((layer2, layer1)); } else { s_IgnoredLayers.Remove((layer1, layer2)); s_IgnoredLayers.Remove((layer2, layer1)); } }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => s_IgnoredLayers.Contains((layer1, layer2));

        static IEnumerable<Collider> Live(int mask)
            => Object.FindObjectsOfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy && (mask & (1 << c.gameObject.layer)) != 0);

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

        static RaycastHit[] Cast(Ray ray, float radius, float maxDistance, int mask)
        {
            var list = new List<RaycastHit>();
            foreach (var c in Live(mask)) if (Hit(c, ray, maxDistance, radius, out var h)) list.Add(h);
            return list.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>
        /// The QueryTriggerInteraction argument is ignored by every query here, and colliders have
        /// no trigger flag, whereas Unity applies it to triggers.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = Cast(ray, 0, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }
        /// <summary>
        /// Hits come back sorted nearest first, whereas Unity's RaycastAll and RaycastNonAlloc give
        /// no set order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Cast(new Ray(origin, direction), 0, maxDistance, layerMask);
        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Fill(Cast(new Ray(origin, direction), 0, maxDistance, layerMask), results);
        static int Fill<T>(T[] found, T[] results) { int n = Math.Min(found.Length, results.Length); Array.Copy(found, results, n); return n; }

        /// <summary>
        /// The ray is tested against each world box grown by radius on every axis, so corners act
        /// square, not as a swept sphere as in Unity.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = Cast(new Ray(origin, direction), radius, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        /// <summary>
        /// Distance is measured to each collider's bounds box, not to its true shape as in Unity.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Live(layerMask).Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();
    }
}
