using System.Collections.Generic;
using Prinelix.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Prinelix.Tests
{
	/// <summary>
	/// The leaderboards menu of the main menu (the example's scene 1), fed by the Steam stand-in,
	/// which has no server.
	/// </summary>
	public class LeaderboardTests : EngineTest
	{
		private readonly List<string> _log = new List<string>();

		private void Log(string condition, string stackTrace, LogType type)
		{
			if (type == LogType.Exception)
				_log.Add(condition);
		}

		public override void Dispose()
		{
			Application.logMessageReceived -= Log;
			base.Dispose();
		}

		private static void Click(IButtonViewAdapter button)
		{
			((UButtonViewAdapter)button).GetUnderlyingElement().onClick.Invoke();
		}

		[Fact]
		public void MainMenuOpensLeaderboardsThatEndEmptyWithoutServerAndBackClosesThem()
		{
			Application.logMessageReceived += Log;
			Example.Scenes.Start();
			SceneManager.LoadScene(1);
			Engine.Run(3);
			var menu = Object.FindObjectOfType<UMainMenuViewAdapter>();
			var view = Object.FindObjectOfType<ULeaderboardsMenuViewAdapter>();
			GameObject panel = view.transform.Find("Panel").gameObject;

			// The licence dialog is up, so the menu is opened as its Leaderboards button does.
			Object.FindObjectOfType<LeaderboardsMenuPresenter>().Show(Rewired.ReInput.players.GetPlayer(0));
			Engine.Run(5);
			Assert.True(panel.activeSelf);
			Assert.False(menu.MainMenuGameObject.activeSelf);
			Assert.Empty(view.LeaderboardButtons);
			Assert.Empty(_log);

			Click(view.BackButton);
			Engine.Frame();
			Assert.False(panel.activeSelf);
			Assert.True(menu.MainMenuGameObject.activeSelf);
			Assert.Empty(_log);
		}
	}
}
