/*
 * Maps texture and color onto a RawImage, with a shared null variant that keeps both in plain
 * auto-properties instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
	[RequireComponent(typeof(RawImage))]
	public class UTextureViewAdapter : TextureViewAdapterBase<RawImage>
	{
		public override Texture Texture
		{
			get { return RawImage.texture; }
			set { RawImage.texture = value; }
		}

		public override Color Color
		{
			get { return RawImage.color; }
			set { RawImage.color = value; }
		}
	}

	public class NullRawTextureViewAdapter : UTextureViewAdapter
	{
		public static NullRawTextureViewAdapter Instance { get; } = new NullRawTextureViewAdapter();

		/// <summary>
		/// These overrides never touch a RawImage; they only store the assigned values.
		/// </summary>
		public override Texture Texture { get; set; }
		public override Color Color { get; set; }
	}
}
