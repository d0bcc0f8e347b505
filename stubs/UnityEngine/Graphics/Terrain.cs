// Stand-in for UnityEngine.Terrain (Unity engine): a terrain over its TerrainData; heights sampled for real, draw settings kept.
namespace UnityEngine
{
    /// <summary>A terrain: samples heights from its <see cref="TerrainData"/>; draw settings are kept.</summary>
    public sealed class Terrain : Behaviour
    {
        /// <summary>The heightmap and size.</summary>
        public TerrainData terrainData { get; set; }

        /// <summary>Allowed screen error of the heightmap LOD.</summary>
        public float heightmapPixelError { get; set; } = 5f;

        /// <summary>Distance past which the base map is drawn.</summary>
        public float basemapDistance { get; set; } = 1000f;

        /// <summary>Distance past which details are not drawn.</summary>
        public float detailObjectDistance { get; set; } = 80f;

        /// <summary>
        /// The height of the terrain surface under a world position, relative to the terrain's own
        /// position (bilinear between samples; positions outside are clamped to the edge).
        /// </summary>
        public float SampleHeight(Vector3 worldPosition)
        {
            if (terrainData == null)
            {
                return 0f;
            }

            Vector3 origin = transform.position;
            Vector3 size = terrainData.size;
            float u = size.x != 0f ? (worldPosition.x - origin.x) / size.x : 0f;
            float v = size.z != 0f ? (worldPosition.z - origin.z) / size.z : 0f;
            return terrainData.GetInterpolatedHeight(u, v);
        }
    }
}
