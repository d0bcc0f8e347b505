/*
 * Hotkey bar that builds one element per hotkey entry up to the layout's capacity, then shows or
 * hides them with a short fade-and-scale animation. Assignment outcomes are forwarded to optional
 * UnityEvents set in the inspector. Initialize must run before Show or Hide, because both iterate
 * the element list it creates.
 */
using Prinelix.Utilities;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix.UI
{
    public class UHotkeyView : HotkeyView
    {

        #region Serialized
        [SerializeField]
        private GameObject _container = null;

        [SerializeField]
        private CanvasGroup _canvasGroup = null;

        [SerializeField]
        private HotkeyElementView _hotkeyElementPrefab = null;

        [SerializeField]
        private GameObject _hotkeyElementContainer = null;

        [SerializeField]
        private HotkeyLayout _layout = null;

        [SerializeField]
        private UnityEvent _assignmentCreated = null;

        [SerializeField]
        private UnityEvent _assignmentRemoved = null;

        [SerializeField]
        private UnityEvent _assignmentFailed = null;
        #endregion

        #region Fields
        private IList<HotkeyElementView> _elements;
        #endregion

        #region Methods
        public override void OnAssignmentCreated()
        {
            // The events are optional; a missing one makes the callback do nothing.
            if (_assignmentCreated == null)
                return;

            _assignmentCreated.Invoke();
        }

        public override void OnAssignmentRemoved()
        {
            if (_assignmentRemoved == null)
                return;

            _assignmentRemoved.Invoke();
        }

        public override void OnAssignmentFailed()
        {
            if (_assignmentFailed == null)
                return;

            _assignmentFailed.Invoke();
        }
               
        public override void Initialize(IEnumerable<HotkeyData> hotkeysData)
        {
            CreateHotkeyElements(hotkeysData);
        }

        private void CreateHotkeyElements(IEnumerable<HotkeyData> hotkeysData)
        {
            // Re-initializing discards every previous element before building the new list.
            _hotkeyElementContainer.transform.DestroyAllChildren();
            _elements = new List<HotkeyElementView>();

            int elementsCreated = 0;

            // Create an element for each hotkey data
            foreach (var data in hotkeysData)
            {
                var newElement = Instantiate(_hotkeyElementPrefab);
                newElement.transform.SetParent(_hotkeyElementContainer.transform, false);
                newElement.Initialize(data);

                _elements.Add(newElement);

                ++elementsCreated;
                // Stops once the count reaches _layout.Elements: with 4, the fourth element gives
                // 4 > 3 and ends the loop; with 0 or less, one element is still created before the
                // check breaks.
                if (elementsCreated > _layout.Elements - 1)
                    break;
            }

            // Apply updated layout
            _layout.DoLayout(_elements);            
        }

        private void Awake()
        {
            // Visibility starts from whether the container is active in the scene.
            Visible = _container.activeSelf;
        }

        public override void Show()
        {
            // Passing true runs the on-complete of any fade still in progress, so an interrupted
            // show ends at full alpha and scale.
            LeanTween.cancel(gameObject, true);

            _container.SetActive(true);

            foreach (var element in _elements)
                element.Show();

            FadeInCanvas_OnBegin();
            // After FadeInCanvas_OnBegin the scale is 0.6, so the tween runs from 0.6 to 1 over
            // 0.15 seconds of unscaled time, which keeps it playing while the game is paused.
            LeanTween.value(gameObject, FadeInCanvas_OnUpdate, _canvasGroup.transform.localScale.x, 1.0f, 0.15f)
                .setOnComplete(FadeInCanvas_OnComplete)
                .setEase(LeanTweenType.easeOutCubic)
                .setIgnoreTimeScale(true);
            
            base.Show();
        }

        public override void Hide()
        {
            LeanTween.cancel(gameObject, true);

            foreach (var element in _elements)
                element.Hide();

            _container.SetActive(false);

            // Leaves the canvas at full alpha and scale so it is not stuck partway through a fade
            // while hidden.
            FadeInCanvas_OnComplete();

            base.Hide();
            base.Hide();
        }

        private void FadeInCanvas_OnBegin()
        {
            _canvasGroup.alpha = 0.0f;
            _canvasGroup.transform.localScale = 0.6f * Vector3.one;
        }

        private void FadeInCanvas_OnUpdate(float value)
        {
            _canvasGroup.alpha = value;
            // Scale follows the value: 0.6 gives 0.84 and 1 gives full size.
            _canvasGroup.transform.localScale = (0.6f + 0.4f * value) * Vector3.one;
        }

        private void FadeInCanvas_OnComplete()
        {
            _canvasGroup.alpha = 1.0f;
            _canvasGroup.transform.localScale = Vector3.one;
        }
        #endregion
    }
}
