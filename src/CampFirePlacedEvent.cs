/*
 * Event payload holding one Vector3 position, set at construction and exposed read-only.
 */
using Prinelix.Events;
using UnityEngine;

public class CampFirePlacedEvent : IEvent
{
    public CampFirePlacedEvent(Vector3 position) 
    {
        _position = position;
    }

    private readonly Vector3 _position;
    public Vector3 Position => _position;
}
