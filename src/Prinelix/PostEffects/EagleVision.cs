/*
 * Camera image effect toggled by the H key: while off, frames are copied unchanged, and while on,
 * they are blitted through the serialized material.
 */
using UnityEngine;
using Prinelix.Utilities;

namespace Prinelix.PostEffects
{
    [RequireComponent(typeof(Camera))]
    public class EagleVision : MonoBehaviour
    {
        [SerializeField]
        private Material _material;

        /// <summary>
        /// Starts false, so the effect stays off until H is first pressed.
        /// </summary>
        private bool _eagle;

        #region ––– MonoBehaviours –––

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.H))
            {
                _eagle = !_eagle;
            }
        }

        // Postprocess the image
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            if (!_eagle)
            {
                Graphics.Blit(source, destination);
                return;
            }

            Graphics.Blit(source, destination, _material);
        }

        #endregion
    }
}
