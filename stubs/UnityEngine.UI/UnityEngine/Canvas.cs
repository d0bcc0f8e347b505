// Stand-in for UnityEngine.Canvas (Unity UI module): the root of a UI tree; nothing is drawn.
namespace UnityEngine
{
    /// <summary>The component that UI graphics under it belong to; a plain enable-able behaviour here.</summary>
    public sealed class Canvas : Behaviour
    {
    }
}
