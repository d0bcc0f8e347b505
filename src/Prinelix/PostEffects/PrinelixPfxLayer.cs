using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    /// <summary>
    /// The camera's post-processing layer: its profile of effects and the anti-aliasing it runs.
    /// </summary>
    public class PrinelixPfxLayer : PostProcessLayer
    {
        [SerializeField]
        private PrinelixPfxProfile _profile;

        [SerializeField]
        private Antialiasing _antialiasingMode = Antialiasing.None;

        public PrinelixPfxProfile Profile { get { return _profile; } }

        public Antialiasing AntialiasingMode
        {
            get { return _antialiasingMode; }
            set { _antialiasingMode = value; }
        }
    }
}
