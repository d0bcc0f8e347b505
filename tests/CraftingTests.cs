using System.Linq;
using Prinelix.Crafting;
using Prinelix.Events;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class CraftingTests : EngineTest
	{
		[Fact]
		public void RecipeOfferedByMaterialsIsCraftedIntoTheHand()
		{
			HandsRig rig = HandsRig.Create();
			rig.Storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_STICK));
			rig.Storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_STICK));
			rig.Storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_ROCK));
			float experience = 0f;
			EventManager.EventDelegate<ExperienceEvent> listener = e => experience += e.CustomExp;
			EventManager.AddListener(listener);

			// The spear needs craftsmanship 1 and the knife category a knife in hand.
			var offered = rig.Crafter.GetCraftingCombinations();
			Assert.Equal(new[] { "Crude Axe" }, offered.Select(combination => combination.Name));
			rig.Crafter.Craft(offered[0]);
			Engine.Frame();
			EventManager.RemoveListener(listener);

			Assert.Empty(rig.Storage.Storage);
			Assert.IsType<ConstructionObject>(rig.Holder.CurrentObject);
			Assert.Equal(1, offered[0].CraftedCount);
			Assert.Equal(10f, experience);
		}
	}
}
