/*
 * Wraps a TButton component on the same object, raising Click through OnClick and toggling that
 * object's active state in Show and Hide before the base logic runs.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public abstract class ButtonViewAdapterBase<TButton> : SelectableViewAdapterBase<TButton>, IButtonViewAdapter
		where TButton : MonoBehaviour
	{
		public event System.Action<object> Click;

		private TButton _button;

		protected TButton Button
		{
			get
			{
				// Unity's bool conversion is false for a missing or destroyed component, so the
				// lookup is retried in either case.
				if (_button == false)
				{
					_button = GetComponent<TButton>();
				}

				return _button;
			}
		}

		protected virtual void OnClick(object sender)
		{
			if (Click == null) { return; }

			Click(sender);
		}
		public override void Show()
		{
			Button.gameObject.SetActive(true);
			
			base.Show();
		}
		public override void Hide()
		{
			Button.gameObject.SetActive(false);
			
			base.Hide();
		}
		public override void ClearEventSubscribers()
		{
			Click = null;

			base.ClearEventSubscribers();
		}
		public virtual void PerformClick()
		{
			OnClick(this);
		}
		public abstract Color Color { get; set; }

		protected override void OnDestroy()
		{
			Click = null;

			base.OnDestroy();
		}
	}
}
