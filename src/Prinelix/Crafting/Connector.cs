/*
 * Marks an attachment point on a building piece and decides whether another piece may snap to it.
 * Refresh looks for pieces overlapping the connector's sphere collider and marks the point valid
 * only when it finds none besides its own piece. ConnectTo rejects invalid targets, mismatched
 * types, pieces above the tier cap and any failing ConnectorCheck, and only then moves the
 * placement onto the target. Save and Load keep the valid flag, the type and collider settings,
 * and for occupied points the reference ids of the occupying pieces, which are resolved only in
 * the loader's deferred pass.
 */
using System.Collections.Generic;
using System.Reflection;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
    [ExecuteInEditMode]
    public class Connector : MonoBehaviour
    {
        [SerializeField]
        private Constructing _constructing;

        [SerializeField]
        private ConnectorType _type;

        [SerializeField]
        private AttributeType _maximumTier;

        [SerializeField]
        private bool _isValid;

        /// <summary>
        /// When false, the IsValid setter ignores writes, so Refresh cannot change the flag and
        /// Constructing.Walls skips this connector; Load still writes the field directly.
        /// </summary>
        [SerializeField]
        private bool _canSet = true;

        private SphereCollider _collider;

        [SerializeField]
        private bool _checkType = true;

        private ConnectorCheck[] _checks;

        /// <summary>
        /// Pieces other than the owner that overlapped the collider at the last Refresh, or that
        /// Load restored from saved reference ids.
        /// </summary>
        private List<Constructing> _constructions = new List<Constructing>();

        public Constructing Constructing { get { return _constructing; } set { _constructing = value; } }
        
        public IList<Constructing> Constructions { get { return _constructions; } }
        
        public ConnectorType Type { get { return _type; } }
        
        public AttributeType MaximumTier { get { return _maximumTier; } }
        
        public bool CanSet { get { return _canSet; } }
        
        public bool IsValid { get { return _isValid; } set { if (_canSet) { _isValid = value; } } }

        /// <summary>
        /// Looked up on first use and cached; returns null when no SphereCollider sits on this
        /// object.
        /// </summary>
        public SphereCollider Collider
        {
            get
            {
                if ( _collider == null) { _collider = GetComponent<SphereCollider>(); }
                
                return _collider;
            }
        }
        
        /// <summary>
        /// Filled once, on first access, with every ConnectorCheck component on this object,
        /// subclasses included; checks added later are not picked up.
        /// </summary>
        public IList<ConnectorCheck> Checks { get { if (_checks == null) { _checks = GetComponents<ConnectorCheck>(); } return _checks; } }
        
        public void Enable(bool enabled)
        {
            Collider.enabled = enabled;
        }

        /// <summary>
        /// Called on the moving piece's own connector with a target connector found in the scene.
        /// The tier test compares this connector's own piece against this connector's cap. The
        /// checks see the placement as it was before it is moved onto the target.
        /// </summary>
        public bool ConnectTo(Connector connector, Placement placement)
        {
            // This connector is not valid so we can't connect to it.
            if (!connector.IsValid) { return false; }

            // Only check for same type.
            if (_checkType && _type != connector.Type) { return false; }

            // None means no tier limit. Otherwise pieces above the maximum tier are refused.
            if (_maximumTier != AttributeType.None && _constructing.CraftingType.AttributeType > _maximumTier)
            {
                return false;
            }

            // Every check must pass; the first failure stops the loop and refuses the snap.
            for (int i = 0; i < Checks.Count; i++)
            {
                bool isSet = Checks[i].Check(placement, connector);

                if (!isSet)
                {
                    return false;
                }
            }

            // A successful snap copies the target's world position and rotation into the
            // placement, which the caller then uses for the ghost.
            placement.Position = connector.transform.position;
            placement.Rotation = connector.transform.rotation;
            return true;
        }
        
        public void Refresh()
        {
            // Clear constructions so they we an update them.
            _constructions.Clear();

            // Searches a sphere at the collider's centre with the collider's radius, limited to
            // the layer of this object's parent, so a parent transform is required.
            var constructions = PrinelixPhysics.GetComponentsInSphere<Constructing>(transform.position + Collider.center, Collider.radius, 1 << transform.parent.gameObject.layer);
            for (int i = 0; i < constructions.Count; i++)
            {
                Constructing construction = constructions[i];
                if (construction != _constructing)
                    _constructions.Add(construction);
            }

            // The point is free only when nothing else overlaps it, for example one overlapping
            // wall makes it invalid; the write has no effect when CanSet is false.
            IsValid = _constructions.Count == 0;
        }
        
        public JObject Save()
        {
            JObject connectorData = new JObject();

            connectorData.AddField("IsValid", IsValid.Serialize());
            connectorData.AddField("Type", Type.Serialize());

            JObject colliderData = Collider.Serialize();
            connectorData.AddField(Collider.GetType().Name, colliderData);

            // Occupants are written only for invalid connectors, matching Load, which stops
            // reading once the flag is true; keys run [0]Construction, [1]Construction and so on.
            if (!_isValid)
            {
                JObject constructionsData = new JObject();
                for (int i = 0; i < _constructions.Count; i++)
                {
                    Constructing construction = _constructions[i];
                    constructionsData.AddField($"[{i}]Construction", construction.ReferenceId.Serialize());
                }
                connectorData.AddField("Constructions", constructionsData);
            }

            return connectorData;
        }

        public void Load(JObject data)
        {
            JObject isValidData = data.GetField("IsValid");
            _isValid = isValidData.GetValue<bool>();

            // The collider's type name is the key, so Save and Load must see the same collider
            // type.
            JObject colliderData = data.GetField(Collider.GetType().Name);
            colliderData.DeserializeInto(Collider);

            if (_isValid)
            {
                return;
            }

            JObject constructionsData = data.GetField("Constructions");
            if (constructionsData != null && !constructionsData.IsNull())
            {
                // The lookup runs later, from the loader's DeferredLoading list, under the owning
                // structure's transform; an id that is not found is logged and skipped rather than
                // added.
                LevelLoader.CurrentLoader.DeferredLoading.Add(() =>
                {
                    foreach (JObject constructionData in constructionsData.Children)
                    {
                        string constructionReferenceId = constructionData.GetValue<string>();
                        Constructing construction = ZoneUtilities.FindObject<Constructing>(Constructing.Structure.transform, constructionReferenceId);
                        if (construction != null)
                        {
                            _constructions.Add(construction);
                        }
                        else
                        {
                            Debug.LogError($"Connector::Load:: Error finding construction by reference [{constructionData}]");
                        }
                    }
                });
            }
        }
    }
}
