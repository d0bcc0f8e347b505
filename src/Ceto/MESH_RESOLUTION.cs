/*
 * Five mesh resolution levels in rising order; LOW is zero and the default.
 */
namespace Ceto {

    public enum MESH_RESOLUTION { LOW, MEDIUM, HIGH, ULTRA, EXTREME }

}
