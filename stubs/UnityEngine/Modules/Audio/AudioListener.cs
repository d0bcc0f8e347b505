// Stand-in for UnityEngine.AudioListener (Unity engine): the listener component and the global volume (kept).
namespace UnityEngine
{
    /// <summary>The audio listener; its static volume is kept and returned.</summary>
    public class AudioListener : Behaviour
    {
        /// <summary>Global volume 0..1 (kept).</summary>
        public static float volume { get; set; } = 1f;

        /// <summary>Back to full volume (for Engine.Reset).</summary>
        internal static void ResetState()
        {
            volume = 1f;
        }
    }
}
