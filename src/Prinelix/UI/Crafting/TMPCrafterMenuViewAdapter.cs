/*
 * Drives the crafting menu's UI from scene references set in the inspector. It exposes those
 * references through the base class's abstract adapters. It instantiates subcategory and
 * combination buttons under their containers and keeps them in two lists. SetNavigation reads
 * those lists, so it should run after the buttons for the current view have been created. Hide
 * destroys both button sets, so each Show needs them rebuilt.
 */
using System.Collections.Generic;
using System.Linq;
using Prinelix.Crafting;
using UnityEngine;

namespace Prinelix.UI.Crafting
{
    public class TMPCrafterMenuViewAdapter : CrafterMenuViewAdapterBase
    {
        [SerializeField] private GameObject _crafterPanel;
        [SerializeField] private UCanvasGroupViewAdapter _canvasGroup;
        [SerializeField] private UCanvasGroupViewAdapter _categoryCanvasGroup;
        [SerializeField] private UCanvasGroupViewAdapter _combinationsCanvasGroup;
        [SerializeField] private UScrollviewViewAdapter _scrollview;
        [SerializeField] private UScrollviewViewAdapter _subcategoriesScrollview;
        [SerializeField] private TMPLabelViewAdapter _categoryLabel;
        [SerializeField] private GameObjectViewAdapter _infoContainer;
        [SerializeField] private TMPLabelViewAdapter _infoLabel;
        [SerializeField] private TransformViewAdapter _categoryButtonContainer;
        [SerializeField] private TMPLabelButtonViewAdapter _nextCategoryButton;
        [SerializeField] private TMPLabelButtonViewAdapter _previousCategoryButton;
        [SerializeField] private TMPCraftingSubcategoryButtonViewAdapter _subcategoryButtonPrefab;
        [SerializeField] private Transform _subcategoriesContainer;
        [SerializeField] private CombinationButtonPresenter _combinationButtonPrefab;
        [SerializeField] private Transform _combinationsContainer;
        [SerializeField] private Texture2D _blurMaskTexture;

        /// <summary>
        /// Kept in creation order; SetNavigation depends on this order for left/right links.
        /// </summary>
        private List<TMPCraftingSubcategoryButtonViewAdapter> _subcategoryButtons = new List<TMPCraftingSubcategoryButtonViewAdapter>();
        /// <summary>
        /// Kept in creation order; up/down links between combinations follow this order.
        /// </summary>
        private List<CombinationButtonPresenter> _combinationButtons = new List<CombinationButtonPresenter>();

        public override ICanvasGroupViewAdapter CanvasGroup => _canvasGroup;

        public override ICanvasGroupViewAdapter CategoryCanvasGroup => _categoryCanvasGroup;

        public override ICanvasGroupViewAdapter CombinationsCanvasGroup => _combinationsCanvasGroup;

        public override IScrollviewViewAdapter Scrollview => _scrollview;

        public override IScrollviewViewAdapter SubcategoriesScrollview => _subcategoriesScrollview;

        public override ILabelViewAdapter CategoryLabel => _categoryLabel;

        public override IGameObjectViewAdapter InfoContainer => _infoContainer;

        public override ILabelViewAdapter InfoLabel => _infoLabel;

        public override ITransformViewAdapter CategoryButtonContainer => _categoryButtonContainer;

        public override ILabelButtonViewAdapter NextCategoryButton => _nextCategoryButton;

        public override ILabelButtonViewAdapter PreviousCategoryButton => _previousCategoryButton;

        public override Texture2D BlurMaskTexture => _blurMaskTexture;

        public override IList<TMPCraftingSubcategoryButtonViewAdapter> SubcategoryButtons => _subcategoryButtons;

        public override IList<CombinationButtonPresenter> CombinationButtons => _combinationButtons;

        public override void Show()
        {
            // The panel is activated before the base Show runs, so it is already active when that
            // runs.
            _crafterPanel.SetActive(true);
            base.Show();
        }

        public override void Hide()
        {
            _crafterPanel.SetActive(false);
            // Buttons are removed on hide, so the next Show starts from empty lists and
            // containers.
            DestroySubcategoryButtons();
            DestroyCombinationButtons();
            base.Hide();
        }

        public override TMPCraftingSubcategoryButtonViewAdapter CreateSubcategoryButton()
        {
            var button = Instantiate(_subcategoryButtonPrefab);
            button.transform.SetParent(_subcategoriesContainer.transform, false);
            // Each new subcategory button goes to the front of its container. The list index and
            // the sibling order therefore run in opposite directions.
            button.transform.SetAsFirstSibling();
            _subcategoryButtons.Add(button);
            return button;
        }

        public override CombinationButtonPresenter CreateCombinationButton()
        {
            var button = Instantiate(_combinationButtonPrefab);
            // Unlike subcategory buttons, combinations keep instantiation order among their
            // siblings.
            button.transform.SetParent(_combinationsContainer.transform, false);
            _combinationButtons.Add(button);
            return button;
        }

        public override void DestroySubcategoryButtons()
        {
            // Container children are handed to the immediate-destroy helper first, then the
            // tracking list is cleared so it holds no destroyed buttons.
            Prinelix.Utilities.BravaNia.DestroyAllChildrenImmediate(_subcategoriesContainer.transform);
            _subcategoryButtons.Clear();
        }

