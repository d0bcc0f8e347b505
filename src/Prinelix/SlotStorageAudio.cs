/*
 * Plays sounds for a slot storage's events. Open and close play in 3D at this object's position on
 * the FX channel with very near roll-off, while pushes and pops play in 2D on the UI channel.
 * Awake gets the storage from the provider once, and OnDestroy removes the four handlers.
 */
using System;
using Prinelix.Crafting;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Prinelix
{
    public class SlotStorageAudio : SerializedMonoBehaviour
    {
        [InfoBox("Storage audio events are wired up in code. Do not wire up in inspector!", InfoMessageType.Warning)]
        [SerializeField]
        private ISlotStorageProvider<IPickupable> _slotStorageProvider;
        [SerializeField]
        private AudioClip _openedClip;
        [SerializeField]
        private AudioClip _closedClip;
        [SerializeField]
        private AudioClip _storedClip;
        [SerializeField]
        private AudioClip _poppedClip;
        [SerializeField]
        private AudioClip _fullClip;
        
        private ISlotStorage<IPickupable> _slotStorage;

        private void Awake()
        {
            _slotStorage = _slotStorageProvider.GetSlotStorage();
            
            // A provider may return no storage, in which case this component plays nothing.
            if (_slotStorage != null)
            {
                _slotStorage.Opened += SlotStorage_Opened;
                _slotStorage.Closed += SlotStorage_Closed;
                _slotStorage.Pushed += SlotStorage_Pushed;
                _slotStorage.Popped += SlotStorage_Popped;
            }
        }

        private void OnDestroy()
        {
            if (_slotStorage != null)
            {
                _slotStorage.Opened -= SlotStorage_Opened;
                _slotStorage.Closed -= SlotStorage_Closed;
                _slotStorage.Pushed -= SlotStorage_Pushed;
                _slotStorage.Popped -= SlotStorage_Popped;
            }
        }
        
        private void SlotStorage_Opened()
        {
            AudioManager.GetAudioPlayer().Play3D(_openedClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.VeryNear,
                AudioPlayMode.Single);
        }

        private void SlotStorage_Closed()
        {
            AudioManager.GetAudioPlayer().Play3D(_closedClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.VeryNear,
                AudioPlayMode.Single);
        }
        
        private void SlotStorage_Pushed(IPickupable pickupable, bool success)
        {
            // Failed pushes play the full clip instead; CanPush raises these for rejected
            // containers or when no slot is free.
            AudioManager.GetAudioPlayer().Play2D(success ? _storedClip : _fullClip, AudioMixerChannel.UI, AudioPlayMode.Single);
        }

        private void SlotStorage_Popped(IPickupable pickupable)
        {
            AudioManager.GetAudioPlayer().Play2D(_poppedClip, AudioMixerChannel.UI, AudioPlayMode.Single);
        }
    }
}
