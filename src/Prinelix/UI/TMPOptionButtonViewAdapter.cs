using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// An option that cycles through its elements: the button label shows the option's name and a
    /// second label the selected element. A click selects the next element, wrapping round.
    /// </summary>
    public class TMPOptionButtonViewAdapter : TMPLabelButtonViewAdapter, IOptionButtonViewAdapter
    {
        [SerializeField]
        private TMPLabelViewAdapter _selectedLabel;

        private List<IOptionElementData> _elements = new List<IOptionElementData>();
        private int _selectedIndex;

        public event Action<IOptionButtonViewAdapter> SelectionChanged;

        public IReadOnlyList<IOptionElementData> Elements => _elements;

        public IOptionElementData SelectedElement => _selectedIndex >= 0 && _selectedIndex < _elements.Count ? _elements[_selectedIndex] : null;

        /// <summary>
        /// A new index shows its element and raises SelectionChanged; setting the same index does
        /// neither.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex == value)
                {
                    return;
                }

                _selectedIndex = value;
                RefreshSelectedLabel();

                SelectionChanged?.Invoke(this);
            }
        }

        /// <summary>
        /// The text of the selected element; setting it selects the first element with that text.
        /// </summary>
        public string SelectedText
        {
            get { return SelectedElement?.Text; }
            set { SelectedIndex = _elements.FindIndex(element => element.Text == value); }
        }

        /// <summary>
        /// Replaces the elements; the selected index is kept.
        /// </summary>
        public void Initialize(IEnumerable<IOptionElementData> items)
        {
            _elements = items.ToList();
            RefreshSelectedLabel();
        }

        /// <summary>
        /// The tooltip of the selected element.
        /// </summary>
        public string GetTooltip()
        {
            IOptionElementData element = SelectedElement;
            return element != null ? element.Tooltip : string.Empty;
        }

        public override void PerformClick()
        {
            if (_elements.Count > 0)
            {
                SelectedIndex = (_selectedIndex + 1) % _elements.Count;
            }

            base.PerformClick();
        }

        public override void ClearEventSubscribers()
        {
            SelectionChanged = null;

            base.ClearEventSubscribers();
        }

        private void RefreshSelectedLabel()
        {
            IOptionElementData element = SelectedElement;
            _selectedLabel.Text = element != null ? element.Text : string.Empty;
        }
    }
}
