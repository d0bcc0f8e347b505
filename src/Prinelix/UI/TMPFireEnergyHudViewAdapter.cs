/*
 * Fire energy HUD built from a panel and a slider. Energy values go straight to the slider's
 * normalized value, and the panel is shown when firing starts and hidden when it stops.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class TMPFireEnergyHudViewAdapter : FireEnergyHudViewAdapterBase
    {
        [SerializeField]
        private GameObjectViewAdapter _panel = default;
        [SerializeField]
        private TMPSliderViewAdapter _fireEnergySlider = default;

        public override IGameObjectViewAdapter Panel => _panel;

        public override void UpdateEnergy(float value)
        {
            _fireEnergySlider.NormalizedValue = value;
        }

        public override void UpdateFiring(bool firing)
        {
            // Acts only when the firing state differs from Visible, so repeated calls with the
            // same state do nothing.
            if (!Visible && firing)
            {
                Show();
            }
            else if (Visible && !firing)
            {
                Hide();
            }
        }
    }
}
