/*
 * Base for view adapters that wrap a selectable component on the same GameObject. It turns
 * event-system select, pointer-enter and pointer-exit callbacks into Selected, MouseEnter and
 * MouseLeave events, each carrying the adapter itself. Select raises Selected from code, and all
 * subscribers are dropped on destroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Prinelix.UI
{
	public abstract class SelectableViewAdapterBase<TSelectable> : ViewAdapterBase, ISelectableViewAdapter, ISelectHandler, IPointerEnterHandler, IPointerExitHandler
		where TSelectable : MonoBehaviour
	{
		private TSelectable _selectable;

		protected TSelectable Selectable
		{
			get
			{
				// Unity's null check also catches a destroyed component, so the lookup is
				// repeated; it stays null when no such component exists.
				if (!_selectable)
				{
					_selectable = GetComponent<TSelectable>();
				}
				return _selectable;
			}
		}
		
		public abstract TSelectable GetUnderlyingElement();
		
		public abstract bool Interactable { get; set; }
		public event System.Action<ISelectableViewAdapter> Selected;
		protected virtual void OnSelected(ISelectableViewAdapter sender)
		{
			// Raising with no subscribers does nothing.
			if (Selected == null) return;
			Selected(sender);
		}
		public event System.Action<ISelectableViewAdapter> MouseEnter;
		protected virtual void OnMouseEnter(ISelectableViewAdapter sender)
		{
			if (MouseEnter == null) return;
			MouseEnter(sender);
		}
		public event System.Action<ISelectableViewAdapter> MouseLeave;
		protected virtual void OnMouseLeave(ISelectableViewAdapter sender)
		{
			if (MouseLeave == null) return;
			MouseLeave(sender);
		}
		public virtual void Select()
		{
			OnSelected(this);
		}

		/// <summary>
		/// Drops every subscriber of all three events; OnDestroy calls this so listeners do not
		/// outlive the adapter.
		/// </summary>
		public virtual void ClearEventSubscribers()
		{
			Selected = null;
			MouseEnter = null;
			MouseLeave = null;
		}
		protected virtual void OnDestroy()
		{
			ClearEventSubscribers();
		}

		void ISelectHandler.OnSelect(BaseEventData eventData)
		{
			OnSelected(this);
		}
		void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
		{
			OnMouseEnter(this);
		}
		void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
		{
			OnMouseLeave(this);
		}
	}
}
