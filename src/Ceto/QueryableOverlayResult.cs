/*
 * Pairs a WaveOverlay with float u and v coordinates in one value struct.
 */
namespace Ceto {

    public struct QueryableOverlayResult {
        public WaveOverlay overlay;
        public float u, v;
    }

}
