using Prinelix.Crafting;
using UnityEngine;
using Prinelix;
using Prinelix.UI;
using Prinelix.Utilities;

namespace Prinelix.Crafting
{
    public class Construction_ARCH : Construction_PANEL, global::IHaveAttribute
    {
        [SerializeField]
        private Connector _doorConnector = null;
        [SerializeField]
        private Collider _wallCollider = null;

        //turn on wall collider, call base then turn wall collider back off
        public override void Place()
        {
            _wallCollider.enabled = true;
            base.Place();
            _wallCollider.enabled = false;
        }

        //turn on wall collider, call base
        public override void Destroy()
        {
            // The collider is switched on before base destruction and left on, since the object is
            // going away.
            _wallCollider.enabled = true;
            base.Destroy();
        }

        //Override the construction panel damage function so the arch can only be damaged while its door connector is valid
        public override void Damage(float damage, IBase damager)
        {
            // Damage from anything that is not a pickup, or whose owner cannot be found as a
            // player, is ignored entirely.
            var pickup = damager as IPickupable;
            if (pickup.IsNullOrDestroyed())
            {
                return;
            }

            var player = PlayerUtilities.GetPlayerFromId(pickup.OwnerId);
            if (player.IsNullOrDestroyed())
            {
                return;
            }

            // While the door connector is not valid the arch takes no damage and the owning player
            // is told why.
            if (!_doorConnector.IsValid)
            {
                LocalizedNotification notification = new LocalizedNotification(new Notification());
                notification.Priority = NotificationPriority.Low;
                notification.Duration = 4f;
                notification.PlayerId = player.Id;
                notification.MessageText.SetTerm("CONSTRUCTING_NTF_CANT_DESTROY_SUPPORTS_DOOR_DESC");
                notification.Raise();

                return;
            }
            base.Damage(damage, damager);

        }
    }
}
