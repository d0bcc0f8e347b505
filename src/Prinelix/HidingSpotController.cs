using System.Collections.Generic;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix {

/// <summary>
/// Hiding spot controller.
/// </summary>
public class HidingSpotController : Singleton<HidingSpotController> {
	List<HidingSpot> _hidingSpots = new List<HidingSpot>(20);

	public IList<HidingSpot> HidingSpots { get { return _hidingSpots; } }

	/// <summary>
	/// Finds the hiding spot.
	/// </summary>
	/// <returns>The hiding spot.</returns>
	/// <param name="species">Species.</param>
	/// <param name="position">after hunt position.</param>
	/// <param name="maxDistance">Max distance.</param>
	public HidingSpot FindHidingSpot(LandSpecies species, Vector3 position, float maxDistance, System.Predicate<HidingSpot> predicate) {
		// Shuffling first breaks ties between equally distant spots at random rather than by
		// registration order.
		_hidingSpots.Shuffle();

		HidingSpot closest = null;
		// Compares squared distances; only spots strictly closer than maxDistance qualify, and
		// null is returned if none do.
		float dist = maxDistance.Sqr();
		for (int i = 0; i < _hidingSpots.Count; i++) {			
			if ( _hidingSpots[i].Species != species )
				continue;

			if ( _hidingSpots[i].Occupied )
				continue;

			// A null predicate accepts every spot of the right species that is not occupied.
			if ( predicate != null && !predicate(_hidingSpots[i]) )
				continue;

			float sqrDist = (_hidingSpots[i].transform.position - position).sqrMagnitude;
			if (sqrDist < dist) {
				closest = _hidingSpots[i];
				dist = sqrDist;
			}
		}

		return closest;
	}
}

}
