/*
 * Stamina HUD adapter that draws nothing, with one shared instance reached through Instance.
 * UpdateStamina, UpdateRunning and OutOfBreath each only log an error. Panel logs an error too,
 * but it returns the shared NullObject game-object adapter. The inherited Show and Hide read
 * Panel.Active and call their base only when that flag changes, and they still get an object here.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A class representing a null adapter for the HUD.PlayerStaminaHudViewAdapterBase.
    /// </summary>
    public class NullPlayerStaminaHudViewAdapter : PlayerStaminaHudViewAdapterBase
    {
        public NullPlayerStaminaHudViewAdapter() { }

        private static NullPlayerStaminaHudViewAdapter _Instance = new NullPlayerStaminaHudViewAdapter();

        public static NullPlayerStaminaHudViewAdapter Instance => _Instance;

        public override IGameObjectViewAdapter Panel
        {
            get
            {
                Debug.LogError("NullPlayerStaminaHudViewAdapter::Panel:: Not implemented!");
                return NullObject<NullGameObjectViewAdapter>.Instance;
            }
        }

        public override void UpdateStamina(float value)
        {
            Debug.LogError("NullPlayerStaminaHudViewAdapter::UpdateStamina:: Not implemented!");
        }

        public override void UpdateRunning(bool running)
        {
            Debug.LogError("NullPlayerStaminaHudViewAdapter::UpdateRunning:: Not implemented!");
        }

        public override void OutOfBreath(bool outOfBreath)
        {
            Debug.LogError("NullPlayerStaminaHudViewAdapter::OutOfBreath:: Not implemented!");
        }
    }
}
