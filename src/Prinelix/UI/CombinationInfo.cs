/*
 * Builds a read-only UI snapshot of a crafting combination, with one material entry for each
 * distinct material.
 */
using System.Collections.Generic;
using System.Linq;
using Prinelix.Crafting;

namespace Prinelix.UI
{
    public class CombinationInfo
    {
        public readonly string Name;
        public readonly string Term;
        public readonly string SpriteAssetPath;
        public readonly IList<MaterialInfo> Materials;
        public CombinationInfo(CraftingCombination combination)
        {
            this.Name = combination.Name;
            this.Term = combination.Term;
            this.SpriteAssetPath = combination.SpriteAssetPath;
            // Equal materials are grouped, so [A, A, B] gives A required 2 and B required 1, each
            // with Available starting at 0.
            this.Materials = combination.Materials.ToLookup(m => m).Select(m => new MaterialInfo(m.Key, m.Count(), 0)).ToList();
        }
    }
}
