/*
 * Base for scrollbar adapters that caches a TScrollbar from the same object and leaves the value
 * to subclasses.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public abstract class ScrollbarViewAdapterBase<TScrollbar> : ViewAdapterBase, IScrollbarViewAdapter
		where TScrollbar : MonoBehaviour
	{
		private TScrollbar _scrollbar;
		
		protected TScrollbar Scrollbar
		{
			get
			{
				if (_scrollbar == null)
				{
					_scrollbar = GetComponent<TScrollbar>();
				}
				
				return _scrollbar;
			}
		}

		public abstract float Value { get; set; }
	}
}
