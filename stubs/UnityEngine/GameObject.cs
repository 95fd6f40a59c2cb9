// Stand-in for the Unity engine, written from this game's calls: UnityEngine.GameObject.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public int layer;

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// On an active object, the new behaviour's Awake runs at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeSelf)
            {
                Driver.Awake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Behaviours that have not run Awake run it when the object is first activated.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                components.ToList().ForEach(Driver.Awake);
            }
        }
    }
}
