/*
 * Creates cell objects by instantiating the prefab every time, with no reuse of earlier instances.
 */
using UnityEngine;

namespace Prinelix
{
    public class SimpleCreateCellObjects<TCellObject> : ICreateCellObjects<TCellObject> where TCellObject : UnityEngine.Object, ICellObject
    {
        public SimpleCreateCellObjects()
        {
        }

        public TCellObject CreateCellObject(TCellObject prefab)
        {
            return Object.Instantiate(prefab);
        }
    }
}
