// Stand-in for UnityEngine.AudioClip (Unity engine): sample data description; no sound is decoded or played.
namespace UnityEngine
{
    /// <summary>An audio clip; it holds no samples, so its length is 0.</summary>
    public class AudioClip : Object
    {
        /// <summary>A clip with no samples (what a placeholder asset holds).</summary>
        public AudioClip()
        {
        }

        /// <summary>Length in seconds: 0, with no samples.</summary>
        public float length
        {
            get { return 0f; }
        }
    }
}
