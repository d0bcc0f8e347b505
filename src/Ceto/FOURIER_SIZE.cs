/*
 * Eight size options; 256 and 512 come only as GPU variants, and LOW_32_CPU is zero.
 */
namespace Ceto {

    public enum FOURIER_SIZE { LOW_32_CPU, LOW_32_GPU, MEDIUM_64_CPU, MEDIUM_64_GPU, HIGH_128_CPU, HIGH_128_GPU, ULTRA_256_GPU, EXTREME_512_GPU }

}
