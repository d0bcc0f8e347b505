// Stand-in for RootMotion.FinalIK.AimIK (Final IK): the aiming IK component; holds its solver.
using UnityEngine;

namespace RootMotion.FinalIK
{
    /// <summary>The component that holds an <see cref="IKSolverAim"/>.</summary>
    public class AimIK : MonoBehaviour
    {
        /// <summary>The solver's settings.</summary>
        public IKSolverAim solver = new IKSolverAim();
    }
}
