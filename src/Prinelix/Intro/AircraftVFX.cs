/*
 * Gathers the scene references for the aircraft sequence, grouped in the Inspector by Header
 * attributes: sound clips, engine audio, animation, visuals, and a completion event. The player
 * and player-speech references are not serialized, so they must be assigned at runtime. It meets
 * ISaveable with a Save that returns null and a Load that ignores its data, so none of this state
 * is saved.
 */
using Prinelix.Serialization.Json;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix.Intro
{
    public class AircraftVFX : MonoBehaviour, ISaveable
    {
        private IPlayer _player = default;
        private IPlayerSpeech _playerSpeech = default;

        /// <summary>
        /// Interaction objects for the aircraft station and the cockpit, set in the Inspector.
        /// </summary>
        [SerializeField] private GameObject _aircraftStation = default;
        [SerializeField] private GameObject _cockpitInteraction = default;

        /// <summary>
        /// One AudioClip for each step of the sequence, from entering the hangar through the crash,
        /// plus one for a single objective and one for all objectives.
        /// </summary>
        [Header("SOUND FX")]
        [SerializeField] private AudioClip _enterHangarClip = default;
        [SerializeField] private AudioClip _enterCockpitClip = default;
        [SerializeField] private AudioClip _cockpitCheckClip = default;
        [SerializeField] private AudioClip _cockpitStartEngineClip = default;
        [SerializeField] private AudioClip _cockpitCloseClip = default;
        [SerializeField] private AudioClip _cockpitRailClip = default;
        [SerializeField] private AudioClip _cockpitThrottleClip = default;
        [SerializeField] private AudioClip _cockpitLaunchClip = default;
        [SerializeField] private AudioClip _cockpitCrashClip = default;
        [SerializeField] private AudioClip _objectiveCompletedClip = default;
        [SerializeField] private AudioClip _objectivesCompletedClip = default;

        /// <summary>
        /// The engine sound is split into two AudioSources, idle and throttled, and the idle one
        /// has its own AudioLowPassFilter.
        /// </summary>
        [Header("SOUND ENGINE")]
        [SerializeField]
        private AudioSource _idleEngineAudio = default;
        [SerializeField]
        private AudioLowPassFilter _idleEngineAudioFilter = default;
        [SerializeField]
        private AudioSource _throttledEngineAudio = default;

        /// <summary>
        /// Hangar and cockpit positions, an Animator, separate legacy Animation components for
        /// take-off and the crash, and the two transforms used in the crash.
        /// </summary>
        [Header("ANIMATION")]
        [SerializeField] private Transform _enterHangarPosition = default;
        [SerializeField] private Transform _endHangarPosition = default;
        [SerializeField] private Transform _cockpitOperatingPosition = default;
        [SerializeField] private Animator _aircraftAnimator = default;
        [SerializeField] private Animation _aircraftTakeOffAnimation = default;
        [SerializeField] private Animation _crashAnimation = default;
        [SerializeField] private Transform _crashAircraftTrans = default;
        [SerializeField] private Transform _crashPrivateJetTrans = default;

        /// <summary>
        /// Transforms and GameObjects for the aircraft body, its rails, hatches, engine and
        /// propeller parts, cockpit lights and the crash impact.
        /// </summary>
        [Header("VISUALS")]
        [SerializeField] private Transform _aircraft = default;
        [SerializeField] private Transform _aircraftRail = default;
        [SerializeField] private Transform _rail = default;
        [SerializeField] private Transform _engingeHatch = default;
        [SerializeField] private Transform _fuelHatch1 = default;
        [SerializeField] private Transform _fuelHatch2 = default;

        [SerializeField] private GameObject _enginePart = default;
        [SerializeField] private GameObject _propellerPart = default;
        [SerializeField] private Transform _propeller = default;
        [SerializeField] private GameObject _cockpitLights = default;
        [SerializeField] private GameObject _crashImpact = default;

        /// <summary>
        /// Public UnityEvent, wired in the Inspector, for when all objectives are complete.
        /// </summary>
        [Header("EVENTS")]
        public UnityEvent ObjectivesComplete = default;

        public JObject Save() => null;

        public void Load(JObject data) { }
    }
}
