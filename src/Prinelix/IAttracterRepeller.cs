/*
 * Describes an attracter or repeller by its position, radius and integer id.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IAttracterRepeller
    {
        Vector3 Position { get; }
        float Radius { get; }
        int Id { get; }
    }
}
