/*
 * Camera image effect that looks up its shader by name in Awake, builds a material from it and
 * blits every frame through that material; if the shader is missing it logs an error and disables
 * itself.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.PostEffects
{
    [RequireComponent(typeof(Camera))]
    public class BravaNiaWaterDistortAndDroplets : MonoBehaviour
    {
        private Shader _shader;
        private Material _material;

        #region ––– MonoBehaviours –––

        void Awake()
        {
            _shader = Shader.Find("BravaNia/Post Effects/Water Distort and Droplets");

            if (!_shader)
            {
                Debug.LogError("BravaNia Water Distortion:: Error finding water distortion shader.", this);
                // Disabling the component stops OnRenderImage from being called, so Blit never
                // runs without a material.
                enabled = false;
                return;
            }

            _material = new Material(_shader);
        }

        void OnDestroy()
        {
            BravaNia.DestroyImmediate(_material);
        }

        // Called by the camera to apply the image effect
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            Graphics.Blit(source, destination, _material);
        }

        #endregion
    }
}
