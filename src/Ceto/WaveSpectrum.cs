using UnityEngine;

namespace Ceto {

    /// <summary>
    /// The sea state: the wind speed and wave age that set the height and length of the ocean's
    /// waves, and the quality settings of the wave simulation. Values are kept; nothing is
    /// rendered.
    /// </summary>
    public class WaveSpectrum : MonoBehaviour {
        public FOURIER_SIZE fourierSize = FOURIER_SIZE.MEDIUM_64_CPU;

        /// <summary>
        /// Inverse wave age: 0.84 or less is a fully developed sea; larger values are younger,
        /// smaller waves.
        /// </summary>
        public float waveAge = 0.64f;

        /// <summary>
        /// Wind speed in metres per second.
        /// </summary>
        public float windSpeed = 8.0f;

        public float foamAmount = 1.0f;
        public bool disableDisplacements;
        public bool disableReadBack;
        public bool disableFoam;

        /// <summary>
        /// The waves are worked out when queried, so a new condition is never being built.
        /// </summary>
        public bool IsCreatingNewCondition {
            get { return false; }
        }
    }

}
