/*
 * Passes only when the referenced snap-to-layer modifier reports a snap; placement and connector
 * are ignored.
 */
using UnityEngine;

namespace Prinelix.Crafting
{
    public class ConnectorCheck_CheckSnapped : ConnectorCheck
    {
        [SerializeField]
        private PlacementModifier_SnapToLayer _placementModifier;

        public override bool Check(Placement placement, Connector connector)
        {
            return _placementModifier.Snapped;
        }
    }
}
