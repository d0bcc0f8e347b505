/*
 * Gives every registered player camera per-layer culling distances at Start: interactive objects
 * and particles share one distance, terrain objects another, and terrain details a fixed 30.
 */
using Prinelix;
using UnityEngine;

public class CullingSettings : MonoBehaviour
{
	[SerializeField] float _interactiveObjectsCullingDistance = 40;
	[SerializeField] float _terrainObjectCullingDistance = 80;

	private void Start()
	{
		// Unity expects one distance per layer, 32 in all; entries left at 0 fall back to the
		// camera's far clip plane.
		float[] cullingDistances = new float[32];

		//Interactive objects
		cullingDistances[Layers.INTERACTIVE_OBJECTS] = _interactiveObjectsCullingDistance;
		cullingDistances[Layers.PARTICLES] = _interactiveObjectsCullingDistance;

		//Terrain objects
		cullingDistances[Layers.TERRAIN_OBJECTS] = _terrainObjectCullingDistance;
		cullingDistances[Layers.TERRAIN_DETAILS] = 30;

        // The same array goes to each camera registered when Start runs, so cameras registered
        // later keep their own distances.
        foreach (PlayerCamera camera in Cameras.AllCameras)
        {
			camera.Camera.layerCullDistances = cullingDistances;
			// Spherical culling measures distance from the camera position instead of along its
			// view axis.
			camera.Camera.layerCullSpherical = true;
        }
	}
}
