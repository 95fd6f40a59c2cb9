// Stand-in for the Unity engine, written from this game's calls: UnityEngine.Application.
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Sends OnApplicationQuit to every behaviour, then destroys every object.
        /// </summary>
        public static void Quit()
        {
            Driver.Broadcast("OnApplicationQuit");
            Driver.pending.AddRange(GameObject.all);
            Driver.Flush();
        }
    }
}
