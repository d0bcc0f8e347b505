using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Prinelix.Serialization.Json;
using Rewired;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	/// <summary>
	/// What Rewired's Input Manager of the boot scene holds, cut to what these tests reach: the
	/// Default and Menu map categories with one action each, and players with keyboard maps for
	/// both (Default on, Menu off). Player 0 has the keyboard and mouse.
	/// </summary>
	internal static class InputRig
	{
		public static void Configure(int players)
		{
			ReInput.StandIn.AddMapCategory(RewiredMapCategory.Default, "Default");
			ReInput.StandIn.AddMapCategory(RewiredMapCategory.Menu, "Menu");
			ReInput.StandIn.AddActionCategory(RewiredMapCategory.Default, "Default");
			ReInput.StandIn.AddActionCategory(RewiredMapCategory.Menu, "Menu");
			ReInput.StandIn.AddAction(RewiredAction.Jump, "Jump", InputActionType.Button, RewiredMapCategory.Default);
			ReInput.StandIn.AddAction(RewiredAction.UI_Cancel, "UICancel", InputActionType.Button, RewiredMapCategory.Menu);
			for (int id = 0; id < players; id++)
			{
				ReInput.StandIn.AddPlayer(id == 0, id == 0);
				ReInput.StandIn.AddDefaultMap(id, ControllerType.Keyboard, RewiredMapCategory.Default, 0, true, Key(KeyCode.Q, RewiredAction.Jump));
				ReInput.StandIn.AddDefaultMap(id, ControllerType.Keyboard, RewiredMapCategory.Menu, 0, false, Key(KeyCode.Return, RewiredAction.UI_Cancel));
				ReInput.StandIn.AddDefaultMap(id, ControllerType.Mouse, RewiredMapCategory.Default, 0, true);
			}
			// RewiredUtilities takes the players' map states once, when first used (after Rewired
			// has started in the game); each test configures Rewired anew.
			typeof(RewiredUtilities).GetMethod("CacheDefaultMapStates", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
		}

		private static ElementAssignment Key(KeyCode key, int actionId)
		{
			return new ElementAssignment(ControllerType.Keyboard, ControllerElementType.Button, (int)key, AxisRange.Full, key, ModifierKeyFlags.None, actionId, Pole.Positive, false);
		}

		/// <summary>The element map of player 0's keyboard map that performs the action.</summary>
		public static ActionElementMap KeyboardBinding(int categoryId, int actionId)
		{
			ControllerMap map = ReInput.players.GetPlayer(0).controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, categoryId);
			return map.GetElementMapsWithAction(actionId).FirstOrDefault();
		}
	}

	public class InputTests : EngineTest
	{
		[Fact]
		public void RemappedKeyAndJoystickAssignmentAreSavedAndRestored()
		{
			InputRig.Configure(2);
			new GameObject("RewiredOptions").AddComponent<RewiredOptions>();
			Assert.NotNull(ControllerFocus.Instance);
			Engine.Frame();

			// Rebind Jump the way the input menu does: the mapper replaces the bound element.
			ActionElementMap jump = InputRig.KeyboardBinding(RewiredMapCategory.Default, RewiredAction.Jump);
			InputMapper.Default.Start(new InputMapper.Context { controllerMap = jump.controllerMap, actionId = RewiredAction.Jump, actionElementMapToReplace = jump });
			ReInput.StandIn.SetKey(KeyCode.E, true);
			Engine.Run(2);
			Assert.Equal(KeyCode.E, InputRig.KeyboardBinding(RewiredMapCategory.Default, RewiredAction.Jump).keyCode);

			// A pad goes to the second player, as the input menu's Apply stores it.
			Guid guid = Guid.NewGuid();
			Joystick pad = ReInput.StandIn.ConnectJoystick("Pad", guid, new[] { "Stick X" }, new[] { "A" });
			Options.InputSettings.ControllerAssignments[guid.ToString()] = new ControllerAssignment { ControllerName = pad.name, ControllerGuid = guid.ToString(), PlayerId = 1 };
			Options.Save();

			JObject input = new JObject(File.ReadAllText(FilePath.OPTIONS_FILE)).GetField("Input");
			Assert.Contains("\"elementIdentifierId\":" + (int)KeyCode.E, input.GetField("RewiredData").GetField("KeyboardMaps").ToString());

			// Back to the defaults, then the options file is read again.
			ReInput.players.GetPlayer(0).controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);
			ReInput.controllers.RemoveControllerFromAllPlayers(pad, true);
			Options.InputSettings = new InputSettings();
			Assert.Equal(KeyCode.Q, InputRig.KeyboardBinding(RewiredMapCategory.Default, RewiredAction.Jump).keyCode);
			Options.Load();

			Assert.Equal(KeyCode.E, InputRig.KeyboardBinding(RewiredMapCategory.Default, RewiredAction.Jump).keyCode);
			Assert.Contains(pad, ReInput.players.GetPlayer(1).controllers.Joysticks);
			Assert.DoesNotContain(pad, ReInput.players.GetPlayer(0).controllers.Joysticks);
		}
	}
}
