/*
 * Plays the player's vocal sounds from movement and statistics events, choosing a male or female
 * clip set by the player's gender. SetPlayer must run before Start: it stores the player and
 * subscribes the handlers, and Start reads the gender to create a persistent drowning source tied
 * to this transform. Diving restarts that source silently, resurfacing pauses it and oxygen
 * updates fade it in. OnDestroy unsubscribes, stops the source and clears its handle so later
 * handler calls skip it.
 */
using UnityEngine;
using Prinelix.Events;
using Prinelix.Utilities;

namespace Prinelix
{
    public class Audio : MonoBehaviour, INeedPlayerComponent
    {
        [SerializeField]
        private Footstep _footstep;

        [SerializeField]
        private AudioClip[] _climbLedge;

        [SerializeField]
        private AudioClip[] _jump;

        [SerializeField]
        private AudioClip[] _landGround;

        [SerializeField]
        private AudioClip[] _landWater;

        [SerializeField]
        private AudioClip[] _airGaspQuick;

        [SerializeField]
        private AudioClip[] _airGaspLight;

        [SerializeField]
        private AudioClip[] _airGaspMed;

        [SerializeField]
        private AudioClip[] _airGaspHeavy;

        [SerializeField]
        private AudioClip _heavyBreathingClip;

        [SerializeField]
        private AudioClip _drowningClip;


        [SerializeField]
        private AudioClip[] _climbLedgeFemale;

        [SerializeField]
        private AudioClip[] _jumpFemale;

        [SerializeField]
        private AudioClip[] _landGroundFemale;

        [SerializeField]
        private AudioClip[] _landWaterFemale;

        [SerializeField]
        private AudioClip[] _airGaspQuickFemale;

        [SerializeField]
        private AudioClip[] _airGaspLightFemale;

        [SerializeField]
        private AudioClip[] _airGaspMedFemale;

        [SerializeField]
        private AudioClip[] _airGaspHeavyFemale;

        [SerializeField]
        private AudioClip _heavyBreathingClipFemale;

        [SerializeField]
        private AudioClip _drowningClipFemale;

        private IPlayer _player;
        /// <summary>
        /// Set in Start and reset to AudioActorHandle.Empty in OnDestroy; the handlers compare it
        /// with Empty before touching _drowningSource.
        /// </summary>
        private AudioActorHandle _drowningSourceHandle;
        private IAudioSource _drowningSource;

        /// Properties
        public Footstep Footstep => _footstep;
        public IPlayer Player => _player;

        /// Methods
        public void SetPlayer(IPlayer player)
        {
            _player = player;
            _player.Movement.ClimbedLedge += PlayerMovement_ClimbedLedge;
            _player.Movement.Jumped += PlayerMovement_Jumped;
            _player.Movement.Landed += PlayerMovement_Landed;
            _player.Statistics.Dived += PlayerStatistics_Dived;
            _player.Statistics.Resurfaced += PlayerStatistics_Resurfaced;
            _player.Statistics.OxygenUpdated += PlayerStatistics_OxygenUpdated;
            // Hands the movement component to the footstep player, whose PlayFootstep returns
            // early until this is set.
            _footstep.PlayerMovement = _player.Movement;
        }

        private void Start()
        {
            // Created once with the Persistent mode and this transform, unlike PlaySound which
            // passes a position; the same source is then paused and resumed for every dive.
            _drowningSourceHandle = AudioManager.GetAudioPlayer().Play3D(_player.Gender == PlayerGender.Male ? _drowningClip : _drowningClipFemale, transform, AudioMixerChannel.FX, AudioRollOffDistance.VeryNear, AudioPlayMode.Persistent);
            _drowningSource = AudioManager.GetAudioPlayer().GetAudioSource(_drowningSourceHandle);
            // Starts silent; only PlayerStatistics_OxygenUpdated raises the volume.
            _drowningSource.Volume = 0;
        }

