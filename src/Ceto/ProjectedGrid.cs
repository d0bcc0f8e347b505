using UnityEngine;

namespace Ceto {

    /// <summary>
    /// The mesh that the ocean surface is drawn on; only its resolution is kept.
    /// </summary>
    public class ProjectedGrid : MonoBehaviour {
        public MESH_RESOLUTION resolution = MESH_RESOLUTION.HIGH;
    }

}
