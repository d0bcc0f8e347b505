/*
 * Drives the input options panel. It builds rows for general toggles, camera sliders,
 * joystick-to-player assignments and per-action key and mouse bindings, and writes the chosen
 * values back to Options.InputSettings on apply. Initialize must run before Show, because Show
 * fills controls through the view adapter and rebuilds every widget from current settings each
 * time. Binding changes go through the shared Rewired InputMapper: a click opens a prompt, the
 * mapper's events start and end a countdown and a menu input lock, and a new or cleared binding is
 * copied to every map of the same controller type. Binding edits change the live player maps at
 * once, so Hide reloads saved options when any were made, while toggles, sliders and joystick
 * assignments are held locally until apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MEC;
using Rewired;
using Rewired.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Prinelix;
using Prinelix.Language;
using Prinelix.UI;
using Prinelix.Utilities.Reflection;

using static Options;
using static RewiredUtilities;
using static ExtensionMethods;
using Prinelix.Utilities;

namespace Prinelix.UI
{
    using Player = Rewired.Player;
    /// <summary>
    /// Presents the input panel inside the options menu and holds edited values until
    /// ApplyButton_Click stores them; it also handles the InputMapper events raised while a binding
    /// is being captured.
    /// </summary>
    public class InputMenuPresenter : MonoBehaviour, IOptionPanel
    {
        // Assigned player enumeration
        private enum AssignedPlayer
        {
            /// <summary>
            /// Declaration order matters: None is 0, P1 is 1 and P2 is 2. The code maps a player id
            /// to a member by adding one and back by subtracting one, and joystick selection
            /// indices are cast straight to this type, so the option list built from these
            /// descriptions must keep the same order.
            /// </summary>
            [Description("ASSIGNED_PLAYER_NONE", "")]
            None,
            [Description("ASSIGNED_PLAYER_P1", "")]
            P1,
            [Description("ASSIGNED_PLAYER_P2", "")]
            P2
        }

        // Gets the player representation of an assigned player option value
        private Player GetPlayer(AssignedPlayer value)
        {
            // None and any unlisted value fall through to the final null. P1 and P2 read indexes 0
            // and 1 of RewiredUtilities.Players; if that array is shorter, the
            // IndexOutOfRangeException is logged and null is returned instead of the exception
            // propagating.
            try
            {
                switch (value)
                {
                    case AssignedPlayer.P1:
                        return RewiredUtilities.Players[0];
                    case AssignedPlayer.P2:
                        return RewiredUtilities.Players[1];
                }
            }
            catch (IndexOutOfRangeException e)
            {
                Debug.LogException(e);
                return null;
            }
            
            return null;
        }

        // Inspector
        [SerializeField]
        private OptionsMenuPresenter _optionsMenuPresenter = default;

        // Members
        private IInputMenuViewAdapter _view;
        /// <summary>
        /// Every top-level header in creation order. CreateOptionCategories hands this list to the
        /// view to build navigation, so the order in which headers are created is the order in
        /// which they are navigated.
        /// </summary>
        private List<IOptionCategoryHeader> _optionCategories = new List<IOptionCategoryHeader>();
        /// <summary>
        /// The field button whose binding is being captured or whose reassign/remove dialog is
        /// open; InputMapped writes the new binding into it, and EndMapping reselects and clears
        /// it.
        /// </summary>
        private IInputFieldButtonViewAdapter _currentButton;
        /// <summary>
        /// Non-null only while the capture prompt from StartMapping is open. InputFieldButton_Click
        /// ignores clicks while it is set, and the countdown coroutine rewrites its message.
        /// </summary>
        private DialogueBoxViewAdapter _dialogue;
        /// <summary>
        /// Handle of the countdown coroutine, started in BeginRemapping and killed in EndMapping.
        /// </summary>
        private CoroutineHandle _timeoutSequence;

        // Controls
        // Category.Option
        private IOptionButtonViewAdapter _toggleRadialMenusButton;
        private IOptionButtonViewAdapter _crouchToggleButton;
        private IOptionButtonViewAdapter _sprintToggleButton;
        private IOptionButtonViewAdapter _autowalkButton;
        private IOptionSliderViewAdapter _smoothnessSlider;
        private IOptionSliderViewAdapter _sensitivitySlider;
        private IOptionButtonViewAdapter _invertYButton;

        /// <summary>
        /// Working copy of the joystick-to-player assignments, keyed by each joystick's device
        /// instance GUID string. It is refilled from settings in PopulateControls, edited by the
        /// joystick buttons, and copied back only on apply.
        /// </summary>
        private Dictionary<string, ControllerAssignment> _controllerAssignments = new Dictionary<string, ControllerAssignment>();

        // Adding setting for dirty mappings
        private bool _dirtyMappings;

        /// <summary>
        /// Configures the shared default InputMapper before any capture: a 5 second listening
        /// timeout, which the countdown displays, and modifier keys accepted as plain keys but not
        /// as combinations. The same set of handlers is attached here and detached in OnDestroy.
        /// </summary>
        private void Start()
        {
            // Configure the Input Mapper
            InputMapper.Default.options.timeout = 5.0f;
            InputMapper.Default.options.allowKeyboardKeysWithModifiers = false;
            InputMapper.Default.options.allowKeyboardModifierKeyAsPrimary = true;

            // Subscribe to events
            InputMapper.Default.InputMappedEvent += InputMapper_InputMapped;
            InputMapper.Default.ConflictFoundEvent += InputMapper_ConflictFound;
            InputMapper.Default.StartedEvent += InputMapper_Started;
            InputMapper.Default.StoppedEvent += InputMapper_Stopped;
            InputMapper.Default.CanceledEvent += InputMapper_Cancelled;
            InputMapper.Default.ErrorEvent += InputMapper_Error;
            InputMapper.Default.TimedOutEvent += InputMapper_TimedOut;
        }

        /// <summary>
        /// The default mapper is shared and outlives this component, so without removing each
        /// handler it would keep calling into a destroyed presenter.
        /// </summary>
        private void OnDestroy()
        {
            InputMapper.Default.InputMappedEvent -= InputMapper_InputMapped;
            InputMapper.Default.ConflictFoundEvent -= InputMapper_ConflictFound;
            InputMapper.Default.StartedEvent -= InputMapper_Started;
            InputMapper.Default.StoppedEvent -= InputMapper_Stopped;
            InputMapper.Default.CanceledEvent -= InputMapper_Cancelled;
            InputMapper.Default.ErrorEvent -= InputMapper_Error;
            InputMapper.Default.TimedOutEvent -= InputMapper_TimedOut;
        }
        
        /// <summary>
        /// Must run before Show or Hide, since both use _view. The Default button's click handler
        /// is attached once here, not on each Show.
        /// </summary>
        public void Initialize(IInputMenuViewAdapter view)
        {
            _view = view;
            SetControlEvents();
        }

        public Transform GetCategoriesContainer()
        {
            return _view.CategoriesContainer;
        }
        
        /// <summary>
        /// Each Show rebuilds every widget from current settings. The apply callback is registered
        /// before population, and the shared dirty flag is reset last, so the panel opens
        /// unmodified even if filling the controls raised change events.
        /// </summary>
        public void Show()
        {
            _view.Show();
            _view.DefaultButton.Show();

            // Set which events the actions buttons should use
            _optionsMenuPresenter.SetApplyButtonEvent(ApplyButton_Click);
            
            // Populate the controls with the current settings
            PopulateControls();

            // Reset dirty settings
            _optionsMenuPresenter.ResetDirtySettings();
        }

        /// <summary>
        /// Returns early when already hidden, so repeated calls do not reload options. Binding
        /// edits are written straight into the live Rewired maps, which is why the local flag
        /// triggers a reload before the view closes. Toggles, sliders and joystick assignments need
        /// no reset here because Show rebuilds them from settings.
        /// </summary>
        public void Hide()
        {
            // Hide the options menu.
            if (!_view.Visible)
            {
                return;
            }

            // Restore old mappings
            // Restore the mappings from the last Options.Save/Load
            if (_dirtyMappings)
            {
                Options.Load();
                _dirtyMappings = false;
            }

            _view.DefaultButton.Hide();
            _view.Hide();
        }

        /// <summary>
        /// Lets the owning options menu apply this panel through the interface; the handler never
        /// reads the null sender.
        /// </summary>
        void IOptionPanel.Apply()
        {
            ApplyButton_Click(null);
        }

        //============================================================================
        // QUALITY CONTROLS
        //============================================================================

        private void SetControlEvents()
        {
            // Subscribed once from Initialize; calling this again would attach a second handler
            // and show two reset dialogs per click.
            _view.DefaultButton.Click += DefaultButton_Click;
        }

        /// <summary>
        /// The settings dictionary is copied entry by entry rather than referenced, so joystick
        /// changes stay local until apply. The add-then-assign pair leaves one entry per key,
        /// holding that key's value.
        /// </summary>
        private void PopulateControls()
        {
            // Copy the current player assignments
            _controllerAssignments.Clear();
            foreach (var assignment in Options.InputSettings.ControllerAssignments)
            {
                if (!_controllerAssignments.ContainsKey(assignment.Key))
                {
                    _controllerAssignments.Add(assignment.Key, null);
                }
                _controllerAssignments[assignment.Key] = assignment.Value;
            }
            
            // Populate categories
            CreateOptionCategories();
        }

        private void RefreshControls()
        {
        }
        
        /// <summary>
        /// Tears down all headers and widgets from a previous Show before building, since each
        /// build adds new widgets. Headers end up in the order General, Camera, Controllers,
        /// Controller Mapping and then Control Mapping, because the controller category is built
        /// before the field buttons. Navigation is set only after all of them exist.
        /// </summary>
        private void CreateOptionCategories()
        {
            _optionCategories.Clear();
            _optionsMenuPresenter.DestroyOptionCategoryHeaders();
            _view.DestroyInputOptionButtons();
            _view.DestroyInputOptionSliders();
            _view.DestroyInputFields();

            CreateInputOptionButtons();
            CreateControllerCategory();
            CreateInputFieldButtons();
            _view.SetNavigation(_optionCategories);
        }

        /// <summary>
        /// Each toggle offers the Quality_OFF_ON descriptions and preselects the index of the
        /// stored value. ApplyButton_Click casts the selected index straight back to
        /// Quality_OFF_ON, so the option index and the enum value must stay equal.
        /// </summary>
        private void CreateInputOptionButtons()
        {
            // Options
            IOptionCategoryHeader optionsHeader = CreateInputCategoryHeader("OPTIONS_INPUT_MENU_LABEL_GENERAL");
            _toggleRadialMenusButton = CreateInputButton(optionsHeader, "OPTIONS_INPUT_MENU_BUTTON_TOGGLE_RADIAL_MENUS", Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_OFF_ON)));
            _toggleRadialMenusButton.SelectedIndex = Reflection.GetIndex(Options.InputSettings.ToggleRadialMenus);
            _crouchToggleButton = CreateInputButton(optionsHeader, "OPTIONS_INPUT_MENU_BUTTON_CROUCH_TOGGLE", Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_OFF_ON)));
            _crouchToggleButton.SelectedIndex = Reflection.GetIndex(Options.InputSettings.CrouchToggle);
            _sprintToggleButton = CreateInputButton(optionsHeader, "OPTIONS_INPUT_MENU_BUTTON_SPRINT_TOGGLE", Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_OFF_ON)));
            _sprintToggleButton.SelectedIndex = Reflection.GetIndex(Options.InputSettings.SprintToggle);
            _autowalkButton = CreateInputButton(optionsHeader, "OPTIONS_INPUT_MENU_BUTTON_AUTO_WALK", Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_OFF_ON)));
            _autowalkButton.SelectedIndex = Reflection.GetIndex(Options.InputSettings.AutoWalk);
            
            // Camera
            IOptionCategoryHeader cameraHeader = CreateInputCategoryHeader("OPTIONS_INPUT_MENU_LABEL_CAMERA");
            _smoothnessSlider = CreateInputSlider(cameraHeader, "OPTIONS_INPUT_MENU_BUTTON_SMOOTHNESS");
            _smoothnessSlider.Value = Options.InputSettings.MouseSmoothness;
            // Called after Value is assigned so that the slider's display reflects the loaded
            // setting.
            _smoothnessSlider.Refresh();
            _sensitivitySlider = CreateInputSlider(cameraHeader, "OPTIONS_INPUT_MENU_BUTTON_SENSITIVITY");
            _sensitivitySlider.Value = Options.InputSettings.MouseSensitivity;
            _sensitivitySlider.Refresh();
            _invertYButton = CreateInputButton(cameraHeader, "OPTIONS_INPUT_MENU_BUTTON_INVERT_Y", Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_OFF_ON)));
            _invertYButton.SelectedIndex = Reflection.GetIndex(Options.InputSettings.InvertY);
        }

        /// <summary>
        /// Every option button gets the same two handlers: being selected scrolls it into view, and
        /// a changed choice flags the menu dirty. The name passed in is a localization term key.
        /// </summary>
        private IOptionButtonViewAdapter CreateInputButton(IOptionCategoryHeader header, string name, IEnumerable<IOptionElementData> values)
        {
            // Use base method to create the View
            IOptionButtonViewAdapter button = _view.CreateInputOptionButton(header);
            button.Text = name;
            button.Initialize(values);
            button.Selected += OptionWidget_Selected;
            button.SelectionChanged += OptionWidget_SelectionChanged;

            return button;
        }

        /// <summary>
        /// Text is reached through IOptionWidgetViewAdapter. Value changes flag the menu dirty,
        /// just as button changes do.
        /// </summary>
        private IOptionSliderViewAdapter CreateInputSlider(IOptionCategoryHeader header, string name)
        {
            IOptionSliderViewAdapter slider = _view.CreateInputOptionSlider(header);
            ((IOptionWidgetViewAdapter)slider).Text = name;
            slider.Selected += OptionWidget_Selected;
            slider.ValueChanged += OptionSlider_ValueChanged;

            return slider;
        }
        
        /// <summary>
        /// Builds the binding grid for player 0 only, using that player's first keyboard and mouse
        /// map (layout 0) in each user-assignable map category. A map category with no action
        /// category of the same name gets no rows. If the player has no map for a category, that
        /// column's map is null and its cells come out disabled.
        /// </summary>
        private void CreateInputFieldButtons()
        {               
            Player player = Rewired.ReInput.players.GetPlayer(0);

            // For each Input Map Category (ignore any Input Action Categories that are not in an Input Map Category)
            IOptionCategoryHeader header = CreateInputCategoryHeader("OPTIONS_INPUT_MENU_LABEL_CONTROL_MAPPING");
            foreach (var inputMapCategory in Rewired.ReInput.mapping.UserAssignableMapCategories)
            {
                var inputActionCategory = Rewired.ReInput.mapping.GetActionCategory(inputMapCategory.name);
                if (inputActionCategory == null) // Make sure mapping exists for this ID
                {
                    continue;
                }

                // Create the label for the category
                var subheader = CreateInputCategorySubheader(header, LocalizationTerms.GetActionCategoryTerm(inputMapCategory.name));

                // Get the Keyboard and Mouse controller maps for this map category
                var keyboardMapCategory = player.controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, inputMapCategory.id);
                var mouseMapCategory = player.controllers.maps.GetFirstMapInCategory(ControllerType.Mouse, 0, inputMapCategory.id);

                // Get a list of actions that are assignable in this category
                var mapCategoryActions = Rewired.ReInput.mapping.UserAssignableActionsInCategory(inputActionCategory.id, true);

                // Create the rows of UI for this Input Category
                foreach (var inputAction in mapCategoryActions)
                {
                    // Falls back to the internal action name when no descriptive name is set; the
                    // result is used as a localization term.
                    string actionName = string.IsNullOrEmpty(inputAction.descriptiveName) ? inputAction.name : inputAction.descriptiveName;
  
                    // A button action gets one row, with a keyboard cell followed by a mouse cell.
                    if (inputAction.type == InputActionType.Button)
                    {
                        var button = CreateInputFieldControl(header, LocalizationTerms.GetActionTerm(actionName));
                        CreateInputButton(button, keyboardMapCategory, inputAction.id, ActionElementPredicate);
                        CreateInputButton(button, mouseMapCategory, inputAction.id, ActionElementPredicate);
                        // Navigation is set after both cells exist so that it can link them.
                        button.SetNavigation();
                    }
                    else if (inputAction.type == InputActionType.Axis)
                    {
                        // An axis action gets three rows. The full-axis row passes a null keyboard
                        // map, so its keyboard cell is a disabled blank and only the mouse can
                        // take a full axis. The positive and negative rows bind split halves on
                        // both devices.
                        var row1 = CreateInputFieldControl(header, LocalizationTerms.GetActionTerm(actionName));
                        CreateInputButton(row1, null, inputAction.id, AxisRange.Full, AxisActionElementPredicate);
                        CreateInputButton(row1, mouseMapCategory, inputAction.id, AxisRange.Full, AxisActionElementPredicate);
                        row1.SetNavigation();

                        // Without a positive name, the label becomes the descriptive name plus "
                        // +", so "Move Horizontal" gives "Move Horizontal +"; the negative row
                        // below uses " -" in the same way.
                        string positiveName = string.IsNullOrEmpty(inputAction.positiveDescriptiveName) ? inputAction.descriptiveName + " +" : inputAction.positiveDescriptiveName;
                        var row2 = CreateInputFieldControl(header, LocalizationTerms.GetActionTerm(positiveName));
                        CreateInputButton(row2, keyboardMapCategory, inputAction.id, AxisRange.Positive, PositiveActionElementPredicate);
                        CreateInputButton(row2, mouseMapCategory, inputAction.id, AxisRange.Positive, PositiveActionElementPredicate);
                        row2.SetNavigation();

                        string negativeName = string.IsNullOrEmpty(inputAction.negativeDescriptiveName) ? inputAction.descriptiveName + " -" : inputAction.negativeDescriptiveName;
                        var row3 = CreateInputFieldControl(header, LocalizationTerms.GetActionTerm(negativeName));
                        CreateInputButton(row3, keyboardMapCategory, inputAction.id, AxisRange.Negative, NegativeActionElementPredicate);
                        CreateInputButton(row3, mouseMapCategory, inputAction.id, AxisRange.Negative, NegativeActionElementPredicate);
                        row3.SetNavigation();
                    }
                }
            }
        }

        /// <summary>
        /// Ids come from the term key's hash, so two headers built from the same key share an id.
        /// Every header joins _optionCategories, which drives navigation.
        /// </summary>
        private IOptionCategoryHeader CreateInputCategoryHeader(string name)
        {
            var header = _optionsMenuPresenter.CreateOptionCategoryHeader();
            header.Label.Text = name;
            header.Id = name.GetHashCode();
            
            _optionCategories.Add(header);

            return header;
        }

        /// <summary>
        /// Subheaders only carry a label and are not added to _optionCategories, so they take no
        /// part in category navigation.
        /// </summary>
        private IInputMapCategoryHeader CreateInputCategorySubheader(IOptionCategoryHeader header, string name)
        {
            IInputMapCategoryHeader subHeader = _view.CreateInputCategorySubheader(header);
            subHeader.Label.Text = name;

            return subHeader;
        }

        /// <summary>
        /// Creates one labelled row. Its keyboard and mouse cells are added afterwards by
        /// CreateInputButton, and the caller sets row navigation once both exist.
        /// </summary>
        private IOptionInputFieldButtonViewAdapter CreateInputFieldControl(IOptionCategoryHeader header, string name)
        {
            IOptionInputFieldButtonViewAdapter widget = _view.CreateInputField(header);
            widget.Text = name;
            widget.Selected += OptionWidget_Selected;
            
            return widget;
        }
        
        /// <summary>
        /// Overload for button actions; it passes the default AxisRange value.
        /// </summary>
        IInputFieldButtonViewAdapter CreateInputButton(IOptionInputFieldButtonViewAdapter inputFieldOptionButton, ControllerMap controllerMap, int actionId, Func<ActionElementMap, int, bool> predicate)
        {
            return CreateInputButton(inputFieldOptionButton, controllerMap, actionId, default, predicate);
        }

        /// <summary>
        /// Takes the first element map in the controller map that passes the predicate. There are
        /// four outcomes. A match bound to a real element shows the element's name and offers
        /// reassign or remove. A match with element id -1 or named NONE shows "..." as Add but
        /// still records its element map id. No match in an existing map gives an Add button with
        /// no element map id. A null map gives a disabled blank cell. Every cell, even a disabled
        /// one, gets the click handler.
        /// </summary>
        IInputFieldButtonViewAdapter CreateInputButton(IOptionInputFieldButtonViewAdapter inputFieldOptionButton, ControllerMap controllerMap, int actionId, AxisRange axisRange, Func<ActionElementMap, int, bool> predicate)
        {
            // Find the element map in the category that performs this action
            ActionElementMap actionElementMap = null;
            bool validControllerMap = controllerMap != null;
            if (validControllerMap) 
            {
                foreach (ActionElementMap elementMap in controllerMap.AllMaps)
                {
                    // Use the predicate to test for a match
                    if (predicate(elementMap, actionId))
                    {
                        actionElementMap = elementMap;
                        break;
                    }
                }
            }

            // Create the button
            IInputFieldButtonViewAdapter uiButtonWidget;
            if (actionElementMap != null)
            {
                // An element id of -1 is what ClearElementMapAssignment writes when a binding is
                // removed, so cleared entries come back here as Add cells.
                bool validActionElementMap = actionElementMap.elementIdentifierId > -1 && !actionElementMap.elementIdentifierName.Equals("NONE", StringComparison.InvariantCultureIgnoreCase);
                uiButtonWidget = inputFieldOptionButton.CreateButton();
                uiButtonWidget.Text = validActionElementMap ? actionElementMap.elementIdentifierName : "...";
                uiButtonWidget.Type = validActionElementMap ? InputFieldButtonType.ReassignOrRemove : InputFieldButtonType.Add;
                // Info carries everything InputFieldButton_Click needs to build the mapper context
                // and to find the entry to replace.
                uiButtonWidget.Info = new InputFieldButtonInfo
                {
                    ControllerMap = controllerMap,
                    ActionId = actionId,
                    ActionRange = axisRange,
                    ActionElementMapId = actionElementMap.id
                };
            }
            else
            {
                // There is no mapping yet. Create an empty button.
                uiButtonWidget = inputFieldOptionButton.CreateButton();
                if (validControllerMap)
                {
                    uiButtonWidget.Text = "...";
                    uiButtonWidget.Type = InputFieldButtonType.Add;
                    uiButtonWidget.Info = new InputFieldButtonInfo
                    {
                        ControllerMap = controllerMap,
                        ActionId = actionId,
                        ActionRange = axisRange
                    };
                }
                else
                {
                    uiButtonWidget.Text = string.Empty;
                    uiButtonWidget.Enabled = false;
                }
            }

            uiButtonWidget.Click += InputFieldButton_Click;
            return uiButtonWidget;
        }

        /// <summary>
        /// The keyboard and mouse row is fixed to P1 and disabled. Each joystick found at build
        /// time gets a row preselected from the working assignments: a stored PlayerId of 0 becomes
        /// P1 (0 + 1), a PlayerId of 1 becomes P2, and a joystick with no entry shows None.
        /// </summary>
        private void CreateControllerCategory()
        {
            //============================================================================
            // Input category
            //----------------------------------------------------------------------------
            IOptionCategoryHeader inputCategoryHeader = CreateInputCategoryHeader("OPTIONS_INPUT_MENU_LABEL_CONTROLLERS");
            IEnumerable<IOptionElementData> controllerOptions = Reflection.GetAttributes<DescriptionAttribute>(typeof(AssignedPlayer));

            // Add keyboard and mouse settings
            IOptionButtonViewAdapter keyboardButton = CreateInputButton(inputCategoryHeader, "OPTIONS_INPUT_MENU_BUTTON_KEYBOARD_MOUSE", controllerOptions);
            keyboardButton.SelectedIndex = Reflection.GetIndex(AssignedPlayer.P1);
            keyboardButton.Enabled = false; // Can't change this

            // Add a row for each Joystick that is connected
            Joystick[] joysticks = ReInput.controllers.GetJoysticks();
            // The null-conditional comparison is false when GetJoysticks returns null, so the loop
            // is skipped rather than throwing.
            for (int i = 0; i < joysticks?.Length; ++i)
            {
                Joystick joystick = joysticks[i];
                // The GUID string is the key shared with saved settings, so an assignment follows
                // the device rather than its runtime id.
                string guidValue = joystick.deviceInstanceGuid.ToString();

                IOptionButtonViewAdapter uiButtonWidget = CreateInputButton(inputCategoryHeader, joystick.name, controllerOptions);
                // The wrapper keeps the GUID so that the selection handler can find this joystick
                // again.
                JoystickOptionButton button = new JoystickOptionButton(uiButtonWidget, guidValue);
                button.SelectionChanged += JoystickOptionButton_SelectionChanged;

                // Get the player
                AssignedPlayer selectedPlayer = AssignedPlayer.None;
                if (_controllerAssignments.TryGetValue(guidValue, out ControllerAssignment assignment))
                {
                    selectedPlayer = (AssignedPlayer)(assignment.PlayerId + 1);
                }
                button.SelectedIndex = Reflection.GetIndex(selectedPlayer);
            }

            //============================================================================
            // Mapping category
            //----------------------------------------------------------------------------
            IOptionCategoryHeader mappingCategoryHeader = CreateInputCategoryHeader("OPTIONS_INPUT_MENU_LABEL_CONTROLLER_MAPPING");
            // Only the image's Selected event is handled, to scroll it into view.
            ISelectableViewAdapter translationWidget = _view.CreateControllerLayoutImage(mappingCategoryHeader);
            translationWidget.Selected += OptionWidget_Selected;
        }
        
        //============================================================================
        // BUTTON CLICK EVENTS
        //============================================================================

        //----------------------------------------------------------------------------
        // APPLY
        //----------------------------------------------------------------------------
        private void ApplyButton_Click(object sender)
        {
            //============================================================================
            // INPUT
            //----------------------------------------------------------------------------
            // QUALITY
            Options.InputSettings.ToggleRadialMenus = (Quality_OFF_ON)_toggleRadialMenusButton.SelectedIndex;
            Options.InputSettings.CrouchToggle = (Quality_OFF_ON)_crouchToggleButton.SelectedIndex;
            Options.InputSettings.SprintToggle = (Quality_OFF_ON)_sprintToggleButton.SelectedIndex;
            Options.InputSettings.AutoWalk = (Quality_OFF_ON)_autowalkButton.SelectedIndex;
            // Slider values are stored exactly as read from the controls; no clamping happens
            // here.
            Options.InputSettings.MouseSmoothness = _smoothnessSlider.Value;
            Options.InputSettings.MouseSensitivity = _sensitivitySlider.Value;
            Options.InputSettings.InvertY = (Quality_OFF_ON)_invertYButton.SelectedIndex;
            // A new dictionary is built so that later edits to the working copy cannot change the
            // stored settings before the next apply.
            Options.InputSettings.ControllerAssignments = new Dictionary<string, ControllerAssignment>(_controllerAssignments);

            // Save it
            _optionsMenuPresenter.Save();
        }

        //----------------------------------------------------------------------------
        // DEFAULT
        //----------------------------------------------------------------------------
        private void DefaultButton_Click(object sender)
        {
            // Nothing changes until the player accepts the confirmation. This dialog is local and
            // not stored in _dialogue, so it does not block binding clicks.
            DialogueBoxViewAdapter _dialog = DialogueBox.Show(ReInput.players.GetPlayer(0),
                "OPTIONS_INPUT_MENU_DB_RESET_TITLE",
                "OPTIONS_INPUT_MENU_DB_RESET_DESC",
                DialogueButton.YesNo
            );
            // On accept, defaults are loaded and saved first, then PopulateControls rebuilds every
            // widget from them. The menu's dirty flag is then set and immediately reset.
            _dialog.Accept += delegate
            {
                // Load the default settings
                LoadDefaults();

                // Apply defaults to the controls
                PopulateControls();
                
                // Execute and save
                _optionsMenuPresenter.SetDirtySettings();
                _optionsMenuPresenter.ResetDirtySettings();
            };
        }

        //----------------------------------------------------------------------------
        // OPTION WIDGET
        //----------------------------------------------------------------------------
        private void OptionWidget_Selected(ISelectableViewAdapter widget)
        {
            // Keeps the newly selected widget visible by scrolling the list to its transform.
            _view.Scrollview.FocusElement(widget.transform);
        }

        private void OptionWidget_SelectionChanged(IOptionWidgetViewAdapter widget)
        {
            // Only flags the menu; the chosen value is read from the control at apply time.
            _optionsMenuPresenter.SetDirtySettings();
        }
        
        private void OptionSlider_ValueChanged(float value)
        {
            // The new value is not kept here either; ApplyButton_Click reads the slider directly.
            _optionsMenuPresenter.SetDirtySettings();
        }
        
        /// <summary>
        /// Only joystick rows raise this. The joystick is looked up again by GUID among connected
        /// joysticks, because the row can outlive the device; if none is found, the failure is
        /// logged and the choice is ignored. The selected index is cast to AssignedPlayer: index 0
        /// removes the assignment, while index 2 becomes P2 and player id 1. Only the working
        /// dictionary changes until apply.
        /// </summary>
        private void JoystickOptionButton_SelectionChanged(IOptionButtonViewAdapter button)
        {
            JoystickOptionButton joystickOptionButton = button as JoystickOptionButton;
            if (joystickOptionButton == null) return;

            // Find the Joystick with the guid
            Joystick joystick = Rewired.ReInput.controllers.Joysticks.FirstOrDefault_NonAlloc((Joystick joy, string arg) => joy.isConnected && joy.deviceInstanceGuid.ToString() == arg, joystickOptionButton.DeviceInstanceId);
            if (joystick == null)
            {
                Debug.LogError(string.Format("JoystickOptionButton_SelectionChanged:: No matching joystick found for [{0}].", joystickOptionButton.Text));
                return;
            }

            // Assign / Unassign the joystick based on the selected value
            AssignedPlayer selectedPlayer = (AssignedPlayer) button.SelectedIndex;
            if (selectedPlayer == AssignedPlayer.None)
            {
                // Unassign the controller
                UnassignController(joystick.id);
            }
            else
            {
                // Assign the controller
                int playerId = (int)selectedPlayer - 1;
                AssignController(playerId, joystick.id);
            }
        }


        /// <summary>
        /// Builds the mapper context from the button's Info. actionElementMapToReplace is looked up
        /// by the stored id, so a reassign overwrites the existing entry rather than adding a
        /// second one.
        /// </summary>
        private void InputFieldButton_Click(object sender)
        {
            var inputFieldButton = sender as IInputFieldButtonViewAdapter;
            if (inputFieldButton == null) return;

            // If remapping is already active, ignore the button click.
            // The Input Mapper cannot listen to multiple requests at once with the basic addition.
            if (_dialogue != null) return;
            
            // Create an Input Mapping Context
            InputMapper.Context context = new InputMapper.Context
            {
                controllerMap = inputFieldButton.Info.ControllerMap,
                actionId = inputFieldButton.Info.ActionId,
                actionRange = inputFieldButton.Info.ActionRange,
                actionElementMapToReplace = inputFieldButton.Info.ControllerMap.GetElementMap(inputFieldButton.Info.ActionElementMapId)
            };

            // Cache the ui button
            _currentButton = inputFieldButton;
            
            // Start remapping on this input lot
            switch (_currentButton.Type)
            {
                // An empty cell starts capture at once; a bound cell first asks whether to
                // reassign, remove or cancel.
                case InputFieldButtonType.Add:
                    StartMapping(context);
                    break;
                case InputFieldButtonType.ReassignOrRemove:
                    DialogueBoxViewAdapter _dialog = DialogueBox.Show(ReInput.players.GetPlayer(0),
                        "OPTIONS_INPUT_MENU_DB_REASSIGN_TITLE",
                        "OPTIONS_INPUT_MENU_DB_REASSIGN_DESC",
                        "OPTIONS_INPUT_MENU_DB_BUTTON_REASSIGN",
                        "OPTIONS_INPUT_MENU_DB_BUTTON_REMOVE",
                        "OPTIONS_INPUT_MENU_DB_BUTTON_CANCEL",
                        DialogueIcon.None
                    );
                    // Reassign captures a new input into the same entry, reusing the context built
                    // above.
                    _dialog.Accept += delegate
                    {
                        // Reassign
                        StartMapping(context);
                    };
                    // Remove clears the entry, gives selection back to the cell and releases
                    // _currentButton here, since no mapper run will do that through EndMapping.
                    _dialog.Decline += delegate
                    {
                        // Remove
                        ClearMapping(inputFieldButton);
                        
                        _currentButton.Select();
                        _currentButton = null;
                    };
                    break;
            }
        }
        
        /// <summary>
        /// The prompt is stored in _dialogue before the mapper starts, because the countdown
        /// started from the Started event reads and rewrites its message. Storing it also blocks
        /// further binding clicks until EndMapping destroys it. The message term depends on the
        /// controller type of the map being edited.
        /// </summary>
        private void StartMapping(InputMapper.Context context)
        {           
            string messageDescription = GetRemappingDialogueMessage(context.controllerMap.controllerType);
            _dialogue = DialogueBox.Show(ReInput.players.GetPlayer(0),
                "OPTIONS_INPUT_MENU_DB_ASSIGN_TITLE",
                messageDescription,
                DialogueButton.None
            );
            InputMapper.Default.Start(context);
        }

        /// <summary>
        /// Looks up the entry by the button's stored element map id and blanks it. Only if that
        /// succeeds does the cell revert to an empty Add cell, the same action get cleared in every
        /// map of that controller type, and both the local binding flag and the menu's dirty flag
        /// get set. On failure nothing else changes.
        /// </summary>
        private void ClearMapping(IInputFieldButtonViewAdapter inputFieldButton)
        {
            // Find the old keyboard button
            ActionElementMap mapToClear = inputFieldButton.Info.ControllerMap.GetElementMap(inputFieldButton.Info.ActionElementMapId);

            // Remove the mapping
            if (ClearElementMapAssignment(mapToClear))
            {
                // Set to default empty figure
                inputFieldButton.Text = "...";
                inputFieldButton.Type = InputFieldButtonType.Add;

                // Ensure that all maps associated with the action are nullified otherwise they may in some cases still be active.
                ClearMatchingElementMapsFromControllers(mapToClear);

                // Implement the change
                _dirtyMappings = true;
                _optionsMenuPresenter.SetDirtySettings();
            }
        }
        
        //============================================================================
        // Remapping Events
        //----------------------------------------------------------------------------
        private void BeginRemapping()
        {
            // Runs when the mapper reports it has started. The countdown begins, and player 0's
            // Menu maps are disabled with their state cached, so the input being captured does not
            // also drive menu navigation.
            _timeoutSequence = Timing.RunCoroutine(InputMapper_TimeoutSequence());
            RewiredUtilities.SetAndCacheMapsEnabled(Rewired.ReInput.players.GetPlayer(0), false, RewiredMapCategory.Menu);
        }

        /// <summary>
        /// Undoes BeginRemapping and StartMapping: it stops the countdown, destroys the prompt
        /// (which unblocks binding clicks), returns selection to the edited cell and re-enables
        /// player 0's Menu maps from the cache. It is reached from the stopped, cancelled and error
        /// events, and each step is guarded by its own check.
        /// </summary>
        private void EndMapping()
        {
            // Cancel the timeout sequence
            if (_timeoutSequence.IsRunning)
            {
                Timing.KillCoroutines(_timeoutSequence);
            }

            // Close the remapping dialogue
            if (_dialogue != null)
            {
                _dialogue.Destroy();
                _dialogue = null;
            }

            if (_currentButton != null)
            {
                // Selection goes back to the edited cell so that navigation resumes where the
                // capture began.
                _currentButton.Select();
                _currentButton = null;
            }
            RewiredUtilities.SetAndCacheMapsEnabled(Rewired.ReInput.players.GetPlayer(0), true, RewiredMapCategory.Menu);
        }

        private void InputMapper_Started(InputMapper.StartedEventData eventData)
        {
            BeginRemapping();
        }

        private void InputMapper_Stopped(InputMapper.StoppedEventData eventData)
        {
            EndMapping();
        }

        private void InputMapper_Cancelled(InputMapper.CanceledEventData eventData)
        {
            EndMapping();
        }

        private void InputMapper_Error(InputMapper.ErrorEventData eventData)
        {
            EndMapping();
        }

        private void InputMapper_TimedOut(InputMapper.TimedOutEventData eventData)
        {
            // Do nothing
        }

        /// <summary>
        /// Shows the captured binding on the cell that started the capture and records the new
        /// element map id, so a later remove or reassign targets it. _currentButton stays set here;
        /// EndMapping releases it. The same binding is then copied into the player's other maps of
        /// that controller type.
        /// </summary>
        private void InputMapper_InputMapped(InputMapper.InputMappedEventData eventData)
        {            
            _currentButton.Text = eventData.actionElementMap.elementIdentifierName;
            _currentButton.Type = InputFieldButtonType.ReassignOrRemove;
            _currentButton.Info.ActionElementMapId = eventData.actionElementMap.id;
            _dirtyMappings = true;
            _optionsMenuPresenter.SetDirtySettings();

            RemapMatchingElementMapsInControllers(eventData.actionElementMap);
        }

        /// <summary>
        /// The assignment copies the new binding's element, axis range, key, action and pole, with
        /// no modifier keys. Only entries for the same action and pole whose element differs are
        /// replaced, which skips the entry just written. elementMapId is reset on the shared
        /// assignment before each replace so that each call targets a different existing entry.
        /// </summary>
        private void RemapMatchingElementMapsInControllers(ActionElementMap newActionElementMap)
        {
            // Create an element definition based on the new Action ElementMap
            ElementAssignment newAssignment = new ElementAssignment(
                newActionElementMap.controllerMap.controllerType,
                newActionElementMap.elementType,
                newActionElementMap.elementIdentifierId,
                newActionElementMap.axisRange,
                newActionElementMap.keyCode,
                ModifierKeyFlags.None,
                newActionElementMap.actionId,
                newActionElementMap.axisContribution,
                false);

            // Search all maps of the same type in the parent Player for Element Maps with the same action and change them.
            // For example, if keyboard jump was rebound to "I", then search all other Keyboard Category Maps for an element map
            // that performs the Jump response, and bind it to "I" as well.
            // This will also ensure that default keyboards maps are updated together when the default is set.
            var player = newActionElementMap.controllerMap.player;
            foreach (var map in player.controllers.maps.GetAllMaps().Where(map => map.controllerType == newActionElementMap.controllerMap.controllerType))
            {
                var dupes = map.GetElementMapsWithAction(newActionElementMap.actionId).Where(aem => aem.elementIdentifierId != newActionElementMap.elementIdentifierId && aem.axisContribution == newActionElementMap.axisContribution);
                foreach (ActionElementMap actionElementMap in dupes)
                {
                    // Set the id to update
                    newAssignment.elementMapId = actionElementMap.id;
                    string logBefore = actionElementMap.elementIdentifierName;

                    // Replace the element map
                    map.ReplaceElementMap(newAssignment, out _);
                }
            }
        }

        /// <summary>
        /// Runs after a removal. In every map of the same controller type, entries for the same
        /// action and pole whose element id is not 0 are blanked through ClearElementMapAssignment;
        /// entries with element id 0 are left as they are.
        /// </summary>
        private void ClearMatchingElementMapsFromControllers(ActionElementMap removedActionElementMap)
        {
            // Search all maps of the same type in the parent Player for Element Maps with the same action and remove mappings for them.
            // This is specifically for when a mapping is valid in one controller map, but it gets cleared in another on accident.
            var player = removedActionElementMap.controllerMap.player;
            foreach (var map in player.controllers.maps.GetAllMaps().Where(map => map.controllerType == removedActionElementMap.controllerMap.controllerType))
            {
                var dupes = map.GetElementMapsWithAction(removedActionElementMap.actionId).Where(aem => aem.elementIdentifierId != 0 && aem.axisContribution == removedActionElementMap.axisContribution);
                foreach (ActionElementMap actionElementMap in dupes)
                {
                    ClearElementMapAssignment(actionElementMap);
                }
            }
        }
        
        /// <summary>
        /// Blanks an entry instead of deleting it. The replacement keeps the action, element type,
        /// axis range and pole but sets element id -1 and no key, and elementMapId points it at the
        /// existing entry so that entry is overwritten in place. Returns whether the replace was
        /// accepted; ClearMapping only updates the cell when it was.
        /// </summary>
        private bool ClearElementMapAssignment(ActionElementMap actionElementMap)
        {
            var actionName = ReInput.mapping.GetAction(actionElementMap.actionId).descriptiveName;
            var keyName = actionElementMap.elementIdentifierName;
            var mapName = ((InputCategory)ReInput.mapping.GetMapCategory(actionElementMap.controllerMap.categoryId)).name;

            // Create assignment
            ElementAssignment assignment = new ElementAssignment(
                actionElementMap.controllerMap.controllerType,
                actionElementMap.elementType,
                -1,
                actionElementMap.axisRange,
                KeyCode.None,
                ModifierKeyFlags.None,
                actionElementMap.actionId,
                actionElementMap.axisContribution,
                false
            );
            // Also specify the old ActionElementmap
            assignment.elementMapId = actionElementMap.id;

            // Replace the element map
            if (!actionElementMap.controllerMap.ReplaceElementMap(assignment, out _))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Conflicts are never resolved here. The conflict is logged, the mapper is told to cancel
        /// and is then stopped, so an input already bound elsewhere is not taken.
        /// </summary>
        private void InputMapper_ConflictFound(InputMapper.ConflictFoundEventData eventData)
        {
            Debug.LogError("InputMenu::InputMapper_ConflictFound:: ");
            
            // Rewired has a built-in conflict UI window that can be used in place of your own. This UI can be enabled 
            // by passing ConflictResponse.Dialog.
            // However, Rewired's UI Tools for UGUI includes a fully-featured custom conflict UI that serves as a drop-in
            // replacement for the default UI and requires no additional set up. This UI is called a Control Mapping Conflict Window.
            // Please see the Rewired documentation by going to the "Searching the Documentation" section and searching
            // for ConflictResponse for more information.

            // Just cancel for now
            eventData.responseCallback(InputMapper.ConflictResponse.Cancel);
            eventData.inputMapper.Stop();
        }
        
        /// <summary>
        /// Only player 0's mouse and keyboard maps are reset to their defaults; joystick maps keep
        /// their bindings. A fresh InputSettings replaces every input option and joystick
        /// assignment. It is saved and then loaded back, so Options reflects what was written
        /// before PopulateControls reads it.
        /// </summary>
        private void LoadDefaults()
        {
            Player player = ReInput.players.GetPlayer(0);
            player.controllers.maps.LoadDefaultMaps(ControllerType.Mouse);
            player.controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);

            // Load the default settings
            Options.InputSettings = new InputSettings();

            // Save it
            Options.Save();

            // Reload it
            Options.Load();
        }

        //----------------------------------------------------------------------------
        // CONTROLLER ASSIGNMENT
        //----------------------------------------------------------------------------
        private void AssignController(int playerId, int controllerId)
        {
            // Get the joystick
            Joystick joystick = ReInput.controllers.GetJoystick(controllerId);
            // An id that no longer resolves, for example after a disconnect, is logged and leaves
            // the assignments unchanged. Otherwise the entry keyed by the GUID string is created
            // or overwritten, so a joystick has at most one player; PlayerId is zero-based.
            if (joystick == null)
            {
                Debug.LogError("Something went wrong. Controller id not found. Disconnected?");
                return;
            }

            // Create assignment
            ControllerAssignment assignment = new ControllerAssignment
            {
                ControllerName = joystick.name,
                ControllerGuid = joystick.deviceInstanceGuid.ToString(),
                PlayerId = playerId
            };

            if (!_controllerAssignments.ContainsKey(assignment.ControllerGuid))
            {
                _controllerAssignments.Add(assignment.ControllerGuid, null);
            }
            _controllerAssignments[assignment.ControllerGuid] = assignment;
        }

        /// <summary>
        /// Removing a GUID that has no entry does nothing, since Dictionary.Remove returns false
        /// rather than throwing.
        /// </summary>
        private void UnassignController(int controllerId)
        {
            // Get the joystick
            Joystick joystick = ReInput.controllers.GetJoystick(controllerId);
            if (joystick == null)
            {
                Debug.LogError("Something went wrong. Controller id not found. Disconnected?");
                return;
            }

            _controllerAssignments.Remove(joystick.deviceInstanceGuid.ToString());
        }
        
        /// <summary>
        /// Matches any entry for the action, so a button row shows the first such entry found in
        /// each map.
        /// </summary>
        public bool ActionElementPredicate(ActionElementMap actionElementMap, int actionId)
        {
            return actionElementMap != null && actionElementMap.actionId == actionId;
        }

        /// <summary>
        /// Used for the full-axis cell: it accepts entries for the action that come from an element
        /// other than a button and are not split into halves.
        /// </summary>
        public bool AxisActionElementPredicate(ActionElementMap actionElementMap, int actionId)
        {
            return actionElementMap != null && actionElementMap.actionId == actionId && actionElementMap.elementType != ControllerElementType.Button && actionElementMap.axisType != AxisType.Split;
        }

        /// <summary>
        /// Used for the positive cell: it accepts entries for the action whose axis type is
        /// anything but Normal and that drive the positive pole.
        /// </summary>
        public bool PositiveActionElementPredicate(ActionElementMap actionElementMap, int actionId)
        {
            return actionElementMap != null && actionElementMap.actionId == actionId && actionElementMap.axisType != AxisType.Normal && actionElementMap.axisContribution == Pole.Positive;
        }

        /// <summary>
        /// Same test as the positive predicate, but for the negative pole.
        /// </summary>
        public bool NegativeActionElementPredicate(ActionElementMap actionElementMap, int actionId)
        {
            return actionElementMap != null && actionElementMap.actionId == actionId && actionElementMap.axisType != AxisType.Normal && actionElementMap.axisContribution == Pole.Negative;
        }
        
        //----------------------------------------------------------------------------
        // PRIVATE METHODS
        //----------------------------------------------------------------------------
        private string GetRemappingDialogueMessage(ControllerType controllerType)
        {
            // Returns a term key for the capture prompt. Mouse and keyboard each get their own
            // wording, while joysticks and any other controller type share the button-or-axis
            // message.
            switch (controllerType)
            {
                case ControllerType.Mouse:
                    return "OPTIONS_INPUT_MENU_DB_ASSIGN_DESC_MOUSE_BUTTON_OR_AXIS";
                case ControllerType.Keyboard:
                    return "OPTIONS_INPUT_MENU_DB_ASSIGN_DESC_ANY_KEY";
                default:
                    return "OPTIONS_INPUT_MENU_DB_ASSIGN_DESC_BUTTON_OR_AXIS";
            }
        }

        /// <summary>
        /// Captures the prompt's original text once, so each update rewrites it as that text plus
        /// the whole seconds left instead of appending to its own output. For example, 4.2 seconds
        /// remaining shows "(5)" and 0.3 shows "(1)". It loops, yielding 0f between updates, until
        /// EndMapping kills it.
        /// </summary>
        private IEnumerator<float> InputMapper_TimeoutSequence()
        {
            string message = _dialogue.Message.Text;

            while (true)
            {
                _dialogue.Message.Text = string.Format("{0} ({1})", message, Mathf.CeilToInt(InputMapper.Default.timeRemaining));
                yield return 0f;
            }
        }
    }
}
