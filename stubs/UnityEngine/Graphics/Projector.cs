// Stand-in for UnityEngine.Projector (Unity engine): projects a material onto geometry; the material is kept, nothing is drawn.
namespace UnityEngine
{
    /// <summary>Projects a material onto geometry. The material is kept; nothing is drawn.</summary>
    public sealed class Projector : Behaviour
    {
        /// <summary>The projected material.</summary>
        public Material material { get; set; }
    }
}
