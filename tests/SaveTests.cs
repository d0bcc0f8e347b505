/*
 * Exercises the single-player save path. A minimal scene with the sign-in manager and the clock
 * objects is built, a time and date are set, and the save is written under the user's folder. The
 * tests then check the file's layout, the version gate, validation, backup and deletion. They also
 * cover a prefab round trip through JSON text and user stats read back from player prefs. SaveFile
 * derives the path from the user folder and the account user's id, so it points at the file
 * SaveManager writes and reads in these tests.
 */
using System;
using System.IO;
using Prinelix.Obfuscated.Users;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using UnityEngine;
using Xunit;
using ObfuscatedSavingUtilities = Prinelix.Obfuscated.Serialization.SavingUtilities;

namespace Prinelix.Tests
{
	public class SaveTests : EngineTest
	{
		private const string SAVED_PREFAB_ID = "3f1c2a9e-5b7d-4e21-9c0a-6d8e2f41b7a3";

		/// <summary>
		/// What the boot and game scenes hold for saving: the Steam sign-in and the clock object.
		/// </summary>
		private static void ComposeScene()
		{
			// The manager type is looked up by name in the assembly that holds SaveManager.
			new GameObject("SteamManager").AddComponent(typeof(SaveManager).Assembly.GetType("SteamManager"));
			var clock = new GameObject("Time");
			clock.AddComponent<GameTime>();
			clock.AddComponent<GameCalendar>();
		}

		private static string SaveFile()
		{
			return Path.Combine(SaveManager.GetUserFolderPath(), AccountUsers.Get().GetUserId() + ".json");
		}

		private static void SaveAt(float hour, int month, int day)
		{
			// The scene is composed first, so the GameTime and GameCalendar singleton instances
			// exist before they are written.
			ComposeScene();
			Singleton<GameTime>.Instance.MilitaryTime_NoEvents = hour;
			Singleton<GameCalendar>.Instance.Month = month;
			Singleton<GameCalendar>.Instance.Day = day;
			SaveManager.Save(GameMode.SinglePlayer);
		}

		[Fact]
		public void SaveWritesVersionFirstThenPersistentNodes()
		{
			SaveAt(14.5f, 2, 4);

			string text = File.ReadAllText(SaveFile());
			// The version has to be the first key of the root object; the text is pinned to
			// 0.90.00, and the next assert ties that stored value to BuildVersion.
			Assert.StartsWith("{\"Version\":\"0.90.00\"", text);
			Assert.Equal(BuildInformation.BuildVersion, SaveManager.GetSaveFileVersion(GameMode.SinglePlayer));
			JObject persistent = new JObject(text).GetField("Persistent");
			Assert.NotNull(persistent.GetField("PlayerRegistry"));
			Assert.NotNull(persistent.GetField("GameTime"));
			// Month 2 is the value SaveAt wrote.
			Assert.Equal(2, persistent.GetField("GameCalendar").GetField("Month").GetValue<int>());
			Assert.NotNull(new JObject(text).GetField("CustomSettings"));
		}

		[Fact]
		public void SavedPrefabIsRecreatedFromItsId()
		{
			SaveablePrefab original = Prefabs.CreatePrefabFromId(SAVED_PREFAB_ID);
			original.transform.position = new Vector3(4, 5, 6);

			// The prefab goes through a string, so the copy is parsed from fresh JSON text. It
			// still comes back as a new object with the same prefab id, reference id and position.
			string text = SavingUtilities.SavePrefabToJObject(original).ToString();
			SaveablePrefab copy = SavingUtilities.LoadPrefabFromJData(new JObject(text));

			Assert.IsType<BaseObject>(copy);
			Assert.NotSame(original, copy);
			Assert.Equal(SAVED_PREFAB_ID, copy.PrefabId);
			Assert.Equal(original.ReferenceId, copy.ReferenceId);
			Assert.Equal(new Vector3(4, 5, 6), copy.transform.position);
		}

		[Fact]
		public void OlderSaveIsRefused()
		{
			SaveAt(10f, 0, 0);
			// Only the stored version string changes, so the refusal rests on the version alone;
			// the last assert shows the minimum version itself is accepted.
			File.WriteAllText(SaveFile(), File.ReadAllText(SaveFile()).Replace("\"0.90.00\"", "\"0.50.00\""));

			Assert.False(SaveManager.CheckSaveFileVersion(GameMode.SinglePlayer));
			Assert.False(SaveManager.ValidateSaveFile(GameMode.SinglePlayer));
			Assert.True(SaveManager.ValidateVersionNumber(BuildInformation.MinimumVersion));
		}

		[Fact]
		public void MissingSaveGivesNoGame()
		{
			ComposeScene();
			Assert.False(SaveManager.ValidateSaveFile(GameMode.SinglePlayer));
			// With no file written, validation fails and loading returns null.
			Assert.Null(SaveManager.LoadSaveFile(GameMode.SinglePlayer));
		}

		[Fact]
		public void BackupOutlivesDeletedSaveAndRestoresIt()
		{
			SaveAt(8f, 6, 1);
			// The backup sits beside the save with _BACKUP appended to its path. DeleteSaveFiles
			// leaves it in place, and copying it back makes the save valid again.
			SaveManager.BackupSaveFiles();
			SaveManager.DeleteSaveFiles();

			Assert.False(File.Exists(SaveFile()));
			Assert.False(SaveManager.ValidateSaveFile(GameMode.SinglePlayer));
			File.Copy(SaveFile() + "_BACKUP", SaveFile());
			Assert.True(SaveManager.ValidateSaveFile(GameMode.SinglePlayer));
		}

		[Fact]
		public void UserStatsComeBackFromPrefs()
		{
			var stats = new AccountUserStats();
			stats.SessionStats.DaysSurvived = 12;
			// Rebase runs before saving, and both the total and the session stats load back as 12.
			stats.Rebase();
			ObfuscatedSavingUtilities.SaveToPrefs(AccountUserStats.PREFS_TOTAL_KEY, stats.TotalStats);
			ObfuscatedSavingUtilities.SaveToPrefs(AccountUserStats.PREFS_SESSION_KEY, stats.SessionStats);
			// Flushes the prefs before a fresh AccountUserStats reads them.
			PlayerPrefs.Save();

			var loaded = new AccountUserStats();
			loaded.Load();

			Assert.Equal(12, loaded.TotalStats.DaysSurvived);
			Assert.Equal(12, loaded.SessionStats.DaysSurvived);
		}
	}
}
