/*
 * Wraps a SlotStorage in a world object that fills its slots lazily, on first open, from saved
 * JSON if a save was loaded and otherwise from a weighted loot table. Opening the inner
 * SlotStorage calls SlotStorage_Opened, which does the one-time fill and then raises Opened. Save
 * writes the live slot contents only once they have changed, and otherwise passes the loaded JSON
 * through untouched, so an unopened container keeps its saved contents without spawning them. The
 * object can also be attached, which turns physics and dragging off until it is detached.
 */
using System;
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Obfuscated;
using Prinelix.Obfuscated.Users;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using MEC;
using UnityEngine;

namespace Prinelix.Crafting
{
    public class Interactive_STORAGE : InteractiveObject, ISlotStorageProvider<IPickupable>, IAttachable
    {
         public bool CanAttach { get => _canAttach; set => _canAttach = value; }
         public bool IsAttached => _isAttached;
         public event AttachableEventHandler<IAttachable> Detached;
         public IAttachingAnchor AttachingAnchor => _attachingAnchor;

         [Header("ATTACHING")]
         [SerializeField]
         private bool _canAttach;
         private bool _isAttached;
         private IAttachingAnchor _attachedAnchor;
         [SerializeField]
         private StaticAttachingAnchor _attachingAnchor;

         public event Action<Interactive_STORAGE> Opened;
         public event Action<string> StorageNameChanged;
         
         [SerializeField]
         private SlotStorage _slotStorage;
         [SerializeField]
         private bool _spawnItemLoot;
         [SerializeField]
         private LootSpawn.LootItem[] _itemLoot;
         /// <summary>
         /// Raw "Storage" JSON from Load. The first open consumes it, and Save writes it back
         /// unchanged while the slots are unmodified.
         /// </summary>
         private JObject _storageData;
         /// <summary>
         /// Limits loot generation to one time; Load also sets it when saved storage exists.
         /// </summary>
         private bool _lootspawned;

         public ISlotStorage<IPickupable> GetSlotStorage()
         {
              return _slotStorage;
         }

         protected override void Awake()
         {
              base.Awake();
              _slotStorage.Name = DisplayName;
              _slotStorage.Opened += SlotStorage_Opened;
              // Creates the empty slots. This must run before any Push, because GetSlot only
              // searches slots that already exist.
              _slotStorage.Initialize();
         }
         
         protected override void OnDisplayNameChanged()
         {
              base.OnDisplayNameChanged();
              _slotStorage.Name = DisplayName;
              OnStorageNameChanged();
         }

         public override void OnDestroy()
         {
              _slotStorage.ClearEventSubscribers();
              StorageNameChanged = null;
              Opened = null;
              Detached = null;
              base.OnDestroy();
         }

         private void SlotStorage_Opened()
         {
              // Saved data takes priority over loot. Loaded stops a later open from loading the
              // same data again.
              if (_storageData != null && !_storageData.IsNull() && !_slotStorage.Loaded)
              {
                   StorageUtilities.LoadStorage(_slotStorage, _storageData);
              }
              else if (_spawnItemLoot && !_lootspawned)
              {
                   _lootspawned = true;
                   
                   // Each slot gets one weighted pick, but Push may stack several picks into one
                   // slot, which leaves later slots empty.
                   for (int i = 0; i < _slotStorage.SlotCount; i++)
                   {
                        float randomChance = UnityEngine.Random.value;
                        var selectedLoot = LootSpawn.ChooseItem(_itemLoot, randomChance);
                        var lootItem = selectedLoot.Item;

                        if (lootItem != null)
                        {
                             GameObject cloneObject = Instantiate(lootItem);
                             InteractiveObject pickupable = cloneObject.GetComponent<InteractiveObject>();
                             // A clone that cannot be stored is logged and destroyed rather than
                             // left in the scene.
                             if (pickupable != null && pickupable.CanPickUp)
                             {
                                  _slotStorage.Push(pickupable);
                             }
                             else
                             {
                                  Debug.LogWarning($"Interactive Storage :: Failed to generate Item - {cloneObject.name}");
                                  BravaNia.Destroy(cloneObject);
                             }
                             
                        }
                   }
                   
                   // Counted once per loot fill, not once per item.
                   EventManager.RaiseEvent(new AddStatsEvent(0, new Stats() { ItemsLooted = 1 }));
              }
              
              // Raised on every open, after any load or loot fill has been started.
              OnOpened(this);
         }

         protected virtual void OnOpened(Interactive_STORAGE storage)
         {
              Opened?.Invoke(this);
         }

         protected virtual void OnStorageNameChanged()
         {
              StorageNameChanged?.Invoke(DisplayName);
         }

         public override bool Store()
         {
              // Detaching first re-enables physics and notifies Detached before the base storing
              // runs.
              Detach();
              return base.Store();
         }

         /// <summary>
         /// Repeated calls while attached do nothing.
         /// </summary>
         public void Attach(IAttachingAnchor anchor)
         {
              if (!_isAttached)
              {
                   _isAttached = true;
                   DisablePhysics();
                   CanDrag = false;
              }
         }

         public void Detach()
         {
              if (_isAttached)
              {
                   _isAttached = false;
                   EnablePhysics();
                   OnDetached(this);
                   CanDrag = true;
              }
         }

         protected virtual void OnDetached(IAttachable sender)
         {
              // Detached is one-shot: subscribers are dropped after each detach and must
              // re-subscribe to hear the next one.
              Detached?.Invoke(sender);
              Detached = null;
         }

         public override JObject Save()
         {
              var data = base.Save();
              // Unmodified storage reuses the loaded JSON, which may be null, so nothing is
              // serialized from slots that were never loaded.
              var storageData = _slotStorage.Modified ? _slotStorage.Save() : _storageData;
              
              if (storageData != null)
              {
                   data.AddField("Storage", storageData);
              }

              return data;
         }

         public override void Load(JObject data)
         {
              base.Load(data);
              _storageData = data.GetField("Storage");

              if (_storageData != null)
              {
                   // Any saved storage, even an empty one, blocks loot generation on later opens.
                   _lootspawned = true;
              }
         }
         
    }
}
