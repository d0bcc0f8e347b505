// Stand-in for UnityEngine.Audio.AudioMixerGroup (Unity engine): a named mixer group (reference only).
namespace UnityEngine.Audio
{
    /// <summary>A group of an audio mixer.</summary>
    public class AudioMixerGroup : Object
    {
    }
}
