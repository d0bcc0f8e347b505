using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// One bird of a flock. Flying, it steers toward a local waypoint spread around its species'
    /// waypoint and, on reaching it, asks the controller to move the species on; now and then it
    /// picks a free landing spot, lands, perches a while and takes off again. A migrating bird only
    /// flies on. A killed bird is taken out of its flock, which replaces it.
    /// </summary>
    public class FlockChild : MonoBehaviour
    {
        [SerializeField]
        private FlockSpecies _species;

        [SerializeField]
        private float _speed = 6f;

        /// <summary>
        /// Degrees per second the bird can turn.
        /// </summary>
        [SerializeField]
        private float _turnSpeed = 120f;

        [SerializeField]
        private float _localWaypointSpreadRadius = 3f;

        /// <summary>
        /// Chance per second of flight that the bird looks for a landing spot.
        /// </summary>
        [SerializeField]
        private float _landingChance = 0.05f;

        [SerializeField]
        private Vector2 _perchTime = new Vector2(5f, 20f);

        private const float ARRIVAL_DISTANCE = 1f;

        private FlockController _flockController;
        private LandingSpotController _landingSpotController;
        private LandingSpot _landingSpot;
        private Vector3 _localWaypoint;
        private float _takeOffTime;
        private bool _migrating;

        public FlockSpecies Species => _species;

        public FlockChildState CurrentState { get; set; }

        public float LocalWaypointSpreadRadius => _localWaypointSpreadRadius;

        /// <summary>
        /// The waypoint shared by the species, set by the controller.
        /// </summary>
        public Vector3 SpeciesWaypoint { get; set; }

        public void Initialize(FlockController flockController, LandingSpotController landingSpotController)
        {
            _flockController = flockController;
            _landingSpotController = landingSpotController;
        }

        /// <summary>
        /// Leaves any landing spot and stops migrating, ready for a new flock event.
        /// </summary>
        public void Reset()
        {
            ReleaseLandingSpot();
            _migrating = false;
            CurrentState = FlockChildState.Idle;
        }

        public void SetLocalWaypoint()
        {
            _localWaypoint = SpeciesWaypoint + Random.insideUnitSphere * _localWaypointSpreadRadius;
        }

        /// <summary>
        /// The bird leaves its perch if it has one and flies on without landing.
        /// </summary>
        public void Migrate()
        {
            _migrating = true;
            if (CurrentState == FlockChildState.Idle || CurrentState == FlockChildState.Landing)
            {
                CurrentState = FlockChildState.TakingOff;
            }
        }

        public void Kill()
        {
            ReleaseLandingSpot();
            CurrentState = FlockChildState.Dying;
            if (_flockController != null)
            {
                _flockController.RemoveChildFromFlock(this);
            }
            enabled = false;
        }

        private void Update()
        {
            switch (CurrentState)
            {
                case FlockChildState.Flying:
                    Fly();
                    break;
                case FlockChildState.Landing:
                    Land();
                    break;
                case FlockChildState.Idle:
                    // A perched bird takes off once its perch time is over.
                    if (_landingSpot != null && Time.time >= _takeOffTime)
                    {
                        CurrentState = FlockChildState.TakingOff;
                    }
                    break;
                case FlockChildState.TakingOff:
                    ReleaseLandingSpot();
                    SetLocalWaypoint();
                    CurrentState = FlockChildState.Flying;
                    break;
            }
        }

        private void Fly()
        {
            if (MoveTowards(_localWaypoint))
            {
                // Reaching the species waypoint moves the whole species on.
                if ((SpeciesWaypoint - transform.position).magnitude <= _localWaypointSpreadRadius + ARRIVAL_DISTANCE && _flockController != null)
                {
                    _flockController.SetNewWaypointForSpecies(_species, transform.forward);
                }
                SetLocalWaypoint();
            }

            if (!_migrating && _landingSpotController != null && _flockController != null && Random.value < _landingChance * Time.deltaTime)
            {
                LandingSpot landingSpot = _landingSpotController.FindLandingSpot(_species, transform.position, _flockController.MaxLandingSpotDistance, null);
                if (landingSpot != null)
                {
                    _landingSpot = landingSpot;
                    _landingSpot.Occupied = true;
                    _landingSpot.FlockChild = this;
                    CurrentState = FlockChildState.Landing;
                }
            }
        }

        private void Land()
        {
            if (_landingSpot == null)
            {
                CurrentState = FlockChildState.TakingOff;
                return;
            }

            if (MoveTowards(_landingSpot.transform.position))
            {
                transform.position = _landingSpot.transform.position;
                _landingSpot.Land();
                _takeOffTime = Time.time + Random.Range(_perchTime.x, _perchTime.y);
                CurrentState = FlockChildState.Idle;
            }
        }

        /// <summary>
        /// Turns toward the target and flies forward; true once within arrival distance.
        /// </summary>
        private bool MoveTowards(Vector3 target)
        {
            Vector3 toTarget = target - transform.position;
            if (toTarget.magnitude <= ARRIVAL_DISTANCE)
            {
                return true;
            }

            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(toTarget), _turnSpeed * Time.deltaTime);
            transform.position += transform.forward * Mathf.Min(_speed * Time.deltaTime, toTarget.magnitude);
            return false;
        }

        private void ReleaseLandingSpot()
        {
            if (_landingSpot != null)
            {
                // A spot that was destroyed has already told this bird to take off.
                if (_landingSpot.FlockChild == this)
                {
                    _landingSpot.FlockChild = null;
                    _landingSpot.Occupied = false;
                }
                _landingSpot = null;
            }
        }
    }
}
