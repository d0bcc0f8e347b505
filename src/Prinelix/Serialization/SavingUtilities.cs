/*
 * Wraps ISaveable Save and Load calls so callers get null or false instead of exceptions, and each
 * failure is logged. Saving a prefab also requires a prefab id. LoadPrefabFromJData reads that id
 * from the "prefab" field, instantiates the prefab through Prefabs, then loads the saved state
 * into the copy. If that load fails, it destroys the copy.
 */
using System;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;

namespace Prinelix.Serialization
{
	public static class SavingUtilities
	{
		public static JObject Save(ISaveable instance)
		{
			try
			{
				if (instance == null)
				{
					// Thrown so the null case goes through the same catch and log as any other
					// failure.
					throw new JSerializerException("Instance was null");
				}

				var data = instance.Save();

				// A null result and an empty JObject both count as failure.
				if (data != null && !data.IsNull())
				{
					return data;
                }
                else
                {
					UnityEngine.Debug.LogError("SavingUtilities::Save:: Serialized object Data was null or empty.");
					return null;
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError("SavingUtilities::Save:: Error saving an object.\n" + instance + "\n" + e);
				return null;
			}
		}

		public static JObject SavePrefabToJObject(ISaveablePrefab instance)
		{
			// LoadPrefabFromJData rejects data without a "prefab" id, so such an object is not
			// saved at all.
			if (string.IsNullOrEmpty(instance.PrefabId))
			{
				UnityEngine.Debug.LogError("SavingUtilities::SavePrefabToJObject:: Prefab Id was null or empty [" + instance + "]");
				return null;
			}

			return Save(instance);
		}

		public static bool Load(ISaveable instance, JObject data)
		{
			if (data == null || data.IsNull())
			{
				UnityEngine.Debug.LogError($"SavingUtilities::Load:: Data was null or empty [{instance?.GetType().Name}].");
				return false;
			}

			try
			{
				instance.Load(data);
				return true;
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError($"SavingUtilities::Load:: Error loading object [{instance?.GetType().Name}]\n" + e);
				return false;
			}
		}

		public static SaveablePrefab LoadPrefabFromJData(JObject prefabData)
		{
			var prefabId = string.Empty;
			var prefabIdData = prefabData.GetField("prefab");
			if (prefabIdData)
			{
				prefabId = prefabIdData.GetValue<string>();
			}

			if (string.IsNullOrEmpty(prefabId))
			{
				UnityEngine.Debug.LogError("SavingUtilities::LoadPrefab:: Error loading prefab. Prefab id was null or empty.");
				return null;
			}

			// An unknown id yields null here, after GetPrefab has logged it, and that null is
			// returned unchanged.
			var prefab = Prefabs.CreatePrefabFromId(prefabId);
			if (prefab)
			{
				// Make sure that loading the object completes, load failures can result in false and can be null or empty json strings.
				if (!Load(prefab, prefabData))
				{
					UnityEngine.Debug.LogError("SavingUtilities::LoadPrefab:: Error loading. Object has been destroyed. \n\nName: " + prefab.name + "\nReference Id: " + prefab.ReferenceId);
					BravaNia.Destroy(prefab);
					return null;
				}
			}

			return prefab;
		}
	}
}
