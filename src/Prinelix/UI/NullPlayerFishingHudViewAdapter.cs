/*
 * Fishing HUD adapter that draws nothing. One shared instance is reached through Instance, and
 * every member logs an error each time it is used. Panel also logs an error, but it still returns
 * the shared NullObject game-object adapter instead of null.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Prinelix.UI
{
    public class NullPlayerFishingHudViewAdapter : PlayerFishingHudViewAdapterBase
    {
        public NullPlayerFishingHudViewAdapter() { }

        /// <summary>
        /// Created together with the class, so Instance is set before any caller reads it.
        /// </summary>
        private static NullPlayerFishingHudViewAdapter _Instance = new NullPlayerFishingHudViewAdapter();

        public static NullPlayerFishingHudViewAdapter Instance => _Instance;

        public override IGameObjectViewAdapter Panel
        {
            get
            {
                Debug.LogError("NullPlayerFishingHudViewAdapter::Panel:: Not implemented!");
                return NullObject<NullGameObjectViewAdapter>.Instance;
            }
        }

        public override void UpdateReel(float value)
        {
            Debug.LogError("NullPlayerFishingHudViewAdapter::UpdateReel:: Not implemented!");
        }

        public override void UpdateReelShow(bool show)
        {
            Debug.LogError("NullPlayerFishingHudViewAdapter::UpdateReelShow:: Not implemented!");
        }
    }
}
