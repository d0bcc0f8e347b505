using Prinelix.Crafting;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class InventoryTests : EngineTest
	{
		[Fact]
		public void ItemsStackByTypeAndTheSelectedOneIsHeld()
		{
			HandsRig rig = HandsRig.Create();
			var storage = (SlotStorage)rig.Inventory.GetSlotStorage();

			for (int i = 0; i < 25; i++)
				Assert.True(storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_LEAVES)));
			for (int i = 0; i < 2; i++)
				Assert.True(storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_LOG)));
			var rock = HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_ROCK);
			Assert.True(storage.Push(rock));
			for (int i = 0; i < 4; i++)
				Assert.True(storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_ROCK)));

			Assert.Equal(new[] { 24, 1, 1, 1, 4, 1, 0, 0, 0, 0 }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(storage.SlotData, slot => slot.Objects.Count)));
			Assert.False(rock.gameObject.activeSelf);

			Assert.True(rig.Holder.Select(rock));
			Assert.Same(rock, rig.Holder.CurrentObject);
			Assert.False(storage.Has(rock));
			Assert.True(rock.gameObject.activeSelf);
		}
	}
}