        public override void DestroyCombinationButtons()
        {
            // This uses the plain destroy helper rather than the immediate one used for
            // subcategories, then clears the list.
            Prinelix.Utilities.BravaNia.DestroyAllChildren(_combinationsContainer.transform);
            _combinationButtons.Clear();
        }

        public override void SetNavigation(CraftingSubcategory currentSubcategory)
        {
            // Matches by subcategory name. If currentSubcategory is null or no button matches, the
            // result is null, and both the category buttons and the first combination then have no
            // link back to a subcategory.
            var currentSubcategoryButton = _subcategoryButtons.FirstOrDefault(subcategoryButton => subcategoryButton.Subcategory.Name == currentSubcategory?.Name);
            var firstSubcategory = currentSubcategoryButton?.transform;
            // The first unlocked combination is the only target for Down from a subcategory.
            // Locked ones are never navigation targets.
            var firstUnlockedCombination = _combinationButtons.FirstOrDefault(combinationButton => combinationButton.Combination.Unlocked)?.transform;
            for (int i = 0; i < _subcategoryButtons.Count; i++)
            {
                var currentButton = _subcategoryButtons[i];

                // Up to next category button
                currentButton.transform.SetNavigation(NavigationDirection.Up, _nextCategoryButton.transform);

                // Down to combinations
                currentButton.transform.SetNavigation(NavigationDirection.Down, (CombinationsCanvasGroup.Interactable && firstUnlockedCombination != null) ? firstUnlockedCombination : null);

                // Left to next subcategory
                int nextSubcategoryButtonIndex = i + 1;
                // A newer button sits before older ones in the container, so index i+1 is the one
                // Left reaches. The last button gets null, leaving Left unlinked.
                var nextSubcategoryButton = (nextSubcategoryButtonIndex < _subcategoryButtons.Count) ? _subcategoryButtons[nextSubcategoryButtonIndex] : null;
                currentButton.SetNavigation(NavigationDirection.Left, nextSubcategoryButton);

                // Right to previous subcategory
                int previousSubcategoryButtonIndex = i - 1;
                // Index 0 has no previous button, so Right is set to null.
                var previousSubcategoryButton = (previousSubcategoryButtonIndex >= 0) ? _subcategoryButtons[previousSubcategoryButtonIndex] : null;
                currentButton.SetNavigation(NavigationDirection.Right, previousSubcategoryButton);
            }

            for (int i = 0; i < _combinationButtons.Count; i++)
            {
                var currentButton = _combinationButtons[i];

                // Up to previous unlocked combination
                int previousCombinationButtonIndex = GetPreviousCombination(_combinationButtons, i);
                // If no unlocked combination lies above, Up returns to the current subcategory
                // button, which may be null.
                var previousCombinationButton = (previousCombinationButtonIndex != -1) ? _combinationButtons[previousCombinationButtonIndex].transform : firstSubcategory;
                currentButton.transform.SetNavigation(NavigationDirection.Up, previousCombinationButton);

                // Down to next combination
                int nextCombinationButtonIndex = GetNextCombination(_combinationButtons, i);
                // Null on the last unlocked combination, so Down leads nowhere.
                var nextCombinationButton = (nextCombinationButtonIndex != -1) ? _combinationButtons[nextCombinationButtonIndex].transform : null;
                currentButton.transform.SetNavigation(NavigationDirection.Down, nextCombinationButton);
            }

            // Set category navigation
            _nextCategoryButton.transform.SetNavigation(NavigationDirection.Left, _previousCategoryButton.transform);
            // Both category buttons lead Down to the current subcategory button, not to the first
            // one in the list.
            _nextCategoryButton.transform.SetNavigation(NavigationDirection.Down, firstSubcategory);
            _previousCategoryButton.transform.SetNavigation(NavigationDirection.Right, _nextCategoryButton.transform);
            _previousCategoryButton.transform.SetNavigation(NavigationDirection.Down, firstSubcategory);
        }

        /// <summary>
        /// Scans forward, recursing past locked combinations, and returns the first unlocked index
        /// after startingIndex, or -1. Example with Unlocked = [true, false, true] and
        /// startingIndex 0: index 1 is locked, so it recurses and returns 2. From startingIndex 2
        /// it returns -1.
        /// </summary>
        private int GetNextCombination(IList<CombinationButtonPresenter> combinationButtons, int startingIndex)
        {
            var nextCombinationButtonIndex = startingIndex + 1;
            if (nextCombinationButtonIndex < combinationButtons.Count)
            {
                return (combinationButtons[nextCombinationButtonIndex].Combination.Unlocked)
                    ? nextCombinationButtonIndex
                    : GetNextCombination(combinationButtons, nextCombinationButtonIndex);
            }

            return -1;
        }

        /// <summary>
        /// The mirror of GetNextCombination, scanning backward. With [true, false, true] and
        /// startingIndex 2 it skips index 1 and returns 0, and from startingIndex 0 it returns -1.
        /// </summary>
        private int GetPreviousCombination(IList<CombinationButtonPresenter> combinationButtons, int startingIndex)
        {
            var previousCombinationButtonIndex = startingIndex - 1;
            if (previousCombinationButtonIndex >= 0)
            {
                return (combinationButtons[previousCombinationButtonIndex].Combination.Unlocked)
                    ? previousCombinationButtonIndex
                    : GetPreviousCombination(combinationButtons, previousCombinationButtonIndex);
            }
            return -1;
        }
    }
}
