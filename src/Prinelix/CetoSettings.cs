/*
 * Drives the Ceto ocean from game state. On start it copies the wind angle into the ocean,
 * subscribes to options-applied events and maps the chosen water quality onto mesh and spectrum
 * settings. Each Update samples two visibility curves at the normalized time of day, then blends
 * morning and midday colors by sun altitude. While a weather event has started, it pulls the
 * colors toward weather colors and publishes everything as global shader values. Visibility is
 * sampled before colors in Update so the visibility floats sent to shaders are from the same
 * frame.
 */
using Prinelix.Events;

using UnityEngine;

namespace Prinelix
{
    public class CetoSettings : Singleton<CetoSettings>
    {
        /// <summary>
        /// Written only by UpdateWaterVisibility and read by UpdateWaterColor when setting shader
        /// globals, so they stay zero until the first Update.
        /// </summary>
        private float _aboveVisibility;
        private float _belowVisibility;

        /// <summary>
        /// Sampled with the normalized time of day; the result goes straight to the
        /// _AboveVisibility and _BelowVisibility shader globals.
        /// </summary>
        [SerializeField]
        private AnimationCurve _aboveVisibilityCurve;

        [SerializeField]
        private AnimationCurve _belowVisibilityCurve;

        /// <summary>
        /// Recomputed on every UpdateWaterColor call; until then they hold default colors.
        /// </summary>
        private Color _currentWaterColor;
        private Color _currentUnderwaterColor;
        private Color _currentScatterColor;
        private Color _currentUnderwaterInscatterColor;

        /// <summary>
        /// Morning colors are the blend endpoint at sun intensity 0, and midday colors the endpoint
        /// at intensity 1.
        /// </summary>
        [SerializeField]
        private Color _morningWaterColor;

        [SerializeField]
        private Color _middayWaterColor;

        [SerializeField]
        private Color _morningUnderwaterColor;

        [SerializeField]
        private Color _middayUnderwaterColor;

        [SerializeField]
        private Color _morningScatterColor;

        [SerializeField]
        private Color _middayScatterColor;

        [SerializeField]
        private Color _morningUnderwaterInscatterColor;

        [SerializeField]
        private Color _middayUnderwaterInscatterColor;

        /// <summary>
        /// Used only while a weather event has started, scaled by altitude before being mixed in.
        /// </summary>
        [SerializeField]
        private Color _weatherScatterColor;

        [SerializeField]
        private Color _weatherUnderwaterColor;

        [SerializeField]
        private Texture2D _causticsTexture;

        private Ceto.UnderWater _underwater;
        private Ceto.WaveSpectrum _waveSpectrum;

        public float BelowVisibility => _belowVisibility;
        public Color CurrentWaterColor => _currentWaterColor;

        public Color CurrentUnderwaterColor => _currentUnderwaterColor;

        public Color CurrentScatterColor => _currentScatterColor;

        public Color CurrentUnderwaterInscatterColor => _currentUnderwaterInscatterColor;

        public Color MorningWaterColor => _morningWaterColor;

        public Color MiddayWaterColor => _middayWaterColor;

        public Color MorningUnderwaterColor => _morningUnderwaterColor;

        public Color MiddayUnderwaterColor => _middayUnderwaterColor;

        public Color MorningScatterColor => _morningScatterColor;

        public Color MiddayScatterColor => _middayScatterColor;

        public Color MorningUnderwaterInscatterColor => _morningUnderwaterInscatterColor;

        public Color MiddayUnderwaterInscatterColor => _middayUnderwaterInscatterColor;

        public Ceto.UnderWater Underwater
        {
            get
            {
                // The Unity object bool test is false for null or destroyed references, so a lost
                // component is fetched again from the ocean singleton.
                if (!_underwater)
                {
                    _underwater = Ceto.Ocean.Instance.UnderWater;
                }
                return _underwater;
            }
        }

        public Ceto.WaveSpectrum WaveSpectrum
        {
            get
            {
                if (!_waveSpectrum)
                {
                    _waveSpectrum = Ceto.Ocean.Instance.Spectrum;
                }

                return _waveSpectrum;
            }
        }

