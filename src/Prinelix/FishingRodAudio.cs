/*
 * Turns fishing rod events into sound. Start subscribes to the rod's charge, secondary-use,
 * line-snap, catch, escape and bobber-reset events, and OnDestroy removes the same handlers. Short
 * events play one-shot clips. Secondary use starts a per-frame coroutine that keeps two looping
 * sounds, reel and tension, on the rod and drives their pitch and volume from the rod's state.
 * Stop kills that coroutine and ends both loops; it runs on bobber reset and on destroy, since the
 * coroutine never finishes by itself.
 */
using MEC;
using UnityEngine;
using UnityEngine.Serialization;

namespace Prinelix
{
    public class FishingRodAudio : MonoBehaviour
    {
        #region Fields
        /// <summary>
        /// These attributes apply to the rod reference below, whose handlers are added in Start
        /// rather than in the inspector.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeCracker", "CC0067", Justification = "Sirenix")]
        [Sirenix.OdinInspector.InfoBox("Fishing Rod audio events are wired up in code. Do not wire up in inspector!", Sirenix.OdinInspector.InfoMessageType.Warning)]

        [SerializeField]
        [PREFAB_PROCESSOR_GetComponent]
        private Interacting_FISHINGROD _fishingRod = null;

        [SerializeField]
        private AudioClip _chargeClip = null;

        [SerializeField]
        private AudioClip _reelingInClip = null;

        [SerializeField]
        private AudioClip _reelingOutClip = null;

        [SerializeField]
        private AudioClip _tensionClip = null;

        [SerializeField]
        private AudioClip _lineSnappedClip = null;

        [SerializeField]
        private AudioClip _fishCaughtClip = null;

        [SerializeField]
        private AudioClip _fishEscapedClip = null;

        /// <summary>
        /// Fetched in Start only when a rod is assigned; the handlers and Stop all use it.
        /// </summary>
        private IAudioPlayer _audioPlayer = null;

        /// <summary>
        /// Handles of the two looping sounds created by Reel_Sequence; Stop ends them and resets
        /// both to Empty.
        /// </summary>
        private AudioActorHandle _reelAudioHandle;
        private AudioActorHandle _tensionAudioHandle;

        private CoroutineHandle _reelSequence = new CoroutineHandle();

        /// <summary>
        /// Target pitch for the reel loop, rewritten each frame by Reel_Sequence; the source's
        /// pitch eases toward it rather than jumping.
        /// </summary>
        private float _reelAudioPitch = 0.0f;
        #endregion

        #region Methods
        private void Start()
        {
            // Without a rod, nothing is subscribed and no audio player is fetched.
            if (_fishingRod != null)
            {
                _audioPlayer = AudioManager.GetAudioPlayer();

                _fishingRod.Charged.AddListener(FishingRod_Charged);
                _fishingRod.UsedSecondary.AddListener(FishingRod_UsedSecondary);
                _fishingRod.LineSnapped += FishingRod_LineSnapped;
                _fishingRod.FishCaught += FishingRod_FishCaught;
                _fishingRod.FishEscaped += FishingRod_FishEscaped;
                _fishingRod.BobberReset += FishingRod_BobberReset;
            }
        }

        private void OnDestroy()
        {
            // Ends the reel coroutine and both loops before unhooking, so no sound outlives the
            // component.
            Stop();

            if (_fishingRod != null)
            {
                _fishingRod.Charged.RemoveListener(FishingRod_Charged);
                _fishingRod.UsedSecondary.RemoveListener(FishingRod_UsedSecondary);
                _fishingRod.LineSnapped -= FishingRod_LineSnapped;
                _fishingRod.FishCaught -= FishingRod_FishCaught;
                _fishingRod.FishEscaped -= FishingRod_FishEscaped;
                _fishingRod.BobberReset -= FishingRod_BobberReset;
            }
        }

        private void FishingRod_Charged(IBase sender, IBaseActionEventData data)
        {
            _audioPlayer.Play3D(_chargeClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.VeryNear, AudioPlayMode.Single);
        }

        private void FishingRod_UsedSecondary(IBase sender, IBaseActionEventData data)
        {
            // Starts the reel coroutine and keeps its handle so Stop can kill it.
            _reelSequence = Timing.RunCoroutine(Reel_Sequence());
        }

