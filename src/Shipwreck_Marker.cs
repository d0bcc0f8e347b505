using UnityEngine;

public class Shipwreck_Marker : MonoBehaviour
{
  // Start is called before the first frame update
  void Start()
  {
    // Pins the marker to a fixed height of 0.2, keeping its x and z.
    transform.position = new Vector3(transform.position.x, 0.2f, transform.position.z);
  }
}