        private void OnDestroy()
        {
            // _player is null if SetPlayer never ran, in which case there is nothing to
            // unsubscribe.
            if (_player != null)
            {
                _player.Movement.ClimbedLedge -= PlayerMovement_ClimbedLedge;
                _player.Movement.Jumped -= PlayerMovement_Jumped;
                _player.Movement.Landed -= PlayerMovement_Landed;
                _player.Statistics.Dived -= PlayerStatistics_Dived;
                _player.Statistics.Resurfaced -= PlayerStatistics_Resurfaced;
                _player.Statistics.OxygenUpdated -= PlayerStatistics_OxygenUpdated;
            }
            AudioManager.GetAudioPlayer().Stop(_drowningSourceHandle);
            _drowningSourceHandle = AudioActorHandle.Empty;
        }

        private void PlayerMovement_ClimbedLedge()
        {
            PlaySoundRange(_player.Gender == PlayerGender.Male ? _climbLedge : _climbLedgeFemale);
        }

        private void PlayerMovement_Jumped()
        {
            PlaySoundRange(_player.Gender == PlayerGender.Male ? _jump : _jumpFemale);
        }

        private void PlayerMovement_Landed(LandType land)
        {
            // Any LandType other than Ground uses the water landing set.
            PlaySoundRange(land == LandType.Ground ? (_player.Gender == PlayerGender.Male ? _landGround : _landGroundFemale) : (_player.Gender == PlayerGender.Male ? _landWater : _landWaterFemale));
        }

        private void PlayerStatistics_Dived()
        {
            if (_drowningSourceHandle != AudioActorHandle.Empty)
            {
                // Volume is reset before Play so a restart does not begin at the level left over
                // from the previous dive.
                _drowningSource.Volume = 0;
                _drowningSource.Play();
            }
        }

        private void PlayerStatistics_Resurfaced(float underwaterTime)
        {
            if (_drowningSourceHandle != AudioActorHandle.Empty)
            {
                _drowningSource.Volume = 0;
                _drowningSource.Pause();
            }
            // Gasp strength follows time spent underwater: for example 25 s gives the heavy set,
            // 15 s medium, 11 s light, 5 s quick, and 2 s or less plays nothing.
            if (underwaterTime > 20f)
            {
                PlaySoundRange(_player.Gender == PlayerGender.Male ? _airGaspHeavy : _airGaspHeavyFemale);
            }
            else if (underwaterTime > 12f)
            {
                PlaySoundRange(_player.Gender == PlayerGender.Male ? _airGaspMed : _airGaspMedFemale);
            }
            else if (underwaterTime > 10f)
            {
                PlaySoundRange(_player.Gender == PlayerGender.Male ? _airGaspLight : _airGaspLightFemale);
            }
            else if (underwaterTime > 2f)
            {
                PlaySoundRange(_player.Gender == PlayerGender.Male ? _airGaspQuick : _airGaspQuickFemale);
            }
        }

        private void PlayerStatistics_OxygenUpdated(float oxygen)
        {
            if (_drowningSourceHandle != AudioActorHandle.Empty)
            {
                // Volume grows as oxygen drops below 0.5, using one minus a quadratic ease-out of
                // oxygen normalized over the 0 to 0.5 range; at 0.5 or above the source is held
                // silent.
                float volume = 1f - Easing.EaseOut(PrinelixMath.Normalize(oxygen, 0, 0.5f), EasingType.Quadratic);
                _drowningSource.Volume = oxygen < 0.5f ? volume : 0;
            }
        }

        public void PlaySound(AudioClip clip)
        {
            AudioManager.GetAudioPlayer().Play3D(clip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);
        }

        /// <summary>
        /// Hands the whole clip array to the audio player at the current position, without the
        /// gender selection the handlers apply.
        /// </summary>
        public void PlaySoundRange(AudioClip[] clips)
        {
            AudioManager.GetAudioPlayer().Play3D(clips, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);
        }
    }
}
