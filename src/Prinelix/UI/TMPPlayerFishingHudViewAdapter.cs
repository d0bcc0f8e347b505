/*
 * Fishing HUD built from a panel and a reel slider. Reel values set the slider's normalized value,
 * and UpdateReelShow shows or hides the panel.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class TMPPlayerFishingHudViewAdapter : PlayerFishingHudViewAdapterBase
    {
        [SerializeField]
        private GameObjectViewAdapter _panel = default;
        [SerializeField]
        private TMPSliderViewAdapter _reelSlider = default;

        public override IGameObjectViewAdapter Panel => _panel;

        public override void UpdateReel(float value)
        {
            _reelSlider.NormalizedValue = value;
        }

        public override void UpdateReelShow(bool show)
        {
            // Acts only when the request differs from Visible; for example, show=true while
            // already visible is ignored.
            if (!Visible && show)
            {
                Show();
            }
            else if (Visible && !show)
            {
                Hide();
            }
        }
    }
}
