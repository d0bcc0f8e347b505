/*
 * Drives the boot scene with simulated input; each Press holds confirm for one frame, then runs
 * 180 frames. After two presses the active scene is build index 1, and the sign-in is initialised
 * but fails to authenticate, so an error dialogue shows. Submitting the dialogue starts a fade,
 * and the quit request arrives only once that fade has had time to run.
 */
using Prinelix.Example;
using Prinelix.Obfuscated.Users;
using Prinelix.UI;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Prinelix.Tests
{
	public class StartTests : EngineTest
	{
		private static void Press()
		{
			ReInput.StandIn.SetButton(0, RewiredAction.UI_Confirm, true);
			Engine.Frame();
			ReInput.StandIn.SetButton(0, RewiredAction.UI_Confirm, false);
			Engine.Run(180);
		}

		[Fact]
		public void BootReachesTheAuthenticationErrorAndQuitsAfterOk()
		{
			Scenes.Start();
			Engine.Run(60);
			Press();
			Press();
			Engine.Run(120);

			Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
			Assert.True(AccountUsers.Get().Drm.Initialized);
			Assert.False(AccountUsers.Get().Drm.Authenticate());
			var dialogue = UnityEngine.Object.FindObjectOfType<DialogueBoxViewAdapter>();
			Assert.NotNull(dialogue);
			Assert.StartsWith("The game could not be authenticated with Steam", dialogue.Message.GetComponent<TMPro.TMP_Text>().text);

			Program.Submit();
			Engine.Run(60);
			Assert.True(Fader.Instance.IsFading);
			Assert.False(Engine.QuitRequested);
			Engine.Run(240);
			Assert.True(Engine.QuitRequested);
			Assert.True(Game.IsQuitting);
		}
	}
}
