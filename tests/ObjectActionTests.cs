using Prinelix.Crafting;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	/// <summary>
	/// World objects acted on through the player's input controller: a hold of interact (button 9)
	/// on the looked-at object, or use (button 7) of the held item, on the player of
	/// <see cref="HandsRig"/> with its User handler, movement (not driven) and statistics.
	/// </summary>
	public class ObjectActionTests : EngineTest
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own rig from the
		/// constructor.
		/// </summary>
		private readonly HandsRig _rig;

		public ObjectActionTests()
		{
			SurvivalRig.Scene();
			_rig = HandsRig.Create(typeof(User));
			GameObject root = _rig.Player.gameObject;
			root.SetActive(false);
			var movement = root.AddComponent<Movement>();
			// Movement is added because the player refers to it, but it is disabled so frames
			// never move the player.
			movement.enabled = false;
			var statistics = root.AddComponent<Statistics>();
			// Gives the statistics an empty effect list rather than an unset field.
			HandsRig.Set(statistics, "_scenePlayerEffects", new ScenePlayerEffect[0]);
			HandsRig.Set(_rig.Player, "_movement", movement);
			HandsRig.Set(_rig.Player, "_statistics", statistics);
			// What Character.Initialize makes, and the animater that plays the item animations
			// (no clips: their callbacks run at once).
			var animater = root.AddComponent<Animater>();
			HandsRig.Set(animater, "_character", _rig.Player.Character);
			HandsRig.Set(_rig.Player.Character, "_animater", animater);
			HandsRig.Set(_rig.Player.Character, "_animatorOverrideController", new AnimatorOverrideController());
			root.SetActive(true);
			statistics.SetPlayer(_rig.Player);
			// One frame runs the components' Start before a test acts.
			Engine.Frame();
		}

		/// <summary>An object two units ahead, where the camera looks.</summary>
		private static T Ahead<T>(T obj) where T : Component
		{
			// The collider gives the look raycast something to hit at two units along +z.
			obj.gameObject.AddComponent<BoxCollider>();
			obj.transform.position = new Vector3(0f, 0f, 2f);
			return obj;
		}

		private T Held<T>(InteractiveType type) where T : InteractiveObject
		{
			T item = HandsRig.Item<T>(type);
			// Asserting here makes a refused pickup fail at its cause, not at a later assertion.
			Assert.True(_rig.Holder.Pickup(item));
			return item;
		}

		/// <summary>Holds interact on the looked-at object, as the HUD asks for its actions first.</summary>
		private void HoldInteract()
		{
			// A frame first lets the interacter see an object placed just before the call.
			Engine.Frame();
			((IGameActionProvider)_rig.GameInput.Interacter).GetGameActions();
			// Button 9 stays down for 30 frames so the hold can complete, and a frame after
			// release lets the release register.
			Rewired.ReInput.StandIn.SetButton(0, 9, true);
			Engine.Run(30);
			Rewired.ReInput.StandIn.SetButton(0, 9, false);
			Engine.Frame();
		}

		/// <summary>Clicks use with the held item.</summary>
		private void ClickUse()
		{
			// Pressed for a single frame, released, then 5 frames let the item's use and its
			// animation callbacks finish.
			Rewired.ReInput.StandIn.SetButton(0, 7, true);
			Engine.Frame();
			Rewired.ReInput.StandIn.SetButton(0, 7, false);
			Engine.Run(5);
		}

		[Fact]
		public void HeldEmptyFuelCanIsFilledFromTheLookedAtCollector()
		{
			var collector = Ahead(new GameObject("Collector").AddComponent<Constructing_FUEL_STILL_COLLECTOR>());
			// The collector starts with 5 fuel: after the hold the can has 4 and the collector 1,
			// so 4 units move across.
			collector.Refill(5f);
			var can = Held<InteractiveObject_FUELCAN>(InteractiveType.TOOLS_JERRYCAN);

			HoldInteract();

			Assert.Equal(4f, can.Fuel);
			Assert.Equal(1f, collector.Fuel);
		}

		[Fact]
		public void BandageCuresBleedingAndSpendsADose()
		{
			var bandage = Held<InteractiveObject_MEDICAL>(InteractiveType.MEDICAL_BANDAGE);
			bandage.CanUse = true;
			// Two doses, so one use must leave exactly 1.
			bandage.DurabilityPoints = 2f;
			Assert.True(_rig.Player.Statistics.ApplyStatusEffect(StatusEffect.BLEEDING));

			ClickUse();

			Assert.False(_rig.Player.Statistics.HasStatusEffect(StatusEffect.BLEEDING));
			Assert.Equal(1f, bandage.DurabilityPoints);
			// Nothing to cure: no dose is spent.
			ClickUse();
			Assert.Equal(1f, bandage.DurabilityPoints);
		}

		private static T Part<T>(Component owner, string field) where T : Component
		{
			// A GameObject already has its Transform and cannot take a second one, so for
			// Transform the new object's own transform is used.
			var part = typeof(T) == typeof(Transform) ? (T)(Component)new GameObject(field).transform : new GameObject(field).AddComponent<T>();
			part.transform.SetParent(owner.transform);
			HandsRig.Set(owner, field, part);
			return part;
		}

		[Fact]
		public void LightsAreSwitchedByUseOrInteractAndTheFlareBurnsOut()
		{
			var sky = new GameObject("Atmosphere");
			sky.SetActive(false);
			// Built inactive so the sky dome field is set before the atmosphere wakes, then
			// disabled so it does not update during the test.
			HandsRig.Set(sky.AddComponent<Atmosphere>(), "_skyDome", new GameObject("Sky Dome").AddComponent<MeshRenderer>());
			sky.SetActive(true);
			sky.GetComponent<Atmosphere>().enabled = false;

			var lanternObject = new GameObject("Lantern");
			lanternObject.SetActive(false);
			var lantern = Ahead(lanternObject.AddComponent<InteractiveObject_LANTERN>());
			Light lanternLight = Part<Light>(lantern, "_light");
			HandsRig.Set(lantern, "_particles", new GameObject("Particles"));
			lanternObject.SetActive(true);
			Engine.Frame();
			// The lantern's starting state is read after a frame, so the toggle check holds
			// whichever way it starts.
			bool lit = lanternLight.enabled;
			HoldInteract();
			Assert.Equal(!lit, lanternLight.enabled);
			// Moving the lantern 10 units up takes it off the look line, so later uses are not
			// aimed at it.
			lantern.transform.position = new Vector3(0f, 10f, 0f);
			Engine.Frame();

			var torch = Held<Interactive_TORCH>(InteractiveType.TOOLS_TORCH);
			torch.CanUse = true;
			Light torchLight = Part<Light>(torch, "_light");
			torchLight.enabled = false;
			// Three uses switch the torch on, off and on again; dropping it while lit must switch
			// it off.
			ClickUse();
			Assert.True(torchLight.enabled);
			ClickUse();
			Assert.False(torchLight.enabled);
			ClickUse();
			_rig.Holder.DropCurrent();
			Assert.False(torchLight.enabled);

			var flare = Held<InteractiveObject_FLARE>(InteractiveType.None);
			flare.CanUse = true;
			GameObject lid = new GameObject("Lid");
			HandsRig.Set(flare, "_flareLid", lid);
			var particles = new GameObject("Particles").AddComponent<ParticleSystem>();
			particles.gameObject.SetActive(false);
			HandsRig.Set(flare, "_particles", particles.gameObject);
			// Use removes the lid and shows the particles; 140 frames of 0.5 seconds, 70 seconds
			// in all, let the flare burn out.
			ClickUse();
			Assert.False(lid.activeSelf);
			Assert.True(particles.gameObject.activeSelf);
			Engine.DeltaTime = 0.5f;
			Engine.Run(140);
			Assert.False(particles.gameObject.activeSelf);
		}

		[Fact]
		public void AxeFellsAHarvestResourceIntoItsItems()
		{
			// The second player's rig, the only one left in the registry.
			_rig.Player.Id = 1;
			// Built inactive so its resources and spawns are set before it wakes.
			var nodeObject = new GameObject("Node");
			nodeObject.SetActive(false);
			var node = Ahead(nodeObject.AddComponent<InteractiveObject_HARVESTRESOURCE>());
			node.IsDamageable = true;
			// With 10 health and an axe damage of 6, the first use leaves 10 − 6 = 4 and the
			// second goes below zero.
			node.HealthPoints = 10f;
			var prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			var log = HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_LOG);
			log.transform.SetParent(prefabs.transform);
			HandsRig.Set(node, "_resources", new[] { log.gameObject });
			HandsRig.Set(node, "_resourceSpawns", new[] { node.transform });
			nodeObject.SetActive(true);
			var axe = Held<InteractiveObject>(InteractiveType.TOOLS_AXE);
			axe.CanUse = axe.CanUseOnObjects = true;
			HandsRig.Set(axe, "_damage", 6f);
			Engine.Frame();

			ClickUse();
			Assert.Equal(4f, node.HealthPoints);
			ClickUse();

			// Unity's == reports a destroyed object as null, so this checks that the node was
			// destroyed.
			Assert.True(node == null);
			Assert.Single(Object.FindObjectsOfType<InteractiveObject>(), item => item.CraftingType.InteractiveType == InteractiveType.CRAFTING_LOG && item.gameObject.activeSelf);
		}

		[Fact]
		public void BedAtNightSleepsToTheMorning()
		{
			Prinelix.Example.Scenes.BuildCommon();
			// A fixed random seed makes the sleep outcome repeat from run to run.
			Random.InitState(7);
			// 21:00 is the night hour these bed tests start from.
			Singleton<GameTime>.Instance.MilitaryTime = 21f;
			var bed = Ahead(new GameObject("Bed").AddComponent<ConstructionObject_BED>());

			HoldInteract();
			Engine.Frame();
			// Sleep.
			Prinelix.UI.DialogueBox.ActiveDialogueBox.GetComponentsInChildren<UnityEngine.UI.Button>()[0].onClick.Invoke();
			// 600 frames let the sleep run; the clock must end between 4 and 7.1, and the volume
			// must be back at 1.
			Engine.Run(600);

			Assert.InRange(Singleton<GameTime>.Instance.MilitaryTime, 4f, 7.1f);
			Assert.Equal(1f, AudioListener.volume);
		}

		[Fact]
		public void BedInCoopRefusesSleepWhileThePlayersAreApart()
		{
			Prinelix.Example.Scenes.BuildCommon();
			Singleton<GameTime>.Instance.MilitaryTime = 21f;
			Ahead(new GameObject("Bed").AddComponent<ConstructionObject_BED>());
			// The second player stands 10 units away, so after the same confirmation the clock
			// must still be between 21 and 22.
			Game.PlayerCount = 2;
			SurvivalRig.Compose(1).transform.position = new Vector3(10f, 0f, 0f);

			HoldInteract();
			Engine.Frame();
			Prinelix.UI.DialogueBox.ActiveDialogueBox.GetComponentsInChildren<UnityEngine.UI.Button>()[0].onClick.Invoke();
			Engine.Run(600);

			Assert.InRange(Singleton<GameTime>.Instance.MilitaryTime, 21f, 22f);
		}

		[Fact]
		public void LabelMakerUsedOnAnObjectRenamesIt()
		{
			Prinelix.Example.Scenes.BuildCommon();
			var labelmaker = new GameObject("Labelmaker").AddComponent<Prinelix.UI.LabelmakerController>();
			labelmaker.SetPlayer(_rig.Player);
			// The label maker controller goes into the player UI's controller views so the held
			// label maker's use can reach it.
			HandsRig.Get<System.Collections.Generic.List<UiThing>>(_rig.Player.PlayerUI, "_controllerViews").Add(new UiThing { Controller = labelmaker });
			var log = Ahead(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_LOG));
			var maker = Held<InteractiveObject_LABELMAKER>(InteractiveType.TOOLS_LABEL_MAKER);
			maker.CanUse = maker.CanUseOnObjects = true;
			Engine.Frame();

			ClickUse();
			var dialogue = Prinelix.UI.DialogueBox.ActiveDialogueBox;
			// The typed text is confirmed with the dialogue's first button and must come back
			// upper-cased as the log's display name.
			dialogue.InputField.Text = "raft wood";
			dialogue.GetComponentsInChildren<UnityEngine.UI.Button>()[0].onClick.Invoke();

			Assert.Equal("RAFT WOOD", log.DisplayName);
		}

		[Fact]
		public void HeldCompassOpensAndPointsNorth()
		{
			var compassObject = new GameObject("Compass");
			compassObject.SetActive(false);
			var compass = compassObject.AddComponent<InteractiveObject_COMPASS>();
			// The compass's interactive type is set before activation, ahead of the pickup.
			compass.CraftingType.InteractiveType = InteractiveType.TOOLS_COMPASS;
			Transform lid = Part<Transform>(compass, "_lid");
			Transform pointer = Part<Transform>(compass, "compassPointer");
			compassObject.SetActive(true);

			_rig.Holder.Pickup(compass);
			// 120 frames after the pickup, the lid must be within 0.5° of −99° about x and the
			// pointer within 1° of the given direction.
			Engine.Run(120);

			Assert.True(Quaternion.Angle(Quaternion.Euler(-99f, 0f, 0f), lid.localRotation) < 0.5f);
			Assert.True(Vector3.Angle(pointer.forward, new Vector3(-60f, 0f, -20f)) < 1f);
		}
	}
}
