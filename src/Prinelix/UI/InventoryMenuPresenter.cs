/*
 * Drives the player's radial inventory menu. RadialMenuInput subclasses turn the inventory button
 * into Show and Hide calls, either toggling on release or staying open while held, and raise
 * OpenKeyUp just before closing. InventoryMenuPresenter owns the player's slot storage and
 * rebuilds menu data from its non-empty slots whenever the menu is shown. While the menu is open
 * it swaps input maps and freezes mouse look. Element clicks select the item, pop it, or move it
 * into DestinationStorage. Input polling pauses while the storage menu is open, or for one frame
 * after SuspendInputThisFrame.
 */
using Prinelix.Events;
using Prinelix.Crafting;
using Prinelix.PostEffects;
using System;
using System.Collections.Generic;
using UnityEngine;
using Prinelix.Utilities;

namespace Prinelix.UI
{
    /// <summary>
    /// Base for per-frame menu input. Update polls CheckInput each frame, and subclasses call
    /// OnOpenKeyUp when the button closes the menu.
    /// </summary>
    public abstract class RadialMenuInput
    {
        protected readonly Rewired.Player Input = null;

        protected RadialMenuInput(Rewired.Player input)
        {
            Input = input;
        }

        /// <summary>
        /// Raised before the controller's Hide, so handlers still run while the menu is open.
        /// </summary>
        public event Action OpenKeyUp;

        public abstract void CheckInput();
        protected virtual void OnOpenKeyUp()
        {
            OpenKeyUp?.Invoke();
        }
    }

    /// <summary>
    /// Toggle mode: each release of the inventory button flips the menu. A release opens it when
    /// closed; when open, OpenKeyUp fires first and then the menu closes.
    /// </summary>
    public class ToggleRadialMenuInput : RadialMenuInput
    {
        private readonly IRadialMenuController _menu;

        public ToggleRadialMenuInput(IRadialMenuController menu, Rewired.Player input) : base(input)
        {
            _menu = menu;
        }

        public override void CheckInput()
        {
            if (Input.GetButtonUp(RewiredAction.Inventory_Menu))
            {
                if (!_menu.Open)
                {
                    _menu.Show();
                }
                else if (_menu.Open)
                {
                    OnOpenKeyUp();
                    _menu.Hide();
                }
            }
        }
    }

    /// <summary>
    /// Hold mode: pressing opens the menu, and it stays open only while the button is held. On the
    /// first frame the button is up with the menu open, OpenKeyUp fires and the menu hides.
    /// </summary>
    public class RockerRadialMenuInput : RadialMenuInput
    {
        private readonly IRadialMenuController _menu;

        public RockerRadialMenuInput(IRadialMenuController menu, Rewired.Player input) : base(input)
        {
            _menu = menu;
        }

        public override void CheckInput()
        {
            if (Input.GetButtonDown(RewiredAction.Inventory_Menu))
            {
                if (!_menu.Open)
                {
                    _menu.Show();
                }
            }
            else if (!Input.GetButton(RewiredAction.Inventory_Menu))
            {
                if (_menu.Open)
                {
                    OnOpenKeyUp();
                    _menu.Hide();
                }
            }
        }
    }

    public class InventoryMenuPresenter : MonoBehaviour, IRadialMenuController, INeedPlayerComponent
    {
        [SerializeField]
        private InventoryRadialMenuPresenter _radialPresenter = null;
        [SerializeField]
        private StorageMenuPresenter _storagePresenter = null;

        private bool _open = false;
        private IPlayer _player = null;
        private RadialMenuInput _input = null;
        /// <summary>
        /// Set by SuspendInputThisFrame. Update consumes it by skipping all input for exactly one
        /// frame.
        /// </summary>
        private bool _suspendInputThisFrame = false;

        public ISlotStorage<IPickupable> DestinationStorage { get; set; } // transition storage - this gets set and cleared within the manager

        /// <summary>
        /// The player's own inventory storage, taken in SetPlayer; it is null until then.
        /// </summary>
        public ISlotStorage<IPickupable> Storage { get; private set; }

        public bool Open => _open;
        IPlayer INeedPlayerComponent.Player => _player;

