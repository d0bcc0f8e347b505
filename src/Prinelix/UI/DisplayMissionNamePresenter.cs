/*
 * Shows the mission name as a fading banner when a mission starts and tells listeners through
 * FadedOut once it has gone. The label fades in over 2 seconds, holds for 7 and fades out over 2.
 * FadedOut is then raised and the view hidden, so the event fires about 11 seconds after
 * MissionStarted unless MissionEnded cancels the tweens first.
 */
using System;
using UnityEngine;

namespace Prinelix.UI
{
    public class DisplayMissionNamePresenter : MonoBehaviour
    {
        [SerializeField]
        DisplayMissionNameViewAdapterBase _view;

        public event Action<IMissionDetailsProvider> FadedOut;

        protected virtual void OnFadedOut(IMissionDetailsProvider missionDetailsProvider)
        {
            FadedOut?.Invoke(missionDetailsProvider);
        }

        void Awake()
        {
            // Falls back to the null adapter so the handlers below can use _view without null
            // checks.
            if (_view == null)
            {
                _view = NullDisplayMissionNameViewAdapter.Instance;
                Debug.LogError("DisplayMissionNamePresenter::Awake:: No view component found!");
            }
        }

        private void OnDestroy()
        {
            // Drops every subscriber when this object goes away.
            FadedOut = null;
        }

        public void MissionListener_MissionStarted(IMissionDetailsProvider missionDetailsProvider)
        {
            _view.MissionNameLabel.Text = missionDetailsProvider.MissionData.Name;
            // Alpha is set to 0 first so the label does not appear at full opacity before the
            // first tween update.
            _view.MissionNameGroup.Alpha = 0;
            FadeIn(missionDetailsProvider);
        }

        public void MissionListener_MissionEnded()
        {
            LeanTween.cancel(gameObject, false); // Don't call complete since fading out will call missions end event for player menu.
            _view.Hide();
        }

        void FadeIn(IMissionDetailsProvider missionDetailsProvider)
        {
            _view.Show();
            LeanTween.value(gameObject, Fade_Update, 0, 1, 2).setOnComplete(() =>
            {
                FadeOut(missionDetailsProvider);
            });
        }

        void FadeOut(IMissionDetailsProvider missionDetailsProvider)
        {
            LeanTween.value(gameObject, Fade_Update, 1, 0, 2).setDelay(7).setOnComplete(() =>
            {
                OnFadedOut(missionDetailsProvider);
                _view.Hide();
            });
        }

        void Fade_Update(float value)
        {
            _view.MissionNameGroup.Alpha = value;
        }
    }
}
