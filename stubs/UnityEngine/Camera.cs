// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Camera.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Orthographic: one world unit per screen pixel, the screen's (0,0) at the camera's position.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.right * position.x + transform.up * position.y + transform.forward * position.z;
        }
    }
}
