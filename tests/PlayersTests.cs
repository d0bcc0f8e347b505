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
			Assert.Null(PlayerUtilities.FindClosestPlayer(Vector3.zero, 1f));

			near.Statistics.ApplyDamage(700f);
			Assert.Same(far, PlayerUtilities.FindClosestPlayer(Vector3.zero));
			Assert.Same(near, PlayerUtilities.FindClosestPlayer(Vector3.zero, true));

			Object.DestroyImmediate(far.gameObject);
			Assert.Single(PlayerRegistry.AllPlayers);
		}
	}
}
