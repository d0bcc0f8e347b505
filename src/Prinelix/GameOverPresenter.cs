/*
 * Shows the game-over screen when a GameOverEvent arrives, then returns to the main menu once any
 * key is pressed. The presenter gets its view through Initialize, hides it in Start and subscribes
 * to the event there. The handler gathers the status effects of every death entry and starts a
 * coroutine. That coroutine waits, switches input maps, fades out, fills both labels, shows the
 * view, fades in and then polls for input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prinelix.Events;
using Prinelix.Language;
using Prinelix.Obfuscated;
using Prinelix.Obfuscated.Users;
using Prinelix.UI;
using Prinelix.Utilities;
using MEC;
using Rewired;
using UnityEngine;

namespace Prinelix
{
	public class GameOverPresenter : MonoBehaviour
	{
		private IGameOverView _view;

		private IInputProvider _input;

		private void Awake()
		{
			this._input = new UnityInputAdapter();
		}

		private void Start()
		{
			// Needs _view to be set already; UGameOverViewAdapter sets it in its own Awake.
			this._view.Hide();
			EventManager.AddListener<GameOverEvent>(new EventManager.EventDelegate<GameOverEvent>(EventManager_GameOverEvent));
		}

		public void Initialize(IGameOverView view)
		{
			this._view = view;
		}

		private void OnDestroy()
		{
			EventManager.RemoveListener<GameOverEvent>(new EventManager.EventDelegate<GameOverEvent>(this.EventManager_GameOverEvent));
		}

		private void EventManager_GameOverEvent(GameOverEvent e)
		{
			// This is a deferred query, so e.Causes is not read until the coroutine passes it to
			// LocalizeMany, after the waits.
			IEnumerable<string> causesOfDeath = e.Causes.SelectMany((PlayerDeathEventData eff) => eff.StatusEffects);
			Timing.RunCoroutine(this.GameOver_Sequence(causesOfDeath));
		}

		private IEnumerator<float> GameOver_Sequence(IEnumerable<string> causesOfDeath)
		{
			yield return Timing.WaitForSeconds(5f);
			// Turns the default maps off for every player and the dialogue maps on for player 0,
			// before the screen appears.
			RewiredUtilities.SetAndCacheMapsEnabled(RewiredUtilities.Players, false, RewiredMapCategory.Default);
			RewiredUtilities.SetAndCacheMapsEnabled(ReInput.players.GetPlayer(0), true, RewiredMapCategory.Dialogue);
			yield return Singleton<Fader>.Instance.FadeOut_Async(1f, FadeMode.Solid, (Action)null);
			string causes = Localization.GetLanguageHandler().LocalizeMany(causesOfDeath, ", ");
			// A null or empty result falls back to the plain "you died" key instead of the
			// description with the causes filled in.
			if (!string.IsNullOrEmpty(causes))
			{
				string[] arg = new string[1] { causes };
				this._view.CauseOfDeathLabel.Text = Localization.GetLanguageHandler().Localize("GAME_OVER_SCREEN_LABEL_YOU_DIED_FROM_DESC", arg).Format();
			}
			else
			{
				this._view.CauseOfDeathLabel.Text = Localization.GetLanguageHandler().Localize("GAME_OVER_SCREEN_LABEL_YOU_DIED");
			}
			int daysSurvived = AccountUsers.Get().GetUserStats().SessionStats.DaysSurvived;
			// Only exactly 1 day picks the singular key; 0 or 3 days pick the plural one. The
			// count goes into that term, which then fills the description's format slot.
			string dayTerm = ((daysSurvived != 1) ? "GAME_OVER_SCREEN_DAYS" : "GAME_OVER_SCREEN_DAY");
			string text = Localization.GetLanguageHandler().Localize("GAME_OVER_SCREEN_LABEL_YOU_SURVIVED_DAYS_DESC");
			text = string.Format(text, Localization.GetLanguageHandler().Localize(dayTerm, daysSurvived.ToString()));
			this._view.DaysSurvivedLabel.Text = text;
			this._view.Show();
			yield return Singleton<Fader>.Instance.FadeIn_Async(1f, FadeMode.Solid, null);
			// Yielding 0f waits one frame per check. If no MainMenuPresenter is found, the
			// coroutine ends with the screen still shown.
			while (!this._input.AnyKey)
			{
				yield return 0f;
			}
			MainMenuPresenter mainMenuPresenter = UnityEngine.Object.FindObjectOfType<MainMenuPresenter>();
			if ((object)mainMenuPresenter != null)
			{
				mainMenuPresenter.QuitToMenu();
			}
		}

		private string FormatEffects(IList<PlayerDeathEventData> deathsEventData)
		{
			string text = string.Empty;
			for (int i = 0; i < deathsEventData.Count; i++)
			{
				PlayerDeathEventData playerDeathEventData = deathsEventData[i];
				for (int j = 0; j < playerDeathEventData.StatusEffects.Count; j++)
				{
					string effect = playerDeathEventData.StatusEffects[j];
					text += string.Format("{0}{1}", effect, (j == playerDeathEventData.StatusEffects.Count - 1) ? "." : ", ");
				}
			}
			return text;
		}
	}
}
