/*
 * A food item that also serves as a craftable, placeable object, exposing its inspector-set ghost
 * settings, placing distance and crafted event through the crafting interfaces.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Prinelix.Crafting
{
	public class ConstructionObject_WATERBOTTLE : InteractiveObject_FOOD, ICraftable, IBase, IPlaceable
	{
		[SerializeField]
		private GhostCollider.ColliderType _colliderType;

		[SerializeField]
		private bool _craftImmediate;

		[SerializeField]
		private GameObject _ghostObject;

		private Mesh _ghostMesh;

		private Renderer _ghostRenderer;

		[SerializeField]
		private bool _canPlace;

		/// <summary>
		/// FormerlySerializedAs keeps values that were saved under the old field name _onCrafted.
		/// </summary>
		[FormerlySerializedAs("_onCrafted")]
		[SerializeField]
		[HideInInspector]
		private UnityEvent _crafted;

		[SerializeField]
		private float _placingDistance = 4f;

        public int CreatorId { get; set; }

        public GhostCollider.ColliderType ColliderType => _colliderType;

		public bool CraftImmediate => _craftImmediate;

		public Mesh GhostMesh => _ghostMesh;

		public Renderer GhostRenderer => _ghostRenderer;

		public float PlacingDistance => _placingDistance;

		public bool CanPlace
		{
			get
			{
				return _canPlace;
			}
			set
			{
				_canPlace = value;
			}
		}

		public UnityEvent Crafted => _crafted;

		protected override void Awake()
		{
			base.Awake();
			// Requires _ghostObject to carry a Renderer and a MeshFilter; the renderer and shared
			// mesh are cached once here for the ghost preview.
			_ghostRenderer = _ghostObject.GetComponent<Renderer>();
			_ghostMesh = _ghostObject.GetComponent<MeshFilter>().sharedMesh;
		}

		public bool CheckProximity(Transform ghost)
		{
			return false;
		}

		public void Place()
		{
		}

		public bool Placing(Transform ghost, PrinelixRay ray, float yRotation)
		{
			return true;
		}
	}
}
