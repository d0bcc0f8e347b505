// Stand-in for RootMotion.FinalIK.LimbIK (Final IK): the limb IK component; holds its solver.
using UnityEngine;

namespace RootMotion.FinalIK
{
    /// <summary>The component that holds an <see cref="IKSolverLimb"/>.</summary>
    public class LimbIK : MonoBehaviour
    {
        /// <summary>The solver's settings.</summary>
        public IKSolverLimb solver = new IKSolverLimb();
    }
}
