/*
 * Marks a module connection point with tags and a default flag. In the editor it draws forward in
 * blue, left and right in red, and world up in green, with a yellow sphere at its origin.
 */
using UnityEngine;

public class ModuleConnector : MonoBehaviour
{
  public string[] Tags;
  public bool IsDefault;

  private void OnDrawGizmos()
  {
    float len = 1;
    Gizmos.color = Color.blue;
    Gizmos.DrawLine(transform.position, transform.position + transform.forward * len);
    Gizmos.color = Color.red;
    Gizmos.DrawLine(transform.position, transform.position - transform.right * len);
    Gizmos.DrawLine(transform.position, transform.position + transform.right * len);

    Gizmos.color = Color.green;
    Gizmos.DrawLine(transform.position, transform.position + Vector3.up * len);

    Gizmos.color = Color.yellow;
    Gizmos.DrawSphere(transform.position, 0.125f);
  }
}
