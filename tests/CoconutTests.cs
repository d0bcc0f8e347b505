/*
 * Checks that a drinkable coconut gives its single serving of fluids, stays in the world once
 * empty, and is replaced by two halves when a machete breaks it. The helper builds the coconut
 * inactive, sets its serving and splitting fields, then activates it, and the test finds the
 * halves by their interactive type.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class CoconutTests : EngineTest
	{
		/// <summary>
		/// An opened coconut prefab: one drink of 100 fluids, kept when empty, 20 health, and
		/// splitting into two halves.
		/// </summary>
		private static InteractiveObject_FOOD Coconut(Player owner)
		{
			var half = Resources.Load<InteractiveObject>("Prefabs/StrandedObjects/Food/CoconutHalf");
			// The loaded half prefab is given the half type, so the spawned halves can be picked
			// out by type after the split.
			half.CraftingType.InteractiveType = InteractiveType.FOOD_COCONUT_HALF;

			var gameObject = new GameObject("COCONUT_DRINKABLE");
			gameObject.SetActive(false);
			var coconut = gameObject.AddComponent<InteractiveObject_FOOD>();
			SurvivalRig.Set(coconut, "_hydration", 100);
			SurvivalRig.Set(coconut, "_servings", 1);
			// Not destroyed when its serving is used up, so it is still there to be cut.
			SurvivalRig.Set(coconut, "_destroyOnEmptyServings", false);
			coconut.HealthPoints = 20f;
			coconut.IsDamageable = true;
			var splitting = gameObject.AddComponent<Splitting>();
			SurvivalRig.Set(splitting, "_splittingPrefabs", new[] { new Splitting.SplittingPrefab { Quantity = 2, Prefab = half } });
			SurvivalRig.Set(coconut, "_splitting", splitting);
			gameObject.SetActive(true);
			coconut.CraftingType.InteractiveType = InteractiveType.FOOD_COCONUT_DRINKABLE;
			coconut.transform.position = new Vector3(3f, 1f, 0f);
			coconut.SetOwner(owner);
			return coconut;
		}

		[Fact]
		public void CoconutIsDrunkThenBrokenIntoTwoHalves()
		{
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			Engine.DeltaTime = 1f;
			// Half a game day passes before the drink, and the gain is measured from the fluids
			// left after it.
			Engine.Run(1200);
			InteractiveObject_FOOD coconut = Coconut(player);

			float thirsty = player.Statistics.FluidsPercent;
			coconut.Use();
			// 100 fluids are expected to add 100/700, about 0.143, to FluidsPercent.
			Assert.Equal(thirsty + 100f / 700f, player.Statistics.FluidsPercent, 3);
			Assert.Equal(0, coconut.Servings);

			var machete = HandsRig.Item<InteractiveObject>(InteractiveType.TOOLS_MACHETTE);
			// 25 damage exceeds the coconut's 20 health points, so one hit breaks it.
			SurvivalRig.Set(machete, "_damage", 25f);
			machete.DamageObject(coconut);
			// After a frame the destroyed coconut compares equal to null.
			Engine.Frame();

			Assert.True(coconut == null);
			var halves = Object.FindObjectsOfType<InteractiveObject>().Where(o => o.CraftingType.InteractiveType == InteractiveType.FOOD_COCONUT_HALF);
			// Two pieces around the coconut, half a unit out on x and z, on opposite sides.
			Vector3[] placed = halves.Select(h => h.transform.position).OrderBy(p => p.x).ToArray();
			// Ordered by x, the halves are the coconut's (3,1,0) moved by -0.5 and +0.5 on both x
			// and z.
			Assert.Equal(2, placed.Length);
			Assert.True(Vector3.Distance(new Vector3(2.5f, 1f, -0.5f), placed[0]) < 1e-4f);
			Assert.True(Vector3.Distance(new Vector3(3.5f, 1f, 0.5f), placed[1]) < 1e-4f);
		}
	}
}
