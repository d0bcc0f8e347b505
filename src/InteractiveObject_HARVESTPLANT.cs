/*
 * Runs a harvestable plant that switches between a full and a harvested model on a game-time
 * timer. Start, unless a level is loading, and OnCustomMapLoaded create a seed and backdate the
 * last harvest time so the plant begins ripe. Initialize then either polls for respawn every game
 * hour or shows the full model once when respawn is off. Damage counts only after the respawn time
 * has passed, and at zero health SpawnHarvest drops resources, raises Harvested, records the time
 * and hides the full model. Save and Load keep the last harvest time, and Load calls Initialize
 * again.
 */
using Prinelix.Events;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

public class InteractiveObject_HARVESTPLANT : Prinelix.InteractiveObject
{
	[SerializeField]
	private InteractiveObject_HARVESTPLANT.HarvestResources[] _resources;
	[SerializeField]
	private GameObject _fullModel;
	[SerializeField]
	private GameObject _harvestedModel;
	[SerializeField]
	private float HoursToRespawn = 48f;
	private bool _canRespawn;
	private System.DateTime _lastHarvestedTime;

	[HideInInspector]
	public Prinelix.BaseActionUnityEvent Harvested = new Prinelix.BaseActionUnityEvent();

	[SerializeField]
	private Prinelix.InteractiveObject_FOOD _seedPrefab;
	[SerializeField]
	private Transform _seedPosition;

	/// <summary>
	/// Places a seed prefab at _seedPosition and attaches it to a static anchor there; nothing
	/// happens without a seed prefab.
	/// </summary>
	private void CreateSeed()
	{
		if (_seedPrefab == null)
		{
			return;
		}

		var seed = Instantiate(_seedPrefab);
		seed.transform.position = _seedPosition.position;
		seed.transform.rotation = _seedPosition.rotation;

		seed.Attach(new Prinelix.StaticAttachingAnchor(_seedPosition));
	}


	// Start is called before the first frame update
	protected override void Start()
	{
		base.Start();

		SetDifficultyParams();

		// Read after the difficulty scaling; a value of 0 or less turns off polling in Initialize.
		_canRespawn = this.HoursToRespawn > 0f;

		// While a level is loading, seed creation, the default timestamp and Initialize are
		// skipped; Load sets the timestamp and calls Initialize when it runs.
		if (LevelLoader.IsLoading())
			return;

		CreateSeed();
		// Backdating by twice the respawn time makes the plant ripe from the first poll: with 48
		// hours the stamp is 96 hours ago, and 96 > 48.
		_lastHarvestedTime = DateTimeTools.RemoveHours(Prinelix.GameTime.Now, HoursToRespawn * 2);

		Initialize();
	}

	/// <summary>
	/// Multiplies the serialized value in place, so it must run only once per instance; on HARD, 48
	/// hours becomes 72.
	/// </summary>
	private void SetDifficultyParams() {
		if(Options.CustomSettings.Difficulty == GameDifficulty.HARD) {
			this.HoursToRespawn *= 1.5f;
		}
	}

	public override void OnCustomMapLoaded()
	{
		base.OnCustomMapLoaded();

		_lastHarvestedTime = DateTimeTools.RemoveHours(Prinelix.GameTime.Now, HoursToRespawn * 2);
		Initialize();

		CreateSeed();
	}

	private void Initialize()
	{
		if (_canRespawn)
		{
			// The first poll runs at once, then it repeats every OneGameHour seconds.
			InvokeRepeating("PollRespawn", 0.0f, 1f * Prinelix.GameTime.OneGameHour);
		}
		else
		{
			// With respawn off there is no poll, so the stage is set a single time here.
			UpdateStage(true);
		}
	}

	public override void OnDestroy()
	{
		if (_canRespawn)
		{
			// The repeating poll exists only when Initialize started it.
			CancelInvoke("PollRespawn");
		}

		base.OnDestroy();
	}

	private void PollRespawn()
	{
		// Ripe only once strictly more hours than HoursToRespawn have passed since the last
		// harvest.
		bool respawned = Prinelix.GameTime.GetHoursSince(_lastHarvestedTime) > HoursToRespawn;
		UpdateStage(respawned);
	}

