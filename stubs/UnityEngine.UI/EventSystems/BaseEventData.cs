// Stand-in for UnityEngine.EventSystems.BaseEventData (Unity UI): the data passed with an event-system message.
namespace UnityEngine.EventSystems
{
    /// <summary>Event data sent by an EventSystem with its messages.</summary>
    public class BaseEventData
    {
        /// <summary>Made by (or for) the EventSystem that sends it.</summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
