/*
 * Hand torch whose use toggles its light, and putting it away with Hold(false) always switches the
 * light off.
 */
using UnityEngine;

namespace Prinelix.Crafting
{
    public class Interactive_TORCH : InteractiveObject
    {
        [SerializeField]
        private Light _light;

        private bool _on = false;

        public override void Use()
        {
            _on = !_on;

            _light.enabled = _on;
        }

        public override void Hold(bool holding)
        {
            base.Hold(holding);

            if(!holding)
            {
                _on = false;

                _light.enabled = _on;
            }
        }
    }
}
