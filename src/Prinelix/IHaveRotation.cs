/*
 * Exposes a read-only rotation as a Unity Quaternion.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IHaveRotation
    {
        Quaternion Rotation { get; }
    }
}
