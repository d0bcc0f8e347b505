/*
 * Base for image adapters that caches a TImage component from the same object and leaves colour
 * and sprite to subclasses.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public abstract class ImageViewAdapterBase<TImage> : ViewAdapterBase, IImageViewAdapter
		where TImage : MonoBehaviour
	{
		private TImage _image;

		protected TImage Image
		{
			get
			{
				if (_image == null)
				{
					_image = GetComponent<TImage>();
				}

				return _image;
			}
		}
		
		public abstract Color Color { get; set; }
		public abstract Sprite Sprite { get; set; }
	}
}
