// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Physics.
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// Queries against the active objects' box colliders.
    /// </summary>
    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c => N.Vector3.DistanceSquared(N.Vector3.Clamp(position, c.Min, c.Max), position) <= radius * radius).ToArray();
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, N.Vector3.Zero, ray.direction, maxDistance, layerMask);
        }

        /// <summary>
        /// All layers, no length limit. The box is swept unrotated.
        /// </summary>
        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation)
        {
            return Cast(center, halfExtents, direction, float.PositiveInfinity, ~0);
        }

        private static IEnumerable<BoxCollider> Colliders(int layerMask)
        {
            return Object.FindObjectsOfType<BoxCollider>().Where(c => (layerMask >> c.gameObject.layer & 1) != 0);
        }

        /// <summary>
        /// A box of halfExtents (zero for a ray) first touches a collider where its center's ray
        /// enters that collider grown by halfExtents.
        /// </summary>
        private static RaycastHit[] Cast(N.Vector3 origin, N.Vector3 halfExtents, N.Vector3 direction, float maxDistance, int layerMask)
        {
            direction = N.Vector3.Normalize(direction);
            List<RaycastHit> hits = new List<RaycastHit>();

            foreach (BoxCollider c in Colliders(layerMask))
            {
                N.Vector3 min = c.Min;
                N.Vector3 max = c.Max;
                float near = 0;
                float far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    // Along an axis the ray does not move, the slab is either always or never crossed.
                    float a = (min[i] - halfExtents[i] - origin[i]) / direction[i];
                    float b = (max[i] + halfExtents[i] - origin[i]) / direction[i];
                    near = float.MaxNumber(near, float.MinNumber(a, b));
                    far = float.MinNumber(far, float.MaxNumber(a, b));
                }

                if (near <= far)
                {
                    hits.Add(new RaycastHit { point = N.Vector3.Clamp(origin + direction * near, min, max), transform = c.transform });
                }
            }
            return hits.ToArray();
        }
    }
}
