using UnityEngine;

namespace Prinelix.Ocean
{
    /// <summary>
    /// Marks a raft piece that floats; StructureBuoyancy sizes its buoyancy box around the
    /// colliders of these pieces.
    /// </summary>
    public class RaftBuoyancy : MonoBehaviour
    {
        [PREFAB_PROCESSOR_GetComponent] [SerializeField]
        private Collider _collider = null;

        public Collider Collider => _collider;
    }
}
