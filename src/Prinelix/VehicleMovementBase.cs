using System;
using UnityEngine;

namespace Prinelix
{
	/// <summary>
	/// Drives a vehicle's rigidbody for the player operating it, and seats passengers. While
	/// someone operates it, each physics step reads the operator's input into Throttle and
	/// Steering and calls Move.
	/// </summary>
	public abstract class VehicleMovementBase : MonoBehaviour
	{
		[SerializeField]
		private Transform _operatingPosition;

		[SerializeField]
		private Transform[] _passengerSeats = new Transform[0];

		private int[] _passengerIds;

		/// <summary>
		/// Id of the player in each passenger seat; -1 for a free seat. Made on first use, as
		/// vehicles have their own Awake.
		/// </summary>
		private int[] PassengerIds
		{
			get
			{
				if (_passengerIds == null)
				{
					_passengerIds = new int[_passengerSeats.Length];
					for (int i = 0; i < _passengerIds.Length; i++)
					{
						_passengerIds[i] = -1;
					}
				}

				return _passengerIds;
			}
		}

		/// <summary>
		/// Raised with true when operating starts and with false when it stops; Operator is still
		/// set while false is raised.
		/// </summary>
		public event Action<bool> Operated;

		/// <summary>
		/// Raised by Move each step that the vehicle is worked.
		/// </summary>
		public event Action Using;

		public IPlayer Operator { get; private set; }

		public bool Operating => Operator != null;

		public Transform OperatingPosition => _operatingPosition;

		public Rigidbody Rigidbody { get; set; }

		/// <summary>
		/// Forward input from -1 to 1, read each physics step while operated; 0 otherwise.
		/// </summary>
		public float Throttle { get; private set; }

		/// <summary>
		/// Turning input from -1 to 1, read each physics step while operated; 0 otherwise.
		/// </summary>
		public float Steering { get; private set; }

		protected virtual void OnDestroy()
		{
			Operated = null;
			Using = null;
		}

		private void FixedUpdate()
		{
			if (!Operating)
			{
				Throttle = 0;
				Steering = 0;
				return;
			}

			Throttle = GetVerticalInput();
			Steering = GetHorizontalInput();

			Move();
		}

		/// <summary>
		/// Applies one physics step of driving for the current input.
		/// </summary>
		public abstract void Move();

		protected virtual float GetHorizontalInput()
		{
			return Operator.Input.GetAxis(RewiredAction.Move_Horizontal);
		}

		protected virtual float GetVerticalInput()
		{
			return Operator.Input.GetAxis(RewiredAction.Move_Vertical);
		}

		/// <summary>
		/// Refused while someone operates the vehicle.
		/// </summary>
		public virtual bool StartOperating(IPlayer player)
		{
			if (Operating)
			{
				return false;
			}

			Operate(player, true);
			return true;
		}

		/// <summary>
		/// Refused for anyone but the operator.
		/// </summary>
		public virtual bool StopOperating(IPlayer player)
		{
			if (!Operating || Operator != player)
			{
				return false;
			}

			Operate(player, false);
			return true;
		}

		/// <summary>
		/// Makes the player the operator, or ends operating, without the checks of StartOperating
		/// and StopOperating.
		/// </summary>
		public void Operate(IPlayer player, bool operate)
		{
			if (operate)
			{
				Operator = player;
				Operated?.Invoke(true);
			}
			else
			{
				Operated?.Invoke(false);
				Operator = null;
			}
		}

		/// <summary>
		/// Called when a player cannot start operating, e.g. with an empty tank.
		/// </summary>
		protected void OnOperatingFailed()
		{
		}

		protected void OnUsing()
		{
			Using?.Invoke();
		}

		/// <summary>
		/// The seat of the passenger with this id, or null; -1 finds a free seat.
		/// </summary>
		public Transform GetPassengerSeat(int playerId)
		{
			for (int i = 0; i < PassengerIds.Length; i++)
			{
				if (PassengerIds[i] == playerId)
				{
					return _passengerSeats[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Seats the player in a free passenger seat; refused for the operator, a passenger, or
		/// when every seat is taken.
		/// </summary>
		public bool StartRiding(IPlayer player)
		{
			if (Operator == player || GetPassengerSeat(player.Id) != null)
			{
				return false;
			}

			int seat = Array.IndexOf(PassengerIds, -1);
			if (seat == -1)
			{
				return false;
			}

			PassengerIds[seat] = player.Id;
			return true;
		}

		/// <summary>
		/// Frees the player's passenger seat; refused when the player has none.
		/// </summary>
		public bool StopRiding(IPlayer player)
		{
			int seat = Array.IndexOf(PassengerIds, player.Id);
			if (seat == -1)
			{
				return false;
			}

			PassengerIds[seat] = -1;
			return true;
		}

		/// <summary>
		/// Where the player sits: the operating position for the operator, the passenger's seat
		/// otherwise; the default pose when the player is in neither.
		/// </summary>
		public VehicleSeatOrientation GetSeatOrientation(IPlayer player)
		{
			Transform seat = Operator == player ? _operatingPosition : GetPassengerSeat(player.Id);
			if (seat == null)
			{
				return default(VehicleSeatOrientation);
			}

			return new VehicleSeatOrientation { Position = seat.position, Rotation = seat.rotation };
		}

		/// <summary>
		/// Takes the player off the vehicle, whether operator or passenger.
		/// </summary>
		public void Eject(IPlayer player)
		{
			if (!StopOperating(player))
			{
				StopRiding(player);
			}

			player.Movement.Vehicle = null;
		}

		/// <summary>
		/// True once the vehicle has tipped past its side, its up axis pointing downward.
		/// </summary>
		public virtual bool IsOverturned()
		{
			return transform.up.y < 0f;
		}

		/// <summary>
		/// How hard the engine works, from 0 to 1: the throttle's size while operated.
		/// </summary>
		public virtual float GetEngineLoad()
		{
			return Operating ? Mathf.Abs(Throttle) : 0f;
		}

		public virtual bool EngineIsRunning()
		{
			return Operating;
		}
	}
}
