/*
 * A saveable object tied to cells: it subscribes to and unsubscribes from ICell instances and
 * reports its prefab id and bounds. It raises Freed or Destroyed, passing itself.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    public interface ICellObject : ISaveable
    {
        int PrefabId { get; }

        void Subscribe(ICell cell);
        void Unsubscribe(ICell cell);
        void Destroy();
        void Free();
        Bounds GetBounds();

        event Action<ICellObject> Freed;
        event Action<ICellObject> Destroyed;
    }
}
