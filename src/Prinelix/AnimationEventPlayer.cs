/*
 * Caches the player's Footstep in SetPlayer so that animation events can call PlayFootstepEvent.
 * SetPlayer must run first.
 */
using UnityEngine;

namespace Prinelix
{
    public class AnimationEventPlayer : MonoBehaviour
    {
        private Footstep _footstep;

        public void SetPlayer(IPlayer player)
        {
            _footstep = player.Audio.Footstep;
        }
    
        public void PlayFootstepEvent(float intensity = 1f)
        {
            _footstep.PlayFootstep(intensity);
        }
    }
}
