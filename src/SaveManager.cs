/*
 * Reads and writes each user's save file for a game mode. The file is a JSON root with a "Version"
 * string, a "Persistent" object holding the player registry and each found IPersistentSaveable
 * MonoBehaviour keyed by type name, and "CustomSettings". Paths are built from the account's user
 * id under the save folder. Reading, backup and deletion go through TryGetSaveFilePath, which
 * needs Steam initialized. Save raises PreSave, builds the tree, raises BeforeWrite with the root,
 * then overwrites the file. Validation checks the version prefix before LoadSaveFile parses the
 * whole file and applies CustomSettings to Options.
 */
using System;
using System.Linq;
using Prinelix;
using Prinelix.Obfuscated.Users;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using Prinelix.Utilities;
using Rewired;
using UnityEngine;

public static class SaveManager
{
	/// <summary>
	/// Raised before the save tree is built. An exception from one handler stops the later handlers
	/// of this multicast event, and Save then logs it and carries on.
	/// </summary>
	public static event Action PreSave;
	/// <summary>
	/// Receives the finished root before it is turned into text, so fields added or changed by
	/// listeners are written to the file.
	/// </summary>
	public static event Action<JObject> BeforeWrite;

	public static string GetSaveFileExtension(GameMode mode)
	{
		// For a user id "123", co-op saves to "123_COOP.json" and single player saves to
		// "123.json".
		return mode == GameMode.Coop ? "_COOP.json" : ".json";
	}

	public static JObject GetPersistentData(JObject root)
	{
		if (root == null || root.IsNull())
		{
			Debug.LogError("SaveManager::LoadSaveFile:: Root was null or empty.");
			return null;
		}
		JObject persistent = root.GetField("Persistent");
		if (persistent != null && !persistent.IsNull())
		{
			return persistent;
		}
		Debug.LogError("SaveManager::LoadSaveFile:: [Persistent] node is null, empty or missing.");
		return null;
	}

	public static string GetUserFolderPath()
	{
		var userId = AccountUsers.Get().GetUserId();

		// Without a user id no path can be built. Callers get null and treat it as no save.
		if (string.IsNullOrEmpty(userId))
		{
			return null;
		}

		return PathTools.Combine(FilePath.SAVE_FOLDER, userId);
	}

	public static string GetUserFilePath(GameMode mode)
	{
		var userId = AccountUsers.Get().GetUserId();

		if (string.IsNullOrEmpty(userId))
		{
			return null;
		}

		// Gives SAVE_FOLDER/123/123.json for user "123" in single player.
		return PathTools.Combine(GetUserFolderPath(), userId + GetSaveFileExtension(mode));
	}

	public static bool TryGetSaveFilePath(GameMode mode, out string saveFilePath)
	{
		saveFilePath = string.Empty;

		if (!SteamManager.Instance.Initialized)
		{
			Debug.LogError("SaveManager::CheckSaveFileExists:: Steam not initialized.");
			return false;
		}

		var userFolderPath = GetUserFolderPath();
		// A missing user folder returns false without logging anything.
		if (string.IsNullOrEmpty(userFolderPath) || !System.IO.Directory.Exists(userFolderPath))
		{
			return false;
		}

		var userFilePath = GetUserFilePath(mode);
		if (string.IsNullOrEmpty(userFilePath))
		{
			return false;
		}
		saveFilePath = userFilePath;
		// The out path is filled in even when the file doesn't exist yet, but the method returns
		// false in that case.
		return System.IO.File.Exists(saveFilePath);
	}

	public static bool CheckSaveFileVersion(GameMode mode)
	{
		try
		{
			// A missing file also gives null here, so having no save counts as an invalid version.
			var loadedSaveFileVersion = GetSaveFileVersion(mode);
			if (loadedSaveFileVersion == null)
			{
				return false;
			}

			if (!ValidateVersionNumber(loadedSaveFileVersion))
			{
				Debug.LogError("SaveManager::CheckSaveFileVersion:: Save file is an older version.");
				return false;
			}

			Debug.Log("SaveManager::CheckSaveFileVersion:: Valid save file version [" + loadedSaveFileVersion + "]");
			return true;
		}
		catch (Exception e)
		{
			Debug.LogError("SaveManager::CheckSaveFileVersion:: There was an error parsing save file version:\n" + e.Message);
			return false;
		}
	}

