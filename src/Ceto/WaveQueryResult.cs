namespace Ceto {

    /// <summary>
    /// What a wave query found: the height of the surface and whether the ocean is cut away there.
    /// </summary>
    public struct WaveQueryResult {
        public float height;
        public bool isClipped;
    }

}
