/*
 * Territory spawner for one sea creature. It spawns a creature at its own position, keeps the
 * creature active only while the nearest player is within SpawnDistance on the horizontal plane,
 * and can respawn it after a set number of game hours. Initialize wires the hour tick, removes the
 * spawner if it sits in terrain, derives the territory radius and starts a five-second activation
 * poll. Initialize runs from Start for placed objects, and from Load or OnCustomMapLoaded when a
 * level is loading. The respawn counter and spawn distance are saved along with the transform.
 */
using Prinelix;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

public class PiscusManager : SaveablePrefab
{
    [SerializeField]
    private GameObject _piscusCreature;

    private Piscus_Creature _activeCreature;

    private float _territoryRadius;

    [SerializeField]
    private bool _canRespawn;

    [SerializeField]
    private int _respawnHours;

    /// <summary>
    /// Hours counted while no creature exists. A value of 0 also means the first spawn is still
    /// due, which PollSpawn treats as "spawn now".
    /// </summary>
    private int _respawningTimer;

    private float _lastPollTime;

    [SerializeField]
    private float _spawnDistance = 60f;

    public float SpawnDistance
    {
        get
        {
            return _spawnDistance;
        }
        set
        {
            _spawnDistance = value;
        }
    }

    private void Start()
    {
        // Pins the spawner to y = -1, whatever height it was placed at.
        transform.position = new Vector3(transform.position.x, -1f, transform.position.z);
        // During loading, Initialize is left to Load or OnCustomMapLoaded.
        if (LevelLoader.IsLoading(gameObject))
        {
            return;
        }
        Initialize();
    }

    public override void OnCustomMapLoaded()
    {
        base.OnCustomMapLoaded();
        Initialize();
    }

    private void Initialize()
    {
        if (Singleton<GameTime>.Instance != null)
        {
            Singleton<GameTime>.Instance.HourTick += GameTime_HourTick;
        }
        CheckInsideTerrain();
        // The territory sits 15 units inside the activation range. A SpawnDistance of 150 gives a
        // territory of 135 and, in PollSpawn, an engage distance of 67.5.
        _territoryRadius = _spawnDistance - 15f;
        float pollInterval = 5f;
        // Called by name every 5 seconds, starting at once.
        InvokeRepeating("PollActivation_InvokeRepeating", 0f, pollInterval);
        PollSpawn();
    }

    private void OnDestroy()
    {
        if (Singleton<GameTime>.Instance != null)
        {
            Singleton<GameTime>.Instance.HourTick -= GameTime_HourTick;
        }
        // The creature is parented under PiscusInspectionManager, not under this spawner, so it
        // has to be destroyed explicitly along with its manager.
        if (_activeCreature != null)
        {
            Destroy(_activeCreature.gameObject);
        }
    }

    /// <summary>
    /// Counts hours only while the creature is gone (a destroyed Unity object compares equal to
    /// null), and tries a respawn on each of those hours.
    /// </summary>
    private void GameTime_HourTick()
    {
        if (_activeCreature == null)
        {
            _respawningTimer++;
            PollSpawn();
        }
    }

    private void PollActivation_InvokeRepeating()
    {
        // Dead players are included when finding the closest player.
        IPlayer player = FindClosestPlayer(transform.position, true);
        if (player == null)
        {
            return;
        }
        if (_activeCreature != null)
        {
            float distance = Vector3Tools.DistanceOnAxis(transform.position, player.transform.position, Vector3Tools.xz);
            Activate_Creature(distance < _spawnDistance);
        }
    }

    private void PollSpawn()
    {
        IPlayer player = FindClosestPlayer(transform.position, true);
        if (player == null)
        {
            return;
        }
        float distance = Vector3Tools.DistanceOnAxis(transform.position, player.transform.position, Vector3Tools.xz);
        bool playerNearby = distance < _spawnDistance;
        // Spawns when the counter is 0. It also spawns when respawning is enabled, no player is
        // within SpawnDistance, and more than _respawnHours hours have passed. With _respawnHours
        // set to 24, the first eligible tick is the 25th.
        if ((_canRespawn && !playerNearby && _respawningTimer > _respawnHours) || _respawningTimer == 0)
        {
            _respawningTimer = 0;
            GameObject creature = Instantiate(_piscusCreature, transform.position, Quaternion.identity);
            creature.transform.parent = Singleton<PiscusInspectionManager>.Instance.transform;
            _activeCreature = creature.GetComponent<Piscus_Creature>();
            _activeCreature.BiomeSize = _territoryRadius;
            _activeCreature.EngagePlayerDistance = _activeCreature.BiomeSize * 0.5f;
            _activeCreature.Manager = this;
        }
    }

    private void Activate_Creature(bool activate)
    {
        _lastPollTime = 0f;
        // Changes the creature's active state only when it differs, and a reactivated creature
        // restarts in Explore.
        if (_activeCreature.gameObject.activeSelf != activate)
        {
            _activeCreature.gameObject.SetActive(activate);
            if (activate)
            {
                _activeCreature.CurrentState = Piscus_Creature.PiscusBehaviour.Explore;
            }
        }
    }

    private void CheckInsideTerrain()
    {
        // Destroys the spawner when terrain lies within a 2-unit sphere around it, or under a ray
        // that starts 5 units above it and reaches 2 units below.
        if (Physics.CheckSphere(transform.position, 2f, 1 << Layers.TERRAIN) ||
            Physics.Raycast(transform.position + Vector3.up * 5f, -Vector3.up, 7f, 1 << Layers.TERRAIN))
        {
            Debug.Log("Manager :: Piscus Manager Destroyed :: Collision with terrain");
            BravaNia.Destroy<GameObject>(gameObject);
        }
    }

    private IPlayer FindClosestPlayer(Vector3 position, bool includeDeadPlayers)
    {
        return PlayerUtilities.FindClosestPlayer(position, includeDeadPlayers);
    }

    /// <summary>
    /// Saves the transform, the respawn counter and the spawn distance. Load reads the same keys
    /// and then calls Initialize.
    /// </summary>
    public override Prinelix.Serialization.Json.JObject Save()
    {
        Prinelix.Serialization.Json.JObject result = base.Save();
        Prinelix.Serialization.Json.JObject value = JSerializer.Serialize((Component)transform);
        result.AddField("Transform", value);
        result.AddField("respawnCounter", JSerializer.Serialize((object)_respawningTimer));
        result.AddField("spawnDistance", JSerializer.Serialize((object)_spawnDistance));
        return result;
    }

    public override void Load(Prinelix.Serialization.Json.JObject data)
    {
        base.Load(data);
        if (data != null && !data.IsNull())
        {
            Prinelix.Serialization.Json.JObject field = data.GetField("Transform");
            JSerializer.DeserializeInto(field, transform);
            // A non-zero restored counter means the creature was gone when the game was saved.
            // PollSpawn then waits for the respawn rules instead of spawning at once.
            _respawningTimer = data.GetField("respawnCounter").GetValue<int>();
            _spawnDistance = data.GetField("spawnDistance").GetValue<float>();
        }
        Initialize();
    }
}
