// Stand-in for UnityEngine.Rendering.PostProcessing.ShaderIDs (Post-processing Stack v2): shader property ids the stack binds.
namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>Property ids of the shader names the stack sets.</summary>
    public static class ShaderIDs
    {
        /// <summary>Id of "_MainTex".</summary>
        public static readonly int MainTex = Shader.PropertyToID("_MainTex");
    }
}
