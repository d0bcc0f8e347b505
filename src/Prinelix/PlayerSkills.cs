/*
 * Tracks experience and levels for five player skills. Each skill keeps a float experience total
 * and an int level from 0 to NUM_LEVELS. Gameplay code calls the Add methods, which add a reward
 * looked up by ExpSource (or a raw amount) and clamp the total to a cap cached in Awake. When the
 * total reaches the next threshold, the method raises the level by at most one per call and posts
 * a localized notification to the player given through SetPlayer. Levels drive the percentage and
 * multiplier properties. Save stores only the experience totals, and Load restores them and
 * rebuilds each level with FindLevel.
 */
using Prinelix.Serialization.Json;
using Prinelix.UI;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Unity makes sure a Movement component exists on the same GameObject whenever this component
    /// is added.
    /// </summary>
    [RequireComponent(typeof(Movement))]
    public class PlayerSkills : MonoBehaviour, INeedPlayerComponent, ISaveable
    {
        /// <summary>
        /// This is both the number of levels per skill and the highest level a skill can reach. The
        /// Add methods stop raising a level once it equals this value, which also keeps the
        /// threshold index in range.
        /// </summary>
        public const int NUM_LEVELS = 7;
        public const float CAMPFIRE_COOKING_RANGE = 8f;
        public const float HARVEST_XP_FACTOR = 0.5f;

        public enum Skills
        {
            HUNTING,
            COOKING,
            HARVESTING,
            PHYSICAL,
            CRAFTSMANSHIP
        }

        /// <summary>
        /// These are keys passed to the reward asset's GetExp to look up how much experience an
        /// event grants through AddHunting, AddCooking or AddPhysical.
        /// </summary>
        public enum ExpSource
        {
            ANIMAL_HIT,
            SMALL_KILL,
            SHARK_KILL,
            MONSTER_KILL,

            CAMPFIRE_COOKING,

            FOOD_COOKED_SMALL,
            FOOD_COOKED_MEDIUM,
            FOOD_COOKED_LARGE,

            SWIMMING,

            HAMMER_HIT,
            DECONSTRUCTION_HIT,

            CAMPFIRE_FAIL,
            CAMPFIRE_LIGHT,
        }

        /// <summary>
        /// These are designer-set assets: rewards per ExpSource, per-skill arrays of the total
        /// experience needed for each level (indexed by current level and expected in ascending
        /// order by FindLevel), and per-level effect multipliers.
        /// </summary>
        [SerializeField]
        private SkillsExpRewardsAsset _expRewards;
        [SerializeField]
        private SkillsLevelThresholdsAsset _levelThresholds;
        [SerializeField]
        private SkillsEffectMultipliersAsset _effectMultipliers;

        /// <summary>
        /// Each skill's experience cap is copied in Awake from index 6 of its threshold array,
        /// which is the total needed for level 7, so experience never accumulates past the last
        /// level's threshold.
        /// </summary>
        private float HUNTING_POINTS_MAXIMUM;
        private float COOKING_POINTS_MAXIMUM;
        private float HARVESTING_POINTS_MAXIMUM;
        private float PHYSICAL_POINTS_MAXIMUM;
        private float CRAFTSMANSHIP_POINTS_MAXIMUM;

        /// <summary>
        /// Each level runs from 0 to NUM_LEVELS; level n means the total has reached threshold
        /// index n - 1.
        /// </summary>
        private int _huntingLevel;
        private int _cookingLevel;
        private int _harvestingLevel;
        private int _physicalLevel;
        private int _craftsmanshipLevel;

        /// <summary>
        /// Experience is clamped between 0 and the skill's cap, and these totals are the only skill
        /// state that is saved.
        /// </summary>
        private float _huntingExp;
        private float _cookingExp;
        private float _harvestingExp;
        private float _physicalExp;
        private float _craftsmanshipExp;

        /// <summary>
        /// These give the fraction of the top level reached; for example, level 3 gives 3 / 7 ≈
        /// 0.43 and level 7 gives 1.
        /// </summary>
        public float HuntingDisplayedPercent { get { return (float)_huntingLevel / NUM_LEVELS; } }
        public float CookingDisplayedPercent { get { return (float)_cookingLevel / NUM_LEVELS; } }
        public float HarvestingDisplayedPercent { get { return (float)_harvestingLevel / NUM_LEVELS; } }
        public float PhysicalDisplayedPercent { get { return (float)_physicalLevel / NUM_LEVELS; } }
        public float CraftsmanshipDisplayedPercent { get { return (float)_craftsmanshipLevel / NUM_LEVELS; } }
        /// <summary>
        /// This is the same fraction for physical, but level 0 is reported as level 1, so the value
        /// never falls below 1 / 7 ≈ 0.14.
        /// </summary>
        public float PhysicalPercentage { get { return (_physicalLevel == 0 ? 1 : _physicalLevel) / (float)NUM_LEVELS; } }
        /// <summary>
        /// Level 0 yields a neutral 1.0 instead of querying the asset, so the asset is only asked
        /// for levels 1 to 7. The cooking, harvesting and physical multipliers follow the same
        /// rule.
        /// </summary>
        public float HuntingMultiplier
        {
            get
            {
                if (_huntingLevel == 0)
                {
                    return 1.0f;
                }

                return _effectMultipliers.GetHunting(_huntingLevel);
            }
        }

        public float CookingMultiplier
        {
            get
            {
                if (_cookingLevel == 0)
                {
                    return 1.0f;
                }

                return _effectMultipliers.GetCooking(_cookingLevel);
            }
        }

        public float HarvestingMultiplier
        {
            get
            {
                if (_harvestingLevel == 0)
                {
                    return 1.0f;
                }

                return _effectMultipliers.GetHarvesting(_harvestingLevel);
            }
        }

        public float PhysicalMultiplier
        {
            get
            {
                if (_physicalLevel == 0)
                {
                    return 1.0f;
                }

                return _effectMultipliers.GetPhysical(_physicalLevel);
            }
        }

        /// <summary>
        /// Unlike the other skills, craftsmanship at level 0 uses the asset's level 1 multiplier
        /// rather than 1.0.
        /// </summary>
        public float CraftsmanshipMultiplier
        {
            get
            {
                if (_craftsmanshipLevel == 0)
                {
                    return _effectMultipliers.GetCraftsmanship(1);
                }

                return _effectMultipliers.GetCraftsmanship(_craftsmanshipLevel);
            }
        }

        public int CraftsmanshipLevel
        {
            get { return _craftsmanshipLevel; }
        }

        public static bool DisplayGUI = false;
        IPlayer _player;
        IPlayer INeedPlayerComponent.Player { get { return _player; } }

        /// <summary>
        /// This must run before any Add call can level up, because LevelUpNotification reads the
        /// player's Id.
        /// </summary>
        public void SetPlayer(IPlayer player)
        {
            _player = player;
        }

        /// <summary>
        /// Caches each skill's cap. Every threshold array needs at least seven entries, or the
        /// index 6 read throws.
        /// </summary>
        protected void Awake()
        {
            HUNTING_POINTS_MAXIMUM = _levelThresholds.GetHunting()[6];
            COOKING_POINTS_MAXIMUM = _levelThresholds.GetCooking()[6];
            HARVESTING_POINTS_MAXIMUM = _levelThresholds.GetHarvesting()[6];
            PHYSICAL_POINTS_MAXIMUM = _levelThresholds.GetPhysical()[6];
            CRAFTSMANSHIP_POINTS_MAXIMUM = _levelThresholds.GetCraftsmanship()[6];
        }

        /// <summary>
        /// Builds an immediate-priority localized notification for this player from the given
        /// localization term, wraps it as a skill notification and raises it.
        /// </summary>
        private void LevelUpNotification(string skillTerm)
        {
            var notification = new Prinelix.UI.LocalizedNotification(new Prinelix.UI.Notification());
            notification.Priority = Prinelix.UI.NotificationPriority.Immediate;
            notification.Duration = 8;
            notification.PlayerId = _player.Id;
            notification.MessageText.SetTerm(skillTerm);

            var skillNotification = new Prinelix.UI.SkillNotification(notification);
            skillNotification.Raise();
        }

        /// <summary>
        /// Nothing is added while a level is loading or game time is paused, so rewards fired
        /// during those states are dropped.
        /// </summary>
        public void AddHunting(ExpSource source)
        {
            if (LevelLoader.IsLoading())
            {
                return;
            }

            if (Singleton<GameTime>.Instance.Paused)
            {
                return;
            }

            // The clamp keeps the total between 0 and the cap, so negative rewards can lower
            // experience but never lower the level.
            _huntingExp += _expRewards.GetExp(source);
            _huntingExp = Mathf.Clamp(_huntingExp, 0.0f, HUNTING_POINTS_MAXIMUM);

            // Only the next threshold is checked, so one call raises at most one level even if the
            // reward spans several; later calls catch up. For example, at level 2 the total is
            // compared with threshold index 2, the amount for level 3. The NUM_LEVELS check stops
            // index 7 from being read.
            if (_huntingLevel != NUM_LEVELS && _huntingExp >= _levelThresholds.GetHunting()[_huntingLevel])
            {
                ++_huntingLevel;
                LevelUpNotification("PLAYER_SKILL_HUNTING");
            }
        }

        /// <summary>
        /// Follows the same flow as AddHunting, applied to cooking.
        /// </summary>
        public void AddCooking(ExpSource source)
        {
            if (LevelLoader.IsLoading() || Singleton<GameTime>.Instance.Paused)
            {
                return;
            }

            _cookingExp += _expRewards.GetExp(source);
            _cookingExp = Mathf.Clamp(_cookingExp, 0.0f, COOKING_POINTS_MAXIMUM);

            if (_cookingLevel != NUM_LEVELS && _cookingExp >= _levelThresholds.GetCooking()[_cookingLevel])
            {
                ++_cookingLevel;
                LevelUpNotification("PLAYER_SKILL_COOKING");
            }
        }

        /// <summary>
        /// Takes a raw amount instead of an ExpSource; otherwise it follows the same clamp and
        /// single-step level check as AddHunting.
        /// </summary>
        public void AddHarvesting(float exp)
        {
            if (LevelLoader.IsLoading() || Singleton<GameTime>.Instance.Paused)
            {
                return;
            }

            _harvestingExp += exp;
            _harvestingExp = Mathf.Clamp(_harvestingExp, 0.0f, HARVESTING_POINTS_MAXIMUM);

            if (_harvestingLevel != NUM_LEVELS && _harvestingExp >= _levelThresholds.GetHarvesting()[_harvestingLevel])
            {
                ++_harvestingLevel;
                LevelUpNotification("PLAYER_SKILL_HARVESTING");
            }
        }

        public void AddPhysical(ExpSource source)
        {
            if (LevelLoader.IsLoading() || Singleton<GameTime>.Instance.Paused)
            {
                return;
            }

            _physicalExp += _expRewards.GetExp(source);
            _physicalExp = Mathf.Clamp(_physicalExp, 0.0f, PHYSICAL_POINTS_MAXIMUM);

            if (_physicalLevel != NUM_LEVELS && _physicalExp >= _levelThresholds.GetPhysical()[_physicalLevel])
            {
                ++_physicalLevel;
                LevelUpNotification("PLAYER_SKILL_PHYSICAL");
            }
        }

        /// <summary>
        /// Raw-amount variant for craftsmanship, with the same clamp and single-step level check.
        /// </summary>
        public void AddCraftsmanship(float exp)
        {
            if (LevelLoader.IsLoading() || Singleton<GameTime>.Instance.Paused)
            {
                return;
            }

            _craftsmanshipExp += exp;
            _craftsmanshipExp = Mathf.Clamp(_craftsmanshipExp, 0.0f, CRAFTSMANSHIP_POINTS_MAXIMUM);

            if (_craftsmanshipLevel != NUM_LEVELS && _craftsmanshipExp >= _levelThresholds.GetCraftsmanship()[_craftsmanshipLevel])
            {
                ++_craftsmanshipLevel;
                LevelUpNotification("PLAYER_SKILL_CRAFTSMANSHIP");
            }
        }

        /// <summary>
        /// Forces a level for testing. A negative value returns false, values above NUM_LEVELS are
        /// capped, and experience is set to exactly that level's threshold; for example, level 3
        /// sets the total to threshold index 2. No notification is raised, and the other Debug
        /// setters work the same way for their skills.
        /// </summary>
        public bool DebugSetHuntingLevel(int level)
        {
            if (level < 0)
            {
                return false;
            }

            if (level > NUM_LEVELS)
            {
                level = NUM_LEVELS;
            }

            // Level 0 has no threshold entry, so the total is reset to zero instead of reading
            // index -1.
            if (level == 0)
            {
                _huntingExp = 0;
                _huntingLevel = 0;

                return true;
            }

            _huntingLevel = level;
            _huntingExp = _levelThresholds.GetHunting()[level - 1];
            return true;
        }

        public bool DebugSetCookingLevel(int level)
        {
            if (level < 0)
            {
                return false;
            }

            if (level > NUM_LEVELS)
            {
                level = NUM_LEVELS;
            }

            if (level == 0)
            {
                _cookingExp = 0;
                _cookingLevel = 0;

                return true;
            }

            _cookingLevel = level;
            _cookingExp = _levelThresholds.GetCooking()[level - 1];

            return true;
        }

        public bool DebugSetHarvestingLevel(int level)
        {
            if (level < 0)
            {
                return false;
            }

            if (level > NUM_LEVELS)
            {
                level = NUM_LEVELS;
            }

            if (level == 0)
            {
                _harvestingExp = 0;
                _harvestingLevel = 0;

                return true;
            }

            _harvestingLevel = level;
            _harvestingExp = _levelThresholds.GetHarvesting()[level - 1];

            return true;
        }

        public bool DebugSetPhysicalLevel(int level)
        {
            if (level < 0)
            {
                return false;
            }

            if (level > NUM_LEVELS)
            {
                level = NUM_LEVELS;
            }

            if (level == 0)
            {
                _physicalExp = 0;
                _physicalLevel = 0;

                return true;
            }

            _physicalLevel = level;
            _physicalExp = _levelThresholds.GetPhysical()[level - 1];

            return true;
        }

        public bool DebugSetCraftsmanshipLevel(int level)
        {
            if (level < 0)
            {
                return false;
            }

            if (level > NUM_LEVELS)
            {
                level = NUM_LEVELS;
            }

            if (level == 0)
            {
                _craftsmanshipExp = 0;
                _craftsmanshipLevel = 0;

                return true;
            }

            _craftsmanshipLevel = level;
            _craftsmanshipExp = _levelThresholds.GetCraftsmanship()[level - 1];

            return true;
        }

        /// <summary>
        /// Only experience totals are written, because levels are derived from them again on Load.
        /// </summary>
        public JObject Save()
        {
            var json = new JObject();
            json.AddField("hunting", JSerializer.Serialize(_huntingExp));
            json.AddField("cooking", JSerializer.Serialize(_cookingExp));
            json.AddField("harvesting", JSerializer.Serialize(_harvestingExp));
            json.AddField("physical", JSerializer.Serialize(_physicalExp));
            json.AddField("craftsmanship", JSerializer.Serialize(_craftsmanshipExp));

            return json;
        }

        /// <summary>
        /// Null or JSON-null data leaves the current values untouched. A missing field loads as 0,
        /// which gives level 0.
        /// </summary>
        public void Load(JObject data)
        {
            if (data == null || data.IsNull())
            {
                return;
            }

            _huntingExp = data.GetField("hunting")?.GetValue<float>() ?? 0;
            _huntingLevel = FindLevel(_huntingExp, _levelThresholds.GetHunting());

            _cookingExp = data.GetField("cooking")?.GetValue<float>() ?? 0;
            _cookingLevel = FindLevel(_cookingExp, _levelThresholds.GetCooking());

            _harvestingExp = data.GetField("harvesting")?.GetValue<float>() ?? 0;
            _harvestingLevel = FindLevel(_harvestingExp, _levelThresholds.GetHarvesting());

            _physicalExp = data.GetField("physical")?.GetValue<float>() ?? 0;
            _physicalLevel = FindLevel(_physicalExp, _levelThresholds.GetPhysical());

            _craftsmanshipExp = data.GetField("craftsmanship")?.GetValue<float>() ?? 0;
            _craftsmanshipLevel = FindLevel(_craftsmanshipExp, _levelThresholds.GetCraftsmanship());
        }

        /// <summary>
        /// Maps a total to a level using ascending thresholds. A total below the first threshold is
        /// level 0, a total in [t[i], t[i+1]) is level i + 1, and a total at or above the last
        /// threshold is the array length. For example, with thresholds 10, 25, 50, a total of 30
        /// falls in [25, 50) at i = 1 and gives level 2, while 60 gives 3.
        /// </summary>
        private int FindLevel(float experience, float[] expThresholds)
        {
            // A total that is zero up to float error stays at level 0 even if the first threshold
            // is 0.
            if (Mathf.Approximately(experience, 0f))
            {
                return 0;
            }

            if (experience < expThresholds[0])
            {
                return 0;
            }

            for (int i = 0; i < expThresholds.Length - 1; i++)
            {
                if (experience >= expThresholds[i] && experience < expThresholds[i + 1])
                {
                    return i + 1;
                }
            }

            return expThresholds.Length;
        }
    }
}
