/*
 * Drives the in-mission HUD: the mission name label, a completion slider and an on-screen
 * indicator for the mission goal. Once the level has loaded it subscribes to the mission event
 * relay and to the mission-name presenter's fade-out. Mission start binds the goal's completion
 * updates and spawns the indicator, and a per-frame coroutine keeps the indicator's data on the
 * goal location. Proximity switches between the HUD panel and the indicator, and mission end stops
 * the coroutine and hides both.
 */
using MEC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.UI
{
    public class ActiveMissionHudPresenter : ControllerBase
    {
        ActiveMissionHudViewAdapterBase _view;

        [SerializeField]
        private IndicatorPresenter _indicatorPresenter;

        [SerializeField]
        private IndicatorElementBase _indicatorPrefab;

        IMissionDetailsProvider _missionDetailsProvider;
        IndicatorElementBase _indicator;
        CoroutineHandle _indicatorSequence;

        /// <summary>
        /// Runs as a coroutine so subscription waits until LevelLoader reports loading is over; if
        /// SetView has not supplied a view by then, the null adapter is used so later calls on
        /// _view need no checks.
        /// </summary>
        IEnumerator Start()
        {
            while (LevelLoader.IsLoading())
            {
                yield return null;
            }

            if (_view == null)
            {
                _view = NullActiveMissionHudViewAdapter.Instance;
                Debug.LogError("ActiveMissionHudPresenter:: No view component found!");
            }

            var missionEventRelay = MissionEventBroadcasterRelay.GetMissionEventListener();
            missionEventRelay.MissionStarted.AddListener(MissionListener_MissionStarted);
            missionEventRelay.MissionEnded.AddListener(MissionListener_MissionEnded);
            missionEventRelay.EnteredMissionProximity.AddListener(MissionListener_EnteredMissionProximity);
            missionEventRelay.LeftMissionProximity.AddListener(MissionListener_LeftMissionProximity);
            var displayMissionNamePresenter = GameUI.GetUIComponent<DisplayMissionNamePresenter>();
            if (displayMissionNamePresenter != null)
            {
                displayMissionNamePresenter.FadedOut += DisplayMissionNamePresenter_FadedOut;
            }
        }

        void OnDestroy()
        {
            Timing.KillCoroutines(_indicatorSequence);
            // The provider is only set once a mission has started, hence the null check before
            // unsubscribing.
            if (_missionDetailsProvider != null) _missionDetailsProvider.MissionGoal.UpdateCompletion -= MissionGoal_UpdatedCompletion;
            var missionEventRelay = MissionEventBroadcasterRelay.GetMissionEventListener();
            missionEventRelay.MissionStarted.RemoveListener(MissionListener_MissionStarted);
            missionEventRelay.MissionEnded.RemoveListener(MissionListener_MissionEnded);
            missionEventRelay.EnteredMissionProximity.RemoveListener(MissionListener_EnteredMissionProximity);
            missionEventRelay.LeftMissionProximity.RemoveListener(MissionListener_LeftMissionProximity);
            var displayMissionNamePresenter = GameUI.GetUIComponent<DisplayMissionNamePresenter>();
            if (displayMissionNamePresenter != null)
            {
                displayMissionNamePresenter.FadedOut -= DisplayMissionNamePresenter_FadedOut;
            }
        }

        /// <summary>
        /// Any view that is not an ActiveMissionHudViewAdapterBase, including null, is replaced by
        /// the null adapter and logged.
        /// </summary>
        public override void SetView(ViewAdapterBase view)
        {
            _view = view as ActiveMissionHudViewAdapterBase;
            if (_view == null)
            {
                _view = NullActiveMissionHudViewAdapter.Instance;
                Debug.LogError("ActiveMissionHudPresenter:: No view component found!");
            }
        }

        /// <summary>
        /// Starts the slider full at 1 and instantiates a new indicator from the prefab for this
        /// mission; it is registered with the indicator presenter only later, by ShowIndicator.
        /// </summary>
        public void MissionListener_MissionStarted(IMissionDetailsProvider missionDetailsProvider)
        {
            _missionDetailsProvider = missionDetailsProvider;
            _missionDetailsProvider.MissionGoal.UpdateCompletion += MissionGoal_UpdatedCompletion;
            _view.MissionNameLabel.Text = _missionDetailsProvider.MissionData.Name;
            _view.CompletionSlider.Value = 1;

            _indicator = Instantiate(_indicatorPrefab);
            _indicator.Initialize(new IndicatorDataBase(_missionDetailsProvider.MissionGoal.Location));

            _indicatorSequence = Timing.RunCoroutine(UpdateIndicator_Sequence());
        }

        public void MissionListener_MissionEnded()
        {
            Finish();
        }

        /// <summary>
        /// Inside the mission area the HUD panel replaces the goal indicator; leaving reverses it.
        /// </summary>
        public void MissionListener_EnteredMissionProximity()
        {
            Show();
            HideIndicator();
        }

        public void MissionListener_LeftMissionProximity()
        {
            Hide();
            ShowIndicator();
        }

        /// <summary>
        /// Shows the indicator once the mission name banner has finished fading out.
        /// </summary>
        public void DisplayMissionNamePresenter_FadedOut(IMissionDetailsProvider missionDetailsProvider)
        {
            ShowIndicator();
        }

        /// <summary>
        /// Called by the goal whenever completion changes: copies GetCompletionPercent into the
        /// slider and flashes the slider fill.
        /// </summary>
        void MissionGoal_UpdatedCompletion()
        {
            _view.CompletionSlider.Value = _missionDetailsProvider.MissionGoal.GetCompletionPercent();
            Flash();
        }

        void Show()
        {
            _view.Show();
        }

        void Hide()
        {
            _view.Hide();
        }

        /// <summary>
        /// Registration with the indicator presenter and the object's active state are changed
        /// together so they stay in step.
        /// </summary>
        void ShowIndicator()
        {
            _indicatorPresenter.AddIndicator(_indicator);
            _indicator.gameObject.SetActive(true);
        }

        void HideIndicator()
        {
            _indicatorPresenter.RemoveIndicator(_indicator);
            _indicator.gameObject.SetActive(false);
        }

        void Finish()
        {
            Timing.KillCoroutines(_indicatorSequence);
            if (_missionDetailsProvider != null) _missionDetailsProvider.MissionGoal.UpdateCompletion -= MissionGoal_UpdatedCompletion;
            HideIndicator();
            Hide();
        }

        /// <summary>
        /// Never ends on its own; it runs once per frame until Finish or OnDestroy kills it through
        /// _indicatorSequence.
        /// </summary>
        IEnumerator<float> UpdateIndicator_Sequence()
        {
            while (true)
            {
                _indicator.Data.Direction = _missionDetailsProvider.MissionGoal.Location;

                yield return 0;
            }
        }

        /// <summary>
        /// Cancels any running tween on this object so rapid updates restart the flash. It then
        /// tweens the fill from white to red over 0.15 s and back over another 0.15 s, 0.3 s in
        /// all.
        /// </summary>
        void Flash()
        {
            LeanTween.cancel(gameObject);
            LeanTween.value(gameObject, Flash_Callback, 0, 1, 0.15f).setOnComplete(() =>
            {
                LeanTween.value(gameObject, Flash_Callback, 1, 0, 0.15f);
            });
        }

        void Flash_Callback(float value)
        {
            _view.CompletionSliderFill.Color = Color.Lerp(Color.white, Color.red, value);
        }
    }
}
