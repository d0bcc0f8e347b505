/*
 * Shows the contents of the slot storage that the player's raycaster points at as a radial menu,
 * and moves clicked items into a destination storage. SetPlayer must run before Update or
 * OnDestroy, because it caches the raycaster and builds the input handler they use. The handler is
 * chosen from the toggle option and given this presenter as its controller, and its OpenKeyUp
 * event closes and clears the shown storage. Show opens the storage, switches input maps to the
 * inventory category, freezes mouse look and fills the radial presenter with one list per slot;
 * Hide undoes the map and camera changes.
 */
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Utilities;
using Rewired;
using System.Collections.Generic;
using UnityEngine;
using CraftingRaycaster = Prinelix.Crafting.Raycaster;

namespace Prinelix.UI
{
    using Player = Rewired.Player;
    public class StorageMenuPresenter : MonoBehaviour, IRadialMenuController, INeedPlayerComponent, IGameActionProvider
    {
        [SerializeField]
        private StorageRadialMenuPresenter _radialPresenter;

        [SerializeField]
        private InventoryMenuPresenter _inventoryMenuPresenter;

        /// <summary>
        /// Set only at the end of Show(storage) and in Hide, so a second Show while open and a Hide
        /// while closed do nothing.
        /// </summary>
        private bool _open;
        /// <summary>
        /// Holds the single prompt action configured in SetPlayer and is returned as is by
        /// GetGameActions.
        /// </summary>
        private List<IGameAction> _gameActions = new List<IGameAction>();
        private GameAction _gameAction = new GameAction();
        private IPlayer _player;
        private CraftingRaycaster _raycaster;
        private RadialMenuInput _input;
        /// <summary>
        /// The storage being shown, assigned in Show(storage) and cleared to null by
        /// RadialMenuReset.
        /// </summary>
        private ISlotStorage<IPickupable> _storage;

        /// <summary>
        /// Where clicked items are pushed; the parameterless Show sets it to the inventory menu's
        /// storage, and a caller of Show(storage) must set it before an item element is clicked.
        /// </summary>
        public ISlotStorage<IPickupable> DestinationStorage { get; set; }

        public bool Open { get { return _open; } }

        IPlayer INeedPlayerComponent.Player { get { return _player; } }

        private void Start()
        {
            _radialPresenter.ElementClick += RadialPresenter_ElementClick;
            EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
        }

        /// <summary>
        /// Caches the raycaster, fills in the open prompt shown while looking at closed storage,
        /// and builds the input handler.
        /// </summary>
        public void SetPlayer(IPlayer player)
        {
            _player = player;
            _raycaster = _player.GameInput.Raycaster;
            _gameAction.PlayerActionRequiredDescription = "PLAYER_ACTION_PRESS";
            _gameAction.ElementRequiredId = RewiredAction.Inventory_Menu;
            _gameAction.ResultingActionDescription = "ITEM_INTERACTION_DESCRIPTION_OPEN";
            _gameActions.Add(_gameAction);
            InitializeInput(_player.Input);
        }

        private void OnDestroy()
        {
            _input.OpenKeyUp -= RadialMenuInput_OpenKeyUp;
            _radialPresenter.ElementClick -= RadialPresenter_ElementClick;
            EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
        }

        private void InitializeInput(Player input)
        {
            // Unhooks the previous handler so a rebuilt one does not leave the old handler also
            // raising OpenKeyUp into this presenter.
            if (_input != null)
            {
                _input.OpenKeyUp -= RadialMenuInput_OpenKeyUp;
            }

            // Only ON gives toggle input; every other value falls back to rocker input.
            switch (Options.InputSettings.ToggleRadialMenus)
            {
                case Quality_OFF_ON.ON: { _input = new ToggleRadialMenuInput(this, input); } break;
                default: { _input = new RockerRadialMenuInput(this, input); } break;
            }
            _input.OpenKeyUp += RadialMenuInput_OpenKeyUp;
        }

        /// <summary>
        /// Rebuilding here makes a changed toggle setting take effect as soon as options are
        /// applied.
        /// </summary>
        private void EventManager_OptionsAppliedEvent(OptionsAppliedEvent e)
        {
            InitializeInput(_player.Input);
        }

        private void Update()
        {
            // don't take input if inventoryMenu is open
            if (_inventoryMenuPresenter.Open)
            {
                return;
            }
            // Runs whether or not the menu is open, so the handler can act while the menu is
            // closed.
            _input.CheckInput();
            if (!_open)
            {
                return;
            }
            _radialPresenter.UpdateSelector();

            // A positive press navigates left and a negative press right; only one of them is
            // handled per frame.
            if (_player.Input.GetButtonDown(RewiredAction.Radial_Menu_Navigation))
            {
                _radialPresenter.NavigateLeft();
            }
            // we want holding to rotate within the same item, so negative button may conflict with this
            // but single pressing the negative should go to the next item rather than further down the list
            // so we support that for that secondary usage
            else if (_player.Input.GetNegativeButtonDown(RewiredAction.Radial_Menu_Navigation))
            {
                _radialPresenter.NavigateRight();
            }
        }

        private void RadialMenuInput_OpenKeyUp()
        {
            RadialMenuReset();
        }

