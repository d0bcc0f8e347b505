/*
 * One-shot placer. On Start, unless the difficulty removes wildlife, it spawns one randomly chosen
 * prefab at each configured point, relative to its own parent, and then destroys itself. With
 * wildlife removed it returns before the Destroy call and stays in the scene.
 */
using Prinelix;
using UnityEngine;

public class PiscusGenerator : MonoBehaviour, IGenerationObject
{
    [System.Serializable]
    private class spawnPoints
    {
        public GameObject[] objectsToSpawn;

        public Vector3 localPosition;
    }

    private bool _removedWildlifeSetting;

    [SerializeField]
    private spawnPoints[] points;

    GameObject IGenerationObject.gameObject
    {
        get
        {
            return gameObject;
        }
    }

    private void Start()
    {
        SetDifficultyParams();
        Initialize();
    }

    private void SetDifficultyParams()
    {
        _removedWildlifeSetting = Options.CustomSettings.Wildlife == GameWildlife.REMOVED;
    }

    private void Initialize()
    {
        if (_removedWildlifeSetting)
        {
            return;
        }

        foreach (spawnPoints point in points)
        {
            // With int arguments Random.Range excludes the upper bound, so each of the point's
            // prefabs has an equal chance.
            GameObject prefab = point.objectsToSpawn[Random.Range(0, point.objectsToSpawn.Length)];
            GameObject spawned = Instantiate(prefab, point.localPosition, Quaternion.identity);
            spawned.transform.parent = transform.parent;
            // The position given to Instantiate is in world space, so it is set again after
            // parenting to make it relative to the generator's parent.
            spawned.transform.localPosition = point.localPosition;
        }

        Destroy(gameObject);
    }
}
