/*
 * Inert button adapter: it is never interactable, discards assignments to Interactable, and its
 * event accessors ignore subscriptions, so nothing is ever raised or kept.
 */
namespace Prinelix.UI
{
	using System;

	using UnityEngine;

	public class NullButtonViewAdapter : NullViewAdapter<NullButtonViewAdapter>, IButtonViewAdapter
	{
		/// <summary>
		/// A private setter with no assignment leaves Color at default(Color).
		/// </summary>
		public Color Color { get; private set; }
		public bool  Interactable { get { return false; } set { } }

		public event Action<ISelectableViewAdapter> Selected    { add { } remove { } }
		public event Action<ISelectableViewAdapter> MouseEnter  { add { } remove { } }
		public event Action<ISelectableViewAdapter> MouseLeave  { add { } remove { } }
		public event Action<object>                 Click       { add { } remove { } }

		public void PerformClick()      { }
		public void Select()            { }
		public void ClearEventSubscribers() { }
	}
}
