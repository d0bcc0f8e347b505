/*
 * Assembles a gyrocopter at startup. It spawns the base and places it, then spawns the cockpit,
 * motor, rotors and seat. Each part is snapped to a base connector found by name, and it takes
 * that connector's position and rotation before Place is called.
 */
using Prinelix.Crafting;
using Sirenix.OdinInspector;
using System.Linq;
using UnityEngine;


public class GyrocopterBuilder : MonoBehaviour
{
    public Constructing BasePrefab;

    public Constructing CockpitPrefab;

    public Constructing MotorPrefab;

    public Constructing RotorsPrefab;

    public Constructing SeatPrefab;

    void Start()
    {
        // The base is created with the prefab's own pose and placed first, because every other
        // part reads its connector from _base.MyConnectors.
        Constructing _base = Instantiate(BasePrefab);
        _base.Place();

        Constructing _cockpit = Instantiate(CockpitPrefab);
        // The base prefab must have a connector named Connector_Cockpit. If none matches,
        // FirstOrDefault returns null and the next line throws before the cockpit is placed.
        _cockpit.SnappedConnector = _base.MyConnectors.FirstOrDefault(connector => connector.name == "Connector_Cockpit");
        _cockpit.transform.position = _cockpit.SnappedConnector.transform.position;
        _cockpit.transform.rotation = _cockpit.SnappedConnector.transform.rotation;
        _cockpit.Place();

        Constructing _motor = Instantiate(MotorPrefab);
        _motor.SnappedConnector = _base.MyConnectors.FirstOrDefault(connector => connector.name == "Connector_Motor");
        _motor.transform.position = _motor.SnappedConnector.transform.position;
        _motor.transform.rotation = _motor.SnappedConnector.transform.rotation;
        _motor.Place();

        Constructing _rotors = Instantiate(RotorsPrefab);
        _rotors.SnappedConnector = _base.MyConnectors.FirstOrDefault(connector => connector.name == "Connector_Rotor");
        _rotors.transform.position = _rotors.SnappedConnector.transform.position;
        _rotors.transform.rotation = _rotors.SnappedConnector.transform.rotation;
        _rotors.Place();

        Constructing _seat = Instantiate(SeatPrefab);
        _seat.SnappedConnector = _base.MyConnectors.FirstOrDefault(connector => connector.name == "Connector_Seat");
        _seat.transform.position = _seat.SnappedConnector.transform.position;
        _seat.transform.rotation = _seat.SnappedConnector.transform.rotation;
        _seat.Place();
    }
}
