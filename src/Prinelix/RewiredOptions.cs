/*
 * Bridges the options save system and Rewired for player 0. Before options are saved, it
 * serializes the player's mouse and keyboard maps into JSON and stores the string in the input
 * settings; when options load, it replaces those maps from the loaded data. Joystick maps are
 * neither written nor read. Both handlers are subscribed in Awake and removed in OnDestroy.
 */
using Prinelix.Serialization.Json;
using Rewired;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prinelix
{
	public class RewiredOptions : MonoBehaviour
	{
		private void Awake()
		{
			Options.PreSave += Options_PreSave;

			// Runs once per Awake, after PreSave is hooked and before Loaded is.
			LegacyUtilities.ResetInput_Pre_65_05();

			Options.Loaded += Options_Loaded;
		}

		private void OnDestroy()
		{
			Options.PreSave -= Options_PreSave;
			Options.Loaded -= Options_Loaded;
		}

		private void Options_PreSave()
		{
			SaveRewiredSettings();
		}

		private void Options_Loaded(JObject data)
		{
			LoadRewiredSettings(data);
		}

		private void SaveRewiredSettings()
		{
			// Only player 0 is saved; each map's JSON text is wrapped in a JObject and added as a
			// child of its device section.
			PlayerSaveData playerSaveData = ReInput.players.GetPlayer(0).GetSaveData(false);

			JObject jData = new JObject();

			JObject jMouseMaps = new JObject();
			foreach (ControllerMapSaveData controllerMapSaveData in playerSaveData.mouseMapSaveData)
			{
				string data = controllerMapSaveData.map.ToJsonString();
				JObject jMap = new JObject(data);
				jMouseMaps.Add(jMap);
			}
			jData.AddField("MouseMaps", jMouseMaps);

			JObject jKeyboardMaps = new JObject();
			foreach (ControllerMapSaveData controllerMapSaveData in playerSaveData.keyboardMapSaveData)
			{
				string data = controllerMapSaveData.map.ToJsonString();
				JObject jMap = new JObject(data);
				jKeyboardMaps.Add(jMap);
			}
			jData.AddField("KeyboardMaps", jKeyboardMaps);

			// The whole object is flattened to one string on the input settings, replacing any
			// earlier value.
			Options.InputSettings.RewiredJsonData = jData.ToString();
		}

		/// <summary>
		/// Expects data.Input.RewiredData; if either level is missing or JSON null, it logs an
		/// error and leaves the current maps untouched.
		/// </summary>
		public void LoadRewiredSettings(JObject data)
		{
			// get input data
			JObject inputData = data.GetField("Input");
			if (inputData == null || inputData.IsNull())
			{
				Debug.LogError($"{nameof(LoadRewiredSettings)}:: Null or empty.");
				return;
			}

			// get rewired data
			JObject rewiredData = inputData.GetField("RewiredData");
			if (rewiredData == null || rewiredData.IsNull())
			{
				Debug.LogError($"{nameof(LoadRewiredSettings)}:: Null or empty.");
				return;
			}

			// we had changed this so defer to the root in nested case
			JObject controllerMapsData = rewiredData.GetField("ControllerMaps") ?? rewiredData;

			// Accepts both layouts: maps under a ControllerMaps child, or MouseMaps and
			// KeyboardMaps directly on RewiredData.
			LoadControllerMaps(controllerMapsData);
		}

		/// <summary>
		/// Each device section is optional. A missing one leaves that device's current maps in
		/// place, and a present one fully replaces them.
		/// </summary>
		private void LoadControllerMaps(JObject controllerMapsData)
		{
			if (controllerMapsData == null || controllerMapsData.IsNull())
			{
				Debug.LogWarning($"{nameof(LoadControllerMaps)}:: Null or empty.");
				return;
			}

			Rewired.Player player = ReInput.players.GetPlayer(0);

			// mouse maps
			JObject mouseMapsData = controllerMapsData.GetField("MouseMaps");
			if (mouseMapsData != null && !mouseMapsData.IsNull())
			{
				Debug.Log($"{nameof(LoadControllerMaps)}:: Loading saved mouse maps..");

				// Each child goes back to JSON text for Rewired. Clearing before adding makes the
				// saved maps replace the defaults instead of sitting beside them, and
				// RefreshMapsEnabled then reapplies the cached category states unless the player
				// is marked disabled.
				List<string> mapStrings = mouseMapsData.Children.Select(data => data.ToString()).ToList();
				player.controllers.maps.ClearMaps(ControllerType.Mouse, false); // clear the defaults
				player.controllers.maps.AddMapsFromJson(ControllerType.Mouse, 0, mapStrings);

				RewiredUtilities.RefreshMapsEnabled(player, ControllerType.Mouse);
			}

			// keyboard maps
			JObject keyboardMapsData = controllerMapsData.GetField("KeyboardMaps");
			if (keyboardMapsData != null && !keyboardMapsData.IsNull())
			{
				Debug.Log($"{nameof(LoadControllerMaps)}:: Loading saved keyboard maps..");

				// Same sequence as for the mouse, with the maps added to keyboard controller id 0.
				List<string> mapStrings = keyboardMapsData.Children.Select(data => data.ToString()).ToList();
				player.controllers.maps.ClearMaps(ControllerType.Keyboard, false); // clear the defaults
				player.controllers.maps.AddMapsFromJson(ControllerType.Keyboard, 0, mapStrings);

				RewiredUtilities.RefreshMapsEnabled(player, ControllerType.Keyboard);
			}
		}
	}
}
