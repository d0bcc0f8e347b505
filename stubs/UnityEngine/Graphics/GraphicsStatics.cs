// Stand-in helper (no Unity counterpart): puts the static state of the rendering and device stand-ins back to its start, for Engine.Reset.
namespace UnityEngine
{
    /// <summary>Resets the static state kept by the rendering, screen and input stand-ins.</summary>
    internal static class GraphicsStatics
    {
        /// <summary>Screen, quality, input, cursor, shader globals, render settings, render texture pool and camera callbacks back to their defaults.</summary>
        internal static void Reset()
        {
            Screen.Reset();
            QualitySettings.Reset();
            Input.Reset();
            Shader.ResetGlobals();
            RenderTexture.ResetPool();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            RenderSettings.Reset();
            Gizmos.color = new Color(1f, 1f, 1f, 1f);
            GUI.color = new Color(1f, 1f, 1f, 1f);
            Camera.onPreCull = null;
            Camera.onPreRender = null;
        }
    }
}
