// Stand-in for LE_LevelEditor.Events.LE_ObjectDragEvent (Multiplatform Runtime Level Editor asset): raised while an object is dragged; src only names the type.
using System;

namespace LE_LevelEditor.Events
{
    /// <summary>
    /// The arguments of the editor's object-dragged event.
    /// </summary>
    public class LE_ObjectDragEvent : EventArgs
    {
    }
}
