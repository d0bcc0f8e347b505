/*
 * Runs the options menu: it owns five category panels, shows one at a time, and tracks whether any
 * setting has changed since the last apply or reset. One Initialize overload ties it to a parent
 * view, and hiding that parent also hides this menu. The other ties it to the menu view, builds
 * the panel list and the panel-to-tab map, and hooks the tab clicks. Show stores the player's
 * input, opens the current tab or General, and listens for escape and cancel, while Hide reverses
 * all of this. Panels call SetDirtySettings when edited, and switching tabs or leaving with
 * pending changes first asks through a yes/no dialog.
 */
using Prinelix.Events;
using Prinelix.Utilities;
using Smooth.Slinq;
using UnityEngine;
using ClearInput = UnityEngine.Input;
using System.Collections.Generic;

namespace Prinelix.UI
{
    public class OptionsMenuPresenter : MonoBehaviour, IMenuPanel
    {
        public IOptionPanel CurrentPanel => _currentPanel;

        /// <summary>
        /// Active state for the IMenuPanel contract is the view's own visibility, not a separate
        /// flag.
        /// </summary>
        bool IMenuPanel.Active => _view.Visible;

        public event EmptyEventHandler ShowView;
        /// <summary>
        /// These are named methods rather than lambdas, so OnDestroy can unsubscribe them from the
        /// view.
        /// </summary>
        private void View_ShowView() => ShowView?.Invoke();

        public event EmptyEventHandler HideView;
        private void View_HideView() => HideView?.Invoke();

        [SerializeField]
        private GeneralMenuPresenter _generalMenuPresenter = default;
        [SerializeField]
        private GraphicsMenuPresenter _graphicsMenuPresenter = default;
        [SerializeField]
        private AudioMenuPresenter _audioMenuPresenter = default;
        [SerializeField]
        private InputMenuPresenter _inputMenuPresenter = default;
        [SerializeField]
        private AboutMenuPresenter _aboutMenuPresenter = default;

        /// <summary>
        /// Optional. When it passes the null-or-destroyed check, its HideView closes this menu.
        /// </summary>
        private IViewAdapter _parent = null;
        private IOptionsMenuViewAdapter _view = null;
        private List<IOptionPanel> _menuPanels = null;
        /// <summary>
        /// Maps each panel to its tab button, so GetFirstButton and SelectPanelButton can find the
        /// tab of the shown panel.
        /// </summary>
        private Dictionary<IOptionPanel, IButtonViewAdapter> _panelButtons = null;
        /// <summary>
        /// Non-null only between Show and Hide. The back-button delegates and the save dialogs are
        /// tied to this player.
        /// </summary>
        private Rewired.Player _currentPlayerInput = null;
        private IOptionPanel _currentPanel = null;
        /// <summary>
        /// True once a panel reports a change. It is cleared by Save, by a tab switch, by Hide, or
        /// by declining the exit dialog, and it mirrors the Apply button's enabled state.
        /// </summary>
        private bool _isDirty = false;
        /// <summary>
        /// Set only by the view overload, so OnDestroy skips view cleanup when that overload never
        /// ran.
        /// </summary>
        private bool _initialized = false;

        public void Initialize(IViewAdapter parent)
        {
            _parent = parent;

            if (!_parent.IsNullOrDestroyed())
            {
                _parent.HideView += Hide;
            }
        }

        /// <summary>
        /// Must run before Show, Hide or any tab click, since those use _view, _menuPanels and
        /// _panelButtons unchecked.
        /// </summary>
        public void Initialize(IOptionsMenuViewAdapter view)
        {
            _view = view;
            _view.ShowView += View_ShowView;
            _view.HideView += View_HideView;

            _menuPanels = new List<IOptionPanel>()
            {
                _generalMenuPresenter,
                _graphicsMenuPresenter,
                _audioMenuPresenter,
                _inputMenuPresenter,
                _aboutMenuPresenter
            };

            // A null serialized presenter makes this initializer throw, because dictionary keys
            // cannot be null. The same presenter assigned to two fields also throws, as a
            // duplicate key.
            _panelButtons = new Dictionary<IOptionPanel, IButtonViewAdapter>()
            {
                { _generalMenuPresenter, _view.GeneralButton },
                { _graphicsMenuPresenter, _view.GraphicsButton },
                { _audioMenuPresenter, _view.AudioButton },
                { _inputMenuPresenter, _view.InputButton },
                { _aboutMenuPresenter, _view.AboutButton },
            };

            SetControlEvents();

            _initialized = true;
        }

