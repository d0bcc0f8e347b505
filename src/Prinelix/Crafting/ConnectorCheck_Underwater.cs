/*
 * Unless underwater placement is allowed, requires the placement to sit above the ocean's wave
 * height at its x and z; otherwise it defers to the base check, which passes.
 */
using UnityEngine;

namespace Prinelix.Crafting
{
    public class ConnectorCheck_Underwater : ConnectorCheck
    {
        [SerializeField]
        private bool AllowedUnderwater;

        public override bool Check(Placement placement, Connector connector)
        {
            if (!AllowedUnderwater)
            {
                float waterHeight = Ceto.Ocean.Instance.QueryWaves(placement.Position.x, placement.Position.z);
                return placement.Position.y > waterHeight;
            }

            return base.Check(placement, connector);
        }
    }
}