        private void Start()
        {
            // The wind direction is copied once here, not per frame.
            Ceto.Ocean.Instance.windDir = Wind.Angle;
            // Re-runs LoadOptions whenever options are applied; OnDestroy removes the same handler
            // so the event never calls into a destroyed object.
            EventManager.AddListener<OptionsAppliedEvent>(OnOptionsApplied);
            LoadOptions();
        }

        protected override void OnDestroy()
        {
            EventManager.RemoveListener<OptionsAppliedEvent>(OnOptionsApplied);
            base.OnDestroy();
        }

        private void OnOptionsApplied(OptionsAppliedEvent e)
        {
            LoadOptions();
        }

        public void LoadOptions()
        {
            Ceto.WaveSpectrum spectrum = Ceto.Ocean.Instance.Spectrum;
            Ceto.ProjectedGrid grid = Ceto.Ocean.Instance.Grid;

            // Quality steps down by mesh resolution, then Fourier size, then foam; LAPTOP also
            // turns off displacements and read-back. A value outside these five cases leaves the
            // previous settings in place.
            switch (Options.GraphicsSettings.WaterQuality)
            {
                case global::Quality_LAPTOP_ULTRA.ULTRA:
                    grid.resolution = Ceto.MESH_RESOLUTION.HIGH;
                    spectrum.fourierSize = Ceto.FOURIER_SIZE.MEDIUM_64_CPU;
                    spectrum.disableDisplacements = false;
                    spectrum.disableReadBack = false;
                    spectrum.disableFoam = false;
                    break;

                case global::Quality_LAPTOP_ULTRA.HIGH:
                    grid.resolution = Ceto.MESH_RESOLUTION.MEDIUM;
                    spectrum.fourierSize = Ceto.FOURIER_SIZE.MEDIUM_64_CPU;
                    spectrum.disableDisplacements = false;
                    spectrum.disableReadBack = false;
                    spectrum.disableFoam = false;
                    break;

                case global::Quality_LAPTOP_ULTRA.MEDIUM:
                    grid.resolution = Ceto.MESH_RESOLUTION.MEDIUM;
                    spectrum.fourierSize = Ceto.FOURIER_SIZE.LOW_32_CPU;
                    spectrum.disableDisplacements = false;
                    spectrum.disableReadBack = false;
                    spectrum.disableFoam = false;
                    break;

                case global::Quality_LAPTOP_ULTRA.LOW:
                    grid.resolution = Ceto.MESH_RESOLUTION.LOW;
                    spectrum.fourierSize = Ceto.FOURIER_SIZE.LOW_32_CPU;
                    spectrum.disableDisplacements = false;
                    spectrum.disableReadBack = false;
                    spectrum.disableFoam = true;
                    break;

                case global::Quality_LAPTOP_ULTRA.LAPTOP:
                    grid.resolution = Ceto.MESH_RESOLUTION.LOW;
                    spectrum.fourierSize = Ceto.FOURIER_SIZE.LOW_32_CPU;
                    spectrum.disableDisplacements = true;
                    spectrum.disableReadBack = true;
                    spectrum.disableFoam = true;
                    break;
            }
        }

        public void SetCaustics(bool caustics)
        {
            // One keyword of the pair is enabled and the other disabled, so exactly one is active;
            // true enables ON and disables OFF.
            Shader.EnableKeyword(caustics ? "PRINELIX_CAUSTICS_ON" : "PRINELIX_CAUSTICS_OFF");
            Shader.DisableKeyword(caustics ? "PRINELIX_CAUSTICS_OFF" : "PRINELIX_CAUSTICS_ON");
        }

        private void Update()
        {
            UpdateWaterVisibility(Singleton<GameTime>.Instance.NormalizedTime);
            UpdateWaterColor(Singleton<Atmosphere>.Instance.CurrentIlluminary.Light, Singleton<Atmosphere>.Instance.Altitude);
        }

        public void UpdateWaterVisibility(float normalizedTime)
        {
            _aboveVisibility = _aboveVisibilityCurve.Evaluate(normalizedTime);
            _belowVisibility = _belowVisibilityCurve.Evaluate(normalizedTime);
        }

