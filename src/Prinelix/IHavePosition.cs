/*
 * Exposes a read-only position as a Unity Vector3.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IHavePosition
    {
        Vector3 Position { get; }
    }
}
