using Prinelix.Language;
using Prinelix.UI;
using UnityEngine;
using Prinelix.Utilities;

namespace Prinelix
{
    /// <summary>
    /// This reward spawns an item and can be sent directly to the player's inventory.
    /// </summary>
    public class ItemMissionReward : MissionRewardBase
    {
        [SerializeField]
        private InteractiveObject _reward;

        [SerializeField]
        private int _quantity = 1;
        
        public override string Name { get { return _reward.DisplayName; } }

        public override int Quantity { get { return _quantity; } }

        public override Sprite GetIcon()
        {
            // Icons are loaded from Resources under the item type's name. The result is null if no
            // sprite with that name exists.
            var spriteName = "Icons/Medium/" + _reward.CraftingType.InteractiveType.ToString();
            Sprite rewardSprite = Resources.Load<Sprite>(spriteName);
            return rewardSprite;
        }

        public override void DoReward()
        {
            // A single copy is created and goes to at most one player, namely the first whose
            // storage accepts it.
            InteractiveObject rewardCopy = GameObject.Instantiate(_reward);

            for (int i = 0; i < PlayerRegistry.AllPlayers.Count; i++)
            {
                IPlayer player = PlayerRegistry.AllPlayers[i];
                // If the player can push the object, push it to their inventory.
                if (player.Holder.Storage.CanPush(rewardCopy))
                {
                    // Add to player.
                    player.Holder.Storage.Push(rewardCopy);

                    // Notify the player.
                    PlatformLocalizedText storeText = new PlatformLocalizedText();
                    storeText.SetTerm("INVENTORY_MENU_NTF_ITEM_STORED_DESC");
                    storeText.SetArgs(rewardCopy.DisplayName);
                    storeText.SetActions(RewiredAction.Inventory_Menu);
                    LocalizedNotification notification = new LocalizedNotification(new Notification());
                    notification.Priority = NotificationPriority.Immediate;
                    notification.Duration = 8.0f;
                    notification.PlayerId = player.Id;
                    notification.SurviveSuspension = true;
                    notification.MessageText = storeText;
                    notification.Raise();

                    // We pushed to a player, exit.
                    return;
                }
            }

            // If we couldn't store it to the player's inventory,
            // just drop it in front of them.
            rewardCopy.transform.position = PlayerRegistry.AllPlayers.FirstOrDefault_NonAlloc().transform.position;
        }
    }
}
