using Prinelix;
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Obfuscated;
using Prinelix.Obfuscated.Users;
using Prinelix.Rendering;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using Prinelix.Utilities;
using UnityEngine;
using UnityEngine.Events;

public class Constructing_TRAP_FISH : ConstructionObject
{
	private const float CATCH_INTERVAL_HOURS = 3f;

	[SerializeField]
	private RenderableProxy _proxy = null;

	[SerializeField]
	private GameObject _trapAssembled = null;

	[SerializeField]
	private GameObject _trapDismantled = null;

	private bool _trapSet;

	private System.DateTime _lastCaughtTime;

	private IFishable _currentTrappable;

	[HideInInspector]
    [SerializeField]
    public UnityEvent OnTrapped;

	[HideInInspector, SerializeField]
	public UnityEvent OnSetTrap;

	//player interaction description
	public override string GetInteractionDescription(int playerId, IBase obj)
	{
		if (_trapSet)
		{
			if (HasTrapped)
			{
				return "ITEM_INTERACTION_DESCRIPTION_COLLECT";
			}

			return "ITEM_INTERACTION_DESCRIPTION_DISMANTLE";
		}

		return "ITEM_INTERACTION_DESCRIPTION_SET";
	}

	//check to see if the trap has trapped something
	public bool HasTrapped
	{
		get
		{
			return (_currentTrappable != null);
		}
	}

	protected override void Start()
	{
		base.Start();

		// While a save is loading, Load sets the trap state and starts polling itself, so
		// resetting here would wipe the loaded state and start a second poll.
		if (LevelLoader.IsLoading())
		{
			return;
		}

		DismantleTrap();
		_lastCaughtTime = GameTime.Now;
		Initialize();
	}

	//start invoke
	private void Initialize()
	{
		// Polling runs at most once per game hour, so with a three hour interval a catch lands
		// within about one hour after the interval passes.
		float invokeRepeat = GameTime.OneGameHour * Mathf.Min(1f, CATCH_INTERVAL_HOURS);
		// The method is found by its name string, so renaming Poll_InvokeRepeating silently stops
		// polling; the first poll runs one second after start.
		InvokeRepeating("Poll_InvokeRepeating", 1f, invokeRepeat);
	}

	//reset the actions and invoke
	public override void OnDestroy()
	{
		// Stops the polling started by name before the object goes away.
		this.CancelInvoke("Poll_InvokeRepeating");

        OnTrapped = null;
        OnSetTrap = null;

        base.OnDestroy();
	}

	//activate the trap
	private void SetTrap()
	{
		_trapSet = true;

		_trapAssembled.SetActive(_trapSet);
		_trapDismantled.SetActive(!_trapSet);

		_lastCaughtTime = GameTime.Now;

		DisablePhysics();

		OnSetTrap?.Invoke();
	}

	//take the trap apart and clear anything caught
	private void DismantleTrap()
	{
        _trapSet = false;

        _trapAssembled.SetActive(_trapSet);
        _trapDismantled.SetActive(!_trapSet);

        EnablePhysics();
        ResetTrap();
	}

	//removes the fish proxy after collected
	private void ResetTrap()
	{
		// Assigning null through the instance properties clears the proxy so an emptied trap shows
		// no fish.
		_proxy.MeshFilter.mesh = null;
		_proxy.Renderer.material = null;
		_currentTrappable = null;
	}

	private void Poll_InvokeRepeating()
	{
		if (!_trapSet)
		{
			return;
		}
		// A trap that drifts above the surface or is being dragged keeps its state but catches
		// nothing until it is back in place.
		if (!ValidatePosition())
		{
			return;
		}

        // If we haven't trapped anything for a certain amount of time...
        float hoursSinceLastCheck = GameTime.GetHoursSince(_lastCaughtTime);
		// A fish already in the trap blocks a new catch until it is collected, and the clock only
		// restarts on a catch or a set.
		if (hoursSinceLastCheck > CATCH_INTERVAL_HOURS && !HasTrapped)
		{
			Trap();
		}
	}

	private void Trap()
	{
		FishBase selectedFish = SelectRandomFish();

		if (selectedFish == null)
		{
			return;
		}

		_currentTrappable = selectedFish;
		_lastCaughtTime = GameTime.Now;

		CreateProxy(selectedFish.FishTemplate.Renderable);

		OnTrapped?.Invoke();
	}

	//creates the fish prefab within the trap
	private void CreateProxy(Renderable template)
	{
		// Shared assets are assigned so the fish's own mesh and material are reused rather than
		// copied per trap.
		_proxy.MeshFilter.sharedMesh = template.Mesh;
		_proxy.Renderer.sharedMaterial = template.Material;
	}

