using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// Base presenter for a radial menu: one element per data list, spread evenly around a ring,
    /// chosen with the radial menu axes and clicked with the UI confirm and secondary buttons.
    /// </summary>
    /// <typeparam name="TModel">The data one element choice stands for.</typeparam>
    /// <typeparam name="TElement">The element component made from the view's ElementPrefab.</typeparam>
    /// <typeparam name="TView">The view adapter.</typeparam>
    public abstract class RadialMenuPresenterBase<TModel, TElement, TView> : ControllerBase
        where TModel : class, IRadialMenuModel
        where TElement : Component, IRadialMenuElement<TModel>
        where TView : RadialMenuViewAdapterBase<TModel, TElement>
    {
        #region Fields
        /// <summary>
        /// How far the accumulated stick or mouse direction must reach before it picks an element.
        /// </summary>
        private const float SELECT_THRESHOLD = 0.5f;

        [SerializeField]
        private TView _view;

        /// <summary>
        /// The least number of positions on the ring; more elements than this spread wider.
        /// </summary>
        [SerializeField]
        private int _elementLayoutCount;

        private readonly List<TElement> _activeElements = new List<TElement>();
        private readonly List<TElement> _createdElements = new List<TElement>();
        private readonly Stack<TElement> _pooledElements = new Stack<TElement>();
        private readonly Dictionary<TElement, float> _fixedAngles = new Dictionary<TElement, float>();
        private readonly Dictionary<TElement, float> _angles = new Dictionary<TElement, float>();
        private readonly List<Transform> _activePlaceholders = new List<Transform>();
        private readonly Stack<Transform> _pooledPlaceholders = new Stack<Transform>();

        private TElement _currentElement;
        private Vector2 _direction;
        #endregion

        #region Properties
        public TView View => _view;

        /// <summary>
        /// The player whose radial menu axes and buttons drive this menu.
        /// </summary>
        public Rewired.Player Input { get; set; }

        /// <summary>
        /// Shown in the title label while no element is under the selector.
        /// </summary>
        public string Title { get; set; }

        public int ElementLayoutCount
        {
            get { return _elementLayoutCount; }
            set { _elementLayoutCount = value; }
        }

        /// <summary>
        /// The element under the selector, or null.
        /// </summary>
        public TElement CurrentElement => _currentElement;

        public IEnumerable<TElement> ActiveElements => _activeElements;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the selector moves onto an element, when the choice within the element
        /// changes, and by SelectCurrentElement.
        /// </summary>
        public event Action<IRadialMenuElement<TModel>> SelectionChanged;
        public event Action<IRadialMenuElement<TModel>> ElementClick;
        public event Action<IRadialMenuElement<TModel>> ElementSecondaryClick;

        protected virtual void OnSelectionChanged(TElement element)
        {
            SelectionChanged?.Invoke(element);
        }

        protected virtual void OnElementClick(TElement element)
        {
            ElementClick?.Invoke(element);
        }

        protected virtual void OnElementSecondaryClick(TElement element)
        {
            ElementSecondaryClick?.Invoke(element);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The player UI hands over the view it made from the prefab named beside this presenter.
        /// </summary>
        public override void SetView(ViewAdapterBase view)
        {
            _view = view as TView;
        }

        protected virtual void Start()
        {
            Clear();
        }

        /// <summary>
        /// Replaces the elements with one element per data list. Shown on the next Show or Refresh.
        /// </summary>
        public virtual void Initialize(IList<IList<TModel>> data)
        {
            Clear();

            if (data == null)
            {
                return;
            }

            for (int i = 0; i < data.Count; i++)
            {
                TElement element = _pooledElements.Count > 0 ? _pooledElements.Pop() : CreateElement();
                element.Initialize(data[i]);
                _activeElements.Add(element);
            }
        }

        public virtual void Show()
        {
            _direction = Vector2.zero;
            View.Show();
            View.CanvasGroup.Alpha = 1.0f;
            Layout();
        }

        public virtual void Hide()
        {
            View.Hide();
            Clear();
        }

        /// <summary>
        /// Lays the elements out again after Initialize while open. The selector keeps its
        /// direction, so the next UpdateSelector picks the element now at that position.
        /// </summary>
        public void Refresh()
        {
            Layout();
        }

        /// <summary>
        /// Called once a frame while open: moves the selector with the radial menu axes and raises
        /// the click events for the element under it.
        /// </summary>
        public void UpdateSelector()
        {
            if (Input == null || _activeElements.Count == 0)
            {
                return;
            }

            // Stick and mouse movement add up to one direction, so a mouse can steer as well.
            Vector2 delta = new Vector2(Input.GetAxis(RewiredAction.Radial_Menu_Horizontal), Input.GetAxis(RewiredAction.Radial_Menu_Vertical));
            _direction = Vector2.ClampMagnitude(_direction + delta, 1.0f);

            if (_direction.magnitude >= SELECT_THRESHOLD)
            {
                // 0 degrees is up, growing clockwise.
                float angle = Mathf.Repeat(Mathf.Atan2(_direction.x, _direction.y) * Mathf.Rad2Deg, 360.0f);
                TElement closest = GetClosestElement(angle);
                if (closest != _currentElement)
                {
                    Element_Enter(closest);
                }
            }

            if (_currentElement == null)
            {
                return;
            }

            if (Input.GetButtonDown(RewiredAction.UI_Confirm))
            {
                OnElementClick(_currentElement);
            }
            else if (Input.GetButtonDown(RewiredAction.UI_Secondary))
            {
                OnElementSecondaryClick(_currentElement);
            }
        }

        /// <summary>
        /// Steps back through the choices of the element under the selector.
        /// </summary>
        public void NavigateLeft()
        {
            if (_currentElement != null && _currentElement.NavigateLeft())
            {
                Element_Enter(_currentElement);
            }
        }

        /// <summary>
        /// Steps forward through the choices of the element under the selector.
        /// </summary>
        public void NavigateRight()
        {
            if (_currentElement != null && _currentElement.NavigateRight())
            {
                Element_Enter(_currentElement);
            }
        }

        /// <summary>
        /// Raises SelectionChanged for the element under the selector, if any.
        /// </summary>
        public void SelectCurrentElement()
        {
            if (_currentElement == null)
            {
                return;
            }

            OnSelectionChanged(_currentElement);
        }

        /// <summary>
        /// Puts an element made elsewhere into the ring at the given index (or last); it is not
        /// pooled when cleared.
        /// </summary>
        protected void InsertElement(TElement element, int index)
        {
            _activeElements.Remove(element);
            _fixedAngles.Remove(element);
            _activeElements.Insert(Mathf.Clamp(index, 0, _activeElements.Count), element);
        }

        /// <summary>
        /// Puts an element made elsewhere at a fixed angle (degrees, 0 is up, clockwise); the other
        /// elements keep their even spread. With layout true the ring is laid out at once.
        /// </summary>
        protected void InsertElementAtAngle(TElement element, float angle, bool layout)
        {
            _activeElements.Remove(element);
            _activeElements.Add(element);
            _fixedAngles[element] = Mathf.Repeat(angle, 360.0f);

            if (layout)
            {
                Layout();
            }
        }

        /// <summary>
        /// Spreads the elements evenly over ElementLayoutCount positions (or more), starting at the
        /// top; when a fixed angle falls on one of those positions, the spread turns by half a
        /// step so nothing overlaps it.
        /// </summary>
        protected virtual void Layout()
        {
            ReleasePlaceholders();
            _angles.Clear();

            int count = _activeElements.Count - _fixedAngles.Count;
            int positions = Mathf.Max(_elementLayoutCount, count);
            float step = positions > 0 ? 360.0f / positions : 0.0f;
            float offset = 0.0f;
            foreach (float fixedAngle in _fixedAngles.Values)
            {
                if (step > 0.0f && Mathf.Approximately(Mathf.Repeat(fixedAngle + step * 0.5f, step), step * 0.5f))
                {
                    offset = step * 0.5f;
                }
            }

            int index = 0;
            for (int i = 0; i < _activeElements.Count; i++)
            {
                TElement element = _activeElements[i];
                float angle;
                if (!_fixedAngles.TryGetValue(element, out angle))
                {
                    angle = offset + step * index;
                    index++;
                }

                _angles[element] = angle;
                PlaceElement(element, angle);
            }

            View.TitleLabel.Text = Title;
        }

        /// <summary>
        /// Returns every element to the pool and leaves nothing under the selector.
        /// </summary>
        protected virtual void Clear()
        {
            if (_currentElement != null)
            {
                _currentElement.Exit();
                _currentElement = null;
            }

            for (int i = 0; i < _activeElements.Count; i++)
            {
                TElement element = _activeElements[i];
                element.transform.SetParent(View.PooledElementContainer.Transform, false);
                if (_createdElements.Contains(element))
                {
                    _pooledElements.Push(element);
                }
            }
            _activeElements.Clear();
            _fixedAngles.Clear();
            _angles.Clear();
            ReleasePlaceholders();

            View.TitleLabel.Text = Title;
            View.DescriptionLabel.Text = string.Empty;
            View.DetailsCanvasGroup.Alpha = 0.0f;
        }

        /// <summary>
        /// Moves the selector onto the element, shows its details and raises SelectionChanged.
        /// </summary>
        protected virtual void Element_Enter(TElement element)
        {
            if (_currentElement != null && _currentElement != element)
            {
                _currentElement.Exit();
            }
            _currentElement = element;
            element.Enter();

            float angle;
            if (_angles.TryGetValue(element, out angle))
            {
                View.SelectorImage.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -angle);
            }

            TModel value = element.SelectedValue;
            View.TitleLabel.Text = value != null ? value.GetDisplayName() : string.Empty;
            View.DescriptionLabel.Text = value != null ? value.GetDescription() : string.Empty;
            View.DetailsCanvasGroup.Alpha = 1.0f;

            OnSelectionChanged(element);
        }

        private TElement CreateElement()
        {
            TElement element = Instantiate(View.ElementPrefab);
            _createdElements.Add(element);
            return element;
        }

        private TElement GetClosestElement(float angle)
        {
            TElement closest = null;
            float closestDistance = float.MaxValue;
            for (int i = 0; i < _activeElements.Count; i++)
            {
                float elementAngle;
                if (!_angles.TryGetValue(_activeElements[i], out elementAngle))
                {
                    continue;
                }

                float distance = Mathf.Abs(Mathf.DeltaAngle(angle, elementAngle));
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closest = _activeElements[i];
                }
            }
            return closest;
        }

        /// <summary>
        /// Puts the element on a position of the ring: the placeholder's prefab offset turned by
        /// the angle about the centre.
        /// </summary>
        private void PlaceElement(TElement element, float angle)
        {
            Transform prefab = View.ElementPlaceholderPrefab.Transform;
            Transform placeholder = _pooledPlaceholders.Count > 0 ? _pooledPlaceholders.Pop() : Instantiate(prefab);
            placeholder.SetParent(View.ElementContainer.Transform, false);
            placeholder.localPosition = Quaternion.Euler(0.0f, 0.0f, -angle) * prefab.localPosition;
            _activePlaceholders.Add(placeholder);

            element.transform.SetParent(placeholder, false);
            element.transform.localPosition = Vector3.zero;
        }

        private void ReleasePlaceholders()
        {
            for (int i = 0; i < _activePlaceholders.Count; i++)
            {
                Transform placeholder = _activePlaceholders[i];
                // Elements still parented here go back to the pool container with it.
                placeholder.SetParent(View.PooledElementContainer.Transform, false);
                _pooledPlaceholders.Push(placeholder);
            }
            _activePlaceholders.Clear();
        }
        #endregion
    }
}
