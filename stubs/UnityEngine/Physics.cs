// Stand-in for UnityEngine.Physics, Ray and RaycastHit: each physics step (after FixedUpdate) moves the rigidbodies
// by their velocity and sends OnTriggerEnter/Stay/Exit; Raycast tests the same axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        private static readonly HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();
        private static bool _hooked;

        internal static void Hook()
        {
            if (_hooked) return;
            _hooked = true;
            EngineLoop.PhysicsStep += Step;
        }

        internal static void Reset() => Touching.Clear();

        internal static List<T> Live<T>() where T : Component
            => GameObject.All.Where(g => g && g.activeInHierarchy && !g.IsAsset)
                .SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToList();

        /// <summary>Moves non-kinematic bodies, then sends the trigger messages: a pair counts when at least one side is a
        /// trigger and at least one side has a Rigidbody; a pair that stops overlapping, or loses a side, exits.</summary>
        private static void Step()
        {
            // Only velocity is applied here. There is no gravity, drag or collision response,
            // unlike Unity's rigidbody simulation.
            foreach (Rigidbody body in Live<Rigidbody>())
                if (!body.isKinematic) body.transform.position += body.linearVelocity * Time.fixedDeltaTime;
            var colliders = Live<Collider>().Where(c => c.enabled).OrderBy(c => c.GetInstanceID())
                .Select(c => (c, box: c.bounds, body: c.attachedRigidbody)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Pairs where neither side is a trigger are skipped entirely. This stub sends
                    // no OnCollision messages and never pushes bodies apart, unlike Unity.
                    if ((a.c.isTrigger || b.c.isTrigger) && (a.body != null || b.body != null) && a.body != b.body && Overlap(a.box, b.box))
                        now.Add((a.c, b.c));
                }
            foreach (var pair in Touching.Where(p => !now.Contains(p)).ToList())
            {
                Touching.Remove(pair);
                Send(pair, "OnTriggerExit");
            }
            foreach (var pair in now) Send(pair, Touching.Add(pair) ? "OnTriggerEnter" : "OnTriggerStay");
        }

        private static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 d = a.center - b.center, s = (a.size + b.size) * 0.5f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        private static void Send((Collider a, Collider b) pair, string message)
        {
            Deliver(pair.a, pair.b, message);
            Deliver(pair.b, pair.a, message);
        }

        /// <summary>To every behaviour on the collider's object and on its rigidbody's object, as Unity does.</summary>
        private static void Deliver(Collider self, Collider other, string message)
        {
            if (self.destroyed) return;
            Rigidbody body = self.attachedRigidbody;
            var targets = new List<GameObject> { self.gameObject };
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets)
                if (go && go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                        if (mb.awoken) EngineLoop.Call(mb, message, other);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in Live<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Hit(ray, c.bounds, out float t) && t <= best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c };
                }
            return hitInfo.collider != null;
        }

        private static bool Hit(Ray ray, Bounds b, out float t)
        {
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] c = { b.center.x, b.center.y, b.center.z }, e = { b.size.x / 2, b.size.y / 2, b.size.z / 2 };
            float near = 0f, far = float.PositiveInfinity;
            t = 0f;
            for (int k = 0; k < 3; k++)
            {
                if (Math.Abs(d[k]) < 1e-8f)
                {
                    if (Math.Abs(o[k] - c[k]) > e[k]) return false;
                    continue;
                }
                float t1 = (c[k] - e[k] - o[k]) / d[k], t2 = (c[k] + e[k] - o[k]) / d[k];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            // A ray that starts inside a box hits it at distance 0 here. Unity does not detect
            // colliders that contain the ray's origin.
            t = near;
            return true;
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; set; }
        /// <summary>
        /// This setter stores the value as given. Unity's Ray.direction setter normalizes it, as
        /// the constructor here does.
        /// </summary>
        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }
}
