// Stand-in for the Unity engine, written from this game's calls: UnityEngine.WaitForSeconds.
namespace UnityEngine
{
    /// <summary>
    /// Yielded by a coroutine, it resumes after so many seconds of game time.
    /// </summary>
    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
