/*
 * Two depth options; USE_OCEAN_DEPTH_PASS is zero, so it is the default.
 */
namespace Ceto {

    public enum DEPTH_MODE { USE_OCEAN_DEPTH_PASS, USE_DEPTH_BUFFER }

}
