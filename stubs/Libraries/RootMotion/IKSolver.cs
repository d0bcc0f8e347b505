// Stand-in for RootMotion.FinalIK.IKSolver (Final IK): the base of the IK solvers; values kept, no solving.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    /// <summary>
    /// Base of an IK solver: the goal position and how strongly it pulls.
    /// </summary>
    [Serializable]
    public abstract class IKSolver
    {
        /// <summary>The position the solver reaches for.</summary>
        public Vector3 IKPosition;

        /// <summary>How strongly the goal position pulls, 0 to 1.</summary>
        public float IKPositionWeight = 1f;

        /// <summary>A bone in a solver chain and its weight.</summary>
        [Serializable]
        public class Bone
        {
            /// <summary>How much this bone takes part, 0 to 1.</summary>
            public float weight = 1f;
        }
    }
}
