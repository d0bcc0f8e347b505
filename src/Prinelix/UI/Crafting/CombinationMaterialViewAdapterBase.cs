/*
 * Contract for one material entry: its icon, required quantity and whether enough is held.
 */
using Prinelix.Crafting;
using UnityEngine;

namespace Prinelix.UI.Crafting
{
    public abstract class CombinationMaterialViewAdapterBase : ViewAdapterBase
    {
        public abstract void SetIcon(CraftingType type);

        public abstract void SetRequired(int value);

        public abstract void SetEnough(bool value);
    }
}
