// Stand-in for UnityEngine.EventSystems.PointerEventData (Unity UI): pointer button, movement and hit.
namespace UnityEngine.EventSystems
{
    /// <summary>Data of a pointer (mouse or touch) event.</summary>
    public class PointerEventData : BaseEventData
    {
        /// <summary>The mouse button of a pointer event.</summary>
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        /// <summary>The button that caused the event.</summary>
        public InputButton button { get; set; }

        /// <summary>The pointer position, in screen pixels.</summary>
        public Vector2 position { get; set; }

        /// <summary>Pointer movement since the last update, in screen pixels.</summary>
        public Vector2 delta { get; set; }

        /// <summary>The raycast hit under the pointer for this event.</summary>
        public RaycastResult pointerCurrentRaycast { get; set; }
    }
}
