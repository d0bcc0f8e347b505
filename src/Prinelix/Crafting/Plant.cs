/*
 * A pooled plant instance that joins a PlantModel, which switches stage visuals by elapsed growth
 * time, to a PlantFruit, which spawns and tracks a fruit. Initialize must run before Reset, Poll
 * or Load because it builds both helpers. FarmingManager calls it once for each new instance. Poll
 * updates the visuals on every call, but updates the fruit only while the plant is alive and its
 * parent's level is not loading. Save stores two timestamps and the fruit's reference id, and Load
 * restores them and reattaches the saved fruit in a deferred step.
 */
using System;
using Prinelix.Utilities;
using Prinelix.Serialization.Json;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class Plant : MonoBehaviour, ISaveable
	{
		[SerializeField]
		private Transform _fruitPosition;

		[SerializeField]
		private GameObject[] _plantStages;

		[SerializeField]
		private GameObject _deadStage;

		private PlantModel _plantModel;

		private PlantFruit _plantFruit;

		private PlantType _plantType;

		private float _growthTime;

		public PlantType PlantType
		{
			get
			{
				return _plantType;
			}
		}

		public float GrowthTime
		{
			get
			{
				return _growthTime;
			}
		}

		public void Initialize(IFruitFactory fruitFactory, PlantType plantType, float growthTime)
		{
			_plantType = plantType;
			_growthTime = growthTime;
			_plantModel = new PlantModel(_plantStages, _deadStage, _growthTime);
			_plantFruit = new PlantFruit(fruitFactory, _plantType, _fruitPosition, _growthTime);
		}

		public void Reset()
		{
			_plantModel.StartedGrowingTime = GameTime.Now;
			_plantFruit.LastHarvestedTime = GameTime.Now;
			_plantModel.Dead = false;
			_plantModel.UpdateStage();
		}

		public void Poll()
		{
			_plantModel.Poll();
			// Reads the parent's GameObject, so the plant must have a parent when polled.
			if (!_plantModel.Dead && !LevelLoader.IsLoading(base.gameObject.transform.parent.gameObject))
			{
				_plantFruit.Poll();
			}
		}

		public void Kill()
		{
			// The fruit is spoiled and removed before the plant is marked dead, and UpdateStage
			// then shows the dead visual.
			_plantFruit.ClearFruit(true);
			_plantModel.Dead = true;
			_plantModel.UpdateStage();
		}

		public void ClearFruit()
		{
			_plantFruit.ClearFruit();
		}

		public JObject Save()
		{
			JObject jObject = new JObject();
			jObject.AddField("StartedGrowingTime", JSerializer.Serialize(_plantModel.StartedGrowingTime));
			jObject.AddField("LastHarvestedTime", JSerializer.Serialize(_plantFruit.LastHarvestedTime));
			JObject jObject2 = new JObject();
			if (!BravaNia.IsNullOrDestroyed(_plantFruit.Fruit))
			{
				// The Fruits object is always written, and it is left empty when no fruit exists.
				jObject2.AddField("Fruit", _plantFruit.Fruit.ReferenceId);
			}
			jObject.AddField("Fruits", jObject2);
			return jObject;
		}

		public void Load(JObject data)
		{
			_plantModel.StartedGrowingTime = JSerializer.Deserialize<DateTime>(data.GetField("StartedGrowingTime"));
			_plantFruit.LastHarvestedTime = JSerializer.Deserialize<DateTime>(data.GetField("LastHarvestedTime"));
			JObject fruitsData = data.GetField("Fruits");
			if (fruitsData != null && !fruitsData.IsNull())
			{
				// The fruit lookup runs later, from the loader's deferred list, not during this
				// call.
				LevelLoader.CurrentLoader.DeferredLoading.Add(delegate
				{
					string value = fruitsData.GetField("Fruit").GetValue<string>();
					InteractiveObject_FOOD fruit = ZoneUtilities.FindObject<InteractiveObject_FOOD>(LevelLoader.Instance.LoadingZones, value);
					_plantFruit.AddFruit(fruit, fruit.transform);
				});
			}
			else
			{
				// With no fruit data, CheckFruit may grow a fruit at once if the restored harvest
				// time is old enough.
				_plantFruit.CheckFruit();
			}
		}
	}
}
