/*
 * Represents a saveable module that spawns optional objects at marked transforms, lists its
 * connectors and toggles a ladder. Spawning runs from Start when no level is loading, or from
 * OnCustomMapLoaded. OnCustomMapLoaded also marks the module, so spawned interactive objects get
 * the same callback. Save writes the transform and ladder flag, and Load restores them and then
 * reapplies the ladder.
 */
using System;
using System.Collections.Generic;
using Prinelix;
using Prinelix.Rendering;
using Prinelix.Serialization.Json;
using UnityEngine;

[RequireComponent(typeof(Saveable))]
public class Module : SaveablePrefab
{
  [Serializable]
  public class Spawn
  {
    public string Name;
    public Transform Position;
    public GameObject Obj;
    public float SpawnChance;
  }

  public string[] Tags;

  public GameObject FortLadder;

  private bool _seaLadderAccess;

  [SerializeField] private List<Spawn> _objectSpawn;
  [PREFAB_PROCESSOR_GetComponent] [SerializeField] private LodController _lodController;


  public List<Spawn> ObjectSpawn => _objectSpawn;

  public ModuleConnector[] GetExits()
  {
    return GetComponentsInChildren<ModuleConnector>();
  }


  public void Start()
  {
    // During a level load, Start skips spawning. OnCustomMapLoaded is the other path that calls
    // Initialize.
    if (LevelLoader.IsLoading())
    {
      return;
    }

    Initialize();
  }

  private void Initialize()
  {
    if (_objectSpawn.Count > 0)
    {
      SpawnObjects();
    }
  }

  private bool _customMap;

  public override void OnCustomMapLoaded()
  {
    base.OnCustomMapLoaded();

    _customMap = true;
    Initialize();
  }

  private void SpawnObjects()
  {
    // The random generator is seeded from the module's position.
    System.Random random = Prinelix.Singleton<StrandedWorld>.Instance.GenerateLocalSeed(transform.position, 0);

    foreach (Spawn spawn in _objectSpawn)
    {
      // Integer division gives a whole number from 0 to 99. SpawnChance 25 passes for Next values
      // 0 to 259, which is 26 percent, and SpawnChance 0 still passes 1 percent of the time.
      float chance = random.Next(1000) / 10;
      if (chance <= spawn.SpawnChance)
      {
        GameObject obj = GameObject.Instantiate(spawn.Obj, spawn.Position.position, spawn.Position.rotation);
        obj.transform.position = spawn.Position.position;
        obj.transform.rotation = spawn.Position.rotation;

        InteractiveObject interactive = obj.GetComponent<InteractiveObject>();
        if (interactive)
        {
          // Only interactive objects are moved under the module's parent. Others stay where
          // Instantiate put them.
          interactive.transform.parent = transform.parent;
          interactive.TransformParent = transform.parent;
          if (_customMap)
          {
            interactive.OnCustomMapLoaded();
          }
        }
      }
    }
  }


  public void SetUpSupport(bool seaLadderAccess = false)
  {
    // Without a ladder object the flag is left unchanged, so Save keeps writing its previous
    // value.
    if (FortLadder == null)
    {
      return;
    }

    this._seaLadderAccess = seaLadderAccess;
    FortLadder.SetActive(seaLadderAccess);
  }


  public override JObject Save()
  {
    JObject data = base.Save();
    JObject transform_data = JSerializer.Serialize(transform);
    data.AddField("Transform", transform_data);
    data.AddField("hasLadder", JSerializer.Serialize(_seaLadderAccess));

    return data;
  }

  public override void Load(JObject data)
  {
    base.Load(data);
    if (data != null && !data.IsNull())
    {
      JObject transformData = data.GetField("Transform");

      JSerializer.DeserializeInto(transformData, transform);

      bool hasLadder = data.GetField("hasLadder").GetValue<bool>();
      this._seaLadderAccess = hasLadder;
    }

    // Runs even when data is null, reapplying whatever flag the module already held.
    SetUpSupport(_seaLadderAccess);
  }
}
