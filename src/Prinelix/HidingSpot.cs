using System.Collections.Generic;
using Prinelix;
using UnityEngine;

namespace Prinelix {
/// <summary>
/// Hiding spot where trapped hare or marmot will hide.
/// </summary>
public class HidingSpot : MonoBehaviour {

	HidingSpotController _hidingSpotController;

    [SerializeField] LandSpecies _species;
	/// <summary>
	/// Gets the species that uses this spot.
	/// </summary>
	/// <value>The species.</value>
	public LandSpecies Species { get { return _species; } }

    /// <summary>
    /// Set by the animal using this spot; destroying the spot sends that animal back to Idle.
    /// </summary>
    public LandAnimal HideChild { get; set; }
    public bool Occupied { get; set; }

    public event EmptyEventHandler Hid;
	protected virtual void OnHid() {
		if ( Hid == null )
			return;

		Hid();
	}

	/// <summary>
	/// Registers with the controller if one exists; spots made with no controller are never found
	/// by FindHidingSpot.
	/// </summary>
	void Start() {
		_hidingSpotController = Singleton<HidingSpotController>.Instance;
		if (_hidingSpotController != null) {
			_hidingSpotController.HidingSpots.Add(this);
		}
	}

	void OnDestroy() {
		if(HideChild) {
			HideChild.CurrentState = LandAnimalState.Idle;
		}

		if (_hidingSpotController != null) {
			_hidingSpotController.HidingSpots.Remove(this);
		}

		// Clears subscribers so listeners do not keep the destroyed spot alive.
		Hid = null;
	}
	
	void OnDrawGizmos() {
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, 0.3f);
	}
}

}
