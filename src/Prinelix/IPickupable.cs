/*
 * Core contract for holdable items. It combines the animation, display, storage and save
 * interfaces with pickup and hold flags, a collider list, a local holding pose, current and
 * previous owner ids, an LOD setter and a PickedUp event.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    public interface IPickupable : IAnimatablePrimary, ICraftingDisplayableStorable, IBase, ISaveablePrefab, ISaveableReference, ISaveable
    {
        bool CanPickUp { get; set; }
        bool IsPickedUp { get; set; }
        Collider[] AllColliders { get; }
        Vector3 LocalHoldingPosition { get; }
        Vector3 LocalHoldingRotation { get; }
        int OwnerId { get; }
        int PreviousOwnerId { get; }

        void SetOwner(IPlayer player);
        void Hold(bool holding);
        void SetLOD(int level);

        event Action<IPickupable> PickedUp;
    }
}
