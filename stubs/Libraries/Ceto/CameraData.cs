// Stand-in for Ceto.CameraData (Ceto ocean asset): the ocean's per-camera data; src only names the type.
namespace Ceto
{
    /// <summary>
    /// What the ocean keeps for one camera between frames.
    /// </summary>
    public class CameraData
    {
    }
}
