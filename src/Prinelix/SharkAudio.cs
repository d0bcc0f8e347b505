/*
 * Plays a shark's sounds. Start needs both the creature and the interactive object; with both
 * present it hooks the attack and raft-attack events and the damage listener, and starts a looping
 * ambient sound given the shark's transform. OnDestroy unhooks each side that is present and stops
 * the ambient loop. Attack and damage sounds draw on clip arrays and the raft attack uses one
 * clip, all played once at the shark's position with far roll-off.
 */
using UnityEngine;

namespace Prinelix
{
    public class SharkAudio : MonoBehaviour
    {
        #region Fields
        [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeCracker", "CC0067", Justification = "Sirenix")]
        [Sirenix.OdinInspector.InfoBox("Shark audio events are wired up in code. Do not wire up in inspector!", Sirenix.OdinInspector.InfoMessageType.Warning)]

        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private Piscus_Creature _piscus = null;

        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private InteractiveObject _shark = null;

        [SerializeField]
        private AudioClip _ambientClip = null;

        [SerializeField]
        private AudioClip _attackedRaftAudioClip = null;

        [SerializeField]
        private AudioClip[] _attackedAudioClips = null;

        [SerializeField]
        private AudioClip[] _damagedAudioClips = null;

        /// <summary>
        /// Handle of the ambient loop; it is reset to Empty once stopped in OnDestroy.
        /// </summary>
        private AudioActorHandle _ambientHandle;
        #endregion

        #region Methods
        private void Start()
        {
            // If either reference is missing, nothing is hooked and no ambient loop starts.
            if (_piscus != null && _shark != null)
            {
                _piscus.Attacked += Shark_Attacked;
                _piscus.AttackedRaft += Shark_AttackedRaft;
                _shark.Damaged.AddListener(Shark_Damaged);

                _ambientHandle = AudioManager.GetAudioPlayer().Play3D(_ambientClip, transform, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Persistent);
            }
        }

        private void OnDestroy()
        {
            // Each reference is checked separately, so a missing creature does not skip removing
            // the damage listener, and the reverse.
            if (_piscus != null)
            {
                _piscus.Attacked -= Shark_Attacked;
                _piscus.AttackedRaft -= Shark_AttackedRaft;
            }

            if (_shark != null)
            {
                _shark.Damaged.RemoveListener(Shark_Damaged);
            }

            AudioManager.GetAudioPlayer().Stop(_ambientHandle);
            _ambientHandle = AudioActorHandle.Empty;
        }

        public void Shark_Attacked()
        {
            AudioManager.GetAudioPlayer().Play3D(_attackedAudioClips, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
        }

        public void Shark_AttackedRaft()
        {
            AudioManager.GetAudioPlayer().Play3D(_attackedRaftAudioClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
        }

        public void Shark_Damaged(IBase sender, IBaseActionEventData data)
        {
            AudioManager.GetAudioPlayer().Play3D(_damagedAudioClips, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
        }
        #endregion
    }
}
