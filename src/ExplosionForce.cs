/*
 * Applies a one-time blast at start. It shakes the local player's camera, then pushes every
 * rigidbody found on colliders within explosionRadius away from this position.
 */
using Prinelix;
using UnityEngine;

public class ExplosionForce : MonoBehaviour
{
  [SerializeField] private float explosionRadius = 5.0f;
  [SerializeField] private float explosionPower = 10.0f;
  [SerializeField] private float shakeDuration = 0.5f;
  [SerializeField] private float shakeMagnitude = 0.05f;

  // Use this for initialization
  void Start()
  {
    PlayerRegistry.LocalPlayer.PlayerCamera.CameraMovement.ShakeCamera(shakeDuration, shakeMagnitude);


    Collider[] colliders = Physics.OverlapSphere(transform.position, explosionRadius);
    foreach (Collider collider in colliders)
    {
      Rigidbody rb = collider.GetComponent<Rigidbody>();

      if (rb)
      {
        // The upwards modifier of 3 makes bodies lift as well as move outward.
        rb.AddExplosionForce(explosionPower, transform.position, explosionRadius, 3.0f);
      }
    }
  }
}
