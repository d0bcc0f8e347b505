/*
 * Five map size choices, not in size order; DOUBLE is zero, so it is the default.
 */
namespace Ceto {

    public enum OVERLAY_MAP_SIZE { DOUBLE, FULL_HALF, FULL, HALF, QUARTER }

}
