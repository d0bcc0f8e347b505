/*
 * Four underwater modes; ABOVE_ONLY is zero, and ALL_DISABLED is declared last.
 */
namespace Ceto {

    public enum UNDERWATER_MODE { ABOVE_ONLY, ABOVE_AND_BELOW, BELOW_ONLY, ALL_DISABLED }

}
