/*
 * Runs the graphics page of the options menu by keeping a working copy of the graphics settings
 * and moving values between it and the view's option buttons and slider. Initialize stores the
 * view and fills every control once. Show takes a fresh copy of Options.GraphicsSettings, pushes
 * it into the controls and only then subscribes to control events, and Hide unsubscribes. Picking
 * a preset loads that preset's settings into the controls, while editing a single control marks
 * the page dirty and switches the preset to Custom. Applying reads every control back into the
 * copy, applies frame rate, vertical sync and resolution, stores the copy in Options and saves
 * through the options presenter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prinelix.Utilities;
using Prinelix.Utilities.Reflection;
using UnityEngine;

namespace Prinelix.UI
{
    public class GraphicsMenuPresenter : MonoBehaviour, IOptionPanel
    {
        /// <summary>
        /// Set in the inspector; it owns the shared Apply button, the dirty flag, the tooltip area
        /// and saving, all reached through the calls below.
        /// </summary>
        [SerializeField]
        private OptionsMenuPresenter _optionsMenuPresenter;

        /// <summary>
        /// Assigned only in Initialize, and nearly every other method reads it, so Initialize has
        /// to run before Show, Hide, Apply or GetCategoriesContainer.
        /// </summary>
        private IGraphicsMenuViewAdapter _view;
        /// <summary>
        /// Working copy edited while the page is open; it stays null until the first Show and is
        /// replaced wholesale when a preset other than Custom is picked.
        /// </summary>
        private GraphicsSettings _settings;
        /// <summary>
        /// True only while PresetButton_SelectionChanged pushes a preset into the controls; while
        /// it is set, OptionButton_Changed and PresetButton_SelectionChanged return at once, so
        /// those writes cannot flip the preset to Custom or load another preset.
        /// </summary>
        private bool _presetChange = false;

        public Transform GetCategoriesContainer()
        {
            return _view.CategoriesContainer;
        }

        /// <summary>
        /// Filling happens here and not in Show, so the option lists are built once per Initialize
        /// while the selections are rebuilt on every Show.
        /// </summary>
        public void Initialize(IGraphicsMenuViewAdapter view)
        {
            _view = view;
            PopulateControls();
        }

        public void Show()
        {
            // The early return stops a second Show from subscribing every handler twice, since
            // WireControlEvents adds handlers without checking.
            if (_view.Visible) return;

            _view.Show();
            _optionsMenuPresenter.SetApplyButtonEvent(GraphicsMenuApplyButton_Click);

            // Edits go to a copy of the stored settings, so closing without applying leaves
            // Options.GraphicsSettings as it was.
            _settings = Options.GraphicsSettings.ShallowCopy();
            // Preset and resolution selections are set before SetControlsSelections, which also
            // locks vertical sync or the frame-rate cap and fills the field-of-view text.
            SetPresetControlSelection();
            SetResolutionControlSelection();
            SetControlsSelections(_settings);
            // Wiring comes last, so the selections set above never reach the change handlers and
            // opening the page neither marks it dirty nor switches the preset to Custom.
            WireControlEvents();
        }

        public void Hide()
        {
            if (!_view.Visible) return;

            _view.Hide();
            // Unsubscribing here pairs with the wiring in Show; skipping it would leave handlers
            // attached while the page is hidden and doubled after the next Show.
            UnwireControlEvents();
        }

        public void Apply()
        {
            // The apply handler ignores its sender, so null serves for calls that do not come from
            // the button.
            GraphicsMenuApplyButton_Click(null);
        }

        /// <summary>
        /// Each widget passed to WireWidgetEvents gets hover tooltips and scroll-into-view on
        /// selection; SelectionChanged handlers decide what a value change does. Resolution, frame
        /// rate, vertical sync and full screen get their own handlers, and full screen has no
        /// OptionButton_Changed, so toggling it neither marks the page dirty nor selects Custom.
        /// </summary>
        private void WireControlEvents()
        {
            //Preset Control
            _view.PresetButton.Click += PresetButton_Click;
            _view.PresetButton.SelectionChanged += PresetButton_SelectionChanged;

            //Quality Controls
            WireWidgetEvents(_view.ResolutionButton);
            WireWidgetEvents(_view.FixedFrameRateButton);
            WireWidgetEvents(_view.VerticalSyncButton);
            WireWidgetEvents(_view.FullScreenButton);
            WireWidgetEvents(_view.DrawDistanceButton);
            WireWidgetEvents(_view.TextureQualityButton);
            WireWidgetEvents(_view.ShadowQualityButton);
            WireWidgetEvents(_view.BillboardDensityButton);

            //Window Controls
            _view.ResolutionButton.SelectionChanged += ResolutionButton_Changed;
            _view.FixedFrameRateButton.SelectionChanged += FixedFrameRateButton_Changed;
            _view.VerticalSyncButton.SelectionChanged += VerticalSyncButton_Changed;
            _view.FullScreenButton.SelectionChanged += FullScreenButton_Changed;

            //FOV Control
            _view.ColorModeButton.SelectionChanged += OptionButton_Changed;
            _view.FieldOfViewSlider.ValueChanged += FieldOfViewSlider_Changed;

            //Mesh Quality Controls
            _view.DrawDistanceButton.SelectionChanged += OptionButton_Changed;

            //Texture Quality Controls
            _view.TextureQualityButton.SelectionChanged += OptionButton_Changed;

            //Shadow Quality Controls
            _view.ShadowQualityButton.SelectionChanged += OptionButton_Changed;

            //Billboard Quality Controls
            _view.BillboardDensityButton.SelectionChanged += OptionButton_Changed;

            //Environment Quality Controls
            WireWidgetEvents(_view.GrassButton);
            WireWidgetEvents(_view.CloudsButton);

            _view.GrassButton.SelectionChanged += OptionButton_Changed;
            _view.CloudsButton.SelectionChanged += OptionButton_Changed;

            //Water Quality Controls
            WireWidgetEvents(_view.WaterQualityButton);
            WireWidgetEvents(_view.CausticsButton);
            WireWidgetEvents(_view.WaterReflectionsButton);

            _view.WaterQualityButton.SelectionChanged += OptionButton_Changed;
            _view.WaterReflectionsButton.SelectionChanged += OptionButton_Changed;
            _view.CausticsButton.SelectionChanged += OptionButton_Changed;

            //Post Effects Controls
            WireWidgetEvents(_view.AmbientOcclusionButton);
            WireWidgetEvents(_view.AntialiasingButton);
            WireWidgetEvents(_view.BloomButton);
            WireWidgetEvents(_view.LensEffectsButton);
            WireWidgetEvents(_view.MotionBlurButton);

            _view.AmbientOcclusionButton.SelectionChanged += OptionButton_Changed;
            _view.AntialiasingButton.SelectionChanged += OptionButton_Changed;
            _view.BloomButton.SelectionChanged += OptionButton_Changed;
            _view.LensEffectsButton.SelectionChanged += OptionButton_Changed;
            _view.MotionBlurButton.SelectionChanged += OptionButton_Changed;
        }

        /// <summary>
        /// Removes exactly the handlers WireControlEvents added; any handler added there must also
        /// be removed here, or it stays attached after Hide.
        /// </summary>
        private void UnwireControlEvents()
        {
            //Preset Control
            _view.PresetButton.Click -= PresetButton_Click;
            _view.PresetButton.SelectionChanged -= PresetButton_SelectionChanged;

            //Quality Controls
            UnwireWidgetEvents(_view.ResolutionButton);
            UnwireWidgetEvents(_view.FixedFrameRateButton);
            UnwireWidgetEvents(_view.VerticalSyncButton);
            UnwireWidgetEvents(_view.FullScreenButton);
            UnwireWidgetEvents(_view.DrawDistanceButton);
            UnwireWidgetEvents(_view.TextureQualityButton);
            UnwireWidgetEvents(_view.ShadowQualityButton);
            UnwireWidgetEvents(_view.BillboardDensityButton);

            //Window Controls
            _view.ResolutionButton.SelectionChanged -= ResolutionButton_Changed;
            _view.FixedFrameRateButton.SelectionChanged -= FixedFrameRateButton_Changed;
            _view.VerticalSyncButton.SelectionChanged -= VerticalSyncButton_Changed;
            _view.FullScreenButton.SelectionChanged -= FullScreenButton_Changed;

            //FOV Control
            _view.ColorModeButton.SelectionChanged -= OptionButton_Changed;
            _view.FieldOfViewSlider.ValueChanged -= FieldOfViewSlider_Changed;

            //Mesh Quality Controls
            _view.DrawDistanceButton.SelectionChanged -= OptionButton_Changed;

            //Texture Quality Controls
            _view.TextureQualityButton.SelectionChanged -= OptionButton_Changed;

            //Shadow Quality Controls
            _view.ShadowQualityButton.SelectionChanged -= OptionButton_Changed;

            //Billboard Quality Controls
            _view.BillboardDensityButton.SelectionChanged -= OptionButton_Changed;

            //Environment Quality Controls
            UnwireWidgetEvents(_view.GrassButton);
            UnwireWidgetEvents(_view.CloudsButton);

            _view.GrassButton.SelectionChanged -= OptionButton_Changed;
            _view.CloudsButton.SelectionChanged -= OptionButton_Changed;

            //Water Quality Controls
            UnwireWidgetEvents(_view.WaterQualityButton);
            UnwireWidgetEvents(_view.CausticsButton);
            UnwireWidgetEvents(_view.WaterReflectionsButton);

            _view.WaterQualityButton.SelectionChanged -= OptionButton_Changed;
            _view.WaterReflectionsButton.SelectionChanged -= OptionButton_Changed;
            _view.CausticsButton.SelectionChanged -= OptionButton_Changed;

            //Post Effects Controls
            UnwireWidgetEvents(_view.AmbientOcclusionButton);
            UnwireWidgetEvents(_view.AntialiasingButton);
            UnwireWidgetEvents(_view.BloomButton);
            UnwireWidgetEvents(_view.LensEffectsButton);
            UnwireWidgetEvents(_view.MotionBlurButton);

            _view.AmbientOcclusionButton.SelectionChanged -= OptionButton_Changed;
            _view.AntialiasingButton.SelectionChanged -= OptionButton_Changed;
            _view.BloomButton.SelectionChanged -= OptionButton_Changed;
            _view.LensEffectsButton.SelectionChanged -= OptionButton_Changed;
            _view.MotionBlurButton.SelectionChanged -= OptionButton_Changed;
        }

        /// <summary>
        /// Each option button is filled from the Description attributes of an enum, and the order
        /// of those entries sets the indexes that the selection and apply code cast to and from
        /// that enum. FullScreenButton and LensEffectsButton both use Quality_OFF_ON.
        /// </summary>
        private void PopulateControls()
        {
            //Preset Control
            IEnumerable<DescriptionAttribute> presets = Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_Preset));
            _view.PresetButton.Initialize(presets);

            //Window Controls
            var resolutionData = new[] { new { Width = Screen.width, Height = Screen.height } }
                .Union(Screen.resolutions.Select(r => new { Width = r.width, Height = r.height }))
                .Distinct()
                .OrderBy(res => res.Width)
                .ThenBy(res => res.Height)
                .Select(res => new OptionElementData(string.Format("{0} x {1}", res.Width, res.Height),
                string.Empty)).ToList();
            _view.ResolutionButton.Initialize(resolutionData);
            _view.FixedFrameRateButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_FixedFrameRate)));
            _view.VerticalSyncButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_VerticalSync)));
            _view.FullScreenButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_OFF_ON)));

            //FOV Control
            _view.ColorModeButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_ColorMode)));

            //Mesh Quality Controls
            _view.DrawDistanceButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_DrawDistance)));

            //Texture Quality Controls
            _view.TextureQualityButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_Textures)));

            //Shadow Quality Controls
            _view.ShadowQualityButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_Shadows)));

            //Billboard Quality Controls
            _view.BillboardDensityButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_BillboardDensity)));

            //Environment Quality Controls
            _view.GrassButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_Grass)));
            _view.CloudsButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_VolumetricClouds)));

            //Water Quality Controls
            _view.WaterQualityButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_LAPTOP_ULTRA)));
            _view.WaterReflectionsButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_OFF_HIGH)));

            _view.CausticsButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_Caustics)));

            //Post Effects Controls
            _view.AmbientOcclusionButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_AmbientOcclusion)));
            _view.AntialiasingButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_Antialiasing)));
            _view.BloomButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_Bloom)));
            _view.LensEffectsButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_OFF_ON)));
            _view.MotionBlurButton.Initialize(Reflection.GetAttributes<DescriptionAttribute>(typeof(Quality_MotionBlur)));
        }

        private void SetPresetControlSelection()
        {
            // Assumes the preset button's index for an enum value matches the order of the
            // Quality_Preset descriptions used in PopulateControls.
            _view.PresetButton.SelectedIndex = Reflection.GetIndex(_settings.Preset);
        }

        private void SetResolutionControlSelection()
        {
            // The stored resolution is matched as text against the "W x H" labels built in
            // PopulateControls, ignoring case.
            string resolution = _settings.Resolution;
            if (string.IsNullOrEmpty(resolution))
            {
                // With no stored value, the current window size is used, built in the same "W x H"
                // form as the list labels.
                resolution = Screen.width.ToString() + " x " + Screen.height.ToString();
            }
            int index = _view.ResolutionButton.Elements.FindIndex(r => r.Text.Equals(resolution, StringComparison.OrdinalIgnoreCase));
            // When nothing matches, for example a stored size no longer offered, the button keeps
            // whatever selection it already had.
            if (index != -1)
            {
                _view.ResolutionButton.SelectedIndex = index;
            }
        }

        private void SetControlsSelections(GraphicsSettings settings)
        {
            _view.FixedFrameRateButton.SelectedIndex = Reflection.GetIndex(settings.FixedFrameRate);
            _view.VerticalSyncButton.SelectedIndex = Reflection.GetIndex(settings.VerticalSync);
            // Full screen is read from the live Screen state, not from settings.FullScreen.
            _view.FullScreenButton.SelectedIndex = Reflection.GetIndex(Screen.fullScreen ? Quality_OFF_ON.ON : Quality_OFF_ON.OFF);

            _view.ColorModeButton.SelectedIndex = Reflection.GetIndex(settings.ColorMode);

            _view.DrawDistanceButton.SelectedIndex = Reflection.GetIndex(settings.DrawDistance);

            _view.TextureQualityButton.SelectedIndex = Reflection.GetIndex(settings.TextureQuality);

            _view.ShadowQualityButton.SelectedIndex = Reflection.GetIndex(settings.ShadowQuality);

            _view.BillboardDensityButton.SelectedIndex = Reflection.GetIndex(settings.BillboardDensity);

            _view.FieldOfViewSlider.Value = settings.FieldOfView;

            _view.GrassButton.SelectedIndex = Reflection.GetIndex(settings.Grass);
            _view.CloudsButton.SelectedIndex = Reflection.GetIndex(settings.Clouds);

            _view.WaterQualityButton.SelectedIndex = Reflection.GetIndex(settings.WaterQuality);

            _view.WaterReflectionsButton.SelectedIndex = Reflection.GetIndex(settings.WaterReflections);

            _view.CausticsButton.SelectedIndex = Reflection.GetIndex(settings.Caustics);

            _view.AntialiasingButton.SelectedIndex = Reflection.GetIndex(settings.Antialiasing);
            _view.AmbientOcclusionButton.SelectedIndex = Reflection.GetIndex(settings.AmbientOcclusion);
            _view.BloomButton.SelectedIndex = Reflection.GetIndex(settings.Bloom);

            _view.LensEffectsButton.SelectedIndex = Reflection.GetIndex(settings.LensEffects);

            _view.MotionBlurButton.SelectedIndex = Reflection.GetIndex(settings.MotionBlur);

            // The frame-rate check runs first, so if it resets vertical sync, CheckVerticalSync
            // then sees the reset value.
            CheckFixedFrameRate();
            CheckVerticalSync();
            CheckFullScreen();
            // Fills the field-of-view label from the value just set, since the slider's change
            // handler is not wired yet during Show.
            CheckFieldOfView(_view.FieldOfViewSlider.Value);
        }

        /// <summary>
        /// Every enum field is set by casting the button's SelectedIndex, so each button's entry
        /// order must match its enum's values, or the wrong setting is stored.
        /// </summary>
        private void GraphicsMenuApplyButton_Click(object sender)
        {
            _settings.Preset = (Quality_Preset)_view.PresetButton.SelectedIndex;
            _settings.FixedFrameRate = (Quality_FixedFrameRate)_view.FixedFrameRateButton.SelectedIndex;
            _settings.VerticalSync = (Quality_VerticalSync)_view.VerticalSyncButton.SelectedIndex;
            _settings.FullScreen = (Quality_OFF_ON)_view.FullScreenButton.SelectedIndex;

            _settings.ColorMode = (Quality_ColorMode)_view.ColorModeButton.SelectedIndex;

            _settings.DrawDistance = (Quality_DrawDistance)_view.DrawDistanceButton.SelectedIndex;

            _settings.TextureQuality = (Quality_Textures)_view.TextureQualityButton.SelectedIndex;

            _settings.ShadowQuality = (Quality_Shadows)_view.ShadowQualityButton.SelectedIndex;

            _settings.BillboardDensity = (Quality_BillboardDensity)_view.BillboardDensityButton.SelectedIndex;

            _settings.FieldOfView = _view.FieldOfViewSlider.Value;

            _settings.Grass = (Quality_Grass)_view.GrassButton.SelectedIndex;
            _settings.Clouds = (Quality_VolumetricClouds)_view.CloudsButton.SelectedIndex;

            _settings.WaterQuality = (Quality_LAPTOP_ULTRA)_view.WaterQualityButton.SelectedIndex;

            _settings.WaterReflections = (Quality_OFF_HIGH)_view.WaterReflectionsButton.SelectedIndex;

            _settings.Caustics = (Quality_Caustics)_view.CausticsButton.SelectedIndex;

            _settings.AmbientOcclusion = (Quality_AmbientOcclusion)_view.AmbientOcclusionButton.SelectedIndex;
            _settings.Antialiasing = (Quality_Antialiasing)_view.AntialiasingButton.SelectedIndex;
            _settings.Bloom = (Quality_Bloom)_view.BloomButton.SelectedIndex;

            _settings.LensEffects = (Quality_OFF_ON)_view.LensEffectsButton.SelectedIndex;

            _settings.MotionBlur = (Quality_MotionBlur)_view.MotionBlurButton.SelectedIndex;

            // The resolution is kept as the button's "W x H" label text, the same form
            // SetResolutionControlSelection looks for.
            _settings.Resolution = _view.ResolutionButton.SelectedElement.Text;

            // Frame rate, vertical sync and resolution are applied before the settings are stored
            // and saved; the other values are only stored here.
            GraphicsUtilities.SetFixedFrameRate(_settings.FixedFrameRate);
            GraphicsUtilities.SetVSync(_settings.VerticalSync);
            SetResolution();

            // Options receives a copy, so later edits to the working copy before the next apply do
            // not change the stored settings.
            Options.GraphicsSettings = _settings.ShallowCopy();
            _optionsMenuPresenter.Save();
        }

        private void PresetButton_Click(object sender)
        {
            // Reads the selection at click time; when it is Custom, it is replaced with Laptop as
            // the existing comment describes.
            Quality_Preset item = (Quality_Preset)_view.PresetButton.SelectedIndex;
            //If click on Custom while in Custom, initial Custom selection to Laptop
            if (item == Quality_Preset.CUSTOM)
            {
                _view.PresetButton.SelectedIndex = Reflection.GetIndex(Quality_Preset.LAPTOP);
            }
        }

        private void PresetButton_SelectionChanged(IButtonViewAdapter sender)
        {
            if (_presetChange) return;

            // Any index that is not a named preset falls through to the MEDIUM branch, because
            // default shares that case.
            switch ((Quality_Preset)_view.PresetButton.SelectedIndex)
            {
                case Quality_Preset.LAPTOP:
                    _settings = GraphicsPreset.LAPTOP;
                    break;
                case Quality_Preset.LOW:
                    _settings = GraphicsPreset.LOW;
                    break;
                case Quality_Preset.MEDIUM:
                default:
                    _settings = GraphicsPreset.MEDIUM;
                    break;
                case Quality_Preset.HIGH:
                    _settings = GraphicsPreset.HIGH;
                    break;
                case Quality_Preset.ULTRA:
                    _settings = GraphicsPreset.ULTRA;
                    break;
                case Quality_Preset.CUSTOM:
                    // Choosing Custom keeps the current control values and only records the
                    // preset; the method returns before the flag block, so nothing is pushed into
                    // the controls and the page is not marked dirty here.
                    _settings.Preset = Quality_Preset.CUSTOM;
                    _view.PresetButton.SelectedIndex = Reflection.GetIndex(Quality_Preset.CUSTOM);
                    return;
            }

            // Setting the flag around the push keeps OptionButton_Changed from treating each
            // preset value as a user edit and selecting Custom again.
            _presetChange = true;
            SetControlsSelections(_settings);
            _optionsMenuPresenter.SetDirtySettings();
            _presetChange = false;
        }

        private void ResolutionButton_Changed(IOptionWidgetViewAdapter sender)
        {
            // A resolution change only marks the page dirty; it leaves the preset as it is.
            _optionsMenuPresenter.SetDirtySettings();
        }

        private void FixedFrameRateButton_Changed(IOptionButtonViewAdapter sender)
        {
            // The lock check runs before the shared handler, so vertical sync is reset and
            // disabled before the preset switches to Custom.
            CheckFixedFrameRate();
            OptionButton_Changed(sender);
        }

        /// <summary>
        /// Frame-rate cap and vertical sync are kept exclusive. Any cap other than OFF resets sync
        /// to its first entry and locks it. OFF unlocks it.
        /// </summary>
        private void CheckFixedFrameRate()
        {
            Quality_FixedFrameRate item = (Quality_FixedFrameRate)_view.FixedFrameRateButton.SelectedIndex;
            if (item == Quality_FixedFrameRate.OFF)
            {
                _view.VerticalSyncButton.Enabled = true;
                return;
            }
            _view.VerticalSyncButton.SelectedIndex = 0;
            _view.VerticalSyncButton.Enabled = false;
        }

        private void VerticalSyncButton_Changed(IOptionButtonViewAdapter sender)
        {
            CheckVerticalSync();
            OptionButton_Changed(sender);
        }

        /// <summary>
        /// Mirrors CheckFixedFrameRate from the other side: any vertical sync other than OFF resets
        /// the frame-rate cap to its first entry and locks it, and OFF unlocks it.
        /// </summary>
        private void CheckVerticalSync()
        {
            Quality_VerticalSync item = (Quality_VerticalSync)_view.VerticalSyncButton.SelectedIndex;
            if (item == Quality_VerticalSync.OFF)
            {
                _view.FixedFrameRateButton.Enabled = true;
                return;
            }
            _view.FixedFrameRateButton.SelectedIndex = 0;
            _view.FixedFrameRateButton.Enabled = false;
        }

        /// <summary>
        /// The full-screen switch starts only in a game (NewGame_Create or LoadGame). In any other
        /// state the change does nothing.
        /// </summary>
        private void FullScreenButton_Changed(IOptionButtonViewAdapter sender)
        {
            if (Game.State != GameState.NewGame_Create && Game.State != GameState.LoadGame)
            {
                return;
            }
            Quality_OFF_ON item = (Quality_OFF_ON)_view.FullScreenButton.SelectedIndex;
            // Passing the new state to a coroutine lets the window size be reapplied a couple of
            // frames after the switch, not in this handler.
            StartCoroutine(WaitForScreenChange(item == Quality_OFF_ON.ON));
        }

        /// <summary>
        /// Outside a game the full-screen button is disabled. Nothing here enables it again.
        /// </summary>
        private void CheckFullScreen()
        {
            if (Game.State != GameState.NewGame_Create && Game.State != GameState.LoadGame)
            {
                _view.FullScreenButton.Enabled = false;
            }
        }

        private void FieldOfViewSlider_Changed(float value)
        {
            // A field-of-view change updates the label and marks the page dirty, but unlike the
            // option buttons it does not select Custom.
            CheckFieldOfView(value);
            _optionsMenuPresenter.SetDirtySettings();
        }

        private void CheckFieldOfView(float value)
        {
            // Maps the slider value onto degrees from 60 upward and truncates toward zero: 0.5
            // gives 60 + 15 = 75, shown as "75.0"; 0.55 gives 60 + (int)16.5 = 76.
            int result = 60 + (int)(value * 30f);
            _view.FieldOfViewSlider.ValueText = string.Format("{0:f1}", result);
        }

        private void OptionButton_Changed(IOptionButtonViewAdapter sender)
        {
            // Returns during a preset push, so only direct user edits show a tooltip and switch
            // the preset.
            if (_presetChange) return;

            _optionsMenuPresenter.SetTooltip(sender.GetTooltip());
            SetPresetToCustom();
        }

        private void OptionWidget_MouseEnter(ISelectableViewAdapter sender)
        {
            // The as-cast plus IsNullOrDestroyed check skips senders that are not option widgets
            // and those the check reports as null or destroyed.
            var widget = sender as IOptionWidgetViewAdapter;
            if (!widget.IsNullOrDestroyed())
            {
                _optionsMenuPresenter.SetTooltip(widget.GetTooltip());
            }
        }

        private void OptionWidget_MouseLeave(ISelectableViewAdapter sender)
        {
            // Leaving any widget clears the tooltip, whichever widget set it.
            _optionsMenuPresenter.SetTooltip(string.Empty);
        }

        private void OptionWidget_Selected(ISelectableViewAdapter widget)
        {
            // Moves the scroll view to the newly selected widget.
            _view.Scrollview.FocusElement(widget.transform);
        }

        private void SetPresetToCustom()
        {
            // Marks dirty before selecting Custom; if that selection change raises
            // SelectionChanged, the Custom branch returns without loading any preset.
            _optionsMenuPresenter.SetDirtySettings();
            _view.PresetButton.SelectedIndex = Reflection.GetIndex(Quality_Preset.CUSTOM);
        }

        private void WireWidgetEvents(IOptionWidgetViewAdapter widget)
        {
            widget.MouseEnter += OptionWidget_MouseEnter;
            widget.MouseLeave += OptionWidget_MouseLeave;
            widget.Selected += OptionWidget_Selected;
        }

        private void UnwireWidgetEvents(IOptionWidgetViewAdapter widget)
        {
            widget.MouseEnter -= OptionWidget_MouseEnter;
            widget.MouseLeave -= OptionWidget_MouseLeave;
            widget.Selected -= OptionWidget_Selected;
        }

        private bool TryParseResolution(string resolution, out int width, out int height)
        {
            // Expects the "W x H" text built in PopulateControls: "1920 x 1080" splits into "1920
            // " and " 1080", which trim and parse to 1920 and 1080.
            var wh = resolution.Split('x');

            // On either parse failure both outputs are zeroed and false is returned, so the caller
            // changes nothing.
            if (!int.TryParse(wh[0].Trim(), out width))
            {
                width = 0;
                height = 0;
                return false;
            }

            if (!int.TryParse(wh[1].Trim(), out height))
            {
                width = 0;
                height = 0;
                return false;
            }

            return true;
        }

        private void SetResolution()
        {
            int width;
            int height;
            if (TryParseResolution(_view.ResolutionButton.SelectedElement.Text, out width, out height))
            {
                // Keeps the window's current full-screen state, not the stored FullScreen setting.
                Screen.SetResolution(width, height, Screen.fullScreen);
            }
        }

        private IEnumerator WaitForScreenChange(bool fullscreen)
        {
            // The size is captured before the full-screen switch, so the same width and height are
            // restored afterward.
            var width = Screen.width;
            var height = Screen.height;

            Screen.fullScreen = fullscreen;

            // After two frame ends, the saved size is set again with whatever full-screen state
            // Screen reports at that point.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            Screen.SetResolution(width, height, Screen.fullScreen);
        }
    }
}
