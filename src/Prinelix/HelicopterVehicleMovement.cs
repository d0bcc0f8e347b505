/*
 * Flies a helicopter. Update reads altitude input, tracks the wave height under the aircraft, and
 * runs the blade animation, vertical-velocity, engine spin-up and HUD steps. The Move override
 * turns throttle and steering into pitch, yaw and roll targets and into rigidbody forces scaled by
 * the engine value. Move also burns fuel; an empty tank or a height above 50 raises EngineFailed
 * and enters failure, which spins the engine value down. The helicopter registers with the
 * buoyancy manager as an IQueryWaves source, and its single WaveQuery result supplies the sea
 * height for the underwater and overturn checks.
 */
using Ceto;
using UnityEngine;

namespace Prinelix
{
	public class HelicopterVehicleMovement : VehicleMovementBase, IQueryWaves, IHaveFuel
	{
		/// <summary>
		/// Idle applies when Throttle is not positive. With the 4-liter tank, running burn (10/11 ≈
		/// 0.91) empties a full tank in 4.4 game hours, and idle burn in 20.
		/// </summary>
		private const float IDLE_GAS_PER_HOUR = 0.2f; // liters per game hour
		private const float RUNNING_GAS_PER_HOUR = 10f / 11f; // liters per game hour
		/// <summary>
		/// _climbRate scales every vertical force and also sets the hover value computed in
		/// MotorVelocityContorl.
		/// </summary>
		private float _climbRate = 75f;
		private float _speedForward = 60f;

		private float _fuel = 0;
		public float FuelCapacity => 4f;
		public float Fuel => _fuel;

		private WaveQuery _waveQuery;

		[SerializeField] private Transform[] _blades;
		[SerializeField] private Transform _bladesGroup;
		[SerializeField] private MeshRenderer _bladesTransRenderer;
		[SerializeField] private MeshRenderer _bladesRenderer;

		public event System.Action<bool> EngineFailed;

		bool IQueryWaves.Active => gameObject != null && gameObject.activeInHierarchy;

		System.Collections.Generic.IEnumerable<WaveQuery> IQueryWaves.WaveQueries => new[] { _waveQuery };
		/// <summary>
		/// OutOfRange destroys the whole game object, not just this component.
		/// </summary>
		void IQueryWaves.OutOfRange() => Destroy(this.gameObject);

		[SerializeField]
		private Transform MainMotor;
		[SerializeField]
		private Transform SubMotor;

		private void Awake()
		{
			// Starts the query at the current horizontal position; Update moves it each frame.
			this._waveQuery = new WaveQuery(this.transform.position.x, this.transform.position.z);

			// Blade materials start fully transparent with zero cutoff. They are shared materials,
			// so the change applies to every renderer that uses them.
			this._bladesTransRenderer.sharedMaterial.color = new Color(0, 0, 0, 0);
			this._bladesRenderer.sharedMaterial.SetFloat("_Cutoff", 0);
		}

		private void Start()
		{
			var buoyancyManager = Singleton<BuoyancyManager>.Instance;
			// Without a buoyancy manager at Start, the wave query is not registered.
			if (buoyancyManager == null) return;

			buoyancyManager.Add(this);
		}

		protected override void OnDestroy()
		{
			EngineFailed = null;

			var buoyancyManager = Singleton<BuoyancyManager>.Instance;
			if (buoyancyManager != null)
				buoyancyManager.Remove(this);

			base.OnDestroy();
		}

		float IHaveFuel.Refill(float availableFuel)
		{
			// Adds at most the missing amount and returns what was added, so the caller can deduct
			// it. With 3 liters in the 4-liter tank and 5 offered, 1 is added and returned. A
			// non-positive result adds nothing.
			var needed = FuelCapacity - this._fuel;

			var volume = Mathf.Min(needed, availableFuel);
			if (volume > 0)
			{
				this._fuel += volume;
				this._fuel = Mathf.Clamp(this._fuel, 0, FuelCapacity);
			}

			return volume;
		}

		protected override float GetHorizontalInput()
		{
			return base.GetHorizontalInput();
		}
		protected override float GetVerticalInput()
		{
			return base.GetVerticalInput();
		}

