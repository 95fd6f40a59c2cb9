// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Transform.
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale in the world; there is no hierarchy.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 right { get { return N.Vector3.Transform(N.Vector3.UnitX, rotation); } }
        public Vector3 up { get { return N.Vector3.Transform(N.Vector3.UnitY, rotation); } }

        /// <summary>
        /// Setting it turns the object to look along the value with world up; zero changes nothing.
        /// </summary>
        public Vector3 forward
        {
            get { return N.Vector3.Transform(N.Vector3.UnitZ, rotation); }
            set
            {
                N.Vector3 f = N.Vector3.Normalize(value);
                if (float.IsNaN(f.X)) return;

                // Looking straight up or down keeps the current right.
                N.Vector3 r = N.Vector3.Cross(N.Vector3.UnitY, f);
                r = N.Vector3.Normalize(r.LengthSquared() > 1e-8f ? r : (N.Vector3)right);
                N.Vector3 u = N.Vector3.Cross(f, r);
                rotation = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
            }
        }

        public void LookAt(Vector3 worldPosition)
        {
            forward = worldPosition - position;
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }
}
