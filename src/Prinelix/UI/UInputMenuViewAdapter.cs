/*
 * Builds and wires the input mapping menu's UI for InputMenuPresenter. Awake finds the presenter
 * and passes it this adapter, after which the Create methods instantiate prefabs under a category
 * header's elements container. Input field rows created this way are kept in a list, so
 * DestroyInputFields can remove them. SetNavigation links those rows up and down, left to the
 * input menu button, and past the last row to the default button. Show and Hide keep the menu
 * GameObject's active state equal to Visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.UI
{
    public class UInputMenuViewAdapter : ViewAdapterBase, IInputMenuViewAdapter
    {
        [SerializeField]
        private GameObject _inputMenuGameObject = default;
        [SerializeField]
        private GameObject _inputMenuButton = default;
        [SerializeField]
        private Transform _categoriesContainer = default;
        [SerializeField]
        private TMPLabelButtonViewAdapter _defaultButton = default;
        [SerializeField]
        private UScrollviewViewAdapter _scrollview = default;
        [SerializeField]
        private TMPOptionButtonViewAdapter _inputOptionButtonPrefab = default;
        [SerializeField]
        private TMPOptionSliderViewAdapter _inputOptionSliderPrefab = default;
        [SerializeField]
        private TMPInputMapCategoryHeader _inputMapCategorySubheaderPrefab = default;
        [SerializeField]
        private TMPOptionInputFieldButtonViewAdapter _inputFieldPrefab = default;
        [SerializeField]
        private USelectableViewAdapter _controllerLayoutImagePrefab = default;


        /// <summary>
        /// _inputFieldButtons is filled by CreateInputField. Each Destroy method below destroys the
        /// objects in one of these lists and then empties it.
        /// </summary>
        private List<IOptionButtonViewAdapter> _inputOptionButtons = new List<IOptionButtonViewAdapter>();
        private List<IOptionSliderViewAdapter> _inputOptionSliders = new List<IOptionSliderViewAdapter>();
        private List<IOptionInputFieldButtonViewAdapter> _inputFieldButtons = new List<IOptionInputFieldButtonViewAdapter>();

        public Transform CategoriesContainer => _categoriesContainer;

        public ILabelButtonViewAdapter DefaultButton => _defaultButton;

        public IScrollviewViewAdapter Scrollview => _scrollview;

        private void Awake()
        {
            // Requires an InputMenuPresenter in the scene. Visible is then synced from the menu
            // object's own active flag, so the first Show or Hide starts from the real state.
            InputMenuPresenter menu = FindObjectOfType<InputMenuPresenter>();
            menu.Initialize(this);

            Visible = _inputMenuGameObject.activeSelf;
        }

        public override void Show()
        {
            base.Show();

            // Setting active from Visible after base.Show keeps the GameObject matching whatever
            // state the base left.
            _inputMenuGameObject.SetActive(Visible);
        }

        public override void Hide()
        {
            base.Hide();

            _inputMenuGameObject.SetActive(Visible);
        }

        public IInputMapCategoryHeader CreateInputCategorySubheader(IOptionCategoryHeader header)
        {
            IInputMapCategoryHeader mapCategory = Instantiate(_inputMapCategorySubheaderPrefab);
            // Passing false keeps the prefab's local position, rotation and scale under the new
            // parent instead of preserving its world placement.
            mapCategory.transform.SetParent(header.ElementsContainer, false);

            return mapCategory;
        }

        public IOptionButtonViewAdapter CreateInputOptionButton(IOptionCategoryHeader header)
        {
            IOptionButtonViewAdapter element = Instantiate(_inputOptionButtonPrefab);
            element.transform.SetParent(header.ElementsContainer, false);

            return element;
        }

        public IOptionSliderViewAdapter CreateInputOptionSlider(IOptionCategoryHeader header)
        {
            IOptionSliderViewAdapter element = Instantiate(_inputOptionSliderPrefab);
            element.transform.SetParent(header.ElementsContainer, false);

            return element;
        }

        public IOptionInputFieldButtonViewAdapter CreateInputField(IOptionCategoryHeader header)
        {
            IOptionInputFieldButtonViewAdapter element = Instantiate(_inputFieldPrefab);
            element.transform.SetParent(header.ElementsContainer, false);
            // Moves the new field below the container's earlier children and records it. The
            // on-screen order then matches the list order that SetNavigation walks.
            element.transform.SetAsLastSibling();

            _inputFieldButtons.Add(element);

            return element;
        }

        public ISelectableViewAdapter CreateControllerLayoutImage(IOptionCategoryHeader header)
        {
            // Not recorded in any list; the caller holds the only reference to the returned
            // element.
            USelectableViewAdapter element = Instantiate(_controllerLayoutImagePrefab);
            element.transform.SetParent(header.ElementsContainer, false);

            return element;
        }

        public void DestroyInputOptionButtons()
        {
            for (int i = 0; i < _inputOptionButtons.Count; i++)
            {
                IOptionButtonViewAdapter element = _inputOptionButtons[i];
                // Destroys each element's whole GameObject. Clear then drops the now-stale
                // references, so a later call does not touch them again.
                element.transform.gameObject.Destroy();
            }

            _inputOptionButtons.Clear();
        }

        public void DestroyInputOptionSliders()
        {
            for (int i = 0; i < _inputOptionSliders.Count; i++)
            {
                IOptionSliderViewAdapter element = _inputOptionSliders[i];
                element.transform.gameObject.Destroy();
            }

            _inputOptionSliders.Clear();
        }

        public void DestroyInputFields()
        {
            for (int i = 0; i < _inputFieldButtons.Count; i++)
            {
                IOptionInputFieldButtonViewAdapter element = _inputFieldButtons[i];
                element.transform.gameObject.Destroy();
            }

            _inputFieldButtons.Clear();
        }

        public void SetNavigation(IList<IOptionCategoryHeader> categories)
        {
            // Finds the control mapping category by comparing each Id with the hash code of its
            // label key. If none matches, IndexOf returns -1 and no previous category is chosen.
            IOptionCategoryHeader inputCategory = categories.FirstOrDefault(category => category.Id == "OPTIONS_INPUT_MENU_LABEL_CONTROL_MAPPING".GetHashCode());
            IOptionCategoryHeader previousInputCategory = null;

            int i = categories.IndexOf(inputCategory);
            int previousIndex = i - 1;
            // The category just before the mapping one supplies the target above the first input
            // field: the last child of its container. If the mapping category is first or absent,
            // that target stays null.
            if (previousIndex >= 0)
            {
                previousInputCategory = categories[previousIndex];
            }

            Transform inputFieldEntry = null;
            if (previousInputCategory != null && previousInputCategory.ElementsContainer.childCount > 0)
            {
                inputFieldEntry = previousInputCategory.ElementsContainer.GetChild(previousInputCategory.ElementsContainer.childCount - 1);
            }

            for (int j = 0; j < _inputFieldButtons.Count; j++)
            {
                // The cast holds because CreateInputField is the only method here that adds to
                // this list, and it instantiates the TMP prefab.
                TMPOptionInputFieldButtonViewAdapter entry = (TMPOptionInputFieldButtonViewAdapter)_inputFieldButtons[j];

                entry.transform.SetNavigation(NavigationDirection.Left, _inputMenuButton.transform);

                int upIndex = j - 1;
                // Example with three fields: field 0 goes up to the previous category's last entry
                // and down to field 1; field 1 links to fields 0 and 2; field 2 goes down to the
                // default button.
                Transform up = upIndex >= 0 ? _inputFieldButtons[upIndex].transform : inputFieldEntry;
                entry.transform.SetNavigation(NavigationDirection.Up, up);

                int downIndex = j + 1;
                Transform down = downIndex < _inputFieldButtons.Count ? _inputFieldButtons[downIndex].transform : _defaultButton.transform;
                entry.transform.SetNavigation(NavigationDirection.Down, down);

                // The row's first two buttons get the same up and down targets as the row, so
                // vertical moves from either button reach the neighbouring row. The row must
                // therefore have at least two buttons.
                var loadButton = entry.Buttons[0];
                var resetButton = entry.Buttons[1];

                loadButton.transform.SetNavigation(NavigationDirection.Up, up);
                loadButton.transform.SetNavigation(NavigationDirection.Down, down);

                resetButton.transform.SetNavigation(NavigationDirection.Up, up);
                resetButton.transform.SetNavigation(NavigationDirection.Down, down);
            }
        }
    }
}
