/*
 * Drives the on-screen crosshair, the targeted object's name and the list of available action
 * prompts from the player's raycaster, interacter, crafter and movement events. SetPlayer wires
 * those events and builds the ordered list of action providers. Raycast enter calls Select, which
 * returns every prompt element to the pool and then fills one per enabled action. Raycast leave
 * and the start of placement fade the group out over 0.2 seconds before Reset restores the idle
 * HUD. Options, suspension and Refresh all lead to either Reset or a fresh Select on the
 * raycaster's current object, and pending fades are tied to this GameObject, so Select and Reset
 * cancel them before writing.
 */
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Language;
using Prinelix.Utilities;
using MEC;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.UI
{
    public class HudPresenter : ControllerBase, INeedPlayerComponent, IRefresh
    {
        #region Constants
        /// <summary>
        /// Resting crosshair scale; interaction progress grows the cursor from here and
        /// InteractingFinished snaps it back.
        /// </summary>
        private const float DEFAULT_CROSSHAIR_SCALE = 0.3f;
        #endregion        

        #region Serialized
        [SerializeField]
        private HudViewAdapterBase _view = null;
        #endregion

        #region Fields
        // External references
        private IPlayer _player;
        /// <summary>
        /// Kept so OnDestroy can unsubscribe and Refresh can read the raycaster's current target.
        /// </summary>
        private Raycaster _raycaster;
        private Interacter _interacter;
        private Crafter _crafter;

        // Hud action elements pooling
        private Stack<ActionHudElementViewAdapterBase> _actionElementStack = new Stack<ActionHudElementViewAdapterBase>();
        /// <summary>
        /// Prompts currently shown under ActionHudElementsContainer; idle ones wait in the stack
        /// under PooledActionHudElementsContainer, and PoolActionElements moves every active one
        /// back.
        /// </summary>
        private List<ActionHudElementViewAdapterBase> _activeActionElements = new List<ActionHudElementViewAdapterBase>();
        /// <summary>
        /// Queried in insertion order by Select, so prompts appear holder first, then interacter,
        /// then the storage menu when one exists.
        /// </summary>
        private List<IGameActionProvider> _gameActionProviders = new List<IGameActionProvider>();

        // Options
        private bool _showCursor = false;
        /// <summary>
        /// True only when the HUD information option is ITEM_NAMES; decides whether the name and
        /// action group is activated on selection.
        /// </summary>
        private bool _showAction = false;

        // State
        private bool _suspended = false;
        #endregion

        #region Properties
        IPlayer INeedPlayerComponent.Player
        {
            get { return _player; }
        }
        #endregion

        #region Methods
        public void Start()
        {
            // Falling back to the null adapter lets every later view call run without null checks.
            if (_view == null)
            {
                Debug.LogError("HudPresenter:: No view component assigned!");
                _view = NullHudViewAdapter.Instance;
            }

            // Re-reads options whenever they are applied; the listener is removed again in
            // OnDestroy.
            EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);

            // LoadOptions ends with a Refresh that reads the raycaster assigned in SetPlayer, so
            // SetPlayer must already have run by the time Start executes.
            LoadOptions();
            Reset();
        }

        public override void SetView(ViewAdapterBase view)
        {
            _view = view as HudViewAdapterBase;
            if (_view == null)
            {
                Debug.LogError("HudPresenter:: No view component assigned!");
                _view = NullHudViewAdapter.Instance;
            }
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;

            _player.Movement.ClimbChanged += PlayerMovement_ClimbChanged;

            // References that will be used later
            _raycaster = _player.GameInput.Raycaster;
            _raycaster.EnterObject += Raycaster_EnterObject;
            _raycaster.LeaveObject += Raycaster_LeaveObject;

            _interacter = _player.GameInput.Interacter;
            _interacter.InteractingEnabled += Interacter_InteractingEnabled;
            _interacter.InteractingUpdated += Interacter_InteractingUpdated;
            _interacter.InteractingFinished += Interacter_InteractingFinished;

            _crafter = _player.Crafter;
            _crafter.StartedPlacing += Crafter_StartedPlacing;

            // Create action provider list
            _gameActionProviders.Add(_player.Holder);
            _gameActionProviders.Add(_interacter);
            // The storage menu is optional: it becomes a provider only if one is found under the
            // player's UI canvas.
            var storageMenu = _player.PlayerUI.Canvas.GetComponentInChildren<StorageMenuPresenter>();
            if (storageMenu != null)
                _gameActionProviders.Add(storageMenu);
        }

        private void OnDestroy()
        {
            // These guards cover a presenter destroyed before SetPlayer ran, when the references
            // are still null.
            if (_player != null && _player.Movement != null)
            {
                _player.Movement.ClimbChanged -= PlayerMovement_ClimbChanged;
            }

            if (_interacter != null)
            {
                _interacter.InteractingEnabled -= Interacter_InteractingEnabled;
                _interacter.InteractingUpdated -= Interacter_InteractingUpdated;
                _interacter.InteractingFinished -= Interacter_InteractingFinished;
            }

            if (_raycaster != null)
            {
                _raycaster.EnterObject -= Raycaster_EnterObject;
                _raycaster.LeaveObject -= Raycaster_LeaveObject;
            }

            if (_crafter != null)
            {
                _crafter.StartedPlacing -= Crafter_StartedPlacing;
            }

            EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
        }

        public void LoadOptions()
        {
            _showAction = Options.GeneralSettings.HudInformation == Quality_HUDInformation.ITEM_NAMES;
            _showCursor = Options.GeneralSettings.ShowCrosshair == Quality_OFF_ON.ON;


            // Reapplies the new cursor and action visibility to whatever is currently targeted.
            Refresh(RefreshUIMode.Refresh);
            Debug.Log("HudPresenter::LoadOptions:: Loaded options.");
        }

        private void EventManager_OptionsAppliedEvent(OptionsAppliedEvent e)
        {
            LoadOptions();
        }

        private ActionHudElementViewAdapterBase PopActionElement()
        {
            ActionHudElementViewAdapterBase element = null;
            // Reuses a pooled element when the stack has one, otherwise clones the view's prefab;
            // either way the element ends up under the active container and in the active list.
            if (_actionElementStack.Count > 0)
                element = _actionElementStack.Pop();
            else
                element = Instantiate(_view.ActionHudElementPrefab);

            // Passing false keeps the element's local layout values instead of preserving its
            // world position.
            element.transform.SetParent(_view.ActionHudElementsContainer.Transform, false);
            _activeActionElements.Add(element);

            return element;
        }

        private void PushActionElement(ActionHudElementViewAdapterBase element)
        {
            // Parks the element under the pooled container; removing it from the active list is
            // left to the caller.
            element.transform.SetParent(_view.PooledActionHudElementsContainer.Transform, false);
            _actionElementStack.Push(element);
        }

        private void PoolActionElements()
        {
            for (int i = 0; i < _activeActionElements.Count; ++i)
            {
                var action = _activeActionElements[i];
                PushActionElement(action);
            }

            // Cleared only after the loop, once every element has been pushed back onto the stack.
            _activeActionElements.Clear();
        }

        // Updates
        private void Interacter_InteractingEnabled(bool enabled)
        {
            _view.DefaultCursor.Color = Color.white;
            // The default crosshair shows while interacting is possible even when the crosshair
            // option is off.
            _view.DefaultCursor.Enabled = enabled || _showCursor;

            _view.InteractingCursor.Color = Color.white;
            _view.InteractingCursor.Enabled = enabled;
        }

        private void Interacter_InteractingUpdated(float time)
        {
            // Clamp to 90% to avoid "inverting" the cursor appearance
            float scale = Mathf.Clamp(DEFAULT_CROSSHAIR_SCALE + (0.6f) * (4.0f * time), 0.0f, 0.9f);
            // Scale grows by 2.4 per unit of time from 0.3: time 0.1 gives 0.54, and time 0.25
            // reaches the 0.9 cap.
            _view.DefaultCursor.transform.localScale = Vector3.one * scale;
        }

        private void Interacter_InteractingFinished()
        {
            _view.DefaultCursor.transform.localScale = Vector3.one * DEFAULT_CROSSHAIR_SCALE;
            // Re-selecting the current target rebuilds the prompts, which may differ once the
            // interaction has finished.
            Refresh(RefreshUIMode.Refresh);
        }

        private void Raycaster_EnterObject(IBase obj)
        {
            Select(obj);
        }

        private void Raycaster_LeaveObject(IBase obj)
        {
            FadeOutAndReset();
        }

        private void Crafter_StartedPlacing()
        {
            // Starting placement fades out the HUD the same way leaving an object does.
            FadeOutAndReset();
        }

        private void Select(IBase obj)
        {
            // Selections are ignored while suspended; Suspend(false) later refreshes against the
            // current target.
            if (_suspended) return;

            var selectable = obj as ISelectable;
            // Targets that are not ISelectable, or are null or destroyed, reset the HUD instead of
            // showing a name.
            if (!selectable.IsNullOrDestroyed())
            {
                // Cancel the fade sequence
                LeanTween.cancel(gameObject);

                // Reset cursor
                _view.DefaultCursor.Enabled = _showCursor;

                _view.ItemNameLabel.Text = obj.DisplayName;
                // Alpha goes back to 1 because a fade may have been cancelled partway.
                _view.ItemActionGroup.Alpha = 1.0f;
                // The group is activated only when the item-names option is on.
                _view.ItemActionGroup.transform.gameObject.SetActive(_showAction);

                // Every prompt from the previous target returns to the pool before the new list is
                // built, so old prompts do not linger.
                PoolActionElements();

                for (int i = 0; i < _gameActionProviders.Count; ++i)
                {
                    var provider = _gameActionProviders[i];

                    var actions = provider.GetGameActions();
                    if (actions == null)
                        continue;

                    foreach (var action in actions)
                    {
                        // Actions whose required input element is not enabled for this player
                        // produce no prompt.
                        if (!_player.Id.IsActionEnabled(action.ElementRequiredId))
                            continue;

                        var element = PopActionElement();
                        FormatActionElement(element, action.PlayerActionRequiredDescription, action.ElementRequiredId, action.ResultingActionDescription);
                    }
                }

                // The container stays hidden when no action passed the filter.
                _view.ActionHudElementsContainer.Transform.gameObject.SetActive(_activeActionElements.Count > 0);
            }
            else
            {
                Reset();
            }
        }

        private void FormatActionElement(ActionHudElementViewAdapterBase element, string playerActionTerm, int elementRequired, string resultActionTerm)
        {
            // Builds the sentence from the localization key and the two action terms, then
            // replaces glyph placeholders with those for this player and input element; only
            // PressLabel is written.
            string actionDescription = Localization.GetLanguageHandler().Localize("PLAYER_ACTION_SENTENCE",
                playerActionTerm, "PLAYER_ACTION_PREPOSITION", resultActionTerm);

            actionDescription = Language.PlatformLocalization.GetHandler().SubstituteControllerGlyphs(actionDescription,
                _player.Id, elementRequired);

            element.PressLabel.Text = actionDescription;
        }

        private void FadeOutAndReset()
        {
            // Tweens from 1 to 0 over 0.2 seconds through FadeCallback, then calls Reset; a Select
            // or Reset before it ends cancels the tween.
            LeanTween.value(gameObject, FadeCallback, 1.0f, 0.0f, 0.2f)
                .setOnComplete(Reset);
        } 

        private void Reset()
        {
            // Cancel the fade sequence
            LeanTween.cancel(gameObject);

            var defaultColor = Color.white;
            // The idle crosshair is white at half alpha, the same floor FadeCallback clamps it to.
            defaultColor.a = 0.5f;
            _view.DefaultCursor.Color = defaultColor;
            _view.DefaultCursor.Enabled = _showCursor;

            _view.InteractingCursor.Enabled = false;

            _view.ItemNameLabel.Text = string.Empty;
            _view.ItemActionGroup.Alpha = 1.0f;
            _view.ItemActionGroup.transform.gameObject.SetActive(false);
        }

        public void Suspend(bool suspend)
        {
            _suspended = suspend;
            // Suspending clears the HUD; resuming re-selects whatever the raycaster is currently
            // on.
            Refresh(_suspended ? RefreshUIMode.Clear : RefreshUIMode.Refresh);
        }

        public void Refresh(RefreshUIMode mode)
        {
            if (mode == RefreshUIMode.Clear)
            {
                Reset();
            }
            else if (mode == RefreshUIMode.Refresh)
            {
                Select(_raycaster.CurrentObject);
            }
        }

        private void PlayerMovement_ClimbChanged(bool value)
        {
            // The climb prompt's text is rebuilt each time it becomes visible.
            _view.ClimbUI.gameObject.SetActive(value);

            if (_view.ClimbUI.gameObject.activeSelf)
            {
                FormatActionElement(_view.ClimbUI, "PLAYER_ACTION_PRESS", 4, "PLAYER_ACTION_CLIMB");
            }
        }

        private void FadeCallback(float value)
        {
            _view.ItemActionGroup.Alpha = value;

            var innerColor = Color.white;
            innerColor.a = value;
            _view.InteractingCursor.Color = innerColor;

            // The default crosshair does not fade below half alpha: at value 0.2 the interacting
            // cursor has 0.2 alpha while the default stays at 0.5.
            innerColor.a = Mathf.Clamp(innerColor.a, 0.5f, 1.0f);
            _view.DefaultCursor.Color = innerColor;
        }
        #endregion
    }
}
