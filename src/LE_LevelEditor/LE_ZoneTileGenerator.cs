using Prinelix.Terrain;
using Prinelix.Utilities;
using UnityEngine;

namespace LE_LevelEditor
{
    /// <summary>
    ///     Shapes the map editor's terrain: a new random island, or the heights of a saved map.
    /// </summary>
    public class LE_ZoneTileGenerator : Prinelix.Singleton<LE_ZoneTileGenerator>
    {
        public Terrain terrain;

        /// <summary>
        ///     Island heights made by the world generator from a random seed.
        /// </summary>
        public void GenerateRandomIsland()
        {
            int seed = Random.Range(int.MinValue, int.MaxValue);
            terrain.terrainData.SetHeights(0, 0, WorldTools.GenerateZoneHeightmap(Zone.BiomeType.ISLAND, seed));
        }

        public void LoadMap(Map map)
        {
            terrain.terrainData.SetHeights(0, 0, map.HeightmapData);
        }
    }
}
