// Stand-in for UnityEngine.Sprite (Unity engine): a 2D image asset, known by name (art is a blank placeholder).
namespace UnityEngine
{
    /// <summary>A 2D image asset. Art is not loaded; a sprite is a named placeholder.</summary>
    public sealed class Sprite : Object
    {
    }
}