        /// <summary>
        /// Parent unsubscription runs even when the view overload never ran. The early return below
        /// only guards the _view accesses.
        /// </summary>
        private void OnDestroy()
        {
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

            ShowView = null;
            HideView = null;
        }

        public void Show(Rewired.Player input)
        {
            _currentPlayerInput = input;
            // Registration is skipped when no ControllerFocus instance exists.
            ControllerFocus.Instance?.Subscribe(this);

            _view.Show();

            // Clicking the tab runs its Click handler, which reaches SelectPanel and shows the
            // panel. After a Hide, _currentPanel is null, so this is the General tab. If a panel
            // is already current, SelectPanel returns early and nothing is re-shown.
            var firstButton = GetFirstButton();
            firstButton.Select();
            firstButton.PerformClick();

            SubscribeToInputEvents();
        }

        public void Hide()
        {
            // The null-conditional removal lets Hide run when Show has not run since the last
            // Hide, as when the parent hides first.
            UnsubscribeFromInputEvents();
            ControllerFocus.Instance?.Unsubscribe(this);

            _currentPanel?.Hide();
            _currentPanel = null;

            _view.Hide();

            // Raises OptionsAppliedEvent only if changes were still pending, and always leaves
            // Apply disabled.
            ResetDirtySettings();

            _currentPlayerInput = null;
        }

        private void SubscribeToInputEvents()
        {
            // Escape and cancel both lead to the same back handler, once per press, on the Update
            // loop.
            _currentPlayerInput.AddInputEventDelegate(Rewired_BackButtonPressed, Rewired.UpdateLoopType.Update, Rewired.InputActionEventType.ButtonJustPressed, RewiredAction.UI_Escape);
            _currentPlayerInput.AddInputEventDelegate(Rewired_BackButtonPressed, Rewired.UpdateLoopType.Update, Rewired.InputActionEventType.ButtonJustPressed, RewiredAction.UI_Cancel);
        }

        private void UnsubscribeFromInputEvents()
        {
            _currentPlayerInput?.RemoveInputEventDelegate(Rewired_BackButtonPressed, Rewired.UpdateLoopType.Update, Rewired.InputActionEventType.ButtonJustPressed, RewiredAction.UI_Escape);
            _currentPlayerInput?.RemoveInputEventDelegate(Rewired_BackButtonPressed, Rewired.UpdateLoopType.Update, Rewired.InputActionEventType.ButtonJustPressed, RewiredAction.UI_Cancel);
        }

        /// <summary>
        /// Clearing the dirty flag here also raises OptionsAppliedEvent when changes were pending.
        /// </summary>
        public void Save()
        {
            Options.Save();

            ResetDirtySettings();
        }

        public void SelectFirstButton()
        {
            var firstButton = GetFirstButton();

            firstButton.Select();
        }

        /// <summary>
        /// Falls back to General when no panel is current or the current panel has no mapped tab.
        /// </summary>
        private IButtonViewAdapter GetFirstButton()
        {
            if (_currentPanel != null && _panelButtons.TryGetValue(_currentPanel, out var firstButton))
            {
                return firstButton;
            }

            return _view.GeneralButton;
        }

        private void SetControlEvents()
        {
            _view.BackButton.Click += BackButton_Click;
            _view.GeneralButton.Click += GeneralButton_Click;
            _view.GraphicsButton.Click += GraphicsButton_Click;
            _view.AudioButton.Click += AudioButton_Click;
            _view.InputButton.Click += InputButton_Click;
            _view.AboutButton.Click += AboutButton_Click;
        }

        /// <summary>
        /// Replaces any existing Apply handlers, so only the last callback passed here runs.
        /// ShowPanel clears these handlers before calling the new panel's Show, so a callback set
        /// during or after that Show survives, but one set earlier is lost.
        /// </summary>
        public void SetApplyButtonEvent(System.Action<object> callback)
        {
            _view.ApplyButton.ClearEventSubscribers();
            _view.ApplyButton.Click += callback;
        }

        /// <summary>
        /// The header is created for whichever panel is current. With no current panel, the view
        /// receives null.
        /// </summary>
        public IOptionCategoryHeader CreateOptionCategoryHeader()
        {
            var optionCategory = _view.CreateOptionCategoryHeader(_currentPanel);

            return optionCategory;
        }
        
        /// <summary>
        /// Needs a current panel, since _currentPanel is dereferenced without a check.
        /// </summary>
        public void DestroyOptionCategoryHeaders()
        {
            _currentPanel.GetCategoriesContainer().DestroyAllChildren();
        }

