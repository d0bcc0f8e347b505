/*
 * Kinds of crafting connector, from NONE through CONTAINER_SHELF. NONE comes first, so it has the
 * implicit value 0 and is what an unset field of this type holds.
 */
using System;
using UnityEngine;

namespace Prinelix.Crafting
{
	public enum ConnectorType
	{
		NONE,
		FOUNDATION,
		FLOOR,
		WALL,
		ROOF,
		RAFT,
		OUTRIGGER,
		VEHICLE_MAST,
		DOOR,
		SHELF,
		HALF_WALL,
		RAFT_FLOOR,
		VEHICLE_MOTOR,
		CAMPFIRE_EXTENSION_LEVEL_1,
		CAMPFIRE_EXTENSION_LEVEL_2,
		CAMPFIRE_EXTENSION_LEVEL_3,
		ROOF_WEDGE,
		GYRO_BASE_1,
		GYRO_SEAT_2,
		GYRO_MOTOR_3,
		GYRO_COCKPIT_4,
		GYRO_ROTORS_5,
		CONTAINER_SHELF,
	}
}
