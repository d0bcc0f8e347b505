using System;
using UnityEngine;

namespace Ceto {

    /// <summary>
    /// A texture that changes the wave height of an overlay's area, and the mask that limits it.
    /// </summary>
    [Serializable]
    public class OverlayHeightTexture {
        public Texture tex;
        public Texture mask;
        public float alpha;
        public float maskAlpha;
        public OVERLAY_MASK_MODE maskMode;
    }

}
