/*
 * Makes a gyrocopter a selectable, draggable vehicle whose engine is started and stopped by
 * interaction and refueled from a fuel can. The movement component on the same object also serves
 * as the fuel holder; it is cast in Awake, so it must implement IHaveFuel. Interactions go to the
 * movement component, and the player's Movement.Vehicle is set or cleared to match, while an
 * Operated handler keeps a local operating flag. Save stores the rigidbody and fuel amount. Load
 * restores fuel at once but defers the rigidbody to the level's physical loading step.
 */
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class Interactive_GYROCOPTER : BaseObject, IInteractable, ISelectable, IDraggable, IVehicle
	{
		#region SELECTING
		[PREFAB_PROCESSOR_GetComponent, SerializeField]
		private Selecting _selecting;

		public bool CanInteract { get; set; } = true;
		public bool CanDrag { get; set; } = true;

		public Selecting Selecting => _selecting;

		public IconType Type
		{
			get { return IconType.Fuel; }
		}
		/// <summary>
		/// Fraction of the tank that is filled, shown with the fuel icon. For example, 1 liter of a
		/// 4-liter capacity gives 0.25.
		/// </summary>
		public float GetValue()
		{
			return _movementFuel.Fuel / _movementFuel.FuelCapacity;
		}
		#endregion

		#region 상호작용
		[PREFAB_PROCESSOR_GetComponent, SerializeField]
		private VehicleMovementBase _vehicleMovement;

		[PREFAB_PROCESSOR_GetComponent, SerializeField]
		private Rigidbody _rigidbody;

		private IHaveFuel _movementFuel;

		private bool _operating;

		/// <summary>
		/// Prompt key order: nothing when overturned and not operating. For a jerrycan, REFUEL only
		/// if the tank can take fuel and the can holds some, otherwise nothing. Failing both,
		/// STOP_ENGINE for the current operator, nothing for other players while operated, and
		/// START_ENGINE when nobody operates.
		/// </summary>
		public string GetInteractionDescription(int playerId, IBase obj)
		{
			if(this._vehicleMovement.IsOverturned() && !this._operating)
			{
				return string.Empty;
			}

			if (obj.IsNullOrDestroyed() == false && obj.CraftingType.InteractiveType == InteractiveType.TOOLS_JERRYCAN)
			{
				if (this._movementFuel.CanRefill())
				{
					var fuelcan = obj as InteractiveObject_FUELCAN;
					if (fuelcan != null && fuelcan.Fuel > 0)
					{
						return "ITEM_INTERACTION_DESCRIPTION_REFUEL";
					}
				}
				return string.Empty;
			}

			var player = PlayerUtilities.GetPlayerFromId(playerId);

			if (VehicleMovement.Operating)
			{
				return player == VehicleMovement.Operator ? "ITEM_INTERACTION_DESCRIPTION_STOP_ENGINE" : string.Empty;
			}
			else
			{
				return "ITEM_INTERACTION_DESCRIPTION_START_ENGINE";
			}
		}
		#endregion

		#region 리지드바디 & 욺직임
		[field: SerializeField]
		public bool IsKinematic { get; }

		[field: SerializeField]
		public bool IsDragging { get; set; }

		[field: SerializeField]
		public float CurrentDrag { get; set; }

		[field: SerializeField]
		public float CurrentAngularDrag { get; set; }
		public void EnablePhysics()
		{

		}

		public void DisablePhysics()
		{

		}
		#endregion

		#region VEHICLE
		public VehicleMovementBase VehicleMovement => _vehicleMovement;

		public Rigidbody rigidbody => this._rigidbody;

		public IPlayer Operator { get; set; }
		#endregion

		#region EVENTS
		public event System.Action<IDraggable> BeginDragged;
		public virtual void BeginDrag()
		{
			this.BeginDragged?.Invoke(this);
		}

		public event System.Action<IDraggable> EndDragged;
		public virtual void EndDrag()
		{
			this.EndDragged?.Invoke(this);
		}

		protected override void Awake()
		{
			base.Awake();

			this._vehicleMovement.Rigidbody = this._rigidbody;

			// A hard cast, so it throws if the movement component does not implement IHaveFuel.
			// Every later fuel read depends on it.
			this._movementFuel = (IHaveFuel)this.VehicleMovement;

			// Applies the serialized kinematic setting at startup and again when a custom map
			// finishes loading.
			this.InitializeKinematic(this.IsKinematic);
		}

		public override void OnCustomMapLoaded()
		{
			base.OnCustomMapLoaded();

			this.SetKinematic(this.IsKinematic);
		}
		protected override void Start()
		{
			base.Start();

			_vehicleMovement.Operated += VehicleMovement_Operated;
		}

		private void OnDestroy()
		{
			_vehicleMovement.Operated -= VehicleMovement_Operated;
		}

		/// <summary>
		/// Mirrors the movement component's operating state for the overturned check in the
		/// interaction prompt.
		/// </summary>
		private void VehicleMovement_Operated(bool value)
		{
			this._operating = value;
		}
		/// <summary>
		/// Toggles the engine seat. StartOperating is tried first and StopOperating only if it
		/// refuses, so the same call starts or stops.
		/// </summary>
		public bool Interact(IPlayer player)
		{
			bool startOperate = _vehicleMovement.StartOperating(player);
			if (startOperate)
			{
				player.Movement.Vehicle = this;
				return true;
			}

			bool stopOperating = _vehicleMovement.StopOperating(player);
			if (stopOperating)
			{
				player.Movement.Vehicle = null;
				return true;
			}

			return false;
		}

		/// <summary>
		/// A jerrycan never falls through to Interact. It either fills the tank from a non-empty
		/// can and returns true, or returns false.
		/// </summary>
		public bool InteractWithObject(IPlayer player, IBase obj)
		{
			if (obj.IsNullOrDestroyed() == false && obj.CraftingType.InteractiveType == InteractiveType.TOOLS_JERRYCAN)
			{
				if (this._movementFuel.CanRefill())
				{
					if (obj is InteractiveObject_FUELCAN fuelcan && fuelcan.Fuel > 0)
					{
						fuelcan.Fill(this._movementFuel);

						return true;
					}
				}
				return false;
			}

			return Interact(player);
		}
		#endregion

		#region SAVE & LOAD

		public override JObject Save()
		{
			var jobject = base.Save();

			var rigidbody = JSerializer.Serialize(this._rigidbody);
			jobject.AddField("Rigidbody", rigidbody);
			jobject.AddField("Fuel", this._movementFuel.Fuel);

			return jobject;
		}
		public override void Load(JObject data)
		{
			base.Load(data);

			// Rigidbody state is applied later through the level loader's physical loading queue,
			// and the lambda captures the data object until then.
			LevelLoader.CurrentLoader.PhysicalLoading.Add(() =>
			{
				this.LoadRigidbody(data);
			});

			// Fuel goes through Refill, which in the helicopter movement caps it at capacity. A
			// missing field leaves the current fuel as it is.
			var fuelField = data.GetField("Fuel");
			if (fuelField != null)
			{
				var fuel = fuelField.GetValue<float>();
				this._movementFuel.Refill(fuel);
			}
		}
		#endregion
	}
}