	//gets the fish prefab from the scene based on the prefab ID
	private FishBase GetFishPrefab(string prefabID)
	{
		FishSpawner fishSpawner = Object.FindObjectOfType<PlayerDetailSpawnerManager>().Fish_Spawner as FishSpawner;
		FishSpawner fishMidSpawner = Object.FindObjectOfType<PlayerDetailSpawnerManager>().FishMid_Spawner as FishSpawner;

		if (fishSpawner == null || fishMidSpawner == null)
		{
			Debug.LogError("Constructing_Trap_Fish :: Load : Error Finding FishSpawners");
			return null;
		}

		// Go through each of the spawnable fish and find the one with a matching prefab ID.
		foreach (var individualFishData in fishSpawner.CellObjectsSettings)
		{
			var fish = individualFishData.Prefab.FishingData.FishPrefab;
			if (fish == null)
			{
				continue;
			}

			if (string.Equals(fish.PrefabId, prefabID))
			{
				return individualFishData.Prefab;
			}
		}
		foreach (var individualFishData in fishMidSpawner.CellObjectsSettings)
		{
			var fish = individualFishData.Prefab.FishingData.FishPrefab;
			if (fish == null)
			{
				continue;
			}

			if (string.Equals(fish.PrefabId, prefabID))
			{
				return individualFishData.Prefab;
			}
		}
		return null;
	}

	//randomly selects a fish from a list based on the chance applied in the array
	private FishBase SelectRandomFish()
	{
		FishSpawner fishSpawner = Object.FindObjectOfType<PlayerDetailSpawnerManager>().Fish_Spawner as FishSpawner;
		FishSpawner fishMidSpawner = Object.FindObjectOfType<PlayerDetailSpawnerManager>().FishMid_Spawner as FishSpawner;

		if (fishSpawner == null || fishMidSpawner == null)
		{
			Debug.LogError("Constructing_Trap_Fish :: Load : Error Finding FishSpawners");
			return null;
		}

		var fishTemplates = fishSpawner.CellObjectsSettings;

		//Sum the weights of every fish that lives at this height
		int total = 0;
		foreach (var individualFishData in fishSpawner.CellObjectsSettings)
		{
			if (individualFishData.Prefab.FishingData.FishPrefab != null)
			{
				if (transform.position.y > individualFishData.MinimumWorldHeight) //checks for correct y position
				{
					if (transform.position.y < individualFishData.MaximumWorldHeight)
					{
						total += individualFishData.MaximumInstances;
					}
				}
			}
		}
		foreach (var individualFishData in fishMidSpawner.CellObjectsSettings)
		{
			if (individualFishData.Prefab.FishingData.FishPrefab != null)
			{
				if (transform.position.y > individualFishData.MinimumWorldHeight) //checks for correct y position
				{
					if (transform.position.y < individualFishData.MaximumWorldHeight)
					{
						total += individualFishData.MaximumInstances;
					}
				}
			}
		}

		// Get a random value that'll decide which of the possible objects we spawn.
		float random = Random.value;
		// For example, with weights 3 and 1 the total is 4; a roll of 0.6 gives 2.4, which falls
		// within the first fish's 3, so it has a three in four chance.
		float randomValue = random * total;

		//Give the Player Rare fish based on the random value
		foreach (var individualFishData in fishSpawner.CellObjectsSettings)
		{
			if (individualFishData.Prefab.FishingData.FishPrefab != null)
			{
				if (transform.position.y > individualFishData.MinimumWorldHeight) //checks for correct y position
				{
					if (transform.position.y < individualFishData.MaximumWorldHeight)
					{
						// The walk must skip exactly the fish the summing loops skipped, or the
						// weights no longer line up with the roll.
						if (randomValue <= individualFishData.MaximumInstances)
						{

							return individualFishData.Prefab;
						}
						else
						{

							randomValue -= individualFishData.MaximumInstances;
						}
					}
				}
			}
		}
		foreach (var individualFishData in fishMidSpawner.CellObjectsSettings)
		{
			if (individualFishData.Prefab.FishingData.FishPrefab != null)
			{
				if (transform.position.y > individualFishData.MinimumWorldHeight) //checks for correct y position
				{
					if (transform.position.y < individualFishData.MaximumWorldHeight)
					{
						if (randomValue <= individualFishData.MaximumInstances)
						{
							return individualFishData.Prefab;
						}
						else
						{
							randomValue -= individualFishData.MaximumInstances;
						}
					}
				}
			}
		}
		// Reached when no fish lives at this depth, since the total is zero and every filter
		// rejects, so Trap leaves the trap empty.
		return null;
	}

	//IInteractable (2)
	public override bool Interact(IPlayer player)
	{
		if (InteractTrap(player)) return true;
		return false;
	}

