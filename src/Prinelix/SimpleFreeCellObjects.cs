/*
 * Frees cell objects by calling their Destroy method, so nothing is kept for reuse.
 */
using UnityEngine;

namespace Prinelix
{
    public class SimpleFreeCellObjects<TCellObject> : IFreeCellObjects<TCellObject> where TCellObject : ICellObject
    {
        public SimpleFreeCellObjects()
        {
        }

        public void FreeCellObject(TCellObject obj)
        {
            obj.Destroy();
        }
    }
}
