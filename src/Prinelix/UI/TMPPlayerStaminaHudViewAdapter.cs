/*
 * Stamina meter that appears while the player runs. UpdateStamina moves the slider. UpdateRunning
 * shows the meter with a yellow fill and hides it when running stops. OutOfBreath shows it with a
 * red fill.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A class that controls a UGUI gameobject that represents the stamina meter.
    /// </summary>
    public class TMPPlayerStaminaHudViewAdapter : PlayerStaminaHudViewAdapterBase
    {
        #region Fields

        [SerializeField]
        private GameObjectViewAdapter _panel;
        [SerializeField]
        private UImageViewAdapter _fillColor;
        [SerializeField]
        private TMPSliderViewAdapter _staminaSlider;

        #endregion

        #region Properties

        public override IGameObjectViewAdapter Panel => _panel;

        #endregion

        #region Methods

        public override void UpdateStamina(float value)
        {
            _staminaSlider.NormalizedValue = value;
        }

        public override void UpdateRunning(bool running)
        {
            // The fill turns yellow only on this hidden-to-shown branch. While Visible, a later
            // running call leaves the current colour in place.
            if (!Visible && running)
            {
                Show();
                _fillColor.Color = Color.yellow;
            }
            else if (Visible && !running)
            {
                Hide();
            }
        }

        public override void OutOfBreath(bool outOfBreath)
        {
            // A false argument changes nothing; the meter hides only through UpdateRunning(false).
            if (outOfBreath)
            {
                Show();
                _fillColor.Color = new Color(255, 0, 0);
            }
        }

        #endregion
    }
}
