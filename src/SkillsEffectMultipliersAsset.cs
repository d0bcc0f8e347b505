/*
 * Holds per-level effect multipliers for five skills as 8-entry float tables that are edited as an
 * asset. OnValidate replaces any table whose length is not 8 with a default table. Each getter
 * turns a skill level into an index into its table.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "Effect Multipliers", menuName = "Player Skills/Effect Multipliers")]
public class SkillsEffectMultipliersAsset : ScriptableObject
{
    [SerializeField]
    private float[] _hunting;
    [SerializeField]
    private float[] _cooking;
    [SerializeField]
    private float[] _harvesting;
    [SerializeField]
    private float[] _physical;
    [SerializeField]
    private float[] _craftsmanship;

    /// <summary>
    /// Runs in the editor when the asset changes; a table of the wrong size is replaced whole, so
    /// any values already typed into it are lost.
    /// </summary>
    void OnValidate()
    {
        if (_hunting.Length != 8)
            _hunting = new float[] { 1f, 1.1f, 1.15f, 1.25f, 1.35f, 1.5f, 1.75f, 2.15f };

        if (_cooking.Length != 8)
            _cooking = new float[] { 1f, 1.1f, 1.15f, 1.25f, 1.35f, 1.5f, 1.75f, 2.15f };

        if (_harvesting.Length != 8)
            _harvesting = new float[] { 1f, 1.1f, 1.15f, 1.25f, 1.35f, 1.5f, 1.75f, 2.15f };

        if (_physical.Length != 8)
            _physical = new float[] { 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.35f, 1.5f };

        // Unlike the other four, the craftsmanship defaults step up in threes rather than growing
        // every level.
        if (_craftsmanship.Length != 8)
            _craftsmanship = new float[] { 0.3f, 0.3f, 0.3f, 0.6f, 0.6f, 0.6f, 0.9f, 0.9f };
    }

    /// <summary>
    /// Levels 1 to 6 read indices 0 to 5, and any level of 7 or more reads index 7, so
    /// GetHunting(3) gives 1.15 and GetHunting(9) gives 2.15 with the defaults; a level below 1
    /// indexes outside the array and throws.
    /// </summary>
    public float GetHunting(int level)
    {
        if (level >= 7)
            return _hunting[7];

        return _hunting[level - 1];
    }

    public float GetCooking(int level)
    {
        if (level >= 7)
            return _cooking[7];

        return _cooking[level - 1];
    }

    public float GetHarvesting(int level)
    {
        if (level >= 7)
            return _harvesting[7];

        return _harvesting[level - 1];
    }

    public float GetPhysical(int level)
    {
        if (level >= 7)
            return _physical[7];

        return _physical[level - 1];
    }

    public float GetCraftsmanship(int level)
    {
        if (level >= 7)
            return _craftsmanship[7];

        return _craftsmanship[level - 1];
    }
}
