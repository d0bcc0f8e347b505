/*
 * Loads the crafting catalogue from the CraftingCombinations text resource into categories and a
 * flattened list of every combination, and offers lookups by name. A lazily created static
 * instance backs the static icon and term helpers, and it is separate from any instance built with
 * Create. Save and Load(JObject) persist only player progress, meaning Unlocked and CraftedCount
 * for lockable combinations. That progress is matched back to the catalogue by name, so
 * Load(JObject) must run on an instance whose catalogue is already loaded.
 */
using Prinelix.UI.Crafting;
using System.Collections.Generic;
using System.Linq;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;
using Prinelix.UI;

namespace Prinelix.Crafting
{
    public class CraftingCombinations : ISaveable
    {
        private readonly List<CraftingCategory> _categories = new List<CraftingCategory>();
        private List<CraftingCombination> _combinations = new List<CraftingCombination>();

        /// <summary>
        /// Protected so that outside code gets instances through Create, which loads the catalogue
        /// before returning.
        /// </summary>
        protected CraftingCombinations()
        {
        }

        public static CraftingCombinations Create()
        {
            var combinations = new CraftingCombinations();
            combinations.Load();
            return combinations;
        }

        private static CraftingCombinations s_combinations;
        private static bool _initialized;

        /// <summary>
        /// The flag is set after the first Create whatever that load found, so later calls reuse
        /// the same instance and never reload.
        /// </summary>
        private static IList<CraftingCombination> GetCombinations()
        {
            if( !_initialized )
            {
                s_combinations = Create();
                _initialized = true;
            }

            return s_combinations.Combinations;
        }

        public static Sprite GetCombinationIcon( string name )
        {
            var combination = GetCombinations().FirstOrDefault( combo => combo.Name == name );
            return combination != null ? combination.Sprite : null;
        }

        public static string GetCombinationTerm( string name )
        {
            var combination = GetCombinations().FirstOrDefault( combo => combo.Name == name );
            // Falls back to the name itself when no combination matches, so callers get text back
            // even for unknown names.
            return combination != null ? combination.Term : name;
        }

        public IList<CraftingCategory> Categories
        {
            get { return _categories; }
        }

        public IList<CraftingCombination> Combinations
        {
            get { return _combinations; }
        }

        public void Load()
        {
            // Categories are cleared first, but _combinations is reassigned only after a
            // successful parse, so a missing or empty asset leaves the previous list in place.
            _categories.Clear();

            var asset = Resources.Load<TextAsset>( "CraftingCombinations" );
            if( asset != null )
            {
                var data = new JObject( asset.ToString() );
                if( !data.IsNull() )
                {
                    foreach( var child in data.Children )
                    {
                        var category = new CraftingCategory();
                        // Only categories that SavingUtilities reports as loaded are kept.
                        if( Serialization.SavingUtilities.Load( category, child ) )
                            _categories.Add( category );
                    }

                    // Flattens in category, then subcategory, then combination order, so when
                    // names repeat a name lookup returns the first match in catalogue order.
                    _combinations = _categories
                                    .SelectMany( cat => cat.Subcategories )
                                    .SelectMany( subcat => subcat.Combinations )
                                    .ToList();
                }
                else
                    Debug.LogError( "CraftingCombinations:: Category data was empty" );

                // The text asset is unloaded once its text has been parsed into data.
                Resources.UnloadAsset( asset );
            }
            else
                Debug.LogError( "CraftingCombinations:: Error loading combinations file." );
        }

        public CraftingCombination GetCombination(string name)
        {
            return _combinations.FirstOrDefault(combo => combo.Name == name);
        }

        public void UnlockCombination(string name)
        {
            var combination = GetCombination(name);
            if (combination != null)
                combination.Unlocked = true;
        }

        public JObject Save()
        {
            var data = new JObject();
            // Only lockable combinations are written, each as an array entry holding Name,
            // Unlocked and CraftedCount.
            foreach (var template in Combinations.Where(combo => combo.Lockable))
            {
                var child = new JObject();
                child.AddField("Name", template.Name);
                child.AddField("Unlocked", template.Unlocked);
                child.AddField("CraftedCount", template.CraftedCount);
                data.Add(child);
            }

            return data;
        }

        public void Load(JObject data)
        {
            if (data.IsNull())
                return;

            foreach (var child in data.Children)
            {
                // Each entry is matched to the first catalogue combination with the same name;
                // unknown names are logged and skipped rather than stopping the load.
                var name = child.GetField("Name").GetValue<string>();
                var template = Combinations.FirstOrDefault(combo => combo.Name == name);
                if (template == null)
                {
                    Debug.LogWarning(string.Format("CraftingCombinations::Load:: Could not find combination named [{0}]", name));
                    continue;
                }

                var unlocked = child.GetField("Unlocked").GetValue<bool>();
                template.Unlocked = unlocked;

                var craftedCount = child.GetField("CraftedCount").GetValue<int>();
                template.CraftedCount = craftedCount;
            }

            // Runs after every saved entry has been applied, so it sees the restored unlock state.
            LegacyUtilities.LoadCompletedMissionGyroPieces(this);
        }
    }
}
