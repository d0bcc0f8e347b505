// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessAttribute (Post-processing Stack v2): binds a settings class to its renderer.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// Marks a settings class with the renderer type that draws it, its injection point and menu name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PostProcessAttribute : Attribute
    {
        public PostProcessAttribute(Type renderer, PostProcessEvent eventType, string menuItem, bool allowInSceneView = true)
        {
        }
    }
}
