/*
 * Three reflection resolution steps; FULL is zero and therefore the default.
 */
namespace Ceto {

    public enum REFLECTION_RESOLUTION { FULL, HALF, QUARTER }

}
