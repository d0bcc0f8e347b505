/*
 * Binds a combination button's inspector-assigned parts to the abstract view contract used by
 * crafting code. Each property returns its serialized field unchanged, typed as the matching
 * adapter interface. The label, image, canvas-group and button adapters are passed out as
 * interfaces, while the material prefab and containers stay concrete Unity types. Fields left
 * unassigned in the inspector come back as null from the matching property.
 */
using Prinelix.Crafting;
using UnityEngine; using UnityEngine.UI; using UnityEngine.EventSystems;
    
namespace Prinelix.UI.Crafting
{
    public class UCombinationButtonViewAdapter : CombinationButtonViewAdapterBase
    {
        [SerializeField] private TMPLabelViewAdapter _nameLabel;
        [SerializeField] private UImageViewAdapter _icon;
        [SerializeField] private UImageViewAdapter _lockedIcon;
        [SerializeField] private UCanvasGroupViewAdapter _canvasGroup;
        [SerializeField] private UButtonViewAdapter _button;
        [SerializeField] private CombinationMaterialPresenter _materialPrefab;
        [SerializeField] private GameObject _materialsContainer;
        [SerializeField] private GameObject _craftsmanshipLevelGroup;
        [SerializeField] private TMPLabelViewAdapter _craftsmanshipLevelLabel;

        public override ILabelViewAdapter NameLabel => _nameLabel;

        public override IImageViewAdapter Icon => _icon;

        public override IImageViewAdapter LockedIcon => _lockedIcon;

        public override ICanvasGroupViewAdapter CanvasGroup => _canvasGroup;

        public override IButtonViewAdapter Button => _button;

        public override CombinationMaterialPresenter MaterialPrefab => _materialPrefab;

        public override GameObject MaterialsContainer => _materialsContainer;

        public override GameObject CraftsmanshipLevelGroup => _craftsmanshipLevelGroup;

        public override ILabelViewAdapter CraftsmanshipLevelLabel => _craftsmanshipLevelLabel;
    }
}
