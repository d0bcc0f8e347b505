/*
 * Groups named combinations under a subcategory and serialises them, saving each combination
 * through SavingUtilities under an index key; Load rebuilds them from the same structure.
 */
using System.Collections.Generic;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
    public class CraftingSubcategory : ISaveable
    {
        public string Name = "Subcategory Name Here";
        public string Term = string.Empty;

        public List<CraftingCombination> Combinations = new List<CraftingCombination>();

        public JObject Save()
        {
            var save = new JObject();
            save.AddField("Name", Name.Trim());
            save.AddField("Term", Term.Trim());

            var combinations = new JObject();
            var idx = 0;
            foreach (var combination in Combinations)
            {
                var combo = Serialization.SavingUtilities.Save(combination);
                // Keys are "[0]", "[1]" and so on in list order; Load reads the children in order
                // and ignores the keys.
                combinations.AddField("[" + idx++ + "]", combo);
            }
            save.AddField("Combinations", combinations);

            return save;
        }

        public void Load(JObject data)
        {
            // Name is read without a presence check, while Term keeps its current value when
            // absent.
            Name = data.GetField("Name").GetValue<string>();

            var term = data.GetField("Term");
            if (term != null)
                Term = term.GetValue<string>();
            
            var combinations = data.GetField("Combinations");
            if (combinations != null && !combinations.IsNull())
            {
                // Appends to the existing list rather than replacing it, and adds only
                // combinations whose load reports success.
                foreach (var child in combinations.Children)
                {
                    var combination = new CraftingCombination();
                    if (Serialization.SavingUtilities.Load(combination, child))
                        Combinations.Add(combination);
                }
            }
        }
    }
}
