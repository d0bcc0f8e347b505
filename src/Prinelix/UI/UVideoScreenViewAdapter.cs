namespace Prinelix.UI
{
    using UnityEngine;

    /// <summary>
    /// An implementation for videos that the Cartographer is playing.
    /// </summary>
    public class UVideoScreenViewAdapter : MonoBehaviour
    {
        #region Inspector Fields

        [SerializeField]
        private GameObject _gameObject;

        [SerializeField]
        private RectTransform _temp;

        [SerializeField]
        private AudioClip _tempClip;

        #endregion Inspector Fields

        #region Methods

        /// <summary>
        /// Show the panel
        /// </summary>
        public void Show()
        {
            _gameObject.SetActive(true);
            // Scales the panel from 0 to 1 over 0.15 seconds. The tween is bound to this
            // component's GameObject.
            LeanTween.value(gameObject, SetScale, 0.0f, 1.0f, 0.15f);

            // Plays the sound only when an AudioManager instance exists.
            AudioManager.Instance?.Play2D(_tempClip, AudioMixerChannel.Master, AudioPlayMode.Single);
        }

        /// <summary>
        /// Hide the panel
        /// </summary>
        public void Hide()
        {
            // Hides the panel at once, with no tween in reverse.
            _gameObject.SetActive(false);
        }

        private void SetScale(float value)
        {
            _temp.localScale = new Vector3(value, value, 1.0f);
        }

        #endregion Methods
    }
}
