using UnityEngine;

namespace Prinelix
{
	/// <summary>
	/// Paddling: while the operator gives input, a stroke is taken every stroke interval, each
	/// adding speed forward or back by Throttle and turn by Steering.
	/// </summary>
	public class PaddleVehicleMovement : VehicleMovementBase
	{
		/// <summary>
		/// Speed in metres per second that a full stroke adds.
		/// </summary>
		[SerializeField]
		private float _strokeSpeed = 0.6f;

		/// <summary>
		/// Turn rate in radians per second that a full stroke adds.
		/// </summary>
		[SerializeField]
		private float _strokeTurn = 0.3f;

		[SerializeField]
		private float _strokeInterval = 1f;

		private float _nextStrokeTime;

		public override void Move()
		{
			if (Mathf.Approximately(Throttle, 0) && Mathf.Approximately(Steering, 0))
			{
				return;
			}

			if (Time.time < _nextStrokeTime)
			{
				return;
			}

			_nextStrokeTime = Time.time + _strokeInterval;

			Rigidbody.AddForce(Rigidbody.transform.forward * Throttle * _strokeSpeed, ForceMode.VelocityChange);
			Rigidbody.AddTorque(Rigidbody.transform.up * Steering * _strokeTurn, ForceMode.VelocityChange);

			OnUsing();
		}
	}
}
