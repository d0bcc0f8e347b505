/*
 * Subclass of InteractiveParticleHelper that only adds a serialized BaseObject field.
 */
using UnityEngine;

namespace Prinelix
{
    public class DamageParticleHelper : InteractiveParticleHelper
    {
        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private BaseObject _base = default;
    }
}
