/*
 * Replaces itself at start with a shipping container chosen by a generator seeded from its
 * position. It places a door panel at the container's first panel position and wall panels at the
 * others.
 */
using System;
using Prinelix;
using UnityEngine;

public class ShippingContainerSpawner : MonoBehaviour, IGenerationObject
{
  [SerializeField] private ShippingContainer[] _shippingContainers;
  [SerializeField] private GameObject _containerDoor;
  [SerializeField] private GameObject _containerWall;

  private void Start()
  {
    GenerateShippingContainer();
  }

  private void GenerateShippingContainer()
  {
    System.Random random = Prinelix.Singleton<StrandedWorld>.Instance.GenerateLocalSeed(transform.position, 0);

    GameObject randomContainer = GameObject.Instantiate(_shippingContainers[random.Next(_shippingContainers.Length)].gameObject, transform.position, transform.localRotation);
    randomContainer.transform.parent = transform.parent;
    ShippingContainer shippingContainer = randomContainer.GetComponent<ShippingContainer>();

    for (int i = 0; i < shippingContainer.PanelPositions.Length; i++)
    {
      // Panels are created without a parent and turned to match each anchor's forward direction.
      GameObject panel = GameObject.Instantiate((i == 0) ? _containerDoor : _containerWall, shippingContainer.PanelPositions[i].position, Quaternion.identity);
      panel.transform.forward = shippingContainer.PanelPositions[i].forward;
    }

    // The spawner removes itself once the container and panels exist.
    Destroy(gameObject);
  }

  GameObject IGenerationObject.gameObject => gameObject;
}
