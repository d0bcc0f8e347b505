/*
 * Matches a player effect when its Name equals the serialized _effectName exactly.
 */
using UnityEngine;

namespace Prinelix
{
    public class ArmEffect : ArmEffectBase
    {
        [SerializeField]
        string _effectName;

        protected override bool CheckPlayerEffect(PlayerEffect effect)
        {
            return effect.Name == _effectName;
        }
    }
}
