// Stand-in for UnityEngine.RuntimeAnimatorController (Unity engine): an animator controller asset (reference only).
namespace UnityEngine
{
    /// <summary>An animator controller asset.</summary>
    public class RuntimeAnimatorController : Object
    {
    }
}
