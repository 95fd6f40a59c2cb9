// Stand-in for the Unity engine, written from this game's calls: UnityEngine.KeyCode.
namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        D,
        S,
        W
    }
}
