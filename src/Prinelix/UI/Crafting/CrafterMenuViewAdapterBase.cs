/*
 * Declares, as abstract members, the view pieces a crafting menu works with. These are canvas
 * groups for the whole menu, categories and combinations, two scroll views, labels, the info
 * panel, category navigation buttons, a blur mask texture, and the current lists of subcategory
 * and combination buttons. A concrete subclass supplies each of them. It also decides how buttons
 * are created and destroyed, and how navigation is set up for the current subcategory.
 */
using Prinelix.Crafting;
using Prinelix.Utilities;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI.Crafting
{
    public abstract class CrafterMenuViewAdapterBase : ViewAdapterBase
    {
        public abstract ICanvasGroupViewAdapter  CanvasGroup { get; }
        public abstract ICanvasGroupViewAdapter  CategoryCanvasGroup { get; }
        public abstract ICanvasGroupViewAdapter  CombinationsCanvasGroup { get; }
        public abstract IScrollviewViewAdapter   Scrollview { get; }
        public abstract IScrollviewViewAdapter   SubcategoriesScrollview { get; }
        public abstract ILabelViewAdapter        CategoryLabel { get; }
        public abstract IGameObjectViewAdapter   InfoContainer { get; }
        public abstract ILabelViewAdapter        InfoLabel { get; }
        public abstract ITransformViewAdapter    CategoryButtonContainer { get; }
        public abstract ILabelButtonViewAdapter  NextCategoryButton { get; }
        public abstract ILabelButtonViewAdapter  PreviousCategoryButton { get; }
        public abstract Texture2D BlurMaskTexture { get; }
        /// <summary>
        /// Both button lists are read through IList; how the Create and Destroy methods below
        /// change them is left to the subclass.
        /// </summary>
        public abstract IList<TMPCraftingSubcategoryButtonViewAdapter>  SubcategoryButtons { get; }
        public abstract IList<CombinationButtonPresenter>               CombinationButtons { get; }

        public abstract TMPCraftingSubcategoryButtonViewAdapter CreateSubcategoryButton();
        public abstract CombinationButtonPresenter              CreateCombinationButton();
        public abstract void DestroySubcategoryButtons();
        public abstract void DestroyCombinationButtons();

        /// <summary>
        /// Receives the subcategory now shown, so the subclass can build navigation around it.
        /// </summary>
        public abstract void SetNavigation(CraftingSubcategory currentSubcategory);
    }
}
