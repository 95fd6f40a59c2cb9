// Stand-in for the Unity engine, written from this game's calls: UnityEngine.ParticleSystem.
namespace UnityEngine
{
    /// <summary>
    /// Keeps whether it plays; nothing is drawn.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
