/*
 * Five grid group levels in rising order; SINGLE is zero and the default.
 */
namespace Ceto {

    public enum GRID_GROUPS { SINGLE, LOW, MEDIUM, HIGH, EXTREME }

}
