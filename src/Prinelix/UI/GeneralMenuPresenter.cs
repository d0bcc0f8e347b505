/*
 * Runs the general options panel: it fills option buttons from enum description attributes and
 * from the language list, copies the stored general settings into the view, and writes the view's
 * selections back to settings when applied. Initialize must run before Show, Hide or Apply, since
 * each of them reads the view it stores. Every control change marks settings dirty on the options
 * menu presenter, and hovering a widget sends its tooltip there. Applying saves through that
 * presenter and, if the language path changed, shows a dialogue box to player 0.
 */
using Prinelix.Language;
using Prinelix.Utilities;
using Prinelix.Utilities.Reflection;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Rewired;

namespace Prinelix.UI
{
    public class GeneralMenuPresenter : MonoBehaviour, IOptionPanel
    {
        [SerializeField]
        private OptionsMenuPresenter _optionsMenuPresenter;

        /// <summary>
        /// Assigned in Initialize and stays null until then.
        /// </summary>
        private IGeneralMenuViewAdapter _view;

        /// <summary>
        /// Select is deferred, so each enumeration queries the language handler again.
        /// </summary>
        private IEnumerable<IOptionElementData> _languages;

        /// <summary>
        /// Set by the first LoadedUserContent event so that later events are ignored.
        /// </summary>
        private bool _loadedUGC;

        public Transform GetCategoriesContainer()
        {
            return _view.CategoriesContainer;
        }

        private void Awake()
        {
            // Subscribed here and removed in OnDestroy, so the provider holds this handler only
            // while the component exists.
            GUserContentProvider.Get().LoadedUserContent += UserContentProvider_LoadedUserContent;
        }

        public void Initialize(IGeneralMenuViewAdapter view)
        {
            _view = view;

            // Populating comes first because selections are indexes into the elements it supplies,
            // and the language selection searches those elements by path.
            PopulateControls();
            SetControlsSelections();
            SetControlEvents();
        }

        private void OnDestroy()
        {
            GUserContentProvider.Get().LoadedUserContent -= UserContentProvider_LoadedUserContent;
        }

        private void UserContentProvider_LoadedUserContent(LoadedContentArgs args)
        {
            if (_loadedUGC)
            {
                return;
            }

            // Rebuilds only the language list; its selection is reapplied on the next Show, not
            // here.
            PopulateLanguageControl();

            _loadedUGC = true;
        }

        public void Show()
        {
            // Returns early when already visible, so re-pointing the apply button and resetting
            // selections happen only when the panel opens.
            if (_view.Visible)
            {
                return;
            }

            _view.Show();

            _optionsMenuPresenter.SetApplyButtonEvent(GeneralMenuApplyButton_Click);
            // Reloading the stored settings on each open discards edits that were not applied
            // during an earlier visit.
            SetControlsSelections();
        }

        public void Hide()
        {
            if (!_view.Visible)
            {
                return;
            }

            _view.Hide();
        }

        public void Apply()
        {
            // The click handler never reads its sender, so null is enough here.
            GeneralMenuApplyButton_Click(null);
        }

        private void SetControlEvents()
        {
            WireButtonEvents(_view.HudInformationButton);
            WireButtonEvents(_view.TemperatureUnitsButton);
            WireButtonEvents(_view.CrosshairButton);
            WireButtonEvents(_view.HighlightingButton);
            WireButtonEvents(_view.TutorialButton);
            WireButtonEvents(_view.CameraViewModeButton);

            WireSliderEvents(_view.OceanRotationSlider);

            // The language button only marks settings dirty; it gets neither hover wiring nor
            // tooltip updates.
            _view.LanguageButton.SelectionChanged += (sender) =>
            {
                _optionsMenuPresenter.SetDirtySettings();
            };
        }

        private void OptionWidget_MouseEnter(ISelectableViewAdapter sender)
        {
            // The cast gives null for a sender that is not an option widget, and the check skips
            // that case.
            var widget = sender as IOptionWidgetViewAdapter;

            if (!widget.IsNullOrDestroyed())
            {
                _optionsMenuPresenter.SetTooltip(widget.GetTooltip());
            }
        }

        private void OptionWidget_MouseLeave(ISelectableViewAdapter sender)
        {
            // Leaving any widget clears the tooltip.
            _optionsMenuPresenter.SetTooltip(string.Empty);
        }

        private void OptionButton_SelectionChanged(IOptionButtonViewAdapter button)
        {
            _optionsMenuPresenter.SetTooltip(button.GetTooltip());
            _optionsMenuPresenter.SetDirtySettings();
        }

        private void OptionSlider_ValueChanged(float value)
        {
            _optionsMenuPresenter.SetDirtySettings();
        }

