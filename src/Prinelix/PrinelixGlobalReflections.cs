/*
 * Attaches a command buffer to the assigned camera that, before the reflections stage, draws the
 * shared fullscreen quad with a material from the global reflections shader into the built-in
 * reflections target. The buffer and material are created on each enable and released on disable.
 */
using Prinelix.Utilities;
using UnityEngine;
using UnityEngine.Rendering;
using SimplePostEffects = Prinelix.PostEffects;

namespace Prinelix
{
    public class PrinelixGlobalReflections : MonoBehaviour
    {
        [SerializeField]
        private Camera _camera;

        private CommandBuffer _commandBuffer;
        private Material _material;

        #region ––– MonoBehaviours –––

        private void OnEnable()
        {
            _material = new Material(Shader.Find("BravaNia/Command Buffers/Global Reflections"));

            _commandBuffer = new CommandBuffer();
            _commandBuffer.name = "Prinelix Global Reflections";
            _commandBuffer.SetRenderTarget(BuiltinRenderTextureType.Reflections);
            _commandBuffer.DrawMesh(SimplePostEffects.CommandBufferExtensions.FullscreenQuad, Matrix4x4.identity, _material, 0,0);
        
            // OnDisable removes the buffer using the same camera event, so both must stay in step.
            _camera.AddCommandBuffer(CameraEvent.BeforeReflections, _commandBuffer);
        }

        private void OnDisable()
        {
            _camera.RemoveCommandBuffer(CameraEvent.BeforeReflections, _commandBuffer);
            _commandBuffer.Release();

            Utilities.BravaNia.Destroy(_material);
        }

        #endregion
    }
}
