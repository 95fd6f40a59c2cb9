// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Input.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Reads what the host set. A release of the left button lasts one frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool leftButtonReleased;
        public static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && leftButtonReleased;
        }

        public static bool GetKey(KeyCode key)
        {
            return heldKeys.Contains(key);
        }
    }
}
