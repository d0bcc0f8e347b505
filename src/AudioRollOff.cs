using UnityEngine;

[System.Serializable]
public struct AudioRollOff {

	// This the distance where the sound will attenuate using 
	// the specified roll-off curve type.
	[SerializeField] private float _minDistance;
	public float MinDistance { get { return _minDistance; } }
	
	// At this distance, the sound will have faded to 0 volume.
	[SerializeField] private float _maxDistance;
	public float MaxDistance { get { return _maxDistance; } }

	[SerializeField] private AudioRollOffCurveType _type;

	public float Evaluate (float distance) {
		// Flat curves and distances inside _minDistance are at full volume.
		if (_type == AudioRollOffCurveType.Flat || distance < _minDistance) {
			return 1.0f;
		}
		else if (distance > _maxDistance) {
			return 0.0f;
		}
		else {
			switch (_type) {
				case AudioRollOffCurveType.Linear:
					// Linear falloff from 1 at _minDistance to 0 at _maxDistance. Example: min 10,
					// max 50, distance 30 gives 0.5.
					return Mathf.Clamp01((Mathf.Max(distance, _minDistance) - _maxDistance) / (_minDistance - _maxDistance));
				case AudioRollOffCurveType.Logarithmic:
					// Squares the linear value, so the same example gives 0.25.
					return Mathf.Clamp01(Mathf.Pow((Mathf.Max(distance, _minDistance) - _maxDistance) / (_minDistance - _maxDistance), 2f));
				default:
					return 1f;
			}
		}
	}
}
