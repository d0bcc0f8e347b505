using UnityEngine;

namespace Prinelix.UI
{
	/// <summary>
	/// Adapter over a raw image component on the same GameObject.
	/// </summary>
	public abstract class TextureViewAdapterBase<TRawImage> : ViewAdapterBase, ITextureViewAdapter
		where TRawImage : MonoBehaviour
	{
		private TRawImage _rawImage;

		/// <summary>
		/// Looked up on first use, and again if the component was destroyed.
		/// </summary>
		protected TRawImage RawImage
		{
			get
			{
				if (_rawImage == null)
				{
					_rawImage = GetComponent<TRawImage>();
				}

				return _rawImage;
			}
		}

		public abstract Texture Texture { get; set; }
		public abstract Color Color { get; set; }
	}
}
