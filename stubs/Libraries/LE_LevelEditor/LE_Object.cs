// Stand-in for LE_LevelEditor.Core.LE_Object (Multiplatform Runtime Level Editor asset, as extended by the game): an object placed in the editor.
using UnityEngine;

namespace LE_LevelEditor.Core
{
    /// <summary>
    /// Marks an object that the level editor can place; carries its prefab id and density weight.
    /// </summary>
    public class LE_Object : MonoBehaviour
    {
        /// <summary>The id of the prefab this object was made from.</summary>
        public string PrefabId;

        /// <summary>How much this object adds to its area's density.</summary>
        public int DensityWeight;
    }
}
