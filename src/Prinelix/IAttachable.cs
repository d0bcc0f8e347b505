/*
 * Contract for an item that can be picked up, simulated physically and attached to an anchor, with
 * a Detached event.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IAttachable : IPickupable, IPhysical
    {
        bool CanAttach { get; }
        bool IsAttached { get; }

        IAttachingAnchor AttachingAnchor { get; }

        void Attach(IAttachingAnchor anchor);

        void Detach();

        event AttachableEventHandler<IAttachable> Detached;
    }
}
