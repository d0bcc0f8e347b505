/*
 * The raft's root structure: a draggable, selectable rigidbody whose buoyancy component tracks the
 * raft pieces. Pieces register their buoyancy and call Recenter, which moves this object to the
 * average buoyancy position. Damage is forwarded to the raft piece the damaging player last hit.
 * Saving adds the rigidbody state; loading restores it in the physical phase and rebuilds the
 * buoyancy list from children in the deferred phase.
 */
using System.Linq;
using Prinelix.Ocean;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
	[RequireComponent(typeof(Rigidbody))]
	public class Construction_STRUCTURE_RAFT : Construction_STRUCTURE, IDraggable, ISelectable, IPhysical, IBase
	{
		[SerializeField]
		private StructureBuoyancy _structureBuoyancy;

		[SerializeField]
		private bool _nonKinematic;

		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private Selecting _selecting;

		/// <summary>
		/// Defaults to true; raft pieces read and write this value through their own CanDrag.
		/// </summary>
		public bool CanDrag { get; set; } = true;

		public StructureBuoyancy StructureBuoyancy => _structureBuoyancy;

		public bool IsPlatform { get; set; }

		public bool IsDragging { get; set; }

		public float CurrentDrag { get; set; }

		public float CurrentAngularDrag { get; set; }

		public bool IsKinematic => !_nonKinematic;

		public Selecting Selecting => _selecting;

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
			// The current drag values start from the rigidbody's own settings.
			CurrentDrag = rigidbody.drag;
			CurrentAngularDrag = rigidbody.angularDrag;
			this.InitializeKinematic(IsKinematic);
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
			RaycastHit hitInfo = playerFromId.GameInput.Raycaster.LastHitInfo;
			// The piece hit by the owner's last raycast receives the damage; if no buoyancy
			// entries remain afterwards, the structure destroys itself too.
			Construction_RAFT component = hitInfo.collider.GetComponent<Construction_RAFT>();
			if (component != null)
			{
				component.Damage(damage, damager);
				if (_structureBuoyancy.RaftBuoyancys.Count == 0)
				{
					Destroy();
				}
			}
		}

		public override void Recenter()
		{
			// Only buoyancy positions are averaged, but the constructions are also detached and
			// reattached so they keep their world positions when the root moves. For example,
			// buoyancies at z 0 and z 6 put the root at z 3.
			Vector3 zero = Vector3.zero;
			for (int i = 0; i < StructureBuoyancy.RaftBuoyancys.Count; i++)
			{
				zero += StructureBuoyancy.RaftBuoyancys[i].transform.position;
				StructureBuoyancy.RaftBuoyancys[i].transform.parent = null;
			}
			for (int j = 0; j < base.Constructions.Count; j++)
			{
				base.Constructions[j].transform.parent = null;
			}
			zero /= (float)StructureBuoyancy.RaftBuoyancys.Count;
			transform.position = zero;
			for (int k = 0; k < StructureBuoyancy.RaftBuoyancys.Count; k++)
			{
				StructureBuoyancy.RaftBuoyancys[k].transform.parent = transform;
			}
			for (int l = 0; l < base.Constructions.Count; l++)
			{
				base.Constructions[l].transform.parent = transform;
			}
		}

		public void EnablePhysics()
		{
		}

		public void DisablePhysics()
		{
		}

		public override JObject Save()
		{
			JObject jObject = base.Save();
			JObject jObject2 = JSerializer.Serialize(rigidbody);
			jObject.AddField("Rigidbody", jObject2);
			return jObject;
		}

		public override void Load(JObject data)
		{
			base.Load(data);
			LevelLoader.CurrentLoader.PhysicalLoading.Add(delegate
			{
				this.LoadRigidbody(data);
			});
			LevelLoader.CurrentLoader.DeferredLoading.Add(delegate
			{
				// Rebuilt from child components rather than from save data, then resized.
				StructureBuoyancy.RaftBuoyancys = GetComponentsInChildren<RaftBuoyancy>().ToList();
				StructureBuoyancy.Resize();
			});
		}
	}
}
