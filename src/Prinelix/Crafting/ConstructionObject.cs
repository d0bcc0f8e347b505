/*
 * Buildable interactive object that supplies ghost preview data, placement distance and collider
 * type to placement code. Placing runs each placement modifier and the connector's checks against
 * a candidate pose, then writes that pose onto the ghost. Overriding the physics toggles also
 * frees or freezes its rigidbody.
 */
using Prinelix.Utilities;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Prinelix.Crafting
{
    public class ConstructionObject : InteractiveObject, ICraftable, IBase, IPlaceable
    {
        #region public Fields

        public int CreatorId { get; set; }

        [Header("CRAFTING")]
        [SerializeField]
        private GhostCollider.ColliderType _colliderType = default;
        public GhostCollider.ColliderType ColliderType { get { return _colliderType; } }
        [SerializeField]
        private bool _craftImmediate = false;
        public bool CraftImmediate { get { return _craftImmediate; } }

        [SerializeField] GameObject _ghostObject = default;
        [HideInInspector, SerializeField]
        private Mesh _ghostMesh = default;
        [HideInInspector, SerializeField]
        private Renderer _ghostRenderer = default;
        public Mesh GhostMesh { get { return _ghostMesh; } }
        public Renderer GhostRenderer { get { return _ghostRenderer; } }
        [SerializeField] GameObject _ghostColliders = default;
        /// <summary>
        /// Falls back to this object's own GameObject when none is assigned, and caches that
        /// choice.
        /// </summary>
        public GameObject GhostColliders { get { if (!_ghostColliders) { _ghostColliders = this.gameObject; } return _ghostColliders; } }

        [SerializeField] private bool _canPlace;

        [SerializeField, MinValue(0.7f)]
        private float _placingDistance = 4f;
        public float PlacingDistance { get { return _placingDistance; } }
        public bool CanPlace { get { return _canPlace; } set { _canPlace = value; } }
        [PREFAB_PROCESSOR_GetComponentsAttribute]
        [SerializeField]
        private PlacementModifier[] _placementModifiers = default;

        [PREFAB_PROCESSOR_GetComponentAttribute]
        [SerializeField]
        private Connector _myConnector = default;

        [FormerlySerializedAs("_onCrafted"), SerializeField, HideInInspector]
        private UnityEvent _crafted = null;
        public UnityEvent Crafted { get { return _crafted; } }
        #endregion

        #region Methods
        /// <summary>
        /// Modifiers run in array order, and each one receives the previous modifier's result. The
        /// checks stop at the first failure, and with no connector the pose is always accepted. The
        /// ghost is moved to the modified pose even when placement is refused.
        /// </summary>
        public bool Placing(Transform ghost, PrinelixRay ray, float yRotation)
        {
            Placement placement = new Placement();
            placement.Position = ghost.position;
            placement.Rotation = ghost.rotation;

            for (int i = 0; i < _placementModifiers.Length; i++)
            {
                PlacementModifier modifier = _placementModifiers[i];
                placement = modifier.Modify(placement, ray);
            }

            bool canPlace = true;
            if (_myConnector != null)
            {
                for (int i = 0; i < _myConnector.Checks.Count; i++)
                {
                    var check = _myConnector.Checks[i];
                    canPlace = check.Check(placement, null);
                    if (!canPlace)
                    {
                        break;
                    }
                }
            }

            ghost.position = placement.Position;
            ghost.rotation = placement.Rotation;

            return canPlace;
        }

        /// <summary>
        /// Does nothing here; subclasses override it to add their own placement behaviour.
        /// </summary>
        public virtual void Place()
        {

        }

        /// <summary>
        /// The base class never reports proximity.
        /// </summary>
        public virtual bool CheckProximity(Transform ghost)
        {
            return false;
        }

        public override void EnablePhysics()
        {
            base.EnablePhysics();
            if (rigidbody)
            {
                // Enabling physics lifts every constraint so the body can move freely.
                rigidbody.constraints = RigidbodyConstraints.None;
            }
        }

        public override void DisablePhysics()
        {
            base.DisablePhysics();
            if (rigidbody)
            {
                // Disabling physics freezes all position and rotation axes.
                rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            }
        }

        public void SetRigidBodyMass(float mass)
        {
            // The call is silently ignored when there is no rigidbody.
            if (rigidbody)
            {
                rigidbody.mass = mass;
            }
        }

        public float GetRigidBodyMass()
        {
            // Reports 0 when the object has no rigidbody.
            return rigidbody ? rigidbody.mass : 0f;
        }
        #endregion
    }
}
