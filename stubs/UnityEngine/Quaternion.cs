// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Quaternion.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

        /// <summary>
        /// Degrees: z about the z axis, then x about the x axis, then y about the y axis.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            float toRadians = MathF.PI / 180;
            return N.Quaternion.CreateFromYawPitchRoll(euler.y * toRadians, euler.x * toRadians, euler.z * toRadians);
        }

        public static implicit operator N.Quaternion(Quaternion q)
        {
            return new N.Quaternion(q.x, q.y, q.z, q.w);
        }

        public static implicit operator Quaternion(N.Quaternion q)
        {
            return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
        }
    }
}
