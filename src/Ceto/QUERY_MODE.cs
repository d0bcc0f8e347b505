/*
 * Three query modes; POSITION is zero, so it is the default value.
 */
namespace Ceto {

    public enum QUERY_MODE { POSITION, DISPLACEMENT, CLIP_TEST }

}
