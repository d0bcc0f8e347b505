/*
 * Four spectrum kinds including CUSTOM; UNIFIED is zero and the default.
 */
namespace Ceto {

    public enum SPECTRUM_TYPE { UNIFIED, PHILLIPS, UNIFIED_PHILLIPS, CUSTOM }

}
