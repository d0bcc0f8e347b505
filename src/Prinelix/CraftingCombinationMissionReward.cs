/*
 * Reward that unlocks one named crafting combination for every registered player. The reward's
 * name and icon come from the CraftingCombinations lookups keyed by _craftingCombinationName.
 * DoReward looks the combination up in each player's own crafter, marks it unlocked and raises an
 * immediate eight-second notification for it.
 */
using Prinelix.Crafting;
using Prinelix.Language;
using Prinelix.UI;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// This reward unlocks a crafting combination for the player(s).
    /// </summary>
    public class CraftingCombinationMissionReward : MissionRewardBase
    {
        /// <summary>
        /// Key shared by the static lookups and by each player's combination list.
        /// </summary>
        [SerializeField]
        private string _craftingCombinationName;

        public override string Name
        {
            get
            {
                return CraftingCombinations.GetCombinationTerm(_craftingCombinationName);
            }
        }

        public override int Quantity
        {
            get
            {
                // Unlocking a combination counts as a single item.
                return 1;
            }
        }

        public override Sprite GetIcon()
        {
            return CraftingCombinations.GetCombinationIcon(_craftingCombinationName);
        }

        public override void DoReward()
        {
            // Notify the player.
            foreach (IPlayer player in PlayerRegistry.AllPlayers)
            {
                // Get the combination and unlock it.
                CraftingCombination craftingCombination = player.Crafter.CraftingCombinations.GetCombination(_craftingCombinationName);
                craftingCombination.Unlocked = true;

                // Fancy notification.
                LocalizedNotification notification = new LocalizedNotification(new Notification());
                notification.Priority = NotificationPriority.Immediate;
                notification.Duration = 8.0f;
                notification.MessageText.SetTerm("MISSIONS_MISSION_CRAFTING_COMBINATION_UNLOCK_NTF");
                // The combination's term fills the message argument, so the notification names the
                // unlocked recipe.
                notification.MessageText.SetArgs(craftingCombination.Term);
                notification.Raise();
            }
        }
    }
}
