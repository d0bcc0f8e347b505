using System;
using UnityEngine;

namespace Ceto {

    /// <summary>
    /// A texture that changes the foam of an overlay's area, and the mask that limits it.
    /// </summary>
    [Serializable]
    public class OverlayFoamTexture {
        public Texture tex;
        public Texture mask;
        public float alpha;
        public OVERLAY_MASK_MODE maskMode;
    }

}
