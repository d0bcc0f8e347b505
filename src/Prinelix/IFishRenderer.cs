/*
 * Exposes a fish template with LODs and its fish renderer.
 */
namespace Prinelix
{
    public interface IFishRenderer
    {
        RenderableWithLods FishTemplate { get; }
        FishRendererBase FishRenderer { get; }
    }
}
