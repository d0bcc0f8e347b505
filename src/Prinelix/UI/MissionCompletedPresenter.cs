/*
 * Runs the mission-completed screen. An external caller passes in mission details, and a MEC
 * coroutine leads to Show. Show pauses game time, switches input from the default maps to the
 * local player's dialogue maps, clears the player HUD, rebuilds the continue prompt and one
 * element per reward, then shows the view. While the view is visible, any button the local player
 * presses calls Hide. Hide restores time scale, input maps and HUD, sends unfreeze events for
 * notifications and player effects, and hides the view.
 */
using System.Collections.Generic;
using Prinelix.Events;
using Prinelix.Language;
using MEC;
using UnityEngine;

namespace Prinelix.UI
{
	public class MissionCompletedPresenter : MonoBehaviour
	{
		[SerializeField]
		private MissionCompletedViewAdapterBase _view;
		
		public MissionCompletedPresenter()
		{
		}

		/// <summary>
		/// Falls back to the shared null view so later _view calls act on an inert object instead
		/// of failing, while still logging the missing reference.
		/// </summary>
		private void Awake()
		{
			if (_view == null)
			{
				_view = NullMissionCompletedViewAdapter.Instance;
				Debug.LogError($"{nameof(MissionCompletedPresenter)}::{nameof(Awake)}:: No view component!");
			}
		}
		
		/// <summary>
		/// Run through MEC Timing, this sequence ends by calling Show with the same details
		/// provider.
		/// </summary>
		private IEnumerator<float> Show_Sequence(IMissionDetailsProvider missionDetailsProvider)
		{
			var timer = 0f;
			while (timer < 0f)
			{
				timer += Time.deltaTime;

				yield return 0;
			}

			Show(missionDetailsProvider);
		}

		private void Show(IMissionDetailsProvider missionDetailsProvider)
		{
			// Unity still calls Update at time scale 0, which is what lets the button poll in
			// Update close the screen while gameplay is paused.
			Time.timeScale = 0;

			// Turns off Default maps for every player and turns on Dialogue maps only for the
			// local player, so gameplay input stops while the local player can still dismiss the
			// screen.
			RewiredUtilities.SetAndCacheMapsEnabled(RewiredUtilities.Players, false, RewiredMapCategory.Default);
			RewiredUtilities.SetAndCacheMapsEnabled(PlayerRegistry.LocalPlayer.Input, true, RewiredMapCategory.Dialogue);
			PlayerRegistry.LocalPlayer.PlayerUI.Refresh(RefreshUIMode.Clear);

			CreateActionLabels();

			CreateRewardElements(missionDetailsProvider.MissionData.RewardProvider);
			
			_view.Show();
		}

		/// <summary>
		/// Reverses each step of Show in the same order. It is public so other code can close the
		/// screen as well.
		/// </summary>
		public void Hide()
		{
			Time.timeScale = 1;
			
			RewiredUtilities.SetAndCacheMapsEnabled(RewiredUtilities.Players, true, RewiredMapCategory.Default);
			RewiredUtilities.SetAndCacheMapsEnabled(PlayerRegistry.LocalPlayer.Input, false, RewiredMapCategory.Dialogue);
			PlayerRegistry.LocalPlayer.PlayerUI.Refresh(RefreshUIMode.Refresh);

			EventManager.RaiseEvent(new FreezeNotificationsEvent(false));
			EventManager.RaiseEvent(new FreezePlayerEffectsEvent(false));
			
			_view.Hide();
		}

		private void CreateActionLabels()
		{
			// Old labels are destroyed first so that showing the screen again does not stack
			// prompts.
			_view.DestroyActionLabels();
			
			CreateActionLabel();
		}

		/// <summary>
		/// Builds the prompt from four localization terms, then substitutes controller glyphs with
		/// the arguments 0 and 30 before writing the text into a new label created by the view.
		/// </summary>
		private ActionHudElementViewAdapterBase CreateActionLabel()
		{
			var actionLabelTerm = Localization.GetLanguageHandler().Localize("PLAYER_ACTION_SENTENCE", "PLAYER_ACTION_PRESS", "PLAYER_ACTION_PREPOSITION", "PLAYER_ACTION_CONTINUE");
			actionLabelTerm = PlatformLocalization.GetHandler().SubstituteControllerGlyphs(actionLabelTerm, 0, 30);
			
			var labelView = _view.CreateActionLabel();
			labelView.PressLabel.Text = actionLabelTerm;
			return labelView;
		}

		/// <summary>
		/// Clears earlier rewards, then creates and fills one element per reward. With the null
		/// view each element is the shared null element, so the loop runs but draws nothing.
		/// </summary>
		private void CreateRewardElements(IMissionRewardProvider missionRewardProvider)
		{
			_view.DestroyRewardElements();
			
			foreach (var currentReward in missionRewardProvider.GetRewards())
			{
				var element = _view.CreateRewardElement();
				element.Initialize(currentReward);
			}
		}

		/// <summary>
		/// Polls every frame but acts only while the view reports visible, so input is ignored
		/// whenever the screen is closed.
		/// </summary>
		private void Update()
		{
			if (!_view.Visible)
			{
				return;
			}

			var player = PlayerRegistry.LocalPlayer.Input;
			if (player.GetAnyButtonDown())
			{
				AcceptButton_Click(null);
			}
		}

		/// <summary>
		/// Entry point for mission completion. It hands Show_Sequence to MEC Timing instead of
		/// showing the screen at once.
		/// </summary>
		public void MissionEventBroadcaster_MissionCompleted(IMissionDetailsProvider missionDetailsProvider)
		{
			Timing.RunCoroutine(Show_Sequence(missionDetailsProvider));
		}

		/// <summary>
		/// sender is not read; Update passes null.
		/// </summary>
		private void AcceptButton_Click(object sender)
		{
			Hide();
		}
	}
}
