/*
 * Three winding values; None comes first, so it is the default value.
 */
namespace Delaunay.Geo {

	public enum Winding { None, Clockwise, CounterClockwise }

}
