/*
 * Exposes its serialized label only through the ILabelViewAdapter interface.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class StorageLabelViewAdapter : MonoBehaviour
    {
        public ILabelViewAdapter Label => _label;
        [SerializeField]
        private TMPLabelViewAdapter _label;

    }
}
