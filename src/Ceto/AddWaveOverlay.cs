using UnityEngine;

namespace Ceto {

    /// <summary>
    /// A rectangle of the ocean whose waves, normals, foam and clipping are changed by textures.
    /// The textures are kept; nothing is rendered.
    /// </summary>
    public class AddWaveOverlay : MonoBehaviour {
        public float width = 100.0f;
        public float height = 100.0f;
        public OverlayHeightTexture heightTexture;
        public OverlayNormalTexture normalTexture;
        public OverlayFoamTexture foamTexture;
        public OverlayClipTexture clipTexture;
    }

}
