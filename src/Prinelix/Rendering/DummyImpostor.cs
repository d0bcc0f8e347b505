/*
 * Lazily created singleton impostor that renders nothing, because its SetRenderables ignores every
 * renderer it is given.
 */
using Prinelix.Rendering;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Rendering
{
    public class DummyImpostor : ImpostorBase
    {
        #region Fields

        private static DummyImpostor _Instance;
        #endregion

        #region Properties

        public static DummyImpostor Instance
        {
            get
            {
                // Unity's overloaded == also treats a destroyed object as null, so a destroyed
                // instance is rebuilt on the next access as a new root object at the origin,
                // placed first in the hierarchy.
                if (_Instance == null)
                {
                    _Instance = new GameObject("~DummyImpostor").AddComponent<DummyImpostor>();
                    _Instance.transform.SetAsFirstSibling();
                    _Instance.transform.position = Vector3.zero;
                    _Instance.transform.rotation = Quaternion.identity;
                }
                return _Instance;
            }
        }
        #endregion

        public override void SetRenderables(IEnumerable<Renderer> renderers) { }
    }
}
