/*
 * Drives a buildable piece from ghost preview through placement, damage, removal and saving. While
 * previewing, Placing runs the placement modifiers, then sweeps for connectors along the aim ray
 * and snaps to the first one this piece's connector accepts. Without a snap, the ghost follows the
 * modified placement and the piece's own connector checks decide whether it can be placed. Place
 * then refreshes the connectors the piece covers and its own, and CheckStructure attaches the
 * piece to the snapped piece's structure or to a new one. Health selects which visual level object
 * is shown, and Save and Load key each connector's state by its index in MyConnectors.
 */
using System;
using System.Collections.Generic;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using Smooth.Slinq;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace Prinelix.Crafting
{
    /// <summary>
    /// Holds the logic for where objects are to be placed and the functions needed to load them.
    /// </summary>
    public class Constructing : BaseObject, IConstructable, ISelectable, ICraftable, IBase, IPlaceable
    {
        /// <summary>
        /// Grid measures in world units, where one unit is 3 and half a unit is 1.5.
        /// </summary>
        public const float UNIT_WIDTH = 0.3f;
        public const float ONE_UNIT = 3f;
        public const float ONE_HALF_UNIT = 1.5f;
        public const float CONNECTOR_PANEL_DIAMTER = 0.6f;
        public const float CONNECTOR_FOUNDATION_DIAMETER = 1.2f;
        /// <summary>
        /// CheckPlacement ignores snapped moves shorter than this, so small aim changes keep the
        /// previous pose.
        /// </summary>
        public const float SNAPPING_THRESHOLD = 0.2f;
        /// <summary>
        /// Radius of the sphere that Placing sweeps along the aim ray to find connectors.
        /// </summary>
        public const float SPHERECAST_RADIUS = 0.3f;

        [PREFAB_PROCESSOR_GetComponent]
        [HideInInspector, SerializeField]
        private Selecting _selecting;
        public Selecting Selecting { get { return _selecting; } }

        public int CreatorId { get; set; }

        [Header("CRAFTING")]
        [SerializeField]
        private GhostCollider.ColliderType _colliderType;
        public GhostCollider.ColliderType ColliderType { get { return _colliderType; } }

        [SerializeField]
        private bool _craftImmediate;
        public bool CraftImmediate { get { return _craftImmediate; } }

        [SerializeField]
        private GameObject _structurePrefab;
        protected GameObject StructurePrefab { get { return _structurePrefab; } }

        [MinValue(0.7f)]
        [SerializeField]
        private float _placingDistance = 4f;

        /// <summary>
        /// Placing sets this to the connector the ghost snapped to, or null; CheckStructure reads
        /// it to choose the structure to join.
        /// </summary>
        private Connector _snappedConnector;
        public Connector SnappedConnector { get { return _snappedConnector; } set { _snappedConnector = value; } }
        /// <summary>
        /// Counts wall connectors that can be set and are currently occupied, so a piece with four
        /// such connectors, two of them covered, returns 2.
        /// </summary>
        public int Walls
        {
            get
            {
                return _myConnectors.Slinq().Where(c => c.Type == ConnectorType.WALL && c.CanSet && !c.IsValid).Count();
            }
        }
        
        [SerializeField]
        private bool _canPlace;
        public bool CanPlace { get { return _canPlace; } set { _canPlace = value; } }
        
        [SerializeField]
        private RotationMode _rotationMode;
        
        [SerializeField]
        private int _rotationAngle = 90;
        
        /// <summary>
        /// Defaults to 4.5 units (3 + 1.5) and is passed to the proximity check.
        /// </summary>
        private float _proximityDistance = ONE_UNIT + ONE_HALF_UNIT;
        public float PlacingDistance { get { return _placingDistance; } }
        protected float ProximityDistance { get { return _proximityDistance; } set { _proximityDistance = value; } }
        
        [SerializeField]
        private GameObject _ghostObject;
        
        [HideInInspector, SerializeField]
        private Mesh _ghostMesh;
        public Mesh GhostMesh { get { return _ghostMesh; } }
        
        [HideInInspector, SerializeField]
        private Renderer _ghostRenderer;
        public Renderer GhostRenderer { get { return _ghostRenderer; } }
        
        /// <summary>
        /// The last snapped pose kept by CheckPlacement to damp small moves between calls.
        /// </summary>
        Placement _previousPlacement = new Placement();
        Construction_STRUCTURE _structure;
        /// <summary>
        /// Assigning a structure clears CanParent, and assigning null sets it again.
        /// </summary>
        public Construction_STRUCTURE Structure { get { return _structure; } set { _structure = value; CanParent = _structure == null; } }

        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private Connector _myConnector;
        protected Connector MyConnector { get { return _myConnector; } }
        
        /// <summary>
        /// Order matters, because Save and Load match each connector's data by its index in this
        /// array.
        /// </summary>
        [HideInInspector, SerializeField]
        private Connector[] _myConnectors;
        public Connector[] MyConnectors { get { return _myConnectors; } }

        [FormerlySerializedAs("_onCrafted"), HideInInspector]
        [SerializeField]
        private UnityEngine.Events.UnityEvent _crafted;
        public UnityEngine.Events.UnityEvent Crafted { get { return _crafted; } }

        [Header("PROXIMITY CHECKING")]
        [SerializeField]
        private ConstructingProximityCheckMode _proximityChecking;
        private IConstructingProximityCheck _proximityCheck;

        [PREFAB_PROCESSOR_GetComponents]
        [SerializeField]
        private PlacementModifier[] _placementModifiers;

        [SerializeField]
        private LayerMask _connectorLayerMask;
        protected LayerMask ConnectorLayerMask { get { return _connectorLayerMask; } }

        public float MaximumHealthPoints;
        
        [SerializeField]
        private ConstructingLevel[] _constructingLevels;

        [Serializable]
        public class ConstructingLevel
        {
            public GameObject LevelGameObject;
        }

        [SerializeField]
        private Collider[] _constructingLevelColliders;

        [PREFAB_PROCESSOR_GetComponents]
        [SerializeField]
        private Collider[] _colliders;
        protected Collider[] Colliders { get { return _colliders; } }
        
        /// <summary>
        /// None ignores the yaw input entirely; Free applies it, stepped by the rotation angle
        /// while snapped and unstepped otherwise.
        /// </summary>
        enum RotationMode
        {
            None,
            Free
        }

        protected override void Awake()
        {
            base.Awake();

            InitializeProximityCheck();

            CheckHealth();
        }

        /// <summary>
        /// Any mode other than None gets the default check, so a new mode falls back to it too.
        /// </summary>
        private void InitializeProximityCheck()
        {
            if (_proximityChecking == ConstructingProximityCheckMode.None)
            {
                _proximityCheck = new NoConstructingProximityCheck();
            }
            else
            {
                _proximityCheck = new DefaultConstructingProximityCheck();
            }
        }

        /// <summary>
        /// Load fills Pos and Rot from the saved local transform; this class does not apply them to
        /// the transform.
        /// </summary>
        [HideInInspector]
        public Vector3 Pos;

        [HideInInspector]
        public Quaternion Rot;
        
        /// <summary>
        /// Takes the ghost transform, the aim ray and the yaw input, moves the ghost, and returns
        /// whether the piece may be placed. It clears SnappedConnector first, so a snap from an
        /// earlier call never carries over into Place.
        /// </summary>
        public virtual bool Placing(Transform ghost, PrinelixRay ray, float yRotation)
        {
            _snappedConnector = null;

            Placement placement = new Placement();
            placement.Position = ghost.position;
            placement.Rotation = ghost.rotation;

            // Modify placement.
            for (int i = 0; i < _placementModifiers.Length; i++)
            {
                // Each modifier receives the previous modifier's output, so their order in the
                // array matters.
                PlacementModifier modifier = _placementModifiers[i];
                placement = modifier.Modify(placement, ray);
            }

            // Starts from the inspector flag; a snap forces true, and without a snap the connector
            // checks can overwrite it.
            bool isPlaceable = _canPlace;
            bool snapped = false;

            // Sweeps a 0.3-radius sphere along the ray's full length, limited to the connector
            // layer mask.
            IList<Connector> connectors = PrinelixPhysics.GetComponentSphereCastAll<Connector>(ray.BaseRay, SPHERECAST_RADIUS, ray.Length, _connectorLayerMask.value);

            for (int i = 0; i < connectors.Count; i++)
            {
                Connector connector = connectors[i];

                // The first connector accepted wins, and ConnectTo has already moved the placement
                // onto it.
                snapped = _myConnector.ConnectTo(connector, placement);
                if (snapped)
                {
                    // CheckPlacement may return the earlier snap when the new one lies within 0.2
                    // units of it.
                    placement = CheckPlacement(placement);
                    _snappedConnector = connector;
                    isPlaceable = true;
                    break;
                }
            }

            if (snapped)
            {
                // Do our ghost transforms.
                Quaternion rotation = placement.Rotation;
                if (_rotationMode != RotationMode.None)
                {
                    // Yaw snaps to the nearest multiple of the angle; with a step of 90, 100
                    // degrees gives round(1.11) × 90 = 90, added on top of the connector's
                    // rotation.
                    float steppedYRotation = Mathf.Round(yRotation / _rotationAngle) * _rotationAngle;
                    rotation *= Quaternion.Euler(new Vector3(0f, steppedYRotation, 0f));
                }

                ghost.position = placement.Position;
                ghost.rotation = rotation;
            }
            else
            {
                ghost.position = placement.Position;
                ghost.rotation = placement.Rotation;
                
                // Do our rotation stepping.
                if (_rotationMode != RotationMode.None)
                {
                    // Without a snap, the yaw is applied exactly as given.
                    ghost.rotation *= Quaternion.Euler(new Vector3(0f, yRotation, 0f));
                }
            
                // Make sure there are no other checks that would disable the placement of it.
                for (int i = 0; i < _myConnector.Checks.Count; i++)
                {
                    ConnectorCheck check = _myConnector.Checks[i];

                    // Checks receive a null connector here, so any check that needs one, such as
                    // the foundation check, fails. Each result is stored, so if every check passes
                    // the piece is placeable even when CanPlace was false; with no checks,
                    // CanPlace stands.
                    if (!(isPlaceable = check.Check(placement, null)))
                    {
                        break;
                    }
                }
            }

            return isPlaceable;
        }
        
        public virtual void Place()
        {
            // Connectors covered by the piece are collected before the piece joins a structure.
            IList<Connector> connector = GetConnectorsAtPlacement();
            
            DoPlace(connector);
        }
        
        protected virtual IList<Connector> GetConnectorsAtPlacement()
        {
            // The base version finds connectors inside the bounds of this piece's colliders on the
            // connector mask.
            return PrinelixPhysics.GetComponentsInBounds<Connector>(_colliders, _connectorLayerMask);
        }

        protected virtual void DoPlace(IList<Connector> connectors)
        {
            UpdateConnectorsAtPlacement(connectors);

            CheckStructure();
        }
        
        /// <summary>
        /// Both the neighbours' connectors and this piece's own are re-tested, so covered points
        /// turn invalid and uncovered ones valid.
        /// </summary>
        protected virtual void UpdateConnectorsAtPlacement(IList<Connector> connectors)
        {
            // Refresh connectors so players can actually place onto these pieces in the future.
            for (int i = 0; i < connectors.Count; i++)
            {
                var connector = connectors[i];
                connector.Refresh();
            }

            // Refresh our own connectors
            for (int i = 0; i < _myConnectors.Length; i++)
            {
                var connector = _myConnectors[i];
                connector.Refresh();
            }
        }
        
        protected virtual bool CheckPlacementIsSupported(IList<Connector> connectors)
        {
            return true;
        }

        public bool CheckProximity(Transform ghost)
        {
            return _proximityCheck.CheckProximity(this, ghost, _proximityDistance);
        }

        public virtual void CheckStructure()
        {
            // Set our parent structure.
            if (_snappedConnector != null)
            {
                // Joins the structure of the piece that owns the snapped connector.
                Structure = _snappedConnector.Constructing.Structure;
            }
            else
            {
                // Without a snap, the piece starts a new structure at its own pose and layer; with
                // no world instance, the structure's parent is null, leaving it at the scene root.
                GameObject structureGameObject = Instantiate(StructurePrefab);
                structureGameObject.transform.parent = StrandedWorld.Instance?.SaveDynamicContainer;

                Structure = structureGameObject.GetComponent<Construction_STRUCTURE>();
                Structure.transform.position = this.transform.position;
                Structure.transform.rotation = this.transform.rotation;
                Structure.gameObject.layer = this.gameObject.layer;
            }

            // The piece is detached, parented under the structure through TransformParent and
            // Parent, and then given unit local scale.
            this.transform.parent = null;

            TransformParent = Structure.transform;

            Parent();
            
            transform.localScale = Vector3.one;


            // The piece is registered with the structure last, once it sits under that structure.
            Structure.AddConstruction(this);
        }

        /// <summary>
        /// Returns the remembered pose unless the new one is more than 0.2 units away; a shift of
        /// 0.15 keeps the old pose, while 0.25 replaces it.
        /// </summary>
        protected virtual Placement CheckPlacement(Placement placement)
        {
            // This allows the bug snapping to be slightly off to still be placed appropriately.
            if ((_previousPlacement.Position - placement.Position).magnitude > Constructing.SNAPPING_THRESHOLD)
            {
                _previousPlacement.Position = placement.Position;
                _previousPlacement.Rotation = placement.Rotation;
            }

            return _previousPlacement;
        }

        public bool HasMaxHealth()
        {
            // This is an exact float comparison against MaximumHealthPoints.
            return HealthPoints == MaximumHealthPoints;
        }

        public virtual void CheckHealth()
        {
            // Pieces without levels skip this step, so their health is never clamped here.
            if (_constructingLevels == null || _constructingLevels.Length == 0) { return; }

            HealthPoints = Mathf.Min(HealthPoints, MaximumHealthPoints);
            // Maps health to a level; with a maximum of 100, health 100 gives (75 / 100) / 0.33 =
            // 2.27, so level 2; health 60 gives 1.06, so level 1; health 50 gives 0.76, so level
            // 0. Below 25 the value goes negative and is then clamped to 0, and any value above
            // the last index is clamped to it.
            int level = Mathf.FloorToInt((HealthPoints - 25f) / MaximumHealthPoints / 0.33f);
            level = Mathf.Max(0, Mathf.Min(level, _constructingLevels.Length - 1));

            for (int i = 0; i < _constructingLevels.Length; i++)
            {
                ConstructingLevel constructingLevel = _constructingLevels[i];

                bool levelIsActive = i == level;
                // Exactly one level object stays active.
                constructingLevel.LevelGameObject.SetActive(levelIsActive);

                if (levelIsActive)
                {
                    for (int j = 0; j < _constructingLevelColliders.Length; j++)
                    {
                        // Level colliders are triggers, and so do not block, except while the last
                        // level is active.
                        _constructingLevelColliders[j].isTrigger = !(level == _constructingLevels.Length - 1);
                    }
                }
            }
        }

        public override void Damage(float damage, IBase damager)
        {
            base.Damage(damage, damager);
            
            // The visual level is recomputed after every hit.
            CheckHealth();
        }

        public virtual void Dismantle()
        {
            // The object is deactivated at once, before the destroy call.
            transform.CheckForProjectilesInChildren();
            this.gameObject.SetActive(false);
            Prinelix.Utilities.BravaNia.Destroy(this.gameObject);
        }

        public override void Destroy()
        {
            // The order is to dismantle first, then re-test the connectors found at this spot, and
            // only then leave the structure, if the piece has one.
            Dismantle();

            IList<Connector> connectorsAtPlacement = GetConnectorsAtPlacement();
            UpdateConnectorsAtPlacement(connectorsAtPlacement);
          
            Structure?.RemoveConstruction(this);
        }

        public override JObject Save()
        {
            JObject data = base.Save();

            // Only parented pieces record their structure's transform, under the key Parent.
            if (Structure != null)
            {
                JObject parentContainer = new JObject();
                parentContainer.AddField("Transform", Structure.transform.Serialize());

                data.AddField("Parent", parentContainer);
            }

            JObject connectorsData = new JObject();
            for (int i = 0; i < _myConnectors.Length; i++)
            {
                // Each connector is saved on its own; one that throws is logged and left out while
                // the rest are still written.
                try
                {
                    JObject connector = _myConnectors[i].Save();
                    connectorsData.AddField($"[{i}]Connector", connector);
                }
                catch (Exception e)
                {
                    Debug.LogError($"Constructing::Load:: Error saving a connector [{_myConnectors[i].name}]\n" + e);
                }
            }

            data.AddField("Connectors", connectorsData);

            return data;
        }

        public override void Load(JObject data)
        {
            base.Load(data);

            // The visible level is re-derived from the loaded health.
            CheckHealth();

            JObject transformData = data.GetField("Transform");
            Pos = transformData.GetField("localPosition").Deserialize<Vector3>();
            Rot = transformData.GetField("localRotation").Deserialize<Quaternion>();

            JObject connectorsData = data.GetField("Connectors");

            // Entries are matched by index, so adding, removing or reordering connectors on the
            // prefab changes which data each one receives; a missing entry is logged and that
            // connector keeps its current state.
            for (int i = 0; i < _myConnectors.Length; i++)
            {
                try
                {
                    JObject connectorData = connectorsData.GetField($"[{i}]Connector");
                    if (connectorData != null)
                    {
                        _myConnectors[i].Load(connectorData);
                    }
                    else
                    {
                        Debug.LogError($"No saved data for connector [{_myConnectors[i].name}]");
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError($"Error loading a connector [{_myConnectors[i].name}]\n"+e);
                }
            }
        }
    }

}
