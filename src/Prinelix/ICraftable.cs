/*
 * A placeable base object that records its creator id and supplies a ghost mesh, renderer and
 * collider type. It checks proximity against a ghost transform and exposes a Crafted event.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix
{
    public interface ICraftable : IBase, IPlaceable
    {
        int CreatorId { get; set; }
        GhostCollider.ColliderType ColliderType { get; }
        bool CraftImmediate { get; }
        Mesh GhostMesh { get; }
        Renderer GhostRenderer { get; }

        bool CheckProximity(Transform ghost);

        UnityEvent Crafted { get; }
    }
}
