/*
 * Holds the panel anchor transforms that the spawner fills, with a door at the first anchor and
 * walls at the rest.
 */
using UnityEngine;

public class ShippingContainer : MonoBehaviour
{
  public Transform[] PanelPositions;
}
