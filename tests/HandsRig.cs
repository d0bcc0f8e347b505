using System.Reflection;
using Prinelix.Crafting;
using UnityEngine;

namespace Prinelix.Tests
{
	/// <summary>
	/// What the player prefab holds for the inventory, crafting, interaction and skinning tests: the
	/// Player with its inventory (10 slots), holder, crafter (with its ghost), skills (inactive, level
	/// 0), character (hand and two animated renderers), input controller (raycaster looking at every
	/// layer, interacter and the handlers a test adds), a camera rig at the origin looking along z
	/// and a UI without controllers. The components get their player in InitializeComponents' order.
	/// </summary>
	internal sealed class HandsRig
	{
		public Player Player;
		public Inventory Inventory;
		public Holder Holder;
		public Crafter Crafter;
		public GameInputController GameInput;
		public GameObject Handlers;

		public SlotStorage Storage { get { return (SlotStorage)Inventory.GetSlotStorage(); } }

		private static FieldInfo Field(object target, string field)
		{
			for (System.Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (info != null)
					return info;
			}
			throw new System.MissingFieldException(target.GetType().Name, field);
		}

		/// <summary>Sets a serialized field the prefab would hold.</summary>
		public static void Set(object target, string field, object value)
		{
			Field(target, field).SetValue(target, value);
		}

		public static T Get<T>(object target, string field)
		{
			return (T)Field(target, field).GetValue(target);
		}

		/// <summary>Builds the player; the extra handlers go on the input object before it wakes.</summary>
		public static HandsRig Create(params System.Type[] extraHandlers)
		{
			Rewired.ReInput.StandIn.AddPlayer(true, true);
			var rig = new HandsRig();
			var root = new GameObject("Player");
			root.SetActive(false);

			rig.Player = root.AddComponent<Player>();
			rig.Inventory = root.AddComponent<Inventory>();
			var storage = new SlotStorage();
			Set(storage, "_slotCount", 10);
			Set(storage, "_storageContainer", new GameObject("Backpack").transform);
			Set(rig.Inventory, "_slotStorage", storage);
			rig.Holder = root.AddComponent<Holder>();

			var ghost = new GameObject("Ghost").AddComponent<Ghost>();
			rig.Crafter = root.AddComponent<Crafter>();
			Set(rig.Crafter, "_ghost", ghost);

			var skills = new GameObject("Skills");
			skills.SetActive(false);
			skills.transform.SetParent(root.transform);
			Set(rig.Player, "_playerSkills", skills.AddComponent<PlayerSkills>());

			// The character's models and per-frame body motion are not composed: it is disabled and
			// only holds its player, hand and animators.
			var character = root.AddComponent<Character>();
			character.enabled = false;
			Set(character, "_player", rig.Player);
			Set(character, "_holdingPosition", new GameObject("Hand").transform);
			foreach (string view in new[] { "_characterFirstPerson", "_characterThirdPerson" })
			{
				var body = new GameObject(view);
				body.SetActive(false);
				var renderer = body.AddComponent<CharacterRenderer>();
				Set(renderer, "_animatorController", body.AddComponent<Animator>());
				Set(character, view, renderer);
			}

			rig.Handlers = new GameObject("Input");
			rig.Handlers.transform.SetParent(root.transform);
			HandsRig.Set(rig.Handlers.AddComponent<Raycaster>(), "_raycastingMask", (LayerMask)(-1));
			rig.Handlers.AddComponent<Interacter>();
			foreach (System.Type handler in extraHandlers)
				rig.Handlers.AddComponent(handler);
			rig.GameInput = root.AddComponent<GameInputController>();

			Set(rig.Player, "_inventory", rig.Inventory);
			Set(rig.Player, "_holder", rig.Holder);
			Set(rig.Player, "_crafter", rig.Crafter);
			Set(rig.Player, "_character", character);
			Set(rig.Player, "_gameInput", rig.GameInput);
			root.SetActive(true);

			var cameraRig = new GameObject("CameraRig");
			cameraRig.SetActive(false);
			var camera = cameraRig.AddComponent<PlayerCamera>();
			Set(camera, "_camera", cameraRig.AddComponent<Camera>());
			Set(camera, "_cameraMovement", cameraRig.AddComponent<CameraMovement>());
			Set(camera, "_mouseLook", cameraRig.AddComponent<MouseLook>());
			var ui = new GameObject("PlayerUI");
			ui.SetActive(false);
			var playerUI = ui.AddComponent<PlayerUI>();
			Set(playerUI, "_controllerViews", new System.Collections.Generic.List<UiThing>());

			rig.Player.SetInput(Rewired.ReInput.players.GetPlayer(0));
			rig.Player.SetCamera(camera);
			rig.Player.SetUI(playerUI);
			rig.Inventory.SetPlayer(rig.Player);
			rig.Holder.SetPlayer(rig.Player);
			rig.Crafter.SetPlayer(rig.Player);
			rig.GameInput.SetPlayer(rig.Player);
			Engine.Frame();
			return rig;
		}

		/// <summary>A world item of the given type, as a prefab instance would be.</summary>
		public static T Item<T>(InteractiveType interactiveType, AttributeType attributeType = AttributeType.None) where T : InteractiveObject
		{
			var item = new GameObject(interactiveType.ToString()).AddComponent<T>();
			item.CraftingType.InteractiveType = interactiveType;
			item.CraftingType.AttributeType = attributeType;
			return item;
		}
	}
}
