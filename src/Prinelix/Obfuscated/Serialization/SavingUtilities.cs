/*
 * Stores an ISaveable in PlayerPrefs under a key as Base64 text of the UTF-8 JSON that the shared
 * Save helper produces, and reads it back by undoing those steps in reverse order. Loading parses
 * the text into a JObject, creates a fresh T and hands it the data. Every load failure is logged
 * and yields default(T), which is null when T is a class.
 */
using System;
using System.Text;
using UnityEngine;

// ReSharper disable once CheckNamespace, Prinelix namespace is different intentionally.
namespace Prinelix.Obfuscated.Serialization
{
	public static class SavingUtilities
	{
		public static void SaveToPrefs(string key, ISaveable saveable)
		{
			var obj = global::Prinelix.Serialization.SavingUtilities.Save(saveable);

			// Encoding obfuscation
			var bytes = Encoding.UTF8.GetBytes(obj.ToString());
			var saveString = Convert.ToBase64String(bytes);

			PlayerPrefs.SetString(key, saveString);
		}

		public static T LoadFromPrefs<T>(string key) where T: ISaveable, new()
		{
			var saveString = PlayerPrefs.GetString(key);
			// PlayerPrefs.GetString returns an empty string for a key that was never set, so a
			// missing key ends up here as well as an empty value.
			if (string.IsNullOrEmpty(saveString))
			{
				Debug.LogError($"SavingUtilities::LoadFromPrefs: Prefs data null or empty for key [{key}].");
				return default(T);
			}

			global::Prinelix.Serialization.Json.JObject data;
			try
			{
				// Malformed Base64 throws FormatException, which the catch below logs along with
				// any JSON parse error.
				var bytes = Convert.FromBase64String(saveString);
				var saveData = Encoding.UTF8.GetString(bytes);
				data = new global::Prinelix.Serialization.Json.JObject(saveData);
			}
			catch (Exception e)
			{
				Debug.LogError("SavingUtilities::LoadFromPrefs: Failed to load from Prefs:\n\n" + e);
				return default(T);
			}

			if (data.IsNull())
			{
				Debug.LogError($"SavingUtilities::LoadFromPrefs: Data was null or empty [{typeof(T).Name}].");
				return default(T);

			}

			try
			{
				// T needs a parameterless constructor. Any exception from Load is logged and not
				// passed to the caller.
				var saveable = new T();
				saveable.Load(data);
				return saveable;
			}
			catch (Exception e)
			{
				Debug.LogError($"SavingUtilities::LoadFromPrefs: Error loading object [{typeof(T).Name}]:\n\n" + e);
				return default(T);
			}
		}
	}
}
