using Prinelix;
using UnityEngine;

/// <summary>
/// Switches a ragdoll between lying limp, with its bone bodies simulated, and held still, with
/// them kinematic; player is the one whose body this is.
/// </summary>
public class RagdollHelper : MonoBehaviour
{
    public IPlayer player;

    private bool _ragdolled;

    public bool ragdolled
    {
        get { return _ragdolled; }
        set
        {
            _ragdolled = value;

            Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
            for (int i = 0; i < bodies.Length; i++)
            {
                bodies[i].isKinematic = !_ragdolled;
            }
        }
    }
}
