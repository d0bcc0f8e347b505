/*
 * OnEnable sizes the texture from the camera's pixel size divided by _downsampling, queues the
 * blit and subscribes to the global pre-render callback. That callback ignores other cameras,
 * creates the texture if needed and binds it globally. OnDisable undoes each step.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace Prinelix
{
    /// <summary>
    /// Copies the camera target into a downsampled texture after forward opaque geometry and
    /// exposes it to shaders as Prinelix_Grab_Opaque.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class PrinelixGrabPass : MonoBehaviour
    {
        private Camera _camera;
        private CommandBuffer _commandBuffer;
        private RenderTexture _texture1;

        [SerializeField]
        private int _downsampling = 2;

        #region ––– MonoBehaviours –––

        private void OnEnable()
        {
            _camera = GetComponent<Camera>();

            // Integer division: 1920x1080 with downsampling 2 gives 960x540; the size is fixed
            // here, so a resolution change takes effect only after re-enabling.
            _texture1 = new RenderTexture(_camera.pixelWidth / _downsampling, _camera.pixelHeight / _downsampling, 0, RenderTextureFormat.ARGB32);
            _texture1.anisoLevel = 0;
            _texture1.useMipMap = false;

            _commandBuffer = new CommandBuffer();
            _commandBuffer.name = "Prinelix Grab Pass";
            _commandBuffer.Blit(BuiltinRenderTextureType.CameraTarget, _texture1);
            _camera.AddCommandBuffer(CameraEvent.AfterForwardOpaque, _commandBuffer);

            Camera.onPreRender += Camera_OnPreRender;
        }

        private void OnDisable()
        {
            _camera.RemoveCommandBuffer(CameraEvent.AfterForwardOpaque, _commandBuffer);
            _commandBuffer.Release();
            DestroyImmediate(_texture1);

            Camera.onPreRender -= Camera_OnPreRender;
        }

        void Camera_OnPreRender(Camera camera)
        {
            // Camera.onPreRender fires for every camera, so all others are ignored.
            if (_camera != camera)
            {
                return;
            }

            // IsCreated is false before first use or after the hardware resource is lost; Create
            // allocates it before it is bound.
            if (!_texture1.IsCreated())
            {
                _texture1.Create();
            }

            Shader.SetGlobalTexture("Prinelix_Grab_Opaque", _texture1);
        }


        #endregion
    }
}
