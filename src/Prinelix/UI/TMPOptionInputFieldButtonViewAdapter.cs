using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// One row of the input map: the action name and one mapping button per controller, made from
    /// a prefab into a container. The row itself is selectable; its tooltip is set in the inspector.
    /// </summary>
    public class TMPOptionInputFieldButtonViewAdapter : USelectableViewAdapter, IOptionInputFieldButtonViewAdapter
    {
        [SerializeField]
        private TMPLabelViewAdapter _label;
        [SerializeField]
        private TMPInputFieldButtonViewAdapter _buttonPrefab;
        [SerializeField]
        private Transform _buttonContainer;
        [SerializeField]
        private string _tooltip = string.Empty;

        private readonly List<IInputFieldButtonViewAdapter> _buttons = new List<IInputFieldButtonViewAdapter>();

        public IList<IInputFieldButtonViewAdapter> Buttons => _buttons;

        public string Text
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public string GetTooltip()
        {
            return _tooltip;
        }

        /// <summary>
        /// Adds a button after the existing ones.
        /// </summary>
        public IInputFieldButtonViewAdapter CreateButton()
        {
            TMPInputFieldButtonViewAdapter button = Instantiate(_buttonPrefab);
            button.transform.SetParent(_buttonContainer, false);
            _buttons.Add(button);

            return button;
        }

        /// <summary>
        /// Chains the buttons left and right in creation order, with no wrap at the ends.
        /// </summary>
        public void SetNavigation()
        {
            for (int i = 0; i < _buttons.Count; i++)
            {
                Transform button = _buttons[i].transform;
                if (i - 1 >= 0)
                {
                    button.SetNavigation(NavigationDirection.Left, _buttons[i - 1].transform);
                }
                if (i + 1 < _buttons.Count)
                {
                    button.SetNavigation(NavigationDirection.Right, _buttons[i + 1].transform);
                }
            }
        }
    }
}
