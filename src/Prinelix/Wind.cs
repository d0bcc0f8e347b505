/*
 * Holds global wind and water current values. Wind keeps a settable angle in degrees with a fixed
 * 9 km/h speed, and Current shares that angle and direction at a fixed 1 knot, converted at 1.852
 * km/h per knot.
 */
using UnityEngine;

namespace Prinelix {
	public static class Current {
		public static float Knots { get { return 1.0f; } }
		public static float KmH { get { return Knots * 1.852f; } }
		public static float Angle { get { return Wind.Angle; } }
		public static Vector3 Direction { get { return Wind.Direction; } }

		public static Vector3 GetVelocity () {
			return Direction * (KmH / 3.6f * Time.deltaTime);
		}
	}

	public static class Wind {
		
		private static float _angle = 305.0f;

		public static float KmH { get { return 9f; } }

		public static float Angle {
			get {
				return _angle;
			}
			set {
				_angle = value;
				
				// Wraps only by snapping: 370 becomes 0 and -10 becomes 360, not 10 and 350.
				if (_angle > 360f) {
					_angle = 0f;
				}

				if (_angle < 0f) {
					_angle = 360f;
				}
			}
		}

		public static Vector3 Direction {
			get {
				float radianAngle = Angle * Mathf.PI / 180.0f;
				float x = -Mathf.Cos(radianAngle);
				float z = Mathf.Sin(radianAngle);
				return new Vector3(x, 0.0f, z).normalized;
			}
		}

		public static Vector3 GetVelocity () {
			return Direction * (KmH / 3.6f * Time.deltaTime);
		}
	}
}
