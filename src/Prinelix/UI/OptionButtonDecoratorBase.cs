/*
 * Passes the option-button interface through to a wrapped instance, so a subclass can attach extra
 * data while still acting as an ordinary option button. The constructor subscribes to the wrapped
 * button's events and re-raises each one from the wrapper. Property reads and writes, and the
 * show, hide, click, select and initialize calls, go straight to the inner button, so both objects
 * always share one state.
 */
using Smooth.Collections;
using System.Collections.Generic;

namespace Prinelix.UI
{
	public abstract class OptionButtonDecoratorBase : IOptionButtonViewAdapter
	{
		private readonly IOptionButtonViewAdapter _button;

		protected OptionButtonDecoratorBase(IOptionButtonViewAdapter button)
		{
			_button = button;

			// This class never removes these subscriptions itself, so the inner button holds
			// references to the wrapper for as long as it keeps these handlers.
			_button.ShowView += () => ShowView?.Invoke();
			_button.HideView += () => HideView?.Invoke();
			// The inner sender is replaced with this wrapper, so handlers receive the decorator
			// and can cast it to a subclass such as JoystickOptionButton.
			_button.Click += (sender) => Click?.Invoke(this);
			_button.Selected += (sender) => Selected?.Invoke(this);
			_button.SelectionChanged += (sender) => SelectionChanged?.Invoke(this);
			_button.MouseEnter += (sender) => MouseEnter?.Invoke(this);
			_button.MouseLeave += (sender) => MouseLeave?.Invoke(this);
		}

		public UnityEngine.Transform transform => _button.transform;
		public bool Visible => _button.Visible;
		public bool Enabled { get => _button.Enabled; set => _button.Enabled = value; }
		public bool Interactable { get => _button.Interactable; set => _button.Interactable = value; }
		public string Text { get => _button.Text; set => _button.Text = value; }
		public string GetTooltip() => _button.GetTooltip();
		public UnityEngine.Color Color => _button.Color;
		public string SelectedText { get => _button.SelectedText; set => _button.SelectedText = value; }
		public int SelectedIndex { get => _button.SelectedIndex; set => _button.SelectedIndex = value; }
        public IOptionElementData SelectedElement => _button.SelectedElement;
        public IReadOnlyList<IOptionElementData> Elements => _button.Elements;

        public event EmptyEventHandler ShowView;
        public event EmptyEventHandler HideView;
        public event System.Action<object> Click;
		public event System.Action<ISelectableViewAdapter> Selected;
		public event System.Action<IOptionButtonViewAdapter> SelectionChanged;
		public event System.Action<ISelectableViewAdapter> MouseEnter;
		public event System.Action<ISelectableViewAdapter> MouseLeave;

		public void Initialize(IEnumerable<IOptionElementData> elements) => _button.Initialize(elements);

		public void Show() => _button.Show();

		public void Hide() => _button.Hide();

		public void PerformClick() => _button.PerformClick();

		public void Select() => _button.Select();
		
		public void ClearEventSubscribers()
		{
			_button.ClearEventSubscribers();

			// The wrapper's own events are nulled separately, because listeners attached to the
			// decorator live here and not on the inner button.
			ShowView = null;
			HideView = null;
			Click = null;
			Selected = null;
			SelectionChanged = null;
			MouseEnter = null;
			MouseLeave = null;
		}
	}
}
