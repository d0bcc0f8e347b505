/*
 * Fallback fire energy HUD used by presenters when no view is assigned. Each member logs an error
 * and has no other visible effect, so a missing view shows up in the log rather than as a null
 * reference.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class NullFireEnergyHudViewAdapter : FireEnergyHudViewAdapterBase
    {
        private static NullFireEnergyHudViewAdapter _Instance = new NullFireEnergyHudViewAdapter();

        public static NullFireEnergyHudViewAdapter Instance => _Instance;

        public override IGameObjectViewAdapter Panel
        {
            get
            {
                Debug.LogError("NullFireEnergyHudViewAdapter::Panel:: Not implemented!");
                // Returns the shared null game-object adapter rather than null, so the base Show
                // and Hide can still read and set Active.
                return NullObject<NullGameObjectViewAdapter>.Instance;
            }
        }

        public override void UpdateEnergy(float value)
        {
            Debug.LogError("NullFireEnergyHudViewAdapter::UpdateEnergy:: Not implemented!");
        }

        public override void UpdateFiring(bool firing)
        {
            Debug.LogError("NullFireEnergyHudViewAdapter::UpdateFiring:: Not implemented!");
        }
    }
}
