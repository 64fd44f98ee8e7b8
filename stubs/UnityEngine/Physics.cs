// Plain stand-in for the Unity engine, not the engine: colliders, rigidbodies, physics queries and messages, cameras, the terrain and its navmesh.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>An axis-aligned box in world space; the queries and the overlap messages use it.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal virtual void GetBox(out Vector3 min, out Vector3 max) { min = max = transform.position; }

        internal bool Live { get { return enabled && !destroyed && go.activeInHierarchy; } }
    }

    /// <summary>A unit cube scaled by the object's scale, around its position.</summary>
    public class BoxCollider : Collider
    {
        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
            min = p - half;
            max = p + half;
        }
    }

    public enum CollisionFlags { None = 0, Below = 4 }

    /// <summary>A box radius wide each way in x and z and height tall, around position + center.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position + center, half = new Vector3(radius, height * 0.5f, radius);
            min = c - half;
            max = c + half;
        }

        /// <summary>Moves the object, then stands it on the ground if the move reached it.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) return CollisionFlags.None;
            Vector3 p = transform.position + motion;
            Terrain terrain = Terrain.activeTerrain;
            float ground = terrain == null ? 0f : terrain.SampleHeight(p) + terrain.transform.position.y;
            isGrounded = p.y <= ground;
            if (isGrounded) p.y = ground;
            transform.position = p;
            velocity = motion / Time.deltaTime;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public enum ForceMode { Force, Impulse }

    /// <summary>Its velocity moves the object each physics step; no gravity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; } = 1f;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime / mass;
        }

        /// <summary>A force away from position, weaker with distance, nothing beyond radius.</summary>
        public void AddExplosionForce(float force, Vector3 position, float radius)
        {
            Vector3 away = transform.position - position;
            float distance = away.magnitude;
            if (distance > radius) return;
            AddForce(away.normalized * (force * (1f - distance / radius)), ForceMode.Force);
        }

        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    /// <summary>What OnCollisionEnter receives: the other object's collider.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public static class Physics
    {
        private struct Box { public Vector3 min, max; }

        // By reference: two destroyed colliders would read as equal (both null) under ==.
        private sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) a, (Collider, Collider) b)
            {
                return ReferenceEquals(a.Item1, b.Item1) && ReferenceEquals(a.Item2, b.Item2);
            }

            public int GetHashCode((Collider, Collider) p)
            {
                return RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2);
            }
        }

        private static readonly List<Collider> stepColliders = new List<Collider>();
        private static readonly List<Box> stepBoxes = new List<Box>();
        private static readonly List<(Collider, Collider)> entering = new List<(Collider, Collider)>();
        private static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>(new PairComparer());
        private static HashSet<(Collider, Collider)> overlappingBefore = new HashSet<(Collider, Collider)>(new PairComparer());
        private static readonly List<RaycastHit> queryHits = new List<RaycastHit>();
        private static Collider underMouse;

        public static Vector3 gravity { get { return new Vector3(0f, -9.81f, 0f); } }

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            Cast(ray, float.PositiveInfinity, queryHits);
            hit = queryHits.Count > 0 ? queryHits[0] : new RaycastHit();
            return queryHits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity); }

        /// <summary>Every collider the ray enters within maxDistance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            Cast(ray, maxDistance, queryHits);
            return queryHits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider col in LiveColliders())
            {
                Vector3 min, max;
                col.GetBox(out min, out max);
                Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                if ((nearest - position).sqrMagnitude <= radius * radius) found.Add(col);
            }
            return found.ToArray();
        }

        private static IEnumerable<Collider> LiveColliders()
        {
            foreach (Component c in Engine.components)
                if (c is Collider col && col.Live) yield return col;
        }

        /// <summary>At scene load: no pair overlaps yet and nothing is under the mouse.</summary>
        internal static void Reset()
        {
            overlapping.Clear();
            overlappingBefore.Clear();
            underMouse = null;
        }

        /// <summary>Moves bodies and agents, then sends the overlap and mouse messages.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<Component> all = Engine.components;
            for (int i = 0; i < all.Count; i++)
            {
                Rigidbody body = all[i] as Rigidbody;
                if (body != null && body.go.activeInHierarchy)
                    body.transform.position += body.velocity * dt;
            }
            for (int i = 0; i < all.Count; i++)
            {
                NavMeshAgent agent = all[i] as NavMeshAgent;
                if (agent != null && agent.isEnabled && agent.go.activeInHierarchy) agent.Walk(dt);
            }
            SendOverlaps();
            SendMouse();
        }

        private static void SendOverlaps()
        {
            stepColliders.Clear();
            stepBoxes.Clear();
            foreach (Collider col in LiveColliders())
            {
                Box box;
                col.GetBox(out box.min, out box.max);
                stepColliders.Add(col);
                stepBoxes.Add(box);
            }

            // Pairs keep creation order (a before b), so the same pair always reads the same;
            // two colliders of one object never meet.
            entering.Clear();
            overlapping.Clear();
            for (int i = 0; i < stepColliders.Count; i++)
            {
                Box a = stepBoxes[i];
                for (int j = i + 1; j < stepColliders.Count; j++)
                {
                    Box b = stepBoxes[j];
                    if (a.min.x >= b.max.x || b.min.x >= a.max.x || a.min.y >= b.max.y || b.min.y >= a.max.y
                        || a.min.z >= b.max.z || b.min.z >= a.max.z) continue;
                    if (ReferenceEquals(stepColliders[i].go, stepColliders[j].go)) continue;
                    var pair = (stepColliders[i], stepColliders[j]);
                    overlapping.Add(pair);
                    if (!overlappingBefore.Contains(pair)) entering.Add(pair);
                }
            }
            var swap = overlappingBefore;
            overlappingBefore = overlapping;
            overlapping = swap;

            foreach (var (a, b) in entering)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendToObject(a.go, "OnTriggerEnter", b);
                    Engine.SendToObject(b.go, "OnTriggerEnter", a);
                }
                else if (a.go.GetComponent<Rigidbody>() != null || b.go.GetComponent<Rigidbody>() != null)
                {
                    Engine.SendToObject(a.go, "OnCollisionEnter", new Collision { collider = b });
                    Engine.SendToObject(b.go, "OnCollisionEnter", new Collision { collider = a });
                }
            }
        }

        /// <summary>
        /// The nearest hit of the last camera whose ray under the mouse hits anything: later cameras
        /// (the HUD's) draw over earlier ones.
        /// </summary>
        private static void SendMouse()
        {
            Collider now = null;
            foreach (Camera camera in Camera.allCameras)
            {
                RaycastHit hit;
                if (Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit)) now = hit.collider;
            }
            if (ReferenceEquals(now, underMouse)) return;
            Collider before = underMouse;
            underMouse = now;
            if (before) Engine.SendToObject(before.go, "OnMouseExit");
            if (now != null) Engine.SendToObject(now.go, "OnMouseEnter");
        }

        /// <summary>Slab test against every live box; a box holding the origin, on its face too, is not entered.</summary>
        private static void Cast(Ray ray, float maxDistance, List<RaycastHit> hits)
        {
            hits.Clear();
            Vector3 o = ray.origin, d = ray.direction.normalized;
            foreach (Collider col in LiveColliders())
            {
                Vector3 min, max;
                col.GetBox(out min, out max);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float oi = Axis(o, i), di = Axis(d, i), lo = Axis(min, i), hi = Axis(max, i);
                    if (di == 0f)
                    {
                        miss = oi < lo || oi > hi;
                        continue;
                    }
                    float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > near) { near = t1; axis = i; }
                    if (t2 < far) far = t2;
                }
                if (miss || axis < 0 || near > far || near <= 0f || near > maxDistance) continue;
                Vector3 normal = Vector3.zero;
                float side = Axis(d, axis) > 0f ? -1f : 1f;
                if (axis == 0) normal.x = side; else if (axis == 1) normal.y = side; else normal.z = side;
                hits.Add(new RaycastHit { collider = col, distance = near, point = o + d * near, normal = normal });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
        }

        private static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
    }

    /// <summary>A pinhole camera at the object's pose: 60° vertical field of view over the whole screen.</summary>
    public class Camera : Behaviour
    {
        private static readonly float tanHalfFov = MathF.Tan(30f * Mathf.Deg2Rad);

        public static Camera main
        {
            get
            {
                foreach (Camera camera in allCameras)
                    if (camera.tag == "MainCamera") return camera;
                return null;
            }
        }

        /// <summary>Enabled cameras on active objects, in creation order.</summary>
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> found = new List<Camera>();
                foreach (Component c in Engine.components)
                    if (c is Camera camera && camera.isEnabled && camera.go.activeInHierarchy) found.Add(camera);
                return found.ToArray();
            }
        }

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        /// <summary>Screen x from the left, y from the bottom; the screen's centre lies on the forward axis.</summary>
        public Ray ScreenPointToRay(Vector3 screenPoint)
        {
            float half = Screen.height * 0.5f;
            Vector3 local = new Vector3((screenPoint.x - Screen.width * 0.5f) / half * tanHalfFov, (screenPoint.y - half) / half * tanHalfFov, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>The inverse of ScreenPointToRay; z is the distance along forward (z &lt;= 0: behind).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = Screen.height * 0.5f, scale = half / (tanHalfFov * local.z);
            return new Vector3(Screen.width * 0.5f + local.x * scale, half + local.y * scale, local.z);
        }
    }

    public class SplatPrototype
    {
        public Texture2D normalMap;
    }

    public class TerrainData : Object
    {
        /// <summary>x and z extents from the terrain's position.</summary>
        public Vector3 size { get; set; }
        public SplatPrototype[] splatPrototypes { get; set; } = new SplatPrototype[0];
    }

    /// <summary>Flat: its height is 0 everywhere, relative to the terrain's own y.</summary>
    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain
        {
            get
            {
                foreach (Component c in Engine.components)
                    if (c is Terrain terrain && terrain.isEnabled && terrain.go.activeInHierarchy) return terrain;
                return null;
            }
        }

        public TerrainData terrainData { get; set; }

        public float SampleHeight(Vector3 worldPosition) { return 0f; }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public class NavMeshPath { }

    /// <summary>The navmesh is the active terrain's rectangle, at the terrain's height.</summary>
    public static class NavMesh
    {
        /// <summary>The point clamped onto the navmesh; false (and the point unchanged) when there is none.</summary>
        internal static bool Clamp(Vector3 point, out Vector3 onMesh)
        {
            Terrain terrain = Terrain.activeTerrain;
            onMesh = point;
            if (terrain == null) return false;
            Vector3 origin = terrain.transform.position;
            Vector3 size = terrain.terrainData == null ? Vector3.zero : terrain.terrainData.size;
            onMesh = new Vector3(Mathf.Clamp(point.x, origin.x, origin.x + size.x), 0f, Mathf.Clamp(point.z, origin.z, origin.z + size.z));
            onMesh.y = origin.y + terrain.SampleHeight(onMesh);
            return true;
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            Vector3 onMesh;
            bool found = Clamp(sourcePosition, out onMesh);
            hit = new NavMeshHit { position = onMesh };
            return found && Vector3.Distance(onMesh, sourcePosition) <= maxDistance;
        }

        /// <summary>True when the target's x and z lie on the navmesh.</summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            Vector3 onMesh;
            return Clamp(targetPosition, out onMesh) && onMesh.x == targetPosition.x && onMesh.z == targetPosition.z;
        }
    }

    /// <summary>Walks its object straight toward the destination each physics step, facing the way it goes.</summary>
    public class NavMeshAgent : Behaviour
    {
        private Vector3 target;
        private bool hasTarget;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public bool pathPending { get { return false; } }
        public Vector3 velocity { get; private set; }

        /// <summary>Stored clamped onto the navmesh; reads as the agent's position until one is set.</summary>
        public Vector3 destination
        {
            get { return hasTarget ? target : transform.position; }
            set
            {
                NavMesh.Clamp(value, out target);
                hasTarget = true;
            }
        }

        public float remainingDistance { get { return hasTarget ? Vector3.Distance(transform.position, target) : 0f; } }

        internal void Walk(float dt)
        {
            velocity = Vector3.zero;
            if (!hasTarget) return;
            Vector3 from = transform.position, to = target - from;
            float step = speed * dt;
            bool arrives = to.magnitude <= step;
            Vector3 moved = arrives ? to : to.normalized * step, next;
            NavMesh.Clamp(arrives ? target : from + moved, out next);
            transform.position = next;
            if (moved.sqrMagnitude == 0f) return;
            velocity = moved / dt;
            Vector3 flat = new Vector3(moved.x, 0f, moved.z);
            if (flat.sqrMagnitude > 1e-12f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
