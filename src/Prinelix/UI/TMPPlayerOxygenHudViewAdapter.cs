/*
 * Oxygen meter that appears while the player is underwater. UpdateOxygen moves the slider.
 * UpdateUnderwater shows or hides the panel through the base Show and Hide, which switch
 * Panel.Active.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A class that controls a UGUI gameobject that represents the oxygen meter.
    /// </summary>
    public class TMPPlayerOxygenHudViewAdapter : PlayerOxygenHudViewAdapterBase
    {
        #region Fields

        [SerializeField]
        private GameObjectViewAdapter _panel;
        [SerializeField]
        private TMPSliderViewAdapter _oxygenSlider;

        #endregion

        #region Properties

        public override IGameObjectViewAdapter Panel => _panel;

        #endregion

        #region Methods

        public override void UpdateOxygen(float value)
        {
            _oxygenSlider.NormalizedValue = value;
        }

        public override void UpdateUnderwater(bool underwater)
        {
            // Acts only when the flag differs from Visible, so repeated calls with the same flag
            // change nothing.
            if (!Visible && underwater)
            {
                Show();
            }
            else if (Visible && !underwater)
            {
                Hide();
            }
        }

        #endregion
    }
}
