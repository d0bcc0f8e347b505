/*
 * Image adapter with a settable colour and sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
	public interface IImageViewAdapter : IViewAdapter
	{
		Color Color { get; set; }
		Sprite Sprite { get; set; }
	}
}
