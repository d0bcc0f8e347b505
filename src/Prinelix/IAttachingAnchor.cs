/*
 * Supplies the position, rotation and kinematic flag of an attach point.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IAttachingAnchor
    {
        Vector3 GetPosition();

        Quaternion GetRotation();

        bool IsKinematic();
    }
}
