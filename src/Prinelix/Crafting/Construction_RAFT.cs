/*
 * A raft foundation piece that forwards its drag and physics state to the raft structure it
 * belongs to. When its own connector is a raft connector, CheckStructure adds its buoyancy to the
 * structure's list and Destroy removes it, recentering the structure and resizing its buoyancy
 * each time. Damage is accepted only from a pickupable with an owning player, and it is refused
 * while certain connectors report invalid.
 */
using Prinelix.Ocean;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class Construction_RAFT : Construction_FOUNDATION, IDraggable, IPhysical, IBase
	{
		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private RaftBuoyancy _raftBuoyancy;

		private Construction_STRUCTURE_RAFT _raftStructure;

		/// <summary>
		/// Casts Structure once and caches the result; a null result is retried on the next access.
		/// Every drag property below reads and writes the structure, not this piece.
		/// </summary>
		private Construction_STRUCTURE_RAFT RaftStructure => _raftStructure ?? (_raftStructure = Structure as Construction_STRUCTURE_RAFT);

		public bool CanDrag
		{
			get
			{
				return RaftStructure.CanDrag;
			}
			set
			{
				RaftStructure.CanDrag = value;
			}
		}

		public bool IsDragging
		{
			get
			{
				return RaftStructure.IsDragging;
			}
			set
			{
				RaftStructure.IsDragging = value;
			}
		}

		public float CurrentDrag
		{
			get
			{
				return RaftStructure.CurrentDrag;
			}
			set
			{
				RaftStructure.CurrentDrag = value;
			}
		}

		public float CurrentAngularDrag
		{
			get
			{
				return RaftStructure.CurrentAngularDrag;
			}
			set
			{
				RaftStructure.CurrentAngularDrag = value;
			}
		}

		Rigidbody IPhysical.rigidbody => RaftStructure.rigidbody;

		public bool IsKinematic => RaftStructure.IsKinematic;

		public event System.Action<IDraggable> BeginDragged;

		/// <summary>
		/// Raises the event with this piece as sender, separately from the structure's own
		/// BeginDragged event.
		/// </summary>
		public virtual void BeginDrag()
		{
			this.BeginDragged?.Invoke(this);
		}

		public event System.Action<IDraggable> EndDragged;

		public virtual void EndDrag()
		{
			this.EndDragged?.Invoke(this);
		}

		public void EnablePhysics()
		{
		}

		public void DisablePhysics()
		{
		}

		/// <summary>
		/// Returns the placement unchanged and does not call the base implementation.
		/// </summary>
		protected override Placement CheckPlacement(Placement placement)
		{
			return placement;
		}

		public override void CheckStructure()
		{
			base.CheckStructure();
			if (MyConnector.Type == ConnectorType.RAFT)
			{
				// The list must change before Recenter, which averages the buoyancy positions, and
				// before Resize.
				RaftStructure.StructureBuoyancy.RaftBuoyancys.Add(_raftBuoyancy);
				RaftStructure.Recenter();
				RaftStructure.StructureBuoyancy.Resize();
			}
		}

		public override void Damage(float damage, IBase damager)
		{
			IPickupable pickupable = damager as IPickupable;
			if (BravaNia.IsNullOrDestroyed(pickupable))
			{
				return;
			}
			IPlayer playerFromId = PlayerUtilities.GetPlayerFromId(pickupable.OwnerId);
			if (BravaNia.IsNullOrDestroyed(playerFromId))
			{
				return;
			}
			Connector[] myConnectors = MyConnectors;
			foreach (Connector connector in myConnectors)
			{
				// Matches connectors of type RAFT_FLOOR, VEHICLE_MAST, VEHICLE_MOTOR or OUTRIGGER;
				// the first match that is not valid aborts the damage and shows a notice to the
				// damaging player.
				if (!(connector.Type != ConnectorType.RAFT_FLOOR) || !(connector.Type != ConnectorType.VEHICLE_MAST) || !(connector.Type != ConnectorType.VEHICLE_MOTOR) || !(connector.Type != ConnectorType.OUTRIGGER))
				{
					if (!connector.IsValid)
					{
						UI.LocalizedNotification localizedNotification = new UI.LocalizedNotification(new UI.Notification());
						localizedNotification.Priority = UI.NotificationPriority.Low;
						localizedNotification.Duration = 4f;
						localizedNotification.PlayerId = playerFromId.Id;
						localizedNotification.MessageText.SetTerm("CONSTRUCTING_NTF_CANT_DESTROY_SUPPORTS_BUILDINGS_DESC");
						localizedNotification.Raise();
						return;
					}
				}
			}
			base.Damage(damage, damager);
		}

		public override void Destroy()
		{
			// Base destruction runs first; then the buoyancy is unregistered and the structure is
			// recentered and resized.
			base.Destroy();
			if (MyConnector.Type == ConnectorType.RAFT)
			{
				RaftStructure.StructureBuoyancy.RaftBuoyancys.Remove(_raftBuoyancy);
				RaftStructure.Recenter();
				RaftStructure.StructureBuoyancy.Resize();
			}
		}
	}
}
