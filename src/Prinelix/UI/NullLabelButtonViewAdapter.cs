/*
 * Placeholder label button shared through one static instance; text, colour and the actions log an
 * error instead of doing anything, while Interactable stays false.
 */
using System;
using UnityEngine;

namespace Prinelix.UI
{
	public class NullLabelButtonViewAdapter : ViewAdapterBase, ILabelButtonViewAdapter
	{
		/// <summary>
		/// The instance is created with new when the type is first used, not taken from a scene.
		/// </summary>
		private static NullLabelButtonViewAdapter _Instance = new NullLabelButtonViewAdapter();
		public static NullLabelButtonViewAdapter Instance
		{
			get { return _Instance; }
		}

		public string Text
		{
			get
			{
				Debug.LogError("NullLabelButtonViewAdapter::Text:: Not implemented!");
				// The getters still return values, empty text and black, so callers keep working
				// after the error is logged.
				return string.Empty;
			}
			set { Debug.LogError("NullLabelButtonViewAdapter::Text:: Not implemented!"); }
		}

		public Color Color
		{
			get
			{
				Debug.LogError("NullLabelButtonViewAdapter::Color:: Not implemented!");
				return Color.black;
			}
			set { Debug.LogError("NullLabelButtonViewAdapter::Color:: Not implemented!"); }
		}

		public bool Interactable { get { return false; } set { } }

		/// <summary>
		/// These events accept subscribers, but nothing here raises them.
		/// </summary>
		public event Action<object>                 Click;
		public event Action<ISelectableViewAdapter> Selected;
		public event Action<ISelectableViewAdapter> MouseEnter;
		public event Action<ISelectableViewAdapter> MouseLeave;

		public void PerformClick()             { Debug.LogError("NullLabelButtonViewAdapter::PerformClick:: Not implemented!"); }
		public void Select()                   { Debug.LogError("NullLabelButtonViewAdapter::Select:: Not implemented!"); }
		public void ClearEventSubscribers()    { Debug.LogError("NullLabelButtonViewAdapter::ClearEventSubscribers:: Not implemented!"); }
	}
}
