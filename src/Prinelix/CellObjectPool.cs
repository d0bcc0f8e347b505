/*
 * Reuses cell object instances per prefab, keyed by PrefabId. Creating an object pops a parked
 * instance for that key and detaches it to the scene root, or instantiates the prefab when none is
 * parked. Freeing an object parks it under _pooledContainer at its local origin and pushes it onto
 * the stack for its PrefabId. Both operations are reached only through the ICreateCellObjects and
 * IFreeCellObjects interfaces.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// A pool for a particular cell object prefab type
    /// note: Don't know why, but this doesn't seem to want to serialize sometimes, which is why Dictionary is hidden from inspector
    /// </summary>
    /// <typeparam name="TCellObject"></typeparam>
    [System.Serializable]
    public class CellObjectPool<TCellObject> : ICreateCellObjects<TCellObject>, IFreeCellObjects<TCellObject> where TCellObject : MonoBehaviour, ICellObject
    {
        [SerializeField]
        private Transform _pooledContainer;

        [SerializeField, HideInInspector]
        private Dictionary<int, Stack<TCellObject>> _pools = new Dictionary<int, Stack<TCellObject>>();

        TCellObject ICreateCellObjects<TCellObject>.CreateCellObject(TCellObject prefab)
        {
            return PopCellObject(prefab);
        }

        void IFreeCellObjects<TCellObject>.FreeCellObject(TCellObject obj)
        {
            PoolCellObject(obj);
        }

        private TCellObject PopCellObject(TCellObject prefab)
        {
            TCellObject obj;

            Stack<TCellObject> pool;
            // A missing key leaves pool null, and the next check treats that the same as an empty
            // stack.
            _pools.TryGetValue(prefab.PrefabId, out pool);

            if (pool != null && pool.Count > 0)
            {
                obj = pool.Pop();
                obj.transform.SetParent(null);
            }
            else
            {
                obj = UnityEngine.Object.Instantiate(prefab);
            }

            return obj;
        }

        private void PoolCellObject(TCellObject obj)
        {
            Stack<TCellObject> pool;
            if (!_pools.TryGetValue(obj.PrefabId, out pool))
            {
                pool = new Stack<TCellObject>();
                // Stacks are created lazily, so a prefab gets a stack the first time one of its
                // instances is freed.
                _pools.Add(obj.PrefabId, pool);
            }

            // Passing false reparents without keeping the world pose, and the local position and
            // rotation are then zeroed.
            obj.transform.SetParent(_pooledContainer, false);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;

            pool.Push(obj);
        }
    }
}