	//IInteractable (3)
	public override bool InteractWithObject(IPlayer player, IBase obj)
	{
		return Interact(player);
	}

	//performs the action of either dismantling the trap or collecting the trapped item or activating the trap
	private bool InteractTrap(IPlayer player)
	{
		if (_trapSet) //dismantle the trap
		{
			if (HasTrapped) //get the fish
			{
				// A fresh copy is made from the stored fish's prefab, so collecting never hands
				// over the shared prefab itself.
				Interactive_FISH pheasantClone = Object.Instantiate(_currentTrappable.FishingData.FishPrefab);

				if (player.Holder.Storage.CanPush(pheasantClone))
				{
					player.Holder.Storage.Push(pheasantClone);
				}
				else
				{
					// When the player's storage is full the fish is left at the player's position
					// rather than lost.
					pheasantClone.transform.position = player.transform.position;
				}

				// Notification
				LocalizedNotification caughtNotification = new LocalizedNotification(new Notification());
				caughtNotification.Priority = NotificationPriority.Low;
				caughtNotification.Duration = 4f;
				caughtNotification.PlayerId = player.Id;
				caughtNotification.MessageText.SetTerm("TRAP_FISH_NTF_CAUGHT_FISH_DESC");
				caughtNotification.MessageText.SetArgs(new string[] { pheasantClone.DisplayName });
				caughtNotification.Raise();

				EventManager.RaiseEvent(new ExperienceEvent(player.Id, PlayerSkills.Skills.HUNTING, PlayerSkills.ExpSource.SMALL_KILL));
				EventManager.RaiseEvent(new AddStatsEvent(player.Id, new Stats
				{
					AnimalsTrapped = 1
				}));

                // Collecting only empties the trap; it stays set and keeps catching.
                ResetTrap();
				return true;
			}

			// A set trap with nothing in it is taken apart on interaction and returns to physics.
			DismantleTrap();
			return true;
		}

		if (ValidatePosition())
		{
			SetTrap(); 
			return true;
		}
		LocalizedNotification cantSetNotification = new LocalizedNotification(new Notification());
		cantSetNotification.Priority = NotificationPriority.Low;
		cantSetNotification.Duration = 4f;
		cantSetNotification.PlayerId = player.Id;
		cantSetNotification.MessageText.SetTerm("TRAP_FISH_NTF_CANT_SET_HERE_DESC");
		cantSetNotification.Raise();
		return false;
	}

	//checks to see if the object is in the correct y position and is not being dragged to prevent exploits
	private bool ValidatePosition()
	{
		// Only below a world height of zero, and nearly still at under 0.5 speed, may the trap be
		// set or catch.
		if (transform.position.y < 0)
		{
			if (rigidbody.velocity.magnitude < 0.5f && !base.IsDragging)
			{
				return true;
			}
		}
		return false;
	}

	//save function
	public override JObject Save()
	{
		JObject obj = base.Save();
		obj.AddField("TrapSet", JSerializer.Serialize(_trapSet));
		obj.AddField("LastCaughtTime", JSerializer.Serialize(_lastCaughtTime));

		if (_currentTrappable != null)
		{
			// Only the prefab id is saved; the fish is looked up again on load, and dropped if no
			// spawner still lists it.
			obj.AddField("TrappableID", _currentTrappable.FishingData.FishPrefab.PrefabId);
		}

		return obj;
	}

	//load function
	public override void Load(JObject data)
	{
		base.Load(data);

		// A save without TrapSet loads as a dismantled trap.
		JObject trapSetData = data.GetField("TrapSet");
        if (trapSetData != null)
		{
			bool trapSet = trapSetData.GetValue<bool>();
			if (trapSet)
			{
				SetTrap();
			}
			else
			{
				DismantleTrap();
			}
		}
		else
		{
			DismantleTrap();
		}

		// The catch clock is restored after the trap state, because SetTrap restarts it.
		JObject lastCaughtTime = data.GetField("LastCaughtTime");
		if (lastCaughtTime)
		{
            System.DateTime deserialized = JSerializer.Deserialize<System.DateTime>(lastCaughtTime);
            _lastCaughtTime = deserialized;
		}

		// The caught fish is restored after the trap state, because DismantleTrap would clear it.
		JObject trappableData = data.GetField("TrappableID");
		if (trappableData != null)
		{
			string trappableID = trappableData.GetValue<string>();
			FishBase prefab = GetFishPrefab(trappableID);

			if (prefab != null)
			{
				_currentTrappable = prefab;
				CreateProxy(prefab.FishTemplate.Renderable);
			}
		}

		// Polling starts here rather than in Start for traps that come from a save.
		Initialize();
	}

}
