/*
 * Puts audio playback behind an interface that mirrors Unity AudioSource settings, such as clip,
 * volume, pitch, spatial blend, spread, pan, roll-off and mixer output, plus play, pause, unpause
 * and stop. A separate Level property sits alongside Volume. The lower-case transform member
 * matches the Unity component property, so a component can satisfy it without extra code.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Prinelix
{
    public interface IAudioSource
    {
        Transform transform { get; }
        AudioClip Clip { get; set; }
        float Volume { get; set; }
        float Level { get; set; }
        float Pitch { get; set; }
        float DopplerLevel { get; set; }
        float SpatialBlend { get; set; }
        float Spread { get; set; }
        float Pan { get; set; }
        int Priority { get; set; }
        bool Loop { get; set; }
        bool IsPlaying { get; }
        bool IsPaused { get; }
        AudioRollOff RollOff { get; set; }
        AudioMixerGroup OutputAudioMixerGroup { get; set; }

        void Play();
        void Pause();
        void Unpause();
        void Stop();
    }
}
