/*
 * Presents the new game menu through a view adapter that Initialize(view) must supply before Show,
 * Hide or any click can run. Initialize(view) fills five option buttons from the Description
 * attributes of the new game enums, routes their selection, hover and value changes to the tooltip
 * label, and hooks Start and Back. Initialize(parent) makes the parent's hide close this menu as
 * well. Start casts each button's selected index back to its enum, blocks a co-op start with fewer
 * than two connected players, and otherwise hides the menu before calling StartCallback. OnDestroy
 * undoes the subscriptions that were actually made.
 */
using System;
using System.Linq;
using Prinelix.Utilities;
using Prinelix.Utilities.Reflection;
using Rewired;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// The new game menu. Its option buttons list the members of the NewGame*Mode enums in
    /// declaration order, so a button's selected index is the chosen enum value. Start hands the
    /// choices to StartCallback.
    /// </summary>
    public class NewGameMenuPresenter : MonoBehaviour, IMenuPanel
    {
        /// <summary>
        /// The panel counts as active exactly while its view is visible.
        /// </summary>
        bool IMenuPanel.Active => _view.Visible;

        public event EmptyEventHandler ShowView;
        /// <summary>
        /// Relays the view's show event to this presenter's own subscribers; with none, nothing
        /// happens.
        /// </summary>
        private void View_ShowView() => ShowView?.Invoke();

        public event EmptyEventHandler HideView;
        private void View_HideView() => HideView?.Invoke();

        /// <summary>
        /// Receives the chosen settings when Start is clicked, after the menu has hidden.
        /// </summary>
        public Action<NewGameSettings> StartCallback { get; set; }

        private IViewAdapter _parent = null;
        private INewGameMenuViewAdapter _view = null;
        /// <summary>
        /// Set only at the end of Initialize(view); OnDestroy checks it so a presenter never given
        /// a view leaves the null _view alone.
        /// </summary>
        private bool _initialized = false;

        /// <summary>
        /// Parent hiding closes this menu too; a null or destroyed parent is skipped.
        /// </summary>
        public void Initialize(IViewAdapter parent)
        {
            _parent = parent;

            if (!_parent.IsNullOrDestroyed())
            {
                _parent.HideView += Hide;
            }
        }

        public void Initialize(INewGameMenuViewAdapter view)
        {
            _view = view;
            _view.ShowView += View_ShowView;
            _view.HideView += View_HideView;

            // The cast in StartButton_Click treats a selected index as the enum value, so it
            // assumes the members' values run 0, 1, 2 and so on in the order listed here; for
            // example, index 1 becomes the enum's value 1.
            _view.ModeButton.Initialize(typeof(NewGameMode).GetAttributes<DescriptionAttribute>());
            _view.WorldButton.Initialize(typeof(NewGameWorldMode).GetAttributes<DescriptionAttribute>());
            _view.DifficultyButton.Initialize(typeof(NewGameDifficultyMode).GetAttributes<DescriptionAttribute>());
            _view.WildlifeButton.Initialize(typeof(NewGameWildlifeMode).GetAttributes<DescriptionAttribute>());
            _view.GenderButton.Initialize(typeof(NewGameGenderMode).GetAttributes<DescriptionAttribute>());

            SetControlEvents();

            _initialized = true;
        }

        private void OnDestroy()
        {
            // The parent is unhooked before the _initialized check, because Initialize(parent) can
            // run without Initialize(view).
            if (!_parent.IsNullOrDestroyed())
            {
                _parent.HideView -= Hide;
            }

            if (!_initialized)
            {
                return;
            }

            _view.ShowView -= View_ShowView;
            _view.HideView -= View_HideView;

            // Dropping outside subscribers and the callback leaves nothing on this destroyed
            // presenter holding references to them.
            ShowView = null;
            HideView = null;
            StartCallback = null;
        }

        public void Show()
        {
            // When there is no ControllerFocus instance, focus tracking is skipped and the menu
            // still shows.
            ControllerFocus.Instance?.Subscribe(this);

            // Clears the tooltip so text from an earlier visit does not linger.
            _view.TooltipLabel.Text = string.Empty;
            _view.Show();

            SelectFirstButton();
        }

        public void Hide()
        {
            ControllerFocus.Instance?.Unsubscribe(this);

            _view.Hide();
        }

        public void SelectFirstButton()
        {
            _view.ModeButton.Select();
        }

        private void SetControlEvents()
        {
            WireButtonEvents(_view.ModeButton);
            WireButtonEvents(_view.WorldButton);
            WireButtonEvents(_view.DifficultyButton);
            WireButtonEvents(_view.WildlifeButton);
            WireButtonEvents(_view.GenderButton);

            _view.StartButton.Click += StartButton_Click;
            _view.BackButton.Click += BackButton_Click;
        }

        private void WireButtonEvents(IOptionButtonViewAdapter button)
        {
            button.SelectionChanged += OptionButton_SelectionChanged;
            button.Selected += OptionButton_Selected;
            // Mouse hover shows the same tooltip as controller selection. The cast in
            // OptionButton_Selected holds because only option buttons are wired to it.
            button.MouseEnter += OptionButton_Selected;
        }

        private void OptionButton_SelectionChanged(IOptionButtonViewAdapter button)
        {
            _view.TooltipLabel.Text = button.GetTooltip();
        }

        private void OptionButton_Selected(ISelectableViewAdapter sender)
        {
            _view.TooltipLabel.Text = ((IOptionButtonViewAdapter)sender).GetTooltip();
        }

        /// <summary>
        /// A co-op game needs two connected players; otherwise only a warning is shown and the menu
        /// stays open.
        /// </summary>
        private void StartButton_Click(object sender)
        {
            var settings = new NewGameSettings()
            {
                Mode = (NewGameMode)_view.ModeButton.SelectedIndex,
                World = (NewGameWorldMode)_view.WorldButton.SelectedIndex,
                Difficulty = (NewGameDifficultyMode)_view.DifficultyButton.SelectedIndex,
                Wildlife = (NewGameWildlifeMode)_view.WildlifeButton.SelectedIndex,
                Gender = (NewGameGenderMode)_view.GenderButton.SelectedIndex,
            };

            // Only co-op checks the player count; every other mode starts whatever the number of
            // connected players.
            if (settings.Mode == NewGameMode.Cooperative && RewiredUtilities.ConnectedPlayers.Count() < 2)
            {
                DialogueBox.Show(ReInput.players.GetPlayer(0), "NEW_GAME_MENU_DB_WARNING_TITLE", "NEW_GAME_MENU_DB_WARNING_DESC", DialogueButton.Ok, DialogueIcon.Warning, DialogueType.Base);
                return;
            }

            // The menu hides before the callback runs, so it is already closed when the new game
            // starts.
            Hide();

            StartCallback?.Invoke(settings);
        }

        private void BackButton_Click(object sender)
        {
            Hide();
        }
    }
}
