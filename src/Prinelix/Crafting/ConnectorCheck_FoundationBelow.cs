/*
 * Requires a foundation under floor connectors, tested as a 0.6-radius sphere 3 units below the
 * target connector on the constructions layer. Other connector types pass, and a missing connector
 * fails.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
    public class ConnectorCheck_FoundationBelow : ConnectorCheck
    {
        public override bool Check(Placement placement, Connector connector)
        {
            // Check foundation underneath
            if (!connector) { return false; }
            if (connector.Type == ConnectorType.FLOOR)
            {
                return PrinelixPhysics.CheckComponentInSphere<Construction_FOUNDATION>(connector.transform.position + (Vector3.down * 3f), 0.6f, 1 << Layers.CONSTRUCTIONS);
            }

            return true;
        }
    }
}
