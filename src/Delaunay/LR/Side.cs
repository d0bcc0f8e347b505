/*
 * Left or Right side; Left is zero, so it is the default.
 */
namespace Delaunay.LR {

	public enum Side { Left, Right }

}
