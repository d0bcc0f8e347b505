/*
 * Drives a fuel-powered motor boat. Move eases a rudder value from steering, pushes the rigidbody
 * along the hull scaled by throttle and engine force, and burns fuel. It then turns the boat with
 * torque and updates propeller spin and particle rates. Starting requires fuel and plays smoke and
 * wake effects; stopping, including when the tank runs dry inside Move, stops them.
 */
using UnityEngine;

namespace Prinelix
{
	public class MotorVehicleMovement : VehicleMovementBase, IHaveFuel
	{
		private const float IDLE_GAS_PER_HOUR = 1f / 10f; // liters per game hour
		private const float RUNNING_GAS_PER_HOUR = 5f / 11f; // liters per game hour

		private float _fuel = 0;
		public float FuelCapacity => 4f;
		public float Fuel => _fuel;

		/// <summary>
		/// 방향타
		/// </summary>
		[SerializeField]
		private Transform _rudder;

		/// <summary>
		/// 스크류
		/// </summary>
		[SerializeField]
		private Transform _propeller;

		/// <summary>
		/// 방향타가 꺾인 정도
		/// </summary>
		private float _rudderInput;
		/// <summary>
		/// 스크류의 최대 회전 각도
		/// </summary>
		private float _propellerTurningAngle = 0.5f;

		/// <summary>
		/// 엔진 출력 : 배에서 조정하는 가장 주요한 요소
		/// </summary>
		[SerializeField]
		private float _engineForce = 2.0f;

		[SerializeField]
		private ParticleSystem _engineSmoke;
		[SerializeField]
		private ParticleSystem _waterWake;

		/// <summary>
		/// 제어의 정밀도
		/// </summary>
		[SerializeField]
		private float _rudderDeflection = 1;

		/// <summary>
		/// The same capped refill as the helicopter: adds min(missing, offered) and returns that
		/// amount.
		/// </summary>
		float IHaveFuel.Refill(float availableFuel)
		{
			var needed = FuelCapacity - this._fuel;

			var volume = Mathf.Min(needed, availableFuel);
			if (volume > 0)
			{
				this._fuel += volume;
				this._fuel = Mathf.Clamp(this._fuel, 0, FuelCapacity);
			}

			return volume;
		}

		public override bool StartOperating(IPlayer player)
		{
			if (Mathf.Approximately(this._fuel, 0))
			{
				OnOperatingFailed();
				return false;
			}

			if (_engineSmoke != null)
				_engineSmoke.Play();

			if (_waterWake != null)
				_waterWake.Play();

			return base.StartOperating(player);
		}

		public override bool StopOperating(IPlayer player)
		{
			if (_engineSmoke != null)
				_engineSmoke.Stop();

			if (_waterWake != null)
				_waterWake.Stop();

			return base.StopOperating(player);

		}

		public override void Move()
		{
			// The rudder eases to center without steering; otherwise it moves 2 per second at full
			// steering and stays within -1 to 1.
			if (Mathf.Approximately(Steering, 0))
				_rudderInput = Mathf.Lerp(_rudderInput, 0, Time.deltaTime * 3);
			else
			{
				_rudderInput += Time.deltaTime * (Steering * 2f);
				_rudderInput = Mathf.Clamp(_rudderInput, -1f, 1f);
			}

			// At full rudder, rad is 0.5 degrees in radians, about 0.0087, and the visible rudder
			// turns about -32.5 degrees.
			float rad = _rudderInput * _propellerTurningAngle * Mathf.Deg2Rad;
			float angle = ((-65 * _rudderInput / 2f) + rad) % 360f;

			_rudder.localEulerAngles = new Vector3(0, angle, 0);

			Vector3 force = base.transform.forward * Mathf.Cos(rad) - Rigidbody.transform.right * Mathf.Sin(rad);

			Rigidbody.AddForce(force * this._engineForce * Throttle);

			// Fuel burns even at zero throttle. Once it goes negative, the boat stops operating
			// and the rest of the step is skipped.
			this._fuel -= (this.Throttle > 0 ? RUNNING_GAS_PER_HOUR : IDLE_GAS_PER_HOUR) * GameTime.DeltaTimeHour;

			if (this._fuel < 0)
			{
				StopOperating(Operator);

				this._fuel = 0;
				return;
			}

			// Uses the velocity component along the hull's forward axis, so the rudder turns the
			// boat only while it moves.
			float sideVelocity = Vector3.Dot(Rigidbody.velocity, base.transform.forward);

			Rigidbody.AddTorque(base.transform.up * sideVelocity * this._rudderDeflection * _rudderInput);

			OperatingPosition.transform.rotation = Operator.Character.PlayerCharacterPosition.rotation;

			OnUsing();

			MotorRotateControl();

			UpdateParticles();
		}


		#region 모터 회전 부분
		private void MotorRotateControl()
		{
			if (this._propeller != null)
			{
				// At full throttle the propeller turns 2000 degrees per second.
				var mainMotor = 2000 * Throttle * Time.deltaTime;
				this._propeller.transform.Rotate(0, 0, mainMotor);
			}
		}

		private void UpdateParticles()
		{
			if (_engineSmoke != null)
			{
				var emission = _engineSmoke.emission;
				// Smoke emits 5 to 20 per second, staying at 5 for idle or reverse. Wake emits up
				// to 10 per unit of distance, with none unless throttle is forward.
				emission.rateOverTime = Mathf.Clamp(20 * Throttle, 5, 20);
			}

			if (_waterWake != null)
			{
				var emission = _waterWake.emission;
				emission.rateOverDistance = Mathf.Clamp(10 * Throttle, 0, 10);
			}
		}
		#endregion
	}
}
