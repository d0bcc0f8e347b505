/*
 * Passes when terrain lies within 2.5 units straight below the placement position.
 */
using UnityEngine;

namespace Prinelix.Crafting
{
    public class ConnectorCheck_Height : ConnectorCheck
    {
        public override bool Check(Placement placement, Connector connector)
        {
            return Physics.Raycast(new Ray(placement.Position, Vector3.down), 2.5f, 1 << Layers.TERRAIN);
        }
    }
}
