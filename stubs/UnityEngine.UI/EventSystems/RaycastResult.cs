// Stand-in for UnityEngine.EventSystems.RaycastResult (Unity UI): one UI raycast hit.
namespace UnityEngine.EventSystems
{
    /// <summary>A hit of a UI raycast.</summary>
    public struct RaycastResult
    {
        /// <summary>Screen position of the hit, in pixels.</summary>
        public Vector2 screenPosition;
    }
}
