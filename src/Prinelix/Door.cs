/*
 * Turns a door's hinge settings into a signed unit rotation axis and sets the door's local
 * rotation from an angle about that axis. Awake builds the axis once, so Axis and RotateDoor only
 * give meaningful results after Awake has run. The range of motion, durations and ease types are
 * only exposed read-only for whatever code drives the angle.
 */
using UnityEngine;

namespace Prinelix {

public class Door : MonoBehaviour {

	public enum Direction {

		In,
		Out
	}

	public enum DoorHingeAxis {

		X,
		Y,
		Z
	}

	private Vector3 _axis;

	[SerializeField]
	private DoorHingeAxis _doorHingeAxis = DoorHingeAxis.Y;

	[SerializeField]
	private Direction _direction = Direction.Out;

	[SerializeField]
	private float _rangeOfMotion = 120f;

	[SerializeField]
	private float _openingDuration = 0.4f;

	[SerializeField]
	private float _closingDuration = 1.0f;

	[SerializeField]
	private LeanTweenType _openingEaseType = LeanTweenType.easeInOutCubic;

	[SerializeField]
	private LeanTweenType _closingEaseType = LeanTweenType.easeOutBounce;

	public float RangeOfMotion {

		get { return _rangeOfMotion; }
	}

	public float OpeningDuration {

		get { return _openingDuration; }
	}

	public float ClosingDuration {

		get { return _closingDuration; }
	}

	public LeanTweenType OpeningEaseType {

		get { return _openingEaseType; }
	}

	public LeanTweenType ClosingEaseType {

		get { return _closingEaseType; }
	}

	public Vector3 Axis {

		get { return _axis; }
	}

	#region UNITY

	private void Awake() {

		// In flips the sign of the axis, so the same positive angle swings the door the other way.
		var direction = _direction == Direction.In ? -1 : 1;

		switch (_doorHingeAxis) {

		case DoorHingeAxis.X:
			_axis = new Vector3(direction, 0, 0);
			break;

		case DoorHingeAxis.Y:
			_axis = new Vector3(0, direction, 0);
			break;

		case DoorHingeAxis.Z:
			_axis = new Vector3(0, 0, direction);
			break;
		}
	}

	#endregion

	/// <summary>
	/// Rotates the door.
	/// </summary>
	/// <param name="rotation">Rotation.</param>
	public void RotateDoor(float rotation) {

		// The Euler angles are the angle times the unit axis; for example, 90 with Direction.In on
		// Y gives Euler(0, -90, 0). This replaces the local rotation rather than adding to it.
		transform.localRotation = Quaternion.Euler(rotation * _axis);
	}
}
}
