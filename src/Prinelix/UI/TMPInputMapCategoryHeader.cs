using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A subheading in the input map list, with the container of the rows below it.
    /// </summary>
    public class TMPInputMapCategoryHeader : MonoBehaviour, IInputMapCategoryHeader
    {
        [SerializeField]
        private TMPLabelViewAdapter _label;
        [SerializeField]
        private GameObjectViewAdapter _subheadingsContainer;

        public ILabelViewAdapter Label => _label;
        public IGameObjectViewAdapter SubheadingsContainer => _subheadingsContainer;
    }
}
