/*
 * Keeps a fixed set of slots for pickupable items, where each slot stacks items of one crafting
 * type up to a per-type limit. Push checks the item with CanPush, puts it in the first matching
 * slot that is not full or else the first empty one, parents it under the storage container and
 * raises Pushed; rejected items raise Pushed with false. Pop reverses this and clears a slot's
 * type once it is empty. Save writes the non-empty slots as lists of prefab data. Load creates the
 * items and queues forced pushes on the current level loader, so they arrive only when that loader
 * runs its deferred actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prinelix;
using Prinelix.Crafting;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
    [Serializable]
    public class SlotStorage : ISlotStorage<IPickupable>
    {
        public string Name { get; set; } = "Storage";
        public int SlotCount => _slotCount;
        public IList<StorageSlot<IPickupable>> SlotData => _slotData;
        public IList<IPickupable> Storage => _storage;
        public bool IsOpened => _isOpened;
        public bool Loaded => _loaded;
        /// <summary>
        /// Set by every successful Push and Pop, including the forced pushes that come from Load.
        /// </summary>
        public bool Modified => _modified;

        private const int DEFAULT_STACK_SIZE = 4;
        /// <summary>
        /// Per-type stack limits: containers and logs never stack, leaves and both arrow types
        /// stack to 24, and any type not listed here uses DEFAULT_STACK_SIZE, which is 4.
        /// </summary>
        private static readonly Dictionary<InteractiveType, int> STACK_SIZES = new Dictionary<InteractiveType, int>()
        {
            [InteractiveType.CONTAINER] = 1,
            [InteractiveType.CRAFTING_LEAVES] = 24,
            [InteractiveType.CRAFTING_LOG] = 1,
            [InteractiveType.TOOLS_ARROW] = 24,
            [InteractiveType.TOOLS_SPEARGUN_ARROW] = 24,
        };
        
        /// <summary>
        /// Types that stack by InteractiveType alone, ignoring AttributeType; see CheckTypesMatch.
        /// </summary>
        private static readonly List<InteractiveType> INTERACTIVE_ONLY_STACK_TYPES =
            new List<InteractiveType>() { InteractiveType.ANIMALS_FISH };

        /// <summary>
        /// Push sets this as each stored item's TransformParent.
        /// </summary>
        [SerializeField] private Transform _storageContainer;

        /// <summary>
        /// Number of slots that Initialize creates; SortSlots and Select(int) are also bounded by
        /// it.
        /// </summary>
        [SerializeField] private int _slotCount = 3;
        /// <summary>
        /// Turns on SortSlots; when it is off, emptied slots stay where they are.
        /// </summary>
        [SerializeField] private bool _sort;
        /// <summary>
        /// When false, CanPush rejects any item whose InteractiveType is CONTAINER.
        /// </summary>
        [SerializeField] private bool _storeOtherStorage;
        private bool _isOpened;
        private bool _loaded;
        private bool _modified;

        /// <summary>
        /// One entry per slot in display order; SortSlots reorders the entries.
        /// </summary>
        private List<StorageSlot<IPickupable>> _slotData = new List<StorageSlot<IPickupable>>();
        /// <summary>
        /// Flat list of every stored item, used for membership checks and the Get lookups; Push and
        /// Pop keep it in step with the slots' Objects lists.
        /// </summary>
        private List<IPickupable> _storage = new List<IPickupable>();

        /// <summary>
        /// Slot used by PopNext and set by Select; it can point to a slot that has since been
        /// emptied.
        /// </summary>
        private StorageSlot<IPickupable> _selectedSlot;

        public event Action<IPickupable> SelectionChanged;
        public event Action<IPickupable, bool> Pushed;
        public event Action<IPickupable> Popped;
        public event Action Opened;
        public event Action Closed;

        /// <summary>
        /// Each call appends another _slotCount slots instead of resetting the list.
        /// </summary>
        public void Initialize()
        {
            for (int i = 0; i < _slotCount; i++)
            {
                _slotData.Add(new StorageSlot<IPickupable>());
            }
        }

        /// <summary>
        /// Lets the owner drop every listener at once, as Interactive_STORAGE does when it is
        /// destroyed.
        /// </summary>
        public void ClearEventSubscribers()
        {
            SelectionChanged = null;
            Pushed = null;
            Popped = null;
            Opened = null;
            Closed = null;
        }

        /// <summary>
        /// Opened is what Interactive_STORAGE uses to load or generate its contents.
        /// </summary>
        public void Open()
        {
            _isOpened = true;
            OnOpened();
        }

        public void Close()
        {
            _isOpened = false;
            OnClosed();
        }

        public bool CanPush(IPickupable pickupable)
        {
            return CanPush(pickupable, false);
        }

        /// <summary>
        /// Null or destroyed items, items that cannot be picked up (unless forced) and items
        /// already stored fail silently. Disallowed containers and items with no free slot also
        /// raise Pushed with false, which SlotStorageAudio plays as the full sound.
        /// </summary>
        private bool CanPush(IPickupable pickupable, bool force)
        {
            if (BravaNia.IsNullOrDestroyed(pickupable) || !force && !pickupable.CanPickUp ||
                _storage.Contains(pickupable))
            {
                return false;
            }

            if (!_storeOtherStorage && pickupable.CraftingType.InteractiveType == InteractiveType.CONTAINER)
            {
                OnPushed(pickupable, false);
                return false;
            }

            // assign is false so a check alone does not stamp an empty slot's CraftingType.
            StorageSlot<IPickupable> slot = GetSlot(pickupable.CraftingType, false);

            if (slot == null)
            {
                OnPushed(pickupable, false);
                return false;
            }

            return true;
        }

        public bool Has(IPickupable pickupable)
        {
            return _storage.Contains(pickupable);
        }

        /// <summary>
        /// Items not in storage are ignored, so a second Pop of the same item does nothing.
        /// </summary>
        public void Pop(IPickupable pickupable)
        {
            if (!_storage.Contains(pickupable))
            {
                return;
            }
            
            pickupable.Release();
            _storage.Remove(pickupable);
            StorageSlot<IPickupable> slot = FindSlot(pickupable);

            if (slot != null)
            {
                slot.Objects.Remove(pickupable);

                // An emptied slot loses its type and, when sorting is on, moves toward the end.
                if (slot.Objects.Count == 0)
                {
                    slot.CraftingType = new CraftingType(AttributeType.None, InteractiveType.None);
                    SortSlots();
                }
            }

            OnPopped(pickupable);
            _modified = true;
        }

        /// <summary>
        /// Removes nothing. It keeps the current selection while that slot still holds items;
        /// otherwise it switches to the first slot whose first item matches the given item's type.
        /// It then raises SelectionChanged with that slot's first item, or with null if there is no
        /// match.
        /// </summary>
        public void PopNext(IPickupable pickupable)
        {
            if (_selectedSlot == null || _selectedSlot.Objects.Count == 0)
            {
                var foundSlot = FindSlot(pickupable.CraftingType);
                if (foundSlot != null)
                {
                    _selectedSlot = foundSlot;
                }
            }

            IPickupable selectedPickupable = null;

            if (_selectedSlot?.Objects.Count > 0)
            {
                selectedPickupable = _selectedSlot.Objects[0];
            }

            OnSelectionChanged(selectedPickupable);
        }

        public bool Push(IPickupable pickupable)
        {
            return Push(pickupable, false);
        }

        private bool Push(IPickupable pickupable, bool force)
        {
            if (CanPush(pickupable, force))
            {
                // Called again with assign true so that an empty slot takes on this item's type.
                StorageSlot<IPickupable> slot = GetSlot(pickupable.CraftingType);

                if (slot != null)
                {
                    _storage.Add(pickupable);
                    slot.Objects.Add(pickupable);
                    pickupable.transform.CheckForProjectilesInChildren();
                    pickupable.transform.parent = null;
                    pickupable.TransformParent = _storageContainer;
                    pickupable.Parent();
                    pickupable.transform.localPosition = Vector3.zero;
                    pickupable.transform.localRotation = Quaternion.identity;
                    pickupable.transform.localScale = Vector3.one;
                    _modified = true;
                    // Pushed(true) fires before pickupable.Store(), so listeners see the item
                    // already listed in storage.
                    OnPushed(pickupable, true);
                    pickupable.Store();
                    return true;
                }
            }

            return false;
        }

        public void Select(IPickupable pickupable)
        {
            // The selected slot becomes null if no slot holds the item, but SelectionChanged still
            // reports the given item.
            _selectedSlot = _slotData.FirstOrDefault(slot => slot.Objects.Contains(pickupable));

            OnSelectionChanged(pickupable);
        }

        public void Select(int index)
        {
            // Only the upper bound is checked; the index follows the current slot order, which
            // SortSlots can change.
            if (index < _slotCount)
            {
                _selectedSlot = _slotData[index];

                if (_selectedSlot.Objects?.Count > 0)
                {
                    OnSelectionChanged(_selectedSlot.Objects[0]);
                }
                else
                {
                    OnSelectionChanged(null);
                }
            }
        }

        public T Get<T>() where T : class, IPickupable
        {
            // Needs an exact runtime type match, so a stored subclass of T is not found; the
            // earliest stored match wins.
            IPickupable pickupable = _storage.Find(item => item.GetType() == typeof(T));
            return pickupable as T;
        }

        public T Get<T>(CraftingType craftingType) where T : class, IPickupable
        {
            // Compares the whole CraftingType with ==, unlike slot matching, which may ignore
            // AttributeType.
            IPickupable pickupable = _storage.Find(item => item.CraftingType == craftingType);
            return pickupable as T;
        }

        public T Get<T>(string referenceId) where T : class, IPickupable
        {
            IPickupable pickupable = _storage.Find(item => item.ReferenceId == referenceId);
            return pickupable as T;
        }

        public StorageSlot<IPickupable> FindSlot(CraftingType type)
        {
            return FindSlot(type.InteractiveType, type.AttributeType);
        }

        /// <summary>
        /// Only non-empty slots are checked, and only against their first item's type, not the
        /// slot's stored CraftingType.
        /// </summary>
        public StorageSlot<IPickupable> FindSlot(InteractiveType iType, AttributeType mType)
        {
            for (int i = 0; i < _slotData.Count; i++)
            {
                var slot = _slotData[i];

                if (slot.Objects.Count > 0)
                {
                    CraftingType craftingType = slot.Objects[0].CraftingType;

                    if (CheckTypesMatch(craftingType, iType, mType))
                    {
                        return slot;
                    }
                }
            }

            return null;
        }

        public StorageSlot<IPickupable> FindSlot(IPickupable pickupable)
        {
            for (int i = 0; i < _slotData.Count; i++)
            {
                var slot = _slotData[i];

                if (slot.Objects.Contains(pickupable))
                {
                    return slot;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs two passes: first a matching slot below its stack limit, then the first empty slot.
        /// With the default limit of 4, a fourth matching item joins a slot holding 3, while a
        /// fifth starts a new empty slot. Returns null when every slot is full or holds other
        /// types.
        /// </summary>
        public StorageSlot<IPickupable> GetSlot(InteractiveType interactiveType, AttributeType attributeType,
            bool assign = true)
        {
            for (int i = 0; i < _slotData.Count; i++)
            {
                var slot = _slotData[i];

                if (slot.Objects.Count > 0)
                {
                    CraftingType craftingType = slot.Objects[0].CraftingType;

                    if (slot.Objects.Count < GetStackSize(craftingType) &&
                        CheckTypesMatch(craftingType, interactiveType, attributeType))
                    {
                        return slot;
                    }
                }
            }

            for (int i = 0; i < _slotData.Count; i++)
            {
                var slot = _slotData[i];

                if (slot.Objects.Count == 0)
                {
                    // The stamped type stays on the slot until Pop resets it when the slot
                    // empties.
                    if (assign)
                    {
                        slot.CraftingType = new CraftingType(attributeType, interactiveType);
                    }

                    return slot;
                }
            }

            return null;
        }

        public StorageSlot<IPickupable> GetSlot(CraftingType type, bool assign = true)
        {
            return GetSlot(type.InteractiveType, type.AttributeType, assign);
        }

        /// <summary>
        /// Makes one forward pass that swaps each empty slot with its right neighbour, so an empty
        /// slot moves right. For example, [empty, A, B] becomes [A, empty, B] at i = 0 and then [A,
        /// B, empty] at i = 1.
        /// </summary>
        public void SortSlots()
        {
            if (!_sort)
            {
                return;
            }

            for (int i = 0; i < _slotCount; i++)
            {
                if (_slotData[i].Objects.Count == 0 && i + 1 < _slotCount)
                {
                    var slot = _slotData[i];
                    _slotData[i] = _slotData[i + 1];
                    _slotData[i + 1] = slot;
                }
            }
        }

        /// <summary>
        /// Limits depend only on InteractiveType; AttributeType never changes the stack size.
        /// </summary>
        private int GetStackSize(CraftingType type)
        {
            if (STACK_SIZES.TryGetValue(type.InteractiveType, out var stackSize))
            {
                return stackSize;
            }

            return DEFAULT_STACK_SIZE;
        }

        /// <summary>
        /// Compares only InteractiveType when either side has no AttributeType but a real
        /// InteractiveType, or when the requested type is listed in INTERACTIVE_ONLY_STACK_TYPES;
        /// otherwise both parts must match. For example, ANIMALS_FISH items with different
        /// attributes share a slot, while other items with different attributes do not.
        /// </summary>
        private bool CheckTypesMatch(CraftingType craftingType, InteractiveType interactiveType, AttributeType attributeType)
        {
            if (craftingType.AttributeType == AttributeType.None && craftingType.InteractiveType != InteractiveType.None ||
                attributeType == AttributeType.None && interactiveType != InteractiveType.None ||
                INTERACTIVE_ONLY_STACK_TYPES.Contains(interactiveType))
            {
                return craftingType.InteractiveType == interactiveType;
            }
            else
            {
                return craftingType.AttributeType == attributeType && craftingType.InteractiveType == interactiveType;
            }
        }

        /// <summary>
        /// Writes a "Slots" array with one entry per non-empty slot, each an array of prefab data.
        /// Empty slots are skipped, so slot positions are not kept, and Load places the items again
        /// through Push.
        /// </summary>
        public JObject Save()
        {
            JObject data = new JObject();
            JObject storageObject = new JObject();

            for (int i = 0; i < _slotData.Count; i++)
            {
                StorageSlot<IPickupable> slot = _slotData[i];

                if (slot.Objects.Count == 0)
                    continue;

                JObject jSlot = new JObject();

                for (int j = 0; j < slot.Objects.Count; j++)
                {
                    IPickupable pickupable = slot.Objects[j];
                    JObject prefabData = SavingUtilities.SavePrefabToJObject(pickupable);

                    if (prefabData != null)
                    {
                        jSlot.Add(prefabData);
                    }
                    else
                    {
                        // An item that fails to serialize is logged and left out of the save.
                        Debug.LogError(
                            $"Inventory::Save:: Error saving an instantiated object.\n\nName: {pickupable.gameObject.name}\nReference Id: {pickupable.ReferenceId}");
                    }
                }

                storageObject.Add(jSlot);
            }

            data.AddField("Slots", storageObject);

            return data;
        }

        /// <summary>
        /// A missing or null "Slots" field still marks the storage as loaded. Items are created
        /// here but pushed only when LevelLoader.CurrentLoader runs its deferred actions, so a
        /// loader that runs DeferredLoading afterwards must be current, as StorageUtilities
        /// arranges.
        /// </summary>
        public void Load(JObject data)
        {
            JObject slotsData = data.GetField("Slots");

            if (slotsData != null && !slotsData.IsNull())
            {
                for (int i = 0; i < slotsData.Children.Count; i++)
                {
                    var slotData = slotsData.Children[i];

                    if (slotData != null && !slotData.IsNull())
                    {
                        for (int j = 0; j < slotData.Children.Count; j++)
                        {
                            var itemData = slotData.Children[j];
                            SaveablePrefab prefab = SavingUtilities.LoadPrefabFromJData(itemData);
                            
                            if (prefab != null)
                            {
                                IPickupable pickupable = prefab.GetInterface<IPickupable>();
                                pickupable.CanPickUp = true;
                                // force skips only the CanPickUp check in CanPush; the container
                                // rule and slot capacity still apply.
                                LevelLoader.CurrentLoader.DeferredLoading.Add(() => { Push(pickupable, true); });
                            }
                        }
                    }
                }
            }

            _loaded = true;
        }
        
        protected virtual void OnSelectionChanged(IPickupable pickupable)
        {
            SelectionChanged?.Invoke(pickupable);
        }

        /// <summary>
        /// CanPush raises this with false, so a failure can fire from a check that pushes nothing.
        /// </summary>
        protected virtual void OnPushed(IPickupable pickupable, bool success)
        {
            Pushed?.Invoke(pickupable, success);
        }

        protected virtual void OnPopped(IPickupable pickupable)
        {
            Popped?.Invoke(pickupable);
        }
        
        protected virtual void OnOpened()
        {
            Opened?.Invoke();
        }

        protected virtual void OnClosed()
        {
            Closed?.Invoke();
        }
    }
}