	public static Version GetSaveFileVersion(GameMode mode)
	{
		if (!SteamManager.Instance.Initialized)
		{
			Debug.LogError("SaveManager::GetSaveFileVersion:: Steam not initialized.");
			return null;
		}

		string filePath;
		if (!TryGetSaveFilePath(mode, out filePath))
		{
			Debug.Log("SaveManager::GetSaveFileVersion:: Save file does not exist.");
			return null;
		}
		try
		{
			// Only the start of the file is read to find the version, rather than parsing the
			// whole JSON.
			using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			using (System.IO.StreamReader reader = new System.IO.StreamReader(fs))
			{
				// Skips the opening brace. This relies on "Version" being the root's first field,
				// and Save adds it first.
				reader.Read(); // '{'

				// Peek returns -1 at the end of the stream, so an empty file falls through to the
				// unformatted branch.
				var newLineDetected = reader.Peek() == '\r'; // newline '\r'
				if (newLineDetected)
				{
					reader.Read();
				}
				var newLineDetected2 = reader.Peek() == '\n'; // '\n'
				if (newLineDetected2)
				{
					reader.Read();
				}

				string fullLine;
				string versionString;

				// Try reading the line if the save contains formatting.
				if (newLineDetected || newLineDetected2)
				{
					fullLine = reader.ReadLine();
					// After trimming, the formatted line starts with "Version": " which is 12
					// characters, so the value starts at index 12. The version string is taken as
					// exactly seven characters.
					versionString = fullLine.Trim().Substring(12, 7);
				}
				else
				{
					// Read version data, buffer to 20 to accommodate data when not formatted.
					char[] buffer = new char[20];
					reader.Read(buffer, 0, buffer.Length);
					fullLine = new string(buffer);
					// Unformatted text has no space after the colon, so "Version":" is 11
					// characters and the value starts at index 11. The 20-character buffer covers
					// that prefix plus seven value characters.
					versionString = fullLine.Substring(11, 7);
				}

				// Text that doesn't parse as a version throws, and the catch below turns that into
				// null.
				Version v = new Version(versionString);
				return v;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("SaveManager::GetSaveFileVersion:: Error loading version data from save file:\n\n" + e.Message);
			return null;
		}
	}

	public static bool ValidateVersionNumber(Version version)
	{
		// The CompareTo result is cast straight to VersionStatus, so the enum's values must line
		// up with the comparison's results. Equal to or newer than BuildInformation.MinimumVersion
		// passes.
		var result = (VersionStatus) version.CompareTo(BuildInformation.MinimumVersion);

		var minVersionSatisfied = result == VersionStatus.Equal || result == VersionStatus.Newer;
		return minVersionSatisfied;
	}

	public static bool ValidateSaveFile(GameMode mode)
	{
		// The full parse only runs once the cheap version check passes. Note that LoadSaveFile
		// also replaces Options.CustomSettings as it goes.
		return CheckSaveFileVersion(mode) && LoadSaveFile(mode) != null;
	}

	public static JObject LoadSaveFile(GameMode mode)
	{
		string filePath;
		if (!TryGetSaveFilePath(mode, out filePath))
		{
			Debug.LogError("SaveManager::LoadSaveFile:: Error loading save file. File does not exist.");
			return null;
		}

		JObject rootData;
		// Reading
		using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
		using (System.IO.StreamReader reader = new System.IO.StreamReader(fs))
		{
			// Unlike GetSaveFileVersion, exceptions from reading or parsing are not caught here
			// and reach the caller.
			var text = reader.ReadToEnd();
			rootData = new JObject(text);
		}

		// Deserializing
		if (rootData.IsNull())
		{
			Debug.LogError("SaveManager::LoadSaveFile:: Error loading save file. Data was null or empty.");
			return null;
		}

		var customSettingsData = rootData.GetField("CustomSettings");
		// A missing node is only logged, and Options keeps its current settings.
		if (customSettingsData != null)
		{
			var customSettings = new CustomSettings();
			if (!SavingUtilities.Load(customSettings, customSettingsData))
			{
				Debug.LogError("SaveManager::Load:: Could not load [CustomSettings] data.");
			}

			// Options.CustomSettings is replaced even when Load reports failure, with whatever the
			// new instance holds.
			Options.CustomSettings = customSettings;
		}
		else
		{
			Debug.LogError("SaveManager::Load:: Old Save Detected. No [CustomSettings] data was found.");
		}

		return rootData;
    }

	public static void BackupSaveFiles()
	{
		string userFilePath;
		if (TryGetSaveFilePath(GameMode.SinglePlayer, out userFilePath))
		{
			var backup = userFilePath + "_BACKUP";
			// Gives "123.json_BACKUP" for user "123". An earlier backup is overwritten, and a mode
			// with no save file is skipped.
			System.IO.File.Copy(userFilePath, backup, overwrite: true);
		}
		if (TryGetSaveFilePath(GameMode.Coop, out userFilePath))
		{
			var backup = userFilePath + "_BACKUP";
			System.IO.File.Copy(userFilePath, backup, overwrite: true);
        }
	}

	public static void DeleteSaveFiles()
	{
		string userFilePath;
		if (TryGetSaveFilePath(GameMode.SinglePlayer, out userFilePath))
		{
			if (System.IO.File.Exists(userFilePath))
			{
				System.IO.File.Delete(userFilePath);
			}
		}
		if (TryGetSaveFilePath(GameMode.Coop, out userFilePath))
		{
			if (System.IO.File.Exists(userFilePath))
			{
				System.IO.File.Delete(userFilePath);
			}
		}
	}

    // Saving

	public static void Save(GameMode mode)
	{
		try
		{
			PreSave?.Invoke();
        }
        catch (Exception e)
		{
			Debug.Log("SaveManager::Save:: Errors were thrown in PreSave event.\n\n" + e);
		}

		try
		{
        	// Save directory
			var path = GetUserFolderPath();
            // CreateDirectory does nothing for an existing folder. With no user id the path is
            // null, so it throws, and the catch below shows the error dialog.
            System.IO.Directory.CreateDirectory(path);

			var file = GetUserFilePath(mode);

			// Building
			{
				var root = new JObject();

				var persistentRoot = new JObject();
				JObject playerData = PlayerRegistry.Save();
				persistentRoot.AddField("PlayerRegistry", playerData);
				// OrderBy on a bool puts false first, so StrandedWorld is saved before every other
				// persistent object. The rest keep their found order because OrderBy is stable.
				UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
					.Where(behaviour => behaviour is IPersistentSaveable)
					.OrderBy(behaviour => !(behaviour is StrandedWorld))
					.Cast<IPersistentSaveable>()
					.ToList()
					.ForEach(saveable =>
					{
						var objectData = SavingUtilities.Save(saveable);

						if (objectData != null)
						{
							// Each object is keyed by its runtime type name. An object whose save
							// fails is left out and logged.
							persistentRoot.AddField(saveable.GetType().Name, objectData);
						}
						else
						{
							Debug.LogError("SaveManager::Save:: Error saving a persistent object.\n\nName: " + saveable.GetType().Name);
						}
					});

				root.AddField("Version", BuildInformation.BuildVersion.ToPaddedString());
				root.AddField("Persistent", persistentRoot);
				root.AddField("CustomSettings", SavingUtilities.Save(Options.CustomSettings));

				try
				{
	                BeforeWrite?.Invoke(root);
                }
                catch (Exception e)
                {
					Debug.Log("SaveManager::Save:: Errors were thrown in BeforeWrite event.\n\n" + e);
                }

				// The text is built before the file is opened. Opening with FileMode.Create
				// truncates the old save, so the file is only touched once there is something to
				// write.
				var text = root.ToString();

				// Writing
				using (System.IO.FileStream fs = new System.IO.FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite))
				using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs))
				{
					writer.Write(text);
				}
			}
    	}
    	catch (Exception ex)
        {
        	// Something went wrong saving. Could be permissions or something else.
			DialogueBox.Show(ReInput.players.GetPlayer(0), "SAVE_DB_ERROR_TITLE", "SAVE_DB_ERROR_DESC", DialogueButton.Ok, DialogueIcon.Warning, DialogueType.Base);
			Debug.Log("SaveManager::Save:: Error saving progress!");
	        // The exception is rethrown after the dialog, so GC.Collect below only runs after a
	        // successful save.
	        throw ex;
		}

		// Force GC, there are a lot of variables created and removed with JSON Encode/Decode that we want cleaned up.
		GC.Collect();
	}
}
