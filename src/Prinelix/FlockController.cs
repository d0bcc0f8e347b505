/*
 * Spawns and schedules bird flocks. At start it fetches flock definitions from a FlockProvider and
 * builds one inactive container per species, holding the species' audio and Population children.
 * Once the level has loaded, it polls every second to start or stop each species' event by time of
 * day and a percentage roll. A started flock appears just outside the bounds on the far side from
 * the first player and follows waypoints chosen within the bounds. A stopped flock migrates back
 * out to such a point, and the next SetNewWaypointForSpecies call for that species hides it.
 */
using Prinelix.Events;
using Prinelix.Utilities;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix
{
    public class FlockController : MonoBehaviour
    {
        [Header("Waypoints")]
        [SerializeField]
        private float _waypointDistance = 10f;
        [Tooltip("Bias for new waypoint direction between flock's forward direction and random direction.")]
        [Range(0f, 1f)]
        [SerializeField]
        private float _waypointForwardBias = 0.3f;
        [Tooltip("Bias for new waypoint height between flock's height and random height.")]
        [Range(0f, 1f)]
        [SerializeField]
        private float _waypointHeightBias = 0.5f;

        private LandingSpotController _landingSpotController;

        public LayerMask AvoidanceMask { get { return _avoidanceMask; } }
        [SerializeField]
        private LayerMask _avoidanceMask;

        [Header("Flock Bounds")]
        [SerializeField]
        private Vector3 _center;
        [SerializeField]
        private Vector2 _size;
        [SerializeField]
        private Vector2 _spawnBuffer;

        [Header("Flocks")]
        [SerializeField]
        private FlockProvider _flockProvider;
        public FlockAudio _flockAudioPrefab;

        /// <summary>
        /// Keyed by species, so each species may appear only once in the provider's list;
        /// Dictionary.Add throws on a duplicate.
        /// </summary>
        private Dictionary<FlockSpecies, FlockData> _availableFlocks = new Dictionary<FlockSpecies, FlockData>();
        public IDictionary<FlockSpecies, FlockData> AvailableFlocks { get { return _availableFlocks; } }

        private IList<FlockData> _flockData;
        /// <summary>
        /// Name of the last zone handled, so re-entering the same zone does nothing.
        /// </summary>
        private string _previousZoneName;

        public Vector3 ControllerPosition { get { return transform.position + _center; } }
        public float MaxLandingSpotDistance { get { return 30f; } }

        /// <summary>
        /// Flocks are built immediately, but polling waits until LevelLoader reports loading has
        /// finished. InvokeRepeating then calls PollFlockEvents by name after 1 s and every 1 s
        /// after that, so the string must match the method's name.
        /// </summary>
        private IEnumerator Start()
        {
            _landingSpotController = Singleton<LandingSpotController>.Instance;
            _flockData = _flockProvider.GetFlocks();
            CreateFlocks();

            if (Singleton<StrandedWorld>.Instance)
            {
                Singleton<StrandedWorld>.Instance.ZoneEntered += StrandedWorld_ZoneEntered;
            }

            while (LevelLoader.IsLoading())
            {
                yield return null;
            }
            InvokeRepeating("PollFlockEvents", 1f, 1f);
        }

        /// <summary>
        /// Unsubscribes from the StrandedWorld event registered in Start, when that singleton still
        /// exists.
        /// </summary>
        private void OnDestroy()
        {
            if (Singleton<StrandedWorld>.Instance)
            {
                Singleton<StrandedWorld>.Instance.ZoneEntered -= StrandedWorld_ZoneEntered;
            }
        }

        /// <summary>
        /// On entering a new zone, the controller moves to the zone's ground position (y = 0) and
        /// hides every species container. It marks the old flock definitions inactive before
        /// fetching the list again. The species entries and children built in CreateFlocks stay in
        /// _availableFlocks.
        /// </summary>
        private void StrandedWorld_ZoneEntered(Zone zone)
        {
            if (zone.name == _previousZoneName)
            {
                return;
            }

            _previousZoneName = zone.name;
            Vector3 position = zone.transform.position;
            position.y = 0f;
            transform.position = position;
            foreach (KeyValuePair<FlockSpecies, FlockData> keyValuePair in _availableFlocks)
            {
                keyValuePair.Value.Container.gameObject.SetActive(false);
            }

            foreach (FlockData flockData in _flockData)
            {
                flockData.Active = false;
            }

            _flockData = _flockProvider.GetFlocks();
        }

        /// <summary>
        /// The dictionary entry is the same FlockData object as the list entry, so setting
        /// Container and Audio through the dictionary fills both. Children are created after the
        /// container because CreateFlockChild parents them to it.
        /// </summary>
        private void CreateFlocks()
        {
            foreach (FlockData flockData in _flockData)
            {
                _availableFlocks.Add(flockData.Species, flockData);

                GameObject container = CreateFlockContainer(flockData);
                FlockAudio audio = CreateFlockAudio(flockData, container);

                _availableFlocks[flockData.Species].Container = container;
                _availableFlocks[flockData.Species].Audio = audio;

                for (int i = 0; i < flockData.Population; i++)
                {
                    CreateFlockChild(flockData);
                }
            }
        }

        /// <summary>
        /// Instantiates the species prefab under the species container, keeping its local
        /// transform. It hands the child this controller and the landing spot controller, then
        /// records it in the species' Children list.
        /// </summary>
        private FlockChild CreateFlockChild(FlockData flockData)
        {
            FlockChild flockChild = Instantiate(flockData.Prefab);
            flockChild.transform.SetParent(_availableFlocks[flockData.Species].Container.transform, false);
            flockChild.Initialize(this, _landingSpotController);
            flockData.Children.Add(flockChild);

            return flockChild;
        }

        /// <summary>
        /// Containers start inactive, so children stay hidden until StartFlockEvent activates them.
        /// </summary>
        private GameObject CreateFlockContainer(FlockData flockData)
        {
            GameObject container = new GameObject(flockData.Species.ToString());
            container.transform.SetParent(transform, false);
            container.SetActive(false);

            return container;
        }

        private FlockAudio CreateFlockAudio(FlockData flockData, GameObject container)
        {
            FlockAudio audio = Instantiate(_flockAudioPrefab);
            audio.transform.SetParent(container.transform, false);
            audio.AudioSource.clip = flockData.FlockAudioClip;

            return audio;
        }

        /// <summary>
        /// Scatters the child around the start point within its LocalWaypointSpreadRadius, then
        /// resets it and sends it Flying.
        /// </summary>
        private void InitializeFlockChild(FlockChild flockChild, Vector3 startingPosition)
        {
            flockChild.transform.position = startingPosition + (Random.onUnitSphere * flockChild.LocalWaypointSpreadRadius);
            flockChild.Reset();
            flockChild.SetLocalWaypoint();
            flockChild.CurrentState = FlockChildState.Flying;
        }

        /// <summary>
        /// An inactive flock inside its time window rolls 0–100 against Percentage on each poll; a
        /// Percentage of 5 starts it on about one poll in twenty. An active flock outside its
        /// window is told to stop, and repeat calls return early while it migrates.
        /// </summary>
        private void PollFlockEvents()
        {
            foreach (FlockData flockData in _flockData)
            {
                if (!flockData.Active && CheckTime(flockData.StartTime, flockData.EndTime))
                {
                    float flockChance = Random.value * 100f;
                    if (flockChance <= flockData.Percentage)
                    {
                        StartFlockEvent(flockData);
                    }
                }
                else if (flockData.Active && !CheckTime(flockData.StartTime, flockData.EndTime))
                {
                    StopFlockEvent(flockData);
                }
            }
        }

        /// <summary>
        /// The first waypoint is a random point inside the bounds, advanced at once by one step in
        /// a random direction through SetNewWaypointForSpecies, which also moves the audio target.
        /// The audio itself starts at the spawn point with the children.
        /// </summary>
        private void StartFlockEvent(FlockData flockData)
        {
            FlockSpecies species = flockData.Species;
            Vector3 startingPosition = GetStartingPosition();
            _availableFlocks[species].Waypoint = GetRandomPositionInBounds();
            SetNewWaypointForSpecies(species, Random.onUnitSphere);
            _availableFlocks[species].Audio.transform.position = startingPosition;
            _availableFlocks[species].Container.SetActive(true);

            foreach (FlockChild flockChild in _availableFlocks[species].Children)
            {
                InitializeFlockChild(flockChild, startingPosition);
            }

            flockData.Active = true;
        }

        /// <summary>
        /// Sends the species back to a point outside the bounds. Active stays true until
        /// SetNewWaypointForSpecies finishes the migration, so PollFlockEvents keeps calling here
        /// and the Migrating check makes those calls no-ops.
        /// </summary>
        private void StopFlockEvent(FlockData flockData)
        {
            if (_availableFlocks[flockData.Species].Migrating)
            {
                return;
            }

            // Flock will have to migrate off-screen to a position
            _availableFlocks[flockData.Species].Migrating = true;
            _availableFlocks[flockData.Species].Waypoint = GetStartingPosition();

            foreach (FlockChild flockChild in _availableFlocks[flockData.Species].Children)
            {
                flockChild.SpeciesWaypoint = _availableFlocks[flockData.Species].Waypoint;
                flockChild.SetLocalWaypoint();
                flockChild.Migrate();
            }
        }

        /// <summary>
        /// Called while a flock is migrating, this ends the event: it clears Active and Migrating
        /// and hides the container instead of choosing a waypoint. Otherwise every child of the
        /// species gets the same new SpeciesWaypoint, and the audio target follows it.
        /// </summary>
        public void SetNewWaypointForSpecies(FlockSpecies species, Vector3 forward)
        {
            if (_availableFlocks[species].Migrating)
            {
                _availableFlocks[species].Active = false;
                _availableFlocks[species].Migrating = false;
                _availableFlocks[species].Container.SetActive(false);
                return;
            }

            Vector3 newWaypoint = GetNewWaypoint(_availableFlocks[species].Waypoint, forward);
            foreach (FlockChild flockChild in _availableFlocks[species].Children)
            {
                flockChild.SpeciesWaypoint = newWaypoint;
            }

            _availableFlocks[species].Waypoint = newWaypoint;
            _availableFlocks[species].Audio.TargetPosition = newWaypoint;
        }

        /// <summary>
        /// If the step would put the point more than _size.x from the centre horizontally, the
        /// horizontal part of the offset is mirrored so the flock turns back. With the centre at
        /// the origin, a previous x of 45, an offset x of 10 and _size.x of 50, the step would
        /// reach 55. The offset x therefore becomes -10 and the waypoint lands at 35.
        /// </summary>
        private Vector3 GetNewWaypoint(Vector3 previousWaypoint, Vector3 forward)
        {
            Vector3 offset = (Vector3.Lerp(forward, Random.onUnitSphere, _waypointForwardBias) * _waypointDistance);
            if (Vector3Tools.DistanceOnAxis(ControllerPosition, previousWaypoint + offset, Vector3Tools.xz) > _size.x)
            {
                offset.x *= -1f;
                offset.z *= -1f;
            }

            Vector3 nextWaypoint = previousWaypoint + offset;
            // Height moves part way toward the candidate, then is clamped into the vertical band;
            // with bias 0.5, heights 10 and 16 give 13, kept unless above centre y + _size.y.
            nextWaypoint.y = Mathf.Lerp(previousWaypoint.y, nextWaypoint.y, _waypointHeightBias);
            nextWaypoint.y = Mathf.Clamp(nextWaypoint.y, ControllerPosition.y, ControllerPosition.y + _size.y);

            return nextWaypoint;
        }

        /// <summary>
        /// Places the point on the side of the centre away from the first registered player, at
        /// _size.x + _spawnBuffer.x; 50 + 10 puts it 60 units out. This needs at least one player.
        /// A player straight above the centre gives a zero direction and so returns the centre
        /// itself.
        /// </summary>
        private Vector3 GetStartingPosition()
        {
            Vector3 directionToPlayer = ControllerPosition - PlayerRegistry.AllPlayers[0].transform.position;
            directionToPlayer.y = 0f;
            directionToPlayer.Normalize();

            Vector3 position = ControllerPosition + (directionToPlayer * (_size.x + _spawnBuffer.x));

            return position;
        }

        /// <summary>
        /// Keeps the species population constant: the removed child is dropped and a fresh one is
        /// created. The new child gets the current species waypoint and starts Flying from the
        /// off-bounds start point. Species not in the dictionary are ignored.
        /// </summary>
        public void RemoveChildFromFlock(FlockChild child)
        {
            FlockSpecies species = child.Species;
            if (_availableFlocks.ContainsKey(species))
            {
                _availableFlocks[species].Children.Remove(child);
                FlockChild flockChild = CreateFlockChild(_availableFlocks[species]);
                flockChild.SpeciesWaypoint = _availableFlocks[species].Waypoint;
                InitializeFlockChild(flockChild, GetStartingPosition());
            }
        }

        /// <summary>
        /// insideUnitSphere is scaled to the bounds radius; its height is then replaced by a value
        /// in [0, _size.y] above the centre.
        /// </summary>
        private Vector3 GetRandomPositionInBounds()
        {
            Vector3 position = ControllerPosition + (Random.insideUnitSphere * _size.x);
            position.y = ControllerPosition.y + Random.Range(0f, _size.y);
            return position;
        }

        /// <summary>
        /// Like GetRandomPositionInBounds but on the sphere surface, so the point lies horizontally
        /// at most _size.x from the centre.
        /// </summary>
        private Vector3 GetRandomPositionOnBounds()
        {
            Vector3 position = ControllerPosition + (Random.onUnitSphere * _size.x);
            position.y = ControllerPosition.y + Random.Range(0f, _size.y);
            return position;
        }

        /// <summary>
        /// Hours from FlockData (0–24) are converted with TimeSpan.FromHours, so 6.5 means 06:30.
        /// </summary>
        private bool CheckTime(float startTime, float endTime)
        {
            return IsTimeBetween(GameTime.Now.TimeOfDay, System.TimeSpan.FromHours(startTime), System.TimeSpan.FromHours(endTime));
        }

        /// <summary>
        /// Equal bounds mean the whole day. An end before the start wraps past midnight: 22 to 4 is
        /// true at 23:00 and 03:00 and false at 12:00. Both ends are inclusive.
        /// </summary>
        private bool IsTimeBetween(System.TimeSpan time, System.TimeSpan startTime, System.TimeSpan endTime)
        {
            if (endTime == startTime)
            {
                return true;
            }

            if (endTime < startTime)
            {
                return time <= endTime || time >= startTime;
            }
            return time >= startTime && time <= endTime;
        }
    }
}