        /// <summary>
        /// Wires the radial presenter back to this controller and starts it hidden.
        /// OptionsAppliedEvent rebuilds the input object, so a changed toggle setting takes effect
        /// without restarting.
        /// </summary>
        private void Start()
        {
            _radialPresenter.Inventory = this;
            _radialPresenter.Title = "INVENTORY_MENU_BACKPACK_TITLE";
            _radialPresenter.SelectionChanged += RadialPresenter_SelectionChanged;
            _radialPresenter.ElementClick += RadialPresenter_ElementClick;
            _radialPresenter.ElementSecondaryClick += RadialPresenter_ElementSecondaryClick;
            _radialPresenter.Hide();
            EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
        }

        /// <summary>
        /// Update and OnDestroy use _player and _input directly, so SetPlayer must run before them.
        /// </summary>
        public void SetPlayer(IPlayer player)
        {
            _player = player;
            Storage = _player.Inventory.GetSlotStorage();
            InitializeInput(_player.Input);
        }

        private void OnDestroy()
        {
            _input.OpenKeyUp -= RadialMenuInput_OpenKeyUp;

            _radialPresenter.SelectionChanged -= RadialPresenter_SelectionChanged;
            _radialPresenter.ElementClick -= RadialPresenter_ElementClick;
            _radialPresenter.ElementSecondaryClick -= RadialPresenter_ElementSecondaryClick;
            EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
        }

        /// <summary>
        /// Recreates the input strategy from the ToggleRadialMenus option, detaching the previous
        /// object's handler before replacing it. Any value other than ON falls back to hold mode.
        /// </summary>
        private void InitializeInput(Rewired.Player input)
        {
            if (_input != null)
            {
                _input.OpenKeyUp -= RadialMenuInput_OpenKeyUp;
            }

            switch (global::Options.InputSettings.ToggleRadialMenus)
            {
                case Quality_OFF_ON.ON:
                    _input = new ToggleRadialMenuInput(this, input);
                    _input.OpenKeyUp += RadialMenuInput_OpenKeyUp;
                    break;
                case Quality_OFF_ON.OFF:
                default:
                    _input = new RockerRadialMenuInput(this, input);
                    _input.OpenKeyUp += RadialMenuInput_OpenKeyUp;
                    break;
            }
        }

        private void EventManager_OptionsAppliedEvent(OptionsAppliedEvent e)
        {
            InitializeInput(_player.Input);
        }

        private void Update()
        {
            if (_suspendInputThisFrame)
            {
                // The flag is cleared as it is consumed, so only the next frame is skipped.
                _suspendInputThisFrame = false;
                return;
            }

            // Do not allow the inventory input to overlap with the storage inputs - one at a time
            if (_storagePresenter.Open)
            {
                return;
            }

            // CheckInput may open or close the menu, so _open is read only after it.
            _input.CheckInput();

            if (!_open)
            {
                return;
            }

            _radialPresenter.UpdateSelector();

            // Steps through the stacked items of the hovered element: the positive axis goes left
            // and the negative axis goes right.
            if (_player.Input.GetButtonDown(RewiredAction.Radial_Menu_Navigation))
            {
                _radialPresenter.NavigateLeft();
            }
            else if (_player.Input.GetNegativeButtonDown(RewiredAction.Radial_Menu_Navigation))
            {
                _radialPresenter.NavigateRight();
            }
        }

        public void SuspendInputThisFrame()
        {
            _suspendInputThisFrame = true;
        }

        /// <summary>
        /// Runs when the button closes the menu. It confirms the hovered element, closes both
        /// storages and clears the transient destination, then restores the HUD that Show cleared.
        /// </summary>
        private void RadialMenuInput_OpenKeyUp()
        {
            _radialPresenter.SelectCurrentElement();

            Storage.Close();
            DestinationStorage?.Close();
            DestinationStorage = null;

            _player.PlayerUI.Refresh(RefreshUIMode.Refresh); // Refresh here since the main ui (crosshair) may have gotten cleared
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            // Also runs when focus returns, with the menu already closed.
            if (_open)
            {
                this.Hide();
                _player.PlayerUI.Refresh(RefreshUIMode.Refresh);
            }
        }

