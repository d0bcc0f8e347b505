/*
 * Runs the boot sequence: a skippable series of clips, then a title screen that waits for input,
 * then the load of scene 1. BootSequence drives it all from one MEC coroutine. It first switches
 * Rewired to menu maps and mutes audio, then polls confirm, cancel or escape from any player each
 * frame. The clips come from an IClipsPlayer: VideoClipsPlayer plays VideoClips in order, and
 * IntroPlayer runs fading IntroSequence panels. A press calls Skip, which ends only the current
 * item. After the clips, the screen and volume fade in together, and a press fades both out from
 * wherever they stand before the loading text appears and the scene changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Rewired;
using MEC;

using JetBrains.Annotations;
using Sirenix.OdinInspector;
using Prinelix.Utilities;

namespace Prinelix.UI
{
    public class VideoClipsPlayer : IClipsPlayer
    {
        [SerializeField] GameObject m_container;
        [SerializeField] VideoPlayer m_player;
        [SerializeField] public VideoClip[] m_clips;
        [SerializeField] AudioSource m_audioSource;

        bool m_skip;

        /// <summary>
        /// Play the video sequence.
        /// </summary>
        public IEnumerator<float> Play_Sequence()
        {
            m_container.SetActive(true);
            // Each clip gets the same routing, with audio track 0 sent through m_audioSource, and
            // the loop waits for Prepare before playing. An empty array just shows and then hides
            // the container.
            foreach (var clip in m_clips)
            {
                m_player.clip = clip;
                m_player.audioOutputMode = VideoAudioOutputMode.AudioSource;
                m_player.EnableAudioTrack(0, true);
                m_player.SetTargetAudioSource(0, m_audioSource);
                m_player.Prepare();

                while (!m_player.isPrepared)
                    yield return 0f;

                m_player.Play();

                // A skip stops only this clip and clears the flag, so the next clip still plays. A
                // skip set during preparation takes effect once playback begins.
                while (m_player.isPlaying)
                {
                    if (m_skip)
                    {
                        m_player.Stop();
                        m_skip = false;
                        break;
                    }
                    yield return 0f;
                }
            }
            Dispose();
        }

        /// <summary>
        /// Skips the video sequence.
        /// </summary>
        public void Skip()
        {
            m_skip = true;
        }

        /// <summary>
        /// Disposes the video sequence.
        /// </summary>
        public void Dispose()
        {
            m_container.SetActive(false);
            m_player.Stop();
            m_player.clip = null;
        }
    }

    public class IntroPlayer : IClipsPlayer
    {
        [SerializeField] IntroSequence[] m_sequences;

        IntroSequence m_sequence;
        CoroutineHandle m_handle;
        bool m_skip;

        public IEnumerator<float> Play_Sequence()
        {
            // Each panel runs as its own coroutine, polled here. A skip kills and hides the
            // current panel, then moves on to the next one.
            foreach (var sequence in m_sequences)
            {
                m_sequence = sequence;
                m_handle = Timing.RunCoroutine(m_sequence.Play_Sequence());
                while (m_handle.IsRunning)
                {
                    if (m_skip)
                    {
                        Dispose();
                        m_skip = false;
                        break;
                    }
                    yield return 0f;
                }
            }
        }

        public void Skip()
        {
            m_skip = true;
        }

        public void Dispose()
        {
            Timing.KillCoroutines(m_handle);
            m_sequence?.Dispose();
            m_sequence = null;
        }

        public class IntroSequence : IDisposable
        {
            [SerializeField] GameObject m_container;
            [SerializeField] float m_displayTime;

            /// <summary>
            /// Play the intro sequence.
            /// </summary>
            public IEnumerator<float> Play_Sequence()
            {
                m_container.SetActive(true);
                Fader.Instance.SetFadeColor(Color.black);

                // The body runs once: fade in over 1 second, hold for m_displayTime, then fade out
                // over 1 second. A panel therefore lasts m_displayTime plus 2 seconds.
                while (true)
                {
                    yield return Fader.Instance.FadeIn_Async(1f, FadeMode.Solid);
                    yield return Timing.WaitForSeconds(m_displayTime);
                    yield return Fader.Instance.FadeOut_Async(1f, FadeMode.Solid);
                    break;
                }
                Dispose();
            }

            /// <summary>
            /// Disposes the intro sequence.
            /// </summary>
            public void Dispose()
            {
                m_container.SetActive(false);
            }
        }
    }

    public class BootSequence : SerializedMonoBehaviour
	{
        [SerializeField] IClipsPlayer m_player;
        [SerializeField] GameObject m_container;
        [SerializeField] TextScreenViewAdapterBase m_textScreen;

        void Start()
        {
            QualitySettings.vSyncCount = 0;
            Time.timeScale = 1f;

            Timing.RunCoroutine(Play());
        }

        IEnumerator<float> Play()
        {
            // Make sure no maps are enabled before sequence.
            RewiredUtilities.SetAndCacheMapsEnabled(RewiredUtilities.Players, false, RewiredMapCategory.Default);
            RewiredUtilities.SetAndCacheMapsEnabled(RewiredUtilities.Players, true, RewiredMapCategory.Menu);
            AudioListener.volume = 0f;

            var sequence = Timing.RunCoroutine(m_player.Play_Sequence());
            // Each press forwards a skip, and the extra yield after it spends one more frame
            // before polling again.
            while (sequence.IsRunning)
            {
                if (CheckInputPressed())
                {
                    m_player.Skip();
                    yield return 0f;
                }
                yield return 0f;
            }
            Timing.KillCoroutines(sequence);
            yield return 0f;

            m_container.SetActive(true);
            var fadeAudio = LeanTween.value(gameObject, 0f, 1f, 2.7f).setOnUpdate(FadeAudioCallback);
            Fader.Instance.SetFadeColor(Color.black);
            Fader.Instance.FadeIn(2.7f, FadeMode.Solid);
            while (true)
            {
                // A press during the fade breaks out here. GetButtonDown still reports that press
                // in the same frame, so the next loop exits at once too. Without a press during
                // the fade, the code waits for one after the fade ends.
                while (Fader.Instance.IsFading)
                {
                    if (CheckInputPressed())
                    {
                        break;
                    }
                    yield return 0f;
                }

                while (!CheckInputPressed())
                {
                    yield return 0f;
                }

                break;
            }
            yield return 0f;

            // The fade-in tween is cancelled so it stops writing the volume. Audio and screen then
            // both fade out from their current levels over 2.7 seconds, so an early press ramps
            // down from a partial volume rather than from full.
            LeanTween.cancel(fadeAudio.id);
            fadeAudio = LeanTween.value(gameObject, AudioListener.volume, 0f, 2.7f).setOnUpdate(FadeAudioCallback);
            yield return Fader.Instance.FadeOut_Async(2.7f, Fader.Instance.CurrentValue, FadeMode.Solid);

            LeanTween.cancel(fadeAudio.id);
            AudioListener.volume = 0f;
            Fader.Instance.ResetColor();
            Fader.Instance.ResetFade(FadeMode.Solid, FadeDirection.In);

            LoadMenu();
        }

        bool CheckInputPressed() =>
            ReInput.players.Players.Any_NonAlloc(p => p.GetButtonDown(RewiredAction.UI_Confirm) || 
                                                      p.GetButtonDown(RewiredAction.UI_Cancel) ||
                                                      p.GetButtonDown(RewiredAction.UI_Escape));

        /// <summary>
        /// Fades the audio volume.
        /// </summary>
        /// <param name="value">The current audio value.</param>
        void FadeAudioCallback(float value)
        {
            // Clamped to 0..1, the range used for AudioListener.volume.
            AudioListener.volume = Mathf.Clamp01(value);
        }

        void LoadMenu()
        {
            // The loading text is shown before the synchronous load of build index 1.
            m_textScreen.SetHeaderText("TEXT_LOADING");
            m_textScreen.Show();
            SceneManager.LoadScene(1);
        }
    }
}
