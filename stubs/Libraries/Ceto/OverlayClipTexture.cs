// Stand-in for Ceto.OverlayClipTexture (Ceto ocean asset): the clip texture of a wave overlay; values kept.
using System;
using UnityEngine;

namespace Ceto
{
    /// <summary>
    /// A texture that cuts the ocean surface away where it is set.
    /// </summary>
    [Serializable]
    public class OverlayClipTexture
    {
        /// <summary>The clip texture.</summary>
        public Texture tex;

        /// <summary>When true, wave queries ignore the clipping.</summary>
        public bool ignoreQuerys;
    }
}
