/*
 * Supplies a do-nothing crafter menu view for when no real view is available. Each view-part
 * property returns a shared null adapter, and the blur mask falls back to Unity's built-in black
 * texture. The two button lists are new empty lists on every read, so anything added to them is
 * lost. The create, destroy and navigation methods only log an error, and the create methods
 * return null. Callers must therefore check for null before using a created button.
 */
using System.Collections.Generic;
using Prinelix.Crafting;
using UnityEngine;

namespace Prinelix.UI.Crafting
{
    public class NullCrafterMenuViewAdapter : CrafterMenuViewAdapterBase
    {
        /// <summary>
        /// Single shared instance, built once when the class is first used.
        /// </summary>
        public static NullCrafterMenuViewAdapter Instance { get; } = new NullCrafterMenuViewAdapter();

        public override ICanvasGroupViewAdapter CanvasGroup => NullViewAdapter<NullCanvasGroupViewAdapter>.Instance;

        public override ICanvasGroupViewAdapter CategoryCanvasGroup => NullViewAdapter<NullCanvasGroupViewAdapter>.Instance;

        public override ICanvasGroupViewAdapter CombinationsCanvasGroup => NullViewAdapter < NullCanvasGroupViewAdapter >.Instance;

        public override IScrollviewViewAdapter Scrollview => NullScrollviewViewAdapter.Instance;

        public override IScrollviewViewAdapter SubcategoriesScrollview => NullScrollviewViewAdapter.Instance;

        public override ILabelViewAdapter CategoryLabel => NullViewAdapter<NullLabelViewAdapter>.Instance;

        public override IGameObjectViewAdapter InfoContainer => NullObject<NullGameObjectViewAdapter>.Instance;

        public override ILabelViewAdapter InfoLabel => NullViewAdapter<NullLabelViewAdapter>.Instance;

        public override ITransformViewAdapter CategoryButtonContainer => NullObject<NullTransformViewAdapter>.Instance;

        public override ILabelButtonViewAdapter NextCategoryButton => NullLabelButtonViewAdapter.Instance;

        public override ILabelButtonViewAdapter PreviousCategoryButton => NullLabelButtonViewAdapter.Instance;

        public override Texture2D BlurMaskTexture => Texture2D.blackTexture;

        /// <summary>
        /// A fresh list on each access, so Add calls on it are discarded and Count is always 0.
        /// </summary>
        public override IList<TMPCraftingSubcategoryButtonViewAdapter> SubcategoryButtons => new List<TMPCraftingSubcategoryButtonViewAdapter>();

        public override IList<CombinationButtonPresenter> CombinationButtons => new List<CombinationButtonPresenter>();

        public override void SetNavigation(CraftingSubcategory currentSubcategory)
        {
            Debug.LogError("NullCrafterMenuViewAdapter::SetNavigation:: Not implemented.");
        }

        public override TMPCraftingSubcategoryButtonViewAdapter CreateSubcategoryButton()
        {
            Debug.LogError("NullCrafterMenuViewAdapter::CreateSubcategoryButton:: Not implemented.");
            // No button exists to hand back, so callers receive null after the logged error.
            return null;
        }

        public override CombinationButtonPresenter CreateCombinationButton()
        {
            Debug.LogError("NullCrafterMenuViewAdapter::CreateCombinationButton:: Not implemented.");
            return null;
        }

        public override void DestroySubcategoryButtons()
        {
            Debug.LogError("NullCrafterMenuViewAdapter::DestroySubcategoryButtons:: Not implemented.");
        }

        public override void DestroyCombinationButtons()
        {
            Debug.LogError("NullCrafterMenuViewAdapter::DestroyCombinationButtons:: Not implemented.");
        }
    }
}
