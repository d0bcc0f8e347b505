/*
 * Holds one craftable recipe: its display text, asset paths, unlock and craft-limit state,
 * experience reward, required level, result type and material list, and converts it to and from a
 * JObject. Save writes the definition fields, sends the result type through SavingUtilities, and
 * writes the materials as a keyed sub-object. Load reads them back, overwriting optional fields
 * only when they are present. Load also resolves the Sprite from SpriteAssetPath. GetInfo builds a
 * CombinationInfo over this object the first time it is called.
 */
using System.Collections.Generic;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using UnityEngine;

namespace Prinelix.Crafting
{
    public class CraftingCombination : ISaveable
    {
        public string   Name = "Combination Name Here";
        public string   Term = string.Empty;
        public string   Description = string.Empty;
        public bool     Unlocked = true;
        /// <summary>
        /// -1 means no limit; any other value is compared against CraftedCount by IsLimited.
        /// </summary>
        public int      Limit = -1;
        public bool     IsExtension = false;
        public bool     Lockable = false;
        public int      CraftedCount = 0;
        public float    ExpRewardOnCraft = 0f;
        public int      CraftsmanshipLevelRequired = 0;

        public CraftingType         CraftingType { get; set; } = new CraftingType(AttributeType.None, InteractiveType.None);
        public List<CraftingType>   Materials = new List<CraftingType>();
        public string               PrefabAssetPath { get; set; }
        public string               SpriteAssetPath { get; set; }
        public Sprite               Sprite;

        private CombinationInfo _info;

        /// <summary>
        /// Created on the first call and cached, so later calls return the same CombinationInfo
        /// instance.
        /// </summary>
        public CombinationInfo GetInfo() => _info ?? (_info = new CombinationInfo(this));
        /// <summary>
        /// True once a real limit has been reached. Limit 3 with CraftedCount 3 gives true. Limit
        /// -1 is never limited. Limit 0 counts as limited from the start, because 0 &gt;= 0.
        /// </summary>
        public bool IsLimited => Limit != -1 && CraftedCount >= Limit ? true : false;
        /// <summary>
        /// Only a Lockable combination can report locked; a non-lockable one is unlocked whatever
        /// Unlocked holds.
        /// </summary>
        public bool IsLocked => Lockable && !Unlocked ? true : false;

        /// <summary>
        /// Text and path fields are trimmed before they are serialised, and CraftedCount is not
        /// part of this record.
        /// </summary>
        public JObject Save()
        {
            JObject save = new JObject();
            save.AddField("Name", JSerializer.Serialize(Name.Trim()));
            save.AddField("Term", JSerializer.Serialize(Term.Trim()));
            save.AddField("Description", JSerializer.Serialize(Description.Trim()));
            save.AddField("PrefabAssetPath", JSerializer.Serialize(PrefabAssetPath.Trim()));
            save.AddField("SpriteAssetPath", JSerializer.Serialize(SpriteAssetPath.Trim()));
            save.AddField("Unlocked", JSerializer.Serialize(Unlocked));
            save.AddField("Lockable", JSerializer.Serialize(Lockable));
            save.AddField("Limit", JSerializer.Serialize(Limit));
            save.AddField("IsExtension", JSerializer.Serialize(IsExtension));
            save.AddField("ExpRewardOnCraft", JSerializer.Serialize(ExpRewardOnCraft));
            save.AddField("CraftsmanshipLevelRequired", JSerializer.Serialize(CraftsmanshipLevelRequired));

            var type = Serialization.SavingUtilities.Save(CraftingType);
            save.AddField("CraftingType", type);

            JObject materials = new JObject();
            int idx = 0;
            foreach (var material in Materials)
                materials.AddField("["+idx++ +"]Material", material.Save());

            save.AddField("Materials", materials);
            return save;
        }

        public void Load(JObject data)
        {
            // Name, Description, both asset paths and IsExtension are read without a presence
            // check, while the remaining fields keep their current values when missing.
            Name = data.GetField("Name").GetValue<string>();

            var term = data.GetField("Term");
            if (term != null)
                Term = term.GetValue<string>();

            Description = data.GetField("Description").GetValue<string>();

            PrefabAssetPath = data.GetField("PrefabAssetPath").GetValue<string>();

            SpriteAssetPath = data.GetField("SpriteAssetPath").GetValue<string>();
            // When the path is null or empty, Sprite is left as it was rather than cleared.
            if (!string.IsNullOrEmpty(SpriteAssetPath))
                Sprite = Resources.Load<Sprite>(SpriteAssetPath);

            IsExtension = data.GetField("IsExtension").GetValue<bool>();

            var lockable = data.GetField("Lockable");
            if (lockable != null)
                Lockable = lockable.GetValue<bool>();

            var unlocked = data.GetField("Unlocked");
            if (unlocked != null)
                Unlocked = unlocked.GetValue<bool>();

            var limit = data.GetField("Limit");
            if (limit != null)
                Limit = limit.GetValue<int>();

            var reward = data.GetField("ExpRewardOnCraft");
            if (reward != null)
                ExpRewardOnCraft = reward.GetValue<float>();

            var level = data.GetField("CraftsmanshipLevelRequired");
            if (level != null)
                CraftsmanshipLevelRequired = level.GetValue<int>();

            var type = data.GetField("CraftingType");
            if (type != null)
                Serialization.SavingUtilities.Load(CraftingType, type);

            var mats = data.GetField("Materials");
            if (mats != null && !mats.IsNull())
            {
                var materials = new List<CraftingType>();

                foreach (var material in mats.Children)
                {
                    // Each material starts as INVALID/INVALID and takes whatever
                    // SavingUtilities.Load fills in; it is added to the list whatever that call
                    // returns.
                    var mat = new CraftingType(AttributeType.INVALID, InteractiveType.INVALID);
                    Serialization.SavingUtilities.Load(mat, material);
                    materials.Add(mat);
                }

                // The list is replaced only when a non-null Materials field exists; otherwise the
                // previous materials stay.
                Materials = materials;
            }

        }
    }
}
