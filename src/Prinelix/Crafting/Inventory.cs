/*
 * Backs the player's inventory with a serialized slot storage and reacts to its events. Awake
 * names and initializes the storage and subscribes to Pushed and Popped, and OnDestroy
 * unsubscribes them. Start looks up the world object that becomes the parent of popped items. A
 * failed push raises a low-priority "not enough room" notification, and the first successful push
 * raises one immediate hint that names the item and the inventory action. Save and Load pass
 * straight through to the slot storage.
 */
using Prinelix.Events;
using Prinelix.Language;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using System;
using UnityEngine;

namespace Prinelix.Crafting
{
    public class Inventory : MonoBehaviour, ISlotStorageProvider<IPickupable>, INeedPlayerComponent, ISaveable
    {
        [SerializeField]
        private SlotStorage _slotStorage = null;

        private IPlayer _player = null;
        private IDynamicParentProvider _dynamicParenter = null;
        /// <summary>
        /// True until the first successful push, then cleared after the one-time hint so later
        /// pushes stay silent. Save only covers the slot storage, so this flag starts true again on
        /// every new instance.
        /// </summary>
        private bool _firstPush = true;

        public ISlotStorage<IPickupable> GetSlotStorage()
        {
            return this._slotStorage;
        }

        IPlayer INeedPlayerComponent.Player => _player;
        public void SetPlayer(IPlayer player)
        {
            _player = player;
        }

        private void Awake()
        {
            // The storage name is a localization term, the same one the inventory menu uses as its
            // title.
            _slotStorage.Name = "INVENTORY_MENU_BACKPACK_TITLE";
            _slotStorage.Initialize();
            _slotStorage.Pushed += SlotStorage_Pushed;
            _slotStorage.Popped += SlotStorage_Popped;
        }

        private void Start()
        {
            // Start runs after Awake, so _dynamicParenter stays null until then. A pop before
            // Start, or with no StrandedWorld in the scene, takes the null branch in
            // SlotStorage_Popped.
            _dynamicParenter = FindObjectOfType<StrandedWorld>();
        }
        private void OnDestroy()
        {
            _slotStorage.Pushed -= SlotStorage_Pushed;
            _slotStorage.Popped -= SlotStorage_Popped;
        }

        private void SlotStorage_Pushed(IPickupable pickupable, bool success)
        {
            if (!success)
            {
                UI.LocalizedNotification notification = new LocalizedNotification(new UI.Notification());
                notification.Priority = NotificationPriority.Low;
                notification.Duration = 4f;
                // Reads _player.Id, so SetPlayer must have run before any push reaches this
                // handler.
                notification.PlayerId = _player.Id;
                notification.MessageText.SetTerm("INVENTORY_MENU_NTF_NOT_ENOUGH_ROOM_DESC");
                notification.Raise();
                return;
            }

            if (_firstPush)
            {
                PlatformLocalizedText text = new PlatformLocalizedText();
                text.SetTerm("INVENTORY_MENU_NTF_ITEM_STORED_DESC");
                text.SetArgs(new string[] { pickupable.DisplayName });
                text.SetActions(new int[] { RewiredAction.Inventory_Menu });

                UI.LocalizedNotification notification = new LocalizedNotification(new UI.Notification());
                notification.Priority = NotificationPriority.Immediate;
                notification.Duration = 8f;
                notification.PlayerId = _player.Id;
                notification.MessageText = text;
                notification.Raise();
                // Cleared only on the success path, so a failed first push still leaves the hint
                // for the next successful one.
                _firstPush = false;
            }
        }

        private void SlotStorage_Popped(IPickupable pickupable)
        {
            // The item is detached from the inventory before its new parent is assigned and
            // applied by Parent().
            pickupable.transform.parent = null;
            pickupable.TransformParent = _dynamicParenter == null ? null : _dynamicParenter.GetParent();
            pickupable.Parent();
        }

        public JObject Save()
        {
            JObject result = _slotStorage.Save();
            return result;
        }

        public void Load(JObject data)
        {
            _slotStorage.Load(data);
        }
    }
}
