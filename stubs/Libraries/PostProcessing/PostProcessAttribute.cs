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
        /// <summary>The renderer type.</summary>
        public readonly Type renderer;

        /// <summary>Where in the frame the effect runs.</summary>
        public readonly PostProcessEvent eventType;

        /// <summary>The menu name of the effect.</summary>
        public readonly string menuItem;

        /// <summary>Whether the effect also runs in scene views.</summary>
        public readonly bool allowInSceneView;

        public PostProcessAttribute(Type renderer, PostProcessEvent eventType, string menuItem, bool allowInSceneView = true)
        {
            this.renderer = renderer;
            this.eventType = eventType;
            this.menuItem = menuItem;
            this.allowInSceneView = allowInSceneView;
        }
    }
}
