/*
 * Chooses Collider or Rigidbody; Collider is zero and therefore the default.
 */
namespace Prinelix.Utilities {

	public enum RaycastHitGetBody { Collider, Rigidbody }

}
