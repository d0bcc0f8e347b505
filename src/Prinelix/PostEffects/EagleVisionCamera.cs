using UnityEngine;
using UnityEngine.Rendering;
using Prinelix.Utilities;

namespace Prinelix.PostEffects
{
    public class EagleVisionCamera : MonoBehaviour
    {
        [SerializeField]
        private Shader _shader;

        [SerializeField]
        private RenderTexture _rt;

        /// <summary>
        /// Copies the main camera's settings, then limits it to one layer drawn with a replacement
        /// shader into a half-size texture published as Prinelix_EagleVision.
        /// </summary>
        void Awake()
        {
            // The size is fixed at Awake: a 1920x1080 screen gives 960x540.
            _rt = new RenderTexture(Screen.width / 2, Screen.height / 2, 0, RenderTextureFormat.Default);

            var cam = GetComponent<Camera>();
            cam.CopyFrom(Camera.main);
            cam.cullingMask = 1 << Layers.INTERACTIVE_OBJECTS;
            cam.depthTextureMode = DepthTextureMode.None;
            cam.renderingPath = RenderingPath.VertexLit;
            // An empty tag makes the replacement apply to every rendered object.
            cam.SetReplacementShader(_shader, string.Empty);
            cam.targetTexture = _rt;
            Shader.SetGlobalTexture("Prinelix_EagleVision", cam.targetTexture);
        }

        void OnDestroy()
        {
            BravaNia.Destroy(_rt);
        }
    }
}
