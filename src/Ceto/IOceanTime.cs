/*
 * Supplies the current time as a float through the read-only Now property.
 */
namespace Ceto {

    public interface IOceanTime {
        float Now { get; }
    }

}
