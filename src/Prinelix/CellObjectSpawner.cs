/*
 * Abstract Odin-serialized spawner base that stores the transform passed to Initialize for
 * subclasses to read through Following.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace Prinelix
{
    public abstract class CellObjectSpawner : SerializedMonoBehaviour
    {
        private Transform _following;

        protected Transform Following { get { return _following; } }

        public virtual void Initialize(Transform follow)
        {
            _following = follow;
        }
    }
}
