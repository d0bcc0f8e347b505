/*
 * Base for scroll view adapters: it caches a TScrollview from the same object and leaves the
 * content transform and both normalized scroll positions to subclasses.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public abstract class ScrollviewViewAdapterBase<TScrollview> : ViewAdapterBase, IScrollviewViewAdapter
		where TScrollview : MonoBehaviour
	{
		private TScrollview _scrollview;
      
		protected TScrollview Scrollview
		{
			get
			{
				if (_scrollview == null)
				{
					_scrollview = GetComponent<TScrollview>();
				}
            
				return _scrollview;
			}
		}
      
		public abstract ITransformViewAdapter Content { get; }
		public abstract float NormalizedHorizontalPosition { get; set; }
		public abstract float NormalizedVerticalPosition { get; set; }
	}
}
