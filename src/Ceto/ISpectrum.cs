/*
 * Returns a float spectrum value for the coordinate pair kx and ky.
 */
namespace Ceto {

    public interface ISpectrum {
        float Spectrum(float kx, float ky);
    }

}
