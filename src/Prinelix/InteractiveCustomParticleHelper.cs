/*
 * Spawns the configured particle. When _followTransform is set it is given this transform;
 * otherwise it gets only the current position and a zero vector.
 */
using UnityEngine;
namespace Prinelix
{
    public class InteractiveCustomParticleHelper : MonoBehaviour
    {
        #region Fields
        [SerializeField]
        private GameObject _particle = null;

        [SerializeField]
        private bool _followTransform = false;
        #endregion

        #region Methods
        public virtual void PlayCustomParticle()
        {
            if(_followTransform)
            {
                ParticleManager.CreateParticle(_particle, transform);
            }
            else
            {
                ParticleManager.CreateParticle(_particle, transform.position, Vector3.zero);
            }    
        }
        #endregion
    }
}
