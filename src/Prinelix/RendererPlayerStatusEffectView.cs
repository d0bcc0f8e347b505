using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Shows a status effect's strength on renderers through a float property of their materials.
    /// </summary>
    public class RendererPlayerStatusEffectView : MonoBehaviour
    {
        [SerializeField]
        private Renderer[] _renderers;

        /// <summary>
        /// The material property that takes the effect's strength.
        /// </summary>
        [SerializeField]
        private string _propertyName;

        /// <summary>
        /// Each renderer's own material instance gets the value, so other objects sharing the
        /// material are left as they were.
        /// </summary>
        public void DoEffect(float value)
        {
            for (int i = 0; i < _renderers.Length; i++)
            {
                _renderers[i].material.SetFloat(_propertyName, value);
            }
        }
    }
}