		private float _verticalVelocity;
		/// <summary>
		/// 헬기 고도 입력
		/// </summary>
		private float GetAltitudeInput()
		{
			// Jump gives -1 and Sprint +1; Jump wins if both are held. Requires an Operator.
			return
				Operator.Input.GetButton(RewiredAction.Jump) ? -1 :
				Operator.Input.GetButton(RewiredAction.Sprint) ? 1 :
				0;
		}
		/// <summary>
		/// Half of the load comes from engine spin and, while operated, up to half more from
		/// positive vertical velocity. During failure it is the engine value alone. Example: engine
		/// 1 and vertical velocity 0.6 give 0.5 + 0.3 = 0.8.
		/// </summary>
		public override float GetEngineLoad()
		{
			var value = this._engineValue * 0.5f;

			if (Operating)
			{
				value += Mathf.Clamp01(this._verticalVelocity) * 0.5f;

				if (this._engineFailure)
				{
					value = this._engineValue;
				}
			}

			return value;
		}

		public override bool EngineIsRunning()
		{
			if (this._engineFailure)
				return this._engineValue > 0;

			return this._engineValue > 0;
		}

		private float _altitudeInput;
		private float _pitch;
		private float _forwardSpeed = 0;
		private float _yaw;
		private float _roll;
		private float _sideSpeed = 0;
		private float _engineValue = 0;
		private bool _underWater;

		private bool _engineFailure;
		/// <summary>
		/// Runs every frame whether or not anyone operates, so blades spin down, the engine value
		/// decays and the HUD stays current after the pilot leaves.
		/// </summary>
		private void Update()
		{
			if (this.Operating)
			{
				_altitudeInput = GetAltitudeInput();
				Operator.PlayerCamera.MouseLook.ClampViewToPosUpdate(OperatingPosition.forward, 90, 0, false);
			}

			this._waveQuery.posX = this.transform.position.x;
			this._waveQuery.posZ = this.transform.position.z;
			// Underwater means below the last wave height returned for this position.
			this._underWater = this.transform.position.y < this._waveQuery.result.height;

			// Below height 0 a drag of 50 stops the body quickly. Move sets drag to 2 whenever it
			// runs, replacing this value.
			if (this.transform.position.y < 0)
				this.Rigidbody.drag = 50;
			else
				this.Rigidbody.drag = 0;


			MotorRotateControl();
			MotorVelocityContorl();
			EngineControl();
			Update_HUD();
		}

		/// <summary>
		/// Refuses to start with an empty tank and reports the failure through OnOperatingFailed.
		/// </summary>
		public override bool StartOperating(IPlayer player)
		{
			if (Mathf.Approximately(this._fuel, 0))
			{
				OnOperatingFailed();
				return false;
			}

			return base.StartOperating(player);
		}

