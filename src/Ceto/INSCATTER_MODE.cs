/*
 * Three inscatter modes; LINEAR is value zero, so it is the default.
 */
namespace Ceto {
	
	public enum INSCATTER_MODE { LINEAR, EXP, EXP2 }

}
