/*
 * Drives a hold-to-open quick-crafting radial menu for one player. Update times how long
 * Crafting_Menu is held. A release within 0.25 seconds raises CrafterKeyFellThrough. A longer hold
 * builds one single-value group per non-lockable combination and opens the menu, or raises
 * _declined if there are none. While the menu is open, releasing the button crafts the combination
 * last reported by SelectionChanged, and clicking an element crafts that element at once. Show and
 * Hide swap the input maps and freeze or unfreeze mouse look. Update reads _player on every frame,
 * so SetPlayer must run first.
 */
using Prinelix.Crafting;
using Prinelix.PostEffects;
using Rewired;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix.UI
{
    /// <summary>
    /// A radial menu class that supports the UQuickCrafterRadialMenuViewAdapter to create a quick crafting menu.
    /// </summary>
    public class QuickCrafterMenuPresenter : MonoBehaviour, INeedPlayerComponent
    {
        #region Fields

        /// <summary>
        /// Start subscribes to this presenter's selection and click events and OnDestroy removes
        /// them, so it must be assigned in the inspector.
        /// </summary>
        [SerializeField]
        private QuickCrafterRadialMenuPresenter _radialPresenter;

        private bool _open;
        private IPlayer _player;
        private Crafter _crafter;
        /// <summary>
        /// True while a Crafting_Menu press is being timed; _timer holds the seconds elapsed since
        /// that press.
        /// </summary>
        private bool _time = false;
        private float _timer = 0;
        /// <summary>
        /// Rebuilt by GetCraftingData on each long hold; each inner list holds exactly one
        /// CraftingData.
        /// </summary>
        private IList<IList<CraftingData>> _craftingData;
        /// <summary>
        /// Set by SelectionChanged and cleared after a release-craft; null means a release only
        /// refreshes the UI.
        /// </summary>
        private CraftingCombination _currentCombination;

        /// <summary>
        /// Event that fires off when the crafting hotkey hasn't been handled by anything downstream.
        /// </summary>
        public event EmptyEventHandler CrafterKeyFellThrough;

        /// <summary>
        /// Event triggered that signals that this can't be opened for some reason.
        /// </summary>
        [SerializeField]
        private UnityEvent _declined;

        #endregion

        #region Properties

        /// <summary>
        /// Property that says this crafter can be opened or not.
        /// </summary>
        public bool CanOpen { get; set; } = true;

        /// <summary>
        /// Radial menu's open state.
        /// </summary>
        public bool Open => _open;

        /// <summary>
        /// A reference to the player whom owns this radial menu.
        /// </summary>
        IPlayer INeedPlayerComponent.Player => _player;

        #endregion

        #region Methods

        protected virtual void OnCrafterKeyFellThrough()
        {
            CrafterKeyFellThrough?.Invoke();
        }

        private void Start()
        {
            _radialPresenter.Title = "QUICK_CRAFT_MENU_TITLE";
            _radialPresenter.SelectionChanged += RadialPresenter_SelectionChanged;
            _radialPresenter.ElementClick += RadialPresenter_ElementClick;
            _radialPresenter.Hide();
        }

        /// <summary>
        /// Set the player whom this radial menu is owned by.
        /// </summary>
        /// <param name="player"></param>
        public void SetPlayer(IPlayer player)
        {
            _player = player;
            _crafter = _player.Crafter;
        }

        private void OnDestroy()
        {
            _radialPresenter.SelectionChanged -= RadialPresenter_SelectionChanged;
            _radialPresenter.ElementClick -= RadialPresenter_ElementClick;
        }

        private void Update()
        {
            if (_time)
            {
                _timer += Time.deltaTime;
                // Timing stops at whichever comes first, 0.25 s passing or the button being
                // released. For example, a release at 0.1 s stops with _timer 0.1, and a hold
                // still down at 0.26 s stops with _timer 0.26.
                if (_timer > 0.25f || !_player.Input.GetButton(RewiredAction.Crafting_Menu))
                {
                    _time = false;
                    // A tap is handed on through CrafterKeyFellThrough. A release at exactly 0.25
                    // s is not below the limit, so it counts as a hold.
                    if (_timer < 0.25f)
                    {
                        OnCrafterKeyFellThrough();
                    }
                    else
                    {
                        // When CanOpen is false, a long hold is dropped without raising either
                        // _declined or the fall-through event.
                        if (CanOpen)
                        {
                            _craftingData = GetCraftingData();
                            if (_craftingData != null && _craftingData.Count > 0)
                            {
                                Show();
                            }
                            else
                            {
                                // Reached when the crafter returns nothing or every combination is
                                // lockable.
                                _declined?.Invoke();
                            }
                        }
                    }
                }
                // No menu logic runs on a timing frame. A menu opened here is first handled by the
                // open block on the next frame.
                return;
            }
            else if (_player.Input.GetButtonDown(RewiredAction.Crafting_Menu))
            {
                // Only reached when not already timing, so each new press restarts the count from
                // zero.
                _timer = 0;
                _time = true;
            }
            if (_open)
            {
                // While the menu is open, the selector follows input every frame. Releasing the
                // button is what commits the choice.
                _radialPresenter.UpdateSelector();
                if (!_player.Input.GetButton(RewiredAction.Crafting_Menu))
                {
                    // Select the current item before hiding.
                    _radialPresenter.SelectCurrentElement();
                    // Hide returns input to the Default map and unfreezes mouse look before the
                    // craft or refresh below.
                    Hide();
                    // Make the crafts required if they're valid.
                    if (_currentCombination != null)
                    {
                        _crafter.Craft(_currentCombination);
                        // Recording the name makes GetCraftingData put this combination first next
                        // time and makes the radial Layout mark it Repeat.
                        _radialPresenter.PreviousComboName = _currentCombination.Name;
                        _currentCombination = null;
                    }
                    else
                    {
                        // Nothing was selected, so only the player UI that Show cleared is
                        // restored.
                        _player.PlayerUI.Refresh(RefreshUIMode.Refresh);
                    }
                }
            }
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            // A focus change in either direction closes an open menu without crafting and restores
            // the player UI.
            if (_open)
            {
                Hide();
                _player.PlayerUI.Refresh(RefreshUIMode.Refresh);
            }
        }

        /// <summary>
        /// Show the radial menu.
        /// </summary>
        public void Show()
        {
            // Reset the input state.
            _player.Input.SetAndCacheMapsEnabled(true, RewiredMapCategory.Quick_Crafting);
            _player.Input.SetAndCacheMapsEnabled(false, RewiredMapCategory.Default);
            // Make sure we can't free-look while crafting.
            _player.PlayerCamera.MouseLook.Freeze(true);
            // Hide does not undo this clear; the release-without-selection path and the focus path
            // refresh the UI explicitly.
            _player.PlayerUI.Refresh(RefreshUIMode.Clear);
            // Relies on _craftingData having just been filled by the hold branch in Update.
            _radialPresenter.Initialize(_craftingData);
            _radialPresenter.Show();
            _open = true;
        }

        /// <summary>
        /// Hide the radial menu.
        /// </summary>
        public void Hide()
        {
            // Repeat calls, for example from the click handler and then a focus change, leave
            // input maps and mouse look unchanged.
            if (!_open)
            {
                return;
            }
            _player.Input.SetAndCacheMapsEnabled(false, RewiredMapCategory.Quick_Crafting);
            _player.Input.SetAndCacheMapsEnabled(true, RewiredMapCategory.Default);
            _player.PlayerCamera.MouseLook.Freeze(false);
            _radialPresenter.Hide();
            _open = false;
        }

        private IList<IList<CraftingData>> GetCraftingData()
        {
            var crafts = _crafter.GetCraftingCombinations();
            if (crafts != null && crafts.Count > 0)
            {
                var values = new List<IList<CraftingData>>();
                // Lockable combinations are dropped. The descending bool key puts the one named
                // PreviousComboName first, and the others keep their order because OrderBy is
                // stable. For example, A, B, C with B as the previous name gives B, A, C.
                foreach (var combo in from combo in crafts where !combo.Lockable orderby combo.Name == _radialPresenter.PreviousComboName descending select combo)
                {
                    var data = new CraftingData();
                    data.Value = combo;
                    // Each combination gets its own one-item list, so every radial element holds a
                    // single value.
                    values.Add(new List<CraftingData>() { data });
                }
                return values;
            }
            // A null return and an empty list both make Update raise _declined.
            return null;
        }

        private void RadialPresenter_SelectionChanged(IRadialMenuElement<CraftingData> element)
        {
            // Only records the choice; the craft waits for the button release in Update.
            _currentCombination = element.SelectedValue.Value;
        }

        private void RadialPresenter_ElementClick(IRadialMenuElement<CraftingData> element)
        {
            // Hiding first clears _open, so the later button release finds the menu closed and
            // crafts nothing more.
            Hide();
            var craft = element.SelectedValue.Value;
            _crafter.Craft(craft);
            _radialPresenter.PreviousComboName = craft.Name;
        }

        #endregion
    }
}
