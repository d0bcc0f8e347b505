using UnityEngine;
using Sirenix.OdinInspector;
using System;
using Prinelix.Editor;

/// <summary>
/// Per-zone spawn rule asset: the arrays and limits below decide where and how often each entry in
/// Objects is placed.
/// </summary>
public class ZoneObjects : SerializedMonoBehaviour
{
    /// Allow zone object to be spawn on the starting island.
    public bool spawnOnStartingIsland = true;
    
    #region Generation
    [Space, Header("GENERATION TYPE")]
    public ZoneGenerationType generationType;

    [Space, Header("OBJECTS"), SerializeField]
    private ZoneObject[] _objects;

    /// Whether the zone object occupies its spawn point.
    [Space, Header("TOOLS")]
    public bool occupyPoint;

    /// Number of times that this object can be spawned.
    public int maxObjectCount;

    /// The chance that this object will be spawned per tile.
    [Range(0, 100)]
    public int spawnChance;

    /// The amount of detail allowed of this object per tile.
    [Range(0, 64)]
    [ShowIf("CheckGenerationIsProcedural")]
    [Name("Density")]
    public int detailAmountFactor;
    #endregion

    #region Soilmap
    [Space, Header("SOILMAP / ELEVATION")]
    /// Limit the minimum strength of the soilmap that this object will be allowed to spawn on.
    [Name("Soilmap Min Strength")]
    public float minStrength;

    /// Limit the maximum strength of the soilmap that this object will be allowed to spawn on.
    [Name("Soilmap Max Strength")]
    public float maxStrength = 1;
    #endregion

    #region Height
    [Space, Header("HEIGHTS")]
    /// Limits the minimum altitude that this object can be spawned on.
    [Name("World Min Height")]
    [ShowIf("CheckGenerationIsProcedural")]
    [Range(-200, 15)]
    public float minHeight;

    /// Limit the maximum altitude that this object can be spawned on.
    [Name("World Max Height")]
    [Range(-200, 15)]
    [ShowIf("CheckGenerationIsProcedural")]
    public float maxHeight;
    #endregion

    #region Slope
    /// <summary>
    /// minSteepness may start at 0 while maxSteepness starts at 1, so a flat-only rule needs
    /// maxSteepness of at least 1.
    /// </summary>
    [Space, Header("SLOPE")]
    /// Limits the maximum slope that this object can be spawned on.
    [Range(1, 90)]
    [ShowIf("CheckGenerationIsProcedural")]
    public float maxSteepness;

    /// Limits the minimum slope that this object can be spawned on.
    [Range(0, 90)]
    [ShowIf("CheckGenerationIsProcedural")]
    public float minSteepness;
    #endregion

    #region Placement
    [Space, Header("PLACEMENT")]
    /// Allow the full rotation to be randomized.
    [Name("Random Rotation")]
    public bool randomFullRotation;

    ///  Allow the Y rotation to be randomized.
    [Name("Random Y Rotation")]
    public bool randomRotation;

    /// A manual position to place this object at.
    [ShowIf("CheckGenerationIsManual")]
    public Vector3 manualPosition;

    /// The offset for the spawn position.
    [ShowIf("CheckGenerationIsProcedural")]
    public Vector3 offsetPosition;

    /// Snap this spawned object to the terrain.
    [Name("Snap to Terrain")]
    public bool terrainSnap = false;

    /// The energy mask to apply when snapping to the terrain. 1 being snapped completely and 0 being not snapped.
    [Range(0, 1)]
    [ShowIf("terrainSnap")]
    public float TerrainSnapBias = 1;

    /// The minimal position offset
    public Vector3 minPositionOffset = new Vector3(0, 0, 0);

    /// The maximal position offset
    public Vector3 maxPositionOffset = new Vector3(0, 0, 0);
    #endregion

    /// <summary>
    /// Read-only view over the serialized array; callers receive the same array instance, not a
    /// copy.
    /// </summary>
    public ZoneObject[] Objects
    {
        get { return _objects; }
    }

    /// <summary>
    /// Referenced by name from ShowIf attributes, so renaming this method silently breaks inspector
    /// visibility.
    /// </summary>
    private bool CheckGenerationIsProcedural()
    {
        return generationType == ZoneGenerationType.Procedural;
    }

    /// <summary>
    /// Position mode places the object at manualPosition; ShowIf uses this name to reveal that
    /// field.
    /// </summary>
    private bool CheckGenerationIsManual()
    {
        return generationType == ZoneGenerationType.Position;
    }
}

/// <summary>
/// Values are serialized by index, so append new modes rather than inserting.
/// </summary>
public enum ZoneGenerationType
{
    Procedural,
    Position
}
