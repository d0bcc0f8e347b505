/*
 * Holds an asset path, a target object and an AmplifyImpostor field, with no behaviour.
 */
using AmplifyImpostors;
using UnityEngine;

public class ImpostorBaker : MonoBehaviour
{
	public string ImpostorAssetPath;

	public GameObject ObjectToBake;

	private AmplifyImpostor _amplify;

	public ImpostorBaker()
	{
	}
}