        private void GeneralButton_Click(object sender)
        {
            SelectPanel(_generalMenuPresenter);
        }

        private void GraphicsButton_Click(object sender)
        {
            SelectPanel(_graphicsMenuPresenter);
        }

        private void AudioButton_Click(object sender)
        {
            SelectPanel(_audioMenuPresenter);
        }

        private void InputButton_Click(object sender)
        {
            SelectPanel(_inputMenuPresenter);
        }

        private void AboutButton_Click(object sender)
        {
            SelectPanel(_aboutMenuPresenter);
        }

        /// <summary>
        /// Reselecting the shown panel does nothing. With pending changes, the switch waits for the
        /// dialog's answer.
        /// </summary>
        private void SelectPanel(IOptionPanel panel)
        {
            if (_currentPanel == panel)
            {
                return;
            }

            if (_isDirty)
            {
                var dialog = DialogueBox.Show(_currentPlayerInput, "OPTIONS_MENU_DB_SAVE_CHANGES_TITLE", "OPTIONS_MENU_DB_SAVE_CHANGES_DESC", DialogueButton.YesNo, DialogueIcon.Warning, DialogueType.Base);
                dialog.Accept += () =>
                {
                    // Runs before ShowPanel, while _currentPanel still points at the panel being
                    // left, so Apply targets the old panel.
                    _currentPanel.Apply();
                    ShowPanel(panel);
                };
                // Decline leaves _isDirty set, so the reset inside ShowPanel still raises
                // OptionsAppliedEvent.
                dialog.Decline += () =>
                {
                    ShowPanel(panel);
                };
                return;
            }

            ShowPanel(panel);
        }

        private void ShowPanel(IOptionPanel panel)
        {
            // Cleared before the new panel's Show, so the previous panel's Apply callback cannot
            // fire for the new one.
            _view.ApplyButton.ClearEventSubscribers();

            // Hides the other four panels. The target is left to its own Show call.
            _menuPanels.Slinq().Where(mpanel => mpanel != panel).ForEach(mpanel => mpanel.Hide());

            _currentPanel = panel;
            _currentPanel.Show();

            SelectPanelButton(_currentPanel);
            ResetScrollbar();

            // Every switch starts the new panel clean, with Apply disabled.
            ResetDirtySettings();
        }

        private void SelectPanelButton(IOptionPanel panel)
        {
            if (_panelButtons.TryGetValue(panel, out var button))
            {
                button.Select();
            }
        }

        /// <summary>
        /// Only the first change enables Apply. Later calls while dirty do nothing.
        /// </summary>
        public void SetDirtySettings()
        {
            if (!_isDirty)
            {
                _view.ApplyButton.Enabled = true;
                _isDirty = true;
            }
        }

        /// <summary>
        /// Apply is disabled on every call, even when nothing was dirty, so it starts disabled
        /// after Show's first panel switch.
        /// </summary>
        public void ResetDirtySettings()
        {
            if (_isDirty)
            {
                EventManager.RaiseEvent(new OptionsAppliedEvent());
            }

            _view.ApplyButton.Enabled = false;
            _isDirty = false;
        }

        private void Rewired_BackButtonPressed(Rewired.InputActionEventData data)
        {
            // Back presses are ignored while a dialogue box is notifying, so a key press cannot
            // close the menu or stack a prompt under an open dialog.
            if (DialogueBox.Notifying)
            {
                return;
            }

            BackButton_Click(null);
        }

        private void BackButton_Click(object sender)
        {
            // Accept clicks Apply through the view, so the callback last installed on it runs
            // before Hide.
            if(_isDirty)
            {
                var dialog = DialogueBox.Show(_currentPlayerInput, "OPTIONS_MENU_DB_SAVE_CHANGES_TITLE", "OPTIONS_MENU_DB_SAVE_CHANGES_EXIT_DESC", DialogueButton.YesNo, DialogueIcon.Warning, DialogueType.Base);
                dialog.Accept += () =>
                {
                    _view.ApplyButton.PerformClick();
                    Hide();
                };
                dialog.Decline += () =>
                {
                    // Cleared before Hide, so Hide's reset raises no OptionsAppliedEvent for the
                    // discarded changes.
                    _isDirty = false;
                    Hide();
                };
                return;
            }

            Hide();
        }

        private void ResetScrollbar()
        {
            _view.Scrollbar.Value = 1.0f;
        }

        public void SetTooltip(string tooltip)
        {
            _view.SetTooltip(tooltip);
        }
    }
}
