/*
 * Sets the attached camera's culling mask and per-layer cull distances on Start. Interactive and
 * terrain objects use the near distance, while interactive trees and terrain use the far one.
 */
using UnityEngine;


[RequireComponent(typeof(Camera))]
public class RefractionCullingSettings : MonoBehaviour {
	[SerializeField] LayerMask _refractionCullingMask;
	[SerializeField] float _cullingDistanceNear = 30;
	[SerializeField] float _cullingDistanceFar = 30;

	void Start () {
		// One entry for each of Unity's 32 layers; an entry left at 0 falls back to the camera's
		// far clip plane.
		float[] distances = new float[32];
		distances[Layers.INTERACTIVE_OBJECTS] = _cullingDistanceNear;
		distances[Layers.TERRAIN_OBJECTS] = _cullingDistanceNear;
		distances[Layers.INTERACTIVE_TREES] = _cullingDistanceFar;
		distances[Layers.TERRAIN] = _cullingDistanceFar;


		Camera camera = GetComponent<Camera>();
		camera.layerCullDistances = distances;
		camera.cullingMask = _refractionCullingMask;
	}
}
