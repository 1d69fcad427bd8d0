// Stand-in for the game engine's (UnityEngine) Physics, Physics2D, colliders and rigidbodies: a world where Raycast and
// RaycastAll hit the active box colliders (as boxes along the world axes) of the layers asked for (Raycast the nearest
// solid one); SphereCast and a collider's own Raycast hit any collider (a sphere or capsule by the box around it, a
// sphere cast by that box grown by its radius); each frame's physics step sends OnTriggerEnter/OnTriggerExit to the
// scripts of a trigger and of a collider that comes into or out of its box (one of them on a rigidbody, as the
// engine asks); Physics2D.OverlapPoint finds the active 2D colliders (a box or a circle in its object's plane) that hold
// a point; no other cast or collider hits anything.
namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(origin, direction, out _, maxDistance, layerMask);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        // The nearest enabled, non-trigger box collider of an active object on a layer of the mask, that the ray enters.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool hit = false;
            Vector3 d = direction.normalized;
            float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
            foreach (var obj in Object.EnumerateObjects(typeof(BoxCollider), false))
            {
                var box = (BoxCollider)obj;
                if (!box.enabled || box.isTrigger || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Vector3 scale = box.transform.lossyScale, c = box.transform.position + Vector3.Scale(box.center, scale), size = Vector3.Scale(box.size, scale);
                float[] lo = { c.x - System.Math.Abs(size.x) / 2, c.y - System.Math.Abs(size.y) / 2, c.z - System.Math.Abs(size.z) / 2 };
                float[] hi = { c.x + System.Math.Abs(size.x) / 2, c.y + System.Math.Abs(size.y) / 2, c.z + System.Math.Abs(size.z) / 2 };
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3 && tmin <= tmax; i++)
                {
                    if (System.Math.Abs(dir[i]) < 1e-7f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) tmin = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > tmin) { tmin = t1; axis = i; }
                    if (t2 < tmax) tmax = t2;
                }
                if (axis < 0 || tmin > tmax || tmin < 0 || tmin > maxDistance || (hit && tmin >= hitInfo.distance)) continue;
                var normal = Vector3.zero;
                if (axis == 0) normal.x = -System.Math.Sign(dir[0]); else if (axis == 1) normal.y = -System.Math.Sign(dir[1]); else normal.z = -System.Math.Sign(dir[2]);
                hitInfo = new RaycastHit { point = origin + d * tmin, normal = normal, distance = tmin, collider = box };
                hit = true;
            }
            return hit;
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new System.Collections.Generic.List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (BoxCollider box in Object.EnumerateObjects(typeof(BoxCollider), false))
            {
                if (!box.enabled || !box.gameObject.activeInHierarchy || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Vector3 scale = box.transform.lossyScale, centre = box.transform.position + Vector3.Scale(box.center, scale);
                Vector3 half = Vector3.Scale(box.size, scale) * 0.5f;
                float near = 0f, far = maxDistance;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = At(origin, axis) - At(centre, axis), d = At(dir, axis), h = Mathf.Abs(At(half, axis));
                    if (Mathf.Abs(d) < 1e-6f) { if (Mathf.Abs(o) > h) far = -1f; continue; }
                    float t1 = (-h - o) / d, t2 = (h - o) / d;
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near <= far)
                    hits.Add(new RaycastHit { point = origin + dir * near, distance = near, collider = box, normal = -dir });
            }
            return hits.ToArray();
        }
        static float At(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => 0;
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, layerMask);
        // The nearest enabled collider of an active object on a layer of the mask (a trigger too, as the engine's queries
        // hit triggers by default), whose box grown by the radius the ray enters.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool hit = false;
            foreach (Collider collider in Object.EnumerateObjects(typeof(Collider), false))
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                var box = collider.WorldBox();
                box.Expand(radius * 2f);
                if (Enter(box, origin, direction, maxDistance, out float distance) && (!hit || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { point = origin + direction.normalized * distance, normal = -direction.normalized, distance = distance, collider = collider };
                    hit = true;
                }
            }
            return hit;
        }

        // The distance along the ray at which it enters the box (0 from inside), within maxDistance.
        internal static bool Enter(Bounds box, Vector3 origin, Vector3 direction, float maxDistance, out float distance)
        {
            Vector3 dir = direction.normalized, lo = box.min, hi = box.max;
            float near = 0f, far = maxDistance;
            for (int axis = 0; axis < 3 && near <= far; axis++)
            {
                float o = At(origin, axis), d = At(dir, axis);
                if (Mathf.Abs(d) < 1e-7f) { if (o < At(lo, axis) || o > At(hi, axis)) far = -1f; continue; }
                float t1 = (At(lo, axis) - o) / d, t2 = (At(hi, axis) - o) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }

        // The physics step of a frame: each trigger and each other collider (of active objects, enabled, one of the two
        // on a rigidbody) whose boxes came to overlap get OnTriggerEnter, and those that came apart OnTriggerExit.
        static readonly System.Collections.Generic.HashSet<(Collider, Collider)> s_Touching = new System.Collections.Generic.HashSet<(Collider, Collider)>();

        internal static void Simulate()
        {
            var colliders = new System.Collections.Generic.List<(Collider collider, Bounds box, bool body)>();
            bool anyTrigger = false;
            foreach (Collider c in Object.EnumerateObjects(typeof(Collider), false))
                if (c.enabled)
                {
                    colliders.Add((c, c.WorldBox(), c.GetComponentInParent<Rigidbody>() != null));
                    anyTrigger |= c.isTrigger;
                }
            var now = new System.Collections.Generic.HashSet<(Collider, Collider)>();
            if (anyTrigger)
                foreach (var trigger in colliders)
                {
                    if (!trigger.collider.isTrigger) continue;
                    foreach (var other in colliders)
                    {
                        if (other.collider == trigger.collider || other.collider.gameObject == trigger.collider.gameObject || !(trigger.body || other.body)) continue;
                        if (other.collider.isTrigger && now.Contains((other.collider, trigger.collider))) continue;
                        if (trigger.box.Intersects(other.box)) now.Add((trigger.collider, other.collider));
                    }
                }
            foreach (var pair in now)
                if (!s_Touching.Contains(pair)) Send(pair, "OnTriggerEnter");
            foreach (var pair in s_Touching)
                if (!now.Contains(pair) && !Object.IsNull(pair.Item1) && !Object.IsNull(pair.Item2)) Send(pair, "OnTriggerExit");
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }

        static void Send((Collider trigger, Collider other) pair, string message)
        {
            foreach (var mb in pair.trigger.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled) mb.Call(message, pair.other);
            if (Object.IsNull(pair.other)) return;
            foreach (var mb in pair.other.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled) mb.Call(message, pair.trigger);
        }
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => new RaycastHit[0];
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => default;
        // The enabled 2D collider of an active object on a layer of the mask whose shape holds the point; of several, the one
        // with the lowest z, as the engine answers.
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            Collider2D found = null;
            foreach (Collider2D collider in Object.EnumerateObjects(typeof(Collider2D), false))
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0 || !collider.Holds(point)) continue;
                if (found == null || collider.transform.position.z < found.transform.position.z) found = collider;
            }
            return found;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Bounds bounds => WorldBox();
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!enabled || !gameObject.activeInHierarchy || !Physics.Enter(WorldBox(), ray.origin, ray.direction, maxDistance, out float distance)) return false;
            hitInfo = new RaycastHit { point = ray.origin + ray.direction.normalized * distance, normal = -ray.direction.normalized, distance = distance, collider = this };
            return true;
        }

        // The box along the world axes around the collider (scaled as its object, turning left out).
        internal Bounds WorldBox()
        {
            Vector3 scale = transform.lossyScale, abs = new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
            float most = Mathf.Max(abs.x, Mathf.Max(abs.y, abs.z));
            switch (this)
            {
                case BoxCollider box: return new Bounds(transform.position + Vector3.Scale(box.center, scale), Vector3.Scale(box.size, abs));
                case SphereCollider sphere: return new Bounds(transform.position + Vector3.Scale(sphere.center, scale), Vector3.one * sphere.radius * 2f * most);
                case CapsuleCollider capsule:
                    var size = Vector3.one * capsule.radius * 2f * most;
                    float length = Mathf.Max(capsule.height * most, size.x);
                    if (capsule.direction == 0) size.x = length; else if (capsule.direction == 1) size.y = length; else size.z = length;
                    return new Bounds(transform.position + Vector3.Scale(capsule.center, scale), size);
                default: return new Bounds(transform.position, Vector3.zero);
            }
        }
        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }

        // Whether the shape, offset, turned and scaled as its object in the x-y plane, holds a point of that plane.
        internal bool Holds(Vector2 point)
        {
            Vector3 scale = transform.lossyScale, centre = transform.TransformPoint(offset);
            Vector3 d = Quaternion.Inverse(transform.rotation) * new Vector3(point.x - centre.x, point.y - centre.y, 0f);
            switch (this)
            {
                case BoxCollider2D box:
                    float halfX = Mathf.Abs(box.size.x * scale.x) / 2f, halfY = Mathf.Abs(box.size.y * scale.y) / 2f;
                    return halfX > 0f && halfY > 0f && Mathf.Abs(d.x) <= halfX && Mathf.Abs(d.y) <= halfY;
                case CircleCollider2D circle:
                    float radius = circle.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
                    return radius > 0f && d.x * d.x + d.y * d.y <= radius * radius;
                default: return false;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }
}
