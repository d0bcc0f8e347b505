/*
 * Two blend choices, ADD or MAX; ADD is the zero default.
 */
namespace Ceto {
	
	public enum OVERLAY_BLEND_MODE { ADD, MAX }

}
