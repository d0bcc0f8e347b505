using UnityEngine;

namespace Ceto {

    /// <summary>
    /// The ocean of the scene: its level, wind direction and foam, and the height of its surface at
    /// a point. The surface is the level plus three travelling waves whose height and length follow
    /// the spectrum's wind speed and wave age; with no spectrum the sea is flat. Nothing is rendered.
    /// </summary>
    public class Ocean : MonoBehaviour {

        private const float GRAVITY = 9.81f;

        /// <summary>
        /// Inverse wave age of a fully developed sea; younger seas have smaller waves.
        /// </summary>
        private const float FULLY_DEVELOPED_WAVE_AGE = 0.84f;

        /// <summary>
        /// Share of the total amplitude, wavenumber (times the peak's) and heading (degrees off the
        /// wind) of each wave.
        /// </summary>
        private static readonly float[] _waveShares = { 0.5f, 0.3f, 0.2f };
        private static readonly float[] _waveNumbers = { 1.0f, 1.6f, 2.5f };
        private static readonly float[] _waveHeadings = { 0.0f, -25.0f, 30.0f };

        public static Ocean Instance { get; private set; }

        /// <summary>
        /// Height of the calm surface.
        /// </summary>
        public float level;

        /// <summary>
        /// Direction the wind blows the waves, in degrees.
        /// </summary>
        public float windDir;

        public float foamIntensity = 1.0f;

        /// <summary>
        /// The object of the light that lights the water.
        /// </summary>
        public GameObject m_sun;

        public UnderWater UnderWater {
            get { return GetComponent<UnderWater>(); }
        }

        public WaveSpectrum Spectrum {
            get { return GetComponent<WaveSpectrum>(); }
        }

        public ProjectedGrid Grid {
            get { return GetComponent<ProjectedGrid>(); }
        }

        private void Awake() {
            Instance = this;
        }

        private void OnDestroy() {
            if (Instance == this) {
                Instance = null;
            }
        }

        /// <summary>
        /// Fills the query's result. No overlay clips queries, so a clip test is always false.
        /// </summary>
        public void QueryWaves(WaveQuery query) {
            query.result.isClipped = false;

            if (query.mode == QUERY_MODE.CLIP_TEST) {
                return;
            }

            query.result.height = QueryWaves(query.posX, query.posZ);
        }

        /// <summary>
        /// The height of the surface at x, z now.
        /// </summary>
        public float QueryWaves(float x, float z) {
            float amplitude = GetAmplitude();
            if (amplitude <= 0.0f) {
                return level;
            }

            // Deep-water waves: the peak travels at windSpeed / waveAge, so its wavenumber is
            // g / c^2 and each wave's angular frequency is sqrt(g * k).
            WaveSpectrum spectrum = Spectrum;
            float peakSpeed = spectrum.windSpeed / Mathf.Max(spectrum.waveAge, 0.01f);
            float peakWaveNumber = GRAVITY / (peakSpeed * peakSpeed);
            float time = Time.time;

            float height = level;
            for (int i = 0; i < _waveShares.Length; i++) {
                float k = peakWaveNumber * _waveNumbers[i];
                float omega = Mathf.Sqrt(GRAVITY * k);
                float heading = (windDir + _waveHeadings[i]) * Mathf.Deg2Rad;
                float distance = x * Mathf.Cos(heading) + z * Mathf.Sin(heading);

                height += amplitude * _waveShares[i] * Mathf.Sin(k * distance - omega * time);
            }

            return height;
        }

        /// <summary>
        /// The most the waves can rise above the level (the sum of their amplitudes). Overlays add
        /// no height, so includeOverlays changes nothing.
        /// </summary>
        public float FindMaxDisplacement(bool includeOverlays) {
            return GetAmplitude();
        }

        /// <summary>
        /// Half the significant wave height, 0.21 U^2 / g for a fully developed sea (about 0.68 at
        /// 8 m/s), scaled down for younger seas.
        /// </summary>
        private float GetAmplitude() {
            WaveSpectrum spectrum = Spectrum;
            if (spectrum == null || !spectrum.enabled) {
                return 0.0f;
            }

            float significantHeight = 0.21f * spectrum.windSpeed * spectrum.windSpeed / GRAVITY;
            float development = Mathf.Clamp01(FULLY_DEVELOPED_WAVE_AGE / Mathf.Max(spectrum.waveAge, 0.01f));

            return 0.5f * significantHeight * development;
        }
    }

}
