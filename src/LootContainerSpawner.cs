/*
 * Spawns loot containers at configured points when the level starts or a custom map loads, and
 * reports the site as scavenged once every spawned storage container has been interacted with.
 * SpawnContainers fills each spawn point with at most one prefab, chosen by rolls from a seed that
 * GenerateLocalSeed builds from the spawner's position. Each spawned storage container's reference
 * id goes into _containerIds. Its PickedUp, BeginDragged and Opened events feed CheckScavenged,
 * which removes ids until the list is empty and then raises a single stats or shelter event. Save
 * and Load persist the transform, both flags and the remaining ids, and Load rewires the listed
 * containers in a deferred step.
 */
using System;
using System.Collections.Generic;
using Prinelix;
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Obfuscated.Users;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

public class LootContainerSpawner : SaveablePrefab {
    #region Editor code
    [HideInInspector]
    public bool debugGizmos;    // DO NOT REMOVE
    #endregion

    /// <summary>
    /// Optional marker that Initialize moves to this spawner's x and z at a fixed height of 0.2,
    /// ignoring the spawner's own y.
    /// </summary>
    [SerializeField]
    Transform _shipwreckMarker;
    /// <summary>
    /// Spawn points set in the inspector; SpawnContainers may append one extra point for a Wollie,
    /// so the list can grow at runtime.
    /// </summary>
    [SerializeField]
    List<Spawn> _containerSpawn;
    /// <summary>
    /// Chooses which event CheckScavenged raises: a ShipsScavenged stat of 1 when true, a
    /// ScavengedShelterEvent when false.
    /// </summary>
    [SerializeField]
    bool IsOnShipwreck = true;
    /// <summary>
    /// Set after SpawnContainers has run, or restored by Load; it blocks a second spawn and gates
    /// CheckScavenged.
    /// </summary>
    private bool _containersGenerated;
    /// <summary>
    /// Set when the last tracked container is touched, so the scavenge event is raised once;
    /// persisted by Save.
    /// </summary>
    private bool _scavenged;

    /// <summary>
    /// True after OnCustomMapLoaded; containers spawned afterwards get OnCustomMapLoaded passed on
    /// to them.
    /// </summary>
    private bool _customMap;

    /// <summary>
    /// Reference ids of spawned storage containers not yet opened, picked up or dragged;
    /// CheckScavenged removes them one by one.
    /// </summary>
    List<string> _containerIds = new List<string>();
    public List<Spawn> containerSpawn { get { return _containerSpawn; } }

    void Start () {
        debugGizmos = false;
        // While LevelLoader reports this object as loading, Start does nothing; Load ends by
        // calling Initialize itself.
        if (LevelLoader.IsLoading(gameObject))
        {
            return;
        }
		Initialize ();
	}

    public override void OnCustomMapLoaded()
    {
        base.OnCustomMapLoaded();
        // Set before Initialize so that containers spawned in that call also receive
        // OnCustomMapLoaded.
        _customMap = true;
        Initialize();
    }

    void Initialize() {
        SpawnContainers();
        if (_shipwreckMarker != null) {
            _shipwreckMarker.transform.position = new Vector3(transform.position.x, 0.2f, transform.position.z);
        }
    }

    void SpawnContainers() {
        // Initialize can be reached from Start, OnCustomMapLoaded and Load; this guard limits
        // spawning to one pass, and after Load restores true nothing is respawned.
        if(_containersGenerated) return;

        // A Wollie point is added only when a WollieSpawner sits on the same object and the zone
        // has both a shelter and a Wollie; its single container has rarity 100, so it wins every
        // roll.
        WollieSpawner wollieSpawner = gameObject.GetComponent<WollieSpawner>();
        if (wollieSpawner != null) {
            Zone myZone = StrandedWorld.GetZone(transform.position);
            if (myZone != null) {
                if (myZone.HasShelter && myZone.HasWollie) {
                    _containerSpawn.Add(new Spawn {
                        position = wollieSpawner.WolliePosition,
                        containers = new Container[] {
                            new Container {
                                prefab = Singleton<StrandedWorld>.Instance.ProceduralObjectsManager.WolliePrefab,
                                rarity = 100f
                            }
                        }
                    });
                }
            }
            else {
                Debug.LogWarning("LootContainerSpawner :: Error finding zone for Wollie Spawner!");
            }
        }

        System.Random seed = Singleton<StrandedWorld>.Instance.GenerateLocalSeed(transform.position, 0);
        foreach(Spawn spawn in containerSpawn) {
            // Next(1000) / 10 is integer division done before the float conversion, so the roll is
            // a whole number from 0 to 99; for example 537 gives 53.
            float randPercentage = seed.Next(1000) / 10;
            // Rarities act as cumulative ranges: with rarities 30 and 50, a roll of 53 fails the
            // first test (53 <= 30) and passes the second (53 <= 80), so the second prefab spawns;
            // if all rarities sum below the roll, the point stays empty.
            float sumPercentage = 0.0f;
            foreach(Container container in spawn.containers) {
                // Once a prefab has been placed, occupied blocks the remaining containers of this
                // point while sumPercentage keeps accumulating.
                if(randPercentage <= sumPercentage + container.rarity && !spawn.occupied) {
                    GameObject itemSpawned = Instantiate(container.prefab, spawn.position.position, spawn.position.rotation) as GameObject;
                    itemSpawned.transform.position = spawn.position.position;
                    itemSpawned.transform.rotation = spawn.position.rotation;

                    InteractiveObject obj = itemSpawned.GetComponent<InteractiveObject>();
                    if (obj != null) {
                        // Parented beside the spawner, under the spawner's own parent, with
                        // TransformParent set to the same transform.
                        obj.transform.parent = this.transform.parent;
                        obj.TransformParent = this.transform.parent;

                        if (_customMap) {
                            obj.OnCustomMapLoaded();
                        }

                        Interactive_STORAGE storage = obj as Interactive_STORAGE;
                        if (storage != null) {
                            // All three interactions lead to CheckScavenged with this container's
                            // reference id.
                            storage.PickedUp += Storage_PickedUp;
                            storage.BeginDragged += Storage_BeginDragged;
                            storage.Opened += Storage_Opened;
                            _containerIds.Add(storage.ReferenceId);
                        }
                    }

                    // Set even when the prefab has no InteractiveObject, so such a point counts as
                    // filled but is never tracked in _containerIds.
                    spawn.occupied = true;
                }

                sumPercentage += container.rarity;
            }
        }

        _containersGenerated = true;
    }

