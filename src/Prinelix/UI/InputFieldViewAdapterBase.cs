/*
 * Base for text input adapters: it caches a TInput component from the same object, relays value
 * changes and key presses to subscribers through two protected raisers, and drops all subscribers
 * when destroyed.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public abstract class InputFieldViewAdapterBase<TInput> : ViewAdapterBase, IInputFieldViewAdapter
		where TInput : MonoBehaviour
	{
		public event InputFieldEventHandler ValueChanged;
		public event InputFieldEventHandler KeyDown;

		private TInput _inputField;

		protected TInput InputField
		{
			get
			{
				if (_inputField == false)
				{
					_inputField = GetComponent<TInput>();
				}

				return _inputField;
			}
		}

		protected virtual void OnValueChanged(string value)
		{
			if (ValueChanged == null) { return; }

			ValueChanged(value);
		}
		protected virtual void OnKeyDown(string value)
		{
			if (KeyDown == null) { return; }

			KeyDown(value);
		}
		public virtual void Select()
		{
		}

		public abstract string Text { get; set; }
		public abstract int CharacterLimit { get; set; }
		
		protected virtual void OnDestroy()
		{
			// Clearing both events on destroy releases every subscriber reference held here.
			ValueChanged = null;
			KeyDown      = null;
		}
	}
}
