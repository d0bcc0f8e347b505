/*
 * Event with no payload, whose arrival alone signals that a shelter was scavenged.
 */
using UnityEngine;

public class ScavengedShelterEvent : Prinelix.Events.IEvent
{
    public ScavengedShelterEvent()
    {
    }
}
