// Stand-in for the Unity engine, written from this game's calls: UnityEngine.BoxCollider.
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box at its object's position, size times localScale.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal N.Vector3 Min { get { return (N.Vector3)transform.position - Extents; } }
        internal N.Vector3 Max { get { return (N.Vector3)transform.position + Extents; } }
        private N.Vector3 Extents { get { return (N.Vector3)size * transform.localScale / 2; } }
    }
}
