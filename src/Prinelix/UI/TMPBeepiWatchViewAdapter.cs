/*
 * Drives a wrist-watch display: a dedicated camera renders into a 256×256 render texture created
 * in Start, and the overridden setters copy each value into its label, slider or icon. The watch
 * shows one of several mode objects at a time, chosen by SetWatchMode or by cycling through them.
 * Mode 2 is special: each time it is selected, it rebuilds a list of uppercase status labels from
 * the controller's player statistics, so SetController must run before that mode is shown.
 */
using Prinelix.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.UI
{
    public class TMPBeepiWatchViewAdapter : WatchViewAdapterBase
    {
        [SerializeField]
        private Camera _camera;

        [SerializeField]
        private GameObjectViewAdapter[] _watchModes;

        [SerializeField]
        private TransformViewAdapter _statusLabelsContainer = null;
        [SerializeField]
        private TMPLabelViewAdapter _statusLabelPrefab;

        [SerializeField]
        private UImageViewAdapter _healthIcon;
        [SerializeField]
        private UImageViewAdapter _hungerIcon;
        [SerializeField]
        private UImageViewAdapter _thirstIcon;
        [SerializeField]
        private UImageViewAdapter _sleepIcon;

        [SerializeField]
        private USliderViewAdapter _healthBar;
        [SerializeField]
        private USliderViewAdapter _hungerBar;
        [SerializeField]
        private USliderViewAdapter _thirstBar;
        [SerializeField]
        private USliderViewAdapter _sleepBar;

        [SerializeField]
        private USliderViewAdapter _huntingBar;
        [SerializeField]
        private USliderViewAdapter _cookingBar;
        [SerializeField]
        private USliderViewAdapter _harvestingBar;
        [SerializeField]
        private USliderViewAdapter _physicalBar;
        [SerializeField]
        private USliderViewAdapter _craftsmanshipBar;

        [Space]
        [SerializeField]
        private TMPLabelViewAdapter _huntingLabel;
        [SerializeField]
        private TMPLabelViewAdapter _cookingLabel;
        [SerializeField]
        private TMPLabelViewAdapter _harvestingLabel;
        [SerializeField]
        private TMPLabelViewAdapter _physicalLabel;
        [SerializeField]
        private TMPLabelViewAdapter _craftsmanshipLabel;
        
        [Space]
        [SerializeField]
        private TMPLabelViewAdapter _clockLabel;
        [SerializeField]
        private TMPLabelViewAdapter _dateLabel;
        [SerializeField]
        private TMPLabelViewAdapter _temperatureLabel;
        [SerializeField]
        private TMPLabelViewAdapter _daysLabel;
        [SerializeField]
        private TMPLabelViewAdapter _uvIndexLabel;

        [SerializeField]
        private UImageViewAdapter _temperatureImage;
        [SerializeField]
        private Sprite _temperatureSprite;
        [SerializeField]
        private Sprite _heatwaveSprite;

        /// <summary>
        /// Stays false until SetTemperatureUnits is called, so temperatures are shown in Fahrenheit
        /// by default.
        /// </summary>
        private bool _celsius;

        /// <summary>
        /// -1 means no mode has been chosen yet. While it is -1, Show's call to SetWatchMode(-1)
        /// returns early and leaves every mode object as it is.
        /// </summary>
        private int _currentMode = -1;

        private WatchController _controller;

        public override Camera Camera => _camera;

        private void Start()
        {
            // This texture is owned by this component. OnDestroy passes it to BravaNia.Destroy and
            // clears the camera's reference.
            RenderTexture renderTexture = new RenderTexture(256, 256, 0, RenderTextureFormat.ARGB32);
            renderTexture.filterMode = FilterMode.Bilinear;
            renderTexture.anisoLevel = 7;
            renderTexture.useMipMap = false;
            renderTexture.wrapMode = TextureWrapMode.Clamp;

            _camera.targetTexture = renderTexture;
        }

        public override void SetController(WatchController controller)
        {
            _controller = controller;
        }

        private void OnDestroy()
        {
            BravaNia.Destroy(_camera.targetTexture);
            _camera.targetTexture = null;
        }

        public override void Show()
        {
            _camera.enabled = true;

            SetWatchMode(_currentMode);

            base.Show();
        }

        public override void Hide()
        {
            // Disabling the camera stops it from rendering into the texture while the watch is
            // hidden.
            _camera.enabled = false;

            base.Hide();
        }

        public override void SetTemperature(float temperature)
        {
            // The incoming value is treated as Fahrenheit, and it is converted only for Celsius
            // display. For example, 72.5 with Fahrenheit units is formatted to one decimal and
            // padded to width 5, giving " 72.5F".
            var value = _celsius ? temperature.ToCelsius() : temperature;
            _temperatureLabel.Text = value.ToString("F1").PadLeft(5, ' ') + (_celsius ? "C" : "F");
        }
        public override void SetTemperatureUnits(Temperature temperature)
        {
            _celsius = temperature == Temperature.CELSIUS;
        }

        public override void SetHeatwave(bool heatwave)
        {
            _temperatureImage.Sprite = heatwave ? _heatwaveSprite : _temperatureSprite;
        }

        public override void SetUVIndex(string uvIndex)
        {
            _uvIndexLabel.Text = uvIndex;
        }

        public override void SetClock(string clock)
        {
            _clockLabel.Text = clock;
        }

        public override void SetDate(string date)
        {
            _dateLabel.Text = date;
        }

        public override void SetDays(string days)
        {
            // For example, "12" becomes "12 DAYS SURVIVED".
            _daysLabel.Text = days + " DAYS SURVIVED";
        }

        public override void SetHealth(float health)
        {
            _healthBar.NormalizedValue = health;
        }

        public override void SetHunger(float hunger)
        {
            _hungerBar.NormalizedValue = hunger;
        }

        public override void SetThirst(float thirst)
        {
            _thirstBar.NormalizedValue = thirst;
        }

        public override void SetSleep(float sleep)
        {
            _sleepBar.NormalizedValue = sleep;
        }

        public override void SetHunting(float hunting)
        {
            // The label is shown only while the skill bar is at zero or below, and it is hidden as
            // soon as there is any progress. The other skill setters follow the same pattern.
            _huntingLabel.Enabled = hunting <= 0f;
            _huntingBar.NormalizedValue = hunting;
        }

        public override void SetCooking(float cooking)
        {
            _cookingLabel.Enabled = cooking <= 0f;
            _cookingBar.NormalizedValue = cooking;
        }

        public override void SetHarvesting(float harvesting)
        {
            _harvestingLabel.Enabled = harvesting <= 0f;
            _harvestingBar.NormalizedValue = harvesting;
        }

        public override void SetPhysical(float physical)
        {
            _physicalLabel.Enabled = physical <= 0f;
            _physicalBar.NormalizedValue = physical;
        }

        public override void SetCraftsmanship(float craftsmanship)
        {
            _craftsmanshipLabel.Enabled = craftsmanship <= 0f;
            _craftsmanshipBar.NormalizedValue = craftsmanship;
        }

        public override void SetWatchMode(int mode)
        {
            // Choosing the same mode again is a no-op, except for mode 2. Reselecting mode 2 still
            // falls through so its status labels are rebuilt from fresh statistics.
            if (_currentMode != 2 && _currentMode == mode)
            {
                return;
            }

            _currentMode = mode;

            // A mode outside 0..Length-1 matches no index, so every mode object is deactivated.
            for (int i = 0; i < _watchModes.Length; ++i)
            {
                bool value = i == _currentMode;

                _watchModes[i].Active = value;
            }

            if (_currentMode == 2)
            {
                IList<string> labels = _controller.Player.Statistics.GetStatusEffectsWatch();

                // A null list leaves the labels from the previous build in place.
                if (labels != null)
                {
                    CreateStatusLabels(labels);
                }
            }
        }

        public override void CycleWatchModeForward()
        {
            // This wraps past the last mode back to 0. From the initial -1, the next mode is 0.
            int nextMode = _currentMode + 1;

            if (nextMode > _watchModes.Length - 1)
            {
                nextMode = 0;
            }

            SetWatchMode(nextMode);
        }

        public override void CycleWatchModeBackward()
        {
            // This wraps below 0 to the last mode. From the initial -1 or from 0, both give
            // Length-1.
            int prevMode = _currentMode - 1;

            if (prevMode < 0)
            {
                prevMode = _watchModes.Length - 1;
            }

            SetWatchMode(prevMode);
        }

        public void CreateStatusLabels(IList<string> labels)
        {
            // Old labels are cleared first, so repeated calls replace the list instead of
            // appending to it.
            BravaNia.DestroyAllChildren(_statusLabelsContainer.Transform);

            foreach (string label in labels)
            {
                TMPLabelViewAdapter instance = Instantiate(_statusLabelPrefab);
                // Passing false keeps the prefab's local position, rotation and scale under the
                // container, rather than preserving its world transform.
                instance.transform.SetParent(_statusLabelsContainer.Transform, false);

                instance.Text = label.ToUpper();
            }
        }
    }
}
