// Stand-in for the Unity engine: not Unity's API but its player loop, which the host (the example
// and the tests) calls in place of the Unity runtime.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Driver
    {
        internal static List<Object> pending = new List<Object>();
        private static List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>
        /// One frame: Start for new behaviours, FixedUpdate, Update, coroutines, then pending
        /// destroys. An exception from a script goes out to the caller.
        /// </summary>
        public static void Step(float deltaTime)
        {
            var waiting = routines.ToArray();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            // Behaviours added by a Start start in the same frame.
            for (List<MonoBehaviour> fresh; (fresh = Behaviours().FindAll(b => !b.started)).Count > 0;)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Broadcast("FixedUpdate");
            Broadcast("Update");

            foreach (var r in waiting)
            {
                if (r.owner.destroyed || Time.time + 1e-4f < r.resumeAt) continue;

                routines.Remove(r);
                Resume(r.owner, r.routine);
            }

            Flush();
            routines.RemoveAll(r => r.owner.destroyed);
            Input.leftButtonReleased = false;
        }

        /// <summary>
        /// Sends a message to every behaviour on an active object that is not waiting to be destroyed.
        /// </summary>
        public static void Broadcast(string message, params object[] args)
        {
            Behaviours().ForEach(b => Send(b, message, args));
        }

        /// <summary>
        /// Sets serialized fields by name, as Unity's scene loader does: a name, then its value.
        /// </summary>
        public static T Set<T>(T target, params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, namesAndValues[i + 1]);
            }
            return target;
        }

        /// <summary>
        /// Destroys every object at once, with no messages, so that a test starts from an empty scene.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in GameObject.all)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            GameObject.all.Clear();
            pending.Clear();
            routines.Clear();
            Time.time = 0;
            Input.leftButtonReleased = false;
            Input.heldKeys.Clear();
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
            }
        }

        /// <summary>
        /// Every OnDestroy of an object's components runs before any of them counts as destroyed.
        /// </summary>
        internal static void Flush()
        {
            while (pending.Count > 0)
            {
                Object[] batch = pending.ToArray();
                pending.Clear();
                foreach (Object o in batch.Where(o => !o.destroyed))
                {
                    Component[] parts = o is GameObject g ? g.components.ToArray() : new[] { (Component)o };
                    foreach (MonoBehaviour b in parts.OfType<MonoBehaviour>().Where(b => b.awoken))
                    {
                        Send(b, "OnDestroy");
                    }
                    foreach (Component c in parts)
                    {
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                    if (o is GameObject dead)
                    {
                        dead.destroyed = true;
                        GameObject.all.Remove(dead);
                    }
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(b => !pending.Contains(b) && !pending.Contains(b.gameObject)).ToList();
        }

        private static void Send(MonoBehaviour b, string message, params object[] args)
        {
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
