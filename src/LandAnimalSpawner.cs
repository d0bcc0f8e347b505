/*
 * Spawns one land creature from a prefab at this object's position and, when respawning is
 * enabled, replaces it after it is gone. Initialize hooks the hourly GameTime tick and polls once.
 * Each hour with no live creature, the respawn counter rises and PollSpawn checks the wildlife
 * setting, the nearest player's horizontal distance, the counter and nearby constructions before
 * instantiating. Save stores the transform, the counter, the save time and the creature's
 * reference id. Load restores them, adds the hours passed since the save to a running counter, and
 * relinks the saved creature in a deferred step before calling Initialize.
 */
using Prinelix;
using System;
using Prinelix.Crafting;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

public class LandAnimalSpawner : SaveablePrefab
{
    [SerializeField] private GameObject _landCreature;
    private LandAnimal _activeCreature;

    [SerializeField]
    private bool _canRespawn;
    [SerializeField]
    private bool _ignoreRemovedWildLifeSetting;
    private bool _removedWildlifeSetting;
    [SerializeField]
    private int _respawnHours;
    /// <summary>
    /// -1 means nothing has spawned yet, and a poll that sees -1 (as the one from Initialize can)
    /// spawns regardless of player distance or _canRespawn; a spawn sets it to 0, and each hour
    /// without a live creature adds 1 before polling.
    /// </summary>
    private int _respawningTimer = -1;
    private DateTime _lastPollTime;

    private void Start()
    {
        // While a level is loading, Initialize is left to Load or OnCustomMapLoaded, which both
        // call it.
        if (LevelLoader.IsLoading())
            return;
        Initialize();
    }

    public override void OnCustomMapLoaded()
    {
        base.OnCustomMapLoaded();
        Initialize();
    }

    private void Initialize()
    {
        if (GameTime.Instance != null)
        {
            // Initialize can run more than once (Start, custom map, deferred load), so the handler
            // is removed first and stays attached only once.
            GameTime.Instance.HourTick -= GameTime_HourTick;
            GameTime.Instance.HourTick += GameTime_HourTick;
        }

        if (_activeCreature.IsNullOrDestroyed())
        {
            PollSpawn();
        }
    }

    private void SetDifficultyParams()
    {
        _removedWildlifeSetting = Options.CustomSettings.Wildlife == GameWildlife.REMOVED;
    }

    private void OnDestroy()
    {
        if (GameTime.Instance != null)
        {
            GameTime.Instance.HourTick -= GameTime_HourTick;
        }
    }

    private void GameTime_HourTick()
    {
        // Hours only count while the creature is missing, so a living creature holds the counter
        // at 0 from its spawn.
        if (_activeCreature.IsNullOrDestroyed())
        {
            _respawningTimer++;
            PollSpawn();
        }
    }

    private void PollSpawn()
    {
        // The wildlife option is reread on every poll, so a change to it takes effect at the next
        // hour tick.
        SetDifficultyParams();

        if (_removedWildlifeSetting && !_ignoreRemovedWildLifeSetting)
            return;

        // Dead players count here; with no player at all nothing spawns, while the hourly counter
        // keeps rising.
        var closestPlayer = FindClosestPlayer(transform.position, true);

        if (closestPlayer == null)
            return;

        float distance = Vector3Tools.DistanceOnAxis(transform.position, closestPlayer.transform.position, Vector3Tools.xz);
        bool withinDistance = distance < 20f;

        // Example with _respawnHours 3: after the creature is gone the ticks take the counter to
        // 1, 2, 3, 4, and only at 4 can it respawn, and then only if the nearest player is at
        // least 20 units away on the xz plane.
        if ((_canRespawn && !withinDistance && _respawningTimer > _respawnHours) || _respawningTimer == -1)
        {
            // A blocked spawn returns before the counter reset, so the counter keeps its value and
            // keeps rising with later ticks.
            if (SpawnerInsideStructure())
                return;

            _respawningTimer = 0;

            GameObject creatureGO = Instantiate(_landCreature, transform.position, Quaternion.identity);
            _activeCreature = creatureGO.GetComponent<LandAnimal>();
        }
    }

