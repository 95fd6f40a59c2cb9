// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Collider.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
