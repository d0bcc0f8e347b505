/*
 * A view with a Vector3 Position, a sprite adapter, and SetPosition, which takes a Vector2 screen
 * position.
 */
using UnityEngine;

namespace Prinelix.UI.MapEditor {

    public interface IMapHandle : IViewAdapter {
        Vector3 Position { get; }

        ITextureViewAdapter HandleSprite { get; }

        void SetPosition(Vector2 screenPosition);
    }

}
