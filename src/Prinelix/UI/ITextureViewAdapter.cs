/*
 * A view whose Texture and Color can both be read and set.
 */
using UnityEngine;

namespace Prinelix.UI {

	public interface ITextureViewAdapter : IViewAdapter {
        Texture Texture { get; set; }
        Color Color { get; set; }

    }

}
