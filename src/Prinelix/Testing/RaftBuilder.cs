/*
 * Assembles a raft at startup in two tiers. The base is spawned at this object's position with no
 * rotation, and the floor snaps to a base connector. The sail, motor and anchor then snap to
 * connectors on that floor, each taking its connector's position and rotation before Place is
 * called.
 */
using Prinelix.Crafting;
using Sirenix.OdinInspector;
using System.Linq;
using UnityEngine;

namespace Prinelix.Testing
{
    public class RaftBuilder : MonoBehaviour
    {
        public Construction_RAFT BasePrefab;

        public Construction_RAFT FloorPrefab;

        public Constructing_SAIL SailPrefab;

        public Constructing_VEHICLE RudderPrefab;

        public Constructing_BOAT_MOTOR MotorPrefab;

        public Constructing_ANCHOR AnchorPrefab;

        void Start()
        {
            // Quaternion.identity makes the base follow world axes, whatever this object's own
            // rotation is.
            Construction_RAFT _base = Instantiate(BasePrefab, transform.position, Quaternion.identity);
            _base.Place();

            Construction_RAFT _floor = Instantiate(FloorPrefab);
            // The floor must be placed before the remaining parts, because the sail, motor and
            // anchor look up connectors on _floor, not _base.
            _floor.SnappedConnector = _base.MyConnectors.FirstOrDefault(connector => connector.name == "FloorConnector");
            _floor.transform.position = _floor.SnappedConnector.transform.position;
            _floor.transform.rotation = _floor.SnappedConnector.transform.rotation;
            _floor.Place();


            Constructing_SAIL _sail = Instantiate(SailPrefab);
            _sail.SnappedConnector = _floor.MyConnectors.FirstOrDefault(connector => connector.name == "VehicleConnector_Mast");
            _sail.transform.position = _sail.SnappedConnector.transform.position;
            _sail.transform.rotation = _sail.SnappedConnector.transform.rotation;
            _sail.Place();


            Constructing_BOAT_MOTOR _motor = Instantiate(MotorPrefab);
            _motor.SnappedConnector = _floor.MyConnectors.FirstOrDefault(connector => connector.name == "VehicleConnector_Motor_Bottom");
            _motor.transform.position = _motor.SnappedConnector.transform.position;
            _motor.transform.rotation = _motor.SnappedConnector.transform.rotation;
            _motor.Place();


            Constructing_ANCHOR _anchor = Instantiate(AnchorPrefab);
            // The anchor uses VehicleConnector_Motor_Top, while the motor used
            // VehicleConnector_Motor_Bottom. If a name is missing from the floor, SnappedConnector
            // is null and the following line throws.
            _anchor.SnappedConnector = _floor.MyConnectors.FirstOrDefault(connector => connector.name == "VehicleConnector_Motor_Top");
            _anchor.transform.position = _anchor.SnappedConnector.transform.position;
            _anchor.transform.rotation = _anchor.SnappedConnector.transform.rotation;
            _anchor.Place();
        }
    }
}
