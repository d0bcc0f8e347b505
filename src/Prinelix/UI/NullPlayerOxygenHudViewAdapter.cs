/*
 * Oxygen HUD adapter that draws nothing, with one shared instance reached through Instance.
 * UpdateOxygen and UpdateUnderwater each only log an error. Panel also logs an error, yet it
 * returns the shared NullObject game-object adapter. That gives the inherited Show and Hide, which
 * read and set Panel.Active, an object to work on.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A class representing a null adapter for the HUD.PlayerOxygenHudViewAdapter.
    /// </summary>
    public class NullPlayerOxygenHudViewAdapter : PlayerOxygenHudViewAdapterBase
    {
        public NullPlayerOxygenHudViewAdapter() { }

        private static NullPlayerOxygenHudViewAdapter _Instance = new NullPlayerOxygenHudViewAdapter();

        public static NullPlayerOxygenHudViewAdapter Instance => _Instance;

        public override IGameObjectViewAdapter Panel
        {
            get
            {
                Debug.LogError("NullPlayerOxygenHudViewAdapter::Panel:: Not implemented!");
                return NullObject<NullGameObjectViewAdapter>.Instance;
            }
        }

        public override void UpdateOxygen(float value)
        {
            Debug.LogError("NullPlayerOxygenHudViewAdapter::UpdateOxygen:: Not implemented!");
        }

        public override void UpdateUnderwater(bool underwater)
        {
            Debug.LogError("NullPlayerOxygenHudViewAdapter::UpdateUnderwater:: Not implemented!");
        }
    }
}
