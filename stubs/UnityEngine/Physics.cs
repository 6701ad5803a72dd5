// Stand-in for the Unity engine (not Unity's code): box colliders, rigidbodies, trigger and collision
// messages, raycasts and sphere overlaps. Boxes are not rotated or scaled; there is no gravity and no pushing apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal virtual Vector3 Min { get { return transform.position; } }
        internal virtual Vector3 Max { get { return transform.position; } }
        internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override Vector3 Min { get { return transform.position + center - size / 2f; } }
        internal override Vector3 Max { get { return transform.position + center + size / 2f; } }
    }

    public class Rigidbody : Component
    {
        internal Vector3? target;

        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        // The body moves there at the next physics step.
        public void MovePosition(Vector3 position) { target = position; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live(int layerMask)
        {
            return Engine.objects.SelectMany(o => o.components).OfType<Collider>()
                .Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
        }

        static Rigidbody Body(Collider c) { return c.GetComponentInParent<Rigidbody>(); }

        internal static void Reset() { touching.Clear(); }

        // Moves the bodies, then sends enter and exit messages for the pairs of boxes that began or ended
        // overlapping, where one side has a Rigidbody and the two are not parts of the same one.
        internal static void Step()
        {
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Rigidbody>().ToList())
            {
                if (body.target.HasValue) body.position = body.target.Value;
                else if (!body.isKinematic) body.position += body.velocity * Time.fixedDeltaTime;
                body.target = null;
            }
            // Every layer may touch every other, since ~0 passes all; Unity also skips pairs whose
            // layers are set not to collide.
            var colliders = Live(~0);
            var bodies = colliders.Select(Body).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j] && Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            // Only Enter and Exit are sent; Unity also sends OnTriggerStay and OnCollisionStay on
            // each physics step while a pair keeps overlapping.
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Report(pair, "Enter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Report(pair, "Exit");
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            return a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y
                && a.Min.z < b.Max.z && b.Min.z < a.Max.z;
        }

        static void Report((Collider, Collider) pair, string phase)
        {
            var (a, b) = pair;
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTrigger" + phase, b);
                Engine.Send(b.gameObject, "OnTrigger" + phase, a);
                return;
            }
            Engine.Send(a.gameObject, "OnCollision" + phase, Contact(b, a));
            Engine.Send(b.gameObject, "OnCollision" + phase, Contact(a, b));
        }

        static Collision Contact(Collider other, Collider self)
        {
            Rigidbody otherBody = Body(other), selfBody = Body(self);
            Vector3 relative = (otherBody != null ? otherBody.velocity : Vector3.zero) - (selfBody != null ? selfBody.velocity : Vector3.zero);
            return new Collision { collider = other, rigidbody = otherBody, relativeVelocity = relative };
        }

        // The nearest box on a layer in the mask that lies ahead of the origin within the distance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            float nearest = maxDistance;
            bool found = false;
            foreach (var c in Live(layerMask))
            {
                float enter = 0f, exit = float.PositiveInfinity;
                Vector3 min = c.Min, max = c.Max;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(origin, axis), d = Axis(dir, axis), lo = Axis(min, axis), hi = Axis(max, axis);
                    if (Math.Abs(d) < 1e-8f)
                    {
                        if (o < lo || o > hi) exit = -1f;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter > exit || enter <= 0f || enter > nearest) continue;
                nearest = enter;
                found = true;
                hitInfo = new RaycastHit { point = origin + dir * enter, distance = enter, collider = c };
            }
            return found;
        }

        static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        // The boxes on a layer in the mask whose nearest point lies within the radius.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Live(layerMask).Where(c =>
            {
                Vector3 min = c.Min, max = c.Max;
                var nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return Vector3.Distance(nearest, position) <= radius;
            }).ToArray();
        }
    }
}
