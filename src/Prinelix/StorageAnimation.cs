/*
 * Drives an Animator from a slot storage's open and close events by setting the "Open" or "Close"
 * trigger. Awake gets the storage from the provider, and OnDestroy unsubscribes.
 */
using Prinelix.Crafting;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Prinelix
{
    public class StorageAnimation : SerializedMonoBehaviour
    {
        [SerializeField]
        private ISlotStorageProvider<IPickupable> _slotStorageProvider;
        [SerializeField]
        private Animator _animator;

        private ISlotStorage<IPickupable> _slotStorage;
        
        private void Awake()
        {
            _slotStorage = _slotStorageProvider.GetSlotStorage();

            if (_slotStorage != null)
            {
                _slotStorage.Opened += SlotStorage_Opened;
                _slotStorage.Closed += SlotStorage_Closed;
            }
        }

        private void OnDestroy()
        {
            if (_slotStorage != null)
            {
                _slotStorage.Opened -= SlotStorage_Opened;
                _slotStorage.Closed -= SlotStorage_Closed;
            }
        }
        
        private void SlotStorage_Opened()
        {
            TriggerAnimation("Open");
        }

        private void SlotStorage_Closed()
        {
            TriggerAnimation("Close");
        }

        private void TriggerAnimation(string triggername)
        {
            if (string.IsNullOrEmpty(triggername))
            {
                return;
            }

            // Both triggers are cleared first because an Animator trigger stays set until it is
            // consumed. Without this, a quick open then close could leave a stale trigger to fire
            // later.
            _animator.ResetTrigger("Open");
            _animator.ResetTrigger("Close");
            _animator.SetTrigger(triggername);
        }
    }
}
