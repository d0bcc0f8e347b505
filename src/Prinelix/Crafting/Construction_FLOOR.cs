/*
 * Places floor pieces, a foundation subtype that collects foundation and panel connectors inside
 * its colliders and accepts a spot only when walls hold it up. A floor is supported directly by a
 * connected foundation or floor with more than one wall. Otherwise it needs an adjacent floor that
 * sits over such a foundation.
 */
using Prinelix.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Crafting
{
    public class Construction_FLOOR : Construction_FOUNDATION
    {        
        #region MonoBehaviour Callbacks

        protected override void Awake()
        {
            base.Awake();
            // The foundation's Awake adds 0.3, so subtracting it here leaves floors at
            // Constructing's own proximity distance.
            ProximityDistance -= 0.3f;
        }

        #endregion

        #region Construction

        protected override IList<Connector> GetConnectorsAtPlacement()
        {
            // The mask sets one bit per layer, so connectors on either the foundation layer or the
            // panel connector layer count.
            return PrinelixPhysics.GetComponentsInBounds<Connector>(Colliders, (1 << Layers.CONNECTOR_FOUNDATION) | (1 << Layers.CONNECTOR_PANEL));
        }

        protected override bool CheckPlacementIsSupported(IList<Connector> connectors)
        {
            // Together the two checks accept any connected foundation, floors included, with more
            // than one wall.
            foreach (var c in connectors)
            {
                Construction_FOUNDATION foundation = c.Constructing as Construction_FOUNDATION;
                if (foundation != null && foundation.Walls > 1 && foundation as Construction_FLOOR)
                {
                    return true;
                }

                if (foundation != null && foundation.Walls > 1 && !(foundation as Construction_FLOOR))
                {
                    return true;
                }
            }

            return CheckSupportingNeighbors();
        }

        private bool CheckSupportingNeighbors()
        {
            // For each own FLOOR connector, floors within 0.3 units are probed with a 3-unit
            // downward ray from their geometry centre, looking for a foundation with more than one
            // wall.
            foreach (var c in MyConnectors)
            {
                if (c.Type == ConnectorType.FLOOR)
                {
                    var floors = PrinelixPhysics.GetComponentsInSphere<Construction_FLOOR>(c.transform.position, 0.3f, 1 << Layers.CONSTRUCTIONS);
                    foreach (var f in floors)
                    {
                        var found = PrinelixPhysics.GetComponentRaycastAll<Construction_FOUNDATION>(new Ray(f.GeometryCenter.position, Vector3.down), 3.0f, 1 << Layers.CONSTRUCTIONS);
                        if (found != null && found.Walls > 1)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public override void Damage(float damage, IBase damager)
        {
            base.Damage(damage, damager);
        }

        #endregion
    }
}
