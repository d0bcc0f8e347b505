/*
 * Six passes; only height and foam have both an ADD and a MAX form.
 */
namespace Ceto {

    public enum OVERLAY_PASS { HEIGHT_ADD, NORMAL_ADD, FOAM_ADD, CLIP_ADD, HEIGHT_MAX, FOAM_MAX }

}