        /// <summary>
        /// Closes the storage, clears both storage references, restores the regular UI and keeps
        /// the inventory menu from taking input in the frame this happens.
        /// </summary>
        private void RadialMenuReset()
        {
            // some things might close our inventory before us, and we don't want errors about that
            if (_storage != null)
            {
                _storage.Close();
            }
            _storage = null;
            DestinationStorage = null;
            _player.PlayerUI.Refresh(RefreshUIMode.Refresh);
            _inventoryMenuPresenter.SuspendInputThisFrame();
        }

        /// <summary>
        /// Runs on both gaining and losing focus, hiding the menu and releasing the storage either
        /// way.
        /// </summary>
        private void OnApplicationFocus(bool hasFocus)
        {
            Hide();
            RadialMenuReset();
        }

        /// <summary>
        /// Builds one inner list per slot that holds objects and skips empty slots, so slots
        /// holding 2, 0 and 1 objects give two lists of 2 and 1, and list positions need not match
        /// slot indices.
        /// </summary>
        private IList<IList<InventoryData>> GetInventoryData()
        {
            IList<IList<InventoryData>> result = new List<IList<InventoryData>>();

            foreach (var element in _storage.SlotData)
            {
                if (element.Objects.Count == 0)
                {
                    continue;
                }

                List<InventoryData> inventoryDataList = new List<InventoryData>();
                foreach (var item in element.Objects)
                {
                    InventoryData data = new InventoryData(item);
                    inventoryDataList.Add(data);
                }
                result.Add(inventoryDataList);
            }

            return result;
        }

        #region IGameActionProvider
        /// <summary>
        /// Returns a list of game actions for the game action text display. 
        /// </summary>
        /// <returns></returns>
        IEnumerable<IGameAction> IGameActionProvider.GetGameActions()
        {
            // The cast yields null when the raycaster's object is not a storage provider, and no
            // prompt is returned then or when its storage is already opened.
            ISlotStorageProvider<IPickupable> provider = _raycaster.CurrentObject as ISlotStorageProvider<IPickupable>;
            if (!provider.IsNullOrDestroyed())
            {
                ISlotStorage<IPickupable> storage = provider.GetSlotStorage();
                // if we don't have one showing, we have our text
                if (!storage.IsNullOrDestroyed() && !storage.IsOpened)
                {
                    return _gameActions;
                }
            }
            return null;
        }
        #endregion

        #region IRadialMenuController
        public void Show()
        {
            // Opens only storage not already opened by something else, and sends clicked items to
            // the inventory menu's storage.
            ISlotStorageProvider<IPickupable> provider = _raycaster.CurrentObject as ISlotStorageProvider<IPickupable>;
            if (!provider.IsNullOrDestroyed())
            {
                ISlotStorage<IPickupable> storage = provider.GetSlotStorage();
                if (!storage.IsOpened)
                {
                    DestinationStorage = _inventoryMenuPresenter.Storage;
                    Show(storage);
                }
            }
        }

        public void Show(ISlotStorage<IPickupable> storage)
        {
            // if we are already showing, we don't need to change anything
            if (_open)
            {
                return;
            }
            // The storage is opened before its contents are read for the menu.
            _storage = storage;
            _storage.Open();
            // Inventory maps are enabled and default maps disabled; Hide reverses both.
            _player.Input.SetAndCacheMapsEnabled(true, RewiredMapCategory.Inventory);
            _player.Input.SetAndCacheMapsEnabled(false, RewiredMapCategory.Default);
            // we want to lock the camera down while we are in the radial menu
            _player.PlayerCamera.MouseLook.Freeze(true);
            // hide the reg ui
            _player.PlayerUI.Refresh(RefreshUIMode.Clear);
            // The data holds only non-empty slots while the layout count below uses every slot, so
            // elements are spaced by the full slot count.
            IList<IList<InventoryData>> inventoryData = GetInventoryData();
            // the radial menu will calculate layout more evenly if we specify the number of positions
            _radialPresenter.ElementLayoutCount = _storage.SlotCount;
            // I'm hard-breaking a clean interface here, but to be fair, I am also the only user of this class
            _radialPresenter.Title = _storage.Name;
            _radialPresenter.Initialize(inventoryData);
            _radialPresenter.Show();
            _open = true;
        }

        public void Hide()
        {
            if (!_open)
            {
                return;
            }

            // reset some of the stuff we changed when showing the inventory
            _player.Input.SetAndCacheMapsEnabled(false, RewiredMapCategory.Inventory);
            _player.Input.SetAndCacheMapsEnabled(true, RewiredMapCategory.Default);
            _player.PlayerCamera.MouseLook.Freeze(false);
            _radialPresenter.Hide();
            _open = false;
        }
        #endregion

        private void RadialPresenter_ElementClick(IRadialMenuElement<InventoryData> element)
        {
            // The return element is checked first and hands control to the inventory menu with
            // this storage as that menu's destination.
            StorageRadialMenuElement storageElement = element as StorageRadialMenuElement;
            if (storageElement != null)
            {
                Hide();
                _inventoryMenuPresenter.DestinationStorage = _storage;
                _inventoryMenuPresenter.Show();
                return;
            }

            // An item moves only if the destination accepts it; it is popped from the source,
            // pushed to the destination, and the menu is rebuilt so an emptied slot disappears.
            IPickupable item = element.SelectedValue.Value;
            bool canMove = DestinationStorage.CanPush(item);
            if (canMove)
            {
                _storage.Pop(item);
                DestinationStorage.Push(item);
                IList<IList<InventoryData>> inventoryData = GetInventoryData();
                _radialPresenter.Initialize(inventoryData);
                _radialPresenter.Refresh();
            }
        }
    }
}
