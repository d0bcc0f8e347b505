using Prinelix;
using UnityEngine;

/// <summary>
/// A bone body of a ragdoll; raycasts and projectiles that hit it reach the ragdoll's interactive
/// object through it.
/// </summary>
public class RagdollChild : MonoBehaviour
{
    [PREFAB_PROCESSOR_GetComponent, SerializeField]
    private Rigidbody _rigidbody;

    [SerializeField]
    private InteractiveObject _interactiveObject;

    /// <summary>
    /// Falls back to the rigidbody on this bone when none is assigned.
    /// </summary>
    public Rigidbody Rigidbody
    {
        get
        {
            if (_rigidbody == null)
            {
                _rigidbody = GetComponent<Rigidbody>();
            }

            return _rigidbody;
        }
    }

    /// <summary>
    /// Falls back to the nearest interactive object above this bone when none is assigned.
    /// </summary>
    public InteractiveObject InteractiveObject
    {
        get
        {
            if (_interactiveObject == null)
            {
                _interactiveObject = GetComponentInParent<InteractiveObject>();
            }

            return _interactiveObject;
        }
    }
}
