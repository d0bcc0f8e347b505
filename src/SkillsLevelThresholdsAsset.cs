/*
 * Stores skill level thresholds for each game difficulty and returns the arrays for the difficulty
 * currently set in the options.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "Level Thresholds", menuName = "Player Skills/Level Thresholds")]
public class SkillsLevelThresholdsAsset : ScriptableObject
{
    [Serializable]
    class LevelThresholds
    {
        /// <summary>
        /// Lookups do not read this field; they choose an entry by its position in the array.
        /// </summary>
        public GameDifficulty Difficulty;
        public float[] HuntingLevelThresholds;
        public float[] CookingLevelThresholds;
        public float[] HarvestingLevelThresholds;
        public float[] PhysicalLevelThresholds;
        public float[] CraftsmanshipLevelThresholds;
    }

    [SerializeField]
    private LevelThresholds[] _thresholds;

    /// <summary>
    /// Returns the stored array itself rather than a copy, so callers that change it change the
    /// asset's data.
    /// </summary>
    public float[] GetHunting() { return _thresholds[(int)Options.CustomSettings.Difficulty].HuntingLevelThresholds; }
    public float[] GetCooking() { return _thresholds[(int)Options.CustomSettings.Difficulty].CookingLevelThresholds; }
    public float[] GetHarvesting() { return _thresholds[(int)Options.CustomSettings.Difficulty].HarvestingLevelThresholds; }
    public float[] GetPhysical() { return _thresholds[(int)Options.CustomSettings.Difficulty].PhysicalLevelThresholds; }
    public float[] GetCraftsmanship() { return _thresholds[(int)Options.CustomSettings.Difficulty].CraftsmanshipLevelThresholds; }
}
