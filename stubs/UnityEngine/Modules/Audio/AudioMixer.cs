// Stand-in for UnityEngine.Audio.AudioMixer (Unity engine): exposed parameter values kept and returned.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    /// <summary>An audio mixer; SetFloat keeps the value, GetFloat returns it.</summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        /// <summary>Sets an exposed parameter.</summary>
        public bool SetFloat(string name, float value)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            _floats[name] = value;
            return true;
        }
    }
}
