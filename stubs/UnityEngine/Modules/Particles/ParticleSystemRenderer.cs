// Stand-in for UnityEngine.ParticleSystemRenderer (Unity engine): the renderer of a particle system (nothing drawn).
namespace UnityEngine
{
    /// <summary>Renders a particle system (no output).</summary>
    public class ParticleSystemRenderer : Renderer
    {
    }
}
