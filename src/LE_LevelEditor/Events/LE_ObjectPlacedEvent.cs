using System;
using LE_LevelEditor.Core;

namespace LE_LevelEditor.Events
{
    /// <summary>
    ///     This event is taken when a LE_Object is placed in the editor.
    /// </summary>
    public class LE_ObjectPlacedEvent : EventArgs
    {
        private readonly LE_Object m_object;

        /// <summary>
        /// The placed object is kept as given, and null is not checked.
        /// </summary>
        public LE_ObjectPlacedEvent(LE_Object p_object)
        {
            m_object = p_object;
        }

        public LE_Object Object => m_object;
    }
}
