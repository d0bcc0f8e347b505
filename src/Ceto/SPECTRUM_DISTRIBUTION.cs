/*
 * Two distribution choices, LINEAR or GAUSSIAN; LINEAR is the zero default.
 */
namespace Ceto {

    public enum SPECTRUM_DISTRIBUTION { LINEAR, GAUSSIAN }

}
