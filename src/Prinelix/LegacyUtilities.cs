using System;
using System.IO;
using Prinelix.Crafting;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Rewired;
using UnityEngine;

namespace Prinelix
{
	/// <summary>
	/// Steps that bring files written by older versions of the game up to date: saves from before
	/// coop, input maps from before 0.65.05, read-only save files.
	/// </summary>
	public static class LegacyUtilities
	{
		private static readonly Version INPUT_RESET_VERSION = new Version(0, 65, 5);

		/// <summary>
		/// Clears the read-only flag of every file in the save folder, so the game can write to
		/// saves copied from older installs; false when that fails.
		/// </summary>
		public static bool FixFilePermissions()
		{
			try
			{
				if (!Directory.Exists(FilePath.SAVE_FOLDER))
					return true;

				foreach (string file in Directory.GetFiles(FilePath.SAVE_FOLDER, "*", SearchOption.AllDirectories))
				{
					FileAttributes attributes = File.GetAttributes(file);
					if ((attributes & FileAttributes.ReadOnly) != 0)
						File.SetAttributes(file, attributes & ~FileAttributes.ReadOnly);
				}
				return true;
			}
			catch (Exception e)
			{
				Debug.LogError("LegacyUtilities::FixFilePermissions:: " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Options written before 0.65.05 hold keyboard and mouse maps of the old action layout, so
		/// player 0 goes back to the default maps and the stored map data is dropped.
		/// </summary>
		public static void ResetInput_Pre_65_05()
		{
			if (Options.Version >= INPUT_RESET_VERSION)
				return;

			Rewired.Player player = ReInput.players.GetPlayer(0);
			player.controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);
			player.controllers.maps.LoadDefaultMaps(ControllerType.Mouse);
			Options.InputSettings.RewiredJsonData = null;
		}

		/// <summary>
		/// Loads the players of a save. The players are created first if none exist yet. Saves
		/// from before coop hold one "Player" node (persistent nodes are named by type) instead of
		/// the "PlayerRegistry" list; it goes to the first player.
		/// </summary>
		public static void LoadPlayer(JObject persistentData)
		{
			if (PlayerRegistry.AllPlayers.Count == 0)
				PlayerRegistry.CreatePlayers();

			JObject registryData = persistentData.GetField("PlayerRegistry");
			if (registryData != null && !registryData.IsNull())
			{
				PlayerRegistry.Load(registryData);
				return;
			}

			JObject playerData = persistentData.GetField("Player");
			if (playerData != null && !playerData.IsNull())
				SavingUtilities.Load(PlayerRegistry.AllPlayers[0], playerData);
		}

		/// <summary>
		/// Saves from before coop keep the one player's position as "PlayerPosition" in the
		/// StrandedWorld node; false (and a zero position) when it is not there.
		/// </summary>
		public static bool LoadStrandedWorldPlayerPosition_PreCoop(JObject data, out Vector3 position)
		{
			JObject positionData = data.GetField("PlayerPosition");
			if (positionData == null || positionData.IsNull())
			{
				position = Vector3.zero;
				return false;
			}

			position = JSerializer.Deserialize<Vector3>(positionData);
			return true;
		}

		/// <summary>
		/// Gyrocopter pieces became lockable mission rewards; a lockable gyro piece the save shows
		/// as already crafted was earned before, so it is unlocked.
		/// </summary>
		public static void LoadCompletedMissionGyroPieces(CraftingCombinations craftingCombinations)
		{
			foreach (CraftingCombination combination in craftingCombinations.Combinations)
			{
				if (combination.Lockable && combination.CraftedCount > 0 && IsGyroPiece(combination.CraftingType.InteractiveType))
					combination.Unlocked = true;
			}
		}

		private static bool IsGyroPiece(InteractiveType type)
		{
			switch (type)
			{
				case InteractiveType.CRAFTING_GYRO_PART:
				case InteractiveType.BUILDING_VEHICLE_GYRO_BASE:
				case InteractiveType.BUILDING_VEHICLE_GYRO_COCKPIT:
				case InteractiveType.BUILDING_VEHICLE_GYRO_MOTOR:
				case InteractiveType.BUILDING_VEHICLE_GYRO_ROTORS:
				case InteractiveType.BUILDING_VEHICLE_GYRO_SEAT:
				case InteractiveType.BUILDING_VEHICLE_GYRO_STRUCTURE:
					return true;
			}
			return false;
		}
	}
}
