/*
 * Saves a crafting category to a JSON object and loads it back: its display name, term, required
 * tool type and subcategories. Save stores the subcategories as an object keyed "[0]", "[1]" and
 * so on. Load ignores those keys and reads the children in order.
 */
using System.Collections.Generic;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;

namespace Prinelix.Crafting
{
    public class CraftingCategory : ISaveable
    {
        public string Name = "Category Name Here";
        public string Term = string.Empty;
        public CraftingType ToolRequired = new CraftingType(AttributeType.None, InteractiveType.None);

        public List<CraftingSubcategory> Subcategories = new List<CraftingSubcategory>();

        public JObject Save()
        {
            JObject categoryData = new JObject();
            // Name and Term are trimmed on save, so surrounding whitespace never reaches the saved
            // data.
            categoryData.AddField(nameof(Name), Name.Trim());
            categoryData.AddField(nameof(Term), Term.Trim());
            categoryData.AddField(nameof(ToolRequired), SavingUtilities.Save(ToolRequired));
            
            JObject subcategoryDatas = new JObject();
            int index = 0;
            foreach(CraftingSubcategory subcategory in this.Subcategories)
            {
                JObject data = SavingUtilities.Save(subcategory);
                subcategoryDatas.AddField($"[{index++}]", data);
            }

            categoryData.AddField(nameof(Subcategories), subcategoryDatas);

            return categoryData;
        }

        public void Load(JObject data)
        {
            this.Name = data.GetField(nameof(Name)).GetValue<string>();
            
            JObject termData = data.GetField(nameof(Term));
            if(termData != null)
            {
                // terms were added at a later stage and may not be present in old data, which then should have the default value
                this.Term = termData.GetValue<string>();
            }

            JObject toolData = data.GetField(nameof(ToolRequired));
            // The tool type starts as INVALID rather than None before loading, so any field the
            // load does not set keeps INVALID instead of meaning no tool is needed.
            this.ToolRequired = new CraftingType(AttributeType.INVALID, InteractiveType.INVALID);
            SavingUtilities.Load(this.ToolRequired, toolData);

            JObject subcategoryDatas = data.GetField(nameof(Subcategories));
            if(subcategoryDatas != null && !subcategoryDatas.IsNull())
            {
                // Loaded subcategories are appended to the existing list without clearing it. Any
                // subcategory whose load reports failure is skipped rather than added.
                foreach(JObject subcategoryData in subcategoryDatas.Children)
                {
                    CraftingSubcategory subcategory = new CraftingSubcategory();
                    bool loaded = SavingUtilities.Load(subcategory, subcategoryData);
                    if(loaded)
                    {
                        this.Subcategories.Add(subcategory);
                    }
                }
            }
        }
    }
}
