/*
 * Spinning loading indicator. Show activates the container and starts a MEC coroutine that calls
 * UpdateProgress every frame while Visible. Hide deactivates the container and kills that
 * coroutine, and OnDestroy kills it too, so it can't keep running after the object is gone.
 */
namespace Prinelix.UI
{
    using System.Collections.Generic;
    using MEC;
    using UnityEngine;

    /// <summary>
    /// An implementation of <see cref="LoadingProgressViewBase"/> for the Unity UI (UGUI).
    /// </summary>
    public class ULoadingProgressViewAdapter : LoadingProgressViewBase
    {
        #region Inspector Fields

        [SerializeField]
        private GameObject _container;

        [SerializeField]
        private UImageViewAdapter _tickerImage;

        #endregion Inspector Fields

        #region Private State

        /// <summary>
        /// Handle of the most recently started coroutine; Hide and OnDestroy use it to stop the
        /// loop.
        /// </summary>
        private CoroutineHandle _updateProgressSequence;

        #endregion Private State

        #region Constructor

        private void Awake()
        {
            // Visible starts in step with the container, so a container that begins inactive won't
            // leave the loop running.
            Visible = _container.activeSelf;
        }

        private void OnDestroy()
        {
            Timing.KillCoroutines(_updateProgressSequence);
        }
        #endregion Constructor

        #region Methods

        /// <inheritdoc />
        public override void Show()
        {
            _container.SetActive(true);
            base.Show();

            _updateProgressSequence = Timing.RunCoroutine(Show_Sequence());
        }

        /// <inheritdoc />
        public override void Hide()
        {
            _container.SetActive(false);
            base.Hide();

            Timing.KillCoroutines(_updateProgressSequence);
        }

        private IEnumerator<float> Show_Sequence()
        {
            // The loop also ends on its own once Visible turns false.
            while (Visible)
            {
                UpdateProgress(0.0f);
                yield return Timing.WaitForOneFrame;
            }
        }

        /// <inheritdoc cref="ILoadingProgressView.UpdateProgress"/>
        public override void UpdateProgress(float progress)
        {
            var tickerRotation = _tickerImage.transform.localEulerAngles;
            // Unscaled time keeps the ticker turning at 100 degrees per second even when
            // Time.timeScale is 0. At 60 frames per second that is about 1.67 degrees per frame.
            tickerRotation.z -= 100.0f * Time.unscaledDeltaTime;

            if (tickerRotation.z > 360)
            {
                tickerRotation.z = 0;
            }

            _tickerImage.transform.localEulerAngles = tickerRotation;
        }
        #endregion
    }
}
