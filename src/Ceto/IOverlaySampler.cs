/*
 * Declares QueryWaves, a void method that takes the WaveQuery to evaluate.
 */
namespace Ceto {

    public interface IOverlaySampler {
        void QueryWaves(WaveQuery query);
    }

}
