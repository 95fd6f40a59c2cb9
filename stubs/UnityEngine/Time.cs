// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Time.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
