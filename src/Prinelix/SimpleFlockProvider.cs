/*
 * Supplies flocks from an inspector list, returning that same list object on every call, so flags
 * set on its entries persist.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix
{
    public class SimpleFlockProvider : FlockProvider
    {
        [SerializeField]
        private List<FlockData> _flocks;

        public override IList<FlockData> GetFlocks()
        {
            return _flocks;
        }
    }
}
