/*
 * Picks one entry from a weighted loot table using a caller-supplied roll between 0 and 1.
 */
using Prinelix.Utilities;
using UnityEngine;
using System;
using Random = UnityEngine.Random;

namespace Prinelix.Crafting
{
    public static class LootSpawn
    {
        [Serializable]
        public class LootItem
        {
            public float Weight;
            public GameObject Item;
        }
        
        public static LootItem ChooseItem(LootItem[] Items, float percentage)
        {
            float itemsWeightSum = 0;

            foreach (var item in Items)
            {
                itemsWeightSum += item.Weight;
            }

            // Scales the roll onto the weight total. With weights 1 and 3 and a roll of 0.5, the
            // scaled value is 2. That is not below 1, so it drops to 1 after the first entry, and
            // 1 is below 3, so the second entry wins.
            float percentChance = percentage * itemsWeightSum;
            
            for (int i = 0; i < Items.Length; i++)
            {
                if (percentChance < Items[i].Weight)
                {
                    return Items[i];
                }

                percentChance -= Items[i].Weight;
            }

            // Reached when the scaled roll reaches the full total, e.g. a roll of exactly 1.
            return Items[0];
        }

    }
}
