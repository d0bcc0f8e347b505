/*
 * Immutable event payload carrying the world position and plant type of a planted crop, dispatched
 * through the Prinelix event system.
 */
using UnityEngine;

public class CropPlantedEvent : Prinelix.Events.IEvent
{
    private readonly Vector3 _position;
    private readonly Prinelix.PlantType _plantType;

    public CropPlantedEvent(Vector3 position, Prinelix.PlantType plantType)
    {
        _position = position;
        _plantType = plantType;
    }

    public Vector3 Position => _position;

    public Prinelix.PlantType PlantType => _plantType;
}
