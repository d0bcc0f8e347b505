/*
 * Builds the game over screen with localization, the Steam manager, a fader, and the view with its
 * presenter, all wired while inactive. It then composes two SurvivalRig players. The test checks
 * that the screen stays hidden while one player is still up. Once both are knocked out, it must
 * show the first player's cause of death and the days survived.
 */
using Prinelix.Language;
using Prinelix.Obfuscated.Users;
using Prinelix.UI;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class GameOverTests : EngineTest
	{
		/// <summary>
		/// What the game scene holds for the game over screen: the localization, the Steam sign-in,
		/// the fader and the game over view with its presenter.
		/// </summary>
		private static UGameOverViewAdapter Screen()
		{
			var localization = new GameObject("Localization");
			localization.AddComponent<SceneLocalization>();
			localization.AddComponent<ScenePlatformLocalization>();
			// The manager's type is looked up by name in the game's assembly and added as a
			// component.
			new GameObject("SteamManager").AddComponent(typeof(PlayerRegistry).Assembly.GetType("SteamManager"));

			var faderObject = new GameObject("Fader");
			faderObject.SetActive(false);
			var fader = faderObject.AddComponent<Fader>();
			var faderView = faderObject.AddComponent<FaderView>();
			var cover = new GameObject("Cover");
			cover.transform.SetParent(faderObject.transform);
			SurvivalRig.Set(faderView, "_gameObject", cover);
			SurvivalRig.Set(faderView, "_canvasGroup", cover.AddComponent<UCanvasGroupViewAdapter>());
			SurvivalRig.Set(faderView, "_image", new GameObject("Image").AddComponent<UImageViewAdapter>());
			SurvivalRig.Set(faderView, "_customTexture", new GameObject("Texture").AddComponent<UTextureViewAdapter>());
			SurvivalRig.Set(fader, "_view", faderView);
			faderObject.SetActive(true);

			var screen = new GameObject("GameOver");
			screen.SetActive(false);
			var view = screen.AddComponent<UGameOverViewAdapter>();
			SurvivalRig.Set(view, "_presenter", screen.AddComponent<GameOverPresenter>());
			var panel = new GameObject("Panel");
			panel.transform.SetParent(screen.transform);
			SurvivalRig.Set(view, "_gameOverPanel", panel);
			SurvivalRig.Set(view, "_causeOfDeathLabel", new GameObject("Cause").AddComponent<TMPLabelViewAdapter>());
			SurvivalRig.Set(view, "_daysSurvivedLabel", new GameObject("Days").AddComponent<TMPLabelViewAdapter>());
			screen.SetActive(true);
			return view;
		}

		[Fact]
		public void WhenEveryPlayerIsKnockedOutTheGameOverScreenShowsCausesAndDays()
		{
			SurvivalRig.Input();
			SurvivalRig.Scene();
			UGameOverViewAdapter view = Screen();
			Player first = SurvivalRig.Compose(0);
			Player second = SurvivalRig.Compose(1);
			Engine.Frame();
			// Days survived is set on the session stats, so the days label has a known value.
			AccountUsers.Get().GetUserStats().SessionStats.DaysSurvived = 3;

			first.Statistics.ApplyStatusEffect(StatusEffect.BLEEDING);
			// 700 damage with bleeding on. 100 frames of 0.1 s make 10 seconds, and the screen
			// must stay hidden while the second player lives.
			first.Statistics.ApplyDamage(700f);
			Engine.DeltaTime = 0.1f;
			Engine.Run(100);
			Assert.False(view.Visible);

			second.Statistics.ApplyDamage(700f);
			Engine.Run(100);

			Assert.True(view.Visible);
			// The cause shown is the first player's bleeding.
			Assert.Equal("You died from Bleeding.", view.CauseOfDeathLabel.Text);
			Assert.Equal("You survived 3 days.", view.DaysSurvivedLabel.Text);
		}
	}
}