        private void FishingRod_LineSnapped()
        {
            _audioPlayer.Play3D(_lineSnappedClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.VeryNear, AudioPlayMode.Single);
        }

        private void FishingRod_FishCaught()
        {
            _audioPlayer.Play2D(_fishCaughtClip, AudioMixerChannel.FX, AudioPlayMode.Single);
        }

        private void FishingRod_FishEscaped()
        {
            _audioPlayer.Play2D(_fishEscapedClip, AudioMixerChannel.FX, AudioPlayMode.Single);
        }

        private void FishingRod_BobberReset()
        {
            // Bobber reset is what stops the reel coroutine and its loops during play.
            Stop();
        }

        private void Stop()
        {
            Timing.KillCoroutines(_reelSequence);

            _audioPlayer.Stop(_reelAudioHandle);
            _reelAudioHandle = AudioActorHandle.Empty;

            _audioPlayer.Stop(_tensionAudioHandle);
            _tensionAudioHandle = AudioActorHandle.Empty;
        }

        private System.Collections.Generic.IEnumerator<float> Reel_Sequence()
        {
            // Both loops are given the transform rather than a position and play until stopped.
            _reelAudioHandle = _audioPlayer.Play3D(_reelingOutClip, transform, AudioMixerChannel.FX, AudioRollOffDistance.VeryNear, AudioPlayMode.Persistent);
            _tensionAudioHandle = _audioPlayer.Play3D(_tensionClip, transform, AudioMixerChannel.FX, AudioRollOffDistance.VeryNear, AudioPlayMode.Persistent);

            IAudioSource reelAudioSource = _audioPlayer.GetAudioSource(_reelAudioHandle);
            IAudioSource tensionAudioSource = _audioPlayer.GetAudioSource(_tensionAudioHandle);

            // Tension starts silent and only gets volume in the loop below, once a fish is on the
            // line.
            tensionAudioSource.Volume = 0.0f;

            // While casting, pitch eases toward 1.5 with t = deltaTime*30. At 60 fps t is about
            // 0.5, so the gap halves each frame. Mathf.Lerp clamps t at 1 when a frame takes
            // longer than 1/30 s.
            while (_fishingRod.Casting)
            {
                _reelAudioPitch = 1.5f;
                reelAudioSource.Pitch = Mathf.Lerp(reelAudioSource.Pitch, _reelAudioPitch, Time.deltaTime * 30.0f);
                yield return 0.0f;
            }

            while (true)
            {
                _reelAudioPitch = 1.0f;

                // The target pitch defaults to 1.0. Reeling in drops it to 1 - tension when a fish
                // pulls, or without a pull once tension exceeds 0.7, so tension 0.8 gives 0.2.
                // Reeling out follows bobber speed: speed 0.6 gives 0.3, and speed 4 gives 1.0
                // after clamping. Idle gives 0.3.
                if (_fishingRod.ReelingIn)
                {
                    if (!_fishingRod.FishPulling)
                    {
                        if (_fishingRod.LineTension > 0.7f)
                        {
                            _reelAudioPitch = 1.0f - _fishingRod.LineTension;
                        }
                    }
                    else
                    {
                        _reelAudioPitch = 1.0f - _fishingRod.LineTension;
                    }
                }
                else if (_fishingRod.ReelingOut)
                {
                    _reelAudioPitch = Mathf.Clamp(_fishingRod.BobberMovingSpeed * 0.5f, 0.3f, 1.0f);
                }
                else
                {
                    _reelAudioPitch = 0.3f;
                }

                reelAudioSource.Pitch = Mathf.Lerp(reelAudioSource.Pitch, _reelAudioPitch, Time.deltaTime * 15.0f);
                // The reel loop is audible only while the line moves in either direction. The
                // tension loop's volume equals line tension only while a fish is hooked.
                reelAudioSource.Volume = (_fishingRod.ReelingIn || _fishingRod.ReelingOut) ? 1.0f : 0.0f;

                tensionAudioSource.Volume = _fishingRod.HasFish ? _fishingRod.LineTension : 0.0f;
                yield return 0.0f;
            }
        }
        #endregion
    }
}
