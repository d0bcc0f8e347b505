/*
 * Wires a skinner onto a hands rig the way the player prefab does and checks that two holds of the
 * interact button on a boar carcass give rawhide first, then meat, after which the carcass is
 * removed. Prefab builds inactive items typed as the rewards, and Proxy builds the hand proxies
 * for the knife and both rewards. HoldInteract drives input: the HUD gathers actions, the button
 * is held for 30 frames and released, then 300 more frames run.
 */
using Prinelix.Crafting;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class SkinningTests : EngineTest
	{
		private static InteractiveObject Prefab(InteractiveType type)
		{
			var prefab = new GameObject(type.ToString());
			prefab.SetActive(false);
			var item = prefab.AddComponent<InteractiveObject>();
			item.CraftingType.InteractiveType = type;
			return item;
		}

		private static ItemProxy Proxy(AttributeType attribute, InteractiveType type)
		{
			var proxy = new ItemProxy();
			HandsRig.Set(proxy, "_craftingType", new CraftingType(attribute, type));
			HandsRig.Set(proxy, "_proxy", new GameObject(type + " proxy"));
			return proxy;
		}

		/// <summary>The skinner as the player prefab wires it: rewards, blood, hand proxies, hold action.</summary>
		private static Skinner Skinner(HandsRig rig)
		{
			var skinner = rig.Handlers.GetComponent<Skinner>();
			HandsRig.Set(skinner, "_bloodPrefab", new GameObject("Blood"));
			HandsRig.Set(skinner, "_rawhidePrefab", Prefab(InteractiveType.CRAFTING_RAWHIDE));
			HandsRig.Set(skinner, "_smallMeatPrefab", Prefab(InteractiveType.FOOD_MEAT));
			var action = new SceneGameAction();
			var actionEvent = new GameActionEvent();
			actionEvent.AddListener(skinner.Skinning_GameAction);
			// The action requires element 9, the same button id HoldInteract presses, and forwards
			// to Skinning_GameAction.
			HandsRig.Set(action, "_elementRequiredId", 9);
			HandsRig.Set(action, "_action", actionEvent);
			HandsRig.Set(skinner, "_action", action);
			var proxies = new ItemProxies();
			// The refined knife proxy matches the refined knife the test pushes into storage; the
			// other two cover the rewards.
			HandsRig.Set(proxies, "_proxies", new[] { Proxy(AttributeType.Refined, InteractiveType.TOOLS_KNIFE), Proxy(AttributeType.None, InteractiveType.CRAFTING_RAWHIDE), Proxy(AttributeType.None, InteractiveType.FOOD_MEAT) });
			HandsRig.Set(rig.Holder, "_proxies", proxies);
			return skinner;
		}

		/// <summary>The HUD gathers the actions for the looked-at carcass, then button 9 is held.</summary>
		private static void HoldInteract(HandsRig rig)
		{
			Engine.Frame();
			((IGameActionProvider)rig.GameInput.Interacter).GetGameActions();
			Rewired.ReInput.StandIn.SetButton(0, 9, true);
			Engine.Run(30);
			Rewired.ReInput.StandIn.SetButton(0, 9, false);
			Engine.Run(300);
		}

		[Fact]
		public void CarcassGivesRawhideThenMeatAndIsRemoved()
		{
			HandsRig rig = HandsRig.Create(typeof(Skinner));
			Skinner(rig);
			rig.Storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.TOOLS_KNIFE, AttributeType.Refined));
			var carcass = HandsRig.Item<Interactive_SKINNABLE>(InteractiveType.ANIMALS_BOAR);
			carcass.CanSkin = true;
			carcass.LeatherQuantity = 1;
			// One leather and one small-meat share: the first hold yields rawhide and sets Skinned
			// to 1, and the second yields meat.
			HandsRig.Set(carcass, "_quantity", 1);
			HandsRig.Set(carcass, "_meatType", SkinningRewardType.Small);
			// Given a collider and placed 1.5 units along z so the interacter can look at it.
			carcass.gameObject.AddComponent<BoxCollider>();
			carcass.transform.position = new Vector3(0f, 0f, 1.5f);

			HoldInteract(rig);
			Assert.NotNull(rig.Storage.FindSlot(InteractiveType.CRAFTING_RAWHIDE, AttributeType.None));
			Assert.Equal(1, carcass.Skinned);

			HoldInteract(rig);
			Assert.NotNull(rig.Storage.FindSlot(InteractiveType.FOOD_MEAT, AttributeType.None));
			Engine.Run(200); // it fades for 3 s
			Assert.True(carcass == null);
		}
	}
}