        /// <summary>
        /// Builds one list per non-empty slot, each holding one InventoryData per stacked object.
        /// For example, slots holding 2, 0 and 1 objects give two lists of sizes 2 and 1, so empty
        /// slots get no element.
        /// </summary>
        private IList<IList<InventoryData>> GetInventoryData()
        {
            IList<IList<InventoryData>> data = new List<IList<InventoryData>>();

            foreach (var slot in Storage.SlotData)
            {
                if (slot.Objects.Count == 0)
                {
                    continue;
                }

                List<InventoryData> setData = new List<InventoryData>();

                foreach (var obj in slot.Objects)
                {
                    InventoryData inventoryData = new InventoryData(obj);
                    setData.Add(inventoryData);
                }

                data.Add(setData);
            }

            return data;
        }

        /// <summary>
        /// Does nothing while already open. It opens the storage, enables the inventory map and
        /// disables the movement map, freezes look and clears the HUD before filling the radial
        /// menu. _open is set last.
        /// </summary>
        public void Show()
        {
            if (_open)
            {
                return;
            }

            Storage.Open();

            _player.Input.SetAndCacheMapsEnabled(true, RewiredMapCategory.Inventory); // Enable the inventory controls
            _player.Input.SetAndCacheMapsEnabled(false, RewiredMapCategory.Default); // Disable the movement controls

            _player.PlayerCamera.MouseLook.Freeze(true);
            _player.PlayerUI.Refresh(RefreshUIMode.Clear);


            IList<IList<InventoryData>> data = GetInventoryData();
            _radialPresenter.Initialize(data);
            _radialPresenter.Show();
            _open = true;
        }

        /// <summary>
        /// Reverses Show's input and camera changes but leaves Storage open and the HUD as it is.
        /// RadialMenuInput_OpenKeyUp and OnApplicationFocus do the extra cleanup each path needs.
        /// </summary>
        public void Hide()
        {
            if (!_open)
            {
                return;
            }

            _player.Input.SetAndCacheMapsEnabled(false, RewiredMapCategory.Inventory);
            _player.Input.SetAndCacheMapsEnabled(true, RewiredMapCategory.Default);

            _player.PlayerCamera.MouseLook.Freeze(false);

            _radialPresenter.Hide();
            _open = false;
        }

        /// <summary>
        /// Hovering an item element selects that item in the player's storage. The storage element
        /// is skipped because its data wraps no item.
        /// </summary>
        private void RadialPresenter_SelectionChanged(IRadialMenuElement<InventoryData> element)
        {
            StorageRadialMenuElement storageElement = element as StorageRadialMenuElement;
            if (!storageElement)
            {
                IPickupable pickupable = element.SelectedValue.Value;
                Storage.Select(pickupable);
            }
        }

        private void RadialPresenter_ElementClick(IRadialMenuElement<InventoryData> element)
        {
            StorageRadialMenuElement storageElement = element as StorageRadialMenuElement;
            if (storageElement != null)
            {
                // Open storage slot
                Hide();
                // Hands over to the storage menu, showing DestinationStorage with the player's
                // inventory as its destination, so the transfer direction is reversed.
                _storagePresenter.DestinationStorage = this.Storage;
                _storagePresenter.Show(DestinationStorage);
                return;
            }

            IPickupable pickupable = element.SelectedValue.Value;

            // With a destination present, a click moves the item only if the destination can take
            // it, then rebuilds the menu from the updated storage. Without one, the click selects
            // the item and closes the menu.
            if (DestinationStorage.IsNotNullOrDestroyed())
            {
                bool canPush = DestinationStorage.CanPush(pickupable);
                if (canPush)
                {
                    Storage.Pop(pickupable);
                    DestinationStorage.Push(pickupable);

                    // Update the data!
                    var data = GetInventoryData();
                    _radialPresenter.Initialize(data);
                    _radialPresenter.Refresh();
                }
                return;
            }
            else
            {
                Storage.Select(pickupable);
                Storage.Close();
                Hide();
            }
        }

        /// <summary>
        /// A secondary click pops the item out of the inventory and rebuilds the menu. Elements
        /// with no item, such as the empty-hand and storage entries, are ignored.
        /// </summary>
        private void RadialPresenter_ElementSecondaryClick(IRadialMenuElement<InventoryData> element)
        {
            IPickupable pickupable = element.SelectedValue?.Value;
            if (pickupable.IsNullOrDestroyed())
            {
                return;
            }

            Storage.Pop(pickupable);

            // Update the data
            var data = GetInventoryData();
            _radialPresenter.Initialize(data);
            _radialPresenter.Refresh();
        }
    }
}
