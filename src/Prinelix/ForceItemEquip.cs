/*
 * Makes the nearest player select an item of a configured crafting type, taking it from storage.
 * DoForceEquipItem finds the closest player, passing 3.3000002 as the limit, and selects whatever
 * GetPlayerItem returns.
 */
using Prinelix.Crafting;
using Prinelix.Utilities;
using Sirenix.OdinInspector;
using System.Linq;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// A class for forcing a player to equip an item
    /// </summary>
    public class ForceItemEquip : SerializedMonoBehaviour
    {
        [SerializeField]
        private ICraftingTypeProvider _craftingTypeProvider;

        public void DoForceEquipItem()
        {
            IPlayer player = PlayerUtilities.FindClosestPlayer(transform.position, 3.3000002f);

            if (BravaNia.IsNullOrDestroyed(player))
            {
                return;
            }

            IPickupable item = GetPlayerItem(player, _craftingTypeProvider.GetCraftingType());

            if (!BravaNia.IsNullOrDestroyed(item))
            {
                player.Holder.Select(item);
            }
        }

        private IPickupable GetPlayerItem(IPlayer player, CraftingType type)
        {
            IPickupable item = null;

            // Returns null when the held object already has this type, so nothing is reselected;
            // with nothing held the comparison fails and storage is searched.
            if (player.Holder.CurrentObject?.CraftingType == type)
            {
                return item;
            }

            item = player.Holder.Storage.Get<IPickupable>(type);

            return item;
        }
    }
}
