/*
 * A base object with a Rigidbody whose physics can be enabled or disabled.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IPhysical : IBase
    {
        Rigidbody rigidbody { get; }
        bool IsKinematic { get; }

        void EnablePhysics();
        void DisablePhysics();
    }
}