    void Storage_Opened(Interactive_STORAGE sender) {
        CheckScavenged(sender.ReferenceId);
    }

    void Storage_PickedUp(IPickupable sender) {
        CheckScavenged(sender.ReferenceId);
    }

    void Storage_BeginDragged(IDraggable sender) {
        // The drag counts only when IsNullOrDestroyed reports the ISaveablePrefab view of the
        // sender as live.
        ISaveablePrefab saveable = sender as ISaveablePrefab;
        if (!saveable.IsNullOrDestroyed()) {
            CheckScavenged(saveable.ReferenceId);
        }
    }

    void CheckScavenged(string refId) {
        // Ignores events that arrive before spawning has finished or after the scavenge event has
        // already fired.
        if (!_containersGenerated || _scavenged)
            return;

        // Ids missing from the list, such as a container already counted, are ignored, so opening
        // one container twice counts it once.
        int containerIdx = _containerIds.FindIndex(id => id.Equals(refId));

        if (containerIdx != -1) {
            _containerIds.RemoveAt(containerIdx);
            // Three tracked containers need three distinct interactions, and only the third
            // empties the list; a site that tracked no storage containers never gets here, because
            // this check follows a removal.
            if (_containerIds.Count == 0) {
                if (IsOnShipwreck) {
                    EventManager.RaiseEvent(new AddStatsEvent(0, new Stats {ShipsScavenged = 1}));
                } else {
                    EventManager.RaiseEvent(new ScavengedShelterEvent());
                }
                _scavenged = true;
            }
        }
    }

    /// <summary>
    /// Keys are Transform, containersGenerated, Scavenged and ContainerIDs; the ids are stored in
    /// list order under field names [0]Id, [1]Id and so on, and Load reads them back by child
    /// index, not by name.
    /// </summary>
    public override JObject Save () {
        JObject jObject = base.Save();

        JObject transformJObject = JSerializer.Serialize(transform);
        jObject.AddField("Transform", transformJObject);
        jObject.AddField("containersGenerated", JSerializer.Serialize(_containersGenerated));
        jObject.AddField("Scavenged", JSerializer.Serialize(_scavenged));

        JObject containerIdsJObject = new JObject();
        for (int i = 0; i < _containerIds.Count; i++) {
            containerIdsJObject.AddField(string.Format("[{0}]Id", i), JSerializer.Serialize(_containerIds[i]));
        }
        jObject.AddField("ContainerIDs", containerIdsJObject);

        return jObject;
    }

    public override void Load (JObject data) {
        base.Load(data);

        // With null or JSON-null data nothing is restored, but Initialize still runs below and
        // spawns afresh.
        if (data != null && !data.IsNull()) {
            JObject transformJObject = data.GetField("Transform");
            JSerializer.DeserializeInto(transformJObject, transform);

            // A required key; Scavenged and ContainerIDs are optional and keep their current
            // values when absent.
            bool containersGenerated = data.GetField("containersGenerated").GetValue<bool>();
            // Restoring true makes the Initialize call below skip spawning, so saved containers
            // are not duplicated.
            _containersGenerated = containersGenerated;

            JObject scavengedField = data.GetField("Scavenged");
            if (scavengedField != null) {
                _scavenged = scavengedField.GetValue<bool>();
            }

            JObject containerIdsJObject = data.GetField("ContainerIDs");
            if (containerIdsJObject != null && containerIdsJObject.Children != null) {
                // Deferred: the containers are saved after their spawner, so their ids are restored
                // only once every object of the zone has loaded.
                LevelLoader.CurrentLoader.DeferredLoading.Add(() => {
                for (int i = 0; i < containerIdsJObject.Children.Count; i++) {
                    string containerId = containerIdsJObject.Children[i].GetValue<string>();
                    if (!string.IsNullOrEmpty(containerId)) {
                        // Ids whose container is not found among the loading zones are dropped, so
                        // the site can be scavenged without them.
                        Interactive_STORAGE container = LevelLoader.Instance.LoadingZones.FindObject<Interactive_STORAGE>(containerId);
                        if (container != null) {
                            container.PickedUp += Storage_PickedUp;
                            container.BeginDragged += Storage_BeginDragged;
                            container.Opened += Storage_Opened;
                            _containerIds.Add(containerId);
                        }
                    }
                }
                });
            }
        }

        // Runs while the saved ids are still only queued, so spawning happens here only when the
        // save recorded that containers were not yet generated.
        Initialize();
    }

    [Serializable]
    public class Spawn {
        public string Name;
        public Transform position;
        public Container[] containers;
        [HideInInspector]
        public bool occupied = false;
    }

    [Serializable]
    public class Container {
        [HideInInspector]
        public string Name;
        public GameObject prefab;
        public float rarity = 0;
    }
}