        public void UpdateWaterColor(Light light, float altitude)
        {
            WeatherEvent weatherEvent = Singleton<AtmosphereStorm>.Instance?.CurrentWeatherEvent;
            // Full strength with no started event; during one it is 1 minus the fade, e.g. a fade
            // of 0.25 gives 0.75.
            float weatherStrength = weatherEvent != null && weatherEvent.HasStarted ? 1 - weatherEvent.NormalizedFadeValue : 1f;
            // Negative altitude clamps to 0; altitude 0.5 at strength 0.75 gives 0.375, and
            // 0.375^0.6 is about 0.555.
            float sunIntensity = Mathf.Max(0, altitude) * weatherStrength;
            // The 0.6 power lifts mid values, so water and underwater colors reach their midday
            // tone sooner than scatter colors, which use linear intensity.
            float sunIntensity06 = Mathf.Pow(sunIntensity, 0.6f);

            // At or below the horizon, both scatter colors are forced to black.
            bool hasAltitude = altitude > 0;

            _currentWaterColor = Color.Lerp(_morningWaterColor, _middayWaterColor, sunIntensity06);
            _currentUnderwaterColor = Color.Lerp(_morningUnderwaterColor, _middayUnderwaterColor, sunIntensity06);
            _currentScatterColor = hasAltitude ? Color.Lerp(_morningScatterColor, _middayScatterColor, sunIntensity) : Color.black;
            _currentUnderwaterInscatterColor = hasAltitude ? Color.Lerp(_morningUnderwaterInscatterColor, _middayUnderwaterInscatterColor, sunIntensity) : Color.black;

            // Weather colors are scaled by raw altitude, which Color.Lerp clamps to 0..1 so
            // negative altitude gives black, then mixed in by the fade value. This overrides the
            // scatter and underwater colors but not the water color.
            if (weatherEvent != null && weatherEvent.HasStarted)
            {
                Color weatherScatterColor = Color.Lerp(Color.black, _weatherScatterColor, altitude);
                Color weatherUnderwaterColor = Color.Lerp(Color.black, _weatherUnderwaterColor, altitude);
                _currentScatterColor = Color.Lerp(_currentScatterColor, weatherScatterColor, weatherEvent.NormalizedFadeValue);
                _currentUnderwaterColor = Color.Lerp(_currentUnderwaterColor, weatherUnderwaterColor, weatherEvent.NormalizedFadeValue);
            }

            // Foam runs from 0.05 at the horizon to 2 at altitude 1, shaped by the same 0.6 power,
            // and ignores weather.
            Ceto.Ocean.Instance.foamIntensity = Mathf.Lerp(0.05f, 2f, Mathf.Pow(Mathf.Max(0, altitude), 0.6f));

            // The ocean sun and the absorption tint follow whichever light is currently
            // illuminating, so a swap of illuminary is picked up here.
            Ceto.Ocean.Instance.m_sun = light.gameObject;
            Ceto.Ocean.Instance.UnderWater.aboveAbsorptionModifier.tint = light.color;
            Ceto.Ocean.Instance.UnderWater.aboveInscatterModifier.color = _currentWaterColor;

            // Colors are sent in linear space. The caustics texture is re-bound every frame along
            // with the rest.
            Shader.SetGlobalFloat("_SunFade", Mathf.Clamp01(sunIntensity));
            Shader.SetGlobalFloat("_AboveVisibility", _aboveVisibility);
            Shader.SetGlobalFloat("_BelowVisibility", _belowVisibility);
            Shader.SetGlobalColor("_Prinelix_OceanColor", _currentWaterColor.linear);
            Shader.SetGlobalColor("_Prinelix_OceanScatterColor", _currentScatterColor.linear);
            Shader.SetGlobalColor("_Prinelix_UnderwaterColor", _currentUnderwaterColor.linear);
            Shader.SetGlobalColor("_Prinelix_UnderwaterInscatterColor", _currentUnderwaterInscatterColor.linear);
            Shader.SetGlobalTexture("Prinelix_CausticsTex", _causticsTexture);
        }
    }
}
