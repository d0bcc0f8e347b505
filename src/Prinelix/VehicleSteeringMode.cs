/*
 * Steering by paddle direction or by rudder direction. PADDLE_DIRECTION is value 0.
 */
namespace Prinelix
{
	public enum VehicleSteeringMode
	{
		PADDLE_DIRECTION,
		RUDDER_DIRECTION,
	}
}
