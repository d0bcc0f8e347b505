/*
 * Plays impact sounds for a projectile by material. Start hooks the projectile's Stuck and Broken
 * events when a projectile is assigned, and OnDestroy unhooks them. Each handler looks up a clip
 * in its own table by the hit material and plays it once, far-reaching, at the event's position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prinelix
{
    public class ProjectileAudio : MonoBehaviour
    {
        #region Fields
        /// <summary>
        /// These attributes belong to the projectile reference, whose handlers are attached in
        /// code.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeCracker", "CC0067", Justification = "Sirenix")]
        [Sirenix.OdinInspector.InfoBox("Projectile audio events are wired up in code. Do not wire up in inspector!", Sirenix.OdinInspector.InfoMessageType.Warning)]

        [SerializeField]
        [PREFAB_PROCESSOR_GetComponent]
        private ProjectileMovement _projectile = null;

        [SerializeField]
        private PhysicMaterialAudio[] _stuckMaterialAudioClips = null;

        [SerializeField]
        private PhysicMaterialAudio[] _brokenMaterialAudioClips = null;
        #endregion

        #region Methods
        private void Start()
        {
            if (_projectile != null)
            {
                _projectile.Stuck += Projectile_Stuck;
                _projectile.Broken += Projectile_Broken;
            }
        }

        private void OnDestroy()
        {
            if (_projectile != null)
            {
                _projectile.Stuck -= Projectile_Stuck;
                _projectile.Broken -= Projectile_Broken;
            }
        }

        private void Projectile_Stuck(ProjectileMovement sender, IProjectileEventData data)
        {
            AudioClip audioClip = GetMaterialAudioClip(_stuckMaterialAudioClips, data.Material);

            AudioManager.GetAudioPlayer().Play3D(audioClip, data.Position, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
        }

        private void Projectile_Broken(ProjectileMovement sender, IProjectileEventData data)
        {
            AudioClip audioClip = GetMaterialAudioClip(_brokenMaterialAudioClips, data.Material);

            AudioManager.GetAudioPlayer().Play3D(audioClip, data.Position, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
        }

        private AudioClip GetMaterialAudioClip(IEnumerable<PhysicMaterialAudio> materialClips, PhysicMaterial material)
        {
            // Uses the first entry whose material equals the hit one, so later duplicates are
            // ignored. An entry with no material matches a hit that has none, since Unity's ==
            // treats both as null.
            PhysicMaterialAudio physicMaterialAudio = materialClips.FirstOrDefault(p => p.Material == material);

            // No entry, a null clip list or an empty one all give a null clip, which is passed on
            // to the player as is. Otherwise Random.Range's exclusive top can pick any index.
            if (physicMaterialAudio?.Clips != null && physicMaterialAudio.Clips.Length > 0)
            {
                return physicMaterialAudio.Clips[Random.Range(0, physicMaterialAudio.Clips.Length)];
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
