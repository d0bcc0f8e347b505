using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A base implemenation class for a radial menu element.
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TView"></typeparam>
    public abstract class RadialMenuElementBase<TModel, TView> : MonoBehaviour, IRadialMenuElement<TModel>
        where TModel : class, IRadialMenuModel
        where TView : IRadialMenuElementViewAdapter
    {
        #region Fields

        [SerializeField]
        private TView _view;

        private TModel _selectedValue;
        private IList<TModel> _data;
        private int _selectedIndex;

        #endregion

        #region Properties

        /// <summary>
        /// This element's view.
        /// </summary>
        protected TView View => _view;

        /// <summary>
        /// The currently selected value from this element.
        /// </summary>
        public TModel SelectedValue => _selectedValue;

        /// <summary>
        /// The data this element is representing.
        /// </summary>
        protected IList<TModel> Data => _data;

        /// <summary>
        /// This element's index in the parent.
        /// </summary>
        protected int SelectedIndex => _selectedIndex;
        #endregion

        #region Methods
        /// <summary>
        /// Initialize the radial menu element with the selectable values.
        /// </summary>
        /// <param name="data">A listing of selectable data values that this element can display and choose from.</param>
        public virtual void Initialize(IList<TModel> data)
        {
            _data = data;
            _selectedIndex = 0;
            // A null or empty list leaves SelectedValue null, which later code reading its Value
            // does not handle.
            _selectedValue = _data?.Count > 0 ? _data.First() : null;
        }

        /// <summary>
        /// This element has been selected.
        /// </summary>
        public void Enter()
        {
            _view.Selectable.Select();
        }

        /// <summary>
        /// This element has lost its selected status.
        /// </summary>
        public void Exit()
        {
            _view.Selectable.Deselect();
        }

        /// <summary>
        /// Navigate one item to the left in the dataset.
        /// </summary>
        /// <returns><see langword="true"/> if this element was successful in navigating left; otherwise <see langword="false"/>.</returns>
        public virtual bool NavigateLeft()
        {
            // Steps back with wrap-around: with 3 items, index 0 goes to 2.
            var index = _selectedIndex - 1;
            if (index < 0)
            {
                index = _data.Count - 1;
            }
            // With one item the index comes back to itself, so this returns false and nothing
            // changes.
            if (_selectedIndex != index)
            {
                _selectedIndex = index;
                _selectedValue = _data[_selectedIndex];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Navigate one item to the right in the dataset.
        /// </summary>
        /// <returns><see langword="true"/> if this element was successful in navigating right; otherwise <see langword="false"/>.</returns>
        public virtual bool NavigateRight()
        {
            // Steps forward with wrap-around: with 3 items, index 2 goes to 0.
            var index = _selectedIndex + 1;
            // Both navigation methods read _data.Count, so Initialize must have been given a list.
            if (index > _data.Count - 1)
            {
                index = 0;
            }
            if (_selectedIndex != index)
            {
                _selectedIndex = index;
                _selectedValue = _data[_selectedIndex];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Explicit implementation exposing the MonoBehaviour transform through the interface.
        /// </summary>
        Transform IRadialMenuElement<TModel>.transform => base.transform;
        #endregion
    }
}
