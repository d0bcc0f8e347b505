// Stand-in for Ceto.WaveOverlay (Ceto ocean asset): one overlay placed on the ocean; src only names the type.
namespace Ceto
{
    /// <summary>
    /// An area of the ocean whose height, normals, foam or clipping are changed by textures.
    /// </summary>
    public class WaveOverlay
    {
    }
}
