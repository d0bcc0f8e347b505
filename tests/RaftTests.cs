/*
 * Builds raft and gyrocopter prefabs in code and checks what their builders produce. Prefab loads
 * an asset, Piece gives it a collider, its own connector, named child sockets and a structure
 * prefab, and Builder wires the raft pieces to a RaftBuilder. Each builder is kept inactive until
 * every prefab is set, and one frame after activation a test checks the assembled structure, its
 * parenting, its connectors, and its buoyancy or the finished machine.
 */
using System.Linq;
using Prinelix.Crafting;
using Prinelix.Ocean;
using Prinelix.Testing;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class RaftTests : EngineTest
	{
		/// <summary>A prefab asset holding the component, as Resources gives it.</summary>
		private static T Prefab<T>(string name) where T : Component
		{
			// Loads from the test's own Resources folder by name.
			return Resources.Load<T>("Prefabs/RaftTests/" + name);
		}

		/// <summary>A named connector child of the piece on the connector layer, free.</summary>
		private static Connector Socket(Constructing piece, string name, ConnectorType type, Vector3 localPosition)
		{
			var go = new GameObject(name);
			go.layer = Layers.CONNECTOR_FOUNDATION;
			go.transform.SetParent(piece.transform);
			go.transform.localPosition = localPosition;
			go.AddComponent<SphereCollider>().radius = 0.3f;
			var connector = go.AddComponent<Connector>();
			HandsRig.Set(connector, "_constructing", piece);
			HandsRig.Set(connector, "_type", type);
			HandsRig.Set(connector, "_isValid", true);
			return connector;
		}

		/// <summary>
		/// A piece as its prefab holds it: a box on the rafts layer, its own connector of the given
		/// type, its named connectors and the raft structure prefab.
		/// </summary>
		private static T Piece<T>(string name, ConnectorType ownType, GameObject structure, Vector3 size, params (string name, ConnectorType type, Vector3 position)[] sockets) where T : Constructing
		{
			T piece = Prefab<T>(name);
			piece.gameObject.layer = Layers.CONSTRUCTIONS_RAFTS;
			var box = piece.gameObject.AddComponent<BoxCollider>();
			box.size = size;
			var own = piece.gameObject.AddComponent<Connector>();
			HandsRig.Set(own, "_constructing", piece);
			HandsRig.Set(own, "_type", ownType);
			HandsRig.Set(piece, "_myConnector", own);
			// Each socket becomes a child of the piece at its local position, and the piece's
			// connector list is made from them.
			HandsRig.Set(piece, "_myConnectors", sockets.Select(s => Socket(piece, s.name, s.type, s.position)).ToArray());
			HandsRig.Set(piece, "_structurePrefab", structure);
			HandsRig.Set(piece, "_placementModifiers", new Prinelix.Crafting.PlacementModifier[0]);
			// The mask has just the bit of the connector layer.
			HandsRig.Set(piece, "_connectorLayerMask", (LayerMask)(1 << Layers.CONNECTOR_FOUNDATION));
			HandsRig.Set(piece, "_colliders", new Collider[] { box });
			return piece;
		}

		/// <summary>
		/// The builder with the raft prefabs: the raft structure (rigidbody, buoyancy box), a float
		/// base with a floor connector, a floor with mast and motor connectors, sail, motor, anchor.
		/// </summary>
		private static RaftBuilder Builder(Vector3 position)
		{
			// The buoyancy manager has to exist before the raft's buoyancy runs.
			new GameObject("Buoyancy").AddComponent<BuoyancyManager>();
			var raft = Prefab<Construction_STRUCTURE_RAFT>("Construction_STRUCTURE_RAFT");
			var body = raft.gameObject.AddComponent<Rigidbody>();
			body.mass = 200f;
			var buoyancy = raft.gameObject.AddComponent<StructureBuoyancy>();
			HandsRig.Set(buoyancy, "_rigidbody", body);
			HandsRig.Set(buoyancy, "_bouyancyCollider", raft.gameObject.AddComponent<BoxCollider>());
			HandsRig.Set(raft, "_rigidbody", body);
			HandsRig.Set(raft, "_structureBuoyancy", buoyancy);
			GameObject structure = raft.gameObject;

			var builder = new GameObject("RaftBuilder");
			// Built inactive so every prefab is assigned before the builder wakes and assembles
			// the raft.
			builder.SetActive(false);
			builder.transform.position = position;
			var raftBuilder = builder.AddComponent<RaftBuilder>();
			var floatBase = Piece<Construction_RAFT>("Raft_Base", ConnectorType.RAFT, structure, new Vector3(3f, 0.6f, 3f),
				("FloorConnector", ConnectorType.RAFT_FLOOR, new Vector3(0f, 0.4f, 0f)));
			var floatBuoyancy = floatBase.gameObject.AddComponent<RaftBuoyancy>();
			HandsRig.Set(floatBuoyancy, "_collider", floatBase.GetComponent<BoxCollider>());
			HandsRig.Set(floatBase, "_raftBuoyancy", floatBuoyancy);
			raftBuilder.BasePrefab = floatBase;
			raftBuilder.FloorPrefab = Piece<Construction_RAFT>("Raft_Floor", ConnectorType.RAFT_FLOOR, structure, new Vector3(3f, 0.1f, 3f),
				("VehicleConnector_Mast", ConnectorType.VEHICLE_MAST, new Vector3(0f, 0.1f, 0f)),
				("VehicleConnector_Motor_Bottom", ConnectorType.VEHICLE_MOTOR, new Vector3(0f, 0.1f, -1.4f)),
				("VehicleConnector_Motor_Top", ConnectorType.VEHICLE_MOTOR, new Vector3(0f, 0.1f, 1.4f)));
			var sail = Piece<Constructing_SAIL>("Sail", ConnectorType.VEHICLE_MAST, structure, new Vector3(0.2f, 3f, 0.2f));
			HandsRig.Set(sail, "_vehicleMovement", sail.gameObject.AddComponent<PaddleVehicleMovement>());
			raftBuilder.SailPrefab = sail;
			var motor = Piece<Constructing_BOAT_MOTOR>("Motor", ConnectorType.VEHICLE_MOTOR, structure, new Vector3(0.4f, 0.8f, 0.4f));
			HandsRig.Set(motor, "_vehicleMovement", motor.gameObject.AddComponent<MotorVehicleMovement>());
			raftBuilder.MotorPrefab = motor;
			// The anchor uses the motor connector type, so of the floor's two motor sockets the
			// motor takes one and the anchor the other.
			raftBuilder.AnchorPrefab = Piece<Constructing_ANCHOR>("Anchor", ConnectorType.VEHICLE_MOTOR, structure, new Vector3(0.4f, 0.4f, 0.4f));
			builder.SetActive(true);
			return raftBuilder;
		}

		[Fact]
		public void BuiltRaftIsOneStructureThatFloatsAtSeaLevel()
		{
			var ocean = new GameObject("Ocean").AddComponent<Ceto.Ocean>();
			// With the sea at 0.5 and the raft placed at y 0, the raft starts below the surface.
			ocean.level = 0.5f;
			Builder(new Vector3(20f, 0f, 30f));
			Engine.Frame();

			var raft = Object.FindObjectsOfType<Construction_STRUCTURE_RAFT>().Single();
			// The constructions are in build order: base, floor, sail, motor and anchor, all
			// children of one structure.
			Assert.Equal(new[] { "Raft_Base(Clone)", "Raft_Floor(Clone)", "Sail(Clone)", "Motor(Clone)", "Anchor(Clone)" }, raft.Constructions.Select(c => c.name));
			Assert.All(raft.Constructions, c => Assert.Same(raft.transform, c.transform.parent));
			Assert.All(raft.Constructions, c => Assert.Same(raft, c.Structure));
			// The sail and the motor both move the raft's own rigidbody.
			Assert.Same(raft.rigidbody, ((Constructing_SAIL)raft.Constructions[2]).VehicleMovement.Rigidbody);
			Assert.Same(raft.rigidbody, ((Constructing_BOAT_MOTOR)raft.Constructions[3]).VehicleMovement.Rigidbody);
			Assert.Equal(new Vector3(20f, 0f, 30f), raft.transform.position);
			// The first two pieces are the base and the floor, and all of their sockets must be
			// taken.
			Assert.All(raft.Constructions.Take(2).SelectMany(c => c.MyConnectors), c => Assert.False(c.IsValid));

			// The buoyancy manager queries the sea at the raft's voxels, and the raft, under the
			// surface, is lifted.
			StructureBuoyancy buoyancy = raft.StructureBuoyancy;
			// The buoyancy box takes the size of the float base, 3 × 0.6 × 3.
			Assert.Equal(new Vector3(3f, 0.6f, 3f), buoyancy.BuoyancyCollider.size);
			// After 2 frames every wave query reports the 0.5 sea height, and the submerged raft
			// is lifted by a non-kinematic body.
			Engine.Run(2);
			Assert.All(((IQueryWaves)buoyancy).WaveQueries, q => Assert.Equal(0.5f, q.result.height));
			Assert.True(buoyancy.Rigidbody.velocity.y > 0f);
			Assert.False(buoyancy.Rigidbody.isKinematic);
		}

		[Fact]
		public void GyrocopterBuilderCompletesTheMachineWhenEveryConnectorIsTaken()
		{
			var gyro = Prefab<Construction_STRUCTURE_GYRO>("Construction_STRUCTURE_GYRO");
			HandsRig.Set(gyro, "_gyrocopterPrefab", Resources.Load<GameObject>("Prefabs/RaftTests/Gyrocopter"));
			// Five pieces are required: the base and the four parts that take its four sockets.
			HandsRig.Set(gyro, "_piecesRequired", 5);
			GameObject structure = gyro.gameObject;
			var size = new Vector3(0.5f, 0.5f, 0.5f);

			var builder = new GameObject("GyrocopterBuilder");
			builder.SetActive(false);
			var gyroBuilder = builder.AddComponent<GyrocopterBuilder>();
			// The base has one socket for each part type, each two units from its centre.
			gyroBuilder.BasePrefab = Piece<Constructing>("Gyro_Base", ConnectorType.GYRO_BASE_1, structure, size,
				("Connector_Cockpit", ConnectorType.GYRO_COCKPIT_4, new Vector3(0f, 0f, 2f)),
				("Connector_Motor", ConnectorType.GYRO_MOTOR_3, new Vector3(0f, 0f, -2f)),
				("Connector_Rotor", ConnectorType.GYRO_ROTORS_5, new Vector3(0f, 2f, 0f)),
				("Connector_Seat", ConnectorType.GYRO_SEAT_2, new Vector3(2f, 0f, 0f)));
			// Set on the prefab, this position is where the finished machine must appear.
			gyroBuilder.BasePrefab.transform.position = new Vector3(5f, 1f, 5f);
			gyroBuilder.CockpitPrefab = Piece<Constructing>("Gyro_Cockpit", ConnectorType.GYRO_COCKPIT_4, structure, size);
			gyroBuilder.MotorPrefab = Piece<Constructing>("Gyro_Motor", ConnectorType.GYRO_MOTOR_3, structure, size);
			gyroBuilder.RotorsPrefab = Piece<Constructing>("Gyro_Rotors", ConnectorType.GYRO_ROTORS_5, structure, size);
			gyroBuilder.SeatPrefab = Piece<Constructing>("Gyro_Seat", ConnectorType.GYRO_SEAT_2, structure, size);
			builder.SetActive(true);
			Engine.Frame();

			// Once every socket is taken, a gyrocopter is spawned at the base's position and the
			// part-by-part structure is removed.
			GameObject machine = Object.FindObjectsOfType<Transform>().Single(t => t.name == "Gyrocopter(Clone)").gameObject;
			Assert.Equal(new Vector3(5f, 1f, 5f), machine.transform.position);
			Assert.Empty(Object.FindObjectsOfType<Construction_STRUCTURE_GYRO>());
		}
	}
}
