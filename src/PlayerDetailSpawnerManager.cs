/*
 * Creates one copy of each of three spawner prefabs per registered player once the world reports
 * that it has generated, and ties each copy to that player's transform. It subscribes in Start and
 * unsubscribes in OnDestroy. If StrandedWorld.Instance is null at Start, nothing is subscribed, so
 * this handler never runs.
 */
using UnityEngine;

using Prinelix;

public class PlayerDetailSpawnerManager : MonoBehaviour
{
    public CellObjectSpawner Detail_Spawner;
    public CellObjectSpawner Fish_Spawner;
    public CellObjectSpawner FishMid_Spawner;

    private void Start()
    {
        if (StrandedWorld.Instance != null)
        {
            StrandedWorld.Instance.WorldGenerated += StrandedWorld_WorldGenerated;
        }
    }
    
    private void OnDestroy()
    {
        if (StrandedWorld.Instance != null)
        {
            StrandedWorld.Instance.WorldGenerated -= StrandedWorld_WorldGenerated;
        }
    }

    public void StrandedWorld_WorldGenerated()
    {
        // Each WorldGenerated event adds three new spawners per player, and the shown code does
        // not remove earlier ones.
        foreach (var player in PlayerRegistry.AllPlayers)
        {
            CreateSpawner(Detail_Spawner, player);
            CreateSpawner(Fish_Spawner, player);
            CreateSpawner(FishMid_Spawner, player);
        }
    }

    private void CreateSpawner(CellObjectSpawner spawner, IPlayer player)
    {
        var prefabSpawner = spawner;

        var spawnerInstance = Instantiate(prefabSpawner);
        // Passing false keeps the prefab's local values instead of its world pose. The next two
        // lines then place the copy exactly at this manager's origin.
        spawnerInstance.transform.SetParent(transform, false);
        spawnerInstance.transform.localPosition = Vector3.zero;
        spawnerInstance.transform.localRotation = Quaternion.identity;
        spawnerInstance.Initialize(player.transform);
    }
}
