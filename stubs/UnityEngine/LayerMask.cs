// Stand-in for the Unity engine, written from this game's calls: UnityEngine.LayerMask.
namespace UnityEngine
{
    /// <summary>
    /// One bit a layer.
    /// </summary>
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }
}
