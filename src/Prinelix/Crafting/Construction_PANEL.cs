/*
 * Places wall panels that must rest on a foundation, either directly or through the piece their
 * connectors are snapped to. After placement it adds a cap at each open end, unless it sits on a
 * half wall. It records which caps it made so that Load can rebuild them without probing physics.
 * Door connectors are left out of the refresh that follows placement.
 */
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using System.Collections.Generic;
using UnityEngine;
using static GhostCollider;

namespace Prinelix.Crafting
{
    public class Construction_PANEL : Constructing, IHaveAttribute
    {
        #region Variables

        [SerializeField]
        GameObject _cap;

        [SerializeField]
        Transform _leftCapPosition;

        [SerializeField]
        Transform _rightCapPosition;

        bool _hasLeftCap;

        bool _hasRightCap;

        [Header("ATTRIBUTE")]
        [SerializeField]
        IconType _type = IconType.Construction;

        #endregion

        #region Attribute

        IconType IHaveAttribute.Type
        {
            get { return _type; }
        }

        float IHaveAttribute.GetValue()
        {
            return HealthPoints / MaximumHealthPoints;
        }

        #endregion

        #region Construction

        protected override IList<Connector> GetConnectorsAtPlacement()
        {
            // The layer mask field is cast to int so it can serve as the physics layer mask.
            return PrinelixPhysics.GetComponentsInBounds<Connector>(Colliders, (int)ConnectorLayerMask);
        }

        protected override void DoPlace(IList<Connector> connectors)
        {
            base.DoPlace(connectors);
            CheckForCaps();
        }

        protected override void UpdateConnectorsAtPlacement(IList<Connector> connectors)
        {
            // This panel's own DOOR-type connectors are never refreshed, whether they appear in
            // the found list or in MyConnectors.
            for (int i = 0;i < connectors.Count;i++)
            {
                Connector c = connectors[i];
                if (c.Constructing == this && c.Type == ConnectorType.DOOR)
                {
                    continue;
                }

                c.Refresh();
            }

            for (int i = 0;i < MyConnectors.Length;i++)
            {
                Connector c = MyConnectors[i];
                if (c.Type == ConnectorType.DOOR)
                {
                    continue;
                }

                c.Refresh();
            }
        }

        protected override bool CheckPlacementIsSupported(IList<Connector> connectors)
        {
            // The first pass accepts a direct foundation connection. The second accepts a piece
            // whose own snapped connector belongs to a foundation.
            foreach (var c in connectors)
            {
                if (c.Constructing is Construction_FOUNDATION)
                {
                    return true;
                }
            }

            foreach (var c in connectors)
            {
                if (c.Constructing.SnappedConnector && c.Constructing.SnappedConnector.Constructing is Construction_FOUNDATION)
                {
                    return true;
                }
            }

            return false;
        }

        void CheckForCaps()
        {
            // No caps are added when the piece this panel snapped to is a half wall.
            if (SnappedConnector.Constructing.ColliderType == ColliderType.WALL_HALF)
            {
                return;
            }

            // Check for left cap
            if (!Physics.CheckSphere(_leftCapPosition.position - new Vector3(0, 0.14f, 0), 0.14f, 1 << Layers.CONSTRUCTIONS))
            {
                // The 0.14 sphere is centred 0.14 below the cap point, so it reaches up to that
                // point. Any construction inside means the end is covered and gets no cap.
                CreateCap(_leftCapPosition.position);
                _hasLeftCap = true;
            }

            // Check for right cap
            if (!Physics.CheckSphere(_rightCapPosition.position - new Vector3(0, 0.14f, 0), 0.14f, 1 << Layers.CONSTRUCTIONS))
            {
                CreateCap(_rightCapPosition.position);
                _hasRightCap = true;
            }
        }

        void CreateCap(Vector3 position)
        {
            GameObject go = Instantiate(_cap, position, Quaternion.identity);
            // Parenting with identity local rotation makes the cap follow the panel's orientation
            // rather than the world axes.
            go.transform.parent = transform;
            go.transform.localRotation = Quaternion.identity;
        }

        #region ISaveable

        public override JObject Save()
        {
            var data = base.Save();
            // Only the flags are saved; the caps are recreated from them.
            data.AddField("HasLeftCap", JSerializer.Serialize(_hasLeftCap));
            data.AddField("HasRightCap", JSerializer.Serialize(_hasRightCap));
            return data;
        }

        public override void Load(JObject data)
        {
            base.Load(data);

            var hlcData = data.GetField("HasLeftCap");
            _hasLeftCap = hlcData.GetValue<bool>();

            var hrcData = data.GetField("HasRightCap");
            _hasRightCap = hrcData.GetValue<bool>();

            // Caps come from the saved flags rather than from a new sphere check.
            if (_hasLeftCap)
            {
                CreateCap(_leftCapPosition.position);
            }
            if (_hasRightCap)
            {
                CreateCap(_rightCapPosition.position);
            }
        }

        #endregion

        #endregion
    }
}
