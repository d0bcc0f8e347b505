/*
 * Blocks destruction of a pit unless the damage comes from an item owned by a known player and all
 * of the pit's connectors are valid. When a connector is invalid, the damaging player gets a brief
 * notice.
 */
using Prinelix.UI;
using Prinelix.Utilities;

namespace Prinelix.Crafting
{
    public class Construction_PIT : Constructing
    {
        #region Construction

        public override void Damage(float damage, IBase damager)
        {
            // Damage with no pickupable source or no resolvable owner is dropped without any
            // notice.
            var pickupable = damager as IPickupable;
            if (pickupable.IsNullOrDestroyed())
            {
                return;
            }

            var player = PlayerUtilities.GetPlayerFromId(pickupable.OwnerId);
            if (player.IsNullOrDestroyed())
            {
                return;
            }

            /* Pit can't be destroyed if there's something that relies on it */
            for (int i = 0; i < MyConnectors.Length; i++)
            {
                if (!MyConnectors[i].IsValid)
                {
                    // Shown only to the damaging player, for four seconds, before the damage is
                    // refused.
                    LocalizedNotification notification = new LocalizedNotification(new Notification())
                    {
                        Priority = NotificationPriority.Low,
                        Duration = 4.0f,
                        PlayerId = player.Id
                    };
                    notification.MessageText.SetTerm("CONSTRUCTING_NTF_CANT_DESTROY_ANOTHER_DEPENDS_DESC");
                    notification.Raise();
                    return;
                }
            }

            base.Damage(damage, damager);
        }

        #endregion
    }
}