		/// <summary>
		/// Steering drives both yaw and roll. Each step first burns fuel and checks for failure.
		/// While failing, inputs are ignored and the angles set by EngineFailure are kept. Rotation
		/// eases toward the target angles, and all thrust is multiplied by the engine value, so a
		/// stopped engine gives no lift.
		/// </summary>
		public override void Move()
		{
			var inputViewAngle = this.Steering;
			var foward = this.Throttle;
			var horizontal = this.Steering;

			CheckEngineFailure();
			if (!this._engineFailure)
			{
				if (!Mathf.Approximately(foward, 0))
				{
					// Pitch builds at 60 degrees per second of full throttle and is held within
					// ±20. With no throttle it eases back to level and forward speed drops to
					// zero.
					this._pitch += foward * Time.fixedDeltaTime * 60;
					this._pitch = Mathf.Clamp(this._pitch, -20, 20);

					this._forwardSpeed = foward * this._speedForward;
				}
				else
				{
					this._pitch = Mathf.Lerp(this._pitch, 0, Time.fixedDeltaTime * 3);

					this._forwardSpeed = 0;
				}

				this._yaw += inputViewAngle * Time.fixedDeltaTime * 60;

				if (!Mathf.Approximately(horizontal, 0))
				{
					this._roll += -horizontal * Time.fixedDeltaTime * 60;
					this._roll = Mathf.Clamp(this._roll, -20, 20);
					this._sideSpeed = horizontal * 7;
				}
				else
				{
					// With no steering, roll drifts toward a slow sway between -5 and +5 degrees.
					var sideWay = (Mathf.PingPong(Time.time * 10, 10) - 5);
					this._roll = Mathf.Lerp(this._roll, sideWay, Time.fixedDeltaTime * 3);

					this._sideSpeed = 0;
				}
			}

			this.Rigidbody.rotation = Quaternion.Lerp(this.Rigidbody.rotation, Quaternion.Euler(this._pitch, this._yaw, this._roll), Time.fixedDeltaTime * 1.5f);
			this.Rigidbody.AddRelativeForce(Vector3.up * this._climbRate * this._verticalVelocity * this._engineValue);
			this.Rigidbody.AddRelativeForce(Vector3.right * this._sideSpeed * this._engineValue);
			// Sideways and forward thrust each also add a third of their size as an upward world
			// force.
			this.Rigidbody.AddForce(Vector3.up * Mathf.Abs(this._sideSpeed * 0.33f) * this._engineValue);
			this.Rigidbody.AddRelativeForce(Vector3.forward * this._forwardSpeed * this._engineValue);
			this.Rigidbody.AddForce(Vector3.up * Mathf.Abs(this._forwardSpeed * 0.33f) * this._engineValue);

			ClampAltitude();

			this.Rigidbody.drag = 2;

			OnUsing();

			// Pins the operator to the seat transform on every physics step.
			Operator.Movement.transform.position = OperatingPosition.position;
		}

		/// <summary>
		/// Under water, an extra climb force not scaled by the engine value is added. Above height
		/// 75, the same force is applied downward, pushing against further climbing.
		/// </summary>
		private void ClampAltitude()
		{
			if (_underWater)
			{
				Rigidbody.AddRelativeForce(Vector3.up * this._climbRate * this._verticalVelocity);
				return;
			}

			if (this.Rigidbody.position.y > 75)
			{
				this.Rigidbody.AddRelativeForce(-Vector3.up * this._climbRate * this._verticalVelocity);
			}
		}

		public override bool IsOverturned()
		{
			// Also counts as overturned when more than 2 units below the wave surface.
			var isUnderWave = this.transform.position.y < _waveQuery.result.height - 2f;

			if (base.IsOverturned() || isUnderWave)
				return true;

			return false;
		}
		#region 모터 회전 부분
		public void MotorVelocityContorl()
		{
			if (!this.Operating)
				return;

			// The hover value whose climb force would balance gravity. For example, mass 10 with
			// gravity -9.81 gives 98.1 / 75 ≈ 1.31, before the clamp below limits vertical
			// velocity to 1.
			var gravityPow = Mathf.Abs(Rigidbody.mass * Physics.gravity.y) / this._climbRate; //중력상쇄하려면 필요한 엔진출력
			// Bobbing offset between -0.4 and +0.4.
			var verticalWay = Mathf.PingPong(Time.time * 0.75f, 0.8f) - 0.4f;

			// Descending input changes velocity half as fast as climbing, 0.05 versus 0.1 per
			// frame. Without input, velocity eases toward the hover value plus the bob.
			if (this._altitudeInput != 0)
			{
				if (this._altitudeInput < 0)
					this._verticalVelocity += this._altitudeInput * 0.05f;
				else
					this._verticalVelocity += this._altitudeInput * 0.1f;
			}
			else
			{
				this._verticalVelocity = Mathf.Lerp(_verticalVelocity, verticalWay + gravityPow, Time.deltaTime);
			}

			// Keeps vertical velocity between -0.5 and 1.
			if (this._verticalVelocity > 1)
				this._verticalVelocity = 1;
			else if (this._verticalVelocity < -0.5f)
				this._verticalVelocity = -0.5f;
		}

