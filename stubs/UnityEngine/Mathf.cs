// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Mathf.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        /// <summary>
        /// Equal within a millionth of the larger magnitude.
        /// </summary>
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Clamp(value, min, max);
        }
    }
}
