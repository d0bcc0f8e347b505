/*
 * Fishing bobber projectile tagged with a FishSize, and nudged by Bob.
 */
using Prinelix.Serialization.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Prinelix.Crafting
{
  public class Interacting_FISHING_BOBBER : ProjectileObject
  {
    public FishSize BobberSize;

    public void Bob(Vector3 force)
    {
      // VelocityChange applies the vector directly as a velocity change, ignoring mass.
      rigidbody.AddForce(force, ForceMode.VelocityChange);
    }
  }
}
