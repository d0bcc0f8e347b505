// Stand-in for UnityEngine.Physics (Unity engine): scene queries against the world bounds of the active colliders; no simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Ray, sphere and overlap queries over the enabled colliders of active objects.</summary>
    public static class Physics
    {
        /// <summary>Every layer but "Ignore Raycast" (layer 2).</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>Every layer.</summary>
        public const int AllLayers = ~0;

        private static readonly HashSet<long> _ignoredPairs = new HashSet<long>();
        private static readonly uint[] _ignoredLayers = new uint[32];

        /// <summary>Gravity (kept; used by callers when they apply it themselves).</summary>
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        /// <summary>Whether queries report triggers when asked with UseGlobal.</summary>
        public static bool queriesHitTriggers { get; set; } = true;

        /// <summary>Whether the engine would step the simulation (kept; nothing is simulated).</summary>
        public static bool autoSimulation { get; set; } = true;

        /// <summary>Back to the start values: default gravity, no ignored pairs or layers (for Engine.Reset).</summary>
        internal static void ResetState()
        {
            gravity = new Vector3(0f, -9.81f, 0f);
            queriesHitTriggers = true;
            autoSimulation = true;
            _ignoredPairs.Clear();
            System.Array.Clear(_ignoredLayers, 0, _ignoredLayers.Length);
        }

        // ---- Raycast ----

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Closest(Cast(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction, false), out hitInfo);
        }

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(ray.origin, ray.direction, 0f, maxDistance, layerMask, queryTriggerInteraction, false).ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 delta = end - start;
            return Raycast(start, delta, out hitInfo, delta.magnitude, layerMask, queryTriggerInteraction);
        }

        // ---- SphereCast ----

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Closest(Cast(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction, false), out hitInfo);
        }

        public static bool SphereCast(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return SphereCast(ray.origin, radius, ray.direction, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(ray.origin, ray.direction, radius, maxDistance, layerMask, queryTriggerInteraction, true).ToArray();
        }

        public static int SphereCastNonAlloc(Vector3 origin, float radius, Vector3 direction, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> hits = Cast(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction, true);
            // Because Cast sorts its list, a results array shorter than the hit list keeps the
            // nearest hits here. Unity makes no such promise about which hits fill the array.
            int count = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++)
            {
                results[i] = hits[i];
            }
            return count;
        }

        // ---- Overlap ----

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Overlap(position, radius, layerMask, queryTriggerInteraction).ToArray();
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> found = Overlap(position, radius, layerMask, queryTriggerInteraction);
            int count = Math.Min(found.Count, results.Length);
            for (int i = 0; i < count; i++)
            {
                results[i] = found[i];
            }
            return count;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Overlap(position, radius, layerMask, queryTriggerInteraction).Count > 0;
        }

        // ---- Collision filtering ----

        /// <summary>Makes the pair of colliders ignore each other (kept; honoured by CharacterController.Move).</summary>
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null)
            {
                return;
            }
            long key = PairKey(collider1, collider2);
            if (ignore)
            {
                _ignoredPairs.Add(key);
            }
            else
            {
                _ignoredPairs.Remove(key);
            }
        }

        /// <summary>Makes two layers ignore each other (kept; honoured by CharacterController.Move).</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignoreLayers = true)
        {
            if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31)
            {
                throw new ArgumentException("Layer numbers must be between 0 and 31.");
            }
            if (ignoreLayers)
            {
                _ignoredLayers[layer1] |= 1u << layer2;
                _ignoredLayers[layer2] |= 1u << layer1;
            }
            else
            {
                _ignoredLayers[layer1] &= ~(1u << layer2);
                _ignoredLayers[layer2] &= ~(1u << layer1);
            }
        }

        /// <summary>Whether two colliders were set to ignore each other, by pair or by layer.</summary>
        internal static bool Ignores(Collider a, Collider b)
        {
            if (_ignoredPairs.Contains(PairKey(a, b)))
            {
                return true;
            }
            return (_ignoredLayers[a.gameObject.layer] & (1u << b.gameObject.layer)) != 0;
        }

        private static long PairKey(Collider a, Collider b)
        {
            long x = a.GetInstanceID();
            long y = b.GetInstanceID();
            if (x > y)
            {
                long swap = x;
                x = y;
                y = swap;
            }
            return (x << 32) ^ (y & 0xffffffffL);
        }

        // ---- Shared query machinery ----

        /// <summary>The enabled colliders of active objects that pass the layer mask and trigger rule.</summary>
        internal static List<Collider> Candidates(int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            bool hitTriggers = queryTriggerInteraction == QueryTriggerInteraction.Collide
                || (queryTriggerInteraction == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            List<Collider> result = new List<Collider>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (collider == null || !collider.enabled || !collider.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if ((layerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                if (collider.isTrigger && !hitTriggers)
                {
                    continue;
                }
                result.Add(collider);
            }
            return result;
        }

        private static bool Closest(List<RaycastHit> hits, out RaycastHit hitInfo)
        {
            if (hits.Count == 0)
            {
                hitInfo = default(RaycastHit);
                return false;
            }
            hitInfo = hits[0];
            return true;
        }

        /// <summary>
        /// Casts a sphere (radius 0 = a ray) along a direction against each candidate's world AABB,
        /// the box grown by the radius; returns the hits sorted by distance. Shapes the cast starts
        /// inside are skipped, or reported at distance 0 when <paramref name="includeStartOverlaps"/>.
        /// </summary>
        private static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction, bool includeStartOverlaps)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            float length = direction.magnitude;
            if (length < 1e-12f || maxDistance < 0f)
            {
                return hits;
            }
            Vector3 dir = direction / length;
            Vector3 grow = new Vector3(radius, radius, radius);
            foreach (Collider collider in Candidates(layerMask, queryTriggerInteraction))
            {
                // Each collider is tested only by its world axis-aligned bounding box, unlike
                // Unity, which tests the real shape. The hit point, normal and distance therefore
                // come from the box. Take a sphere collider of radius 1 at the origin and a ray
                // from (0.9, 0.9, -5) along +z: it hits its box face at z = -1, distance 4, with
                // normal (0, 0, -1). In Unity it misses, because 0.9² + 0.9² = 1.62 > 1.
                Bounds box = collider.bounds;
                float enter;
                Vector3 normal;
                if (!RayBox(origin, dir, box.min - grow, box.max + grow, out enter, out normal))
                {
                    continue;
                }
                if (enter < 0f)
                {
                    if (includeStartOverlaps && SqrDistanceToBox(origin, box.min, box.max) <= radius * radius)
                    {
                        // A shape the sweep starts inside is reported here with the closest point
                        // of its box as the hit point. Unity gives the zero vector as the point
                        // for such hits; its normal opposite the sweep and distance 0 match this.
                        hits.Add(new RaycastHit(collider, ClosestOnBox(origin, box.min, box.max), -dir, 0f));
                    }
                    continue;
                }
                if (enter > maxDistance)
                {
                    continue;
                }
                Vector3 center = origin + dir * enter;
                Vector3 point = radius > 0f ? ClosestOnBox(center, box.min, box.max) : center;
                hits.Add(new RaycastHit(collider, point, normal, enter));
            }
            // Hits come back sorted nearest first. Unity does not promise any order for
            // RaycastAll, SphereCastAll or SphereCastNonAlloc results.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        private static List<Collider> Overlap(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider collider in Candidates(layerMask, queryTriggerInteraction))
            {
                Bounds box = collider.bounds;
                // Overlap is decided against the collider's bounding box, not its shape, so
                // corners of a box around a round or mesh collider count here though Unity would
                // report no overlap there.
                if (SqrDistanceToBox(position, box.min, box.max) <= radius * radius)
                {
                    found.Add(collider);
                }
            }
            return found;
        }

        /// <summary>
        /// Slab test of a ray (unit direction) against an AABB. Gives the entry distance (negative when
        /// the origin is inside) and the normal of the face entered.
        /// </summary>
        internal static bool RayBox(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float enter, out Vector3 normal)
        {
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { dir.x, dir.y, dir.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            float tNear = float.NegativeInfinity;
            float tFar = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            enter = 0f;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                float near = Math.Min(t1, t2);
                float far = Math.Max(t1, t2);
                if (near > tNear)
                {
                    tNear = near;
                    axis = i;
                    sign = d[i] > 0f ? -1f : 1f;
                }
                tFar = Math.Min(tFar, far);
                if (tNear > tFar)
                {
                    return false;
                }
            }
            if (tFar < 0f)
            {
                return false;
            }
            enter = axis < 0 ? 0f : tNear;
            if (axis == 0)
            {
                normal = new Vector3(sign, 0f, 0f);
            }
            else if (axis == 1)
            {
                normal = new Vector3(0f, sign, 0f);
            }
            else if (axis == 2)
            {
                normal = new Vector3(0f, 0f, sign);
            }
            return true;
        }

        internal static Vector3 ClosestOnBox(Vector3 point, Vector3 min, Vector3 max)
        {
            return new Vector3(
                Mathf.Clamp(point.x, min.x, max.x),
                Mathf.Clamp(point.y, min.y, max.y),
                Mathf.Clamp(point.z, min.z, max.z));
        }

        internal static float SqrDistanceToBox(Vector3 point, Vector3 min, Vector3 max)
        {
            return (ClosestOnBox(point, min, max) - point).sqrMagnitude;
        }
    }
}
