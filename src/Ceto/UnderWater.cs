using UnityEngine;

namespace Ceto {

    /// <summary>
    /// How the water looks from above and below: which sides are drawn, and the light absorbed and
    /// scattered above the surface. Values are kept; nothing is rendered.
    /// </summary>
    public class UnderWater : MonoBehaviour {
        public UNDERWATER_MODE underwaterMode = UNDERWATER_MODE.ABOVE_ONLY;
        public AbsorptionModifier aboveAbsorptionModifier;
        public InscatterModifier aboveInscatterModifier;
    }

}
