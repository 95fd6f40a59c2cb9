// Stand-in for the Unity engine, written from this game's calls: UnityEngine.RaycastHit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        /// <summary>
        /// Where the ray or the swept box first touches the collider.
        /// </summary>
        public Vector3 point;
        public Transform transform;
    }
}
