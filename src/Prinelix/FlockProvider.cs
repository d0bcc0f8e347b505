/*
 * Abstract source of the FlockData list that FlockController reads at start and on each new zone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix
{
    public abstract class FlockProvider : MonoBehaviour, IFlockProvider
    {
        public abstract IList<FlockData> GetFlocks();
    }
}
