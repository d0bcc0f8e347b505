using UnityEngine;

namespace Prinelix.Rendering
{
    /// <summary>
    /// This is used to reference LOD components.
    /// </summary>
    public class LodGroupComponent : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private LodGroup _lodGroup;
        #endregion

        #region Properties

        public LodGroup LodGroup { get { return _lodGroup; } }
        #endregion
    }
}
