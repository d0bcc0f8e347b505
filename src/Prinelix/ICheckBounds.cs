/*
 * Answers whether a world position lies inside some bounds.
 */
using UnityEngine;

namespace Prinelix
{
    public interface ICheckBounds
    {
        bool InBounds(Vector3 position);
    }
}
