// Stand-in for UnityEngine.Audio.AudioMixer (Unity engine): exposed parameters that are set; nothing is mixed.
namespace UnityEngine.Audio
{
    /// <summary>An audio mixer; SetFloat takes a named parameter (nothing is mixed, so the value is not kept).</summary>
    public class AudioMixer : Object
    {
        /// <summary>Sets an exposed parameter.</summary>
        public bool SetFloat(string name, float value)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            return true;
        }
    }
}
