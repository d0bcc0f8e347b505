/*
 * Holds the state of one terrain zone and manages the lightweight impostors that stand in for its
 * objects, while ZoneEvents updates zone statistics from global gameplay events. Objects reported
 * through OnObjectGenerated are collected so that CreateImpostors can place impostors for them,
 * and LoadImpostors rebuilds impostors from saved JSON object data instead. Both creation paths
 * add to the same active list and set the billboarding flag, which blocks a second pass until
 * ReleaseImpostors hands everything back to ImpostorManager. ZoneEvents maps a campfire or crop
 * event's position to its zone through StrandedWorld and increments that zone's attribute
 * counters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ceto;

using Prinelix;
using Prinelix.Events;
using Prinelix.Rendering;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Terrain;
using Prinelix.Utilities;

/// <summary>
/// The main class for holding zone data.
/// </summary>

public class Zone : MonoBehaviour
{
  /// <summary>
  /// The type of biome in this zone - all zones have one
  /// </summary>

  public enum BiomeType
  {
    RANDOM         ,
    DEEP_SEA       ,
    MEDIUM         ,
    SHALLOW        ,
    ISLAND         ,
    ISLAND_SMALL   ,
    ISLAND_ROCK    ,
    MISSION
  };
  
  /// <summary>
  /// Must be assigned in the inspector, because Awake dereferences it right away.
  /// </summary>
  [SerializeField]
  private Terrain _terrain;
  public Terrain Terrain { get { return _terrain; } }
    
  public Transform SaveContainer;

  [SerializeField]
  private BiomeType _biome;
  public BiomeType Biome
  {
    get { return _biome; }
    set { _biome = value; }
  }

  /// <summary>
  /// The seed used to generate this zone
  /// </summary>

  public int Seed { get; set; }

  /// <summary>
  /// Whether this zone is currently being loaded
  /// </summary>

  public bool Loading { get; set; }

  /// <summary>
  /// Whether this zone has been fully loaded
  /// </summary>
  
  public bool Loaded { get; set; }

  /// <summary>
  /// Whether this is in the Map Editor
  /// </summary>

  public bool IsMapEditor { get; set; }
  
  public bool HasObjectsForBillboard { get; set; }

  /// <summary>
  /// Whether this zone has been discovered
  /// </summary>

  public bool Discovered { get; set; }

  /// <summary>
  /// Whether this zone has a shelter
  /// </summary>

  public bool HasShelter { get; set; }
  
  /// <summary>
  /// What type of shelter does this zone have
  /// </summary>

  public int ShelterType { get; set; }

  public bool HasWollie { get; set; }

  /// <summary>
  /// Whether this zone has been visited
  /// </summary>

  public bool HasVisited { get; set; }

  /// <summary>
  /// The name of this zone
  /// </summary>

  public string ZoneName;

  /// <summary>
  /// The identifier of this zone
  /// </summary>

  public string Id;

  /// <summary>
  /// The version of this zone
  /// </summary>

  public int Version;
  
  /// <summary>
  /// Whether this is the starting island
  /// </summary>

  public bool IsStartingIsland;

  /// <summary>
  /// Important stat recording data for this zone
  /// </summary>

  public ZoneAttributes Attributes = new ZoneAttributes();
  
  /// <summary>
  /// Captured once in Awake, so later moves of the transform are not reflected here. LoadImpostors
  /// uses it as the origin for saved zone-local positions.
  /// </summary>
  private Vector3 _worldPosition;

  /// <summary>
  /// The world space position of this zone
  /// </summary>

  public Vector3 WorldPosition { get { return _worldPosition; } }

  /// <summary>
  /// Replaced wholesale by each GenerateGridData call.
  /// </summary>
  private GenerationPoints[,] _generationPoints;

  /// <summary>
  /// The most recently generated grid of generation data for this zone
  /// </summary>

  public GenerationPoints[,] GenerationPoints { get { return _generationPoints; } }
  
  /// <summary>
  /// Only OnObjectGenerated adds entries, and this class never removes them, so repeated generation
  /// keeps appending.
  /// </summary>
  private readonly List<GeneratedObject> _generatedObjects = new List<GeneratedObject>();

  /// <summary>
  /// Collection of generated objects created in this zone
  /// </summary>

  public ICollection<GeneratedObject> GeneratedObjects { get { return _generatedObjects; } }
  
  /// <summary>
  /// Impostors this zone obtained from ImpostorManager. FindImpostor searches them, and
  /// ReleaseImpostors returns all of them.
  /// </summary>
  private readonly List<ImpostorBase> _activeImposters = new List<ImpostorBase>();
  
  public AddWaveOverlay WaveOverlay { get; set; }
  
  /// <summary>
  /// Set true by CreateImpostors or LoadImpostors even when they create nothing. Only
  /// ReleaseImpostors clears it.
  /// </summary>
  private bool _billboarding;
  public bool Billboarding { get { return _billboarding; } }
  
  void Awake()
  {
    _terrain.detailObjectDistance = 70;
    _terrain.heightmapPixelError  = 45;

    _worldPosition                = transform.position;

    // The zone starts inactive until other code activates it.
    gameObject.SetActive(false);
  }
  
  public void GenerateGridData()
  {
		_generationPoints = ZoneObjectGenerator.GenerateGridData(this, Seed);
  }

  public void Enter()
  {
    // Entering restores the finer terrain pixel error that Awake set. Exit raises it to 75, which
    // draws coarser terrain while the zone is not occupied.
    Terrain.heightmapPixelError = 45;

    // No overlay may be attached, so the null check is needed.
    if (WaveOverlay != null)
    {
      WaveOverlay.enabled = true;
    }
  }

  public void Exit()
  {
    Terrain.heightmapPixelError = 75;

    if (WaveOverlay != null)
    {
      WaveOverlay.enabled = false;
    }
  }

  public void OnObjectGenerated(GeneratedObject objectData)
  {
    _generatedObjects.Add(objectData);
  }

  public void OnObjectCreated(GameObject instance)
  {
  }

  public void OnObjectLoaded(GameObject instance)
  {
  }
  
  /// <summary>
  /// Matches by hashing the instance's current world position. This is the same hash stored in
  /// ParentInstanceId when an impostor is placed, so a match needs the instance to sit where the
  /// impostor was put. Returns null when nothing matches.
  /// </summary>
  public ImpostorBase FindImpostor(GameObject instance)
  {
    var parentInstanceId = instance.transform.position.Hash();
    
    ImpostorBase impostor;
    TryGetImpostor(parentInstanceId, out impostor);
    return impostor;
  }

  public void CreateImpostors()
  {
    if(_billboarding)
      return;
    
    // The step is 1 until i exceeds MIN_BILLBOARD_DENSITY, after which it becomes
    // BILLBOARD_DENSITY_STEP. For example, with a minimum of 2 and a step of 3, the indices
    // visited are 0, 1, 2, 3, 6, 9 and so on, thinning impostors on crowded zones.
    for(var i = 0; i < _generatedObjects.Count; i += i > ImpostorManager.MIN_BILLBOARD_DENSITY ? ImpostorManager.BILLBOARD_DENSITY_STEP : 1)
    {
      var obj = _generatedObjects[i];

      var parent = obj.ImpostorParentPrefab;
      // Objects without a live impostor parent, or whose parent lacks the Terrain scope, are
      // skipped.
      if (!BravaNia.IsNullOrDestroyed(parent))
      {
        if (parent.Scope.HasFlag(ImposterScope.Terrain))
        {
          var impostor = CreateImpostor(parent.Id, obj.Position, obj.Rotation);
          if (impostor != null)
          {
            impostor.SetRenderables(parent.Renderables);
          }
        }
      }
    }

    _billboarding = true;
  }
  
  public void LoadImpostors(JObject zoneObjectData)
  {
    if(_billboarding)
      return;
    
    // Uses the same thinning step as CreateImpostors, applied to the saved child entries.
    for (var i = 0; i < zoneObjectData.Children.Count; i += i > ImpostorManager.MIN_BILLBOARD_DENSITY ? ImpostorManager.BILLBOARD_DENSITY_STEP : 1)
    {
      var child = zoneObjectData.Children[i];
      var prefabField = child.GetField("prefab");
      // Entries without a "prefab" field are skipped. An unknown prefab hash produces a null
      // parent, which is also skipped.
      if (prefabField != null)
      {
        var prefabHash = prefabField.GetValue<string>();
		  var prefab = Prefabs.GetPrefab(prefabHash);
        var parent = ReferenceEquals(prefab, null) ? null : prefab.GetInterface<IImpostorParent>();
        if (!BravaNia.IsNullOrDestroyed(parent))
        {
          if (parent.Scope.HasFlag(ImposterScope.Terrain))
          {
            // Get parent position and apply offset 
            var impostor = CreateImpostor(parent.Id);
            if (impostor != null)
            {
              // Resolve transform
              var transformField = child.GetField("Transform");
              // The Transform field and its three sub-fields are read without null checks. Without
              // a Parent entry, they are used as they are.
              var localPosition = JSerializer.Deserialize<Vector3>(transformField.GetField("localPosition"));
              var localRotation = JSerializer.Deserialize<Quaternion>(transformField.GetField("localRotation"));
              var localScale    = JSerializer.Deserialize<Vector3>(transformField.GetField("localScale"));
              
              Vector3    position = localPosition;
              Quaternion rotation = localRotation;
              Vector3    scale    = localScale;
              
              // Resolve parenting transform
              var parentField = child.GetField("Parent");
              // A Parent entry composes one level of parenting. For example, with the parent at
              // (10,0,0) rotated 90° about Y and local (1,0,0), the rotated offset is (0,0,-1),
              // giving (10,0,-1). Rotations multiply, and scale multiplies per axis.
              if (parentField != null)
              {
                var parentTransformField = parentField.GetField("Transform");

                // Resolve parent transform
                var parentLocalPosition = JSerializer.Deserialize<Vector3>(parentTransformField.GetField("localPosition"));
                var parentLocalRotation = JSerializer.Deserialize<Quaternion>(parentTransformField.GetField("localRotation"));
                var parentLocalScale    = JSerializer.Deserialize<Vector3>(parentTransformField.GetField("localScale"));

                position = parentLocalPosition + parentLocalRotation * localPosition;
                rotation = parentLocalRotation * localRotation;
                
                scale = new Vector3(parentLocalScale.x * localScale.x, parentLocalScale.y * localScale.y, parentLocalScale.z * localScale.z);
              }

              // The composed position is zone-local, so the zone origin captured in Awake is
              // added.
              impostor.transform.position = _worldPosition + position;
              impostor.transform.rotation = rotation;
              impostor.transform.localScale = scale;
              // The parameterless CreateImpostor leaves the hash unset, so it is computed here
              // after final placement to let FindImpostor match it.
              impostor.ParentInstanceId = impostor.transform.position.Hash();
              impostor.SetRenderables(parent.Renderables);
            }
          }
        }
      }
    }

    _billboarding = true;
  }
  
  /// <summary>
  /// ImpostorManager.Create can return null, which logs an error and returns null. It can also
  /// return the shared DummyImpostor, which returns null silently. Neither is tracked, so only real
  /// impostors enter _activeImposters.
  /// </summary>
  public ImpostorBase CreateImpostor(int parentPrefabId, Vector3 position, Quaternion rotation)
  {
    var impostor = ImpostorManager.Create(parentPrefabId);
    if(impostor == null)
    {
      Debug.LogError("CreateImposter:: " + parentPrefabId);
      return null;
    }
    
    if(impostor == DummyImpostor.Instance)
      return null;

    impostor.transform.position = position;
    impostor.transform.rotation = rotation;
    impostor.ParentInstanceId = impostor.transform.position.Hash();

    _activeImposters.Add(impostor);
    return impostor;
  }

  /// <summary>
  /// Same checks as the overload above, but the caller must set the transform and ParentInstanceId.
  /// </summary>
  ImpostorBase CreateImpostor(int parentPrefabId)
  {
    var impostor = ImpostorManager.Create(parentPrefabId);
    if(impostor == null)
    {
      Debug.LogError("CreateImposter:: " + parentPrefabId);
      return null;
    }
    
    if(impostor == DummyImpostor.Instance)
      return null;
    
    _activeImposters.Add(impostor);
    return impostor;
  }

  /// <summary>
  /// Linear scan in which the first match wins if hashes collide. Returns false with a null
  /// impostor when none matches.
  /// </summary>
  bool TryGetImpostor(int parentInstanceId, out ImpostorBase impostor)
  {
    impostor = null;
    for(var i = 0; i < _activeImposters.Count; i++)
    {
      var imp = _activeImposters[i];
      if(imp.ParentInstanceId != parentInstanceId)
        continue;

      impostor = imp;
      return true;
    }
    return false;
  }

  /// <summary>
  /// Returns every tracked impostor, empties the list and clears the flag so impostors can be
  /// created or loaded again.
  /// </summary>
  public void ReleaseImpostors()
  {
    for(var i = 0; i < _activeImposters.Count; i++)
    {
      var imposter = _activeImposters[i];
      ImpostorManager.Release(imposter);
    }
    _activeImposters.Clear();
    _billboarding = false;
  }
}

namespace Prinelix.Terrain
{
  /// <summary>
  /// Listens to global EventManager events from Awake to OnDestroy and re-raises them as
  /// zone-specific C# events. OnDestroy also nulls the events to drop all subscribers.
  /// </summary>
  public class ZoneEvents : MonoBehaviour
  {
    public event Action<global::Zone> CampFirePlaced;
    public event Action<global::Zone, PlantType> CropPlanted;

    void Awake()
    {
      EventManager.AddListener<global::CampFirePlacedEvent>(EventManager_CampFirePlacedEvent);
      EventManager.AddListener<global::CropPlantedEvent>(EventManager_PlantedCropEvent);
    }

    void OnDestroy()
    {
      EventManager.RemoveListener<global::CampFirePlacedEvent>(EventManager_CampFirePlacedEvent);
      EventManager.RemoveListener<global::CropPlantedEvent>(EventManager_PlantedCropEvent);

      CampFirePlaced = null;
      CropPlanted = null;
    }
    
    void EventManager_CampFirePlacedEvent(global::CampFirePlacedEvent e)
    {
      // Positions outside every zone resolve to null, and those events are ignored.
      var zone = StrandedWorld.GetZone(e.Position);
      if (zone != null)
      {
        zone.Attributes.CampFires++;

        if (CampFirePlaced != null)
        {
          CampFirePlaced(zone);
        }

        Debug.Log(string.Format("ZoneEvents: '{0}' campfires: ", zone.name) + zone.Attributes.CampFires);
      }
    }

    void EventManager_PlantedCropEvent(global::CropPlantedEvent e)
    {
      var zone = StrandedWorld.GetZone(e.Position);
      // A crop counts only if its plant type is already a key in Crops. Other types are ignored,
      // and no key is added.
      if (zone != null && zone.Attributes.Crops.ContainsKey(e.PlantType))
      {
        zone.Attributes.Crops[e.PlantType]++;
        
        if (CropPlanted != null)
        {
          CropPlanted(zone, e.PlantType);
        }
        
        Debug.Log(string.Format("ZoneEvents: '{0}' campfires: ", zone.name) + zone.Attributes.CampFires);
      }
    }
  }
  
  /// <summary>
  /// One generated placement. CreateImpostors reads its impostor parent, position and rotation.
  /// </summary>
  public class GeneratedObject
  {
    public GameObject Prefab;

    public Vector3 Position;
    public Quaternion Rotation;

    public IImpostorParent ImpostorParentPrefab;
  }
}
