using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A category heading in an options panel; the option widgets of the category go into
    /// ElementsContainer.
    /// </summary>
    public class TMPOptionCategoryHeader : MonoBehaviour, IOptionCategoryHeader
    {
        [SerializeField]
        private TMPLabelViewAdapter _label;
        [SerializeField]
        private Transform _elementsContainer;

        public ILabelViewAdapter Label => _label;
        public Transform ElementsContainer => _elementsContainer;
        public int Id { get; set; }
    }
}
