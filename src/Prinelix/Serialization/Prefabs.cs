/*
 * Keeps a static registry that maps string ids to SaveablePrefab assets, filled from the
 * "Prefabs/Prefabs" text asset in Resources the first time the class is touched. LoadPrefabs reads
 * that asset's children as Path/Id pairs and loads each prefab through Resources. GetPrefab and
 * CreatePrefabFromId look entries up by id, while GetPrefabId and SetPrefabId assign or update the
 * id for a given prefab asset. A set of folder paths is filled at the same time and exposed
 * through PrefabPaths.
 */
using System.Collections.Generic;
using Prinelix.Serialization.Json;
using UnityEngine;

namespace Prinelix.Serialization
{
	public static class Prefabs
	{
		/// <summary>
		/// Lets Initialize run its work once, whether the static constructor or a later explicit
		/// call gets there first.
		/// </summary>
		private static bool _initialized;

		private static List<PrefabReference> _prefabReferences = new List<PrefabReference>();
		private static HashSet<string> _prefabPaths = new HashSet<string>();

		/// <summary>
		/// Runs before any static member is first used, so the registry is filled before any
		/// lookup.
		/// </summary>
		static Prefabs()
		{
			Initialize();
		}

		public static IList<PrefabReference> PrefabReferences => _prefabReferences;
		public static IEnumerable<string> PrefabPaths => _prefabPaths;

		public static void Initialize()
		{
			// Repeat calls return early. Calling LoadPrefabs directly still rebuilds the list,
			// because it clears the list first.
			if (_initialized)
			{
				return;
			}
			InitializePrefabPaths();
			LoadPrefabs();

			_initialized = true;
		}

		private static void InitializePrefabPaths()
		{
			// The set ignores duplicate entries. Each path ends with a slash.
			_prefabPaths.Add("Prefabs/StrandedObjects/Animals/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Building/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Containers/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Crafting/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Easter Eggs/");
			_prefabPaths.Add("Prefabs/StrandedObjects/End Game/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Farming/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Food/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Furniture/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Medical/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Missions/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Other/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Props/");
			_prefabPaths.Add("Prefabs/StrandedObjects/SeaForts/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Shipwrecks/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Tools/");
			_prefabPaths.Add("Prefabs/StrandedObjects/Trees/");
		}

		public static SaveablePrefab CreatePrefabFromId(string id, Transform parent = null)
		{
			var prefabToInstantiate = GetPrefab(id);
			if (prefabToInstantiate != null)
			{
				// The copy carries the id it was made from, which SavePrefabToJObject requires.
				prefabToInstantiate.PrefabId = id;
				// The id is written on the source asset before Instantiate. The asset keeps it
				// too, and the serialized field is cloned into the copy.
				return UnityEngine.Object.Instantiate(prefabToInstantiate, parent);
			}

			// GetPrefab has already logged the unknown id.
			return null;
		}

		public static string GetPrefabId(SaveablePrefab sp)
		{
			var id = string.Empty;

			// Matching uses the prefab reference itself, so only a registered asset is found. A
			// copy made by Instantiate is a different object and won't match.
			var index = _prefabReferences.FindIndex(pr => pr.Prefab.Equals(sp));
			// A prefab that is not registered gets an empty string, and no entry is created for
			// it.
			if (index != -1)
			{
				if (!string.IsNullOrEmpty(_prefabReferences[index].Id))
				{
					id = _prefabReferences[index].Id;
					Debug.Log("Prefabs::GetPrefabId:: Prefab was already in references. Found a prefab id of [" + id + "] for prefab [" + sp.name + "]");
				}
				else
				{
					// A registered entry with an empty id gets a fresh GUID, which SetPrefabId
					// below stores on both the entry and the prefab.
					id = System.Guid.NewGuid().ToString();
					Debug.Log("Prefabs::GetPrefabId:: Prefab was already in references but its id was empty. Created a new prefab id of [" + id + "] for prefab [" + sp.name + "]");
				}

				SetPrefabId(sp, id);
			}

			return id;
		}

		public static void SetPrefabId(SaveablePrefab sp, string id)
		{
			int index = _prefabReferences.FindIndex(pr => pr.Prefab.Equals(sp));
			if (index != -1)
			{
				_prefabReferences[index].Id = id;
				sp.PrefabId = id;
			}
			else
			{
				// An unknown prefab is appended with its Path unset. The entry exists only in
				// memory until LoadPrefabs clears the list.
				_prefabReferences.Add(new PrefabReference
				{
					Prefab = sp,
					Id = id
				});
				sp.PrefabId = id;
			}
		}

		public static SaveablePrefab GetPrefab(string id)
		{
			foreach (var r in _prefabReferences)
			{
				// This is a linear scan, and the first entry with a matching id wins.
				if (r.Id == id)
				{
					// Unity's == also reports a destroyed object as null, so a reference that went
					// away is loaded again from its stored Path.
					if (r.Prefab == null)
					{
						r.Prefab = Resources.Load<SaveablePrefab>(r.Path);
					}
					return r.Prefab;
				}
			}
			Debug.LogError("Prefabs::GetPrefab:: Prefab id of [" + id + "] not found.");
			return null;
		}

		public static void LoadPrefabs()
		{
			// The list is cleared before reading, so a missing or empty asset leaves the registry
			// empty.
			_prefabReferences.Clear();
			var deflatedText = Resources.Load<TextAsset>("Prefabs/Prefabs");
			// A TextAsset converts to false when Resources.Load found nothing.
			if (deflatedText)
			{
				// TextAsset.ToString returns the asset's text.
				var data = new JObject(deflatedText.ToString());
				if (!data.IsNull())
				{
					foreach (var p in data.Children)
					{
						// Only JSerializerException is caught for each entry. A bad entry is
						// skipped and the rest still load, but other exception types leave
						// LoadPrefabs.
						try
						{
							var path = p.GetField("Path").GetValue<string>();
							var prefabId = p.GetField("Id").GetValue<string>();

							var prefab = Resources.Load<SaveablePrefab>(path);
							// A missing asset is logged and skipped, so its id will not resolve
							// later.
							if (prefab != null)
							{
								var prefabReference = new PrefabReference();
								prefabReference.Prefab = prefab;
								prefabReference.Path = path;
								prefabReference.Id = prefabId;
								_prefabReferences.Add(prefabReference);
							}
							else
							{
								Debug.LogError("Prefabs:: Error loading prefab from path [" + path + "]");
							}
						}
						catch (JSerializerException ex)
						{
							Debug.LogError("Prefabs:: Error restoring prefab!\n" + ex);
						}
					}
				}
				else
				{
					Debug.LogError("Prefabs:: Saved prefab data was empty!");
				}
			}
			else
			{
				Debug.LogError("Prefabs:: Error finding prefab file.");
			}
		}
	}
}
