/*
 * A physical object that can be dragged, holding current drag and angular drag values, with
 * BeginDrag and EndDrag methods and matching events that pass the object itself.
 */
using System;

namespace Prinelix
{
    public interface IDraggable : IPhysical
    {
        bool CanDrag { get; set; }
        bool IsDragging { get; set; }
        float CurrentDrag { get; set; }
        float CurrentAngularDrag { get; set; }

        void BeginDrag();
        void EndDrag();

        event Action<IDraggable> BeginDragged;
        event Action<IDraggable> EndDragged;
    }
}
