/*
 * Four mask choices that combine waves and overlay; WAVES is zero and the default.
 */
namespace Ceto {

    public enum OVERLAY_MASK_MODE { WAVES, OVERLAY, WAVES_AND_OVERLAY, WAVES_AND_OVERLAY_BLEND }

}
