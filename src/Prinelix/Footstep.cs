/*
 * Picks and plays a footstep sound for the player's current surface each time PlayFootstep is
 * called. PlayFootstep chooses an index into the _foosteps table from the movement state, water
 * and ladder first, then a downward raycast when grounded, and Play_Audio plays the next clip of
 * that entry at a volume taken from the player's speed. PlayerMovement must be assigned first;
 * until then calls do nothing.
 */
using UnityEngine;

namespace Prinelix
{
    public class Footstep : MonoBehaviour
    {
        [SerializeField]
        private LayerMask rayCastMasks;

        [SerializeField]
        private Footsteps[] _foosteps;

        private Movement _playerMovement;

        private IAudioPlayer _audioPlayer;
        /// <summary>
        /// Cursor into the chosen entry's clips, advanced after each played step and shared across
        /// all entries.
        /// </summary>
        private int _clipIndex;
        private int _footstepIndex;

        public Movement PlayerMovement { get { return _playerMovement; } set { _playerMovement = value; } }

        void Awake()
        {
            _audioPlayer = AudioManager.GetAudioPlayer();
        }

        public void PlayFootstep(float intensity)
        {
            if (_playerMovement == null)
            {
                return;
            }

            // Defaults to entry 0, which is also what an airborne player or an unmatched surface
            // material gets.
            _footstepIndex = 0;

            if (_playerMovement.inWater)
            {
                if (_playerMovement.isFloating)
                {
                    _footstepIndex = 10; //Water footstep
                }
                else
                {
                    _footstepIndex = 11; //Swimming footstep
                }
            }
            else if (_playerMovement.ClimbingLadder)
            {
                if (_playerMovement.activeLadder.isTree)
                {
                    _footstepIndex = 9;
                }
                else
                {
                    _footstepIndex = 8;
                }
            }
            else if (_playerMovement.grounded)
            {
                Footstep_Terrain();
            }
            Play_Audio();
        }

        void Play_Audio()
        {
            // Wraps to the first clip once the cursor passes the end, which also happens when
            // switching to an entry with fewer clips.
            if (_clipIndex >= _foosteps[_footstepIndex].audioClips.Length)
            {
                _clipIndex = 0;
            }

            // Volume is seven times the speed clamped to 0..1: a speed of 0.1 gives 0.7, and below
            // about 0.007 the step is skipped without advancing the cursor.
            float volume = Mathf.Clamp01(Mathf.Abs(_playerMovement.GetVelocity().magnitude * 7f));

            if (volume < 0.05f)
                return;
            AudioClip clip = _foosteps[_footstepIndex].audioClips[_clipIndex];
            AudioActorHandle handle = _audioPlayer.Play3D(clip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);

            IAudioSource audioSource = _audioPlayer.GetAudioSource(handle);
            audioSource.Volume = volume;
            _clipIndex++;
        }

        private void Footstep_Terrain()
        {
            RaycastHit hit;

            // Casts up to 10 units straight down from the player, ignoring trigger colliders; with
            // no hit the index stays 0.
            if (Physics.Raycast(_playerMovement.transform.position, Vector3.down, out hit, 10.0f, rayCastMasks.value, QueryTriggerInteraction.Ignore))
            {
                if (hit.collider.gameObject.CompareTag("Terrain"))
                {
                    // Position y minus half the controller height: with y 1.5 and height 2 it is
                    // 0.5, which selects the cliff-middle entry.
                    float alt = _playerMovement.transform.position.y - _playerMovement.CharacterController.height / 2.0f;

                    if (alt < 0.05f)
                    {
                        _footstepIndex = 3; //Beach footstep
                    }
                    else if (alt < 0.35f)
                    {
                        _footstepIndex = 4; //Cliffbottom footstep
                    }
                    else if (alt < 1.2f)
                    {
                        _footstepIndex = 5; //Cliffmiddle footstep
                    }
                    else if (alt < 2.0f)
                    {
                        _footstepIndex = 6; //Cliffcrown footstep
                    }
                    else
                    {
                        _footstepIndex = 7; //Above cliff footstep
                    }
                }
                else
                {
                    // Non-terrain surfaces are matched by substring of the collider's physic
                    // material name.
                    string materialName = hit.collider.material.name;

                    if (materialName.Contains("Wood"))
                        _footstepIndex = 0;
                    else if (materialName.Contains("Rock"))
                        _footstepIndex = 1;
                    else if (materialName.Contains("Metal"))
                        _footstepIndex = 2;
                }
            }
        }

        [System.Serializable]
        public class Footsteps
        {
            public string name;
            public AudioClip[] audioClips;
        }
    }
}
