// Stand-in for UnityEngine.Experimental.Rendering.GraphicsFormat (Unity engine): the namespace's one type here, so that `using UnityEngine.Experimental.Rendering;` resolves; no format is used by the game.
namespace UnityEngine.Experimental.Rendering
{
    /// <summary>Texture data formats. The game names none; only the empty value is kept.</summary>
    public enum GraphicsFormat
    {
        None = 0
    }
}
