// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Object.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object compares equal to null and is false as a bool.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public override bool Equals(object o)
        {
            return base.Equals(o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool Alive(Object o)
        {
            return o is not null && !o.destroyed;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Driver.pending.Add(obj);
        }

        /// <summary>
        /// An active copy. Each component is made anew, and its public and [SerializeField] fields
        /// are copied; a reference to a component of the original points to the copy's matching one.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(false);
            copy.layer = original.layer;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.SetPositionAndRotation(position, rotation);

            // Index 0 is the Transform, which every GameObject makes for itself.
            for (int i = 1; i < original.components.Count; i++)
            {
                copy.Add((Component)Activator.CreateInstance(original.components[i].GetType()));
            }

            for (int i = 1; i < original.components.Count; i++)
            {
                for (Type t = original.components[i].GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;

                        object value = f.GetValue(original.components[i]);
                        if (value is Component c && c.gameObject == original)
                        {
                            value = copy.components[original.components.IndexOf(c)];
                        }
                        f.SetValue(copy.components[i], value);
                    }
                }
            }

            copy.SetActive(true);
            return copy;
        }

        /// <summary>
        /// The components of type T on active objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>()
        {
            return GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }
}
