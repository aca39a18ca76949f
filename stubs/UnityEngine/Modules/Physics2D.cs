// Stand-in for UnityEngine's 2D physics (Unity engine): Rigidbody2D integration, axis-aligned collider shapes and
// Physics2D queries. No contacts, no collision response, no rotation of shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum ForceMode2D { Force, Impulse }

    // Integrated in its own FixedUpdate: a pending MovePosition, else velocity (gravity and forces for Dynamic bodies).
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public float mass = 1f;
        public float drag;
        public bool simulated = true;
        public Vector2 velocity;
        private Vector2 force;
        private Vector2? moveTo;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void MovePosition(Vector2 target) { moveTo = target; }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += f / mass;
            }
            else
            {
                force += f;
            }
        }

        private void FixedUpdate()
        {
            if (!simulated || bodyType == RigidbodyType2D.Static)
            {
                return;
            }
            float dt = Time.fixedDeltaTime;
            if (moveTo.HasValue)
            {
                position = moveTo.Value;
                moveTo = null;
            }
            else
            {
                if (bodyType == RigidbodyType2D.Dynamic)
                {
                    velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
                    velocity *= 1f / (1f + drag * dt);
                }
                position += velocity * dt;
            }
            force = Vector2.zero;
        }
    }

    // A plain link between bodies; no constraint is solved.
    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class HingeJoint2D : Joint2D { }

    // World bounds follow the transform: position + offset * lossyScale; registered while enabled and active.
    public abstract class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> Active = new List<Collider2D>();

        [SerializeField] private Vector2 colliderOffset;

        public Vector2 offset { get { return colliderOffset; } set { colliderOffset = value; } }


        protected Vector2 WorldCenter
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 p = transform.position;
                return new Vector2(p.x + colliderOffset.x * s.x, p.y + colliderOffset.y * s.y);
            }
        }

        protected Vector2 AbsScale
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        public abstract Bounds bounds { get; }

        public abstract bool OverlapPoint(Vector2 point);

        // Distance to the nearest point of this shape within radius of point (0 inside), or a negative value if beyond.
        internal abstract float Gap(Vector2 point, float radius);

        // Distance along a normalized direction where the ray enters the shape (0 when it starts inside), or -1.
        internal abstract float RayEntry(Vector2 origin, Vector2 dir);

        private void OnEnable() { Active.Add(this); }
        private void OnDisable() { Active.Remove(this); }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 boxSize = Vector2.one;

        public Vector2 size { get { return boxSize; } set { boxSize = value; } }

        public override Bounds bounds => new Bounds(WorldCenter, Vector2.Scale(boxSize, AbsScale));

        public override bool OverlapPoint(Vector2 point) => Gap(point, 0f) == 0f;

        internal override float Gap(Vector2 point, float radius)
        {
            var b = bounds;
            Vector2 closest = b.ClosestPoint(point);
            float d = Vector2.Distance(closest, point);
            return d <= radius ? d : -1f;
        }

        internal override float RayEntry(Vector2 origin, Vector2 dir)
        {
            var b = bounds;
            float tMin = 0f, tMax = float.PositiveInfinity;
            for (int i = 0; i < 2; i++)
            {
                float o = i == 0 ? origin.x : origin.y, d = i == 0 ? dir.x : dir.y;
                float lo = i == 0 ? b.min.x : b.min.y, hi = i == 0 ? b.max.x : b.max.y;
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi)
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
                tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
            }
            return tMin <= tMax ? tMin : -1f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float circleRadius = 0.5f;

        public float radius { get { return circleRadius; } set { circleRadius = value; } }

        private float WorldRadius => circleRadius * Mathf.Max(AbsScale.x, AbsScale.y);

        public override Bounds bounds => new Bounds(WorldCenter, new Vector3(2f * WorldRadius, 2f * WorldRadius, 0f));

        public override bool OverlapPoint(Vector2 point) => Gap(point, 0f) == 0f;

        internal override float Gap(Vector2 point, float radius)
        {
            float d = Mathf.Max(0f, Vector2.Distance(point, WorldCenter) - WorldRadius);
            return d <= radius ? d : -1f;
        }

        internal override float RayEntry(Vector2 origin, Vector2 dir)
        {
            Vector2 m = origin - WorldCenter;
            float r = WorldRadius;
            float c = Vector2.Dot(m, m) - r * r;
            if (c <= 0f)
            {
                return 0f;
            }
            float b = Vector2.Dot(m, dir);
            float disc = b * b - c;
            if (b > 0f || disc < 0f)
            {
                return -1f;
            }
            return -b - Mathf.Sqrt(disc);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        private static IEnumerable<Collider2D> Candidates(int layerMask)
        {
            foreach (var c in Collider2D.Active.ToArray())
            {
                if (c != null && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
                {
                    yield return c;
                }
            }
        }

        // Hits sorted by distance; a zero direction tests the origin point only.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Candidates(layerMask))
            {
                float t = dir == Vector2.zero ? (c.OverlapPoint(origin) ? 0f : -1f) : c.RayEntry(origin, dir);
                if (t >= 0f && t <= distance)
                {
                    hits.Add(new RaycastHit2D
                    {
                        collider = c,
                        point = origin + dir * t,
                        distance = t,
                    });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }


        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = RaycastAll(origin, direction, distance, layerMask);
            int n = Math.Min(hits.Length, results.Length);
            Array.Copy(hits, results, n);
            return n;
        }

        // Sorted by distance from point (0 for colliders containing it).
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var found = new List<(float, Collider2D)>();
            foreach (var c in Candidates(layerMask))
            {
                float d = c.Gap(point, radius);
                if (d >= 0f)
                {
                    found.Add((d, c));
                }
            }
            found.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            return found.ConvertAll(f => f.Item2).ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var all = OverlapCircleAll(point, radius, layerMask);
            return all.Length > 0 ? all[0] : null;
        }


        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) => OverlapCircle(point, 0f, layerMask);
    }
}
