/*
 * Plays menu sounds for the crafter menu presenter's open, close and category navigation events
 * through one shared AudioSource. Handlers are attached in Start and detached in OnDestroy, and in
 * both cases only when a presenter is assigned.
 */
using UnityEngine;

namespace Prinelix.UI.Crafting
{
    public class CrafterMenuAudio : MonoBehaviour
    {
        [SerializeField]
        private CrafterMenuPresenter _crafterMenuPresenter;
        [SerializeField]
        private AudioSource _audio;

        [SerializeField]
        private AudioClip _openClip;
        [SerializeField]
        private AudioClip _closeClip;
        [SerializeField]
        private AudioClip _nextClip;
        [SerializeField]
        private AudioClip _previousClip;

        /// <summary>
        /// Subscription waits until Start, and with no presenter assigned the component stays
        /// silent.
        /// </summary>
        private void Start()
        {
            if(this._crafterMenuPresenter != null)
            {
                this._crafterMenuPresenter.Opened += this.CrafterMenuPresenter_Opened;
                this._crafterMenuPresenter.Closed += this.CrafterMenuPresenter_Closed;
                this._crafterMenuPresenter.CategoryIncremented += this.CrafterMenuPresenter_CategoryIncremented;
                this._crafterMenuPresenter.CategoryDecremented += this.CrafterMenuPresenter_CategoryDecremented;
            }
        }

        /// <summary>
        /// Detaching the same four handlers stops the presenter from calling into this component
        /// after it is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if(this._crafterMenuPresenter != null)
            {
                this._crafterMenuPresenter.Opened -= this.CrafterMenuPresenter_Opened;
                this._crafterMenuPresenter.Closed -= this.CrafterMenuPresenter_Closed;
                this._crafterMenuPresenter.CategoryIncremented -= this.CrafterMenuPresenter_CategoryIncremented;
                this._crafterMenuPresenter.CategoryDecremented -= this.CrafterMenuPresenter_CategoryDecremented;
            }
        }

        public void CrafterMenuPresenter_Opened()
        {
            // Each handler swaps the clip on the single AudioSource before playing, so a new menu
            // sound replaces any menu sound still playing.
            this._audio.clip = this._openClip;
            this._audio.Play();
        }

        public void CrafterMenuPresenter_Closed()
        {
            this._audio.clip = this._closeClip;
            this._audio.Play();
        }

        public void CrafterMenuPresenter_CategoryIncremented()
        {
            this._audio.clip = this._nextClip;
            this._audio.Play();
        }

        public void CrafterMenuPresenter_CategoryDecremented()
        {
            this._audio.clip = this._previousClip;
            this._audio.Play();
        }
    }
}
