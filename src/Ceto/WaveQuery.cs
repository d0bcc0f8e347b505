namespace Ceto {

    /// <summary>
    /// A point on the ocean to sample; Ocean.QueryWaves fills its result.
    /// </summary>
    public class WaveQuery {
        public float posX;
        public float posZ;

        /// <summary>
        /// CLIP_TEST only tests the clipping and leaves the height as it was.
        /// </summary>
        public QUERY_MODE mode = QUERY_MODE.POSITION;

        public WaveQueryResult result;

        public WaveQuery() {
        }

        public WaveQuery(float x, float z) {
            posX = x;
            posZ = z;
        }
    }

}
