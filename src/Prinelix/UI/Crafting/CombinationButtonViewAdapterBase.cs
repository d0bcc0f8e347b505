/*
 * Declares the contract for one crafting combination button's view. It covers the name and
 * craftsmanship-level labels, the normal and locked icons, the canvas group, the button, and the
 * prefab and container used to list the required materials.
 */
using Prinelix.Crafting;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Prinelix.UI.Crafting
{
    public abstract class CombinationButtonViewAdapterBase : ViewAdapterBase
    {
        public abstract ILabelViewAdapter NameLabel { get; }

        public abstract IImageViewAdapter Icon { get; }

        public abstract IImageViewAdapter LockedIcon { get; }

        public abstract ICanvasGroupViewAdapter CanvasGroup { get; }

        public abstract IButtonViewAdapter Button { get; }

        public abstract CombinationMaterialPresenter MaterialPrefab { get; }

        public abstract GameObject MaterialsContainer { get; }

        public abstract GameObject CraftsmanshipLevelGroup { get; }

        public abstract ILabelViewAdapter CraftsmanshipLevelLabel { get; }
    }
}
