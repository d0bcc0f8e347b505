/*
 * Lets a player drop or raise an anchor on a raft structure. Dropping needs the terrain under the
 * anchor to lie below the ocean level and no lower than -100. It then places the deployed anchor
 * on ground found by a downward raycast, shows its rope, hides the packed model and pins the raft:
 * X and Z position frozen, wind off and damping set to 0.7. Retrieving undoes each of these steps,
 * and the deployed state is saved and applied again after loading.
 */
using Ceto;
using UnityEngine;
using UnityEngine.Events;
using Sirenix.OdinInspector;
using Prinelix.Serialization.Json;
using Prinelix.UI;

namespace Prinelix.Crafting
{
	public class Constructing_ANCHOR : Constructing, IInteractable, IBase
	{
		[SerializeField] 
		private Transform _packedAnchorTransform;
		
		[SerializeField] 
		private GameObject _deployedAnchorGameObject;

		[SerializeField] 
		private Transform _deployedAnchorTransform;
		
		[SerializeField] 
		private VerletLine _deployedAnchorRope;

		[HideInInspector] 
		public UnityEvent OnDeploy;
		[HideInInspector]
		public UnityEvent OnRetrieve;


		public bool CanInteract { get; set; } = true;


		public string GetInteractionDescription(int playerId, IBase obj)
		{
			return _deployed ? "ITEM_INTERACTION_DESCRIPTION_RETRIEVE" : "ITEM_INTERACTION_DESCRIPTION_DROP";
		}


		/// <summary>
		/// Cast from Structure on first use and cached; it is null when the structure is not a
		/// raft.
		/// </summary>
		protected Construction_STRUCTURE_RAFT RaftStructure
		{
			get
			{
				if(_raftStructure == null)
				{
					_raftStructure = Structure as Construction_STRUCTURE_RAFT;
				}

				return _raftStructure;
			}
		}

		private Construction_STRUCTURE_RAFT _raftStructure = default;

		private bool _deployed = false;

		
		public bool Interact(IPlayer player)
		{
			if(!_deployed)
			{
				if(!CanDeploy())
				{
					// A failed drop notifies only the interacting player, at low priority for 4
					// seconds, and reports the interaction as not handled.
					LocalizedNotification notification = new LocalizedNotification(new Notification());
					notification.Priority = NotificationPriority.Low;
					notification.Duration = 4f;
					notification.MessageText.SetTerm("ANCHOR_NTF_CANT_DROP_HERE_DESC");
					notification.PlayerId = player.Id;
					notification.Raise();
					return false;
				}

				Deploy();
				return true;
			}
			else if(_deployed)
			{
				Retrieve();
				return true;
			}

			return false;
		}

		public bool InteractWithObject(IPlayer player, IBase obj)
		{
			return Interact(player);
		}

		private void Deploy()
		{
			Placement placement = GetAnchorPlacement(transform.position);

			_deployedAnchorGameObject.SetActive(true);

			// Raised 0.9 above the ground point.
			_deployedAnchorTransform.position = placement.Position + new Vector3(0, 0.9f, 0);
			_deployedAnchorTransform.rotation = placement.Rotation;
			// Moved out from under its own GameObject to this object's grandparent; Retrieve puts
			// it back.
			_deployedAnchorTransform.parent = transform.parent.parent;

			_deployedAnchorRope.gameObject.SetActive(true);

			_packedAnchorTransform.gameObject.SetActive(false);

			RaftStructure.StructureBuoyancy.Rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			RaftStructure.StructureBuoyancy.EnableWind(false);
			RaftStructure.StructureBuoyancy.SetDampening(0.7f);

			_deployed = true;

			OnDeploy?.Invoke();
		}

		public void Retrieve()
		{
			_deployedAnchorGameObject.SetActive(false);

			// Parented back and zeroed so the next Deploy starts from the same local placement.
			_deployedAnchorTransform.parent = _deployedAnchorGameObject.transform;
			_deployedAnchorTransform.localPosition = Vector3.zero;

			_deployedAnchorRope.gameObject.SetActive(false);

			_packedAnchorTransform.gameObject.SetActive(true);

			// Releases the raft: no constraints, wind back on and default damping.
			RaftStructure.StructureBuoyancy.Rigidbody.constraints = RigidbodyConstraints.None;
			RaftStructure.StructureBuoyancy.EnableWind(true);
			RaftStructure.StructureBuoyancy.ResetDampening();

			_deployed = false;

			OnRetrieve?.Invoke();
		}

		private bool CanDeploy()
		{
			// Without a world instance there is no height to test, so dropping is allowed.
			if(StrandedWorld.Instance == null)
			{
				return true;
			}

			float height = StrandedWorld.Instance.GetHeight(transform.position);

			// Worked example with the ocean level at 0: a height of -30 passes, 5 is above the
			// water and -150 is too deep.
			if(height < Ceto.Ocean.Instance.level
				&& height >= -100)
			{
				return true;
			}

			return false;
		}

		private Placement GetAnchorPlacement(Vector3 position)
		{
			// Casts 100 units down against the terrain and terrain-object layers; on a hit, the
			// rotation turns the anchor's up axis to the surface normal.
			if(Physics.Raycast(transform.position, Vector3.down, out RaycastHit hitInfo, 100, 1 << Layers.TERRAIN | 1 << Layers.TERRAIN_OBJECTS))
			{
				return new Placement()
				{
					Position = hitInfo.point,
					Rotation = Quaternion.LookRotation(Vector3.forward, hitInfo.normal)
				};
			}
			else
			{
				// With no ground in range, the anchor is placed 15 units below and kept upright.
				return new Placement()
				{
					Position = transform.position - Vector3.up * 15,
					Rotation = Quaternion.LookRotation(Vector3.forward, Vector3.up)
				};
			}
		}

		public override JObject Save()
		{
			JObject data = base.Save();
			data.AddField("Deployed", _deployed);
			return data;
		}

		public override void Load(JObject data)
		{
			base.Load(data);

			bool deployed = data.GetField("Deployed").GetValue<bool>();
			if(deployed)
			{
				// Deploy runs later from the loader's deferred list, not inside Load; a saved
				// retrieved anchor needs nothing because that is the starting state.
				LevelLoader.CurrentLoader.DeferredLoading.Add(() => Deploy());
			}
		}
	}
}
