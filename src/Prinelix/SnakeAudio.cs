/*
 * Extends the animal audio base for snakes with a rattle sound, played once far-reaching at the
 * snake's position from an array of clips.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    public class SnakeAudio : AnimalAudioBase<Snake>
    {
        #region Fields
        [SerializeField]
        private AudioClip[] _rattledAudioClips = null;
        #endregion

        #region Methods
        protected override void Start()
        {
            base.Start();

            // The rattle handler is added after base.Start and removed before base.OnDestroy,
            // mirroring the base setup.
            if (Animal != null)
            {
                Animal.Rattled += Snake_Rattled;
            }
        }

        protected override void OnDestroy()
        {
            if (Animal != null)
            {
                Animal.Rattled -= Snake_Rattled;
            }

            base.OnDestroy();
        }

        public void Snake_Rattled()
        {
            AudioManager.GetAudioPlayer().Play3D(_rattledAudioClips, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
        }
        #endregion
    }
}
