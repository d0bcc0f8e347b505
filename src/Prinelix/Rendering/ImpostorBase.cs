/*
 * Abstract base for impostor components. It holds the parent prefab and instance ids, plus the Lod
 * that an owning LodController appends to its bands. Subclasses must supply SetRenderables, while
 * Refresh and Release do nothing unless overridden.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Rendering
{
    public abstract class ImpostorBase : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private int _parentPrefabId;

        [SerializeField]
        private int _parentInstanceId;


        [SerializeField]
        private Lod _lod = new Lod();
        #endregion

        #region Properties

        public int ParentPrefabId
        {
            get
            {
                return _parentPrefabId;
            }
            set
            {
                _parentPrefabId = value;
            }
        }

        public int ParentInstanceId
        {
            get
            {
                return _parentInstanceId;
            }
            set
            {
                _parentInstanceId = value;
            }
        }

        public Lod Lod { get { return _lod; } }
        #endregion

        #region Methods

        public virtual void Refresh() { }

        public virtual void Release() { }
        
        /// <summary>
        /// LodController calls this on a newly created impostor with the renderers of the parent's
        /// last LOD, before the impostor's own Lod joins that list.
        /// </summary>
        public abstract void SetRenderables(IEnumerable<Renderer> renderers);
        #endregion
    }
}
