// Stand-in for RootMotion.FinalIK.IKSolverLimb (Final IK): the three-bone limb solver's settings; values kept, no solving.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    /// <summary>
    /// Bends a three-bone limb so its end reaches a target.
    /// </summary>
    [Serializable]
    public class IKSolverLimb : IKSolver
    {
        /// <summary>The transform the limb's end reaches for.</summary>
        public Transform target;

        /// <summary>How strongly the end matches the target's rotation, 0 to 1.</summary>
        public float IKRotationWeight = 1f;
    }
}
