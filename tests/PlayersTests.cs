/*
 * Checks the player registry and closest-player search on composed players, and a two-player game
 * made by PlayerRegistry.CreatePlayers with split cameras, per-player input and separate
 * interfaces.
 */
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class PlayersTests : EngineTest
	{
		[Fact]
		public void PlayersRegisterAndTheClosestStandingOneIsFound()
		{
			SurvivalRig.Scene();
			Player near = SurvivalRig.Compose(0);
			Player far = SurvivalRig.Compose(1);
			near.transform.position = new Vector3(2, 0, 0);
			far.transform.position = new Vector3(10, 0, 0);
			Engine.Frame();

			Assert.Equal(2, PlayerRegistry.AllPlayers.Count);
			Assert.Same(far, 1.GetPlayerFromId());
			Assert.Same(near, PlayerUtilities.FindClosestPlayer(Vector3.zero));
			// No player is within 1 unit of the origin, so the ranged search returns null.
			Assert.Null(PlayerUtilities.FindClosestPlayer(Vector3.zero, 1f));

			// After 700 damage the default search skips the near player, while passing true
			// includes it again.
			near.Statistics.ApplyDamage(700f);
			Assert.Same(far, PlayerUtilities.FindClosestPlayer(Vector3.zero));
			Assert.Same(near, PlayerUtilities.FindClosestPlayer(Vector3.zero, true));

			// DestroyImmediate removes the object at once, so the registry drops the player
			// without a frame.
			Object.DestroyImmediate(far.gameObject);
			Assert.Single(PlayerRegistry.AllPlayers);
		}

		[Fact]
		public void TwoPlayersGetTheirOwnInputViewAndInterface()
		{
			PlayerPrefabs.GameScene();
			Game.State = GameState.NewGame_Create;
			Game.PlayerCount = 2;
			PlayerRegistry.CreatePlayers();
			Engine.Frame();

			Assert.Equal(2, PlayerRegistry.AllPlayers.Count);
			IPlayer first = PlayerRegistry.AllPlayers[0], second = PlayerRegistry.AllPlayers[1];
			Assert.Same(first, PlayerRegistry.LocalPlayer);
			Assert.Equal("MainCamera", first.PlayerCamera.Camera.tag);
			// The first camera takes the top half of the screen and the second the bottom half.
			Assert.Equal(new Rect(0f, 0.5f, 1f, 0.5f), first.PlayerCamera.Camera.rect);
			Assert.Equal(new Rect(0f, 0f, 1f, 0.5f), second.PlayerCamera.Camera.rect);
			Assert.Same(Rewired.ReInput.players.GetPlayer(1), second.Input);
			Assert.True(second.Input.isPlaying);
			Assert.NotSame(first.PlayerUI.UserInterface, second.PlayerUI.UserInterface);
			// The second player's canvas has its graphic raycaster off.
			Assert.False(second.PlayerUI.Canvas.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled);

			// A dialogue for the second player's input selects its button in that player's interface.
			var box = UI.DialogueBox.Show(second.Input, "TEXT_QUIT", "TEXT_QUIT_DESC");
			Engine.Frame();
			Assert.Same(box.GetComponentInChildren<UnityEngine.UI.Button>().gameObject, second.PlayerUI.UserInterface.EventSystem.currentSelectedGameObject);
		}
	}
}
