// Stand-in for UnityEngine.AudioLowPassFilter (Unity engine): filter values kept; no audio is processed.
namespace UnityEngine
{
    /// <summary>A low-pass filter on an audio source (values kept).</summary>
    public class AudioLowPassFilter : Behaviour
    {
        /// <summary>Cutoff frequency in Hz.</summary>
        public float cutoffFrequency { get; set; } = 5000f;

        /// <summary>Resonance Q.</summary>
        public float lowpassResonanceQ { get; set; } = 1f;
    }
}