	public override void Damage(float damage, Prinelix.IBase damager)
	{
		OnDamaged(damage, damager);

		// Hits on an unripe plant still reach OnDamaged but do not lower health.
		bool respawned = Prinelix.GameTime.GetHoursSince(_lastHarvestedTime) > HoursToRespawn;

		if (respawned)
		{
			var pickupable = damager as Prinelix.IPickupable;
			if(!pickupable.IsNullOrDestroyed()) {
				Prinelix.BaseUtilities.DoPlayerDamageMultipliers_Harvesting(ref damage, pickupable);
			}

			HealthPoints -= damage;

			if (HealthPoints <= 0)
			{
				// Experience is based on the plant's full health, not on the damage of the final
				// hit.
				float originalHealth = OriginalHealthPoints;
				if (!pickupable.IsNullOrDestroyed()) {
					Prinelix.BaseUtilities.DoPlayerDamageExperience_Harvesting(originalHealth, pickupable);
				}

				SpawnHarvest();
			}
		}
	}

	private void SpawnHarvest()
	{
		// Health is reset first so the next ripe cycle starts full.
		HealthPoints = OriginalHealthPoints;

		for (int i = 0; i < _resources.Length; ++i)
		{
			var resource = _resources[i];
			// A SpawnAmount of 0 or 1 still spawns exactly one prefab at HarvestPosition.
			if (resource.SpawnAmount <= 1)
			{
				Instantiate(resource.HarvestPrefab, resource.HarvestPosition.position, resource.HarvestPosition.rotation);
			}
			else
			{
				float distanceFromCenter = 0.5f;
				Vector3 behind = new Vector3(0.0f, 1.0f, 0.0f);
				// Clamp01 of (0,1,0) gives (0,1,0), so minimum is (1,0,1), a horizontal offset
				// that turns around the up axis.
				Vector3 minimum = new Vector3(1 - Mathf.Clamp01(behind.x),
					1 - Mathf.Clamp01(behind.y),
					1 - Mathf.Clamp01(behind.z));

				int i2 = 0;
				for (int iH = 0; iH < resource.SpawnAmount; ++iH)
				{
					// Copies are spread evenly around a ring: with SpawnAmount 4 the angles are 0,
					// 90, 180 and 270 degrees, each about 0.71 units from HarvestPosition after
					// the 0.5 scale, and turned by the plant's rotation.
					float degree = iH * (360f / resource.SpawnAmount) + i2;

					Vector3 t = transform.rotation * (Quaternion.AngleAxis(degree, behind) * minimum * distanceFromCenter);
					Vector3 pos = resource.HarvestPosition.position + t;
					GameObject go = Instantiate(resource.HarvestPrefab, pos, resource.HarvestPosition.rotation);
					// Each copy faces the plant's centre.
					go.transform.forward = (transform.position - pos).normalized;
				}
			}
		}

		transform.CheckForProjectilesInChildren();

		Harvested?.Invoke(this, Prinelix.BaseActionEventData.Empty);

		// The timestamp is set after the event, so the next poll sees the plant as unripe.
		_lastHarvestedTime = Prinelix.GameTime.Now;
		UpdateStage(false);
	}

	private void UpdateStage(bool respawned)
	{
		_fullModel.SetActive(respawned);

		if (_harvestedModel != null)
		{
			_harvestedModel.SetActive(!respawned);
		}

		// Colliders follow the full model, so a harvested plant cannot be hit.
		for (int i = 0; i < colliders.Length; ++i)
		{
			colliders[i].enabled = respawned;
		}
	}

	public override JObject Save()
	{
		JObject jSavables = base.Save();

		JObject jIsPoisoned = JSerializer.Serialize(_lastHarvestedTime);
		// Load reads the timestamp back under the same "StartedTime" key.
		jSavables.AddField("StartedTime", jIsPoisoned);

		return jSavables;
	}

	public override void Load(JObject data)
	{
		base.Load(data);

		JObject jPoisoned = data.GetField("StartedTime");
		// Without a saved field, the timestamp from before loading stays.
		if (jPoisoned)
			_lastHarvestedTime = JSerializer.Deserialize<System.DateTime>(jPoisoned);

		Initialize();
	}

	[System.Serializable]
	public class HarvestResources
	{
		public GameObject HarvestPrefab;
		public Transform HarvestPosition;
		public int SpawnAmount = 1;
	}
}
