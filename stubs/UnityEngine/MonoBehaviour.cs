// Stand-in for the Unity engine, written from this game's calls: UnityEngine.MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Its messages (Awake, Start, Update, ...) are sent by the Driver, found by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine at once to its first yield; the Driver resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Driver.Resume(this, routine);
        }
    }
}
