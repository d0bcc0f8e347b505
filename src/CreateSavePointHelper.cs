/*
 * Unless a level is loading when Start runs, spawns a bed from the prefab under this object's
 * parent, at the marker's position and rotation, and locks it against dragging and pickup.
 */
using UnityEngine;
using Prinelix.Crafting;

public class CreateSavePointHelper : MonoBehaviour
{
	[SerializeField]
	private ConstructionObject_BED _missionBedSavePrefab;
	[SerializeField]
	private Transform _missionBedSavePosition;

    private void Start()
    {
        if (LevelLoader.IsLoading()) return;
        ConstructionObject_BED bed = Instantiate(_missionBedSavePrefab);
        bed.transform.SetParent(transform.parent, false);
        bed.transform.position = _missionBedSavePosition.position;
        bed.transform.rotation = _missionBedSavePosition.rotation;
        bed.CanDrag = false;
        bed.CanPickUp = false;
        bed.SetLOD(1);
    }
}
