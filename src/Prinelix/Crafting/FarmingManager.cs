/*
 * Maps each plant type to its prefabs and harvest time, and hands out plant instances from
 * per-type pools, instantiating only when a pool is empty. The type-to-data dictionary is rebuilt
 * from two parallel serialized lists, because Unity does not serialize dictionaries. Plants passed
 * to DestroyPlant are reparented under the pool transform and pushed back for reuse. Fruit is
 * instantiated new on each request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Crafting
{
	[Serializable]
	public class PlantData
	{
		public Plant PlantPrefab;

		public InteractiveObject_FOOD HarvestedPrefab;

		[Tooltip("Time to generate a fruit, in game hours.")]
		public float HarvestTime;
	}

	public class FarmingManager : MonoBehaviour, IPlantFactory, IFruitFactory, ISerializationCallbackReceiver
	{
		[SerializeField]
		private Transform _pooledPlantsParent;

		[Sirenix.OdinInspector.ShowInInspector]
		private Dictionary<PlantType, PlantData> _plantData;

		[SerializeField]
		[HideInInspector]
		private List<PlantType> _keys;

		[SerializeField]
		[HideInInspector]
		private List<PlantData> _values;

		private Dictionary<PlantType, Stack<Plant>> _plantStacks = new Dictionary<PlantType, Stack<Plant>>();

		void ISerializationCallbackReceiver.OnBeforeSerialize()
		{
			_keys.Clear();
			_values.Clear();
			if (_plantData == null)
			{
				return;
			}
			foreach (KeyValuePair<PlantType, PlantData> plantDatum in _plantData)
			{
				_keys.Add(plantDatum.Key);
				_values.Add(plantDatum.Value);
			}
		}

		void ISerializationCallbackReceiver.OnAfterDeserialize()
		{
			_plantData = new Dictionary<PlantType, PlantData>();
			// Pairs entries up to the shorter list's length, so an extra key or value is dropped;
			// a duplicate key makes Add throw.
			for (int i = 0; i < Mathf.Min(_keys.Count, _values.Count); i++)
			{
				_plantData.Add(_keys[i], _values[i]);
			}
		}

		private void Awake()
		{
			InitializePlantStacks();
		}

		private void InitializePlantStacks()
		{
			// PopPlant and PushPlant index _plantStacks directly, so a type with no stack created
			// here throws KeyNotFoundException.
			foreach (KeyValuePair<PlantType, PlantData> plantDatum in _plantData)
			{
				PlantType key = plantDatum.Key;
				if (!_plantStacks.ContainsKey(key))
				{
					_plantStacks.Add(key, new Stack<Plant>());
				}
			}
		}

		public InteractiveObject_FOOD CreateFruit(PlantType type)
		{
			PlantData plantData;
			// An unknown type leaves plantData null, and null is returned.
			_plantData.TryGetValue(type, out plantData);
			if (plantData != null)
			{
				InteractiveObject_FOOD interactiveObject_FOOD = UnityEngine.Object.Instantiate(plantData.HarvestedPrefab);
				return interactiveObject_FOOD;
			}
			return null;
		}

		public Plant CreatePlant(PlantType plantType)
		{
			return PopPlant(plantType);
		}

		public void DestroyPlant(Plant plant)
		{
			PushPlant(plant);
		}

		private Plant PopPlant(PlantType plantType)
		{
			Plant plant;
			if (_plantStacks[plantType].Count > 0)
			{
				plant = _plantStacks[plantType].Pop();
			}
			else
			{
				plant = UnityEngine.Object.Instantiate(_plantData[plantType].PlantPrefab);
				// Only new instances are initialized; pooled plants keep the type and harvest time
				// they were given earlier.
				plant.Initialize(this, plantType, _plantData[plantType].HarvestTime);
			}
			// Runs for pooled and new plants alike, so growth and harvest clocks restart at the
			// current game time.
			plant.Reset();
			return plant;
		}

		private void PushPlant(Plant plant)
		{
			plant.transform.parent = _pooledPlantsParent;
			_plantStacks[plant.PlantType].Push(plant);
		}
	}
}
