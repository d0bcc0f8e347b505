using System;
using UnityEngine;

namespace Ceto {

    /// <summary>
    /// A texture that changes the wave normals of an overlay's area, and the mask that limits it.
    /// </summary>
    [Serializable]
    public class OverlayNormalTexture {
        public Texture tex;
        public Texture mask;
        public float alpha;
        public float maskAlpha;
        public OVERLAY_MASK_MODE maskMode;
    }

}