        private void PopulateControls()
        {
            // Apply casts SelectedIndex back to the same enum, so an index maps correctly only if
            // the attribute order matches the enum values; crosshair, highlighting and tutorial
            // share Quality_OFF_ON.
            _view.HudInformationButton.Initialize(typeof(Quality_HUDInformation).GetAttributes<DescriptionAttribute>());
            _view.TemperatureUnitsButton.Initialize(typeof(Temperature).GetAttributes<DescriptionAttribute>());
            _view.CrosshairButton.Initialize(typeof(Quality_OFF_ON).GetAttributes<DescriptionAttribute>());
            _view.HighlightingButton.Initialize(typeof(Quality_OFF_ON).GetAttributes<DescriptionAttribute>());
            _view.CameraViewModeButton.Initialize(typeof(CameraViewMode).GetAttributes<DescriptionAttribute>());
            _view.TutorialButton.Initialize(typeof(Quality_OFF_ON).GetAttributes<DescriptionAttribute>());

            PopulateLanguageControl();
        }

        private void PopulateLanguageControl()
        {
            // The language path goes in the element's second field, which
            // SetLanguageControlSelection reads back as Tooltip.
            _languages = Localization.GetLanguageHandler().GetLanguages().Select(lang => new OptionElementData(lang.Name, lang.Path));
            _view.LanguageButton.Initialize(_languages);
        }

        private void SetControlsSelections()
        {
            _view.HudInformationButton.SelectedIndex = Options.GeneralSettings.HudInformation.GetIndex();
            _view.TemperatureUnitsButton.SelectedIndex = Options.GeneralSettings.Temperature.GetIndex();
            _view.CrosshairButton.SelectedIndex = Options.GeneralSettings.ShowCrosshair.GetIndex();
            _view.HighlightingButton.SelectedIndex = Options.GeneralSettings.ShowHighlighting.GetIndex();
            _view.TutorialButton.SelectedIndex = Options.GeneralSettings.Tutorial.GetIndex();
            _view.CameraViewModeButton.SelectedIndex = Options.GeneralSettings.CameraViewMode.GetIndex();

            _view.OceanRotationSlider.Value = Options.GeneralSettings.OceanRotationIntensity;
            _view.OceanRotationSlider.Refresh();

            SetLanguageControlSelection();
        }

        private void SetLanguageControlSelection()
        {
            // Matching ignores case; when no element matches, FindIndex gives -1 and the previous
            // selection stays.
            var elementIndex = _view.LanguageButton.Elements.FindIndex(r => r.Tooltip.Equals(Options.GeneralSettings.LangPath, StringComparison.InvariantCultureIgnoreCase));
            if (elementIndex != -1)
            {
                _view.LanguageButton.SelectedIndex = elementIndex;
            }

            // The language can be changed only while Game.State is None.
            _view.LanguageButton.Enabled = Game.State == GameState.None;
        }

        private void GeneralMenuApplyButton_Click(object sender)
        {
            Options.GeneralSettings.HudInformation = (Quality_HUDInformation)_view.HudInformationButton.SelectedIndex;
            Options.GeneralSettings.Temperature = (Temperature)_view.TemperatureUnitsButton.SelectedIndex;
            Options.GeneralSettings.ShowCrosshair = (Quality_OFF_ON)_view.CrosshairButton.SelectedIndex;
            Options.GeneralSettings.ShowHighlighting = (Quality_OFF_ON)_view.HighlightingButton.SelectedIndex;
            Options.GeneralSettings.Tutorial = (Quality_OFF_ON)_view.TutorialButton.SelectedIndex;
            Options.GeneralSettings.CameraViewMode = (CameraViewMode)_view.CameraViewModeButton.SelectedIndex;

            Options.GeneralSettings.OceanRotationIntensity = _view.OceanRotationSlider.Value;

            // Uses a fresh GetLanguages call, so the index must line up with the list the button
            // was built from; for example, index 2 picks the third language.
            var lang = Localization.GetLanguageHandler().GetLanguages().ElementAt(_view.LanguageButton.SelectedIndex);
            var prevPath = Options.GeneralSettings.LangPath;
            var newPath = lang.Path;
            Options.GeneralSettings.LangPath = lang.Path;

            _optionsMenuPresenter.Save();

            // This comparison is ordinal and case-sensitive, unlike the lookup in
            // SetLanguageControlSelection, so paths that differ only in case still show the
            // dialogue.
            if (prevPath != newPath)
            {
                DialogueBox.Show(ReInput.players.GetPlayer(0), "OPTIONS_GENERAL_MENU_DB_LANGUAGE_TITLE", "OPTIONS_GENERAL_MENU_DB_LANGUAGE_DESC", DialogueButton.Ok, DialogueIcon.None, DialogueType.Base);
            }
        }

        private void WireWidgetEvents(IOptionWidgetViewAdapter widget)
        {
            widget.MouseEnter += OptionWidget_MouseEnter;
            widget.MouseLeave += OptionWidget_MouseLeave;
        }

        /// <summary>
        /// Buttons and sliders share the hover wiring but each has its own change event.
        /// </summary>
        private void WireButtonEvents(IOptionButtonViewAdapter button)
        {
            button.SelectionChanged += OptionButton_SelectionChanged;
            WireWidgetEvents(button);
        }

        private void WireSliderEvents(IOptionSliderViewAdapter slider)
        {
            slider.ValueChanged += OptionSlider_ValueChanged;
            WireWidgetEvents(slider);
        }
    }
}