    private bool SpawnerInsideStructure()
    {
        // Any construction collider within 1.5 units of the spawner, on either construction layer,
        // blocks the spawn.
        var constructingColliders = PrinelixPhysics.GetComponentsInSphere<Constructing>(transform.position, 1.5f, 1 << Layers.CONSTRUCTIONS | 1 << Layers.CONSTRUCTIONS_SMALL);

        if (constructingColliders.Count > 0)
        {
            return true;
        }

        return false;
    }

    private IPlayer FindClosestPlayer(Vector3 position, bool includeDeadPlayers)
    {
        IPlayer player = PlayerUtilities.FindClosestPlayer(position, includeDeadPlayers);
        return player;
    }

    public override JObject Save()
    {
        var json = base.Save();

        //save this game objects transform
        json.AddField("Transform", JSerializer.Serialize(transform));

        //save the counter
        json.AddField("respawnCounter", JSerializer.Serialize(_respawningTimer));

        //save the real time of the last poll version and try to compute the change when reloading
        _lastPollTime = GameTime.Now;
        json.AddField("lastPollTime", JSerializer.Serialize(_lastPollTime));

        //save the reference id of the land animal associated with the spawner
        if (!_activeCreature.IsNullOrDestroyed())
        {
            var interactiveObj = _activeCreature.GetComponent<InteractiveObject>();

            if(!interactiveObj.IsNullOrDestroyed())
            {
                // Only the reference id is stored; Load finds the object again by this id.
                json.AddField("ActiveAnimal", interactiveObj.ReferenceId);
            }
        }

        return json;
    }


    public override void Load(JObject data)
    {
        base.Load(data);

        if (data != null && !data.IsNull())
        {
            var transformData = data.GetField("Transform");
            JSerializer.DeserializeInto(transformData, transform);
            
            var counter = data.GetField("respawnCounter").GetValue<int>();
            _respawningTimer = counter;

            //check if last 'reset time' was saved
            var lastResetTimeData = data.GetField("lastPollTime");

            if(lastResetTimeData != null)
            {
                _lastPollTime = JSerializer.Deserialize<DateTime>(lastResetTimeData);

                int hoursElapsed = (int)GameTime.GetHoursSince(_lastPollTime);

                // Elapsed hours are added only to a positive counter, so 0 (creature just spawned)
                // and -1 (never spawned) are kept as they are. Example: counter 2 is saved and
                // GetHoursSince returns 5, so it loads as 7.
                if(_respawningTimer > 0)
                {
                    Debug.Log(hoursElapsed);
                    _respawningTimer += hoursElapsed;
                }
            }
            
            var activeAnimalData = data.GetField("ActiveAnimal");

            if(activeAnimalData != null)
            {
                // The creature is looked up by reference id among the loading zones in an action
                // queued on the current loader's deferred list; if found it becomes
                // _activeCreature, and the Initialize that follows then spawns only if it was not
                // found.
                LevelLoader.CurrentLoader.DeferredLoading.Add(() =>
                {
                    var assetId = activeAnimalData.GetValue<string>();

                    var obj = ZoneUtilities.FindObject<InteractiveObject>(LevelLoader.Instance.LoadingZones, assetId);

                    if(!obj.IsNullOrDestroyed())
                    {
                        var creature = obj.GetComponent<LandAnimal>();

                        if(!creature.IsNullOrDestroyed())
                        {
                            _activeCreature = creature;
                        }
                    }

                    Initialize();
                });

                // Skips the direct Initialize below; the deferred action calls Initialize
                // whether or not the saved creature is found.
                return;
            }

        }

        // Reached when there is no save data or no saved creature id.
        Initialize();
    }
}
