// Stand-in for RootMotion.FinalIK.IKSolverAim (Final IK): the aiming solver's settings; values kept, no solving.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    /// <summary>
    /// Turns a bone chain so that an axis of the aimed transform points at the goal position.
    /// </summary>
    [Serializable]
    public class IKSolverAim : IKSolver
    {
        /// <summary>The transform that is aimed.</summary>
        public Transform transform;

        /// <summary>The local axis of <see cref="transform"/> that points at the goal.</summary>
        public Vector3 axis = Vector3.forward;

        /// <summary>The chain of bones turned to aim.</summary>
        public Bone[] bones = new Bone[0];
    }
}
