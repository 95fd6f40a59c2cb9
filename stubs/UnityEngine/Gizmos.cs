// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Gizmos.
namespace UnityEngine
{
    /// <summary>
    /// Editor drawing: nothing is drawn.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
