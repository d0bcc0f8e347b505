// Stand-in for UnityEngine.AudioClip (Unity engine): sample data description; no sound is decoded or played.
namespace UnityEngine
{
    /// <summary>An audio clip: its length comes from its sample count and frequency.</summary>
    public class AudioClip : Object
    {
        private int _samples;
        private int _channels = 1;
        private int _frequency = 44100;

        /// <summary>A clip with no samples (what a placeholder asset holds).</summary>
        public AudioClip()
        {
        }

        /// <summary>Length in seconds: samples / frequency.</summary>
        public float length
        {
            get { return _frequency > 0 ? (float)_samples / _frequency : 0f; }
        }
    }
}