		/// <summary>
		/// Rotors spin at 2000 degrees per second times the engine value, and the blade materials
		/// fade in with it. At zero engine value the blade group is hidden.
		/// </summary>
		public void MotorRotateControl()
		{
			if (this._engineValue > 0)
			{
				if (!this._bladesGroup.gameObject.activeSelf)
				{
					this._bladesGroup.gameObject.SetActive(true);
				}

				var mainMotor = 2000 * this._engineValue * Time.deltaTime;
				this.MainMotor.transform.Rotate(0, mainMotor, 0);
				this.SubMotor.transform.Rotate(0, 0, mainMotor);

				this._bladesGroup.transform.Rotate(0, mainMotor * 0.1f, 0);
				this._bladesTransRenderer.sharedMaterial.color = new Color(0, 0, 0, this._engineValue);
				this._bladesRenderer.sharedMaterial.SetFloat("_Cutoff", this._engineValue);

				for (int i = 0; i < _blades.Length; i++)
					_blades[i].transform.localRotation = Quaternion.Euler(new Vector3(0, Mathf.PingPong(Time.time * (35 * (i * 0.3f)), 20) - 10, 0));
			}
			else
			{
				if (this._bladesGroup.gameObject.activeSelf)
				{
					this._bladesRenderer.sharedMaterial.SetFloat("_Cutoff", 0);
					this._bladesGroup.gameObject.SetActive(false);
				}
			}
		}
		#endregion

		#region 연료 및 엔진
		private void CheckEngineFailure()
		{
			// For example, half a game hour at forward throttle burns 10/11 × 0.5 ≈ 0.45 liters.
			this._fuel -= (this.Throttle > 0 ? RUNNING_GAS_PER_HOUR : IDLE_GAS_PER_HOUR) * GameTime.DeltaTimeHour;
			if (this._fuel < 0)
			{
				this._fuel = 0;
				EngineFailure();

				return;
			}

			if (this.transform.position.y > 50)
			{
				EngineFailure();
				return;
			}

			// Reached only with fuel left and height at most 50, so a failing engine recovers here
			// and EngineFailed(false) is raised once.
			if (this._engineFailure)
			{
				EngineFailed?.Invoke(false);

				this._engineFailure = false;
			}
		}

		/// <summary>
		/// The first call raises EngineFailed(true). Later calls while failing force pitch and roll
		/// to -20 and turn yaw by 60 degrees per second.
		/// </summary>
		private void EngineFailure()
		{
			if (this._engineFailure)
			{
				this._pitch = -20;
				this._roll = -20;

				this._yaw += Time.fixedDeltaTime * 60;
				return;
			}

			EngineFailed?.Invoke(true);

			this._engineFailure = true;
		}

		/// <summary>
		/// The engine value rises 0.25 per second while operated, so 0 to 1 takes 4 seconds. It
		/// falls 1 per second during failure and 0.12 per second with nobody operating, about 8.3
		/// seconds from full.
		/// </summary>
		public void EngineControl()
		{
			if (Operating)
			{
				if (this._engineFailure)
				{
					if (this._engineValue > 0)
						this._engineValue -= Time.deltaTime;
					else
						this._engineValue = 0;
				}
				else
				{
					if (this._engineValue < 1)
						this._engineValue += Time.deltaTime * 0.25f;
					else
						this._engineValue = 1;
				}
			}
			else
			{
				if (this._engineValue > 0)
					this._engineValue -= Time.deltaTime * 0.12f;
				else
					this._engineValue = 0f;
			}
		}
		#endregion

		#region HUD

		[SerializeField] private Transform HUD_FuelNeedle;
		[SerializeField] private Transform HUD_Compass;

		private void Update_HUD()
		{
			// The compass eases toward a fixed world direction and is then flattened to its local
			// yaw.
			var north = new Vector3(-6 * 10, 0, -20 * 1);
			var lookRotation = 3;
			this.HUD_Compass.rotation = Quaternion.Lerp(this.HUD_Compass.rotation, Quaternion.LookRotation(north.normalized), Time.deltaTime * lookRotation);
			this.HUD_Compass.localRotation = Quaternion.Euler(new Vector3(0, this.HUD_Compass.localEulerAngles.y, 0));

			// The needle turns from 0 to 70 degrees as the tank fills, so half a tank shows 35.
			var fuelVolumeRate = this._fuel / FuelCapacity;
			this.HUD_FuelNeedle.localRotation = Quaternion.Euler(new Vector3(0, Mathf.Lerp(0f, 70f, fuelVolumeRate), 0));
		}
		#endregion
	}
}
