/*
 * Returns a list of FlockData entries describing flocks.
 */
using System.Collections.Generic;

namespace Prinelix
{
    public interface IFlockProvider
    {
        IList<FlockData> GetFlocks();
    }
}
