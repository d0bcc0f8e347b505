/*
 * Lets players board, ride and paddle a life raft by passing each interaction to the vehicle
 * movement component and copying the result onto the player's Movement.Vehicle. With a paddle in
 * hand, an interaction first tries to take or give up the operator seat, then falls back to plain
 * riding. Without a paddle, only riding is tried. When operating starts, a deployed sea anchor is
 * raised, and the player's held item is swapped for a paddle proxy while they operate. Save and
 * Load add the hooked paddle, sea anchor and storage to the base object's JSON under fixed field
 * names.
 */
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix.Crafting
{
	[RequireComponent(typeof(PaddleVehicleMovement))]
	public class InteractiveObject_LIFERAFT : InteractiveObject, IVehicle
	{
		#region 상호작용
		/// <summary>
		/// Returns a localization key for the prompt, checked in this order: nothing while
		/// overturned with nobody operating; OPERATE when the held object is a paddle; STOP_RIDING
		/// if this player already has a passenger seat; RIDE_ALONG if the seat lookup with id -1
		/// returns a seat; otherwise nothing.
		/// </summary>
		public override string GetInteractionDescription(int playerId, IBase obj)
		{
			if (this._vehicleMovement.IsOverturned() && !this.VehicleMovement.Operating)
			{
				return string.Empty;
			}

			if (obj.IsNullOrDestroyed() == false && obj.CraftingType.InteractiveType == InteractiveType.TOOLS_PADDLE)
			{
				return "ITEM_INTERACTION_DESCRIPTION_OPERATE";
			}

			var passenger = _vehicleMovement.GetPassengerSeat(playerId);
			if (passenger != null)
			{
				return "ITEM_INTERACTION_DESCRIPTION_STOP_RIDING";
			}

			var peopleInPaddle = _vehicleMovement.GetPassengerSeat(-1);
			if (peopleInPaddle != null)
			{
				return "ITEM_INTERACTION_DESCRIPTION_RIDE_ALONG";
			}

			return string.Empty;
		}

		/// <summary>
		/// Toggles riding. StartRiding is tried first, and StopRiding only if it refuses, so one
		/// call either boards or leaves. Leaving also hides the paddle proxy so the previously held
		/// item shows again.
		/// </summary>
		public override bool Interact(IPlayer player)
		{
			if (_vehicleMovement.StartRiding(player))
			{
				player.Movement.Vehicle = this;
				return true;
			}

			if (_vehicleMovement.StopRiding(player))
			{
				ShowPaddle(player, false);
				player.Movement.Vehicle = null;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Any non-paddle object behaves like an empty-handed Interact. Each Start/Stop pair relies
		/// on the movement component refusing calls that do not apply, so the first one that
		/// succeeds decides the action.
		/// </summary>
		public override bool InteractWithObject(IPlayer player, IBase obj)
		{
			var paddle = obj as Interactive_PADDLE;

			if (paddle == null)
				return Interact(player);

			// Driver로서 조종
			if (_vehicleMovement.StartOperating(player))
			{
				player.Movement.Vehicle = this;
				return true;
			}

			if (_vehicleMovement.StopOperating(player))
			{
				player.Movement.Vehicle = null;
				ShowPaddle(player, false);
				return true;
			}

			// 탑승자로서 탑승
			if (_vehicleMovement.StartRiding(player))
			{
				player.Movement.Vehicle = this;
				return true;
			}

			// 탑승자로서 하차
			if (_vehicleMovement.StopRiding(player))
			{
				player.Movement.Vehicle = null;

				return true;
			}
			return false;
		}

		/// <summary>
		/// 플레이어 손에 패들 보여줌
		/// </summary>
		private void ShowPaddle(IPlayer player, bool show)
		{
			// The proxy is looked up by a crafting type with no attribute and the paddle
			// interactive type. A player without that proxy is left unchanged.
			var paddleProxy = player.Holder.Proxies.GetProxy(new CraftingType(AttributeType.None, InteractiveType.TOOLS_PADDLE));
			if (paddleProxy == null)
				return;

			// The activeSelf checks keep repeated calls from hiding or showing the held item
			// twice.
			if (show && !paddleProxy.activeSelf)
			{
				player.Holder.HideCurrent();
				paddleProxy.SetActive(true);
			}
			else if (show == false && paddleProxy.activeSelf)
			{
				player.Holder.ShowCurrent();
				paddleProxy.SetActive(false);
			}
		}
		#endregion

		#region COMPONENTS
		/// <summary>
		/// Filled by the prefab processor attributes. Save, Load and the operated handler use these
		/// references directly, so the prefab must provide each one.
		/// </summary>
		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private VehicleMovementBase _vehicleMovement;

		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private Buoyancy _buoyancy;

		[PREFAB_PROCESSOR_GetComponentInChildren]
		[SerializeField]
		private Constructing_HOOK _paddleHook;

		[PREFAB_PROCESSOR_GetComponentInChildren]
		[SerializeField]
		private Interactive_SEA_ANCHOR _seaAnchor;

		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private Interactive_RAFT_STORAGE _raftStorage;

		[SerializeField, HideInInspector]
		private UnityEvent _onOperated;

		[SerializeField, HideInInspector]
		private UnityEvent _onDragged;

		public VehicleMovementBase VehicleMovement => _vehicleMovement;
		public Buoyancy Buoyancy => _buoyancy;
		public Constructing_HOOK PaddleHook => _paddleHook;
		#endregion

		#region LIFECYCLE
		protected override void Awake()
		{
			base.Awake();

			// Gives the movement component the rigidbody that movement subclasses use for forces
			// and rotation.
			this.VehicleMovement.Rigidbody = this.rigidbody;
		}

		protected override void Start()
		{
			base.Start();

			// Subscribed in Start and removed in OnDestroy, so the handler is attached only while
			// the raft is alive.
			_vehicleMovement.Operated += VehicleMovement_Operated;
		}

		public override void OnDestroy()
		{
			_vehicleMovement.Operated -= VehicleMovement_Operated;

			base.OnDestroy();
		}
		#endregion

		#region EVENTS
		public override void BeginDrag()
		{
			// Listeners on _onDragged run before the base drag logic.
			this._onDragged?.Invoke();
			base.BeginDrag();
		}

		/// <summary>
		/// Receives true when someone starts operating and false when they stop. The paddle proxy
		/// is shown or hidden on whoever the movement component reports as Operator at that moment.
		/// </summary>
		private void VehicleMovement_Operated(bool operated)
		{
			// 닻을 내린 채 Driver가 노를 젓는다면 닻을 올림.
			if (operated && _seaAnchor.Deployed)
			{
				_seaAnchor.Retrieve();
			}

			this.ShowPaddle(this._vehicleMovement.Operator, operated);

			this._onOperated?.Invoke();
		}
		#endregion

		#region SAVE & LOAD
		public override JObject Save()
		{
			var jobject = base.Save();

			// The paddle is written only when something is attached to the hook, and each section
			// is added only when its JSON is non-null, so Load must treat every field as optional.
			if (_paddleHook.Attached.IsNullOrDestroyed() == false)
			{
				var paddle = SavingUtilities.Save(_paddleHook);
				if (paddle != null && !paddle.IsNull())
				{
					jobject.AddField("Paddle", paddle);
				}
			}

			var anchor = SavingUtilities.Save(_seaAnchor);
			if (anchor != null && !anchor.IsNull())
			{
				jobject.AddField("Anchor", anchor);
			}

			var storage = _raftStorage.Save();
			if (storage != null && !storage.IsNull())
			{
				jobject.AddField("Storage", storage);
			}

			return jobject;
		}

		public override void Load(JObject data)
		{
			// Base state loads first; each optional field is then applied to its component only if
			// it was saved.
			base.Load(data);

			// 패들 장착
			var paddle = data.GetField("Paddle");
			if (paddle != null)
			{
				SavingUtilities.Load(_paddleHook, paddle);
			}

			var anchor = data.GetField("Anchor");
			if (anchor != null)
			{
				SavingUtilities.Load(_seaAnchor, anchor);
			}

			// 스토리지도 있음.
			var storage = data.GetField("Storage");
			if (storage != null)
			{
				SavingUtilities.Load(_raftStorage, storage);
			}
		}
		#endregion
	}
}
