/*
 * Marks a perch where birds of one species can land. It registers with the LandingSpotController
 * singleton on Start and unregisters on destroy. It raises its Landed event when Land is called.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
    public class LandingSpot : MonoBehaviour
    {
        private LandingSpotController _landingSpotController;

        [SerializeField]
        private FlockSpecies _species;
        public FlockSpecies Species { get { return _species; } }
        public FlockChild FlockChild { get; set; }
        public bool Occupied { get; set; }

        public event EmptyEventHandler Landed;
        protected virtual void OnLanded()
        {
            // The null check lets Land be called with no subscribers.
            if(Landed == null) { return; }
            Landed();
        }

        public void Land()
        {
            OnLanded();
        }

		private void Start()
		{
            _landingSpotController = Singleton<LandingSpotController>.Instance;
            if (_landingSpotController != null)
            {
                _landingSpotController.AddLandingSpot(this);
            }
        }

		/// <summary>
		/// A bird still sitting here is sent TakingOff before the spot disappears, and Landed
		/// subscribers are dropped.
		/// </summary>
		private void OnDestroy()
        {
            if (FlockChild != null)
            {
                FlockChild.CurrentState = FlockChildState.TakingOff;
                FlockChild = null;
            }

            if(_landingSpotController != null)
            {
                _landingSpotController.RemoveLandingSpot(this);
            }

            Landed = null;
        }

		private void OnDrawGizmos()
        {
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireSphere(transform.position, 0.3f);
        }
    }
}
