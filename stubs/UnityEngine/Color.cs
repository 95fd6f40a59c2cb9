// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Color.
namespace UnityEngine
{
    /// <summary>
    /// Holds no alpha, unlike Unity's Color, which also has a.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color magenta { get { return new Color(1, 0, 1); } }
    }
}
