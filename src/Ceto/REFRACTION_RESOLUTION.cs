/*
 * Three refraction resolution steps; FULL is zero and therefore the default.
 */
namespace Ceto {

	public enum REFRACTION_RESOLUTION { FULL, HALF, QUARTER }

}
