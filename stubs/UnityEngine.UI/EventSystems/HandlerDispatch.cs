// Stand-in helper for the message sending of UnityEngine.EventSystems.ExecuteEvents (Unity UI): calls a handler interface on a GameObject's components.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>Sends an event-system message to the handlers on one GameObject.</summary>
    internal static class HandlerDispatch
    {
        /// <summary>
        /// Calls <paramref name="call"/> on every component of <paramref name="target"/> implementing
        /// <typeparamref name="T"/> that is enabled on an active object; returns whether any got it.
        /// </summary>
        public static bool Send<T>(GameObject target, Action<T> call) where T : class, IEventSystemHandler
        {
            if (target == null)
            {
                return false;
            }

            // The receivers are gathered first, so handlers that add or remove components do not
            // disturb this delivery.
            List<T> receivers = new List<T>();
            foreach (Component component in target.GetComponents<Component>())
            {
                T handler = component as T;
                if (handler == null)
                {
                    continue;
                }
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null && !behaviour.isActiveAndEnabled)
                {
                    continue;
                }
                receivers.Add(handler);
            }

            foreach (T handler in receivers)
            {
                call(handler);
            }
            return receivers.Count > 0;
        }
    }
}
