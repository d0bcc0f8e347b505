using UnityEngine;

namespace LE_LevelEditor.Events
{
    /// <summary>
    ///     This event is taken when a new terrain is instantiated. This doesn't mean that the loaded level gets the terrain once
    ///     the level is loaded!
    /// </summary>
    public class LE_TerrainCreatedEvent : System.EventArgs
    {
        private readonly GameObject m_terrainGameObject;

        /// <summary>
        /// This is raised when the terrain object is instantiated.
        /// </summary>
        public LE_TerrainCreatedEvent(GameObject p_terrainGameObject)
        {
            m_terrainGameObject = p_terrainGameObject;
        }

        /// <summary>
        /// The loaded level may not hold this terrain.
        /// </summary>
        public GameObject TerrainGameObject => m_terrainGameObject;
    }
}
