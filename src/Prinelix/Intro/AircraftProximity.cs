/*
 * Holds the settings for an aircraft proximity check: a squared activation distance, the point to
 * measure from, an in-range flag, and events for entering and leaving.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Prinelix.Intro
{
    public class AircraftProximity : MonoBehaviour
    {
        private const float SQR_ACTIVATION_DISTANCE = 100;

        /// <summary>
        /// FormerlySerializedAs keeps references that were saved under the old field name
        /// "_position".
        /// </summary>
        [FormerlySerializedAs("_position")]
        [SerializeField]
        private Transform _proximityPosition = default;

        private bool _inProximity = false;

        [Header("EVENTS")]
        public UnityEvent EnteredProximity = default;
        public UnityEvent LeftProximity = default;
    }
}
