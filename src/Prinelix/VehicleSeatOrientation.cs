/*
 * Value type pairing a seat position with a rotation. Being a struct, it is copied on assignment.
 */
using UnityEngine;

namespace Prinelix
{
	public struct VehicleSeatOrientation
	{
		public Vector3 Position;
		public Quaternion Rotation;
	}
}
